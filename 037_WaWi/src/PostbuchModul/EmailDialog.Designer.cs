using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PostbuchModul
{
    partial class EmailDialog : ZephirBaseDialog
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ZephirButton buErstellen;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobTeilnehmer;
        private WindowsControlLibrary.Base.BasePicker ucTeilnehmerDummy;
        private WindowsControlLibrary.Base.BasePicker ucTeilnehmer;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKontakte;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnsprechpartner;
        private System.Windows.Forms.GroupBox gbEmpfänger;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBetreff;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailDialog));
            buErstellen = new WindowsControlLibrary.BaseControls.ZephirButton();
            buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            gbEmpfänger = new System.Windows.Forms.GroupBox();
            label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbBetreff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            tbAnsprechpartner = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucTeilnehmerDummy = new WindowsControlLibrary.Base.BasePicker();
            ucTeilnehmer = new WindowsControlLibrary.Base.BasePicker();
            cobTeilnehmer = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            cbKontakte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            gbEmpfänger.SuspendLayout();
            this.SuspendLayout();
            // 
            // buErstellen
            // 
            this.buErstellen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buErstellen.Location = new System.Drawing.Point(280, 200);
            this.buErstellen.Name = "buErstellen";
            this.buErstellen.Size = new System.Drawing.Size(80, 23);
            this.buErstellen.TabIndex = 1;
            this.buErstellen.Text = "Erstellen";
            this.buErstellen.Click += new System.EventHandler(this.buErstellen_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(368, 200);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbrechen_Click);
            // 
            // gbEmpfänger
            // 
            this.gbEmpfänger.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top);
            this.gbEmpfänger.Controls.Add(this.label4);
            this.gbEmpfänger.Controls.Add(this.tbBetreff);
            this.gbEmpfänger.Controls.Add(this.tbAnsprechpartner);
            this.gbEmpfänger.Controls.Add(this.label2);
            this.gbEmpfänger.Controls.Add(this.label1);
            this.gbEmpfänger.Controls.Add(this.label5);
            this.gbEmpfänger.Controls.Add(this.ucTeilnehmerDummy);
            this.gbEmpfänger.Controls.Add(this.ucTeilnehmer);
            this.gbEmpfänger.Controls.Add(this.cobTeilnehmer);
            this.gbEmpfänger.Controls.Add(this.cbKontakte);
            this.gbEmpfänger.Location = new System.Drawing.Point(0, 0);
            this.gbEmpfänger.Name = "gbEmpfänger";
            this.gbEmpfänger.Size = new System.Drawing.Size(464, 192);
            this.gbEmpfänger.TabIndex = 0;
            this.gbEmpfänger.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 21);
            this.label4.TabIndex = 33;
            this.label4.Text = "Betreff";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBetreff
            // 
            this.tbBetreff.AcceptsReturn = true;
            this.tbBetreff.AcceptsTab = true;
            this.tbBetreff.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.tbBetreff.BackColor = System.Drawing.SystemColors.Window;
            this.tbBetreff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetreff.HideSelection = false;
            this.tbBetreff.Location = new System.Drawing.Point(120, 121);
            this.tbBetreff.MaxLength = 255;
            this.tbBetreff.Multiline = true;
            this.tbBetreff.Name = "tbBetreff";
            this.tbBetreff.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBetreff.Size = new System.Drawing.Size(328, 53);
            this.tbBetreff.TabForwardHandling = false;
            this.tbBetreff.TabIndex = 4;
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Top);
            this.tbAnsprechpartner.BackColor = System.Drawing.Color.Beige;
            this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new System.Drawing.Point(120, 88);
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Protected = true;
            this.tbAnsprechpartner.ReadOnly = true;
            this.tbAnsprechpartner.Size = new System.Drawing.Size(328, 21);
            this.tbAnsprechpartner.TabIndex = 3;
            this.tbAnsprechpartner.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 21);
            this.label2.TabIndex = 31;
            this.label2.Text = "Ansprechpartner";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(344, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 21);
            this.label1.TabIndex = 29;
            this.label1.Text = "In Kontakte";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 21);
            this.label5.TabIndex = 28;
            this.label5.Text = "Empfänger";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTeilnehmerDummy
            // 
            this.ucTeilnehmerDummy.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Top);
            this.ucTeilnehmerDummy.Location = new System.Drawing.Point(120, 56);
            this.ucTeilnehmerDummy.Name = "ucTeilnehmerDummy";
            this.ucTeilnehmerDummy.Protected = true;
            this.ucTeilnehmerDummy.Size = new System.Drawing.Size(328, 21);
            this.ucTeilnehmerDummy.TabIndex = 2;
            this.ucTeilnehmerDummy.TabStop = false;
            // 
            // ucTeilnehmer
            // 
            this.ucTeilnehmer.Location = new System.Drawing.Point(120, 56);
            this.ucTeilnehmer.Name = "ucTeilnehmer";
            this.ucTeilnehmer.Protected = true;
            this.ucTeilnehmer.Size = new System.Drawing.Size(328, 21);
            this.ucTeilnehmer.TabIndex = 26;
            this.ucTeilnehmer.TabStop = false;
            // 
            // cobTeilnehmer
            // 
            this.cobTeilnehmer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTeilnehmer.Location = new System.Drawing.Point(120, 24);
            this.cobTeilnehmer.Name = "cobTeilnehmer";
            this.cobTeilnehmer.Size = new System.Drawing.Size(160, 23);
            this.cobTeilnehmer.TabIndex = 0;
            this.cobTeilnehmer.SelectedIndexChanged += new System.EventHandler(this.cobTeilnehmer_SelectedIndexChanged);
            // 
            // cbKontakte
            // 
            this.cbKontakte.Location = new System.Drawing.Point(432, 24);
            this.cbKontakte.Name = "cbKontakte";
            this.cbKontakte.Size = new System.Drawing.Size(21, 21);
            this.cbKontakte.TabIndex = 1;
            // 
            // EmailDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(466, 231);
            this.Controls.Add(this.gbEmpfänger);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buErstellen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new System.Drawing.Size(472, 256);
            this.Name = "EmailDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "E-Mail";
            this.gbEmpfänger.ResumeLayout(false);
            this.gbEmpfänger.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
