namespace FiBuModul.Kostenstelle.Kostenbereiche
{
    partial class KostenbereichFormular
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private WindowsControlLibrary.FocusableGroupBox fgbKonten;
        private WindowsControlLibrary.SpecialControls.EditableListView lvKostenstellen;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1, label2, label5;
        private System.Windows.Forms.TabPage tabBereich;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbBemerkung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbStandard;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3, label4;
        private KostenbereichSuchPanel ucSuchPanel;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGKF;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbObligatorisch;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbNummer;


        /// <summary>
        /// Freigabe aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen freigegeben werden sollen; andernfalls False.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KostenbereichFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabBereich = new System.Windows.Forms.TabPage();
            this.gbAllgemein = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbGKF = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cbObligatorisch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbStandard = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
            this.lvKostenstellen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chAktiv = new System.Windows.Forms.ColumnHeader();
            this.chGKZS = new System.Windows.Forms.ColumnHeader();
            this.ucSuchPanel = new FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichSuchPanel();
            this.tcFormular.SuspendLayout();
            this.tabBereich.SuspendLayout();
            this.gbAllgemein.SuspendLayout();
            this.fgbKonten.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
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
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(232, 488);
            this.buErweitern.Size = new System.Drawing.Size(32, 24);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(72, 488);
            this.buOK.Size = new System.Drawing.Size(40, 24);
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("5036f964-e266-417d-bf7d-5f7dab436e20");
            this.tcFormular.Controls.Add(this.tabBereich);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.Location = new System.Drawing.Point(456, 45);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(536, 608);
            this.tcFormular.TabIndex = 1;
            // 
            // tabBereich
            // 
            this.tabBereich.Controls.Add(this.gbAllgemein);
            this.tabBereich.Controls.Add(this.fgbKonten);
            this.tabBereich.Location = new System.Drawing.Point(4, 24);
            this.tabBereich.Name = "tabBereich";
            this.tabBereich.Size = new System.Drawing.Size(528, 580);
            this.tabBereich.TabIndex = 1;
            this.tabBereich.Text = "Kostenbereich";
            this.tabBereich.Visible = false;
            // 
            // gbAllgemein
            // 
            this.gbAllgemein.Controls.Add(this.label4);
            this.gbAllgemein.Controls.Add(this.label3);
            this.gbAllgemein.Controls.Add(this.tbGKF);
            this.gbAllgemein.Controls.Add(this.cbObligatorisch);
            this.gbAllgemein.Controls.Add(this.cbStandard);
            this.gbAllgemein.Controls.Add(this.tbBezeichnung);
            this.gbAllgemein.Controls.Add(this.label5);
            this.gbAllgemein.Controls.Add(this.tbBemerkung);
            this.gbAllgemein.Controls.Add(this.label2);
            this.gbAllgemein.Controls.Add(this.label1);
            this.gbAllgemein.Controls.Add(this.tbNummer);
            this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
            this.gbAllgemein.Name = "gbAllgemein";
            this.gbAllgemein.Size = new System.Drawing.Size(528, 200);
            this.gbAllgemein.TabIndex = 0;
            this.gbAllgemein.TabStop = false;
            this.gbAllgemein.Text = "Allgemein";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(219, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 23);
            this.label4.TabIndex = 17;
            this.label4.Text = "%";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 21);
            this.label3.TabIndex = 16;
            this.label3.Text = "Gemeinkostenfaktor";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGKF
            // 
            this.tbGKF.BackColor = System.Drawing.SystemColors.Window;
            this.tbGKF.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbGKF.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGKF.Location = new System.Drawing.Point(128, 96);
            this.tbGKF.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            this.tbGKF.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbGKF.Name = "tbGKF";
            this.tbGKF.Size = new System.Drawing.Size(88, 21);
            this.tbGKF.TabIndex = 15;
            this.tbGKF.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cbObligatorisch
            // 
            this.cbObligatorisch.Location = new System.Drawing.Point(288, 96);
            this.cbObligatorisch.Name = "cbObligatorisch";
            this.cbObligatorisch.Size = new System.Drawing.Size(160, 24);
            this.cbObligatorisch.TabIndex = 14;
            this.cbObligatorisch.Text = "obligatorischer Wert";
            // 
            // cbStandard
            // 
            this.cbStandard.Location = new System.Drawing.Point(288, 32);
            this.cbStandard.Name = "cbStandard";
            this.cbStandard.Size = new System.Drawing.Size(128, 24);
            this.cbStandard.TabIndex = 13;
            this.cbStandard.Text = "Standardbereich";
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(128, 68);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(392, 21);
            this.tbBezeichnung.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "Bezeichnung";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.AcceptsTab = true;
            this.tbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBemerkung.BilderNichtMöglich = true;
            this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkung.HideSelection = false;
            this.tbBemerkung.IsBeschreibung = true;
            this.tbBemerkung.Location = new System.Drawing.Point(128, 132);
            this.tbBemerkung.Maxspeicherplatz = 0;
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.Palette = null;
            this.tbBemerkung.Protected = false;
            this.tbBemerkung.Size = new System.Drawing.Size(392, 64);
            this.tbBemerkung.TabIndex = 4;
            this.tbBemerkung.TabStop = false;
            this.tbBemerkung.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 19);
            this.label2.TabIndex = 5;
            this.label2.Text = "Bemerkung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 21);
            this.label1.TabIndex = 4;
            this.label1.Text = "Nummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(128, 32);
            this.tbNummer.MaxLength = 11;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(88, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // fgbKonten
            // 
            this.fgbKonten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbKonten.Controls.Add(this.lvKostenstellen);
            this.fgbKonten.ForeColor = System.Drawing.Color.Black;
            this.fgbKonten.Location = new System.Drawing.Point(0, 200);
            this.fgbKonten.Name = "fgbKonten";
            this.fgbKonten.Size = new System.Drawing.Size(528, 380);
            this.fgbKonten.TabIndex = 1;
            this.fgbKonten.TabStop = false;
            this.fgbKonten.Text = "Kostenstellen";
            // 
            // lvKostenstellen
            // 
            this.lvKostenstellen.AllowColumnReorder = true;
            this.lvKostenstellen.BackColor = System.Drawing.SystemColors.Window;
            this.lvKostenstellen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chAktiv,
            this.chGKZS});
            this.lvKostenstellen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKostenstellen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKostenstellen.FullRowSelect = true;
            this.lvKostenstellen.GridLines = true;
            this.lvKostenstellen.HideSelection = false;
            this.lvKostenstellen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Editieren;
            this.lvKostenstellen.Location = new System.Drawing.Point(3, 17);
            this.lvKostenstellen.MultiSelect = true;
            this.lvKostenstellen.Name = "lvKostenstellen";
            this.lvKostenstellen.Protected = false;
            this.lvKostenstellen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvKostenstellen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvKostenstellen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvKostenstellen.RecoverText = "";
            this.lvKostenstellen.Size = new System.Drawing.Size(522, 360);
            this.lvKostenstellen.SpalteAnpassen = true;
            this.lvKostenstellen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvKostenstellen.TabIndex = 0;
            this.lvKostenstellen.UseCompatibleStateImageBehavior = false;
            this.lvKostenstellen.View = System.Windows.Forms.View.Details;
            this.lvKostenstellen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKostenstellen_ItemLöschen);
            this.lvKostenstellen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKostenstellen_ItemHinzufügen);
            this.lvKostenstellen.SelectedIndexChanged += new System.EventHandler(this.lvKostenstellen_SelectedIndexChanged);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 61;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 277;
            // 
            // chAktiv
            // 
            this.chAktiv.Text = "Status";
            // 
            // chGKZS
            // 
            this.chGKZS.Text = "GKZuschlagssatz";
            this.chGKZS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGKZS.Width = 100;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(456, 608);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // KostenbereichFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 653);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.ucSuchPanel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "KostenbereichFormular";
            this.Text = "Kostenbereiche";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabBereich.ResumeLayout(false);
            this.gbAllgemein.ResumeLayout(false);
            this.gbAllgemein.PerformLayout();
            this.fgbKonten.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ColumnHeader chAktiv;
        private System.Windows.Forms.ColumnHeader chGKZS;
    }
}
