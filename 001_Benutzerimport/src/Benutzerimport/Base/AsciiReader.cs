using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Benutzerimport.Dialoge;
using WindowsControlLibrary.Globalization;




namespace Benutzerimport.Base
{
	/// <summary>
	/// AsciiReader liest alle in einem bestimmten Pfad liegenden 
	/// Dateien aus und speichert diese abhängig vom dort angegebenen 
	/// Begrenzer in eine Datensatz und Satzarten
	/// 
	/// Version 0.8
	/// </summary>
	public class AsciiReader
	{
        #region ...Properties...

        #region ...Variablen...
        private int anzahlZeilen;
        private int anzahlSpalten;
        private bool ladebalkenAusschalten;
        private bool zeilenBegrenzung;
        #endregion

		#region ...AnzahlZeilen READ ONLY public Property...
        /// <summary>
        /// Beinhaltet die Anzahl der momentan ausgelesenen Zeilen die mit der
        /// Methode DateiAuslesen() in das string[,] feld geschrieben wurden
        /// </summary>
        public int AnzahlZeilen
        {
            get { return anzahlZeilen; }
        }
        #endregion

        #region ...AnzahlSpalten READ_ONLY public Property...
        /// <summary>
        /// Beitinhaltet die Anzahl der momentan beschriebenen Spalten die 
        /// mit der Methode DateiAuslesen()in das string[,] feld geschrieben
        /// wurden
        /// </summary>
        public int AnzahlSpalten
        {
            get{ return anzahlSpalten; }
        }
        #endregion

        #region ...AktuellesTrennZeichen READ ONLY public Property...
        /// <summary>
        /// Beinhaltet das aktuelle Trennzeichen falls bei Problemen die 
        /// Methode Auslesen(../..)aufgerufen wird
        /// </summary>
        public char AktuellesTrennZeichen
        {
            get{ return trennZeichen;}
        }
        #endregion

        #region ...AktuellesSonderZeichen READ ONLY public Property...
        /// <summary>
        /// Beinhaltet das aktuelle Sonderzeichen falls bei Problemen die
        /// Methode Auslesen(.../...)aufgerufen wird
        /// </summary>
        public char AktuellesSonderZeichen
        {
            get{ return sonderZeichen;}
        }
        #endregion

        #region ...LadebalkenAusschalten READ ONLY public Property...
        /// <summary>
        /// Beinhaltet den aktuellen Boolean Wert welcher angibt ob
        /// der Ladebalken angezeigt wird oder nicht. 
        /// 
        /// Bsp: Bei Rückimports ist es unwichtig wie groß die Datei 
        /// ist da diese nur mit leerem Inhalt gefüllt wird. Aus diesem 
        /// Grunde macht eine Ladebalken keinen Sinn
        /// </summary>
        public bool LadebalkenAusschalten
        {
            get{return ladebalkenAusschalten;}
            set{ladebalkenAusschalten = value;}
        }

        #endregion

        #region ...ZeilenBegrenzung READ ONLY public Property...
        /// <summary>
        /// Beinhaltet den Booleschen Wert für die Zeilenbegrenzung.
        /// Wird dieser auf 'true' gesetzt wird nur die unter der Property
        /// MaximaleZeilenAuslesen angegebene Anzahl von Zeilen ausgelesen und 
        /// die Limitierung aktiviert.
        /// Wird der Wert auf 'false' gesetzt wird die Zeilenbegrenzung deaktiviert
        /// und alle vorhandenen Zeilen ausgelesen.
        /// Default-Wert ist 'false'
        /// </summary>
        public bool ZeilenBegrenzung
        {
            get{return zeilenBegrenzung;}
            set{zeilenBegrenzung = value;}
        }
        #endregion

