/*
 * Builds fixed-width text fields for payment records by appending to a StringBuilder that the
 * caller supplies. Amounts become bare digit strings, numbers are zero-padded to width, and texts
 * are uppercased, transliterated, checked against an allowed character set and then cut or
 * space-padded. Invalid or oversized input raises an ApplicationException with a translated
 * message before anything is appended in that call. The constants hold record lengths, field
 * codes, currency codes and payment type codes as fixed strings.
 */
using System;
using System.Text;

namespace Zahlungsverkehr.Bearbeiten
{
    public class DatensatzHelper
    {
        /// <summary>
        /// StringFormatieren rejects any text containing one of these, checking before it
        /// uppercases the text.
        /// </summary>
        public static readonly char[] Separators = new char[] { '!', '"', '@', '€', '`' };
        public const int MaxMeldeteile = 8;
        public const int MaxWeisungsschlüssel = 4;

        /// <summary>
        /// Static initializers, so each label is translated once, when the type is first used.
        /// </summary>
        public static string Allgemein = WindowsControlLibrary.Globalization.Sprachtools.Translate("allgemeine Zahlungen");
        public static string EU_Standardüberweisung = WindowsControlLibrary.Globalization.Sprachtools.Translate("EU-Standardüberweisung");
        public static string EUE_Überweisung = WindowsControlLibrary.Globalization.Sprachtools.Translate("EUE-Überweisung");

        public const string SATZ_LÄNGE_768 = "0768";
        public const string SATZ_LÄNGE_256 = "0256";
        public const string SATZ_LÄNGE_128 = "0128";
        
        public const string PARTNER_NAME = "03";
        public const string ABSENDER_NAME = "01";
        public const string VERWENDUNGSZWECK = "02";

        public const string WÄHRUNG_EURO = "1";
        public const string ISO_EURO = "EUR";

        public const string ZahlungsartAllgemein = "00";
        public const string ZahlungsartEUE_Überweisung = "11";
        public const string ZahlungsartEU_Standardüberweisung = "15";

        /// <summary>
        /// Example: 1234.5 formats as "1,234.50", strips to "123450" and, with 11 characters
        /// right-aligned, appends "00000123450".
        /// </summary>
        public static void BetragToString(StringBuilder ZielString, int AnzahlZeichen, bool Linksbündig, decimal Betrag)
        {
            // "n2" rounds to two decimals and inserts invariant group separators; both separators
            // are removed, so the digits carry the cents implicitly.
            string str = Betrag.ToString("n2", System.Globalization.CultureInfo.InvariantCulture);
            str = str.Replace(",", "");
            str = str.Replace(".", "");
            NummernFormatieren(ZielString, str, AnzahlZeichen, Linksbündig);
        }

        public static void LeerNullString(StringBuilder ZielString, int AnzahlZeichen)
        {
            ZielString.Append('0', AnzahlZeichen);
        }

        public static void LeerString(StringBuilder ZielString, int AnzahlZeichen)
        {
            ZielString.Append(' ', AnzahlZeichen);
        }

        /// <summary>
        /// Pads with zeros to exactly AnzahlZeichen characters. Text of equal length is appended
        /// unchanged, and longer text throws instead of being truncated.
        /// </summary>
        public static void NummernFormatieren(StringBuilder ZielString, string Zahl, int AnzahlZeichen, bool Linksbündig)
        {
            if (Zahl.Length == AnzahlZeichen)
                ZielString.Append(Zahl);
            else if (Zahl.Length < AnzahlZeichen)
            {
                // Left-aligned numbers get their zeros on the right, so "12" with width 4 becomes
                // "1200". Right-aligned numbers give "0012".
                if (Linksbündig)
                    ZielString.Append(Zahl.PadRight(AnzahlZeichen, '0'));
                else
                    ZielString.Append(Zahl.PadLeft(AnzahlZeichen, '0'));
            }
            else
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Nummer '{0}' ist zu groß!", Zahl));
        }

        public static void StringFormatieren(StringBuilder ZielString, string Übergabestring, int Länge)
        {
            // Null is treated as empty, which yields a field of only spaces.
            if (Übergabestring == null)
                Übergabestring = "";

            if (Übergabestring.IndexOfAny(Separators) != -1)
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeichenfolge\n{0}\ndarf keines der folgenden Zeichen enthalten:\n{1}", Übergabestring, new String(Separators)));

            if (Übergabestring != "")
            {
                // ToUpper runs first, so lowercase umlauts are also covered by the replacements.
                // The expansions lengthen the text before the width is applied.
                Übergabestring = 
                    Übergabestring.ToUpper().
                        Replace("Ä", "AE").
                        Replace("Ö", "OE").
                        Replace("Ü", "UE").
                        Replace("ß", "SS");

                foreach (Char chr in Übergabestring)
                {
                    // Besides A-Z and 0-9, only these characters pass. Anything else, including
                    // lowercase letters left after ToUpper, throws.
                    string zulässigeSonderzeichen = " .,-/+&*$%";

                    if (!(chr >= 'A' && chr <= 'Z'
                        || chr >= '0' && chr <= '9'
                        || zulässigeSonderzeichen.IndexOf(chr) != -1))
                        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Zeichen '{0}' ist nicht zulässig.", chr));
                }
            }
            // Example: "Müller" with Länge 5 becomes "MUELLER" and is cut to "MUELL". With Länge 9
            // it becomes "MUELLER" followed by two spaces.
            int laenge = Übergabestring.Length;
            if (laenge > Länge)
            {
                ZielString.Append(Übergabestring.Substring(0, Länge));
            }
            else if (laenge < Länge)
            {
                ZielString.Append(Übergabestring.PadRight(Länge, ' '));
            }
            else
            {
                ZielString.Append(Übergabestring);
            }
        }
    }
}
