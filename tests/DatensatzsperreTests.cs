using System;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the record locks (issue 19/13): tools and worker groups, made from the
	/// shipped schema, with the test account logged in and a second account that can hold a lock.
	/// </summary>
	public sealed class DatensatzsperreFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_sperre");

		public DatensatzsperreFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			ZweiterID = datenbank.Conn.InsertValues_ID("user", new Parameter("aUserName", "meier"), new Parameter("aVName", "Anna"), new Parameter("aName", "Meier"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Sperre-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			// the roots of the type trees of tools (2) and worker groups (7)
			foreach (int typ in new[] { 2, 7 })
				datenbank.Conn.InsertValues("strukturtyp", new Parameter("StrukturTypID", typ), new Parameter("aBezeichnung", "Typ " + typ),
					new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", typ), new Parameter("bLoeschsperre", true));
			datenbank.Conn.InsertValues("werkbereich", new Parameter("WerkBereichID", 1), new Parameter("aWerkBereichNummer", "W1"), new Parameter("aMatchCode", "Werk"),
				new Parameter("dateErstelltAm", DateTime.Today), new Parameter("bStandardwerkbereich", true));
			datenbank.Conn.InsertValues("bereiche", new Parameter("WerkbereichID", 1), new Parameter("aBez", "Werk"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public int ZweiterID { get; private set; }

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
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

	public class DatensatzsperreTests : IClassFixture<DatensatzsperreFixture>
	{
		private readonly DatensatzsperreFixture mandant;

		public DatensatzsperreTests(DatensatzsperreFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>A new tool with the subtype and plant area the tool mask sets before saving.</summary>
		private static PPS.Ressourcen.Werkzeug.Werkzeug NeuesWerkzeug()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = new PPS.Ressourcen.Werkzeug.Werkzeug();
			wz.UnterTyp = new WindowsControlLibrary.Strukturen.Struktur(User.Current, (int)WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge);
			wz.Werkbereich = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereich();
			return wz;
		}

		// Produktion > Ressourcen > Werkzeuge: a tool, reloaded after taking the lock, keeps it: it saves, is
		// reloaded free, and is taken into edit mode and saved again.
		[Fact]
		public void ToolIsEditedSavedReloadedAndEditedAgain()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = NeuesWerkzeug();
			Assert.True(wz.Editiermodus);
			wz.Bezeichnung = "Bohrer";
			wz.Save();
			wz.LeaveEditmode();

			PPS.Ressourcen.Werkzeug.Werkzeug gelesen = new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID);
			Assert.Equal("Bohrer", gelesen.Bezeichnung);
			Assert.False(gelesen.Editiermodus);
			Assert.False(gelesen.QueryEditmode());
			Assert.True(gelesen.Editiermodus);
			gelesen.Bezeichnung = "Fräser";
			gelesen.Save();
			gelesen.LeaveEditmode();

			Assert.Equal("Fräser", new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID).Bezeichnung);
		}

		// Produktion > Ressourcen > Arbeitskraftgruppen: the same for a worker group.
		[Fact]
		public void WorkerGroupIsEditedSavedReloadedAndEditedAgain()
		{
			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe();
			Assert.True(gruppe.Editiermodus);
			gruppe.Bezeichnung = "Frühschicht";
			gruppe.Save();
			gruppe.LeaveEditmode();

			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gelesen = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID);
			Assert.Equal("Frühschicht", gelesen.Bezeichnung);
			Assert.False(gelesen.Editiermodus);
			Assert.False(gelesen.QueryEditmode());
			gelesen.Bezeichnung = "Spätschicht";
			gelesen.Save();
			gelesen.LeaveEditmode();

			Assert.Equal("Spätschicht", new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID).Bezeichnung);
		}

		// Rule: while a second user holds the tool's lock, edit mode is refused with his name and the tool cannot
		// be saved; once he has saved and left it, the tool is taken into edit mode and reloaded (true).
		[Fact]
		public void SecondUsersLockRefusesEditMode()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = NeuesWerkzeug();
			wz.Save();
			wz.LeaveEditmode();
			PPS.Ressourcen.Werkzeug.Werkzeug gelesen = new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID);
			DataRowLocker fremd = new DataRowLocker(new User(mandant.User, mandant.ZweiterID), "RessourcenHeader", "RessourcenHeaderID", gelesen.RessourcenHeaderID);
			Assert.False(fremd.QueryEditmode());

			ApplicationException ex = Assert.Throws<ApplicationException>(() => gelesen.QueryEditmode());
			Assert.Contains("Anna Meier", ex.Message);
			Assert.False(new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID).Editiermodus);
			Assert.Throws<ApplicationException>(() => gelesen.Save());

			fremd.Modify_and_LeaveEditmode();
			Assert.True(gelesen.QueryEditmode());
		}
	}
}
