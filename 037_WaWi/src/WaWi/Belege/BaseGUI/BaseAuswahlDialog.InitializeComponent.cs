/*
 * Builds the six-tab position dialog in code, placing each control and wiring its events to
 * handlers elsewhere in the class; every OK button on each tab, and the "vor" button, calls
 * buOK_Click.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using ProjektModul;
using Stammdaten;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Artikelauswahldialog für Geschäftsbelege
	/// </summary>
	public partial class BaseAuswahlDialog : ZephirBaseDialog
	{
		#region Initialisierung

        /// <summary>
        /// Layout is suspended on every container before properties are set and resumed only at the
        /// end, so adding children does not trigger repeated layout passes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseAuswahlDialog));
            Bilder = new System.Windows.Forms.ImageList(components);
            tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            tabPageAllgemein = new System.Windows.Forms.TabPage();
            buKonfigurator = new WindowsControlLibrary.BaseControls.ZephirButton();
            buVor = new System.Windows.Forms.Button();
            buZurück = new System.Windows.Forms.Button();
            ucEinheitenPicker = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
            buFlNotiz = new System.Windows.Forms.Button();
            panelExtension = new System.Windows.Forms.Panel();
            pbNegRohertragIcon = new System.Windows.Forms.PictureBox();
            pictureHolder = new WindowsControlLibrary.SpecialControls.PictureHolder();
            zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbHerstellerrabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            lHerstellerrabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbEinzelpreisRabattiert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            lEinzelPreisRabattiert = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucGeschäftspartnerDirektartikel = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            lGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbEinkauf = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            tbSelbstkostenPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            lbSelbstkostenPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbProvisionierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbSkontierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            laFälligkeitsdatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laLagerPlatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
            dateLieferfrist = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laFälligkeitsdatum2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbNotizen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            dateFällig2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobLieferaddresse = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            cbPositionReservieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            cbDirektlieferung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            ucProjekt = new ProjektModul.ProjektePicker();
            label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buRabattAuswahl = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            tbArtikelnummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            lbStatusText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buAbbrechen = new System.Windows.Forms.Button();
            tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            tbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            labelRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            lbGesamtpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            buErweitert = new System.Windows.Forms.Button();
            label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbBez2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            buLangtext = new WindowsControlLibrary.BaseControls.ZephirButton();
            buKurztext = new WindowsControlLibrary.BaseControls.ZephirButton();
            artikelnummerPanel = new System.Windows.Forms.Panel();
            buKonditionsArtikel = new WindowsControlLibrary.BaseControls.ZephirButton();
            laArtikel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbBez1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tabPageObjekte = new System.Windows.Forms.TabPage();
            buEtikettendruck = new WindowsControlLibrary.BaseControls.ZephirButton();
            groupBox5 = new System.Windows.Forms.GroupBox();
            ucObjekte = new WaWi.Belege.Serials.PositionsObjekteControl();
            buAbbrechen3 = new System.Windows.Forms.Button();
            buOK3 = new WindowsControlLibrary.BaseControls.ZephirButton();
            tabPageSteuerung = new System.Windows.Forms.TabPage();
            groupBox3 = new System.Windows.Forms.GroupBox();
            zcbRetoure = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cobAlternativ = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            tbPosition = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            tbKundenposition = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laAlternativ = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buAbbrechen2 = new System.Windows.Forms.Button();
            buOK2 = new WindowsControlLibrary.BaseControls.ZephirButton();
            groupBox2 = new System.Windows.Forms.GroupBox();
            ucArtikelDruckParameter = new WindowsControlLibrary.Belege.DruckParameterControl();
            groupBox1 = new System.Windows.Forms.GroupBox();
            ucTeilsummenzugehörigkeit = new WindowsControlLibrary.Belege.DruckParameterControl();
            tabPageFaktura = new System.Windows.Forms.TabPage();
            groupBox4 = new System.Windows.Forms.GroupBox();
            cobVerwSchl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbVDAlk = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbVDAzk = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            groupBox6 = new System.Windows.Forms.GroupBox();
            ucSammelkonto = new FiBuModul.Sachkonto.SachKontoPicker();
            laSammelkonto = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobSteuerSchlüssel = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucSachkonto = new FiBuModul.Sachkonto.SachKontoPicker();
            ucKostenstelle = new FiBuModul.Kostenstelle.KostenstellePicker();
            label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucKostenträger = new FiBuModul.Kostenstelle.KostenstellePicker();
            lbFiBuKonto = new WindowsControlLibrary.BaseControls.ZephirLabel();
            gbVertreter = new System.Windows.Forms.GroupBox();
            ucVertreter1 = new ProvisionsgruppenModul.VertreterPicker();
            ucVertreter2 = new ProvisionsgruppenModul.VertreterPicker();
            tbVertreterAnteil2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            laAnteilVertreter2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laVertreter2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laVertreter1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buAbbrechen4 = new System.Windows.Forms.Button();
            buOK4 = new WindowsControlLibrary.BaseControls.ZephirButton();
            groupBox7 = new System.Windows.Forms.GroupBox();
            buGewichAkualisieren = new WindowsControlLibrary.BaseControls.ZephirButton();
            ucGewicht = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            laGewicht = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tBQuellbeleg = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbQuellPos = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            laQuellbeleg = new WindowsControlLibrary.BaseControls.ZephirLabel();
            ucZugeordneterGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            laZugeordneterGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laQuellPosMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tabPageSteuern = new System.Windows.Forms.TabPage();
            gbQSt = new System.Windows.Forms.GroupBox();
            lvQuellensteuer = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            chSteuerart = new System.Windows.Forms.ColumnHeader();
            chNr = new System.Windows.Forms.ColumnHeader();
            chSteuersatz = new System.Windows.Forms.ColumnHeader();
            chBasisbetrag = new System.Windows.Forms.ColumnHeader();
            chMinbetrag = new System.Windows.Forms.ColumnHeader();
            chMaxbetrag = new System.Windows.Forms.ColumnHeader();
            chFaktor = new System.Windows.Forms.ColumnHeader();
            chEinzelwert = new System.Windows.Forms.ColumnHeader();
            chGesamtwert = new System.Windows.Forms.ColumnHeader();
            chVerkaufskonto = new System.Windows.Forms.ColumnHeader();
            chEinkaufskonto = new System.Windows.Forms.ColumnHeader();
            chBefreiungskonto = new System.Windows.Forms.ColumnHeader();
            ucQStGwSt = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker();
            ucQStGewinn = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker();
            ucQStMwSt = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker();
            lQStGewinn = new WindowsControlLibrary.BaseControls.ZephirLabel();
            lQStMwSt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            lQStGwSt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buAbbrechen5 = new System.Windows.Forms.Button();
            buOK5 = new WindowsControlLibrary.BaseControls.ZephirButton();
            tabPageGebinde = new System.Windows.Forms.TabPage();
            gbArtikelObjekte = new WindowsControlLibrary.FocusableGroupBox();
            ctrlGebindeArtikelObjekte = new WaWi.Artikel.Gebindeverwaltung.GebindeauswahlControl();
            splitterDetails = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            zephirPanel1 = new WindowsControlLibrary.BaseControls.ZephirPanel();
            gbGebindeObjekte = new WindowsControlLibrary.FocusableGroupBox();
            ctrlGebindeTrägerObjekte = new WaWi.Artikel.Gebindeverwaltung.GebindeauswahlControl();
            buttonPanel = new WindowsControlLibrary.BaseControls.ZephirPanel();
            buGebindeZuordnungBearbeiten = new WindowsControlLibrary.BaseControls.ZephirButton();
            buAbbrechen6 = new System.Windows.Forms.Button();
            buOK6 = new WindowsControlLibrary.BaseControls.ZephirButton();
            errorProvider = new System.Windows.Forms.ErrorProvider(components);
            ((System.Windows.Forms.Control)(tabControl)).SuspendLayout();
            tabPageAllgemein.SuspendLayout();
            panelExtension.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbNegRohertragIcon)).BeginInit();
            artikelnummerPanel.SuspendLayout();
            tabPageObjekte.SuspendLayout();
            groupBox5.SuspendLayout();
            tabPageSteuerung.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPageFaktura.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox6.SuspendLayout();
            gbVertreter.SuspendLayout();
            groupBox7.SuspendLayout();
            tabPageSteuern.SuspendLayout();
            gbQSt.SuspendLayout();
            tabPageGebinde.SuspendLayout();
            ((System.Windows.Forms.Control)(gbArtikelObjekte)).SuspendLayout();
            ((System.Windows.Forms.Control)(zephirPanel1)).SuspendLayout();
            ((System.Windows.Forms.Control)(gbGebindeObjekte)).SuspendLayout();
            ((System.Windows.Forms.Control)(buttonPanel)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // Bilder
            // 
            Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            Bilder.TransparentColor = System.Drawing.Color.Transparent;
            Bilder.Images.SetKeyName(0, "EinzelpreisdetailsHelp.bmp");
            Bilder.Images.SetKeyName(1, "EinzelpreisdetailsKonditionen.bmp");
            // 
            // tabControl
            // 
            tabControl.ControlGuid = new System.Guid("8aa0efa8-01ee-47ac-82a9-45c679f2b3ed");
            tabControl.Controls.Add(tabPageAllgemein);
            tabControl.Controls.Add(tabPageObjekte);
            tabControl.Controls.Add(tabPageSteuerung);
            tabControl.Controls.Add(tabPageFaktura);
            tabControl.Controls.Add(tabPageSteuern);
            tabControl.Controls.Add(tabPageGebinde);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(759, 394);
            tabControl.TabIndex = 0;
            tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageAllgemein
            // 
            tabPageAllgemein.Controls.Add(buKonfigurator);
            tabPageAllgemein.Controls.Add(buVor);
            tabPageAllgemein.Controls.Add(buZurück);
            tabPageAllgemein.Controls.Add(ucEinheitenPicker);
            tabPageAllgemein.Controls.Add(buFlNotiz);
            tabPageAllgemein.Controls.Add(panelExtension);
            tabPageAllgemein.Controls.Add(buRabattAuswahl);
            tabPageAllgemein.Controls.Add(tbArtikelnummer2);
            tabPageAllgemein.Controls.Add(label9);
            tabPageAllgemein.Controls.Add(lbStatusText);
            tabPageAllgemein.Controls.Add(label6);
            tabPageAllgemein.Controls.Add(label22);
            tabPageAllgemein.Controls.Add(label4);
            tabPageAllgemein.Controls.Add(buAbbrechen);
            tabPageAllgemein.Controls.Add(tbRabatt);
            tabPageAllgemein.Controls.Add(tbMenge);
            tabPageAllgemein.Controls.Add(buOK);
            tabPageAllgemein.Controls.Add(tbGesamtpreis);
            tabPageAllgemein.Controls.Add(labelRabatt);
            tabPageAllgemein.Controls.Add(lbGesamtpreis);
            tabPageAllgemein.Controls.Add(tbEinzelpreis);
            tabPageAllgemein.Controls.Add(buErweitert);
            tabPageAllgemein.Controls.Add(label5);
            tabPageAllgemein.Controls.Add(label3);
            tabPageAllgemein.Controls.Add(tbBez2);
            tabPageAllgemein.Controls.Add(buLangtext);
            tabPageAllgemein.Controls.Add(buKurztext);
            tabPageAllgemein.Controls.Add(artikelnummerPanel);
            tabPageAllgemein.Controls.Add(laWährung);
            tabPageAllgemein.Controls.Add(lEinzelPreisRabattiert);
            tabPageAllgemein.Controls.Add(tbEinzelpreisRabattiert);
            tabPageAllgemein.Location = new System.Drawing.Point(4, 24);
            tabPageAllgemein.Name = "tabPageAllgemein";
            tabPageAllgemein.Size = new System.Drawing.Size(751, 366);
            tabPageAllgemein.TabIndex = 0;
            tabPageAllgemein.Text = "Allgemein";
            // 
            // buKonfigurator
            // 
            buKonfigurator.DialogResult = System.Windows.Forms.DialogResult.No;
            buKonfigurator.Location = new System.Drawing.Point(188, 52);
            buKonfigurator.Name = "buKonfigurator";
            buKonfigurator.Size = new System.Drawing.Size(37, 23);
            buKonfigurator.TabIndex = 61;
            buKonfigurator.Text = "Konfigurator";
            buKonfigurator.Visible = false;
            // 
            // buVor
            // 
            buVor.DialogResult = System.Windows.Forms.DialogResult.No;
            buVor.Location = new System.Drawing.Point(387, 120);
            buVor.Name = "buVor";
            buVor.Size = new System.Drawing.Size(75, 23);
            buVor.TabIndex = 60;
            buVor.Text = "vor";
            buVor.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buZurück
            // 
            buZurück.DialogResult = System.Windows.Forms.DialogResult.Yes;
            buZurück.Location = new System.Drawing.Point(299, 120);
            buZurück.Name = "buZurück";
            buZurück.Size = new System.Drawing.Size(75, 23);
            buZurück.TabIndex = 59;
            buZurück.Text = "zurück";
            // 
            // ucEinheitenPicker
            // 
            ucEinheitenPicker.Location = new System.Drawing.Point(72, 80);
            ucEinheitenPicker.Name = "ucEinheitenPicker";
            ucEinheitenPicker.Size = new System.Drawing.Size(104, 21);
            ucEinheitenPicker.TabIndex = 58;
            // 
            // buFlNotiz
            // 
            buFlNotiz.Location = new System.Drawing.Point(198, 120);
            buFlNotiz.Name = "buFlNotiz";
            buFlNotiz.Size = new System.Drawing.Size(85, 24);
            buFlNotiz.TabIndex = 57;
            buFlNotiz.Text = "FL-Notiz";
            buFlNotiz.UseVisualStyleBackColor = true;
            buFlNotiz.Click += new System.EventHandler(this.buFlNotiz_Click);
            // 
            // panelExtension
            // 
            panelExtension.Controls.Add(pbNegRohertragIcon);
            panelExtension.Controls.Add(pictureHolder);
            panelExtension.Controls.Add(zephirLabel7);
            panelExtension.Controls.Add(tbHerstellerrabatt);
            panelExtension.Controls.Add(lHerstellerrabatt);
            panelExtension.Controls.Add(ucGeschäftspartnerDirektartikel);
            panelExtension.Controls.Add(lGeschäftspartner);
            panelExtension.Controls.Add(cbEinkauf);
            panelExtension.Controls.Add(tbSelbstkostenPreis);
            panelExtension.Controls.Add(lbSelbstkostenPreis);
            panelExtension.Controls.Add(cbProvisionierbar);
            panelExtension.Controls.Add(cbSkontierbar);
            panelExtension.Controls.Add(laFälligkeitsdatum);
            panelExtension.Controls.Add(laLagerPlatz);
            panelExtension.Controls.Add(dateLieferfrist);
            panelExtension.Controls.Add(laLager);
            panelExtension.Controls.Add(laFälligkeitsdatum2);
            panelExtension.Controls.Add(tbNotizen);
            panelExtension.Controls.Add(dateFällig2);
            panelExtension.Controls.Add(label21);
            panelExtension.Controls.Add(label19);
            panelExtension.Controls.Add(cobLieferaddresse);
            panelExtension.Controls.Add(cbPositionReservieren);
            panelExtension.Controls.Add(ucLagerPicker);
            panelExtension.Controls.Add(cbDirektlieferung);
            panelExtension.Controls.Add(cobLagerplatz);
            panelExtension.Controls.Add(ucProjekt);
            panelExtension.Controls.Add(label29);
            panelExtension.Location = new System.Drawing.Point(0, 147);
            panelExtension.Name = "panelExtension";
            panelExtension.Size = new System.Drawing.Size(748, 219);
            panelExtension.TabIndex = 56;
            // 
            // pbNegRohertragIcon
            // 
            pbNegRohertragIcon.Image = WindowsControlLibrary.Properties.Resources.info;
            pbNegRohertragIcon.Location = new System.Drawing.Point(229, 11);
            pbNegRohertragIcon.Name = "pbNegRohertragIcon";
            pbNegRohertragIcon.Size = new System.Drawing.Size(21, 21);
            pbNegRohertragIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            pbNegRohertragIcon.TabIndex = 75;
            pbNegRohertragIcon.TabStop = false;
            toolTip.SetToolTip(pbNegRohertragIcon, "Mindestrohertrag wird nicht erreicht");
            // 
            // pictureHolder
            // 
            pictureHolder.BackColor = System.Drawing.SystemColors.Window;
            pictureHolder.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureHolder.ForeColor = System.Drawing.SystemColors.ControlText;
            pictureHolder.Größeändern = true;
            pictureHolder.ImageData = null;
            pictureHolder.Location = new System.Drawing.Point(649, 166);
            pictureHolder.Maxbreite = 144;
            pictureHolder.Maxhöhe = 184;
            pictureHolder.Name = "pictureHolder";
            pictureHolder.Protected = false;
            pictureHolder.Size = new System.Drawing.Size(53, 34);
            pictureHolder.TabIndex = 74;
            pictureHolder.TabStop = false;
            pictureHolder.Title = null;
            pictureHolder.Visible = false;
            pictureHolder.Zentrieren = true;
            // 
            // zephirLabel7
            // 
            zephirLabel7.Location = new System.Drawing.Point(198, 181);
            zephirLabel7.Name = "zephirLabel7";
            zephirLabel7.Size = new System.Drawing.Size(19, 21);
            zephirLabel7.TabIndex = 73;
            zephirLabel7.Text = "%";
            zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            zephirLabel7.Visible = false;
            // 
            // tbHerstellerrabatt
            // 
            tbHerstellerrabatt.BackColor = System.Drawing.SystemColors.Window;
            tbHerstellerrabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbHerstellerrabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbHerstellerrabatt.Format = "N4";
            tbHerstellerrabatt.Location = new System.Drawing.Point(113, 181);
            tbHerstellerrabatt.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            tbHerstellerrabatt.MinValue = new decimal(new int[] { 100, 0, 0, -2147483648 });
            tbHerstellerrabatt.Name = "tbHerstellerrabatt";
            tbHerstellerrabatt.Size = new System.Drawing.Size(81, 21);
            tbHerstellerrabatt.TabIndex = 69;
            tbHerstellerrabatt.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbHerstellerrabatt.Visible = false;
            tbHerstellerrabatt.TextChanged += new System.EventHandler(this.tbHerstellerrabatt_TextChanged);
            // 
            // lHerstellerrabatt
            // 
            lHerstellerrabatt.Location = new System.Drawing.Point(10, 181);
            lHerstellerrabatt.Name = "lHerstellerrabatt";
            lHerstellerrabatt.Size = new System.Drawing.Size(94, 21);
            lHerstellerrabatt.TabIndex = 72;
            lHerstellerrabatt.Text = "Herstellerrabatt";
            lHerstellerrabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lHerstellerrabatt.Visible = false;
            // 
            // tbEinzelpreisRabattiert
            // 
            tbEinzelpreisRabattiert.BackColor = System.Drawing.SystemColors.Window;
            tbEinzelpreisRabattiert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbEinzelpreisRabattiert.ForeColor = System.Drawing.SystemColors.ControlText;
            tbEinzelpreisRabattiert.Location = new System.Drawing.Point(539, 179);
            tbEinzelpreisRabattiert.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
            tbEinzelpreisRabattiert.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
            tbEinzelpreisRabattiert.Name = "tbVerkaufspreis";
            tbEinzelpreisRabattiert.Size = new System.Drawing.Size(104, 21);
            tbEinzelpreisRabattiert.TabIndex = 68;
            tbEinzelpreisRabattiert.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbEinzelpreisRabattiert.Visible = false;
            tbEinzelpreisRabattiert.TextChanged += new System.EventHandler(this.tbVerkaufspreis_TextChanged);
            // 
            // lEinzelPreisRabattiert
            // 
            lEinzelPreisRabattiert.Location = new System.Drawing.Point(456, 179);
            lEinzelPreisRabattiert.Name = "lVKPreis";
            lEinzelPreisRabattiert.Size = new System.Drawing.Size(79, 21);
            lEinzelPreisRabattiert.TabIndex = 71;
            lEinzelPreisRabattiert.Text = "Einzelpreis";
            lEinzelPreisRabattiert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lEinzelPreisRabattiert.Visible = false;
            // 
            // ucGeschäftspartnerDirektartikel
            // 
            ucGeschäftspartnerDirektartikel.GeschäftspartnerÄnderbar = true;
            ucGeschäftspartnerDirektartikel.Location = new System.Drawing.Point(338, 179);
            ucGeschäftspartnerDirektartikel.Name = "ucGeschäftspartnerDirektartikel";
            ucGeschäftspartnerDirektartikel.NummerValidieren = true;
            ucGeschäftspartnerDirektartikel.Size = new System.Drawing.Size(102, 21);
            ucGeschäftspartnerDirektartikel.TabIndex = 67;
            ucGeschäftspartnerDirektartikel.Visible = false;
            ucGeschäftspartnerDirektartikel.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartnerDirektartikel_AuswahlGeändert);
            // 
            // lGeschäftspartner
            // 
            lGeschäftspartner.Location = new System.Drawing.Point(226, 179);
            lGeschäftspartner.Name = "lGeschäftspartner";
            lGeschäftspartner.Size = new System.Drawing.Size(106, 21);
            lGeschäftspartner.TabIndex = 70;
            lGeschäftspartner.Text = "<gp zugeordnet>";
            lGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lGeschäftspartner.Visible = false;
            // 
            // cbEinkauf
            // 
            cbEinkauf.Checked = true;
            cbEinkauf.CheckState = System.Windows.Forms.CheckState.Checked;
            cbEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            cbEinkauf.Location = new System.Drawing.Point(620, 139);
            cbEinkauf.Name = "cbEinkauf";
            cbEinkauf.ProtectedHelperMessage = null;
            cbEinkauf.Size = new System.Drawing.Size(91, 21);
            cbEinkauf.TabIndex = 37;
            cbEinkauf.Text = "Einkauf";
            toolTip.SetToolTip(cbEinkauf, "Gibt an, ob die Position in Bedarfsliste angezeigt wird.");
            cbEinkauf.Visible = false;
            // 
            // tbSelbstkostenPreis
            // 
            tbSelbstkostenPreis.BackColor = System.Drawing.SystemColors.Window;
            tbSelbstkostenPreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbSelbstkostenPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSelbstkostenPreis.Location = new System.Drawing.Point(121, 11);
            tbSelbstkostenPreis.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
            tbSelbstkostenPreis.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
            tbSelbstkostenPreis.Name = "tbSelbstkostenPreis";
            tbSelbstkostenPreis.Size = new System.Drawing.Size(104, 21);
            tbSelbstkostenPreis.TabIndex = 21;
            tbSelbstkostenPreis.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbSelbstkostenPreis.TextChanged += new System.EventHandler(this.tbSelbstkostenPreis_TextChanged);
            // 
            // lbSelbstkostenPreis
            // 
            lbSelbstkostenPreis.Location = new System.Drawing.Point(8, 11);
            lbSelbstkostenPreis.Name = "lbSelbstkostenPreis";
            lbSelbstkostenPreis.Size = new System.Drawing.Size(107, 21);
            lbSelbstkostenPreis.TabIndex = 20;
            lbSelbstkostenPreis.Text = "Selbstkostenpreis";
            lbSelbstkostenPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProvisionierbar
            // 
            cbProvisionierbar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            cbProvisionierbar.Location = new System.Drawing.Point(504, 139);
            cbProvisionierbar.Name = "cbProvisionierbar";
            cbProvisionierbar.ProtectedHelperMessage = null;
            cbProvisionierbar.Size = new System.Drawing.Size(110, 21);
            cbProvisionierbar.TabIndex = 33;
            cbProvisionierbar.Text = "Provisionierbar";
            toolTip.SetToolTip(cbProvisionierbar, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
            // 
            // cbSkontierbar
            // 
            cbSkontierbar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            cbSkontierbar.Location = new System.Drawing.Point(404, 139);
            cbSkontierbar.Name = "cbSkontierbar";
            cbSkontierbar.ProtectedHelperMessage = null;
            cbSkontierbar.Size = new System.Drawing.Size(91, 21);
            cbSkontierbar.TabIndex = 32;
            cbSkontierbar.Text = "Skontierbar";
            toolTip.SetToolTip(cbSkontierbar, "Für diese Position wird Skonto berechnet");
            // 
            // laFälligkeitsdatum
            // 
            laFälligkeitsdatum.Location = new System.Drawing.Point(8, 107);
            laFälligkeitsdatum.Name = "laFälligkeitsdatum";
            laFälligkeitsdatum.Size = new System.Drawing.Size(108, 21);
            laFälligkeitsdatum.TabIndex = 25;
            laFälligkeitsdatum.Text = "<datefällig1>";
            laFälligkeitsdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laLagerPlatz
            // 
            laLagerPlatz.Location = new System.Drawing.Point(308, 43);
            laLagerPlatz.Name = "laLagerPlatz";
            laLagerPlatz.Size = new System.Drawing.Size(99, 23);
            laLagerPlatz.TabIndex = 31;
            laLagerPlatz.Text = "Lagerplatz";
            laLagerPlatz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateLieferfrist
            // 
            dateLieferfrist.AllowEmpty = false;
            dateLieferfrist.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dateLieferfrist.ForeColor = System.Drawing.SystemColors.ControlText;
            dateLieferfrist.Location = new System.Drawing.Point(121, 107);
            dateLieferfrist.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            dateLieferfrist.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            dateLieferfrist.Name = "dateLieferfrist";
            dateLieferfrist.Size = new System.Drawing.Size(88, 21);
            dateLieferfrist.TabIndex = 26;
            dateLieferfrist.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            dateLieferfrist.Uhrzeitmöglich = false;
            dateLieferfrist.AuswahlGeändert += new System.EventHandler(this.dateLieferfrist_AuswahlGeändert);
            // 
            // laLager
            // 
            laLager.Location = new System.Drawing.Point(315, 11);
            laLager.Name = "laLager";
            laLager.Size = new System.Drawing.Size(92, 21);
            laLager.TabIndex = 29;
            laLager.Text = "Lager";
            laLager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laFälligkeitsdatum2
            // 
            laFälligkeitsdatum2.Location = new System.Drawing.Point(8, 139);
            laFälligkeitsdatum2.Name = "laFälligkeitsdatum2";
            laFälligkeitsdatum2.Size = new System.Drawing.Size(108, 21);
            laFälligkeitsdatum2.TabIndex = 27;
            laFälligkeitsdatum2.Text = "<dateFällig2>";
            laFälligkeitsdatum2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNotizen
            // 
            tbNotizen.BackColor = System.Drawing.SystemColors.Window;
            tbNotizen.ForeColor = System.Drawing.SystemColors.ControlText;
            tbNotizen.Location = new System.Drawing.Point(410, 107);
            tbNotizen.MaxLength = 32767;
            tbNotizen.Name = "tbNotizen";
            tbNotizen.Size = new System.Drawing.Size(335, 21);
            tbNotizen.TabIndex = 31;
            toolTip.SetToolTip(tbNotizen, "Sie können hier einen Informationstext hinterlegen, der nicht auf dem ausgedruckten Beleg erscheinen soll.");
            // 
            // dateFällig2
            // 
            dateFällig2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dateFällig2.ForeColor = System.Drawing.SystemColors.ControlText;
            dateFällig2.Location = new System.Drawing.Point(121, 139);
            dateFällig2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            dateFällig2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            dateFällig2.Name = "dateFällig2";
            dateFällig2.Size = new System.Drawing.Size(88, 21);
            dateFällig2.TabIndex = 27;
            dateFällig2.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            dateFällig2.Uhrzeitmöglich = false;
            // 
            // label21
            // 
            label21.Location = new System.Drawing.Point(315, 107);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(92, 21);
            label21.TabIndex = 36;
            label21.Text = "Notizen";
            label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            label19.Location = new System.Drawing.Point(8, 43);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(107, 23);
            label19.TabIndex = 22;
            label19.Text = "Lieferadresse";
            label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobLieferaddresse
            // 
            cobLieferaddresse.BackColor = System.Drawing.SystemColors.Window;
            cobLieferaddresse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobLieferaddresse.ForeColor = System.Drawing.SystemColors.ControlText;
            cobLieferaddresse.Location = new System.Drawing.Point(121, 43);
            cobLieferaddresse.Name = "cobLieferaddresse";
            cobLieferaddresse.SelectedID = 0;
            cobLieferaddresse.Size = new System.Drawing.Size(185, 23);
            cobLieferaddresse.TabIndex = 23;
            cobLieferaddresse.SelectedIndexChanged += new System.EventHandler(this.cobLieferaddresse_SelectedIndexChanged);
            // 
            // cbPositionReservieren
            // 
            cbPositionReservieren.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            cbPositionReservieren.Location = new System.Drawing.Point(144, 75);
            cbPositionReservieren.Name = "cbPositionReservieren";
            cbPositionReservieren.ProtectedHelperMessage = null;
            cbPositionReservieren.Size = new System.Drawing.Size(162, 21);
            cbPositionReservieren.TabIndex = 25;
            cbPositionReservieren.Text = "Position reservieren";
            toolTip.SetToolTip(cbPositionReservieren, "Die komplette Warenmenge in dieser Position soll im Lager für diesen Kunden reserviert werden");
            // 
            // ucLagerPicker
            // 
            ucLagerPicker.AllowEmpty = false;
            ucLagerPicker.LagerAuswahlAusInventur = false;
            ucLagerPicker.Location = new System.Drawing.Point(410, 11);
            ucLagerPicker.Name = "ucLagerPicker";
            ucLagerPicker.Size = new System.Drawing.Size(335, 21);
            ucLagerPicker.TabIndex = 28;
            ucLagerPicker.AuswahlGeändert += new System.EventHandler(this.ucLagerPicker_AuswahlGeändert);
            // 
            // cbDirektlieferung
            // 
            cbDirektlieferung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            cbDirektlieferung.Location = new System.Drawing.Point(8, 75);
            cbDirektlieferung.Name = "cbDirektlieferung";
            cbDirektlieferung.ProtectedHelperMessage = null;
            cbDirektlieferung.Size = new System.Drawing.Size(130, 21);
            cbDirektlieferung.TabIndex = 24;
            cbDirektlieferung.Text = "Direktlieferung";
            toolTip.SetToolTip(cbDirektlieferung, resources.GetString("cbDirektlieferung.ToolTip"));
            // 
            // cobLagerplatz
            // 
            cobLagerplatz.Location = new System.Drawing.Point(410, 43);
            cobLagerplatz.Name = "cobLagerplatz";
            cobLagerplatz.SelectedID = 0;
            cobLagerplatz.Size = new System.Drawing.Size(335, 23);
            cobLagerplatz.TabIndex = 29;
            cobLagerplatz.SelectedIndexChanged += new System.EventHandler(this.cobLagerplatz_SelectedIndexChanged);
            // 
            // ucProjekt
            // 
            ucProjekt.Location = new System.Drawing.Point(410, 75);
            ucProjekt.Name = "ucProjekt";
            ucProjekt.Size = new System.Drawing.Size(335, 21);
            ucProjekt.TabIndex = 30;
            // 
            // label29
            // 
            label29.Location = new System.Drawing.Point(315, 75);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(92, 21);
            label29.TabIndex = 34;
            label29.Text = "Projekt";
            label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buRabattAuswahl
            // 
            buRabattAuswahl.Location = new System.Drawing.Point(495, 80);
            buRabattAuswahl.Name = "buRabattAuswahl";
            buRabattAuswahl.Size = new System.Drawing.Size(19, 21);
            buRabattAuswahl.TabIndex = 54;
            toolTip.SetToolTip(buRabattAuswahl, "Wählen Sie hiermit einen Staffelpreis oder Rabatt aus");
            buRabattAuswahl.Click += new System.EventHandler(this.buRabattAuswahl_Click);
            // 
            // tbArtikelnummer2
            // 
            tbArtikelnummer2.BackColor = System.Drawing.SystemColors.Window;
            tbArtikelnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            tbArtikelnummer2.Location = new System.Drawing.Point(72, 32);
            tbArtikelnummer2.MaxLength = 32767;
            tbArtikelnummer2.Name = "tbArtikelnummer2";
            tbArtikelnummer2.Size = new System.Drawing.Size(104, 21);
            tbArtikelnummer2.TabIndex = 51;
            // 
            // label9
            // 
            label9.Location = new System.Drawing.Point(8, 32);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(56, 21);
            label9.TabIndex = 50;
            label9.Text = "Art.-Nr. 2";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbStatusText
            // 
            lbStatusText.Location = new System.Drawing.Point(208, 56);
            lbStatusText.Name = "lbStatusText";
            lbStatusText.Size = new System.Drawing.Size(2, 21);
            lbStatusText.TabIndex = 6;
            lbStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(311, 80);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(74, 21);
            label6.TabIndex = 7;
            label6.Text = "Einzelpreis";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            label22.Location = new System.Drawing.Point(714, 56);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(19, 21);
            label22.TabIndex = 11;
            label22.Text = "%";
            label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(8, 56);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(58, 21);
            label4.TabIndex = 0;
            label4.Text = "Menge";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAbbrechen
            // 
            buAbbrechen.CausesValidation = false;
            buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen.Location = new System.Drawing.Point(660, 120);
            buAbbrechen.Name = "buAbbrechen";
            buAbbrechen.Size = new System.Drawing.Size(85, 24);
            buAbbrechen.TabIndex = 19;
            buAbbrechen.Text = "Abbrechen";
            // 
            // tbRabatt
            // 
            tbRabatt.BackColor = System.Drawing.SystemColors.Window;
            tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            tbRabatt.Format = "N4";
            tbRabatt.Location = new System.Drawing.Point(610, 56);
            tbRabatt.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            tbRabatt.MinValue = new decimal(new int[] { 100, 0, 0, -2147483648 });
            tbRabatt.Name = "tbRabatt";
            tbRabatt.Size = new System.Drawing.Size(104, 21);
            tbRabatt.TabIndex = 10;
            toolTip.SetToolTip(tbRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
            tbRabatt.Value = new decimal(new int[] { 0, 0, 0, 262144 });
            tbRabatt.TextChanged += new System.EventHandler(this.tbRabatt_TextChanged);
            // 
            // tbMenge
            // 
            tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            tbMenge.Location = new System.Drawing.Point(72, 56);
            tbMenge.MaxValue = new decimal(new int[] { 1410065407, 2, 0, 0 });
            tbMenge.MinValue = new decimal(new int[] { 1410065407, 2, 0, -2147483648 });
            tbMenge.Name = "tbMenge";
            tbMenge.Protected = true;
            tbMenge.ReadOnly = true;
            tbMenge.Size = new System.Drawing.Size(103, 21);
            tbMenge.TabIndex = 1;
            tbMenge.TabStop = false;
            tbMenge.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbMenge.ContentChanged += new System.EventHandler(this.tbMengeBase_ContentChanged);
            tbMenge.Validated += new System.EventHandler(this.tbMenge_Validated);
            // 
            // buOK
            // 
            buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK.Location = new System.Drawing.Point(566, 120);
            buOK.Name = "buOK";
            buOK.Size = new System.Drawing.Size(85, 24);
            buOK.TabIndex = 18;
            buOK.Text = "OK";
            buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // tbGesamtpreis
            // 
            tbGesamtpreis.BackColor = System.Drawing.SystemColors.Window;
            tbGesamtpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            tbGesamtpreis.Location = new System.Drawing.Point(610, 80);
            tbGesamtpreis.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
            tbGesamtpreis.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
            tbGesamtpreis.Name = "tbGesamtpreis";
            tbGesamtpreis.Size = new System.Drawing.Size(104, 21);
            tbGesamtpreis.TabIndex = 13;
            tbGesamtpreis.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbGesamtpreis.ContentChanged += new System.EventHandler(this.tbGesamtpreis_ContentChanged);
            tbGesamtpreis.TextChanged += new System.EventHandler(this.tbGesamtpreis_TextChanged);
            tbGesamtpreis.Enter += new System.EventHandler(this.tbGesamtpreis_Enter);
            // 
            // labelRabatt
            // 
            labelRabatt.Location = new System.Drawing.Point(497, 56);
            labelRabatt.Name = "labelRabatt";
            labelRabatt.Size = new System.Drawing.Size(110, 21);
            labelRabatt.TabIndex = 9;
            labelRabatt.Text = "Rabatt";
            labelRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbGesamtpreis
            // 
            lbGesamtpreis.Location = new System.Drawing.Point(495, 80);
            lbGesamtpreis.Name = "lbGesamtpreis";
            lbGesamtpreis.Size = new System.Drawing.Size(112, 21);
            lbGesamtpreis.TabIndex = 12;
            lbGesamtpreis.Text = "Gesamtpreis";
            lbGesamtpreis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbEinzelpreis
            // 
            tbEinzelpreis.BackColor = System.Drawing.SystemColors.Window;
            tbEinzelpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            tbEinzelpreis.Location = new System.Drawing.Point(391, 80);
            tbEinzelpreis.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
            tbEinzelpreis.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
            tbEinzelpreis.Name = "tbEinzelpreis";
            tbEinzelpreis.Size = new System.Drawing.Size(104, 21);
            tbEinzelpreis.TabIndex = 8;
            tbEinzelpreis.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            tbEinzelpreis.ContentChanged += new System.EventHandler(this.tbEinzelpreis_ContentChanged);
            tbEinzelpreis.TextChanged += new System.EventHandler(this.tbEinzelpreis_TextChanged);
            tbEinzelpreis.Leave += new System.EventHandler(this.tbEinzelpreis_Leave);
            // 
            // buErweitert
            // 
            buErweitert.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            buErweitert.ImageIndex = 0;
            buErweitert.ImageList = Bilder;
            buErweitert.Location = new System.Drawing.Point(472, 120);
            buErweitert.Name = "buErweitert";
            buErweitert.Size = new System.Drawing.Size(85, 24);
            buErweitert.TabIndex = 17;
            buErweitert.Text = "Erweitern";
            toolTip.SetToolTip(buErweitert, "F6 - Zeigt erweiterte Optionen an");
            buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(193, 32);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(68, 21);
            label5.TabIndex = 2;
            label5.Text = "Bez. 2";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(8, 80);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(58, 23);
            label3.TabIndex = 4;
            label3.Text = "Einheit";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBez2
            // 
            tbBez2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            tbBez2.ForeColor = System.Drawing.SystemColors.ControlText;
            tbBez2.Location = new System.Drawing.Point(264, 32);
            tbBez2.MaxLength = 32767;
            tbBez2.Name = "tbBez2";
            tbBez2.Size = new System.Drawing.Size(450, 21);
            tbBez2.TabIndex = 3;
            // 
            // buLangtext
            // 
            buLangtext.ImageList = Bilder;
            buLangtext.Location = new System.Drawing.Point(10, 120);
            buLangtext.Name = "buLangtext";
            buLangtext.Size = new System.Drawing.Size(86, 24);
            buLangtext.TabIndex = 14;
            buLangtext.Text = "Langtext";
            toolTip.SetToolTip(buLangtext, "F4 - Bearbeiten Sie hier den Langtext der Position");
            buLangtext.Click += new System.EventHandler(this.buLangtext_Click);
            // 
            // buKurztext
            // 
            buKurztext.ImageList = Bilder;
            buKurztext.Location = new System.Drawing.Point(104, 120);
            buKurztext.Name = "buKurztext";
            buKurztext.Size = new System.Drawing.Size(85, 24);
            buKurztext.TabIndex = 15;
            buKurztext.Text = "Kurztext";
            toolTip.SetToolTip(buKurztext, "F5 - Bearbeiten Sie hier den Kurztext der Position");
            buKurztext.Click += new System.EventHandler(this.buKurztext_Click);
            // 
            // artikelnummerPanel
            // 
            artikelnummerPanel.Controls.Add(buKonditionsArtikel);
            artikelnummerPanel.Controls.Add(laArtikel);
            artikelnummerPanel.Controls.Add(label1);
            artikelnummerPanel.Controls.Add(tbBez1);
            artikelnummerPanel.Location = new System.Drawing.Point(8, 8);
            artikelnummerPanel.Name = "artikelnummerPanel";
            artikelnummerPanel.Size = new System.Drawing.Size(740, 24);
            artikelnummerPanel.TabIndex = 0;
            // 
            // buKonditionsArtikel
            // 
            buKonditionsArtikel.DialogResult = System.Windows.Forms.DialogResult.OK;
            buKonditionsArtikel.Location = new System.Drawing.Point(711, 0);
            buKonditionsArtikel.Name = "buKonditionsArtikel";
            buKonditionsArtikel.Size = new System.Drawing.Size(26, 24);
            buKonditionsArtikel.TabIndex = 61;
            buKonditionsArtikel.Text = "K";
            toolTip.SetToolTip(buKonditionsArtikel, "Wandelt das Anzeigeformat von Artikel zu Konditionsartikel um.");
            buKonditionsArtikel.Visible = false;
            buKonditionsArtikel.Click += new System.EventHandler(this.buKonditionsArtikel_Click);
            // 
            // laArtikel
            // 
            laArtikel.Location = new System.Drawing.Point(0, 0);
            laArtikel.Name = "laArtikel";
            laArtikel.Size = new System.Drawing.Size(63, 21);
            laArtikel.TabIndex = 0;
            laArtikel.Text = "<artikel>";
            laArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(182, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(71, 21);
            label1.TabIndex = 1;
            label1.Text = "Bez. 1";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbBez1
            // 
            tbBez1.BackColor = System.Drawing.SystemColors.Window;
            tbBez1.ForeColor = System.Drawing.SystemColors.ControlText;
            tbBez1.Location = new System.Drawing.Point(256, 0);
            tbBez1.MaxLength = 32767;
            tbBez1.Name = "tbBez1";
            tbBez1.Size = new System.Drawing.Size(450, 21);
            tbBez1.TabIndex = 2;
            tbBez1.TextChanged += new System.EventHandler(this.Picker_ContentChanged);
            // 
            // laWährung
            // 
            laWährung.Location = new System.Drawing.Point(714, 80);
            laWährung.Name = "laWährung";
            laWährung.Size = new System.Drawing.Size(32, 21);
            laWährung.TabIndex = 12;
            laWährung.Text = "?";
            laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageObjekte
            // 
            tabPageObjekte.Controls.Add(buEtikettendruck);
            tabPageObjekte.Controls.Add(groupBox5);
            tabPageObjekte.Controls.Add(buAbbrechen3);
            tabPageObjekte.Controls.Add(buOK3);
            tabPageObjekte.Location = new System.Drawing.Point(4, 24);
            tabPageObjekte.Name = "tabPageObjekte";
            tabPageObjekte.Size = new System.Drawing.Size(751, 366);
            tabPageObjekte.TabIndex = 2;
            tabPageObjekte.Text = "Serien/Chargen";
            // 
            // buEtikettendruck
            // 
            buEtikettendruck.Location = new System.Drawing.Point(255, 334);
            buEtikettendruck.Name = "buEtikettendruck";
            buEtikettendruck.Size = new System.Drawing.Size(180, 24);
            buEtikettendruck.TabIndex = 56;
            buEtikettendruck.Text = "Etikettendruck";
            buEtikettendruck.UseVisualStyleBackColor = true;
            buEtikettendruck.Click += new System.EventHandler(this.buEtikettendruck_Click);
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(ucObjekte);
            groupBox5.Location = new System.Drawing.Point(0, 0);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(748, 328);
            groupBox5.TabIndex = 55;
            groupBox5.TabStop = false;
            // 
            // ucObjekte
            // 
            ucObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            ucObjekte.IstBeistellung = false;
            ucObjekte.IstEinkauf = false;
            ucObjekte.Location = new System.Drawing.Point(3, 17);
            ucObjekte.Name = "ucObjekte";
            ucObjekte.Protected = false;
            ucObjekte.Size = new System.Drawing.Size(742, 308);
            ucObjekte.TabIndex = 54;
            // 
            // buAbbrechen3
            // 
            buAbbrechen3.Anchor = System.Windows.Forms.AnchorStyles.None;
            buAbbrechen3.CausesValidation = false;
            buAbbrechen3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen3.Location = new System.Drawing.Point(657, 330);
            buAbbrechen3.Name = "buAbbrechen3";
            buAbbrechen3.Size = new System.Drawing.Size(80, 24);
            buAbbrechen3.TabIndex = 53;
            buAbbrechen3.Text = "Abbrechen";
            // 
            // buOK3
            // 
            buOK3.Anchor = System.Windows.Forms.AnchorStyles.None;
            buOK3.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK3.Location = new System.Drawing.Point(565, 330);
            buOK3.Name = "buOK3";
            buOK3.Size = new System.Drawing.Size(80, 24);
            buOK3.TabIndex = 52;
            buOK3.Text = "OK";
            buOK3.Click += new System.EventHandler(this.buOK_Click);
            // 
            // tabPageSteuerung
            // 
            tabPageSteuerung.Controls.Add(groupBox3);
            tabPageSteuerung.Controls.Add(buAbbrechen2);
            tabPageSteuerung.Controls.Add(buOK2);
            tabPageSteuerung.Controls.Add(groupBox2);
            tabPageSteuerung.Controls.Add(groupBox1);
            tabPageSteuerung.Location = new System.Drawing.Point(4, 24);
            tabPageSteuerung.Name = "tabPageSteuerung";
            tabPageSteuerung.Size = new System.Drawing.Size(751, 366);
            tabPageSteuerung.TabIndex = 1;
            tabPageSteuerung.Text = "Druck";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(zcbRetoure);
            groupBox3.Controls.Add(cobAlternativ);
            groupBox3.Controls.Add(tbPosition);
            groupBox3.Controls.Add(tbKundenposition);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(laAlternativ);
            groupBox3.Location = new System.Drawing.Point(0, 221);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(751, 87);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Einstellungen";
            // 
            // zcbRetoure
            // 
            zcbRetoure.AutoSize = true;
            zcbRetoure.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            zcbRetoure.Location = new System.Drawing.Point(350, 58);
            zcbRetoure.Name = "zcbRetoure";
            zcbRetoure.Protected = true;
            zcbRetoure.ProtectedHelperMessage = null;
            zcbRetoure.ProtectedSperre = true;
            zcbRetoure.Size = new System.Drawing.Size(119, 19);
            zcbRetoure.TabIndex = 34;
            zcbRetoure.TabStop = false;
            zcbRetoure.Text = "Retoure-Position";
            toolTip.SetToolTip(zcbRetoure, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
            zcbRetoure.Visible = false;
            // 
            // cobAlternativ
            // 
            cobAlternativ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobAlternativ.Location = new System.Drawing.Point(350, 24);
            cobAlternativ.Name = "cobAlternativ";
            cobAlternativ.SelectedID = 0;
            cobAlternativ.Size = new System.Drawing.Size(136, 23);
            cobAlternativ.TabIndex = 6;
            toolTip.SetToolTip(cobAlternativ, "Diese Position ist eine Optional- oder eine Alternativposition. Ihr Wert wird nicht im Gesamtpreis des Beleges berücksichtigt");
            // 
            // tbPosition
            // 
            tbPosition.BackColor = System.Drawing.SystemColors.Window;
            tbPosition.ForeColor = System.Drawing.SystemColors.ControlText;
            tbPosition.Location = new System.Drawing.Point(123, 24);
            tbPosition.MaxLength = 32767;
            tbPosition.Name = "tbPosition";
            tbPosition.Size = new System.Drawing.Size(80, 21);
            tbPosition.TabIndex = 1;
            toolTip.SetToolTip(tbPosition, resources.GetString("tbPosition.ToolTip"));
            // 
            // tbKundenposition
            // 
            tbKundenposition.BackColor = System.Drawing.SystemColors.Window;
            tbKundenposition.ForeColor = System.Drawing.SystemColors.ControlText;
            tbKundenposition.Location = new System.Drawing.Point(123, 56);
            tbKundenposition.MaxLength = 32767;
            tbKundenposition.Name = "tbKundenposition";
            tbKundenposition.Size = new System.Drawing.Size(80, 21);
            tbKundenposition.TabIndex = 4;
            toolTip.SetToolTip(tbKundenposition, "Die Positionsnummer im Beleg des Geschäftspartners");
            // 
            // label8
            // 
            label8.Location = new System.Drawing.Point(8, 56);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(111, 21);
            label8.TabIndex = 3;
            label8.Text = "Kunden Pos.Nr.";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(8, 24);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(111, 21);
            label2.TabIndex = 0;
            label2.Text = "Alternative Pos.Nr.";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAlternativ
            // 
            laAlternativ.Location = new System.Drawing.Point(240, 24);
            laAlternativ.Name = "laAlternativ";
            laAlternativ.Size = new System.Drawing.Size(106, 23);
            laAlternativ.TabIndex = 5;
            laAlternativ.Text = "Positionstyp";
            laAlternativ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buAbbrechen2
            // 
            buAbbrechen2.Anchor = System.Windows.Forms.AnchorStyles.None;
            buAbbrechen2.CausesValidation = false;
            buAbbrechen2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen2.Location = new System.Drawing.Point(657, 314);
            buAbbrechen2.Name = "buAbbrechen2";
            buAbbrechen2.Size = new System.Drawing.Size(80, 24);
            buAbbrechen2.TabIndex = 51;
            buAbbrechen2.Text = "Abbrechen";
            // 
            // buOK2
            // 
            buOK2.Anchor = System.Windows.Forms.AnchorStyles.None;
            buOK2.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK2.Location = new System.Drawing.Point(565, 314);
            buOK2.Name = "buOK2";
            buOK2.Size = new System.Drawing.Size(80, 24);
            buOK2.TabIndex = 50;
            buOK2.Text = "OK";
            buOK2.Click += new System.EventHandler(this.buOK_Click);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(ucArtikelDruckParameter);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox2.Location = new System.Drawing.Point(0, 80);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(751, 142);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Druckanzeige";
            // 
            // ucArtikelDruckParameter
            // 
            ucArtikelDruckParameter.BackColor = System.Drawing.SystemColors.Control;
            ucArtikelDruckParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ucArtikelDruckParameter.CheckOnClick = true;
            ucArtikelDruckParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            ucArtikelDruckParameter.IntegralHeight = false;
            ucArtikelDruckParameter.Location = new System.Drawing.Point(3, 17);
            ucArtikelDruckParameter.MultiColumn = true;
            ucArtikelDruckParameter.Name = "ucArtikelDruckParameter";
            ucArtikelDruckParameter.Protected = false;
            ucArtikelDruckParameter.Size = new System.Drawing.Size(745, 122);
            ucArtikelDruckParameter.TabIndex = 0;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(ucTeilsummenzugehörigkeit);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(751, 80);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Teilsummenzugehörigkeit";
            // 
            // ucTeilsummenzugehörigkeit
            // 
            ucTeilsummenzugehörigkeit.BackColor = System.Drawing.SystemColors.Control;
            ucTeilsummenzugehörigkeit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ucTeilsummenzugehörigkeit.CheckOnClick = true;
            ucTeilsummenzugehörigkeit.Dock = System.Windows.Forms.DockStyle.Fill;
            ucTeilsummenzugehörigkeit.IntegralHeight = false;
            ucTeilsummenzugehörigkeit.Location = new System.Drawing.Point(3, 17);
            ucTeilsummenzugehörigkeit.MultiColumn = true;
            ucTeilsummenzugehörigkeit.Name = "ucTeilsummenzugehörigkeit";
            ucTeilsummenzugehörigkeit.Protected = false;
            ucTeilsummenzugehörigkeit.Size = new System.Drawing.Size(745, 60);
            ucTeilsummenzugehörigkeit.TabIndex = 0;
            // 
            // tabPageFaktura
            // 
            tabPageFaktura.Controls.Add(groupBox4);
            tabPageFaktura.Controls.Add(groupBox6);
            tabPageFaktura.Controls.Add(gbVertreter);
            tabPageFaktura.Controls.Add(buAbbrechen4);
            tabPageFaktura.Controls.Add(buOK4);
            tabPageFaktura.Controls.Add(groupBox7);
            tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            tabPageFaktura.Name = "tabPageFaktura";
            tabPageFaktura.Size = new System.Drawing.Size(751, 366);
            tabPageFaktura.TabIndex = 3;
            tabPageFaktura.Text = "Faktura";
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(cobVerwSchl);
            groupBox4.Controls.Add(zephirLabel3);
            groupBox4.Controls.Add(tbVDAlk);
            groupBox4.Controls.Add(zephirLabel1);
            groupBox4.Controls.Add(tbVDAzk);
            groupBox4.Controls.Add(zephirLabel2);
            groupBox4.Location = new System.Drawing.Point(0, 180);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(748, 50);
            groupBox4.TabIndex = 16;
            groupBox4.TabStop = false;
            groupBox4.Text = "VDA-Daten";
            // 
            // cobVerwSchl
            // 
            cobVerwSchl.BackColor = System.Drawing.SystemColors.Window;
            cobVerwSchl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobVerwSchl.ForeColor = System.Drawing.SystemColors.ControlText;
            cobVerwSchl.Location = new System.Drawing.Point(606, 19);
            cobVerwSchl.Name = "cobVerwSchl";
            cobVerwSchl.SelectedID = 0;
            cobVerwSchl.Size = new System.Drawing.Size(126, 23);
            cobVerwSchl.TabIndex = 55;
            toolTip.SetToolTip(cobVerwSchl, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
            // 
            // zephirLabel3
            // 
            zephirLabel3.Location = new System.Drawing.Point(497, 20);
            zephirLabel3.Name = "zephirLabel3";
            zephirLabel3.Size = new System.Drawing.Size(104, 23);
            zephirLabel3.TabIndex = 56;
            zephirLabel3.Text = "Verwend.-Schl.";
            zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbVDAlk
            // 
            tbVDAlk.BackColor = System.Drawing.SystemColors.Window;
            tbVDAlk.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVDAlk.Location = new System.Drawing.Point(316, 20);
            tbVDAlk.MaxLength = 7;
            tbVDAlk.Name = "tbVDAlk";
            tbVDAlk.Size = new System.Drawing.Size(68, 21);
            tbVDAlk.TabIndex = 54;
            // 
            // zephirLabel1
            // 
            zephirLabel1.Location = new System.Drawing.Point(186, 20);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new System.Drawing.Size(126, 21);
            zephirLabel1.TabIndex = 53;
            zephirLabel1.Text = "Lager Kunde";
            zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbVDAzk
            // 
            tbVDAzk.BackColor = System.Drawing.SystemColors.Window;
            tbVDAzk.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVDAzk.Location = new System.Drawing.Point(112, 20);
            tbVDAzk.MaxLength = 4;
            tbVDAzk.Name = "tbVDAzk";
            tbVDAzk.Size = new System.Drawing.Size(68, 21);
            tbVDAzk.TabIndex = 52;
            // 
            // zephirLabel2
            // 
            zephirLabel2.Location = new System.Drawing.Point(8, 20);
            zephirLabel2.Name = "zephirLabel2";
            zephirLabel2.Size = new System.Drawing.Size(100, 21);
            zephirLabel2.TabIndex = 10;
            zephirLabel2.Text = "Zeichen Kunde";
            zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(ucSammelkonto);
            groupBox6.Controls.Add(laSammelkonto);
            groupBox6.Controls.Add(cobSteuerSchlüssel);
            groupBox6.Controls.Add(label18);
            groupBox6.Controls.Add(ucSachkonto);
            groupBox6.Controls.Add(ucKostenstelle);
            groupBox6.Controls.Add(label16);
            groupBox6.Controls.Add(label17);
            groupBox6.Controls.Add(ucKostenträger);
            groupBox6.Controls.Add(lbFiBuKonto);
            groupBox6.Location = new System.Drawing.Point(0, 0);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new System.Drawing.Size(748, 98);
            groupBox6.TabIndex = 0;
            groupBox6.TabStop = false;
            groupBox6.Text = "Faktura";
            // 
            // ucSammelkonto
            // 
            ucSammelkonto.Location = new System.Drawing.Point(493, 68);
            ucSammelkonto.Name = "ucSammelkonto";
            ucSammelkonto.Size = new System.Drawing.Size(250, 21);
            ucSammelkonto.TabIndex = 13;
            ucSammelkonto.TextBoxVisible = true;
            // 
            // laSammelkonto
            // 
            laSammelkonto.Location = new System.Drawing.Point(371, 68);
            laSammelkonto.Name = "laSammelkonto";
            laSammelkonto.Size = new System.Drawing.Size(121, 21);
            laSammelkonto.TabIndex = 12;
            laSammelkonto.Text = "SK Verbindlichkeiten";
            laSammelkonto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobSteuerSchlüssel
            // 
            cobSteuerSchlüssel.BackColor = System.Drawing.SystemColors.Window;
            cobSteuerSchlüssel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobSteuerSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
            cobSteuerSchlüssel.Location = new System.Drawing.Point(661, 20);
            cobSteuerSchlüssel.Name = "cobSteuerSchlüssel";
            cobSteuerSchlüssel.SelectedID = 0;
            cobSteuerSchlüssel.Size = new System.Drawing.Size(71, 23);
            cobSteuerSchlüssel.TabIndex = 11;
            toolTip.SetToolTip(cobSteuerSchlüssel, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
            cobSteuerSchlüssel.SelectedIndexChanged += new System.EventHandler(this.cobSteuerSchlüssel_SelectedIndexChanged);
            // 
            // label18
            // 
            label18.Location = new System.Drawing.Point(559, 21);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(95, 20);
            label18.TabIndex = 10;
            label18.Text = "Steuerschl.";
            label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucSachkonto
            // 
            ucSachkonto.Location = new System.Drawing.Point(112, 68);
            ucSachkonto.Name = "ucSachkonto";
            ucSachkonto.Size = new System.Drawing.Size(250, 21);
            ucSachkonto.TabIndex = 5;
            ucSachkonto.TextBoxVisible = true;
            ucSachkonto.AuswahlGeändert += new System.EventHandler(this.ucSachkonto_AuswahlGeändert);
            ucSachkonto.Validating += new System.ComponentModel.CancelEventHandler(this.ucKostenkonto_Validating);
            // 
            // ucKostenstelle
            // 
            ucKostenstelle.KSTNummer = "";
            ucKostenstelle.KSTValidieren = true;
            ucKostenstelle.Location = new System.Drawing.Point(112, 20);
            ucKostenstelle.Name = "ucKostenstelle";
            ucKostenstelle.Size = new System.Drawing.Size(446, 22);
            ucKostenstelle.TabIndex = 1;
            ucKostenstelle.TextBoxVisible = true;
            ucKostenstelle.Typ = null;
            // 
            // label16
            // 
            label16.Location = new System.Drawing.Point(8, 20);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(100, 22);
            label16.TabIndex = 0;
            label16.Text = "Kostenstelle";
            label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            label17.Location = new System.Drawing.Point(8, 44);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(100, 21);
            label17.TabIndex = 2;
            label17.Text = "Kostenträger";
            label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKostenträger
            // 
            ucKostenträger.KSTNummer = "";
            ucKostenträger.KSTValidieren = true;
            ucKostenträger.Location = new System.Drawing.Point(112, 44);
            ucKostenträger.Name = "ucKostenträger";
            ucKostenträger.Size = new System.Drawing.Size(446, 21);
            ucKostenträger.TabIndex = 3;
            ucKostenträger.TextBoxVisible = true;
            ucKostenträger.Typ = null;
            // 
            // lbFiBuKonto
            // 
            lbFiBuKonto.Location = new System.Drawing.Point(8, 68);
            lbFiBuKonto.Name = "lbFiBuKonto";
            lbFiBuKonto.Size = new System.Drawing.Size(100, 21);
            lbFiBuKonto.TabIndex = 4;
            lbFiBuKonto.Text = "<konto>";
            lbFiBuKonto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVertreter
            // 
            gbVertreter.Controls.Add(ucVertreter1);
            gbVertreter.Controls.Add(ucVertreter2);
            gbVertreter.Controls.Add(tbVertreterAnteil2);
            gbVertreter.Controls.Add(laAnteilVertreter2);
            gbVertreter.Controls.Add(laVertreter2);
            gbVertreter.Controls.Add(laVertreter1);
            gbVertreter.Controls.Add(label10);
            gbVertreter.Location = new System.Drawing.Point(0, 100);
            gbVertreter.Name = "gbVertreter";
            gbVertreter.Size = new System.Drawing.Size(748, 74);
            gbVertreter.TabIndex = 15;
            gbVertreter.TabStop = false;
            gbVertreter.Text = "Vertreter";
            // 
            // ucVertreter1
            // 
            ucVertreter1.Location = new System.Drawing.Point(112, 20);
            ucVertreter1.Name = "ucVertreter1";
            ucVertreter1.Size = new System.Drawing.Size(384, 21);
            ucVertreter1.TabIndex = 7;
            ucVertreter1.Vertreter = null;
            ucVertreter1.VertreterID = 0;
            ucVertreter1.Vertreternummer = null;
            // 
            // ucVertreter2
            // 
            ucVertreter2.Location = new System.Drawing.Point(112, 44);
            ucVertreter2.Name = "ucVertreter2";
            ucVertreter2.Size = new System.Drawing.Size(384, 21);
            ucVertreter2.TabIndex = 9;
            ucVertreter2.Vertreter = null;
            ucVertreter2.VertreterID = 0;
            ucVertreter2.Vertreternummer = null;
            // 
            // tbVertreterAnteil2
            // 
            tbVertreterAnteil2.BackColor = System.Drawing.SystemColors.Window;
            tbVertreterAnteil2.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVertreterAnteil2.Location = new System.Drawing.Point(687, 44);
            tbVertreterAnteil2.MaxLength = 2;
            tbVertreterAnteil2.MaxValue = 99;
            tbVertreterAnteil2.MinValue = 0;
            tbVertreterAnteil2.Name = "tbVertreterAnteil2";
            tbVertreterAnteil2.Size = new System.Drawing.Size(24, 21);
            tbVertreterAnteil2.TabIndex = 13;
            toolTip.SetToolTip(tbVertreterAnteil2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            tbVertreterAnteil2.Value = 99;
            // 
            // laAnteilVertreter2
            // 
            laAnteilVertreter2.Location = new System.Drawing.Point(556, 44);
            laAnteilVertreter2.Name = "laAnteilVertreter2";
            laAnteilVertreter2.Size = new System.Drawing.Size(125, 21);
            laAnteilVertreter2.TabIndex = 12;
            laAnteilVertreter2.Text = "Anteil Vertreter 2";
            laAnteilVertreter2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            toolTip.SetToolTip(laAnteilVertreter2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            // 
            // laVertreter2
            // 
            laVertreter2.Location = new System.Drawing.Point(8, 44);
            laVertreter2.Name = "laVertreter2";
            laVertreter2.Size = new System.Drawing.Size(100, 21);
            laVertreter2.TabIndex = 8;
            laVertreter2.Text = "Vertreter 2";
            laVertreter2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVertreter1
            // 
            laVertreter1.Location = new System.Drawing.Point(8, 20);
            laVertreter1.Name = "laVertreter1";
            laVertreter1.Size = new System.Drawing.Size(100, 21);
            laVertreter1.TabIndex = 6;
            laVertreter1.Text = "Vertreter 1";
            laVertreter1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            label10.Location = new System.Drawing.Point(715, 44);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(17, 21);
            label10.TabIndex = 12;
            label10.Text = "%";
            label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTip.SetToolTip(label10, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            // 
            // buAbbrechen4
            // 
            buAbbrechen4.Anchor = System.Windows.Forms.AnchorStyles.None;
            buAbbrechen4.CausesValidation = false;
            buAbbrechen4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen4.Location = new System.Drawing.Point(657, 327);
            buAbbrechen4.Name = "buAbbrechen4";
            buAbbrechen4.Size = new System.Drawing.Size(80, 24);
            buAbbrechen4.TabIndex = 2;
            buAbbrechen4.Text = "Abbrechen";
            // 
            // buOK4
            // 
            buOK4.Anchor = System.Windows.Forms.AnchorStyles.None;
            buOK4.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK4.Location = new System.Drawing.Point(565, 327);
            buOK4.Name = "buOK4";
            buOK4.Size = new System.Drawing.Size(80, 24);
            buOK4.TabIndex = 1;
            buOK4.Text = "OK";
            buOK4.Click += new System.EventHandler(this.buOK_Click);
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(buGewichAkualisieren);
            groupBox7.Controls.Add(ucGewicht);
            groupBox7.Controls.Add(laGewicht);
            groupBox7.Controls.Add(tBQuellbeleg);
            groupBox7.Controls.Add(zephirLabel4);
            groupBox7.Controls.Add(tbQuellPos);
            groupBox7.Controls.Add(laQuellbeleg);
            groupBox7.Controls.Add(ucZugeordneterGeschäftspartner);
            groupBox7.Controls.Add(laZugeordneterGeschäftspartner);
            groupBox7.Controls.Add(laQuellPosMenge);
            groupBox7.Location = new System.Drawing.Point(0, 232);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new System.Drawing.Size(748, 92);
            groupBox7.TabIndex = 17;
            groupBox7.TabStop = false;
            groupBox7.Text = "Sonstiges";
            // 
            // buGewichAkualisieren
            // 
            buGewichAkualisieren.Image = ((System.Drawing.Image)(resources.GetObject("buGewichAkualisieren.Image")));
            buGewichAkualisieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            buGewichAkualisieren.Location = new System.Drawing.Point(705, 37);
            buGewichAkualisieren.Name = "buGewichAkualisieren";
            buGewichAkualisieren.Size = new System.Drawing.Size(27, 23);
            buGewichAkualisieren.TabIndex = 24;
            toolTip.SetToolTip(buGewichAkualisieren, "Einzelgewicht aus dem Stamm ziehen");
            buGewichAkualisieren.UseVisualStyleBackColor = true;
            buGewichAkualisieren.Click += new System.EventHandler(this.buGewichAkualisieren_Click);
            // 
            // ucGewicht
            // 
            ucGewicht.ComboboxProtected = false;
            ucGewicht.EinheitenListe = null;
            ucGewicht.Location = new System.Drawing.Point(582, 37);
            ucGewicht.Name = "ucGewicht";
            ucGewicht.Protected = false;
            ucGewicht.Size = new System.Drawing.Size(123, 24);
            ucGewicht.TabIndex = 23;
            ucGewicht.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            ucGewicht.TextboxProtected = false;
            ucGewicht.TextboxProtectedSperre = false;
            // 
            // laGewicht
            // 
            laGewicht.Location = new System.Drawing.Point(491, 38);
            laGewicht.Name = "laGewicht";
            laGewicht.Size = new System.Drawing.Size(86, 21);
            laGewicht.TabIndex = 22;
            laGewicht.Text = "Gewicht";
            laGewicht.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tBQuellbeleg
            // 
            tBQuellbeleg.ForeColor = System.Drawing.SystemColors.ControlText;
            tBQuellbeleg.Location = new System.Drawing.Point(112, 14);
            tBQuellbeleg.MaxLength = 32767;
            tBQuellbeleg.Name = "tBQuellbeleg";
            tBQuellbeleg.Protected = true;
            tBQuellbeleg.ProtectedSperre = true;
            tBQuellbeleg.ReadOnly = true;
            tBQuellbeleg.Size = new System.Drawing.Size(373, 21);
            tBQuellbeleg.TabIndex = 16;
            tBQuellbeleg.TabStop = false;
            // 
            // zephirLabel4
            // 
            zephirLabel4.Location = new System.Drawing.Point(488, 15);
            zephirLabel4.Name = "zephirLabel4";
            zephirLabel4.Size = new System.Drawing.Size(89, 21);
            zephirLabel4.TabIndex = 19;
            zephirLabel4.Text = "Position";
            zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbQuellPos
            // 
            tbQuellPos.ForeColor = System.Drawing.SystemColors.ControlText;
            tbQuellPos.Location = new System.Drawing.Point(584, 14);
            tbQuellPos.MaxLength = 32767;
            tbQuellPos.Name = "tbQuellPos";
            tbQuellPos.Protected = true;
            tbQuellPos.ProtectedSperre = true;
            tbQuellPos.ReadOnly = true;
            tbQuellPos.Size = new System.Drawing.Size(68, 21);
            tbQuellPos.TabIndex = 17;
            tbQuellPos.TabStop = false;
            tbQuellPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // laQuellbeleg
            // 
            laQuellbeleg.Location = new System.Drawing.Point(8, 14);
            laQuellbeleg.Name = "laQuellbeleg";
            laQuellbeleg.Size = new System.Drawing.Size(100, 21);
            laQuellbeleg.TabIndex = 15;
            laQuellbeleg.Text = "Quellbeleg:";
            laQuellbeleg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZugeordneterGeschäftspartner
            // 
            ucZugeordneterGeschäftspartner.GeschäftspartnerÄnderbar = true;
            ucZugeordneterGeschäftspartner.Location = new System.Drawing.Point(112, 38);
            ucZugeordneterGeschäftspartner.Name = "ucZugeordneterGeschäftspartner";
            ucZugeordneterGeschäftspartner.NummerValidieren = true;
            ucZugeordneterGeschäftspartner.Size = new System.Drawing.Size(373, 21);
            ucZugeordneterGeschäftspartner.TabIndex = 14;
            ucZugeordneterGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucZugeordneterGeschäftspartner_AuswahlGeändert);
            // 
            // laZugeordneterGeschäftspartner
            // 
            laZugeordneterGeschäftspartner.Location = new System.Drawing.Point(8, 38);
            laZugeordneterGeschäftspartner.Name = "laZugeordneterGeschäftspartner";
            laZugeordneterGeschäftspartner.Size = new System.Drawing.Size(100, 21);
            laZugeordneterGeschäftspartner.TabIndex = 10;
            laZugeordneterGeschäftspartner.Text = "<gp zugeordnet>";
            laZugeordneterGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laQuellPosMenge
            // 
            laQuellPosMenge.Location = new System.Drawing.Point(650, 14);
            laQuellPosMenge.Name = "laQuellPosMenge";
            laQuellPosMenge.Size = new System.Drawing.Size(80, 21);
            laQuellPosMenge.TabIndex = 21;
            laQuellPosMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageSteuern
            // 
            tabPageSteuern.BackColor = System.Drawing.SystemColors.Control;
            tabPageSteuern.Controls.Add(gbQSt);
            tabPageSteuern.Controls.Add(buAbbrechen5);
            tabPageSteuern.Controls.Add(buOK5);
            tabPageSteuern.Location = new System.Drawing.Point(4, 24);
            tabPageSteuern.Name = "tabPageSteuern";
            tabPageSteuern.Padding = new System.Windows.Forms.Padding(3);
            tabPageSteuern.Size = new System.Drawing.Size(751, 366);
            tabPageSteuern.TabIndex = 4;
            tabPageSteuern.Text = "Quellensteuer";
            // 
            // gbQSt
            // 
            gbQSt.Controls.Add(lvQuellensteuer);
            gbQSt.Controls.Add(ucQStGwSt);
            gbQSt.Controls.Add(ucQStGewinn);
            gbQSt.Controls.Add(ucQStMwSt);
            gbQSt.Controls.Add(lQStGewinn);
            gbQSt.Controls.Add(lQStMwSt);
            gbQSt.Controls.Add(lQStGwSt);
            gbQSt.Location = new System.Drawing.Point(0, 0);
            gbQSt.Name = "gbQSt";
            gbQSt.Size = new System.Drawing.Size(748, 327);
            gbQSt.TabIndex = 44;
            gbQSt.TabStop = false;
            gbQSt.Text = "Quellensteuer";
            // 
            // lvQuellensteuer
            // 
            lvQuellensteuer.AllowColumnReorder = true;
            lvQuellensteuer.BackColor = System.Drawing.SystemColors.Window;
            lvQuellensteuer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chSteuerart, chNr, chSteuersatz, chBasisbetrag, chMinbetrag, chMaxbetrag, chFaktor, chEinzelwert, chGesamtwert, chVerkaufskonto, chEinkaufskonto, chBefreiungskonto });
            lvQuellensteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            lvQuellensteuer.FullRowSelect = true;
            lvQuellensteuer.GridLines = true;
            lvQuellensteuer.HideSelection = false;
            lvQuellensteuer.Location = new System.Drawing.Point(0, 20);
            lvQuellensteuer.MultiSelect = true;
            lvQuellensteuer.Name = "lvQuellensteuer";
            lvQuellensteuer.Protected = false;
            lvQuellensteuer.Size = new System.Drawing.Size(743, 206);
            lvQuellensteuer.SpalteAnpassen = true;
            lvQuellensteuer.TabIndex = 0;
            lvQuellensteuer.UseCompatibleStateImageBehavior = false;
            lvQuellensteuer.View = System.Windows.Forms.View.Details;
            // 
            // chSteuerart
            // 
            chSteuerart.Text = "Steuerart";
            chSteuerart.Width = 72;
            // 
            // chNr
            // 
            chNr.Text = "Nr.";
            // 
            // chSteuersatz
            // 
            chSteuersatz.Text = "Steuersatz";
            chSteuersatz.Width = 70;
            // 
            // chBasisbetrag
            // 
            chBasisbetrag.Text = "Basisbetrag";
            chBasisbetrag.Width = 80;
            // 
            // chMinbetrag
            // 
            chMinbetrag.Text = "Minbetrag";
            chMinbetrag.Width = 69;
            // 
            // chMaxbetrag
            // 
            chMaxbetrag.Text = "Maxbetrag";
            chMaxbetrag.Width = 81;
            // 
            // chFaktor
            // 
            chFaktor.Text = "Faktor";
            chFaktor.Width = 48;
            // 
            // chEinzelwert
            // 
            chEinzelwert.Text = "Einzelwert";
            chEinzelwert.Width = 117;
            // 
            // chGesamtwert
            // 
            chGesamtwert.Text = "Gesamtwert";
            chGesamtwert.Width = 141;
            // 
            // chVerkaufskonto
            // 
            chVerkaufskonto.Text = "Verkaufskonto";
            // 
            // chEinkaufskonto
            // 
            chEinkaufskonto.Text = "Einkaufskonto";
            // 
            // chBefreiungskonto
            // 
            chBefreiungskonto.Text = "Befreiungskonto";
            // 
            // ucQStGwSt
            // 
            ucQStGwSt.Location = new System.Drawing.Point(93, 296);
            ucQStGwSt.Name = "ucQStGwSt";
            ucQStGwSt.NullZulässig = false;
            ucQStGwSt.Size = new System.Drawing.Size(232, 21);
            ucQStGwSt.TabIndex = 43;
            ucQStGwSt.AuswahlGeändert += new System.EventHandler(this.ucQStGwSt_AuswahlGeändert);
            // 
            // ucQStGewinn
            // 
            ucQStGewinn.Location = new System.Drawing.Point(93, 232);
            ucQStGewinn.Name = "ucQStGewinn";
            ucQStGewinn.NullZulässig = false;
            ucQStGewinn.Size = new System.Drawing.Size(232, 21);
            ucQStGewinn.TabIndex = 41;
            ucQStGewinn.AuswahlGeändert += new System.EventHandler(this.ucQStGewinn_AuswahlGeändert);
            // 
            // ucQStMwSt
            // 
            ucQStMwSt.Location = new System.Drawing.Point(93, 264);
            ucQStMwSt.Name = "ucQStMwSt";
            ucQStMwSt.NullZulässig = false;
            ucQStMwSt.Size = new System.Drawing.Size(232, 21);
            ucQStMwSt.TabIndex = 42;
            ucQStMwSt.AuswahlGeändert += new System.EventHandler(this.ucQStMwSt_AuswahlGeändert);
            // 
            // lQStGewinn
            // 
            lQStGewinn.Location = new System.Drawing.Point(6, 232);
            lQStGewinn.Name = "lQStGewinn";
            lQStGewinn.Size = new System.Drawing.Size(86, 21);
            lQStGewinn.TabIndex = 38;
            lQStGewinn.Text = "QSt Gewinn";
            lQStGewinn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lQStMwSt
            // 
            lQStMwSt.Location = new System.Drawing.Point(6, 264);
            lQStMwSt.Name = "lQStMwSt";
            lQStMwSt.Size = new System.Drawing.Size(86, 21);
            lQStMwSt.TabIndex = 39;
            lQStMwSt.Text = "QSt MwSt";
            lQStMwSt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lQStGwSt
            // 
            lQStGwSt.Location = new System.Drawing.Point(6, 296);
            lQStGwSt.Name = "lQStGwSt";
            lQStGwSt.Size = new System.Drawing.Size(86, 21);
            lQStGwSt.TabIndex = 40;
            lQStGwSt.Text = "QSt GwSt";
            lQStGwSt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAbbrechen5
            // 
            buAbbrechen5.Anchor = System.Windows.Forms.AnchorStyles.None;
            buAbbrechen5.CausesValidation = false;
            buAbbrechen5.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen5.Location = new System.Drawing.Point(661, 330);
            buAbbrechen5.Name = "buAbbrechen5";
            buAbbrechen5.Size = new System.Drawing.Size(80, 24);
            buAbbrechen5.TabIndex = 4;
            buAbbrechen5.Text = "Abbrechen";
            // 
            // buOK5
            // 
            buOK5.Anchor = System.Windows.Forms.AnchorStyles.None;
            buOK5.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK5.Location = new System.Drawing.Point(565, 330);
            buOK5.Name = "buOK5";
            buOK5.Size = new System.Drawing.Size(80, 24);
            buOK5.TabIndex = 3;
            buOK5.Text = "OK";
            buOK5.Click += new System.EventHandler(this.buOK_Click);
            // 
            // tabPageGebinde
            // 
            tabPageGebinde.BackColor = System.Drawing.SystemColors.Control;
            tabPageGebinde.Controls.Add(gbArtikelObjekte);
            tabPageGebinde.Controls.Add(splitterDetails);
            tabPageGebinde.Controls.Add(zephirPanel1);
            tabPageGebinde.Controls.Add(buAbbrechen6);
            tabPageGebinde.Controls.Add(buOK6);
            tabPageGebinde.Location = new System.Drawing.Point(4, 24);
            tabPageGebinde.Name = "tabPageGebinde";
            tabPageGebinde.Padding = new System.Windows.Forms.Padding(3);
            tabPageGebinde.Size = new System.Drawing.Size(751, 366);
            tabPageGebinde.TabIndex = 5;
            tabPageGebinde.Text = "Gebinde";
            // 
            // gbArtikelObjekte
            // 
            gbArtikelObjekte.Controls.Add(ctrlGebindeArtikelObjekte);
            gbArtikelObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            gbArtikelObjekte.Location = new System.Drawing.Point(253, 3);
            gbArtikelObjekte.Name = "gbArtikelObjekte";
            gbArtikelObjekte.Size = new System.Drawing.Size(495, 360);
            gbArtikelObjekte.TabIndex = 1;
            gbArtikelObjekte.TabStop = false;
            gbArtikelObjekte.Text = "Artikelobjekte";
            // 
            // ctrlGebindeArtikelObjekte
            // 
            ctrlGebindeArtikelObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            ctrlGebindeArtikelObjekte.Location = new System.Drawing.Point(3, 17);
            ctrlGebindeArtikelObjekte.Name = "ctrlGebindeArtikelObjekte";
            ctrlGebindeArtikelObjekte.Size = new System.Drawing.Size(489, 340);
            ctrlGebindeArtikelObjekte.TabIndex = 0;
            // 
            // splitterDetails
            // 
            splitterDetails.Location = new System.Drawing.Point(238, 3);
            splitterDetails.MinExtra = 100;
            splitterDetails.MinSize = 250;
            splitterDetails.Name = "splitterDetails";
            splitterDetails.Size = new System.Drawing.Size(15, 360);
            splitterDetails.TabIndex = 2;
            splitterDetails.TabStop = false;
            // 
            // zephirPanel1
            // 
            zephirPanel1.Controls.Add(gbGebindeObjekte);
            zephirPanel1.Controls.Add(buttonPanel);
            zephirPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            zephirPanel1.Location = new System.Drawing.Point(3, 3);
            zephirPanel1.Name = "zephirPanel1";
            zephirPanel1.Size = new System.Drawing.Size(235, 360);
            zephirPanel1.TabIndex = 1;
            // 
            // gbGebindeObjekte
            // 
            gbGebindeObjekte.Controls.Add(ctrlGebindeTrägerObjekte);
            gbGebindeObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            gbGebindeObjekte.Location = new System.Drawing.Point(0, 0);
            gbGebindeObjekte.Name = "gbGebindeObjekte";
            gbGebindeObjekte.Size = new System.Drawing.Size(235, 302);
            gbGebindeObjekte.TabIndex = 0;
            gbGebindeObjekte.TabStop = false;
            gbGebindeObjekte.Text = "Gebindeträger";
            // 
            // ctrlGebindeTrägerObjekte
            // 
            ctrlGebindeTrägerObjekte.Dock = System.Windows.Forms.DockStyle.Fill;
            ctrlGebindeTrägerObjekte.Location = new System.Drawing.Point(3, 17);
            ctrlGebindeTrägerObjekte.Name = "ctrlGebindeTrägerObjekte";
            ctrlGebindeTrägerObjekte.Size = new System.Drawing.Size(229, 282);
            ctrlGebindeTrägerObjekte.TabIndex = 0;
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(buGebindeZuordnungBearbeiten);
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new System.Drawing.Point(0, 302);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Size = new System.Drawing.Size(235, 58);
            buttonPanel.TabIndex = 2;
            // 
            // buGebindeZuordnungBearbeiten
            // 
            buGebindeZuordnungBearbeiten.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            buGebindeZuordnungBearbeiten.Image = ((System.Drawing.Image)(resources.GetObject("buGebindeZuordnungBearbeiten.Image")));
            buGebindeZuordnungBearbeiten.Location = new System.Drawing.Point(179, 3);
            buGebindeZuordnungBearbeiten.Name = "buGebindeZuordnungBearbeiten";
            buGebindeZuordnungBearbeiten.Size = new System.Drawing.Size(50, 50);
            buGebindeZuordnungBearbeiten.TabIndex = 1;
            toolTip.SetToolTip(buGebindeZuordnungBearbeiten, "Gebindezuordnungen bearbeiten");
            buGebindeZuordnungBearbeiten.UseVisualStyleBackColor = true;
            buGebindeZuordnungBearbeiten.Click += new System.EventHandler(this.buGebindeZuordnungBearbeiten_Click);
            // 
            // buAbbrechen6
            // 
            buAbbrechen6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            buAbbrechen6.CausesValidation = false;
            buAbbrechen6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen6.Location = new System.Drawing.Point(1211, 577);
            buAbbrechen6.Name = "buAbbrechen6";
            buAbbrechen6.Size = new System.Drawing.Size(80, 24);
            buAbbrechen6.TabIndex = 6;
            buAbbrechen6.Text = "Abbrechen";
            // 
            // buOK6
            // 
            buOK6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            buOK6.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK6.Location = new System.Drawing.Point(1125, 577);
            buOK6.Name = "buOK6";
            buOK6.Size = new System.Drawing.Size(80, 24);
            buOK6.TabIndex = 5;
            buOK6.Text = "OK";
            buOK6.Click += new System.EventHandler(this.buOK_Click);
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // BaseAuswahlDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            ClientSize = new System.Drawing.Size(759, 394);
            Controls.Add(tabControl);
            Name = "BaseAuswahlDialog";
            Text = "<Position>";
            VisibleChanged += new System.EventHandler(this.ArtikelAuswahlDialog_VisibleChanged);
            ((System.Windows.Forms.Control)(tabControl)).ResumeLayout(false);
            tabPageAllgemein.ResumeLayout(false);
            tabPageAllgemein.PerformLayout();
            panelExtension.ResumeLayout(false);
            panelExtension.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pbNegRohertragIcon)).EndInit();
            artikelnummerPanel.ResumeLayout(false);
            artikelnummerPanel.PerformLayout();
            tabPageObjekte.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            tabPageSteuerung.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            tabPageFaktura.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox6.ResumeLayout(false);
            gbVertreter.ResumeLayout(false);
            gbVertreter.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            tabPageSteuern.ResumeLayout(false);
            gbQSt.ResumeLayout(false);
            tabPageGebinde.ResumeLayout(false);
            ((System.Windows.Forms.Control)(gbArtikelObjekte)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(zephirPanel1)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(gbGebindeObjekte)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(buttonPanel)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);
        }

		#endregion
    }
}
