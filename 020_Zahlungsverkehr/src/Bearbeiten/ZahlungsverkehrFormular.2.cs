/*
 * Edits and stores open items in the payment form, then combines them into payment positions and
 * checks them before a DTAZV order is created. Choosing an entry in the search panel loads it into
 * aktOP and fills the mask. The two save methods write the mask back either to that one item or,
 * for a multi-selection in OPs, copy only the shared flags onto every selected item.
 * OPZusammenfassen walks the panel's list and merges matching items into aktPosition.
 * PlausibilitätsPrüfung gates the order on totals, currency, AWV reporting data and BIC. All of
 * these share the fields aktOP, tmpOP, ids, währungsNKS and isFremdwährung.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Bankverbindungen;
using FiBuModul.Belege;
using FiBuModul.Handling;
using ReWeModul.Buchung.Data;
using Stammdaten.Konstanten.Data;
using Stammdaten.Konstanten.Handling;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Zahlungsverkehr.Bearbeiten
{
    public partial class ZahlungsverkehrFormular : WindowsControlLibrary.Base.FenvitoBaseForm3
    {
        #region AutoLeaveEditmode
        protected override void OnAutoLeaveEditmode()
        {
            // The partner's edit mode is released before the base class leaves its own edit mode;
            // the null checks cover the case where no item is loaded or the item has no partner.
            if (aktOP != null && aktOP.Geschäftspartner != null)
            {
                aktOP.Geschäftspartner.LeaveEditmode();
            }
            base.OnAutoLeaveEditmode();
        }
        #endregion

        #region SuchPanel
        /// <summary>
        /// Replaces the loaded item with the one whose ID the search panel reports. If an item was
        /// already loaded, KeinOPAusgewählt runs first; otherwise BearbeitenVerlassen runs. An
        /// ApplicationException from loading or locking switches the form out of edit mode and is
        /// shown as a notification instead of propagating.
        /// </summary>
        private void OPAusgewählt(int ID)
        {
            try
            {
                if (aktOP != null)
                {
                    KeinOPAusgewählt();
                }
                else
                {
                    BearbeitenVerlassen();
                }
                aktOP = new OffenePosten(user, ID);
                MaskenLaden();

                // Edit mode is requested only when pageflag is set; otherwise the item is only
                // displayed.
                if (pageflag)
                {
                    aktOP.QueryEditmode();
                }
            }
            catch (ApplicationException e)
            {
                Editiermodus(false);
                ZephirEvents.Notification(e);
            }
        }
        #endregion

        #region Speichern
        /// <summary>
        /// Writes the mask back and returns true on every path that does not throw. More than four
        /// checked Weisungsschlüssel throws before anything is changed, and that exception is not
        /// caught here.
        /// </summary>
        private bool OPSpeichern()
        {
            if (clbWeisungsschlüssel.CheckedItems.Count > 4)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen maximal vier Weisungsschlüssel pro Zahlungsauftrag ausgewählt werden!"));

            if (OPs.Count == 1)
            {
                // An item already merged into a collective payment (ZVSammel) is left untouched.
                // It still reports success, so the caller carries on as if it had been saved.
                if (aktOP.ZVSammel)
                    return true;

                aktOP.ZahlungsArt = (ZahlungsArt)cobZahlungsart.SelectedItem;
                // Amounts pass through WertEingeben with the currency's decimal places and the
                // foreign-currency flag, so the values stored on the item follow that conversion
                // rather than the raw text box values.
                aktOP.SkontoBetrag1 = aktOP.WertEingeben(tbSkonto1.Value, währungsNKS, isFremdwährung);
                aktOP.SkontoBetrag2 = aktOP.WertEingeben(tbSkonto2.Value, währungsNKS, isFremdwährung);
                aktOP.DatumOhneSkonto = dateOhneSkonto.ZephirValue;
                aktOP.DatumMitSkonto1 = dateSkonto1.ZephirValue;
                aktOP.DatumMitSkonto2 = dateSkonto2.ZephirValue;
                aktOP.DatumBeleg = dateBelegdatum.ZephirValue;
                aktOP.BelegNr1 = tbBeleg1.Text;
                aktOP.BelegNr2 = tbBeleg2.Text;
                aktOP.Zusammenfassen = cbZusammen.Checked;
                aktOP.ZahlungGesperrt = cbGesperrt.Checked;
                aktOP.ZVEinzel = cbZVSammel.Checked;

                aktOP.SkontoAbzug = aktOP.WertEingeben(tbSkonto.Value, währungsNKS, isFremdwährung);
                aktOP.ZahlungsBetrag = aktOP.WertEingeben(tbZahlungsbetrag.Value , währungsNKS, isFremdwährung);
                aktOP.Bankverbindung = ucBankverbindung.Bankverbindung;

                aktOP.VerwZweck1 = tbVZ1.Text;
                aktOP.VerwZweck2 = tbVZ2.Text;
                aktOP.VerwZweck3 = tbVZ3.Text;
                aktOP.VerwZweck4 = tbVZ4.Text;

                // Foreign-transfer details are attached before Save, so they are persisted in the
                // same save as the rest of the item.
                if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                {
                    SpeichernAuslandszahlung(aktOP);
                }

                aktOP.Save();
                // Refreshes the item's row in the search panel so the list shows the values just
                // saved.
                ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);
            }
            else
            {
                //Mehrfachselektion
                if (aktOP != null && aktOP.Editiermodus)
                    aktOP.Save();
                // For a multi-selection the current item is saved and released first. The loop
                // then reloads every selected item by its ID, so each edit starts from stored data
                // rather than from the mask.
                BearbeitenVerlassen();

                foreach (OffenePosten grp in OPs)
                {
                    tmpOP = new OffenePosten(User.Current, grp.ID);
                    tmpOP.QueryEditmode();

                    // Only the flags and the payment type are shared across a multi-selection;
                    // amounts, dates and purpose texts stay per item. Items already merged are
                    // skipped but are still released at the end of the loop.
                    if (tmpOP.ZVSammel == false)
                    {
                        tmpOP.ZahlungGesperrt = cbGesperrt.Checked;
                        tmpOP.Zusammenfassen = cbZusammen.Checked;
                        tmpOP.ZVEinzel = cbZVSammel.Checked;
                        tmpOP.ZahlungsArt = (ZahlungsArt)cobZahlungsart.SelectedItem;

                        if (tmpOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        {
                            SpeichernAuslandszahlung(tmpOP);
                        }

                        tmpOP.Save();

                        ucSuchPanel.UpdateListView(tmpOP, währungsNKS, isFremdwährung);
                    }
                    tmpOP.LeaveEditmode();
                }
            }
            return true;
        }

        /// <summary>
        /// Works like OPSpeichern but first checks whether the payment amount plus the Skonto
        /// matches the displayed remaining amount. It returns false whenever the user must re-check
        /// the mask.
        /// </summary>
        private bool OPZahlungSpeichern()
        {
            if (clbWeisungsschlüssel.CheckedItems.Count > 4)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen maximal vier Weisungsschlüssel pro Zahlungsauftrag ausgewählt werden!"));

            if (OPs.Count == 1)
            {
                //Prüfen ob evtl. Skonto verändert wurde und vielleicht nur ein Teilbetrag gezahlt wird!
                if ((Math.Abs(tbZahlungsbetrag.Value) + tbSkonto.Value) != aktOP.WertAnzeigen(Math.Abs(aktOP.Restbetrag), währungsNKS, isFremdwährung) && tbSkonto.Value != 0)
                {
                    // Example: Restbetrag 100.00, payment 50.00 and Skonto 2.00 give 52.00, which
                    // does not equal 100.00, and the Skonto is non-zero. That counts as a partial
                    // payment with Skonto, so the Skonto is cleared and nothing is saved.
                    MessageBox.Show(this, Sprachtools.Translate("Das Buchen von Skonto ist bei einer Teilzahlung nicht möglich. Der Skontobetrag wird auf 0 gesetzt."),
                        Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // The entered payment amount is captured before the Skonto fields are reset
                    // and written back afterwards, so the box ends up holding the user's value
                    // again.
                    decimal tmpZahl = tbZahlungsbetrag.Value;
                    tbSkonto.Value = 0;
                    cbSkontoEinAus1.Checked = false;
                    cbSkontoEinAus2.Checked = false;
                    tbZahlungsbetrag.Value = tmpZahl;
                    return false;
                }
                // Because && binds tighter than ||, this reads as (mismatch and the user answers
                // Yes) or match, and short-circuiting shows the question only on a mismatch.
                // Example: payment 98.00 plus Skonto 2.00 against 100.00 saves without asking,
                // while payment 50.00 with no Skonto asks, with No as the default button.
                if ((Math.Abs(tbZahlungsbetrag.Value) + tbSkonto.Value) != aktOP.WertAnzeigen(Math.Abs(aktOP.Restbetrag), währungsNKS, isFremdwährung) &&
                    MessageBox.Show(this, Sprachtools.Translate("Der Zahlungsbetrag stimmt mit dem OP - Betrag nicht überein.\nFortfahren und trotzdem speichern?"),
                            Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes ||
                     (Math.Abs(tbZahlungsbetrag.Value) + tbSkonto.Value) == aktOP.WertAnzeigen(Math.Abs(aktOP.Restbetrag), währungsNKS, isFremdwährung))
                {
                    aktOP.ZahlungsArt = (ZahlungsArt)cobZahlungsart.SelectedItem;
                    aktOP.SkontoBetrag1 = aktOP.WertEingeben(tbSkonto1.Value, währungsNKS, isFremdwährung);
                    aktOP.SkontoBetrag2 = aktOP.WertEingeben(tbSkonto2.Value, währungsNKS, isFremdwährung);
                    aktOP.DatumOhneSkonto = dateOhneSkonto.ZephirValue;
                    aktOP.DatumMitSkonto1 = dateSkonto1.ZephirValue;
                    aktOP.DatumMitSkonto2 = dateSkonto2.ZephirValue;
                    aktOP.BelegNr1 = tbBeleg1.Text;
                    aktOP.BelegNr2 = tbBeleg2.Text;
                    aktOP.VerwZweck1 = tbVZ1.Text;
                    aktOP.VerwZweck2 = tbVZ2.Text;
                    aktOP.VerwZweck3 = tbVZ3.Text;
                    aktOP.VerwZweck4 = tbVZ4.Text;
                    aktOP.Zusammenfassen = cbZusammen.Checked;
                    aktOP.ZahlungGesperrt = cbGesperrt.Checked;

                    aktOP.ZahlungsBetrag = aktOP.WertEingeben(tbZahlungsbetrag.Value, währungsNKS, isFremdwährung);
                    aktOP.SkontoAbzug = aktOP.WertEingeben(tbSkonto.Value, währungsNKS, isFremdwährung);
                    aktOP.Bankverbindung = ucBankverbindung.Bankverbindung;

                    if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                    {
                        SpeichernAuslandszahlung(aktOP);
                    }

                    aktOP.Save();
                    ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //Mehrfachselektion
                aktOP.Save();
                ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);
                // Unlike OPSpeichern, the instances held in OPs are edited directly rather than
                // reloaded, and items already merged are not filtered out.
                foreach (OffenePosten grp in OPs)
                {
                    tmpOP = grp;
                    tmpOP.QueryEditmode();

                    tmpOP.ZahlungGesperrt = cbGesperrt.Checked;
                    tmpOP.Zusammenfassen = cbZusammen.Checked;
                    tmpOP.ZahlungsArt = (ZahlungsArt)cobZahlungsart.SelectedItem;

                    if (tmpOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                    {
                        SpeichernAuslandszahlung(tmpOP);
                    }

                    tmpOP.Save();
                    tmpOP.LeaveEditmode();
                    ucSuchPanel.UpdateListView(tmpOP, währungsNKS, isFremdwährung);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one collective payment position from every listed item that can be paid together
        /// with OP, summing their amounts into aktPosition and assembling a combined purpose text.
        /// </summary>
        private void OPZusammenfassen(OffenePosten OP, Zahlungsposition AktPosition)
        {
            string verwZweck = "";

            // For a customer the text starts with the partner number; for any other partner it
            // starts with EigeneNummer, or with nothing if that is empty.
            if (OP.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
            {
                verwZweck = verwZweck + Sprachtools.Translate("KNr.") + OP.Geschäftspartner.Nummer.ToString();
            }
            else
            {
                verwZweck += string.IsNullOrEmpty(OP.Geschäftspartner.EigeneNummer) ? "" : Sprachtools.Translate("KNr.") + OP.Geschäftspartner.EigeneNummer;
            }
            int anzahlOPs = 0;

            //Jetzt können die restlichen OP´s hier ausgewertet werden
            foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
            {
                // Each list row's Tag is an int array whose first element is the item ID. The item
                // is reloaded from it, so the merge works on stored values.
                ids = (int[])item.Tag;
                tmpOP = new OffenePosten(user, ids[0]);
                // An item joins only when it has the panel's payment type, the same partner
                // account number and the same bank connection ID as OP. Both sides must have a
                // bank connection, and the item must have Zusammenfassen set and be neither locked
                // nor hidden.
                if (tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt
                    && OP.Geschäftspartner.KontoNr == tmpOP.Geschäftspartner.KontoNr
                    && OP.Bankverbindung != null && tmpOP.Bankverbindung != null
                    && OP.Bankverbindung.BankverbindungID == tmpOP.Bankverbindung.BankverbindungID
                    && tmpOP.Zusammenfassen
                    && !tmpOP.ZahlungGesperrt && !tmpOP.ZahlungAusgeblendet)
                {
                    anzahlOPs++;
                    tmpOP.QueryEditmode();
                    // Each merged item gets an OPZahlungZuordnung linking it to the position. Its
                    // payment amount, Skonto and remaining amount are then added to the position's
                    // running totals.
                    opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);

                    aktPosition.Betrag += tmpOP.ZahlungsBetrag;
                    aktPosition.SkontoBetrag += tmpOP.SkontoAbzug;
                    aktPosition.OPBetrag += tmpOP.Restbetrag;

                    verwZweck = verwZweck + Sprachtools.Translate(" RNr.") + tmpOP.BelegnummerFürVerwendungszweck + Sprachtools.Translate(" ZB ") + tmpOP.ZahlungsBetrag.ToString("F2");
                    // Locking the item and marking it ZVSammel keeps it out of later merge runs,
                    // which require an unlocked item. OPSpeichern also stops saving mask values
                    // over it.
                    tmpOP.ZahlungGesperrt = true;
                    tmpOP.ZVSammel = true;

                    tmpOP.Save();
                    tmpOP.LeaveEditmode();
                }
            }
            // With more than one merged item, the text is cut into 35-character lines across four
            // fields, so anything past 140 characters is dropped. Example: an 80-character text
            // gives VZweck1 characters 0–34, VZweck2 characters 35–69 and VZweck3 characters
            // 70–79, and leaves VZweck4 unset.
            if (anzahlOPs > 1)
            {
                aktPosition.VZweck1 = verwZweck.Trim();
                if (verwZweck.Length > 35)
                {
                    aktPosition.VZweck1 = verwZweck.Substring(0, 35);
                    aktPosition.VZweck2 = verwZweck.Substring(35, (verwZweck.Length - 35) <= 35 ? (verwZweck.Length - 35) : 35);
                }
                if (verwZweck.Length > 70)
                {
                    aktPosition.VZweck3 = verwZweck.Substring(70, (verwZweck.Length - 70 <= 35) ? (verwZweck.Length - 70) : 35);
                }
                if (verwZweck.Length > 105)
                {
                    aktPosition.VZweck4 = verwZweck.Substring(105, (verwZweck.Length - 105 <= 35) ? (verwZweck.Length - 105) : 35);
                }
            }
            else
            {
                // With zero or one merged item, OP's own purpose lines are used unchanged.
                aktPosition.VZweck1 = OP.VerwZweck1;
                aktPosition.VZweck2 = OP.VerwZweck2;
                aktPosition.VZweck3 = OP.VerwZweck3;
                aktPosition.VZweck4 = OP.VerwZweck4;
            }
        }
        #endregion

        #region PlausibilitätsPrüfung
        /// <summary>
        /// Returns false if any check fails. Failed checks throw an ApplicationException, which is
        /// caught below and shown under the DTAZV heading; declining the reporting question returns
        /// false without a notification.
        /// </summary>
        private bool PlausibilitätsPrüfung()
        {
            //zu überweisen Betrag muss vorhanden sein
            try
            {
                if (ucZahlungsbetragGesamt.Betrag == 0)
                {
                    throw new ApplicationException(Sprachtools.Translate("Keine auszuführende Aufträge vorhanden!"));
                }

                // A currency other than EUR is allowed only with the general transfer type. The
                // message names the client's currency by WKZ, or by Kurzbez when WKZ is empty.
                if (ucSuchPanel.Auftragswährung.Kurzbez != "EUR" && ucSuchPanel.ÜberweisungsArt != DatensatzHelper.Allgemein)
                {
                    throw new ApplicationException(Sprachtools.Translate("Eine EU-/oder Eilüberweisung ist nur in {0} zulässig",
                        new object[] { user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez }));
                }

                //Ist die Bundeslandnummer  nicht ausgefüllt werden evtl. ein AWV Meldung nicht erstellt
                if (aktZahlParameter.AWVMeldung)
                {
                    // With AWV reporting switched on, both the Bundesland number and the company
                    // number must be non-zero, even when no single payment reaches the reporting
                    // limit.
                    if (aktZahlParameter.Bundeslandnummer == 0 || aktZahlParameter.Firmennummer == 0)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Falls Meldedaten zu den Zahlungen an die Bundesbank weitergeleitet werden sollen\nsind die Bundesland-/und Firmennummer erforderlich."));
                    }
                }

                //Ist eine Prüfung notwendig
                if (aktZahlParameter.AWVMeldung && ucZahlungsbetragGesamt.Betrag > aktZahlParameter.AWVMeldegrenze)
                {
                    // Per-item checks run only when the total exceeds the reporting limit. Each
                    // listed item of the panel's payment type that is neither locked nor hidden is
                    // reloaded by ID.
                    foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
                    {
                        ids = (int[])item.Tag;
                        tmpOP = new OffenePosten(user, ids[0]);
                        if (tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt && !tmpOP.ZahlungGesperrt && !tmpOP.ZahlungAusgeblendet)
                        {
                            // Example: with a limit of 12,500, items of 15,000 and 5,000 give a
                            // total of 20,000. Only the 15,000 item triggers the question, and
                            // only if it has no reporting rows; answering No aborts.
                            if (tmpOP.ZahlungsBetrag > aktZahlParameter.AWVMeldegrenze && tmpOP.AuslandsZV.Meldedatensätze.RowCount == 0)
                            {
                                if (MessageBox.Show(this, Sprachtools.Translate("Die Auslandsüberweisung an den Geschäftspartner '{0}'\nenthält keine Meldesätze.\n" +
                                    "Nach §§ 59ff. Außenwirtschaftsverordnung (AWV) muss in der Regel eine Meldung\n" +
                                    "an die Deutsche Bundesbank erfolgen.\nErstellen Sie ggf. entsprechende Meldesätze.\n\n" +
                                    "Soll der DTAZV-Auftrag ohne Meldeteil erstellt werden?", 
                                    new object[] { tmpOP.Geschäftspartner.Firmenname }), Sprachtools.Translate("Meldepflicht"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    return false;
                                }
                            }
                            // For EU or express transfers every checked item needs a BIC, whatever
                            // its own amount.
                            if (ucSuchPanel.ÜberweisungsArt != DatensatzHelper.Allgemein && string.IsNullOrEmpty(tmpOP.Bankverbindung.SWIFT))
                            {
                                throw new ApplicationException(Sprachtools.Translate("{0}\nBank Identifier Code(BIC) der Bank des Begünstigten ist Pflicht.",
                                    new object[]{tmpOP.Geschäftspartner.Firmenname}));
                            }
                        }
                    }
                }
                return true;
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e, Sprachtools.Translate("DTAZV - Plausibilitätsprüfung"));
                return false;
            }
        }
        #endregion
    }
}
