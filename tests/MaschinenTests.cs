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

		// Maschinen > Aufträge > Zeitmeldung with a past "bis" date: a position with only a completed booking keeps its
		// time (the offset meant for running bookings was taken off the completed seconds, so it showed zero).
		[Fact]
		public void PastEndDateKeepsCompletedBookingTime()
		{
			mandant.Db.InsertValues("strukturtyp", new Parameter("StrukturTypID", 3), new Parameter("aBezeichnung", "Maschine"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 3));
			int tech = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "T-ZE"), new Parameter("aBezeichnung", "Welle"));
			int ag = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-ZE"), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1));
			int auftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("OriginalTechnologieID", tech), new Parameter("aAuftragnummer", "ZE-1"), new Parameter("eStatus", 1), new Parameter("eArt", 1));
			int position = mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("KomponentenID", ag), new Parameter("eTyp", 1), new Parameter("aPositionsNummer", "1.10"));
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-ZE"), new Parameter("aBezeichnung", "Drehmaschine"), new Parameter("dateAngelegtAm", DateTime.Today));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			mandant.Db.InsertValues("fertigungsauftragpositionzeiterfassung", new Parameter("PositionID", position), new Parameter("Maschine", maschine.ToString()), new Parameter("TSMaschSec", 3600m));
			using (PPS.Ressourcen.MaschinenFormular form = new PPS.Ressourcen.MaschinenFormular())
			{
				Func<string, object> feld = name => typeof(PPS.Ressourcen.MaschinenFormular).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
				form.Show();
				System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<System.Windows.Forms.ListViewItem>(((PPS.Ressourcen.Maschinen.MaschinenSuchPanel)feld("ucMaschine")).MaschinenListView.Items), z => z.Text == "M-ZE").Selected = true;
				((System.Windows.Forms.TabControl)feld("tabControl2")).SelectedTab = (System.Windows.Forms.TabPage)feld("tabPageAuftraege");
				((WindowsControlLibrary.BaseControls.ZephirDatePicker)feld("ucZeitBis")).ZephirValue = new ZephirDate(DateTime.Today.AddDays(-10));
				typeof(PPS.Ressourcen.MaschinenFormular).GetMethod("ucZeitBis_Leave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
				Assert.Equal(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(3600), ((System.Windows.Forms.Label)feld("lbZeitSummiert")).Text);
			}
		}
	}
}
