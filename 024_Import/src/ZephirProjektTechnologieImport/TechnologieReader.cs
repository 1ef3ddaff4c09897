using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Data.OleDb;
using WindowsControlLibrary.Globalization;
using Import.FenvitoProjektTechnologieImport;

namespace Import.ZephirProjektTechnologieImport
{
    ///<summary>
    /// DateiReader Klasse.
    /// Öffnet die Zephirdateien, und schreibt den Inhalt in verschiedene Containerklassen,
    /// dpeneden die Dateien zugeordnet sind. Beginnt das Auslesen, liegt ein Verzeichnis mit
    /// Zephirdateien vor.
    /// </summary>		
    public class TechnologieReader
    {
        private string dateiName = "";
        private string verzeichnis;
        private System.Collections.Generic.List<string> verzeichnisinhalt;
        private string[,] datei;
        private string langtextdatei;
        private char trennzeichen = ',';
        private char sonderzeichen = (char)127;
        private string damitKeineWarnungKommt;
        
        private System.Collections.ArrayList langtextdateien;
        private int anzahldateien;
        private string[] dateiZeilen;
        private System.Collections.Generic.List<string> mandantenMitBaugruppfenfertigung;



        private const string TechnologieKopfDatei = "D600.ASC";
        private const string TechnologiePositionsDatei = "D601.ASC";
        private const string KalkulationsvorgabenDatei = "D605.ASC";
        private const string ArbeitsgangDatei = "D610.ASC";
        private const string MaschinenDatei = "D620.ASC";
        private const string WerkzeugDatei = "D621.ASC";
        private const string MandantenstammDatei = "D997.ASC";
        private const string Personalstamm = "D016.ASC";



        /// <summary>
        /// Konstruktor.
        /// Legt das Standardverzeichnis für die zu importierenden Dateien fest.
        /// </summary>
        /// <param name="Verzeichnis">Standardverzeichnis in dem die ZEPHIR Dateien liegen.</param>
        public TechnologieReader(string Verzeichnis)
        {
            this.verzeichnis = Verzeichnis;
        }


        
        /// <summary>
        /// Returns das standardverzeichnis für die ZEPHIR Dateien.
        /// </summary>
        public string Verzeichnis
        {
            get
            {
                return verzeichnis;
            }
        }



        /// <summary>
        /// Returns die Liste der Dateien im Zephir Verzeichnis.
        /// </summary>
        public System.Collections.Generic.List<string> VerzeichnisInhalt
        {
            get
            {
                return verzeichnisinhalt;
            }
        }

        /// <summary>
        /// Returns benötigte Python Langtextzuweisungsdatei.
        /// </summary>
        public string LangtextDatei
        {
            get
            {
                return langtextdatei;
            }
        }

        /// <summary>
        /// Returns benötigte Python Langtextzuweisungsdatei.
        /// </summary>
        public System.Collections.ArrayList LangtextDateien
        {
            get
            {
                return langtextdateien;
            }
        }
        
        /// <summary>
        /// Returns die aktuell zu importierende Datei.
        /// </summary>
        public string[,] Datei
        {
            get
            {
                return datei;
            }
        }

        /// <summary>
        /// Returns ein Array mit allen Mandanten bzw. Aufträgen mit Baugruppenfertigungsmerkmal
        /// </summary>
        public System.Collections.Generic.List<string> MandantenMitBaugruppenFertigung
        {
            get
            {
                return mandantenMitBaugruppfenfertigung;
            }
        }



        /// <summary>
        /// Returns die anzahl an Dateien im Zephirverzeichnis
        /// </summary>
        public int AnzahlDateien
        {
            get
            {
                return anzahldateien;
            }
        }
        
        /// <summary>
        /// Returns die Dateiinhalte zeilenweise.
        /// </summary>
        public string[] DateiZeilen
        {
            get
            {
                return dateiZeilen;
            }
        }



