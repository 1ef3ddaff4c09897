/*
 * Keeps process-wide caches of storage places, storage areas and per-type default places, and
 * resolves IDs against them using the current user's database connection. On a cache miss, a
 * lookup queries the database for the owning storage location ID, constructs a Lager for that
 * location, discards it and checks the cache again, so results depend on that construction having
 * filled the dictionaries. Default-place getters keep their first result per LagerTyp for the rest
 * of the process. Two maintenance methods count, then split, serial-numbered single objects whose
 * quantity exceeds one in magnitude.
 */
namespace LagerModul
{
    using DatabaseLibrary;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary.Base;
    using System;
    using System.Collections.Generic;
    using WindowsControlLibrary.Globalization;

    public sealed class LagerManager
    {
        /// <summary>
        /// The private constructor prevents instances; every public member is static and works on
        /// the shared dictionaries.
        /// </summary>
        private LagerManager()
        {
        }

        public static void AddLagerBereich(LagerBereich lagerBereich)
        {
            // The indexer assignment replaces an existing entry with the same ID instead of
            // throwing, so the last object registered for an ID wins.
            dictLagerbereiche[lagerBereich.ID] = lagerBereich;
        }

        public static void AddLagerPlatz(LagerPlatz lagerPlatz)
        {
            // As with areas, registering a place with an ID already present overwrites the cached
            // place.
            dictLagerplätze[lagerPlatz.ID] = lagerPlatz;
        }

        private bool RemoveLagerBereich(LagerBereich lagerBereich)
        {
            return ((lagerBereich != null) && dictLagerbereiche.Remove(lagerBereich.ID));
        }

        private bool RemoveLagerPlatz(LagerPlatz lagerPlatz)
        {
            return ((lagerPlatz != null) && dictLagerplätze.Remove(lagerPlatz.ID));
        }

        [Obsolete("Use GetLagerBereich(int ID) instead")]
        public static LagerBereich GetLagerBereich(Benutzerverwaltung.User user, int ID)
        {
            // The user argument is ignored; the lookup always runs against the current user's
            // connection.
            return GetLagerBereich(ID);
        }

        public static LagerBereich GetLagerBereich(int LagerBereichID)
        {
            DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // The existence query runs before the cache is consulted, so an ID missing from the
            // table throws even when an object is cached. The scalar it returns is the area's
            // storage location ID, which is used to load the location.
            object obj2 = verbindung.getScalar("SELECT " + verbindung.Functions.SQL_Cache.ExpressionString + " LagerOrtID FROM lagerbereich WHERE LagerBereichID=" + LagerBereichID, new Parameter[0]);
            if (obj2 == null)
            {
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerbereich konnte nicht gefunden werden!"));
            }
            LagerBereich item = null;
            dictLagerbereiche.TryGetValue(LagerBereichID, out item);
            if (item == null)
            {
                // Only the cache fill matters here; if the area is still absent afterwards, the
                // method returns null rather than throwing.
                new Lager(Convert.ToInt32(obj2));
                dictLagerbereiche.TryGetValue(LagerBereichID, out item);
            }
            return item;
        }

        public static LagerBereich GetLagerBereichByLagerplatzID(int LagerPlatzID)
        {
            DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;

            object obj2 = verbindung.getScalar("SELECT " + verbindung.Functions.SQL_Cache.ExpressionString + " LagerbereichID FROM lagerplatz WHERE LagerplatzID=" + LagerPlatzID, new Parameter[0]);
            if (obj2 == null)
            {
                // Unlike GetLagerBereich, an unknown place ID yields null instead of an exception.
                return null;
            }

            LagerPlatz item = null;
            dictLagerplätze.TryGetValue(LagerPlatzID, out item);

            // A cached place answers from its own LagerBereich without a second query.
            if (item != null)
                return item.LagerBereich;

            try
            {
                return GetLagerBereich(Convert.ToInt32(obj2));
            }
            catch
            {
                // Any exception from the area lookup, including not-found, is turned into null.
                return null;
            }
        }

