/*
 * Holds one Wartungsdaten record, identified by WartungID, for three kinds of checks. Inspektion,
 * Prüflauf and Wartung each have a last date, a last-bis date, a next date, a Menge value and a
 * Wochen value, plus free texts. Both constructors take the database connection from User.Current;
 * the one with an id reads the record immediately and fails if it is absent. Callers edit the
 * public fields directly, and Save writes every one of them back to the row with the same
 * WartungID in a single transaction.
 */
using System;
using System.Data;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PPS.Ressourcen
{
	public class Wartung
	{
		/// <summary>
		/// Taken from User.Current at construction, so Load and Save keep using that user's
		/// connection even if the current user changes later.
		/// </summary>
		private User user;
		private DB_Connection dbConn;

        public ZephirDate NächsteInspektion;	// Inspektion nach Datum nächste	
        public ZephirDate LetzteInspektion;	// Inspektion nach Datum letzte
        public ZephirDate LetzteInspektionBis;
        public ZephirDate NächsterPrüflauf;	// Prüflauf nach Datum nächste
        public ZephirDate LetzterPrüflauf;
        public ZephirDate LetzterPrüflaufBis;
        public ZephirDate NächsteWartung;
        public ZephirDate LetzteWartung;
        public ZephirDate LetzteWartungBis;
        public decimal	   PrüflaufNachMenge;	// Prüflauf nach Menge
        public decimal	   InspektionNachMenge;
        public decimal	   WartungNachMenge;
        public int PrüflaufNachWochen;		// Prüflauf nach Wochen
        public int InspektionNachWochen;
        public int WartungNachWochen;
        public string PrüflaufBeanstandung;	// Prüflauf Text
        public string InspektionBeanstandung;	// Inspektion Text
        public string Wartungstext;

        /// <summary>
        /// Only the id constructor sets this; an instance made with the parameterless constructor
        /// keeps 0.
        /// </summary>
        private int wartungID;

        public int ID
        {
            get
            {
                return wartungID;
            }
        }

        /// <summary>
        /// Reads nothing and creates no record; Save on such an instance uses the filter WartungID
        /// = 0.
        /// </summary>
        public Wartung()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
        }

        public Wartung(int id)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            wartungID = id;

            // Load throws when no row matches, so the constructor fails rather than returning an
            // empty object.
            Load(id);
        }

        private void Load(int id)
        {
            // The int is concatenated into the statement; for example, id 42 gives WartungID=42.
            string sql = "Select * from Wartungsdaten where WartungID=" + id;
            using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
            {
                // Only the first returned row is read; an empty result throws
                // ZephirRecordNotFoundException with a translated message.
                if (!dr.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Daten wurde nicht gefunden."));
                }

                // Each column name here must match the one Save uses for the same field, or the
                // two methods would read and write different columns.
                LetzteInspektion = dr.GetZephirDate(		"datelastInspektion");
                LetzteInspektionBis = dr.GetZephirDate(	"datelastInspektionBis");
                NächsteInspektion = dr.GetZephirDate(		"dateNextInspektion");
                LetzterPrüflauf = dr.GetZephirDate(		"datelastPrueflauf");
                LetzterPrüflaufBis = dr.GetZephirDate(	"datelastPrueflaufBis");
                NächsterPrüflauf = dr.GetZephirDate(		"dateNextPrueflauf");
                LetzteWartung = dr.GetZephirDate(			"datelastWartung");
                LetzteWartungBis = dr.GetZephirDate(		"datelastWartungBis");
                NächsteWartung = dr.GetZephirDate(		"dateNextWartung");
                InspektionNachMenge = dr.GetDecimal(		"fpInspektNachMenge");
                InspektionNachWochen = dr.GetInt32(		"fpInspektNachWochen");
                PrüflaufNachMenge = dr.GetDecimal(		"fpPruefNachMenge");
                PrüflaufNachWochen = dr.GetInt32(			"fpPruefNachWochen");
                WartungNachMenge = dr.GetDecimal(			"fpWartNachMenge");
                WartungNachWochen =dr.GetInt32(			"fpWartNachWochen");
                Wartungstext =dr.GetString(				"aWartungText");
                InspektionBeanstandung = dr.GetString(	"ABEANSTANDUNGINSPEKTION");
                PrüflaufBeanstandung = dr.GetString(		"ABEANSTANDUNGPRUEFLAUF");
            }
        }

        public void Save()
        {
            // All 18 values are written on every call, whether changed or not, so on an instance
            // built without an id, unset fields go out as their default values.
            string table = "Wartungsdaten";
            string filter = "WartungID = "+wartungID;
            Parameter[] p =  new Parameter[]{
                                                                new Parameter("datelastInspektion", LetzteInspektion),
                                                                new Parameter("datelastInspektionBis", LetzteInspektionBis),
                                                                new Parameter("dateNextInspektion", NächsteInspektion),
                                                                new Parameter("datelastPrueflauf", LetzterPrüflauf),
                                                                new Parameter("datelastPrueflaufBis", LetzterPrüflaufBis),
                                                                new Parameter("dateNextPrueflauf", NächsterPrüflauf),
                                                                new Parameter("datelastWartung", LetzteWartung),
                                                                new Parameter("datelastWartungBis", LetzteWartungBis),
                                                                new Parameter("dateNextWartung", NächsteWartung),
                                                                new Parameter("fpInspektNachMenge", InspektionNachMenge),
                                                                new Parameter("fpInspektNachWochen", InspektionNachWochen),
                                                                new Parameter("fpPruefNachMenge",	   PrüflaufNachMenge),
                                                                new Parameter("fpPruefNachWochen",	   PrüflaufNachWochen),
                                                                new Parameter("fpWartNachMenge", WartungNachMenge),
                                                                new Parameter("fpWartNachWochen", WartungNachWochen),
                                                                new Parameter("aWartungText", Wartungstext),
                                                                new Parameter("ABEANSTANDUNGINSPEKTION", InspektionBeanstandung),
                                                                new Parameter("ABEANSTANDUNGPRUEFLAUF", PrüflaufBeanstandung)
                                                            };

            // Commit runs only if the update succeeds; on failure the transaction is rolled back
            // here and the original exception type and stack trace are replaced by
            // ApplicationException with just the message.
            bool transactionStarted = false;
            try
            {
                dbConn.BeginTransaction();
                // Set only after BeginTransaction returns, so a failure while opening the
                // transaction skips the Rollback.
                transactionStarted = true;

                dbConn.UpdateValues(table, filter, p);

                dbConn.Commit();
            }
            catch (Exception e)
            {
                if (transactionStarted)
                {
                    // If Rollback itself throws, that exception propagates instead of the
                    // ApplicationException below.
                    dbConn.Rollback();
                }
                throw new ApplicationException(e.Message);
            }
        }
	}
}