        /// <summary>
        /// Returns den Verzeichnisinhalt des aktuellen Zephirverzeichisses.
        /// </summary>
        public void VerzeichnisScanner()
        {
            string dateiName = null;
            verzeichnisinhalt = new System.Collections.Generic.List<string>();
            anzahldateien = 0;
            if (VerzeichnisVorhanden() == true)
            {
                string[] dateien = System.IO.Directory.GetFiles(verzeichnis);
                foreach (string datei in dateien)
                {
                    dateiName = datei.Remove(0, datei.LastIndexOf("\\") + 1);
                    verzeichnisinhalt.Add(dateiName);
                    anzahldateien++;
                }
            }
            mandantenMitBaugruppfenfertigung = new System.Collections.Generic.List<string>();
            // The client list is rebuilt on every scan from the client master file; the list is
            // empty if that file is missing.
            mandantenMitBaugruppfenfertigung = MandantenBaugruppenFertigungsScanner();
        }

        /// <summary>
        /// Liest das Zephirverzeichnis mit Fortschrittanzeige im Ladebalken aus und schreibt die Dateien in eine Verzeichnisinhaltsliste
        /// </summary>
        public void VerzeichnisScanner(Ladebalken ladebalken)
        {
            ladebalken.Aktion = "Scanne Verzeichnis";
            string dateiName = null;
            verzeichnisinhalt = new System.Collections.Generic.List<string>();
            anzahldateien = 0;
            if (VerzeichnisVorhanden() == true)
            {
                string[] dateien = System.IO.Directory.GetFiles(verzeichnis);
                
                // This first pass only counts files, so the progress bar knows the total before
                // the second pass starts.
                foreach (string datei in dateien)
                {
                    damitKeineWarnungKommt = datei;
                    anzahldateien++;
                }
                foreach (string datei in dateien)
                {
                    ladebalken.EinzelInkrementieren(anzahldateien);
                    dateiName = datei.Remove(0, datei.LastIndexOf("\\") + 1);
                    verzeichnisinhalt.Add(dateiName);    
                }     
            }
            mandantenMitBaugruppfenfertigung = new System.Collections.Generic.List<string>();
            mandantenMitBaugruppfenfertigung = MandantenBaugruppenFertigungsScanner();
        }



        /// <summary>
        /// Liest den Dateiinhalt in ein Array
        /// </summary>
        /// <param name="dateiName">zu importierende Zephirdatei.</param>
        public void Init(string dateiName)
        {
            this.dateiName = dateiName;
            dateiZeilen = null;
            // Code page 850 is used for every export file; each line keeps its trailing carriage
            // return if the file uses CRLF, because only '\n' is split on.
            StreamReader sr = new StreamReader(verzeichnis + "\\" + this.dateiName, System.Text.Encoding.GetEncoding(850));
            string dateiInhalt = sr.ReadToEnd();
            sr.Close();
            // A file ending in a newline yields a last empty entry, so DateiZeilen.Length is one
            // more than the number of data lines.
            dateiZeilen = dateiInhalt.Split('\n');
        }

        /// <summary>
        /// Bestimmt die Zeilenanzahl einer Datei.
        /// </summary>
        /// <param name="dateiName">zu importierende Zephirdatei.</param>
        /// <param name="sr">Startet den Technologie reader.</param>
        public int Init(string dateiName, ref StreamReader sr)
        {
            this.dateiName = dateiName;
            dateiZeilen = null;
            sr = new StreamReader(verzeichnis + "\\" + this.dateiName, System.Text.Encoding.GetEncoding(850));
            int anzahl = 0;
            // Each pass reads two lines, one in the condition and one in the body, so the loop
            // stops at the first empty line or at end of file.
            while (sr.ReadLine() != "")
            {
                if (sr.ReadLine() != null)
                {
                    anzahl++;
                }
                else
                {
                    break;
                }
            }
            sr.Close();
            // The reader passed in is closed and reopened here, so the caller gets a fresh reader
            // positioned at the start of the file.
            sr = new StreamReader(verzeichnis + "\\" + this.dateiName, System.Text.Encoding.GetEncoding(850));
            return anzahl;
        }
        /// <summary>
        /// Liest den Inhalt einer ASCII Datei im Zephirverzeichnis aus, und übergibt ihn als Array an den Aufrufer.
        /// </summary>
        /// <param name="dateiname">ASCII Datei</param>
        /// <param name="zeile">liest den aktuellen Dateiinhalt ein.</param>
        /// <returns> Dateninhalt </returns>
        public System.Collections.Generic.List<string> DateiReader(string dateiname, int zeile)
        {
            if (DateiVorhanden(dateiname) == true)
            {
                // Init must have been called before this, since dateiZeilen is only filled there.
                if (zeile < dateiZeilen.Length)
                {
                    string dateiZeile = "";
                    dateiZeile = dateiZeilen[zeile];
                    return DateiZeilenweiseAuslesen(dateiZeile, dateiname);
                }
                throw new System.ApplicationException(Sprachtools.Translate("Index zu groß! Zeilenanzahl geringer als Index!"));
            }
            throw new System.ApplicationException(Sprachtools.Translate("Datei {0} existiert nicht!", new object[] { dateiname }));
        }
        
