/*
 * Runs an ABC analysis of customers or suppliers and shows each partner's grade on one of three
 * tabs. The constructor loads the saved thresholds and evaluation choices for the partner type
 * from the WaWi setup record into the controls. Neuladen copies the control values into a
 * GeschäftspartnerABCAnalyse object through Wertezuweisen, rebuilds its temp table and binds the
 * three virtual lists to the per-grade queries, filled row by row by one shared handler. Printing
 * and applying become possible only after that run. Speichern writes the thresholds back to the
 * setup record, and closing the form deletes the temp table.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using FormularModul;
using WaWi.AbcAnalyse;
using Geschäftspartner = WaWi.Geschäftspartner;
using AuswertungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.AuswertungsArt;
using BerechnungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.BerechnungsArt;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace GeschäftspartnerModul.AbcAnalyse
{
	/// <summary>
	///		ABC-Analyse für Kunden oder Lieferanten.
	/// </summary>
	public class GeschäftspartnerAbcAnalyseForm : ZephirBaseForm
	{
		/// <summary>
		/// Holds one tab page per grade A, B and C. It is also handed to InitZephirBaseClass, and
		/// Drucken reads its selected tab to choose the grade to print.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.TabPage tabPageA;
		/// <summary>
		/// The column headers of this list are the ones whose Index values lvKunden_QueryItem uses
		/// for all three lists.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenA;
		private System.Windows.Forms.ColumnHeader chKundennummer;
		private System.Windows.Forms.ColumnHeader chKundenBez;
		private System.Windows.Forms.ColumnHeader chUmsatz;
		private System.Windows.Forms.ColumnHeader chRohertrag;
		private System.Windows.Forms.ColumnHeader chAnzBelege;
		/// <summary>
		/// Lower bound for grade A, copied into UntergrenzeA by Wertezuweisen and preloaded from
		/// the setup record for the current partner type.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAKundenAb;
		/// <summary>
		/// Copied into the analysis object's NurGeänderte flag. The list queries only see it after
		/// the next Neuladen.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurGeänderte;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBKundenAb;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabPage tabPageB;
		private System.Windows.Forms.TabPage tabPageC;
		/// <summary>
		/// The evaluation type is Umsatz when this button is checked and Rohertrag otherwise. For
		/// suppliers it is forced on and disabled.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raNachUmsatz;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raNachRohertrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private System.Windows.Forms.GroupBox groupBox5;
		private WindowsControlLibrary.BaseControls.ZephirLabel laUntergrenzeA;
		private WindowsControlLibrary.BaseControls.ZephirLabel laUntergrenzeB;
		/// <summary>
		/// Category filter. Its KategorienTyp is set per partner type in InitGeschäftspartnerTyp.
		/// </summary>
		private WindowsControlLibrary.KategorienControls.KategorienPicker ucKategorie;
		/// <summary>
		/// Both date pickers allow an empty value, and their ZephirValue goes unchanged into
		/// DatumVon and DatumBis.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenB;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenC;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		/// <summary>
		/// Supplies the apply button's icon from index 1.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Number range filter. These pickers are restricted to the current partner type, and an
		/// empty number becomes 0 in Wertezuweisen.
		/// </summary>
		private Geschäftspartner.GeschäftspartnerPicker ucKundeVon;
		private Geschäftspartner.GeschäftspartnerPicker ucKundeBis;
		private System.Windows.Forms.ColumnHeader chABC;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.GroupBox groupBox6;
		/// <summary>
		/// The three calculation types. Any change among them updates the unit labels through
		/// Berechnungsart_CheckedChanged.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raProzentGesamt;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raGesamt;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raAbsolut;
		/// <summary>
		/// Unit labels next to the two threshold boxes, switched between "%" and the euro sign.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit2;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit1;
		private System.Windows.Forms.ColumnHeader columnHeader10;

		/// <summary>
		/// Set once in InitGeschäftspartnerTyp. It selects the setup fields that are read and
		/// written, the captions, the category type and whether the Rohertrag column exists.
		/// </summary>
		private GeschäftspartnerTyp typ;
		/// <summary>
		/// The analysis object exposed as Datensatz. It carries the filter values, runs the
		/// analysis into its temp table and supplies the per-grade queries.
		/// </summary>
		private GeschäftspartnerABCAnalyse abcAnalyse;

		/// <summary>
		/// Created in the constructor rather than the designer. It starts disabled and is enabled
		/// by Neuladen only with edit rights.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buÜbernehmen;

		/// <summary>
		///		Required designer variable.
		/// </summary>
		private IContainer components;

		#region Designer-Code
		/// <summary>
		/// Disposes the components container, which owns imageList1, before the base form's own
		/// cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. It hides the base toolbar's new, edit, save, discard and delete buttons
		/// and shows print. It connects the QueryItem event of all three lists to
		/// lvKunden_QueryItem and the three calculation radio buttons to
		/// Berechnungsart_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GeschäftspartnerAbcAnalyseForm));
			this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageA = new System.Windows.Forms.TabPage();
			this.lvKundenA = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chKundennummer = new System.Windows.Forms.ColumnHeader();
			this.chKundenBez = new System.Windows.Forms.ColumnHeader();
			this.chAnzBelege = new System.Windows.Forms.ColumnHeader();
			this.chUmsatz = new System.Windows.Forms.ColumnHeader();
			this.chRohertrag = new System.Windows.Forms.ColumnHeader();
			this.chABC = new System.Windows.Forms.ColumnHeader();
			this.tabPageB = new System.Windows.Forms.TabPage();
			this.lvKundenB = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.tabPageC = new System.Windows.Forms.TabPage();
			this.lvKundenC = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.laUntergrenzeA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAKundenAb = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbNurGeänderte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbBKundenAb = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laUntergrenzeB = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laEinheit2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEinheit1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.raNachRohertrag = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raNachUmsatz = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ucKundeBis = new Geschäftspartner.GeschäftspartnerPicker();
			this.ucKundeVon = new Geschäftspartner.GeschäftspartnerPicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKategorie = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.raProzentGesamt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raGesamt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raAbsolut = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tabControl.SuspendLayout();
			this.tabPageA.SuspendLayout();
			this.tabPageB.SuspendLayout();
			this.tabPageC.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			//
			// buNeu
			//
			this.buNeu.Visible = false;
			//
			// buBearbeiten
			//
			this.buBearbeiten.Visible = false;
			//
			// buSpeichern
			//
			this.buSpeichern.Visible = false;
			//
			// buVerwerfen
			//
			this.buVerwerfen.Visible = false;
			//
			// buLöschen
			//
			this.buLöschen.Visible = false;
			//
			// buDrucken
			//
			this.buDrucken.Visible = true;
			//
			// toolBar
			//
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(792, 42);
			//
			// buAbbrechen
			//
			this.buAbbrechen.Name = "buAbbrechen";
			//
			// buOK
			//
			this.buOK.Name = "buOK";
			//
			// buErweitern
			//
			this.buErweitern.Name = "buErweitern";
			//
			// tabControl
			//
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tabPageA);
			this.tabControl.Controls.Add(this.tabPageB);
			this.tabControl.Controls.Add(this.tabPageC);
			this.tabControl.Location = new System.Drawing.Point(0, 40);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(792, 290);
			this.tabControl.TabIndex = 5;
			//
			// tabPageA
			//
			this.tabPageA.Controls.Add(this.lvKundenA);
			this.tabPageA.Location = new System.Drawing.Point(4, 24);
			this.tabPageA.Name = "tabPageA";
			this.tabPageA.Size = new System.Drawing.Size(784, 262);
			this.tabPageA.TabIndex = 0;
			//
			// lvKundenA
			//
			this.lvKundenA.AllowColumnReorder = true;
			this.lvKundenA.AllowSorting = true;
			this.lvKundenA.BackColor = System.Drawing.SystemColors.Window;
			this.lvKundenA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chKundennummer,
																						 this.chKundenBez,
																						 this.chAnzBelege,
																						 this.chUmsatz,
																						 this.chRohertrag,
																						 this.chABC});
			this.lvKundenA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKundenA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKundenA.FullRowSelect = true;
			this.lvKundenA.GridLines = true;
			this.lvKundenA.HideSelection = false;
			this.lvKundenA.Location = new System.Drawing.Point(0, 0);
			this.lvKundenA.Name = "lvKundenA";
			this.lvKundenA.Protected = false;
			this.lvKundenA.Scrolled = false;
			this.lvKundenA.Size = new System.Drawing.Size(784, 262);
			this.lvKundenA.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvKundenA.TabIndex = 0;
			this.lvKundenA.View = System.Windows.Forms.View.Details;
			this.lvKundenA.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKunden_QueryItem);
			//
			// chKundennummer
			//
			this.chKundennummer.Text = "Nummer";
			this.chKundennummer.Width = 100;
			//
			// chKundenBez
			//
			this.chKundenBez.Text = "Name";
			this.chKundenBez.Width = 250;
			//
			// chAnzBelege
			//
			this.chAnzBelege.Text = "Anz. Belege";
			this.chAnzBelege.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAnzBelege.Width = 100;
			//
			// chUmsatz
			//
			this.chUmsatz.Text = "Umsatz";
			this.chUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatz.Width = 100;
			//
			// chRohertrag
			//
			this.chRohertrag.Text = "Rohertrag";
			this.chRohertrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chRohertrag.Width = 100;
			//
			// chABC
			//
			this.chABC.Text = "ltz. ABC Stufe";
			this.chABC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chABC.Width = 90;
			//
			// tabPageB
			//
			this.tabPageB.Controls.Add(this.lvKundenB);
			this.tabPageB.Location = new System.Drawing.Point(4, 24);
			this.tabPageB.Name = "tabPageB";
			this.tabPageB.Size = new System.Drawing.Size(784, 294);
			this.tabPageB.TabIndex = 1;
			//
			// lvKundenB
			//
			this.lvKundenB.AllowColumnReorder = true;
			this.lvKundenB.AllowSorting = true;
			this.lvKundenB.BackColor = System.Drawing.SystemColors.Window;
			this.lvKundenB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2,
																						 this.columnHeader3,
																						 this.columnHeader4,
																						 this.columnHeader5,
																						 this.columnHeader11});
			this.lvKundenB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKundenB.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKundenB.FullRowSelect = true;
			this.lvKundenB.GridLines = true;
			this.lvKundenB.HideSelection = false;
			this.lvKundenB.Location = new System.Drawing.Point(0, 0);
			this.lvKundenB.Name = "lvKundenB";
			this.lvKundenB.Protected = false;
			this.lvKundenB.Scrolled = false;
			this.lvKundenB.Size = new System.Drawing.Size(784, 294);
			this.lvKundenB.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvKundenB.TabIndex = 1;
			this.lvKundenB.View = System.Windows.Forms.View.Details;
			this.lvKundenB.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKunden_QueryItem);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Nummer";
			this.columnHeader1.Width = 100;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "Name";
			this.columnHeader2.Width = 250;
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "Anz. Belege";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Width = 100;
			//
			// columnHeader4
			//
			this.columnHeader4.Text = "Umsatz";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 100;
			//
			// columnHeader5
			//
			this.columnHeader5.Text = "Rohertrag";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 100;
			//
			// columnHeader11
			//
			this.columnHeader11.Text = "ltz. ABC Stufe";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader11.Width = 90;
			//
			// tabPageC
			//
			this.tabPageC.Controls.Add(this.lvKundenC);
			this.tabPageC.Location = new System.Drawing.Point(4, 24);
			this.tabPageC.Name = "tabPageC";
			this.tabPageC.Size = new System.Drawing.Size(784, 294);
			this.tabPageC.TabIndex = 2;
			//
			// lvKundenC
			//
			this.lvKundenC.AllowColumnReorder = true;
			this.lvKundenC.AllowSorting = true;
			this.lvKundenC.BackColor = System.Drawing.SystemColors.Window;
			this.lvKundenC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader6,
																						 this.columnHeader7,
																						 this.columnHeader8,
																						 this.columnHeader9,
																						 this.columnHeader10,
																						 this.columnHeader12});
			this.lvKundenC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKundenC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKundenC.FullRowSelect = true;
			this.lvKundenC.GridLines = true;
			this.lvKundenC.HideSelection = false;
			this.lvKundenC.Location = new System.Drawing.Point(0, 0);
			this.lvKundenC.Name = "lvKundenC";
			this.lvKundenC.Protected = false;
			this.lvKundenC.Scrolled = false;
			this.lvKundenC.Size = new System.Drawing.Size(784, 294);
			this.lvKundenC.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvKundenC.TabIndex = 1;
			this.lvKundenC.View = System.Windows.Forms.View.Details;
			this.lvKundenC.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKunden_QueryItem);
			//
			// columnHeader6
			//
			this.columnHeader6.Text = "Nummer";
			this.columnHeader6.Width = 100;
			//
			// columnHeader7
			//
			this.columnHeader7.Text = "Name";
			this.columnHeader7.Width = 250;
			//
			// columnHeader8
			//
			this.columnHeader8.Text = "Anz. Belege";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 100;
			//
			// columnHeader9
			//
			this.columnHeader9.Text = "Umsatz";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Width = 100;
			//
			// columnHeader10
			//
			this.columnHeader10.Text = "Rohertrag";
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader10.Width = 100;
			//
			// columnHeader12
			//
			this.columnHeader12.Text = "ltz. ABC Stufe";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader12.Width = 90;
			//
			// laUntergrenzeA
			//
			this.laUntergrenzeA.Location = new System.Drawing.Point(16, 24);
			this.laUntergrenzeA.Name = "laUntergrenzeA";
			this.laUntergrenzeA.Size = new System.Drawing.Size(128, 23);
			this.laUntergrenzeA.TabIndex = 1;
			this.laUntergrenzeA.Text = "<Kunden A ab>";
			//
			// tbAKundenAb
			//
			this.tbAKundenAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbAKundenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAKundenAb.Format = "n2";
			this.tbAKundenAb.Location = new System.Drawing.Point(144, 24);
			this.tbAKundenAb.MaxLength = 19;
			this.tbAKundenAb.MaxValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328, 
																		 0,
																		 65536});
			this.tbAKundenAb.MinValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328, 
																		 0,
																		 -2147418112});
			this.tbAKundenAb.Name = "tbAKundenAb";
			this.tbAKundenAb.Protected = false;
			this.tbAKundenAb.TabForwardHandling = true;
			this.tbAKundenAb.TabIndex = 2;
			this.tbAKundenAb.Text = "0,00";
			this.tbAKundenAb.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			//
			// cbNurGeänderte
			//
			this.cbNurGeänderte.Location = new System.Drawing.Point(16, 16);
			this.cbNurGeänderte.Name = "cbNurGeänderte";
			this.cbNurGeänderte.Protected = false;
			this.cbNurGeänderte.Size = new System.Drawing.Size(160, 24);
			this.cbNurGeänderte.TabIndex = 3;
			this.cbNurGeänderte.Text = "nur Geänderte anzeigen";
			//
			// dateVon
			//
			this.dateVon.AllowEmpty = true;
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(80, 24);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Protected = false;
			this.dateVon.Size = new System.Drawing.Size(87, 20);
			this.dateVon.TabIndex = 4;
			//
			// tbBKundenAb
			//
			this.tbBKundenAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbBKundenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBKundenAb.Format = "n2";
			this.tbBKundenAb.Location = new System.Drawing.Point(144, 48);
			this.tbBKundenAb.MaxLength = 19;
			this.tbBKundenAb.MaxValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328, 
																		 0,
																		 65536});
			this.tbBKundenAb.MinValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328, 
																		 0,
																		 -2147418112});
			this.tbBKundenAb.Name = "tbBKundenAb";
			this.tbBKundenAb.Protected = false;
			this.tbBKundenAb.TabForwardHandling = true;
			this.tbBKundenAb.TabIndex = 6;
			this.tbBKundenAb.Text = "0,00";
			this.tbBKundenAb.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			//
			// laUntergrenzeB
			//
			this.laUntergrenzeB.Location = new System.Drawing.Point(16, 48);
			this.laUntergrenzeB.Name = "laUntergrenzeB";
			this.laUntergrenzeB.Size = new System.Drawing.Size(128, 23);
			this.laUntergrenzeB.TabIndex = 5;
			this.laUntergrenzeB.Text = "<Kunden B ab>";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(176, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "bis";
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "von";
			//
			// dateBis
			//
			this.dateBis.AllowEmpty = true;
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(208, 24);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Protected = false;
			this.dateBis.Size = new System.Drawing.Size(87, 20);
			this.dateBis.TabIndex = 9;
			//
			// groupBox1
			//
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.laEinheit2);
			this.groupBox1.Controls.Add(this.laEinheit1);
			this.groupBox1.Controls.Add(this.tbAKundenAb);
			this.groupBox1.Controls.Add(this.laUntergrenzeA);
			this.groupBox1.Controls.Add(this.tbBKundenAb);
			this.groupBox1.Controls.Add(this.laUntergrenzeB);
			this.groupBox1.Location = new System.Drawing.Point(0, 152);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 80);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Umsatzanalyse";
			//
			// laEinheit2
			//
			this.laEinheit2.Location = new System.Drawing.Point(248, 48);
			this.laEinheit2.Name = "laEinheit2";
			this.laEinheit2.Size = new System.Drawing.Size(24, 23);
			this.laEinheit2.TabIndex = 8;
			this.laEinheit2.Text = "%";
			//
			// laEinheit1
			//
			this.laEinheit1.Location = new System.Drawing.Point(248, 24);
			this.laEinheit1.Name = "laEinheit1";
			this.laEinheit1.Size = new System.Drawing.Size(24, 23);
			this.laEinheit1.TabIndex = 7;
			this.laEinheit1.Text = "%";
			//
			// raNachRohertrag
			//
			this.raNachRohertrag.Location = new System.Drawing.Point(136, 16);
			this.raNachRohertrag.Name = "raNachRohertrag";
			this.raNachRohertrag.Protected = false;
			this.raNachRohertrag.Size = new System.Drawing.Size(128, 24);
			this.raNachRohertrag.TabIndex = 11;
			this.raNachRohertrag.Text = "Nach Rohertrag";
			//
			// raNachUmsatz
			//
			this.raNachUmsatz.Checked = true;
			this.raNachUmsatz.Location = new System.Drawing.Point(24, 16);
			this.raNachUmsatz.Name = "raNachUmsatz";
			this.raNachUmsatz.Protected = false;
			this.raNachUmsatz.TabIndex = 10;
			this.raNachUmsatz.TabStop = true;
			this.raNachUmsatz.Text = "Nach Umsatz";
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 13;
			this.label5.Text = "Kategorie";
			//
			// groupBox2
			//
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.ucKundeBis);
			this.groupBox2.Controls.Add(this.ucKundeVon);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.ucKategorie);
			this.groupBox2.Location = new System.Drawing.Point(384, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 80);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Auswahl";
			//
			// ucKundeBis
			//
			this.ucKundeBis.AllowEmpty = true;
			this.ucKundeBis.Ansprechpartner = null;
			this.ucKundeBis.BezeichnungVisible = false;
			this.ucKundeBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucKundeBis.Geschäftspartner = null;
			this.ucKundeBis.GeschäftspartnerÄnderbar = true;
			this.ucKundeBis.GeschäftspartnerTyp = null;
			this.ucKundeBis.Location = new System.Drawing.Point(208, 48);
			this.ucKundeBis.Name = "ucKundeBis";
			this.ucKundeBis.Nummer = "";
			this.ucKundeBis.NummerValidieren = false;
			this.ucKundeBis.Protected = false;
			this.ucKundeBis.Size = new System.Drawing.Size(72, 20);
			this.ucKundeBis.TabIndex = 28;
			this.ucKundeBis.Typ = null;
			//
			// ucKundeVon
			//
			this.ucKundeVon.AllowEmpty = true;
			this.ucKundeVon.Ansprechpartner = null;
			this.ucKundeVon.BezeichnungVisible = false;
			this.ucKundeVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucKundeVon.Geschäftspartner = null;
			this.ucKundeVon.GeschäftspartnerÄnderbar = true;
			this.ucKundeVon.GeschäftspartnerTyp = null;
			this.ucKundeVon.Location = new System.Drawing.Point(80, 48);
			this.ucKundeVon.Name = "ucKundeVon";
			this.ucKundeVon.Nummer = "";
			this.ucKundeVon.NummerValidieren = false;
			this.ucKundeVon.Protected = false;
			this.ucKundeVon.Size = new System.Drawing.Size(72, 20);
			this.ucKundeVon.TabIndex = 27;
			this.ucKundeVon.Typ = null;
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(176, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 16);
			this.label7.TabIndex = 24;
			this.label7.Text = "bis";
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(8, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 16;
			this.label6.Text = "Nummer";
			//
			// ucKategorie
			//
			this.ucKategorie.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucKategorie.KategorienTyp = WindowsControlLibrary.KategorienControls.KategorienTyp.None;
			this.ucKategorie.Location = new System.Drawing.Point(80, 24);
			this.ucKategorie.Name = "ucKategorie";
			this.ucKategorie.Protected = false;
			this.ucKategorie.Size = new System.Drawing.Size(256, 20);
			this.ucKategorie.TabIndex = 12;
			//
			// groupBox3
			//
			this.groupBox3.Controls.Add(this.raNachUmsatz);
			this.groupBox3.Controls.Add(this.raNachRohertrag);
			this.groupBox3.Location = new System.Drawing.Point(0, 56);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(384, 48);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Auswertung";
			//
			// groupBox4
			//
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.dateVon);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.dateBis);
			this.groupBox4.Location = new System.Drawing.Point(384, 56);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(400, 96);
			this.groupBox4.TabIndex = 25;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Betrachtungszeitraum";
			//
			// groupBox5
			//
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.tabControl);
			this.groupBox5.Controls.Add(this.cbNurGeänderte);
			this.groupBox5.Location = new System.Drawing.Point(0, 232);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(792, 336);
			this.groupBox5.TabIndex = 26;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Ergebnis";
			//
			// imageList1
			//
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			//
			// groupBox6
			//
			this.groupBox6.Controls.Add(this.raAbsolut);
			this.groupBox6.Controls.Add(this.raProzentGesamt);
			this.groupBox6.Controls.Add(this.raGesamt);
			this.groupBox6.Location = new System.Drawing.Point(0, 104);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(384, 48);
			this.groupBox6.TabIndex = 46;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Berechnung";
			//
			// raProzentGesamt
			//
			this.raProzentGesamt.Checked = true;
			this.raProzentGesamt.Location = new System.Drawing.Point(24, 16);
			this.raProzentGesamt.Name = "raProzentGesamt";
			this.raProzentGesamt.Protected = false;
			this.raProzentGesamt.Size = new System.Drawing.Size(128, 24);
			this.raProzentGesamt.TabIndex = 10;
			this.raProzentGesamt.TabStop = true;
			this.raProzentGesamt.Text = "Prozentual Gesamt";
			this.raProzentGesamt.CheckedChanged += new System.EventHandler(this.Berechnungsart_CheckedChanged);
			//
			// raGesamt
			//
			this.raGesamt.Location = new System.Drawing.Point(176, 16);
			this.raGesamt.Name = "raGesamt";
			this.raGesamt.Protected = false;
			this.raGesamt.Size = new System.Drawing.Size(112, 24);
			this.raGesamt.TabIndex = 11;
			this.raGesamt.Text = "Gesamt";
			this.raGesamt.CheckedChanged += new System.EventHandler(this.Berechnungsart_CheckedChanged);
			//
			// raAbsolut
			//
			this.raAbsolut.Location = new System.Drawing.Point(304, 16);
			this.raAbsolut.Name = "raAbsolut";
			this.raAbsolut.Protected = false;
			this.raAbsolut.Size = new System.Drawing.Size(72, 24);
			this.raAbsolut.TabIndex = 12;
			this.raAbsolut.Text = "Absolut";
			this.raAbsolut.CheckedChanged += new System.EventHandler(this.Berechnungsart_CheckedChanged);
			//
			// GeschäftspartnerAbcAnalyseForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Name = "GeschäftspartnerAbcAnalyseForm";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox4, 0);
			this.Controls.SetChildIndex(this.groupBox5, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.groupBox6, 0);
			this.tabControl.ResumeLayout(false);
			this.tabPageA.ResumeLayout(false);
			this.tabPageB.ResumeLayout(false);
			this.tabPageC.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Accepts only customer or supplier types. The base receives the ABC licence type and a
		/// code string that differs between customers and all other types.
		/// </summary>
		public GeschäftspartnerAbcAnalyseForm(FiBuModul.Base.GeschäftspartnerTyp typ) : 
			base(LizenzTyp.ABCAnalyse, typ == GeschäftspartnerTyp.Kunde ? "10" : "08")
		{
			InitializeComponent();

			buRefresh.Visible = true;
			// Editing mode is switched on directly in the constructor, so the filter and threshold
			// controls can be used right away without an edit step.
			this.InitZephirBaseClass(null, tabControl, false);

			// Must run before the setup values are loaded, because the branch below reads
			// this.typ. An invalid type throws here and the form is never finished.
			InitGeschäftspartnerTyp(typ);

			buÜbernehmen = new System.Windows.Forms.ToolBarButton("Einfügen");
			buÜbernehmen.ToolTipText = Sprachtools.Translate("Übernimmt Kennzahlen in die Geschäftspartner");
			// The icon is added to the toolbar's image list, and the returned index links it to
			// the new button.
			buÜbernehmen.ImageIndex = this.AddImageToImageList(imageList1.Images[1]);
			// Inserting at position 2 places the apply button among the base toolbar buttons
			// rather than at the end.
			toolBar.Buttons.Insert(2, buÜbernehmen);

			abcAnalyse = new GeschäftspartnerABCAnalyse();

			// One setup record holds separate customer and supplier defaults. The branch picks the
			// set that matches typ.
			WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			if (this.typ == GeschäftspartnerTyp.Kunde)
			{
				tbAKundenAb.Value = einrichtung.KundenUntergrenzeA;
				tbBKundenAb.Value = einrichtung.KundenUntergrenzeB;

				// The inner assignment checks Umsatz only when the saved setting is Umsatz. The
				// outer one checks Rohertrag in every other case, so exactly one of the two is
				// selected.
				raNachRohertrag.Checked = ! (raNachUmsatz.Checked = (einrichtung.KundenAuswertungsArt == AuswertungsArt.Umsatz));
				
				// If the saved calculation type matches none of the three cases, no button is set
				// here and the designer default "Prozentual Gesamt" remains checked.
				if (einrichtung.KundenBerechnungsArt == BerechnungsArt.ProzentualGesamtumsatz)
				{
					raProzentGesamt.Checked = true;
				}
				else if (einrichtung.KundenBerechnungsArt == BerechnungsArt.VomGesamtumsatz)
				{
					raGesamt.Checked = true;
				}
				else if (einrichtung.KundenBerechnungsArt == BerechnungsArt.EinfacherUmsatzvergleich)
				{
					raAbsolut.Checked = true;
				}				
			}
			else
			{
				// Supplier defaults. Rohertrag is hidden for suppliers, but the saved evaluation
				// type is still applied to the radio pair.
				tbAKundenAb.Value = einrichtung.LieferantenUntergrenzeA;
				tbBKundenAb.Value = einrichtung.LieferantenUntergrenzeB;
				
				raNachRohertrag.Checked = ! (raNachUmsatz.Checked = (einrichtung.LieferantenAuswertungsArt == AuswertungsArt.Umsatz));

				if (einrichtung.LieferantenBerechnungsArt == BerechnungsArt.ProzentualGesamtumsatz)
				{
					raProzentGesamt.Checked = true;
				}
				else if (einrichtung.LieferantenBerechnungsArt == BerechnungsArt.VomGesamtumsatz)
				{
					raGesamt.Checked = true;
				}
				else if (einrichtung.LieferantenBerechnungsArt == BerechnungsArt.EinfacherUmsatzvergleich)
				{
					raAbsolut.Checked = true;
				}
			}

			// Only the two threshold boxes are registered with the base change handling. The date,
			// number, category and radio controls are not.
			ChangedHandlerInstallieren(tbAKundenAb);
			ChangedHandlerInstallieren(tbBKundenAb);

			Editiermodus(true);

			// Printing and applying are allowed only after Neuladen has run a successful analysis.
			// Before that, the temp table holds no results for this form.
			buÜbernehmen.Enabled = false;
			buDrucken.Enabled = false;
		}

		/// <summary>
		/// The empty override keeps the enabled state of print and apply under the control of the
		/// constructor and Neuladen alone.
		/// </summary>
		protected override void UpdateButtons()
		{
			// wird nur in der Basisklasse gebraucht
		}

		private void InitGeschäftspartnerTyp(GeschäftspartnerTyp typ)
		{
			// Only customers and suppliers can be analysed. Any other type is rejected before any
			// control is labelled.
			if (typ != GeschäftspartnerTyp.Kunde && typ != GeschäftspartnerTyp.Lieferant)
			{
				throw new ArgumentException(Sprachtools.Translate("Übergeben Sie einen gültigen GeschäftspartnerTyp"), Sprachtools.Translate("typ"));
			}
			// Stored before any caption is set, so every later use in this form sees the validated
			// type.
			this.typ = typ;
			
			// Tab captions combine the type's plural with the grade letter, for example "{Plural}
			// A".
			tabPageA.Text = Sprachtools.Translate("{0} A", typ.Plural);
			tabPageB.Text = Sprachtools.Translate("{0} B", typ.Plural);
			tabPageC.Text = Sprachtools.Translate("{0} C", typ.Plural);

            this.Text = Sprachtools.Translate("{0} ABC Analyse", typ.Plural);

			laUntergrenzeA.Text = Sprachtools.Translate("{0} A ab", typ.Plural);
			laUntergrenzeB.Text = Sprachtools.Translate("{0} B ab", typ.Plural);

			// Limits the number pickers to partners of the analysed type.
			ucKundeVon.GeschäftspartnerTyp = typ;
			ucKundeBis.GeschäftspartnerTyp = typ;

			// Für Lieferanten keine Möglichkeit Rohertrag anzuzeigen.
			if (typ == GeschäftspartnerTyp.Lieferant)
			{
				ucKategorie.KategorienTyp = KategorienTyp.LieferantenKategorien;
				// Suppliers are always evaluated by revenue, so the choice is fixed and disabled.
				raNachRohertrag.Visible = false;
				raNachUmsatz.Checked = true;
				this.raNachUmsatz.Enabled = false;

				// The index is read once, before any removal. The three lists share the same
				// column layout, so this one index removes the Rohertrag column from each of them.
				int headerIndex = chRohertrag.Index;
				// Once the header is removed, chRohertrag.Index becomes -1. lvKunden_QueryItem
				// checks for this value to skip the Rohertrag cell for suppliers.
				this.lvKundenA.Columns.RemoveAt(headerIndex);
				this.lvKundenB.Columns.RemoveAt(headerIndex);
				this.lvKundenC.Columns.RemoveAt(headerIndex);
			}
			else
			{
				// Customers keep the Rohertrag column and radio button and only need their own
				// category tree.
				ucKategorie.KategorienTyp = KategorienTyp.KundenKategorien;
			}
		}

		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick (e);
			// The base class handles its own buttons first. Only the added apply button is handled
			// here.
			if (e.Button == this.buÜbernehmen)
			{
				Übernehmen();
			}
		}

		/// <summary>
		/// Speicherabfrage reads Modified from this object to decide whether to ask about saving.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return abcAnalyse;
			}
		}

		/// <summary>
		/// Writes the analysis grades into the partner master records. Without edit rights it
		/// returns silently. Cancel in the dialog leaves everything unchanged.
		/// </summary>
		public void Übernehmen() 
		{
			// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
			if (!PermSet.Edit)
				return;
			if (MessageBox.Show(Sprachtools.Translate("Sollen die Klassifikationsmerkmale in den {0}stamm übernommen werden?", typ.Plural),
				Sprachtools.Translate("Merkmale übernehmen?"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
			{
				// Uses the shared progress dialog instance, not the static ProgressDialogAsync
				// used by Neuladen.
				ProgressDialogAsyncNew.Instance.StartProgressbar( null, "Klassifikationsmerkmale werden übernommen..." );
				try
				{
					// The grades are written to the partner records only after the user confirms.
					// The finally block closes the progress bar even if writing fails.
					abcAnalyse.Übernehmen();
				}
				finally
				{
					ProgressDialogAsyncNew.Instance.DisposeProgressbar();    
				}
			}
		}

		/// <summary>
		/// Returns true when the form may close and false to keep it open.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			// Only a modified analysis triggers the question, and only with the mask's right (licence and
			// role, as its Einfügen). Otherwise closing goes ahead without asking or storing.
			if (Datensatz != null && Datensatz.Modified && PermSet.Edit)
			{
				DialogResult ret = MessageBox.Show(Sprachtools.Translate("Wollen Sie die ABC Kennzahlen für die nächste Analyse abspeichern?"),
					Sprachtools.Translate("Speichern"),
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				switch (ret)
				{
					case DialogResult.Yes:
						// A failed save returns false, so the form stays open just as with Cancel.
						return Speichern();
					case DialogResult.No:
						// Verwerfen is empty, so choosing No just closes without storing anything.
						Verwerfen();
						return true;
					case DialogResult.Cancel:
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// There is nothing to roll back here. Neither the controls nor the analysis object are
		/// reset.
		/// </summary>
		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// All other keys go to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Escape closes the form directly instead of being handled by the base class.
			if (keyData == System.Windows.Forms.Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Saves the current thresholds and evaluation choices as defaults, then saves the analysis
		/// object. Any exception is reported, and the method returns false so the caller keeps the
		/// form open.
		/// </summary>
		protected override bool Speichern()
		{
			try
			{
                WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
                // Puts the setup record into edit mode before any field is assigned. The finally
                // block below always leaves that mode, whether the save succeeds or fails.
                einrichtung.QueryEditmode();
				try
				{
				// The values are copied from the controls only after the setup record is in edit
				// mode. The thresholds and types then go into both the setup record and the
				// analysis object.
				Wertezuweisen();
				if (typ == GeschäftspartnerTyp.Kunde)
				{
					einrichtung.KundenUntergrenzeA = abcAnalyse.UntergrenzeA;
					einrichtung.KundenUntergrenzeB = abcAnalyse.UntergrenzeB;
					einrichtung.KundenAuswertungsArt = abcAnalyse.AuswertungsArt;
					einrichtung.KundenBerechnungsArt = abcAnalyse.BerechnungsArt;
				}
				else
				{
					einrichtung.LieferantenUntergrenzeA = abcAnalyse.UntergrenzeA;
					einrichtung.LieferantenUntergrenzeB = abcAnalyse.UntergrenzeB;
					einrichtung.LieferantenAuswertungsArt = abcAnalyse.AuswertungsArt;
					einrichtung.LieferantenBerechnungsArt = abcAnalyse.BerechnungsArt;
				}
				// The defaults are stored for customers or suppliers depending on typ, so each
				// partner type keeps its own thresholds for the next analysis.
				einrichtung.Save();
				}
				finally
				{
					einrichtung.LeaveEditmode();
				}

				// Runs only after the setup record was saved. If that save throws, the analysis
				// object is not saved either.
				abcAnalyse.Save();

				return true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// Reads the rows of the currently selected grade into an in-memory DataSet named
		/// "abcanalyse" and opens it in a print preview. It relies on the temp table that the last
		/// Neuladen built.
		/// </summary>
		protected override void Drucken()
		{
			ArrayList formParams = new ArrayList();

			// Passed to the report as 1 for suppliers and 0 for customers.
			formParams.Add(new FormParam("isLieferantenAnalyse", typ == GeschäftspartnerTyp.Lieferant ? 1 : 0));

			DataSet dataSet = new DataSet("abcanalyse");
			DataTable dataTable = new DataTable("abcanalyse");
			dataTable.Columns.Add("nummer", typeof(int));
			dataTable.Columns.Add("abez", typeof(string));
			dataTable.Columns.Add("umsatz", typeof(decimal));
			dataTable.Columns.Add("rohertrag", typeof(decimal));
			dataTable.Columns.Add("anzBelege", typeof(int));
			dataTable.Columns.Add("abc", typeof(string));
			dataSet.Tables.Add(dataTable);

			// Any tab other than A or B prints grade C.
			char abc;
			if (tabControl.SelectedTab == tabPageA)
			{
				abc = 'A';
			}
			else if (tabControl.SelectedTab == tabPageB)
			{
				abc = 'B';
			}
			else
			{
				abc = 'C';
			}
			// Rows are sorted descending by the same criterion the lists use, so the printout
			// starts with the largest partner.
			string query = abcAnalyse.GetQuery(abc) + " order by " + abcAnalyse.SortCriteria() + " desc";

			// The reader is disposed by the using block once every row has been copied.
			using (DataReaderEx record = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (record.Read())
				{
					DataRow dataRow = dataTable.NewRow();
					// Columns are read by name from the grade query and renamed into the report's
					// column names, for example aFirm1 to abez and oldAbc to abc.
					dataRow["nummer"] = record.GetInt32("nummer");
					dataRow["abez"] = record.GetString("aFirm1");
					dataRow["umsatz"] = record.GetDecimal("umsatz");
					// Suppliers have no gross profit, so the rohertrag cell stays DBNull for them.
					if (typ != GeschäftspartnerTyp.Lieferant)
					{
                        dataRow["rohertrag"] = record.GetDecimal("rohgewinn");    
					}
					dataRow["anzBelege"] = record.GetInt32("anzahlBelege");
					dataRow["abc"] = record.GetString("oldAbc");
					dataTable.Rows.Add(dataRow);
				}
			}
			// Opened as an MDI child of this form.
			PreviewForm formPreview = new PreviewForm(User.Current, 8, 1, 5, 0, formParams, dataSet);
			MdiHelper.AddChild(formPreview, this);
		}

		/// <summary>
		/// Werte in das Analyse-Objekt schreiben
		/// </summary>
		private void Wertezuweisen()
		{
			// Runs before any value is read.
			ValidateAllControls(this);

			abcAnalyse.NurGeänderte = cbNurGeänderte.Checked;
			abcAnalyse.GeschäftspartnerTyp = typ;
			abcAnalyse.AuswertungsArt = raNachUmsatz.Checked ? AuswertungsArt.Umsatz : AuswertungsArt.Rohertrag;
			// The three radio buttons map to the three calculation types. If neither of the first
			// two is checked, the simple comparison is used.
			abcAnalyse.BerechnungsArt = raProzentGesamt.Checked ? BerechnungsArt.ProzentualGesamtumsatz : (raGesamt.Checked ? BerechnungsArt.VomGesamtumsatz : BerechnungsArt.EinfacherUmsatzvergleich);
			// Empty pickers are passed as their ZephirValue without any replacement value.
			abcAnalyse.DatumVon = dateVon.ZephirValue;
			abcAnalyse.DatumBis = dateBis.ZephirValue;
			// An empty number field becomes 0, which is passed on as the range bound. A
			// non-numeric entry makes int.Parse throw, and Neuladen or Speichern reports that
			// exception.
			abcAnalyse.NummerVon = (ucKundeVon.Nummer == "") ? 0 : int.Parse(ucKundeVon.Nummer);
			abcAnalyse.NummerBis = (ucKundeBis.Nummer == "") ? 0 : int.Parse(ucKundeBis.Nummer);

			//leerer Datensatz wird nicht akzeptiert, daher explizit null setzen, ohne ID
			if (ucKategorie.Kategorie == null || ucKategorie.Kategorie.KategorienID == ucKategorie.Kategorie.Root)
			{
				// Selecting the root category counts the same as selecting no category.
				abcAnalyse.Kategorie = null;
			}
			else
			{
				abcAnalyse.Kategorie = ucKategorie.Kategorie;
			}

			// The thresholds are taken as entered. Depending on the calculation type they are
			// percentages or currency amounts, as shown by laEinheit1 and laEinheit2.
			abcAnalyse.UntergrenzeA = tbAKundenAb.Value;
			abcAnalyse.UntergrenzeB = tbBKundenAb.Value;
		}

		/// <summary>
		/// Runs the whole analysis. The steps are: assign the values, clear the temp table,
		/// compute, then bind each list with its preset sort column and grade query. The lists load
		/// in blocks of 500 keyed by KundenID.
		/// </summary>
		protected override void Neuladen()
		{
			try
			{
				this.Wertezuweisen();

				// Started only after Wertezuweisen, so a validation or parse error never opens the
				// progress bar.
				ProgressDialogAsync.StartProgressbar( this, Sprachtools.Translate("Liste wird geladen...") );

				// erst muss alles berechnet werden. Danach wird ausgewertet nach den eingestellten Kriterien.
				// vorher muss erst die TempTable gelöscht werden, sonst ist die Abfrage falsch!
				abcAnalyse.DeleteTempTable();
				abcAnalyse.AnalyseDurchführen();

				//ListView Sortierung voreinstellen. Nach welchem Kriterien soll es analysiert werden.
				lvKundenA.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				// Each list runs its group's query from the temp table filled by
				// AnalyseDurchführen. That is why the analysis has to finish before Init is
				// called.
				lvKundenA.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('A'), "KundenID", 500);

				//ListView Sortierung voreinstellen. Nach welchem Kriterien soll es analysiert werden.
				lvKundenB.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				lvKundenB.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('B'), "KundenID", 500);

				//ListView Sortierung voreinstellen. Nach welchem Kriterien soll es analysiert werden.
				lvKundenC.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				lvKundenC.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('C'), "KundenID", 500);

				// These buttons are enabled only when the whole analysis succeeded. After an
				// exception they stay as they were. Einfügen stores: only with the right Übernehmen asks.
				buÜbernehmen.Enabled = PermSet.Edit;
				buDrucken.Enabled = true;

				ProgressDialogAsync.DisposeProgressbar();
			}
			catch (Exception ex)
			{
				// The progress bar must also be closed on failure, or it would stay open over the
				// form.
				ProgressDialogAsync.DisposeProgressbar();
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Runs for every close, including Escape and the save dialog path.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// The temp table is deleted after the base close handling, so the results stay
			// available until the form is closed.
			base.OnClosed(e);
			// aufräumen
			abcAnalyse.DeleteTempTable();
		}

		/// <summary>
		/// Called for each row the virtual lists request. Amounts use the currency decimal count
		/// from the setup. With a count of 2 the format is "n2", so 1234.5 is shown with group
		/// separators and two decimals.
		/// </summary>
		private void lvKunden_QueryItem(System.Windows.Forms.ListViewItem lvi, DatabaseLibrary.DataRecordEx dr)
		{
			// chKundennummer, chKundenBez and the other headers belong to list A. This handler is
			// shared with lists B and C and uses their indexes there, which relies on all three
			// lists keeping the same column order.
			lvi.SubItems[chKundennummer.Index].Text = dr.GetInt32("Nummer").ToString();
			lvi.SubItems[chKundenBez.Index].Text = dr.GetString("aFirm1");
			lvi.SubItems[chAnzBelege.Index].Text = dr.GetInt32("AnzahlBelege").ToString();
			// The index is -1 only for suppliers, whose Rohertrag column was removed in
			// InitGeschäftspartnerTyp.
			if (chRohertrag.Index != -1)
			{
				lvi.SubItems[chRohertrag.Index].Text = dr.GetDecimal("Rohgewinn").ToString("n"+ ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
			}
			lvi.SubItems[chUmsatz.Index].Text = dr.GetDecimal("Umsatz").ToString("n" + ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
			// oldabc holds the grade stored before this run, which the column caption marks as the
			// last ABC grade.
			lvi.SubItems[chABC.Index].Text = dr.GetString("oldabc");
		}

		/// <summary>
		/// Registered on all three radio buttons, so it also fires for the button that becomes
		/// unchecked. Reading raProzentGesamt directly gives the same result either way.
		/// </summary>
		private void Berechnungsart_CheckedChanged(object sender, EventArgs e)
		{
			// Only "Prozentual Gesamt" uses percentages. Both other calculation types compare
			// currency amounts, so the unit label switches to the euro sign.
			laEinheit1.Text = raProzentGesamt.Checked ? "%" : "\u20AC";
			laEinheit2.Text = raProzentGesamt.Checked ? "%" : "\u20AC";
		}
	}
}
