namespace ArtikelModul
{
    public partial class BarcodeForm
    {
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirButton zephirButton4;
        private WindowsControlLibrary.BaseControls.ZephirButton zephirButton3;
        private WindowsControlLibrary.BaseControls.ZephirButton zephirButton1;
        private WindowsControlLibrary.BaseControls.ZephirButton zephirButton2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        internal LieferantenModul.LieferantenPicker ucHerstellerPicker;
        internal WindowsControlLibrary.BaseControls.ZephirComboBox cobBarcodeTyp;
        internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBarcode;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        internal KundenModul.KundenPicker ucKundenPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbExtern;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbBarcode;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeForm));
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbBarcode = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbExtern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucKundenPicker = new KundenModul.KundenPicker();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBarcodeTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucHerstellerPicker = new LieferantenModul.LieferantenPicker();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirButton4 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirButton3 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbBarcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirButton1 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirButton2 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(999, 52);
            // 
            // buErweitern
            // 
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("198d0519-2ba6-4df4-ae4e-81d20008b935");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(334, 52);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(665, 360);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(657, 332);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.lbBarcode);
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.cbExtern);
            this.groupBox1.Controls.Add(this.ucKundenPicker);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.cobBarcodeTyp);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.ucHerstellerPicker);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.zephirButton4);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.zephirButton3);
            this.groupBox1.Controls.Add(this.tbBarcode);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(651, 304);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(4, 172);
            this.zephirLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(69, 21);
            this.zephirLabel6.TabIndex = 41;
            this.zephirLabel6.Text = "Grafik";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbBarcode
            // 
            this.lbBarcode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbBarcode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbBarcode.Location = new System.Drawing.Point(93, 172);
            this.lbBarcode.Name = "lbBarcode";
            this.lbBarcode.Size = new System.Drawing.Size(552, 88);
            this.lbBarcode.TabIndex = 40;
            this.lbBarcode.Text = "<BARCODE>";
            this.lbBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(4, 112);
            this.zephirLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(69, 21);
            this.zephirLabel4.TabIndex = 39;
            this.zephirLabel4.Text = "Extern";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbExtern
            // 
            this.cbExtern.Location = new System.Drawing.Point(93, 113);
            this.cbExtern.Name = "cbExtern";
            this.cbExtern.Size = new System.Drawing.Size(24, 21);
            this.cbExtern.TabIndex = 38;
            this.cbExtern.CheckedChanged += new System.EventHandler(this.cbExtern_CheckedChanged);
            // 
            // ucKundenPicker
            // 
            this.ucKundenPicker.AnsprechpartnerPflicht = false;
            this.ucKundenPicker.KundenNummer = "";
            this.ucKundenPicker.KundeValidieren = true;
            this.ucKundenPicker.Location = new System.Drawing.Point(93, 140);
            this.ucKundenPicker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ucKundenPicker.Name = "ucKundenPicker";
            this.ucKundenPicker.Protected = true;
            this.ucKundenPicker.ProtectedSperre = true;
            this.ucKundenPicker.Size = new System.Drawing.Size(331, 21);
            this.ucKundenPicker.TabIndex = 36;
            this.ucKundenPicker.TabStop = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(4, 140);
            this.zephirLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(69, 21);
            this.zephirLabel3.TabIndex = 35;
            this.zephirLabel3.Text = "Kunde";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBarcodeTyp
            // 
            this.cobBarcodeTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBarcodeTyp.Location = new System.Drawing.Point(93, 57);
            this.cobBarcodeTyp.Name = "cobBarcodeTyp";
            this.cobBarcodeTyp.Size = new System.Drawing.Size(128, 23);
            this.cobBarcodeTyp.TabIndex = 33;
            this.cobBarcodeTyp.SelectedIndexChanged += new System.EventHandler(this.cobBarcodeTyp_SelectedIndexChanged);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(4, 57);
            this.zephirLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(69, 23);
            this.zephirLabel2.TabIndex = 34;
            this.zephirLabel2.Text = "Codetyp";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucHerstellerPicker
            // 
            this.ucHerstellerPicker.InStaffelpreiseRabatte = false;
            this.ucHerstellerPicker.Location = new System.Drawing.Point(93, 86);
            this.ucHerstellerPicker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ucHerstellerPicker.Name = "ucHerstellerPicker";
            this.ucHerstellerPicker.Size = new System.Drawing.Size(331, 21);
            this.ucHerstellerPicker.TabIndex = 2;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(4, 86);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 21);
            this.label11.TabIndex = 3;
            this.label11.Text = "Hersteller";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirButton4
            // 
            this.zephirButton4.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.zephirButton4.Location = new System.Drawing.Point(442, 57);
            this.zephirButton4.Name = "zephirButton4";
            this.zephirButton4.Size = new System.Drawing.Size(182, 23);
            this.zephirButton4.TabIndex = 32;
            this.zephirButton4.Text = "Grafik -> Datei";
            this.zephirButton4.UseVisualStyleBackColor = true;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(4, 30);
            this.zephirLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(84, 22);
            this.zephirLabel1.TabIndex = 4;
            this.zephirLabel1.Text = "Zeichenfolge";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirButton3
            // 
            this.zephirButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.zephirButton3.Location = new System.Drawing.Point(442, 28);
            this.zephirButton3.Name = "zephirButton3";
            this.zephirButton3.Size = new System.Drawing.Size(182, 23);
            this.zephirButton3.TabIndex = 31;
            this.zephirButton3.Text = "Grafik -> Zwischenablage";
            this.zephirButton3.UseVisualStyleBackColor = true;
            this.zephirButton3.Click += new System.EventHandler(this.zephirButton3_Click);
            // 
            // tbBarcode
            // 
            this.tbBarcode.BackColor = System.Drawing.SystemColors.Window;
            this.tbBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBarcode.Location = new System.Drawing.Point(93, 30);
            this.tbBarcode.Name = "tbBarcode";
            this.tbBarcode.Size = new System.Drawing.Size(331, 21);
            this.tbBarcode.TabIndex = 7;
            this.tbBarcode.TextChanged += new System.EventHandler(this.tbBarcode_TextChanged);
            // 
            // zephirButton1
            // 
            this.zephirButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.zephirButton1.Location = new System.Drawing.Point(331, 418);
            this.zephirButton1.Name = "zephirButton1";
            this.zephirButton1.Size = new System.Drawing.Size(96, 23);
            this.zephirButton1.TabIndex = 30;
            this.zephirButton1.Text = "Übernehmen";
            this.zephirButton1.UseVisualStyleBackColor = true;
            // 
            // zephirButton2
            // 
            this.zephirButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.zephirButton2.Location = new System.Drawing.Point(434, 418);
            this.zephirButton2.Name = "zephirButton2";
            this.zephirButton2.Size = new System.Drawing.Size(96, 23);
            this.zephirButton2.TabIndex = 31;
            this.zephirButton2.Text = "Abbrechen";
            this.zephirButton2.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // BarcodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(999, 453);
            this.Controls.Add(this.zephirButton2);
            this.Controls.Add(this.zephirButton1);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "BarcodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BarcodeForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BarcodeForm_FormClosed);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.zephirButton1, 0);
            this.Controls.SetChildIndex(this.zephirButton2, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
