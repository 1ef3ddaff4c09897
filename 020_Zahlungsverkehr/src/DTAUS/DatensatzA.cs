/*
 * Builds the fixed-width header record of a DTAUS payment file from one payment run. The
 * constructor first checks the client's bank data and the payment kind, then appends every field
 * in order into one StringBuilder, which Satz exposes. Nothing is added after construction, so the
 * record is complete as soon as the object exists.
 */
#region using

using System;
using System.Text;
using FiBuModul.Base;

#endregion

namespace Zahlungsverkehr.DTAUS
{
    public class DatensatzA
    {
        private const string SATZ_ART = "A";
        private const string ZAHLUNGSART_ÜBERWEISUNG = "GK";
        private const string ZAHLUNGSART_LASTSCHRIFT = "LK";

        private StringBuilder A_Datensatz;
        private ReWeModul.Buchung.Data.Zahlung aktZahlung;

        public DatensatzA(ReWeModul.Buchung.Data.Zahlung aktZahlung)
        {
            this.aktZahlung = aktZahlung;
            A_Datensatz = new StringBuilder();
            // Rejects a zero account number, a zero bank code or an empty company name before any
            // field is written, so a caller never receives a half-built header.
            if (aktZahlung.KontoNr == 0 || aktZahlung.BLZ == 0 ||
                aktZahlung.Firmenname == "")
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Mandantendaten sind nicht exakt"));
            }
            // Only transfers and direct debits get past this check, which is what lets the if/else
            // below treat every non-transfer as a direct debit.
            if (aktZahlung.ZahlungsArt != ZahlungsArt.Überweisung && aktZahlung.ZahlungsArt != ZahlungsArt.Lastschrift)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Zahlungsart wird nicht unterstützt"));
            }

            // The literal fields and the widths handed to the helpers add up to 128
            // (4+1+2+8+8+27+6+4+10+10+15+8+24+1), the number written here, provided each helper
            // appends exactly the width it is given.
            A_Datensatz.Append("0128");
            A_Datensatz.Append("A");
            if (aktZahlung.ZahlungsArt == ZahlungsArt.Überweisung)
            {
                A_Datensatz.Append(ZAHLUNGSART_ÜBERWEISUNG);
            }
            else
            {
                A_Datensatz.Append(ZAHLUNGSART_LASTSCHRIFT);
            }
            Bearbeiten.DatensatzHelper.NummernFormatieren(A_Datensatz,
                                                          aktZahlung.BLZ.
                                                              ToString(), 8,
                                                          true);
            Bearbeiten.DatensatzHelper.LeerNullString(A_Datensatz, 8);
            Bearbeiten.DatensatzHelper.StringFormatieren(A_Datensatz,
                                                         aktZahlung.Firmenname,
                                                         27);
            A_Datensatz.Append(aktZahlung.DatumErstellt.Date.ToString("ddMMyy"));
            Bearbeiten.DatensatzHelper.LeerString(A_Datensatz, 4);
            Bearbeiten.DatensatzHelper.NummernFormatieren(A_Datensatz,
                                                          aktZahlung.KontoNr.
                                                              ToString(), 10,
                                                          false);
            Bearbeiten.DatensatzHelper.LeerNullString(A_Datensatz, 10);
            Bearbeiten.DatensatzHelper.LeerString(A_Datensatz, 15);
            // A due date on the creation day leaves the 8-character slot to LeerString. Any other
            // due date is written with a four-digit year, unlike the two-digit year used for the
            // creation date above.
            if (aktZahlung.DatumFällig.Date == aktZahlung.DatumErstellt.Date)
            {
                Bearbeiten.DatensatzHelper.LeerString(A_Datensatz, 8);
            }
            else
            {
                A_Datensatz.Append(aktZahlung.DatumFällig.Date.ToString("ddMMyyyy"));
            }
            Bearbeiten.DatensatzHelper.LeerString(A_Datensatz, 24);
            A_Datensatz.Append("1");
        }

        public StringBuilder Satz
        {
            get { return A_Datensatz; }
        }
    }
}
