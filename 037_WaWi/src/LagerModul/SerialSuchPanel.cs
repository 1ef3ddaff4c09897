/*
 * Lets the user search serial numbers, charge numbers and drawing numbers in the chosen locations
 * and shows every match as one row of lvSerials. Each location checkbox rebuilds arraySuchOrte
 * through Suchorte. Changing the dates, the article or the search type calls SucheBeginnen, which
 * runs one SerialSuchGenerator per location and stores each result object in its row's Tag. The
 * isLoading flag stops searches while the controls are being set up or filled in bulk. laResults
 * shows the number of rows found, or the number selected.
 */
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
namespace LagerModul
{
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
	using System;
	using WindowsControlLibrary.Misc;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using ArtikelModul;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using KundenkatalogModul;
	using WindowsControlLibrary;
	using Fenvito;
	using WindowsControlLibrary.Globalization;

	public class SerialSuchPanel : SuchPanel
	{
		/// <summary>
		/// Holds the SerialSuchOrt values of the checked location boxes, in the order Suchorte adds
		/// them. SucheBeginnen searches these locations in that same order.
		/// </summary>
		private System.Collections.ArrayList arraySuchOrte = new System.Collections.ArrayList();
		/// <summary>
		/// Owns the two timers created in InitializeComponent, so Dispose releases them with the
		/// panel.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private GroupBox groupBox2;
		private ZephirLabel label1;
		public ZephirButton buErweitern;
		private ColumnHeader chSerial;
		private ColumnHeader chCharge;
		public ArtikelPicker ucArtikel;
		public ZephirListView lvSerials;
		private ColumnHeader chTyp;
		private ColumnHeader chOrt;
		private ColumnHeader chPos;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private ZephirDatePicker dateVon;
		private ZephirDatePicker dateBis;
		private Timer timer;
		private Timer timerChecklistBox;
		public ZephirLabel lbNurArtikel;
		public GroupBox gbSuche;
		private ColumnHeader chMenge;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chArtikelbezeichnung;
		private ZephirLabel laResults;
		private ColumnHeader chZeichnungsnummer;
		private ColumnHeader chErstellungsdatum;
		private ZephirTextBox tbSuchbegriff;
		private ZephirComboBox cobSuchort;
		private ColumnHeader chVersion;
		private CheckBox cbFertigungsaufträge;
		private CheckBox cbStücklisten;
		private CheckBox cbLager;
		private CheckBox cbInventur;
		private CheckBox cbAufträge;
		private CheckBox cbBestellungen;
		public LagerPicker ucLager;
		private ZephirLabel zephirLabel1;
		private ZephirLabel zephirLabel2;
		public ZephirComboBox zephirComboBox1;
		private ColumnHeader chArtikelbezeichnung2;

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

		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirComboBox1 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLager = new LagerModul.LagerPicker();
			this.cbFertigungsaufträge = new System.Windows.Forms.CheckBox();
			this.cbStücklisten = new System.Windows.Forms.CheckBox();
			this.cbLager = new System.Windows.Forms.CheckBox();
			this.cbInventur = new System.Windows.Forms.CheckBox();
			this.cbAufträge = new System.Windows.Forms.CheckBox();
			this.cbBestellungen = new System.Windows.Forms.CheckBox();
			this.cobSuchort = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laResults = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.lbNurArtikel = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucArtikel = new ArtikelModul.ArtikelPicker();
			this.tbSuchbegriff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvSerials = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chArtikelbezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chArtikelbezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.chSerial = new System.Windows.Forms.ColumnHeader();
			this.chCharge = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chErstellungsdatum = new System.Windows.Forms.ColumnHeader();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.timerChecklistBox = new System.Windows.Forms.Timer(this.components);
			this.gbSuche.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.zephirLabel2);
			this.gbSuche.Controls.Add(this.zephirComboBox1);
			this.gbSuche.Controls.Add(this.zephirLabel1);
			this.gbSuche.Controls.Add(this.ucLager);
			this.gbSuche.Controls.Add(this.cbFertigungsaufträge);
			this.gbSuche.Controls.Add(this.cbStücklisten);
			this.gbSuche.Controls.Add(this.cbLager);
			this.gbSuche.Controls.Add(this.cbInventur);
			this.gbSuche.Controls.Add(this.cbAufträge);
			this.gbSuche.Controls.Add(this.cbBestellungen);
			this.gbSuche.Controls.Add(this.cobSuchort);
			this.gbSuche.Controls.Add(this.laResults);
			this.gbSuche.Controls.Add(this.dateVon);
			this.gbSuche.Controls.Add(this.lbNurArtikel);
			this.gbSuche.Controls.Add(this.ucArtikel);
			this.gbSuche.Controls.Add(this.tbSuchbegriff);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.label3);
			this.gbSuche.Controls.Add(this.label4);
			this.gbSuche.Controls.Add(this.dateBis);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(840, 152);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(460, 108);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(42, 23);
			this.zephirLabel2.TabIndex = 14;
			this.zephirLabel2.Text = "L.platz";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirComboBox1
			// 
			this.zephirComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zephirComboBox1.Location = new System.Drawing.Point(504, 108);
			this.zephirComboBox1.Name = "zephirComboBox1";
			this.zephirComboBox1.Size = new System.Drawing.Size(316, 23);
			this.zephirComboBox1.TabIndex = 13;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(460, 83);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(42, 21);
			this.zephirLabel1.TabIndex = 12;
			this.zephirLabel1.Text = "Lager";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLager
			// 
			this.ucLager.LagerAuswahlAusInventur = false;
			this.ucLager.Location = new System.Drawing.Point(504, 83);
			this.ucLager.Name = "ucLager";
			this.ucLager.Size = new System.Drawing.Size(316, 21);
			this.ucLager.TabIndex = 11;
			// 
			// cbFertigungsaufträge
			// 
			this.cbFertigungsaufträge.AutoSize = true;
			this.cbFertigungsaufträge.Location = new System.Drawing.Point(210, 108);
			this.cbFertigungsaufträge.Name = "cbFertigungsaufträge";
			this.cbFertigungsaufträge.Size = new System.Drawing.Size(130, 19);
			this.cbFertigungsaufträge.TabIndex = 8;
			this.cbFertigungsaufträge.Text = "Fertigungsaufträge";
			this.cbFertigungsaufträge.UseVisualStyleBackColor = true;
			this.cbFertigungsaufträge.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cbStücklisten
			// 
			this.cbStücklisten.AutoSize = true;
			this.cbStücklisten.Location = new System.Drawing.Point(210, 83);
			this.cbStücklisten.Name = "cbStücklisten";
			this.cbStücklisten.Size = new System.Drawing.Size(86, 19);
			this.cbStücklisten.TabIndex = 7;
			this.cbStücklisten.Text = "Stücklisten";
			this.cbStücklisten.UseVisualStyleBackColor = true;
			this.cbStücklisten.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cbLager
			// 
			this.cbLager.AutoSize = true;
			this.cbLager.Location = new System.Drawing.Point(124, 108);
			this.cbLager.Name = "cbLager";
			this.cbLager.Size = new System.Drawing.Size(58, 19);
			this.cbLager.TabIndex = 6;
			this.cbLager.Text = "Lager";
			this.cbLager.UseVisualStyleBackColor = true;
			this.cbLager.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cbInventur
			// 
			this.cbInventur.AutoSize = true;
			this.cbInventur.Location = new System.Drawing.Point(124, 83);
			this.cbInventur.Name = "cbInventur";
			this.cbInventur.Size = new System.Drawing.Size(69, 19);
			this.cbInventur.TabIndex = 5;
			this.cbInventur.Text = "Inventur";
			this.cbInventur.UseVisualStyleBackColor = true;
			this.cbInventur.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cbAufträge
			// 
			this.cbAufträge.AutoSize = true;
			this.cbAufträge.Location = new System.Drawing.Point(19, 108);
			this.cbAufträge.Name = "cbAufträge";
			this.cbAufträge.Size = new System.Drawing.Size(71, 19);
			this.cbAufträge.TabIndex = 4;
			this.cbAufträge.Text = "Aufträge";
			this.cbAufträge.UseVisualStyleBackColor = true;
			this.cbAufträge.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cbBestellungen
			// 
			this.cbBestellungen.AutoSize = true;
			this.cbBestellungen.Location = new System.Drawing.Point(19, 83);
			this.cbBestellungen.Name = "cbBestellungen";
			this.cbBestellungen.Size = new System.Drawing.Size(99, 19);
			this.cbBestellungen.TabIndex = 3;
			this.cbBestellungen.Text = "Bestellungen";
			this.cbBestellungen.UseVisualStyleBackColor = true;
			this.cbBestellungen.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
			// 
			// cobSuchort
			// 
			this.cobSuchort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchort.Location = new System.Drawing.Point(304, 24);
			this.cobSuchort.Name = "cobSuchort";
			this.cobSuchort.Size = new System.Drawing.Size(136, 23);
			this.cobSuchort.TabIndex = 1;
			this.cobSuchort.SelectedIndexChanged += new System.EventHandler(this.cobSuchort_SelectedIndexChanged);
			// 
			// laResults
			// 
			this.laResults.Location = new System.Drawing.Point(4, 126);
			this.laResults.Name = "laResults";
			this.laResults.Size = new System.Drawing.Size(359, 19);
			this.laResults.TabIndex = 9;
			this.laResults.Text = "<results>";
			this.laResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(504, 24);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(87, 21);
			this.dateVon.TabIndex = 9;
			this.dateVon.ContentChanged += new System.EventHandler(this.dateVon_ContentChanged);
			// 
			// lbNurArtikel
			// 
			this.lbNurArtikel.Location = new System.Drawing.Point(8, 54);
			this.lbNurArtikel.Name = "lbNurArtikel";
			this.lbNurArtikel.Size = new System.Drawing.Size(72, 21);
			this.lbNurArtikel.TabIndex = 3;
			this.lbNurArtikel.Text = "Artikel";
			this.lbNurArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(104, 54);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(336, 21);
			this.ucArtikel.TabIndex = 2;
			this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchbegriff.Location = new System.Drawing.Point(104, 24);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(192, 21);
			this.tbSuchbegriff.TabIndex = 0;
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSerial_TextChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(368, 124);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(72, 23);
			this.buErweitern.TabIndex = 8;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Serial/Charge/ Zeichnungs-Nr.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(460, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "von";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(460, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 21);
			this.label4.TabIndex = 4;
			this.label4.Text = "bis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(504, 54);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(87, 21);
			this.dateBis.TabIndex = 10;
			this.dateBis.ContentChanged += new System.EventHandler(this.dateBis_ContentChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvSerials);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(840, 248);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// lvSerials
			// 
			this.lvSerials.AllowColumnReorder = true;
			this.lvSerials.BackColor = System.Drawing.SystemColors.Window;
			this.lvSerials.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chOrt,
            this.chPos,
            this.chArtikelnummer,
            this.chArtikelbezeichnung,
            this.chArtikelbezeichnung2,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chSerial,
            this.chCharge,
            this.chMenge,
            this.chErstellungsdatum});
			this.lvSerials.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSerials.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSerials.FullRowSelect = true;
			this.lvSerials.GridLines = true;
			this.lvSerials.HideSelection = false;
			this.lvSerials.Location = new System.Drawing.Point(3, 17);
			this.lvSerials.MultiSelect = true;
			this.lvSerials.Name = "lvSerials";
			this.lvSerials.Protected = false;
			this.lvSerials.Size = new System.Drawing.Size(834, 228);
			this.lvSerials.TabIndex = 2;
			this.lvSerials.UseCompatibleStateImageBehavior = false;
			this.lvSerials.View = System.Windows.Forms.View.Details;
			this.lvSerials.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSerials_MouseDown);
			this.lvSerials.SelectedIndexChanged += new System.EventHandler(this.lvSerials_SelectedIndexChanged);
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chOrt
			// 
			this.chOrt.Text = "Ort/Beleg";
			this.chOrt.Width = 100;
			// 
			// chPos
			// 
			this.chPos.Text = "Lagerplatz/Pos.";
			this.chPos.Width = 98;
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Art.-Nr.";
			this.chArtikelnummer.Width = 66;
			// 
			// chArtikelbezeichnung
			// 
			this.chArtikelbezeichnung.Text = "Bezeichnung";
			this.chArtikelbezeichnung.Width = 97;
			// 
			// chArtikelbezeichnung2
			// 
			this.chArtikelbezeichnung2.Text = "Bezeichnung 2";
			this.chArtikelbezeichnung2.Width = 96;
			// 
			// chZeichnungsnummer
			// 
			this.chZeichnungsnummer.Text = "Zeichnungsnummer";
			this.chZeichnungsnummer.Width = 100;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			this.chVersion.Width = 55;
			// 
			// chSerial
			// 
			this.chSerial.Text = "Seriennummer";
			this.chSerial.Width = 96;
			// 
			// chCharge
			// 
			this.chCharge.Text = "Chargennummer";
			this.chCharge.Width = 100;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chErstellungsdatum
			// 
			this.chErstellungsdatum.Text = "Erstellungsdatum";
			this.chErstellungsdatum.Width = 100;
			// 
			// timer
			// 
			this.timer.Interval = 500;
			// 
			// timerChecklistBox
			// 
			this.timerChecklistBox.Interval = 50;
			// 
			// SerialSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.gbSuche);
			this.Name = "SerialSuchPanel";
			this.Size = new System.Drawing.Size(840, 400);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// isLoading is set before InitializeComponent and cleared only after the defaults are set.
		/// This keeps the events raised during setup from starting a search. If there is no current
		/// user the constructor returns early, so isLoading stays true and the location list stays
		/// empty.
		/// </summary>
		public SerialSuchPanel()
		{
			isLoading = true;
			InitializeComponent();

			if (User.Current == null)
				return;

			ucArtikel.KundenkatalogVerwenden = KundenkatalogVerwenden.NurSuche;

			this.cobSuchort.Items.AddRange(SerialSuchArt.GetValues());
			cobSuchort.SelectedIndex = 0;

			// Each assignment raises cb_CheckedChanged, so after these lines arraySuchOrte holds
			// all six locations.
			this.cbAufträge.Checked = true;
			this.cbBestellungen.Checked = true;
			this.cbFertigungsaufträge.Checked = true;
			this.cbInventur.Checked = true;
			this.cbLager.Checked = true;
			this.cbStücklisten.Checked = true;

			laResults.Text = "";

			isLoading = false;

			// The twelve types must follow the column order given to lvSerials in
			// InitializeComponent. Only Menge (the eleventh) is Decimal and only Erstellungsdatum
			// (the twelfth) is Date.
			lvSerials.SetColumnTypes(
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.String, 
                WindowsControlLibrary.ZephirColumnTypes.Decimal, 
                WindowsControlLibrary.ZephirColumnTypes.Date);
		}

		/// <summary>
		/// Only disables the boxes. Their checked state and arraySuchOrte stay as they are.
		/// </summary>
		public void SetAllChackboxesProtected()
		{
			cbFertigungsaufträge.Enabled = false;
			cbStücklisten.Enabled = false;
			cbInventur.Enabled = false;
			cbLager.Enabled = false;
			cbAufträge.Enabled = false;
			cbBestellungen.Enabled = false;
		}

		/// <summary>
		/// Zuständig für das Suchen der ausgewählten Objekt 1
		/// </summary>
		public override void SucheBeginnen()
		{
			// Searches nothing while loading or without a user, and shows a notice instead when no
			// location is checked.
			if (isLoading || User.Current == null)
				return;

			if (arraySuchOrte.Count == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie mindestens einen Suchort aus."));
				return;
			}

			try
			{
				// Any progress bar still open is closed before a new one starts. The finally block
				// closes it even if a generator throws, and the exception is still passed on.
				ProgressDialogAsync.DisposeProgressbar();
				ProgressDialogAsync.StartProgressbar(this.ParentForm, Sprachtools.Translate("Aktualisiere..."));

				lvSerials.Items.Clear();
				// Results are appended one location after another. For example, with Lager and
				// Stücklisten checked, all Lager rows come before all Stücklisten rows.
				foreach (SerialSuchOrt suchort in arraySuchOrte)
				{
					SerialSuchGenerator generator = new SerialSuchGenerator(tbSuchbegriff.Text, (SerialSuchArt) cobSuchort.SelectedItem, suchort, dateVon.ZephirValue, dateBis.ZephirValue, this.ucArtikel.Artikel, this.ucLager.Lagerplatz);
					ListViewItem[] itemarray = new ListViewItem[generator.SuchergebnisObjekte.Length];
					int i=0;
					foreach (SuchergebnisObjekt serial in generator.SuchergebnisObjekte)
					{
						// The row gets one empty subitem per column, so every column's Index below
						// points to an existing subitem.
						ListViewItem item = new ListViewItem(new string[lvSerials.Columns.Count]);
						item.SubItems[chSerial.Index].Text = serial.Serial;
						item.SubItems[chCharge.Index].Text = serial.Charge;
						item.SubItems[chZeichnungsnummer.Index].Text = serial.Zeichnungsnummer;
						item.SubItems[chVersion.Index].Text = serial.Version;
						item.SubItems[chOrt.Index].Text = serial.FundOrtBez;
						item.SubItems[chPos.Index].Text = serial.FundPositionBez;
						item.SubItems[chArtikelnummer.Index].Text = serial.Artikelnummer;
						item.SubItems[chArtikelbezeichnung.Index].Text = serial.Artikelbez;
						item.SubItems[chArtikelbezeichnung2.Index].Text = serial.Artikelbez2;
						// For production orders the sign of Menge sets the type. For example,
						// Menge -3 shows as "Einlagerung" with quantity 3, while 0 or more shows
						// as "Entnahme". Other locations show their Singular text without
						// translation.
						if (serial.FundOrt == SerialSuchOrt.Fertigungsaufträge)
						{
							if (serial.Menge < 0)
							{
								item.SubItems[chTyp.Index].Text = Sprachtools.Translate(serial.FundOrt.Singular)
									+ " - " + Sprachtools.Translate("Einlagerung");
								item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(-serial.Menge);
							}
							else
							{
								item.SubItems[chTyp.Index].Text = Sprachtools.Translate(serial.FundOrt.Singular)
									+ " - " + Sprachtools.Translate("Entnahme");
								item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(serial.Menge);
							}
						}
						else
						{
							item.SubItems[chTyp.Index].Text = serial.FundOrt.Singular;
							item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(serial.Menge);
						}
						// The creation date stays blank when Datum is null or not later than
						// DateTime.MinValue.
						if(serial.Datum != null && serial.Datum.Date > DateTime.MinValue)
							item.SubItems[chErstellungsdatum.Index].Text = DatabaseLibrary.ZephirDate.ToShortDateString(serial.Datum);
						// The result object kept in Tag is what other code reads back from a
						// selected row.
						item.Tag = serial;
						itemarray[i++] = item;
					}
					lvSerials.Items.AddRange(itemarray);

				}
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}
			// Refreshes the count text in laResults. This line is reached only when no exception
			// was thrown.
			lvSerials_SelectedIndexChanged(null, null);
		}

		public void SucheBeginnen(string serial, string charge)
		{
			isLoading = true;
			// Joins the two values with a space, for example "A1" and "C7" give "A1 C7". If both
			// are empty only " " remains, and the next step clears it, so the search runs with an
			// empty term. isLoading is set while the text changes, and the full search runs
			// afterwards.
			tbSuchbegriff.Text = Sprachtools.Translate("{0} {1}", serial, charge);
			if (tbSuchbegriff.Text == " ")
				tbSuchbegriff.Clear();
			isLoading = false;
			SucheBeginnen();
		}

		/// <summary>
		/// Liste leeren und Lagereinzelobjekt in die Liste einfügen
		/// </summary>
		public void SucheBeginnen(LagerEinzelobjekt leo)
		{
			// Shows exactly one row, with a SuchergebnisObjekt built from the LagerEinzelobjekt as
			// its Tag, as the search rows have.
			lvSerials.Items.Clear();
			ListViewItem item = new ListViewItem(new string[lvSerials.Columns.Count]);
			
			item.SubItems[chTyp.Index].Text = "Lager";
			item.SubItems[chOrt.Index].Text = User.Current.Datenbankverbindung.gettext("SELECT lo.aBez FROM LagerOrt lo JOIN LagerPlatz lp ON lp.LagerOrtID = lo.LagerOrtID WHERE LagerPlatzID=" + leo.LagerplatzID);
			item.SubItems[chPos.Index].Text = User.Current.Datenbankverbindung.gettext("SELECT aBez FROM LagerPlatz WHERE LagerPlatzID=" + leo.LagerplatzID);
			item.SubItems[chArtikelnummer.Index].Text = User.Current.Datenbankverbindung.gettext("SELECT aArtikelNummer FROM Varianten WHERE VariantenID=" + leo.VariantenID);
			item.SubItems[chArtikelbezeichnung.Index].Text = leo.Bezeichnung;
			item.SubItems[chZeichnungsnummer.Index].Text = leo.Zeichnungsnummer;
			item.SubItems[chVersion.Index].Text = leo.Version;
			item.SubItems[chSerial.Index].Text = leo.Serial;
			item.SubItems[chCharge.Index].Text = leo.Charge;
			item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(leo.Menge);
			item.SubItems[chErstellungsdatum.Index].Text = leo.HerstellungsDatum == null ? "" : leo.HerstellungsDatum.Date.ToShortDateString();
			
			LagerObjekt lo = new LagerObjekt();
			lo.ArtikelID = leo.VariantenID;
			lo.Charge = leo.Charge;
			lo.EKP = leo.EKP;
			lo.FundOrt = SerialSuchOrt.Lager;
			// The location and position names looked up for the row's cells are reused in the
			// tagged object.
			lo.FundOrtBez = item.SubItems[chOrt.Index].Text;
			lo.FundPositionBez = item.SubItems[chPos.Index].Text;
			lo.LagerObjektID = leo.ID;
			lo.Menge = leo.Menge;
			lo.Serial = leo.Serial;
			lo.Version = leo.Version;
			lo.Zeichnungsnummer = leo.Zeichnungsnummer;
			item.Tag = lo;
			lvSerials.Items.Add(item);
		}

		/// <summary>
		/// The panel must sit on a SerialSuchFormular, because its ParentForm is cast to that type
		/// to minimize the dialog.
		/// </summary>
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
			((SerialSuchFormular) this.ParentForm).MinimizeDianlog();
		}

		/// <summary>
		/// Passes the Erweitern button to OnErweitern.
		/// </summary>
		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Typing does not search directly here; the change is passed to OnBenutzereingabe.
		/// </summary>
		private void tbSerial_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbCharge_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}

		private void cobSuchart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Every change to either date starts a new search right away.
		/// </summary>
		private void dateVon_ContentChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void dateBis_ContentChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// The isLoading check here also covers SelectedIndex = 0 in the constructor.
		/// </summary>
		private void cobSuchort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!isLoading)
				SucheBeginnen();
		}

		private void ucArtikel_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Uses neither sender nor e, which is why SucheBeginnen can call it with nulls.
		/// </summary>
		private void lvSerials_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvSerials.SelectedIndices.Count == 0)
			{
				laResults.Text = Sprachtools.Translate("Es wurden {0} Einträge gefunden.", lvSerials.Items.Count);
			}
			else
			{
				laResults.Text = Sprachtools.Translate("Es sind {0} von {1} Einträgen ausgewählt.", lvSerials.SelectedIndices.Count, lvSerials.Items.Count);
			}
		}

		/// <summary>
		/// Returns the same list as ActiveListView.
		/// </summary>
		public ZephirListView SerialListView
		{
			get
			{
				return lvSerials;
			}
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				return lvSerials;
			}
		}

		private void cb_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Suchorte();
		}

		/// <summary>
		/// Rebuilds the list from scratch on each checkbox change, without starting a search
		/// itself.
		/// </summary>
		private void Suchorte()
		{
			arraySuchOrte.Clear();
			if (cbBestellungen.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Einkaufsbelege);
			if (cbAufträge.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Verkaufsbelege);
			if (cbInventur.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Inventuren);
			if (cbLager.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Lager);
			if (cbStücklisten.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Stücklisten);
			if (cbFertigungsaufträge.Checked)
				arraySuchOrte.Add(SerialSuchOrt.Fertigungsaufträge);
		}

		/// <summary>
		/// Each changed Checked value fires cb_CheckedChanged, so arraySuchOrte ends up holding
		/// only Lager. No search is started.
		/// </summary>
		public void NurLagerSuche()
		{
			this.cbAufträge.Checked = false;
			this.cbBestellungen.Checked = false;
			this.cbFertigungsaufträge.Checked = false;
			this.cbInventur.Checked = false;
			this.cbLager.Checked = true;
			this.cbStücklisten.Checked = false;
		}

		/// <summary>
		/// Callers can set this to true to change several filters without a search after each
		/// change.
		/// </summary>
		public bool IsLoading
		{
			get
			{
				return isLoading;
			}
			set
			{
				isLoading = value;
			}
		}

		/// <summary>
		/// Replaces the list's context menu on every mouse press with the one the form builds from
		/// the current menu. The form found must be a SerialSuchFormular.
		/// </summary>
		private void lvSerials_MouseDown(object sender, MouseEventArgs e)
		{
			lvSerials.ContextMenu = ((SerialSuchFormular) this.FindForm()).GetContextMenu(lvSerials.ContextMenu, lvSerials);
		}

		/// <summary>
		/// Gives callers the search text box directly, so they can set the term from outside.
		/// </summary>
		public TextBox SuchBegriff
		{
			get { return this.tbSuchbegriff; }
		}

		public ZephirDatePicker DateBis
		{
			get { return this.dateBis; }
		}

	}
}
