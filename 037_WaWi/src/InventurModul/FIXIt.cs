/*
 * Holds the database routines that an inventory run uses to lock, check and correct stock, plus
 * two admin resets that wipe stock or documents. LockRows(int) takes a named lock per client
 * database, opens a transaction and builds the temporary table tmp_var of the run's articles and
 * variants. LB_Korr_Liste reads tmp_var, and ReleaseLock frees the named lock and drops tmp_var,
 * so calls must go LockRows, then the corrections, then ReleaseLock on the same connection. The
 * count and booking helpers read and write lagerbewegung, lagervariante, lagereinzelobjekte and
 * basisartikel with SQL built from strings, and each reset runs in its own transaction that is
 * rolled back on any exception.
 */
using DatabaseLibrary;
using Stammdaten;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;

namespace InventurModul
{
    public static class FIXIt
    {
        #region Methoden

        /// <summary>
        /// VariantenIDs sammeln
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="InventurID"></param>
        /// <returns></returns>
        internal static Dictionary<int, int> GetVariantenIDs(DB_Connection dbConn, int InventurID)
        {
            // Keys are the run's VariantenIDs and every value is the InventurID passed in;
            // DISTINCT in the query keeps Add from meeting a duplicate key.
            Dictionary<int, int> dictVID = new Dictionary<int, int>();
            using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT DISTINCT VariantenID FROM inventurvariante WHERE InventurID=" + InventurID + " ORDER BY 1"))
            {
                while (rd.Read())
                {
                    dictVID.Add(rd.GetInt32(0), InventurID);
                }
            }
            return dictVID;
        }

