namespace WaWi.Belege.BaseGUI
{
    partial class ÜberführungsMengeDlg
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.dtbPosMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbPosMengePrz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbPosPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbMaxPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbMaxProzent = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbMaxMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // dtbPosMenge
            // 
            this.dtbPosMenge.BackColor = System.Drawing.SystemColors.Window;
            this.dtbPosMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbPosMenge.Location = new System.Drawing.Point(125, 12);
            this.dtbPosMenge.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.dtbPosMenge.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.dtbPosMenge.Name = "dtbPosMenge";
            this.dtbPosMenge.Size = new System.Drawing.Size(100, 21);
            this.dtbPosMenge.TabIndex = 7;
            this.dtbPosMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbPosMenge.Validated += new System.EventHandler(this.dtbPosMenge_Validated);
            // 
            // dtbPosMengePrz
            // 
            this.dtbPosMengePrz.BackColor = System.Drawing.SystemColors.Window;
            this.dtbPosMengePrz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbPosMengePrz.Location = new System.Drawing.Point(126, 72);
            this.dtbPosMengePrz.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.dtbPosMengePrz.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.dtbPosMengePrz.Name = "dtbPosMengePrz";
            this.dtbPosMengePrz.Size = new System.Drawing.Size(100, 21);
            this.dtbPosMengePrz.TabIndex = 8;
            this.dtbPosMengePrz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbPosMengePrz.Validated += new System.EventHandler(this.dtbPosMengePrz_Validated);
            // 
            // dtbPosPreis
            // 
            this.dtbPosPreis.BackColor = System.Drawing.SystemColors.Window;
            this.dtbPosPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbPosPreis.Location = new System.Drawing.Point(126, 42);
            this.dtbPosPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbPosPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbPosPreis.Name = "dtbPosPreis";
            this.dtbPosPreis.Size = new System.Drawing.Size(100, 21);
            this.dtbPosPreis.TabIndex = 9;
            this.dtbPosPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbPosPreis.Validated += new System.EventHandler(this.dtbPosPreis_Validated);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(12, 12);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 21);
            this.label14.TabIndex = 10;
            this.label14.Text = "Menge";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(12, 72);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(91, 21);
            this.zephirLabel1.TabIndex = 11;
            this.zephirLabel1.Text = "Prozent";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(12, 42);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(91, 21);
            this.zephirLabel2.TabIndex = 12;
            this.zephirLabel2.Text = "Positionspreis";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btOK.Location = new System.Drawing.Point(178, 108);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 25);
            this.btOK.TabIndex = 14;
            this.btOK.Text = "Übernehmen";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(284, 108);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 25);
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Abbrechen";
            // 
            // lbMaxPreis
            // 
            this.lbMaxPreis.Location = new System.Drawing.Point(228, 42);
            this.lbMaxPreis.Name = "lbMaxPreis";
            this.lbMaxPreis.Size = new System.Drawing.Size(115, 21);
            this.lbMaxPreis.TabIndex = 16;
            this.lbMaxPreis.Text = "0 ... 0,01 (2,33)";
            this.lbMaxPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMaxProzent
            // 
            this.lbMaxProzent.Location = new System.Drawing.Point(228, 72);
            this.lbMaxProzent.Name = "lbMaxProzent";
            this.lbMaxProzent.Size = new System.Drawing.Size(115, 21);
            this.lbMaxProzent.TabIndex = 17;
            this.lbMaxProzent.Text = "0 ... 100,00%";
            this.lbMaxProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMaxMenge
            // 
            this.lbMaxMenge.Location = new System.Drawing.Point(227, 12);
            this.lbMaxMenge.Name = "lbMaxMenge";
            this.lbMaxMenge.Size = new System.Drawing.Size(115, 21);
            this.lbMaxMenge.TabIndex = 18;
            this.lbMaxMenge.Text = "0 ... 0,00 (2,00)";
            this.lbMaxMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ÜberführungsMengeDlg
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(412, 144);
            this.Controls.Add(this.lbMaxMenge);
            this.Controls.Add(this.lbMaxProzent);
            this.Controls.Add(this.lbMaxPreis);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.dtbPosPreis);
            this.Controls.Add(this.dtbPosMengePrz);
            this.Controls.Add(this.dtbPosMenge);
            this.Name = "ÜberführungsMengeDlg";
            this.Text = "Überführungsmenge-Dialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosMenge;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosMengePrz;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxProzent;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxMenge;
    }
}
