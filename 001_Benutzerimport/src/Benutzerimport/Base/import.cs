/*
 * Reads the transfer file named in the profile's current script into a string table indexed [row,
 * column], then maps and checks each row and hands it to an overridable method that a derived
 * import class uses to fill its own table. Scanner picks the reader by file format. For text it
 * also sets the row and column counts. Importieren needs that table and those counts, so Scanner
 * must run first. Importieren walks the rows, applies the script's field mappings and functions,
 * and raises fortgeschritten after each row; Erstellen then calls the overridable Save and Delete.
 * Errors become log entries on the profile, stamped with the shared row index and import status.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Benutzerimport.Log;
using Import.DataSetKlassen.PPS;
using Import.ImportFactorys;

using WindowsControlLibrary.Globalization;

namespace Benutzerimport.Base
{
    /// <summary>
    /// Definiert die Feldindizies und die Feldnamen,
    /// in denen die Importdatei gemappt wird.
    /// </summary>
    public class FenvitoFelder
    {
        private static ArrayList hilf;

        public static void SortFieldsAccordingToOrder(ArrayList fields, ImportTyp typ)
        {
        }

        public static ArrayList SortedFields
        {
            get { return hilf; }
        }
    }

    /// <summary>Ist die oberste Klasse der Importmodule, aus der später alle weiteren Importmodule
    ///           erben.</summary>
    /// <remarks>Quellcode überarbeitet am 03.04.03</remarks>
    public partial class Basis
    {
        #region Delegates

        /// <summary>
        /// Arguments as Importieren passes them: total rows read, success count, failure count,
        /// step (1 after each row, 0 for the final report) and a label for the current action.
        /// </summary>
        public delegate void feh(int max, int erfolg, int fehl, int increment, string aktion);

        /// <summary>
        /// Importieren raises this after every row and at the end without a null check, so a
        /// handler must be attached before StarteImport is called.
        /// </summary>
        public event feh fortgeschritten;

        #endregion

        #region Members
        #region private Members
        // Member für den Namen des zu erstellenden Feldes
        private string name;
        // Member für die Anzahl der Datensätze
        private int anzdatensaetze;
        // Member, der die Datei in einem speziellen Array [Datensatz Nr, Feldnr] ablegt
        private string[,] dateiInhalt;
        // Member für die Anzahl der Felder im aktuellen Datensatz
        private int feldanzahl;
        // Member für den Index des zu importierenden Datensatzes
        private int zaehler;
        // StringBuilder für Felder, welche aus mehreren Spalten bestehen
        private StringBuilder feld = new StringBuilder();
        // Member für den Zielindex des aktuellen Feldes
        private int zielIndex;
        // Member für die maximale Anzahl von Durchläufen einer Schleife
        private int durchläufe;
        // Member für das aktuelle Profil
        private Profil aktProfil;
        // Member für neuen Datensatz Ja / Nein
        private bool neuerDatensatz = true;
        private int datensatz_id = -1;

        // Member für den Status beim Import
        private ImportStatus status = ImportStatus.None;

        // Index des zu importierenden Datensatzes
        private int Datensatzidx;
        private bool start = false;
        // Member für die Stückliste
        public WaWi.Stückliste.Stückliste Stückliste;
        private bool zugewiesen;
        private FeldZuordnung feldzuordnung;
        /// <summary>
        /// Both counts come from the text reader after a read; anzahlZeilen is the upper bound of
        /// the row loop in Importieren.
        /// </summary>
        private int anzahlSpalten = 0;
        private int anzahlZeilen = 0;
        /// <summary>
        /// Copied onto the text reader before each read, so changing it only affects the next call
        /// to Scanner.
        /// </summary>
        private bool readerLadebalkenAusschalten = true;
        private bool readerZeilenBegrenzung = false;
        private bool erstenDatensatzÜberspringen = false;
        private bool funktionenAktiviert = false;
        #endregion
        #region public Member
        public bool FunktionenAktivieren
        {
            get { return funktionenAktiviert; }
            set { funktionenAktiviert = value; }
        }
        public bool ErstenDatensatzÜberspringen
        {
            get { return erstenDatensatzÜberspringen; }
            set { erstenDatensatzÜberspringen = value; }
        }
        public int AnzahlSpalten
        {
            get { return anzahlSpalten; }
        }
        public int AnzahlZeilen
        {
            get { return anzahlZeilen; }
        }

        public bool ReaderLadebalkenAusschalten
        {
            get { return readerLadebalkenAusschalten; }
            set { readerLadebalkenAusschalten = value; }
        }
        public bool ReaderZeilenBegrenzung
        {
            get { return readerZeilenBegrenzung; }
            set { readerZeilenBegrenzung = value; }
        }
        public Profil Profil
        {
            get { return aktProfil; }
            set { aktProfil = value; }
        }
        public int MaximalAnzahlDatensaetze
        {
            get { return durchläufe; }
        }
        public int AnzahlDatenSaetze
        {
            get { return anzdatensaetze; }
        }
        public int Spaltenanzahl
        {
            get { return feldanzahl; }
            set { feldanzahl = value; }
        }
        public bool Zugewiesen
        {
            get { return zugewiesen; }
            set { zugewiesen = value; }
        }
        public int DatensatzZaehler
        {
            get { return zaehler; }
        }
        public string[,] DateiInhalt
        {
            get { return dateiInhalt; }
        }
        public int DatensatzID
        {
            get { return datensatz_id; }
            set { datensatz_id = value; }
        }
        public bool NeuerDatensatz
        {
            get { return neuerDatensatz; }
            set { neuerDatensatz = value; }
        }
        public string Feldname
        {
            get { return name; }
            set { name = value; }
        }
        public int ZielIndex
        {
            get { return zielIndex; }
            set { zielIndex = value; }
        }
        #endregion
        #endregion



        #region Importkonstruktoren
        /// <summary>
        /// Standardkonstruktor, welcher der Unterklasse übergeben wird.
        /// </summary>
        /// <param name="prof">
        /// Profil, welches für den aktuellen Import verwendet wird
        /// </param>       
        public Basis(Profil prof, bool start)
        {
            // Scanner and Importieren dereference aktProfil, so an instance made with the
            // parameterless constructor needs Profil set before either is called.
            aktProfil = prof;
            this.start = start;
        }

        /// <summary>
        ///  reiner Standardkonstruktor
        /// </summary>
        public Basis()
        {

        }
        #endregion
        #region Untermenüs
        /// <summary>
        /// Resets the read state so that TextDateiErfolgreichAusgelesen reports false and no rows
        /// from an earlier read stay behind.
        /// </summary>
        private void Clear()
        {
            zaehler = 0;
            feld = new StringBuilder();
            feldanzahl = 0;
            dateiInhalt = null;
            GC.Collect();
        }


        /// <summary>
        /// lass die Datensätze aus der Transferdatei und zerlegt sie
        /// </summary>
        public string Scanner()
            {
                // Shows a message box when the file is missing.
                return Scanner(true);
            }

        /// <summary>
        /// lass die Datensätze aus der Transferdatei und zerlegt sie
        /// </summary>
        public string Scanner(bool fileNotFoundVerbose)
        {
            // Returns an empty string on success and when no path is set; otherwise it returns the
            // translated message as one line. Only the missing-file box depends on the flag; the
            // box after a read error is always shown.
            string ret = "";
            try
            {
                // A null or empty path clears earlier contents and returns an empty string with no
                // message.
                if (aktProfil.AktuellesSkript.TransferdateiPfad != "" && aktProfil.AktuellesSkript.TransferdateiPfad != null)
                {
                    if (File.Exists(aktProfil.AktuellesSkript.TransferdateiPfad))
                    {
                        // A format other than these two leaves dateiInhalt as it was.
                        switch (aktProfil.AktuellesSkript.Dateiformat)
                        {
                            case Dateityp.Textdatei:
                                TextDateiAuslesen();
                                break;
                            case Dateityp.DBase:
                                BinärDateiAuslesen();
                                break;
                        }
                    }
                    else
                    {
                        ret = Sprachtools.Translate("Datei existiert nicht unter dem angegebenen Pfad:\r\n{0}", aktProfil.AktuellesSkript.TransferdateiPfad);
                        if(fileNotFoundVerbose)
                            MessageBox.Show(ret, Sprachtools.Translate("Achtung!"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Clear();
                    }
                }

                else
                {
                    Clear();
                }
            }
            catch (Exception)
            {
                // Read state is not cleared here, so contents from an earlier successful read may
                // remain.
                ret = Sprachtools.Translate("Es ist ein Fehler beim lesen der Transferdatei aufgetretten:\r\n{0}", aktProfil.AktuellesSkript.TransferdateiPfad);
                MessageBox.Show(ret, Sprachtools.Translate("Achtung!"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Line breaks become spaces, so the returned message always fits on one line.
            return ret.Replace("\r\n", " ");
        }

        #region Textdatei verarbeiten
        /// <summary>
        /// liest einen Textdatensatz aus und erstellt DataSets für den Import
        /// </summary>
        private void TextDateiAuslesen()
        {
            status = ImportStatus.Auslesen;
            // Both script values are cast to char; the second is passed as an extra separator the
            // reader also splits on.
            AsciiReader reader = new AsciiReader((char)aktProfil.AktuellesSkript.Trennzeichen, (char)aktProfil.AktuellesSkript.Zusatztrennzeichen);
            reader.LadebalkenAusschalten = readerLadebalkenAusschalten;
            reader.ZeilenBegrenzung = readerZeilenBegrenzung;
            // ASCII maps to code page 850 and ANSI to 1252; any other encoding leaves dateiInhalt
            // unchanged, although the counts below are still taken from the reader.
            if (aktProfil.AktuellesSkript.Codierung == Codierung.ASCII)
            {
                dateiInhalt = reader.DateiAuslesen(aktProfil.AktuellesSkript.TransferdateiPfad, Encoding.GetEncoding(850));
            }
            else if (aktProfil.AktuellesSkript.Codierung == Codierung.ANSI)
            {
                dateiInhalt = reader.DateiAuslesen(aktProfil.AktuellesSkript.TransferdateiPfad, Encoding.GetEncoding(1252));

            }
            anzahlSpalten = reader.AnzahlSpalten;
            anzahlZeilen = reader.AnzahlZeilen;
            GC.Collect();
            // Lets the message loop handle pending window messages after the read.
            Application.DoEvents();
        }
        #endregion

        /// <summary>
        /// überprüft, ob die Daten des Textdatensatzes richtig geladen wurde
        /// </summary>
        public bool TextDateiErfolgreichAusgelesen()
        {
            // Length of a two-dimensional array is rows times columns, so a result with zero rows
            // or zero columns counts as a failed read.
            if (dateiInhalt != null && dateiInhalt.Length > 0)
                return true;
            return false;
        }

        public void ExcelDateiAuslesen()
        {
        }

        /// <summary>
        /// lass DBT-Archiv ein
        /// return value is an InhaltsArray in which all field contents are stored (from the DBT archive)
        /// </summary>
        private SortedList DBT_FileReader()
        {
            // The memo file is found by changing the extension of the path to ".DBT", whatever
            // the case of the table's extension.
            if (File.Exists(Path.ChangeExtension(aktProfil.AktuellesSkript.TransferdateiPfad, ".DBT")))
            {
                Encoding encoding = Encoding.GetEncoding(850);
                FileStream Datei;
                Datei = new FileStream(Path.ChangeExtension(aktProfil.AktuellesSkript.TransferdateiPfad, ".DBT"), FileMode.Open);
                byte[] DatenInDatei = new byte[512];
                bool zusammenfassung = false;
                string bild = null;
                // The first 512-byte block is skipped; memo text is read block by block from the
                // second block on.
                Datei.Position = 512;
                // Local counter, separate from the field of the same name, numbering blocks from 1
                // for the first block after the skipped one.
                int zaehler = 1;
                SortedList list = new SortedList();
                int ge = 512;
                int hilf = 0;
                bool first = true;
                do
                {
                    Datei.Read(DatenInDatei, 0, 512);
                    string ds_11 = null;
                    #region Lösche im Datensatz alle Inhalte bis Char(26) [= 1. matching Memofeld-Feld]
                    // Each byte is decoded on its own with code page 850. Bytes after the first
                    // byte 26 in a block are dropped.
                    for (int j = 0; j < DatenInDatei.Length; j++)
                    {
                        string inhalt = encoding.GetString(DatenInDatei, j, 1);
                        //array ist nun ASCII kodiert
                        #region Wenn Char(26) vorhanden ist, setze das Blatt auf 1 und brich ab
                        if (DatenInDatei[j] == 26)
                        {
                            zusammenfassung = true;
                            break;
                        }
                        #endregion
                        ds_11 += inhalt;
                    }
                    #endregion
                    // ge counts the bytes up to the end of the block just read; the loop runs while
                    // more bytes follow that end. For a 1536-byte file, ge goes 1024, then 1536
                    // and stops after two blocks.
                    ge += 512;
                    #region Memobilder archivieren
                    //wurde ein Abbruch gemacht, so wird der Inhalt in die Liste übernommen
                    if (zusammenfassung)
                    {
                        // Keys are the number of the block where the memo starts. For a memo
                        // spanning blocks 3 and 4, block 3 sets hilf to 3 and collects its text in
                        // bild; block 4 hits byte 26 and adds key 3 with both parts joined. Keys
                        // only grow, so Add never meets an existing key.
                        if (first)
                            hilf = zaehler;

                        #region Teileinhalt hinzufügen
                        if (bild != null)
                        {
                            list.Add(hilf, bild + ds_11);
                            bild = null;
                        }
                        #endregion
                        #region Sofort in die Liste übernehmen
                        else
                            list.Add(hilf, ds_11);
                        #endregion
                        #region zusammenfassung auf false setzen, um wieder im Byte-Array lesen zu können
                        zusammenfassung = false;
                        first = true;
                        #endregion
                    }

                    else
                    {
                        // The start block is recorded only for the first block of a memo that runs
                        // on past 512 bytes.
                        if (first)
                        {
                            hilf = zaehler;
                            first = false;
                        }
                        #region Memobilder, welche sich über mehr als 512 Byte Inhalt erstrecken, hinzufügen
                        bild += ds_11;
                        #endregion
                    }
                    #endregion
                    zaehler += 1;
                } while (ge < Datei.Length);
                Datei.Close();
                return list;
            }
            return null;
        }
        #region Import starten
        /// <summary>
        /// startet den Import
        /// </summary>
        public void StarteImport()
        {
            Importieren();
        }

        /// <summary>
        /// importiert die Datensätze in die Datenbank
        /// </summary>
        protected void Importieren()
        {
            Funktionen func = null;
            FeldinhaltUndIndex fi = null;
            ArrayList utilizedFields = new ArrayList();

            try
            {
                // One function evaluator built from the script's function code is used for every
                // row of this import.
                func = new Funktionen(aktProfil.AktuellesSkript.FunktionsCode);

                // Starts at the script's start index; with start index 1 and 10 rows read, rows 1
                // to 9 are imported.
                for (int i = aktProfil.AktuellesSkript.Startindex; i < anzahlZeilen; i++)
                {
                    // LogMeldungEintragen reads this field, so log entries written for this row
                    // carry its index.
                    Datensatzidx = i;
                    neuerDatensatz = true;
                    utilizedFields.Clear();
                    // Thrown outside the row's try block, so an empty mapping list ends the whole
                    // import through the outer catch; if no row is in range, this check never runs
                    // and Erstellen is still called.
                    if (aktProfil.AktuellesSkript.Feldzuordnung.Count <= 0)
                        throw new ApplicationException(Sprachtools.Translate("Sie haben keine Feldzuordnungen angelegt"));
                    #region Datensatzübergabe vorbereiten
                    try
                    {
                        for (int j = 0; j < aktProfil.AktuellesSkript.Feldzuordnung.Count; j++)
                        {
                            status = ImportStatus.Bearbeiten;
                            feldzuordnung = (FeldZuordnung)aktProfil.AktuellesSkript.Feldzuordnung[j];
                            zielIndex = feldzuordnung.Zielfeldindex;
                            // A source index of -1 marks a mapping with no source column; it is
                            // skipped. An index beyond the row's columns throws, and the inner
                            // catch counts the row as failed.
                            if (feldzuordnung.Quellfeldindex != -1)
                            {
                                fi = new FeldinhaltUndIndex();
                                fi.FeldInhalt = dateiInhalt[i, feldzuordnung.Quellfeldindex];
                                fi.ZielIndex = feldzuordnung.Zielfeldindex;
                                fi.QuellIndex = feldzuordnung.Quellfeldindex;
                                utilizedFields.Add(fi);
                            }
                        }
                        #endregion
                        // A row with no mapped source columns produces no table row and changes no
                        // counter.
                        if (utilizedFields.Count > 0)
                        {
                            #region Daten überprüfen und Datensatz übergeben
                            status = ImportStatus.Bearbeiten;
                            // The replace functions return the list that is used from here on,
                            // trimmed or not according to the script's setting.
                            utilizedFields = func.BearbeiteErsetzeFunktionen(utilizedFields, aktProfil.AktuellesSkript.Trimmen);
                            // A row rejected by the import functions is dropped without being
                            // counted as success or failure.
                            if (func.BearbeiteImportFunktionen(utilizedFields))
                            {
                                try
                                {
                                    #region Daten an DS_Objekt übergeben
                                    status = ImportStatus.Übertragen;
                                    DatensatzAnDataTableÜbergeben(utilizedFields);
                                    // Counted when handed to the table; Erstellen later moves rows
                                    // that were rolled back from the success count to the failure
                                    // count.
                                    aktProfil.AnzahlErfolgreich++;
                                    #endregion
                                }
                                catch (Exception exception)
                                {
                                    #region Fehlermeldung
                                    LogMeldungEintragen(exception.Message);
                                    aktProfil.AnzahlFehler++;
                                    #endregion
                                }
                            }
                            #endregion
                            // Cleared here and again at the start of each row, so fields left
                            // after an exception are not handed on with the next row.
                            utilizedFields.Clear();                          
                        }
                    }
                    catch (Exception exception)
                    {
                        // Errors from mapping or the functions land here: one log entry and one
                        // failure, and the loop goes on with the next row.
                        LogMeldungEintragen(exception.Message);
                        aktProfil.AnzahlFehler++;
                    }
                    fortgeschritten(anzahlZeilen, aktProfil.AnzahlErfolgreich, aktProfil.AnzahlFehler, 1, "Daten übermitteln");
                }
                #region Importdatei erstellen
                // All rows are saved together only after the loop, not row by row.
                Erstellen();
                fortgeschritten(anzahlZeilen, aktProfil.AnzahlErfolgreich, aktProfil.AnzahlFehler, 0, "Daten übermitteln");
                #endregion
                #region Garbage Collection
                GC.Collect();
                Application.DoEvents();
                #endregion
            }
            catch (Exception exceptError)
            {
                // Reached on an empty mapping list, when building the function evaluator fails, or
                // when Erstellen or the progress event throws.
                LogMeldungEintragen(exceptError.Message);
                aktProfil.AnzahlFehler++;
                fortgeschritten(AnzahlZeilen, aktProfil.AnzahlErfolgreich, aktProfil.AnzahlFehler, 0, "Import abgebrochen");
            }
        }
        #endregion

        /// <summary>
        /// Lückt die Fehlerdatei aus und trägt dessen Fehler in das Loggingfenster ein
        /// Wichtig in dieser Methode ist, dass alle Profile-ReferenzenEntfernt sein müssen
        /// Ansonsten löscht er nur die Datei und erstellt sie nicht neu
        /// </summary>
        /// <param name="dateiname"></param>
        public void FehlerDateiAuswerten(string dateiname)
        {
            // The file lies in the Import_Log folder under the application's start directory and
            // is read as UTF-8; each line becomes one log entry, in the "place|message" form
            // LogMeldungEintragen splits.
            StreamReader sr = new StreamReader(Application.StartupPath + "\\Import_Log\\" + dateiname, Encoding.UTF8);
            string satzFeld;
            do
            {
                satzFeld = sr.ReadLine();
                if (satzFeld != null)
                    LogMeldungEintragen(satzFeld);
            } while (satzFeld != null);
            sr.Close();
            Fehlerdatei.DateiLöschen(dateiname);
        }

        #region Log
        /// <summary>
        /// Erstellt einen Eintrag ins Logging
        /// </summary>
        /// <param name="ex">
        /// Fehlermeldung an sich
        /// </param>
        public void LogMeldungEintragen(string ex)
        {
            string[] split = null;
            // An empty message adds nothing to the log.
            if (ex != "")
            {
                LogMeldung lm = new LogMeldung();
                lm.Datensatznummer = Datensatzidx;
                //PRÜFEN OB "|" in ex
                if (ex.IndexOf("|") >= 0)
                {
                    split = ex.Split('|');
                    lm.Wo = split[0];
                    lm.Fehlermeldung = split[1];
                }
                else
                {
                    lm.Wo = "Unbekannt";
                    lm.Fehlermeldung = ex;
                }
                lm.Funktion = "Keine Angabe";
                // Records the phase that was running when the message came in, from reading
                // through deleting.
                lm.Status = status.ToString();
                // Without a profile the entry is built but not stored.
                if (aktProfil != null)
                {
                    aktProfil.AktuellerLogEintrag.LogMeldung.Add(lm);
                }
            }
        }
        #endregion
        #region DataSetBIndungsmethode //muss für jede Tabelle extra erstellt
        /// <summary>
        /// sichert die aus den Datensätzen gewonnenen Daten 
        /// in der Zieltable ab
        /// </summary>
        protected void Erstellen()
        {
            try
            {
                // The read contents are dropped before saving, so Scanner must run again before
                // another call to StarteImport.
                dateiInhalt = null;
                GC.Collect();
                Application.DoEvents();

                #region speichert den Datensatz
                status = ImportStatus.Erstellen;
                // Each record is saved in a transaction of its own: a record rolled back was not saved and counts as
                // failed, not as transferred; the error file's notes on records still saved only go into the log.
                DatabaseLibrary.DB_Connection verbindung = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
                // Example: the connection's rollback count goes from 4 to 6 during Save, so 2
                // records move from the success count to the failure count.
                int nichtGespeichert = verbindung.Rollbacks;
                // Save returns the name of the error file that is read into the log and then
                // deleted.
                FehlerDateiAuswerten(Save());
                nichtGespeichert = verbindung.Rollbacks - nichtGespeichert;
                aktProfil.AnzahlFehler += nichtGespeichert;
                aktProfil.AnzahlErfolgreich -= nichtGespeichert;
                #endregion

                #region löscht den Datensatz
                status = ImportStatus.Löschen;
                // Delete runs after saving so the derived class's table holds no rows from this
                // import.
                Delete();
                #endregion
            }
            catch (Exception exception)
            {
                // On this path the counters are not corrected for rollbacks; the table is still
                // cleared through Delete.
                try
                {
                    #region Garbage-Collection
                    GC.Collect();
                    Application.DoEvents();
                    #endregion

                    #region Fehlermeldung
                    LogMeldungEintragen(exception.Message);
                    #endregion

                    #region löscht den aktuellen Datensatz
                    status = ImportStatus.Löschen;
                    Delete();
                    #endregion
                }
                catch (Exception e)
                {
                    LogMeldungEintragen(e.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Stellt die Anfangsbuchstaben großer Feldnamen auf Groß, den Rest auf Klein
        /// </summary>
        public static string FieldFormatter(string field)
        {
            // Example: "kUNDE" becomes "Kunde"; an empty string gives an empty string.
            string ret = "";

            for (int i = 0; i < field.Length; i++)
            {
                if (i == 0)
                {
                    ret += field[i].ToString().ToUpper();
                }
                else
                {
                    ret += field[i].ToString().ToLower();
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the whole file as bytes, or null if no file exists at the path.
        /// </summary>
        public byte[] Bildimport(string pfad)
        {
            byte[] dd = null;
            if (File.Exists(pfad))
            {
                FileStream fs = new FileStream(pfad, FileMode.Open);
                dd = new byte[fs.Length];
                fs.Read(dd, 0, (int)fs.Length);
                fs.Close();
            }
            return dd;
        }


        #region Virtuelle Methoden
        /// <summary>
        /// Ermöglicht test auf Fehler in der Datensatzübergabe.
        /// </summary>
        public virtual string Save() { return ""; }
        /// <summary>
        /// Ermöglicht die Prüfung der Datensatzinhalt auf Identität (Doppelt / mehrfacher Eintrag).
        /// </summary>
        public virtual bool DatensatzPrüfenUndZurDataTableHinzufügen()
        {
            return true;
        }
        /// <summary>
        /// Ermöglicht Überprüfung aller in der Datenbank vorliegenden Daten.
        /// </summary>
        public virtual bool Delete() { return true; }
        /// <summary>
        /// Ermöglicht individuelle  Datenüberprüfung und Datensatzanhängung an die Datenbank.
        /// </summary>
        /// <param name="datensatz"></param>
        public virtual void DatensatzAnDataTableÜbergeben(ArrayList datensatz) { }
        #endregion
        #region gemntriebene Methoden
        /// <summary>
        /// Ermöglicht die Prüfung der Datensatzinhalt auf Identität (Doppelt / mehrfacher Eintrag).
        /// </summary>
        protected void DatensatzAnDataTableÜbergeben(ArrayList datensatz, DataRow row, DataTable table)
        {
            bool dbnull;
            string feldinhalt; int cntKomma, cntPunkt; bool dotBeforeComma;
            int lineFeedInt;
            Decimal dezimalstellen;
            decimal ganzzahl;
            DateTime _ddatum;
            // Each field goes to the column at its target index; fields whose index lies past the
            // table's last column are skipped without a message.
            foreach (FeldinhaltUndIndex k in datensatz)
            {
                dbnull = false;
                if (table.Columns.Count >= k.ZielIndex + 1)
                {
                    #region Überprüfung auf Dezimalstellen
                    if (table.Columns[k.ZielIndex].DataType.Name == "Decimal")
                    {
                        feldinhalt = k.FeldInhalt.Trim();
                        cntKomma = 0;
                        cntPunkt = 0;
                        dotBeforeComma = true;

                        // Counts commas and dots; dotBeforeComma ends up false only when the last
                        // separator in the text is a dot.
                        for (int i = 0; i < feldinhalt.Length; i++)
                            if (feldinhalt [i] == ',')
                            {
                                cntKomma++;
                                dotBeforeComma = true;
                            }
                            else if (feldinhalt [i] == '.')
                            {
                                cntPunkt++;
                                dotBeforeComma = false;
                            }

                        // One comma converts to decimal-point form unless exactly one dot comes
                        // after it. "1.234,56" becomes "1234.56" and "12,5" becomes "12.5", but
                        // "1,234.56" stays as it is and parses as 1234.56, since NumberStyles.Any
                        // allows thousands separators. "1,234,567" and "1.234.567" lose all their
                        // separators and become 1234567.
                        if (cntKomma == 1
                            && !(cntPunkt == 1
                            && (cntPunkt == 1 && dotBeforeComma == false)))
                        {
                            feldinhalt = feldinhalt.Replace(".", "").Replace(',', '.');
                        }
                        else if (cntKomma > 1)
                            feldinhalt = feldinhalt.Replace(",", "");
                        else if (cntPunkt > 1)
                            feldinhalt = feldinhalt.Replace(".", "");

                        dezimalstellen = new decimal(0);
                        // When parsing fails, TryParse leaves dezimalstellen at 0, and that is the
                        // value stored.
                        if (!decimal.TryParse(feldinhalt, NumberStyles.Any, CultureInfo.InvariantCulture, out dezimalstellen))
                            feldinhalt = "0";
                        row[k.ZielIndex] = dbnull ? Convert.DBNull : dezimalstellen;
                    }
                    else
                    {
                        if (table.Columns[k.ZielIndex].DataType.Name == "Int32")
                        {
                            // An empty field is treated as "0" so it parses as 0; "-5" keeps its
                            // sign.
                            feldinhalt = k.FeldInhalt.Trim();
                            if (feldinhalt.Length == 0)
                                feldinhalt = "0";
                            lineFeedInt = 0;
                            // Text that is no whole number is parsed as a decimal in the current
                            // culture and rounded with decimal.Round, which rounds halves to even.
                            // Where dot is the decimal separator, "2.5" becomes "2" and "3.5"
                            // becomes "4". Anything unparsable becomes "0".
                            if (!int.TryParse(feldinhalt, out lineFeedInt))
                            {
                                ganzzahl = new decimal(0);
                                if (decimal.TryParse(feldinhalt, out ganzzahl))
                                    feldinhalt = decimal.Round(ganzzahl).ToString();
                                else
                                    feldinhalt = "0";
                            }
                        }
                        else if (table.Columns[k.ZielIndex].DataType.Name == "DateTime")
                        {
                            // Prefixing "" turns a null content into an empty string. Text that
                            // DateTime.TryParse rejects in the current culture is stored as
                            // DBNull. Parsed text is assigned as text, not as the parsed value.
                            feldinhalt = "" + k.FeldInhalt;
                            dbnull = DateTime.TryParse(feldinhalt, out _ddatum) ? false : true;
                        }
                        else
                            feldinhalt = k.FeldInhalt;
                        row[k.ZielIndex] = dbnull ? Convert.DBNull : feldinhalt;
                    }
                    #endregion
                }
            }
            // The row is added only after all fields are set; the caller supplies a row created
            // from this table.
            table.Rows.Add(row);
        }
        #endregion
        #endregion
    }
}
