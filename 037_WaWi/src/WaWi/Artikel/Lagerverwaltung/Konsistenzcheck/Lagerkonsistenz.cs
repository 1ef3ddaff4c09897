/*
 * Checks stock consistency by comparing quantities for each variant from four sources: the
 * movement ledger (inbound minus outbound), per-place variant stock (lagervariante), single-object
 * records (lagereinzelobjekte) and the variant's own fpBestand. Loader methods turn each source
 * into lists of display objects keyed by VariantenID, and the lookup helpers then pick the
 * matching quantity from those lists so a caller can compare them. Long loaders report to the ipd
 * progress dialog, call Application.DoEvents to keep the UI responsive, and return null or partial
 * results when the dialog is aborted. The X_ methods build temporary tables on the user's
 * connection and must run in order: X_Lagerbewegungen1 before X_Lagerbewegungen2, and all four
 * source tables before X_VID_LPID.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Globalization;


namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// Spliced into every CREATE and DROP statement here, so each built table is a session
        /// temporary table that exists only on the connection that created it; any later query that
        /// reads one must use that same connection.
        /// </summary>
        static string tmpTable = "TEMPORARY ";
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Used only when PROGRESS_DLG_HAS_OWN_THREAD is true; loaders set its captions and ranges,
        /// advance its counters and poll Aborted to stop early.
        /// </summary>
        public ProgressDialog4 ipd;
        public bool IsInventur;

        static string zuIgnorierendeLager = null;

        /// <summary>
        /// Holds the comma-separated text "10,20,50", built from integer literals so it can be
        /// placed inside an SQL IN list.
        /// </summary>
        private static string bestelltPosTypen = 10.ToString() + "," + 20.ToString() + "," + 50.ToString();
        private static string verfügtPosTypen = 10.ToString() + "," + 20.ToString() + "," + 50.ToString();

        public static string LK_X = "X (Inkonsistenzen)";
        public static string LK_LP = "LP (Lagerplanung)";
        public static string LK_LP2 = "LP2 (Lagerplanung)";
        public static string LK_LP3 = "LP3 (Lg.plng. o. Beleg)";
        public static string LK_LB = "LB (Lagerbewegung)";
        public static string LK_LV = "LV (Lagervariante)";
        public static string LK_LEO = "LEO (Lagereinzelobjekt)";
        public static string LK_ART = "ART (Artikel)";

        private bool tmpVerfügt;
        private bool tmpBestellt;
        private bool tmpBVwoBeleg;
        private bool tmpReserviert;
        private bool tmpInProduktion;
        private const int anzahlTmpEinkauffaktorTabelle = 1;

        /// <summary>
        /// Format template: {0} names the result table tmp_{0}_wo_beleg, {1} names the source
        /// tmp_{1}, {2} is the varianten column suffix, and {3} with {4} build the summed source
        /// column fp{3}_Soll{4}. The LEFT JOIN with IFNULL makes a variant with no source rows
        /// count as a target of 0, and only variants whose stored value differs from the target by
        /// at least 1E-4 are kept. For example, {0}="a" with {1}="b" reads tmp_b and creates
        /// tmp_a_wo_beleg.
        /// </summary>
        private static string sqlX = "CREATE " + tmpTable + "TABLE tmp_{0}_wo_beleg ENGINE=MYISAM\n"
            + "(SELECT v.VariantenID,IFNULL(fp{2}_Soll,0) AS fp{2}_Soll,v.fp{2}\n"
            + "FROM varianten v\n"
            + "LEFT JOIN\n"
            + "(SELECT SUM(fp{3}_Soll{4}) AS fp{2}_Soll,VariantenID\n"
            + "FROM tmp_{1}\n"
            + "GROUP BY VariantenID) x ON x.VariantenID=v.VariantenID\n"
            + "WHERE ABS(v.fp{2}-IFNULL(x.fp{2}_Soll,0))>=1E-4\n"
            + "GROUP BY v.VariantenID)";

        internal static WarteWin wawi = null;
        private ZephirDataTable zdtLVDiff;
        public int stepBestellungArtikelPositionenID;
        public int maxBestellungArtikelPositionenID;

        /// <summary>
        /// When false, the loaders never touch ipd and only pump the message loop, so ipd need not
        /// be set in that mode.
        /// </summary>
        public bool PROGRESS_DLG_HAS_OWN_THREAD = true;
        public List<LagerInkonsistenzAnzeigeObjekt> LBW = new List<LagerInkonsistenzAnzeigeObjekt>();
        public List<BezeichnungObjekt> LEO = new List<BezeichnungObjekt>();
        public List<BezeichnungObjekt> LV = new List<BezeichnungObjekt>();
        public string SelektionsName = "";
        private string sqlNurAbgeschlosseneBelege = "";
        private string[] tmpTables = new string[]
        {
            "tmp_retoure", "tmp_retoure2", "tmp_bestellt", "tmp_bestellt2", "tmp_verfuegt", "tmp_verfuegt2",
            "tmp_reserviert", "tmp_reserviert2", "tmp_lagerplanung", "tmp_diff_lagerplanung",
            "tmp_bestellt_wo_beleg", "tmp_verfuegt_wo_beleg", "tmp_retoureek_wo_beleg", "tmp_retourevk_wo_beleg",
            "tmp_reserviert_wo_beleg", "tmp_inproduktion", "tmp_lagervariante", "tmp_zuo_lp", "tmp_zuo_lv"
        };

        /// <summary>
        /// Binds the instance to the current user; the list and lookup queries run on dbConn, while
        /// the X_ methods go through user.Datenbankverbindung.
        /// </summary>
        public Lagerkonsistenz()
        {
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Always returns null, so Format_ZuIgnorierendeLager returns the empty string and every
        /// area filter built from it adds nothing to the queries.
        /// </summary>
        public static string ZuIgnorierendeLager
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns "" when the property is null or empty; otherwise substitutes the backing field
        /// into FormatString at {0}.
        /// </summary>
        public static string Format_ZuIgnorierendeLager(string FormatString)
        {
            return (String.IsNullOrEmpty(ZuIgnorierendeLager)) ? "" : String.Format(FormatString, zuIgnorierendeLager);
        }

        /// <summary>
        /// Returns SQL text only. Lists variants whose single-object total (leo rows with fapid
        /// NULL) differs from lagervariante.fpBestand. The comparison is made per variant against
        /// the sum of its lv rows, so a variant stored on several places is compared against its
        /// whole stock.
        /// </summary>
        public static string LagerVarUndLeoVergleichen()
        {
            // lagervariante is summed per variant in the derived table before the join, so each
            // leo row meets exactly one lv row and SUM(leo.fpMenge) is not multiplied by the
            // number of storage places. Variants missing from either table drop out of the inner
            // join, and the HAVING test is an exact inequality with no tolerance.
            return "SELECT"
                + " leo.VariantenID AS leoVariante,"
                + " v.AArtikelNummer,"
                + " v.abez,"
                + " SUM(leo.fpMenge) AS LEOMenge,"
                + " lv.fpBestand "
                + "FROM lagereinzelobjekte leo, (SELECT VariantenID, SUM(fpBestand) AS fpBestand FROM lagervariante GROUP BY VariantenID) lv "
                + "JOIN varianten v ON lv.VariantenID = v.VariantenID "
                + "WHERE leo.variantenID = lv.variantenID AND leo.fapid IS NULL "
                + "GROUP BY leo.VariantenID "
                + "HAVING LEOMenge != lv.fpBestand"
                ;
        }
        
        /// <summary>
        /// Builds one UNION ALL query for a single variant that returns four labelled rows: 'lbw'
        /// (inbound type 1 minus outbound type 0), 'art' (varianten.fpBestand), 'lva' (summed
        /// lagervariante) and 'leo' (summed single objects with fapid NULL). Each part uses IFNULL,
        /// so a source with no rows reports 0. VID is concatenated into the SQL as an integer. The
        /// consistency result is only written to the trace; the method returns the text summary.
        /// </summary>
        public static string Bestandsanalyse(DB_Connection dbc, int VID)
        {
            string addon = " AND lb.etyp NOT IN";
            string ss = 
                   "SELECT 'lbw' AS k,(a.s - b.s) AS m FROM" + Environment.NewLine
                  + " (SELECT IFNULL(SUM(b.fpMenge),0) AS s FROM lagerbewegung b" + Environment.NewLine
                  + " JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID AND b.VariantenID=" + VID + Environment.NewLine
                  + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                  + Format_ZuIgnorierendeLager(addon)
                  + " WHERE b.bBewegungTyp=1) a," + Environment.NewLine
                  + " (SELECT IFNULL(SUM(b.fpMenge),0) AS s FROM lagerbewegung b" + Environment.NewLine
                  + " JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID AND b.VariantenID=" + VID + Environment.NewLine
                  + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                  + Format_ZuIgnorierendeLager(addon)
                  + " WHERE b.bBewegungTyp=0) b"
                  + " UNION ALL SELECT 'art' AS k,IFNULL(SUM(v.fpBestand),0) AS m FROM varianten v WHERE v.VariantenID=" + VID + Environment.NewLine
                  + " UNION ALL SELECT 'lva' AS k,IFNULL(SUM(lv.fpbestand),0) AS m FROM lagervariante lv" + Environment.NewLine
                  + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID" + Environment.NewLine
                  + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" 
                  + Format_ZuIgnorierendeLager(addon)
                  + " WHERE lv.VariantenID=" + VID + Environment.NewLine
                  + " UNION ALL SELECT 'leo' AS k,IFNULL(SUM(leo.fpMenge),0) AS m FROM lagereinzelobjekte leo" + Environment.NewLine
                  + " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.fapid IS NULL" + Environment.NewLine
                  + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" 
                  + Format_ZuIgnorierendeLager(addon) + "" + Environment.NewLine
                  + " WHERE leo.VariantenID=" + VID;

            // ks counts the rows read, q holds the reference quantity, r stays true only while
            // every later row equals q, and val collects the summary text.
            int ks = 0;
            decimal q = 0;
            bool r = true;
            string val = "";
            using (DataReaderEx rs = dbc.getResultReaderEx(ss))
                while (rs.Read())
                {
                    // The first row read is the reference value; each following row is compared
                    // against it.
                    if (ks == 0)
                    {
                        q = rs.GetDecimal(1); //lbw
                    }
                    else
                    {
                        r &= (q == rs.GetDecimal(1));
                    }
                    // Appends "label-value/" for each row. Example: in 10, out 3, art 7, lva 7,
                    // leo 6 gives "lbw-7/art-7/lva-7/leo-6/" with r false.
                    val += rs.GetString(0) + "-" + rs.GetString(1) + "/";
                    ks++;
                }

            System.Diagnostics.Trace.WriteLine(r.ToString() + " ==> " + val, "---ANALYSE---");
            return val;
        }


        #region public methoden 

        /// <summary>
        /// Sums single-object quantities per variant, counting only rows with fapid NULL, and fills
        /// MengeLEO; MengeLV keeps its default. Variants without such rows are absent from the
        /// list.
        /// </summary>
        private List<BezeichnungObjekt> GetListOfLEO()
        {
            string addon = Format_ZuIgnorierendeLager(" AND lb.etyp NOT IN{0}");
            // The lagerbereich join is added only together with a non-empty filter, because
            // nothing else in this query refers to lb.
            if (addon!="")
            {
                addon = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + addon;
            }
            string s
                = "SELECT leo.VariantenID as leoVariante,v.AArtikelNummer,v.abez,SUM(leo.fpMenge) AS LEOMenge"
                + " FROM lagereinzelobjekte leo"
                + " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.fapid IS NULL"
                + addon
                +" JOIN Varianten v ON leo.VariantenID=v.VariantenID"
                +" GROUP BY leo.VariantenID";

            List<BezeichnungObjekt> list;
            using (IDataReaderEx ds = dbConn.getResultReaderEx(s))
            {
                // Capacity is preset from the reader's row count, so the list does not grow while
                // it is filled.
                list = new List<BezeichnungObjekt>(ds.Rows);
                while (ds.Read())
                {
                    BezeichnungObjekt loe = new BezeichnungObjekt();
                    loe.ArtikelBezeichnung = ds.GetString("abez");
                    loe.ArtikelNummer = ds.GetString("AArtikelNummer");
                    loe.MengeLEO = ds.GetDecimal("LEOMenge");
                    loe.VariantenID = ds.GetInt32("leoVariante");
                    list.Add(loe);
                }
            }

            return list;
        }

        /// <summary>
        /// Sums lagervariante stock per variant over all places and fills MengeLV; variants without
        /// lagervariante rows are absent from the list.
        /// </summary>
        private List<BezeichnungObjekt> GetListOfLagervarianten()
        {
            //bereiche rausfiltern
            string addon = Format_ZuIgnorierendeLager(" WHERE lb.eTyp NOT IN{0}");
            //ds abfrage
            string s
                = "SELECT lv.VariantenID AS lvVariante,v.aArtikelNummer,v.aBez,SUM(lv.fpBestand) AS lvMenge"
                + " FROM lagervariante lv"
                + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID"
                + " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"
                + " JOIN varianten v ON lv.VariantenID=v.VariantenID"
                + addon
                + " GROUP BY lv.VariantenID";

            List<BezeichnungObjekt> list;
            using (DataReaderEx ds = dbConn.getResultReaderEx(s))
            {
                list = new List<BezeichnungObjekt>(ds.Rows);
                while (ds.Read())
                {
                    BezeichnungObjekt lv = new BezeichnungObjekt();
                    lv.ArtikelBezeichnung = ds.GetString("aBez");
                    lv.ArtikelNummer = ds.GetString("aArtikelNummer");
                    lv.VariantenID = ds.GetInt32("lvVariante");
                    lv.MengeLV = ds.GetDecimal("lvMenge");
                    list.Add(lv);
                }
            }

            return list;
        }

        /// <summary>
        /// Loads the IDs of all variants above 1 whose base article has bBestandfuehrung=1. Returns
        /// null when the dialog is already aborted before reading starts.
        /// </summary>
        private int[] GetAllVariantenIDs()
        {
            using (DataReaderEx dsQ = dbConn.getResultReaderEx("SELECT v.VariantenID FROM varianten v JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID WHERE v.VariantenID>1 AND b.bBestandfuehrung=1"))
            {
            if (dsQ != null)
            {
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        ipd.IncrementGesamt(1);
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(dsQ.Rows);
                        ipd.SetEinzelCaption(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lade Artikelvariante"));
                        Application.DoEvents();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    Application.DoEvents();
                }

            }
            int count = 0;
            // The array is sized from the reader's row count; if reading stops early, the
            // remaining slots keep the value 0.
            int[] val = new int[dsQ.Rows];
            while (dsQ.Read())
            {
                val[count] = dsQ.GetInt32("VariantenID");
                count++;
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        // The single-step bar advances by 10 on every tenth row, so up to nine
                        // rows at the end are never shown as progress.
                        if (count % 10 == 0) ipd.IncrementEinzel(10);
                    }
                    else
                    {
                        // On abort the partly filled array is returned, with its unread tail still
                        // 0.
                        return val;
                    }
                }
                System.Windows.Forms.Application.DoEvents();
            }
            return val;
            }
        }

        /// <summary>
        /// Runs one grouped query per variant ID and turns the movement sums into Einlagerungen,
        /// Auslagerungen and the net MengeLBW. Returns null when aborted before the loop starts and
        /// the partial list when aborted during it.
        /// </summary>
        private List<LagerInkonsistenzAnzeigeObjekt> GetLagerbewegungen(int[] ids)
        {
            List<LagerInkonsistenzAnzeigeObjekt> list = new List<LagerInkonsistenzAnzeigeObjekt>(ids.Length);
            if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(ids.Length);
                        ipd.ResetEinzelProgress();
                        ipd.SetEinzelCaption(WindowsControlLibrary.Globalization.Sprachtools.Translate("Analysiere Lagerbewegungen für Artikelvariante"));
                        ipd.IncrementGesamt(1);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    Application.DoEvents();
                }
            int count = 0;
            string addon = Format_ZuIgnorierendeLager("AND lb.etyp NOT IN{0}");
            if (addon!="")
            {
                addon = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + addon;
            }
            LagerInkonsistenzAnzeigeObjekt laO = null;
            foreach (int i in ids)
            {
                // Grouping by bBewegungTyp gives at most one row per movement type for this
                // variant.
                using (DataReaderEx ds = dbConn.getResultReaderEx("SELECT b.bBewegungTyp,SUM(b.fpMenge) AS Menge FROM lagerbewegung b JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID "
                    + addon
                    + " WHERE b.VariantenID=" + i + " GROUP BY b.bBewegungTyp"))
                {

                    laO = null;
                    while (ds.Read())
                    {
                        if (laO == null)
                        {
                            laO = new LagerInkonsistenzAnzeigeObjekt();
                        }
                        int type = ds.GetInt32("bBewegungTyp");
                        // Type 1 counts as inbound and type 0 as outbound; rows of any other type
                        // are read but ignored.
                        if (type == 1)
                        {
                            laO.Einlagerungen = ds.GetDecimal("Menge");
                        }
                        else if (type == 0)
                        {
                            laO.Auslagerungen = ds.GetDecimal("Menge");
                        }
                    }
                    // A variant with no movement rows leaves laO null and gets no entry, so
                    // lookups for it later fall back to 0.
                    if (laO != null)
                    {
                        // Net quantity, for example 12 inbound minus 4 outbound gives MengeLBW 8.
                        laO.MengeLBW = (laO.Einlagerungen - laO.Auslagerungen);
                        laO.VariantenID = i;
                        list.Add(laO);
                    }
                      
                    if (PROGRESS_DLG_HAS_OWN_THREAD)
                    {
                        if (!ipd.Aborted)
                        {
                            if ((++count) % 10 == 0)
                            {
                                ipd.IncrementEinzel(10);
                            }
                        }
                        else
                        {
                            return list;
                        }
                    }
                    Application.DoEvents();
                }
            }
            // Releases the spare capacity reserved for variants that had no movements.
            list.TrimExcess();

            return list;
        }

        /// <summary>
        /// Loads an ArtikelImLager for each variant ID and keeps one entry per resulting
        /// VariantenID. If the dialog is already aborted, nothing stops the loop from starting: the
        /// first entry is still loaded and added, and the method then returns.
        /// </summary>
        public List<ArtikelImLager> GetArtikelZuVarianten(int[] varianten)
        {
            List<ArtikelImLager> list = new List<ArtikelImLager>();
            if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(varianten.Length);
                        ipd.ResetEinzelProgress();
                        ipd.SetEinzelCaption(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lade Artikel zu Artikelvariante"));
                        ipd.IncrementGesamt(1);
                        Application.DoEvents();
                    }
                   
                }
                else
                {
                    Application.DoEvents(); 
                }


            int count = 0;
            foreach (int i in varianten)
            {
                ArtikelImLager ail = new ArtikelImLager();
                ail.GetArtikel(i);
                // Duplicates are detected by a linear scan of the list built so far, keyed on the
                // VariantenID the loaded object reports; an entry whose VariantenID is 1 is
                // skipped.
                if (!CheckIfIncludesVariantenID(list, ail.VariantenID) && ail.VariantenID!=1)
                {
                    list.Add(ail);
                }

                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        if ((++count) % 10 == 0) ipd.IncrementEinzel(10);
                    }
                    else
                    {
                        return list;
                    }
                }
                Application.DoEvents();
            }
            return list;
        }

        public ArtikelImLager GetArtikelZuVariante(int v)
        {
            ArtikelImLager ail = new ArtikelImLager();
            ail.GetArtikel(v);
          
            return ail;
        }
        /// <summary>
        /// Returns the quantity of the first list entry with the given VariantenID, or 0 if none
        /// matches. For Leo and Lv the list must hold BezeichnungObjekt and for Lbw
        /// LagerInkonsistenzAnzeigeObjekt, or the foreach cast throws InvalidCastException. A match
        /// with any other suche value is passed over and the method ends with 0.
        /// </summary>
        public decimal GetRightMengeToCompare(System.Collections.IList search, int variante, ArraySuche suche)
        {
            if (suche != ArraySuche.Lbw)
            {
                foreach (BezeichnungObjekt item in search)
                {
                    if (item.VariantenID == variante)
                    {
                        if (suche == ArraySuche.Leo) return item.MengeLEO;
                        else if (suche == ArraySuche.Lv) return item.MengeLV;
                    }
                }
            }
            else
            {
                foreach (LagerInkonsistenzAnzeigeObjekt item in search)
                {
                    if (item.VariantenID == variante)
                    {
                        return item.MengeLBW;
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Sums the lagervariante stock of one variant over all its places. SUM over no rows yields
        /// NULL, so the outer IFNULL turns it into 0; 0 is also returned if no row is read.
        /// </summary>
        public decimal GetLagerMengeSummeAusLV(int varid)
        {
            using (DataReaderEx rsV = dbConn.getResultReaderEx("SELECT IFNULL(Bestand,0) AS fpBestand FROM ("
                + Environment.NewLine + "SELECT SUM(lv.fpbestand) as Bestand FROM lagervariante lv"
                + Environment.NewLine + "JOIN lagerplatz pl ON pl.LagerplatzID=lv.LagerplatzID"
                + Environment.NewLine + "JOIN lagerbereich bereich ON bereich.LagerbereichID=pl.LagerbereichID"
                + Environment.NewLine + Format_ZuIgnorierendeLager("AND bereich.eTyp NOT IN{0}") + ""
                + Environment.NewLine + " WHERE lv.VariantenID=" + varid+ ") AS tab"))

            {
                return rsV.Read() ? rsV.GetDecimal("fpBestand") : 0;
            }
        }
      
        /// <summary>
        /// Adds up the quantities of all variant IDs of an article from the list that matches soil.
        /// Example: IDs {4,7} with movement entries 4→3 and 7→2 give 5. Returns 0 for an unmatched
        /// soil value.
        /// </summary>
        public decimal GetRightMengeToCompare(ArtikelImLager ail, SuchOrtImLager soil, System.Collections.IList al)
        {
            decimal val = 0;
            if (soil == SuchOrtImLager.Lagerbewegungen)
            {
                foreach (int item in ail.VariantenIDs)
                {
                    foreach (LagerInkonsistenzAnzeigeObjekt laO in al)
                    {
                        if (laO.VariantenID == item)
                        {
                            val += laO.MengeLBW;
                            // For movements only the first entry per variant is added; the
                            // single-object and variant-stock branches below have no break, so
                            // duplicate entries for one ID are all added.
                            break;
                        }
                    }
                }
            }
            else if (soil == SuchOrtImLager.Lagereinzelobjekt)
            {
                foreach (int item in ail.VariantenIDs)
                {
                    foreach (BezeichnungObjekt laO in al)
                    {
                        if (laO.VariantenID == item)
                        {
                            val += laO.MengeLEO;
                        }
                    }
                }
            }
            else if (soil == SuchOrtImLager.Lagervarianten)
            {
                foreach (int item in ail.VariantenIDs)
                {
                    foreach (BezeichnungObjekt laO in al)
                    {
                        if (laO.VariantenID == item)
                        {
                            val += laO.MengeLV;
                        }
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Plain sum of Menge over the list; an empty list gives 0.
        /// </summary>
        public static decimal GetRightLeoMenge(LEOList al)
        {
            decimal val = 0;
            foreach (LagerEinzelobjekt item in al)
            {
                val += item.Menge;
            }
            return val;
        }

        /// <summary>
        /// Plain sum of Menge over the list; an empty list gives 0.
        /// </summary>
        public static decimal GetRightLvMenge(List<LagerVariantenAnzeigeObjekt> al)
        {
            decimal val = 0;
            foreach (LagerVariantenAnzeigeObjekt item in al)
            {
                val += item.Menge;
            }
            return val;
        }

        /// <summary>
        /// Returns the description or the article number of the first entry with this VariantenID,
        /// or "" when there is no match or sc is neither value.
        /// </summary>
        public string GetRightString(List<BezeichnungObjekt> search, int variante, StringCaption sc)
        {
            string name = "";
            foreach (BezeichnungObjekt item in search)
            {
                if (item.VariantenID == variante)
                {
                    if (sc == StringCaption.ArtikelBezeichnung)
                    {
                        name = item.ArtikelBezeichnung;
                        break;
                    }
                    else if (sc == StringCaption.Artikelnummer)
                    {
                        name = item.ArtikelNummer;
                        break;
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Finds the first entry with the same VariantenID as liao and returns its inbound (E) or
        /// outbound (A) sum, or 0 when nothing matches.
        /// </summary>
        public decimal GetAE(List<LagerInkonsistenzAnzeigeObjekt> al, LagerInkonsistenzAnzeigeObjekt liao, Lagerbewegungen lb)
        {
            decimal val = 0;
            foreach (LagerInkonsistenzAnzeigeObjekt item in al)
            {
                if (item.VariantenID == liao.VariantenID)
                {
                    if (lb == Lagerbewegungen.E)
                    {
                        val = item.Einlagerungen;
                        break;
                    }
                    else if (lb == Lagerbewegungen.A)
                    {
                        val = item.Auslagerungen;
                        break;
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Reads fpBestand from varianten: in Artikel mode the ID is a BasisartikelID and only the
        /// variant that meets the aaddon condition is used; otherwise the ID is a VariantenID. Only
        /// the first row read is used, and 0 is returned when there is none.
        /// </summary>
        public decimal GetBestandLautArtikel(int ID, ArtikelSuche a)
        {
            string s = "";

            if (a == ArtikelSuche.Artikel)
            {
                s = "SELECT v.fpBestand FROM Basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.aaddon='' WHERE b.BasisartikelID=" + ID;
            }
            else
            {
                s = "SELECT fpBestand FROM varianten WHERE VariantenID=" + ID;
            }

            using (DataReaderEx ds = dbConn.getResultReaderEx(s))
            {
                return ds.Read() ? ds.GetDecimal("fpBestand") : 0;
            }
        }

        #region check methode

        /// <summary>
        /// True if the variant appears in either list; the Leo list is scanned first.
        /// </summary>
        public bool CheckIfIncludes(List<BezeichnungObjekt> Leo, List<BezeichnungObjekt> LV, int Variante)
        {
            foreach (BezeichnungObjekt item in Leo)
            {
                if (item.VariantenID == Variante)
                {
                    return true;
                }
            }
            foreach (BezeichnungObjekt item in LV)
            {
                if (item.VariantenID == Variante)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckIfIncludes(List<int> al, int Variante)
        {
            foreach (int item in al)
            {
                if (item == Variante)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckIfIncludesVariantenID(List<ArtikelImLager> al, int variantenID)
        {
            foreach (ArtikelImLager item in al)
            {
                if (item.VariantenID == variantenID)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckIfIncludes(List<LagerInkonsistenzAnzeigeObjekt> al, LagerInkonsistenzAnzeigeObjekt liao)
        {
            foreach (LagerInkonsistenzAnzeigeObjekt item in al)
            {
                if (item.VariantenID == liao.VariantenID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares entries with the == operator of Lagerreparaturart.
        /// </summary>
        public bool CheckIfIncludes(List<Lagerreparaturart>al , Lagerreparaturart lra)
        {
            foreach (Lagerreparaturart item in al)
            {
                if (item == lra)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Fills number and description on the object passed in and returns that same instance;
        /// with no matching varianten row it is returned unchanged.
        /// </summary>
        public LagerInkonsistenzAnzeigeObjekt GetStrings(LagerInkonsistenzAnzeigeObjekt liao)
        {
            using (DataReaderEx dsQ = dbConn.getResultReaderEx("SELECT aArtikelnummer,aBez FROM varianten WHERE VariantenID=" + liao.VariantenID))
            {
                if (dsQ.Read())
                {
                    liao.ArtikelNummer = dsQ.GetNullsafeString("aArtikelnummer");
                    liao.ArtikelBezeichnung = dsQ.GetNullsafeString("aBez");
                }
                return liao;
            }
        }

        #endregion

        #region X-Methoden

        /// <summary>
        /// Writes one signed sum per variant, place and movement type: type 0 is negated and every
        /// other type stays positive, so place 3 with 10 in and 4 out yields rows +10 and −4. Sums
        /// with an absolute value below 1E-4 are dropped. The DROP beforehand lets the method run
        /// again in the same session.
        /// </summary>
        private void X_Lagerbewegungen1()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_lagerbewegungen1");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_lagerbewegungen1\n"
                +"SELECT b.VariantenID,b.LagerplatzID,SUM(b.fpMenge)*IF(b.bBewegungTyp=0,-1,1) AS Menge,b.bBewegungTyp\n"
                +"FROM lagerbewegung b\n"
                +"GROUP BY b.VariantenID,b.LagerplatzID,b.bBewegungTyp\n"
                +"HAVING ABS(Menge)>=1E-4");
            
        }

        /// <summary>
        /// Reads x_lagerbewegungen1, so X_Lagerbewegungen1 must run first on the same connection.
        /// It nets each variant and place: +10 and −4 become 6, and results below 1E-4 are dropped.
        /// </summary>
        private void X_Lagerbewegungen2()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_lagerbewegungen2");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_lagerbewegungen2\n"
                +"SELECT VariantenID,LagerplatzID,SUM(Menge) AS SumMenge\n"
                +"FROM x_lagerbewegungen1\n"
                +"GROUP BY VariantenID,LagerplatzID\n"
                +"HAVING ABS(SumMenge)>=1E-4");
        }

        /// <summary>
        /// Stock per variant and place from lagervariante; only rows with exactly 0 are dropped,
        /// with no tolerance.
        /// </summary>
        private void X_Lagervarianten()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_lagervarianten");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_lagervarianten\n"
                +" SELECT lv.VariantenID,lv.LagerplatzID,SUM(lv.fpBestand) AS Menge\n"
                +" FROM lagervariante lv\n"
                +" GROUP BY lv.VariantenID,lv.LagerplatzID\n"
                +" HAVING Menge<>0");
        }

        /// <summary>
        /// Quantity per variant and place from lagereinzelobjekte over all rows, with no fapid
        /// condition, unlike GetListOfLEO; exact zeros are dropped.
        /// </summary>
        private void X_LEOs()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_lagereinzelobjekte");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_lagereinzelobjekte\n"
                +" SELECT leo.VariantenID,leo.LagerplatzID,SUM(leo.fpMenge) AS Menge\n"
                +" FROM lagereinzelobjekte leo\n"
                +" GROUP BY leo.VariantenID,leo.LagerplatzID\n"
                +" HAVING Menge<>0");
        }

        /// <summary>
        /// Without GROUP BY, MySQL applies HAVING as a row filter here, keeping every variant with
        /// nonzero fpBestand, whether or not its base article has bBestandfuehrung set.
        /// </summary>
        private void X_Artikel()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_artikel");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_artikel\n"
                +" SELECT v.VariantenID,v.fpBestand\n"
                +" FROM basisartikel b\n"
                +" JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID\n"
                +" HAVING v.fpBestand<>0");
        }

        /// <summary>
        /// Collects every distinct variant–place pair found in x_lagerbewegungen2,
        /// x_lagereinzelobjekte and x_lagervarianten, plus each variant of a base article with
        /// bBestandfuehrung=1 paired with LagerplatzID 5. The three X_ tables must already exist in
        /// this session. The primary key holds one row per pair, and UNION together with DISTINCT
        /// removes the duplicates.
        /// </summary>
        private void X_VID_LPID()
        {
            user.Datenbankverbindung.nonquery("DROP " + tmpTable + "TABLE IF EXISTS x_vid_lpid");
            user.Datenbankverbindung.nonquery(
                "CREATE " + tmpTable + "TABLE x_vid_lpid (VariantenID INT NOT NULL,LagerPlatzID INT NOT NULL,PRIMARY KEY (VariantenID,LagerPlatzID))\n"
                +"SELECT DISTINCT VariantenID,LagerPlatzID FROM\n"
                +"(SELECT VariantenID,LagerPlatzID FROM x_lagerbewegungen2\n"
                +"UNION\n"
                +"SELECT VariantenID,LagerPlatzID FROM x_lagereinzelobjekte\n"
                +"UNION\n"
                +"SELECT VariantenID,LagerPlatzID FROM x_lagervarianten\n"
                +"UNION\n"
                +"SELECT v.VariantenID,5 AS LagerplatzID FROM basisartikel b\n"
                +"JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID WHERE b.bBestandfuehrung=1) a\n"
                +"ORDER BY 1,2");
        }

        #endregion
    }
}
