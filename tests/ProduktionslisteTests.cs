using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>Produktion > Produktionsliste: the list of articles to produce (ProduktionsListenForm), on a first client (its stock
	/// set-up: the list's proposals for an Auftrag read the standard store).</summary>
	public class ProduktionslisteTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private DB_Connection Db => mandant.User.Datenbankverbindung;

		public ProduktionslisteTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			if (Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM mandant")) == 0)
				Db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Produktion-Test"), new Parameter("SprachID", 1));
			if (Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM ppseinheit")) == 0)
				Db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			EinheitenTabelle.Neuladen();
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

		/// <summary>An open position of an order confirmation for a production article (variant), as the sales documents store it.</summary>
		private void AuftragsPosition(string nummer, int positionsTyp, decimal menge)
		{
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Pumpe " + nummer), new Parameter("eArtikelTyp", (int)ArtikelTyp.Produktionsartikel),
				new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("PPSEinheitID", 1), new Parameter("EKFaktorID", Db.InsertValues_ID("einkauffaktor",
				new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32))));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", "Pumpe " + nummer));
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Auftragsbestätigung), new Parameter("BelegNummer", 4711),
				new Parameter("GeschaeftspartnerID", 1), new Parameter("Kundennummer", "10001"), new Parameter("aLieferantenBez", "Kunde AG"), new Parameter("dateAusgang", DateTime.Today));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", variante), new Parameter("ePositionsTyp", positionsTyp),
				new Parameter("fpMenge", menge), new Parameter("fpAbgerufeneMenge", 1m), new Parameter("dateLieferfrist", DateTime.Today), new Parameter("aBelegPositionsNummer", "1"));
		}

		// Produktion > Produktionsliste: the open order positions of production articles (article and supplier article
		// positions, not text positions) are listed with their remaining quantity on the tab of orders (the date
		// filters start at today, so the document and delivery dates are today).
		[Fact]
		public void OffeneAuftragspositionenWerdenGelistet()
		{
			AuftragsPosition("PL-1", (int)PositionsTyp.Artikel, 5m);
			AuftragsPosition("PL-2", (int)PositionsTyp.Text, 3m);
			using (ProduktionsListenForm form = new ProduktionsListenForm())
			{
				form.Show();
				TabControl tabs = Feld<TabControl>(form, "tabControl");
				// choosing the tab of orders runs the search
				tabs.SelectedTab = Feld<TabPage>(form, "tabUnabhängig");
				ListView lv = Feld<ListView>(form, "lvErgebnisse");
				Assert.Equal(1, lv.Items.Count);
				ArtikelBestandsbedingung ab = (ArtikelBestandsbedingung)lv.Items[0].Tag;
				Assert.Equal(4m, ab.Restmenge.Wert);
				Assert.Equal(4711, ab.BelegNummer);
			}
		}

		// Produktion > Produktionsliste: a production proposal holding an open order quantity of 6 (as the list's finder adds
		// it) sums 6 among its reserved quantities (Menge read 0).
		[Fact]
		public void AuftragsmengeZähltInDerVerfügtenMenge()
		{
			ProduktionsvorschlagPPS vorschlag = new ProduktionsvorschlagPPS(false);
			vorschlag.Aufträge.Add(new ArtikelBestandsbedingung(0, 0, null, 0, new WertEinheit(6m, EinheitenTabelle.GetEinheitByID(1)),
				null, null, null, false, 0, 0, BelegTyp.Auftrag, 0));
			Assert.Equal(6m, vorschlag.VerfügtMenge);
		}
	}
}
