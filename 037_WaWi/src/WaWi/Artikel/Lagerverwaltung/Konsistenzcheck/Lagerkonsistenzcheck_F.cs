/*
 * Checks whether stock movements, stock single objects (lagereinzelobjekte) and stock variants
 * (lagervariante) agree for each article variant and storage place, and whether they agree with
 * article stock figures. VergleichLeoUndLagervariante loads the three sources into lists and keeps
 * them in the LBW, LEO and LV fields. It then collects mismatching variants into display objects
 * and drives the ipd progress dialog. The static LEO_LV methods compare single objects against
 * stock variants for one variant, skipping storage areas filtered through
 * Format_ZuIgnorierendeLager. LEO_LV_Cleaner first checks that the two totals match, then moves
 * single objects between storage places inside a transaction. The remaining methods rewrite
 * variant totals from stock variants or run repairs the user picked through dialogs.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// Runs two consistency queries against the x_ tables. IFNULL turns a missing side into 0,
        /// so a pair present in only one source still shows up as a difference. HAVING filters on
        /// the computed aliases.
        /// </summary>
        private void X_Extract_Fehler_1()
        {
            /* Inkonsistenzen Menge Leo<>Menge Lv<>Menge AVI */
            new ZephirDataTable(User.Current.Datenbankverbindung,
              "SELECT vl.*,IFNULL(lb.SumMenge,0) AS LB_Menge,IFNULL(leo.Menge,0) AS LEO_Menge,IFNULL(lv.Menge,0) AS LV_Menge\n" +
              " FROM x_vid_lpid vl\n" +
              " LEFT JOIN x_lagerbewegungen2 lb ON vl.VariantenID=lb.VariantenID AND vl.LagerplatzID=lb.LagerplatzID\n" +
              " LEFT JOIN x_lagereinzelobjekte leo ON vl.VariantenID=leo.VariantenID AND vl.LagerplatzID=leo.LagerplatzID\n" +
              " LEFT JOIN x_lagervarianten lv ON vl.VariantenID=lv.VariantenID AND vl.LagerplatzID=lv.LagerplatzID\n" +
              " HAVING LB_Menge<>LEO_Menge OR LB_Menge<>LV_Menge OR LEO_Menge<>LV_Menge");
            // Works per variant rather than per place. It sums each source over all places, adds
            // the article stock fpBestand, and keeps variants where any neighbouring pair differs.
            // For example, if a variant has movements 10, single objects 10 and stock variants 8,
            // it is kept because MengeLEO<>MengeLV.
            new ZephirDataTable(User.Current.Datenbankverbindung,
              "SELECT x.*,IFNULL(a.fpBestand,0) AS MengeA,IFNULL(lb.Menge,0) AS MengeLB,IFNULL(leo.Menge,0) AS MengeLEO,IFNULL(lv.Menge,0) AS MengeLV\n" +
              " FROM (SELECT DISTINCT VariantenID FROM x_vid_lpid) X\n" +
              " LEFT JOIN x_artikel a ON x.VariantenID=a.VariantenID\n" +
              " LEFT JOIN (SELECT VariantenID,SUM(SumMenge) AS Menge FROM x_lagerbewegungen2 GROUP BY VariantenID) lb ON x.VariantenID=lb.VariantenID\n" +
              " LEFT JOIN (SELECT VariantenID,SUM(Menge) AS Menge FROM x_lagereinzelobjekte GROUP BY VariantenID) leo ON x.VariantenID=leo.VariantenID\n" +
              " LEFT JOIN (SELECT VariantenID,SUM(Menge) AS Menge FROM x_lagervarianten GROUP BY VariantenID) lv ON x.VariantenID=lv.VariantenID\n" +
              " GROUP BY x.VariantenID\n" +
              " HAVING MengeA<>MengeLB OR MengeLB<>MengeLEO OR MengeLEO<>MengeLV");
        }

        public List<LagerInkonsistenzAnzeigeObjekt> NägelMitKöpfen()
        {
            return null;
        }

        /// <summary>
        /// this function iterates over all 3 tables:
        /// Lagerbewegungen,
        /// Lagereinzelobjekte und
        /// Lagervarianten
        /// to find differing values.
        /// Then it looks up the variants belonging variants
        /// in the Artikel- and Variantentable to retreive
        /// a more useful display of the results
        /// </summary>
        public List<LagerInkonsistenzAnzeigeObjekt> VergleichLeoUndLagervariante()
        {
            // Rows from both phases end up here. Phase two only adds variants that phase one did
            // not already add, so each variant appears at most once.
            List<LagerInkonsistenzAnzeigeObjekt> returnValue = new List<LagerInkonsistenzAnzeigeObjekt>();
            // The same variant set drives both the movement lookup and the article lookup, so both
            // phases cover the same variants.
            int[] allVariantenIDs = GetAllVariantenIDs();
            List<LagerInkonsistenzAnzeigeObjekt> lbwTable = GetLagerbewegungen(allVariantenIDs);
            // Each loaded list is also stored in a field so it stays available after this method
            // returns.
            this.LBW = lbwTable;

            List<BezeichnungObjekt> leoTable = GetListOfLEO();
            this.LEO = leoTable;

            List<BezeichnungObjekt> lvTable = GetListOfLagervarianten();
            this.LV = lvTable;

            List<ArtikelImLager> aiv = GetArtikelZuVarianten(allVariantenIDs);


            // With its own progress thread, the dialog is checked for abort before any comparison.
            // The single bar is scaled to the number of movement rows, and the overall bar
            // advances by one phase.
            if (PROGRESS_DLG_HAS_OWN_THREAD)
            {
                if (ipd.Aborted) return null;

                ipd.SetEinzelMinimum(0);
                ipd.SetEinzelMaximum(lbwTable.Count);
                ipd.ResetEinzelProgress();
                ipd.SetEinzelCaption(Sprachtools.Translate("Analysiere Lagerbestand für Artikelvariante")); //Analyzing stock for article variants

                ipd.IncrementGesamt(1);
                Application.DoEvents();
            }
            else
            {
                // Without a separate dialog thread, pumping messages is the only way the dialog
                // can repaint.
                Application.DoEvents(); //Refresh dialog		
            } 

            int tick = 0;			

            // If any of the three lists is null, both phases are skipped and an empty list is
            // returned.
            if (lbwTable != null && leoTable != null && lvTable != null)
            {
                foreach (LagerInkonsistenzAnzeigeObjekt item in lbwTable)
                {
                    // Only variants that CheckIfIncludes accepts against both the single-object
                    // list and the stock-variant list are compared. Progress ticks and message
                    // pumping below also happen only for these rows.
                    if (CheckIfIncludes(leoTable, lvTable, item.VariantenID))
                    {
                        // A variant counts as inconsistent when its movement quantity differs from
                        // either of the other two sources. For example, with movements 5, single
                        // objects 5 and stock variants 4, the second comparison triggers.
                        if ((item.MengeLBW != GetRightMengeToCompare(leoTable, item.VariantenID, ArraySuche.Leo)) ||
                          (item.MengeLBW != GetRightMengeToCompare(lvTable, item.VariantenID, ArraySuche.Lv)))
                        {
                            // item is the object held in lbwTable, so the values filled in here
                            // also show in the LBW field.
                            item.MengeLEO = GetRightMengeToCompare(leoTable, item.VariantenID, ArraySuche.Leo);
                            item.MengeLV = GetRightMengeToCompare(lvTable, item.VariantenID, ArraySuche.Lv);
                            item.MengeArtikel = GetBestandLautArtikel(item.VariantenID, ArtikelSuche.Variante);

                            // Names come from the stock-variant list first. If either name is
                            // empty, GetStrings supplies both, replacing any name that was found
                            // here.
                            item.ArtikelNummer = GetRightString(lvTable, item.VariantenID, StringCaption.Artikelnummer);
                            item.ArtikelBezeichnung = GetRightString(lvTable, item.VariantenID, StringCaption.ArtikelBezeichnung);
                            if (item.ArtikelBezeichnung == "" || item.ArtikelNummer == "")
                            {
                                LagerInkonsistenzAnzeigeObjekt loi = GetStrings(item);
                                item.ArtikelNummer = loi.ArtikelNummer;
                                item.ArtikelBezeichnung = loi.ArtikelBezeichnung;
                            }
                            returnValue.Add(item);
                        }
                        if (PROGRESS_DLG_HAS_OWN_THREAD)
                        {
                            // An abort returns the rows found so far instead of null, so the
                            // caller still gets partial results.
                            if (ipd.Aborted) return returnValue;
                            // The bar advances in steps of 10, once every tenth counted row. With
                            // 25 rows it advances twice (20), and the last 5 are not reported.
                            if ((++tick % 10) == 0) ipd.IncrementEinzel(10);
                        }
                        Application.DoEvents();
                    }
                }

                // Sets up the second phase with the single bar scaled to the number of article
                // entries. This is skipped when the user has already aborted.
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(aiv.Count);
                        ipd.ResetEinzelProgress();
                        ipd.SetEinzelCaption(Sprachtools.Translate("Analysiere Lagerbestand für Artikel")); //Analyzing stock for articles
                        ipd.IncrementGesamt(1);
                        Application.DoEvents();
                    }
                }
                else
                {
                    Application.DoEvents(); //Refresh dialog		
                }

                tick = 0;
                LagerInkonsistenzAnzeigeObjekt loaObjekt;
                decimal mengeArtikel;

                // Phase two compares the article stock of each entry against the totals taken from
                // movements, single objects and stock variants.
                foreach (ArtikelImLager aivArray in aiv)
                {
                    //Mengen im Artikelstamm holen und mit der Menge in der Lagerbewegungen vergleichen
                    mengeArtikel = GetBestandLautArtikel(aivArray.VariantenID, ArtikelSuche.Variante);
                    // If any one of the three sources disagrees with the article stock, every
                    // variant of the article is reported.
                    if ((mengeArtikel != GetRightMengeToCompare(aivArray, SuchOrtImLager.Lagerbewegungen, lbwTable)) ||
                      (mengeArtikel != GetRightMengeToCompare(aivArray, SuchOrtImLager.Lagereinzelobjekt, leoTable)) ||
                      (mengeArtikel != GetRightMengeToCompare(aivArray, SuchOrtImLager.Lagervariante, lvTable)))
                    {
                        foreach (int i in aivArray.VariantenIDs)
                        {
                            LagerInkonsistenzAnzeigeObjekt loi = new LagerInkonsistenzAnzeigeObjekt();
                            loi.VariantenID = i;
                            // Variants already reported in phase one are skipped, so no variant is
                            // listed twice.
                            if (!CheckIfIncludes(returnValue, loi))
                            {
                                loi.MengeLV = GetRightMengeToCompare(lvTable, i, ArraySuche.Lv);
                                loi.MengeLEO = GetRightMengeToCompare(leoTable, i, ArraySuche.Leo);
                                loi.MengeLBW = GetRightMengeToCompare(lbwTable, i, ArraySuche.Lbw);
                                // Stock-in and stock-out totals are only filled in for phase-two
                                // rows; GetAE reads them from the movement list.
                                loi.Einlagerungen = GetAE(lbwTable, loi, Lagerbewegungen.E);
                                loi.Auslagerungen = GetAE(lbwTable, loi, Lagerbewegungen.A);
                                loi.ArtikelBezeichnung = GetRightString(lvTable, i, StringCaption.ArtikelBezeichnung);
                                loi.ArtikelNummer = GetRightString(lvTable, i, StringCaption.Artikelnummer);
                                // mengeArtikel is fetched once per article entry, so every variant
                                // row added for that entry gets the same article stock value.
                                loi.MengeArtikel = mengeArtikel;
                                if (loi.ArtikelBezeichnung == "" || loi.ArtikelNummer == "")
                                {
                                    loaObjekt = GetStrings(loi);
                                    loi.ArtikelNummer = loaObjekt.ArtikelNummer;
                                    loi.ArtikelBezeichnung = loaObjekt.ArtikelBezeichnung;
                                }
                                returnValue.Add(loi);
                            }
                        }
                    }
                    if (PROGRESS_DLG_HAS_OWN_THREAD)
                    {
                        if (ipd.Aborted) return returnValue;
                        if ((++tick % 10) == 0) ipd.IncrementEinzel(10);
                    }
                    Application.DoEvents();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the absolute difference between the single-object total and the stock-variant
        /// total for one variant. Single objects with a non-null FApID are left out. Each subquery
        /// aggregates to exactly one row with IFNULL, so the cross join gives one value. For
        /// example, single objects summing to 12 and stock variants to 10 return 2.
        /// </summary>
        public static decimal LEO_LV_MengenChecker(int VariantenID)
        {			
			// The template is filled with the ignored area types. An empty result means no filter,
			// and then no lagerbereich join is added either.
			string ignore_immaterial_locations = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
			if (ignore_immaterial_locations != "")
				ignore_immaterial_locations =
					" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + ignore_immaterial_locations + "\n";

			object diff = User.Current.Datenbankverbindung.getScalar(
			  "SELECT ABS(a.SumMenge-b.SumBestand) AS Differenz FROM\n" +
			  " (SELECT IFNULL(SUM(leo.fpMenge),0) AS SumMenge\n" +
			  " FROM lagereinzelobjekte leo\n" +
			  " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL\n" +
			  ignore_immaterial_locations +
			  " WHERE leo.VariantenID=" + VariantenID.ToString() + ") a,\n" +
			  " (SELECT IFNULL(SUM(lv.fpBestand),0) AS SumBestand\n" +
			  " FROM lagervariante lv\n" +
			  " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID\n" +
			  ignore_immaterial_locations +
			  " WHERE lv.VariantenID=" + VariantenID.ToString() + ") b");

            // A null scalar is treated as no difference.
            if (diff != null)
                return DbTools.ToDecimal(diff);

            return 0;
        }

        /// <summary>
        /// Returns a map from storage place to difference per place, for places where
        /// ABS(DiffMenge) reaches Toleranz. Single-object quantities enter as negative and
        /// stock-variant quantities as positive.
        /// </summary>
        public static Dictionary<int, decimal> LEO_LV_Checker(int VariantenID, decimal Toleranz)
        {
			string ignore_immaterial_locations = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
			if (ignore_immaterial_locations != "")
				ignore_immaterial_locations =
					" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + ignore_immaterial_locations + "\n";

            var returnvalue = new Dictionary<int, decimal>();

            // For example, if place 7 holds single objects of 5 and a stock variant of 8,
            // DiffMenge is 3 and is returned when Toleranz is at most 3. A place with only single
            // objects yields a negative value.
            string sql =
                  "SELECT LagerplatzID,SUM(Menge) AS DiffMenge FROM (\n" +
                  " SELECT leo.LagerplatzID,SUM(-leo.fpMenge) AS Menge FROM lagereinzelobjekte leo\n" +
                  " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL\n" +
                  ignore_immaterial_locations +
                  " WHERE leo.VariantenID=" + VariantenID.ToString() + " AND fpMenge<>0\n" +
                  " GROUP BY leo.LagerplatzID\n" +
                  " UNION ALL\n" +
                  " SELECT lv.LagerplatzID,SUM(lv.fpBestand) AS Menge FROM lagervariante lv\n" +
                  " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID\n" +
                  ignore_immaterial_locations +
                  " WHERE lv.VariantenID=" + VariantenID.ToString() + " AND fpBestand<>0\n" +
                  " GROUP BY lv.LagerplatzID) a\n" +
                  " GROUP BY LagerplatzID\n" +
                  " HAVING ABS(DiffMenge)>=?";
            using (DataReaderEx tempReader = User.Current.Datenbankverbindung.getResultReaderEx(sql,
                new Parameter("Toleranz", Toleranz)))
            {
                while (tempReader.Read())
                {
                    // GROUP BY LagerplatzID gives one row per place, so Add never meets a
                    // duplicate key.
                    returnvalue.Add(tempReader.GetInt32(0), tempReader.GetDecimal(1));
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// um nach und nach den Inkonsistenzen in den Lagern herr zu werden,
        /// habe ich diese Funktion geschrieben.
        /// </summary>
        public static int LEO_LV_Cleaner(int VariantenID)
        {
            // Return codes: 1 means the totals differ, 2 means after removing exact matches only
            // one side still has rows, 3 means leftovers remained and the transaction was rolled
            // back, and 0 means success or nothing to do.
            DB_Connection conn = User.Current.Datenbankverbindung;

            // Redistribution is only attempted when the overall totals already match; only storage
            // places are changed, not quantities.
            decimal Diff = LEO_LV_MengenChecker(VariantenID);
            if (Diff != 0)
            {
                Trace.WriteLine("Diff=" + Diff.ToString());
                return 1;
            }

			string ignore_immaterial_locations = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
			if (ignore_immaterial_locations != "")
            {
                ignore_immaterial_locations =
                    " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + ignore_immaterial_locations + "\n";
            }

            // Single-object quantities are summed per place and sorted by place. The later merge
            // with LagernummernDB depends on this ascending order.
            string LeoSql =
              "SELECT leo.LagerplatzID,SUM(leo.fpMenge),leo.LagerobjektID FROM lagereinzelobjekte leo\n" +
              " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL\n" +
              ignore_immaterial_locations +
              " WHERE leo.VariantenID=" + VariantenID.ToString() + " AND fpMenge<>0\n" +
              " GROUP by leo.LagerplatzID\n" +
              " ORDER BY leo.LagerplatzID\n";

            // Stock variants are not grouped, so each stock-variant row stays its own entry.
            // Column 0 is the place and column 1 the quantity, as in LeoSql.
            string LvSql =
              "SELECT lv.LagerplatzID,lv.fpBestand,lv.LagervarianteID FROM lagervariante lv\n" +
              " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID\n" +
              ignore_immaterial_locations +
              " WHERE lv.VariantenID=" + VariantenID.ToString() + " AND lv.fpBestand<>0\n" +
              " ORDER BY lv.LagerplatzID";

			// OrgLpID keeps the original place, because column 0 is later overwritten with the
			// target place. Marker values: 0 means untouched, -2 means assigned to its target, and
			// 2 means a remainder split off that can still be assigned.
			var LEO_Columns = new[]
			{
				new ColumnDescriptor("OrgLpID", "int32"),
				new ColumnDescriptor("Marker", "int32")
			};

			var LEO = new ZephirDataTable(conn, LeoSql, LEO_Columns);
			LEO.First();
			// Initialises the extra columns row by row, since they are not filled from the query.
			while (!LEO.EOF)
			{
				LEO["Marker"] = 0;
				LEO["OrgLpID"] = LEO.GetInt32(0);
				LEO.Next();
			}

			var LV_Columns = new[]
			{
				new ColumnDescriptor("Marker", "int32")
			};
			var LV = new ZephirDataTable(conn, "lagervariante", LvSql, LV_Columns, "LagervarianteID");

			// First, place-and-quantity matches are removed from both tables, because they need no
			// move. Next is only called when nothing was deleted, so the row that follows a
			// deletion is also checked.
			LEO.First();
            while (!LEO.EOF)
            {
                if (LV.Locate("LagerplatzID", LEO.GetString(0)) && LV.GetDecimal(1) == LEO.GetDecimal(1))
                {
                    LV.DeleteRow();
                    LEO.DeleteRow();
                }
                else
                    LEO.Next();
            }
            // If both sides are empty, everything already matches and 0 is returned before any
            // transaction is opened.
            if (LEO.RowCount == 0 && LV.RowCount == 0)
                return 0;
            else if (LEO.RowCount == 0 || LV.RowCount == 0)
            {
                Trace.WriteLine("LEO=" + LEO.RowCount.ToString() + " / LV=" + LV.RowCount.ToString(), "LEO_LV_Cleaner");
                return 2;
            }

            #region step1 - delete exact match that occur 1:1 (only one lagerplatz) from LEO and LV

            decimal Diff_ist, Ist, Soll;

            // Diff_ist starts as the stock-variant total and is reduced by whatever gets covered
            // on the same place.
            Diff_ist = 0;
            LV.First();
            while (!LV.EOF)
            {
                Diff_ist += LV.GetDecimal(1);
                LV.Next();
            }
            Diff = 0;
            LV.First();
            while (!LV.EOF)
            {
                int istLPID = LV.GetInt32(0);
                Soll = LV.GetDecimal(1);

                // A stock-variant row with no single-object row on its place is left for step 2.
                if (LEO.Locate("LagerplatzID", istLPID.ToString()))
                {
                    Ist = LEO.GetDecimal(1);
                    // For example, with Soll 10 and Ist 14, the single-object row is cut to 10 and
                    // marked -2, and a duplicate holding 4 is marked 2 for step 2. With Soll 10
                    // and Ist 4, the single-object row is deleted, 6 stays open and the
                    // stock-variant row is marked 1.
                    if (Ist > Soll)
                    {
                        LEO[1] = Soll;
                        LEO["Marker"] = -2;
                        LEO.DuplicateRow();
                        LEO[1] = Ist - Soll;
                        LEO["Marker"] = 2;
                        Soll = 0;
                    }
                    else if (Ist <= Soll)
                    {
                        LEO.DeleteRow();
                        Soll -= Ist;
                        LV["Marker"] = 1;
                    }
                }
                else
                {
                    LV.Next();
                    continue;
                }

                // A fully covered stock-variant row is dropped. Otherwise its quantity is reduced
                // to the amount still open.
                if (Soll == 0)
                {
                    LV.DeleteRow();
                }
                else
                {
                    Diff = LV.GetDecimal(1) - Soll;
                    if (Diff != 0)
                    {
                        Diff_ist -= Diff;
                        LV[1] = Soll;
                    }
                    LV.Next();
                }
            }
            #endregion

            #region step2 - move LV to match LEO (only one lagerplatz)
            // Rows still open are filled from single-object rows marked 0 or 2 by overwriting
            // their target place. For example, with Soll 7 and free rows of 3 and 6, the 3 is
            // taken whole, leaving 4 open. The 6 is then cut to 4, and a duplicate holding 2 stays
            // free.
            LV.First();
            while (!LV.EOF)
            {
                // Rows already marked negative are skipped.
                if (LV.GetInt32("Marker") < 0)
                {
                    LV.Next();
                    continue;
                }

                int istLPID = LV.GetInt32(0);
                Soll = LV.GetDecimal(1);
                if (Soll == 0)
                {
                    LV.Next();
                    continue;
                }
                LEO.First();
                while (!LEO.EOF)
                {
                    if (LEO.GetInt32("Marker") != 0 && LEO.GetInt32("Marker") != 2)
                    {
                        LEO.Next();
                        continue;
                    }
                    Ist = LEO.GetDecimal(1);
                    if (Ist >= Soll)
                    {
                        LEO[0] = istLPID;
                        LEO[1] = Soll;
                        LEO["Marker"] = -2;
                        if (Ist > Soll)
                        {
                            LEO.DuplicateRow();
                            LEO[1] = Ist - Soll;
                            LEO["Marker"] = 2;
                        }
                        Soll = 0;
                        break;
                    }

                    // A single-object row smaller than the open quantity is taken whole. The
                    // stock-variant row keeps the rest and is marked -1.
                    LEO[0] = istLPID;
                    LEO["Marker"] = -2;
                    Soll -= Ist;
                    LV[1] = Soll;
                    LV["Marker"] = -1;
                    LEO.Next();
                }

                if (Soll == 0)
                {
                    LV.DeleteRow();
                }
                else
                    LV.Next();
            }
            #endregion

            // These are the actual single-object records, sorted by place and then quantity. Their
            // LagerplatzID is what gets rewritten; each record leaves this working set once it is
            // handled.
            ZephirDataTable LagernummernDB = new ZephirDataTable(conn, "lagereinzelobjekte",
                "SELECT * FROM lagereinzelobjekte WHERE\tVariantenID=" + VariantenID.ToString() + " AND fpMenge<>0 AND fapID IS NULL ORDER BY LagerplatzID,fpMenge",
                null, "LagerobjektID");

			// For each target place, ist and soll collect the quantity booked there. Any place
			// whose two totals differ at the end causes a rollback.
			var ist = new Dictionary<int, decimal>();
			var soll = new Dictionary<int, decimal>();

			bool allOK;

			// The Update calls below come after BeginTransaction. The final check decides whether
			// to commit or roll back.
			System.Data.IDbTransaction trans = conn.BeginTransaction();
            LEO.First();
            while (!LEO.EOF)
            {
                allOK = true;
                int LV_LP = LEO.GetInt32(0);
                // Rows that keep their place need no update. Records on that place are only taken
                // off the working set while they fit into the remaining quantity.
                if (LV_LP == LEO.GetInt32("OrgLpID"))
                {
                    Ist = LEO.GetDecimal(1);
                    while (!LagernummernDB.EOF)
                    {
                        int LEO_LP = LagernummernDB.GetNullsafeInt("LagerplatzID");
                        // Both sets are ordered by place, so the record cursor only moves forward
                        // and stops at the first higher place.
                        if (LV_LP < LEO_LP) break;
                        if (LV_LP == LEO_LP)
                        {
                            Diff = LagernummernDB.GetDecimal("fpMenge");
                            Ist = LEO.GetDecimal(1);
                            // For example, with Ist 10 and records of 3 and 7 on the same place, 3
                            // leaves 7, then 7 leaves 0 and the row is removed.
                            if (Ist >= Diff)
                            {
                                if (ist.ContainsKey(LV_LP))
                                    ist[LV_LP] += Diff;
                                else
                                    ist.Add(LV_LP, Diff);

                                if (soll.ContainsKey(LV_LP))
                                    soll[LV_LP] += Diff;
                                else
                                    soll.Add(LV_LP, Diff);

                                Ist -= Diff;
                                LagernummernDB.RemoveRow();
                                if (Ist == 0)
                                {
                                    LEO.RemoveRow();
                                    allOK = false;
                                    break;
                                }
                                LEO[1] = Ist;
                                // After RemoveRow, the loop goes on from the current record
                                // instead of calling Next.
                                continue;
                            }
                        }

                        LagernummernDB.Next();
                    } // while nicht EOF Lagernummern
                } //if LV_alt=LV_neu

                if (allOK)
                    LEO.Next();
            }

            // Next, records on the original place whose quantity matches a moved row exactly get
            // the new place written directly, with no split.
            LEO.First();
            while (!LEO.EOF)
            {
                allOK = true;
                int LV_LP = LEO.GetInt32("OrgLpID");
                Ist = LEO.GetDecimal(1);
                // Locate jumps to the first record of the original place. The scan then runs on,
                // and only rows on that place with the exact quantity match.
                LagernummernDB.Locate("LagerplatzID", LV_LP.ToString());
                while (!LagernummernDB.EOF)
                {
                    int LEO_LP = LagernummernDB.GetNullsafeInt("LagerplatzID");
                    if (LV_LP == LEO_LP && Ist == LagernummernDB.GetDecimal("fpMenge"))
                    {
                        int new_lp = LEO.GetInt32(0);

                        if (ist.ContainsKey(new_lp)) ist[new_lp] += Ist; else ist.Add(new_lp, Ist);
                        if (soll.ContainsKey(new_lp)) soll[new_lp] += Ist; else soll.Add(new_lp, Ist);

                        LagernummernDB["LagerplatzID"] = new_lp;
                        LagernummernDB.Update();

                        LagernummernDB.RemoveRow();
                        LEO.RemoveRow();
                        allOK = false;
                        break;
                    }
                    LagernummernDB.Next();
                } // while nicht EOF Lagernummern

                if (allOK)
                    LEO.Next();
            }

            // Last, remaining moved rows are paired with the first record on their original place,
            // and whichever side is larger is split.
            LEO.First();
            while (!LEO.EOF)
            {
                allOK = true;
                int istLPID = LEO.GetInt32("OrgLpID");
                Ist = LEO.GetDecimal(1);
                LagernummernDB.Locate("LagerplatzID", istLPID.ToString());
                while (!LagernummernDB.EOF)
                {
                    int neuLPID = LagernummernDB.GetNullsafeInt("LagerplatzID");
                    if (istLPID == neuLPID)
                    {
                        var LEO_MENGE = LagernummernDB.GetDecimal("fpMenge");
                        var new_lp = LEO.GetInt32(0);
                        // For example, with a record of 8 and Ist 5, the record is cut to 5 and
                        // moved. The copy keeps 3, has no LagerobjektID and stays on the old
                        // place.
                        if (LEO_MENGE > Ist)
                        {
                            int pos_form = LagernummernDB.Cursor;
							LagernummernDB["fpMenge"] = Ist;
							LagernummernDB.DuplicateRow();
							LagernummernDB["LagerobjektID"] = null;
							LagernummernDB["fpMenge"] = LEO_MENGE - Ist;

							LagernummernDB.MoveTo(pos_form);

                        }
                        else if (LEO_MENGE < Ist)
                        {
                            int pos_form = LEO.Cursor;
                            LEO.DuplicateRow();
                            LEO[1] = Ist - LEO_MENGE;
                            LEO.MoveTo(pos_form);
                            Ist = LEO_MENGE;
                            LEO[1] = Ist;
                        }

                        if (ist.ContainsKey(new_lp)) ist[new_lp] += Ist; else ist.Add(new_lp, Ist);
                        if (soll.ContainsKey(new_lp)) soll[new_lp] += Ist; else soll.Add(new_lp, Ist);
                        LagernummernDB["LagerplatzID"] = new_lp;
                        LagernummernDB.Update();

                        LagernummernDB.RemoveRow();
                        LEO.RemoveRow(); //eRow muss der Letzte sein!!!
                        allOK = false;
                        break;
                    }

                    LagernummernDB.Next();
                } //while nicht EOF Lagernummern

                if (allOK)
                    LEO.Next();
            }

            // Any stock-variant or single-object row still left means some quantity could not be
            // placed.
            var x = (LV.RowCount != 0 || LEO.RowCount != 0);
            if (!x)
            {
                // Every place booked in ist must have an equal entry in soll.
                foreach (int x_one_soll_id in ist.Keys) {
                    if (!soll.TryGetValue(x_one_soll_id, out decimal x_one_soll_val) || ist[x_one_soll_id] != x_one_soll_val)
                    {
                        x = true;
                        break;
                    }
                }
            }

            if (x)
            { trans.Rollback(); return 3; }

            trans.Commit();
            return 0;
        }

        public void ArtikelLagerwerteAbweichnungenReparieren()
        {
            // Rewrites the stock, ordered, reserved and in-production figures of each variant with
            // an empty aAddon to the sums over its stock variants, but only where one of the four
            // differs. For a variant without stock variants the SUM is NULL, the comparison is not
            // true, and the row stays unchanged.
            dbConn.nonquery("update varianten v set v.fpbestand=(select(sum(lv.fpbestand))from lagervariante lv where lv.variantenID=v.variantenID),\n" +
              "v.fpbestellt=(select(sum(lv.fpbestellt))from lagervariante lv where lv.variantenID=v.variantenID),\n" +
              "v.fpverfuegt=(select(sum(lv.fpverfuegt))from lagervariante lv where lv.variantenID=v.variantenID),\n" +
              "v.fpProduziert=(select(sum(lv.fpInProduktion))from lagervariante lv where lv.variantenID=v.variantenID)\n" +
              "where v.aAddon=''\n" +
              "AND(v.fpbestand!=(select(sum(lv.fpbestand))from lagervariante lv where lv.variantenID=v.variantenID)\n" +
              "or v.fpbestellt!=(select(sum(lv.fpbestellt))from lagervariante lv where lv.variantenID=v.variantenID)\n" +
              "or v.fpverfuegt!=(select(sum(lv.fpverfuegt))from lagervariante lv where lv.variantenID=v.variantenID)\n" +
              "or v.fpProduziert!=(select(sum(lv.fpInProduktion))from lagervariante lv where lv.variantenID=v.variantenID))");
        }

        public void KorrigiereBestelltVerfügtAbweichnungen()
        {
            // commit is only set after Commit returns. The finally block rolls back when the
            // correction or Commit throws, and the exception still propagates.
            bool commit = false;
            var transaction = dbConn.BeginTransaction();
            try
            {
                Korrektur_BestelltVerfügtAbweichungen();

                transaction.Commit();
                commit = true;
            }
            finally
            {
                if (!commit) transaction.Rollback();
            }
        }

        /// <summary>
        /// hier wird immer noch das alte object benutzt mit LRO plus LIAO
        /// </summary>
        public void LagerbeständeReparieren(List<List<LagerRepairOptions>> lro, List<LagerInkonsistenzAnzeigeObjekt> lbw)
        {
            // An Abort from any dialog ends both loops. The inner break leaves the current option
            // list, and the check at the end of the outer loop stops the rest.
            bool abort = false; //used to break the outer loop
            foreach (List<LagerRepairOptions> lroList in lro)
            {
                foreach (LagerRepairOptions lroliste in lroList)
                {
                    LagerInkonsistenzAnzeigeObjekt loaObjekt = lroliste.liao;
                    #region LEO-Abweichnungen anpassen
                    // The repair kinds are checked one after another, so a single entry can
                    // trigger several repairs in the order single objects, stock variants, base
                    // article, movements.
                    if (CheckIfIncludes(lroliste.lr, Lagerreparaturart.LeoAnpassen))
                    {
                        Artikel artikel = Artikel.Load(loaObjekt.VariantenID);
                        // Searches the article's single objects of type Bestand. The number found
                        // decides between a multi-object dialog, a single-object dialog, or
                        // creating a new object.
                        LEOList leoliste = LagerEinzelobjekt.Suchen(artikel, null, null, null, null, null,
                          null, null, null, -1, LEOTyp.Bestand, null);
                        if (leoliste.Count > 1)
                        {
                            using (AuswahlPopup AP = new AuswahlPopup(leoliste, "Lagerobjektauswahl",
                                "Bitte tragen Sie die aktuellen Mengen in die Lagerobjekte ein, die korrigiert werden " +
                                "sollen oder löschen Sie die nicht mehr vorhandenen Lagerobjekte!",
                                loaObjekt.MengeLBW.ToString("n4")))
                            {
                                AP.label4.Text = "Artikel: " + artikel.Artikelnummer + " / " + artikel.Bezeichnung;
                                if (AP.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.Abort)
                                {
                                    abort = true;
                                    break; //out of foreach loop
                                }
                            }
                        }
                        else if (leoliste.Count == 1)
                        {
                            LagerEinzelobjekt leo = leoliste[0];
                            using (AuswahlPopup AP = new AuswahlPopup(leoliste, "Lagerobjektauswahl",
                                "Bitte tragen Sie die aktuelle Menge in das Lagerobjekt ein oder löschen " +
                                "Sie es, wenn es nicht mehr vorhandenen ist!",
                                loaObjekt.MengeLBW.ToString("n4")))
                            {
                                AP.label4.Text = "Artikel: " + artikel.Artikelnummer + " / " + artikel.Bezeichnung;
                                if (AP.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.Abort)
                                {
                                    abort = true;
                                    break; //out of foreach loop
                                }
                            }
                        }
                        else
                        {
                            // With no single object, one is created on the article's default
                            // place, or the standard store of the setup when that is null. It
                            // holds the article stock quantity at the purchase price EKP.
                            LagerPlatz lp = artikel.DefaultLager;
                            if (lp == null) lp = LagerEinrichtung.GetEinrichtung().Standardlager;
                            new LagerEinzelobjekt(artikel, lp, loaObjekt.MengeArtikel, artikel.EKP, false, false);
                        }
                    }
                    #endregion
                    #region LV-Abweichnungen anpassen
                    if (CheckIfIncludes(lroliste.lr, Lagerreparaturart.LvAnpassen))
                    {
                        List<LagerVariantenAnzeigeObjekt> lvaoc = GetLagerVarianten(loaObjekt.VariantenID);
                        string Caption = "Bitte tragen Sie die aktuelle Menge in das zu korrigierende Lager ein!";

                        // The dialog only opens when stock variants exist; otherwise this repair
                        // kind does nothing.
                        if (lvaoc.Count > 0)
                        {
                            using (AuswahlPopup LV = new AuswahlPopup(lvaoc, "Lagerauswahl",
                                Caption, loaObjekt.MengeLBW.ToString("n4")))
                            {
                                LV.label4.Text = "";
                                if (LV.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.Abort)
                                {
                                    abort = true;
                                    break; //out of foreach loop
                                }
                            }
                        }
                    }
                    #endregion
                    #region Basisartikel anpassen
                    if (CheckIfIncludes(lroliste.lr, Lagerreparaturart.BasisartikelAnpassen))
                    {
                        Artikel artikel = Artikel.Load(loaObjekt.VariantenID);
                        List<ArtikelImLager> aiv = GetArtikelZuVariante(loaObjekt.VariantenID);
                        // The base article is corrected to the stock-variant total of the variant
                        // held in liao.
                        KorrigiereBasisartikel(artikel.VariantenID, GetLagerMengeSummeAusLV(lroliste.liao.VariantenID));
                    }
                    #endregion
                    #region Lagerbewegungen anpassen
                    if (CheckIfIncludes(lroliste.lr, Lagerreparaturart.Lbwkorrigieren))
                    {
                        // The whole option entry is handed on, so the correction can use both its
                        // repair kinds and its display object.
                        KorrigiereLagerbewegung(lroliste);
                    }
                    #endregion
                }
                if (abort) break;
            }
        }
    }
}
