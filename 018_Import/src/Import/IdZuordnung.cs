namespace Import {
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using WindowsControlLibrary.Globalization;
    using System.Collections;

    /// <summary>
    /// Diese Klasse dient der Umschrift von Ids und der Schnittstelle gegenüber den Dateien.
    /// </summary>
    public class IdZuordnung {
        private string MDNr;
        private string Name;
        private StreamWriter schreiben;
        private StreamReader lesen;
        private StringBuilder pfad;
        public SortedList id;
        private bool schreib;
        
        /// <summary>
        /// Ein Konstruktor.
        /// </summary>
        /// <param name="mdnr"> 
        /// Gibt die Nummer des Mandanten an.
        /// </param>
        /// <param name="name">
        /// Gibt den Namen für die zu importierenden bzw. zu exportierenden Daten an.
        /// </param>
        /// <param name="Schreiben">
        /// Bestimmt ob ein Schreiben vorgesehen.
        /// </param>
        public IdZuordnung(string mdnr, string name, bool Schreiben) {
            this.MDNr = mdnr;
            this.Name = name;
            this.schreib = Schreiben;

            // The mapping file path is C:\Importtemp\<name>_<mdnr>.txt, e.g. name "Kunden" and
            // mandant "01" give C:\Importtemp\Kunden_01.txt; readers and writers of the same pair
            // share this file.
            this.pfad = new StringBuilder();
            this.pfad.Append(@"C:\Importtemp\");
            this.pfad.Append(this.Name); this.pfad.Append('_'); this.pfad.Append(this.MDNr); this.pfad.Append(".txt");
            if (this.schreib) {
                // Opening with append false truncates any earlier mapping file for this name and
                // mandant, and every file here uses code page 1252.
                this.schreiben = new StreamWriter(pfad.ToString(), false, Encoding.GetEncoding(1252));
            }
        }
        /// <summary> 
        /// Leerer Konstruktor.
        /// </summary>
        public IdZuordnung() { }

        /// <summary>
        /// Dieses Methode schreibt die Daten eines ID Wechsels in die Datei. Der Dataseparator ist ein Gleichheitszeichen.
        /// </summary>
        /// <param name="alteid">
        /// Die ID die umzuschreiben ist.
        /// </param>
        /// <param name="neueid">
        /// Die neu zuzuordnende ID.
        /// </param>
        public void Schreiben(string alteid, string neueid) {
            StringBuilder line = new StringBuilder();
            line.Append(alteid); line.Append("="); line.Append(neueid);
            // Requires the writing constructor; with Schreiben false or the empty constructor the
            // writer is null. Each line has the form old=new, e.g. "K17=42".
            this.schreiben.WriteLine(line.ToString());
            line.Length = 0;
        }

        /// <summary>
        /// Dieses Methode schreibt die Daten eines ID Wechsels mit einem Zusatz in die Datei. Der Dataseparator ist ein Gleichheitszeichen.
        /// Für Hilfssteuerdateien wird die Datei im Anhängemodus geöffnet und nach dem Schreiben wieder geschlossen.
        /// </summary>
        /// <param name="alteid">
        /// Die ID die umzuschreiben ist.
        /// </param>
        /// <param name="neueid">
        /// Die neu zuzuordnende ID.
        /// </param>
        /// <param name="zusatz">
        /// Ein zusätzlich mitzugebender Parameter / String.
        /// </param>
        public void Schreiben_(string alteid, string neueid, string zusatz) {
            StringBuilder line = new StringBuilder();
            line.Append(alteid); line.Append("="); line.Append(neueid); line.Append("="); line.Append(zusatz);

            bool close_first = false;
            // For help-control files the writer is reopened in append mode per line and closed
            // afterwards, so earlier lines survive and the file is complete on disk after each
            // call.
            if (Name.ToUpper().Contains("HILFSSTEUER")) {
                close_first = true;
                if (this.schreiben != null && this.schreiben.BaseStream != null && this.schreiben.BaseStream.CanWrite) {
                    this.schreiben.Close();
                }
                // Append mode keeps the lines written by previous calls, unlike the truncating
                // writer in the constructor.
                this.schreiben = new StreamWriter(pfad.ToString(), true, Encoding.GetEncoding(1252));
            }

            this.schreiben.WriteLine(line.ToString());
            line.Length = 0;

            // After this close the writer stays closed; a later Schreiben or SchreibenSchließen on
            // the same object works on a closed stream.
            if (close_first) {
                this.schreiben.Flush();
                this.schreiben.Close();
            }
        }

        /// <summary>
        /// Schließt den Schreibstrom.
        /// </summary>
        public void SchreibenSchließen() {
            this.schreiben.Close();
        }

        /// <summary>
        /// Schließt den Lesestrom.
        /// </summary>
        public void LesenSchließen() {
            if (this.lesen != null)
                this.lesen.Close();
        }

        /// <summary>
        /// Liest neu zugeordnete ID aus einer Datei aus. Zur weiteren Zurordnung der ID's.
        /// </summary>
        public void Lesen() {
            // Requires that the file exists; the stream stays open until LesenSchließen is called.
            this.lesen = new StreamReader(this.pfad.ToString(), Encoding.GetEncoding(1252));
            this.id = new SortedList();
            string line = "";
            while (line != null) {
                line = lesen.ReadLine();
                if (line != null) {
                    string[] lineparts = line.Split('=');
                    // Lines without "=" are skipped; only the first two parts are used, so a
                    // trailing extra part is ignored.
                    if (lineparts.Length >= 2) {
                        try {
                            // A duplicate old ID or a non-numeric new ID throws here, and the line
                            // is only reported in a message box, not stored.
                            id.Add(lineparts[0], int.Parse(lineparts[1]));
                        } catch {
                            MessageBox.Show(Sprachtools.Translate("{0} {1}", lineparts[0], lineparts[1]));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Liest neu zugeordnete ID samt Zusatztext aus einer Datei aus. Zur weiteren Zurordnung der ID's.
        /// </summary>
        public void Lesen_() {
            string dateiname = this.pfad.ToString();
            // A missing file leaves an empty mapping; the message appears unless the file name
            // (name, '_', mandant) starts with "User_".
            if (!File.Exists(dateiname)) {
                if ((this.Name + "_").IndexOf("User_") != 0) {
                    MessageBox.Show("Die Datei '" + dateiname + "' konnte nicht gefunden werden. Ohne diese Datei können keine Beleg importiert werden!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.id = new SortedList();
                return;
            }

            this.lesen = new StreamReader(dateiname, Encoding.GetEncoding(1252));

            Info steuerinfo = new Info();
            this.id = new SortedList();
            string line = "";
            while (line!= null) {
                line = lesen.ReadLine();
                if (line != null) {
                    string[] lineparts = line.Split('=');
                    if (lineparts.Length >= 3) {
                        // Keys are upper-cased, so old IDs differing only in case collapse and the
                        // first line wins.
                        if (!id.ContainsKey(lineparts[0].ToUpper())) {
                            steuerinfo.neuID = lineparts[1];
                            steuerinfo.Text = lineparts[2];
                            // Info is a struct, so each Add stores a copy; reusing steuerinfo
                            // across lines does not alias entries.
                            id.Add(lineparts[0].ToUpper() , steuerinfo);
                        }
                    }
                }
            }
        }
    }
}
