/*
 * Copies the entries from the form's two tabs (standard posting and open-item posting) into the
 * shared posting object aktBuchung, checks them, and hands it to the matching booking routine.
 * Verbuchen first runs DatenfürBuchung, then the optional recurrence dialog, and then exactly one
 * of StandardBuchungVerbuchen, SaldenvortragsBuchung or OPBuchung, chosen by the selected tab and
 * the posting's origin. KostenstellenBuchen opens the cost-centre dialog and branches into
 * Verbuchen, into Aufteilen after AufteilenPrüfen, or into ValutaBuchen. The open-item button
 * methods prepare the form state that OPBuchung later reads: opBuchungDialogResult, zahlungsart,
 * opBetrag and the remaining amount. FeldCheck, KontoKonstellationPrüfen and ValutaPrüfen mark
 * errors and button states that the posting paths depend on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul;
using FormularModul;
using BelegeModul;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace BuchungModul
{
    #region Klassen Buchungsformular
    /// <summary>
    /// Form für die Dateneingabe
    /// </summary>
    public partial class BuchungFormular : WindowsControlLibrary.FenvitoBaseForm
    {
        #region ControlMethoden

        #region Prüfungen

        #region Daten Aus den Controls
        /// <summary>
        /// Daten Aus den Controls für die Buchung holen
        /// </summary>
        /// <returns>Daten erfolgreich in die Standardbuchung geladen worden oder nicht</returns>
        private bool DatenfürBuchung()
        {
            // Posting is only allowed while the session exists, is active and its current period
            // is not locked. Otherwise a warning is shown, focus moves to the session control of
            // the selected tab, and false is returned without touching aktBuchung. On the standard
            // tab FeldCheck assigns aktSitzung from ucSitzung1 when that control validates.
            if (aktSitzung != null && aktSitzung.Aktiv && !aktSitzung.AktPeriode.Gesperrt)
            {
                try
                {
                    // The selected tab decides which set of controls fills aktBuchung. This branch
                    // does not assign the debit and credit accounts, so the collective-account
                    // check below uses the accounts aktBuchung already holds.
                    if (tcFormular.SelectedTab == tabStandard)//Standardbuchung
                    {
                        aktBuchung.Belegnummer1 = tbBelegNr1.Text;
                        aktBuchung.Belegnummer2 = tbBelegNr2.Text;
                        // The posting date comes from the database connection's clock. The
                        // document date is taken separately from tbBelegdatum below.
                        aktBuchung.BuchungDatum = dbConn.GetDateTime();
                        aktBuchung.Betrag = tbBetrag.Value;
                        // decimal.Parse throws FormatException on empty or non-numeric tax text.
                        // That exception reaches the first catch block and ends in the "wrong
                        // format" warning with a false result. Only the first tax slot is filled
                        // here.
                        aktBuchung.SteuerBetrag[0] = decimal.Parse(tbSteuer.Text);
                        // The original text and the current posting text both receive the same
                        // combo text, so they start out identical.
                        aktBuchung.AusgangBuchText = cobBuchText.Text;
                        aktBuchung.BuchungText = cobBuchText.Text;
                        aktBuchung.Belegdatum = tbBelegdatum.Value;
                        aktBuchung.SitzungID = aktSitzung.SitzungID;
                        // Only a Saldovortrag origin is kept; any other origin becomes Buchung.
                        // Verbuchen reads this value to choose between SaldenvortragsBuchung and
                        // StandardBuchungVerbuchen.
                        aktBuchung.Herkunft = herkunftBuchung == Herkunft.Saldovortrag ? Herkunft.Saldovortrag : Herkunft.Buchung;
                        aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                        aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
                        // The DATEV key is the database key of the selected combo entry, not its
                        // display text.
                        aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey();
                    }
                    else//OPBuchung
                    {
                        // Index 1 of the payment-type combo is bank transfer, anything else is
                        // direct debit. A transfer is paid out, so the personal account is debit
                        // and the general account credit, as in the payment run. Example: for a
                        // transfer to a supplier the supplier is debit and the general account is
                        // credit.
                        if (cobZahlungsart.SelectedIndex == 1)
                        {
                            aktBuchung.KontoSoll = ucPersKonto.Konto;
                            aktBuchung.KontoHaben = ucSachkonto.Konto;
                            zahlungsart = ZahlungsArt.Überweisung;
                        }
                        else
                        {
                            // For a direct debit the personal account goes to debit only when it
                            // is a supplier, and the general account takes the other side.
                            // Example: a customer direct debit puts the general account on debit
                            // and the customer on credit; a supplier direct debit puts the
                            // supplier on debit and the general account on credit.
                            aktBuchung.KontoSoll = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucPersKonto.Konto : ucSachkonto.Konto;
                            aktBuchung.KontoHaben = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucSachkonto.Konto : ucPersKonto.Konto;
                            zahlungsart = ZahlungsArt.Lastschrift;
                        }
                        // A zero payment amount overrides the payment type to Kein after the
                        // accounts are set, whatever the combo shows.
                        if (tbZahlungsbetrag.Value == 0)
                            zahlungsart = ZahlungsArt.Kein;

                        // The posting is linked to the original document only when the
                        // remaining-amount decision is Abbuchen and a current document exists; in
                        // every other case UrBelegID is reset to 0. ZahlungOhneOP sets Abbuchen.
                        if (opBuchungDialogResult == RestbetragDialogResult.Abbuchen && aktBeleg!=null)
                        {
                            aktBuchung.UrBelegID = aktBeleg.ID;
                        }
                        else
                        {
                            aktBuchung.UrBelegID = 0;
                        }

                        aktBuchung.Belegnummer1 = tbBeleg1.Text;
                        aktBuchung.Belegnummer2 = tbBeleg2.Text;
                        aktBuchung.BuchungDatum = dbConn.GetDateTime();
                        aktBuchung.Betrag = tbZahlungsbetrag.Value;
                        aktBuchung.AusgangBuchText = cobBuText.Text;
                        aktBuchung.BuchungText = cobBuText.Text;
                        aktBuchung.Belegdatum = dateBeleg.Value;
                        aktBuchung.SitzungID = aktSitzung.SitzungID;
                        aktBuchung.Herkunft = Herkunft.OffPosten;
                        aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                        // The discount flag is derived from the amount. Example: a discount of
                        // 2.50 gives SkontoEin true and SkontoBetrag 2.50; a discount of 0 turns
                        // the flag off.
                        aktBuchung.SkontoEin = tbSkonto.Value != 0;
                        aktBuchung.SkontoBetrag = tbSkonto.Value;
                        aktBuchung.AktStSchl = ucStSchl2.Steuerschlüssel;
                    }
                    //Sammelkonten dürfen nicht für direkte Buchungen genutzt werden
                    if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Sammelkonto
                        || aktBuchung.KontoHaben.Funktion == KontoFunktion.Sammelkonto)
                        throw new ApplicationException(Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));

                    return true;
                }
                catch (FormatException)
                {
                    // FormatException is caught before the general handler so that parse errors
                    // get their own translated message.
                    MessageBox.Show(Sprachtools.Translate("Eingabe hat falsche Format"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (tcFormular.SelectedTab == tabStandard)
                    ucSitzung1.setFocus();
                else
                    ucSitzung2.setFocus();
                return false;
            }
        }
        #endregion

        #region Verbuchen
        /// <summary>
        /// Daten aus den Controls auslesen und an die Buchung übergeben
        /// und die Verbuchung starten
        /// </summary>
        /// <returns>Buchung wurde mit Erfolg durchgeführt oder wurde abgebrochen</returns>
        private bool Verbuchen()
        {
            // The control data must be copied first, so that the recurrence dialog and the booking
            // routines see the current entries.
            if (!DatenfürBuchung())
                return false;
            // The recurrence dialog runs only when the periodic checkbox is ticked. If the dialog
            // is cancelled or its settings are rejected, nothing is posted.
            if (cbPeriodischbuchen.Checked && !PeriodischVerbuchen(aktBuchung))
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Fehler in der Buchung aufgetreten bitte Systemadministrator verständigen!"));
                return false;
            }

            // Short-circuit evaluation makes exactly one booking routine run. Standard tab with
            // origin Buchung runs StandardBuchungVerbuchen. Standard tab with Saldovortrag runs
            // SaldenvortragsBuchung. The OP tab runs OPBuchung with the remaining-amount decision,
            // the payment type, the remaining amount and bezahlt. A false result from that
            // routine, or any other tab, gives the error notification.
            if ((tcFormular.SelectedTab == tabStandard
                && ((aktBuchung.Herkunft == Herkunft.Buchung && aktBuchung.StandardBuchungVerbuchen())
                    || (aktBuchung.Herkunft == Herkunft.Saldovortrag && aktBuchung.SaldenvortragsBuchung())))
                || (tcFormular.SelectedTab == tabOP && aktBuchung.OPBuchung(opBuchungDialogResult, zahlungsart, tbRestbetrag.Betrag, bezahlt)))
                {
                    // After a successful posting both posting buttons are disabled, so the same
                    // entries cannot be posted a second time from this state.
                    buStBuchen.Enabled = false;
                    buOPBuchen.Enabled = false;
                    return true;
                }
            else
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Fehler in der Buchung aufgetreten bitte Systemadministrator verständigen!"));
                return false;
            }
        }
        #endregion

        #region KostenstellenBuchen
        /// <summary>
        /// Prüft ob Kostenstellenbuchungen die eigetragen wurden
        /// ordnungsgemäß sind bzw. ob die Buchung nur mit der
        /// Hauptkostenstelle durchgeführt wird.
        /// </summary>
        /// <returns></returns>
        private bool KostenstellenBuchen()
        {
            bool buchungOK = false;
            // The cost-centre dialog receives the user, the cost-centre and cost-unit switches
            // from the parameters, and the current posting.
            KSTbuchen KST = new KSTbuchen(user, fibuParameter.KSTRechnung, fibuParameter.KTRRechnung, aktBuchung);

            // ResultSet is only read when the dialog returns OK. Any ResultSet value other than
            // the three handled ones leaves buchungOK false.
            if (KST.ShowDialog() == DialogResult.OK)
            {
                if (KST.ResultSet == ResultSetTyp.Verbuchen)
                {
                    buchungOK = Verbuchen();
                    KST.Close();
                }
                else if (KST.ResultSet == ResultSetTyp.Aufteilen)
                {
                    // AufteilenPrüfen sets buAufteilen.Enabled, and that button state is read
                    // right away as the decision whether splitting is possible.
                    AufteilenPrüfen();
                    if (buAufteilen.Enabled)
                    {
                        // The result of DatenfürBuchung only decides whether the rough tax is
                        // calculated; Aufteilen is called either way.
                        if (DatenfürBuchung())
                        {
                            //Grobesteuerstzungen für die normale Buchung kalkulieren
                            //und anzeigen
                            aktBuchung.SteuernErmitteln(tbBetrag.Value);
                        }
                        buchungOK = Aufteilen();
                        KST.Close();
                    }
                    else
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Betrag kann nicht aufgeteilt werden!"));
                    }
                    KST.Close();
                }
                else if (KST.ResultSet == ResultSetTyp.Valuta)
                {
                    if (DatenfürBuchung())
                    {
                        // The flag is set before ValutaBuchen so that ValutaBuchenDialog is told
                        // it was reached through the cost-centre dialog.
                        kSTBuchenDialogAufgerufen = true;
                        buchungOK = ValutaBuchen();
                        KST.Close();
                    }
                    else
                    {
                        KST.Close();
                    }
                }

            }
            else
            {
                // When the dialog is cancelled, focus returns to the amount and the standard
                // posting button is enabled again.
                tbBetrag.Focus();
                buStBuchen.Enabled = true;
                kSTBuchenDialogAufgerufen = false;
                buchungOK = false;
            }
            KST.Dispose();
            // The flag always ends equal to the outcome, so a failed foreign-currency posting
            // clears the true value set before ValutaBuchen.
            kSTBuchenDialogAufgerufen = buchungOK;
            return buchungOK;
        }
        #endregion

        #region AufteilungsDaten ermitteln
        /// <summary>
        /// Ermittelt, ob die eingegebenen
        /// Konten aufgeteilt werden können.
        /// </summary>
        private void AufteilenPrüfen()
        {
            // The tax key is copied before AufteilenBuchen is built from aktBuchung. The accounts
            // passed in come straight from the standard tab's account controls.
            aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
            aktAufteilen = new AufteilenBuchen(aktBuchung, ucKontoSoll.Konto, ucKontoHaben.Konto);
            // Only the result of AufteilenBuchen.AufteilenPrüfen with the accounting parameters
            // decides the split button's state.
            if (aktAufteilen.AufteilenPrüfen(fibuParameter))
            {
                buAufteilen.Enabled = true;
            }
            else
            {
                buAufteilen.Enabled = false;
            }
        }
        #endregion

        #region PeriodischeVerbuchen
        /// <summary>
        /// Zeigt das Dialogformular für die periodische
        /// Verbuchung an.
        /// </summary>
        /// <returns></returns>
        private bool PeriodischVerbuchen(Standardbuchung aktBuchung)
        {
            // Each call here passes the form's aktBuchung, so the recurrence settings land on the
            // posting that is about to be booked.
            PeriodischVBDialog periodischVBDialog = new PeriodischVBDialog(user, aktBuchung);
            if (periodischVBDialog.ShowDialog() == DialogResult.OK)
            {
                // Three setting combinations are rejected: repetition with a non-zero instalment
                // count, no repetition with a count of zero or less, and no repetition without an
                // end date. Open-ended repetition therefore needs AnzRaten 0, and limited
                // repetition needs a positive count plus an end date. Example: Wiederholung false,
                // AnzRaten 12 and an end date set is accepted.
                if ((periodischVBDialog.Wiederholung && periodischVBDialog.AnzRaten != 0) 
                    || (!periodischVBDialog.Wiederholung && periodischVBDialog.AnzRaten <= 0) 
                    || (!periodischVBDialog.Wiederholung && periodischVBDialog.DatumEnde == null))
                {
                    return false;
                }
                else
                {
                    // These settings are written to the posting only after the dialog returned OK
                    // and the settings passed the check above.
                    aktBuchung.PeriodischVerbuchen = true;
                    aktBuchung.DatumletzteBuchung = periodischVBDialog.DatumEnde;
                    aktBuchung.AnzWiederholungen = periodischVBDialog.AnzRaten;
                    aktBuchung.WiederkehrendeZBEDID = periodischVBDialog.Zahlungsbedingung.ID;
                    // OhneEndZeitpunkt takes the dialog's Wiederholung value, which the check above
                    // also used.
                    aktBuchung.OhneEndZeitpunkt = periodischVBDialog.Wiederholung;
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Aufteilen
        /// <summary>
        /// Zeigt das Dialogformular für das Aufteilen
        /// der eingegebenen Beträge an.
        /// </summary>
        /// <returns></returns>
        private bool Aufteilen()
        {
            // The amount control has to validate first. If it does not, the method returns false
            // without any message.
            if (tbBetrag.ValidateAndAcceptChanges())
            {
                if (cbPeriodischbuchen.Checked && !PeriodischVerbuchen(aktBuchung))
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Fehler in der Buchung aufgetreten bitte Systemadministrator verständigen!\nKeine Änderungen vorgenommen!"));
                    return false;
                }
                // The split type from the parameters chooses the rule. For UmsatzAufteilen, one
                // side must be a VAT or an input-tax account. For any other type, at least one
                // side must be a general-ledger account.
                if (fibuParameter.AufteilungBuchung == AufteilungsTyp.UmsatzAufteilen)
                {
                    if (ucKontoHaben.Konto.Funktion != KontoFunktion.Mehrwertst && ucKontoHaben.Konto.Funktion != KontoFunktion.Vorst
                        && ucKontoSoll.Konto.Funktion != KontoFunktion.Mehrwertst && ucKontoSoll.Konto.Funktion != KontoFunktion.Vorst)
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich. Bitte prüfen Sie ob es um eine Umsatzbuchung handelt."));
                        return false;
                    }
                }
                else
                {
                    if (ucKontoSoll.Konto.KontoArt != KontoArt.Sachkonto && ucKontoHaben.Konto.KontoArt != KontoArt.Sachkonto)
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich."));
                        return false;
                    }
                }
                // An empty amount stops the split with a prompt to enter the amount.
                if (tbBetrag.Text != "")
                {
                    aktBuchung.Betrag = Decimal.Parse(tbBetrag.Text);
                }
                else
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte erst Betrag eingeben!"));
                    return false;
                }
                //ermitteln diese Steuerart auch als Grobeinsteuerung für die Anzeige der "normalen" Buchungsmaske
                aktBuchung.SteuernErmitteln(tbBetrag.Value);
                tbSteuer.Value = aktBuchung.SteuerBetrag[0];
                //Hier die Before Edit Werte und das Konto an die normale Buchung übertragen
                DatenfürBuchung();
                // aktBuchung is passed by reference, so the split dialog can replace the form's
                // posting instance.
                AufteilenBuchenDialog aufteilenBuchenDialog = new AufteilenBuchenDialog(ref aktBuchung, aktAufteilen, fibuParameter);
                // Only an OK from the split dialog closes this form with OK. The method returns
                // true whether the split dialog was confirmed or cancelled.
                if (aufteilenBuchenDialog.ShowDialog() == DialogResult.OK)
                    this.DialogResult = DialogResult.OK;
                return true;

            }
            return false;

        }
        #endregion

        #region ValutaBuchen
        /// <summary>
        /// Zeigt das Dialogformular für die Eingabe von Valutageschäften an
        /// </summary>
        /// <returns>Buchungsergegbnis erfolgreich gestartet oder fehlgeschlagen</returns>
        private bool ValutaBuchen()
        {
            // The button state set by ValutaPrüfen is the gate for foreign-currency posting.
            if (!buValuta.Enabled)
                return false;

            try
            {                
                //ermitteln diese Steuerart auch als Grobeinsteuerung für die Anzeige der "normalen" Buchungsmaske
                aktBuchung.SteuernErmitteln(tbBetrag.Value);
                tbSteuer.Value = aktBuchung.SteuerBetrag[0];
                //prüben ob der Wert übereinstimmt
                if (!tbBetrag.ValidateAndAcceptChanges() || tbBetrag.Value == 0)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte erst Betrag eingeben!"));
                    return false;
                }
                if (!DatenfürBuchung())
                    return false;
                // The dialog is told whether it was reached through the cost-centre dialog, using
                // the flag KostenstellenBuchen sets.
                ValutaBuchenDialog vBuchenDlg = new ValutaBuchenDialog(user, aktBuchung, kSTBuchenDialogAufgerufen);
                if (vBuchenDlg.ShowDialog() == DialogResult.OK)
                {

                    // The posting only starts after a Yes; a No returns focus to the amount and
                    // gives false.
                    DialogResult dlgResult = MessageBox.Show(this, Sprachtools.Translate("Buchung starten?"), Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.Yes)
                    {
                        // Both branches post with StandardBuchungVerbuchen, whatever the posting's
                        // origin. With the periodic checkbox ticked, the recurrence dialog must
                        // accept first. After a successful posting the form calls Neu.
                        if (cbPeriodischbuchen.Checked)
                        {
                            if (PeriodischVerbuchen(aktBuchung))
                            {
                                if (aktBuchung.StandardBuchungVerbuchen())
                                {
                                    this.Neu();
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else
                        {
                            if (aktBuchung.StandardBuchungVerbuchen())
                            {
                                this.Neu();
                                return true;
                            }
                            return false;
                        }
                    }
                    else
                    {
                        tbBetrag.Focus();
                        return false;
                    }
                }

                return true;
            }
            catch (System.Exception exp)
            {
                // Any exception is reported through the notification service and ends in false.
                FenvitoEvents.Notification(exp);
                return false;
            }
        }
        #endregion

        #region ValutaPrüfen
        /// <summary>
        /// Prüft ob Konten Sachkonten bzw. Geldkonten sind und setzt
        /// je nachdem den Button Enabled oder setzt ihn auf Disabled
        /// </summary>
        private void ValutaPrüfen()
        {
            // The foreign-currency button is enabled only if the pair is not two general-ledger
            // accounts and neither side is a cash account. Example: a customer on debit and a
            // revenue account on credit enables it. A bank account on either side, or two
            // general-ledger accounts, disables it.
            buValuta.Enabled = ((ucKontoSoll.Konto.KontoArt == KontoArt.Sachkonto
                && ucKontoHaben.Konto.KontoArt == KontoArt.Sachkonto)
                || ucKontoSoll.Konto.Funktion == KontoFunktion.Geldkonto
                || ucKontoHaben.Konto.Funktion == KontoFunktion.Geldkonto) ? false : true;
        }
        #endregion

        #region KontenKonstellation prüfen
        /// <summary>
        /// Prüfung, ob die suaggewählte Kontenkonstellation die Festschreibe
        /// Konto - Konstellation besezt. Ist dies der Fall wird das AufteilungsDialogformular
        /// nicht angeboten.
        /// </summary>
        /// <returns>gültige KontenKonstellation oder nicht</returns>
        private bool KontoKonstellationPrüfen()
        {
            // With a missing account the method returns false at once, leaving kontenKonstellation
            // and the error markers as they were.
            if (aktBuchung.KontoSoll == null || aktBuchung.KontoHaben == null)
                return false;

            // The flag starts true and each rule can only clear it, so the result is the logical
            // AND of all rules that apply.
            kontenKonstellation = true;

            // For opening balances, a supplier must be paired with SaldenvortragLikonto and a
            // customer with SaldenvortragKukonto. Two general-ledger accounts need at least one of
            // them to be SaldenvortragSKkonto. Example: a customer on debit with
            // SaldenvortragKukonto on credit passes.
            if (herkunftBuchung == Herkunft.Saldovortrag)
            {
                //bei Saldenvorträge spezielle Konstellations prüfungen
                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant
                    && !aktBuchung.KontoHaben.Vergleich(fibuParameter.SaldenvortragLikonto))
                {
                    kontenKonstellation = false;
                }
                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant
                    && !aktBuchung.KontoSoll.Vergleich(fibuParameter.SaldenvortragLikonto))
                {
                    kontenKonstellation = false;
                }
                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde
                    && !aktBuchung.KontoHaben.Vergleich(fibuParameter.SaldenvortragKukonto))
                {
                    kontenKonstellation = false;
                }
                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde
                    && !aktBuchung.KontoSoll.Vergleich(fibuParameter.SaldenvortragKukonto))
                {
                    kontenKonstellation = false;
                }
                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto
                    && aktBuchung.KontoSoll.KontoArt == KontoArt.Sachkonto
                        && (!aktBuchung.KontoSoll.Vergleich(fibuParameter.SaldenvortragSKkonto)
                        && !aktBuchung.KontoHaben.Vergleich(fibuParameter.SaldenvortragSKkonto)))
                {
                    kontenKonstellation = false;
                }
            }
            else
            {
                //Mehrwertsteuer Konto darf nicht auf den Soll und umgekehrt Haben sein
                //Mehrwertsteuerkonto darf nicht mit dem Lieferantenkonto im Haben einer
                //OP- Buchung besetzt sein wenn das Mehrwertsteuerkonto im Soll ist
                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Mehrwertst
                    && aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
                {
                    kontenKonstellation = false;
                }
                // A personal account on debit is rejected in two cases: a supplier with a VAT
                // account on credit, or a customer with an input-tax account on credit.
                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Personkonto)
                {
                    if ((aktBuchung.KontoHaben.Funktion == KontoFunktion.Mehrwertst
                        && aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant)
                        || (aktBuchung.KontoHaben.Funktion == KontoFunktion.Vorst
                        && aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde))
                    {
                        kontenKonstellation = false;
                    }
                }
                //Vorsteuerkonto darf nicht auf den Haben und umgekehrt Soll sein
                //Vorsteuerkonto darf nicht mit dem Kundenkonto im Soll einer
                //OP- Buchung besetzt sein wenn das Vorsteuerkonto im Haben ist
                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Vorst
                    && aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
                {
                    kontenKonstellation = false;
                }
                //Kundenkonto dürfen in der Haben Spalte kein Lieferantenkonto und umgekehrt auftreten
                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde
                    && aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
                {
                    kontenKonstellation = false;
                }
                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant
                    && aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
                {
                    kontenKonstellation = false;
                }
            }
            // Both account controls always get the same marker, either both set or both cleared.
            if (!kontenKonstellation)
            {
                errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
                errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
            }
            else
            {
                errorProvider1.SetError(ucKontoSoll, "");
                errorProvider1.SetError(ucKontoHaben, "");
            }
            return kontenKonstellation;
        }
        #endregion

        #region FeldChecks
        /// <summary>
        /// Prüft Pflichtfelder
        /// </summary>
        /// <returns></returns>
        public bool FeldCheck()
        {
            // Every check runs instead of stopping at the first failure, so all missing fields are
            // marked at once. Fields that are filled are not cleared here.
            bool result = true;
            if (tcFormular.SelectedTab == tabStandard)
            {
                if (ucKontoSoll.Konto == null)
                {
                    errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                if (ucKontoHaben.Konto == null)
                {
                    errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                if (cobBuchText.Text == "")
                {
                    errorProvider1.SetError(cobBuchText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                // The session control has to validate and hold a session. Only then is aktSitzung
                // taken from it, and this happens only on the standard tab.
                if (!ucSitzung1.ValidateAndAcceptChanges() || ucSitzung1.Sitzung == null)
                {
                    errorProvider1.SetError(ucSitzung1, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                    result = false;
                }
                else
                    aktSitzung = ucSitzung1.Sitzung;
            }
            // This is a separate check rather than an else branch. Only one tab can be selected,
            // so at most one block runs.
            if (tcFormular.SelectedTab == tabOP)
            {
                if (ucPersKonto.Konto == null)
                {
                    errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                if (ucSachkonto.Konto == null)
                {
                    errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                if (cobBuText.Text == "")
                {
                    errorProvider1.SetError(cobBuText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    result = false;
                }
                if (!ucSitzung2.ValidateAndAcceptChanges() || ucSitzung2.Sitzung == null)
                {
                    errorProvider1.SetError(ucSitzung2, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Feldinhalt wird markiert (true) oder unmarkiert (false)
        /// </summary>
        /// <param name="container"></param>
        /// <param name="markieren"></param>
        private void FelderMarkieren(Control container, bool markieren)
        {
            // The method walks the control tree recursively. Empty combo boxes and text boxes are
            // marked only when markieren is true; otherwise their marker is cleared. Each
            // container is cleared after its children.
            foreach (Control con in container.Controls)
            {
                if (con is ComboBox || con is TextBox)
                {
                    if (con.Text == "" && markieren != false)
                        errorProvider1.SetError(con, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    else
                        errorProvider1.SetError(con, "");
                }
                if (con.Controls.Count > 0)
                {
                    FelderMarkieren(con, markieren);
                    errorProvider1.SetError(con, "");
                }
            }
        }

        /// <summary>
        /// Methode zum Prüfen aller Controls
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private bool ValidateAllControlsError(Control c)
        {
            // The walk is depth-first and stops at the first IValidatableControl that fails,
            // propagating false upward. Controls visited before that point have their markers
            // cleared; the failing control keeps the state its own validation left.
            foreach (Control con in c.Controls)
            {
                if (con is IValidatableControl)
                {
                    if (!((IValidatableControl)con).ValidateAndAcceptChanges())
                        return false;
                    errorProvider1.SetError(con, "");
                }
                else
                {
                    errorProvider1.SetError(con, "");
                }

                if (!ValidateAllControlsError(con))
                    return false;
                errorProvider1.SetError(con, "");
            }
            return true;
        }

        #endregion
        #endregion

        #region BuButtons Methoden
        #region Zahlung ohne OP
        /// <summary>
        /// Zehlung ohne Offenen Posten zahlen und den im Formular befindlichen Betrag
        /// auch sofort verbuchen
        /// </summary>
        public void ZahlungOhneOP()
        {
            // The method needs the button to be enabled, an amount in the text box and a chosen
            // personal account.
            if (!buOhneOP.Enabled)
                return;
            if (tbZahlungsbetrag.Text == "" || ucPersKonto.Konto == null || ucSachkonto == null)
                return;
            tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
            aktOP = null;                       //Zahlung nach einer anderen Zahlung freigeben 
            // The open items already attached to the posting are removed, so an earlier selection
            // is not booked with this payment.
            if (aktBuchung != null)
                aktBuchung.OPs.Clear();
            buBearbeiten.Enabled = false;
            buOhneOP.Enabled = false;
            buSkonto.Enabled = false;
            dateFällig.Protected = false;
            ucProforma.Protected = false;
            gbOPInfo.Text = Sprachtools.Translate("Eingaben für die Bildung eines neuen Offenen Postens");
            gbOPInfo.ForeColor = Color.Blue;
            // The sign of the new open item follows the account type. Example: a payment of 100
            // gives opBetrag 100 for a customer and -100 for any other personal account.
            if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
            {
                opBetrag = tbZahlungsbetrag.Value;
            }
            else
            {
                opBetrag = -(tbZahlungsbetrag.Value);
            }
            skonto = 0;
            tbRestbetrag.Betrag = 0;
            extended = true;            //ErweiterungsPanel wird nach unten fahren
            // The expander's click handler is called directly with null arguments after extended
            // has been set.
            buErweiternOP_Click(null, null);
            tbSkonto.Protected = true;
            // With Abbuchen, DatenfürBuchung links UrBelegID to the current document if one
            // exists.
            opBuchungDialogResult = RestbetragDialogResult.Abbuchen;
            dateFällig.Value = dateBeleg.Value;
            // The posting text is built from the account type, the account number and the absolute
            // payment amount.
            cobBuText.Text = Sprachtools.Translate("Zahlung ohne OP / {0}{1} / {2}", ucPersKonto.Konto.KontoArt, ucPersKonto.Konto.KontoNr, Math.Abs(tbZahlungsbetrag.Value));
            ucProforma.Focus();
        }
        #endregion

        #region TeilZahlung
        /// <summary>
        /// Eine Zahlung die nur einen Teil des Offenen Posten bezahlt.
        /// Der verbleibende Rest wird als neuer offener Posten übernommen
        /// </summary>
        public void TeilZahlung()
        {
            DialogResult result = MessageBox.Show(Sprachtools.Translate("Soll der Restbetrag wirklich weiterhin als OP bestehen bleiben?"), Sprachtools.Translate("Achtung"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only a Yes stores RestbetragDialogResult.Yes and runs BuchenPrüfen. If BuchenPrüfen
            // succeeds, the form closes with OK.
            if (result == DialogResult.Yes)
            {
                opBuchungDialogResult = RestbetragDialogResult.Yes;
                if (BuchenPrüfen())
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }
        #endregion

        #region OPSuchen
        /// <summary>
        /// Methode um OP  für eine Zahlung zu suchen
        /// </summary>
        public void OPSuchen()
        {
            // Without listed open items or a personal account there is nothing to search.
            if (opSuchPanel.OPListView.Items.Count == 0 || ucPersKonto.Konto == null)
                return;
            //Selektierungen in der OPListView wieder aufheben
            for (int k = 0; k < opSuchPanel.OPListView.Items.Count; k++)
            {
                opSuchPanel.OPListView.Items[k].Focused = false;
                opSuchPanel.OPListView.Items[k].Selected = false;
            }
            opSuchPanel.OPListView.Focus();
            //Die verschiedenen OP des Kontos suchen für die Ermittlung des Zahlungsbetrages
            for (int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
            {
                opSuchPanel.OPListView.Items[i].Focused = true;
                opSuchPanel.OPListView.Items[i].Selected = true;
                if (tbRestbetrag.Betrag == 0)               //es ist kein Restbetrag mehr vorhanden
                    return;
                if (i + 1 < opSuchPanel.OPListView.Items.Count)
                {
                    opSuchPanel.OPListView.Items[i].Focused = false;
                    opSuchPanel.OPListView.Items[i].Selected = false;
                }
            }
        }
        #endregion

        #region SkontoEinAus
        /// <summary>
        /// Methode um den Skontobetrag zu korrigieren
        /// </summary>
        public void SkontoEinAus()
        {
            // Discount editing needs an enabled button, edit mode and a current open item.
            if (buSkonto.Enabled && editiermodus && aktOP != null)
            {
                if (opSuchPanel.OPListView.SelectedItems.Count > 1)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen offenen Posten aus!"));
                    return;
                }
                extended = true;                    //ErweiterungsPanel wird nach unten fahren
                buErweiternOP_Click(null, null);
                // Selections of more than one item returned above, so this expression is false
                // here and the discount box becomes editable.
                tbSkonto.Protected = (opSuchPanel.OPListView.SelectedItems.Count > 1);
                gbOPInfo.Text = Sprachtools.Translate("Skontobetragsbearbeitung. Die Korrektur der Umsatzsteuer und des Erlöses wird automatisch durchgeführt");
                gbOPInfo.ForeColor = Color.Blue;
                // The box is loaded with the discount deduction of the current open item, so the
                // correction starts from the stored value.
                tbSkonto.Value = aktOP.SkontoAbzug;
                tbSkonto.Focus();
            }
        }
        #endregion

        #endregion
        #endregion
    }
    #endregion
}
