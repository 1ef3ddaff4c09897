/*
 * Checks and drives a VAT rate changeover for invoicing: Validierung looks at the changeover date,
 * the old and new normal and reduced rates, existing tax keys and the account IDs that must be
 * filled before the changeover may run. Checks that block return false at the first failure, shown
 * by a message box or notification and often by moving focus to the field concerned; missing
 * intra-community accounts only warn. The toolstrip button and the configured keyboard shortcut
 * both call Ausführen, and two menu items switch the document check of the shared gesamtumstellung
 * object on or off. The reduced-rate group box is editable only while its checkbox is ticked and
 * the form is in edit mode.
 */
using System;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using FiBuModul.Steuerschlüssel;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.MehrwertsteuerUmstellung
{
    public partial class FakturaTransferFormular : ZephirBaseForm2
    {
        #region Form-interne Methoden

        /// <summary>
        /// Prüft alle Werte in der Form auf Gültigkeit.
        /// </summary>
        public bool Validierung()
        {
            // The confirmation is only asked when UserTest returns more than one, because && skips
            // the message box otherwise. Button2 of a YesNo box is No, so pressing Enter cancels,
            // and only an explicit No stops validation.
            if ((UserTest() > 1) && (MessageBox.Show(MainWindow,
                Sprachtools.Translate("Während der Umstellung müssen ALLE anderen Nutzer das Programm verlassen. Möchten Sie fortsetzen?"),
                Sprachtools.S_Achtung,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.No))
                return false;

            // No date selected stops validation before any rate or account is read.
            if (dpUmstellungsdatum.ZephirValue == null)
            {
                dpUmstellungsdatum.Focus();
                ZephirEvents.Notification(Sprachtools.Translate("Ein Umstellungsdatum muss vorhanden sein."));
                return false;
            }
            // The date is compared with the one returned by the current user's database
            // connection, not with the local clock, and only its date part counts.
            if (dpUmstellungsdatum.ZephirValue.Date > User.Current.Datenbankverbindung.GetDate())
            {
                // This branch focuses the picker and notifies but has no return, so the checks
                // below still run.
                dpUmstellungsdatum.Focus();
                ZephirEvents.Notification(Sprachtools.Translate("Das Umstellungsdatum ist größer als heute."));
            }

            // Prüfung der Steuersätze
            decimal decNeuN = decimal.Parse(cobStSatzNormalNeu.Text);
            // decimal.Parse uses the current culture and throws FormatException on empty or
            // non-numeric text; nothing here catches it, so all four combo boxes must hold a
            // number before Validierung is called.
            decimal decNeuE = decimal.Parse(cobStSatzErmäßigtNeu.Text);
            decimal AltN = decimal.Parse(cobStSatzNormalAlt.Text);
            decimal AltE = decimal.Parse(cobStSatzErmäßigtAlt.Text);

            // One variable is reused for all four tax key lookups, and each lookup sets it to null
            // first so a failed load cannot leave the previous key in place.
            Steuerschlüssel stSchlTest = null;

            // Prüfen, ob die Steuerschlüssel und -sätze identisch sind, sofern FiBu hinterlegt wird.
            if (cbFiBu.Checked)
            {
                // Rejected when the new normal rate equals the rate of the old sales or purchase
                // normal key, or when old and new normal or old and new reduced rates are equal.
                // Example: old 19, new 19 fails. The reduced-rate pair is compared here even when
                // the reduced option is off.
                if ((ucStSchlVerkaufAltNormal.Steuerschlüssel.Steuersatz == decNeuN) ||
                    (ucStSchlEinkaufAltNormal.Steuerschlüssel.Steuersatz == decNeuN) ||
                    (decNeuN == AltN) ||
                    (decNeuE == AltE))
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Ausgangs- und Zielsteuersatz sind identisch."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // Any exception from loading is swallowed, so stSchlTest stays null and the key
                // number is treated as not existing yet.
                try
                {
                    stSchlTest = Steuerschlüssel.SteuerschlüsselLaden(User.Current, tbStSchlNeuVKNormal.Value);
                }
                catch
                {
                }

                // An existing key is accepted when its rate equals the new normal rate, so it can
                // be reused. Example: key holds 16 and the new rate is 19, so validation stops.
                if ((stSchlTest != null) && stSchlTest.Steuersatz != decNeuN)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Steuerschlüssel {0} existiert bereits und besitzt einen anderen Steuersatz als der Steuersatz gegeben in der Umstellung.", tbStSchlNeuVKNormal.Value),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tbStSchlNeuVKNormal.Focus();
                    return false;
                }

                try
                {
                    stSchlTest = null;
                    // Same check for the purchase side: the new purchase key must be unused or
                    // carry the new normal rate.
                    stSchlTest = Steuerschlüssel.SteuerschlüsselLaden(User.Current, tbStSchlNeuEKNormal.Value);
                }
                catch
                {
                }

                if ((stSchlTest != null) && stSchlTest.Steuersatz != decNeuN)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Steuerschlüssel {0} existiert bereits und besitzt einen anderen Steuersatz als der Steuersatz gegeben in der Umstellung.", tbStSchlNeuEKNormal.Value),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tbStSchlNeuEKNormal.Focus();
                    return false;
                }

                // All seven old normal accounts (revenue, costs, VAT, VAT not due, input tax and
                // both discount accounts) must pass IsValidID; one missing field fails the whole
                // group with a single message and no focus change.
                if (!(
                    DatensatzToolkit.IsValidID(tbErlösealtNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbKostenaltNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStaltNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStNFaltNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbVorstaltNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiKualtNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiLialtNormal.Value)))
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Die erforderlichen Konten in der Fibu-Einrichtung fehlen."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // The seven matching new normal accounts are checked the same way, after the old
                // ones.
                if (!(
                    DatensatzToolkit.IsValidID(tbErlöseneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbKostenneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStNFneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbVorstneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiKuneuNormal.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiLineuNormal.Value)))
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Die erforderlichen neuen Konten fehlen."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                
                // Aktualisierung Innergemeinschaftliche Erwerbe
                if (!DatensatzToolkit.IsValidID(tbInnergErwaltNormal.Value))
                {
                    // A missing old intra-community acquisition account only warns; there is no
                    // return, and the checks for its new and follow-up accounts are skipped.
                    MessageBox.Show(this,
                                        Sprachtools.Translate("Die Konten für Innergem. Erwerbe fehlen. Deshalb findet dort keine Aktualsisierung statt."),
                                        Sprachtools.S_Achtung,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {

                    // When the old acquisition account is set, all three new accounts (account,
                    // VAT, input tax) are required.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErwneuNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwMwStneuNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwVStneuNormal.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen neuen Konten fehlen für Innergem. Erwerbe."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErwneuNormal.Focus();
                        return false;
                    }

                    // The old VAT and input tax follow-up accounts are also required, and focus
                    // goes to the old acquisition account field.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErwMwStaltNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwVStaltNormal.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen Folgekonten fehlen für Innergem. Erwerbe."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErwaltNormal.Focus();
                        return false;
                    }
                }

                // Aktualisierung Innergemeinschaftliche Erlöse
                if (!DatensatzToolkit.IsValidID(tbInnergErlaltNormal.Value))
                {
                    // Intra-community revenues follow the same rule as acquisitions: a missing old
                    // account only warns and skips its dependent checks.
                    MessageBox.Show(this,
                                        Sprachtools.Translate("Die Konten für Innergem. Erlöse fehlen. Deshalb findet dort keine Aktualsisierung statt."),
                                        Sprachtools.S_Achtung,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {

                    // With an old revenue account present, the new account, VAT and input tax
                    // accounts must all be valid.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErlneuNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlMwStneuNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlVStneuNormal.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen neuen Konten fehlen für Innergem. Erlöse."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErlneuNormal.Focus();
                        return false;
                    }

                    // The old VAT and input tax follow-up accounts for revenues must be valid as
                    // well.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErlMwStaltNormal.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlVStaltNormal.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen Folgekonten fehlen für Innergem. Erlöse."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErlaltNormal.Focus();
                        return false;
                    }
                }
            }
            /********************************************************************
             * ERMÄßIGUNGEN
             *********************************************************************/ 

            if (cbErmäßigung.Checked && cbFiBu.Checked)
            {
                // The reduced block runs only when both the reduced option and FiBu are ticked.
                // Both reference keys are checked for null first because the next condition reads
                // their Steuersatz.
                if (ucStSchlVerkaufAltErmäßigt.Steuerschlüssel == null || ucStSchlEinkaufAltErmäßigt.Steuerschlüssel == null)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Ein ermäßigter Steuerschlüssel als Referenz ist nicht vorhanden."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // Unlike the normal block, this only compares the reference keys with the new
                // reduced rate; the old and new reduced rates were already compared in the FiBu
                // block.
                if (ucStSchlVerkaufAltErmäßigt.Steuerschlüssel.Steuersatz == decNeuE || ucStSchlEinkaufAltErmäßigt.Steuerschlüssel.Steuersatz == decNeuE)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Ausgangs- und Zielsteuersatz sind identisch."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                try
                {
                    stSchlTest = null;
                    // Reset and lookup mirror the normal sales key; a failing load counts as not
                    // existing.
                    stSchlTest = Steuerschlüssel.SteuerschlüsselLaden(User.Current, tbStSchlNeuVKErmäßigt.Value);
                }
                catch
                {
                }

                // An existing reduced sales key must carry the new reduced rate, not the normal
                // one.
                if ((stSchlTest != null) && stSchlTest.Steuersatz != decNeuE)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Steuerschlüssel {0} existiert bereits und besitzt einen anderen Steuersatz als der Steuersatz gegeben in der Umstellung.", tbStSchlNeuVKErmäßigt.Value),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tbStSchlNeuVKErmäßigt.Focus();
                    return false;
                }

                try
                {
                    stSchlTest = null;
                    // Purchase side of the reduced keys, under the same rule as the sales key
                    // above.
                    stSchlTest = Steuerschlüssel.SteuerschlüsselLaden(User.Current, tbStSchlNeuEKErmäßigt.Value);
                }
                catch
                {
                }

                if ((stSchlTest != null) && stSchlTest.Steuersatz != decNeuE)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Der Steuerschlüssel {0} existiert bereits und besitzt einen anderen Steuersatz als der Steuersatz gegeben in der Umstellung.", tbStSchlNeuEKErmäßigt.Value),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tbStSchlNeuEKErmäßigt.Focus();
                    return false;
                }

                // Seven old reduced accounts, in the same order as the normal group, must all be
                // valid IDs.
                if (!(
                    DatensatzToolkit.IsValidID(tbErlösealtErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbKostenaltErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStaltErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStNFaltErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbVorstaltErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiKualtErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiLialtErmäßigt.Value)))
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Die erforderlichen alten Steuerkonten für ermäßigt fehlen."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // The new reduced accounts are checked only after all old ones passed.
                if (!(
                    DatensatzToolkit.IsValidID(tbErlöseneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbKostenneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbMwStNFneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbVorstneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiKuneuErmäßigt.Value) &&
                    DatensatzToolkit.IsValidID(tbSkontiLineuErmäßigt.Value)))
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Die erforderlichen neuen Konten für ermäßigt fehlen."),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (!DatensatzToolkit.IsValidID(tbInnergErwaltErmäßigt.Value))
                {
                    // As for normal rates, a missing old reduced acquisition account only warns
                    // and skips its dependent checks.
                    MessageBox.Show(this,
                                        Sprachtools.Translate("Die Konten für Innergem. Erwerbe ermäßigt fehlen. Deshalb findet dort keine Aktualsisierung statt."),
                                        Sprachtools.S_Achtung,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {

                    // New reduced acquisition account, VAT and input tax accounts are required
                    // once the old account is set.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErwneuErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwMwStneuErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwVStneuErmäßigt.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen neuen Konten fehlen für Innergem. Erwerbe ermäßigt."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErwneuErmäßigt.Focus();
                        return false;
                    }

                    // Old reduced follow-up accounts for acquisitions; focus goes to the old
                    // acquisition account.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErwMwStaltErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErwVStaltErmäßigt.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen Folgekonten fehlen für Innergem. Erwerbe ermäßigt."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErwaltErmäßigt.Focus();
                        return false;
                    }
                }

                if (!DatensatzToolkit.IsValidID(tbInnergErlaltErmäßigt.Value))
                {
                    // A missing old reduced revenue account is a warning only, so validation can
                    // still succeed.
                    MessageBox.Show(this,
                                        Sprachtools.Translate("Die Konten für Innergem. Erlöse ermäßigt fehlen. Deshalb findet dort keine Aktualsisierung statt."),
                                        Sprachtools.S_Achtung,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {

                    // All three new reduced revenue accounts must be valid when the old one
                    // exists.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErlneuErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlMwStneuErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlVStneuErmäßigt.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen neuen Konten fehlen für Innergem. Erlöse ermäßigt."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErlneuErmäßigt.Focus();
                        return false;
                    }

                    // Old reduced follow-up accounts for revenues close the reduced checks.
                    if (!(DatensatzToolkit.IsValidID(tbInnergErlMwStaltErmäßigt.Value) &&
                        DatensatzToolkit.IsValidID(tbInnergErlVStaltErmäßigt.Value)))
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Die erforderlichen Folgekonten fehlen für Innergem. Erlöse ermäßigt."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tbInnergErlaltErmäßigt.Focus();
                        return false;
                    }
                }
            }

            // Reached only when no blocking check failed; warnings about skipped intra-community
            // updates may have been shown on the way.
            return true;
        }

        #endregion


        #region Fixe Methoden

        /// <summary>
        /// Discarding is overridden with an empty body, so the base behaviour does not run and no
        /// field is reset.
        /// </summary>
        protected override void Verwerfen()
        {
            return;
        }
        #endregion

        #region Event-Handler

        private void cbErmäßigung_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both conditions must hold: unticking the option or leaving edit mode makes the
            // reduced group read-only again.
            SetEditable(gbErmäßigt, cbErmäßigung.Checked && editiermodus);
        }

        private void miBelegAktivieren_Click(object sender, EventArgs e)
        {
            // The Enabled check also covers calls that do not come from a click on an enabled
            // item. Nothing happens without gesamtumstellung or the right to edit (as Ausführen).
            if (gesamtumstellung != null && miBelegAktivieren.Enabled && PermSet.Edit)
            {
                // The dialog gets the shared changeover object and is disposed by using when it
                // closes, whatever the result.
                using (BelegüberprüfungsDialog belegprüfung = new BelegüberprüfungsDialog(gesamtumstellung))
                {
                    // Only OK counts as activation; Cancel or closing the dialog shows no
                    // notification.
                    if (DialogResult.OK == belegprüfung.ShowDialog(this))
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Die Belegüberprüfung wurde aktiviert."));
                    }
                }
            }
        }

        private void miBelegDeAktivieren_Click(object sender, EventArgs e)
        {
            // Deactivation runs immediately, without a confirmation dialog (only with the right to
            // edit, as Ausführen).
            if (gesamtumstellung != null && miBelegDeAktivieren.Enabled && PermSet.Edit)
            {
                // Deactivation is delegated to the changeover object; the notification follows
                // without checking a result.
                gesamtumstellung.BelegüberprüfungDeaktivierung();
                ZephirEvents.Notification(Sprachtools.Translate("Die Belegüberprüfung wurde deaktiviert."));
            }
        }

        /// <summary>
        /// Abfangen der Betätigung von Toolstrip-Buttons.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // Execution is handled here and returns early, so the base class never sees this item.
            if (e.ClickedItem == tsAusführen)
            {
                Ausführen();
                return;
            }
            else if (e.ClickedItem == tsFunktionen)
            {
                // The drop-down opens only if the button is enabled, visible and has items, and
                // the click is consumed in every case so the base handler does not also react.
                if (tsFunktionen.Enabled && tsFunktionen.Visible && tsFunktionen.HasDropDownItems)
                {
                    tsFunktionen.ShowDropDown();
                }
                return;
            }
            // All other toolstrip items keep the base class handling.
            base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Tastatur-Events.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The shortcut comes from the configurable key mapping rather than a fixed key, so it
            // follows the user's key settings.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Ausführen))
            {
                Ausführen();
                // Returning true marks the key as processed, so the focused control does not also
                // receive it.
                return true;
            }

            // Unmatched keys go to the base implementation unchanged.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Codestücke

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; they are released only on an explicit
            // Dispose, not from a finalizer call where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call always runs, so the form's own resources are released even when
            // components is null.
            base.Dispose(disposing);
        }
        #endregion
    }
}
