using System;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it: the names the first commit gives the sales and
	/// purchase documents carry the types the program makes (Verkauf > Verkaufsbelege > Überführen). Documents are made
	/// through the program's own classes, as tests/BelegLagerRestTests.cs makes them.
	/// </summary>
	public class VerkaufTypTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public VerkaufTypTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		/// <summary>A customer with a German address.</summary>
		private int Kunde(int Nummer, string Firma)
		{
			return Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", Db.InsertValues_ID("anschrift", new Parameter("aStrasse", "Kaiserstr. 5"), new Parameter("aPLZ", "76131"), new Parameter("aOrt", "Karlsruhe"), new Parameter("LandID", 1))),
				new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
		}

		/// <summary>An article in Stück, with or without stock keeping.</summary>
		private WaWi.Artikel.Artikelstamm.Artikel Artikel(string Nummer, bool Bestandsführung)
		{
			int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32));
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Nummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m), new Parameter("bBestandfuehrung", Bestandsführung));
			return WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Nummer), new Parameter("aBez", Nummer)));
		}

		/// <summary>A saved sales document of the customer with one line (5,00 each) per (article, quantity), as the form saves and plans them.</summary>
		private BelegBase Beleg(BelegTyp Typ, int Kunde, params (WaWi.Artikel.Artikelstamm.Artikel, decimal)[] Zeilen)
		{
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			foreach (var (artikel, menge) in Zeilen)
			{
				BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
				pos.Artikel = artikel;
				pos.Menge = menge;
				pos.EinzelPreis = 5m;
				beleg.Positionen.Add(pos);
				pos.Save();
				beleg.Save();
				// the stock planning the form books for a new line (BelegEditFormularBase.InsertBelegPosition)
				pos.Lagerplanung_buchen(true);
			}
			return beleg;
		}

		private static BelegBase Überführen(BelegBase Quelle, BelegTyp Ziel)
		{
			return new Belegüberführung().Komplettüberführung(null, Quelle, Ziel, false, false, Quelle.Belegcontroller, null);
		}

		// Verkauf > Verkaufsbelege, an Auftrag of 4 of a stock article (10 in Hauptlager) > Überführen > Lieferschein moves
		// the 4 to the goods-out store ("ABBRUCH: Ausgangs- und Ziellager ... sind gleich", the Lieferschein without the line),
		// and the Rechnung made from the Lieferschein books them out there: the stock leaves once (10 -> 6).
		[Fact]
		public void LieferscheinBringtDieWareInsWarenausgangslagerUndDieRechnungBuchtSieAus()
		{
			WaWi.Artikel.Artikelstamm.Artikel artikel = Artikel("BB3-1", true);
			LagerPlatz hauptlager = LagerManager.GetLagerPlatz(1), warenausgang = LagerManager.GetWarenausgangsLagerDefaultPlatz();
			Lagerverwaltung.Ein_lagern(artikel, hauptlager, null, PositionsTyp.Artikel, new EinkaufDaten(2m, 0),
				new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), 10m, null, Option.Normal, LEOTyp.Bestand);
			BelegBase auftrag = Beleg(BelegTyp.Auftrag, Kunde(10301, "Dachbau Klein"), (artikel, 4m));

			BelegBase lieferschein = Überführen(auftrag, BelegTyp.Lieferschein);
			Assert.NotNull(lieferschein);
			Assert.Equal(4m, Convert.ToDecimal(Db.getScalar("SELECT SUM(fpMenge) FROM einkaufartikelpositionen WHERE BelegID=" + lieferschein.ID)));
			Assert.Equal(new[] { 6m, 4m }, new[] { Lagerplanung.Bestand(artikel.ID, hauptlager), Lagerplanung.Bestand(artikel.ID, warenausgang) });

			Überführen(lieferschein, BelegTyp.Rechnung);
			Assert.Equal(new[] { 6m, 0m, 6m }, new[] { Lagerplanung.Bestand(artikel.ID, hauptlager), Lagerplanung.Bestand(artikel.ID, warenausgang), Lagerplanung.Bestand(artikel.ID, null) });
		}

		// Verkauf > Verkaufsbelege, an Angebot with a reserved line > Überführen > Auftrag: the reservation moves to the
		// order's line (the first commit's checks under Verkaufangebot/Verkaufbestellung never matched a document the program
		// makes, so the order's line was not reserved and the offer's stayed so).
		[Fact]
		public void AuftragÜbernimmtDieReservierungDesAngebots()
		{
			BelegBase angebot = Beleg(BelegTyp.Angebot, Kunde(10302, "Zimmerei Lang"), (Artikel("BB4-1", false), 3m));
			// the line's dialog, "Reservieren"
			BasisArtikelPosition zeile = (BasisArtikelPosition)angebot.ArtikelPositionen[0];
			zeile.PositionReservieren = true;
			zeile.Save();

			BelegBase auftrag = Überführen(angebot, BelegTyp.Auftrag);

			Func<BelegBase, bool> reserviert = beleg => Convert.ToBoolean(Db.getScalar("SELECT bPositionReservieren FROM bestellungartikelpositionen WHERE BestellungID=" + beleg.ID));
			Assert.False(reserviert(angebot));
			Assert.True(reserviert(auftrag));
		}

		// Verkauf > Verkaufsbelege, an Angebot without contact person of a customer whose contact person takes orders
		// (Aufträge ticked) > Überführen > Auftrag: the order names that contact person (AuftragKunde, which chooses him, was
		// no type the program makes).
		[Fact]
		public void AuftragNenntDenAnsprechpartnerFürAufträge()
		{
			int kunde = Kunde(10303, "Holzbau Ost");
			// Verkauf > Kunden, tab Ansprechpartner: a new contact person (the customer's names and address), Aufträge ticked
			WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansp = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(
				WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(kunde)) { Vorname = "Jan", Nachname = "Ost", Auftrag = true };
			ansp.Save();
			BelegBase angebot = Beleg(BelegTyp.Angebot, kunde, (Artikel("BB6-1", false), 1m));

			BelegBase auftrag = Überführen(angebot, BelegTyp.Auftrag);

			Assert.Equal(ansp.ID, Convert.ToInt32(Db.getScalar("SELECT AnspID FROM einkaufbeleg WHERE BelegID=" + auftrag.ID)));
		}
	}
}
