/*
 * Lists the postings of one account over a range of booking periods in a list view and shows
 * turnover and balance figures beneath it. SucheBeginnen builds a SQL statement from head, query
 * and a where clause, turns each result row into a ListViewItem whose Tag holds a Buchungsvorgang,
 * and then fills the summary fields from a sum query and from the account's own properties. Konto,
 * Jahr, PeriodeVon and PeriodeBis must all be set before a search, or it returns without touching
 * the display. Activating a row lays a hidden TextBox over its booking-text cell, and validating
 * that box saves the edited text through the row's Buchungsvorgang.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using BuchungModul;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;
using WindowsControlLibrary.Interop;


namespace AuswertungModul
{
	/// <summary>
	/// Search panel for account sheets; it plugs into SuchPanel through the overridden
	/// SucheBeginnen, Listenwechsel, ActiveListView and SuchfeldFokussieren members.
	/// </summary>
	public class KontenblätterSuchPanel1 : SuchPanel
	{
		#region Felder
		private ColumnHeader chNr;
		private ColumnHeader chMonJahr;
		private ColumnHeader chDatum;
		private ColumnHeader chKtoSoll;
		private ColumnHeader chKtoHaben;
		private ColumnHeader chBetrag;
		private ColumnHeader chSteuer;
		private ColumnHeader chBuchText;
		private ColumnHeader chSitzung;
		private System.Windows.Forms.GroupBox gbKontenblätter;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKontenblätterListView;
		private ColumnHeader chGegenkonto;
		private ColumnHeader chSoll;
		private ColumnHeader chHaben;
		private ColumnHeader chBuchungText;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splKontenblätter;
		private WindowsControlLibrary.FocusableGroupBox gbRahmendaten;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private FiBuModul.BetragAnzeigePicker tbSaldovortragAktuell;
		private FiBuModul.BetragAnzeigePicker tbSaldoVortragVorjahr;
		private FiBuModul.BetragAnzeigePicker tbSaldoVorjahr;
		private FiBuModul.BetragAnzeigePicker tbSaldoAktuell;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private WindowsControlLibrary.BaseControls.ZephirLabel label28;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private System.Windows.Forms.GroupBox groupBox1;
		private FiBuModul.BetragAnzeigePicker tbUSVJ;
		private FiBuModul.BetragAnzeigePicker tbUHVJ;
		private FiBuModul.BetragAnzeigePicker tbUHAJ;
		private FiBuModul.BetragAnzeigePicker tbUSAJ;
		private FiBuModul.BetragAnzeigePicker tbUHAP;
		private FiBuModul.BetragAnzeigePicker tbUSAP;
		private ColumnHeader chBuchDate;
		private ColumnHeader chBelegDatum;
		private int displayMax = 5000;
		/// <summary>
		/// One editor shared by every row; it is a child of the list view, so its Location is
		/// measured in list view client coordinates.
		/// </summary>
		private TextBox textBox;
		private FiBuModul.Base.IKontoInterface kontoVon;
		private FiBuModul.Base.IKontoInterface kontoBis;
		private FiBuModul.Base.IKontoInterface konto;
		private FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahr;
		/// <summary>
		/// Row whose booking text is being edited; set on activation and read by
		/// OnTextBoxValidating to know where to save.
		/// </summary>
		private ListViewItem lastSelectedItem;
		/// <summary>
		/// The two periods may be given in either order, because the search sorts them by ID before
		/// filtering.
		/// </summary>
		public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeVon;
		public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeBis;
		#endregion

		/// <summary>
		/// head holds the select list and query the from/join part; both are rebuilt on each search
		/// and combined with a where clause.
		/// </summary>
		private string head;
		private string query;
		private ColumnHeader chSteuersatz;
		private ColumnHeader chBuchNr;
		private ColumnHeader chHerkunft;
		private ColumnHeader chMonatJahr;
		private ColumnHeader chStSchl;
		private ColumnHeader chKST;
		private ColumnHeader chKTR;
		private ColumnHeader chBelegNr;
		private ColumnHeader chBelegNr2;
		private ColumnHeader chErzeugt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laStatus;

		public KontenblätterSuchPanel1() : base()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// One type per column, in the same order as the AddRange in InitializeComponent;
			// adding or moving a column needs both lists changed together.
			lvKontenblätterListView.SetColumnTypes(
				WindowsControlLibrary.ZephirColumnTypes.String,			//Monat/Jahr
				WindowsControlLibrary.ZephirColumnTypes.Date,			//Belegdatum
				WindowsControlLibrary.ZephirColumnTypes.String,			//Gegenkonto
				WindowsControlLibrary.ZephirColumnTypes.Decimal,		//Soll
				WindowsControlLibrary.ZephirColumnTypes.Decimal,		//Haben
				WindowsControlLibrary.ZephirColumnTypes.String,			//Belegnummer
				WindowsControlLibrary.ZephirColumnTypes.String,			//Buchungstext
				WindowsControlLibrary.ZephirColumnTypes.String,			//Belegnummer2
				WindowsControlLibrary.ZephirColumnTypes.Int32,			//Steuerschlüssel
				WindowsControlLibrary.ZephirColumnTypes.Decimal,		//Steuersatz
				WindowsControlLibrary.ZephirColumnTypes.String,			//Herkunft
				WindowsControlLibrary.ZephirColumnTypes.Int32,			//Buchungs-Nr
				WindowsControlLibrary.ZephirColumnTypes.String,			//Kostenstelle
				WindowsControlLibrary.ZephirColumnTypes.String,			//Kostenträger
				WindowsControlLibrary.ZephirColumnTypes.String,			//Erzeugt
				WindowsControlLibrary.ZephirColumnTypes.Date			//Buchungsdatum
				);
			//Textbox init:
			textBox = new TextBox();
			// The editor stays hidden until a row is activated.
			textBox.Hide();
			textBox.TextAlign = HorizontalAlignment.Left ;
			this.lvKontenblätterListView.Controls.Add(textBox);
			// Validating fires when the box loses focus, which is the point at which an edit is
			// committed.
			textBox.Validating += new CancelEventHandler(OnTextBoxValidating);
		}

		#region Eigenschaften
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView KontenblätterListView
		{
			get { return this.lvKontenblätterListView; }
		}
		#endregion

		public override void SuchfeldFokussieren()
		{
			// do nothing
		}

		public override void Listenwechsel()
		{
			// Focus moves to the list only when the outer group box does not already hold it.
			if (!gbKontenblätter.Focused)
			{
				this.lvKontenblätterListView.Focus();
				this.lvKontenblätterListView.Select();
			}
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				// Returns the list only while it or one of its child controls has focus, and null otherwise.
				if (this.lvKontenblätterListView.ContainsFocus) return this.lvKontenblätterListView;
				return null;
			}
		}

		public FiBuModul.Base.IKontoInterface KontoVon
        {
			get { return kontoVon; }
			set { kontoVon = value; }
		}

		public FiBuModul.Base.IKontoInterface KontoBis
		{
			get { return kontoBis; }
			set { kontoBis = value; }
		}

		public FiBuModul.Base.IKontoInterface Konto
		{
			get { return konto; }
			set { konto = value; }
		}

		public FiBuModul.FiBuEinrichtung.GeschaeftsJahr Jahr
		{
			get { return jahr; }
			set { jahr = value; }
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.gbKontenblätter = new System.Windows.Forms.GroupBox();
			this.gbRahmendaten = new WindowsControlLibrary.FocusableGroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSaldovortragAktuell = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldoVortragVorjahr = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldoVorjahr = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldoAktuell = new FiBuModul.BetragAnzeigePicker();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUSVJ = new FiBuModul.BetragAnzeigePicker();
			this.tbUHVJ = new FiBuModul.BetragAnzeigePicker();
			this.tbUHAJ = new FiBuModul.BetragAnzeigePicker();
			this.tbUSAJ = new FiBuModul.BetragAnzeigePicker();
			this.tbUHAP = new FiBuModul.BetragAnzeigePicker();
			this.tbUSAP = new FiBuModul.BetragAnzeigePicker();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.splKontenblätter = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.lvKontenblätterListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMonatJahr = new System.Windows.Forms.ColumnHeader();
			this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chHaben = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
			this.chStSchl = new System.Windows.Forms.ColumnHeader();
			this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
			this.chBuchungText = new System.Windows.Forms.ColumnHeader();
			this.chHerkunft = new System.Windows.Forms.ColumnHeader();
			this.chBuchNr = new System.Windows.Forms.ColumnHeader();
			this.chKST = new System.Windows.Forms.ColumnHeader();
			this.chKTR = new System.Windows.Forms.ColumnHeader();
			this.chErzeugt = new System.Windows.Forms.ColumnHeader();
			this.chBuchDate = new System.Windows.Forms.ColumnHeader();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chMonJahr = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chKtoSoll = new System.Windows.Forms.ColumnHeader();
			this.chKtoHaben = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.chSteuer = new System.Windows.Forms.ColumnHeader();
			this.chBuchText = new System.Windows.Forms.ColumnHeader();
			this.chSitzung = new System.Windows.Forms.ColumnHeader();
			this.gbKontenblätter.SuspendLayout();
			this.gbRahmendaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbKontenblätter
			// 
			this.gbKontenblätter.Controls.Add(this.gbRahmendaten);
			this.gbKontenblätter.Controls.Add(this.splKontenblätter);
			this.gbKontenblätter.Controls.Add(this.lvKontenblätterListView);
			this.gbKontenblätter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKontenblätter.Location = new System.Drawing.Point(0, 0);
			this.gbKontenblätter.Name = "gbKontenblätter";
			this.gbKontenblätter.Size = new System.Drawing.Size(600, 584);
			this.gbKontenblätter.TabIndex = 0;
			this.gbKontenblätter.TabStop = false;
			this.gbKontenblätter.Text = " Kontenblätter";
			// 
			// gbRahmendaten
			// 
			this.gbRahmendaten.Controls.Add(this.laStatus);
			this.gbRahmendaten.Controls.Add(this.groupBox1);
			this.gbRahmendaten.Controls.Add(this.tbSaldovortragAktuell);
			this.gbRahmendaten.Controls.Add(this.tbSaldoVortragVorjahr);
			this.gbRahmendaten.Controls.Add(this.tbSaldoVorjahr);
			this.gbRahmendaten.Controls.Add(this.tbSaldoAktuell);
			this.gbRahmendaten.Controls.Add(this.label25);
			this.gbRahmendaten.Controls.Add(this.label26);
			this.gbRahmendaten.Controls.Add(this.label28);
			this.gbRahmendaten.Controls.Add(this.label27);
			this.gbRahmendaten.Controls.Add(this.tbUSVJ);
			this.gbRahmendaten.Controls.Add(this.tbUHVJ);
			this.gbRahmendaten.Controls.Add(this.tbUHAJ);
			this.gbRahmendaten.Controls.Add(this.tbUSAJ);
			this.gbRahmendaten.Controls.Add(this.tbUHAP);
			this.gbRahmendaten.Controls.Add(this.tbUSAP);
			this.gbRahmendaten.Controls.Add(this.label18);
			this.gbRahmendaten.Controls.Add(this.label17);
			this.gbRahmendaten.Controls.Add(this.label20);
			this.gbRahmendaten.Controls.Add(this.label22);
			this.gbRahmendaten.Controls.Add(this.label24);
			this.gbRahmendaten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbRahmendaten.ForeColor = System.Drawing.Color.Black;
			this.gbRahmendaten.Location = new System.Drawing.Point(3, 327);
			this.gbRahmendaten.Name = "gbRahmendaten";
			this.gbRahmendaten.Size = new System.Drawing.Size(594, 254);
			this.gbRahmendaten.TabIndex = 7;
			this.gbRahmendaten.TabStop = false;
			this.gbRahmendaten.Text = " Rahmendaten";
			// 
			// laStatus
			// 
			this.laStatus.ForeColor = System.Drawing.Color.Blue;
			this.laStatus.Location = new System.Drawing.Point(8, 16);
			this.laStatus.Name = "laStatus";
			this.laStatus.Size = new System.Drawing.Size(528, 21);
			this.laStatus.TabIndex = 47;
			this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(10, 146);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(572, 8);
			this.groupBox1.TabIndex = 46;
			this.groupBox1.TabStop = false;
			// 
			// tbSaldovortragAktuell
			// 
			this.tbSaldovortragAktuell.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldovortragAktuell.Location = new System.Drawing.Point(368, 180);
			this.tbSaldovortragAktuell.Name = "tbSaldovortragAktuell";
			this.tbSaldovortragAktuell.Protected = false;
			this.tbSaldovortragAktuell.Size = new System.Drawing.Size(160, 21);
			this.tbSaldovortragAktuell.TabIndex = 42;
			// 
			// tbSaldoVortragVorjahr
			// 
			this.tbSaldoVortragVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoVortragVorjahr.Location = new System.Drawing.Point(368, 212);
			this.tbSaldoVortragVorjahr.Name = "tbSaldoVortragVorjahr";
			this.tbSaldoVortragVorjahr.Protected = false;
			this.tbSaldoVortragVorjahr.Size = new System.Drawing.Size(160, 21);
			this.tbSaldoVortragVorjahr.TabIndex = 43;
			// 
			// tbSaldoVorjahr
			// 
			this.tbSaldoVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoVorjahr.Location = new System.Drawing.Point(144, 212);
			this.tbSaldoVorjahr.Name = "tbSaldoVorjahr";
			this.tbSaldoVorjahr.Protected = false;
			this.tbSaldoVorjahr.Size = new System.Drawing.Size(160, 21);
			this.tbSaldoVorjahr.TabIndex = 37;
			// 
			// tbSaldoAktuell
			// 
			this.tbSaldoAktuell.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoAktuell.Location = new System.Drawing.Point(144, 180);
			this.tbSaldoAktuell.Name = "tbSaldoAktuell";
			this.tbSaldoAktuell.Protected = false;
			this.tbSaldoAktuell.Size = new System.Drawing.Size(160, 21);
			this.tbSaldoAktuell.TabIndex = 35;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(144, 160);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(100, 16);
			this.label25.TabIndex = 36;
			this.label25.Text = "Salden";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(368, 160);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(100, 16);
			this.label26.TabIndex = 38;
			this.label26.Text = "Saldenvortrag";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 212);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(100, 21);
			this.label28.TabIndex = 41;
			this.label28.Text = "vorheriges Jahr";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 180);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(100, 21);
			this.label27.TabIndex = 39;
			this.label27.Text = "aktuelles Jahr";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUSVJ
			// 
			this.tbUSVJ.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSVJ.Location = new System.Drawing.Point(144, 122);
			this.tbUSVJ.Name = "tbUSVJ";
			this.tbUSVJ.Protected = false;
			this.tbUSVJ.Size = new System.Drawing.Size(160, 21);
			this.tbUSVJ.TabIndex = 33;
			// 
			// tbUHVJ
			// 
			this.tbUHVJ.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHVJ.Location = new System.Drawing.Point(368, 122);
			this.tbUHVJ.Name = "tbUHVJ";
			this.tbUHVJ.Protected = false;
			this.tbUHVJ.Size = new System.Drawing.Size(160, 21);
			this.tbUHVJ.TabIndex = 34;
			// 
			// tbUHAJ
			// 
			this.tbUHAJ.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHAJ.Location = new System.Drawing.Point(368, 90);
			this.tbUHAJ.Name = "tbUHAJ";
			this.tbUHAJ.Protected = false;
			this.tbUHAJ.Size = new System.Drawing.Size(160, 21);
			this.tbUHAJ.TabIndex = 29;
			// 
			// tbUSAJ
			// 
			this.tbUSAJ.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSAJ.Location = new System.Drawing.Point(144, 90);
			this.tbUSAJ.Name = "tbUSAJ";
			this.tbUSAJ.Protected = false;
			this.tbUSAJ.Size = new System.Drawing.Size(160, 21);
			this.tbUSAJ.TabIndex = 26;
			// 
			// tbUHAP
			// 
			this.tbUHAP.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHAP.Location = new System.Drawing.Point(368, 58);
			this.tbUHAP.Name = "tbUHAP";
			this.tbUHAP.Protected = false;
			this.tbUHAP.Size = new System.Drawing.Size(160, 21);
			this.tbUHAP.TabIndex = 21;
			// 
			// tbUSAP
			// 
			this.tbUSAP.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSAP.Location = new System.Drawing.Point(145, 58);
			this.tbUSAP.Name = "tbUSAP";
			this.tbUSAP.Protected = false;
			this.tbUSAP.Size = new System.Drawing.Size(160, 21);
			this.tbUSAP.TabIndex = 19;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(368, 38);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(104, 16);
			this.label18.TabIndex = 16;
			this.label18.Text = "Umsätze Haben";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(145, 38);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(87, 16);
			this.label17.TabIndex = 15;
			this.label17.Text = "Umsätze Soll";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 58);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(137, 21);
			this.label20.TabIndex = 22;
			this.label20.Text = "ausgewählter Zeitraum";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 90);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(120, 21);
			this.label22.TabIndex = 27;
			this.label22.Text = "aktuelles Jahr";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 122);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(120, 21);
			this.label24.TabIndex = 30;
			this.label24.Text = "vorheriges Jahr";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splKontenblätter
			// 
			this.splKontenblätter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splKontenblätter.Location = new System.Drawing.Point(3, 312);
			this.splKontenblätter.MinExtra = 50;
			this.splKontenblätter.MinSize = 50;
			this.splKontenblätter.Name = "splKontenblätter";
			this.splKontenblätter.Size = new System.Drawing.Size(594, 15);
			this.splKontenblätter.TabIndex = 6;
			this.splKontenblätter.TabStop = false;
			// 
			// lvKontenblätterListView
			// 
			this.lvKontenblätterListView.AllowColumnReorder = true;
			this.lvKontenblätterListView.BackColor = System.Drawing.Color.Beige;
			this.lvKontenblätterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonatJahr,
            this.chBelegDatum,
            this.chGegenkonto,
            this.chSoll,
            this.chHaben,
            this.chBelegNr,
            this.chBuchungText,
            this.chBelegNr2,
            this.chStSchl,
            this.chSteuersatz,
            this.chHerkunft,
            this.chBuchNr,
            this.chKST,
            this.chKTR,
            this.chErzeugt,
            this.chBuchDate});
			this.lvKontenblätterListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvKontenblätterListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKontenblätterListView.FullRowSelect = true;
			this.lvKontenblätterListView.GridLines = true;
			this.lvKontenblätterListView.HideSelection = false;
			this.lvKontenblätterListView.Location = new System.Drawing.Point(3, 17);
			this.lvKontenblätterListView.Name = "lvKontenblätterListView";
			this.lvKontenblätterListView.Protected = true;
			this.lvKontenblätterListView.Size = new System.Drawing.Size(594, 295);
			this.lvKontenblätterListView.TabIndex = 1;
			this.lvKontenblätterListView.UseCompatibleStateImageBehavior = false;
			this.lvKontenblätterListView.View = System.Windows.Forms.View.Details;
			this.lvKontenblätterListView.ItemActivate += new System.EventHandler(this.lvKontenblätterListView_ItemActivate);
			// 
			// chMonatJahr
			// 
			this.chMonatJahr.Text = "Monat/Jahr";
			// 
			// chBelegDatum
			// 
			this.chBelegDatum.Text = "Belegdatum";
			this.chBelegDatum.Width = 80;
			// 
			// chGegenkonto
			// 
			this.chGegenkonto.Text = "Gegenkonto";
			this.chGegenkonto.Width = 80;
			// 
			// chSoll
			// 
			this.chSoll.Text = "Soll";
			this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSoll.Width = 90;
			// 
			// chHaben
			// 
			this.chHaben.Text = "Haben";
			this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHaben.Width = 90;
			// 
			// chBelegNr
			// 
			this.chBelegNr.Text = "Belegnummer";
			// 
			// chBelegNr2
			// 
			this.chBelegNr2.Text = "Belegnummer 2";
			// 
			// chStSchl
			// 
			this.chStSchl.Text = "StSchl";
			// 
			// chSteuersatz
			// 
			this.chSteuersatz.Text = "Steuersatz %";
			this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBuchungText
			// 
			this.chBuchungText.Text = "Buchungstext";
			this.chBuchungText.Width = 110;
			// 
			// chHerkunft
			// 
			this.chHerkunft.Text = "Herkunft";
			// 
			// chBuchNr
			// 
			this.chBuchNr.Text = "Buch.Nr.";
			this.chBuchNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chKST
			// 
			this.chKST.Text = "Kostenstelle";
			// 
			// chKTR
			// 
			this.chKTR.Text = "Kostenträger";
			// 
			// chErzeugt
			// 
			this.chErzeugt.Text = "Erzeugt";
			// 
			// chBuchDate
			// 
			this.chBuchDate.Text = "Buchungsdatum";
			this.chBuchDate.Width = 80;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 30;
			// 
			// chMonJahr
			// 
			this.chMonJahr.Text = "Mon/Jahr";
			this.chMonJahr.Width = 65;
			// 
			// chDatum
			// 
			this.chDatum.Text = "BelegDat.";
			this.chDatum.Width = 70;
			// 
			// chKtoSoll
			// 
			this.chKtoSoll.Text = "Kto. Soll";
			this.chKtoSoll.Width = 65;
			// 
			// chKtoHaben
			// 
			this.chKtoHaben.Text = "Kto.Haben";
			this.chKtoHaben.Width = 65;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Betrag";
			this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBetrag.Width = 70;
			// 
			// chSteuer
			// 
			this.chSteuer.Text = "Steuer";
			this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSteuer.Width = 55;
			// 
			// chBuchText
			// 
			this.chBuchText.Text = "Buchungstext";
			this.chBuchText.Width = 100;
			// 
			// chSitzung
			// 
			this.chSitzung.Text = "Sitzung";
			this.chSitzung.Width = 48;
			// 
			// KontenblätterSuchPanel1
			// 
			this.Controls.Add(this.gbKontenblätter);
			this.Name = "KontenblätterSuchPanel1";
			this.Size = new System.Drawing.Size(600, 584);
			this.gbKontenblätter.ResumeLayout(false);
			this.gbRahmendaten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Searches with the stored account and year fields.
		/// </summary>
		public override void SucheBeginnen()
		{
			this.SucheBeginnen( this.konto, this.jahr );
		}

		private void SucheBeginnen( FiBuModul.Base.IKontoInterface konto, FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahr)
		{
			// Without a user, account, year or both periods nothing is queried and the list keeps
			// its previous contents.
			if (user == null) return;
			if (konto == null || jahr == null || PeriodeVon == null || PeriodeBis == null) return;
			//Abfrage, welchen Bereich der Auswerung der Benutzer ausgewählt hat:
			//Abhängig davon die Query erstellen:
			try
			{
				// The evaluation settings decide both the journal/batch filter and the sort order
				// below.
				AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(user);

				laStatus.Text = Sprachtools.Translate("Auswertungsbereichs: {0}", einrichtung.AuswertungsBereich.Bezeichnung );

				// The chart-of-accounts ID restricts the Sachkonto join to accounts of the current
				// chart.
				int skr = FiBuParameter.GetFibuParameter().SKR.ID;

				head = " select BuchungvorgangID, eHerkunft, bv.Nummer as Nummer, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben,dateAktDatum,  bv.aBuchungsText as text, dateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, b.dateaktDatum,   us.aVName as VName, us.aName as Name, bv.fpSteuersatz as Steuersatz";

				query = " from Buchungsvorgang bv "
					+ " left join buchung b on b.buchungID = bv.buchungID"
					+ " left join user us on b.BearbeiterID = us.UserID"
					+ " left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID "
					+ " left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp="+(int)KstKtrTyp.Kostenstelle
					+ " left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp="+(int)KstKtrTyp.Kostenträger
					+ " left join sitzung si on b.SitzungID = si.SitzungID "
					+ " left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID "
					+ " left join geschaeftsjahr j on bp.JahrID = j.jahrID "
					+ " left join Sachkonto s on bv.Konto = s.Nummer and s.SKRNummer = " + skr
					+ " left join Kunden k on bv.Konto = k.Nummer "
					+ " left join Personenkonto pk on k.KontoID = pk.PersonenkontoID";
				string QueryType = " where bv.Konto =" + konto.KontoNr;

				// BETWEEN needs the lower bound first, so reversed periods are swapped:
				// PeriodeVon.ID 7 and PeriodeBis.ID 3 give "between 3 and 7" instead of matching
				// no rows.
				if (PeriodeVon.ID > PeriodeBis.ID)
				{
					QueryType += " and b.PeriodeID between " + PeriodeBis.ID + " and " + PeriodeVon.ID;
				}
				else
				{
					QueryType += " and b.PeriodeID between " + PeriodeVon.ID + " and " + PeriodeBis.ID;
				}

				// Journal keeps only eStapelKennzeichen 1 and Stapel only 0; any other area adds
				// no filter, so both kinds appear.
				if (einrichtung.AuswertungsBereich == AuswertungsBereich.Journal)
				{
					QueryType += " and b.eStapelKennzeichen = " + 1;
				}
				else if (einrichtung.AuswertungsBereich == AuswertungsBereich.Stapel)
				{
					QueryType += " and b.eStapelKennzeichen = " + 0;
				}

				// Rows are gathered first and added in one AddRange, so the list is filled inside
				// a single update.
				ArrayList BelegBuchungView = new ArrayList(100);
				string qu = query + QueryType;

				// Without this setting no ORDER BY is added and the row order is whatever the
				// database returns.
				if (einrichtung.SortiertBelegdatumK) qu += " order by dateBelegDatum";

				using (IDataReaderEx dr = dbConn.getResultReaderEx(head + qu))
				{
					while (dr.Read())
					{
						// The item starts with one empty subitem per column, so each chXxx.Index
						// (position in Columns, not display order after reordering) addresses its
						// cell directly.
						ListViewItem item = new ListViewItem(new string[lvKontenblätterListView.Columns.Count]);

						item.SubItems[chBuchNr.Index].Text = dr.GetInt32("Nummer").ToString();
						item.SubItems[chMonatJahr.Index].Text = Sprachtools.Translate("{0} / {1}", dr.GetString("Monat"), dr.GetString("Jahr"));
						// The counter-account cell shows the KontoArt found for
						// eKontoArtGegenKonto immediately followed by the account number.
						item.SubItems[chGegenkonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtGegenKonto")), dr.GetString("GegenKonto"));
						item.SubItems[chSoll.Index].Text = dr.GetDecimal("fpUmsatzSoll").ToString("n2");
						item.SubItems[chHaben.Index].Text = dr.GetDecimal("fpUmsatzHaben").ToString("n2");
						item.SubItems[chBuchungText.Index].Text = dr.GetString("text");
						item.SubItems[chBelegDatum.Index].Text = dr.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[chBuchDate.Index].Text = dr.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[chBelegNr.Index].Text = dr.GetString("aBelegNr1");
						item.SubItems[chBelegNr2.Index].Text = dr.GetString("aBelegNr2");
						item.SubItems[chStSchl.Index].Text = dr.GetString("stSchl");
						item.SubItems[chKST.Index].Text = dr.GetString("kst");
						item.SubItems[chKTR.Index].Text = dr.GetString("ktr");
						item.SubItems[chErzeugt.Index].Text = Sprachtools.Translate("{0}  {1}", dr.GetString("VName"), dr.GetString("Name"));
						item.SubItems[chSteuersatz.Index].Text = dr.GetDecimal("Steuersatz").ToString("n2");
						item.SubItems[chHerkunft.Index].Text = ((Herkunft)dr.GetInt32("eHerkunft")).ToString();

						// Each row keeps its own Buchungsvorgang in Tag; the booking-text editor
						// later saves through it.
						Buchungsvorgang buv = new Buchungsvorgang(User.Current, dr.GetInt32("BuchungvorgangID"));
						item.Tag = buv;
						BelegBuchungView.Add(item);
					}
				}

				// Old rows are dropped only after the reader finished, so an exception while
				// reading leaves the previous list in place.
				lvKontenblätterListView.Items.Clear();
				lvKontenblätterListView.BeginUpdate();
				this.lvKontenblätterListView.Items.AddRange((ListViewItem[])BelegBuchungView.ToArray(typeof(ListViewItem)));


				lvKontenblätterListView.EndUpdate();
				//Zum neusten Eintrag scrollen
				if (lvKontenblätterListView.Items.Count > 0)
				{
					// Scrolls to the last row, the newest one when sorted by document date.
					lvKontenblätterListView.EnsureVisible(lvKontenblätterListView.Items.Count - 1);
				}


				//Unterer Teil im Panel:
				IList res = dbConn.getSingleRow_Raw(
					"SELECT IFNULL(-SUM(bv.fpUmsatzSoll),0),IFNULL(SUM(bv.fpUmsatzHaben),0) FROM buchungsvorgang bv " +
					" JOIN buchung b ON b.buchungID=bv.buchungID" +
					" JOIN sachkonto s ON bv.Konto=s.Nummer AND s.SKRNummer=" + skr +
					QueryType +
					" AND b.eHerkunft<>" + 4);
				// res holds two sums over the same account, period and journal/batch filter as the
				// list, without postings of eHerkunft 4 and only where the account is found in the
				// chart; Soll is negated and IFNULL yields 0 when no row matches.
				try
				{
					// If either value cannot be converted, both period fields are reset to 0
					// rather than showing a half-updated pair.
					tbUSAP.Betrag = Convert.ToDecimal(res[0]);
					tbUHAP.Betrag = Convert.ToDecimal(res[1]);
				}
				catch (Exception)
				{
					tbUSAP.Betrag = 0;
					tbUHAP.Betrag = 0;
				}


				//Nun Umsätze/Salden der Konten:
				tbUSAJ.Betrag = -konto.UmsatzSollJahr;
				// Year and previous-year turnovers come from the account object, with Soll negated
				// like the period sum: UmsatzSollJahr 1200 shows as -1200.
				tbUHAJ.Betrag = konto.UmsatzHabenJahr;
				tbUSVJ.Betrag = -konto.UmsatzSollVorJahr;
				tbUHVJ.Betrag = konto.UmsatzHabenVorJahr;

				// Balances and carry-forwards are read from the account, so they do not depend on
				// the chosen periods or the journal/batch filter.
				tbSaldovortragAktuell.Betrag = konto.Vortrag;

				tbSaldoVortragVorjahr.Betrag = konto.VortragVorJahr;

				tbSaldoVorjahr.Betrag = konto.SaldoVorJahr;

				tbSaldoAktuell.Betrag = konto.SaldoAktuell;

			}
			catch (System.ApplicationException)
			{
				// Only ApplicationException is replaced by a translated generic message; other
				// exception types pass through unchanged.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
			}




		}

		#region Buchungstext

		/// <summary>
		/// Commits the inline edit of the booking text for lastSelectedItem.
		/// </summary>
		void OnTextBoxValidating(object sender, CancelEventArgs e)
		{
			if (lastSelectedItem == null) return;
			// Unchanged or blank text just closes the editor, so a booking text cannot be cleared
			// from here.
			if (lastSelectedItem.SubItems[chBuchungText.Index].Text == textBox.Text || textBox.Text.Trim() == "")
			{
				textBox.Hide();
				return;
			}
			// The text is saved through the posting first and the cell is updated after that, so a
			// failed save leaves the old text in the list.
			Buchungsvorgang buv = (Buchungsvorgang)lastSelectedItem.Tag;
			buv.SpeichernBuchungstext(textBox.Text);
			lastSelectedItem.SubItems[chBuchungText.Index].Text = textBox.Text;
			textBox.Hide();
		}

		/// <summary>
		/// Positions the editor over the booking-text cell of the first selected row. x is the
		/// summed width of the columns shown before it in display order (GetColumnOrder honours
		/// reordering) minus the horizontal scroll position. y assumes 17-pixel rows below a
		/// 21-pixel header: row 10 with 4 rows scrolled away gives (10-4)*17+21 = 123.
		/// </summary>
		private void UpdateTextBoxLocation()
		{

			// With no selection the editor keeps its previous position.
			if (this.lvKontenblätterListView.SelectedIndices.Count == 0) return;
			int totalheaderWidth = 0;
			// find the position (ie total width of headers prior to selected item)
			int[] colOrder = lvKontenblätterListView.GetColumnOrder();
			for (int i = 0; i < lvKontenblätterListView.Columns.Count; i++)
			{
				if (lvKontenblätterListView.Columns[colOrder[i]] != chBuchungText)
					totalheaderWidth += lvKontenblätterListView.Columns[colOrder[i]].Width;
				else break;
			}

			textBox.Location = new Point(
				totalheaderWidth - this.ScrollBarOffsetX(), // x position
				(lvKontenblätterListView.SelectedIndices[0] - this.ScrollBarOffsetY()) * 17 + 21); // y position
			textBox.Width = chBuchungText.Width;
		}

		/// <summary>
		/// Identifies the x position of the scrollbar
		/// </summary>
		/// <returns>Returns an <see cref="T:System.Int32">int</see> containing the
		/// position</returns>
		int ScrollBarOffsetX()
		{
			// identify index
			int x = Win32.GetScrollPos(lvKontenblätterListView.Handle, Win32.SB_HORZ);
			return x;
		}

		/// <summary>
		/// Identifies the y position of the scrollbar
		/// </summary>
		/// <returns>Returns an <see cref="T:System.Int32">int</see> containing the
		/// position</returns>
		int ScrollBarOffsetY()
		{
			// identifying index
			int y = Win32.GetScrollPos(lvKontenblätterListView.Handle, Win32.SB_VERT);
			// UpdateTextBoxLocation uses this value as a count of rows scrolled away.
			return y;
		}



		#endregion


		/// <summary>
		/// Opens the inline editor on the activated row, prefilled with its current booking text.
		/// </summary>
		private void lvKontenblätterListView_ItemActivate(object sender, EventArgs e)
		{
			try
			{
				//Hole Buchungsvorgang:
				object o = (Buchungsvorgang)lvKontenblätterListView.SelectedItems[0].Tag;
				if (!(o is Buchungsvorgang)) return;
				Buchungsvorgang buv = (Buchungsvorgang)o;

				this.lvKontenblätterListView.Controls.Add(textBox); //Palceholder ganz oben in der Z-Order, damit man die Textbox vor der Listbox sieht.
				// Stored before positioning, so a later validation writes to this row even if the
				// selection changes.
				lastSelectedItem = lvKontenblätterListView.SelectedItems[0];
				UpdateTextBoxLocation();
				textBox.Show();
				// The text is set after Show, and SelectAll makes typing replace the whole old
				// text.
				textBox.Text = lvKontenblätterListView.SelectedItems[0].SubItems[chBuchungText.Index].Text;
				textBox.SelectAll();
				textBox.Focus();
			}
			catch (ApplicationException ex)
			{
				// On an ApplicationException the editor is hidden again and the error is passed to
				// the notification handler.
				textBox.Hide();
				ZephirEvents.Notification(ex);
			}
		}



	}

}
