namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
    partial class ProduktionsListenForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProduktionsListenForm));
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.cbBgBelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOptMatAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbRekursiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAufträge = new WaWi.Belege.BaseGUI.BelegPicker();
            this.cbMitAbrufbestellungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMitAbrufaufträgen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucUBGr = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.cbZusatzIgnorieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutoSuche = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbErstelltVon = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDelegierteAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbBezug = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMaterial = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lieferBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lieferVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbAnzahlDS = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucProduktionsartikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
            this.cbDummy1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDummy2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDummy3 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDummy4 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDummy5 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBedarf = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chProduktionsmenge = new System.Windows.Forms.ColumnHeader();
            this.chProduktion = new System.Windows.Forms.ColumnHeader();
            this.chProduktionEingesteuert = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.chBestellt = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt = new System.Windows.Forms.ColumnHeader();
            this.chReserviert = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chMin = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chMax = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersionsNr = new System.Windows.Forms.ColumnHeader();
            this.chKunden = new System.Windows.Forms.ColumnHeader();
            this.chBelege = new System.Windows.Forms.ColumnHeader();
            this.chBelegdatum = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.lvErgebnisse = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNr2 = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBez = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBez2 = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungNr = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chAufträge = new System.Windows.Forms.ColumnHeader();
            this.chBedarf = new System.Windows.Forms.ColumnHeader();
            this.chKundennummer = new System.Windows.Forms.ColumnHeader();
            this.chKundenBez = new System.Windows.Forms.ColumnHeader();
            this.chBelegdatum2 = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist2 = new System.Windows.Forms.ColumnHeader();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.chFANummer = new System.Windows.Forms.ColumnHeader();
            this.lvErstellt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chEFA = new System.Windows.Forms.ColumnHeader();
            this.chEStatus = new System.Windows.Forms.ColumnHeader();
            this.chEArtNr = new System.Windows.Forms.ColumnHeader();
            this.chEBez = new System.Windows.Forms.ColumnHeader();
            this.chKürzel = new System.Windows.Forms.ColumnHeader();
            this.chEMenge = new System.Windows.Forms.ColumnHeader();
            this.chEKunden = new System.Windows.Forms.ColumnHeader();
            this.chEErstellt = new System.Windows.Forms.ColumnHeader();
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageAngebote = new System.Windows.Forms.TabPage();
            this.tabAufträge = new System.Windows.Forms.TabPage();
            this.tabUnabhängig = new System.Windows.Forms.TabPage();
            this.tabErstellt = new System.Windows.Forms.TabPage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tsProduzieren = new System.Windows.Forms.ToolStripButton();
            this.tsÜbergeben = new System.Windows.Forms.ToolStripButton();
            this.focusableGroupBox2.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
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
            this.imageList.Images.SetKeyName(21, "");
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox2.Controls.Add(this.cbBgBelege);
            this.focusableGroupBox2.Controls.Add(this.cbOptMatAusblenden);
            this.focusableGroupBox2.Controls.Add(this.cbRekursiv);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel7);
            this.focusableGroupBox2.Controls.Add(this.ucAufträge);
            this.focusableGroupBox2.Controls.Add(this.cbMitAbrufbestellungen);
            this.focusableGroupBox2.Controls.Add(this.cbMitAbrufaufträgen);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel10);
            this.focusableGroupBox2.Controls.Add(this.ucUBGr);
            this.focusableGroupBox2.Controls.Add(this.cbZusatzIgnorieren);
            this.focusableGroupBox2.Controls.Add(this.cbAutoSuche);
            this.focusableGroupBox2.Controls.Add(this.cbErstelltVon);
            this.focusableGroupBox2.Controls.Add(this.cbDelegierteAusblenden);
            this.focusableGroupBox2.Controls.Add(this.lbBezug);
            this.focusableGroupBox2.Controls.Add(this.cobAuswertungsart);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel8);
            this.focusableGroupBox2.Controls.Add(this.ucMaterial);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel6);
            this.focusableGroupBox2.Controls.Add(this.lieferBis);
            this.focusableGroupBox2.Controls.Add(this.lieferVon);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel4);
            this.focusableGroupBox2.Controls.Add(this.dateBis);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel5);
            this.focusableGroupBox2.Controls.Add(this.lbAnzahlDS);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel3);
            this.focusableGroupBox2.Controls.Add(this.dateVon);
            this.focusableGroupBox2.Controls.Add(this.ucProduktionsartikel);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel2);
            this.focusableGroupBox2.Controls.Add(this.zephirLabel1);
            this.focusableGroupBox2.Controls.Add(this.ucKunde);
            this.focusableGroupBox2.Controls.Add(this.cbDummy1);
            this.focusableGroupBox2.Controls.Add(this.cbDummy2);
            this.focusableGroupBox2.Controls.Add(this.cbDummy3);
            this.focusableGroupBox2.Controls.Add(this.cbDummy4);
            this.focusableGroupBox2.Controls.Add(this.cbDummy5);
            this.focusableGroupBox2.Location = new System.Drawing.Point(0, 40);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(1030, 153);
            this.focusableGroupBox2.TabIndex = 54;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Suchkriterien";
            // 
            // cbBgBelege
            // 
            this.cbBgBelege.Checked = true;
            this.cbBgBelege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBgBelege.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBgBelege.Location = new System.Drawing.Point(672, 123);
            this.cbBgBelege.Name = "cbBgBelege";
            this.cbBgBelege.Size = new System.Drawing.Size(350, 19);
            this.cbBgBelege.TabIndex = 32;
            this.cbBgBelege.Text = "Belege und Kunden zu Material- und Baugruppen anzeigen";
            this.cbBgBelege.UseVisualStyleBackColor = true;
            // 
            // cbOptMatAusblenden
            // 
            this.cbOptMatAusblenden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbOptMatAusblenden.Location = new System.Drawing.Point(363, 74);
            this.cbOptMatAusblenden.Name = "cbOptMatAusblenden";
            this.cbOptMatAusblenden.Size = new System.Drawing.Size(90, 19);
            this.cbOptMatAusblenden.TabIndex = 5;
            this.cbOptMatAusblenden.Text = "opt. ausbl.";
            this.cbOptMatAusblenden.UseVisualStyleBackColor = true;
            // 
            // cbRekursiv
            // 
            this.cbRekursiv.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbRekursiv.Location = new System.Drawing.Point(363, 100);
            this.cbRekursiv.Name = "cbRekursiv";
            this.cbRekursiv.Size = new System.Drawing.Size(90, 19);
            this.cbRekursiv.TabIndex = 7;
            this.cbRekursiv.Text = "gestaffelt";
            this.cbRekursiv.UseVisualStyleBackColor = true;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.zephirLabel7.Location = new System.Drawing.Point(461, 94);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(110, 15);
            this.zephirLabel7.TabIndex = 13;
            this.zephirLabel7.Text = "Lieferung ab";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel7, "Frühestes Lieferdatum einer Belegposition");
            // 
            // ucAufträge
            // 
            this.ucAufträge.Beleg = null;
            this.ucAufträge.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.Angebot_von_Lieferant;
            this.ucAufträge.BezeichnungVisible = false;
            this.ucAufträge.Location = new System.Drawing.Point(94, 123);
            this.ucAufträge.Name = "ucAufträge";
            this.ucAufträge.Size = new System.Drawing.Size(103, 21);
            this.ucAufträge.TabIndex = 31;
            this.ucAufträge.Visible = false;
            this.ucAufträge.AuswahlGeändert += new System.EventHandler(this.ucAufträge_AuswahlGeändert);
            // 
            // cbMitAbrufbestellungen
            // 
            this.cbMitAbrufbestellungen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbMitAbrufbestellungen.Location = new System.Drawing.Point(672, 69);
            this.cbMitAbrufbestellungen.Name = "cbMitAbrufbestellungen";
            this.cbMitAbrufbestellungen.Size = new System.Drawing.Size(346, 19);
            this.cbMitAbrufbestellungen.TabIndex = 24;
            this.cbMitAbrufbestellungen.Text = "Abrufbestellungen einbeziehen";
            this.cbMitAbrufbestellungen.UseVisualStyleBackColor = true;
            // 
            // cbMitAbrufaufträgen
            // 
            this.cbMitAbrufaufträgen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbMitAbrufaufträgen.Location = new System.Drawing.Point(672, 51);
            this.cbMitAbrufaufträgen.Name = "cbMitAbrufaufträgen";
            this.cbMitAbrufaufträgen.Size = new System.Drawing.Size(54, 19);
            this.cbMitAbrufaufträgen.TabIndex = 22;
            this.cbMitAbrufaufträgen.Text = "Abrufaufträge einbeziehen";
            this.cbMitAbrufaufträgen.UseVisualStyleBackColor = true;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.Location = new System.Drawing.Point(9, 101);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(75, 17);
            this.zephirLabel10.TabIndex = 21;
            this.zephirLabel10.Text = "BG";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUBGr
            // 
            this.ucUBGr.Artikel = null;
            this.ucUBGr.ArtikelNummer = "";
            this.ucUBGr.ArtikelValidieren = true;
            this.ucUBGr.Location = new System.Drawing.Point(94, 96);
            this.ucUBGr.Name = "ucUBGr";
            this.ucUBGr.Size = new System.Drawing.Size(260, 21);
            this.ucUBGr.TabIndex = 6;
            this.ucUBGr.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // cbZusatzIgnorieren
            // 
            this.cbZusatzIgnorieren.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbZusatzIgnorieren.Location = new System.Drawing.Point(672, 87);
            this.cbZusatzIgnorieren.Name = "cbZusatzIgnorieren";
            this.cbZusatzIgnorieren.Size = new System.Drawing.Size(346, 19);
            this.cbZusatzIgnorieren.TabIndex = 25;
            this.cbZusatzIgnorieren.Text = "Zusatzmengen ignorieren";
            this.cbZusatzIgnorieren.UseVisualStyleBackColor = true;
            // 
            // cbAutoSuche
            // 
            this.cbAutoSuche.Checked = true;
            this.cbAutoSuche.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoSuche.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAutoSuche.Location = new System.Drawing.Point(672, 33);
            this.cbAutoSuche.Name = "cbAutoSuche";
            this.cbAutoSuche.Size = new System.Drawing.Size(346, 19);
            this.cbAutoSuche.TabIndex = 21;
            this.cbAutoSuche.Text = "Suchdurchlauf beim Öffnen";
            this.cbAutoSuche.UseVisualStyleBackColor = true;
            // 
            // cbErstelltVon
            // 
            this.cbErstelltVon.Checked = true;
            this.cbErstelltVon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbErstelltVon.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbErstelltVon.Location = new System.Drawing.Point(672, 15);
            this.cbErstelltVon.Name = "cbErstelltVon";
            this.cbErstelltVon.Size = new System.Drawing.Size(308, 19);
            this.cbErstelltVon.TabIndex = 20;
            this.cbErstelltVon.Text = "Feld \"erstellt ab\" beim Öffnen mit Filterdatum füllen";
            this.cbErstelltVon.UseVisualStyleBackColor = true;
            // 
            // cbDelegierteAusblenden
            // 
            this.cbDelegierteAusblenden.Checked = true;
            this.cbDelegierteAusblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDelegierteAusblenden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDelegierteAusblenden.Location = new System.Drawing.Point(672, 105);
            this.cbDelegierteAusblenden.Name = "cbDelegierteAusblenden";
            this.cbDelegierteAusblenden.Size = new System.Drawing.Size(350, 19);
            this.cbDelegierteAusblenden.TabIndex = 26;
            this.cbDelegierteAusblenden.Text = "an Bedarfsliste übergebene Artikel ausblenden";
            this.cbDelegierteAusblenden.UseVisualStyleBackColor = true;
            // 
            // lbBezug
            // 
            this.lbBezug.Location = new System.Drawing.Point(9, 127);
            this.lbBezug.Name = "lbBezug";
            this.lbBezug.Size = new System.Drawing.Size(75, 17);
            this.lbBezug.TabIndex = 17;
            this.lbBezug.Text = "Bezug";
            this.lbBezug.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAuswertungsart
            // 
            this.cobAuswertungsart.FormattingEnabled = true;
            this.cobAuswertungsart.Location = new System.Drawing.Point(94, 122);
            this.cobAuswertungsart.Name = "cobAuswertungsart";
            this.cobAuswertungsart.SelectedID = 0;
            this.cobAuswertungsart.Size = new System.Drawing.Size(162, 23);
            this.cobAuswertungsart.TabIndex = 8;
            this.cobAuswertungsart.SelectedIndexChanged += new System.EventHandler(this.cobAuswertungsart_SelectedIndexChanged);
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.Location = new System.Drawing.Point(9, 49);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(75, 17);
            this.zephirLabel8.TabIndex = 15;
            this.zephirLabel8.Text = "Produkt";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMaterial
            // 
            this.ucMaterial.Artikel = null;
            this.ucMaterial.ArtikelNummer = "";
            this.ucMaterial.ArtikelValidieren = true;
            this.ucMaterial.Location = new System.Drawing.Point(94, 70);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(260, 21);
            this.ucMaterial.TabIndex = 4;
            this.ucMaterial.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.zephirLabel6.Location = new System.Drawing.Point(461, 122);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(110, 15);
            this.zephirLabel6.TabIndex = 12;
            this.zephirLabel6.Text = "bis";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel6, "Spätestes Lieferdatum einer Belegposition");
            // 
            // lieferBis
            // 
            this.lieferBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lieferBis.Location = new System.Drawing.Point(574, 119);
            this.lieferBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.lieferBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.lieferBis.Name = "lieferBis";
            this.lieferBis.Size = new System.Drawing.Size(88, 21);
            this.lieferBis.TabIndex = 12;
            this.lieferBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.lieferBis.Uhrzeitmöglich = false;
            this.lieferBis.AuswahlGeändert += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // lieferVon
            // 
            this.lieferVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lieferVon.Location = new System.Drawing.Point(574, 91);
            this.lieferVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.lieferVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.lieferVon.Name = "lieferVon";
            this.lieferVon.Size = new System.Drawing.Size(88, 21);
            this.lieferVon.TabIndex = 11;
            this.lieferVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.lieferVon.Uhrzeitmöglich = false;
            this.lieferVon.AuswahlGeändert += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zephirLabel4.Location = new System.Drawing.Point(262, 126);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(133, 15);
            this.zephirLabel4.TabIndex = 9;
            this.zephirLabel4.Text = "Gefundene Datensätze";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(574, 44);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 21);
            this.dateBis.TabIndex = 10;
            this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBis.Uhrzeitmöglich = false;
            this.dateBis.AuswahlGeändert += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.zephirLabel5.Location = new System.Drawing.Point(461, 47);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(110, 15);
            this.zephirLabel5.TabIndex = 7;
            this.zephirLabel5.Text = "bis";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel5, "Spätestes Erstellungsdatum einer Belegposition");
            // 
            // lbAnzahlDS
            // 
            this.lbAnzahlDS.AutoSize = true;
            this.lbAnzahlDS.Location = new System.Drawing.Point(404, 126);
            this.lbAnzahlDS.Name = "lbAnzahlDS";
            this.lbAnzahlDS.Size = new System.Drawing.Size(14, 15);
            this.lbAnzahlDS.TabIndex = 6;
            this.lbAnzahlDS.Text = "0";
            this.lbAnzahlDS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.zephirLabel3.Location = new System.Drawing.Point(461, 19);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(110, 15);
            this.zephirLabel3.TabIndex = 5;
            this.zephirLabel3.Text = "erstellt ab";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel3, "Frühestes Erstellungsdatum einer Belegposition");
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(574, 16);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 9;
            this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVon.Uhrzeitmöglich = false;
            this.dateVon.AuswahlGeändert += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // ucProduktionsartikel
            // 
            this.ucProduktionsartikel.Artikel = null;
            this.ucProduktionsartikel.ArtikelNummer = "";
            this.ucProduktionsartikel.ArtikelValidieren = true;
            this.ucProduktionsartikel.Location = new System.Drawing.Point(94, 44);
            this.ucProduktionsartikel.Name = "ucProduktionsartikel";
            this.ucProduktionsartikel.Size = new System.Drawing.Size(345, 21);
            this.ucProduktionsartikel.TabIndex = 3;
            this.ucProduktionsartikel.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(9, 75);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(75, 17);
            this.zephirLabel2.TabIndex = 2;
            this.zephirLabel2.Text = "Material";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(9, 23);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(75, 17);
            this.zephirLabel1.TabIndex = 1;
            this.zephirLabel1.Text = "Kunde";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKunde
            // 
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(94, 18);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(345, 21);
            this.ucKunde.TabIndex = 1;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // cbDummy1
            // 
            this.cbDummy1.Enabled = false;
            this.cbDummy1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy1.Location = new System.Drawing.Point(672, 51);
            this.cbDummy1.Name = "cbDummy1";
            this.cbDummy1.Size = new System.Drawing.Size(350, 19);
            this.cbDummy1.TabIndex = 27;
            this.cbDummy1.Text = "Abrufaufträge einbeziehen";
            this.cbDummy1.UseVisualStyleBackColor = true;
            this.cbDummy1.Visible = false;
            // 
            // cbDummy2
            // 
            this.cbDummy2.Enabled = false;
            this.cbDummy2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy2.Location = new System.Drawing.Point(672, 69);
            this.cbDummy2.Name = "cbDummy2";
            this.cbDummy2.Size = new System.Drawing.Size(306, 19);
            this.cbDummy2.TabIndex = 28;
            this.cbDummy2.Text = "Abrufbestellungen einbeziehen";
            this.cbDummy2.UseVisualStyleBackColor = true;
            this.cbDummy2.Visible = false;
            // 
            // cbDummy3
            // 
            this.cbDummy3.Enabled = false;
            this.cbDummy3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy3.Location = new System.Drawing.Point(672, 87);
            this.cbDummy3.Name = "cbDummy3";
            this.cbDummy3.Size = new System.Drawing.Size(167, 19);
            this.cbDummy3.TabIndex = 29;
            this.cbDummy3.Text = "Zusatzmengen ignorieren";
            this.cbDummy3.UseVisualStyleBackColor = true;
            this.cbDummy3.Visible = false;
            // 
            // cbDummy4
            // 
            this.cbDummy4.Checked = true;
            this.cbDummy4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDummy4.Enabled = false;
            this.cbDummy4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy4.Location = new System.Drawing.Point(672, 105);
            this.cbDummy4.Name = "cbDummy4";
            this.cbDummy4.Size = new System.Drawing.Size(284, 19);
            this.cbDummy4.TabIndex = 30;
            this.cbDummy4.Text = "an Bedarfsliste übergebene Artikel ausblenden";
            this.cbDummy4.UseVisualStyleBackColor = true;
            this.cbDummy4.Visible = false;
            // 
            // cbDummy5
            // 
            this.cbDummy5.Enabled = false;
            this.cbDummy5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy5.Location = new System.Drawing.Point(672, 123);
            this.cbDummy5.Name = "cbDummy5";
            this.cbDummy5.Size = new System.Drawing.Size(350, 19);
            this.cbDummy5.TabIndex = 33;
            this.cbDummy5.Text = "Belege und Kunden zu Material- und Baugruppen anzeigen";
            this.cbDummy5.UseVisualStyleBackColor = true;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox1.Controls.Add(this.lvBedarf);
            this.focusableGroupBox1.Controls.Add(this.lvErgebnisse);
            this.focusableGroupBox1.Controls.Add(this.lvErstellt);
            this.focusableGroupBox1.Controls.Add(this.tabControl);
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 192);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(1030, 416);
            this.focusableGroupBox1.TabIndex = 57;
            this.focusableGroupBox1.TabStop = false;
            // 
            // lvBedarf
            // 
            this.lvBedarf.AllowColumnReorder = true;
            this.lvBedarf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBedarf.BackColor = System.Drawing.SystemColors.Window;
            this.lvBedarf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chProduktionsmenge,
            this.chProduktion,
            this.chProduktionEingesteuert,
            this.chBestand,
            this.chBestellt,
            this.chVerfügt,
            this.chReserviert,
            this.chEinheit,
            this.chMin,
            this.chSoll,
            this.chMax,
            this.chZeichnungsnummer,
            this.chVersionsNr,
            this.chKunden,
            this.chBelege,
            this.chBelegdatum,
            this.chLieferfrist});
            this.lvBedarf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBedarf.FullRowSelect = true;
            this.lvBedarf.GridLines = true;
            this.lvBedarf.HideSelection = false;
            this.lvBedarf.Location = new System.Drawing.Point(4, 36);
            this.lvBedarf.MultiSelect = true;
            this.lvBedarf.Name = "lvBedarf";
            this.lvBedarf.Protected = false;
            this.lvBedarf.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBedarf.RecoverConditions = new bool[5];
            this.lvBedarf.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBedarf.RecoverText = "";
            this.lvBedarf.Size = new System.Drawing.Size(1022, 375);
            this.lvBedarf.SpalteAnpassen = true;
            this.lvBedarf.SpaltenGeschützt = new int[19];
            this.lvBedarf.TabIndex = 58;
            this.lvBedarf.UseCompatibleStateImageBehavior = false;
            this.lvBedarf.View = System.Windows.Forms.View.Details;
            this.lvBedarf.ItemActivate += new System.EventHandler(this.lvBedarf_ItemActivate);
            this.lvBedarf.SelectedIndexChanged += new System.EventHandler(this.lvBedarf_SelectedIndexChanged);
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Art.-Nr.";
            this.chArtikelnummer.Width = 95;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chProduktionsmenge
            // 
            this.chProduktionsmenge.Text = "zu produzieren";
            this.chProduktionsmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduktionsmenge.Width = 100;
            // 
            // chProduktion
            // 
            this.chProduktion.Text = "in Prod. (gesamt)";
            this.chProduktion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduktion.Width = 148;
            // 
            // chProduktionEingesteuert
            // 
            this.chProduktionEingesteuert.Text = "in Prod. (eingest.)";
            this.chProduktionEingesteuert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduktionEingesteuert.Width = 101;
            // 
            // chBestand
            // 
            this.chBestand.Text = "Bestand";
            this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestand.Width = 79;
            // 
            // chBestellt
            // 
            this.chBestellt.Text = "bestellt";
            this.chBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chVerfügt
            // 
            this.chVerfügt.Text = "verfügt";
            this.chVerfügt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chReserviert
            // 
            this.chReserviert.Text = "reserviert";
            this.chReserviert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chReserviert.Width = 100;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.Width = 45;
            // 
            // chMin
            // 
            this.chMin.Text = "min.";
            this.chMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Norm";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chMax
            // 
            this.chMax.Text = "max.";
            this.chMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichn.-Nr.";
            // 
            // chVersionsNr
            // 
            this.chVersionsNr.Text = "Versions-Nr.";
            // 
            // chKunden
            // 
            this.chKunden.Text = "Kunden";
            // 
            // chBelege
            // 
            this.chBelege.Text = "Belege";
            // 
            // chBelegdatum
            // 
            this.chBelegdatum.Text = "Belegdatum";
            this.chBelegdatum.Width = 83;
            // 
            // chLieferfrist
            // 
            this.chLieferfrist.Text = "Lieferfrist";
            // 
            // lvErgebnisse
            // 
            this.lvErgebnisse.AllowColumnReorder = true;
            this.lvErgebnisse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvErgebnisse.BackColor = System.Drawing.SystemColors.Window;
            this.lvErgebnisse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelNr,
            this.chArtikelNr2,
            this.chArtikelBez,
            this.chArtikelBez2,
            this.chZeichnungNr,
            this.chVersion,
            this.chAufträge,
            this.chBedarf,
            this.chKundennummer,
            this.chKundenBez,
            this.chBelegdatum2,
            this.chLieferfrist2,
            this.chFA,
            this.chFANummer});
            this.lvErgebnisse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvErgebnisse.FullRowSelect = true;
            this.lvErgebnisse.GridLines = true;
            this.lvErgebnisse.HideSelection = false;
            this.lvErgebnisse.Location = new System.Drawing.Point(4, 36);
            this.lvErgebnisse.Name = "lvErgebnisse";
            this.lvErgebnisse.Protected = false;
            this.lvErgebnisse.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvErgebnisse.RecoverConditions = new bool[5];
            this.lvErgebnisse.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvErgebnisse.RecoverText = "";
            this.lvErgebnisse.Size = new System.Drawing.Size(1022, 375);
            this.lvErgebnisse.SpalteAnpassen = true;
            this.lvErgebnisse.SpaltenGeschützt = new int[14];
            this.lvErgebnisse.TabIndex = 59;
            this.lvErgebnisse.UseCompatibleStateImageBehavior = false;
            this.lvErgebnisse.View = System.Windows.Forms.View.Details;
            this.lvErgebnisse.Visible = false;
            this.lvErgebnisse.SelectedIndexChanged += new System.EventHandler(this.lvErgebnisse_SelectedIndexChanged);
            // 
            // chArtikelNr
            // 
            this.chArtikelNr.Text = "Artikelnummer";
            this.chArtikelNr.Width = 112;
            // 
            // chArtikelNr2
            // 
            this.chArtikelNr2.Text = "Artikelnummer 2";
            this.chArtikelNr2.Width = 115;
            // 
            // chArtikelBez
            // 
            this.chArtikelBez.Text = "Artikelbezeichnung";
            this.chArtikelBez.Width = 139;
            // 
            // chArtikelBez2
            // 
            this.chArtikelBez2.Text = "Artikelbezeichnung 2";
            this.chArtikelBez2.Width = 131;
            // 
            // chZeichnungNr
            // 
            this.chZeichnungNr.Text = "Zeichn.-Nr.";
            // 
            // chVersion
            // 
            this.chVersion.Text = "Versions-Nr.";
            // 
            // chAufträge
            // 
            this.chAufträge.Text = "Auftrag / Pos.";
            this.chAufträge.Width = 120;
            // 
            // chBedarf
            // 
            this.chBedarf.Text = "noch zu liefern";
            this.chBedarf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBedarf.Width = 107;
            // 
            // chKundennummer
            // 
            this.chKundennummer.Text = "Kundennummer";
            this.chKundennummer.Width = 116;
            // 
            // chKundenBez
            // 
            this.chKundenBez.Text = "Kunde";
            this.chKundenBez.Width = 132;
            // 
            // chBelegdatum2
            // 
            this.chBelegdatum2.Text = "Belegdatum";
            this.chBelegdatum2.Width = 83;
            // 
            // chLieferfrist2
            // 
            this.chLieferfrist2.Text = "Lieferfrist";
            this.chLieferfrist2.Width = 90;
            // 
            // chFA
            // 
            this.chFA.Text = "FA vorhanden";
            this.chFA.Width = 88;
            // 
            // chFANummer
            // 
            this.chFANummer.Text = "FA-Nummer";
            // 
            // lvErstellt
            // 
            this.lvErstellt.AllowColumnReorder = true;
            this.lvErstellt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvErstellt.BackColor = System.Drawing.SystemColors.Window;
            this.lvErstellt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEFA,
            this.chEStatus,
            this.chEArtNr,
            this.chEBez,
            this.chKürzel,
            this.chEMenge,
            this.chEKunden,
            this.chEErstellt});
            this.lvErstellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvErstellt.FullRowSelect = true;
            this.lvErstellt.GridLines = true;
            this.lvErstellt.HideSelection = false;
            this.lvErstellt.Location = new System.Drawing.Point(4, 36);
            this.lvErstellt.Name = "lvErstellt";
            this.lvErstellt.Protected = false;
            this.lvErstellt.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvErstellt.RecoverConditions = new bool[5];
            this.lvErstellt.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvErstellt.RecoverText = "";
            this.lvErstellt.Size = new System.Drawing.Size(1022, 375);
            this.lvErstellt.SpalteAnpassen = true;
            this.lvErstellt.SpaltenGeschützt = new int[8];
            this.lvErstellt.TabIndex = 60;
            this.lvErstellt.UseCompatibleStateImageBehavior = false;
            this.lvErstellt.View = System.Windows.Forms.View.Details;
            this.lvErstellt.Visible = false;
            this.lvErstellt.ItemActivate += new System.EventHandler(this.lvErstellt_ItemActivate);
            // 
            // chEFA
            // 
            this.chEFA.Text = "Nummer";
            this.chEFA.Width = 112;
            // 
            // chEStatus
            // 
            this.chEStatus.Text = "Status";
            this.chEStatus.Width = 112;
            // 
            // chEArtNr
            // 
            this.chEArtNr.Text = "Art.-Nr.";
            this.chEArtNr.Width = 104;
            // 
            // chEBez
            // 
            this.chEBez.Text = "Bezeichnung";
            this.chEBez.Width = 139;
            // 
            // chKürzel
            // 
            this.chKürzel.Text = "Add-on";
            // 
            // chEMenge
            // 
            this.chEMenge.Text = "Menge";
            this.chEMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEMenge.Width = 114;
            // 
            // chEKunden
            // 
            this.chEKunden.Text = "Zuordnungen";
            this.chEKunden.Width = 250;
            // 
            // chEErstellt
            // 
            this.chEErstellt.Text = "angelegt";
            this.chEErstellt.Width = 104;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ControlGuid = new System.Guid("b5f75881-52c9-4650-89fc-76b37ae80217");
            this.tabControl.Controls.Add(this.tabPageAngebote);
            this.tabControl.Controls.Add(this.tabAufträge);
            this.tabControl.Controls.Add(this.tabUnabhängig);
            this.tabControl.Controls.Add(this.tabErstellt);
            this.tabControl.Location = new System.Drawing.Point(4, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1022, 43);
            this.tabControl.TabIndex = 57;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageAngebote
            // 
            this.tabPageAngebote.Location = new System.Drawing.Point(4, 24);
            this.tabPageAngebote.Name = "tabPageAngebote";
            this.tabPageAngebote.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAngebote.Size = new System.Drawing.Size(1014, 15);
            this.tabPageAngebote.TabIndex = 0;
            this.tabPageAngebote.Text = "Fertigungsangebote";
            // 
            // tabAufträge
            // 
            this.tabAufträge.Location = new System.Drawing.Point(4, 24);
            this.tabAufträge.Name = "tabAufträge";
            this.tabAufträge.Padding = new System.Windows.Forms.Padding(3);
            this.tabAufträge.Size = new System.Drawing.Size(1014, 15);
            this.tabAufträge.TabIndex = 1;
            this.tabAufträge.Text = "Fertigungsaufträge";
            // 
            // tabUnabhängig
            // 
            this.tabUnabhängig.Location = new System.Drawing.Point(4, 24);
            this.tabUnabhängig.Name = "tabUnabhängig";
            this.tabUnabhängig.Size = new System.Drawing.Size(1014, 15);
            this.tabUnabhängig.TabIndex = 2;
            this.tabUnabhängig.Text = "Auftragsbelege";
            // 
            // tabErstellt
            // 
            this.tabErstellt.Location = new System.Drawing.Point(4, 24);
            this.tabErstellt.Name = "tabErstellt";
            this.tabErstellt.Size = new System.Drawing.Size(1014, 15);
            this.tabErstellt.TabIndex = 3;
            this.tabErstellt.Text = "erstellte Aufträge";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pro2.gif");
            // 
            // tsProduzieren
            // 
            this.tsProduzieren.AutoSize = false;
            this.tsProduzieren.Image = ((System.Drawing.Image)(resources.GetObject("tsProduzieren.Image")));
            this.tsProduzieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsProduzieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsProduzieren.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProduzieren.Name = "tsProduzieren";
            this.tsProduzieren.Size = new System.Drawing.Size(70, 36);
            this.tsProduzieren.Text = "Produzieren";
            this.tsProduzieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsProduzieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsProduzieren.ToolTipText = "F11 - Überführt Bedarf in Fertigungsaufträge";
            // 
            // tsÜbergeben
            // 
            this.tsÜbergeben.AutoSize = false;
            this.tsÜbergeben.Image = ((System.Drawing.Image)(resources.GetObject("tsÜbergeben.Image")));
            this.tsÜbergeben.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜbergeben.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜbergeben.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜbergeben.Name = "tsÜbergeben";
            this.tsÜbergeben.Size = new System.Drawing.Size(70, 36);
            this.tsÜbergeben.Text = "Übernahme";
            this.tsÜbergeben.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜbergeben.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsÜbergeben.ToolTipText = "F2 - Übernimmt den ausgewählten Auftrag";
            this.tsÜbergeben.Visible = false;
            // 
            // ProduktionsListenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1030, 609);
            this.Controls.Add(this.focusableGroupBox2);
            this.Controls.Add(this.focusableGroupBox1);
            this.MinimumSize = new System.Drawing.Size(986, 647);
            this.Name = "ProduktionsListenForm";
            this.Text = "Liste der zu produzierenden Artikel";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.focusableGroupBox1, 0);
            this.Controls.SetChildIndex(this.focusableGroupBox2, 0);
            this.focusableGroupBox2.ResumeLayout(false);
            this.focusableGroupBox2.PerformLayout();
            this.focusableGroupBox1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        protected WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBedarf;
        protected System.Windows.Forms.ColumnHeader chArtikelnummer;
        protected System.Windows.Forms.ColumnHeader chBezeichnung;
        protected System.Windows.Forms.ColumnHeader chBestand;
        protected System.Windows.Forms.ColumnHeader chBestellt;
        protected System.Windows.Forms.ColumnHeader chProduktion;
        protected System.Windows.Forms.ColumnHeader chProduktionEingesteuert;
        protected System.Windows.Forms.ColumnHeader chVerfügt;
        protected System.Windows.Forms.ColumnHeader chSoll;
        protected System.Windows.Forms.ColumnHeader chMin;
        protected System.Windows.Forms.ColumnHeader chMax;
        protected System.Windows.Forms.ColumnHeader chProduktionsmenge;
        protected System.Windows.Forms.ColumnHeader chReserviert;
        protected System.Windows.Forms.ColumnHeader chEinheit;
        protected System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        protected System.Windows.Forms.ColumnHeader chKunden;
        protected System.Windows.Forms.ColumnHeader chBelege;
        protected System.Windows.Forms.ColumnHeader chLieferfrist;
        protected System.Windows.Forms.ColumnHeader chBelegdatum;

        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucProduktionsartikel;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private WaWi.Geschäftspartner.KundenPicker ucKunde;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbAnzahlDS;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
        private System.Windows.Forms.TabPage tabPageAngebote;
        private System.Windows.Forms.TabPage tabAufträge;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker lieferBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker lieferVon;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucMaterial;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobAuswertungsart;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbBezug;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDelegierteAusblenden;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbErstelltVon;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAutoSuche;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbOptMatAusblenden;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZusatzIgnorieren;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMitAbrufbestellungen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMitAbrufaufträgen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRekursiv;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucUBGr;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy4;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy3;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy1;
        private System.Windows.Forms.TabPage tabUnabhängig;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvErgebnisse;
        private System.Windows.Forms.ColumnHeader chArtikelNr;
        private System.Windows.Forms.ColumnHeader chArtikelNr2;
        private System.Windows.Forms.ColumnHeader chArtikelBez;
        private System.Windows.Forms.ColumnHeader chArtikelBez2;
        private System.Windows.Forms.ColumnHeader chAufträge;
        private System.Windows.Forms.ColumnHeader chBedarf;
        private System.Windows.Forms.ColumnHeader chKundennummer;
        private System.Windows.Forms.ColumnHeader chKundenBez;
        private System.Windows.Forms.ColumnHeader chLieferfrist2;
        private System.Windows.Forms.ColumnHeader chBelegdatum2;
        private System.Windows.Forms.ColumnHeader chFA;
        private WaWi.Belege.BaseGUI.BelegPicker ucAufträge;
        private System.Windows.Forms.ToolStripButton tsProduzieren;
        private System.Windows.Forms.TabPage tabErstellt;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvErstellt;
        private System.Windows.Forms.ColumnHeader chEFA;
        private System.Windows.Forms.ColumnHeader chEStatus;
        private System.Windows.Forms.ColumnHeader chEArtNr;
        private System.Windows.Forms.ColumnHeader chEBez;
        private System.Windows.Forms.ColumnHeader chEMenge;
        private System.Windows.Forms.ColumnHeader chEKunden;
        private System.Windows.Forms.ColumnHeader chEErstellt;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBgBelege;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy5;
        private System.Windows.Forms.ColumnHeader chVersionsNr;
        private System.Windows.Forms.ToolStripButton tsÜbergeben;
        private System.Windows.Forms.ColumnHeader chFANummer;
        private System.Windows.Forms.ColumnHeader chKürzel;
        private System.Windows.Forms.ColumnHeader chZeichnungNr;
        private System.Windows.Forms.ColumnHeader chVersion;

    }
}
