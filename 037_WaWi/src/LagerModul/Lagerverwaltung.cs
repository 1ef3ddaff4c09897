/*
 * Reads stock figures for article variants and books stock movements between storage places. The
 * GetLagerInfo overloads and Bestand sum lagervariante rows joined through place, area and
 * location, leaving out locked areas and locations. Some of them also leave out outbound,
 * customer-provided and supplier-provided area types. The booking methods (Ein_lagern,
 * Aus_Um_lagern, Auslagern_Inv and their wrappers) share one sequence: validate through
 * CheckEinlagernArguments or CheckAuslagernArguments, which load the LagerVariante; then, inside a
 * transaction, change LagerEinzelobjekt quantities, book a Lagerbewegung with the stock before the
 * change, and adjust the variant's stock. A negative quantity reverses the direction, so
 * Ein_lagern and Aus_Um_lagern call each other. Static flags such as
 * LagerbestandsWarnungIgnorieren, TrotzdemAusnahmeWerfen and LagersperreAktiv change how later
 * checks react, and LetzteWarnung and LetzterArtikel keep the outcome of the last withdrawal
 * check.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Serials;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Stückliste;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces.PPSLagerverwaltung;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner;
    /// <summary>
    /// Static class for managing the inventory.
    /// </summary>
    public sealed class Lagerverwaltung
    {
        /// <summary>
        /// Codes written to the static LetzteWarnung by CheckAuslagernArguments. Each check first
        /// resets it to KEINEMELDUNG. It becomes 1 (UNTERMINDESTBESTAND) when stock drops below the
        /// minimum or is capped while warnings are suppressed, UNTERNULLBESTAND when allowed
        /// negative stock is reached with the warning flag set, and KEINEENTNAHME when the capped
        /// quantity is zero.
        /// </summary>
        public const int KEINEMELDUNG = 0;
        public const int UNTERMINDESTBESTAND = 1;
        public const int UNTERNULLBESTAND = 2;
        public const int TEILWEISEENTNAHME = 3;
        public const int KEINEENTNAHME = 4;

        /// <summary>
        /// The private constructor blocks instances; every member is static, so state such as the
        /// warning flags is shared by all callers in the process.
        /// </summary>
        private Lagerverwaltung()
        {
        }

        #region Lagerstand

        #region Bestand 2010-10-04_PENDING

        /// <summary>
        /// Returns the Max, Min and Normal values of each inventory.
        /// </summary>
        /// <returns>A dictionary containing the values per VariantenID.</returns>
        public static Dictionary<int, LagerInfo> GetLagerInfo(string variantenIDstring)
        {
            // Keyed by VariantenID, which comes from the last selected column. A variant with no
            // matching lagervariante row gets no entry, so callers must handle a missing key
            // rather than zero values.
            Dictionary<int, LagerInfo> dic = new Dictionary<int, LagerInfo>();
            List<string> variantenIDs = new List<string>();
            // A null argument skips parsing, and the method returns the empty dictionary further
            // down.
            if (variantenIDstring != null)
            {
                // Only parts that parse as integers reach the IN list. For example, "12, x,7"
                // becomes the list 12,7 and "x" is dropped. The parsed value is formatted again,
                // so the SQL holds plain digits only.
                foreach (string teil in variantenIDstring.Split(','))
                {
                    int variantenID;
                    if (int.TryParse(teil.Trim(), out variantenID))
                        variantenIDs.Add(variantenID.ToString());
                }
            }
            // With no valid ID the query would get an empty IN (), so the method returns before
            // touching the database.
            if (variantenIDs.Count == 0)
                return dic;
            // Sums every lagervariante row of each variant over all places in unlocked areas of
            // unlocked locations, skipping outbound, customer-provided and supplier-provided area
            // types. GROUP BY yields one row per variant. Only fpReserviert is wrapped in IFNULL,
            // so a missing reservation counts as 0, while the other sums are read with GetDecimal
            // directly.
            string SQL =

                "SELECT SUM(lv.fpBestand),SUM(fpBestellt),SUM(fpVerfuegt),SUM(fpMinbestand),SUM(fpMaxbestand),SUM(fpNormbestand),SUM(IFNULL(lv.fpReserviert,0)),lv.VariantenID"
                    + " FROM lagervariante lv"
                    + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID"
                    + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                    + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
                    + " WHERE lv.VariantenID IN (" + string.Join(",", variantenIDs) + ")"
                    + " AND lb.bBereichsperre=0 AND lo.bLagerSperre=0"
                    + " AND lb.eTyp<>" + LagerTyp.Warenausgangslager.ID
                    + " AND lb.eTyp<>" + LagerTyp.Kundenbeistelllager.ID
                    + " AND lb.eTyp<>" + LagerTyp.Lieferantenbeistelllager.ID
            + " GROUP BY lv.VariantenID";

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                while (reader.Read())
                {
                    // Column 7 is lv.VariantenID, even though the local is named artikelid, so the
                    // dictionary key is the variant ID.
                    int artikelid = reader.GetInt32(7);
                    // GROUP BY already returns one row per variant, so the check only keeps the
                    // first row if a key shows up twice. Rückgabe and Rücknahme are not read by
                    // this query and stay 0.
                    if (!dic.ContainsKey(artikelid))
                    {
                        LagerInfo artikel = new LagerInfo();
                        artikel.Bestand = reader.GetDecimal(0);
                        artikel.Bestellt = reader.GetDecimal(1);
                        artikel.Verfügt = reader.GetDecimal(2);
                        artikel.Min = reader.GetDecimal(3);
                        artikel.Max = reader.GetDecimal(4);
                        artikel.Norm = reader.GetDecimal(5);
                        artikel.Reserviert = reader.GetDecimal(6);
                        dic.Add(artikelid, artikel);
                    }
                }
            }

            return dic;
        }

        #endregion

        #region GetLagerInfo

        /// <summary>
        /// Returns the Max, Min and Normal values of each inventory.
        /// </summary>
        /// <returns>A <see cref="LagerInfo"/> containing the Max, Min and Normal values.</returns>
        public static LagerInfo GetLagerInfo(Artikel artikel, Lager lager)
        {
            // Delegates to the (int, Lager) overload, so a null lager sums over all locations. The
            // LagerInfoMAC result is returned typed as its base class.
            return GetLagerInfo(artikel.ID, lager);
        }

        /// <summary>
        /// Unlike the summing overloads, this returns one entry per lagervariante row, which means
        /// per storage place. A variant stocked on three places produces three ExtendedLagerInfo
        /// objects.
        /// </summary>
        public static List<ExtendedLagerInfo> GetLagerInfo(int[] artikelIDs)
        {
            List<ExtendedLagerInfo> result = new List<ExtendedLagerInfo>();
            // A null or empty array returns an empty list without a query, which also avoids an
            // empty IN ().
            if(artikelIDs == null || artikelIDs.Length == 0)
                return result;
            // Builds the IN list by concatenation. For example, {5, 9, 12} becomes "5, 9, 12".
            string varianten = artikelIDs[0] + "";
            for (int i = 1; i < artikelIDs.Length; i++)
            {
                varianten += ", " + artikelIDs[i];
            }

            // There is no GROUP BY and no SUM, so each place's own figures, including its min, max
            // and norm values, are returned unaggregated. The lock and area-type filters match the
            // summing overloads.
            string sql = "SELECT lv.VariantenID,lo.aBez,lb.aBez AS aBereich,lo.LagerortID,lv.LagerplatzID,lv.fpBestand,lv.fpBestellt,lv.fpVerfuegt,lv.fpMinbestand,lv.fpMaxbestand,lv.fpNormbestand,lv.fpReserviert,lv.fpRetoureEK,lv.fpRetoureVK"
            + " FROM lagervariante lv"
            + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID"
            + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
            + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
            + " WHERE lv.VariantenID IN(" + varianten + ")"
            + " AND lb.eTyp<>" + LagerTyp.Warenausgangslager.ID
            + " AND lb.eTyp<>" + LagerTyp.Kundenbeistelllager.ID
            + " AND lb.eTyp<>" + LagerTyp.Lieferantenbeistelllager.ID
            + " AND lb.bBereichsperre=0 AND lo.bLagerSperre=0";
            // The reader is disposed by the using block even if a column read throws halfway
            // through the rows.
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    ExtendedLagerInfo info = new ExtendedLagerInfo();
                    info.Bestand = reader.GetDecimal("fpBestand");
                    info.Bestellt = reader.GetDecimal("fpBestellt");
                    info.Verfügt = reader.GetDecimal("fpVerfuegt");
                    info.Min = reader.GetDecimal("fpMinbestand");
                    info.Max = reader.GetDecimal("fpMaxbestand");
                    info.Norm = reader.GetDecimal("fpNormbestand");
                    // The reservation and the two return columns may be NULL and are read
                    // null-safe. The other stock columns are read with GetDecimal and must hold
                    // values.
                    info.Reserviert = reader.GetNullsafeDecimal("fpReserviert");
                    info.Rückgabe = reader.GetNullsafeDecimal("fpRetoureEK");
                    info.Rücknahme = reader.GetNullsafeDecimal("fpRetoureVK");
                    info.ArtikelID = reader.GetInt32("VariantenID");
                    info.LagerID = reader.GetInt32("LagerortID");
                    info.LagerPlatzID = reader.GetInt32("LagerplatzID");
                    // The display name joins the location name and the area name with " / ", so
                    // two places in the same area get the same LagerName.
                    info.LagerName = reader.GetString("aBez") + " / " + reader.GetString("aBereich");
                    result.Add(info);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Max, Min and Normal values of each inventory.
        /// </summary>
        /// <returns>A <see cref="LagerInfo"/> containing the Max, Min and Normal values.</returns>
        public static LagerInfo GetLagerInfo(int artikelID)
        {
            // All fields start at zero, so a variant with no qualifying rows yields an all-zero
            // LagerInfo rather than null.
            LagerInfo info = new LagerInfo();
            // The variant filter sits in the first JOIN condition instead of WHERE; with the inner
            // joins this gives the same rows. GROUP BY on a single variant returns at most one
            // row, read through getSingleRow_Raw.
            IList infoIL =
                User.Current.Datenbankverbindung.getSingleRow_Raw(
                    "SELECT SUM(lv.fpBestand),SUM(fpBestellt),SUM(fpVerfuegt),SUM(fpMinbestand),SUM(fpMaxbestand),SUM(fpNormbestand),SUM(IFNULL(lv.fpReserviert,0)),SUM(IFNULL(lv.fpRetoureEK,0)),SUM(IFNULL(lv.fpRetoureVK,0)) FROM lagervariante lv"
                        + " JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID AND lv.VariantenID=" + artikelID
                        + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                        + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
                        + " WHERE lb.bBereichsperre=0 AND lo.bLagerSperre=0"
                        + " AND lb.eTyp<>" + LagerTyp.Warenausgangslager.ID
                        + " AND lb.eTyp<>" + LagerTyp.Kundenbeistelllager.ID
                        + " AND lb.eTyp<>" + LagerTyp.Lieferantenbeistelllager.ID
                        + " GROUP BY lv.VariantenID",
                        new DatabaseLibrary.Parameter[] {});
            // A null row means no qualifying stock rows, and the zeros from the constructor are
            // kept. The indexes follow the SELECT order: 0 Bestand, 1 Bestellt, 2 Verfügt, 3–5
            // Min/Max/Norm, 6 Reserviert, 7 and 8 the EK and VK returns.
            if (infoIL != null)
            {
                info.Min = Convert.ToDecimal(infoIL[3]);
                info.Max = Convert.ToDecimal(infoIL[4]);
                info.Norm = Convert.ToDecimal(infoIL[5]);
                info.Bestand = Convert.ToDecimal(infoIL[0]);
                info.Verfügt = Convert.ToDecimal(infoIL[2]);
                info.Bestellt = Convert.ToDecimal(infoIL[1]);
                info.Reserviert = Convert.ToDecimal(infoIL[6]);
                info.Rückgabe = Convert.ToDecimal(infoIL[7]);
                info.Rücknahme = Convert.ToDecimal(infoIL[8]);
            }
            return info;
        }

        /// <summary>
        /// Returns the Max, Min and Normal values of each inventory.
        /// </summary>
        /// <returns>A <see cref="LagerInfoMAC"/> containing the Max, Min and Normal values.</returns>
        public static LagerInfoMAC GetLagerInfo(int artikelID, Lager lager)
        {
            IList info;
            // Without a lager the query matches GetLagerInfo(int) and excludes the outbound and
            // provision area types. With a lager, the query binds variant and location as
            // parameters and filters only on the locks, so provision areas of that location count
            // toward its sums.
            if (lager == null)
            {
                info = User.Current.Datenbankverbindung.getSingleRow_Raw(
                    "SELECT SUM(lv.fpBestand),SUM(fpBestellt),SUM(fpVerfuegt),SUM(fpMinbestand),SUM(fpMaxbestand),SUM(fpNormbestand),SUM(IFNULL(lv.fpReserviert,0)),SUM(IFNULL(lv.fpRetoureEK,0)),SUM(IFNULL(lv.fpRetoureVK,0)) FROM lagervariante lv"
                        + " JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID AND lv.VariantenID=" + artikelID
                        + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                        + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
                        + " WHERE lb.bBereichsperre=0 AND lo.bLagerSperre=0"
                        + " AND lb.eTyp<>" + LagerTyp.Warenausgangslager.ID
                        + " AND lb.eTyp<>" + LagerTyp.Kundenbeistelllager.ID
                        + " AND lb.eTyp<>" + LagerTyp.Lieferantenbeistelllager.ID
                        + " GROUP BY lv.VariantenID",
                        new DatabaseLibrary.Parameter[] { });
            }
            else
            {
                info = User.Current.Datenbankverbindung.getSingleRow_Raw(
                    "SELECT SUM(lv.fpBestand),SUM(fpBestellt),SUM(fpVerfuegt),SUM(fpMinbestand),SUM(fpMaxbestand),SUM(fpNormbestand),SUM(IFNULL(lv.fpReserviert,0)),SUM(IFNULL(lv.fpRetoureEK,0)),SUM(IFNULL(lv.fpRetoureVK,0)) FROM lagervariante lv"
                        + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID"
                        + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                        + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
                        + " WHERE lv.VariantenID=? AND lb.LagerOrtID=? AND lb.bBereichsperre=0 AND lo.bLagerSperre=0"
                        + " GROUP BY lv.VariantenID",
                        new Parameter("VariantenID", artikelID), new Parameter("LagerOrtID", lager.ID));
            }
            // Built before the null check so that callers get zeros, not null, when nothing was
            // found.
            LagerInfoMAC result = new LagerInfoMAC();
            if (info != null)
            {
                result.Min = Convert.ToDecimal(info[3]);
                result.Max = Convert.ToDecimal(info[4]);
                result.Norm = Convert.ToDecimal(info[5]);
                result.Bestand = Convert.ToDecimal(info[0]);
                result.Verfügt = Convert.ToDecimal(info[2]);
                result.Bestellt = Convert.ToDecimal(info[1]);
                result.Reserviert = Convert.ToDecimal(info[6]);
                result.Rückgabe = Convert.ToDecimal(info[7]);
                result.Rücknahme = Convert.ToDecimal(info[8]);
                // BestandHypothetisch starts equal to the real stock. The class has no other logic
                // for it; it is only a separate field on LagerInfoMAC.
                result.BestandHypothetisch = result.Bestand;
            }
            return result;
        }


        /// <summary>
        /// Sums the LEO quantities lying in customer-provided areas that are not bound to a
        /// production position (FapID IS NULL). A positive feAutragID joins the customers assigned
        /// to that production order; a positive lieferantID restricts leo.LieferantID. Zero or
        /// negative values drop these filters. The outer SELECT turns a NULL sum into 0, so a row
        /// is returned even when nothing matches.
        /// </summary>
        public static LagerInfoMAC GetLagerBestandKundenbeistellungen(int artikelID, int lieferantID, int feAutragID)
        {
            LagerInfoMAC result = new LagerInfoMAC();
            IList info = User.Current.Datenbankverbindung.getSingleRow_Raw(
                    @"SELECT IF(fpMenge IS NULL,0,fpMenge) AS fpMenge FROM (SELECT SUM(leo.fpMenge) AS fpMenge FROM lagereinzelobjekte leo
JOIN lagerplatz pl ON leo.LagerplatzID=pl.LagerplatzID"
                        + (feAutragID > 0 ? " JOIN feauftragbelegzuordnung faz ON faz.FeAuftragID=" + feAutragID + " AND leo.LieferantID=faz.KundenID" : "")
                        + " JOIN lagerbereich lb ON lb.LagerbereichID=pl.LagerbereichID AND lb.eTyp="
                        + (int)LagerTyp.Kundenbeistelllager
                        + @" WHERE leo.FapID IS NULL AND leo.VariantenID=" + artikelID
                        + (lieferantID > 0 ? " AND leo.LieferantID=" + lieferantID : "")
                        + ") AS t"
                        , new DatabaseLibrary.Parameter[] { });

            // Only Bestand and its hypothetical copy carry data; the other figures are set to 0
            // explicitly because this source has no order, min or max values.
            if (info != null)
            {
                // Goes through ToString before Convert.ToDecimal; the outer IF has already
                // replaced NULL with 0, so the value is numeric.
                result.Bestand = Convert.ToDecimal(info[0].ToString());
                result.BestandHypothetisch = result.Bestand;
                result.Bestellt = 0;
                result.Verfügt = 0;
                result.Min = 0;
                result.Max = 0;
                result.Norm = 0;
                result.Reserviert = 0;
                result.Rückgabe = 0;
                result.Rücknahme = 0;
            }
            return result;

        }

        /// <summary>
        /// Mirrors GetLagerBestandKundenbeistellungen for the supplier-provided area type. The
        /// kundenID argument is compared against leo.LieferantID, the same column the customer
        /// variant filters.
        /// </summary>
        public static LagerInfoMAC GetLagerBestandLieferantenbeistellungen(int artikelID, int kundenID, int feAutragID)
        {
            LagerInfoMAC result = new LagerInfoMAC();
            IList info = User.Current.Datenbankverbindung.getSingleRow_Raw(
                  @"SELECT IF(fpMenge IS NULL,0,fpMenge) AS fpMenge FROM (SELECT SUM(leo.fpMenge) AS fpMenge " +
            @"FROM lagereinzelobjekte leo
JOIN lagerplatz pl ON leo.LagerplatzID=pl.LagerplatzID"
                        + (feAutragID > 0 ? " JOIN feauftragbelegzuordnung faz ON faz.FeAuftragID=" + feAutragID + " AND leo.LieferantID=faz.KundenID" : "")
                        + " JOIN lagerbereich lb ON lb.LagerbereichID=pl.LagerbereichID AND lb.eTyp="
                        + (int)LagerTyp.Lieferantenbeistelllager
                        + @" WHERE leo.FapID IS NULL AND leo.VariantenID=" + artikelID
                        + (kundenID > 0 ? " AND leo.LieferantID=" + kundenID : "")
                        + ") AS t"
                        , new DatabaseLibrary.Parameter[] { });

            // As with customer provisions, only the stock figure is filled; every other field is
            // zeroed.
            if (info != null)
            {
                result.Bestand = Convert.ToDecimal(info[0].ToString());
                result.BestandHypothetisch = result.Bestand;
                result.Bestellt = 0;
                result.Verfügt = 0;
                result.Min = 0;
                result.Max = 0;
                result.Norm = 0;
                result.Reserviert = 0;
                result.Rückgabe = 0;
                result.Rücknahme = 0;
            }
            return result;

        }

        /// <summary>
        /// Bestand, Bestellt und Verfügt des Artikels in den Lagerbereichen der manuellen Lagerwahl
        /// (chaotische Lagerführung), die GetLagerInfo(int) nicht trennt.
        /// </summary>
        public static LagerInfoMAC GetLageInfoImManuLagerwahlLager(int artikelID)
        {
            // Only areas of the manual storage-choice type count here. There is no GROUP BY, so
            // the aggregate always returns one row whose sums are NULL when nothing matches, which
            // the check further down has to catch.
            LagerInfoMAC result = new LagerInfoMAC();
            IList info = User.Current.Datenbankverbindung.getSingleRow_Raw(
                "SELECT SUM(lv.fpBestand),SUM(lv.fpBestellt),SUM(lv.fpVerfuegt) FROM lagervariante lv"
                    + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID"
                    + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                    + " JOIN lagerort lo ON lo.lagerortid=lb.lagerortID"
                    + " WHERE lv.VariantenID=? AND lb.eTyp=? AND lb.bBereichsperre=0 AND lo.bLagerSperre=0",
                new Parameter("VariantenID", artikelID), new Parameter("eTyp", LagerTyp.ManuelleLagerwahl.ID));
            // When no row matched, the sums are DBNull; the result then keeps its zeros instead of
            // Convert failing. Min, Max, Norm and Reserviert are not queried and stay 0.
            if (info != null && info[0] != null && info[0] != DBNull.Value)
            {
                result.Bestand = Convert.ToDecimal(info[0]);
                result.Bestellt = Convert.ToDecimal(info[1]);
                result.Verfügt = Convert.ToDecimal(info[2]);
                result.BestandHypothetisch = result.Bestand;
            }
            return result;
        }

        /// <summary>
        /// Gibt die Artiekel und deren Warenrest lt. Bestellung zurück.
        /// </summary>
        /// <param name="artikelID"></param>
        /// <param name="artikelBezeichnung"></param>
        /// <param name="lagerID"></param>
        /// <param name="obereSchranke"></param>
        /// <returns></returns>
        public static ArrayList GetBestellungenInfos(int artikelID, string artikelBezeichnung, int lagerID, DateTime obereSchranke)
        {
            // Collects the open purchase-order positions for an article whose remaining quantity
            // is positive, converted into sales units (VKE) and sorted by expected delivery date.
            ArrayList coll = new ArrayList();

            // Only orders due from 14 days back up to 730 days after the upper
            // bound (or today) are read. A zero DateTime from the database leaves the bound
            // unchanged.
            DateTime untereSchranke = User.Current.Datenbankverbindung.GetDate();
            if (untereSchranke > DateTime.MinValue)
                untereSchranke = Util.AddDays(untereSchranke, -14);

            // Example: with the database date D and no upper bound, orders due between D−14 and
            // D+730 days count. With an upper bound U, the window is D−14 to U+730.
            DateTime dateMax;
            if (obereSchranke == DateTime.MinValue)
                dateMax = User.Current.Datenbankverbindung.GetDate();
            else
                dateMax = obereSchranke;
            if (dateMax > DateTime.MinValue)
                dateMax = Util.AddDays(dateMax, 730);

            // Chooses which receipt documents reduce an order's open quantity: Einlagerung
            // documents when the setup creates them, otherwise Wareneingang documents. The value
            // is used in the subquery of the LEFT JOIN on einkaufartikelpositionen.
            int belegtyp = (WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen == true) ? (int)BelegTyp.Einlagerung : (int)BelegTyp.Wareneingang;

            // Restricts positions to the places of the given location. If the location has no
            // places, the filter stays empty and positions on all places are included.
            string filterLP = "";

            //erstelle Filter auf LP
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LagerplatzID FROM lagerplatz WHERE LagerortID=" + lagerID))
            {
                bool initial = true;
                while (r.Read())
                {
                    if (initial)
                    {
                        // The first row opens the list and later rows append to it; three places
                        // 3, 4 and 7 give "AND p.LagerplatzID IN(3,4,7) " once the closing bracket
                        // is added.
                        filterLP = "AND p.LagerplatzID IN(" + r.GetInt32("LagerplatzID");
                    }
                    else
                    {
                        filterLP += "," + r.GetInt32("LagerplatzID");
                    }
                    initial = false;
                }
                // The bracket is only closed when at least one place was found, so an empty filter
                // adds nothing to the SQL.
                if (filterLP != "")
                {
                    filterLP += ") ";
                }
            }

            string filterArt;
            if (artikelID == 1) //sonderfall Lieferkosten: wenn im Beleg Artikel 1 und in der Stückliste Artikel 1, dann nur diese mit gleicher Bezeichnung zurückgeben
            {
                // The text is passed through DbTools.Escape before being embedded. It matches
                // either a direct position of article 1 with that name or a shipping-cost BOM line
                // with article ID −1 and the same name.
                filterArt = @"WHERE (p.artikelid = 1 AND p.aBez1 = '" + DbTools.Escape(artikelBezeichnung) + @"' OR (spos.artikelid = -1 AND spos.art = "
                + (int)PositionsTyp.Versandkosten + @" AND spos.aBezeichnung = '" + DbTools.Escape(artikelBezeichnung)
                + @"')) ";
            }
            else
            {
                // A position matches when it orders the article directly, when its bill of
                // material has a shipping-cost line for the article, or when its BOM has a
                // supplier-article line whose supplier article belongs to this variant.
                filterArt = @"WHERE (p.artikelid = " + artikelID + @" OR (spos.artikelid = " + artikelID
                + @" AND spos.art = " + (int)PositionsTyp.Versandkosten + @") OR (spos.art = "
                + (int)PositionsTyp.Lieferantenartikel + @" AND spos.artikelid IN 
(SELECT lieferantenartikelstammid FROM lieferantenartikelstamm WHERE variantenid = " + artikelID + @"))) ";
            }

            // The inner query groups per order position and sums the quantities already received
            // in documents of the chosen receipt type into fpMengeAbzug. It only takes open
            // Bestellung documents whose due or delivery date falls in the window. The outer query
            // computes the rest: ordered 10 with 4 received gives 6, and nothing received gives
            // 10. It uses the confirmed date dateFaellig2 as delivery date when present, else
            // dateLieferfrist, and keeps only rests above zero.
            string SQL = @"SELECT t.bestellungid, t.bestellungartikelpositionenid, t.LagerplatzID, t.artikelid, t.belegnummer, t.fpfaktorekzuvk, t.faktor2, t.bFaktorVkZuEk, t.bFaktorVkZuEk2, IF (t.fpMengeAbzug IS NULL, t.fpMenge, t.fpMenge - t.fpMengeAbzug) as fpMenge, t.fpMengeSL, IF (t.dateFaellig2 IS NULL, t.dateLieferfrist, t.dateFaellig2) AS dateLiefer, IF (t.dateFaellig2 IS NULL, 0, 1) AS bestaetigt, t.dateFaellig2, dateLieferfrist FROM 
(SELECT p.bestellungid, p.bestellungartikelpositionenid, p.LagerplatzID, p.artikelid, p.lieferantenartikelstammid, hb.belegnummer, ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk, ekf2.fpfaktorekzuvk as faktor2, ekf2.bFaktorVkZuEk AS bFaktorVkZuEk2,p.fpMenge, spos.fpMenge AS fpMengeSL, SUM(e.fpmenge) AS fpMengeAbzug, p.dateLieferfrist, p.dateFaellig2
FROM bestellungartikelpositionen p 
JOIN einkaufbeleg hb ON hb.belegid = p.bestellungid AND hb.belegtyp = "
   + (int)BelegTyp.Bestellung +
@" AND hb.bvorgangabgeschlossen = 0 AND (p.datefaellig2 > "
        + DbTools.DateToDBValue(untereSchranke) + @" OR p.datelieferfrist > "
        + DbTools.DateToDBValue(untereSchranke) +
@") AND (p.datefaellig2 < " + DbTools.DateToDBValue(dateMax)
        + @" OR p.datelieferfrist < " + DbTools.DateToDBValue(dateMax) +
@") "
        + filterLP +
@"JOIN einkauffaktor ekf ON p.ekfaktorid = ekf.ekfaktorid
LEFT JOIN einkaufartikelpositionen e ON e.bestellungartikelpositionenid = p.bestellungartikelpositionenid AND e.belegid IN 
(SELECT belegid FROM einkaufbeleg WHERE belegtyp = " + belegtyp + @") 
LEFT JOIN stuecklisten s on p.stuecklisteid = s.stuecklistenid LEFT JOIN stklst_positionen spos ON s.stuecklistenid = spos.stuecklistenid 
LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid = spos.artikelid AND spos.art = " + (int)PositionsTyp.Lieferantenartikel + @"
LEFT JOIN einkauffaktor ekf2 ON l.ekfaktorid = ekf2.ekfaktorid
"
        + filterArt +
@"GROUP BY p.bestellungartikelpositionenid) AS t WHERE fpMenge > 0 ORDER BY dateLiefer";

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                while (r.Read())
                {
                    BestellungenInfo bestellung = new BestellungenInfo();
                    bestellung.BelegID = r.GetInt32("bestellungid");
                    bestellung.BestellungPositionID = r.GetInt32("bestellungartikelpositionenid");
                    bestellung.Belegnummer = r.GetInt32("belegnummer");
                    // Only confirmed positions get DateBestätigt; the others keep
                    // DateTime.MinValue. DateLieferdatum always takes the original delivery
                    // deadline, not the combined dateLiefer used for sorting.
                    if (r.GetInt16("bestaetigt") == 1)
                    {
                        bestellung.DateBestätigt = r.GetDateTime("dateFaellig2");
                    }
                    bestellung.DateLieferdatum = r.GetDateTime("dateLieferfrist");
                    bestellung.WarenrestVKE = r.GetDecimal("fpMenge");

                    //bei Lieferkosten ggfs. zwei Faktoren auf EK anwenden
                    bool bFaktor1 = false;
                    // Each flag defaults to false when its factor row is missing, so a missing
                    // flag means "multiply by the factor".
                    bool bFaktor2 = false;
                    if (!r.IsDBNull("bFaktorVkZuEk"))
                    {
                        bFaktor1 = r.GetBoolean("bFaktorVkZuEk");
                    }
                    if (!r.IsDBNull("bFaktorVkZuEk2"))
                    {
                        bFaktor2 = r.GetBoolean("bFaktorVkZuEk2");
                    }
                    // Converts the rest into sales units. Example: rest 6 with factor 12 gives 72
                    // when bFaktorVkZuEk is false, or 0.5 when it is true. NULL or non-positive
                    // factors are skipped, which also keeps the division away from zero.
                    if (!r.IsDBNull("fpfaktorekzuvk") && r.GetDecimal("fpfaktorekzuvk") > 0)
                    {
                        bestellung.WarenrestVKE *= bFaktor1 ? 1 / r.GetDecimal("fpfaktorekzuvk") : r.GetDecimal("fpfaktorekzuvk");
                    }
                    // The second factor comes from the supplier-article line of the bill of
                    // material and is applied the same way on top of the first one.
                    if (!r.IsDBNull("faktor2") && r.GetDecimal("faktor2") > 0)
                    {
                        bestellung.WarenrestVKE *= bFaktor2 ? 1 / r.GetDecimal("faktor2") : r.GetDecimal("faktor2");
                    }
                    // For BOM positions, the converted rest is multiplied by the component
                    // quantity per BOM: 72 units with a BOM quantity of 2 gives 144.
                    if (!r.IsDBNull("fpMengeSL") && r.GetDecimal("fpMengeSL") > 0)
                    {
                        bestellung.WarenrestVKE *= r.GetDecimal("fpMengeSL");
                    }
                    coll.Add(bestellung);
                }
            }
            return coll;
        }

        #endregion

        #region Bestand 2015-04-15 Resolved

        /// <summary>
        /// Gibt den aktuellen Artikelbestand im Lager zurück.
        /// </summary>
        /// <param name="artikel">Der Artikel, der geprüft werden soll.</param>
        /// <param name="lager">Das Lager, in dem geprüft werden soll.</param>
        /// <returns>Eine <see cref="decimal"/>-Wert als Bestand.</returns>
        public static decimal Bestand(Artikel artikel, Lager lager)
        {
            // The location-wide stock from GetLagerInfo(int, Lager); a null lager sums over all
            // locations.
            return GetLagerInfo(artikel.ID, lager).Bestand;
        }

        /// <summary>
        /// Gibt die Menge aller Lagerobjekte im Lager zurück.
        /// </summary>
        /// <param name="artikelID">Der zu prüfende Artikel.</param>
        /// <param name="lager">Das Lager, das geprüft werden soll.</param>
        /// <returns>Eine <see cref="decimal"/>-Wert als Ergebnis.</returns>
        public static decimal Bestand(int artikelID, Lager lager)
        {
            // Same as the Artikel overload, for callers that only hold the ID.
            return GetLagerInfo(artikelID, lager).Bestand;
        }

        /// <summary>
        /// Hilfsmethode zur Bestimmung eines Lagerplatzes aus einem ArtikelObjekt.
        /// </summary>
        /// <param name="ap">Das ArtikelObjekt, aus dem der Lagerplatz bestimmt werden soll.</param>
        /// <returns></returns>
        private static LagerPlatz LagerplatzFürBeistellung(ArtikelObjekt ap)
        {
			// Follow positions of customer or supplier provisions are booked on the default place
			// of the matching provision store. Every other case, including other position types,
			// uses the article object's own place.
			if(ap.LagerplanungsObjekt is FolgeArtikelPosition)
			{
                FolgeArtikelPosition fap = (FolgeArtikelPosition)ap.LagerplanungsObjekt;
                switch (fap.BestellungsPosition.PositionsTyp)
                {
                    case PositionsTyp.Kundenbeistellung:
                        return LagerManager.GetKBSLagerDefaultPlatz();
                    case PositionsTyp.Lieferantenbeistellung:
                        return LagerManager.GetLBSLagerDefaultPlatz();
                    default:
                        {
                            break;
                        }
                }
			}
			return ap.LagerPlatz;
        }

        /// <summary>
        /// Erzeugt ein neues Lagereinzelobjekt mit den übergebenen Parameter (keine Bestandsänderung).
        /// </summary>
        /// <param name="artikel">Der Artikel, der gespeichert werden soll.</param>
        /// <param name="lagerPlatz">Der Lagerplatz.</param>
        /// <param name="menge">Die Menge.</param>
        /// <param name="serial">Die Seriennr.</param>
        /// <param name="charge">Die Chargennr.</param>
        /// <param name="zeichnungsnummer">Die Zeichnungsnr.</param>
        /// <param name="version">Die Version.</param>
        /// <param name="ekp">Der EK.</param>
        /// <returns>Ein neues <see cref="LagerEinzelobjekt"/>.</returns>
        private static LagerEinzelobjekt LagereinzelobjektErzeugen(Artikel artikel, LagerPlatz lagerPlatz, decimal menge, string serial, string charge, string zeichnungsnummer, string version, decimal ekp)
        {
            // Creates and saves the object at once with the database's current date-time as
            // purchase date. No Lagerbewegung is booked and no LagerVariante is adjusted, so
            // callers must do that themselves. Auslagern_Inv uses it to record an uncovered rest
            // as a negative quantity.
            LagerEinzelobjekt objekt = new LagerEinzelobjekt(artikel, lagerPlatz, menge, ekp, false, false);
            objekt.Serial = serial;
            objekt.Charge = charge;
            objekt.Version = version;
            objekt.Zeichnungsnummer = zeichnungsnummer;
            objekt.EinkaufsDatum = User.Current.Datenbankverbindung.GetDateTime();
            objekt.Save();
            return objekt;
        }

        /// <summary>
        /// Decides which identifying numbers are carried into a booking. With no storage object all
        /// four are empty strings. Without a BasisArtikel the object's values are taken as they
        /// are. Otherwise a number is taken when the article manages it in stock and sale or the
        /// object has a non-null value, else it becomes "". A managed number whose object value is
        /// null therefore stays null, which Ein_lagern later replaces with "". Non-empty results
        /// are trimmed.
        /// </summary>
        private static void NummernNurImLager(Artikel artikel, ILagerObjekt lagerObjekt, out string Serial, out string Charge, out string Zeichnungsnummer, out string Version)
        {
            BasisArtikel basisArtikel = artikel == null ? null : artikel.BasisArtikel;
            if (lagerObjekt == null)
            {
                Serial = "";
                Charge = "";
                Version = "";
                Zeichnungsnummer = "";
                return;
            }
            if (basisArtikel == null)
            {
                Serial = lagerObjekt.Serial;
                Charge = lagerObjekt.Charge;
                Version = lagerObjekt.Version;
                Zeichnungsnummer = lagerObjekt.Zeichnungsnummer;
            }
            else
            {
                Serial = (basisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf || lagerObjekt.Serial != null) ? lagerObjekt.Serial : "";
                Charge = (basisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf || lagerObjekt.Charge != null) ? lagerObjekt.Charge : "";
                // Drawing number and version travel together: if either one is present or drawing
                // management applies, both are copied, even if one of them is null.
                if (basisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf
                    || lagerObjekt.Zeichnungsnummer != null || lagerObjekt.Version != null)
                {
                    Version = lagerObjekt.Version;
                    Zeichnungsnummer = lagerObjekt.Zeichnungsnummer;
                }
                else
                {
                    Version = "";
                    Zeichnungsnummer = "";
                }
            }

            if (!string.IsNullOrEmpty(Serial))
                Serial = Serial.Trim();
            if (!string.IsNullOrEmpty(Charge))
                Charge = Charge.Trim();
            if (!string.IsNullOrEmpty(Version))
                Version = Version.Trim();
            if (!string.IsNullOrEmpty(Zeichnungsnummer))
                Zeichnungsnummer = Zeichnungsnummer.Trim();
        }

        /// <summary>
        /// Nummernobjektrückgabe für die PPS.
        /// </summary>
        /// <param name="ao">Das Artikelobjekt mit den zu prüfenden Daten.</param>
        /// <param name="bewegungsobjekt">Das Bewegungsobjekt.</param>
        public static void NummernobjektRückgabe_PPS(ArtikelObjekt ao, Bewegungsobjekt bewegungsobjekt)
        {
            // Articles without stock keeping are returned from without any check or booking.
            if (!ao.Artikel.BasisArtikel.Bestandführung)
               return;
            
            LagerVariante lagerVariante;
            decimal menge = ao.Menge;

            // Checks run before the transaction: required numbers first, then the target place and
            // quantity, so a zero or negative quantity or a locked place throws before anything is
            // written.
            CheckNummernpflichtigeLeo(ao.Artikel, ao.LagerObjekt);

            lagerVariante = CheckEinlagernArguments(ao.Artikel, ao.LagerPlatz, menge, bewegungsobjekt);
            DB_Connection conn = User.Current.Datenbankverbindung;
            IDbTransaction trans = null;
            try
            {
                trans = conn.BeginTransaction();
                // With place management on a non-default place, the place is bound to this article
                // by saving its area. CheckEinlagernArguments then refuses other articles for that
                // place.
                if (ao.Artikel.BasisArtikel.LagerplatzFührung && !ao.LagerPlatz.IsDefault)
                {
                    ao.LagerPlatz.Artikel = ao.Artikel;
                    ao.LagerPlatz.LagerBereich.Save();
                }

                string Serial;
                string Charge;
                string Version;
                string Zeichnungsnummer;
                NummernNurImLager(ao.Artikel, ao.LagerObjekt, out Serial, out Charge, out Zeichnungsnummer, out Version);

                // The movement records the stock before the change, which is why it comes before
                // BestandAnpassen. Only serial and charge are passed; drawing number, version and
                // remnant number are booked empty.
                Lagerbewegung.LagerBewegungBuchen(conn, menge, lagerVariante.Bestand, ao.LagerPlatz,
                                                  bewegungsobjekt, ao.Artikel, Serial, Charge,
                                                  "", "", "", true);

                lagerVariante.BestandAnpassen(menge);
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the database work and rethrows; changes to in-memory objects such as
                // the place's article are not undone.
                if (trans != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Rückgabe an das Lager.
        /// </summary>
        /// <param name="ao">Das Artikelobjekt mit der Menge und ggf. dem Lagereinzelobjekt</param>
        /// <param name="bo">Das Bewegungsobjekt mit dem LagerplatzID</param>
        public static void MaterialRückgabe(ArtikelObjekt ao, Bewegungsobjekt bo, decimal menge, string reststücknummer)
        {
            // Like NummernobjektRückgabe_PPS, but it can also add the quantity to an existing LEO
            // and it books drawing number, version and the remnant number.
            if (!ao.Artikel.BasisArtikel.Bestandführung)
                return;


            CheckNummernpflichtigeLeo(ao.Artikel, ao.LagerObjekt);

            LagerVariante lagerVariante = CheckEinlagernArguments(ao.Artikel, ao.LagerPlatz, menge, bo);
            DB_Connection conn = User.Current.Datenbankverbindung;
            IDbTransaction trans = null;
            try
            {
                trans = conn.BeginTransaction();
                if (ao.Artikel.BasisArtikel.LagerplatzFührung && !ao.LagerPlatz.IsDefault)
                {
                    ao.LagerPlatz.Artikel = ao.Artikel;
                    ao.LagerPlatz.LagerBereich.Save();
                }
                // Without number management in stock, the returned quantity goes onto the storage
                // object passed in, which must be a LagerEinzelobjekt. Another type throws an
                // InvalidCastException and the transaction is rolled back.
                if (!ao.Artikel.NummernverwaltungInLager)
                {
                    LagerEinzelobjekt leo = (LagerEinzelobjekt)ao.LagerObjekt;
                    leo.Menge += menge;
                    leo.Save();
                }
                string Serial;
                string Charge;
                string Zeichnungsnummer;
                string Version;
                NummernNurImLager(ao.Artikel, ao.LagerObjekt, out Serial,out Charge,out Zeichnungsnummer,out Version);
                Lagerbewegung.LagerBewegungBuchen(conn, menge, lagerVariante.Bestand, ao.LagerPlatz,
                                                  bo, ao.Artikel, Serial, Charge,
                                                  Zeichnungsnummer, Version, reststücknummer, true);
                // Stock is raised by the same quantity that was booked in the movement, after the
                // movement captured the old value.
                lagerVariante.BestandAnpassen(menge);
                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Ein alternative Methode zur Inventar-Verwaltung mit einer erhöhten Geschwindigkeit.
        /// </summary>
        /// <param name="artikel">Der Artikel zum auslagern.</param>
        /// <param name="lagerplatz">Der Lagerplatz zum auslagern.</param>
        /// <param name="Bewegungsobjekt">Das Lagerbewegungsobjekt.</param>
        /// <param name="Menge">Die Menge.</param>
        /// <param name="gp">Der Geschäftspartner.</param>
        /// <param name="zuo">Eine durch PPS bereitgestellte Methode zum übergeben der Auslagerungsdaten.</param>
        /// <param name="interneLB">Ob interne LBS (True) oder externe LBS (False).</param>
        /// <param name="autoBestandNull">Nacher Bestand zu setzen falls LEO vorhanden, aber kleiner als Menge</param>
        /// <returns></returns>
        public static bool AuslagernBeistellung_2ndFnkt(Artikel artikel, LagerPlatz lagerplatz, Bewegungsobjekt Bewegungsobjekt, decimal Menge, Geschäftspartner gp, IEntnahmeEinlagerungZuo zuo, bool interneLB, bool autoBestandNull)
        {
            // Menge may be reduced later when stock is short; tmpMenge keeps the requested amount
            // for the LEO search.
            decimal tmpMenge = Menge;
            // Runs before the search and again before commit, bracketing the booking.
            LagerEinzelobjekt.LöscheUnbenutzteObjekte();
            LEOList tmpLeoList = null;
            LagerPlatz lp = lagerplatz;
            LagerBereich lb = lagerplatz.LagerBereich;

            // With place management, the places of the area assigned to this article are tried in
            // order, and the first one with matching LEOs for the partner wins and becomes lp.
            // Without it, the extended search looks only on the given place, with the partner
            // resolved by GetGeschäftspartner.
            if (artikel.BasisArtikel.LagerplatzFührung)
            {
                foreach (LagerPlatz l in lb.LagerplätzeFürArtikel(artikel))
                {
                    tmpLeoList = LagerEinzelobjekt.Suchen(artikel, l, tmpMenge, false, gp, LEOTyp.Bestand, null);

                    if (tmpLeoList != null && tmpLeoList.Count > 0)
                    {
                        lp = l;
                        break;
                    }
                }
            }
            else
            {
                LEOList_Score lScore = new LEOList_Score();
                LEOList lLeos_unused;
                tmpLeoList = LagerEinzelobjekt.Suchen2_Ext(artikel, null, null, null, null, true,
                        lp, null, null, null, -1, tmpMenge, true, false, Bewegungsobjekt.Einkauf,
                        GetGeschäftspartner(gp, lp, Bewegungsobjekt.ZielBelegTyp, null, PositionsTyp.ArtikelPosition), LEOTyp.Bestand, null, out lLeos_unused, ref lScore, 0, false, false);
            }

            string fkt = interneLB ? "Kundenbeistellung {0}-{1} zum Kunden {2}" :
                                     "Lieferantenbeistellung {0}-{1} zum Lieferanten {2}";
            decimal kummulierterEK = 0m;
            LagerEinzelobjekt leo = null;
            // Nothing found: the user only sees a message with place management; in both cases the
            // method returns false without booking.
            if (tmpLeoList == null || tmpLeoList.Count == 0)
            {
                if (artikel.BasisArtikel.LagerplatzFührung)
                {
                    MessageBox.Show(Sprachtools.Translate("Es wurde keine " + fkt + " gefunden.\r\nBitte überprüfen Sie, ob der Artikel nicht bereits verbraucht oder ausgebucht wurde.", artikel.Nummer, artikel.Bezeichnung,
                                        gp == null ? "" : gp.Firmenname), Sprachtools.Translate("Achtung!"));
                }
                return false;
            }

            // Zero-quantity LEOs are skipped. Quantities are added up while the LEO stays on the
            // same place and variant as the previous one, and lp follows the last non-zero LEO.
            // Example: LEOs 3 and 2 on place P1 give kummulierterEK 5, with leo pointing at the
            // second.
            foreach (LagerEinzelobjekt cur in tmpLeoList)
            {
                if (cur.Menge == 0)
                    continue;
                if (leo == null || leo.LagerplatzID == cur.LagerplatzID && leo.VariantenID == cur.VariantenID)
                    kummulierterEK += cur.Menge;
                lp = LagerManager.GetLagerPlatz(cur.LagerplatzID);
                leo = cur;
            }

            // If every LEO had quantity zero, the first one is used with its quantity, so leo is
            // never null after this point.
            if (leo == null)
            {
                leo = tmpLeoList[0];
                lp = LagerManager.GetLagerPlatz(leo.LagerplatzID);
                kummulierterEK = leo.Menge;
            }

            decimal bestandKBS = 0m;
            // Validates the withdrawal on the chosen place and loads its variant. The partner ID
            // limits the counted provision stock to that customer.
            LagerVariante lv = CheckAuslagernArguments(artikel, lp, Menge, Bewegungsobjekt, gp == null ? new int[0] : new int[] { gp.ID }, out bestandKBS);
            bool success = false;
            try
            {
                // Uses the connection's own Begin/Commit/Rollback, not an IDbTransaction. The
                // success flag lets the finally block roll back on any exception or early exit.
                User.Current.Datenbankverbindung.BeginTransaction();

                // The quantity exceeds what the LEOs hold. If negative stock is not allowed, the
                // booking either aborts with a notice or, with autoBestandNull, asks for
                // confirmation and then books only kummulierterEK. Example: Menge 10 with 6
                // available books 6. If negative stock is allowed, it only warns, unless warnings
                // are suppressed.
                if (leo == null || Menge > kummulierterEK)
                {
                    if (!artikel.BasisArtikel.NegativbestandZulassen)
                    {
                        if (!autoBestandNull)
                        {
                            string einheit = artikel != null && artikel.BasisArtikel != null ? artikel.BasisArtikel.VKEinheit : "";
                            ZephirEvents.Notification(Sprachtools.Translate("Es wurde kein ausreichender Bestand der " + fkt + " gefunden.\r\nDer aktuelle Bestand ist {3} {4}.", artikel.Nummer, artikel.Bezeichnung,
                                         gp.Firmenname, kummulierterEK.ToString("n4"), einheit), Sprachtools.Translate("Achtung"),
                                  MessageBoxIcon.Exclamation);
                            throw new Exception("Abgebrochen!");
                        }
                        else //wenn die Menge verfügbar ist, wird der mögliche Bestand auf 0 gesetzt --> dies sollte erkannt und ggfs. verhindert werden, um inkonsistene Datensätze zu vermeiden.
                        {
                            // The confirmation appears only when the variant's total stock exceeds
                            // the requested quantity; otherwise the reduction to kummulierterEK
                            // goes ahead without a prompt.
                            if (lv.Bestand > Menge)
                            {
                                if (MessageBox.Show(Sprachtools.Translate("Der Bestand der " + fkt + " im Lager '{3}' ({4}) ist geringer als die auszubuchende Menge ({5}).\r\nDer Bestand wird in diesem Fall auf 0 gesetzt. Das kann zu Inkonsistenzen führen. Möchten Sie fortfahren?", artikel.Nummer, artikel.Bezeichnung,
                                            gp.Firmenname, lv.LagerBereich.Bezeichnung, kummulierterEK.ToString("n4"), Menge.ToString("n4")), "Achtung",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                                {
                                    throw new Exception("Abgebrochen!");
                                }
                            }

                        }
                        Menge = kummulierterEK;
                    }
                    else
                    {
                        //warnung wurde nicht explizit unterdrückt und der Artikel hat eine Warnung bei negativem Bestand
                        if (!LagerbestandsWarnungIgnorieren && artikel.BasisArtikel.Negativbestandwarnung)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0}-{1} wird negativ.", artikel.Nummer, artikel.Bezeichnung), Sprachtools.Translate("Achtung"), MessageBoxIcon.Asterisk);
                        }
                    }

                }

                // If the last LEO covers everything, only that one is reduced. Otherwise the
                // quantity is drawn in list order from the LEOs on the same place and variant.
                // Example: need 5 with LEOs of 2, 2 and 3 takes 2, 2 and 1, leaving 2 on the last
                // one.
                if (leo.Menge >= Menge)
                {
                    if (zuo != null)
                    {
                        // The allocation record is written before the LEO changes, with the same
                        // amount that is taken from it.
                        zuo.Create(leo.ID, Menge);
                    }
                    leo.Menge -= Menge;
					leo.Save();
				}
                else
                {
					decimal z = Menge;
                    int LP = leo.LagerplatzID;
                    int aID = leo.VariantenID;
					// mehrere kleine Positionen.
					foreach (LagerEinzelobjekt cur in tmpLeoList)
                    {
                        if (cur.VariantenID != aID || cur.LagerplatzID != LP)
							continue;
                        decimal zz = Math.Min(z, cur.Menge);

                        if (zuo != null)
                        {
                            zuo.Create(cur.ID, zz);
                        }
                        z -= zz;
						cur.Menge -= zz;
						cur.Save();
						if (z <= 0)
						break;
					}
				}
                // The movement and the stock change use the final Menge, which may have been
                // reduced above, and the place where the LEOs were found, which may differ from
                // the lagerplatz argument.
                Lagerbewegung.LagerBewegungBuchen(User.Current.Datenbankverbindung, Menge, lv.Bestand, lp,
                                                      Bewegungsobjekt, artikel, leo.Serial, leo.Charge,
                                                      leo.Zeichnungsnummer, leo.Version, "", false);
                lv.BestandAnpassen(-Menge);

                // The transaction is committed only after this second cleanup.
                LagerEinzelobjekt.LöscheUnbenutzteObjekte();
                User.Current.Datenbankverbindung.Commit();
                success = true;
                return success;
            }
            finally
            {
                if (!success)
                {
                    User.Current.Datenbankverbindung.Rollback();
                }
            }
        }

        /// <summary>
        /// Auslagern von Material aus dem Lager für die PPS.
        /// </summary>
        /// <param name="artikel">Der Artikel zum auslagern</param>
        /// <param name="lagerPlatz">Der Lagerplatz zum auslagern</param>
        /// <param name="Menge">Die Menge</param>
        /// <param name="Bewegungsobjekt">Das Lagerbewegungsobjekt</param>
        public static void Auslagern_PPS(Artikel artikel, LagerPlatz lagerPlatz, decimal menge, Bewegungsobjekt bewegungsobjekt, LagerEinzelobjekt leoEntnahme, LagerEinzelobjekt leoLager, LEOTyp LeoTyp)
        {
            // Articles without stock keeping are skipped. The withdrawal goes through
            // Aus_Um_lagern with no target place, so it counts as a plain removal. The position
            // type comes from leoEntnahme when it implements IArtikelPosition, and the purchase
            // data carry the current date. The accumulated EKP is discarded.
            if (!artikel.BasisArtikel.Bestandführung)
                return;

			IArtikelPosition artpos = leoEntnahme as IArtikelPosition;
			EinkaufDaten ed = new EinkaufDaten();
			ed.SetzteAkuellesDatum();
            decimal KummulierterEK;
			Aus_Um_lagern(artikel, lagerPlatz, null, leoEntnahme, ed, (artpos == null) ? PositionsTyp.ArtikelPosition : artpos.Positionstyp, bewegungsobjekt, menge, (leoEntnahme == null) ? null : leoEntnahme.Lieferant, Option.Normal, out KummulierterEK, LeoTyp);
		}

        /// <summary>
        /// Auslagern von Material aus dem Lager für die PPS.
        /// </summary>
        /// <param name="artikel">Der Artikel zum auslagern</param>
        /// <param name="lagerPlatz">Der Lagerplatz zum auslagern</param>
        /// <param name="Menge">Die Menge</param>
        /// <param name="Bewegungsobjekt">Das Lagerbewegungsobjekt</param>
        public static void Auslagern_PPS(Artikel artikel, LagerPlatz lagerPlatz, decimal menge, Bewegungsobjekt bewegungsobjekt, IEntnahmeEinlagerungZuo zuo, LEOTyp LeoTyp)
        {
            // Negative quantities are rejected here, although Auslagern_Inv would turn them into a
            // stock intake. The withdrawal uses FIFO, an EKP of 0 and no provision partner.
            if (menge < 0)
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Menge darf nicht negativ sein."));
            Auslagern_Inv(artikel, lagerPlatz, Lagerhaltungsstrategien.FIFO, menge, 0, bewegungsobjekt, zuo, null);
        }

        /// <summary>
        /// Cleans up after a position-bound booking. A FolgePositionsObjekt deletes the given LEO.
        /// A SingleObject looks up the LEO on the place by its serial and charge and deletes the
        /// first hit. Other object types leave everything as it is.
        /// </summary>
        private static void LagerobjektAufräumen(ILagerObjekt lagerObjekt, LagerEinzelobjekt leo, Artikel artikel, LagerPlatz lp)
        {
            string Serial;
            string Charge;
            string Version;
            string Zeichnungsnummer;
            NummernNurImLager(artikel, lagerObjekt, out Serial, out Charge, out Zeichnungsnummer, out Version);

            if (lagerObjekt is FolgePositionsObjekt)
            {
                if (leo != null)
                {
                    leo.Delete();
                }
            }
            else
            {
                if (lagerObjekt is SingleObject)
                {
                    LEOList tmp = LagerEinzelobjekt.Suchen(artikel, Serial, Charge, null, null, lp, null, null, null, -1, LEOTyp.Bestand, null);
                    if (tmp != null && tmp.Count > 0)
                    {
                        LagerEinzelobjekt lleo = tmp[0];
                        if (lleo != null)
                            lleo.Delete();
                    }

                }
            }
        }
        /// <summary>
        /// Auslagern von Material aus dem Lager für die PPS.
        /// </summary>
        /// <param name="artikel">Der Artikel zum auslagern</param>
        /// <param name="lagerPlatz">Der Lagerplatz zum auslagern</param>
        /// <param name="lhs">Die Lagerhaltungsstrategie </param>
        /// <param name="Menge">Die Menge</param>
        /// <param name="bewegungsobjekt">Das Lagerbewegungsobjekt</param>
        /// <param name="zuo">Das Entnahme/Einlagerungszuordnungsobjekt</param>
		public static void Auslagern_Inv(Artikel artikel, LagerPlatz lagerPlatz, Lagerhaltungsstrategien lhs, decimal menge, decimal ekp, Bewegungsobjekt bewegungsobjekt, IEntnahmeEinlagerungZuo zuo, Geschäftspartner beistellungGeschäftspartner)
		{
            // Articles without stock keeping are skipped before the quantity is examined.
            if (!artikel.BasisArtikel.Bestandführung)
                return;

			bool Beistellung = lagerPlatz.IsKundenbeistellung || lagerPlatz.IsLieferantenbeistellung;

			// A negative quantity becomes an intake of the absolute amount at the article's EK
			// factor, valued with ekp. A partner is attached only on provision places.
			if(menge < 0)
			{
				Ein_lagern(artikel,lagerPlatz,null,PositionsTyp.ArtikelPosition,
					new EinkaufDaten(ekp,artikel.BasisArtikel.EKFaktorID),
					bewegungsobjekt, -1*(menge),
					Beistellung == true ? beistellungGeschäftspartner : null,
					Option.Normal, LEOTyp.Bestand);
				return;
			}
			int[] kbsKunde = new int[0];

			// On provision places only the LEOs of the relevant customers may be drawn. With an
			// allocation object they come from its production order, including the root order's
			// customers; otherwise they come from the given partner. Without either, no customer
			// filter is applied.
			if(Beistellung)
			{
                if (zuo != null)
                {
                    kbsKunde = GetKundenIDsFürBeistellungen(zuo.AuftragID);
                }
                else if (beistellungGeschäftspartner != null)
                {
                    kbsKunde = new int[] { beistellungGeschäftspartner.ID };
                }
            }
			decimal bestandKBS = 0;
			// Non-provision places get an empty customer list, so the stock check uses the
			// variant's stock.
			LagerVariante lv = CheckAuslagernArguments(artikel,lagerPlatz,
							   menge,	bewegungsobjekt,
							   Beistellung == true ? kbsKunde : new int[0], out bestandKBS);
			DB_Connection conn = User.Current.Datenbankverbindung;
            IDbTransaction trans = null;
			try
			{
				trans = conn.BeginTransaction();

				// The stock is captured before any change, because the movement booked later needs
				// the old value.
				decimal alterBestand = lv.Bestand;
				StringBuilder sqlWheres = new StringBuilder();
				sqlWheres.AppendFormat("SELECT leo.*,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo JOIN lagerplatz p USING (LagerplatzID) LEFT JOIN kunden k ON leo.LieferantID=k.KundenID WHERE leo.fpMenge>=0 AND leo.xNullMengeFlag=0 AND leo.VariantenID={0} AND p.LagerplatzID={1}",artikel.VariantenID,lagerPlatz.ID);
				// Appends a customer filter. The trailing comma is overwritten with ')', so {4, 9}
				// yields " AND leo.LieferantID IN (4,9)".
				if(Beistellung && kbsKunde.Length > 0)
				{
                    sqlWheres.Append(" AND leo.LieferantID IN (");
                    for (int i = 0; i < kbsKunde.Length; i++)
                    {
                        sqlWheres.AppendFormat("{0},",kbsKunde[i]);
                    }
                    sqlWheres[sqlWheres.Length - 1] = ')';
				}
				sqlWheres.Append("\r\n ORDER BY ");
				// The strategy sets the order in which LEOs are used: cheapest or most expensive
				// EKP first (ties by smaller quantity, then ID), FIFO by ascending object ID, LIFO
				// by descending ID. Any other value throws NotSupportedException, which rolls the
				// transaction back.
				if(lhs == Lagerhaltungsstrategien.KleinsterEKP)
				{
					sqlWheres.Append("fpEKP ASC,fpMenge ASC,LagerObjektID ASC");
				}
                else if (lhs == Lagerhaltungsstrategien.GrößterEKP)
                {
                    sqlWheres.Append("fpEKP DESC,fpMenge ASC,LagerObjektID ASC");
                }
				else if(lhs == Lagerhaltungsstrategien.FIFO)
				{
					sqlWheres.Append("LagerObjektID ASC");
				}
				else if(lhs == Lagerhaltungsstrategien.LIFO)
				{
					sqlWheres.Append("LagerObjektID DESC");
				}
				else
				{
					throw new NotSupportedException();
				}
				// LEOs are loaded in pages of 20: page n uses LIMIT n*20,20, so page 0 is LIMIT
				// 0,20 and page 1 is LIMIT 20,20. The loop ends after a page shorter than 20 or
				// once the quantity is covered.
				int maxL = 20;
				bool xitPall = false;
                int n = 0;
                decimal tmpMenge = menge;
                do
                {
					LEOList pal = LagerEinzelobjekt.LoadMultipleDataSets(sqlWheres.ToString() + string.Format("\r\n LIMIT {0},{1}",n*maxL,maxL+""));
					n++;

					if(pal.Count < maxL)
					{
						xitPall = true;
					}
					
					foreach(LagerEinzelobjekt paf in pal)
					{
						// Each LEO either covers the rest and the loop stops, or it is emptied to
						// 0 and the rest carries on. Example: need 25 from 10, 8 and 12 leaves 0,
						// 0 and 5. Every draw is first reported to the allocation object when one
						// is given.
						if(paf.Menge - tmpMenge >= 0)
						{
                            if (zuo != null)
                            {
                                zuo.Create(paf.ID, tmpMenge);
                            }
                            paf.Menge -= tmpMenge;
							paf.Save();
							tmpMenge = 0;
							xitPall = true;
							break;
						}
						else
						{
							if(paf.Menge - tmpMenge < 0)
							{
                                tmpMenge -= paf.Menge;
                                if (zuo != null)
                                {
                                    zuo.Create(paf.ID, paf.Menge);
                                }
                                paf.Menge = 0;
								paf.Save();
							}
						}
                    }
				}
				while (!xitPall);

				// The variant stock is reduced by the full quantity even if the LEOs held less;
				// the uncovered part becomes a negative LEO below.
				lv.BestandAnpassen(-menge);
                // Without an allocation object the movement carries no numbers; with one, its
                // serial, charge, drawing number, version and container number are booked.
                if (zuo == null)
                {
                    Lagerbewegung.LagerBewegungBuchen(conn, menge, alterBestand, lagerPlatz, bewegungsobjekt, artikel, "", "", "", "", "", false);
                }
                else
                {
                    Lagerbewegung.LagerBewegungBuchen(conn, menge, alterBestand, lagerPlatz, bewegungsobjekt, artikel, zuo.Serial, zuo.Charge,
                                                  zuo.Zeichnungsnummer, zuo.Version, zuo.Gebindenummer, false);
                }
                // Any rest is recorded as a LEO with negative quantity on the same place. Example:
                // need 25 with 18 available gives a LEO of −7 valued at ekp, reported to the
                // allocation object with 7.
                if (tmpMenge > 0)
                {
                    LagerEinzelobjekt lasLEO = LagereinzelobjektErzeugen(artikel, lagerPlatz, -tmpMenge, "","", "", "", ekp);
                    if (zuo != null)
                    {
                        zuo.Create(lasLEO.ID, tmpMenge);
                    }
                }
                // Cleanup is skipped for relocations and inventory movements.
                if (!bewegungsobjekt.Umlagerung &&  bewegungsobjekt.Bewegungsbereich != Bewegungsbereich.Inventur)
                    LagerEinzelobjekt.LöscheUnbenutzteObjekte(artikel.ID, artikel.BasisArtikel);
                trans.Commit();
			}
			catch(Exception ex)
			{
				if(trans != null)
					trans.Rollback();
				throw ex;
			}
		}

        /// <summary>
        /// Same as Auslagern_Inv with the chosen strategy, but without an allocation object,
        /// provision partner or EKP; negative quantities are rejected.
        /// </summary>
        public static void Auslagern_Inv2(Artikel artikel, LagerPlatz lagerPlatz, Lagerhaltungsstrategien lhs, decimal menge, Bewegungsobjekt bewegungsobjekt)
        {
            if (menge < 0)
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Menge darf nicht negativ sein."));
            Auslagern_Inv(artikel, lagerPlatz, lhs, menge, 0, bewegungsobjekt, null, null);
        }

        /// <summary>
        /// Auslagern von Material aus dem Lager für die Inventur.
        /// </summary>
        /// <param name="artikel">Der Artikel zum auslagern</param>
        /// <param name="lagerPlatz">Der Lagerplatz zum auslagern</param>
        /// <param name="lagereinzelobjektID">Die lagerobjektid</param>
        /// <param name="menge">Die Menge</param>
        /// <param name="bewegungsobjekt">Das Lagerbewegungsobjekt</param>
        public static bool Auslagern_Inventur(Artikel artikel, LagerPlatz lagerPlatz, int lagereinzelobjektID, decimal menge, Bewegungsobjekt bewegungsobjekt, bool IgnoreLostLEO)
        {
            // Takes a quantity from one specific LEO given by ID. It returns false when the
            // article has no stock keeping, or when the LEO has vanished and IgnoreLostLEO is set,
            // and true after a successful booking. The connection comes from the user of the
            // place's location, not from the current user.
            if (!artikel.BasisArtikel.Bestandführung)
            {
                return false;
            }

            decimal bestandKBS = 0m;
            // An empty customer list means that provision stock is not considered.
            LagerVariante lagerVariante = CheckAuslagernArguments(artikel, lagerPlatz, menge, bewegungsobjekt, new int[0], out bestandKBS);
            User user = lagerPlatz.LagerBereich.Lager.User;
            DB_Connection connection = user.Datenbankverbindung;
            IDbTransaction transaction = null;
            bool success = false;
            try
            {
                transaction = connection.BeginTransaction();

                decimal bestandNeu = 0;
                string Serial;
                string Charge;
                try
                {
                    // FOR UPDATE locks the LEO row until the transaction ends, so its quantity
                    // cannot change between reading and writing it.
                    using (IDataReaderEx reader = connection.getResultReaderEx("SELECT aSeriennummer,aChargennummer,fpMenge,fpEKP FROM lagereinzelobjekte WHERE LagerObjektID=" + lagereinzelobjektID + " FOR UPDATE"))
                    {
                        if (reader.Read())
                        {
                            bestandNeu = reader.GetDecimal("fpMenge");
                            decimal EK = reader.GetDecimal("fpEKP");
                            Serial = reader.GetString("aSeriennummer");
                            Charge = reader.GetString("aChargennummer");
                        }
                        else
                        {
                            if (IgnoreLostLEO)
                            {
                                //das Objekt wurde zwischenzeitlich gelöscht --> hier Abbruch dieser Aktion und Commit (Ok, da hier noch nichts geschrieben wurde)
                                transaction.Commit();
                                success = true;
                                // success is set so that the finally block does not roll back the
                                // already committed transaction.
                                return false;
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while reading, including a missing row without IgnoreLostLEO, is
                    // turned into a record-not-found exception. The outer handler passes it on
                    // unchanged, while other errors become an ApplicationException.
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Fehler beim Lesen aus Lagereinzelobjekt#{0} aufgetreten.", lagereinzelobjektID));
                }

                // The stock is captured before BestandAnpassen, so that the movement shows the
                // previous value.
                decimal bestandAlt = lagerVariante.Bestand;
                lagerVariante.BestandAnpassen(-menge);

                Lagerbewegung.LagerBewegungBuchen(connection, menge, bestandAlt, lagerPlatz,
                                                          bewegungsobjekt, artikel, Serial, Charge,
                                                          "", "", "", false);

                // Example: a LEO of 5 with menge 5 is deleted; with menge 3, its quantity is
                // updated to 2. A larger menge writes a negative quantity, since no check limits
                // it.
                decimal newMenge = bestandNeu - menge;
                if (newMenge == 0)
                {
                    LagerEinzelobjekt.Delete(user, lagereinzelobjektID);
                }
                else
                {
                    connection.UpdateValues("lagereinzelobjekte", "LagerObjektID=" + lagereinzelobjektID, new Parameter("fpMenge", newMenge));
                }
                // Cleanup is skipped for relocations and inventory movements.
                if (!bewegungsobjekt.Umlagerung && artikel != null && bewegungsobjekt.Bewegungsbereich != Bewegungsbereich.Inventur)
                    LagerEinzelobjekt.LöscheUnbenutzteObjekte(artikel.ID, artikel.BasisArtikel);
                transaction.Commit();
                success = true;
            }
            catch (ZephirRecordNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Auslagern im Lagereinzelobjekt#{0} aufgetreten.", lagereinzelobjektID));
            }
            finally
            {
                // Rollback runs only when the work did not finish; the IgnoreLostLEO path has
                // already committed and set success.
                if (!success && transaction != null)
                    transaction.Rollback();
            }
            return true;
        }

        /// <summary>
        /// Property zum Setzen, ob die Lagerbestandswarnungen (in Situationen, in denen fachlich eine Warnung auftritt) ignoriert werden sollen
        /// Kann z.B. benötigt werden, wenn in bestimmten Prozessen eine weitere Klammerung notwendig wird, d.h. z.B. beim Stornieren in einer
        /// "WaWi_Action" und innerhalb davon "Aus_lagern" (hier findet eine Warnung statt, falls Bestand<0)
        /// </summary>
        public static bool LagerbestandsWarnungIgnorieren
        {
            get
            {
                return lagerbestandsWarnungIgnorieren;
            }
            set
            {
                lagerbestandsWarnungIgnorieren = value;
            }
        }
        private static bool lagerbestandsWarnungIgnorieren = false;
        /// <summary>
        /// Applies when warnings are suppressed and negative stock is not allowed. If true,
        /// CheckAuslagernArguments throws LagerbestandWirdNegativException; if false, it only
        /// records the capped quantity in LetzteWarnung.
        /// </summary>
        public static bool TrotzdemAusnahmeWerfen = false;

        /// <summary>
        /// Static and shared: it holds the outcome of the most recent CheckAuslagernArguments call
        /// of any booking, using the constants declared at the top.
        /// </summary>
        public static int LetzteWarnung = 0;

        /// <summary>
        /// Set from the article's ToString at the start of each withdrawal check, together with
        /// LetzteWarnung.
        /// </summary>
        public static string LetzterArtikel = "";

        /// <summary>
        /// Gibt an, ob Lager- und Artikelsperren beim Einlagern beachtet werden.
        /// </summary>
        public static bool LagersperreAktiv = true;

        /// <summary>
        /// Gibt an, ob beim Buchen auf einen Artikel in der Inventur (Inventursperre) ein Hinweis erscheint.
        /// </summary>
        public static bool inventurmeldunganzeigen = true;

        /// <summary>
        /// Ermittelt alle Ids der Kunden, die als Zuständig eines Beistellungsartikels gelten können. Es handelt sich immer um denselben Kunden, es sei denn, es liegt ein Unterauftrag im Fertigungsauftrag
        /// vor, in diesem Fall wird der im Lager vorsehende Beistellartikel auch für andere Kunden freigegeben, die dem Ober-Fertigungsauftrag zugeordnet sind.
        /// </summary>
        /// <returns>Die KundenIDs.</returns>
        private static int[] GetKundenIDsFürBeistellungen(int FertigungsauftragsID)
        {
            // Collects the customers of the order first. It then follows Root links upward until a
            // row is missing, has root 0, or points at itself. Example: order 30 with root 20, and
            // 20 with root 10, where 10 is its own root, ends with tmpFaRoot = 10. The customers
            // of 30 and 10 are merged without duplicates; those of the middle order 20 are not
            // read.
            List<int> collKundenIDs = new List<int>();
            
            using (IDataReaderEx r1 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT KundenID FROM feauftragbelegzuordnung WHERE FeAuftragID=" + FertigungsauftragsID))
            {
                while (r1.Read())
                {
                    collKundenIDs.Add(r1.GetInt32("KundenID"));
                }
            }
            int tmpFaID = FertigungsauftragsID;
            int tmpFaRoot = 0;

            while (tmpFaID != 0)
            {
                using (IDataReaderEx r1 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT Root FROM fertigungsauftrag WHERE (NOT AuftragID=root) AND AuftragID=" + tmpFaID))
                {
                    if (r1.Read() && r1.GetNullsafeInt("root") != 0)
                    {
                        tmpFaRoot = r1.GetInt32("root");
                        tmpFaID = tmpFaRoot;
                    }
                    else
                    {
                        tmpFaID = 0;
                        break;
                    }
                }
            }

            // For a top-level order no parent row exists, tmpFaRoot stays 0, and only the order's
            // own customers are returned.
            if (tmpFaRoot != 0 && tmpFaRoot != FertigungsauftragsID)
            {
                using (IDataReaderEx r2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT KundenID FROM feauftragbelegzuordnung WHERE FeAuftragID=" + tmpFaRoot))
                {
                    while (r2.Read())
                    {
                        if (!collKundenIDs.Contains(r2.GetInt32("KundenID")))
                            collKundenIDs.Add(r2.GetInt32("KundenID"));
                    }
                }
            }

            return collKundenIDs.ToArray();
        }

        /// <summary>
        /// Gibt die Lagerbestand eines Artikels '(artikel) in einem angegebenen Lagerplatz() zurück. Falls unter diesem Lagerplatz keine Zeile gefunden wird, wird eine neue Zeile angelegt.
        /// </summary>
        /// <param name="Lagerplatz">Lagerplatz</param>
        /// <param name="artikel">Artikel</param>
        /// <returns></returns>
        private static LagerVariante GetLagerVariante(LagerPlatz Lagerplatz, Artikel artikel)
        {
            // A null scalar means there is no row for this variant on this place, so the
            // LagerVariante is built from the article and place instead of being loaded by ID.
            object varianteID = User.Current.Datenbankverbindung.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + artikel.VariantenID + " AND LagerplatzID=" + Lagerplatz.ID);
            if (varianteID == null)
            {
                return new LagerVariante(artikel, Lagerplatz);
            }
            else
            {
                return new LagerVariante(artikel, Convert.ToInt32(varianteID));
            }
        }

        /// <summary>
        /// Belegnummer 0 stands for every open order.
        /// </summary>
        public static void UpdateBelegeLieferbarkeit()
        {
            UpdateBelegeLieferbarkeit(0);
        }

        public static void UpdateBelegeLieferbarkeit(int belegID)
        {
            //ggfs. Transaktion wiederholen, falls Deadlock
            int timeout = 10;
            // Turns true only after a successful commit; it both ends the loop and tells the
            // finally block not to roll back.
            bool trying = false;

            string SQLAlso;

            DB_Connection conn = User.Current.Datenbankverbindung;
            while (!trying)
            {
                try
                {
                    // With a given ID, each statement is limited to that document; with 0, all
                    // qualifying orders are updated.
                    SQLAlso = (belegID == 0) ? "" : " and b.BelegID=" + belegID;

                    conn.BeginTransaction();
                    // Positions whose quantity has been fully called off are set to 0. The
                    // following statements only touch positions where the two quantities differ,
                    // so these stay at 0.
                    User.Current.Datenbankverbindung.nonquery(@"
				update einkaufbeleg b, bestellungartikelpositionen p						
				set p.lieferfertig = 0
				where p.bestellungID=b.BelegID 
				and bvorgangabgeschlossen=0 and b.bWareErhalten=0 and b.bgeschuetzt=0  
				and b.belegtyp=" + (int)BelegTyp.Bestellung + SQLAlso + " and p.fpMenge=p.fpAbgerufeneMenge");


                    // Other positions get the variant's stock.
                    User.Current.Datenbankverbindung.nonquery(@"
				update einkaufbeleg b, bestellungartikelpositionen p						
				join varianten v on v.variantenID=p.artikeliD
				join basisartikel ba on ba.basisartikelID=v.basisartikelID
				set p.lieferfertig = v.fpbestand
				where p.bestellungID=b.BelegID 
				and bvorgangabgeschlossen=0 and b.bWareErhalten=0 and b.bgeschuetzt=0  
				and b.belegtyp=" + (int)BelegTyp.Bestellung + SQLAlso + " and p.fpMenge!=p.fpAbgerufeneMenge");

                    // A correlated subquery over the components of the position's bill of
                    // material. Each component's stock is divided by its quantity with integer
                    // division, and the smallest result is taken. Example: components needing 2
                    // and 3 with stocks 9 and 7 give min(4, 2) = 2.
                    string sqlPositionsLT30 = @"
				select min(v.fpbestand div sp1.fpmenge)
				from stklst_positionen sp1
				join varianten v on v.variantenID=sp1.artikeliD
				join basisartikel ba on ba.basisartikelID=v.basisartikelID
				where sp1.StuecklistenID=p.StuecklisteID";

                    // Overwrites the stock value set in the previous statement for positions of
                    // type Stückliste with the buildable count from the subquery.
                    User.Current.Datenbankverbindung.nonquery(@"
				update einkaufbeleg b,bestellungartikelpositionen p						
				set p.lieferfertig=(" + sqlPositionsLT30 + @")
				where p.bestellungID=b.BelegID				
				and bvorgangabgeschlossen=0 and b.bWareErhalten=0 and b.bgeschuetzt=0 
				and p.ePositionsTyp=" + (int)PositionsTyp.Stückliste + @" and b.belegtyp=" + (int)BelegTyp.Bestellung + SQLAlso + " and p.fpMenge!=p.fpAbgerufeneMenge");

                    // For nested bill-of-material lines, the stock of the inner component is
                    // divided by the product of both quantities. Example: stock 20, outer quantity
                    // 2 and inner quantity 3 give 20 div 6 = 3.
                    User.Current.Datenbankverbindung.nonquery(@"
				update einkaufbeleg b,bestellungartikelpositionen p						
				join stklst_positionen sp1 on sp1.StuecklistenID=p.StuecklisteID 
				join stklst_positionen sp2 on sp1.art=20
				join varianten v on v.variantenID=sp2.artikelID
				join basisartikel ba on ba.basisartikelID=v.basisartikelID
				set p.lieferfertig = v.fpbestand div (sp1.fpmenge * sp2.fpmenge)
				where p.bestellungID=b.BelegID				
				and bvorgangabgeschlossen=0 and b.bWareErhalten=0 and b.bgeschuetzt=0
				and b.belegtyp=" + (int)BelegTyp.Bestellung + SQLAlso + " and p.fpMenge!=p.fpAbgerufeneMenge and sp2.StuecklistenID=sp1.artikelID");
                    // Sets the order-level flag from the positions' lieferfertig values, which
                    // were written in the statements above, so this step must run last.
                    User.Current.Datenbankverbindung.nonquery(@"
				update einkaufbeleg b,bestellungartikelpositionen p						
				set b.bLieferfertig = p.lieferfertig > 0 
				where p.bestellungID=b.BelegID				
				and bvorgangabgeschlossen=0 and b.bWareErhalten=0 and b.bgeschuetzt=0
				and b.belegtyp=" + (int)BelegTyp.Bestellung + SQLAlso);

                    conn.Commit();
                    trying = true;
                }
                catch (ZephirDeadLockException)
                {
                    // A deadlock retries the whole set of statements; the first ten deadlocks are
                    // retried, and the eleventh is thrown. The finally block rolls back each
                    // failed attempt before the next one starts. Other exceptions also roll back
                    // and propagate at once.
                    if (timeout-- <= 0)
                        throw;
                }
                finally
                {
                    if (!trying)
                    {
                        conn.Rollback();
                    }
                }
            }
        }


        /// <summary>
        /// Applies only to numbers managed in stock and sale. A missing storage object, or a value
        /// that is empty or only whitespace, throws before any booking starts.
        /// </summary>
        private static void CheckNummernpflichtigeLeo(Artikel artikel, ILagerObjekt lagerObjekt)
        {
            BasisArtikel baseArtikel = artikel.BasisArtikel;
            if (baseArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
            {
                if (lagerObjekt == null || string.IsNullOrEmpty(lagerObjekt.Serial) || lagerObjekt.Serial.TrimEnd() == "")
                {
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Artikel '{0} {1}' benötigt eine Eingabe von Seriennummern.", artikel.Artikelnummer, artikel.Bezeichnung));
                }
            }
            if (baseArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
            {
                if (lagerObjekt == null || string.IsNullOrEmpty(lagerObjekt.Charge) || lagerObjekt.Charge.TrimEnd() == "")
                {
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Artikel '{0} {1}' benötigt eine Eingabe von Chargennummern.", artikel.Artikelnummer, artikel.Bezeichnung));
                }
            }
            if (baseArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
            {
                if (lagerObjekt == null || string.IsNullOrEmpty(lagerObjekt.Zeichnungsnummer) || lagerObjekt.Zeichnungsnummer.TrimEnd() == "")
                {
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Artikel '{0} {1}' benötigt eine Eingabe von Zeichnungsnummern.", artikel.Artikelnummer, artikel.Bezeichnung));
                }
            }

        }

        /// <summary>
        /// The order of checks matters. A missing place and area or location locks throw first,
        /// though only while LagersperreAktiv is set. Maximum, capacity and inventory only raise
        /// notifications. Then the variant lock, a non-positive quantity, and a place reserved for
        /// another article throw. As a result, warnings can appear before the quantity error.
        /// </summary>
        private static LagerVariante CheckEinlagernArguments(Artikel artikel, LagerPlatz lagerPlatz, decimal menge, Bewegungsobjekt bewegungsobjekt)
        {
            if (lagerPlatz == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Ziellager für '{0}' ({1}) festlegen.", artikel.Bezeichnung, artikel.Artikelnummer));
            if (lagerPlatz.LagerSperre && LagersperreAktiv)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Das Lager ist gesperrt!\nEs dürfen keine Lagerbewegungen stattfinden!\nArtikelNr.: {0} Lager: {1}", artikel.Artikelnummer,lagerPlatz.LagerBereich.Lager.ToString()));
            if (lagerPlatz.LagerBereichSperre && LagersperreAktiv)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Lagerbereich ist gesperrt!\nEs dürfen keine Lagerbewegungen stattfinden!\nArtikelNr.: {0} Lager: {1}", artikel.Artikelnummer,lagerPlatz.LagerBereich.ToString()));
            LagerVariante lagerVariante = GetLagerVariante(lagerPlatz, artikel);
            // Example: maximum 100, stock 95 and menge 10 give 105 > 100, which triggers a
            // notification, and the booking still continues.
            if (lagerVariante.Max != 0)
            {
                if (lagerVariante.Bestand + menge > lagerVariante.Max)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels '{0}' ({1}) befindet sich über dem Maximum.", artikel.Bezeichnung, artikel.Artikelnummer));
                }
            }
            if (lagerPlatz.Kapazität != 0)
            {
                // Capacity is only checked when the place has an assigned article, and it is
                // measured with that article's stock on the place, not with the incoming
                // article's.
                if (lagerPlatz.Artikel != null &&
                    lagerPlatz.BestandFürVariante(lagerPlatz.Artikel.VariantenID) + menge > lagerPlatz.Kapazität)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Bestand des Artikels '{0}' ({1}) im Lagerplatz {2} überschreitet die Lagerplatzkapazität.",
                                                        artikel.Bezeichnung, artikel.Artikelnummer, lagerPlatz.Nummer));
                }
            }
            if (lagerVariante.Inventursperre && bewegungsobjekt.Bewegungsbereich != Bewegungsbereich.Inventur && inventurmeldunganzeigen)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Der Artikel '{0}' (in dem angegebenem Lager) befindet sich gerade in der Inventur. Es kann zu Fehlern bei der Zählung kommen.", artikel.Bezeichnung));
            }
            if (lagerVariante.Gesperrt && LagersperreAktiv)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Aktion kann nicht ausgeführt werden, da das Lager für den Artikel '{0}' ({1}) gesperrt wurde.", artikel.Bezeichnung, artikel.Artikelnummer));
            if (menge <= 0)
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Menge für den Artikel '{0}' ({1}) muss größer 0 sein.", artikel.Bezeichnung, artikel.Artikelnummer));
            //prüfen, ob der Artikel auf einen andren Artikel vorbelegt wurde
            if (artikel.BasisArtikel.LagerplatzFührung && lagerPlatz.Artikel != null && lagerPlatz.Artikel.ID != artikel.ID)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie können den Artikel '{0}' ({1}) nicht in diesen Lagerplatz einlagern, da er bereits für einen anderen Artikel reserviert ist.", artikel.Bezeichnung, artikel.Artikelnummer));
            }
            return lagerVariante;
        }

        private static LagerVariante CheckAuslagernArguments(Artikel artikel, LagerPlatz lagerPlatz, decimal menge, Bewegungsobjekt bewegungsobjekt, int[] kbsKundenIDs, out decimal bestandKBS)
        {
            // Resets the shared warning state that describes this call's result.
            LetzterArtikel = artikel.ToString();
            LetzteWarnung = 0;

            if (lagerPlatz == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Ziellager für '{0}' ({1}) festlegen.", artikel.Bezeichnung, artikel.Artikelnummer));
            // Unlike the intake check, these locks ignore LagersperreAktiv and always stop a
            // withdrawal.
            if (lagerPlatz.LagerSperre)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Das Lager ist gesperrt!\nEs dürfen keine Lagerbewegungen stattfinden!\nArtikelNr.: {0} Lager: {1}", artikel.Artikelnummer, lagerPlatz.LagerBereich.Lager.ToString()));
            if (lagerPlatz.LagerBereichSperre)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Lagerbereich ist gesperrt!\nEs dürfen keine Lagerbewegungen stattfinden!\nArtikelNr.: {0} Lager: {1}", artikel.Artikelnummer, lagerPlatz.LagerBereich.ToString()));

            if (menge <= 0)
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Menge für den Artikel '{0}' ({1}) muss größer null sein.", artikel.Bezeichnung, artikel.Artikelnummer));

            LagerVariante lagerVariante = GetLagerVariante(lagerPlatz, artikel);
            if (lagerVariante.Gesperrt)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Aktion kann nicht ausgeführt werden, da das Lager für den Artikel '{0}' ({1}) gesperrt wurde.", artikel.Bezeichnung, artikel.Artikelnummer));

            // Only customer-provided places use the per-customer stock; on supplier-provided
            // places the variant's whole stock is used. A first customer ID of 0 also falls back
            // to the variant's stock.
            bool Beistellung = lagerPlatz.IsKundenbeistellung;
            decimal alterBestand = lagerVariante.Bestand;

            if (Beistellung && kbsKundenIDs.Length > 0 && kbsKundenIDs[0] != 0)
            {
                StringBuilder queryString = new StringBuilder();
                // Counts only LEOs of the listed customers that are not bound to a production
                // position. The trailing comma becomes ')', so {7, 11} gives "IN (7,11)".
                queryString.AppendFormat("SELECT SUM(leo.fpMenge) AS Menge FROM lagereinzelobjekte leo JOIN lagerplatz p USING (LagerplatzID) WHERE p.LagerplatzID={0} AND leo.xNullMengeFlag=0 AND leo.VariantenID={1} AND leo.FAPID IS NULL AND leo.LieferantID IN (",lagerPlatz.ID,artikel.VariantenID);
                foreach (int kundenID in kbsKundenIDs)
                {
                    queryString.AppendFormat("{0},",kundenID);
                }
                queryString[queryString.Length - 1] = ')';
                object o = User.Current.Datenbankverbindung.getScalar(queryString.ToString());
                alterBestand = o == null ? 0 : Convert.ToDecimal(o);
            }
            //Ende Beistellung

            

			if(lagerVariante.Min != 0)
			{
                // Example: stock 12, withdrawal 5 and minimum 10 give 7 < 10, so a notification
                // appears unless warnings are suppressed. LetzteWarnung becomes 1 either way.
                if (alterBestand - menge < lagerVariante.Min && !LagerbestandsWarnungIgnorieren)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels '{0}' ({1}) befindet sich unter dem Minimumbestand.", artikel.Bezeichnung, artikel.Artikelnummer));
                }
                if (alterBestand - menge < lagerVariante.Min)
                    LetzteWarnung = 1;
			}
            if (lagerVariante.Inventursperre && bewegungsobjekt.Bewegungsbereich != Bewegungsbereich.Inventur && inventurmeldunganzeigen)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Der Artikel '{0}' befindet sich in dem angegebenem Lager gerade in der Inventur. Es kann zu Fehlern bei der Zählung kommen.", artikel.Bezeichnung));
            }
            // When stock would go negative and negative stock is not allowed, an exception is
            // thrown, unless warnings are suppressed and TrotzdemAusnahmeWerfen is false; then the
            // quantity is only capped. menge is a value parameter, so the cap only decides
            // LetzteWarnung, and the caller keeps its quantity. When negative stock is allowed,
            // only articles with the warning flag record UNTERNULLBESTAND and may notify.
            if (alterBestand - menge < 0)
            {
                if (!artikel.BasisArtikel.NegativbestandZulassen)
                {
                    if (LagerbestandsWarnungIgnorieren)
                    {
                        if (!TrotzdemAusnahmeWerfen)
                        {
                            menge = alterBestand;
                            // Example: stock 0 gives KEINEENTNAHME; stock 3 for a withdrawal of 5
                            // gives UNTERMINDESTBESTAND.
                            LetzteWarnung = menge == 0m ? KEINEENTNAHME : UNTERMINDESTBESTAND;
                        }
                        else
                        {
                            if (Beistellung)
                                throw new LagerbestandWirdNegativException(artikel, lagerPlatz, Sprachtools.Translate("Der Bestand des Kundenbeistellartikels {0} im angegebenen Lager reicht nicht aus.", artikel.Nummer));
                            throw new LagerbestandWirdNegativException(artikel, lagerPlatz);
                        }
                    }
                    else
                    {
                        if (Beistellung)
                            throw new LagerbestandWirdNegativException(artikel, lagerPlatz, Sprachtools.Translate("Der Bestand des Kundenbeistellartikels {0} im angegebenen Lager reicht nicht aus.", artikel.Nummer));
    					throw new LagerbestandWirdNegativException(artikel, lagerPlatz);
                    }
                }
                else
                {
                    if (artikel.BasisArtikel.Negativbestandwarnung)
                    {
                        LetzteWarnung = UNTERNULLBESTAND;
                        if (!LagerbestandsWarnungIgnorieren)
                        {
                            if (Beistellung)
                                ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0} reicht nicht aus.", artikel.Artikelnummer));
                            else if (bewegungsobjekt.Negativwarnung)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0} wird negativ.", artikel.Artikelnummer));
                                // Clearing the flag on the Bewegungsobjekt shows the
                                // negative-stock notice once per movement object, even across
                                // several calls with it.
                                bewegungsobjekt.Negativwarnung = false;
                            }
                        }
                    }
                }
            }
            // Reports the provision stock for a matching provision place, and the variant's stock
            // otherwise.
            bestandKBS = alterBestand;
            return lagerVariante;
        }

        /// <summary>
        /// As with LEOTyp.Bestand. mindAnbruch is the documents' Kardex flag (minimum opening quantity); this class
        /// books the same way with or without it.
        /// </summary>
        public static int Aus_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, bool mindAnbruch)
        {
            return Aus_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen, was er tut. 
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">EinkaufDaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Aus_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option = Option.Normal)
        {
            return Aus_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen, was er tut. 
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">EinkaufDaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Aus_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, LEOTyp LeoTyp)
        {
            // The source place is chosen in this order: the place of a BOM single object, the
            // previous position's place for an extended position object, the article object's
            // origin place, then its current place. For a BOM position with no place, the default
            // store from the storage setup is used.
            LagerPlatz lp;
            ILagerObjekt lo = AO.LagerObjekt;
            // Bei einer Beistellung in Stückliste ist der Lagerplatz der beistellung als lp eingelagert
            if (lo is WaWi.Stückliste.SingleObject)
            {
                lp = ((WaWi.Stückliste.SingleObject)lo).Lagerplatz;
            }
            else if (lo is IPositionsEinzelObjekt_Ex)
            {
                lp = ((IPositionsEinzelObjekt_Ex)lo).LagerplatzVgPos;
            }
			else
			{
				lp = AO.UrsprungsLagerPlatz;
			}
            if (lp == null)
            {
                lp = AO.LagerPlatz;
                if (lp == null && AO.LagerplanungsObjekt is WaWi.Stückliste.StücklistenPosition)
                {
                    lp = LagerEinrichtung.GetEinrichtung().Standardlager;
                }
            }
            
            
            // Undoing a withdrawal books the quantity back in. The partner is the storage object's
            // supplier, falling back to the given partner, and is null when there is no storage
            // object. A normal withdrawal writes the accumulated purchase value into
            // AO.KummulierterEKPentnahme.
            if (Option == Option.Rückgängig)
				return Ein_lagern(AO.Artikel,lp,AO.LagerObjekt,(AO.LagerplanungsObjekt == null) ? PositionsTyp.ArtikelPosition : AO.LagerplanungsObjekt.Positionstyp,null,Bewegungsobjekt,AO.Menge,(AO.LagerObjekt != null) ? (AO.LagerObjekt.Lieferant ?? Geschäftspartner) : null,Option, LeoTyp);
            else
				return Aus_Um_lagern(AO.Artikel,lp,null,AO.LagerObjekt,EinkaufDaten, (AO.LagerplanungsObjekt == null) ? PositionsTyp.ArtikelPosition : AO.LagerplanungsObjekt.Positionstyp,Bewegungsobjekt,AO.Menge,Geschäftspartner,Option, out AO.KummulierterEKPentnahme, LeoTyp);
        }

        /// <summary>
        /// As with LEOTyp.Bestand. mindAnbruch is the documents' Kardex flag (minimum opening quantity); this class
        /// books the same way with or without it.
        /// </summary>
        public static int Um_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, bool mindAnbruch)
        {
            return Um_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen was er tut.
        /// Umlagert für eine Artikelposition vor einem  Beleg aus
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">Einkaufdaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Um_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option = Option.Normal)
        {
            return Um_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen was er tut.
        /// Umlagert für eine Artikelposition vor einem  Beleg aus
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">Einkaufdaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Um_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, LEOTyp LeoTyp)
        {
            // Q is the source and Z the target. A normal relocation moves from the origin place,
            // or from the previous position's place for extended position objects, to
            // AO.LagerPlatz. Rückgängig swaps them and moves the goods back.
            LagerPlatz Q;
            LagerPlatz Z;
			if(AO.LagerObjekt == null || !(AO.LagerObjekt is IPositionsEinzelObjekt_Ex))
			{
                if (Option == Option.Rückgängig)
                {
                    Q = AO.LagerPlatz;
                    Z = AO.UrsprungsLagerPlatz;
                }
				else
				{
                    Q = AO.UrsprungsLagerPlatz;
					Z = AO.LagerPlatz;
				}
			}
			else
			{
				IPositionsEinzelObjekt_Ex PEO = AO.LagerObjekt as IPositionsEinzelObjekt_Ex;

				if (Option == Option.Rückgängig)
				{
					Q = AO.LagerPlatz;
					Z = PEO.LagerplatzVgPos;
				}
				else
				{
					Q = PEO.LagerplatzVgPos;
					Z = AO.LagerPlatz;
				}
			}
            return Aus_Um_lagern(AO.Artikel, Q, Z, AO.LagerObjekt, EinkaufDaten, (AO.LagerplanungsObjekt == null) ? PositionsTyp.ArtikelPosition : AO.LagerplanungsObjekt.Positionstyp, Bewegungsobjekt, AO.Menge, Geschäftspartner, Option, out AO.KummulierterEKPentnahme, LeoTyp);
        }


        /// <summary>
        /// Resolves the partner used to filter and assign LEOs. Customer-provided places use the
        /// given partner, and supplier provisions use none. Inventory documents and the default
        /// place of the supplier provision store also use none. Purchase documents use the given
        /// partner, and all other documents use the supplier of the follow-position object, if any.
        /// A Belegtyp string that is not an enum name counts as a non-purchase document.
        /// </summary>
        private static Geschäftspartner GetGeschäftspartner(Geschäftspartner GP, LagerPlatz LP, string Belegtyp, FolgePositionsObjekt FPO, PositionsTyp PositionsTyp)
        {
            if (LP.IsKundenbeistellung)
                return GP;
            if (PositionsTyp == PositionsTyp.Lieferantenbeistellung || FPO != null && FPO.Position.PositionsTyp == PositionsTyp.Lieferantenbeistellung)
                return null;
            bool einkaufbeleg = false;
            if (Enum.IsDefined(typeof(BelegTyp), Belegtyp))
            {
                BelegTyp belegTyp = (BelegTyp)Enum.Parse(typeof(BelegTyp), Belegtyp);
                if (belegTyp == BelegTyp.Inventur || LP == Lager.GetLieferantenbeistellLager().DefaultLagerPlatz)
                    return null;
                einkaufbeleg = BelegTypen.IsEinkaufbeleg(belegTyp);
            }
            if (!einkaufbeleg)
            {
                if (FPO == null)
                    return null;
                return FPO.Lieferant;
            }
            return GP;
        }

        /// <summary>
        /// Aus_Um_lagern wie unten; display_Error: ein Fehler der Buchung wird gemeldet statt weitergegeben (Ergebnis 0),
        /// display_Success: die gebuchte Menge wird gemeldet. Ein Los führt diese Buchung nicht, zugehöriges_los_aktualisieren
        /// bleibt hier ohne Wirkung.
        /// </summary>
        public static int Aus_Um_lagern(Artikel Artikel, LagerPlatz LagerPlatzQ, LagerPlatz LagerPlatzZ, ILagerObjekt LagerObjekt, EinkaufDaten EinkaufDaten, PositionsTyp PositionsTyp, Bewegungsobjekt Bewegungsobjekt, decimal Menge, Geschäftspartner Geschäftspartner, Option Option, out decimal kummulierterEKPentnahme, LEOTyp LeoTyp, bool display_Error, bool display_Success, bool zugehöriges_los_aktualisieren)
        {
            // Wrapper that decides how errors and success are reported;
            // zugehöriges_los_aktualisieren is not read.
            kummulierterEKPentnahme = 0;
            int id;
            try
            {
                // The filter catches only when display_Error is set. Otherwise the exception
                // leaves the method unchanged, and the out value stays 0.
                id = Aus_Um_lagern(Artikel, LagerPlatzQ, LagerPlatzZ, LagerObjekt, EinkaufDaten, PositionsTyp, Bewegungsobjekt, Menge, Geschäftspartner, Option, out kummulierterEKPentnahme, LeoTyp);
            }
            catch (Exception ex) when (display_Error)
            {
                ZephirEvents.Notification(ex);
                return 0;
            }
            // The message reports the requested quantity, not any amount actually found.
            if (display_Success)
                ZephirEvents.Notification(Sprachtools.Translate("Es wurden {0} des Artikels '{1}' ({2}) gebucht.", Format.NKSMinAnzeige(Menge), Artikel.Bezeichnung, Artikel.Artikelnummer));
            return id;
        }

        /// <summary>
        /// Aus und Umlagern von Materialien auf und von Lagerplätzen.
        /// </summary>
        /// <param name="Artikel">Der Artikel</param>
        /// <param name="LagerPlatzQ">Der alter Lagerplatz, die Quelle.</param>
        /// <param name="LagerPlatzZ">Der neue Lagerplatz, das Ziel.</param>
        /// <param name="LagerObjekt">Das LagerObjekt, welches weiter propagiert werden soll. Bei Null wird ein neues angelegt.</param>
        /// <param name="EinkaufDaten">Die Einkaufdaten können zur Bewertung neuer LEO mit geggeben werden.</param>
        /// <param name="PositionsTyp">Der Positionstyp, der Artikel betrifft.</param>
        /// <param name="Bewegungsobjekt">Das Bewegungsobjekt.</param>
        /// <param name="Menge">Die Menge.</param>
        /// <param name="Geschäftspartner">Der aktuelle Geschäftspartner.</param>
        /// <param name="Option">Die Lageraktion bzw. Rückgängig.</param>
        /// <param name="kummulierterEKPentnahme"></param>
        /// <returns>Die ID für ein neu angelegtes LagerEinzelobjekt oder 0.</returns>
		public static int Aus_Um_lagern(Artikel Artikel, LagerPlatz LagerPlatzQ, LagerPlatz LagerPlatzZ, ILagerObjekt LagerObjekt, EinkaufDaten EinkaufDaten, PositionsTyp PositionsTyp, Bewegungsobjekt Bewegungsobjekt, decimal Menge, Geschäftspartner Geschäftspartner, Option Option, out decimal kummulierterEKPentnahme, LEOTyp LeoTyp)
		{
            if (Artikel == null)
            {
                throw new ArgumentNullException("Es wurde kein Artikel übergeben.");
            }
            if (LagerPlatzQ == null)
                throw new ArgumentException(Sprachtools.Translate("Es wurde kein Ausgangslager für den Artikel '{0}' ({1}) übergeben.", Artikel.Bezeichnung, Artikel.Artikelnummer));
			// Two null targets are impossible here because a null source has already thrown; with
			// a null target, this is a plain withdrawal.
			if(LagerPlatzQ == LagerPlatzZ)
			{
                throw new ArgumentException(Sprachtools.Translate("ABBRUCH: Ausgangs- und Ziellager für die Umlagerung des Artikels '{0}' ({1}) sind gleich.", Artikel.Bezeichnung, Artikel.Artikelnummer));
			}
		
            kummulierterEKPentnahme = 0;
		    // A negative quantity reverses the direction. With no target, it becomes an intake of
		    // the absolute amount into the source. With a target, source and target are swapped:
		    // moving −4 from A to B moves 4 from B to A.
		    if(Menge < 0)
		    {
                if (LagerPlatzZ == null)
                    return Ein_lagern(Artikel, LagerPlatzQ, LagerObjekt, PositionsTyp, EinkaufDaten, Bewegungsobjekt, decimal.Negate(Menge), Geschäftspartner, Option, LeoTyp);
				LagerPlatz TMPX = LagerPlatzQ;
				LagerPlatzQ = LagerPlatzZ;
				LagerPlatzZ = TMPX;
                Menge = decimal.Negate(Menge);
		    }

            BasisArtikel baseArticle = Artikel.BasisArtikel;
            // Zero quantities and articles without stock keeping return 0 without any check or
            // booking.
            if (Menge == 0 || !baseArticle.Bestandführung)
                return 0;
		    // Articles without object management are searched in two stages. The value is written
		    // into the shared Bewegungsobjekt and stays there for later calls with it.
		    if (!baseArticle.Objektverwaltung)
		    {
		        Bewegungsobjekt.Stages = 2;
		    }
            
            string Serial;
            string Charge;
            string Zeichnungsnummer;
            string Version;
            CheckNummernpflichtigeLeo(Artikel, LagerObjekt);
            NummernNurImLager(Artikel, LagerObjekt, out Serial, out Charge, out Zeichnungsnummer, out Version);
            // einbuchen is true when there is no target, which makes this a plain removal;
            // ausbuchen marks a relocation to LagerPlatzZ.
            bool einbuchen = LagerPlatzZ == null;
            bool ausbuchen = !einbuchen;
            decimal bestandQ;
            // The source is checked for withdrawal and the target, if any, for intake. Both checks
            // may throw before the transaction starts.
            LagerVariante lagervarianteQ = CheckAuslagernArguments(Artikel, LagerPlatzQ, Menge, Bewegungsobjekt, Geschäftspartner == null ? new int[0] : new int[]{Geschäftspartner.ID}, out bestandQ);
            LagerVariante lagervarianteZ = einbuchen ? null : CheckEinlagernArguments(Artikel, LagerPlatzZ, Menge, Bewegungsobjekt);
            LagerEinzelobjekt leo;
            int IDLeoNeu = 0;
            DB_Connection conn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            IDbTransaction trans = null;

            try
            {
                // queryFoAndObject holds when any number is managed only at sale and more than one
                // stage runs; queryObjekt holds when any number management is active. Together
                // they decide whether a second, broader search stage makes sense.
                bool queryFoAndObject =
                    (baseArticle.SerienNrVerw == SerienNrVerw.Verkauf
                     || baseArticle.ChargenNrVerw == ChargenNrVerw.Verkauf
                     || baseArticle.ZeichnungsNrVerw == ZeichnungsNrVerw.Verkauf) && Bewegungsobjekt.Stages > 1;
                bool queryObjekt = !(baseArticle.SerienNrVerw == SerienNrVerw.Keine
                                     && baseArticle.ChargenNrVerw == ChargenNrVerw.Keine
                                     && baseArticle.ZeichnungsNrVerw == ZeichnungsNrVerw.Keine);

                decimal rMenge = Menge;
                decimal Kummuliert = 0;
                LEOList[] liLEOs = new LEOList[2];
                LEOList_Score[] ligScores = new LEOList_Score[2];

                // Collects the IDs found in stage 0 as "(12,15)" so that the next stage excludes
                // them; it is emptied when no exclusion applies.
                StringBuilder negExc = new StringBuilder("(");
                for (int stage = 0; stage < Bewegungsobjekt.Stages; stage++)
                {
                    // Stops once everything is allocated, and skips later stages for articles
                    // without number management.
                    if (rMenge == 0
                        || stage > 0 && !queryFoAndObject && !queryObjekt)
                        break;
                    
                    bool ROK = false;

                    LEOList lLeos_unused = null;
                    LagerPlatz suchPlatz = LagerPlatzQ ?? LagerPlatzZ;
                    // Stage numbers above 0 widen the search. Dates and EKP come from the storage
                    // object, or else from the purchase data; an EKP of −1 means neither was
                    // given.
                    liLEOs[stage] = LagerEinzelobjekt.Suchen2_Ext(Artikel, Serial, Charge, Zeichnungsnummer, Version, stage > 0, suchPlatz,
                        LagerObjekt == null ? (EinkaufDaten == null ? null : EinkaufDaten.EinkaufDatum) : LagerObjekt.EinkaufsDatum,
                        LagerObjekt == null ? null : LagerObjekt.HerstellungsDatum,
                        LagerObjekt == null ? null : LagerObjekt.VerfallsDatum,
                        LagerObjekt == null ? (EinkaufDaten == null ? -1 : EinkaufDaten.EKP) : LagerObjekt.EKP,
                        Menge, false, true, Bewegungsobjekt.Einkauf,
                        GetGeschäftspartner(Geschäftspartner, suchPlatz, Bewegungsobjekt.ZielBelegTyp, LagerObjekt as FolgePositionsObjekt, PositionsTyp),
                        LeoTyp, negExc.ToString(), out lLeos_unused, ref ligScores[stage], 0, false, false);
                    // Kummuliert is not reset between stages, so stage 1 adds to what stage 0
                    // found.
                    foreach (LagerEinzelobjekt cur in liLEOs[stage])
                    {
                        Kummuliert += cur.Menge;
                    }
                    // If the regular hits fall short, scored candidates are added to the list and
                    // to the total.
                    if (Menge > Kummuliert && Kummuliert >= 0 && ligScores[stage].Count > 0)
                    {
                        foreach (LEO_Score score in ligScores[stage])
                        {
                            Kummuliert += score.LEO.Menge;
                            liLEOs[stage].Add(score.LEO);
                        }
                    }
                    // When the total is still short and stage 0 is running for a numbered article,
                    // the found IDs are excluded and the next stage is tried. In the final stage,
                    // or without numbers, the booking throws. If negative stock is allowed, it
                    // throws only when the location's total stock exceeds the quantity; otherwise
                    // it warns once and continues.
                    if (Menge > Kummuliert && Kummuliert >= 0)
                    {
                        if (stage == 0 && (queryFoAndObject || queryObjekt))
                        {
                            foreach (LagerEinzelobjekt cur in liLEOs[0])
                            {
                                negExc.Append(cur.ID).Append(',');
                            }
                            negExc[negExc.Length - 1] = ')';
                        }
                        else
                        {
                            negExc.Length = 0;
                        }
                        if (stage == 0 && !queryFoAndObject && !queryObjekt || stage > 0)
                        {
                            LagerInfoMAC lagerbestand = null;
                            if (baseArticle.NegativbestandZulassen)
                            {
                                lagerbestand = GetLagerInfo(Artikel.ID, LagerPlatzQ.Lager);
                            }
                            if (!baseArticle.NegativbestandZulassen || lagerbestand != null && lagerbestand.Bestand > Menge)
                            {
                                // A plain article booked without a storage object gets a stock
                                // exception listing partner, purchase data, quantity and place;
                                // all other cases get SerialNichtGefundenException with the amount
                                // found.
                                if (LagerObjekt == null
                                    && !baseArticle.Objektverwaltung)
                                {
                                    StringBuilder inner = new StringBuilder();

                                    if (Geschäftspartner != null)
                                    {
                                        inner.AppendLine(Sprachtools.Translate(" • Lieferant: {0}", Geschäftspartner.Firmenname));
                                    }
                                    if (EinkaufDaten != null)
                                    {
                                        inner.AppendLine(Sprachtools.Translate(" • Einkaufsdatum: {0}", EinkaufDaten.EinkaufDatum.Date.ToShortDateString()));
                                        inner.AppendLine(Sprachtools.Translate(" • EKP: {0}", Format.Einzelpreis(EinkaufDaten.EKP)));
                                    }
                                    inner.AppendLine(Sprachtools.Translate(" • Soll-Menge: {0}", Format.NKSMinAnzeige(Menge)));
                                    inner.AppendLine(Sprachtools.Translate(" • Lager: {0}", LagerPlatzQ.FullName));

                                    // The quantity and place lines are always appended, so the
                                    // colon prefix is always added.
                                    if (inner.Length > 0)
                                        inner.Insert(0, ":\r\n");

                                    string text = Sprachtools.Translate("Der Artikel: '{0}' ({1}) {2}konnte nicht in ausreichender Menge gefunden werden.", Artikel.Bezeichnung, Artikel.Artikelnummer, inner.ToString());
                                    throw new LagerbestandWirdNegativException(Artikel, LagerPlatzQ, text);
                                }
                                throw new SerialNichtGefundenException(Artikel, LagerObjekt, LagerPlatzQ, Kummuliert);
                            }
                            if (!LagerbestandsWarnungIgnorieren && baseArticle.Negativbestandwarnung && Bewegungsobjekt.Negativwarnung)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0} wird negativ.", Artikel.Artikelnummer));
                                Bewegungsobjekt.Negativwarnung = false; //weitere Warungen in diesem Call nicht anzeigen.
                            }
                        }
                        else
                        {
                            if(Bewegungsobjekt.Stages == 1)
                                MessageBox.Show("Stages == 1!","Warnung");
                            continue;
                        }
                    }
                    else
                    {
                        negExc.Length = 0;
                    }
                    ROK = true;
                    // The transaction starts only once a stage reaches the booking; if every stage
                    // continues, trans stays null and commit and rollback are skipped.
                    trans = conn.BeginTransaction();

                    // Candidate quantities from every stage run so far, keyed by LEO; LEOs with
                    // quantity 0 are left out.
                    Dictionary<LagerEinzelobjekt, decimal> menge = new Dictionary<LagerEinzelobjekt, decimal>();
                    for (int i = 0; i <= stage; i++)
                    {
                        foreach (LagerEinzelobjekt leoFo in liLEOs[i])
                        {
                            if (leoFo.Menge != 0)
                                menge.Add(leoFo, leoFo.Menge);
                        }
                    }

                    LEOList useForBook = new LEOList();
                    // Picks LEOs for booking: first one matching the rest exactly, else a smaller
                    // LEO of the same sign to use whole, else a larger one to use partly, after
                    // which the loop ends. Example: need 7 with 3, 5 and 10 (in iteration order):
                    // 3 is taken whole, leaving 4; then 5 is larger and covers the 4.
                    while (menge.Count > 0 && rMenge != 0)
                    {
                        bool hit = false;
                        foreach (LagerEinzelobjekt cur in menge.Keys)
                        {
                            if (cur.Menge == rMenge)
                            {
                                useForBook.Add(cur);
                                rMenge = 0;
                                menge.Remove(cur);
                                hit = true;
                                break;
                            }
                        }
                        if (!hit)
                        {
                            foreach (LagerEinzelobjekt cur in menge.Keys)
                            {
                                if (cur.Menge != 0 && Math.Sign(cur.Menge) == Math.Sign(rMenge) && cur.Menge < rMenge)
                                {
                                    useForBook.Add(cur);
                                    rMenge -= cur.Menge;
                                    menge.Remove(cur);
                                    hit = true;
                                    break;
                                }
                            }
                            if (!hit)
                            {
                                foreach (LagerEinzelobjekt cur in menge.Keys)
                                {
                                    if (cur.Menge > rMenge && Math.Sign(cur.Menge) == Math.Sign(rMenge))
                                    {
                                        useForBook.Add(cur);
                                        menge[cur] = cur.Menge - rMenge;
                                        rMenge = 0;
                                        break;
                                    }
                                }
                                break; //kein passendes Einzelobjekt mehr vorhanden. Das Restobjekt wird eine negative LEO-Menge bekommen
                            }
                        }
                    }
                    // The selected LEOs are now booked in order, starting again from the full
                    // quantity.
                    rMenge = Menge;
                    leo = null;
                    for (int i = 0; i < useForBook.Count; i++)
                    {
                        leo = useForBook[i];
                        if (!ROK)
                            throw new Exception("MENGE PRÜFEN!!!!!!!!!!!");
                        if (leo == null)
                        {
                            string abc = "KEIN LEO DA??????";
                            throw new Exception(abc);
                        }
                        // A LEO that fits within the rest is used whole. On removal it is deleted
                        // unless it belongs to a production position. On relocation it is moved to
                        // the target after the target is checked for its quantity.
                        if (leo.Menge <= rMenge)
                        {
                            if (LagerObjekt == null && Bewegungsobjekt.ArtPos != null && Bewegungsobjekt.ArtPos.LebenslaufErzeugen)
                            {
                                ObjektGenerator(Bewegungsobjekt, leo, leo.Menge, false);
                            }
                            // Adds the withdrawn value at EKP per purchase unit, rounded to 4
                            // places. Example: 5 × 12.00 / 10 = 6.0000.
                            kummulierterEKPentnahme += FMath.Round(leo.Menge * leo.EKP / (leo.Einkaufsfaktor.EKMenge), 4);
                            if (einbuchen)
                            {
                                if (leo.FertigungsauftragpositionID == 0) //keine Kindposition bei UmlagerEmpl. Fa-Uaufträge dürfen blieben wg. Lebenslauf
                                {
                                    leo.Delete();
                                }
                            }
                            else
                            {
                                if (BelegTypen.IsEinkaufbeleg(BelegTypenEnum.GetByBelegtyp(Bewegungsobjekt.ZielBelegTyp).BelegTyp))
                                    leo.Lieferant = Geschäftspartner as Lieferant;
                                CheckEinlagernArguments(Artikel, LagerPlatzZ, leo.Menge, Bewegungsobjekt);
                                leo.Set_LagerplatzID(LagerPlatzZ.ID);
                                leo.Save();
                            }
                        }
                        else
                        {
                            // A larger LEO is split: the source keeps the remainder, and on
                            // relocation a copy holding the rest is saved at the target and
                            // becomes the returned ID. The split ends the loop.
                            kummulierterEKPentnahme += FMath.Round(rMenge * leo.EKP / (leo.Einkaufsfaktor.EKMenge), 4);
                            leo.Menge -= rMenge;
                            leo.Save();
                            if (LagerObjekt == null && Bewegungsobjekt.ArtPos != null && Bewegungsobjekt.ArtPos.LebenslaufErzeugen)
                            {
                                ObjektGenerator(Bewegungsobjekt, leo, rMenge, false);
                            }
                            if (LagerPlatzZ != null)
                            {
                                CheckEinlagernArguments(Artikel, LagerPlatzZ, rMenge, Bewegungsobjekt);

                                leo = new LagerEinzelobjekt(leo);
                                leo.Menge = rMenge;
                                leo.Set_LagerplatzID(LagerPlatzZ.ID);
                                if (BelegTypen.IsEinkaufbeleg(BelegTypenEnum.GetByBelegtyp(Bewegungsobjekt.ZielBelegTyp).BelegTyp))
                                    leo.Lieferant = Geschäftspartner as Lieferant;
                                leo.Save();

                                IDLeoNeu = leo.ID;
                            }
                            rMenge = 0;
                            break;
                        }
                        // After a whole LEO has been used, a normal booking with a storage object
                        // copies its data: purchase movements update the LEO, and others update
                        // the position object from the LEO.
                        if (LagerObjekt != null && Option == Option.Normal)
                        {
                            if (Bewegungsobjekt.Einkauf)
                            {
                                SetObjectData(Artikel, LagerObjekt, true, 1, ref leo);
                            }
                            else
                            {
                                SetFPOData(LagerObjekt, true, leo);
                            }
                        }
                        // Example: rest 7 after a whole LEO of 3 leaves 4 for the next one.
                        rMenge -= leo.Menge;
                        if (rMenge == 0)
                        {
                            break;
                        }
                    }
                    // When negative stock is allowed, the uncovered rest becomes a negative LEO on
                    // the source, valued at the article's EKP. On relocation, a positive copy goes
                    // to the target. Example: need 7 with 5 found gives −2 at the source and +2 at
                    // the target.
                    if (rMenge != 0 && Artikel.BasisArtikel.NegativbestandZulassen)
                    {
                        leo = new LagerEinzelobjekt(Artikel, einbuchen ? LagerPlatzQ : LagerPlatzZ,
                                                    -rMenge, Artikel.EKP, Geschäftspartner);
                        leo.EKFaktorID = Artikel.BasisArtikel.EKFaktorID;
                        leo.Bezeichnung = Artikel.Bezeichnung;
                        leo.Set_LagerplatzID(LagerPlatzQ.ID);
                        SetObjectData(Artikel, LagerObjekt, false, 1, ref leo);
                        leo.Save();
                        if (LagerObjekt == null && Bewegungsobjekt.ArtPos != null
                            && Bewegungsobjekt.ArtPos.LebenslaufErzeugen)
                        {
                            ObjektGenerator(Bewegungsobjekt, leo, rMenge, false);
                        }
                        if (ausbuchen)
                        {
                            CheckEinlagernArguments(Artikel, LagerPlatzZ, rMenge, Bewegungsobjekt);

                            leo = new LagerEinzelobjekt(leo);
                            leo.Menge = rMenge;
                            leo.Set_LagerplatzID(LagerPlatzZ.ID);
                            if (BelegTypen.IsEinkaufbeleg(BelegTypenEnum.GetByBelegtyp(Bewegungsobjekt.ZielBelegTyp).BelegTyp))
                                leo.Lieferant = Geschäftspartner as Lieferant;
                            leo.Save();
                        }
                        IDLeoNeu = leo.ID;
                        rMenge = 0;
                    }
                }
                // The source's movement uses its stock before the change, then the stock drops by
                // the full quantity. On relocation, the target books a matching intake and gains
                // the same quantity.
                decimal bestandAlt = lagervarianteQ.Bestand;
                Lagerbewegung.LagerBewegungBuchen(conn, Menge, bestandAlt, LagerPlatzQ, Bewegungsobjekt, Artikel, Serial, Charge,
                                                    Zeichnungsnummer, Version, "", false);
                lagervarianteQ.BestandAnpassen2(-Menge,einbuchen);
                if (ausbuchen)
                {
                    bestandAlt = lagervarianteZ.Bestand;
                    Lagerbewegung.LagerBewegungBuchen(conn, Menge, bestandAlt, LagerPlatzZ, Bewegungsobjekt,
                                                      Artikel, Serial, Charge, Zeichnungsnummer, Version, "", true);
                    lagervarianteZ.BestandAnpassen2(Menge, false);
                }

                // Cleanup is skipped for inventory movements.
                if (Bewegungsobjekt.Bewegungsbereich != Bewegungsbereich.Inventur)
                    LagerEinzelobjekt.LöscheUnbenutzteObjekte(Artikel.ID, Artikel.BasisArtikel);
                if (trans != null)
                    trans.Commit();
                return IDLeoNeu;
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();
                throw ex;
            }
		}

        /// <summary>
        /// Builds position objects along the chain of predecessor positions for the article's life
        /// history. The walk starts at the movement's position, pushes each follow position onto a
        /// stack, and stops at the root. If the root is not a BasisArtikelPosition, nothing is
        /// created.
        /// </summary>
        private static void ObjektGenerator(Bewegungsobjekt Bewegungsobjekt, LagerEinzelobjekt Leo, decimal Menge, bool Einlagern)
        {
            IArtikelPosition AktPos = Bewegungsobjekt.ArtPos;
            Stack<FolgeArtikelPosition> stack = new Stack<FolgeArtikelPosition>();
            FolgeArtikelPosition tmpPos;
            IPositionsEinzelObjekt tmpFolgeObjekt;

            if (Menge < 0)
                throw new ApplicationException("Es wurde eine negative Menge an die Methode 'LagerModul.Lagerverwaltung.ObjektGenerator' übergeben.");
			int Anzahl = 0;
			
			// A second pass runs only when the first created nothing; it clears the stack first,
			// and its TwoLoop is false.
			for(int one = 0;one < 2;one++)
			{
				AktPos = Bewegungsobjekt.ArtPos;
				// Pushed from the current position upward, so the top of the stack is the position
				// right below the root. Non-follow positions are pushed as null and skipped when
				// popped.
				for (; AktPos.VorgängerPosition != null; AktPos = AktPos.VorgängerPosition)
				{
					//fill stack
					stack.Push(AktPos as FolgeArtikelPosition);
				}

				if (!(AktPos is BasisArtikelPosition))
					return;

				bool TwoLoop = (one == 0 && stack.Count > 1);

				// For intakes, or when the first pass sees more than one follow position, leading
				// positions that already have objects are skipped. A new PositionsEinzelObjekt is
				// created where a position has none. For the next position, the quantity is spread
				// over the previous position's objects: 5 over objects of 3 and 4 gives 3 and 2.
				if (Einlagern || TwoLoop)
				{
					FolgeArtikelPosition temp = null;
					tmpPos = null;
					bool First = true;
					while (stack.Count > 0)
					{
						if (First)
						{
							temp = stack.Peek();
							if (temp.EinzelObjekte != null && temp.EinzelObjekte.Count > 0)
							{
								tmpPos = stack.Pop();
								continue;
							}
						}
						if (tmpPos != null)
						{
							AktPos = tmpPos;
						}
						if (AktPos.EinzelObjekte == null || AktPos.EinzelObjekte.Count == 0)
						{
							tmpFolgeObjekt = new PositionsEinzelObjekt(AktPos);
							tmpFolgeObjekt.Menge = Menge;
							SetFPOData(tmpFolgeObjekt, false, Leo);
							tmpFolgeObjekt.Save();
							Anzahl++;
						}
						tmpPos = stack.Pop();
						if (tmpPos != null)
						{
							First = false;
							decimal T = Menge;
							foreach (IPositionsEinzelObjekt cur in AktPos.EinzelObjekte)
							{
								tmpFolgeObjekt = new FolgePositionsObjekt(tmpPos, cur);
								if (cur.Menge <= T)
								{
									tmpFolgeObjekt.Menge = cur.Menge;
									T -= cur.Menge;
								}
								else
								{
									tmpFolgeObjekt.Menge = T;
									T = 0;
								}
								
								tmpFolgeObjekt.Save();
								Anzahl++;
								if (T == 0)
								{
									break;
								}
							}
						}
					}
				}
				else
				{
					// Otherwise one PositionsEinzelObjekt is created at the root, and each follow
					// position gets a FolgePositionsObjekt linked to the previous one with the
					// full quantity. Example: chain B ← F1 ← F2 gives an object at B, then at F1,
					// then at F2.
					tmpFolgeObjekt = new PositionsEinzelObjekt(AktPos);
					tmpFolgeObjekt.Menge = Menge;
					SetFPOData(tmpFolgeObjekt, false, Leo);
                    tmpFolgeObjekt.Save();
					Anzahl++;
					while (stack.Count > 0)
					{
						tmpPos = stack.Pop();
						if (tmpPos != null)
						{
							tmpFolgeObjekt = new FolgePositionsObjekt(tmpPos, tmpFolgeObjekt);
							tmpFolgeObjekt.Menge = Menge;
							tmpFolgeObjekt.Save();
							Anzahl++;
						}
					}
				}
				if (Anzahl != 0)
					break;
				stack.Clear();
			}
        }

        /// <summary>
        /// Copies the storage object's numbers into the LEO for every number type managed at sale
        /// or beyond, which relies on the enum's numeric order. Modus 1 also copies dates,
        /// supplier, manufacturer, EKP and texts, and always marks the LEO for saving. Deleted LEOs
        /// and a null object are left alone.
        /// </summary>
        private static void SetObjectData(Artikel artikel, ILagerObjekt lagerObjekt, bool save, int Modus, ref LagerEinzelobjekt leo)
        {
            if (leo.Gelöscht || lagerObjekt == null)
                return;
            bool Speichern = false;
            BasisArtikel BA = artikel.BasisArtikel;
            if ((int)BA.SerienNrVerw >= (int)SerienNrVerw.Verkauf)
            {
                if (leo.Serial != lagerObjekt.Serial)
                {
                    leo.Serial = lagerObjekt.Serial;
                    Speichern = true;
                }
            }
            if ((int)BA.ChargenNrVerw >= (int)ChargenNrVerw.Verkauf)
            {
                if (leo.Charge != lagerObjekt.Charge)
                {
                    leo.Charge = lagerObjekt.Charge;
                    Speichern = true;
                }
            }
            if ((int)BA.ZeichnungsNrVerw >= (int)ZeichnungsNrVerw.Verkauf)
            {
                if (leo.Version != lagerObjekt.Version || leo.Zeichnungsnummer != lagerObjekt.Zeichnungsnummer)
                {
                    leo.Version = lagerObjekt.Version;
                    leo.Zeichnungsnummer = lagerObjekt.Zeichnungsnummer;
                    Speichern = true;
                }
            }
            if (Modus == 1)
            {
                leo.EinkaufsDatum = lagerObjekt.EinkaufsDatum;
                leo.HerstellungsDatum = lagerObjekt.HerstellungsDatum;
                leo.VerfallsDatum = lagerObjekt.VerfallsDatum;
                leo.LieferantID = lagerObjekt.LieferantID;
                leo.HerstellerID = lagerObjekt.HerstellerID;
                leo.EKP = lagerObjekt.EKP;
                leo.Bemerkungen = lagerObjekt.Bemerkungen;
                leo.Bezeichnung = lagerObjekt.Bezeichnung;
                Speichern = true;
            }
            // Saving is skipped when save is false, even if fields changed; the caller must then
            // save the LEO itself.
            if (Speichern)
            {
                if (save)
                    leo.Save();
            }
        }

		/// <summary>
		/// Writes the LEO's data back to the position object behind the booking. A
		/// FolgePositionsObjekt is followed through its predecessors to the first
		/// PositionsEinzelObjekt. A PositionsEinzelObjekt or BOM single object is used directly.
		/// Any other type, or a chain without one, changes nothing.
		/// </summary>
		private static void SetFPOData(ILagerObjekt LagerObjekt, bool Save, LagerEinzelobjekt Leo)
		{
			if(LagerObjekt == null)
			{
				return;
			}

			ILagerObjektEx temp = null;
			if(LagerObjekt is FolgePositionsObjekt)
			{
                ILagerObjekt Obj = LagerObjekt;
				do 
				{
					Obj = (Obj as FolgePositionsObjekt).VorgängerObjekt;
				}
				while(Obj != null && !(Obj is PositionsEinzelObjekt));
				temp = Obj as PositionsEinzelObjekt;
			}
			else
			{
				if(LagerObjekt is PositionsEinzelObjekt)
				{
					temp = LagerObjekt as PositionsEinzelObjekt;
				}
				else
				{
					if(LagerObjekt is WaWi.Stückliste.SingleObject)
						temp = LagerObjekt as WaWi.Stückliste.SingleObject;
				}
			}
			if(temp == null)
			{
				return;
			}
			
			bool speichern = false;

			// Each field is copied only when it differs, and speichern tracks whether a save is
			// needed.
			if(temp.HerstellungsDatum != Leo.HerstellungsDatum)
			{
				temp.HerstellungsDatum = Leo.HerstellungsDatum;
				speichern = true;
			}
			if(temp.EinkaufsDatum != Leo.EinkaufsDatum)
			{
				temp.EinkaufsDatum = Leo.EinkaufsDatum;
				speichern = true;
			}
			if(temp.VerfallsDatum != Leo.VerfallsDatum)
			{
				temp.VerfallsDatum = Leo.VerfallsDatum;
				speichern = true;
			}
			if(temp.HerstellerID != Leo.HerstellerID)
			{
				temp.HerstellerID = Leo.HerstellerID;
				speichern = true;
			}
			if(temp.LieferantID != Leo.LieferantID)
			{
				temp.LieferantID = Leo.LieferantID;
				speichern = true;
			}
			if(temp.EKP != Leo.EKP)
			{
				temp.EKP = Leo.EKP;
				speichern = true;
			}
			if(Leo.ID == -135243545)
			{
				if(temp.Charge != Leo.Charge)
				{
					temp.Charge = Leo.Charge;
					speichern = true;
				}
				if(temp.Serial != Leo.Serial)
				{
					temp.Serial = Leo.Serial;
					speichern = true;
				}
				if(temp.Version != Leo.Version)
				{
					temp.Version = Leo.Version;
					speichern = true;
				}
				if(temp.Zeichnungsnummer != Leo.Zeichnungsnummer)
				{
					temp.Zeichnungsnummer = Leo.Zeichnungsnummer;
					speichern = true;
				}
			}
			if(speichern)
			{
				if(Save)
					temp.Save();
			}
		}


        /// <summary>
        /// As with LEOTyp.Bestand. mindAnbruch is the documents' Kardex flag (minimum opening quantity); this class
        /// books the same way with or without it.
        /// </summary>
        public static int Ein_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, bool mindAnbruch)
        {
            return Ein_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen was er tut.
        /// Lagert den Artikel in ein bestimmtes Regallager ein.
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">EinkaufDaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Ein_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option = Option.Normal)
        {
            return Ein_lagern_AO(AO, EinkaufDaten, Bewegungsobjekt, Geschäftspartner, Option, LEOTyp.Bestand);
        }

        /// <summary>
        /// Diese Methode wurde ausschließlich für die Lagerverwaltung eingeführt. Der eigentliche Ansprechpartner für andere Klassen ist das Artikelobjekt. Wer trotzdem damit arbeiten muss,
        /// sollte wissen was er tut.
        /// Lagert den Artikel in ein bestimmtes Regallager ein.
        /// </summary>
        /// <param name="AO">ArtikelObjekt</param>
        /// <param name="EinkaufDaten">EinkaufDaten</param>
        /// <param name="Bewegungsobjekt">Bewegungsobjekt</param>
        /// <param name="Geschäftspartner">Aktueller Geschäftspartner</param>
        /// <param name="Option">Option</param>
        /// <returns>ID des Lagereinzelobjektes.</returns>
        public static int Ein_lagern_AO(ArtikelObjekt AO, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, Geschäftspartner Geschäftspartner, Option Option, LEOTyp LeoTyp)
        {
            // The target place is the BOM single object's place, if there is one, otherwise the
            // article object's place.
            LagerPlatz lp;
            ILagerObjekt lo = AO.LagerObjekt;
            // Bei einer Beistellung in Stückliste ist der Lagerplatz der beistellung als lp eingelagert
            if (lo is WaWi.Stückliste.SingleObject)
            {
                lp = ((WaWi.Stückliste.SingleObject)lo).Lagerplatz;
            }
            else
            {
			    lp = AO.LagerPlatz;              
            }
            
            // Undoing an intake removes the quantity again through Aus_Um_lagern and writes its
            // purchase value into the article object.
            if (Option == Option.Rückgängig)
				return Aus_Um_lagern(AO.Artikel, lp, null, AO.LagerObjekt, EinkaufDaten, (AO.LagerplanungsObjekt == null) ? PositionsTyp.ArtikelPosition : AO.LagerplanungsObjekt.Positionstyp, Bewegungsobjekt, AO.Menge, Geschäftspartner, Option, out AO.KummulierterEKPentnahme, LeoTyp);
            else
				return Ein_lagern(AO.Artikel,lp, AO.LagerObjekt, (AO.LagerplanungsObjekt == null) ? PositionsTyp.ArtikelPosition : AO.LagerplanungsObjekt.Positionstyp, EinkaufDaten,Bewegungsobjekt,AO.Menge,Geschäftspartner,Option, LeoTyp);
        }

        /// <summary>
        /// Einlagern von Material für die PPS.
        /// </summary>
        /// <param name="artikel">Der Artikel</param>
        /// <param name="LagerPlatzZ">Der neue Lagerplatz, das Ziel</param>
        /// <param name="EinkaufDaten">Die Einkaufdaten können für die Bewertung neuer LEO mit geggeben werden.</param>
        /// <param name="Positionstyp">Der Positionstyp, der Artikel betrifft.</param>
        /// <param name="Menge">Die Menge</param>
        /// <param name="Bewegungsobjekt">Das Lagerbewegungsobjekt</param>
        /// <param name="Geschäftspartner">Der aktuelle Geschäftspartner</param>
        /// <param name="Option">Die Lageraktion bzw. Rückgängig.</param>
        /// <returns>Die ID für ein neu angelegtes LagerEinzelobjekt oder 0.</returns>
        public static int Ein_lagern(Artikel Artikel, LagerPlatz LagerPlatzZ, ILagerObjekt LagerObjekt, PositionsTyp PositionsTyp, EinkaufDaten EinkaufDaten, Bewegungsobjekt Bewegungsobjekt, decimal Menge, Geschäftspartner Geschäftspartner, Option Option, LEOTyp LeoTyp)
        {
            // A null target throws before anything else. A negative quantity becomes a removal of
            // the absolute amount from the target, and a zero quantity or an article without stock
            // keeping returns 0.
            if (LagerPlatzZ == null)
                throw new ArgumentException("Es wurde kein Ziellager übergeben.");
            decimal dmy;
		    if(Menge < 0)
                return Aus_Um_lagern(Artikel, LagerPlatzZ, null, LagerObjekt, EinkaufDaten, PositionsTyp, Bewegungsobjekt, decimal.Negate(Menge), Geschäftspartner, Option, out dmy, LeoTyp);
            BasisArtikel ba = Artikel.BasisArtikel;
            if (Menge == 0 || !ba.Bestandführung)
                return 0;
            CheckNummernpflichtigeLeo(Artikel, LagerObjekt);
            string Serial;
            string Charge;
            string Zeichnungsnummer;
            string Version;
            NummernNurImLager(Artikel, LagerObjekt, out Serial, out Charge, out Zeichnungsnummer, out Version);
            // NummernNurImLager can return null for a managed number whose object value is null;
            // empty strings are used instead for the search and for the new LEO.
            if (Serial == null)
            {
                Serial = "";
            }
            if (Charge == null)
            {
                Charge = "";
            }
            if (Version == null)
            {
                Version = "";
            }
            if (Zeichnungsnummer == null)
            {
                Zeichnungsnummer = "";
            }
            LEOList Vorhanden = null;

            // The partner used to filter existing LEOs and to build a new one follows the rules in
            // GetGeschäftspartner.
            Geschäftspartner gp = GetGeschäftspartner(Geschäftspartner, LagerPlatzZ, Bewegungsobjekt.ZielBelegTyp,
                                                                            LagerObjekt as FolgePositionsObjekt, PositionsTyp);
			LEOList_Score ls = new LEOList_Score();
            LEOList unused1;
			Vorhanden = LagerEinzelobjekt.Suchen2_Ext(	Artikel, Serial, Charge,
															Zeichnungsnummer, Version,
                                                            Bewegungsobjekt.Stages > 1, LagerPlatzZ,
															null, null, null,
															-1, Menge, false, false, Bewegungsobjekt.Einkauf,
							                                gp, LeoTyp, null, out unused1, ref ls, 0, false, false);
            // Scored candidates join the plain hits so that they can also be reused.
            if (ls != null)
            {
                foreach (LEO_Score cur in ls)
                {
                    Vorhanden.Add(cur.LEO);
                }
            }
            LagerVariante lagervariante = CheckEinlagernArguments(Artikel, LagerPlatzZ, Menge, Bewegungsobjekt);
            int idLeoNeu = 0;
            DB_Connection conn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            IDbTransaction trans = null;
            try
            {
                trans = conn.BeginTransaction();
                LagerEinzelobjekt leo = null;
                // menge is the negated intake, used to find a negative LEO that this intake
                // exactly cancels. Example: adding 4 to a place with a compatible LEO of −4
                // deletes that LEO instead of creating a new one.
                decimal menge = -Menge;
                // Reuse is only tried for articles without serials, purchases where only a sale
                // serial applies and the first hit has none, or when the first hit cancels the
                // intake exactly.
                if (Vorhanden.Count > 0)
                    if (ba.SerienNrVerw == SerienNrVerw.Keine
                        || Bewegungsobjekt.Einkauf && ba.SerienNrVerw == SerienNrVerw.Verkauf && Vorhanden[0].Serial == ""
                        || Vorhanden[0].Menge == menge)
                    {
                        foreach (LagerEinzelobjekt cur in Vorhanden)
                        {
                            if (cur.Menge == menge)
                            {
                                if (cur.Kompatibel(LagerObjekt, Artikel.VariantenID, LagerPlatzZ.ID, EinkaufDaten == null ? ba.EKFaktorID : EinkaufDaten.EKFaktorID, false, true))
                                {
                                    leo = cur;
                                    leo.Delete();
                                    break;
                                }
                            }
                        }

                        if (leo == null)
                        {
                            // The comparer orders by ascending quantity, so the smallest, possibly
                            // negative, LEO is tried. If compatible it absorbs the intake: −6 plus
                            // 4 gives −2.
                            Vorhanden.Sort(LEO_MengenSorter_DESC);
                            if (Vorhanden[0].Kompatibel(LagerObjekt, Artikel.VariantenID, LagerPlatzZ.ID, EinkaufDaten == null ? ba.EKFaktorID : EinkaufDaten.EKFaktorID, false, true))
                            {
                                leo = Vorhanden[0];
                                leo.Menge += Menge;
                                leo.Save();
                            }
                        }
                    }
                if (leo == null)
                {
                    bool neuerbeleg = false;
                    // Without a storage object, or with a BOM single object, the new LEO uses the
                    // article's EKP, overridden by any purchase data, which also mark it as valued
                    // from a document. Otherwise it takes the storage object's EKP and supplier.
                    if (LagerObjekt == null || LagerObjekt is WaWi.Stückliste.SingleObject)
                    {
                        leo = new LagerEinzelobjekt(Artikel, LagerPlatzZ, Menge, Artikel.EKP, gp);
                        if (EinkaufDaten != null)
                        {
                            leo.EKP = EinkaufDaten.EKP;
                            leo.EKFaktorID = EinkaufDaten.EKFaktorID;
                            leo.EinkaufsDatum = EinkaufDaten.EinkaufDatum;
                            leo.Hersteller = ba.Hersteller;
                            neuerbeleg = true;
                        }
                        if (LagerObjekt == null && Bewegungsobjekt.ArtPos != null && Bewegungsobjekt.ArtPos.LebenslaufErzeugen)
                        {
                            ObjektGenerator(Bewegungsobjekt, leo, Menge, true);
                        }
                    }
                    else
                    {
                        leo = new LagerEinzelobjekt(Artikel, LagerPlatzZ, Menge, LagerObjekt.EKP, LagerObjekt.Lieferant);
                    }

                    // Customer-provision positions record the partner as the providing customer,
                    // which requires the partner to be a Kunden object. Otherwise purchase
                    // documents set the supplier.
                    if (leo.BeistellKunde == null && Geschäftspartner != null
                        && PositionsTyp == PositionsTyp.Kundenbeistellung)
                    {
                        leo.BeistellKunde = (WaWi.Geschäftspartner.Kunden)Geschäftspartner;
                    }
                    else
                    {
                        if (BelegTypen.IsEinkaufbeleg(BelegTypenEnum.GetByBelegtyp(Bewegungsobjekt.ZielBelegTyp).BelegTyp))
                            leo.Lieferant = Geschäftspartner as Lieferant;
                    }
                    bool Save = false;
                    if (LagerObjekt != null)
                    {
                        // Purchase intakes, and undoing a non-purchase booking, copy the storage
                        // object's data into the LEO and save it. All other cases push the LEO's
                        // data onto the position object instead.
                        if ((Bewegungsobjekt.Einkauf && Option == Option.Normal)
                            || (!Bewegungsobjekt.Einkauf && Option == Option.Rückgängig))
                        {
                            SetObjectData(Artikel, LagerObjekt, true, 1, ref leo);
                            Save = true;
                        }
                        else
                        {
                            SetFPOData(LagerObjekt, true, leo);
                        }
                    }
                    else
                    {
                        // Without a storage object and without purchase data, the LEO is valued
                        // with the article's last purchase date and current EKP.
                        if (!neuerbeleg && Artikel != null)
                        {
                            leo.Bezeichnung = Artikel.Bezeichnung;
                            leo.EinkaufsDatum = Artikel.DateLetzterEKP;
                            leo.Hersteller = ba.Hersteller;
                            leo.EKP = Artikel.EKP;
                        }
                    }
                    // When SetObjectData did not run, the numbers from NummernNurImLager are set
                    // and the LEO is saved here.
                    if (!Save)
                    {
                        leo.Charge = Charge;
                        leo.Serial = Serial;
                        leo.Version = Version;
                        leo.Zeichnungsnummer = Zeichnungsnummer;
                        leo.Save();
                    }
                    // Only a newly created LEO sets the returned ID; reusing an existing LEO
                    // returns 0.
                    idLeoNeu = leo.ID;
                }
                // Books the movement with the stock before the intake, then raises the variant's
                // stock by the quantity.
                Lagerbewegung.LagerBewegungBuchen(conn, Menge, lagervariante.Bestand, LagerPlatzZ,
                                                  Bewegungsobjekt, Artikel, Serial, Charge, Zeichnungsnummer,
                                                  Version, "", true);
                lagervariante.BestandAnpassen2(Menge, true);
                if (trans != null)
                    trans.Commit();
                return idLeoNeu;
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Sorter für die LEOList in Abhängigkeit von der Menge
        /// </summary>
        private static int LEO_MengenSorter_ASC
            (LagerEinzelobjekt A, LagerEinzelobjekt B)
        {
            // Returns 1 when A is smaller, so a list sorted with it has the largest quantity
            // first.
            if (A.Menge == B.Menge)
                return 0;
            if (A.Menge < B.Menge)
                return 1;
            return -1;
        }


        /// <summary>
        /// Sorter für die LEOList in Abhängigkeit von der Menge
        /// </summary>
        private static int LEO_MengenSorter_DESC
            (LagerEinzelobjekt A, LagerEinzelobjekt B)
        {
            // Returns 1 when A is larger, so a list sorted with it has the smallest quantity
            // first: 3, −2, 5 becomes −2, 3, 5.
            if (A.Menge == B.Menge)
                return 0;
            if (A.Menge > B.Menge)
                return 1;
            return -1;
        }

        #endregion

        #endregion
    }
}
