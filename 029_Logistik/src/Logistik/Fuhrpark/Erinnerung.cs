/*
 * Represents a reminder attached to a vehicle and stores it as one row of the fahrzeugerinnerung
 * table. An instance is either built as new for a vehicle or loaded at once by its ID, and the
 * isNew and modified flags track its state. Save works in two separate transactions: the first
 * inserts or updates the row, and the second keeps entries in the termine table in step with the
 * reminder. It creates an appointment through the PIM module when the reminder is shown and
 * date-based and has no appointment yet, and it deletes the reminder's appointments when it is not
 * shown. Errors are reported through a notification and are not rethrown.
 */
using System;
using System.Data;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Logistik.Tools;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;

namespace Logistik.Fuhrpark
{
    /// <summary>
    /// Summary description for Erinnerung.
    /// </summary>
    public class Erinnerung : IDatensatz, IDatabaseRow
    {
        public int fahrzeugID;
        public string erinnerung = "";
        public ZephirDate datum;
        private DB_Connection dbConn;
        private User user;
        public ErinnerungsArt art;
        private Fahrzeug fahrzeug;
        public bool anzeigen;
        /// <summary>
        /// True only for instances built by the single-argument constructor; after a successful
        /// Save or Delete it is false.
        /// </summary>
        private bool isNew;
        private bool modified;
        public decimal kmStand;
        /// <summary>
        /// Stays 0 for a new reminder until Save's insert returns the generated key.
        /// </summary>
        private int erinnerungID;

        public Erinnerung(Fahrzeug Fahr)
        {
            fahrzeugID = Fahr.ID;
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            isNew = true;
        }

        /// <summary>
        /// Loads the row at once; if no row has this ID, the fields keep their defaults and isNew
        /// stays false, so a later Save would run an update.
        /// </summary>
        public Erinnerung(Fahrzeug Fahr, int ID)
        {
            fahrzeugID = Fahr.ID;
            erinnerungID = ID;
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            Laden();
        }
		
        /// <summary>
        /// Loads the vehicle lazily from the stored ID and caches it; with an invalid ID it returns
        /// null. The vehicle passed to a constructor is not cached, and a later change to
        /// fahrzeugID does not refresh the cached vehicle.
        /// </summary>
        public Fahrzeug Fahrzeug
        {
            get
            {
                if (fahrzeug == null)
                {
                    if (DatensatzToolkit.IsValidID(fahrzeugID))
                        fahrzeug = new Fahrzeug(User.Current, fahrzeugID);

                    return fahrzeug;
                }
                return fahrzeug;
            }

        }

        public bool IsNew
        {
            get{ return isNew;}
            set{ isNew = value;}
        }
        public bool Modified
        {
            get{ return modified;}
            set{ modified = value;}
        }

        public int ID
        {
            get{ return erinnerungID;}
        }

        /// <summary>
        /// Deletes the row inside a transaction; on failure it rolls back and shows the message,
        /// and the flags stay as they were.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();

                dbConn.DeleteRow("fahrzeugerinnerung", "FahrzeugErinnerungID = " + ID.ToString());             
                
                modified = false;
                isNew = false;

