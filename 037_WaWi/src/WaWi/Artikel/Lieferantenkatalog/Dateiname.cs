/*
 * Holds the settings of one supplier catalogue file: display name, ID, field delimiter and three
 * format flags. The constructor copies its arguments unchanged, except for the phrase "ohne
 * Satztypen" in the name.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Summary description for Dateiname.
    /// </summary>
    public class Dateiname
    {
        public string Name;
        public char Trennzeichen;
        public bool Preisformat;
        public bool Rabattformat;
        public bool Satztypen;
        public int ID;

        public Dateiname(string Name, int ID, char Trennzeichen, bool Preisformat, bool Rabattformat, bool Satztypen)
        {
            string Tmp = Name;
            // Only this exact, case-sensitive phrase is replaced by its translation; the rest of
            // the name stays as given.
            if (Tmp.Contains("ohne Satztypen"))
                Tmp = Tmp.Replace("ohne Satztypen", Sprachtools.Translate("ohne Satztypen"));
            this.Name = Tmp;
            this.ID = ID;
            this.Trennzeichen = Trennzeichen;
            this.Preisformat = Preisformat;
            this.Rabattformat = Rabattformat;
            this.Satztypen = Satztypen;
        }
    }
}
