/*
 * Builds the transaction record of a DTAUS file for one position of a payment run. The constructor
 * checks the partner's bank data, then joins three sections from private builders: the fixed bank,
 * account and amount fields, the names-and-first-purpose fields, and the tagged extension parts.
 * It then puts a four-digit length, computed from the joined text, in front of them. The builders
 * share the tmpDatensatz field and reset it on entry, and VariableSatzabschnitt_2_3 must run
 * before the length is chosen because it sets i.
 */
#region using

using System;
using System.Text;
using FiBuModul.Base;

#endregion

namespace Zahlungsverkehr.DTAUS
{
    public class DatensatzC
    {
        private const string SATZ_ART = "C";
        private const string ZAHLUNGSART_ÜBERWEISUNG = "51000";
        private const string ZAHLUNGSART_LASTSCHRIFT = "05000";

        private StringBuilder C_Datensatz;
        private StringBuilder tmpDatensatz;
        private ReWeModul.Buchung.Data.Zahlung aktZahlung;
        private ReWeModul.Buchung.Data.Zahlungsposition aktPosition;
        private ZahlungsArt zahlungsArt;
        /// <summary>
        /// Set to 6 by VariableSatzabschnitt_2_3 and read afterwards by the constructor to pick the
        /// length formula; before that method runs it holds the default 0.
        /// </summary>
        int i;

        public DatensatzC(ReWeModul.Buchung.Data.Zahlung aktZahlung,
            ReWeModul.Buchung.Data.Zahlungsposition aktPosition)
        {
            // Checks the position's partner data, not the payment run's: a zero account, a zero
            // bank code or an empty name throws before any section is built.
            if (aktPosition.KontoNr == 0 || aktPosition.BLZ == 0 ||
                aktPosition.Firmenname == "")
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Geschäftspartnerdaten sind nicht exakt"));
            }

            this.aktZahlung = aktZahlung;
            this.aktPosition = aktPosition;
            this.zahlungsArt = aktZahlung.ZahlungsArt;

            // Each builder returns a fresh StringBuilder whose content is copied in by Append, so
            // resetting tmpDatensatz in the next builder leaves what was already added untouched.
            StringBuilder tmpPosition = new StringBuilder();

            tmpPosition.Append(ConstSatzabschnitt_1());
            tmpPosition.Append(ConstSatzabschnitt_2());
            tmpPosition.Append(VariableSatzabschnitt_2_3());

            C_Datensatz = new StringBuilder();
            // Trace, if each helper appends exactly its given width: the sections come to 124 + 57
            // + 199 = 380 characters, 384 with the prefix. With i = 6 the second branch applies,
            // and the prefix becomes 380 + 4 − 23 = 361.
            if (i > 0 && i < 3)
            {
                Bearbeiten.DatensatzHelper.NummernFormatieren(C_Datensatz, (tmpPosition.Length + 4 - 11).ToString(), 4, false);
            }
            else if (i >= 3)
            {
                Bearbeiten.DatensatzHelper.NummernFormatieren(C_Datensatz, (tmpPosition.Length + 4 - 23).ToString(), 4, false);
            }
            else
            {
                Bearbeiten.DatensatzHelper.NummernFormatieren(C_Datensatz, (tmpPosition.Length + 4).ToString(), 4, false);
            }

            C_Datensatz.Append(tmpPosition);
        }

