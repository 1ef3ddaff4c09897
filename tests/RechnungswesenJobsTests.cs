using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The client of FiBuMandant set up for bookkeeping (periods 03/04 2026, currency, all role rights), logged in
	/// again by each test (the FiBu statics are read anew from this client).
	/// </summary>
	public sealed class RechnungswesenFixture : IDisposable
	{
		public readonly FiBuMandant M = new FiBuMandant();
		public User User { get; private set; }
		public int März;

		public RechnungswesenFixture()
		{
			M.Db.Conn.nonquery("UPDATE steuerschluessel SET SteuerschluesselID=0 WHERE Nummer=0");
			M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1, eKontonummern=0");
			M.Db.Conn.nonquery("UPDATE geschaeftsjahr SET eJahrTyp=" + JahrTyp.Aktuell.ID);
			int jahrID = Convert.ToInt32(M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			März = M.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", 3), new Parameter("Jahr", 2026),
				new Parameter("Nummer", 3), new Parameter("Quartal", 1), new Parameter("aBezeichnung", "03/2026"),
				new Parameter("eStatus", BPStatus.Aktuell.ID), new Parameter("bGesperrt", false));
			M.Db.Conn.InsertValues("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", 4), new Parameter("Jahr", 2026),
				new Parameter("Nummer", 4), new Parameter("Quartal", 2), new Parameter("aBezeichnung", "04/2026"),
				new Parameter("eStatus", BPStatus.Folgeperiode.ID), new Parameter("bGesperrt", false));
			M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			M.Db.Conn.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			M.Db.Conn.nonquery("UPDATE mandant SET AnschriftID=1, WaehrungID=1, SprachID=1");
			// the fixed-asset set-up: GWG limit 800; the category tree's root (ID 1, not offered) and one category
			M.Db.Conn.InsertValues("anlagenkategorien", new Parameter("KategorieID", 1), new Parameter("KategorieNr", 0), new Parameter("aKategorieName", "Anlagen"),
				new Parameter("lft", 1), new Parameter("rgt", 4), new Parameter("root", 1));
			M.Db.Conn.InsertValues("anlagenkategorien", new Parameter("KategorieID", 2), new Parameter("KategorieNr", 1), new Parameter("aKategorieName", "Fuhrpark"),
				new Parameter("lft", 2), new Parameter("rgt", 3), new Parameter("root", 1));
			M.Db.Conn.InsertValues("abuparameter", new Parameter("AbuParameterID", 1), new Parameter("fpBetragGwg", 800m), new Parameter("fpAfaDegressiv", 25m));
			M.Db.Conn.nonquery("UPDATE user SET blobRollenRechte=?", new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			M.User.Datenbankverbindung.Close();
			Anmelden();
			// the category's asset and depreciation accounts
			M.Db.Conn.nonquery("UPDATE anlagenkategorien SET AnlageKontoID=" + Konto(440, "Fuhrpark", KontoFunktion.KeineUmsatzbuchung).ID
				+ ", AbschrKontoID=" + Konto(4830, "Abschreibungen auf Sachanlagen", KontoFunktion.KeineUmsatzbuchung).ID + " WHERE KategorieID=2");
		}

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes this client's test account User.Current again and drops the FiBu statics of earlier clients.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(M.Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung),
				typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		/// <summary>A ledger account of the chart, saved as the account screen saves it.</summary>
		public SachKonto Konto(int nummer, string bezeichnung, KontoFunktion funktion)
		{
			SachKonto konto = new SachKonto();
			konto.KontoNr = nummer;
			konto.Bezeichnung = bezeichnung;
			konto.Funktion = funktion;
			konto.Save_and_LeaveEditmode();
			return konto;
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			M.Dispose();
		}
	}

	/// <summary>
	/// Rechnungswesen > Anlagenbuchhaltung, Einrichtung > Anlagekategorien, Zahlungsverkehr > Bearbeitung,
	/// Kassenbuchung and Verkauf > Kasse: each screen created as its menu handler creates it, then the rules they rest on.
	/// </summary>
	public class RechnungswesenJobsTests : IClassFixture<RechnungswesenFixture>
	{
		private readonly RechnungswesenFixture mandant;

		public RechnungswesenJobsTests(RechnungswesenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(form);
			}
			throw new MissingFieldException(form.GetType().Name, name);
		}

		private static object Aufrufen(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(form, null);
			}
			throw new MissingMethodException(form.GetType().Name, name);
		}

		/// <summary>A timer that closes the modal notice windows (EventLogWindow) the screens open.</summary>
		private static Timer HinweiseSchließen()
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					if (f.Modal && f.GetType().Name == "EventLogWindow")
						f.Close();
			};
			timer.Start();
			return timer;
		}

		// Job: Rechnungswesen > Anlagenbuchhaltung: an asset entered in the mask (straight-line over 4 years) is saved
		// and its depreciation plan writes it off in yearly amounts from the start month.
		[Fact]
		public void AssetEnteredIsSavedWithItsDepreciation()
		{
			int id;
			using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
			{
				form.Show();
				// a new asset has no useful life yet: the plan's notices open a modal window, closed here as a user would
				using (Timer schließen = HinweiseSchließen())
					Aufrufen(form, "Neu");
				Feld<ComboBox>(form, "cobNutzer").SelectedItem = NutzerTyp.Benutzer;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobKategorie").SetSelectedValueDBKey(2);
				Feld<Control>(form, "tbInventarNr").Text = "A-100";
				Feld<Control>(form, "tbBezeichnung").Text = "Gabelstapler";
				Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "DateKaufdatum").ZephirValue = new ZephirDate(new DateTime(2026, 1, 10));
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbEinkaufspreis").Value = 12000m;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNutzungsd").Value = 4;
				Feld<RadioButton>(form, "raLinear").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
				id = form.AktAnlagengut.ID;
			}
			Assert.Equal("Gabelstapler", Convert.ToString(mandant.Db.getScalar("SELECT aBezeichnung FROM anlagegut WHERE AnlagegutID=" + id)));
			Anlagengut gut = new Anlagengut(id);
			Assert.Equal(12000m, gut.AnschaffungskostenBerechnen());
			AbschreibungsPeriode[] jahre = new AbschreibungsplanListe(gut, PeriodenTyp.Jährlich).AbschreibungsPerioden;
			Assert.Equal(3000m, jahre.First(p => p.Jahr == 2026).Abschreibungsbetrag);
			Assert.Equal(12000m, jahre.Sum(p => p.Abschreibungsbetrag));
		}
	
		// Job: Rechnungswesen > Anlagenbuchhaltung: a saved asset is listed by the mask's search, to be chosen there.
		[Fact]
		public void SavedAssetIsListed()
		{
			Anlagengut gut = new Anlagengut();
			gut.Kategorie = new AnlagenBuchhaltung.Kategorien.Kategorie(mandant.User, 2);
			gut.Bezeichnung = "Drucker";
			gut.InventarNr = "A-200";
			gut.DateKaufdatum = new ZephirDate(new DateTime(2026, 1, 2));
			gut.Einkaufspreis = 1200m;
			gut.Nutzungsdauer = 3;
			gut.Save();
			using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
			{
				form.Show();
				AnlagenGutSuchPanel panel = Feld<AnlagenGutSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				Assert.NotNull(panel.AnlageGutListView.FindByTag(gut.ID));
			}
		}

		// Rechnungswesen > Anlagenbuchhaltung: a new asset saved in the mask shows its values in its own row,
		// which stays selected (no blank row), and the search's count counts it.
		[Fact]
		public void NewAssetIsShownInItsRowAndCounted()
		{
			mandant.Db.InsertValues("anlagegut", new Parameter("KategorieID", 2), new Parameter("aInventarNr", "A-299"), new Parameter("aBezeichnung", "Regal"));
			using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
			{
				form.Show();
				AnlagenGutSuchPanel panel = Feld<AnlagenGutSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				int vorher = panel.AnlageGutListView.Items.Count;
				using (Timer schließen = HinweiseSchließen())
					Aufrufen(form, "Neu");
				Feld<ComboBox>(form, "cobNutzer").SelectedItem = NutzerTyp.Benutzer;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobKategorie").SetSelectedValueDBKey(2);
				Feld<Control>(form, "tbInventarNr").Text = "A-300";
				Feld<Control>(form, "tbBezeichnung").Text = "Hubwagen";
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNutzungsd").Value = 4;
				Feld<RadioButton>(form, "raLinear").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
				ListViewItem zeile = Assert.Single(panel.AnlageGutListView.SelectedItems);
				Assert.Equal(form.AktAnlagengut.ID, zeile.Tag);
				Assert.Equal(new[] { "A-300", "Hubwagen" }, new[] { zeile.SubItems[panel.chInventarNr.Index].Text, zeile.SubItems[panel.chBezeichnung.Index].Text });
				Assert.Equal((vorher + 1) + " Einträge gefunden", Feld<Control>(panel, "tbSearchResult").Text);
			}
		}

		// Job: Rechnungswesen > Anlagenbuchhaltung before its set-up: Neu is refused ("Richten Sie bitte die
		// Anlagenbuchhaltung ein!") and leaves the mask as before: no edit, no asset, Speichern, Verwerfen and Bearbeiten off.
		[Fact]
		public void RefusedNewAssetLeavesNoEditBehind()
		{
			mandant.Db.nonquery("DELETE FROM abuparameter");
			mandant.Anmelden();
			try
			{
				using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
				{
					form.Show();
					Aufrufen(form, "NeuAusführen");
					Assert.False(form.IstImEditiermodus);
					Assert.Null(form.AktAnlagengut);
					Assert.False(Feld<ToolStripItem>(form, "tsSpeichern").Enabled || Feld<ToolStripItem>(form, "tsVerwerfen").Enabled || Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				}
			}
			finally
			{
				mandant.Db.InsertValues("abuparameter", new Parameter("AbuParameterID", 1), new Parameter("fpBetragGwg", 800m), new Parameter("fpAfaDegressiv", 25m));
			}
		}

		// Rechnungswesen > Anlagenbuchhaltung > Anlagespiegel, OK: the report kernel refuses (no vendor key); the refusal
		// reaches the program's handler of the window thread's exceptions and the dialog closes (it stayed half closed).
		[Fact]
		public void RefusedAssetSchedulePrintClosesItsDialog()
		{
			Exception gemeldet = null;
			bool nochOffen = false;
			System.Threading.ThreadExceptionEventHandler merken = (s, e) => gemeldet = e.Exception;
			Application.ThreadException += merken;
			try
			{
				using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
				using (Timer timer = new Timer { Interval = 300 })
				{
					form.Show();
					AnlagespiegeldruckDialog dialog = null;
					timer.Tick += (s, e) =>
					{
						if (dialog == null && (dialog = Application.OpenForms.OfType<AnlagespiegeldruckDialog>().FirstOrDefault()) != null)
							dialog.BeginInvoke((MethodInvoker)((IButtonControl)dialog.AcceptButton).PerformClick); // as a click: through the window's message
						else if (dialog != null && (nochOffen = dialog.Visible))
							dialog.Dispose(); // nothing else ends the half-closed dialog's loop
					};
					timer.Start();
					typeof(AnlagenGutForm).GetMethod("OnToolstripItemClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(form, new object[] { new ToolStripItemClickedEventArgs(Feld<ToolStripItem>(form, "tsAnlagespiegel")) });
					timer.Stop();
				}
			}
			finally
			{
				Application.ThreadException -= merken;
			}
			Assert.False(nochOffen);
			Assert.IsType<BadImageFormatException>(gemeldet.InnerException);
		}

		// Job: Rechnungswesen > Einrichtung > Anlagekategorien: a new category entered with its accounts is saved.
		[Fact]
		public void AssetCategoryEnteredIsSaved()
		{
			using (AnlagenBuchhaltung.Kategorien.KategorienForm form = new AnlagenBuchhaltung.Kategorien.KategorienForm(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNummer").Value = 7;
				Feld<Control>(form, "tbKategorieBez").Text = "Betriebsausstattung";
				Feld<SachKontoPicker>(form, "ucAnlagekonto").Konto = SachKonto.SachKontoLaden(440);
				Feld<SachKontoPicker>(form, "ucAbschreibungskonto").Konto = SachKonto.SachKontoLaden(4830);
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(7, Convert.ToInt32(mandant.Db.getScalar("SELECT KategorieNr FROM anlagenkategorien WHERE aKategorieName LIKE '%Betriebsausstattung%'")));
		}

		// Rechnungswesen > Einrichtung > Anlagekategorien: two categories added under the same one both stay
		// inside it and side by side; the second took the first one's place in the tree (its stale right bound).
		[Fact]
		public void SecondChildCategoryDoesNotOverlapTheFirst()
		{
			AnlagenBuchhaltung.Kategorien.Kategorie fuhrpark = new AnlagenBuchhaltung.Kategorien.Kategorie(mandant.User, 2);
			int pkw = fuhrpark.AddChild("PKW").ID;
			int lkw = fuhrpark.AddChild("LKW").ID;
			Func<string, int, int> wert = (spalte, id) => Convert.ToInt32(mandant.Db.getScalar("SELECT " + spalte + " FROM anlagenkategorien WHERE KategorieID=" + id));
			Assert.True(wert("lft", 2) < wert("lft", pkw) && wert("rgt", pkw) < wert("lft", lkw) && wert("rgt", lkw) < wert("rgt", 2));
		}

		// Rechnungswesen > Einrichtung > Anlagekategorien: saving a category keeps it in its tree (root);
		// root was never loaded, so a save wrote 0.
		[Fact]
		public void SavedCategoryKeepsItsTree()
		{
			AnlagenBuchhaltung.Kategorien.Kategorie fuhrpark = new AnlagenBuchhaltung.Kategorien.Kategorie(mandant.User, 2);
			fuhrpark.QueryEditmode();
			fuhrpark.Save();
			fuhrpark.LeaveEditmode();
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT root FROM anlagenkategorien WHERE KategorieID=2")));
		}

		// Job: Rechnungswesen > Kassenbuchung: a new cash sheet of a cash book takes an income and an expense, and is
		// booked with its closing balance.
		[Fact]
		public void CashSheetEnteredIsBooked()
		{
			SachKonto kasse = mandant.Konto(1000, "Kasse", KontoFunktion.Geldkonto);
			int jahrID = Convert.ToInt32(mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = mandant.Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"),
				new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 100m), new Parameter("fpEndbestand", 100m));
			using (BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(mandant.User))
			{
				form.Show();
				// the mask's right given by hand (without its licence it stores nothing)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buchID);
				Aufrufen(form, "Neu");
				Assert.NotNull(form.AktKassenblatt);
				Feld<Control>(form, "tbBezeichnung").Text = "März";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				mandant.Konto(8400, "Erlöse", KontoFunktion.KeineUmsatzbuchung);
				Feld<SachKontoPicker>(form, "ucGegenkonto").Konto = SachKonto.SachKontoLaden(8400);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = 250m;
				Assert.True((bool)Aufrufen(form, "BelegErfassen"));
				Feld<ComboBox>(form, "cobEinnahmeAusgabe").SelectedItem = ReWeModul.Kassenbuch.EinnahmeAusgabeTyp.Ausgabe;
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = 40m;
				Assert.True((bool)Aufrufen(form, "BelegErfassen"));
				Assert.True(FinanzJobsTests.Verbuchen(form, new ReWeModul.Sitzung.Sitzung(mandant.User)));
				int blatt = form.AktKassenblatt.ID;
				Assert.Equal(310m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID=" + blatt)));
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bVerbucht FROM kassenblatt WHERE KassenblattID=" + blatt)));
				Assert.Equal("März", Convert.ToString(mandant.Db.getScalar("SELECT aBezeichnung FROM kassenblatt WHERE KassenblattID=" + blatt)));
				Assert.Equal(2, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=" + blatt)));
				// each entry knows its booking, and the cash book's closing balance follows the sheet
				Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kassenbeleg k LEFT JOIN buchung b ON b.BuchungID=k.BuchungID WHERE k.KassenblattID=" + blatt + " AND b.BuchungID IS NULL")));
				Assert.Equal(310m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEndbestand FROM kassenbuch WHERE KassenbuchID=" + buchID)));
			}
		}
	
		// Job: Verkauf > Kasse: the till session of a cash book is a new cash sheet; opened again, the session goes on
		// in the same unbooked sheet.
		[Fact]
		public void TillSessionIsOpenedAndContinued()
		{
			SachKonto kasse = mandant.Konto(1010, "Ladenkasse", KontoFunktion.Geldkonto);
			int jahrID = Convert.ToInt32(mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = mandant.Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 2), new Parameter("aBezeichnung", "Ladenkasse"),
				new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 50m), new Parameter("fpEndbestand", 50m));
			int sitzung;
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				dlg.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buchID);
				typeof(BelegeModul.Kasse.KassensitzungEröffnenDlg).GetField("kassenbuchungRecht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dlg, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("2A", CallaTia.LizenzTyp.Init, false));
				Assert.True(dlg.SitzungEröffnen());
				sitzung = dlg.Kassensitzung.ID;
				Assert.Equal(50m, dlg.Kassensitzung.Anfangsbestand);
			}
			Assert.Equal(buchID, Convert.ToInt32(mandant.Db.getScalar("SELECT KassenbuchID FROM kassenblatt WHERE KassenblattID=" + sitzung)));
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				dlg.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buchID);
				Assert.True(dlg.SitzungEröffnen());
				Assert.Equal(sitzung, dlg.Kassensitzung.ID);
			}
		}

		// Job: Verkauf > Kasse: a till receipt of an opened session, finished with its payment, is saved as a closed cash
		// document and entered as income into the session's cash sheet.
		[Fact]
		public void TillReceiptIsEnteredIntoTheSessionsCashSheet()
		{
			MitWaWiEinrichtung(() =>
			{
				ReWeModul.Kassenbuch.Kassenblatt sitzung = Kassensitzung(3, 1020, "Thekenkasse");
				ReWeModul.Kasse.KassenbelegErstellung erstellung = new ReWeModul.Kasse.KassenbelegErstellung(sitzung);
				WaWi.Belege.Base.BelegBase bon = (WaWi.Belege.Base.BelegBase)Aufrufen(erstellung, "BelegErzeugen");
				Assert.Equal(WindowsControlLibrary.Belege.BelegTyp.Kassenbeleg, bon.BelegTyp);
				// (the receipt form itself is not created: the sales document form's designer code fails on its empty image list)
				ReWeModul.Kasse.KassenBelegEditFormular.BonInKassenblattEintragen(sitzung, bon, 12.5m, 7.5m);
				if (bon.Editiermodus)
					bon.LeaveEditmode();
				WaWi.Belege.Base.BelegBase gespeichert = WaWi.Belege.Base.BelegController.BelegLaden(bon.ID);
				Assert.Equal(WindowsControlLibrary.Belege.BelegTyp.Kassenbeleg, gespeichert.BelegTyp);
				Assert.True(gespeichert.Abgeschlossen);
				Assert.Equal(12.5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEinnahmen FROM kassenbeleg WHERE KassenblattID=" + sitzung.ID)));
				Assert.Equal(32.5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID=" + sitzung.ID)));
			});
		}

		// Rule: a till receipt with a negative amount (goods taken back) is entered as an expense and lowers the sheet's balance.
		[Fact]
		public void NegativeTillReceiptIsEnteredAsExpense()
		{
			MitWaWiEinrichtung(() =>
			{
				ReWeModul.Kassenbuch.Kassenblatt sitzung = Kassensitzung(4, 1030, "Rücknahmekasse");
				WaWi.Belege.Base.BelegBase bon = (WaWi.Belege.Base.BelegBase)Aufrufen(new ReWeModul.Kasse.KassenbelegErstellung(sitzung), "BelegErzeugen");
				ReWeModul.Kassenbuch.Kassenbeleg eintrag = ReWeModul.Kasse.KassenBelegEditFormular.BonInKassenblattEintragen(sitzung, bon, -8m, 0m);
				if (bon.Editiermodus)
					bon.LeaveEditmode();
				Assert.Equal(8m, eintrag.BetragAusgabe);
				Assert.Equal(0m, eintrag.BetragEinnahme);
				Assert.Equal(12m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID=" + sitzung.ID)));
			});
		}

		/// <summary>The till session (a new cash sheet) of a new cash book with an opening balance of 20, opened as Verkauf > Kasse opens it.</summary>
		private ReWeModul.Kassenbuch.Kassenblatt Kassensitzung(int nummer, int kontoNr, string bezeichnung)
		{
			SachKonto kasse = mandant.Konto(kontoNr, bezeichnung, KontoFunktion.Geldkonto);
			int jahrID = Convert.ToInt32(mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = mandant.Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", bezeichnung),
				new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 20m), new Parameter("fpEndbestand", 20m));
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				dlg.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buchID);
				typeof(BelegeModul.Kasse.KassensitzungEröffnenDlg).GetField("kassenbuchungRecht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dlg, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("2A", CallaTia.LizenzTyp.Init, false));
				Assert.True(dlg.SitzungEröffnen());
				return dlg.Kassensitzung;
			}
		}

		/// <summary>Runs a test that makes WaWi documents: the WaWi and stock set-up seeded, their static caches read from this client and dropped again at the end.</summary>
		private void MitWaWiEinrichtung(Action test)
		{
			mandant.Db.nonquery("INSERT IGNORE INTO wawieinrichtung (WaWiEinrichtungID) VALUES (1)");
			mandant.Db.nonquery("INSERT IGNORE INTO zahlungsbedingungen (ZBedID, aMatchcode, NettoTage, SkontoTage, SkontoTage2, aBezeichnung) VALUES (1, 'Bar', '0', '0', '0', 'Bar')");
			mandant.Db.nonquery("UPDATE zahlungsbedingungen SET NettoTage='0', SkontoTage='0', SkontoTage2='0' WHERE ZBedID=1 AND NettoTage=''");
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagereinrichtung")) == 0)
			{
				mandant.Db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
					new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
				mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
					new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
				mandant.Db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
					new Parameter("bDefault", true));
				mandant.Db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			}
			Action einrichtungVergessen = () =>
			{
				typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
			};
			einrichtungVergessen();
			try
			{
				test();
			}
			finally
			{
				einrichtungVergessen();
			}
		}

		// Job: Rechnungswesen > Dokumente: the screen lists the documents filed for accounting.
		[Fact]
		public void AccountingDocumentsAreListed()
		{
			mandant.Db.InsertValues("rechnungswesendokumente", new Parameter("DOKUMENTENID", ReWeModul.Rechnungswesendokumente.DokumentenID),
				new Parameter("ADATEINAME", "Jahresabschluss 2025.pdf"), new Parameter("ABESCHREIBUNG", "Bilanz"));
			using (ReWeModul.Rechnungswesendokumente form = new ReWeModul.Rechnungswesendokumente(mandant.User, CallaTia.LizenzTyp.Rechnungswesen, "4E"))
			{
				form.Show();
				ListView dateien = Feld<ListView>(Feld<object>(form, "docControl1"), "lvDateien");
				Assert.Equal(new[] { "Jahresabschluss 2025.pdf" }, dateien.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		/// <summary>An asset kept in memory (not saved), as the plan reads it.</summary>
		private static Anlagengut Anlagegut(DateTime kaufdatum, decimal preis, int jahre, AbschreibungsMethode methode)
		{
			Anlagengut gut = new Anlagengut();
			gut.DateKaufdatum = new ZephirDate(kaufdatum);
			gut.Einkaufspreis = preis;
			gut.Nutzungsdauer = jahre;
			gut.AbschreibungsMethode = methode;
			return gut;
		}

		// Rule: straight-line depreciation starts in the purchase month, so the first and the last year take the
		// remaining months (July: 6 of 12) and the plan writes off the whole cost.
		[Fact]
		public void StraightLineDepreciationIsProRataByMonth()
		{
			AbschreibungsPeriode[] jahre = new AbschreibungsplanListe(Anlagegut(new DateTime(2026, 7, 15), 12000m, 4, AbschreibungsMethode.linear),
				PeriodenTyp.Jährlich).AbschreibungsPerioden;
			Assert.Equal(1500m, jahre.Single(p => p.Jahr == 2026).Abschreibungsbetrag);
			Assert.Equal(3000m, jahre.Single(p => p.Jahr == 2027).Abschreibungsbetrag);
			Assert.Equal(1500m, jahre.Single(p => p.Jahr == 2030).Abschreibungsbetrag);
			Assert.Equal(12000m, jahre.Sum(p => p.Abschreibungsbetrag));
		}

		// Rechnungswesen > Anlagenbuchhaltung: a laptop of 1.200,00 over 3 years from December, straight-line, has even
		// full years (33,33 / 400,00 / 400,00 / 366,67); with the Erinnerungswert 1,00 the mask stores (Restwert) it ends at 1,00.
		[Fact]
		public void StraightLinePlanHasEvenYearsAndEndsAtTheErinnerungswert()
		{
			Anlagengut gut = Anlagegut(new DateTime(2026, 12, 15), 1200m, 3, AbschreibungsMethode.linear);
			Assert.Equal(new[] { 33.33m, 400m, 400m, 366.67m }, new AbschreibungsplanListe(gut, PeriodenTyp.Jährlich).AbschreibungsPerioden.Select(p => p.Abschreibungsbetrag));
			gut.Restwert = 1m;
			Assert.Equal(1m, new AbschreibungsplanListe(gut, PeriodenTyp.Jährlich).AbschreibungsPerioden.Last().Buchwert);
		}

		// Rule: a low-value asset (GWG) written off at once leaves no book value after its purchase month.
		[Fact]
		public void LowValueAssetIsWrittenOffAtOnce()
		{
			AbschreibungsPeriode[] monate = new AbschreibungsplanListe(Anlagegut(new DateTime(2026, 3, 2), 600m, 3, AbschreibungsMethode.SofortabschreibungGWG),
				PeriodenTyp.Monatlich).AbschreibungsPerioden;
			Assert.Equal(600m, monate[0].Abschreibungsbetrag);
			Assert.Equal(0m, monate[0].Buchwert);
		}

		// Rule: an open item's discount dates count the payment terms' discount days from the document date; a second
		// discount without a rate falls back to the net due date.
		[Fact]
		public void DiscountDatesFollowThePaymentTerms()
		{
			FiBuModul.Zahlungsbedingungen.Zahlungsbedingung zb = new FiBuModul.Zahlungsbedingungen.Zahlungsbedingung(mandant.User);
			zb.SkontoTage = 10;
			zb.SkontoSatz = 2m;
			zb.SkontoTage2 = 20;
			zb.SkontoSatz2 = 0m;
			zb.NettoTage = 30;
			BuchungModul.OffenePosten op = (BuchungModul.OffenePosten)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BuchungModul.OffenePosten));
			op.TageBerechnen(zb, new DateTime(2026, 3, 5));
			Assert.Equal(new DateTime(2026, 3, 15), op.DatumMitSkonto1.Date);
			Assert.Equal(new DateTime(2026, 4, 4), op.DatumMitSkonto2.Date);
			Assert.Equal(new DateTime(2026, 4, 4), op.DatumOhneSkonto.Date);
		}
	}
}
