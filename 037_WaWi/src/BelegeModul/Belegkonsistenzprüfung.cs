/*
 * Runs a consistency check over the documents in the einkaufbeleg table on a background thread and
 * lists the inconsistent ones in this window. TestBeginnen copies the user's settings into fields,
 * counts the matching rows for the progress bar and starts WorkerStarten. The worker loads
 * documents in blocks of 1000, can convert foreign-currency documents and repair simple errors,
 * and tallies the results in volatile counters. Each result is passed to the UI thread through
 * BeginInvoke into Advance, which keeps inconsistent documents in itemlist and shows those that
 * pass the error-type filters. The ManualResetEvent signal pauses the worker between documents,
 * shouldStop ends it, and WorkerFertig restores the UI and shows a summary report.
 */
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Threading;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WindowsControlLibrary.Misc;
using EinkaufsModul = WaWi.Belege.Einkauf;
using VerkaufsModul = WaWi.Belege.Verkauf;

namespace BelegeModul
{
	public class Belegkonsistenzprüfung : WindowsControlLibrary.Base.ZephirBaseWindow
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.ZephirToolBar toolBar;
		private System.Windows.Forms.ToolBarButton buHilfe;
		private System.Windows.Forms.ToolBarButton buBeenden;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbGeprüfte;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbInkonsistente;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBelege;
		private System.Windows.Forms.ToolBarButton buStarten;
		private System.Windows.Forms.ToolBarButton buAbbrechen;
		private System.Windows.Forms.ToolBarButton buAnzeigen;
		private System.Windows.Forms.ToolBarButton buInfo;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProzentToleranz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDecklabel;
		private WindowsControlLibrary.BaseControls.ZephirLabel laToleranz;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private System.Windows.Forms.ColumnHeader chGesamtwert;
		private System.Windows.Forms.ColumnHeader chPositionen;
		private System.Windows.Forms.ColumnHeader chSteuern;
		private System.Windows.Forms.ColumnHeader chBruttoNetto;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chBelegTyp;
		private System.Windows.Forms.ToolBarButton buDmZuEuro;
		private System.Windows.Forms.ColumnHeader chFremdwährung;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAutomatischUmrechnen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private System.Windows.Forms.Panel controlPanel;
		private System.Windows.Forms.ToolBarButton buReparieren;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRundungsfehlerReparieren;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRohertragsfehlerReparieren;
		private System.Windows.Forms.ColumnHeader chRepariert;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.TabPage tabPageInkonsistent;
		private System.Windows.Forms.TabPage tabPageFehler;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbFehler;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRohertragsfehlerAnzeigen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRundungsfehlerAnzeigen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAndereFehlerAnzeigen;
		private System.Windows.Forms.ToolBarButton buDrucken;
		/// <summary>
		/// Date bounds copied from the pickers when a test starts; a null bound adds no condition
		/// in Cond.
		/// </summary>
		private ZephirDate vonDate, bisDate;

		// Shared variables for the watch dog thread
		private bool prüfungLäuft, automatischUmrechnen, rohertragsfehlerAutoReparatur, rundungsfehlerAutoReparatur;
		private Form parent = null;
		private Thread worker = null;
		private volatile bool shouldStop;
		/// <summary>
		/// Written by the worker thread and read on the UI thread by Advance and WorkerFertig,
		/// hence volatile; InitVars resets them all before each run.
		/// </summary>
		private volatile int exceptions, inkonsistent, rundungsfehler, rohgewinnfehler, inFremdwährung, druckflags, umgerechnet, inkonsistenteInFremdwährung, geprüft, repariert;

		private delegate void AdvanceDelegate(IBeleg beleg);

		/// <summary>
		/// Every inconsistent document found in the current run, kept so that the display filters
		/// can rebuild the list without repeating the check; it stays null until the first test
		/// starts.
		/// </summary>
		private ArrayList itemlist;

