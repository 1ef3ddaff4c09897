/*
 * Splits the quantity of a production order across the document positions it is assigned to,
 * returning one AuswertungBeleg per position keyed by BelegPosID. One Erzeuge overload takes the
 * document links already held by a LEFzuordnung. The other reads them from the database for an
 * article variant and order and converts the stored prices to net unit prices first. Both then
 * compare the order quantity in sales units with the summed position quantities. A shortfall
 * becomes a stock row under key 0, priced at the article's EKP, and an excess scales every
 * position down proportionally. A stock-to-PPS factor of zero yields an empty list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class AuswertungBeleg
    {
        public string BelegName;
        public string PosNummer;
        public string KundeNummer;
        public string KundeBezeichnung;
        public decimal Menge;
        public string Einheit;
        public decimal Einzelpreis;
        /// <summary>
        /// Derived from Einzelpreis and Menge, so scaling Menge in Erzeuge also scales the total
        /// price.
        /// </summary>
        public decimal Gesamtpreis
        {
            get { return this.Einzelpreis * this.Menge; }
        }
        /// <summary>
        /// MinValue marks a row without a delivery date, as used for the stock row.
        /// </summary>
        public DateTime Lieferdatum = DateTime.MinValue;
        public int BelegPosID;
        public Planung.Kapazitätsplanung.LeitstandEinzelfertigung.AuswertungFA AuswertungFA;

        /// <summary>
        /// Groups the assignment's document links by position; a repeated BelegPosID keeps its
        /// first entry, and that position's quantity is counted only once.
        /// </summary>
        public static SortedList<int, AuswertungBeleg> Erzeuge(LEFzuordnung lefz, AuswertungFA auswertungFA)
        {
            SortedList<int, AuswertungBeleg> sl = new SortedList<int, AuswertungBeleg>();
            AuswertungBeleg ab;
            decimal mengeBelege = 0;
            decimal faMengeVKE = 0;

            // Guards the division below; without a factor no quantity can be converted, so nothing
            // is listed.
            if (auswertungFA.lwa.FaktorLagerZuPPS == 0)
            {
                return sl;
            }

            // Order quantity in sales units: target plus extra quantity divided by the
            // stock-to-PPS factor, e.g. 100 / 10 = 10.
            faMengeVKE = (auswertungFA.lwfa.SollmengePlusMehrarbeit.Wert / auswertungFA.lwa.FaktorLagerZuPPS);

            foreach (LEFbelegZuordnung bz in lefz.BelegZuordnungen)
            {
                if (!sl.TryGetValue(bz.BelegPosID, out ab))
                {
                    ab = new AuswertungBeleg();
                    ab.BelegPosID = bz.BelegPosID;
                    ab.BelegName = bz.BelegName;
                    ab.PosNummer = bz.BelegPositionsNummer;
                    ab.KundeNummer = bz.KundenNr;
                    ab.KundeBezeichnung = bz.Kunde;
                    ab.Menge = bz.MengeVKE;
                    ab.Einheit = auswertungFA.lwa.Einheit;
                    ab.Einzelpreis = bz.PreisProVKE;
                    ab.Lieferdatum = bz.LieferTermin;
                    sl.Add(bz.BelegPosID, ab);
                    mengeBelege += bz.MengeVKE;
                }
            }

            // Balances the positions against the order quantity; with an order quantity of zero or
            // below, the positions stay as read.
            if (faMengeVKE > 0)
            {
                // The order needs more than the positions cover, e.g. order 10 and positions 8
                // give a stock row of 2. If a position with ID 0 already exists, no stock row is
                // added.
                if (faMengeVKE > mengeBelege)
                {
                    if (!sl.TryGetValue(0, out ab))
                    {
                        ab = new AuswertungBeleg();
                        ab.BelegPosID = 0;
                        ab.BelegName = Sprachtools.Translate("Lager");
                        ab.PosNummer = "";
                        ab.KundeNummer = "";
                        ab.KundeBezeichnung = "";
                        ab.Menge = faMengeVKE - mengeBelege;
                        ab.Einheit = auswertungFA.lwa.Einheit;
                        ab.Einzelpreis = auswertungFA.lwa.EKP;
                        ab.Lieferdatum = DateTime.MinValue;
                        sl.Add(0, ab);
                    }
                }
                else if (faMengeVKE < mengeBelege)
                {
                    // The positions exceed the order, so every quantity is scaled by
                    // order/positions, e.g. 6 / 8 = 0.75, making the sum equal to the order
                    // quantity.
                    foreach (AuswertungBeleg bz in sl.Values)
                    {
                        bz.Menge = bz.Menge * (faMengeVKE / mengeBelege);
                    }
                }
            }

            return sl;
        }

        /// <summary>
        /// Gives the same result as the other overload, but loads the document links from
        /// feauftragbelegzuordnung for the given article variant and order and converts their
        /// prices here.
        /// </summary>
        public static SortedList<int, AuswertungBeleg> Erzeuge(LEFlightWeightArtikel lwa, LEFlightWeightFertigungsauftrag lwfa, AuswertungFA auswertungFA)
        {
            SortedList<int, AuswertungBeleg> sl = new SortedList<int, AuswertungBeleg>();
            AuswertungBeleg ab;
            decimal mengeBelege = 0;
            decimal faMengeVKE = 0;

            if (lwa.FaktorLagerZuPPS == 0)
            {
                return sl;
            }

            faMengeVKE = (lwfa.SollmengePlusMehrarbeit.Wert / lwa.FaktorLagerZuPPS);

            // Returns one row per assignment with the position's total price, quantity, currency
            // rate, tax rate, purchase factor and delivery dates.
            string strSql = "SELECT b.alieferantenbez,b.kundennummer,b.belegnummer,b.belegtyp,p.fpGesamtpreis,p.fpmenge,b.ebruttonetto," +
                            "s.fpsteuersatz,b.fpkurs,e.fpfaktorekzuvk, e.bFaktorVkZuEk,p.bestellungartikelpositionenid,p.artikelid,fz.zuordnungid,fz.fpmenge AS zuomenge,p.dateLieferfrist,p.dateFaellig2,p.abelegpositionsnummer " +
                            "FROM feauftragbelegzuordnung fz " +
                            "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=" + lwa.VariantenID.ToString() +
                            " AND fz.feauftragid=" + lwfa.ID.ToString() +
                            " JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                            "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                            "LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid " +
                            "LEFT JOIN einkauffaktor e ON e.ekfaktorid=l.ekfaktorid";

            List<LEFbelegZuordnung> blzl = new List<LEFbelegZuordnung>();
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSql))
            {
                while (reader.Read())
                {
                    // The net unit price is derived step by step as total / rate / purchase factor
                    // / tax / quantity, e.g. 238 with rate 1, factor 2, 19 % tax and quantity 4:
                    // 238 / 2 = 119, 119 / 1.19 = 100, 100 / 4 = 25.
                    decimal preisnetto = reader.GetDecimal("fpGesamtpreis");
                    decimal kurs = reader.GetDecimal("fpkurs");
                    if (kurs != 0)
                    {
                        preisnetto = preisnetto / kurs;
                    }
                    decimal faktorEkZuVk = 0;
                    faktorEkZuVk = reader.GetNullsafeDecimal("fpfaktorekzuvk");
                    // A zero factor counts as 1, which leaves the price unchanged.
                    if (faktorEkZuVk == 0)
                    {
                        faktorEkZuVk = 1;
                    }


                    bool bFaktorVkZuEk = false;
                    if (!reader.IsDBNull("bFaktorVkZuEk"))
                    {
                        bFaktorVkZuEk = reader.GetBoolean("bFaktorVkZuEk");
                    }
                    // When the factor is stored the other way round it is inverted, so the
                    // division multiplies, e.g. factor 2 becomes 0.5 and 238 becomes 476.
                    if (bFaktorVkZuEk)
                    {
                        faktorEkZuVk = 1 / faktorEkZuVk;
                    }

                    preisnetto = preisnetto / faktorEkZuVk;

                    if (reader.GetInt16("ebruttonetto") == 0)
                    {
                        decimal mwstsatz;
                        mwstsatz = 1 + 0.01m * reader.GetNullsafeDecimal("fpsteuersatz");
                        if (mwstsatz != 0)
                        {
                            preisnetto = preisnetto / mwstsatz;
                        }
                    }
                    // With a quantity of zero or below, the total price is kept as the unit price.
                    if (reader.GetDecimal("fpMenge") > 0)
                    {
                        preisnetto = preisnetto / reader.GetDecimal("fpMenge");
                    }

                    // Assigned quantity in sales units, using the same factor as the order
                    // quantity so both sides of the balance below match.
                    decimal zuoMenge = reader.GetDecimal("zuomenge") / lwa.FaktorLagerZuPPS;

                    // The delivery date is the position's Lieferfrist, except for invoices, which
                    // use dateFaellig2 or MinValue when that is null.
                    DateTime dateFaellig = reader.GetDateTime("dateLieferfrist");
                    if (reader.GetInt32("belegtyp") == (Int32)BelegTyp.Rechnung)
                    {
                        if (reader.IsDBNull("dateFaellig2"))
                        {
                            dateFaellig = DateTime.MinValue;
                        }
                        else
                        {
                            dateFaellig = reader.GetDateTime("dateFaellig2");
                        }
                    }

                    // The document name is the type abbreviation followed by the document number.
                    LEFbelegZuordnung bz = new LEFbelegZuordnung(reader.GetInt32("zuordnungid"),
                        reader.GetInt32("bestellungartikelpositionenid"),
                        reader.GetString("abelegpositionsnummer"),
                        BelegeToolkit.BelegTypKurzzeichen((BelegTyp)reader.GetInt32("belegtyp")) + reader.GetInt64("belegnummer").ToString(),
                        reader.GetString("kundennummer"),
                        reader.GetString("alieferantenbez"),
                        preisnetto,
                        zuoMenge,
                        reader.GetInt32("artikelid"),
                        dateFaellig);

                    blzl.Add(bz);
                }
            }

            // Uses the same grouping and first-entry rule as the other overload.
            foreach (LEFbelegZuordnung bz in blzl)
            {
                if (!sl.TryGetValue(bz.BelegPosID, out ab))
                {
                    ab = new AuswertungBeleg();
                    ab.BelegPosID = bz.BelegPosID;
                    ab.BelegName = bz.BelegName;
                    ab.PosNummer = bz.BelegPositionsNummer;
                    ab.KundeNummer = bz.KundenNr;
                    ab.KundeBezeichnung = bz.Kunde;
                    ab.Menge = bz.MengeVKE;
                    ab.Einheit = auswertungFA.lwa.Einheit;
                    ab.Einzelpreis = bz.PreisProVKE;
                    ab.Lieferdatum = bz.LieferTermin;
                    sl.Add(bz.BelegPosID, ab);
                    mengeBelege += bz.MengeVKE;
                }
            }

            if (faMengeVKE > 0)
            {
                if (faMengeVKE > mengeBelege)
                {
                    // In this overload the stock label goes into KundeNummer, and BelegName stays
                    // empty.
                    if (!sl.TryGetValue(0, out ab))
                    {
                        ab = new AuswertungBeleg();
                        ab.BelegPosID = 0;
                        ab.BelegName = "";
                        ab.PosNummer = "";
                        ab.KundeNummer = Sprachtools.Translate("Lager");
                        ab.KundeBezeichnung = "";
                        ab.Menge = faMengeVKE - mengeBelege;
                        ab.Einheit = auswertungFA.lwa.Einheit;
                        ab.Einzelpreis = auswertungFA.lwa.EKP;
                        ab.Lieferdatum = DateTime.MinValue;
                        sl.Add(0, ab);
                    }
                }
                else if (faMengeVKE < mengeBelege)
                {
                    // Scales every position by order/positions, as in the other overload.
                    foreach (AuswertungBeleg bz in sl.Values)
                    {
                        bz.Menge = bz.Menge * (faMengeVKE / mengeBelege);
                    }
                }
            }

            return sl;
        }
    }
}
