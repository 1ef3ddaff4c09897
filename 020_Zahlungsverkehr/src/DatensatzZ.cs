/*
 * Builds the fixed-width closing record of type "Z" for a payment file from one payment. The
 * constructor fills a StringBuilder with a length prefix, the record type, the total amount and
 * the record count, then pads the rest with filler. The Satz property hands out that builder.
 */
using System.Text;
using Zahlungsverkehr.Bearbeiten;

namespace Zahlungsverkehr
{
    public class DatensatzZ
    {
        private const string SATZ_ART = "Z";
        StringBuilder Z_Datensatz;
        public DatensatzZ(ReWeModul.Buchung.Data.Zahlung aktZahlung)
        {
            // Datensatz erzeugen Arge = Satzart CHAR(1) =  Z ; Satzart FELD 1 
            Z_Datensatz = new StringBuilder();
            // The four-character prefix states the record length: 4 + 1 + 15 + 15 + 221 gives 256
            // characters.
            Z_Datensatz.Append("0256");
            Z_Datensatz.Append("Z");
            // Feld 2 Gesamt-Orderbetrag NNNNNNNNNNNNNNN; 15 Stellen 
            DatensatzHelper.NummernFormatieren(Z_Datensatz, aktZahlung.GesamtBetragVorkommastellen.ToString("F0"), 15, false);
            // Feld 3 Belegsatzanzahl NNNNNNNNNNNNNNN; 15 Stellen 
            DatensatzHelper.NummernFormatieren(Z_Datensatz, aktZahlung.AnzahlDatensätze.ToString(), 15, false);
            // Filler; 221 Stellen => 256 Stellen
            DatensatzHelper.LeerString(Z_Datensatz, 221);
        }
        public StringBuilder Satz
        {
            get { return Z_Datensatz; }
        }
    }
}
