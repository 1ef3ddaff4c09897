namespace PPS.Planung.Arbeitsgänge
{
    partial class AGBaugruppenDialog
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobLager = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMengeVproAG = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.cbLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbEigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOptional = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbBezugAufAusbringgröße = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbBezugAufDurchführungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucMengeV = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMengeF = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buNächster = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.cobLager);
            this.groupBox1.Controls.Add(this.ucLager);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.ucMengeVproAG);
            this.groupBox1.Controls.Add(this.cbLager);
            this.groupBox1.Controls.Add(this.cbEigen);
            this.groupBox1.Controls.Add(this.cbOptional);
            this.groupBox1.Controls.Add(this.tbBemerkung);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbBezugAufAusbringgröße);
            this.groupBox1.Controls.Add(this.cbBezugAufDurchführungen);
            this.groupBox1.Controls.Add(this.ucMengeV);
            this.groupBox1.Controls.Add(this.ucMengeF);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ucTechnologie);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(580, 360);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(8, 54);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(81, 15);
            this.zephirLabel4.TabIndex = 46;
            this.zephirLabel4.Text = "Bezug Menge";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(4, 328);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(92, 15);
            this.zephirLabel3.TabIndex = 45;
            this.zephirLabel3.Text = "Entnahmelager";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobLager
            // 
            this.cobLager.BackColor = System.Drawing.Color.Beige;
            this.cobLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobLager.Location = new System.Drawing.Point(336, 324);
            this.cobLager.Name = "cobLager";
            this.cobLager.Protected = true;
            this.cobLager.Size = new System.Drawing.Size(236, 23);
            this.cobLager.TabIndex = 44;
            this.cobLager.TabStop = false;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(104, 324);
            this.ucLager.Name = "ucLager";
            this.ucLager.Protected = true;
            this.ucLager.Size = new System.Drawing.Size(232, 21);
            this.ucLager.TabIndex = 43;
            this.ucLager.TabStop = false;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(280, 116);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(115, 15);
            this.zephirLabel2.TabIndex = 30;
            this.zephirLabel2.Text = "pro Ausbringmenge";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(280, 84);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(131, 15);
            this.zephirLabel1.TabIndex = 29;
            this.zephirLabel1.Text = "pro Produktionseinheit";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMengeVproAG
            // 
            this.ucMengeVproAG.ComboboxProtected = true;
            this.ucMengeVproAG.EinheitenListe = null;
            this.ucMengeVproAG.Location = new System.Drawing.Point(104, 112);
            this.ucMengeVproAG.Name = "ucMengeVproAG";
            this.ucMengeVproAG.Protected = true;
            this.ucMengeVproAG.Size = new System.Drawing.Size(172, 24);
            this.ucMengeVproAG.TabIndex = 27;
            this.ucMengeVproAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeVproAG.TextboxProtected = true;
            this.ucMengeVproAG.TextboxProtectedSperre = false;
            // 
            // cbLager
            // 
            this.cbLager.AutoSize = true;
            this.cbLager.Location = new System.Drawing.Point(264, 296);
            this.cbLager.Name = "cbLager";
            this.cbLager.Size = new System.Drawing.Size(234, 19);
            this.cbLager.TabIndex = 26;
            this.cbLager.Text = "auch Lagerentnahme berücksichtigen";
            this.cbLager.CheckedChanged += new System.EventHandler(this.cbLager_CheckedChanged);
            // 
            // cbEigen
            // 
            this.cbEigen.AutoSize = true;
            this.cbEigen.Location = new System.Drawing.Point(104, 296);
            this.cbEigen.Name = "cbEigen";
            this.cbEigen.Size = new System.Drawing.Size(129, 19);
            this.cbEigen.TabIndex = 25;
            this.cbEigen.Text = "Nur Eigenfertigung";
            // 
            // cbOptional
            // 
            this.cbOptional.AutoSize = true;
            this.cbOptional.Location = new System.Drawing.Point(104, 272);
            this.cbOptional.Name = "cbOptional";
            this.cbOptional.Size = new System.Drawing.Size(141, 19);
            this.cbOptional.TabIndex = 24;
            this.cbOptional.Text = "optionale Baugruppe";
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.AcceptsReturn = true;
            this.tbBemerkung.AcceptsTab = true;
            this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkung.HideSelection = false;
            this.tbBemerkung.Location = new System.Drawing.Point(104, 176);
            this.tbBemerkung.MaxLength = 255;
            this.tbBemerkung.Multiline = true;
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkung.Size = new System.Drawing.Size(468, 88);
            this.tbBemerkung.TabForwardHandling = false;
            this.tbBemerkung.TabIndex = 23;
            this.tbBemerkung.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 15);
            this.label4.TabIndex = 22;
            this.label4.Text = "=";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBezugAufAusbringgröße
            // 
            this.cbBezugAufAusbringgröße.Checked = true;
            this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 52);
            this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
            this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(224, 24);
            this.cbBezugAufAusbringgröße.TabIndex = 20;
            this.cbBezugAufAusbringgröße.TabStop = true;
            this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
            this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
            // 
            // cbBezugAufDurchführungen
            // 
            this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(348, 52);
            this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
            this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(224, 24);
            this.cbBezugAufDurchführungen.TabIndex = 21;
            this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
            this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
            // 
            // ucMengeV
            // 
            this.ucMengeV.ComboboxProtected = false;
            this.ucMengeV.EinheitenListe = null;
            this.ucMengeV.Location = new System.Drawing.Point(104, 80);
            this.ucMengeV.Name = "ucMengeV";
            this.ucMengeV.Protected = false;
            this.ucMengeV.Size = new System.Drawing.Size(172, 24);
            this.ucMengeV.TabIndex = 8;
            this.ucMengeV.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeV.TextboxProtected = false;
            this.ucMengeV.TextboxProtectedSperre = false;
            this.ucMengeV.ContentChanged += new System.EventHandler(this.ucMengeV_ContentChanged);
            // 
            // ucMengeF
            // 
            this.ucMengeF.ComboboxProtected = false;
            this.ucMengeF.EinheitenListe = null;
            this.ucMengeF.Location = new System.Drawing.Point(104, 144);
            this.ucMengeF.Name = "ucMengeF";
            this.ucMengeF.Protected = false;
            this.ucMengeF.Size = new System.Drawing.Size(172, 24);
            this.ucMengeF.TabIndex = 10;
            this.ucMengeF.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeF.TextboxProtected = false;
            this.ucMengeF.TextboxProtectedSperre = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 15);
            this.label2.TabIndex = 9;
            this.label2.Text = "variable Menge";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 146);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 15);
            this.label3.TabIndex = 11;
            this.label3.Text = "fixe Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 15);
            this.label1.TabIndex = 7;
            this.label1.Text = "Technologie";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 180);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 15);
            this.label6.TabIndex = 20;
            this.label6.Text = "Kurztext";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buNächster
            // 
            this.buNächster.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buNächster.Location = new System.Drawing.Point(412, 364);
            this.buNächster.Name = "buNächster";
            this.buNächster.Size = new System.Drawing.Size(80, 24);
            this.buNächster.TabIndex = 6;
            this.buNächster.Text = "Weiter";
            this.buNächster.Click += new System.EventHandler(this.buNächster_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(499, 364);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 7;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(104, 24);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(468, 24);
            this.ucTechnologie.TabIndex = 0;
            this.ucTechnologie.Validating += new System.ComponentModel.CancelEventHandler(this.ucTechnologie_Validating);
            // 
            // AGBaugruppenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(583, 392);
            this.Controls.Add(this.buNächster);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "AGBaugruppenDialog";
            this.Text = "Baugruppe hinzufügen";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
