namespace WaWi.MehrwertsteuerUmstellung
{
    public partial class FakturaTransferFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        #region Windows Form-Designer generierter Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FakturaTransferFormular));
            gbSteuerschlüsselNormal = new System.Windows.Forms.GroupBox();
            cobStSatzNormalNeu = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbStSchlNeuEKNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbStSchlNeuVKNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucStSchlVerkaufAltNormal = new FiBuModul.SteuerschlüsselPicker();
            ucStSchlEinkaufAltNormal = new FiBuModul.SteuerschlüsselPicker();
            riInfo = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            gbSachkontenNormal = new System.Windows.Forms.GroupBox();
            zephirLabel43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlVStaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlVStneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwMwStaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwVStaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwVStneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwMwStneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlMwStaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlMwStneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbSkontiKualtNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiLialtNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiLineuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiKuneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbErlösealtNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbKostenaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbKostenneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbErlöseneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbMwStNFaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbVorstaltNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbVorstneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStNFneuNormal = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tsFunktionen = new System.Windows.Forms.ToolStripSplitButton();
            tsAusführen = new System.Windows.Forms.ToolStripButton();
            gbAllgemein = new System.Windows.Forms.GroupBox();
            cobStSatzErmäßigtAlt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            zephirLabel54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobStSatzNormalAlt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            zephirLabel53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbFiBu = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbArtikelstamm = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbErmäßigung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            dpUmstellungsdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            lUmstellungsdatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            gbNormal = new System.Windows.Forms.GroupBox();
            gbErmäßigt = new System.Windows.Forms.GroupBox();
            gbSachkontenErmäßigt = new System.Windows.Forms.GroupBox();
            zephirLabel49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlMwStaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlMwStneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlVStaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlVStneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwMwStaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwMwStneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel47 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwVStaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwVStneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbSkontiKualtErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiLialtErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErwaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErwneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiLineuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbSkontiKuneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbErlösealtErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbKostenaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbInnergErlaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbInnergErlneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbKostenneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbErlöseneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbMwStNFaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbVorstaltErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbVorstneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbMwStNFneuErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            gbSteuerschlüsselErmäßigt = new System.Windows.Forms.GroupBox();
            cobStSatzErmäßigtNeu = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            zephirLabel32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbStSchlNeuEKErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            tbStSchlNeuVKErmäßigt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            zephirLabel35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucStSchlVerkaufAltErmäßigt = new FiBuModul.SteuerschlüsselPicker();
            ucStSchlEinkaufAltErmäßigt = new FiBuModul.SteuerschlüsselPicker();
            miBelegAktivieren = new System.Windows.Forms.ToolStripMenuItem();
            miBelegDeAktivieren = new System.Windows.Forms.ToolStripMenuItem();
            gbSteuerschlüsselNormal.SuspendLayout();
            gbSachkontenNormal.SuspendLayout();
            gbAllgemein.SuspendLayout();
            gbNormal.SuspendLayout();
            gbErmäßigt.SuspendLayout();
            gbSachkontenErmäßigt.SuspendLayout();
            gbSteuerschlüsselErmäßigt.SuspendLayout();
            SuspendLayout();
            //
            // buAbbrechen
            //
            buAbbrechen.Location = new System.Drawing.Point(989, 705);
            //
            // imageList
            //
            imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "");
            imageList.Images.SetKeyName(6, "");
            imageList.Images.SetKeyName(7, "");
            imageList.Images.SetKeyName(8, "");
            imageList.Images.SetKeyName(9, "");
            imageList.Images.SetKeyName(10, "");
            imageList.Images.SetKeyName(11, "");
            imageList.Images.SetKeyName(12, "");
            imageList.Images.SetKeyName(13, "");
            imageList.Images.SetKeyName(14, "");
            imageList.Images.SetKeyName(15, "");
            imageList.Images.SetKeyName(16, "");
            imageList.Images.SetKeyName(17, "");
            imageList.Images.SetKeyName(18, "");
            imageList.Images.SetKeyName(19, "");
            imageList.Images.SetKeyName(20, "");
            //
            // buErweitern
            //
            buErweitern.Location = new System.Drawing.Point(1069, 705);
            //
            // buOK
            //
            buOK.Location = new System.Drawing.Point(909, 705);
            //
            // gbSteuerschlüsselNormal
            //
            gbSteuerschlüsselNormal.Controls.Add(cobStSatzNormalNeu);
            gbSteuerschlüsselNormal.Controls.Add(label4);
            gbSteuerschlüsselNormal.Controls.Add(zephirLabel1);
            gbSteuerschlüsselNormal.Controls.Add(label3);
            gbSteuerschlüsselNormal.Controls.Add(tbStSchlNeuEKNormal);
            gbSteuerschlüsselNormal.Controls.Add(tbStSchlNeuVKNormal);
            gbSteuerschlüsselNormal.Controls.Add(label43);
            gbSteuerschlüsselNormal.Controls.Add(label42);
            gbSteuerschlüsselNormal.Controls.Add(ucStSchlVerkaufAltNormal);
            gbSteuerschlüsselNormal.Controls.Add(ucStSchlEinkaufAltNormal);
            gbSteuerschlüsselNormal.Dock = System.Windows.Forms.DockStyle.Top;
            gbSteuerschlüsselNormal.Location = new System.Drawing.Point(3, 17);
            gbSteuerschlüsselNormal.Name = "gbSteuerschlüsselNormal";
            gbSteuerschlüsselNormal.Size = new System.Drawing.Size(1002, 67);
            gbSteuerschlüsselNormal.TabIndex = 47;
            gbSteuerschlüsselNormal.TabStop = false;
            gbSteuerschlüsselNormal.Text = "Steuerschlüssel und Steuersatz";
            //
            // cobStSatzNormalNeu
            //
            cobStSatzNormalNeu.BackColor = System.Drawing.SystemColors.Window;
            cobStSatzNormalNeu.ForeColor = System.Drawing.SystemColors.ControlText;
            cobStSatzNormalNeu.Location = new System.Drawing.Point(740, 17);
            cobStSatzNormalNeu.MaxLength = 5;
            cobStSatzNormalNeu.Name = "cobStSatzNormalNeu";
            cobStSatzNormalNeu.SelectedID = 0;
            cobStSatzNormalNeu.Size = new System.Drawing.Size(79, 23);
            cobStSatzNormalNeu.Sorted = true;
            cobStSatzNormalNeu.TabIndex = 8;
            //
            // label4
            //
            label4.Location = new System.Drawing.Point(339, 40);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(90, 22);
            label4.TabIndex = 59;
            label4.Text = "Verkauf neu";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel1
            //
            zephirLabel1.Location = new System.Drawing.Point(630, 16);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new System.Drawing.Size(107, 23);
            zephirLabel1.TabIndex = 9;
            zephirLabel1.Text = "Steuersatz neu";
            zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label3
            //
            label3.Location = new System.Drawing.Point(16, 42);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(100, 21);
            label3.TabIndex = 59;
            label3.Text = "Einkauf neu";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbStSchlNeuEKNormal
            //
            tbStSchlNeuEKNormal.Location = new System.Drawing.Point(160, 43);
            tbStSchlNeuEKNormal.MaxLength = 11;
            tbStSchlNeuEKNormal.Name = "tbStSchlNeuEKNormal";
            tbStSchlNeuEKNormal.Size = new System.Drawing.Size(35, 21);
            tbStSchlNeuEKNormal.TabIndex = 64;
            //
            // tbStSchlNeuVKNormal
            //
            tbStSchlNeuVKNormal.Location = new System.Drawing.Point(432, 41);
            tbStSchlNeuVKNormal.MaxLength = 11;
            tbStSchlNeuVKNormal.Name = "tbStSchlNeuVKNormal";
            tbStSchlNeuVKNormal.Size = new System.Drawing.Size(35, 21);
            tbStSchlNeuVKNormal.TabIndex = 64;
            //
            // label43
            //
            label43.Location = new System.Drawing.Point(336, 17);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(93, 21);
            label43.TabIndex = 60;
            label43.Text = "Verkauf alt";
            label43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label42
            //
            label42.Location = new System.Drawing.Point(16, 18);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(100, 21);
            label42.TabIndex = 59;
            label42.Text = "Einkauf alt";
            label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucStSchlVerkaufAltNormal
            //
            ucStSchlVerkaufAltNormal.Location = new System.Drawing.Point(432, 17);
            ucStSchlVerkaufAltNormal.Name = "ucStSchlVerkaufAltNormal";
            ucStSchlVerkaufAltNormal.NullZulässig = false;
            ucStSchlVerkaufAltNormal.Protected = true;
            ucStSchlVerkaufAltNormal.ProtectedSperre = true;
            ucStSchlVerkaufAltNormal.Size = new System.Drawing.Size(170, 21);
            ucStSchlVerkaufAltNormal.TabIndex = 57;
            ucStSchlVerkaufAltNormal.TabStop = false;
            //
            // ucStSchlEinkaufAltNormal
            //
            ucStSchlEinkaufAltNormal.Location = new System.Drawing.Point(160, 18);
            ucStSchlEinkaufAltNormal.Name = "ucStSchlEinkaufAltNormal";
            ucStSchlEinkaufAltNormal.NullZulässig = false;
            ucStSchlEinkaufAltNormal.Protected = true;
            ucStSchlEinkaufAltNormal.ProtectedSperre = true;
            ucStSchlEinkaufAltNormal.Size = new System.Drawing.Size(170, 21);
            ucStSchlEinkaufAltNormal.TabIndex = 56;
            ucStSchlEinkaufAltNormal.TabStop = false;
            //
            // riInfo
            //
            riInfo.AcceptsTab = true;
            riInfo.BackColor = System.Drawing.Color.Beige;
            riInfo.BilderNichtMöglich = true;
            riInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            riInfo.Dock = System.Windows.Forms.DockStyle.Top;
            riInfo.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            riInfo.HideSelection = false;
            riInfo.Location = new System.Drawing.Point(0, 45);
            riInfo.Maxspeicherplatz = 0;
            riInfo.Name = "riInfo";
            riInfo.Palette = null;
            riInfo.Protected = true;
            riInfo.ProtectedSperre = true;
            riInfo.ReadOnly = true;
            riInfo.Size = new System.Drawing.Size(1008, 82);
            riInfo.TabIndex = 50;
            riInfo.Text = "";
            //
            // gbSachkontenNormal
            //
            gbSachkontenNormal.Controls.Add(zephirLabel43);
            gbSachkontenNormal.Controls.Add(tbInnergErlVStaltNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErlVStneuNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel44);
            gbSachkontenNormal.Controls.Add(tbInnergErwMwStaltNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel37);
            gbSachkontenNormal.Controls.Add(zephirLabel38);
            gbSachkontenNormal.Controls.Add(tbInnergErwVStaltNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErwVStneuNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErwMwStneuNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel39);
            gbSachkontenNormal.Controls.Add(zephirLabel40);
            gbSachkontenNormal.Controls.Add(zephirLabel41);
            gbSachkontenNormal.Controls.Add(tbInnergErlMwStaltNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErlMwStneuNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel42);
            gbSachkontenNormal.Controls.Add(zephirLabel8);
            gbSachkontenNormal.Controls.Add(tbSkontiKualtNormal);
            gbSachkontenNormal.Controls.Add(tbSkontiLialtNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel9);
            gbSachkontenNormal.Controls.Add(zephirLabel10);
            gbSachkontenNormal.Controls.Add(tbInnergErwaltNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErwneuNormal);
            gbSachkontenNormal.Controls.Add(tbSkontiLineuNormal);
            gbSachkontenNormal.Controls.Add(tbSkontiKuneuNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel11);
            gbSachkontenNormal.Controls.Add(zephirLabel12);
            gbSachkontenNormal.Controls.Add(zephirLabel13);
            gbSachkontenNormal.Controls.Add(zephirLabel2);
            gbSachkontenNormal.Controls.Add(tbErlösealtNormal);
            gbSachkontenNormal.Controls.Add(tbKostenaltNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel3);
            gbSachkontenNormal.Controls.Add(zephirLabel4);
            gbSachkontenNormal.Controls.Add(tbInnergErlaltNormal);
            gbSachkontenNormal.Controls.Add(tbInnergErlneuNormal);
            gbSachkontenNormal.Controls.Add(tbKostenneuNormal);
            gbSachkontenNormal.Controls.Add(tbErlöseneuNormal);
            gbSachkontenNormal.Controls.Add(zephirLabel5);
            gbSachkontenNormal.Controls.Add(zephirLabel6);
            gbSachkontenNormal.Controls.Add(zephirLabel7);
            gbSachkontenNormal.Controls.Add(label1);
            gbSachkontenNormal.Controls.Add(tbMwStNFaltNormal);
            gbSachkontenNormal.Controls.Add(tbMwStaltNormal);
            gbSachkontenNormal.Controls.Add(label2);
            gbSachkontenNormal.Controls.Add(label5);
            gbSachkontenNormal.Controls.Add(tbVorstaltNormal);
            gbSachkontenNormal.Controls.Add(tbVorstneuNormal);
            gbSachkontenNormal.Controls.Add(tbMwStneuNormal);
            gbSachkontenNormal.Controls.Add(tbMwStNFneuNormal);
            gbSachkontenNormal.Controls.Add(label9);
            gbSachkontenNormal.Controls.Add(label10);
            gbSachkontenNormal.Controls.Add(label11);
            gbSachkontenNormal.Dock = System.Windows.Forms.DockStyle.Top;
            gbSachkontenNormal.Location = new System.Drawing.Point(3, 84);
            gbSachkontenNormal.Name = "gbSachkontenNormal";
            gbSachkontenNormal.Size = new System.Drawing.Size(1002, 187);
            gbSachkontenNormal.TabIndex = 51;
            gbSachkontenNormal.TabStop = false;
            gbSachkontenNormal.Text = "Sachkonten";
            //
            // zephirLabel43
            //
            zephirLabel43.Location = new System.Drawing.Point(452, 137);
            zephirLabel43.Name = "zephirLabel43";
            zephirLabel43.Size = new System.Drawing.Size(161, 21);
            zephirLabel43.TabIndex = 101;
            zephirLabel43.Text = "Inner. Erlöse VSt alt";
            zephirLabel43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlVStaltNormal
            //
            tbInnergErlVStaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErlVStaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlVStaltNormal.Location = new System.Drawing.Point(616, 137);
            tbInnergErlVStaltNormal.MaxLength = 11;
            tbInnergErlVStaltNormal.Name = "tbInnergErlVStaltNormal";
            tbInnergErlVStaltNormal.Protected = true;
            tbInnergErlVStaltNormal.ProtectedSperre = true;
            tbInnergErlVStaltNormal.ReadOnly = true;
            tbInnergErlVStaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlVStaltNormal.TabIndex = 103;
            tbInnergErlVStaltNormal.TabStop = false;
            //
            // tbInnergErlVStneuNormal
            //
            tbInnergErlVStneuNormal.Location = new System.Drawing.Point(840, 137);
            tbInnergErlVStneuNormal.MaxLength = 11;
            tbInnergErlVStneuNormal.Name = "tbInnergErlVStneuNormal";
            tbInnergErlVStneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlVStneuNormal.TabIndex = 104;
            //
            // zephirLabel44
            //
            zephirLabel44.Location = new System.Drawing.Point(684, 137);
            zephirLabel44.Name = "zephirLabel44";
            zephirLabel44.Size = new System.Drawing.Size(153, 21);
            zephirLabel44.TabIndex = 102;
            zephirLabel44.Text = "Inner. Erlöse VSt neu";
            zephirLabel44.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwMwStaltNormal
            //
            tbInnergErwMwStaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErwMwStaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwMwStaltNormal.Location = new System.Drawing.Point(616, 65);
            tbInnergErwMwStaltNormal.MaxLength = 11;
            tbInnergErwMwStaltNormal.Name = "tbInnergErwMwStaltNormal";
            tbInnergErwMwStaltNormal.Protected = true;
            tbInnergErwMwStaltNormal.ProtectedSperre = true;
            tbInnergErwMwStaltNormal.ReadOnly = true;
            tbInnergErwMwStaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwMwStaltNormal.TabIndex = 97;
            tbInnergErwMwStaltNormal.TabStop = false;
            //
            // zephirLabel37
            //
            zephirLabel37.Location = new System.Drawing.Point(452, 65);
            zephirLabel37.Name = "zephirLabel37";
            zephirLabel37.Size = new System.Drawing.Size(161, 21);
            zephirLabel37.TabIndex = 93;
            zephirLabel37.Text = "Inner. Erwerbe MwSt alt";
            zephirLabel37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel38
            //
            zephirLabel38.Location = new System.Drawing.Point(452, 89);
            zephirLabel38.Name = "zephirLabel38";
            zephirLabel38.Size = new System.Drawing.Size(161, 21);
            zephirLabel38.TabIndex = 94;
            zephirLabel38.Text = "Inner. Erwerbe VSt alt";
            zephirLabel38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwVStaltNormal
            //
            tbInnergErwVStaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErwVStaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwVStaltNormal.Location = new System.Drawing.Point(616, 89);
            tbInnergErwVStaltNormal.MaxLength = 11;
            tbInnergErwVStaltNormal.Name = "tbInnergErwVStaltNormal";
            tbInnergErwVStaltNormal.Protected = true;
            tbInnergErwVStaltNormal.ProtectedSperre = true;
            tbInnergErwVStaltNormal.ReadOnly = true;
            tbInnergErwVStaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwVStaltNormal.TabIndex = 98;
            tbInnergErwVStaltNormal.TabStop = false;
            //
            // tbInnergErwVStneuNormal
            //
            tbInnergErwVStneuNormal.Location = new System.Drawing.Point(840, 89);
            tbInnergErwVStneuNormal.MaxLength = 11;
            tbInnergErwVStneuNormal.Name = "tbInnergErwVStneuNormal";
            tbInnergErwVStneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwVStneuNormal.TabIndex = 99;
            //
            // tbInnergErwMwStneuNormal
            //
            tbInnergErwMwStneuNormal.Location = new System.Drawing.Point(840, 65);
            tbInnergErwMwStneuNormal.MaxLength = 11;
            tbInnergErwMwStneuNormal.Name = "tbInnergErwMwStneuNormal";
            tbInnergErwMwStneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwMwStneuNormal.TabIndex = 100;
            //
            // zephirLabel39
            //
            zephirLabel39.Location = new System.Drawing.Point(683, 65);
            zephirLabel39.Name = "zephirLabel39";
            zephirLabel39.Size = new System.Drawing.Size(154, 21);
            zephirLabel39.TabIndex = 95;
            zephirLabel39.Text = "Inner. Erwerbe MwSt neu";
            zephirLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel40
            //
            zephirLabel40.Location = new System.Drawing.Point(684, 89);
            zephirLabel40.Name = "zephirLabel40";
            zephirLabel40.Size = new System.Drawing.Size(153, 21);
            zephirLabel40.TabIndex = 96;
            zephirLabel40.Text = "Inner. Erwerbe VSt neu";
            zephirLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel41
            //
            zephirLabel41.Location = new System.Drawing.Point(452, 113);
            zephirLabel41.Name = "zephirLabel41";
            zephirLabel41.Size = new System.Drawing.Size(161, 21);
            zephirLabel41.TabIndex = 89;
            zephirLabel41.Text = "Inner. Erlöse MwSt alt";
            zephirLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlMwStaltNormal
            //
            tbInnergErlMwStaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErlMwStaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlMwStaltNormal.Location = new System.Drawing.Point(616, 113);
            tbInnergErlMwStaltNormal.MaxLength = 11;
            tbInnergErlMwStaltNormal.Name = "tbInnergErlMwStaltNormal";
            tbInnergErlMwStaltNormal.Protected = true;
            tbInnergErlMwStaltNormal.ProtectedSperre = true;
            tbInnergErlMwStaltNormal.ReadOnly = true;
            tbInnergErlMwStaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlMwStaltNormal.TabIndex = 91;
            tbInnergErlMwStaltNormal.TabStop = false;
            //
            // tbInnergErlMwStneuNormal
            //
            tbInnergErlMwStneuNormal.Location = new System.Drawing.Point(840, 113);
            tbInnergErlMwStneuNormal.MaxLength = 11;
            tbInnergErlMwStneuNormal.Name = "tbInnergErlMwStneuNormal";
            tbInnergErlMwStneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlMwStneuNormal.TabIndex = 92;
            //
            // zephirLabel42
            //
            zephirLabel42.Location = new System.Drawing.Point(684, 113);
            zephirLabel42.Name = "zephirLabel42";
            zephirLabel42.Size = new System.Drawing.Size(153, 21);
            zephirLabel42.TabIndex = 90;
            zephirLabel42.Text = "Inner. Erlöse MwSt neu";
            zephirLabel42.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel8
            //
            zephirLabel8.Location = new System.Drawing.Point(16, 137);
            zephirLabel8.Name = "zephirLabel8";
            zephirLabel8.Size = new System.Drawing.Size(136, 21);
            zephirLabel8.TabIndex = 77;
            zephirLabel8.Text = "Skonti Kunden alt";
            zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbSkontiKualtNormal
            //
            tbSkontiKualtNormal.BackColor = System.Drawing.Color.Beige;
            tbSkontiKualtNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSkontiKualtNormal.Location = new System.Drawing.Point(160, 137);
            tbSkontiKualtNormal.MaxLength = 11;
            tbSkontiKualtNormal.Name = "tbSkontiKualtNormal";
            tbSkontiKualtNormal.Protected = true;
            tbSkontiKualtNormal.ProtectedSperre = true;
            tbSkontiKualtNormal.ReadOnly = true;
            tbSkontiKualtNormal.Size = new System.Drawing.Size(64, 21);
            tbSkontiKualtNormal.TabIndex = 83;
            tbSkontiKualtNormal.TabStop = false;
            //
            // tbSkontiLialtNormal
            //
            tbSkontiLialtNormal.BackColor = System.Drawing.Color.Beige;
            tbSkontiLialtNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSkontiLialtNormal.Location = new System.Drawing.Point(160, 161);
            tbSkontiLialtNormal.MaxLength = 11;
            tbSkontiLialtNormal.Name = "tbSkontiLialtNormal";
            tbSkontiLialtNormal.Protected = true;
            tbSkontiLialtNormal.ProtectedSperre = true;
            tbSkontiLialtNormal.ReadOnly = true;
            tbSkontiLialtNormal.Size = new System.Drawing.Size(64, 21);
            tbSkontiLialtNormal.TabIndex = 84;
            tbSkontiLialtNormal.TabStop = false;
            //
            // zephirLabel9
            //
            zephirLabel9.Location = new System.Drawing.Point(16, 161);
            zephirLabel9.Name = "zephirLabel9";
            zephirLabel9.Size = new System.Drawing.Size(128, 21);
            zephirLabel9.TabIndex = 78;
            zephirLabel9.Text = "Skonti Lieferanten alt";
            zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel10
            //
            zephirLabel10.Location = new System.Drawing.Point(452, 17);
            zephirLabel10.Name = "zephirLabel10";
            zephirLabel10.Size = new System.Drawing.Size(161, 21);
            zephirLabel10.TabIndex = 79;
            zephirLabel10.Text = "Innergem. Erwerbe alt";
            zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwaltNormal
            //
            tbInnergErwaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErwaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwaltNormal.Location = new System.Drawing.Point(616, 17);
            tbInnergErwaltNormal.MaxLength = 11;
            tbInnergErwaltNormal.Name = "tbInnergErwaltNormal";
            tbInnergErwaltNormal.Protected = true;
            tbInnergErwaltNormal.ProtectedSperre = true;
            tbInnergErwaltNormal.ReadOnly = true;
            tbInnergErwaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwaltNormal.TabIndex = 85;
            tbInnergErwaltNormal.TabStop = false;
            //
            // tbInnergErwneuNormal
            //
            tbInnergErwneuNormal.Location = new System.Drawing.Point(840, 17);
            tbInnergErwneuNormal.MaxLength = 11;
            tbInnergErwneuNormal.Name = "tbInnergErwneuNormal";
            tbInnergErwneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErwneuNormal.TabIndex = 86;
            //
            // tbSkontiLineuNormal
            //
            tbSkontiLineuNormal.Location = new System.Drawing.Point(384, 161);
            tbSkontiLineuNormal.MaxLength = 11;
            tbSkontiLineuNormal.Name = "tbSkontiLineuNormal";
            tbSkontiLineuNormal.Size = new System.Drawing.Size(64, 21);
            tbSkontiLineuNormal.TabIndex = 87;
            //
            // tbSkontiKuneuNormal
            //
            tbSkontiKuneuNormal.Location = new System.Drawing.Point(384, 137);
            tbSkontiKuneuNormal.MaxLength = 11;
            tbSkontiKuneuNormal.Name = "tbSkontiKuneuNormal";
            tbSkontiKuneuNormal.Size = new System.Drawing.Size(64, 21);
            tbSkontiKuneuNormal.TabIndex = 88;
            //
            // zephirLabel11
            //
            zephirLabel11.Location = new System.Drawing.Point(228, 161);
            zephirLabel11.Name = "zephirLabel11";
            zephirLabel11.Size = new System.Drawing.Size(153, 21);
            zephirLabel11.TabIndex = 80;
            zephirLabel11.Text = "Skonti Lieferanten neu";
            zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel12
            //
            zephirLabel12.Location = new System.Drawing.Point(228, 137);
            zephirLabel12.Name = "zephirLabel12";
            zephirLabel12.Size = new System.Drawing.Size(153, 21);
            zephirLabel12.TabIndex = 81;
            zephirLabel12.Text = "Skonti Kunden neu";
            zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel13
            //
            zephirLabel13.Location = new System.Drawing.Point(684, 17);
            zephirLabel13.Name = "zephirLabel13";
            zephirLabel13.Size = new System.Drawing.Size(153, 21);
            zephirLabel13.TabIndex = 82;
            zephirLabel13.Text = "Innergem. Erwerbe neu";
            zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel2
            //
            zephirLabel2.Location = new System.Drawing.Point(16, 89);
            zephirLabel2.Name = "zephirLabel2";
            zephirLabel2.Size = new System.Drawing.Size(136, 21);
            zephirLabel2.TabIndex = 65;
            zephirLabel2.Text = "Erlöse alt";
            zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbErlösealtNormal
            //
            tbErlösealtNormal.BackColor = System.Drawing.Color.Beige;
            tbErlösealtNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbErlösealtNormal.Location = new System.Drawing.Point(160, 89);
            tbErlösealtNormal.MaxLength = 11;
            tbErlösealtNormal.Name = "tbErlösealtNormal";
            tbErlösealtNormal.Protected = true;
            tbErlösealtNormal.ProtectedSperre = true;
            tbErlösealtNormal.ReadOnly = true;
            tbErlösealtNormal.Size = new System.Drawing.Size(64, 21);
            tbErlösealtNormal.TabIndex = 71;
            tbErlösealtNormal.TabStop = false;
            //
            // tbKostenaltNormal
            //
            tbKostenaltNormal.BackColor = System.Drawing.Color.Beige;
            tbKostenaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbKostenaltNormal.Location = new System.Drawing.Point(160, 113);
            tbKostenaltNormal.MaxLength = 11;
            tbKostenaltNormal.Name = "tbKostenaltNormal";
            tbKostenaltNormal.Protected = true;
            tbKostenaltNormal.ProtectedSperre = true;
            tbKostenaltNormal.ReadOnly = true;
            tbKostenaltNormal.Size = new System.Drawing.Size(64, 21);
            tbKostenaltNormal.TabIndex = 72;
            tbKostenaltNormal.TabStop = false;
            //
            // zephirLabel3
            //
            zephirLabel3.Location = new System.Drawing.Point(16, 113);
            zephirLabel3.Name = "zephirLabel3";
            zephirLabel3.Size = new System.Drawing.Size(128, 21);
            zephirLabel3.TabIndex = 66;
            zephirLabel3.Text = "Wareneingang alt";
            zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel4
            //
            zephirLabel4.Location = new System.Drawing.Point(452, 41);
            zephirLabel4.Name = "zephirLabel4";
            zephirLabel4.Size = new System.Drawing.Size(161, 21);
            zephirLabel4.TabIndex = 67;
            zephirLabel4.Text = "Innergem. Erlöse alt";
            zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlaltNormal
            //
            tbInnergErlaltNormal.BackColor = System.Drawing.Color.Beige;
            tbInnergErlaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlaltNormal.Location = new System.Drawing.Point(616, 41);
            tbInnergErlaltNormal.MaxLength = 11;
            tbInnergErlaltNormal.Name = "tbInnergErlaltNormal";
            tbInnergErlaltNormal.Protected = true;
            tbInnergErlaltNormal.ProtectedSperre = true;
            tbInnergErlaltNormal.ReadOnly = true;
            tbInnergErlaltNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlaltNormal.TabIndex = 73;
            tbInnergErlaltNormal.TabStop = false;
            //
            // tbInnergErlneuNormal
            //
            tbInnergErlneuNormal.Location = new System.Drawing.Point(840, 41);
            tbInnergErlneuNormal.MaxLength = 11;
            tbInnergErlneuNormal.Name = "tbInnergErlneuNormal";
            tbInnergErlneuNormal.Size = new System.Drawing.Size(64, 21);
            tbInnergErlneuNormal.TabIndex = 74;
            //
            // tbKostenneuNormal
            //
            tbKostenneuNormal.Location = new System.Drawing.Point(384, 113);
            tbKostenneuNormal.MaxLength = 11;
            tbKostenneuNormal.Name = "tbKostenneuNormal";
            tbKostenneuNormal.Size = new System.Drawing.Size(64, 21);
            tbKostenneuNormal.TabIndex = 75;
            //
            // tbErlöseneuNormal
            //
            tbErlöseneuNormal.Location = new System.Drawing.Point(384, 89);
            tbErlöseneuNormal.MaxLength = 11;
            tbErlöseneuNormal.Name = "tbErlöseneuNormal";
            tbErlöseneuNormal.Size = new System.Drawing.Size(64, 21);
            tbErlöseneuNormal.TabIndex = 76;
            //
            // zephirLabel5
            //
            zephirLabel5.Location = new System.Drawing.Point(228, 113);
            zephirLabel5.Name = "zephirLabel5";
            zephirLabel5.Size = new System.Drawing.Size(153, 21);
            zephirLabel5.TabIndex = 68;
            zephirLabel5.Text = "Wareneingang neu";
            zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel6
            //
            zephirLabel6.Location = new System.Drawing.Point(228, 89);
            zephirLabel6.Name = "zephirLabel6";
            zephirLabel6.Size = new System.Drawing.Size(153, 21);
            zephirLabel6.TabIndex = 69;
            zephirLabel6.Text = "Erlöse neu";
            zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel7
            //
            zephirLabel7.Location = new System.Drawing.Point(684, 41);
            zephirLabel7.Name = "zephirLabel7";
            zephirLabel7.Size = new System.Drawing.Size(153, 21);
            zephirLabel7.TabIndex = 70;
            zephirLabel7.Text = "Innergem. Erlöse neu";
            zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label1
            //
            label1.Location = new System.Drawing.Point(16, 17);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(136, 21);
            label1.TabIndex = 59;
            label1.Text = "Mehrwertsteuer NF alt";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbMwStNFaltNormal
            //
            tbMwStNFaltNormal.BackColor = System.Drawing.Color.Beige;
            tbMwStNFaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbMwStNFaltNormal.Location = new System.Drawing.Point(160, 17);
            tbMwStNFaltNormal.MaxLength = 11;
            tbMwStNFaltNormal.Name = "tbMwStNFaltNormal";
            tbMwStNFaltNormal.Protected = true;
            tbMwStNFaltNormal.ProtectedSperre = true;
            tbMwStNFaltNormal.ReadOnly = true;
            tbMwStNFaltNormal.Size = new System.Drawing.Size(64, 21);
            tbMwStNFaltNormal.TabIndex = 64;
            tbMwStNFaltNormal.TabStop = false;
            //
            // tbMwStaltNormal
            //
            tbMwStaltNormal.BackColor = System.Drawing.Color.Beige;
            tbMwStaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbMwStaltNormal.Location = new System.Drawing.Point(160, 41);
            tbMwStaltNormal.MaxLength = 11;
            tbMwStaltNormal.Name = "tbMwStaltNormal";
            tbMwStaltNormal.Protected = true;
            tbMwStaltNormal.ProtectedSperre = true;
            tbMwStaltNormal.ReadOnly = true;
            tbMwStaltNormal.Size = new System.Drawing.Size(64, 21);
            tbMwStaltNormal.TabIndex = 64;
            tbMwStaltNormal.TabStop = false;
            //
            // label2
            //
            label2.Location = new System.Drawing.Point(16, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(128, 21);
            label2.TabIndex = 59;
            label2.Text = "Mehrwertsteuer alt";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label5
            //
            label5.Location = new System.Drawing.Point(16, 65);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(136, 21);
            label5.TabIndex = 59;
            label5.Text = "Vorsteuer alt";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbVorstaltNormal
            //
            tbVorstaltNormal.BackColor = System.Drawing.Color.Beige;
            tbVorstaltNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVorstaltNormal.Location = new System.Drawing.Point(160, 65);
            tbVorstaltNormal.MaxLength = 11;
            tbVorstaltNormal.Name = "tbVorstaltNormal";
            tbVorstaltNormal.Protected = true;
            tbVorstaltNormal.ProtectedSperre = true;
            tbVorstaltNormal.ReadOnly = true;
            tbVorstaltNormal.Size = new System.Drawing.Size(64, 21);
            tbVorstaltNormal.TabIndex = 64;
            tbVorstaltNormal.TabStop = false;
            //
            // tbVorstneuNormal
            //
            tbVorstneuNormal.Location = new System.Drawing.Point(384, 65);
            tbVorstneuNormal.MaxLength = 11;
            tbVorstneuNormal.Name = "tbVorstneuNormal";
            tbVorstneuNormal.Size = new System.Drawing.Size(64, 21);
            tbVorstneuNormal.TabIndex = 64;
            //
            // tbMwStneuNormal
            //
            tbMwStneuNormal.Location = new System.Drawing.Point(384, 41);
            tbMwStneuNormal.MaxLength = 11;
            tbMwStneuNormal.Name = "tbMwStneuNormal";
            tbMwStneuNormal.Size = new System.Drawing.Size(64, 21);
            tbMwStneuNormal.TabIndex = 64;
            //
            // tbMwStNFneuNormal
            //
            tbMwStNFneuNormal.Location = new System.Drawing.Point(384, 17);
            tbMwStNFneuNormal.MaxLength = 11;
            tbMwStNFneuNormal.Name = "tbMwStNFneuNormal";
            tbMwStNFneuNormal.Size = new System.Drawing.Size(64, 21);
            tbMwStNFneuNormal.TabIndex = 64;
            //
            // label9
            //
            label9.Location = new System.Drawing.Point(228, 41);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(153, 21);
            label9.TabIndex = 59;
            label9.Text = "Umsatzsteuer neu";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label10
            //
            label10.Location = new System.Drawing.Point(228, 17);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(153, 21);
            label10.TabIndex = 59;
            label10.Text = "Mehrwertsteuer NF neu";
            label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label11
            //
            label11.Location = new System.Drawing.Point(228, 65);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(153, 21);
            label11.TabIndex = 59;
            label11.Text = "Vorsteuer neu";
            label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tsFunktionen
            //
            tsFunktionen.AutoSize = false;
            tsFunktionen.Image = (System.Drawing.Image)resources.GetObject("tsFunktionen.Image");
            tsFunktionen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            tsFunktionen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            tsFunktionen.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsFunktionen.Name = "tsFunktionen";
            tsFunktionen.Size = new System.Drawing.Size(81, 36);
            tsFunktionen.Text = "Funktionen";
            tsFunktionen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            tsFunktionen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            tsFunktionen.ToolTipText = "Deaktivert oder Aktiviert die Belegüberführungsüberprüfung";
            //
            // tsAusführen
            //
            tsAusführen.AutoSize = false;
            tsAusführen.Image = (System.Drawing.Image)resources.GetObject("tsAusführen.Image");
            tsAusführen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            tsAusführen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            tsAusführen.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsAusführen.Name = "tsAusführen";
            tsAusführen.Size = new System.Drawing.Size(70, 36);
            tsAusführen.Text = "Ausführen";
            tsAusführen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            tsAusführen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            tsAusführen.ToolTipText = "F2 - Übernimmt die Voreinstellungen in den Artikelstamm und in die FiBu-Einrichtung";
            //
            // gbAllgemein
            //
            gbAllgemein.Controls.Add(cobStSatzErmäßigtAlt);
            gbAllgemein.Controls.Add(zephirLabel54);
            gbAllgemein.Controls.Add(cobStSatzNormalAlt);
            gbAllgemein.Controls.Add(zephirLabel53);
            gbAllgemein.Controls.Add(cbFiBu);
            gbAllgemein.Controls.Add(cbArtikelstamm);
            gbAllgemein.Controls.Add(cbErmäßigung);
            gbAllgemein.Controls.Add(dpUmstellungsdatum);
            gbAllgemein.Controls.Add(lUmstellungsdatum);
            gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            gbAllgemein.Location = new System.Drawing.Point(0, 127);
            gbAllgemein.Name = "gbAllgemein";
            gbAllgemein.Size = new System.Drawing.Size(1008, 49);
            gbAllgemein.TabIndex = 53;
            gbAllgemein.TabStop = false;
            gbAllgemein.Text = "Allgemein";
            //
            // cobStSatzErmäßigtAlt
            //
            cobStSatzErmäßigtAlt.BackColor = System.Drawing.SystemColors.Window;
            cobStSatzErmäßigtAlt.ForeColor = System.Drawing.SystemColors.ControlText;
            cobStSatzErmäßigtAlt.Location = new System.Drawing.Point(923, 16);
            cobStSatzErmäßigtAlt.MaxLength = 5;
            cobStSatzErmäßigtAlt.Name = "cobStSatzErmäßigtAlt";
            cobStSatzErmäßigtAlt.SelectedID = 0;
            cobStSatzErmäßigtAlt.Size = new System.Drawing.Size(79, 23);
            cobStSatzErmäßigtAlt.Sorted = true;
            cobStSatzErmäßigtAlt.TabIndex = 16;
            //
            // zephirLabel54
            //
            zephirLabel54.Location = new System.Drawing.Point(764, 15);
            zephirLabel54.Name = "zephirLabel54";
            zephirLabel54.Size = new System.Drawing.Size(156, 23);
            zephirLabel54.TabIndex = 17;
            zephirLabel54.Text = "Steuersatz alt erm.";
            zephirLabel54.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cobStSatzNormalAlt
            //
            cobStSatzNormalAlt.BackColor = System.Drawing.SystemColors.Window;
            cobStSatzNormalAlt.ForeColor = System.Drawing.SystemColors.ControlText;
            cobStSatzNormalAlt.Location = new System.Drawing.Point(685, 15);
            cobStSatzNormalAlt.MaxLength = 5;
            cobStSatzNormalAlt.Name = "cobStSatzNormalAlt";
            cobStSatzNormalAlt.SelectedID = 0;
            cobStSatzNormalAlt.Size = new System.Drawing.Size(79, 23);
            cobStSatzNormalAlt.Sorted = true;
            cobStSatzNormalAlt.TabIndex = 14;
            //
            // zephirLabel53
            //
            zephirLabel53.Location = new System.Drawing.Point(573, 15);
            zephirLabel53.Name = "zephirLabel53";
            zephirLabel53.Size = new System.Drawing.Size(109, 21);
            zephirLabel53.TabIndex = 15;
            zephirLabel53.Text = "Steuersatz alt";
            zephirLabel53.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cbFiBu
            //
            cbFiBu.Checked = true;
            cbFiBu.CheckState = System.Windows.Forms.CheckState.Checked;
            cbFiBu.Location = new System.Drawing.Point(417, 8);
            cbFiBu.Name = "cbFiBu";
            cbFiBu.Size = new System.Drawing.Size(150, 18);
            cbFiBu.TabIndex = 13;
            cbFiBu.Text = "Fibu-Einrichtung";
            //
            // cbArtikelstamm
            //
            cbArtikelstamm.Checked = true;
            cbArtikelstamm.CheckState = System.Windows.Forms.CheckState.Checked;
            cbArtikelstamm.Location = new System.Drawing.Point(265, 8);
            cbArtikelstamm.Name = "cbArtikelstamm";
            cbArtikelstamm.Size = new System.Drawing.Size(146, 18);
            cbArtikelstamm.TabIndex = 12;
            cbArtikelstamm.Text = "Stammdaten";
            toolTip.SetToolTip(cbArtikelstamm, "Artikelstamm, Geschäftspartner und Stücklisten");
            //
            // cbErmäßigung
            //
            cbErmäßigung.Checked = true;
            cbErmäßigung.CheckState = System.Windows.Forms.CheckState.Checked;
            cbErmäßigung.Location = new System.Drawing.Point(265, 27);
            cbErmäßigung.Name = "cbErmäßigung";
            cbErmäßigung.Size = new System.Drawing.Size(146, 18);
            cbErmäßigung.TabIndex = 11;
            cbErmäßigung.Text = "ermäß. Steuersatz";
            cbErmäßigung.UseVisualStyleBackColor = true;
            cbErmäßigung.CheckedChanged += new System.EventHandler(this.cbErmäßigung_CheckedChanged);
            //
            // dpUmstellungsdatum
            //
            dpUmstellungsdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
            dpUmstellungsdatum.Location = new System.Drawing.Point(163, 17);
            dpUmstellungsdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            dpUmstellungsdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            dpUmstellungsdatum.Name = "dpUmstellungsdatum";
            dpUmstellungsdatum.Size = new System.Drawing.Size(88, 21);
            dpUmstellungsdatum.TabIndex = 10;
            dpUmstellungsdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            dpUmstellungsdatum.Uhrzeitmöglich = false;
            //
            // lUmstellungsdatum
            //
            lUmstellungsdatum.Location = new System.Drawing.Point(16, 17);
            lUmstellungsdatum.Name = "lUmstellungsdatum";
            lUmstellungsdatum.Size = new System.Drawing.Size(116, 23);
            lUmstellungsdatum.TabIndex = 9;
            lUmstellungsdatum.Text = "Umstellungsdatum";
            lUmstellungsdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gbNormal
            //
            gbNormal.Controls.Add(gbSachkontenNormal);
            gbNormal.Controls.Add(gbSteuerschlüsselNormal);
            gbNormal.Dock = System.Windows.Forms.DockStyle.Top;
            gbNormal.Location = new System.Drawing.Point(0, 176);
            gbNormal.Name = "gbNormal";
            gbNormal.Size = new System.Drawing.Size(1008, 275);
            gbNormal.TabIndex = 54;
            gbNormal.TabStop = false;
            gbNormal.Text = "Normaler Steuersatz";
            //
            // gbErmäßigt
            //
            gbErmäßigt.Controls.Add(gbSachkontenErmäßigt);
            gbErmäßigt.Controls.Add(gbSteuerschlüsselErmäßigt);
            gbErmäßigt.Dock = System.Windows.Forms.DockStyle.Fill;
            gbErmäßigt.Location = new System.Drawing.Point(0, 451);
            gbErmäßigt.Name = "gbErmäßigt";
            gbErmäßigt.Size = new System.Drawing.Size(1008, 278);
            gbErmäßigt.TabIndex = 55;
            gbErmäßigt.TabStop = false;
            gbErmäßigt.Text = "Ermäßigter Steuersatz";
            //
            // gbSachkontenErmäßigt
            //
            gbSachkontenErmäßigt.Controls.Add(zephirLabel49);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlMwStaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlMwStneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel50);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel51);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlVStaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlVStneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel52);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel45);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwMwStaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwMwStneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel46);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel47);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwVStaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwVStneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel48);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel14);
            gbSachkontenErmäßigt.Controls.Add(tbSkontiKualtErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbSkontiLialtErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel15);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel16);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErwneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbSkontiLineuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbSkontiKuneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel17);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel18);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel19);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel20);
            gbSachkontenErmäßigt.Controls.Add(tbErlösealtErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbKostenaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel21);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel22);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbInnergErlneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbKostenneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbErlöseneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel23);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel24);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel25);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel26);
            gbSachkontenErmäßigt.Controls.Add(tbMwStNFaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbMwStaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel27);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel28);
            gbSachkontenErmäßigt.Controls.Add(tbVorstaltErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbVorstneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbMwStneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(tbMwStNFneuErmäßigt);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel29);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel30);
            gbSachkontenErmäßigt.Controls.Add(zephirLabel31);
            gbSachkontenErmäßigt.Dock = System.Windows.Forms.DockStyle.Fill;
            gbSachkontenErmäßigt.Location = new System.Drawing.Point(3, 84);
            gbSachkontenErmäßigt.Name = "gbSachkontenErmäßigt";
            gbSachkontenErmäßigt.Size = new System.Drawing.Size(1002, 191);
            gbSachkontenErmäßigt.TabIndex = 51;
            gbSachkontenErmäßigt.TabStop = false;
            gbSachkontenErmäßigt.Text = "Sachkonten";
            //
            // zephirLabel49
            //
            zephirLabel49.Location = new System.Drawing.Point(452, 116);
            zephirLabel49.Name = "zephirLabel49";
            zephirLabel49.Size = new System.Drawing.Size(161, 21);
            zephirLabel49.TabIndex = 101;
            zephirLabel49.Text = "Inner. Erlöse MwSt alt";
            zephirLabel49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlMwStaltErmäßigt
            //
            tbInnergErlMwStaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErlMwStaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlMwStaltErmäßigt.Location = new System.Drawing.Point(616, 116);
            tbInnergErlMwStaltErmäßigt.MaxLength = 11;
            tbInnergErlMwStaltErmäßigt.Name = "tbInnergErlMwStaltErmäßigt";
            tbInnergErlMwStaltErmäßigt.Protected = true;
            tbInnergErlMwStaltErmäßigt.ProtectedSperre = true;
            tbInnergErlMwStaltErmäßigt.ReadOnly = true;
            tbInnergErlMwStaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlMwStaltErmäßigt.TabIndex = 103;
            tbInnergErlMwStaltErmäßigt.TabStop = false;
            //
            // tbInnergErlMwStneuErmäßigt
            //
            tbInnergErlMwStneuErmäßigt.Location = new System.Drawing.Point(840, 116);
            tbInnergErlMwStneuErmäßigt.MaxLength = 11;
            tbInnergErlMwStneuErmäßigt.Name = "tbInnergErlMwStneuErmäßigt";
            tbInnergErlMwStneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlMwStneuErmäßigt.TabIndex = 104;
            //
            // zephirLabel50
            //
            zephirLabel50.Location = new System.Drawing.Point(684, 116);
            zephirLabel50.Name = "zephirLabel50";
            zephirLabel50.Size = new System.Drawing.Size(153, 21);
            zephirLabel50.TabIndex = 102;
            zephirLabel50.Text = "Inner. Erlöse MwSt neu";
            zephirLabel50.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel51
            //
            zephirLabel51.Location = new System.Drawing.Point(452, 140);
            zephirLabel51.Name = "zephirLabel51";
            zephirLabel51.Size = new System.Drawing.Size(161, 21);
            zephirLabel51.TabIndex = 97;
            zephirLabel51.Text = "Inner. Erlöse VSt alt";
            zephirLabel51.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlVStaltErmäßigt
            //
            tbInnergErlVStaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErlVStaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlVStaltErmäßigt.Location = new System.Drawing.Point(616, 140);
            tbInnergErlVStaltErmäßigt.MaxLength = 11;
            tbInnergErlVStaltErmäßigt.Name = "tbInnergErlVStaltErmäßigt";
            tbInnergErlVStaltErmäßigt.Protected = true;
            tbInnergErlVStaltErmäßigt.ProtectedSperre = true;
            tbInnergErlVStaltErmäßigt.ReadOnly = true;
            tbInnergErlVStaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlVStaltErmäßigt.TabIndex = 99;
            tbInnergErlVStaltErmäßigt.TabStop = false;
            //
            // tbInnergErlVStneuErmäßigt
            //
            tbInnergErlVStneuErmäßigt.Location = new System.Drawing.Point(840, 140);
            tbInnergErlVStneuErmäßigt.MaxLength = 11;
            tbInnergErlVStneuErmäßigt.Name = "tbInnergErlVStneuErmäßigt";
            tbInnergErlVStneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlVStneuErmäßigt.TabIndex = 100;
            //
            // zephirLabel52
            //
            zephirLabel52.Location = new System.Drawing.Point(684, 140);
            zephirLabel52.Name = "zephirLabel52";
            zephirLabel52.Size = new System.Drawing.Size(153, 21);
            zephirLabel52.TabIndex = 98;
            zephirLabel52.Text = "Inner. Erlöse VSt neu";
            zephirLabel52.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel45
            //
            zephirLabel45.Location = new System.Drawing.Point(452, 68);
            zephirLabel45.Name = "zephirLabel45";
            zephirLabel45.Size = new System.Drawing.Size(161, 21);
            zephirLabel45.TabIndex = 93;
            zephirLabel45.Text = "Inner. Erwerbe MwSt alt";
            zephirLabel45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwMwStaltErmäßigt
            //
            tbInnergErwMwStaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErwMwStaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwMwStaltErmäßigt.Location = new System.Drawing.Point(616, 68);
            tbInnergErwMwStaltErmäßigt.MaxLength = 11;
            tbInnergErwMwStaltErmäßigt.Name = "tbInnergErwMwStaltErmäßigt";
            tbInnergErwMwStaltErmäßigt.Protected = true;
            tbInnergErwMwStaltErmäßigt.ProtectedSperre = true;
            tbInnergErwMwStaltErmäßigt.ReadOnly = true;
            tbInnergErwMwStaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwMwStaltErmäßigt.TabIndex = 95;
            tbInnergErwMwStaltErmäßigt.TabStop = false;
            //
            // tbInnergErwMwStneuErmäßigt
            //
            tbInnergErwMwStneuErmäßigt.Location = new System.Drawing.Point(840, 68);
            tbInnergErwMwStneuErmäßigt.MaxLength = 11;
            tbInnergErwMwStneuErmäßigt.Name = "tbInnergErwMwStneuErmäßigt";
            tbInnergErwMwStneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwMwStneuErmäßigt.TabIndex = 96;
            //
            // zephirLabel46
            //
            zephirLabel46.Location = new System.Drawing.Point(683, 68);
            zephirLabel46.Name = "zephirLabel46";
            zephirLabel46.Size = new System.Drawing.Size(154, 21);
            zephirLabel46.TabIndex = 94;
            zephirLabel46.Text = "Inner. Erwerbe MwSt neu";
            zephirLabel46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel47
            //
            zephirLabel47.Location = new System.Drawing.Point(452, 92);
            zephirLabel47.Name = "zephirLabel47";
            zephirLabel47.Size = new System.Drawing.Size(161, 21);
            zephirLabel47.TabIndex = 89;
            zephirLabel47.Text = "Inner. Erwerbe VSt alt";
            zephirLabel47.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwVStaltErmäßigt
            //
            tbInnergErwVStaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErwVStaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwVStaltErmäßigt.Location = new System.Drawing.Point(616, 92);
            tbInnergErwVStaltErmäßigt.MaxLength = 11;
            tbInnergErwVStaltErmäßigt.Name = "tbInnergErwVStaltErmäßigt";
            tbInnergErwVStaltErmäßigt.Protected = true;
            tbInnergErwVStaltErmäßigt.ProtectedSperre = true;
            tbInnergErwVStaltErmäßigt.ReadOnly = true;
            tbInnergErwVStaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwVStaltErmäßigt.TabIndex = 91;
            tbInnergErwVStaltErmäßigt.TabStop = false;
            //
            // tbInnergErwVStneuErmäßigt
            //
            tbInnergErwVStneuErmäßigt.Location = new System.Drawing.Point(840, 92);
            tbInnergErwVStneuErmäßigt.MaxLength = 11;
            tbInnergErwVStneuErmäßigt.Name = "tbInnergErwVStneuErmäßigt";
            tbInnergErwVStneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwVStneuErmäßigt.TabIndex = 92;
            //
            // zephirLabel48
            //
            zephirLabel48.Location = new System.Drawing.Point(684, 92);
            zephirLabel48.Name = "zephirLabel48";
            zephirLabel48.Size = new System.Drawing.Size(153, 21);
            zephirLabel48.TabIndex = 90;
            zephirLabel48.Text = "Inner. Erwerbe VSt neu";
            zephirLabel48.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel14
            //
            zephirLabel14.Location = new System.Drawing.Point(16, 140);
            zephirLabel14.Name = "zephirLabel14";
            zephirLabel14.Size = new System.Drawing.Size(136, 21);
            zephirLabel14.TabIndex = 77;
            zephirLabel14.Text = "Skonti Kunden alt";
            zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbSkontiKualtErmäßigt
            //
            tbSkontiKualtErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbSkontiKualtErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSkontiKualtErmäßigt.Location = new System.Drawing.Point(160, 140);
            tbSkontiKualtErmäßigt.MaxLength = 11;
            tbSkontiKualtErmäßigt.Name = "tbSkontiKualtErmäßigt";
            tbSkontiKualtErmäßigt.Protected = true;
            tbSkontiKualtErmäßigt.ProtectedSperre = true;
            tbSkontiKualtErmäßigt.ReadOnly = true;
            tbSkontiKualtErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbSkontiKualtErmäßigt.TabIndex = 83;
            tbSkontiKualtErmäßigt.TabStop = false;
            //
            // tbSkontiLialtErmäßigt
            //
            tbSkontiLialtErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbSkontiLialtErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSkontiLialtErmäßigt.Location = new System.Drawing.Point(160, 164);
            tbSkontiLialtErmäßigt.MaxLength = 11;
            tbSkontiLialtErmäßigt.Name = "tbSkontiLialtErmäßigt";
            tbSkontiLialtErmäßigt.Protected = true;
            tbSkontiLialtErmäßigt.ProtectedSperre = true;
            tbSkontiLialtErmäßigt.ReadOnly = true;
            tbSkontiLialtErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbSkontiLialtErmäßigt.TabIndex = 84;
            tbSkontiLialtErmäßigt.TabStop = false;
            //
            // zephirLabel15
            //
            zephirLabel15.Location = new System.Drawing.Point(16, 164);
            zephirLabel15.Name = "zephirLabel15";
            zephirLabel15.Size = new System.Drawing.Size(128, 21);
            zephirLabel15.TabIndex = 78;
            zephirLabel15.Text = "Skonti Lieferanten alt";
            zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel16
            //
            zephirLabel16.Location = new System.Drawing.Point(452, 20);
            zephirLabel16.Name = "zephirLabel16";
            zephirLabel16.Size = new System.Drawing.Size(161, 21);
            zephirLabel16.TabIndex = 79;
            zephirLabel16.Text = "Innergem. Erwerbe alt";
            zephirLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErwaltErmäßigt
            //
            tbInnergErwaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErwaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErwaltErmäßigt.Location = new System.Drawing.Point(616, 20);
            tbInnergErwaltErmäßigt.MaxLength = 11;
            tbInnergErwaltErmäßigt.Name = "tbInnergErwaltErmäßigt";
            tbInnergErwaltErmäßigt.Protected = true;
            tbInnergErwaltErmäßigt.ProtectedSperre = true;
            tbInnergErwaltErmäßigt.ReadOnly = true;
            tbInnergErwaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwaltErmäßigt.TabIndex = 85;
            tbInnergErwaltErmäßigt.TabStop = false;
            //
            // tbInnergErwneuErmäßigt
            //
            tbInnergErwneuErmäßigt.Location = new System.Drawing.Point(840, 20);
            tbInnergErwneuErmäßigt.MaxLength = 11;
            tbInnergErwneuErmäßigt.Name = "tbInnergErwneuErmäßigt";
            tbInnergErwneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErwneuErmäßigt.TabIndex = 86;
            //
            // tbSkontiLineuErmäßigt
            //
            tbSkontiLineuErmäßigt.Location = new System.Drawing.Point(384, 164);
            tbSkontiLineuErmäßigt.MaxLength = 11;
            tbSkontiLineuErmäßigt.Name = "tbSkontiLineuErmäßigt";
            tbSkontiLineuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbSkontiLineuErmäßigt.TabIndex = 87;
            //
            // tbSkontiKuneuErmäßigt
            //
            tbSkontiKuneuErmäßigt.Location = new System.Drawing.Point(384, 140);
            tbSkontiKuneuErmäßigt.MaxLength = 11;
            tbSkontiKuneuErmäßigt.Name = "tbSkontiKuneuErmäßigt";
            tbSkontiKuneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbSkontiKuneuErmäßigt.TabIndex = 88;
            //
            // zephirLabel17
            //
            zephirLabel17.Location = new System.Drawing.Point(228, 164);
            zephirLabel17.Name = "zephirLabel17";
            zephirLabel17.Size = new System.Drawing.Size(153, 21);
            zephirLabel17.TabIndex = 80;
            zephirLabel17.Text = "Skonti Lieferanten neu";
            zephirLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel18
            //
            zephirLabel18.Location = new System.Drawing.Point(228, 140);
            zephirLabel18.Name = "zephirLabel18";
            zephirLabel18.Size = new System.Drawing.Size(153, 21);
            zephirLabel18.TabIndex = 81;
            zephirLabel18.Text = "Skonti Kunden neu";
            zephirLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel19
            //
            zephirLabel19.Location = new System.Drawing.Point(684, 20);
            zephirLabel19.Name = "zephirLabel19";
            zephirLabel19.Size = new System.Drawing.Size(153, 21);
            zephirLabel19.TabIndex = 82;
            zephirLabel19.Text = "Innergem. Erwerbe neu";
            zephirLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel20
            //
            zephirLabel20.Location = new System.Drawing.Point(16, 92);
            zephirLabel20.Name = "zephirLabel20";
            zephirLabel20.Size = new System.Drawing.Size(136, 21);
            zephirLabel20.TabIndex = 65;
            zephirLabel20.Text = "Erlöse alt";
            zephirLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbErlösealtErmäßigt
            //
            tbErlösealtErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbErlösealtErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbErlösealtErmäßigt.Location = new System.Drawing.Point(160, 92);
            tbErlösealtErmäßigt.MaxLength = 11;
            tbErlösealtErmäßigt.Name = "tbErlösealtErmäßigt";
            tbErlösealtErmäßigt.Protected = true;
            tbErlösealtErmäßigt.ProtectedSperre = true;
            tbErlösealtErmäßigt.ReadOnly = true;
            tbErlösealtErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbErlösealtErmäßigt.TabIndex = 71;
            tbErlösealtErmäßigt.TabStop = false;
            //
            // tbKostenaltErmäßigt
            //
            tbKostenaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbKostenaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbKostenaltErmäßigt.Location = new System.Drawing.Point(160, 116);
            tbKostenaltErmäßigt.MaxLength = 11;
            tbKostenaltErmäßigt.Name = "tbKostenaltErmäßigt";
            tbKostenaltErmäßigt.Protected = true;
            tbKostenaltErmäßigt.ProtectedSperre = true;
            tbKostenaltErmäßigt.ReadOnly = true;
            tbKostenaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbKostenaltErmäßigt.TabIndex = 72;
            tbKostenaltErmäßigt.TabStop = false;
            //
            // zephirLabel21
            //
            zephirLabel21.Location = new System.Drawing.Point(16, 116);
            zephirLabel21.Name = "zephirLabel21";
            zephirLabel21.Size = new System.Drawing.Size(128, 21);
            zephirLabel21.TabIndex = 66;
            zephirLabel21.Text = "Wareneingang alt";
            zephirLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel22
            //
            zephirLabel22.Location = new System.Drawing.Point(452, 44);
            zephirLabel22.Name = "zephirLabel22";
            zephirLabel22.Size = new System.Drawing.Size(161, 21);
            zephirLabel22.TabIndex = 67;
            zephirLabel22.Text = "Innergem. Erlöse alt";
            zephirLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tbInnergErlaltErmäßigt
            //
            tbInnergErlaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbInnergErlaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbInnergErlaltErmäßigt.Location = new System.Drawing.Point(616, 44);
            tbInnergErlaltErmäßigt.MaxLength = 11;
            tbInnergErlaltErmäßigt.Name = "tbInnergErlaltErmäßigt";
            tbInnergErlaltErmäßigt.Protected = true;
            tbInnergErlaltErmäßigt.ProtectedSperre = true;
            tbInnergErlaltErmäßigt.ReadOnly = true;
            tbInnergErlaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlaltErmäßigt.TabIndex = 73;
            tbInnergErlaltErmäßigt.TabStop = false;
            //
            // tbInnergErlneuErmäßigt
            //
            tbInnergErlneuErmäßigt.Location = new System.Drawing.Point(840, 44);
            tbInnergErlneuErmäßigt.MaxLength = 11;
            tbInnergErlneuErmäßigt.Name = "tbInnergErlneuErmäßigt";
            tbInnergErlneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbInnergErlneuErmäßigt.TabIndex = 74;
            //
            // tbKostenneuErmäßigt
            //
            tbKostenneuErmäßigt.Location = new System.Drawing.Point(384, 116);
            tbKostenneuErmäßigt.MaxLength = 11;
            tbKostenneuErmäßigt.Name = "tbKostenneuErmäßigt";
            tbKostenneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbKostenneuErmäßigt.TabIndex = 75;
            //
            // tbErlöseneuErmäßigt
            //
            tbErlöseneuErmäßigt.Location = new System.Drawing.Point(384, 92);
            tbErlöseneuErmäßigt.MaxLength = 11;
            tbErlöseneuErmäßigt.Name = "tbErlöseneuErmäßigt";
            tbErlöseneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbErlöseneuErmäßigt.TabIndex = 76;
            //
            // zephirLabel23
            //
            zephirLabel23.Location = new System.Drawing.Point(228, 116);
            zephirLabel23.Name = "zephirLabel23";
            zephirLabel23.Size = new System.Drawing.Size(153, 21);
            zephirLabel23.TabIndex = 68;
            zephirLabel23.Text = "Wareneingang neu";
            zephirLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel24
            //
            zephirLabel24.Location = new System.Drawing.Point(228, 92);
            zephirLabel24.Name = "zephirLabel24";
            zephirLabel24.Size = new System.Drawing.Size(153, 21);
            zephirLabel24.TabIndex = 69;
            zephirLabel24.Text = "Erlöse neu";
            zephirLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel25
            //
            zephirLabel25.Location = new System.Drawing.Point(684, 44);
            zephirLabel25.Name = "zephirLabel25";
            zephirLabel25.Size = new System.Drawing.Size(153, 21);
            zephirLabel25.TabIndex = 70;
            zephirLabel25.Text = "Innergem. Erlöse neu";
            zephirLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel26
            //
            zephirLabel26.Location = new System.Drawing.Point(16, 20);
            zephirLabel26.Name = "zephirLabel26";
            zephirLabel26.Size = new System.Drawing.Size(136, 21);
            zephirLabel26.TabIndex = 59;
            zephirLabel26.Text = "Mehrwertsteuer NF alt";
            zephirLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbMwStNFaltErmäßigt
            //
            tbMwStNFaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbMwStNFaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbMwStNFaltErmäßigt.Location = new System.Drawing.Point(160, 20);
            tbMwStNFaltErmäßigt.MaxLength = 11;
            tbMwStNFaltErmäßigt.Name = "tbMwStNFaltErmäßigt";
            tbMwStNFaltErmäßigt.Protected = true;
            tbMwStNFaltErmäßigt.ProtectedSperre = true;
            tbMwStNFaltErmäßigt.ReadOnly = true;
            tbMwStNFaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbMwStNFaltErmäßigt.TabIndex = 64;
            tbMwStNFaltErmäßigt.TabStop = false;
            //
            // tbMwStaltErmäßigt
            //
            tbMwStaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbMwStaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbMwStaltErmäßigt.Location = new System.Drawing.Point(160, 44);
            tbMwStaltErmäßigt.MaxLength = 11;
            tbMwStaltErmäßigt.Name = "tbMwStaltErmäßigt";
            tbMwStaltErmäßigt.Protected = true;
            tbMwStaltErmäßigt.ProtectedSperre = true;
            tbMwStaltErmäßigt.ReadOnly = true;
            tbMwStaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbMwStaltErmäßigt.TabIndex = 64;
            tbMwStaltErmäßigt.TabStop = false;
            //
            // zephirLabel27
            //
            zephirLabel27.Location = new System.Drawing.Point(16, 44);
            zephirLabel27.Name = "zephirLabel27";
            zephirLabel27.Size = new System.Drawing.Size(128, 21);
            zephirLabel27.TabIndex = 59;
            zephirLabel27.Text = "Mehrwertsteuer alt";
            zephirLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zephirLabel28
            //
            zephirLabel28.Location = new System.Drawing.Point(16, 68);
            zephirLabel28.Name = "zephirLabel28";
            zephirLabel28.Size = new System.Drawing.Size(136, 21);
            zephirLabel28.TabIndex = 59;
            zephirLabel28.Text = "Vorsteuer alt";
            zephirLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbVorstaltErmäßigt
            //
            tbVorstaltErmäßigt.BackColor = System.Drawing.Color.Beige;
            tbVorstaltErmäßigt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVorstaltErmäßigt.Location = new System.Drawing.Point(160, 68);
            tbVorstaltErmäßigt.MaxLength = 11;
            tbVorstaltErmäßigt.Name = "tbVorstaltErmäßigt";
            tbVorstaltErmäßigt.Protected = true;
            tbVorstaltErmäßigt.ProtectedSperre = true;
            tbVorstaltErmäßigt.ReadOnly = true;
            tbVorstaltErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbVorstaltErmäßigt.TabIndex = 64;
            tbVorstaltErmäßigt.TabStop = false;
            //
            // tbVorstneuErmäßigt
            //
            tbVorstneuErmäßigt.Location = new System.Drawing.Point(384, 68);
            tbVorstneuErmäßigt.MaxLength = 11;
            tbVorstneuErmäßigt.Name = "tbVorstneuErmäßigt";
            tbVorstneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbVorstneuErmäßigt.TabIndex = 64;
            //
            // tbMwStneuErmäßigt
            //
            tbMwStneuErmäßigt.Location = new System.Drawing.Point(384, 44);
            tbMwStneuErmäßigt.MaxLength = 11;
            tbMwStneuErmäßigt.Name = "tbMwStneuErmäßigt";
            tbMwStneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbMwStneuErmäßigt.TabIndex = 64;
            //
            // tbMwStNFneuErmäßigt
            //
            tbMwStNFneuErmäßigt.Location = new System.Drawing.Point(384, 20);
            tbMwStNFneuErmäßigt.MaxLength = 11;
            tbMwStNFneuErmäßigt.Name = "tbMwStNFneuErmäßigt";
            tbMwStNFneuErmäßigt.Size = new System.Drawing.Size(64, 21);
            tbMwStNFneuErmäßigt.TabIndex = 64;
            //
            // zephirLabel29
            //
            zephirLabel29.Location = new System.Drawing.Point(228, 44);
            zephirLabel29.Name = "zephirLabel29";
            zephirLabel29.Size = new System.Drawing.Size(153, 21);
            zephirLabel29.TabIndex = 59;
            zephirLabel29.Text = "Umsatzsteuer neu";
            zephirLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel30
            //
            zephirLabel30.Location = new System.Drawing.Point(228, 20);
            zephirLabel30.Name = "zephirLabel30";
            zephirLabel30.Size = new System.Drawing.Size(153, 21);
            zephirLabel30.TabIndex = 59;
            zephirLabel30.Text = "Mehrwertsteuer NF neu";
            zephirLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel31
            //
            zephirLabel31.Location = new System.Drawing.Point(228, 68);
            zephirLabel31.Name = "zephirLabel31";
            zephirLabel31.Size = new System.Drawing.Size(153, 21);
            zephirLabel31.TabIndex = 59;
            zephirLabel31.Text = "Vorsteuer neu";
            zephirLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // gbSteuerschlüsselErmäßigt
            //
            gbSteuerschlüsselErmäßigt.Controls.Add(cobStSatzErmäßigtNeu);
            gbSteuerschlüsselErmäßigt.Controls.Add(zephirLabel32);
            gbSteuerschlüsselErmäßigt.Controls.Add(zephirLabel33);
            gbSteuerschlüsselErmäßigt.Controls.Add(zephirLabel34);
            gbSteuerschlüsselErmäßigt.Controls.Add(tbStSchlNeuEKErmäßigt);
            gbSteuerschlüsselErmäßigt.Controls.Add(tbStSchlNeuVKErmäßigt);
            gbSteuerschlüsselErmäßigt.Controls.Add(zephirLabel35);
            gbSteuerschlüsselErmäßigt.Controls.Add(zephirLabel36);
            gbSteuerschlüsselErmäßigt.Controls.Add(ucStSchlVerkaufAltErmäßigt);
            gbSteuerschlüsselErmäßigt.Controls.Add(ucStSchlEinkaufAltErmäßigt);
            gbSteuerschlüsselErmäßigt.Dock = System.Windows.Forms.DockStyle.Top;
            gbSteuerschlüsselErmäßigt.Location = new System.Drawing.Point(3, 17);
            gbSteuerschlüsselErmäßigt.Name = "gbSteuerschlüsselErmäßigt";
            gbSteuerschlüsselErmäßigt.Size = new System.Drawing.Size(1002, 67);
            gbSteuerschlüsselErmäßigt.TabIndex = 47;
            gbSteuerschlüsselErmäßigt.TabStop = false;
            gbSteuerschlüsselErmäßigt.Text = "Steuerschlüssel und Steuersatz";
            //
            // cobStSatzErmäßigtNeu
            //
            cobStSatzErmäßigtNeu.BackColor = System.Drawing.SystemColors.Window;
            cobStSatzErmäßigtNeu.ForeColor = System.Drawing.SystemColors.ControlText;
            cobStSatzErmäßigtNeu.Location = new System.Drawing.Point(740, 16);
            cobStSatzErmäßigtNeu.MaxLength = 5;
            cobStSatzErmäßigtNeu.Name = "cobStSatzErmäßigtNeu";
            cobStSatzErmäßigtNeu.SelectedID = 0;
            cobStSatzErmäßigtNeu.Size = new System.Drawing.Size(79, 23);
            cobStSatzErmäßigtNeu.Sorted = true;
            cobStSatzErmäßigtNeu.TabIndex = 8;
            //
            // zephirLabel32
            //
            zephirLabel32.Location = new System.Drawing.Point(339, 40);
            zephirLabel32.Name = "zephirLabel32";
            zephirLabel32.Size = new System.Drawing.Size(90, 22);
            zephirLabel32.TabIndex = 59;
            zephirLabel32.Text = "Verkauf neu";
            zephirLabel32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel33
            //
            zephirLabel33.Location = new System.Drawing.Point(630, 16);
            zephirLabel33.Name = "zephirLabel33";
            zephirLabel33.Size = new System.Drawing.Size(107, 23);
            zephirLabel33.TabIndex = 9;
            zephirLabel33.Text = "Steuersatz neu";
            zephirLabel33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel34
            //
            zephirLabel34.Location = new System.Drawing.Point(16, 42);
            zephirLabel34.Name = "zephirLabel34";
            zephirLabel34.Size = new System.Drawing.Size(100, 21);
            zephirLabel34.TabIndex = 59;
            zephirLabel34.Text = "Einkauf neu";
            zephirLabel34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbStSchlNeuEKErmäßigt
            //
            tbStSchlNeuEKErmäßigt.Location = new System.Drawing.Point(160, 43);
            tbStSchlNeuEKErmäßigt.MaxLength = 11;
            tbStSchlNeuEKErmäßigt.Name = "tbStSchlNeuEKErmäßigt";
            tbStSchlNeuEKErmäßigt.Size = new System.Drawing.Size(35, 21);
            tbStSchlNeuEKErmäßigt.TabIndex = 64;
            //
            // tbStSchlNeuVKErmäßigt
            //
            tbStSchlNeuVKErmäßigt.Location = new System.Drawing.Point(432, 41);
            tbStSchlNeuVKErmäßigt.MaxLength = 11;
            tbStSchlNeuVKErmäßigt.Name = "tbStSchlNeuVKErmäßigt";
            tbStSchlNeuVKErmäßigt.Size = new System.Drawing.Size(35, 21);
            tbStSchlNeuVKErmäßigt.TabIndex = 64;
            //
            // zephirLabel35
            //
            zephirLabel35.Location = new System.Drawing.Point(336, 17);
            zephirLabel35.Name = "zephirLabel35";
            zephirLabel35.Size = new System.Drawing.Size(93, 21);
            zephirLabel35.TabIndex = 60;
            zephirLabel35.Text = "Verkauf alt";
            zephirLabel35.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // zephirLabel36
            //
            zephirLabel36.Location = new System.Drawing.Point(16, 18);
            zephirLabel36.Name = "zephirLabel36";
            zephirLabel36.Size = new System.Drawing.Size(100, 21);
            zephirLabel36.TabIndex = 59;
            zephirLabel36.Text = "Einkauf alt";
            zephirLabel36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucStSchlVerkaufAltErmäßigt
            //
            ucStSchlVerkaufAltErmäßigt.Location = new System.Drawing.Point(432, 17);
            ucStSchlVerkaufAltErmäßigt.Name = "ucStSchlVerkaufAltErmäßigt";
            ucStSchlVerkaufAltErmäßigt.NullZulässig = false;
            ucStSchlVerkaufAltErmäßigt.Size = new System.Drawing.Size(170, 22);
            ucStSchlVerkaufAltErmäßigt.TabIndex = 57;
            //
            // ucStSchlEinkaufAltErmäßigt
            //
            ucStSchlEinkaufAltErmäßigt.Location = new System.Drawing.Point(160, 18);
            ucStSchlEinkaufAltErmäßigt.Name = "ucStSchlEinkaufAltErmäßigt";
            ucStSchlEinkaufAltErmäßigt.NullZulässig = false;
            ucStSchlEinkaufAltErmäßigt.Size = new System.Drawing.Size(170, 21);
            ucStSchlEinkaufAltErmäßigt.TabIndex = 56;
            //
            // miBelegAktivieren
            //
            miBelegAktivieren.Name = "miBelegAktivieren";
            miBelegAktivieren.Size = new System.Drawing.Size(100, 22);
            miBelegAktivieren.Text = "Belegüberprüfung aktivieren";
            miBelegAktivieren.Click += new System.EventHandler(this.miBelegAktivieren_Click);
            //
            // miBelegDeAktivieren
            //
            miBelegDeAktivieren.Name = "miBelegDeAktivieren";
            miBelegDeAktivieren.Size = new System.Drawing.Size(100, 22);
            miBelegDeAktivieren.Text = "Belegüberprüfung deaktivieren";
            miBelegDeAktivieren.Click += new System.EventHandler(this.miBelegDeAktivieren_Click);
            //
            // FakturaTransferFormular
            //
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(1008, 729);
            Controls.Add(gbErmäßigt);
            Controls.Add(gbNormal);
            Controls.Add(gbAllgemein);
            Controls.Add(riInfo);
            Name = "FakturaTransferFormular";
            Text = "Mehrwertsteuerumstellung";
            Controls.SetChildIndex(buErweitern, 0);
            Controls.SetChildIndex(buOK, 0);
            Controls.SetChildIndex(buAbbrechen, 0);
            Controls.SetChildIndex(riInfo, 0);
            Controls.SetChildIndex(gbAllgemein, 0);
            Controls.SetChildIndex(gbNormal, 0);
            Controls.SetChildIndex(gbErmäßigt, 0);
            gbSteuerschlüsselNormal.ResumeLayout(false);
            gbSteuerschlüsselNormal.PerformLayout();
            gbSachkontenNormal.ResumeLayout(false);
            gbSachkontenNormal.PerformLayout();
            gbAllgemein.ResumeLayout(false);
            gbNormal.ResumeLayout(false);
            gbErmäßigt.ResumeLayout(false);
            gbSachkontenErmäßigt.ResumeLayout(false);
            gbSachkontenErmäßigt.PerformLayout();
            gbSteuerschlüsselErmäßigt.ResumeLayout(false);
            gbSteuerschlüsselErmäßigt.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }


}
