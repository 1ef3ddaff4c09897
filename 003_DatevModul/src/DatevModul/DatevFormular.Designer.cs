namespace DatevModul
{
	partial class DatevFormular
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
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatevModul.DatevFormular));
			this.laDecklabel = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSplitbuchungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbVersionsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateWJ = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cbAbgeschl_Perioden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.zcbMahnschl_Override = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKontonummern = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobDatumAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbWiederholung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ch_Archiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buPfadSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBeraterNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMandant = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbDFV = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cb_Datenart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.laToleranz = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageStammdaten = new System.Windows.Forms.TabPage();
			this.fgbStamm = new WindowsControlLibrary.FocusableGroupBox();
			this.stamm_listView = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chSatzID = new System.Windows.Forms.ColumnHeader();
			this.chKZ = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.tabPageBewegungsdaten = new System.Windows.Forms.TabPage();
			this.fgbBewegung = new WindowsControlLibrary.FocusableGroupBox();
			this.bewegung_listView = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chSatzNr = new System.Windows.Forms.ColumnHeader();
			this.chKonto = new System.Windows.Forms.ColumnHeader();
			this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
			this.chUmsatz = new System.Windows.Forms.ColumnHeader();
			this.chBUSchl = new System.Windows.Forms.ColumnHeader();
			this.chBelegfeld1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegfeld2 = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chKost1 = new System.Windows.Forms.ColumnHeader();
			this.chKost2 = new System.Windows.Forms.ColumnHeader();
			this.chKostmenge = new System.Windows.Forms.ColumnHeader();
			this.chSkonto = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.chUST = new System.Windows.Forms.ColumnHeader();
			this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
			this.chWKZ = new System.Windows.Forms.ColumnHeader();
			this.chBasisWBetrag = new System.Windows.Forms.ColumnHeader();
			this.chWKZBasisW = new System.Windows.Forms.ColumnHeader();
			this.chKurs = new System.Windows.Forms.ColumnHeader();
			this.chSollhabenkennzeichen = new System.Windows.Forms.ColumnHeader();
			this.tabPageFehler = new System.Windows.Forms.TabPage();
			this.tbFehler = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.buReset = new System.Windows.Forms.ToolBarButton();
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.tbGeprüfte = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbGesamt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.controlPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageStammdaten.SuspendLayout();
			this.fgbStamm.SuspendLayout();
			this.tabPageBewegungsdaten.SuspendLayout();
			this.fgbBewegung.SuspendLayout();
			this.tabPageFehler.SuspendLayout();
			this.gbStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(808, 544);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buReset});
			this.toolBar.Size = new System.Drawing.Size(984, 50);
			// 
			// buNeu
			// 
			this.buNeu.Text = "Start";
			// 
			// buSpeichern
			// 
			this.buSpeichern.Text = "Datei";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.Text = "Abbrechen";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(888, 544);
			this.buErweitern.Visible = false;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(728, 544);
			this.buOK.Visible = false;
			// 
			// laDecklabel
			// 
			this.laDecklabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.laDecklabel.Location = new System.Drawing.Point(16, 56);
			this.laDecklabel.Name = "laDecklabel";
			this.laDecklabel.Size = new System.Drawing.Size(680, 24);
			this.laDecklabel.TabIndex = 0;
			this.laDecklabel.Text = "Belege werden auf Konsistenz geprüft. bitte warten.";
			this.laDecklabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laDecklabel.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 24);
			this.label3.TabIndex = 2;
			this.label3.Text = "Geprüft:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(200, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 24);
			this.label4.TabIndex = 2;
			this.label4.Text = "Inkonsistent:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// controlPanel
			// 
			this.controlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.controlPanel.Controls.Add(this.groupBox1);
			this.controlPanel.Location = new System.Drawing.Point(0, 48);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(984, 184);
			this.controlPanel.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbSplitbuchungen);
			this.groupBox1.Controls.Add(this.tbVersionsnummer);
			this.groupBox1.Controls.Add(this.zephirLabel2);
			this.groupBox1.Controls.Add(this.dateWJ);
			this.groupBox1.Controls.Add(this.cbAbgeschl_Perioden);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.cobKontonummern);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobDatumAuswahl);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.cbWiederholung);
			this.groupBox1.Controls.Add(this.ch_Archiv);
			this.groupBox1.Controls.Add(this.tbPfad);
			this.groupBox1.Controls.Add(this.buPfadSuchen);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbBeraterNr);
			this.groupBox1.Controls.Add(this.tbMandant);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.tbDFV);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.cb_Datenart);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.dateBis);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.dateVon);
			this.groupBox1.Controls.Add(this.laToleranz);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(984, 184);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Einstellungen";
			// 
			// cbSplitbuchungen
			// 
			this.cbSplitbuchungen.AutoSize = true;
			this.cbSplitbuchungen.Location = new System.Drawing.Point(654, 65);
			this.cbSplitbuchungen.Name = "cbSplitbuchungen";
			this.cbSplitbuchungen.Size = new System.Drawing.Size(198, 19);
			this.cbSplitbuchungen.TabIndex = 71;
			this.cbSplitbuchungen.Text = "Buchungen mit Splitbuchungen";
			this.toolTip.SetToolTip(this.cbSplitbuchungen, "Der Gesamtbetrag wird brutto auf ein Verrechnungskonto gebucht und die jeweiligen" +
					" Warengruppen auf die Erlöskonten netto.");
			this.cbSplitbuchungen.UseVisualStyleBackColor = true;
			this.cbSplitbuchungen.Visible = false;
			this.cbSplitbuchungen.CheckedChanged += new System.EventHandler(this.cbsplitbuchungen_checkedchanged);
			// 
			// tbVersionsnummer
			// 
			this.tbVersionsnummer.BackColor = System.Drawing.Color.Beige;
			this.tbVersionsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersionsnummer.Location = new System.Drawing.Point(128, 158);
			this.tbVersionsnummer.Name = "tbVersionsnummer";
			this.tbVersionsnummer.Protected = true;
			this.tbVersionsnummer.ReadOnly = true;
			this.tbVersionsnummer.Size = new System.Drawing.Size(72, 21);
			this.tbVersionsnummer.TabIndex = 70;
			this.tbVersionsnummer.TabStop = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.Location = new System.Drawing.Point(10, 160);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(102, 15);
			this.zephirLabel2.TabIndex = 69;
			this.zephirLabel2.Text = "Versionsnummer";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateWJ
			// 
			this.dateWJ.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateWJ.Location = new System.Drawing.Point(128, 56);
			this.dateWJ.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateWJ.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateWJ.Name = "dateWJ";
			this.dateWJ.Size = new System.Drawing.Size(87, 21);
			this.dateWJ.TabIndex = 68;
			// 
			// cbAbgeschl_Perioden
			// 
			this.cbAbgeschl_Perioden.Location = new System.Drawing.Point(848, 88);
			this.cbAbgeschl_Perioden.Name = "cbAbgeschl_Perioden";
			this.cbAbgeschl_Perioden.Size = new System.Drawing.Size(133, 20);
			this.cbAbgeschl_Perioden.TabIndex = 67;
			this.cbAbgeschl_Perioden.Text = "Abgeschl. Perioden";
			this.toolTip.SetToolTip(this.cbAbgeschl_Perioden, "Nur abgeschlossene Buchungsperioden auswerten (nicht empfohlen).");
			this.cbAbgeschl_Perioden.Visible = false;
			this.cbAbgeschl_Perioden.CheckedChanged += new System.EventHandler(this.cbAbgeschl_Perioden_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.zcbMahnschl_Override);
			this.groupBox2.Controls.Add(this.zephirLabel1);
			this.groupBox2.Location = new System.Drawing.Point(520, 24);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(116, 59);
			this.groupBox2.TabIndex = 66;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Mahnschl. (121)";
			this.groupBox2.Visible = false;
			// 
			// zcbMahnschl_Override
			// 
			this.zcbMahnschl_Override.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbMahnschl_Override.Items.AddRange(new object[] {
            " ",
            "0",
            "9"});
			this.zcbMahnschl_Override.Location = new System.Drawing.Point(64, 23);
			this.zcbMahnschl_Override.Name = "zcbMahnschl_Override";
			this.zcbMahnschl_Override.Size = new System.Drawing.Size(39, 23);
			this.zcbMahnschl_Override.Sorted = true;
			this.zcbMahnschl_Override.TabIndex = 64;
			this.toolTip.SetToolTip(this.zcbMahnschl_Override, "(Leer) Schlüssel aus Mahnstufe (Standard)\r\n    0     Schlüssel aus Mandantendaten\r" +
					"\n    9     keine Mahnung");
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(11, 23);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(40, 23);
			this.zephirLabel1.TabIndex = 65;
			this.zephirLabel1.Text = "Wert";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobKontonummern
			// 
			this.cobKontonummern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKontonummern.Location = new System.Drawing.Point(328, 120);
			this.cobKontonummern.Name = "cobKontonummern";
			this.cobKontonummern.Size = new System.Drawing.Size(298, 23);
			this.cobKontonummern.Sorted = true;
			this.cobKontonummern.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(224, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 21);
			this.label1.TabIndex = 63;
			this.label1.Text = "Kontonummern";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobDatumAuswahl
			// 
			this.cobDatumAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobDatumAuswahl.Location = new System.Drawing.Point(328, 152);
			this.cobDatumAuswahl.Name = "cobDatumAuswahl";
			this.cobDatumAuswahl.Size = new System.Drawing.Size(298, 23);
			this.cobDatumAuswahl.Sorted = true;
			this.cobDatumAuswahl.TabIndex = 10;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(224, 152);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(104, 21);
			this.label15.TabIndex = 59;
			this.label15.Text = "Auswahlkriterium";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbWiederholung
			// 
			this.cbWiederholung.Location = new System.Drawing.Point(654, 88);
			this.cbWiederholung.Name = "cbWiederholung";
			this.cbWiederholung.Size = new System.Drawing.Size(104, 20);
			this.cbWiederholung.TabIndex = 14;
			this.cbWiederholung.Text = "Wiederholung";
			this.toolTip.SetToolTip(this.cbWiederholung, "Ausgelagerte DATEV-Daten für den gewählten Zeitraum wiederholt auslagern.");
			this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
			// 
			// ch_Archiv
			// 
			this.ch_Archiv.Location = new System.Drawing.Point(781, 88);
			this.ch_Archiv.Name = "cbArchiv";
			this.ch_Archiv.Size = new System.Drawing.Size(61, 20);
			this.ch_Archiv.TabIndex = 15;
			this.ch_Archiv.Text = "Archiv";
			this.toolTip.SetToolTip(this.ch_Archiv, "Alle archivierten Daten anzeigen.");
			this.ch_Archiv.CheckedChanged += new System.EventHandler(this.ch_Archiv_CheckedChanged);
			// 
			// tbPfad
			// 
			this.tbPfad.BackColor = System.Drawing.Color.Beige;
			this.tbPfad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPfad.Location = new System.Drawing.Point(328, 88);
			this.tbPfad.Name = "tbPfad";
			this.tbPfad.Protected = true;
			this.tbPfad.ReadOnly = true;
			this.tbPfad.Size = new System.Drawing.Size(280, 21);
			this.tbPfad.TabIndex = 7;
			this.tbPfad.TabStop = false;
			// 
			// buPfadSuchen
			// 
			this.buPfadSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buPfadSuchen.Image")));
			this.buPfadSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buPfadSuchen.Location = new System.Drawing.Point(608, 88);
			this.buPfadSuchen.Name = "buPfadSuchen";
			this.buPfadSuchen.Size = new System.Drawing.Size(19, 21);
			this.buPfadSuchen.TabIndex = 8;
			this.buPfadSuchen.Click += new System.EventHandler(this.buPfadSuchen_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(224, 88);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 21);
			this.label10.TabIndex = 47;
			this.label10.Text = "Verzeichnis";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 21);
			this.label2.TabIndex = 46;
			this.label2.Text = "Berater-Nr.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBeraterNr
			// 
			this.tbBeraterNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeraterNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeraterNr.Location = new System.Drawing.Point(128, 24);
			this.tbBeraterNr.MaxLength = 7;
			this.tbBeraterNr.Name = "tbBeraterNr";
			this.tbBeraterNr.Size = new System.Drawing.Size(72, 21);
			this.tbBeraterNr.TabIndex = 0;
			// 
			// tbMandant
			// 
			this.tbMandant.BackColor = System.Drawing.SystemColors.Window;
			this.tbMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandant.Location = new System.Drawing.Point(128, 128);
			this.tbMandant.MaxLength = 5;
			this.tbMandant.MaxValue = 99999;
			this.tbMandant.MinValue = 0;
			this.tbMandant.Name = "tbMandant";
			this.tbMandant.Size = new System.Drawing.Size(72, 21);
			this.tbMandant.TabIndex = 3;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 128);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(117, 21);
			this.label11.TabIndex = 41;
			this.label11.Text = "Mandantennummer";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDFV
			// 
			this.tbDFV.BackColor = System.Drawing.SystemColors.Window;
			this.tbDFV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDFV.Location = new System.Drawing.Point(128, 96);
			this.tbDFV.MaxLength = 2;
			this.tbDFV.Name = "tbDFV";
			this.tbDFV.Size = new System.Drawing.Size(72, 21);
			this.tbDFV.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 98);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 21);
			this.label9.TabIndex = 37;
			this.label9.Text = "DFV-Kennzeichen";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 53);
			this.label6.TabIndex = 30;
			this.label6.Text = "Wirtschaftsjahr Beginn";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cb_Datenart
			// 
			this.cb_Datenart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Datenart.Location = new System.Drawing.Point(296, 24);
			this.cb_Datenart.Name = "cobDatenart";
			this.cb_Datenart.Size = new System.Drawing.Size(218, 23);
			this.cb_Datenart.Sorted = true;
			this.cb_Datenart.TabIndex = 11;
			this.cb_Datenart.SelectedIndexChanged += new System.EventHandler(this.cb_Datenart_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(390, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(31, 21);
			this.label7.TabIndex = 20;
			this.label7.Text = "bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(426, 56);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(224, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(66, 21);
			this.label5.TabIndex = 19;
			this.label5.Text = "Datum von";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(296, 56);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 12;
			// 
			// laToleranz
			// 
			this.laToleranz.Location = new System.Drawing.Point(224, 24);
			this.laToleranz.Name = "laToleranz";
			this.laToleranz.Size = new System.Drawing.Size(66, 21);
			this.laToleranz.TabIndex = 17;
			this.laToleranz.Text = "Datenart";
			this.laToleranz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.ControlGuid = new System.Guid("14e09698-2bb6-4347-8b9e-d3dfd99fbf80");
			this.tabControl.Controls.Add(this.tabPageStammdaten);
			this.tabControl.Controls.Add(this.tabPageBewegungsdaten);
			this.tabControl.Controls.Add(this.tabPageFehler);
			this.tabControl.Location = new System.Drawing.Point(0, 240);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(984, 328);
			this.tabControl.TabIndex = 1;
			// 
			// tabPageStammdaten
			// 
			this.tabPageStammdaten.Controls.Add(this.fgbStamm);
			this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageStammdaten.Name = "tabPageStammdaten";
			this.tabPageStammdaten.Size = new System.Drawing.Size(976, 300);
			this.tabPageStammdaten.TabIndex = 0;
			this.tabPageStammdaten.Text = "DATEV-Stammdaten";
			// 
			// fgbStamm
			// 
			this.fgbStamm.Controls.Add(this.stamm_listView);
			this.fgbStamm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbStamm.ForeColor = System.Drawing.Color.Black;
			this.fgbStamm.Location = new System.Drawing.Point(0, 0);
			this.fgbStamm.Name = "fgbStamm";
			this.fgbStamm.Size = new System.Drawing.Size(976, 300);
			this.fgbStamm.TabIndex = 0;
			this.fgbStamm.TabStop = false;
			// 
			// stamm_listView
			// 
			this.stamm_listView.AllowColumnReorder = true;
			this.stamm_listView.BackColor = System.Drawing.SystemColors.Window;
			this.stamm_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSatzID,
            this.chKZ,
            this.chWert,
            this.chBezeichnung});
			this.stamm_listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stamm_listView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.stamm_listView.FullRowSelect = true;
			this.stamm_listView.GridLines = true;
			this.stamm_listView.HideSelection = false;
			this.stamm_listView.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.bearbeiten;
			this.stamm_listView.Location = new System.Drawing.Point(3, 17);
			this.stamm_listView.Name = "lvStamm";
			this.stamm_listView.Protected = false;
			this.stamm_listView.Size = new System.Drawing.Size(970, 280);
			this.stamm_listView.TabIndex = 0;
			this.stamm_listView.UseCompatibleStateImageBehavior = false;
			this.stamm_listView.View = System.Windows.Forms.View.Details;
			this.stamm_listView.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.stamm_listView_ItemLöschen);
			this.stamm_listView.SelectedIndexChanged += new System.EventHandler(this.stamm_listView_SelectedIndexChanged);
			this.stamm_listView.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.stamm_listView_ItemBearbeiten);
			// 
			// chSatzID
			// 
			this.chSatzID.Text = "Satz-Nr.";
			this.chSatzID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSatzID.Width = 66;
			// 
			// chKZ
			// 
			this.chKZ.Text = "Kennziffer";
			this.chKZ.Width = 84;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 454;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "KZ-Bezeichnung";
			this.chBezeichnung.Width = 297;
			// 
			// tabPageBewegungsdaten
			// 
			this.tabPageBewegungsdaten.Controls.Add(this.fgbBewegung);
			this.tabPageBewegungsdaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageBewegungsdaten.Name = "tabPageBewegungsdaten";
			this.tabPageBewegungsdaten.Size = new System.Drawing.Size(976, 300);
			this.tabPageBewegungsdaten.TabIndex = 2;
			this.tabPageBewegungsdaten.Text = "DATEV-Bewegungsdaten";
			// 
			// fgbBewegung
			// 
			this.fgbBewegung.Controls.Add(this.bewegung_listView);
			this.fgbBewegung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbBewegung.ForeColor = System.Drawing.Color.Black;
			this.fgbBewegung.Location = new System.Drawing.Point(0, 0);
			this.fgbBewegung.Name = "fgbBewegung";
			this.fgbBewegung.Size = new System.Drawing.Size(976, 300);
			this.fgbBewegung.TabIndex = 1;
			this.fgbBewegung.TabStop = false;
			// 
			// bewegung_listView
			// 
			this.bewegung_listView.AllowColumnReorder = true;
			this.bewegung_listView.BackColor = System.Drawing.SystemColors.Window;
			this.bewegung_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSatzNr,
            this.chKonto,
            this.chGegenkonto,
            this.chUmsatz,
            this.chBUSchl,
            this.chBelegfeld1,
            this.chBelegfeld2,
            this.chDatum,
            this.chKost1,
            this.chKost2,
            this.chKostmenge,
            this.chSkonto,
            this.chText,
            this.chUST,
            this.chSteuersatz,
            this.chWKZ,
            this.chBasisWBetrag,
            this.chWKZBasisW,
            this.chKurs,
            this.chSollhabenkennzeichen});
			this.bewegung_listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bewegung_listView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bewegung_listView.FullRowSelect = true;
			this.bewegung_listView.GridLines = true;
			this.bewegung_listView.HideSelection = false;
			this.bewegung_listView.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.bearbeiten;
			this.bewegung_listView.Location = new System.Drawing.Point(3, 17);
			this.bewegung_listView.Name = "lvBewegung";
			this.bewegung_listView.Protected = false;
			this.bewegung_listView.Size = new System.Drawing.Size(970, 280);
			this.bewegung_listView.TabIndex = 1;
			this.bewegung_listView.UseCompatibleStateImageBehavior = false;
			this.bewegung_listView.View = System.Windows.Forms.View.Details;
			this.bewegung_listView.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.bewegung_listView_ItemLöschen);
			this.bewegung_listView.SelectedIndexChanged += new System.EventHandler(this.bewegung_listview_SelectedIndexChanged);
			this.bewegung_listView.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.bewegung_listView_ItemBearbeiten);
			// 
			// chSatzNr
			// 
			this.chSatzNr.Text = "Satz-Nr.";
			this.chSatzNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSatzNr.Width = 61;
			// 
			// chKonto
			// 
			this.chKonto.Text = "Konto";
			this.chKonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKonto.Width = 74;
			// 
			// chGegenkonto
			// 
			this.chGegenkonto.Text = "Gegenkonto";
			this.chGegenkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGegenkonto.Width = 83;
			// 
			// chUmsatz
			// 
			this.chUmsatz.Text = "Umsatz";
			this.chUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatz.Width = 118;
			// 
			// chBUSchl
			// 
			this.chBUSchl.Text = "BU-Schlüssel";
			this.chBUSchl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBUSchl.Width = 98;
			// 
			// chBelegfeld1
			// 
			this.chBelegfeld1.Text = "Belegfeld1";
			this.chBelegfeld1.Width = 78;
			// 
			// chBelegfeld2
			// 
			this.chBelegfeld2.Text = "Belegfeld2";
			this.chBelegfeld2.Width = 75;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			// 
			// chKost1
			// 
			this.chKost1.Text = "Kost1";
			// 
			// chKost2
			// 
			this.chKost2.Text = "Kost2";
			// 
			// chKostmenge
			// 
			this.chKostmenge.Text = "Kostmenge";
			this.chKostmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostmenge.Width = 77;
			// 
			// chSkonto
			// 
			this.chSkonto.Text = "Skonto";
			this.chSkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chText
			// 
			this.chText.Text = "Text";
			// 
			// chUST
			// 
			this.chUST.Text = "USt.-ID";
			// 
			// chSteuersatz
			// 
			this.chSteuersatz.Text = "EU-Steuersatz";
			this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chWKZ
			// 
			this.chWKZ.Text = "WKZ-Umsatz";
			// 
			// chBasisWBetrag
			// 
			this.chBasisWBetrag.Text = "BasisW-Betrag";
			this.chBasisWBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chWKZBasisW
			// 
			this.chWKZBasisW.Text = "WKZ-BasisW";
			// 
			// chKurs
			// 
			this.chKurs.Text = "Kurs";
			this.chKurs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chSollhabenkennzeichen
			// 
			this.chSollhabenkennzeichen.Text = "Soll/Habenkennzeichen";
			this.chSollhabenkennzeichen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tabPageFehler
			// 
			this.tabPageFehler.Controls.Add(this.tbFehler);
			this.tabPageFehler.Location = new System.Drawing.Point(4, 24);
			this.tabPageFehler.Name = "tabPageFehler";
			this.tabPageFehler.Size = new System.Drawing.Size(976, 300);
			this.tabPageFehler.TabIndex = 1;
			this.tabPageFehler.Text = "Fehlerbericht";
			// 
			// tbFehler
			// 
			this.tbFehler.AcceptsTab = true;
			this.tbFehler.BackColor = System.Drawing.Color.Beige;
			this.tbFehler.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbFehler.HideSelection = false;
			this.tbFehler.Location = new System.Drawing.Point(0, 0);
			this.tbFehler.Name = "tbFehler";
			this.tbFehler.Protected = true;
			this.tbFehler.ReadOnly = true;
			this.tbFehler.Size = new System.Drawing.Size(976, 300);
			this.tbFehler.TabIndex = 0;
			this.tbFehler.TabStop = false;
			this.tbFehler.Text = "";
			// 
			// buReset
			// 
			this.buReset.ImageIndex = 7;
			this.buReset.Name = "buReset";
			this.buReset.Text = "Reset";
			this.buReset.Visible = false;
			// 
			// gbStatus
			// 
			this.gbStatus.Controls.Add(this.tbGeprüfte);
			this.gbStatus.Controls.Add(this.tbGesamt);
			this.gbStatus.Controls.Add(this.label14);
			this.gbStatus.Controls.Add(this.laDatensätze);
			this.gbStatus.Controls.Add(this.progressBar);
			this.gbStatus.Location = new System.Drawing.Point(632, 160);
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.Size = new System.Drawing.Size(340, 66);
			this.gbStatus.TabIndex = 56;
			this.gbStatus.TabStop = false;
			this.gbStatus.Text = " Status";
			// 
			// tbGeprüfte
			// 
			this.tbGeprüfte.BackColor = System.Drawing.Color.Beige;
			this.tbGeprüfte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGeprüfte.Location = new System.Drawing.Point(82, 16);
			this.tbGeprüfte.Name = "tbGeprüfte";
			this.tbGeprüfte.Protected = true;
			this.tbGeprüfte.ReadOnly = true;
			this.tbGeprüfte.Size = new System.Drawing.Size(72, 21);
			this.tbGeprüfte.TabIndex = 0;
			this.tbGeprüfte.TabStop = false;
			// 
			// tbGesamt
			// 
			this.tbGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamt.Location = new System.Drawing.Point(250, 16);
			this.tbGesamt.Name = "tbGesamt";
			this.tbGesamt.Protected = true;
			this.tbGesamt.ReadOnly = true;
			this.tbGesamt.Size = new System.Drawing.Size(84, 21);
			this.tbGesamt.TabIndex = 1;
			this.tbGesamt.TabStop = false;
			this.tbGesamt.Visible = false;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(158, 16);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(86, 21);
			this.label14.TabIndex = 59;
			this.label14.Text = "von";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label14.Visible = false;
			// 
			// laDatensätze
			// 
			this.laDatensätze.Location = new System.Drawing.Point(8, 16);
			this.laDatensätze.Name = "laDatensätze";
			this.laDatensätze.Size = new System.Drawing.Size(77, 21);
			this.laDatensätze.TabIndex = 57;
			this.laDatensätze.Text = "Ausgelagert";
			this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(11, 43);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(323, 17);
			this.progressBar.TabIndex = 2;
			// 
			// DatevFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 573);
			this.Controls.Add(this.gbStatus);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.laDecklabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DatevFormular";
			this.Text = "DATEV-Export";
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.laDecklabel, 0);
			this.Controls.SetChildIndex(this.controlPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.gbStatus, 0);
			this.controlPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageStammdaten.ResumeLayout(false);
			this.fgbStamm.ResumeLayout(false);
			this.tabPageBewegungsdaten.ResumeLayout(false);
			this.fgbBewegung.ResumeLayout(false);
			this.tabPageFehler.ResumeLayout(false);
			this.gbStatus.ResumeLayout(false);
			this.gbStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion	

		private System.Windows.Forms.GroupBox gbStatus;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatensätze;
		private System.Windows.Forms.ProgressBar progressBar;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbGeprüfte;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbFehler;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox zcbMahnschl_Override;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAbgeschl_Perioden;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateWJ;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersionsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private System.Windows.Forms.ColumnHeader chSollhabenkennzeichen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSplitbuchungen;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDecklabel;
		private System.Windows.Forms.Panel controlPanel;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.TabPage tabPageFehler;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cb_Datenart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel laToleranz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbDFV;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMandant;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeraterNr;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbPfad;
		private WindowsControlLibrary.BaseControls.ZephirButton buPfadSuchen;
		private System.Windows.Forms.TabPage tabPageStammdaten;
		private WindowsControlLibrary.FocusableGroupBox fgbStamm;
		private System.Windows.Forms.TabPage tabPageBewegungsdaten;
		private WindowsControlLibrary.FocusableGroupBox fgbBewegung;
		private WindowsControlLibrary.SpecialControls.EditableListView stamm_listView;
		private System.Windows.Forms.ColumnHeader chKZ;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chWert;
		private WindowsControlLibrary.SpecialControls.EditableListView bewegung_listView;
		private System.Windows.Forms.ColumnHeader chSatzNr;
		private System.Windows.Forms.ColumnHeader chUmsatz;
		private System.Windows.Forms.ColumnHeader chBUSchl;
		private System.Windows.Forms.ColumnHeader chSatzID;
		private System.Windows.Forms.ColumnHeader chKonto;
		private System.Windows.Forms.ColumnHeader chGegenkonto;
		private System.Windows.Forms.ColumnHeader chBelegfeld1;
		private System.Windows.Forms.ColumnHeader chBelegfeld2;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chKost1;
		private System.Windows.Forms.ColumnHeader chKost2;
		private System.Windows.Forms.ColumnHeader chKostmenge;
		private System.Windows.Forms.ColumnHeader chSkonto;
		private System.Windows.Forms.ColumnHeader chText;
		private System.Windows.Forms.ColumnHeader chUST;
		private System.Windows.Forms.ColumnHeader chSteuersatz;
		private System.Windows.Forms.ColumnHeader chWKZ;
		private System.Windows.Forms.ColumnHeader chBasisWBetrag;
		private System.Windows.Forms.ColumnHeader chWKZBasisW;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox ch_Archiv;
		private System.Windows.Forms.ToolBarButton buReset;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWiederholung;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobDatumAuswahl;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobKontonummern;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.ColumnHeader chKurs;
	}
}
