using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
namespace WaWi.Geschäftspartner
{
    partial class QuellenSteuerGeschäftspartnerDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbBefreiung;
        private ZephirListView lvBefreiung;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private System.Windows.Forms.ColumnHeader chBefreit;
        private System.Windows.Forms.ColumnHeader chQStArt;
        private ZephirComboBox cobSteuerzahlerTyp;
        private ZephirLabel lSteuerzahlerTyp;
        private ZephirComboBox cobSteuerregelung;
        private ZephirLabel lSteuerregelung;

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
            this.gbBefreiung = new System.Windows.Forms.GroupBox();
            this.lvBefreiung = new ZephirListView();
            this.chBefreit = new System.Windows.Forms.ColumnHeader();
            this.chQStArt = new System.Windows.Forms.ColumnHeader();
            this.gbAllgemein = new System.Windows.Forms.GroupBox();
            this.cobSteuerzahlerTyp = new ZephirComboBox();
            this.lSteuerzahlerTyp = new ZephirLabel();
            this.cobSteuerregelung = new ZephirComboBox();
            this.lSteuerregelung = new ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbBefreiung.SuspendLayout();
            this.gbAllgemein.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(374, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(286, 6);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 324);
            this.buttonPanel.Size = new System.Drawing.Size(460, 38);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbBefreiung);
            this.groupBox1.Controls.Add(this.gbAllgemein);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 362);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // gbBefreiung
            // 
            this.gbBefreiung.Controls.Add(this.lvBefreiung);
            this.gbBefreiung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBefreiung.Location = new System.Drawing.Point(3, 105);
            this.gbBefreiung.Name = "gbBefreiung";
            this.gbBefreiung.Size = new System.Drawing.Size(454, 212);
            this.gbBefreiung.TabIndex = 1;
            this.gbBefreiung.TabStop = false;
            this.gbBefreiung.Text = "Quellensteuerbefreiung";
            // 
            // lvBefreiung
            // 
            this.lvBefreiung.AllowColumnReorder = true;
            this.lvBefreiung.BackColor = System.Drawing.SystemColors.Window;
            this.lvBefreiung.CheckBoxes = true;
            this.lvBefreiung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.chBefreit,
                this.chQStArt});
            this.lvBefreiung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBefreiung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBefreiung.FullRowSelect = true;
            this.lvBefreiung.GridLines = true;
            this.lvBefreiung.HideSelection = false;
            this.lvBefreiung.Location = new System.Drawing.Point(3, 17);
            this.lvBefreiung.Name = "lvBefreiung";
            this.lvBefreiung.Protected = false;
            this.lvBefreiung.Size = new System.Drawing.Size(448, 192);
            this.lvBefreiung.SpalteAnpassen = true;
            this.lvBefreiung.SpaltenGeschützt = new int[0];
            this.lvBefreiung.TabIndex = 0;
            this.lvBefreiung.UseCompatibleStateImageBehavior = false;
            this.lvBefreiung.View = System.Windows.Forms.View.Details;
            // 
            // chBefreit
            // 
            this.chBefreit.Text = "Befreit";
            this.chBefreit.Width = 89;
            // 
            // chQStArt
            // 
            this.chQStArt.Text = "Quellensteuerart";
            this.chQStArt.Width = 268;
            // 
            // gbAllgemein
            // 
            this.gbAllgemein.Controls.Add(this.cobSteuerzahlerTyp);
            this.gbAllgemein.Controls.Add(this.lSteuerzahlerTyp);
            this.gbAllgemein.Controls.Add(this.cobSteuerregelung);
            this.gbAllgemein.Controls.Add(this.lSteuerregelung);
            this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAllgemein.Location = new System.Drawing.Point(3, 17);
            this.gbAllgemein.Name = "gbAllgemein";
            this.gbAllgemein.Size = new System.Drawing.Size(454, 88);
            this.gbAllgemein.TabIndex = 0;
            this.gbAllgemein.TabStop = false;
            this.gbAllgemein.Text = "Allgemein";
            // 
            // cobSteuerzahlerTyp
            // 
            this.cobSteuerzahlerTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSteuerzahlerTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSteuerzahlerTyp.FormattingEnabled = true;
            this.cobSteuerzahlerTyp.Location = new System.Drawing.Point(240, 50);
            this.cobSteuerzahlerTyp.Name = "cobSteuerzahlerTyp";
            this.cobSteuerzahlerTyp.SelectedID = 0;
            this.cobSteuerzahlerTyp.Size = new System.Drawing.Size(207, 23);
            this.cobSteuerzahlerTyp.TabIndex = 91;
            // 
            // lSteuerzahlerTyp
            // 
            this.lSteuerzahlerTyp.Location = new System.Drawing.Point(3, 50);
            this.lSteuerzahlerTyp.Name = "lSteuerzahlerTyp";
            this.lSteuerzahlerTyp.Size = new System.Drawing.Size(116, 21);
            this.lSteuerzahlerTyp.TabIndex = 90;
            this.lSteuerzahlerTyp.Text = "Steuerzahlertyp";
            this.lSteuerzahlerTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSteuerregelung
            // 
            this.cobSteuerregelung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSteuerregelung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSteuerregelung.FormattingEnabled = true;
            this.cobSteuerregelung.Location = new System.Drawing.Point(240, 17);
            this.cobSteuerregelung.Name = "cobSteuerregelung";
            this.cobSteuerregelung.SelectedID = 0;
            this.cobSteuerregelung.Size = new System.Drawing.Size(207, 23);
            this.cobSteuerregelung.TabIndex = 89;
            // 
            // lSteuerregelung
            // 
            this.lSteuerregelung.Location = new System.Drawing.Point(3, 17);
            this.lSteuerregelung.Name = "lSteuerregelung";
            this.lSteuerregelung.Size = new System.Drawing.Size(116, 21);
            this.lSteuerregelung.TabIndex = 88;
            this.lSteuerregelung.Text = "Steuerregelung";
            this.lSteuerregelung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // QuellenSteuerGeschäftspartnerDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(460, 362);
            this.Controls.Add(this.groupBox1);
            this.Name = "QuellenSteuerGeschäftspartnerDialog";
            this.Text = "Quellensteuereinrichtung Geschäftspartner";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbBefreiung.ResumeLayout(false);
            this.gbAllgemein.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
