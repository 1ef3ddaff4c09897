/*
 * Runs stock consistency checks through a Lagerkonsistenz object and shows the deviations in three
 * list views. The first compares stock quantities from several sources, the second compares
 * ordered and committed Soll/Ist figures, and the third compares article stock values. Every
 * toolbar click passes through OnToolbarButtonClick, which locks the buttons, dispatches, and
 * unlocks them with SperreButtons(false). Neuladen calls BeginSearch, which stores results in the
 * fields Lager, Bestellungen or LagerArtikel, fills the list views from those fields and updates
 * the buttons in its finally block. The Bestellt/Verfügt repair locks the client through
 * DetailsLagerkonsistenzForm, and the form will not close while a DetailsLagerkonsistenzForm is
 * open.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Konsistenzcheck;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Threading;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace LagerModul.Konsistenzcheck
{
    /// <summary>
    /// Summary description for LagerKonsistenzForm.
    /// </summary>
    public class LagerKonsistenzForm : WindowsControlLibrary.ZephirBaseForm
    {
        private System.ComponentModel.IContainer components;
        private ZephirTabControl tabControl1;
        private TabPage tabPage1;
        private GroupBox groupBox1;
        private ZephirListView lvAnalyse;
        private ColumnHeader chArtikelNummer;
        private ColumnHeader chArtikelBezeichnung;
        private ColumnHeader chWerteLEO;
        private ColumnHeader chLVDaten;
        private ColumnHeader chVariantenID;
        private ColumnHeader chKey1;
        private ImageList imageList1;
        private ZephirTabControl tabControl;
        private TabPage tabPageLagerwerte;
        private TabPage tabPageVerfügtBestellt;
        private ZephirListView lvVerfuegtBestellt;
        private ColumnHeader chArtikelnummer2;
        private ColumnHeader chBestelltSoll;
        private ColumnHeader chBestelltIst;
        private ColumnHeader chVerfügtSoll;
        private ColumnHeader chVerfügtIst;
        private ColumnHeader chKey2;
        private TabPage tabPageArtikellagerwerte;
        private ZephirListView lvArtikellagerwerte;
        private ColumnHeader chArtikelnummer3;
        private ColumnHeader chBezeichnung3;
        private ColumnHeader chBestand3;
        private ColumnHeader chBestellt3;
        private ColumnHeader chVerfügt3;
        private ColumnHeader chProduziert3;
        private ColumnHeader chBestand4;
        private ColumnHeader chBestellt4;
        private ColumnHeader chVerfügt4;
        private ColumnHeader chProduziert4;
        private ColumnHeader chEinlagerungen;
        private ColumnHeader chAuslagerungen;
        private ColumnHeader chLagerbewegungsSaldo;
        private ColumnHeader chArtikelMenge;
        private ColumnHeader chArtikelbezeichnung2;
        private ColumnHeader chLeihSoll1;
        private ColumnHeader chLeihSoll2;
        private ColumnHeader chLager;
        private ColumnHeader chRetoureEKSoll;
        private ColumnHeader chRetoureEKIst;
        private ColumnHeader chRetoureVKSoll;
        private ColumnHeader chRetoureVKIst;
        private ColumnHeader chReserviertSoll;
        private ColumnHeader chReserviertIst;
        private ColumnHeader chInProduktionSoll;
        private ColumnHeader chInProduktionIst;
        
        public ToolBarButton buReparieren;
        private ToolBarButton buDetails;
        /// <summary>
        /// Chooses which analysis Neuladen runs. The Bestellt/Verfügt analysis button sets it to
        /// true before reloading, and every button passed to the base handler resets it to false.
        /// </summary>
        private bool ModusBV = false;
        private ToolBarButton buBVAnalyse;
        private ToolBarButton buBVReparieren;
        /// <summary>
        /// Static wait window shared by all instances of this form.
        /// BestelltVerfügtAbweichungenFinden creates it on first use and reuses it afterwards, and
        /// PerformStep advances its bar.
        /// </summary>
        internal static WindowsControlLibrary.Mandanten.warteWin wawi = null;
        /// <summary>
        /// Holds the analysis state, including the progress dialog ipd. Its temporary tables are
        /// dropped in Dispose.
        /// </summary>
        public Lagerkonsistenz lko = new Lagerkonsistenz();
        /// <summary>
        /// This list and the next two are copied from lko.LBW, lko.LEO and lko.LV after each stock
        /// analysis in StartProgress. GetArray hands them out by reference.
        /// </summary>
        public List<LagerInkonsistenzAnzeigeObjekt> lbw = new List<LagerInkonsistenzAnzeigeObjekt>();
        public List<BezeichnungObjekt> leo = new List<BezeichnungObjekt>();
        public List<BezeichnungObjekt> lv = new List<BezeichnungObjekt>();
        /// <summary>
        /// Result of the last stock comparison. It is null until the first analysis; ListviewFüllen
        /// treats null as an empty list.
        /// </summary>
        private List<LagerInkonsistenzAnzeigeObjekt> Lager;
        /// <summary>
        /// Set by BestelltVerfügtAbweichungenFinden, which stores an empty array when it gets no
        /// result, so the field is not null after that method has run.
        /// </summary>
        private Lagerkonsistenz.BestelltVerfügtAbweichnung[] Bestellungen;
        /// <summary>
        /// Set by ArtikelLagerwerteAbweichungenFinden with the same empty-array fallback.
        /// </summary>
        private Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] LagerArtikel;

        /// <summary>
        /// Copied into lko before every search. While it is true, a stock analysis runs inside the
        /// ProgressDialog4 callback instead of directly.
        /// </summary>
        private static readonly bool PROGRESS_DLG_HAS_OWN_THREAD = true;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Runs whether disposing is true or false, so the temporary tables are dropped before
            // the base class disposes.
            if (lko != null)
            {
                lko.DropTmpTables();
            }
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LagerKonsistenzForm));
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageLagerwerte = new System.Windows.Forms.TabPage();
            this.lvAnalyse = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelNummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chEinlagerungen = new System.Windows.Forms.ColumnHeader();
            this.chAuslagerungen = new System.Windows.Forms.ColumnHeader();
            this.chLagerbewegungsSaldo = new System.Windows.Forms.ColumnHeader();
            this.chArtikelMenge = new System.Windows.Forms.ColumnHeader();
            this.chLVDaten = new System.Windows.Forms.ColumnHeader();
            this.chWerteLEO = new System.Windows.Forms.ColumnHeader();
            this.chVariantenID = new System.Windows.Forms.ColumnHeader();
            this.chKey1 = new System.Windows.Forms.ColumnHeader();
            this.tabPageVerfügtBestellt = new System.Windows.Forms.TabPage();
            this.lvVerfuegtBestellt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelnummer2 = new System.Windows.Forms.ColumnHeader();
            this.chArtikelbezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chBestelltSoll = new System.Windows.Forms.ColumnHeader();
            this.chBestelltIst = new System.Windows.Forms.ColumnHeader();
            this.chVerfügtSoll = new System.Windows.Forms.ColumnHeader();
            this.chVerfügtIst = new System.Windows.Forms.ColumnHeader();
            this.chLeihSoll1 = new System.Windows.Forms.ColumnHeader();
            this.chLeihSoll2 = new System.Windows.Forms.ColumnHeader();
            this.chRetoureEKSoll = new System.Windows.Forms.ColumnHeader();
            this.chRetoureEKIst = new System.Windows.Forms.ColumnHeader();
            this.chRetoureVKSoll = new System.Windows.Forms.ColumnHeader();
            this.chRetoureVKIst = new System.Windows.Forms.ColumnHeader();
            this.chReserviertSoll = new System.Windows.Forms.ColumnHeader();
            this.chReserviertIst = new System.Windows.Forms.ColumnHeader();
            this.chInProduktionSoll = new System.Windows.Forms.ColumnHeader();
            this.chInProduktionIst = new System.Windows.Forms.ColumnHeader();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.chKey2 = new System.Windows.Forms.ColumnHeader();
            this.tabPageArtikellagerwerte = new System.Windows.Forms.TabPage();
            this.lvArtikellagerwerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelnummer3 = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung3 = new System.Windows.Forms.ColumnHeader();
            this.chBestand3 = new System.Windows.Forms.ColumnHeader();
            this.chBestand4 = new System.Windows.Forms.ColumnHeader();
            this.chBestellt3 = new System.Windows.Forms.ColumnHeader();
            this.chBestellt4 = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt3 = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt4 = new System.Windows.Forms.ColumnHeader();
            this.chProduziert3 = new System.Windows.Forms.ColumnHeader();
            this.chProduziert4 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageLagerwerte.SuspendLayout();
            this.tabPageVerfügtBestellt.SuspendLayout();
            this.tabPageArtikellagerwerte.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
            this.toolBar.Size = new System.Drawing.Size(1008, 50);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.Visible = false;
            // 
            // buLöschen
            // 
            this.buLöschen.Visible = false;
            // 
            // buNeu
            // 
            this.buNeu.Visible = false;
            // 
            // buSpeichern
            // 
            this.buSpeichern.Visible = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Visible = false;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 379);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("5779f05c-8020-4ba1-bd4a-ecfbf0729bbe");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(0, 50);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1008, 429);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1000, 401);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Konsistenzprüfung";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1000, 401);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tabControl
            // 
            this.tabControl.ControlGuid = new System.Guid("2f939ec2-7f4d-4903-a72b-dd0efee3de8c");
            this.tabControl.Controls.Add(this.tabPageLagerwerte);
            this.tabControl.Controls.Add(this.tabPageVerfügtBestellt);
            this.tabControl.Controls.Add(this.tabPageArtikellagerwerte);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 17);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(994, 381);
            this.tabControl.TabIndex = 1;
            // 
            // tabPageLagerwerte
            // 
            this.tabPageLagerwerte.Controls.Add(this.lvAnalyse);
            this.tabPageLagerwerte.Location = new System.Drawing.Point(4, 24);
            this.tabPageLagerwerte.Name = "tabPageLagerwerte";
            this.tabPageLagerwerte.Size = new System.Drawing.Size(986, 353);
            this.tabPageLagerwerte.TabIndex = 0;
            this.tabPageLagerwerte.Text = "Lagermenge";
            // 
            // lvAnalyse
            // 
            this.lvAnalyse.AllowColumnReorder = true;
            this.lvAnalyse.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnalyse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelNummer,
            this.chArtikelBezeichnung,
            this.chEinlagerungen,
            this.chAuslagerungen,
            this.chLagerbewegungsSaldo,
            this.chArtikelMenge,
            this.chLVDaten,
            this.chWerteLEO,
            this.chVariantenID,
            this.chKey1});
            this.lvAnalyse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAnalyse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnalyse.FullRowSelect = true;
            this.lvAnalyse.GridLines = true;
            this.lvAnalyse.HideSelection = false;
            this.lvAnalyse.Location = new System.Drawing.Point(0, 0);
            this.lvAnalyse.MultiSelect = true;
            this.lvAnalyse.Name = "lvAnalyse";
            this.lvAnalyse.Protected = false;
            this.lvAnalyse.Size = new System.Drawing.Size(986, 353);
            this.lvAnalyse.TabIndex = 0;
            this.lvAnalyse.UseCompatibleStateImageBehavior = false;
            this.lvAnalyse.View = System.Windows.Forms.View.Details;
            // 
            // chArtikelNummer
            // 
            this.chArtikelNummer.Text = "Artikelnummer";
            this.chArtikelNummer.Width = 128;
            // 
            // chArtikelBezeichnung
            // 
            this.chArtikelBezeichnung.Text = "Artikelbezeichnung";
            this.chArtikelBezeichnung.Width = 270;
            // 
            // chEinlagerungen
            // 
            this.chEinlagerungen.Text = "Lagerzugänge";
            this.chEinlagerungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinlagerungen.Width = 95;
            // 
            // chAuslagerungen
            // 
            this.chAuslagerungen.Text = "Lagerabgänge";
            this.chAuslagerungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAuslagerungen.Width = 104;
            // 
            // chLagerbewegungsSaldo
            // 
            this.chLagerbewegungsSaldo.Text = "Menge laut Lagerbewegung";
            this.chLagerbewegungsSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLagerbewegungsSaldo.Width = 156;
            // 
            // chArtikelMenge
            // 
            this.chArtikelMenge.Text = "Menge laut Artikel";
            this.chArtikelMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLVDaten
            // 
            this.chLVDaten.Text = "Menge laut Lager";
            this.chLVDaten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLVDaten.Width = 124;
            // 
            // chWerteLEO
            // 
            this.chWerteLEO.Text = "Menge laut Lagerobjekte";
            this.chWerteLEO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chWerteLEO.Width = 146;
            // 
            // chVariantenID
            // 
            this.chVariantenID.Text = "Ident-Nr.";
            this.chVariantenID.Width = 110;
            // 
            // chKey1
            // 
            this.chKey1.Text = "Schlüssel";
            this.chKey1.Width = 67;
            // 
            // tabPageVerfügtBestellt
            // 
            this.tabPageVerfügtBestellt.Controls.Add(this.lvVerfuegtBestellt);
            this.tabPageVerfügtBestellt.Location = new System.Drawing.Point(4, 24);
            this.tabPageVerfügtBestellt.Name = "tabPageVerfügtBestellt";
            this.tabPageVerfügtBestellt.Size = new System.Drawing.Size(986, 353);
            this.tabPageVerfügtBestellt.TabIndex = 1;
            this.tabPageVerfügtBestellt.Text = "Bestellt / Verfügt";
            // 
            // lvVerfuegtBestellt
            // 
            this.lvVerfuegtBestellt.AllowColumnReorder = true;
            this.lvVerfuegtBestellt.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerfuegtBestellt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer2,
            this.chArtikelbezeichnung2,
            this.chBestelltSoll,
            this.chBestelltIst,
            this.chVerfügtSoll,
            this.chVerfügtIst,
            this.chLeihSoll1,
            this.chLeihSoll2,
            this.chRetoureEKSoll,
            this.chRetoureEKIst,
            this.chRetoureVKSoll,
            this.chRetoureVKIst,
            this.chReserviertSoll,
            this.chReserviertIst,
            this.chInProduktionSoll,
            this.chInProduktionIst,
            this.chLager,
            this.chKey2});
            this.lvVerfuegtBestellt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerfuegtBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVerfuegtBestellt.FullRowSelect = true;
            this.lvVerfuegtBestellt.GridLines = true;
            this.lvVerfuegtBestellt.HideSelection = false;
            this.lvVerfuegtBestellt.Location = new System.Drawing.Point(0, 0);
            this.lvVerfuegtBestellt.Name = "lvVerfuegtBestellt";
            this.lvVerfuegtBestellt.Protected = false;
            this.lvVerfuegtBestellt.Size = new System.Drawing.Size(986, 353);
            this.lvVerfuegtBestellt.TabIndex = 0;
            this.lvVerfuegtBestellt.UseCompatibleStateImageBehavior = false;
            this.lvVerfuegtBestellt.View = System.Windows.Forms.View.Details;
            // 
            // chArtikelnummer2
            // 
            this.chArtikelnummer2.Text = "Artikelnummer";
            this.chArtikelnummer2.Width = 128;
            // 
            // chArtikelbezeichnung2
            // 
            this.chArtikelbezeichnung2.Text = "Artikelbezeichnung";
            this.chArtikelbezeichnung2.Width = 130;
            // 
            // chBestelltSoll
            // 
            this.chBestelltSoll.Text = "Bestellt Soll";
            this.chBestelltSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestelltSoll.Width = 102;
            // 
            // chBestelltIst
            // 
            this.chBestelltIst.Text = "Bestellt Ist";
            this.chBestelltIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestelltIst.Width = 95;
            // 
            // chVerfügtSoll
            // 
            this.chVerfügtSoll.Text = "Verfügt Soll";
            this.chVerfügtSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVerfügtSoll.Width = 99;
            // 
            // chVerfügtIst
            // 
            this.chVerfügtIst.Text = "Verfügt Ist";
            this.chVerfügtIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVerfügtIst.Width = 91;
            // 
            // chLeihSoll1
            // 
            this.chLeihSoll1.Text = "LeihSoll1";
            this.chLeihSoll1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLeihSoll1.Width = 30;
            // 
            // chLeihSoll2
            // 
            this.chLeihSoll2.Text = "LeihSoll2";
            this.chLeihSoll2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLeihSoll2.Width = 30;
            // 
            // chRetoureEKSoll
            // 
            this.chRetoureEKSoll.Text = "RetoureEK Soll";
            // 
            // chRetoureEKIst
            // 
            this.chRetoureEKIst.Text = "RetoureEK Ist";
            // 
            // chRetoureVKSoll
            // 
            this.chRetoureVKSoll.Text = "RetoureVK Soll";
            // 
            // chRetoureVKIst
            // 
            this.chRetoureVKIst.Text = "RetoureVK Ist";
            // 
            // chReserviertSoll
            // 
            this.chReserviertSoll.Text = "Reserviert Soll";
            // 
            // chReserviertIst
            // 
            this.chReserviertIst.Text = "Reserviert Ist";
            // 
            // chInProduktionSoll
            // 
            this.chInProduktionSoll.Text = "InProduktion Soll";
            // 
            // chInProduktionIst
            // 
            this.chInProduktionIst.Text = "InProduktion Ist";
            // 
            // chLager
            // 
            this.chLager.Text = "Lager";
            // 
            // chKey2
            // 
            this.chKey2.Text = "Schlüssel";
            this.chKey2.Width = 67;
            // 
            // tabPageArtikellagerwerte
            // 
            this.tabPageArtikellagerwerte.Controls.Add(this.lvArtikellagerwerte);
            this.tabPageArtikellagerwerte.Location = new System.Drawing.Point(4, 24);
            this.tabPageArtikellagerwerte.Name = "tabPageArtikellagerwerte";
            this.tabPageArtikellagerwerte.Size = new System.Drawing.Size(986, 353);
            this.tabPageArtikellagerwerte.TabIndex = 2;
            this.tabPageArtikellagerwerte.Text = "Artikellagermenge";
            // 
            // lvArtikellagerwerte
            // 
            this.lvArtikellagerwerte.AllowColumnReorder = true;
            this.lvArtikellagerwerte.BackColor = System.Drawing.SystemColors.Window;
            this.lvArtikellagerwerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer3,
            this.chBezeichnung3,
            this.chBestand3,
            this.chBestand4,
            this.chBestellt3,
            this.chBestellt4,
            this.chVerfügt3,
            this.chVerfügt4,
            this.chProduziert3,
            this.chProduziert4});
            this.lvArtikellagerwerte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArtikellagerwerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArtikellagerwerte.FullRowSelect = true;
            this.lvArtikellagerwerte.GridLines = true;
            this.lvArtikellagerwerte.HideSelection = false;
            this.lvArtikellagerwerte.Location = new System.Drawing.Point(0, 0);
            this.lvArtikellagerwerte.Name = "lvArtikellagerwerte";
            this.lvArtikellagerwerte.Protected = false;
            this.lvArtikellagerwerte.Size = new System.Drawing.Size(986, 353);
            this.lvArtikellagerwerte.TabIndex = 1;
            this.lvArtikellagerwerte.UseCompatibleStateImageBehavior = false;
            this.lvArtikellagerwerte.View = System.Windows.Forms.View.Details;
            // 
            // chArtikelnummer3
            // 
            this.chArtikelnummer3.Text = "Artikelnummer";
            this.chArtikelnummer3.Width = 128;
            // 
            // chBezeichnung3
            // 
            this.chBezeichnung3.Text = "Artikelbezeichnung";
            this.chBezeichnung3.Width = 270;
            // 
            // chBestand3
            // 
            this.chBestand3.Text = "Bestand Soll";
            this.chBestand3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestand3.Width = 81;
            // 
            // chBestand4
            // 
            this.chBestand4.Text = "Bestand Ist";
            this.chBestand4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestand4.Width = 75;
            // 
            // chBestellt3
            // 
            this.chBestellt3.Text = "Bestellt Soll";
            this.chBestellt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestellt3.Width = 76;
            // 
            // chBestellt4
            // 
            this.chBestellt4.Text = "Bestellt Ist";
            this.chBestellt4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestellt4.Width = 70;
            // 
            // chVerfügt3
            // 
            this.chVerfügt3.Text = "Verfügt Soll";
            this.chVerfügt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVerfügt3.Width = 72;
            // 
            // chVerfügt4
            // 
            this.chVerfügt4.Text = "Verfügt Ist";
            this.chVerfügt4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVerfügt4.Width = 73;
            // 
            // chProduziert3
            // 
            this.chProduziert3.Text = "Produziert Soll";
            this.chProduziert3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduziert3.Width = 83;
            // 
            // chProduziert4
            // 
            this.chProduziert4.Text = "Produziert Ist";
            this.chProduziert4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chProduziert4.Width = 90;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "info.gif");
            // 
            // LagerKonsistenzForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 479);
            this.Controls.Add(this.tabControl1);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "LagerKonsistenzForm";
            this.Text = "Datenbankkonsistenz prüfen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LagerKonsistenzForm_FormClosing);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageLagerwerte.ResumeLayout(false);
            this.tabPageVerfügtBestellt.ResumeLayout(false);
            this.tabPageArtikellagerwerte.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public LagerKonsistenzForm( User user )
            : base( CallaTia.LizenzTyp.Logistik, "19" )
        {
            // InitializeComponent must run first, because everything below uses the controls it
            // creates.
            InitializeComponent();
            InitZephirBaseClass( null, this.tabControl1, false );

            this.HandBuchTyp = HandBuchTyp.HandbuchUpdate;
            this.user = user;
            // The base refresh button is relabelled as the stock analysis launcher.
            // OnToolbarButtonClick passes it to the base handler and then selects the Lagermenge
            // tab.
            buRefresh.Enabled = true;
            buRefresh.Visible = true;
            buRefresh.Text = "Lager-Analyse";
            // The page is only detached from the tab control. Its list view is still filled and
            // counted in Neuladen, but it can never be the selected tab, so ShowDetails never
            // takes its branch.
            tabControl.TabPages.Remove(this.tabPageArtikellagerwerte);
            buDetails = new ToolBarButton("Details");
            // AddImageToImageList returns the index of the image in the base image list, and that
            // index is what the button needs.
            buDetails.ImageIndex = base.AddImageToImageList(imageList1.Images[2]);
            // The three new buttons are inserted at positions 8, 9 and 10 in this order. Each
            // insert shifts the following buttons, so changing the order changes their placement.
            toolBar.Buttons.Insert(8, buDetails);
            buDetails.ToolTipText = Sprachtools.Translate("Zeigt Details zu Reparatur an");
            buDetails.Enabled = false;

            buBVAnalyse = new ToolBarButton("Bestellt/Verfügt-Analyse");
            // The Bestellt/Verfügt analysis reuses the refresh button's icon.
            buBVAnalyse.ImageIndex = this.buRefresh.ImageIndex;
            toolBar.Buttons.Insert(9, buBVAnalyse);
            buBVAnalyse.ToolTipText = Sprachtools.Translate("Analysiert alle offenen Hauptbelege");
            buBVAnalyse.Enabled = true;

            buBVReparieren = new ToolBarButton("Bestellt/Verfügt reparieren");
            buBVReparieren.ImageIndex = base.AddImageToImageList(imageList1.Images[1]);
            toolBar.Buttons.Insert(10, buBVReparieren);
            buBVReparieren.ToolTipText = Sprachtools.Translate("Repariert alle Bestellt/Verfügt-Inkonsistenzen");
            buBVReparieren.Enabled = false;
            // After these two removals lvArtikellagerwerte has eight columns, and
            // ArtikelListviewFüllen sizes its subitem arrays from that count.
            lvArtikellagerwerte.Columns.Remove(chProduziert3);
            lvArtikellagerwerte.Columns.Remove(chProduziert4);
        }

        protected override IDatensatz Datensatz
        {
            // The form edits no single record, so it offers the base class none.
            get { return null; }
        }

        #region Analyse
        /// <summary>
        ///  Startet den Thread für die Prüfung
        /// </summary>
        /// 
        private void BeginSearch(bool BestelltVerfügt)
        {
            // Chooses the work from the flag. True runs the Bestellt/Verfügt analysis directly.
            // False checks the temp-table right and, if granted, runs the stock analysis through a
            // modal ProgressDialog4 whose StartThread event calls StartProgress. Whatever path is
            // taken, including a cancel or a refused right, the finally block fills the list views
            // from the stored fields and refreshes the buttons.
            try
            {
                lko.PROGRESS_DLG_HAS_OWN_THREAD = PROGRESS_DLG_HAS_OWN_THREAD;
                if (PROGRESS_DLG_HAS_OWN_THREAD && !BestelltVerfügt)
                {
                    if (user.GrantsForTempTable())
                    {
                        // StartProgress sets the dialog's overall range to 1..5 to match this
                        // dialog.
                        lko.ipd = new ProgressDialog4(5, "Lageranalyse");
                        lko.ipd.StartThread += new ProgressDialog4.OnStartThread(StartProgress);
                        this.Cursor = Cursors.WaitCursor;
                        // Timers stay disabled and events are cached while the analysis runs. The
                        // finally block re-enables both on every path.
                        TimerThreadManager.DisableTimer();
                        ZephirEvents.BeginCacheEvents();

                        // On Cancel the method returns at once, and the finally block still
                        // repaints the lists from the stored fields.
                        if (lko.ipd.ShowDialog(this) == DialogResult.Cancel) { return; }
                        lko.ipd.StartThread -= new ProgressDialog4.OnStartThread(StartProgress);
                    }
                    else
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator"), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (BestelltVerfügt)
                {
                    BestelltVerfügtAbweichungenFinden();
                }
                else
                {
                    LagerabweichungenFinden();
                    ArtikelLagerwerteAbweichungenFinden();
                }
            }
            catch (ApplicationException exc)
            {
                // Only ApplicationException is reported here. Other exceptions propagate after the
                // finally block has run.
                ZephirEvents.Notification(exc);
            }
            finally
            {
                ZephirEvents.EndCacheEvents(this);
                Cursor = Cursors.Default;
                TimerThreadManager.EnableTimer();
                if (BestelltVerfügt)
                {
                    // The list views are filled from the fields rather than from return values, so
                    // they show the last stored result of each analysis.
                    BestellListeFüllen(Bestellungen);
                }
                else
                {
                    ListviewFüllen(this.Lager);
                    ArtikelListviewFüllen(LagerArtikel);
                }
                UpdateButtons();
            }
        }


        /// <summary>
        /// Rebuilds the Bestellt/Verfügt list from scratch. Columns 16 and 17 are the Lager and
        /// Schlüssel columns, given by their order in InitializeComponent.
        /// </summary>
        private void BestellListeFüllen(Lagerkonsistenz.BestelltVerfügtAbweichnung[] result)
        {
            lvVerfuegtBestellt.Items.Clear();

            if (result != null)
            {
                Color brush = Color.Cyan;
                Color brushb = Color.Blue;
                List<ListViewItem> items = new List<ListViewItem>();
                foreach (Lagerkonsistenz.BestelltVerfügtAbweichnung bo in result)
                {
                    // Creating one empty string per column makes every subitem exist, so the
                    // indexed assignments below cannot go out of range.
                    ListViewItem tmp = new ListViewItem(new string[this.lvVerfuegtBestellt.Columns.Count]);
                    // Without this, the per-subitem colours set below would be replaced by the row
                    // style.
                    tmp.UseItemStyleForSubItems = false;
                    tmp.SubItems[0].Text = bo.Artikelnummer;
                    tmp.SubItems[1].Text = bo.Bezeichnung;
                    tmp.SubItems[chBestelltSoll.Index].Text = bo.BestelltSoll.ToString("n4");
                    tmp.SubItems[chBestelltIst.Index].Text = bo.BestelltIst.ToString("n4");
                    tmp.SubItems[chVerfügtSoll.Index].Text = bo.VerfügtSoll.ToString("n4");
                    tmp.SubItems[chVerfügtIst.Index].Text = bo.VerfügtIst.ToString("n4");
                    tmp.SubItems[chLeihSoll1.Index].Text = bo.LeihSoll1.ToString("n4");
                    tmp.SubItems[chLeihSoll2.Index].Text = bo.LeihSoll2.ToString("n4");
                    tmp.SubItems[chRetoureEKIst.Index].Text = bo.RetoureEKIst.ToString("n4");
                    tmp.SubItems[chRetoureEKSoll.Index].Text = bo.RetoureEKSoll.ToString("n4");
                    tmp.SubItems[chRetoureVKIst.Index].Text = bo.RetoureVKIst.ToString("n4");
                    tmp.SubItems[chRetoureVKSoll.Index].Text = bo.RetoureVKSoll.ToString("n4");
                    tmp.SubItems[chReserviertIst.Index].Text = bo.ReserviertIst.ToString("n4");
                    tmp.SubItems[chReserviertSoll.Index].Text = bo.ReserviertSoll.ToString("n4");
                    tmp.SubItems[chInProduktionIst.Index].Text = bo.InProduktionIst.ToString("n4");
                    tmp.SubItems[chInProduktionSoll.Index].Text = bo.InProduktionSoll.ToString("n4");
                    // If no storage location is found for the ID, the Lager column shows "---".
                    LagerPlatz lagerPlatz = LagerManager.GetLagerPlatzEx(bo.LagerplatzID);
                    tmp.SubItems[16].Text = lagerPlatz == null ? "---" : lagerPlatz.FullName;
                    tmp.SubItems[17].Text = bo.Key;
                    // Rows with key "LP" get blue text in columns 0 to 8, from article number
                    // through RetoureEK Soll.
                    if (bo.Key == "LP")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            tmp.SubItems[i].ForeColor = brushb;
                        }
                    }

                    // Each Soll/Ist pair whose values differ gets a cyan background on both cells.
                    // For example, BestelltSoll 5 and BestelltIst 3 colour columns 2 and 3. The
                    // two Leih columns are not compared.
                    if (bo.BestelltSoll != bo.BestelltIst)
                    {
                        tmp.SubItems[2].BackColor = brush;
                        tmp.SubItems[3].BackColor = brush;
                    }
                    if (bo.VerfügtSoll != bo.VerfügtIst)
                    {
                        tmp.SubItems[4].BackColor = brush;
                        tmp.SubItems[5].BackColor = brush;
                    }
                    if (bo.RetoureEKSoll != bo.RetoureEKIst)
                    {
                        tmp.SubItems[8].BackColor = brush;
                        tmp.SubItems[9].BackColor = brush;
                    }
                    if (bo.RetoureVKSoll != bo.RetoureVKIst)
                    {
                        tmp.SubItems[10].BackColor = brush;
                        tmp.SubItems[11].BackColor = brush;
                    }
                    if (bo.ReserviertSoll != bo.ReserviertIst)
                    {
                        tmp.SubItems[12].BackColor = brush;
                        tmp.SubItems[13].BackColor = brush;
                    }
                    if (bo.InProduktionSoll != bo.InProduktionIst)
                    {
                        tmp.SubItems[14].BackColor = brush;
                        tmp.SubItems[15].BackColor = brush;
                    }
                    // The tag keeps the source object so that ShowDetails can pass it on.
                    tmp.Tag = bo;
                    items.Add(tmp);
                }
                // All rows are added in one call and then sorted.
                lvVerfuegtBestellt.Items.AddRange(items.ToArray());
                lvVerfuegtBestellt.SortBy();
            }
        }

        /// <summary>
        /// Rebuilds the article stock list. The Soll columns take Bestellt, Bestand and Verfügt,
        /// and the Ist columns take the fields ending in 2. No cells are coloured.
        /// </summary>
        private void ArtikelListviewFüllen(Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] result)
        {
            lvArtikellagerwerte.Items.Clear();

            if (result != null)
            {
                List<ListViewItem> items = new List<ListViewItem>();

                foreach (Lagerkonsistenz.ArtikelLagerwerteAbweichnung bo in result)
                {
                    ListViewItem tmp = new ListViewItem(new string[this.lvArtikellagerwerte.Columns.Count]);

                    tmp.SubItems[chArtikelnummer3.Index].Text = bo.Artikelnummer;
                    tmp.SubItems[chArtikelBezeichnung.Index].Text = bo.ArtikelBezeichnung;

                    tmp.SubItems[chBestellt3.Index].Text = bo.Bestellt.ToString("n4");
                    tmp.SubItems[chBestand3.Index].Text = bo.Bestand.ToString("n4");
                    tmp.SubItems[chVerfügt3.Index].Text = bo.Verfügt.ToString("n4");

                    tmp.SubItems[chBestellt4.Index].Text = bo.Bestellt2.ToString("n4");
                    tmp.SubItems[chBestand4.Index].Text = bo.Bestand2.ToString("n4");
                    tmp.SubItems[chVerfügt4.Index].Text = bo.Verfügt2.ToString("n4");

                    tmp.Tag = bo;
                    items.Add(tmp);
                }
                lvArtikellagerwerte.Items.AddRange(items.ToArray());
                lvArtikellagerwerte.SortBy();
            }
        }
        /// <summary>
        /// Die eigentliche Logik. Nötig für den Threadaufruf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartProgress(object sender, ProgressDialog4StartEvent e)
        {
            // Runs from the ProgressDialog4 StartThread event. It sets the overall progress, runs
            // the stock comparison, copies lko's three lists for GetArray, advances one step and
            // closes the dialog normally. Each step is skipped once the dialog reports Aborted. On
            // an ApplicationException the dialog is closed with true and the exception is thrown
            // again.
            try
            {
                if (!lko.ipd.Aborted)
                {
                    lko.ipd.SetGesamtMinimum(1);
                    lko.ipd.SetGesamtMaximum(5);
                    lko.ipd.SetGesamtCaption("Arbeitsgang");

                    // This only stores the comparison in Lager. BeginSearch fills lvAnalyse once
                    // ShowDialog returns.
                    LagerabweichungenFinden();
                    lbw = lko.LBW;
                    leo = lko.LEO;
                    lv = lko.LV;
                    if (!lko.ipd.Aborted)
                    {
                        lko.ipd.IncrementGesamt(1);
                    }
                    if (!lko.ipd.Aborted)
                    {
                        lko.ipd.CloseDialog(false);
                    }
                }
            }
            catch (ApplicationException exc)
            {
                if (!lko.ipd.Aborted)
                {
                    lko.ipd.CloseDialog(true);
                }
                throw exc;
            }
        }

        /// <summary>
        /// True disables every analysis, detail and repair button while an action runs. False
        /// re-enables the two analysis buttons and lets UpdateButtons and the list counts decide
        /// the rest.
        /// </summary>
        private void SperreButtons(bool Sperre)
        {
            buRefresh.Enabled = !Sperre;
            buBVAnalyse.Enabled = !Sperre;
            if (Sperre)
            {
                buDetails.Enabled = false;
                buBVReparieren.Enabled = false;
            }
            else
            {
                // Because OnToolbarButtonClick calls this last, it decides the final button state
                // after every toolbar click: the repair by the list count and the rights UpdateButtons
                // asks, Details (it only shows) by the list counts alone.
                UpdateButtons();
                buDetails.Enabled = (lvAnalyse.Items.Count > 0 || lvArtikellagerwerte.Items.Count > 0);
            }
        }
        protected override void UpdateButtons()
        {
            // Details needs at least one row in lvAnalyse or lvArtikellagerwerte and the role
            // permission "40" with Update access.
            buDetails.Enabled = (lvAnalyse.Items.Count != 0 || lvArtikellagerwerte.Items.Count != 0)
                && Benutzerverwaltung.User.Current.RolePermission("40", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Update);
            // The Bestellt/Verfügt repair also needs rows in its own list and PermSet.Edit.
            // BestelltVerfügtReparieren reads this enabled state afterwards to detect deviations
            // that remain.
            buBVReparieren.Enabled = lvVerfuegtBestellt.Items.Count != 0 && PermSet.Edit
                && Benutzerverwaltung.User.Current.RolePermission("40", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Update);
        }
        private void LagerabweichungenFinden()
        {
            // Only stores the result. The list view is filled later by BeginSearch.
            List<LagerInkonsistenzAnzeigeObjekt> tmp = lko.VergleichLeoUndLagervariante();
            Lager = tmp;
        }

        /// <summary>
        /// Static, so code without a reference to the form can advance the shared wait window. It
        /// does nothing while the window is missing or hidden.
        /// </summary>
        internal static void PerformStep()
        {
            if (wawi != null && wawi.Visible)
            {
                wawi.progressBar1.PerformStep();
            }
        }
        private void BestelltVerfügtAbweichungenFinden()
        {

            try
            {
                // Shows the wait window with six steps and calls DoEvents so that it paints before
                // the blocking analysis call. Without the temp-table right, a message is shown and
                // Bestellungen becomes an empty array, which clears the list. The finally block
                // always hides the window.
                this.Cursor = Cursors.WaitCursor;
                Lagerkonsistenz.BestelltVerfügtAbweichnung[] tmp = null;
                if (user.GrantsForTempTable())
                {
                    if (wawi == null)
                    {
                        wawi = new WindowsControlLibrary.Mandanten.warteWin("Analyse läuft...");
                        wawi.progressBar1.Minimum = 0;
                        wawi.progressBar1.Step = 1;
                    }
                    wawi.progressBar1.Value = 0;
                    wawi.progressBar1.Maximum = 6;
                    wawi.Show();
                    // The following call blocks the UI thread, so pending paint messages are
                    // processed first.
                    Application.DoEvents();
                    tmp = lko.GetBestelltVerfügtAbweichnungen();
                }
                else
                {
                    if (wawi != null)
                    {
                        wawi.Hide();
                    }
                    MessageBox.Show(this, Sprachtools.Translate("Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (tmp != null)
                {
                    this.Bestellungen = tmp;
                }
                else
                {
                    this.Bestellungen = new Lagerkonsistenz.BestelltVerfügtAbweichnung[]{};
                }
            }
            finally
            {
                if (wawi != null)
                {
                    wawi.Hide();
                }
                this.Cursor = Cursors.Default;
            }
        }
        private void ArtikelLagerwerteAbweichungenFinden()
        {
            // Same permission check and empty-array fallback as the Bestellt/Verfügt analysis, but
            // without a wait window.
            Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] tmp = null;
            if (user.GrantsForTempTable())
            {
                tmp = lko.GetArtikelLagerwerteAbweichnungen();
            }
            else
            {
                if (wawi != null)
                {
                    wawi.Hide();
                }
                MessageBox.Show(this, Sprachtools.Translate("Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (tmp != null)
            {
                this.LagerArtikel = tmp;
            }
            else
            {
                this.LagerArtikel = new Lagerkonsistenz.ArtikelLagerwerteAbweichnung[]{};
            }
        }
        #endregion

        #region Reparatur
        // Bestimmt auf grund welcher Daten der Fehler erzeugt wurde

        private string GetRepairKey(LagerInkonsistenzAnzeigeObjekt bo)
        {
            // Compares the four quantities exactly and, where three agree, names the odd one out.
            // LEO=LV=Artikel=10 with LBW=8 gives LK_LB. LEO=LV=LBW=10 with Artikel=7 gives LK_ART.
            // Artikel=LBW=LEO but LV different gives LK_LV. Artikel=LBW=LV but LEO different gives
            // LK_LEO. All four equal gives LK_LB. Any other pattern, such as two disagreeing
            // pairs, gives LK_X.
            if (bo.MengeLEO == bo.MengeLV)
            {
                if (bo.MengeLEO == bo.MengeArtikel)
                {
                    return Lagerkonsistenz.LK_LB;
                }
                else if (bo.MengeLEO == bo.MengeLBW)
                {
                    return Lagerkonsistenz.LK_ART;
                }
            }
            else if (bo.MengeArtikel == bo.MengeLBW)
            {
                if (bo.MengeArtikel == bo.MengeLEO)
                {
                    return Lagerkonsistenz.LK_LV;
                }
                else if (bo.MengeArtikel == bo.MengeLV)
                {
                    return Lagerkonsistenz.LK_LEO;
                }
            }
            return Lagerkonsistenz.LK_X;


        }
        #endregion
        #region Details
        private void ListviewFüllen(List<LagerInkonsistenzAnzeigeObjekt> result)
        {
            //Listview leeren
            lvAnalyse.Items.Clear();
            //prüfe ob Abfrage ein Ergebnis geliefert hat
            if (result != null)
            {
                //lege List<ListViewItem> an. Hier hinein werden die einzelnen Objekte gepackt
                List<ListViewItem> items = new List<ListViewItem>(result.Count);
                //Wandle jedes LagerInkonsistenzAnzeigeObjekt in ein ListViewItem um
                foreach (LagerInkonsistenzAnzeigeObjekt bo in result)
                {
                    // Sized to the column count, so every indexed subitem below exists.
                    ListViewItem tmp = new ListViewItem(new string[this.lvAnalyse.Columns.Count]);
                    tmp.SubItems[chArtikelNummer.Index].Text = bo.ArtikelNummer;
                    tmp.SubItems[chArtikelBezeichnung.Index].Text = bo.ArtikelBezeichnung;
                    tmp.SubItems[chWerteLEO.Index].Text = bo.MengeLEO.ToString("n4");
                    tmp.SubItems[chLVDaten.Index].Text = bo.MengeLV.ToString("n4");
                    tmp.SubItems[chEinlagerungen.Index].Text = bo.Einlagerungen.ToString("n4");
                    tmp.SubItems[chAuslagerungen.Index].Text = bo.Auslagerungen.ToString("n4");
                    tmp.SubItems[chLagerbewegungsSaldo.Index].Text = bo.MengeLBW.ToString("n4");
                    tmp.SubItems[chArtikelMenge.Index].Text = bo.MengeArtikel.ToString("n4");
                    tmp.SubItems[chVariantenID.Index].Text = bo.VariantenID.ToString();
                    // The Schlüssel column shows which source GetRepairKey identifies as
                    // differing.
                    tmp.SubItems[chKey1.Index].Text = this.GetRepairKey(bo);
                    tmp.Tag = bo;
                    items.Add(tmp);
                }
                //Alle als ListViewItem umgewandelten LagerInkonsistenzAnzeigeObjekt werden hier dem Listview angehängt
                lvAnalyse.Items.AddRange(items.ToArray());
                lvAnalyse.SortBy();
            }
        }
        #endregion

        #region Bestellungen
        /// <summary>
        /// Continues only if no other user and no other window are active, then locks the client.
        /// After the user confirms, it repairs, reanalyses with BeginSearch(true) and warns if the
        /// repair button is still enabled, since that means rows remain. UnLockMand runs in the
        /// finally block, so the lock is released even when the user declines or an exception
        /// occurs.
        /// </summary>
        private void BestelltVerfügtReparieren()
        {
            if (DetailsLagerkonsistenzForm.CheckThatNoOtherUserIsOn(this))
            {
                if (DetailsLagerkonsistenzForm.CheckThatNoOtherWindowIsOpen(this))
                {
                    try
                    {
                        DetailsLagerkonsistenzForm.LockMand();

                        DetailsLagerkonsistenzForm.CheckThatNoOtherWindowIsOpen(this);
                        DetailsLagerkonsistenzForm.CheckThatNoOtherUserIsOn(this);
                        // MessageBoxDefaultButton.Button2 makes Cancel the default, so pressing
                        // Enter does not start the repair.
                        if (MessageBox.Show(Sprachtools.Translate("Sind Sie sich sicher dass Sie alle inkonsistenten Werte automatisch korrigieren lassen wollen?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            // Repariere Bestellt/Verfügt
                            lko.KorrigiereBestelltVerfügtAbweichnungen();
                            BeginSearch(true);
                            if (buBVReparieren.Enabled)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Es befinden sich immer noch inkonsistente Datensätze im System. Sie sollten einen Administrator kontaktieren"));
                            }
                        }
                    }
                    finally
                    {
                        DetailsLagerkonsistenzForm.UnLockMand();
                    }
                }
            }
        }
        #endregion

        #region Neu Laden
        protected override void Neuladen()
        {
            // Clears all three lists before the search, so a refused right or a cancelled dialog
            // leaves nothing stale on screen.
            lvAnalyse.Items.Clear();
            lvArtikellagerwerte.Items.Clear();
            lvVerfuegtBestellt.Items.Clear();

            BeginSearch(this.ModusBV);

            // Only the stock analysis replaces lko.ipd. A null value means no progress dialog has
            // been used yet, and in Bestellt/Verfügt mode the check reads the last stock dialog,
            // if there was one.
            if (lko.ipd == null || (lko.ipd != null && !lko.ipd.Aborted))
            {
                int count;
                string message;
                if (ModusBV)
                {
                    count = lvVerfuegtBestellt.Items.Count;
                    message = Sprachtools.Translate("Es wurden:\r   {0} inkonsistente Bestellt/Verfügt Mengen gefunden.", count);
                }
                else
                {
                    message = Sprachtools.Translate("Es wurden:\r   {0} inkonsistente Lagermengen\r   {1} inkonsistente Artikellagermengen gefunden.", lvAnalyse.Items.Count, lvArtikellagerwerte.Items.Count);
                    // For example, 3 stock rows and 0 article rows give a count of 3 and a warning
                    // icon. A count of 0 shows the information icon.
                    count = lvAnalyse.Items.Count + lvArtikellagerwerte.Items.Count;
                }
                MessageBox.Show(message, Sprachtools.Translate("Inkonsistenzen gefunden"), MessageBoxButtons.OK, count == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
            else
            {
                // After an aborted dialog the lists are cleared again, so results filled in by
                // BeginSearch's finally block are not shown.
                lvAnalyse.Items.Clear();
                lvArtikellagerwerte.Items.Clear();
                lvVerfuegtBestellt.Items.Clear();
            }
        }
        #endregion


        #region ToolbarButtonClick
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // Each branch locks the buttons first, and the final SperreButtons(false) restores
            // them whichever branch ran.
            if (e.Button == buDetails)
            {
                SperreButtons(true);

                ShowDetails();
            }
            else if (e.Button == this.buBVAnalyse)
            {
                SperreButtons(true);
                tabControl.SelectedTab = tabPageVerfügtBestellt;
                // Must be set before NeuLaden, because Neuladen reads it to choose the
                // Bestellt/Verfügt analysis.
                this.ModusBV = true;
                NeuLaden();
            }
            else if (e.Button == this.buBVReparieren)
            {
                SperreButtons(true);
                tabControl.SelectedTab = tabPageVerfügtBestellt;
                BestelltVerfügtReparieren();
            }
            else
            {
                // The reset comes before the base handler, so a reload that the handler starts
                // runs the stock analysis.
                this.ModusBV = false;
                base.OnToolbarButtonClick(e);
                if (e.Button == buRefresh)
                {
                    tabControl.SelectedTab = tabPageLagerwerte;
                }
            }
            SperreButtons(false);
        }
        /// <summary>
        /// Passes the selected rows' tag objects of the visible tab to the main window. If no list
        /// has a selection, it passes every row of all three lists. A selection that exists only on
        /// a tab other than the visible one passes nothing. MainWindow must implement
        /// IDetailLagerkonsistenz, or the cast throws.
        /// </summary>
        private void ShowDetails()
        {
            if (tabControl.SelectedTab == tabPageLagerwerte)
            {
                if (lvAnalyse.SelectedItems.Count > 0)
                {
                    List<object> objects = new List<object>();
                    foreach (ListViewItem lvi in lvAnalyse.SelectedItems)
                    {
                        objects.Add((lvi.Tag == null ? null : (LagerInkonsistenzAnzeigeObjekt)lvi.Tag));
                    }
                    ((IDetailLagerkonsistenz)ZephirBaseForm.MainWindow).LagerDetails(objects);
                }
            }
            else if (tabControl.SelectedTab == tabPageArtikellagerwerte)
            {
                if (lvArtikellagerwerte.SelectedItems.Count > 0)
                {
                    List<object> objects = new List<object>();
                    foreach (ListViewItem lvi in lvArtikellagerwerte.SelectedItems)
                    {
                        objects.Add((lvi.Tag == null ? null : (Lagerkonsistenz.ArtikelLagerwerteAbweichnung)lvi.Tag));
                    }
                    ((IDetailLagerkonsistenz)ZephirBaseForm.MainWindow).LagerDetails(objects);
                }
            }
            if (lvAnalyse.SelectedItems.Count == 0 &&
                lvArtikellagerwerte.SelectedItems.Count == 0 &&
                lvVerfuegtBestellt.SelectedItems.Count == 0)
            {
                List<object> objects = new List<object>();
                foreach (ListViewItem lvi in lvAnalyse.Items)
                {
                    objects.Add((lvi.Tag == null ? null : (LagerInkonsistenzAnzeigeObjekt)lvi.Tag));
                }
                foreach (ListViewItem lvi in lvVerfuegtBestellt.Items)
                {
                    objects.Add((lvi.Tag == null ? null : (Lagerkonsistenz.BestelltVerfügtAbweichnung)lvi.Tag));
                }
                foreach (ListViewItem lvi in lvArtikellagerwerte.Items)
                {
                    objects.Add((lvi.Tag == null ? null : (Lagerkonsistenz.ArtikelLagerwerteAbweichnung)lvi.Tag));
                }
                ((IDetailLagerkonsistenz)ZephirBaseForm.MainWindow).LagerDetails(objects);
            }

        }
        #endregion

        public IList GetArray(Lagerkonsistenz.SuchOrtImLager soil)
        {
            // Returns the live field lists, not copies. Values that match no branch get a fresh
            // empty ArrayList.
            if (soil == Lagerkonsistenz.SuchOrtImLager.Lagerbewegungen)
            {
                return this.lbw;
            }
            else if (soil == Lagerkonsistenz.SuchOrtImLager.Lagereinzelobjekt)
            {
                return this.leo;
            }
            else if (soil == Lagerkonsistenz.SuchOrtImLager.Lagereinzelobjekt)
            {
                return this.lv;
            }
            else
            {
                return new ArrayList();
            }
        }

        public void NeuLaden()
        {
            // Closes every open DetailsLagerkonsistenzForm before reanalysing, so no detail view
            // keeps objects from the old result. MdiParent must be set, or this loop throws.
            foreach (Form form in this.MdiParent.MdiChildren)
            {
                if (form is DetailsLagerkonsistenzForm)
                {
                    ((DetailsLagerkonsistenzForm)form).Close();
                }
            }
            Neuladen();
        }

        public void LagerKonsistenzSchließen()
        {
            // Every MDI child is cast to ZephirBaseForm, so a child of any other type makes the
            // cast throw.
            foreach (Form formdia in base.MdiParent.MdiChildren)
            {
                ZephirBaseForm form = (ZephirBaseForm)formdia;
                if (form is DetailsLagerkonsistenzForm)
                {
                    ((DetailsLagerkonsistenzForm)form).Close();
                }
            }
            // If a detail form cancels its own close, FormClosing below refuses this close as
            // well.
            Close();
        }

        private void LagerKonsistenzForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the MDI parent itself is closing, the close is always allowed. Otherwise it is
            // refused while any DetailsLagerkonsistenzForm is still among the MDI children.
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                bool isOpen = false;
                foreach (Form formdia in base.MdiParent.MdiChildren)
                {
                    if (formdia is DetailsLagerkonsistenzForm)
                    {
                        isOpen = true;
                    }
                }
                if (isOpen)
                {
                    e.Cancel = true;
                    MessageBox.Show("Dieses Formular wird noch verwendet und kann deshalb noch nicht geschlossen werden!!!", "Hinweis", MessageBoxButtons.OK);
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else
            {
                e.Cancel = false;
            }
        }
    }
}
