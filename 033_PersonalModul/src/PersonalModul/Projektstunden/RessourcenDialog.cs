/*
 * Lets the user create or edit a project resource, which links either a staff member (Personal) or
 * a temporary worker (Leiharbeiter) to a project with target hours. The constructor picks one of
 * two layouts from the new-record flag. For a new record, a project picker loaded at runtime takes
 * the place of a placeholder text box, and the controls move up. When editing, two radio buttons
 * switch between a staff picker and a temporary-worker picker, both prefilled from the existing
 * Ressource. When the dialog closes with OK, OnClosing validates the input, assigns the worker and
 * hours, and saves; any failure keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Interfaces;
using PersonalModul.Mitarbeiter;
using PersonalModul.Leiharbeiter;

namespace PersonalModul.Projektstunden
{
    public class RessourcenDialog : ZephirDialog
    {
        /// <summary>
        /// Read by the caller after OK; for a new record, OnClosing replaces it with a freshly
        /// created Ressource.
        /// </summary>
        public Ressource Ressource;
        /// <summary>
        /// For a new record, whichever of the two worker fields the caller passed in becomes the
        /// assigned worker; when editing, OnClosing overwrites both from the pickers.
        /// </summary>
        private Personal mitarbeiter = null;
        private Leiharbeiter.Leiharbeiter leiharbeiter = null;
        /// <summary>
        /// Only set for a new record; it stays null when editing.
        /// </summary>
        private IProjektPicker projektpicker = null;
        private bool neu;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbRessourcen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSollstunden;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raLeiharbeiter;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raMitarbeiter;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSollstunden;
        private PersonalModul.Leiharbeiter.LeiharbeiterPicker ucLeiharbeiter;
        private PersonalPicker ucPersonal;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMitarbeiter;
        private WindowsControlLibrary.BaseControls.ZephirTextBox dummytextbox;

        public RessourcenDialog(Ressource Ressource, bool Neu, Personal Mitarbeiter, PersonalModul.Leiharbeiter.Leiharbeiter Leiharbeiter)
        {
            InitializeComponent();
            // With no current user, construction stops after the layout is built, leaving
            // Ressource null and neu false.
            if (User.Current == null) return;
            this.Ressource = Ressource;
            mitarbeiter = Mitarbeiter;
            leiharbeiter = Leiharbeiter;
            neu = Neu;

            // In new mode only the placeholder (later the project picker) shows; otherwise picker
            // visibility follows the radio default, Personal.
            dummytextbox.Visible = neu;
            raLeiharbeiter.Visible = !neu;
            raMitarbeiter.Visible = !neu;
            ucPersonal.Visible = !neu && raMitarbeiter.Checked;
            ucLeiharbeiter.Visible = !neu && raLeiharbeiter.Checked;

            // Hiding the radio row frees 30 pixels, so everything below moves up; e.g.
            // laMitarbeiter goes from Y 48 to 18 and tbSollstunden from 80 to 50, and the dialog
            // shrinks by 30 + 10 = 40.
            int lyVerschiebung = 30;
            if (neu)
            {
                laMitarbeiter.Text = Sprachtools.Translate("Projekt");
                // Loaded by type name from the project module and swapped into the placeholder's
                // spot, so it inherits the placeholder's place in the layout before being shifted
                // up.
                projektpicker = (IProjektPicker)ObjectSupport.ObjectLoader(Dlls.ProjektModul, "ProjektModul.ProjektePicker");
                ObjectSupport.SwapControls(dummytextbox, (Control)projektpicker);
                Control cPP = projektpicker as Control;
                Size s = cPP.Size;
                s.Height += 1;
                cPP.Size = s;
                projektpicker.Protected = false;

                cPP.Location = new Point(cPP.Location.X, cPP.Location.Y - lyVerschiebung);
                this.laMitarbeiter.Location = new Point(this.laMitarbeiter.Location.X, this.laMitarbeiter.Location.Y - lyVerschiebung);
                this.laSollstunden.Location = new Point(this.laSollstunden.Location.X, this.laSollstunden.Location.Y - lyVerschiebung);
                this.tbSollstunden.Location = new Point(this.tbSollstunden.Location.X, this.tbSollstunden.Location.Y - lyVerschiebung);

                this.Size = new Size(this.Size.Width, this.Size.Height - lyVerschiebung - 10);
            }
            if (!neu)
            {
                tbSollstunden.Value = Ressource.SollStunden;

                // Setting raLeiharbeiter.Checked fires the shared handler, which swaps picker
                // visibility; if the worker is neither type, the dialog stays on an empty Personal
                // picker.
                Personal m = Ressource.Mitarbeiter as Personal;
                if (m != null)
                {
                    ucPersonal.Mitarbeiter = m;
                    raMitarbeiter.Checked = true;
                }
                else
                {
                    PersonalModul.Leiharbeiter.Leiharbeiter l = Ressource.Mitarbeiter as PersonalModul.Leiharbeiter.Leiharbeiter;
                    if (l != null) { ucLeiharbeiter.Leiharbeiter = l; raLeiharbeiter.Checked = true; }
                }
            }           
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);

            // Any result other than OK closes without validating or saving.
            if (this.DialogResult != DialogResult.OK) return;

            try
            {
                if (!neu)
                {
                    if (raMitarbeiter.Checked)
                    {
                        if (ucPersonal.Mitarbeiter == null)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Es muss ein Mitarbeiter angegeben werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                            return;
                        }
                        mitarbeiter = ucPersonal.Mitarbeiter;
                        leiharbeiter = null;
                    }
                    else
                    {
                        if (ucLeiharbeiter.Leiharbeiter == null)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Es muss ein Leiharbeiter angegeben werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                            return;
                        }
                        leiharbeiter = ucLeiharbeiter.Leiharbeiter;
                        mitarbeiter = null;
                    }
                }
                else
                {
                    // Saving is blocked until the picker holds a valid project ID.
                    if (!DatensatzToolkit.IsValidID(projektpicker.ProjektID))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die Angabe eines Projektes fehlt."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }

                    // jetzt muss noch geprüft werden, ob der Mitarbeiter als Ressource schon beim Projekt dabei ist:
                    IList li = User.Current.Datenbankverbindung.getSingleColumn_Int32("SELECT COUNT(*) FROM projektressourcen WHERE " + (mitarbeiter != null ? "PersID" : "LeihArbID") + " = " + (mitarbeiter != null ? mitarbeiter.ID : leiharbeiter.ID) + " AND ProjektID =" + projektpicker.ProjektID);
                    // The count query filters on PersID or LeihArbID, matching whichever worker
                    // was passed in; a count above zero means the pairing already exists.
                    if (li != null && li.Count > 0 && Convert.ToInt32(li[0]) > 0)
                    {
                        MessageBox.Show(this, mitarbeiter != null ? Sprachtools.Translate("Der Mitarbeiter ist bereits dem Projekt zugeordnet.") : Sprachtools.Translate("Der Leiharbeiter ist bereits dem Projekt zugeordnet."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                    this.Ressource = new Ressource(projektpicker.ProjektID, 0);
                }
                // The cast to Object forces a plain reference null check; the staff member wins,
                // otherwise the temporary worker is assigned.
                this.Ressource.Mitarbeiter = ((Object)this.mitarbeiter != null ? (IMitarbeiter)mitarbeiter : (IMitarbeiter)leiharbeiter);
                this.Ressource.SollStunden = tbSollstunden.Value;
                this.Ressource.Save();
            }
            catch (Exception ex)
            {
                // Cancelling here keeps the dialog open after a failed save, so the user can
                // retry.
                e.Cancel = true;
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Wired to both radio buttons, so either one changing state re-syncs both pickers.
        /// </summary>
        private void raMitarbeiter_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ucPersonal.Visible = this.raMitarbeiter.Checked;
            this.ucLeiharbeiter.Visible = this.raLeiharbeiter.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both pickers and the placeholder share position (106, 48) and overlap; visibility
        /// decides which one is seen. Personal is the radio default.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbRessourcen = new System.Windows.Forms.GroupBox();
            this.tbSollstunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.raLeiharbeiter = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.laSollstunden = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucLeiharbeiter = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.dummytextbox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buttonPanel.SuspendLayout();
            this.gbRessourcen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(355, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(267, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 127);
            this.buttonPanel.Size = new System.Drawing.Size(441, 40);
            // 
            // gbRessourcen
            // 
            this.gbRessourcen.Controls.Add(this.dummytextbox);
            this.gbRessourcen.Controls.Add(this.tbSollstunden);
            this.gbRessourcen.Controls.Add(this.raLeiharbeiter);
            this.gbRessourcen.Controls.Add(this.raMitarbeiter);
            this.gbRessourcen.Controls.Add(this.laSollstunden);
            this.gbRessourcen.Controls.Add(this.laMitarbeiter);
            this.gbRessourcen.Controls.Add(this.ucPersonal);
            this.gbRessourcen.Controls.Add(this.ucLeiharbeiter);
            this.gbRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRessourcen.Location = new System.Drawing.Point(0, 0);
            this.gbRessourcen.Name = "gbRessourcen";
            this.gbRessourcen.Size = new System.Drawing.Size(441, 127);
            this.gbRessourcen.TabIndex = 0;
            this.gbRessourcen.TabStop = false;
            // 
            // tbSollstunden
            // 
            this.tbSollstunden.BackColor = System.Drawing.SystemColors.Window;
            this.tbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollstunden.Location = new System.Drawing.Point(106, 80);
            this.tbSollstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSollstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSollstunden.Name = "tbSollstunden";
            this.tbSollstunden.Size = new System.Drawing.Size(96, 21);
            this.tbSollstunden.TabIndex = 5;
            this.tbSollstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // raLeiharbeiter
            // 
            this.raLeiharbeiter.Location = new System.Drawing.Point(216, 17);
            this.raLeiharbeiter.Name = "raLeiharbeiter";
            this.raLeiharbeiter.Size = new System.Drawing.Size(134, 26);
            this.raLeiharbeiter.TabIndex = 1;
            this.raLeiharbeiter.Text = "Fremdpersonal";
            this.raLeiharbeiter.CheckedChanged += new System.EventHandler(this.raMitarbeiter_CheckedChanged);
            // 
            // raMitarbeiter
            // 
            this.raMitarbeiter.Checked = true;
            this.raMitarbeiter.Location = new System.Drawing.Point(106, 17);
            this.raMitarbeiter.Name = "raMitarbeiter";
            this.raMitarbeiter.Size = new System.Drawing.Size(96, 26);
            this.raMitarbeiter.TabIndex = 0;
            this.raMitarbeiter.TabStop = true;
            this.raMitarbeiter.Text = "Personal";
            this.raMitarbeiter.CheckedChanged += new System.EventHandler(this.raMitarbeiter_CheckedChanged);
            // 
            // laSollstunden
            // 
            this.laSollstunden.Location = new System.Drawing.Point(10, 80);
            this.laSollstunden.Name = "laSollstunden";
            this.laSollstunden.Size = new System.Drawing.Size(94, 21);
            this.laSollstunden.TabIndex = 4;
            this.laSollstunden.Text = "Sollstunden";
            this.laSollstunden.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMitarbeiter
            // 
            this.laMitarbeiter.Location = new System.Drawing.Point(10, 48);
            this.laMitarbeiter.Name = "laMitarbeiter";
            this.laMitarbeiter.Size = new System.Drawing.Size(96, 21);
            this.laMitarbeiter.TabIndex = 2;
            this.laMitarbeiter.Text = "Mitarbeiter";
            this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Location = new System.Drawing.Point(106, 48);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(316, 21);
            this.ucPersonal.TabIndex = 3;
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Leiharbeiter = null;
            this.ucLeiharbeiter.Location = new System.Drawing.Point(106, 48);
            this.ucLeiharbeiter.Name = "ucLeiharbeiter";
            this.ucLeiharbeiter.Size = new System.Drawing.Size(316, 21);
            this.ucLeiharbeiter.TabIndex = 6;
            // 
            // dummytextbox
            // 
            this.dummytextbox.Location = new System.Drawing.Point(106, 48);
            this.dummytextbox.MaxLength = 32767;
            this.dummytextbox.Name = "dummytextbox";
            this.dummytextbox.Size = new System.Drawing.Size(244, 21);
            this.dummytextbox.TabIndex = 7;
            // 
            // RessourcenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(441, 167);
            this.Controls.Add(this.gbRessourcen);
            this.Name = "RessourcenDialog";
            this.Text = "Ressource";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbRessourcen, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbRessourcen.ResumeLayout(false);
            this.gbRessourcen.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
