using System;
using System.IO;

namespace AsciiImport.Base
{
    /// <summary>
    /// Liest Langtexte aus einem Verzeichnis
    /// </summary>
    /// <remarks>Alle Dokumente aus einen Verzeichnis mit Langtexten<br></br>
    /// stehen bereit zum auslesen</remarks>
    public class LangTextReader
    {
        private string langtextVerzeichnis;

        /// <summary>
        /// initialisierung des LangTextReader
        /// </summary>
        /// <param name="langtextVerzeichnisPfad">Pfad der einzulesenden Verzeichnis</param>
        public LangTextReader(string langtextVerzeichnisPfad)
        {
            // The directory is taken only if it exists at construction; otherwise it stays null
            // and every lookup returns the number unchanged.
            if (langtextVerzeichnisPfad != null && langtextVerzeichnisPfad != "")
                if (Directory.Exists(langtextVerzeichnisPfad))
                    langtextVerzeichnis = langtextVerzeichnisPfad;
        }

        /// <summary>
        /// String Auslesen
        /// </summary>
        /// <param name="langtextnummer">Langtextnummer, nach der gesucht wird</param>
        /// <param name="dateikürzel">Kürzel im Dateinamen</param>
        /// <returns>string</returns>
        public string LangTextAuslesen(string langtextnummer, string dateikürzel)
        {
            if (langtextVerzeichnis != null)
            {
                // Files are checked in the order GetFiles returns them, and the first file whose
                // content contains the number wins.
                foreach (string d in Directory.GetFiles(langtextVerzeichnis))
                {
                        // With a null or empty dateikürzel no file matches, and the number is
                        // returned unchanged.
                        if(dateikürzel != null && dateikürzel != "")
                            if (d.IndexOf(dateikürzel) >= 0)
                        {
                            // The reader is opened with the default encoding, ignoring the
                            // encoding used for the import file.
                            StreamReader LangtextDatei = new StreamReader(d);
                            string LangtextDateiInhalt = LangtextDatei.ReadToEnd();
                            LangtextDatei.Close();
                            if (LangtextDateiInhalt.IndexOf(langtextnummer) >= 0)
                            {
                                // Returns the whole file content with every occurrence of the
                                // number removed, not only the part after it.
                                return LangtextDateiInhalt.Replace(langtextnummer, "");
                            }
                        }
                }
            }
            // If nothing is found the number itself is returned, so callers cannot tell a found
            // text from a miss.
            return langtextnummer;
        }
    }
}
