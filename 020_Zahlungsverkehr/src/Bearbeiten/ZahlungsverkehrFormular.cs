/*
 * Exports the open items listed in the search panel as a SEPA XML file for a credit transfer, a
 * basic direct debit or a company direct debit. It records the run as a payment with one position
 * per item, then shows a payment protocol and a cover slip. The export method checks
 * preconditions, gets the debiting account and due date from a dialog and a target file from a
 * save dialog. Inside one database transaction it turns each eligible item into a saved position
 * and collects protocol rows, and it commits only after the XML is written and the header is
 * saved. Class fields for the current payment, current item and position list are shared with the
 * rest of the form and released in the finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using ReWeModul.Buchung.Data;
using FiBuModul;
using FiBuModul.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace Zahlungsverkehr.Bearbeiten
{
    public partial class ZahlungsverkehrFormular : FenvitoBaseForm3
    {
        #region private

        /// <summary>
        /// Runs one SEPA export for the given payment type; the debit kind is used only for the
        /// cover slip text and the XML generator. Each precondition failure shows a message and
        /// returns before any dialog opens. Exceptions thrown later are caught below, where the
        /// chosen file is deleted and the transaction rolled back.
        /// </summary>
        private void CCT_CDD_CDB(SEPAZahlungsart Zahlungsart, Lastschriftart Lastschriftart)
        {

            // When the SEPA toolbar entry is disabled, the call returns silently, so a disabled
            // button cannot be bypassed by calling this method.
            if (!tsSEPA.Enabled)
                return;

            // Every bank connection must be confirmed first; otherwise the run stops with a
            // message.
            if (!bankverbindungenprüfen())
            {
                MessageBox.Show(this, Sprachtools.Translate("Mindestens eine Bankverbindung  wurde nicht bestätigt!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Only direct debits need the creditor ID from the client record; transfers skip this
            // check and the mandate check below.
            if (Zahlungsart != SEPAZahlungsart.Überweisung && string.IsNullOrEmpty(user.Mandant.GläubigerID))
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Gläubiger ID muss im Mandanten noch gesetzt werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The mandate check returns false to abort; this method shows no message of its own in
            // that case.
            if (Zahlungsart != SEPAZahlungsart.Überweisung && !sepamandateprüfen())
                return;

            String filename = "";
            // The payment type is read once from the search panel, and every list item is matched
            // against this value, so items of other types are skipped.
            ZahlungsArt aktZahlungsArt = ucSuchPanel.ZahlungsArt;

            try
            {
                // Editing is ended before the total is recomputed, so the zero check below works
                // on the recomputed total.
                this.BearbeitenVerlassen(true);

                GesamtsummeAktualisieren();
                // A total of zero means no order remains to run; the method returns inside the
                // try, so the finally block still runs.
                if (ucZahlungsbetragGesamt.Betrag == 0)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Keine auszuführende Aufträge vorhanden!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Only EUR orders are allowed; the exception goes to the general catch, which
                // shows its message.
                if (ucSuchPanel.Auftragswährung.Kurzbez != "EUR")
                {
                    throw new ApplicationException(Sprachtools.Translate("Eine Inlandszahlung ist nur in {0} zulässig", "EUR"));
                }

                // The dialog gets the item count, the total and the currency. On OK it supplies
                // the debiting bank connection and due date that become the payment header below.
                using (var zfi = new ZahlungVerwaltung(user, aktZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung))
                {

                    if (zfi.ShowDialog(this) == DialogResult.OK)
                    {
                        using (var saveFileDialog = new SaveFileDialog())
                        {
                            // The default file name depends on the payment type; any other value
                            // leaves the dialog's default name empty.
                            if (Zahlungsart == SEPAZahlungsart.Überweisung)
                            {
                                saveFileDialog.FileName = FILE_NAME_CCT;
                            }
                            else if (Zahlungsart == SEPAZahlungsart.Basislastschrift)
                            {
                                saveFileDialog.FileName = FILE_NAME_CDD;
                            }
                            else if (Zahlungsart == SEPAZahlungsart.Firmenlastschrift)
                            {
                                saveFileDialog.FileName = FILE_NAME_CDB;
                            }

                            saveFileDialog.Filter = "XML Dateien (*.xml)|*.xml";
                            saveFileDialog.DefaultExt = "xml";

                            // When the licence number equals this fixed value, the dialog opens on
                            // the desktop and does not restore the working directory. Every other
                            // licence restores the directory after the dialog closes.
                            if (CallaTia.Lizenzen.LizenzNr == "XXXX-0000000000-000")
                            {
                                saveFileDialog.RestoreDirectory = false;
                                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                            }
                            else
                            {
                                saveFileDialog.RestoreDirectory = true;
                            }

                            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                            {

                                // From here on the file name is set, so both catch blocks delete
                                // the file if anything fails.
                                filename = saveFileDialog.FileName;
                                int anzahlPos = 0;
                                decimal opGesamtSumme = 0;
                                decimal auftragSumme = 0;
                                decimal skontoSumme = 0;

                                // Builds the data source for the protocol report; the column names
                                // are the fields the report reads, so renaming one breaks the
                                // report.
                                DataSet ds = new DataSet("zahlungsprotokoll");
                                DataTable dataTable = new DataTable("zahlungsprotokoll");
                                dataTable.Columns.Add("Betrag", System.Type.GetType("System.Decimal"));
                                dataTable.Columns.Add("Firmenname", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("Firmenname2", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("Firmenname3", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("IBAN", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("Kundennummer", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("OPBetrag", System.Type.GetType("System.Decimal"));
                                dataTable.Columns.Add("Ort", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("Skonto", System.Type.GetType("System.Decimal"));
                                dataTable.Columns.Add("SWIFT", System.Type.GetType("System.String"));
                                dataTable.Columns.Add("Verwendungszweck", System.Type.GetType("System.String"));

                                // Everything up to the commit runs in one transaction: the payment
                                // header, each position and the locking of each item. A failure
                                // rolls all of it back together.
                                user.Datenbankverbindung.BeginTransaction();
                                // The header starts empty in edit mode; its total and record count
                                // are built up in the loop and saved only after the loop.
                                aktZahlung = new Zahlung(user, aktZahlungsArt);
                                aktZahlung.QueryEditmode();
                                aktZahlung.IBAN = zfi.Bankverbindung.IBAN;
                                aktZahlung.SWIFT = zfi.Bankverbindung.SWIFT;
                                aktZahlung.Firmenname = user.Mandant.Firma1;
                                aktZahlung.Firmenname2 = user.Mandant.Firma2;
                                aktZahlung.DatumFällig = new FenvitoDate(zfi.DatumFällig);
                                aktZahlung.Währung = ucSuchPanel.Auftragswährung;
                                aktZahlung.Kurs = ZahlParameter.Kurs;


                                // The file is created or overwritten (append is false) with UTF-8
                                // encoding. It stays empty until the XML is written after the
                                // loop.
                                using (TextWriter xmlDateiWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8))
                                {
                                    foreach (ListViewItem listItem in ucSuchPanel.OPListView.Items)
                                    {
                                        // Each list item's Tag holds an int array whose first
                                        // element is the open item ID, and the item is reloaded
                                        // from the database by that ID.
                                        ids = (int[])listItem.Tag;
                                        tmpOP = new OffenePosten(user, ids[0]);

                                        // Only items of the current payment type that have a bank
                                        // connection and are neither payment-locked nor hidden
                                        // become positions.
                                        if (tmpOP.ZahlungsArt == aktZahlungsArt && tmpOP.Bankverbindung != null && !tmpOP.ZahlungGesperrt && !tmpOP.ZahlungAusgeblendet)
                                        {
                                            aktPosition = new Zahlungsposition(user, aktZahlung);
                                            aktPosition.IBAN = tmpOP.Bankverbindung.IBAN;
                                            aktPosition.SWIFT = tmpOP.Bankverbindung.SWIFT;
                                            aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
                                            aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;
                                            aktPosition.Firmenname3 = tmpOP.Geschäftspartner.FirmBez3;
                                            aktPosition.KundenNummer = tmpOP.KontoNr;
                                            aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;


                                            // 27.06.2019 zusammengefasste Beträge
                                            if (tmpOP.Zusammenfassen && ucSuchPanel.OPListView.Items.Count > 1)
                                            {
                                                OPZusammenfassen(tmpOP, aktPosition);
                                            }
                                            else
                                            {
                                                // The item's payment amount, cash discount and
                                                // remaining amount are copied to the position. The
                                                // item is then locked and flagged as collected, so
                                                // the filter above skips it in later runs.
                                                tmpOP.QueryEditmode();
                                                opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);

                                                aktPosition.Betrag = tmpOP.ZahlungsBetrag;
                                                aktPosition.SkontoBetrag = tmpOP.SkontoAbzug;
                                                aktPosition.OPBetrag = tmpOP.Restbetrag;
                                                aktPosition.VZweck1 = tmpOP.VerwZweck1;
                                                aktPosition.VZweck2 = tmpOP.VerwZweck2;
                                                aktPosition.VZweck3 = tmpOP.VerwZweck3;
                                                aktPosition.VZweck4 = tmpOP.VerwZweck4;

                                                tmpOP.ZahlungGesperrt = true;
                                                tmpOP.ZVSammel = true;
                                                tmpOP.Save();
                                                tmpOP.LeaveEditmode();
                                            }
                                            // 27.06.2019 zusammengefasste Beträge

                                            if (aktPosition.Betrag < 0)
                                            {
                                                Zahlungspositionen.Clear();
                                                xmlDateiWriter.Close();
                                                throw new ApplicationException(Sprachtools.Translate("Vorgang wird wegen vorhandener Gutschrift(en) abgebrochen!\r\nKontoNr: {0} / BelegNr: {1}", aktPosition.KundenNummer, tmpOP.BelegNr1));
                                            }

                                            aktPosition.Betrag = Math.Abs(aktPosition.Betrag);
                                            // The header total and record count are summed here,
                                            // one item at a time, and the XML is built from these
                                            // header values.
                                            aktZahlung.GesamtBetrag += aktPosition.Betrag;
                                            aktZahlung.AnzahlDatensätze++;

                                            DataRow newRow = dataTable.NewRow();
                                            newRow["Betrag"] = aktPosition.Betrag;
                                            newRow["Firmenname"] = aktPosition.Firmenname;
                                            newRow["Firmenname2"] = aktPosition.Firmenname2;
                                            newRow["Firmenname3"] = aktPosition.Firmenname3;
                                            newRow["IBAN"] = aktPosition.IBAN;
                                            newRow["Kundennummer"] = aktPosition.KundenNummer;
                                            newRow["OPBetrag"] = aktPosition.OPBetrag;
                                            newRow["Ort"] = aktPosition.KundenOrt;
                                            newRow["Skonto"] = aktPosition.SkontoBetrag;
                                            newRow["SWIFT"] = aktPosition.SWIFT;
                                            // The protocol purpose joins the four purpose lines
                                            // with single spaces and is cut to at most 140
                                            // characters. For example, four 40-character lines
                                            // give 163 characters, and 140 are kept. This affects
                                            // only the protocol row; the XML gets the positions
                                            // themselves.
                                            string verwendungszweck = aktPosition.VZweck1 + " " + aktPosition.VZweck2 + " " + aktPosition.VZweck3 + " " + aktPosition.VZweck4;
                                            if (verwendungszweck.Length > 140)
                                            {
                                                verwendungszweck = verwendungszweck.Substring(0, 140);
                                            }

                                            newRow["Verwendungszweck"] = verwendungszweck;
                                            dataTable.Rows.Add(newRow);

                                            // Each position is saved inside the open transaction
                                            // and also kept in the list that feeds the XML
                                            // generator.
                                            aktPosition.Save();

                                            Zahlungspositionen.Add(aktPosition);

                                            // Running totals for the protocol header. For example,
                                            // positions of 100 and 50 with 2 cash discount give a
                                            // count of 2, an amount sum of 150.00 and a discount
                                            // sum of 2.00.
                                            anzahlPos += 1;
                                            opGesamtSumme += aktPosition.OPBetrag;
                                            auftragSumme += aktPosition.Betrag;
                                            skontoSumme += aktPosition.SkontoBetrag;

                                        }
                                    }

                                    aktZahlung.Herkunft = Herkunft.ZfI;
                                    aktZahlung.Dateiname = saveFileDialog.FileName;

                                    // The XML is generated from the header and all collected
                                    // positions only when at least one item passed the filter.
                                    // With none, the run is aborted like the credit-note case.
                                    if (Zahlungspositionen.Count > 0)
                                    {
                                        Zahlungsverkehr.SEPA.SepaXML xml = new Zahlungsverkehr.SEPA.SepaXML(aktZahlung, Zahlungspositionen, user, Zahlungsart, Lastschriftart);
                                        xmlDateiWriter.Write(xml.xml);
                                    }
                                    else
                                    {
                                        Zahlungspositionen.Clear();
                                        xmlDateiWriter.Close();
                                        throw new ApplicationException(Sprachtools.Translate("Der Vorgang wird wegen fehlender Zahlungspositionen abgebrochen!"));
                                    }
                                }

                                // The list is cleared before the header is saved and committed;
                                // the finally block clears it again on every path.
                                Zahlungspositionen.Clear();
                                aktZahlung.Save();
                                user.Datenbankverbindung.Commit();

                                // The table is attached to the data set only now, after the
                                // commit, just before it is handed to the report.
                                ds.Tables.Add(dataTable);

                                FormularModul.PreviewForm rptForm;
                                ArrayList formParams;

                                // Zahlungsprotokoll
                                formParams = new ArrayList();
                                formParams.Add(new FormularModul.FormParam("Anzahl", anzahlPos.ToString()));
                                // Sums use the n2 format of the current culture, so separators
                                // follow the user's locale.
                                formParams.Add(new FormularModul.FormParam("OPBetragSumme", opGesamtSumme.ToString("n2")));
                                formParams.Add(new FormularModul.FormParam("BetragSumme", auftragSumme.ToString("n2")));
                                formParams.Add(new FormularModul.FormParam("SkontoSumme", skontoSumme.ToString("n2")));
                                // The protocol title is built from the enum name. For example,
                                // "Überweisung" becomes "Überweisungsprotokoll" and
                                // "Basislastschrift" becomes "Basislastschriftprotokoll".
                                formParams.Add(new FormularModul.FormParam("Zahlungsart", Zahlungsart.ToString() + (Zahlungsart == SEPAZahlungsart.Überweisung ? "s" : "") + "protokoll"));
                                formParams.Add(new FormularModul.FormParam("FirmaMandant", user.Mandant.Firma));
                                formParams.Add(new FormularModul.FormParam("ZahlungAusfuehrungsdatum", aktZahlung.DatumFällig.Date.ToShortDateString()));
                                formParams.Add(new FormularModul.FormParam("ZahlungIBAN", aktZahlung.IBAN));
                                formParams.Add(new FormularModul.FormParam("ZahlungSWIFT", aktZahlung.SWIFT));
                                formParams.Add(new FormularModul.FormParam("Zahlung", aktZahlung.ID));
                                formParams.Add(new FormularModul.FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));

                                using (rptForm = new FormularModul.PreviewForm(user, FormularModul.ModulNummer.Zahlungsverkehr, FormularModul.Formular.Maske.Zahlungsverkehr, FormularModul.Formular.SubMaske.Zahlungsprotokoll, 0, formParams, (List<int>)null, -1, ds))
                                {
                                    // The caption picks CCT, CDD or CDB by payment type and
                                    // appends the payment type's name with no separator.
                                    rptForm.Caption = (Zahlungsart == SEPAZahlungsart.Überweisung ? Sprachtools.Translate("Zahlungsverkehr / CCT - Protokoll") : (Zahlungsart == SEPAZahlungsart.Basislastschrift ? Sprachtools.Translate("Zahlungsverkehr / CDD - Protokoll") : Sprachtools.Translate("Zahlungsverkehr / CDB - Protokoll"))) + aktZahlung.ZahlungsArt.Bezeichnung;
                                    rptForm.ShowDialog(this);
                                }

                                // Begleitzettel
                                ArrayList sepaformParams = new ArrayList(2);
                                sepaformParams.Add(new FormularModul.FormParam("Zahlung", aktZahlung.ID));
                                sepaformParams.Add(new FormularModul.FormParam("Mandant", user.Mandant.ID));
                                // The cover slip shows the client's default account, not the
                                // account chosen in the dialog above.
                                sepaformParams.Add(new FormularModul.FormParam("IBAN", user.Mandant.Bankverbindungen.DefaultKonto.IBAN));
                                sepaformParams.Add(new FormularModul.FormParam("SWIFT", user.Mandant.Bankverbindungen.DefaultKonto.SWIFT));
                                sepaformParams.Add(new FormularModul.FormParam("MsgID", aktZahlung.MessageID));
                                sepaformParams.Add(new FormularModul.FormParam("Währung", ucSuchPanel.Auftragswährung.Bezeichnung));


                                string art = "";
                                // Builds the prefix for the debit kind on the cover slip; any
                                // other value leaves the prefix empty.
                                switch (Lastschriftart)
                                {
                                    case Lastschriftart.EinmalLastschrift:
                                        {
                                            art = "einmalige ";
                                            break;
                                        }
                                    case Lastschriftart.ErstLastschrift:
                                        {
                                            art = "erste ";
                                            break;
                                        }
                                    case Lastschriftart.FolgeLastschrift:
                                        {
                                            // This prefix has no trailing space, and the whole
                                            // text is lowercased below. Basic debit, for example,
                                            // gives "folgebasislastschrift".
                                            art = "Folge";
                                            break;
                                        }
                                    case Lastschriftart.LetzteLastschrift:
                                        {
                                            art = "letzte ";
                                            break;
                                        }
                                    default: break;
                                }

                                // Transfers pass an empty debit kind, so the slip shows no debit
                                // text.
                                if (Zahlungsart == SEPAZahlungsart.Überweisung)
                                {
                                    sepaformParams.Add(new FormularModul.FormParam("Lastschriftart", ""));
                                }
                                else if (Zahlungsart == SEPAZahlungsart.Firmenlastschrift)
                                {
                                    string m = art + SEPAZahlungsart.Firmenlastschrift.ToString();
                                    sepaformParams.Add(new FormularModul.FormParam("Lastschriftart", Lastschriftart == Lastschriftart.FolgeLastschrift ? m.ToLower() : m));
                                }
                                else if (Zahlungsart == SEPAZahlungsart.Basislastschrift)
                                {
                                    string m = art + SEPAZahlungsart.Basislastschrift.ToString();
                                    sepaformParams.Add(new FormularModul.FormParam("Lastschriftart", Lastschriftart == Lastschriftart.FolgeLastschrift ? m.ToLower() : m));
                                }

                                using (var sepaform = new FormularModul.PreviewForm(user, FormularModul.ModulNummer.Zahlungsverkehr, FormularModul.Formular.Maske.Zahlungsverkehr, FormularModul.Formular.SubMaske.Zahlungsbegleitzettel, 0, (List<int>)null, -1, sepaformParams))
                                {
                                    sepaform.Caption = Zahlungsart == SEPAZahlungsart.Überweisung ? Sprachtools.Translate("Zahlungsverkehr / CCT - Begleitzettel") : (Zahlungsart == SEPAZahlungsart.Basislastschrift ? Sprachtools.Translate("Zahlungsverkehr / CDD - Begleitzettel") : Sprachtools.Translate("Zahlungsverkehr / CDB - Begleitzettel"));

                                    sepaform.ShowDialog(this);

                                    // No is the default button. Any answer but Yes deletes the
                                    // payment record, which has already been committed; the XML
                                    // file written above stays on disk.
                                    if (MessageBox.Show(this, Sprachtools.Translate("Ist die Zahlungsbearbeitung in Ordnung?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                    {
                                        aktZahlung.Delete();
                                    }
                                }

                                // The search runs again, so the panel and total reflect the items
                                // locked by this run.
                                ucSuchPanel.SucheBeginnen();
                                GesamtsummeAktualisieren();
                            }
                        }
                    }
                }
            }
            catch (System.OverflowException ofex)
            {
                if (saveFileDialog != null && !string.IsNullOrEmpty(filename))
                {
                    File.Delete(filename);
                }
                user.Datenbankverbindung.Rollback();
                MessageBox.Show(this, ofex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            catch (Exception ex)
            {
                // The file is deleted only when a name was chosen, and a rollback is requested on
                // every failure, including checks that fail before the transaction began.
                if (saveFileDialog != null && !string.IsNullOrEmpty(filename))
                {
                    File.Delete(filename);
                }

                user.Datenbankverbindung.Rollback();

                // The XML generator's static flag controls the message. When it is false, the
                // message is suppressed and the flag is set back to true for the next run.
                if (Zahlungsverkehr.SEPA.SepaXML.allesok == true)
                {
                    MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    Zahlungsverkehr.SEPA.SepaXML.allesok = true;
                }
            }
            finally
            {
                // Runs on every path, including the early returns inside the try. It releases the
                // dialog, takes the header and the last processed item out of edit mode and
                // empties the shared position list.
                if (saveFileDialog != null)
                {
                    saveFileDialog.Dispose();
                }

                if (aktZahlung != null)
                {
                    aktZahlung.LeaveEditmode();
                }

                if (tmpOP != null)
                {
                    tmpOP.LeaveEditmode();
                }

                Zahlungspositionen.Clear();
            }
        }

        #endregion


        #region Overrides of FenvitoBaseForm

        /// <summary>
        /// Printing from the base form prints the suggestion list instead of any export result.
        /// </summary>
        protected override void Drucken()
        {
            this.VorschlagslisteDrucken();
        }

        #endregion
    }
}
