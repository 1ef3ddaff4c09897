using System;
using System.Reflection;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Artikelstamm;
using Xunit;

namespace Tests
{
	[Collection("Artikel")]
	public class ArtikelAlternativeUndAbrufmengenTests
	{
		private readonly ArtikelFixture mandant;

		public ArtikelAlternativeUndAbrufmengenTests(ArtikelFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Artikel > Folgeverarbeitung > Alternativartikel: an alternative article read back and saved again keeps
		// its alternative article.
		[Fact]
		public void AlternativeArticleSavedAgainKeepsItsAlternative()
		{
			DB_Connection db = mandant.Db;
			Artikel artikel = Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", "AA-1"), new Parameter("aBez", "Stuhl")));
			Artikel alternative = Artikel.Load(db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", "AA-2"), new Parameter("aBez", "Hocker")));
			Alternativartikel aa = new Alternativartikel(artikel);
			aa.FolgeArtikel = alternative;
			aa.Save();

			Alternativartikel gelesen = Assert.IsType<Alternativartikel>(Assert.Single(FolgeverarbeitungsObjekt.GetFolgeverarbeitungsObjekte(artikel)));
			gelesen.Menge = 2m;
			gelesen.Save();

			Alternativartikel wieder = Assert.IsType<Alternativartikel>(Assert.Single(FolgeverarbeitungsObjekt.GetFolgeverarbeitungsObjekte(artikel)));
			Assert.Equal(2m, wieder.Menge);
			Assert.Equal(alternative.ID, wieder.FolgeArtikel.ID);
		}

		// Artikel > Produktionsartikel delegieren: call-off quantities with decimals are shown as planned.
		[Fact]
		public void ProductionArticleStockInfoKeepsDecimalCallOffQuantities()
		{
			DB_Connection db = mandant.Db;
			int varianteID = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "PL-1"), new Parameter("aBez", "Platte"));
			int bestellung = db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)EinkaufBelegTyp.Abrufbestellung));
			int reservierung = db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)EinkaufBelegTyp.Abrufreservierung));
			db.InsertValues("lagerplanung", new Parameter("VariantenID", varianteID), new Parameter("WaWiBelegID", bestellung), new Parameter("fpMenge", 2.5m));
			db.InsertValues("lagerplanung", new Parameter("VariantenID", varianteID), new Parameter("WaWiBelegID", reservierung), new Parameter("fpMenge", 1.25m));

			ProduktionsartikelLagerInfo info = (ProduktionsartikelLagerInfo)typeof(ProduktionsartikelLagerInfo)
				.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null).Invoke(new object[] { varianteID });
			Assert.Equal(2.5m, info.VerfügtAbruf);
			Assert.Equal(1.25m, info.BestelltAbruf);
		}
	}
}
