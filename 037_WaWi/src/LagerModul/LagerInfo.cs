using System;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace LagerModul
{
    /// <summary>
    /// Klasse zum Zurückgeben von Lagerständen
    /// </summary>
    public class LagerInfo
    {
        /// <summary>
        /// Bestand (lagermäßiger, keine Reservierungen o.ä.)
        /// </summary>
        public decimal Bestand;
        /// <summary>
        /// Bestellt (Reserviert aus existierenden Bestellungen)
        /// </summary>
        public decimal Bestellt;
        /// <summary>
        /// Reserviert (für gerade in Bearbeitung befindlichen Verkaufsbeleg)
        /// </summary>
        public decimal Verfügt;
        /// <summary>
        /// Reserviert (gesamt aus Verkaufsbelegen+ FAs + Entnahmen)
        /// </summary>
        public decimal Reserviert;
        /// <summary>
        /// Rückgabe (für normale Belege als Rückgabe definierte Menge)
        /// </summary>
        public decimal Rückgabe;
        /// <summary>
        /// Rücknahme (für Bestellungsrückgaben)
        /// </summary>
        public decimal Rücknahme;
        /// <summary>
        /// Norm (für MAC-Artikel, als Vormerkung für zukünftige Aufträge)
        /// </summary>
        public decimal Norm;
        /// <summary>
        /// Min
        /// </summary>
        public decimal Min;
        /// <summary>
        /// Max
        /// </summary>
        public decimal Max;
        /// <summary>
        /// Optionales Zusatzfeld
        /// </summary>
        public object Tag;


        /// <summary>
        /// Returns stock in normal warehouses and customer-supplied stock for one variant. Both are
        /// reset to 0 first, so they stay 0 when no row is read. einheit keeps its incoming value
        /// in that case.
        /// </summary>
        public static void GetBestandUndKBS(int variantenID, bool ppsEinheit,
                                            ref decimal bestand, ref decimal kbs, ref string einheit)
        {
            bestand = 0;
            kbs = 0;
            // By default the unit is the base item's sales unit; with ppsEinheit the production
            // unit's matchcode is joined in instead.
            string einheitField = ",ba.avkeinheit AS eh";
            string einheitJoin = "";
            if (ppsEinheit)
            {
                einheitField = ",e.amatchcode AS eh";
                einheitJoin = " JOIN ppseinheit e ON ba.ppseinheitid=e.einheitid";
            }
            // Two aggregate subqueries, one per warehouse type, are cross-joined with the single
            // row of the variant's base item. The result is one row even when one of the sums is
            // empty.
            using (IDataReaderEx dr1 = User.Current.Datenbankverbindung.getResultReaderEx(
                                        "SELECT t1.bestand,t2.kbs,ba.fpFaktorVKzuPPS"
                                        + einheitField
                                        +" FROM (SELECT SUM(lv.fpBestand) AS bestand "
                                        +  "FROM lagervariante lv "
                                        +  "JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID "
                                        +  "AND lv.variantenid=" + variantenID
                                        +  " JOIN Lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                                        +  " AND lb.eTyp=" + LagerTyp.Normal.ID + ") AS t1,"
                                        +  "(SELECT SUM(lv.fpBestand) AS kbs "
                                        +  "FROM lagervariante lv "
                                        +  "JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID "
                                        +  "AND lv.variantenid=" + variantenID
                                        +  " JOIN Lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                                        +  " AND lb.eTyp=" + LagerTyp.Kundenbeistelllager.ID + ") AS t2,"
                                        +  "basisartikel ba JOIN varianten v ON v.basisartikelid=ba.basisartikelid"
                                        +  " AND v.variantenid=" + variantenID
                                        + einheitJoin 
                                        ))
            { 
                if(dr1.Read())
                {
                    // A SUM over no rows yields NULL, which is read as 0.
                    bestand=dr1.GetNullsafeDecimal("bestand");
                    kbs=dr1.GetNullsafeDecimal("kbs");
                    // Both amounts are scaled by the same factor. For example, bestand 4 with
                    // factor 2.5 gives 10.
                    if (ppsEinheit)
                    {//teilweise ist das faktor auf der PPSSeite... sonst von der pps in die vk zu wandlen
                        bestand *= dr1.GetNullsafeDecimal("fpFaktorVKzuPPS");
                        kbs *= dr1.GetNullsafeDecimal("fpFaktorVKzuPPS");
                    }
                    einheit = dr1.GetNullsafeString("eh");
                }
            }
        }
    }

    /// <summary>
    /// Klasse zum Zurückgeben von Lagerständen von MAC-Artikeln
    /// </summary>
    public class LagerInfoMAC : LagerInfo
    {
        /// <summary>
        /// Bestand hypothetisch (lagermäßiger Bestand sofern alle Normen entnommen würden, nicht in Wirklichkeit !)
        /// </summary>
        public decimal BestandHypothetisch;
    }
    /// <summary>
    /// Stock info tagged with item and warehouse so entries for several warehouses can be told
    /// apart.
    /// </summary>
    public class ExtendedLagerInfo : LagerInfo
    {
        public int ArtikelID;
        public int LagerID;
        public string LagerName;
    }

    public class BestellungenInfo
    {
        public int BelegID;
        public int BestellungPositionID;
        public int Belegnummer;
        public decimal WarenrestVKE;
        public DateTime DateLieferdatum;
        public DateTime DateBestätigt;

        /// <summary>
        /// The confirmed date takes precedence. DateTime.MinValue marks it as unset, and only then
        /// is the delivery date used.
        /// </summary>
        public DateTime DateLieferOderBestätigt
        {
            get
            {
                if ((DateTime.MinValue != DateBestätigt))
                {
                    return DateBestätigt;
                }
                return DateLieferdatum;
            }
        }


    }
}
