using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Betriebskalender;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary;
using JallaNix.Clipboard;
using ProjektModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database made from schema.sql, with the client (address in Bavaria, Bundesland 2), one user
	/// (the test account, all rights) logged in as User.Current.
	/// </summary>
	public sealed class PersonalMandant : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_personal");
		public readonly User User;

		public PersonalMandant()
		{
			int anschrift = Db.Conn.InsertValues_ID("anschrift", new Parameter("BundeslandID", 2), new Parameter("aOrt", "München"));
			Db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testfirma"), new Parameter("AnschriftID", anschrift));
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = (byte)RoleAccess.FullAccess;
			Db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", rechte));
			User = new User(Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	public class PersonalTests : IClassFixture<PersonalMandant>
	{
		private readonly PersonalMandant mandant;

		public PersonalTests(PersonalMandant Mandant)
		{
			mandant = Mandant;
		}

		/// <summary>
		/// An employee working Monday to Friday 6:00 to 14:30 with a break from 12:00 to 12:30 on a one-week
		/// shift model from 1 January 2025 (no work on holidays).
		/// </summary>
		private int MitarbeiterMitSchichtmodell(string Name)
		{
			DB_Connection c = mandant.Db.Conn;
			int schicht = c.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Frühschicht"), new Parameter("ARBEITFEIERTAG", "0"),
				new Parameter("DATEERSTELLT", new DateTime(2025, 1, 1)));
			for (int tag = 1; tag <= 7; tag++)
			{
				bool arbeit = tag <= 5;
				c.nonquery("UPDATE betriebskalender SET " + tag + "_VON=?, " + tag + "_BIS=?, " + tag + "_P_VON1=?, " + tag + "_P_BIS1=?, "
					+ tag + "_P_VON2='00:00', " + tag + "_P_BIS2='00:00', " + tag + "_ARBEITSTAG=? WHERE BETRIEBSKALENDARID=?",
					new Parameter("von", arbeit ? "06:00" : "00:00"), new Parameter("bis", arbeit ? "14:30" : "00:00"),
					new Parameter("pvon", arbeit ? "12:00" : "00:00"), new Parameter("pbis", arbeit ? "12:30" : "00:00"),
					new Parameter("arbeitstag", arbeit ? 1 : 0), new Parameter("id", schicht));
			}
			int modell = c.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Mo-Fr"), new Parameter("WoAnzahl", 1));
			for (int tag = 1; tag <= 5; tag++)
				c.InsertValues("modellaufbau", new Parameter("SCHICHTMODELLID", modell), new Parameter("WOCHENNUMMER", 1),
					new Parameter("WOCHENTAG", tag), new Parameter("SCHICHTID", schicht));
			int set = c.InsertValues_ID("schichtmodellset");
			c.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", modell),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 1)), new Parameter("AnfangsSchichtID", schicht));
			return c.InsertValues_ID("personal", new Parameter("aName", Name), new Parameter("aVName", "Erika"),
				new Parameter("SchichtModellSetID", set), new Parameter("bMitarbeiternochaktiv", 1));
		}

		// Job Personal > Mitarbeiter: a new employee takes the template employee's shift model from today; a
		// second shift model from the first of next month closes it the day before; the employee is read back.
		[Fact]
		public void EmployeeIsSavedWithItsShiftModels()
		{
			// what the staff set-up holds: a year close, and the template employee whose values a new one takes
			DB_Connection c = mandant.Db.Conn;
			int früh = c.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Früh"), new Parameter("WoAnzahl", 1));
			int spät = c.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Spät"), new Parameter("WoAnzahl", 1));
			int set = c.InsertValues_ID("schichtmodellset");
			c.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", früh),
				new Parameter("Eintrittsdatum", new DateTime(2020, 1, 1)), new Parameter("AnfangsSchichtID", 0));
			c.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2024));
			c.InsertValues("personal", new Parameter("PersID", PersonalModul.Personal.VordefinierterMitarbeiter), new Parameter("aName", "Vorlage"),
				new Parameter("UJahresabschlussID", 1), new Parameter("SchichtModellSetID", set), new Parameter("bMitarbeiternochaktiv", 0));

			PersonalModul.Personal mitarbeiter = new PersonalModul.Personal();
			mitarbeiter.Name = "Neumann";
			mitarbeiter.Vorname = "Eva";
			mitarbeiter.Save();
			DateTime ab = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
			Betriebskalender.SchichtModell.SchichtModellHistorySet zuordnung = new Betriebskalender.SchichtModell.SchichtModellHistorySet();
			zuordnung.AktSchichtModell = new Betriebskalender.SchichtModell.SchichtModell(spät);
			zuordnung.Eintrittsdatum = new ZephirDate(ab);
			zuordnung.SchichtModellHistorySetSave(mitarbeiter.SchichtmodellsetID);

			PersonalModul.Personal gelesen = new PersonalModul.Personal(mitarbeiter.PersID);
			Assert.Equal("Neumann", gelesen.Name);
			Assert.NotEqual(set, gelesen.SchichtmodellsetID);
			Assert.Equal(ab.AddDays(-1), (DateTime)c.getScalar("SELECT Austrittsdatum FROM schichtmodellhistoryset WHERE SchichtModellSetID=? AND SchichtModellID=? AND Eintrittsdatum=CURDATE()",
				new Parameter("set", gelesen.SchichtmodellsetID), new Parameter("id", früh)));
			Assert.Equal(DBNull.Value, c.getScalar("SELECT Austrittsdatum FROM schichtmodellhistoryset WHERE SchichtModellID=?", new Parameter("id", spät)) ?? DBNull.Value);
		}

		// Job Personal > Schichtplanung > Schichtmodell: the working days of a shift model over a month. April
		// 2025 has 22 weekdays; Good Friday (18th) and Easter Monday (21st) are holidays in Bavaria.
		[Fact]
		public void ShiftModelsWorkingDaysOfAMonthLeaveOutItsHolidays()
		{
			int pers = MitarbeiterMitSchichtmodell("Muster");

			Assert.Equal(20, Betriebskalendar.AnzahlArbeitstageImZeitraum(new DateTime(2025, 4, 1), new DateTime(2025, 4, 30), pers));
			Assert.Equal(21, Betriebskalendar.AnzahlArbeitstageImZeitraum(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), pers));
		}

		// Shift calendar: the capacity of a period is the shifts' time less their breaks, on the working days
		// of the model that are no holidays (April 2025: 20 days of 8 hours, 30 minutes break each).
		[Fact]
		public void ShiftCapacityOfAPeriodIsItsNetWorkingTime()
		{
			int pers = MitarbeiterMitSchichtmodell("Beispiel");

			int[] kapazität = Betriebskalendar.KapazitaetZeitraum(new DateTime(2025, 4, 1), new DateTime(2025, 4, 30), pers, true);

			Assert.Equal(20 * 8 * 60, kapazität[0]);
			Assert.Equal(20 * 30, kapazität[1]);
		}

		// Personal > Schichtplanung > Schichtmodell, tab Abweichungen: a deviation from 05:15 to 13:45 is stored with its times
		// and shown again; a save the database refuses leaves no transaction open for the later saves.
		[Fact]
		public void DeviationIsStoredWithItsTimes()
		{
			Abweichung abweichung = new Abweichung(mandant.User);
			abweichung.Startdatum = new DateTime(2025, 4, 7);
			abweichung.Enddatum = new FenvitoDate(new DateTime(2025, 4, 7));
			abweichung.Startzeit = "05:15";
			abweichung.Endzeit = "13:45";
			abweichung.Save();
			Abweichung gelesen = new Abweichung(abweichung.AbwID);
			Assert.Equal("05:15-13:45", gelesen.Startzeit + "-" + gelesen.Endzeit);
			// an error of the UPDATE (the session takes a bad time without one; here the table is gone) rolls back
			mandant.Db.Conn.nonquery("RENAME TABLE abweichung TO abweichung_weg");
			Assert.Throws<ApplicationException>(() => abweichung.Save());
			Assert.False(mandant.User.Datenbankverbindung.InTransaction);
			mandant.Db.Conn.nonquery("RENAME TABLE abweichung_weg TO abweichung");
		}

		// Schichtmodell, tab Abweichungen, Neu on a structure node: a day off on 14.04.2025 beside the stored one of that day:
		// the first OK says "Abweichung für diesen Zeitraum wurde schon angelegt!" and stores nothing (it closed with OK).
		[Fact]
		public void OverlappingDeviationIsRefusedOnTheFirstOk()
		{
			Abweichung vorhanden = new Abweichung(false);
			vorhanden.Startdatum = new DateTime(2025, 4, 14);
			vorhanden.Enddatum = new FenvitoDate(new DateTime(2025, 4, 14));
			vorhanden.Startzeit = "06:00";
			vorhanden.Endzeit = "14:00";
			vorhanden.Type = "Ein Mal";
			vorhanden.AbweichungStatus = AbweichungStatus.Frei;
			using (AbweichungZuordnungDialog dialog = new AbweichungZuordnungDialog((Betriebskalendar)null))
			{
				dialog.AbweichungArray = new System.Collections.ArrayList { vorhanden };
				dialog.BKnoten = true;
				dialog.dataStartdatum.Value = new DateTime(2025, 4, 14);
				((RadioButton)typeof(AbweichungZuordnungDialog).GetField("raFrei", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Checked = true;
				((RadioButton)typeof(AbweichungZuordnungDialog).GetField("raMal", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Checked = true;
				Assert.False((bool)typeof(AbweichungZuordnungDialog).GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null));
				Assert.Null(dialog.GewaehlteAbweichnung);
			}
		}

		// Schichtmodell, tab Abweichungen, Bearbeiten of a weekly deviation that ends on 30.06.2025: OK keeps its end date (the
		// weekly rhythm, checked while the dialog loads the deviation, emptied the field).
		[Fact]
		public void EditedWeeklyDeviationKeepsItsEndDate()
		{
			Abweichung abweichung = new Abweichung(mandant.User);
			abweichung.Startdatum = new DateTime(2025, 4, 7);
			abweichung.Enddatum = new FenvitoDate(new DateTime(2025, 6, 30));
			abweichung.Startzeit = "06:00";
			abweichung.Endzeit = "14:00";
			abweichung.Type = "montags";
			abweichung.AbweichungStatus = AbweichungStatus.Frei;
			abweichung.Save();
			Abweichung gelesen = new Abweichung(abweichung.AbwID);
			using (AbweichungZuordnungDialog dialog = new AbweichungZuordnungDialog(gelesen))
			{
				dialog.BKnoten = true;
				Assert.True((bool)typeof(AbweichungZuordnungDialog).GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null));
			}
			Assert.Equal(new DateTime(2025, 6, 30), gelesen.Enddatum.Date);
		}

		// Job My Avenue > Notizbuch: a note saved through its data class comes back with subject, text and
		// the private flag; a private note of another user is not listed.
		[Fact]
		public void NoteIsSavedAndReadBack()
		{
			MyClipboard notiz = new MyClipboard();
			notiz.Betreff = "Rückruf";
			notiz.Notiz = "Herr Muster ruft an";
			notiz.Privat = true;
			notiz.Save();
			notiz.LeaveEditmode();
			mandant.Db.Conn.InsertValues("clipboard", new Parameter("Nummer", 99), new Parameter("BearbeiterID", mandant.User.ID + 1),
				new Parameter("aBetreff", "fremd"), new Parameter("bPrivat", 1));

			MyClipboard gelesen = new MyClipboard(notiz.ID);
			List<MyClipboard> liste = new MyClipboard(0).Static_Load();

			Assert.Equal("Rückruf", gelesen.Betreff);
			Assert.Contains("Herr Muster ruft an", gelesen.Notiz);
			Assert.True(gelesen.Privat);
			Assert.Contains(liste, n => n.ID == notiz.ID);
			Assert.DoesNotContain(liste, n => n.Betreff == "fremd");
		}

		// My Avenue > Notizbuch: a saved note chosen in the list is offered for Bearbeiten and Löschen.
		[Fact]
		public void ChosenNoteIsOfferedForEditingAndDeleting()
		{
			MyClipboard notiz = new MyClipboard();
			notiz.Betreff = "Lieferung";
			notiz.Save();
			notiz.LeaveEditmode();
			using (ClipboardFormular form = new ClipboardFormular())
			{
				form.Show();
				ListView liste = (ListView)typeof(ClipboardFormular).GetField("lvNotizen", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == notiz.ID).Selected = true;
				foreach (string knopf in new[] { "buBearbeiten", "buLöschen" })
					Assert.True(((ToolBarButton)typeof(ClipboardFormular).GetField(knopf, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Enabled, knopf);
			}
		}

		// Job Management > Projekte: a project saved through its data class comes back with its fields; a
		// second project under the same number is refused.
		[Fact]
		public void ProjectIsSavedAndItsNumberStaysUnique()
		{
			Projekt projekt = new Projekt();
			projekt.Nummer = "100";
			projekt.Bezeichnung = "Umbau Halle 2";
			projekt.Start = new ZephirDate(2025, 4, 1);
			projekt.Sollstunden = 120.5m;
			projekt.Status = StatusTyp.aktiv;
			projekt.Save();

			Projekt gelesen = new Projekt(projekt.ID);
			Projekt doppelt = new Projekt();
			doppelt.Nummer = "100";
			doppelt.Bezeichnung = "Zweites";

			Assert.Equal("Umbau Halle 2", gelesen.Bezeichnung);
			Assert.Equal(new DateTime(2025, 4, 1), gelesen.Start.Date);
			Assert.Equal(120.5m, gelesen.Sollstunden);
			Assert.Same(StatusTyp.aktiv, gelesen.Status);
			Assert.Throws<ApplicationException>(() => doppelt.Save());
		}

		// Holiday calendar: the movable holidays follow Easter (2025: 20 April), a stored fixed holiday of the
		// state holds in every year, a plain weekday is none.
		[Fact]
		public void HolidaysFollowEasterAndStoredDatesHoldEveryYear()
		{
			mandant.Db.Conn.InsertValues("feiertage", new Parameter("BLandID", 2), new Parameter("aFeiertage", "Heilige Drei Könige"),
				new Parameter("dateFeiertag", new DateTime(2020, 1, 6)));

			Assert.True(Feiertage.IsFeiertag(new DateTime(2025, 4, 18), 2));
			Assert.True(Feiertage.IsFeiertag(new DateTime(2025, 6, 9), 2));
			Assert.True(Feiertage.IsFeiertag(new DateTime(2026, 1, 6), 2));
			Assert.False(Feiertage.IsFeiertag(new DateTime(2025, 4, 17), 2));
			Assert.False(Feiertage.IsFeiertag(new DateTime(2026, 1, 6), 3));
		}

		/// <summary>An employee as MitarbeiterMitSchichtmodell makes him, with the year close and the address that reading and saving him need.</summary>
		private int MitarbeiterMitJahresabschluss(string Name)
		{
			int id = MitarbeiterMitSchichtmodell(Name);
			mandant.Db.Conn.nonquery("INSERT IGNORE INTO ujahresabschluss (UJahresabschlussID, Jahr) VALUES (9, 2024)");
			int anschrift = mandant.Db.Conn.InsertValues_ID("anschrift", new Parameter("aOrt", "München"));
			mandant.Db.Conn.nonquery("UPDATE personal SET UJahresabschlussID=9, AnschriftID=? WHERE PersID=?", new Parameter("anschrift", anschrift), new Parameter("id", id));
			return id;
		}

		// Job Personal > Mitarbeiter: an employee read anew and saved without its note being touched keeps the
		// stored note text.
		[Fact]
		public void EmployeeSavedWithoutTouchingItsNoteKeepsIt()
		{
			int id = MitarbeiterMitJahresabschluss("Notiz");
			mandant.Db.Conn.nonquery("UPDATE personal SET aText=? WHERE PersID=?", new Parameter("text", "Schlüssel für Raum 4"), new Parameter("id", id));

			new PersonalModul.Personal(id).Save();

			Assert.Equal("Schlüssel für Raum 4", mandant.Db.Conn.getScalar("SELECT aText FROM personal WHERE PersID=?", new Parameter("id", id)));
		}

		// Job Personal > Mitarbeiter, Angehörige: a relative saved without telephone, e-mail and remarks is read
		// back, as a stored and unchanged record.
		[Fact]
		public void RelativeWithoutEmailIsReadBackAsStored()
		{
			PersonalModul.Personal mitarbeiter = new PersonalModul.Personal(MitarbeiterMitJahresabschluss("Familie"));
			PersonalModul.Angehöriger angehöriger = new PersonalModul.Angehöriger(mitarbeiter);
			angehöriger.Nachname = "Familie";
			angehöriger.Vorname = "Paul";
			angehöriger.Save();

			PersonalModul.Angehöriger gelesen = new PersonalModul.Angehöriger(mitarbeiter, angehöriger.AngehörigID);
			Assert.Equal("Paul", gelesen.Vorname);
			Assert.False(gelesen.IsNew);
			Assert.False(gelesen.Modified);
		}

		// Job Personal > Mitarbeiter, Arbeitshistorie: a new closed period that starts before and ends after a
		// stored period removes that stored period.
		[Fact]
		public void HistoryPeriodCoveredByANewPeriodIsRemoved()
		{
			int id = MitarbeiterMitJahresabschluss("Historie");
			int alt = mandant.Db.Conn.InsertValues_ID("arbeitshistorie", new Parameter("PersID", id), new Parameter("eArt", 0),
				new Parameter("dateEintritt", new DateTime(2021, 3, 1)), new Parameter("dateAustritt", new DateTime(2021, 6, 30)));
			PersonalModul.Personal mitarbeiter = new PersonalModul.Personal(id);

			new PersonalModul.ArbeitshistorieListe(mitarbeiter, mandant.User).Löschen(new ZephirDate(new DateTime(2021, 1, 1)), new ZephirDate(new DateTime(2021, 12, 31)));

			Assert.Equal(0, Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT COUNT(*) FROM arbeitshistorie WHERE HistorieID=?", new Parameter("id", alt))));
		}

		// Job Personal > Mitarbeiter, tab Qualifikationen: a qualification from 10 January to 15 February lasts 1 month
		// and 5 days (the same year's days ran past the month, 36 days).
		[Fact]
		public void QualificationWithinAYearCountsAWholeMonth()
		{
			PersonalModul.Qualifikation qualifikation = new PersonalModul.Qualifikation(new PersonalModul.Personal(MitarbeiterMitJahresabschluss("Kurs")));
			qualifikation.DateVon = new ZephirDate(new DateTime(2025, 1, 10));
			qualifikation.DateBis = new ZephirDate(new DateTime(2025, 2, 15));
			Assert.Equal("1 Monat(e) 5 Tag(e)", qualifikation.Dauer);
		}
	}
}
