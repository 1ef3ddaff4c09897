/*
 * Holds one reject reason: its code, description and text, plus two linked multilingual texts
 * referenced by ID. A record comes from one of three constructors. The first creates a new one,
 * marked new. The second copies code and description from another record and saves the copy at
 * once. The third loads a stored row by ID. Save and Delete each run in one transaction, with
 * rollback on failure. Save stores the linked texts first so their IDs can be written into the
 * row, and it inserts or updates depending on IsNew. Static helpers check that an ID exists, load
 * a record by code, or load one by description or code and create it when none is found.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.Auschussgruende
{
    /// <summary>
    /// Zusammenfassung für Ausschussgrund.
    /// </summary>
    public class Ausschussgrund : IDatensatz, IDatabaseRow
    {
        #region db-Connection

        /// <summary>
        /// Taken from the user's Datenbankverbindung in every constructor; the copy constructor
        /// gets it by chaining to the User constructor.
        /// </summary>
        [ZephirNonSerialisableAttribute]
        public DB_Connection dbConn;
        #endregion

        #region User
        [ZephirNonSerialisableAttribute]
        public User user;
        #endregion

        #region Membervariablen
        /// <summary>
        /// Set only by the User constructor; the loading constructor leaves it null.
        /// </summary>
        private MehrsprachenText mehrsprachenText;
        private MehrsprachenText ausschussgrundBezSprachvarianten;
        // Membervariablen zum mehrfachen Var füllen
        private MehrsprachenText sprachenAG;
        private MehrsprachenText sprachenAGText;

        private bool deleted = false;
        private bool isnew = false;
        private bool bearbEindeutigkeit;
        /// <summary>
        /// Cleared by Save, Delete and Reject; set by SetModified.
        /// </summary>
        public bool modified = false;
        private int ausschussgrundID = 0;
        private int SpVarTexteID = 0;
        private int sprachenAGID = 0;
        private int sprachenAGTextID = 0;
        private string aBezAG = "";
        private string code = "";
        /// <summary>
        /// A record that keeps this initial value is recognised as untouched by
        /// AusschussgruendeSuchPanel.SuchEindeutigkeit.
        /// </summary>
        private string aTextAG = "first time";
        #endregion

        #region Konstanten

        public const String defaultSprache = ("Deutsch");

        #endregion

        #region Eigenschaften

        public bool Deleted
        {
            get { return deleted; }
        }

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public bool bearbeitEindeutigkeit
        {
            get { return this.bearbEindeutigkeit; }
            set { this.bearbEindeutigkeit = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public int sprachID
        {
            get { return SpVarTexteID; }
        }

        /// <summary>
        ///  ID des Datensatzes für die Implementierung der "IDatensatz".
        /// </summary>
        public int ID
        {
            get { return AusschussgrundID; }
        }

        public int AusschussgrundID
        {
            get { return this.ausschussgrundID; }
            set { this.ausschussgrundID = value; }
        }

        public string Bezeichnung
        {
            get { return this.aBezAG; }
            set { this.aBezAG = value; }
        }
        public string ATextAG
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.aTextAG; }
            set { this.aTextAG = value; }
        }
        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public MehrsprachenText MehrsprachenText
        {
            get
            {
                return mehrsprachenText;
            }
        }

        /// <summary>
        /// Returns the cached value if present. Otherwise it loads from SpVarTexteID when that ID
        /// is nonzero. With ID 0 it returns null and caches nothing.
        /// </summary>
        public MehrsprachenText ASCGrundBezeichnungSprachvarianten
        {
            get
            {
                if (ausschussgrundBezSprachvarianten != null)
                    return ausschussgrundBezSprachvarianten;

                if (SpVarTexteID != 0)
                    return ausschussgrundBezSprachvarianten = new MehrsprachenText(SpVarTexteID);

                return null;
            }
            set
            {
                ausschussgrundBezSprachvarianten = value;
            }
        }

        #endregion

        #region Eigenschaften zum Laden und Speichern
        public MehrsprachenText SprachenAG
        {
            get
            {
                // Loaded lazily by ID only when nothing is cached; a value assigned through the
                // setter takes precedence.
                if (sprachenAG == null && DatensatzToolkit.IsValidID(sprachenAGID))
                    sprachenAG = new MehrsprachenText(sprachenAGID);

                return sprachenAG;
            }
            set
            {
                sprachenAG = value;
            }
        }
        public int SprachenAGID
        {
            get { return this.sprachenAGID; }
            set { this.sprachenAGID = value; }
        }
        public MehrsprachenText SprachenAGText
        {
            get
            {
                if (sprachenAGText == null && DatensatzToolkit.IsValidID(sprachenAGTextID))
                    sprachenAGText = new MehrsprachenText(sprachenAGTextID);

                return sprachenAGText;
            }
            set
            {
                sprachenAGText = value;
            }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Erstellt einen neuen Ausschussgrund
        /// </summary>
        public Ausschussgrund(User User)
			{
				// Nothing sets the two linked texts here, so Save writes TexteID or spAGTexteID
				// only if a text was assigned or can be loaded.
				this.user = User;
				this.dbConn = user.Datenbankverbindung;

				mehrsprachenText = new MehrsprachenText();
                
                isnew = true;
            
            }
        #endregion

        #region Konstruktor AG Kopieren
        /// <summary>
        /// AG Kopieren
        /// </summary>
        /// <param name="AktAG"></param>
        public Ausschussgrund(Ausschussgrund AktAG)
			: this(AktAG.user)
		{
			// Only code and description are copied; linked texts are not. Because of the chained
			// constructor IsNew is true, so this Save inserts a new row.
			Code = AktAG.Code;
            Bezeichnung = AktAG.aBezAG;
            

            Save();
		}
        #endregion

        #region Konstruktor mit Datenbankabfrage
        /// <summary>
        /// Lädt einen bestehenden Ausschussgrund
        /// </summary>
        /// <param name="AktAGID"></param>
        public Ausschussgrund(User User, int AktAGID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;

            // IsNew keeps its default false. If no row matches, the object keeps its default
            // values under this ID, and a later Save runs an update.
            AusschussgrundID = AktAGID;

            String SQLAbfr = "SELECT * FROM ausschussgrund "
                + "WHERE AusschussgrundID=" + AusschussgrundID.ToString();

            using (DataReaderEx Reader = dbConn.getResultReaderEx(SQLAbfr))
            {
                if (Reader.Read())
                {
                    #region Übernahme der Datensätze
                    Code = Reader.GetNullsafeString("aCode");
                    Bezeichnung = Reader.GetNullsafeString("aBez");
                    ATextAG = Reader.GetNullsafeString("aText");

                    // Sprachvarianten zum Speichern holen
                    sprachenAGID = Reader.GetNullsafeInt("TexteID");
                    // After these reads, a zero ID gets a fresh empty text object instead of a
                    // loaded one. A loaded record therefore always has two text objects, and Save
                    // can save them and write their IDs.
                    sprachenAGTextID = Reader.GetNullsafeInt("spAGTexteID");

                    // Lädt den Inhalt des AG/Fehler-Themas
                    sprachenAG = (sprachenAGID == 0) ? new MehrsprachenText() : SprachenAG;

                    // Lädt den Inhalt des Erklärungstextes
                    sprachenAGText = (sprachenAGTextID == 0) ? new MehrsprachenText() : SprachenAGText;

                    #endregion
                    Reader.Close();
                }
                else
                {
                    Reader.Close();
                }
            }
        }
        #endregion

        #region Speichern
        /// <summary>
        /// Speichert den aktuellen Ausschussgrund
        /// </summary>
        public void Save()
            {
                try
                {
                    dbConn.BeginTransaction();

                    ParameterArray Parameters =
                        new ParameterArray();

                    Parameters.Add(new Parameter("aCode", this.Code));
                    Parameters.Add(new Parameter("aBez", Bezeichnung));
                     // A new record whose text was never set writes the initial marker value to aText.
                     Parameters.Add(new Parameter("aText", ATextAG));
                    // The property may load the text lazily. The field is then saved before its ID
                    // is read, so a newly created text already has an ID when it goes into the
                    // row.
                    if (SprachenAG != null)
                    {
                        sprachenAG.Save();
                        Parameters.Add(new Parameter("TexteID", DatabaseLibrary.DB_Connection.NullsafeInt(sprachenAG.ID)));
                    }

                    if (SprachenAGText != null)
                    {
                        sprachenAGText.Save();
                        Parameters.Add(new Parameter("spAGTexteID", DatabaseLibrary.DB_Connection.NullsafeInt(sprachenAGText.ID)));
                    }



                    if (isnew)
                        {
                            // The insert returns the new key. Clearing isnew makes every later
                            // Save an update of that row.
                            this.AusschussgrundID = dbConn.InsertValues_ID("ausschussgrund", Parameters);
                            isnew = false;
                        }
                        else
                        dbConn.UpdateValues("ausschussgrund", "AusschussgrundID=" + AusschussgrundID.ToString(), Parameters);
                        dbConn.Commit();
                    modified = false;
                    }
                    catch (DatabaseLibrary.Base.ZephirDuplicateEntryException)
                    {
                        dbConn.Rollback();
                        // A duplicate entry is rolled back and reported in a message box but not
                        // rethrown. IsNew and Modified keep their previous values.
                        MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten:\r\n\r\n") + Sprachtools.Translate("Der Incoterm-Code '{0}' ist bereits vorhanden.", this.code),
                            Sprachtools.S_Fehler,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception Ex)
                    {
                        dbConn.Rollback();
                        // Any other failure is rolled back and passed on to the caller.
                        throw Ex;
                    }
                }
                #endregion

            #region Delete
            /// <summary>
                /// Löscht den Datensatz
                /// </summary>
            public void Delete()
                {
                    try
                    {
                        dbConn.BeginTransaction();
                        // The row is deleted before its linked texts; all of it commits or rolls
                        // back together.
                        String SQLAbfr = "DELETE FROM ausschussgrund WHERE AusschussgrundID=" + AusschussgrundID.ToString();
                        dbConn.nonquery(SQLAbfr);

                        // Texte löschen
                        MehrsprachenText mT = SprachenAG;

                        // Null when the record has no linked text, so no text is deleted then.
                        if (mT != null)
                        {
                            mT.Delete();
                        }
                        if (SprachenAGText != null)
                        {
                            SprachenAGText.Delete();
                        }

                        dbConn.Commit();
                        // Both flags are set only after a successful commit; on failure they stay
                        // unchanged.
                        deleted = true;
                        modified = false;

                    }
                    catch (Exception Ex)
                    {
                        dbConn.Rollback();
                        throw Ex;
                    }
                }
                #endregion
            #region Sonstige Methoden

            public void SetModified()
                {
                modified = true;
                }

            /// <summary>
            /// Gibt den Code des aktuellen Ausschussgrundes als Zeichenkette zurück
            /// </summary>
            /// <returns></returns>
            public override String ToString()
                {
                    return Code;
                }

                public void Reject()
                {
                    // A record that was never saved is discarded through Delete, which also sets
                    // Deleted; a stored record is only marked unmodified.
                    if (isnew)
                    {
                        this.Delete();
                    }
                    this.modified = false;

            }

            // Setzt den MehrsprachenText nur, wenn noch keiner vorhanden ist.
            public void SetMehrsprachenText(MehrsprachenText MSPT)
                {
                    // For records made by the User constructor a text object already exists, so
                    // this call changes nothing for them.
                    if (mehrsprachenText == null)
                        mehrsprachenText = MSPT;
                }

                #endregion

            #region Statische Methoden

                public static bool ConfirmInDB(int ID)
                {
                    // Uses the current user's connection instead of a passed-in user; true when
                    // the query returns any value.
                    DB_Connection dbConn = User.Current.Datenbankverbindung;
                    return dbConn.getScalar("SELECT AusschussgrundID FROM ausschussgrund WHERE AusschussgrundID=" + ID.ToString()) != null;
                }

                /// <summary>
                /// Lädt einen Ausschussgrund anhand des Matchcodes.
                /// </summary>
                /// <param name="Matchcode"></param>
                /// <returns></returns>
                public static Ausschussgrund LadenFromMatchcode(User User, String Matchcode)
                {
                    // Exact match on the code column; a null result means no row and raises an
                    // ApplicationException.
                    String id = User.Datenbankverbindung.gettext("SELECT AusschussgrundID FROM ausschussgrund WHERE aCode=" + DbTools.ValueToDBValue(Matchcode));

                    if (id == null)
                        throw new ApplicationException(Sprachtools.Translate("Die Auschussgrund mit dem Incoterm-Code '{0}' konnte nicht gefunden werden.", Matchcode));

                    return new Ausschussgrund(User, System.Convert.ToInt32(id));
                }

                public static Ausschussgrund LadenOderErstellen(User User, String aBezAG)
                {
                    // ToUpper applies to the converted value, so "cpt" matches a stored code
                    // "CPT". The description is compared unchanged.
                    object obj = User.Datenbankverbindung.getScalar("SELECT AusschussgrundID FROM ausschussgrund WHERE aBez=" + DbTools.ValueToDBValue(aBezAG) + " OR aCode=" + DbTools.ValueToDBValue(aBezAG).ToUpper());

                    if (obj == null)
                    {
                        Ausschussgrund i = new Ausschussgrund(User);

                        // Case-sensitive: only exactly "CPT" gets the translated description and
                        // the code. Any other input becomes the description, and the code stays
                        // empty.
                        if (aBezAG == "CPT")
                        {
                            i.Bezeichnung = Sprachtools.Translate("Fracht bezahlt bis");
                            i.code = aBezAG;
                        }

                        else
                            i.Bezeichnung = aBezAG;
                        // The text object is dropped before the new record is inserted.
                        i.mehrsprachenText = null;
                        i.Save();
                        return i;
                    }
                    else
                        return new Ausschussgrund(User, System.Convert.ToInt32(obj));
                }
            #endregion
        }
    }
