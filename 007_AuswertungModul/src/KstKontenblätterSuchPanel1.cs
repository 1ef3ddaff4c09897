/*
 * Lists the posting lines booked to one cost centre or cost object over a range of periods, and
 * shows its debit and credit turnover and balances beneath the grid. A caller sets KstKtr, Jahr,
 * PeriodeVon and PeriodeBis, then calls SucheBeginnen, which reads the evaluation settings for the
 * inherited user and builds one SQL filter from them and from those members. With the inherited
 * dbConn, the filter first drives a row query that refills the grid, then an aggregate query for
 * the period turnover. The yearly turnover and balances are then copied from the Kostenstelle
 * object, chosen by the year's JahrTyp.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using FiBuModul;
using ReWeModul;
using WaWi;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;

namespace AuswertungModul
{
	/// <summary>
	/// Search panel that lists the postings of one cost centre or cost object for a fiscal year and
	/// period range, together with its debit/credit turnover and balances.
	/// </summary>
	public class KstKontenblätterSuchPanel1 : WindowsControlLibrary.SuchPanel
	{
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chMonJahr;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chKtoSoll;
		private System.Windows.Forms.ColumnHeader chKtoHaben;
		private System.Windows.Forms.ColumnHeader chBetrag;
		private System.Windows.Forms.ColumnHeader chSteuer;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chSitzung;
		private System.Windows.Forms.GroupBox gbKontenblätter;

		/// <summary>
		/// Rows carry the posting-line ID in Tag, and their cells are filled by each header's
		/// Index, so the header fields below must stay in the grid's Columns.
		/// </summary>
		private ZephirListView lvKontenblätterListView;
		private System.Windows.Forms.ColumnHeader chGegenkonto;
		private System.Windows.Forms.ColumnHeader chSoll;
		private System.Windows.Forms.ColumnHeader chHaben;
		private System.Windows.Forms.ColumnHeader chBuchungText;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splKstKontenblätter;
		private WindowsControlLibrary.FocusableGroupBox gbRahmendaten;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		/// <summary>
		/// These four balance fields are filled by SucheBeginnen according to the year type, apart
		/// from the carry-forward fields, which only the Vorvorjahr and fallback branches set.
		/// </summary>
		private FiBuModul.BetragAnzeigePicker tbSaldovortragAktuell;
		private FiBuModul.BetragAnzeigePicker tbSaldoVortragVorjahr;
		private FiBuModul.BetragAnzeigePicker tbSaldoVorjahr;
		private FiBuModul.BetragAnzeigePicker tbSaldoAktuell;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private WindowsControlLibrary.BaseControls.ZephirLabel label28;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// The six turnover fields form a grid: debit at x=144/145 and credit at x=368, with rows
		/// for the selected period (y=58), current year (y=90) and previous year (y=122).
		/// </summary>
		private FiBuModul.BetragAnzeigePicker tbUSVJ;
		private FiBuModul.BetragAnzeigePicker tbUHVJ;
		private FiBuModul.BetragAnzeigePicker tbUHAJ;
		private FiBuModul.BetragAnzeigePicker tbUSAJ;
		private FiBuModul.BetragAnzeigePicker tbUHAP;
		private FiBuModul.BetragAnzeigePicker tbUSAP;
		private System.Windows.Forms.ColumnHeader chBuchDate;
		private System.Windows.Forms.ColumnHeader chBelegDatum;
		private System.Windows.Forms.ColumnHeader chSteuersatz;
		private System.Windows.Forms.ColumnHeader chBuchNr;
		private System.Windows.Forms.ColumnHeader chHerkunft;
		private System.Windows.Forms.ColumnHeader chMonatJahr;
		private System.Windows.Forms.ColumnHeader chStSchl;
		private System.Windows.Forms.ColumnHeader chBelegNr;
		private System.Windows.Forms.ColumnHeader chBelegNr2;
		private System.Windows.Forms.ColumnHeader chErzeugt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laStatus;
		private System.Windows.Forms.ColumnHeader chKonto;
		private System.Windows.Forms.ColumnHeader chKstKtr;

		/// <summary>
		/// The Typ of this object decides whether the search filters on KostenstelleID or
		/// KostentraegerID and which joined number is shown.
		/// </summary>
		private FiBuModul.Kostenstelle.Kostenstelle kst = null;
		private FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahr = null;
		/// <summary>
		/// Public fields read directly by the search; either bound may be the earlier period, and
		/// both must be set or the search does nothing.
		/// </summary>
		public BuchungPeriode PeriodeVon = null;
		public BuchungPeriode PeriodeBis = null;

		/// <summary>
		/// Holds the display limit for callers; the search here does not use it to cut the row
		/// count.
		/// </summary>
		private int displayMax = 500;

		/// <summary>
		/// InitializeComponent has to run before SetColumnTypes, because the grid and its columns
		/// are created there.
		/// </summary>
		public KstKontenblätterSuchPanel1() : base()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// One column type per grid column, in the order of the Columns.AddRange call in
			// InitializeComponent; adding, removing or moving a column needs the same change here.
			this.KontenblätterListView.SetColumnTypes(ZephirColumnTypes.ChVchKto,
				ZephirColumnTypes.ChVchMon, ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchKto,
				ZephirColumnTypes.ChVchBtr, ZephirColumnTypes.ChVchBtr, ZephirColumnTypes.ChVchKto,
				ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchGen, ZephirColumnTypes.ChVchBtr,
				ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchGen,
				ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchKto, ZephirColumnTypes.ChVchMon);
		}

		#region Felder

		public int DisplayMax
		{
			get
			{	return this.displayMax;
			}
			set
			{	this.displayMax = value;
			}
		}

		/// <summary>
		/// Exposes the same grid that the constructor configures and SucheBeginnen fills.
		/// </summary>
		public ZephirListView KontenblätterListView
		{
			get
			{
				return this.lvKontenblätterListView;
			}
		}

		#endregion Felder

		#region Steuerung der Formularobjekte

		/// <summary>
		/// This override does nothing; the search criteria come from KstKtr, Jahr and the period
		/// fields instead of an input field.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
		}

		public override void Listenwechsel()
		{
			// Moves focus into the grid unless the outer group box already has it.
			if (!this.gbKontenblätter.Focused)
			{
				this.lvKontenblätterListView.Focus();
				this.lvKontenblätterListView.Select();
			}
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				// Returns the grid only while focus is within the outer group box; otherwise null.
				if (this.gbKontenblätter.ContainsFocus)
					return lvKontenblätterListView;
				else
					return null;
			}
		}

		/// <summary>
		/// Setting the value does not start a search; SucheBeginnen must be called afterwards to
		/// refresh the grid and totals.
		/// </summary>
		public Kostenstelle KstKtr
		{
			get
			{
				return this.kst;
			}
			set
			{
				this.kst = value;
			}
		}
		/// <summary>
		/// The JahrTyp of this year selects which stored totals of the cost centre fill the
		/// current- and previous-year rows.
		/// </summary>
		public GeschaeftsJahr Jahr
		{
			get
			{
				return this.jahr;
			}
			set
			{
				this.jahr = value;
			}
		}

		#endregion

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbKontenblätter = new System.Windows.Forms.GroupBox();
			this.gbRahmendaten = new WindowsControlLibrary.FocusableGroupBox();
			this.laStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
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
			this.splKstKontenblätter = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.lvKontenblätterListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMonatJahr = new System.Windows.Forms.ColumnHeader();
			this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chKonto = new System.Windows.Forms.ColumnHeader();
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
			this.chKstKtr = new System.Windows.Forms.ColumnHeader();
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
			this.gbKontenblätter.Controls.Add(this.splKstKontenblätter);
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
			// splKstKontenblätter
			//
			this.splKstKontenblätter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splKstKontenblätter.Location = new System.Drawing.Point(3, 312);
			this.splKstKontenblätter.MinExtra = 50;
			this.splKstKontenblätter.MinSize = 50;
			this.splKstKontenblätter.Name = "splKstKontenblätter";
			this.splKstKontenblätter.Size = new System.Drawing.Size(594, 15);
			this.splKstKontenblätter.TabIndex = 6;
			this.splKstKontenblätter.TabStop = false;
			//
			// lvKontenblätterListView
			//
			this.lvKontenblätterListView.AllowColumnReorder = true;
			this.lvKontenblätterListView.BackColor = System.Drawing.Color.Beige;
			this.lvKontenblätterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			                                              	this.chMonatJahr,
			                                              	this.chBelegDatum,
			                                              	this.chKonto,
			                                              	this.chGegenkonto,
			                                              	this.chSoll,
			                                              	this.chHaben,
			                                              	this.chBelegNr,
			                                              	this.chBelegNr2,
			                                              	this.chStSchl,
			                                              	this.chSteuersatz,
			                                              	this.chBuchungText,
			                                              	this.chHerkunft,
			                                              	this.chBuchNr,
			                                              	this.chKstKtr,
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
			// chKonto
			//
			this.chKonto.Text = "Konto";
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
			// chKstKtr
			//
			this.chKstKtr.Text = "Kostenstelle/-träger";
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
			// KstKontenblätterSuchPanel1
			//
			this.Controls.Add(this.gbKontenblätter);
			this.Name = "KstKontenblätterSuchPanel1";
			this.Size = new System.Drawing.Size(600, 584);
			this.gbKontenblätter.ResumeLayout(false);
			this.gbRahmendaten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		public override void SucheBeginnen()
		{
			// Uses the cost centre and year set through KstKtr and Jahr; PeriodeVon and PeriodeBis
			// must be set as well.
			SucheBeginnen(this.kst, this.jahr);
		}

		/// <summary>
		/// Runs two queries with the same WHERE clause: the first fills the grid, the second sums
		/// the period turnover, after which the yearly figures are copied from kst without another
		/// query.
		/// </summary>
		private void SucheBeginnen(FiBuModul.Kostenstelle.Kostenstelle kst, FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahr)
		{
			// A missing user ends the search silently, because the evaluation settings are read
			// per user.
			if (this.user == null)
			{	//darf nicht sein
				return;
			}
			// Without a cost centre, year and both period bounds no query is built, and the grid
			// and totals keep their previous content.
			if (kst == null || jahr == null || this.PeriodeVon == null || this.PeriodeBis == null)
			{
				return;
			}

			// Any ApplicationException from the settings lookup, the queries or the row reading
			// ends the whole refresh; fields already written by then keep their new values.
			try
			{
				// The settings are fetched on every search, so a changed evaluation area or sort
				// flag takes effect on the next call.
				AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(this.user);
				this.laStatus.Text = Sprachtools.Translate("Auswertungsbereich: {0}", einrichtung.AuswertungsBereich.Bezeichnung);

				// The aliases here (Nummer, text, stSchl, kst, ktr, VName, Name, Steuersatz) are
				// the names the reader loop asks for, so renaming one needs the same change below.
				string received = "select BuchungvorgangID, eHerkunft, bv.Nummer as Nummer, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben, dateAktDatum, bv.aBuchungsText as text, dateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, b.dateaktDatum, us.aVName as VName, us.aName as Name, bv.fpSteuersatz as Steuersatz";

				// Left joins keep a posting line when its booking has no editor, tax key or
				// matching cost record; the eTyp conditions make the kst and ktr joins match only
				// records of their own type.
				string sqlFrom = " from Buchungsvorgang bv " +
					" left join buchung b on b.BuchungID=bv.BuchungID" +
					" left join user us on b.BearbeiterID=us.UserID " +
					" left join steuerschluessel ss on bv.SteuerschluesselID=ss.SteuerschluesselID " +
					" left join kostenstelle kst on kst.KostenstelleID=bv.KostenstelleID and kst.eTyp="
					+ (int)KstKtrTyp.Kostenstelle +
					" left join kostenstelle ktr on ktr.KostenstelleID=bv.KostentraegerID and ktr.eTyp="
					+ (int)KstKtrTyp.Kostenträger +
					" left join sitzung si on b.SitzungID=si.SitzungID " +
					" left join buchungsperiode bp on si.PeriodeID=bp.PeriodeID " +
					" left join sachkonto s on bv.Konto=s.Nummer " +
					" left join kunden k on bv.Konto=k.Nummer " +
					" left join personenkonto pk on k.KontoID=pk.PersonenkontoID ";

				// The column name is built from the type: a cost centre filters on
				// bv.KostenstelleID, a cost object on bv.KostentraegerID. The join on sachkonto
				// with s.SKRNummer keeps only rows whose account is a general ledger account in
				// the configured chart of accounts.
				string sqlWhere = String.Format(" where s.SKRNummer={0} and bv.Kosten{1}ID={2}",
					FiBuParameter.GetFibuParameter().SKR.ID,
					kst.Typ == KstKtrTyp.Kostenstelle ? "stelle" : "traeger",
					kst.ID);

				// BETWEEN is inclusive, so postings in both bound periods are counted.
				sqlWhere +=" and b.PeriodeID between ";
				// The period range may be picked in either order; the smaller ID always goes first
				// so BETWEEN still matches, e.g. Von=7, Bis=3 gives "between 3 and 7". This
				// assumes period IDs rise with time.
				if (this.PeriodeVon.ID > this.PeriodeBis.ID)
				{
					sqlWhere += this.PeriodeBis.ID + " and " + this.PeriodeVon.ID;
				}
				else
				{
					sqlWhere += this.PeriodeVon.ID + " and " + this.PeriodeBis.ID;
				}

				// Journal keeps only bookings with eStapelKennzeichen 1, Stapel only those with 0;
				// any other area adds no filter.
				if (einrichtung.AuswertungsBereich == AuswertungsBereich.Journal)
				{
					sqlWhere += " and b.eStapelKennzeichen=" + 1;
				}
				else if (einrichtung.AuswertungsBereich == AuswertungsBereich.Stapel)
				{
					sqlWhere += " and b.eStapelKennzeichen=" + 0;
				}

				//Sortierung nach Belegdatum oder nach Nummerierung?
				string sqlOrder = "";
				// Without this flag no ORDER BY is added, and rows arrive in whatever order the
				// database returns them.
				if (einrichtung.SortiertBelegdatumK)
					sqlOrder = " order by dateBelegDatum";

				// The capacity of 100 is only a starting size; the list grows for larger results.
				List<ListViewItem> listViewItems = new List<ListViewItem>(100);
				// All rows are collected before the grid is touched, so the reader is disposed
				// before the display changes, and a failing read leaves the old rows in place.
				using (IDataReaderEx rdr = this.dbConn.getResultReaderEx(received + sqlFrom + sqlWhere + sqlOrder))
				{
					while (rdr.Read())
					{
						// Each row starts with one empty cell per column, so cells are addressed
						// by the column's Index and the fill order here does not matter, even when
						// the user reorders columns.
						ListViewItem item = new ListViewItem(new string[this.lvKontenblätterListView.Columns.Count]);

						// Nummer is the posting line's own number (bv.Nummer), not the booking's.
						item.SubItems[chBuchNr.Index].Text = rdr.GetInt32("Nummer").ToString();
						item.SubItems[chMonatJahr.Index].Text = String.Format("{0} / {1}", rdr.GetString("Monat"), rdr.GetString("Jahr"));
						// The account-type prefix from KontoArt is written directly in front of
						// the account number with no separator.
						item.SubItems[chKonto.Index].Text = String.Format("{0}{1}", KontoArt.GetByID(rdr.GetInt32("eKontoArtKonto")), rdr.GetString("Konto"));
						item.SubItems[chGegenkonto.Index].Text = String.Format("{0}{1}", KontoArt.GetByID(rdr.GetInt32("eKontoArtGegenKonto")), rdr.GetString("GegenKonto"));
						// The "n2" format gives two decimals with group separators in the current
						// culture, e.g. 1234.5 shows as 1,234.50 in an English culture.
						item.SubItems[chSoll.Index].Text = rdr.GetDecimal("fpUmsatzSoll").ToString("n2");
						item.SubItems[chHaben.Index].Text = rdr.GetDecimal("fpUmsatzHaben").ToString("n2");
						item.SubItems[chBuchungText.Index].Text = rdr.GetString("text");
						// Short date strings also follow the current culture.
						item.SubItems[chBelegDatum.Index].Text = rdr.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[chBuchDate.Index].Text = rdr.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[chBelegNr.Index].Text = rdr.GetString("aBelegNr1");
						item.SubItems[chBelegNr2.Index].Text = rdr.GetString("aBelegNr2");
						item.SubItems[chStSchl.Index].Text = rdr.GetString("stSchl");
						// Shows the number from the join matching the searched type; the other
						// join is null for this row's type.
						item.SubItems[chKstKtr.Index].Text = kst.Typ == KstKtrTyp.Kostenstelle ? rdr.GetString("kst") : rdr.GetString("ktr");
						// First name, a space, then last name of the booking's editor.
						item.SubItems[chErzeugt.Index].Text = String.Format("{0} {1}", rdr.GetString("VName"), rdr.GetString("Name"));
						item.SubItems[chSteuersatz.Index].Text = rdr.GetDecimal("Steuersatz").ToString("n2");
						// The stored integer is cast to Herkunft; a value without a matching
						// member shows as its number.
						item.SubItems[chHerkunft.Index].Text = ((Herkunft)rdr.GetInt32("eHerkunft")).ToString();

						// The posting-line ID is kept in Tag so later actions can find the record
						// behind a selected row.
						item.Tag = rdr.GetInt32("BuchungvorgangID");
						listViewItems.Add(item);
					}
				}
				//in Anzeige setzen
				this.lvKontenblätterListView.BeginUpdate();
				this.lvKontenblätterListView.Items.Clear();
				this.lvKontenblätterListView.Items.AddRange(listViewItems.ToArray());
				this.lvKontenblätterListView.EndUpdate();

				//letztes Element sichtbar machen
				if (lvKontenblätterListView.Items.Count > 0)
					lvKontenblätterListView.EnsureVisible(lvKontenblätterListView.Items.Count - 1);

				//Rahmendaten in Anzeige setzen
				string rahmenFrom = " from buchungsvorgang bv " +
					" left join buchung b on b.BuchungID=bv.BuchungID" +
					" left join Sachkonto s on bv.Konto=s.Nummer";

				// Reuses sqlWhere with a smaller FROM, so the sums cover the same cost centre,
				// period range and journal/batch filter as the grid; the ordering is left out of it. The
				// debit sum is negated, matching the sign of the yearly debit fields below.
				IList lst = this.dbConn.getSingleRow_Raw("select ifnull(-sum(bv.fpUmsatzSoll),0),ifnull(sum(bv.fpUmsatzHaben),0)" + rahmenFrom + sqlWhere);

				// If the aggregate row is missing or cannot be converted, the period turnover
				// shows zero instead of aborting the whole refresh.
				try
				{
					// lst[0] is the negated debit sum and lst[1] the credit sum; ifnull turns an
					// empty sum into 0. Debit lines of 100 and 50 give -150 here.
					this.tbUSAP.Betrag = Convert.ToDecimal(lst[0]);
					this.tbUHAP.Betrag = Convert.ToDecimal(lst[1]);
				}
				catch
				{
					this.tbUSAP.Betrag = 0;
					this.tbUHAP.Betrag = 0;
				}
				// Which stored totals fill "current year" and "previous year" depends on how old
				// the chosen fiscal year is. For the previous year its own figures move into the
				// "current year" row and the row before it shows zero.
				if (jahr.JahrTyp == JahrTyp.Aktuell)
				{
					// Debit totals are shown negated and each balance is credit minus debit, e.g.
					// UmsatzHabenGesamt 500 and UmsatzSollGesamt 1200 give a current balance of
					// -700.
					this.tbUSAJ.Betrag = -kst.UmsatzSollJahr; this.tbUHAJ.Betrag = kst.UmsatzHabenJahr;
					this.tbUSVJ.Betrag = -kst.UmsatzSollVorJahr; this.tbUHVJ.Betrag = kst.UmsatzHabenVorJahr;
					this.tbSaldoVorjahr.Betrag = kst.UmsatzHabenVorJahr - kst.UmsatzSollVorJahr;
					this.tbSaldoAktuell.Betrag = kst.UmsatzHabenGesamt - kst.UmsatzSollGesamt;
				}
				else if (jahr.JahrTyp == JahrTyp.Vorjahr)
				{
					// For the previous year, its own turnover moves into the current-year row, and
					// Saldo2VorJahr fills the previous-year balance.
					this.tbUSAJ.Betrag = -kst.UmsatzSollVorJahr; this.tbUHAJ.Betrag = kst.UmsatzHabenVorJahr;
					this.tbUSVJ.Betrag = 0; this.tbUHVJ.Betrag = 0;
					this.tbSaldoVorjahr.Betrag = kst.Saldo2VorJahr;
					this.tbSaldoAktuell.Betrag = kst.UmsatzHabenVorJahr - kst.UmsatzSollVorJahr;
				}
				else if (jahr.JahrTyp == JahrTyp.Vorvorjahr)
				{
					// This branch leaves tbSaldovortragAktuell unchanged, and the two branches
					// above also leave both carry-forward fields unchanged, so they keep whatever
					// value they last held.
					this.tbUSAJ.Betrag = 0; this.tbUHAJ.Betrag = 0;
					this.tbUSVJ.Betrag = 0; this.tbUHVJ.Betrag = 0;
					this.tbSaldoVortragVorjahr.Betrag = 0;
					this.tbSaldoVorjahr.Betrag = 0;
					// For the year before the previous one, only Saldo2VorJahr is shown, as the
					// current balance; all turnover fields are zero.
					this.tbSaldoAktuell.Betrag = kst.Saldo2VorJahr;
				}
				else
				{
					// Any other year type zeroes all eight turnover and balance fields, including
					// both carry-forward fields.
					this.tbUSAJ.Betrag = 0;
					this.tbUHAJ.Betrag = 0;
					this.tbUSVJ.Betrag = 0;
					this.tbUHVJ.Betrag = 0;
					this.tbSaldovortragAktuell.Betrag = 0;
					this.tbSaldoVortragVorjahr.Betrag = 0;
					this.tbSaldoVorjahr.Betrag = 0;
					this.tbSaldoAktuell.Betrag = 0;
				}
			}
			catch (ApplicationException)
			{
				// Only ApplicationException is replaced by a translated message; other exceptions
				// pass through unchanged.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
			}
		}
		#endregion

	}
}
