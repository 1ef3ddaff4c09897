/*
 * Shows the given export paths in a drop-down list next to a check box that says whether a path
 * should be used at all. The caller reads the choice afterwards through BenutzeExportPfad and
 * ExportPfad, which read the two controls directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.ZephirEinrichtung.ImportExport;

namespace WaWi.Belege.ImportExport
{
    public class BelegExportDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobExportPfade;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBenutzeExportPfad;

        public BelegExportDialog(List<ImportExportPfad> exportPfade)
        {
            InitializeComponent();

            // Without a current user the list stays empty, so ExportPfad can only return null.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            cobExportPfade.Items.Clear();
            // The items are the path objects themselves, so the list shows their ToString text and
            // SelectedItem can be cast back. exportPfade must not be null once a user is logged
            // in.
            cobExportPfade.Items.AddRange(exportPfade.ToArray());
        }

        public bool BenutzeExportPfad { get { return this.cbBenutzeExportPfad.Checked; } }
        /// <summary>
        /// Returns null while nothing is selected, which is the state right after the list is
        /// filled.
        /// </summary>
        public ImportExportPfad ExportPfad { get { return (ImportExportPfad)this.cobExportPfade.SelectedItem; } }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cobExportPfade = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbBenutzeExportPfad = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.SuspendLayout();
            // 
            // cobExportPfade
            // 
            this.cobExportPfade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobExportPfade.FormattingEnabled = true;
            this.cobExportPfade.Location = new System.Drawing.Point(141, 10);
            this.cobExportPfade.Name = "cobExportPfade";
            this.cobExportPfade.Size = new System.Drawing.Size(244, 23);
            this.cobExportPfade.TabIndex = 1002;
            // 
            // cbBenutzeExportPfad
            // 
            this.cbBenutzeExportPfad.AutoSize = true;
            this.cbBenutzeExportPfad.Location = new System.Drawing.Point(12, 12);
            this.cbBenutzeExportPfad.Name = "cbBenutzeExportPfad";
            this.cbBenutzeExportPfad.Size = new System.Drawing.Size(126, 19);
            this.cbBenutzeExportPfad.TabIndex = 1001;
            this.cbBenutzeExportPfad.Text = "Exportpfad nutzen:";
            this.cbBenutzeExportPfad.UseVisualStyleBackColor = true;
            // 
            // BelegExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 88);
            this.Controls.Add(this.cobExportPfade);
            this.Controls.Add(this.cbBenutzeExportPfad);
            this.Name = "BelegExportDialog";
            this.Text = "Beleg exportieren";
            this.Controls.SetChildIndex(this.cbBenutzeExportPfad, 0);
            this.Controls.SetChildIndex(this.cobExportPfade, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
