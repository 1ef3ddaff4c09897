/*
 * Checks stock consistency by reading each variant's quantity from several sources and comparing
 * them: summed stock movements (in minus out), the variant's booked stock, per-place variant stock
 * and single stock objects. The loaders query the database through the current user's connection
 * and fill lists keyed by VariantenID. The GetRightMenge, GetRightString and CheckIfIncludes
 * helpers then look values up in those lists by linear scan. The longer loaders report to the
 * shared progress dialog ipd and pump the UI with Application.DoEvents, so ipd must be assigned
 * before they run while PROGRESS_DLG_HAS_OWN_THREAD is true. Queries that join storage areas take
 * an optional area-type filter from Format_ZuIgnorierendeLager.
 */
using System.Collections;
using WaWi.Artikel.Lagerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary;
using System.Text;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace LagerModul.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// Inserted between CREATE and TABLE in sqlX, so MySQL creates the work tables as temporary
        /// tables that exist only for, and are visible only to, the session that created them.
        /// </summary>
        private static string tmpTable = "TEMPORARY ";

        /// <summary>
        /// When true, the loaders update ipd, check ipd.Aborted and stop early on abort. When
        /// false, ipd is never touched and only Application.DoEvents runs, so ipd may stay null.
        /// </summary>
        public bool PROGRESS_DLG_HAS_OWN_THREAD = true;

        //Ignoriert Lager im allgemeinen
        private static string zuIgnorierendeLager = null;
        /// <summary>
        /// The getter returns null whatever the backing field holds, so Format_ZuIgnorierendeLager
        /// takes its empty branch and the queries run without an area-type filter.
        /// </summary>
        public static string ZuIgnorierendeLager
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// formatiert den String String.Format(FormatString, ZuIgnorierendeLager) wenn ZuIgnorierendeLager nicht Leer ist. Gibt sonst "" zurück
        /// </summary>
        /// <param name="FormatString"></param>
        public static string Format_ZuIgnorierendeLager(string FormatString)
        {
            // FormatString carries a {0} slot placed right after NOT IN. A list text such as (3,4)
            // would turn " AND lb.etyp NOT IN{0}" into " AND lb.etyp NOT IN(3,4)". With no list
            // the empty result leaves the SQL unchanged.
            if (!string.IsNullOrEmpty(ZuIgnorierendeLager))
            {
                return string.Format(FormatString, zuIgnorierendeLager);
            }
            else
                return "";
        }

        // BestellungsSollListe, VerfügtListe, Retoure aus EK, Retoure aus VK, Reservierung, Inproduktion, Lagerplanung
        private bool tmpVerfügt = false;
        private bool tmpBestellt = false;
        private bool tmpBVwoBeleg = false;
        private bool tmpRetoureEK = false;
        private bool tmpRetoureVK = false;
        private bool tmpReserviert = false;
        private bool tmpInProduktion = false;
        private bool tmpLagerplanung = false;

        // 10 Bestellung, 20 Wareneingang, 50 Lieferantengutschrift
        private static string bestelltPosTypen = "" + 10 + ","
                                                   + 20 + ","
                                                   + 50;
        // 10 Warenausgang, 20 Retoure, 50 Reserviert
        private static string verfügtPosTypen = "" + 10 + ","
                                                   + 20 + ","
                                                   + 50;

        public string SelektionsName = "";

        /// <summary>
        /// Holds one entry per variant with movement sums; this is the element type
        /// GetLagerbewegungen returns and GetRightMengeToCompare searches with ArraySuche.Lbw.
        /// </summary>
        public System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt> LBW = new System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt>(); //LagerbewegungDieReingehen

        /// <summary>
        /// Same element type as GetListOfLEO returns, read through MengeLEO.
        /// </summary>
        public System.Collections.Generic.List<BezeichnungObjekt> LEO = new System.Collections.Generic.List<BezeichnungObjekt>();
        /// <summary>
        /// Same element type as GetListOfLagervarianten returns, read through MengeLV.
        /// </summary>
        public System.Collections.Generic.List<BezeichnungObjekt> LV = new System.Collections.Generic.List<BezeichnungObjekt>();

        private Benutzerverwaltung.User user;
        private DB_Connection dbConn;

        /// <summary>
        /// Progress dialog shared by all loaders; callers set it, since the constructor leaves it
        /// null.
        /// </summary>
        public ProgressDialog4 ipd;

        public bool IsInventur;

        private string sqlNurAbgeschlosseneBelege = "";
        /// <summary>
        /// Names of the check's work tables; the entries ending in _wo_beleg follow the
        /// tmp_{0}_wo_beleg pattern that sqlX creates.
        /// </summary>
        private string[] tmpTables = new string[] 
        { "tmp_retoure", "tmp_retoure2", "tmp_bestellt", "tmp_bestellt2", "tmp_verfuegt", "tmp_verfuegt2", "tmp_reserviert", 
          "tmp_reserviert2", "tmp_lagerplanung", "tmp_diff_lagerplanung",  "tmp_bestellt_wo_beleg", "tmp_verfuegt_wo_beleg", 
          "tmp_retoureek_wo_beleg", "tmp_retourevk_wo_beleg", "tmp_reserviert_wo_beleg", "tmp_inproduktion", "tmp_lagervariante",
          "tmp_zuo_lp", "tmp_zuo_lv"
        };

        /// <summary>
        /// Binds the instance to the logged-in user at construction time, so every instance query
        /// below runs on that user's database connection.
        /// </summary>
        public Lagerkonsistenz()
        {
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Display labels for result categories, each a short code followed by its German meaning
        /// in brackets.
        /// </summary>
        public static string LK_X = "X (Inkonsistenzen)";
        public static string LK_LP = "LP (Lagerplanung)";
        public static string LK_LP2 = "LP2 (Lagerplanung)";
        public static string LK_LB = "LB (Lagerbewegung)";
        public static string LK_LV = "LV (Lagervariante)";
        public static string LK_LEO = "LEO (Lagereinzelobjekt)";
        public static string LK_ART = "ART (Artikel)";

        /// <summary>
        /// Format slots: {0} names the result table tmp_{0}_wo_beleg, {1} the source work table,
        /// {2} the variant column fp{2}, and {3}/{4} build the summed source column fp{3}_Soll{4}.
        /// The LEFT JOIN plus IFNULL counts variants without source rows as Soll 0. The result
        /// keeps only variants whose stored fp{2} differs from that sum.
        /// </summary>
        private static string sqlX = "CREATE " + tmpTable + "TABLE tmp_{0}_wo_beleg ENGINE=MYISAM\r\n" +
            "(SELECT v.VariantenID,IFNULL(fp{2}_Soll,0) AS fp{2}_Soll,v.fp{2}\r\n" +
            " FROM varianten v\r\n" +
            " JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID\r\n" +
            " LEFT JOIN\r\n" +
            " (SELECT SUM(fp{3}_Soll{4}) AS fp{2}_Soll,VariantenID\r\n" +
            "  FROM tmp_{1}\r\n" +
            "  GROUP BY VariantenID) x ON x.VariantenID=v.VariantenID\r\n" +
            " WHERE v.fp{2}<>IFNULL(x.fp{2}_Soll,0)\r\n" +
            " GROUP BY v.VariantenID)";

        #region Public

        
        

        /// <summary>
        /// Gibt die Differenz zwischen zu Ist _gebuchten_ und Sollseitig zugeordneten Mengen von Lagervarianten
        /// </summary>
        public static string LagerVarUndLeoVergleichen()
        {
            //Lagereinzelobjekt mit Mengen heranziehen und lagervariante aus der Datenbank holen und Summe(Bestand) vergleichen:
            string sqlLEOVergleich = "SELECT leo.VariantenID AS leoVariante,v.AArtikelNummer,v.abez,SUM(leo.fpMenge) "+
                                            "AS LEOMenge,lv.fpBestand " +
                                            "FROM lagereinzelobjekte leo, (SELECT VariantenID, SUM(fpBestand) AS fpBestand FROM lagervariante GROUP BY VariantenID) lv " +
                                            "JOIN varianten v ON lv.VariantenID = v.VariantenID " +
                                            "WHERE leo.variantenID = lv.variantenID " +
                                            "AND leo.fapid IS NULL " +
                                            "GROUP BY leo.VariantenID " +
                                            "HAVING LEOMenge != lv.fpBestand";
            // Only returns the SQL; the caller runs it. The comma join with WHERE acts as an inner
            // join, so a variant with place stock but no LEO rows having fapid NULL never appears.
            // A variant with LEO rows but no lagervariante row does not appear either.
            return sqlLEOVergleich;
        }

        public static string Bestandsanalyse(DB_Connection dbc, int VID)
        {
            string sqlTypInnerJoin = " AND lb.etyp NOT IN";
            // Builds four result rows for one variant. The lbw row is inbound (bBewegungTyp 1)
            // minus outbound (0), art is the variant's booked stock, lva the place stock and leo
            // the single objects with fapid NULL. VID is an int, so concatenating it cannot break
            // the quoting.
            string sqlAnalyse = "SELECT 'lbw' AS k,(a.s - b.s) AS m FROM\r\n" +
                                " (SELECT IFNULL(SUM(b.fpMenge),0) AS s FROM lagerbewegung b " +
                                " JOIN lagerplatz lp ON lp.LagerplatzID = b.LagerplatzID AND b.VariantenID=" + VID +
                                " JOIN lagerbereich lb ON lb.LagerbereichID = lp.LagerbereichID" +
                                Format_ZuIgnorierendeLager(sqlTypInnerJoin) + " WHERE b.bBewegungTyp=1) a,\r\n" +
                                " (SELECT IFNULL(SUM(b.fpMenge),0) AS s FROM lagerbewegung b " +
                                " JOIN lagerplatz lp ON lp.LagerplatzID = b.LagerplatzID AND b.VariantenID=" + VID +
                                " JOIN lagerbereich lb ON lb.LagerbereichID = lp.LagerbereichID" +
                                Format_ZuIgnorierendeLager(sqlTypInnerJoin) + " WHERE b.bBewegungTyp=0) b\r\n" +
                                " UNION ALL SELECT 'art' AS k,IFNULL(SUM(v.fpBestand),0) AS m" +
                                " FROM basisartikel b JOIN varianten v on v.BasisartikelID=b.BasisartikelID WHERE v.VariantenID=" + VID +
                                "\r\n UNION ALL SELECT 'lva' AS k,IFNULL(SUM(lv.fpbestand),0) AS m" +
                                " FROM lagervariante lv " +
                                " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID " +
                                " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
                                Format_ZuIgnorierendeLager(sqlTypInnerJoin) + " WHERE lv.VariantenID=" + VID +
                                "\r\n UNION ALL SELECT 'leo' AS k,IFNULL(SUM(leo.fpMenge),0) AS m " +
                                "FROM lagereinzelobjekte leo " +
                                " JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.fapid IS NULL " +
                                " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
                                Format_ZuIgnorierendeLager(sqlTypInnerJoin) + " WHERE leo.VariantenID=" + VID;

            // The first row read (lbw) becomes the reference d. The flag b is ANDed with equality
            // against every later row, e.g. lbw 5, art 5, lva 5, leo 4 gives b false.
            int i = 0;
            decimal d = 0;
            bool b = true;
            string anaStr = "";
            using (DataReaderEx dr = dbc.getResultReaderEx(sqlAnalyse)) 
            {
                while (dr.Read())
                {
                    if (i == 0) d = dr.GetDecimal(1);
                    else b &= d == (dr.GetDecimal(1));
                    // Appends key-value pairs separated by '/' to the text that the method
                    // returns.
                    anaStr += dr.GetString(0) + "-" + dr.GetString(1) + "/";
                    i++;
                }
            }
            // The consistency flag b goes only to the trace output; callers receive just the text.
            System.Diagnostics.Trace.WriteLine(b + " ==> " + anaStr, "---ANALYSE---");
            return anaStr;
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<BezeichnungObjekt> GetListOfLEO()
        {
            System.Collections.Generic.List<BezeichnungObjekt> BoList;
            // Gives one row per variant that has single objects with fapid NULL. The inner join to
            // varianten drops objects whose variant row is missing.
            using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT leo.VariantenID as leoVariante,v.AArtikelNummer,v.abez,SUM(leo.fpMenge) " +
                                                    "AS LEOMenge FROM lagereinzelobjekte leo " +
                                                    "JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID AND leo.fapid IS NULL " +
                                                    "JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + Format_ZuIgnorierendeLager(" AND lb.etyp NOT IN{0}") +
                                                    " JOIN Varianten v ON leo.VariantenID=v.VariantenID " +
                                                    "GROUP BY leo.VariantenID"))
            {
                // dr.Rows only presizes the list; its length still comes from the rows actually
                // read.
                BoList = new System.Collections.Generic.List<BezeichnungObjekt>(dr.Rows);
                while (dr.Read())
                {
                    BezeichnungObjekt bz = new BezeichnungObjekt();
                    bz.ArtikelBezeichnung = dr.GetString("abez");
                    bz.ArtikelNummer = dr.GetString("AArtikelNummer");
                    bz.MengeLEO = dr.GetDecimal("LEOMenge");
                    bz.VariantenID = dr.GetInt32("leoVariante");
                    BoList.Add(bz);
                }
            }
            return BoList;
        }

        /// <summary>
        /// unschädlich
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<BezeichnungObjekt> GetListOfLagervarianten()
        {
            System.Collections.Generic.List<BezeichnungObjekt> BoListLV;
            // Same shape as GetListOfLEO but summing place stock fpBestand. The area filter is
            // added as a WHERE clause here, because it follows the last JOIN.
            using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT lv.VariantenID AS lvVariante,v.aArtikelNummer,v.aBez," +
                                                    "SUM(lv.fpBestand) AS lvMenge FROM lagervariante lv " +
                                                    "JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID " +
                                                    "JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID " +
                                                    "JOIN varianten v ON lv.VariantenID=v.VariantenID" + Format_ZuIgnorierendeLager(" WHERE lb.eTyp NOT IN{0}") +
                                                    " GROUP BY lv.VariantenID"))
            {
                // The reader's row count is used as the initial capacity.
                BoListLV = new System.Collections.Generic.List<BezeichnungObjekt>(dr.Rows);
                while (dr.Read())
                {
                    BezeichnungObjekt bz = new BezeichnungObjekt();
                    bz.ArtikelBezeichnung = dr.GetString("aBez");
                    bz.ArtikelNummer = dr.GetString("aArtikelNummer");
                    bz.VariantenID = dr.GetInt32("lvVariante");
                    bz.MengeLV = dr.GetDecimal("lvMenge");
                    BoListLV.Add(bz);
                }
            }
            return BoListLV;
        }

        /// <summary>
        /// Hole alle VariantenIDs
        /// </summary>
        private int[] GetAllVariantenIDs()
        {
            // Takes only variants above ID 1 whose base article has stock keeping
            // (bBestandfuehrung=1).
            using (DataReaderEx drAllVariant = dbConn.getResultReaderEx("SELECT v.VariantenID FROM varianten v JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID " +
                                                                "WHERE v.VariantenID>1 AND b.bBestandfuehrung=1"))
            {
            if (drAllVariant != null)
            {
                // If the dialog is already aborted, the method returns null before reading any
                // IDs.
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        ipd.IncrementGesamt(1);
                        ipd.SetEinzelMinimum(0);
                        ipd.SetEinzelMaximum(drAllVariant.Rows);
                        ipd.SetEinzelCaption("Lade Artikelvariante");
                        Application.DoEvents();
                    }
                    else return null;
                }
                else
                    Application.DoEvents();
            }
            int i = 0;
            // The array is sized from the row count up front. On an abort inside the loop the
            // filled part is returned and the remaining slots stay 0.
            int[] varl = new int[drAllVariant.Rows];
            while (drAllVariant.Read())
            {
                varl[i] = drAllVariant.GetInt32("VariantenID");
                i++;
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        // Progress moves in steps of 10, so up to 9 trailing rows are not shown.
                        // With 25 rows the bar stops at 20 of 25.
                        if (i % 10 == 0)
                        {
                            ipd.IncrementEinzel(10);//Aufwand/Nutzen
                        }
                    }
                    else return varl;
                }
                Application.DoEvents();
            }
            return varl;
            }
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        private System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt> GetLagerbewegungen(int[] ids)
        {
            // Capacity is one per requested variant, trimmed at the end.
            System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt> liaoList = new System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt>(ids.Length);
            // Returns null if aborted before the first query, and a partial list if aborted during
            // the loop.
            if (PROGRESS_DLG_HAS_OWN_THREAD)
            {
                if (!ipd.Aborted)
                {
                    ipd.SetEinzelMinimum(0);
                    ipd.SetEinzelMaximum(ids.Length);
                    ipd.ResetEinzelProgress();
                    ipd.SetEinzelCaption("Analysiere Lagerbewegungen für Artikelvariante");
                    ipd.IncrementGesamt(1);
                    Application.DoEvents();
                }
                else
                    return null;
            }
            else
                Application.DoEvents();
            int i = 0;
            foreach (int id in ids)
            {
                // One query per variant, grouped by movement type, so each variant yields at most
                // one inbound and one outbound sum.
                using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT b.bBewegungTyp,SUM(b.fpMenge) AS Menge FROM lagerbewegung b " +
                                                        "JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID " +
                                                        " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + Format_ZuIgnorierendeLager("AND lb.etyp NOT IN{0}") +
                                                        " WHERE b.VariantenID=" + id + " GROUP BY b.bBewegungTyp"))
                {
                    LagerInkonsistenzAnzeigeObjekt liaoTemp = null;
                    while (dr.Read())
                    {
                        // The object is created only when a row exists, so variants without any
                        // movements are left out of the list. Callers looking them up get 0.
                        if (liaoTemp == null)
                        {
                            liaoTemp = new LagerInkonsistenzAnzeigeObjekt();
                        }
                        int bbewggtyp = dr.GetInt32("bBewegungTyp");
                        if (bbewggtyp == 1)//Einlagerung: z.B. bei zubuchung der Ausgangsmenge aus einem Wareneingang an Platz A 
                        {
                            //einlagerung
                            liaoTemp.Einlagerungen = dr.GetDecimal("Menge");
                        }
                        else if (bbewggtyp == 0)//Auslagerungen: z.B. bei Buchung von Minus-Mengen
                        {
                            //auslagerung
                            liaoTemp.Auslagerungen = dr.GetDecimal("Menge");
                        }
                    }
                    if (liaoTemp != null)
                    {
                        // The net movement quantity. For example, 12 in and 5 out gives MengeLBW
                        // 7. A missing direction keeps its default value.
                        liaoTemp.MengeLBW = liaoTemp.Einlagerungen - liaoTemp.Auslagerungen;
                        liaoTemp.VariantenID = id;
                        liaoList.Add(liaoTemp);
                    }
                    if (PROGRESS_DLG_HAS_OWN_THREAD)
                    {
                        if (!ipd.Aborted)
                        {
                            // Progress again advances only every 10th variant, by 10.
                            if (++i % 10 == 0)
                            {
                                ipd.IncrementEinzel(10);
                            }
                        }
                        else return liaoList;
                    }
                    Application.DoEvents();
                }
            }
            // Reached only after a full run; an abort returns before trimming.
            liaoList.TrimExcess();
            return liaoList;
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        /// <param name="varianten">alle Varianten die analysiert werden sollen</param>
        /// <returns></returns>
        public System.Collections.Generic.List<ArtikelImLager> GetArtikelZuVarianten(int[] varianten)
        {
            System.Collections.Generic.List<ArtikelImLager> list = new System.Collections.Generic.List<ArtikelImLager>();

            // Unlike the other loaders, an abort here does not return null up front. The loop's
            // abort check returns the list after its first pass.
            if (PROGRESS_DLG_HAS_OWN_THREAD)
            {
                if (!ipd.Aborted)
                {
                    ipd.SetEinzelMinimum(0);
                    ipd.SetEinzelMaximum(varianten.Length);
                    ipd.ResetEinzelProgress();
                    ipd.SetEinzelCaption("Lade Artikel zu Artikelvariante");
                    ipd.IncrementGesamt(1);
                    Application.DoEvents();
                }
            }
            else
                Application.DoEvents();
            int i = 0;
            foreach (int varid in varianten)
            {
                ArtikelImLager ail = new ArtikelImLager();
                ail.GetArtikel(varid);
                // Deduplicates by the VariantenID that GetArtikel left on the object and drops ID
                // 1. The check scans the list each time, so cost grows quadratically with the
                // number of variants.
                if (!CheckIfIncludesVariantenID(list, ail.VariantenID) && ail.VariantenID != 1)
                {
                    //Zur Liste hinzufügen
                    list.Add(ail);
                }
                if (PROGRESS_DLG_HAS_OWN_THREAD)
                {
                    if (!ipd.Aborted)
                    {
                        if (++i % 10 == 0)
                        {
                            ipd.IncrementEinzel(10);
                        }
                    }
                    else return list;
                }
                Application.DoEvents();
            }
            return list;
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        public ArtikelImLager GetArtikelZuVariante(int v)
        {
            ArtikelImLager ail = new ArtikelImLager();
            ail.GetArtikel(v);
            return ail;
        }

        /// <summary>
        /// Ziel des Vergleichs ist die Überprüfung der Konsistenz der Werte des Artikels.
        /// </summary>
        /// <param name="search">entweder vom Typ Leo oder Lv</param>
        /// <param name="variante">die ID der Artikelvariante</param>
        /// <param name="suche">welche Liste soll durchsucht werden und welche Menge soll wiedergegeben werden</param>
        public decimal GetRightMengeToCompare(System.Collections.IList search, int variante, ArraySuche suche)
        {
            // Returns the first entry whose VariantenID matches. A missing variant, or a suche
            // value other than Lbw, Leo or Lv, ends at 0.
            if (suche == ArraySuche.Lbw)
                foreach (LagerInkonsistenzAnzeigeObjekt liaoTemp in search)
                {
                    if (liaoTemp.VariantenID == variante)
                        return liaoTemp.MengeLBW;
                }
            else
                foreach (BezeichnungObjekt bzTemp in search)
                {
                    if (bzTemp.VariantenID == variante)
                    {
                        if (suche == ArraySuche.Leo)
                            return bzTemp.MengeLEO;
                        else if (suche == ArraySuche.Lv)
                            return bzTemp.MengeLV;
                    }
                }
            return 0;
        }

        /// <summary>
        /// gibt die Summe der LV-Bestände
        /// </summary>
        public decimal GetLagerMengeSummeAusLV(int varid)
        {
            // SUM over no rows is NULL. Wrapping it in an outer select lets IFNULL turn that into
            // 0, so a variant without place stock reads 0.
            using (DataReaderEx drLvSum = dbConn.getResultReaderEx("select IFNULL(bestand,0) as fpBestand from (\r\n" +
                "select sum(lv.fpbestand) as bestand from lagervariante lv\r\n" +
                "join lagerplatz pl on pl.LagerplatzID=lv.LagerplatzID\r\n" +
                "join lagerbereich bereich on bereich.LagerbereichID=pl.LagerbereichID" + Format_ZuIgnorierendeLager("AND bereich.etyp NOT IN{0}") +
                " where lv.variantenid=" + varid + ") as tab"))
            {
                // The outer select always yields one row; the 0 fallback covers a reader that
                // returns none.
                return drLvSum.Read() ? drLvSum.GetDecimal("fpBestand") : 0;
            }
        }

        /// <summary>
        /// Ziel des Vergleichs ist die Überprüfung der Konsistenz von Lagerbewegung mit Lagerplatz und somit Lagerstandort sowie Lagerbereich.
        /// </summary>
        /// <param name="ail">welche Artikel sind in der aktuellen Datenbank zu finden</param>
        /// <param name="soil">welche Auswertung möchte ich ermitteln, lfd. Lagerbestand anhand von Lagerbewegungen, Lagervariante, Lagereinzelobjekt</param>
        /// <param name="al">die Liste aus der Datenbank, die ich durchsuchen möchte und wo ich eine Summe ermittelen will, je nach SuchOrtImLager</param>
        public decimal GetRightMengeToCompare(ArtikelImLager ail, SuchOrtImLager soil, System.Collections.IList al)
        {
            // Sums over all variant IDs of the article. For example, IDs {5,7} with list entries
            // 5→10 and 7→-2 give 8. Unmatched IDs add nothing, and an unknown soil returns 0.
            decimal i = 0;
            if (soil == SuchOrtImLager.Lagerbewegungen)
                foreach (int id in ail.VariantenIDs)
                {
                    foreach (LagerInkonsistenzAnzeigeObjekt liaoTemp in al)
                    {
                        if (liaoTemp.VariantenID == id)
                        {
                            i += liaoTemp.MengeLBW;
                            // Movement lists hold one entry per variant, so the search stops at
                            // the first match. The LEO and LV branches add every match instead.
                            break;
                        }
                    }
                }
            else if (soil == SuchOrtImLager.Lagereinzelobjekt)
                foreach (int id in ail.VariantenIDs)
                {
                    foreach (BezeichnungObjekt bzTemp in al)
                    {
                        if (bzTemp.VariantenID == id)
                        {
                            i += bzTemp.MengeLEO;
                        }
                    }
                }
            else if (soil == SuchOrtImLager.Lagervariante)
                foreach (int id in ail.VariantenIDs)
                {
                    foreach (BezeichnungObjekt bzTemp in al)
                    {
                        if (bzTemp.VariantenID == id)
                        {
                            i += bzTemp.MengeLV;
                        }
                    }
                }
            return i;
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        public static decimal GetRightLeoMenge(LEOList al)
        {
            // Sum of the object quantities; an empty list gives 0.
            decimal i = 0;

            foreach (LagerEinzelobjekt l in al)
            {
                i += l.Menge;
            }
            return i;
        }

        /// <summary>
        /// Unschädlich
        /// </summary>
        public static decimal GetRightLvMenge(System.Collections.Generic.List<LagerVariantenAnzeigeObjekt> al)
        {
            // Sum of the displayed place quantities; an empty list gives 0.
            decimal i = 0;
            foreach (LagerVariantenAnzeigeObjekt l in al)
            {
                i += l.Menge;
            }
            return i;
        }

        /// <summary>
        /// Gibt entweder ArtikelBezeichnung oder Artikelnummer zurück
        /// </summary>
        /// <param name="search">an welcher Stelle wird nach dem Wert gesucht</param>
        /// <param name="variante">die variantenid des gesuchten Artikels</param>
        /// <param name="sc">welches Feld soll zurückgegeben werden, Artikelnummer oder Bezeichnung</param>
        public string GetRightString(System.Collections.Generic.List<BezeichnungObjekt> search, int variante, StringCaption sc)
        {
            // The first matching variant decides. An unmatched variant, or an sc other than the
            // two names, yields "".
            foreach (BezeichnungObjekt b in search)
            {
                if (b.VariantenID == variante)
                {
                    if (sc == StringCaption.ArtikelBezeichnung)
                        return b.ArtikelBezeichnung;
                    else if (sc == StringCaption.Artikelnummer)
                        return b.ArtikelNummer;
                }
            }
            return "";
        }

        /// <summary>
        /// Hole die Anzahl der Einlagerungen/Auslagerungen aus LagerInkonsistenzAnzeigeObjekt
        /// </summary>
        /// <param name="al">richtige Liste</param>
        /// <param name="liao">Objekt im Anzeigemodus</param>
        /// <param name="lb">bestimmt ob E oder A gesucht werden soll</param>
        public decimal GetAE(System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt> al, LagerInkonsistenzAnzeigeObjekt liao, Lagerbewegungen lb)
        {
            // Matches by VariantenID only, so liao may be a different object from the list entry.
            // Returns 0 if the variant is absent or lb is neither E nor A.
            foreach (LagerInkonsistenzAnzeigeObjekt liaoTemp in al)
            {
                if (liaoTemp.VariantenID == liao.VariantenID)
                {
                    if (lb == Lagerbewegungen.E)
                        return liaoTemp.Einlagerungen;
                    else if (lb == Lagerbewegungen.A)
                        return liaoTemp.Auslagerungen;
                }
            }
            return 0;
        }

        /// <summary>
        /// Hole den gebuchten Bestand anhand der Basisartikel-ID (Artikel) oder Artikelvariantenid.
        /// </summary>
        public decimal GetBestandLautArtikel(int ID, ArtikelSuche a)
        {
            // ID is read as a BasisartikelID or a VariantenID depending on a. An article gives the
            // summed stock of its variants (kept by the bookings), a variant its own.
            string sqlFDBest;
            if (a == ArtikelSuche.Artikel)
                sqlFDBest = "SELECT SUM(fpBestand) AS fpBestand FROM Varianten WHERE BasisartikelID=" + ID;
            else
                sqlFDBest = "SELECT fpBestand FROM Varianten WHERE VariantenID=" + ID;
            using (DataReaderEx drFDBest = dbConn.getResultReaderEx(sqlFDBest))
            {
                // Returns 0 when no row comes back, e.g. for an unknown VariantenID.
                if (drFDBest.Read())
                {
                    return drFDBest.GetDecimal("fpBestand");
                }
            }
            return 0;
        }

        /// <summary>
        /// prüfe ob eine Artikelvariante schon (LEO/LV) im Ergebnis enthalten ist, sonst fange den Artikel ab (läuft im eigenen Analysethread nebenbei)
        /// </summary>
        /// <param name="Leo">enthaltene VariantenIDs im LEO</param>
        /// <param name="LV">enthaltene VariantenIDs im LV</param>
        /// <param name="Variante">aktuelle VariantenID um zu prüfen, ob sie in LEO oder LV vorhanden ist</param>
        /// <returns></returns>
        public bool CheckIfIncludes(System.Collections.Generic.List<BezeichnungObjekt> Leo, System.Collections.Generic.List<BezeichnungObjekt> LV, int Variante)
        {
            // Searches the LEO list first, then LV; a match in either returns true.
            foreach (BezeichnungObjekt b1 in Leo)
            {
                if (b1.VariantenID == Variante) return true;
            }
            foreach (BezeichnungObjekt b2 in LV)
            {
                if (b2.VariantenID == Variante) return true;
            }
            return false;
        }

        /// <summary>
        /// prüfe ob eine variantenid(=Variante) in einer Liste von variantenids enthalten ist
        /// </summary>
        /// <param name="al"></param>
        /// <param name="Variante"></param>
        /// <returns></returns>
        public bool CheckIfIncludes(System.Collections.Generic.List<int> al, int Variante)
        {
            // Linear scan; duplicates in the list do not matter.
            foreach (int i in al)
            {
                if (i == Variante) return true;
            }
            return false;
        }

        /// <summary>
        /// prüfe ob eine Artikelvariante schon im Ergebnis enthalten ist, sonst fange den Artikel ab (läuft im eigenen Analysethread nebenbei), Lv/Leo sind hier gleichgestellt
        /// </summary>
        /// <param name="al">enthaltene VariantenIDs im LEO</param>
        /// <param name="variantenID"></param>
        /// <returns></returns>
        public bool CheckIfIncludesVariantenID(System.Collections.Generic.List<ArtikelImLager> al, int variantenID)
        {
            // Compares against each object's VariantenID as set by GetArtikel.
            foreach (ArtikelImLager ail in al)
            {
                if (ail.VariantenID == variantenID) return true;
            }
            return false;
        }

        /// <summary>
        /// prüfe ob Artikelvariante (LBW) schon im Ergebnis enthalten ist, sonst fange die Lagerbewegungen ab (läuft im eigenen Analysethread nebenbei) --> Buchungen+ZV
        /// </summary>
        /// <param name="al"></param>
        /// <param name="liao">aktuelles Analyseobjekt</param>
        /// <returns></returns>
        public bool CheckIfIncludes(System.Collections.Generic.List<LagerInkonsistenzAnzeigeObjekt> al, LagerInkonsistenzAnzeigeObjekt liao)
        {
            // Equality is by VariantenID, not by object identity.
            foreach (LagerInkonsistenzAnzeigeObjekt liaoTemp in al)
            {
                if (liaoTemp.VariantenID == liao.VariantenID) return true;
            }
            return false;
        }

        /// <summary>
        /// prüfe ob letzten Lagerinkonsistenzcheck in der Enum-Liste enthalten ist
        /// </summary>
        /// <param name="al"></param>
        /// <param name="lra"></param>
        /// <returns></returns>
        public bool CheckIfIncludes(System.Collections.Generic.List<Lagerreparaturart> al, Lagerreparaturart lra)
        {
            // Plain membership test on enum values.
            foreach (Lagerreparaturart l in al)
            {
                if (l == lra) return true;
            }
            return false;
        }

        /// <summary>
        /// Artikelnummer und -bezeichnung holen, unschädlich
        /// </summary>
        /// <param name="liao"></param>
        /// <returns></returns>
        public LagerInkonsistenzAnzeigeObjekt GetStrings(LagerInkonsistenzAnzeigeObjekt liao)
        {
            // Fills the number and name into the passed object itself and returns the same
            // instance. If the variant is not found, both fields keep their previous values, and
            // NULL columns come back through the null-safe getters.
            using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT aArtikelnummer, aBez FROM Varianten WHERE VariantenID=" + liao.VariantenID))
            if (dr.Read())
            {
                liao.ArtikelNummer = dr.GetNullsafeString("aArtikelnummer");
                liao.ArtikelBezeichnung = dr.GetNullsafeString("aBez");
            }
            return liao;
        }
        #endregion

        internal static WindowsControlLibrary.Mandanten.warteWin wawi;

        private ZephirDataTable zdtLVDiff;
    }
}
