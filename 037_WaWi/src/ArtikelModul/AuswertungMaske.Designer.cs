namespace ArtikelModul
{
    partial class AuswertungMaske
    {
        protected System.Windows.Forms.GroupBox gbAnzeigeoptionen;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbProjekt;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbBelegart;
        protected WindowsControlLibrary.BaseControls.ZephirButton buErweit;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbLieferantenKat;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbVon;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbBis;
        protected WindowsControlLibrary.BaseControls.ZephirLabel laArtikelkategorie;
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobBelegArt;
        protected WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
        protected WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
        protected WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvBelege;
        protected WindowsControlLibrary.KategorienControls.KategorienPicker ucGruppe;
        protected ArtikelPicker ucArtikel;
        protected WindowsControlLibrary.KategorienControls.KategorienPicker ucArtGruppe;
        protected System.Windows.Forms.ColumnHeader chDatum;
        protected System.Windows.Forms.ColumnHeader chPosArt;
        protected System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        protected System.Windows.Forms.ColumnHeader chVersion;
        protected System.Windows.Forms.ColumnHeader chMenge;
        protected System.Windows.Forms.ColumnHeader chEinheit;
        protected System.Windows.Forms.ColumnHeader chName;
        protected System.Windows.Forms.ColumnHeader chEinzelpreis;
        protected System.Windows.Forms.ColumnHeader chRabatt;
        protected System.Windows.Forms.ColumnHeader chGesamtpreis;
        protected System.Windows.Forms.ColumnHeader chSTLGesamtpreis;
        protected System.Windows.Forms.ColumnHeader chSTLEinzelpreis;
        protected System.Windows.Forms.ColumnHeader chSTLPOS;
        protected WindowsControlLibrary.BaseControls.ZephirLabel laDatensätze;
        protected System.Windows.Forms.ColumnHeader chGruppe;
        protected System.Windows.Forms.GroupBox gbPositionen;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbLfdMonat;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbVormonat;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbLieferant;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        protected GeschäftspartnerModul.GeschäftspartnerPicker ucGeschäftspartner;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWertLfdMonat;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWertVormonat;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWertLfdJahr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWertVorjahr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWertGesamt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMengeLfdMonat;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMengeVormonat;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMengeLfdJahr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMengeVorjahr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMengeGesamt;
        protected ProjektModul.ProjektePicker ucProjekt;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private WindowsControlLibrary.BaseControls.ZephirLabel label20;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVerfügtBestellt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBestand;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        protected System.Windows.Forms.ColumnHeader chBeleg;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbRohGes;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbRohVJ;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbRohlfdJahr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbRohVMon;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbRohlfdMon;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label25;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label26;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label27;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label28;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label29;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label30;
        protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbOffeneBelege;
        protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbStückliste;
        protected System.Windows.Forms.ColumnHeader chStlNummer;
        protected System.Windows.Forms.ColumnHeader chWarenrest;
        protected StücklistenPicker ucStückliste;
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbBezeichnung;
        protected System.Windows.Forms.GroupBox gbZusammenfassung;
        protected System.Windows.Forms.Panel panelMain;
        protected System.Windows.Forms.Panel panelZus;
        protected System.Windows.Forms.Panel panelLv;
        protected System.Windows.Forms.ColumnHeader chBelegnummer2;
        protected System.Windows.Forms.ColumnHeader chBruttoNetto;
        protected System.Windows.Forms.ColumnHeader chArtikel;
        protected System.Windows.Forms.ColumnHeader chArtikel2;
        protected System.Windows.Forms.ColumnHeader chBezeichnung1;
        protected System.Windows.Forms.ColumnHeader chBezeichnung2;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuswertungMaske));
            this.gbAnzeigeoptionen = new System.Windows.Forms.GroupBox();
            this.ucStückliste = new StücklistenPicker();
            this.cbStückliste = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOffeneBelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.ucGeschäftspartner = new GeschäftspartnerModul.GeschäftspartnerPicker();
            this.lbLieferant = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGruppe = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.lbLieferantenKat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweit = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbProjekt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucArtikel = new ArtikelPicker();
            this.laArtikelkategorie = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucArtGruppe = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.laDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbBelegart = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBelegArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lbBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lvBelege = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBeleg = new System.Windows.Forms.ColumnHeader();
            this.chBelegnummer2 = new System.Windows.Forms.ColumnHeader();
            this.chPosArt = new System.Windows.Forms.ColumnHeader();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.chArtikel2 = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chGruppe = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chStlNummer = new System.Windows.Forms.ColumnHeader();
            this.chWarenrest = new System.Windows.Forms.ColumnHeader();
            this.chBruttoNetto = new System.Windows.Forms.ColumnHeader();
            this.chSTLPOS = new System.Windows.Forms.ColumnHeader();
            this.chSTLEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chSTLGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung1 = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.gbZusammenfassung = new System.Windows.Forms.GroupBox();
            this.tbMengeLfdMonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRohGes = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbRohVJ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbRohlfdJahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbRohVMon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbRohlfdMon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBestand = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVerfügtBestellt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMengeGesamt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMengeVorjahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMengeLfdJahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMengeVormonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbWertGesamt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbWertVorjahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbWertLfdJahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbWertVormonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbWertLfdMonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbVormonat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbLfdMonat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelLv = new System.Windows.Forms.Panel();
            this.panelZus = new System.Windows.Forms.Panel();
            this.gbAnzeigeoptionen.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbZusammenfassung.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelLv.SuspendLayout();
            this.panelZus.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAnzeigeoptionen
            // 
            this.gbAnzeigeoptionen.Controls.Add(this.ucStückliste);
            this.gbAnzeigeoptionen.Controls.Add(this.cbStückliste);
            this.gbAnzeigeoptionen.Controls.Add(this.cbOffeneBelege);
            this.gbAnzeigeoptionen.Controls.Add(this.ucProjekt);
            this.gbAnzeigeoptionen.Controls.Add(this.ucGeschäftspartner);
            this.gbAnzeigeoptionen.Controls.Add(this.lbLieferant);
            this.gbAnzeigeoptionen.Controls.Add(this.ucGruppe);
            this.gbAnzeigeoptionen.Controls.Add(this.lbLieferantenKat);
            this.gbAnzeigeoptionen.Controls.Add(this.buErweit);
            this.gbAnzeigeoptionen.Controls.Add(this.lbProjekt);
            this.gbAnzeigeoptionen.Controls.Add(this.lbBezeichnung);
            this.gbAnzeigeoptionen.Controls.Add(this.ucArtikel);
            this.gbAnzeigeoptionen.Controls.Add(this.laArtikelkategorie);
            this.gbAnzeigeoptionen.Controls.Add(this.ucArtGruppe);
            this.gbAnzeigeoptionen.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAnzeigeoptionen.Location = new System.Drawing.Point(0, 0);
            this.gbAnzeigeoptionen.Name = "gbAnzeigeoptionen";
            this.gbAnzeigeoptionen.Size = new System.Drawing.Size(960, 152);
            this.gbAnzeigeoptionen.TabIndex = 0;
            this.gbAnzeigeoptionen.TabStop = false;
            this.gbAnzeigeoptionen.Text = "Anzeigeoptionen";
            // 
            // ucStückliste
            // 
            this.ucStückliste.BezeichnungVisible = false;
            this.ucStückliste.Location = new System.Drawing.Point(112, 24);
            this.ucStückliste.Name = "ucStückliste";
            this.ucStückliste.Size = new System.Drawing.Size(264, 21);
            this.ucStückliste.StklstValidieren = true;
            this.ucStückliste.Stückliste = null;
            this.ucStückliste.TabIndex = 0;
            this.ucStückliste.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // cbStückliste
            // 
            this.cbStückliste.Location = new System.Drawing.Point(464, 56);
            this.cbStückliste.Name = "cbStückliste";
            this.cbStückliste.Size = new System.Drawing.Size(205, 24);
            this.cbStückliste.TabIndex = 4;
            this.cbStückliste.Text = "Stücklistenpositionen auflösen";
            // 
            // cbOffeneBelege
            // 
            this.cbOffeneBelege.AutoSize = true;
            this.cbOffeneBelege.Location = new System.Drawing.Point(112, 56);
            this.cbOffeneBelege.Name = "cbOffeneBelege";
            this.cbOffeneBelege.Size = new System.Drawing.Size(186, 19);
            this.cbOffeneBelege.TabIndex = 3;
            this.cbOffeneBelege.Text = "Nur offene Belege auswerten";
            this.cbOffeneBelege.Visible = false;
            this.cbOffeneBelege.ContentChanged += new System.EventHandler(this.updateData);
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(464, 88);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(280, 21);
            this.ucProjekt.TabIndex = 6;
            this.ucProjekt.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(464, 24);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(280, 21);
            this.ucGeschäftspartner.TabIndex = 1;
            this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // lbLieferant
            // 
            this.lbLieferant.Location = new System.Drawing.Point(392, 24);
            this.lbLieferant.Name = "lbLieferant";
            this.lbLieferant.Size = new System.Drawing.Size(56, 21);
            this.lbLieferant.TabIndex = 9;
            this.lbLieferant.Text = "Lieferant";
            this.lbLieferant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGruppe
            // 
            this.ucGruppe.Location = new System.Drawing.Point(112, 120);
            this.ucGruppe.Name = "ucGruppe";
            this.ucGruppe.Size = new System.Drawing.Size(264, 21);
            this.ucGruppe.TabIndex = 7;
            this.ucGruppe.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // lbLieferantenKat
            // 
            this.lbLieferantenKat.Location = new System.Drawing.Point(8, 112);
            this.lbLieferantenKat.Name = "lbLieferantenKat";
            this.lbLieferantenKat.Size = new System.Drawing.Size(96, 32);
            this.lbLieferantenKat.TabIndex = 11;
            this.lbLieferantenKat.Text = "Lieferanten- kategorie";
            this.lbLieferantenKat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweit
            // 
            this.buErweit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buErweit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweit.ImageIndex = 0;
            this.buErweit.ImageList = this.imageList1;
            this.buErweit.Location = new System.Drawing.Point(864, 69);
            this.buErweit.Name = "buErweit";
            this.buErweit.Size = new System.Drawing.Size(88, 24);
            this.buErweit.TabIndex = 2;
            this.buErweit.Text = "Verringern";
            this.buErweit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buErweit.Click += new System.EventHandler(this.buErweit_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // lbProjekt
            // 
            this.lbProjekt.Location = new System.Drawing.Point(392, 88);
            this.lbProjekt.Name = "lbProjekt";
            this.lbProjekt.Size = new System.Drawing.Size(56, 21);
            this.lbProjekt.TabIndex = 0;
            this.lbProjekt.Text = "Projekt";
            this.lbProjekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbBezeichnung
            // 
            this.lbBezeichnung.Location = new System.Drawing.Point(8, 24);
            this.lbBezeichnung.Name = "lbBezeichnung";
            this.lbBezeichnung.Size = new System.Drawing.Size(96, 21);
            this.lbBezeichnung.TabIndex = 8;
            this.lbBezeichnung.Text = "Artikel";
            this.lbBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(112, 24);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(264, 21);
            this.ucArtikel.TabIndex = 1;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // laArtikelkategorie
            // 
            this.laArtikelkategorie.Location = new System.Drawing.Point(8, 88);
            this.laArtikelkategorie.Name = "laArtikelkategorie";
            this.laArtikelkategorie.Size = new System.Drawing.Size(96, 21);
            this.laArtikelkategorie.TabIndex = 10;
            this.laArtikelkategorie.Text = "Artikelkategorie";
            this.laArtikelkategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArtGruppe
            // 
            this.ucArtGruppe.Location = new System.Drawing.Point(112, 88);
            this.ucArtGruppe.Name = "ucArtGruppe";
            this.ucArtGruppe.Size = new System.Drawing.Size(264, 21);
            this.ucArtGruppe.TabIndex = 5;
            this.ucArtGruppe.AuswahlGeändert += new System.EventHandler(this.updateData);
            // 
            // laDatensätze
            // 
            this.laDatensätze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laDatensätze.Location = new System.Drawing.Point(816, 27);
            this.laDatensätze.Name = "laDatensätze";
            this.laDatensätze.Size = new System.Drawing.Size(128, 24);
            this.laDatensätze.TabIndex = 9;
            this.laDatensätze.Text = "Datensätze:";
            this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbBelegart
            // 
            this.lbBelegart.Location = new System.Drawing.Point(8, 24);
            this.lbBelegart.Name = "lbBelegart";
            this.lbBelegart.Size = new System.Drawing.Size(64, 23);
            this.lbBelegart.TabIndex = 3;
            this.lbBelegart.Text = "Belegart";
            this.lbBelegart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBelegArt
            // 
            this.cobBelegArt.Location = new System.Drawing.Point(112, 24);
            this.cobBelegArt.Name = "cobBelegArt";
            this.cobBelegArt.Size = new System.Drawing.Size(152, 23);
            this.cobBelegArt.TabIndex = 18;
            this.cobBelegArt.SelectedIndexChanged += new System.EventHandler(this.updateBelege);
            // 
            // lbBis
            // 
            this.lbBis.Location = new System.Drawing.Point(560, 24);
            this.lbBis.Name = "lbBis";
            this.lbBis.Size = new System.Drawing.Size(32, 21);
            this.lbBis.TabIndex = 3;
            this.lbBis.Text = "bis";
            this.lbBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbVon
            // 
            this.lbVon.Location = new System.Drawing.Point(392, 24);
            this.lbVon.Name = "lbVon";
            this.lbVon.Size = new System.Drawing.Size(72, 21);
            this.lbVon.TabIndex = 2;
            this.lbVon.Text = "Datum von";
            this.lbVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(600, 24);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(86, 21);
            this.dateBis.TabIndex = 20;
            this.dateBis.ContentChanged += new System.EventHandler(this.setTimeChanged);
            this.dateBis.Leave += new System.EventHandler(this.updateDataOnTimeChanged);
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(464, 24);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(86, 21);
            this.dateVon.TabIndex = 19;
            this.dateVon.ContentChanged += new System.EventHandler(this.setTimeChanged);
            this.dateVon.Leave += new System.EventHandler(this.updateDataOnTimeChanged);
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatum,
            this.chBeleg,
            this.chBelegnummer2,
            this.chPosArt,
            this.chArtikel,
            this.chArtikel2,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chMenge,
            this.chEinheit,
            this.chGruppe,
            this.chName,
            this.chGesamtpreis,
            this.chEinzelpreis,
            this.chRabatt,
            this.chStlNummer,
            this.chWarenrest,
            this.chBruttoNetto,
            this.chSTLPOS,
            this.chSTLEinzelpreis,
            this.chSTLGesamtpreis,
            this.chBezeichnung1,
            this.chBezeichnung2});
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(8, 59);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(944, 389);
            this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvBelege.TabIndex = 3;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            this.lvBelege.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvBelege_QueryItem);
            this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
            this.lvBelege.ItemActivate += new System.EventHandler(this.lvBelege_ItemActivate);
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 80;
            // 
            // chBeleg
            // 
            this.chBeleg.Text = "Belegtyp/-Nr.";
            this.chBeleg.Width = 108;
            // 
            // chBelegnummer2
            // 
            this.chBelegnummer2.Text = "Belegnummer 2";
            this.chBelegnummer2.Width = 102;
            // 
            // chPosArt
            // 
            this.chPosArt.Text = "Position";
            this.chPosArt.Width = 57;
            // 
            // chArtikel
            // 
            this.chArtikel.Text = "Artikel-Nr.";
            // 
            // chArtikel2
            // 
            this.chArtikel2.Text = "Artikel-Nr. 2";
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 90;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            this.chVersion.Width = 90;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 63;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.Width = 70;
            // 
            // chGruppe
            // 
            this.chGruppe.Text = "Lieferant";
            this.chGruppe.Width = 80;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 80;
            // 
            // chGesamtpreis
            // 
            this.chGesamtpreis.Text = "Gesamtpreis";
            this.chGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGesamtpreis.Width = 84;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelpreis.Width = 73;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRabatt.Width = 50;
            // 
            // chStlNummer
            // 
            this.chStlNummer.Text = "Stl.-Nr.";
            // 
            // chWarenrest
            // 
            this.chWarenrest.Text = "aus AU noch zu überführen";
            this.chWarenrest.Width = 68;
            // 
            // chBruttoNetto
            // 
            this.chBruttoNetto.Text = "Brutto/Netto";
            // 
            // chSTLPOS
            // 
            this.chSTLPOS.Text = "Stl.Pos";
            this.chSTLPOS.Width = 80;
            // 
            // chSTLEinzelpreis
            // 
            this.chSTLEinzelpreis.Text = "Stl.-Einzelp.";
            this.chSTLEinzelpreis.Width = 80;
            // 
            // chSTLGesamtpreis
            // 
            this.chSTLGesamtpreis.Text = "Stl.-Gesamtp.";
            this.chSTLGesamtpreis.Width = 80;
            // 
            // chBezeichnung1
            // 
            this.chBezeichnung1.Text = "Bezeichnung 1";
            // 
            // chBezeichnung2
            // 
            this.chBezeichnung2.Text = "Bezeichnung 2";
            // 
            // gbPositionen
            // 
            this.gbPositionen.Controls.Add(this.lvBelege);
            this.gbPositionen.Controls.Add(this.lbBelegart);
            this.gbPositionen.Controls.Add(this.cobBelegArt);
            this.gbPositionen.Controls.Add(this.lbVon);
            this.gbPositionen.Controls.Add(this.dateVon);
            this.gbPositionen.Controls.Add(this.lbBis);
            this.gbPositionen.Controls.Add(this.dateBis);
            this.gbPositionen.Controls.Add(this.laDatensätze);
            this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPositionen.Location = new System.Drawing.Point(0, 0);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(960, 456);
            this.gbPositionen.TabIndex = 5;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Positionen";
            // 
            // gbZusammenfassung
            // 
            this.gbZusammenfassung.Controls.Add(this.tbMengeLfdMonat);
            this.gbZusammenfassung.Controls.Add(this.label30);
            this.gbZusammenfassung.Controls.Add(this.label29);
            this.gbZusammenfassung.Controls.Add(this.label28);
            this.gbZusammenfassung.Controls.Add(this.label27);
            this.gbZusammenfassung.Controls.Add(this.label26);
            this.gbZusammenfassung.Controls.Add(this.tbRohGes);
            this.gbZusammenfassung.Controls.Add(this.tbRohVJ);
            this.gbZusammenfassung.Controls.Add(this.tbRohlfdJahr);
            this.gbZusammenfassung.Controls.Add(this.tbRohVMon);
            this.gbZusammenfassung.Controls.Add(this.tbRohlfdMon);
            this.gbZusammenfassung.Controls.Add(this.label25);
            this.gbZusammenfassung.Controls.Add(this.label21);
            this.gbZusammenfassung.Controls.Add(this.tbBestand);
            this.gbZusammenfassung.Controls.Add(this.label24);
            this.gbZusammenfassung.Controls.Add(this.label22);
            this.gbZusammenfassung.Controls.Add(this.label20);
            this.gbZusammenfassung.Controls.Add(this.label19);
            this.gbZusammenfassung.Controls.Add(this.label17);
            this.gbZusammenfassung.Controls.Add(this.tbVerfügtBestellt);
            this.gbZusammenfassung.Controls.Add(this.tbMengeGesamt);
            this.gbZusammenfassung.Controls.Add(this.tbMengeVorjahr);
            this.gbZusammenfassung.Controls.Add(this.tbMengeLfdJahr);
            this.gbZusammenfassung.Controls.Add(this.tbMengeVormonat);
            this.gbZusammenfassung.Controls.Add(this.tbWertGesamt);
            this.gbZusammenfassung.Controls.Add(this.tbWertVorjahr);
            this.gbZusammenfassung.Controls.Add(this.tbWertLfdJahr);
            this.gbZusammenfassung.Controls.Add(this.tbWertVormonat);
            this.gbZusammenfassung.Controls.Add(this.tbWertLfdMonat);
            this.gbZusammenfassung.Controls.Add(this.label18);
            this.gbZusammenfassung.Controls.Add(this.label9);
            this.gbZusammenfassung.Controls.Add(this.label16);
            this.gbZusammenfassung.Controls.Add(this.label14);
            this.gbZusammenfassung.Controls.Add(this.label13);
            this.gbZusammenfassung.Controls.Add(this.label12);
            this.gbZusammenfassung.Controls.Add(this.lbVormonat);
            this.gbZusammenfassung.Controls.Add(this.lbLfdMonat);
            this.gbZusammenfassung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbZusammenfassung.Location = new System.Drawing.Point(0, 0);
            this.gbZusammenfassung.Name = "gbZusammenfassung";
            this.gbZusammenfassung.Size = new System.Drawing.Size(960, 136);
            this.gbZusammenfassung.TabIndex = 6;
            this.gbZusammenfassung.TabStop = false;
            this.gbZusammenfassung.Text = "Zusammenfassung";
            // 
            // tbMengeLfdMonat
            // 
            this.tbMengeLfdMonat.BackColor = System.Drawing.Color.Beige;
            this.tbMengeLfdMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeLfdMonat.Location = new System.Drawing.Point(80, 104);
            this.tbMengeLfdMonat.Name = "tbMengeLfdMonat";
            this.tbMengeLfdMonat.Protected = true;
            this.tbMengeLfdMonat.ReadOnly = true;
            this.tbMengeLfdMonat.Size = new System.Drawing.Size(96, 21);
            this.tbMengeLfdMonat.TabIndex = 36;
            this.tbMengeLfdMonat.TabStop = false;
            this.tbMengeLfdMonat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMengeLfdMonat.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // label30
            // 
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(688, 72);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(16, 21);
            this.label30.TabIndex = 64;
            this.label30.Text = "€";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(560, 72);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(16, 21);
            this.label29.TabIndex = 63;
            this.label29.Text = "€";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(432, 72);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(16, 21);
            this.label28.TabIndex = 62;
            this.label28.Text = "€";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label27.Location = new System.Drawing.Point(304, 72);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(16, 21);
            this.label27.TabIndex = 61;
            this.label27.Text = "€";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(176, 72);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(16, 21);
            this.label26.TabIndex = 60;
            this.label26.Text = "€";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRohGes
            // 
            this.tbRohGes.BackColor = System.Drawing.Color.Beige;
            this.tbRohGes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohGes.Location = new System.Drawing.Point(592, 72);
            this.tbRohGes.Name = "tbRohGes";
            this.tbRohGes.Protected = true;
            this.tbRohGes.ReadOnly = true;
            this.tbRohGes.Size = new System.Drawing.Size(96, 21);
            this.tbRohGes.TabIndex = 58;
            this.tbRohGes.TabStop = false;
            this.tbRohGes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbRohGes.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbRohVJ
            // 
            this.tbRohVJ.BackColor = System.Drawing.Color.Beige;
            this.tbRohVJ.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohVJ.Location = new System.Drawing.Point(464, 72);
            this.tbRohVJ.Name = "tbRohVJ";
            this.tbRohVJ.Protected = true;
            this.tbRohVJ.ReadOnly = true;
            this.tbRohVJ.Size = new System.Drawing.Size(96, 21);
            this.tbRohVJ.TabIndex = 57;
            this.tbRohVJ.TabStop = false;
            this.tbRohVJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbRohVJ.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbRohlfdJahr
            // 
            this.tbRohlfdJahr.BackColor = System.Drawing.Color.Beige;
            this.tbRohlfdJahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohlfdJahr.Location = new System.Drawing.Point(336, 72);
            this.tbRohlfdJahr.Name = "tbRohlfdJahr";
            this.tbRohlfdJahr.Protected = true;
            this.tbRohlfdJahr.ReadOnly = true;
            this.tbRohlfdJahr.Size = new System.Drawing.Size(96, 21);
            this.tbRohlfdJahr.TabIndex = 56;
            this.tbRohlfdJahr.TabStop = false;
            this.tbRohlfdJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbRohlfdJahr.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbRohVMon
            // 
            this.tbRohVMon.BackColor = System.Drawing.Color.Beige;
            this.tbRohVMon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohVMon.Location = new System.Drawing.Point(208, 72);
            this.tbRohVMon.Name = "tbRohVMon";
            this.tbRohVMon.Protected = true;
            this.tbRohVMon.ReadOnly = true;
            this.tbRohVMon.Size = new System.Drawing.Size(96, 21);
            this.tbRohVMon.TabIndex = 55;
            this.tbRohVMon.TabStop = false;
            this.tbRohVMon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbRohVMon.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbRohlfdMon
            // 
            this.tbRohlfdMon.BackColor = System.Drawing.Color.Beige;
            this.tbRohlfdMon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohlfdMon.Location = new System.Drawing.Point(80, 72);
            this.tbRohlfdMon.Name = "tbRohlfdMon";
            this.tbRohlfdMon.Protected = true;
            this.tbRohlfdMon.ReadOnly = true;
            this.tbRohlfdMon.Size = new System.Drawing.Size(96, 21);
            this.tbRohlfdMon.TabIndex = 54;
            this.tbRohlfdMon.TabStop = false;
            this.tbRohlfdMon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbRohlfdMon.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 72);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(72, 21);
            this.label25.TabIndex = 52;
            this.label25.Text = "Rohertrag";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.Location = new System.Drawing.Point(800, 40);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 21);
            this.label21.TabIndex = 51;
            this.label21.Text = "Bestand";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBestand
            // 
            this.tbBestand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBestand.BackColor = System.Drawing.Color.Beige;
            this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestand.Location = new System.Drawing.Point(856, 40);
            this.tbBestand.Name = "tbBestand";
            this.tbBestand.Protected = true;
            this.tbBestand.ReadOnly = true;
            this.tbBestand.Size = new System.Drawing.Size(94, 21);
            this.tbBestand.TabIndex = 50;
            this.tbBestand.TabStop = false;
            this.tbBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbBestand.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // label24
            // 
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(560, 40);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(16, 21);
            this.label24.TabIndex = 49;
            this.label24.Text = "€";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(432, 40);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(16, 21);
            this.label22.TabIndex = 47;
            this.label22.Text = "€";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(304, 40);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(16, 21);
            this.label20.TabIndex = 45;
            this.label20.Text = "€";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(688, 40);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 21);
            this.label19.TabIndex = 44;
            this.label19.Text = "€";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(176, 40);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 21);
            this.label17.TabIndex = 43;
            this.label17.Text = "€";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVerfügtBestellt
            // 
            this.tbVerfügtBestellt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVerfügtBestellt.BackColor = System.Drawing.Color.Beige;
            this.tbVerfügtBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVerfügtBestellt.Location = new System.Drawing.Point(856, 104);
            this.tbVerfügtBestellt.Name = "tbVerfügtBestellt";
            this.tbVerfügtBestellt.Protected = true;
            this.tbVerfügtBestellt.ReadOnly = true;
            this.tbVerfügtBestellt.Size = new System.Drawing.Size(94, 21);
            this.tbVerfügtBestellt.TabIndex = 42;
            this.tbVerfügtBestellt.TabStop = false;
            this.tbVerfügtBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbVerfügtBestellt.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbMengeGesamt
            // 
            this.tbMengeGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbMengeGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeGesamt.Location = new System.Drawing.Point(592, 104);
            this.tbMengeGesamt.Name = "tbMengeGesamt";
            this.tbMengeGesamt.Protected = true;
            this.tbMengeGesamt.ReadOnly = true;
            this.tbMengeGesamt.Size = new System.Drawing.Size(96, 21);
            this.tbMengeGesamt.TabIndex = 40;
            this.tbMengeGesamt.TabStop = false;
            this.tbMengeGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMengeGesamt.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbMengeVorjahr
            // 
            this.tbMengeVorjahr.BackColor = System.Drawing.Color.Beige;
            this.tbMengeVorjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeVorjahr.Location = new System.Drawing.Point(464, 104);
            this.tbMengeVorjahr.Name = "tbMengeVorjahr";
            this.tbMengeVorjahr.Protected = true;
            this.tbMengeVorjahr.ReadOnly = true;
            this.tbMengeVorjahr.Size = new System.Drawing.Size(96, 21);
            this.tbMengeVorjahr.TabIndex = 39;
            this.tbMengeVorjahr.TabStop = false;
            this.tbMengeVorjahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMengeVorjahr.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbMengeLfdJahr
            // 
            this.tbMengeLfdJahr.BackColor = System.Drawing.Color.Beige;
            this.tbMengeLfdJahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeLfdJahr.Location = new System.Drawing.Point(336, 104);
            this.tbMengeLfdJahr.Name = "tbMengeLfdJahr";
            this.tbMengeLfdJahr.Protected = true;
            this.tbMengeLfdJahr.ReadOnly = true;
            this.tbMengeLfdJahr.Size = new System.Drawing.Size(96, 21);
            this.tbMengeLfdJahr.TabIndex = 38;
            this.tbMengeLfdJahr.TabStop = false;
            this.tbMengeLfdJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMengeLfdJahr.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbMengeVormonat
            // 
            this.tbMengeVormonat.BackColor = System.Drawing.Color.Beige;
            this.tbMengeVormonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeVormonat.Location = new System.Drawing.Point(208, 104);
            this.tbMengeVormonat.Name = "tbMengeVormonat";
            this.tbMengeVormonat.Protected = true;
            this.tbMengeVormonat.ReadOnly = true;
            this.tbMengeVormonat.Size = new System.Drawing.Size(96, 21);
            this.tbMengeVormonat.TabIndex = 37;
            this.tbMengeVormonat.TabStop = false;
            this.tbMengeVormonat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMengeVormonat.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbWertGesamt
            // 
            this.tbWertGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbWertGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertGesamt.Location = new System.Drawing.Point(592, 40);
            this.tbWertGesamt.Name = "tbWertGesamt";
            this.tbWertGesamt.Protected = true;
            this.tbWertGesamt.ReadOnly = true;
            this.tbWertGesamt.Size = new System.Drawing.Size(96, 21);
            this.tbWertGesamt.TabIndex = 35;
            this.tbWertGesamt.TabStop = false;
            this.tbWertGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWertGesamt.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbWertVorjahr
            // 
            this.tbWertVorjahr.BackColor = System.Drawing.Color.Beige;
            this.tbWertVorjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertVorjahr.Location = new System.Drawing.Point(464, 40);
            this.tbWertVorjahr.Name = "tbWertVorjahr";
            this.tbWertVorjahr.Protected = true;
            this.tbWertVorjahr.ReadOnly = true;
            this.tbWertVorjahr.Size = new System.Drawing.Size(96, 21);
            this.tbWertVorjahr.TabIndex = 34;
            this.tbWertVorjahr.TabStop = false;
            this.tbWertVorjahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWertVorjahr.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbWertLfdJahr
            // 
            this.tbWertLfdJahr.BackColor = System.Drawing.Color.Beige;
            this.tbWertLfdJahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertLfdJahr.Location = new System.Drawing.Point(336, 40);
            this.tbWertLfdJahr.Name = "tbWertLfdJahr";
            this.tbWertLfdJahr.Protected = true;
            this.tbWertLfdJahr.ReadOnly = true;
            this.tbWertLfdJahr.Size = new System.Drawing.Size(96, 21);
            this.tbWertLfdJahr.TabIndex = 33;
            this.tbWertLfdJahr.TabStop = false;
            this.tbWertLfdJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWertLfdJahr.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbWertVormonat
            // 
            this.tbWertVormonat.BackColor = System.Drawing.Color.Beige;
            this.tbWertVormonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertVormonat.Location = new System.Drawing.Point(208, 40);
            this.tbWertVormonat.Name = "tbWertVormonat";
            this.tbWertVormonat.Protected = true;
            this.tbWertVormonat.ReadOnly = true;
            this.tbWertVormonat.Size = new System.Drawing.Size(96, 21);
            this.tbWertVormonat.TabIndex = 32;
            this.tbWertVormonat.TabStop = false;
            this.tbWertVormonat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWertVormonat.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // tbWertLfdMonat
            // 
            this.tbWertLfdMonat.BackColor = System.Drawing.Color.Beige;
            this.tbWertLfdMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertLfdMonat.Location = new System.Drawing.Point(80, 40);
            this.tbWertLfdMonat.Name = "tbWertLfdMonat";
            this.tbWertLfdMonat.Protected = true;
            this.tbWertLfdMonat.ReadOnly = true;
            this.tbWertLfdMonat.Size = new System.Drawing.Size(96, 21);
            this.tbWertLfdMonat.TabIndex = 31;
            this.tbWertLfdMonat.TabStop = false;
            this.tbWertLfdMonat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWertLfdMonat.TextChanged += new System.EventHandler(this.tb_ContentChanged);
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.Location = new System.Drawing.Point(800, 104);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 21);
            this.label18.TabIndex = 30;
            this.label18.Text = "Bestellt";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 30);
            this.label9.TabIndex = 24;
            this.label9.Text = "eingekaufte Mengen";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(592, 16);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 21);
            this.label16.TabIndex = 21;
            this.label16.Text = "Gesamt";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 40);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 21);
            this.label14.TabIndex = 14;
            this.label14.Text = "Umsatz";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(464, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 21);
            this.label13.TabIndex = 13;
            this.label13.Text = "Vorjahr";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(336, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 21);
            this.label12.TabIndex = 12;
            this.label12.Text = "Lfd. Jahr";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbVormonat
            // 
            this.lbVormonat.Location = new System.Drawing.Point(208, 16);
            this.lbVormonat.Name = "lbVormonat";
            this.lbVormonat.Size = new System.Drawing.Size(72, 21);
            this.lbVormonat.TabIndex = 10;
            this.lbVormonat.Text = "Vormonat";
            this.lbVormonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbLfdMonat
            // 
            this.lbLfdMonat.Location = new System.Drawing.Point(80, 16);
            this.lbLfdMonat.Name = "lbLfdMonat";
            this.lbLfdMonat.Size = new System.Drawing.Size(72, 21);
            this.lbLfdMonat.TabIndex = 9;
            this.lbLfdMonat.Text = "Lfd. Monat";
            this.lbLfdMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelLv);
            this.panelMain.Controls.Add(this.panelZus);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 152);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(960, 592);
            this.panelMain.TabIndex = 7;
            // 
            // panelLv
            // 
            this.panelLv.Controls.Add(this.gbPositionen);
            this.panelLv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLv.Location = new System.Drawing.Point(0, 0);
            this.panelLv.Name = "panelLv";
            this.panelLv.Size = new System.Drawing.Size(960, 456);
            this.panelLv.TabIndex = 7;
            // 
            // panelZus
            // 
            this.panelZus.Controls.Add(this.gbZusammenfassung);
            this.panelZus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelZus.Location = new System.Drawing.Point(0, 456);
            this.panelZus.Name = "panelZus";
            this.panelZus.Size = new System.Drawing.Size(960, 136);
            this.panelZus.TabIndex = 6;
            // 
            // AuswertungMaske
            // 
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.gbAnzeigeoptionen);
            this.Name = "AuswertungMaske";
            this.Size = new System.Drawing.Size(960, 744);
            this.gbAnzeigeoptionen.ResumeLayout(false);
            this.gbAnzeigeoptionen.PerformLayout();
            this.gbPositionen.ResumeLayout(false);
            this.gbZusammenfassung.ResumeLayout(false);
            this.gbZusammenfassung.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelLv.ResumeLayout(false);
            this.panelZus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
