/*
 * Writes a profile and its import scripts to an encoded profile file plus a readable companion
 * text file. Each record line is encoded with Enigma.Chiffrieren under a per-line key and then
 * padded with random characters, so the line order fixes the keys: header 3, customer key 4,
 * dealer key 5, profile 6, script n gets n+7, and the end marker gets the script count plus 7.
 * Callers must run ProfildateiErzeugen first, then SkriptÜbergeben for each script with indexes
 * counting from 0, then Ende, which closes both writers. ProfildateiLoader reads the result by
 * decoding line k (counting from 0) with key k+3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AsciiImport.Base
{
    /// <summary>
    /// Schreibt eine Profildatei als Export bzw Unload
    /// </summary>
    public class ProfildateiGenerator
    {
        /// <summary>
        /// Writer for the encoded file; it stays null until ProfildateiErzeugen runs, which is what
        /// SkriptÜbergeben checks before writing.
        /// </summary>
        private StreamWriter profildatei;
        /// <summary>
        /// Writer for the companion .txt file, which holds the profile and script details
        /// unencoded.
        /// </summary>
        private StreamWriter profildateiPlain;

        #region Konstanten

        /// <summary>
        /// Marker texts that frame each record. ProfildateiLoader finds records by searching
        /// decoded lines for the same strings, so both sets must stay identical.
        /// </summary>
        private const string BeginDatei = "BeginDatei";
        private const string BeginHändlerSchlüssel = "BeginHändlerSchlüssel";
        private const string BeginKundenSchlüssel = "BeginSchlüssel";
        private const string BeginProfil = "BeginProfil";
        private const string BeginSkript = "BeginSkript";
        private const string EndDatei = "EndDatei";
        private const string EndHändlerSchlüssel = "EndHändlerSchlüssel";
        private const string EndKundenSchlüssel = "EndSchlüssel";
        private const string EndProfil = "EndProfil";
        private const string EndSkript = "EndSkript";

        #endregion

        /// <summary>
        /// Target path; it stays null when the constructor gets null, and opening a StreamWriter on
        /// a null path throws ArgumentNullException.
        /// </summary>
        private readonly string pfad;

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der ProfildateiGenerator-Klasse.
        /// </summary>
        public ProfildateiGenerator(string Pfad)
        {
            if (Pfad != null)
            {
                pfad = Pfad;
            }
        }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Profildatei wird abgeschlossen
        /// </summary>
        public void Ende(int Index)
        {
            // The end marker uses key Index+7, the key the next script would get. With two scripts
            // written as 0 and 1 it is encoded with 9, which matches the loader's line counter on
            // that line.
            profildatei.WriteLine(Enigma.Chiffrieren(EndDatei, Index + 7) + Enigma.DatenmüllErzeugen(390));
            for (int i = 0; i < 200; i++)
            {
                // 200 padding lines, sized by the first divisor that matches: i=0 and i=56 give
                // 400 characters, 7 gives 530, 5 gives 450, 3 gives 380 and 1 gives 300. Seeding
                // with i makes each line's characters depend only on i.
                if (i % 8 == 0)
                {
                    profildatei.WriteLine(Enigma.DatenmüllErzeugen(400, i));
                }
                else if (i % 7 == 0)
                {
                    profildatei.WriteLine(Enigma.DatenmüllErzeugen(530, i));
                }
                else if (i % 5 == 0)
                {
                    profildatei.WriteLine(Enigma.DatenmüllErzeugen(450, i));
                }
                else if (i % 3 == 0)
                {
                    profildatei.WriteLine(Enigma.DatenmüllErzeugen(380, i));
                }
                else
                {
                    profildatei.WriteLine(Enigma.DatenmüllErzeugen(300, i));
                }
            }
            // Both writers are flushed and closed only here, so a caller that skips Ende leaves
            // both files open and unflushed.
            profildatei.Flush();
            profildatei.Close();
            profildateiPlain.Flush();
            profildateiPlain.Close();
        }

        /// <summary>
        /// Formatiert die Zuordnung für die Profildatei
        /// </summary>
        private string FeldzuordnungFormatieren(List<FeldZuordnung> FeldZuordnung)
        {
            // Builds "src->dst", or "src->dst|srcName->dstName" when both names are non-blank, and
            // separates items with commas. For example, (0,2,"A","B") and (1,3 without names) give
            // "0->2|A->B,1->3".
            string zuordnung = "";
            int index = 0;
            // An empty list yields "", which the loader's ZuordnungenFormatieren turns back into
            // an empty list.
            if (FeldZuordnung.Count > 0)
            {
                foreach (FeldZuordnung item in FeldZuordnung)
                {
                    if (!string.IsNullOrWhiteSpace(item.Quellfeldnamen) && !string.IsNullOrWhiteSpace(item.Zielfeldnamen))
                    {
                        zuordnung += string.Format("{0}->{1}|{2}->{3}", item.Quellfeldindex, item.Zielfeldindex, item.Quellfeldnamen, item.Zielfeldnamen);
                    }
                    else
                    {
                        zuordnung += string.Format("{0}->{1}", item.Quellfeldindex, item.Zielfeldindex);
                    }
                    // Appends a comma after every item except the last; index counts the items
                    // already followed by a separator.
                    if (index < FeldZuordnung.Count - 1)
                    {
                        zuordnung += ",";
                        index++;
                    }
                }
            }
            return zuordnung;
        }


        /// <summary>
        /// Formatiert den Funktionscode für die Profildatei
        /// </summary>
        private string FunktionsCodeFormatieren(string FunktionsCode)
        {
            if (FunktionsCode != null)
            {
                // Newlines become "||" so the code stays on one record line; the loader's
                // SkriptAnlegen turns "||" back into "\n".
                return FunktionsCode.Replace("\n", "||");
            }
            return "";
        }

        /// <summary>
        /// Liefert den Händlerschlüssel (derzeit immer leer)
        /// </summary>
        private string Händlerschlüssel()
        {
            return "";
        }

        /// <summary>
        /// Man erhält nach dem Aufruf dieser Methode eine einsatzfähige Profildatei. Danach können
        /// Skripten hinzugefügt werden und abschliessend kann mit der Methode "Ende" die Profildatei
        /// abgeschlossen werden.
        /// </summary>
        public bool ProfildateiErzeugen(Profil Profil, string Lizenzschlüssel)
        {
            // false overwrites any existing file at pfad.
            profildatei = new StreamWriter(pfad, false, Encoding.UTF8);
            // The companion file has the same directory and base name as pfad but a .txt
            // extension, so profil.dat leads to profil.txt.
            string hiddenPath =
                Path.GetDirectoryName(pfad) + "\\" +
                Path.GetFileNameWithoutExtension(pfad) + ".txt";
            profildateiPlain = new StreamWriter(hiddenPath, false, Encoding.UTF8);
            // Every record after this one has the form Marker;"field";"field";EndMarker, with each
            // field quoted and separated by semicolons. The padding is appended after encoding.
            profildatei.WriteLine(Enigma.Chiffrieren(BeginDatei, 3) + Enigma.DatenmüllErzeugen(400));
            profildatei.WriteLine(Enigma.Chiffrieren(BeginKundenSchlüssel + ";" + "\"" + Lizenzschlüssel +
                                                     "\"" + ";" + EndKundenSchlüssel, 4) +
                                  Enigma.DatenmüllErzeugen(350));
            profildatei.WriteLine(Enigma.Chiffrieren(BeginHändlerSchlüssel + ";" + "\"" + Händlerschlüssel() + "\"" +
                                                     ";" + EndHändlerSchlüssel, 5) +
                                  Enigma.DatenmüllErzeugen(350));
            // Name, creation date and description become columns 0, 1 and 2 in the loader's
            // ProfilAnlegen.
            profildatei.WriteLine(Enigma.Chiffrieren(BeginProfil + ";" + "\"" + Profil.Name + "\"" + ";" + "\"" +
                                                     Profil.Erstellungsdatum.ToString() + "\"" + ";" + "\"" +
                                                     Profil.Beschreibung + "\"" + ";" + EndProfil, 6) +
                                  Enigma.DatenmüllErzeugen(300));
            // The readable line starts with the name without an opening quote and ends with the
            // description without a closing one.
            profildateiPlain.WriteLine(Profil.Name + "\"" + ";" + "\"" +
                                                     Profil.Erstellungsdatum.ToString() + "\"" + ";" + "\"" +
                                                     Profil.Beschreibung);
            return true;
        }

        /// <summary>
        /// Ein Skript wird in die Profildatei geschrieben.
        /// </summary>
        public bool SkriptÜbergeben(ImportSkript Skript, int Index)
        {
            // Returns false without writing when ProfildateiErzeugen has not run yet.
            if (profildatei != null)
            {
                string zuordnung = FeldzuordnungFormatieren(Skript.Feldzuordnung);
                // Twelve quoted fields, in the column order the loader's SkriptAnlegen reads them:
                // import type, format, transfer path, comment, separator, extra separator,
                // encoding, mapping, long-text directory, functions flag, function code, start
                // index. Key Index+7 puts script 0 on key 7, the fifth line.
                profildatei.WriteLine(Enigma.Chiffrieren(BeginSkript + ";" + "\"" + Skript.Importtyp + "\"" + ";" +
                                                         "\"" + Skript.Dateiformat + "\"" + ";" + "\"" +
                                                         Skript.TransferdateiPfad +
                                                         "\"" + ";" + "\"" + Skript.Kommentar + "\"" + ";" + "\"" +
                                                         Skript.Trennzeichen.ToString() + "\"" + ";" + "\"" +
                                                         Skript.Zusatztrennzeichen.ToString() + "\"" + ";" + "\"" +
                                                         Skript.Codierung.ToString() + "\"" + ";" + "\"" + zuordnung +
                                                         "\"" +
                                                         ";" + "\"" + Skript.LangTextVerzeichnis + "\"" + ";" + "\"" +
                                                         Skript.FunktionenAktiviert.ToString() + "\"" + ";" + "\"" +
                                                         FunktionsCodeFormatieren(Skript.FunktionsCode) + "\"" + ";" +
                                                         "\"" + Skript.Startindex.ToString() + "\"" + ";" +
                                                         EndSkript,
                                                         Index + 7) + Enigma.DatenmüllErzeugen(60));

                // For the readable copy, mappings are sorted by source index. Splitting on '-'
                // into at most two parts takes the text before "->", for example "12" from
                // "12->3|A->B".
                List<String> list = new List<string>(zuordnung.Split(','));

                list.Sort((x, y) => Convert.ToInt32(x.Split(new[] { '-' }, 2)[0]).CompareTo(Convert.ToInt32(y.Split(new[] { '-' }, 2)[0])));
                zuordnung = "";
                // Each entry is appended after "\r\n" with spaces around "->" and "|", so the
                // block begins with a line break and "0->2|A->B" reads "0 -> 2 | A -> B".
                list.ForEach(s => zuordnung = String.Join("\r\n", new[] { zuordnung, s.Replace("|", " | ").Replace("->", " -> ") }));

                // Labelled, readable form of the same script values, without the start index.
                profildateiPlain.WriteLine("Importtyp: " + Skript.Importtyp + "\r\n" + 
                "Dateiformat: " + Skript.Dateiformat + "\r\n" + "Transferdatei: " + Skript.TransferdateiPfad +
                                                    "\r\nKommentar: " + Skript.Kommentar + "\r\n\r\n" + "Trennzeichen1: " +
                                                    Skript.Trennzeichen + "\r\n" + "Trennzeichen2: " +
                                                     Skript.Zusatztrennzeichen + "\r\n" + "Kodierung: " +
                                                    Skript.Codierung + "\r\n" + zuordnung + "\r\n" + "Langtext-Verzeichnis: " +
                                                   Skript.LangTextVerzeichnis + "\r\n" + "Funktionen aktiviert: " +
                                                     Skript.FunktionenAktiviert + "\r\n" +
                                                    FunktionsCodeFormatieren(Skript.FunktionsCode) + "\r\n");
                return true;
            }
            return false;
        }

        #endregion
    }
}
