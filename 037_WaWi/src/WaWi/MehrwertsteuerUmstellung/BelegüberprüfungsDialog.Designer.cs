namespace WaWi.MehrwertsteuerUmstellung
{
    partial class BelegüberprüfungsDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbAllgemein = new System.Windows.Forms.GroupBox();
            this.cobStSatzNormalNeu = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStSatzNormalAlt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.zephirLabel53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStSatzErmäßigtAlt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStSatzErmäßigtNeu = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.gbAllgemein.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(506, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(418, 6);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 87);
            this.buttonPanel.Size = new System.Drawing.Size(592, 38);
            // 
            // gbAllgemein
            // 
            this.gbAllgemein.Controls.Add(this.cobStSatzErmäßigtAlt);
            this.gbAllgemein.Controls.Add(this.zephirLabel2);
            this.gbAllgemein.Controls.Add(this.cobStSatzErmäßigtNeu);
            this.gbAllgemein.Controls.Add(this.zephirLabel3);
            this.gbAllgemein.Controls.Add(this.cobStSatzNormalAlt);
            this.gbAllgemein.Controls.Add(this.zephirLabel53);
            this.gbAllgemein.Controls.Add(this.cobStSatzNormalNeu);
            this.gbAllgemein.Controls.Add(this.zephirLabel1);
            this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
            this.gbAllgemein.Name = "gbAllgemein";
            this.gbAllgemein.Size = new System.Drawing.Size(592, 87);
            this.gbAllgemein.TabIndex = 0;
            this.gbAllgemein.TabStop = false;
            this.gbAllgemein.Text = "Steuersätze";
            // 
            // cobStSatzNormalNeu
            // 
            this.cobStSatzNormalNeu.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatzNormalNeu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatzNormalNeu.Location = new System.Drawing.Point(207, 20);
            this.cobStSatzNormalNeu.MaxLength = 5;
            this.cobStSatzNormalNeu.Name = "cobStSatzNormalNeu";
            this.cobStSatzNormalNeu.SelectedID = 0;
            this.cobStSatzNormalNeu.Size = new System.Drawing.Size(79, 23);
            this.cobStSatzNormalNeu.Sorted = true;
            this.cobStSatzNormalNeu.TabIndex = 92;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(6, 20);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(194, 23);
            this.zephirLabel1.TabIndex = 93;
            this.zephirLabel1.Text = "regulärer Steuersatz aktuell";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStSatzNormalAlt
            // 
            this.cobStSatzNormalAlt.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatzNormalAlt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatzNormalAlt.Location = new System.Drawing.Point(504, 20);
            this.cobStSatzNormalAlt.MaxLength = 5;
            this.cobStSatzNormalAlt.Name = "cobStSatzNormalAlt";
            this.cobStSatzNormalAlt.SelectedID = 0;
            this.cobStSatzNormalAlt.Size = new System.Drawing.Size(79, 23);
            this.cobStSatzNormalAlt.Sorted = true;
            this.cobStSatzNormalAlt.TabIndex = 94;
            // 
            // zephirLabel53
            // 
            this.zephirLabel53.Location = new System.Drawing.Point(292, 20);
            this.zephirLabel53.Name = "zephirLabel53";
            this.zephirLabel53.Size = new System.Drawing.Size(209, 21);
            this.zephirLabel53.TabIndex = 95;
            this.zephirLabel53.Text = "regulärer Steuersatz veraltet";
            this.zephirLabel53.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobStSatzErmäßigtAlt
            // 
            this.cobStSatzErmäßigtAlt.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatzErmäßigtAlt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatzErmäßigtAlt.Location = new System.Drawing.Point(504, 52);
            this.cobStSatzErmäßigtAlt.MaxLength = 5;
            this.cobStSatzErmäßigtAlt.Name = "cobStSatzErmäßigtAlt";
            this.cobStSatzErmäßigtAlt.SelectedID = 0;
            this.cobStSatzErmäßigtAlt.Size = new System.Drawing.Size(79, 23);
            this.cobStSatzErmäßigtAlt.Sorted = true;
            this.cobStSatzErmäßigtAlt.TabIndex = 98;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(292, 52);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(209, 21);
            this.zephirLabel2.TabIndex = 99;
            this.zephirLabel2.Text = "ermäßigter Steuersatz veraltet";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobStSatzErmäßigtNeu
            // 
            this.cobStSatzErmäßigtNeu.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatzErmäßigtNeu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatzErmäßigtNeu.Location = new System.Drawing.Point(207, 52);
            this.cobStSatzErmäßigtNeu.MaxLength = 5;
            this.cobStSatzErmäßigtNeu.Name = "cobStSatzErmäßigtNeu";
            this.cobStSatzErmäßigtNeu.SelectedID = 0;
            this.cobStSatzErmäßigtNeu.Size = new System.Drawing.Size(79, 23);
            this.cobStSatzErmäßigtNeu.Sorted = true;
            this.cobStSatzErmäßigtNeu.TabIndex = 96;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(6, 52);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(194, 23);
            this.zephirLabel3.TabIndex = 97;
            this.zephirLabel3.Text = "ermäßigter Steuersatz aktuell";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BelegüberprüfungsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 125);
            this.Controls.Add(this.gbAllgemein);
            this.Name = "BelegüberprüfungsDialog";
            this.Text = "Einrichtung Belegüberprüfung";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbAllgemein, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbAllgemein.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbAllgemein;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzNormalNeu;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzErmäßigtAlt;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzErmäßigtNeu;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzNormalAlt;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel53;

        #endregion

    }
}