		/// <summary>
		/// Starts signalled so the worker runs at once; Pause resets it, so the worker blocks in
		/// WaitOne before its next document, and Resume sets it again.
		/// </summary>
		ManualResetEvent signal = new ManualResetEvent(true);

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::BelegeModul.Belegkonsistenzprüfung));
      this.laDecklabel = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
      this.chDatum = new System.Windows.Forms.ColumnHeader();
      this.chGesamtwert = new System.Windows.Forms.ColumnHeader();
      this.chSteuern = new System.Windows.Forms.ColumnHeader();
      this.chBruttoNetto = new System.Windows.Forms.ColumnHeader();
      this.chPositionen = new System.Windows.Forms.ColumnHeader();
      this.chFremdwährung = new System.Windows.Forms.ColumnHeader();
      this.chRepariert = new System.Windows.Forms.ColumnHeader();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.toolBar = new WindowsControlLibrary.ZephirToolBar();
      this.buStarten = new System.Windows.Forms.ToolBarButton();
      this.buAbbrechen = new System.Windows.Forms.ToolBarButton();
      this.buInfo = new System.Windows.Forms.ToolBarButton();
      this.buReparieren = new System.Windows.Forms.ToolBarButton();
      this.buAnzeigen = new System.Windows.Forms.ToolBarButton();
      this.buDmZuEuro = new System.Windows.Forms.ToolBarButton();
      this.buDrucken = new System.Windows.Forms.ToolBarButton();
      this.buHilfe = new System.Windows.Forms.ToolBarButton();
      this.buBeenden = new System.Windows.Forms.ToolBarButton();
      this.tbGeprüfte = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbInkonsistente = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbProzentToleranz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.laToleranz = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cbAutomatischUmrechnen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.controlPanel = new System.Windows.Forms.Panel();
      this.cbRundungsfehlerReparieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbRohertragsfehlerReparieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbRohertragsfehlerAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbRundungsfehlerAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cbAndereFehlerAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabPageInkonsistent = new System.Windows.Forms.TabPage();
      this.tabPageFehler = new System.Windows.Forms.TabPage();
      this.tbFehler = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.controlPanel.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPageInkonsistent.SuspendLayout();
      this.tabPageFehler.SuspendLayout();
      this.SuspendLayout();
      // 
      // laDecklabel
      // 
      this.laDecklabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.laDecklabel.Location = new System.Drawing.Point(16, 56);
      this.laDecklabel.Name = "laDecklabel";
      this.laDecklabel.Size = new System.Drawing.Size(388, 24);
      this.laDecklabel.TabIndex = 0;
      this.laDecklabel.Text = "Die Konsistenz der Belege wird überprüft. Bitte warten...";
      this.laDecklabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lvBelege
      // 
      this.lvBelege.AllowColumnReorder = true;
      this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
      this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegTyp,
            this.chNummer,
            this.chGeschäftspartner,
            this.chDatum,
            this.chGesamtwert,
            this.chSteuern,
            this.chBruttoNetto,
            this.chPositionen,
            this.chFremdwährung,
            this.chRepariert});
      this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvBelege.FullRowSelect = true;
      this.lvBelege.GridLines = true;
      this.lvBelege.HideSelection = false;
      this.lvBelege.Location = new System.Drawing.Point(0, 0);
      this.lvBelege.Name = "lvBelege";
      this.lvBelege.Protected = false;
      this.lvBelege.Size = new System.Drawing.Size(912, 228);
      this.lvBelege.TabIndex = 1;
      this.lvBelege.UseCompatibleStateImageBehavior = false;
      this.lvBelege.View = System.Windows.Forms.View.Details;
      this.lvBelege.ItemActivate += new System.EventHandler(this.lvBelege_ItemActivate);
      this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
      // 
      // chBelegTyp
      // 
      this.chBelegTyp.Text = "Typ";
      this.chBelegTyp.Width = 40;
      // 
      // chNummer
      // 
      this.chNummer.Text = "Nummer";
      this.chNummer.Width = 80;
      // 
      // chGeschäftspartner
      // 
      this.chGeschäftspartner.Text = "Firma";
      this.chGeschäftspartner.Width = 100;
      // 
      // chDatum
      // 
      this.chDatum.Text = "Datum";
      this.chDatum.Width = 80;
      // 
      // chGesamtwert
      // 
      this.chGesamtwert.Text = "Gesamtwert";
      this.chGesamtwert.Width = 80;
      // 
      // chSteuern
      // 
      this.chSteuern.Text = "Steuern";
      this.chSteuern.Width = 80;
      // 
      // chBruttoNetto
      // 
      this.chBruttoNetto.Text = "B/N";
      // 
      // chPositionen
      // 
      this.chPositionen.Text = "Positionen";
      // 
      // chFremdwährung
      // 
      this.chFremdwährung.Text = "Fremdwährung";
      // 
      // chRepariert
      // 
      this.chRepariert.Text = "Repariert";
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(16, 88);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(388, 23);
      this.progressBar.TabIndex = 3;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      this.imageList1.Images.SetKeyName(9, "");
      // 
      // toolBar
      // 
      this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
      this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buStarten,
            this.buAbbrechen,
            this.buInfo,
            this.buReparieren,
            this.buAnzeigen,
            this.buDmZuEuro,
            this.buDrucken,
            this.buHilfe,
            this.buBeenden});
      this.toolBar.DropDownArrows = true;
      this.toolBar.ImageList = this.imageList1;
      this.toolBar.Location = new System.Drawing.Point(0, 0);
      this.toolBar.Name = "toolBar";
      this.toolBar.ShowToolTips = true;
      this.toolBar.Size = new System.Drawing.Size(920, 44);
      this.toolBar.TabIndex = 6;
      this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
      // 
      // buStarten
      // 
      this.buStarten.ImageIndex = 4;
      this.buStarten.Name = "buStarten";
      this.buStarten.Text = "Starten";
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Enabled = false;
      this.buAbbrechen.ImageIndex = 8;
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Text = "Abbrechen";
      // 
      // buInfo
      // 
      this.buInfo.Enabled = false;
      this.buInfo.ImageIndex = 1;
      this.buInfo.Name = "buInfo";
      this.buInfo.Text = "Info";
      // 
      // buReparieren
      // 
      this.buReparieren.ImageIndex = 9;
      this.buReparieren.Name = "buReparieren";
      this.buReparieren.Text = "Reparieren";
      // 
      // buAnzeigen
      // 
      this.buAnzeigen.Enabled = false;
      this.buAnzeigen.ImageIndex = 5;
      this.buAnzeigen.Name = "buAnzeigen";
      this.buAnzeigen.Text = "Bearbeiten";
      // 
      // buDmZuEuro
      // 
      this.buDmZuEuro.ImageIndex = 7;
      this.buDmZuEuro.Name = "buDmZuEuro";
      this.buDmZuEuro.Text = "Umrechnen";
      // 
      // buDrucken
      // 
      this.buDrucken.ImageIndex = 6;
      this.buDrucken.Name = "buDrucken";
      this.buDrucken.Text = "Drucken";
      // 
      // buHilfe
      // 
      this.buHilfe.ImageIndex = 1;
      this.buHilfe.Name = "buHilfe";
      this.buHilfe.Text = "Hilfe";
      // 
      // buBeenden
      // 
      this.buBeenden.ImageIndex = 0;
      this.buBeenden.Name = "buBeenden";
      this.buBeenden.Text = "Beenden";
      // 
      // tbGeprüfte
      // 
      this.tbGeprüfte.BackColor = System.Drawing.Color.Beige;
      this.tbGeprüfte.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbGeprüfte.Location = new System.Drawing.Point(69, 120);
      this.tbGeprüfte.Name = "tbGeprüfte";
      this.tbGeprüfte.Protected = true;
      this.tbGeprüfte.ReadOnly = true;
      this.tbGeprüfte.Size = new System.Drawing.Size(100, 21);
      this.tbGeprüfte.TabIndex = 7;
      this.tbGeprüfte.TabStop = false;
      // 
      // tbInkonsistente
      // 
      this.tbInkonsistente.BackColor = System.Drawing.Color.Beige;
      this.tbInkonsistente.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbInkonsistente.Location = new System.Drawing.Point(304, 120);
      this.tbInkonsistente.Name = "tbInkonsistente";
      this.tbInkonsistente.Protected = true;
      this.tbInkonsistente.ReadOnly = true;
      this.tbInkonsistente.Size = new System.Drawing.Size(100, 21);
      this.tbInkonsistente.TabIndex = 7;
      this.tbInkonsistente.TabStop = false;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(16, 120);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(56, 21);
      this.label3.TabIndex = 2;
      this.label3.Text = "Geprüft:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(219, 120);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(79, 21);
      this.label4.TabIndex = 2;
      this.label4.Text = "Inkonsistent:";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbProzentToleranz
      // 
      this.tbProzentToleranz.BackColor = System.Drawing.SystemColors.Window;
      this.tbProzentToleranz.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProzentToleranz.Location = new System.Drawing.Point(64, 16);
      this.tbProzentToleranz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbProzentToleranz.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbProzentToleranz.Name = "tbProzentToleranz";
      this.tbProzentToleranz.Size = new System.Drawing.Size(88, 21);
      this.tbProzentToleranz.TabIndex = 0;
      this.tbProzentToleranz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // laToleranz
      // 
      this.laToleranz.Location = new System.Drawing.Point(8, 16);
      this.laToleranz.Name = "laToleranz";
      this.laToleranz.Size = new System.Drawing.Size(56, 23);
      this.laToleranz.TabIndex = 9;
      this.laToleranz.Text = "Toleranz";
      this.laToleranz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(152, 16);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(16, 23);
      this.label6.TabIndex = 9;
      this.label6.Text = "%";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbAutomatischUmrechnen
      // 
      this.cbAutomatischUmrechnen.Location = new System.Drawing.Point(312, 16);
      this.cbAutomatischUmrechnen.Name = "cbAutomatischUmrechnen";
      this.cbAutomatischUmrechnen.Size = new System.Drawing.Size(288, 24);
      this.cbAutomatischUmrechnen.TabIndex = 3;
      this.cbAutomatischUmrechnen.Text = "Alle Fremdwährungsbelege autom. Umrechnen";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(8, 48);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(48, 23);
      this.label5.TabIndex = 13;
      this.label5.Text = "Datum";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dateVon
      // 
      this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateVon.Location = new System.Drawing.Point(64, 48);
      this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dateVon.Name = "dateVon";
      this.dateVon.Size = new System.Drawing.Size(87, 21);
      this.dateVon.TabIndex = 1;
      // 
      // dateBis
      // 
      this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateBis.Location = new System.Drawing.Point(208, 48);
      this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dateBis.Name = "dateBis";
      this.dateBis.Size = new System.Drawing.Size(88, 21);
      this.dateBis.TabIndex = 2;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(168, 48);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(24, 23);
      this.label7.TabIndex = 13;
      this.label7.Text = "bis";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // controlPanel
      // 
      this.controlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.controlPanel.Controls.Add(this.cbRundungsfehlerReparieren);
      this.controlPanel.Controls.Add(this.label7);
      this.controlPanel.Controls.Add(this.dateBis);
      this.controlPanel.Controls.Add(this.label5);
      this.controlPanel.Controls.Add(this.dateVon);
      this.controlPanel.Controls.Add(this.laToleranz);
      this.controlPanel.Controls.Add(this.tbProzentToleranz);
      this.controlPanel.Controls.Add(this.label6);
      this.controlPanel.Controls.Add(this.cbAutomatischUmrechnen);
      this.controlPanel.Controls.Add(this.cbRohertragsfehlerReparieren);
      this.controlPanel.Location = new System.Drawing.Point(4, 45);
      this.controlPanel.Name = "controlPanel";
      this.controlPanel.Size = new System.Drawing.Size(920, 96);
      this.controlPanel.TabIndex = 0;
      // 
      // cbRundungsfehlerReparieren
      // 
      this.cbRundungsfehlerReparieren.Location = new System.Drawing.Point(312, 40);
      this.cbRundungsfehlerReparieren.Name = "cbRundungsfehlerReparieren";
      this.cbRundungsfehlerReparieren.Size = new System.Drawing.Size(248, 24);
      this.cbRundungsfehlerReparieren.TabIndex = 4;
      this.cbRundungsfehlerReparieren.Text = "Rundungsfehler autom. Reparieren";
      // 
      // cbRohertragsfehlerReparieren
      // 
      this.cbRohertragsfehlerReparieren.Location = new System.Drawing.Point(312, 64);
      this.cbRohertragsfehlerReparieren.Name = "cbRohertragsfehlerReparieren";
      this.cbRohertragsfehlerReparieren.Size = new System.Drawing.Size(248, 24);
      this.cbRohertragsfehlerReparieren.TabIndex = 5;
      this.cbRohertragsfehlerReparieren.Text = "Rohertragsfehler autom. Reparieren";
      // 
      // cbRohertragsfehlerAnzeigen
      // 
      this.cbRohertragsfehlerAnzeigen.Checked = true;
      this.cbRohertragsfehlerAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbRohertragsfehlerAnzeigen.Location = new System.Drawing.Point(16, 144);
      this.cbRohertragsfehlerAnzeigen.Name = "cbRohertragsfehlerAnzeigen";
      this.cbRohertragsfehlerAnzeigen.Size = new System.Drawing.Size(176, 24);
      this.cbRohertragsfehlerAnzeigen.TabIndex = 1;
      this.cbRohertragsfehlerAnzeigen.Text = "Rohertragsfehler anzeigen";
      this.cbRohertragsfehlerAnzeigen.CheckedChanged += new System.EventHandler(this.cbRohertragsfehlerAnzeigen_CheckedChanged);
      // 
      // cbRundungsfehlerAnzeigen
      // 
      this.cbRundungsfehlerAnzeigen.Checked = true;
      this.cbRundungsfehlerAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbRundungsfehlerAnzeigen.Location = new System.Drawing.Point(200, 144);
      this.cbRundungsfehlerAnzeigen.Name = "cbRundungsfehlerAnzeigen";
      this.cbRundungsfehlerAnzeigen.Size = new System.Drawing.Size(176, 24);
      this.cbRundungsfehlerAnzeigen.TabIndex = 2;
      this.cbRundungsfehlerAnzeigen.Text = "Rundungsfehler anzeigen";
      this.cbRundungsfehlerAnzeigen.CheckedChanged += new System.EventHandler(this.cbRohertragsfehlerAnzeigen_CheckedChanged);
      // 
      // cbAndereFehlerAnzeigen
      // 
      this.cbAndereFehlerAnzeigen.Checked = true;
      this.cbAndereFehlerAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbAndereFehlerAnzeigen.Location = new System.Drawing.Point(376, 144);
      this.cbAndereFehlerAnzeigen.Name = "cbAndereFehlerAnzeigen";
      this.cbAndereFehlerAnzeigen.Size = new System.Drawing.Size(160, 24);
      this.cbAndereFehlerAnzeigen.TabIndex = 3;
      this.cbAndereFehlerAnzeigen.Text = "Andere Fehler anzeigen";
      this.cbAndereFehlerAnzeigen.CheckedChanged += new System.EventHandler(this.cbRohertragsfehlerAnzeigen_CheckedChanged);
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.ControlGuid = new System.Guid("8d108c00-8576-46af-ae00-ba1ea67e6f35");
      this.tabControl.Controls.Add(this.tabPageInkonsistent);
      this.tabControl.Controls.Add(this.tabPageFehler);
      this.tabControl.Location = new System.Drawing.Point(0, 168);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(920, 256);
      this.tabControl.TabIndex = 16;
      // 
      // tabPageInkonsistent
      // 
      this.tabPageInkonsistent.Controls.Add(this.lvBelege);
      this.tabPageInkonsistent.Location = new System.Drawing.Point(4, 24);
      this.tabPageInkonsistent.Name = "tabPageInkonsistent";
      this.tabPageInkonsistent.Size = new System.Drawing.Size(912, 228);
      this.tabPageInkonsistent.TabIndex = 0;
      this.tabPageInkonsistent.Text = "Inkonsistent";
      // 
      // tabPageFehler
      // 
      this.tabPageFehler.Controls.Add(this.tbFehler);
      this.tabPageFehler.Location = new System.Drawing.Point(4, 24);
      this.tabPageFehler.Name = "tabPageFehler";
      this.tabPageFehler.Size = new System.Drawing.Size(912, 228);
      this.tabPageFehler.TabIndex = 1;
      this.tabPageFehler.Text = "Fehler";
      // 
      // tbFehler
      // 
      this.tbFehler.AcceptsReturn = true;
      this.tbFehler.AcceptsTab = true;
      this.tbFehler.BackColor = System.Drawing.Color.Beige;
      this.tbFehler.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbFehler.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbFehler.Location = new System.Drawing.Point(0, 0);
      this.tbFehler.MaxLength = 65000;
      this.tbFehler.Multiline = true;
      this.tbFehler.Name = "tbFehler";
      this.tbFehler.Protected = true;
      this.tbFehler.ReadOnly = true;
      this.tbFehler.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbFehler.Size = new System.Drawing.Size(912, 228);
      this.tbFehler.TabForwardHandling = false;
      this.tbFehler.TabIndex = 0;
      this.tbFehler.TabStop = false;
      // 
      // Belegkonsistenzprüfung
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(920, 421);
      this.Controls.Add(this.controlPanel);
      this.Controls.Add(this.tbGeprüfte);
      this.Controls.Add(this.tbInkonsistente);
      this.Controls.Add(this.cbRohertragsfehlerAnzeigen);
      this.Controls.Add(this.cbAndereFehlerAnzeigen);
      this.Controls.Add(this.cbRundungsfehlerAnzeigen);
      this.Controls.Add(this.toolBar);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.laDecklabel);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.tabControl);
      this.Name = "Belegkonsistenzprüfung";
      this.Text = "Konsistenzprüfung";
      this.controlPanel.ResumeLayout(false);
      this.controlPanel.PerformLayout();
      this.tabControl.ResumeLayout(false);
      this.tabPageInkonsistent.ResumeLayout(false);
      this.tabPageFehler.ResumeLayout(false);
      this.tabPageFehler.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion

		public Belegkonsistenzprüfung(Form parent) : base()
		{
			InitializeComponent();
			this.parent = parent;
			lvBelege.MultiSelect = true;
		}
    
    /// <summary>
    /// Builds a list row whose Tag holds the document, so the print, edit, convert and repair
    /// actions can reach it from the selection; the repaired and converted markers are written only
    /// when those flags are set.
    /// </summary>
    public ListViewItem AddBeleg(IBeleg beleg)
    {
      ListViewItem lvi = new ListViewItem(new string[lvBelege.Columns.Count]);
      lvi.Tag = beleg;
      lvi.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp);
      lvi.SubItems[chDatum.Index].Text = beleg.BelegDatum.Date.ToShortDateString();
      lvi.SubItems[chGeschäftspartner.Index].Text = beleg.LieferantenBez;
      lvi.SubItems[chNummer.Index].Text = beleg.BelegNummer.ToString();
      lvi.SubItems[chGesamtwert.Index].Text = beleg.NettoGesamtWert.ToString("n2");
      lvi.SubItems[chPositionen.Index].Text = beleg.Positionen.Count.ToString("n2");
      lvi.SubItems[chDatum.Index].Text = beleg.BelegDatum.Date.ToShortDateString();
      lvi.SubItems[chBruttoNetto.Index].Text = beleg.BruttoNetto.ToString();
      lvi.SubItems[chFremdwährung.Index].Text = beleg.IsFremdwährung ? "Ja" : "Nein";
      if(beleg.Repariert)
        SetItemRepariert(lvi, beleg);
      if(beleg.Umgerechnet)
        SetItemUmgerechnet(lvi, beleg);
      return lvi;
    }

    /// <summary>
    /// Transfers the document's default print view to its positions once. This happens only when
    /// bit 0x40000000 of the default is set; a text flag missing from the default is removed from
    /// every position, and the bit is then cleared. For example, a default with only Kurztext
    /// removes Langtext from each position. Later calls find the bit cleared and return false
    /// without changes, so converting or repairing after the check does not repeat the transfer.
    /// </summary>
    private bool DruckflagsInPosÜbertragen(IBeleg beleg)
    {
      ArtikelDruckAnsicht vorlage = beleg.DefaultArtikelDruckAnsicht;
      
      if((((EnumWrapper)vorlage).ID & 0x40000000) != 0)
      {
        bool useKurztext  = ((vorlage & ArtikelDruckAnsicht.Kurztext) != 0);
        bool useLangtext  = ((vorlage & ArtikelDruckAnsicht.Langtext) != 0);

        foreach(IArtikelPosition artPos in beleg.ArtikelPositionen)
        {
          if(!useKurztext)
            artPos.ArtikelDruckAnsicht &= ~ArtikelDruckAnsicht.Kurztext;
          if(!useLangtext)
            artPos.ArtikelDruckAnsicht &= ~ArtikelDruckAnsicht.Langtext;
        }

        beleg.DefaultArtikelDruckAnsicht = (ArtikelDruckAnsicht)((int)vorlage & ~0x40000000);

        return true;
      }

      return false;
    }

    /// <summary>
    /// Converts a foreign-currency document by dividing every position's unit price and purchase
    /// price by kurs, all inside edit mode, and saves each position before the document. With kurs
    /// 2, a unit price of 19.56 becomes 9.78. Documents not in foreign currency are left untouched
    /// and are not counted.
    /// </summary>
    private void BelegVonDmInEuroUmrechnen(IBeleg beleg, decimal kurs)
    {
      if(!beleg.IsFremdwährung)
        return;
      beleg.QueryEditmode();
      beleg.SetModified();
      DruckflagsInPosÜbertragen(beleg);
      int anzEinzelpreisNKS = Belege.AnzahlEinzelpreisNKS;
      foreach(IArtikelPosition artpos in beleg.ArtikelPositionen)
      {
        // The unit price is rounded to the configured number of decimal places; EKP uses
        // FMath.Round's default precision.
        artpos.EinzelPreis = FMath.Round(artpos.EinzelPreis/kurs, anzEinzelpreisNKS);
        artpos.EKP = FMath.Round(artpos.EKP/kurs);
        artpos.Save();
      }
      beleg.IsFremdwährung = false;
      beleg.Save();
      beleg.LeaveEditmode();
      umgerechnet++;
      beleg.Umgerechnet = true;
    }

    /// <summary>
    /// A repair here means re-saving the document and all its positions in edit mode after the
    /// print flags are transferred. Error-free documents are skipped and not counted in repariert.
    /// </summary>
    private void Reparieren(IBeleg beleg)
    {
      if(beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Fehlerfrei)
        return;
      beleg.QueryEditmode();
      beleg.SetModified();
      DruckflagsInPosÜbertragen(beleg);
      foreach(IArtikelPosition artpos in beleg.ArtikelPositionen)
      {
         artpos.Save();
      }
      beleg.Save();
      beleg.LeaveEditmode();
      repariert++;
      beleg.Repariert = true;
    }

    private void AddError(int id, Exception e)
    {
      // Appends to the Fehler tab; it is called through BeginInvoke because the text box belongs
      // to the UI thread.
      tbFehler.Text += Sprachtools.Translate("Fehler beim Laden des Belegs mit der ID {0}:\r\n {1}\r\n", id, e.ToString());
    }

    /// <summary>
    /// Runs on the UI thread. A null document only refreshes the progress bar and counters. The
    /// worker increments geprüft after posting this call, so the display can trail by one until the
    /// final call after the loop.
    /// </summary>
    private void Advance(IBeleg beleg)
    {
      // The row total is counted once at the start, so rows added later can push geprüft past
      // Maximum; setting Value beyond Maximum would throw.
      if(geprüft <= progressBar.Maximum)
        progressBar.Value = geprüft;
      tbGeprüfte.Text = geprüft.ToString();
      tbInkonsistente.Text = inkonsistent.ToString();
      if(beleg != null)
      {
        itemlist.Add(beleg);
        if (ItemAnzeigen(beleg))
        {
          ListViewItem lvi = this.AddBeleg(beleg);
          lvBelege.Items.Add(lvi);
        }
      }
    }
    private bool Abbruchsbestätigung( )
    {
      return MessageBox.Show(Sprachtools.Translate("Wollen Sie die Konsistenzprüfung wirklich abbrechen?"), Sprachtools.Translate("Konsistenzprüfung abbrechen"), MessageBoxButtons.OKCancel) == DialogResult.OK;
    }
		/// <summary>
		/// Closing is allowed at once when no worker is alive. Otherwise the user must confirm, and
		/// Abbrechen then waits for the worker; declining cancels the close.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			if(worker == null || !worker.IsAlive || Abbruchsbestätigung())
				Abbrechen();
			else
				e.Cancel = true;
		}

		// Creates the extra date condition for the queries
		private string Cond()
		{
			// The queries begin with "WHERE 1=1", so each bound can simply be appended with AND;
			// with no bounds this returns an empty string and every row matches.
			string cond = "";
			if(vonDate != null)
				cond += " AND dateAusgang>=" + DatabaseLibrary.DbTools.DateToDBValue(vonDate.Date);
			if(bisDate != null)
				cond += " AND dateAusgang<=" + DatabaseLibrary.DbTools.DateToDBValue(bisDate.Date);

			return cond;
		}

		#region Start a new test driven by the watchdog thread

		/// <summary>
		/// This starts a new consistancy test.
		/// </summary>
		private void TestBeginnen()
		{
			controlPanel.Hide();
			itemlist = new ArrayList();

			// Set up the user-defined conditions for the test
			automatischUmrechnen = cbAutomatischUmrechnen.Checked;
			vonDate = dateVon.ZephirValue;
			bisDate = dateBis.ZephirValue;
			rohertragsfehlerAutoReparatur = cbRohertragsfehlerReparieren.Checked;
			rundungsfehlerAutoReparatur = cbRundungsfehlerReparieren.Checked;
			BelegBase.SetKonsistenzprüfungstoleranz(tbProzentToleranz.Value);
			
			// Set some of the user interface 
			buAbbrechen.Enabled = true;
			buStarten.Text = Sprachtools.Translate("Pause");
			
			InitVars();

			// Number of bills set for the progress meter
			int rows = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM einkaufbeleg WHERE 1=1 " + this.Cond()));
			progressBar.Minimum = 0;
			progressBar.Maximum = rows;

			lvBelege.Empty();
			
			// Start the worker thread
			worker = new Thread(new ThreadStart(WorkerStarten));
			worker.Start();
			
		}
		
		private void InitVars()
		{
			exceptions = 0;
			shouldStop = false;
      inkonsistent = 0;
      rundungsfehler = 0;
      rohgewinnfehler = 0;
      geprüft = 0;
      inFremdwährung = 0;
      umgerechnet = 0;
      druckflags = 0;
      repariert = 0;
      inkonsistenteInFremdwährung = 0;
		}

		/// <summary>
		/// This is the main function for the prüfungThread. It performs a pass over
		/// the whole data and displays the progress.
		/// </summary>
		private void WorkerStarten()
		{
			// Disabled for the whole run and re-enabled in the finally block, even after a cancel
			// or an exception.
			TimerThreadManager.DisableTimer();			
			
			prüfungLäuft = true;
			try
			{
				int pos = 0;
				int blockSize = 1000;
				bool blockLeer = true;
				// blockLeer is true once the previous block returned at least one ID. With 2500
				// matching rows the blocks start at 0, 1000 and 2000; the query at 3000 returns
				// nothing and ends the loop.
				while(blockLeer)
				{
					blockLeer = false;
					
					foreach(int id in User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT BelegID FROM einkaufbeleg WHERE 1=1 "+Cond()+" ORDER BY dateAusgang LIMIT "+pos + "," + blockSize))
					{
						if(shouldStop)
						{
							// Returning from inside the try still runs the finally block, so
							// WorkerFertig and its report also appear after a cancel.
							return;
						}
						signal.WaitOne();
						
						try
						{
							IBeleg beleg = BelegController.BelegLaden(id);
							
							bool druckflags = DruckflagsInPosÜbertragen(beleg);
							if(druckflags)
								this.druckflags++;
			
							// The error flags are read only after this call, so the checks below
							// see the state it leaves behind.
							if(beleg is EinkaufsModul.EinkaufsBeleg)
								((EinkaufsModul.EinkaufsBeleg)beleg).UpdateStats(true);
							else if(beleg is VerkaufsModul.VerkaufsBeleg)
								((VerkaufsModul.VerkaufsBeleg)beleg).UpdateStats(true);
			
							PositionsCollection poss = beleg.Positionen;
			
							if((beleg.KonsistenzFehlerTypen & KonsistenzFehlerTyp.Rohgewinn) != 0)
								rohgewinnfehler++;
							if((beleg.KonsistenzFehlerTypen & KonsistenzFehlerTyp.Rundungsfehler) != 0)
								rundungsfehler++;

							if(beleg.IsFremdwährung)
							{
								inFremdwährung++;
								if(beleg.KonsistenzFehlerTypen != KonsistenzFehlerTyp.Fehlerfrei)
									inkonsistenteInFremdwährung++;
								// A document is converted only when it is error-free or all its
								// errors are covered by the enabled auto-repairs. Rohgewinn plus
								// Rundungsfehler with only the Rohertrag repair enabled is neither
								// converted nor repaired.
								if(automatischUmrechnen)
								{
									if(beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Fehlerfrei
										|| (rohertragsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Rohgewinn)
										|| (rundungsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Rundungsfehler)
										|| (rohertragsfehlerAutoReparatur && rundungsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == (KonsistenzFehlerTyp.Rohgewinn | KonsistenzFehlerTyp.Rundungsfehler))
										)
										BelegVonDmInEuroUmrechnen(beleg, beleg.Kurs);
								}
							}

							// Conversion already saves the document in edit mode, which is all
							// that Reparieren does, so a converted document is not repaired a
							// second time.
							if(!beleg.Umgerechnet)
							{
								if((rohertragsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Rohgewinn)
									|| (rundungsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == KonsistenzFehlerTyp.Rundungsfehler)
									|| (rohertragsfehlerAutoReparatur && rundungsfehlerAutoReparatur && beleg.KonsistenzFehlerTypen == (KonsistenzFehlerTyp.Rohgewinn | KonsistenzFehlerTyp.Rundungsfehler))
									)
									Reparieren(beleg);
							}

							// The print-flag transfer only changed the objects in memory; when
							// neither a repair nor a conversion saved them, the document is saved
							// here so the change persists.
							if(druckflags && !beleg.Repariert && !beleg.Umgerechnet)
							{
								// This is the case when druckflags are repaired without an IBeleg.Save call
								beleg.QueryEditmode();
								beleg.SetModified();
								foreach(IArtikelPosition artpos in beleg.ArtikelPositionen)
								{
									artpos.Save();
								}
								beleg.Save();
								beleg.LeaveEditmode();
								beleg.AddWarning("(durch Druckflags automatisch repariert)", KonsistenzFehlerTyp.Fehlerfrei);
								System.Diagnostics.Trace.WriteLine("-- REP --", "$$$");
								repariert++;
								beleg.Repariert = true;
							}
							
							if(beleg.KonsistenzFehlerTypen != KonsistenzFehlerTyp.Fehlerfrei)
							{
								inkonsistent++;
								// The document becomes the single argument of Advance, which adds
								// it to itemlist and may show it.
								progressBar.BeginInvoke(new AdvanceDelegate(Advance), beleg);
							}
							else
								progressBar.BeginInvoke(new AdvanceDelegate(Advance), new object[] { null });
			
		
						}
						catch(Exception e)
						{
							// A document that fails to load is still counted in geprüft, and its
							// error text is sent to the UI thread.
							exceptions++;
							this.BeginInvoke(new FehlerDelegate(AddError), id, e);
						}
		
						geprüft ++;
						blockLeer = true;
					}
					pos += blockSize;
				}

				progressBar.BeginInvoke(new AdvanceDelegate(Advance), new object[] { null });
		
			}
			finally
			{
				// Posted asynchronously, so it does not block when Abbrechen is waiting in Join on
				// the UI thread; the report appears after the join returns.
				this.BeginInvoke(new ThreadCompletedDelegate(WorkerFertig));
				TimerThreadManager.EnableTimer();
			}

			return;
		}

		private delegate void FehlerDelegate(int id, Exception e);

		/// <summary>
		/// Wird von der GUI ausgelöst, wenn der Prog. Thread fertig ist... es wird 
		/// sicher aus dem GUI-Thread aufgerufen und sollte daher GUI-Kram erledigen.
		/// </summary>
		private delegate void ThreadCompletedDelegate();
		/// <summary>
		/// Reached through BeginInvoke from the worker's finally block. The placeholders are not in
		/// argument order: {9} is the print-flag count.
		/// </summary>
		private void WorkerFertig()
		{
			prüfungLäuft = false;
			this.buAbbrechen.Enabled = false;
			buStarten.Text = Sprachtools.Translate("Start");
			UpdateButtons();

			controlPanel.Show();

			MessageBox.Show(Sprachtools.Translate("Es wurden {0} Belege verarbeitet,\r\n" + 
				"davon waren {1} inkonsistent.\r\n" + 
				"Es waren {2} Belege in Fremdwährung davon {3} inkonsistent.\r\n" + 
				"Es wurden {4} Belege repariert\r\n" + 
				"davon waren {5} Belege wegen Rundungsfehlern und {6} Belege wegen fehlerhaften Roherträgen inkonsistent\r\n" +
				"sowie bei {9} Belegen die Druckflags nicht komplett.\r\n" +
				"Es sind bei {7} Belegen Fehler beim Laden aufgetreten.\r\n" +
        "Es wurden {8} Belege automatisch umgerechnet.\r\n",
				geprüft, inkonsistent, inFremdwährung, inkonsistenteInFremdwährung, repariert, rundungsfehler, rohgewinnfehler, exceptions, umgerechnet, druckflags),
        Sprachtools.Translate("Konsistenzprüfung abgeschlossen - Bericht"));
		}

		/// <summary>
		/// Beendet eine laufende Prüfung
		/// </summary>
		private void Abbrechen()
		{
			// Sets the signal first so a paused worker leaves WaitOne and can see shouldStop; the
			// Join then blocks the UI thread until the worker finishes its current document.
			this.Resume(); // falls angehalten!
			shouldStop = true;

			// Wait until it's done:
			if(worker != null) //sicherheitscheck, das geht manchmal schief
				worker.Join();
		}

		/// <summary>
		/// Pauses a running consistency test.
		/// </summary>
		private void Pause()
		{
			this.buStarten.Text = Sprachtools.Translate("Weiter");
			signal.Reset();
			prüfungLäuft = false;
			UpdateButtons();
		}
		
		/// <summary>
		/// Resumes a paused consistency test.
		/// </summary>
		private void Resume()
		{
			this.buStarten.Text = Sprachtools.Translate("Pause");
			signal.Set();
			prüfungLäuft = true;
			UpdateButtons();
		}
		#endregion


		#region Round about interaction with the progress tread
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// "Starten/Pause" Knopf
			if(e.Button == this.buStarten) 
			{	
				// The start button has three states: a new test when no worker is alive, otherwise
				// pause or resume depending on prüfungLäuft.
				if(worker == null || !worker.IsAlive) // start new process
					TestBeginnen();
				else if(prüfungLäuft)
					Pause();
				else
					Resume();
			}
			else if(e.Button == this.buAbbrechen)  // "Abbrechen" Button
			{
				if(Abbruchsbestätigung())
					Abbrechen();
			}
			else if(e.Button == this.buAnzeigen)  // "Anzeigen" Button
			{
				BelegAnzeigen();
			}
			else if(e.Button == this.buInfo)  // "Info" Button
			{
				// Info reuses the double-click handler, which shows the log of the first selected
				// document.
				lvBelege_ItemActivate(this, EventArgs.Empty);
			}
			else if(e.Button == this.buBeenden)  // "Beenden" Button
			{
				this.Close();
			}
			else if(e.Button == this.buDrucken)  // "Drucken" Button
			{
				Drucken();
			}
			else if(e.Button == this.buDmZuEuro)  // "Umrechnen" Button
			{
				if(MessageBox.Show(Sprachtools.Translate("Möchten sie die ausgewählten Belege wirklich umrechnen?"), Sprachtools.Translate("Umrechnen?"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					// Conversion runs on the UI thread for each selected row, and the row text
					// changes only when the document's Umgerechnet flag ends up set.
					foreach(ListViewItem lvi in lvBelege.SelectedItems)
					{
						IBeleg beleg = lvi.Tag as IBeleg;
						if(beleg != null)
						{
							BelegVonDmInEuroUmrechnen(beleg, beleg.Kurs);
							if(beleg.Umgerechnet)
								SetItemUmgerechnet(lvi, beleg);
						}
					}
				}
			}
			else if(e.Button == this.buReparieren)  // "Reparieren" Button
			{
				if(MessageBox.Show(Sprachtools.Translate("Möchten sie die ausgewählten Belege wirklich reparieren?"), Sprachtools.Translate("Reparieren?"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					foreach(ListViewItem lvi in lvBelege.SelectedItems)
					{
						IBeleg beleg = lvi.Tag as IBeleg;
						if(beleg != null)
						{
							Reparieren(beleg);
							if(beleg.Repariert)
								SetItemRepariert(lvi, beleg);
						}
					}
				}
			}
		}

		private void SetItemRepariert(ListViewItem lvi, IBeleg beleg)
		{
			lvi.SubItems[chRepariert.Index].Text = beleg.Repariert ? "Ja" : "";
		}
		private void SetItemUmgerechnet(ListViewItem lvi, IBeleg beleg)
		{
			lvi.SubItems[chFremdwährung.Index].Text = beleg.Umgerechnet ? "Umgerechnet" : "";
		}

		/// <summary>
		/// Prints every row in the list, not only the selected ones. Rows hidden by the filters are
		/// left out. With IDs 5 and 9 the condition becomes "BelegID IN(5,9)".
		/// </summary>
		private void Drucken()
		{
			if(lvBelege.Items.Count == 0)
				return;
			string cond = "BelegID IN(";

			foreach(ListViewItem lvi in lvBelege.Items)
			{
				IBeleg beleg = (IBeleg)lvi.Tag;
				cond += beleg.ID + ",";
			}
			cond = cond.TrimEnd(new char[]{','});
			cond += ")";

			Belegdruck.BeleglisteDrucken("Inkonsistente Belege", cond, WaWiBereich.EinkaufUndVerkauf);
		}

		private void BelegAnzeigen()
		{
			if(lvBelege.SelectedItems.Count == 0)
				return;
			IBeleg beleg = (IBeleg)lvBelege.SelectedItems[0].Tag;
			BelegEditFormularBase bef;
			// The document type picks the purchase or sales edit form; every other type opens the
			// sales form.
			if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
				bef = new EinkaufsModul.EinkaufsBelegEditFormular((BelegBase)beleg);
			else
				bef = new VerkaufsModul.VerkaufsBelegEditFormular((BelegBase)beleg);

			bef.ShowDialog();
			return;
		}

		private void lvBelege_ItemActivate(object sender, System.EventArgs e)
		{
			if(lvBelege.SelectedItems.Count == 0)
				return;
			IBeleg beleg = (IBeleg)lvBelege.SelectedItems[0].Tag;
			KonsistenzLogDlg dlg = new KonsistenzLogDlg(beleg.WarningMessage);
			dlg.ShowDialog();
			return;
		}
		#endregion
		private void lvBelege_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtons();
		}
		/// <summary>
		/// Edit, convert and repair are enabled only when rows are selected and no test is running,
		/// which includes a paused test. Info needs only a selection.
		/// </summary>
		private void UpdateButtons()
		{
			buAnzeigen.Enabled = lvBelege.SelectedItems.Count != 0 && !prüfungLäuft;
			buDmZuEuro.Enabled = lvBelege.SelectedItems.Count != 0 && !prüfungLäuft;
			buReparieren.Enabled = lvBelege.SelectedItems.Count != 0 && !prüfungLäuft;
			buInfo.Enabled = lvBelege.SelectedItems.Count != 0;
		}

		private bool ItemAnzeigen(IBeleg beleg)
		{
			// A document is shown when at least one of its error bits has its display checkbox
			// ticked; a document with no such bits is never shown.
			bool ret = (cbAndereFehlerAnzeigen.Checked && (beleg.KonsistenzFehlerTypen & KonsistenzFehlerTyp.Anderes) != 0) ||
					   (cbRohertragsfehlerAnzeigen.Checked && (beleg.KonsistenzFehlerTypen & KonsistenzFehlerTyp.Rohgewinn) != 0) ||
					   (cbRundungsfehlerAnzeigen.Checked && (beleg.KonsistenzFehlerTypen & KonsistenzFehlerTyp.Rundungsfehler) != 0);
			return ret;
		}
		/// <summary>
		/// Shared by all three display checkboxes. It rebuilds the list from itemlist with the
		/// current filters, and before the first test, when itemlist is null, it does nothing.
		/// </summary>
		private void cbRohertragsfehlerAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			if(itemlist != null)
			{
				lvBelege.Items.Clear();
				ArrayList lvis = new ArrayList();
				foreach(IBeleg beleg in itemlist)
				{
					if (ItemAnzeigen(beleg))
					{
						ListViewItem lvi = this.AddBeleg(beleg);
						lvis.Add(lvi);
					}
				}
				// The rows are added in one AddRange call instead of one Add per row.
				lvBelege.Items.AddRange((ListViewItem[])lvis.ToArray(typeof (ListViewItem)));
			}
		}
	}
}
