namespace PPS.Fertigungsaufträge.Fremdleistung
{
    partial class AnbieterHinzufügenDlg
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.fremdleistungsArtikelStaffelpreiseControl1 = new WaWi.Artikel.Rabatte.Ansichten.FremdleistungsArtikelStaffelpreiseControl();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 233);
            this.buttonPanel.Size = new System.Drawing.Size(424, 40);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucArtikel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 49);
            this.groupBox1.TabIndex = 1002;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Artikel";
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(52, 14);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(304, 23);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 1;
            // 
            // fremdleistungsArtikelStaffelpreiseControl1
            // 
            this.fremdleistungsArtikelStaffelpreiseControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fremdleistungsArtikelStaffelpreiseControl1.Location = new System.Drawing.Point(0, 49);
            this.fremdleistungsArtikelStaffelpreiseControl1.Name = "fremdleistungsArtikelStaffelpreiseControl1";
            this.fremdleistungsArtikelStaffelpreiseControl1.Protected = false;
            this.fremdleistungsArtikelStaffelpreiseControl1.Rabatte = null;
            this.fremdleistungsArtikelStaffelpreiseControl1.Size = new System.Drawing.Size(424, 184);
            this.fremdleistungsArtikelStaffelpreiseControl1.StaffelImportierenMöglich = false;
            this.fremdleistungsArtikelStaffelpreiseControl1.TabIndex = 1003;
            // 
            // AnbieterHinzufügenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 273);
            this.Controls.Add(this.fremdleistungsArtikelStaffelpreiseControl1);
            this.Controls.Add(this.groupBox1);
            this.Name = "AnbieterHinzufügenDlg";
            this.Text = "Anbieter hinzufügen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.fremdleistungsArtikelStaffelpreiseControl1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
        private WaWi.Artikel.Rabatte.Ansichten.FremdleistungsArtikelStaffelpreiseControl fremdleistungsArtikelStaffelpreiseControl1;
    }
}
