using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
    partial class LagerbuchungSelektionFormular
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        System.Windows.Forms.GroupBox groupBox1;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikelPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirButton buOK;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
        private System.Windows.Forms.Button buAusgangslagerWählen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAusgangsLagerort;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAusgangsLagerbereich;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAusgangsLagerplatz;

        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucZielLager;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLagermenge;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmlagerungsmenge;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobZielLagerplatz;

        private Benutzerverwaltung.User user = null;
        private DatabaseLibrary.DB_Connection dbConn = null;
        public WaWi.Artikel.Artikelstamm.Artikel variante = null;
        public UmlagerungLagervariante ausgangslager;
        public UmlagerungLagervariante ziellager;
        public decimal menge;
        System.Windows.Forms.ListView selektion;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAusgangslagerWählen = new System.Windows.Forms.Button();
            this.tbAusgangsLagerort = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAusgangsLagerbereich = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAusgangsLagerplatz = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cobZielLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbLagermenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbUmlagerungsmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucArtikelPicker = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.ucZielLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 21);
            this.label1.TabIndex = 26;
            this.label1.Text = "Artikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.TabIndex = 27;
            this.label2.Text = "Ausgangslager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 261);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 21);
            this.label3.TabIndex = 28;
            this.label3.Text = "Ziellager";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buOK.CausesValidation = false;
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(148, 361);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 23);
            this.buOK.TabIndex = 5;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(258, 361);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 23);
            this.buAbbrechen.TabIndex = 6;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buAusgangslagerWählen
            // 
            this.buAusgangslagerWählen.Location = new System.Drawing.Point(144, 70);
            this.buAusgangslagerWählen.Name = "buAusgangslagerWählen";
            this.buAusgangslagerWählen.Size = new System.Drawing.Size(88, 23);
            this.buAusgangslagerWählen.TabIndex = 2;
            this.buAusgangslagerWählen.Text = "Wählen";
            this.buAusgangslagerWählen.Click += new System.EventHandler(this.buAusgangslagerWählen_Click);
            // 
            // tbAusgangsLagerort
            // 
            this.tbAusgangsLagerort.BackColor = System.Drawing.Color.Beige;
            this.tbAusgangsLagerort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAusgangsLagerort.Location = new System.Drawing.Point(144, 112);
            this.tbAusgangsLagerort.Name = "tbAusgangsLagerort";
            this.tbAusgangsLagerort.Protected = true;
            this.tbAusgangsLagerort.ReadOnly = true;
            this.tbAusgangsLagerort.Size = new System.Drawing.Size(198, 21);
            this.tbAusgangsLagerort.TabIndex = 32;
            this.tbAusgangsLagerort.TabStop = false;
            // 
            // tbAusgangsLagerbereich
            // 
            this.tbAusgangsLagerbereich.BackColor = System.Drawing.Color.Beige;
            this.tbAusgangsLagerbereich.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAusgangsLagerbereich.Location = new System.Drawing.Point(144, 136);
            this.tbAusgangsLagerbereich.Name = "tbAusgangsLagerbereich";
            this.tbAusgangsLagerbereich.Protected = true;
            this.tbAusgangsLagerbereich.ReadOnly = true;
            this.tbAusgangsLagerbereich.Size = new System.Drawing.Size(198, 21);
            this.tbAusgangsLagerbereich.TabIndex = 33;
            this.tbAusgangsLagerbereich.TabStop = false;
            // 
            // tbAusgangsLagerplatz
            // 
            this.tbAusgangsLagerplatz.BackColor = System.Drawing.Color.Beige;
            this.tbAusgangsLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAusgangsLagerplatz.Location = new System.Drawing.Point(144, 160);
            this.tbAusgangsLagerplatz.Name = "tbAusgangsLagerplatz";
            this.tbAusgangsLagerplatz.Protected = true;
            this.tbAusgangsLagerplatz.ReadOnly = true;
            this.tbAusgangsLagerplatz.Size = new System.Drawing.Size(198, 21);
            this.tbAusgangsLagerplatz.TabIndex = 34;
            this.tbAusgangsLagerplatz.TabStop = false;
            // 
            // cobZielLagerplatz
            // 
            this.cobZielLagerplatz.Location = new System.Drawing.Point(86, 288);
            this.cobZielLagerplatz.Name = "cobZielLagerplatz";
            this.cobZielLagerplatz.Size = new System.Drawing.Size(256, 23);
            this.cobZielLagerplatz.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 20);
            this.label4.TabIndex = 35;
            this.label4.Text = "Lager";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 20);
            this.label5.TabIndex = 36;
            this.label5.Text = "Lagerbereich";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 20);
            this.label6.TabIndex = 37;
            this.label6.Text = "Lagerplatz";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 288);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 23);
            this.label7.TabIndex = 38;
            this.label7.Text = "Lagerplatz";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 192);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 21);
            this.label8.TabIndex = 39;
            this.label8.Text = "Lagermenge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 216);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(126, 21);
            this.label9.TabIndex = 40;
            this.label9.Text = "Umlagerungsmenge";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLagermenge
            // 
            this.tbLagermenge.BackColor = System.Drawing.Color.Beige;
            this.tbLagermenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLagermenge.Format = "n4";
            this.tbLagermenge.Location = new System.Drawing.Point(144, 192);
            this.tbLagermenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbLagermenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbLagermenge.Name = "tbLagermenge";
            this.tbLagermenge.Protected = true;
            this.tbLagermenge.ReadOnly = true;
            this.tbLagermenge.Size = new System.Drawing.Size(198, 21);
            this.tbLagermenge.TabIndex = 41;
            this.tbLagermenge.TabStop = false;
            this.tbLagermenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // tbUmlagerungsmenge
            // 
            this.tbUmlagerungsmenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbUmlagerungsmenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbUmlagerungsmenge.Format = "n4";
            this.tbUmlagerungsmenge.Location = new System.Drawing.Point(144, 216);
            this.tbUmlagerungsmenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbUmlagerungsmenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbUmlagerungsmenge.Name = "tbUmlagerungsmenge";
            this.tbUmlagerungsmenge.Size = new System.Drawing.Size(198, 21);
            this.tbUmlagerungsmenge.TabIndex = 42;
            this.tbUmlagerungsmenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tbLagermenge);
            this.groupBox1.Controls.Add(this.tbUmlagerungsmenge);
            this.groupBox1.Controls.Add(this.ucArtikelPicker);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.buAusgangslagerWählen);
            this.groupBox1.Controls.Add(this.tbAusgangsLagerort);
            this.groupBox1.Controls.Add(this.tbAusgangsLagerbereich);
            this.groupBox1.Controls.Add(this.tbAusgangsLagerplatz);
            this.groupBox1.Controls.Add(this.ucZielLager);
            this.groupBox1.Controls.Add(this.cobZielLagerplatz);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(359, 348);
            this.groupBox1.TabIndex = 43;
            this.groupBox1.TabStop = false;
            // 
            // ucArtikelPicker
            // 
            this.ucArtikelPicker.AllowEmpty = false;
            this.ucArtikelPicker.Artikel = null;
            this.ucArtikelPicker.ArtikelNummer = "";
            this.ucArtikelPicker.ArtikelValidieren = true;
            this.ucArtikelPicker.Location = new System.Drawing.Point(65, 24);
            this.ucArtikelPicker.Name = "ucArtikelPicker";
            this.ucArtikelPicker.Size = new System.Drawing.Size(277, 21);
            this.ucArtikelPicker.TabIndex = 1;
            this.ucArtikelPicker.AuswahlGeändert += new System.EventHandler(this.ucArtikelPicker_AuswahlGeändert);
            this.ucArtikelPicker.Validating += new System.ComponentModel.CancelEventHandler(this.ucArtikelPicker_Validating);
            // 
            // ucZielLager
            // 
            this.ucZielLager.LagerAuswahlAusInventur = false;
            this.ucZielLager.Location = new System.Drawing.Point(86, 261);
            this.ucZielLager.Name = "ucZielLager";
            this.ucZielLager.Size = new System.Drawing.Size(256, 21);
            this.ucZielLager.TabIndex = 3;
            this.ucZielLager.AuswahlGeändert += new System.EventHandler(this.ucZielLager_AuswahlGeändert);
            // 
            // LagerbuchungSelektionFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 393);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LagerbuchungSelektionFormular";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lagerbuchung Auswahl";
            this.Load += new System.EventHandler(this.LagerbuchungSelektionFormular_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
