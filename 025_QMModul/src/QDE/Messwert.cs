/*
 * Holds one measured value, which is either a decimal actual value or a text attribute, together
 * with its result and the ID of the sample it belongs to, and stores it as a row of the messwert
 * table. The connection is always taken from the current user's database connection. The isNew
 * flag decides whether Save inserts a row and keeps the generated key, or updates the existing row
 * by that key. The ID constructor loads the row straight away. The other constructors create an
 * unsaved value that gets its row on the first Save.
 */
using DatabaseLibrary;
using QMModul.OBRAVO;
using WindowsControlLibrary.Benutzerverwaltung;

namespace QMModul.QDE
{    
    public class Messwert
    {
        /// <summary>
        /// These column names feed both the Parameter lists in Save and the string-built conditions
        /// in Load, Save and Delete, so renaming one changes every query.
        /// </summary>
        private const string TABLE = "messwert";
        private const string ID_COL = "messwertID";
        private const string NUMMER_COL = "aNummer";
        private const string ISTVAR_COL = "fpIstVar";
        private const string ISTATTR_COL = "aIstAttr";
        private const string ERGEBNIS_COL = "eErgebnis";
        private const string STICHPR_ID_COL = "stichprobenID";

        private int id;
        private int nummer;
        private decimal istwertVariabel;
        private string istwertAttributiv;        
        private StichprobenErgebnis ergebnis;        
        private DB_Connection dbConn;
        private int stichprobenID;
        private string teileSeriennummer;

        private bool attributiv;
        private bool isNew;
        private bool modified;

        /// <summary>
        /// Creates an empty unsaved value. Nummer, the actual values and StichprobenID must be set
        /// before Save, which inserts a row.
        /// </summary>
        public Messwert()
        {
            isNew = true;
            modified = true;
            dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Loads the row for this ID. isNew and modified stay false, so a later Save updates that
        /// row. If no row matches, every field except id keeps its default.
        /// </summary>
        public Messwert(int id)
        {
            dbConn = User.Current.Datenbankverbindung;
            this.id = id;
            Load();
        }

        /// <summary>
        /// Creates an unsaved variable measurement. istwertAttributiv stays null, so Save writes
        /// null to the attribute column.
        /// </summary>
        public Messwert(int nummer, decimal istwert)
        {
            isNew = true;
            modified = true;
            dbConn = User.Current.Datenbankverbindung;
            this.nummer = nummer;
            this.istwertVariabel = istwert;
            this.attributiv = false;
        }

        /// <summary>
        /// Creates an unsaved attribute measurement. The decimal value stays 0 and is still written
        /// by Save.
        /// </summary>
        public Messwert(int nummer, string istwert)
        {
            isNew = true;
            modified = true;
            dbConn = User.Current.Datenbankverbindung;
            this.nummer = nummer;
            this.IstWertAttributiv = istwert;
            this.attributiv = true;
        }

        #region LoadSave
        /// <summary>
        /// Writes all five columns on every call, both value columns included, whatever attributiv
        /// says. The result enum is stored as its integer value.
        /// </summary>
        public void Save()
        {
            Parameter[] col_vals = 
            {
                new Parameter(NUMMER_COL, nummer),
                new Parameter(ISTVAR_COL, istwertVariabel),
                new Parameter(ISTATTR_COL, istwertAttributiv),
                new Parameter(ERGEBNIS_COL, (int)ergebnis),
                new Parameter(STICHPR_ID_COL, stichprobenID)
            };
            
            if (isNew)
            {   
                // The generated key is stored before isNew is cleared, so a second Save updates
                // this row instead of inserting a duplicate.
                id = dbConn.InsertValues_ID(TABLE, col_vals);
                isNew = false;
            }
            else
            {
                dbConn.UpdateValues(TABLE, ID_COL + "="+ id, col_vals);
            }

            modified = false;
        }

        /// <summary>
        /// Reads only the first matching row. Column values are read by name, so the order of the
        /// columns in the table does not matter.
        /// </summary>
        private void Load()
        {
            using (var messwert = dbConn.getResultReaderEx("SELECT * FROM " + TABLE + " WHERE " + ID_COL + "=" + id))
            {
                if (messwert.Read())
                {
                    nummer = messwert.GetInt32(NUMMER_COL);

                    attributiv = !messwert.IsDBNull(ISTATTR_COL);
                    if (attributiv)
                        istwertAttributiv = messwert.GetString(ISTATTR_COL);

                    istwertVariabel = messwert.GetDecimal(ISTVAR_COL);
                    ergebnis = (StichprobenErgebnis)messwert.GetInt32(ERGEBNIS_COL);
                    // The attributiv flag is restored from whether the attribute column holds a
                    // value.
                    stichprobenID = messwert.GetInt32(STICHPR_ID_COL);
                }
            }
        }

        /// <summary>
        /// Removes the row by ID only. isNew, modified and the field values stay as they are in
        /// memory.
        /// </summary>
        public void Delete()
        {
            dbConn.DeleteRow(TABLE, ID_COL + "=" + id);
        }
        #endregion LoadSave

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        /// <summary>
        /// Only the constructors set this flag and only Save clears it. The property setters below
        /// do not change it.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

        public bool Attributiv
        {
            get { return attributiv; }
        }

        public int Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        public decimal IstWertVariabel
        {
            get { return istwertVariabel; }
            set { istwertVariabel = value; }
        }

        public string IstWertAttributiv
        {
            get { return istwertAttributiv; }
            set { istwertAttributiv = value; }
        }

        public StichprobenErgebnis Ergebnis
        {
            get { return ergebnis; }
            set { ergebnis = value; }
        }

        /// <summary>
        /// Stichprobe.AddMesswert and Stichprobe.Save set this field, the second time after the
        /// sample's own insert has produced its key.
        /// </summary>
        public int StichprobenID
        {
            get { return stichprobenID; }
            set { stichprobenID = value; }
        }

        public string TeileSeriennummer
        {
            get { return teileSeriennummer; }
            set { teileSeriennummer = value; }
        }
        #endregion Properties
    }
}
