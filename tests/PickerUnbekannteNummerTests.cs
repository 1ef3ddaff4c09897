using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A picker given an unknown number (Post > E-Mail senden, Kunde 99999, Tab) held the focus with its
	/// message in an ErrorProvider mark that lay under its own "..." button, and KundenPicker's own box never came (the
	/// load of the unknown customer threw first). The message is seen, the number and the focus stay for the correction.
	/// The picker's next Tab checks the number again (Mono left the picker without its ActiveControl) and a Tab into the
	/// next picker checks it once (Mono's ContainerControl.Select checked it twice).
	/// </summary>
	public class PickerUnbekannteNummerTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public PickerUnbekannteNummerTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		// Tab in the picker's number field, as the program takes the key (the field's PreProcessMessage)
		private static void Tab(Control Feld)
		{
			Message m = Message.Create(Feld.Handle, 0x0100, (IntPtr)Keys.Tab, IntPtr.Zero); // WM_KEYDOWN
			Feld.PreProcessMessage(ref m);
		}

		// the picker's mark is shown whole in the picker's box, beside the picker (not under its "..." button), with the message
		private static Control Marke(WindowsControlLibrary.Base.BasePicker Picker, string Meldung)
		{
			Assert.Equal(Meldung, Feld<ErrorProvider>(Picker, "error").GetError(Picker));
			Control marke = Picker.Parent.Controls.Cast<Control>().SingleOrDefault(c => c.GetType().DeclaringType == typeof(ErrorProvider)
				&& c.Visible && c.Top >= Picker.Top && c.Bottom <= Picker.Bottom);
			Assert.NotNull(marke);
			Assert.True((marke.Left >= Picker.Right || marke.Right <= Picker.Left) && Picker.Parent.ClientRectangle.Contains(marke.Bounds), marke.Bounds.ToString());
			return marke;
		}

		[Fact]
		public void UnknownNumberIsReportedWhereItIsSeenAndStaysForTheCorrection()
		{
			List<string> boxen = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						boxen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();

				// Verkauf > Belegautomation > Kommissionierliste, Kunde 99999: KundenPicker's own box once a Tab (the next
				// field is the Artikel picker), no customer, the number kept and the focus held; each Tab checks the number again
				// until it is corrected (here emptied), then moves on
				using (WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular form = new WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular())
				{
					form.Show();
					WaWi.Geschäftspartner.KundenPicker kunde = Feld<WaWi.Geschäftspartner.KundenPicker>(form, "pickKunde");
					Control nummer = Feld<Control>(kunde, "tbNummer");
					nummer.Focus();
					nummer.Text = "99999";
					for (int i = 1; i <= 2; i++)
					{
						Application.DoEvents(); // the user's keys come one by one, each after the messages of the one before
						Tab(nummer);
						Assert.Equal(Enumerable.Repeat("Der Kunde ist nicht vorhanden!", i), boxen);
						Assert.Equal("99999", kunde.Nummer);
						Assert.Equal(-1, kunde.KundenID);
						Assert.True(nummer.Focused, "Tab " + i);
					}
					nummer.Text = "";
					Tab(nummer);
					Assert.True(Feld<Control>(Feld<Control>(form, "pickArtikel"), "tbNummer").Focused);
					Assert.Equal(2, boxen.Count);
				}

				// Post > E-Mail senden, Kunde 99999, Tab: the partner picker has no box of its own; its mark stands visible
				// beside it, not under its "..." button, the number and the focus stay; emptied, Tab moves on to Betreff
				using (PostbuchModul.EmailDialog dialog = new PostbuchModul.EmailDialog(mandant.User))
				{
					dialog.Show();
					WindowsControlLibrary.Base.BasePicker partner = Feld<WindowsControlLibrary.Base.BasePicker>(dialog, "ucTeilnehmer");
					Control nummer = Feld<Control>(partner, "tbNummer");
					nummer.Focus();
					nummer.Text = "99999";
					Tab(nummer);
					Assert.True(nummer.Focused);
					Assert.Equal("99999", partner.Nummer);
					Control marke = Marke(partner, "Der Kunde konnte nicht gefunden werden");
					nummer.Text = "";
					Tab(nummer);
					Assert.True(Feld<Control>(dialog, "tbBetreff").Focused);
					Assert.False(marke.Visible);
				}

				// My Avenue > Kalender, Neu, Projekt 99: the project picker reaches the right edge of its box, its mark stands
				// on its left
				using (PIMModul.TerminDialog dialog = new PIMModul.TerminDialog(new PIMModul.Termin(mandant.User)))
				{
					dialog.Show();
					WindowsControlLibrary.Base.BasePicker projekt = Feld<WindowsControlLibrary.Base.BasePicker>(dialog, "ucProjekt");
					Control nummer = Feld<Control>(projekt, "tbNummer");
					nummer.Focus();
					nummer.Text = "99";
					Tab(nummer);
					Assert.True(nummer.Focused);
					Assert.Equal("99", projekt.Nummer);
					Marke(projekt, "Das Projekt '99' wurde nicht gefunden.");
				}
				Assert.Equal(2, boxen.Count);
			}
		}

		// a click into the control (WM_LBUTTONDOWN, WM_LBUTTONUP, as Mono gets it), then the input's further messages
		private static void Klick(Control Ziel)
		{
			foreach (int nachricht in new[] { 0x0201, 0x0202 })
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ziel,
					new object[] { Message.Create(Ziel.Handle, nachricht, (IntPtr)(nachricht == 0x0201 ? 1 : 0), (IntPtr)((5 << 16) | 5)) });
			Application.DoEvents();
		}

		// Kommissionierliste, Kunde 99999, a click into Artikel and one into the list: KundenPicker's box once a
		// click (Mono checked the field twice a click), the number and the focus kept
		[Fact]
		public void UnknownNumberLeftByAClickIsReportedOnceAClick()
		{
			List<string> boxen = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			using (WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular form = new WaWi.Belege.Kommissionierlisten.KommissionierlisteFormular())
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						boxen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				form.Show();
				WindowsControlLibrary.Base.BasePicker kunde = Feld<WindowsControlLibrary.Base.BasePicker>(form, "pickKunde");
				Control nummer = Feld<Control>(kunde, "tbNummer");
				nummer.Focus();
				nummer.Text = "99999";
				Klick(Feld<Control>(Feld<Control>(form, "pickArtikel"), "tbNummer"));
				Assert.Equal(new[] { "Der Kunde ist nicht vorhanden!" }, boxen);
				Assert.True(nummer.Focused);
				Klick(Feld<Control>(Feld<Control>(form, "lvKommissionierliste"), "item_control"));
				Assert.Equal(Enumerable.Repeat("Der Kunde ist nicht vorhanden!", 2), boxen);
				Assert.True(nummer.Focused);
				Assert.Equal("99999", kunde.Nummer);
			}
		}

		// Logistik > Einrichtung, Bearbeiten, Packer 999, Tab: the project's PersonalPicker keeps the number,
		// the focus and its mark (it emptied the number); corrected, it takes the employee
		[Fact]
		public void PersonalPickerKeepsAnUnknownNumberForTheCorrection()
		{
			int packer = mandant.User.Datenbankverbindung.InsertValues_ID("personal", new DatabaseLibrary.Parameter("Nummer", 4711),
				new DatabaseLibrary.Parameter("aName", "Lang"), new DatabaseLibrary.Parameter("aVName", "Peter"), new DatabaseLibrary.Parameter("bMitarbeiternochaktiv", 1));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				form.Show();
				typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SchaltflächeDrücken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "Bearbeiten" });
				PersonalModul.PersonalPicker picker = Feld<PersonalModul.PersonalPicker>(form, "packerPicker");
				Control nummer = Feld<Control>(picker, "tbNummer");
				nummer.Focus();
				nummer.Text = "999";
				Tab(nummer);
				Assert.True(nummer.Focused);
				Assert.Equal("999", picker.Nummer);
				Assert.Null(picker.Mitarbeiter);
				Assert.Equal("Ein Mitarbeiter mit dieser Nummer existiert nicht.", Feld<ErrorProvider>(picker, "error").GetError(picker));
				nummer.Text = "4711";
				Tab(nummer);
				Assert.Equal(packer, picker.PersID);
				Assert.False(nummer.Focused);
			}
		}

		// Produktion > Terminal > Handheld, Artikel 1200 (unknown), Tab into the scanner field, then the window's X:
		// the window closes without an error (Mono kept the refused picker's field as the scanner field's ActiveControl, and the
		// close's focus on the scanner field threw "Cannot activate invisible or disabled control." twice)
		[Fact]
		public void HandheldClosesAfterARefusedArticleNumber()
		{
			List<Exception> fehler = new List<Exception>();
			System.Threading.ThreadExceptionEventHandler handler = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += handler;
			try
			{
				Terminal.InventurScannerForm form = new Terminal.InventurScannerForm(true, 1024);
				form.Show();
				WindowsControlLibrary.Base.BasePicker artikel = Feld<WindowsControlLibrary.Base.BasePicker>(form, "ucArtikelPicker");
				Control nummer = Feld<Control>(artikel, "tbNummer");
				nummer.Focus();
				nummer.Text = "1200";
				Tab(nummer);
				Application.DoEvents();
				Assert.NotEqual("", Feld<ErrorProvider>(artikel, "error").GetError(artikel));
				form.Close();
				Application.DoEvents();
				Assert.True(form.IsDisposed);
			}
			finally
			{
				Application.ThreadException -= handler;
			}
			Assert.Empty(fehler);
		}
	}
}
