/*
 * Lists booked entries (eStapelKennzeichen = 1) for the fiscal year picked in cobJahr, in two list
 * views. The detailed view has one row per Buchungsvorgang and the simple view one row per
 * Buchung. SucheBeginnen is the single path for every search. It reads the current control state,
 * rebuilds the SQL for each checked view, runs it through dbConn and refills that list. It also
 * updates a label showing how many entries are still in the batch, then raises AuswahlGeändert.
 * The year combo, both view checkboxes, unchecking Infodruck and validating the number boxes once
 * both bounds are above zero all trigger it. The last built query strings and both list views are
 * exposed read-only, so callers read them after a search. Infodruck swaps the default
 * unprinted-only filter (bGedruckt = 0) for a range of booking numbers.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using FiBuModul.Base;
using System.Data;
using FiBuModul;
using WindowsControlLibrary.SpecialControls;

namespace AuswertungModul
{

	/// <summary>
	/// Panel zur Suche im Buchungsjournal.
	/// </summary>
	public class BuchungsjournalSuchPanel : SuchPanel
	{
		#region Instanzvariablen
		private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Raised at the end of every SucheBeginnen run that gets past the user check, after both lists
    /// have been refreshed.
    /// </summary>
    public event EventHandler AuswahlGeändert;
		private System.Windows.Forms.Panel panel1;

		public System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.GroupBox gbBuchungsjournal;
		private IntegerTextBox tbBis;
		private IntegerTextBox tbVon;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWiederholung;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDetailliert;
    private ZephirCheckBox cbEinfach;
    private ZephirLabel laBis;
    private ZephirLabel laVon;
    private ZephirTabControl tabControl1;
    private System.Windows.Forms.TabPage tabEinfach;
    private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvEinfachBuchungListView;
    private System.Windows.Forms.ColumnHeader chBuchsatz;
    private System.Windows.Forms.ColumnHeader chMoJa;
    private System.Windows.Forms.ColumnHeader chBuchdatum;
    private System.Windows.Forms.ColumnHeader chSoll;
    private System.Windows.Forms.ColumnHeader chHaben;
    private System.Windows.Forms.ColumnHeader chBetrag;
    private System.Windows.Forms.ColumnHeader chSteuer;
    private System.Windows.Forms.ColumnHeader chBuchungtext;
    private System.Windows.Forms.ColumnHeader chSteuerschlüssel;
    private System.Windows.Forms.ColumnHeader chSitzung;
    private System.Windows.Forms.ColumnHeader chBenr2;
    private System.Windows.Forms.TabPage tabDetailliert;
    private FocusableGroupBox gbBuchung;
    private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDetailBuchungListView;
    private System.Windows.Forms.ColumnHeader chNummer;
    private System.Windows.Forms.ColumnHeader chMonatJahr;
    private System.Windows.Forms.ColumnHeader chKonto;
    private System.Windows.Forms.ColumnHeader chGegenkonto;
    private System.Windows.Forms.ColumnHeader chUmsatzSoll;
    private System.Windows.Forms.ColumnHeader chUmsatzHaben;
    private System.Windows.Forms.ColumnHeader chBuchungstext;
    private System.Windows.Forms.ColumnHeader chBelegDatum;
    private System.Windows.Forms.ColumnHeader chBelegNr1;
    private System.Windows.Forms.ColumnHeader chBelegNr2;
    private System.Windows.Forms.ColumnHeader chSteuerSchl;
    private System.Windows.Forms.ColumnHeader chKST;
    private System.Windows.Forms.ColumnHeader chKTR;
    private System.Windows.Forms.ColumnHeader chDate;
    private System.Windows.Forms.ColumnHeader chErzeugt;
    /// <summary>
    /// Its Tick handler stops it before searching, so each start yields exactly one search.
    /// </summary>
    private System.Windows.Forms.Timer suchVerzögerungsTimer;
    private System.Windows.Forms.Button buErweitern;
    private ZephirLabel laStapel;
    private System.Windows.Forms.ColumnHeader chBelegdat;
    private System.Windows.Forms.ColumnHeader chBelegNr;
    private System.Windows.Forms.ColumnHeader chSteuersatz;
    private System.Windows.Forms.ColumnHeader chHerkunft;
    private System.Windows.Forms.ColumnHeader chHerkunft1;
    private EditableComboBox cobJahr;
    private ZephirLabel label1;
    /// <summary>
    /// Holds the last detailed SQL and stays null until the detailed view is first searched.
    /// Unchecking Detailliert only clears the list, so the previous text is kept.
    /// </summary>
    private string queryDetailliert;
    /// <summary>
    /// Holds the last simple SQL under the same rules as queryDetailliert.
    /// </summary>
    private string queryEinfach;
    #endregion

    /// <summary>
    /// Disposing components also frees the timer, because it was created with that container.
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

    #region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Event handlers are wired here, so setting control properties after this call, as the
		/// constructor does, already fires them.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laStapel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabDetailliert = new System.Windows.Forms.TabPage();
            this.gbBuchung = new WindowsControlLibrary.FocusableGroupBox();
            this.lvDetailBuchungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chMonatJahr = new System.Windows.Forms.ColumnHeader();
            this.chKonto = new System.Windows.Forms.ColumnHeader();
            this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.chBuchungstext = new System.Windows.Forms.ColumnHeader();
            this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.chSteuerSchl = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chKST = new System.Windows.Forms.ColumnHeader();
            this.chKTR = new System.Windows.Forms.ColumnHeader();
            this.chErzeugt = new System.Windows.Forms.ColumnHeader();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chHerkunft = new System.Windows.Forms.ColumnHeader();
            this.tabEinfach = new System.Windows.Forms.TabPage();
            this.gbBuchungsjournal = new System.Windows.Forms.GroupBox();
            this.lvEinfachBuchungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBuchsatz = new System.Windows.Forms.ColumnHeader();
            this.chMoJa = new System.Windows.Forms.ColumnHeader();
            this.chBelegdat = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chBuchungtext = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chHaben = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSteuerschlüssel = new System.Windows.Forms.ColumnHeader();
            this.chSteuer = new System.Windows.Forms.ColumnHeader();
            this.chSitzung = new System.Windows.Forms.ColumnHeader();
            this.chBenr2 = new System.Windows.Forms.ColumnHeader();
            this.chBuchdatum = new System.Windows.Forms.ColumnHeader();
            this.chHerkunft1 = new System.Windows.Forms.ColumnHeader();
            this.tbBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.cbDetailliert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbEinfach = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbWiederholung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabDetailliert.SuspendLayout();
            this.gbBuchung.SuspendLayout();
            this.tabEinfach.SuspendLayout();
            this.gbBuchungsjournal.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 592);
            this.panel1.TabIndex = 18;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobJahr);
            this.gbSuche.Controls.Add(this.laStapel);
            this.gbSuche.Controls.Add(this.tabControl1);
            this.gbSuche.Controls.Add(this.tbBis);
            this.gbSuche.Controls.Add(this.tbVon);
            this.gbSuche.Controls.Add(this.cbDetailliert);
            this.gbSuche.Controls.Add(this.cbEinfach);
            this.gbSuche.Controls.Add(this.laBis);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.laVon);
            this.gbSuche.Controls.Add(this.cbWiederholung);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(496, 592);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 21);
            this.label1.TabIndex = 24;
            this.label1.Text = "Geschäftsjahr";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobJahr
            // 
            this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobJahr.IsReadOnly = false;
            this.cobJahr.Location = new System.Drawing.Point(184, 16);
            this.cobJahr.Name = "cobJahr";
            this.cobJahr.Size = new System.Drawing.Size(208, 23);
            this.cobJahr.Sorted = true;
            this.cobJahr.TabIndex = 0;
            this.cobJahr.SelectedIndexChanged += new System.EventHandler(this.cobJahr_SelectedIndexChanged);
            // 
            // laStapel
            // 
            this.laStapel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.laStapel.Location = new System.Drawing.Point(11, 112);
            this.laStapel.Name = "laStapel";
            this.laStapel.Size = new System.Drawing.Size(477, 21);
            this.laStapel.TabIndex = 7;
            this.laStapel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("e3520db0-9286-4982-9f12-8a5733191a60");
            this.tabControl1.Controls.Add(this.tabDetailliert);
            this.tabControl1.Controls.Add(this.tabEinfach);
            this.tabControl1.Location = new System.Drawing.Point(3, 136);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(485, 448);
            this.tabControl1.TabIndex = 8;
            // 
            // tabDetailliert
            // 
            this.tabDetailliert.Controls.Add(this.gbBuchung);
            this.tabDetailliert.Location = new System.Drawing.Point(4, 24);
            this.tabDetailliert.Name = "tabDetailliert";
            this.tabDetailliert.Size = new System.Drawing.Size(477, 420);
            this.tabDetailliert.TabIndex = 2;
            this.tabDetailliert.Text = "Detailliert";
            // 
            // gbBuchung
            // 
            this.gbBuchung.Controls.Add(this.lvDetailBuchungListView);
            this.gbBuchung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBuchung.ForeColor = System.Drawing.Color.Black;
            this.gbBuchung.Location = new System.Drawing.Point(0, 0);
            this.gbBuchung.Name = "gbBuchung";
            this.gbBuchung.Size = new System.Drawing.Size(477, 420);
            this.gbBuchung.TabIndex = 0;
            this.gbBuchung.TabStop = false;
            this.gbBuchung.Text = "Buchungsjournal";
            // 
            // lvDetailBuchungListView
            // 
            this.lvDetailBuchungListView.AllowColumnReorder = true;
            this.lvDetailBuchungListView.BackColor = System.Drawing.Color.Beige;
            this.lvDetailBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chMonatJahr,
            this.chKonto,
            this.chGegenkonto,
            this.chUmsatzSoll,
            this.chUmsatzHaben,
            this.chBuchungstext,
            this.chBelegDatum,
            this.chBelegNr1,
            this.chBelegNr2,
            this.chSteuerSchl,
            this.chSteuersatz,
            this.chKST,
            this.chKTR,
            this.chErzeugt,
            this.chDate,
            this.chHerkunft});
            this.lvDetailBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDetailBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDetailBuchungListView.FullRowSelect = true;
            this.lvDetailBuchungListView.GridLines = true;
            this.lvDetailBuchungListView.HideSelection = false;
            this.lvDetailBuchungListView.Location = new System.Drawing.Point(3, 17);
            this.lvDetailBuchungListView.MultiSelect = true;
            this.lvDetailBuchungListView.Name = "lvDetailBuchungListView";
            this.lvDetailBuchungListView.Protected = true;
            this.lvDetailBuchungListView.Size = new System.Drawing.Size(471, 400);
            this.lvDetailBuchungListView.TabIndex = 0;
            this.lvDetailBuchungListView.UseCompatibleStateImageBehavior = false;
            this.lvDetailBuchungListView.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Buchsatznr.";
            this.chNummer.Width = 75;
            // 
            // chMonatJahr
            // 
            this.chMonatJahr.Text = "Mon/Jahr";
            this.chMonatJahr.Width = 65;
            // 
            // chKonto
            // 
            this.chKonto.Text = "Konto";
            this.chKonto.Width = 62;
            // 
            // chGegenkonto
            // 
            this.chGegenkonto.Text = "Gegenkonto";
            this.chGegenkonto.Width = 79;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Umsatz Soll";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzSoll.Width = 78;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Umsatz Haben";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHaben.Width = 94;
            // 
            // chBuchungstext
            // 
            this.chBuchungstext.Text = "Buchungstext";
            this.chBuchungstext.Width = 108;
            // 
            // chBelegDatum
            // 
            this.chBelegDatum.Text = "Belegdatum";
            // 
            // chBelegNr1
            // 
            this.chBelegNr1.Text = "Belegnr.";
            // 
            // chBelegNr2
            // 
            this.chBelegNr2.Text = "Belegnr.2";
            // 
            // chSteuerSchl
            // 
            this.chSteuerSchl.Text = "Steuerschlüssel";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Steuersatz %";
            this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
            // chDate
            // 
            this.chDate.Text = "Buchungsdatum";
            // 
            // chHerkunft
            // 
            this.chHerkunft.Text = "Herkunft";
            // 
            // tabEinfach
            // 
            this.tabEinfach.Controls.Add(this.gbBuchungsjournal);
            this.tabEinfach.Location = new System.Drawing.Point(4, 24);
            this.tabEinfach.Name = "tabEinfach";
            this.tabEinfach.Size = new System.Drawing.Size(477, 420);
            this.tabEinfach.TabIndex = 1;
            this.tabEinfach.Text = "Einfach";
            this.tabEinfach.Visible = false;
            // 
            // gbBuchungsjournal
            // 
            this.gbBuchungsjournal.Controls.Add(this.lvEinfachBuchungListView);
            this.gbBuchungsjournal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBuchungsjournal.Location = new System.Drawing.Point(0, 0);
            this.gbBuchungsjournal.Name = "gbBuchungsjournal";
            this.gbBuchungsjournal.Size = new System.Drawing.Size(477, 420);
            this.gbBuchungsjournal.TabIndex = 1;
            this.gbBuchungsjournal.TabStop = false;
            this.gbBuchungsjournal.Text = "Buchungsjournal";
            // 
            // lvEinfachBuchungListView
            // 
            this.lvEinfachBuchungListView.AllowColumnReorder = true;
            this.lvEinfachBuchungListView.BackColor = System.Drawing.Color.Beige;
            this.lvEinfachBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBuchsatz,
            this.chMoJa,
            this.chBelegdat,
            this.chBelegNr,
            this.chBuchungtext,
            this.chSoll,
            this.chHaben,
            this.chBetrag,
            this.chSteuerschlüssel,
            this.chSteuer,
            this.chSitzung,
            this.chBenr2,
            this.chBuchdatum,
            this.chHerkunft1});
            this.lvEinfachBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEinfachBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEinfachBuchungListView.FullRowSelect = true;
            this.lvEinfachBuchungListView.GridLines = true;
            this.lvEinfachBuchungListView.HideSelection = false;
            this.lvEinfachBuchungListView.Location = new System.Drawing.Point(3, 17);
            this.lvEinfachBuchungListView.MultiSelect = true;
            this.lvEinfachBuchungListView.Name = "lvEinfachBuchungListView";
            this.lvEinfachBuchungListView.Protected = true;
            this.lvEinfachBuchungListView.Size = new System.Drawing.Size(471, 400);
            this.lvEinfachBuchungListView.TabIndex = 1;
            this.lvEinfachBuchungListView.UseCompatibleStateImageBehavior = false;
            this.lvEinfachBuchungListView.View = System.Windows.Forms.View.Details;
            // 
            // chBuchsatz
            // 
            this.chBuchsatz.Text = "Buch.Nr.";
            this.chBuchsatz.Width = 59;
            // 
            // chMoJa
            // 
            this.chMoJa.Text = "Mon/Jahr";
            this.chMoJa.Width = 65;
            // 
            // chBelegdat
            // 
            this.chBelegdat.Text = "Belegdatum";
            this.chBelegdat.Width = 79;
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Belegnr.";
            this.chBelegNr.Width = 65;
            // 
            // chBuchungtext
            // 
            this.chBuchungtext.Text = "Buchungstext";
            this.chBuchungtext.Width = 100;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Konto Soll";
            this.chSoll.Width = 68;
            // 
            // chHaben
            // 
            this.chHaben.Text = "Konto Haben";
            this.chHaben.Width = 65;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Betrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 70;
            // 
            // chSteuerschlüssel
            // 
            this.chSteuerschlüssel.Text = "Steuerschlüssel";
            this.chSteuerschlüssel.Width = 50;
            // 
            // chSteuer
            // 
            this.chSteuer.Text = "Steuer";
            this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSteuer.Width = 55;
            // 
            // chSitzung
            // 
            this.chSitzung.Text = "Sitzung";
            this.chSitzung.Width = 48;
            // 
            // chBenr2
            // 
            this.chBenr2.Text = "Belegnr.2";
            // 
            // chBuchdatum
            // 
            this.chBuchdatum.Text = "Buchungsdatum";
            this.chBuchdatum.Width = 70;
            // 
            // chHerkunft1
            // 
            this.chHerkunft1.Text = "Herkunft";
            // 
            // tbBis
            // 
            this.tbBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBis.Location = new System.Drawing.Point(308, 80);
            this.tbBis.MaxLength = 10;
            this.tbBis.MinValue = 0;
            this.tbBis.Name = "tbBis";
            this.tbBis.Size = new System.Drawing.Size(84, 21);
            this.tbBis.TabIndex = 5;
            this.tbBis.Validated += new System.EventHandler(this.tbBis_Validated);
            // 
            // tbVon
            // 
            this.tbVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVon.Location = new System.Drawing.Point(184, 80);
            this.tbVon.MaxLength = 10;
            this.tbVon.MinValue = 0;
            this.tbVon.Name = "tbVon";
            this.tbVon.Size = new System.Drawing.Size(84, 21);
            this.tbVon.TabIndex = 4;
            this.tbVon.Validated += new System.EventHandler(this.tbVon_Validated);
            // 
            // cbDetailliert
            // 
            this.cbDetailliert.Location = new System.Drawing.Point(8, 48);
            this.cbDetailliert.Name = "cbDetailliert";
            this.cbDetailliert.Size = new System.Drawing.Size(208, 21);
            this.cbDetailliert.TabIndex = 1;
            this.cbDetailliert.Text = "Detailliert";
            this.cbDetailliert.CheckedChanged += new System.EventHandler(this.cbDetailliert_CheckedChanged);
            // 
            // cbEinfach
            // 
            this.cbEinfach.Location = new System.Drawing.Point(240, 48);
            this.cbEinfach.Name = "cbEinfach";
            this.cbEinfach.Size = new System.Drawing.Size(208, 21);
            this.cbEinfach.TabIndex = 2;
            this.cbEinfach.Text = "Einfach";
            this.cbEinfach.CheckedChanged += new System.EventHandler(this.cbEinfach_CheckedChanged);
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(276, 80);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(24, 21);
            this.laBis.TabIndex = 23;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(400, 80);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 23);
            this.buErweitern.TabIndex = 6;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(80, 80);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(100, 21);
            this.laVon.TabIndex = 21;
            this.laVon.Text = ": Buchungen von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWiederholung
            // 
            this.cbWiederholung.Location = new System.Drawing.Point(8, 80);
            this.cbWiederholung.Name = "cbWiederholung";
            this.cbWiederholung.Size = new System.Drawing.Size(78, 21);
            this.cbWiederholung.TabIndex = 3;
            this.cbWiederholung.Text = "Infodruck";
            this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // BuchungsjournalSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "BuchungsjournalSuchPanel";
            this.Size = new System.Drawing.Size(496, 592);
            this.panel1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabDetailliert.ResumeLayout(false);
            this.gbBuchung.ResumeLayout(false);
            this.tabEinfach.ResumeLayout(false);
            this.gbBuchungsjournal.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

    public BuchungsjournalSuchPanel()
    {
      InitializeComponent();

      // In the designer or without a connection the panel keeps its designer defaults, and no
      // column types are set.
      if (DesignMode) {
				return;
			}
			else if(dbConn == null ){
				return;
			}

			base.Extended   = false;		 
			// Setting Checked fires cbDetailliert_CheckedChanged, which runs a first search right
			// away.
			this.cbDetailliert.Checked = true;

      // Called directly while the checkbox is unchecked, so the range inputs are hidden and a
      // second search runs with the unprinted-only filter.
      cbWiederholung_CheckedChanged(null, null);

			// One type per column in the order the columns were added: 17 entries, e.g. index 4
			// and 5 (Umsatz Soll/Haben) are Real and 7 and 15 are Date. Adding or moving a column
			// requires changing this list too.
			this.lvDetailBuchungListView.SetColumnTypes(
				ZephirColumnTypes.Number, ZephirColumnTypes.Text,      ZephirColumnTypes.Text,   ZephirColumnTypes.Text,   ZephirColumnTypes.Real, ZephirColumnTypes.Real, ZephirColumnTypes.Text,
				ZephirColumnTypes.Date,   ZephirColumnTypes.Text,      ZephirColumnTypes.Text,   ZephirColumnTypes.Text,   ZephirColumnTypes.Real, ZephirColumnTypes.Text,
				ZephirColumnTypes.Text,   ZephirColumnTypes.Text,      ZephirColumnTypes.Date,   ZephirColumnTypes.Text);

			// 14 entries matching lvEinfachBuchungListView's columns, e.g. index 7 Betrag and 9
			// Steuer are Real, 10 Sitzung is Number.
			this.lvEinfachBuchungListView.SetColumnTypes(
				ZephirColumnTypes.Number, ZephirColumnTypes.Text,      ZephirColumnTypes.Date,   ZephirColumnTypes.Text,   ZephirColumnTypes.Text, ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Real,   ZephirColumnTypes.Text,      ZephirColumnTypes.Real,   ZephirColumnTypes.Number, ZephirColumnTypes.Text,
        ZephirColumnTypes.Date, ZephirColumnTypes.Text);
    }

    public ZephirListView EinfachBuchungListView
    {
      get
      {
        return this.lvEinfachBuchungListView;
      }
    }
    
    public ZephirListView DetailBuchungListView
    {
      get
      {
        return this.lvDetailBuchungListView;
      }
    }

    public string QueryEinfach
    {
      get
      {
        return this.queryEinfach;
      }
    }

    /// <summary>
    /// Returns the combo's displayed text, whereas the queries filter on the database key from
    /// GetSelectedValueDBKey.
    /// </summary>
    public string Jahr
    {
      get
      {
        return this.cobJahr.Text;
      }
    }

    public string QueryDetailliert
    {
      get
      {
        return this.queryDetailliert;
      }
    }

    /// <summary>
    /// True when the range of booking numbers replaces the unprinted-only filter.
    /// </summary>
    public bool  Wiederholung
    {
      get
      {
        return this.cbWiederholung.Checked;
      }
    }

    #region SuchPanel-Interface

    // Suche neu starten
    public override void SuchfeldFokussieren()
    {
      // Reruns the full search instead of moving focus.
      this.SucheBeginnen();
    }

    public override void Listenwechsel()
    {
      return;
    }

    public override void Erweitern()
    {
      // Hands the button to the base class as the control for the extend action.
      base.OnErweitern(this.buErweitern);
    }

    // ComboBox für Geschaeftsjahre mit Werten füllen
    public void CobJahrFüllen()
    {
      // Loads entries from the Geschaeftsjahr table keyed by JahrID, shown as begin and end date.
      // It uses the current user's connection rather than dbConn.
      this.cobJahr.SetContent("Jahr",
                              Benutzerverwaltung.User.Current.Datenbankverbindung,
                              "Geschaeftsjahr", "JahrID",
                              "CONCAT(dateBeginn,'  …  ',dateEnde)");
      return;
    }

    public override ZephirListView ActiveListView
    {
      get
      {
        // Always null here; callers reach the lists through EinfachBuchungListView and
        // DetailBuchungListView.
        return null;
      }
    }

    // Suche beginnen
    public override void SucheBeginnen()
    {
      // Without a user nothing is queried, no list changes and AuswahlGeändert is not raised.
      if (this.user == null)
      {
        return;
      }

      string cmdStr = " select count(*) from buchung where eStapelKennzeichen = " + 0;

      // int.Parse throws if gettext returns text that is not a whole number.
      int offStapel = int.Parse(dbConn.gettext(cmdStr));

      if (offStapel > 0)
      {
				// The count is concatenated before translation, so the translated key contains it,
				// e.g. 3 open entries give "( 3 )".
				this.laStapel.Text = Sprachtools.Translate("Achtung! Es existieren noch Buchungen im Stapel ( " + offStapel + " )" );
      }
      else
      {
				this.laStapel.Text = Sprachtools.Translate("Es existieren keine Buchungen im Stapel");
      }

			if(this.cbDetailliert.Checked == true)
			{
					// Joins each Buchungsvorgang to its Buchung, the editing user, the tax key,
					// and the cost centre and cost unit. The last two come from the same
					// kostenstelle table, told apart by eTyp. Period and fiscal year come via the
					// booking's PeriodeID. The gj.JahrID condition drops rows without a matching
					// year despite the left joins.
					this.queryDetailliert = " select BuchungvorgangID,eHerkunft, " +

																	"bv.Nummer as Nummer, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben,"+
																	"dateAktDatum,  " +
																	"bv.aBuchungsText as text, dateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, b.dateaktDatum,  " +
                                  " us.aVName as VName, us.aName as Name, bv.fpSteuersatz as Steuersatz "+
																	"from Buchungsvorgang bv " +
                                  " left join buchung b on b.buchungID = bv.buchungID "+
																	"left join user us on b.BearbeiterID = us.UserID "+

																	" left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID "+
																	"left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp="+(int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle+" left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp="+(int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger+
																	" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
																	" left join geschaeftsjahr gj on bp.JahrID = gj.JahrID " +
                                  " where b.eStapelKennzeichen = " + 1 +
                                  " and gj.JahrID =" + this.cobJahr.GetSelectedValueDBKey();

				// The range applies only when Infodruck is checked and both bounds are positive.
				// Von 10, Bis 20 adds b.Nummer between 10 and 20 inclusive. A zero bound falls
				// back to bGedruckt = 0. The range is on the booking's number, not bv.Nummer shown
				// in the first column.
				if(this.cbWiederholung.Checked == true && this.tbBis.Value > 0 && this.tbVon.Value > 0)
				{
					this.queryDetailliert +=
												" and b.Nummer >=" + this.tbVon.Value + " and b.Nummer <=" + this.tbBis.Value; 
				}
				else
				{
					this.queryDetailliert +=" and b.bGedruckt = 0";
				}

				// Rows are collected first, so an exception while reading leaves the old list
				// contents untouched.
				List<System.Windows.Forms.ListViewItem> exItems = new List<System.Windows.Forms.ListViewItem>(100);
				using (var r = dbConn.getResultReaderEx(queryDetailliert))
				{
					while(r.Read())
					{
						// The item starts with one empty string per column, so each
						// SubItems[ch.Index] slot exists. Index is the position in Columns, which
						// user column reordering does not change.
						var item = new System.Windows.Forms.ListViewItem(new string[this.lvDetailBuchungListView.Columns.Count]);
            item.SubItems[this.chNummer.Index].Text = r.GetInt32("Nummer").ToString();
            item.SubItems[this.chMonatJahr.Index].Text = Sprachtools.Translate("{0} / {1}", r.GetString("Monat"), r.GetString("Jahr"));
            // The account type's text from KontoArt.GetByID is placed directly in front of the
            // account number.
            item.SubItems[this.chKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(r.GetInt32("eKontoArtKonto")), r.GetString("Konto"));
            item.SubItems[this.chGegenkonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(r.GetInt32("eKontoArtGegenKonto")), r.GetString("GegenKonto"));
            item.SubItems[this.chUmsatzSoll.Index].Text = r.GetDecimal("fpUmsatzSoll").ToString("n2");
            item.SubItems[this.chUmsatzHaben.Index].Text = r.GetDecimal("fpUmsatzHaben").ToString("n2");
  					item.SubItems[this.chBuchungstext.Index].Text = r.GetString("text");
						item.SubItems[this.chBelegDatum.Index].Text = r.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[this.chDate.Index].Text = r.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[this.chBelegNr1.Index].Text = r.GetString("aBelegNr1");
						item.SubItems[this.chBelegNr2.Index].Text = r.GetString("aBelegNr2");
						item.SubItems[this.chSteuerSchl.Index].Text = r.GetString("stSchl");
						item.SubItems[this.chKST.Index].Text = r.GetString("kst");
						item.SubItems[this.chKTR.Index].Text = r.GetString("ktr");
						item.SubItems[this.chErzeugt.Index].Text = Sprachtools.Translate("{0}  {1}", r.GetString("VName"),r.GetString("Name"));
						item.SubItems[this.chSteuersatz.Index].Text = r.GetDecimal("Steuersatz").ToString("n2");;
						// Enum ToString gives the member name, or the plain number when the stored
						// value has no member.
						item.SubItems[this.chHerkunft.Index].Text = ((Herkunft)r.GetInt32("eHerkunft")).ToString();
						// The Tag carries BuchungvorgangID so a selected row can be mapped back to
						// its database record.
						item.Tag = r.GetInt32("BuchungvorgangID");
						exItems.Add(item);
					}
				}
				this.lvDetailBuchungListView.Items.Clear();
        this.lvDetailBuchungListView.BeginUpdate();
				this.lvDetailBuchungListView.Items.AddRange(exItems.ToArray());
				this.lvDetailBuchungListView.EndUpdate();
				// Scrolls to the last row, the last one returned by the query.
				if (this.lvDetailBuchungListView.Items.Count > 0) {
	        this.lvDetailBuchungListView.EnsureVisible(this.lvDetailBuchungListView.Items.Count - 1);
				}
			}
			else
			{
			  // Only the list is cleared; queryDetailliert keeps its previous text.
			  this.lvDetailBuchungListView.Items.Clear();
			}

			if(this.cbEinfach.Checked == true)
			{
				// One row per Buchung. steuer is the sum of the three tax amounts, and only
				// SteuerschluesselID1 is joined. Here the fiscal year is reached through the
				// session's PeriodeID, not the booking's own.
				this.queryEinfach =  " select BuchungID, eHerkunft,dateBelegDatum, KontoSoll,  KontoHaben, aBuchungText, ss.Nummer as stSchl, fpBetrag, eKontoArtSoll, eKontoArtHaben, "+
																	    "si.Nummer as sitzung, aBelegNr1, aBelegNr2,dateAktDatum,  " +
																	    "(fpSteuerBetrag1+fpSteuerBetrag2+fpSteuerBetrag3) as steuer ,Monat, Jahr, " +
																	    "b.Nummer as Nummer " +
																	    "from Buchung b " +
                                      								"left join steuerschluessel ss on b.SteuerschluesselID1 = ss.SteuerschluesselID " +
																	    " left join sitzung si on b.SitzungID = si.SitzungID " +
																	    " left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID " +
																	    " left join geschaeftsjahr gj on bp.JahrID = gj.JahrID " +
																	    " where b.eStapelKennzeichen = " + 1 +
																	    " and gj.JahrID =" + this.cobJahr.GetSelectedValueDBKey();

				// Same rule as the detailed query: inclusive range on b.Nummer only with Infodruck
				// checked and both bounds above zero, otherwise unprinted bookings only.
				if(this.cbWiederholung.Checked == true && this.tbBis.Value > 0 && this.tbVon.Value > 0)
				{
					this.queryEinfach +=
																"  and b.Nummer >=" + this.tbVon.Value + " and b.Nummer <=" + this.tbBis.Value; 
				}
				else
				{
					this.queryEinfach +=" and b.bGedruckt = 0";
				}

        List<System.Windows.Forms.ListViewItem> exItems = new List<System.Windows.Forms.ListViewItem>(100);
        using (var r = dbConn.getResultReaderEx(queryEinfach))
        {
          while (r.Read())
          {
            var item = new System.Windows.Forms.ListViewItem(new string[this.lvEinfachBuchungListView.Columns.Count]);
						item.SubItems[this.chBuchsatz.Index].Text = r.GetInt32("Nummer").ToString();
						item.SubItems[this.chMoJa.Index].Text = Sprachtools.Translate("{0} / {1}", r.GetString("Monat"), r.GetString("Jahr"));
						item.SubItems[this.chBelegdat.Index].Text = r.GetDateTime("dateBelegDatum").ToShortDateString();
    				item.SubItems[this.chBelegNr.Index].Text = r.GetString("aBelegNr1");
						item.SubItems[this.chSoll.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(r.GetInt32("eKontoArtSoll")), r.GetString("KontoSoll"));
						item.SubItems[this.chHaben.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(r.GetInt32("eKontoArtHaben")), r.GetString("KontoHaben"));
						item.SubItems[this.chBetrag.Index].Text = r.GetDecimal("fpBetrag").ToString("n2");
						item.SubItems[this.chSteuer.Index].Text = r.GetDecimal("steuer").ToString("n2");
						item.SubItems[this.chBuchungtext.Index].Text = r.GetString("aBuchungText");
						item.SubItems[this.chSteuerschlüssel.Index].Text = r.GetInt32("stSchl").ToString();
					  item.SubItems[this.chSitzung.Index].Text = r.GetString("sitzung");
					  item.SubItems[this.chBenr2.Index].Text = r.GetString("aBelegNr2");
						item.SubItems[this.chBuchdatum.Index].Text = r.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[this.chHerkunft1.Index].Text = ((Herkunft)r.GetInt32("eHerkunft")).ToString();
						// The Tag carries BuchungID, unlike the detailed list whose Tag is a
						// BuchungvorgangID.
						item.Tag = r.GetInt32("BuchungID");
            exItems.Add(item);
          }
        }
        this.lvEinfachBuchungListView.BeginUpdate();
        this.lvEinfachBuchungListView.Items.Clear();
        this.lvEinfachBuchungListView.Items.AddRange(exItems.ToArray());
        this.lvEinfachBuchungListView.EndUpdate();
        if (this.lvEinfachBuchungListView.Items.Count > 0) {
	        this.lvEinfachBuchungListView.EnsureVisible(this.lvEinfachBuchungListView.Items.Count - 1);
        }
			}
			else
			{
			  // Only the list is cleared; queryEinfach keeps its previous text.
			  this.lvEinfachBuchungListView.Items.Clear();
			}

      if (AuswahlGeändert != null)
      {
        this.AuswahlGeändert(this, new EventArgs());
      }

      return;
    }

    #endregion

    private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
    {
      // Stopping first keeps the interval from repeating the search.
      this.suchVerzögerungsTimer.Stop();
      this.SucheBeginnen();
    }

    private void cbWiederholung_CheckedChanged(object sender, EventArgs e)
    {
      // Checking shows the bounds and focuses Von but does not search. The search waits for the
      // Validated handlers once both bounds are positive.
      if (this.cbWiederholung.Checked)
      {
        this.tbBis.Visible = true;
        this.tbVon.Visible = true;
        this.laVon.Visible = true;
        this.laBis.Visible = true;
        this.tbVon.Focus();
      }
      else
      {
        this.tbBis.Visible = false;
        this.tbVon.Visible = false;
        this.laVon.Visible = false;
        this.laBis.Visible = false;
        // Unchecking searches at once, since the filter falls back to unprinted entries.
        SucheBeginnen();
      }
    }

    private void buErweitern_Click(object sender, EventArgs e)
    {
      this.Erweitern();
    }

    private void tbVon_Validated(object sender, EventArgs e)
    {
      // Both bounds must be positive, so validating Von alone while Bis is still 0 does not
      // search.
      if (this.tbVon.Value > 0 && this.tbBis.Value > 0)
      {
        this.SucheBeginnen();
      }
    }

    private void tbBis_Validated(object sender, EventArgs e)
    {
      // Same check as tbVon_Validated, so either box can complete the range.
      if (this.tbVon.Value > 0 && this.tbBis.Value > 0)
      {
        this.SucheBeginnen();
      }
    }

    private void cbDetailliert_CheckedChanged(object sender, EventArgs e)
    {
      // Both views are rebuilt, because SucheBeginnen always handles both checkboxes together.
      this.SucheBeginnen();
   }

    private void cbEinfach_CheckedChanged(object sender, EventArgs e)
    {
      this.SucheBeginnen();
    }

    private void cobJahr_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Changing the year reruns both queries with the newly selected JahrID key.
      SucheBeginnen();
    }
    
  }
}