        public static LagerBereich GetLagerBereich(LagerTyp typ)
        {
            DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;

            System.Collections.IList row = verbindung.getSingleRow("SELECT " + verbindung.Functions.SQL_Cache.ExpressionString + " LagerortID,LagerbereichID FROM lagerbereich WHERE eTyp=" + typ.ID, new Parameter[0]);
            // No matching row, or a row without exactly the two selected columns, is treated as
            // not found.
            if ((row == null) || (row.Count != 2))
            {
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerbereich konnte nicht gefunden werden!"));
            }
            int LagerOrtID = Convert.ToInt32(row[0]);
            int lagerBereichID = Convert.ToInt32(row[1]);
            LagerBereich item = null;
            dictLagerbereiche.TryGetValue(lagerBereichID, out item);
            if (item == null)
            {
                new Lager(LagerOrtID);
                dictLagerbereiche.TryGetValue(lagerBereichID, out item);
            }
            return item;
        }

        public static LagerPlatz GetLagerPlatzEx(int LagerplatzID)
        {
            // ID 0 gives null here; GetLagerPlatz applies the same check itself.
            if (0 != LagerplatzID)
                return GetLagerPlatz(LagerplatzID);
            else
                return null;
        }

        public static LagerPlatz GetLagerPlatz(int LagerplatzID)
        {
            // ID 0 returns null without touching the database.
            if (0 == LagerplatzID)
                return null;

            LagerPlatz item = null;
            // A cache hit skips the database entirely, so a cached place is returned even if its
            // row no longer exists.
            dictLagerplätze.TryGetValue(LagerplatzID, out item);
            if (item == null)
            {
                DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;

                object obj2 = verbindung.getScalar("SELECT " + verbindung.Functions.SQL_Cache.ExpressionString + " LagerOrtID FROM lagerplatz WHERE LagerPlatzID=" + LagerplatzID, new Parameter[0]);
                if (obj2 == null)
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerplatz konnte nicht gefunden werden!"));
                }
                // The location ID from lagerplatz is loaded, and the place is then read back from
                // the cache; it is null if loading did not register it.
                new Lager(Convert.ToInt32(obj2));
                dictLagerplätze.TryGetValue(LagerplatzID, out item);
            }
            return item;
        }
        /// <summary>
        /// Gibt aus dem LagerEinrichtung Objekt den Standardlagerplatz 
        /// aus. Wenn das nicht angelegt ist, wird das per DB ermittelt.
        /// </summary>
        public static LagerPlatz GetStandardLagerDefaultPlatz()
        {
            // Try to get warehouse default Storageplace from LagerEinrichtung
            LagerPlatz ret = LagerEinrichtung.GetEinrichtung().Standardlager;

            // If no warehouse default Storageplace is set, use an DB-Request to get default Storageplace.
            if (ret == null)
            {
                // This is reached only when the configuration object has no Standardlager set.
                ret = GetStandardLagerDefaultPlatz_DB();
            }

            return ret;
        }
        /// <summary>
        /// Gibt den Standardlagerplatz aus der Datenbank zurück.
        /// Normalerweise muss das im Programm nicht aufgerufen werden
        /// </summary>
        public static LagerPlatz GetStandardLagerDefaultPlatz_DB()
        {
            LagerPlatz ret = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Normal, out ret))
            {//normaler kundenorientierter Lagerplatz, falls kein anderer eingestellt ist
                // This takes the first place flagged default, in a default area with eTyp 0, of a
                // location with eTyp 1.
                object LagerPlatzid = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
                    "SELECT p.LagerplatzID FROM lagerplatz p " +
                    "JOIN lagerbereich b ON p.LagerbereichID=b.LagerbereichID " +
                    "JOIN lagerort o ON p.LagerortID=o.LagerortID " +
                    "WHERE o.eTyp=1 AND b.eTyp=0 AND b.bDefault=1 AND p.bDefault=1 " +
                    "LIMIT 1", new Parameter[0]);
                // When no row matches, fixed ID 5 is used. If GetLagerPlatz throws for it, nothing
                // is cached and the next call queries again.
                ret = GetLagerPlatz(LagerPlatzid == null ? 5 : Convert.ToInt32(LagerPlatzid));
                defaultLagerplatz.Add(LagerTyp.Normal, ret);
            }
            return ret;
        }

        public static LagerPlatz GetWareneingangsLagerDefaultPlatz()
        {
            LagerPlatz ret = null;
            // The pattern is shared by the sibling getters: the result for a type is cached after
            // the first successful call. An exception from Get_LagerDefaultPlatz propagates and
            // leaves the cache unchanged, so a later call retries.
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Wareneingangslager, out ret))
            {
                ret = Get_LagerDefaultPlatz(LagerTyp.Wareneingangslager);
                defaultLagerplatz.Add(LagerTyp.Wareneingangslager, ret);
            }
            return ret;
        }

        public static LagerPlatz GetWarenausgangsLagerDefaultPlatz()
        {
            LagerPlatz ret = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Warenausgangslager, out ret))
            {
                ret = Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                defaultLagerplatz.Add(LagerTyp.Warenausgangslager, ret);
            }
            return ret;
        }

        public static LagerPlatz GetKBSLagerDefaultPlatz()
        {
            LagerPlatz ret = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Kundenbeistelllager, out ret))
            {
                ret = Get_LagerDefaultPlatz(LagerTyp.Kundenbeistelllager);
                defaultLagerplatz.Add(LagerTyp.Kundenbeistelllager, ret);
            }
            return ret;
        }

        public static LagerPlatz GetLBSLagerDefaultPlatz()
        {
            LagerPlatz ret = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Lieferantenbeistelllager, out ret))
            {
                ret = Get_LagerDefaultPlatz(LagerTyp.Lieferantenbeistelllager);
                defaultLagerplatz.Add(LagerTyp.Lieferantenbeistelllager, ret);
            }
            return ret;
        }

        public static LagerPlatz GetReparaturLagerDefaultPlatz()
        {
            LagerPlatz ret = null;
            if (!defaultLagerplatz.TryGetValue(LagerTyp.Reparaturlager, out ret))
            {
                ret = Get_LagerDefaultPlatz(LagerTyp.Reparaturlager);
                defaultLagerplatz.Add(LagerTyp.Reparaturlager, ret);
            }
            return ret;
        }

        private static LagerPlatz Get_LagerDefaultPlatz(LagerTyp LagerTyp)
        {
            DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The place is chosen by its area's type and its own bDefault flag; LIMIT 1 keeps only
            // the first match.
            string sSQL =
                "SELECT " + verbindung.Functions.SQL_Cache.ExpressionString + " p.LagerortID, p.LagerplatzID "
                + "FROM lagerplatz p "
                + "JOIN lagerbereich b USING (LagerbereichID) "
                + "WHERE p.bDefault=1 "
                + "AND b.eTyp=" + LagerTyp.ID
                + " LIMIT 1";

            IDataReaderEx reader = verbindung.getResultReaderEx(sSQL, new Parameter[0]);
            // The using covers only the following if statement. When the reader is not IDisposable
            // the cast yields null and nothing is disposed.
            using (reader as IDisposable)
            if (reader.Read())
            {
                LagerPlatz res = null;
                // The cache is checked before the location is loaded, to avoid constructing a
                // Lager when the place is already known.
                if (dictLagerplätze.TryGetValue(reader.GetInt32("LagerplatzID"), out res))
                {	// found
                    return res;
                }
                new Lager(reader.GetInt32("LagerortID")); // Lagerplätze in den Cache laden
                if (dictLagerplätze.TryGetValue(reader.GetInt32("LagerplatzID"), out res))
                {	// found now!
                    return res;
                }
            }

            // This is reached when the query returns no row, or when the place is still not cached
            // after its location was loaded.
            throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerplatz konnte nicht gefunden werden!"));
        }

        /// <summary>
        /// Place cache keyed by LagerplatzID, shared by all callers; the 1000 is only an initial
        /// capacity.
        /// </summary>
        private static Dictionary<int, LagerPlatz> dictLagerplätze = new Dictionary<int, LagerPlatz>(1000);
        /// <summary>
        /// Area cache keyed by LagerBereichID; the 100 is only an initial capacity.
        /// </summary>
        private static Dictionary<int, LagerBereich> dictLagerbereiche = new Dictionary<int, LagerBereich>(100);
        /// <summary>
        /// Memoised default place per storage type; the Normal entry can hold null.
        /// </summary>
        private static Dictionary<LagerTyp, LagerPlatz> defaultLagerplatz = new Dictionary<LagerTyp, LagerPlatz>();

        public static bool Prüfe_Korrektur_LEOs_mit_SN()
        {
            Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
            DB_Connection Connection = user.Datenbankverbindung;

            // Counts objects with a quantity magnitude above one and a serial number that is not
            // blank after trimming.
            object anzleos = Connection.getScalar(
                "SELECT COUNT(*) FROM lagereinzelobjekte WHERE ABS(fpMenge)>1 AND TRIM(aSeriennummer)<>''", new Parameter[0]);

            // A null scalar is reported as nothing to correct.
            if (anzleos == null)
                return false;

            return Convert.ToInt32(anzleos) > 0;
        }

        public static int KorrigiereLEOs_mit_SN()
        {
            Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
            DB_Connection Connection = user.Datenbankverbindung;

            // Returns -1 without changing anything while a transaction is already open, because
            // each row below opens and commits its own transaction.
            if (Connection.TransactionLevel > 0)
                return -1;

            // All matching rows are loaded before any splitting starts.
            ZephirDataTable dt = new ZephirDataTable(Connection,
                "SELECT * FROM lagereinzelobjekte WHERE ABS(fpMenge)>1 AND TRIM(aSeriennummer)<>''");

            int anzleos = 0; // tatsächlich aufgetrennte LEOs
            decimal Menge;
            dt.First();
            while (!dt.EOF)
            {
                int anzleosloop;
                int LEOObjektID;
                int LEOAnzahl;
                int LEOVorzeichen;

                System.Data.IDbTransaction transaction = null;
                try
                {
                    transaction = Connection.BeginTransaction();
                    LEOObjektID = dt.GetInt32("LagerObjektID");

                    Menge = dt.GetDecimal("fpMenge");

                    // Example: fpMenge 3 gives sign 1, magnitude 3 and LEOAnzahl 3; because it
                    // equals the magnitude, it drops to 2. For -2.5, sign is -1 and LEOAnzahl
                    // stays 2.
                    LEOVorzeichen = Math.Sign(Menge);
                    Menge = Math.Abs(Menge);
                    LEOAnzahl = Convert.ToInt32(Math.Truncate(Menge));

                    // Decrementing whole numbers leaves the original holding exactly one unit
                    // instead of zero.
                    if (Convert.ToDecimal(LEOAnzahl) == Menge)
                        LEOAnzahl--;

                    anzleosloop = 0;

                    LagerEinzelobjekt lservice = new LagerEinzelobjekt(LEOObjektID);

                    for (int i = 0; i < LEOAnzahl; i++)
                    {
                        // Each copy is built from the original object and given a quantity of plus
                        // or minus one, matching the original's sign.
                        LagerEinzelobjekt ls = new LagerEinzelobjekt(lservice);
                        ls.Menge = LEOVorzeichen;
                        ls.Save();
                        anzleosloop++;
                    }
                    // Subtracting the copies keeps the total unchanged: 3 becomes 1 after two
                    // copies of 1, and -2.5 becomes -0.5 after two copies of -1.
                    lservice.Menge -= LEOAnzahl * LEOVorzeichen;
                    lservice.Save();

                    transaction.Commit();

                    // The counter grows only after a commit and counts created copies, not source
                    // rows.
                    anzleos += anzleosloop;

                }
                catch
                {
                    // Rollback undoes this row's copies and its quantity change. The exception is
                    // dropped and the loop moves to the next row.
                    if (transaction != null)
                        transaction.Rollback();
                    // swallow all exceptions
                }

                dt.Next();
            }

            // A maintenance log entry is written only when at least one copy was created, with
            // singular wording for exactly one.
            if (anzleos > 0)
            {
                if (anzleos == 1)
                    WindowsControlLibrary.DBWartung.Log(WindowsControlLibrary.DBWartung.WartungsTyp.Korrektur,
                        "Splittung von 1 LEO mit S/N und ABS(Menge)>1", true);
                else
                    WindowsControlLibrary.DBWartung.Log(WindowsControlLibrary.DBWartung.WartungsTyp.Korrektur,
                        "Splittung von " + anzleos + " LEOs mit S/N und ABS(Menge)>1", true);
            }

            // Returns the number of copies created across committed rows, or 0 when none were.
            return anzleos;
        }
    }
}