        /// <summary>
        /// Liest die Datei zeilenweise aus.
        /// </summary>
        /// <param name="dateiZeile">Zeile</param>
        /// <param name="dateiName">String </param>
        /// <returns>ZeilenInhalt</returns>
        public System.Collections.Generic.List<string> DateiZeilenweiseAuslesen(string dateiZeile, string dateiName)
        {
            return ZeileAuslesen(dateiZeile);
        }
        /// <summary>
        /// Liest den Inhalt einer Zeile aus.
        /// </summary>
        /// <param name="dateiZeile"> Zeilen String </param>
        /// <returns> Liste von Zephirdaten </returns>
        public System.Collections.Generic.List<string> ZeileAuslesen(string dateiZeile)
        {
            // Fields are split at commas; a comma followed by character 127 opens a text field,
            // and character 127 followed by a comma closes it. Commas inside an open text field
            // are kept as part of the field.
            bool feldIstTextFeld = false;
            string zelle = null;
            System.Collections.Generic.List<string> zephirFelder = new System.Collections.Generic.List<string>();
            // Only fields closed by a delimiter are added; text after the last comma or marker is
            // never added to the result.
            for (int n = 0; n < dateiZeile.Length; n++)
            {
                // DoEvents runs once per character to keep the form responsive during long
                // imports.
                System.Windows.Forms.Application.DoEvents();
                if (TrennZeichenGefunden(dateiZeile[n]) == true)
                {
                    // Reading n + 1 here assumes a comma is never the last character of the line,
                    // or the index goes past the end.
                    if (SonderZeichenGefunden(dateiZeile[n + 1]) == true)
                    {
                        feldIstTextFeld = true;
                    }
                    else if (feldIstTextFeld == true)
                    {
                        zelle += dateiZeile[n].ToString();
                    }
                    else if ((feldIstTextFeld == false) && zelle != null)
                    {
                        zephirFelder.Add(zelle);
                        zelle = "";
                    }
                }
                else if (SonderZeichenGefunden(dateiZeile[n]) == true)
                {
                    // This check assumes the marker is never the last character of the line
                    // either.
                    if (TrennZeichenGefunden(dateiZeile[n + 1]) == true)
                    {
                        feldIstTextFeld = false;
                    }
                    else if (zelle != null)
                    {
                        zephirFelder.Add(zelle);
                        zelle = "";
                    }
                }
                else
                {
                    zelle += dateiZeile[n].ToString();
                }
            }
            return zephirFelder;
        }

        /// <summary>
        /// Importiert den Langtext aus HWT Dateien
        /// </summary>
        /// <param name="dateiname">Erstellt durch ein Python-Skript, aus den in den Stuktbaugruppen äquivalenten Langtextdateien.</param>
        /// <returns>Langtext ohne Markup</returns>
        public string LangTextReader(string dateiname)
        {
            if (DateiVorhanden(dateiname) == true)
            {
                StreamReader sr = new StreamReader(verzeichnis + "\\" + dateiname, System.Text.Encoding.GetEncoding(850));
                if (sr != null)
                {
                    string systext = null;
                    char neuesZeichen = ' ';
                    string dateiInhalt = sr.ReadToEnd();
                    // Only files whose content begins with '#' are treated as long texts; any
                    // other file gives null and is skipped by the caller.
                    if (dateiInhalt.StartsWith("#") == false)
                    {
                        sr.Close();
                        return null;
                    }
                    foreach (char dateiSymbol in dateiInhalt)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        neuesZeichen = dateiSymbol;
                        // Character 0x15 is replaced by '#', so the long text uses '#' throughout.
                        if (dateiSymbol == 0x15)
                        {
                            neuesZeichen = '#';
                        }
                        systext = systext + neuesZeichen.ToString();
                    }
                    sr.Close();
                    return systext;
                }
                throw new System.ApplicationException(Sprachtools.Translate("reader nicht initialisiert"));
            }
            throw new System.ApplicationException(Sprachtools.Translate("Datei nicht vorhanden!"));
        }

