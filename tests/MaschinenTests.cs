using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>Client database of the machines' tests (Produktion > Ressourcen > Maschinen).</summary>
	public sealed class MaschinenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_maschinen");

		public MaschinenFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Maschinen-Test"), new Parameter("SprachID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class MaschinenTests : IClassFixture<MaschinenFixture>
	{
		private readonly MaschinenFixture mandant;

		public MaschinenTests(MaschinenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Produktion > Ressourcen > Maschinen, Stilllegen: the date the mask gives the machine is stored (the reload
		// after taking the lock had put back the stored date, none, and the shutdown failed).
		[Fact]
		public void ShutDownStoresTheGivenDate()
		{
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-ST"), new Parameter("aBezeichnung", "Presse"), new Parameter("dateAngelegtAm", DateTime.Today));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", detail), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			PPS.Ressourcen.Maschinen.Maschine m = new PPS.Ressourcen.Maschinen.Maschine(maschine);
			// another user saves the machine meanwhile, so taking the lock reloads it
			mandant.Db.nonquery("UPDATE ressourcenheader SET VersionHash=VersionHash+1 WHERE RessourcenHeaderID=@k", new Parameter("k", kopf));
			m.DatumStillegung = new ZephirDate(new DateTime(2026, 3, 2));
			m.MaschineStillegen();
			m.LeaveEditmode();
			Assert.Equal(new DateTime(2026, 3, 2), Convert.ToDateTime(mandant.Db.getScalar("SELECT dateStillgelegt FROM maschine WHERE MaschinenID=@m", new Parameter("m", maschine))));
		}

		// A resource picker for machines: after an unknown number it holds no machine (it kept returning the machine
		// chosen before, which a mask then saved).
		[Fact]
		public void PickerHoldsNoMachineAfterAnUnknownNumber()
		{
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-PK"), new Parameter("aBezeichnung", "Stanze"), new Parameter("dateAngelegtAm", DateTime.Today));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", detail), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			using (PPS.Ressourcen.RessourcenPicker picker = new PPS.Ressourcen.RessourcenPicker { Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Maschine })
			{
				picker.RessourcenNummer = "M-PK";
				Assert.NotNull(picker.Ressource);
				Assert.ThrowsAny<Exception>(() => picker.RessourcenNummer = "M-UNBEKANNT");
				Assert.Null(picker.Ressource);
			}
		}
	}
}
