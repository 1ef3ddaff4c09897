/*
 * Translates script text, one trimmed line at a time, into Funktion objects stored on an
 * ImportSkript. The keywords VorSpeicherung, NachSpeicherung and VorTransfer each open a new
 * Funktion, and the characters after them are read into Anweisung statements, Schleife branches
 * and their Schleifenkopf conditions. TranslateStarten drives everything: it adds one character at
 * a time to a token buffer and matches the token after each addition, while helper readers such as
 * CreateParameterIndex advance the shared fields coursor and buffer. Statements and branches under
 * construction live in fields until AddAnweisung, AddSchleife and UpdateObject attach them to a
 * branch, the Funktion or the skript. Skript must be set before TranslateStarten runs, and a
 * failure while scanning a line is caught and reported through CompilerFehler and Fehlerzeile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AsciiImport.Base;
using WindowsControlLibrary.Misc;
namespace AsciiImport.Compiler
{
    public class Build
    {
        /// <summary>
        /// Target field name taken from "VorSpeicherung=Name". UpdateObject files the current
        /// Vor_Speicherung Funktion under it, so it must still hold that section's name when the
        /// next section keyword arrives.
        /// </summary>
        String feldname = "";
        /// <summary>
        /// Number passed to the most recent SetBit call. It starts at -1, which Fehler maps to
        /// CoTypen.INDEX.
        /// </summary>
        int fehlendeBitNummer = -1;
        /// <summary>
        /// One slot per bit number passed to SetBit, holding the value given. Bit_Feld_Bauen folds
        /// the slots into Bitfeld and then replaces the array with a zeroed one.
        /// </summary>
        int[] bits = new int[32];

        string[] gesetzte_bits = new string[5];
        /// <summary>
        /// Brace depth counter. "{" raises it unless an else or elseif branch is open, "}" lowers
        /// it after AddSchleife has run, and Reset sets it back to -1.
        /// </summary>
        int ebene = -1;
        /// <summary>
        /// Funktion currently being filled. It is null until the first section keyword, and each
        /// later section keyword replaces it after UpdateObject has filed it.
        /// </summary>
        private Funktion funktion;
        /// <summary>
        /// Destination of the translation. TranslateStarten and UpdateObject dereference it, so it
        /// must be set before translating.
        /// </summary>
        private ImportSkript skript;

        /// <summary>
        /// Instanziert den Compiler mit dem Quellcode, welcher kompiliert werden soll
        /// </summary>
        /// <param name="lines"></param>
        public Build(String[] lines)
        {
            // This constructor leaves skript null, so Skript has to be assigned before
            // TranslateStarten is called.
            this.lines = lines;
        }

        /// <summary>
        /// Instanziert den Compiler mit einem importskript und dem Quellcode welcher kompiliert werden soll
        /// </summary>
        /// <param name="skript"></param>
        /// <param name="funktionscode"></param>
        public Build(ImportSkript skript, string funktionscode)
        {
            // Splitting on '\n' alone leaves a '\r' at the end of lines with Windows line endings;
            // the Trim in TranslateStarten removes it.
            lines = funktionscode.Split('\n');
            this.skript = skript;
        }

        /// <summary>
        /// Gibt die fehlende Bitnummer zurück.
        /// Diese Mummer gibt an was im nächsten Sympol vorkommen sollte.
        /// So wird sichergestellt, dass kein unerwartetes Symbol in den Code kommt.
        /// </summary>
        public int FehlendeBitNummer
        {
            get { return fehlendeBitNummer; }
        }

        /// <summary>
        /// Maps FehlendeBitNummer to a symbol type. Bit numbers 0 to 7 have their own type, and
        /// every other value, including the initial -1 and the comma bits 18 to 20, falls through
        /// to CoTypen.INDEX. Example: after "Set(Index[1]," the last SetBit recorded 18, so Fehler
        /// is INDEX.
        /// </summary>
        public CoTypen Fehler
        {
            get
            {
                switch (FehlendeBitNummer)
                {
                    case 0: return CoTypen.KLAMMER_AUF;
                    case 1: return CoTypen.INDEX;
                    case 2: return CoTypen.OPERATOR;
                    case 3: return CoTypen.ANFÜHRUNGSZEICHEN;
                    case 4: return CoTypen.KLAMMER_ZU;
                    case 5: return CoTypen.FELD;
                    case 6: return CoTypen.ART;
                    case 7: return CoTypen.VERKNÜPFUNG;
                }
                return CoTypen.INDEX;
            }
        }
        /// <summary>
        /// The catch in TranslateStarten sets this to true. TranslateStarten never sets it back to
        /// false, so a value from an earlier run stays until the setter changes it.
        /// </summary>
        private bool compilerfehler = false;

        public bool CompilerFehler
        {
            get { return compilerfehler; }
            set { compilerfehler = value; }
        }
        /// <summary>
        /// Zero-based index into lines of the line being scanned. It advances only after a whole
        /// line has been scanned, so after a caught failure it points at the failing line.
        /// </summary>
        private int aktline;

        /// <summary>
        /// Gibt die Zeile zurück, in welcher der Fehler aufgetreten ist.
        /// </summary>
        public int Fehlerzeile
        {
            get { return aktline; }
        }

        /// <summary>
        /// Erstellt ein neues Funktionsobjekt mit dem entsprechenden Startflag.
        /// </summary>
        /// <param name="symbol"></param>
        private void CreateObject(char symbol)
        {
            // Überprüfung, ob ein bestehendes Funktionsobjekt geschlossen werden muss.

            UpdateObject();

            // The previous Funktion has already been filed by UpdateObject, so replacing the field
            // here does not lose it.
            funktion = new Funktion();
            switch (symbol)
            {
                case 'N':
                    funktion.Startflag=Art.Nach_Speicherung;
                    break;
                case 'V':
                    funktion.Startflag = Art.Vor_Transfer;
                    break;
                case 'S':
                    funktion.Startflag = Art.Vor_Speicherung;
                    break;
                default:
                    // TranslateStarten passes only 'S', 'N' and 'V'. An Art.Null Funktion would
                    // match no branch of UpdateObject and would not be stored.
                    funktion.Startflag = Art.Null;
                    break;
            }
        }


        /// <summary>
        /// elseschleife holds the else or elseif branch and schleife holds the if branch under
        /// construction. The four flags say which of them is open and whether its condition in
        /// parentheses is still being read; AddAnweisung, AddSchleife and the ")" case read them to
        /// decide where tokens go.
        /// </summary>
        private Schleife elseschleife;
        private Schleife schleife;
        private Schleifenkopf schleifenkopf;
        private bool neueelseschleife;
        private bool neueschleife;
        private bool neuerschleifenkopf;
        private bool neuerelseschleifenkopf;
        /// <summary>
        /// Statement being built. Keyword cases create it, parameter cases add to it, and
        /// AddAnweisung attaches it and sets it back to null.
        /// </summary>
        private Anweisung anweisung;

        // Erzeugt den Index für Mathe -Anweisungen
        private int CreateParameterIndex()
        {
            // Called with coursor on the 'x' of "Index". The first increment steps onto '[', and
            // the loop reads digits up to ']'. Example: "Index[12]" collects "1" and "2", returns
            // 12 and leaves coursor on ']', so the caller's next step reads the character after
            // the bracket.
            String zahl = null;
            coursor++;
            do
            {
                coursor++;
                if (buffer[coursor] == Convert.ToChar("]"))
                    break;
                zahl += buffer[coursor].ToString();
            } while (buffer[coursor] != Convert.ToChar("]"));

            // With "Index[]", zahl is still null and Int32.Parse throws. A missing ']' runs past
            // the buffer. Inside TranslateStarten both are caught and stop the translation.
            return Int32.Parse(zahl);
        }

        // Erstellt einen String-Parameter
        private String CreateParameterString()
        {
            // Called with coursor on the opening quote. The characters up to the next quote are
            // returned without the quotes, and coursor is left on the closing quote, so "abc" in
            // quotes gives abc. A missing closing quote runs past the end of the line and throws.
            String text = "";
            do
            {
                coursor++;
                if (buffer[coursor] == Convert.ToChar("\""))
                    break;
                text += buffer[coursor].ToString();
            } while (buffer[coursor] != Convert.ToChar("\""));
            return text;
        }

        // Erstellt einen String-Parameter welcher Funktionen enthält, z.B. ZeichenEntfernen("nach links benutzt")
        private String CreateSpezialTyp()
        {
            // Called with coursor on a '.'. It collects the characters after it and stops in one
            // of three ways: at the end of the line, on a ')' or ',' read directly, or when the
            // character after the one just added is ')'. Example: ".Links)" returns Links with
            // coursor on 's', so the caller scans the ')' next. In ".a,b" the loop stops on the
            // ',', and the caller's increment steps past it without counting it.
            String text = "";
            do
            {
                coursor++;
                if (coursor + 1 > buffer.Length)
                    break;
                if (buffer[coursor] == Convert.ToChar(")") || buffer[coursor] == Convert.ToChar(","))
                    break;
                text += buffer[coursor].ToString();
            } while (buffer[coursor + 1] != Convert.ToChar(")"));
            return text;
        }


        // Setzt bei wahr ein bit im array, wenn nicht dann nicht.
        private void SetBit(int Wert, int BitNummer)
        {
            // The bit number is remembered as fehlendeBitNummer, so Fehler reflects the last
            // symbol recorded, and the value is stored in that slot of bits. A bit number outside
            // 0 to 31 throws IndexOutOfRangeException.
            fehlendeBitNummer = BitNummer;
            bits[BitNummer] = Wert;
        }

        // Baut ein Int32 Feld aus einem erzeugten bit feld.
        // Hierüber kann getestet werden ob bestimmte bits bereits gesetzt sind oder nicht.
        private void Bit_Feld_Bauen()
        {
            // Each slot is shifted left by its own index and ORed in. With slots 0 and 2 holding
            // 1, Bitfeld becomes 1 | 4 = 5.
            this.Bitfeld = 0;
            int ind = 0;
            int was = 1;
            for (int i = 0; i < bits.Length; i++)
            {
                was = bits[i];
                was = was << i;
                this.Bitfeld = this.Bitfeld | was;
                ind++;
            }
            // Replacing the array clears every slot for the next build.
            bits = new int[32];
        }

        // Testet ob die angegebenen bits im Feld gesetzt sind.
        private int BitTest(int Nummer)
        {
            // Returns 1 only when Bitfeld equals Nummer exactly. With Bitfeld 5, a test for 4
            // returns 0.
            if (Bitfeld == Nummer)
                return 1;
            else
                return 0;
        }


        /// <summary>
        /// Supplies the ImportSkript when the lines-only constructor was used.
        /// </summary>
        public ImportSkript Skript { get => skript; set => skript = value; }

        /// <summary>
        /// Startet die übersetzung vom angegebenen Skriptcode
        /// </summary>
        public void TranslateStarten()
        {
            // alten Code entsorgen...
            skript.Funktion.Clear();
            // Rebuilding starts from empty function collections, so repeated runs do not pile up
            // functions. skript.Feldzuordnung is not cleared, so target fields from an earlier run
            // remain and are found again by name in UpdateObject.
            skript.FunktionNachTransfer.Clear();
            skript.FunktionVorTransfer.Clear();

            // Neuen Code baun....

            funktion = null;

            // Position and field name are reset for this run. The branch and statement fields are
            // left as they are until UpdateObject calls Reset.
            aktline = 0;
            coursor = 0;
            feldname = "";

            String str="";
            // koord counts the commas on one line and is reset at the start of each line.
            int koord = 0;
            string buf = null;
            aktline = 0;
            while (aktline < lines.Length)
            {
                // Trimming removes indentation and any trailing '\r'. The "#" test below therefore
                // treats a line as a comment when its first non-blank character is '#'.
                buffer = lines[aktline].Trim().ToCharArray();
                buf = "";
                koord = 0;
                string copybuf = "";
                for (coursor = 0; coursor < buffer.Length; coursor++)
                {
                    // Ken Kommentar markierung

                    if (coursor == 0 && buffer[coursor] == Convert.ToChar("#"))
                    {
                        break;
                    }

                    // buf holds the current token and is matched after every character. Trimming
                    // after each append drops every space, so "Se t" becomes "Set" and whitespace
                    // between tokens is skipped.
                    buf+=buffer[coursor].ToString();
                    copybuf += buffer[coursor].ToString();
                    buf=buf.Trim();

                    try
                    {
                        // A case fires as soon as buf equals its text, so matching is
                        // case-sensitive. A keyword that starts a longer one needs a look-ahead:
                        // "Set", "Append", "else", "=", ">" and "<" use continue to keep buf
                        // growing when the next character would extend them. Characters that match
                        // no case stay in buf, so a later token matches only once it makes up the
                        // whole of buf.
                        switch (buf)
                        {

                            // CreateObject runs first so that the previous Vor_Speicherung
                            // Funktion is filed under the feldname it was declared with; only then
                            // is feldname cleared and reread. If '=' directly follows the keyword,
                            // the rest of the line becomes the field name and nothing else on the
                            // line is scanned: "VorSpeicherung=Name" gives Name. Otherwise the
                            // character after the keyword is skipped.
                            case "VorSpeicherung": CreateObject('S');
                                coursor++;
                                feldname = "";
                                if (coursor < buffer.Length)
                                {
                                    buf = "";
                                    buf += buffer[coursor].ToString();
                                    if (buf == "=")
                                    {
                                        coursor++;
                                        do
                                        {
                                            feldname += buffer[coursor].ToString();
                                            coursor++;
                                        } while (coursor < buffer.Length);
                                    }
                                }
                                buf = "";
                                break;
                            // UpdateObject later files this Funktion in FunktionNachTransfer; no
                            // field name is read.
                            case "NachSpeicherung": CreateObject('N');
                                buf = "";
                                break;
                            case "VorTransfer": CreateObject('V');
                                buf = "";
                                break;
                            // The IF branch gets a condition only when '(' directly follows "if".
                            // With "if (" and a space, neuerschleifenkopf stays false, and the
                            // tokens inside the parentheses are not collected into a
                            // Schleifenkopf.
                            case "if":
                                schleife = new Schleife();
                                schleife.schleifentyp = SchleifenTyp.IF;
                                neueschleife = true;
                                neuerschleifenkopf = false;

                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("("))
                                {
                                    neuerschleifenkopf = true;
                                }
                                buf = "";
                                break;
                            // These statements carry no parameters. They stay in anweisung until
                            // the next ";" or ")" hands them to AddAnweisung.
                            case "break":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Break;
                                buf = "";
                                break;
                            case "continue":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Continue;
                                buf = "";
                                break;
                            case "Read":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Read;
                                buf = "";
                                break;
                            // An "else" followed by 'i' is the start of "elseif", so buf keeps
                            // growing instead of opening an ELSE branch. The branch is kept in
                            // elseschleife and later attached to the if held in schleife.
                            case "else":
                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("i"))
                                    continue;

                                elseschleife = new Schleife();
                                elseschleife.schleifentyp = SchleifenTyp.ELSE;
                                neueelseschleife = true;
                                neuerelseschleifenkopf = false;
                                buf = "";
                                break;
                            // ELSEIF gets a condition only when '(' comes directly after the
                            // keyword, as with "if".
                            case "elseif":
                                elseschleife = new Schleife();
                                elseschleife.schleifentyp = SchleifenTyp.ELSEIF;
                                neueelseschleife = true;
                                neuerelseschleifenkopf = false;
                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("("))
                                {
                                    neuerelseschleifenkopf = true;
                                }
                                buf = "";
                                break;
                            case "Set":
                                // Text setzen
                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("i"))
                                    continue;
                                // This is reached only when the next character is not 'i', so
                                // "Setindex" is not cut short.
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Set;
                                buf = "";
                                break;
                            case "Setindex":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.SetIndex;
                                buf = "";
                                break;
                            // The extra increment skips the character after the keyword, so that
                            // character never reaches the "(" case.
                            case "TrueFalse": anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Wahr_Falsch_setzten;
                                coursor++;
                                buf = "";
                                break;
                            case "Appendindex":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.AppendIndex;
                                buf = "";
                                break;
                            // Text hinzufügen
                            case "Append":
                                // Same look-ahead as for "Set", leaving "Appendindex" to its own
                                // case.
                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("i"))
                                    continue;

                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Append;
                                buf = "";
                                break;
                            case "Write":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Write;
                                buf = "";
                                break;
                            // Math reads its whole argument list here and stores it as one string.
                            // An index becomes its number plus '#', each of + - * / becomes the
                            // sign plus '#', and quoted text is wrapped in single quotes. Example:
                            // "Math(Index[1]+Index[2])" is stored as "1#+#2#".
                            case "Math": anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Math;
                                coursor++;
                                str = "";
                                buf = "";
                                // The previous increment stepped onto '(', and the first increment
                                // in the loop moves past it. buf is not trimmed here, so the
                                // arguments must contain no spaces: a space stays in buf, no later
                                // token matches, and the loop runs past the line and throws.
                                do
                                {
                                    coursor++;
                                    buf += buffer[coursor].ToString();
                                    if (buf == "Index")
                                    {
                                        buf = "";
                                        int i = CreateParameterIndex();
                                        buf = i.ToString();
                                        buf += "#";
                                        str += buf;
                                        buf = "";
                                    }
                                    else if (buf == "\"")
                                    {
                                        str += "'" + CreateParameterString() + "'";
                                        buf = "";
                                    }
                                    else if (buf == "+")
                                    {
                                        str += buf;
                                        str += "#";
                                        buf = "";
                                    }
                                    else if (buf == "-")
                                    {
                                        str += buf;
                                        str += "#";
                                        buf = "";
                                    }
                                    else if (buf == "*")
                                    {
                                        str += buf;
                                        str += "#";
                                        buf = "";
                                    }
                                    else if (buf == "/")
                                    {
                                        str += buf;
                                        str += "#";
                                        buf = "";
                                    }
                                } while (buf != ")");
                                // The closing ')' has been consumed by the loop, so the statement
                                // is completed here instead of in the ")" case.
                                anweisung.Anweisungsparameter.Add(str);
                                AddAnweisung();
                                break;
                            case "Namesplit": anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.NameSplit;
                                buf = "";
                                break;
                            case "Telefonnummer": anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Telefonnummer;
                                buf = "";
                                break;
                            // The for header is read here up to its ')'. Four fields separated by
                            // ';' give a start number, a comparison, an end number and "++" or
                            // "--". Example: "for(0;<;10;++)" yields the parameters 0, LessThen,
                            // 10 and Incremten with the symbols Index, Operator, Index, Operator,
                            // and the statement is attached at once.
                            case "for": anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.For;
                                buf = "";
                                // Counts the fields read so far and selects how the next field is
                                // interpreted.
                                int zaehlvariabel = 0;
                                do
                                {
                                    coursor++;
                                    buf += buffer[coursor].ToString();
                                    // '(' and ';' are separators and are dropped, so buf only ever
                                    // holds the text of one field.
                                    if (buf == "(" || buf == ";")
                                        buf = "";
                                    // A field is complete when the next character is ';' or ')'.
                                    // The bound check keeps the look-ahead inside the line.
                                    if (coursor + 1 < buffer.Length)
                                    {
                                        if (buffer[coursor + 1] == Convert.ToChar(";") ||
                                        buffer[coursor + 1] == Convert.ToChar(")"))
                                        {
                                            if (zaehlvariabel == 0)
                                            {
                                                // Int32.Parse throws on a non-numeric start value.
                                                // The catch at the end of the loop then reports it
                                                // and stops the translation.
                                                anweisung.Anweisungsparameter.Add(Int32.Parse(buf));
                                                anweisung.Symbole.Add(Symbole.Index);
                                                buf = "";
                                            }
                                            else if (zaehlvariabel == 1)
                                            {
                                                // An unrecognised comparison adds nothing, but
                                                // zaehlvariabel still advances, so the end number is
                                                // still read as the third field.
                                                if (buf == "==")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.Equal);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                                if (buf == "!=")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.NotEqual);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                                if (buf == "<=")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.LessOrEqualTo);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                                if (buf == ">=")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.GraterOrEqualTo);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                                if (buf == ">")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.GreaterThen);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                                if (buf == "<")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.LessThen);
                                                    anweisung.Symbole.Add(Symbole.Operator);
                                                    buf = "";
                                                }
                                            }
                                            else if (zaehlvariabel == 2)
                                            {
                                                anweisung.Anweisungsparameter.Add(Int32.Parse(buf));
                                                anweisung.Symbole.Add(Symbole.Index);
                                                buf = "";
                                            }
                                            else if (zaehlvariabel == 3)
                                            {
                                                if (buf == "++")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.Incremten);
                                                }
                                                else if (buf == "--")
                                                {
                                                    anweisung.Anweisungsparameter.Add(Operatoren.Decrement);
                                                }
                                                // The Operator symbol is added even when the step is
                                                // neither "++" nor "--", so the symbol list can be
                                                // one longer than the parameter list.
                                                anweisung.Symbole.Add(Symbole.Operator);
                                                buf = "";
                                            }
                                            zaehlvariabel++;
                                        }
                                    }
                                } while (buf != ")");
                                AddAnweisung();
                                break;
                            // The text between the parentheses is split at commas, and each piece
                            // is added as a string parameter: "Allocationfromdatabase(a,b)" gives
                            // "a" and "b". The closing ')' is consumed here, so the statement
                            // stays pending until the following ";".
                            case "Allocationfromdatabase":
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.AllocationFromDatabase;
                                coursor++;

                                buf = "";
                                do
                                {
                                    coursor++;
                                    if (coursor + 1 > buffer.Length)
                                    {
                                        anweisung.Anweisungsparameter.Add(buf);
                                        break;
                                    }
                                    if (buffer[coursor] == Convert.ToChar(")"))
                                    {
                                        anweisung.Anweisungsparameter.Add(buf);
                                        break;
                                    }
                                    buf += buffer[coursor].ToString();

                                    // When the next character is a comma, the piece is stored and
                                    // the comma is skipped, so it is neither added to the next
                                    // piece nor counted by the ',' case.
                                    if (buffer[coursor + 1] == Convert.ToChar(","))
                                    {
                                        anweisung.Anweisungsparameter.Add(buf);
                                        buf = "";
                                        coursor++;
                                    }
                                } while (buf != ")");
                                buf = "";
                                break;
                            // Ends the pending statement. If none is pending, AddAnweisung does
                            // nothing, so the ";" after a statement already closed by ")" has no
                            // further effect.
                            case ";": AddAnweisung();
                                buf = "";
                                break;
                            //  Variabelnsetzen
                            case "$VAR":
                                // A variable statement. The following "=" or "+=" case adds its
                                // kind of assignment as a parameter.
                                anweisung = new Anweisung();
                                anweisung.AnweisungsTyp = AnweisungsTypen.Var;
                                buf = "";
                                break;
                            // An "=" followed by another '=' is left to grow into "==", which the
                            // inner switch handles. Otherwise SetVar is added as a parameter of
                            // the pending statement, which must already exist.
                            case "=":
                                if (buffer.Length > coursor + 1 && buffer[coursor + 1] == Convert.ToChar("="))
                                    continue;
                                anweisung.Anweisungsparameter.Add(AnweisungsTypen.SetVar);
                                buf = "";
                                break;
                            // A "+" matches no case on its own, so buf grows to "+=", which adds
                            // AppendVar.
                            case "+=":
                                anweisung.Anweisungsparameter.Add(AnweisungsTypen.AppendVar);
                                buf = "";
                                break;

                            // Tokens that are not keywords: parentheses, braces, Index,
                            // comparisons, quoted text, logical links and a few head-only
                            // functions. Most of them use the head flags to choose between the
                            // open Schleifenkopf and the pending anweisung.
                            default:
                                switch (buf)
                                {
                                    // A Schleifenkopf is created only for the '(' right after "if"
                                    // or "elseif". Any other '(' just records bit 0.
                                    case "(":
                                        if (neueschleife && neuerschleifenkopf || neueelseschleife &&
                                            neuerelseschleifenkopf)
                                        {
                                            schleifenkopf = new Schleifenkopf();
                                        }
                                        buf = "";
                                        SetBit(1, 0);
                                        break;
                                    // The ')' that closes a condition hands schleifenkopf to its
                                    // branch and clears the head flag, so the tokens that follow
                                    // go to statements again. Any other ')' ends the pending
                                    // statement: in "Set(Index[1],"x")" the final ')' attaches the
                                    // Set statement.
                                    case ")":
                                        if (neuerschleifenkopf)
                                        {
                                            schleife.schleifenkopf = schleifenkopf;
                                            neuerschleifenkopf = false;
                                        }
                                        else if (neuerelseschleifenkopf)
                                        {
                                            elseschleife.schleifenkopf = schleifenkopf;
                                            neuerelseschleifenkopf = false;
                                        }
                                        else
                                        {
                                            AddAnweisung();
                                        }
                                        buf = "";
                                        SetBit(1, 4);
                                        break;
                                    // Inside a condition the index goes to the head, otherwise to
                                    // the pending statement. CreateParameterIndex leaves coursor
                                    // on ']'.
                                    case "Index":
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(CreateParameterIndex());
                                            schleifenkopf.Symbole.Add(Symbole.Index);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(CreateParameterIndex());
                                            anweisung.Symbole.Add(Symbole.Index);
                                            SetBit(1, 1);
                                        }
                                        buf = "";
                                        break;
                                    case "{":
                                        if (!neueelseschleife)
                                        {
                                            ebene++;
                                        }
                                        buf = "";
                                        break;
                                    // Closes the branch whose flag is set. An if goes to
                                    // funktion.Schleifen, and an else or elseif goes to the
                                    // Sonderschleifen of the if held in schleife.
                                    case "}": AddSchleife();
                                        if (!neueelseschleife)
                                        {
                                            ebene--;
                                        }
                                        buf = "";
                                        break;
                                    case "==":
                                        // Like every comparison, it goes to the loop head only while
                                        // an if or elseif condition is open. Both branches depend on
                                        // schleifenkopf or anweisung having been created earlier.
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.Equal);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.Equal);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    case "!=":
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.NotEqual);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.NotEqual);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    case "<=":
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.LessOrEqualTo);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.LessOrEqualTo);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    case ">=":
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.GraterOrEqualTo);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.GraterOrEqualTo);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    case ">":
                                        // Without this look-ahead ">" would be committed before
                                        // ">=" could form. A ">" at the end of the line indexes
                                        // past the buffer; the catch reports that and stops the
                                        // translation.
                                        if (buffer[coursor + 1] == Convert.ToChar("="))
                                            continue;
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.GreaterThen);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.GreaterThen);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    // Same look-ahead as for ">", leaving "<=" to form.
                                    case "<":
                                        if (buffer[coursor + 1] == Convert.ToChar("="))
                                            continue;
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(Operatoren.LessThen);
                                            schleifenkopf.Symbole.Add(Symbole.Operator);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(Operatoren.LessThen);
                                            anweisung.Symbole.Add(Symbole.Operator);
                                            SetBit(1, 2);
                                        }
                                        buf = "";
                                        break;
                                    // Inside a condition the quoted text becomes a head parameter;
                                    // otherwise it becomes a parameter of the pending statement.
                                    // Both use the symbol Eingabe. CreateParameterString leaves
                                    // coursor on the closing quote, so that quote is not matched
                                    // again.
                                    case "\"":
                                        if (neuerschleifenkopf || neuerelseschleifenkopf)
                                        {
                                            schleifenkopf.Parameter.Add(CreateParameterString());
                                            schleifenkopf.Symbole.Add(Symbole.Eingabe);
                                        }
                                        else
                                        {
                                            anweisung.Anweisungsparameter.Add(CreateParameterString());
                                            SetBit(1, 3);
                                            anweisung.Symbole.Add(Symbole.Eingabe);
                                        }
                                        buf = "";
                                        break;
                                    // "&&" and "||" are passed on as text, and CreateVerknüpfung
                                    // stores them only in an existing head.
                                    case "&&":
                                        CreateVerknüpfung(buf);
                                        buf = "";
                                        break;
                                    case "||":
                                        CreateVerknüpfung(buf);
                                        buf = "";
                                        break;
                                    // Length is read in full here, including its own ')'. It is
                                    // then added as a nested statement of the current
                                    // Schleifenkopf, so a head must already exist, and the field
                                    // anweisung still points at it afterwards.
                                    case "Length": anweisung = new Anweisung();
                                        anweisung.AnweisungsTyp = AnweisungsTypen.Length;
                                        buf = "";
                                        do
                                        {
                                            coursor += 1;
                                            // Unlike Math, this loop stops at the end of the line,
                                            // so a missing ')' ends the argument list instead of
                                            // throwing.
                                            if (coursor >= buffer.Length)
                                                break;
                                            buf += buffer[coursor].ToString();
                                            if (buf == "(")
                                            {
                                                buf = "";
                                                copybuf = "";
                                            }
                                            else if (buf == "Index")
                                            {
                                                buf = "";
                                                copybuf = "";
                                                anweisung.Anweisungsparameter.Add(CreateParameterIndex());
                                                anweisung.Symbole.Add(Symbole.Index);
                                            }
                                            else if (buf == "\"")
                                            {
                                                anweisung.Anweisungsparameter.Add(CreateParameterString());
                                                buf = "";
                                                copybuf = "";
                                                anweisung.Symbole.Add(Symbole.Eingabe);
                                            }
                                        } while (buf != ")");
                                        buf = "";
                                        copybuf = "";
                                        schleifenkopf.Parameter.Add(anweisung);
                                        schleifenkopf.Symbole.Add(Symbole.Anweisung);
                                        break;
                                    // While a branch is open, Counter becomes a nested statement
                                    // of the head. Either way, the two characters after the
                                    // keyword are skipped.
                                    case "Counter":
                                        if (neueschleife || neueelseschleife)
                                        {
                                            anweisung = new Anweisung();
                                            anweisung.AnweisungsTyp = AnweisungsTypen.Counter;
                                            schleifenkopf.Parameter.Add(anweisung);
                                            schleifenkopf.Symbole.Add(Symbole.Anweisung);
                                        }
                                        coursor += 2;
                                        buf = "";
                                        break;
                                    // The first three commas on a line record bits 18, 19 and 20;
                                    // later commas record nothing.
                                    case ",":
                                        koord++;
                                        if (koord == 1) SetBit(1, 18);
                                        else if (koord == 2) SetBit(1, 19);
                                        else if (koord == 3) SetBit(1, 20);
                                        buf = "";
                                        break;
                                    default:
                                        // The test looks at the current character, not at buf, so
                                        // any unmatched text followed by '.' starts a parameter
                                        // read by CreateSpezialTyp. In a statement that parameter
                                        // gets the symbol Operator and records bit 3.
                                        if (buffer[coursor] == Convert.ToChar("."))
                                        {
                                            if (neueschleife && neuerschleifenkopf ||
                                           neueelseschleife && neuerelseschleifenkopf)
                                            {
                                                schleifenkopf.Parameter.Add(CreateSpezialTyp());
                                                schleifenkopf.Symbole.Add(Symbole.Eingabe);
                                            }
                                            else
                                            {
                                                anweisung.Anweisungsparameter.Add(CreateSpezialTyp());
                                                anweisung.Symbole.Add(Symbole.Operator);
                                                SetBit(1, 3);
                                            }
                                            buf = "";
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any parse exception is reported, compilerfehler is set and translation
                        // ends at the line that failed, which aktline identifies.
                        ZephirEvents.Notification(e);
                        compilerfehler = true;
                        return;
                    }
                }
                // Reached only after a whole line has been scanned without an exception.
                aktline++;
            }
            // After the last line, any statement still pending is attached and the last Funktion
            // is filed. These two calls lie outside the try, so an exception here is not caught by
            // the catch above.
            AddAnweisung();
            UpdateObject();
        }

        /// <summary>
        /// Aktuelle Position in der gerade bearbeiteten CoScript-Codezeile.
        /// </summary>
        private int coursor;
        /// <summary>
        /// Buffer, welcher die aktuelle verabeitete CoScript-Codezeil zwischenspeichert.
        /// </summary>
        private char[] buffer;
        /// <summary>
        /// Speichert bitweise ob ein Symbol fähig dazu ist hinter einem anderen ausgeführt zu werden, oder nicht.
        /// </summary>
        private int Bitfeld;
        /// <summary>
        /// Speichert den gesamten CoScript-Code zwischen, bevor er kompiliert wird.
        /// </summary>
        private String[] lines;

        /// <summary>
        /// Clears the branch, head and statement state so that nothing from one Funktion carries
        /// into the next. funktion, feldname and bits are left untouched.
        /// </summary>
        private void Reset()
        {
            elseschleife = null;
            schleife = null;
            schleifenkopf = null;
            neueelseschleife = false;
            neueschleife = false;
            neuerschleifenkopf = false;
            neuerelseschleifenkopf = false;
            ebene = -1;
            anweisung = null;
        }

        // Überprüft ob das neue Funktionsobjekt ein altes Überschreiben soll, oder ob das Funktionsobjekt zum Alten hinzugefügt werden kann
        private void UpdateObject()
        {
            // Files the finished funktion by its Startflag. A Vor_Speicherung Funktion goes into
            // skript.Funktion under feldname.FieldFormatter(), after a FeldZuordnung for that name
            // is added if none exists. Nach_Speicherung goes to FunktionNachTransfer and
            // Vor_Transfer to FunktionVorTransfer. When funktion is null nothing happens, not even
            // Reset.
            FeldZuordnung feld = null;
            if (funktion != null )
            {
                Reset();
                if (funktion.Startflag == Art.Vor_Speicherung)
                {
                    // neue Funktion                                   

                    // Zielfeld zuordnen
                    bool ok = true;
                    
                    // Each entry is compared by upper-cased name, so "name" and "NAME" count as
                    // the same target field, and any match suppresses the new FeldZuordnung. The
                    // comparison uses feldname as written, while a new entry stores
                    // feldname.FieldFormatter().
                    for (int i = 0; i < skript.Feldzuordnung.Count;i++)
                    {
                        feld = skript.Feldzuordnung[i];
                        if (feldname.ToUpper() == feld.Zielfeldnamen.ToUpper())
                            ok = false;
                    }
                    if (ok)
                    {
                        feld = new FeldZuordnung();
                        feld.Zielfeldnamen = feldname.FieldFormatter();
                        feld.Quellfeldindex = -1;
                        skript.Feldzuordnung.Add(feld);
                    }
                    // Several VorSpeicherung sections for the same field are kept in order in one
                    // list under the same key.
                    List<Funktion> _funktion = null;
                    if (skript.Funktion.ContainsKey(feldname.FieldFormatter()))
                    {
                        _funktion = skript.Funktion[feldname.FieldFormatter()];
                        _funktion.Add(funktion);
                    }
                    else
                    {
                        _funktion = new List<Funktion>();
                        _funktion.Add(funktion);
                        skript.Funktion.Add(feldname.FieldFormatter(),_funktion);
                    }
                }
                else if (funktion.Startflag == Art.Nach_Speicherung)
                {
                    skript.FunktionNachTransfer.Add(funktion);
                }
                else if (funktion.Startflag == Art.Vor_Transfer)
                {
                    skript.FunktionVorTransfer.Add(funktion);
                }
            }
        }

        // Schliesst die aktuelle Schleife mit all ihren Anweisungen ab.
        private void AddSchleife()
        {
            // Runs for every "}". With an if open, the if is added to funktion.Schleifen.
            // Otherwise an open else or elseif is appended to schleife.Sonderschleifen, which
            // needs an earlier if to have set schleife. If neither flag is set, the brace closes
            // nothing.
            if (schleife != null || elseschleife != null)
            {
                if (neueschleife)
                {
                    funktion.Schleifen.Add(schleife);
                    neueschleife = false;
                }
                else if (neueelseschleife)
                {
                    schleife.Sonderschleifen.Add(elseschleife);
                    neueelseschleife = false;
                    elseschleife = null;
                }
            }
        }

        // Fügt die aktuelle Anweisung in die aktuelle Schleife ein.
        private void AddAnweisung()
        {
            // Chooses the destination from the flags: the open if body, the open else or elseif
            // body, or otherwise the Funktion itself. Setting anweisung to null makes a second
            // call, such as the ";" after a closing ")", do nothing.
            if (anweisung != null)
            {
                if (neueschleife)
                    schleife.Anweisungen.Add(anweisung);
                else if (neueelseschleife)
                    elseschleife.Anweisungen.Add(anweisung);
                else
                    funktion.Anweisungen.Add(anweisung);

                anweisung = null;
            }
        }
        /// <summary>
        /// Adds "&amp;&amp;" or "||" with the symbol Verknüpfung only when both schleife and
        /// schleifenkopf exist; otherwise the link is dropped. The check is on schleife, not
        /// elseschleife, so in an elseif head the link is stored only when an earlier if has set
        /// schleife.
        /// </summary>
        private void CreateVerknüpfung(string symbol)
        {
            if (schleife != null && schleifenkopf != null)
            {
                schleifenkopf.Parameter.Add(symbol);
                schleifenkopf.Symbole.Add(Symbole.Verknüpfung);
            }
        }
    }
}