        /// <summary>
        /// Writes 124 characters, which fill the first 128-character block once the 4-digit prefix
        /// is in front. The payer's bank code is written twice, and the amount gets 11 places
        /// through BetragToString.
        /// </summary>
        private StringBuilder ConstSatzabschnitt_1()
        {
            tmpDatensatz = new StringBuilder();

            tmpDatensatz.Append("C"); //Satzart		
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz,
                                                          aktZahlung.BLZ.
                                                              ToString(), 8,
                                                          true); //Bankleitzahl Zahler 
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz,
                                                          aktPosition.BLZ.
                                                              ToString(), 8,
                                                          true); //Bankleitzahl Zahlungsempfänger
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz,
                                                          aktPosition.KontoNr.
                                                              ToString(), 10,
                                                          false); //Kontonr. Zahlungsempfänger
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz, "0", 13,
                                                          true); //interner Verrechnungsschlüssel

            // Any kind other than a transfer gets the direct-debit key, because this class does
            // not reject other payment kinds itself.
            if (zahlungsArt == ZahlungsArt.Überweisung)
            {
                tmpDatensatz.Append(ZAHLUNGSART_ÜBERWEISUNG);
            }
            else
            {
                tmpDatensatz.Append(ZAHLUNGSART_LASTSCHRIFT);
            }

            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 1);
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz, "0", 11, false);
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz,
                                                          aktZahlung.BLZ.
                                                              ToString(), 8,
                                                          true); //Bankleitzahl Zahler 
            Bearbeiten.DatensatzHelper.NummernFormatieren(tmpDatensatz,
                                                          aktZahlung.KontoNr.
                                                              ToString(), 10,
                                                          false); //Kontonr. Zahler
            Bearbeiten.DatensatzHelper.BetragToString(tmpDatensatz, 11, false, aktPosition.Betrag);
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 3);
            Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz,
                                                         aktPosition.Firmenname
                                                         , 27);
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 8);

            return tmpDatensatz;
        }

        /// <summary>
        /// Writes 57 characters: the payment run's company name and the position's first purpose
        /// line, 27 each, then a literal 1 and two LeerString characters.
        /// </summary>
        private StringBuilder ConstSatzabschnitt_2()
        {
            tmpDatensatz = new StringBuilder();

            Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz,
                                                         aktZahlung.Firmenname,
                                                         27);
            Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz,
                                                         aktPosition.VZweck1,
                                                         27);
            tmpDatensatz.Append("1");
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 2);

            return tmpDatensatz;
        }

        /// <summary>
        /// Writes 2 + 6 × 29 + 11 + 12 = 199 characters. The literal 06 matches the six tagged
        /// parts that follow (01, four times 02, then 03), each a 2-character tag plus 27
        /// characters, and i is set to the same 6.
        /// </summary>
        private StringBuilder VariableSatzabschnitt_2_3()
        {
            i = 0x06;
            tmpDatensatz = new StringBuilder("06");
            tmpDatensatz.Append("01");
            // An optional text is used only when it is non-null and not blank after TrimEnd.
            // Otherwise LeerString fills its 27-character slot, so the block has the same length
            // whichever texts are present.
            if (aktPosition.Firmenname2 != null &&
                aktPosition.Firmenname2.TrimEnd() != "")
            {
                Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Firmenname2, 27);
            }
            else
            {
                Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck2 != null &&
                aktPosition.VZweck2.TrimEnd() != "")
            {
                Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck2.TrimEnd(), 27);
            }
            else
            {
                Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            // These 11 characters close the second 128-character block: 57 from
            // ConstSatzabschnitt_2, 2 for the count and 2 × 29 for the first two parts, plus 11,
            // give 128.
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 11);
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck3 != null &&
                aktPosition.VZweck3.TrimEnd() != "")
            {
                Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck3.TrimEnd(), 27);
            }
            else
            {
                Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            tmpDatensatz.Append("02");
            if (aktPosition.VZweck4 != null &&
                aktPosition.VZweck4.TrimEnd() != "")
            {
                Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VZweck4.TrimEnd(), 27);
            }
            else
            {
                Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            // This fifth part is always filled by LeerString; no position field is written into
            // it.
            tmpDatensatz.Append("02");
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            tmpDatensatz.Append("03");
            if (aktZahlung.Firmenname2 != null &&
                aktZahlung.Firmenname2.TrimEnd() != "")
            {
                Bearbeiten.DatensatzHelper.StringFormatieren(tmpDatensatz, aktZahlung.Firmenname2.TrimEnd(), 27);
            }
            else
            {
                Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 27);
            }
            // The last four parts (4 × 29 = 116) and these 12 characters fill the third
            // 128-character block.
            Bearbeiten.DatensatzHelper.LeerString(tmpDatensatz, 12);

            return tmpDatensatz;
        }

        public StringBuilder Satz
        {
            get { return C_Datensatz; }
        }
    }
}
