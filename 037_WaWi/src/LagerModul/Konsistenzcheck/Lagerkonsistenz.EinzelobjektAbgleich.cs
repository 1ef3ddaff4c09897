/*
 * Checks and repairs warehouse stock consistency across stock movements, the LEO and LV lists and
 * article totals. The comparison first reports variants whose movement quantity disagrees with LEO
 * or LV. It then adds variants of articles whose base stock disagrees with any of the three sums,
 * updating a progress dialog and honouring its abort flag. The static checker and cleaner work per
 * variant in SQL; the cleaner requires equal LEO and LV totals and then moves lagereinzelobjekte
 * rows to the storage places held in lagervariante, all inside one transaction. The remaining
 * methods apply repairs: resyncing variant totals with lagervariante sums, a transactional
 * ordered/committed correction, and an interactive repair driven by each chosen option.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Konsistenzcheck;
using WindowsControlLibrary;

namespace LagerModul.Konsistenzcheck {
    public partial class Lagerkonsistenz {

        /// <summary>
        /// Phase one walks the movement display objects and keeps a variant present in both the LEO
        /// and LV lists when its movement quantity differs from either. Phase two walks articles
        /// and adds each of their variants not yet listed when the article's base stock differs
        /// from the movement, LEO or LV sum. Returns null only when the progress dialog is aborted
        /// before phase one; a later abort returns the entries found so far.
        /// </summary>
        public List<LagerInkonsistenzAnzeigeObjekt> VergleichLeoUndLagervariante() {
            List<LagerInkonsistenzAnzeigeObjekt> GesamtListe = new List<LagerInkonsistenzAnzeigeObjekt>();

            // The same variant IDs feed both the movement query and the article mapping, so both
            // phases cover the same variants.
            int[] VarIDs = GetAllVariantenIDs();
            List<LagerInkonsistenzAnzeigeObjekt> lbw = GetLagerbewegungen(VarIDs);
            // Each loaded list is also stored in the instance field of the same name, so it stays
            // available after this method returns.
            LBW = lbw;
            List<BezeichnungObjekt> LEO = GetListOfLEO();
            this.LEO = LEO;
            List<BezeichnungObjekt> LV = GetListOfLagervarianten();
            this.LV = LV;
            List<ArtikelImLager> alistarticle = GetArtikelZuVarianten(VarIDs);

            // With the progress dialog on its own thread, the single-step bar is sized to the
            // movement count and the overall bar is advanced by one; otherwise only pending window
            // messages are processed.
            if (PROGRESS_DLG_HAS_OWN_THREAD) {
                if (!ipd.Aborted) {
                    ipd.SetEinzelMinimum(0);
                    ipd.SetEinzelMaximum(lbw.Count);
                    ipd.ResetEinzelProgress();
                    ipd.SetEinzelCaption("Analysiere Lagerbestand für Artikelvariante");
                    ipd.IncrementGesamt(1);
                    Application.DoEvents();
                }
                else
                    return null;
            }
            else
                Application.DoEvents();
            // Counts processed items so the single-step bar moves in blocks of ten rather than on
            // every item.
            int runleo = 0;

            // If any of the three lists is null, both phases are skipped and the empty list is
            // returned.
            if (lbw != null && LEO != null && LV != null) {
                for (int i = 0; i < lbw.Count; i++) {

                    LagerInkonsistenzAnzeigeObjekt liao = lbw[i];
                    Boolean exists = CheckIfIncludes(LEO, LV, liao.VariantenID);// if Variantenid is contained in both lists
                    if (exists) {
                        // A variant is reported if its movement quantity differs from its LEO
                        // quantity or its LV quantity; e.g. movements 10, LEO 10, LV 8 is
                        // reported, and the entry then carries LEO 10, LV 8 and the article stock.
                        if (liao.MengeLBW != GetRightMengeToCompare(LEO, liao.VariantenID, ArraySuche.Leo) || liao.MengeLBW != GetRightMengeToCompare(LV, liao.VariantenID, ArraySuche.Lv)) {
                            liao.MengeLEO = GetRightMengeToCompare(LEO, liao.VariantenID, ArraySuche.Leo);
                            liao.MengeLV = GetRightMengeToCompare(LV, liao.VariantenID, ArraySuche.Lv);
                            liao.MengeArtikel = GetBestandLautArtikel(liao.VariantenID, ArtikelSuche.Variante);
                            liao.ArtikelNummer = GetRightString(LV, liao.VariantenID, StringCaption.Artikelnummer);
                            liao.ArtikelBezeichnung = GetRightString(LV, liao.VariantenID, StringCaption.ArtikelBezeichnung);

                            // When the LV list yields an empty number or description, both values
                            // are taken from GetStrings instead.
                            if (liao.ArtikelBezeichnung == "" || liao.ArtikelNummer == "") {
                                LagerInkonsistenzAnzeigeObjekt g = GetStrings(liao);
                                liao.ArtikelNummer = g.ArtikelNummer;
                                liao.ArtikelBezeichnung = g.ArtikelBezeichnung;
                            }
                            GesamtListe.Add(liao);
                        }
                       
                        // Only variants present in both lists count toward progress, and since the
                        // bar grows only at multiples of ten, a final remainder under ten is not
                        // added.
                        if (PROGRESS_DLG_HAS_OWN_THREAD) {
                            if (!ipd.Aborted) {
                                if ((++runleo) % 10 == 0) {
                                    ipd.IncrementEinzel(10);
                                }
                            }
                            else
                                return GesamtListe;
                        }
                        Application.DoEvents();
                    }
                    
                }

                // The single-step bar is reset for the article phase; unlike before phase one, an
                // abort seen here does not return at once but is caught by the abort check inside
                // the article loop.
                if (PROGRESS_DLG_HAS_OWN_THREAD) {
                    if (!ipd.Aborted) {
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(alistarticle.Count);
                        ipd.ResetEinzelProgress();
                        ipd.SetEinzelCaption("Analysiere Lagerbestand für Artikel");
                        ipd.IncrementGesamt(1);
                        Application.DoEvents();
                    }
                }
                else
                    Application.DoEvents();
                runleo = 0;

                foreach(ArtikelImLager ail in alistarticle) {
                    // The article's base stock is compared with the article-level sums from
                    // movements, LEO and LV, and any mismatch marks all of its variants.
                    Decimal BasisBestand = GetBestandLautArtikel(ail.BasisArtikelID, ArtikelSuche.Artikel);
                    //if Difference for Artikel
                    if (BasisBestand != GetRightMengeToCompare(ail, SuchOrtImLager.Lagerbewegungen, lbw) || BasisBestand != GetRightMengeToCompare(ail, SuchOrtImLager.Lagereinzelobjekt,LEO) || BasisBestand != GetRightMengeToCompare(ail, SuchOrtImLager.Lagervariante, LV)) {
                        foreach (int i in ail.VariantenIDs) {
                            LagerInkonsistenzAnzeigeObjekt check = new LagerInkonsistenzAnzeigeObjekt();
                            check.VariantenID = i;
                            // Variants already in the result are skipped, so this phase adds no
                            // second entry for them.
                            Boolean exists = CheckIfIncludes(GesamtListe, check);
                            if (!exists) {
                                check.MengeLV = GetRightMengeToCompare(LV, i, ArraySuche.Lv);
                                check.MengeLEO = GetRightMengeToCompare(LEO, i, ArraySuche.Leo);
                                check.MengeLBW = GetRightMengeToCompare(lbw, check.VariantenID, ArraySuche.Lbw);
                                // Unlike phase one, these entries also carry the incoming and
                                // outgoing movement totals and take the article's base stock as
                                // MengeArtikel.
                                check.Einlagerungen = GetAE(lbw, check, Lagerbewegungen.E);
                                check.Auslagerungen = GetAE(lbw, check, Lagerbewegungen.A);
                                check.ArtikelBezeichnung = GetRightString(LV, check.VariantenID, StringCaption.ArtikelBezeichnung);
                                check.ArtikelNummer = GetRightString(LV, check.VariantenID, StringCaption.Artikelnummer);
                                check.MengeArtikel = BasisBestand;

                                if (check.ArtikelBezeichnung == "" || check.ArtikelNummer == "") {
                                    LagerInkonsistenzAnzeigeObjekt g = GetStrings(check);
                                    check.ArtikelNummer = g.ArtikelNummer;
                                    check.ArtikelBezeichnung = g.ArtikelBezeichnung;
                                }
                                GesamtListe.Add(check);
                            }
                        }
                    }
                    
                    // Progress here counts every article, whether or not it had a mismatch.
                    if (PROGRESS_DLG_HAS_OWN_THREAD) {
                        if (!ipd.Aborted) {
                            if ((++runleo) % 10 == 0) {
                                ipd.IncrementEinzel(10);
                            }
                        }
                        else
                            return GesamtListe;
                    }
                    Application.DoEvents();
                }
            }
            return GesamtListe;
        }

        /// <summary>
        /// Returns the absolute difference between the summed fpMenge of lagereinzelobjekte rows
        /// without FApID and the summed fpBestand of lagervariante rows for the variant, both
        /// outside ignored storage area types; e.g. LEO 12 and LV 10 give 2, as do LEO 10 and LV
        /// 12. IFNULL makes a side without rows count as 0, and a null scalar result is returned as
        /// 0.
        /// </summary>
        public static decimal LEO_LV_MengenChecker(int VariantenID) {
            // When the formatted filter is non-empty, the lagerbereich join it needs is prefixed;
            // an empty filter leaves both subqueries unrestricted by area type.
            string izl = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
            if (izl != "")
                izl = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + izl;

            object OMenge = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT ABS(a.SumMenge-b.SumBestand) AS Differenz" +
                                                                                                       " FROM (SELECT IFNULL(SUM(leo.fpMenge),0) AS SumMenge" +
                                                                                                         " FROM lagereinzelobjekte leo" +
                                                                                                         " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL" + izl +
                                                                                                         " WHERE leo.VariantenID=" + VariantenID + ") a" +
                                                                                                       ", (SELECT IFNULL(SUM(lv.fpBestand),0) AS SumBestand" +
                                                                                                           " FROM lagervariante lv" +
                                                                                                           " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID " + izl +
                                                                                                          " WHERE lv.VariantenID=" + VariantenID + ") b");
            return OMenge == null ? 0 : DbTools.ToDecimal(OMenge);
        }

        /// <summary>
        /// Returns per storage place the LV stock minus the LEO quantity, keeping only places where
        /// the absolute difference is at least Toleranz; e.g. place 5 with LEO 3 and LV 5 yields 5
        /// → 2, and with tolerance 3 it is left out. LEO amounts enter negated so the outer SUM per
        /// place forms the difference, and UNION ALL keeps equal amounts from both sides.
        /// </summary>
        public static Dictionary<int,decimal> LEO_LV_Checker(int VariantenID,decimal Toleranz) {
            string izl = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
            if (izl != "")
                izl = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + izl;
            Dictionary<int, decimal> res = new Dictionary<int, decimal>();
            string sql = "SELECT LagerplatzID,SUM(Menge) AS DiffMenge FROM (" +
                        " SELECT leo.LagerplatzID,SUM(-leo.fpMenge) AS Menge" +
                         " FROM lagereinzelobjekte leo" +
                         " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL" + izl +
                         " WHERE leo.VariantenID=" + VariantenID + " AND fpMenge<>0" +
                         " GROUP BY leo.LagerplatzID" +
                        " UNION ALL" +
                        " SELECT lv.LagerplatzID,SUM(lv.fpBestand) AS Menge" +
                          " FROM lagervariante lv" +
                          " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID " + izl +
                         " WHERE lv.VariantenID=" + VariantenID + " AND fpBestand<>0" +
                         " GROUP BY lv.LagerplatzID) a" +
                        " GROUP BY LagerplatzID HAVING ABS(DiffMenge)>=?";

            // The single ? placeholder in HAVING is bound to the tolerance; the outer GROUP BY
            // gives each place once, so Add meets no duplicate key.
            using(DataReaderEx rer = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("Toleranz", Toleranz))) {
                while (rer.Read())
                    res.Add(rer.GetInt32(0), rer.GetDecimal(1));
                
            }
            return res;
        }

        /// <summary>
        /// Tries to make the LEO objects of a variant match the per-place LV stock by moving
        /// objects between places. Returns 0 when done or nothing was needed, 1 when the LEO and LV
        /// totals differ, 2 when only one side has rows left after removing matching places, and 3
        /// when the reassignment does not come out even, in which case the transaction is rolled
        /// back. Moves are first planned on two in-memory tables (LEO sums per place, LV rows) and
        /// then applied to the actual object rows.
        /// </summary>
        public static int LEO_LV_Cleaner(int VariantenID) {
            // Markers record each planned row's state; the third pass skips LV rows with a
            // negative marker and moves only LEO rows marked MARK_NEW or MARK_SPLIT, and
            // MARK_ALLOC and MARK_REDUCED share the value -2.
            const int MARK_NEW = 0;
            const int MARK_ALLOC = -2;
            const int MARK_REDUCED = -2;
            const int MARK_REDUCED_L = -1;
            const int MARK_DELETED = 1;
            const int MARK_SPLIT = 2;

            DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The per-place rebalancing only moves quantities, so the totals must already agree;
            // any difference ends the method before a table is built or a transaction is begun.
            decimal mdiff = LEO_LV_MengenChecker(VariantenID);

            if (mdiff != 0) {
                System.Diagnostics.Trace.WriteLine("Diff=" + mdiff);
                return 1;       // summen stimmen nicht
            }

            string izl = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
            if (izl != "")
                izl = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + izl;
            // LEO quantities are summed per place while LV rows stay single; both queries skip
            // zero amounts and are ordered by place.
            string sqlLeo = "SELECT leo.LagerplatzID,SUM(leo.fpMenge),leo.LagerobjektID" +
                                " FROM lagereinzelobjekte leo" +
                                " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.FApID IS NULL" + izl +
                                " WHERE leo.VariantenID=" + VariantenID +" AND fpMenge<>0" +
                " GROUP by leo.LagerplatzID ORDER BY leo.LagerplatzID";
            string sqlLv = "SELECT lv.LagerplatzID,lv.fpBestand,lv.LagervarianteID" +
                           " FROM lagervariante lv" +
                           " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID " + izl +
                           " WHERE lv.VariantenID=" + VariantenID +" AND lv.fpBestand<>0" +
                " ORDER BY lv.LagerplatzID";

            // OrgLpID keeps the place each LEO sum came from, because the place column itself is
            // overwritten when the quantity is assigned to another place.
            ColumnDescriptor[] cdL = {new ColumnDescriptor("OrgLpID", "int32"), 
                                                          new ColumnDescriptor("Marker", "int32")};
            ZephirDataTable zdtL = new ZephirDataTable(db,sqlLeo,cdL);
            zdtL.First();
            while (!zdtL.EOF) {
                zdtL["Marker"] = 0;
                zdtL["OrgLpID"] = zdtL.GetInt32(0);
                zdtL.Next();
            }

            ColumnDescriptor[] cdV = { new ColumnDescriptor("Marker", "int32")};
            // The LV table is bound to lagervariante with LagervarianteID as key.
            ZephirDataTable zdtV = new ZephirDataTable(db,"lagervariante",sqlLv,cdV, new string[] { "LagervarianteID" });
            // äusserst niedlicher Fall: LEO-Bestände identisch zu LV-Bewegungen => direkt löschen!
            zdtL.First();
            while (!zdtL.EOF) {
                // Locate takes the place ID as a string; only the unmatched case calls Next,
                // because the loop relies on DeleteRow leaving the cursor on the following row.
                if (zdtV.Locate("LagerplatzID",zdtL.GetString(0)) && zdtV.GetDecimal(1) == zdtL.GetDecimal(1)) {
                    zdtV.DeleteRow();
                    zdtL.DeleteRow();
                }
                else
                    zdtL.Next();
            }
            // Both tables empty means every place already matched, so nothing is written.
            if (zdtL.RowCount == 0 && zdtV.RowCount == 0)
                return 0;

            // Fall, dass nach erstem Löschlauf Bestände nicht so ganz zusammen passen, unser generalisierter Fall => unterschiedliche Datensätze pro Lagerplatz
            //                                                                                                      oder nicht mehr alles löschbar
            if (zdtL.RowCount == 0 || zdtV.RowCount == 0) {     // Datenbestand nicht mehr konsistent 
                System.Diagnostics.Trace.WriteLine("LEO="+zdtL.RowCount+" / LV="+zdtV.RowCount,
                    System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return 2;
            }

            decimal diff = 0;
            decimal gesMenge = 0;
            zdtV.First();
            while (!zdtV.EOF) {
                gesMenge += zdtV.GetDecimal(1);
                zdtV.Next();
            }

            // Second pass: each LV row is first served by the LEO sum at its own place. Example:
            // LV 5 and LEO 8 at place 3 leave a LEO row of 5 marked reduced plus a split row of 3
            // for other places, and the LV row is dropped; LV 5 and LEO 2 drop the LEO row and
            // leave the LV row needing 3, marked deleted.
            diff = 0;
            zdtV.First();
            while (!zdtV.EOF) {
                int lpID = zdtV.GetInt32(0);
                decimal menge = zdtV.GetDecimal(1);
                if (zdtL.Locate("LagerplatzID", lpID.ToString())) {
                    decimal lemenge = zdtL.GetDecimal(1);
                    if (lemenge > menge) {
                        zdtL[1] = menge;
                        zdtL["Marker"] = MARK_REDUCED;
                        zdtL.DuplicateRow();
                        zdtL[1] = lemenge - menge;
                        zdtL["Marker"] = MARK_SPLIT;
                        menge = 0;
                    }
                    else if (lemenge <= menge) {
                        zdtL.DeleteRow();                   // später in Lagerobjekt suchen/löschen, da die Menge jetzt eventuell anders ist
                        menge -= lemenge;
                        zdtV["Marker"] = MARK_DELETED;
                    }
                }
                else {
                    // LV rows without a LEO sum at their place are left for the next pass.
                    zdtV.Next();
                    continue;
                }
                if (menge == 0) {
                    zdtV.DeleteRow();
                }
                else {
                    // The LV quantity is lowered to what is still missing at this place.
                    diff = zdtV.GetDecimal(1) - menge;
                    if (diff != 0) {
                        gesMenge -= diff;
                        zdtV[1] = menge;
                    }
                    zdtV.Next();
                }
            }

            // neuer Durchlauf wegen getauschter Master - alle Master werden abgearbeitet
            zdtV.First();
            while (!zdtV.EOF) {
                int mark = zdtV.GetInt32("Marker");
                // LV rows with a negative marker are skipped; rows marked 0 or 1 still need
                // quantity from other places.
                if (mark < 0) {
                    zdtV.Next();
                    continue;
                }
                int lpID = zdtV.GetInt32(0);
                decimal menge = zdtV.GetDecimal(1);
                if(menge==0)
                    zdtV.Next();
                else {
                    zdtL.First();
                    while (!zdtL.EOF) {
                        // Only LEO rows not yet settled, the untouched ones and split remainders,
                        // can be moved to another place.
                        if( zdtL.GetInt32("Marker")!= MARK_NEW && zdtL.GetInt32("Marker") != MARK_SPLIT) {
                            zdtL.Next();
                            continue;
                        }

                        decimal lemenge = zdtL.GetDecimal(1);
                        // A LEO row covering the need is reassigned to the LV place for exactly
                        // that amount, with any surplus split off for later rows; e.g. a need of 4
                        // at place 9 and a LEO row of 6 give an allocated row of 4 at place 9 plus
                        // a split row of 2 that stays available.
                        if (lemenge >= menge) {
                            zdtL[0] = lpID;
                            zdtL[1] = menge;
                            zdtL["Marker"] = MARK_ALLOC;
                            if (lemenge > menge) {
                                zdtL.DuplicateRow();
                                zdtL[1] = lemenge - menge;
                                zdtL["Marker"] = MARK_SPLIT;
                            }
                            menge = 0;
                            break;
                        }
                        else {                         // else-Zweig würde Objekt-Menge auf gleichen Wert runterziehen, dann später löschen
                            zdtL[0] = lpID;         // gleiche Split-Objekte werden auf selben LP gelegt => die viele kleine Lagereinzelobjekte nach Erstcheck
                            zdtL["Marker"] = MARK_ALLOC;
                            menge -= lemenge;
                            zdtV[1] = menge;
                            zdtV["Marker"] = MARK_REDUCED_L;
                            zdtL.Next();
                       }
                    }
                    if (menge == 0)
                        zdtV.DeleteRow();
                    else
                        zdtV.Next();
                }
            }

            // These are the actual object rows of the variant, ordered by place and quantity and
            // keyed on LagerobjektID, to which the plan is applied.
            ZephirDataTable zdt3 = new ZephirDataTable(db,"lagereinzelobjekte","SELECT * FROM lagereinzelobjekte WHERE\tVariantenID=" + VariantenID + 
                " AND fpMenge<>0 AND fapID IS NULL ORDER BY LagerplatzID,fpMenge",(ColumnDescriptor[])null,new string[] { "LagerobjektID" });

            // Both dictionaries collect, per target place, the quantity settled in the passes
            // below, and the final check compares them.
            Dictionary<int, decimal> DictSrc = new Dictionary<int, decimal>();
            Dictionary<int, decimal> dictDst = new Dictionary<int, decimal>();

            // The transaction is opened before any object row is changed and ends in commit or
            // rollback depending on the final check.
            System.Data.IDbTransaction _tx = db.BeginTransaction();
            decimal qty;
            zdtL.First();
            // Pass A: planned rows that kept their original place need no move; objects at that
            // place are ticked off while their quantity fits into the remaining planned amount.
            while (!zdtL.EOF) {
                bool erased = true;
                int lpId = zdtL.GetInt32(0);
                if (lpId == zdtL.GetInt32("OrgLpID")) {
                    decimal leoqty = zdtL.GetDecimal(1);
                    // The objects cursor is not reset between planned rows; the ordering by place
                    // lets the scan stop at the first object past the current place.
                    while (!zdt3.EOF) {
                        int olpId = zdt3.GetNullsafeInt("LagerplatzID");
                        if (lpId < olpId)
                            break;
                        if (lpId == olpId) {
                            qty = zdt3.GetDecimal("fpMenge");
                            leoqty = zdtL.GetDecimal(1);
                            if (leoqty >= qty) {
                                if (DictSrc.ContainsKey(lpId))
                                    DictSrc[lpId] = DictSrc[lpId] + qty;
                                else
                                    DictSrc.Add(lpId, qty);

                                if (dictDst.ContainsKey(lpId))
                                    dictDst[lpId] = dictDst[lpId] + qty;
                                else
                                    dictDst.Add(lpId, qty);

                                leoqty = leoqty - qty;
                                // The object leaves the working set without Update, since its
                                // place stays the same.
                                zdt3.RemoveRow();
                                if (leoqty == 0) {
                                    zdtL.RemoveRow();
                                    // Clearing erased keeps the outer loop from calling Next, as
                                    // the removal already changed the current row.
                                    erased = false;
                                    break;
                                }
                                else {
                                    zdtL[1] = leoqty;
                                    continue;
                                }
                            }
                        }
                        zdt3.Next();
                    }
                }
                if (erased)
                    zdtL.Next();
            }

            // Pass B: for each remaining planned row, an object at the row's original place with
            // exactly the planned quantity is moved whole to the planned place.
            zdtL.First();
            while (!zdtL.EOF) {
                bool erased = true;
                // ab jetzt immer LP aus Lagervariante
                int lpId = zdtL.GetInt32("OrgLpID");
                decimal leoqty = zdtL.GetDecimal(1);
                zdt3.Locate("LagerplatzID", lpId.ToString());
                while (!zdt3.EOF) {
                    int olpId = zdt3.GetNullsafeInt("LagerplatzID");
                    if (lpId == olpId && leoqty == zdt3.GetDecimal("fpMenge")) {
                        // ++ gefundene Mengen erfassen für Check ob noch Delta
                        int nlpid = zdtL.GetInt32(0);
                        if (DictSrc.ContainsKey(nlpid)) {
                            DictSrc[nlpid] = DictSrc[nlpid] + leoqty;
                        }
                        else {
                            DictSrc.Add(nlpid, leoqty);
                        }

                        if (dictDst.ContainsKey(nlpid)) {
                            dictDst[nlpid] = dictDst[nlpid] + leoqty;
                        }
                        else {
                            dictDst.Add(nlpid, leoqty);
                        }

                        // -- gefundene Mengen erfassen für Check ob noch Delta
                        zdt3["LagerplatzID"] = nlpid;
                        // Update writes the object's new place before the object leaves the
                        // working set.
                        zdt3.Update();
                        zdt3.RemoveRow();
                        zdtL.RemoveRow();
                        erased = false;
                        break;
                    }
                    zdt3.Next();
                }
                if (erased)
                    zdtL.Next();
            }
            // bei nicht leeren platzen vorholen 
            zdtL.First();
            while (!zdtL.EOF) {
                bool erased = true;
                // ab jetzt immer LP aus Lagervariante

                int lpId = zdtL.GetInt32("OrgLpID");
                decimal leoqty = zdtL.GetDecimal(1);
                // Pass C: the first object at the original place is matched with the planned row,
                // splitting whichever is larger; e.g. a plan of 4 and an object of 6 make the
                // object 4 and add a copy holding 2, while a plan of 6 and an object of 4 keep a
                // planned remainder of 2 for a later object.
                zdt3.Locate("LagerplatzID", lpId.ToString());
                while (!zdt3.EOF) {
                    int olpId = zdt3.GetNullsafeInt("LagerplatzID");
                    if (lpId == olpId) {
                        qty = zdt3.GetDecimal("fpMenge");
                        int nlpId = zdtL.GetInt32(0);
                        if (qty > leoqty) {
                            // The cursor is saved so the place change below is applied to the
                            // original object, not to its copy.
                            int oi = zdt3.Cursor;

                            zdt3["fpMenge"] = leoqty;
                            zdt3.DuplicateRow();
                            // The copy gets no LagerobjektID and keeps the original place.
                            zdt3["LagerobjektID"] = null;
                            zdt3["fpMenge"] = qty - leoqty;
                            zdt3.MoveTo(oi);


                        }
                        else if (qty < leoqty) {
                            int rowi = zdtL.Cursor;
                            zdtL.DuplicateRow();
                            zdtL[1] = leoqty - qty;
                            zdtL.MoveTo(rowi);
                            leoqty = qty;
                            zdtL[1] = leoqty;
                            
                        }
                        // ++ gefundene Mengen erfassen für Check ob noch Delta
                        if (DictSrc.ContainsKey(nlpId)) {
                            DictSrc[nlpId] = DictSrc[nlpId] + leoqty;
                        }
                        else {
                            DictSrc.Add(nlpId, leoqty);
                        }

                        if (dictDst.ContainsKey(nlpId)) {
                            dictDst[nlpId] = dictDst[nlpId] + leoqty;
                        }
                        else {
                            dictDst.Add(nlpId, leoqty);
                        }
                        // -- gefundene Mengen erfassen für Check ob noch Delta
                        zdt3["LagerplatzID"] = nlpId;
                        zdt3.Update();
                        zdt3.RemoveRow();
                        zdtL.RemoveRow();
                        erased = false;
                        break;
                    }
                    zdt3.Next();
                }
                if (erased)
                    zdtL.Next();
            }

            // Any planned or LV row left over means part of the stock could not be placed, which
            // counts as failure.
            bool bErrorOccured = zdtV.RowCount != 0 || zdtL.RowCount != 0;
            if (!bErrorOccured) {
                foreach (int lpID in DictSrc.Keys) {
                    decimal vall;
                    // Each place in DictSrc must appear in dictDst with the same quantity.
                    if(!dictDst.TryGetValue(lpID,out vall) || DictSrc[lpID]!=vall) {
                        bErrorOccured = true;
                        break;
                    }
                }
            }
            // On failure, every change made since BeginTransaction is rolled back and 3 is
            // returned.
            if (bErrorOccured) {
                _tx.Rollback();
                return 3;
            }
            _tx.Commit();
            return 0;
        }



        /// <summary>
        /// Variants with no lagervariante rows get NULL sums, which make every comparison in the
        /// WHERE clause unknown, so such variants are left unchanged.
        /// </summary>
        public void ArtikelLagerwerteAbweichnungenReparieren() {
            // Sets the stock, ordered, committed and in-production totals of each variant with an
            // empty aAddon to the sums over its variant stock rows, where they differ.
            dbConn.nonquery(@"update varianten v
set v.fpbestand=(select(sum(lv.fpbestand))from lagervariante lv where lv.variantenID=v.variantenID),
v.fpbestellt=(select(sum(lv.fpbestellt))from lagervariante lv where lv.variantenID=v.variantenID),
v.fpverfuegt=(select(sum(lv.fpverfuegt))from lagervariante lv where lv.variantenID=v.variantenID),
v.fpProduziert=(select(sum(lv.fpInProduktion))from lagervariante lv where lv.variantenID=v.variantenID)
where v.aAddon=''
AND(v.fpbestand!=(select(sum(lv.fpbestand))from lagervariante lv where lv.variantenID=v.variantenID)
or v.fpbestellt!=(select(sum(lv.fpbestellt))from lagervariante lv where lv.variantenID=v.variantenID)
or v.fpverfuegt!=(select(sum(lv.fpverfuegt))from lagervariante lv where lv.variantenID=v.variantenID)
or v.fpProduziert!=(select(sum(lv.fpInProduktion))from lagervariante lv where lv.variantenID=v.variantenID))");
        }

        /// <summary>
        /// Runs the ordered/committed correction in one transaction; the flag becomes true only
        /// after Commit, so the finally block rolls back when the correction or the commit throws,
        /// and the exception still propagates.
        /// </summary>
        public void KorrigiereBestelltVerfügtAbweichnungen() {
            Boolean txSerror = false;
            var tx = dbConn.BeginTransaction();
            try {
                Korrektur_BestelltVerfügtAbweichungen();
                tx.Commit();
                txSerror = true;
            }
            finally {
                if (txSerror == false)
                    tx.Rollback();
            }
        }
        /// <summary>
        /// Applies the repair kinds chosen for each display object, group by group: dialogs for LEO
        /// and LV adjustments and direct updates for base article and movement corrections. A
        /// dialog closed with Abort stops all remaining options and groups. One option may request
        /// several kinds, which run in the order LEO, LV, base article, movement.
        /// </summary>
        public void LagerbeständeReparieren(List<List<LagerRepairOptions>> lro, List<LagerInkonsistenzAnzeigeObjekt> lbw) {
            Boolean Abort = false;
            List<LagerRepairOptions> repairlist = new List<LagerRepairOptions>();
            foreach (List<LagerRepairOptions> il1 in lro) {
                
                foreach(LagerRepairOptions l in il1) {
                    LagerInkonsistenzAnzeigeObjekt il = l.liao;
                    if (CheckIfIncludes(l.lr, Lagerreparaturart.LeoAnpassen)) {
                        WaWi.Artikel.Artikelstamm.Artikel selArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(il.VariantenID);
                        LEOList leoli = LagerEinzelobjekt.Suchen(selArtikel, null, null, null, null, null, null, null, null, -1, WaWi.Artikel.Lagerverwaltung.LEOTyp.Bestand, null);
                        // With existing stock objects, the user edits or deletes them in a dialog
                        // seeded with the movement quantity formatted to four decimals; only the
                        // wording differs between one and several objects.
                        if (leoli.Count > 1) {
                            AuswahlPopup auspo = new AuswahlPopup(leoli, "Lagerobjektauswahl", "Bitte tragen Sie die aktuellen Mengen in die Lagerobjekte ein, die korrigiert werden sollen oder löschen Sie die nicht mehr vorhandenen Lagerobjekte!",
                                il.MengeLBW.ToString("n4"));
                            auspo.label4.Text = "Artikel: " + selArtikel.Artikelnummer + " / " + selArtikel.Bezeichnung;
                            var de = auspo.ShowDialog();
                            if (de == System.Windows.Forms.DialogResult.Abort) {
                                Abort = true;
                                // The break leaves only the inner loop; the Abort flag checked
                                // after it ends the outer one.
                                break;
                            }
                        }
                        else if (leoli.Count == 1) {
                            AuswahlPopup auspo = new AuswahlPopup(leoli, "Lagerobjektauswahl", "Bitte tragen Sie die aktuelle Menge in das Lagerobjekt ein oder löschen Sie es, wenn es nicht mehr vorhandenen ist!",
                                il.MengeLBW.ToString("n4"));
                            auspo.label4.Text = "Artikel: " + selArtikel.Artikelnummer + " / " + selArtikel.Bezeichnung;
                            var de = auspo.ShowDialog();
                            if (de == System.Windows.Forms.DialogResult.Abort) {
                                Abort = true;
                                break;
                            }
                        }
                        else {
                            // Without any stock object, a new one is created with the article
                            // quantity and purchase price, at the article's default place or,
                            // lacking one, the facility's standard place.
                            LagerPlatz lp = selArtikel.DefaultLager;
                            if (lp == null)
                                lp = LagerEinrichtung.GetEinrichtung().Standardlager;
                            new LagerEinzelobjekt(selArtikel, lp, il.MengeArtikel, selArtikel.EKP, false, false);
                        }
                    }
                    
                    if (CheckIfIncludes(l.lr, Lagerreparaturart.LvAnpassen)) {
                        //Lagervarianten, die repariert werden muss
                        List<LagerVariantenAnzeigeObjekt> lv = GetLagerVarianten(il.VariantenID);
                        string aus = "Bitte tragen Sie die aktuelle Menge in das zu korrigierende Lager ein!";
                        // With no LV rows for the variant, no dialog is shown for this repair
                        // kind.
                        if (lv.Count > 0) {
                            AuswahlPopup auspo = new AuswahlPopup(lv, "Lagerauswahl", aus, il.MengeLBW.ToString("n4"));
                            auspo.label4.Text = "";
                            var de = auspo.ShowDialog();
                            if (de == System.Windows.Forms.DialogResult.Abort) {
                                Abort = true;
                                break;
                            }
                        }
                    }

                    if (CheckIfIncludes(l.lr, Lagerreparaturart.BasisartikelAnpassen)) {
                        //Das Lager ist vorhanden und korrekt, aber der Basisartikel Bestand muss noch angepasst werden.
                        WaWi.Artikel.Artikelstamm.Artikel selArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(il.VariantenID);
                        GetArtikelZuVariante(il.VariantenID);
                        // The variant's total is set from its summed storage place stock.
                        KorrigiereBasisartikel(selArtikel.VariantenID, GetLagerMengeSummeAusLV(l.liao.VariantenID));
                    }

                    if (CheckIfIncludes(l.lr, Lagerreparaturart.Lbwkorrigieren)) {
                        KorrigiereLagerbewegung(l);
                    }

                }
                if (Abort)
                    break;
            }

            // For each collected option, a selection preset limited to its variant and all stores
            // is written under one name, which falls back to the current date and time, and
            // IsInventur is set.
            if (repairlist.Count != 0) {
                DateTime datum = DateTime.Now;
                if (SelektionsName == "") {
                    SelektionsName = datum.ToString();
                }
                foreach (LagerRepairOptions lre in repairlist) {
                    dbConn.InsertValues("selektionsvorgaben",
                                        new Parameter("aName", "Lagerkorrektur " + SelektionsName),
                                        new Parameter("fpVon", lre.liao.VariantenID),
                                        new Parameter("fpBis", lre.liao.VariantenID),
                                        new Parameter("aLagerVon", "alle"),
                                        new Parameter("aLagerBis", "alle"));

                }
                IsInventur = true;
            }


        }



    }
}
