/*
 * Handles closing, sub-assembly hierarchy activation, work-area changes and disposal for the
 * technology edit form. On close, a new technology goes through Verwerfen while an existing one
 * has its long and short descriptions saved, and a one-time warning may follow. Activating a
 * hierarchy entry opens that technology in another edit form. Confirming a work-area change copies
 * the technology's work area onto every operation that differs, saves each one and then reloads
 * the tree.
 */
using System;
using System.Windows.Forms;
using PPS.Einrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
    public partial class TechnologieEditForm : ZephirBaseForm2, ITechnologieEditForm
    {
        #region Ereignisbehandlung

        private void TechnologieEditForm_Closed(object sender, EventArgs e)
        {
            // A new technology is handed to Verwerfen, so its descriptions are only saved for
            // technologies that already exist.
            if (aktTechnologie.IsNew)
            {
                Verwerfen();
            }
            else
            {
                aktTechnologie.LangBeschreibung.Save();
                aktTechnologie.KurzBeschreibung.Save();
            }

            // The result is OK on both branches, whether the technology was discarded or saved.
            this.DialogResult = DialogResult.OK;       
            
            // The warning only appears for a saved sub-assembly technology while the per-user flag
            // is still true, which is also its default.
            if (isUBG && isSaved && aktTechnologie != null
                && User.Current.GetBoolValue(this.GetType(), "UBGtechSpeichernWarnung", true))
            {
                Technologie stammTech = aktTechnologie.GetStammtechnologie();
                string zus = "";

                // Without a parent technology the extra sentence stays empty, so only the base
                // message is shown.
                if (stammTech != null)
                {
                    zus = Sprachtools.Translate("\r\nDie Stammtechnologie '{0} - {1}' wurde nicht verändert.",
                            stammTech.TechnologieNummer, stammTech.Bezeichnung);
                }

                using (ZephirNichtMehrAnzeigenDlg dlg =
                        new ZephirNichtMehrAnzeigenDlg(false,
                            Sprachtools.Translate("Es wurde nur die Unterbaugruppen-Technologie bearbeitet.")
                            + zus, Sprachtools.S_Achtung, MessageBoxButtons.OK))
                {
                    dlg.ShowDialog(this);

                    // Ticking the dialog's checkbox clears the per-user flag and also sets
                    // BearbBaugrupp to false in the PPS setup.
                    if (dlg.GetCheckedState())
                    {
                        User.Current.SetBoolValue(this.GetType(), "UBGtechSpeichernWarnung", false);
                        PPSEinrichtung.GetEinrichtung().BearbBaugrupp = false;
                    }
                }                
            }
        }

        private void TechnologieEditForm_Load(object sender, EventArgs e)
        {
        }

        private void techVerantwortungBereichControl_VerantwortungsBereicheGeändert(object sender, EventArgs e)
        {
            aktTechnologie.SetModified();
            UpdateButtons();
        }

        private void tlvBaugruppenhierarchie_ItemActivate(object sender, EventArgs e)
        {
            if (sender is TreeListView && ((TreeListView)sender).SelectedItems.Count > 0)
            {
                TreeListViewItem item = ((TreeListView)sender).SelectedItems[0];
                item.ExpandAll();

                // The item's Tag holds the technology ID as an int; entries with ID 0 open
                // nothing.
                int id = (int)item.Tag;
                if (id == 0)
                    return;

                TechnologieInNeuemEditFormÖffnen(new Technologie(id));
            }
        }

        private void ucWerkbereiche_AuswahlGeändert(object sender, EventArgs e)
        {
            // Nothing is synchronised when there are no operations or when the save button is
            // disabled.
            if (tlvArbeitsgänge.ItemsCount == 0 || !tsSpeichern.Enabled)
                return;

            if (MessageBox.Show(this, Sprachtools.Translate(
                        "Soll durch das Ändern des Werkbereiches der Technologie, " +
                        "der Werkbereich auf alle untergeordneten Arbeitsgänge übertragen werden?"),
                        Sprachtools.Translate("Synchronisation - Werkbereiche"), MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }

            // The selected unit is cast through object to Werkbereich; no selection gives a null
            // work area and ID 0.
            aktTechnologie.Werkbereich = (ucWerkbereiche.Organisationseinheit != null) ?
                (Organisationseinheiten.Werkbereich)(object)ucWerkbereiche.Organisationseinheit : null;
            aktTechnologie.WerkbereichID = (ucWerkbereiche.Organisationseinheit != null) ?
                ucWerkbereiche.Organisationseinheit.ID : 0;

            foreach (PositionenUndCollections.TechnologiePosition pos in aktTechnologie.Positioncollection)
            {
                // Only operations whose work-area ID differs are changed, each in the order edit
                // mode, mark modified, save, leave edit mode.
                if (pos.Arbeitsgang.WerkbereichID != aktTechnologie.WerkbereichID)
                {
                    pos.Arbeitsgang.WerkbereichID = aktTechnologie.WerkbereichID;
                    pos.Arbeitsgang.QueryEditmode();
                    pos.Arbeitsgang.SetModified();
                    pos.Arbeitsgang.Save();
                    pos.Arbeitsgang.LeaveEditmode();
                }
            }

            // The tree is reloaded so it shows the updated operations.
            TreeViewLoad(false);
        }

        #endregion

        #region Designercode

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are only disposed on an explicit Dispose call, not from the
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
