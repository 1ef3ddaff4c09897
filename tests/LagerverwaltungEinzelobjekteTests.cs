using System;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Cases for the mends in the stock classes, on the client database of the
	/// Lagerverwaltung tests; each case uses article numbers of its own.
	/// </summary>
	[Collection("Lagerverwaltung")]
	public class LagerverwaltungEinzelobjekteTests
	{
		private readonly LagerverwaltungFixture mandant;

		public LagerverwaltungEinzelobjekteTests(LagerverwaltungFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private void ArtikelAnlegen(int Nr)
		{
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", Nr), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", ekFaktor));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", Nr), new Parameter("BasisArtikelID", Nr), new Parameter("aArtikelNummer", "A-" + Nr));
		}

		private int Objekt(int VariantenID, decimal Menge, string Serie, string Charge)
		{
			return mandant.Db.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID", VariantenID), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz),
				new Parameter("fpMenge", Menge), new Parameter("aSeriennummer", Serie), new Parameter("aChargennummer", Charge));
		}

		// Negative objects of a place are merged: only those without numbers; an object with a serial number keeps its own row.
		[Fact]
		public void MergingNegativeObjectsKeepsObjectsWithNumbers()
		{
			ArtikelAnlegen(8603);
			Objekt(8603, -2m, "", "");
			Objekt(8603, -3m, "", "");
			int seriell = Objekt(8603, -1m, "SN-8603", "");

			LagerEinzelobjekt.Negativmengen_Collector(8603);

			Assert.Equal(-1m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpMenge FROM lagereinzelobjekte WHERE LagerObjektID=" + seriell + " AND aSeriennummer='SN-8603'")));
			Assert.Equal(-5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE VariantenID=8603 AND aSeriennummer=''")));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagereinzelobjekte WHERE VariantenID=8603 AND aSeriennummer=''")));
		}

		// Charge objects are netted only within one article and place: the same charge number on two articles whose quantities
		// only add up to zero together deletes nothing.
		[Fact]
		public void ChargeNettingDoesNotDeleteTheSameChargeOfAnotherArticle()
		{
			ArtikelAnlegen(8601);
			ArtikelAnlegen(8602);
			Objekt(8601, 5m, "", "CH-8601");
			Objekt(8602, -5m, "", "CH-8601");

			LagerEinzelobjekt.MatcheUndLöschePositivNegativNummernobjektMengen();

			Assert.Equal(5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE VariantenID=8601")));
			Assert.Equal(-5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE VariantenID=8602")));
		}

		// Stock objects search with a movement date: a variant moved twice on that day is listed with its stock once,
		// not once per movement.
		[Fact]
		public void StockSearchByMovementDateCountsTheStockOnce()
		{
			ArtikelAnlegen(8604);
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 8604), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz), new Parameter("fpBestand", 4m));
			Objekt(8604, 4m, "", "");
			foreach (int stunde in new[] { 9, 15 })
				mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", 8604), new Parameter("LagerplatzID", LagerverwaltungFixture.Platz),
					new Parameter("fpMenge", 2m), new Parameter("dateBewegdatum", new DateTime(2026, 3, 10, stunde, 0, 0)));

			WaWi.Artikel.Serials.LagerObjektGenerator suche = new WaWi.Artikel.Serials.LagerObjektGenerator(WaWi.Artikel.Artikelstamm.Artikel.Load(8604), null, null,
				WaWi.Artikel.Serials.LagerObjekteDarstellung.LagerplätzeEinzeln, null, false, null, new ZephirDate(2026, 3, 10), null);

			Assert.Single(suche.SuchergebnisObjekte);
			Assert.Equal(4m, suche.SuchergebnisObjekte[0].Menge);
		}
	}
}
