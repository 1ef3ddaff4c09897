/*
 * Builds a SEPA payment file as a single XML string, choosing between a credit-transfer message
 * (pain.001.001.03) and a direct-debit message (pain.008.001.02) from the payment type given to
 * the constructor. The constructor stores the payment, its positions and the user, cleans the
 * company name, and then builds the whole document at once. The result is left in the public xml
 * field. The build writes a group header, then one payment-information block with one transaction
 * per position. All free text goes through a character-cleaning step that can open dialogs for the
 * user to edit disallowed characters. Any cancelled dialog or invalid IBAN sets the static allesok
 * flag to false and throws ApplicationException, which aborts the build.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using ReWeModul.Buchung.Data;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using static Zahlungsverkehr.Bearbeiten.ZahlungsverkehrFormular;

namespace Zahlungsverkehr.SEPA
{
    public class SepaXML
    {
        private User user;
        private DB_Connection dbConn;
        private Zahlung aktzahlung;
        private SEPAZahlungsart Sepazahlung;
        private Lastschriftart Lastschriftart;
        /// <summary>
        /// The constructor replaces this list with the caller's list, so the two share one
        /// instance. Its Count is written as NbOfTxs, and the positions are written in list order.
        /// </summary>
        private List<Zahlungsposition> zahlungspositionen = new List<Zahlungsposition>();
        /// <summary>
        /// Base indentation depth for the output. ErstelleXML resets it to 0, and nothing else in
        /// the class changes it, so every EscapesequenzErstellen(at + n) call yields n tabs.
        /// </summary>
        private int at = 0; //Escapesequenzhäufigkeit
        private string name;
        /// <summary>
        /// Characters accepted in cleaned text: letters, digits, apostrophe, colon, question mark,
        /// comma, parentheses, plus, space, hyphen, period and slash. Because of the star, an empty
        /// string also matches.
        /// </summary>
        private Regex pattern = new Regex("^[a-zA-Z0-9':?,(+ \\-.)/]*$");
        /// <summary>
        /// Holds the complete document once the constructor returns. If the build aborts with an
        /// exception, no instance reaches the caller.
        /// </summary>
        public string xml;
        private string MethodeÜberweisung = "TRF";
        private string MethodeLastschrift = "DD";
        /// <summary>
        /// Stays empty if the Lastschriftart value matches no case in the constructor. Only the
        /// direct-debit path writes it, as SeqTp.
        /// </summary>
        private string Sequenztyp = "";
        /// <summary>
        /// Set to false just before each abort. Nothing in this class sets it back to true, and
        /// because it is static, every instance shares it.
        /// </summary>
        public static bool allesok = true;

        /// <summary>
        /// The order matters here: all fields and the cleaned name must be set before ErstelleXML
        /// runs, because the header and both payment blocks read them.
        /// </summary>
        public SepaXML(Zahlung Zahlung, List<Zahlungsposition> Zahlungspositionen, User User, SEPAZahlungsart Zahlungsart, Lastschriftart Lastschriftart)
        {
            user = User;
            dbConn = User.Datenbankverbindung;
            this.Sepazahlung = Zahlungsart;
            this.Lastschriftart = Lastschriftart;

            // Initialisierung der Sequenztypen

            switch (Lastschriftart)
            {
                // Maps the debit kind to the SEPA sequence type code: first, recurring, one-off or
                // final collection.
                case Lastschriftart.ErstLastschrift:
                    Sequenztyp = "FRST";
                    break;
                case Lastschriftart.FolgeLastschrift:
                    Sequenztyp = "RCUR";
                    break;
                case Lastschriftart.EinmalLastschrift:
                    Sequenztyp = "OOFF";
                    break;
                case Lastschriftart.LetzteLastschrift:
                    Sequenztyp = "FNAL";
                    break;
            }

            aktzahlung = Zahlung;
            zahlungspositionen = Zahlungspositionen;

            // The company name can hold any characters, so it goes through the same cleaning as
            // the other text and may show dialogs. The 70-character limit is checked after
            // cleaning, so any &apos; entities count toward the length.
            name = ZeichenXMLSEPAFormartieren(user.Mandant.Firma);
            if (name.Length > 70)
            {
                name = Kürzen(name, 70);
            }
            // The XML is produced inside the constructor, so every dialog and every abort happens
            // while the object is being created.
            ErstelleXML();
        }

        // Methode erstellt Xml für CCT oder CDD_CDB

        private void ErstelleXML()
        {
            // Resetting the base depth keeps the indentation starting at column zero.
            at = 0;
            // A credit transfer uses the pain.001 schema. Every other SEPAZahlungsart value,
            // meaning both debit kinds, uses pain.008.
            string Dokumenttyp = (Sepazahlung == SEPAZahlungsart.Überweisung ? "pain.001.001.03" : "pain.008.001.02");
            string Dokumenttyp2 = (Sepazahlung == SEPAZahlungsart.Überweisung ? "CstmrCdtTrfInitn" : "CstmrDrctDbtInitn");
            // Writes the declaration, the Document root with its namespace and schema location,
            // and the opening initiation element. Each piece begins on a new line with a growing
            // tab depth.
            xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                + EscapesequenzErstellen(at) + "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:" + Dokumenttyp + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:iso:std:iso:20022:tech:xsd:" + Dokumenttyp + " " + Dokumenttyp + ".xsd\">"
                + EscapesequenzErstellen(at + 1) + "<" + Dokumenttyp2 + ">"
                + EscapesequenzErstellen(at + 2);
            // The group header must come before the payment-information block, in line with the
            // schema order.
            xml += GroupHeaderErstellen();
            // Only the credit-transfer case gets the CCT block. Any other value is built as a
            // direct debit.
            if (Sepazahlung == SEPAZahlungsart.Überweisung)
            {
                xml += PaymentInstructionInformationCCT();
            }
            else
            {
                xml += PaymentInstructionInformationCDD_CDB();
            }
            // Closes the two elements opened above, in reverse order.
            xml += "</" + Dokumenttyp2 + ">"
                + EscapesequenzErstellen(at) + "</Document>";
        }

        /// <summary>
        /// Returns a line break followed by the given number of tabs. For example, 2 gives
        /// "\r\n\t\t", and 0 gives only "\r\n".
        /// </summary>
        private string EscapesequenzErstellen(int Häufigkeit)
        {
            string pi = "\r\n";
            for (int i = 0; i < Häufigkeit; i++)
            {
                pi += "\t";
            }
            return pi;
        }

        /// <summary>
        /// Cuts the text to the given length without leaving a partial entity at the end.
        /// </summary>
        private string Kürzen(string Zeichenkette, int Länge)
        {
            // Text that is already short enough is returned unchanged.
            if (Zeichenkette.Length <= Länge)
            {
                return Zeichenkette;
            }
            // Cuts the text hard to the limit first, and then checks whether the cut split an
            // entity.
            Zeichenkette = Zeichenkette.Substring(0, Länge);
            // After cleaning, every '&' in the text begins an &apos; or &quot; entity, because
            // literal ampersands were already turned into '+'.
            int pos = Zeichenkette.LastIndexOf('&');
            // An '&' with no ';' after it means an entity was cut in half, so everything from that
            // '&' onward is dropped. For example, "AB&apos;" cut to 5 gives "AB&ap", and the
            // result is "AB". The result can therefore be shorter than the limit.
            if (pos >= 0 && Zeichenkette.IndexOf(';', pos) < 0)
            {
                Zeichenkette = Zeichenkette.Substring(0, pos);
            }
            return Zeichenkette;
        }

        // Methode erstellt XML Header für pain.001.001.03 und pain.008.001.02

        private string GroupHeaderErstellen()
        {
            // Takes the timestamp from the database connection rather than from the local clock.
            DateTime datum = dbConn.GetDateTime();
            // Formats the timestamp with the invariant culture and a literal trailing 'Z'. No
            // time-zone conversion is applied to the value.
            string Datumzeit = datum.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            // CtrlSum comes from the payment's GesamtBetrag, not from adding up the positions. Its
            // text uses the current culture, and any comma becomes a dot, so a German-culture
            // "1234,56" is written as "1234.56".
            string xmlHeader = "<GrpHdr>" + EscapesequenzErstellen(at + 3)
                   + "<MsgId>Message-ID-" + aktzahlung.MessageID + "</MsgId>" + "<CreDtTm>" + Datumzeit + "</CreDtTm>" + EscapesequenzErstellen(at + 3)
                   + "<NbOfTxs>" + zahlungspositionen.Count.ToString() + "</NbOfTxs>" + EscapesequenzErstellen(at + 3)
                   + "<CtrlSum>" + FMath.Round(aktzahlung.GesamtBetrag).ToString().Replace(",", ".") + "</CtrlSum>" + EscapesequenzErstellen(at + 3)
                   + "<InitgPty>" + EscapesequenzErstellen(at + 4)
                               + "<Nm>" + name + "</Nm>" + EscapesequenzErstellen(at + 3)
                   + "</InitgPty>" + EscapesequenzErstellen(at + 2)
                           + "</GrpHdr>" + EscapesequenzErstellen(at + 2);
            return xmlHeader;
        }

        // Methode prüft die IBAN auf Null und auf falsches Format

        private void ibanprüfen(string Iban)
        {
            // A missing IBAN is reported to the user, and the build is aborted before any format
            // check.
            if (string.IsNullOrEmpty(Iban))
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Eine IBAN ist leer. Der Vorgang wird abgebrochen."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                allesok = false;
                throw new ApplicationException();
            }

            // Requires two uppercase letters, two digits and then 1 to 30 letters or digits, and
            // the whole string must match. Lowercase country letters or embedded spaces fail;
            // callers strip spaces beforehand.
            Regex pattern = new Regex("^([A-Z]{2,2}[0-9]{2,2}[a-zA-Z0-9]{1,30})+$");
            if (pattern.IsMatch(Iban) == false)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die IBAN {0} besitzt das falsche Format. Der Vorgang wird abgebrochen.", new object[] { Iban }), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                allesok = false;
                throw new ApplicationException();
            }
        }

        // Methode erstellt Message pain.001.001.03

        private string PaymentInstructionInformationCCT()
        {
            // The requested execution date uses only the date part of DatumFällig, written as
            // yyyy-MM-dd.
            string Fälligkeitsdatum = XmlConvert.ToString(aktzahlung.DatumFällig.Date, "yyyy-MM-dd");
            // In a credit transfer the debtor is the own company, so the cleaned company name and
            // the payment's own account are written here.
            string xmlMessage = "<PmtInf>" + EscapesequenzErstellen(at + 3)
                   + "<PmtInfId>Payment-Information-ID-" + aktzahlung.MessageID + "</PmtInfId>" + EscapesequenzErstellen(at + 3)
                   + "<PmtMtd>" + MethodeÜberweisung + "</PmtMtd>" + EscapesequenzErstellen(at + 3)
                   + "<BtchBookg>false</BtchBookg>" + EscapesequenzErstellen(at + 3)
                   + "<NbOfTxs>" + zahlungspositionen.Count.ToString() + "</NbOfTxs>" + EscapesequenzErstellen(at + 3)
                   + "<CtrlSum>" + FMath.Round(aktzahlung.GesamtBetrag).ToString().Replace(",", ".") + "</CtrlSum>" + EscapesequenzErstellen(at + 3)
                   + "<PmtTpInf>" + EscapesequenzErstellen(at+4)
                           + "<SvcLvl>" + EscapesequenzErstellen(at + 5)
                                   + "<Cd>SEPA</Cd>" + EscapesequenzErstellen(at + 4)
                           + "</SvcLvl>" + EscapesequenzErstellen(at + 3)
                   + "</PmtTpInf>" + EscapesequenzErstellen(at + 3)
                   + "<ReqdExctnDt>" + Fälligkeitsdatum + "</ReqdExctnDt>" + EscapesequenzErstellen(at + 3)
                   + "<Dbtr>" + EscapesequenzErstellen(at + 4)
                           + "<Nm>" + name + "</Nm>" + EscapesequenzErstellen(at + 3)
                   + "</Dbtr>" + EscapesequenzErstellen(at + 3)
                   + "<DbtrAcct>" + EscapesequenzErstellen(at + 4)
                           + "<Id>" + EscapesequenzErstellen(at + 5);

            // Spaces are removed before validation, so a grouped IBAN such as "XX00 AAAA 1111" is
            // checked and written as one block.
            string iban = aktzahlung.IBAN.Replace(" ", "");
            ibanprüfen(iban);

            xmlMessage += "<IBAN>" + iban + "</IBAN>"
                           + EscapesequenzErstellen(at + 4) + "</Id>" + EscapesequenzErstellen(at + 3)
                   + "</DbtrAcct>" + EscapesequenzErstellen(at + 3)
                   + "<DbtrAgt>" + EscapesequenzErstellen(at + 4)
                           + "<FinInstnId>" + EscapesequenzErstellen(at + 5);

            // Without a BIC, the agent is written as Othr/Id NOTPROVIDED, so the FinInstnId
            // element is never empty.
            if (!string.IsNullOrEmpty(aktzahlung.SWIFT))
            {
                xmlMessage += "<BIC>" + aktzahlung.SWIFT + "</BIC>";
            }
            else
            {
                xmlMessage += "<Othr>" + EscapesequenzErstellen(at + 6)
                           + "<Id>NOTPROVIDED</Id>" + EscapesequenzErstellen(at + 5)
                        + "</Othr>";
            }
            xmlMessage += EscapesequenzErstellen(at + 4) + "</FinInstnId>" + EscapesequenzErstellen(at + 3)
                   + "</DbtrAgt>" + EscapesequenzErstellen(at + 3)
                   + "<ChrgBr>SLEV</ChrgBr>" + EscapesequenzErstellen(at + 3);
            // A 1-based position counter that makes each EndToEndId unique within the message.
            int count = 0;
            foreach (Zahlungsposition zaposition in zahlungspositionen)
            {
                count = count + 1;

                // The four purpose lines are joined with single spaces and then cleaned. If all
                // four are empty, only the three separator spaces remain.
                string Zeichenkette = ZeichenXMLSEPAFormartieren(zaposition.VZweck1 + " " + zaposition.VZweck2 + " " + zaposition.VZweck3 + " " + zaposition.VZweck4);
                string Empfängername = ZeichenXMLSEPAFormartieren(zaposition.Firmenname);

                // The creditor name is limited to 70 characters and the remittance text to 140,
                // both after cleaning and entity expansion.
                if (Empfängername.Length > 70)
                {
                    Empfängername = Kürzen(Empfängername, 70);
                }

                if (Zeichenkette.Length > 140)
                {
                    Zeichenkette = Kürzen(Zeichenkette, 140);
                }


                // A length of exactly 3 is treated as missing remittance text, which is the case
                // when only the three separator spaces remain. The user must then type a text, and
                // cancelling aborts the whole build.
                if(Zeichenkette.Length==3)
                {
                    Zeichenkette = "";
                    // The dialog shows the recipient and the amount so the user can tell which
                    // position is being asked about.
                    using (ZeichenkettenPrüfDlg dlg = new ZeichenkettenPrüfDlg(Empfängername + Sprachtools.Translate(" mit dem Betrag ") + zaposition.Betrag.ToString()))
                    {
                        if (DialogResult.OK != dlg.ShowDialog(ZephirBaseForm4.MainWindow))
                        {
                            allesok = false;
                            throw new ApplicationException();

                        }
                        // The text typed in the dialog goes through the same character cleaning.
                        Zeichenkette = ZeichenXMLSEPAFormartieren(dlg.tbZeichenkette.Text);
                    }
                }

                // For example, MessageID 42 and the third position give EndToEndId "MsgID42ZpID3".
                // The amount goes through the same rounding and comma-to-dot formatting as
                // CtrlSum.
                xmlMessage += "<CdtTrfTxInf>" + EscapesequenzErstellen(at + 4)
                           + "<PmtId>" + EscapesequenzErstellen(at + 5)
                               + "<EndToEndId>MsgID" + aktzahlung.MessageID + "ZpID" + count.ToString() + "</EndToEndId>" + EscapesequenzErstellen(at + 4)
                           + "</PmtId>" + EscapesequenzErstellen(at + 4)
                           + "<Amt>" + EscapesequenzErstellen(at + 5)
                               + "<InstdAmt Ccy=\"EUR\">" + FMath.Round(zaposition.Betrag).ToString().Replace(",", ".") + "</InstdAmt>" + EscapesequenzErstellen(at + 4)
                           + "</Amt>" + EscapesequenzErstellen(at + 4);
                // The creditor agent is optional here, so a position without a BIC simply leaves
                // out the CdtrAgt element. No NOTPROVIDED placeholder is written.
                if (!string.IsNullOrEmpty(zaposition.SWIFT))
                {
                    xmlMessage += "<CdtrAgt>" + EscapesequenzErstellen(at + 5)
                               + "<FinInstnId>" + EscapesequenzErstellen(at + 6)
                                   + "<BIC>" + zaposition.SWIFT + "</BIC>" + EscapesequenzErstellen(at + 5)
                               + "</FinInstnId>" + EscapesequenzErstellen(at + 4)
                           + "</CdtrAgt>" + EscapesequenzErstellen(at + 4);
                }

                // The creditor name has already been cleaned and shortened above.
                xmlMessage += "<Cdtr>" + EscapesequenzErstellen(at + 5)
                               + "<Nm>" + Empfängername + "</Nm>" + EscapesequenzErstellen(at + 4)
                           + "</Cdtr>" + EscapesequenzErstellen(at + 4)
                           + "<CdtrAcct>" + EscapesequenzErstellen(at + 5)
                               + "<Id>" + EscapesequenzErstellen(at + 6);

                            // Each position's IBAN is stripped and validated only when its
                            // transaction is reached, so an invalid IBAN aborts the build after
                            // the earlier positions were processed.
                            iban = zaposition.IBAN.Replace(" ", "");
                            ibanprüfen(iban);
                xmlMessage += "<IBAN>" + iban + "</IBAN>"
                                   + EscapesequenzErstellen(at + 5) + "</Id>" + EscapesequenzErstellen(at + 4)
                           + "</CdtrAcct>" + EscapesequenzErstellen(at + 4)                                                     
                           + "<RmtInf>" + EscapesequenzErstellen(at + 5)                     
                               + "<Ustrd>" + Zeichenkette + "</Ustrd>" + EscapesequenzErstellen(at + 4)
                           + "</RmtInf>" + EscapesequenzErstellen(at + 3)
                   + "</CdtTrfTxInf>" + EscapesequenzErstellen(at + 3);                 
            }

            xmlMessage += "</PmtInf>" + EscapesequenzErstellen(at + 2);
            return xmlMessage;
        }

        // Methode erstellt Message pain.008.001.02

        private string PaymentInstructionInformationCDD_CDB()
        {
            // The direct-debit block mirrors the credit-transfer block. The own company is the
            // creditor, and each position is a debtor.
            string Fälligkeitsdatum = XmlConvert.ToString(aktzahlung.DatumFällig.Date, "yyyy-MM-dd");
            // CORE is written only for Basislastschrift; every other debit kind is written as B2B.
            // SeqTp carries the sequence code chosen in the constructor.
            string xmlMessage = "<PmtInf>" + EscapesequenzErstellen(at + 3)
                   + "<PmtInfId>Payment-Information-ID-" + aktzahlung.MessageID + "</PmtInfId>" + EscapesequenzErstellen(at + 3)
                   + "<PmtMtd>" + MethodeLastschrift + "</PmtMtd>" + EscapesequenzErstellen(at + 3)
                   + "<BtchBookg>false</BtchBookg>" + EscapesequenzErstellen(at + 3)
                   + "<NbOfTxs>" + zahlungspositionen.Count.ToString() + "</NbOfTxs>" + EscapesequenzErstellen(at + 3)
                   + "<CtrlSum>" + FMath.Round(aktzahlung.GesamtBetrag).ToString().Replace(",", ".") + "</CtrlSum>" + EscapesequenzErstellen(at + 3)
                    + "<PmtTpInf>" + EscapesequenzErstellen(at + 4)
                           + "<SvcLvl>" + EscapesequenzErstellen(at + 5)
                                   + "<Cd>SEPA</Cd>" + EscapesequenzErstellen(at + 4)
                           + "</SvcLvl>" + EscapesequenzErstellen(at + 4)
                           + "<LclInstrm>" + EscapesequenzErstellen(at + 5)
                                      + "<Cd>" + (Sepazahlung == SEPAZahlungsart.Basislastschrift ? "CORE" : "B2B") + "</Cd>" + EscapesequenzErstellen(at + 4)
                            + "</LclInstrm>" + EscapesequenzErstellen(at + 4)
                              + "<SeqTp>" + Sequenztyp + "</SeqTp>" + EscapesequenzErstellen(at + 3)
                   + "</PmtTpInf>" + EscapesequenzErstellen(at + 3)
                   + "<ReqdColltnDt>" + Fälligkeitsdatum + "</ReqdColltnDt>" + EscapesequenzErstellen(at + 3)
                   + "<Cdtr>" + EscapesequenzErstellen(at + 4)
                           + "<Nm>" + name + "</Nm>" + EscapesequenzErstellen(at + 3)
                   + "</Cdtr>" + EscapesequenzErstellen(at + 3)
                   + "<CdtrAcct>" + EscapesequenzErstellen(at + 4)
                           + "<Id>" + EscapesequenzErstellen(at + 5);

            // The own account is validated before the creditor agent is written.
            string iban = aktzahlung.IBAN.Replace(" ", "");
            ibanprüfen(iban);
            xmlMessage += "<IBAN>" + iban + "</IBAN>" 
                           + EscapesequenzErstellen(at + 4) + "</Id>" + EscapesequenzErstellen(at + 3)
                   + "</CdtrAcct>" + EscapesequenzErstellen(at + 3)
                   + "<CdtrAgt>" + EscapesequenzErstellen(at + 4)
                           + "<FinInstnId>" + EscapesequenzErstellen(at + 5);

            // Same BIC or NOTPROVIDED choice as in the credit-transfer block, here for the
            // creditor agent.
            if (!string.IsNullOrEmpty(aktzahlung.SWIFT))
            {
                xmlMessage += "<BIC>" + aktzahlung.SWIFT + "</BIC>";
            }
            else
            {
                xmlMessage += "<Othr>" + EscapesequenzErstellen(at + 6)
                           + "<Id>NOTPROVIDED</Id>" + EscapesequenzErstellen(at + 5)
                        + "</Othr>";
            }
            // The creditor scheme identifier is taken from the tenant's GläubigerID and written as
            // is, without character cleaning.
            xmlMessage += EscapesequenzErstellen(at + 4) + "</FinInstnId>" + EscapesequenzErstellen(at + 3)
                   + "</CdtrAgt>" + EscapesequenzErstellen(at + 3)
                   + "<ChrgBr>SLEV</ChrgBr>" + EscapesequenzErstellen(at + 3)
                   + "<CdtrSchmeId>" + EscapesequenzErstellen(at + 4)
                           + "<Id>" + EscapesequenzErstellen(at + 5)
                           + "<PrvtId>" + EscapesequenzErstellen(at + 6)
                           + "<Othr>" + EscapesequenzErstellen(at + 7)
                           + "<Id>" + user.Mandant.GläubigerID + "</Id>" + EscapesequenzErstellen(at + 7)
                           + "<SchmeNm>" + EscapesequenzErstellen(at + 8)
                           + "<Prtry>SEPA</Prtry>" + EscapesequenzErstellen(at + 7)
                           + "</SchmeNm>" + EscapesequenzErstellen(at + 6)
                           + "</Othr>" + EscapesequenzErstellen(at + 5)
                           + "</PrvtId>" + EscapesequenzErstellen(at + 4)
                           + "</Id>" + EscapesequenzErstellen(at + 3)
                   + "</CdtrSchmeId>" + EscapesequenzErstellen(at + 3);
           // A 1-based counter for the EndToEndId, as in the credit-transfer loop.
           int count = 0;
            foreach (Zahlungsposition zaposition in zahlungspositionen)
            {
                count = count + 1;
                // The debtor name is cleaned first and then limited to 70 characters.
                string Zahlungspflichtiger = ZeichenXMLSEPAFormartieren(zaposition.Firmenname);
                if (Zahlungspflichtiger.Length > 70)
                {
                    Zahlungspflichtiger = Kürzen(Zahlungspflichtiger, 70);
                }
                string Zeichenkette = ZeichenXMLSEPAFormartieren(zaposition.VZweck1 + " " + zaposition.VZweck2 + " " + zaposition.VZweck3 + " " + zaposition.VZweck4);
                if (Zeichenkette.Length > 140)
                {
                    Zeichenkette = Kürzen(Zeichenkette, 140);
                }

                // Same empty-remittance rule as in the credit-transfer loop: exactly three
                // characters triggers the mandatory dialog.
                if(Zeichenkette.Length == 3)
                {
                    Zeichenkette = "";
                    using (ZeichenkettenPrüfDlg dlg = new ZeichenkettenPrüfDlg(Zahlungspflichtiger + " mit dem Betrag " + zaposition.Betrag.ToString()))
                    {
                        if (DialogResult.OK != dlg.ShowDialog(ZephirBaseForm4.MainWindow))
                        {
                            allesok = false;
                            throw new ApplicationException();

                        }
                        // The text typed in the dialog is cleaned like any other text.
                        Zeichenkette = ZeichenXMLSEPAFormartieren(dlg.tbZeichenkette.Text);
                    }
                }
      
                // The mandate reference is derived from the remittance text, not from the mandate
                // itself.
                string Mandatsreferenz = Zeichenkette;
                if (Mandatsreferenz.Length > 35)
                {
                    Mandatsreferenz = Kürzen(Mandatsreferenz, 35);
                }
                // Spaces are removed after cutting to 35, so the reference can end up shorter than
                // 35 characters.
                Mandatsreferenz = Mandatsreferenz.Replace(" ", "");

                // The signature date comes from the customer's SEPA mandate. It is read for every
                // position, so each position needs a customer with a mandate.
                string Mandatsreferenzdatum = XmlConvert.ToString(zaposition.Kunde.Sepamandat.DatumUnterschrift.Date, "yyyy-MM-dd");
                // In pain.008 the amount sits directly in the transaction, without an Amt wrapper,
                // followed by the mandate data. AmdmntInd is always false.
                xmlMessage += "<DrctDbtTxInf>" + EscapesequenzErstellen(at + 4)
                           + "<PmtId>" + EscapesequenzErstellen(at + 5)
                               + "<EndToEndId>MsgID" + aktzahlung.MessageID + "ZpID" + count.ToString() + "</EndToEndId>" + EscapesequenzErstellen(at + 4)
                           + "</PmtId>" + EscapesequenzErstellen(at + 4)
                           + "<InstdAmt Ccy=\"EUR\">" + FMath.Round(zaposition.Betrag).ToString().Replace(",", ".") + "</InstdAmt>" + EscapesequenzErstellen(at + 4)
                           + "<DrctDbtTx>" + EscapesequenzErstellen(at + 5)
                               + "<MndtRltdInf>" + EscapesequenzErstellen(at + 6)
                                   + "<MndtId>" + Mandatsreferenz + "</MndtId>" + EscapesequenzErstellen(at + 6)
                                   + "<DtOfSgntr>" + Mandatsreferenzdatum + "</DtOfSgntr>" + EscapesequenzErstellen(at + 6)
                                   + "<AmdmntInd>false</AmdmntInd>" + EscapesequenzErstellen(at + 5)
                               + "</MndtRltdInf>" + EscapesequenzErstellen(at + 4)
                           + "</DrctDbtTx>" + EscapesequenzErstellen(at + 4)
                           + "<DbtrAgt>" + EscapesequenzErstellen(at + 5)
                               + "<FinInstnId>" + EscapesequenzErstellen(at + 6);

                // Unlike the credit-transfer creditor agent, the debtor agent is always written,
                // falling back to NOTPROVIDED when there is no BIC.
                if (!string.IsNullOrEmpty(zaposition.SWIFT))
                {
                    xmlMessage += "<BIC>" + zaposition.SWIFT + "</BIC>";
                }
                else
                {
                    xmlMessage += "<Othr>" + EscapesequenzErstellen(at + 7)
                               +    "<Id>NOTPROVIDED</Id>" + EscapesequenzErstellen(at + 6)
                            + "</Othr>";
                }
                xmlMessage += EscapesequenzErstellen(at + 5) + "</FinInstnId>" + EscapesequenzErstellen(at + 4)
                           + "</DbtrAgt>" + EscapesequenzErstellen(at + 4)                           
                           + "<Dbtr>" + EscapesequenzErstellen(at + 5)
                               + "<Nm>" + Zahlungspflichtiger + "</Nm>" + EscapesequenzErstellen(at + 4)
                           + "</Dbtr>" + EscapesequenzErstellen(at + 4)
                           + "<DbtrAcct>" + EscapesequenzErstellen(at + 5)
                               + "<Id>" + EscapesequenzErstellen(at + 6);

                            // The debtor IBAN is validated only when its transaction is reached,
                            // just as in the credit-transfer loop.
                            iban = zaposition.IBAN.Replace(" ", "");
                            ibanprüfen(iban);
                xmlMessage += "<IBAN>" + iban + "</IBAN>" 
                                   + EscapesequenzErstellen(at + 5) + "</Id>" + EscapesequenzErstellen(at + 4)
                           + "</DbtrAcct>" + EscapesequenzErstellen(at + 4)                                
                           + "<RmtInf>" + EscapesequenzErstellen(at + 5)
                               + "<Ustrd>" + Zeichenkette + "</Ustrd>" + EscapesequenzErstellen(at + 4)
                           + "</RmtInf>" + EscapesequenzErstellen(at + 3)
                   + "</DrctDbtTxInf>" + EscapesequenzErstellen(at + 3);          
            }
            xmlMessage += "</PmtInf>" + EscapesequenzErstellen(at + 2);
           return xmlMessage;
        }

        //Methode ersetzt Umlaute und prüft das Zeichenkettenformat

        private string ZeichenXMLSEPAFormartieren(string Zeichenkette)
        {
            // Null or empty input is returned unchanged, without any dialog.
            if (string.IsNullOrEmpty(Zeichenkette) == false)
            {
                //Umlaute

                Zeichenkette = Zeichenkette.Replace("Ü", "Ue");
                // Umlauts and ß are written out as two-letter forms, so the text can grow. For
                // example, "Müller" becomes "Mueller".
                Zeichenkette = Zeichenkette.Replace("ü", "ue");
                Zeichenkette = Zeichenkette.Replace("Ö", "Oe");
                Zeichenkette = Zeichenkette.Replace("ö", "oe");
                Zeichenkette = Zeichenkette.Replace("Ä", "Ae");
                Zeichenkette = Zeichenkette.Replace("ä", "ae");
                Zeichenkette = Zeichenkette.Replace("ß", "ss");

                // Other accented Latin letters lose their accent; æ, ø and their capitals become
                // two letters.
                Zeichenkette = Zeichenkette.Replace("æ", "ae");
                Zeichenkette = Zeichenkette.Replace("á", "a");
                Zeichenkette = Zeichenkette.Replace("à", "a");
                Zeichenkette = Zeichenkette.Replace("â", "a");
                Zeichenkette = Zeichenkette.Replace("å", "a");
                Zeichenkette = Zeichenkette.Replace("ã", "a");
                Zeichenkette = Zeichenkette.Replace("ç", "c");
                Zeichenkette = Zeichenkette.Replace("é", "e");
                Zeichenkette = Zeichenkette.Replace("è", "e");
                Zeichenkette = Zeichenkette.Replace("ê", "e");
                Zeichenkette = Zeichenkette.Replace("ë", "e");
                Zeichenkette = Zeichenkette.Replace("í", "i");
                Zeichenkette = Zeichenkette.Replace("ì", "i");
                Zeichenkette = Zeichenkette.Replace("ï", "i");
                Zeichenkette = Zeichenkette.Replace("î", "i");
                Zeichenkette = Zeichenkette.Replace("ñ", "n");
                Zeichenkette = Zeichenkette.Replace("ó", "o");
                Zeichenkette = Zeichenkette.Replace("ò", "o");
                Zeichenkette = Zeichenkette.Replace("ô", "o");
                Zeichenkette = Zeichenkette.Replace("õ", "o");
                Zeichenkette = Zeichenkette.Replace("ø", "oe");
                Zeichenkette = Zeichenkette.Replace("ú", "u");
                Zeichenkette = Zeichenkette.Replace("ù", "u");
                Zeichenkette = Zeichenkette.Replace("û", "u");
                Zeichenkette = Zeichenkette.Replace("ÿ", "y");
                Zeichenkette = Zeichenkette.Replace("ý", "y");
                Zeichenkette = Zeichenkette.Replace("Æ", "Ae");
                Zeichenkette = Zeichenkette.Replace("À", "A");
                Zeichenkette = Zeichenkette.Replace("Á", "A");
                Zeichenkette = Zeichenkette.Replace("Â", "A");
                Zeichenkette = Zeichenkette.Replace("Å", "A");
                Zeichenkette = Zeichenkette.Replace("Ã", "A");
                Zeichenkette = Zeichenkette.Replace("Ç", "C");
                Zeichenkette = Zeichenkette.Replace("È", "E");
                Zeichenkette = Zeichenkette.Replace("É", "E");
                Zeichenkette = Zeichenkette.Replace("Ë", "E");
                Zeichenkette = Zeichenkette.Replace("Ê", "E");
                Zeichenkette = Zeichenkette.Replace("Ì", "I");
                Zeichenkette = Zeichenkette.Replace("Í", "I");
                Zeichenkette = Zeichenkette.Replace("Î", "I");
                Zeichenkette = Zeichenkette.Replace("Ï", "I");
                Zeichenkette = Zeichenkette.Replace("Ñ", "N");
                Zeichenkette = Zeichenkette.Replace("Ò", "O");
                Zeichenkette = Zeichenkette.Replace("Ó", "O");
                Zeichenkette = Zeichenkette.Replace("Ô", "O");
                Zeichenkette = Zeichenkette.Replace("Õ", "O");
                Zeichenkette = Zeichenkette.Replace("Ø", "Oe");
                Zeichenkette = Zeichenkette.Replace("Ù", "U");
                Zeichenkette = Zeichenkette.Replace("Ú", "U");
                Zeichenkette = Zeichenkette.Replace("Û", "U");
                Zeichenkette = Zeichenkette.Replace("Ý", "Y");

                // Literal ampersands become '+' here, before any entity is created. After this
                // step, every '&' in the text belongs to an entity added at the end.
                Zeichenkette = Zeichenkette.Replace("&", "+");
                Zeichenkette = Zeichenkette.Replace("*", ".");
                Zeichenkette = Zeichenkette.Replace("$", ".");
                Zeichenkette = Zeichenkette.Replace("%", ".");

                //Dialogabfrage nach sonstigen Sonderzeichen

                Zeichenkette = zeichenkettendialog(Zeichenkette, "^");
                // Each listed character, if present, opens a dialog where the user must edit the
                // text. The checks run one after another on the running result.
                Zeichenkette = zeichenkettendialog(Zeichenkette, "°");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "§");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "[");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "]");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "=");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "{");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "}");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "\\");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "~");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "#");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "_");
                Zeichenkette = zeichenkettendialog(Zeichenkette, ";");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "@");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "<");
                Zeichenkette = zeichenkettendialog(Zeichenkette, ">");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "|");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "²");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "³");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "!");
                Zeichenkette = zeichenkettendialog(Zeichenkette, "€");
                // Tabs are dropped silently instead of being asked about.
                Zeichenkette = Zeichenkette.Replace("\t", "");

                // Any character still outside the allowed set, for example a double quote or an
                // unlisted symbol, triggers a final dialog with no specific character named.
                if (pattern.IsMatch(Zeichenkette) == false)
                {
                    Zeichenkette = zeichenkettendialog(Zeichenkette, "");
                }

                // Apostrophes are allowed by the pattern, so they survive the checks and are
                // turned into entities here. This is why later length limits count the entity
                // characters.
                Zeichenkette = Zeichenkette.Replace("'", "&apos;");
                Zeichenkette = Zeichenkette.Replace("\"", "&quot;");               
            }
            return Zeichenkette;
        }

            // Dialogabfrage bei Sonderzeichen

        private string zeichenkettendialog(string Zeichenkette, string Sonderzeichen)
        {
            // The dialog opens only when the character is present. An empty Sonderzeichen means a
            // general check, and the dialog is then always shown.
            if ((Zeichenkette.IndexOf(Sonderzeichen) >= 0) || (string.IsNullOrEmpty(Sonderzeichen)))
            {
                using (ZeichenkettenPrüfDlg dlg = new ZeichenkettenPrüfDlg(Zeichenkette, Sonderzeichen))
                {
                    // Cancelling the dialog aborts the whole build.
                    if (DialogResult.OK != dlg.ShowDialog(ZephirBaseForm4.MainWindow))
                    {
                        allesok = false;
                        throw new ApplicationException();
                    }
                    // If the edited text still contains the character, or in the general case, the
                    // text is checked again below. Otherwise the edited text is accepted as it is.
                    if ((dlg.tbZeichenkette.Text.IndexOf(Sonderzeichen) >= 0) || (string.IsNullOrEmpty(Sonderzeichen)))
                    {
                        if (string.IsNullOrEmpty(Sonderzeichen))
                        {
                            // In the general case, edited text that matches the allowed pattern is
                            // accepted.
                            if (pattern.IsMatch(dlg.tbZeichenkette.Text) == false)
                            {
                                // If the edited text still fails, the original text is run through
                                // the whole cleaning again, which shows the dialogs once more.
                                // This repeats until the user enters a valid text or cancels.
                                Zeichenkette = ZeichenXMLSEPAFormartieren(Zeichenkette);
                            }
                            else
                            {
                                Zeichenkette = dlg.tbZeichenkette.Text;
                            }
                        }
                        else
                        {
                            Zeichenkette = ZeichenXMLSEPAFormartieren(Zeichenkette);
                        }
                    }
                    else
                    {
                        // The edited text is used as it is. Later calls in the cleaning sequence
                        // and the final pattern check still examine it.
                        Zeichenkette = dlg.tbZeichenkette.Text;
                    }
                }
            }
            return Zeichenkette;
        }
    }
}
