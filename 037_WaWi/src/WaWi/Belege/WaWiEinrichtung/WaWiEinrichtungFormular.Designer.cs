namespace WaWi.Belege.WaWiEinrichtung {
    public partial class WaWiEinrichtungFormular : WindowsControlLibrary.Base.ZephirBaseForm2 {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWiEinrichtungFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbAnzeige = new System.Windows.Forms.GroupBox();
			this.labelGewicht = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobStücklistenImportType = new WindowsControlLibrary.Belege.StücklistenImportTypeControl();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobGewichtseinheiten = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbPositionNeu = new System.Windows.Forms.GroupBox();
			this.cobPositionstyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.raImmerFolgendePositionstyp = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raImmerLetzterPositionstyp = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gbAuswertungsPeriode = new System.Windows.Forms.GroupBox();
			this.ucAuswertungsPeriodePicker = new WaWi.Rechnungsbücher.WaWiAuswertungsPeriodePicker();
			this.buAbschliessen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laAuswertungVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAutoArchiv = new System.Windows.Forms.GroupBox();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegeArchivierenAb = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbAngebotePreisanfragenArchivierenAb = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBelegeArchivierenAb = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbAngebotePreisanfragenArchivierenAb = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.cballeMarkieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.rbArchivAufheb = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbArchivTrue = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.clbBelegTypen = new WindowsControlLibrary.ZephirCheckedListBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateAbschlussBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateAbschlussVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.buArchiv = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.cobNummernVergabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laNummernvergabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbZahlungBed = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbChargenNrVorschlag = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.laSoforteintrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSoforteintrag = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbGPAnschriftvergleich = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbStuecklistenObjekte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobRohstoffaufschlägeAusweisen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbPositionsnummernSchrittweite = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbLagerplanungErstNachBelegabschluss = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbNurAbgeschlosseneBelegeÜberführbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tabPageVerkauf = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zcbReparaturLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbVKBelegNeu = new System.Windows.Forms.GroupBox();
			this.cobBelegTypVK = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.raImmerFolgenderBelegTypVK = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raImmerLetzterBelegTypVK = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gbVertreter = new System.Windows.Forms.GroupBox();
			this.laAbrechnungsQuelle = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAbrechnungsQuelle = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMonatBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbJahrBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAbrechnungsablauf = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbMonatVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbBezahlteBelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbJahrVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.cbKundenpreiseOhneAblaufdatumSpeichern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cobLagerhaltungsstrategie = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lLagerhaltungsstrategie = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbProduktReservieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKeinePreiseSpeichernVK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbRüstscheinErzeugen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.cobVKZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucVKZahlungsbedingung = new FiBuModul.Zahlungsbedingungen.ZahlungsbedingungenPicker();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKTRVK = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.ucKSTVK = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbVKFristen = new System.Windows.Forms.GroupBox();
			this.cbLieferzeitpuffer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbLieferzeitpuffer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLiefererinnerungVorFrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbLiefererinnerungVorFrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAuftragsbestätigungsfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbAuftragsbestätigungsfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAngebotsfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbAngebotsfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLieferfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbLieferfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbAngebotswiedervorlagefrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbAngebotswiedervorlagefrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabPageEinkauf = new System.Windows.Forms.TabPage();
			this.gbEKBelegNeu = new System.Windows.Forms.GroupBox();
			this.cobBelegTypEK = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.raImmerFolgenderBelegTypEK = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raImmerLetzterBelegTypEK = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.cbChaotischeLagerführung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKeinePreiseSpeichernEK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEinlagerungErzeugen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbVoreinstellung = new System.Windows.Forms.GroupBox();
			this.cobEKZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucEKZahlungsbedingung = new FiBuModul.Zahlungsbedingungen.ZahlungsbedingungenPicker();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKTREK = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.ucKSTEK = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.gbEKFristen = new System.Windows.Forms.GroupBox();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLiefererinnerungEinkauf = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbLiefererinnerungEinkauf = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPreisanfrageWiederforlageFrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbPreisanfrageWiedervorlagefrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbEKLieferzeitpuffer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbEKLieferzeitpuffer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLiefervorlaufzeit = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbLiefervorlaufzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEKLieferfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbEKLieferfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBestellbestätigungsfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbBestellbestätigungsfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPreisanfragefrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbPreisanfragefrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEinlagerungsfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbEinlagerungsfrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tabPageDruck = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbBelegfußtext = new System.Windows.Forms.GroupBox();
			this.tabSprachen = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.tabPage9 = new System.Windows.Forms.TabPage();
			this.ucBelegfußtext = new Textmodul.RichTextControl();
			this.gbBelegkopfvoreinst = new System.Windows.Forms.GroupBox();
			this.tbAbsenderName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAbsenderEMail = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBelegbez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucBelegkopfDruckparameter = new WindowsControlLibrary.Belege.DruckParameterControl();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbBelegposvoreinst = new System.Windows.Forms.GroupBox();
			this.ucDruckEinstellungen = new WindowsControlLibrary.Belege.DruckEinstellungenControl();
			this.gbAuswahlBelegtyp = new System.Windows.Forms.GroupBox();
			this.lbBelege = new WindowsControlLibrary.BaseControls.ZephirListBox();
			this.tabElektronischeRechnung = new System.Windows.Forms.TabPage();
			this.gbWebservice = new System.Windows.Forms.GroupBox();
			this.buBenutzerPW = new System.Windows.Forms.Button();
			this.tbBenutzerPW = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBenutzername = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lBenutzerpasswort = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lBenutzername = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbVersandArt = new System.Windows.Forms.GroupBox();
			this.tbPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buPfadSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lVerzeichnis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.raWebService = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raDatei = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gbSoftwareLieferant = new System.Windows.Forms.GroupBox();
			this.tbPräfix = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lPräfix = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLieferantennummerAuthorisiert = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lLieferantenummerautorisiert = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buSoftwarePW = new System.Windows.Forms.Button();
			this.tbCITec = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbSoftwarePin = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lCITec = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lSoftwarePin = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSoftwareNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbLieferantennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lLieferantnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbElekAllgemein = new System.Windows.Forms.GroupBox();
			this.ucERechnungFormular = new FormularModul.FormularPicker();
			this.laDruckFormular = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobElektronischeRechnung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEnergiezuschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lEnergiezuschlag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcFormular.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbAnzeige.SuspendLayout();
			this.gbPositionNeu.SuspendLayout();
			this.gbAuswertungsPeriode.SuspendLayout();
			this.gbAutoArchiv.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbPositionsnummernSchrittweite)).BeginInit();
			this.tabPageVerkauf.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbVKBelegNeu.SuspendLayout();
			this.gbVertreter.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.gbVKFristen.SuspendLayout();
			this.tabPageEinkauf.SuspendLayout();
			this.gbEKBelegNeu.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.gbVoreinstellung.SuspendLayout();
			this.gbEKFristen.SuspendLayout();
			this.tabPageDruck.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbBelegfußtext.SuspendLayout();
			this.tabSprachen.SuspendLayout();
			this.gbBelegkopfvoreinst.SuspendLayout();
			this.gbBelegposvoreinst.SuspendLayout();
			this.gbAuswahlBelegtyp.SuspendLayout();
			this.tabElektronischeRechnung.SuspendLayout();
			this.gbWebservice.SuspendLayout();
			this.gbVersandArt.SuspendLayout();
			this.gbSoftwareLieferant.SuspendLayout();
			this.gbElekAllgemein.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("e6cdf383-e813-4d8d-9964-fb9257ba9aa3");
			this.tcFormular.Controls.Add(this.tabAllgemein);
			this.tcFormular.Controls.Add(this.tabPageVerkauf);
			this.tcFormular.Controls.Add(this.tabPageEinkauf);
			this.tcFormular.Controls.Add(this.tabPageDruck);
			this.tcFormular.Controls.Add(this.tabElektronischeRechnung);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 45);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(934, 631);
			this.tcFormular.TabIndex = 46;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbAnzeige);
			this.tabAllgemein.Controls.Add(this.gbPositionNeu);
			this.tabAllgemein.Controls.Add(this.gbAuswertungsPeriode);
			this.tabAllgemein.Controls.Add(this.gbAutoArchiv);
			this.tabAllgemein.Controls.Add(this.groupBox5);
			this.tabAllgemein.Controls.Add(this.gbAllgemein);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(926, 603);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// gbAnzeige
			// 
			this.gbAnzeige.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAnzeige.Controls.Add(this.labelGewicht);
			this.gbAnzeige.Controls.Add(this.cobStücklistenImportType);
			this.gbAnzeige.Controls.Add(this.label5);
			this.gbAnzeige.Controls.Add(this.cobGewichtseinheiten);
			this.gbAnzeige.Location = new System.Drawing.Point(448, 128);
			this.gbAnzeige.Name = "gbAnzeige";
			this.gbAnzeige.Size = new System.Drawing.Size(470, 176);
			this.gbAnzeige.TabIndex = 11;
			this.gbAnzeige.TabStop = false;
			this.gbAnzeige.Text = "Anzeige";
			// 
			// labelGewicht
			// 
			this.labelGewicht.Location = new System.Drawing.Point(6, 23);
			this.labelGewicht.Name = "labelGewicht";
			this.labelGewicht.Size = new System.Drawing.Size(111, 15);
			this.labelGewicht.TabIndex = 16;
			this.labelGewicht.Text = "Gewichtsanzeige";
			this.labelGewicht.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStücklistenImportType
			// 
			this.cobStücklistenImportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStücklistenImportType.Location = new System.Drawing.Point(242, 49);
			this.cobStücklistenImportType.Name = "cobStücklistenImportType";
			this.cobStücklistenImportType.SelectedID = 0;
			this.cobStücklistenImportType.Size = new System.Drawing.Size(223, 23);
			this.cobStücklistenImportType.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 44);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(231, 31);
			this.label5.TabIndex = 6;
			this.label5.Text = "Stücklistenanzeige in Belegpositionen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobGewichtseinheiten
			// 
			this.cobGewichtseinheiten.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobGewichtseinheiten.FormattingEnabled = true;
			this.cobGewichtseinheiten.Location = new System.Drawing.Point(242, 20);
			this.cobGewichtseinheiten.Name = "cobGewichtseinheiten";
			this.cobGewichtseinheiten.SelectedID = ((int)(0));
			this.cobGewichtseinheiten.Size = new System.Drawing.Size(74, 23);
			this.cobGewichtseinheiten.TabIndex = 15;
			// 
			// gbPositionNeu
			// 
			this.gbPositionNeu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbPositionNeu.Controls.Add(this.cobPositionstyp);
			this.gbPositionNeu.Controls.Add(this.raImmerFolgendePositionstyp);
			this.gbPositionNeu.Controls.Add(this.raImmerLetzterPositionstyp);
			this.gbPositionNeu.Location = new System.Drawing.Point(448, 0);
			this.gbPositionNeu.Name = "gbPositionNeu";
			this.gbPositionNeu.Size = new System.Drawing.Size(470, 122);
			this.gbPositionNeu.TabIndex = 10;
			this.gbPositionNeu.TabStop = false;
			this.gbPositionNeu.Text = " Neue Position";
			// 
			// cobPositionstyp
			// 
			this.cobPositionstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobPositionstyp.Location = new System.Drawing.Point(16, 83);
			this.cobPositionstyp.Name = "cobPositionstyp";
			this.cobPositionstyp.SelectedID = 0;
			this.cobPositionstyp.Size = new System.Drawing.Size(224, 23);
			this.cobPositionstyp.TabIndex = 4;
			// 
			// raImmerFolgendePositionstyp
			// 
			this.raImmerFolgendePositionstyp.AutoSize = true;
			this.raImmerFolgendePositionstyp.Location = new System.Drawing.Point(16, 54);
			this.raImmerFolgendePositionstyp.Name = "raImmerFolgendePositionstyp";
			this.raImmerFolgendePositionstyp.Size = new System.Drawing.Size(189, 19);
			this.raImmerFolgendePositionstyp.TabIndex = 3;
			this.raImmerFolgendePositionstyp.Text = "Immer folgender Positionstyp:";
			// 
			// raImmerLetzterPositionstyp
			// 
			this.raImmerLetzterPositionstyp.AutoSize = true;
			this.raImmerLetzterPositionstyp.Location = new System.Drawing.Point(16, 24);
			this.raImmerLetzterPositionstyp.Name = "raImmerLetzterPositionstyp";
			this.raImmerLetzterPositionstyp.Size = new System.Drawing.Size(166, 19);
			this.raImmerLetzterPositionstyp.TabIndex = 2;
			this.raImmerLetzterPositionstyp.Text = "Immer letzter Positionstyp";
			// 
			// gbAuswertungsPeriode
			// 
			this.gbAuswertungsPeriode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAuswertungsPeriode.Controls.Add(this.ucAuswertungsPeriodePicker);
			this.gbAuswertungsPeriode.Controls.Add(this.buAbschliessen);
			this.gbAuswertungsPeriode.Controls.Add(this.laAuswertungVon);
			this.gbAuswertungsPeriode.Location = new System.Drawing.Point(0, 540);
			this.gbAuswertungsPeriode.Name = "gbAuswertungsPeriode";
			this.gbAuswertungsPeriode.Size = new System.Drawing.Size(918, 55);
			this.gbAuswertungsPeriode.TabIndex = 9;
			this.gbAuswertungsPeriode.TabStop = false;
			this.gbAuswertungsPeriode.Text = " Auswertungsperiode für Rechnungsbücher und Auftragslisten";
			// 
			// ucAuswertungsPeriodePicker
			// 
			this.ucAuswertungsPeriodePicker.Auswertungsperiode = null;
			this.ucAuswertungsPeriodePicker.Location = new System.Drawing.Point(303, 28);
			this.ucAuswertungsPeriodePicker.Name = "ucAuswertungsPeriodePicker";
			this.ucAuswertungsPeriodePicker.Size = new System.Drawing.Size(243, 21);
			this.ucAuswertungsPeriodePicker.TabIndex = 7;
			// 
			// buAbschliessen
			// 
			this.buAbschliessen.Location = new System.Drawing.Point(565, 27);
			this.buAbschliessen.Name = "buAbschliessen";
			this.buAbschliessen.Size = new System.Drawing.Size(88, 24);
			this.buAbschliessen.TabIndex = 6;
			this.buAbschliessen.Text = "Abschließen";
			this.toolTip.SetToolTip(this.buAbschliessen, "Leertaste drücken, um den Button zu aktivieren");
			this.buAbschliessen.Click += new System.EventHandler(this.buAbschliessen_Click);
			// 
			// laAuswertungVon
			// 
			this.laAuswertungVon.Location = new System.Drawing.Point(10, 32);
			this.laAuswertungVon.Name = "laAuswertungVon";
			this.laAuswertungVon.Size = new System.Drawing.Size(178, 15);
			this.laAuswertungVon.TabIndex = 0;
			this.laAuswertungVon.Text = "Aktuelle Auswertungsperiode";
			this.laAuswertungVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbAutoArchiv
			// 
			this.gbAutoArchiv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAutoArchiv.Controls.Add(this.label27);
			this.gbAutoArchiv.Controls.Add(this.label9);
			this.gbAutoArchiv.Controls.Add(this.label12);
			this.gbAutoArchiv.Controls.Add(this.tbBelegeArchivierenAb);
			this.gbAutoArchiv.Controls.Add(this.cbAngebotePreisanfragenArchivierenAb);
			this.gbAutoArchiv.Controls.Add(this.label28);
			this.gbAutoArchiv.Controls.Add(this.cbBelegeArchivierenAb);
			this.gbAutoArchiv.Controls.Add(this.tbAngebotePreisanfragenArchivierenAb);
			this.gbAutoArchiv.Location = new System.Drawing.Point(0, 455);
			this.gbAutoArchiv.Name = "gbAutoArchiv";
			this.gbAutoArchiv.Size = new System.Drawing.Size(918, 79);
			this.gbAutoArchiv.TabIndex = 8;
			this.gbAutoArchiv.TabStop = false;
			this.gbAutoArchiv.Text = "Automatische Archivierung bei Monatsabschluss";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(451, 54);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(47, 21);
			this.label27.TabIndex = 10;
			this.label27.Text = "Monate";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(523, 22);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(348, 21);
			this.label9.TabIndex = 11;
			this.label9.Text = "automatisch archivieren";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(451, 22);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(47, 21);
			this.label12.TabIndex = 10;
			this.label12.Text = "Monate";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegeArchivierenAb
			// 
			this.tbBelegeArchivierenAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegeArchivierenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegeArchivierenAb.Location = new System.Drawing.Point(389, 22);
			this.tbBelegeArchivierenAb.MaxLength = 11;
			this.tbBelegeArchivierenAb.Name = "tbBelegeArchivierenAb";
			this.tbBelegeArchivierenAb.Size = new System.Drawing.Size(56, 21);
			this.tbBelegeArchivierenAb.TabIndex = 8;
			// 
			// cbAngebotePreisanfragenArchivierenAb
			// 
			this.cbAngebotePreisanfragenArchivierenAb.Location = new System.Drawing.Point(16, 56);
			this.cbAngebotePreisanfragenArchivierenAb.Name = "cbAngebotePreisanfragenArchivierenAb";
			this.cbAngebotePreisanfragenArchivierenAb.Size = new System.Drawing.Size(283, 19);
			this.cbAngebotePreisanfragenArchivierenAb.TabIndex = 3;
			this.cbAngebotePreisanfragenArchivierenAb.Text = "Abgelaufene Angebote / Preisanfragen älter als";
			this.cbAngebotePreisanfragenArchivierenAb.CheckedChanged += new System.EventHandler(this.cbAngebotePreisanfragenArchivierenAb_CheckedChanged);
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(523, 54);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(348, 21);
			this.label28.TabIndex = 11;
			this.label28.Text = "automatisch archivieren";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBelegeArchivierenAb
			// 
			this.cbBelegeArchivierenAb.Location = new System.Drawing.Point(16, 24);
			this.cbBelegeArchivierenAb.Name = "cbBelegeArchivierenAb";
			this.cbBelegeArchivierenAb.Size = new System.Drawing.Size(272, 19);
			this.cbBelegeArchivierenAb.TabIndex = 3;
			this.cbBelegeArchivierenAb.Text = "Abgeschlossene Belege älter als";
			this.cbBelegeArchivierenAb.CheckedChanged += new System.EventHandler(this.cbBelegeArchivierenAb_CheckedChanged);
			// 
			// tbAngebotePreisanfragenArchivierenAb
			// 
			this.tbAngebotePreisanfragenArchivierenAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbAngebotePreisanfragenArchivierenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAngebotePreisanfragenArchivierenAb.Location = new System.Drawing.Point(389, 54);
			this.tbAngebotePreisanfragenArchivierenAb.MaxLength = 11;
			this.tbAngebotePreisanfragenArchivierenAb.Name = "tbAngebotePreisanfragenArchivierenAb";
			this.tbAngebotePreisanfragenArchivierenAb.Size = new System.Drawing.Size(56, 21);
			this.tbAngebotePreisanfragenArchivierenAb.TabIndex = 8;
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.cballeMarkieren);
			this.groupBox5.Controls.Add(this.rbArchivAufheb);
			this.groupBox5.Controls.Add(this.rbArchivTrue);
			this.groupBox5.Controls.Add(this.clbBelegTypen);
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.dateAbschlussBis);
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.dateAbschlussVon);
			this.groupBox5.Controls.Add(this.buArchiv);
			this.groupBox5.Location = new System.Drawing.Point(0, 303);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(918, 146);
			this.groupBox5.TabIndex = 7;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = " Archivieren";
			// 
			// cballeMarkieren
			// 
			this.cballeMarkieren.Location = new System.Drawing.Point(384, 88);
			this.cballeMarkieren.Name = "cballeMarkieren";
			this.cballeMarkieren.Size = new System.Drawing.Size(466, 19);
			this.cballeMarkieren.TabIndex = 7;
			this.cballeMarkieren.Text = "Alle Belegtypen markieren";
			this.cballeMarkieren.CheckedChanged += new System.EventHandler(this.cballeMarkieren_CheckedChanged);
			// 
			// rbArchivAufheb
			// 
			this.rbArchivAufheb.AutoSize = true;
			this.rbArchivAufheb.Location = new System.Drawing.Point(512, 24);
			this.rbArchivAufheb.Name = "rbArchivAufheb";
			this.rbArchivAufheb.Size = new System.Drawing.Size(112, 19);
			this.rbArchivAufheb.TabIndex = 2;
			this.rbArchivAufheb.Text = "Archiv aufheben";
			// 
			// rbArchivTrue
			// 
			this.rbArchivTrue.AutoSize = true;
			this.rbArchivTrue.Location = new System.Drawing.Point(384, 24);
			this.rbArchivTrue.Name = "rbArchivTrue";
			this.rbArchivTrue.Size = new System.Drawing.Size(85, 19);
			this.rbArchivTrue.TabIndex = 1;
			this.rbArchivTrue.Text = "Archivieren";
			// 
			// clbBelegTypen
			// 
			this.clbBelegTypen.CheckOnClick = true;
			this.clbBelegTypen.Location = new System.Drawing.Point(16, 24);
			this.clbBelegTypen.Name = "clbBelegTypen";
			this.clbBelegTypen.Protected = false;
			this.clbBelegTypen.Size = new System.Drawing.Size(352, 116);
			this.clbBelegTypen.TabIndex = 0;
			this.clbBelegTypen.SelectedIndexChanged += new System.EventHandler(this.clbBelegTypen_SelectedIndexChanged);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(605, 52);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 21);
			this.label11.TabIndex = 6;
			this.label11.Text = "bis";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateAbschlussBis
			// 
			this.dateAbschlussBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschlussBis.Location = new System.Drawing.Point(648, 52);
			this.dateAbschlussBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.Name = "dateAbschlussBis";
			this.dateAbschlussBis.Size = new System.Drawing.Size(88, 21);
			this.dateAbschlussBis.TabIndex = 4;
			this.dateAbschlussBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateAbschlussBis.Uhrzeitmöglich = false;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(381, 56);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(97, 15);
			this.label10.TabIndex = 4;
			this.label10.Text = "Belegdatum von";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateAbschlussVon
			// 
			this.dateAbschlussVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschlussVon.Location = new System.Drawing.Point(512, 52);
			this.dateAbschlussVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.Name = "dateAbschlussVon";
			this.dateAbschlussVon.Size = new System.Drawing.Size(88, 21);
			this.dateAbschlussVon.TabIndex = 3;
			this.dateAbschlussVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateAbschlussVon.Uhrzeitmöglich = false;
			// 
			// buArchiv
			// 
			this.buArchiv.Location = new System.Drawing.Point(384, 117);
			this.buArchiv.Name = "buArchiv";
			this.buArchiv.Size = new System.Drawing.Size(112, 23);
			this.buArchiv.TabIndex = 5;
			this.buArchiv.Text = "Jetzt Archivieren";
			this.toolTip.SetToolTip(this.buArchiv, "Leertaste drücken, um den Button zu aktivieren");
			this.buArchiv.Click += new System.EventHandler(this.buArchiv_Click);
			// 
			// gbAllgemein
			// 
			this.gbAllgemein.Controls.Add(this.cobNummernVergabe);
			this.gbAllgemein.Controls.Add(this.laNummernvergabe);
			this.gbAllgemein.Controls.Add(this.cbZahlungBed);
			this.gbAllgemein.Controls.Add(this.cbChargenNrVorschlag);
			this.gbAllgemein.Controls.Add(this.laSoforteintrag);
			this.gbAllgemein.Controls.Add(this.cobSoforteintrag);
			this.gbAllgemein.Controls.Add(this.cbGPAnschriftvergleich);
			this.gbAllgemein.Controls.Add(this.cbStuecklistenObjekte);
			this.gbAllgemein.Controls.Add(this.label30);
			this.gbAllgemein.Controls.Add(this.cobRohstoffaufschlägeAusweisen);
			this.gbAllgemein.Controls.Add(this.tbPositionsnummernSchrittweite);
			this.gbAllgemein.Controls.Add(this.label33);
			this.gbAllgemein.Controls.Add(this.cbLagerplanungErstNachBelegabschluss);
			this.gbAllgemein.Controls.Add(this.cbNurAbgeschlosseneBelegeÜberführbar);
			this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(442, 304);
			this.gbAllgemein.TabIndex = 5;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = " Allgemein";
			// 
			// cobNummernVergabe
			// 
			this.cobNummernVergabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobNummernVergabe.Location = new System.Drawing.Point(207, 248);
			this.cobNummernVergabe.Name = "cobNummernVergabe";
			this.cobNummernVergabe.SelectedID = 0;
			this.cobNummernVergabe.Size = new System.Drawing.Size(229, 23);
			this.cobNummernVergabe.TabIndex = 22;
			this.toolTip.SetToolTip(this.cobNummernVergabe, "Richtet den Nummernvergabemodus für Rechnungen und Gutschriften ein.");
			// 
			// laNummernvergabe
			// 
			this.laNummernvergabe.Location = new System.Drawing.Point(13, 248);
			this.laNummernvergabe.Name = "laNummernvergabe";
			this.laNummernvergabe.Size = new System.Drawing.Size(178, 21);
			this.laNummernvergabe.TabIndex = 21;
			this.laNummernvergabe.Text = "Nummernvergabe (RE + GU)";
			this.laNummernvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbZahlungBed
			// 
			this.cbZahlungBed.AutoSize = true;
			this.cbZahlungBed.Location = new System.Drawing.Point(13, 174);
			this.cbZahlungBed.Name = "cbZahlungBed";
			this.cbZahlungBed.ProtectedHelperMessage = null;
			this.cbZahlungBed.Size = new System.Drawing.Size(306, 19);
			this.cbZahlungBed.TabIndex = 20;
			this.cbZahlungBed.Text = "Zahlungsbedingung mit Kundenstamm abgleichen";
			this.toolTip.SetToolTip(this.cbZahlungBed, "Ist dies eingerichtet, wird beim Überführen eines AN/AU in ein neues AN/AU die Za" +
        "hlungsbedingung aus dem Kundenstamm gezogen und nicht die aus dem ursprünglichen" +
        " Beleg");
			this.cbZahlungBed.UseVisualStyleBackColor = true;
			// 
			// cbChargenNrVorschlag
			// 
			this.cbChargenNrVorschlag.Location = new System.Drawing.Point(13, 198);
			this.cbChargenNrVorschlag.Name = "cbChargenNrVorschlag";
			this.cbChargenNrVorschlag.ProtectedHelperMessage = null;
			this.cbChargenNrVorschlag.Size = new System.Drawing.Size(411, 19);
			this.cbChargenNrVorschlag.TabIndex = 19;
			this.cbChargenNrVorschlag.Text = "Chargennummern vorschlagen";
			this.toolTip.SetToolTip(this.cbChargenNrVorschlag, "Schlägt bei neuen Belegpositionen eine Chargennummer vor abhängig vom aktuellen D" +
        "atum.");
			this.cbChargenNrVorschlag.UseVisualStyleBackColor = true;
			// 
			// laSoforteintrag
			// 
			this.laSoforteintrag.Location = new System.Drawing.Point(13, 222);
			this.laSoforteintrag.Name = "laSoforteintrag";
			this.laSoforteintrag.Size = new System.Drawing.Size(178, 15);
			this.laSoforteintrag.TabIndex = 9;
			this.laSoforteintrag.Text = "Belege in Kontakte hinzufügen";
			this.laSoforteintrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSoforteintrag
			// 
			this.cobSoforteintrag.FormattingEnabled = true;
			this.cobSoforteintrag.Location = new System.Drawing.Point(301, 219);
			this.cobSoforteintrag.Name = "cobSoforteintrag";
			this.cobSoforteintrag.SelectedID = ((int)(0));
			this.cobSoforteintrag.Size = new System.Drawing.Size(135, 23);
			this.cobSoforteintrag.TabIndex = 8;
			// 
			// cbGPAnschriftvergleich
			// 
			this.cbGPAnschriftvergleich.Location = new System.Drawing.Point(13, 150);
			this.cbGPAnschriftvergleich.Name = "cbGPAnschriftvergleich";
			this.cbGPAnschriftvergleich.ProtectedHelperMessage = null;
			this.cbGPAnschriftvergleich.Size = new System.Drawing.Size(400, 19);
			this.cbGPAnschriftvergleich.TabIndex = 18;
			this.cbGPAnschriftvergleich.Text = "Geschäftspartneranschrift mit Lieferanschrift vergleichen";
			this.toolTip.SetToolTip(this.cbGPAnschriftvergleich, "Vergleicht bei einer Belegüberführung die Geschäftspartneranschrift mit der Liefe" +
        "ranschrift. Bei einer Änderung wird eine neue Lieferanschrift vorgeschlagen.");
			this.cbGPAnschriftvergleich.UseVisualStyleBackColor = true;
			// 
			// cbStuecklistenObjekte
			// 
			this.cbStuecklistenObjekte.Location = new System.Drawing.Point(16, 67);
			this.cbStuecklistenObjekte.Name = "cbStuecklistenObjekte";
			this.cbStuecklistenObjekte.ProtectedHelperMessage = null;
			this.cbStuecklistenObjekte.Size = new System.Drawing.Size(397, 19);
			this.cbStuecklistenObjekte.TabIndex = 17;
			this.cbStuecklistenObjekte.Text = "Stücklistenobjekte in Langtext übernehmen";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(13, 95);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(173, 15);
			this.label30.TabIndex = 14;
			this.label30.Text = "Rohstoffzuschläge ausweisen";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobRohstoffaufschlägeAusweisen
			// 
			this.cobRohstoffaufschlägeAusweisen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobRohstoffaufschlägeAusweisen.Location = new System.Drawing.Point(301, 92);
			this.cobRohstoffaufschlägeAusweisen.Name = "cobRohstoffaufschlägeAusweisen";
			this.cobRohstoffaufschlägeAusweisen.SelectedID = 0;
			this.cobRohstoffaufschlägeAusweisen.Size = new System.Drawing.Size(135, 23);
			this.cobRohstoffaufschlägeAusweisen.TabIndex = 13;
			// 
			// tbPositionsnummernSchrittweite
			// 
			this.tbPositionsnummernSchrittweite.Location = new System.Drawing.Point(301, 121);
			this.tbPositionsnummernSchrittweite.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.tbPositionsnummernSchrittweite.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.tbPositionsnummernSchrittweite.Name = "tbPositionsnummernSchrittweite";
			this.tbPositionsnummernSchrittweite.Size = new System.Drawing.Size(64, 21);
			this.tbPositionsnummernSchrittweite.TabIndex = 5;
			this.tbPositionsnummernSchrittweite.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(13, 122);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(268, 21);
			this.label33.TabIndex = 4;
			this.label33.Text = "Positionsnummern Zählschrittweite";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLagerplanungErstNachBelegabschluss
			// 
			this.cbLagerplanungErstNachBelegabschluss.Location = new System.Drawing.Point(16, 19);
			this.cbLagerplanungErstNachBelegabschluss.Name = "cbLagerplanungErstNachBelegabschluss";
			this.cbLagerplanungErstNachBelegabschluss.ProtectedHelperMessage = null;
			this.cbLagerplanungErstNachBelegabschluss.Size = new System.Drawing.Size(397, 19);
			this.cbLagerplanungErstNachBelegabschluss.TabIndex = 3;
			this.cbLagerplanungErstNachBelegabschluss.Text = "Lagerplanung erst nach Belegabschluss";
			this.cbLagerplanungErstNachBelegabschluss.CheckedChanged += new System.EventHandler(this.cbLagerplanungErstNachBelegabschluss_CheckedChanged);
			// 
			// cbNurAbgeschlosseneBelegeÜberführbar
			// 
			this.cbNurAbgeschlosseneBelegeÜberführbar.Location = new System.Drawing.Point(16, 43);
			this.cbNurAbgeschlosseneBelegeÜberführbar.Name = "cbNurAbgeschlosseneBelegeÜberführbar";
			this.cbNurAbgeschlosseneBelegeÜberführbar.ProtectedHelperMessage = null;
			this.cbNurAbgeschlosseneBelegeÜberführbar.Size = new System.Drawing.Size(408, 19);
			this.cbNurAbgeschlosseneBelegeÜberführbar.TabIndex = 3;
			this.cbNurAbgeschlosseneBelegeÜberführbar.Text = "Nur abgeschlossene Belege zur Überführung zulassen";
			this.cbNurAbgeschlosseneBelegeÜberführbar.CheckedChanged += new System.EventHandler(this.cbNurAbgeschlosseneBelegeÜberführbar_CheckedChanged);
			// 
			// tabPageVerkauf
			// 
			this.tabPageVerkauf.Controls.Add(this.groupBox1);
			this.tabPageVerkauf.Controls.Add(this.gbVKBelegNeu);
			this.tabPageVerkauf.Controls.Add(this.gbVertreter);
			this.tabPageVerkauf.Controls.Add(this.groupBox7);
			this.tabPageVerkauf.Controls.Add(this.groupBox6);
			this.tabPageVerkauf.Controls.Add(this.gbVKFristen);
			this.tabPageVerkauf.Location = new System.Drawing.Point(4, 24);
			this.tabPageVerkauf.Name = "tabPageVerkauf";
			this.tabPageVerkauf.Size = new System.Drawing.Size(926, 603);
			this.tabPageVerkauf.TabIndex = 2;
			this.tabPageVerkauf.Text = "Verkauf";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.zcbReparaturLager);
			this.groupBox1.Location = new System.Drawing.Point(518, 341);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 187);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Lager";
			// 
			// zcbReparaturLager
			// 
			this.zcbReparaturLager.Location = new System.Drawing.Point(36, 25);
			this.zcbReparaturLager.Name = "zcbReparaturLager";
			this.zcbReparaturLager.Size = new System.Drawing.Size(375, 21);
			this.zcbReparaturLager.TabIndex = 21;
			this.zcbReparaturLager.Text = "Reparaturlager verwenden";
			// 
			// gbVKBelegNeu
			// 
			this.gbVKBelegNeu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbVKBelegNeu.Controls.Add(this.cobBelegTypVK);
			this.gbVKBelegNeu.Controls.Add(this.raImmerFolgenderBelegTypVK);
			this.gbVKBelegNeu.Controls.Add(this.raImmerLetzterBelegTypVK);
			this.gbVKBelegNeu.Location = new System.Drawing.Point(379, 0);
			this.gbVKBelegNeu.Name = "gbVKBelegNeu";
			this.gbVKBelegNeu.Size = new System.Drawing.Size(539, 152);
			this.gbVKBelegNeu.TabIndex = 8;
			this.gbVKBelegNeu.TabStop = false;
			this.gbVKBelegNeu.Text = " Neuer Beleg";
			// 
			// cobBelegTypVK
			// 
			this.cobBelegTypVK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBelegTypVK.Location = new System.Drawing.Point(40, 88);
			this.cobBelegTypVK.Name = "cobBelegTypVK";
			this.cobBelegTypVK.SelectedID = 0;
			this.cobBelegTypVK.Size = new System.Drawing.Size(224, 23);
			this.cobBelegTypVK.TabIndex = 4;
			// 
			// raImmerFolgenderBelegTypVK
			// 
			this.raImmerFolgenderBelegTypVK.Location = new System.Drawing.Point(16, 56);
			this.raImmerFolgenderBelegTypVK.Name = "raImmerFolgenderBelegTypVK";
			this.raImmerFolgenderBelegTypVK.Size = new System.Drawing.Size(500, 21);
			this.raImmerFolgenderBelegTypVK.TabIndex = 3;
			this.raImmerFolgenderBelegTypVK.Text = "Immer folgender Belegtyp";
			// 
			// raImmerLetzterBelegTypVK
			// 
			this.raImmerLetzterBelegTypVK.Location = new System.Drawing.Point(16, 24);
			this.raImmerLetzterBelegTypVK.Name = "raImmerLetzterBelegTypVK";
			this.raImmerLetzterBelegTypVK.Size = new System.Drawing.Size(504, 21);
			this.raImmerLetzterBelegTypVK.TabIndex = 2;
			this.raImmerLetzterBelegTypVK.Text = "Immer letzter Belegtyp";
			// 
			// gbVertreter
			// 
			this.gbVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbVertreter.Controls.Add(this.laAbrechnungsQuelle);
			this.gbVertreter.Controls.Add(this.cobAbrechnungsQuelle);
			this.gbVertreter.Controls.Add(this.label26);
			this.gbVertreter.Controls.Add(this.label25);
			this.gbVertreter.Controls.Add(this.tbMonatBis);
			this.gbVertreter.Controls.Add(this.tbJahrBis);
			this.gbVertreter.Controls.Add(this.label24);
			this.gbVertreter.Controls.Add(this.label4);
			this.gbVertreter.Controls.Add(this.cobAbrechnungsablauf);
			this.gbVertreter.Controls.Add(this.tbMonatVon);
			this.gbVertreter.Controls.Add(this.cbBezahlteBelege);
			this.gbVertreter.Controls.Add(this.tbJahrVon);
			this.gbVertreter.Location = new System.Drawing.Point(379, 157);
			this.gbVertreter.Name = "gbVertreter";
			this.gbVertreter.Size = new System.Drawing.Size(539, 184);
			this.gbVertreter.TabIndex = 1;
			this.gbVertreter.TabStop = false;
			this.gbVertreter.Text = " Vertreter";
			// 
			// laAbrechnungsQuelle
			// 
			this.laAbrechnungsQuelle.Location = new System.Drawing.Point(16, 147);
			this.laAbrechnungsQuelle.Name = "laAbrechnungsQuelle";
			this.laAbrechnungsQuelle.Size = new System.Drawing.Size(130, 21);
			this.laAbrechnungsQuelle.TabIndex = 34;
			this.laAbrechnungsQuelle.Text = "Abrechnungsquelle";
			this.laAbrechnungsQuelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobAbrechnungsQuelle
			// 
			this.cobAbrechnungsQuelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAbrechnungsQuelle.Location = new System.Drawing.Point(152, 147);
			this.cobAbrechnungsQuelle.Name = "cobAbrechnungsQuelle";
			this.cobAbrechnungsQuelle.SelectedID = 0;
			this.cobAbrechnungsQuelle.Size = new System.Drawing.Size(327, 23);
			this.cobAbrechnungsQuelle.TabIndex = 6;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(104, 56);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(42, 21);
			this.label26.TabIndex = 29;
			this.label26.Text = "von";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(319, 56);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(34, 21);
			this.label25.TabIndex = 28;
			this.label25.Text = "bis";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMonatBis
			// 
			this.tbMonatBis.Location = new System.Drawing.Point(359, 56);
			this.tbMonatBis.MaxLength = 11;
			this.tbMonatBis.Name = "tbMonatBis";
			this.tbMonatBis.Size = new System.Drawing.Size(32, 21);
			this.tbMonatBis.TabIndex = 30;
			// 
			// tbJahrBis
			// 
			this.tbJahrBis.Location = new System.Drawing.Point(391, 56);
			this.tbJahrBis.MaxLength = 11;
			this.tbJahrBis.Name = "tbJahrBis";
			this.tbJahrBis.Size = new System.Drawing.Size(88, 21);
			this.tbJahrBis.TabIndex = 31;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(16, 88);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(130, 21);
			this.label24.TabIndex = 25;
			this.label24.Text = "Abrechnungsablauf";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(174, 21);
			this.label4.TabIndex = 24;
			this.label4.Text = "Aktuelle  Abrechnungsperiode: ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobAbrechnungsablauf
			// 
			this.cobAbrechnungsablauf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAbrechnungsablauf.Location = new System.Drawing.Point(152, 88);
			this.cobAbrechnungsablauf.Name = "cobAbrechnungsablauf";
			this.cobAbrechnungsablauf.SelectedID = 0;
			this.cobAbrechnungsablauf.Size = new System.Drawing.Size(327, 23);
			this.cobAbrechnungsablauf.TabIndex = 4;
			// 
			// tbMonatVon
			// 
			this.tbMonatVon.Location = new System.Drawing.Point(152, 56);
			this.tbMonatVon.MaxLength = 11;
			this.tbMonatVon.Name = "tbMonatVon";
			this.tbMonatVon.Size = new System.Drawing.Size(32, 21);
			this.tbMonatVon.TabIndex = 32;
			// 
			// cbBezahlteBelege
			// 
			this.cbBezahlteBelege.Location = new System.Drawing.Point(152, 120);
			this.cbBezahlteBelege.Name = "cbBezahlteBelege";
			this.cbBezahlteBelege.Size = new System.Drawing.Size(340, 21);
			this.cbBezahlteBelege.TabIndex = 5;
			this.cbBezahlteBelege.Text = "Nur bezahlte Belege importieren";
			// 
			// tbJahrVon
			// 
			this.tbJahrVon.Location = new System.Drawing.Point(184, 56);
			this.tbJahrVon.MaxLength = 11;
			this.tbJahrVon.Name = "tbJahrVon";
			this.tbJahrVon.Size = new System.Drawing.Size(92, 21);
			this.tbJahrVon.TabIndex = 33;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.cbKundenpreiseOhneAblaufdatumSpeichern);
			this.groupBox7.Controls.Add(this.cobLagerhaltungsstrategie);
			this.groupBox7.Controls.Add(this.lLagerhaltungsstrategie);
			this.groupBox7.Controls.Add(this.cbProduktReservieren);
			this.groupBox7.Controls.Add(this.cbKeinePreiseSpeichernVK);
			this.groupBox7.Controls.Add(this.cbRüstscheinErzeugen);
			this.groupBox7.Location = new System.Drawing.Point(0, 0);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(373, 152);
			this.groupBox7.TabIndex = 3;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = " Allgemein";
			// 
			// cbKundenpreiseOhneAblaufdatumSpeichern
			// 
			this.cbKundenpreiseOhneAblaufdatumSpeichern.Location = new System.Drawing.Point(16, 93);
			this.cbKundenpreiseOhneAblaufdatumSpeichern.Name = "cbKundenpreiseOhneAblaufdatumSpeichern";
			this.cbKundenpreiseOhneAblaufdatumSpeichern.Size = new System.Drawing.Size(348, 19);
			this.cbKundenpreiseOhneAblaufdatumSpeichern.TabIndex = 10;
			this.cbKundenpreiseOhneAblaufdatumSpeichern.Text = "Kundenspezifische Preise ohne Ablaufdatum speichern";
			this.cbKundenpreiseOhneAblaufdatumSpeichern.UseVisualStyleBackColor = true;
			this.cbKundenpreiseOhneAblaufdatumSpeichern.CheckedChanged += new System.EventHandler(this.cbKundenpreiseOhneAblaufdatumSpeichern_CheckedChanged);
			// 
			// cobLagerhaltungsstrategie
			// 
			this.cobLagerhaltungsstrategie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobLagerhaltungsstrategie.FormattingEnabled = true;
			this.cobLagerhaltungsstrategie.Location = new System.Drawing.Point(207, 120);
			this.cobLagerhaltungsstrategie.Name = "cobLagerhaltungsstrategie";
			this.cobLagerhaltungsstrategie.SelectedID = ((int)(0));
			this.cobLagerhaltungsstrategie.Size = new System.Drawing.Size(160, 23);
			this.cobLagerhaltungsstrategie.TabIndex = 9;
			this.toolTip.SetToolTip(this.cobLagerhaltungsstrategie, "Bei Überführung von Auftrag in Lieferschein oder Rüstschein kann die Entnahmestra" +
        "tegie festgelegt werden.");
			// 
			// lLagerhaltungsstrategie
			// 
			this.lLagerhaltungsstrategie.Location = new System.Drawing.Point(14, 120);
			this.lLagerhaltungsstrategie.Name = "lLagerhaltungsstrategie";
			this.lLagerhaltungsstrategie.Size = new System.Drawing.Size(135, 20);
			this.lLagerhaltungsstrategie.TabIndex = 8;
			this.lLagerhaltungsstrategie.Text = "Lagerhaltungsstrategie";
			this.lLagerhaltungsstrategie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbProduktReservieren
			// 
			this.cbProduktReservieren.Location = new System.Drawing.Point(16, 70);
			this.cbProduktReservieren.Name = "cbProduktReservieren";
			this.cbProduktReservieren.Size = new System.Drawing.Size(351, 19);
			this.cbProduktReservieren.TabIndex = 7;
			this.cbProduktReservieren.Text = "Produktionartikel in Aufträgen automatisch reservieren";
			this.cbProduktReservieren.CheckedChanged += new System.EventHandler(this.cbProduktReservieren_CheckedChanged);
			// 
			// cbKeinePreiseSpeichernVK
			// 
			this.cbKeinePreiseSpeichernVK.Location = new System.Drawing.Point(16, 47);
			this.cbKeinePreiseSpeichernVK.Name = "cbKeinePreiseSpeichernVK";
			this.cbKeinePreiseSpeichernVK.Size = new System.Drawing.Size(351, 19);
			this.cbKeinePreiseSpeichernVK.TabIndex = 6;
			this.cbKeinePreiseSpeichernVK.Text = "Keine Preise speichern";
			this.cbKeinePreiseSpeichernVK.CheckedChanged += new System.EventHandler(this.cbKeinePreiseSpeichernVK_CheckedChanged);
			// 
			// cbRüstscheinErzeugen
			// 
			this.cbRüstscheinErzeugen.Location = new System.Drawing.Point(16, 24);
			this.cbRüstscheinErzeugen.Name = "cbRüstscheinErzeugen";
			this.cbRüstscheinErzeugen.Size = new System.Drawing.Size(351, 19);
			this.cbRüstscheinErzeugen.TabIndex = 0;
			this.cbRüstscheinErzeugen.Text = "Rüstscheine erzeugen";
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox6.Controls.Add(this.label53);
			this.groupBox6.Controls.Add(this.tbEnergiezuschlag);
			this.groupBox6.Controls.Add(this.lEnergiezuschlag);
			this.groupBox6.Controls.Add(this.cobVKZahlungsart);
			this.groupBox6.Controls.Add(this.ucVKZahlungsbedingung);
			this.groupBox6.Controls.Add(this.label15);
			this.groupBox6.Controls.Add(this.label16);
			this.groupBox6.Controls.Add(this.ucKTRVK);
			this.groupBox6.Controls.Add(this.ucKSTVK);
			this.groupBox6.Controls.Add(this.label19);
			this.groupBox6.Controls.Add(this.label20);
			this.groupBox6.Location = new System.Drawing.Point(0, 341);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(512, 187);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Faktura";
			// 
			// cobVKZahlungsart
			// 
			this.cobVKZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVKZahlungsart.Location = new System.Drawing.Point(136, 88);
			this.cobVKZahlungsart.Name = "cobVKZahlungsart";
			this.cobVKZahlungsart.SelectedID = 0;
			this.cobVKZahlungsart.Size = new System.Drawing.Size(367, 23);
			this.cobVKZahlungsart.TabIndex = 2;
			// 
			// ucVKZahlungsbedingung
			// 
			this.ucVKZahlungsbedingung.Location = new System.Drawing.Point(136, 120);
			this.ucVKZahlungsbedingung.Name = "ucVKZahlungsbedingung";
			this.ucVKZahlungsbedingung.Size = new System.Drawing.Size(367, 21);
			this.ucVKZahlungsbedingung.TabIndex = 3;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 56);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(120, 21);
			this.label15.TabIndex = 20;
			this.label15.Text = "Kostenträger";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 24);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(122, 21);
			this.label16.TabIndex = 19;
			this.label16.Text = "Kostenstelle";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKTRVK
			// 
			this.ucKTRVK.KSTNummer = "";
			this.ucKTRVK.KSTValidieren = true;
			this.ucKTRVK.Location = new System.Drawing.Point(136, 56);
			this.ucKTRVK.Name = "ucKTRVK";
			this.ucKTRVK.Size = new System.Drawing.Size(367, 21);
			this.ucKTRVK.TabIndex = 1;
			this.ucKTRVK.TextBoxVisible = true;
			this.ucKTRVK.Typ = null;
			// 
			// ucKSTVK
			// 
			this.ucKSTVK.KSTNummer = "";
			this.ucKSTVK.KSTValidieren = true;
			this.ucKSTVK.Location = new System.Drawing.Point(136, 24);
			this.ucKSTVK.Name = "ucKSTVK";
			this.ucKSTVK.Size = new System.Drawing.Size(367, 21);
			this.ucKSTVK.TabIndex = 0;
			this.ucKSTVK.TextBoxVisible = true;
			this.ucKSTVK.Typ = null;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 88);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(120, 21);
			this.label19.TabIndex = 20;
			this.label19.Text = "Zahlungsart";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 120);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(120, 21);
			this.label20.TabIndex = 20;
			this.label20.Text = "Zahlungsbedingung";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbVKFristen
			// 
			this.gbVKFristen.Controls.Add(this.cbLieferzeitpuffer);
			this.gbVKFristen.Controls.Add(this.tbLieferzeitpuffer);
			this.gbVKFristen.Controls.Add(this.label34);
			this.gbVKFristen.Controls.Add(this.label2);
			this.gbVKFristen.Controls.Add(this.tbLiefererinnerungVorFrist);
			this.gbVKFristen.Controls.Add(this.cbLiefererinnerungVorFrist);
			this.gbVKFristen.Controls.Add(this.label8);
			this.gbVKFristen.Controls.Add(this.tbAuftragsbestätigungsfrist);
			this.gbVKFristen.Controls.Add(this.cbAuftragsbestätigungsfrist);
			this.gbVKFristen.Controls.Add(this.label17);
			this.gbVKFristen.Controls.Add(this.tbAngebotsfrist);
			this.gbVKFristen.Controls.Add(this.cbAngebotsfrist);
			this.gbVKFristen.Controls.Add(this.label18);
			this.gbVKFristen.Controls.Add(this.tbLieferfrist);
			this.gbVKFristen.Controls.Add(this.cbLieferfrist);
			this.gbVKFristen.Controls.Add(this.tbAngebotswiedervorlagefrist);
			this.gbVKFristen.Controls.Add(this.cbAngebotswiedervorlagefrist);
			this.gbVKFristen.Controls.Add(this.label23);
			this.gbVKFristen.Location = new System.Drawing.Point(0, 157);
			this.gbVKFristen.Name = "gbVKFristen";
			this.gbVKFristen.Size = new System.Drawing.Size(373, 184);
			this.gbVKFristen.TabIndex = 0;
			this.gbVKFristen.TabStop = false;
			this.gbVKFristen.Text = " Fristen";
			// 
			// cbLieferzeitpuffer
			// 
			this.cbLieferzeitpuffer.Location = new System.Drawing.Point(16, 144);
			this.cbLieferzeitpuffer.Name = "cbLieferzeitpuffer";
			this.cbLieferzeitpuffer.Size = new System.Drawing.Size(163, 21);
			this.cbLieferzeitpuffer.TabIndex = 12;
			this.cbLieferzeitpuffer.Text = "Lieferzeitpuffer";
			this.cbLieferzeitpuffer.CheckedChanged += new System.EventHandler(this.cbLieferpufferzeit_CheckedChanged);
			// 
			// tbLieferzeitpuffer
			// 
			this.tbLieferzeitpuffer.BackColor = System.Drawing.SystemColors.Window;
			this.tbLieferzeitpuffer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLieferzeitpuffer.Location = new System.Drawing.Point(295, 143);
			this.tbLieferzeitpuffer.MaxLength = 3;
			this.tbLieferzeitpuffer.MaxValue = 999;
			this.tbLieferzeitpuffer.MinValue = 0;
			this.tbLieferzeitpuffer.Name = "tbLieferzeitpuffer";
			this.tbLieferzeitpuffer.Size = new System.Drawing.Size(29, 21);
			this.tbLieferzeitpuffer.TabIndex = 11;
			this.tbLieferzeitpuffer.Value = 1;
			this.tbLieferzeitpuffer.TextChanged += new System.EventHandler(this.tbLieferpufferzeit_TextChanged);
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(327, 143);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(40, 21);
			this.label34.TabIndex = 10;
			this.label34.Text = "Tage";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(327, 119);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 21);
			this.label2.TabIndex = 7;
			this.label2.Text = "Tage";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLiefererinnerungVorFrist
			// 
			this.tbLiefererinnerungVorFrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbLiefererinnerungVorFrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLiefererinnerungVorFrist.Location = new System.Drawing.Point(295, 119);
			this.tbLiefererinnerungVorFrist.MaxLength = 3;
			this.tbLiefererinnerungVorFrist.MaxValue = 999;
			this.tbLiefererinnerungVorFrist.MinValue = 0;
			this.tbLiefererinnerungVorFrist.Name = "tbLiefererinnerungVorFrist";
			this.tbLiefererinnerungVorFrist.Size = new System.Drawing.Size(29, 21);
			this.tbLiefererinnerungVorFrist.TabIndex = 9;
			this.tbLiefererinnerungVorFrist.Value = 1;
			// 
			// cbLiefererinnerungVorFrist
			// 
			this.cbLiefererinnerungVorFrist.Location = new System.Drawing.Point(16, 120);
			this.cbLiefererinnerungVorFrist.Name = "cbLiefererinnerungVorFrist";
			this.cbLiefererinnerungVorFrist.Size = new System.Drawing.Size(163, 21);
			this.cbLiefererinnerungVorFrist.TabIndex = 8;
			this.cbLiefererinnerungVorFrist.Text = "Liefererinnerung vor Frist";
			this.cbLiefererinnerungVorFrist.CheckedChanged += new System.EventHandler(this.cbLieferbestätigungsfrist_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(327, 71);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 21);
			this.label8.TabIndex = 7;
			this.label8.Text = "Tage";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAuftragsbestätigungsfrist
			// 
			this.tbAuftragsbestätigungsfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbAuftragsbestätigungsfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAuftragsbestätigungsfrist.Location = new System.Drawing.Point(295, 71);
			this.tbAuftragsbestätigungsfrist.MaxLength = 3;
			this.tbAuftragsbestätigungsfrist.MaxValue = 999;
			this.tbAuftragsbestätigungsfrist.MinValue = 0;
			this.tbAuftragsbestätigungsfrist.Name = "tbAuftragsbestätigungsfrist";
			this.tbAuftragsbestätigungsfrist.Size = new System.Drawing.Size(29, 21);
			this.tbAuftragsbestätigungsfrist.TabIndex = 5;
			this.tbAuftragsbestätigungsfrist.Value = 1;
			// 
			// cbAuftragsbestätigungsfrist
			// 
			this.cbAuftragsbestätigungsfrist.Location = new System.Drawing.Point(16, 72);
			this.cbAuftragsbestätigungsfrist.Name = "cbAuftragsbestätigungsfrist";
			this.cbAuftragsbestätigungsfrist.Size = new System.Drawing.Size(168, 21);
			this.cbAuftragsbestätigungsfrist.TabIndex = 4;
			this.cbAuftragsbestätigungsfrist.Text = "Auftragsbestätigungsfrist";
			this.cbAuftragsbestätigungsfrist.CheckedChanged += new System.EventHandler(this.cbAuftragsbestätigungsfrist_CheckedChanged);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(327, 23);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(40, 21);
			this.label17.TabIndex = 7;
			this.label17.Text = "Tage";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAngebotsfrist
			// 
			this.tbAngebotsfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbAngebotsfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAngebotsfrist.Location = new System.Drawing.Point(295, 23);
			this.tbAngebotsfrist.MaxLength = 3;
			this.tbAngebotsfrist.MaxValue = 999;
			this.tbAngebotsfrist.MinValue = 0;
			this.tbAngebotsfrist.Name = "tbAngebotsfrist";
			this.tbAngebotsfrist.Size = new System.Drawing.Size(29, 21);
			this.tbAngebotsfrist.TabIndex = 1;
			this.tbAngebotsfrist.Value = 1;
			// 
			// cbAngebotsfrist
			// 
			this.cbAngebotsfrist.Location = new System.Drawing.Point(16, 24);
			this.cbAngebotsfrist.Name = "cbAngebotsfrist";
			this.cbAngebotsfrist.Size = new System.Drawing.Size(104, 21);
			this.cbAngebotsfrist.TabIndex = 0;
			this.cbAngebotsfrist.Text = "Angebotsfrist";
			this.cbAngebotsfrist.CheckedChanged += new System.EventHandler(this.cbAngebotsfrist_CheckedChanged);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(327, 95);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(40, 21);
			this.label18.TabIndex = 7;
			this.label18.Text = "Tage";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLieferfrist
			// 
			this.tbLieferfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbLieferfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLieferfrist.Location = new System.Drawing.Point(295, 95);
			this.tbLieferfrist.MaxLength = 3;
			this.tbLieferfrist.MaxValue = 999;
			this.tbLieferfrist.MinValue = 0;
			this.tbLieferfrist.Name = "tbLieferfrist";
			this.tbLieferfrist.Size = new System.Drawing.Size(29, 21);
			this.tbLieferfrist.TabIndex = 7;
			this.tbLieferfrist.Value = 1;
			// 
			// cbLieferfrist
			// 
			this.cbLieferfrist.Location = new System.Drawing.Point(16, 96);
			this.cbLieferfrist.Name = "cbLieferfrist";
			this.cbLieferfrist.Size = new System.Drawing.Size(80, 21);
			this.cbLieferfrist.TabIndex = 6;
			this.cbLieferfrist.Text = "Lieferfrist";
			this.cbLieferfrist.CheckedChanged += new System.EventHandler(this.cbLieferfrist_CheckedChanged);
			// 
			// tbAngebotswiedervorlagefrist
			// 
			this.tbAngebotswiedervorlagefrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbAngebotswiedervorlagefrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAngebotswiedervorlagefrist.Location = new System.Drawing.Point(295, 47);
			this.tbAngebotswiedervorlagefrist.MaxLength = 3;
			this.tbAngebotswiedervorlagefrist.MaxValue = 999;
			this.tbAngebotswiedervorlagefrist.MinValue = 0;
			this.tbAngebotswiedervorlagefrist.Name = "tbAngebotswiedervorlagefrist";
			this.tbAngebotswiedervorlagefrist.Size = new System.Drawing.Size(29, 21);
			this.tbAngebotswiedervorlagefrist.TabIndex = 3;
			this.tbAngebotswiedervorlagefrist.Value = 1;
			// 
			// cbAngebotswiedervorlagefrist
			// 
			this.cbAngebotswiedervorlagefrist.Location = new System.Drawing.Point(16, 48);
			this.cbAngebotswiedervorlagefrist.Name = "cbAngebotswiedervorlagefrist";
			this.cbAngebotswiedervorlagefrist.Size = new System.Drawing.Size(176, 21);
			this.cbAngebotswiedervorlagefrist.TabIndex = 2;
			this.cbAngebotswiedervorlagefrist.Text = "Angebotswiedervorlagefrist";
			this.cbAngebotswiedervorlagefrist.CheckedChanged += new System.EventHandler(this.cbAngebotswiedervorlagefrist_CheckedChanged);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(327, 47);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(40, 21);
			this.label23.TabIndex = 7;
			this.label23.Text = "Tage";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageEinkauf
			// 
			this.tabPageEinkauf.Controls.Add(this.gbEKBelegNeu);
			this.tabPageEinkauf.Controls.Add(this.groupBox8);
			this.tabPageEinkauf.Controls.Add(this.gbVoreinstellung);
			this.tabPageEinkauf.Controls.Add(this.gbEKFristen);
			this.tabPageEinkauf.Location = new System.Drawing.Point(4, 24);
			this.tabPageEinkauf.Name = "tabPageEinkauf";
			this.tabPageEinkauf.Size = new System.Drawing.Size(926, 603);
			this.tabPageEinkauf.TabIndex = 1;
			this.tabPageEinkauf.Text = "Einkauf";
			// 
			// gbEKBelegNeu
			// 
			this.gbEKBelegNeu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbEKBelegNeu.Controls.Add(this.cobBelegTypEK);
			this.gbEKBelegNeu.Controls.Add(this.raImmerFolgenderBelegTypEK);
			this.gbEKBelegNeu.Controls.Add(this.raImmerLetzterBelegTypEK);
			this.gbEKBelegNeu.Location = new System.Drawing.Point(379, 0);
			this.gbEKBelegNeu.Name = "gbEKBelegNeu";
			this.gbEKBelegNeu.Size = new System.Drawing.Size(539, 128);
			this.gbEKBelegNeu.TabIndex = 9;
			this.gbEKBelegNeu.TabStop = false;
			this.gbEKBelegNeu.Text = " Neuer Beleg";
			// 
			// cobBelegTypEK
			// 
			this.cobBelegTypEK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBelegTypEK.Location = new System.Drawing.Point(40, 88);
			this.cobBelegTypEK.Name = "cobBelegTypEK";
			this.cobBelegTypEK.SelectedID = 0;
			this.cobBelegTypEK.Size = new System.Drawing.Size(224, 23);
			this.cobBelegTypEK.TabIndex = 4;
			// 
			// raImmerFolgenderBelegTypEK
			// 
			this.raImmerFolgenderBelegTypEK.Location = new System.Drawing.Point(16, 56);
			this.raImmerFolgenderBelegTypEK.Name = "raImmerFolgenderBelegTypEK";
			this.raImmerFolgenderBelegTypEK.Size = new System.Drawing.Size(568, 21);
			this.raImmerFolgenderBelegTypEK.TabIndex = 3;
			this.raImmerFolgenderBelegTypEK.Text = "Immer folgender Belegtyp";
			// 
			// raImmerLetzterBelegTypEK
			// 
			this.raImmerLetzterBelegTypEK.Location = new System.Drawing.Point(16, 24);
			this.raImmerLetzterBelegTypEK.Name = "raImmerLetzterBelegTypEK";
			this.raImmerLetzterBelegTypEK.Size = new System.Drawing.Size(570, 21);
			this.raImmerLetzterBelegTypEK.TabIndex = 2;
			this.raImmerLetzterBelegTypEK.Text = "Immer letzter Belegtyp";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.cbChaotischeLagerführung);
			this.groupBox8.Controls.Add(this.cbKeinePreiseSpeichernEK);
			this.groupBox8.Controls.Add(this.cbEinlagerungErzeugen);
			this.groupBox8.Location = new System.Drawing.Point(0, 0);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(373, 128);
			this.groupBox8.TabIndex = 2;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = " Allgemein";
			// 
			// cbChaotischeLagerführung
			// 
			this.cbChaotischeLagerführung.Location = new System.Drawing.Point(16, 72);
			this.cbChaotischeLagerführung.Name = "cbChaotischeLagerführung";
			this.cbChaotischeLagerführung.Size = new System.Drawing.Size(260, 19);
			this.cbChaotischeLagerführung.TabIndex = 6;
			this.cbChaotischeLagerführung.Text = "Chaotische Lagerführung";
			this.toolTip.SetToolTip(this.cbChaotischeLagerführung, "Kann angehakt werden sobald Einlagerung erzeugen ist aktiv.");
			this.cbChaotischeLagerführung.UseVisualStyleBackColor = true;
			this.cbChaotischeLagerführung.CheckedChanged += new System.EventHandler(this.cbChaotischeLagerführung_CheckedChanged);
			// 
			// cbKeinePreiseSpeichernEK
			// 
			this.cbKeinePreiseSpeichernEK.Location = new System.Drawing.Point(16, 48);
			this.cbKeinePreiseSpeichernEK.Name = "cbKeinePreiseSpeichernEK";
			this.cbKeinePreiseSpeichernEK.Size = new System.Drawing.Size(256, 21);
			this.cbKeinePreiseSpeichernEK.TabIndex = 5;
			this.cbKeinePreiseSpeichernEK.Text = "Keine Preise speichern";
			this.cbKeinePreiseSpeichernEK.CheckedChanged += new System.EventHandler(this.cbKeinePreiseSpeichernEK_CheckedChanged);
			// 
			// cbEinlagerungErzeugen
			// 
			this.cbEinlagerungErzeugen.Location = new System.Drawing.Point(16, 24);
			this.cbEinlagerungErzeugen.Name = "cbEinlagerungErzeugen";
			this.cbEinlagerungErzeugen.Size = new System.Drawing.Size(260, 21);
			this.cbEinlagerungErzeugen.TabIndex = 4;
			this.cbEinlagerungErzeugen.Text = "Einlagerung erzeugen";
			this.cbEinlagerungErzeugen.CheckStateChanged += new System.EventHandler(this.cbEinlagerungErzeugen_CheckStateChanged);
			// 
			// gbVoreinstellung
			// 
			this.gbVoreinstellung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbVoreinstellung.Controls.Add(this.cobEKZahlungsart);
			this.gbVoreinstellung.Controls.Add(this.ucEKZahlungsbedingung);
			this.gbVoreinstellung.Controls.Add(this.label21);
			this.gbVoreinstellung.Controls.Add(this.label22);
			this.gbVoreinstellung.Controls.Add(this.label14);
			this.gbVoreinstellung.Controls.Add(this.label13);
			this.gbVoreinstellung.Controls.Add(this.ucKTREK);
			this.gbVoreinstellung.Controls.Add(this.ucKSTEK);
			this.gbVoreinstellung.Location = new System.Drawing.Point(0, 312);
			this.gbVoreinstellung.Name = "gbVoreinstellung";
			this.gbVoreinstellung.Size = new System.Drawing.Size(918, 187);
			this.gbVoreinstellung.TabIndex = 1;
			this.gbVoreinstellung.TabStop = false;
			this.gbVoreinstellung.Text = " Voreinstellung Kostenstelle / Kostenträger";
			// 
			// cobEKZahlungsart
			// 
			this.cobEKZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobEKZahlungsart.Location = new System.Drawing.Point(136, 88);
			this.cobEKZahlungsart.Name = "cobEKZahlungsart";
			this.cobEKZahlungsart.SelectedID = 0;
			this.cobEKZahlungsart.Size = new System.Drawing.Size(184, 23);
			this.cobEKZahlungsart.TabIndex = 26;
			// 
			// ucEKZahlungsbedingung
			// 
			this.ucEKZahlungsbedingung.Location = new System.Drawing.Point(136, 120);
			this.ucEKZahlungsbedingung.Name = "ucEKZahlungsbedingung";
			this.ucEKZahlungsbedingung.Size = new System.Drawing.Size(336, 21);
			this.ucEKZahlungsbedingung.TabIndex = 25;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 88);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(120, 21);
			this.label21.TabIndex = 23;
			this.label21.Text = "Zahlungsart";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 120);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(120, 21);
			this.label22.TabIndex = 24;
			this.label22.Text = "Zahlungsbedingung";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 56);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(120, 21);
			this.label14.TabIndex = 20;
			this.label14.Text = "Kostenträger";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 24);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 21);
			this.label13.TabIndex = 19;
			this.label13.Text = "Kostenstelle";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKTREK
			// 
			this.ucKTREK.KSTNummer = "";
			this.ucKTREK.KSTValidieren = true;
			this.ucKTREK.Location = new System.Drawing.Point(136, 56);
			this.ucKTREK.Name = "ucKTREK";
			this.ucKTREK.Size = new System.Drawing.Size(336, 21);
			this.ucKTREK.TabIndex = 18;
			this.ucKTREK.TextBoxVisible = true;
			this.ucKTREK.Typ = null;
			// 
			// ucKSTEK
			// 
			this.ucKSTEK.KSTNummer = "";
			this.ucKSTEK.KSTValidieren = true;
			this.ucKSTEK.Location = new System.Drawing.Point(136, 24);
			this.ucKSTEK.Name = "ucKSTEK";
			this.ucKSTEK.Size = new System.Drawing.Size(336, 21);
			this.ucKSTEK.TabIndex = 17;
			this.ucKSTEK.TextBoxVisible = true;
			this.ucKSTEK.Typ = null;
			// 
			// gbEKFristen
			// 
			this.gbEKFristen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbEKFristen.Controls.Add(this.zephirLabel5);
			this.gbEKFristen.Controls.Add(this.tbLiefererinnerungEinkauf);
			this.gbEKFristen.Controls.Add(this.cbLiefererinnerungEinkauf);
			this.gbEKFristen.Controls.Add(this.zephirLabel2);
			this.gbEKFristen.Controls.Add(this.tbPreisanfrageWiederforlageFrist);
			this.gbEKFristen.Controls.Add(this.cbPreisanfrageWiedervorlagefrist);
			this.gbEKFristen.Controls.Add(this.tbEKLieferzeitpuffer);
			this.gbEKFristen.Controls.Add(this.label35);
			this.gbEKFristen.Controls.Add(this.cbEKLieferzeitpuffer);
			this.gbEKFristen.Controls.Add(this.label6);
			this.gbEKFristen.Controls.Add(this.tbLiefervorlaufzeit);
			this.gbEKFristen.Controls.Add(this.cbLiefervorlaufzeit);
			this.gbEKFristen.Controls.Add(this.label29);
			this.gbEKFristen.Controls.Add(this.tbEKLieferfrist);
			this.gbEKFristen.Controls.Add(this.cbEKLieferfrist);
			this.gbEKFristen.Controls.Add(this.label1);
			this.gbEKFristen.Controls.Add(this.tbBestellbestätigungsfrist);
			this.gbEKFristen.Controls.Add(this.cbBestellbestätigungsfrist);
			this.gbEKFristen.Controls.Add(this.label3);
			this.gbEKFristen.Controls.Add(this.tbPreisanfragefrist);
			this.gbEKFristen.Controls.Add(this.cbPreisanfragefrist);
			this.gbEKFristen.Controls.Add(this.label7);
			this.gbEKFristen.Controls.Add(this.tbEinlagerungsfrist);
			this.gbEKFristen.Controls.Add(this.cbEinlagerungsfrist);
			this.gbEKFristen.Location = new System.Drawing.Point(0, 128);
			this.gbEKFristen.Name = "gbEKFristen";
			this.gbEKFristen.Size = new System.Drawing.Size(918, 184);
			this.gbEKFristen.TabIndex = 0;
			this.gbEKFristen.TabStop = false;
			this.gbEKFristen.Text = " Fristen";
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Location = new System.Drawing.Point(675, 48);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(89, 21);
			this.zephirLabel5.TabIndex = 31;
			this.zephirLabel5.Text = "Tage";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLiefererinnerungEinkauf
			// 
			this.tbLiefererinnerungEinkauf.Location = new System.Drawing.Point(640, 47);
			this.tbLiefererinnerungEinkauf.MaxLength = 32767;
			this.tbLiefererinnerungEinkauf.Name = "tbLiefererinnerungEinkauf";
			this.tbLiefererinnerungEinkauf.Size = new System.Drawing.Size(29, 21);
			this.tbLiefererinnerungEinkauf.TabIndex = 30;
			this.tbLiefererinnerungEinkauf.Value = 1;
			// 
			// cbLiefererinnerungEinkauf
			// 
			this.cbLiefererinnerungEinkauf.Location = new System.Drawing.Point(394, 48);
			this.cbLiefererinnerungEinkauf.Name = "cbLiefererinnerungEinkauf";
			this.cbLiefererinnerungEinkauf.Size = new System.Drawing.Size(240, 19);
			this.cbLiefererinnerungEinkauf.TabIndex = 29;
			this.cbLiefererinnerungEinkauf.Text = "Liefererinnerung vor Frist";
			this.cbLiefererinnerungEinkauf.UseVisualStyleBackColor = true;
			this.cbLiefererinnerungEinkauf.CheckedChanged += new System.EventHandler(this.cbLiefererinnerungEinkauf_CheckedChanged);
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(675, 23);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(89, 21);
			this.zephirLabel2.TabIndex = 28;
			this.zephirLabel2.Text = "Tage";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPreisanfrageWiederforlageFrist
			// 
			this.tbPreisanfrageWiederforlageFrist.Location = new System.Drawing.Point(640, 23);
			this.tbPreisanfrageWiederforlageFrist.MaxLength = 11;
			this.tbPreisanfrageWiederforlageFrist.Name = "tbPreisanfrageWiederforlageFrist";
			this.tbPreisanfrageWiederforlageFrist.Size = new System.Drawing.Size(29, 21);
			this.tbPreisanfrageWiederforlageFrist.TabIndex = 27;
			this.tbPreisanfrageWiederforlageFrist.Value = 1;
			// 
			// cbPreisanfrageWiedervorlagefrist
			// 
			this.cbPreisanfrageWiedervorlagefrist.Location = new System.Drawing.Point(394, 23);
			this.cbPreisanfrageWiedervorlagefrist.Name = "cbPreisanfrageWiedervorlagefrist";
			this.cbPreisanfrageWiedervorlagefrist.Size = new System.Drawing.Size(240, 19);
			this.cbPreisanfrageWiedervorlagefrist.TabIndex = 26;
			this.cbPreisanfrageWiedervorlagefrist.Text = "Wiedervorlage PA";
			this.cbPreisanfrageWiedervorlagefrist.UseVisualStyleBackColor = true;
			this.cbPreisanfrageWiedervorlagefrist.CheckedChanged += new System.EventHandler(this.cbPreisanfrageWiedervorlagefrist_CheckedChanged);
			// 
			// tbEKLieferzeitpuffer
			// 
			this.tbEKLieferzeitpuffer.BackColor = System.Drawing.SystemColors.Window;
			this.tbEKLieferzeitpuffer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEKLieferzeitpuffer.Location = new System.Drawing.Point(295, 143);
			this.tbEKLieferzeitpuffer.MaxLength = 3;
			this.tbEKLieferzeitpuffer.MaxValue = 999;
			this.tbEKLieferzeitpuffer.MinValue = 0;
			this.tbEKLieferzeitpuffer.Name = "tbEKLieferzeitpuffer";
			this.tbEKLieferzeitpuffer.Size = new System.Drawing.Size(29, 21);
			this.tbEKLieferzeitpuffer.TabIndex = 25;
			this.tbEKLieferzeitpuffer.Value = 1;
			this.tbEKLieferzeitpuffer.TextChanged += new System.EventHandler(this.tbEKLieferpufferzeit_TextChanged);
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(327, 143);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(58, 21);
			this.label35.TabIndex = 24;
			this.label35.Text = "Tage";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbEKLieferzeitpuffer
			// 
			this.cbEKLieferzeitpuffer.Location = new System.Drawing.Point(16, 144);
			this.cbEKLieferzeitpuffer.Name = "cbEKLieferzeitpuffer";
			this.cbEKLieferzeitpuffer.Size = new System.Drawing.Size(178, 21);
			this.cbEKLieferzeitpuffer.TabIndex = 23;
			this.cbEKLieferzeitpuffer.Text = "Lieferzeitpuffer";
			this.cbEKLieferzeitpuffer.CheckedChanged += new System.EventHandler(this.cbEKLieferpufferzeit_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(327, 119);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 21);
			this.label6.TabIndex = 22;
			this.label6.Text = "Tage";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLiefervorlaufzeit
			// 
			this.tbLiefervorlaufzeit.BackColor = System.Drawing.SystemColors.Window;
			this.tbLiefervorlaufzeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLiefervorlaufzeit.Location = new System.Drawing.Point(295, 119);
			this.tbLiefervorlaufzeit.MaxLength = 3;
			this.tbLiefervorlaufzeit.MaxValue = 999;
			this.tbLiefervorlaufzeit.MinValue = 0;
			this.tbLiefervorlaufzeit.Name = "tbLiefervorlaufzeit";
			this.tbLiefervorlaufzeit.Size = new System.Drawing.Size(29, 21);
			this.tbLiefervorlaufzeit.TabIndex = 21;
			this.tbLiefervorlaufzeit.Value = 1;
			// 
			// cbLiefervorlaufzeit
			// 
			this.cbLiefervorlaufzeit.Location = new System.Drawing.Point(16, 120);
			this.cbLiefervorlaufzeit.Name = "cbLiefervorlaufzeit";
			this.cbLiefervorlaufzeit.Size = new System.Drawing.Size(178, 21);
			this.cbLiefervorlaufzeit.TabIndex = 20;
			this.cbLiefervorlaufzeit.Text = "Liefervorlaufzeit";
			this.cbLiefervorlaufzeit.CheckedChanged += new System.EventHandler(this.cbLiefervorlaufzeit_CheckedChanged);
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(327, 95);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(58, 21);
			this.label29.TabIndex = 19;
			this.label29.Text = "Tage";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEKLieferfrist
			// 
			this.tbEKLieferfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbEKLieferfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEKLieferfrist.Location = new System.Drawing.Point(295, 95);
			this.tbEKLieferfrist.MaxLength = 3;
			this.tbEKLieferfrist.MaxValue = 999;
			this.tbEKLieferfrist.MinValue = 0;
			this.tbEKLieferfrist.Name = "tbEKLieferfrist";
			this.tbEKLieferfrist.Size = new System.Drawing.Size(29, 21);
			this.tbEKLieferfrist.TabIndex = 18;
			this.tbEKLieferfrist.Value = 1;
			// 
			// cbEKLieferfrist
			// 
			this.cbEKLieferfrist.Location = new System.Drawing.Point(16, 96);
			this.cbEKLieferfrist.Name = "cbEKLieferfrist";
			this.cbEKLieferfrist.Size = new System.Drawing.Size(178, 21);
			this.cbEKLieferfrist.TabIndex = 17;
			this.cbEKLieferfrist.Text = "Lieferfrist";
			this.cbEKLieferfrist.CheckedChanged += new System.EventHandler(this.cbEKLieferfrist_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(327, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 21);
			this.label1.TabIndex = 15;
			this.label1.Text = "Tage";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBestellbestätigungsfrist
			// 
			this.tbBestellbestätigungsfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbBestellbestätigungsfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBestellbestätigungsfrist.Location = new System.Drawing.Point(295, 47);
			this.tbBestellbestätigungsfrist.MaxLength = 3;
			this.tbBestellbestätigungsfrist.MaxValue = 999;
			this.tbBestellbestätigungsfrist.MinValue = 0;
			this.tbBestellbestätigungsfrist.Name = "tbBestellbestätigungsfrist";
			this.tbBestellbestätigungsfrist.Size = new System.Drawing.Size(29, 21);
			this.tbBestellbestätigungsfrist.TabIndex = 11;
			this.tbBestellbestätigungsfrist.Value = 1;
			// 
			// cbBestellbestätigungsfrist
			// 
			this.cbBestellbestätigungsfrist.Location = new System.Drawing.Point(16, 48);
			this.cbBestellbestätigungsfrist.Name = "cbBestellbestätigungsfrist";
			this.cbBestellbestätigungsfrist.Size = new System.Drawing.Size(178, 21);
			this.cbBestellbestätigungsfrist.TabIndex = 5;
			this.cbBestellbestätigungsfrist.Text = "Auftragsbestätigungsfrist";
			this.cbBestellbestätigungsfrist.CheckedChanged += new System.EventHandler(this.cbBestellbestätigungsfrist_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(327, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(58, 21);
			this.label3.TabIndex = 16;
			this.label3.Text = "Tage";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPreisanfragefrist
			// 
			this.tbPreisanfragefrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbPreisanfragefrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPreisanfragefrist.Location = new System.Drawing.Point(295, 23);
			this.tbPreisanfragefrist.MaxLength = 3;
			this.tbPreisanfragefrist.MaxValue = 999;
			this.tbPreisanfragefrist.MinValue = 0;
			this.tbPreisanfragefrist.Name = "tbPreisanfragefrist";
			this.tbPreisanfragefrist.Size = new System.Drawing.Size(29, 21);
			this.tbPreisanfragefrist.TabIndex = 9;
			this.tbPreisanfragefrist.Value = 1;
			// 
			// cbPreisanfragefrist
			// 
			this.cbPreisanfragefrist.Location = new System.Drawing.Point(16, 24);
			this.cbPreisanfragefrist.Name = "cbPreisanfragefrist";
			this.cbPreisanfragefrist.Size = new System.Drawing.Size(180, 21);
			this.cbPreisanfragefrist.TabIndex = 6;
			this.cbPreisanfragefrist.Text = "Preisanfragefrist";
			this.cbPreisanfragefrist.CheckedChanged += new System.EventHandler(this.cbPreisanfragefrist_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(327, 71);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(58, 21);
			this.label7.TabIndex = 13;
			this.label7.Text = "Tage";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinlagerungsfrist
			// 
			this.tbEinlagerungsfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbEinlagerungsfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinlagerungsfrist.Location = new System.Drawing.Point(295, 71);
			this.tbEinlagerungsfrist.MaxLength = 3;
			this.tbEinlagerungsfrist.MaxValue = 999;
			this.tbEinlagerungsfrist.MinValue = 0;
			this.tbEinlagerungsfrist.Name = "tbEinlagerungsfrist";
			this.tbEinlagerungsfrist.Size = new System.Drawing.Size(29, 21);
			this.tbEinlagerungsfrist.TabIndex = 10;
			this.tbEinlagerungsfrist.Value = 1;
			// 
			// cbEinlagerungsfrist
			// 
			this.cbEinlagerungsfrist.Location = new System.Drawing.Point(16, 72);
			this.cbEinlagerungsfrist.Name = "cbEinlagerungsfrist";
			this.cbEinlagerungsfrist.Size = new System.Drawing.Size(178, 21);
			this.cbEinlagerungsfrist.TabIndex = 8;
			this.cbEinlagerungsfrist.Text = "Einlagerungsfrist";
			this.cbEinlagerungsfrist.CheckedChanged += new System.EventHandler(this.cbEinlagerungsfrist_CheckedChanged);
			// 
			// tabPageDruck
			// 
			this.tabPageDruck.Controls.Add(this.panel3);
			this.tabPageDruck.Controls.Add(this.gbAuswahlBelegtyp);
			this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
			this.tabPageDruck.Name = "tabPageDruck";
			this.tabPageDruck.Size = new System.Drawing.Size(926, 603);
			this.tabPageDruck.TabIndex = 3;
			this.tabPageDruck.Text = "Druckparameter";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel1);
			this.panel3.Controls.Add(this.gbBelegposvoreinst);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(201, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(725, 603);
			this.panel3.TabIndex = 8;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbBelegfußtext);
			this.panel1.Controls.Add(this.gbBelegkopfvoreinst);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(214, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(511, 603);
			this.panel1.TabIndex = 14;
			// 
			// gbBelegfußtext
			// 
			this.gbBelegfußtext.Controls.Add(this.tabSprachen);
			this.gbBelegfußtext.Controls.Add(this.ucBelegfußtext);
			this.gbBelegfußtext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBelegfußtext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbBelegfußtext.Location = new System.Drawing.Point(0, 205);
			this.gbBelegfußtext.Name = "gbBelegfußtext";
			this.gbBelegfußtext.Size = new System.Drawing.Size(511, 398);
			this.gbBelegfußtext.TabIndex = 14;
			this.gbBelegfußtext.TabStop = false;
			this.gbBelegfußtext.Text = "Belegfußtext";
			// 
			// tabSprachen
			// 
			this.tabSprachen.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabSprachen.ControlGuid = new System.Guid("a4e3c6aa-f7c3-41a6-b5de-23b6456a4962");
			this.tabSprachen.Controls.Add(this.tabPage9);
			this.tabSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachen.ItemSize = new System.Drawing.Size(52, 18);
			this.tabSprachen.Location = new System.Drawing.Point(3, 17);
			this.tabSprachen.MehrsprachenText = null;
			this.tabSprachen.Name = "tabSprachen";
			this.tabSprachen.PaletteMehrsprache = null;
			this.tabSprachen.Protected = false;
			this.tabSprachen.SelectedIndex = 0;
			this.tabSprachen.Size = new System.Drawing.Size(505, 209);
			this.tabSprachen.TabIndex = 48;
			this.tabSprachen.Text = "MehrsprachenTextTab";
			this.tabSprachen.User = null;
			// 
			// tabPage9
			// 
			this.tabPage9.ImageIndex = 0;
			this.tabPage9.Location = new System.Drawing.Point(4, 22);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(497, 183);
			this.tabPage9.TabIndex = 0;
			this.tabPage9.Text = "Neu";
			this.tabPage9.Visible = false;
			// 
			// ucBelegfußtext
			// 
			this.ucBelegfußtext.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ucBelegfußtext.Location = new System.Drawing.Point(3, 226);
			this.ucBelegfußtext.Name = "ucBelegfußtext";
			this.ucBelegfußtext.Protected = false;
			this.ucBelegfußtext.Size = new System.Drawing.Size(505, 169);
			this.ucBelegfußtext.sprachID = 0;
			this.ucBelegfußtext.TabIndex = 47;
			this.ucBelegfußtext.Visible = false;
			// 
			// gbBelegkopfvoreinst
			// 
			this.gbBelegkopfvoreinst.Controls.Add(this.tbAbsenderName);
			this.gbBelegkopfvoreinst.Controls.Add(this.tbAbsenderEMail);
			this.gbBelegkopfvoreinst.Controls.Add(this.tbBelegbez);
			this.gbBelegkopfvoreinst.Controls.Add(this.ucBelegkopfDruckparameter);
			this.gbBelegkopfvoreinst.Controls.Add(this.zephirLabel4);
			this.gbBelegkopfvoreinst.Controls.Add(this.zephirLabel1);
			this.gbBelegkopfvoreinst.Controls.Add(this.zephirLabel3);
			this.gbBelegkopfvoreinst.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbBelegkopfvoreinst.Location = new System.Drawing.Point(0, 0);
			this.gbBelegkopfvoreinst.Name = "gbBelegkopfvoreinst";
			this.gbBelegkopfvoreinst.Size = new System.Drawing.Size(511, 205);
			this.gbBelegkopfvoreinst.TabIndex = 13;
			this.gbBelegkopfvoreinst.TabStop = false;
			this.gbBelegkopfvoreinst.Text = " Belegkopfvoreinstellungen";
			// 
			// tbAbsenderName
			// 
			this.tbAbsenderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAbsenderName.BackColor = System.Drawing.SystemColors.Window;
			this.tbAbsenderName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbsenderName.Location = new System.Drawing.Point(184, 149);
			this.tbAbsenderName.MaxLength = 32767;
			this.tbAbsenderName.Name = "tbAbsenderName";
			this.tbAbsenderName.Size = new System.Drawing.Size(319, 21);
			this.tbAbsenderName.TabIndex = 52;
			// 
			// tbAbsenderEMail
			// 
			this.tbAbsenderEMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAbsenderEMail.BackColor = System.Drawing.SystemColors.Window;
			this.tbAbsenderEMail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbsenderEMail.Location = new System.Drawing.Point(184, 173);
			this.tbAbsenderEMail.MaxLength = 32767;
			this.tbAbsenderEMail.Name = "tbAbsenderEMail";
			this.tbAbsenderEMail.Size = new System.Drawing.Size(319, 21);
			this.tbAbsenderEMail.TabIndex = 53;
			// 
			// tbBelegbez
			// 
			this.tbBelegbez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBelegbez.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegbez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegbez.Location = new System.Drawing.Point(184, 125);
			this.tbBelegbez.MaxLength = 32767;
			this.tbBelegbez.Name = "tbBelegbez";
			this.tbBelegbez.Size = new System.Drawing.Size(319, 21);
			this.tbBelegbez.TabIndex = 51;
			// 
			// ucBelegkopfDruckparameter
			// 
			this.ucBelegkopfDruckparameter.BackColor = System.Drawing.SystemColors.Control;
			this.ucBelegkopfDruckparameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ucBelegkopfDruckparameter.CheckOnClick = true;
			this.ucBelegkopfDruckparameter.ColumnWidth = 200;
			this.ucBelegkopfDruckparameter.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucBelegkopfDruckparameter.IntegralHeight = false;
			this.ucBelegkopfDruckparameter.Location = new System.Drawing.Point(3, 17);
			this.ucBelegkopfDruckparameter.MultiColumn = true;
			this.ucBelegkopfDruckparameter.Name = "ucBelegkopfDruckparameter";
			this.ucBelegkopfDruckparameter.Protected = false;
			this.ucBelegkopfDruckparameter.Size = new System.Drawing.Size(505, 105);
			this.ucBelegkopfDruckparameter.TabIndex = 0;
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(6, 149);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(175, 21);
			this.zephirLabel4.TabIndex = 56;
			this.zephirLabel4.Text = "Name Absender (opt.)";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(6, 125);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(175, 21);
			this.zephirLabel1.TabIndex = 53;
			this.zephirLabel1.Text = "neue Belegbezeichnung (opt.)";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(6, 173);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(175, 21);
			this.zephirLabel3.TabIndex = 54;
			this.zephirLabel3.Text = "E-Mail-Adr. Absender (opt.)";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbBelegposvoreinst
			// 
			this.gbBelegposvoreinst.Controls.Add(this.ucDruckEinstellungen);
			this.gbBelegposvoreinst.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbBelegposvoreinst.Location = new System.Drawing.Point(0, 0);
			this.gbBelegposvoreinst.Name = "gbBelegposvoreinst";
			this.gbBelegposvoreinst.Size = new System.Drawing.Size(214, 603);
			this.gbBelegposvoreinst.TabIndex = 11;
			this.gbBelegposvoreinst.TabStop = false;
			this.gbBelegposvoreinst.Text = "Belegpositionsvoreinstellungen";
			// 
			// ucDruckEinstellungen
			// 
			this.ucDruckEinstellungen.AutoScroll = true;
			this.ucDruckEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucDruckEinstellungen.Location = new System.Drawing.Point(3, 17);
			this.ucDruckEinstellungen.Name = "ucDruckEinstellungen";
			this.ucDruckEinstellungen.Protected = false;
			this.ucDruckEinstellungen.Size = new System.Drawing.Size(208, 583);
			this.ucDruckEinstellungen.TabIndex = 6;
			// 
			// gbAuswahlBelegtyp
			// 
			this.gbAuswahlBelegtyp.Controls.Add(this.lbBelege);
			this.gbAuswahlBelegtyp.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbAuswahlBelegtyp.Location = new System.Drawing.Point(0, 0);
			this.gbAuswahlBelegtyp.Name = "gbAuswahlBelegtyp";
			this.gbAuswahlBelegtyp.Size = new System.Drawing.Size(201, 603);
			this.gbAuswahlBelegtyp.TabIndex = 7;
			this.gbAuswahlBelegtyp.TabStop = false;
			this.gbAuswahlBelegtyp.Text = "Belegtypenauswahl";
			// 
			// lbBelege
			// 
			this.lbBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbBelege.ItemHeight = 15;
			this.lbBelege.Location = new System.Drawing.Point(3, 17);
			this.lbBelege.Name = "lbBelege";
			this.lbBelege.Protected = false;
			this.lbBelege.Size = new System.Drawing.Size(195, 583);
			this.lbBelege.TabIndex = 0;
			this.lbBelege.SelectedIndexChanged += new System.EventHandler(this.lbBelege_SelectedIndexChanged);
			// 
			// tabElektronischeRechnung
			// 
			this.tabElektronischeRechnung.BackColor = System.Drawing.SystemColors.Control;
			this.tabElektronischeRechnung.Controls.Add(this.gbWebservice);
			this.tabElektronischeRechnung.Controls.Add(this.gbVersandArt);
			this.tabElektronischeRechnung.Controls.Add(this.gbSoftwareLieferant);
			this.tabElektronischeRechnung.Controls.Add(this.gbElekAllgemein);
			this.tabElektronischeRechnung.Location = new System.Drawing.Point(4, 24);
			this.tabElektronischeRechnung.Name = "tabElektronischeRechnung";
			this.tabElektronischeRechnung.Padding = new System.Windows.Forms.Padding(3);
			this.tabElektronischeRechnung.Size = new System.Drawing.Size(926, 603);
			this.tabElektronischeRechnung.TabIndex = 4;
			this.tabElektronischeRechnung.Text = "Elektronische Rechnung";
			// 
			// gbWebservice
			// 
			this.gbWebservice.Controls.Add(this.buBenutzerPW);
			this.gbWebservice.Controls.Add(this.tbBenutzerPW);
			this.gbWebservice.Controls.Add(this.tbBenutzername);
			this.gbWebservice.Controls.Add(this.lBenutzerpasswort);
			this.gbWebservice.Controls.Add(this.lBenutzername);
			this.gbWebservice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbWebservice.Location = new System.Drawing.Point(3, 335);
			this.gbWebservice.Name = "gbWebservice";
			this.gbWebservice.Size = new System.Drawing.Size(920, 265);
			this.gbWebservice.TabIndex = 15;
			this.gbWebservice.TabStop = false;
			this.gbWebservice.Text = "Webservice";
			// 
			// buBenutzerPW
			// 
			this.buBenutzerPW.Image = ((System.Drawing.Image)(resources.GetObject("buBenutzerPW.Image")));
			this.buBenutzerPW.Location = new System.Drawing.Point(887, 52);
			this.buBenutzerPW.Name = "buBenutzerPW";
			this.buBenutzerPW.Size = new System.Drawing.Size(25, 21);
			this.buBenutzerPW.TabIndex = 57;
			this.buBenutzerPW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buBenutzerPW_MouseDown);
			this.buBenutzerPW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buBenutzerPW_MouseUp);
			// 
			// tbBenutzerPW
			// 
			this.tbBenutzerPW.BackColor = System.Drawing.SystemColors.Window;
			this.tbBenutzerPW.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBenutzerPW.Location = new System.Drawing.Point(184, 52);
			this.tbBenutzerPW.MaxLength = 32767;
			this.tbBenutzerPW.Name = "tbBenutzerPW";
			this.tbBenutzerPW.PasswordChar = '*';
			this.tbBenutzerPW.Size = new System.Drawing.Size(703, 21);
			this.tbBenutzerPW.TabIndex = 52;
			// 
			// tbBenutzername
			// 
			this.tbBenutzername.BackColor = System.Drawing.SystemColors.Window;
			this.tbBenutzername.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBenutzername.Location = new System.Drawing.Point(184, 24);
			this.tbBenutzername.MaxLength = 32767;
			this.tbBenutzername.Name = "tbBenutzername";
			this.tbBenutzername.Size = new System.Drawing.Size(728, 21);
			this.tbBenutzername.TabIndex = 51;
			// 
			// lBenutzerpasswort
			// 
			this.lBenutzerpasswort.Location = new System.Drawing.Point(6, 52);
			this.lBenutzerpasswort.Name = "lBenutzerpasswort";
			this.lBenutzerpasswort.Size = new System.Drawing.Size(175, 21);
			this.lBenutzerpasswort.TabIndex = 56;
			this.lBenutzerpasswort.Text = "Kennwort";
			this.lBenutzerpasswort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lBenutzername
			// 
			this.lBenutzername.Location = new System.Drawing.Point(6, 24);
			this.lBenutzername.Name = "lBenutzername";
			this.lBenutzername.Size = new System.Drawing.Size(175, 21);
			this.lBenutzername.TabIndex = 53;
			this.lBenutzername.Text = "Benutzername";
			this.lBenutzername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbVersandArt
			// 
			this.gbVersandArt.Controls.Add(this.tbPfad);
			this.gbVersandArt.Controls.Add(this.buPfadSuchen);
			this.gbVersandArt.Controls.Add(this.lVerzeichnis);
			this.gbVersandArt.Controls.Add(this.raWebService);
			this.gbVersandArt.Controls.Add(this.raDatei);
			this.gbVersandArt.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbVersandArt.Location = new System.Drawing.Point(3, 253);
			this.gbVersandArt.Name = "gbVersandArt";
			this.gbVersandArt.Size = new System.Drawing.Size(920, 82);
			this.gbVersandArt.TabIndex = 10;
			this.gbVersandArt.TabStop = false;
			this.gbVersandArt.Text = "Versandart";
			// 
			// tbPfad
			// 
			this.tbPfad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPfad.Location = new System.Drawing.Point(596, 16);
			this.tbPfad.MaxLength = 32767;
			this.tbPfad.Name = "tbPfad";
			this.tbPfad.Protected = true;
			this.tbPfad.ReadOnly = true;
			this.tbPfad.Size = new System.Drawing.Size(298, 21);
			this.tbPfad.TabIndex = 48;
			this.tbPfad.TabStop = false;
			// 
			// buPfadSuchen
			// 
			this.buPfadSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buPfadSuchen.Image")));
			this.buPfadSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buPfadSuchen.Location = new System.Drawing.Point(894, 16);
			this.buPfadSuchen.Name = "buPfadSuchen";
			this.buPfadSuchen.Size = new System.Drawing.Size(19, 21);
			this.buPfadSuchen.TabIndex = 49;
			this.buPfadSuchen.Click += new System.EventHandler(this.buPfadSuchen_Click);
			// 
			// lVerzeichnis
			// 
			this.lVerzeichnis.Location = new System.Drawing.Point(432, 16);
			this.lVerzeichnis.Name = "lVerzeichnis";
			this.lVerzeichnis.Size = new System.Drawing.Size(158, 21);
			this.lVerzeichnis.TabIndex = 50;
			this.lVerzeichnis.Text = "Verzeichnis";
			this.lVerzeichnis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// raWebService
			// 
			this.raWebService.Location = new System.Drawing.Point(16, 50);
			this.raWebService.Name = "raWebService";
			this.raWebService.Size = new System.Drawing.Size(186, 21);
			this.raWebService.TabIndex = 3;
			this.raWebService.Text = "Webservice";
			this.raWebService.CheckedChanged += new System.EventHandler(this.raWebService_CheckedChanged);
			// 
			// raDatei
			// 
			this.raDatei.Location = new System.Drawing.Point(16, 24);
			this.raDatei.Name = "raDatei";
			this.raDatei.Size = new System.Drawing.Size(118, 21);
			this.raDatei.TabIndex = 2;
			this.raDatei.Text = "Datei";
			this.raDatei.CheckedChanged += new System.EventHandler(this.raDatei_CheckedChanged);
			// 
			// gbSoftwareLieferant
			// 
			this.gbSoftwareLieferant.Controls.Add(this.tbPräfix);
			this.gbSoftwareLieferant.Controls.Add(this.lPräfix);
			this.gbSoftwareLieferant.Controls.Add(this.tbLieferantennummerAuthorisiert);
			this.gbSoftwareLieferant.Controls.Add(this.lLieferantenummerautorisiert);
			this.gbSoftwareLieferant.Controls.Add(this.buSoftwarePW);
			this.gbSoftwareLieferant.Controls.Add(this.tbCITec);
			this.gbSoftwareLieferant.Controls.Add(this.tbSoftwarePin);
			this.gbSoftwareLieferant.Controls.Add(this.lCITec);
			this.gbSoftwareLieferant.Controls.Add(this.lSoftwarePin);
			this.gbSoftwareLieferant.Controls.Add(this.tbSoftwareNummer);
			this.gbSoftwareLieferant.Controls.Add(this.tbLieferantennummer);
			this.gbSoftwareLieferant.Controls.Add(this.zephirLabel6);
			this.gbSoftwareLieferant.Controls.Add(this.lLieferantnummer);
			this.gbSoftwareLieferant.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSoftwareLieferant.Location = new System.Drawing.Point(3, 62);
			this.gbSoftwareLieferant.Name = "gbSoftwareLieferant";
			this.gbSoftwareLieferant.Size = new System.Drawing.Size(920, 191);
			this.gbSoftwareLieferant.TabIndex = 14;
			this.gbSoftwareLieferant.TabStop = false;
			this.gbSoftwareLieferant.Text = "Softwarelieferant";
			// 
			// tbPräfix
			// 
			this.tbPräfix.BackColor = System.Drawing.SystemColors.Window;
			this.tbPräfix.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPräfix.Location = new System.Drawing.Point(184, 157);
			this.tbPräfix.MaxLength = 32767;
			this.tbPräfix.Name = "tbPräfix";
			this.tbPräfix.Size = new System.Drawing.Size(728, 21);
			this.tbPräfix.TabIndex = 64;
			this.toolTip.SetToolTip(this.tbPräfix, "technischer Code");
			// 
			// lPräfix
			// 
			this.lPräfix.Location = new System.Drawing.Point(8, 157);
			this.lPräfix.Name = "lPräfix";
			this.lPräfix.Size = new System.Drawing.Size(175, 21);
			this.lPräfix.TabIndex = 65;
			this.lPräfix.Text = "Präfix Rechnungsnummer";
			this.lPräfix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLieferantennummerAuthorisiert
			// 
			this.tbLieferantennummerAuthorisiert.BackColor = System.Drawing.SystemColors.Window;
			this.tbLieferantennummerAuthorisiert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLieferantennummerAuthorisiert.Location = new System.Drawing.Point(184, 52);
			this.tbLieferantennummerAuthorisiert.MaxLength = 32767;
			this.tbLieferantennummerAuthorisiert.Name = "tbLieferantennummerAuthorisiert";
			this.tbLieferantennummerAuthorisiert.Size = new System.Drawing.Size(728, 21);
			this.tbLieferantennummerAuthorisiert.TabIndex = 62;
			// 
			// lLieferantenummerautorisiert
			// 
			this.lLieferantenummerautorisiert.Location = new System.Drawing.Point(8, 52);
			this.lLieferantenummerautorisiert.Name = "lLieferantenummerautorisiert";
			this.lLieferantenummerautorisiert.Size = new System.Drawing.Size(175, 21);
			this.lLieferantenummerautorisiert.TabIndex = 63;
			this.lLieferantenummerautorisiert.Text = "author. Lieferantennr.";
			this.lLieferantenummerautorisiert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buSoftwarePW
			// 
			this.buSoftwarePW.Image = ((System.Drawing.Image)(resources.GetObject("buSoftwarePW.Image")));
			this.buSoftwarePW.Location = new System.Drawing.Point(887, 105);
			this.buSoftwarePW.Name = "buSoftwarePW";
			this.buSoftwarePW.Size = new System.Drawing.Size(25, 21);
			this.buSoftwarePW.TabIndex = 61;
			this.buSoftwarePW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buSoftwarePW_MouseDown);
			this.buSoftwarePW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buSoftwarePW_MouseUp);
			// 
			// tbCITec
			// 
			this.tbCITec.BackColor = System.Drawing.SystemColors.Window;
			this.tbCITec.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbCITec.Location = new System.Drawing.Point(184, 131);
			this.tbCITec.MaxLength = 32767;
			this.tbCITec.Name = "tbCITec";
			this.tbCITec.Size = new System.Drawing.Size(728, 21);
			this.tbCITec.TabIndex = 58;
			this.toolTip.SetToolTip(this.tbCITec, "technischer Code");
			// 
			// tbSoftwarePin
			// 
			this.tbSoftwarePin.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoftwarePin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoftwarePin.Location = new System.Drawing.Point(184, 105);
			this.tbSoftwarePin.MaxLength = 32767;
			this.tbSoftwarePin.Name = "tbSoftwarePin";
			this.tbSoftwarePin.PasswordChar = '*';
			this.tbSoftwarePin.Size = new System.Drawing.Size(703, 21);
			this.tbSoftwarePin.TabIndex = 57;
			// 
			// lCITec
			// 
			this.lCITec.Location = new System.Drawing.Point(8, 131);
			this.lCITec.Name = "lCITec";
			this.lCITec.Size = new System.Drawing.Size(175, 21);
			this.lCITec.TabIndex = 60;
			this.lCITec.Text = "CITec";
			this.lCITec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lSoftwarePin
			// 
			this.lSoftwarePin.Location = new System.Drawing.Point(8, 105);
			this.lSoftwarePin.Name = "lSoftwarePin";
			this.lSoftwarePin.Size = new System.Drawing.Size(175, 21);
			this.lSoftwarePin.TabIndex = 59;
			this.lSoftwarePin.Text = "Software Pin";
			this.lSoftwarePin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSoftwareNummer
			// 
			this.tbSoftwareNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoftwareNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoftwareNummer.Location = new System.Drawing.Point(184, 77);
			this.tbSoftwareNummer.MaxLength = 32767;
			this.tbSoftwareNummer.Name = "tbSoftwareNummer";
			this.tbSoftwareNummer.Size = new System.Drawing.Size(728, 21);
			this.tbSoftwareNummer.TabIndex = 52;
			// 
			// tbLieferantennummer
			// 
			this.tbLieferantennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbLieferantennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLieferantennummer.Location = new System.Drawing.Point(184, 24);
			this.tbLieferantennummer.MaxLength = 32767;
			this.tbLieferantennummer.Name = "tbLieferantennummer";
			this.tbLieferantennummer.Size = new System.Drawing.Size(728, 21);
			this.tbLieferantennummer.TabIndex = 51;
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.Location = new System.Drawing.Point(8, 77);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(175, 21);
			this.zephirLabel6.TabIndex = 56;
			this.zephirLabel6.Text = "Softwarenummer";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lLieferantnummer
			// 
			this.lLieferantnummer.Location = new System.Drawing.Point(8, 24);
			this.lLieferantnummer.Name = "lLieferantnummer";
			this.lLieferantnummer.Size = new System.Drawing.Size(175, 21);
			this.lLieferantnummer.TabIndex = 53;
			this.lLieferantnummer.Text = "Lieferantennr.";
			this.lLieferantnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbElekAllgemein
			// 
			this.gbElekAllgemein.Controls.Add(this.ucERechnungFormular);
			this.gbElekAllgemein.Controls.Add(this.laDruckFormular);
			this.gbElekAllgemein.Controls.Add(this.cobElektronischeRechnung);
			this.gbElekAllgemein.Controls.Add(this.zephirLabel7);
			this.gbElekAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbElekAllgemein.Location = new System.Drawing.Point(3, 3);
			this.gbElekAllgemein.Name = "gbElekAllgemein";
			this.gbElekAllgemein.Size = new System.Drawing.Size(920, 59);
			this.gbElekAllgemein.TabIndex = 16;
			this.gbElekAllgemein.TabStop = false;
			this.gbElekAllgemein.Text = " Allgemein";
			// 
			// ucERechnungFormular
			// 
			this.ucERechnungFormular.FormularFilter = 0;
			this.ucERechnungFormular.FormularID = 0;
			this.ucERechnungFormular.Location = new System.Drawing.Point(596, 24);
			this.ucERechnungFormular.Name = "ucERechnungFormular";
			this.ucERechnungFormular.Protected = true;
			this.ucERechnungFormular.Size = new System.Drawing.Size(316, 21);
			this.ucERechnungFormular.TabIndex = 11;
			this.ucERechnungFormular.TabStop = false;
			// 
			// laDruckFormular
			// 
			this.laDruckFormular.Location = new System.Drawing.Point(448, 24);
			this.laDruckFormular.Name = "laDruckFormular";
			this.laDruckFormular.Size = new System.Drawing.Size(142, 21);
			this.laDruckFormular.TabIndex = 10;
			this.laDruckFormular.Text = "Formular";
			this.laDruckFormular.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobElektronischeRechnung
			// 
			this.cobElektronischeRechnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobElektronischeRechnung.FormattingEnabled = true;
			this.cobElektronischeRechnung.Location = new System.Drawing.Point(184, 24);
			this.cobElektronischeRechnung.Name = "cobElektronischeRechnung";
			this.cobElektronischeRechnung.SelectedID = 0;
			this.cobElektronischeRechnung.Size = new System.Drawing.Size(160, 23);
			this.cobElektronischeRechnung.TabIndex = 9;
			this.toolTip.SetToolTip(this.cobElektronischeRechnung, "Bei Überführung von Auftrag in Lieferschein oder Rüstschein kann die Entnahmestra" +
        "tegie festgelegt werden.");
			this.cobElektronischeRechnung.SelectedIndexChanged += new System.EventHandler(this.cobElektronischeRechnung_SelectedIndexChanged);
			// 
			// zephirLabel7
			// 
			this.zephirLabel7.Location = new System.Drawing.Point(8, 24);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(135, 20);
			this.zephirLabel7.TabIndex = 8;
			this.zephirLabel7.Text = "Art";
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(244, 150);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(16, 21);
			this.label53.TabIndex = 28;
			this.label53.Text = "%";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEnergiezuschlag
			// 
			this.tbEnergiezuschlag.BackColor = System.Drawing.SystemColors.Window;
			this.tbEnergiezuschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEnergiezuschlag.Location = new System.Drawing.Point(136, 150);
			this.tbEnergiezuschlag.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.tbEnergiezuschlag.MinValue = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
			this.tbEnergiezuschlag.Name = "tbEnergiezuschlag";
			this.tbEnergiezuschlag.Size = new System.Drawing.Size(106, 21);
			this.tbEnergiezuschlag.TabIndex = 27;
			this.toolTip.SetToolTip(this.tbEnergiezuschlag, "Materialsteuerungszuschlag/ Energiekostenzuschlag (MTZ/ETZ)");
			this.tbEnergiezuschlag.Value = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			// 
			// lEnergiezuschlag
			// 
			this.lEnergiezuschlag.Location = new System.Drawing.Point(8, 150);
			this.lEnergiezuschlag.Name = "lEnergiezuschlag";
			this.lEnergiezuschlag.Size = new System.Drawing.Size(119, 21);
			this.lEnergiezuschlag.TabIndex = 26;
			this.lEnergiezuschlag.Text = "MTZ/ETZ";
			this.lEnergiezuschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WaWiEinrichtungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(934, 676);
			this.Controls.Add(this.tcFormular);
			this.MinimumSize = new System.Drawing.Size(950, 715);
			this.Name = "WaWiEinrichtungFormular";
			this.Text = "Einrichtung: Warenwirtschaft";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbAnzeige.ResumeLayout(false);
			this.gbPositionNeu.ResumeLayout(false);
			this.gbPositionNeu.PerformLayout();
			this.gbAuswertungsPeriode.ResumeLayout(false);
			this.gbAutoArchiv.ResumeLayout(false);
			this.gbAutoArchiv.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbPositionsnummernSchrittweite)).EndInit();
			this.tabPageVerkauf.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbVKBelegNeu.ResumeLayout(false);
			this.gbVertreter.ResumeLayout(false);
			this.gbVertreter.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.gbVKFristen.ResumeLayout(false);
			this.gbVKFristen.PerformLayout();
			this.tabPageEinkauf.ResumeLayout(false);
			this.gbEKBelegNeu.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.gbVoreinstellung.ResumeLayout(false);
			this.gbEKFristen.ResumeLayout(false);
			this.gbEKFristen.PerformLayout();
			this.tabPageDruck.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.gbBelegfußtext.ResumeLayout(false);
			this.tabSprachen.ResumeLayout(false);
			this.gbBelegkopfvoreinst.ResumeLayout(false);
			this.gbBelegkopfvoreinst.PerformLayout();
			this.gbBelegposvoreinst.ResumeLayout(false);
			this.gbAuswahlBelegtyp.ResumeLayout(false);
			this.tabElektronischeRechnung.ResumeLayout(false);
			this.gbWebservice.ResumeLayout(false);
			this.gbWebservice.PerformLayout();
			this.gbVersandArt.ResumeLayout(false);
			this.gbVersandArt.PerformLayout();
			this.gbSoftwareLieferant.ResumeLayout(false);
			this.gbSoftwareLieferant.PerformLayout();
			this.gbElekAllgemein.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
