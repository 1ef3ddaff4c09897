/*
 * Validates the debit/credit account pair and the required fields of a booking form, then prepares
 * split, value-date and periodic bookings and the open-item payment on the second tab. Entering
 * the amount field runs the checks: it validates the booking group, runs FeldCheck (which sets
 * aktSitzung), rebuilds aktAufteilen and enables the split, value-date, tax and save buttons.
 * Aufteilen later reads aktSitzung and passes that same aktAufteilen to its dialog, so it relies
 * on those earlier steps. On the open-item side, opBetrag, skonto, extended and
 * opBuchungDialogResult are shared fields. ZahlungOhneOP, SkontoEinAus and RestbetragAusrechnen
 * write them and use them to compute the remainder shown in tbRestbetrag.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;


using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;


using Stammdaten;
using FiBuModul;

using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using ReWeModul.Sitzung;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Kostenstelle;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace BuchungModul
{
    public partial class StandardbuchungFormular : ZephirBaseForm
    {
        #region AufteilenPrüfen()
        /// <summary>
        /// Prüft, ob eine Aufteilungsbuchung möglich ist und aktiviert/deaktiviert den Button entsprechend.
        /// </summary>
        private void AufteilenPrüfen()
        {
            // Copies the tax key from its control into the booking before the check. A new
            // AufteilenBuchen is built on every call, and Aufteilen hands this same instance to
            // its dialog.
            aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
            aktAufteilen = new AufteilenBuchen(aktBuchung, ucKontoSoll.Konto, ucKontoHaben.Konto);
            if (aktAufteilen.AufteilenPrüfen(fibuParameter))
                buAufteilen.Enabled = true;
            else
                buAufteilen.Enabled = false;
        }
        #endregion
        #region PeriodischVerbuchen(Buchung aktBuchung)
        /// <summary>
        /// Stellt die Werte für die periodischen Buchung bereit
        /// und legt das Enddatum für die wiederkehrende Buchung fest.
        /// </summary>
        /// <param name="aktBuchung">aktuelle Buchung</param>
        /// <returns>bool</returns>
        private bool PeriodischVerbuchen(Standardbuchung aktBuchung)
        {
            // Modal dialog; its values are read only after it closes.
            PeriodischVBDialog dialog = new PeriodischVBDialog(user, aktBuchung);
            dialog.ShowDialog();
            
            if (dialog.DialogResult == DialogResult.OK)
            {
                // Rejects inconsistent input. With Wiederholung (no end date) the instalment count
                // must be 0. Without it, a positive count and an end date are required. Example:
                // Wiederholung with AnzRaten 3 returns false; no Wiederholung with AnzRaten 12 and
                // an end date is accepted.
                if ((dialog.Wiederholung && dialog.AnzRaten != 0)
                    || (!dialog.Wiederholung &&
                    (dialog.AnzRaten <= 0 || dialog.DatumEnde == null)))
                {
                    return false;
                }
                // The periodic fields are written to the booking only once the check above passes,
                // so a false return leaves them unchanged by this method.
                aktBuchung.PeriodischVerbuchen = true;
                aktBuchung.DatumletzteBuchung = dialog.DatumEnde;
                aktBuchung.AnzWiederholungen = dialog.AnzRaten;
                aktBuchung.WiederkehrendeZBEDID = dialog.Zahlungsbedingung.ID;
                // OhneEndZeitpunkt takes the dialog's choice, which the check above also used.
                aktBuchung.OhneEndZeitpunkt = dialog.Wiederholung;
                return true;
            }
            // Cancel counts as failure, and callers then stop booking.
            return false;
        }
        #endregion
        #region Aufteilen()
        /// <summary>
        /// Startet Aufteilungsbuchung. Dazu muss ergänzende Angaben zur Buchung gemacht werden.
        /// </summary>
        /// <returns>bool</returns>
        bool Aufteilen()
        {
            // In the last month of the prior year, or while the year-end closing is provisional, a
            // split is refused if either account has Saldoübernahme set.
            if (aktSitzung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr
                || aktSitzung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
            {
                if (ucKontoHaben.Konto.Saldoübernahme
                    || ucKontoSoll.Konto.Saldoübernahme)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung im Vorjahr ist nicht möglich!"));
                    return false;
                }
            }
            
            // A failed amount validation aborts without a message of its own here.
            if(!tbBetrag.ValidateAndAcceptChanges())
                return false;

            // Periodic settings are collected before the account checks below. If those checks
            // later fail, the settings already written stay on aktBuchung.
            if (cbPeriodischbuchen.Checked && !PeriodischVerbuchen(aktBuchung))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Fehler in der Buchung aufgetreten bitte Systemadministrator verständigen!\nKeine Änderungen vorgenommen!"));
                return false;
            }

            // The rule depends on the FiBu parameter. With UmsatzAufteilen, at least one side must
            // be a VAT or input-tax account. Otherwise, at least one side must be a general ledger
            // account.
            if (fibuParameter.AufteilungBuchung == AufteilungsTyp.UmsatzAufteilen)
            {
                if (ucKontoHaben.Konto.Funktion != KontoFunktion.Mehrwertst
                    && ucKontoHaben.Konto.Funktion != KontoFunktion.Vorst
                    && ucKontoSoll.Konto.Funktion != KontoFunktion.Mehrwertst
                    && ucKontoSoll.Konto.Funktion != KontoFunktion.Vorst)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich. Bitte prüfen Sie ob es um eine Umsatzbuchung handelt."));
                    return false;
                }
            }
            else
            {
                if (ucKontoSoll.Konto.KontoArt != KontoArt.Sachkonto
                    && ucKontoHaben.Konto.KontoArt != KontoArt.Sachkonto)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich."));
                    return false;
                }
            }

            // decimal.Parse uses the current culture. An empty amount aborts with a prompt.
            if (tbBetrag.Text != "")
            {
                aktBuchung.Betrag = decimal.Parse(tbBetrag.Text);
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte erst Betrag eingeben!"));
                return false; 
            }
            // Tax is computed from the validated amount, and only the first entry of SteuerBetrag
            // is shown in the tax field.
            aktBuchung.SteuernErmitteln(tbBetrag.Value);
            tbSteuer.Value = aktBuchung.SteuerBetrag[0];

            if (DatenfürBuchung())
            {
                // aktBuchung is passed by ref, so the dialog may replace the form's booking
                // instance.
                AufteilenBuchenDialog Dlg = new AufteilenBuchenDialog(ref aktBuchung, aktAufteilen, fibuParameter);
                // On OK the list is refreshed and the form reset via Neu. A cancelled dialog still
                // returns true, because the preparation succeeded.
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    UpdateListViewNeu();
                    Neu();
                }
                return true;
            }
            else
                return false;

        }
        #endregion
        #region ValutaBuchen()
        /// <summary>
        /// Getrennte Buchung für Soll und Haben.
        /// </summary>
        /// <returns>bool</returns>
        private bool ValutaBuchen()
        {
            // The button state set by ValutaPrüfen also guards keyboard or other callers.
            if (!buValuta.Enabled || aktBuchung == null) return false;
            try
            {
                // Tax is computed before the amount is validated. A zero amount is then rejected
                // with a prompt.
                aktBuchung.SteuernErmitteln(tbBetrag.Value);
                tbSteuer.Value = aktBuchung.SteuerBetrag[0];
                if (!tbBetrag.ValidateAndAcceptChanges() || tbBetrag.Value == 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte erst Betrag eingeben!"));
                    return false;
                }
                if (DatenfürBuchung())
                {
                    // Opens the value-date dialog only after DatenfürBuchung succeeds.
                    ValutaBuchenDialog Dlg = new ValutaBuchenDialog(user, aktBuchung, kSTBuchenDialogAufgerufen);
                    if (Dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Nothing is booked unless the user confirms with Yes.
                        DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Buchung starten?"), Sprachtools.Translate("Achtung"),
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            if (cbPeriodischbuchen.Checked)
                            {
                                // Periodic settings must be accepted before
                                // StandardBuchungVerbuchen runs. A failure of either returns false
                                // and leaves the form as it is.
                                if (PeriodischVerbuchen(aktBuchung))
                                {
                                    if (aktBuchung.StandardBuchungVerbuchen())
                                    {
                                        UpdateListViewNeu();
                                        Neu();
                                    }
                                    else
                                        return false;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (aktBuchung.StandardBuchungVerbuchen())
                                {
                                    UpdateListViewNeu();
                                    Neu();
                                }
                                else
                                    return false;
                            }
                        }
                        else
                        {
                            // Answering No is not an error: focus returns to the amount and the
                            // result is true.
                            tbBetrag.Focus();
                            return true;
                        }
                    }
                    // Also reached when the value-date dialog is cancelled, which still counts as
                    // success.
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Any exception during the value-date booking is shown to the user and reported as
                // false.
                ZephirEvents.Notification(ex);
                return false;
            }
        }
        #endregion
        #region ValutaPrüfen()
        /// <summary>
        /// Prüft, ob eine Valutabuchung vorliegt.
        /// </summary>
        private void ValutaPrüfen()
        {
            // Enabled only when at least one side is not a general ledger account and neither side
            // is a money account. Example: customer against a revenue Sachkonto enables it;
            // customer against a Geldkonto, or two Sachkonten, disables it.
            buValuta.Enabled = (ucKontoSoll.Konto.KontoArt != KontoArt.Sachkonto ||
                                ucKontoHaben.Konto.KontoArt != KontoArt.Sachkonto) &&
                                ucKontoSoll.Konto.Funktion != KontoFunktion.Geldkonto &&
                                ucKontoHaben.Konto.Funktion != KontoFunktion.Geldkonto;
        }
        #endregion
        #region KontoKonstellationPrüfen()

        /// <summary>
        /// Checks whether the debit/credit pairing is allowed. The result goes into the field
        /// kontenKonstellation and both account controls are marked or cleared. If either account
        /// is missing, it returns false without touching the field or the marks.
        /// </summary>
        private bool KontoKonstellationPrüfen()
        {
            if (aktBuchung.KontoSoll == null || aktBuchung.KontoHaben == null)
                return false;

            // Starts as allowed and each rule can only set it to false, so every rule is evaluated
            // and their order does not matter.
            kontenKonstellation = true;

            // For carry-forward bookings, a supplier or customer account must face the matching
            // carry-forward account from the FiBu parameters. Example: debit customer with credit
            // SaldenvortragKukonto passes.
            if (herkunftBuchung == Herkunft.SALDENVORTRAG)
            {
                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragLikonto))
                    kontenKonstellation = false;

                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragLikonto))
                    kontenKonstellation = false;

                if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragKukonto))
                    kontenKonstellation = false;

                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragKukonto))
                    kontenKonstellation = false;


                // Two general ledger accounts are allowed only if one of them is the general
                // ledger carry-forward account.
                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragSKkonto) &&
                    aktBuchung.KontoSoll.KontoArt == KontoArt.Sachkonto &&
                    !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragSKkonto))
                    kontenKonstellation = false;
            }
            else
            {
                // Outside carry-forward: VAT on debit with a supplier on credit is forbidden.
                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Mehrwertst &&
                    aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
                    kontenKonstellation = false;

                // A debit with Funktion Personkonto is forbidden against credit VAT when the debit
                // is a supplier, or against credit input tax when it is a customer.
                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Personkonto &&
                    ((aktBuchung.KontoHaben.Funktion == KontoFunktion.Mehrwertst &&
                    aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant) ||
                    (aktBuchung.KontoHaben.Funktion == KontoFunktion.Vorst &&
                    aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde)))
                    kontenKonstellation = false;

                if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Vorst &&
                    aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
                    kontenKonstellation = false;

                // At least one side must be a general ledger account, so, for example, customer
                // against supplier fails.
                if (aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto &&
                    aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto)
                    kontenKonstellation = false;
            }


            // Both controls get the same mark, because the error concerns the pair, not one field.
            if (kontenKonstellation)
            {
                errorProvider1.SetError(ucKontoSoll, "");
                errorProvider1.SetError(ucKontoHaben, "");
            }
            else
            {
                errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
                errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
            }
            return kontenKonstellation;
        }
        #endregion
        #region FeldCheck()
        /// <summary>
        /// Prüft ob eine Sitzung und ein Text vorhanden ist.
        /// </summary>
        public bool FeldCheck()
        {
            // Checks only the fields of the selected tab. Marks are set for missing values but
            // never cleared here.
            bool feldCheck = true;
            if (tcFormular.SelectedTab == tabStandard)
            {
                if (ucKontoSoll.Konto == null)
                {
                    errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                if (ucKontoHaben.Konto == null)
                {
                    errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                if (cobBuchText.Text == "")
                {
                    errorProvider1.SetError(cobBuchText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                // The session control is validated first; only a valid, non-null session is copied
                // into aktSitzung, which Aufteilen later reads for its period checks.
                if (!ucSitzung1.ValidateAndAcceptChanges() || ucSitzung1.Sitzung == null)
                {
                    errorProvider1.SetError(ucSitzung1, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                    feldCheck = false;
                }
                else
                {
                    aktSitzung = ucSitzung1.Sitzung;
                }
            }
            // The open-item tab checks its own controls; its session is validated but not copied
            // into aktSitzung.
            if (tcFormular.SelectedTab == tabOP)
            {
                if (ucPersKonto.Konto == null)
                {
                    errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                if (ucSachkonto.Konto == null)
                {
                    errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                if (cobBuText.Text == "")
                {
                    errorProvider1.SetError(cobBuText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    feldCheck = false;
                }
                if (!ucSitzung2.ValidateAndAcceptChanges() || ucSitzung2.Sitzung == null)
                {
                    errorProvider1.SetError(ucSitzung2, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
                    feldCheck = false;
                }
            }
            return feldCheck;
        }
        #endregion
        #region FelderMarkieren(Control container, bool markieren)
        /// <summary>
        /// markiert alle leeren Eingabefelder
        /// </summary>
        private void FelderMarkieren(Control container, bool markieren)
        {
            // Walks the whole control tree recursively: empty text and combo boxes get a mark when
            // markieren is true, and every other text or combo box is cleared.
            foreach (Control ctl1 in container.Controls)
            {
                if (ctl1 is ComboBox || ctl1 is TextBox)
                {
                    if (ctl1.Text == "" && markieren != false)
                    {
                        errorProvider1.SetError(ctl1, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
                    }
                    else
                    {
                        errorProvider1.SetError(ctl1, "");
                    }
                }
                // Containers are processed depth-first, and afterwards their own mark is cleared
                // unless they are tab pages.
                if (ctl1.Controls.Count > 0)
                {
                    FelderMarkieren(ctl1, markieren);
                    errorProvider1.Dispose();
                    if (!(ctl1 is TabPage))
                        errorProvider1.SetError(ctl1, "");
                }
            }
        }

        /// <summary>
        /// Depth-first over the control tree. It returns false at the first IValidatableControl
        /// that fails, leaving the marks of later controls untouched. Marks are cleared on controls
        /// that pass.
        /// </summary>
        private bool ValidateAllControlsError(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                // Mono puts each error mark as a control of ErrorProvider's own into the container: it is no field
                if (c1.GetType().DeclaringType == typeof(ErrorProvider))
                    continue;
                // prüfen, ob Control gültig ist
                if (c1 is IValidatableControl && !((IValidatableControl)c1).ValidateAndAcceptChanges())
                {
                    return false;
                }
                else
                {
                    errorProvider1.SetError(c1, "");

                    // Wenn es ein Container ist prüfen, ob die Childs OK sind;
                }
                // A failing descendant makes the whole result false and stops the walk at once.
                if (ValidateAllControlsError(c1))
                {
                    errorProvider1.SetError(c1, "");

                }
                else
                    return false;
            }

            // wenn keine Fehler aufgetreten, ist alles OK
            return true;
        }
        #endregion
        #region ZahlungOhneOP()
        /// <summary>
        /// Bildung einer Zahlungsbuchung, ohne einen offenen Posten begleichen zu wollen.
        /// </summary>
        public void ZahlungOhneOP()
        {
            // Works only while the button is enabled, and the method disables it itself below.
            if (!buOhneOP.Enabled) return;
            // Proceeds only with a payment amount and a personal account entered.
            if ((tbZahlungsbetrag.Text != "") && (ucPersKonto.Konto != null) && (ucSachkonto != null))
            {
                KeinOPAusgewählt();
                buOhneOP.Enabled = false;
                buSkonto.Enabled = false;
                dateFällig.Protected = false;
                ucProforma.Protected = false;
                gbOPInfo.Text = Sprachtools.Translate("Eingaben für die Bildung eines neuen Offenen Postens");
                gbOPInfo.ForeColor = Color.Blue;
                // Sign follows the account type. Example: a 100 payment gives opBetrag 100 for a
                // customer and -100 for a supplier.
                if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
                    opBetrag = tbZahlungsbetrag.Value;
                else
                    opBetrag = -tbZahlungsbetrag.Value;
                skonto = 0;
                tbRestbetrag.Betrag = 0;
                // Setting extended to true makes the toggle below flip it to false, so the search
                // panel collapses down to the top of the OP info group.
                extended = true;
                buErweiternOP_Click(null, null);
                tbSkonto.Protected = true;
                // Records that no existing open item is settled by this payment.
                opBuchungDialogResult = RestbetragDialogResult.OPWurdeAnulliert;
                dateFällig.Value = dateBeleg.Value;
                // Builds the booking text from the account type, the account number and the amount
                // with two decimals.
                cobBuText.Text = Sprachtools.Translate("Zahlung ohne OP / {0}{1} / {2:N2}",
                    new object[]{ucPersKonto.Konto.KontoArt, ucPersKonto.Konto.KontoNr,
                        tbZahlungsbetrag.Value});
                ucProforma.Focus();
            }
        }
        #endregion
        #region TeilZahlung()
        /// <summary>
        /// Bücht Teilzahlung, falls User dies so weünscht.
        /// </summary>
        public void TeilZahlung()
        {
            // Only Yes keeps the remainder open and starts the booking check; No does nothing.
            DialogResult result = MessageBox.Show(Sprachtools.Translate("Soll der Restbetrag wirklich weiterhin als OP bestehen bleiben?"), Sprachtools.Translate("Achtung"),
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                opBuchungDialogResult = RestbetragDialogResult.RestOpWird;
                BuchenPrüfen();
            }
        }
        #endregion
        #region OPSuchen()
        /// <summary>
        /// Sucht den ersten Offenen Posten, der wenigitens den passenden Restbetrag enthält.
        /// </summary>
        public void OPSuchen()
        {
            // Nothing to search without list items or a personal account.
            if (!(opSuchPanel.OPListView.Items.Count > 0) || ucPersKonto.Konto == null)
                return;

            // Clears every selection first, so only the item found below stays selected.
            for (int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
            {
                opSuchPanel.OPListView.Items[i].Focused = false;
                opSuchPanel.OPListView.Items[i].Selected = false;
            }
            opSuchPanel.OPListView.Focus();
            // Selects each item in turn and stops at the first one for which tbRestbetrag.Betrag
            // reads 0, leaving it selected and focused. If none matches, all end deselected.
            for (int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
            {
                opSuchPanel.OPListView.Items[i].Focused = true;
                opSuchPanel.OPListView.Items[i].Selected = true;
                if (tbRestbetrag.Betrag == 0)
                    return;

                opSuchPanel.OPListView.Items[i].Focused = false;
                opSuchPanel.OPListView.Items[i].Selected = false;
            }
        }
        #endregion
        #region SkontoEin()
        /// <summary>
        /// Entfernt den Skontoabzug von Kontoabrechung bzw vom Zahlungsbetrag.
        /// </summary>
        public void SkontoEinAus()
        {
            // Requires the enabled button, edit mode and a current open item.
            if (!buSkonto.Enabled || !editiermodus || aktOP == null)
                return;
            
            // The discount toggle applies to a single open item only.
            if (opSuchPanel.OPListView.SelectedItems.Count > 1)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Offenen Posten aus."));
                return;
            }

            // Unless ZVSammel or ZVEinzel is set, the discount is toggled and saved inside
            // QueryEditmode/LeaveEditmode. A zero discount becomes SkontoBetrag1 if the document
            // date is on or before DatumMitSkonto1 or there is no second rate, otherwise
            // SkontoBetrag2. A non-zero discount is reset to 0. Example: rates 30 and 20 with a
            // date after the first deadline give 20.
            if (!aktOP.ZVSammel && !aktOP.ZVEinzel)
            {
                aktOP.QueryEditmode();
                if (aktOP.SkontoAbzug == 0)
                {
                    if (dateBeleg.Value <= aktOP.DatumMitSkonto1 || aktOP.SkontoBetrag2 == 0) skonto = aktOP.SkontoBetrag1;
                    else skonto = aktOP.SkontoBetrag2;
                    aktOP.SkontoAbzug = skonto;
                }
                else
                {
                    aktOP.SkontoAbzug = 0;
                }
                // Update um den OPBetrag zu bearbeiten!
                aktOP.Save();
                aktOP.LeaveEditmode();
            }
            else skonto = aktOP.SkontoAbzug;

            // In the item's own currency the values are shown directly. Otherwise they are
            // converted with the booking rate and rounded. Example: remainder 100 at Kurs 1.1
            // gives opBetrag 110.
            if (cobWährungOP.GetSelectedValueDBKey() == aktOP.Währung.ID)
            {
                opBetrag = aktOP.WertAnzeigen(aktOP.Restbetrag);
                tbSkonto.Value = aktOP.WertAnzeigen(aktOP.SkontoAbzug);
            }
            else
            {
                opBetrag = FMath.Round(aktOP.WertAnzeigen(aktOP.Restbetrag) * aktBuchung.Kurs);
                tbSkonto.Value = FMath.Round( aktOP.WertAnzeigen(aktOP.SkontoAbzug) * aktBuchung.Kurs);
            }
            RestbetragAusrechnen();

            // Same toggle trick as in ZahlungOhneOP: the panel ends up collapsed so the OP info
            // group is visible.
            extended = true;
            buErweiternOP_Click(null, null);
            gbOPInfo.Text = Sprachtools.Translate("Skontobetragsbearbeitung. Die Korrektur der Umsatzsteuer und des Erlöses wird automatisch durchgeführt");
            gbOPInfo.ForeColor = Color.Blue;
        }
        #endregion
        #region RestbetragAusrechnen()
        /// <summary>
        /// Bildet den Restbetrag aus den Feldern Betrag, Skonto und Zahlungsbetrag.
        /// </summary>
        public void RestbetragAusrechnen()
        {
            // Computes only for new bookings in edit mode with a personal account set.
            if (!editiermodus || !aktBuchung.IsNew || ucPersKonto.Konto == null)
                return;
            try
            {
                // A discount reduces the magnitude of opBetrag while keeping its sign. Example:
                // opBetrag -500 with discount 10 gives -490.
                if (tbSkonto.Value != 0)
                {
                    decimal restbetrag = 0;
                    if (opBetrag < 0)
                        restbetrag = -1 * (Math.Abs(opBetrag) - tbSkonto.Value);
                    else
                        restbetrag = 1 * (Math.Abs(opBetrag) - tbSkonto.Value);

                    // Whether the payment is subtracted depends on the account type and the
                    // payment type: index 0 subtracts for suppliers, and index 1 subtracts for
                    // other accounts. Example: customer, 490 open, index 1, payment 490 leaves 0.
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = restbetrag - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = restbetrag + tbZahlungsbetrag.Value;
                    else
                        if (cobZahlungsart.SelectedIndex == 1)
                            tbRestbetrag.Betrag = restbetrag - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = restbetrag + tbZahlungsbetrag.Value;
                }
                else
                {
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                    else
                        if (cobZahlungsart.SelectedIndex == 1)
                            tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                }

                // A non-zero remainder is flagged on the field, and a zero one clears the mark.
                if (tbRestbetrag.Betrag != 0)
                    errorProvider1.SetError(tbRestbetrag, Sprachtools.Translate("Restbetrag"));
                else
                    errorProvider1.SetError(tbRestbetrag, "");
            }
            catch (Exception ex)
            {
                // Any exception while computing the remainder is reported to the user and
                // otherwise ignored.
                ZephirEvents.Notification(ex);
            }
        }
        #endregion
        #region EventHandler

        private void tbBetrag_Enter(object sender, EventArgs e)
        {
            // Entering the amount triggers the validation chain for new bookings only. The buttons
            // are enabled here but not disabled when a check fails.
            if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
            {
                if (!ValidateAllControlsError(gbBuchung))
                    return;
                if (FeldCheck())
                {
                    AufteilenPrüfen();
                    ValutaPrüfen();
                    // Steuerberechnung für aktuelle Buchung
                    tbSteuer.Value = aktBuchung.SteuernErmitteln(tbBetrag.Value);
                    buStBuchen.Enabled = true;
                    buSpeichern.Enabled = true;
                }
            }
        }

        private void tbZahlungsbetrag_Enter(object sender, EventArgs e)
        {
            // Only marks missing accounts; entering the payment amount is not blocked.
            if (editiermodus && aktBuchung != null && aktBuchung.IsNew)
            {
                if (ucPersKonto.Konto == null)
                {
                    errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Wählen Sie bitte ein Personenkonto"));
                    return;
                }
                else
                    if (ucSachkonto.Konto == null)
                    {
                        errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
                }
            }
        }
        
        private void buOPBuchen_Click(object sender, System.EventArgs e)
        {
            // Passes null sender and args, so the handler must not rely on them.
            OPListView_ItemActivate(null, null);
        }
        
        private void buBuchenDialog_Click(object sender, System.EventArgs e)
        {
            BuchenPrüfen();
        }

        private void buErweiternOP_Click(object sender, EventArgs e)
        {
            // Expanded restores originalHeight. Collapsed sets the height to the panel-relative Y
            // of the OP info group's top-left corner, so the panel ends where that group begins.
            extended = !extended;
            if (extended)
            {
                opSuchPanel.Height = originalHeight;
                buErweiternOP.ImageIndex = 0;
            }
            else
            {
                opSuchPanel.Height = opSuchPanel.PointToClient(gbOPInfo.PointToScreen(new Point(0, 0))).Y;           
                buErweiternOP.ImageIndex = 1;
            }
        }

        private void KontoSollAusgewählt(object sender, EventArgs e)
        {
            try
            {
                // Ignored while the form is loading or no booking exists, so programmatic loads do
                // not rerun this logic.
                if (aktBuchung != null && !isLoading)
                {
                    // Outside carry-forward bookings, carry-forward accounts are refused and the
                    // debit control is cleared.
                    if (herkunftBuchung != Herkunft.SALDENVORTRAG && ucKontoSoll.Konto != null && ucKontoSoll.Konto.Saldenvortragkonto)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Sie befinden sich nicht im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie kein Vortragskonto aus"));
                        ucKontoSoll.Konto = null;
                        ucKontoSoll.Focus();
                       
                    }
                    else
                    {
                        aktBuchung.KontoSoll = ucKontoSoll.Konto;
                        MaskeLadenKontoSoll();

                        if (aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
                        {
                            // Currency is chosen from the credit account's foreign currency first,
                            // then the debit account's, else the client currency. Example: credit
                            // in client currency and debit in a foreign currency gives
                            // InitWährung(true, debit currency).
                            if (aktBuchung.KontoHaben.WährungID != 0 && aktBuchung.KontoHaben.WährungID != user.Mandant.WährungID)
                                InitWährung(true, aktBuchung.KontoHaben.WährungID);
                            else if (aktBuchung.KontoSoll.WährungID != 0 && aktBuchung.KontoSoll.WährungID != user.Mandant.WährungID)
                                InitWährung(true, aktBuchung.KontoSoll.WährungID);
                            else
                                InitWährung(false, user.Mandant.WährungID);
                            // SkontoEin follows the credit account's payment terms: true if either
                            // discount rate is positive. Without terms it stays unchanged.
                            Zahlungsbedingung zbed = aktBuchung.KontoHaben.Zahlungsbedingung;
                            if (zbed != null)
                                aktBuchung.SkontoEin = zbed.SkontoSatz > 0 || zbed.SkontoSatz2 > 0;

                            aktBuchung.SteuerschlüsselPrüfen();
                            // Without debit taxation, the tax key is forced to the null key and
                            // locked. Carry-forward bookings also get the null key, locked below.
                            // Otherwise the values prepared by SteuerschlüsselPrüfen are used,
                            // with DATEV key 0 when an automatic account is involved.
                            if (!fibuParameter.SollBesteuerung)
                            {
                                ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
                                ucStSchl1.StSchlID = 0;
                                cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
                                ucStSchl1.Protected = true;
                            }
                            else
                            {
                                if (herkunftBuchung == Herkunft.SALDENVORTRAG)
                                {
                                    ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
                                    ucStSchl1.StSchlID = 0;
                                    cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
                                }
                                else
                                {
                                    ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
                                    ucStSchl1.StSchlID = aktBuchung.tmpSteuerschlüssel;
                                    if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
                                        cobDatevSchlüssel.SetSelectedValueDBKey(0);
                                    else
                                        cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
                                }
                                ucStSchl1.Protected = herkunftBuchung == Herkunft.SALDENVORTRAG;
                            }
                            // In carry-forward mode at least one side must be a carry-forward
                            // account; otherwise the credit account is cleared and focus returns
                            // to debit.
                            if (herkunftBuchung == Herkunft.SALDENVORTRAG &&
                                !aktBuchung.KontoSoll.Saldenvortragkonto && !aktBuchung.KontoHaben.Saldenvortragkonto)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Sie befinden sich im Programmpunkt 'Vortragsbuchung'!\n Bitte wählen Sie ein Vortragskonto aus"));
                                ucKontoHaben.Konto = null;
                                ucKontoSoll.Focus();
                                
                            }
                        }

                        // The DATEV key list is limited to rows with bBerichtigung = 1 whenever an
                        // automatic account is involved. With only the debit account set, the
                        // debit account alone decides.
                        if (aktBuchung.KontoSoll != null)
                        {
                            if (aktBuchung.KontoHaben != null)
                            {
                                if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
                                {
                                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 and bBerichtigung =1 order by nummer");
                                    cobDatevSchlüssel.SortInteger = true;
                                }
                                else
                                {
                                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
                                    cobDatevSchlüssel.SortInteger = true;
                                }
                            }
                            else
                                if (aktBuchung.KontoSoll.Automatikkonto)
                                {
                                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 and bBerichtigung =1 order by nummer");
                                    cobDatevSchlüssel.SortInteger = true;
                                }
                                else
                                {
                                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
                                    cobDatevSchlüssel.SortInteger = true;
                                }
                        }
                    }
                }
            }
            catch (InvalidOperationException Ex)
            {
                // Only InvalidOperationException is caught and shown, and other exceptions
                // propagate.
                ZephirEvents.Notification(Ex);
            }
        }
       
        #endregion
    }
}
