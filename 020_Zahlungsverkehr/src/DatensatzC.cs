/*
 * Builds one fixed-width text record of type "C" for a single payment position, taking sender data
 * from the Zahlung and recipient data from the Zahlungsposition. The constructor checks the
 * recipient fields, then joins three sections built in order by the private section methods and
 * puts a four-digit length value in front of them. The third section method also sets the field i,
 * which the constructor reads afterwards, so it has to run before the length is chosen. The
 * finished record is read through Satz.
 */
namespace Zahlungsverkehr
{
    using System;
    using System.Text;
    using BuchungModul;
    using WindowsControlLibrary;
using FiBuModul.Base;
    using WindowsControlLibrary.Globalization;


    public class DatensatzC
    {
        private const string SATZ_ART = "C";
        private const string ZAHLUNGSART_ÜBERWEISUNG = "51000";
        private const string ZAHLUNGSART_LASTSCHRIFT = "05000";

        /// <summary>
        /// Holds the finished record with the four-digit length value first and the three sections
        /// after it.
        /// </summary>
        private StringBuilder C_Datensatz;
        /// <summary>
        /// Each section method replaces this with a new builder and returns it, so every section is
        /// a separate object; the constructor collects them in a local of the same name.
        /// </summary>
        private StringBuilder tmpDatensatz;
        private BuchungModul.Zahlung aktZahlung;
        private BuchungModul.Zahlungsposition aktPosition;
        private ZahlungsArt zahlungsArt;
        private int i;

        public DatensatzC(Zahlung aktZahlung, Zahlungsposition aktPosition)
        {
            
            // A zero account number or bank code, or an empty recipient name, stops construction
            // before anything is written.
            if (aktPosition.KontoNr == 0 || aktPosition.BLZ == 0 || aktPosition.Firmenname == "")
            {
                throw new ApplicationException(Sprachtools.Translate("Die Geschäftspartnerdaten sind nicht exakt"));
            }
            this.aktZahlung = aktZahlung;
            this.aktPosition = aktPosition;
            this.zahlungsArt = aktZahlung.ZahlungsArt;

            StringBuilder tmpDatensatz = new StringBuilder();

            tmpDatensatz.Append(this.ConstSatzabschnitt_1());
            tmpDatensatz.Append(this.ConstSatzabschnitt_2());
            tmpDatensatz.Append(this.VariableSatzabschnitt_2_3());

            this.C_Datensatz = new StringBuilder();

            // Each branch subtracts a fixed amount from the built length plus the four prefix
            // characters; i is set by VariableSatzabschnitt_2_3 above. If every helper writes
            // exactly its width argument, the sections are 124, 57 and 199 characters long, so the
            // i >= 3 branch writes 380 + 4 - 23 = 361.
            if (this.i > 0 && this.i < 3)
            {
                DatensatzHelper.NummernFormatieren(this.C_Datensatz, (tmpDatensatz.Length + 4 - 11).ToString(), 4, false);
            }
            else if (this.i >= 3)
            {
                DatensatzHelper.NummernFormatieren(this.C_Datensatz, (tmpDatensatz.Length + 4 - 23).ToString(), 4, false);
            }
            else
                DatensatzHelper.NummernFormatieren(this.C_Datensatz, (tmpDatensatz.Length + 4).ToString(), 4, false);
            this.C_Datensatz.Append(tmpDatensatz);

        }

        private StringBuilder ConstSatzabschnitt_1()
        {
            tmpDatensatz = new StringBuilder();
            tmpDatensatz.Append(SATZ_ART);
            // The sender bank code comes first, then the recipient bank code and account number;
            // the sender bank code appears again further on, next to the sender account.
            DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.BLZ.ToString(), 8, true);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, aktPosition.BLZ.ToString(), 8, true);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, aktPosition.KontoNr.ToString(), 10, false);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, "0", 13, true);

            // Only Überweisung writes "51000"; every other ZahlungsArt value writes "05000".
            if (zahlungsArt == ZahlungsArt.Überweisung)
            { 
                tmpDatensatz.Append(ZAHLUNGSART_ÜBERWEISUNG);
            }
            else
            {
                tmpDatensatz.Append(ZAHLUNGSART_LASTSCHRIFT);
            }

            DatensatzHelper.LeerString(tmpDatensatz, 1);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, "0", 11, false);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.BLZ.ToString(), 8, true);
            DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.KontoNr.ToString(), 10, false);
            DatensatzHelper.BetragToString(tmpDatensatz, 11, false, aktPosition.Betrag);
            
            DatensatzHelper.LeerString(tmpDatensatz, 3);
            DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Firmenname, 27);
            DatensatzHelper.LeerString(tmpDatensatz, 8);
            return tmpDatensatz;
        }

        private StringBuilder ConstSatzabschnitt_2()
        {
            tmpDatensatz = new StringBuilder();
            DatensatzHelper.StringFormatieren(tmpDatensatz, aktZahlung.Firmenname, 27);
            DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck1, 27);
            tmpDatensatz.Append("1");
            DatensatzHelper.LeerString(tmpDatensatz, 2);
            return tmpDatensatz;
        }

        private StringBuilder VariableSatzabschnitt_2_3()
        {
            i = 6;  // maximale Anzahl der Möglichen Erweiterungskennzeichen
            tmpDatensatz = new StringBuilder("06"); //Datensatzlänge muss am Ende hinzugefügt werden
            tmpDatensatz.Append("01");
            // Each optional text is written only if it is non-null and not blank after TrimEnd;
            // otherwise 27 spaces keep every later slot at the same position. Firmenname2 is
            // passed untrimmed, while the purpose lines are trimmed first.
            if (aktPosition.Firmenname2 != null && aktPosition.Firmenname2.TrimEnd().Length > 0)
            {
                DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Firmenname2, 27);
            }
            else
            {
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck2 != null && aktPosition.VZweck2.TrimEnd().Length > 0)
            {
                DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck2.TrimEnd(), 27);
            }
            else
            {
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            DatensatzHelper.LeerString(tmpDatensatz, 11);
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck3 != null && aktPosition.VZweck3.TrimEnd().Length > 0)
            {
                DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck3.TrimEnd(), 27);
            }
            else
            {
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck4 != null && aktPosition.VZweck4.TrimEnd().Length > 0)
            {
                DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck4.TrimEnd(), 27);
            }
            else
            {
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            // This fifth slot is always filled with blanks, whatever the position holds.
            tmpDatensatz.Append("02");
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            // This slot takes the sender's second name line from the Zahlung, not from the
            // position.
            tmpDatensatz.Append("03");

            if (aktZahlung.Firmenname2 != null && aktZahlung.Firmenname2.TrimEnd().Length > 0)
            {

                DatensatzHelper.StringFormatieren(tmpDatensatz,aktZahlung.Firmenname2.TrimEnd(), 27);
            }
            else
            {
                DatensatzHelper.LeerString(tmpDatensatz, 27);
            }

            DatensatzHelper.LeerString(tmpDatensatz, 12);
            return tmpDatensatz;
        }

        /// <summary>
        /// Returns the builder itself rather than a copy, so a caller that appends to it changes
        /// the stored record.
        /// </summary>
        public StringBuilder Satz
        {
            get
            {
                return this.C_Datensatz;
            }
        }
    }
}
