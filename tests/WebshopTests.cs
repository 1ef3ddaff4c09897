using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using Webshop.Shopware;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Lager > Export für Webshop (038_Webshop, Webshop.Shopware): the shop's records written through
	/// SqlGenerator into a shop database of its own made from stubs/Shopware/shopware.sql, beside a client
	/// database made from schema.sql (logged in as the test account).
	/// </summary>
	public class WebshopTests : IDisposable
	{
		private readonly Datenbank mandant = new Datenbank("zephir_shopwawi");
		private readonly string shopName = "zephir_shop_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly DB_Connection shop;
		private readonly User user;

		public WebshopTests()
		{
			using (DB_Connection root = new DB_Connection("", Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort))
				root.nonquery("CREATE DATABASE " + shopName + " CHARACTER SET utf8mb4");
			shop = new DB_Connection(shopName, Datenbank.Server, Datenbank.Port, Datenbank.Benutzer, Datenbank.Passwort);
			foreach (string sql in Datenbank.Anweisungen(StreamDbFixture.Quelle("stubs/Shopware/shopware.sql")))
				shop.nonquery(sql);
			mandant.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			mandant.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			mandant.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			user = new User(mandant.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			ExportGenerator.Modus = swModus.alle;
		}

		public void Dispose()
		{
			ExportGenerator.Modus = swModus.alle;
			user.Datenbankverbindung.Close();
			shop.nonquery("DROP DATABASE " + shopName);
			shop.Dispose();
			mandant.Dispose();
		}

		// The full export: a new price row is inserted with its own id, a loaded one is updated in place, a
		// copy for another price group is a row of its own.
		[Fact]
		public void PriceRowsAreInsertedUpdatedAndCopiedForAnotherGroup()
		{
			SqlGenerator gen = new SqlGenerator(shop);
			s_articles_prices neu = new s_articles_prices(null) { articleID = 5, articledetailsID = 7, price = 19.99 };
			neu.Save(gen);

			s_articles_prices geladen = s_articles_prices.LoadAll(shop, 5).Values.Single();
			Assert.Equal(neu.ID, geladen.ID);
			Assert.Equal(19.99, geladen.price);
			Assert.Equal("EK", geladen.pricegroup);
			Assert.Equal(1, geladen.from);
			Assert.Equal("beliebig", geladen.to);
			Assert.Equal(swStatus.Loaded, geladen.Status);

			geladen.price = 17.5;
			geladen.Save(gen);
			geladen.Clone("H").Save(gen);
			SortedDictionary<int, s_articles_prices> preise = s_articles_prices.LoadAll(shop, 5);
			Assert.Equal(2, preise.Count);
			Assert.Equal(17.5, preise[neu.ID].price);
			Assert.Equal("H", preise.Values.Last().pricegroup);
			Assert.Equal(7, preise.Values.Last().articledetailsID);
		}

		// The stock export writes only stock and minimum stock of a detail row; the media export writes no
		// prices.
		[Fact]
		public void ExportModeLimitsWhatIsWritten()
		{
			SqlGenerator gen = new SqlGenerator(shop);
			s_articles_details detail = new s_articles_details(shop, 5) { ordernumber = "A-1", instock = 3, stockmin = 1 };
			detail.Save(gen);

			ExportGenerator.Modus = swModus.Lagerbestand;
			s_articles_details bestand = new s_articles_details(shop, 5);
			Assert.Equal(detail.ID, bestand.ID);
			bestand.ordernumber = "X-9";
			bestand.instock = 8;
			bestand.Save(gen);
			Assert.Equal("A-1", shop.gettext("SELECT ordernumber FROM s_articles_details WHERE id=@id", new Parameter("id", detail.ID)));
			Assert.Equal(8M, Convert.ToDecimal(shop.getScalar("SELECT instock FROM s_articles_details WHERE id=@id", new Parameter("id", detail.ID))));

			ExportGenerator.Modus = swModus.Medium;
			s_articles_prices preis = new s_articles_prices(null) { articleID = 5, price = 2 };
			preis.Save(gen);
			Assert.Equal(swStatus.Saved, preis.Status);
			Assert.Empty(s_articles_prices.LoadAll(shop, 5));
		}

		// The articles of the client that belong to the shop are matched to the shop's articles by order
		// number: matched ones map variant to shop article, the rest are new (client) or old (shop only).
		[Fact]
		public void ArticleMappingMatchesByOrderNumber()
		{
			mandant.Conn.InsertValues("basisartikel", new Parameter("BasisArtikelID", 1), new Parameter("bWebshop", 1));
			mandant.Conn.InsertValues("basisartikel", new Parameter("BasisArtikelID", 2), new Parameter("bWebshop", 0));
			mandant.Conn.InsertValues("varianten", new Parameter("VariantenID", 11), new Parameter("BasisArtikelID", 1), new Parameter("aArtikelNummer", "A-1"));
			mandant.Conn.InsertValues("varianten", new Parameter("VariantenID", 12), new Parameter("BasisArtikelID", 1), new Parameter("aArtikelNummer", "A-2"));
			mandant.Conn.InsertValues("varianten", new Parameter("VariantenID", 21), new Parameter("BasisArtikelID", 2), new Parameter("aArtikelNummer", "B-1"));
			shop.InsertValues("s_articles_details", new Parameter("articleID", 100), new Parameter("ordernumber", "A-1"));
			shop.InsertValues("s_articles_details", new Parameter("articleID", 200), new Parameter("ordernumber", "Z-9"));

			ArtikelMapping mapping = new ArtikelMapping(shop);
			mapping.Generate();

			FieldInfo[] felder = typeof(ArtikelMapping).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
			Func<string, object> feld = n => felder.Single(f => f.Name == n).GetValue(mapping);
			Assert.Equal(new Dictionary<int, int> { { 11, 100 } }, (Dictionary<int, int>)feld("dictMapping"));
			Assert.Equal(new List<int> { 12 }, (List<int>)feld("newArts"));
			Assert.Equal(new List<int> { 200 }, (List<int>)feld("oldArts"));
		}

		// Loading an article from the shop keeps its long description apart from the short one.
		[Fact]
		public void LoadedArticleKeepsLongDescription()
		{
			shop.InsertValues("s_articles", new Parameter("id", 7), new Parameter("description", "Kurz"), new Parameter("description_long", "<p>Lang</p>"));

			s_articles artikel = new s_articles(shop, 7);

			Assert.Equal("Kurz", artikel.description);
			Assert.Equal("<p>Lang</p>", artikel.description_long);
		}
	}
}
