using System;
using BuchungModul;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Writing the booking row and its lines (Buchungsvorgang), which the pieces of Standardbuchung
	/// call and none declares; after the older BuchungModul copy, on the newer columns and lines.
	/// </summary>
	public partial class Standardbuchung
	{
		/// <summary>Zusammensetzen des Steuerkontenschlüssels und Einfügen in die Datenbanktabelle Buchung </summary>
		public void BuchungVerbuchen()
		{
			// Both sides must be set before anything is written.
			if (KontoSoll == null) throw new ApplicationException(Sprachtools.Translate("Konto Soll ist nicht definiert"));
			if (KontoHaben == null) throw new ApplicationException(Sprachtools.Translate("Konto Haben ist nicht definiert"));

			// Split bookings have their tax arrays filled already; here they would be overwritten
			// from Betrag.
			if (!aufteilen)
			{
				SteuernErmitteln(Betrag);
			}

			if (kstHaben != null) kostenstelle = kstHaben.Nummer.ToString();
			if (kstSoll != null) kostenstelle = kstSoll.Nummer.ToString();
			if (ktrHaben != null) kostenträger = ktrHaben.Nummer.ToString();
			if (ktrSoll != null) kostenträger = ktrSoll.Nummer.ToString();

			// The running number is counted per fiscal year (jahrID).
			nummer = int.Parse(new LaufendeNummer(dbConn, false, "Buchung b left join buchungsperiode bp on bp.periodeID=b.periodeID", "b.Nummer", "jahrID =" + AktPeriode.JahrID).Nummer);
			BuchungID = dbConn.InsertValues_ID("buchung",
				new Parameter("PeriodeID", AktPeriode.ID),
				new Parameter("SitzungID", SitzungID),
				new Parameter("Nummer", nummer),
				new Parameter("KontoSoll", KontoSoll.KontoNr),
				new Parameter("KontoSollID", DB_Connection.NullsafeInt(KontoSoll.ID)),
				new Parameter("KontoHaben", KontoHaben.KontoNr),
				new Parameter("KontoHabenID", DB_Connection.NullsafeInt(KontoHaben.ID)),
				new Parameter("fpBetrag", Betrag),
				new Parameter("SteuerschluesselID1", stSchl[0]),
				new Parameter("SteuerschluesselID2", stSchl[1]),
				new Parameter("SteuerschluesselID3", stSchl[2]),
				new Parameter("fpSteuersatz1", Steuersatz[0]),
				new Parameter("fpSteuersatz2", Steuersatz[1]),
				new Parameter("fpSteuersatz3", Steuersatz[2]),
				new Parameter("fpSteuerBetrag1", SteuerBetrag[0]),
				new Parameter("fpSteuerBetrag2", SteuerBetrag[1]),
				new Parameter("fpSteuerBetrag3", SteuerBetrag[2]),
				new Parameter("fpStSchlWert1", StSchlWert[0]),
				new Parameter("fpStSchlWert2", StSchlWert[1]),
				new Parameter("fpStSchlWert3", StSchlWert[2]),
				new Parameter("fpBetragQStGewinn", QStGewinnBetrag),
				new Parameter("fpBetragQStMwSt", QStMwStBetrag),
				new Parameter("fpBetragQStGwSt", QStGwStBetrag),
				new Parameter("dateAktDatum", BuchungDatum),
				new Parameter("dateBelegdatum", Belegdatum),
				new Parameter("aBuchungText", BuchungText),
				new Parameter("aFakturaNotizen", DB_Connection.NullsafeString(Fakturahinweis)),
				new Parameter("eHerkunft", Herkunft),
				new Parameter("UrBelegID", DB_Connection.NullsafeInt(UrBelegID)),
				new Parameter("EUBuchungID", DB_Connection.NullsafeInt(EUBuchungID)),
				new Parameter("OPBuchungID", DB_Connection.NullsafeInt(OPBuchungID)),
				new Parameter("ZahlungID", DB_Connection.NullsafeInt(ZahlungID)),
				new Parameter("KassenbelegID", DB_Connection.NullsafeInt(KassenbelegID)),
				new Parameter("SammelkontoEK", DB_Connection.NullsafeInt(sammelkontoEKID)),
				new Parameter("SammelkontoVK", DB_Connection.NullsafeInt(sammelkontoVKID)),
				new Parameter("aBelegnr1", Belegnummer1),
				new Parameter("aUrsprungsBelegnr1", UrsprungsBelegnummer1),
				new Parameter("aBelegnr2", Belegnummer2),
				new Parameter("eKontoArtSoll", KontoSoll.KontoArt),
				new Parameter("eKontoArtHaben", KontoHaben.KontoArt),
				new Parameter("eStapelKennzeichen", stapelKennzeichen),
				new Parameter("BearbeiterID", user.ID),
				new Parameter("bPeriodischVerbuchen", PeriodischVerbuchen),
				new Parameter("Kostenstelle", kostenstelle), new Parameter("Kostentraeger", kostenträger),
				new Parameter("DatevSteuerSchluessel", DatevSchl),
				new Parameter("fpSkonto", SkontoBetrag),
				new Parameter("bDatevAktiv", (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.alleBuchungen) ? DatevAktiv : false),
				new Parameter("bSollbesteuerung", fibuParameter.SollBesteuerung),
				new Parameter("fpKurs", Kurs),
				new Parameter("WaehrungID", Währung));
			isnew = false;
		}

		private int OrtIDBuchung
		{
			get { return ort == null ? 0 : ort.ID; }
		}

		/// <summary>
		/// Writes the lines of a simple booking. The caller provides the transaction and the header
		/// row.
		/// </summary>
		public void BuchungsvorgängeBuchen()
		{
			// Forderungenkonto becomes the payables account for supplier bookings and the
			// receivables account otherwise.
			IKontoInterface Forderungenkonto = (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
				? fibuParameter.Verbindlichkeitenkonto : fibuParameter.Forderungenkonto;
			decimal betrag = Betrag;
			int ortID = OrtIDBuchung;

			if (AktStSchl == null || AktStSchl.ID == 0)
			{
				// With cash discount a personal account, or a personal carry-forward account in a
				// carry-forward booking, takes the gross amount.
				if (SkontoEin && (KontoSoll.KontoArt != KontoArt.Sachkonto || (VortragBuchung && KontoSoll.Saldenvortragkonto && KontoSoll.ID != fibuParameter.SaldenvortragSKkonto.ID)))
					aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag + SkontoBetrag), KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText, ortID);
				else
					aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText, ortID);

				if (SkontoEin && (KontoHaben.KontoArt != KontoArt.Sachkonto || (VortragBuchung && KontoHaben.Saldenvortragkonto && KontoHaben.ID != fibuParameter.SaldenvortragSKkonto.ID)))
					aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag + SkontoBetrag), KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText, ortID);
				else
					aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText, ortID);

				if (SkontoEin)
				{
					betrag = Betrag + SkontoBetrag;
				}
				// The collective receivables or payables account mirrors each personal side with
				// the same amount.
				if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
				{
					aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText, ortID);
				}
				if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
				{
					aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText, ortID);
				}
			}
			else if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
			{
				// When Haben is the VAT-function account, Soll takes the gross amount while Haben
				// and the VAT account split it.
				if (KontoHaben.Funktion == KontoFunktion.Mehrwertst)
				{
					aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText, ortID);
					aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText, ortID);
					aktBuchVorgang = new Buchungsvorgang(this, AktStSchl.MwStKonto, KontoSoll, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "MwSt. " + BuchungText, ortID);
					if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, null, null, KontoSoll.Steuerschlüssel, BuchungText, ortID);
					}
				}
				else
				{
					// Otherwise the split is on the Soll side and Haben takes the gross amount.
					aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, null, null, AktStSchl, BuchungText, ortID);
					aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag - SteuerBetrag[0]), KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText, ortID);
					aktBuchVorgang = new Buchungsvorgang(this, AktStSchl.MwStKonto, KontoHaben, SteuerBetrag[0], KontoSeite.Soll, null, null, AktStSchl, "MwSt. " + BuchungText, ortID);
					if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, null, null, KontoHaben.Steuerschlüssel, BuchungText, ortID);
					}
				}
			}
			else if (KontoSoll.Funktion == KontoFunktion.Vorst)
			{
				aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, null, null, AktStSchl, BuchungText, ortID);
				aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag - SteuerBetrag[0]), KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText, ortID);
				aktBuchVorgang = new Buchungsvorgang(this, AktStSchl.VstKonto, KontoHaben, SteuerBetrag[0], KontoSeite.Soll, null, null, AktStSchl, "VorSt. " + BuchungText, ortID);
				if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
				{
					aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, null, null, KontoHaben.Steuerschlüssel, BuchungText, ortID);
				}
			}
			else
			{
				aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText, ortID);
				aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText, ortID);
				aktBuchVorgang = new Buchungsvorgang(this, AktStSchl.VstKonto, KontoSoll, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "VorSt. " + BuchungText, ortID);
				if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
				{
					aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, null, null, KontoSoll.Steuerschlüssel, BuchungText, ortID);
				}
			}
		}

		/// <summary>
		/// Lines for settling one open item: Betrag (the payment without the discount, which
		/// SkontoVerbuchen posts after it) on both sides and on the collective account. Every line
		/// takes the given running number and the next one is returned.
		/// </summary>
		public LaufendeNummer BuchungsvorgängeBuchen(OffenePosten aktOP, LaufendeNummer aktuelleNummer)
		{
			IKontoInterface Forderungenkonto = (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
				? fibuParameter.Verbindlichkeitenkonto : fibuParameter.Forderungenkonto;
			// The sides swap with the sign of the item's remainder, as in SkontoVerbuchen.
			bool richtung = (KontoSoll.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag > 0)
				|| (KontoHaben.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag < 0)
				|| (KontoHaben.KontoArt == KontoArt.Kunde && aktOP.Restbetrag < 0)
				|| (KontoSoll.KontoArt == KontoArt.Kunde && aktOP.Restbetrag > 0);
			KontoSeite sollSeite = richtung ? KontoSeite.Soll : KontoSeite.Haben;
			KontoSeite habenSeite = richtung ? KontoSeite.Haben : KontoSeite.Soll;

			aktuelleNummer = VorgangBuchen(aktOP, KontoSoll, KontoHaben, sollSeite, kstSoll, ktrSoll, AktStSchl, aktuelleNummer);
			aktuelleNummer = VorgangBuchen(aktOP, KontoHaben, KontoSoll, habenSeite, kstHaben, ktrHaben, AktStSchl, aktuelleNummer);
			if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
			{
				aktuelleNummer = VorgangBuchen(aktOP, Forderungenkonto, KontoHaben, sollSeite, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, aktuelleNummer);
			}
			if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
			{
				aktuelleNummer = VorgangBuchen(aktOP, Forderungenkonto, KontoSoll, habenSeite, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, aktuelleNummer);
			}
			return aktuelleNummer;
		}

		/// <summary>One line of an open item's settlement; returns the next free running number.</summary>
		private LaufendeNummer VorgangBuchen(OffenePosten aktOP, IKontoInterface konto, IKontoInterface gegenKonto, KontoSeite seite, FiBuModul.Kostenstelle.Kostenstelle kst, FiBuModul.Kostenstelle.Kostenstelle ktr, Steuerschlüssel stSchl, LaufendeNummer aktuelleNummer)
		{
			aktBuchVorgang = new Buchungsvorgang(this, konto, gegenKonto, Betrag, seite, kst, ktr, stSchl, BuchungText, aktuelleNummer, OrtIDBuchung);
			aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
			if (aktuelleNummer == null)
			{
				return null;
			}
			return new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
				" JOIN buchung b ON b.BuchungID=bv.BuchungID" +
				" JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
				"bv.Nummer", "JahrID=" + AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
		}
	}
}