        /// <summary>
        /// Pro Inventur locken:
        /// - Alle Lagervorgänge
        /// - Lagervarianten
        /// - Basisartikel
        /// Locking über MySQL-Lock nötig, da es keine Möglichkeit gibt,alle für diese Inventur relevanten Records lock-in-share-mode
        /// ungefailt nachträglich zu locken. (Wurde Lagervorgang für anderen Artikel gelocked, darf er nicht zu lange warten)
        /// ReleaseLock() später nicht vergessen!
        /// </summary>
        /// <param name="dbConn"></param>
        internal static bool LockRows(DB_Connection dbConn, int InventurID)
        {
            string res;
            // GET_LOCK waits at most 3 seconds and returns "1" only when the lock was taken; the
            // lock name carries the current client's database, so runs in different client
            // databases do not block each other.
            res = dbConn.gettext("SELECT GET_LOCK('Inventur_" + User.Current.Mandant.Datenbank + "',3)");
            // On failure no transaction has been opened and tmp_var is not built, so the caller
            // must not go on to the corrections.
            if (res != "1")
                return false;

            // The transaction is opened here but not committed in this method; the FOR UPDATE row
            // locks below last until the caller ends it.
            dbConn.BeginTransaction();

            // tmp_var lives on this connection until ReleaseLock drops it, and LB_Korr_Liste reads
            // it.
            dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var");
            dbConn.nonquery(@"CREATE TEMPORARY TABLE tmp_var
 SELECT DISTINCT b.BasisartikelID,v.VariantenID FROM inventurvariante i JOIN varianten v ON v.VariantenID=i.VariantenID JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID WHERE InventurID=" + InventurID);
            // The selected values are discarded; these statements run only so that FOR UPDATE
            // row-locks every matching article, variant, single object, stock row and movement of
            // the run.
            dbConn.getSingleColumn_Raw("SELECT DISTINCT b.BasisartikelID FROM basisartikel b JOIN tmp_var t ON t.BasisartikelID=b.BasisartikelID FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT v.VariantenID FROM varianten v JOIN tmp_var t ON t.VariantenID=v.VariantenID FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT o.VariantenID FROM lagereinzelobjekte o JOIN tmp_var t ON t.VariantenID=o.VariantenID FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagervariante l JOIN tmp_var t ON t.VariantenID=l.VariantenID FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagerbewegung l JOIN tmp_var t ON t.VariantenID=l.VariantenID FOR UPDATE");

            return true;
        }


        /// <summary>
        /// Pro Inventur locken:
        /// - Alle Lagervorgänge
        /// - Lagervarianten
        /// - Basisartikel
        /// Locking über MySQL-Lock nötig, da es keine Möglichkeit gibt,alle für diese Inventur relevanten Records lock-in-share-mode
        /// ungefailt nachträglich zu locken. (Wurde Lagervorgang für anderen Artikel gelocked, darf er nicht zu lange warten)
        /// ReleaseLock() später nicht vergessen!
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="InventurIDList">in Klammern</param>
        internal static void LockRows(DB_Connection dbConn, string InventurIDList)
        {
            // The string is spliced straight into IN, so it must already hold its parentheses,
            // e.g. "(3,7)"; the variant rows are locked without the named lock, transaction or
            // tmp_var of the other overload.
            dbConn.getSingleColumn_Raw("SELECT DISTINCT v.VariantenID FROM varianten v WHERE v.VariantenID IN " + InventurIDList + " FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT o.VariantenID FROM lagereinzelobjekte o WHERE o.VariantenID IN " + InventurIDList + " FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagervariante l WHERE l.VariantenID IN " + InventurIDList + " FOR UPDATE");
            dbConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagerbewegung l WHERE l.VariantenID IN " + InventurIDList + " FOR UPDATE");
        }

        /// <summary>
        /// Gibt die MySQL-Tabellensperre wieder frei
        /// </summary>
        /// <param name="dbConn"></param>
        internal static void ReleaseLock(DB_Connection dbConn)
        {
            // DO runs RELEASE_LOCK and ignores its result; the temporary table is dropped as well
            // so a later LockRows starts from scratch.
            dbConn.nonquery("DO RELEASE_LOCK('Inventur_" + User.Current.Mandant.Datenbank + "')");
            dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var");
        }

        /// <summary>
        /// Sicherstellen, dass die Bestände in lagervariante übereinstimmen plus in basisartikel
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="dictVID">VariantenIDs</param>
        internal static void UpdateBestand_LV_BA(DB_Connection dbConn, Dictionary<int, int> dictVID)
        {
            // Collects the keys into batches of 10 and repairs stock for each batch, so a single
            // IN list never grows large; with 25 keys the SQL runs after keys 10, 20 and 25. An
            // empty dictionary runs nothing.
            int c = 0;
            int all = dictVID.Count;
            StringBuilder sb = new StringBuilder();
            foreach (int key in dictVID.Keys)
            {
                sb.Append(key);
                sb.Append(',');
                c++;
                if (c % 10 == 0 || c == all)
                {
                    if (sb.Length > 0)
                    {
                        // Replaces the trailing comma with ')', so the batch reads "4,8,15)" and
                        // closes the "IN (" written in the queries.
                        sb[sb.Length - 1] = ')';
                        dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS leo_lv");
                        //LV-Bestand mit LEO-Bestand + 0 gunioned, damit auch LV ohne LEO aufgelistet werden
                        dbConn.nonquery(@"CREATE TEMPORARY TABLE leo_lv
 SELECT SUM(Menge) AS Menge,SUM(fpBestand) AS Bestand,VariantenID,LagerplatzID FROM (
 SELECT SUM(fpMenge) AS Menge,0 as fpBestand,VariantenID,LagerplatzID FROM lagereinzelobjekte WHERE fapid IS NULL AND VariantenID IN (" + sb.ToString() + @" GROUP BY VariantenID,LagerplatzID
 UNION ALL
 SELECT 0 AS Menge,fpBestand,VariantenID,LagerplatzID FROM lagervariante WHERE VariantenID IN (" + sb.ToString() + @") a
 GROUP BY VariantenID,LagerplatzID HAVING Menge<>Bestand");

                        //alle LVs updaten mit LEO_Bestand
                        dbConn.nonquery("UPDATE lagervariante v,leo_lv o SET v.fpBestand=o.Menge WHERE v.VariantenID=o.VariantenID AND v.LagerplatzID=o.LagerplatzID");

                        //alle LVs entfernen, wenn ihre Daten bereits in der aktualisierten LV-Tabelle stehen
                        dbConn.nonquery(@"DELETE FROM leo_lv USING lagervariante,leo_lv WHERE lagervariante.VariantenID=leo_lv.VariantenID AND lagervariante.LagerplatzID=leo_lv.LagerplatzID");
                        ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT VariantenID,LagerplatzID,Menge FROM leo_lv");
                        zdt.First();
                        while (!zdt.EOF)
                        {
                            //Neue Lagervarianten einfügen
                            dbConn.InsertValues_ID("lagervariante", new Parameter("VariantenID", zdt.GetInt32(0)), new Parameter("LagerplatzID", zdt.GetInt32(1)), new Parameter("fpBestand", zdt.GetDecimal(2)));
                            zdt.Next();
                        }

                        dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS leo_lv");
                        dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS lv");
                        // After the storage rows are fixed, each article's basisartikel.fpBestand
                        // is compared with the sum over its lagervariante rows for this batch's
                        // variants, and only differing articles are written.
                        dbConn.nonquery(@"CREATE TEMPORARY TABLE lv SELECT SUM(l.fpBestand) AS Menge,b.BasisartikelID,b.fpBestand FROM lagervariante l JOIN varianten v ON v.VariantenID=l.VariantenID JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID WHERE l.VariantenID IN (" + sb.ToString() + " GROUP BY b.BasisartikelID HAVING Menge<>fpBestand");
                        dbConn.nonquery("UPDATE basisartikel b,lv SET b.fpBestand=lv.Menge WHERE b.BasisartikelID=lv.BasisartikelID");
                        dbConn.nonquery("DROP TEMPORARY TABLE lv");
                        // Empties the builder so the next batch starts a fresh list.
                        sb.Length = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Listet die VARIANTEN auf, die seit Inventurbeginn gebucht wurden und nicht im Inventurlager liegen
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="InventurID"></param>
        /// <param name="InventurStart"></param>
        /// <returns></returns>
        internal static ZephirDataTable LB_Diff_Liste(DB_Connection dbConn, int InventurID, DateTime InventurStart)
        {
            // Gives, per variant of the run, the net movement since the start of the inventory
            // outside the goods-in and goods-out areas; the factor bBewegungtyp*2-1 adds a type 1
            // movement and subtracts a type 0 one, and only nonzero totals are listed, sorted by
            // article number.
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT b.VariantenID,b.aArtikelnummer,SUM(b.fpMenge*(b.bBewegungtyp*2-1)) AS Menge,b.LagerplatzID FROM lagerbewegung b JOIN lagerplatz p ON p.LagerplatzID=b.LagerplatzID WHERE b.dateBewegDatum >= " + DbTools.ValueToDBValue(InventurStart) + " AND p.LagerbereichID NOT IN (" + Lager.WareneingangsLagerBereichID + "," + Lager.WarenausgangsLagerBereichID + ") AND b.VariantenID IN (SELECT DISTINCT VariantenID FROM inventurvariante WHERE InventurID=" + InventurID + ") GROUP BY VariantenID HAVING Menge<>0 ORDER BY b.aArtikelnummer");
            return zdt;
        }

        /// <summary>
        /// Listet die Item auf, die danach im Inventurlager mit negativen Beständen liegen
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="InventurID"></param>
        /// <param name="ZDTdiffListe"></param>
        /// <returns></returns>
        internal static ZephirDataTable LB_Negativ_Liste(DB_Connection dbConn, int InventurID, ZephirDataTable ZDTdiffListe)
        {
            // Without variants from the difference list there is nothing to check, and null is
            // returned in place of a table.
            if (ZDTdiffListe == null || ZDTdiffListe.RowCount == 0)
                return null;
            StringBuilder sb = new StringBuilder();
            ZDTdiffListe.First();
            while (!ZDTdiffListe.EOF)
            {
                // Builds "12,17,23," from the listed VariantenIDs; the trailing comma is cut off
                // below before the list goes into IN.
                sb.Append(ZDTdiffListe.GetString("VariantenID")).Append(',');
                ZDTdiffListe.Next();
            }
            if (sb.Length > 0)
                sb.Length -= 1;

            // Gives the counted quantity per variant and storage place only for articles that do
            // not allow negative stock, again leaving out the goods-in and goods-out areas.
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT iv.VariantenID,iv.LagerplatzID,SUM(iv.fpIstMenge) AS IstMenge FROM inventurvariante iv JOIN lagerplatz p ON p.LagerplatzID=iv.LagerplatzID JOIN varianten v ON iv.VariantenID=v.VariantenID JOIN basisartikel b USING (BasisArtikelID) WHERE iv.InventurID=" + InventurID + " AND b.bNegativbestandZulassen=0 AND p.LagerbereichID NOT IN (" + Lager.WareneingangsLagerBereichID + "," + Lager.WarenausgangsLagerBereichID + ") AND iv.VariantenID IN (" + sb.ToString() + ") GROUP BY iv.VariantenID,iv.LagerPlatzID");
            return zdt;
        }


        /// <summary>
        /// Sicherstellen, dass die Bestände in lagervariante übereinstimmen mit der Summe aller Lagerbewegungen
        /// Ziel: Inventurlager soll auf 0 gebucht werden
        /// </summary>
        /// <param name="dbConn"></param>
        /// <param name="InventurID"></param>
        /// <param name="InventurNr"></param>
        internal static void LB_Korr_Liste(DB_Connection dbConn, int InventurID, string InventurNr)
        {
            // tmp_var is copied because MySQL cannot open one temporary table twice in a single
            // statement, and both halves of the UNION below need the run's variants.
            dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var2");
            dbConn.nonquery("CREATE TEMPORARY TABLE tmp_var2 SELECT VariantenID FROM tmp_var");

            // Per storage place and variant adds the negated net of all movements to the
            // lagervariante stock; a nonzero result is the difference to book, e.g. stock 10 and
            // movements netting 8 give 2.
            ZephirDataTable zdt = new ZephirDataTable(dbConn, @"SELECT a.LagerplatzID,SUM(a.Menge) AS Menge,v.VariantenID,v.aArtikelNummer FROM
(SELECT LagerplatzID,SUM(-fpMenge*(bBewegungtyp*2-1)) AS Menge,l.VariantenID FROM lagerbewegung l JOIN tmp_var t ON t.VariantenID=l.VariantenID WHERE fpMenge<>0 GROUP BY LagerplatzID,VariantenID HAVING Menge<>0
 UNION ALL
 SELECT LagerplatzID,fpBestand AS Menge,v.VariantenID FROM lagervariante v JOIN tmp_var2 t2 ON t2.VariantenID=v.VariantenID WHERE fpBestand<>0) a
 JOIN varianten v ON v.VariantenID=a.VariantenID GROUP BY LagerplatzID,VariantenID HAVING Menge<>0 ORDER BY LagerplatzID,VariantenID");
            if (zdt.RowCount > 0)
            {
                DateTime dt = DateTime.Now;
                string username = User.Current.VollName;
                zdt.First();
                while (!zdt.EOF)
                {
                    int lagerplatzID;
                    decimal Menge = zdt.GetDecimal(1);

                    // The sign of the difference goes into the last argument of
                    // LagerBewegungBuchen and the quantity is passed as a positive amount, so 2
                    // and -2 give the same amount with opposite flags.
                    bool buchen = Menge > 0;
                    Menge = Math.Abs(Menge);
                    //Rundungsmenge: 2 Menge über Inventurlager nähern sich immer mehr +0.0 und -0.0
                    if (Menge >= 0.0001M)
                    {
                        // Differences below 0.0001 are treated as rounding leftovers and not
                        // booked.
                        lagerplatzID = zdt.GetInt32(0);
                        // Each correction carries the inventory number in a movement object of the
                        // correction area, and the place's full name is looked up through
                        // LagerManager.
                        Lagerbewegung.LagerBewegungBuchen(dbConn, Menge, 0M, LagerManager.GetLagerPlatz(lagerplatzID).FullName, lagerplatzID, new Bewegungsobjekt("Lagerkorrektur", InventurNr, 0, 0, Bewegungsbereich.Lagerkorrektur), zdt.GetString(3), zdt.GetInt32(2), "", "", "", "", "", buchen);
                    }
                    zdt.Next();
                }
            }
            // Only tmp_var2 is dropped here; tmp_var stays until ReleaseLock.
            dbConn.nonquery("DROP TEMPORARY TABLE tmp_var2");
        }

        /// <summary>
        /// Selektiert LEO für LB-Korrektur
        /// </summary>
        /// <returns></returns>
        internal static decimal FindLEOinLagerbewegungen(DB_Connection dbConn, InventurVariante IV)
        {
            // Sums the signed movements of the variant since the start of the current inventory,
            // narrowed to the batch, serial or drawing number where the variant tracks them.
            string q = "SELECT SUM(fpMenge*(bBewegungtyp*2-1)) AS Menge FROM lagerbewegung WHERE VariantenID=" + IV.VariantenID + " AND dateBewegdatum>=" + DbTools.DateTimeToDBValueApostr(IV.aktInventur.start);
            if (IV.ChargennrVerw)
                q += " AND aChargenNummer=" + DbTools.ValueToDBValue(IV.Chargennummer);
            if (IV.SeriennrVerw)
                q += " AND aSerienNummer=" + DbTools.ValueToDBValue(IV.Seriennummer);
            if (IV.ZeichnungsnrVerw)
                q += " AND aZeichnungsNummer=" + DbTools.ValueToDBValue(IV.Zeichnungsnummer);
            object Menge = dbConn.getScalar(q);
            // A null scalar gives 0.
            if (Menge != null)
                return DbTools.ToDecimal(Menge);

            return 0;
        }

        /// <summary>
        /// Writes a correction entry to dbwartung with the remark, the OS login, the program user,
        /// the machine name and the connection ID, so resets can be traced afterwards.
        /// </summary>
        private static void LogUser(DB_Connection dbConn, string Bemerkung)
        {
            User u = User.Current;
            string username = "";
            string hostname = "";
            // If the environment lookup throws, the entry is still written with empty login or
            // machine name.
            try
            {
                username = System.Environment.UserName;
                hostname = System.Environment.MachineName;
            }
            catch
            {
            }
            dbConn.InsertValues("dbwartung",
                new Parameter("Zeitpunkt", dbConn.GetDateTime()),
                new Parameter("eTyp", WindowsControlLibrary.DBWartung.WartungsTyp.Korrektur),
                new Parameter("aVersion", u.Mandant.ZephirVersion),
                new Parameter("aBemerkung", Bemerkung + " / Benutzer: " + username + " / User: " + u.Username + " / Station: " + hostname + " / VerbID: " + u.VerbindungsID));
        }


        /// <summary>
        /// Setzt den Bestand aller Artikel auf 0 und löscht alle ArtikelObjekte
        /// </summary>
        /// <param name="dbConn"></param>
        public static bool ResetLagerbestände(DB_Connection dbConn)
        {
            // Only the two user names checked here may reset stock; any other user gets false and
            // nothing changes.
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
                return false;

            IDbTransaction tr = null;
            try
            {
                tr = dbConn.BeginTransaction();
                // Sets stored stock to zero in basisartikel and lagervariante before the movements
                // are balanced.
                dbConn.nonquery("UPDATE basisartikel SET fpBestand=0");
                dbConn.nonquery("UPDATE lagervariante SET fpBestand=0");

                dbConn.nonquery(@"DROP TEMPORARY TABLE IF EXISTS lb");
                // Per variant and storage place nets outgoing (type 0) and incoming (type 1)
                // amounts, rounded to 4 places; sums within 1E-20 of balance are skipped.
                dbConn.nonquery(@"CREATE TEMPORARY TABLE lb
 SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,ROUND(ABS(fpMengeAUS-fpMengeEIN),4) AS fpMenge,IF(fpMengeAUS>fpMengeEIN,1,0) AS bBewegungtyp FROM (
  SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,SUM(fpMenge*IF(bBewegungtyp=0,1,0)) AS fpMengeAUS,SUM(fpMenge*bBewegungtyp) AS fpMengeEIN
   FROM lagerbewegung
   GROUP BY VariantenID,LagerplatzID
   HAVING ABS(fpMengeAUS-fpMengeEIN)>1E-20) a");
                // Books one counter movement in the opposite direction, so the history nets to
                // zero: incoming 5 and outgoing 3 give a type 0 movement of 2.
                dbConn.nonquery(@"INSERT INTO lagerbewegung (VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMengeBefore,bBewegungTyp,aBelegTyp,aUserName,eBewegungsBereich,dateBewegDatum) SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMenge,bBewegungtyp,'Lager-Reset','Boss',1,NOW() FROM lb");
                // All single objects are first set to quantity 0 and flagged, and then every
                // flagged object with quantity 0 is removed; IGNORE lets the delete skip rows it
                // cannot remove instead of failing.
                dbConn.nonquery("UPDATE lagereinzelobjekte SET fpMenge=0,xNullMengeFlag=1");
                dbConn.nonquery("DELETE IGNORE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1");
                LogUser(dbConn, "Lager-Reset");
                // Committing only after LogUser puts the log entry in the same transaction as the
                // reset.
                tr.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tr != null)
                    tr.Rollback();
                Trace.WriteLine(ex, "ResetLagerbeständee");
                return false;
            }
        }


        /// <summary>
        /// Sämtliche Belege löschen
        /// </summary>
        /// <param name="dbConn"></param>
        public static bool ResetWaWiBelege(DB_Connection dbConn)
        {
            IDbTransaction tr = null;
            try
            {
                tr = dbConn.BeginTransaction();
                // Foreign key checks are switched off only for the MariaDB connector, so the
                // deletes below can run in this order; the finally block switches them back on
                // even after an error.
                if (dbConn.getDB_Type == DB_TYPE.Mariadb_Connector)
                    dbConn.nonquery("SET FOREIGN_KEY_CHECKS=0");
                // Removes delivery addresses of orders but never the client's own address.
                dbConn.nonquery("DELETE a FROM anschrift AS a, bestellunglieferanschriften AS b WHERE b.AnschriftID=a.AnschriftID AND a.AnschriftID<>" + User.Current.Mandant.AnschriftID);
                dbConn.nonquery("DELETE FROM bestellunglieferanschriften");
                dbConn.nonquery("DELETE FROM bestellungartikelobjekt");
                dbConn.nonquery("DELETE FROM bestellungartikelpositionen");
                dbConn.nonquery("DELETE FROM bestellungtextpositionen");
                dbConn.nonquery("DELETE FROM einkaufbeleg");
                dbConn.nonquery("DELETE FROM einkaufartikelpositionen");
                dbConn.nonquery("DELETE FROM einkaufartikelobjekt");
                dbConn.nonquery("DELETE FROM einkauftextpositionen");
                // Planning rows tied to a production order or a material position are kept.
                dbConn.nonquery("DELETE FROM lagerplanung WHERE (FertigungsAuftragID IS NULL) AND (MatPosID IS NULL)");
                dbConn.nonquery("UPDATE basisartikel SET fpBestellt=0,fpVerfuegt=0");
                dbConn.nonquery("UPDATE lagervariante SET fpBestellt=0,fpVerfuegt=0");

                dbConn.nonquery(@"DROP TEMPORARY TABLE IF EXISTS tmp_lb");
                // Unlike the stock reset, the direction is kept (outgoing wins gives type 0), so
                // after all movements are deleted one movement per variant and place keeps the
                // same net: incoming 5 and outgoing 3 become one type 1 movement of 2.
                dbConn.nonquery(@"CREATE TEMPORARY TABLE tmp_lb
 SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,ROUND(ABS(fpMengeAUS-fpMengeEIN),4) AS fpMenge,IF(fpMengeAUS>fpMengeEIN,0,1) AS bBewegungtyp
 FROM (
  SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,SUM(fpMenge*IF(bBewegungtyp=0,1,0)) AS fpMengeAUS,SUM(fpMenge*bBewegungtyp) AS fpMengeEIN
   FROM lagerbewegung 
   GROUP BY VariantenID,LagerplatzID 
   HAVING ABS(fpMengeAUS-fpMengeEIN) > 1E-20) a");
                dbConn.nonquery("DELETE FROM lagerbewegung");
                // SELECT * yields the six tmp_lb columns in the order of the first six target
                // columns, followed by 0 for fpMengeBefore, the document type and the current
                // time.
                dbConn.nonquery(@"INSERT INTO lagerbewegung (VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,bBewegungtyp,fpMengeBefore,aBelegTyp,dateBewegDatum)
				SELECT *,0,'Beleg-Reset',NOW() FROM tmp_lb");
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_lb");

                LogUser(dbConn, "Beleg-Reset");
                tr.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tr != null)
                    tr.Rollback();
                Trace.WriteLine(ex, "ResetWaWiBelege");
                return false;
            }
            finally
            {
                // Runs after commit or rollback, so checks are back on before the connection is
                // used again.
                if (dbConn.getDB_Type == DB_TYPE.Mariadb_Connector)
                    dbConn.nonquery("SET FOREIGN_KEY_CHECKS=1");
            }
        }
        #endregion
    }

}
