using WindowsControlLibrary.BaseControls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace BuchungModul
{
    partial class KassenbuchPicker
    {
        #region Komponenten-Designer
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Vom Komponenten-Designer generierter Code

        private ZephirLabel label12;
        private DecimalTextBox tbEndbestand;
        private ZephirLabel label9;
        private DecimalTextBox tbAnfangsbestand;

        /// <summary>
        ///   Erforderliche Methode für die Designerunterstützung. 
        ///   Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.label12 = new ZephirLabel();
            this.tbEndbestand = new DecimalTextBox();
            this.label9 = new ZephirLabel();
            this.tbAnfangsbestand = new DecimalTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.buSuchen.Dock = System.Windows.Forms.DockStyle.None;
            this.buSuchen.Location = new System.Drawing.Point(48, 0);
            this.buSuchen.Size = new System.Drawing.Size(19, 20);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
            this.tbBezeichnung.Location = new System.Drawing.Point(64, 0);
            this.tbBezeichnung.Size = new System.Drawing.Size(384, 21);
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(248, 30);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(75, 21);
            this.label12.TabIndex = 14;
            this.label12.Text = "Endbestand";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEndbestand
            // 
            this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
            this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEndbestand.Location = new System.Drawing.Point(328, 30);
            this.tbEndbestand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEndbestand.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbEndbestand.Name = "tbEndbestand";
            this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
            this.tbEndbestand.TabIndex = 15;
            this.tbEndbestand.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(4, 30);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(99, 21);
            this.label9.TabIndex = 12;
            this.label9.Text = "Anfangsbestand";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAnfangsbestand
            // 
            this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 30);
            this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAnfangsbestand.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAnfangsbestand.Name = "tbAnfangsbestand";
            this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
            this.tbAnfangsbestand.TabIndex = 13;
            this.tbAnfangsbestand.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // KassenbuchPicker
            // 
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbEndbestand);
            this.Controls.Add(this.tbAnfangsbestand);
            this.Controls.Add(this.label9);
            this.Name = "KassenbuchPicker";
            this.Size = new System.Drawing.Size(448, 64);
            this.Controls.SetChildIndex(this.tbCode, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.tbAnfangsbestand, 0);
            this.Controls.SetChildIndex(this.tbEndbestand, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.Controls.SetChildIndex(this.tbBezeichnung, 0);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion Komponenten-Designer
    }
}
