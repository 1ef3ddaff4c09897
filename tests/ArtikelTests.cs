using System;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kalkulation;
using WaWi.Artikel.GlobaleOptionen;
using WaWi.Artikel.Lieferantenkatalog;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the article tests, made from the shipped schema, with the test
	/// account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class ArtikelFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_artikeltest");

		public ArtikelFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Artikel-Test"), new Parameter("SprachID", 1),
				new Parameter("WaehrungID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	[CollectionDefinition("Artikel")]
	public class ArtikelCollection : ICollectionFixture<ArtikelFixture>
	{
	}

	[Collection("Artikel")]
	public class ArtikelTests
	{
		private readonly ArtikelFixture mandant;

		public ArtikelTests(ArtikelFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Artikel > Folgeverarbeitung > Packplan: the article's assignment to a packing plan is saved and read
		// back; its total is the fill quantity times every packing level of the plan, a packing aid (no label) counts not.
		[Fact]
		public void PackingPlanAssignmentIsSavedAndMultipliesThePackingLevels()
		{
			DB_Connection db = mandant.Db;
			int varianteID = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "A-100"), new Parameter("aBez", "Schraube"));
			int planID = db.InsertValues_ID("vdapackplan", new Parameter("nummer", 7), new Parameter("abez", "Karton auf Palette"));
			db.InsertValues("vdapackplanposition", new Parameter("vdapackplanid", planID), new Parameter("fpmenge", 10m), new Parameter("elabel1", "G"), new Parameter("position", 1));
			db.InsertValues("vdapackplanposition", new Parameter("vdapackplanid", planID), new Parameter("fpmenge", 4m), new Parameter("elabel1", "M"), new Parameter("position", 2));
			db.InsertValues("vdapackplanposition", new Parameter("vdapackplanid", planID), new Parameter("fpmenge", 3m), new Parameter("elabel1", ""), new Parameter("position", 3));
			db.InsertValues("vdapackplanzuordnung", new Parameter("VariantenID", varianteID), new Parameter("VdaPackplanID", planID), new Parameter("fpMenge", 1m));

			PackplanZuordnung ppz = PackplanZuordnung.Load(varianteID, planID);
			ppz.Menge = 2m;
			ppz.Save();

			PackplanZuordnung gelesen = PackplanZuordnung.Load(varianteID, planID);
			Assert.Equal(2m, gelesen.Menge);
			Assert.Equal("A-100", gelesen.ArtikelNummer);
			Assert.Equal(80m, gelesen.Gesamtmenge);
			Assert.Equal("7 - Karton auf Palette", gelesen.Beschreibung);
			Assert.Single(PackplanZuordnung.Load(gelesen.Packplan));
		}

		// Artikel > Folgeverarbeitung > Folgeartikel: thresholds with decimals are read back as saved.
		[Fact]
		public void FollowUpArticleKeepsItsDecimalThresholds()
		{
			DB_Connection db = mandant.Db;
			Artikel artikel = Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", "FA-1"), new Parameter("aBez", "Tisch")));
			Artikel folge = Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", "FA-2"), new Parameter("aBez", "Tischbein")));
			Folgeartikel fa = new Folgeartikel(artikel);
			fa.FolgeArtikel = folge;
			fa.Listenpreis = false;
			fa.UnterSchwellenwert = 2.5m;
			fa.OberSchwellenwert = 7.25m;
			fa.Save();

			Folgeartikel gelesen = Assert.IsType<Folgeartikel>(Assert.Single(FolgeverarbeitungsObjekt.GetFolgeverarbeitungsObjekte(artikel)));
			Assert.Equal(2.5m, gelesen.UnterSchwellenwert);
			Assert.Equal(7.25m, gelesen.OberSchwellenwert);
		}

		// Produktion > Kalkulation > Herstellkosten in den Artikel: the cost tiers of a variant, read and saved
		// back, stay with that variant.
		[Fact]
		public void ManufacturingCostTiersSavedBackStayWithTheirVariant()
		{
			DB_Connection db = mandant.Db;
			int varianteID = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "FK-1"), new Parameter("aBez", "Regal"));
			db.InsertValues("fertigungskosten", new Parameter("VariantenID", varianteID), new Parameter("fpMengeAb", 1m), new Parameter("fpKostenHerstellungSt", 12m));
			db.InsertValues("fertigungskosten", new Parameter("VariantenID", varianteID), new Parameter("fpMengeAb", 100m), new Parameter("fpKostenHerstellungSt", 9m));

			Fertigungskosten.Save(new System.Collections.Generic.List<Fertigungskosten>(Fertigungskosten.Load(varianteID)), varianteID, EnumSpeichertyp.AlteLöschen);

			Fertigungskosten[] gelesen = Fertigungskosten.Load(varianteID);
			Assert.Equal(2, gelesen.Length);
			Assert.Equal(9m, gelesen[1].KostenHerstellungStück);
		}

		// Lager > Mehrfachkalkulation / Kalkulationsschemen: a calculation scheme (its kind and the values of the six
		// price lists) is saved with its collection and found again by name in a freshly read one.
		[Fact]
		public void CalculationSchemeIsSavedAndFoundByName()
		{
			KalkulationsschemenCollection schemen = new KalkulationsschemenCollection();
			Kalkulationsschema schema = new Kalkulationsschema(schemen);
			schema.Bezeichnung = "Handel 30";
			schema.KalkulationsArt = KalkulationsArt.MargeAufEP;
			schema.Werte[0] = 30m;
			schema.Werte[5] = 12.5m;
			schemen.Save();

			Kalkulationsschema gelesen = new KalkulationsschemenCollection().GetByName("Handel 30");
			Assert.NotNull(gelesen);
			Assert.True(gelesen.ExistiertInDB());
			Assert.Equal(KalkulationsArt.MargeAufEP, gelesen.KalkulationsArt);
			Assert.Equal(30m, gelesen.Werte[0]);
			Assert.Equal(0m, gelesen.Werte[1]);
			Assert.Equal(12.5m, gelesen.Werte[5]);
		}

		// Unit conversion: a purchase factor (purchase quantity, factor between purchase and stock unit, its
		// direction, the unit) is stored once per parameter set; the reversed direction divides by the factor.
		[Fact]
		public void PurchaseFactorIsStoredOncePerParameterSetAndConvertsInItsDirection()
		{
			EinkaufsFaktor.Reset();
			EinkaufsFaktor faktor = EinkaufsFaktor.GetEinkaufsFaktor(10m, 12m, 32, true);
			Assert.Equal(1m / 12m, faktor.FaktorEkZuLagerZurBerechnung);
			Assert.Same(faktor, EinkaufsFaktor.GetEinkaufsFaktor(10m, 12.000000001m, 32, true));
			Assert.Throws<ArgumentException>(() => EinkaufsFaktor.GetEinkaufsFaktor(0m, 12m, 32, true));

			EinkaufsFaktor.Reset();
			EinkaufsFaktor gelesen = EinkaufsFaktor.GetEinkaufsFaktor(faktor.ID);
			Assert.Equal(10m, gelesen.EKMenge);
			Assert.Equal(12m, gelesen.FaktorEkZuLagerZurAnzeige);
			Assert.True(gelesen.bFaktorLagerZuEk);
			Assert.Equal(32, gelesen.EkEinheitID);
			Assert.Equal(faktor.ID, EinkaufsFaktor.GetEinkaufsFaktor(10m, 12m, 32, true).ID);
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM einkauffaktor WHERE fpEKMenge=10")));
			Assert.Equal(12m, EinkaufsFaktor.GetEinkaufsFaktor(10m, 12m, 32, false).FaktorEkZuLagerZurBerechnung);
			EinkaufsFaktor.Reset();
		}

		// Lager > Lieferantenkatalog: a supplier catalogue article with order number, purchase price and price
		// unit is saved and read back.
		[Fact]
		public void SupplierCatalogueArticleIsSavedAndReadBack()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 70001), new Parameter("eTyp", 2), new Parameter("aFirm1", "Kabelwerk Süd"), new Parameter("DatevNr", 0));
			Lieferantenkatalog lk = new Lieferantenkatalog();
			lk.LieferantenID = lieferant;
			lk.Bestellnummer = "B-4711";
			lk.Bezeichnung1 = "Kabel NYM 3x1,5";
			lk.Einkaufspreis = 48.5m;
			lk.MengeProPreis = 100m;
			lk.Save();

			Lieferantenkatalog gelesen = new Lieferantenkatalog(lk.ID);
			Assert.Equal("B-4711", gelesen.Bestellnummer);
			Assert.Equal("Kabel NYM 3x1,5", gelesen.Bezeichnung1);
			Assert.Equal(48.5m, gelesen.Einkaufspreis);
			Assert.Equal(100m, gelesen.MengeProPreis);
			Assert.Equal(lieferant, gelesen.LieferantenID);
		}

		// Lager > Lieferantenkatalog: a picture given to a new catalogue article (as a copy does) is stored with its
		// first save.
		[Fact]
		public void NewCatalogueArticleKeepsItsPictureOnFirstSave()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 70011), new Parameter("eTyp", 2), new Parameter("aFirm1", "Bildlieferant"), new Parameter("DatevNr", 0));
			Lieferantenkatalog lk = new Lieferantenkatalog();
			lk.LieferantenID = lieferant;
			lk.Bestellnummer = "B-4712";
			lk.ImageData = new byte[] { 1, 2, 3 };
			lk.Save();

			Assert.Equal(new byte[] { 1, 2, 3 }, new Lieferantenkatalog(lk.ID).ImageData);
		}

		// Lager > Lieferantenkatalog: a catalogue article without master article loses its fixed prices when it is
		// saved again.
		[Fact]
		public void CatalogueArticleWithoutMasterArticleDropsFixedPricesOnSave()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 70012), new Parameter("eTyp", 2), new Parameter("aFirm1", "Festpreislieferant"), new Parameter("DatevNr", 0));
			Lieferantenkatalog lk = new Lieferantenkatalog();
			lk.LieferantenID = lieferant;
			lk.Bestellnummer = "B-4713";
			lk.Save();
			mandant.Db.InsertValues("rabatte", new Parameter("LieferantenartikelID", lk.ID), new Parameter("eRabattTyp", WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge.ID),
				new Parameter("fpPL1", 9.5m), new Parameter("fpAbMenge", 10m));

			Lieferantenkatalog gelesen = new Lieferantenkatalog(lk.ID);
			gelesen.QueryEditmode();
			gelesen.Bezeichnung1 = "ohne Stammartikel";
			gelesen.Save();

			Assert.Equal("0", mandant.Db.gettext("SELECT COUNT(*) FROM rabatte WHERE LieferantenartikelID=" + lk.ID));
		}

		// Lieferantenkatalog import, user-defined layout: a gross price of 12.50 with a discount of 20 percent gives
		// the net price 10.00.
		[Fact]
		public void UserDefinedCatalogueImportTakesThePercentDiscountOnce()
		{
			string datei = System.IO.Path.GetTempFileName();
			try
			{
				System.IO.File.WriteAllText(datei, "A-100;1250;20\r\n");
				BenutzerdefinierteNorm norm = new BenutzerdefinierteNorm();
				norm.getKürzelList();
				norm.SatztypenVerwenden = false;
				norm.Trennzeichen = ';';
				norm.setAllListen(new[] { false }, new[] { "&A;&B;&R" }, false, false);
				Assert.True(norm.FileName(datei));

				Assert.True(norm.Index(0));
				Assert.Equal(12.50m, norm.Daten.Preis_Brutto);
				Assert.Equal(10.00m, norm.Daten.Preis_Netto);
			}
			finally
			{
				System.IO.File.Delete(datei);
			}
		}

		// Lager > Artikeloptionen: the values of an article option draw running numbers within the option; a
		// saved value keeps its number, name and price when it is read again.
		[Fact]
		public void OptionValuesNumberThemselvesAndKeepTheirNumberWhenRead()
		{
			GlobaleOption farbe = new GlobaleOption(mandant.User);
			farbe.Bezeichnung = "Farbe";
			farbe.Save();
			Assert.Empty(farbe.OptionsWerte);

			GlobalerWert rot = new GlobalerWert(mandant.User, farbe);
			rot.Bezeichnung = "Rot";
			rot.Preisliste[0] = 2.5m;
			rot.Save();
			GlobalerWert blau = new GlobalerWert(mandant.User, farbe);
			blau.Bezeichnung = "Blau";
			blau.Save();
			Assert.NotEqual(rot.Nummer.Nummer, blau.Nummer.Nummer);

			GlobalerWert gelesen = new GlobalerWert(mandant.User, farbe, rot.ID);
			Assert.Equal(rot.Nummer.Nummer, gelesen.Nummer.Nummer);
			Assert.Equal("Rot", gelesen.Bezeichnung);
			Assert.Equal(2.5m, gelesen.Preisliste[0]);
		}

		// Umsatzanalyse: a row of the analysis query, which names the columns artikelnummer and bezeichnung, gives the
		// article's number and name.
		[Fact]
		public void SalesAnalysisRowGivesNumberAndName()
		{
			DB_Connection db = mandant.Db;
			db.InsertValues("varianten", new Parameter("aArtikelNummer", "UA-1"), new Parameter("aBez", "Mutter"));
			ZephirDataTable zeile = new ZephirDataTable(db, "SELECT v.AArtikelNummer as artikelnummer,v.aBez as bezeichnung,30 as Summe,v.BasisartikelID FROM varianten v WHERE v.aArtikelNummer='UA-1'");
			WaWi.Artikel.Auswertung.Umsatzanalyse.AnalysePosition pos = new WaWi.Artikel.Auswertung.Umsatzanalyse.AnalysePosition(zeile.CurrentDataRow);
			Assert.Equal("UA-1", pos.Nummer);
			Assert.Equal("Mutter", pos.Bezeichnung);
		}

		// Arbeitsgang > Beistellungen: an item stored without storage places (ID 0) is loaded and saved again.
		[Fact]
		public void SuppliedItemWithoutStoragePlacesIsSavedAgain()
		{
			DB_Connection db = mandant.Db;
			int v = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", "BS-1"));
			db.InsertValues("fremdleistungsbeistellungen", new Parameter("arbeitsgangID", 9101), new Parameter("variantenID", v), new Parameter("menge", 2m));
			BeistellartikelObjekt b = BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(9101)[0];
			b.Menge = 3m;
			b.Save(9101, false);
			Assert.Equal(3m, Convert.ToDecimal(db.getScalar("SELECT menge FROM fremdleistungsbeistellungen WHERE arbeitsgangID=9101")));
		}
	}
}
