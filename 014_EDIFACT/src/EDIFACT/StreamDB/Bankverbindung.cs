/*
 * Holds one IBAN/BIC pair mapped to a row of the bankverbindungen table and moves it between
 * memory and the database through the connection passed to the constructor. A new object starts
 * with ID 0 and IsNew set. Load fills it from the row with a given ID, Save inserts or updates it
 * inside a transaction and takes over the generated ID on insert, and Delete removes the row with
 * the current ID. Save writes only after SetModified has been called, because the property setters
 * don't set that flag. Equality is decided by ID alone.
 */
using DatabaseLibrary;
using System;
using System.Linq;
using System.Text;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
    /// <summary>
    /// Bankverbindung (IBAN und BIC) aus der bankverbindungen-Tabelle.
    /// </summary>
    public class Bankverbindung : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
    {
        private int id;
        private string iban;
        private string bic;
        /// <summary>
        /// Chooses INSERT or UPDATE in Save; a successful Save, or a Load that finds its row,
        /// clears it.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Set only through SetModified, so changing IBAN or BIC through the properties alone
        /// leaves Save with nothing to do.
        /// </summary>
        private bool modified;

        /// <summary>
        /// May be null; Save and Load check it and throw an ApplicationException before touching
        /// the database.
        /// </summary>
        private DB_Connection streamdbcon;

        public Bankverbindung(DB_Connection streamdbcon)
        {
            isnew = true;
            id = 0;
            iban = "";
            bic = "";
            this.streamdbcon = streamdbcon;
        }


        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string IBAN
        {
            get { return iban; }
            set { iban = value; }
        }

        public string BIC
        {
            get { return bic; }
            set { bic = value; }
        }


        public bool IsNew
        {
            get
            { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
            return;
        }

        /// <summary>
        /// Save-Operation für ein Bankverbindung-Objekt.
        /// IBAN und BIC der Bankverbindung und ggf. neu angelegte ROW-ID
        /// werden in der Datenbank persistiert.
        /// </summary>
        public void Save()
        {
            if (streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Bankverbindung: Keine gültige Datenbankverbindung übergeben."));
            }
            // Returns without writing when SetModified wasn't called since the last Save or Load,
            // even for an object that has never been stored.
            if (!Modified)
            { return; }
            streamdbcon.BeginTransaction();
            try
            {
                Parameter[] pa = {  new Parameter("IBAN", IBAN),
                                             new Parameter("BIC", BIC)};

                if (IsNew)
                {
                    // The insert returns the new row's key, and it becomes ID so that later Save
                    // and Delete calls target this row.
                    ID = streamdbcon.InsertValues_ID("bankverbindungen", pa);
                }
                else
                {
                    streamdbcon.UpdateValues("bankverbindungen", "ID=" + ID.ToString(), pa);
                }
                isnew = false;
                modified = false;
                streamdbcon.Commit();
            }
            catch (Exception e)
            {
                // Undoes the partial write, then rethrows wrapped with the original message, so
                // callers get an ApplicationException for any database failure.
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Bankverbindung: {0}", e.Message));
            }
        }

        /// <summary>
        /// Ladeoperation für eine Bankverbindung.
        /// </summary>
        /// <param name="id">Die ID, welche die zu ladende Bankverbindung in der entsprechenden
        /// Datenbanktabelle hat.</param>
        public void Load(int id)
        {
            if (streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Bankverbindung: Keine gültige Datenbankverbindung übergeben."));
            }
            using (IDataReaderEx rdr = streamdbcon.getResultReaderEx("Select * from bankverbindungen where ID = " + id.ToString()))
            {
                // When no row has the ID, nothing changes: the object keeps its earlier values and
                // its IsNew state.
                if (rdr.Read())
                {
                    ID = rdr.GetInt32("ID");
                    IBAN = rdr.GetString("IBAN");
                    BIC = rdr.GetString("BIC");
                    isnew = false;
                    modified = false;
                }
            }
        }

        public void Delete()
        {
            streamdbcon.BeginTransaction();
            try
            {
                streamdbcon.DeleteRow("bankverbindungen", "ID=" + ID.ToString());
                streamdbcon.Commit();
            }
            catch (Exception e)
            {
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Bankverbindung: {0}", e.Message));
            }
        }


        public override bool Equals(object Obj)
        {
            //Check for null and compare run-time types.
            if ((Obj == null) || (!(Obj is Bankverbindung)))
            { return false; }
            else
            {
                Bankverbindung scv = (Bankverbindung)Obj;
                // Only IDs are compared, so two unsaved objects, both with ID 0, are equal
                // whatever their IBAN or BIC.
                return (ID == scv.ID);
            }
        }

        public static bool operator ==(Bankverbindung a1, Bankverbindung a2)
        {
            // The cast to object makes this a reference null check; comparing the typed values
            // with == would call this operator again and recurse.
            if ((object)a1 == null)
            {
                return ((object)a2 == null);
            }
            return a1.Equals(a2);
        }

        public static bool operator !=(Bankverbindung a1, Bankverbindung a2)
        {
            return !(a1 == a2);
        }
    }
}
