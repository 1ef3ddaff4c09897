namespace ProjektModul.Ressourcen
{
    partial class RessourcenDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gbRessourcen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSollstunden;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raLeiharbeiter;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raMitarbeiter;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSollstunden;
        private PersonalModul.LeiharbeiterPicker ucLeiharbeiter;
        private PersonalModul.PersonalPicker ucPersonal;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMitarbeiter;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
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
            this.gbRessourcen = new System.Windows.Forms.GroupBox();
            this.tbSollstunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.raLeiharbeiter = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.laSollstunden = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucLeiharbeiter = new PersonalModul.LeiharbeiterPicker();
            this.gbRessourcen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRessourcen
            // 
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
            this.laSollstunden.Size = new System.Drawing.Size(94, 25);
            this.laSollstunden.TabIndex = 4;
            this.laSollstunden.Text = "Sollstunden";
            this.laSollstunden.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMitarbeiter
            // 
            this.laMitarbeiter.Location = new System.Drawing.Point(10, 48);
            this.laMitarbeiter.Name = "laMitarbeiter";
            this.laMitarbeiter.Size = new System.Drawing.Size(96, 26);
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
            // RessourcenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(441, 167);
            this.Controls.Add(this.gbRessourcen);
            this.Name = "RessourcenDialog";
            this.Text = "Ressource";
            this.Controls.SetChildIndex(this.gbRessourcen, 0);
            this.gbRessourcen.ResumeLayout(false);
            this.gbRessourcen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
