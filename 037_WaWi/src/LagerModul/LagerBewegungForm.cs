/*
 * Shows a read-only list of stock movements, filtered by warehouse, area, article, object number,
 * date range and direction. Aktualisieren validates the filter controls, GenerateQuery turns them
 * into a Lagerbewegung query object that builds the SQL, and FillListview hands that SQL to the
 * virtual list view. The list then asks vlvBewegung_QueryItem to fill each row as it is needed.
 * Bearbeiten reads the hidden Tag values stored on a row to open the matching production order,
 * loading or sales or purchase document. A refresh can come from the toolbar button, from the
 * list-update key or from an outside call to Suchen.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;
using System.Text;



using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;


using WindowsControlLibrary.BaseControls.ListViewControl;

using BelegeModul;

using ArtikelModul;

using Fenvito;
using LagerBereich = WaWi.Artikel.Lagerverwaltung.LagerBereich;
using Lagerbewegung = WaWi.Artikel.Lagerverwaltung.Lagerhistory.Lagerbewegung;
using Bewegungsobjekt = WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt;
using IBeleg = WaWi.Belege.Base.BelegBase;
using Belege = WaWi.Belege.Base.BelegController;
using BelegEditFormularBase = WaWi.Belege.BaseGUI.BelegEditFormularBase;
using VerkaufsModul = WaWi.Belege.Verkauf;
using EinkaufsModul = WaWi.Belege.Einkauf;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace LagerModul
{
	/// <summary>
	/// Lookup screen built on ZephirBaseForm whose record-editing overrides are all empty, because
	/// it shows movements and never saves one.
	/// </summary>
	public class LagerBewegungForm : ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageDaten;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDateBis;
      private WindowsControlLibrary.BaseControls.ZephirLabel label1;
      private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
      private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Virtual list that loads rows from the database itself and calls vlvBewegung_QueryItem to
		/// format each one.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView vlvBewegung;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chArtikelNr;
		private System.Windows.Forms.ColumnHeader chSerienNr;
		private System.Windows.Forms.ColumnHeader chChargenNr;
		private System.Windows.Forms.ColumnHeader chZeichnungsNr;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chBereich;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAktMon;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBereich;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ColumnHeader chLager;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
		private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
      private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEinlagerung;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAuslagerung;
		private System.Windows.Forms.ColumnHeader chSaldo;
		private System.Windows.Forms.ColumnHeader chMengeVorher;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chBelegTyp;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chBelegnummer2;
		private System.Windows.Forms.ColumnHeader chBelegID;
		private System.Windows.Forms.ColumnHeader chReststücknr;
		private System.Windows.Forms.ColumnHeader chBenutzer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbObjektnr;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.ColumnHeader chAnmerkung;
		/// <summary>
		/// Created in Init rather than in the designer code, and handled in OnToolbarButtonClick.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buAktualisieren;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns imageList1, so disposing it also releases that image list.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code

		/// <summary> 
		/// Required method for the designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LagerModul.LagerBewegungForm));
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageDaten = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.vlvBewegung = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chSaldo = new System.Windows.Forms.ColumnHeader();
			this.chMengeVorher = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chSerienNr = new System.Windows.Forms.ColumnHeader();
			this.chChargenNr = new System.Windows.Forms.ColumnHeader();
			this.chZeichnungsNr = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.chReststücknr = new System.Windows.Forms.ColumnHeader();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chBenutzer = new System.Windows.Forms.ColumnHeader();
			this.chBelegnummer2 = new System.Windows.Forms.ColumnHeader();
			this.chAnmerkung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbObjektnr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cbAuslagerung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEinlagerung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.cbAktMon = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucDateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucDateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			this.chBelegID = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPageDaten.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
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
			this.toolBar.Size = new System.Drawing.Size(992, 50);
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
			this.tabControl1.ControlGuid = new System.Guid("94fc148c-97d3-47df-9969-c1c0aaaa6aa9");
			this.tabControl1.Controls.Add(this.tabPageDaten);
			this.tabControl1.Location = new System.Drawing.Point(0, 52);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(993, 604);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPageDaten
			// 
			this.tabPageDaten.Controls.Add(this.groupBox2);
			this.tabPageDaten.Controls.Add(this.groupBox1);
			this.tabPageDaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageDaten.Name = "tabPageDaten";
			this.tabPageDaten.Size = new System.Drawing.Size(985, 576);
			this.tabPageDaten.TabIndex = 0;
			this.tabPageDaten.Text = "Bewegungsdaten";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.vlvBewegung);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 79);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(985, 497);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Detail";
			// 
			// vlvBewegung
			// 
			this.vlvBewegung.AllowColumnReorder = true;
			this.vlvBewegung.BackColor = System.Drawing.SystemColors.Window;
			this.vlvBewegung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatum,
            this.chArt,
            this.chBelegTyp,
            this.chBeleg,
            this.chLager,
            this.chArtikelNr,
            this.chMenge,
            this.chSaldo,
            this.chMengeVorher,
            this.chEinheit,
            this.chSerienNr,
            this.chChargenNr,
            this.chZeichnungsNr,
            this.chVersion,
            this.chReststücknr,
            this.chBereich,
            this.chBenutzer,
            this.chBelegnummer2,
            this.chAnmerkung});
			this.vlvBewegung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vlvBewegung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.vlvBewegung.FullRowSelect = true;
			this.vlvBewegung.GridLines = true;
			this.vlvBewegung.HideSelection = false;
			this.vlvBewegung.Location = new System.Drawing.Point(3, 17);
			this.vlvBewegung.Name = "vlvBewegung";
			this.vlvBewegung.Protected = false;
			this.vlvBewegung.SekundärSortierung = null;
			this.vlvBewegung.Size = new System.Drawing.Size(979, 477);
			this.vlvBewegung.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.vlvBewegung.TabIndex = 0;
			this.vlvBewegung.UseCompatibleStateImageBehavior = false;
			this.vlvBewegung.View = System.Windows.Forms.View.Details;
			this.vlvBewegung.ItemActivate += new System.EventHandler(this.vlvBewegung_ItemActivate);
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 100;
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			// 
			// chBelegTyp
			// 
			this.chBelegTyp.Text = "Typ";
			this.chBelegTyp.Width = 80;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Beleg";
			this.chBeleg.Width = 80;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 150;
			// 
			// chArtikelNr
			// 
			this.chArtikelNr.Text = "ArtikelNr";
			this.chArtikelNr.Width = 80;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 80;
			// 
			// chSaldo
			// 
			this.chSaldo.Text = "Saldo";
			this.chSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSaldo.Width = 100;
			// 
			// chMengeVorher
			// 
			this.chMengeVorher.Text = "Bestand vorher";
			this.chMengeVorher.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeVorher.Width = 100;
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			this.chEinheit.Width = 80;
			// 
			// chSerienNr
			// 
			this.chSerienNr.Text = "Seriennr.";
			this.chSerienNr.Width = 80;
			// 
			// chChargenNr
			// 
			this.chChargenNr.Text = "Chargennr.";
			this.chChargenNr.Width = 80;
			// 
			// chZeichnungsNr
			// 
			this.chZeichnungsNr.Text = "Zeichnungsnr.";
			this.chZeichnungsNr.Width = 80;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			// 
			// chReststücknr
			// 
			this.chReststücknr.Text = "Reststücknr.";
			this.chReststücknr.Width = 80;
			// 
			// chBereich
			// 
			this.chBereich.Text = "Bereich";
			this.chBereich.Width = 80;
			// 
			// chBenutzer
			// 
			this.chBenutzer.Text = "Benutzer";
			// 
			// chBelegnummer2
			// 
			this.chBelegnummer2.Text = "Belegnummer 2";
			this.chBelegnummer2.Width = 80;
			// 
			// chAnmerkung
			// 
			this.chAnmerkung.Text = "Anmerkung";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.tbObjektnr);
			this.groupBox1.Controls.Add(this.cbAuslagerung);
			this.groupBox1.Controls.Add(this.cbEinlagerung);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ucArtikel);
			this.groupBox1.Controls.Add(this.cbAktMon);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobBereich);
			this.groupBox1.Controls.Add(this.ucDateBis);
			this.groupBox1.Controls.Add(this.ucDateVon);
			this.groupBox1.Controls.Add(this.ucLager);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(985, 79);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(334, 39);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(92, 32);
			this.zephirLabel1.TabIndex = 16;
			this.zephirLabel1.Text = "Serial/Charge/ Zeichnungs-Nr.";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbObjektnr
			// 
			this.tbObjektnr.BackColor = System.Drawing.SystemColors.Window;
			this.tbObjektnr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbObjektnr.Location = new System.Drawing.Point(432, 43);
			this.tbObjektnr.Name = "tbObjektnr";
			this.tbObjektnr.Size = new System.Drawing.Size(121, 21);
			this.tbObjektnr.TabIndex = 15;
			// 
			// cbAuslagerung
			// 
			this.cbAuslagerung.Location = new System.Drawing.Point(695, 42);
			this.cbAuslagerung.Name = "cbAuslagerung";
			this.cbAuslagerung.Size = new System.Drawing.Size(144, 24);
			this.cbAuslagerung.TabIndex = 13;
			this.cbAuslagerung.Text = "nur Auslagerungen";
			this.cbAuslagerung.CheckedChanged += new System.EventHandler(this.cbAuslagerung_CheckedChanged);
			// 
			// cbEinlagerung
			// 
			this.cbEinlagerung.Location = new System.Drawing.Point(559, 42);
			this.cbEinlagerung.Name = "cbEinlagerung";
			this.cbEinlagerung.Size = new System.Drawing.Size(136, 24);
			this.cbEinlagerung.TabIndex = 12;
			this.cbEinlagerung.Text = "nur Einlagerungen";
			this.cbEinlagerung.CheckedChanged += new System.EventHandler(this.cbEinlagerung_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 21);
			this.label2.TabIndex = 11;
			this.label2.Text = "Artikel";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucArtikel
			// 
			ucArtikel.Artikel = null;
			ucArtikel.ArtikelNummer = "";
			ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(80, 40);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(248, 21);
			this.ucArtikel.TabIndex = 1;
			// 
			// cbAktMon
			// 
			this.cbAktMon.Location = new System.Drawing.Point(839, 42);
			this.cbAktMon.Name = "cbAktMon";
			this.cbAktMon.Size = new System.Drawing.Size(138, 24);
			this.cbAktMon.TabIndex = 3;
			this.cbAktMon.Text = "nur aktueller Monat";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(374, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Bereich";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(808, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 8;
			this.label4.Text = "Datum bis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(638, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 22);
			this.label3.TabIndex = 7;
			this.label3.Text = "Datum von";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 21);
			this.label1.TabIndex = 5;
			this.label1.Text = "Lager";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBereich
			// 
			this.cobBereich.Location = new System.Drawing.Point(432, 16);
			this.cobBereich.Name = "cobBereich";
			this.cobBereich.Size = new System.Drawing.Size(192, 23);
			this.cobBereich.TabIndex = 2;
			// 
			// ucDateBis
			// 
			this.ucDateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucDateBis.Location = new System.Drawing.Point(880, 16);
			this.ucDateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateBis.Name = "ucDateBis";
			this.ucDateBis.Size = new System.Drawing.Size(88, 21);
			this.ucDateBis.TabIndex = 5;
			// 
			// ucDateVon
			// 
			this.ucDateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucDateVon.Location = new System.Drawing.Point(712, 16);
			this.ucDateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateVon.Name = "ucDateVon";
			this.ucDateVon.Size = new System.Drawing.Size(88, 21);
			this.ucDateVon.TabIndex = 4;
			// 
			// ucLager
			// 
			this.ucLager.LagerAuswahlAusInventur = true;
			this.ucLager.Location = new System.Drawing.Point(80, 16);
			this.ucLager.Name = "ucLager";
			this.ucLager.Size = new System.Drawing.Size(280, 21);
			this.ucLager.TabIndex = 0;
			// 
			// chBelegID
			// 
			this.chBelegID.Text = "BelegID";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// LagerBewegungForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 653);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "LagerBewegungForm";
			this.Text = "Lagerauskunft";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPageDaten.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The user is stored for the base class, but Init reads Benutzerverwaltung.User.Current
		/// instead.
		/// </summary>
		public LagerBewegungForm(Benutzerverwaltung.User user)
			:base(CallaTia.LizenzTyp.Bewegungen, "16")
		{
			this.user = user;

			Init();
		}

		private void Init()
		{
			InitializeComponent();
			// With no current user, only the designer layout is built and none of the wiring below
			// happens.
			if (Benutzerverwaltung.User.Current == null) {
				return;
			}
			InitZephirBaseClass(null, tabControl1,  false);

			ucArtikel.KundenkatalogVerwenden = WaWi.Artikel.Kundenkatalog.KundenkatalogVerwenden.NurSuche;

			// Rows are filled on demand through this handler, not when the query runs.
			vlvBewegung.QueryItem += new QueryItemHandler(vlvBewegung_QueryItem);

			// The current-month filter is on by default, so the first query is limited by that
			// flag unless the user clears it.
			cbAktMon.Checked = true;

			// Aktualisieren-Button hinzufügen
			this.buAktualisieren = new ToolBarButton("Aktualisieren");
			// The refresh icon is copied into the base toolbar's image list, and the index it gets
			// there is the one the button uses.
			this.buAktualisieren.ImageIndex = AddImageToImageList(this.imageList1.Images[0]);
			this.toolBar.Buttons.Insert(0, buAktualisieren);
         
			// The new, save, discard, delete, copy and edit buttons are removed because nothing on
			// this screen can be changed.
			this.toolBar.Buttons.Remove(buNeu);
			this.toolBar.Buttons.Remove(buSpeichern);
			this.toolBar.Buttons.Remove(buVerwerfen);
			this.toolBar.Buttons.Remove(buLöschen);
			this.toolBar.Buttons.Remove(buKopieren);
			this.toolBar.Buttons.Remove(buBearbeiten);

			cobBereich.Items.Clear();
         cobBereich.DropDownStyle = ComboBoxStyle.DropDownList;
			// The blank entry sits at index 0 and means "all areas". GenerateQuery only sets a
			// filter when SelectedIndex is greater than 0.
			cobBereich.Items.Add("");
			cobBereich.Items.AddRange(WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.GetValues());

			// Lets the picker also offer customer and supplier consignment warehouses.
			this.ucLager.ZulässigeLagerTypen.Add(WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager);
			this.ucLager.ZulässigeLagerTypen.Add(WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenbeistelllager);

			LeereMaskeLaden(tabControl1);
		}


		private void Aktualisieren()
		{
			// Validates every control before the query reads their values.
			this.ValidateAllControls(tabControl1);
            
			FillListview();
		}


		private string GenerateQuery()
		{
          Lagerbewegung dataLB = new Lagerbewegung();

			// Index 0 is the blank "all areas" entry, so it leaves Bereich unset.
			if (cobBereich.SelectedIndex > 0) {
				dataLB.Bereich = (WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich)cobBereich.SelectedItem;
			}

			dataLB.DateBis = ucDateBis.ZephirValue;
			dataLB.DateVon = ucDateVon.ZephirValue;
			dataLB.NurAktMon = cbAktMon.Checked;
			// All three location IDs start at 0 so that, at most, the one chosen below is set.
			// When nothing is picked, all stay 0.
			dataLB.LagerOrtID = 0;
			dataLB.LagerBereichID = 0;
			dataLB.LagerPlatzID = 0;
			dataLB.Objektnr = this.tbObjektnr.Text;

			// Location precedence: a real storage bin wins. A default area stands for its whole
			// warehouse. Any other area filters by area. Example: the default bin of non-default
			// area 7 gives LagerBereichID 7, while LagerOrtID and LagerPlatzID stay 0.
			if ((ucLager.Lagerplatz != null) && (!ucLager.Lagerplatz.IsDefault)) {
				dataLB.LagerPlatzID = ucLager.Lagerplatz.ID;
			} else {
				if (ucLager.LagerBereich != null) {
					if (ucLager.LagerBereich.IsDefault) {
						dataLB.LagerOrtID = ucLager.LagerBereich.Lager.ID;
					} else {
						dataLB.LagerBereichID = ucLager.LagerBereich.ID;
					}
				}
			}
			dataLB.NurAuslagerung = cbAuslagerung.Checked;
			dataLB.NurEinlagerung = cbEinlagerung.Checked;
			
			dataLB.Artikel = ucArtikel.Artikel;

			return dataLB.GenerateBewegungQuery();
		}


      /// <summary>
      /// Entry point for other screens: it fills the article and area pickers and refreshes at
      /// once, so the filters are validated before the query is built.
      /// </summary>
      public void Suchen(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerBereich bereich)
      {
         ucArtikel.Artikel = artikel;
         ucLager.LagerBereich = bereich;
			Aktualisieren();
      }


		private void FillListview()
		{
			// Sorts by movement date. Movements with the same date are then ordered by the
			// secondary sort on movement ID set below.
			vlvBewegung.SetSortingColumn("dateBewegDatum", false);
			// Each refresh runs Init again with a freshly built query and uses LagerbewegungID as
			// the key column.
			vlvBewegung.Init(Benutzerverwaltung.User.Current.Datenbankverbindung, GenerateQuery(), "LagerbewegungID", 500);
			vlvBewegung.SekundärSortierung = "bew.LagerbewegungID";
		}


		/// <summary>
		/// The Tag values set here carry the data Bearbeiten needs. The Beleg cell holds the
		/// movement ID, the Bereich cell holds the area ID, the Typ cell holds the untranslated
		/// document type, and the row holds the document ID as a string.
		/// </summary>
		private void vlvBewegung_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[this.chArtikelNr.Index].Text = dr.GetString("aArtikelNummer");
			lvi.SubItems[this.chBeleg.Index].Text = dr.GetString("aBelegNr");
			lvi.SubItems[this.chBeleg.Index].Tag = dr.GetNullsafeInt("LagerbewegungID");
			lvi.SubItems[this.chBereich.Index].Text = WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.GetByID(dr.GetInt32("eBewegungsBereich")).Bezeichnung;
			lvi.SubItems[this.chBereich.Index].Tag = dr.GetInt32("eBewegungsBereich");
			lvi.SubItems[this.chChargenNr.Index].Text = dr.GetNullsafeString("aChargenNummer");
			lvi.SubItems[this.chSerienNr.Index].Text = dr.GetNullsafeString("aSerienNummer");
			lvi.SubItems[this.chZeichnungsNr.Index].Text = dr.GetNullsafeString("aZeichnungsNummer");
			lvi.SubItems[this.chVersion.Index].Text = dr.GetNullsafeString("aVersion");
			lvi.SubItems[this.chReststücknr.Index].Text = dr.GetNullsafeString("aReststuecknummer"); ;			
			lvi.SubItems[this.chLager.Index].Text = dr.GetString("LagerBezeichnung");
			lvi.SubItems[this.chDatum.Index].Text = dr.GetDateTime("dateBewegDatum").ToString();
			lvi.SubItems[this.chBelegTyp.Index].Text = dr.GetString("aBelegTyp").Translate();
			// The raw type is kept so Bearbeiten can compare it with the Bewegungsobjekt
			// constants, because the visible text is translated.
			lvi.SubItems[this.chBelegTyp.Index].Tag = dr.GetString("aBelegTyp");
			// A bBewegungTyp above 0 means an inbound movement. A value of 0 or below is shown as
			// an outbound movement.
			lvi.SubItems[this.chArt.Index].Text = (dr.GetSByte("bBewegungTyp") > 0 ? "Einlagerung".Translate() : "Auslagerung".Translate());
			lvi.SubItems[this.chSaldo.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpSaldo"));
			lvi.SubItems[this.chMenge.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpMenge"));
			lvi.SubItems[this.chMengeVorher.Index].Text = Format.NKSMinAnzeige(dr.GetDecimal("fpMengeBefore"));
			lvi.SubItems[this.chEinheit.Index].Text = dr.GetString("aVKEinheit");
			lvi.SubItems[this.chBenutzer.Index].Text = dr.GetString("aUserName");
			lvi.SubItems[this.chBelegnummer2.Index].Text = dr.GetNullsafeString("Belegnummer2");
			lvi.SubItems[this.chAnmerkung.Index].Text = dr.GetNullsafeString("aText");
			// Bearbeiten treats a null Tag as a document that no longer exists.
			lvi.Tag = dr.GetString("BelegID");
		}



		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// Only the refresh button is handled here. Every other button goes to the base class.
			if(e.Button == this.buAktualisieren) {
				Aktualisieren();
			} else {
				base.OnToolbarButtonClick (e);
			}
		}

	
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			// Both shortcuts return true, so the key is consumed and the base class does not
			// handle it as well.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ListenUpdate)) {
				Aktualisieren();
				return true;
			} else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten)) {
				if (vlvBewegung.SelectedItems != null) Bearbeiten();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}


		protected override void UpdateButtons()
		{
		}


		/// <summary>
		/// No record is bound to this form.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null; }
		}


		/// <summary>
		/// The filters stay open: the screen only reads.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Runs after the base load handling, so the filter controls end up editable whatever
			// state the base class left them in.
			SetEditable(this, true);
		}


		/// <summary>
		/// Nothing is edited here, so this check always passes.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			return true;
		}


		protected override void Löschen()
		{
		}


		protected override void Neu()
		{
		}


		protected override void Bearbeiten()
		{

			// With nothing selected there is nothing to open.
			if (vlvBewegung.SelectedIndices.Count == 0) return;

			if (vlvBewegung.SelectedItems[0].SubItems[this.chBelegTyp.Index].Tag != null 
				&& vlvBewegung.SelectedItems[0].SubItems[this.chBelegTyp.Index].Tag.ToString() == Bewegungsobjekt.FEAUFTRAG) {

				// Without edit permission on the production module, the method returns silently.
				if (!new Benutzerverwaltung.DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit) return;
				try {
					// Opens the production order through a static method found by name in the PPS
					// library. The order number is parsed from the Beleg column text. A parse
					// error or a failing call is caught below and shown as a notification.
					ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.FertigungsauftragEditForm", "ShowFertigungsauftragEditFormFromWaWi",
						new object[] {int.Parse(vlvBewegung.SelectedItems[0].SubItems[this.chBeleg.Index].Text), false, this });
				} catch(Exception ex) {
					ZephirEvents.Notification(ex);
				}
			} else if (vlvBewegung.SelectedItems[0].SubItems[this.chBelegTyp.Index].Tag != null
				&& vlvBewegung.SelectedItems[0].SubItems[this.chBelegTyp.Index].Tag.ToString() == Bewegungsobjekt.VERLADUNG && vlvBewegung.SelectedItems[0].SubItems[this.chBeleg.Index].Tag != null) {
				WaWi.Pakete.Verladung tempVerladung = null;
				try {
					// The Beleg cell Tag holds the movement ID, which is mapped to its loading. An
					// ID of 0 means no loading was found, so nothing opens.
					int id = WaWi.Pakete.PackmittelLagerverwaltung.GetVerladungID((int)vlvBewegung.SelectedItems[0].SubItems[this.chBeleg.Index].Tag);
					if (id == 0) return;
					tempVerladung = new WaWi.Pakete.Verladung(id);
					// Without logistics edit permission the loading opens read-only and edit mode
					// is never requested.
					bool bearbeiten = new Benutzerverwaltung.DatensatzPermSet("00", CallaTia.LizenzTyp.WaWi_Logistik, false).Edit;
					if (bearbeiten) tempVerladung.QueryEditmode();
					WaWi.Pakete.VerladungEditForm editForm = new WaWi.Pakete.VerladungEditForm(tempVerladung, bearbeiten);
					editForm.ShowDialog(this);
					tempVerladung.LeaveEditmode();
				} catch (Exception ex) {
					ZephirEvents.Notification(ex);
				} finally {
					// The finally block makes edit mode end even when loading or showing the
					// dialog throws.
					if (tempVerladung != null) tempVerladung.LeaveEditmode();
				}
			} else {
				// wenn keine ID vorhanden ist
				if (vlvBewegung.SelectedItems[0].Tag == null) {
					// Datensatz wurde gelöscht
					if ((vlvBewegung.SelectedItems[0].SubItems[this.chBereich.Index].Tag != null) && ((int)vlvBewegung.SelectedItems[0].SubItems[this.chBereich.Index].Tag == WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Versand.ID)) {
						// bei den 'versand'-Nachweisen kann man nicht bearbeiten
					} else {

						// Shown for every area except shipping, whose records cannot be opened.
						MessageBox.Show("Dieser Beleg existiert nicht mehr.".Translate(),
									"Hinweis".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					return;
				} else {
					// The row Tag holds the document ID, stored as a string by
					// vlvBewegung_QueryItem.
					int belegID = int.Parse(vlvBewegung.SelectedItems[0].Tag.ToString());
					IBeleg tempLS = Belege.BelegLaden(belegID);

					BelegEditFormularBase editForm;
					// Sales document types get the sales editor, and every other type gets the
					// purchase editor.
					if (BelegTypen.IsVerkaufbeleg(tempLS.BelegTyp)) {
                  editForm = new VerkaufsModul.VerkaufsBelegEditFormular(tempLS);
					} else {
                  editForm = new EinkaufsModul.EinkaufsBelegEditFormular(tempLS);
					}

					try {
						// The editor opens as an MDI child of the parent of this form's containing
						// form. Errors are reported instead of thrown.
						MdiHelper.AddChild(editForm, FindForm().ParentForm);
					} catch (Exception ex) {
						ZephirEvents.Notification(ex);
					}
				}
			}
			
		}


		#region Events

		/// <summary>
		/// Double-click or Enter on a row opens its document, the same as the edit key.
		/// </summary>
		private void vlvBewegung_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}


		private void cbAuslagerung_CheckedChanged(object sender, System.EventArgs e)
		{
			// The Focused check means only a user's click unticks the other box, so a change made
			// in code does not cascade. The two boxes exclude each other, and leaving both clear
			// shows both directions.
			if (cbAuslagerung.Checked && cbAuslagerung.Focused) {
				cbEinlagerung.Checked = false;
			}
		}


		private void cbEinlagerung_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mirror of the outbound handler, so at most one direction filter is ticked by the
			// user.
			if (cbEinlagerung.Checked && cbEinlagerung.Focused) {
				cbAuslagerung.Checked = false;
			}
		}

		#endregion
	}
}
