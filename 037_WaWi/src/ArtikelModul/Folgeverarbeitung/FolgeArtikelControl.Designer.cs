namespace ArtikelModul.Folgeverarbeitung
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	partial class FolgeArtikelControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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

		#region Component Designer generated code

		/// <summary>
		/// Initialize the designer created part
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolgeArtikelControl));
			this.ucArtikel = new ArtikelModul.ArtikelPicker();
			this.tbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbEinzelpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbSkontierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobGültigkeitsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMengeFixiert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbListenpreis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSchwelle = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buSchwelle = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cbLBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKBS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.rbNie = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbNachfrage = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbImmer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucArtikel
			// 
			this.ucArtikel.AllowEmpty = false;
			this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(96, 1);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(288, 21);
			this.ucArtikel.TabIndex = 1;
			// 
			// tbGesamtpreis
			// 
			this.tbGesamtpreis.BackColor = System.Drawing.Color.Beige;
			this.tbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtpreis.Location = new System.Drawing.Point(96, 79);
			this.tbGesamtpreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbGesamtpreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbGesamtpreis.Name = "tbGesamtpreis";
			this.tbGesamtpreis.Protected = true;
			this.tbGesamtpreis.ReadOnly = true;
			this.tbGesamtpreis.Size = new System.Drawing.Size(100, 21);
			this.tbGesamtpreis.TabIndex = 11;
			this.tbGesamtpreis.TabStop = false;
			this.toolTip.SetToolTip(this.tbGesamtpreis, "Der Gesamtpreis der sich aus Menge und Einzelpreis ergibt");
			this.tbGesamtpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbEinzelpreis
			// 
			this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinzelpreis.Location = new System.Drawing.Point(96, 53);
			this.tbEinzelpreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbEinzelpreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbEinzelpreis.Name = "tbEinzelpreis";
			this.tbEinzelpreis.Protected = true;
			this.tbEinzelpreis.ReadOnly = true;
			this.tbEinzelpreis.Size = new System.Drawing.Size(100, 21);
			this.tbEinzelpreis.TabIndex = 10;
			this.tbEinzelpreis.TabStop = false;
			this.tbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// lbEinzelpreis
			// 
			this.lbEinzelpreis.Location = new System.Drawing.Point(0, 53);
			this.lbEinzelpreis.Name = "lbEinzelpreis";
			this.lbEinzelpreis.Size = new System.Drawing.Size(96, 23);
			this.lbEinzelpreis.TabIndex = 5;
			this.lbEinzelpreis.Text = "Einzelpreis";
			this.lbEinzelpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 79);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "Gesamtpreis";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Menge";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMenge
			// 
			this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMenge.Location = new System.Drawing.Point(96, 27);
			this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size(100, 21);
			this.tbMenge.TabIndex = 7;
			this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// cbSkontierbar
			// 
			this.cbSkontierbar.AutoSize = true;
			this.cbSkontierbar.Location = new System.Drawing.Point(272, 132);
			this.cbSkontierbar.Name = "cbSkontierbar";
			this.cbSkontierbar.Size = new System.Drawing.Size(89, 19);
			this.cbSkontierbar.TabIndex = 22;
			this.cbSkontierbar.Text = "Skontierbar";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Folgeartikel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobGültigkeitsbereich
			// 
			this.cobGültigkeitsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobGültigkeitsbereich.Location = new System.Drawing.Point(96, 175);
			this.cobGültigkeitsbereich.Name = "cobGültigkeitsbereich";
			this.cobGültigkeitsbereich.Size = new System.Drawing.Size(121, 23);
			this.cobGültigkeitsbereich.TabIndex = 35;
			this.toolTip.SetToolTip(this.cobGültigkeitsbereich, "Gibt an ob der Artikel nur im Einkauf, Verkauf oder in beiden Bereichen berücksic" +
        "htigt wird");
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 175);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 11;
			this.label6.Text = "Bereich";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMengeFixiert
			// 
			this.cbMengeFixiert.AutoSize = true;
			this.cbMengeFixiert.Location = new System.Drawing.Point(272, 152);
			this.cbMengeFixiert.Name = "cbMengeFixiert";
			this.cbMengeFixiert.Size = new System.Drawing.Size(77, 19);
			this.cbMengeFixiert.TabIndex = 30;
			this.cbMengeFixiert.Text = "Menge fix";
			this.toolTip.SetToolTip(this.cbMengeFixiert, "Wenn aktiviert wird immer die angegebene Menge verwendet, ansonsten wird die Meng" +
        "e mit der Menge in der Belegposition multipliziert");
			// 
			// cbListenpreis
			// 
			this.cbListenpreis.AutoSize = true;
			this.cbListenpreis.Location = new System.Drawing.Point(272, 172);
			this.cbListenpreis.Name = "cbListenpreis";
			this.cbListenpreis.Size = new System.Drawing.Size(88, 19);
			this.cbListenpreis.TabIndex = 31;
			this.cbListenpreis.Text = "Listenpreis";
			this.toolTip.SetToolTip(this.cbListenpreis, "Wenn aktiviert wird der Listenpreis der Artikels gezogen, ansonsten kann ein abwe" +
        "ichender Preis eingegeben werden");
			this.cbListenpreis.CheckedChanged += new System.EventHandler(this.cbListenpreis_CheckedChanged);
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(0, 105);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(96, 23);
			this.zephirLabel1.TabIndex = 32;
			this.zephirLabel1.Text = "Schwelle";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSchwelle
			// 
			this.tbSchwelle.BackColor = System.Drawing.SystemColors.Window;
			this.tbSchwelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSchwelle.Location = new System.Drawing.Point(120, 105);
			this.tbSchwelle.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbSchwelle.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSchwelle.Name = "tbSchwelle";
			this.tbSchwelle.Size = new System.Drawing.Size(76, 21);
			this.tbSchwelle.TabIndex = 13;
			this.tbSchwelle.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(208, 105);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(168, 23);
			this.zephirLabel2.TabIndex = 34;
			this.zephirLabel2.Text = "Menge des Hauptartikels";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buSchwelle
			// 
			this.buSchwelle.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.buSchwelle.ImageIndex = 0;
			this.buSchwelle.ImageList = this.imageList1;
			this.buSchwelle.Location = new System.Drawing.Point(96, 104);
			this.buSchwelle.Name = "buSchwelle";
			this.buSchwelle.Size = new System.Drawing.Size(22, 22);
			this.buSchwelle.TabIndex = 12;
			this.buSchwelle.UseVisualStyleBackColor = true;
			this.buSchwelle.Click += new System.EventHandler(this.buSchwelle_Click);
			// 
			// cbLBS
			// 
			this.cbLBS.AutoSize = true;
			this.cbLBS.Location = new System.Drawing.Point(96, 132);
			this.cbLBS.Name = "cbLBS";
			this.cbLBS.Size = new System.Drawing.Size(149, 19);
			this.cbLBS.TabIndex = 20;
			this.cbLBS.Text = "Lieferantenbeistellung";
			// 
			// cbKBS
			// 
			this.cbKBS.AutoSize = true;
			this.cbKBS.Location = new System.Drawing.Point(96, 152);
			this.cbKBS.Name = "cbKBS";
			this.cbKBS.Size = new System.Drawing.Size(130, 19);
			this.cbKBS.TabIndex = 21;
			this.cbKBS.Text = "Kundenbeistellung";
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.rbNie);
			this.groupBox.Controls.Add(this.rbNachfrage);
			this.groupBox.Controls.Add(this.rbImmer);
			this.groupBox.Location = new System.Drawing.Point(208, 28);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(176, 76);
			this.groupBox.TabIndex = 14;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Einfügemodus";
			// 
			// rbNie
			// 
			this.rbNie.AutoSize = true;
			this.rbNie.Location = new System.Drawing.Point(8, 52);
			this.rbNie.Name = "rbNie";
			this.rbNie.Size = new System.Drawing.Size(42, 19);
			this.rbNie.TabIndex = 3;
			this.rbNie.TabStop = true;
			this.rbNie.Text = "nie";
			this.rbNie.UseVisualStyleBackColor = true;
			// 
			// rbNachfrage
			// 
			this.rbNachfrage.AutoSize = true;
			this.rbNachfrage.Location = new System.Drawing.Point(8, 34);
			this.rbNachfrage.Name = "rbNachfrage";
			this.rbNachfrage.Size = new System.Drawing.Size(102, 19);
			this.rbNachfrage.TabIndex = 2;
			this.rbNachfrage.TabStop = true;
			this.rbNachfrage.Text = "auf Nachfrage";
			this.rbNachfrage.UseVisualStyleBackColor = true;
			// 
			// rbImmer
			// 
			this.rbImmer.AutoSize = true;
			this.rbImmer.Checked = true;
			this.rbImmer.Location = new System.Drawing.Point(8, 16);
			this.rbImmer.Name = "rbImmer";
			this.rbImmer.Size = new System.Drawing.Size(61, 19);
			this.rbImmer.TabIndex = 1;
			this.rbImmer.TabStop = true;
			this.rbImmer.Text = "immer";
			this.rbImmer.UseVisualStyleBackColor = true;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			// 
			// FolgeArtikelControl
			// 
			this.Controls.Add(this.cbKBS);
			this.Controls.Add(this.cbLBS);
			this.Controls.Add(this.buSchwelle);
			this.Controls.Add(this.ucArtikel);
			this.Controls.Add(this.tbSchwelle);
			this.Controls.Add(this.tbGesamtpreis);
			this.Controls.Add(this.tbEinzelpreis);
			this.Controls.Add(this.tbMenge);
			this.Controls.Add(this.zephirLabel2);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.cbMengeFixiert);
			this.Controls.Add(this.cbListenpreis);
			this.Controls.Add(this.cobGültigkeitsbereich);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lbEinzelpreis);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbSkontierbar);
			this.Controls.Add(this.label1);
			this.Name = "FolgeArtikelControl";
			this.Size = new System.Drawing.Size(384, 200);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cbSkontierbar, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.lbEinzelpreis, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.cobGültigkeitsbereich, 0);
			this.Controls.SetChildIndex(this.cbListenpreis, 0);
			this.Controls.SetChildIndex(this.cbMengeFixiert, 0);
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.Controls.SetChildIndex(this.zephirLabel1, 0);
			this.Controls.SetChildIndex(this.zephirLabel2, 0);
			this.Controls.SetChildIndex(this.tbMenge, 0);
			this.Controls.SetChildIndex(this.tbEinzelpreis, 0);
			this.Controls.SetChildIndex(this.tbGesamtpreis, 0);
			this.Controls.SetChildIndex(this.tbSchwelle, 0);
			this.Controls.SetChildIndex(this.ucArtikel, 0);
			this.Controls.SetChildIndex(this.buSchwelle, 0);
			this.Controls.SetChildIndex(this.cbLBS, 0);
			this.Controls.SetChildIndex(this.cbKBS, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        private ArtikelPicker ucArtikel;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtpreis;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbEinzelpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSkontierbar;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobGültigkeitsbereich;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMengeFixiert;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbListenpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSchwelle;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirButton buSchwelle;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLBS;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKBS;
        private System.Windows.Forms.GroupBox groupBox;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNie;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNachfrage;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbImmer;
        private System.Windows.Forms.ImageList imageList1;
	}
}
