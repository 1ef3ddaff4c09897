/*
 * Scans one C# source file line by line and turns its user-visible strings into translation keys.
 * It takes the literals passed to Sprachtools.Translate anywhere in the file and, inside the
 * InitializeComponent body, ToolTipText assignments, SetToolTip calls and each control's Text
 * value. Sonderzeichen_entfernen turns each string into a camel-cased key, which is checked
 * against the caller's known keys and the keys already found in this run. New keys go into Deutsch
 * as raw-text/key pairs, each with a pixel width from the control's Size line or a per-type
 * default, widened until the text measured in font1 fits. Daten_in_DB_schreiben then stores them
 * in the StringKey table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
namespace Mehrsprachigkeit
{
    /// <summary>
    /// A Form whose designer part only sets its name and client size. The class carries the parsing
    /// methods and the state they share: font1 must be assigned before Quellcode_Auslesen runs, and
    /// Deutsch and zeichenlänge hold results afterwards.
    /// </summary>
    public class CodeDurchsuchung : Form
    {
        /// <summary>
        /// Every MeasureString call in this class uses this field, so it has to be assigned before
        /// Quellcode_Auslesen runs; measuring with a null font throws.
        /// </summary>
        public Font font1;
        /// <summary>
        /// Largest character count of any designer Text value that passed Text_filtern, counted
        /// after escape sequences became real characters; it only grows and is not reset between
        /// scans.
        /// </summary>
        private int Zeichenlänge = 0;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Grows in pairs: the text as found at an even index, followed by its key at the next odd
        /// index. Quellcode_Auslesen also compares each designer text against every entry, raw
        /// texts and keys alike, to skip repeats, and nothing here clears the list, so entries from
        /// earlier scans count too.
        /// </summary>
        public List<string> Deutsch = new List<string>();
        /// <summary>
        /// Side result of Size_auslesen: the value of the last Text assignment in the section it
        /// was given, or "" when there is none. Quellcode_Auslesen reads it right after that call,
        /// so the two steps must stay in this order.
        /// </summary>
        public string aktuellerText = "";
        /// <summary>
        /// Width for the next key as a decimal string, because Size_auslesen returns it that way;
        /// Translate and tooltip texts set the fixed value 100000, designer texts take the value
        /// from Size_auslesen, which the measuring loop may raise in steps.
        /// </summary>
        private string TextBreite = "";
        #region Konstruktor
        /// <summary>
        /// Runs only the designer setup; the scan state comes from the field initializers, so a
        /// second scan on the same instance starts with the Deutsch entries and maximum length of
        /// the first.
        /// </summary>
        public CodeDurchsuchung()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            this.InitializeComponent();
            var aktuellerBenutzer = User.Current;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Read and write access to the longest collected text length; writing 0 lets a new scan
        /// measure from scratch.
        /// </summary>
        public int zeichenlänge
        {
            get { return Zeichenlänge; }
            set { Zeichenlänge = value; }
        }
        #endregion
        /// <summary>
        /// Extracts the literal from a line that assigns a Sprachtools.Translate result to a Text
        /// property. The line must pass four nested tests in turn, and failing any one of them
        /// yields "". A surviving literal shorter than two characters is also emptied, and the rest
        /// goes through Text_filtern, so the result is either a usable text or "".
        /// </summary>
        private string CodeText_auslesen(string Text)
        {
            // A line containing "//" anywhere is treated as commented out and dropped, even when
            // the two slashes sit inside the literal.
            if (!Regex.IsMatch(Text, "//"))
            {
                Text = Text.Trim();
                // Keeps the trimmed original line, because the tests below look at it after Text
                // has been cut down.
                string pBefehl = Text;
                // Two trim sets of letters, digits, brackets, operators and whitespace; the first
                // holds the double quote but no period, the second the period but no quote, so
                // trimming with the second stops at a literal's quote.
                string Steuerzeichen = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789\"(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
                string SondSteuerz = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
                char[] StC = new char[SondSteuerz.Length];
                char[] prSTC = new char[Steuerzeichen.Length];
                StC = SondSteuerz.ToCharArray();
                prSTC = Steuerzeichen.ToCharArray();

                // When this marker occurs, the receiver and call prefix are cut off below so that
                // only the arguments remain.
                string pCallzeichen = ".Text";

                //Wenn bereits das Suchmuster in vier Klammern im Text ist dann nur die Suchklammer entfernen
                if (Regex.IsMatch(Text, pCallzeichen))
                {
                    // Longest run of code characters ending in ".Text(", that is the receiver plus
                    // the call prefix; replacing it with "" leaves the argument list.
                    string richtigesPattern =
                        Regex.Match(Text,
                                    "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.Text\\()")
                             .ToString();
                    // No such run was found although ".Text" occurs, so the first five characters,
                    // the length of ".Text", are cut from the start of the line instead.
                    if (richtigesPattern == "")
                    {
                        int LängeZuDelete = pCallzeichen.Length;
                        Text = Text.Remove(0, LängeZuDelete);
                    }
                    else
                        Text = Text.Replace(richtigesPattern, "");
                }

                // Four conditions, each in its own if: the original line names the fully qualified
                // Translate call; it holds a ".Text =" assignment or a comma followed by a quote;
                // the reduced text still holds a quoted run of letters, digits, spaces and simple
                // punctuation; and it does not match the pattern of a member access followed by a
                // quoted string. Each else branch below returns "".
                if (Regex.IsMatch(pBefehl, "Zephir\\.Globalization\\.Sprachtools\\.Translate",
                                  RegexOptions.IgnorePatternWhitespace))
                    if (Regex.IsMatch(pBefehl, ".Text([ ]*)=") || Regex.IsMatch(pBefehl, "((,)+([ ]*)+(\"))"))
                        if (Regex.IsMatch(Text, "\"([\\s\\w .öäüÖÄÜßóúáÁÚÓ\\(\\)\\[\\]:-]*)\"",
                                          RegexOptions.IgnorePatternWhitespace))
                            if (!Regex.IsMatch(Text,
                                               "([\\s\\w\\d -*/\\+\\(\\)\\{\\}]*)\\.([\\s\\w\\d -*/\\+\\(\\)\\{\\}]*)\\\"([\\s\\w\\d -*/\\+\\(\\)\\{\\}]*)\\\"(\\)*)(;*)(,*)",
                                               RegexOptions.IgnorePatternWhitespace))
                            {
                                // Removes the call name, peels leading code characters with both
                                // trim sets until the opening quote, drops that quote, then trims
                                // trailing code up to the closing quote and removes it as well.
                                Text = Text.Replace("Zephir.Globalization.Sprachtools.Translate", "");
                                Text = Text.TrimStart(prSTC);
                                Text = Text.TrimStart(StC);
                                Text = Text.TrimStart('"');
                                Text = Text.TrimEnd(StC);

                                Text = Text.TrimEnd('"');
                                Text = Text.TrimStart(' ');
                            }
                            else
                            {
                                Text = "";
                            }
                        else
                        {
                            Text = "";
                        }
                    else
                    {
                        Text = "";
                    }
                else
                {
                    Text = "";
                }
            }
            else
            {
                Text = "";
            }
            // A text of zero or one character gets no key; the empty result also skips
            // Text_filtern below.
            if (Text.Length < 2)
            {
                Text = "";
            }
            // Text_filtern can still reject the text, for instance when it starts like a path or a
            // link, or is only a control type name.
            if (Text != "" && Text != " ")
            {
                Text = Text_filtern(Text);
            }

            return Text;
        }
        /// <summary>
        /// Stores new keys. NewKey and NewSize are parallel lists, the width at index i belonging
        /// to the key at index i, and both are edited in place, so they must keep the same length.
        /// The first loop widens each width until the measured key fits, compares keys listed in
        /// KeyKontrolle with their stored rows and drops entries without letters or too short; the
        /// second loop inserts what remains into StringKey with Version 1.
        /// </summary>
        private void Daten_in_DB_schreiben(List<string> NewKey, List<string> NewSize, List<string> KeyKontrolle)
        {
            //löschen der Leeren Texte und Keys
            for (int i = 0; i < NewKey.Count; i++)
            {
                string testerspezial = NewKey[i].ToString();
                string comparespecial = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß";
                char[] charcomparespecial = new char[comparespecial.Length];
                charcomparespecial = comparespecial.ToCharArray(0, comparespecial.Length);
                // Index of the first ASCII letter, umlaut, ß or circumflex vowel in the key; -1
                // means it has none, and the entry is removed further down.
                int testercharpositionspecial = testerspezial.IndexOfAny(charcomparespecial);
                string zerlegterTextmax = NewSize[i].ToString();

                //wenn Mehrstufig wird die BreitenTabelle angepasst
                #region
                TextBox Breitenberechnung = new TextBox();
                Breitenberechnung.Text = NewKey[i].ToString();

                Graphics measureTextSize = Breitenberechnung.CreateGraphics();
                // Measures the key with font1 on the Graphics of a throwaway TextBox, floored to
                // whole pixels. The width then grows in steps of its own starting value until it
                // exceeds that measure: a stored 75 against a 160-pixel key goes 75, 150, 225 and
                // stops at 225.
                int BreiteNeukonditional = Convert.ToInt32(Math.Floor(measureTextSize.MeasureString(Breitenberechnung.Text, font1).Width));
                int SchrittweiteKonditional = Convert.ToInt32(zerlegterTextmax);
                while (Convert.ToInt32(zerlegterTextmax) <= BreiteNeukonditional)
                {
                    zerlegterTextmax = Convert.ToString(Convert.ToInt32(zerlegterTextmax) + SchrittweiteKonditional);
                }
                // One Graphics and one TextBox are created per key, so both are released on every
                // pass.
                measureTextSize.Dispose();
                Breitenberechnung.Dispose();

                // The loop only ever raises the value, so this check writes back only a widened
                // width and keeps the original string otherwise.
                if(Convert.ToInt32(NewSize[i].ToString()) < Convert.ToInt32(zerlegterTextmax))
                {
                    NewSize[i] = zerlegterTextmax;             
                }
                #endregion

                //wenn Schlüssel schon mal bearbeitet worden ist, die Breitentabelle auffrischen
                #region
                for (int E = 0; E < KeyKontrolle.Count; E++)
                {
                    // For each control key equal to the current key, MaxPixelBreite is read from
                    // the key's StringKey row and overwritten with the new width when the new one
                    // is smaller; the entry is then removed from both lists so the insert loop
                    // skips it.
                    if (NewKey.Count > 0)
                    {
                        if (i < NewKey.Count)
                        {
                            if (NewKey[i].ToString() == KeyKontrolle[E].ToString())
                            {
                                // Doubles embedded quotes so the key can sit inside the
                                // double-quoted literal of the query text and of the update
                                // condition.
                                string sichererKey = NewKey[i].ToString().Replace("\"", "\"\"");
                                var musterloesch = User.Current.Datenbankverbindung.getResultReaderEx("Select MaxPixelBreite From StringKey Where aKey = \"" + sichererKey + "\"");

                                while (musterloesch.Read())
                                {
                                    int MaxBreite = musterloesch.GetInt32("MaxPixelBreite");
                                    if (Convert.ToInt32(NewSize[i]) < MaxBreite)
                                    {
                                        var zeichenlesch = new Parameter("MaxPixelBreite", NewSize[i].ToString());
                                        User.Current.Datenbankverbindung.UpdateValues("StringKey", "aKey = \"" + sichererKey + "\"", new Parameter[] { zeichenlesch });

                                    }
                                }
                                NewKey.RemoveAt(i);
                                NewSize.RemoveAt(i);
                            }
                        }
                    }
                }
                #endregion
                //entfernen wenn keine Umstände man Spielerei mit dem Nichtgebrauchen sind.
                #region
                if (testercharpositionspecial <= -1)
                {
                    // Removing at i and stepping i back makes the next pass look at the entry that
                    // moved into position i.
                    NewKey.RemoveAt(i);
                    NewSize.RemoveAt(i);
                    i--;
                }
                #endregion
                //check ob gelöscht oder nicht
                #region
                else if (NewKey.Count > 0 && NewSize.Count > 0)
                {
                    // From the second entry on, keys shorter than two characters, empty keys and
                    // the bare call name "MessageBox.Show" are removed the same way.
                    if (i < NewKey.Count && i > 0)
                    {
                        if (testerspezial.Length < 2 || NewKey[i].ToString() == "" || NewKey[i].ToString() == "MessageBox.Show")
                        {
                            NewKey.RemoveAt(i);
                            NewSize.RemoveAt(i);
                            i--;
                        }
                    }
                }
                #endregion
            }
            // One StringKey row per surviving key: the key text, its width converted to an integer
            // and Version 1.
            for (int i = 0; i < NewKey.Count; i++)
            {
                var parm = new Parameter[3];
                parm[0] = new Parameter("aKey", NewKey[i].ToString());
                parm[1] = new Parameter("MaxPixelBreite", Convert.ToInt32(NewSize[i]));
                parm[2] = new Parameter("Version", 1);

                User.Current.Datenbankverbindung.InsertValues("StringKey", parm);
            }
        }
        /// <summary>
        /// Pulls the first string literal out of a MessageBox.Show line. Example:
        /// MessageBox.Show("Fehler beim Laden"); loses its first 15 characters, "MessageBox.Show",
        /// becomes ("Fehler beim Laden");, then the parenthesis and opening quote are trimmed from
        /// the front and ");" and the closing quote from the back, leaving Fehler beim Laden.
        /// Commented lines, lines without a quote and results of two characters or fewer come back
        /// as "".
        /// </summary>
        private string Exeption_MsgBox_auslesen(string Text)
        {
            //ist es ausgeklammert
            if (!Regex.IsMatch(Text, "//"))
            {
                //entferne Whitespaces
                Text = Text.Trim();

                // Trim set of code characters without the double quote, so trimming from either
                // end stops at the literal's quotes.
                string Steuerzeichen =
                    "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
                char[] prSTC = new char[Steuerzeichen.Length];
                prSTC = Steuerzeichen.ToCharArray();
                //suche nach Exceptions
                string pBefehl = "MessageBox.Show";

                //Wenn bereits das Suchmuster in vier Klammern im Text ist dann nur die Suchklammer entfernen
                if (Regex.IsMatch(Text, pBefehl))
                {
                    // Everything up to and including "MessageBox.Show(", found only when something
                    // precedes the call on the line; replacing it leaves the argument list.
                    string richtigesPattern =
                        Regex.Match(Text,
                                    "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:MessageBox.Show\\()")
                             .ToString();
                    // Nothing precedes the call, so the 15 characters of "MessageBox.Show" are cut
                    // from the start and the opening parenthesis is left to the trim below.
                    if (richtigesPattern == "")
                    {
                        int LängeZuDelete = pBefehl.Length;
                        Text = Text.Remove(0, LängeZuDelete);
                    }
                    else
                        Text = Text.Replace(richtigesPattern, "");
                }
                // Without a double quote there is no literal to take.
                if (Regex.IsMatch(Text, "\""))
                {
                    Text = Text.TrimStart(prSTC);
                    Text = Text.TrimStart('"');
                    Text = Text.TrimEnd(prSTC);

                    Text = Text.TrimEnd('"');
                    Text = Text.TrimStart(' ');
                }
                else
                {
                    Text = "";
                }
            }
            else
            {
                Text = "";
            }
            // Two-character texts are dropped here as well, one more than in CodeText_auslesen.
            if (Text.Length <= 2)
            {
                Text = "";
            }
            if (Text == "$this.Error")
            {
                Text = "";
            }
            if (Text.EndsWith("*/") == true)
            {
                Text = "";
            }
            return Text;
        }
        /// <summary>
        /// Entry point: reads the file at Datei in one pass and returns every key met, known or
        /// new, in the order found, repeats included. KeyKontrolle holds keys that already exist; a
        /// matching key is neither added to Deutsch nor stored again. New keys and widths are
        /// gathered in two parallel lists and handed to Daten_in_DB_schreiben after the file is
        /// closed. Translate calls are looked for on every line; the designer path runs from the
        /// InitializeComponent line until its brace depth falls back to zero.
        /// </summary>
        public List<string> Quellcode_Auslesen(List<string> KeyKontrolle, string Datei, Font Font1)
        {
            // Parallel lists of new keys and their widths; they must grow together because
            // Daten_in_DB_schreiben pairs them by index.
            List<string> Anzahlneu = new List<string>();
            List<string> Breitenneu = new List<string>();

            // Keys found so far in this run; together with KeyKontrolle it decides whether a key
            // is new, and it is the return value.
            List<string> Allekeys = new List<string>();
            // Lines read right after the opening brace of InitializeComponent up to the first
            // separator comment; in generated designer code these create the controls, and
            // Size_auslesen searches them for a control's type.
            List<string> DesignerBlock = new List<string>();
            string zeile = "";
            StreamReader sr;
            using (FileStream Quelldatei = File.Open(Datei, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Datei.Trim();
                char[] delimiterChars = { '.', ' ', '\\' };
                // Splits the path at dots, spaces and backslashes into at most 50 parts and takes
                // the second to last, so src\Form1.cs gives Form1; a path without any of these
                // delimiters would need index -1.
                string[] words = Datei.Split(delimiterChars, 50);
                string Klassenname = words[words.Length - 2];

                string DesignerAnfang = "void InitializeComponent()";
                // Brace depth inside InitializeComponent; -1 means no brace has been counted yet,
                // 0 after the body closes ends designer mode.
                int KlammerFür_Inidzierung = -1;
                // True from the InitializeComponent signature until the depth returns to zero.
                bool DesignerInit = false;
                //Auslesen des Quellcodes
                bool LeerzeichenStart = false;
                // Decodes with Encoding.Default rather than the StreamReader's UTF-8 default;
                // umlauts in literals come out right only when the file uses that encoding.
                using (sr = new StreamReader(Quelldatei, System.Text.Encoding.Default))
                {
                    while ((zeile = sr.ReadLine()) != null)
                    {

                        //SucheVariablen
                        if (Regex.IsMatch(zeile, "Sprachtools\\.Translate", RegexOptions.IgnorePatternWhitespace))
                        {
                            // Translate calls are looked for on every line, before the designer
                            // logic may consume further lines; their texts belong to no Size line
                            // and get the fixed width 100000.
                            TextBreite = "100000";
                            List<string> listcheck = new List<string>();
                            listcheck.Add(zeile);
                            // A line ending with a comma continues the call, so following lines
                            // are collected until one does not; each collected line is then parsed
                            // on its own.
                            while (zeile != null && zeile.EndsWith(","))
                            {
                                zeile = sr.ReadLine();
                                listcheck.Add(zeile);
                            }
                            for (int z = 0; z < listcheck.Count; z++)
                            {
                                string auszulesen = listcheck[z];
                                // One line can hold several literals; each element of the returned
                                // list is a separate text or "".
                                List<string> anzahlauszulesen = Translate_auslesen(auszulesen);
                                for (int aus = 0; aus < anzahlauszulesen.Count; aus++)
                                {
                                    //Text auslesen
                                    auszulesen = anzahlauszulesen[aus];

                                    if (auszulesen != "" && auszulesen != " ")
                                    {
                                        
                                        // Real control characters are written back as
                                        // two-character escapes, the way the text stands in source
                                        // code, before the raw text is kept.
                                        auszulesen = auszulesen.Replace("\n", "\\n");
                                        auszulesen = auszulesen.Replace("\r", "\\r");
                                        auszulesen = auszulesen.Replace("\t", "\\t");
                                        auszulesen = auszulesen.Replace("\f", "\\f");
                                        string speichernvorkey = auszulesen;
                                        //Text filtern
                                        auszulesen = Sonderzeichen_entfernen(auszulesen);
                                        if (auszulesen != "" && auszulesen != " ")
                                        {
                                            //Text indzieren
                                            bool KeyVorhanden = false;
                                            // The key counts as present when it equals a known key
                                            // or one already found in this file; only a new key is
                                            // recorded below, but every key is appended to
                                            // Allekeys.
                                            for (int ek = 0; ek < KeyKontrolle.Count; ek++)
                                            {
                                                if (auszulesen == KeyKontrolle[ek].ToString())
                                                {
                                                    KeyVorhanden = true;
                                                }
                                            }
                                            for (int schlüs = 0; schlüs < Allekeys.Count; schlüs++)
                                            {
                                                if (auszulesen == Allekeys[schlüs].ToString())
                                                {
                                                    KeyVorhanden = true;
                                                }
                                            }
                                            // New key: raw text and key go to Deutsch as a pair,
                                            // key and width to the parallel lists that are stored
                                            // at the end.
                                            if (KeyVorhanden == false)
                                            {
                                                Deutsch.Add(speichernvorkey);
                                                Deutsch.Add(auszulesen);
                                                Anzahlneu.Add(auszulesen);
                                                Breitenneu.Add(TextBreite);
                                            }
                                            Allekeys.Add(auszulesen);
                                        }
                                    }
                                }
                            }
                        }

                        // The InitializeComponent signature switches on designer mode; the brace
                        // counting below decides when it ends.
                        if (Regex.IsMatch(zeile, DesignerAnfang))
                        {
                            DesignerInit = true;
                        }
                        //Start des Designers
                        if (DesignerInit == true)
                        {
                            // Counts braces on the current line only; lines consumed by the inner
                            // reads are not counted. The first brace lifts the depth from -1 to 0
                            // before counting, so the method's "{" gives 1.
                            char[] klammer = new char[zeile.Length];
                            klammer = zeile.ToCharArray(0, zeile.Length);
                            //prüfung ob zeile geschlossen wird oder öffnet
                            for (int klam = 0; klam < klammer.Length; klam++)
                            {
                                if (klammer[klam] == '{')
                                {
                                    if (KlammerFür_Inidzierung == -1)
                                    {
                                        KlammerFür_Inidzierung = 0;
                                    }
                                    KlammerFür_Inidzierung++;
                                }
                                else if (klammer[klam] == '}')
                                {
                                    if (KlammerFür_Inidzierung == -1)
                                    {
                                        KlammerFür_Inidzierung = 0;
                                    }
                                    KlammerFür_Inidzierung--;
                                }
                            }

                            // At depth 1, directly inside the method body, the lines up to the
                            // first separator comment are read once into DesignerBlock.
                            if (KlammerFür_Inidzierung == 1 && !LeerzeichenStart)
                            {
                                string x = "";
                                // Reads until a line holds both "//" and a space, like the "// "
                                // line that opens a designer section. At end of file or at
                                // "#endregion" the block is cleared, such a line is substituted so
                                // the loop ends, and the depth is set to 0.
                                while (!Regex.IsMatch(x, "//") ||  !Regex.IsMatch(x, " "))
                                {

                                    x = sr.ReadLine();
                                    DesignerBlock.Add(x);
                                    if (x == null)
                                    {
                                        DesignerBlock.Clear();
                                        x = "\t\t//  ";
                                        KlammerFür_Inidzierung = 0;
                                    }
                                    else
                                    if (Regex.IsMatch(x, "#endregion") == true)
                                    {
                                        DesignerBlock.Clear();
                                        x = "\t\t//  ";
                                        KlammerFür_Inidzierung = 0;
                                    }
                                }
                                // The line after the separator, usually the comment naming the
                                // first control, becomes the current line for the section parsing
                                // below; at end of file it becomes "" and designer mode ends.
                                zeile = sr.ReadLine();

                                if (zeile == null)
                                {
                                    KlammerFür_Inidzierung = 0;
                                    zeile = "";
                                }
                                LeerzeichenStart = true;
                            }

                            //Designerauslesen
                            if (zeile.StartsWith("//"))
                            {
                                // A comment at column zero, without indentation, ends designer
                                // mode; the line becomes a single space so the section parsing is
                                // skipped.
                                zeile = " ";
                                KlammerFür_Inidzierung = 0;
                            }
                            // A comment line opens a control section: the comment lines are
                            // skipped and the statements up to the next comment are gathered in
                            // listcheck.
                            if (Regex.IsMatch(zeile, "//"))
                            {
                                List<string> listcheck = new List<string>();
                                string z = "";
                                z = zeile;
                                if (z != null)
                                {

                                    string prüf = "";
                                    prüf = z;
                                    //Zeilen isolieren
                                    while (Regex.IsMatch(prüf, "//"))
                                    {
                                        // Skips consecutive comment lines; at end of file z
                                        // becomes null and the depth 0, so no section is parsed.
                                        z = sr.ReadLine();
                                        prüf = z;
                                        if (z == null)
                                        {
                                            prüf = "\t\t//  ";
                                            z = null;
                                            KlammerFür_Inidzierung = 0;
                                        }
                                    }
                                    if (z != null)
                                    {
                                        listcheck.Add(z);
                                        // Gathers statements until a line holding "//" or
                                        // "#endregion". The next section's first comment line is
                                        // consumed here, so the outer loop goes on with the
                                        // comment after it, which again contains "//". A
                                        // "this.ResumeLayout" line ends the section and stays in
                                        // it, "#endregion" also ends designer mode, and end of
                                        // file discards the section.
                                        while (!Regex.IsMatch(z, "//") && !Regex.IsMatch(z, "#endregion"))
                                        {
                                            z = sr.ReadLine();
                                            listcheck.Add(z);
                                            if (z == null)
                                            {
                                                z = "//";
                                                listcheck.Clear();
                                            }
                                            else
                                            if (Regex.IsMatch(z, "this.ResumeLayout"))
                                            {
                                                z = "//";
                                            }
                                            else
                                            if (Regex.IsMatch(z, "#endregion") == true)
                                            {
                                                KlammerFür_Inidzierung = 0;
                                            }
                                        }

                                        //Tooltiptext
                                        for (int g = 0; g < listcheck.Count; g++)
                                        {
                                            // First pass over the section: ToolTipText assignments
                                            // are joined across lines and reduced to their
                                            // literal.
                                            string auszulesen = listcheck[g];
                                            if (Regex.IsMatch(auszulesen, ".ToolTipText[ *](||[+*])+="))
                                            {
                                                TextBreite = "100000";
                                                List<string> listcheck1 = new List<string>();
                                                listcheck1.Add(auszulesen);
                                                // Lines ending in "," or "+" continue the statement;
                                                // g moves past them so this loop does not look at
                                                // them again.
                                                while ((auszulesen.EndsWith(",") || auszulesen.EndsWith("+")) && auszulesen != null)
                                                {
                                                    g++;
                                                    auszulesen = listcheck[g];
                                                    listcheck1.Add(auszulesen);
                                                }
                                                // Joins a literal concatenated over several lines.
                                                // The first line loses its trailing +, spaces and
                                                // quote; each following line ending in + loses its
                                                // leading quote and its trailing quote and +, and a
                                                // line ending in ");" only its leading quote. A
                                                // first line that already ends in ");" is used as it
                                                // is.
                                                string vergleich =  listcheck1[0];
                                                vergleich = vergleich.TrimEnd('+');
                                                vergleich = vergleich.TrimEnd(' ');
                                                vergleich = vergleich.TrimEnd('"');

                                                if (!vergleich.EndsWith(");"))
                                                {
                                                    for (int i = 1; i < listcheck1.Count; i++)
                                                    {
                                                        string test = listcheck1[i];
                                                        if (test.EndsWith("+"))
                                                        {
                                                            test = test.Trim();
                                                            test = test.TrimStart('"');
                                                            test = test.TrimEnd('+');
                                                            test = test.TrimEnd(' ');
                                                            test = test.TrimEnd('"');
                                                            vergleich = vergleich + test;
                                                        }
                                                        else if (test.EndsWith(");"))
                                                        {
                                                            test = test.Trim();
                                                            test = test.TrimStart('"');
                                                            vergleich = vergleich + test;
                                                        }

                                                    }
                                                }
                                                // ToolTipText_auslesen returns the bare literal or
                                                // "".
                                                vergleich = ToolTipText_auslesen(vergleich);
                                                //entferne unötige Zeichen
                                                if (vergleich != "" && vergleich != " ")
                                                {
                                                    // Backslash escapes become real characters before
                                                    // the raw text is kept, the reverse of the Translate
                                                    // path.
                                                    vergleich = vergleich.Replace("\\n", "\n");
                                                    vergleich = vergleich.Replace("\\r", "\r");
                                                    vergleich = vergleich.Replace("\\t", "\t");
                                                    vergleich = vergleich.Replace("\\f", "\f");
                                                    string spe = vergleich;
                                                    // Same key derivation and repeat check as for
                                                    // Translate texts, with the fixed width 100000.
                                                    vergleich = Sonderzeichen_entfernen(vergleich);
                                                    if (vergleich != "" && vergleich != " ")
                                                    {
                                                        bool KeyVorhanden = false;
                                                        for (int ek = 0; ek < KeyKontrolle.Count; ek++)
                                                        {
                                                            if (vergleich == KeyKontrolle[ek].ToString())
                                                            {
                                                                KeyVorhanden = true;
                                                            }
                                                        }
                                                        for (int schlüs = 0; schlüs < Allekeys.Count; schlüs++)
                                                        {
                                                            if (vergleich == Allekeys[schlüs].ToString())
                                                            {
                                                                KeyVorhanden = true;
                                                            }
                                                        }
                                                        if (KeyVorhanden == false)
                                                        {
                                                            Deutsch.Add(spe);
                                                            Deutsch.Add(vergleich);
                                                            Anzahlneu.Add(vergleich);
                                                            Breitenneu.Add(TextBreite);
                                                        }
                                                        Allekeys.Add(vergleich);
                                                    }
                                                }
                                            }
                                        }
                                        //ToolTipText
                                        for (int g = 0; g < listcheck.Count; g++)
                                        {
                                            // Second pass over the same section: SetToolTip calls,
                                            // whose text is the second argument.
                                            string auszulesen = listcheck[g];
                                            if (Regex.IsMatch(auszulesen, ".SetToolTip\\("))
                                            {
                                                TextBreite = "100000";
                                                List<string> listcheck1 = new List<string>();
                                                listcheck1.Add(auszulesen);
                                                while ((auszulesen.EndsWith(",") || auszulesen.EndsWith("+")) && auszulesen != null)
                                                {
                                                    g++;
                                                    auszulesen = listcheck[g];
                                                    listcheck1.Add(auszulesen);
                                                }

                                                // For a call split as
                                                // this.toolTip1.SetToolTip(this.button1, "Speichert
                                                // " + and "die Daten"); the first line loses +, the
                                                // space after the quote and the quote, keeping the
                                                // space inside the literal, and the second is
                                                // appended without its leading quote, giving
                                                // this.toolTip1.SetToolTip(this.button1, "Speichert
                                                // die Daten"); on one line.
                                                string vergleich = listcheck1[0];
                                                vergleich = vergleich.TrimEnd('+');
                                                vergleich = vergleich.TrimEnd(' ');
                                                vergleich = vergleich.TrimEnd('"');

                                                if (!vergleich.EndsWith(");"))
                                                {
                                                    for (int i = 1; i < listcheck1.Count; i++)
                                                    {
                                                        string test = listcheck1[i];
                                                        if (test.EndsWith("+"))
                                                        {
                                                            test = test.Trim();
                                                            test = test.TrimStart('"');
                                                            test = test.TrimEnd('+');
                                                            test = test.TrimEnd(' ');
                                                            test = test.TrimEnd('"');
                                                            vergleich = vergleich + test;
                                                        }
                                                        else if (test.EndsWith(");"))
                                                        {
                                                            test = test.Trim();
                                                            test = test.TrimStart('"');
                                                            vergleich = vergleich + test;
                                                        }
                                                    }
                                                }
                                                // Continuing the example, SetToolTip_auslesen leaves
                                                // Speichert die Daten, and the key becomes
                                                // speichertDieDaten.
                                                vergleich = SetToolTip_auslesen(vergleich);
                                                //entferne unötige Zeichen
                                                if (vergleich != "" && vergleich != " ")
                                                {
                                                    vergleich = vergleich.Replace("\\n", "\n");
                                                    vergleich = vergleich.Replace("\\r", "\r");
                                                    vergleich = vergleich.Replace("\\t", "\t");
                                                    vergleich = vergleich.Replace("\\f", "\f");
                                                    string spe = vergleich;
                                                    vergleich = Sonderzeichen_entfernen(vergleich);
                                                    if (vergleich != "" && vergleich != " ")
                                                    {
                                                        bool KeyVorhanden = false;
                                                        for (int ek = 0; ek < KeyKontrolle.Count; ek++)
                                                        {
                                                            if (vergleich == KeyKontrolle[ek].ToString())
                                                            {
                                                                KeyVorhanden = true;
                                                            }
                                                        }
                                                        for (int schlüs = 0; schlüs < Allekeys.Count; schlüs++)
                                                        {
                                                            if (vergleich == Allekeys[schlüs].ToString())
                                                            {
                                                                KeyVorhanden = true;
                                                            }
                                                        }
                                                        if (KeyVorhanden == false)
                                                        {
                                                            Deutsch.Add(spe);
                                                            Deutsch.Add(vergleich);
                                                            Anzahlneu.Add(vergleich);
                                                            Breitenneu.Add(TextBreite);
                                                        }
                                                        Allekeys.Add(vergleich);
                                                    }
                                                }
                                            }
                                        }
                                        //Textbreite auslesen
                                        TextBreite = Size_auslesen(listcheck, DesignerBlock);
                                        //normales Text Pattern
                                        zeile = Text_filtern(aktuellerText);

                                        // Size_auslesen has just returned the section's width and
                                        // left its Text value in aktuellerText, which Text_filtern
                                        // has reduced to zeile or "". Wdhlg becomes true when that
                                        // text equals any entry of Deutsch, raw or key.
                                        bool Wdhlg = false;
                                        //entferne unötige Zeichen
                                        if (zeile != "" && zeile != " ")
                                        {
                                            zeile = zeile.Replace("\\n", "\n");
                                            zeile = zeile.Replace("\\r", "\r");
                                            zeile = zeile.Replace("\\t", "\t");
                                            zeile = zeile.Replace("\\f", "\f");
                                            //Breite berechnen
                                            TextBox Breitenberechnung = new TextBox();
                                            Breitenberechnung.Text = zeile;
                                            Graphics measureTextSize = Breitenberechnung.CreateGraphics();
                                            // Measured and widened as in Daten_in_DB_schreiben: a
                                            // Size width of 100 against a text of 230 pixels goes
                                            // 100, 200, 300 and ends at 300.
                                            int BreiteNeukonditional = Convert.ToInt32(Math.Floor(measureTextSize.MeasureString(Breitenberechnung.Text, font1).Width));
                                            int SchrittweiteKonditional = Convert.ToInt32(TextBreite);
                                            while (BreiteNeukonditional >= Convert.ToInt32(TextBreite))
                                            {
                                                int TextBreiteInt = Convert.ToInt32(TextBreite);
                                                TextBreiteInt += SchrittweiteKonditional;
                                                TextBreite = TextBreiteInt.ToString();
                                            }
                                            measureTextSize.Dispose();
                                            Breitenberechnung.Dispose();
                                            //Zeichenlänge eintragen
                                            if (Zeichenlänge < zeile.Length)
                                            {
                                                // Records the longest designer text in characters,
                                                // counted before the key is derived.
                                                Zeichenlänge = zeile.Length;
                                            }
                                            //auf duplikate kontrollieren
                                            for (int a = 0; a < Deutsch.Count; a++)
                                            {
                                                // Compares with every entry of Deutsch, so a text
                                                // that equals an earlier raw text or an earlier key
                                                // is skipped.
                                                if (Deutsch[a].ToString() == zeile)
                                                {
                                                    Wdhlg = true;
                                                }
                                            }
                                            string speichernvorkey = zeile;

                                            //Filtern des Textes
                                            zeile = Sonderzeichen_entfernen(zeile);

                                            //Text indzieren
                                            if (zeile != "" && zeile != " " && Wdhlg == false)
                                            {
                                                //Schlüsseldurchsuchung
                                                bool KeyVorhanden = false;
                                                // Besides Deutsch, the key itself must be absent
                                                // from this run's keys and from KeyKontrolle.
                                                for (int f = 0; f < Allekeys.Count; f++)
                                                {
                                                    if (Allekeys[f].ToString() == zeile)
                                                    {
                                                        KeyVorhanden = true;
                                                    }
                                                }
                                                for (int ek = 0; ek < KeyKontrolle.Count; ek++)
                                                {
                                                    if (KeyKontrolle[ek].ToString() == zeile)
                                                    {
                                                        KeyVorhanden = true;
                                                    }
                                                }
                                                //alle gesammelten Daten in Anzahl für die Deutsch.c schreiben
                                                if (KeyVorhanden == false)
                                                {
                                                    // A text holding a real line break gets the fixed
                                                    // width 100000 instead of the measured one.
                                                    if (Regex.IsMatch(speichernvorkey, "\n"))
                                                    {
                                                        TextBreite = "100000";
                                                    }
                                                    Deutsch.Add(speichernvorkey);
                                                    Deutsch.Add(zeile);
                                                    Anzahlneu.Add(zeile);
                                                    Breitenneu.Add(TextBreite);

                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    KlammerFür_Inidzierung = 0;
                                }
                                if (zeile != "")
                                {
                                    Allekeys.Add(zeile);
                                }
                            }
                            //Ende des Designerbeches
                            if (KlammerFür_Inidzierung == 0)
                            {
                                // Depth zero ends designer mode; later lines are only checked for
                                // Translate calls and for another InitializeComponent.
                                DesignerInit = false;
                            }
                        }
                    }
                }
            }
            //neue Daten sichern
            Daten_in_DB_schreiben(Anzahlneu, Breitenneu, KeyKontrolle);
            // New keys are stored only after the whole file has been read and the reader closed.
            return Allekeys;
        }
        /// <summary>
        /// Reduces a SetToolTip call to its text argument. The receiver and "SetToolTip(" are cut
        /// away, then leading code up to the first quote and trailing code after the last quote are
        /// trimmed. The call must have a quote right after "(", a comma followed by a quote, or a
        /// Translate call with a literal; otherwise, or when the line holds "//" or the result is
        /// shorter than two characters, "" is returned.
        /// </summary>
        private string SetToolTip_auslesen(string Text)
        {
            //ist es ausgeklammert
            if (!Regex.IsMatch(Text, "//"))
            {
                //entferne whitespaces
                Text = Text.Trim();
                string pBefehl = Text;
                //beinhaltet der Text der Translate
                string Steuerzeichen =
                    "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
                char[] prSTC = new char[Steuerzeichen.Length];
                prSTC = Steuerzeichen.ToCharArray();
                string pCallzeichen = ".SetToolTip";

                //Wenn bereits das Suchmuster in vier Klammern im Text ist dann nur die Suchklammer entfernen
                if (Regex.IsMatch(Text, pCallzeichen))
                {
                    // Greedy run of code characters ending in "SetToolTip("; for
                    // "this.toolTip1.SetToolTip(this.button1, \"Text\");" it covers
                    // "this.toolTip1.SetToolTip(" and leaves the two arguments.
                    string richtigesPattern =
                        Regex.Match(Text,
                                    "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.SetToolTip\\()")
                             .ToString();
                    if (richtigesPattern == "")
                    {
                        int LängeZuDelete = pCallzeichen.Length;
                        Text = Text.Remove(0, LängeZuDelete);
                    }
                    else
                        Text = Text.Replace(richtigesPattern, "");
                }

                if (Regex.IsMatch(pBefehl, "(.SetToolTip)+(\\(\")")||
                    Regex.IsMatch(pBefehl, "((,)+([ ]*)+(\"))") ||
                    Regex.IsMatch(pBefehl, "(Zephir.Globalization.Sprachtools.Translate)+(\\(\")"))
                {
                    // The trim set contains letters, digits, "," and spaces but no quote, so the
                    // first argument is trimmed away in front of the literal.
                    Text = Text.TrimStart(prSTC);
                    Text = Text.TrimStart('"');
                    Text = Text.TrimEnd(prSTC);

                    Text = Text.TrimEnd('"');
                    Text = Text.TrimStart(' ');
                }
                else
                {
                    Text = "";
                }
            }
            else
            {
                Text = "";
            }
            if (Text.Length < 2)
            {
                Text = "";
            }
            return Text;
        }
        /// <summary>
        /// Called with a section's statements first and DesignerBlock second. For each line with a
        /// ".Text =" style assignment, the width is taken from the section's Size line; without
        /// one, the control's name is cut from the Text line and looked up in the creation lines to
        /// pick a default by control type. Returns the width found for the last such Text line, or
        /// "" when the section has none, and sets aktuellerText from that line.
        /// </summary>
        private string Size_auslesen(List<string> DesignerBlock, List<string> GUIObjekte)
        {
            string BreiteneuauflegenSize = "";
            string zerlegterText = "";
            // A non-letter must precede "Text =", so ".Text =" matches while "ToolTipText =" does
            // not; "Size =" is matched the same way, which excludes ClientSize and similar names.
            string suche = "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text =";
            string suchebreite = "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Size =";
            int TextMarker = 0;
            //Text und Breite auslesen
            for (int i = 0; i < DesignerBlock.Count; i++)
            {
                if (Regex.IsMatch(DesignerBlock[i], suche))
                {
                    zerlegterText = DesignerBlock[i];
                    TextMarker = i;

                    BreiteneuauflegenSize = "";
                    for (int f = 0; f < DesignerBlock.Count; f++)
                    {
                        // Every Size line of the section is scanned and the last one wins,
                        // whichever Text line started the search.
                        if (Regex.IsMatch(DesignerBlock[f], suchebreite))
                        {
                            string Steuerzeichen =
                                "//abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüßûÛâÂôÔ0123456789\t\\.=_ ";
                            string SondSteuerz = ");\t\\)0123456789-/{} ";
                            char[] StC = Steuerzeichen.ToCharArray(0, Steuerzeichen.Length);
                            char[] SSTC = SondSteuerz.ToCharArray(0, SondSteuerz.Length);
                            char[] delimiterChat = { '.', ',', ';', '"' };
                            // Reduces a Size statement to its width: "this.button1.Size = new
                            // System.Drawing.Size(75, 23);" loses everything up to "(" at the
                            // front, then ");", "23" and the space at the back, and the remaining
                            // "(75," becomes 75 once "(" and "," are trimmed.
                            BreiteneuauflegenSize = DesignerBlock[f];
                            BreiteneuauflegenSize = BreiteneuauflegenSize.TrimStart(StC);
                            BreiteneuauflegenSize = BreiteneuauflegenSize.TrimEnd(SSTC);
                            BreiteneuauflegenSize = BreiteneuauflegenSize.Trim();
                            BreiteneuauflegenSize = BreiteneuauflegenSize.TrimStart('(');
                            BreiteneuauflegenSize = BreiteneuauflegenSize.TrimEnd(delimiterChat);
                            BreiteneuauflegenSize = BreiteneuauflegenSize.Trim();
                        }
                    }
                    //ist zerlegterText leer, dann Text in Abhängigkeit vom ReferenzTyp eine Breite zuweisen
                    if (BreiteneuauflegenSize == "")
                    {
                        // Cuts the control name from the Text line: "this.label1.Text =
                        // \"Hallo\";" loses the quoted value up to "=", then "=", then the letters
                        // of "Text" and the period, leaving this.label1.
                        string Steuerzeichenkeinbreite =
                            "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß0123456789-_\t\\.:;,!?<>(){}[]'\"*+ ";
                        char[] StCkeinbreite = Steuerzeichenkeinbreite.ToCharArray(0, Steuerzeichenkeinbreite.Length);
                        zerlegterText = zerlegterText.TrimEnd(StCkeinbreite);
                        zerlegterText = zerlegterText.TrimEnd('=');
                        zerlegterText = zerlegterText.Trim();
                        // Trims from the end only the letters of "Text" and spaces, so the period
                        // before Text stops the trim and the control name stays whole.
                        char[] delimiterCharText = { 't', 'x', 'e', 'T', ' ', '=' };
                        zerlegterText = zerlegterText.TrimEnd(delimiterCharText);
                        zerlegterText = zerlegterText.Trim();
                        zerlegterText = zerlegterText.TrimEnd('.');
                        zerlegterText = zerlegterText.Trim();

                        //Such vorgang
                        for (int e = 0; e < GUIObjekte.Count; e++)
                        {
                            // The control name is used as a regular expression; a pattern that
                            // does not parse is logged to Trace and counts as no match.
                            bool pruefb = false;
                            //Exceptions abfangen (hier beim Finden)
                            try
                            {
                                pruefb = Regex.IsMatch(GUIObjekte[e], zerlegterText);
                            }
                            catch (System.Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine(ex.Message);
                                pruefb = false;
                            }

                            if (pruefb == true)
                            {
                                //ReferenzTyp
                                List<string> Referenz = new List<string>();
                                // Type names with their default widths; a creation line is matched
                                // against each in list order.
                                Referenz.Add("Button");
                                Referenz.Add("Label");
                                Referenz.Add("TextBox");
                                Referenz.Add("TabPage");
                                Referenz.Add("Panel");
                                Referenz.Add("MenuItem");
                                Referenz.Add("DataGridTextBoxColumn");

                                //abhängig vom ReferenzTyp eine Breite zuweisen
                                for (int nh = 0; nh < Referenz.Count; nh++)
                                {
                                    // When a creation line holds several type names the later one
                                    // in the list wins, so a DataGridTextBoxColumn line, which
                                    // also contains TextBox, ends at 250.
                                    if (Regex.IsMatch(GUIObjekte[e], Referenz[nh]))
                                    {
                                        switch (Referenz[nh])
                                        {
                                            case "Button": BreiteneuauflegenSize = "75"; break;
                                            case "Label": BreiteneuauflegenSize = "100"; break;
                                            case "TextBox": BreiteneuauflegenSize = "100"; break;
                                            case "TabPage": BreiteneuauflegenSize = "200"; break;
                                            case "Panel": BreiteneuauflegenSize = "200"; break;
                                            case "MenuItem": BreiteneuauflegenSize = "200"; break;
                                            case "DataGridTextBoxColumn": BreiteneuauflegenSize = "250"; break;
                                        }
                                    }
                                    else if (zerlegterText == "this")
                                    {
                                        // For the form itself, "this" matches many creation lines,
                                        // and each type name missing from the line being checked
                                        // sets 300.
                                        BreiteneuauflegenSize = "300";
                                    }
                                }
                            }
                        }
                        // No Size line and no recognised type: 100 pixels.
                        if (BreiteneuauflegenSize == "")
                        {
                            BreiteneuauflegenSize = "100";
                        }
                    }
                }
            }
            // Independent of the width search: finds the last Text assignment of the section and
            // extracts its full value for aktuellerText.
            TextMarker = -1;
            for (int i = 0; i < DesignerBlock.Count; i++)
            {
                if (Regex.IsMatch(DesignerBlock[i], "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text ="))
                {
                    TextMarker = i;
                }
            }
            if (TextMarker >= 0)
            {
                aktuellerText = Text_auslesen(DesignerBlock, TextMarker);
            }
            else
            {
                aktuellerText = "";
            }
            return BreiteneuauflegenSize;
        }
        /// <summary>
        /// Turns a text into a camel-case key. The text is split at spaces; each word is
        /// lowercased, title-cased with the current culture and stripped of every character but
        /// ASCII letters, umlauts, ß, circumflex vowels, digits and "&amp;", then the first word is
        /// lowercased again. "Datei speichern" gives dateiSpeichern, "OK" gives ok.
        /// </summary>
        private string Sonderzeichen_entfernen(string Text)
        {
            string[] words = Text.Split(new char[] { ' ' });
            Text = "";
            int dg = 0;
            //Jedes Wort wird für sich genommen und Schadensbegrenzt
            foreach (string word in words)
            {
                // Lowercasing before ToTitleCase matters, because ToTitleCase leaves words that
                // are all upper case unchanged.
                string stringword = word;
                //abzüglicher Zeichen deren Wörter Groß angefangen sind, sollten sie groß geschireben werden
                stringword = stringword.ToLower();
                // Es wird geschaut ob Zeichen von den neuen Wörtern entfernt werden müssen
                {
                    //findet man keine "dummen anderen Steuerzeichen wird alles nach A-z aufgenommen für den Text und wird
                    //Gecleart und danach Groß geschrieben und die Wörter werden wieder zum Satz aufgeschriebn indem
                    //Jedes Wort Zersetzt wird und zwar enfernt man die Falschen Zeichen dabei
                    //von Wort zu Wort und lässt die so wichtigen Trenner im Satz wie " " ":" ";" in den Wörtern auf den hinteren
                    //stellen Platzieren und zwar so dass dahinter nichts mehr stehen darf oder man läse sie auch komplett.
                    stringword = Regex.Replace(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(stringword),
                                               "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ0123456789&]", "");
                }
                // dg counts words, including empty ones produced by double spaces, so only the
                // very first piece stays fully lowercase.
                if (dg == 0)
                {
                    stringword = stringword.ToLower();
                }
                stringword = stringword.Trim();
                // Words are joined without separators; the capital letters mark the word
                // boundaries.
                Text += stringword;
                dg++;
            }
            return Text;
        }
        /// <summary>
        /// Extracts the value of the Text assignment at DesignerBlock[TextMarker], following it
        /// across lines. A verbatim @"..." literal continues until a line ending in ";", each line
        /// followed by Environment.NewLine. A concatenated literal continues while a line ends in
        /// "+" or ",", and the parts are joined without separators. Finally the escape sequences
        /// for newline, carriage return and both quote kinds become real characters.
        /// </summary>
        private string Text_auslesen(List<string> DesignerBlock, int TextMarker)
        {
            //Zeichenkette suche
            string sucheText = "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]Text =";

            //extrahiere Text raus
            string zerlegterText = DesignerBlock[TextMarker];
            string AddText = "";
            zerlegterText.Trim();

            // Trim set with letters, digits, whitespace and common punctuation but without "=" and
            // the double quote, so trimming from the front stops at "=" and from the back at the
            // closing quote.
            string Steuerzeichen = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZÜÖÄöäüâÂûÛôÔß0123456789.-_\n@\r\t+-\\;,()[]<> ";
            char[] STC = new char[Steuerzeichen.Length];
            STC = Steuerzeichen.ToCharArray(0, Steuerzeichen.Length);
            char[] delimiterChar = { ' ', '\\', ';', '"', '\'', '=', '@', '|', '+' };
            char[] delimiterChar2 = { ' ', '"', '\\', ';', '"', '\'', '=', '@', '|', '+', '\n', '\r', '\t' };
            char[] delimiterChar3 = { '\\', '"', '\'', '|', '\t', '+' };
            bool weitereZeilenbeinhaltet = false;
            if (Regex.IsMatch(zerlegterText, sucheText))
            {
                if (zerlegterText.Length > 0)
                {
                    // "this.label1.Text = \"Hallo Welt\";" is reduced to = "Hallo Welt"; because
                    // "=" is not in the trim set.
                    zerlegterText = zerlegterText.TrimStart(STC);
                    // "= @" or "=@" marks a verbatim literal that may span several lines.
                    if (zerlegterText.StartsWith("= @") || zerlegterText.StartsWith("=@"))
                    {
                        //überspringt die Zeile auf der der Text steht
                        zerlegterText = zerlegterText.TrimStart(delimiterChar);


                        zerlegterText = zerlegterText.TrimEnd(delimiterChar2);
                        zerlegterText = zerlegterText.TrimEnd('"');
                        zerlegterText = zerlegterText + Environment.NewLine;
                        // voll stays true while the statement is unfinished, i.e. its current line
                        // does not end with ";".
                        bool voll = !DesignerBlock[TextMarker].EndsWith(";");
                        while (voll)
                        {
                            //  Array Wächter
                            int iMax = DesignerBlock.Count;

                            // Moves to the next line of the block; DesignerBlock must hold the
                            // rest of the statement, up to its final line.
                            if (iMax < TextMarker)
                            {
                                TextMarker = iMax;
                            }
                            else
                            {
                                TextMarker++;
                            }
                            //sollte die neue Zeile mit ";" oder "; " enden
                            AddText = DesignerBlock[TextMarker];
                            // A line ending in ";" is the last of the verbatim literal; it is
                            // still trimmed and appended before the loop ends.
                            if (AddText.EndsWith(";") || AddText.EndsWith(" ;"))
                            {
                                voll = false;
                            }
                            //filtert den Text aus dem neuen Text
                            AddText = AddText.TrimStart(delimiterChar3);
                            AddText = AddText.TrimEnd(delimiterChar2);
                            AddText = AddText.TrimEnd('"');
                            AddText = AddText + Environment.NewLine;
                            zerlegterText += AddText;
                        }
                    }
                    else
                    {
                        // "= \"Hallo Welt\";" loses "=", the space and the opening quote, and the
                        // trims below remove ";" and the closing quote, leaving Hallo Welt.
                        zerlegterText = zerlegterText.TrimStart(delimiterChar);
                        zerlegterText.Trim();
                        // A trailing "+" or "," means the value continues on the next line, so
                        // "this.label1.Text = \"Erste \" +" followed by "\"Zeile\";" gives "Erste
                        // Zeile".
                        if (zerlegterText.EndsWith("+") || zerlegterText.EndsWith(" +") ||
                            zerlegterText.EndsWith(",") || zerlegterText.EndsWith(" ,"))
                        {
                            weitereZeilenbeinhaltet = true;
                        }
                        zerlegterText = zerlegterText.TrimEnd(STC);
                        zerlegterText = zerlegterText.TrimEnd('"');

                        while (weitereZeilenbeinhaltet)
                        {
                            //  Array Wächter
                            int iMax = DesignerBlock.Count;
                            weitereZeilenbeinhaltet = false;
                            if (iMax < TextMarker)
                            {
                                TextMarker = iMax;
                            }
                            else
                            {
                                TextMarker++;
                            }
                            //sollte die neue Zeile mit ";" oder "; " enden
                            AddText = DesignerBlock[TextMarker];

                            // Indentation and leading code are trimmed first, then the opening
                            // quote by the delimiter set.
                            AddText = AddText.TrimStart(STC);
                            AddText = AddText.TrimStart(delimiterChar);
                            
                           

                            // Checked before trimming, because the trim removes the trailing "+"
                            // or ",".
                            if (AddText.EndsWith("+") || AddText.EndsWith(" +") ||
                                AddText.EndsWith(",") || AddText.EndsWith(" ,"))
                            {
                                weitereZeilenbeinhaltet = true;
                            }
                            AddText = AddText.TrimEnd(STC);
                            AddText = AddText.TrimEnd('"');
                            zerlegterText += AddText;
                        }
                    }
                    // The tab escape is not converted here; Quellcode_Auslesen converts it
                    // afterwards.
                    zerlegterText = zerlegterText.Replace("\\n", "\n");
                    zerlegterText = zerlegterText.Replace("\\r", "\r");
                    zerlegterText = zerlegterText.Replace("\\\"", "\"");
                    zerlegterText = zerlegterText.Replace("\\\'", "\'");
                }
            }

            else
            {
                zerlegterText = "";
            }

            //String ausgeben
            return zerlegterText;
        }
        private string Text_filtern(string Text)
        {
            bool Leerzeichenbool = false;
            string Textdoppelt = Text;
            string Textkopie = Text;

            //es muss Text drin stehen
            if (!Regex.IsMatch(Textdoppelt, "[a-zA-ZäöüßÄÖÜâÂûÛôÔ]"))
            {
                // Only ASCII letters, umlauts, ß and circumflex vowels count as letters here.
                Leerzeichenbool = true;
            }
            //Text muss länger als zwei Zeichen haben
            if (Textdoppelt.Length < 2)
            {
                Leerzeichenbool = true;
            }
            if (Regex.IsMatch(Textdoppelt, "[0123456789]") && !Regex.IsMatch(Textdoppelt, "[a-zA-ZäöüßÄÖÜâÂûÛôÔ]"))
            {
                Leerzeichenbool = true;
            }
            // Checks the first character against "[" and "<"; texts of a single character never
            // get here.
            string Gr = "[";
            if (Textdoppelt.Length > Gr.Length)
            {
                if (Textdoppelt.Substring(0, Gr.Length) == "[")
                {
                    if (Textdoppelt.Length == 4)
                    {
                        Leerzeichenbool = true;
                    }
                }
                else if (Textdoppelt.Substring(0, Gr.Length) == "<")
                {
                    Leerzeichenbool = true;
                }
            }
            if (Textdoppelt.StartsWith("//") == true)
            {
                Leerzeichenbool = true;
            }

            string Ressource = "resources.GetString";
            if (Textdoppelt.Length > Ressource.Length)
            {
                if (Textdoppelt.Substring(0, Ressource.Length).ToString() == Ressource)
                {
                    Leerzeichenbool = true;
                }
            }
            if (Textdoppelt == "")
            {
                Leerzeichenbool = true;
            }
            Ressource = "www.";
            if (Textdoppelt.Length > Ressource.Length)
            {
                if (Textdoppelt.Substring(0, Ressource.Length) == Ressource)
                {
                    Leerzeichenbool = true;
                }
            }
            Ressource = "http:";
            if (Textdoppelt.Length > Ressource.Length)
            {
                if (Textdoppelt.Substring(0, Ressource.Length) == Ressource)
                {
                    Leerzeichenbool = true;
                }
            }
            // The C# literal written here holds C, a colon and two backslashes, the way a path
            // appears in source before escapes are resolved.
            Ressource = "C:\\\\";
            if (Textdoppelt.Length > Ressource.Length)
            {
                if (Textdoppelt.Substring(0, Ressource.Length) == Ressource)
                {
                    Leerzeichenbool = true;
                }
            }
            //Häufigkeitsausgrenzung
            if (Leerzeichenbool == false)
            {
                // Keeps only the letters, lowercased, so "button1" reduces to "button" and is
                // rejected below as a bare control type name.
                Textkopie = Regex.Replace(Textkopie, "[^a-zA-ZäöüßÄÖÜâÂûÛôÔ]", "");
                Textkopie = Textkopie.ToLower();
                switch (Textkopie)
                {
                    case "label": Leerzeichenbool = true; break;
                    case "tabpage": Leerzeichenbool = true; break;
                    case "button": Leerzeichenbool = true; break;
                    case "groupbox": Leerzeichenbool = true; break;
                    case "combobox": Leerzeichenbool = true; break;
                    case "richtextbox": Leerzeichenbool = true; break;
                    case "textbox": Leerzeichenbool = true; break;
                    case "editablecombobox": Leerzeichenbool = true; break;
                    case "zephirbutton": Leerzeichenbool = true; break;
                    case "zephircombobox": Leerzeichenbool = true; break;
                    case "zephirrichtextbox": Leerzeichenbool = true; break;
                    case "zephirtextbox": Leerzeichenbool = true; break;
                    case "integertextbox": Leerzeichenbool = true; break;
                    default: break;
                }
            }
            //wenn kein Buchstabe maximal 1 dann rauswurf
            if (Textdoppelt.Length > 0 && Leerzeichenbool == false)
            {
                // Counts letters one by one and stops counting at two, the minimum for a text to
                // be kept.
                char[] CharZweizeichen = Textdoppelt.ToCharArray();
                int buchstäbler = 0;
                for (int quanz = 0; quanz < CharZweizeichen.Length; quanz++)
                {
                    if (Regex.IsMatch(CharZweizeichen[quanz].ToString(), "[a-zA-zÜÖÄöäüâÂûÛôÔß]"))
                    {
                        buchstäbler++;
                    }
                    if (buchstäbler >= 2)
                    {
                        quanz = CharZweizeichen.Length;
                    }
                }
                if (buchstäbler < 2)
                {
                    Leerzeichenbool = true;
                }
            }
            // Every rejection collapses into the single result "".
            if (Leerzeichenbool == true)
            {
                Textdoppelt = "";
            }
            return Textdoppelt;
        }
        /// <summary>
        /// Reduces a ToolTipText assignment to its literal, in the same steps as
        /// SetToolTip_auslesen. For "this.column1.ToolTipText = \"Datum\";" the call-prefix pattern
        /// finds nothing, the first 12 characters, the length of ".ToolTipText", are cut from the
        /// start, and trimming up to the quotes leaves Datum. Commented lines, statements without
        /// an assignment, a comma-quote or a Translate call, and results shorter than two
        /// characters come back as "".
        /// </summary>
        private string ToolTipText_auslesen(string Text)
        {
            //ist es ausgeklammert
            if (!Regex.IsMatch(Text, "//"))
            {
                //entferne whitespaces
                Text = Text.Trim();
                string pBefehl = Text;
                //beinhaltet der Text der Translate
                string Steuerzeichen =
                    "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;&!?§$%\\=||@ ";
                char[] prSTC = new char[Steuerzeichen.Length];
                prSTC = Steuerzeichen.ToCharArray();
                string pCallzeichen = ".ToolTipText";

                //Wenn bereits das Suchmuster in vier Klammern im Text ist dann nur die Suchklammer entfernen
                if (Regex.IsMatch(Text, pCallzeichen))
                {
                    string richtigesPattern =
                        Regex.Match(Text,
                                    "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:.SetToolTip\\()")
                             .ToString();
                    if (richtigesPattern == "")
                    {
                        int LängeZuDelete = pCallzeichen.Length;
                        Text = Text.Remove(0, LängeZuDelete);
                    }
                    else
                        Text = Text.Replace(richtigesPattern, "");
                }

                // ".ToolTipText" followed by spaces or "+" and then "=" covers both "=" and "+="
                // assignments.
                if (Regex.IsMatch(pBefehl, ".ToolTipText[ *](||[+*])+=") || 
                    Regex.IsMatch(pBefehl, "((,)+([ ]*)+(\"))") ||
                    Regex.IsMatch(pBefehl, "(Zephir.Globalization.Sprachtools.Translate)+(\\(\")"))
                {
                    Text = Text.TrimStart(prSTC);
                    Text = Text.TrimStart('"');
                    Text = Text.TrimEnd(prSTC);

                    Text = Text.TrimEnd('"');
                    Text = Text.TrimStart(' ');
                }
                else
                {
                    Text = "";
                }
            }
            else
            {
                Text = "";
            }
            if (Text.Length < 2)
            {
                Text = "";
            }
            return Text;
        }
        private List<string> Translate_auslesen(string Text)
        {
            List<string> splitliste = new List<string>();
            //ist es ausgeklammert
            if (!Regex.IsMatch(Text, "//"))
            {
                //entferne whitespaces
                Text = Text.Trim();
                //beinhaltet der Text der Translate
                string Steuerzeichen =
                    "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZß0123456789.(){}üöäÖÄÜßóúáÁÚÓ<>[]\n\r\t\f\\'_,:+-;*/&!?§$%\\=||@ ";
                // Unlike the other trim sets, this one also holds "*" and "/", so block-comment
                // markers are trimmed as well.
                char[] prSTC = Steuerzeichen.ToCharArray();
                //suche nach MessageBox Exceptions
                string pBefehl = "MessageBox.Show";

                //Wenn bereits das Suchmuster in vier Klammern im Text ist dann nur die Suchklammer entfernen
                if (Regex.IsMatch(Text, pBefehl))
                {
                    // Same prefix removal as in Exeption_MsgBox_auslesen, so a Translate call
                    // inside a MessageBox.Show call is reached.
                    string richtigesPattern =
                        Regex.Match(Text,
                                    "[a-zA-ZßüöäÜÖÄóúáÓÚÁ0-9()\\+-_&\\<\\>\\[\\]\\*\\{\\}!|'#\"\n\f\t\r\\ =!?/]+(?:MessageBox.Show\\()")
                             .ToString();
                    if (richtigesPattern == "")
                    {
                        int LängeZuDelete = pBefehl.Length;
                        Text = Text.Remove(0, LängeZuDelete);
                    }
                    else
                        Text = Text.Replace(richtigesPattern, "");
                }
                //suche nach weiteren Exceptions
                if (Regex.IsMatch(Text, "\""))
                {
                    // Strips everything before the first literal, e.g. "string s =
                    // Zephir.Globalization.Sprachtools.Translate(" in front of ("Datei
                    // speichern");.
                    Text = Text.TrimStart(prSTC);
                    // Splits the remainder at commas outside quotes so each argument is examined
                    // on its own.
                    string[] substring = Extract(Text);
                    foreach (string word in substring)
                    {
                        Text = word.ToString();
                        if (Regex.IsMatch(Text, "\""))
                        {
                            // An argument made of more than one "+" operand is no plain literal
                            // and is skipped.
                            if (ExtractPlus(Text).Length != 1)
                            {
                                Text = "";
                            }

                            else
                            if (Regex.IsMatch(Text, "\""))
                            {
                                // Trims the argument to the literal's content: "\"Datei
                                // speichern\");" loses ");" and both quotes, leaving Datei
                                // speichern.
                                Text = Text.TrimEnd(prSTC);
                                Text = Text.TrimStart('"');
                                Text = Text.TrimEnd(prSTC);
                                Text = Text.TrimEnd('"');
                                Text = Text.TrimStart(' ');
                                if (Text.Length <= 2)
                                {
                                    Text = "";
                                }
                                if (Text == "$this.Error")
                                {
                                    Text = "";
                                }
                                if (Text.EndsWith("*/") == true)
                                {
                                    Text = "";
                                }
                                // Added even when emptied just above; "" entries are skipped by
                                // Quellcode_Auslesen.
                                splitliste.Add(Text);
                            }
                        }
                    }
                }
                else
                {
                    Text = "";
                }
            }
            else
            {
                Text = "";
            }
            if (Text.Length <= 2)
            {
                Text = "";
            }
            if (Text == "$this.Error")
            {
                Text = "";
            }
            if (Text.EndsWith("*/") == true)
            {
                Text = "";
            }
            return splitliste;
        }
        /// <summary>
        /// Splits an argument list at commas outside double quotes. Splitting "\"Titel\", \"Text\""
        /// gives "\"Titel\"" and " \"Text\"", the second keeping the space after the comma. The
        /// result always has at least one element, "" for empty input.
        /// </summary>
        public static string[] Extract(string Text)
        {
            List<string> list = new List<string>();
            bool inside = false, openParanthesis = false, closedParanthesis = false;
            string tempString = "";

            for (int i = 0; i < Text.Length; i++)
            {
                // Each flag flips on every occurrence of its character, so it records whether an
                // odd number has been seen, not how deeply they nest.
                inside ^= Text[i] == '"';
                openParanthesis ^= Text[i] == '(';
                closedParanthesis ^= Text[i] == ')';

                // Inside quotes every character but a comma is copied.
                if (inside && Text[i] != ',')
                {
                    tempString += Text[i];
                }
                else
                if (openParanthesis && !closedParanthesis)
                {
                    tempString += Text[i];
                }
                else
                if (!inside && tempString.Length > 0)
                {
                    // Outside quotes, once a piece has started, a comma ends it and starts the
                    // next; other characters, such as the closing quote or ")", stay with the
                    // piece.
                    if (!inside && Text[i] != ',')
                    {
                        tempString += Text[i];
                    }
                    else
                    {
                        list.Add(tempString);
                        tempString = "";
                    }
                }
                else
                if (tempString.Length <= 0 && Text[i] != ',')
                    tempString += Text[i];
            }

            // The piece still being built is always added at the end, even when empty.
            list.Add(tempString);

            return list.ToArray();
        }
        /// <summary>
        /// Splits an expression at "+" operators outside string literals and returns the operands
        /// with trailing "+" removed. "\"Anzahl: \" + n" gives two parts, while an expression with
        /// no "+" at all always yields exactly one part, because every split happens at a "+".
        /// Translate_auslesen uses only that count.
        /// </summary>
        public static string[] ExtractPlus(string Text)
        {
            List<string> list = new List<string>();
            bool inside = false, quote = false;
            bool openParanthesis = false, closedParanthesis = false;
            string tempString = "";
            // Balance of "(" against ")"; it is reset to zero whenever a part is closed.
            int Parenthese = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                //entscheide außerhalb / innerhalb des Schlüssel Texts
                if (tempString.EndsWith("\\\"") && !tempString.EndsWith("\"\\\\\""))
                {
                    // When the part ends in an escaped quote, the inside flag is flipped
                    // explicitly rather than by the current character, so the backslash-quote
                    // sequence opens or closes the literal.
                    if (inside)
                    {
                        inside = false;
                    }
                    else
                    if (!inside)
                    {
                        inside = true;
                    }
                }
                else
                {
                    inside ^= Text[i] == '"';
                }
                quote ^= Text[i] == '\'';
                openParanthesis ^= Text[i] == '(';
                closedParanthesis ^= Text[i] == ')';

                //Test für Parenthesen, die z.Bsp. in den Translate Schlüssel kommen, dise sollen ignoriert werden
                if (Text[i] == '(')
                {
                    Parenthese++;
                }
                if (Text[i] == ')')
                {
                    Parenthese--;
                }



                //kombination von underen if Abfragen
                if (tempString.StartsWith("\"\\\"") || tempString.StartsWith(" \"\\\"")
                    || tempString.StartsWith(" \"\\\" ") || tempString.StartsWith("\"\\\" "))
                {
                    // A part that begins with an escaped quote is closed at the next "+"
                    // regardless of the quote state.
                    if (Text[i] == '+')
                    {
                        tempString = tempString.TrimEnd('+');
                        list.Add(tempString);
                        tempString = "";
                        Parenthese = 0;
                        inside = false;
                    }
                }


                // Characters of a string literal other than "+" are copied into the current part.
                if (inside && Text[i] != '+')
                {
                    if (tempString.EndsWith("\\\"\"") || tempString.EndsWith("\\\"\" "))
                    {
                        if (Text[i] == '+')
                        {
                            tempString = tempString.TrimEnd('+');
                            list.Add(tempString);
                            tempString = "";
                            Parenthese = 0;
                            inside = false;
                            continue;
                        }
                    }
                    if (tempString.StartsWith("\"\\\"") || tempString.StartsWith(" \"\\\"") ||
                        tempString.StartsWith(" \"\\\" ") || tempString.StartsWith("\"\\\" "))
                    {
                        if (Text[i] == '+')
                        {
                            tempString = tempString.TrimEnd('+');
                            list.Add(tempString);
                            tempString = "";
                            Parenthese = 0;
                            inside = false;
                            i++;
                            continue;
                        }
                    }
                    tempString += Text[i];
                }
                else
                {
                    if (tempString.EndsWith("\\\"\"") || tempString.EndsWith("\\\"\" "))
                    {
                        if (Text[i] == '+')
                        {
                            tempString = tempString.TrimEnd('+');
                            list.Add(tempString);
                            tempString = "";
                            Parenthese = 0;
                            inside = false;
                            continue;
                        }
                    }
                    if (openParanthesis && !closedParanthesis)
                    {
                        if (Text[i] == '+')
                        {
                            tempString += Text[i];
                        }
                    }
                }
                // Outside a literal, characters other than "+" extend the current part. A "+"
                // closes the part when the bracket balance is zero; with open brackets it is kept
                // only when the flags show an even number of "(" and an odd number of ")".
                if (!inside && tempString.Length > 0)
                {
                    if (!inside && Text[i] != '+')
                    {
                        tempString += Text[i];
                    }
                    else if (Parenthese != 0)
                    {
                        if (!inside && Text[i] == '+')
                        {
                            if (!openParanthesis && closedParanthesis)
                            {
                                tempString += Text[i];
                            }
                            else
                            {
                                tempString = tempString.TrimEnd('+');
                                list.Add(tempString);
                                tempString = "";
                                Parenthese = 0;
                            }
                        }
                        else
                        {
                            tempString += Text[i];
                        }
                    }
                    else
                    {
                        tempString = tempString.TrimEnd('+');
                        list.Add(tempString);
                        tempString = "";
                        Parenthese = 0;
                    }
                }
                else
                if (tempString.Length <= 0 && Text[i] != '+')
                    tempString += Text[i];
            }
            // The last part is always added, so the result is never empty.
            tempString = tempString.TrimEnd('+');
            list.Add(tempString);

            return list.ToArray();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on explicit disposal, then lets
            // Form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CodeDurchsuchung
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "CodeDurchsuchung";
            this.ResumeLayout(false);
        }
    }
}
