using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PIMModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Marketing > Termine and My Avenue > Kalender (TerminDialog) on the first client.
	/// </summary>
	public class TermineTests : IClassFixture<MenueFixture>
	{
		public TermineTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		// Job Neu: the appointment dialog fills its time fields with short time texts ("" for no reminder) although
		// their format is "HH:mm 'Uhr'"; the times entered are saved and shown again when it is opened.
		[Fact]
		public void NewAppointmentIsSavedAndOpensWithItsTimes()
		{
			Termin termin = new Termin(User.Current);
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Besprechung Meier";
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(10);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(11).AddMinutes(30);
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}

			Assert.Equal("Besprechung Meier", User.Current.Datenbankverbindung.gettext("SELECT aBetreff FROM termine WHERE TerminID=" + termin.ID));
			using (TerminDialog dialog = new TerminDialog(new Termin(User.Current, termin.ID)))
			{
				Assert.Equal(new TimeSpan(10, 0, 0), Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value.TimeOfDay);
				Assert.Equal(new TimeSpan(11, 30, 0), Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value.TimeOfDay);
			}
		}

		// A reminder set for 14:30 is stored with 14:30 in dateErinnerungUhrzeit (it went in as 00:00) and shown again.
		[Fact]
		public void ErinnerungBehältIhreUhrzeit()
		{
			Termin termin = new Termin(User.Current);
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Anruf Weber";
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = DateTime.Today.AddHours(14).AddMinutes(30);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = DateTime.Today.AddHours(15).AddMinutes(30);
					Feld<CheckBox>(dialog, "cbErinnerung").Checked = false;
					Feld<CheckBox>(dialog, "cbErinnerung").Checked = true;
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}

			Assert.Equal("14:30", User.Current.Datenbankverbindung.gettext("SELECT TIME_FORMAT(dateErinnerungUhrzeit, '%H:%i') FROM termine WHERE TerminID=" + termin.ID));
			using (TerminDialog dialog = new TerminDialog(new Termin(User.Current, termin.ID)))
				Assert.Equal(new TimeSpan(14, 30, 0), Feld<DateTimePicker>(dialog, "dateUhrzeitErinnerung").Value.TimeOfDay);
		}

		// My Avenue: the reminder window ("1 Termin") shows an appointment edited in the calendar since it was loaded as it
		// is now (it kept the old copy, and OK there wrote the old values back).
		[Fact]
		public void ReminderWindowShowsAppointmentEditedInCalendar()
		{
			int id = User.Current.Datenbankverbindung.InsertValues_ID("termine", new DatabaseLibrary.Parameter("UserID", User.Current.UserID),
				new DatabaseLibrary.Parameter("aBetreff", "Besuch Meier"), new DatabaseLibrary.Parameter("dateDatum", DateTime.Today.AddDays(-1)),
				new DatabaseLibrary.Parameter("bOhneUhrzeit", true), new DatabaseLibrary.Parameter("ePrioritaet", 2), new DatabaseLibrary.Parameter("AbsenderID", User.Current.UserID));
			using (Form hauptfenster = new Form())
			using (Timer erinnerung = new Timer())
			using (Timer timer = new Timer { Interval = 200 })
			{
				WindowsControlLibrary.ZephirBaseForm.MainWindow = hauptfenster;
				// the reminder store and window are static: an earlier main window's are given back (a dialog it left finalized
				// later empties that store)
				FieldInfo speicher = typeof(PIMModul.Erinnerung.DialogManager).GetField("erinnerung", BindingFlags.Static | BindingFlags.NonPublic);
				FieldInfo fenster = typeof(PIMModul.Erinnerung.DialogManager).GetField("nachrichtenWin", BindingFlags.Static | BindingFlags.NonPublic);
				object alterSpeicher = speicher.GetValue(null), altesFenster = fenster.GetValue(null);
				try
				{
					PIMModul.Erinnerung.DialogManager dm = new PIMModul.Erinnerung.DialogManager(User.Current, erinnerung);
					typeof(PIMModul.Erinnerung.DialogManager).GetMethod("NachrichtenLaden", BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(dm, null);
					ListView liste = Feld<ListView>(dm.NachrichtenWindow, "lvNachrichten");
					Assert.Contains(liste.Items.Cast<ListViewItem>(), i => ((Termin)i.Tag).Betreff == "Besuch Meier");

					timer.Tick += delegate
					{
						foreach (TerminDialog dialog in Application.OpenForms.OfType<TerminDialog>().ToList())
						{
							timer.Stop();
							Feld<Control>(dialog, "tbBetreff").Text = "Besuch Schulz";
							dialog.DialogResult = DialogResult.OK;
						}
					};
					timer.Start();
					TermineFormular.TerminBearbeiten(id);

					string[] betreffe = liste.Items.Cast<ListViewItem>().Select(i => ((Termin)i.Tag).Betreff).ToArray();
					Assert.Contains("Besuch Schulz", betreffe);
					Assert.DoesNotContain("Besuch Meier", betreffe);
				}
				finally
				{
					WindowsControlLibrary.ZephirBaseForm.MainWindow = null;
					speicher.SetValue(null, alterSpeicher);
					fenster.SetValue(null, altesFenster);
				}
			}
		}

		// Marketing > Termine: the reminder window lists an appointment added in the calendar, and drops one deleted there, at
		// once (only an edited one reloaded it).
		[Fact]
		public void ReminderWindowFollowsAppointmentsAddedAndDeleted()
		{
			using (Form hauptfenster = new Form())
			using (Timer erinnerung = new Timer())
			using (Timer timer = new Timer { Interval = 200 })
			{
				WindowsControlLibrary.ZephirBaseForm.MainWindow = hauptfenster;
				FieldInfo speicher = typeof(PIMModul.Erinnerung.DialogManager).GetField("erinnerung", BindingFlags.Static | BindingFlags.NonPublic);
				FieldInfo fenster = typeof(PIMModul.Erinnerung.DialogManager).GetField("nachrichtenWin", BindingFlags.Static | BindingFlags.NonPublic);
				object alterSpeicher = speicher.GetValue(null), altesFenster = fenster.GetValue(null);
				try
				{
					PIMModul.Erinnerung.DialogManager dm = new PIMModul.Erinnerung.DialogManager(User.Current, erinnerung);
					PIMModul.Erinnerung.DialogManager.NachrichtenLaden();
					ListView liste = Feld<ListView>(dm.NachrichtenWindow, "lvNachrichten");
					timer.Tick += delegate
					{
						foreach (TerminDialog dialog in Application.OpenForms.OfType<TerminDialog>().ToList())
						{
							Feld<Control>(dialog, "tbBetreff").Text = "Rückruf Braun";
							dialog.DialogResult = DialogResult.OK;
						}
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
							box.DialogResult = DialogResult.Yes;
					};
					timer.Start();
					TermineFormular.TerminHinzufügen(0, WindowsControlLibrary.TeilnehmerTyp.Kein, 0, 0);
					Assert.Contains(liste.Items.Cast<ListViewItem>(), i => ((Termin)i.Tag).Betreff == "Rückruf Braun");

					using (TermineFormular form = new TermineFormular(User.Current))
					{
						form.Show();
						Feld<ListView>(form, "lvTermine").Items.Cast<ListViewItem>().First(i => i.SubItems[3].Text == "Rückruf Braun").Selected = true;
						typeof(TermineFormular).GetMethod("Löschen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
					}
					Assert.DoesNotContain(liste.Items.Cast<ListViewItem>(), i => ((Termin)i.Tag).Betreff == "Rückruf Braun");
				}
				finally
				{
					WindowsControlLibrary.ZephirBaseForm.MainWindow = null;
					speicher.SetValue(null, alterSpeicher);
					fenster.SetValue(null, altesFenster);
				}
			}
		}

		// "Adresse übernehmen" with a customer as participant puts the customer's address into the appointment's,
		// which OK saves with it.
		[Fact]
		public void AdresseÜbernehmenNimmtDieAnschriftDesKunden()
		{
			DatabaseLibrary.DB_Connection db = User.Current.Datenbankverbindung;
			int anschrift = db.InsertValues_ID("anschrift", new DatabaseLibrary.Parameter("aStrasse", "Hafenstraße 5"), new DatabaseLibrary.Parameter("aPlz", "76187"), new DatabaseLibrary.Parameter("aOrt", "Karlsruhe"));
			int kunde = db.InsertValues_ID("kunden", new DatabaseLibrary.Parameter("eTyp", 1), new DatabaseLibrary.Parameter("Nummer", 10201), new DatabaseLibrary.Parameter("aFirm1", "Regalbau Weber"),
				new DatabaseLibrary.Parameter("AnschriftID", anschrift));
			Termin termin = new Termin(User.Current);
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					timer.Stop();
					Fenvito.Personen.PersonenPicker teilnehmer = Feld<Fenvito.Personen.PersonenPicker>(dialog, "ucTeilnehmer");
					teilnehmer.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.KundeInteressent;
					teilnehmer.DatensatzID = kunde;
					Feld<Button>(dialog, "buTeilnehmeranschriftÜbernehmen").PerformClick();
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}

			Assert.Equal("Hafenstraße 5|76187|Karlsruhe", db.gettext("SELECT CONCAT(a.aStrasse, '|', a.aPlz, '|', a.aOrt) FROM termine t JOIN anschrift a ON a.AnschriftID=t.AnschriftID WHERE t.TerminID=" + termin.ID));
		}

		// Escape and Enter while a drop-down list is open close the list alone and the dialog stays with the
		// subject typed (Mono left them to the dialog's Abbrechen and OK); Enter chooses the entry highlighted, OK saves it.
		[Fact]
		public void OffeneListeNimmtEscapeUndEnterSelbst()
		{
			Termin termin = new Termin(User.Current);
			string nachEscape = null, nachEnter = null;
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer timer = new Timer { Interval = 200 })
			{
				ComboBox priorität = Feld<ComboBox>(dialog, "cobPriorität");
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Besuch Weber";
					priorität.DroppedDown = true;
					Taste(priorität, Keys.Escape);
					nachEscape = dialog.DialogResult + ", offen: " + priorität.DroppedDown;
					priorität.DroppedDown = true;
					// the mouse over the entry Hoch highlights it in Mono's list
					object liste = typeof(ComboBox).GetField("listbox_ctrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(priorität);
					liste.GetType().GetProperty("HighlightedIndex").SetValue(liste, priorität.Items.IndexOf(Priorität.Hoch), null);
					Taste(priorität, Keys.Return);
					nachEnter = dialog.DialogResult + ", offen: " + priorität.DroppedDown;
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}

			Assert.Equal("None, offen: False", nachEscape);
			Assert.Equal("None, offen: False", nachEnter);
			Assert.Equal("Besuch Weber|1", User.Current.Datenbankverbindung.gettext("SELECT CONCAT(aBetreff, '|', ePrioritaet) FROM termine WHERE TerminID=" + termin.ID));
		}

		// OK on an appointment that overlaps another one of the user, "Möchten Sie trotzdem fortfahren?" No: the dialog stays
		// open with what was entered (it closed as OK and saved nothing); moved to a free time, OK saves it.
		[Fact]
		public void UeberschneidungMitNeinLaesstDenDialogOffen()
		{
			DateTime tag = DateTime.Today.AddDays(5);
			int andere = User.Current.Datenbankverbindung.InsertValues_ID("termine", new DatabaseLibrary.Parameter("UserID", User.Current.UserID),
				new DatabaseLibrary.Parameter("aBetreff", "Besuch Meier"), new DatabaseLibrary.Parameter("dateDatum", tag), new DatabaseLibrary.Parameter("dateUhrzeit", tag.AddHours(10)),
				new DatabaseLibrary.Parameter("dateUhrzeitEnde", tag.AddHours(11)), new DatabaseLibrary.Parameter("ePrioritaet", 2), new DatabaseLibrary.Parameter("AbsenderID", User.Current.UserID));
			Termin termin = new Termin(User.Current);
			string nachNein = null;
			int fragen = 0;
			using (TerminDialog dialog = new TerminDialog(termin))
			using (Timer antwort = new Timer { Interval = 100 })
			using (Timer timer = new Timer { Interval = 200 })
			{
				antwort.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						fragen++;
						box.DialogResult = DialogResult.No;
					}
				};
				timer.Tick += delegate
				{
					timer.Stop();
					Feld<Control>(dialog, "tbBetreff").Text = "Besuch Weber";
					Feld<CheckBox>(dialog, "cbUhrzeit").Checked = true;
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(dialog, "dateDatumAm").ZephirValue = new DatabaseLibrary.ZephirDate(tag);
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = tag.AddHours(10).AddMinutes(30);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = tag.AddHours(11).AddMinutes(30);
					dialog.DialogResult = DialogResult.OK;
					nachNein = dialog.DialogResult + ", " + Feld<Control>(dialog, "tbBetreff").Text;
					Feld<DateTimePicker>(dialog, "dateAnfangsuhrzeit").Value = tag.AddHours(12);
					Feld<DateTimePicker>(dialog, "dateEndeuhrzeit").Value = tag.AddHours(13);
					dialog.DialogResult = DialogResult.OK;
				};
				antwort.Start();
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			}
			User.Current.Datenbankverbindung.nonquery("DELETE FROM termine WHERE TerminID=" + andere);

			Assert.Equal(1, fragen);
			Assert.Equal("None, Besuch Weber", nachNein);
			Assert.Equal("Besuch Weber|12:00", User.Current.Datenbankverbindung.gettext("SELECT CONCAT(aBetreff, '|', TIME_FORMAT(dateUhrzeit, '%H:%i')) FROM termine WHERE TerminID=" + termin.ID));
		}

		/// <summary>A key pressed on the control as Mono's message loop hands it on: first the dialog keys, then the control.</summary>
		private static void Taste(Control ziel, Keys taste)
		{
			Message m = Message.Create(ziel.Handle, 0x100, (IntPtr)taste, IntPtr.Zero); // WM_KEYDOWN
			if (ziel.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ziel, new object[] { m });
		}
	}
}