        /// <summary>
        /// Ermittelt den Auftragstyp aus den ersten vier Zeichen der ersten ausreichend langen Bemerkung.
        /// </summary>
        private string LangTextTyp(Import.DataSetKlassen.PPS.TechnologieDataSet techDS)
        {
            foreach (Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologieRow techRow in techDS.Technologie.Rows)
            {
                // Only remarks longer than four characters count, so at least five characters are
                // needed; the first four become the type. If no row qualifies, the empty string is
                // returned, and every file name then matches in IndexOf.
                if(techRow.Bemerkung.Length > 4)
                    return techRow.Bemerkung.Remove(4, techRow.Bemerkung.Length - 4);
            }
            return "";
        }

        /// <summary>
        /// Reader für Langtextdateien im HWT Dateiformat
        /// </summary>
        /// <param name="techDS">Dataset mit Technologiedaten</param>
        /// <param name="ladebalken">reportet fortschritt</param>
        public void AlleLangtexteInsDataSetSchreiben(Import.DataSetKlassen.PPS.TechnologieDataSet techDS, Ladebalken ladebalken)
        {
            // iterator
            int n = 0;
            int m = 0;
            // dateirows statt 11 basierend auf ursprünglicher annahme das nach 11 der letzte HWT Text folgen würde. dem ist aber nicht so, deswegen datarows als anzahlmass
            int anzDataZeilen = techDS.Technologie.Rows.Count;
            // anitcolission für Mandantnummer im Text
            string typAuftrag = LangTextTyp(techDS);
            try
            {
                // Liste für HTW-schwangere Texte optimiert
                System.Collections.ArrayList techTextsList = new System.Collections.ArrayList();
                ladebalken.Aktion = "Lade Langtextdateien";
                foreach (string datei in verzeichnisinhalt)
                {
                    if (datei.IndexOf("HWT") >= 0)
                    {
                        // m counts the files without HWT that have been passed so far, so the
                        // remaining count shrinks by one with each skipped file.
                        ladebalken.EinzelInkrementieren(verzeichnisinhalt.Count - m);
                        string res = LangTextReader(datei);
                        // A file is kept only when its text contains the order type from
                        // LangTextTyp, so texts from other clients are left out.
                        if ((res != null) && (res.IndexOf(typAuftrag) >= 0))
                        {
                            techTextsList.Add(LangTextReader(datei));
                        }
                    }
                    else
                    {
                        m++;
                    }
                }
                ladebalken.Aktion = "Importiere Langtextdateien";
                foreach (Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologieRow dataRow in techDS.Technologie.Rows)
                {
                    
                    ladebalken.EinzelInkrementieren(anzDataZeilen);
                    string technr = dataRow.Bemerkung;
                    // Only remarks from 5 to 30 characters are treated as technology numbers that
                    // a long text can match.
                    if ((technr.Length >= 5) && (technr.Length <= 30))
                    {
                        for (int i = 0; i < techTextsList.Count; i++)
                        {
                            string title = (string)techTextsList[i];
                            if (title.StartsWith(technr) == true)
                            {
                                // n stays 0, so this removes the technology number plus the one
                                // character after it. Example: the number "12345" followed by a
                                // space and "Text" gives "Text".
                                dataRow.Bemerkung = title.Remove(n, technr.Length + 1);
                                // Each long text is assigned at most once; it is removed so that a
                                // later row with the same prefix cannot take it again.
                                techTextsList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception fe)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Langtextdateien konnten nicht zugewiesen werden! {0}", new object[] { fe.Message }));
            }
        }

        /// <summary>
        /// Liest den Langtext aus einer Zephirdatei, bereitet diesen vor, und gibt ihn an den Aufrufer zurück.
        /// </summary>
        /// <param name="Reader">StreamReader</param>
        /// <returns>Langtext</returns>
        private string LangTextAuslesen(StreamReader Reader)
        {
            string systext = null;
            char neuesZeichen = ' ';
            string dateiInhalt = Reader.ReadToEnd();
            foreach (char dateiSymbol in dateiInhalt)
            {
                System.Windows.Forms.Application.DoEvents();
                neuesZeichen = dateiSymbol;
                if (dateiSymbol == 0x15)
                {
                    neuesZeichen = '#';
                }
                systext = systext + neuesZeichen.ToString();
            }
            Reader.Close();
            return systext;
        }

        /// <summary>
        /// Liest die Ausgeschlosssenen sowie die aktiv mit Baugruppenfertigungsverrechnung im ZEPHIR versehenen Mandanten aus. 
        /// </summary>
        /// <returns>Liste ausgeschlossener Mandanten.</returns>
        private System.Collections.Generic.List<string> MandantenBaugruppenFertigungsScanner()
        {
            System.Collections.Generic.List<string> mandant = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> dateiZeile = new System.Collections.Generic.List<string>();
            
            if(System.IO.File.Exists(verzeichnis + "\\" + MandantenstammDatei))
            {
                StreamReader sr = new StreamReader(verzeichnis + "\\" + MandantenstammDatei, System.Text.Encoding.GetEncoding(850));
                string dateiInhalt = sr.ReadToEnd();
                sr.Close();
                string[] dateiZeilen = dateiInhalt.Split('\n');
                foreach (string datenzeile in dateiZeilen)
                {
                    if (datenzeile.Length > 0)
                    {
                        dateiZeile = ZeileAuslesen(datenzeile);
                        // Index 359 is the field that marks assembly billing; a client line with
                        // fewer fields throws here.
                        if (dateiZeile[359].Equals("J") || dateiZeile[359].Equals("1"))
                        {
                            // The first field of a line is taken as the client number.
                            mandant.Add(dateiZeile[0]);
                        }
                    }
                }
            }
            return mandant;
        }

        /// <summary>
        /// Gibt wahr zurück wenn ein Trennzeichen erkannt wird.
        /// </summary>
        /// <param name="Zeichen"> untersuchtes Zeichen</param>
        /// <returns>wahr</returns>
        private bool TrennZeichenGefunden(char Zeichen)
        {
            if (Zeichen == trennzeichen)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gibt wahr zurück wenn das Sonderzeichen erkannt wird.
        /// </summary>
        /// <param name="Zeichen">untersuchtes Zeichen</param>
        /// <returns>wahr</returns>
        private bool SonderZeichenGefunden(char Zeichen)
        {
            if (Zeichen == sonderzeichen)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prüft ob das in der Klasseninstanz angegebene Verzeichnis vorhanden ist.
        /// </summary>
        /// <returns>wahr wenn Verzeichnis vorhanden</returns>
        public bool VerzeichnisVorhanden()
        {
            if (verzeichnis != null)
            {
                System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(verzeichnis);
                if (info.Exists == true)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// prüft die Existenz des in der Instanz angegebenen Verzeichnisses
        /// </summary>
        /// <param name="Verzeichnispfad">Standardverzeichnis in dem sich zephirdateien befinden.</param>
        /// <returns>wahr wenn Verzeichnispfad gültig und das verzeichnis existiert.</returns>
        public bool VerzeichnisVorhanden(string Verzeichnispfad)
        {
            if (Verzeichnispfad != null && Verzeichnispfad != "")
            {
                System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(Verzeichnispfad);
                if (info.Exists == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prüft ob die aktuell auszulesende Datei im angegebenen Verzeichnis vorhanden ist.
        /// </summary>
        /// <returns>wahr wenn Datei vorhanden</returns>
        public bool DateiVorhanden(string dateiname)
        {
            if (dateiname != null)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(verzeichnis + "\\" + dateiname);
                if (info.Exists == true)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Löscht den Inhalt der momentan zu lesenden Zephirdatei.
        /// </summary>
        public void DateiInhaltLöschen()
        {
            datei = null;
            // GC.Collect forces the large field array to be released at once, rather than at the
            // next collection.
            GC.Collect();
        }

        /// <summary>
        /// Preüft ob Mandant Baugruppenfertigung verrechnet.
        /// </summary>
        /// <param name="mandantenNummer">Nummer des zu prüfenden Mandanten</param>
        /// <returns>ob der Mandant ausgeschlossen ist</returns>
        public bool MandantMitBaugruppenFertigung(string mandantenNummer)
        {
            foreach (string technr in mandantenMitBaugruppfenfertigung)
            {
                if (technr == mandantenNummer)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