        #region ..MaximaleZeilenAuslesen READ ONLY public Property...
        /// <summary>
        /// Beinhaltet die maximale auszulesende Zeilenanzahl für die
        /// ZeilenBegrenzungs-Option.
        /// Vorsicht: Bei der Eingabe von 0 wird die Property unverändert gelassen
        /// Default ist 200.
        /// </summary>
        public int MaximaleZeilenAuslesen
        {
            get{return maxZeilenAuslesen;}
            set{if(value>0){maxZeilenAuslesen = value;}}
        }
        private int maxZeilenAuslesen = 200;
        #endregion
        #endregion

        #region ...Variablen...
        /// <summary>
        /// Variableninitialisierung
        /// </summary>
        private char trennZeichen = ' ';
        private char sonderZeichen = ' ';
        #endregion

        #region ...Methoden...
        /// <summary>
        /// Konstruktor, nimmt Trennzeichen und Sonderzeichen entgegen
        /// </summary>
        /// <param name="Trennzeichen"></param>
        /// <param name="Sonderzeichen"></param>
        public AsciiReader(char Trennzeichen, char Sonderzeichen)
        {
            trennZeichen  = Trennzeichen;
            sonderZeichen = Sonderzeichen;
        }
		
        #region ...DateiAuslesen...
        /// <summary>
        /// Öffnet die Datei mit dem angegebenen Pfad, liest alle enthaltenen Datensätze
        /// in ein string[,] Feld die dann dem Aufrufer als Rückgabewert zur Verfügung stehen .
        /// Die Methode initialisiert die Read-Only Properties 'AnzahlZeilen' und 'AnzahlSpalten'
        /// </summary>
        /// <param name="dateiPfad">Beinhaltet den kompletten Pfad zur aktuellen Datei</param>
        /// <returns>string[,]</returns>
        public string[,] DateiAuslesen(string dateiPfad, Encoding encoding)
        {
            #region ...lokale Variablen...
            // Returns null instead of throwing when the path does not exist, so callers must
            // handle a null array.
            if (!File.Exists(dateiPfad)) return null;
            StreamReader dateiReader = null;
            Dialoge.Ladebalken ladebalken = new Ladebalken();
            string[,] feldAuszulesendeDatei = null;//initialsieren
            ArrayList datensaetze = new ArrayList();
            #endregion
            
            try
            {
                #region ...Ladebalken initialisieren...
                // The progress dialog is shown and refreshed before reading starts,
                // unless LadebalkenAusschalten is set.
                if (!ladebalkenAusschalten)
                {
                    ladebalken.Show();
                    ladebalken.Refresh();
                }
                #endregion
                
                //ReaderInitialisieren
                dateiReader = ReaderInitialisieren(dateiPfad,encoding);
               
                //Ladebalken zum ersten mal inkrementieren
                ladebalken.Inkrementieren(3,"Scanne Datei");

                // If the first read runs out of memory, it is retried once after a forced
                // collection. A second OutOfMemoryException reaches the outer catch and is wrapped
                // there.
                try // <-- hier catchen wir ggf. auf, da die auslesemethode neu gestartet wird!
                {
                    #region ...try-block Auslesen(dateiPfad,encoding,ladebalken)...
                    feldAuszulesendeDatei = Auslesen(dateiPfad,encoding,ladebalken);
                    #endregion
                }
                catch (OutOfMemoryException)
                {
                    // The reader opened above is closed and nulled before the retry, so the
                    // finally block does not close it again.
                    dateiReader.Close();
                    dateiReader = null;
                    System.GC.Collect();
                    Application.DoEvents();
                    feldAuszulesendeDatei = Auslesen(dateiPfad,encoding,ladebalken);                
                }
                finally
                {
                    //Is the file open? --> Schließen
                    if (dateiReader != null)
                        dateiReader.Close();
                }

                // Either the first read or the retry has assigned the array by this point, because
                // any other path throws.
                return feldAuszulesendeDatei; // <--hier ist feldAuszulesendeDatei nicht "unassigned"
            }
            catch(Exception ex)
            {
                // Every failure, including a repeated out-of-memory error, leaves as an
                // ApplicationException carrying only the inner message.
                throw new ApplicationException(Sprachtools.Translate("Im AsciiReader trat ein Fehler auf --> {0}", ex.Message));
            }
            finally
            {
                //close ladebalken
                ladebalken.Close();
                // The refresh and DoEvents let the closed dialog disappear from the screen before
                // control returns to the caller.
                ladebalken.Refresh();
                Application.DoEvents();
            }
        }
        #endregion

