/*
 * Rebuilds a profile and its scripts from a file written by ProfildateiGenerator.
 * ProfildateiAuslesen reads line by line, decodes each line with Enigma.Dechiffrieren using a key
 * that starts at 3 and rises by one per line, and chooses a handler by the begin marker found in
 * the decoded text. SpaltenAuslesen cuts the quoted, semicolon-separated fields out of the line
 * and ignores the trailing padding, and ProfilAnlegen and SkriptAnlegen save those values through
 * the profil object, whose ID each script takes. Reading stops at the line containing EndDatei or
 * at the end of the file, while a progress window stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AsciiImport.Dialoge;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace AsciiImport.Base
{
    /// <summary>
    /// Ermöglicht Profildateien auszulesen und ein Profil zu erstellen
    /// </summary>
    public class ProfildateiLoader
    {
        /// <summary>
        /// Profile being filled; it is created only when the constructor gets a non-null path.
        /// </summary>
        private readonly Profil profil;
        /// <summary>
        /// Opened and closed inside ProfildateiAuslesen.
        /// </summary>
        private StreamReader profildatei;
        /// <summary>
        /// Set in ProfildateiAuslesen and used by SpaltenAuslesen, so SpaltenAuslesen may only run
        /// during reading.
        /// </summary>
        private Ladebalken ladebalken;

        #region Konstanten

        /// <summary>
        /// Must equal the generator's marker strings, because records are found by substring search
        /// in the decoded lines.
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

        private readonly string pfad;

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der ProfildateiLoader-Klasse.
        /// </summary>
        public ProfildateiLoader(string Pfad)
        {
            if (Pfad != null)
            {
                pfad = Pfad;
                profil = new Profil();
            }
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// Prüft ob das Ende erreicht wurde
        /// </summary>
        private bool DateiEndeErreicht(string Datensatz)
        {
            // True once the column text collected so far contains a record end marker, which stops
            // SpaltenAuslesen when no closing quote pattern ended the record. EndDatei is checked
            // in ProfildateiAuslesen instead.
            return Datensatz.IndexOf(EndHändlerSchlüssel) >= 0 || Datensatz.IndexOf(EndKundenSchlüssel) >= 0 ||
                   Datensatz.IndexOf(EndProfil) >= 0 || Datensatz.IndexOf(EndSkript) >= 0;
        }

        /// <summary>
        /// Überprüft ob der Händlercode korrekt ist
        /// </summary>
        private bool HändlerSchlüsselÜberprüfen(List<string> Händlerschlüssel)
        {
            if (Händlerschlüssel[0] != null && Händlerschlüssel[0] != "")
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Wandelt den Text die Codierung in den Enumwert Codierung um
        /// </summary>
        private Codierung InCodierungUmwandeln(string Typ)
        {
            // Only the exact texts ANSI, ASCII and UTF8 map to values; any other text, including
            // null, gives Codierung.NULL.
            switch (Typ)
            {
                case "ANSI":
                    return Codierung.ANSI;
                case "ASCII":
                    return Codierung.ASCII;
                case "UTF8":
                    return Codierung.UTF8;
                default:
                    return Codierung.NULL;
            }
        }

        /// <summary>
        /// Wandelt den Text des Dateityps in den Enumwert Dateityp um
        /// </summary>
        private Dateityp InDateiTypUmwandeln(string Typ)
        {
            // Compares the text with the enum names that the generator wrote via ToString; an
            // unmatched text gives Dateityp.Unbekannt.
            if (Typ == Dateityp.DBase.ToString())
            {
                return Dateityp.DBase;
            }
            if (Typ == Dateityp.Excel.ToString())
            {
                return Dateityp.Excel;
            }
            if (Typ == Dateityp.Textdatei.ToString())
            {
                return Dateityp.Textdatei;
            }
            return Dateityp.Unbekannt;
        }

        /// <summary>
        /// Returns the value from ImportTyp.GetValues() whose string form equals the text, or
        /// ImportTyp.Null when none does.
        /// </summary>
        private ImportTyp InImportTypUmwandeln(string Typ)
        {
            foreach (ImportTyp item in ImportTyp.GetValues())
            {
                if (item.ToString() == Typ)
                {
                    return item;
                }
            }
            return ImportTyp.Null;
        }

        /// <summary>
        /// Überprüft ob der Lizenzschlüssel korrekt ist
        /// </summary>
        private bool LizenzSchlüsselÜberprüfen(List<string> Lizenzschlüssel)
        {
            if (Lizenzschlüssel[0] != null && Lizenzschlüssel[0] != "")
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Legt das Profil aus der Profildatei an
        /// </summary>
        private void ProfilAnlegen(List<string> ProfilDaten)
        {
            try
            {
                // The profile is put in edit mode, filled, marked modified, saved and left; any
                // failure is rethrown as ApplicationException with the translated message.
                profil.QueryEditmode();
                profil.Name = ProfilDaten[0].ToString();
                // DateTime.Parse reads the text written by Erstellungsdatum.ToString() using the
                // current culture's rules.
                profil.Erstellungsdatum = new ZephirDate(DateTime.Parse(ProfilDaten[1]));
                // Restores characters below 33 that the Enigma round trip shifted up by 222. A
                // newline (10) encoded with key 6 becomes 226, decodes to 232, and 232 - 222 gives
                // 10.
                profil.Beschreibung = Enigma.SteuerzeichenUmwandeln(ProfilDaten[2]);
                profil.ProfilAusProfildatei = true;
                profil.SetModified();
                profil.Save();
                profil.LeaveEditmode();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Profil konnte nicht angelegt werden --> {0}", ex.Message));
            }
        }

        /// <summary>
        /// Liest die Profdildatei aus, legt die Profile und Skript an.
        /// </summary>
        public Profil ProfildateiAuslesen()
        {
            profildatei = new StreamReader(pfad, Encoding.ASCII);
            ladebalken = new Ladebalken();
            string datensatz = null;
            string aktion = null;
            // skriptczaehler only numbers the progress text. zeilenzaehler starts at 3 like the
            // generator's first line, so each line is decoded with the key it was encoded with.
            int skriptczaehler = 1;
            int zeilenzaehler = 3;
            ladebalken.Show();
            try
            {
                do
                {
                    datensatz = profildatei.ReadLine();
                    // End of file stops the loop without an EndDatei line, and the profile built
                    // so far is still returned.
                    if (datensatz == null)
                        break;
                    // The whole line, padding included, is decoded; only the part up to the
                    // record's end marker is used later.
                    datensatz = Enigma.Dechiffrieren(datensatz, zeilenzaehler);
                    // The BeginDatei line matches none of these branches and only advances the
                    // key. Replace removes the marker and leaves text starting with ;", which
                    // SpaltenAuslesen expects.
                    if (datensatz.IndexOf(BeginKundenSchlüssel) >= 0)
                    {
                        aktion = "Lizenzschlüssel ermitteln";
                        LizenzSchlüsselÜberprüfen(
                            SpaltenAuslesen(datensatz.Replace(BeginKundenSchlüssel, ""), aktion));
                    }
                    else if (datensatz.IndexOf(BeginHändlerSchlüssel) >= 0)
                    {
                        aktion = "Lizenzschlüssel ermitteln";
                        HändlerSchlüsselÜberprüfen(SpaltenAuslesen(
                            datensatz.Replace(BeginHändlerSchlüssel, ""), aktion));
                    }
                    else if (datensatz.IndexOf(BeginProfil) >= 0)
                    {
                        aktion = "Profil anlegen";
                        ProfilAnlegen(SpaltenAuslesen(datensatz.Replace(BeginProfil, ""), aktion));
                    }
                    else if (datensatz.IndexOf(BeginSkript) >= 0)
                    {
                        // aktion is the progress text shown while the line's characters are
                        // parsed.
                        aktion = "Skripte anlegen (" + skriptczaehler + ")";
                        SkriptAnlegen(
                            SpaltenAuslesen(datensatz.Replace(BeginSkript, ""), aktion));
                        skriptczaehler++;
                    }
                    ladebalken.Refresh();
                    // Incremented after every line, handled or not, so script n's line gets key
                    // n+7 as it was written.
                    zeilenzaehler++;
                } while (datensatz.IndexOf(EndDatei) < 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Reader and progress window are closed on success and on failure.
                profildatei.Close();
                ladebalken.Close();
            }
            return profil;
        }

        /// <summary>
        /// Legt das Skript entsprechend der Skriptdatei an.
        /// </summary>
        private void SkriptAnlegen(List<string> SkriptDaten)
        {
            try
            {
                profil.QueryEditmode();
                // NeuesSkript supplies AktuellesSkript, which is then edited, linked to the
                // profile's ID and saved.
                profil.NeuesSkript();
                profil.AktuellesSkript.QueryEditmode();
                profil.AktuellesSkript.ProfilID = profil.ID;
                profil.AktuellesSkript.Importtyp = InImportTypUmwandeln(SkriptDaten[0]);
                profil.AktuellesSkript.Dateiformat = InDateiTypUmwandeln(SkriptDaten[1]);
                profil.AktuellesSkript.TransferdateiPfad = SkriptDaten[2];
                profil.AktuellesSkript.Kommentar = Enigma.SteuerzeichenUmwandeln(SkriptDaten[3]);
                // Column indexes follow the generator's field order; column 7, the mapping, is
                // handled after the first save below.
                profil.AktuellesSkript.Trennzeichen = Convert.ToInt32(SkriptDaten[4]);
                profil.AktuellesSkript.Zusatztrennzeichen = Convert.ToInt32(SkriptDaten[5]);
                profil.AktuellesSkript.Codierung = InCodierungUmwandeln(SkriptDaten[6]);
                profil.AktuellesSkript.LangTextVerzeichnis = SkriptDaten[8];
                profil.AktuellesSkript.Startindex = Convert.ToInt32(SkriptDaten[11]);
                profil.AktuellesSkript.SkriptImportieren = true;
                // Funktionen
                try
                {
                    // Boolean.Parse accepts only "true" or "false", ignoring case and surrounding
                    // spaces; any other text turns functions off.
                    profil.AktuellesSkript.FunktionenAktiviert = Boolean.Parse(SkriptDaten[9]);
                }
                catch (Exception)
                {
                    profil.AktuellesSkript.FunktionenAktiviert = false;
                }
                try
                {
                    // Turns the generator's "||" back into newlines.
                    profil.AktuellesSkript.FunktionsCode = SkriptDaten[10].Replace("||", "\n");
                }
                catch (NullReferenceException)
                {
                    profil.AktuellesSkript.FunktionsCode = "";
                }
                // The script is saved and reopened before its mappings are built, and at that
                // point ZuordnungenFormatieren reads AktuellesSkript.SkriptID for each mapping.
                profil.AktuellesSkript.SetModified();
                profil.AktuellesSkript.Save();
                profil.AktuellesSkript.LeaveEditmode();
                profil.AktuellesSkript.QueryEditmode();
                profil.AktuellesSkript.Feldzuordnung = ZuordnungenFormatieren(SkriptDaten[7]);
                profil.AktuellesSkript.Save();
                profil.AktuellesSkript.LeaveEditmode();
                profil.SetModified();
                profil.Save();
            }
            catch (Exception ex)
            {
                // Any failure in this method, including bad numbers or missing columns, surfaces
                // as ApplicationException with the translated message.
                throw new ApplicationException(Sprachtools.Translate("Skript konnte nicht angelegt werden --> {0}",
                                               ex.Message));
            }
            finally
            {
                // Leaves profile edit mode on success and on failure alike.
                profil.LeaveEditmode();
            }
        }

        /// <summary>
        /// Liest eine Dateieintrag aus
        /// </summary>
        private List<string> SpaltenAuslesen(string Zeile, string Aktion)
        {
            // Parses text such as ;"a";"b";"c";EndSkript into ["a","b","c"]. A ";" then '"' pair
            // clears the column, a '"' then ";" then '"' sequence stores it, and a '"' then ";"
            // pair not followed by a quote stores the last column and stops, so the padding is
            // never parsed.
            List<string> Spalten = new List<string>();
            string Spalte = "";
            for (int i = 0; i < Zeile.Length; i++)
            {
                // Adds one progress step per character, with the line length as the total.
                ladebalken.Inkrementieren(Zeile.Length, Aktion);
                if (DateiEndeErreicht(Spalte))
                {
                    break;
                }
                // Opening pattern: clear the column and skip the quote.
                if (Zeile[i] == ';' && Zeile[i + 1] == '\"')
                {
                    Spalte = "";
                    i++;
                }
                else if (Zeile[i] == '\"' && Zeile[i + 1] == ';')
                {
                    // Between columns: store the column and jump past the separating semicolon and
                    // quote.
                    if (Zeile[i + 2] == '\"')
                    {
                        Spalten.Add(Spalte);
                        Spalte = "";
                        i += 2;
                        continue;
                    }
                    else
                    {
                        {
                            // Last column: the semicolon before the end marker is not followed by
                            // a quote.
                            Spalten.Add(Spalte);
                            break;
                        }
                    }
                }
                else
                {
                    // Any other character, including a lone quote or semicolon inside a value, is
                    // kept as text.
                    Spalte += Zeile[i];
                }
            }
            return Spalten;
        }

        /// <summary>
        /// Wandelt die Zuordnung aus der Profildatei in das entsprechende Format um
        /// </summary>
        private List<FeldZuordnung> ZuordnungenFormatieren(string Zuordnungen)
        {
            // Parses "0->2|A->B,1->3". Each comma item has "->" replaced by "|" and is then split,
            // giving 0,2,A,B and 1,3. Names are set only when there are at least four parts, and
            // empty items are skipped, so "" gives an empty list.
            List<FeldZuordnung> Liste = new List<FeldZuordnung>();
            FeldZuordnung zuord = null;
            foreach (string item in Zuordnungen.Split(','))
            {
                if (item != "")
                {
                    zuord = new FeldZuordnung();
                    string[] werte = item.Replace("->", "|").Split('|');
                    zuord.Quellfeldindex = Convert.ToInt32(werte[0]);
                    zuord.Zielfeldindex = Convert.ToInt32(werte[1]);
                    if (werte.Length >= 4)
                    {
                        zuord.Quellfeldnamen = werte[2] ?? "";
                        zuord.Zielfeldnamen = werte[3] ?? "";
                    }
                    // Each mapping is tied to the current script and saved on its own before it is
                    // added.
                    zuord.SkriptID = profil.AktuellesSkript.SkriptID;
                    zuord.SetModified();
                    zuord.Save();
                    Liste.Add(zuord);
                    zuord = null;
                }
            }
            return Liste;
        }

        #endregion
    }
}
