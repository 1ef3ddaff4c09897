using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace BelegeModul
{
	partial class BelegEditFormularBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegEditFormularBase));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageAllgmein = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAbgeschlossen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panelGesamtwerte = new System.Windows.Forms.Panel();
            this.tbNettoGesamtwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBruttoGesamtwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbWährung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBruttoNetto = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.grpAllgemein = new System.Windows.Forms.GroupBox();
            this.buVorbelege = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.button1 = new System.Windows.Forms.Button();
            this.laBetreuer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBetreuer = new PersonalModul.PersonalPicker();
            this.tbBelegnummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.datebestFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.labestFällig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laFällig2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFirmenbez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBelegNummer = new WindowsControlLibrary.SpecialControls.LongIntTextBox();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.ucGeschäftspartner = new GeschäftspartnerModul.GeschäftspartnerPicker();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZahlungbedingungen = new FiBuModul.ZahlungsbedingungenPicker();
            this.tbLieferantAnsp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laBelegnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lbFällig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.laBelegnummer2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPageDruck = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grpBelegdruckEinstellungen = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ucBelegDruckeinstellungen = new DruckParameterControl();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.buPositionDown = new System.Windows.Forms.Button();
            this.buPositionUp = new System.Windows.Forms.Button();
            this.buNummerieren = new System.Windows.Forms.Button();
            this.label48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateAuftragsbestätigung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbAusgedruckt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBestätigt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpDruckEinstellungen = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ucDruckEinstellungen = new WindowsControlLibrary.Belege.DruckEinstellungenControl();
            this.tabPageLogistik = new System.Windows.Forms.TabPage();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLieferanschriften = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chAnsprechpartner = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chVersandInfo = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chTransportdienst = new System.Windows.Forms.ColumnHeader();
            this.chTransportArt = new System.Windows.Forms.ColumnHeader();
            this.chLieferbedingungen = new System.Windows.Forms.ColumnHeader();
            this.grpLogistik = new System.Windows.Forms.GroupBox();
            this.zlbVersendet = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVersendet = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateErstellt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateGeändert = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGewichtGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbRMA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbDirektlieferung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbObjektBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbNurKomplettlieferung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.ucDefaultLager = new LagerModul.LagerPicker();
            this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPageVerbuchungsschema = new System.Windows.Forms.TabPage();
            this.grpVerbuchungsschema = new System.Windows.Forms.GroupBox();
            this.panelSteuerschlüsselwerte = new System.Windows.Forms.Panel();
            this.tbStSchlGesamtwertNetto2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbStSchlGesamtwertBrutto1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStSchlGesamtwertNetto1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStSchlGesamtwertBrutto3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbStSchlGesamtwertBrutto2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbSteuerschlüsselbetrag1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSteuerschlüsselbetrag2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSteuerschlüsselbetrag3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label47 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStSchlGesamtwertNetto3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ucDefaultKostenstelle = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.ucDefaultKostenträger = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSteuerSchlüssel1 = new FiBuModul.SteuerschlüsselPicker();
            this.ucSteuerSchlüssel2 = new FiBuModul.SteuerschlüsselPicker();
            this.ucSteuerSchlüssel3 = new FiBuModul.SteuerschlüsselPicker();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucDefaultKostenstelle2 = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.ucDefaultKostenstelle3 = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.ucDefaultKostenträger2 = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.ucDefaultKostenträger3 = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.paVertreter = new System.Windows.Forms.Panel();
            this.laVertreter2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAnteilVertreter2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVertreterAnteil2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ucVertreter1 = new ProvisionsgruppenModul.VertreterPicker();
            this.ucVertreter2 = new ProvisionsgruppenModul.VertreterPicker();
            this.laVertreter1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label55 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPageFaktura = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panelSkonti = new System.Windows.Forms.Panel();
            this.tbSkontobetrag2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSkontobetrag1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbSkontiert2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSkontiert1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbVerbucht = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDATEVausgelagert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbRechnungErhalten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBezahlt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbWareErhalten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.panelKalkulation = new System.Windows.Forms.Panel();
            this.lbMarge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRohgewinnPos = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbPositionenAusgewählt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMargePos = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbRohgewinnPos = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbRohgewinn = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbMargePos = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPositionenAusgewählt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbMarge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRohgewinn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.gbAuftragswarscheinlichkeit = new System.Windows.Forms.Panel();
            this.lbAuftragswarscheinlichkeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAuftragswahrscheinlichkeit = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAngebotsstatus = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.gbProformaBetrag = new System.Windows.Forms.Panel();
            this.tbProformabetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbProformabetragProzent = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbWährung = new System.Windows.Forms.Panel();
            this.dateKurs = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobWährung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laPreisliste = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFakturahinweis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvFakturaHinweis = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBeleg = new System.Windows.Forms.ColumnHeader();
            this.chFakHinweis = new System.Windows.Forms.ColumnHeader();
            this.menuNeu = new System.Windows.Forms.ContextMenu();
            this.miArtikel = new System.Windows.Forms.MenuItem();
            this.miKatalogartikel = new System.Windows.Forms.MenuItem();
            this.miStückliste = new System.Windows.Forms.MenuItem();
            this.miText = new System.Windows.Forms.MenuItem();
            this.miBeistellung = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miFormatPosition = new System.Windows.Forms.MenuItem();
            this.miZeileEinfügen = new System.Windows.Forms.MenuItem();
            this.miArtikelEKPaktualisieren = new System.Windows.Forms.MenuItem();
            this.miVorbelegeKontextmenü = new System.Windows.Forms.MenuItem();
            this.itemMenu2 = new System.Windows.Forms.ContextMenu();
            this.miSeparator = new System.Windows.Forms.MenuItem();
            this.miBearbeiten2 = new System.Windows.Forms.MenuItem();
            this.miKopieAnzeigen = new System.Windows.Forms.MenuItem();
            this.miKopieren2 = new System.Windows.Forms.MenuItem();
            this.miLöschen2 = new System.Windows.Forms.MenuItem();
            this.miStaffelnEinfügenSeparator = new System.Windows.Forms.MenuItem();
            this.miStaffelnEinfügen = new System.Windows.Forms.MenuItem();
            this.miLieferdetailsSeparator = new System.Windows.Forms.MenuItem();
            this.miLieferdetails = new System.Windows.Forms.MenuItem();
            this.menuFunktionen = new System.Windows.Forms.ContextMenu();
            this.miAbschließen = new System.Windows.Forms.MenuItem();
            this.miVerfügbarkeit = new System.Windows.Forms.MenuItem();
            this.miArchiv = new System.Windows.Forms.MenuItem();
            this.miVorbelege = new System.Windows.Forms.MenuItem();
            this.miReparieren = new System.Windows.Forms.MenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ÜberführungsMenu = new System.Windows.Forms.ContextMenu();
            this.timerBelegDruckeinstellungen = new System.Windows.Forms.Timer(this.components);
            this.lvPositionen = new BelegeModul.BelegPositionenListView();
            this.tcFormular.SuspendLayout();
            this.tabPageAllgmein.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panelGesamtwerte.SuspendLayout();
            this.grpAllgemein.SuspendLayout();
            this.tabPageDruck.SuspendLayout();
            this.panel3.SuspendLayout();
            this.grpBelegdruckEinstellungen.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.grpDruckEinstellungen.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageLogistik.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.grpLogistik.SuspendLayout();
            this.tabPageVerbuchungsschema.SuspendLayout();
            this.grpVerbuchungsschema.SuspendLayout();
            this.panelSteuerschlüsselwerte.SuspendLayout();
            this.paVertreter.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panelSkonti.SuspendLayout();
            this.panelKalkulation.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbAuftragswarscheinlichkeit.SuspendLayout();
            this.gbProformaBetrag.SuspendLayout();
            this.gbWährung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(163, 638);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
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
            this.toolBar.Size = new System.Drawing.Size(1008, 50);
            this.toolBar.TabIndex = 0;
            // 
            // buÄnderungen
            // 
            this.buÄnderungen.Visible = true;
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.ToolTipText = "Bearbeitet eine markierte Position";
            // 
            // buBeenden
            // 
            this.buBeenden.ToolTipText = "Schließt das Fenster. Beleg wird automatisch gespeichert.";
            // 
            // buDrucken
            // 
            this.buDrucken.ToolTipText = "Druckt den Beleg aus";
            this.buDrucken.Visible = true;
            // 
            // buHilfe
            // 
            this.buHilfe.ToolTipText = "Zeigt das Hilfemenü an";
            // 
            // buKopieren
            // 
            this.buKopieren.ToolTipText = "Erstellt eine Kopie einer ausgewählten Position";
            this.buKopieren.Visible = true;
            // 
            // buLöschen
            // 
            this.buLöschen.ToolTipText = "Löscht die angewählte Position";
            // 
            // buNeu
            // 
            this.buNeu.ToolTipText = "Erstellt eine neue Position";
            // 
            // buSpeichern
            // 
            this.buSpeichern.ToolTipText = "Speichert den Beleg ab";
            this.buSpeichern.Visible = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Visible = false;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(269, 638);
            this.buErweitern.Size = new System.Drawing.Size(38, 24);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(58, 638);
            this.buOK.Size = new System.Drawing.Size(96, 24);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcFormular.ControlGuid = new System.Guid("95354a51-242f-4459-984f-b933a822caf6");
            this.tcFormular.Controls.Add(this.tabPageAllgmein);
            this.tcFormular.Controls.Add(this.tabPageDruck);
            this.tcFormular.Controls.Add(this.tabPageLogistik);
            this.tcFormular.Controls.Add(this.tabPageVerbuchungsschema);
            this.tcFormular.Controls.Add(this.tabPageFaktura);
            this.tcFormular.Location = new System.Drawing.Point(0, 52);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(1008, 264);
            this.tcFormular.TabIndex = 0;
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            // 
            // tabPageAllgmein
            // 
            this.tabPageAllgmein.Controls.Add(this.groupBox3);
            this.tabPageAllgmein.Controls.Add(this.grpAllgemein);
            this.tabPageAllgmein.Location = new System.Drawing.Point(4, 24);
            this.tabPageAllgmein.Name = "tabPageAllgmein";
            this.tabPageAllgmein.Size = new System.Drawing.Size(1000, 236);
            this.tabPageAllgmein.TabIndex = 0;
            this.tabPageAllgmein.Text = "Allgemein";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbVersion);
            this.groupBox3.Controls.Add(this.cbArchiv);
            this.groupBox3.Controls.Add(this.cbAbgeschlossen);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.panelGesamtwerte);
            this.groupBox3.Controls.Add(this.cobBruttoNetto);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 186);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(1000, 50);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(960, 16);
            this.tbVersion.MaxLength = 5;
            this.tbVersion.MaxValue = 10000;
            this.tbVersion.MinValue = 0;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ProtectedSperre = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(29, 21);
            this.tbVersion.TabIndex = 5;
            this.tbVersion.TabStop = false;
            this.toolTip.SetToolTip(this.tbVersion, "Die Version dieses Belegs. Die Version wird bei jeder Änderung des  Beleges autom" +
        "atisch erhöht.");
            // 
            // cbArchiv
            // 
            this.cbArchiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbArchiv.Location = new System.Drawing.Point(822, 17);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(86, 20);
            this.cbArchiv.TabIndex = 3;
            this.cbArchiv.Text = "Archivieren";
            this.toolTip.SetToolTip(this.cbArchiv, "Der Beleg ist archiviert und wird nur dann in der Belegliste angezeigt wenn \"Auch" +
        " Archivierte suchen\" eingestellt ist. Sie können diese Einstellung jederzeit wi" +
        "eder rückgängig machen.");
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbAbgeschlossen.Location = new System.Drawing.Point(704, 17);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Size = new System.Drawing.Size(114, 20);
            this.cbAbgeschlossen.TabIndex = 2;
            this.cbAbgeschlossen.Text = "Abgeschlossen";
            this.toolTip.SetToolTip(this.cbAbgeschlossen, "Setzen Sie dieses Häkchen wenn Sie den Beleg abschließen möchten. Danach kann der" +
        " Beleg solange nicht geändert werden bis der Haken wieder entfernt wurde.");
            this.cbAbgeschlossen.CheckedChanged += new System.EventHandler(this.cbAbgeschlossen_CheckedChanged);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(910, 16);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(52, 21);
            this.label26.TabIndex = 4;
            this.label26.Text = "Version";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelGesamtwerte
            // 
            this.panelGesamtwerte.Controls.Add(this.tbNettoGesamtwert);
            this.panelGesamtwerte.Controls.Add(this.tbSteuer);
            this.panelGesamtwerte.Controls.Add(this.tbBruttoGesamtwert);
            this.panelGesamtwerte.Controls.Add(this.tbWährung);
            this.panelGesamtwerte.Controls.Add(this.label10);
            this.panelGesamtwerte.Controls.Add(this.label9);
            this.panelGesamtwerte.Controls.Add(this.label33);
            this.panelGesamtwerte.Controls.Add(this.label35);
            this.panelGesamtwerte.Location = new System.Drawing.Point(8, 16);
            this.panelGesamtwerte.Name = "panelGesamtwerte";
            this.panelGesamtwerte.Size = new System.Drawing.Size(592, 24);
            this.panelGesamtwerte.TabIndex = 0;
            // 
            // tbNettoGesamtwert
            // 
            this.tbNettoGesamtwert.BackColor = System.Drawing.Color.Beige;
            this.tbNettoGesamtwert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNettoGesamtwert.Location = new System.Drawing.Point(208, 0);
            this.tbNettoGesamtwert.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbNettoGesamtwert.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbNettoGesamtwert.Name = "tbNettoGesamtwert";
            this.tbNettoGesamtwert.Protected = true;
            this.tbNettoGesamtwert.ReadOnly = true;
            this.tbNettoGesamtwert.Size = new System.Drawing.Size(94, 21);
            this.tbNettoGesamtwert.TabIndex = 3;
            this.tbNettoGesamtwert.TabStop = false;
            this.tbNettoGesamtwert.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbSteuer
            // 
            this.tbSteuer.BackColor = System.Drawing.Color.Beige;
            this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuer.Location = new System.Drawing.Point(352, 0);
            this.tbSteuer.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSteuer.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSteuer.Name = "tbSteuer";
            this.tbSteuer.Protected = true;
            this.tbSteuer.ReadOnly = true;
            this.tbSteuer.Size = new System.Drawing.Size(96, 21);
            this.tbSteuer.TabIndex = 5;
            this.tbSteuer.TabStop = false;
            this.tbSteuer.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbBruttoGesamtwert
            // 
            this.tbBruttoGesamtwert.BackColor = System.Drawing.Color.Beige;
            this.tbBruttoGesamtwert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBruttoGesamtwert.Location = new System.Drawing.Point(496, 0);
            this.tbBruttoGesamtwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBruttoGesamtwert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbBruttoGesamtwert.Name = "tbBruttoGesamtwert";
            this.tbBruttoGesamtwert.Protected = true;
            this.tbBruttoGesamtwert.ReadOnly = true;
            this.tbBruttoGesamtwert.Size = new System.Drawing.Size(94, 21);
            this.tbBruttoGesamtwert.TabIndex = 7;
            this.tbBruttoGesamtwert.TabStop = false;
            this.tbBruttoGesamtwert.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbWährung
            // 
            this.tbWährung.BackColor = System.Drawing.Color.Beige;
            this.tbWährung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWährung.Location = new System.Drawing.Point(88, 0);
            this.tbWährung.Name = "tbWährung";
            this.tbWährung.Protected = true;
            this.tbWährung.ReadOnly = true;
            this.tbWährung.Size = new System.Drawing.Size(72, 21);
            this.tbWährung.TabIndex = 1;
            this.tbWährung.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 21);
            this.label10.TabIndex = 0;
            this.label10.Text = "Währung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(312, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 21);
            this.label9.TabIndex = 4;
            this.label9.Text = "MwSt";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(456, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 21);
            this.label33.TabIndex = 6;
            this.label33.Text = "Brutto";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(168, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(43, 21);
            this.label35.TabIndex = 2;
            this.label35.Text = "Netto";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBruttoNetto
            // 
            this.cobBruttoNetto.BackColor = System.Drawing.SystemColors.Window;
            this.cobBruttoNetto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBruttoNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBruttoNetto.Location = new System.Drawing.Point(608, 15);
            this.cobBruttoNetto.Name = "cobBruttoNetto";
            this.cobBruttoNetto.Size = new System.Drawing.Size(88, 23);
            this.cobBruttoNetto.TabIndex = 1;
            this.toolTip.SetToolTip(this.cobBruttoNetto, "Stellt ein ob Preise in diesem Beleg in Brutto oder Netto eingeben und Angezeigt " +
        "werden");
            this.cobBruttoNetto.SelectedIndexChanged += new System.EventHandler(this.cobBruttoNetto_SelectedIndexChanged);
            // 
            // grpAllgemein
            // 
            this.grpAllgemein.Controls.Add(this.buVorbelege);
            this.grpAllgemein.Controls.Add(this.button1);
            this.grpAllgemein.Controls.Add(this.laBetreuer);
            this.grpAllgemein.Controls.Add(this.ucBetreuer);
            this.grpAllgemein.Controls.Add(this.tbBelegnummer2);
            this.grpAllgemein.Controls.Add(this.datebestFällig);
            this.grpAllgemein.Controls.Add(this.labestFällig);
            this.grpAllgemein.Controls.Add(this.dateFällig2);
            this.grpAllgemein.Controls.Add(this.laFällig2);
            this.grpAllgemein.Controls.Add(this.tbFirmenbez);
            this.grpAllgemein.Controls.Add(this.tbBelegNummer);
            this.grpAllgemein.Controls.Add(this.ucBearbeiter);
            this.grpAllgemein.Controls.Add(this.ucGeschäftspartner);
            this.grpAllgemein.Controls.Add(this.label19);
            this.grpAllgemein.Controls.Add(this.ucZahlungbedingungen);
            this.grpAllgemein.Controls.Add(this.tbLieferantAnsp);
            this.grpAllgemein.Controls.Add(this.laBelegnummer);
            this.grpAllgemein.Controls.Add(this.lbGeschäftspartner);
            this.grpAllgemein.Controls.Add(this.label5);
            this.grpAllgemein.Controls.Add(this.dateFällig);
            this.grpAllgemein.Controls.Add(this.lbFällig);
            this.grpAllgemein.Controls.Add(this.dateBeleg);
            this.grpAllgemein.Controls.Add(this.label12);
            this.grpAllgemein.Controls.Add(this.label28);
            this.grpAllgemein.Controls.Add(this.ucAnschrift);
            this.grpAllgemein.Controls.Add(this.laBelegnummer2);
            this.grpAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpAllgemein.Location = new System.Drawing.Point(0, 0);
            this.grpAllgemein.Name = "grpAllgemein";
            this.grpAllgemein.Size = new System.Drawing.Size(1000, 186);
            this.grpAllgemein.TabIndex = 0;
            this.grpAllgemein.TabStop = false;
            this.grpAllgemein.Validated += new System.EventHandler(this.grpAllgemein_Validated);
            // 
            // buVorbelege
            // 
            this.buVorbelege.Enabled = false;
            this.buVorbelege.Location = new System.Drawing.Point(752, 151);
            this.buVorbelege.Name = "buVorbelege";
            this.buVorbelege.Size = new System.Drawing.Size(117, 23);
            this.buVorbelege.TabIndex = 25;
            this.buVorbelege.Text = "Vorbelege";
            this.buVorbelege.UseVisualStyleBackColor = true;
            this.buVorbelege.Visible = false;
            this.buVorbelege.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // button1
            // 
            this.button1.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.button1.ImageIndex = 15;
            this.button1.ImageList = this.imageList;
            this.button1.Location = new System.Drawing.Point(651, 151);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 24;
            this.toolTip.SetToolTip(this.button1, "GAEB-Belegliste");
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // laBetreuer
            // 
            this.laBetreuer.Location = new System.Drawing.Point(648, 88);
            this.laBetreuer.Name = "laBetreuer";
            this.laBetreuer.Size = new System.Drawing.Size(86, 21);
            this.laBetreuer.TabIndex = 23;
            this.laBetreuer.Text = "Betreuer";
            this.laBetreuer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBetreuer
            // 
            this.ucBetreuer.BewerberAusblenden = false;
            this.ucBetreuer.Location = new System.Drawing.Point(752, 88);
            this.ucBetreuer.Mitarbeiter = null;
            this.ucBetreuer.Name = "ucBetreuer";
            this.ucBetreuer.Size = new System.Drawing.Size(240, 21);
            this.ucBetreuer.TabIndex = 22;
            this.ucBetreuer.TabStop = false;
            // 
            // tbBelegnummer2
            // 
            this.tbBelegnummer2.AcceptsReturn = true;
            this.tbBelegnummer2.AcceptsTab = true;
            this.tbBelegnummer2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegnummer2.Location = new System.Drawing.Point(752, 24);
            this.tbBelegnummer2.Name = "tbBelegnummer2";
            this.tbBelegnummer2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBelegnummer2.Size = new System.Drawing.Size(240, 21);
            this.tbBelegnummer2.TabIndex = 9;
            this.toolTip.SetToolTip(this.tbBelegnummer2, "Sie können hier die Belegnummer des Geschäftspartners hinterlegen");
            // 
            // datebestFällig
            // 
            this.datebestFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datebestFällig.Location = new System.Drawing.Point(544, 120);
            this.datebestFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datebestFällig.MinDate = new System.DateTime(((long)(0)));
            this.datebestFällig.Name = "datebestFällig";
            this.datebestFällig.Size = new System.Drawing.Size(87, 21);
            this.datebestFällig.TabIndex = 15;
            this.datebestFällig.ContentChanged += new System.EventHandler(this.datebestFällig_ContentChanged);
            this.datebestFällig.Validating += new System.ComponentModel.CancelEventHandler(this.dateFällig_Validating);
            // 
            // labestFällig
            // 
            this.labestFällig.Location = new System.Drawing.Point(440, 120);
            this.labestFällig.Name = "labestFällig";
            this.labestFällig.Size = new System.Drawing.Size(96, 21);
            this.labestFällig.TabIndex = 14;
            this.labestFällig.Text = "<bestFällig>";
            this.labestFällig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig2
            // 
            this.dateFällig2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig2.Location = new System.Drawing.Point(544, 152);
            this.dateFällig2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig2.Name = "dateFällig2";
            this.dateFällig2.Size = new System.Drawing.Size(87, 21);
            this.dateFällig2.TabIndex = 17;
            // 
            // laFällig2
            // 
            this.laFällig2.Location = new System.Drawing.Point(440, 152);
            this.laFällig2.Name = "laFällig2";
            this.laFällig2.Size = new System.Drawing.Size(96, 21);
            this.laFällig2.TabIndex = 16;
            this.laFällig2.Text = "<Fällig2>";
            this.laFällig2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFirmenbez
            // 
            this.tbFirmenbez.BackColor = System.Drawing.Color.Beige;
            this.tbFirmenbez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirmenbez.Location = new System.Drawing.Point(168, 24);
            this.tbFirmenbez.Name = "tbFirmenbez";
            this.tbFirmenbez.Protected = true;
            this.tbFirmenbez.ProtectedSperre = true;
            this.tbFirmenbez.ReadOnly = true;
            this.tbFirmenbez.Size = new System.Drawing.Size(264, 21);
            this.tbFirmenbez.TabIndex = 2;
            this.tbFirmenbez.TabStop = false;
            // 
            // tbBelegNummer
            // 
            this.tbBelegNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNummer.Format = null;
            this.tbBelegNummer.Location = new System.Drawing.Point(544, 24);
            this.tbBelegNummer.MaxLength = 19;
            this.tbBelegNummer.MinValue = 0;
            this.tbBelegNummer.Name = "tbBelegNummer";
            this.tbBelegNummer.Size = new System.Drawing.Size(96, 21);
            this.tbBelegNummer.TabIndex = 7;
            this.tbBelegNummer.TabStop = false;
            this.tbBelegNummer.Text = "0";
            this.toolTip.SetToolTip(this.tbBelegNummer, "Eindeutige Belegnummer die vom System vergeben wird. Sollte nur in Ausnahmefällen" +
        " geändert werden.");
            this.tbBelegNummer.Value = 0;
            this.tbBelegNummer.TextChanged += new System.EventHandler(this.tbBelegNummer_TextChanged);
            this.tbBelegNummer.Validated += new System.EventHandler(this.tbBelegNummer_Validated);
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(752, 120);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(240, 21);
            this.ucBearbeiter.TabIndex = 21;
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.BezeichnungVisible = false;
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(96, 24);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(72, 21);
            this.ucGeschäftspartner.TabIndex = 1;
            this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartner_AndererGeschäftspartnerAusgewählt);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(648, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 21);
            this.label19.TabIndex = 18;
            this.label19.Text = "Zahlungsbed.";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZahlungbedingungen
            // 
            this.ucZahlungbedingungen.Location = new System.Drawing.Point(752, 56);
            this.ucZahlungbedingungen.Name = "ucZahlungbedingungen";
            this.ucZahlungbedingungen.Size = new System.Drawing.Size(240, 21);
            this.ucZahlungbedingungen.TabIndex = 19;
            this.ucZahlungbedingungen.AuswahlGeändert += new System.EventHandler(this.ucZahlungbedingungen_AuswahlGeändert);
            // 
            // tbLieferantAnsp
            // 
            this.tbLieferantAnsp.BackColor = System.Drawing.SystemColors.Window;
            this.tbLieferantAnsp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLieferantAnsp.Location = new System.Drawing.Point(96, 56);
            this.tbLieferantAnsp.Name = "tbLieferantAnsp";
            this.tbLieferantAnsp.Size = new System.Drawing.Size(336, 21);
            this.tbLieferantAnsp.TabIndex = 4;
            this.tbLieferantAnsp.Validated += new System.EventHandler(this.tbLieferantAnsp_Validated);
            // 
            // laBelegnummer
            // 
            this.laBelegnummer.Location = new System.Drawing.Point(440, 24);
            this.laBelegnummer.Name = "laBelegnummer";
            this.laBelegnummer.Size = new System.Drawing.Size(96, 21);
            this.laBelegnummer.TabIndex = 6;
            this.laBelegnummer.Text = "Belegnummer";
            this.laBelegnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbGeschäftspartner
            // 
            this.lbGeschäftspartner.Location = new System.Drawing.Point(8, 24);
            this.lbGeschäftspartner.Name = "lbGeschäftspartner";
            this.lbGeschäftspartner.Size = new System.Drawing.Size(82, 21);
            this.lbGeschäftspartner.TabIndex = 0;
            this.lbGeschäftspartner.Text = "<Firma>";
            this.lbGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(648, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 21);
            this.label5.TabIndex = 20;
            this.label5.Text = "Bearbeiter";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(544, 88);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Size = new System.Drawing.Size(87, 21);
            this.dateFällig.TabIndex = 13;
            this.dateFällig.ContentChanged += new System.EventHandler(this.dateFällig_ContentChanged);
            this.dateFällig.Validating += new System.ComponentModel.CancelEventHandler(this.dateFällig_Validating);
            // 
            // lbFällig
            // 
            this.lbFällig.Location = new System.Drawing.Point(440, 88);
            this.lbFällig.Name = "lbFällig";
            this.lbFällig.Size = new System.Drawing.Size(96, 21);
            this.lbFällig.TabIndex = 12;
            this.lbFällig.Text = "<Fällig>";
            this.lbFällig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBeleg
            // 
            this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBeleg.Location = new System.Drawing.Point(544, 56);
            this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.Name = "dateBeleg";
            this.dateBeleg.Size = new System.Drawing.Size(87, 21);
            this.dateBeleg.TabIndex = 11;
            this.dateBeleg.ContentChanged += new System.EventHandler(this.dateBeleg_ContentChanged);
            this.dateBeleg.Validating += new System.ComponentModel.CancelEventHandler(this.dateBeleg_Validating);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(440, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 21);
            this.label12.TabIndex = 10;
            this.label12.Text = "Datum";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(8, 56);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(52, 21);
            this.label28.TabIndex = 3;
            this.label28.Text = "Kontakt";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(8, 88);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(424, 88);
            this.ucAnschrift.TabIndex = 5;
            this.ucAnschrift.Validated += new System.EventHandler(this.ucAnschrift_Validated);
            // 
            // laBelegnummer2
            // 
            this.laBelegnummer2.Location = new System.Drawing.Point(648, 24);
            this.laBelegnummer2.Name = "laBelegnummer2";
            this.laBelegnummer2.Size = new System.Drawing.Size(112, 21);
            this.laBelegnummer2.TabIndex = 8;
            this.laBelegnummer2.Text = "<Belegnummer 2>";
            this.laBelegnummer2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageDruck
            // 
            this.tabPageDruck.Controls.Add(this.panel3);
            this.tabPageDruck.Controls.Add(this.grpDruckEinstellungen);
            this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
            this.tabPageDruck.Name = "tabPageDruck";
            this.tabPageDruck.Size = new System.Drawing.Size(1000, 236);
            this.tabPageDruck.TabIndex = 3;
            this.tabPageDruck.Text = "Druck";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.grpBelegdruckEinstellungen);
            this.panel3.Controls.Add(this.groupBox6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 131);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1000, 105);
            this.panel3.TabIndex = 10;
            // 
            // grpBelegdruckEinstellungen
            // 
            this.grpBelegdruckEinstellungen.Controls.Add(this.panel2);
            this.grpBelegdruckEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBelegdruckEinstellungen.Location = new System.Drawing.Point(424, 0);
            this.grpBelegdruckEinstellungen.Name = "grpBelegdruckEinstellungen";
            this.grpBelegdruckEinstellungen.Size = new System.Drawing.Size(576, 105);
            this.grpBelegdruckEinstellungen.TabIndex = 10;
            this.grpBelegdruckEinstellungen.TabStop = false;
            this.grpBelegdruckEinstellungen.Text = "Belegdruckeinstellungen";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ucBelegDruckeinstellungen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(570, 85);
            this.panel2.TabIndex = 77;
            // 
            // ucBelegDruckeinstellungen
            // 
            this.ucBelegDruckeinstellungen.BackColor = System.Drawing.SystemColors.Control;
            this.ucBelegDruckeinstellungen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ucBelegDruckeinstellungen.CheckOnClick = true;
            this.ucBelegDruckeinstellungen.ColumnWidth = 180;
            this.ucBelegDruckeinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucBelegDruckeinstellungen.HorizontalExtent = 1;
            this.ucBelegDruckeinstellungen.IntegralHeight = false;
            this.ucBelegDruckeinstellungen.Location = new System.Drawing.Point(0, 0);
            this.ucBelegDruckeinstellungen.MultiColumn = true;
            this.ucBelegDruckeinstellungen.Name = "ucBelegDruckeinstellungen";
            this.ucBelegDruckeinstellungen.Protected = false;
            this.ucBelegDruckeinstellungen.Size = new System.Drawing.Size(570, 85);
            this.ucBelegDruckeinstellungen.TabIndex = 0;
            this.ucBelegDruckeinstellungen.ContentChanged += new System.EventHandler(this.ucBelegDruckeinstellungen_ContentChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.buPositionDown);
            this.groupBox6.Controls.Add(this.buPositionUp);
            this.groupBox6.Controls.Add(this.buNummerieren);
            this.groupBox6.Controls.Add(this.label48);
            this.groupBox6.Controls.Add(this.dateAuftragsbestätigung);
            this.groupBox6.Controls.Add(this.cbAusgedruckt);
            this.groupBox6.Controls.Add(this.cbBestätigt);
            this.groupBox6.Controls.Add(this.groupBox1);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(424, 105);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Status";
            // 
            // buPositionDown
            // 
            this.buPositionDown.Image = ((System.Drawing.Image)(resources.GetObject("buPositionDown.Image")));
            this.buPositionDown.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buPositionDown.Location = new System.Drawing.Point(336, 48);
            this.buPositionDown.Name = "buPositionDown";
            this.buPositionDown.Size = new System.Drawing.Size(72, 23);
            this.buPositionDown.TabIndex = 7;
            this.buPositionDown.Text = "Position";
            this.buPositionDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.buPositionDown, "Schiebt die ausgewählte Position runter");
            this.buPositionDown.Click += new System.EventHandler(this.buPositionDown_Click);
            // 
            // buPositionUp
            // 
            this.buPositionUp.Image = ((System.Drawing.Image)(resources.GetObject("buPositionUp.Image")));
            this.buPositionUp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buPositionUp.Location = new System.Drawing.Point(256, 48);
            this.buPositionUp.Name = "buPositionUp";
            this.buPositionUp.Size = new System.Drawing.Size(72, 23);
            this.buPositionUp.TabIndex = 7;
            this.buPositionUp.Text = "Position";
            this.buPositionUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.buPositionUp, "Schiebt die ausgewählte Position hoch");
            this.buPositionUp.Click += new System.EventHandler(this.buPositionUp_Click);
            // 
            // buNummerieren
            // 
            this.buNummerieren.Location = new System.Drawing.Point(136, 48);
            this.buNummerieren.Name = "buNummerieren";
            this.buNummerieren.Size = new System.Drawing.Size(104, 23);
            this.buNummerieren.TabIndex = 7;
            this.buNummerieren.Text = "Nummerieren..";
            this.toolTip.SetToolTip(this.buNummerieren, "Nummeriert den Beleg neu");
            this.buNummerieren.Click += new System.EventHandler(this.buNummerieren_Click);
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(136, 16);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(178, 21);
            this.label48.TabIndex = 5;
            this.label48.Text = "Auftragsbestätigung gedruckt";
            this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAuftragsbestätigung
            // 
            this.dateAuftragsbestätigung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAuftragsbestätigung.Location = new System.Drawing.Point(320, 16);
            this.dateAuftragsbestätigung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAuftragsbestätigung.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAuftragsbestätigung.Name = "dateAuftragsbestätigung";
            this.dateAuftragsbestätigung.Size = new System.Drawing.Size(87, 21);
            this.dateAuftragsbestätigung.TabIndex = 6;
            // 
            // cbAusgedruckt
            // 
            this.cbAusgedruckt.Location = new System.Drawing.Point(16, 16);
            this.cbAusgedruckt.Name = "cbAusgedruckt";
            this.cbAusgedruckt.Size = new System.Drawing.Size(93, 21);
            this.cbAusgedruckt.TabIndex = 1;
            this.cbAusgedruckt.Text = "Ausgedruckt";
            this.toolTip.SetToolTip(this.cbAusgedruckt, resources.GetString("cbAusgedruckt.ToolTip"));
            this.cbAusgedruckt.CheckedChanged += new System.EventHandler(this.cbAusgedruckt_CheckedChanged);
            // 
            // cbBestätigt
            // 
            this.cbBestätigt.Location = new System.Drawing.Point(16, 40);
            this.cbBestätigt.Name = "cbBestätigt";
            this.cbBestätigt.Size = new System.Drawing.Size(78, 21);
            this.cbBestätigt.TabIndex = 2;
            this.cbBestätigt.Text = "Bestätigt";
            this.toolTip.SetToolTip(this.cbBestätigt, resources.GetString("cbBestätigt.ToolTip"));
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(120, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(3, 72);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // grpDruckEinstellungen
            // 
            this.grpDruckEinstellungen.Controls.Add(this.panel1);
            this.grpDruckEinstellungen.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpDruckEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.grpDruckEinstellungen.Name = "grpDruckEinstellungen";
            this.grpDruckEinstellungen.Size = new System.Drawing.Size(1000, 131);
            this.grpDruckEinstellungen.TabIndex = 0;
            this.grpDruckEinstellungen.TabStop = false;
            this.grpDruckEinstellungen.Text = "Positionsdruckvoreinstellungen";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ucDruckEinstellungen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(994, 111);
            this.panel1.TabIndex = 77;
            // 
            // ucDruckEinstellungen
            // 
            this.ucDruckEinstellungen.AutoScroll = true;
            this.ucDruckEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucDruckEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.ucDruckEinstellungen.Name = "ucDruckEinstellungen";
            this.ucDruckEinstellungen.Protected = false;
            this.ucDruckEinstellungen.Size = new System.Drawing.Size(994, 111);
            this.ucDruckEinstellungen.TabIndex = 7;
            this.ucDruckEinstellungen.ContentChanged += new System.EventHandler(this.ucDruckEinstellungen_ContentChanged);
            this.ucDruckEinstellungen.Validating += new System.ComponentModel.CancelEventHandler(this.ucDruckEinstellungen_Validating);
            this.ucDruckEinstellungen.Enter += new System.EventHandler(this.ucDruckEinstellungen_Enter);
            // 
            // tabPageLogistik
            // 
            this.tabPageLogistik.Controls.Add(this.focusableGroupBox1);
            this.tabPageLogistik.Controls.Add(this.grpLogistik);
            this.tabPageLogistik.Location = new System.Drawing.Point(4, 24);
            this.tabPageLogistik.Name = "tabPageLogistik";
            this.tabPageLogistik.Size = new System.Drawing.Size(1000, 236);
            this.tabPageLogistik.TabIndex = 2;
            this.tabPageLogistik.Text = "Logistik";
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox1.Controls.Add(this.lvLieferanschriften);
            this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(632, 237);
            this.focusableGroupBox1.TabIndex = 0;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Lieferanschriften";
            // 
            // lvLieferanschriften
            // 
            this.lvLieferanschriften.AllowColumnReorder = true;
            this.lvLieferanschriften.BackColor = System.Drawing.SystemColors.Window;
            this.lvLieferanschriften.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chAnsprechpartner,
            this.chName,
            this.chLiefertermin,
            this.chVersandInfo,
            this.chStraße,
            this.chOrt,
            this.chTransportdienst,
            this.chTransportArt,
            this.chLieferbedingungen});
            this.lvLieferanschriften.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferanschriften.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferanschriften.FullRowSelect = true;
            this.lvLieferanschriften.GridLines = true;
            this.lvLieferanschriften.HideSelection = false;
            this.lvLieferanschriften.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvLieferanschriften.Location = new System.Drawing.Point(3, 17);
            this.lvLieferanschriften.Name = "lvLieferanschriften";
            this.lvLieferanschriften.Protected = false;
            this.lvLieferanschriften.Size = new System.Drawing.Size(626, 217);
            this.lvLieferanschriften.TabIndex = 0;
            this.lvLieferanschriften.UseCompatibleStateImageBehavior = false;
            this.lvLieferanschriften.View = System.Windows.Forms.View.Details;
            this.lvLieferanschriften.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLieferanschriften_ItemBearbeiten);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 30;
            // 
            // chAnsprechpartner
            // 
            this.chAnsprechpartner.Text = "Ansprechpartner";
            this.chAnsprechpartner.Width = 177;
            // 
            // chName
            // 
            this.chName.Text = "Firma";
            this.chName.Width = 180;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.Width = 80;
            // 
            // chVersandInfo
            // 
            this.chVersandInfo.Text = "Versandinfo";
            this.chVersandInfo.Width = 103;
            // 
            // chStraße
            // 
            this.chStraße.Text = "Straße";
            this.chStraße.Width = 180;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 151;
            // 
            // chTransportdienst
            // 
            this.chTransportdienst.Text = "Transportdienst";
            this.chTransportdienst.Width = 100;
            // 
            // chTransportArt
            // 
            this.chTransportArt.Text = "Transportart";
            this.chTransportArt.Width = 100;
            // 
            // chLieferbedingungen
            // 
            this.chLieferbedingungen.Text = "Lieferbedingung";
            // 
            // grpLogistik
            // 
            this.grpLogistik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLogistik.Controls.Add(this.zlbVersendet);
            this.grpLogistik.Controls.Add(this.dateVersendet);
            this.grpLogistik.Controls.Add(this.dateErstellt);
            this.grpLogistik.Controls.Add(this.label6);
            this.grpLogistik.Controls.Add(this.label7);
            this.grpLogistik.Controls.Add(this.dateGeändert);
            this.grpLogistik.Controls.Add(this.zephirLabel1);
            this.grpLogistik.Controls.Add(this.label11);
            this.grpLogistik.Controls.Add(this.ucGewichtGesamt);
            this.grpLogistik.Controls.Add(this.tbRMA);
            this.grpLogistik.Controls.Add(this.cbDirektlieferung);
            this.grpLogistik.Controls.Add(this.label13);
            this.grpLogistik.Controls.Add(this.tbBemerkungen);
            this.grpLogistik.Controls.Add(this.label18);
            this.grpLogistik.Controls.Add(this.tbObjektBez);
            this.grpLogistik.Controls.Add(this.cbNurKomplettlieferung);
            this.grpLogistik.Controls.Add(this.ucProjekt);
            this.grpLogistik.Controls.Add(this.ucDefaultLager);
            this.grpLogistik.Controls.Add(this.label32);
            this.grpLogistik.Controls.Add(this.label29);
            this.grpLogistik.ForeColor = System.Drawing.Color.Black;
            this.grpLogistik.Location = new System.Drawing.Point(632, 0);
            this.grpLogistik.Name = "grpLogistik";
            this.grpLogistik.Size = new System.Drawing.Size(368, 231);
            this.grpLogistik.TabIndex = 1;
            this.grpLogistik.TabStop = false;
            this.grpLogistik.Text = "Logistik";
            // 
            // zlbVersendet
            // 
            this.zlbVersendet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zlbVersendet.Location = new System.Drawing.Point(201, 206);
            this.zlbVersendet.Name = "zlbVersendet";
            this.zlbVersendet.Size = new System.Drawing.Size(66, 21);
            this.zlbVersendet.TabIndex = 18;
            this.zlbVersendet.Text = "Versandt";
            this.zlbVersendet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.zlbVersendet.Visible = false;
            // 
            // dateVersendet
            // 
            this.dateVersendet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateVersendet.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVersendet.Location = new System.Drawing.Point(273, 207);
            this.dateVersendet.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVersendet.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVersendet.Name = "dateVersendet";
            this.dateVersendet.Protected = true;
            this.dateVersendet.ProtectedSperre = true;
            this.dateVersendet.Size = new System.Drawing.Size(87, 21);
            this.dateVersendet.TabIndex = 19;
            this.dateVersendet.TabStop = false;
            this.dateVersendet.Visible = false;
            // 
            // dateErstellt
            // 
            this.dateErstellt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateErstellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateErstellt.Location = new System.Drawing.Point(273, 158);
            this.dateErstellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateErstellt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateErstellt.Name = "dateErstellt";
            this.dateErstellt.Protected = true;
            this.dateErstellt.ProtectedSperre = true;
            this.dateErstellt.Size = new System.Drawing.Size(87, 21);
            this.dateErstellt.TabIndex = 13;
            this.dateErstellt.TabStop = false;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(201, 158);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 21);
            this.label6.TabIndex = 12;
            this.label6.Text = "Erstellt";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Location = new System.Drawing.Point(201, 182);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 21);
            this.label7.TabIndex = 14;
            this.label7.Text = "Geändert";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGeändert
            // 
            this.dateGeändert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateGeändert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGeändert.Location = new System.Drawing.Point(273, 182);
            this.dateGeändert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGeändert.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateGeändert.Name = "dateGeändert";
            this.dateGeändert.Protected = true;
            this.dateGeändert.ProtectedSperre = true;
            this.dateGeändert.Size = new System.Drawing.Size(87, 21);
            this.dateGeändert.TabIndex = 15;
            this.dateGeändert.TabStop = false;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel1.Location = new System.Drawing.Point(15, 112);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(111, 23);
            this.zephirLabel1.TabIndex = 16;
            this.zephirLabel1.Text = "Gesamtgewicht:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.Location = new System.Drawing.Point(15, 137);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 21);
            this.label11.TabIndex = 8;
            this.label11.Text = "RMA Nummer";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label11.Visible = false;
            // 
            // ucGewichtGesamt
            // 
            this.ucGewichtGesamt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucGewichtGesamt.ComboboxProtected = true;
            this.ucGewichtGesamt.EinheitenListe = null;
            this.ucGewichtGesamt.Location = new System.Drawing.Point(143, 112);
            this.ucGewichtGesamt.Name = "ucGewichtGesamt";
            this.ucGewichtGesamt.Protected = true;
            this.ucGewichtGesamt.Size = new System.Drawing.Size(168, 23);
            this.ucGewichtGesamt.TabIndex = 17;
            this.ucGewichtGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGewichtGesamt.TextboxProtected = true;
            this.ucGewichtGesamt.TextboxProtectedSperre = false;
            // 
            // tbRMA
            // 
            this.tbRMA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRMA.BackColor = System.Drawing.SystemColors.Window;
            this.tbRMA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRMA.Location = new System.Drawing.Point(143, 137);
            this.tbRMA.Name = "tbRMA";
            this.tbRMA.Size = new System.Drawing.Size(216, 21);
            this.tbRMA.TabIndex = 9;
            this.tbRMA.Visible = false;
            // 
            // cbDirektlieferung
            // 
            this.cbDirektlieferung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDirektlieferung.Location = new System.Drawing.Point(15, 186);
            this.cbDirektlieferung.Name = "cbDirektlieferung";
            this.cbDirektlieferung.Size = new System.Drawing.Size(111, 20);
            this.cbDirektlieferung.TabIndex = 11;
            this.cbDirektlieferung.Text = "Direktlieferung";
            this.toolTip.SetToolTip(this.cbDirektlieferung, resources.GetString("cbDirektlieferung.ToolTip"));
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.Location = new System.Drawing.Point(15, 89);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 21);
            this.label13.TabIndex = 6;
            this.label13.Text = "Bemerkungen";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(143, 89);
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.Size = new System.Drawing.Size(216, 21);
            this.tbBemerkungen.TabIndex = 7;
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.Location = new System.Drawing.Point(15, 65);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(122, 21);
            this.label18.TabIndex = 4;
            this.label18.Text = "Objektbezeichnung";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbObjektBez
            // 
            this.tbObjektBez.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbObjektBez.BackColor = System.Drawing.SystemColors.Window;
            this.tbObjektBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbObjektBez.Location = new System.Drawing.Point(143, 65);
            this.tbObjektBez.Name = "tbObjektBez";
            this.tbObjektBez.Size = new System.Drawing.Size(216, 21);
            this.tbObjektBez.TabIndex = 5;
            this.toolTip.SetToolTip(this.tbObjektBez, "Das Objekt für den dieser Beleg erstellt wird");
            // 
            // cbNurKomplettlieferung
            // 
            this.cbNurKomplettlieferung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNurKomplettlieferung.Location = new System.Drawing.Point(15, 162);
            this.cbNurKomplettlieferung.Name = "cbNurKomplettlieferung";
            this.cbNurKomplettlieferung.Size = new System.Drawing.Size(151, 20);
            this.cbNurKomplettlieferung.TabIndex = 10;
            this.cbNurKomplettlieferung.Text = "Nur Komplettlieferung";
            this.toolTip.SetToolTip(this.cbNurKomplettlieferung, "Setzen Sie das Häkchen wenn der Beleg darf nur mithilfe von Komplettüberführung üb" +
        "erführt werden soll");
            // 
            // ucProjekt
            // 
            this.ucProjekt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucProjekt.Location = new System.Drawing.Point(143, 41);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(216, 21);
            this.ucProjekt.TabIndex = 3;
            this.ucProjekt.AuswahlGeändert += new System.EventHandler(this.ucProjekt_ContentChanged);
            this.ucProjekt.Validating += new System.ComponentModel.CancelEventHandler(this.ucProjekt_Validating);
            // 
            // ucDefaultLager
            // 
            this.ucDefaultLager.AllowEmpty = false;
            this.ucDefaultLager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucDefaultLager.LagerAuswahlAusInventur = false;
            this.ucDefaultLager.Location = new System.Drawing.Point(143, 17);
            this.ucDefaultLager.Name = "ucDefaultLager";
            this.ucDefaultLager.Size = new System.Drawing.Size(216, 22);
            this.ucDefaultLager.TabIndex = 1;
            this.ucDefaultLager.AuswahlGeändert += new System.EventHandler(this.ucDefaultLager_ContentChanged);
            this.ucDefaultLager.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultLager_Validating);
            // 
            // label32
            // 
            this.label32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label32.Location = new System.Drawing.Point(15, 17);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(50, 21);
            this.label32.TabIndex = 0;
            this.label32.Text = "Lager";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            this.label29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label29.Location = new System.Drawing.Point(15, 41);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(50, 21);
            this.label29.TabIndex = 2;
            this.label29.Text = "Projekt";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageVerbuchungsschema
            // 
            this.tabPageVerbuchungsschema.Controls.Add(this.grpVerbuchungsschema);
            this.tabPageVerbuchungsschema.Location = new System.Drawing.Point(4, 24);
            this.tabPageVerbuchungsschema.Name = "tabPageVerbuchungsschema";
            this.tabPageVerbuchungsschema.Size = new System.Drawing.Size(1000, 236);
            this.tabPageVerbuchungsschema.TabIndex = 4;
            this.tabPageVerbuchungsschema.Text = "Buchungsschema";
            // 
            // grpVerbuchungsschema
            // 
            this.grpVerbuchungsschema.Controls.Add(this.panelSteuerschlüsselwerte);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenstelle);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenträger);
            this.grpVerbuchungsschema.Controls.Add(this.label20);
            this.grpVerbuchungsschema.Controls.Add(this.label22);
            this.grpVerbuchungsschema.Controls.Add(this.ucSteuerSchlüssel1);
            this.grpVerbuchungsschema.Controls.Add(this.ucSteuerSchlüssel2);
            this.grpVerbuchungsschema.Controls.Add(this.ucSteuerSchlüssel3);
            this.grpVerbuchungsschema.Controls.Add(this.label3);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenstelle2);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenstelle3);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenträger2);
            this.grpVerbuchungsschema.Controls.Add(this.ucDefaultKostenträger3);
            this.grpVerbuchungsschema.Controls.Add(this.label34);
            this.grpVerbuchungsschema.Controls.Add(this.label36);
            this.grpVerbuchungsschema.Controls.Add(this.label41);
            this.grpVerbuchungsschema.Controls.Add(this.label42);
            this.grpVerbuchungsschema.Controls.Add(this.label43);
            this.grpVerbuchungsschema.Controls.Add(this.label44);
            this.grpVerbuchungsschema.Controls.Add(this.paVertreter);
            this.grpVerbuchungsschema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpVerbuchungsschema.Location = new System.Drawing.Point(0, 0);
            this.grpVerbuchungsschema.Name = "grpVerbuchungsschema";
            this.grpVerbuchungsschema.Size = new System.Drawing.Size(1000, 236);
            this.grpVerbuchungsschema.TabIndex = 0;
            this.grpVerbuchungsschema.TabStop = false;
            // 
            // panelSteuerschlüsselwerte
            // 
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertNetto2);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertBrutto1);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label30);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertNetto1);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label25);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertBrutto3);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertBrutto2);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbSteuerschlüsselbetrag1);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label27);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label24);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbSteuerschlüsselbetrag2);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label21);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbSteuerschlüsselbetrag3);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label37);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label38);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label39);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label40);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label45);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label46);
            this.panelSteuerschlüsselwerte.Controls.Add(this.label47);
            this.panelSteuerschlüsselwerte.Controls.Add(this.tbStSchlGesamtwertNetto3);
            this.panelSteuerschlüsselwerte.Location = new System.Drawing.Point(8, 104);
            this.panelSteuerschlüsselwerte.Name = "panelSteuerschlüsselwerte";
            this.panelSteuerschlüsselwerte.Size = new System.Drawing.Size(568, 88);
            this.panelSteuerschlüsselwerte.TabIndex = 46;
            // 
            // tbStSchlGesamtwertNetto2
            // 
            this.tbStSchlGesamtwertNetto2.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertNetto2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertNetto2.Location = new System.Drawing.Point(136, 32);
            this.tbStSchlGesamtwertNetto2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertNetto2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertNetto2.Name = "tbStSchlGesamtwertNetto2";
            this.tbStSchlGesamtwertNetto2.Protected = true;
            this.tbStSchlGesamtwertNetto2.ReadOnly = true;
            this.tbStSchlGesamtwertNetto2.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertNetto2.TabIndex = 45;
            this.tbStSchlGesamtwertNetto2.TabStop = false;
            this.tbStSchlGesamtwertNetto2.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbStSchlGesamtwertBrutto1
            // 
            this.tbStSchlGesamtwertBrutto1.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertBrutto1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertBrutto1.Location = new System.Drawing.Point(456, 8);
            this.tbStSchlGesamtwertBrutto1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertBrutto1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertBrutto1.Name = "tbStSchlGesamtwertBrutto1";
            this.tbStSchlGesamtwertBrutto1.Protected = true;
            this.tbStSchlGesamtwertBrutto1.ReadOnly = true;
            this.tbStSchlGesamtwertBrutto1.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertBrutto1.TabIndex = 44;
            this.tbStSchlGesamtwertBrutto1.TabStop = false;
            this.tbStSchlGesamtwertBrutto1.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(408, 8);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(40, 21);
            this.label30.TabIndex = 40;
            this.label30.Text = "Brutto";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStSchlGesamtwertNetto1
            // 
            this.tbStSchlGesamtwertNetto1.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertNetto1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertNetto1.Location = new System.Drawing.Point(136, 8);
            this.tbStSchlGesamtwertNetto1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertNetto1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertNetto1.Name = "tbStSchlGesamtwertNetto1";
            this.tbStSchlGesamtwertNetto1.Protected = true;
            this.tbStSchlGesamtwertNetto1.ReadOnly = true;
            this.tbStSchlGesamtwertNetto1.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertNetto1.TabIndex = 44;
            this.tbStSchlGesamtwertNetto1.TabStop = false;
            this.tbStSchlGesamtwertNetto1.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(88, 8);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(37, 21);
            this.label25.TabIndex = 40;
            this.label25.Text = "Netto";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStSchlGesamtwertBrutto3
            // 
            this.tbStSchlGesamtwertBrutto3.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertBrutto3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertBrutto3.Location = new System.Drawing.Point(456, 56);
            this.tbStSchlGesamtwertBrutto3.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertBrutto3.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertBrutto3.Name = "tbStSchlGesamtwertBrutto3";
            this.tbStSchlGesamtwertBrutto3.Protected = true;
            this.tbStSchlGesamtwertBrutto3.ReadOnly = true;
            this.tbStSchlGesamtwertBrutto3.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertBrutto3.TabIndex = 43;
            this.tbStSchlGesamtwertBrutto3.TabStop = false;
            this.tbStSchlGesamtwertBrutto3.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbStSchlGesamtwertBrutto2
            // 
            this.tbStSchlGesamtwertBrutto2.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertBrutto2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertBrutto2.Location = new System.Drawing.Point(456, 32);
            this.tbStSchlGesamtwertBrutto2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertBrutto2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertBrutto2.Name = "tbStSchlGesamtwertBrutto2";
            this.tbStSchlGesamtwertBrutto2.Protected = true;
            this.tbStSchlGesamtwertBrutto2.ReadOnly = true;
            this.tbStSchlGesamtwertBrutto2.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertBrutto2.TabIndex = 45;
            this.tbStSchlGesamtwertBrutto2.TabStop = false;
            this.tbStSchlGesamtwertBrutto2.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbSteuerschlüsselbetrag1
            // 
            this.tbSteuerschlüsselbetrag1.BackColor = System.Drawing.Color.Beige;
            this.tbSteuerschlüsselbetrag1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuerschlüsselbetrag1.Location = new System.Drawing.Point(296, 8);
            this.tbSteuerschlüsselbetrag1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSteuerschlüsselbetrag1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSteuerschlüsselbetrag1.Name = "tbSteuerschlüsselbetrag1";
            this.tbSteuerschlüsselbetrag1.Protected = true;
            this.tbSteuerschlüsselbetrag1.ReadOnly = true;
            this.tbSteuerschlüsselbetrag1.Size = new System.Drawing.Size(94, 21);
            this.tbSteuerschlüsselbetrag1.TabIndex = 44;
            this.tbSteuerschlüsselbetrag1.TabStop = false;
            this.tbSteuerschlüsselbetrag1.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(88, 56);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(37, 21);
            this.label27.TabIndex = 40;
            this.label27.Text = "Netto";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(248, 8);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(38, 21);
            this.label24.TabIndex = 42;
            this.label24.Text = "MwSt";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSteuerschlüsselbetrag2
            // 
            this.tbSteuerschlüsselbetrag2.BackColor = System.Drawing.Color.Beige;
            this.tbSteuerschlüsselbetrag2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuerschlüsselbetrag2.Location = new System.Drawing.Point(296, 32);
            this.tbSteuerschlüsselbetrag2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSteuerschlüsselbetrag2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSteuerschlüsselbetrag2.Name = "tbSteuerschlüsselbetrag2";
            this.tbSteuerschlüsselbetrag2.Protected = true;
            this.tbSteuerschlüsselbetrag2.ReadOnly = true;
            this.tbSteuerschlüsselbetrag2.Size = new System.Drawing.Size(94, 21);
            this.tbSteuerschlüsselbetrag2.TabIndex = 45;
            this.tbSteuerschlüsselbetrag2.TabStop = false;
            this.tbSteuerschlüsselbetrag2.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(88, 32);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 21);
            this.label21.TabIndex = 40;
            this.label21.Text = "Netto";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSteuerschlüsselbetrag3
            // 
            this.tbSteuerschlüsselbetrag3.BackColor = System.Drawing.Color.Beige;
            this.tbSteuerschlüsselbetrag3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuerschlüsselbetrag3.Location = new System.Drawing.Point(296, 56);
            this.tbSteuerschlüsselbetrag3.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSteuerschlüsselbetrag3.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSteuerschlüsselbetrag3.Name = "tbSteuerschlüsselbetrag3";
            this.tbSteuerschlüsselbetrag3.Protected = true;
            this.tbSteuerschlüsselbetrag3.ReadOnly = true;
            this.tbSteuerschlüsselbetrag3.Size = new System.Drawing.Size(94, 21);
            this.tbSteuerschlüsselbetrag3.TabIndex = 43;
            this.tbSteuerschlüsselbetrag3.TabStop = false;
            this.tbSteuerschlüsselbetrag3.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(248, 32);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(38, 21);
            this.label37.TabIndex = 42;
            this.label37.Text = "MwSt";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(248, 56);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(38, 21);
            this.label38.TabIndex = 42;
            this.label38.Text = "MwSt";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(408, 32);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(40, 21);
            this.label39.TabIndex = 40;
            this.label39.Text = "Brutto";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(408, 56);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(40, 21);
            this.label40.TabIndex = 40;
            this.label40.Text = "Brutto";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(0, 56);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(57, 21);
            this.label45.TabIndex = 30;
            this.label45.Text = "StSchl. 3";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(0, 8);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(57, 21);
            this.label46.TabIndex = 30;
            this.label46.Text = "StSchl. 1";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label47
            // 
            this.label47.Location = new System.Drawing.Point(0, 32);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(57, 21);
            this.label47.TabIndex = 30;
            this.label47.Text = "StSchl. 2";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStSchlGesamtwertNetto3
            // 
            this.tbStSchlGesamtwertNetto3.BackColor = System.Drawing.Color.Beige;
            this.tbStSchlGesamtwertNetto3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStSchlGesamtwertNetto3.Location = new System.Drawing.Point(136, 56);
            this.tbStSchlGesamtwertNetto3.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbStSchlGesamtwertNetto3.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbStSchlGesamtwertNetto3.Name = "tbStSchlGesamtwertNetto3";
            this.tbStSchlGesamtwertNetto3.Protected = true;
            this.tbStSchlGesamtwertNetto3.ReadOnly = true;
            this.tbStSchlGesamtwertNetto3.Size = new System.Drawing.Size(94, 21);
            this.tbStSchlGesamtwertNetto3.TabIndex = 43;
            this.tbStSchlGesamtwertNetto3.TabStop = false;
            this.tbStSchlGesamtwertNetto3.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // ucDefaultKostenstelle
            // 
            this.ucDefaultKostenstelle.KSTNummer = "";
            this.ucDefaultKostenstelle.KSTValidieren = true;
            this.ucDefaultKostenstelle.Location = new System.Drawing.Point(424, 24);
            this.ucDefaultKostenstelle.Name = "ucDefaultKostenstelle";
            this.ucDefaultKostenstelle.Size = new System.Drawing.Size(232, 21);
            this.ucDefaultKostenstelle.TabIndex = 1;
            this.ucDefaultKostenstelle.TextBoxVisible = true;
            this.ucDefaultKostenstelle.Typ = null;
            this.ucDefaultKostenstelle.ContentChanged += new System.EventHandler(this.ucDefaultKostenstelle_ContentChanged);
            this.ucDefaultKostenstelle.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenstelle_Validating);
            // 
            // ucDefaultKostenträger
            // 
            this.ucDefaultKostenträger.KSTNummer = "";
            this.ucDefaultKostenträger.KSTValidieren = true;
            this.ucDefaultKostenträger.Location = new System.Drawing.Point(752, 24);
            this.ucDefaultKostenträger.Name = "ucDefaultKostenträger";
            this.ucDefaultKostenträger.Size = new System.Drawing.Size(208, 21);
            this.ucDefaultKostenträger.TabIndex = 2;
            this.ucDefaultKostenträger.TextBoxVisible = true;
            this.ucDefaultKostenträger.Typ = null;
            this.ucDefaultKostenträger.ContentChanged += new System.EventHandler(this.ucDefaultKostenträger_ContentChanged);
            this.ucDefaultKostenträger.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenträger_Validating);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 24);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(57, 21);
            this.label20.TabIndex = 30;
            this.label20.Text = "StSchl. 1";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(664, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(80, 21);
            this.label22.TabIndex = 34;
            this.label22.Text = "Kostenträger";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSteuerSchlüssel1
            // 
            this.ucSteuerSchlüssel1.Location = new System.Drawing.Point(96, 24);
            this.ucSteuerSchlüssel1.Name = "ucSteuerSchlüssel1";
            this.ucSteuerSchlüssel1.NullZulässig = false;
            this.ucSteuerSchlüssel1.Size = new System.Drawing.Size(232, 21);
            this.ucSteuerSchlüssel1.TabIndex = 0;
            this.ucSteuerSchlüssel1.Tag = 1;
            this.ucSteuerSchlüssel1.AuswahlGeändert += new System.EventHandler(this.ucSteuerSchlüssel_AuswahlGeändert);
            // 
            // ucSteuerSchlüssel2
            // 
            this.ucSteuerSchlüssel2.Location = new System.Drawing.Point(96, 48);
            this.ucSteuerSchlüssel2.Name = "ucSteuerSchlüssel2";
            this.ucSteuerSchlüssel2.NullZulässig = false;
            this.ucSteuerSchlüssel2.Size = new System.Drawing.Size(232, 21);
            this.ucSteuerSchlüssel2.TabIndex = 3;
            this.ucSteuerSchlüssel2.Tag = 2;
            this.ucSteuerSchlüssel2.AuswahlGeändert += new System.EventHandler(this.ucSteuerSchlüssel_AuswahlGeändert);
            // 
            // ucSteuerSchlüssel3
            // 
            this.ucSteuerSchlüssel3.Location = new System.Drawing.Point(96, 72);
            this.ucSteuerSchlüssel3.Name = "ucSteuerSchlüssel3";
            this.ucSteuerSchlüssel3.NullZulässig = false;
            this.ucSteuerSchlüssel3.Size = new System.Drawing.Size(232, 21);
            this.ucSteuerSchlüssel3.TabIndex = 6;
            this.ucSteuerSchlüssel3.Tag = 3;
            this.ucSteuerSchlüssel3.AuswahlGeändert += new System.EventHandler(this.ucSteuerSchlüssel_AuswahlGeändert);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(336, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 21);
            this.label3.TabIndex = 37;
            this.label3.Text = "Kostenstelle";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucDefaultKostenstelle2
            // 
            this.ucDefaultKostenstelle2.KSTNummer = "";
            this.ucDefaultKostenstelle2.KSTValidieren = true;
            this.ucDefaultKostenstelle2.Location = new System.Drawing.Point(424, 48);
            this.ucDefaultKostenstelle2.Name = "ucDefaultKostenstelle2";
            this.ucDefaultKostenstelle2.Size = new System.Drawing.Size(232, 21);
            this.ucDefaultKostenstelle2.TabIndex = 4;
            this.ucDefaultKostenstelle2.TextBoxVisible = true;
            this.ucDefaultKostenstelle2.Typ = null;
            this.ucDefaultKostenstelle2.ContentChanged += new System.EventHandler(this.ucDefaultKostenstelle2_ContentChanged);
            this.ucDefaultKostenstelle2.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenstelle2_Validating);
            // 
            // ucDefaultKostenstelle3
            // 
            this.ucDefaultKostenstelle3.KSTNummer = "";
            this.ucDefaultKostenstelle3.KSTValidieren = true;
            this.ucDefaultKostenstelle3.Location = new System.Drawing.Point(424, 72);
            this.ucDefaultKostenstelle3.Name = "ucDefaultKostenstelle3";
            this.ucDefaultKostenstelle3.Size = new System.Drawing.Size(232, 21);
            this.ucDefaultKostenstelle3.TabIndex = 7;
            this.ucDefaultKostenstelle3.TextBoxVisible = true;
            this.ucDefaultKostenstelle3.Typ = null;
            this.ucDefaultKostenstelle3.ContentChanged += new System.EventHandler(this.ucDefaultKostenstelle3_ContentChanged);
            this.ucDefaultKostenstelle3.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenstelle3_Validating);
            // 
            // ucDefaultKostenträger2
            // 
            this.ucDefaultKostenträger2.KSTNummer = "";
            this.ucDefaultKostenträger2.KSTValidieren = true;
            this.ucDefaultKostenträger2.Location = new System.Drawing.Point(752, 48);
            this.ucDefaultKostenträger2.Name = "ucDefaultKostenträger2";
            this.ucDefaultKostenträger2.Size = new System.Drawing.Size(208, 21);
            this.ucDefaultKostenträger2.TabIndex = 5;
            this.ucDefaultKostenträger2.TextBoxVisible = true;
            this.ucDefaultKostenträger2.Typ = null;
            this.ucDefaultKostenträger2.ContentChanged += new System.EventHandler(this.ucDefaultKostenträger2_ContentChanged);
            this.ucDefaultKostenträger2.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenträger2_Validating);
            // 
            // ucDefaultKostenträger3
            // 
            this.ucDefaultKostenträger3.KSTNummer = "";
            this.ucDefaultKostenträger3.KSTValidieren = true;
            this.ucDefaultKostenträger3.Location = new System.Drawing.Point(752, 72);
            this.ucDefaultKostenträger3.Name = "ucDefaultKostenträger3";
            this.ucDefaultKostenträger3.Size = new System.Drawing.Size(208, 21);
            this.ucDefaultKostenträger3.TabIndex = 8;
            this.ucDefaultKostenträger3.TextBoxVisible = true;
            this.ucDefaultKostenträger3.Typ = null;
            this.ucDefaultKostenträger3.ContentChanged += new System.EventHandler(this.ucDefaultKostenträger3_ContentChanged);
            this.ucDefaultKostenträger3.Validating += new System.ComponentModel.CancelEventHandler(this.ucDefaultKostenträger3_Validating);
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(8, 48);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(57, 21);
            this.label34.TabIndex = 30;
            this.label34.Text = "StSchl. 2";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(8, 72);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(57, 21);
            this.label36.TabIndex = 30;
            this.label36.Text = "StSchl. 3";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(664, 48);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(80, 21);
            this.label41.TabIndex = 34;
            this.label41.Text = "Kostenträger";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(664, 72);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(80, 21);
            this.label42.TabIndex = 34;
            this.label42.Text = "Kostenträger";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(336, 48);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(77, 21);
            this.label43.TabIndex = 37;
            this.label43.Text = "Kostenstelle";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(336, 72);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(77, 21);
            this.label44.TabIndex = 37;
            this.label44.Text = "Kostenstelle";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // paVertreter
            // 
            this.paVertreter.Controls.Add(this.laVertreter2);
            this.paVertreter.Controls.Add(this.laAnteilVertreter2);
            this.paVertreter.Controls.Add(this.tbVertreterAnteil2);
            this.paVertreter.Controls.Add(this.ucVertreter1);
            this.paVertreter.Controls.Add(this.ucVertreter2);
            this.paVertreter.Controls.Add(this.laVertreter1);
            this.paVertreter.Controls.Add(this.label55);
            this.paVertreter.Location = new System.Drawing.Point(576, 104);
            this.paVertreter.Name = "paVertreter";
            this.paVertreter.Size = new System.Drawing.Size(384, 88);
            this.paVertreter.TabIndex = 41;
            // 
            // laVertreter2
            // 
            this.laVertreter2.Location = new System.Drawing.Point(0, 32);
            this.laVertreter2.Name = "laVertreter2";
            this.laVertreter2.Size = new System.Drawing.Size(64, 21);
            this.laVertreter2.TabIndex = 8;
            this.laVertreter2.Text = "Vertreter 2";
            this.laVertreter2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnteilVertreter2
            // 
            this.laAnteilVertreter2.Location = new System.Drawing.Point(0, 56);
            this.laAnteilVertreter2.Name = "laAnteilVertreter2";
            this.laAnteilVertreter2.Size = new System.Drawing.Size(98, 21);
            this.laAnteilVertreter2.TabIndex = 10;
            this.laAnteilVertreter2.Text = "Anteil Vertreter 2";
            this.laAnteilVertreter2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVertreterAnteil2
            // 
            this.tbVertreterAnteil2.BackColor = System.Drawing.SystemColors.Window;
            this.tbVertreterAnteil2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVertreterAnteil2.Location = new System.Drawing.Point(104, 56);
            this.tbVertreterAnteil2.MaxLength = 2;
            this.tbVertreterAnteil2.MaxValue = 99;
            this.tbVertreterAnteil2.MinValue = 0;
            this.tbVertreterAnteil2.Name = "tbVertreterAnteil2";
            this.tbVertreterAnteil2.Size = new System.Drawing.Size(48, 21);
            this.tbVertreterAnteil2.TabIndex = 11;
            this.toolTip.SetToolTip(this.tbVertreterAnteil2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            this.tbVertreterAnteil2.Value = 99;
            this.tbVertreterAnteil2.ContentChanged += new System.EventHandler(this.tbVertreterAnteil2_ContentChanged);
            this.tbVertreterAnteil2.Validating += new System.ComponentModel.CancelEventHandler(this.tbVertreterAnteil2_Validating);
            // 
            // ucVertreter1
            // 
            this.ucVertreter1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucVertreter1.Location = new System.Drawing.Point(104, 8);
            this.ucVertreter1.Name = "ucVertreter1";
            this.ucVertreter1.Size = new System.Drawing.Size(280, 21);
            this.ucVertreter1.TabIndex = 7;
            this.ucVertreter1.Vertreter = null;
            this.ucVertreter1.VertreterID = 0;
            this.ucVertreter1.Vertreternummer = null;
            this.ucVertreter1.AuswahlGeändert += new System.EventHandler(this.ucVertreter1_ContentChanged);
            this.ucVertreter1.Validating += new System.ComponentModel.CancelEventHandler(this.ucVertreter1_Validating);
            // 
            // ucVertreter2
            // 
            this.ucVertreter2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucVertreter2.Location = new System.Drawing.Point(104, 32);
            this.ucVertreter2.Name = "ucVertreter2";
            this.ucVertreter2.Size = new System.Drawing.Size(280, 21);
            this.ucVertreter2.TabIndex = 9;
            this.ucVertreter2.Vertreter = null;
            this.ucVertreter2.VertreterID = 0;
            this.ucVertreter2.Vertreternummer = null;
            this.ucVertreter2.AuswahlGeändert += new System.EventHandler(this.ucVertreter2_ContentChanged);
            this.ucVertreter2.Validating += new System.ComponentModel.CancelEventHandler(this.ucVertreter2_Validating);
            // 
            // laVertreter1
            // 
            this.laVertreter1.Location = new System.Drawing.Point(0, 8);
            this.laVertreter1.Name = "laVertreter1";
            this.laVertreter1.Size = new System.Drawing.Size(64, 21);
            this.laVertreter1.TabIndex = 6;
            this.laVertreter1.Text = "Vertreter 1";
            this.laVertreter1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label55
            // 
            this.label55.Location = new System.Drawing.Point(152, 56);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(16, 21);
            this.label55.TabIndex = 10;
            this.label55.Text = "%";
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Controls.Add(this.groupBox5);
            this.tabPageFaktura.Controls.Add(this.groupBox4);
            this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            this.tabPageFaktura.Name = "tabPageFaktura";
            this.tabPageFaktura.Size = new System.Drawing.Size(1000, 236);
            this.tabPageFaktura.TabIndex = 1;
            this.tabPageFaktura.Text = "Faktura";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.panelSkonti);
            this.groupBox5.Controls.Add(this.cbVerbucht);
            this.groupBox5.Controls.Add(this.cbDATEVausgelagert);
            this.groupBox5.Controls.Add(this.cbRechnungErhalten);
            this.groupBox5.Controls.Add(this.cbBezahlt);
            this.groupBox5.Controls.Add(this.cbWareErhalten);
            this.groupBox5.Controls.Add(this.panelKalkulation);
            this.groupBox5.Location = new System.Drawing.Point(0, 132);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(1000, 104);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            // 
            // panelSkonti
            // 
            this.panelSkonti.Controls.Add(this.tbSkontobetrag2);
            this.panelSkonti.Controls.Add(this.label23);
            this.panelSkonti.Controls.Add(this.label4);
            this.panelSkonti.Controls.Add(this.tbSkontobetrag1);
            this.panelSkonti.Controls.Add(this.tbSkontiert2);
            this.panelSkonti.Controls.Add(this.label1);
            this.panelSkonti.Controls.Add(this.tbSkontiert1);
            this.panelSkonti.Controls.Add(this.label17);
            this.panelSkonti.Location = new System.Drawing.Point(376, 16);
            this.panelSkonti.Name = "panelSkonti";
            this.panelSkonti.Size = new System.Drawing.Size(384, 56);
            this.panelSkonti.TabIndex = 56;
            // 
            // tbSkontobetrag2
            // 
            this.tbSkontobetrag2.BackColor = System.Drawing.Color.Beige;
            this.tbSkontobetrag2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkontobetrag2.Location = new System.Drawing.Point(96, 24);
            this.tbSkontobetrag2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkontobetrag2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkontobetrag2.Name = "tbSkontobetrag2";
            this.tbSkontobetrag2.Protected = true;
            this.tbSkontobetrag2.ReadOnly = true;
            this.tbSkontobetrag2.Size = new System.Drawing.Size(94, 21);
            this.tbSkontobetrag2.TabIndex = 39;
            this.tbSkontobetrag2.TabStop = false;
            this.toolTip.SetToolTip(this.tbSkontobetrag2, "Der sich aus Skontosatz 1 der Zahlungsbedingung ergebende Skontobetrag");
            this.tbSkontobetrag2.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(208, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(64, 21);
            this.label23.TabIndex = 38;
            this.label23.Text = "Skontiert2";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 21);
            this.label4.TabIndex = 38;
            this.label4.Text = "Skontobetrag2";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSkontobetrag1
            // 
            this.tbSkontobetrag1.BackColor = System.Drawing.Color.Beige;
            this.tbSkontobetrag1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkontobetrag1.Location = new System.Drawing.Point(96, 0);
            this.tbSkontobetrag1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkontobetrag1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkontobetrag1.Name = "tbSkontobetrag1";
            this.tbSkontobetrag1.Protected = true;
            this.tbSkontobetrag1.ReadOnly = true;
            this.tbSkontobetrag1.Size = new System.Drawing.Size(94, 21);
            this.tbSkontobetrag1.TabIndex = 39;
            this.tbSkontobetrag1.TabStop = false;
            this.toolTip.SetToolTip(this.tbSkontobetrag1, "Der sich aus Skontosatz 1 der Zahlungsbedingung ergebende Skontobetrag");
            this.tbSkontobetrag1.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbSkontiert2
            // 
            this.tbSkontiert2.BackColor = System.Drawing.Color.Beige;
            this.tbSkontiert2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkontiert2.Location = new System.Drawing.Point(280, 24);
            this.tbSkontiert2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkontiert2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkontiert2.Name = "tbSkontiert2";
            this.tbSkontiert2.Protected = true;
            this.tbSkontiert2.ReadOnly = true;
            this.tbSkontiert2.Size = new System.Drawing.Size(94, 21);
            this.tbSkontiert2.TabIndex = 39;
            this.tbSkontiert2.TabStop = false;
            this.toolTip.SetToolTip(this.tbSkontiert2, "Der Skontierte Gesamtwert des Beleges nach abzug des Skontobetrages 2");
            this.tbSkontiert2.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 21);
            this.label1.TabIndex = 38;
            this.label1.Text = "Skontobetrag1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSkontiert1
            // 
            this.tbSkontiert1.BackColor = System.Drawing.Color.Beige;
            this.tbSkontiert1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkontiert1.Location = new System.Drawing.Point(280, 0);
            this.tbSkontiert1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkontiert1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkontiert1.Name = "tbSkontiert1";
            this.tbSkontiert1.Protected = true;
            this.tbSkontiert1.ReadOnly = true;
            this.tbSkontiert1.Size = new System.Drawing.Size(94, 21);
            this.tbSkontiert1.TabIndex = 39;
            this.tbSkontiert1.TabStop = false;
            this.toolTip.SetToolTip(this.tbSkontiert1, "Der Skontierte Gesamtwert des Beleges nach abzug des Skontobetrages 1");
            this.tbSkontiert1.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(208, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(64, 21);
            this.label17.TabIndex = 38;
            this.label17.Text = "Skontiert1";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVerbucht
            // 
            this.cbVerbucht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbVerbucht.Location = new System.Drawing.Point(768, 41);
            this.cbVerbucht.Name = "cbVerbucht";
            this.cbVerbucht.Protected = true;
            this.cbVerbucht.ProtectedSperre = true;
            this.cbVerbucht.Size = new System.Drawing.Size(92, 20);
            this.cbVerbucht.TabIndex = 54;
            this.cbVerbucht.TabStop = false;
            this.cbVerbucht.Text = "Gebucht";
            this.toolTip.SetToolTip(this.cbVerbucht, "markiert Rechnung als gebucht");
            // 
            // cbDATEVausgelagert
            // 
            this.cbDATEVausgelagert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDATEVausgelagert.Location = new System.Drawing.Point(768, 65);
            this.cbDATEVausgelagert.Name = "cbDATEVausgelagert";
            this.cbDATEVausgelagert.Protected = true;
            this.cbDATEVausgelagert.ProtectedSperre = true;
            this.cbDATEVausgelagert.Size = new System.Drawing.Size(120, 21);
            this.cbDATEVausgelagert.TabIndex = 1;
            this.cbDATEVausgelagert.TabStop = false;
            this.cbDATEVausgelagert.Text = "DATEV exportiert";
            // 
            // cbRechnungErhalten
            // 
            this.cbRechnungErhalten.Location = new System.Drawing.Point(768, 41);
            this.cbRechnungErhalten.Name = "cbRechnungErhalten";
            this.cbRechnungErhalten.Protected = true;
            this.cbRechnungErhalten.ProtectedSperre = true;
            this.cbRechnungErhalten.Size = new System.Drawing.Size(150, 20);
            this.cbRechnungErhalten.TabIndex = 55;
            this.cbRechnungErhalten.TabStop = false;
            this.cbRechnungErhalten.Text = "Rechnung vollständig";
            this.toolTip.SetToolTip(this.cbRechnungErhalten, "Alle Positionen in diesem Beleg wurden komplett in eine Rechnung gezogen");
            // 
            // cbBezahlt
            // 
            this.cbBezahlt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbBezahlt.Location = new System.Drawing.Point(768, 17);
            this.cbBezahlt.Name = "cbBezahlt";
            this.cbBezahlt.Protected = true;
            this.cbBezahlt.ProtectedSperre = true;
            this.cbBezahlt.Size = new System.Drawing.Size(76, 20);
            this.cbBezahlt.TabIndex = 52;
            this.cbBezahlt.TabStop = false;
            this.cbBezahlt.Text = "Bezahlt";
            this.toolTip.SetToolTip(this.cbBezahlt, "markiert Rechnung als bezahlt");
            // 
            // cbWareErhalten
            // 
            this.cbWareErhalten.Location = new System.Drawing.Point(768, 17);
            this.cbWareErhalten.Name = "cbWareErhalten";
            this.cbWareErhalten.Protected = true;
            this.cbWareErhalten.ProtectedSperre = true;
            this.cbWareErhalten.Size = new System.Drawing.Size(121, 20);
            this.cbWareErhalten.TabIndex = 53;
            this.cbWareErhalten.TabStop = false;
            this.cbWareErhalten.Text = "Ware vollständig";
            this.toolTip.SetToolTip(this.cbWareErhalten, "Die Positionen dieses Belegs wurden vollständig in den Folgebeleg überführt");
            // 
            // panelKalkulation
            // 
            this.panelKalkulation.Controls.Add(this.lbMarge);
            this.panelKalkulation.Controls.Add(this.tbRohgewinnPos);
            this.panelKalkulation.Controls.Add(this.lbPositionenAusgewählt);
            this.panelKalkulation.Controls.Add(this.tbMargePos);
            this.panelKalkulation.Controls.Add(this.lbRohgewinnPos);
            this.panelKalkulation.Controls.Add(this.lbRohgewinn);
            this.panelKalkulation.Controls.Add(this.lbMargePos);
            this.panelKalkulation.Controls.Add(this.tbPositionenAusgewählt);
            this.panelKalkulation.Controls.Add(this.tbMarge);
            this.panelKalkulation.Controls.Add(this.tbRohgewinn);
            this.panelKalkulation.Location = new System.Drawing.Point(8, 16);
            this.panelKalkulation.Name = "panelKalkulation";
            this.panelKalkulation.Size = new System.Drawing.Size(352, 72);
            this.panelKalkulation.TabIndex = 45;
            // 
            // lbMarge
            // 
            this.lbMarge.Location = new System.Drawing.Point(208, 0);
            this.lbMarge.Name = "lbMarge";
            this.lbMarge.Size = new System.Drawing.Size(43, 21);
            this.lbMarge.TabIndex = 40;
            this.lbMarge.Text = "Marge";
            this.lbMarge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMarge.Visible = false;
            // 
            // tbRohgewinnPos
            // 
            this.tbRohgewinnPos.BackColor = System.Drawing.Color.Beige;
            this.tbRohgewinnPos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohgewinnPos.Location = new System.Drawing.Point(104, 24);
            this.tbRohgewinnPos.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbRohgewinnPos.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbRohgewinnPos.Name = "tbRohgewinnPos";
            this.tbRohgewinnPos.Protected = true;
            this.tbRohgewinnPos.ReadOnly = true;
            this.tbRohgewinnPos.Size = new System.Drawing.Size(96, 21);
            this.tbRohgewinnPos.TabIndex = 39;
            this.tbRohgewinnPos.TabStop = false;
            this.tbRohgewinnPos.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            this.tbRohgewinnPos.Visible = false;
            // 
            // lbPositionenAusgewählt
            // 
            this.lbPositionenAusgewählt.Location = new System.Drawing.Point(0, 48);
            this.lbPositionenAusgewählt.Name = "lbPositionenAusgewählt";
            this.lbPositionenAusgewählt.Size = new System.Drawing.Size(146, 21);
            this.lbPositionenAusgewählt.TabIndex = 42;
            this.lbPositionenAusgewählt.Text = "Positionen ausgewählt";
            this.lbPositionenAusgewählt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbPositionenAusgewählt.Visible = false;
            // 
            // tbMargePos
            // 
            this.tbMargePos.BackColor = System.Drawing.Color.Beige;
            this.tbMargePos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMargePos.Location = new System.Drawing.Point(280, 24);
            this.tbMargePos.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbMargePos.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMargePos.Name = "tbMargePos";
            this.tbMargePos.Protected = true;
            this.tbMargePos.ReadOnly = true;
            this.tbMargePos.Size = new System.Drawing.Size(72, 21);
            this.tbMargePos.TabIndex = 41;
            this.tbMargePos.TabStop = false;
            this.toolTip.SetToolTip(this.tbMargePos, "Die Marge der ausgewählten Position");
            this.tbMargePos.Value = new decimal(new int[] {
            9999,
            0,
            0,
            131072});
            this.tbMargePos.Visible = false;
            // 
            // lbRohgewinnPos
            // 
            this.lbRohgewinnPos.Location = new System.Drawing.Point(0, 24);
            this.lbRohgewinnPos.Name = "lbRohgewinnPos";
            this.lbRohgewinnPos.Size = new System.Drawing.Size(89, 21);
            this.lbRohgewinnPos.TabIndex = 8;
            this.lbRohgewinnPos.Text = "Rohertrag/Pos";
            this.lbRohgewinnPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRohgewinnPos.Visible = false;
            // 
            // lbRohgewinn
            // 
            this.lbRohgewinn.Location = new System.Drawing.Point(0, 0);
            this.lbRohgewinn.Name = "lbRohgewinn";
            this.lbRohgewinn.Size = new System.Drawing.Size(64, 21);
            this.lbRohgewinn.TabIndex = 38;
            this.lbRohgewinn.Text = "Rohertrag";
            this.lbRohgewinn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRohgewinn.Visible = false;
            // 
            // lbMargePos
            // 
            this.lbMargePos.Location = new System.Drawing.Point(208, 24);
            this.lbMargePos.Name = "lbMargePos";
            this.lbMargePos.Size = new System.Drawing.Size(68, 21);
            this.lbMargePos.TabIndex = 8;
            this.lbMargePos.Text = "Marge/Pos";
            this.lbMargePos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMargePos.Visible = false;
            // 
            // tbPositionenAusgewählt
            // 
            this.tbPositionenAusgewählt.BackColor = System.Drawing.Color.Beige;
            this.tbPositionenAusgewählt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPositionenAusgewählt.Location = new System.Drawing.Point(152, 48);
            this.tbPositionenAusgewählt.MaxLength = 11;
            this.tbPositionenAusgewählt.Name = "tbPositionenAusgewählt";
            this.tbPositionenAusgewählt.Protected = true;
            this.tbPositionenAusgewählt.ReadOnly = true;
            this.tbPositionenAusgewählt.Size = new System.Drawing.Size(48, 21);
            this.tbPositionenAusgewählt.TabIndex = 43;
            this.tbPositionenAusgewählt.TabStop = false;
            this.tbPositionenAusgewählt.Value = 999;
            // 
            // tbMarge
            // 
            this.tbMarge.BackColor = System.Drawing.Color.Beige;
            this.tbMarge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMarge.Location = new System.Drawing.Point(280, 0);
            this.tbMarge.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbMarge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMarge.Name = "tbMarge";
            this.tbMarge.Protected = true;
            this.tbMarge.ReadOnly = true;
            this.tbMarge.Size = new System.Drawing.Size(72, 21);
            this.tbMarge.TabIndex = 41;
            this.tbMarge.TabStop = false;
            this.toolTip.SetToolTip(this.tbMarge, "Die Marge des gesamten Belegs");
            this.tbMarge.Value = new decimal(new int[] {
            9999,
            0,
            0,
            131072});
            this.tbMarge.Visible = false;
            // 
            // tbRohgewinn
            // 
            this.tbRohgewinn.BackColor = System.Drawing.Color.Beige;
            this.tbRohgewinn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRohgewinn.Location = new System.Drawing.Point(104, 0);
            this.tbRohgewinn.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbRohgewinn.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbRohgewinn.Name = "tbRohgewinn";
            this.tbRohgewinn.Protected = true;
            this.tbRohgewinn.ReadOnly = true;
            this.tbRohgewinn.Size = new System.Drawing.Size(96, 21);
            this.tbRohgewinn.TabIndex = 39;
            this.tbRohgewinn.TabStop = false;
            this.tbRohgewinn.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            this.tbRohgewinn.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.gbAuftragswarscheinlichkeit);
            this.groupBox4.Controls.Add(this.gbProformaBetrag);
            this.groupBox4.Controls.Add(this.label53);
            this.groupBox4.Controls.Add(this.gbWährung);
            this.groupBox4.Controls.Add(this.cobZahlungsart);
            this.groupBox4.Controls.Add(this.laPreisliste);
            this.groupBox4.Controls.Add(this.cobPreisliste);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.tbFakturahinweis);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.tbBelegpreis);
            this.groupBox4.Controls.Add(this.tbRabatt);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.lvFakturaHinweis);
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(1000, 132);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // gbAuftragswarscheinlichkeit
            // 
            this.gbAuftragswarscheinlichkeit.Controls.Add(this.lbAuftragswarscheinlichkeit);
            this.gbAuftragswarscheinlichkeit.Controls.Add(this.tbAuftragswahrscheinlichkeit);
            this.gbAuftragswarscheinlichkeit.Controls.Add(this.label54);
            this.gbAuftragswarscheinlichkeit.Controls.Add(this.label52);
            this.gbAuftragswarscheinlichkeit.Controls.Add(this.cobAngebotsstatus);
            this.gbAuftragswarscheinlichkeit.Location = new System.Drawing.Point(8, 72);
            this.gbAuftragswarscheinlichkeit.Name = "gbAuftragswarscheinlichkeit";
            this.gbAuftragswarscheinlichkeit.Size = new System.Drawing.Size(520, 24);
            this.gbAuftragswarscheinlichkeit.TabIndex = 21;
            // 
            // lbAuftragswarscheinlichkeit
            // 
            this.lbAuftragswarscheinlichkeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAuftragswarscheinlichkeit.Location = new System.Drawing.Point(368, 0);
            this.lbAuftragswarscheinlichkeit.Name = "lbAuftragswarscheinlichkeit";
            this.lbAuftragswarscheinlichkeit.Size = new System.Drawing.Size(91, 21);
            this.lbAuftragswarscheinlichkeit.TabIndex = 12;
            this.lbAuftragswarscheinlichkeit.Text = "Auftrag Chance";
            this.lbAuftragswarscheinlichkeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAuftragswahrscheinlichkeit
            // 
            this.tbAuftragswahrscheinlichkeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAuftragswahrscheinlichkeit.BackColor = System.Drawing.SystemColors.Window;
            this.tbAuftragswahrscheinlichkeit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuftragswahrscheinlichkeit.Format = "n0";
            this.tbAuftragswahrscheinlichkeit.Location = new System.Drawing.Point(464, 0);
            this.tbAuftragswahrscheinlichkeit.MaxLength = 3;
            this.tbAuftragswahrscheinlichkeit.MaxValue = 100;
            this.tbAuftragswahrscheinlichkeit.MinValue = 0;
            this.tbAuftragswahrscheinlichkeit.Name = "tbAuftragswahrscheinlichkeit";
            this.tbAuftragswahrscheinlichkeit.Size = new System.Drawing.Size(40, 21);
            this.tbAuftragswahrscheinlichkeit.TabIndex = 13;
            this.toolTip.SetToolTip(this.tbAuftragswahrscheinlichkeit, "Sie können hier die vermutete Chance in Prozent eingeben, mit der das Angebot zum" +
        " Auftrag wird.");
            this.tbAuftragswahrscheinlichkeit.Value = 100;
            // 
            // label54
            // 
            this.label54.Location = new System.Drawing.Point(0, 0);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(94, 21);
            this.label54.TabIndex = 2;
            this.label54.Text = "Angebotsstatus";
            this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label52
            // 
            this.label52.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label52.Location = new System.Drawing.Point(504, 0);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(16, 21);
            this.label52.TabIndex = 18;
            this.label52.Text = "%";
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAngebotsstatus
            // 
            this.cobAngebotsstatus.IsReadOnly = false;
            this.cobAngebotsstatus.Location = new System.Drawing.Point(104, 0);
            this.cobAngebotsstatus.Name = "cobAngebotsstatus";
            this.cobAngebotsstatus.Size = new System.Drawing.Size(248, 23);
            this.cobAngebotsstatus.Sorted = true;
            this.cobAngebotsstatus.TabIndex = 22;
            // 
            // gbProformaBetrag
            // 
            this.gbProformaBetrag.Controls.Add(this.tbProformabetrag);
            this.gbProformaBetrag.Controls.Add(this.label51);
            this.gbProformaBetrag.Controls.Add(this.tbProformabetragProzent);
            this.gbProformaBetrag.Controls.Add(this.label50);
            this.gbProformaBetrag.Controls.Add(this.label49);
            this.gbProformaBetrag.Location = new System.Drawing.Point(376, 72);
            this.gbProformaBetrag.Name = "gbProformaBetrag";
            this.gbProformaBetrag.Size = new System.Drawing.Size(264, 24);
            this.gbProformaBetrag.TabIndex = 20;
            // 
            // tbProformabetrag
            // 
            this.tbProformabetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbProformabetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProformabetrag.Location = new System.Drawing.Point(96, 0);
            this.tbProformabetrag.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbProformabetrag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbProformabetrag.Name = "tbProformabetrag";
            this.tbProformabetrag.Size = new System.Drawing.Size(96, 21);
            this.tbProformabetrag.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbProformabetrag, "Der Betrag der in der Proformarechnung als Anzahlung dienen soll");
            this.tbProformabetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbProformabetrag.TextChanged += new System.EventHandler(this.tbProformabetrag_TextChanged);
            // 
            // label51
            // 
            this.label51.Location = new System.Drawing.Point(200, 0);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(13, 21);
            this.label51.TabIndex = 12;
            this.label51.Text = "=";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProformabetragProzent
            // 
            this.tbProformabetragProzent.BackColor = System.Drawing.SystemColors.Window;
            this.tbProformabetragProzent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProformabetragProzent.Format = "n0";
            this.tbProformabetragProzent.Location = new System.Drawing.Point(216, 0);
            this.tbProformabetragProzent.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbProformabetragProzent.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbProformabetragProzent.Name = "tbProformabetragProzent";
            this.tbProformabetragProzent.Size = new System.Drawing.Size(32, 21);
            this.tbProformabetragProzent.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbProformabetragProzent, "Anzahlung entspricht % vom Gesamtpreis");
            this.tbProformabetragProzent.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbProformabetragProzent.TextChanged += new System.EventHandler(this.tbProformabetragProzent_TextChanged);
            // 
            // label50
            // 
            this.label50.Location = new System.Drawing.Point(248, 0);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(16, 21);
            this.label50.TabIndex = 12;
            this.label50.Text = "%";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(0, 0);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(96, 24);
            this.label49.TabIndex = 5;
            this.label49.Text = "Proformabetrag";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label53
            // 
            this.label53.Location = new System.Drawing.Point(523, 48);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(16, 21);
            this.label53.TabIndex = 19;
            this.label53.Text = "%";
            this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbWährung
            // 
            this.gbWährung.Controls.Add(this.dateKurs);
            this.gbWährung.Controls.Add(this.zephirLabel2);
            this.gbWährung.Controls.Add(this.cobWährung);
            this.gbWährung.Controls.Add(this.label8);
            this.gbWährung.Controls.Add(this.label15);
            this.gbWährung.Controls.Add(this.tbKurs);
            this.gbWährung.Location = new System.Drawing.Point(656, 48);
            this.gbWährung.Name = "gbWährung";
            this.gbWährung.Size = new System.Drawing.Size(168, 70);
            this.gbWährung.TabIndex = 17;
            this.gbWährung.Validating += new System.ComponentModel.CancelEventHandler(this.gbWährung_Validating);
            // 
            // dateKurs
            // 
            this.dateKurs.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKurs.Location = new System.Drawing.Point(76, 47);
            this.dateKurs.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKurs.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateKurs.Name = "dateKurs";
            this.dateKurs.Size = new System.Drawing.Size(87, 21);
            this.dateKurs.TabIndex = 19;
            this.toolTip.SetToolTip(this.dateKurs, "Das Datum für das gültige Kursverhältnis zwischen Fremdwährung und Euro");
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(0, 47);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(70, 21);
            this.zephirLabel2.TabIndex = 18;
            this.zephirLabel2.Text = "Kursdatum";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobWährung
            // 
            this.cobWährung.IsReadOnly = false;
            this.cobWährung.Location = new System.Drawing.Point(76, 0);
            this.cobWährung.Name = "cobWährung";
            this.cobWährung.Size = new System.Drawing.Size(86, 23);
            this.cobWährung.Sorted = true;
            this.cobWährung.TabIndex = 15;
            this.toolTip.SetToolTip(this.cobWährung, "Die Währung in der der Beleg geführt werden soll. Das Häkchen \'In Belegwährung an" +
        "zeigen\' in den Anzeigeeinstellungen muss gesetzt sein damit der Beleg in der an" +
        "gegebenen Währung angezeigt wird");
            this.cobWährung.ContentChanged += new System.EventHandler(this.cobWährung_ContentChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 21);
            this.label8.TabIndex = 4;
            this.label8.Text = "Währung";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(0, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 21);
            this.label15.TabIndex = 9;
            this.label15.Text = "Kurs";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKurs
            // 
            this.tbKurs.Format = "F6";
            this.tbKurs.Location = new System.Drawing.Point(76, 24);
            this.tbKurs.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKurs.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKurs.Name = "tbKurs";
            this.tbKurs.Size = new System.Drawing.Size(86, 21);
            this.tbKurs.TabIndex = 16;
            this.tbKurs.Value = new decimal(new int[] {
            0,
            0,
            0,
            393216});
            // 
            // cobZahlungsart
            // 
            this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZahlungsart.Location = new System.Drawing.Point(112, 24);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.Size = new System.Drawing.Size(248, 23);
            this.cobZahlungsart.TabIndex = 1;
            // 
            // laPreisliste
            // 
            this.laPreisliste.Location = new System.Drawing.Point(656, 24);
            this.laPreisliste.Name = "laPreisliste";
            this.laPreisliste.Size = new System.Drawing.Size(60, 21);
            this.laPreisliste.TabIndex = 10;
            this.laPreisliste.Text = "Preisliste";
            this.laPreisliste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laPreisliste.Visible = false;
            // 
            // cobPreisliste
            // 
            this.cobPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPreisliste.Location = new System.Drawing.Point(732, 24);
            this.cobPreisliste.Name = "cobPreisliste";
            this.cobPreisliste.Size = new System.Drawing.Size(152, 23);
            this.cobPreisliste.TabIndex = 11;
            this.toolTip.SetToolTip(this.cobPreisliste, "Sie können hier eine Preisliste auswählen aus welcher Standardmäßig die Preise ge" +
        "zogen werden sollen");
            this.cobPreisliste.Visible = false;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(75, 21);
            this.label31.TabIndex = 0;
            this.label31.Text = "Zahlungsart";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 48);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(94, 21);
            this.label16.TabIndex = 2;
            this.label16.Text = "Fakturahinweis";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFakturahinweis
            // 
            this.tbFakturahinweis.BackColor = System.Drawing.SystemColors.Window;
            this.tbFakturahinweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFakturahinweis.Location = new System.Drawing.Point(112, 48);
            this.tbFakturahinweis.Name = "tbFakturahinweis";
            this.tbFakturahinweis.Size = new System.Drawing.Size(248, 21);
            this.tbFakturahinweis.TabIndex = 3;
            this.toolTip.SetToolTip(this.tbFakturahinweis, "Sie können hier einen Hinweis eintragen der beim Fakturieren des Belegs angezeigt" +
        " werden soll");
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(376, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 21);
            this.label14.TabIndex = 5;
            this.label14.Text = "Belegpreis";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegpreis
            // 
            this.tbBelegpreis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegpreis.Location = new System.Drawing.Point(472, 24);
            this.tbBelegpreis.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbBelegpreis.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbBelegpreis.Name = "tbBelegpreis";
            this.tbBelegpreis.Size = new System.Drawing.Size(96, 21);
            this.tbBelegpreis.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbBelegpreis, "Sie können hier den Gesamtpreis des Belegs ändern. Beim verlassen des Feldes werd" +
        "en Sie gefragt wie der Neue Preis auf den Beleg übernommen werden soll");
            this.tbBelegpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbBelegpreis.Validating += new System.ComponentModel.CancelEventHandler(this.tbBelegpreis_Validating);
            // 
            // tbRabatt
            // 
            this.tbRabatt.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabatt.Location = new System.Drawing.Point(472, 48);
            this.tbRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbRabatt.MinValue = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.tbRabatt.Name = "tbRabatt";
            this.tbRabatt.Size = new System.Drawing.Size(49, 21);
            this.tbRabatt.TabIndex = 8;
            this.toolTip.SetToolTip(this.tbRabatt, "Sie können hier einen Rabatt eingeben, der für den gesamten Beleg gilt.");
            this.tbRabatt.Value = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.tbRabatt.TextChanged += new System.EventHandler(this.tbRabatt_TextChanged);
            this.tbRabatt.Validated += new System.EventHandler(this.tbRabatt_Validated);
            this.tbRabatt.Enter += new System.EventHandler(this.tbRabatt_Enter);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(376, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 21);
            this.label2.TabIndex = 7;
            this.label2.Text = "Belegrabatt";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvFakturaHinweis
            // 
            this.lvFakturaHinweis.AllowColumnReorder = true;
            this.lvFakturaHinweis.BackColor = System.Drawing.SystemColors.Window;
            this.lvFakturaHinweis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeleg,
            this.chFakHinweis});
            this.lvFakturaHinweis.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvFakturaHinweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFakturaHinweis.FullRowSelect = true;
            this.lvFakturaHinweis.GridLines = true;
            this.lvFakturaHinweis.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFakturaHinweis.HideSelection = false;
            this.lvFakturaHinweis.Location = new System.Drawing.Point(112, 69);
            this.lvFakturaHinweis.Name = "lvFakturaHinweis";
            this.lvFakturaHinweis.Protected = false;
            this.lvFakturaHinweis.Size = new System.Drawing.Size(248, 57);
            this.lvFakturaHinweis.TabIndex = 22;
            this.lvFakturaHinweis.UseCompatibleStateImageBehavior = false;
            this.lvFakturaHinweis.View = System.Windows.Forms.View.Details;
            this.lvFakturaHinweis.ItemActivate += new System.EventHandler(this.lvFakturaHinweis_ItemActivate);
            // 
            // chBeleg
            // 
            this.chBeleg.Text = "Quellbeleg";
            this.chBeleg.Width = 80;
            // 
            // chFakHinweis
            // 
            this.chFakHinweis.Text = "Fakturahinweis";
            this.chFakHinweis.Width = 145;
            // 
            // menuNeu
            // 
            this.menuNeu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miArtikel,
            this.miKatalogartikel,
            this.miStückliste,
            this.miText,
            this.miBeistellung,
            this.menuItem3,
            this.miFormatPosition,
            this.miZeileEinfügen,
            this.miArtikelEKPaktualisieren,
            this.miVorbelegeKontextmenü});
            // 
            // miArtikel
            // 
            this.miArtikel.Index = 0;
            this.miArtikel.Shortcut = System.Windows.Forms.Shortcut.Alt1;
            this.miArtikel.Text = "Artikel";
            this.miArtikel.Click += new System.EventHandler(this.miArtikel_Click);
            // 
            // miKatalogartikel
            // 
            this.miKatalogartikel.Index = 1;
            this.miKatalogartikel.Shortcut = System.Windows.Forms.Shortcut.Alt2;
            this.miKatalogartikel.Text = "Katalogartikel";
            this.miKatalogartikel.Click += new System.EventHandler(this.miKatalogartikel_Click);
            // 
            // miStückliste
            // 
            this.miStückliste.Index = 2;
            this.miStückliste.Shortcut = System.Windows.Forms.Shortcut.Alt3;
            this.miStückliste.Text = "Stückliste";
            this.miStückliste.Click += new System.EventHandler(this.miStückliste_Click);
            // 
            // miText
            // 
            this.miText.Index = 3;
            this.miText.Shortcut = System.Windows.Forms.Shortcut.Alt4;
            this.miText.Text = "Text";
            this.miText.Click += new System.EventHandler(this.miText_Click);
            // 
            // miBeistellung
            // 
            this.miBeistellung.Index = 4;
            this.miBeistellung.Shortcut = System.Windows.Forms.Shortcut.Alt6;
            this.miBeistellung.Text = "Beistellung";
            this.miBeistellung.Click += new System.EventHandler(this.miBeistellung_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // miFormatPosition
            // 
            this.miFormatPosition.Index = 6;
            this.miFormatPosition.Shortcut = System.Windows.Forms.Shortcut.Alt5;
            this.miFormatPosition.Text = "Formatposition";
            this.miFormatPosition.Click += new System.EventHandler(this.miSteuerobjekt_Click);
            // 
            // miZeileEinfügen
            // 
            this.miZeileEinfügen.Index = 7;
            this.miZeileEinfügen.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.miZeileEinfügen.Text = "Zeile einfügen";
            this.miZeileEinfügen.Click += new System.EventHandler(this.miZeileEinfügen_Click);
            // 
            // miArtikelEKPaktualisieren
            // 
            this.miArtikelEKPaktualisieren.Index = 8;
            this.miArtikelEKPaktualisieren.Text = "Artikel-EKP aktualisieren";
            this.miArtikelEKPaktualisieren.Click += new System.EventHandler(this.miArtikelEKPaktualisieren_Click);
            // 
            // miVorbelegeKontextmenü
            // 
            this.miVorbelegeKontextmenü.Index = 9;
            this.miVorbelegeKontextmenü.Text = "Belegstruktur anzeigen";
            this.miVorbelegeKontextmenü.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // itemMenu2
            // 
            this.itemMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSeparator,
            this.miBearbeiten2,
            this.miKopieAnzeigen,
            this.miKopieren2,
            this.miLöschen2,
            this.miStaffelnEinfügenSeparator,
            this.miStaffelnEinfügen,
            this.miLieferdetailsSeparator,
            this.miLieferdetails});
            this.itemMenu2.Popup += new System.EventHandler(this.itemMenu2_Popup);
            // 
            // miSeparator
            // 
            this.miSeparator.Index = 0;
            this.miSeparator.Text = "-";
            // 
            // miBearbeiten2
            // 
            this.miBearbeiten2.Index = 1;
            this.miBearbeiten2.Text = "<Bearbeiten>";
            this.miBearbeiten2.Click += new System.EventHandler(this.miBearbeiten2_Click);
            // 
            // miKopieAnzeigen
            // 
            this.miKopieAnzeigen.Index = 2;
            this.miKopieAnzeigen.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.miKopieAnzeigen.Text = "Kopie anzeigen";
            this.miKopieAnzeigen.Click += new System.EventHandler(this.miKopieAnzeigen_Click);
            // 
            // miKopieren2
            // 
            this.miKopieren2.Index = 3;
            this.miKopieren2.Text = "<Kopieren>";
            this.miKopieren2.Click += new System.EventHandler(this.miKopieren2_Click);
            // 
            // miLöschen2
            // 
            this.miLöschen2.Index = 4;
            this.miLöschen2.Text = "<Löschen>";
            this.miLöschen2.Click += new System.EventHandler(this.miLöschen2_Click);
            // 
            // miStaffelnEinfügenSeparator
            // 
            this.miStaffelnEinfügenSeparator.Index = 5;
            this.miStaffelnEinfügenSeparator.Text = "-";
            // 
            // miStaffelnEinfügen
            // 
            this.miStaffelnEinfügen.Index = 6;
            this.miStaffelnEinfügen.Text = "Staffeln einfügen...";
            this.miStaffelnEinfügen.Click += new System.EventHandler(this.miStaffelnEinfügen_Click);
            // 
            // miLieferdetailsSeparator
            // 
            this.miLieferdetailsSeparator.Index = 7;
            this.miLieferdetailsSeparator.Text = "-";
            this.miLieferdetailsSeparator.Visible = false;
            // 
            // miLieferdetails
            // 
            this.miLieferdetails.Index = 8;
            this.miLieferdetails.Text = "Lieferdetails";
            this.miLieferdetails.Visible = false;
            this.miLieferdetails.Click += new System.EventHandler(this.miLieferdetails_Click);
            // 
            // menuFunktionen
            // 
            this.menuFunktionen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAbschließen,
            this.miVerfügbarkeit,
            this.miArchiv,
            this.miVorbelege,
            this.miReparieren});
            // 
            // miAbschließen
            // 
            this.miAbschließen.Index = 0;
            this.miAbschließen.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.miAbschließen.Text = "Beleg abschließen";
            this.miAbschließen.Click += new System.EventHandler(this.miAbschließen_Click);
            // 
            // miVerfügbarkeit
            // 
            this.miVerfügbarkeit.Index = 1;
            this.miVerfügbarkeit.Text = "Verfügbarkeit prüfen";
            this.miVerfügbarkeit.Click += new System.EventHandler(this.miVerfügbarkeit_Click);
            // 
            // miArchiv
            // 
            this.miArchiv.Index = 2;
            this.miArchiv.Text = "Beleg archivieren";
            this.miArchiv.Click += new System.EventHandler(this.miArchiv_Click);
            // 
            // miVorbelege
            // 
            this.miVorbelege.Index = 3;
            this.miVorbelege.Text = "Belegstruktur anzeigen";
            this.miVorbelege.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // miReparieren
            // 
            this.miReparieren.Enabled = false;
            this.miReparieren.Index = 4;
            this.miReparieren.Text = "Belegüberführungsstatus reparieren";
            this.miReparieren.Click += new System.EventHandler(this.miReparieren_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            this.imageList2.Images.SetKeyName(4, "");
            // 
            // timerBelegDruckeinstellungen
            // 
            this.timerBelegDruckeinstellungen.Tick += new System.EventHandler(this.timerBelegDruckeinstellungen_Tick);
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.ContextMenu = this.itemMenu2;
            this.lvPositionen.DruckenErmöglichen = false;
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(0, 318);
            this.lvPositionen.MultiSelect = true;
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(1008, 238);
            this.lvPositionen.SucheErmöglichen = false;
            this.lvPositionen.TabIndex = 0;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            this.lvPositionen.ItemActivate += new System.EventHandler(this.lvPositionen_ItemActivate);
            this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
            this.lvPositionen.DoubleClick += new System.EventHandler(this.lvPositionen_DoubleClick);
            // 
            // BelegEditFormularBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 560);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.lvPositionen);
            this.Name = "BelegEditFormularBase";
            this.Controls.SetChildIndex(this.lvPositionen, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabPageAllgmein.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panelGesamtwerte.ResumeLayout(false);
            this.panelGesamtwerte.PerformLayout();
            this.grpAllgemein.ResumeLayout(false);
            this.grpAllgemein.PerformLayout();
            this.tabPageDruck.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.grpBelegdruckEinstellungen.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.grpDruckEinstellungen.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageLogistik.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.grpLogistik.ResumeLayout(false);
            this.grpLogistik.PerformLayout();
            this.tabPageVerbuchungsschema.ResumeLayout(false);
            this.grpVerbuchungsschema.ResumeLayout(false);
            this.panelSteuerschlüsselwerte.ResumeLayout(false);
            this.panelSteuerschlüsselwerte.PerformLayout();
            this.paVertreter.ResumeLayout(false);
            this.paVertreter.PerformLayout();
            this.tabPageFaktura.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.panelSkonti.ResumeLayout(false);
            this.panelSkonti.PerformLayout();
            this.panelKalkulation.ResumeLayout(false);
            this.panelKalkulation.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbAuftragswarscheinlichkeit.ResumeLayout(false);
            this.gbAuftragswarscheinlichkeit.PerformLayout();
            this.gbProformaBetrag.ResumeLayout(false);
            this.gbProformaBetrag.PerformLayout();
            this.gbWährung.ResumeLayout(false);
            this.gbWährung.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