        #region ...MyReadLine (string)
        /// <summary>
        /// Reads one logical line. A line break between two quote characters stays part of the
        /// line, so quoted fields may span physical lines. Returns null only at end of stream.
        /// </summary>
        private static string MyReadLine(System.IO.StreamReader reader, char sonderZeichen)
        {
            try
            {
                // Null here marks end of file for the caller's loop, as distinct from an empty
                // string for a blank line.
                if (reader.Peek() < 0) return null;

                var builder = new StringBuilder();
                // True while inside a quoted section. It is toggled by each quote character, and
                // the quotes themselves are kept in the output.
                bool sonder = false; 
                char c;

                while (reader.Peek() >= 0)
                {
                    c = (char)reader.Read();

                    //Stellt fest, ob ein Sonderzeichen davor stand..
                    if (sonder)
                    {
                        if (c == sonderZeichen) sonder = false;
                        builder.Append(c);
                    }
                    else
                    {
                        if (c == sonderZeichen)
                        {
                            sonder = true;
                            builder.Append(c);
                        }
                        else
                        {
                            // CR, LF and CRLF each end a line. For CRLF the LF is consumed so that
                            // it does not produce an extra empty line.
                            if (c == '\r')
                            {
                                // See if this is \r\n - if not - push back
                                if (reader.Peek() == '\n') c = (char)reader.Read();
                                break;
                            }
                            else
                            {
                                if (c == '\n') break;
                                else builder.Append(c);
                            }
                        }
                    }
                }

                return builder.ToString();
            }
            catch (Exception ex)
            {
                string meldung = ex.Message;
                throw ex;                
            }
        }
        #endregion


