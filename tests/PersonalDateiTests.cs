using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using Import.DataSetKlassen.Stammdaten;
using PersonalModul;
using PersonalModul.Arbeitszeiterfassung;
using PIMModul;
using PPS.Fertigungsaufträge.Auschussgruende;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The first client as the README makes it (schema.sql and the rows of erster_mandant.sql), its address in Hamburg
	/// (Datei > Mandanten: Bundesland), the test account with all rights logged in; the set-ups' statics and the holiday
	/// cache are read anew from this client.
	/// </summary>
	public sealed class PersonalDateiFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_persdatei");
		public User User { get; private set; }
		public DB_Connection Db => User.Datenbankverbindung;

		public PersonalDateiFixture()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if ((sql.TrimStart().StartsWith("INSERT") || sql.TrimStart().StartsWith("UPDATE")) && !sql.Contains("mandanten.mandanten"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0x3F, 256).ToArray()));
			datenbank.Conn.nonquery("UPDATE anschrift SET BundeslandID = 6 WHERE AnschriftID = 1");
			Anmelden();
		}

		public void Anmelden()
		{
			if (User != null && User.Current == User)
				return;
			foreach (Type t in new[] { typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung), typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung),
				typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
			Betriebskalender.Betriebskalendar.Betriebskalendar.ResetFeiertagsCache();
			User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class PersonalDateiTests : IClassFixture<PersonalDateiFixture>, IDisposable
	{
		private readonly PersonalDateiFixture mandant;
		private readonly CultureInfo kultur = Thread.CurrentThread.CurrentCulture;

		public PersonalDateiTests(PersonalDateiFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			// hours.minutes are split at the German decimal comma (Zeitkonto.Differenz/Summe), as the program runs
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = kultur;
		}

		private static T Feld<T>(object objekt, string name)
		{
			for (Type t = objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(objekt);
			}
			throw new MissingFieldException(objekt.GetType().Name, name);
		}

		private static object Aufrufen(object objekt, string name)
		{
			for (Type t = objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(objekt, null);
			}
			throw new MissingMethodException(objekt.GetType().Name, name);
		}

		/// <summary>Runs Aktion while a timer answers each message box with Yes (OK) and notes its text.</summary>
		private static List<string> MitAntworten(Action Aktion, Action<Form> Dialog = null)
		{
			List<string> meldungen = new List<string>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							meldungen.Add(Meldungen.Text(f));
							f.DialogResult = DialogResult.Yes;
						}
						else if (Dialog != null)
							Dialog(f);
				};
				timer.Start();
				Aktion();
			}
			return meldungen;
		}

		/// <summary>An employee working Monday to Friday 8:00 to 16:00 (a one-week shift model from 1 January 2025).</summary>
		private int Mitarbeiter(string Name)
		{
			DB_Connection c = mandant.Db;
			int schicht = c.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Tagschicht"), new Parameter("ARBEITFEIERTAG", "0"),
				new Parameter("DATEERSTELLT", new DateTime(2025, 1, 1)));
			for (int tag = 1; tag <= 7; tag++)
				c.nonquery("UPDATE betriebskalender SET " + tag + "_VON=?, " + tag + "_BIS=?, " + tag + "_P_VON1='00:00', " + tag + "_P_BIS1='00:00', "
					+ tag + "_P_VON2='00:00', " + tag + "_P_BIS2='00:00', " + tag + "_ARBEITSTAG=? WHERE BETRIEBSKALENDARID=?",
					new Parameter("von", tag <= 5 ? "08:00" : "00:00"), new Parameter("bis", tag <= 5 ? "16:00" : "00:00"),
					new Parameter("arbeitstag", tag <= 5 ? 1 : 0), new Parameter("id", schicht));
			int modell = c.InsertValues_ID("schichtmodell", new Parameter("aBezeichnung", "Mo-Fr"), new Parameter("WoAnzahl", 1));
			for (int tag = 1; tag <= 5; tag++)
				c.InsertValues("modellaufbau", new Parameter("SCHICHTMODELLID", modell), new Parameter("WOCHENNUMMER", 1),
					new Parameter("WOCHENTAG", tag), new Parameter("SCHICHTID", schicht));
			int set = c.InsertValues_ID("schichtmodellset");
			c.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellSetID", set), new Parameter("SchichtModellID", modell),
				new Parameter("Eintrittsdatum", new DateTime(2025, 1, 1)), new Parameter("AnfangsSchichtID", schicht));
			return c.InsertValues_ID("personal", new Parameter("aName", Name), new Parameter("aVName", "Erika"), new Parameter("SchichtModellSetID", set),
				new Parameter("AnschriftID", c.InsertValues_ID("anschrift", new Parameter("LandID", 1))),
				new Parameter("bMitarbeiternochaktiv", 1), new Parameter("dateEintritt", new DateTime(2025, 1, 1)));
		}

		/// <summary>Personal > Einrichtung > Jahresabschluss: all listed staff checked, OK, Yes.</summary>
		private List<string> Jahresabschluss()
		{
			return MitAntworten(() => PersonalModul.PersonalEinrichtung.PersonalEinrichtung.AbschlussDialog(mandant.User), f =>
			{
				if (f is PersonalModul.PersonalEinrichtung.Jahresabschluss.JahresabschlussDialog && f.Tag == null)
				{
					foreach (ListViewItem i in Feld<ListView>(f, "lvPersonal").Items)
						i.Checked = true;
					// closing asks and works in boxes of its own: after this tick
					f.Tag = "OK";
					f.BeginInvoke(new MethodInvoker(() => f.DialogResult = DialogResult.OK));
				}
			});
		}

		// Personal > Einrichtung > Monatsabschluss 12/<year> (the booking month), then Zeitwirtschaft > Zeitkonto shows
		// the hours carried over from November (the month's account was read as a number from a text column: "Specified cast
		// is not valid."); on a client made before with that text column the Jahresabschluss fails and lists no year (it
		// listed the year its dialog had entered); after the README's line the Jahresabschluss closes the employee.
		[Fact]
		public void MonatsabschlussTraegtStundenVorUndJahresabschlussSchliesstAb()
		{
			DB_Connection db = mandant.Db;
			int jahr = db.GetDate().Year;
			// Personal > Einrichtung: booking month 12/<year> (the month before it is the first closing)
			db.nonquery("UPDATE pmonatsabschluss SET Jahr=?, Monat='11' WHERE PMonatsabschlussID=0", new Parameter("Jahr", jahr));
			db.nonquery("UPDATE ujahresabschluss SET Jahr=? WHERE UJahresabschlussID=0", new Parameter("Jahr", jahr - 1));
			int id = Mitarbeiter("Sommer");
			db.InsertValues("arbeitszeitkonto", new Parameter("ArbeitszeitkontoID", 1), new Parameter("PersID", id), new Parameter("Jahr", jahr),
				new Parameter("Monat", 11), new Parameter("fpUeberstundenVortrag", 12.30m));

			PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss monat = new PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss(mandant.User, jahr, 12);
			Assert.True(monat.MonatsabschlussDurchführen(new Personal(id)));
			Zeitkonto dezember = (Zeitkonto)new ZeitkontoListe(new Personal(id), jahr, 12).ZeitKontoListe.Cast<object>().Single();
			Assert.Equal("12:30", Zeitkonto.StundenToString(dezember.überstundenvortrag));

			// a client made before: the month a text
			db.nonquery("ALTER TABLE arbeitszeitkonto MODIFY Monat VARCHAR(255) DEFAULT ''");
			Assert.Contains(Jahresabschluss(), m => m.Contains("Es trat ein Fehler bei Mitarbeiter"));
			Assert.Null(PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.AlleAbschlüsse());

			string zeile = System.IO.File.ReadAllLines(Datenbank.SchemaDatei("../../README.md")).Single(z => z.Contains("ALTER TABLE arbeitszeitkonto"));
			db.nonquery(zeile.Substring(zeile.IndexOf("`ALTER TABLE arbeitszeitkonto") + 1).Split('`')[0]);
			Assert.Contains(Jahresabschluss(), m => m.Contains("erfolgreich durchgeführt"));
			Assert.Equal(new[] { jahr }, PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.AlleAbschlüsse());
			Assert.Equal(jahr, new Personal(id).JabJahr);
		}

		// With the client in Hamburg, Personal > Einrichtung > Feiertage lists Hamburg's public holidays (the fixed
		// ones and the movable ones free, Fronleichnam blocked), and the time account counts 1.1. as free: January of next
		// year (1.1. a Friday in 2027) has one working day less than its weekdays.
		[Fact]
		public void FeiertageDesBundeslandesSindFrei()
		{
			int jahr = mandant.Db.GetDate().Year;
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog form = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User))
			{
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tpFeiertage");
				Application.DoEvents();
				string[] liste = Feld<ListView>(form, "lvFeiertage").Items.Cast<ListViewItem>()
					.Select(i => i.SubItems[0].Text + (i.SubItems[3].Text != "" ? " gesperrt" : "")).ToArray();
				Assert.Contains("Neujahr", liste);
				Assert.Contains("Reformationstag", liste);
				Assert.Contains("Karfreitag", liste);
				Assert.DoesNotContain("Fronleichnam", liste);
				Assert.DoesNotContain("Heilige Drei Könige", liste);
			}

			DateTime januar = new DateTime(jahr + 1, 1, 1);
			int werktage = Enumerable.Range(0, 31).Select(t => januar.AddDays(t)).Count(t => t.DayOfWeek != DayOfWeek.Saturday && t.DayOfWeek != DayOfWeek.Sunday);
			int frei = januar.DayOfWeek == DayOfWeek.Saturday || januar.DayOfWeek == DayOfWeek.Sunday ? 0 : 1;
			Assert.Equal((werktage - frei) * 8m, Zeitkonto.Sollstunden(new Personal(Mitarbeiter("Winter")), januar, januar.AddDays(30)));
		}

		// Personal > Einrichtung > Feiertage of 2025: a company holiday stored on 29.02.2024 leaves the list whole (it threw and
		// no holiday was listed), and one set a day after Pfingstmontag falls on 10.06.2025 (it took Karfreitag's date).
		[Fact]
		public void FeiertagslisteMitSchalttagUndBezugAufPfingstmontag()
		{
			mandant.Db.InsertValues("feiertage", new Parameter("BLandID", 6), new Parameter("aFeiertage", "Schalttag"), new Parameter("dateFeiertag", new DateTime(2024, 2, 29)),
				new Parameter("bBenutzerdef", 1), new Parameter("bJaehrlich", 1), new Parameter("eWochentag", -1));
			mandant.Db.InsertValues("feiertage", new Parameter("BLandID", 6), new Parameter("aFeiertage", "Pfingstdienstag"), new Parameter("dateFeiertag", new DateTime(2025, 6, 10)),
				new Parameter("bBenutzerdef", 1), new Parameter("bJaehrlich", 1), new Parameter("eWochentag", -1), new Parameter("bBasiertauf", 1),
				new Parameter("basiertBeweglFeiertagID", 8), new Parameter("Tage", 1));
			List<Betriebskalender.Kalender.BenutzerdefinierterFeiertag> liste = Betriebskalender.Kalender.BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(2025, 6);
			Assert.Contains(liste, f => f.Bezeichnung == "Neujahr");
			Assert.Equal(new DateTime(2025, 6, 10), liste.Single(f => f.Bezeichnung == "Pfingstdienstag").Datum);
		}

		// Datei > Import > ASCII, Art "Kontaktadressen": the contact is stored linked to its address (it kept
		// AnschriftID 0), the address with the file's postcode (taken only with a Postfach), and no address row stands unlinked.
		[Fact]
		public void ImportierteKontaktadresseHatIhreAnschrift()
		{
			DB_Connection db = mandant.Db;
			long anschriften = Convert.ToInt64(db.getScalar("SELECT COUNT(*) FROM anschrift"));
			StammdatenDataSet ds = new StammdatenDataSet();
			StammdatenDataSet.KontaktadressenRow zeile = ds.Kontaktadressen.NewKontaktadressenRow();
			zeile.Name = "Brandt";
			zeile.Vorname = "Jonas";
			zeile.Straße = "Elbchaussee 12";
			zeile.Postleitzahl = "22763";
			zeile.Ort = "Hamburg";
			ds.Kontaktadressen.Rows.Add(zeile);
			// the import's log folder beside the program (the ASCII import's log makes it)
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, "Import_Log"));
			MitAntworten(() => Import.ImportFactorys.Stammdaten.StammdatenImport.ImportiereKontaktadressen(ds));

			Assert.Equal("Elbchaussee 12|22763|Hamburg", db.gettext("SELECT CONCAT(a.aStrasse, '|', a.aPLZ, '|', a.aOrt) FROM kontaktadressen k "
				+ "JOIN anschrift a ON a.AnschriftID = k.AnschriftID WHERE k.aName = 'Brandt'"));
			Assert.Equal(anschriften + 1, Convert.ToInt64(db.getScalar("SELECT COUNT(*) FROM anschrift")));
		}

		// My Avenue > Kalender: a Periodischer Termin (in two days 10:00-11:00, repeated twelve days later) stores
		// its follow-up with that day's start and end (the end kept the first day), and a new appointment at 10:30 on the
		// follow-up's day is told of the clash (the check compared the time fields, which keep the day they were filled on).
		[Fact]
		public void FolgeterminHatSeinenTagUndUeberschneidungWirdGefunden()
		{
			DateTime erster = mandant.Db.GetDate().Date.AddDays(2), folge = erster.AddDays(12);
			Termin termin = new Termin(User.Current);
			using (TerminDialog dialog = new TerminDialog(termin))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Jour fixe";
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "dateDatumAm").DateValue = erster;
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					// the time fields keep the day they were filled on (today), as when typed
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(10);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(11);
					Feld<CheckBox>(dialog, "cbPeriodisch").Checked = true;
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "datePeriodisch").DateValue = folge;
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				MitAntworten(() => Assert.Equal(DialogResult.OK, dialog.ShowDialog()));
			}
			Assert.Equal(folge.AddHours(10) + "|" + folge.AddHours(11), mandant.Db.getmore("SELECT dateUhrzeit, dateUhrzeitEnde FROM termine WHERE TerminID<>? AND aBetreff='Jour fixe'",
				new Parameter("id", termin.ID)).Cast<System.Collections.IList>().Select(z => z[0] + "|" + z[1]).Single());

			List<string> meldungen;
			using (TerminDialog dialog = new TerminDialog(new Termin(User.Current)))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Besuch Brandt";
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "dateDatumAm").DateValue = folge;
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(10).AddMinutes(30);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(11).AddMinutes(30);
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				meldungen = MitAntworten(() => dialog.ShowDialog());
			}
			Assert.Contains(meldungen, m => m.Contains("überschneidet sich mit Termin") && m.Contains("Jour fixe"));
		}

		// Datei > Administration > Nummernkreise > Belege lists the sales and purchase ranges of a new client; the
		// first invoice number set there (10000) is the number of the first invoice.
		[Fact]
		public void ErsteRechnungsnummerWirdVorDerErstenRechnungGesetzt()
		{
			using (Fenvito.NummernEinrichtungFormular form = new Fenvito.NummernEinrichtungFormular(mandant.User))
			{
				form.Show();
				FenvitoHyperGrid verkauf = Feld<FenvitoHyperGrid>(form, "lvVKBelegnummern");
				Assert.Equal(new[] { "Angebot", "Auftrag", "Lieferschein", "Rechnung", "Gutschrift", "Proformarechnung" }, verkauf.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Contains("Bestellung", Feld<FenvitoHyperGrid>(form, "lvBelegnummern").Items.Cast<ListViewItem>().Select(i => i.Text));
				Aufrufen(form, "Bearbeiten");
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageBelege");
				verkauf.Items[3].Selected = true;
				verkauf.ColumnControls[1].Text = "10000";
				Aufrufen(form, "SpeichernAusführen");
			}

			Assert.Equal(10000, Belege.BelegErzeugen(BelegTyp.Rechnung).BelegNummer);
		}

		// Produktion > Fertigung > Ausschussgründe: a reason chosen in the list shows its name and text read-only
		// until Bearbeiten (typing went into them, and a later Speichern stored it).
		[Fact]
		public void SprachreiterNehmenNurImBearbeitenText()
		{
			using (AGFormular form = new AGFormular(mandant.User))
			{
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				MehrsprachenTextTab text = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAGText", true)[0];
				form.Show();
				Application.DoEvents();
				Aufrufen(form, "NeuAusführen");
				Application.DoEvents();
				form.Controls.Find("tbCode", true)[0].Text = "R7";
				((RichTextBox)name.SelectedTab.Controls[0]).SelectedText = "Riss";
				((RichTextBox)text.SelectedTab.Controls[0]).SelectedText = "Haarriss im Guss";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				ListView liste = Feld<AusschussgruendeSuchPanel>(form, "AGSuchPanel").AuschussgrundeListView;
				Aufrufen(Feld<AusschussgruendeSuchPanel>(form, "AGSuchPanel"), "SucheBeginnen");
				liste.Items.Cast<ListViewItem>().First(i => i.Text == "R7").Selected = true;
				Application.DoEvents();

				Assert.True(((RichTextBox)name.TabPages[1].Controls[0]).ReadOnly);
				Assert.True(((RichTextBox)text.TabPages[1].Controls[0]).ReadOnly);
				Aufrufen(form, "BearbeitenAusführen");
				Assert.False(((RichTextBox)text.TabPages[1].Controls[0]).ReadOnly);
			}
		}

		// Personal > Fremdpersonal, a worker with a shift model, tab Zeiterfassung: the Planung list shows the model
		// with its work place in the list's own column ("Index was out of range" and an empty list).
		[Fact]
		public void SchichtmodellDesFremdpersonalsMitArbeitsplatz()
		{
			DB_Connection c = mandant.Db;
			int set = Convert.ToInt32(c.getScalar("SELECT SchichtModellSetID FROM personal WHERE PersID=" + Mitarbeiter("Leih")));
			c.nonquery("UPDATE schichtmodellhistoryset SET ArbeitsplatzID=? WHERE SchichtModellSetID=?",
				new Parameter("a", c.InsertValues_ID("arbeitsplaetze", new Parameter("aBezeichnung", "Presse 3"))), new Parameter("s", set));
			int id = c.InsertValues_ID("leiharbeiter", new Parameter("Nummer", 9002), new Parameter("aName", "Leih"), new Parameter("bNochaktiv", true),
				new Parameter("AnschriftID", c.InsertValues_ID("anschrift", new Parameter("LandID", 1))), new Parameter("SchichtModellSetID", set),
				new Parameter("SchichtModellID", c.getScalar("SELECT SchichtModellID FROM schichtmodellhistoryset WHERE SchichtModellSetID=" + set)), new Parameter("dateEintritt", new DateTime(2025, 1, 1)));
			using (PersonalModul.Leiharbeiter.LeiharbeiterFormular form = new PersonalModul.Leiharbeiter.LeiharbeiterFormular())
			{
				form.Show();
				form.GetType().GetMethod("LeiharbeiterAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { id });
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageZeiterfassung");
				Application.DoEvents();
				ListViewItem zeile = Feld<ListView>(form, "lvSchichtModell").Items.Cast<ListViewItem>().Single(i => i.Tag != null);
				Assert.Equal("Presse 3", zeile.SubItems[Feld<ColumnHeader>(form, "chArbeitsplatz").Index].Text);
			}
		}

		// Personal > Einrichtung, Bearbeiten, tab Feiertage: Neu, which the mask turns on there, stays on; F7 opens the
		// holiday's dialog, whose OK stores the company holiday, and the tab lists it. The mask runs without licence type
		// (the licence's check stands before these steps).
		[Fact]
		public void BetriebsfeiertagMitNeuImBearbeiten()
		{
			using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 100 })
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog dialog = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User, true))
			{
				typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, new CallaTia.LizenzTyp[0]);
				// the base asks to save the set-up first (the proposed booking month): No
				ok.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						if (f.GetType().Name == "MessageBoxForm")
							f.DialogResult = DialogResult.No;
						else if (f is PersonalModul.PersonalEinrichtung.BenutzerdefinierteFeiertageDialog)
						{
							Feld<TextBox>(f, "tbTagName").Text = "Betriebsausflug";
							Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(f, "ucdateBenutzerdef").ZephirValue = new ZephirDate(2025, 7, 4);
							f.DialogResult = DialogResult.OK;
						}
				};
				dialog.Show();
				Feld<TabControl>(dialog, "tcFormular").SelectedTab = Feld<TabPage>(dialog, "tpFeiertage");
				Application.DoEvents();
				Assert.True(Feld<ToolStripItem>(dialog, "tsNeu").Enabled);
				ok.Start();
				Assert.True((bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { new Message(), Keys.F7 }));
				Assert.Contains(Feld<ListView>(dialog, "lvFeiertage").Items.Cast<ListViewItem>(), i => i.Text == "Betriebsausflug");
			}
			Assert.Equal(1L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM feiertage WHERE aFeiertage='Betriebsausflug' AND bBenutzerdef=1")));
		}

		// Zeitwirtschaft > Urlaub for the year after next: the days left there are next year's annual days less what is
		// planned (they also counted this year's carry-over and extra leave).
		[Fact]
		public void ResttageDesFolgejahresZaehlenNurDessenJahresurlaub()
		{
			int id = Mitarbeiter("Frühling");
			mandant.Db.nonquery("UPDATE personal SET fpAnzUtage=30, fpRestVJ=5, fpZusatzurl=2 WHERE PersID=?", new Parameter("id", id));
			Assert.Equal(30m, new Urlaubsliste(new Personal(id), false).ResttageOhneAktFolgejahr(0));
		}

		// Zeitwirtschaft > Krankmeldung inside a booked vacation: the vacation is split and its later half stays booked (it was
		// saved as not booked).
		[Fact]
		public void GeteilterGebuchterUrlaubBleibtGebucht()
		{
			Personal personal = new Personal(Mitarbeiter("Nebel"));
			mandant.Db.nonquery("INSERT IGNORE INTO urlaubsarten (UArtID, aArt) VALUES (1, 'Urlaub')");
			PersonalModul.Arbeitszeiterfassung.Urlaub urlaub = new PersonalModul.Arbeitszeiterfassung.Urlaub(personal);
			urlaub.DateVon = new ZephirDate(2025, 8, 4);
			urlaub.DateBis = new ZephirDate(2025, 8, 8);
			urlaub.Urlaubsjahr = 2025;
			urlaub.gebucht = true;
			urlaub.Save();
			urlaub.SplitUrlaub(new ZephirDate(2025, 8, 6), new ZephirDate(2025, 8, 6));
			Assert.Equal(new[] { 1L, 1L }, mandant.Db.getSingleColumn("SELECT bGebucht FROM urlaub WHERE PersID=? ORDER BY dateVon", new Parameter("id", personal.PersID))
				.Cast<object>().Select(Convert.ToInt64).ToArray());
		}

		// Zeitwirtschaft > Anwesenheiten: an attendance saved without remarks is listed (the listing threw on its empty remarks).
		[Fact]
		public void AnwesenheitOhneBemerkungWirdGelistet()
		{
			Personal personal = new Personal(Mitarbeiter("Wind"));
			Anwesenheit anwesenheit = new Anwesenheit(personal);
			anwesenheit.Datum = new ZephirDate(2025, 8, 4);
			anwesenheit.UhrzeitVon = new DateTime(2025, 8, 4, 8, 0, 0);
			anwesenheit.UhrzeitBis = new DateTime(2025, 8, 4, 16, 0, 0);
			anwesenheit.Save();
			Assert.Single(Anwesenheit.GetAnwesenheiten(personal, DateTime.MinValue, DateTime.MinValue));
		}

		// Personal > Einrichtung > Monatsabschluss for a month that has its closing row already: the closing has that row's
		// ID (it had 0, the first-closing marker row).
		[Fact]
		public void MonatsabschlussEinesErfasstenMonatsHatDessenID()
		{
			Mitarbeiter("Regen");
			int jahr = mandant.Db.GetDate().Year - 5;
			PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss erster = new PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss(mandant.User, jahr, 3);
			try
			{
				Assert.NotEqual(0, erster.ID);
				Assert.Equal(erster.ID, new PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss(mandant.User, jahr, 3).ID);
			}
			finally
			{
				erster.Delete();
			}
		}
	}
}