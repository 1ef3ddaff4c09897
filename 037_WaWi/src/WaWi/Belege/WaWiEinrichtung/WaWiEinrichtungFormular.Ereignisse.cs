/*
 * Event handlers for a settings form, driven by its checkboxes, radio buttons, lists and pickers.
 * Most checkbox handlers lock or unlock a paired input with the same rule: it is editable only in
 * edit mode with its checkbox ticked. The two price-saving options ask for confirmation before
 * pushing the flag to all suppliers or customers, and undo the tick on cancel. The document-type
 * list fills the print-parameter controls for the chosen type. The handlers share the flags
 * isLoading, editiermodus and keinePreiseSpeichernChanging, and the einrichtung object that holds
 * the settings.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using ArtikelModul;
using PersonalModul;
using ProjektModul;
using FormularModul;
using Textmodul;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WaWi.Rechnungsbücher;

namespace WaWi.Belege.WaWiEinrichtung
{
    public partial class WaWiEinrichtungFormular : ZephirBaseForm2
    {
        private void cbKeinePreiseSpeichernEK_CheckedChanged(object sender, EventArgs e)
        {
            DialogResult loRetVal;

            // keinePreiseSpeichernChanging stops re-entry: reverting Checked on cancel raises this
            // event again, and that nested call must return at once instead of asking a second
            // time. Changes made while loading or outside edit mode are not confirmed or
            // propagated.
            if (keinePreiseSpeichernChanging || isLoading || !editiermodus)
            {
                return;
            }
            keinePreiseSpeichernChanging = true;

            loRetVal = MessageBox.Show(this,Sprachtools.Translate("Sind Sie sicher dass Sie diese Einstellung in alle Lieferanten übernehmen wollen?"),Sprachtools.Translate("Übernehmen"),MessageBoxButtons.OKCancel);
            if (loRetVal == DialogResult.OK)
            {
                einrichtung.KeinePreiseSpeichernEK = cbKeinePreiseSpeichernEK.Checked;
                // The flag is stored on einrichtung first, so the propagation call works with the
                // value just chosen.
                einrichtung.PreiseSpeichernEkFlagÜbernehmen();
            }
            else
            {
                // On cancel the tick is put back to its previous state. The reentrancy flag is
                // still set here, so the event this raises is ignored.
                cbKeinePreiseSpeichernEK.Checked = !cbKeinePreiseSpeichernEK.Checked;
            }

            keinePreiseSpeichernChanging = false;
        }

        private void cbKeinePreiseSpeichernVK_CheckedChanged(object sender, EventArgs e)
        {
            DialogResult loRetVal;

            // Same guard as the purchase-side handler, for the same reason.
            if (keinePreiseSpeichernChanging || isLoading || !editiermodus)
            {
                return;
            }
            keinePreiseSpeichernChanging = true;

            loRetVal = MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diese Einstellung in alle Kunden übernehmen wollen?"), Sprachtools.Translate("Übernehmen"), MessageBoxButtons.OKCancel);
            if (loRetVal == DialogResult.OK)
            {
                einrichtung.KeinePreiseSpeichernVK = cbKeinePreiseSpeichernVK.Checked;
                // Applies the stored sales-side flag to all customers, as the confirmation text
                // says.
                einrichtung.PreiseSpeichernVkFlagÜbernehmen();
            }
            else
            {
                // Reverts the tick on cancel while the reentrancy flag is still set.
                cbKeinePreiseSpeichernVK.Checked = !cbKeinePreiseSpeichernVK.Checked;
            }

            keinePreiseSpeichernChanging = false;
        }

        private void cbKundenpreiseOhneAblaufdatumSpeichern_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbLagerplanungErstNachBelegabschluss_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading)
            {
                return; // er darf nicht bei isLoading im eventhandler sein
            }
            // Enabling this option requires the "only closed documents transferable" option.
            // Setting that option raises its own handler (below), but by then it is checked, so
            // its condition is false and no loop occurs.
            if (!cbNurAbgeschlosseneBelegeÜberführbar.Checked
                && cbLagerplanungErstNachBelegabschluss.Checked)
            {
                MessageBox.Show(this, Sprachtools.Translate("Diese Option ist an die Option:\r'{0}'\rgekoppelt. Diese wird nun automatisch aktiviert.", cbNurAbgeschlosseneBelegeÜberführbar.Text), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                cbNurAbgeschlosseneBelegeÜberführbar.Checked = true;
            }
        }

        private void cbLieferbestätigungsfrist_CheckedChanged(object sender, EventArgs e)
        {
            // Protected when not in edit mode or when the controlling checkbox is unticked. The
            // field here is unlocked only in edit mode with the box ticked.
            tbLiefererinnerungVorFrist.Protected = !editiermodus || !cbLiefererinnerungVorFrist.Checked;
        }

        private void cbLiefererinnerungEinkauf_CheckedChanged(object sender, EventArgs e)
        {
            tbLiefererinnerungEinkauf.Protected = !editiermodus || !cbLiefererinnerungEinkauf.Checked;
        }

        private void cbLieferfrist_CheckedChanged(object sender, EventArgs e)
        {
            tbLieferfrist.Protected = !editiermodus || !cbLieferfrist.Checked;
        }

        private void cbLieferpufferzeit_CheckedChanged(object sender, EventArgs e)
        {
            // Both buffer-time text boxes follow the same checkbox. The purchase-side checkbox is
            // mirrored from it, so the two stay in step.
            tbLieferzeitpuffer.Protected = !editiermodus || !cbLieferzeitpuffer.Checked;
            tbEKLieferzeitpuffer.Protected = !editiermodus || !cbLieferzeitpuffer.Checked;
            cbEKLieferzeitpuffer.Checked = cbLieferzeitpuffer.Checked;
            
        }

        private void cbLiefervorlaufzeit_CheckedChanged(object sender, EventArgs e)
        {
            tbLiefervorlaufzeit.Protected = !editiermodus || !cbLiefervorlaufzeit.Checked;
        }

        private void cbNurAbgeschlosseneBelegeÜberführbar_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading)
            {
                return; // er darf nicht bei isLoading im eventhandler sein
            }
            // Reverse of the coupling above: clearing this option while stock planning after
            // closing is on also clears stock planning. That handler then sees its own box
            // unchecked and does nothing, so the pair settles after one step.
            if (!cbNurAbgeschlosseneBelegeÜberführbar.Checked
                && cbLagerplanungErstNachBelegabschluss.Checked)
            {
                MessageBox.Show(this, Sprachtools.Translate("Diese Option ist an die Option:\r '{0}'\rgekoppelt. Diese wird nun automatisch deaktiviert.", cbLagerplanungErstNachBelegabschluss.Text), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                cbLagerplanungErstNachBelegabschluss.Checked = false;
            }
        }

        private void cbPreisanfragefrist_CheckedChanged(object sender, EventArgs e)
        {
            tbPreisanfragefrist.Protected = !editiermodus || !cbPreisanfragefrist.Checked;
        }

        private void cbPreisanfrageWiedervorlagefrist_CheckedChanged(object sender, EventArgs e)
        {
            tbPreisanfrageWiederforlageFrist.Protected = !editiermodus || !cbPreisanfrageWiedervorlagefrist.Checked;
        }

        private void cbProduktReservieren_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || !editiermodus)
            { return; }

            // The write and the dirty mark happen only on a real change. Re-applying the same
            // value neither flags the record as modified nor refreshes the buttons.
            if (einrichtung.ProduktReservieren != cbProduktReservieren.Checked)
            {
                einrichtung.ProduktReservieren = cbProduktReservieren.Checked;
                DatensatzWurdeVerändert();
                UpdateButtons();
            }
        }

        private void clbBelegTypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The archive button is usable only while at least one document type is checked. With
            // zero checked items it is disabled.
            buArchiv.Enabled = clbBelegTypen.CheckedItems.Count != 0;
        }

        private void cobElektronischeRechnung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (editiermodus)
            {
                // Outside edit mode the dependent controls are left as they are.
                ElektronischeRechnungControlsEnableSetzen();
            }
        }

        private void lbBelege_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BelegTyp loBelegTyp;
            BelegtypDruckparameter loBelegtypDruckparameter;
            ArtikelDruckAnsicht loArtikelDruckAnsicht;
            ArtikelDruckAnsicht loArtikelDruckAnsichtVorbeleg;

            // isLoading is raised so handlers that test it ignore the changes made while the
            // controls are filled. It is cleared again on both exit paths.
            isLoading = true;

            // Called before the selection check, so it also runs when the list ends up with no
            // selection.
            BelegansichtenSpeichern();

            // SelectedIndex is -1 when nothing is selected. In that case the controls keep their
            // contents.
            if (lbBelege.SelectedIndex == -1)
            {
                isLoading = false;
                return;
            }
            // belegTypen is indexed by list position, so it must stay parallel to the items in
            // lbBelege.
            loBelegTyp = belegTypen[lbBelege.SelectedIndex];
            loBelegtypDruckparameter = einrichtung.GetBelegtypDruckparameter(loBelegTyp);

            loArtikelDruckAnsicht = loBelegtypDruckparameter.ArtikelDruckAnsicht;
            loArtikelDruckAnsichtVorbeleg = loBelegtypDruckparameter.ArtikelDruckAnsichtVorbeleg;

            tbBelegbez.Text = loBelegtypDruckparameter.Belegdruckbezeichnung.Trim();
            tbAbsenderName.Text = loBelegtypDruckparameter.AbsenderName.Trim();
            tbAbsenderEMail.Text = loBelegtypDruckparameter.AbsenderEMail.Trim();

            ucDruckEinstellungen.SetDruckeinstellungen(loBelegTyp, loArtikelDruckAnsicht, loArtikelDruckAnsichtVorbeleg);

            // Only the assessment-basis document type uses the Inland key. Every other type uses
            // Standard.
            ucBelegkopfDruckparameter.FillBelegKopfDruckAnsicht(loBelegTyp, 
                loBelegTyp == BelegTyp.BemessungsgrundlagenPruefungsvorstellung ? TypSchlüssel.Inland : TypSchlüssel.Standard);
            // The print-settings value is handed to the control as its integer flag bits.
            ucBelegkopfDruckparameter.Flags = (int)loBelegtypDruckparameter.BelegDruckeinstellungen;

            ucBelegfußtext.Rtf = loBelegtypDruckparameter.BelegfussRtf;
            tabSprachen.MehrsprachenText = new MehrsprachenText(loBelegtypDruckparameter.BelegfussTextID);

            // Remembered only after all controls show this type's values.
            letzterBelegTyp = loBelegTyp;

            isLoading = false;
        }

        private void raDatei_CheckedChanged(object sender, System.EventArgs e)
        {
            if (editiermodus)
            {
                // Both radio handlers set the same state from raDatei. Whichever one fires, the
                // path button is editable only when the file option is selected. Outside edit mode
                // the button is left unchanged.
                buPfadSuchen.Protected = !raDatei.Checked;
            }
        }

        private void raWebService_CheckedChanged(object sender, System.EventArgs e)
        {
            if (editiermodus)
            {
                buPfadSuchen.Protected = !raDatei.Checked;
            }
        }

        private void tbEKLieferpufferzeit_TextChanged(object sender, System.EventArgs e)
        {
            // The two buffer-time boxes copy each other's Value, so an edit in either shows in
            // both.
            tbLieferzeitpuffer.Value = tbEKLieferzeitpuffer.Value;
        }

        private void tbLieferpufferzeit_TextChanged(object sender, System.EventArgs e)
        {
            tbEKLieferzeitpuffer.Value = tbLieferzeitpuffer.Value;
        }

        private void ucAuswertungsPeriodePicker_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // The warning is shown only for a chosen period that is already closed, and only while
            // the form is visible.
            if (ucAuswertungsPeriodePicker.Auswertungsperiode != null && Visible)
            {
                if (ucAuswertungsPeriodePicker.Auswertungsperiode.Abgeschlossen)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die gewählte Periode wurde schon abgeschlossen."), Sprachtools.S_Achtung);
                }
            }

        }

        private void tabSprachen_ContentChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path. The base class is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
