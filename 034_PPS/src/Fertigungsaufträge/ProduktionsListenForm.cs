using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using Fenvito;
using CallaTia;
using GeschäftspartnerModul;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// List form on ZephirBaseForm, constructed with the production license type; it has no single
    /// record of its own, so Datensatz returns null and Speicherabfrage always allows leaving.
    /// </summary>
    public class ProduktionsListenForm : ZephirBaseForm
    {
        private IContainer components;
        private ArtikelModul.ArtikelPicker ucProduktionsartikel;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private KundenModul.KundenPicker ucKunde;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbAnzahlDS;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        protected WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBedarf;
        protected ColumnHeader chArtikelnummer;
        protected ColumnHeader chBezeichnung;
        protected ColumnHeader chBestand;
        protected ColumnHeader chBestellt;
        protected ColumnHeader chProduktion;
        protected ColumnHeader chProduktionEingesteuert;
        protected ColumnHeader chVerfügt;
        protected ColumnHeader chSoll;
        protected ColumnHeader chMin;
        protected ColumnHeader chMax;
        protected ColumnHeader chProduktionsmenge;
        protected ColumnHeader chReserviert;
        protected ColumnHeader chEinheit;
        protected ColumnHeader chZeichnungsnummer;
        protected ColumnHeader chKunden;
        protected ColumnHeader chBelege;
        protected ColumnHeader chLieferfrist;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
        private TabPage tabPageAngebote;
        private TabPage tabAufträge;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker lieferBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker lieferVon;
        private ArtikelModul.ArtikelPicker ucMaterial;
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
        private ArtikelModul.ArtikelPicker ucUBGr;
        private ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy4;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy3;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDummy1;
        private TabPage tabUnabhängig;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvErgebnisse;
        private ColumnHeader chArtikelNr;
        private ColumnHeader chArtikelNr2;
        private ColumnHeader chArtikelBez;
        private ColumnHeader chArtikelBez2;
        private ColumnHeader chAufträge;
        private ColumnHeader chBedarf;
        private ColumnHeader chKundennummer;
        private ColumnHeader chKundenBez;
        private ColumnHeader chLieferfrist2;
        private ColumnHeader chFA;
        private BelegPicker ucAufträge;
        private Button buttonAbbrechen;
        private Button buttonOK;
        private TabPage tabErstellt;
        private ZephirListView lvErstellt;
        private ColumnHeader chEFA;
        private ColumnHeader chEStatus;
        private ColumnHeader chEArtNr;
        private ColumnHeader chEBez;
        private ColumnHeader chEMenge;
        private ColumnHeader chEKunden;
        private ColumnHeader chEErstellt;
        private ZephirCheckBox cbBgBelege;
        private ZephirCheckBox cbDummy5;
        /// <summary>
        /// Declared and initialised but not read by any method in this class.
        /// </summary>
        private ArrayList positionen = new ArrayList();
        /// <summary>
        /// Proposals returned by the last demand search; each one becomes a row of lvBedarf through
        /// CreateListViewItem.
        /// </summary>
        private List<ProduktionsvorschlagPPS> result;
        /// <summary>
        /// IDs of production orders and sub-orders created in this form, stored as both key and
        /// value; Add is always guarded by ContainsKey because SortedList throws on a duplicate
        /// key, and the keys stay ascending so Anzeigen can walk them backwards to list the newest
        /// ID first.
        /// </summary>
        private SortedList<int, int> erstellteFA = new SortedList<int, int>();
        /// <summary>
        /// Buffer of ListViewItems built by CreateListViewItem during one search; Anzeigen resets
        /// it to null before each demand search and MaskenLaden copies it into lvBedarf, so an
        /// empty result leaves it null and the count label shows 0.
        /// </summary>
        private ArrayList itemTemp;
        /// <summary>
        /// Evaluation algorithm taken from cobAuswertungsart; it is refreshed at each demand
        /// search, and Produzieren and Bearbeiten reuse the value from the last search rather than
        /// reading the combo box again.
        /// </summary>
        private PPSArtikelBedarfsAlgorithmus alg;
        private MenuItem miProduzieren;
        private MenuItem miProduzieren2;
        /// <summary>
        /// Text colour for rows whose proposal is flagged Ausgegraut; every other row uses
        /// colorStandard.
        /// </summary>
        private Color colorDelegiert = Color.FromArgb(0x90, 0x90, 0x60);
        private Color colorStandard = Color.Black;
        /// <summary>
        /// Set once by SetDialogModus; while true, Produzieren and Bearbeiten do nothing and
        /// OnClosing builds dialogPV.
        /// </summary>
        private bool dialogModus = false;
        /// <summary>
        /// Technology that dialog mode is restricted to; while it is set, ShowErstellt keeps the
        /// created tab hidden.
        /// </summary>
        private PPS.Planung.Technologien.Technologie mussTechnologie;
        /// <summary>
        /// Result of dialog mode, filled by OnClosing only when the form closes with OK.
        /// </summary>
        private Produktionsvorschlag dialogPV = null;
        /// <summary>
        /// Decimal places for quantity strings, used as the format "n" + nks; the default 2 is
        /// replaced in the constructor by the configured PPS setting.
        /// </summary>
        private int nks = 2;
        /// <summary>
        /// Stored user settings for the filter controls; BenutzereinstellungenLaden fills them and
        /// the constructor copies them onto the combo box and checkboxes.
        /// </summary>
        private int schema_auswertungsart;
        private bool schema_delegierteAusblenden;
        private bool schema_erstelltVon;
        private bool schema_autoSuche;
        private bool schema_optMatAusblenden;
        private bool schema_zusatzmengenIgnorieren;
        private bool schema_mitAbrufaufträgen;
        private bool schema_mitAbrufbestellungen;
        private bool schema_rekursiv;
        #region Toolbar
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The five cbDummy checkboxes sit, disabled, at the same spots as the
        /// real option checkboxes, and ucAufträge shares its spot with cobAuswertungsart, so SetGUI
        /// swaps them per tab. The three list views overlap at the same spot below the tab strip,
        /// and only one of them is visible at a time. The date pickers run Anzeigen on Validated,
        /// and the pickers run it on AuswahlGeändert.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProduktionsListenForm));
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.cbBgBelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOptMatAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbRekursiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAufträge = new BelegeModul.BelegPicker();
            this.cbMitAbrufbestellungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMitAbrufaufträgen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucUBGr = new ArtikelModul.ArtikelPicker();
            this.cbZusatzIgnorieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutoSuche = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbErstelltVon = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDelegierteAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbBezug = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMaterial = new ArtikelModul.ArtikelPicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lieferBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lieferVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbAnzahlDS = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucProduktionsartikel = new ArtikelModul.ArtikelPicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKunde = new KundenModul.KundenPicker();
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
            this.chKunden = new System.Windows.Forms.ColumnHeader();
            this.chBelege = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.lvErgebnisse = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNr2 = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBez = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBez2 = new System.Windows.Forms.ColumnHeader();
            this.chAufträge = new System.Windows.Forms.ColumnHeader();
            this.chBedarf = new System.Windows.Forms.ColumnHeader();
            this.chKundennummer = new System.Windows.Forms.ColumnHeader();
            this.chKundenBez = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist2 = new System.Windows.Forms.ColumnHeader();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.lvErstellt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chEFA = new System.Windows.Forms.ColumnHeader();
            this.chEStatus = new System.Windows.Forms.ColumnHeader();
            this.chEArtNr = new System.Windows.Forms.ColumnHeader();
            this.chEBez = new System.Windows.Forms.ColumnHeader();
            this.chEMenge = new System.Windows.Forms.ColumnHeader();
            this.chEKunden = new System.Windows.Forms.ColumnHeader();
            this.chEErstellt = new System.Windows.Forms.ColumnHeader();
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageAngebote = new System.Windows.Forms.TabPage();
            this.tabAufträge = new System.Windows.Forms.TabPage();
            this.tabUnabhängig = new System.Windows.Forms.TabPage();
            this.tabErstellt = new System.Windows.Forms.TabPage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            this.imageList.Images.SetKeyName(21, "funk2.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(970, 50);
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
            this.focusableGroupBox2.Size = new System.Drawing.Size(970, 153);
            this.focusableGroupBox2.TabIndex = 54;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Suchkriterien";
            // 
            // cbBgBelege
            // 
            this.cbBgBelege.Checked = true;
            this.cbBgBelege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBgBelege.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBgBelege.Location = new System.Drawing.Point(606, 129);
            this.cbBgBelege.Name = "cbBgBelege";
            this.cbBgBelege.Size = new System.Drawing.Size(350, 19);
            this.cbBgBelege.TabIndex = 32;
            this.cbBgBelege.Text = "Belege und Kunden zu Material- und Baugruppen anzeigen";
            this.cbBgBelege.UseVisualStyleBackColor = true;
            // 
            // cbOptMatAusblenden
            // 
            this.cbOptMatAusblenden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbOptMatAusblenden.Location = new System.Drawing.Point(330, 74);
            this.cbOptMatAusblenden.Name = "cbOptMatAusblenden";
            this.cbOptMatAusblenden.Size = new System.Drawing.Size(90, 19);
            this.cbOptMatAusblenden.TabIndex = 5;
            this.cbOptMatAusblenden.Text = "opt. ausbl.";
            this.cbOptMatAusblenden.UseVisualStyleBackColor = true;
            // 
            // cbRekursiv
            // 
            this.cbRekursiv.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbRekursiv.Location = new System.Drawing.Point(330, 100);
            this.cbRekursiv.Name = "cbRekursiv";
            this.cbRekursiv.Size = new System.Drawing.Size(90, 19);
            this.cbRekursiv.TabIndex = 7;
            this.cbRekursiv.Text = "gestaffelt";
            this.cbRekursiv.UseVisualStyleBackColor = true;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.AutoSize = true;
            this.zephirLabel7.Location = new System.Drawing.Point(419, 97);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(79, 15);
            this.zephirLabel7.TabIndex = 13;
            this.zephirLabel7.Text = "Lieferung ab:";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel7, "Frühestes Lieferdatum einer Belegposition");
            // 
            // ucAufträge
            // 
            this.ucAufträge.Beleg = null;
            this.ucAufträge.BelegTyp = BelegeModul.BelegTyp.Angebot;
            this.ucAufträge.BezeichnungVisible = false;
            this.ucAufträge.Location = new System.Drawing.Point(63, 122);
            this.ucAufträge.Name = "ucAufträge";
            this.ucAufträge.Size = new System.Drawing.Size(103, 21);
            this.ucAufträge.TabIndex = 31;
            this.ucAufträge.Visible = false;
            this.ucAufträge.AuswahlGeändert += new System.EventHandler(this.ucAufträge_AuswahlGeändert);
            // 
            // cbMitAbrufbestellungen
            // 
            this.cbMitAbrufbestellungen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbMitAbrufbestellungen.Location = new System.Drawing.Point(606, 72);
            this.cbMitAbrufbestellungen.Name = "cbMitAbrufbestellungen";
            this.cbMitAbrufbestellungen.Size = new System.Drawing.Size(302, 19);
            this.cbMitAbrufbestellungen.TabIndex = 24;
            this.cbMitAbrufbestellungen.Text = "Abrufbestellungen einbeziehen";
            this.cbMitAbrufbestellungen.UseVisualStyleBackColor = true;
            // 
            // cbMitAbrufaufträgen
            // 
            this.cbMitAbrufaufträgen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbMitAbrufaufträgen.Location = new System.Drawing.Point(606, 53);
            this.cbMitAbrufaufträgen.Name = "cbMitAbrufaufträgen";
            this.cbMitAbrufaufträgen.Size = new System.Drawing.Size(306, 19);
            this.cbMitAbrufaufträgen.TabIndex = 22;
            this.cbMitAbrufaufträgen.Text = "Abrufaufträge einbeziehen";
            this.cbMitAbrufaufträgen.UseVisualStyleBackColor = true;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.AutoSize = true;
            this.zephirLabel10.Location = new System.Drawing.Point(9, 97);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel10.TabIndex = 21;
            this.zephirLabel10.Text = "BG:";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUBGr
            // 
            this.ucUBGr.Artikel = null;
            this.ucUBGr.ArtikelNummer = "";
            this.ucUBGr.ArtikelValidieren = true;
            this.ucUBGr.Location = new System.Drawing.Point(63, 96);
            this.ucUBGr.Name = "ucUBGr";
            this.ucUBGr.Size = new System.Drawing.Size(260, 21);
            this.ucUBGr.TabIndex = 6;
            this.ucUBGr.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // cbZusatzIgnorieren
            // 
            this.cbZusatzIgnorieren.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbZusatzIgnorieren.Location = new System.Drawing.Point(606, 91);
            this.cbZusatzIgnorieren.Name = "cbZusatzIgnorieren";
            this.cbZusatzIgnorieren.Size = new System.Drawing.Size(302, 19);
            this.cbZusatzIgnorieren.TabIndex = 25;
            this.cbZusatzIgnorieren.Text = "Zusatzmengen ignorieren";
            this.cbZusatzIgnorieren.UseVisualStyleBackColor = true;
            // 
            // cbAutoSuche
            // 
            this.cbAutoSuche.Checked = true;
            this.cbAutoSuche.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoSuche.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAutoSuche.Location = new System.Drawing.Point(606, 34);
            this.cbAutoSuche.Name = "cbAutoSuche";
            this.cbAutoSuche.Size = new System.Drawing.Size(302, 19);
            this.cbAutoSuche.TabIndex = 21;
            this.cbAutoSuche.Text = "Suchdurchlauf beim Öffnen";
            this.cbAutoSuche.UseVisualStyleBackColor = true;
            // 
            // cbErstelltVon
            // 
            this.cbErstelltVon.Checked = true;
            this.cbErstelltVon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbErstelltVon.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbErstelltVon.Location = new System.Drawing.Point(606, 16);
            this.cbErstelltVon.Name = "cbErstelltVon";
            this.cbErstelltVon.Size = new System.Drawing.Size(308, 19);
            this.cbErstelltVon.TabIndex = 20;
            this.cbErstelltVon.Text = "Feld \"erstellt von\" beim Öffnen mit Filterdatum füllen";
            this.cbErstelltVon.UseVisualStyleBackColor = true;
            // 
            // cbDelegierteAusblenden
            // 
            this.cbDelegierteAusblenden.Checked = true;
            this.cbDelegierteAusblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDelegierteAusblenden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDelegierteAusblenden.Location = new System.Drawing.Point(606, 110);
            this.cbDelegierteAusblenden.Name = "cbDelegierteAusblenden";
            this.cbDelegierteAusblenden.Size = new System.Drawing.Size(302, 19);
            this.cbDelegierteAusblenden.TabIndex = 26;
            this.cbDelegierteAusblenden.Text = "an Bedarfsliste übergebene Artikel ausblenden";
            this.cbDelegierteAusblenden.UseVisualStyleBackColor = true;
            // 
            // lbBezug
            // 
            this.lbBezug.AutoSize = true;
            this.lbBezug.Location = new System.Drawing.Point(9, 123);
            this.lbBezug.Name = "lbBezug";
            this.lbBezug.Size = new System.Drawing.Size(44, 15);
            this.lbBezug.TabIndex = 17;
            this.lbBezug.Text = "Bezug:";
            this.lbBezug.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAuswertungsart
            // 
            this.cobAuswertungsart.FormattingEnabled = true;
            this.cobAuswertungsart.Location = new System.Drawing.Point(63, 122);
            this.cobAuswertungsart.Name = "cobAuswertungsart";
            this.cobAuswertungsart.Size = new System.Drawing.Size(130, 23);
            this.cobAuswertungsart.TabIndex = 8;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.AutoSize = true;
            this.zephirLabel8.Location = new System.Drawing.Point(9, 45);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(52, 15);
            this.zephirLabel8.TabIndex = 15;
            this.zephirLabel8.Text = "Produkt:";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMaterial
            // 
            this.ucMaterial.Artikel = null;
            this.ucMaterial.ArtikelNummer = "";
            this.ucMaterial.ArtikelValidieren = true;
            this.ucMaterial.Location = new System.Drawing.Point(63, 70);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(260, 21);
            this.ucMaterial.TabIndex = 4;
            this.ucMaterial.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.AutoSize = true;
            this.zephirLabel6.Location = new System.Drawing.Point(472, 125);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel6.TabIndex = 12;
            this.zephirLabel6.Text = "bis:";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel6, "Spätestes Lieferdatum einer Belegposition");
            // 
            // lieferBis
            // 
            this.lieferBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lieferBis.Location = new System.Drawing.Point(505, 124);
            this.lieferBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.lieferBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.lieferBis.Name = "lieferBis";
            this.lieferBis.Size = new System.Drawing.Size(87, 21);
            this.lieferBis.TabIndex = 12;
            this.lieferBis.Validated += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // lieferVon
            // 
            this.lieferVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lieferVon.Location = new System.Drawing.Point(505, 96);
            this.lieferVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.lieferVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.lieferVon.Name = "lieferVon";
            this.lieferVon.Size = new System.Drawing.Size(87, 21);
            this.lieferVon.TabIndex = 11;
            this.lieferVon.Validated += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zephirLabel4.Location = new System.Drawing.Point(202, 124);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(136, 15);
            this.zephirLabel4.TabIndex = 9;
            this.zephirLabel4.Text = "Gefundene Datensätze:";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(505, 46);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(87, 21);
            this.dateBis.TabIndex = 10;
            this.dateBis.Validated += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.AutoSize = true;
            this.zephirLabel5.Location = new System.Drawing.Point(471, 47);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel5.TabIndex = 7;
            this.zephirLabel5.Text = "bis:";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel5, "Spätestes Erstellungsdatum einer Belegposition");
            // 
            // lbAnzahlDS
            // 
            this.lbAnzahlDS.AutoSize = true;
            this.lbAnzahlDS.Location = new System.Drawing.Point(344, 124);
            this.lbAnzahlDS.Name = "lbAnzahlDS";
            this.lbAnzahlDS.Size = new System.Drawing.Size(14, 15);
            this.lbAnzahlDS.TabIndex = 6;
            this.lbAnzahlDS.Text = "0";
            this.lbAnzahlDS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(434, 19);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(64, 15);
            this.zephirLabel3.TabIndex = 5;
            this.zephirLabel3.Text = "erstellt ab:";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.zephirLabel3, "Frühestes Erstellungsdatum einer Belegposition");
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(505, 18);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(87, 21);
            this.dateVon.TabIndex = 9;
            this.dateVon.Validated += new System.EventHandler(this.datePicker_DateChanged);
            // 
            // ucProduktionsartikel
            // 
            this.ucProduktionsartikel.Artikel = null;
            this.ucProduktionsartikel.ArtikelNummer = "";
            this.ucProduktionsartikel.ArtikelValidieren = true;
            this.ucProduktionsartikel.Location = new System.Drawing.Point(63, 44);
            this.ucProduktionsartikel.Name = "ucProduktionsartikel";
            this.ucProduktionsartikel.Size = new System.Drawing.Size(345, 21);
            this.ucProduktionsartikel.TabIndex = 3;
            this.ucProduktionsartikel.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(9, 71);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(53, 15);
            this.zephirLabel2.TabIndex = 2;
            this.zephirLabel2.Text = "Material:";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(9, 19);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(46, 15);
            this.zephirLabel1.TabIndex = 1;
            this.zephirLabel1.Text = "Kunde:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKunde
            // 
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(63, 18);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(345, 21);
            this.ucKunde.TabIndex = 1;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucPicker_AuswahlChanged);
            // 
            // cbDummy1
            // 
            this.cbDummy1.Enabled = false;
            this.cbDummy1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy1.Location = new System.Drawing.Point(606, 53);
            this.cbDummy1.Name = "cbDummy1";
            this.cbDummy1.Size = new System.Drawing.Size(306, 19);
            this.cbDummy1.TabIndex = 27;
            this.cbDummy1.Text = "Abrufaufträge einbeziehen";
            this.cbDummy1.UseVisualStyleBackColor = true;
            this.cbDummy1.Visible = false;
            // 
            // cbDummy2
            // 
            this.cbDummy2.Enabled = false;
            this.cbDummy2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDummy2.Location = new System.Drawing.Point(606, 72);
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
            this.cbDummy3.Location = new System.Drawing.Point(606, 91);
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
            this.cbDummy4.Location = new System.Drawing.Point(606, 110);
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
            this.cbDummy5.Location = new System.Drawing.Point(606, 129);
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
            this.focusableGroupBox1.Size = new System.Drawing.Size(970, 416);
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
            this.chKunden,
            this.chBelege,
            this.chLieferfrist});
            this.lvBedarf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBedarf.FullRowSelect = true;
            this.lvBedarf.GridLines = true;
            this.lvBedarf.HideSelection = false;
            this.lvBedarf.Location = new System.Drawing.Point(4, 36);
            this.lvBedarf.MultiSelect = true;
            this.lvBedarf.Name = "lvBedarf";
            this.lvBedarf.Protected = false;
            this.lvBedarf.Size = new System.Drawing.Size(962, 375);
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
            this.chProduktion.Width = 73;
            // 
            // chProduktionEingesteuert
            // 
            this.chProduktionEingesteuert.Text = "in Prod. (eingest.)";
            this.chProduktionEingesteuert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduktionEingesteuert.Width = 73;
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
            // chKunden
            // 
            this.chKunden.Text = "Kunden";
            // 
            // chBelege
            // 
            this.chBelege.Text = "Belege";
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
            this.chAufträge,
            this.chBedarf,
            this.chKundennummer,
            this.chKundenBez,
            this.chLieferfrist2,
            this.chFA});
            this.lvErgebnisse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvErgebnisse.FullRowSelect = true;
            this.lvErgebnisse.GridLines = true;
            this.lvErgebnisse.HideSelection = false;
            this.lvErgebnisse.Location = new System.Drawing.Point(4, 36);
            this.lvErgebnisse.Name = "lvErgebnisse";
            this.lvErgebnisse.Protected = false;
            this.lvErgebnisse.Size = new System.Drawing.Size(962, 375);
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
            this.lvErstellt.Size = new System.Drawing.Size(962, 375);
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
            this.tabControl.Size = new System.Drawing.Size(962, 43);
            this.tabControl.TabIndex = 57;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageAngebote
            // 
            this.tabPageAngebote.Location = new System.Drawing.Point(4, 24);
            this.tabPageAngebote.Name = "tabPageAngebote";
            this.tabPageAngebote.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAngebote.Size = new System.Drawing.Size(954, 15);
            this.tabPageAngebote.TabIndex = 0;
            this.tabPageAngebote.Text = "Fertigungsangebote";
            // 
            // tabAufträge
            // 
            this.tabAufträge.Location = new System.Drawing.Point(4, 24);
            this.tabAufträge.Name = "tabAufträge";
            this.tabAufträge.Padding = new System.Windows.Forms.Padding(3);
            this.tabAufträge.Size = new System.Drawing.Size(954, 15);
            this.tabAufträge.TabIndex = 1;
            this.tabAufträge.Text = "Fertigungsaufträge";
            // 
            // tabUnabhängig
            // 
            this.tabUnabhängig.Location = new System.Drawing.Point(4, 24);
            this.tabUnabhängig.Name = "tabUnabhängig";
            this.tabUnabhängig.Size = new System.Drawing.Size(954, 15);
            this.tabUnabhängig.TabIndex = 2;
            this.tabUnabhängig.Text = "bedarfsunabhängige Aufträge";
            // 
            // tabErstellt
            // 
            this.tabErstellt.Location = new System.Drawing.Point(4, 24);
            this.tabErstellt.Name = "tabErstellt";
            this.tabErstellt.Size = new System.Drawing.Size(954, 15);
            this.tabErstellt.TabIndex = 3;
            this.tabErstellt.Text = "erstellte Aufträge";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pro2.gif");
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbbrechen.CausesValidation = false;
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Location = new System.Drawing.Point(890, 580);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buttonAbbrechen.TabIndex = 504;
            this.buttonAbbrechen.Text = "Abbrechen";
            this.buttonAbbrechen.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(806, 580);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 503;
            this.buttonOK.Text = "OK";
            this.buttonOK.Visible = false;
            // 
            // ProduktionsListenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(970, 609);
            this.Controls.Add(this.focusableGroupBox2);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.focusableGroupBox1);
            this.MinimumSize = new System.Drawing.Size(968, 336);
            this.Name = "ProduktionsListenForm";
            this.Text = "Liste der zu produzierenden Artikel";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.focusableGroupBox1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonAbbrechen, 0);
            this.Controls.SetChildIndex(this.focusableGroupBox2, 0);
            this.focusableGroupBox2.ResumeLayout(false);
            this.focusableGroupBox2.PerformLayout();
            this.focusableGroupBox1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Toolbar button for production, created in the constructor only once a user exists and
        /// inserted near the end of the toolbar.
        /// </summary>
        private ToolBarButton buProduzieren;
        #region Konstruktor
        /// <summary>
        /// Builds the form: layout, toolbar button, combo values and column types first, then the
        /// stored settings applied to the filter controls, InitForm, and an optional first search,
        /// followed by the context menus and tooltips.
        /// </summary>
        public ProduktionsListenForm() : base(LizenzTyp.FERTIGUNG, "50")
        {
            InitializeComponent();
            // The created tab stays hidden until something has been created; ShowErstellt adds it
            // back.
            this.tabControl.TabPages.Remove(this.tabErstellt);
            // Narrows the text box part of each picker to the same width so the filter rows line
            // up.
            ucUBGr.TextBoxWidth = 86;
            ucMaterial.TextBoxWidth = 86;
            ucProduktionsartikel.TextBoxWidth = 86;
            ucKunde.TextBoxWidth = 86;

            // Without a user the form stops after layout: no toolbar button, no column types, no
            // settings and no search.
            if (user == null)
                return;

            buProduzieren = new ToolBarButton("Produzieren");
            buProduzieren.ToolTipText = "Überführt Bedarf in Fertigungsaufträge - F11";
            // Copies image 21 of the inherited image list through AddImageToImageList and uses the
            // index it returns.
            buProduzieren.ImageIndex = AddImageToImageList(this.imageList.Images[21]);
            buProduzieren.Visible = true;

            // The combo holds the algorithm objects themselves, and DropDownList allows no free
            // text, so SelectedItem can be cast straight to PPSArtikelBedarfsAlgorithmus; it is
            // null when nothing is selected.
            cobAuswertungsart.Items.AddRange(PPSArtikelBedarfsAlgorithmus.GetValues());
            cobAuswertungsart.DropDownStyle = ComboBoxStyle.DropDownList;

            InitZephirBaseClass(null, null, false);
            buRefresh.Visible = true;
            buRefresh.Enabled = true;

            // isLoading stays true while the list view and its column types are set up, and is
            // cleared again afterwards.
            isLoading = true;
            UpdateButtons();
            // Restores the user's saved sort column for lvBedarf from the database before the list
            // view is registered with the base form.
            lvBedarf.Load_CustomSortColumn(User.Current.Datenbankverbindung, false);
            RegisterListView(this.lvBedarf);

            // Spaltentypen setzen
            ZephirColumnTypes[] col = new ZephirColumnTypes[this.lvBedarf.Columns.Count];
            col[chArtikelnummer.Index] = ZephirColumnTypes.Text;
            col[chBestand.Index] = ZephirColumnTypes.Float;
            col[chBestellt.Index] = ZephirColumnTypes.Float;
            col[chProduktionsmenge.Index] = ZephirColumnTypes.Float;
            col[chReserviert.Index] = ZephirColumnTypes.Float;
            col[chEinheit.Index] = ZephirColumnTypes.Text;
            col[chProduktion.Index] = ZephirColumnTypes.Float;
            col[chProduktionEingesteuert.Index] = ZephirColumnTypes.Float;
            col[chBezeichnung.Index] = ZephirColumnTypes.Text;
            col[chMax.Index] = ZephirColumnTypes.Float;
            col[chMin.Index] = ZephirColumnTypes.Float;
            col[chSoll.Index] = ZephirColumnTypes.Float;
            col[chVerfügt.Index] = ZephirColumnTypes.Float;
            col[chZeichnungsnummer.Index] = ZephirColumnTypes.Text;
            col[chKunden.Index] = ZephirColumnTypes.Text;
            col[chBelege.Index] = ZephirColumnTypes.Text;
            col[chLieferfrist.Index] = ZephirColumnTypes.Date;
            lvBedarf.SetColumnTypes(col);
            // The order picker searches only documents of the combined offer-and-inquiry type that
            // the independent query also filters on.
            ucAufträge.BelegTyp = BelegTyp.Angebot | BelegTyp.Anfrage;
            // Quantity decimal places come from the global settings; the same value is read again
            // after the second list view is set up.
            nks = ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            
            col = new ZephirColumnTypes[this.lvErgebnisse.Columns.Count];
            col[chArtikelNr.Index] = ZephirColumnTypes.Text;
            col[chArtikelNr2.Index] = ZephirColumnTypes.Text;
            col[chArtikelBez.Index] = ZephirColumnTypes.Text;
            col[chArtikelBez2.Index] = ZephirColumnTypes.Text;
            col[chAufträge.Index] = ZephirColumnTypes.Text;
            col[chBedarf.Index] = ZephirColumnTypes.Text;
            col[chKundennummer.Index] = ZephirColumnTypes.Int;
            col[chKundenBez.Index] = ZephirColumnTypes.Text;
            col[chLieferfrist2.Index] = ZephirColumnTypes.Date;
            col[chFA.Index] = ZephirColumnTypes.Text;
            lvErgebnisse.SetColumnTypes(col);
            nks = ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

            col = new ZephirColumnTypes[this.lvErstellt.Columns.Count];
            col[chEFA.Index] = ZephirColumnTypes.FA;
            col[chEStatus.Index] = ZephirColumnTypes.Text;
            col[chEArtNr.Index] = ZephirColumnTypes.Text;
            col[chEBez.Index] = ZephirColumnTypes.Text;
            col[chEMenge.Index] = ZephirColumnTypes.Decimal;
            col[chEKunden.Index] = ZephirColumnTypes.Text;
            col[chEErstellt.Index] = ZephirColumnTypes.DateTime;
            lvErstellt.SetColumnTypes(col);
            isLoading = false;

            // When the PPS settings fix the Bezug for the production list, that value overrides
            // the user's stored choice, and BenutzereinstellungenSpeichern then does not store the
            // index.
            if (PPSEinrichtung.GetEinrichtung().BezugInProdlisteVerwenden)
                schema_auswertungsart = PPSEinrichtung.GetEinrichtung().BezugInProdliste;

            // An index outside the item range leaves the combo without a selection instead of
            // throwing.
            if (schema_auswertungsart >= 0 && schema_auswertungsart < this.cobAuswertungsart.Items.Count)
                cobAuswertungsart.SelectedIndex = schema_auswertungsart;

            cbDelegierteAusblenden.Checked = schema_delegierteAusblenden;
            cbErstelltVon.Checked = schema_erstelltVon;
            cbAutoSuche.Checked = schema_autoSuche;
            cbOptMatAusblenden.Checked = schema_optMatAusblenden;
            cbZusatzIgnorieren.Checked = schema_zusatzmengenIgnorieren;
            cbMitAbrufaufträgen.Checked = schema_mitAbrufaufträgen;
            cbRekursiv.Checked = schema_rekursiv;
            cbMitAbrufbestellungen.Checked = schema_mitAbrufbestellungen;
            // InitForm clears the list, may prefill the creation date and switches to the orders
            // tab, so it must run after the checkboxes hold the stored settings.
            InitForm();

            // Captures the algorithm before the optional first search; Anzeigen reads it again
            // itself for demand tabs.
            alg = (PPSArtikelBedarfsAlgorithmus)this.cobAuswertungsart.SelectedItem;
            if (this.cbAutoSuche.Checked)
                this.Anzeigen();

            // Both menu items share one handler; only the one on lvBedarf gets the F11 shortcut.
            miProduzieren = new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Produzieren"), new EventHandler(miProduzieren_Click)); //Produzieren
            miProduzieren2 = new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Produzieren"), new EventHandler(miProduzieren_Click)); //Produzieren
            miProduzieren.Shortcut = Shortcut.F11;
            lvBedarf.ContextMenu.MenuItems.Add(miProduzieren);
            lvErgebnisse.ContextMenu.MenuItems.Add(miProduzieren2);
            // Tooltips for the option checkboxes, kept separate from the designer's toolTip.
            ToolTip ttToolTip = new ToolTip();
            ttToolTip.AutoPopDelay = 7000;
            ttToolTip.InitialDelay = 1000;
            ttToolTip.ReshowDelay = 500;
            ttToolTip.IsBalloon = false;
            ttToolTip.ShowAlways = true;
            ttToolTip.SetToolTip(cbOptMatAusblenden, "Produktionsartikel mit optionalem Bedarf an gegebenem Material nicht angezeigen");
            ttToolTip.SetToolTip(cbRekursiv, "suche nach Unterbaugruppen auch in tieferen Ebenen");
            ttToolTip.SetToolTip(cbErstelltVon, "setzt Filterdatum (siehe PPS-Einrichtung) in Feld \"erstellt von\"; Filter nur in Verbindung mit Bezug \"nur nach Aufträgen\"");
            ttToolTip.SetToolTip(cbAutoSuche, "Suchdurchlauf beim Öffnen der Produktionsliste");
            ttToolTip.SetToolTip(cbMitAbrufaufträgen, "Abrufaufträge zum Bedarf hinzuzählen");
            ttToolTip.SetToolTip(cbMitAbrufbestellungen, "Abrufbestellungen zu \"bestellt\" hinzuzählen");
            ttToolTip.SetToolTip(cbZusatzIgnorieren, "Zusatzmengen in Fertigungsaufträgen nicht zu Menge in Produktion zählen");
            ttToolTip.SetToolTip(cbDelegierteAusblenden, "vom Einkauf verwaltete Produktionsartikel nicht anzeigen");
            
            // Places the production button before the last three toolbar buttons, or first when
            // there are fewer than three, e.g. with 10 buttons it goes to index 7.
            this.toolBar.Buttons.Insert(Math.Max(this.toolBar.Buttons.Count - 3, 0), this.buProduzieren);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Proposal built by OnClosing from the selected row; it stays null unless the form was in
        /// dialog mode and closed with OK.
        /// </summary>
        public Produktionsvorschlag ProduktionsvorschlagPPS
        {
            get { return dialogPV; }
        }
        /// <summary>
        /// The list has no single record, so the base form gets null.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }

        #endregion

        #region Methoden

        #region Neuberechnung der Liste

        /// <summary>
        /// The base form's reload runs the full search for the current tab.
        /// </summary>
        protected override void Neuladen()
        {
            Anzeigen();
        }

        /// <summary>
        /// Erstellt die Liste anhand der vom Anwender eingegebenen Parameter.
        /// </summary>
        protected void Anzeigen()
        {
            // IDs of assemblies above the selected sub-assembly; null means no assembly filter is
            // applied.
            int[] iaVoreingestelltUBG = null;
            if (this.ucUBGr.Artikel != null)
            {
                // With cbRekursiv the parent articles are searched through all levels, otherwise
                // only the direct parents.
                iaVoreingestelltUBG = Planung.Technologien.BaugruppenPosition.GetOberArtikelIDs(ucUBGr.Artikel.ID, cbRekursiv.Checked);
                if (iaVoreingestelltUBG == null || iaVoreingestelltUBG.Length == 0)
                {
                    // A selected sub-assembly with no parents still filters: the single -1 keeps
                    // the IN clause in place instead of dropping it, so only rows with article ID
                    // -1 would match.
                    iaVoreingestelltUBG = new int[] { -1 };
                }
            }

            // Independent tab: open positions are read directly from the database into
            // lvErgebnisse, and the algorithm and VerfügtArtikelFinder are not used.
            if (tabControl.SelectedTab == tabUnabhängig) //Unabhängige
            {
                // The quantity is the open amount times the base article's sales-to-PPS factor,
                // then times the purchase factor (1 when none, its reciprocal when bFaktorVkZuEk).
                // E.g. 10 ordered, 4 called off, factor 2, purchase factor 0.5 with the flag gives
                // 6 × 2 × 2 = 24. Only article and additional-article positions with open quantity
                // and a business partner are taken, and only variants with a technology. The
                // delivery end date is made exclusive by adding one day. Counting zuordnungid per
                // position shows whether a production order is already linked.
                string query = "SELECT p.bestellungartikelpositionenid, "
                    + "(p.fpMenge-p.fpAbgerufeneMenge)*ba.fpFaktorVKzuPPS*"
                    + "IF(e.fpfaktorekzuvk IS NULL,1,"
                    + "(IF(e.bFaktorVkZuEk,1/e.fpfaktorekzuvk,e.fpfaktorekzuvk)))"
                    + " AS fpMengePPS, "
                    + "ba.ppseinheitid AS fpMengePPSWE, "
                    + "b.belegtyp, b.belegnummer, b.belegid, "
                    + "v.variantenid, v.abez, v.abeschr, v.aartikelnummer, v.aartikelnummer2, "
                    + "b.geschaeftspartnerid, b.kundennummer, b.alieferantenbez, "
                    + "p.dateLieferfrist, p.dateFaellig2, "
                    + "COUNT(z.zuordnungid) AS zuordnung, "
                    + "p.abelegpositionsnummer "
                    + "FROM einkaufbeleg b JOIN bestellungartikelpositionen p "
                    + "ON p.bestellungid=b.belegid AND b.belegtyp= "
                    + (int)(BelegTyp.Angebot | BelegTyp.Anfrage)
                    + " AND p.epositionstyp IN("
                    + (int)PositionsTypBelegAkzeptiert.ArtikelPosition + ","
                    + (int)PositionsTypBelegAkzeptiert.ZusatzArtikelPosition
                    + ") "
                    + (ucAufträge.Beleg == null ? "" : " AND b.belegid=" + ucAufträge.Beleg.ID.ToString() + " ")
                    + (ucKunde.Kunde == null ? "" : " AND b.geschaeftspartnerid=" + ucKunde.Kunde.ID.ToString() + " ")
                    + " AND b.geschaeftspartnerid IS NOT NULL AND p.fpMenge>p.fpAbgerufeneMenge "
                    + (lieferVon.ZephirValue == null ? "" : " AND p.dateLieferfrist >= '" + DB_Connection.DateTimeToDBString(lieferVon.Value) + "' ")
                    + (lieferBis.ZephirValue == null ? "" : " AND p.dateLieferfrist < '" + DB_Connection.DateTimeToDBString(lieferBis.Value.AddDays(1)) + "' ")
                    + "JOIN varianten v ON v.variantenID=p.artikelid "
                    + "AND v.technologieid IS NOT NULL "
                    + (ucProduktionsartikel.Artikel == null ? "" : "AND v.variantenID=" + ucProduktionsartikel.Artikel.ID + " ")
                    + "JOIN basisartikel ba ON ba.basisartikelid=v.basisartikelid "
                    + "LEFT JOIN feauftragbelegzuordnung z "
                    + "ON z.bestellungartikelpositionenid=p.bestellungartikelpositionenid "
                    + "LEFT JOIN lieferantenartikelstamm l ON "
                    + "l.lieferantenartikelstammid=p.lieferantenartikelstammid "
                    + "LEFT JOIN einkauffaktor e "
                    + "ON l.ekfaktorid=e.ekfaktorid "
                    + "WHERE 1=1 ";

                // Builds the IN list from the assembly IDs, e.g. {12, 40} gives "AND p.artikelID
                // IN (12,40) ".
                if (iaVoreingestelltUBG != null && iaVoreingestelltUBG.Length > 0)
                {
                    query += "AND p.artikelID IN (" + iaVoreingestelltUBG[0];

                    for (int i = 1; i < iaVoreingestelltUBG.Length; i++)
                    {
                        query += "," + iaVoreingestelltUBG[i];
                    }
                    query += ") ";
                }

                // Keeps only variants whose technology has a position using the chosen material;
                // with cbOptMatAusblenden, positions marked eOptionalSelected are left out.
                if (ucMaterial.Artikel != null)
                {
                    query += "AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung "
                        + "WHERE VariantenID = " + ucMaterial.Artikel.ID;
                    if (cbOptMatAusblenden.Checked)
                        query += " AND eOptionalSelected=0) ";
                    else query += ") ";
                }

                // Grouping by position is needed for the COUNT of linked orders, giving one row
                // per position.
                query += "GROUP BY p.bestellungartikelpositionenid";

                // The yes and no strings are translated once, outside the read loop.
                String nein = WindowsControlLibrary.Globalization.Sprachtools.Translate("nein"); //nein
                String ja = WindowsControlLibrary.Globalization.Sprachtools.Translate("ja"); //ja

                lvErgebnisse.Items.Clear();
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (dr.Read())
                    {
                        // Rows with no computed quantity or no PPS unit are skipped, because
                        // WertEinheit needs both.
                        if (!dr.IsDBNull("fpMengePPS") && !dr.IsDBNull("fpMengePPSWE"))
                        {
                            // Liefertermin oder Baudatum muss vorhanden sein
                            if (!dr.IsDBNull("dateLieferfrist") || !dr.IsDBNull("dateFaellig2"))
                            {
                                WertEinheit mengePPS = WE.GetWertEinheit(dr, "fpMengePPS");
                                // A quantity that comes out as exactly zero gets no row.
                                if (mengePPS.Wert == 0)
                                    continue;

                                ZephirDate lieferfrist = null;
                                if (!dr.IsDBNull("dateLieferfrist"))
                                    lieferfrist = new ZephirDate(dr.GetDateTime("dateLieferfrist"));
                                ZephirDate faellig1 = null;
                                if (!dr.IsDBNull("dateFaellig2"))
                                    faellig1 = new ZephirDate(dr.GetDateTime("dateFaellig2"));

                                // The condition object carries partner, article, quantity, dates
                                // and document of the position; it becomes the row's Tag, which
                                // Produzieren and OnClosing read back.
                                var artbdg = new ArtikelBestandsbedingung(dr.GetInt32("geschaeftspartnerid"), dr.GetNullsafeInt("kundennummer"), dr.GetNullsafeString("alieferantenbez"), 
                                    dr.GetInt32("variantenid"), mengePPS, lieferfrist, faellig1, dr.GetInt32("belegid"), dr.GetInt64("belegnummer"), 
                                    (BelegTyp)dr.GetInt32("belegtyp"), dr.GetInt32("bestellungartikelpositionenid"));

                                // One empty string per column, so every sub-item exists and can be
                                // addressed by its header's Index.
                                ListViewItem item = new ListViewItem(new String[lvErgebnisse.Columns.Count]);
                                // Needed so the bold font set on the open quantity cell is drawn
                                // instead of the row's style.
                                item.UseItemStyleForSubItems = false;

                                item.SubItems[chArtikelNr.Index].Text = dr.GetNullsafeString("aartikelnummer");
                                item.SubItems[chArtikelNr2.Index].Text = dr.GetNullsafeString("aartikelnummer2");
                                item.SubItems[chArtikelBez.Index].Text = dr.GetNullsafeString("abez");
                                item.SubItems[chArtikelBez2.Index].Text = dr.GetNullsafeString("abeschr");
                                // The document label is the translated short code of the combined
                                // type, then the document number and the position number,
                                // separated by " / ".
                                item.SubItems[chAufträge.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate(BelegeModul.BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Angebot | BelegTyp.Anfrage)) + artbdg.BelegNummer + " / " + dr.GetNullsafeString("abelegpositionsnummer");

                                item.SubItems[chBedarf.Index].Text = artbdg.Restmenge.ToString("n" + nks);
                                item.SubItems[chBedarf.Index].Font = new Font(item.SubItems[chBedarf.Index].Font, FontStyle.Bold);
                                item.SubItems[chKundennummer.Index].Text = artbdg.GeschäftspartnerNummer.ToString();
                                item.SubItems[chKundenBez.Index].Text = artbdg.GeschäftspartnerToString;
                                // The construction date wins over the delivery date; the check
                                // above makes sure at least one of them is present.
                                item.SubItems[chLieferfrist2.Index].Text = (faellig1 != null ? faellig1.Date.ToShortDateString() : lieferfrist.Date.ToShortDateString());

                                // Any linked production order marks the row with the translated
                                // yes.
                                item.SubItems[chFA.Index].Text = (dr.GetNullsafeInt("zuordnung") != 0 ? ja : nein);

                                item.Tag = artbdg;

                                // Rows are added through AddOptimiert and shown together by
                                // ShowAddedListViewItems after the loop.
                                lvErgebnisse.Items.AddOptimiert(item);
                            }
                        }
                    }
                    lvErgebnisse.Items.ShowAddedListViewItems();
                    lvErgebnisse.SortBy();
                    // The count label reflects only the rows that passed the checks above, not all
                    // rows the query returned.
                    this.lbAnzahlDS.Text = lvErgebnisse.Items.Count.ToString();
                }
            }
            else
            {
                // Created tab: each recorded order is read back from the database, with its root
                // order for sub-orders.
                if (tabControl.SelectedTab == tabErstellt) //Erstellte Aufträge
                {
                    lvErstellt.Items.Clear();

                    // Walks the ascending keys from the end, so the list is built newest ID first
                    // before SortBy applies the saved sort.
                    for (int i = erstellteFA.Count - 1; i >= 0; i--)
                    {
                        string query = "SELECT ff.eart as feart, ff.aauftragnummer as faauftragnummer, "
                            + "f.eart, f.aauftragnummer, f.estatus, t.atechnologienummer, "
                            + "t.abezeichnung, f.fpsollmenge, "
                            + "f.fpsollmengewe, f.fpzusatzmenge, f.fpzusatzmengewe, f.dateangelegt, f.bfertigungsauftragtyp "
                            + "FROM technologie t "
                            + "JOIN fertigungsauftrag f ON f.technologieid=t.technologieid "
                            + "AND f.auftragid=" + erstellteFA.Values[i] + " "
                            + "LEFT JOIN fertigungsauftrag ff ON f.root=ff.auftragid";

                        ListViewItem item = null;
                        // The default Unterauftrag means an order that is not found skips the
                        // document lookup below.
                        FertigungsauftragArt art = FertigungsauftragArt.Unterauftrag;

                        using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
                        {
                            if (dr.Read())
                            {
                                item = new ListViewItem(new String[lvErstellt.Columns.Count]);

                                int nummer;
                                // Only orders with a numeric order number get filled in and added;
                                // the parsed number is kept as the cell's Tag for the FA column
                                // type.
                                if (Int32.TryParse(dr.GetString("aauftragnummer"), out nummer))
                                {
                                    item.Tag = erstellteFA.Values[i];

                                    // The listed quantity is the target plus the additional
                                    // quantity, e.g. 100 + 5 gives 105.
                                    WertEinheit mengeSoll = WE.GetWertEinheit(dr, "fpsollmenge")
                                        + WE.GetWertEinheit(dr, "fpzusatzmenge");

                                    art = FertigungsauftragArt.GetByID(dr.GetInt32("eart"));
                                    
                                    // A bfertigungsauftragtyp of 0 gets a translated "Angebot " in
                                    // front of the kind's short code and the number.
                                    item.SubItems[chEFA.Index].Text = (dr.GetInt32("bfertigungsauftragtyp") == 0 ? Sprachtools.Translate("Angebot") + " " : "") + art.Kürzel + dr.GetString("aauftragnummer");
                                    item.SubItems[chEFA.Index].Tag = nummer;
                                    item.SubItems[chEStatus.Index].Text = Sprachtools.Translate(FertigungsauftragStatus.GetByID(dr.GetInt32("estatus")).Bezeichnung);
                                    item.SubItems[chEArtNr.Index].Text = dr.GetString("atechnologienummer");
                                    item.SubItems[chEBez.Index].Text = dr.GetString("abezeichnung");
                                    item.SubItems[chEMenge.Index].Text = mengeSoll.ToString("n" + nks);
                                    item.SubItems[chEErstellt.Index].Text = dr.GetDateTime("dateangelegt").ToString();
                                    // Sub-orders show the short code and number of their root
                                    // order in the assignment column; other kinds start empty and
                                    // are filled below.
                                    item.SubItems[chEKunden.Index].Text = (art == FertigungsauftragArt.Unterauftrag ?
                                        FertigungsauftragArt.GetByID(dr.GetInt32("feart")).Kürzel + dr.GetString("faauftragnummer") :
                                        "");
                                    lvErstellt.Items.AddOptimiert(item);
                                }
                            }
                        }

                        // For main orders, every document linked through feauftragbelegzuordnung
                        // is appended as short code, number and partner name, each followed by ",
                        // ".
                        if (item != null && art != FertigungsauftragArt.Unterauftrag)
                        {
                            query = "SELECT b.belegtyp, b.belegnummer, b.alieferantenbez FROM "
                                + "feauftragbelegzuordnung bz JOIN bestellungartikelpositionen p "
                                + "ON bz.bestellungartikelpositionenid=p.bestellungartikelpositionenid "
                                + "AND bz.feauftragid=" + erstellteFA.Values[i] + " "
                                +"JOIN einkaufbeleg b ON b.belegid=p.bestellungid";

                            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
                            {
                                while (dr.Read())
                                    item.SubItems[chEKunden.Index].Text +=
                                        BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp"))
                                        + dr.GetInt64("belegnummer")
                                        + " (" + dr.GetNullsafeString("alieferantenbez") + "), ";
                            }
                            // Removes the trailing ", " left by the loop; text of two characters
                            // or fewer is left as it is.
                            if (item.SubItems[chEKunden.Index].Text.Length > 2)
                                item.SubItems[chEKunden.Index].Text =
                                    item.SubItems[chEKunden.Index].Text.Substring(0, item.SubItems[chEKunden.Index].Text.Length - 2);
                        }
                    }
                    lvErstellt.Items.ShowAddedListViewItems();
                    lvErstellt.SortBy();
                }
                else //Aufträge|Angebote
                {
                    // The finally block makes sure the progress dialog is closed even when the
                    // search throws.
                    try
                    {
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen...")); //Liste wird geladen...

                        VerfügtArtikelFinder vaf = new VerfügtArtikelFinder();
                        alg = (PPSArtikelBedarfsAlgorithmus)this.cobAuswertungsart.SelectedItem;

                        // Option bits for the search: 1 for the offers tab, 2 for
                        // cbZusatzIgnorieren, 4 for cbDelegierteAusblenden, 8 and 0x10 for the two
                        // call-off options, 0x20 for cbBgBelege. E.g. offers tab with
                        // cbZusatzIgnorieren and cbBgBelege gives 0x23.
                        int s = tabControl.SelectedTab == tabPageAngebote ? 1 : 0;
                        if (cbZusatzIgnorieren.Checked)
                            s |= 2;
                        if (cbDelegierteAusblenden.Checked)
                            s |= 4;
                        if (cbMitAbrufaufträgen.Checked)
                            s |= 8;
                        if (cbMitAbrufbestellungen.Checked)
                            s |= 0x10;
                        if (cbBgBelege.Checked)
                            s |= 0x20;

                        // The search takes all filters at once; dates that are empty pass their
                        // ZephirValue through, and the assembly IDs may be null.
                        result = vaf.VerfügteMengenFindenFürPPS(alg, ucKunde.Kunde, ucMaterial.Artikel, ucProduktionsartikel.Artikel, dateVon.ZephirValue, dateBis.ZephirValue,
                            lieferVon.ZephirValue, lieferBis.ZephirValue,
                            s, cbOptMatAusblenden.Checked, iaVoreingestelltUBG);

                        // Starts a fresh buffer so rows from an earlier search are not added
                        // again.
                        itemTemp = null;

                        foreach (ProduktionsvorschlagPPS pv in result)
                            CreateListViewItem(pv);

                        // MaskenLaden replaces the list contents with the buffered rows and
                        // updates the count.
                        MaskenLaden();

                        lvBedarf.SortBy();
                    }
                    finally
                    {
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                    }
                }
            }
        }


        #endregion

        #region Produktion

        /// <summary>
        /// Erstellt der Selektion entsprechend Fertigungsaufträge bzw. Fertigungsangebote
        /// </summary>
        protected void Produzieren()
        {
            // Dialog mode only selects rows; nothing is created.
            if (this.dialogModus)
                return;

            // Independent tab: one production order is created from the first selected position
            // for its full remaining quantity.
            if (tabControl.SelectedTab == tabUnabhängig)
            {
                if (lvErgebnisse.SelectedItems.Count == 0)
                {
                    UpdateButtons();
                    return;
                }
                ArtikelBestandsbedingung artbdg = (ArtikelBestandsbedingung)lvErgebnisse.SelectedItems[0].Tag;
                var pv = new Produktionsvorschlag(artbdg, artbdg.Restmenge, null, artbdg.BestellungArtikelPositionenID);

                // A null result means the order was not created; the user is warned and nothing is
                // recorded.
                Fertigungsauftrag fa = pv.CreateFertigungsauftrag(FertigungsauftragTyp.Auftrag);

                if (fa == null)
                {
                    MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht angelegt werden"),
                        Sprachtools.Translate("Produktionsliste"), //Produktionsliste
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The order and each of its sub-orders are recorded so they appear in the
                    // created tab.
                    if (!erstellteFA.ContainsKey(fa.ID))
                        erstellteFA.Add(fa.ID, fa.ID);

                    foreach (Fertigungsauftrag ufa in fa.UnterAufträge)
                    {
                        if (!erstellteFA.ContainsKey(ufa.ID))
                            erstellteFA.Add(ufa.ID, ufa.ID);
                    }

                    MessageBox.Show(Sprachtools.Translate("Fertigungsauftrag {0} angelegt", fa.VolleNummer),
                        Sprachtools.Translate("Produktionsliste"), //Produktionsliste
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // Demand tabs: each selected proposal is refreshed and then turned into one
                // combined or several separate orders or offers.
                if (lvBedarf.SelectedItems.Count == 0 || lvBedarf.SelectedItems[0] == null)
                    return;

                // These words go into the translated messages below and decide the type of what
                // gets created.
                string art = (tabControl.SelectedTab == tabPageAngebote ? "Fertigungsangebot" : "Fertigungsauftrag");
                string arts = (tabControl.SelectedTab == tabPageAngebote ? "Fertigungsangebote" : "Fertigungsaufträge");
                String erstellt = "";
                // Questions about delegated articles are only asked when exactly one row is
                // selected; with several rows those articles are produced without asking, unless
                // they are hidden.
                bool eine = lvBedarf.SelectedItems.Count == 1;

                // The selection is copied first because rows are removed from lvBedarf while the
                // loop runs, which would change SelectedItems.
                ArrayList aiItems = new ArrayList();
                aiItems.AddRange(lvBedarf.SelectedItems);
                foreach (ListViewItem item in aiItems)
                {
                    ProduktionsvorschlagPPS pv = (ProduktionsvorschlagPPS)item.Tag;
                    VerfügtArtikelFinder vaf = new VerfügtArtikelFinder();
                    // The old delegation flag only picks the message wording: already delegated,
                    // or delegated in the meantime.
                    bool altAusgegraut = pv.Ausgegraut;
                    // Same option bits as the search, except that bit 4 is not set; hiding
                    // delegated articles is handled here through cbDelegierteAusblenden instead.
                    int s = tabControl.SelectedTab == tabPageAngebote ? 1 : 0;
                    if (cbZusatzIgnorieren.Checked)
                        s |= 2;
                    if (cbMitAbrufaufträgen.Checked)
                        s |= 8;
                    if (cbMitAbrufbestellungen.Checked)
                        s |= 0x10;
                    if (cbBgBelege.Checked)
                        s |= 0x20;

                    // Recomputes the proposal from current data; null means no further production
                    // is needed for the article, so its row is removed.
                    pv = vaf.AktualisiereArtikel(alg, dateVon.ZephirValue, dateBis.ZephirValue, lieferVon.ZephirValue, lieferBis.ZephirValue, pv.ArtikelID, s);
                    if (pv == null)
                    {
                        lvBedarf.Items.Remove(item);
                        if (eine)
                            MessageBox.Show(Sprachtools.Translate("Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt."),
                                Sprachtools.Translate("Datensatzaktualisierung"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning); //Datensatzaktualisierung //Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt.
                    }
                    else
                    {

                        // The row shows the refreshed figures before any question is asked.
                        UpdateListViewItem(item, pv);

                        string title = (tabControl.SelectedTab == tabPageAngebote ? "Angebot erstellen für: " : "Artikel produzieren: ");
                        title += pv.Artikelnummer + " - " + pv.Bez1;

                        string delegMsg;
                        if (altAusgegraut)
                            delegMsg = "Der Artikel ist an den Einkauf verwiesen";
                        else
                            delegMsg = "Der Artikel wurde zwischenzeitlich an den Einkauf verwiesen";

                        // A delegated article is removed and skipped when delegated ones are
                        // hidden; otherwise a single selection asks whether to produce anyway.
                        if (pv.Ausgegraut)
                        {
                            if (cbDelegierteAusblenden.Checked)
                            {
                                lvBedarf.Items.Remove(item);
                                MessageBox.Show(Sprachtools.Translate(delegMsg + " und kann deshalb nicht produziert werden."),
                                    Sprachtools.Translate(title),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning); //Warnung
                                continue;
                            }
                            else if (tabControl.SelectedTab == tabPageAngebote)
                            {
                                if (eine && MessageBox.Show(Sprachtools.Translate(delegMsg + ".\nMöchten Sie dennoch einen Fertigungsauftrag erstellen?"), Sprachtools.Translate(title), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    continue;
                            }
                            else if (eine && MessageBox.Show(Sprachtools.Translate(delegMsg + ".\nMöchten Sie dennoch einen Fertigungsauftrag erstellen?"), Sprachtools.Translate(title), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                continue;
                        }

                        string abfrage;
                        if (tabControl.SelectedTab != tabPageAngebote)
                            abfrage = Sprachtools.Translate("Der Bedarf nach '{0}' verteilt sich auf mehrere Auftragspositionen.\r\nSollen diese zu einem Fertigungsauftrag zusammengefasst werden?\r\n\r\nWählen Sie \"Nein\", um getrennte Fertigungsaufträge zu erstellen.", pv.Artikelnummer + " - " + pv.Bez1);
                        else
                            abfrage = Sprachtools.Translate("Der Bedarf nach '{0}' verteilt sich auf mehrere Angebotspositionen.\r\nSollen diese zu einem Fertigungsangebot zusammengefasst werden?\r\n\r\nWählen Sie \"Nein\", um getrennte Fertigungsaufträge zu erstellen.", pv.Artikelnummer + " - " + pv.Bez1);

                        // With more than one position, answering No creates one order or offer per
                        // position; Yes, or a single position, takes the combined path below.
                        if (pv.Aufträge.Count > 1 && MessageBox.Show(abfrage, Sprachtools.Translate(arts + " erstellen"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            bool ersteMeldung = true;
                            foreach (ArtikelBestandsbedingung artbestdg in pv.Aufträge)
                            {
                                // Only positions with a positive remaining quantity get their own
                                // order.
                                if (artbestdg.Restmenge != null && artbestdg.Restmenge.Wert > 0)
                                {
                                    var pva = new Produktionsvorschlag(artbestdg, artbestdg.Restmenge, null, artbestdg.BestellungArtikelPositionenID);

                                    // From the second position on, the technology chooser reuses
                                    // the previous choice instead of asking again.
                                    TechnologieChoozerDialog.UseLastSettings = !ersteMeldung;

                                    if (pva == null)
                                        break;

                                    // The first failed creation stops the loop for the remaining
                                    // positions.
                                    Fertigungsauftrag fa_temp = pva.CreateFertigungsauftrag(
                                        (tabControl.SelectedTab == tabPageAngebote ?
                                        FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Auftrag));

                                    if (fa_temp == null)
                                        break;

                                    erstellt += Sprachtools.Translate(art + " über {0} '{1}' erstellt.\r\n", 
                                        artbestdg.Restmenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS), 
                                        title);

                                    if (!erstellteFA.ContainsKey(fa_temp.ID))
                                        erstellteFA.Add(fa_temp.ID, fa_temp.ID);

                                    foreach (Fertigungsauftrag ufa in fa_temp.UnterAufträge)
                                    {
                                        if (!erstellteFA.ContainsKey(ufa.ID))
                                            erstellteFA.Add(ufa.ID, ufa.ID);
                                    }

                                    // The progress dialog starts after the first order, so the
                                    // first technology choice is made without it.
                                    if (ersteMeldung)
                                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar((Form)null, Sprachtools.Translate(arts + " werden erstellt..."));
                                    ersteMeldung = false;
                                }
                            }
                            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                            // After the separate path the row leaves the list, whether or not
                            // every position got an order.
                            lvBedarf.Items.Remove(item);
                        }
                        else
                        {
                            // Combined path: the first position starts a single proposal, and each
                            // further position adds its remaining quantity and its document link
                            // to it.
                            Produktionsvorschlag pvNeu = null;
                            ZephirDate minLieferfrist = null;
                            WertEinheit temp = null;
                            foreach (ArtikelBestandsbedingung artbestdg in pv.Aufträge)
                            {
                                if (artbestdg.Restmenge != null && artbestdg.Restmenge.Wert > 0)
                                {
                                    // Tracks the earliest delivery date over positions with
                                    // positive remaining quantity; the value is not used
                                    // afterwards.
                                    if (minLieferfrist == null || (minLieferfrist > artbestdg.Lieferfrist))
                                        minLieferfrist = artbestdg.Lieferfrist;
                                }
                                temp = artbestdg.Restmenge;

                                if (pvNeu == null)
                                    pvNeu = new Produktionsvorschlag(artbestdg, temp, null, artbestdg.BestellungArtikelPositionenID);
                                else
                                {
                                    pvNeu.ProduzierendeMenge += temp;
                                    pvNeu.AddBelegZuordungForProduktionsvorschlag(artbestdg, temp, null, artbestdg.BestellungArtikelPositionenID);
                                }
                            }
                            if (pvNeu != null)
                            {
                                Fertigungsauftrag fa = pvNeu.CreateFertigungsauftrag(
                                    (tabControl.SelectedTab == tabPageAngebote ?
                                    FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Auftrag));

                                if (fa != null)
                                {
                                    // The message uses the refreshed proposal's production
                                    // quantity, not the sum built in pvNeu.
                                    erstellt += Sprachtools.Translate(art + " über {0} '{1}' erstellt.\r\n", 
                                        pv.ProduktionMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS), 
                                        title);

                                    // The row is removed only when the combined order was actually
                                    // created.
                                    lvBedarf.Items.Remove(item);

                                    if (!erstellteFA.ContainsKey(fa.ID))
                                        erstellteFA.Add(fa.ID, fa.ID);

                                    foreach (Fertigungsauftrag ufa in fa.UnterAufträge)
                                    {
                                        if (!erstellteFA.ContainsKey(ufa.ID))
                                            erstellteFA.Add(ufa.ID, ufa.ID);
                                    }
                                }
                            }
                        }
                    }
                }
                // One summary of everything created, titled with the menu item's current text.
                if (erstellt != "")
                    MessageBox.Show(erstellt, this.miProduzieren.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Runs after every path so a first created order brings up the created tab.
            ShowErstellt();
        }

        /// <summary>
        /// Shows the created tab only when something has been created and no technology restriction
        /// is set; otherwise it makes sure the tab is gone.
        /// </summary>
        private void ShowErstellt()
        {
            if (mussTechnologie == null && erstellteFA.Count > 0)
            {
                if (!tabControl.TabPages.Contains(tabErstellt))
                    tabControl.TabPages.Add(tabErstellt);
            }
            else if (tabControl.TabPages.Contains(tabErstellt))
                tabControl.TabPages.Remove(tabErstellt);
        }

        /// <summary>
        /// Zeigt den Status des an die Bedarfsliste übergebenen ausgewählten Produktionsvorschlags an und
        /// und gibt die Möglichkeit das Delegiert zurückzusetzen.
        /// </summary>
        protected override void Bearbeiten()
        {
            // Opens the proposal dialog for the first selected demand row after refreshing it; it
            // does nothing in dialog mode or without a selection.
            if (lvBedarf.SelectedItems.Count == 0 || lvBedarf.SelectedItems[0] == null || dialogModus)
                return;

            ListViewItem li = lvBedarf.SelectedItems[0];

            ProduktionsvorschlagPPS pv = (ProduktionsvorschlagPPS)li.Tag;
            VerfügtArtikelFinder vaf = new VerfügtArtikelFinder();


            // Remembers whether the article was delegated before the refresh, to tell the user
            // when that changed.
            bool ausgRein = pv.Ausgegraut;

            // Same option bits as in Produzieren, again without bit 4.
            int s = tabControl.SelectedTab == tabPageAngebote ? 1 : 0;
            if (cbZusatzIgnorieren.Checked)
                s |= 2;
            if (cbMitAbrufaufträgen.Checked)
                s |= 8;
            if (cbMitAbrufbestellungen.Checked)
                s |= 0x10;
            if (cbBgBelege.Checked)
                s |= 0x20;

            pv = vaf.AktualisiereArtikel(alg, dateVon.ZephirValue, dateBis.ZephirValue, 
                lieferVon.ZephirValue, lieferBis.ZephirValue, pv.ArtikelID, s);
            if (pv == null)
            {
                lvBedarf.Items.Remove(li);
                MessageBox.Show(Sprachtools.Translate("Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt."), Sprachtools.Translate("Datensatzaktualisierung"), MessageBoxButtons.OK, MessageBoxIcon.Warning); //Datensatzaktualisierung //Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt.
                return;
            }

            // Warns only when delegation happened since the list was built, adding a removal note
            // when delegated articles are hidden.
            if (!ausgRein && pv.Ausgegraut)
            {
                string text = "Die Zuständigkeit für diesem Artikel wurde zwischenzeitlich an den Einkauf übergeben.";
                if (cbDelegierteAusblenden.Checked)
                    text += "\nDer Artikel wird aus der Produktionsliste entfernt.";
                MessageBox.Show(Sprachtools.Translate(text), Sprachtools.Translate("Datensatzaktualisierung"), MessageBoxButtons.OK, MessageBoxIcon.Warning); //Datensatzaktualisierung
            }

            if (cbDelegierteAusblenden.Checked && pv.Ausgegraut)
            {
                lvBedarf.Items.Remove(li);
                return;
            }

            // The last argument tells the dialog whether the offers tab is active.
            ProduktionvorschlagDialog dlg = new ProduktionvorschlagDialog(this, pv, tabControl.SelectedTab == tabPageAngebote);

            bool raus = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Moves the quantity the dialog handled from "to produce" to "in production", e.g.
                // 50 to produce and 20 handled gives 30 and +20.
                pv.ProduktionMenge.Wert -= dlg.AbzuziehendeMenge;
                pv.InProduktion.Wert += dlg.AbzuziehendeMenge;

                li.SubItems[chProduktionsmenge.Index].Text = pv.ProduktionMenge.Wert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                li.SubItems[chProduktion.Index].Text = pv.InProduktion.Wert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                // A proposal with nothing left to produce leaves the list.
                if (pv.ProduktionMenge.Wert <= 0)
                {
                    lvBedarf.Items.Remove(li);
                    raus = true;
                }

                // Orders created inside the dialog are recorded like those from Produzieren.
                foreach (int fa_id in dlg.ErstellteFA)
                {
                    if (!erstellteFA.ContainsKey(fa_id))
                        erstellteFA.Add(fa_id, fa_id);
                }

                ShowErstellt();
            }
            // Delegated rows are also removed after the dialog when delegated articles are hidden.
            if (!raus && pv.Ausgegraut && cbDelegierteAusblenden.Checked)
            {
                lvBedarf.Items.Remove(li);
                raus = true;
            }
            // A row that stays is redrawn from the proposal, which overwrites the two cells set
            // above with Format.Menge text.
            if (!raus)
                UpdateListViewItem(li, pv);
        }
        #region Masken laden

        /// <summary>
        /// Ladet den gültigen Datensatz in die entsprechenden Felder
        /// </summary>
        protected override void MaskenLaden()
        {
            // Replaces the whole list with the rows buffered in itemTemp and sets the count label
            // from the buffer.
            lvBedarf.Items.Clear();

            // Belegpositionen-Infos
            if (itemTemp != null)
            {
                try
                {
                    this.lbAnzahlDS.Text = itemTemp.Count.ToString();
                    if (itemTemp.Count > 0)
                    {
                        ListViewItem[] laviMaterialienLi = new ListViewItem[itemTemp.Count];
                        // The buffer is copied to an array because AddRange takes an array of
                        // items.
                        itemTemp.CopyTo(laviMaterialienLi);
                        // in Listview einfügen
                        lvBedarf.Items.AddRange(laviMaterialienLi);
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
            else
                this.lbAnzahlDS.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0");
        }

        #endregion

        #endregion

        #region Datensätze selektieren

        /// <summary>
        /// Behandelt die unterschiedlichen Buttons der ToolBar.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // The refresh button empties the list and moves focus through each picker to the tab
            // control; base handling still runs for this and every other button.
            if (e.Button == buRefresh)
            {
                lvBedarf.Items.Clear();
                ucUBGr.Focus();
                ucMaterial.Focus();
                ucProduktionsartikel.Focus();
                ucKunde.Focus();
                tabControl.Focus();
            }
            else if (e.Button == buProduzieren && buProduzieren.Enabled)
                Produzieren();

            base.OnToolbarButtonClick(e);
        }

        #endregion

        #region  Steuerung der Schaltflächen der ZephirMenuBar(Tabelle/Maske)

        /// <summary>
        /// Gibt die ListView-Kontrolle des aktuell verwendeten ListView-Control wider.
        /// (Fullsuche, Auto-SortierFunktionen, ...) 
        /// </summary>
        public override ZephirListView ActiveListView
        {
            // Always lvBedarf, even while lvErgebnisse or lvErstellt is the visible list.
            get
            {
                return lvBedarf;
            }
        }

        /// <summary>
        /// Enables actions from the selection: on the independent tab only producing and OK, on the
        /// other tabs everything once the first selected row carries a proposal.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (tabControl.SelectedTab == tabUnabhängig)
            {
                this.buLöschen.Enabled = false;
                this.buBearbeiten.Enabled = false;
                this.buProduzieren.Enabled = (lvErgebnisse.SelectedItems.Count > 0);
                buttonOK.Enabled = lvErgebnisse.SelectedItems.Count > 0;
                return;
            }

            ProduktionsvorschlagPPS pv = null;
            if (lvBedarf.SelectedItems.Count > 0)
                pv = (ProduktionsvorschlagPPS)lvBedarf.SelectedItems[0].Tag;

            // Enabled here, though InitForm hides the delete button.
            this.buLöschen.Enabled = (pv != null);

            this.buBearbeiten.Enabled = (pv != null);
            this.buProduzieren.Enabled = (pv != null);
            buttonOK.Enabled = pv != null;
        }

        /// <summary>
        /// Nothing is edited in this list, so leaving never needs a save prompt.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return true;
        }
        #endregion

        #region Initialisieren

        /// <summary>
        /// Setzt die Felder des Suchpfades auf leer zurück. Darüberhinaus werden bestimmte Controls nicht angezeigt
        /// bzw. in ihrer Breite/Höhe angepasst.
        /// </summary>
        private void InitForm()
        {
            // Clears the list, hides the record buttons, may prefill the creation date and selects
            // the orders tab.
            if (User.Current == null) return;

            ucKunde.User = User.Current;

            // Listview
            lvBedarf.Items.Clear();

            // Schaltflächen
            buSpeichern.Visible = false;
            buVerwerfen.Visible = false;
            buNeu.Visible = false;
            buLöschen.Visible = false;

            // The start date is the database server's current date minus the configured number of
            // days, e.g. 30 days back from the server date.
            if (cbErstelltVon.Checked)
                dateVon.Value = User.Current.Datenbankverbindung.GetDateTime().AddDays(-PPSEinrichtung.GetEinrichtung().ProduktionslistenAnzeigestart);

            // Orders is the starting tab.
            this.tabControl.SelectedTab = this.tabAufträge;
        }

        /// <summary>
        /// Reads each stored option with its default: Bezug index 1, delegated hidden, creation
        /// date filled, auto search, call-off options and recursion on, optional material and
        /// additional quantities off.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            this.schema_auswertungsart = User.Current.GetIntValue(this.GetType(), "ProdListAuswertungsart", 1);
            this.schema_delegierteAusblenden = User.Current.GetBoolValue(this.GetType(), "ProdListDelegierteAusblenden", true);
            this.schema_erstelltVon = User.Current.GetBoolValue(this.GetType(), "ProdListErstelltVon", true);
            this.schema_autoSuche = User.Current.GetBoolValue(this.GetType(), "ProdListAutoSuche", true);
            this.schema_optMatAusblenden = User.Current.GetBoolValue(this.GetType(), "ProdListOptMatAusblenden", false);
            this.schema_zusatzmengenIgnorieren = User.Current.GetBoolValue(this.GetType(), "ProdListZusatzIgnorieren", false);
            this.schema_mitAbrufaufträgen = User.Current.GetBoolValue(this.GetType(), "ProdListMitAbrufaufträgen", true);
            this.schema_mitAbrufbestellungen = User.Current.GetBoolValue(this.GetType(), "ProdListMitAbrufbestellungen", true);
            this.schema_rekursiv = User.Current.GetBoolValue(this.GetType(), "ProdListRekursiv", true);
        }

        /// <summary>
        /// Stores the current control states under the same keys that BenutzereinstellungenLaden
        /// reads.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            // The Bezug index is stored only when the PPS settings do not fix it.
            if (!PPSEinrichtung.GetEinrichtung().BezugInProdlisteVerwenden)
                User.Current.SetIntValue(this.GetType(), "ProdListAuswertungsart", cobAuswertungsart.SelectedIndex);
            User.Current.SetBoolValue(this.GetType(), "ProdListDelegierteAusblenden", cbDelegierteAusblenden.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListErstelltVon", cbErstelltVon.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListAutoSuche", cbAutoSuche.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListOptMatAusblenden", cbOptMatAusblenden.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListZusatzIgnorieren", cbZusatzIgnorieren.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListMitAbrufaufträgen", cbMitAbrufaufträgen.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListMitAbrufbestellungen", cbMitAbrufbestellungen.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListRekursiv", cbRekursiv.Checked);
        }

        #endregion
        /// <summary>
        /// Erstellt ein neues ListViewItem und hängt es an itemTemp an.
        /// </summary>
        /// <param name="produktionsVorschlag"></param>
        private void CreateListViewItem(ProduktionsvorschlagPPS produktionsVorschlag)
        {
            ListViewItem lviMaterial = new ListViewItem(new String[lvBedarf.Columns.Count]);
            if (itemTemp == null)
                itemTemp = new ArrayList();

            UpdateListViewItem(lviMaterial, produktionsVorschlag);
            itemTemp.Add(lviMaterial);

        }

        /// <summary>
        /// Aktualisiert alle Felder des ListViewItems
        /// </summary>
        /// <param name="lvi"></param>
        /// <param name="produktionsVorschlag"></param>
        private void UpdateListViewItem(ListViewItem lvi, ProduktionsvorschlagPPS produktionsVorschlag)
        {
            // Lets the per-cell colours and the bold quantity font take effect.
            lvi.UseItemStyleForSubItems = false;
            
            if (produktionsVorschlag.Ausgegraut)
            {
                foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    lvsi.ForeColor = colorDelegiert;
            }
            else
            {
                foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    lvsi.ForeColor = colorStandard;
            }

            lvi.SubItems[chArtikelnummer.Index].Text = produktionsVorschlag.Artikelnummer;
            lvi.SubItems[chZeichnungsnummer.Index].Text = produktionsVorschlag.Zeichnungsnummer;
            lvi.SubItems[chBezeichnung.Index].Text = produktionsVorschlag.Bez1;
            // The production quantity cell is filled only when the quantity exists.
            if (produktionsVorschlag.ProduktionMenge != null)
                lvi.SubItems[chProduktionsmenge.Index].Text = Format.Menge(produktionsVorschlag.ProduktionMenge.Wert);
            lvi.SubItems[chBestand.Index].Text = Format.Menge(produktionsVorschlag.Bestand);
            lvi.SubItems[chBestellt.Index].Text = Format.Menge(produktionsVorschlag.Bestellt);
            lvi.SubItems[chReserviert.Index].Text = Format.Menge(produktionsVorschlag.Reserviert);
            lvi.SubItems[chSoll.Index].Text = Format.Menge(produktionsVorschlag.NormBestand);
            lvi.SubItems[chMin.Index].Text = Format.Menge(produktionsVorschlag.MinBestand);
            lvi.SubItems[chMax.Index].Text = Format.Menge(produktionsVorschlag.MaxBestand);
            lvi.SubItems[chProduktionEingesteuert.Index].Text = Format.Menge(produktionsVorschlag.InProduktionEingesteuert.Wert);
            lvi.SubItems[chProduktion.Index].Text = Format.Menge(produktionsVorschlag.InProduktion.Wert);
            // The unit shown is the current unit of the in-production quantity.
            lvi.SubItems[chEinheit.Index].Text = produktionsVorschlag.InProduktion.AktEinheit.ToString();
            lvi.SubItems[chVerfügt.Index].Text = Format.Menge(produktionsVorschlag.Verfügt);

            string delegiert;

            ZephirDate minLieferfrist = null;

            // Belege
            lvi.SubItems[chKunden.Index].Text = "";
            lvi.SubItems[chBelege.Index].Text = "";
            ArrayList aBelege = new ArrayList();
            ArrayList aKunden = new ArrayList();
            // Assembly-level document and customer labels, when present, come first in their
            // lists.
            if (produktionsVorschlag.BgBelegBezeichner != "")
            {
                aBelege.Add(produktionsVorschlag.BgBelegBezeichner);
            }
            if (produktionsVorschlag.BgKundenBezeichner != "")
            {
                aKunden.Add(produktionsVorschlag.BgKundenBezeichner);
            }
            for (int i = 0; i < produktionsVorschlag.Aufträge.Count; i++)
            {
                ArtikelBestandsbedingung artbdg = produktionsVorschlag.Aufträge[i];

                if (artbdg != null)
                {
                    bool vorhanden = true;

                    // Positions with document number 0 add no document; otherwise the label is the
                    // translated short code plus the number, added only if it is not in the list
                    // yet.
                    if (artbdg.BelegNummer != 0)
                    {
                        string neuerBeleg = Sprachtools.Translate(BelegeModul.BelegeToolkit.BelegTypKurzzeichen(artbdg.BelegTyp)) + artbdg.BelegNummer;
                        foreach (string str in aBelege)
                        {
                            if (str == neuerBeleg)
                            {
                                vorhanden = false;
                                break;
                            }
                        }

                        if (vorhanden)
                            aBelege.Add(neuerBeleg);
                    }

                    // Positions without a partner name or with partner number 0 are listed under
                    // the translated "Lager".
                    delegiert = (artbdg.GeschäftspartnerToString != null && artbdg.GeschäftspartnerNummer != 0 ? artbdg.GeschäftspartnerToString : Sprachtools.Translate("Lager"));
                    vorhanden = true;
                    foreach (string str in aKunden)
                    {
                        if (str == delegiert)
                        {
                            vorhanden = false;
                            break;
                        }
                    }
                    if (vorhanden)
                        aKunden.Add(delegiert);

                    // Keeps the earliest delivery date; a null first date is replaced by the next
                    // position's date.
                    if (minLieferfrist == null)
                        minLieferfrist = artbdg.Lieferfrist;
                    else if (artbdg.Lieferfrist != null && artbdg.Lieferfrist.Date < minLieferfrist.Date)
                        minLieferfrist = artbdg.Lieferfrist;
                }
            }

            // Joins the entries with ", ", e.g. A100 and A101 give "A100, A101".
            if (aBelege.Count > 0)
                lvi.SubItems[chBelege.Index].Text = (string)aBelege[0];
            for (int i = 1; i < aBelege.Count; i++)
                lvi.SubItems[chBelege.Index].Text += ", " + (string)aBelege[i];

            if (aKunden.Count > 0)
                lvi.SubItems[chKunden.Index].Text = (string)aKunden[0];
            for (int i = 1; i < aKunden.Count; i++)
                lvi.SubItems[chKunden.Index].Text += ", " + (string)aKunden[i];

            if (minLieferfrist != null)
                lvi.SubItems[chLieferfrist.Index].Text = minLieferfrist.Date.ToShortDateString();

            // The Tag is what UpdateButtons, Produzieren, Bearbeiten and OnClosing read back.
            lvi.Tag = produktionsVorschlag;

            lvi.SubItems[chProduktionsmenge.Index].Font = new Font(lvi.SubItems[chProduktionsmenge.Index].Font, FontStyle.Bold);
        }
        #region Tastatureingabe

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The switch key moves focus between the demand list and the customer picker; the save
            // key runs Produzieren, which returns at once in dialog mode.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Wechseln))
            {
                if (lvBedarf.Focused)
                    ucKunde.Focus();
                else lvBedarf.Focus();

                return true;
            }

            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
            {
                Produzieren();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region SetGUI
        /// <summary>
        /// Adjusts the filter area per tab: on the independent and created tabs the option
        /// checkboxes give way to their disabled copies, the creation dates are disabled, and the
        /// order picker replaces the Bezug combo.
        /// </summary>
        private void SetGUI()
        {
            bool unabh = (tabControl.SelectedTab == tabUnabhängig);
            bool erstellt = (tabControl.SelectedTab == tabErstellt);

            lvErgebnisse.Visible = unabh;
            lbBezug.Text = (unabh ? Sprachtools.Translate("Auftrag:") : Sprachtools.Translate("Bezug:"));
            lvBedarf.Visible = !unabh && !erstellt;
            lvErstellt.Visible = erstellt;
            cbDummy1.Visible = (unabh || erstellt);
            cbDummy2.Visible = (unabh || erstellt);
            cbDummy3.Visible = (unabh || erstellt);
            cbDummy4.Visible = (unabh || erstellt);
            cbDummy5.Visible = (unabh || erstellt);
            cbMitAbrufaufträgen.Visible = !unabh && !erstellt;
            cbMitAbrufbestellungen.Visible = !unabh && !erstellt;
            cbZusatzIgnorieren.Visible = !unabh && !erstellt;
            cbDelegierteAusblenden.Visible = !unabh && !erstellt;
            cbBgBelege.Visible = !unabh && !erstellt;

            dateBis.Enabled = !unabh && !erstellt;
            dateVon.Enabled = !unabh && !erstellt;

            cobAuswertungsart.Visible = !unabh && !erstellt;
            ucAufträge.Visible = (unabh || erstellt);


        }
        #endregion
        /// <summary>
        /// Schaltet die Liste in den Auswahlmodus zur Positionsübernahme, optional beschränkt auf eine Technologie.
        /// </summary>
        public void SetDialogModus(PPS.Planung.Technologien.Technologie mussTechnologie, bool angebot)
        {
            // Switches the form once into selection mode; later calls return at once.
            if (dialogModus)
                return;

            dialogModus = true;
            this.mussTechnologie = mussTechnologie;

            // Shrinks the list area by 36 pixels to make room for the OK and Cancel buttons.
            this.focusableGroupBox1.Height -= 36;
            buttonOK.Visible = true;
            buttonAbbrechen.Visible = true;

            // Everything that would create or edit is removed, and single selection makes sure
            // OnClosing picks one clear row.
            this.lvBedarf.ContextMenu.MenuItems.Remove(this.miProduzieren);
            this.lvBedarf.ContextMenu.MenuItems.Remove(this.miBearbeiten);
            this.lvErgebnisse.ContextMenu.MenuItems.Remove(this.miProduzieren2);
            this.buProduzieren.Visible = false;
            this.lvBedarf.MultiSelect = false;

            this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Liste der zu produzierenden Artikel - Positionsübernahme"); //Liste der zu produzierenden Artikel - Positionsübernahme
            // For offers only the offers tab remains; otherwise the offers tab is removed and the
            // orders and independent tabs remain.
            if (angebot)
            {
                this.tabControl.TabPages.Remove(this.tabAufträge);
                this.tabControl.TabPages.Remove(this.tabUnabhängig);
            }
            else
            {
                this.tabControl.TabPages.Remove(this.tabPageAngebote);
            }

            // A required technology locks the product filter to its base article's default
            // variant.
            if (this.mussTechnologie != null)
            {
                this.ucProduktionsartikel.Artikel = this.mussTechnologie.BasisArtikel.DefaultVariante;
                this.ucProduktionsartikel.Protected = true;
            }

            // Runs the tab handler directly so controls, labels and list match the tab left after
            // the removals.
            this.tabControl_SelectedIndexChanged(null, null);

            UpdateButtons();
        }
        #endregion

        #region Event-Handling

        #region ListView

        /// <summary>
        /// Opens the selected created order for editing in a new MDI child form; the row's Tag
        /// holds the order ID, and any failure is reported through ZephirEvents.Notification
        /// instead of being thrown.
        /// </summary>
        private void lvErstellt_ItemActivate(object sender, EventArgs e)
        {
            if (lvErstellt.SelectedItems.Count == 0)
                return;

            try
            {
                int fa_id = (int)lvErstellt.SelectedItems[0].Tag;
                Fertigungsauftrag fa = new Fertigungsauftrag(fa_id);
                fa.QueryEditmode();
                FertigungsauftragEditForm f = new FertigungsauftragEditForm(fa);
                MdiHelper.AddChild(f);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        #endregion

        /// <summary>
        /// Rearranges the controls for the new tab, adapts button and column captions, disables the
        /// actions until a row is selected, and reloads the list.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetGUI();

            if (tabControl.SelectedTab == tabUnabhängig)
            {
                buProduzieren.Text = Sprachtools.Translate("Produzieren"); //Produzieren
                buProduzieren.ToolTipText = "erzeugt bedarfsunabhängigen Fertigungsauftrag";
            }
            else if (tabControl.SelectedTab == tabUnabhängig)
            {
                buProduzieren.Text = Sprachtools.Translate("Produzieren"); //Produzieren
                buProduzieren.ToolTipText = "";
            }
            else if (tabControl.SelectedTab == tabPageAngebote)
            {
                chLieferfrist.Text = "Angebotsfrist";
                chVerfügt.Text = "verfügt (Angebote)";
                miProduzieren.Text = Sprachtools.Translate("Angebot(e) erstellen");
                buProduzieren.Text = Sprachtools.Translate("Angebot");
                buProduzieren.ToolTipText = "überführt Bedarf in Fertigungsangebote - F11";
            }
            else
            {
                chLieferfrist.Text = "Lieferfrist";
                chVerfügt.Text = "verfügt";
                miProduzieren.Text = Sprachtools.Translate("Produzieren"); //Produzieren
                buProduzieren.Text = Sprachtools.Translate("Produzieren"); //Produzieren
                buProduzieren.ToolTipText = "überführt Bedarf in Fertigungsaufträge - F11";
            }

            // Both actions stay disabled until a selection enables them again.
            buProduzieren.Enabled = false;
            buBearbeiten.Enabled = false;
            Anzeigen();
        }

        /// <summary>
        /// Sets both buttons from the selection, then UpdateButtons refines them using the proposal
        /// in the first selected row.
        /// </summary>
        private void lvBedarf_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            buBearbeiten.Enabled = (lvBedarf.SelectedItems.Count > 0);
            buProduzieren.Enabled = (lvBedarf.SelectedItems.Count > 0);
            UpdateButtons();
        }
        private void lvBedarf_ItemActivate(object sender, System.EventArgs e)
        {
            this.Bearbeiten();
        }

        private void miProduzieren_Click(object sender, System.EventArgs e)
        {
            this.Produzieren();
        }

        /// <summary>
        /// Rejects a picked document of any other type, resets the picker to the combined type and
        /// warns the user.
        /// </summary>
        private void ucAufträge_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucAufträge.Beleg != null && ucAufträge.Beleg.BelegTyp != (BelegTyp.Angebot | BelegTyp.Anfrage))
            {
                ucAufträge.Beleg = null;
                ucAufträge.BelegTyp = BelegTyp.Angebot | BelegTyp.Anfrage;
                MessageBox.Show(Sprachtools.Translate("Bitte einen Auftrag auswählen"), Sprachtools.Translate("Belegauswahl"), MessageBoxButtons.OK, MessageBoxIcon.Warning);//Belegauswahl //Bitte einen Auftrag auswählen
            }
        }
        private void lvErgebnisse_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
        /// <summary>
        /// In dialog mode with OK, builds dialogPV from the selection; without a selection, or when
        /// no proposal results, closing is cancelled so the form stays open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DialogResult == DialogResult.OK && dialogModus)
            {
                dialogPV = null;
                if (tabControl.SelectedTab == tabUnabhängig)
                {
                    if (lvErgebnisse.SelectedItems.Count == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    ArtikelBestandsbedingung artbdg = (ArtikelBestandsbedingung)lvErgebnisse.SelectedItems[0].Tag;
                    // An independent row becomes a proposal for its full remaining quantity,
                    // linked to its position.
                    this.dialogPV = new Produktionsvorschlag(artbdg, artbdg.Restmenge, null, artbdg.BestellungArtikelPositionenID);
                }
                else
                {
                    if (lvBedarf.SelectedItems.Count == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    ProduktionsvorschlagPPS pv = (ProduktionsvorschlagPPS)lvBedarf.SelectedItems[0].Tag;

                    ZephirDate minLieferfrist = null;
            WertEinheit temp = null;
                    // A demand row is merged like the combined path of Produzieren: the first
                    // position starts the proposal, and later ones add quantity and document link.
                    foreach (ArtikelBestandsbedingung artbestdg in pv.Aufträge)
                    {
                        if (artbestdg.Restmenge != null && artbestdg.Restmenge.Wert > 0)
                        {
                            if (minLieferfrist == null || (minLieferfrist > artbestdg.Lieferfrist))
                                minLieferfrist = artbestdg.Lieferfrist;
                        }
                        temp = artbestdg.Restmenge;

                        if (dialogPV == null)
                            dialogPV = new Produktionsvorschlag(artbestdg, temp, null, artbestdg.BestellungArtikelPositionenID);
                        else
                        {
                            dialogPV.ProduzierendeMenge += temp;
                            dialogPV.AddBelegZuordungForProduktionsvorschlag(artbestdg, temp, null, artbestdg.BestellungArtikelPositionenID);
                        }
                    
                    }
                }
                if (dialogPV == null)
                    e.Cancel = true;
            }
        }
        #endregion

        /// <summary>
        /// Any picker change starts a new search.
        /// </summary>
        private void ucPicker_AuswahlChanged(object sender, EventArgs e)
        {
            Anzeigen();
        }

        /// <summary>
        /// Wired to Validated, so the search runs when the user leaves a date field.
        /// </summary>
        private void datePicker_DateChanged(object sender, EventArgs e)
        {
            Anzeigen();
        }
    }
}
