using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Belege.Bedarfsliste;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using FeldTyp = WindowsControlLibrary.Berichtsgenerator.FeldTyp;
using Modul = WindowsControlLibrary.Berichtsgenerator.Modul;

namespace Tests
{
	/// <summary>
	/// A client of its own for the stock and purchasing jobs (multi-costing, calculation switch-over, article services,
	/// demand list): the test account with every right, currency and client row, one store, the units, and the
	/// report generator's catalogue of the article and supplier-catalogue tables the multi-costing reads.
	/// </summary>
	public sealed class LagerJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lagerjobs");

		public LagerJobsFixture()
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
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Lagerjobs GmbH"), new Parameter("SprachID", 1),
				new Parameter("AnschriftID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
				new Parameter("Nummer", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 32), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "St"));
			// the bookkeeping settings every base article reads (FiBuParameter)
			int jahr = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			int forderungen = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"));
			int verbindlichkeiten = db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahr), new Parameter("Nachkomma", 2), new Parameter("KontoForderungen", forderungen),
				new Parameter("KontoVerbindlichkeiten", verbindlichkeiten));
			const int Text = 1, Zahl = 5;
			Katalog(db, "varianten", "Varianten", "var", ("VariantenID", Zahl), ("BasisArtikelID", Zahl), ("aBez", Text), ("fpEKPManuell", Zahl),
				("fpLetzterEKP", Zahl), ("fpLetzterEKPHauptlief", Zahl));
			Katalog(db, "basisartikel", "Basisartikel", "ba", ("BasisArtikelID", Zahl), ("eEKPSchema", FeldTyp.EKPSchema.ID), ("aLetztesKalkulationsschema", Text));
			Katalog(db, "lieferantenartikelstamm", "Lieferantenkatalog", "las", ("LieferantenArtikelstammID", Zahl), ("VariantenID", Zahl),
				("aBezeichnung1", Text), ("fpPreis", Zahl));
			Anmelden();
		}

		private static void Katalog(DB_Connection Db, string Tabelle, string Bezeichnung, string Alias, params (string Feld, int Typ)[] Felder)
		{
			int id = Db.InsertValues_ID("tabelle", new Parameter("aTabellenName", Tabelle), new Parameter("aBezeichnung", Bezeichnung), new Parameter("aAlias", Alias));
			foreach (var f in Felder)
				Db.InsertValues("datenbankfelder", new Parameter("TabelleID", id), new Parameter("eTyp", f.Typ), new Parameter("aFeld", f.Feld), new Parameter("aBezeichnung", f.Feld));
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the bookkeeping settings, report catalogue, stock settings, stores and units are cached statically: read them from this client
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			typeof(BenutzerlistenTabelle).GetField("tabellen", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as IDictionary)?.Clear();
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}

		/// <summary>An article (purchase factor, base article with its EKP type and supplier, variant); returns the variant's ID.</summary>
		public int Artikel(string nummer, string bez, decimal ekpManuell, int lieferant = 0)
		{
			int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", nummer), new Parameter("eArtikelTyp", 0), new Parameter("EKFaktorID", ekf),
				new Parameter("fpVKMenge", 1), new Parameter("VkEinheitID", 1), new Parameter("eEKPSchema", WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell.ID),
				new Parameter("DefaultLieferantID", lieferant));
			return Db.InsertValues_ID("varianten", new Parameter("BasisartikelID", ba), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bez),
				new Parameter("fpEKPManuell", ekpManuell));
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			typeof(BenutzerlistenTabelle).GetField("tabellen", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as IDictionary)?.Clear();
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}
	}

	public class LagerJobsTests : IClassFixture<LagerJobsFixture>
	{
		private readonly LagerJobsFixture mandant;

		public LagerJobsTests(LagerJobsFixture Mandant)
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
			throw new MissingFieldException(name);
		}

		private static object Aufrufen(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(form, null);
			}
			throw new MissingMethodException(name);
		}

		private static TableJoin Tabelle(BenutzerReport Bericht, string Name, string Alias)
		{
			TableJoin tj = new TableJoin(Bericht);
			tj.Tabelle = Array.Find(BenutzerlistenTabelle.ListTables(false), t => t.Table.TableName == Name).CreateAlias(Alias);
			return tj;
		}

		/// <summary>A report of the supplier catalogue (las, joined var) named Name; its rows are all catalogue entries.</summary>
		private int KatalogBericht(string Name)
		{
			BenutzerReport bericht = new BenutzerReport(Modul.Lieferantenkatalog) { Bezeichnung = Name };
			bericht.Save();
			TableJoin las = Tabelle(bericht, "lieferantenartikelstamm", "las");
			las.Save();
			TableJoin var = Tabelle(bericht, "varianten", "var");
			var.JoinType = JoinType.InnerJoin;
			var.JoinTabelle = las;
			var.JoinColumn = las.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm.VariantenID);
			var.Save();
			return bericht.ID;
		}

		private int Lieferant(string name) =>
			mandant.Db.InsertValues_ID("kunden", new Parameter("aFirm1", name), new Parameter("eTyp", 2));

		private int Katalogartikel(int variante, int lieferant, string bez, decimal preis)
		{
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			return mandant.Db.InsertValues_ID("lieferantenartikelstamm", new Parameter("VariantenID", variante), new Parameter("LieferantID", lieferant),
				new Parameter("aBezeichnung1", bez), new Parameter("fpPreis", preis), new Parameter("WaehrungID", 1), new Parameter("EKFaktorID", ekf));
		}

		private static void KalkulationEinstellen(Control form, string bericht, ArtikelModul.Kalkulation.EkpKalkulationsArt art, decimal wert)
		{
			ComboBox berichte = Feld<ComboBox>(form, "cobBericht");
			berichte.SelectedItem = berichte.Items.Cast<BenutzerReport>().Single(b => b.Bezeichnung == bericht);
			Feld<ComboBox>(form, "cobKalkulationsart").SelectedItem = art;
			Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbWert").Value = wert;
		}

		// Datei > Dienste > Mehrfachkalkulation - Lieferantenartikel: 20 % on the catalogue entries of a report: the preview
		// shows old and new price, taking it over stores the new list price and the settings of the run.
		[Fact]
		public void CatalogueMultiCostingRaisesListPrices()
		{
			int lief = Lieferant("Schraubenwerk");
			int v = mandant.Artikel("MK-1", "Mutter M8", 0m);
			int las = Katalogartikel(v, lief, "Mutter M8 verzinkt", 50m);
			KatalogBericht("Katalog Schraubenwerk");
			using (Fenvito.Mehrfachkalk form = new Fenvito.Mehrfachkalk())
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				KalkulationEinstellen(form, "Katalog Schraubenwerk", ArtikelModul.Kalkulation.EkpKalkulationsArt.ProzentAufschlagen, 20m);
				Aufrufen(form, "Vorschau");
				ListViewItem zeile = Feld<ListView>(form, "lvVorschau").Items.Cast<ListViewItem>().Single(i => (int)i.Tag == las);
				Assert.Equal(50m.ToString("N2"), zeile.SubItems[2].Text);
				Assert.Equal(60m.ToString("N2"), zeile.SubItems[3].Text);
				Assert.True((bool)Aufrufen(form, "Übernehmen"));
			}
			Assert.Equal(60m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpPreis FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", las))));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM mehrfachkalkulation WHERE bKatalogArtikel=1 AND EkpKalkulationsWert=20")));
		}

		/// <summary>A report of the multi-costing list (var, joined ba) named Name; its rows are all articles.</summary>
		private int ArtikelBericht(string Name)
		{
			BenutzerReport bericht = new BenutzerReport(Modul.Mehrfachkalkulation) { Bezeichnung = Name };
			bericht.Save();
			TableJoin var = Tabelle(bericht, "varianten", "var");
			var.Save();
			TableJoin ba = Tabelle(bericht, "basisartikel", "ba");
			ba.JoinType = JoinType.InnerJoin;
			ba.JoinTabelle = var;
			ba.JoinColumn = var.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Varianten.BasisArtikelID);
			ba.Save();
			return bericht.ID;
		}

		// Lager > Mehrfachkalkulation: 2.50 on the manual purchase price of the articles of a report; articles without
		// a calculation scheme of their own keep their sales prices (ImmerEigenes), the new EKP is stored.
		[Fact]
		public void ArticleMultiCostingRaisesManualPurchasePrice()
		{
			int v = mandant.Artikel("MK-2", "Scheibe 8 mm", 10m);
			ArtikelBericht("Alle Artikel");
			using (ArtikelModul.Kalkulation.MehrfachKalkulationsForm form = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm())
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				KalkulationEinstellen(form, "Alle Artikel", ArtikelModul.Kalkulation.EkpKalkulationsArt.EuroAufschlagen, 2.5m);
				Feld<ComboBox>(form, "cobAnwendung").SelectedItem = ArtikelModul.Kalkulation.KalkulationsSchemaAnwendung.ImmerEigenes;
				Aufrufen(form, "Vorschau");
				ListViewItem zeile = Feld<ListView>(form, "lvVorschau").Items.Cast<ListViewItem>().Single(i => (int)i.Tag == v);
				Assert.Equal(10m.ToString("N2"), zeile.SubItems[2].Text);
				Assert.Equal(12.5m.ToString("N2"), zeile.SubItems[3].Text);
				Assert.True((bool)Aufrufen(form, "Übernehmen"));
			}
			Assert.Equal(12.5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEKPManuell FROM varianten WHERE VariantenID=@id", new Parameter("id", v))));
		}

		// Lager > Mehrfachkalkulation: the average EKP is not supported, so taking over leaves such an article's EKP type
		// and manual purchase price as they were.
		[Fact]
		public void ArticleMultiCostingLeavesAverageEkpArticle()
		{
			int v = mandant.Artikel("MK-4", "Bolzen 10 mm", 7m);
			mandant.Db.nonquery("UPDATE basisartikel ba JOIN varianten v ON v.BasisArtikelID=ba.BasisArtikelID SET ba.eEKPSchema=@s WHERE v.VariantenID=@id",
				new Parameter("s", WaWi.Artikel.Artikelstamm.EkpSchema.ImmerDurchschnitt.ID), new Parameter("id", v));
			ArtikelBericht("Alle Artikel Durchschnitt");
			using (ArtikelModul.Kalkulation.MehrfachKalkulationsForm form = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm())
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				KalkulationEinstellen(form, "Alle Artikel Durchschnitt", ArtikelModul.Kalkulation.EkpKalkulationsArt.EuroAufschlagen, 2.5m);
				Feld<ComboBox>(form, "cobAnwendung").SelectedItem = ArtikelModul.Kalkulation.KalkulationsSchemaAnwendung.ImmerEigenes;
				Assert.True((bool)Aufrufen(form, "Übernehmen"));
			}
			Assert.Equal(7m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEKPManuell FROM varianten WHERE VariantenID=@id", new Parameter("id", v))));
			Assert.Equal(WaWi.Artikel.Artikelstamm.EkpSchema.ImmerDurchschnitt.ID, Convert.ToInt32(mandant.Db.getScalar(
				"SELECT ba.eEKPSchema FROM basisartikel ba JOIN varianten v ON v.BasisArtikelID=ba.BasisArtikelID WHERE v.VariantenID=@id", new Parameter("id", v))));
		}

		// Artikel > Letzte EKP: typing a new tendency stamps its date with today, replacing the stored one.
		[Fact]
		public void LastPurchasePricesStampTendencyDate()
		{
			int v = mandant.Artikel("TE-1", "Nagel 3 mm", 2m);
			mandant.Db.nonquery("UPDATE varianten SET dateTendenz='2020-01-15' WHERE VariantenID=@id", new Parameter("id", v));
			using (WaWi.Artikel.Artikelstamm.LetzteEKPForm form = new WaWi.Artikel.Artikelstamm.LetzteEKPForm(WaWi.Artikel.Artikelstamm.Artikel.Load(v)))
			{
				form.Show();
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbTendenz").Value = 4m;
				Assert.Equal(mandant.Db.GetDateTime().Date, Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateTendenz").ZephirValue.Date);
			}
		}

		// Datei > Dienste > Kalkulationsumstellung: an article with manual EKP whose default supplier lists it in his
		// catalogue is switched to the main supplier's EKP; its manual EKP becomes the catalogue list price.
		[Fact]
		public void CalculationSwitchMovesManualPriceIntoSupplierCatalogue()
		{
			int lief = Lieferant("Dübelhaus");
			int v = mandant.Artikel("UM-1", "Dübel 6 mm", 8m, lief);
			int las = Katalogartikel(v, lief, "Dübel 6", 0m);
			using (Fenvito.Stamm2Katalog form = new Fenvito.Stamm2Katalog())
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Assert.Contains(Feld<ListView>(form, "lvArtikel").Items.Cast<ListViewItem>(), i => (int)i.Tag == v);
				Assert.True((int)Aufrufen(form, "Umstellen") >= 1);
				Assert.DoesNotContain(Feld<ListView>(form, "lvArtikel").Items.Cast<ListViewItem>(), i => (int)i.Tag == v);
			}
			Assert.Equal(8m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpPreis FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", las))));
			Assert.Equal(WaWi.Artikel.Artikelstamm.EkpSchema.ImmerEkpHauptlieferant.ID, Convert.ToInt32(mandant.Db.getScalar(
				"SELECT ba.eEKPSchema FROM basisartikel ba JOIN varianten v ON v.BasisArtikelID=ba.BasisArtikelID WHERE v.VariantenID=@id", new Parameter("id", v))));
		}

		// Datei > Import > Hilfsdienste für Artikel: article numbers that differ only by spaces are listed as one
		// duplicate group with its count.
		[Fact]
		public void ArticleServiceListsNumbersEqualButForSpaces()
		{
			mandant.Artikel("KD 4711", "Winkel", 1m);
			mandant.Artikel("KD4711", "Winkel verzinkt", 1m);
			using (WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form form = new WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form(mandant.Db))
			{
				form.Show();
				Feld<RadioButton>(form, "rbSpaces").Checked = true;
				Feld<CheckBox>(form, "checkBox1").Checked = true;
				Assert.True((bool)Aufrufen(form, "DuplikateFinden"));
				ListViewItem gruppe = Feld<ListView>(form, "lvArtikel").Items.Cast<ListViewItem>().Single(i => i.SubItems[5].Text == "KD4711");
				Assert.Equal("2", gruppe.SubItems[4].Text);
			}
		}

		// Datei > Import > Hilfsdienste für Artikel, "bestimmte Trennzeichen": article numbers that differ only by spaces
		// around a given separator are listed as one duplicate group with its count.
		[Fact]
		public void ArticleServiceListsNumbersEqualButForSpacesAroundSeparator()
		{
			mandant.Artikel("TR-815", "Lasche", 1m);
			mandant.Artikel("TR - 815", "Lasche verzinkt", 1m);
			using (WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form form = new WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form(mandant.Db))
			{
				form.Show();
				Feld<RadioButton>(form, "radioButton1").Checked = true;
				Feld<TextBox>(form, "textBox1").Text = "-";
				Assert.True((bool)Aufrufen(form, "DuplikateFinden"));
				ListViewItem gruppe = Feld<ListView>(form, "lvArtikel").Items.Cast<ListViewItem>().Single(i => i.SubItems[5].Text == "TR-815");
				Assert.Equal("2", gruppe.SubItems[4].Text);
			}
		}

		private int Beleg(BelegTyp typ, int nummer, string bez, decimal menge)
		{
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)typ), new Parameter("Belegnummer", nummer),
				new Parameter("aLieferantenBez", "Kunde Nord"), new Parameter("bVerbucht", false), new Parameter("bArchiv", false),
				new Parameter("bVorgangabgeschlossen", false), new Parameter("bWareErhalten", false));
			mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("bEinkauf", true),
				new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel), new Parameter("fpMenge", menge), new Parameter("fpAbgerufeneMenge", 0m),
				new Parameter("fpInRechnung", 0m), new Parameter("EKFaktorID", ekf), new Parameter("aArtikelnummer", ""), new Parameter("aBez1", bez),
				new Parameter("ArtikelID", DBNull.Value), new Parameter("LagerplatzID", DBNull.Value), new Parameter("StuecklisteID", DBNull.Value),
				new Parameter("aBez2", ""), new Parameter("fpEKP", 1.5m));
			return beleg;
		}

		private static Einkaufsvorschlag[] Vorschläge(bool mitAbrufAufträgen) =>
			new Bestellvorschläge().BestellvorschlägeLaden(ArtikelBedarfsAlgorithmus.NurNachAufträgen, mitAbrufAufträgen, false, false, true, false, false,
				false, false, false, false, null, -1, 0, false, 0, "", false).Cast<Einkaufsvorschlag>().ToArray();

		// Einkauf > Bedarfsliste: an open order of a direct article is proposed for purchase with its open quantity.
		[Fact]
		public void DemandListProposesOpenOrderQuantity()
		{
			Beleg(BelegTyp.Auftrag, 100, "Sonderdübel 12", 7m);
			using (BedarfsFormular form = new BedarfsFormular(mandant.User))
			{
				form.Show();
				Feld<ComboBox>(form, "cobAuswertungsart").SelectedItem = ArtikelBedarfsAlgorithmus.NurNachAufträgen;
				Feld<CheckBox>(form, "cbDirektartikelAnzeigen").Checked = true;
				Aufrufen(form, "Anzeigen");
				Einkaufsvorschlag vorschlag = Feld<ListView>(form, "lvBedarf").Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<Einkaufsvorschlag>()
					.Single(e => e.Bez1 == "Sonderdübel 12");
				Assert.Equal(7m, vorschlag.MengeVK);
				Assert.Single(vorschlag.Aufträge);
			}
		}

		// Einkauf > Bedarfsliste > Neu laden, Normbestand: A-100 with stock 20, minimum 30, normal 50 on a store marked for the
		// list is proposed with 30, "nach Lagern splitten" ticked and unticked by a click.
		[Fact]
		public void DemandListProposesArticleBelowItsMinimum()
		{
			int v = mandant.Artikel("A-100", "Unter Mindestbestand", 1m);
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 20m),
				new Parameter("fpMinbestand", 30m), new Parameter("fpNormbestand", 50m));
			mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID),
				new Parameter("LagerOrtID", 1), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager.ID));
			using (BedarfsFormular form = new BedarfsFormular(mandant.User))
			{
				form.Show();
				Feld<ComboBox>(form, "cobAuswertungsart").SelectedItem = ArtikelBedarfsAlgorithmus.NormBestand;
				CheckBox lagersplitten = Feld<CheckBox>(form, "cbLagersplitten");
				foreach (bool splitten in new[] { !lagersplitten.Checked, lagersplitten.Checked })
				{
					// the user's click on the filter
					typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lagersplitten, new object[] { EventArgs.Empty });
					Assert.Equal(splitten, lagersplitten.Checked);
					Aufrufen(form, "Anzeigen");
					Assert.Equal(30m, Feld<ListView>(form, "lvBedarf").Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<Einkaufsvorschlag>()
						.Single(e => e.ArtikelID == v).MengeVK);
				}
			}
		}

		// Einkauf > Bedarfsliste, Normbestand, "nach Lagern splitten" off: a saved proposal of 10 for an article short of 30
		// is taken off the computed one, so 30 are proposed in all, not 10 beside another 30.
		[Fact]
		public void DemandListTakesSavedProposalOffWithoutStockSplitting()
		{
			int v = mandant.Artikel("A-110", "Mit gespeichertem Vorschlag", 1m);
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 20m),
				new Parameter("fpMinbestand", 30m), new Parameter("fpNormbestand", 50m));
			if (mandant.Db.getScalar("SELECT LagerbereichID FROM lagerbereich WHERE LagerbereichID=@b", new Parameter("b", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID)) == null)
				mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID),
					new Parameter("LagerOrtID", 1), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager.ID));
			int gespeichert = mandant.Db.NextAvailableID("bedarfsliste", "BedarfslisteID");
			mandant.Db.InsertValues("bedarfsliste", new Parameter("BedarfslisteID", gespeichert), new Parameter("VariantenID", v), new Parameter("fpMenge", 10m));
			try
			{
				Einkaufsvorschlag[] vorschläge = new Bestellvorschläge().BestellvorschlägeLaden(ArtikelBedarfsAlgorithmus.NormBestand, false, false, true, true, true, false,
					false, false, false, false, null, -1, v, false, 0, "", false).Cast<Einkaufsvorschlag>().Where(e => e.ArtikelID == v).ToArray();
				Assert.Equal(30m, vorschläge.Sum(e => e.MengeVK));
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM bedarfsliste WHERE BedarfslisteID=@id", new Parameter("id", gespeichert));
			}
		}

		// Einkauf > Bedarfsliste, Normbestand, call-off orders not included: 2.5 pieces a call-off order plans on the store
		// are taken back out of the article's committed stock in full.
		[Fact]
		public void DemandListTakesFractionalCallOffPlanningOutOfCommittedStock()
		{
			int v = mandant.Artikel("A-120", "Mit Abrufplanung", 1m);
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 20m),
				new Parameter("fpMinbestand", 30m), new Parameter("fpNormbestand", 50m));
			if (mandant.Db.getScalar("SELECT LagerbereichID FROM lagerbereich WHERE LagerbereichID=@b", new Parameter("b", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID)) == null)
				mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID),
					new Parameter("LagerOrtID", 1), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager.ID));
			int abruf = Beleg(BelegTyp.AbrufAuftragVerkauf, 8, "Abrufteil", 1m);
			mandant.Db.InsertValues("lagerplanung", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("WaWiBelegID", abruf),
				new Parameter("fpMenge", 2.5m));
			Einkaufsvorschlag[] vorschläge = new Bestellvorschläge().BestellvorschlägeLaden(ArtikelBedarfsAlgorithmus.NormBestand, false, false, true, true, true, false,
				false, false, false, false, null, -1, v, false, 0, "", false).Cast<Einkaufsvorschlag>().Where(e => e.ArtikelID == v).ToArray();
			Assert.Equal(-2.5m, vorschläge.Sum(e => e.Verfügt));
		}

		// Einkauf > Bedarfsliste, Normbestand, "Nur C-Artikel anzeigen": of two articles below their minimum only the one
		// of ABC class C (varianten.aABC, which the ABC analysis writes) is listed; the filter had read a column nothing writes.
		[Fact]
		public void DemandListWithOnlyCArticlesListsClassCOnly()
		{
			int c = mandant.Artikel("C-300", "Klasse C", 1m);
			int ohne = mandant.Artikel("C-400", "Ohne Klasse", 1m);
			mandant.Db.nonquery("UPDATE varianten SET aABC='C' WHERE VariantenID=@v", new Parameter("v", c));
			foreach (int v in new[] { c, ohne })
				mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 5m),
					new Parameter("fpMinbestand", 10m), new Parameter("fpNormbestand", 20m));
			if (mandant.Db.getScalar("SELECT LagerbereichID FROM lagerbereich WHERE LagerbereichID=@b", new Parameter("b", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID)) == null)
				mandant.Db.InsertValues("lagerbereich", new Parameter("LagerbereichID", WaWi.Artikel.Lagerverwaltung.Lager.WarenausgangsLagerBereichID),
					new Parameter("LagerOrtID", 1), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Warenausgangslager.ID));
			using (BedarfsFormular form = new BedarfsFormular(mandant.User))
			{
				form.Show();
				Feld<ComboBox>(form, "cobAuswertungsart").SelectedItem = ArtikelBedarfsAlgorithmus.NormBestand;
				Feld<CheckBox>(form, "cbNurCARtikel").Checked = true;
				Aufrufen(form, "Anzeigen");
				int[] gelistet = Feld<ListView>(form, "lvBedarf").Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<Einkaufsvorschlag>().Select(e => e.ArtikelID).ToArray();
				Assert.Contains(c, gelistet);
				Assert.DoesNotContain(ohne, gelistet);
			}
		}

		// A call-off order counts as demand only when call-off orders are included.
		[Fact]
		public void CallOffOrderCountsOnlyWhenIncluded()
		{
			Beleg(BelegTyp.AbrufAuftragVerkauf, 7, "Abrufwinkel", 4m);
			Assert.DoesNotContain(Vorschläge(false), e => e.Bez1 == "Abrufwinkel");
			Assert.Equal(4m, Vorschläge(true).Single(e => e.Bez1 == "Abrufwinkel").MengeVK);
		}

		// Taking over with the default scheme but none chosen is refused before anything is written.
		[Fact]
		public void MultiCostingWithDefaultSchemeNeedsAScheme()
		{
			WaWi.Artikel.Kalkulation.Mehrfachkalkulation mk = new WaWi.Artikel.Kalkulation.Mehrfachkalkulation((BenutzerReport)null)
			{
				KalkulationsSchemaAnwendung = ArtikelModul.Kalkulation.KalkulationsSchemaAnwendung.ImmerVorgabe
			};
			Assert.Throws<ZephirIllegalOperationException>(() => mk.Übernehmen(null));
		}

		// Lowering a catalogue price below zero shows the negative value in the preview but stores 0.
		[Fact]
		public void CatalogueMultiCostingStoresNoNegativePrice()
		{
			int lief = Lieferant("Blechwerk");
			int v = mandant.Artikel("MK-3", "Blech 1 mm", 0m);
			int las = Katalogartikel(v, lief, "Blech 1", 30m);
			KatalogBericht("Katalog Blechwerk");
			using (Fenvito.Mehrfachkalk form = new Fenvito.Mehrfachkalk())
			{
				form.Show();
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				KalkulationEinstellen(form, "Katalog Blechwerk", ArtikelModul.Kalkulation.EkpKalkulationsArt.EuroAbschlagen, 100m);
				Aufrufen(form, "Vorschau");
				ListViewItem zeile = Feld<ListView>(form, "lvVorschau").Items.Cast<ListViewItem>().Single(i => (int)i.Tag == las);
				Assert.Equal((-70m).ToString("N2"), zeile.SubItems[3].Text);
				Aufrufen(form, "Übernehmen");
			}
			Assert.Equal(0m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpPreis FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", las))));
		}
	}
}
