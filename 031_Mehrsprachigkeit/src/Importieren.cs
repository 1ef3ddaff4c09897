/*
 * Imports a language file (plain XML, or bzip2-compressed XML when the name ends in .xml.bz2) into
 * the language tables stringkey, sprachstring, mandantensprache, stringkeysourcefiles and
 * sprachstringfile, and returns the MandantenspracheID of the imported language. Import opens a
 * transaction and calls _Import. _Import first calls _ReadXMLDatei, which fills the header fields
 * and the two dictionaries, then finds or creates the language row, compares versions and matches
 * every XML entry to a stringkey row by CRC32 or by a converted key. After the matching, _Import
 * writes texts and flags and, for language 1, rewrites the source-file cross-references. For
 * languages other than 1, each translation first goes through Plausi_Scanner_POST and Kompressor,
 * and the user may correct it in a FehlerForm. The progress dialog that _Import creates is closed
 * only in the finally block of Import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Diagnostics;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Bzip2;

namespace Mehrsprachigkeit
{
    /// <summary>
    /// Holds the state of one import: the parsed XML entries, the language header values and the
    /// resolved language ID. _ReadXMLDatei clears both dictionaries and importISO_639_2B, but
    /// importSprache, importCultureName, importSpracheBezeichnung and the version fields are only
    /// overwritten when the new file contains the matching element.
    /// </summary>
    public class Importieren
    {
        /// <summary>
        /// Maps each FileID from a StringFileKey element to its path; when an ID appears twice, the
        /// first path read is kept.
        /// </summary>
        private Dictionary<Int32, string> dictSourcePathXML;
        /// <summary>
        /// The XML entries keyed by aKey; a second entry with the same aKey makes Add throw, which
        /// aborts reading the whole file.
        /// </summary>
        private Dictionary<string, SprachTupel> dictStringKeyXML;

        /// <summary>
        /// Created at the start of the key loop in _Import and closed and reset to null by Import,
        /// whether or not the import succeeds.
        /// </summary>
        private ProgressDialog3 progressDlg;

        /// <summary>
        /// Text content of the aSprache element; used to look up glSprachID and shown in the
        /// progress text.
        /// </summary>
        private String importSprache;
        private String importISO_639_2B;
        /// <summary>
        /// CultureName attribute of aSprache; when it is non-empty it is the first criterion for
        /// finding an existing language row.
        /// </summary>
        private String importCultureName;
        /// <summary>
        /// Text of the aBezeichnung element; used for the fallback LIKE search, for a new row's
        /// aBezeichnung and for the JSON written at the end of _Import.
        /// </summary>
        private string importSpracheBezeichnung;
        /// <summary>
        /// Set to New when the mandant's version is higher than the file's 64-bit version, and to
        /// Updated when it is lower; when both are equal it keeps its earlier value.
        /// </summary>
        private FlagX permanentFlags;

        public static FlagX ignoreFlags = FlagX.Nodelete_postdelete_predelete;

        /// <summary>
        /// Separator between table name and column name in source paths of the form
        /// datenbank\table•column.
        /// </summary>
        private static char sep1 = '•';
        private static char sep2 = '»';
        
        /// <summary>
        /// Both versions are built from the dotted aVersion text with different weights per
        /// component; see the aVersion branch of _ReadXMLDatei.
        /// </summary>
        private int importVersion_I32;
        private Int64 importVersion_I64;

        /// <summary>
        /// Result of the import; in this code ID 1 is the reference language whose keys every other
        /// language is filled from.
        /// </summary>
        private int mandSprachID;

		/// <summary>
		/// One StringKey element of the XML file, filled step by step while its attributes and
		/// child elements are read.
		/// </summary>
		class SprachTupel
		{
			/// <summary>
			/// FID child values. During the cross-reference sync, each FileID that matches an
			/// existing row is removed, so the FileIDs left in the list are the rows that still
			/// have to be inserted.
			/// </summary>
			public List<int> listFID;

			/// <summary>
			/// Parsed from the hexadecimal CRC32 attribute and 0 when the attribute is absent; it
			/// is the first lookup into the CRC index of stringkey.
			/// </summary>
			public uint kCRC32;
			public string aKey;
			public string aText;
			/// <summary>
			/// StringKeyID of the matched or newly created stringkey row; 0 means no row was
			/// matched, and such entries are skipped during the cross-reference sync.
			/// </summary>
			public int ID;
			/// <summary>
			/// Content of MasterText, or a copy of Text when no MasterText has been read yet;
			/// compared with land and bundesland names and used for key conversion in other
			/// languages.
			/// </summary>
			public string aMasterText;
			public int MaxPixel;
			public FlagX Flags;
			/// <summary>
			/// CRC32 attribute of the Text element, stored in sprachstring.hCRC32 together with the
			/// text.
			/// </summary>
			public uint tCRC32;

			public SprachTupel()
			{
				this.listFID = new List<int>();
			}
		}

        public Importieren()
        {
            this.importSprache = "";
            this.importISO_639_2B = "";
            this.importCultureName = "";
            this.importSpracheBezeichnung = "";

            // The capacities are only initial sizes; both dictionaries grow as needed.
            this.dictSourcePathXML = new Dictionary<Int32, string>(3000);
            this.dictStringKeyXML = new Dictionary<string, SprachTupel>(20000);
        }  // cTor
        public string ISO639_2B
        {
            get { return this.importISO_639_2B; }
        }
        public string CultureName
        {
            get { return this.importCultureName; }
        }
        public int MandSprachID
        {
            get { return this.mandSprachID; }
        }
        /// <summary>
        /// Valid after an import; it returns the aBezeichnung text of the last file read.
        /// </summary>
        public string Eigenesprache
        {
            get { return this.importSpracheBezeichnung; }
        }
        public string Standardsprache
        {
            get { return this.importSprache; }
        }

        /// <summary>
        /// Does the import inside the caller's transaction and returns the MandantenspracheID;
        /// Sprachname receives the file's aBezeichnung. The steps run in a fixed order: read the
        /// XML, resolve the language row, settle versions, make sure the language has sprachstring
        /// rows for the reference keys, index stringkey and sprachstring in memory, then handle
        /// each XML key. After that, language 1 gets flag, source-file and cross-reference updates,
        /// and finally the aBezeichnung JSON of the language row is rewritten.
        /// </summary>
        int _Import(string Datei, out string Sprachname)
        {
            // Dictionary der Tabellenobjekte um die Bezeichnung in Eigensprache zu aktualisieren
            Fenvito.Dal.Schema.Tables tables = typeof(Fenvito.Dal.Schema.Tables).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0].Invoke(null) as Fenvito.Dal.Schema.Tables;
            // Caches, per source path, the lowercase table name, the column and the primary-key
            // column, so that reflection on the Tables schema runs once per path; an entry is
            // added only when the table field exists.
            Dictionary<String, String[]> dictSpecial = new Dictionary<string, string[]>();

            // Reset so that an ID from an earlier import on the same instance is not reused when
            // the lookups below fail.
            this.mandSprachID = 0;
            int SprachID = 0;
            int nKeyID = 0;
            int Version = 0;

            ISOcode coden = new ISOcode("ger");
            String isoSpracheBzw = User.Current.ISO639_2B.ToString();

            DB_Connection dbConn = User.Current.Datenbankverbindung;
            // Must run before anything else, because every later step reads the header fields and
            // dictionaries it fills; a read error propagates, and Import then rolls back the
            // transaction.
            this._ReadXMLDatei(Datei);
            Sprachname = this.importSpracheBezeichnung;

            // Keeps all language rows in memory; besides the culture lookup, it drives the loop
            // that inserts one sprachstring row per language for each newly created key.
            DatabaseLibrary.ZephirDataTable dt_MandSprachen = new DatabaseLibrary.ZephirDataTable(dbConn, "SELECT MandantenspracheID,Version,aCultureName FROM mandantensprache");
            // SprachID is needed only when a new mandantensprache row has to be inserted below.
            SprachID = Convert.ToInt32(dbConn.getScalar("SELECT glSprachID FROM sprache WHERE aSprache=" + DbTools.ValueToDBValue(importSprache)));

            {
                // The culture name is tried first; an empty culture name, or one with no matching
                // row, falls through to the search by description.
                if (!string.IsNullOrEmpty(importCultureName) && dt_MandSprachen.Locate("aCultureName", importCultureName))
                {
                    this.mandSprachID = dt_MandSprachen.GetInt32("MandantenspracheID");
                    Version = dt_MandSprachen.GetInt32("Version");
                    // A stored version of int.MaxValue is treated as 0, so that a file of any
                    // version counts as not older than the database.
                    if (Version == int.MaxValue)
                    {
                        Version = 0;
                    }
                }
                else
                {
                    // Passende Eigensprache suchen
                    System.Collections.IList row = dbConn.getSingleRow_Raw("SELECT MandantenspracheID,Version FROM mandantensprache WHERE aBezeichnung LIKE " + DbTools.ValueToDBValue("%\"___\":\"" + this.importSpracheBezeichnung + "\"%"));
                    // The LIKE pattern finds the description as the value of any three-character
                    // key in the stored JSON; for example %"___":"Deutsch"% matches
                    // "ger":"Deutsch". No row means the language is new.
                    if (row == null)
                    {
                        // The new row gets the file's version. The local Version is set to 0 so
                        // that the same-version branch below runs, and Resync reloads
                        // dt_MandSprachen so that the new row is included in the per-language
                        // insert loop.
                        this.mandSprachID = dbConn.InsertValues_ID("mandantensprache",
                            new Parameter("SprachID", SprachID),
                            new Parameter("aBezeichnung", this.importSpracheBezeichnung),
                            new Parameter("aCultureName", importCultureName),
                            new Parameter("ISO639_2B", this.importISO_639_2B),
                        	new Parameter("Version", this.importVersion_I32));
                        dt_MandSprachen.Resync();
                        Version = 0;
                    }
                    else
                    {
                        // Column order follows the SELECT: index 0 is MandantenspracheID and index
                        // 1 is Version.
                        this.mandSprachID = Convert.ToInt32(row[0]);
                        Version = Convert.ToInt32(row[1]);
                    }
                }
            }  // Prüfe Version aus XML-Datei mit DB-Version der Sprache

            // Compares the mandant's full version, converted to a long, with the 64-bit file
            // version; the result only sets permanentFlags.
            var v_dbZephirVersion = Mandant.ZephirVersionAsLong(User.Current.Mandant.ZephirFullVersion, true);
            if (v_dbZephirVersion > this.importVersion_I64)
            {
                this.permanentFlags = FlagX.New;
            }
            else if (v_dbZephirVersion < this.importVersion_I64)
            {
                this.permanentFlags = FlagX.Updated;
            }

            bool importSameVersion;
            // importSameVersion is true whenever the stored version is not greater than the file
            // version. For example, stored 30100000 and file 30215007 give true, which raises the
            // stored version to the file's version and masks aTextupdate of all strings of this
            // language with 0xB0.
            if (Version > this.importVersion_I32)
            {
                importSameVersion = false;
            }
            else
            {
                importSameVersion = true;
                int setVersion = this.importVersion_I32;

                dbConn.nonquery("UPDATE mandantensprache SET Version=" + setVersion.ToString() + " WHERE MandantenspracheID=" + this.mandSprachID.ToString());
                dbConn.nonquery("UPDATE sprachstring SET aTextupdate=aTextupdate & 0xB0 WHERE MandantenspracheID=" + this.mandSprachID.ToString());
            }

            // Only rows with aTextupdate 0 are counted. When there are none, NeueSpracheErstellen
            // gives the language one empty row per reference key; otherwise only the keys it lacks
            // are added.
            int cnt_Spr = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM sprachstring WHERE aTextupdate=0 AND MandantenspracheID=" + this.mandSprachID.ToString()));
            if (cnt_Spr == 0)
            {
                NeueSpracheErstellen(dbConn, this.mandSprachID);
            }
            else
            {
                // Wenn die Referenzsprache mehr Strings enthät wird die Sprache erweitert
                int cnt_Ref = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM sprachstring WHERE aTextupdate=0 AND MandantenspracheID=1"));
                // The LEFT JOIN with HAVING ID IS NULL keeps only reference rows that have no row
                // in this language. INSERT IGNORE skips any insert that would conflict with an
                // existing row.
                if (cnt_Spr < cnt_Ref)
                {
                    using (DataReaderEx dre = dbConn.getResultReaderEx("SELECT spGER.SprachStringID,spGER.StringKeyID,spFRN.StringKeyID AS ID FROM sprachstring spGER LEFT JOIN sprachstring spFRN ON spGER.StringKeyID=spFRN.StringKeyID AND spFRN.MandantenspracheID=" + this.mandSprachID.ToString() +
                            " WHERE spGER.aTextupdate=0 AND spGER.MandantenspracheID=1 HAVING ID IS NULL"))
                    {
                        while (dre.Read())
                        {
                            dbConn.nonquery("INSERT IGNORE INTO sprachstring (SprachStringID,StringKeyID,MandantenspracheID,aText,aTextupdate,aComment) VALUES (NULL," + dre.GetString("StringKeyID") + "," + this.mandSprachID.ToString() + ",'',0,NULL)");
                        }
                    }
                }
            }

            // Loads all of stringkey with an extra in-memory bAktiv column; all flags are cleared
            // here, and each XML entry that matches a row sets its flag again.
            var dt_StringKey = new ZephirDataTable(dbConn, "stringkey", "SELECT * FROM stringkey", new ColumnDescriptor[] { new ColumnDescriptor("bAktiv") }, "StringKeyID");
            // Maps a key CRC32 to its row cursor. A CRC found twice is marked -1, which later
            // forces a table search. For example, two rows with CRC 0x1A2B3C4D leave -1, while a
            // unique CRC leaves that row's cursor; CRC 0 is never indexed.
            SortedList<uint, int> hashDict = new SortedList<uint, int>();
            // colVersion is the ZpAv_Version column, separate from the Version column; it is
            // raised to importVersion_I32 whenever a key is matched or renamed.
            var colVersion = dt_StringKey.TryGetOrdinal("ZpAv_Version");
            var colCRC32 = dt_StringKey.GetOrdinal("hCRC32");
            var colAktiv = dt_StringKey.GetOrdinal("bAktiv");
            dt_StringKey.First();
            while (!dt_StringKey.EOF)
            {
                dt_StringKey[colAktiv] = false;
                var keyCRC32 = dt_StringKey.GetUInt32(colCRC32);
                if (keyCRC32!=0)
                {
                    if (hashDict.ContainsKey(keyCRC32))
                    {
                        hashDict[keyCRC32] = -1; // CRC32 des Keys kommt öfter vor. Suchen per Locate
                    }
                    else
                    {
                        hashDict.Add(keyCRC32, dt_StringKey.Cursor);
                    }
                }
                dt_StringKey.Next();
            }

            // Only rows of the imported language are loaded, each with an in-memory bAktiv flag.
            var dt_Sprachstring = new ZephirDataTable(dbConn, "sprachstring", "SELECT * FROM sprachstring WHERE MandantenspracheID=" + this.mandSprachID.ToString(), new ColumnDescriptor[] { new ColumnDescriptor("bAktiv") }, "SprachStringID");
            // Keyed by StringKeyID shifted left by 32 plus MandantenspracheID; for example key 5
            // in language 2 gives 21474836480 + 2 = 21474836482. A duplicate pair would make Add
            // throw.
            SortedList<Int64, Int32> dict_Sprachstring = new SortedList<Int64, Int32>(20000);

            // Cross-reference rows whose file path begins with datenbank followed by a backslash;
            // the loop further down checks this prefix again for each row it finds.
            var dt_Sprachstringfiles = new ZephirDataTable(dbConn, "SELECT ssf.StringKeyID,Filepath FROM sprachstringfile ssf JOIN stringkeysourcefiles sksf ON ssf.FileID=sksf.FileID WHERE sksf.Filepath LIKE 'datenbank\\\\\\%'");

            String key_land = null;
            String key_bound = null;
            String sqlLand = null;
            String sqlBoundLink = null;
            DatabaseLibrary.ZephirDataTable dt_Land = null;
            DatabaseLibrary.ZephirDataTable dt_Bundesland = null;

            ISOcode iso = new ISOcode(this.importISO_639_2B);
            // Only these three ISO codes have name columns in land and bundesland here; for
            // example fre selects aLandnameFRE and aBundnameFRE. For every other language dt_Land
            // and dt_Bundesland stay null, and references to land or bundesland are skipped.
            if (importISO_639_2B == "eng" || importISO_639_2B == "spa" || importISO_639_2B == "fre")
            {
                var langSpec = "aLandname" + importISO_639_2B.ToUpper();
                key_land = "UPDATE land SET " + langSpec + "=";
                sqlLand = "SELECT aLandname," + langSpec + " FROM land";
                dt_Land = new DatabaseLibrary.ZephirDataTable(dbConn, sqlLand);

                langSpec = "aBundname" + importISO_639_2B.ToUpper();
                key_bound = "UPDATE bundesland SET " + langSpec + "=";
                sqlBoundLink = "SELECT aBundname," + langSpec + " FROM bundesland";
                dt_Bundesland = new DatabaseLibrary.ZephirDataTable(dbConn, sqlBoundLink);
            }

            {
                colAktiv = dt_Sprachstring.GetOrdinal("bAktiv");
                var colStringKeyID = dt_Sprachstring.GetOrdinal("StringKeyID");
                var colMandantenspracheID = dt_Sprachstring.GetOrdinal("MandantenspracheID");
                dt_Sprachstring.First();
                while (!dt_Sprachstring.EOF)
                {
                    // Same composite key as used for the lookups in the key loop; the row's cursor
                    // is stored so that a match can jump straight to it.
                    var key = (dt_Sprachstring.GetInt64(colStringKeyID) << 32) + dt_Sprachstring.GetInt64(colMandantenspracheID);
                    dict_Sprachstring.Add(key, dt_Sprachstring.Cursor);
                    dt_Sprachstring[colAktiv] = false;  // Datensatz-Aktiv-Flags rücksetzen
                    dt_Sprachstring.Next();
                }
            }

            // Starts with every StringKeyID; each matched key is removed. For language 1 with
            // importSameVersion, the list is cleared and rebuilt after the loop.
            List<int> keyIDs = dbConn.getSingleColumn_Int32("SELECT StringKeyID FROM stringkey");
            List<int> spracheIDs = dbConn.getSingleColumn_Int32("SELECT SprachStringID FROM sprachstring WHERE MandantenspracheID=" + this.mandSprachID.ToString());

            // The loop assigns into dictStringKeyXML, so it enumerates a copy of the keys instead
            // of the dictionary itself.
            string[] _keyListXML = new string[this.dictStringKeyXML.Count];
            this.dictStringKeyXML.Keys.CopyTo(_keyListXML, 0);

            colAktiv = dt_StringKey.GetOrdinal("bAktiv");

            {
                // The text and the bar are updated every tenth key. Each PerformStep adds 10 on a
                // scale whose maximum is the key count, and DoEvents lets the window repaint
                // during the long loop.
                int progressStep = 10;
                int idx = -1;
                int numItems = _keyListXML.Length;
                int k = 10;
                this.progressDlg = new ProgressDialog3();
                this.progressDlg.SetMinimum(0);
                this.progressDlg.SetMaximum(_keyListXML.Length);
                this.progressDlg.SetValue(0);
                this.progressDlg.SetStep(progressStep);
                this.progressDlg.ShowCancelButton = false;
                this.progressDlg.Show(ZephirBaseForm4.MainWindow);
                var mess = Sprachtools.Translate("Sprachimport") + ": " + this.importSprache + "\r\n";

                foreach (string strKey in _keyListXML)
                {
                    ++idx;
                    if (idx % progressStep == 0)
                    {
                        this.progressDlg.SetText(mess + String.Format(Sprachtools.Translate("Datensatz {0} von {1} verarbeitet.", idx, numItems)));
                        this.progressDlg.PerformStep();
                        Application.DoEvents();
                    }

                    // The entry object is taken from the dictionary, so changes to its ID and
                    // aText are also seen later by the cross-reference sync.
                    SprachTupel newLangString = this.dictStringKeyXML[strKey];
                    nKeyID = 0;
                    int setVersion = 1;

                    bool foundKey = false;
                    bool keyErledigt = false;
                    if (setVersion != 0)
                    {
                        // Each pass first tries the CRC index. If that fails, it tries the three
                        // key conversions; a hit renames the row and repeats the loop with
                        // foundKey set, so the positioned row is then handled. The loop ends with
                        // keyErledigt true once a row is handled, or with false when no row can be
                        // found.
                        while (true)
                        {
                            // k is reused here as the cursor from the CRC index.
                            bool locateKey = hashDict.TryGetValue(newLangString.kCRC32, out k);
                            if (locateKey)
                            {
                                if (k == -1)
                                {
                                    // A CRC shared by several rows is searched in the table
                                    // instead of being read from the index.
                                    locateKey = (dt_StringKey.Locate2("hCRC32", newLangString.kCRC32, true));
                                }
                                else
                                {
                                    dt_StringKey.MoveTo(k);
                                }
                            }

                            if (foundKey || locateKey)
                            {
                                foundKey = false;

                                // Marks the row as present in the file; for language 1, rows left
                                // unmarked are flagged New after the loop.
                                dt_StringKey[colAktiv] = true;

                                nKeyID = dt_StringKey.GetInt32("StringKeyID");
                                keyIDs.Remove(nKeyID);
                                newLangString.ID = nKeyID;

                                // Suche nach Keys in der DB ....................
                                if (dict_Sprachstring.TryGetValue((Convert.ToInt64(nKeyID) << 32) + this.mandSprachID, out k) && k != -1)
                                {
                                    // Text is compared and written only when this language already
                                    // has a sprachstring row for the key; no row is inserted here.
                                    dt_Sprachstring.MoveTo(k);
                                    // The plausibility check and the reference updates run only
                                    // for languages other than 1, and only when both the master
                                    // text and the translation are non-empty.
                                    if (this.mandSprachID != 1)
                                    {   // Fremdsprache !! --------------------------------------------------
                                        //  Plausi-Scan, der unerwünschte Änderungen finden soll
                                        String DeutschString = newLangString.aMasterText;
                                        if (!String.IsNullOrEmpty(DeutschString) && !String.IsNullOrEmpty(newLangString.aText))
                                        {
                                            String FremdspracheString = newLangString.aText.Trim();

                                            // The call can change FremdspracheString through
                                            // Kompressor even when it reports no error, so the
                                            // text written later may differ from the XML.
                                            var errHelper = Plausi_Scanner_POST(DeutschString, ref FremdspracheString);
                                            if (errHelper != null)
                                            {
                                                // The progress dialog is hidden while the modal form
                                                // is open. Cancel ends this key without writing its
                                                // text or flags, although the row's bAktiv flag is
                                                // already set and its ID is already removed from
                                                // keyIDs.
                                                using (FehlerForm frm = new FehlerForm())
                                                {
                                                    frm.lbMeldung.Text = errHelper.Hinweis;
                                                    frm.tbDeutsch.Text = errHelper.Deutsch;
                                                    frm.tbFremdsprache.Text = errHelper.Fremdsprache;
                                                    frm.TopMost = true;
                                                    this.progressDlg.Hide();
                                                    DialogResult dr = frm.ShowDialog(ZephirBaseForm4.MainWindow);
                                                    this.progressDlg.Show();
                                                    if (dr == DialogResult.Cancel)
                                                    {
                                                        keyErledigt = true;
                                                        break;
                                                    }

                                                    // With any result other than Cancel, the trimmed
                                                    // text from the form replaces the translation.
                                                    FremdspracheString = frm.tbFremdsprache.Text.Trim();
                                                }
                                            }

                                            // The corrected text replaces aText so that the
                                            // sprachstring comparison below writes it.
                                            if (newLangString.aText != FremdspracheString)
                                            {
                                                newLangString.aText = FremdspracheString;
                                                this.dictStringKeyXML[newLangString.aKey] = newLangString;
                                            }

                                            // Bestehende Referenzen in andere Tabellen aktualisieren --------------------------
                                            bool @again = true;
                                            // The third argument is true only on the first search
                                            // and false for every later one. The loop stops when
                                            // no further row is found for this key or when the
                                            // found path does not start with datenbank\.
                                            while (dt_Sprachstringfiles.Locate2("StringKeyID", newLangString.ID.ToString(), @again) && dt_Sprachstringfiles.GetString(1).StartsWith("datenbank" + @"\"))
                                            {
                                                String filePath = dt_Sprachstringfiles.GetString(1);
                                                if (filePath.StartsWith("datenbank" + @"\" + "land"+sep1))  // datenbank\land?aLandname. datenbank/land?aLandname.
                                                {
                                                    // Updates only when a land row has the master text
                                                    // as its name and a different value in the language
                                                    // column. For example, master Frankreich and
                                                    // translation France set aLandnameFRE to France
                                                    // where aLandname is Frankreich; an empty
                                                    // translation writes NULL.
                                                    if (dt_Land != null && dt_Land.Locate("aLandname", newLangString.aMasterText) && dt_Land.GetString(1) != FremdspracheString)
                                                    {
                                                        try
                                                        {
                                                            string val = FremdspracheString;
                                                            dbConn.EnableExceptions();
                                                            // EnableExceptions is called before each statement,
                                                            // and any exception is caught and ignored, so a
                                                            // failed update leaves the value unchanged and the
                                                            // import continues.
                                                            dbConn.nonquery(key_land + DbTools.ValueToDBValue(val == "" ? DBNull.Value : val) + " WHERE aLandname=" + DbTools.ValueToDBValue(newLangString.aMasterText));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                else if (filePath.StartsWith("datenbank" + @"\" + "bundesland"+sep1))  // datenbank\bundesland?aBundname. datenbank/bundesland?aBundname.
                                                {
                                                    // Same rule as for land, using the aBundname column
                                                    // and the bundesland name column of the language.
                                                    if (dt_Bundesland != null && dt_Bundesland.Locate("aBundname", newLangString.aMasterText) && dt_Bundesland.GetString(1) != FremdspracheString)
                                                    {
                                                        try
                                                        {
                                                            string val = FremdspracheString;
                                                            dbConn.EnableExceptions();
                                                            dbConn.nonquery(key_bound + DbTools.ValueToDBValue(val == "" ? DBNull.Value : val) + " WHERE aBundname=" + DbTools.ValueToDBValue(newLangString.aMasterText));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                else if (filePath.StartsWith("datenbank" + @"\"))  // datenbank\tabelle?spalte. datenbank/tabelle?spalte.
                                                {
                                                    // Resolves table, column and primary key from the
                                                    // path. For example,
                                                    // datenbank\mandanten_sprache•aBezeichnung splits
                                                    // into mandanten_sprache and aBezeichnung, the words
                                                    // become MandantenSprache, that name is looked up as
                                                    // a public static field of Tables, and
                                                    // mandantensprache is cached with its primary-key
                                                    // column.
                                                    try
                                                    {
                                                        string[] keys;
                                                        string tab = null;
                                                        string col, pk = null;

                                                        // A cached path skips the splitting and the
                                                        // reflection.
                                                        if (dictSpecial.TryGetValue(filePath, out keys))
                                                        {
                                                            tab = keys[0];
                                                            col = keys[1];
                                                            pk = keys[2];
                                                        }
                                                        else
                                                        {
                                                            var tmp = filePath.Split('\\')[1].Split(sep1);
                                                            // A segment without the separator yields a single
                                                            // part, so nothing is resolved for that path.
                                                            if (tmp.Length > 1)
                                                            {
                                                                // Tabellenname auf Backingfield abbilden
                                                                string[] mehrtabworte = (tmp[0]).Split('_');
                                                                tab = "";
                                                                foreach (string wtab in mehrtabworte)
                                                                {
                                                                    // An empty word, for example from two underscores in
                                                                    // a row, makes wtab[0] throw; the catch below writes
                                                                    // the exception to Trace.
                                                                    tab += wtab[0].ToString().ToUpper() + wtab.Substring(1);
                                                                }

                                                                col = tmp[1];


                                                                var field = typeof(Fenvito.Dal.Schema.Tables).GetField(tab, BindingFlags.Static | BindingFlags.Public);
                                                                // Without a matching field, pk stays null and
                                                                // nothing is cached, so the same path is resolved
                                                                // again the next time it appears.
                                                                if (field==null)
                                                                {
                                                                    pk = null;
                                                                }
                                                                else
                                                                {
                                                                    pk = (field.GetValue(tables) as DatabaseLibrary.Dal.Table).PrimaryKey.ColumnName;
                                                                    tab = tab.ToLower();
                                                                    dictSpecial.Add(filePath, new String[] { tab, col, pk });
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception x)
                                                    {
                                                        Trace.WriteLine(x);
                                                    }
                                                }

                                                // From now on, the search continues from the current
                                                // row instead of starting again.
                                                again = false;
                                            }
                                        }
                                    } // Mandantenprache != 1 ------------------------------------------------------------

                                    // Text and text CRC are written only when the stored text
                                    // differs; Update(false) saves the row at once.
                                    if (dt_Sprachstring.GetString("aText") != newLangString.aText)
                                    {
                                        dt_Sprachstring["aText"] = newLangString.aText;
                                        dt_Sprachstring["hCRC32"] = newLangString.tCRC32;
                                        dt_Sprachstring.Update(false);
                                    }
                                }

                                // When the New bit is set in Version, it is cleared. A Version of
                                // exactly 0xFFFF becomes 0 instead.
                                var transNextVersion = dt_StringKey.GetInt32("Version");
                                var transVersion = transNextVersion;
                                var flags = newLangString.Flags;
                                if ((transVersion & (int)FlagX.New) != 0)
                                {
                                    dt_StringKey["Version"] = transVersion == 0xFFFF ? 0 : transVersion & ~(int)FlagX.New;
                                }

                                // The ZpAv_Version column only ever moves up to the file version,
                                // never down.
                                if (dt_StringKey.GetInt32(colVersion) < this.importVersion_I32)
                                {
                                    dt_StringKey[colVersion] = this.importVersion_I32;
                                }
                                keyErledigt = true;
                                break;
                            }

                            // Keys longer than two characters whose second character is
                            // Sprachtools.pilcrow are never matched by text, so for them a CRC
                            // miss means no row is found.
                            if (newLangString.aKey.Length > 2 && newLangString.aKey[1] == Sprachtools.pilcrow)
                            {
                                foundKey = false;
                            }
                            else
                            {
                                // Language 1 converts its own text, other languages convert the
                                // master text. The old, the second and then the V3 conversion are
                                // tried in that order until one finds a row; an empty text finds
                                // none.
                                String aText = this.mandSprachID == 1 ? newLangString.aText : newLangString.aMasterText;
                                if (String.IsNullOrEmpty(aText))
                                {
                                    foundKey = false;
                                }
                                else
                                {
                                    String aKey = Sprachtools._KeyKonvertieren2_OLD(aText);
                                    foundKey = dt_StringKey.Locate("aKey", aKey);
                                    if (!foundKey)
                                    {
                                        aKey = Sprachtools._KeyKonvertieren2(aText);
                                        foundKey = dt_StringKey.Locate("aKey", aKey);
                                        if (!foundKey)
                                        {
                                            aKey = Sprachtools.KeyKonvertieren_V3(aText);
                                            foundKey = dt_StringKey.Locate("aKey", aKey);
                                        }
                                    }
                                }
                            }
                            // When no row is found, the loop ends with keyErledigt still false,
                            // and the code after the loop decides whether to create a key.
                            if (foundKey == false)
                            {
                                break;
                            }
                            else
                            {
                                // The found row takes the file's aKey and the file version, and
                                // the loop runs again to handle it as a match.
                                if (dt_StringKey.GetString("aKey") != newLangString.aKey)
                                {
                                    dt_StringKey["aKey"] = newLangString.aKey;
                                    dt_StringKey[colVersion] = this.importVersion_I32;
                                }
                            }
                        }
                    }

                    if (keyErledigt)
                        continue;

                    // New stringkey rows are created only for language 1 and only when the file is
                    // not older than the stored version; in every other case an unmatched key only
                    // has flags adjusted.
                    if (this.mandSprachID == 1 && importSameVersion)
                    {
                        dt_StringKey.AddRow();

                        dt_StringKey["aKey"] = newLangString.aKey;
                        dt_StringKey["Version"] = 0;
                        dt_StringKey["MaxPixelBreite"] = newLangString.MaxPixel;
                        dt_StringKey["Version"] = newLangString.Flags;
                        dt_StringKey[colAktiv] = true;
                        dt_StringKey["hCRC32"] = newLangString.kCRC32;
                        if (dt_StringKey.GetInt32(colVersion) < this.importVersion_I32)
                        {
                            dt_StringKey[colVersion] = this.importVersion_I32;
                        }
                        dt_StringKey.Update(false);
                        // StringKeyID is read only after Update has stored the new row.
                        nKeyID = dt_StringKey.GetInt32("StringKeyID");
                        newLangString.ID = nKeyID;

                        // Inserts one sprachstring row per language row with aTextupdate 0xFFFF.
                        // Only the imported language gets the text and its CRC; the others get an
                        // empty text and CRC 0. An exception stops the remaining inserts for this
                        // key without a message.
                        try
                        {
                            dt_MandSprachen.First();
                            while (!dt_MandSprachen.EOF)
                            {
                                dbConn.EnableExceptions();
                                var parameterArray = new ParameterArray();
                                // Column 0 of dt_MandSprachen is MandantenspracheID, as in its
                                // SELECT.
                                parameterArray.Add(new Parameter("MandantenspracheID", dt_MandSprachen.GetString(0)));
                                parameterArray.Add(new Parameter("StringKeyID", nKeyID));
                                parameterArray.Add(new Parameter("aTextupdate", 0xFFFF));
                                var parameterList = parameterArray;
                                if (dt_MandSprachen.GetInt32(0) == this.mandSprachID)
                                {
                                    parameterList.Add(new Parameter("aText", newLangString.aText));
                                    parameterList.Add(new Parameter("hCRC32", newLangString.tCRC32));
                                }
                                else
                                {
                                    parameterList.Add(new Parameter("aText", ""));
                                    parameterList.Add(new Parameter("hCRC32", 0));
                                }
                                dbConn.InsertValues("sprachstring", (Parameter[])parameterList);
                                dt_MandSprachen.Next();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Cursor -1 means the table has no current row; then nothing is changed.
                        if (dt_StringKey.Cursor != -1)
                        {
                            if (mandSprachID == 1)
                            {
                                dt_StringKey["Version"] = (int)FlagX.New;
                            }
                            if (colVersion > -1 && dt_StringKey.GetInt32(colVersion) < this.importVersion_I32)
                            {
                                dt_StringKey[colVersion] = this.importVersion_I32;
                            }
                        }
                    }
                }

                // Saves every pending stringkey change from the loop at once: bAktiv flags,
                // renamed keys, versions and Version flags.
                dt_StringKey.Update(false);

                // Collects the keys of language 1 that did not appear in the file, skipping rows
                // whose Version is 0xFFFF or exactly the New flag.
                if (importSameVersion  && mandSprachID==1)
                {
                    keyIDs.Clear();
                    colAktiv = dt_StringKey.GetOrdinal("bAktiv");
                    var transOrdinal = dt_StringKey.GetOrdinal("Version");
                    var colStringID = dt_StringKey.GetOrdinal("StringKeyID");
                    dt_StringKey.First();
                    while (!dt_StringKey.EOF)
                    {
                        if (dt_StringKey.GetBoolean(colAktiv) == false && dt_StringKey.GetInt32(transOrdinal) != 0xFFFF && dt_StringKey.GetInt32(transOrdinal) != (int)FlagX.New)
                        {
                            keyIDs.Add(dt_StringKey.GetInt32(colStringID));
                        }
                        dt_StringKey.Next();
                    }
                }

                // Sets the New bit in batches of at most 100 IDs. For example, 250 IDs give the
                // ranges 0 to 99, 100 to 199 and 200 to 249, while count falls from 250 to 150, 50
                // and then -50.
                if (importSameVersion && mandSprachID==1 && keyIDs.Count > 0)
                {
                    int count = keyIDs.Count;
                    string sql = "UPDATE stringkey SET Version=Version | {0} WHERE StringKeyID IN {1}";
                    int idx1 = 0;
                    while (count > 0)
                    {
                        dbConn.nonquery(string.Format(sql, (int)FlagX.New, DbTools.Tuple2String(keyIDs.GetRange(idx1, count > 100 ? 100 : count))));
                        count -= 100;
                        idx1 += 100;
                    }
                }


                // Other languages get an empty row for every reference key they lack whose
                // reference row has aTextupdate of at most 1; unlike the SQL above, this query
                // uses a parameter for the language ID.
                if (this.mandSprachID != 1)
                {
                    // Stringkeys zu neue Sprachstrings hinzufügen ...........
                    List<Int32> verwaisteKeys = dbConn.getSingleColumn_Int32("SELECT sp1.StringKeyID FROM sprachstring sp1 LEFT JOIN sprachstring sp2 ON sp1.StringKeyID=sp2.StringKeyID AND sp2.MandantenspracheID=@MandSprachID WHERE sp1.MandantenspracheID=1 AND sp2.StringKeyID IS NULL AND sp1.aTextupdate<=1", new Parameter("MandSprachID", this.mandSprachID));
                    if (verwaisteKeys.Count > 0)
                    {
                        foreach (Int32 keyID in verwaisteKeys)
                        {
                            dbConn.InsertValues("sprachstring", new Parameter("MandantenspracheID", mandSprachID), new Parameter("aText", ""), new Parameter("StringKeyID", keyID));
                        }
                    }
                }

                // Only language 1 rewrites the source-file tables, and only when the file listed
                // at least one StringFileKey.
                if (this.mandSprachID == 1 && dictSourcePathXML.Count > 0)
                {
                    // StringKeySource File erledigen
                    var dt_Files = new ZephirDataTable(dbConn, "stringkeysourcefiles", "SELECT * FROM stringkeysourcefiles", new ColumnDescriptor[] { new ColumnDescriptor("bAktiv") }, false, "FileID");
                    // Mark and sweep: all flags are cleared, each file from the XML is marked or
                    // added, and the rows left unmarked are deleted.
                    colAktiv = dt_Files.GetOrdinal("bAktiv");
                    dt_Files.First();
                    while (!dt_Files.EOF)
                    {
                        dt_Files[colAktiv] = false;  // Datensatz-Aktiv-Flags rücksetzen
                        dt_Files.Next();
                    }

                    foreach (int key in dictSourcePathXML.Keys)
                    {
                        // An existing FileID is only marked; its stored Filepath is kept as it is.
                        if (dt_Files.Locate("FileID", key.ToString()))
                        {
                            dt_Files[colAktiv] = true;
                        }
                        else
                        {
                            dt_Files.AddRow();
                            dt_Files["FileID"] = key;
                            dt_Files["Filepath"] = dictSourcePathXML[key];
                            dt_Files[colAktiv] = true;
                        }
                    }
                    // No Next follows DeleteRow, so this loop relies on DeleteRow leaving the
                    // cursor on the following row.
                    dt_Files.First();
                    while (!dt_Files.EOF)
                    {
                        if (dt_Files.GetBoolean(colAktiv))
                        {
                            dt_Files.Next();
                        }
                        else
                        {
                            dt_Files.DeleteRow();
                        }
                    }
                    dt_Files.Update(false);

                    // StringKey2SourceFile erledigen
                    Dictionary<Int32, List<Int32>> dictStringKeyID = new Dictionary<int, List<int>>();
                    // The cross-reference rows are ordered by StringKeyID and FileID.
                    // dictStringKeyID groups the cursors of all rows of each StringKeyID, so the
                    // rows of one key can be visited without a search.
                    var dt_XRef = new ZephirDataTable(dbConn, "sprachstringfile", "SELECT StringKeyID,FileID FROM sprachstringfile ORDER BY StringKeyID,FileID", new ColumnDescriptor[] { new ColumnDescriptor("bAktiv") }, "StringKeyID", "FileID");
                    colAktiv = dt_XRef.GetOrdinal("bAktiv");
                    var colStringID = dt_XRef.GetOrdinal("StringKeyID");
                    dt_XRef.First();
                    while (!dt_XRef.EOF)
                    {
                        Int32 SID = dt_XRef.GetInt32(colStringID);
                        List<Int32> sub;
                        if (!dictStringKeyID.TryGetValue(SID, out sub))
                        {
                            sub = new List<Int32>();
                            dictStringKeyID.Add(SID, sub);
                        }
                        sub.Add(dt_XRef.Cursor);
                        dt_XRef[colAktiv] = false;  // Datensatz-Aktiv-Flags rücksetzen
                        dt_XRef.Next();
                    }

                    List<Int32> ListCursor_To = null;
                    // For each entry with an ID, the existing rows whose FileID is listed are kept
                    // and consumed from listFID, and the FileIDs left over get new rows. For
                    // example, database files 3 and 7 with listFID 7 and 9 keep 7, delete 3 in the
                    // sweep and add 9.
                    foreach (string s in dictStringKeyXML.Keys)
                    {
                        SprachTupel registro = dictStringKeyXML[s];
                        if (registro.ID == 0)
                            continue;

                        int counter = 0;
                        if (dictStringKeyID.TryGetValue(registro.ID, out ListCursor_To))
                        {
                            if (ListCursor_To.Count == 0)
                                continue;
                            {   // eine oder mehr Ref Eingträge verhanden
                                dt_XRef.MoveTo(ListCursor_To[0]);
                                // Referenz zwischen Key und Datei prüfen und ggf erstellen
                                while (true)
                                {
                                    // Column 1 is FileID, as in the SELECT.
                                    Int32 FileID = dt_XRef.GetInt32(1);
                                    if (registro.listFID.Contains(FileID))
                                    {
                                        dt_XRef[colAktiv] = true;
                                        registro.listFID.Remove(FileID);
                                    }

                                    counter++;
                                    if (counter >= ListCursor_To.Count)
                                        break;
                                    dt_XRef.MoveTo(ListCursor_To[counter]);
                                }

                                foreach (int FID in registro.listFID)
                                {
                                    dt_XRef.AddRow();
                                    dt_XRef["FileID"] = FID;
                                    dt_XRef["StringKeyID"] = registro.ID;
                                    dt_XRef[colAktiv] = true;
                                }
                            }
                        }
                        else
                        {
                            // Without existing rows, every FileID of the entry gets a new row.
                            foreach (int FID in registro.listFID)
                            {
                                dt_XRef.AddRow();
                                if (registro.ID != 0)
                                {
                                    dt_XRef["StringKeyID"] = registro.ID;
                                    dt_XRef["FileID"] = FID;
                                    dt_XRef[colAktiv] = true;
                                }
                            }
                        }
                    }

                    // Same sweep as for the files: rows not confirmed by any XML entry are deleted
                    // before the table is saved.
                    dt_XRef.First();
                    while (!dt_XRef.EOF)
                    {
                        if (dt_XRef.GetBoolean(colAktiv))
                        {
                            dt_XRef.Next();
                        }
                        else
                        {
                            dt_XRef.DeleteRow();
                        }
                    }
                    dt_XRef.Update(false);
                }

                // Builds the language's display name as JSON keyed by ISO code: the current user's
                // language first, then each language row's own translation. Any language that
                // fails is skipped. The result is what the LIKE search at the start of the next
                // import looks for.
                var jsonBez = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B);
                jsonBez.SetString(Sprachtools.TranslateVar(this.importSpracheBezeichnung));

                foreach (int sprachID in dbConn.getSingleColumn_Int32("SELECT MandantenspracheID FROM mandantensprache"))
                {
                    try
                    {
                        var val = new Sprache(sprachID);
                        jsonBez.SetString(new ISOcode(val.ISO639_2B), Sprachtools.TranslateVar(val, this.importSpracheBezeichnung));
                    }
                    catch { }
                }

                dbConn.UpdateValues("mandantensprache", "MandantenspracheID=" + this.mandSprachID.ToString(), new Parameter("aBezeichnung", jsonBez.JSON));
            }

            return this.mandSprachID;
        }  // _import


        /// <summary>
        /// Parses the file into the header fields and the two dictionaries. The name is combined
        /// with Application.StartupPath, and Path.Combine returns the name unchanged when it is
        /// already rooted. A .xml.bz2 file is decompressed fully into memory, and the XmlResolver
        /// is null, so no external resources are loaded.
        /// </summary>
        void _ReadXMLDatei(String Datei)
        {
            char[] trimChars = new char[] { '\n', '\r', '\t' };


            this.importISO_639_2B = "";
            this.dictStringKeyXML.Clear();
            this.dictSourcePathXML.Clear();

            String aFilePath = Path.Combine(Application.StartupPath, Datei);
            XmlTextReader xml = null;
            try
            {
                if (aFilePath.EndsWith(".xml.bz2"))
                {
                    xml = new XmlTextReader(new MemoryStream(BzipStream.Decompress(File.ReadAllBytes(aFilePath))));
                }
                else
                {
                    xml = new XmlTextReader(aFilePath);
                }
                xml.XmlResolver = null;
            }
            catch (Exception x)
            {
                // A file that cannot be opened is reported and leaves the dictionaries empty. The
                // error is then passed on to the caller.
                MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}",aFilePath,x.Message) , Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

            // XML Datei einlesen
            try
            {
                bool useupdateMaster = false;
                bool bisInnerEnd = false;
                SprachTupel sprachEintrag = null;
                // sprachEintrag null means the reader is outside an entry, so only top-level names
                // are handled. Once an entry is open, only FID, Text, MasterText and MaxPixel are
                // read. An entry is stored when an EndElement arrives after its Text has been
                // read; until then a following StringKey element is not recognised.
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Comment || xml.NodeType == XmlNodeType.Whitespace || xml.NodeType == XmlNodeType.XmlDeclaration)
                        continue;

                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (sprachEintrag == null)
                            {
                                if (xml.Name == "StringKey")
                                {
                                    // The per-entry flags are reset so that state from the
                                    // previous entry does not carry over.
                                    useupdateMaster = false;
                                    bisInnerEnd = false;
                                    sprachEintrag = new SprachTupel();
                                    if (xml.HasAttributes)
                                    {
                                        if (xml.MoveToAttribute("aKey"))
                                        {
                                            // In aKey the &apos; sequences become real newline and
                                            // carriage return characters. In Text and MasterText
                                            // they become literal backslash escapes instead.
                                            sprachEintrag.aKey = xml.Value
                                                    .Replace("&apos;n", "\n")
                                                    .Replace("&apos;r", "\r")
                                                    .Replace("&apos;\"", "\"")
                                                    .Replace("&apos;'", "'")
                                                    .TrimStart(trimChars)
                                                    .TrimEnd(trimChars);
                                        }

                                        if (xml.MoveToAttribute("MaxPixel"))
                                        {
                                            // A non-numeric attribute value throws, which aborts
                                            // reading the whole file through the catch below.
                                            sprachEintrag.MaxPixel = xml.ReadContentAsInt();
                                        }

                                        if (xml.MoveToAttribute("Flags"))
                                        {
                                            sprachEintrag.Flags = (FlagX)xml.ReadContentAsInt();
                                        }

                                        if (xml.MoveToAttribute("CRC32"))
                                        {
                                            // Parsed as hexadecimal, so 1A2B3C4D gives 0x1A2B3C4D;
                                            // an invalid value throws and aborts reading.
                                            sprachEintrag.kCRC32 = Convert.ToUInt32(xml.ReadContentAsString(), 16);
                                        }
                                    }
                                }
                                else if (xml.Name == "aSprache")
                                {
                                    if (xml.HasAttributes)
                                    {
                                        // Both spellings of the attribute are accepted; if both
                                        // are missing, the code stays empty from the reset above.
                                        if (xml.MoveToAttribute("ISO639-2B") || xml.MoveToAttribute("ISO639-2-B"))
                                        {
                                            this.importISO_639_2B = xml.Value;
                                        }
                                    }
                                    if (xml.HasAttributes)
                                    {
                                        if (xml.MoveToAttribute("CultureName"))
                                        {
                                            this.importCultureName = xml.Value;
                                        }
                                    }
                                    this.importSprache = xml.ReadString();
                                }
                                else if (xml.Name == "aBezeichnung")
                                {
                                    this.importSpracheBezeichnung = xml.ReadString();
                                }
								else if (xml.Name == "aVersion")
								{
									this.importVersion_I32 = 0;
                                    this.importVersion_I64 = 0;
									try
									{
										var val = xml.ReadString().Split('.');
                                        var multi = 10000000;
                                        Int64 multi64 = 1000000000;

                                        foreach (var item in val)
                                        {
                                            int zahlenwert;

                                            if (Int32.TryParse(item, out zahlenwert))
                                            {
                                                this.importVersion_I32 += multi > 10 ? zahlenwert * multi : zahlenwert;
                                                this.importVersion_I64 += zahlenwert * multi64;
                                            }
                                            multi = multi / 100;
                                            multi64 = multi64 / 1000;
                                            if (multi64 == 0) break;
                                        }
									}
									catch { }
								}
                                else if (xml.Name == "StringFileKey")
                                {
                                    if (xml.HasAttributes)
                                    {
                                        if (xml.MoveToAttribute("ID"))
                                        {
                                            int fileid = xml.ReadContentAsInt();
                                            // A repeated ID keeps the path read first.
                                            if (!dictSourcePathXML.ContainsKey(fileid))
                                            {
                                                dictSourcePathXML.Add(fileid, xml.ReadString());
                                            }
                                        }
                                    }
									
								}
								else if (xml.Name == "aKeyGenVersion")
								{
									int w = xml.ReadElementContentAsInt();
								}
								else if (xml.Name == "Master")
								{
									int w = xml.ReadElementContentAsInt();
								}
                            }
                            else
                            {
                                if (xml.Name == "FID")
                                {
                                    if (sprachEintrag != null)
                                    {
                                        // Each FID child adds one FileID; the same ID can be added
                                        // more than once.
                                        sprachEintrag.listFID.Add(xml.ReadElementContentAsInt());
                                    }
                                }
                                else if (xml.Name == "Text")
                                {
                                    if (xml.MoveToAttribute("CRC32"))
                                    {
                                        // Parsed as hexadecimal into the CRC that is stored with
                                        // the text.
                                        sprachEintrag.tCRC32 = Convert.ToUInt32(xml.ReadContentAsString(), 16);
                                    }
                                    sprachEintrag.aText = xml.ReadString()
                                            .Replace("&apos;n", "\\n")
                                            .Replace("&apos;r", "\\r")
                                            .Replace("&apos;t", "\\t")
                                            .Replace("&apos;\"", "\"")
                                            .Replace("&apos;'", "'")
                                            .TrimStart(trimChars)
                                            .TrimEnd(trimChars);
                                    // From now on, the next EndElement completes the entry.
                                    bisInnerEnd = true;
                                    // MasterText, if it comes before Text, has already set
                                    // aMasterText, so the copy is skipped; a MasterText after Text
                                    // overwrites the copy.
                                    if (!useupdateMaster && sprachEintrag.aMasterText == null)
                                    {
                                        sprachEintrag.aMasterText = sprachEintrag.aText;
                                    }
                                }
                                else if (xml.Name == "MasterText")
                                {
                                    if (xml.MoveToContent() != XmlNodeType.None)
                                    {
                                        sprachEintrag.aMasterText = xml.ReadString()
                                                .Replace("&apos;n", "\\n")
                                                .Replace("&apos;r", "\\r")
                                                .Replace("&apos;t", "\\t")
                                                .Replace("&apos;\"", "\"")
                                                .Replace("&apos;'", "'")
                                                .TrimStart(trimChars)
                                                .TrimEnd(trimChars);
                                        // Stops a later Text element from replacing the master
                                        // text with its own.
                                        useupdateMaster = true;
                                    }
                                }
                                else if (xml.Name == "MaxPixel")
                                {
                                    if (xml.MoveToContent() != XmlNodeType.None)
                                    {
                                        // A MaxPixel element overrides the value of a MaxPixel
                                        // attribute.
                                        sprachEintrag.MaxPixel = XmlConvert.ToInt32(xml.ReadString());
                                    }
                                }
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Entries without aKey are not stored, and they stay open, so later
                            // elements count as their children.
                            if (bisInnerEnd && sprachEintrag!=null && sprachEintrag.aKey != null)
                            {
                                // A duplicate aKey throws here and ends reading through the catch
                                // below.
                                dictStringKeyXML.Add(sprachEintrag.aKey, sprachEintrag);
                                bisInnerEnd = false;
                                sprachEintrag = null;
                            }
                            break;
                    }
                }
            }
            catch (Exception x)
            {
                // Unlike the opening failure, the reader exists here and is closed before the
                // error is passed on.
                MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}", aFilePath, x.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                xml.Close();
                throw;
            }
            xml.Close();
        }  // readXMLDatei




        /// <summary>
        /// Runs _Import in one transaction: commit on success, rollback and rethrow on any
        /// exception. Until BeginTransaction returns, commiter is the dummy transaction, so a
        /// failure in BeginTransaction calls Rollback on the dummy. The progress dialog is closed
        /// in every case, and failOnDispose tells it whether the import failed.
        /// </summary>
        public int Import(string Datei, out string Sprachname)
        {
            Sprachname = null;
            bool failOnDispose = false;
            int mandantensprachID = 0;
            IDbTransaction commiter = DummyTransaction.Instance;
            try
            {
                commiter = User.Current.Datenbankverbindung.BeginTransaction();
                mandantensprachID = this._Import(Datei, out Sprachname);
                commiter.Commit();
            }
            catch
            {
                failOnDispose = true;
                commiter.Rollback();
                throw;
            }
            finally
            {
                if (this.progressDlg != null)
                {
                    this.progressDlg.CloseDialog(failOnDispose);
                    this.progressDlg = null;
                }
            }
            return mandantensprachID;
        }


        /// <summary>
        /// Returns true exactly when bit 0x10000 is set in the entry's Flags.
        /// </summary>
        private bool Scheibschutz(SprachTupel T)
        {
            if (((int)T.Flags & 0x10000) != 0)
            {
                return true;
            }
            return false;
        }  // Scheibschutz


        /// <summary>
        /// Returns each match position relative to the text left after the previous match, not
        /// relative to TextString. For example, a\nb\nc searched for \n gives 1 and 1; a null
        /// TextString gives an empty list.
        /// </summary>
        private static List<Int32> Plausi_Scanner_PRE(String SuchString, String TextString)
        {
            List<Int32> list = new List<Int32>();

            if (TextString != null)
            {
                String ProbeString = TextString;
                while (ProbeString != "")
                {
                    Int32 n = ProbeString.IndexOf(SuchString);
                    if (n == -1)
                    {
                        break;
                    }
                    list.Add(n);
                    ProbeString = ProbeString.Substring(n + SuchString.Length);
                }
            }
            return list;
        }  // Plausi_Scanner_PRE


        /// <summary>
        /// Makes the spacing of the translation follow the master text. Line breaks become spaces,
        /// repeated spaces are collapsed when the master has no double space, and leading or
        /// trailing spaces are trimmed unless the master has them. With a null or empty master, the
        /// translation is returned unchanged; the caller passes a non-empty translation.
        /// </summary>
        private static String Kompressor(string DeutschString, string FremdspracheString)
        {
            if (!String.IsNullOrEmpty(DeutschString))
            {
                // einzel Space an den Anfang / Ende
                // ["  Obliegenheitsverletzungen  Personenversicherung " -> "  Obliegenheitsverletzungen  Personenversicherung"]
                FremdspracheString = FremdspracheString.Replace(" \n", " ").Replace("\n ", " ").Replace("\n", " ");

                // wenn DE String kein Doppelspace enthält, dann löschen
                if (DeutschString.IndexOf("  ") == -1)
                {
                    // Two passes reduce runs of up to four spaces to one; for example, four spaces
                    // become two and then one, while five spaces end as two.
                    FremdspracheString = FremdspracheString.Replace("  ", " ").Replace("  ", " ");
                }

                if (!DeutschString.StartsWith(" "))
                {
                    FremdspracheString = FremdspracheString.TrimStart(' ');
                }

                if (!DeutschString.EndsWith(" "))
                {
                    FremdspracheString = FremdspracheString.TrimEnd(' ');
                }
            }
            return FremdspracheString;
        }  // Kompressor

        /// <summary>
        /// Returns null when the translation passes, otherwise a StringErrorHelper with a hint, the
        /// master text and the translation. Before any check, the translation is normalised by
        /// Kompressor through the ref parameter, so the caller gets the changed text in both cases.
        /// </summary>
        public static StringErrorHelper Plausi_Scanner_POST(String DeutschString, ref String FremdspracheString)
        {
            List<String> spezToCheck = new List<String>();
            spezToCheck.Add("\t");
            spezToCheck.Add("\r");
            spezToCheck.Add("\n");

            List<int> listDeutsch;
            List<int> listFremd;

            FremdspracheString = Kompressor(DeutschString, FremdspracheString);

            foreach (String WatchFor in spezToCheck)
            {
                listDeutsch = Plausi_Scanner_PRE(WatchFor, DeutschString);
                listFremd = Plausi_Scanner_PRE(WatchFor, FremdspracheString);

                Int32 deutschCount = listDeutsch.Count;
                Int32 fremdCount = listFremd.Count;
            }

            // Nach \ schauen ....
            int x1 = FremdspracheString.IndexOf(@"\ ");
            // Only the first backslash-space is checked. It is accepted when another backslash
            // precedes it or when it directly follows the first plugins in the text, ignoring
            // case. For example, C:\plugins\ x passes, while a\ b fails.
            if (x1 > -1)
            {
                if (x1 < 1 || ((x1 > 0) && FremdspracheString[x1 - 1] != '\\'))
                {
                    if (x1 < 7 || ((x1 >= 7) && (FremdspracheString.IndexOf("plugins", StringComparison.InvariantCultureIgnoreCase) != x1 - 7)))
                    {
                        return new StringErrorHelper("Die Escapesequenz: '\\ ' ist fehlerhaft.", DeutschString, FremdspracheString);
                    }
                }
            }

            // Im Vorkommen von { } Brackets nachschauen
            if (DeutschString != null)
            {
                // Each {…} tag of the master text must appear unchanged in a non-blank
                // translation. For example, master {0} Dateien with translation files reports {0};
                // a blank translation skips this check.
                string WorkString = DeutschString;

                while (WorkString != "")
                {
                    int startPlace = WorkString.IndexOf("{");
                    if (startPlace == -1)
                    {
                        break;
                    }

                    int endPlace = WorkString.IndexOf("}");
                    if (endPlace == -1)
                    {
                        break;
                    }
                    // When a } comes before the next {, no tag is checked, and scanning continues
                    // after that }.
                    if (endPlace > startPlace && endPlace > -1)
                    {
                        string Tag = WorkString.Substring(startPlace, endPlace - startPlace + 1);

                        //kein leerstring & Tag ist in Fremdstring nicht da
                        if (FremdspracheString.Trim() != "" && FremdspracheString.IndexOf(Tag) == -1)
                        {
                            return new StringErrorHelper("Die Formatierungsanweisung: " + Tag + "\nfehlt oder ist fehlerhaft.", DeutschString, FremdspracheString);
                        }
                    }
                    WorkString = WorkString.Substring(endPlace + 1);
                }
            }

            return null;
        }  // Plausi_Scanner_POST


        /// <summary>
        /// Gives language MandID one empty row, with aTextupdate 0, for every StringKeyID that
        /// language 1 has; INSERT IGNORE skips any row that would conflict with an existing one.
        /// </summary>
        public static void NeueSpracheErstellen(DB_Connection DBConn, int MandID)
        {
            // Lösung unter MySQL 4.1 muss über Tmp-Table laufen
            // Ansonsten meldet MySQL ein unlösbares Lockproblem 

            DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmpsprachstring");
            // The temporary table holds a copy of the reference key IDs, so the INSERT does not
            // read from sprachstring while it writes to it.
            DBConn.nonquery("CREATE TEMPORARY TABLE tmpsprachstring SELECT StringKeyID FROM sprachstring WHERE MandantenspracheID=1");
            DBConn.nonquery("INSERT IGNORE INTO sprachstring (SprachStringID,StringKeyID,MandantenspracheID,aText,aTextupdate,aComment) SELECT NULL AS SprachStringID,StringKeyID," + MandID.ToString() + " AS MandantenspracheID,'' AS aText,0 AS aTextupdate,NULL AS aComment FROM tmpsprachstring");

            // Dropped again at the end so that the next call starts from an empty temporary table.
            DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmpsprachstring");
        }  // NeueSpracheErstellen

    }  // class importieren
}  // NS
