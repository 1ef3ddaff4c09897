using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Betriebskalender.Kalender;
using DatabaseLibrary;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of the time recording: the client (address in Bavaria), the test user with all rights
	/// logged in, the staff settings (no expiry of remaining leave), a year closing for last year and a month
	/// closing for the month before the server's date, so that the booking month is the current one.
	/// </summary>
	public sealed class ZeitMandant : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_zeit");
		public readonly User User;
		public readonly DateTime Buchungsmonat;

		public ZeitMandant()
		{
			int anschrift = Db.Conn.InsertValues_ID("anschrift", new Parameter("BundeslandID", 2), new Parameter("aOrt", "München"));
			Db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Zeitfirma"), new Parameter("AnschriftID", anschrift));
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = (byte)RoleAccess.FullAccess;
			Db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", rechte));
			Db.Conn.InsertValues("personaleinrichtung", new Parameter("EinrichtungID", 1));
			DateTime heute = Db.Conn.GetDate();
			Buchungsmonat = new DateTime(heute.Year, heute.Month, 1);
			DateTime vormonat = Buchungsmonat.AddMonths(-1);
			// row 0 holds the first closing (set: jahr+monat not 0), row 1 the last one, of the months and of the years
			for (int id = 0; id <= 1; id++)
			{
				Db.Conn.InsertValues("pmonatsabschluss", new Parameter("PMonatsabschlussID", id), new Parameter("Monat", vormonat.Month.ToString()),
					new Parameter("Jahr", vormonat.Year));
				Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", id), new Parameter("Jahr", Buchungsmonat.Year - 1));
			}
			User = new User(Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the staff settings are kept in a static of the first loader: this client's are read anew
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	public class ZeitwirtschaftTests : IClassFixture<ZeitMandant>, IDisposable
	{
		private readonly ZeitMandant mandant;
		private readonly CultureInfo kultur = Thread.CurrentThread.CurrentCulture;

		public ZeitwirtschaftTests(ZeitMandant Mandant)
		{
			mandant = Mandant;
			// hours.minutes are split at the German decimal comma (Zeitkonto.Differenz/Summe), as the program runs
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = kultur;
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		/// <summary>
		/// An employee working Monday to Friday 6:00 to 14:30 with a break from 12:00 to 12:30 (a one-week shift
		/// model from 1 January 2025).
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
				new Parameter("SchichtModellSetID", set), new Parameter("bMitarbeiternochaktiv", 1),
				new Parameter("UJahresabschlussID", 1), new Parameter("PMonatsabschlussID", 1));
		}

		/// <summary>The n-th working day (Monday to Friday, no holiday in Bavaria) of the booking month.</summary>
		private DateTime Arbeitstag(int n)
		{
			for (DateTime tag = mandant.Buchungsmonat; ; tag = tag.AddDays(1))
				if (tag.DayOfWeek != DayOfWeek.Saturday && tag.DayOfWeek != DayOfWeek.Sunday && !Feiertage.IsFeiertag(tag, 2) && --n == 0)
					return tag;
		}

		private static Anwesenheit Buchen(Personal Personal, DateTime Tag, int VonStunde, int VonMinute, int BisStunde, int BisMinute)
		{
			Anwesenheit anwesenheit = new Anwesenheit(Personal);
			anwesenheit.Datum = new ZephirDate(Tag);
			anwesenheit.UhrzeitVon = Tag.AddHours(VonStunde).AddMinutes(VonMinute);
			anwesenheit.UhrzeitBis = Tag.AddHours(BisStunde).AddMinutes(BisMinute);
			anwesenheit.Bemerkungen = "";
			anwesenheit.Save();
			return anwesenheit;
		}

		// Job Personal > Zeitwirtschaft: a time booking saved through its data class (as the attendance dialog
		// saves it) is listed by the mask opened for the employee and summed into the month's actual hours
		// (7:00 to 16:15 less the shift's 30 minutes break: 8:45).
		[Fact]
		public void TimeBookingIsSavedListedAndSummedIntoActualHours()
		{
			int id = MitarbeiterMitSchichtmodell("Zeitmann");
			Personal personal = new Personal(id);
			DateTime tag = Arbeitstag(1);
			Anwesenheit anwesenheit = Buchen(personal, tag, 7, 0, 16, 15);
			Assert.Equal(1, Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT COUNT(*) FROM anwesenheit WHERE PersID=?", new Parameter("id", id))));

			using (ArbeitszeitFormular form = new ArbeitszeitFormular())
			{
				form.Show();
				PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel panel = Feld<PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				ListViewItem eintrag = null;
				foreach (ListViewItem item in panel.ArbeitszeitListView.Items)
					if (item.Tag is int && (int)item.Tag == id)
						eintrag = item;
				Assert.NotNull(eintrag);
				eintrag.Selected = true;

				ListView liste = Feld<ListView>(form, "lvAnwesenheiten");
				Assert.Contains(liste.Items.Cast<ListViewItem>(), i => i.Tag is Anwesenheit && ((Anwesenheit)i.Tag).AnwesenheitsID == anwesenheit.AnwesenheitsID);
				Aufrufen(form, "ZeitkontoLaden");
				Assert.Equal("8:45", Feld<Control>(form, "tbIst").Text);
			}
		}

		// Job Personal > Zeitwirtschaft > Anwesenheiten > Neu: the attendance dialog fills its time fields with
		// short time texts before their format is set, takes the shift's times on the date and
		// saves the times entered.
		[Fact]
		public void AttendanceDialogOpensForANewAttendanceAndSavesIt()
		{
			int id = MitarbeiterMitSchichtmodell("Neuzeit");
			Personal personal = new Personal(id);
			DateTime tag = Arbeitstag(5);
			Anwesenheit anwesenheit = new Anwesenheit(personal);
			using (PersonalModul.Arbeitszeiterfassung.AnwesenheitDialog dialog = new PersonalModul.Arbeitszeiterfassung.AnwesenheitDialog(anwesenheit, personal))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				DateTimePicker von = Feld<DateTimePicker>(dialog, "ucUhrzeitVon");
				Assert.Equal(TimeSpan.Zero, von.Value.TimeOfDay);
				TimeSpan vorgabe = TimeSpan.Zero;
				int ticks = 0;
				timer.Tick += delegate
				{
					// a dialog that refused to close is cancelled, so that the test ends
					if (++ticks > 1)
					{
						if (ticks == 20)
							dialog.DialogResult = DialogResult.Cancel;
						return;
					}
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "ucDatum").DateValue = tag;
					// leaving the date loads the shift's times; the user then enters his own and clicks OK
					von.Focus();
					vorgabe = von.Value.TimeOfDay;
					von.Value = tag.AddHours(7);
					Feld<DateTimePicker>(dialog, "ucUhrzeitBis").Value = tag.AddHours(15).AddMinutes(30);
					Feld<Button>(dialog, "buOK").PerformClick();
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				Assert.Equal(new TimeSpan(6, 0, 0), vorgabe);
			}
			Assert.Equal("07:00:00 15:30:00", Convert.ToString(mandant.Db.Conn.getScalar("SELECT CONCAT(timeVon, ' ', timeBis) FROM anwesenheit WHERE PersID=?",
				new Parameter("id", id))));
		}

		// Actual hours: the bookings of a period are summed in hours.minutes less each booked day's shift break;
		// a booking past midnight counts the hours on both sides of it; bookings outside the period do not count.
		[Fact]
		public void ActualHoursSumTheBookingsLessTheShiftBreaks()
		{
			Personal personal = new Personal(MitarbeiterMitSchichtmodell("Summe"));
			DateTime tag1 = Arbeitstag(2), tag2 = Arbeitstag(3), tag3 = Arbeitstag(4);
			Buchen(personal, tag1, 7, 0, 16, 15);
			Buchen(personal, tag2, 6, 0, 14, 30);
			Buchen(personal, tag3, 22, 0, 2, 0);
			Buchen(personal, mandant.Buchungsmonat.AddMonths(1).AddDays(7), 6, 0, 14, 30);

			float ist = Zeitkonto.Iststunden(personal, mandant.Buchungsmonat, mandant.Buchungsmonat.AddMonths(1).AddDays(-1), false);

			// 9:15 + 8:30 + 4:00 = 21:45, less three breaks of 0:30 = 20:15
			Assert.Equal(20.15m, Math.Round((decimal)ist, 2));
		}

		// Actual hours: a booking from 22:30 to 06:15 counts 1:30 before midnight and 6:15 after it (it added the start's
		// minutes to the two hours up to midnight, and took both times against today's date), less the shift's break of 0:30: 7:15.
		[Fact]
		public void NightBookingCountsOnlyTheMinutesUpToMidnight()
		{
			Personal personal = new Personal(MitarbeiterMitSchichtmodell("Nacht"));
			Buchen(personal, Arbeitstag(2), 22, 30, 6, 15);

			float ist = Zeitkonto.Iststunden(personal, mandant.Buchungsmonat, mandant.Buchungsmonat.AddMonths(1).AddDays(-1), false);

			Assert.Equal(7.15m, Math.Round((decimal)ist, 2));
		}

		// Personal > Zeitwirtschaft > Krankmeldung over two days with an attendance each: Yes to overwriting the first day's,
		// No to the second day's: no sick note is saved and both attendances stay (the first one was deleted).
		[Fact]
		public void SickNoteRefusedOnALaterDayKeepsTheEarlierAttendance()
		{
			int id = MitarbeiterMitSchichtmodell("Husten");
			Personal personal = new Personal(id);
			Buchen(personal, Arbeitstag(8), 6, 0, 14, 30);
			Buchen(personal, Arbeitstag(9), 6, 0, 14, 30);
			mandant.Db.Conn.InsertValues("krankmeldungsart", new Parameter("KrankmeldungsartID", 8000 + id), new Parameter("Krankmeldungsart", "Grippe"));
			Krankmeldung krankmeldung = new Krankmeldung(personal);
			krankmeldung.KrankVon = new ZephirDate(Arbeitstag(8));
			krankmeldung.KrankBis = new ZephirDate(Arbeitstag(9));
			krankmeldung.KrankmeldungsartID = 8000 + id;
			int fragen = 0;
			using (KrankmeldungDialog dialog = new KrankmeldungDialog(krankmeldung, personal))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
					if (box != null)
						box.DialogResult = ++fragen == 1 ? DialogResult.Yes : DialogResult.No;
					else if (dialog.Tag == null)
					{
						// OK clicked: the dialog asks in boxes of its own, after this tick
						dialog.Tag = "OK";
						dialog.BeginInvoke(new MethodInvoker(() => dialog.DialogResult = DialogResult.OK));
					}
					else if (fragen > 0)
						dialog.DialogResult = DialogResult.Cancel;
				};
				timer.Start();
				dialog.ShowDialog();
			}
			Assert.True(fragen >= 2);
			Assert.Equal(0, Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT COUNT(*) FROM krankmeldungen WHERE PersID=?", new Parameter("id", id))));
			Assert.Equal(2, Convert.ToInt32(mandant.Db.Conn.getScalar("SELECT COUNT(*) FROM anwesenheit WHERE PersID=?", new Parameter("id", id))));
		}

		// Overtime arithmetic: hours.minutes values are added and subtracted through whole minutes, a shortfall
		// is negative and keeps its sign below one hour.
		[Fact]
		public void HoursAndMinutesAreAddedAndSubtractedThroughMinutes()
		{
			Assert.Equal(6.45m, Zeitkonto.Differenz(8.30m, 1.45m));
			Assert.Equal(8.15m, Zeitkonto.Summe(7.45m, 0.30m));
			Assert.Equal(-1.30m, Zeitkonto.Differenz(1.00m, 2.30m));
			Assert.Equal(-0.30m, Zeitkonto.Differenz(8.00m, 8.30m));
			Assert.Equal("8:15", Zeitkonto.StundenToString(8.15m));
			Assert.Equal(8.15m, Zeitkonto.StringToStunden("8:15"));
		}

		// Personal > Zeitwirtschaft > Fehlzeit: an absence type saved in Personal > Einrichtung (its name stored as language
		// JSON) is listed by its name, and "Stundenabbau" chosen is the type the dialog's check recognises.
		[Fact]
		public void AbsenceDialogListsTheAbsenceTypesByName()
		{
			PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart art = new PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart(mandant.User);
			art.Name = "Stundenabbau";
			art.Save();
			Personal personal = new Personal(MitarbeiterMitSchichtmodell("Abbau"));
			using (FehlzeitDialog dialog = new FehlzeitDialog(new Fehlzeit(personal), personal))
			{
				dialog.Show();
				WindowsControlLibrary.BaseControls.ZephirDBComboBox arten = Feld<WindowsControlLibrary.BaseControls.ZephirDBComboBox>(dialog, "cobFehlzeitart");
				arten.SelectedValue = art.ID;
				Assert.Equal(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stundenabbau"), arten.Text);
			}
		}

		/// <summary>An absence type saved in Personal > Einrichtung (its name stored as language JSON).</summary>
		private PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart Fehlzeitart(string Name)
		{
			PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart art = new PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart(mandant.User);
			art.Name = Name;
			art.Entschuldigt = true;
			art.Save();
			return art;
		}

		// Personal > Zeitwirtschaft > Fehlzeit, "mehrere Stunden an einem Tag", 08:00 to 10:00, OK: the absence is stored
		// with its times and without an end date, and the month's absence hours (Zeitkonto "Fehl") count 2:00, not the
		// shift's day.
		[Fact]
		public void AbsenceOfSomeHoursIsSavedWithItsTimesAndCountsThoseHours()
		{
			PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart art = Fehlzeitart("Arzt");
			int id = MitarbeiterMitSchichtmodell("Stunden");
			Personal personal = new Personal(id);
			DateTime tag = Arbeitstag(6);
			using (FehlzeitDialog dialog = new FehlzeitDialog(new Fehlzeit(personal), personal))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				DateTimePicker von = Feld<DateTimePicker>(dialog, "ucUhrzeitVon");
				int ticks = 0;
				timer.Tick += delegate
				{
					if (++ticks > 1)
					{
						if (ticks == 20)
							dialog.DialogResult = DialogResult.Cancel;
						return;
					}
					Feld<ComboBox>(dialog, "cobZeitraum").SelectedIndex = 1;
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "ucDateVon").DateValue = tag;
					von.Focus();
					von.Value = tag.AddHours(8);
					Feld<DateTimePicker>(dialog, "ucUhrzeitBis").Value = tag.AddHours(10);
					Feld<WindowsControlLibrary.BaseControls.ZephirDBComboBox>(dialog, "cobFehlzeitart").SelectedValue = art.ID;
					Feld<Button>(dialog, "buOK").PerformClick();
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}
			Assert.Equal("08:00:00 10:00:00 -", Convert.ToString(mandant.Db.Conn.getScalar("SELECT CONCAT(timeVon, ' ', timeBis, ' ', IFNULL(dateBis, '-')) FROM fehlzeit WHERE PersID=?",
				new Parameter("id", id))));
			Assert.Equal(2.00m, Math.Round((decimal)Zeitkonto.Fehlzeiten(personal, mandant.Buchungsmonat, mandant.Buchungsmonat.AddMonths(1).AddDays(-1), false), 2));
		}

		// Personal > Zeitwirtschaft: a Stundenabbau absence of the month is counted under "Überstunden genommen", and the
		// absence shows its type by name.
		[Fact]
		public void StundenabbauAbsenceCountsAsOvertimeTakenAndShowsItsTypeByName()
		{
			PersonalModul.PersonalEinrichtung.Fehlzeitart.Fehlzeitart art = Fehlzeitart("Stundenabbau");
			Personal personal = new Personal(MitarbeiterMitSchichtmodell("Abbauer"));
			DateTime tag = Arbeitstag(7);
			Fehlzeit fehlzeit = new Fehlzeit(personal);
			fehlzeit.DateVon = new ZephirDate(tag);
			fehlzeit.DateBis = fehlzeit.DateVon;
			fehlzeit.FArt = new PersonalModul.Fehlzeitart(mandant.User, art.ID);
			fehlzeit.Save();

			Assert.Equal("Stundenabbau", new Fehlzeit(personal, fehlzeit.FehlzeitID).FArt.Name);
			// the shift's day: 6:00 to 14:30 less the break of 0:30
			Assert.Equal(8.00m, Math.Round((decimal)Zeitkonto.Fehlzeiten(personal, mandant.Buchungsmonat, mandant.Buchungsmonat.AddMonths(1).AddDays(-1), true), 2));
		}

		// Personal > Zeitwirtschaft > Zeitkonto: a one-day leave and a one-day sick note count their own day each, not the
		// days to the month's end (also in the Monatsabschluss).
		[Fact]
		public void LeaveAndSickNoteCountOnlyTheirOwnDaysInTheMonth()
		{
			int id = MitarbeiterMitSchichtmodell("Berger");
			int art = mandant.Db.Conn.InsertValues_ID("urlaubsarten", new Parameter("aArt", "Urlaub"));
			mandant.Db.Conn.InsertValues("urlaub", new Parameter("PersID", id), new Parameter("UArtID", art), new Parameter("dateVon", Arbeitstag(2)),
				new Parameter("dateBis", Arbeitstag(2)));
			mandant.Db.Conn.InsertValues("krankmeldungsart", new Parameter("KrankmeldungsartID", 8000 + id), new Parameter("Krankmeldungsart", "Krank"));
			mandant.Db.Conn.InsertValues("krankmeldungen", new Parameter("KrankmeldID", 8000 + id), new Parameter("PersID", id),
				new Parameter("KrankmeldungsartID", 8000 + id), new Parameter("dateKrankVon", Arbeitstag(4)), new Parameter("dateKrankBis", Arbeitstag(4)));
			Assert.Equal(16.00m, Math.Round((decimal)Zeitkonto.Fehlzeiten(new Personal(id), mandant.Buchungsmonat, mandant.Buchungsmonat.AddMonths(1).AddDays(-1), false), 2));
		}

		// Absence: a sick note covering today outranks an absence booked for the same day; with the absence
		// alone the employee is absent for that reason, with neither he is not recorded.
		[Fact]
		public void SickNoteOutranksAnAbsenceOfTheSameDay()
		{
			int id = MitarbeiterMitSchichtmodell("Abwesend");
			DateTime heute = mandant.Db.Conn.GetDate();
			Assert.Same(PersonalModul.PersonalStatus.NichtErfaßt, Personal.GetStatus(id));

			mandant.Db.Conn.InsertValues("fehlzeit", new Parameter("FehlzeitID", 9000 + id), new Parameter("PersID", id),
				new Parameter("dateVon", heute.AddDays(-1)), new Parameter("dateBis", heute.AddDays(1)));
			Assert.Same(PersonalModul.PersonalStatus.Fehlzeit, Personal.GetStatus(id));

			mandant.Db.Conn.InsertValues("krankmeldungen", new Parameter("KrankmeldID", 9000 + id), new Parameter("PersID", id),
				new Parameter("dateKrankVon", heute), new Parameter("dateKrankBis", heute.AddDays(2)));
			DateTime von, bis;
			PersonalModul.PersonalStatus status = Personal.GetStatus(id, out von, out bis);
			Assert.Same(PersonalModul.PersonalStatus.Krank, status);
			Assert.Equal(heute.AddDays(2), bis.Date);
			Assert.Same(PersonalModul.Arbeitszeiterfassung.PersonalStatus.Krank, PersonalModul.Arbeitszeiterfassung.PersonalStatus.GetByID(status.ID));
		}

		/// <summary>The employees that the job's search lists with the date chosen.</summary>
		private static int[] AmTagGelistet(DateTime Tag)
		{
			using (ArbeitszeitFormular form = new ArbeitszeitFormular())
			{
				form.Show();
				PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel panel = Feld<PersonalModul.Arbeitszeiterfassung.ArbeitszeitSuchPanel>(form, "ucSuchPanel");
				Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(panel, "ucAuswahlDatum").ZephirValue = new ZephirDate(Tag);
				panel.SucheBeginnen();
				return panel.ArbeitszeitListView.Items.Cast<ListViewItem>().Where(i => i.Tag is int).Select(i => (int)i.Tag).ToArray();
			}
		}

		// Personal > Zeitwirtschaft, search with a date chosen: an employee whose absence began the day before and runs
		// past that date is absent and not listed; an employee without one is.
		[Fact]
		public void SearchOnADateLeavesOutAnEmployeeAbsentSinceTheDayBefore()
		{
			// the search lists no PersID 1 (the first client's own row)
			MitarbeiterMitSchichtmodell("Arndt");
			int abwesend = MitarbeiterMitSchichtmodell("Fort");
			int da = MitarbeiterMitSchichtmodell("Hier");
			DateTime tag = Arbeitstag(3);
			mandant.Db.Conn.InsertValues("fehlzeit", new Parameter("FehlzeitID", 7000 + abwesend), new Parameter("PersID", abwesend),
				new Parameter("dateVon", tag.AddDays(-1)), new Parameter("dateBis", tag.AddDays(1)));

			int[] gelistet = AmTagGelistet(tag);
			Assert.Contains(da, gelistet);
			Assert.DoesNotContain(abwesend, gelistet);
		}

		// Personal > Zeitwirtschaft, search with a date chosen: an employee absent that day who has a second absence on a
		// later day is not listed either.
		[Fact]
		public void SearchOnADateLeavesOutAnAbsentEmployeeWithASecondAbsence()
		{
			MitarbeiterMitSchichtmodell("Arndt");
			int abwesend = MitarbeiterMitSchichtmodell("Zweimal");
			int da = MitarbeiterMitSchichtmodell("Hier");
			DateTime tag = Arbeitstag(3);
			mandant.Db.Conn.InsertValues("fehlzeit", new Parameter("FehlzeitID", 7000 + abwesend), new Parameter("PersID", abwesend),
				new Parameter("dateVon", tag), new Parameter("dateBis", tag));
			mandant.Db.Conn.InsertValues("fehlzeit", new Parameter("FehlzeitID", 7500 + abwesend), new Parameter("PersID", abwesend),
				new Parameter("dateVon", tag.AddDays(7)), new Parameter("dateBis", tag.AddDays(7)));

			int[] gelistet = AmTagGelistet(tag);
			Assert.Contains(da, gelistet);
			Assert.DoesNotContain(abwesend, gelistet);
		}
	}
}
