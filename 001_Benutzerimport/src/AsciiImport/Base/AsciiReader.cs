using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

namespace AsciiImport.Base
{

    /// <summary>
    /// AsciiReader für eine Textdatei 
    /// </summary>
    /// <remarks>Die Textdatei wird mit AsciiReader ausgelesen.<br></br>
    /// Die Werte werden in ein
    /// zweidimensionales string-Array übernommen</remarks>
    /// 
    public class AsciiReader
    {
        /* -------------- Variablen -------------------- */
        int anzahlZeilen;
        int anzahlSpalten;
        /// <summary>
        /// Default cap of 200 rows; it only takes effect when zeilenBegrenzung is set.
        /// </summary>
        int maxZeilenAuslesen = 200;
        /// <summary>
        /// Both characters default to a space until the constructor sets them; the constructor
        /// always overwrites them.
        /// </summary>
        char trennZeichen = ' ';
        char sonderZeichen = ' ';
        bool ladebalkenAusschalten;
        bool zeilenBegrenzung;

        /// <summary>
        /// Anzahl der Zeilen die Ausgelesen wurden.
        /// </summary>
        public int AnzahlZeilen { get => anzahlZeilen; }

        /// <summary>
        /// Anzahl der Spalten die Ausgelesen wurden
        /// </summary>
        public int AnzahlSpalten { get => anzahlSpalten; }

        /// <summary>
        /// Das momentane Trennzeichen, an dem beim Auslesen geteilt wird
        /// </summary>
        public char AktuellesTrennZeichen { get => trennZeichen; }

        /// <summary>
        /// Das momentane Sonderzeichen, das beim Auslesen Werte einschließt
        /// </summary>
        public char AktuellesSonderZeichen { get => sonderZeichen; }

        /// <summary>
        /// Gibt an, ob der Ladebalken ausgeschaltet werden soll
        /// </summary>
        public bool LadebalkenAusschalten { get => ladebalkenAusschalten; set => ladebalkenAusschalten = value; }

        /// <summary>
        /// zum begrenzung der zeilendaten<br></br>
        /// zeilen begerenung, zum debugmode wenn nur bestimmte Daten beim laden ausgelesen werden sollen
        /// </summary>
        public bool ZeilenBegrenzung { get => zeilenBegrenzung; set => zeilenBegrenzung = value; }

        /// <summary>
        /// maximale Anzahl der zuladenen zeilen
        /// </summary>
        public int MaximaleZeilenAuslesen
        {
            get
            {
                return maxZeilenAuslesen;
            }
            set
            {
                // Zero or negative values are ignored, so the cap stays at least 1 and keeps its
                // previous value otherwise.
                if (value > 0)
                    maxZeilenAuslesen = value;
            }
        }


        /// <summary>
        /// initialisierung des AsciiReader
        /// </summary>
        /// <param name="Trennzeichen">zeichen welches Beim auslesen geteilt wird</param>
        /// <param name="Sonderzeichen">zeichen welches Werte einschließt</param>
        public AsciiReader(char Trennzeichen, char Sonderzeichen)
        {
            this.trennZeichen = Trennzeichen;
            this.sonderZeichen = Sonderzeichen;
        }
        /* ------------------------ METHODEN ----------------- */


