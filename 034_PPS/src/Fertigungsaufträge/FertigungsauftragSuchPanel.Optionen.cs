/*
 * Event handlers, properties and dialog glue for the production order search panel's option
 * controls. Most option changes call SucheBeginnenBeiAutoSuche, so each filter change can start a
 * search, and the checkbox handlers also save their state per user. The isLoading flag is shared
 * with the LefModusRadioButton setter, which raises it while it changes a radio button.
 * Double-clicking a sub-order opens it for editing, then reloads the sub-order list for the order
 * selected in vlvSearchResults and clears contextmenushow.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using DatabaseLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using FormularModul;
using PPS.Ressourcen;
using WindowsControlLibrary.Strukturen;


namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragSuchPanel : SuchPanel
    {
        #region Eventhandler

        /// <summary>
        /// Opens a print preview for the given data set as an MDI child. Any exception while
        /// building or adding the preview goes to ZephirEvents.Notification and is not passed to
        /// the caller.
        /// </summary>
        private static void Drucken(DataSet ds, ModulNummer modulID, Formular.Maske maskeID, Formular.SubMaske submaskeID, int varianteID)
        {
            System.Collections.ArrayList additionalParameters = new ArrayList();
            try
            {
                // The list is created empty just above, so the conditional passes -1 as the extra
                // parameter.
                WindowsControlLibrary.Base.MdiHelper.AddChild(new PreviewForm(WindowsControlLibrary.Benutzerverwaltung.User.Current, modulID, maskeID, submaskeID, varianteID, true, null
                                    , additionalParameters.Count > 0 ? (int)additionalParameters[0] : -1, ds));
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
        }

        void cbMaterial_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            // The checked state is saved per user under this panel's type with the key
            // "FASuchMat", so it can be read back for the same user later.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FASuchMat", cbMaterial.Checked);
        }

        void cbBaugruppen_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FASuchBG", cbBaugruppen.Checked);
            // The recursive option only applies to assemblies, so it can be used only while
            // cbBaugruppen is checked.
            cbRekursiv.Enabled = cbBaugruppen.Checked;
        }

        void cbRekursiv_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FASuchBGrek", cbRekursiv.Checked);
        }

        void cbFremdleistungen_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FASuchFL", cbFremdleistungen.Checked);
        }
        private void OnUnterauftrag_DoubleClick(object sender, EventArgs e)
        {
            // Runs only when exactly one sub-order is selected and the current user has edit
            // rights for record set "50" under the PPS licence.
            if (lvUnterauftraege.SelectedIndices.Count == 1 && new DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
            {
                // The parent order's ID is read before the try block and is used after the dialog
                // closes to reload the sub-order list.
                int aID = (int)vlvSearchResults.SelectedItems[0].Tag;

                try
                {
                    int rID = (int)lvUnterauftraege.SelectedItems[0].Tag;
                    // Both IDs must pass DatensatzToolkit.IsValidID before anything is loaded, or
                    // no dialog opens.
                    if (DatensatzToolkit.IsValidID(aID) && DatensatzToolkit.IsValidID(rID))
                    {
                        Fertigungsauftrag r = new Fertigungsauftrag(rID);
                        // Edit mode is requested on the loaded order before it is handed to the
                        // modal edit form.
                        r.QueryEditmode();
                        using (var form = new FertigungsauftragEditForm(r))
                        {
                            form.ShowDialog(this);
                        }
                        // Reloads the sub-orders of the parent order so changes made in the dialog
                        // show up in the list.
                        UpdateUnteraufträgeListView(aID);
                    }
                    //Die Funktion wird gerufen wenn das Menü in lvUnterauftraege.ContextMenuStrip geschlossen wurde
                    //ohne es wird garantiert der tasMenu_Opening event für vlvSearchResults gerufen
                    //Mit contextmenushow stellen wir sicher das das NICHT passiert compare: FertigungsauftragSuchPanel.tasMenu_Opening
                    contextmenushow = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Fehler beim Öffnen des Fertigungsauftrages.\n{0}", ex.Message), Sprachtools.S_Fehler,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private void cobResTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; the resource control is then left
            // unchanged.
            if (cobResTyp.SelectedIndex == -1)
                return;

            ucRessource.Typ = (StrukturTyp)cobResTyp.SelectedItem;
            // Clears the chosen resource when the type changes, so a resource of the previous type
            // is not kept.
            ucRessource.Ressource = null;
        }

        private void ucRessource_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        private void ucErsteller_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        private void ucBearbeiter_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }
        #endregion

        #region Properties
        public override Boolean SucheBeimStart { get; set; }

        public override Boolean AutomatischeSuche
        {
            set { automatischeSuche = value; }
            get { return automatischeSuche; }
        }

        public int LefModusRadioButton
        {
            get
            {
                // Maps the selected radio button to a code: not complete gives 2, already gives 3,
                // not yet gives 4, and any other case gives 0.
                return rbLEFnichtVollständig.Checked
                       ? 2
                       : rbLEFschon.Checked
                             ? 3
                             : rbLEFnochNicht.Checked
                                   ? 4
                                   : 0
                    ;
            }
            set
            {
                // isLoading is restored to its earlier value rather than to false, so a caller
                // that was already loading stays in that state.
                bool oldValue = isLoading;
                isLoading = true;
                if (value == 2)
                {
                    rbLEFnichtVollständig.Checked = true;
                }
                else if (value == 3)
                {
                    rbLEFschon.Checked = true;
                }
                else if (value == 4)
                {
                    rbLEFnochNicht.Checked = true;
                }
                else
                {
                    // Any value other than 2, 3 or 4 (for example 0 or 7) selects the "all"
                    // option.
                    rbLEFalle.Checked = true;
                }
                isLoading = oldValue;
            }
        }

        internal bool AngebotPageSelected
        {
            get
            {
                // True only while the first tab page is active.
                return tabControl1.SelectedIndex == 0;
            }
        }
        #endregion

        internal void SwitchToLeitstandEinzelfertigung()
        {
            //Startet die Suche sofern automatische Suche aktiv ist
            SucheBeginnenBeiAutoSuche();

        }

        private void buErwSuchEinst_Click(object sender, System.EventArgs e)
        {
            using (FertigungsauftragErwEinstDlg einstellungenDlg = new FertigungsauftragErwEinstDlg())
            {
                einstellungenDlg.SucheBeimStart = SucheBeimStart;
                einstellungenDlg.AutomatischeSuche = AutomatischeSuche;
                einstellungenDlg.FilterSpeichern = cbEinstellungenSpeichern.Checked;

                // Shows the dialog modally, owned by the parent control when there is one.
                einstellungenDlg.ShowDialog(Parent == null ? null : Parent);

                // The values are copied back without checking the dialog result, so they are taken
                // however the dialog was closed.
                SucheBeimStart = einstellungenDlg.SucheBeimStart;
                AutomatischeSuche = einstellungenDlg.AutomatischeSuche;
                // When suchfilterSpeichern is false, the save-filter checkbox keeps its value
                // whatever was chosen in the dialog.
                if (suchfilterSpeichern)
                {
                    cbEinstellungenSpeichern.Checked = einstellungenDlg.FilterSpeichern;
                }
            }
        }

        private void ucAG_AuswahlGeändert(object sender, System.EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on an explicit dispose, then passes
            // control to the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
