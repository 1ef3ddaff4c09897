using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it: Datei > Import > ASCII, the due date of an invoice
	/// in its form and in the invoice book, and the goods receipt note that Überführen makes between a goods receipt and
	/// its invoice. The licence keeps the masks' Neu off: documents are made through the data classes, the masks' steps
	/// are run as their buttons run them.
	/// </summary>
	public class BelegeImportBuecherTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public BelegeImportBuecherTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		/// <summary>Clicks a button of the mask's tool bar with the mouse (left button down and up on its middle).</summary>
		private static void Klicken(Form Maske, string Knopf)
		{
			ToolBar leiste = Feld<ToolBar>(Maske, "toolBar");
			System.Drawing.Rectangle r = Feld<ToolBarButton>(Maske, Knopf).Rectangle;
			IntPtr punkt = (IntPtr)(((r.Top + r.Height / 2) << 16) | (r.Left + r.Width / 2));
			foreach (int nachricht in new[] { 0x0201, 0x0202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP
				typeof(ToolBar).GetMethod("WndProc", Flags).Invoke(leiste, new object[] { Message.Create(leiste.Handle, nachricht, (IntPtr)(nachricht == 0x0201 ? 1 : 0), punkt) });
			Application.DoEvents();
		}

		/// <summary>Runs Aktion while a timer answers each message box with Yes and notes its text.</summary>
		private static List<string> MitAntworten(Action Aktion)
		{
			List<string> meldungen = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.Yes;
					}
				};
				timer.Start();
				Aktion();
			}
			return meldungen;
		}

		private int Partner(int Typ, int Nummer, string Firma)
		{
			return Db.InsertValues_ID("kunden", new Parameter("eTyp", Typ), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("LandID", 1))),
				new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
		}

		// Datei > Import > ASCII: Neu > Profil with name and description saves the profile with them and its date; a
		// script saved under it carries the profile; Bearbeiten of the listed profile lets its name be typed; the dialog
		// opens again, also over a profile row without a date, and loads that profile.
		[Fact]
		public void ImportProfileSavesWithItsScriptAndTheDialogOpensAgain()
		{
			string datei = Path.Combine(Path.GetTempPath(), "kostenstellen_" + Guid.NewGuid().ToString("N") + ".csv");
			File.WriteAllText(datei, "Nr;Bezeichnung\n100;Verwaltung\n");
			List<string> meldungen = MitAntworten(() =>
			{
				using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden))
				{
					dialog.Show();
					Application.DoEvents();
					// Neu > Profil
					dialog.GetType().GetMethod("menuItem1_Click", Flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
					Feld<Control>(dialog, "tbName").Text = "Kunden CSV";
					Feld<Control>(dialog, "rtBeschreibung").Text = "Kundenstamm aus Altsystem";
					Klicken(dialog, "buSpeichern");
					int profil = Convert.ToInt32(Db.getScalar("SELECT MAX(PROFILID) FROM profile"));
					Assert.Equal("Kunden CSV|Kundenstamm aus Altsystem|" + DateTime.Today.ToString("yyyy-MM-dd"),
						Db.gettext("SELECT CONCAT(ANAME, '|', aBeschreibung, '|', DATE(DATEDATUM)) FROM profile WHERE PROFILID=@p", new Parameter("p", profil)));

					// Neu > Skript: a script of the type Kostenstellen over the file
					dialog.GetType().GetMethod("menuItem2_Click", Flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
					ComboBox art = Feld<ComboBox>(dialog, "cbArt");
					art.SelectedItem = art.Items.OfType<Benutzerimport.Base.ImportTypWrapper>().First(w => w.ImportTyp == Benutzerimport.Base.ImportTyp.Kostenstellen);
					Feld<Control>(dialog, "tbTransferpfad").Text = datei;
					dialog.GetType().GetMethod("tbTransferpfad_Leave", Flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
					Klicken(dialog, "buSpeichern");
					Assert.Equal(profil, Convert.ToInt32(Db.getScalar("SELECT PROFILID FROM skripte WHERE ATRANSFERPFAD=@d", new Parameter("d", datei))));

					// Bearbeiten of the listed profile unlocks its name
					ListView profile = ((Benutzerimport.Dialoge.ImportSuchPanel)Feld<object>(dialog, "ucImportSuchPanel")).ProfilListView;
					profile.Focus();
					profile.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == profil).Selected = true;
					Application.DoEvents();
					Klicken(dialog, "buBearbeiten");
					Assert.False(Feld<WindowsControlLibrary.BaseControls.ZephirTextBox>(dialog, "tbName").Protected);
					Klicken(dialog, "buVerwerfen");
				}

				int ohneDatum = Db.InsertValues_ID("profile", new Parameter("ANAME", "Ohne Datum"), new Parameter("ABEARBEITER", "admin"));
				using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden))
				{
					dialog.Show();
					Application.DoEvents();
					ListView profile = ((Benutzerimport.Dialoge.ImportSuchPanel)Feld<object>(dialog, "ucImportSuchPanel")).ProfilListView;
					Assert.Equal(new[] { "Kunden CSV", "Ohne Datum" }, profile.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(n => n));
					profile.Focus();
					profile.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == ohneDatum).Selected = true;
					Application.DoEvents();
					Assert.Equal("Ohne Datum", Feld<Control>(dialog, "tbName").Text);
				}
			});
			File.Delete(datei);
			// the only message: the script has no separator chosen ("save anyway?"), answered Yes
			Assert.All(meldungen, m => Assert.Contains("Trennungszeichen", m));
		}

		// An invoice of 15 December with "30 Tage netto" shows its due date under "Fällig" (an offer its date under
		// "Gültig bis"), and the invoice, its form and the sales invoice book give the same due date: 30 days later (14 January).
		[Fact]
		public void InvoiceShowsItsDueDateUnderFaelligAndTheBookAgrees()
		{
			DateTime datum = new DateTime(DateTime.Today.Year, 12, 15);
			BelegBase rechnung = Belege.BelegErzeugen(BelegTyp.Rechnung);
			rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(1, 10001, "Muster GmbH"));
			rechnung.Bearbeiter = mandant.User;
			rechnung.BelegDatum = datum;
			rechnung.FälligkeitsDatumBerechnen();
			rechnung.Save();
			Assert.Equal(datum.AddDays(30), Convert.ToDateTime(Db.getScalar("SELECT dateFaellig FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));

			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(rechnung))
				Assert.Equal("Fällig", Feld<Control>(form, "lbFällig").Text);
			BelegBase angebot = Belege.BelegErzeugen(BelegTyp.Angebot);
			angebot.Geschäftspartner = rechnung.Geschäftspartner;
			angebot.Bearbeiter = mandant.User;
			angebot.Save();
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(angebot))
				Assert.Equal("Gültig bis", Feld<Control>(form, "lbFällig").Text);

			using (WaWiVerbuchen.RechnungsbuchFormular buch = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
			{
				buch.Show();
				WaWiVerbuchen.RechnungsSuchPanel panel = Feld<WaWiVerbuchen.RechnungsSuchPanel>(buch, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.RechnungsListView.FindByTag(rechnung.ID).Selected = true;
				Application.DoEvents();
				Assert.Equal(datum.AddDays(30), Feld<DateTimePicker>(buch, "dateFälligNetto").Value.Date);
			}
		}

		// Einkauf > Einkaufsbelege: Überführen of a goods receipt (20 × 1,00 and 10 × 3,00) into an invoice, as the
		// document form runs it, makes the goods receipt note between them with the total and tax of its lines.
		[Fact]
		public void GoodsReceiptNoteOfTransferCarriesTotalAndTaxOfItsLines()
		{
			BelegBase bestellung = Belege.BelegErzeugen(BelegTyp.Bestellung);
			bestellung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(2, 70001, "Holz Berger"));
			bestellung.Bearbeiter = mandant.User;
			bestellung.Save();
			foreach (var (nummer, menge, preis) in new[] { ("WE-1", 20m, 1m), ("WE-2", 10m, 3m) })
			{
				int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
				int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", nummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
				BasisArtikelPosition pos = new BasisArtikelPosition(bestellung, PositionsTyp.Artikel);
				pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", nummer)));
				pos.Menge = menge;
				pos.EinzelPreis = preis;
				bestellung.Positionen.Add(pos);
				pos.Save();
			}
			bestellung.Save();
			int wareneingang = new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Wareneingang, false, false, bestellung.Belegcontroller, null).ID;
			bestellung.LeaveEditmode();

			using (Timer timer = new Timer { Interval = 100 })
			{
				// the form opens the new invoice in a form of its own (modally outside a main window): closed again
				timer.Tick += delegate
				{
					foreach (Form neu in Application.OpenForms.OfType<WaWi.Belege.Einkauf.EinkaufsBelegEditFormular>().Where(f => f.Modal).ToList())
						neu.Close();
				};
				timer.Start();
				using (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form = new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(BelegController.BelegLaden(wareneingang)))
				{
					form.Show();
					Application.DoEvents();
					typeof(WaWi.Belege.BaseGUI.BelegEditFormularBase).GetMethod("Überführung", Flags).Invoke(form, new object[] { BelegTyp.Eingangsrechnung });
				}
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE BelegTyp=@t", new Parameter("t", (int)BelegTyp.Eingangsrechnung))));
			using (IDataReaderEx dr = Db.getResultReaderEx("SELECT b.fpGesamtwert, b.fpSteuerBetrag, (SELECT SUM(p.fpMenge*p.fpEinzelpreis) FROM einkaufartikelpositionen p WHERE p.BelegID=b.BelegID) AS Zeilen " +
				"FROM einkaufbeleg b WHERE b.BelegTyp=@t", new Parameter("t", (int)BelegTyp.Wareneingangsschein)))
			{
				Assert.True(dr.Read());
				Assert.Equal(50m, dr.GetDecimal("Zeilen"));
				Assert.Equal(50m, dr.GetDecimal("fpGesamtwert"));
				Assert.Equal(9.5m, dr.GetDecimal("fpSteuerBetrag"));
				Assert.False(dr.Read());
			}
		}
	}

	/// <summary>
	/// The main window started as Program.Main starts it (login of the test account on the first client),
	/// its menu entries opening the invoice books.
	/// </summary>
	public class BelegeImportBuecherStartTests : IClassFixture<StartpfadFixture>
	{
		private readonly StartpfadFixture mandant;

		public BelegeImportBuecherStartTests(StartpfadFixture Mandant)
		{
			mandant = Mandant;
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

		private static void MitBedienung(Action<Form> Bedienen, Action Aktion)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						Bedienen(f);
				};
				timer.Start();
				Aktion();
			}
		}

		// Verkauf > Rechnungsausgangsbuch, then Einkauf > Rechnungseingangsbuch: each opens its own book beside the
		// other; choosing one again brings it to the front instead of opening it twice.
		[Fact]
		public void EachInvoiceBookOpensBesideTheOther()
		{
			mandant.Hauptfenster.Assembly.GetType("Fenvito.StartSeite").GetField("user", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Form fenster = null;
			MitBedienung(f =>
			{
				if (f.GetType().FullName == "Fenvito.StartSeite" && f.Visible)
				{
					Feld<ComboBox>(f, "cobMandant").SelectedItem = mandant.Name;
					Feld<TextBox>(f, "tbUser").Text = Datenbank.Benutzer;
					Feld<TextBox>(f, "tbPw").Text = Datenbank.Passwort;
					Button ok = Feld<Button>(f, "buOK");
					f.BeginInvoke((Action)(() => ok.PerformClick()));
				}
			}, () => fenster = (Form)Activator.CreateInstance(mandant.Hauptfenster, new object[] { null, false }));
			try
			{
				fenster.Show();
				foreach (string eintrag in new[] { "miRechnungsausgangsbuch", "miRechnungseingangsbuch", "miRechnungsausgangsbuch" })
				{
					Feld<MenuItem>(fenster, eintrag).PerformClick();
					Application.DoEvents();
				}
				Assert.Equal(new[] { "Rechnungsausgänge", "Rechnungseingänge" },
					fenster.MdiChildren.OfType<WaWiVerbuchen.RechnungsbuchFormular>().Select(b => b.Text).OrderBy(t => t));
				Assert.Equal("Rechnungsausgänge", fenster.ActiveMdiChild.Text);
			}
			finally
			{
				MitBedienung(f =>
				{
					if (f.GetType().Name == "BeendenDlg")
						f.DialogResult = DialogResult.OK;
				}, () => Feld<MenuItem>(fenster, "miBeenden").PerformClick());
				Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), fenster, "Application_Idle");
				Application.ApplicationExit -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), fenster.GetType(), "Application_ThreadExit");
				Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler), fenster.GetType(), "Application_ThreadException");
				AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), fenster.GetType(), "CurrentDomain_UnhandledException");
			}
		}
	}
}