        /// <summary>
        /// ließt Textdatei aus
        /// </summary>
        /// <param name="dateiPfad">Pfad der einzulesenden Datei</param>
        /// <param name="encoding">Encodeingtype</param>
        /// <returns>string[,] mit allen Werten der eingelesenen Datei</returns>
        public string[,] DateiAuslesen(string dateiPfad, Encoding encoding)
        {
            // A missing file yields null rather than an exception, so callers must check for null.
            if (File.Exists(dateiPfad))
            {
                StreamReader reader;
                Dialoge.Ladebalken ladebalken = new Dialoge.Ladebalken();
                string[,] dateiZeilen = null;

                try
                {
                    // Show and Refresh paint the progress dialog before the blocking read starts,
                    // since no message loop runs during the read.
                    ladebalken.Show();
                    ladebalken.Refresh();
                    // This reader is opened only to fail early on an unreadable file; Auslesen
                    // opens its own reader on the same path.
                    reader = ReaderInitialisieren(dateiPfad, encoding);
                    ladebalken.Inkrementieren(3, Sprachtools.Translate("Scanne Datei"));

                    try
                    {
                        // On OutOfMemoryException the first reader is released, memory is
                        // collected and the read is tried exactly once more; a second failure
                        // reaches the outer catch.
                        dateiZeilen = Auslesen(dateiPfad, encoding, ladebalken);
                    }
                    catch (OutOfMemoryException)
                    {
                        reader.Close();
                        reader = null;
                        GC.Collect();
                        Application.DoEvents();

                        dateiZeilen = Auslesen(dateiPfad, encoding, ladebalken);
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }
                catch (Exception e)
                {
                    // Every failure, including a repeated OutOfMemoryException, is rethrown as
                    // ApplicationException carrying only the original message.
                    throw new ApplicationException(Sprachtools.Translate("Im AsciiReader trat ein Fehler auf --> {0}", e.Message));
                }
                finally
                {
                    // The dialog is closed on success and on failure; DoEvents lets the close be
                    // processed before returning.
                    ladebalken.Close();
                    ladebalken.Refresh();
                    Application.DoEvents();
                }

                return dateiZeilen;
            }
            return null;
        }


        /// <summary>
        /// Reads one logical line: CR, LF or CRLF end it only outside a quoted section, so a line
        /// break between two quote characters stays in the value. Quote characters are kept in the
        /// result. Returns null only at end of stream; an empty line returns "".
        /// </summary>
        static string MyReadLine(StreamReader reader, char sonderZeichen)
        {
            try
            {
                if (reader.Peek() < 0)
                    return null;

                StringBuilder sb = new StringBuilder();
                bool inSonder = false;
                while (reader.Peek() >= 0)
                {

                    char ch = (char)reader.Read();
                    if (inSonder)
                    {
                        // A quote inside a quoted section closes it and is still appended, so a
                        // doubled quote closes and reopens the section.
                        if (ch == sonderZeichen)
                            inSonder = false;

                        sb.Append(ch);
                    }
                    else
                    {
                        if (ch == sonderZeichen)
                        {
                            inSonder = true;
                            sb.Append(ch);
                        }
                        else
                        {
                            if (ch == '\r')
                            {
                                // Consumes the LF of a CRLF pair so it does not produce an extra
                                // empty line. At end of stream Peek returns -1, which the ushort
                                // cast turns into 0xFFFF, not '\n'.
                                if ((ushort)reader.Peek() == '\n')
                                {
                                    ch = (char)reader.Read();
                                }
                                break;
                            }
                            else
                            if (ch == '\n')
                            {
                                break;
                            }
                            else
                                sb.Append(ch);
                        }
                        
                    }
                }
                return sb.ToString();
            }
            catch (Exception e)
            {

                string msg = e.Message;
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }

        }

        /// <summary>
        /// Reads all rows into lists first, because the column count is only known after the widest
        /// row; the result is a rectangular array anzahlZeilen by anzahlSpalten.
        /// </summary>
        private string[,] Auslesen(string dateiPfad, Encoding encoding, Dialoge.Ladebalken ladebalken)
        {
            StreamReader reader = null;
            string[,] ausgelesenerText = null;
            // The progress target grows tenfold (10, 100, 1000, ...) so the bar keeps moving on
            // files of unknown length.
            int fortschrittMarke = 10;
            this.anzahlSpalten = 0;

            reader = ReaderInitialisieren(dateiPfad, encoding);
            ladebalken.Inkrementieren(fortschrittMarke, Sprachtools.Translate("Scanne Datei"));

            List<List<string>> listString = new List<List<string>>();

            string textZeile = null;

            int i = 0;
            do
            {
                try
                {

                    i++;
                    textZeile = MyReadLine(reader, sonderZeichen);
                    if (textZeile != null)
                    {
                        // Empty lines are skipped and do not count as rows.
                        if (textZeile.Length > 0)
                        {
                            List<string> zeilenOhneKommentarzeichen = DateiZeilenweiseAuslesen(textZeile);
                            // anzahlSpalten is reset at the start of each read and grows to the
                            // widest row of the current file.
                            if (this.anzahlSpalten < zeilenOhneKommentarzeichen.Count)
                                this.anzahlSpalten = zeilenOhneKommentarzeichen.Count;

                            listString.Add(zeilenOhneKommentarzeichen);


                            // This compares the number of rows collected so far in this read.
                            if (listString.Count >= fortschrittMarke)
                                fortschrittMarke *= 10;
                            // wenn begrenze und anzahl
                            if (zeilenBegrenzung && listString.Count >= maxZeilenAuslesen)
                                break;

                            ladebalken.Inkrementieren(fortschrittMarke, Sprachtools.Translate("Dateigröße ermitteln"));
                        }
                    }

                }
                catch (Exception)
                {

                    // Any error while reading or splitting closes the reader and is passed on to
                    // the caller.
                    reader.Close();
                    throw;
                }

            } while (textZeile != null);

            reader.Close();

            ladebalken.Inkrementieren(fortschrittMarke, Sprachtools.Translate("Dateigröße ermitteln"));

            textZeile = null;
            reader = null;
            GC.Collect();
            Application.DoEvents();
            // The row count is set only here, after reading, from the rows actually collected.
            this.anzahlZeilen = listString.Count;
            ausgelesenerText = new string[anzahlZeilen, anzahlSpalten];

            for (int j = 0; j < anzahlZeilen; j++)
            {
                List<string> spalten = listString[j];
                for (int k = 0; k < spalten.Count; k++)
                {
                    ausgelesenerText[j, k] = spalten[k];
                }
                // fehlende Spalten mit Leerstrings auffüllen
                for (int k = spalten.Count; k < anzahlSpalten; k++)
                {
                    // Shorter rows are padded with "" so no cell of the result is null; for
                    // example rows of 2 and 3 fields give a 2x3 array whose first row ends in "".
                    ausgelesenerText[j, k] = "";
                }
                spalten?.Clear();
                spalten = null;

                // A full garbage collection runs once per row, so copying costs grow with the row
                // count.
                GC.Collect();
            }


            return ausgelesenerText;
        }

        private StreamReader ReaderInitialisieren(string dateiPfad, Encoding encoding)
        {
            // Falls back to ASCII only if EncodingName is null; a null encoding argument throws
            // before this check.
            return new StreamReader(dateiPfad, encoding.EncodingName != null ? encoding : Encoding.ASCII);
        }

        /// <summary>
        /// Counts rows and columns the same way Auslesen does, but from lines already in memory;
        /// empty strings are skipped and the row limit applies.
        /// </summary>
        private void DateiGrößeErmitteln(string[] dateiZeilen)
        {
            int zeilenAnzahl = 0;
            int spaltenAnzahl = 0;
            List<string> itemInDateiZeile = new List<string>();

            foreach (string dateiZeile in dateiZeilen)
            {
                if (dateiZeile == "")
                    continue;
                itemInDateiZeile = DateiZeilenweiseAuslesen(dateiZeile);
                //Hier wird das Anzahl der Spalten ermittelt
                if (itemInDateiZeile.Count > spaltenAnzahl)
                    spaltenAnzahl = itemInDateiZeile.Count;

                //Hier wird die Anzahl der Zeilen ermittelt
                if (spaltenAnzahl > 0)
                    zeilenAnzahl++;


                // wenn begrenze und anzahl
                if (zeilenBegrenzung && zeilenAnzahl >= maxZeilenAuslesen)
                    break;
            }
            anzahlSpalten = spaltenAnzahl;
            anzahlZeilen = zeilenAnzahl;
        }

        /// <summary>
        /// Splits one line at the separator. The quote character toggles quoted mode, in which
        /// separators are kept as text; the quote characters themselves are dropped, except that a
        /// doubled quote keeps one. For example 6000;1010;"Gezeichnetes Kapital"; gives 6000, 1010,
        /// Gezeichnetes Kapital.
        /// </summary>
        private List<string> DateiZeilenweiseAuslesen(string dateiZeile)
        {
            /* dateiZeile = Zeile in der Datei, z.B.
            * sachkonto;kurzname;bezeichnung;
            * 6000;1010;"Gezeichnetes Kapital";
            *                                   */

            bool instanz = false,
            erlaubnis = true;

            string aktuelleSpaltenInhalt = "";

            //Zum Zusammenspeicher der SpaltenInhalte
            List<string> spaltenInhalte = new List<string>();
            //Hack
            dateiZeile += " ";
            // Because of the appended space, the loop sees the last real character with a
            // following character to look at, and the space itself is never processed.
            for (int i = 0; i < (dateiZeile.Length - 1); i++)
            {
                char zeichen = dateiZeile[i];
                char nächstesZeichen = dateiZeile[i + 1];

                /* 1. Fall Trennzeichen gefunden und 
                * NICHT im Anführungzeichenmodus:
                * dann wird der gespeicherte Spaltenwert
                * übernommen und ein neuer begonnen.
                * Im Anführungszeichenmodus wird das
                * Trennzeichen gespeichert*/

                if (TrennZeichenGefunden(zeichen))
                {
                    if (instanz)
                    {
                        if (aktuelleSpaltenInhalt == null)
                            aktuelleSpaltenInhalt = "";

                        aktuelleSpaltenInhalt += dateiZeile[i].ToString();
                    }
                    else
                    {
                        // A field is stored at every unquoted separator, even when empty, so ;;
                        // gives an empty field between them.
                        if (aktuelleSpaltenInhalt != null)
                            spaltenInhalte.Add(aktuelleSpaltenInhalt);
                        aktuelleSpaltenInhalt = "";
                    }
                }

                /*2. Fall Anführungszeichen gefunden
                * dann Anführungszeichenmodus umschalten*/
                else if (SonderZeichenGefunden(zeichen))
                {
                    instanz = !instanz;
                    // erlaubnis is always the opposite of instanz; after the toggle it is true
                    // only when a quoted section has just been closed.
                    erlaubnis = !erlaubnis;

                    /*Außerdem prüfen wir, ob nächstes Zeichen auch ein
                    * Anführungszeichen ist! Wenn ja, müssen wir diese auch wieder
                    * speichern, denn es ist ein Inch-Symbol oder "-Symbol*/
                    if (SonderZeichenGefunden(nächstesZeichen) && erlaubnis)
                    {
                        if (aktuelleSpaltenInhalt == null)
                            aktuelleSpaltenInhalt = "";

                        aktuelleSpaltenInhalt += dateiZeile[i].ToString();
                    }
                }

                /*3. Fall normaler Eintrag, einfach speichern*/
                else
                {
                    if (aktuelleSpaltenInhalt == null)
                        aktuelleSpaltenInhalt = "";

                    aktuelleSpaltenInhalt += dateiZeile[i].ToString();
                }
            }

            // A trailing field is added only if it is non-empty, so a line ending in the separator
            // has no empty last field, while an empty field in the middle is kept.
            if (aktuelleSpaltenInhalt.Length > 0)
                spaltenInhalte.Add(aktuelleSpaltenInhalt);
            

            return spaltenInhalte;
        }

        private bool TrennZeichenGefunden(char zeichen)
        {
            if (zeichen == trennZeichen)
                return true;
            return false;
        }

        private bool SonderZeichenGefunden(char zeichen)
        {
            if (zeichen == sonderZeichen)
                return true;
            return false;
        }
    }
}
