/*
 * Builds the closing record of a DTAUS file from the payment run's AnzahlDatensätze,
 * GesamtKontoNr, GesamtBLZ and GesamtBetrag values. It neither computes nor checks these values,
 * so they must be filled in before construction, and Satz exposes the finished text.
 */
#region using

using System.Text;

#endregion

namespace Zahlungsverkehr.DTAUS
{
    public class DatensatzE
    {
        private const string SATZ_ART = "E";

        private StringBuilder E_Datensatz;

        public DatensatzE(ReWeModul.Buchung.Data.Zahlung aktZahlung)
        {
            E_Datensatz = new StringBuilder();

            // As in the header, 4+1+5+7+13+17+17+13+51 = 128 matches the length written here,
            // provided each helper appends exactly the width it is given.
            E_Datensatz.Append("0128");
            E_Datensatz.Append("E");
            Bearbeiten.DatensatzHelper.LeerString(E_Datensatz, 5);
            Bearbeiten.DatensatzHelper.NummernFormatieren(E_Datensatz,
                                                          aktZahlung.
                                                              AnzahlDatensätze.
                                                              ToString(), 7,
                                                          false);
            Bearbeiten.DatensatzHelper.LeerNullString(E_Datensatz, 13);
            Bearbeiten.DatensatzHelper.NummernFormatieren(E_Datensatz,
                                                          aktZahlung.
                                                              GesamtKontoNr.
                                                              ToString(), 17,
                                                          false);
            Bearbeiten.DatensatzHelper.NummernFormatieren(E_Datensatz,
                                                          aktZahlung.
                                                              GesamtBLZ.
                                                              ToString(), 17,
                                                          false);
            // The total amount gets 13 places, two more than the 11 that each position's amount
            // gets in the transaction record.
            Bearbeiten.DatensatzHelper.BetragToString(E_Datensatz, 13, false, aktZahlung.GesamtBetrag);
            Bearbeiten.DatensatzHelper.LeerString(E_Datensatz, 51);
        }

        public StringBuilder Satz
        {
            get { return E_Datensatz; }
        }
    }
}
