using System;
using System.Reflection;
using System.Windows.Forms;
using BelegeModul;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WährungsModul;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Stammdaten > Währungen (WährungsFormular): the screen lists the currencies and saves a changed one, on a
	/// client database of its own made from schema.sql, logged in as the test account.
	/// </summary>
	public class WaehrungenTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_waehrung");
		private readonly User user;

		public WaehrungenTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 12, 1)));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", rechte));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// currencies another test cached on its (closed) connection
			Währung.CacheDataFromDB_Währung = false;
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>Neu behind the licence check: the mask's licence (Professional) would enable the button.</summary>
		private static void NeuHinterDerLizenz(Form form)
		{
			((ToolBarButton)typeof(WindowsControlLibrary.ZephirBaseForm).GetField("buNeu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Enabled = true;
			Aktion(form, "NeuAusführen");
		}

		private static object Aktion(Form form, string aktion)
		{
			return typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod(aktion, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		[Fact]
		public void FormularZeigtWaehrungUndSpeichertAenderung()
		{
			using (WährungsFormular form = new WährungsFormular(user))
			{
				form.Show();
				Application.DoEvents();
				WindowsControlLibrary.WährungsSuchPanel panel = Feld<WindowsControlLibrary.WährungsSuchPanel>(form, "ucSuchPanel");
				Assert.Equal(1, panel.WährungsListView.Items.Count);
				panel.WährungsListView.Items[0].Selected = true;
				Assert.Equal("Euro", Feld<ZephirTextBox>(form, "tbBezeichnung").Text);

				Aktion(form, "BearbeitenAusführen");
				Feld<ZephirTextBox>(form, "tbBezeichnung").Text = "Euro (EWU)";
				Feld<ZephirTextBox>(form, "tbWährungKurzBezeich").Text = "EUX";
				Assert.True((bool)Aktion(form, "SpeichernAusführen"));
				form.Close();
			}

			Assert.Equal("EUX", db.Conn.gettext("SELECT aKuerzel FROM waehrung WHERE aWaehrung='Euro (EWU)'"));
		}

		// The first client's Euro has no date: the mask shows it with an empty date field and makes a new currency;
		// a click off the rows, which clears the selection, leaves the mask as it is.
		[Fact]
		public void EuroOhneDatumUndNeueWaehrung()
		{
			db.Conn.nonquery("UPDATE waehrung SET dateAktDatum=NULL");
			using (WährungsFormular form = new WährungsFormular(user))
			{
				form.Show();
				Application.DoEvents();
				ListView liste = Feld<WindowsControlLibrary.WährungsSuchPanel>(form, "ucSuchPanel").WährungsListView;
				liste.Items[0].Focused = true;
				liste.Items[0].Selected = true;
				Assert.Equal("Euro", Feld<ZephirTextBox>(form, "tbBezeichnung").Text);
				Assert.True(Feld<ZephirDatePicker>(form, "dateKurs").IsEmpty);
				liste.SelectedItems.Clear();
				Assert.Equal("Euro", Feld<ZephirTextBox>(form, "tbBezeichnung").Text);

				NeuHinterDerLizenz(form);
				Assert.True(Feld<ZephirDatePicker>(form, "dateKurs").IsEmpty);
				Feld<ZephirTextBox>(form, "tbBezeichnung").Text = "US-Dollar";
				Feld<ZephirTextBox>(form, "tbWKZ").Text = "USD";
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbKurs").Value = 1.08m;
				Assert.True((bool)Aktion(form, "SpeichernAusführen"));
				form.Close();
			}

			Assert.Equal("US-Dollar 1.080000", db.Conn.gettext("SELECT CONCAT(aWaehrung, ' ', fpKurs) FROM waehrung WHERE aWKZ='USD'"));
		}

		/// <summary>Datei > Stammdaten > Währungen: Euro (with a date and time) shown, then Neu; the new currency's fields.</summary>
		private static ZephirDatePicker NeueWaehrungNachEuro(WährungsFormular form)
		{
			form.Show();
			Application.DoEvents();
			ListView liste = Feld<WindowsControlLibrary.WährungsSuchPanel>(form, "ucSuchPanel").WährungsListView;
			liste.Items[0].Focused = true;
			liste.Items[0].Selected = true;
			NeuHinterDerLizenz(form);
			Feld<ZephirTextBox>(form, "tbBezeichnung").Text = "US-Dollar";
			Feld<ZephirTextBox>(form, "tbWKZ").Text = "USD";
			return Feld<ZephirDatePicker>(form, "dateKurs");
		}

		// A new currency whose date field stays empty is saved without a date, not with the one of the currency shown before.
		[Fact]
		public void NeueWaehrungMitLeeremDatumHatKeinDatum()
		{
			db.Conn.nonquery("UPDATE waehrung SET dateAktDatum='2026-12-01 14:35:00'");
			using (WährungsFormular form = new WährungsFormular(user))
			{
				Assert.True(NeueWaehrungNachEuro(form).IsEmpty);
				Assert.True((bool)Aktion(form, "SpeichernAusführen"));
				form.Close();
			}
			Assert.Equal(DateTime.MinValue, Convert.ToDateTime(db.Conn.getScalar("SELECT dateAktDatum FROM waehrung WHERE aWKZ='USD'")));
		}

		// A date is typed into the empty date field from the keyboard: its day (the field starts from today), saved
		// without a time of day.
		[Fact]
		public void DatumWirdInsLeereFeldGetippt()
		{
			db.Conn.nonquery("UPDATE waehrung SET dateAktDatum='2026-12-01 14:35:00'");
			using (WährungsFormular form = new WährungsFormular(user))
			{
				ZephirDatePicker datum = NeueWaehrungNachEuro(form);
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (char ziffer in "20")
				{
					wndProc.Invoke(datum, new object[] { Message.Create(datum.Handle, 0x0100, (IntPtr)(Keys.D0 + (ziffer - '0')), IntPtr.Zero) }); // WM_KEYDOWN
					wndProc.Invoke(datum, new object[] { Message.Create(datum.Handle, 0x0102, (IntPtr)ziffer, IntPtr.Zero) }); // WM_CHAR
				}
				Assert.True((bool)Aktion(form, "SpeichernAusführen"));
				form.Close();
			}
			Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 20), Convert.ToDateTime(db.Conn.getScalar("SELECT dateAktDatum FROM waehrung WHERE aWKZ='USD'")));
		}
	}

	/// <summary>
	/// Datei > Dienste > Beleganalyse (Belegkonsistenzprüfung): the check runs over the client's documents and
	/// counts them.
	/// </summary>
	public class BeleganalyseTests : IClassFixture<BelegeFixture>
	{
		private readonly BelegeFixture mandant;

		public BeleganalyseTests(BelegeFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		[Fact]
		public void PruefungZaehltDieBelege()
		{
			int anzahl = Convert.ToInt32(mandant.Db.gettext("SELECT COUNT(*) FROM einkaufbeleg"));
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			auftrag.Save();

			using (Timer schließer = new Timer { Interval = 100 })
			using (Belegkonsistenzprüfung form = new Belegkonsistenzprüfung(null))
			{
				// closes the report the check shows when done (a message box)
				schließer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
						if (offen.GetType().Name.Contains("MessageBox"))
						{
							offen.Close();
							return;
						}
				};
				schließer.Start();
				form.Show();
				Application.DoEvents();
				// the check's pass (what the start button's worker thread runs), here on the test's thread
				typeof(Belegkonsistenzprüfung).GetMethod("InitVars", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				typeof(Belegkonsistenzprüfung).GetMethod("WorkerStarten", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				FieldInfo läuft = typeof(Belegkonsistenzprüfung).GetField("prüfungLäuft", BindingFlags.Instance | BindingFlags.NonPublic);
				Application.DoEvents();
				Assert.False((bool)läuft.GetValue(form));
				Assert.Equal((anzahl + 1).ToString(), Feld<ZephirTextBox>(form, "tbGeprüfte").Text);
				Assert.Equal("0", Feld<ZephirTextBox>(form, "tbInkonsistente").Text);
				form.Close();
			}
		}

		private static T Feld<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}
	}
}
