/*
 * Builds one fixed-layout text line: a line type, 72 content characters and a six-digit line
 * number. The content is a char array filled with spaces. The Content setter and AddContentAt
 * write into it at positions counted from the start of the whole line. ToString joins type,
 * content and number.
 */
using DatabaseLibrary;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.GAEB
{
    class Zeile
    {
        private const int MAX_LENGTH = 80;
        private const int ZEILENART_LENGTH = 2;
        private const int ZEILENNUMMER_LENGTH = 6;
        private const int CONTENT_LENGTH = 72;

        public Zeile()
        {
            this.zeilenNummer = 0;
            this.zeilenArtNummer = 0;
            this.content = new char[CONTENT_LENGTH];
            content.Fill(' ');
        }


        private bool isVertragszeile;
        public bool IsVertragszeile
        {
            get { return isVertragszeile; }
            set { isVertragszeile = value; }
        }

        private int zeilenNummer;
        public int ZeilenNummer
        {
            get { return zeilenNummer; }
            set { zeilenNummer = value; }
        }

        private int zeilenArtNummer;
        public int ZeilenartNummer
        {
            get { return zeilenArtNummer; }
            set { zeilenArtNummer = value; }
        }

        private char[] content;
        public string Content
        {
            get { return new string(content); }
            set
            {
                // Longer text is rejected before the array is reset, so a failed set leaves the
                // old content unchanged.
                if (value.Length > CONTENT_LENGTH) { throw new ZephirException("Inhalt darf nicht länger sein als die Zeile (" + value.Length + " vs. " + CONTENT_LENGTH + ")"); }
                this.content = new char[CONTENT_LENGTH];
                this.content.Fill(' ');
                AddContentAt(value, ZEILENART_LENGTH);
            }
        }

        public void AddContentAt(string s, int index)
        {
            // The index counts from the start of the whole line, so the two type characters are
            // subtracted. Index 2 writes to content[0], and index 73 with one character writes to
            // content[71], the last slot.
            index -= ZEILENART_LENGTH;

            if (index < 0) { throw new ZephirException("Index war zu klein, als dass der Inhalt dann nur dem Content zugeordent werden kann"); }
            if (index + s.Length > CONTENT_LENGTH) { throw new ZephirException("Kann Inhalt nicht einfügen. Index überschreitet Zeilengröße."); }

            for (int i = 0; i < s.Length; i++)
            {
                this.content[index + i] = s[i];
            }
        }

        public override string ToString()
        {
            string zeilenArt;
            // Contract lines get "T" plus the unpadded number, so only numbers 0 to 9 keep the
            // type at two characters. Other lines pad numbers below 10 with a leading zero: 5
            // becomes "05", and 31 stays "31".
            if (isVertragszeile)
            {
                zeilenArt = "T" + this.zeilenArtNummer.ToString();
            }
            else
            {
                if (this.zeilenArtNummer < 10) { zeilenArt = "0" + this.zeilenArtNummer.ToString(); }
                else { zeilenArt = this.zeilenArtNummer.ToString(); }

            }
            return zeilenArt + new string(this.content) + EmbedLineNumber(this.zeilenNummer);
        }

        private string EmbedLineNumber(int lineNumber)
        {
            // Pads the number to six digits with leading zeros, so 42 becomes "000042". Numbers
            // above 999999 throw because they do not fit the six-character field.
            if (lineNumber <= 999999)
            {
                string zeilenNummer = lineNumber.ToString();
                return new string('0', ZEILENNUMMER_LENGTH - zeilenNummer.Length) + zeilenNummer;
            }
            else
            {
                throw new ArgumentException(Sprachtools.Translate("Die Zeilenanzahl übersteigt die maximal mögliche Zeilenanzahl von 999999"));
            }
        }
    }
}
