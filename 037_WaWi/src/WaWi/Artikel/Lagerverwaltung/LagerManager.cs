/*
 * Caches and looks up the warehouse structure: locations (Lager), areas (LagerBereich) and places
 * (LagerPlatz), plus one default place per LagerTyp. All state lives in static dictionaries shared
 * by every caller. Most lookups check a dictionary first, otherwise ask the database only for the
 * owning LagerOrtID, construct a Lager for it and read the dictionary again, so a lookup only
 * succeeds if constructing that Lager registered its areas and places through AddLagerBereich and
 * AddLagerPlatz. Get_LagerDefaultPlatz can insert missing default records for two types. A
 * maintenance routine splits serial-numbered single objects holding more than one unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DBWartung = WindowsControlLibrary.DBWartung;

namespace WaWi.Artikel.Lagerverwaltung
{
    public sealed class LagerManager
    {
        private LagerManager() { }

        /// <summary>
        /// Areas by ID; AddLagerBereich writes here and the GetLagerBereich overloads read it after
        /// construction of a Lager.
        /// </summary>
        private static Dictionary<int, LagerBereich> dictLagerbereiche = new Dictionary<int, LagerBereich>(100);
        /// <summary>
        /// Maps "Lager text + Separator + area name" to an area ID; only GetLagerBereich(Lager,
        /// string) fills it, including an ID of 0 when the name was not found.
        /// </summary>
        private static Dictionary<string, int> dictLagerBereichName = new Dictionary<string, int>(100);

        /// <summary>
        /// Locations keyed by their exact aBez string, filled only by GetLager(string).
        /// </summary>
        private static Dictionary<string, Lager> dictLagerName = new Dictionary<string, Lager>(10);

        private static Dictionary<int, LagerPlatz> dictLagerplätze = new Dictionary<int, LagerPlatz>(1000);
        /// <summary>
        /// Receives a place's FullName from AddLagerPlatz and the "Lager + Separator + area +
        /// Separator + name" key from GetLagerPlatz(LagerBereich, string); the first ID stored
        /// under a key is kept.
        /// </summary>
        private static Dictionary<string, int> dictLagerPlatzName = new Dictionary<string, int>(1000);

        /// <summary>
        /// One resolved default place per LagerTyp; once an entry is added it is returned without
        /// rechecking the database for as long as the static state lives.
        /// </summary>
        private static Dictionary<LagerTyp, LagerPlatz> defaultLagerplatz = new Dictionary<LagerTyp, LagerPlatz>();

        #region Kundenbeistelllager

        public static LagerPlatz GetKBSLagerDefaultPlatz()
        {
            LagerPlatz KBSLagerPlatz = null;
            // An entry is added only after Get_LagerDefaultPlatz returns, so when it throws
            // nothing is cached and the next call tries the database again. The other default
            // getters below follow the same pattern.
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Kundenbeistelllager, out KBSLagerPlatz))
            {
                KBSLagerPlatz = Get_LagerDefaultPlatz(LagerTyp.Kundenbeistelllager);

                defaultLagerplatz.Add(LagerTyp.Kundenbeistelllager, KBSLagerPlatz);
            }
            return KBSLagerPlatz;
        }

        #endregion Kundenbeistelllager

        #region Lieferantenbeistelllager

        public static LagerPlatz GetLBSLagerDefaultPlatz()
        {
            LagerPlatz LBSLagerPlatz = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Lieferantenbeistelllager, out LBSLagerPlatz))
            {
                LBSLagerPlatz = Get_LagerDefaultPlatz(LagerTyp.Lieferantenbeistelllager);

                defaultLagerplatz.Add(LagerTyp.Lieferantenbeistelllager, LBSLagerPlatz);
            }
            return LBSLagerPlatz;
        }

        #endregion Lieferantenbeistelllager

        #region LBK

        public static LagerPlatz GetLieferantenKonsignationsLagerDefaultPlatz()
        {
            LagerPlatz LKSLagerPlatz = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Lieferantenkonsignationslager, out LKSLagerPlatz))
            {
                LKSLagerPlatz = Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);

                defaultLagerplatz.Add(LagerTyp.Lieferantenkonsignationslager, LKSLagerPlatz);
            }
            return LKSLagerPlatz;
        }

        #endregion LBK

        #region Regulärer Bestand

        /// <summary>
        /// The place configured in LagerEinrichtung takes priority; only when it is null is the
        /// database default used, and the configured value itself is not stored in
        /// defaultLagerplatz.
        /// </summary>
        public static LagerPlatz GetStandardLagerDefaultPlatz()
        {
            LagerPlatz lagerplatz = LagerEinrichtung.GetEinrichtung().Standardlager;
            if (lagerplatz == null)
                lagerplatz = GetStandardLagerDefaultPlatz_DB();
            return lagerplatz;
        }

        /// <summary>
        /// Resolves the Normal default by joining place, area and location, requiring location type
        /// 1, area type 0, and the default flag on both area and place.
        /// </summary>
        public static LagerPlatz GetStandardLagerDefaultPlatz_DB()
        {
            LagerPlatz LPDefault = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Normal, out LPDefault))
            {
                object o = User.Current.Datenbankverbindung.getScalar(
                    "SELECT p.LagerplatzID FROM lagerplatz p JOIN lagerbereich b ON p.LagerbereichID=b.LagerbereichID JOIN lagerort o ON p.LagerortID=o.LagerortID " +
                    "WHERE o.eTyp=1 AND b.eTyp=0 AND b.bDefault=1 AND p.bDefault=1 LIMIT 1");
                // When the query returns no row the code falls back to place ID 5; GetLagerPlatz
                // throws ZephirRecordNotFoundException if that place does not exist either.
                LPDefault = GetLagerPlatz(o == null ? 5 : Convert.ToInt32(o));

                defaultLagerplatz.Add(LagerTyp.Normal, LPDefault);
            }
            return LPDefault;
        }

        #endregion Regulärer Bestand

        #region Chaotisches Lager

        /// <summary>
        /// The chaotic storage default is stored under LagerTyp.ManuelleLagerwahl, one of the two
        /// types Get_LagerDefaultPlatz creates when missing.
        /// </summary>
        public static LagerPlatz GetChaotischesLagerDefaultPlatz()
        {
            LagerPlatz LPChaos = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.ManuelleLagerwahl, out LPChaos))
            {
                LPChaos = Get_LagerDefaultPlatz(LagerTyp.ManuelleLagerwahl);

                defaultLagerplatz.Add(LagerTyp.ManuelleLagerwahl, LPChaos);
            }
            return LPChaos;
        }

        #endregion Chaotisches Lager

        #region Inventurlager

        public static LagerPlatz GetInventurLagerDefaultPlatz()
        {
            LagerPlatz LPInventur = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Inventurlager, out LPInventur))
            {
                LPInventur = Get_LagerDefaultPlatz(LagerTyp.Inventurlager);
                defaultLagerplatz.Add(LagerTyp.Inventurlager, LPInventur);
            }
            return LPInventur;
        }

        #endregion Inventurlager

        #region Reparaturlager

        public static LagerPlatz GetReparaturLagerDefaultPlatz()
        {
            LagerPlatz LPReparatur = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Reparaturlager, out LPReparatur))
            {
                LPReparatur = Get_LagerDefaultPlatz(LagerTyp.Reparaturlager);

                defaultLagerplatz.Add(LagerTyp.Reparaturlager, LPReparatur);
            }
            return LPReparatur;
        }

        #endregion Reparaturlager

        #region Wareneingangslager

        // Default Lagerplätze
        public static LagerPlatz GetWareneingangsLagerDefaultPlatz()
        {
            LagerPlatz LPDefaultWEP = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Wareneingangslager, out LPDefaultWEP))
            {
                LPDefaultWEP = Get_LagerDefaultPlatz(LagerTyp.Wareneingangslager);

                defaultLagerplatz.Add(LagerTyp.Wareneingangslager, LPDefaultWEP);
            }
            return LPDefaultWEP;
        }

        #endregion Wareneingangslager

        #region Warenausgangslager

        public static LagerPlatz GetWarenausgangsLagerDefaultPlatz()
        {
            LagerPlatz LPDefaultWAP = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Warenausgangslager, out LPDefaultWAP))
            {
                LPDefaultWAP = Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);

                defaultLagerplatz.Add(LagerTyp.Warenausgangslager, LPDefaultWAP);
            }
            return LPDefaultWAP;
        }

        #endregion Warenausgangslager

        /// <summary>
        /// Takes the first place flagged bDefault in any area whose eTyp equals the type's ID.
        /// ManuelleLagerwahl and Kundenkonsignationslager get fixed records inserted when nothing
        /// is found; every other type ends in ZephirRecordNotFoundException.
        /// </summary>
        public static LagerPlatz Get_LagerDefaultPlatz(LagerTyp LagerTyp)
        {
            DB_Connection con = User.Current.Datenbankverbindung;
            string sql = "SELECT " + con.Functions.SQL_Cache.ExpressionString + " p.LagerortID,p.LagerplatzID FROM lagerplatz p JOIN lagerbereich b USING (LagerbereichID) " +
                "WHERE p.bDefault=1 AND b.eTyp=" + LagerTyp.ID.ToString() + " LIMIT 1";
            IDataReaderEx reader = con.getResultReaderEx(sql);
            // A using block accepts null, so a reader that is not IDisposable is simply not
            // disposed.
            using (reader as IDisposable)
            if (reader.Read())
            {
                LagerPlatz LPDWP = null;
                if (dictLagerplätze.TryGetValue(reader.GetInt32("LagerplatzID"), out LPDWP))
                    return LPDWP;

                // The Lager instance is discarded; it is constructed only so that the place is
                // registered in dictLagerplätze before the second lookup.
                new Lager(reader.GetInt32("LagerortID"));
                if (dictLagerplätze.TryGetValue(reader.GetInt32("LagerplatzID"), out LPDWP))
                    return LPDWP;
            }

            // Also reached when a row was found but the place still was not in the cache after
            // constructing its Lager.
            if (LagerTyp == LagerTyp.ManuelleLagerwahl || LagerTyp == LagerTyp.Kundenkonsignationslager)
            {
                Savepoint sp = null;
                IDbTransaction it = null;

                // Switched on only while the records are created and reset in the finally block.
                con.EnableExceptionsPermanent = true;
                // Inside an existing transaction the inserts get a savepoint, otherwise their own
                // transaction, so a rollback undoes only these inserts.
                if (con.InTransaction)
                {
                    sp = con.SetSavepoint();
                }
                else
                {
                    it = con.BeginTransaction();
                }

                try
                {
                    string NummerBereich = "";
                    string NummerPlatz = "";

                    // "+0" makes MySQL compare the text numbers numerically: for aNummer values
                    // '2' and '10' the text maximum would be '2', here the result is 10+1 = 11.
                    // When the result is null or empty the hard-coded numbers below are used
                    // instead.
                    NummerBereich = con.gettext("SELECT MAX(aNummer+0)+1 FROM Lagerbereich WHERE lagerortid = 1");
                    NummerPlatz = con.gettext("SELECT MAX(Nummer+0)+1 FROM Lagerplatz WHERE lagerortid = 1");

                    if (LagerTyp == LagerTyp.Kundenkonsignationslager)
                    {
                        // Creates area and place with fixed ID 200 in location 1, area eTyp 5,
                        // with only the place flagged as default.
                        con.nonquery("INSERT INTO lagerbereich (aBez,LagerBereichID,LagerOrtID, aNummer, bdefault,etyp) VALUES('Kundenkonsignationslager', 200, 1, '" + (!string.IsNullOrEmpty(NummerBereich) ? NummerBereich : "6") + "', 0, 5)");
                        con.nonquery("INSERT INTO lagerplatz (LagerplatzID,LagerbereichID,lagerortid,Nummer, bdefault)VALUES(200,200,1," + (!string.IsNullOrEmpty(NummerPlatz) ? NummerPlatz : "6") + ",1)");
                        // The recursive lookup runs inside the same open transaction and must now
                        // find the inserted rows; the commit or savepoint release in finally runs
                        // after it returns.
                        return Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                    }
                    else if (LagerTyp == LagerTyp.ManuelleLagerwahl)
                    {
                        // Creates area and place with fixed ID 99 in location 1, area eTyp 9,
                        // again with only the place flagged as default.
                        con.nonquery("INSERT INTO lagerbereich (LagerBereichID,aBez,LagerortID,aNummer,bDefault,eTyp) VALUES(99, 'Manuelle Lagerwahl', 1, '" + (!string.IsNullOrEmpty(NummerBereich) ? NummerBereich : "10") + "', 0, 9)");
                        con.nonquery("INSERT INTO lagerplatz (LagerplatzID,LagerbereichID,LagerortID,Nummer,bDefault) VALUES(99, 99, 1, " + (!string.IsNullOrEmpty(NummerPlatz) ? NummerPlatz : "9") + ", 1)");
                        return Get_LagerDefaultPlatz(LagerTyp.ManuelleLagerwahl);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);

                    // Undoes exactly the level that was opened, then clears the reference so the
                    // finally block neither commits nor releases it.
                    if (sp != null)
                    {
                        con.RollbackToSavepoint(sp);
                        sp = null;
                    }
                    else if (it != null)
                    {
                        it.Rollback();
                        it = null;
                    }

                    throw ex;
                }
                finally
                {
                    // Commits or releases only when nothing was rolled back, because the catch
                    // block nulled the reference in that case.
                    con.EnableExceptionsPermanent = false;
                    if (sp != null)
                        con.ReleaseSavepoint(sp);
                    else if (it != null)
                        it.Commit();
                }
            }

            // Reached only for types other than the two creatable ones, because those return or
            // throw inside the try block.
            throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerplatz konnte nicht gefunden werden!"));
        }

        public static void AddLagerBereich(LagerBereich LagerBereich)
        {
            // An existing entry with the same ID is replaced.
            dictLagerbereiche[LagerBereich.ID] = LagerBereich;
        }

        public static void AddLagerPlatz(LagerPlatz LagerPlatz)
        {
            // The ID entry is always replaced, while the name entry keeps whichever ID was stored
            // first for that FullName.
            dictLagerplätze[LagerPlatz.ID] = LagerPlatz;
            string name = LagerPlatz.FullName;
            if (!dictLagerPlatzName.ContainsKey(name))
                dictLagerPlatzName.Add(name, LagerPlatz.ID);
        }

        /// <summary>
        /// Widens the scope through the default flags: a non-default place returns only itself, the
        /// default place of a non-default area returns all places of that area, and the default
        /// place of a default area returns all places of the location.
        /// </summary>
        public static List<LagerPlatz> GetAlleUntergeordneteLagerplätze(LagerPlatz Lagerplatz)
        {
            List<LagerPlatz> ret = new List<LagerPlatz>();
            string sql = "SELECT LagerplatzID FROM Lagerplatz lp ";
            if (!Lagerplatz.IsDefault)
                sql += "WHERE LagerplatzID=" + Lagerplatz.ID.ToString();
            else if (!Lagerplatz.LagerBereich.IsDefault)
                sql += "WHERE LagerbereichID=" + Lagerplatz.LagerBereich.ID.ToString();
            else
                sql += "WHERE LagerortID=" + Lagerplatz.Lager.ID.ToString();
            sql += " ORDER BY LagerortID, LagerbereichID";
            IList lst = User.Current.Datenbankverbindung.getSingleColumn_Raw(sql);
            // A null result from the query is passed on as null, not as an empty list; null and
            // DBNull entries are skipped, and each ID may cost a database lookup.
            if (lst == null) return null;
            foreach (object o in lst)
                if (o != null && !(o is DBNull))
                    ret.Add(GetLagerPlatz(Convert.ToInt32(o)));
            return ret;
        }

        /// <summary>
        /// An unknown name makes getScalar return null, Convert.ToInt32(null) yields 0, and a Lager
        /// built from ID 0 is cached under that name.
        /// </summary>
        public static Lager GetLager(string Name)
        {
            Lager lager = null;
            if (!dictLagerName.TryGetValue(Name, out lager))
            {
                lager = new Lager(Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(
                    "SELECT LagerOrtID FROM lagerort WHERE aBez=" + DbTools.ValueToDBValue(Name))));
                dictLagerName.Add(Name, lager);
            }
            return lager;
        }

        public static LagerBereich GetLagerBereich(int LagerBereichID)
        {
            DB_Connection datenbankVerbindung = User.Current.Datenbankverbindung;
            // The database is queried even on a cache hit, so an area deleted from the table
            // throws although it is still cached.
            object lagerId = datenbankVerbindung.getScalar("SELECT " + datenbankVerbindung.Functions.SQL_Cache.ExpressionString
                + " LagerOrtID FROM lagerbereich WHERE LagerBereichID=" + LagerBereichID.ToString());
            if (lagerId == null)
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerbereich konnte nicht gefunden werden!"));
            LagerBereich LagerBereich = null;
            dictLagerbereiche.TryGetValue(LagerBereichID, out LagerBereich);
            // May still return null when constructing the Lager did not register this area.
            if (LagerBereich == null)
            {
                new Lager(Convert.ToInt32(lagerId));
                dictLagerbereiche.TryGetValue(LagerBereichID, out LagerBereich);
            }
            return LagerBereich;
        }

        public static LagerBereich GetLagerBereich(LagerTyp Typ)
        {
            DB_Connection Conn = User.Current.Datenbankverbindung;
            IList row = Conn.getSingleRow("SELECT " + Conn.Functions.SQL_Cache.ExpressionString
                + " LagerortID,LagerbereichID FROM lagerbereich WHERE eTyp=" + Typ.ID.ToString());

            // The query must deliver exactly the two columns, location and area ID; otherwise the
            // area counts as not found.
            if (row == null || row.Count != 2)
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerbereich konnte nicht gefunden werden!"));

            int LagerortID = Convert.ToInt32(row[0]);
            int LagerbereichID = Convert.ToInt32(row[1]);
            LagerBereich LagerBereich = null;
            dictLagerbereiche.TryGetValue(LagerbereichID, out LagerBereich);
            if (LagerBereich == null)
            {
                new Lager(LagerortID);
                dictLagerbereiche.TryGetValue(LagerbereichID, out LagerBereich);
            }

            return LagerBereich;
        }

        public static LagerBereich GetLagerBereich(Lager Lager, string Name)
        {
            // The key is built from the Lager's ToString result, so it only matches entries
            // created with the same text form.
            string key = Lager?.ToString() + Lager.Separator + Name;
            int id;
            if (!dictLagerBereichName.TryGetValue(key, out id))
            {
                // A missing name converts to 0, which is cached under the key; later calls skip
                // the query and GetLagerBereich(0) throws unless an area 0 exists.
                id = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(
                    "SELECT LagerbereichID FROM lagerbereich WHERE aBez=" + DbTools.ValueToDBValue(Name) + " AND LagerOrtID=" + Lager.ID.ToString()));
                dictLagerBereichName.Add(key, id);
            }
            return GetLagerBereich(id);
        }

        [Obsolete("Use GetLagerBereich(int ID) instead", false)]
        public static LagerBereich GetLagerBereich(User User, int ID)
        { return GetLagerBereich(ID); }

        /// <summary>
        /// Returns null instead of throwing when the place does not exist or the area lookup fails;
        /// a cached place answers through its own LagerBereich.
        /// </summary>
        public static LagerBereich GetLagerBereichByLagerplatzID(int LagerPlatzID)
        {
            DB_Connection Conn = User.Current.Datenbankverbindung;
            object o = Conn.getScalar("SELECT " + Conn.Functions.SQL_Cache.ExpressionString
                + " LagerbereichID FROM lagerplatz WHERE LagerplatzID=" + LagerPlatzID.ToString());
            if (o == null)
                return null;
            LagerPlatz LagerPlatz = null;
            dictLagerplätze.TryGetValue(LagerPlatzID, out LagerPlatz);
            if (LagerPlatz != null)
                return LagerPlatz.LagerBereich;

            try
            {
                return GetLagerBereich(Convert.ToInt32(o));
            }
            catch
            {
                return null;
            }
        }

        #region GetLagerPlatz

        /// <summary>
        /// Lists non-default places of one area: first those bound to the variant, then, unless
        /// NurArtikelSpezifisch, a NULL row as separator followed by places without a variant.
        /// </summary>
        public static List<LagerPlatz> GetLagerPlätze(int LagerBereichID, int VariantenID, bool NurArtikelSpezifisch, bool AutoTrennzeile)
        {
            string sql = string.Format("SELECT LagerplatzID FROM lagerplatz lp WHERE lp.bDefault=0 AND lp.VariantenID={0} AND lp.LagerbereichID={1}", VariantenID, LagerBereichID);

            if (!NurArtikelSpezifisch)
                sql += "\rUNION ALL SELECT NULL" +
                    "\rUNION ALL SELECT LagerplatzID FROM lagerplatz lp WHERE lp.bDefault=0 AND lp.VariantenID IS NULL AND lp.LagerbereichID=" + LagerBereichID.ToString();
            IList lst = User.Current.Datenbankverbindung.getSingleColumn_Raw(sql);
            if (lst == null) return null;
            List<LagerPlatz> ret = new List<LagerPlatz>();
            foreach (object o in lst)
            {
                if (o is DBNull || o == null)
                {
                    // With AutoTrennzeile a separator is kept only after a real entry and trailing
                    // separators are trimmed: rows [NULL, A, B] give [A, B] and rows [V1, NULL]
                    // give [V1]; without it the first case stays [null, A, B].
                    if (!AutoTrennzeile || ret.Count > 0)
                        ret.Add(null);
                }
                else
                    ret.Add(GetLagerPlatz(Convert.ToInt32(o)));
            }
            if (AutoTrennzeile)
            {
                while (ret.Count > 0 && ret[ret.Count - 1] == null)
                    ret.RemoveAt(ret.Count - 1);
            }
            return ret;
        }

        public static LagerPlatz GetLagerPlatz(int LagerplatzID)
        {
            // ID 0 means no place and returns null without a query.
            if (LagerplatzID == 0) return null;

            LagerPlatz lagerPlatz = null;
            dictLagerplätze.TryGetValue(LagerplatzID, out lagerPlatz);
            if (lagerPlatz == null)
            {
                DB_Connection Conn = User.Current.Datenbankverbindung;
                object lagerId = Conn.getScalar("SELECT " + Conn.Functions.SQL_Cache.ExpressionString
                    + " LagerOrtID FROM lagerplatz WHERE LagerPlatzID=" + LagerplatzID.ToString());
                // Only a place missing from the table throws; when constructing its Lager does not
                // register it, null is returned.
                if (lagerId == null)
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerplatz konnte nicht gefunden werden!"));
                new Lager(Convert.ToInt32(lagerId));
                dictLagerplätze.TryGetValue(LagerplatzID, out lagerPlatz);
            }
            return lagerPlatz;
        }

        public static LagerPlatz GetLagerPlatz(LagerBereich Lagerbereich, string Name)
        {
            int id;
            // Places found through AddLagerPlatz only hit here when their FullName has this same
            // format.
            var key = Lagerbereich.Lager.Bezeichnung + Lager.Separator + Lagerbereich.Bezeichnung + Lager.Separator + Name;
            if (!dictLagerPlatzName.TryGetValue(key, out id))
            {
                // An unknown name yields ID 0, which is cached, and GetLagerPlatz(0) then returns
                // null.
                id = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT LagerplatzID FROM lagerplatz WHERE aBez=" +
                    DbTools.ValueToDBValue(Name) + " AND LagerbereichID=" + Lagerbereich.ID.ToString()));
                dictLagerPlatzName.Add(key, id);
            }
            return GetLagerPlatz(id);
        }

        public static LagerPlatz GetLagerPlatzEx(int LagerplatzID)
        {
            // Same result as GetLagerPlatz, which already returns null for 0.
            return LagerplatzID == 0 ? null : GetLagerPlatz(LagerplatzID);
        }

        #endregion GetLagerPlatz

        #region Fehlerkorrektur: gesplittete Einzelobjekte

        /// <summary>
        /// Splits each serial-numbered single object with |fpMenge| &gt; 1 into unit rows and
        /// returns how many new rows were created. Returns -1 inside an open transaction, because
        /// every row is committed in its own transaction.
        /// </summary>
        public static int KorrigiereLEOs_mit_SN()
        {
            DB_Connection Conn = User.Current.Datenbankverbindung;
            if (Conn.TransactionLevel > 0) return -1;
            ZephirDataTable TabLEOs = new ZephirDataTable(Conn,
                @"SELECT * FROM lagereinzelobjekte WHERE ABS(fpMenge)>1 AND TRIM(aSeriennummer)<>''");
            int cnt = 0;
            decimal dMenge;
            TabLEOs.First();
            while (!TabLEOs.EOF)
            {
                IDbTransaction it = null;
                try
                {
                    it = Conn.BeginTransaction();
                    int LEOID = TabLEOs.GetInt32("LagerObjektID");
                    dMenge = TabLEOs.GetDecimal("fpMenge");
                    int iSigned = Math.Sign(dMenge);
                    dMenge = Math.Abs(dMenge);
                    // Whole quantities keep one unit on the original: -4 gives sign -1 and iSplit
                    // 3, so three copies of -1 are added and the original becomes -4 - (3 * -1) =
                    // -1. A fraction stays on the original: 3.5 gives three copies of 1, leaving
                    // 0.5.
                    int iSplit = Convert.ToInt32(Math.Truncate(dMenge));
                    if (Convert.ToDecimal(iSplit) == dMenge)
                        iSplit--;
                    int iOK = 0;
                    // Splitten...
                    LagerEinzelobjekt LEO = new LagerEinzelobjekt(LEOID);
                    for (int i = 0; i < iSplit; i++)
                    {
                        // Each copy starts from the original object and then receives a single
                        // unit carrying the original's sign.
                        LagerEinzelobjekt neueLEO = new LagerEinzelobjekt(LEO);
                        neueLEO.Menge = iSigned;
                        neueLEO.Save();
                        iOK++;
                    }
                    LEO.Menge -= iSplit * iSigned;
                    LEO.Save();

                    it.Commit();
                    cnt += iOK;
                }
                catch
                {
                    // A failing row is rolled back and counted as zero splits; the loop continues
                    // with the next row.
                    if (it != null)
                        it.Rollback();
                }

                // Advancing outside the try keeps one failing row from stopping the loop.
                TabLEOs.Next();
            }
            // Logs only when something was split, with singular wording for exactly one new
            // object.
            if (cnt > 0)
            {
                if (cnt == 1)
                    DBWartung.Log(DBWartung.WartungsTyp.MaskendefinitionsfehlerBehebung,
                        "Splittung von 1 LEO mit S/N und ABS(Menge)>1", true);
                else
                    DBWartung.Log(DBWartung.WartungsTyp.MaskendefinitionsfehlerBehebung,
                        "Splittung von " + cnt.ToString() + " LEOs mit S/N und ABS(Menge)>1", true);
            }
            return cnt;
        }

        /// <summary>
        /// Uses the same filter as KorrigiereLEOs_mit_SN and reports whether at least one row would
        /// be split.
        /// </summary>
        public static bool Prüfe_Korrektur_LEOs_mit_SN() =>
            Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(
                @"SELECT COUNT(*) FROM lagereinzelobjekte WHERE ABS(fpMenge)>1 AND TRIM(aSeriennummer)<>''")) > 0;

        #endregion Fehlerkorrektur: gesplittete Einzelobjekte

        private bool RemoveLagerBereich(LagerBereich LagerBereich)
        {
            // Returns false for null, otherwise whether an entry with that ID was removed.
            return LagerBereich == null ? false : dictLagerbereiche.Remove(LagerBereich.ID);
        }

        private bool RemoveLagerPlatz(LagerPlatz LagerPlatz)
        {
            return LagerPlatz == null ? false : dictLagerplätze.Remove(LagerPlatz.ID);
        }
    }
}
