using System;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>On the first client: an Auftrag's lines are planned as Verfügt until a Lieferschein is made from it.</summary>
	public class AuftragPlanungTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public AuftragPlanungTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		// Verkauf > Verkaufsbelege, an Auftrag of 4 of a stock article (10 in Hauptlager): a Verfügt row of 4 and fpVerfuegt 4
		// (Rechnung_Hauptbeleg, the order in the planning switch, had a value no document has); its Lieferschein undoes them.
		[Fact]
		public void AuftragIstVerfügtBisZumLieferschein()
		{
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BE1-1"), new Parameter("fpVKMenge", 1m), new Parameter("bBestandfuehrung", true),
				new Parameter("EKFaktorID", Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32))));
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BE1-1"), new Parameter("aBez", "Dachlatte")));
			Lagerverwaltung.Ein_lagern(artikel, LagerManager.GetLagerPlatz(1), null, PositionsTyp.Artikel, new EinkaufDaten(2m, 0),
				new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), 10m, null, Option.Normal, LEOTyp.Bestand);
			int kunde = Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 11801), new Parameter("aFirm1", "Dachbau Klein"), new Parameter("ZBedID", 1), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));

			// the order form: the document, then its line saved and planned (BelegEditFormularBase.InsertBelegPosition)
			BelegBase auftrag = Belege.BelegErzeugen(BelegTyp.Auftrag);
			auftrag.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(kunde);
			auftrag.Bearbeiter = mandant.User;
			auftrag.Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(auftrag, PositionsTyp.Artikel) { Artikel = artikel, Menge = 4m, EinzelPreis = 5m };
			auftrag.Positionen.Add(pos);
			pos.Save();
			auftrag.Save();
			pos.Lagerplanung_buchen(true);

			Func<string, decimal> zahl = sql => Convert.ToDecimal(Db.getScalar(sql + artikel.ID));
			Assert.Equal(4m, zahl("SELECT SUM(fpMenge) FROM lagerplanung WHERE ePlanungstyp=2 AND VariantenID="));
			Assert.Equal(4m, zahl("SELECT fpVerfuegt FROM varianten WHERE VariantenID="));

			new Belegüberführung().Komplettüberführung(null, auftrag, BelegTyp.Lieferschein, false, false, auftrag.Belegcontroller, null);
			Assert.Equal(0m, zahl("SELECT fpVerfuegt FROM varianten WHERE VariantenID="));
		}
	}
}
