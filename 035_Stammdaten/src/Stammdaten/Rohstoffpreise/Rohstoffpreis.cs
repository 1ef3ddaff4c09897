/*
 * Represents one raw-material price row of the rohstoffpreise table and moves it between the
 * database and memory. An instance is filled either by primary key or by exact designation. Each
 * constructor runs one SELECT over the current user's database connection and copies the columns
 * into private fields, which the properties expose. Save writes the fields back by INSERT when
 * IsNew holds, or by UPDATE on RohstoffpreisID otherwise. The static GetAll and GetByID reload
 * every row on each call, with one query for the IDs and then one query per ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Stammdaten.Rohstoffpreise
{
    public class Rohstoffpreis : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        private int id;
        private decimal wert;
        /// <summary>
        /// Defaults to 1, so an object that was never loaded, or whose row was not found, still
        /// refers to a base weight of one.
        /// </summary>
        private decimal proKilogramm = 1;
        private decimal aufschlag;
        private DatabaseLibrary.ZephirDate letzteÄnderung;
        private string bezeichnung;

        /// <summary>
        /// Gibt einen leeren Rohstoffpreis zurück.
        /// </summary>
        public Rohstoffpreis()
        {
        }
        /// <summary>
        /// Loads the row with this primary key. If no row matches, the id is kept but every other
        /// field stays at its default, so ProKilogramm reads 1 and Bezeichnung is null.
        /// </summary>
        public Rohstoffpreis(int id)
        {
            this.id = id;
            using (DatabaseLibrary.IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT * FROM rohstoffpreise WHERE RohstoffpreisID=" + ID.ToString()))
            {
                if (reader.Read())
                {
                    wert = reader.GetDecimal("fpWert");
                    aufschlag = reader.GetDecimal("fpAufschlag");
                    bezeichnung = reader.GetString("aBezeichnung");
                    proKilogramm = reader.GetDecimal("fpProKilogramm");
                    letzteÄnderung = reader.GetZephirDate("dateLetzteAenderung");
                }
            }
        }
        /// <summary>
        /// Looks the row up by exact designation, with the value passed through
        /// DbTools.ValueToDBValue before it is appended to the SQL. Only the first row the reader
        /// returns is used; when nothing matches, id and all other fields stay at their defaults.
        /// </summary>
        public Rohstoffpreis(
            string Bezeichnung)
        {
            using (DatabaseLibrary.IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT * FROM rohstoffpreise WHERE aBezeichnung=" +
                DbTools.ValueToDBValue(Bezeichnung)))
            {
                if (reader.Read())
                {
                    id = reader.GetInt32("RohstoffpreisID");
                    wert = reader.GetDecimal("fpWert");
                    aufschlag = reader.GetDecimal("fpAufschlag");
                    bezeichnung = reader.GetString("aBezeichnung");
                    proKilogramm = reader.GetDecimal("fpProKilogramm");
                    letzteÄnderung = reader.GetZephirDate("dateLetzteAenderung");
                }
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                bezeichnung = value;
            }
        }

        public decimal Wert
        {
            get
            {
                return wert;
            }
            set
            {
                wert = value;
            }
        }

        /// <summary>
        /// Percentage in addition to "Wert"
        /// </summary>
        public decimal Aufschlag
        {
            get
            {
                return aufschlag;
            }
            set
            {
                // Stored rounded to two places using the decimal default of rounding to even, so
                // 12.345 becomes 12.34 and 12.355 becomes 12.36.
                aufschlag = Math.Round(value, 2);
            }
        }

        /// <summary>
        /// Base weight the price refers to. A value of 0 is treated as 1.
        /// </summary>
        public decimal ProKilogramm
        {
            get
            {
                // The replacement is written back into the field, so after one read the stored
                // value is 1 rather than 0.
                if (proKilogramm == 0)
                {
                    proKilogramm = 1;
                }
                return proKilogramm;
            }
            set
            {
                proKilogramm = value;
            }
        }

        public DatabaseLibrary.ZephirDate LetzteÄnderung
        {
            get
            {
                return letzteÄnderung;
            }
            set
            {
                letzteÄnderung = value;
            }
        }

        /// <summary>
        /// Sends the same five columns in both cases. On insert, the key returned by
        /// InsertValues_ID becomes this object's id, so a second Save updates that row instead of
        /// inserting again.
        /// </summary>
        public void Save()
        {
            ParameterArray parameter = new ParameterArray();
            parameter.AddRange(
                new Parameter("aBezeichnung",bezeichnung),
                new Parameter("fpWert",wert)
                , new Parameter("fpProKilogramm", proKilogramm)
                , new Parameter("dateLetzteAenderung", letzteÄnderung)
                , new Parameter("fpAufschlag",aufschlag)
                );
            if (IsNew)
            {
                id = User.Current.Datenbankverbindung.InsertValues_ID("rohstoffpreise", parameter);
            }
            else
            {
                User.Current.Datenbankverbindung.UpdateValues(
                    "rohstoffpreise", "RohstoffpreisID=" + id.ToString(), parameter);
            }
        }

        public bool IsNew
        {
            get
            {
                return !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(id);
            }
        }
        private bool modified = false;
        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
            modified = false;
        }

        /// <summary>
        /// A duplicate-entry exception raised by the delete is rethrown as an ApplicationException
        /// with a translated message saying the raw material is already in use, and the original is
        /// kept as the inner exception.
        /// </summary>
        public void Delete()
        {
            try
            {
                User.Current.Datenbankverbindung.DeleteRow("rohstoffpreise",
                    "RohstoffpreisID=" + ID.ToString());
            }
            catch (DatabaseLibrary.Base.ZephirDuplicateEntryException ex)
            {
                throw new ApplicationException(
                    WindowsControlLibrary.Globalization.Sprachtools.Translate(
                        "Dieser Rohstoff kann nicht gelöscht werden da er bereits verwendet wird"),
                ex);
            }
        }
        #region Singleton-Container
        private static Rohstoffpreis[] liste;
        /// <summary>
        /// Scans a freshly loaded GetAll result by ID and returns null when no row has that key.
        /// </summary>
        public static Rohstoffpreis GetByID(int id)
        {
            foreach (Rohstoffpreis rohstoff in GetAll())
            {
                if (rohstoff.ID == id)
                    return rohstoff;
            }
            return null;
        }
        public static Rohstoffpreis[] GetAll()
        {
            using (DatabaseLibrary.IDataReaderEx reader =
                User.Current.Datenbankverbindung.getResultReaderEx("SELECT RohstoffpreisID FROM rohstoffpreise"))
            {
                // The array is sized from reader.Rows before the loop. Each ID then builds a full
                // object through the by-ID constructor, which runs its own query, and the static
                // liste is replaced on every call.
                liste = new Rohstoffpreis[reader.Rows];
                int index = 0;
                while (reader.Read())
                {
                    Rohstoffpreis rohstoff = new Rohstoffpreis(reader.GetInt32("RohstoffpreisID"));
                    liste[index++] = rohstoff;
                }
            }

            return liste;
        }
        #endregion

        public override string ToString()
        {
            return this.bezeichnung;
        }
    }
}
