namespace Import.ImportFactorys
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Klasse für die Fehlerdateien.
    /// </summary>
    public class Fehlerdatei
    {
        private StreamWriter writer; // Schreibt in die Fehlerdatei, wenn es eine gibt
        private string fehlerDatei; // Diese Datei wird erstellt
        /// <summary>
        /// The Import_Log folder under the application start path is not created here. If it is
        /// missing, opening the writer fails.
        /// </summary>
        private string ordnerpfad = System.Windows.Forms.Application.StartupPath + "\\Import_Log";

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Fehlerdatei"/> Klasse.
        /// </summary>
        /// <param name="DateiName">Name der Datei.</param>
        public Fehlerdatei(string DateiName)
        {
            if (DateiName != null)
            {
                this.fehlerDatei = DateiName;
                // Opens in append mode, so errors from earlier runs with the same name stay in the
                // file until it is read out or deleted. With a null name no writer is created, and
                // Hinzufügen and DateiAbschließen then fail.
                this.writer = new StreamWriter(this.ordnerpfad + "\\" + this.fehlerDatei, true, System.Text.Encoding.UTF8);
            }
        }

        /// <summary>
        /// Datei schließen.
        /// </summary>
        public void DateiAbschließen()
        {
            // Closing flushes the buffered lines. Until then, FehlerdateiAuslesen on the same file
            // may see incomplete content.
            this.writer.Close();
        }

        /// <summary>
        /// Neue Zeile in die Datei.
        /// </summary>
        /// <param name="Fehler">Fehler die geschrieben werden sollen.</param>
        public void Hinzufügen(string Fehler)
        {
            this.writer.WriteLine(Fehler);
        }

        /// <summary>
        /// Datei löschen per String.
        /// </summary>
        /// <param name="DateiName">Dateiname.</param>
        /// <returns>True, wenn die Datei nicht mehr existiert.</returns>
        public static bool DateiLöschen(string DateiName)
        {
            File.Delete(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + DateiName);
            // File.Delete does not throw if the file is absent, so a missing file also reports
            // true.
            return File.Exists(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + DateiName) == false;
        }

        /// <summary>
        /// Lesen von einer Fehlerdatei.
        /// </summary>
        /// <param name="DateiName">Dateiname für den Lesezugriff.</param>
        /// <returns>Die gelesenen Zeilen der Fehlerdatei.</returns>
        public static List<string> FehlerdateiAuslesen(string DateiName)
        {
            List<string> Daten = new();
            StreamReader LeseReader = new(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + DateiName, System.Text.Encoding.UTF8);
            string ReadString = null;

            do
            {
                if ((ReadString = LeseReader.ReadLine()) != null)
                {
                    Daten.Add(ReadString);
                }
            }
            while (ReadString != null);

            LeseReader.Close();
            // Reading consumes the file: it is deleted after its lines are collected, so a second
            // call finds no file and throws.
            DateiLöschen(DateiName);

            return Daten;
        }
    }
}
