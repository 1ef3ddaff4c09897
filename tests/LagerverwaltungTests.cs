using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the stock classes of the WaWi core, made from the shipped schema: one
	/// store (Lager 1) with its default area and place, a locked area, the goods-out and the supplier/customer
	/// supply areas, the store settings row, two price lists and the FiBu year an article loads; the test
	/// account logged in.
	/// </summary>
	public sealed class LagerverwaltungFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lagerverwaltung");

		public const int Bereich = 1, GesperrterBereich = 2, Warenausgang = 3;
		public const int Platz = 1, GesperrterPlatz = 2, WarenausgangPlatz = 3, Regalfach = 10;

		public LagerverwaltungFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", Bereich), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", GesperrterBereich), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "2"),
				new Parameter("aBez", "Quarantäne"), new Parameter("eTyp", LagerTyp.Normal.ID), new Parameter("bBereichsperre", true));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", Warenausgang), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "3"),
				new Parameter("aBez", "Warenausgang"), new Parameter("eTyp", LagerTyp.Warenausgangslager.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", Platz), new Parameter("LagerbereichID", Bereich), new Parameter("LagerortID", 1),
				new Parameter("bDefault", true));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", GesperrterPlatz), new Parameter("LagerbereichID", GesperrterBereich),
				new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", WarenausgangPlatz), new Parameter("LagerbereichID", Warenausgang),
				new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", Regalfach), new Parameter("LagerbereichID", Bereich), new Parameter("LagerortID", 1),
				new Parameter("Nummer", 10), new Parameter("aBez", "Fach 10"));
			int nr = 4;
			foreach (LagerTyp typ in new[] { LagerTyp.Lieferantenbeistelllager, LagerTyp.Kundenbeistelllager })
			{
				db.InsertValues("lagerbereich", new Parameter("LagerbereichID", nr), new Parameter("LagerOrtID", 1), new Parameter("aNummer", nr.ToString()),
					new Parameter("aBez", typ.ToString()), new Parameter("eTyp", typ.ID));
				db.InsertValues("lagerplatz", new Parameter("LagerplatzID", nr), new Parameter("LagerbereichID", nr), new Parameter("LagerortID", 1),
					new Parameter("bDefault", true));
				nr++;
			}
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", Platz));
			// the helper store with the consignment area's default place the store search needs (erster_mandant.sql)
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 2), new Parameter("AnschriftID", 1), new Parameter("aNummer", "0"), new Parameter("aBez", "Hilfslager"), new Parameter("eTyp", -1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 203), new Parameter("LagerOrtID", 2), new Parameter("aNummer", "7"), new Parameter("eTyp", LagerTyp.Lieferantenkonsignationslager.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 203), new Parameter("LagerbereichID", 203), new Parameter("LagerortID", 2), new Parameter("bDefault", true));
			db.InsertValues("preisliste", new Parameter("PreisListeID", 0), new Parameter("aBez", "Endkunden"));
			db.InsertValues("preisliste", new Parameter("PreisListeID", 1), new Parameter("aBez", "Händler"));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			FiBuParameterVergessen();
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>
		/// Makes the test account of this client User.Current again; the stock settings and the store cache
		/// are static, so they are dropped and read anew from this client.
		/// </summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
		}

		/// <summary>The FiBu parameters are kept statically with the connection they were read on: dropped before and after.</summary>
		private static void FiBuParameterVergessen()
		{
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			FiBuParameterVergessen();
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	[CollectionDefinition("Lagerverwaltung")]
	public class LagerverwaltungCollection : ICollectionFixture<LagerverwaltungFixture>
	{
	}

	[Collection("Lagerverwaltung")]
	public class LagerverwaltungTests
	{
		private readonly LagerverwaltungFixture mandant;

		public LagerverwaltungTests(LagerverwaltungFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Lager > Einrichtung: the store settings (one row) saved and read back, with the price list names.
		[Fact]
		public void StoreSettingsAreSavedAndReadBack()
		{
			LagerEinrichtung einrichtung = LagerEinrichtung.GetEinrichtung();
			Assert.Equal(new[] { "Endkunden", "Händler" }, einrichtung.Preislisten);
			Assert.Equal(LagerverwaltungFixture.Platz, einrichtung.Standardlager.ID);

			einrichtung.QueryEditmode();
			einrichtung.MLFührung = true;
			einrichtung.GemeinkostenZuschlag = 12.5m;
			einrichtung.Preislisten[1] = "Großhandel";
			einrichtung.Save();
			einrichtung.LeaveEditmode();

			einrichtung.Reload();
			Assert.True(einrichtung.MLFührung);
			Assert.Equal(12.5m, einrichtung.GemeinkostenZuschlag);
			Assert.Equal("Großhandel", einrichtung.Preislisten[1]);
			Assert.Equal(12.5m, mandant.Db.getScalar("SELECT fpGemeinkostenZuschlag FROM lagereinrichtung WHERE LagerEinrichtungID=1") is object o ? Convert.ToDecimal(o) : 0m);
		}

		// Lager > Einrichtung: the labour cost rate (the default of new bills of materials) is saved with the settings.
		[Fact]
		public void LabourCostRateIsSavedWithTheStoreSettings()
		{
			LagerEinrichtung einrichtung = LagerEinrichtung.GetEinrichtung();
			einrichtung.QueryEditmode();
			einrichtung.Lohnkostensatz = 35m;
			einrichtung.Save();
			einrichtung.LeaveEditmode();

			Assert.Equal(35m, mandant.Db.getScalar("SELECT fpLohnkostensatz FROM lagereinrichtung WHERE LagerEinrichtungID=1") is object o ? Convert.ToDecimal(o) : 0m);
		}

		// Lager > Lager: the store tree lists store, areas and places; as picker OK gives the chosen place with its area.
		[Fact]
		public void StoreFormListsTheStoreAndPickerReturnsTheChosenArea()
		{
			using (LagerFormular form = new LagerFormular(true))
			{
				TreeView baum = (TreeView)typeof(LagerFormular).GetField("tvLager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.Equal(2, baum.Nodes.Count);
				TreeNode lager = baum.Nodes[1];
				Assert.Contains("Hauptlager", lager.Text);
				Assert.Equal(5, lager.Nodes.Count);

				baum.SelectedNode = lager.Nodes[0];
				form.DialogResult = DialogResult.OK;
				typeof(Form).GetMethod("OnClosing", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(form, new object[] { new System.ComponentModel.CancelEventArgs() });
				Assert.Equal(LagerverwaltungFixture.Bereich, form.GewählterLagerBereich.ID);
				Assert.Null(form.GewählterLagerPlatz);
			}
		}

		// A store picker with its place list (as the stocktake's new entry and the document dialogs attach it) offers the area's places.
		[Fact]
		public void StorePickerFillsItsPlaceListForTheChosenArea()
		{
			using (LagerPicker picker = new LagerPicker())
			using (WindowsControlLibrary.BaseControls.ZephirComboBox plätze = new WindowsControlLibrary.BaseControls.ZephirComboBox())
			{
				picker.LagerplatzCombo = plätze;
				picker.LagerBereich = LagerManager.GetLagerBereich(LagerverwaltungFixture.Bereich);
				Assert.Single(plätze.Items);
				Assert.Equal(LagerverwaltungFixture.Regalfach, ((LagerPlatz)plätze.Items[0]).ID);
			}
		}

		// Stock level: only unlocked areas count, goods-out areas do not; the sums are per variant.
		[Fact]
		public void StockInfoCountsOnlyUnlockedRegularAreas()
		{
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 501), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz),
				new Parameter("fpBestand", 7m), new Parameter("fpBestellt", 2m), new Parameter("fpReserviert", 1m));
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 501), new Parameter("LagerplatzID", LagerverwaltungFixture.GesperrterPlatz),
				new Parameter("fpBestand", 100m));
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 501), new Parameter("LagerplatzID", LagerverwaltungFixture.WarenausgangPlatz),
				new Parameter("fpBestand", 50m));
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 502), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz),
				new Parameter("fpBestand", 3m));

			Dictionary<int, LagerInfo> info = Lagerverwaltung.GetLagerInfo("501, 502,x");
			Assert.Equal(7m, info[501].Bestand);
			Assert.Equal(2m, info[501].Bestellt);
			Assert.Equal(1m, info[501].Reserviert);
			Assert.Equal(3m, info[502].Bestand);
			Assert.Empty(Lagerverwaltung.GetLagerInfo(""));
		}

		// Stock level from the single stock objects: locked areas and objects set aside for a production order do not count.
		[Fact]
		public void StockOfSingleObjectsLeavesOutLockedAreasAndProductionObjects()
		{
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 601), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz), new Parameter("fpMenge", 4m));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 601), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz), new Parameter("fpMenge", 6m));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 601), new Parameter("LagerplatzID", LagerverwaltungFixture.GesperrterPlatz), new Parameter("fpMenge", 20m));
			mandant.Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 601), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz), new Parameter("fpMenge", 5m),
				new Parameter("FapID", 9));

			Assert.Equal(10m, Lagerplanung.Bestand(601, null));
			Assert.Equal(30m, Lagerplanung.Bestand(601, null, true));
			Assert.Equal(5m, Lagerplanung.Bestand(601, null, false, null, LEOTyp.EntnahmeFürFA));
		}

		// A stock receipt and an issue change the stock level of the place (Lagerverwaltung, as the documents book).
		[Fact]
		public void ReceiptAndIssueChangeTheStockLevel()
		{
			mandant.Db.InsertValues("einkauffaktor", new Parameter("EKFaktorID", 7001), new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 701), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", 7001));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 701), new Parameter("BasisArtikelID", 701), new Parameter("aArtikelNummer", "A-701"));
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(701);
			LagerPlatz platz = LagerManager.GetLagerPlatz(LagerverwaltungFixture.Platz);
			Bewegungsobjekt bewegung = new Bewegungsobjekt("Inventur", "1", 1, 0, Bewegungsbereich.Lagerkorrektur);

			Lagerverwaltung.Ein_lagern(artikel, platz, null, WindowsControlLibrary.Belege.PositionsTyp.Artikel, new EinkaufDaten(2.5m, 0), bewegung, 10m, null, Option.Normal, LEOTyp.Bestand);
			Assert.Equal(10m, Lagerplanung.Bestand(701, platz));

			decimal ekp;
			Lagerverwaltung.Aus_Um_lagern(artikel, platz, null, null, null, WindowsControlLibrary.Belege.PositionsTyp.Artikel, bewegung, 4m, null, Option.Normal, out ekp, LEOTyp.Bestand);
			Assert.Equal(6m, Lagerplanung.Bestand(701, platz));
			Assert.Equal(2, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagerbewegung WHERE VariantenID=701")));
		}
		// A stocktake issue larger than the first page of 20 objects (Auslagern_Inv) reads the next page and empties all 21 objects.
		[Fact]
		public void StocktakeIssueOfMoreThanTwentyObjectsEmptiesThemAll()
		{
			mandant.Db.InsertValues("einkauffaktor", new Parameter("EKFaktorID", 7003), new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 703), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", 7003));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 703), new Parameter("BasisArtikelID", 703), new Parameter("aArtikelNummer", "A-703"));
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(703);
			LagerPlatz platz = LagerManager.GetLagerPlatz(LagerverwaltungFixture.Platz);
			Bewegungsobjekt bewegung = new Bewegungsobjekt("Inventur", "3", 3, 0, Bewegungsbereich.Lagerkorrektur);
			for (int i = 0; i < 21; i++)
				Lagerverwaltung.Ein_lagern(artikel, platz, null, WindowsControlLibrary.Belege.PositionsTyp.Artikel, new EinkaufDaten(1m, 0), bewegung, 1m, null, Option.Normal, LEOTyp.Bestand);
			Assert.Equal(21, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagereinzelobjekte WHERE VariantenID=703 AND fpMenge=1")));

			Lagerverwaltung.Auslagern_Inv(artikel, platz, Lagerhaltungsstrategien.FIFO, 21m, 1m, bewegung, null, null);

			Assert.Equal(0m, Lagerplanung.Bestand(703, platz));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagereinzelobjekte WHERE VariantenID=703 AND fpMenge<>0")));
		}
		// A transfer of a document line (Um_lagern_AO, as a delivery from stock books it) moves the quantity from its origin to its place.
		[Fact]
		public void TransferOfALineMovesTheStockBetweenPlaces()
		{
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 702), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", ekFaktor));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 702), new Parameter("BasisArtikelID", 702), new Parameter("aArtikelNummer", "A-702"));
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(702);
			LagerPlatz platz = LagerManager.GetLagerPlatz(LagerverwaltungFixture.Platz);
			LagerPlatz fach = LagerManager.GetLagerPlatz(LagerverwaltungFixture.Regalfach);
			Bewegungsobjekt bewegung = new Bewegungsobjekt("Inventur", "2", 2, 0, Bewegungsbereich.Lagerkorrektur);
			Lagerverwaltung.Ein_lagern(artikel, platz, null, WindowsControlLibrary.Belege.PositionsTyp.Artikel, new EinkaufDaten(1m, 0), bewegung, 8m, null, Option.Normal, LEOTyp.Bestand);

			ArtikelObjekt zeile = new ArtikelObjekt();
			zeile.Artikel = artikel;
			zeile.Menge = 3m;
			zeile.UrsprungsLagerPlatz = platz;
			zeile.LagerPlatz = fach;
			Lagerverwaltung.Um_lagern_AO(zeile, null, bewegung, null);

			Assert.Equal(5m, Lagerplanung.Bestand(702, platz));
			Assert.Equal(3m, Lagerplanung.Bestand(702, fach));
			Assert.Equal(8m, Lagerplanung.Bestand(702, null));
		}

		// Artikelsperre: reading the stored block of an article blocked for sale only (as the picking list checks it) leaves
		// the article's purchase block unset, so a later save of the article stores none.
		[Fact]
		public void StoredBlockOfSaleOnlyBlockedArticleLeavesPurchaseUnblocked()
		{
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 710), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", ekFaktor),
				new Parameter("bArtikelsperreEK", false), new Parameter("bArtikelsperreVK", true));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 710), new Parameter("BasisArtikelID", 710), new Parameter("aArtikelNummer", "A-710"));
			WaWi.Artikel.Artikelstamm.BasisArtikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(710).BasisArtikel;
			Assert.True(artikel.ArtikelSperreDB);
			Assert.False(artikel.ArtikelSperreEK);
			Assert.True(artikel.ArtikelSperreVK);
		}

		// Artikel > Preise with a second currency (rate 1.25 stored): a sales price of 100 shows as 80 in the currency
		// column, and 80 typed there gives the sales price 100 back with its gross profit.
		[Fact]
		public void SecondCurrencyPriceGivesBackTheSalesPrice()
		{
			mandant.Db.InsertValues("waehrung", new Parameter("WaehrungID", 702), new Parameter("aWaehrung", "Dollar"), new Parameter("aKuerzel", "USD"),
				new Parameter("fpKurs", 1.25m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			LagerEinrichtung.GetEinrichtung().ZweitWaehrungID = 702;
			try
			{
				WaWi.Artikel.Artikelstamm.Ertragswerte ausPreis = WaWi.Artikel.Artikelstamm.Ertragswerte.VonPreis(60m, 100m, 1m, 1m);
				Assert.Equal(80m, ausPreis.USD);
				WaWi.Artikel.Artikelstamm.Ertragswerte ausUsd = WaWi.Artikel.Artikelstamm.Ertragswerte.VonUSD(60m, ausPreis.USD, 1m, 1m);
				Assert.Equal(100m, ausUsd.VK);
				Assert.Equal(40m, ausUsd.Rohertrag);
			}
			finally
			{
				// the settings are read anew from the client (second currency none) by the next test
				typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				mandant.Db.nonquery("DELETE FROM waehrung WHERE WaehrungID=702");
			}
		}
	}
}
