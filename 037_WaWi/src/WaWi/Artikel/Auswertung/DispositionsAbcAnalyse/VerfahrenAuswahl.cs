/*
 * Provides the two procedure choices as fixed EnumWrapper instances with IDs 0 and 1 and
 * translated labels; the private constructor allows no others, and GetByID and GetValues return
 * the base-class lookups cast to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Auswertung.DispositionsAbcAnalyse
{
    public class VerfahrenAuswahl:EnumWrapper
    {
        private VerfahrenAuswahl(int id, string bez):base(id,bez){}

        public static readonly VerfahrenAuswahl EinzelPreis = new VerfahrenAuswahl(0, Sprachtools.Translate("nach durchschnittlichen Einzelpreis"));
        public static readonly VerfahrenAuswahl GesamtWert = new VerfahrenAuswahl(1, Sprachtools.Translate("nach Gesamtwert"));

        public static VerfahrenAuswahl GetByID(int val)
        {
            return (VerfahrenAuswahl)GetByID(typeof(VerfahrenAuswahl), val);
        }

        public static VerfahrenAuswahl[] GetValues()
        {
            return (VerfahrenAuswahl[])GetValues(typeof(VerfahrenAuswahl));
        }
    }
}