        #region ...Auslesen (string... string[,])...
        /// <summary>
        /// Reads all logical lines into a rectangular array. The column count is the widest row,
        /// and shorter rows are padded with "". The number of rows is capped when ZeilenBegrenzung
        /// is set.
        /// </summary>
        private string[,] Auslesen(string dateiPfad,Encoding encoding,Benutzerimport.Dialoge.Ladebalken ladebalken)
        {
            #region ...lokale Variablen...
            StreamReader dateiReader = null;
            string[,] feldAuszulesendeDatei = null;
            ArrayList datensaetze = new ArrayList();
            // Progress target. It grows tenfold (10, 100, 1000...) whenever the rows read so far
            // reach it.
            int ladestatus = 10;
            #endregion

            //initialisieren
            anzahlSpalten = 0;
            dateiReader = ReaderInitialisieren(dateiPfad, encoding);
               
            ladebalken.Inkrementieren(ladestatus,"Scanne Datei");

            #region ..Einzelne Datensätze auslesen...
            string dateiLine = null;

            int zeit = 0;

            do
            {
                // zeit is counted but never read.
                zeit++;

                try
                {
                    var line = MyReadLine(dateiReader, sonderZeichen);
                    dateiLine = line;

                    // Empty lines are skipped and add no row. Only null ends the loop.
                    if (line != null && dateiLine.Length > 0)
                    {
                        //Auslese der gesamten Datei in einen ArrayList mit anderern ArrayLists an stellen
                        //der einzelnen Datensätze
                        ArrayList datensatz = DateiZeilenweiseAuslesen(dateiLine); // <---braucht die größte Zeit

                        //Auslesen der maximalen Spaltenanzahl, da dieser Wert 
                        if (anzahlSpalten < datensatz.Count) anzahlSpalten = datensatz.Count;

                        //Den neuen Satz an die Datensatzliste anhängen
                        datensaetze.Add(datensatz);


                        //Ladebalken rente neu erhöhen
                        if (datensaetze.Count >= ladestatus) ladestatus *= 10;


                        //Limitierung eingehalten (falls aktiv)
                        if (zeilenBegrenzung && datensaetze.Count >= maxZeilenAuslesen) break;

                        //Ladebalken rente neu erhöhen
                        ladebalken.Inkrementieren(ladestatus, "Dateigröße ermitteln");
                    }
                }
                catch (System.Exception) { dateiReader.Close(); throw; }

            } while (dateiLine != null);

            // The rows are held in datensaetze, so the file is closed before the array is built.
            dateiReader.Close();

            #region ..Ladebalken zurück setzen falls aktiv...
            ladebalken.Inkrementieren(ladestatus, "Dateigröße ermitteln");
            #endregion
            #endregion

            #region ..GC Reset...
            dateiLine   = null;
            dateiReader = null;
            GC.Collect();
            Application.DoEvents();
            #endregion

            #region ..Ergebnis und Größe der Datei in feldAuszulesendeDatei festhalten...
            //Beinhaltet die Anzahl der momentan ausgelesenen Zeilen
            anzahlZeilen = datensaetze.Count;

            //die Datei ins feld _feldAuszulesendeDatei schreiben
            feldAuszulesendeDatei	= new string[anzahlZeilen,anzahlSpalten];    

            // Example: rows of 3 and 5 fields give a 2x5 array, and row 0 gets "" in columns 3 and
            // 4.
            for (int d_zeile = 0; d_zeile < anzahlZeilen; d_zeile++) 
            {
                //Toller hack, da hier der Obtjekt-Typ Object nicht direkt zugewiesen werden kann
                ArrayList tmp_satz = (ArrayList)datensaetze[d_zeile];

                for (int d_spalte = 0; d_spalte < tmp_satz.Count; d_spalte++)
                {
                    //aktuelle Datei(Spalte) in feldAuszulesendeDatei[Datensatz,Spalte] schreiben
                    feldAuszulesendeDatei[d_zeile,d_spalte] = (string)tmp_satz[d_spalte];
                }

                for (int d_spalte = tmp_satz.Count; d_spalte < anzahlSpalten; d_spalte++)
                {
                    //Schreiben von diversen null-Werten (anzahlSpalten - dateianzahlspalten) je Datensatz
                    feldAuszulesendeDatei[d_zeile,d_spalte] = "";
                }

                //Ressourcenoptimierung, der nicht mehr benötigten Objekte zuzusprechen
                tmp_satz.Clear();
                tmp_satz = null;
                GC.Collect();
            }
            #endregion

            //Rückgabe des ausgelesen Datensaetzes ans aufrufende Objekt/die aufrufende Methode
            return feldAuszulesendeDatei;
        }
        #endregion


        #region ...ReaderInitialisieren...
        /// <summary>
        /// A null encoding throws here. The ASCII fallback applies only when EncodingName is null.
        /// </summary>
        private StreamReader ReaderInitialisieren(string dateiPfad,Encoding encoding)
        {
            StreamReader tmp_datei_reader = null;

            //Einlesen der gesamten Datei (Achtung ascii/unicode)
            if (encoding.EncodingName != null)	tmp_datei_reader = new StreamReader(dateiPfad,encoding);
            else tmp_datei_reader = new StreamReader(dateiPfad,Encoding.ASCII);	

            return tmp_datei_reader;
        }
        #endregion

