using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Dienste;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the Datei > Dienste screens (lib/Fenvito/Dienste), made from the shipped
	/// schema, with the test account and a colleague as users; the test account is logged in (User.Current).
	/// </summary>
	public sealed class DiensteJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_dienstejobs");

		public readonly int KollegeID;

		public DiensteJobsFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			KollegeID = datenbank.Conn.InsertValues_ID("user", new Parameter("aUserName", "kollege"));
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

	public class DiensteJobsTests : IClassFixture<DiensteJobsFixture>
	{
		private readonly DiensteJobsFixture mandant;

		public DiensteJobsTests(DiensteJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.Db;

		private static bool Abhaken(DiensteListe form, int ID)
		{
			bool gefunden = false;
			foreach (ListViewItem item in form.Liste.Items)
				if ((int)item.Tag == ID)
					gefunden = item.Checked = true;
			return gefunden;
		}

		private static bool Gelistet(DiensteListe form, int ID)
		{
			foreach (ListViewItem item in form.Liste.Items)
				if ((int)item.Tag == ID)
					return true;
			return false;
		}

		private long Wert(string Sql, int ID)
		{
			object o = Db.getScalar(Sql, new Parameter("id", ID));
			return o == null || o is DBNull ? -1 : Convert.ToInt64(o);
		}

		// Belegsperren freigeben: a document a colleague left locked is listed with him and released; its version stays.
		[Fact]
		public void BelegsperreWirdFreigegeben()
		{
			int gesperrt = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Auftrag), new Parameter("BelegNummer", 17),
				new Parameter("VersionHash", ((long)mandant.KollegeID << 32) | 5));
			int frei = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Auftrag), new Parameter("BelegNummer", 18), new Parameter("VersionHash", 3L));
			using (BelegsperrenFormular form = new BelegsperrenFormular(mandant.User))
			{
				form.Show();
				Assert.False(Gelistet(form, frei));
				Belegsperre sperre = new Belegsperren(mandant.User).Lesen().Find(s => s.BelegID == gesperrt);
				Assert.Equal("kollege", sperre.Benutzer);
				Assert.Equal(BelegTyp.Auftrag, sperre.BelegTyp);

				Assert.True(Abhaken(form, gesperrt));
				form.AktionAusführen();
				Assert.False(Gelistet(form, gesperrt));
			}
			Assert.Equal(5, Wert("SELECT VersionHash FROM einkaufbeleg WHERE BelegID=@id", gesperrt));
			Assert.Equal(3, Wert("SELECT VersionHash FROM einkaufbeleg WHERE BelegID=@id", frei));
		}

		// Performance-Anzeige: the window logged by the main window's PerfLogger is shown with the milliseconds since the
		// user's entry before; a checked entry is deleted.
		[Fact]
		public void PerformanceAnzeigeZeigtFensterzeiten()
		{
			DateTime t = DateTime.Today.AddHours(-1);
			int geöffnet = Db.InsertValues_ID("perflog", new Parameter("UserID", mandant.KollegeID), new Parameter("eGroup", "PerfLogger"), new Parameter("dateZeitstempel", t),
				new Parameter("aText", "WaWi.Artikel.ArtikelFormular"), new Parameter("aSpare1", "O"), new Parameter("Milliseconds", 800));
			int aktiviert = Db.InsertValues_ID("perflog", new Parameter("UserID", mandant.KollegeID), new Parameter("eGroup", "PerfLogger"), new Parameter("dateZeitstempel", t.AddSeconds(1)),
				new Parameter("aText", "WaWi.Artikel.ArtikelFormular"), new Parameter("aSpare1", "#"), new Parameter("Milliseconds", 50));
			using (PerformanceFormular form = new PerformanceFormular(mandant.User))
			{
				form.Show();
				Assert.True(Gelistet(form, geöffnet));
				PerfEintrag e = new PerformanceProtokoll(mandant.User).Lesen(t, t.AddMinutes(1), mandant.KollegeID).Find(x => x.ID == aktiviert);
				Assert.Equal(250L, e.Dauer);
				Assert.Equal("#", e.Aktion);
				Assert.Equal("kollege", e.Benutzer);

				Assert.True(Abhaken(form, geöffnet));
				form.AktionAusführen();
				Assert.False(Gelistet(form, geöffnet));
				Assert.True(Gelistet(form, aktiviert));
			}
		}

		// The first entry of a user has no time before it; another user's entries do not count.
		[Fact]
		public void PerformanceDauerNurJeBenutzer()
		{
			DateTime t = DateTime.Today.AddHours(-2);
			int fremd = Db.InsertValues_ID("perflog", new Parameter("UserID", mandant.KollegeID + 100), new Parameter("dateZeitstempel", t), new Parameter("aText", "A"), new Parameter("aSpare1", "O"));
			int erster = Db.InsertValues_ID("perflog", new Parameter("UserID", mandant.KollegeID + 101), new Parameter("dateZeitstempel", t.AddSeconds(2)), new Parameter("aText", "B"), new Parameter("aSpare1", "O"));
			var liste = new PerformanceProtokoll(mandant.User).Lesen(t, t.AddMinutes(1), 0);
			Assert.Null(liste.Find(x => x.ID == fremd).Dauer);
			Assert.Null(liste.Find(x => x.ID == erster).Dauer);
		}

		private static void Setze(object form, string feld, Action<Control> wert)
		{
			wert((Control)form.GetType().GetField(feld, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
		}

		// Profile verwalten: a profile entered for the colleague is saved, becomes the one standard profile and is
		// shown again; a protected profile is not deleted.
		[Fact]
		public void ProfilWirdGespeichertUndIstDasEineStandardprofil()
		{
			int alt = Db.InsertValues_ID("profiles", new Parameter("aBezeichnung", "Alt"), new Parameter("bDefault", true), new Parameter("bProtected", true));
			using (ProfileFormular form = new ProfileFormular(mandant.User))
			{
				form.Show();
				form.Neu();
				Setze(form, "tbBezeichnung", c => c.Text = "Lager");
				Setze(form, "nudSuchverzögerung", c => ((NumericUpDown)c).Value = 300);
				Setze(form, "cbStandard", c => ((CheckBox)c).Checked = true);
				Setze(form, "cobBenutzer", c =>
				{
					ComboBox box = (ComboBox)c;
					foreach (object o in box.Items)
						if (o.ToString() == "kollege")
							box.SelectedItem = o;
				});
				form.Speichern();
				int id = form.AktuelleID;
				Assert.NotEqual(0, id);
				Assert.Equal(mandant.KollegeID, Wert("SELECT UserID FROM profiles WHERE ProfileID=@id", id));
				Assert.Equal(300, Wert("SELECT SearchDelay FROM profiles WHERE ProfileID=@id", id));
				Assert.Equal(1, Wert("SELECT bDefault FROM profiles WHERE ProfileID=@id", id));
				Assert.Equal(0, Wert("SELECT bDefault FROM profiles WHERE ProfileID=@id", alt));

				form.Wählen(alt);
				Assert.Throws<ZephirIllegalOperationException>(() => form.Löschen());
				Assert.Equal(alt, Wert("SELECT ProfileID FROM profiles WHERE ProfileID=@id", alt));

				form.Wählen(id);
				form.Löschen();
				Assert.Equal(-1, Wert("SELECT ProfileID FROM profiles WHERE ProfileID=@id", id));
			}
		}

		// Profile verwalten: a client language whose name is stored as a text per language (as the language mask writes
		// it) is listed by its name, not as its JSON.
		[Fact]
		public void ProfileListsClientLanguageByName()
		{
			Db.InsertValues("mandantensprache", new Parameter("aBezeichnung", "{\"ger\":\"Englisch\",\"eng\":\"English\"}"), new Parameter("SprachID", 2));
			using (ProfileFormular form = new ProfileFormular(mandant.User))
			{
				ComboBox sprachen = (ComboBox)typeof(ProfileFormular).GetField("cobSprache", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.Contains("Englisch", sprachen.Items.Cast<object>().Select(o => o.ToString()));
			}
		}

		// OP-Mahnung-Korrektur: an open item whose level was lost gets the level of its reminder, an item with a level but
		// no reminder goes back to 0 without date; the customer gets the highest level of his open items.
		[Fact]
		public void OPMahnungKorrekturSetztStufeDerMahnungen()
		{
			int kunde = Db.InsertValues_ID("kunden", new Parameter("Nummer", 10077), new Parameter("eTyp", 1), new Parameter("MahnStufeID", 3));
			int verloren = Db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eStatus", 1), new Parameter("aBelegNr1", "RE-1"), new Parameter("MahnStufe", 0));
			int ohneMahnung = Db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eStatus", 1), new Parameter("aBelegNr1", "RE-2"),
				new Parameter("MahnStufe", 3), new Parameter("dateLtzMahn", DateTime.Today));
			int passt = Db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eStatus", 1), new Parameter("aBelegNr1", "RE-3"), new Parameter("MahnStufe", 1));
			int mahnung = Db.InsertValues_ID("gedrucktemahn", new Parameter("KundenID", kunde), new Parameter("MahnStufe", 1), new Parameter("dateMahnung", DateTime.Today));
			Db.InsertValues("opmahnungzuordnung", new Parameter("MahnungID", mahnung), new Parameter("OPID", verloren), new Parameter("MahnstufeOP", 2));
			Db.InsertValues("opmahnungzuordnung", new Parameter("MahnungID", mahnung), new Parameter("OPID", passt), new Parameter("MahnstufeOP", 1));

			using (OPMahnungKorrekturFormular form = new OPMahnungKorrekturFormular(mandant.User))
			{
				form.Show();
				Assert.False(Gelistet(form, passt));
				Assert.True(Abhaken(form, verloren));
				Assert.True(Abhaken(form, ohneMahnung));
				form.AktionAusführen();
				Assert.False(Gelistet(form, verloren));
				Assert.False(Gelistet(form, ohneMahnung));
			}
			Assert.Equal(2, Wert("SELECT MahnStufe FROM offene_posten WHERE OPID=@id", verloren));
			Assert.Equal(0, Wert("SELECT MahnStufe FROM offene_posten WHERE OPID=@id", ohneMahnung));
			Assert.Equal(-1, Wert("SELECT dateLtzMahn FROM offene_posten WHERE OPID=@id", ohneMahnung));
			Assert.Equal(1, Wert("SELECT MahnStufe FROM offene_posten WHERE OPID=@id", passt));
			Assert.Equal(2, Wert("SELECT MahnStufeID FROM kunden WHERE KundenID=@id", kunde));
		}

		// A settled item is no open item: its level is not corrected.
		[Fact]
		public void OPMahnungKorrekturLässtAusgeglichenePosten()
		{
			int ausgeglichen = Db.InsertValues_ID("offene_posten", new Parameter("eStatus", 0), new Parameter("MahnStufe", 2));
			OPMahnungKorrektur korrektur = new OPMahnungKorrektur(mandant.User);
			Assert.DoesNotContain(korrektur.Lesen(), a => a.OPID == ausgeglichen);
			korrektur.Korrigieren(ausgeglichen);
			Assert.Equal(2, Wert("SELECT MahnStufe FROM offene_posten WHERE OPID=@id", ausgeglichen));
		}

		// DATEV Korrektur: a document marked exported without exported movement data is marked "not exported" (it goes
		// out with the next export); a booking with exported movement data of its booking lines is marked, lines too.
		[Fact]
		public void DatevKorrekturSetztKennzeichenAufStandDerBewegungsdaten()
		{
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 501), new Parameter("bDatevAusgelagert", true));
			int belegAusgelagert = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 502), new Parameter("bDatevAusgelagert", true));
			Db.InsertValues("datevbewegungsdaten", new Parameter("BelegID", belegAusgelagert), new Parameter("bAusgelagert", true));
			int buchung = Db.InsertValues_ID("buchung", new Parameter("aBelegNr1", "B-9"), new Parameter("bDatevAusgelagert", false));
			int vorgang = Db.InsertValues_ID("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("bDatevAusgelagert", false));
			Db.InsertValues("datevbewegungsdaten", new Parameter("BuchungID", buchung), new Parameter("BuchungVorgangID", vorgang), new Parameter("bAusgelagert", true));

			using (DatevKorrekturFormular form = new DatevKorrekturFormular(mandant.User))
			{
				form.Show();
				Assert.False(Gelistet(form, belegAusgelagert));
				Assert.True(Abhaken(form, beleg));
				Assert.True(Abhaken(form, -buchung));
				form.AktionAusführen();
				Assert.False(Gelistet(form, beleg));
				Assert.False(Gelistet(form, -buchung));
			}
			Assert.Equal(0, Wert("SELECT bDatevAusgelagert FROM einkaufbeleg WHERE BelegID=@id", beleg));
			Assert.Equal(1, Wert("SELECT bDatevAusgelagert FROM einkaufbeleg WHERE BelegID=@id", belegAusgelagert));
			Assert.Equal(1, Wert("SELECT bDatevAusgelagert FROM buchung WHERE BuchungID=@id", buchung));
			Assert.Equal(1, Wert("SELECT bDatevAusgelagert FROM buchungsvorgang WHERE BuchungVorgangID=@id", vorgang));
		}

		// Movement data built but not yet exported (bAusgelagert 0) do not count as exported.
		[Fact]
		public void DatevKorrekturZähltNurAusgelagerteBewegungsdaten()
		{
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 503), new Parameter("bDatevAusgelagert", false));
			Db.InsertValues("datevbewegungsdaten", new Parameter("BelegID", beleg), new Parameter("bAusgelagert", false));
			Assert.DoesNotContain(new DatevKorrektur(mandant.User).Lesen(), a => a.IstBeleg && a.ID == beleg);
		}

		// Sach- und Personenkonten validieren: with 4-digit ledger / 5-digit person accounts a 5-digit ledger account, a
		// customer in the suppliers' range, a number twice and an account of no partner are reported; fitting ones are not.
		[Fact]
		public void KontenValidierungMeldetUngueltigeKonten()
		{
			const int skr = 3;
			int sachGut = Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 8400), new Parameter("aBezeichnung", "Erlöse"), new Parameter("SKRNummer", skr));
			int sachZuLang = Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 12345), new Parameter("aBezeichnung", "Zu lang"), new Parameter("SKRNummer", skr));
			int sachAndererRahmen = Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 123456), new Parameter("SKRNummer", 4));
			int konto = Db.InsertValues_ID("personenkonto");
			int kundeGut = Db.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("eTyp", 1), new Parameter("aFirm1", "Gut"), new Parameter("KontoID", konto));
			int kundeFalsch = Db.InsertValues_ID("kunden", new Parameter("Nummer", 70001), new Parameter("eTyp", 1), new Parameter("aFirm1", "Falsch"));
			int lieferant = Db.InsertValues_ID("kunden", new Parameter("Nummer", 70002), new Parameter("eTyp", 2), new Parameter("aFirm1", "Lieferant"));
			int waise = Db.InsertValues_ID("personenkonto");

			KontenValidierung validierung = new KontenValidierung(mandant.User, skr, Kontonummern.S4P5);
			using (KontenValidierungFormular form = new KontenValidierungFormular(mandant.User, validierung))
			{
				form.Show();
				Assert.True(Gelistet(form, sachZuLang));
				Assert.True(Gelistet(form, kundeFalsch));
			}
			var fehler = validierung.Prüfen();
			Assert.Contains(fehler, f => f.Art == "Sachkonto" && f.ID == sachZuLang);
			Assert.DoesNotContain(fehler, f => f.Art == "Sachkonto" && (f.ID == sachGut || f.ID == sachAndererRahmen));
			Assert.Contains(fehler, f => f.Art == "Kunde" && f.ID == kundeFalsch);
			Assert.DoesNotContain(fehler, f => f.ID == kundeGut && f.Art == "Kunde");
			Assert.DoesNotContain(fehler, f => f.ID == lieferant && f.Art == "Lieferant");
			Assert.Contains(fehler, f => f.Art == "Personenkonto" && f.ID == waise);
			Assert.DoesNotContain(fehler, f => f.Art == "Personenkonto" && f.ID == konto);
		}

		// The same ledger number twice in one chart (a client made before the chart's numbers were unique) is reported for both accounts.
		[Fact]
		public void KontenValidierungMeldetDoppelteSachkonten()
		{
			const int skr = 97;
			Db.nonquery("ALTER TABLE sachkonto DROP INDEX Nummer");
			int a = Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1200), new Parameter("SKRNummer", skr));
			int b = Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1200), new Parameter("SKRNummer", skr));
			var fehler = new KontenValidierung(mandant.User, skr, Kontonummern.S4P5).Prüfen();
			Assert.Contains(fehler, f => f.ID == a && f.Fehler.Contains("mehrmals"));
			Assert.Contains(fehler, f => f.ID == b && f.Fehler.Contains("mehrmals"));
		}
	}
}
