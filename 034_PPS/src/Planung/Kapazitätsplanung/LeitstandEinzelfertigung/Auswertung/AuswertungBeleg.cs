/*
 * Builds the list of document positions that one order's target quantity is assigned to, each with
 * quantity, unit, unit price and delivery date, keyed by position id. One Erzeuge variant starts
 * from the assignments already held by an LEFzuordnung; the other reads them from the database and
 * derives net unit prices itself. Both then compare the found quantities with the target quantity
 * SollmengePlusMehrarbeit. A shortfall becomes a stock entry under key 0, priced at the article's
 * EKP, and an excess scales every quantity down in proportion.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
    public class AuswertungBeleg
    {
        public string BelegName;
        public string PosNummer;
        public string KundeNummer, KundeBezeichnung;
        public decimal Menge;
        public string Einheit;
        public decimal Einzelpreis;
        public int BelegPosID;
        public AuswertungFA AuswertungFA;
        /// <summary>
        /// Computed on each read, so it follows Menge after Erzeuge has scaled the quantities.
        /// </summary>
        public decimal Gesamtpreis { get { return Einzelpreis * Menge; } }
        /// <summary>
        /// MinValue stands for no delivery date; the stock entry always carries it.
        /// </summary>
        public DateTime Lieferdatum = DateTime.MinValue;
        /// <summary>
        /// Der Key: Positionsid bzw 0 für Lager
        /// </summary>
        public static SortedList<int, AuswertungBeleg> Erzeuge(LEFzuordnung lefz, AuswertungFA auswertungFA)
        {
            SortedList<int, AuswertungBeleg> sl = new SortedList<int, AuswertungBeleg>();
            AuswertungBeleg bl;



            decimal belegmengeGefunden = 0;
            decimal zuomenge = 0;
            decimal sollmenge = 0;

            // A conversion factor of 0 returns an empty list, because the target quantity is
            // divided by this factor.
            if (auswertungFA.lwa.FaktorVKzuPPS == 0) return sl;

            // This is the target quantity in sales units; for example, 100 PPS units with
            // FaktorVKzuPPS 10 give 10.
            sollmenge = auswertungFA.lwfa.SollmengePlusMehrarbeit.Wert / auswertungFA.lwa.FaktorVKzuPPS;
            foreach (LEFbelegZuordnung z in lefz.BelegZuordnungen)
            {
                // Only the first assignment per BelegPosID is kept and counted in
                // belegmengeGefunden; later duplicates add neither an entry nor a quantity.
                if (!sl.TryGetValue(z.BelegPosID, out bl))
                {
                    bl = new AuswertungBeleg();
                    bl.BelegPosID = z.BelegPosID;
                    bl.BelegName = z.BelegName;
                    bl.PosNummer = z.BelegPositionsNummer;
                    bl.KundeNummer = z.KundenNr;
                    bl.KundeBezeichnung = z.Kunde;
                    bl.Menge = z.MengeVKE;
                    bl.Einheit = auswertungFA.lwa.Einheit;
                    bl.Einzelpreis = z.PreisProVKE;
                    bl.Lieferdatum = z.LieferTermin;
                    sl.Add(z.BelegPosID, bl);
                    belegmengeGefunden += z.MengeVKE;
                }
            }
            // Without a positive target quantity, the entries are returned as found, with no stock
            // entry and no scaling.
            if (sollmenge > 0)
            {
                if (sollmenge > belegmengeGefunden)
                {
                    // For example, a target of 10 with 6 found gives a stock entry of 4. The entry
                    // is added only if key 0 is free, so an assignment with BelegPosID 0
                    // suppresses it.
                    if (!sl.TryGetValue(0, out bl))
                    {
                        bl = new AuswertungBeleg();
                        bl.BelegPosID = 0;
                        bl.BelegName = Sprachtools.Translate("Lager");
                        bl.PosNummer = "";
                        bl.KundeNummer = "";
                        bl.KundeBezeichnung = "";
                        bl.Menge = sollmenge - belegmengeGefunden;
                        bl.Einheit = auswertungFA.lwa.Einheit;
                        bl.Einzelpreis = auswertungFA.lwa.EKP;
                        bl.Lieferdatum = DateTime.MinValue;
                        sl.Add(0, bl);
                    }
                }
                else if (sollmenge < belegmengeGefunden)
                {
                    //Mehrmengen zuordnung gibt es nicht
                    //Analog MeldungszuoForm (FertigForm.cs)
                    zuomenge *= sollmenge / belegmengeGefunden; //Lagerentnahme bzw Zugangskorrektur
                    // Each quantity is multiplied by target over found, so the entries add up to
                    // the target; for example, a target of 10 with 20 found halves every entry.
                    foreach (AuswertungBeleg bbl in sl.Values)
                        bbl.Menge *= sollmenge / belegmengeGefunden;
                }
            }
            return sl;
        }
        /// <summary>
        /// Der Key: Positionsid bzw 0 für Lager
        /// </summary>
        /// <param name="lwa">Archivartikel</param>
        /// <param name="lwfa">Archivfertigungauftrag</param>
        public static SortedList<int, AuswertungBeleg> Erzeuge(LEFlightWeightArtikel lwa, LEFlightWeightFertigungsauftrag lwfa, AuswertungFA auswertungFA)
        {
            SortedList<int, AuswertungBeleg> sl = new SortedList<int, AuswertungBeleg>();
            AuswertungBeleg bl;
            decimal zuomenge = 0;
            decimal belegmengeGefunden = 0;
            // Here the factor comes from the lwa argument, while Einheit and EKP further down come
            // from auswertungFA.lwa.
            if (lwa.FaktorVKzuPPS == 0) return sl;
            decimal sollmenge = lwfa.SollmengePlusMehrarbeit.Wert / lwa.FaktorVKzuPPS;
            // Each row is one order assignment from feauftragbelegzuordnung for a position of this
            // article variant. It is joined with its document, its tax key and the supplier
            // article's purchase factor.
            string sql = "SELECT b.alieferantenbez,b.kundennummer,b.belegnummer,b.belegtyp,p.fpGesamtpreis,p.fpmenge,b.ebruttonetto,s.fpsteuersatz,b.fpkurs,e.fpfaktorekzuvk, e.bFaktorVkZuEk,p.bestellungartikelpositionenid,p.artikelid,fz.zuordnungid,fz.fpmenge AS zuomenge,p.dateLieferfrist,p.dateFaellig2,p.abelegpositionsnummer FROM feauftragbelegzuordnung fz JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=" + lwa.VariantenID + " AND fz.feauftragid=" + lwfa.ID + " JOIN einkaufbeleg b ON p.bestellungid=b.belegid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid LEFT JOIN einkauffaktor e ON e.ekfaktorid=l.ekfaktorid";
            List<LEFbelegZuordnung> lefzL = new List<LEFbelegZuordnung>();
            using (DataReaderEx der = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (der.Read())
                {
                    // wert becomes a net unit price in these steps: divide by kurs if non-zero,
                    // then by the purchase factor, then by 1 plus the tax rate when ebruttonetto
                    // is 0, then by the position quantity if positive. For example, 238 with kurs
                    // 1, factor 1, 19 % tax and quantity 4 gives 50.
                    decimal wert = der.GetDecimal("fpGesamtpreis");
                    decimal kurs = der.GetDecimal("fpkurs");
                    if (kurs != 0) wert /= kurs;

                    decimal faktuEgZuVK = 0;
                    faktuEgZuVK = der.GetNullsafeDecimal("fpfaktorekzuvk");
                    // A factor read as 0 is replaced by 1 so the division below stays defined.
                    // When bFaktorVkZuEk is set, the factor is inverted first; for example, 4
                    // becomes 0.25, which multiplies the price by 4.
                    if (faktuEgZuVK == 0)
                        faktuEgZuVK = 1;
                    bool empty = false;
                    if (!der.IsDBNull("bFaktorVkZuEk")) empty = der.GetBoolean("bFaktorVkZuEk");
                    if (empty)
                        faktuEgZuVK = 1 / faktuEgZuVK;
                    wert /= faktuEgZuVK;


                    if (der.GetInt16("ebruttonetto") == 0)
                    {
                        decimal steuersatz = (1 + 0.01m * der.GetNullsafeDecimal("fpsteuersatz"));
                        if (steuersatz != 0) wert /= steuersatz;
                    }
                    if (der.GetDecimal("fpMenge") > 0) wert /= der.GetDecimal("fpMenge");

                    // The assignment quantity is converted to sales units with the same factor as
                    // the target quantity.
                    zuomenge = der.GetDecimal("zuomenge") / lwa.FaktorVKzuPPS;
                    DateTime datum = der.GetDateTime("dateLieferfrist");
                    // Documents of type Bestellung take dateFaellig2 as their date, or MinValue
                    // when it is NULL; all other types keep dateLieferfrist.
                    if (der.GetInt32("belegtyp") == (int)WindowsControlLibrary.Belege.BelegTyp.Bestellung)
                        if (der.IsDBNull("dateFaellig2"))
                            datum = DateTime.MinValue;
                        else
                            datum = der.GetDateTime("dateFaellig2");
                    // The display name is the document type's short code followed by its number,
                    // and the supplier name fills the Kunde field.
                    LEFbelegZuordnung lefz = new LEFbelegZuordnung(der.GetInt32("zuordnungid"), der.GetInt32("bestellungartikelpositionenid"), der.GetString("abelegpositionsnummer"), WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen((WindowsControlLibrary.Belege.BelegTyp)der.GetInt32("belegtyp")) + der.GetInt64("belegnummer"), der.GetString("kundennummer"), der.GetString("alieferantenbez"), wert, zuomenge, der.GetInt32("artikelid"), datum);
                    lefzL.Add(lefz);
                }
            }
            // From here on the handling matches the first overload: the first entry per position
            // counts, then any shortfall or excess is settled against the target quantity.
            foreach (LEFbelegZuordnung z in lefzL)
            {
                if (!sl.TryGetValue(z.BelegPosID, out bl))
                {
                    bl = new AuswertungBeleg();
                    bl.BelegPosID = z.BelegPosID;
                    bl.BelegName = z.BelegName;
                    bl.PosNummer = z.BelegPositionsNummer;
                    bl.KundeNummer = z.KundenNr;
                    bl.KundeBezeichnung = z.Kunde;
                    bl.Menge = z.MengeVKE;
                    bl.Einheit = auswertungFA.lwa.Einheit;
                    bl.Einzelpreis = z.PreisProVKE;
                    bl.Lieferdatum = z.LieferTermin;
                    sl.Add(z.BelegPosID, bl);
                    belegmengeGefunden += z.MengeVKE;
                }
            }
            if (sollmenge > 0)
            {
                if (sollmenge > belegmengeGefunden)
                {
                    if (!sl.TryGetValue(0, out bl))
                    {
                        bl = new AuswertungBeleg();
                        bl.BelegPosID = 0;
                        bl.BelegName = "";
                        bl.PosNummer = "";
                        // Unlike the first overload, this one puts the translated stock label into
                        // KundeNummer and leaves BelegName empty.
                        bl.KundeNummer = Sprachtools.Translate("Lager");
                        bl.KundeBezeichnung = "";
                        bl.Menge = sollmenge - belegmengeGefunden;
                        bl.Einheit = auswertungFA.lwa.Einheit;
                        bl.Einzelpreis = auswertungFA.lwa.EKP;
                        bl.Lieferdatum = DateTime.MinValue;
                        sl.Add(0, bl);
                    }
                }
                else if (sollmenge < belegmengeGefunden)
                { 
                    //Mehrmengen zuordnung gibt es nicht
                    //Analog MeldungszuoForm (FertigForm.cs)
                    zuomenge *= sollmenge / belegmengeGefunden; //Lagerentnahme bzw Zugangskorrektur
                    foreach (AuswertungBeleg bbl in sl.Values)
                        bbl.Menge *= sollmenge / belegmengeGefunden;
                }
            }
            return sl;
        }
    }
}