        #region ...DateigrößeErmitteln...
        /// <summary>
        /// Counts rows and the widest column from lines already split out of the file, honouring
        /// the row limit. Blank lines are not counted.
        /// </summary>
        private void DateiGrößeErmitteln(string[] dateiZeilen)
        {
            int tmp_datensatz = 0,tmp_spalten = 0;
            //iterator und temporärer Satz
            ArrayList tmp_Zeile = new ArrayList();

            //dateigröße ermitteln und Anzahl Zeilen und Spaltenkapazität feststellen
            foreach(string dateizeile in dateiZeilen)
            {
                if (dateizeile == "") continue;
                
                tmp_Zeile = DateiZeilenweiseAuslesen(dateizeile);
				
                if (tmp_Zeile.Count > tmp_spalten)  tmp_spalten = tmp_Zeile.Count;

                if(tmp_spalten > 0) tmp_datensatz++;
				
                //Limit beachten (falls gesetzt)
                if (zeilenBegrenzung && tmp_datensatz >= maxZeilenAuslesen) break;    
            }

            //Werte setzen
            anzahlSpalten = tmp_spalten;
            anzahlZeilen  = tmp_datensatz;
        }
        #endregion

        #region ...DateiZeilenweiseAuslesen...
        /// <summary>
        /// Splits one line on the delimiter. Delimiters between quote characters stay in the field,
        /// and single quote characters are dropped. A doubled quote inside a quoted field becomes
        /// one literal quote. Example with delimiter ';' and quote '"': a;"b;c";"x""y" gives [a,
        /// b;c, x"y].
        /// </summary>
        private ArrayList DateiZeilenweiseAuslesen(string dateiZeile)
        {
            //Flag ob sonderZeichen gefunden wurde
            bool feststellen = false;
            bool einsZuEins =  true;
            string puffer = "";
            ArrayList datensatz = new ArrayList();
            
            //Datei um ein Leerzeichen ergänzen
            dateiZeile = dateiZeile + " ";

            //jedes Zeichen der Zeile auslesen bis länge - 1
            for (int i = 0; i < dateiZeile.Length - 1; i++)
            {
                //Construct für schnellen Zugriff auf das aktuelle Zeichen, als auch Folgezeichen
                char zeichen       = dateiZeile[i];
                char zeichenplus1  = dateiZeile[i + 1];

                if (TrennZeichenGefunden(zeichen))
                {
                    if (feststellen)
                    {
                        #region ; if
                        if (puffer == null) puffer = ""; //dient nur der warningunterdrückung
                        puffer = puffer + dateiZeile[i];
                        #endregion
                    }
                    else
                    {
                        #region ; else
                        if (puffer != null) datensatz.Add(puffer);
                        puffer = "";
                        #endregion
                    }
                }
                else if (SonderZeichenGefunden(zeichen))
                {
                    #region ; else if
                    //interne Flags setzen
                    feststellen = !feststellen;
                    // einsZuEins is always the inverse of feststellen. When the next character is
                    // also a quote, this first quote is kept only if the toggle has just closed a
                    // quoted section.
                    einsZuEins = !einsZuEins;
                    //weitere, evtl. vorhandene Sonderzeichen in den Puffer aufnehmen falls noch nicht erfolgt
                    if (SonderZeichenGefunden(zeichenplus1))
                    {
                        if (einsZuEins)
                        {
                            if (puffer == null) puffer = ""; //dient nur der warningunterdrückung
                            puffer = puffer + dateiZeile[i];
                        }
                    }
                    #endregion
                }
                else
                {
                    #region ; else
                    if (puffer == null) puffer = ""; //dient nur der warningunterdrückung
                    puffer = puffer + dateiZeile[i];
                    #endregion
                }
            }

            //es ist immer ein leerzeichen am ende des strings wenn der Puffer dann noch einen Wert enthalten
            //sollte muss dieser dem Datensatz hinzugefügt werden
            if (puffer.Length > 0) datensatz.Add(puffer);

            return datensatz;
        }
        #endregion

        #region ...TrennZeichenGefunden...
        private bool TrennZeichenGefunden(char zeichen)
        {
            if (zeichen == trennZeichen) return true;
            
            return false;
        }
        #endregion

        #region ...SonderZeichenGefunden...
        private bool SonderZeichenGefunden(char zeichen)
        {
            if (zeichen == sonderZeichen) return true;
			
            return false;		
        }
        #endregion
        #endregion
	}
}
