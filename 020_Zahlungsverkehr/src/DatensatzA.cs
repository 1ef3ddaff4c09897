/*
 * Builds one fixed-width header record as text, entirely inside the constructor, from the client
 * data of a payment run. It validates the input first, then appends fields in a fixed order, each
 * helper call given its width. The finished record is read through Satz.
 */
using System;
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary.Globalization;


namespace Zahlungsverkehr
{
    public class DatensatzA
    {
        private StringBuilder A_Datensatz;
        private const string SATZ_ART = "A";
        private const string ZAHLUNGSART_ÜBERWEISUNG = "GK";
        private const string ZAHLUNGSART_LASTSCHRIFT = "LK";
        private BuchungModul.Zahlung aktZahlung;

        public DatensatzA(BuchungModul.Zahlung aktZahlung)
        {
            this.aktZahlung = aktZahlung;
            A_Datensatz	= new StringBuilder();

            // These checks run before anything is appended, so an invalid payment throws and never
            // yields a partial record.
            if(((aktZahlung.KontoNr == 0) || (aktZahlung.BLZ == 0)) || (aktZahlung.Firmenname == ""))
                throw new System.ApplicationException(Sprachtools.Translate("Die Mandantendaten sind nicht exakt"));

            // Only transfer and direct debit pass this check, so the else branch further down
            // always means direct debit.
            if((aktZahlung.ZahlungsArt != FiBuModul.Base.ZahlungsArt.Überweisung) && (aktZahlung.ZahlungsArt != FiBuModul.Base.ZahlungsArt.Lastschrift))
            	throw new System.ApplicationException(Sprachtools.Translate("Diese Zahlungsart wird nicht unterstützt"));
			
            A_Datensatz.Append("0128");
            A_Datensatz.Append(SATZ_ART);

            if(aktZahlung.ZahlungsArt == FiBuModul.Base.ZahlungsArt.Überweisung)
                A_Datensatz.Append(ZAHLUNGSART_ÜBERWEISUNG);
            else
                A_Datensatz.Append(ZAHLUNGSART_LASTSCHRIFT);

            DatensatzHelper.NummernFormatieren(A_Datensatz, aktZahlung.BLZ.ToString(), 8, true);
            DatensatzHelper.LeerNullString(A_Datensatz, 8);

            DatensatzHelper.StringFormatieren(A_Datensatz, aktZahlung.Firmenname, 27);

            // The creation date is written as day, month and two-digit year, which is six
            // characters.
            A_Datensatz.Append(aktZahlung.DatumErstellt.Date.ToString("ddMMyy"));
            DatensatzHelper.LeerString(A_Datensatz, 4);

            DatensatzHelper.NummernFormatieren(A_Datensatz, aktZahlung.KontoNr.ToString(), 10, false);
            DatensatzHelper.LeerNullString(A_Datensatz, 10);

            DatensatzHelper.LeerString(A_Datensatz, 15);

            // The due date is written only when it differs from the creation date. Equal dates
            // leave eight blanks; otherwise it is day, month and four-digit year, which is eight
            // characters.
            if(aktZahlung.DatumFällig.Date == aktZahlung.DatumErstellt.Date)
                DatensatzHelper.LeerString(A_Datensatz, 8);
            else
                A_Datensatz.Append(aktZahlung.DatumFällig.Date.ToString("ddMMyyyy"));
            
            DatensatzHelper.LeerString(A_Datensatz, 24);
            A_Datensatz.Append("1");
        }
        /// <summary>
        /// Satz returns the builder itself, not a copy, so appending to it changes the record.
        /// </summary>
        public StringBuilder Satz { get { return A_Datensatz; }}
    }
}
