using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.Bedarfsliste;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>A Bestellung made by Einkauf > Bedarfsliste > Bestellen and its Wareneingang, with the stock they book and plan.</summary>
	public class EinkaufLagerTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public EinkaufLagerTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// The Bestellung's line is an article line (type 10), so its Wareneingang books the 30 received into stock.
		[Fact]
		public void WareneingangDerBestellungAusDerBedarfslisteBuchtEin()
		{
			int v = Artikel("BB1-1", 70301);
			BelegBase bestellung = Bestellen(v);

			new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Wareneingang, false, false, bestellung.Belegcontroller, null);

			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagerbewegung WHERE VariantenID=" + v + " AND LagerPlatzID=1")));
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBestand FROM lagervariante WHERE VariantenID=" + v)));
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBestand FROM varianten WHERE VariantenID=" + v)));
			Assert.Equal((int)PositionsTyp.Artikel, Convert.ToInt32(mandant.Db.getScalar("SELECT ePositionsTyp FROM bestellungartikelpositionen WHERE BestellungID=" + bestellung.ID)));
		}

		// The open Bestellung counts as ordered (the Bedarfsliste no longer proposes it) until its Wareneingang.
		[Fact]
		public void OffeneBestellungIstBestelltBisZumWareneingang()
		{
			int v = Artikel("BB2-1", 70302);
			BelegBase bestellung = Bestellen(v);
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT SUM(fpMenge) FROM lagerplanung WHERE ePlanungstyp=1 AND VariantenID=" + v)));
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBestellt FROM lagervariante WHERE VariantenID=" + v)));
			Assert.Empty(Vorschläge(v));

			new Belegüberführung().Komplettüberführung(null, bestellung, BelegTyp.Wareneingang, false, false, bestellung.Belegcontroller, null);

			Assert.Equal(0m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBestellt FROM varianten WHERE VariantenID=" + v)));
		}

		/// <summary>A stock-kept article (in Stück) of a new default supplier with a minimum stock of 30 on place 1 and none in stock, in a store the Bedarfsliste reads.</summary>
		private int Artikel(string Nummer, int Lieferantennummer)
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT KontoVerbindlichkeiten FROM fibuparameter")) == 0)
			{
				// the receivables and payables accounts the transfer books the partners' lines on
				int forderungen = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"), new Parameter("SKRNummer", 3));
				int verbindlichkeiten = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("aBezeichnung", "Verbindlichkeiten"), new Parameter("SKRNummer", 3));
				mandant.Db.nonquery("UPDATE fibuparameter SET KontoForderungen=" + forderungen + ", KontoVerbindlichkeiten=" + verbindlichkeiten);
				mandant.Db.InsertValues("ppseinheit", new Parameter("EinheitID", 32), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
				mandant.Anmelden();
			}
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("Nummer", Lieferantennummer), new Parameter("aFirm1", "Holz " + Nummer), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Nummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m),
				new Parameter("bBestandfuehrung", true), new Parameter("DefaultLieferantID", lieferant), new Parameter("VkEinheitID", 32));
			int v = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Nummer), new Parameter("aBez", "Dachlatte"), new Parameter("fpLetzterEKP", 2m));
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", v), new Parameter("LagerplatzID", 1), new Parameter("fpMinbestand", 30m));
			return v;
		}

		/// <summary>What Einkauf > Bedarfsliste (Mindestbestand) proposes for the article.</summary>
		private static List<Einkaufsvorschlag> Vorschläge(int Artikel)
		{
			return new Bestellvorschläge().BestellvorschlägeLaden(ArtikelBedarfsAlgorithmus.MinBestand, false, false, true, true, true, false, false, false, false, false, null, -1, Artikel, false, 0, "", false)
				.Cast<Einkaufsvorschlag>().ToList();
		}

		/// <summary>The list's proposal of the article, selected > Bestellen (BedarfsFormular.BelegErzeugen hands it to the factory); the Bestellung made.</summary>
		private BelegBase Bestellen(int Artikel)
		{
			Einkaufsvorschlag vorschlag = Assert.Single(Vorschläge(Artikel));
			Assert.Equal(30m, vorschlag.MengeVK);
			EinkaufslisteBelegFactory.BelegErzeugen(null, new Dictionary<int, List<Einkaufsvorschlag>> { { vorschlag.Lieferant.ID, new List<Einkaufsvorschlag> { vorschlag } } }, BelegTyp.Bestellung, false);
			foreach (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form in System.Windows.Forms.Application.OpenForms.OfType<WaWi.Belege.Einkauf.EinkaufsBelegEditFormular>().ToArray())
				form.Dispose();
			return BelegController.BelegLaden(Convert.ToInt32(mandant.Db.getScalar("SELECT BelegID FROM einkaufbeleg WHERE GeschaeftspartnerID=" + vorschlag.Lieferant.ID)));
		}
	}
}
