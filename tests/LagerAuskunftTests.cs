using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the stock inquiry screens (Lager > Lagerbestände, Berichte > Verkaufsstatistik,
	/// Dienste > PDF-Export Stücklisten ...), with a store, its default place and the settings rows every client has.
	/// </summary>
	public sealed class LagerAuskunftFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lagerauskunft");

		public LagerAuskunftFixture()
		{
			DB_Connection db = datenbank.Conn;
			byte[] rechte = new byte[1024];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Lagermandant"), new Parameter("SprachID", 1),
				new Parameter("AnschriftID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
				new Parameter("Nummer", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the settings and stores are cached statically: read them anew from this client
			typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}

		/// <summary>An article (base article, purchase factor, variant) with the given number; returns the variant's ID.</summary>
		public int Artikel(string nummer, string bez)
		{
			int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", nummer), new Parameter("eArtikelTyp", 0), new Parameter("EKFaktorID", ekf),
				new Parameter("fpVKMenge", 1), new Parameter("VkEinheitID", 1));
			return Db.InsertValues_ID("varianten", new Parameter("BasisartikelID", ba), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bez));
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			// the units, stock settings and stores of this client are cached statically: later tests read their own
			typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}
	}

	/// <summary>
	/// The stock inquiry and stock service screens, each created as its menu handler creates it, for the logged-in
	/// test user; then the rules they rest on (stock movements, inventory differences, calculation).
	/// </summary>
	public class LagerAuskunftTests : IClassFixture<LagerAuskunftFixture>
	{
		private readonly LagerAuskunftFixture mandant;

		public LagerAuskunftTests(LagerAuskunftFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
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

		private static object Aufrufen(object form, string name, params object[] args)
		{
			Type t = form.GetType();
			MethodInfo m = null;
			while (m == null && t != null)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args.Length)
						m = mi;
				t = t.BaseType;
			}
			return m.Invoke(form, args);
		}

		// Lager > Berichte > Verkaufsstatistik: a sales invoice position of this year is listed with its quantity,
		// value and average price, the stock before the year from the movements (purchase invoices were counted).
		[Fact]
		public void SalesStatisticListsInvoicedArticle()
		{
			int v = mandant.Artikel("VS-1", "Statistikartikel");
			int jahr = Convert.ToDateTime(mandant.Db.getScalar("SELECT NOW()")).Year;
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 1),
				new Parameter("dateAusgang", new DateTime(jahr, 1, 15)));
			int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", v),
				new Parameter("eAlternativPosition", 0), new Parameter("fpMenge", 4m));
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
				new Parameter("fpMenge", 4m), new Parameter("fpGesamtPreis", 50m));
			mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 7m),
				new Parameter("bBewegungtyp", 1), new Parameter("dateBewegdatum", new DateTime(jahr - 2, 3, 1)));
			using (WaWi.Artikel.VerkaufStatistik.VerkaufStatistikFormular form = new WaWi.Artikel.VerkaufStatistik.VerkaufStatistikFormular())
			{
				form.Show();
				Aufrufen(form, "Neuladen");
				ListView lv = Feld<ListView>(form, "lvArtikelliste");
				ListViewItem item = null;
				foreach (ListViewItem i in lv.Items)
					if (i.SubItems[Feld<ColumnHeader>(form, "chArtikelNr").Index].Text == "VS-1")
						item = i;
				Assert.NotNull(item);
				Assert.Equal(7m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chBestand").Index].Text));
				Assert.Equal(50m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chWertlfd").Index].Text));
				Assert.Equal(12.5m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chPreisGesamt").Index].Text));
			}
		}
		// Lager > Lagerbestände: the stock of an article's single objects is listed per storage place.
		[Fact]
		public void StockMonitorListsStockPerPlace()
		{
			int v = mandant.Artikel("LM-1", "Monitorartikel");
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 3m));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 2m));
			using (LagerModul.LagerMonitorFormular form = new LagerModul.LagerMonitorFormular())
			{
				form.Show();
				Feld<RadioButton>(form, "raLagerplätzeEinzeln").Checked = true;
				Aufrufen(form, "Anzeigen");
				ListView lv = Feld<ListView>(form, "lvBestände");
				ListViewItem item = null;
				foreach (ListViewItem i in lv.Items)
					if (i.SubItems[Feld<ColumnHeader>(form, "chBez1Nr").Index].Text == "LM-1")
						item = i;
				Assert.NotNull(item);
				Assert.Equal(5m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chMenge").Index].Text));
			}
		}

		// Datei > Dienste > PDF-Export Stücklisten: the orders with a bill of materials are counted for the export.
		[Fact]
		public void PdfExportCountsOrdersWithBillOfMaterials()
		{
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", -2147483646), new Parameter("BelegNummer", 77),
				new Parameter("dateErstellung", DateTime.Today));
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("StuecklisteID", 5));
			using (WaWi.Belege.BaseGUI.SpezialDruckForm form = new WaWi.Belege.BaseGUI.SpezialDruckForm(CallaTia.LizenzTyp.Standard, "18"))
			{
				form.Show();
				Feld<object>(form, "ucGeschäftspartner").GetType().GetProperty("Geschäftspartner").SetValue(Feld<object>(form, "ucGeschäftspartner"), null);
				Aufrufen(form, "btRefresh_Click", null, null);
				Assert.Equal("1 Beleg(e) gefunden.", Feld<Control>(form, "zephirLabel6").Text);
			}
		}
		// Datei > Dienste > PDF-Export Stücklisten: an order made later on the chosen end date is counted for the export
		// (the range ended at that day's midnight).
		[Fact]
		public void PdfExportCountsOrderOfTheEndDate()
		{
			DateTime heute = DateTime.Today;
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", -2147483646), new Parameter("BelegNummer", 78),
				new Parameter("BelegNummer2", "ENDTAG-78"), new Parameter("dateErstellung", heute.AddHours(10)));
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("StuecklisteID", 6));
			try
			{
				using (WaWi.Belege.BaseGUI.SpezialDruckForm form = new WaWi.Belege.BaseGUI.SpezialDruckForm(CallaTia.LizenzTyp.Standard, "18"))
				{
					form.Show();
					Feld<object>(form, "ucGeschäftspartner").GetType().GetProperty("Geschäftspartner").SetValue(Feld<object>(form, "ucGeschäftspartner"), null);
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateBeleg").ZephirValue = new ZephirDate(heute);
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateFällig").ZephirValue = new ZephirDate(heute);
					Feld<Control>(form, "ztbBelegFilter").Text = "ENDTAG-78";
					Aufrufen(form, "btRefresh_Click", null, null);
					Assert.Equal("1 Beleg(e) gefunden.", Feld<Control>(form, "zephirLabel6").Text);
				}
			}
			finally
			{
				// the other export test counts every order with a bill of materials
				mandant.Db.nonquery("DELETE FROM bestellungartikelpositionen WHERE BestellungID = " + beleg);
				mandant.Db.nonquery("DELETE FROM einkaufbeleg WHERE BelegID = " + beleg);
			}
		}
		// Datei > Dienste > PDF-Export Stücklisten: the dialog is narrower than its tool strip; Beenden, moved into the
		// strip's overflow menu, closes it from there.
		[Fact]
		public void PdfExportClosesWithBeendenFromTheOverflowMenu()
		{
			using (WaWi.Belege.BaseGUI.SpezialDruckForm form = new WaWi.Belege.BaseGUI.SpezialDruckForm(CallaTia.LizenzTyp.Standard, "18"))
			{
				form.Show();
				ToolStripItem beenden = Feld<ToolStripItem>(form, "tsBeenden");
				Assert.True(beenden.IsOnOverflow);
				// a click on an entry of the open overflow menu: the menu reports the clicked item
				ToolStripDropDown überlauf = Feld<ToolStrip>(form, "toolStripBase").OverflowButton.DropDown;
				Aufrufen(überlauf, "OnItemClicked", new ToolStripItemClickedEventArgs(beenden));
				Assert.True(form.IsDisposed);
			}
		}
		// Lager > Lagerauskunft: a stock movement booked for a batch is found by its batch number with quantity and balance.
		[Fact]
		public void StockInquiryFindsMovementByBatch()
		{
			int v = mandant.Artikel("LB-1", "Bewegungsartikel");
			string charge = "CH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 6m),
				new Parameter("fpMengeBefore", 4m), new Parameter("bBewegungTyp", 1), new Parameter("dateBewegDatum", DateTime.Now),
				new Parameter("aArtikelnummer", "LB-1"), new Parameter("aChargennummer", charge), new Parameter("aBelegTyp", "Lieferschein"),
				new Parameter("eBewegungsBereich", WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Lagerkorrektur.ID));
			using (LagerModul.LagerBewegungForm form = new LagerModul.LagerBewegungForm(mandant.User))
			{
				form.Show();
				// the refresh button stands on the bar and the filters take input
				Assert.NotEqual(0, Feld<ToolBarButton>(form, "buAktualisieren").Rectangle.Width);
				Assert.True(Feld<Control>(form, "tbObjektnr").Enabled);
				Feld<Control>(form, "tbObjektnr").Text = charge;
				Aufrufen(form, "Aktualisieren");
				WindowsControlLibrary.SpecialControls.ZephirVirtualListView lv = Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, "vlvBewegung");
				Assert.Equal(1, lv.ItemCount);
				ListViewItem item = lv.Items[0];
				Assert.Equal("LB-1", item.SubItems[Feld<ColumnHeader>(form, "chArtikelNr").Index].Text);
				Assert.Equal(10m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chSaldo").Index].Text));
			}
		}
		// Logistik > Sendungen und Verladungen: a loading entered in its edit dialog is saved and listed with its number.
		[Fact]
		public void LoadingEnteredIsSavedAndListed()
		{
			string text = "Tour " + Guid.NewGuid().ToString("N").Substring(0, 6);
			WaWi.Pakete.Verladung verladung = new WaWi.Pakete.Verladung();
			using (WaWi.Pakete.VerladungEditForm dlg = new WaWi.Pakete.VerladungEditForm(verladung, true))
			{
				Feld<Control>(dlg, "tbBeschreibung").Text = text;
				Feld<Control>(dlg, "tbSendung").Text = "S-4711";
				dlg.Speichern();
			}
			Assert.Equal("S-4711", mandant.Db.getScalar("SELECT sendungsnummer FROM verladung WHERE abeschreibung=@b", new Parameter("b", text)));
			using (WaWi.Pakete.VerladungFormular form = new WaWi.Pakete.VerladungFormular(text, false))
			{
				form.Show();
				ListView lv = Feld<ListView>(form, "lvVerladungen");
				Assert.Single(lv.Items);
				Assert.Equal(verladung.Nummer + "/" + verladung.Jahr, lv.Items[0].Text);
			}
		}

		// Datei > Dienste > Lagerbestände zurücksetzen / Alle Ein-/Verkaufsbelege löschen: the dialog answers Yes only
		// through its Yes button and carries the text the caller sets; the reset itself is refused to users other than
		// boss and admin and leaves the stock as it was.
		[Fact]
		public void StockResetIsConfirmedAndRefusedToOtherUsers()
		{
			using (InventurModul.LagerResetDialog dlg = new InventurModul.LagerResetDialog())
			{
				dlg.label2.Text = "Dieser Dienst löscht alle Ein-/Verkaufsbelege";
				dlg.Show();
				Assert.Equal(DialogResult.No, ((Button)dlg.CancelButton).DialogResult);
				Feld<Button>(dlg, "buJa").PerformClick();
				Assert.Equal(DialogResult.Yes, dlg.DialogResult);
			}
			int v = mandant.Artikel("RS-1", "Resetartikel");
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 8m));
			Assert.False(InventurModul.FIXIt.ResetLagerbestände(mandant.Db));
			Assert.Equal(8m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE VariantenID=@v", new Parameter("v", v))));
		}
		// Lager > Einrichtung: the overhead surcharge and the stocktake deletion years entered are saved.
		[Fact]
		public void StockSettingsEnteredAreSaved()
		{
			using (WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular form = new WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbGemeinkosten").Text = 12.5m.ToString();
				Feld<Control>(form, "tbInventurJahre").Text = "3";
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(12.5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpGemeinkostenZuschlag FROM lagereinrichtung WHERE LagerEinrichtungID=1")));
			Assert.Equal(3, Convert.ToInt32(mandant.Db.getScalar("SELECT InventurLoeschen FROM lagereinrichtung WHERE LagerEinrichtungID=1")));
		}
		// Logistik > Packpläne: a packing plan entered with two packaging levels and a packing aid is saved and listed;
		// its total counts the levels with a label only.
		[Fact]
		public void PackingPlanEnteredIsSavedAndListed()
		{
			string bez = "Palette " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (WaWi.Pakete.PackplanEditDialog dlg = new WaWi.Pakete.PackplanEditDialog(new WaWi.Pakete.Packplan()))
			{
				Feld<Control>(dlg, "tbBezeichnung").Text = bez;
				DataGridView stufen = Feld<DataGridView>(dlg, "dgvStufen");
				stufen.Rows.Add("10", "KLT");
				stufen.Rows.Add("1", "");
				stufen.Rows.Add("40", "PAL");
				Assert.True(dlg.Speichern());
			}
			using (WaWi.Pakete.PackplanFormular form = new WaWi.Pakete.PackplanFormular(bez, false))
			{
				form.Show();
				ListView lv = Feld<ListView>(form, "lvPackpläne");
				Assert.Single(lv.Items);
				Assert.Equal("3", lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chStufen").Index].Text);
				Assert.Equal("50", lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chGesamtmenge").Index].Text);
			}
		}
		// Lager > Berichte > ABC-Analyse Artikel nach Kosten: the articles of incoming invoices fall into A (average unit
		// price at or above the A limit) and C (at or below the C limit); with the right given by hand the limits are kept as last used.
		[Fact]
		public void CostAbcAnalysisClassifiesByAveragePrice()
		{
			int teuer = mandant.Artikel("AB-1", "Teures Teil");
			int billig = mandant.Artikel("AB-2", "Billiges Teil");
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Eingangsrechnung), new Parameter("BelegNummer", 2),
				new Parameter("dateAusgang", DateTime.Today));
			foreach (object[] pos in new object[][] { new object[] { teuer, 150m, 2m }, new object[] { billig, 5m, 10m } })
			{
				int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", pos[0]),
					new Parameter("fpEinzelPreis", pos[1]), new Parameter("fpMenge", pos[2]), new Parameter("fpGesamtPreis", (decimal)pos[1] * (decimal)pos[2]));
				mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap), new Parameter("fpMenge", pos[2]));
			}
			using (ArtikelModul.Auswertung.ABCAnalyseFormular form = new ArtikelModul.Auswertung.ABCAnalyseFormular())
			{
				LizenzMaskenTests.RechtGeben(form);
				form.Show();
				Assert.True(Feld<ToolStripItem>(form, "tsRefresh").Available);
				Assert.True(Feld<Control>(form, "tbGrenzeA").Enabled);
				Feld<Control>(form, "tbArtikelVon").Text = "AB-1";
				Feld<Control>(form, "tbArtikelBis").Text = "AB-2";
				Feld<Control>(form, "tbGrenzeA").Text = "100";
				Feld<Control>(form, "tbGrenzeC").Text = "10";
				Aufrufen(form, "Neuladen");
				ListView lv = Feld<ListView>(form, "lvErgebnis");
				Assert.Equal(2, lv.Items.Count);
				Assert.Equal("A", lv.Items[0].Text);
				Assert.Equal("AB-1", lv.Items[0].SubItems[1].Text);
				Assert.Equal("C", lv.Items[1].Text);
				Assert.Equal("AB-2", lv.Items[1].SubItems[1].Text);
			}
			Assert.Equal(100m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpObergrenzeA_zuletztVerw FROM lagereinrichtung WHERE LagerEinrichtungID=1")));
		}
		// Rule (stock movements): with "nur Auslagerungen" the inquiry lists only the outgoing movement of a batch, and the
		// balance after it is the stock before less the quantity.
		[Fact]
		public void StockInquiryListsOnlyOutgoingMovements()
		{
			int v = mandant.Artikel("LB-2", "Ein- und Ausgang");
			string charge = "CH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			foreach (object[] b in new object[][] { new object[] { 1, 10m, 0m }, new object[] { 0, 3m, 10m } })
				mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("bBewegungTyp", b[0]),
					new Parameter("fpMenge", b[1]), new Parameter("fpMengeBefore", b[2]), new Parameter("dateBewegDatum", DateTime.Now),
					new Parameter("aArtikelnummer", "LB-2"), new Parameter("aChargennummer", charge), new Parameter("aBelegTyp", "Lieferschein"));
			using (LagerModul.LagerBewegungForm form = new LagerModul.LagerBewegungForm(mandant.User))
			{
				form.Show();
				Feld<Control>(form, "tbObjektnr").Text = charge;
				Feld<CheckBox>(form, "cbAuslagerung").Checked = true;
				Aufrufen(form, "Aktualisieren");
				WindowsControlLibrary.SpecialControls.ZephirVirtualListView lv = Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, "vlvBewegung");
				Assert.Equal(1, lv.ItemCount);
				Assert.Equal(7m, decimal.Parse(lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chSaldo").Index].Text));
			}
		}

		// Rule (stock monitor): "Nullbestände ausblenden" leaves out an article whose single objects hold nothing.
		[Fact]
		public void StockMonitorHidesZeroStock()
		{
			int v = mandant.Artikel("LM-0", "Leerer Artikel");
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1));
			using (LagerModul.LagerMonitorFormular form = new LagerModul.LagerMonitorFormular())
			{
				form.Show();
				Feld<RadioButton>(form, "raLagerplätzeEinzeln").Checked = true;
				Feld<CheckBox>(form, "cbNullBestände").Checked = true;
				Aufrufen(form, "Anzeigen");
				foreach (ListViewItem i in Feld<ListView>(form, "lvBestände").Items)
					Assert.NotEqual("LM-0", i.SubItems[Feld<ColumnHeader>(form, "chBez1Nr").Index].Text);
			}
		}

		// Rule (calculation): by total value an article bought often and cheaply can be an A article, one bought once
		// a C article.
		[Fact]
		public void CostAbcAnalysisByTotalValue()
		{
			int viel = mandant.Artikel("AC-1", "Viel gekauft");
			int wenig = mandant.Artikel("AC-2", "Einmal gekauft");
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Eingangsrechnung), new Parameter("BelegNummer", 3),
				new Parameter("dateAusgang", DateTime.Today));
			foreach (object[] pos in new object[][] { new object[] { viel, 4m, 100m }, new object[] { wenig, 40m, 1m } })
			{
				int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", pos[0]),
					new Parameter("fpEinzelPreis", pos[1]), new Parameter("fpMenge", pos[2]), new Parameter("fpGesamtPreis", (decimal)pos[1] * (decimal)pos[2]));
				mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap), new Parameter("fpMenge", pos[2]));
			}
			using (ArtikelModul.Auswertung.ABCAnalyseFormular form = new ArtikelModul.Auswertung.ABCAnalyseFormular())
			{
				form.Show();
				Feld<ComboBox>(form, "cobVerfahren").SelectedItem = ArtikelModul.Auswertung.VerfahrenAuswahl.GesamtWert;
				Feld<Control>(form, "tbArtikelVon").Text = "AC-1";
				Feld<Control>(form, "tbArtikelBis").Text = "AC-2";
				Feld<Control>(form, "tbGrenzeA").Text = "300";
				Feld<Control>(form, "tbGrenzeC").Text = "50";
				Aufrufen(form, "Neuladen");
				ListView lv = Feld<ListView>(form, "lvErgebnis");
				Assert.Equal(2, lv.Items.Count);
				Assert.Equal(new[] { "A", "AC-1", "400.00" }, new[] { lv.Items[0].Text, lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[6].Text.Replace(',', '.') });
				Assert.Equal(new[] { "C", "AC-2" }, new[] { lv.Items[1].Text, lv.Items[1].SubItems[1].Text });
			}
		}
		// Lager > Lagerauskunft: "Datum von" and "Datum bis" 17.12.2026 list the movement of 17.12.2026 10:00.
		[Fact]
		public void StockInquiryUpToADayListsThatDaysMovements()
		{
			int v = mandant.Artikel("LB-3", "Bewegung am Tag");
			string charge = "CH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 2m),
				new Parameter("bBewegungTyp", 1), new Parameter("dateBewegDatum", new DateTime(2026, 12, 17, 10, 0, 0)),
				new Parameter("aArtikelnummer", "LB-3"), new Parameter("aChargennummer", charge));
			using (LagerModul.LagerBewegungForm form = new LagerModul.LagerBewegungForm(mandant.User))
			{
				form.Show();
				Feld<Control>(form, "tbObjektnr").Text = charge;
				Feld<DateTimePicker>(form, "ucDateVon").Value = new DateTime(2026, 12, 17);
				Feld<DateTimePicker>(form, "ucDateBis").Value = new DateTime(2026, 12, 17);
				Aufrufen(form, "Aktualisieren");
				Assert.Equal(1, Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, "vlvBewegung").ItemCount);
			}
		}

		// Lager > Berichte > ABC-Analyse Artikel nach Verkauf, "Stücklisten auflösen": an invoiced bill of materials classes
		// its article (level 1: 90 of its 100 net, 900 of the 1000 sold, A) and the article of its sub-list (level 2: 10 of
		// the 100 net, 100, B).
		[Fact]
		public void SalesAbcAnalysisClassesTheArticlesOfBillsOfMaterials()
		{
			int a = mandant.Artikel("SL-A", "Teil der Stückliste");
			int c = mandant.Artikel("SL-C", "Teil der Unterliste");
			int unter = mandant.Db.InsertValues_ID("stuecklisten", new Parameter("aNummer", "SL-U"), new Parameter("fpNetto", 100m));
			int oben = mandant.Db.InsertValues_ID("stuecklisten", new Parameter("aNummer", "SL-O"), new Parameter("fpNetto", 100m));
			foreach (object[] p in new object[][] { new object[] { oben, a, ArtikelModul.Stücklistenelementtyp.Artikel, 90m }, new object[] { oben, unter, ArtikelModul.Stücklistenelementtyp.Stückliste, 10m }, new object[] { unter, c, ArtikelModul.Stücklistenelementtyp.Artikel, 100m } })
				mandant.Db.InsertValues("stklst_positionen", new Parameter("StuecklistenID", p[0]), new Parameter("ArtikelID", p[1]), new Parameter("Art", (int)p[2]),
					new Parameter("fpMenge", 1m), new Parameter("fpGesamtpreis", p[3]));
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 4),
				new Parameter("dateAusgang", new DateTime(2019, 5, 1)));
			int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("StuecklisteID", oben), new Parameter("fpMenge", 1m));
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
				new Parameter("fpMenge", 1m), new Parameter("fpGesamtpreis", 1000m));
			using (ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm form = new ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm(FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				Feld<CheckBox>(form, "cbStücklistenAuflösen").Checked = true;
				Feld<RadioButton>(form, "raAbsolut").Checked = true;
				Feld<RadioButton>(form, "raNachUmsatz").Checked = true;
				Feld<DateTimePicker>(form, "dateVon").Value = new DateTime(2019, 1, 1);
				Feld<DateTimePicker>(form, "dateBis").Value = new DateTime(2019, 12, 31);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbAKundenAb").Value = 500m;
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBKundenAb").Value = 50m;
				Aufrufen(form, "Neuladen");
				foreach (string[] klasse in new[] { new[] { "lvArtikelA", "SL-A" }, new[] { "lvArtikelB", "SL-C" } })
				{
					WindowsControlLibrary.SpecialControls.ZephirVirtualListView lv = Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, klasse[0]);
					Assert.Equal(1, lv.ItemCount);
					Assert.Equal(klasse[1], lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chKundennummer").Index].Text);
				}
			}
		}
		// Lager > Kundenkatalog: an article entered under a customer's own number is saved and found by that number.
		[Fact]
		public void CustomerCatalogueEntryIsSavedAndFound()
		{
			int v = mandant.Artikel("KK-1", "Katalogartikel");
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 10077), new Parameter("eTyp", 1), new Parameter("aFirm1", "Kunde Katalog"));
			string nr = "K-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (WaWi.Artikel.Kundenkatalog.KundenkatalogFormular form = new WaWi.Artikel.Kundenkatalog.KundenkatalogFormular(false, "", null, null))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<WaWi.Geschäftspartner.KundenPicker>(form, "ucKunde").Kunde = new WaWi.Geschäftspartner.Kunden(kunde);
				Feld<WaWi.Artikel.Artikelstamm.ArtikelPicker>(form, "ucArtikel").Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
				Feld<Control>(form, "tbNummer").Text = nr;
				Feld<Control>(form, "tbBez1").Text = "Schraube nach Kundenzeichnung";
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			using (WaWi.Artikel.Kundenkatalog.KundenkatalogFormular form = new WaWi.Artikel.Kundenkatalog.KundenkatalogFormular(false, nr, null, null))
			{
				form.Show();
				ListView lv = Feld<ListView>(form, "lvKatalog");
				Assert.Single(lv.Items);
				Assert.Equal("KK-1", lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chArtikel").Index].Text);
				Assert.Equal("Schraube nach Kundenzeichnung", lv.Items[0].SubItems[Feld<ColumnHeader>(form, "chBez1").Index].Text);
			}
		}
		// Lager > Kundenkatalog, Bearbeiten, a changed name, Verwerfen, then Bearbeiten and Speichern with another
		// change: the discarded name is not saved.
		[Fact]
		public void RejectedCustomerCatalogueChangeIsNotSavedLater()
		{
			int v = mandant.Artikel("KK-2", "Katalogartikel 2");
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 10078), new Parameter("eTyp", 1), new Parameter("aFirm1", "Kunde Verwerfen"));
			WaWi.Artikel.Kundenkatalog.Kundenkatalog neu = new WaWi.Artikel.Kundenkatalog.Kundenkatalog();
			neu.Kunde = new WaWi.Geschäftspartner.Kunden(kunde);
			neu.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
			neu.Nummer = "K-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			neu.Bezeichnung1 = "Mutter";
			neu.Save();
			neu.LeaveEditmode();

			WaWi.Artikel.Kundenkatalog.Kundenkatalog eintrag = new WaWi.Artikel.Kundenkatalog.Kundenkatalog(neu.ID);
			eintrag.QueryEditmode();
			eintrag.Bezeichnung1 = "verworfen";
			eintrag.Reject();
			eintrag.LeaveEditmode();
			eintrag.QueryEditmode();
			eintrag.Bezeichnung2 = "M8";
			eintrag.Save();
			eintrag.LeaveEditmode();
			Assert.Equal("Mutter", new WaWi.Artikel.Kundenkatalog.Kundenkatalog(neu.ID).Bezeichnung1);
		}
		// Logistik > Versand: a package entered for a delivery note is saved, and once handed over it belongs to a
		// shipment and the document counts as shipped.
		[Fact]
		public void PackageEnteredIsSavedAndShipped()
		{
			int nummer = new Random().Next(100000, 999999);
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferschein), new Parameter("BelegNummer", nummer));
			using (WaWi.Pakete.PaketeFormular form = new WaWi.Pakete.PaketeFormular())
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBeleg").Text = nummer.ToString();
				Feld<Control>(form, "tbEmpfänger").Text = "Müller GmbH";
				Feld<Control>(form, "tbGewicht").Text = "12 kg";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.False(WaWi.Pakete.Senden.BelegGesendet(beleg));
				ListView lv = Feld<ListView>(form, "lvPakete");
				ListViewItem item = null;
				foreach (ListViewItem i in lv.Items)
					if (i.SubItems[Feld<ColumnHeader>(form, "chBeleg").Index].Text == nummer.ToString())
						item = i;
				Assert.NotNull(item);
				item.Selected = true;
				// the right to send given by hand: the mask's licence check taken out
				typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, new CallaTia.LizenzTyp[0]);
				form.Versenden();
			}
			Assert.True(WaWi.Pakete.Senden.BelegGesendet(beleg));
			Assert.Equal("Müller GmbH", mandant.Db.getScalar("SELECT p.aEmpfaenger FROM pakete p JOIN sendung s ON s.SendungID=p.SendungID WHERE p.BelegID=@b AND s.bVersendet=1", new Parameter("b", beleg)));
		}

		// Logistik > Barcodes: a GTIN-13 saved for an article is found by the screen's search.
		[Fact]
		public void BarcodeSavedIsListedWithItsType()
		{
			WaWi.Artikel.Artikelstamm.Barcode barcode = new WaWi.Artikel.Artikelstamm.Barcode();
			barcode.BarcodeTyp = FormularModul.BarcodeTyp.GTIN_13;
			barcode.Code = "4006381333931";
			barcode.Save();
			Assert.Equal(FormularModul.BarcodeTyp.GTIN_13.ID, Convert.ToInt32(mandant.Db.getScalar("SELECT eTyp FROM barcode WHERE Code_Unique=@c", new Parameter("c", "4006381333931"))));
			using (WaWi.Artikel.Artikelstamm.BarcodeForm form = new WaWi.Artikel.Artikelstamm.BarcodeForm(true, "4006381333931"))
			{
				form.Show();
				Assert.Equal(1, Feld<WaWi.Artikel.Artikelstamm.BarcodeSuchePanel>(form, "bcSuchePanel").vlvBarcode.ItemCount);
			}
		}

		// EAN/GTIN check digits (weights 3 and 1 from the right, modulo 10): a known EAN-13, EAN-8 and UPC-A get their
		// digit; a barcode with a wrong last digit is refused on save.
		[Fact]
		public void EanCheckDigitIsComputedAndWrongCodeRefused()
		{
			Assert.Equal("4006381333931", FormularModul.EAN13.CalcChecksum("400638133393"));
			Assert.Equal("4006381333931", FormularModul.EAN13.CalcChecksum("4006381333931"));
			Assert.Equal("96385074", FormularModul.EAN8.CalcChecksum("9638507"));
			Assert.Equal("036000291452", FormularModul.EAN12.CalcChecksum("03600029145"));
			WaWi.Artikel.Artikelstamm.Barcode falsch = new WaWi.Artikel.Artikelstamm.Barcode();
			falsch.BarcodeTyp = FormularModul.BarcodeTyp.GTIN_13;
			falsch.Code = "4006381333932";
			Assert.Throws<ApplicationException>(() => falsch.Save());
			Assert.Null(mandant.Db.getScalar("SELECT BarcodeID FROM barcode WHERE Code_Unique=@c", new Parameter("c", "4006381333932")));
		}

		// Lager > Artikelauskunft: the purchase tab lists the article's incoming invoice position and sums its quantity.
		[Fact]
		public void ArticleInquiryListsPurchaseInvoice()
		{
			int v = mandant.Artikel("AH-1", "Auskunftsartikel");
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Eingangsrechnung), new Parameter("BelegNummer", 4711),
				new Parameter("dateAusgang", DateTime.Today));
			int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", v),
				new Parameter("aArtikelNummer", "AH-1"), new Parameter("eAlternativPosition", 0), new Parameter("fpMenge", 4m));
			mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
				new Parameter("fpMenge", 4m), new Parameter("fpEinzelpreis", 12.5m), new Parameter("fpGesamtpreis", 50m));
			// opened as the menu opens it, the article chosen in the tab's picker
			using (WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular form = new WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular())
			{
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabEinkauf");
				WaWi.Artikel.Auswertung.Historie.HistorieMaske einkauf = Feld<WaWi.Artikel.Auswertung.Historie.HistorieMaske>(form, "ucEinkauf");
				einkauf.UcArtikel.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
				einkauf.NurOffene = false;
				Aufrufen(form, "Suchen");
				Assert.Single(einkauf.BelegeListView.Items);
				Assert.Equal("4711", einkauf.BelegeListView.Items[0].SubItems[1].Text);
				Assert.Equal(4m, decimal.Parse(einkauf.tbMengeGes.Text));
				Assert.Equal(50m, decimal.Parse(einkauf.tbWertGes.Text));
			}
		}
		// Lager > Artikelauskunft: an alternative position on the invoice is left out of the overall total as it is out
		// of the totals per year and month.
		[Fact]
		public void ArticleInquiryTotalLeavesOutAlternativePosition()
		{
			int v = mandant.Artikel("AH-2", "Auskunftsartikel mit Alternative");
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Eingangsrechnung), new Parameter("BelegNummer", 4712),
				new Parameter("dateAusgang", DateTime.Today));
			foreach (int alternativ in new[] { 0, 1 })
			{
				int bap = mandant.Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", v),
					new Parameter("aArtikelNummer", "AH-2"), new Parameter("eAlternativPosition", alternativ), new Parameter("fpMenge", 4m - alternativ));
				mandant.Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
					new Parameter("fpMenge", 4m - alternativ), new Parameter("fpEinzelpreis", 12.5m), new Parameter("fpGesamtpreis", (4m - alternativ) * 12.5m));
			}
			using (WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular form = new WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular())
			{
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabEinkauf");
				WaWi.Artikel.Auswertung.Historie.HistorieMaske einkauf = Feld<WaWi.Artikel.Auswertung.Historie.HistorieMaske>(form, "ucEinkauf");
				einkauf.UcArtikel.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
				einkauf.NurOffene = false;
				Aufrufen(form, "Suchen");
				Assert.Equal(4m, decimal.Parse(einkauf.tbMengelfdJahr.Text));
				Assert.Equal(4m, decimal.Parse(einkauf.tbMengeGes.Text));
				Assert.Equal(50m, decimal.Parse(einkauf.tbWertGes.Text));
			}
		}
		// Lager > Stücklistenauskunft: its tabs offer a field to choose the bill of materials instead of the article's.
		[Fact]
		public void BillOfMaterialsInquiryOffersItsPicker()
		{
			using (WaWi.Artikel.Auswertung.Historie.StücklistenHistorieFormular form = new WaWi.Artikel.Auswertung.Historie.StücklistenHistorieFormular())
			{
				form.Show();
				WaWi.Artikel.Auswertung.Historie.HistorieMaske verkauf = Feld<WaWi.Artikel.Auswertung.Historie.HistorieMaske>(form, "ucVerkauf");
				Assert.True(Feld<Control>(verkauf, "ucStückliste").Visible);
				Assert.False(verkauf.UcArtikel.Visible);
			}
		}
		// Stücklisten > Serien-/PDF-Druck: a position whose charges come in groups of several serials keeps all its
		// groups in its own lines; its last group was taken for a new position of its own.
		[Fact]
		public void SerialPrintKeepsTheLastChargeGroupInItsPosition()
		{
			int sl = mandant.Db.InsertValues_ID("stuecklisten", new Parameter("aNummer", "SL-SER"), new Parameter("fpNetto", 0m));
			int[] pos = new int[2];
			for (int i = 0; i < pos.Length; i++)
				pos[i] = mandant.Db.InsertValues_ID("stklst_positionen", new Parameter("StuecklistenID", sl), new Parameter("Art", 10),
					new Parameter("Position", i + 1), new Parameter("SerialChargenType", "51"), new Parameter("fpMenge", 3m));
			foreach (string[] o in new[] { new[] { "C1", "S1" }, new[] { "C1", "S2" }, new[] { "C2", "S3" } })
				mandant.Db.InsertValues("stklst_posobj", new Parameter("StklstPosID", pos[0]), new Parameter("StuecklistenID", sl),
					new Parameter("aCharge", o[0]), new Parameter("aSerial", o[1]));
			mandant.Db.InsertValues("stklst_posobj", new Parameter("StklstPosID", pos[1]), new Parameter("StuecklistenID", sl),
				new Parameter("aCharge", "D1"), new Parameter("aSerial", "T1"));
			System.Data.DataTable t = WaWi.Stückliste.SerialDruck.Init(sl);
			// a head line and one line per charge for each position
			Assert.Equal(new object[] { pos[0], pos[0], pos[0], pos[1], pos[1] }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(t.Rows), r => r[0])));
			Assert.Equal("C2", t.Rows[2][1]);
			Assert.Equal("S3", t.Rows[2][2]);
		}
	}
}