                dbConn.Commit();
            }
            catch (Exception exRuntime)
            {
                dbConn.Rollback();

                ZephirEvents.Notification(exRuntime.Message);
            }
        }

        protected void Laden()
        {
            IDataReaderEx Reader = dbConn.getResultReaderEx("Select * FROM fahrzeugerinnerung WHERE FahrzeugErinnerungID= " + ID.ToString());
            using (Reader)
            {
                // The query filters on the key, so at most one row is expected; if several
                // matched, the last one read would win.
                while (Reader.Read())
                {
                    fahrzeugID = Reader.GetInt32 ("FahrzeugID");
                    erinnerung = Reader.GetString("aErinnerung");
                    datum = Reader.GetZephirDate("dateErinnerungsdatum");
                    kmStand = Reader.GetDecimal("fpKmStand");
                    anzeigen = Reader.GetBoolean("eAnzeigen");
                    art = ErinnerungsArt.GetByID(Reader.GetInt16("eArt"));
                }
            }
        }

        /// <summary>
        /// Only clears the modified flag; the field values are not reloaded from the database.
        /// </summary>
        public void Reject()
        {
            modified = false;
        }

        public void Save()
        {
            // Captures whether this is an insert before the flag is cleared below, so the
            // appointment step can still tell a just-inserted reminder from an existing one.
            bool NewValue = isNew;

            try
            {
                dbConn.BeginTransaction();

                string Where = "";

                if (isNew)
                {
                    erinnerungID = dbConn.InsertValues_ID("fahrzeugerinnerung",
                                                        new Parameter("FahrzeugID", fahrzeugID),
                                                        new Parameter("aErinnerung", erinnerung),
                                                        new Parameter("dateErinnerungsdatum", datum),
                                                        new Parameter("fpKmStand", kmStand),
                                                        new Parameter("eAnzeigen", anzeigen),
                                                        new Parameter("eArt", art));
                }
                else
                {
                    Where = "FahrzeugErinnerungID = " + erinnerungID.ToString();
                    dbConn.UpdateValues("fahrzeugerinnerung", Where,
                                        new Parameter("FahrzeugID", fahrzeugID),
                                        new Parameter("aErinnerung", erinnerung),
                                        new Parameter("dateErinnerungsdatum", datum),
                                        new Parameter("fpKmStand",kmStand),
                                        new Parameter("eAnzeigen", anzeigen),
                                        new Parameter("eArt", art));
                }

                modified = false;
                isNew = false;

                dbConn.Commit();
            }
            catch (Exception exRuntime)
            {
                dbConn.Rollback();

                ZephirEvents.Notification(exRuntime.Message);
                // A failed row save skips the appointment step entirely.
                return;
            }

            try
            {
                bool pimInsert = false;
                dbConn.BeginTransaction();

                // Art must be set when the reminder is shown; otherwise this access throws, and
                // the catch below rolls back and reports it. Only the Datum and DatumODERKmStand
                // kinds get an appointment.
                if (anzeigen)
                {
                    if (art.ID == ErinnerungsArt.Datum.ID || art.ID == ErinnerungsArt.DatumODERKmStand.ID)
                    {
                        if (NewValue)
                            pimInsert = true;
                        else
                        {
                            // An existing reminder gets an appointment only if it has none yet: a
                            // count of 0 sets pimInsert, a count of 2 leaves it false.
                            IList Spalten = dbConn.getSingleColumn("SELECT COUNT(*) FROM termine WHERE FahrzeugErinnerungID =" + erinnerungID.ToString());
                            if (Spalten != null && Spalten.Count > 0)
                            {
                                int Zahl = Convert.ToInt32(Spalten[0]);

                                if (Zahl < 1)
                                    pimInsert = true;
                            }
                        }
                    }
                }
                // Hiding a reminder removes all of its appointments, so showing it again on a
                // later Save recreates one.
                if (!anzeigen)
                {
                    IList Spalten = dbConn.getSingleColumn("SELECT COUNT(*) FROM termine WHERE FahrzeugErinnerungID =" + erinnerungID.ToString());
                    if (Spalten != null && Spalten.Count > 0)
                    {
                        int Zahl = Convert.ToInt32(Spalten[0]);

                        if (Zahl > 0)
                            dbConn.nonquery("DELETE FROM termine WHERE FahrzeugErinnerungID =" + erinnerungID.ToString());
                    }
                }

                if (pimInsert)
                {
                    // vom Aufruf der Methode zur Laufzeit muss auf Fehler geachtet werden,
                    // wen z.B. das Modul PIM nicht einmal in der Lizenz enthalten ist...

                    ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.Termin",
                        "TerminErstellen",
                        new object[]{Sprachtools.Translate("Erinnerung: Fahrzeug {0}, {1}, {2}, {3}",
                        Fahrzeug.Fahrzeugnr, Fahrzeug.Marke, Fahrzeug.Typ, Fahrzeug.Kennzeichen),
                        datum.Date, erinnerung, erinnerungID});
                }

                // The deletion and the module call share this second transaction, so a failure in
                // the call also rolls back the deletion.
                dbConn.Commit();
            }
            catch (Exception exRuntime)
            {
                dbConn.Rollback();

                ZephirEvents.Notification(exRuntime.Message);
            }
        }

        /// <summary>
        /// Sets only the flag; nothing is written until Save is called.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }
    }
}
