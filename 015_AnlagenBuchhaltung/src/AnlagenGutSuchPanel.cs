/*
 * Provides a Windows Forms search panel for fixed assets. It turns the search text, the field
 * picked in cobSuche and the optional filters (date range, category, checkboxes) into one SQL
 * SELECT, then hands that query to the virtual list view lvAnlageGut, whose QueryItem handler
 * fills each row's cells. The constructor sets the user first, because the User setter supplies
 * dbConn, and then prepares the field list, the column types, the sort column and the category
 * list. Most input handlers only forward to OnBenutzereingabe in the base class. Erweitern and the
 * constructor keep the extended filters' tab stops in step with Extended.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung {

	public class AnlagenGutSuchPanel : SuchPanel {

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvAnlageGut;
		private System.Windows.Forms.GroupBox gbAnlagegut;
		public System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuche;
		public System.Windows.Forms.ColumnHeader chInventarNr;
		public System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.ColumnHeader chStandort;
		public System.Windows.Forms.ColumnHeader chNutzer;
		public System.Windows.Forms.ColumnHeader chKategorie;
		public System.Windows.Forms.ColumnHeader chKaufdatum;
		public System.Windows.Forms.ColumnHeader chEinkaufspreis;
		public System.Windows.Forms.ColumnHeader chLieferant;
		public System.Windows.Forms.ColumnHeader chAnschaffungskosten;
		public System.Windows.Forms.ColumnHeader chNutzungsdauer;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGeringwertigesWG;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWechselOptimal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschrVom;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschrBis;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobKategorie;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.ColumnHeader chSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVollabgeschriebeneAusblenden;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurVerschrottungAnzeigen;
		private System.Windows.Forms.Button buErweitern;
		/// <summary>
		/// Holds the SQL built by the last SucheBeginnen call and is exposed through Query; it
		/// stays null until the first search has run.
		/// </summary>
		private string completequery;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbAnlagegut = new System.Windows.Forms.GroupBox();
			this.lvAnlageGut = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chInventarNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
			this.chKategorie = new System.Windows.Forms.ColumnHeader();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chStandort = new System.Windows.Forms.ColumnHeader();
			this.chNutzer = new System.Windows.Forms.ColumnHeader();
			this.chNutzungsdauer = new System.Windows.Forms.ColumnHeader();
			this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
			this.chEinkaufspreis = new System.Windows.Forms.ColumnHeader();
			this.chAnschaffungskosten = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbNurVerschrottungAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKategorie = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateAbschrVom = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateAbschrBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cbVollabgeschriebeneAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbWechselOptimal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbGeringwertigesWG = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1.SuspendLayout();
			this.gbAnlagegut.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbAnlagegut);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(960, 600);
			this.panel1.TabIndex = 18;
			// 
			// gbAnlagegut
			// 
			this.gbAnlagegut.Controls.Add(this.lvAnlageGut);
			this.gbAnlagegut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAnlagegut.Location = new System.Drawing.Point(0, 128);
			this.gbAnlagegut.Name = "gbAnlagegut";
			this.gbAnlagegut.Padding = new System.Windows.Forms.Padding(6);
			this.gbAnlagegut.Size = new System.Drawing.Size(960, 472);
			this.gbAnlagegut.TabIndex = 3;
			this.gbAnlagegut.TabStop = false;
			this.gbAnlagegut.Text = "Anlagegüter";
			// 
			// lvAnlageGut
			// 
			this.lvAnlageGut.AllowColumnReorder = true;
			this.lvAnlageGut.BackColor = System.Drawing.SystemColors.Window;
			this.lvAnlageGut.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chInventarNr,
            this.chBezeichnung,
            this.chSeriennummer,
            this.chKategorie,
            this.chLieferant,
            this.chStandort,
            this.chNutzer,
            this.chNutzungsdauer,
            this.chKaufdatum,
            this.chEinkaufspreis,
            this.chAnschaffungskosten});
			this.lvAnlageGut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAnlageGut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvAnlageGut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAnlageGut.FullRowSelect = true;
			this.lvAnlageGut.GridLines = true;
			this.lvAnlageGut.HideSelection = false;
			this.lvAnlageGut.Location = new System.Drawing.Point(6, 20);
			this.lvAnlageGut.Name = "lvAnlageGut";
			this.lvAnlageGut.Protected = false;
			this.lvAnlageGut.SekundärSortierung = null;
			this.lvAnlageGut.Size = new System.Drawing.Size(948, 446);
			this.lvAnlageGut.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvAnlageGut.TabIndex = 3;
			this.lvAnlageGut.TabStop = false;
			this.lvAnlageGut.UseCompatibleStateImageBehavior = false;
			this.lvAnlageGut.View = System.Windows.Forms.View.Details;
			this.lvAnlageGut.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvAnlageGut_QueryItem);
			// 
			// chInventarNr
			// 
			this.chInventarNr.Text = "InventarNr";
			this.chInventarNr.Width = 82;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = Bezeichnung;
			this.chBezeichnung.Width = 95;
			// 
			// chSeriennummer
			// 
			this.chSeriennummer.Text = Seriennummer;
			this.chSeriennummer.Width = 120;
			// 
			// chKategorie
			// 
			this.chKategorie.Text = Kategorie;
			this.chKategorie.Width = 85;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = Lieferant;
			this.chLieferant.Width = 82;
			// 
			// chStandort
			// 
			this.chStandort.Text = "Arbeitsplatz";
			this.chStandort.Width = 68;
			// 
			// chNutzer
			// 
			this.chNutzer.Text = Nutzer;
			this.chNutzer.Width = 73;
			// 
			// chNutzungsdauer
			// 
			this.chNutzungsdauer.Text = "Nutzungsdauer";
			this.chNutzungsdauer.Width = 81;
			// 
			// chKaufdatum
			// 
			this.chKaufdatum.Text = "Kaufdatum";
			this.chKaufdatum.Width = 81;
			// 
			// chEinkaufspreis
			// 
			this.chEinkaufspreis.Text = "Einkaufspreis";
			this.chEinkaufspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinkaufspreis.Width = 89;
			// 
			// chAnschaffungskosten
			// 
			this.chAnschaffungskosten.Text = "Anschaffungskosten";
			this.chAnschaffungskosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAnschaffungskosten.Width = 128;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbNurVerschrottungAnzeigen);
			this.gbSuche.Controls.Add(this.label4);
			this.gbSuche.Controls.Add(this.cobKategorie);
			this.gbSuche.Controls.Add(this.label3);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.dateAbschrVom);
			this.gbSuche.Controls.Add(this.dateAbschrBis);
			this.gbSuche.Controls.Add(this.cbVollabgeschriebeneAusblenden);
			this.gbSuche.Controls.Add(this.cbWechselOptimal);
			this.gbSuche.Controls.Add(this.cbGeringwertigesWG);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobSuche);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(960, 128);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cbNurVerschrottungAnzeigen
			// 
			this.cbNurVerschrottungAnzeigen.Location = new System.Drawing.Point(769, 72);
			this.cbNurVerschrottungAnzeigen.Name = "cbNurVerschrottungAnzeigen";
			this.cbNurVerschrottungAnzeigen.Size = new System.Drawing.Size(180, 24);
			this.cbNurVerschrottungAnzeigen.TabIndex = 9;
			this.cbNurVerschrottungAnzeigen.Text = "Nur Verschrottung anzeigen";
			this.cbNurVerschrottungAnzeigen.CheckedChanged += new System.EventHandler(this.cbNurVerschrottungAnzeigen_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 23);
			this.label4.TabIndex = 27;
			this.label4.Text = Kategorie;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobKategorie
			// 
			this.cobKategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKategorie.IsReadOnly = false;
			this.cobKategorie.Location = new System.Drawing.Point(88, 56);
			this.cobKategorie.Name = "cobKategorie";
			this.cobKategorie.Size = new System.Drawing.Size(304, 23);
			this.cobKategorie.Sorted = true;
			this.cobKategorie.TabIndex = 2;
			this.cobKategorie.SelectedIndexChanged += new System.EventHandler(this.cobKategorie_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(456, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(264, 21);
			this.label3.TabIndex = 25;
			this.label3.Text = "Alle Anlagegüter mit Abschreibungsdatum vom ";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(824, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 21);
			this.label2.TabIndex = 24;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dateAbschrVom
			// 
			this.dateAbschrVom.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschrVom.Location = new System.Drawing.Point(728, 24);
			this.dateAbschrVom.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschrVom.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschrVom.Name = "dateAbschrVom";
			this.dateAbschrVom.Size = new System.Drawing.Size(87, 21);
			this.dateAbschrVom.TabIndex = 4;
			this.dateAbschrVom.Validating += new System.ComponentModel.CancelEventHandler(this.dateAbschrVom_Validating);
			// 
			// dateAbschrBis
			// 
			this.dateAbschrBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschrBis.Location = new System.Drawing.Point(856, 24);
			this.dateAbschrBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschrBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschrBis.Name = "dateAbschrBis";
			this.dateAbschrBis.Size = new System.Drawing.Size(88, 21);
			this.dateAbschrBis.TabIndex = 5;
			this.dateAbschrBis.Validating += new System.ComponentModel.CancelEventHandler(this.dateAbschrBis_Validating);
			// 
			// cbVollabgeschriebeneAusblenden
			// 
			this.cbVollabgeschriebeneAusblenden.Location = new System.Drawing.Point(456, 48);
			this.cbVollabgeschriebeneAusblenden.Name = "cbVollabgeschriebeneAusblenden";
			this.cbVollabgeschriebeneAusblenden.Size = new System.Drawing.Size(280, 24);
			this.cbVollabgeschriebeneAusblenden.TabIndex = 6;
			this.cbVollabgeschriebeneAusblenden.Text = "Voll abgeschriebene Anlagegüter ausblenden";
			this.cbVollabgeschriebeneAusblenden.CheckedChanged += new System.EventHandler(this.cbVollabgeschrieben_CheckedChanged);
			// 
			// cbWechselOptimal
			// 
			this.cbWechselOptimal.Location = new System.Drawing.Point(456, 96);
			this.cbWechselOptimal.Name = "cbWechselOptimal";
			this.cbWechselOptimal.Size = new System.Drawing.Size(336, 24);
			this.cbWechselOptimal.TabIndex = 8;
			this.cbWechselOptimal.Text = "Anlagegüter im optimalen Wechseljahr für Abschreibung";
			this.cbWechselOptimal.CheckedChanged += new System.EventHandler(this.cbWechselOptimal_CheckedChanged);
			// 
			// cbGeringwertigesWG
			// 
			this.cbGeringwertigesWG.Location = new System.Drawing.Point(456, 72);
			this.cbGeringwertigesWG.Name = "cbGeringwertigesWG";
			this.cbGeringwertigesWG.Size = new System.Drawing.Size(272, 24);
			this.cbGeringwertigesWG.TabIndex = 7;
			this.cbGeringwertigesWG.Text = "Nur geringwertige Wirtschaftsgüter anzeigen";
			this.cbGeringwertigesWG.CheckedChanged += new System.EventHandler(this.cbGeringwertigesWG_CheckedChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.AllowDrop = true;
			this.buErweitern.Location = new System.Drawing.Point(288, 88);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "<erweitern>";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cobSuche
			// 
			this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuche.Location = new System.Drawing.Point(288, 24);
			this.cobSuche.Name = "cobSuche";
			this.cobSuche.Size = new System.Drawing.Size(104, 23);
			this.cobSuche.TabIndex = 1;
			this.cobSuche.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(272, 16);
			this.tbSearchResult.TabIndex = 3;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.MaxLength = 100;
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(192, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AnlagenGutSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "AnlagenGutSuchPanel";
			this.Size = new System.Drawing.Size(960, 600);
			this.panel1.ResumeLayout(false);
			this.gbAnlagegut.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
        #region Spaltenbezeichnungen

        /// <summary>
        /// Each text serves as a cobSuche item, as a case label in SucheBeginnen and, for several
        /// constants, as a column header or label text, so changing a value changes all of these
        /// together.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Bezeichnung = "Bezeichnung";
        private const string Inventarnummer = "Inventarnummer";
        private const string Nutzer = "Nutzer";
        private const string Lieferant = "Lieferant";
        private const string Kategorie = "Kategorie";
        private const string Seriennummer = "Seriennummer";

        #endregion

        /// <summary>
        /// With no current user the constructor stops right after building the layout, so cobSuche
        /// stays empty, no column types are set and the category list is never loaded.
        /// </summary>
        public AnlagenGutSuchPanel() {
			this.User = Benutzerverwaltung.User.Current;
			InitializeComponent();

			if (User == null) {
				return;
			}
			// Same toggle as in Erweitern, so that Tab reaches the extended filters only when
			// Extended is true.
			if (Extended) {
				dateAbschrVom.TabStop = true;
				dateAbschrBis.TabStop = true;
				cbVollabgeschriebeneAusblenden.TabStop = true;
				cbGeringwertigesWG.TabStop = true;
				cbWechselOptimal.TabStop = true;
				cbNurVerschrottungAnzeigen.TabStop = true;
			} else {
				dateAbschrVom.TabStop = false;
				dateAbschrBis.TabStop = false;
				cbVollabgeschriebeneAusblenden.TabStop = false;
				cbGeringwertigesWG.TabStop = false;
				cbWechselOptimal.TabStop = false;
				cbNurVerschrottungAnzeigen.TabStop = false;
			}

			cobSuche.Items.Add(AlleFelder);
			cobSuche.Items.Add(Bezeichnung);
			cobSuche.Items.Add(Inventarnummer);
			cobSuche.Items.Add(Nutzer);
			cobSuche.Items.Add(Lieferant);
			cobSuche.Items.Add(Kategorie);
			cobSuche.Items.Add(Seriennummer);
            // On a DropDownList combo, setting Text selects the matching item, so SelectedItem is
            // non-null when the public SucheBeginnen runs; any SelectedIndexChanged raised here
            // starts no search because tbSuche is still empty.
            cobSuche.Text = AlleFelder;
			cbGeringwertigesWG.Checked = false;
			cbWechselOptimal.Checked = false;
			cbNurVerschrottungAnzeigen.Checked = false;

			// The array is sized to the column count; chSeriennummer gets no entry and keeps the
			// default value of ZephirColumnTypes.
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvAnlageGut.Columns.Count];
			columnTypes[chInventarNr.Index] = ZephirColumnTypes.InvoiceNumber;
			columnTypes[chKaufdatum.Index] = ZephirColumnTypes.Date;
			columnTypes[chAnschaffungskosten.Index] = ZephirColumnTypes.Money;
			columnTypes[chBezeichnung.Index] = ZephirColumnTypes.Text;
			columnTypes[chEinkaufspreis.Index] = ZephirColumnTypes.Money;
			columnTypes[chKategorie.Index] = ZephirColumnTypes.Text;
			columnTypes[chLieferant.Index] = ZephirColumnTypes.Text;
			columnTypes[chNutzer.Index] = ZephirColumnTypes.Text;
			columnTypes[chNutzungsdauer.Index] = ZephirColumnTypes.Number;
			columnTypes[chStandort.Index] = ZephirColumnTypes.Text;
			lvAnlageGut.SetColumnTypes(columnTypes);

			lvAnlageGut.SetSortingColumn("aInventarNr", true);

			// Fills the category list from table AnlagenKategorien, using the dbConn that was set
			// by the User setter above.
			cobKategorie.SetContent(Kategorie, this.dbConn, "AnlagenKategorien", "KategorieID", "aKategorieName");
		}

		public override ZephirListView ActiveListView {
			get {
				return this.lvAnlageGut;
			}
		}

		public ZephirListView AnlageGutListView {
			get {
				return this.lvAnlageGut;
			}
		}

		/// <summary>
		/// Only a setter is defined; assigning null stores null but leaves the previous dbConn in
		/// place.
		/// </summary>
		public override Benutzerverwaltung.User User {
			set {
				this.user = value;
				if (value != null) {
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// Setting tbSuche.Text raises TextChanged, which reaches OnBenutzereingabe; null or empty
		/// input puts whatever Sprachtools.Translate returns for an empty key into the box.
		/// </summary>
		public void VorauswahlSetzen(string nummer) {
			if (!(nummer == null || nummer == "")) {
				this.tbSuche.Text = nummer;
				return;
			}
			this.tbSuche.Text = Sprachtools.Translate("");      
		}

		public override void SuchfeldFokussieren() {
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// Returns without touching the list when there is no connection.
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation) {
			if (dbConn == null) {
				return;
			}
			string selektiereFelders =
				"SELECT aInventarNr"
                + ", a.aBezeichnung"
				+ ", aSeriennummer"
                + ", aKategorieName"
                + ", lieferant.aFirm1"
                + ", ap.aBezeichnung as aBez"
                + ", aNutzer"
                + ", Nutzungsdauer"
                + ", dateKaufdatum"
                + ", fpEinkaufspreis"
                + ", fpAnschaffungskosten"
                + ", a.AnlagegutID"
                + ", az.AbZuschrArtID"
				+ ", sk.Nummer";

			string selektiereVon =
				" FROM Anlagegut a " +
                "LEFT JOIN AnlagenKategorien k on  a.KategorieID = k.KategorieID " +
                "LEFT JOIN sachkonto sk on k.AnlageKontoID = sk.SachKontoID " +
                "LEFT JOIN kunden lieferant on lieferant.kundenID=a.lieferantID " +
                "LEFT JOIN Arbeitsplaetze ap on a.ArbeitsplatzID = ap.ArbeitsplatzID " +
                "LEFT JOIN AbZuschreibung az on az.AnlageGutID = a.AnlageGutID " +	
				"WHERE ";

			// Each optional prefix condition ends in "AND ", so the field search condition from
			// the switch can be appended directly after it.
			string where = "";

			// bestimmt, ob vollabgeschrieben oder verschrottet Anlagegüter ausgeblendet werden sollen
			if (this.cbNurVerschrottungAnzeigen.Checked) {
				where += "a.AnlagegutID IN (SELECT AnlagegutID FROM abzuschreibung WHERE AbZuschrArtID=3) AND ";
			} else {
                // Hides an asset only when its depreciation end date has passed and its residual
                // value is not above zero, or when it has a record with AbZuschrArtID 3; this
                // check is skipped entirely while the scrap-only box is ticked.
                if (cbVollabgeschriebeneAusblenden.Checked) {
				    where += "(dateEndeAbschreibung>" + dbConn.Functions.Date.ExpressionString + " OR fpRestwert>0) " +
                        "AND a.AnlagegutID NOT IN (SELECT AnlagegutID FROM abzuschreibung WHERE AbZuschrArtID=3) AND ";
			    }
            }
			// An empty search is replaced with "*" before it is handed to
			// SucheToolkit.GetSuchString.
			if (search == "") {
				search = "*";
			}
			switch (searchLocation) {
				case AlleFelder:
					where += SucheToolkit.GetSuchString(new string[] { "aSeriennummer", "aInventarNr", "a.aBezeichnung", "aNutzer", "lieferant.aFirm1"
                        , "aKategorieName"}, search);
					break;
				case Bezeichnung:
                    where += SucheToolkit.GetSuchString(new string[] { "a.aBezeichnung" }, search);
					break;
				case Inventarnummer:
                    where += SucheToolkit.GetSuchString(new string[] { "aInventarNr" }, search);
					break;
                case Nutzer:
                    where += SucheToolkit.GetSuchString(new string[] { "aNutzer" }, search);
					break;
				case Lieferant:
                    where += SucheToolkit.GetSuchString(new string[] { "lieferant.aFirm1" }, search);
					break;
				case Kategorie:
                    where += SucheToolkit.GetSuchString(new string[] { "aKategorieName" }, search);
					break;
				case Seriennummer:
                    where += SucheToolkit.GetSuchString(new string[] { "aSeriennummer" }, search);
					break;				
			}
			// The low-value limit and the optimal-year filter apply only when the scrap-only box
			// is off.
			if (!this.cbNurVerschrottungAnzeigen.Checked) {
				if (this.cbGeringwertigesWG.Checked) {
					where += " AND a.fpEinkaufspreis <= " + DbTools.ValueToDBValue(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().BetragGwG);
				}
				// The computed year is the start year plus Nutzungsdauer, minus the rounded
				// 100/fpAfaSatz, plus 1. Example: start year Y, Nutzungsdauer 10 and fpAfaSatz 20
				// give ROUND(5)=5 and Y+6, which must equal the database server's current year;
				// only degressive assets match.
				if (this.cbWechselOptimal.Checked) {
					where += " AND year(a.dateAbschreibung)+(Nutzungsdauer-ROUND(100/fpAfaSatz)+1) = " + dbConn.GetDate().Year +
						" AND a.AbschreibungsmethodeID = " + (int)AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.degressiv;
				}
			}
			//Falls ein Zeitraum gesetzt wurde
			if (this.dateAbschrVom.ZephirValue != null && this.dateAbschrBis.ZephirValue != null) {
				// If the from date is later than the to date, a notification is shown and no date
				// condition is added, but the search still runs.
				if (this.dateAbschrVom.ZephirValue <= this.dateAbschrBis.ZephirValue) {
					where += " AND a.dateAbschreibung <= " + DbTools.DateToDBValue(dateAbschrBis.ZephirValue) +
					" AND a.dateAbschreibung >= " + DbTools.DateToDBValue(dateAbschrVom.ZephirValue);
				} else {
					ZephirEvents.Notification(Sprachtools.Translate("Bitte überprüfen Sie Ihre Eingabe!"));
				}
			} else if (this.dateAbschrVom.ZephirValue != null && this.dateAbschrBis.ZephirValue == null) {
				where += " AND a.dateAbschreibung >= " + DbTools.DateToDBValue(dateAbschrVom.ZephirValue);
			} else if (this.dateAbschrBis.ZephirValue != null && this.dateAbschrVom.ZephirValue == null) {
				where += " AND a.dateAbschreibung <= " + DbTools.DateToDBValue(dateAbschrBis.ZephirValue);
			}
			// Single quotes are doubled for the SQL literal, so O'Neil becomes 'O''Neil'.
			if (cobKategorie.SelectedItem != null) {
				where += " AND k.aKategoriename = '" + cobKategorie.SelectedItem.ToString().Replace("'", "''") + "'";
			}
			where += " GROUP BY a.AnlagegutID"; //Groupby required to get each anlagegut only once in the list
			completequery = selektiereFelders + selektiereVon + where;
			// Init receives Benutzerverwaltung.User.Current's connection rather than dbConn, along
			// with AnlagegutID as the key column and 500; the result count from
			// lvAnlageGut.Results is then shown in tbSearchResult.
			lvAnlageGut.Init(Benutzerverwaltung.User.Current.Datenbankverbindung, completequery, "AnlagegutID", 500);

			base.DisplayResultStatus(this.tbSearchResult, lvAnlageGut.Results);
		}

		/// <summary>
		/// Returns null until a search has been built.
		/// </summary>
		public string Query {
			get {
				return completequery;
			}
        }

        /// <summary>
        /// The selected item's text must equal one of the field constants; any other text adds no
        /// field condition.
        /// </summary>
        public override void SucheBeginnen() {
			SucheBeginnen(this.tbSuche.Text, this.cobSuche.SelectedItem.ToString());
		}

		/// <summary>
		/// Changing the field reruns the search only when search text is present, and shows the
		/// wait message first.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.tbSuche.Text != "") {
				this.tbSearchResult.Text = Sprachtools.Translate("Bitte warten, Suche läuft...");
				this.SucheBeginnen();
            }
		}

		/// <summary>
		/// Like the other input handlers below, this only reports the change to the base class,
		/// which decides whether and when to search.
		/// </summary>
		private void tbSuche_TextChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void buErweitern_Click(object sender, EventArgs e) {
			this.Erweitern();
		}

		/// <summary>
		/// OnErweitern receives the button before Extended is read, so the tab stops follow the
		/// state that OnErweitern leaves behind.
		/// </summary>
		public override void Erweitern() {
			OnErweitern(this.buErweitern);
			if (Extended) {
				dateAbschrVom.TabStop = true;
				dateAbschrBis.TabStop = true;
				cbVollabgeschriebeneAusblenden.TabStop = true;
				cbGeringwertigesWG.TabStop = true;
				cbWechselOptimal.TabStop = true;
				cbNurVerschrottungAnzeigen.TabStop = true;
			} else {
				dateAbschrVom.TabStop = false;
				dateAbschrBis.TabStop = false;
				cbVollabgeschriebeneAusblenden.TabStop = false;
				cbGeringwertigesWG.TabStop = false;
				cbWechselOptimal.TabStop = false;
				cbNurVerschrottungAnzeigen.TabStop = false;
			}
		}

		private void cbGeringwertigesWG_CheckedChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void cbWechselOptimal_CheckedChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void cbVollabgeschrieben_CheckedChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void cbNurVerschrottungAnzeigen_CheckedChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void dateAbschrVom_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void dateAbschrBis_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		private void cobKategorie_SelectedIndexChanged(object sender, EventArgs e) {
			OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Cells are filled by each header's Index, so they land in the right column whatever the
		/// AddRange order or the user's display reordering. The n2 format uses the current culture,
		/// so 1234.5 shows as 1.234,50 under German settings. aBezeichnung is the asset's own name,
		/// while the workplace name arrives as aBez.
		/// </summary>
		private void lvAnlageGut_QueryItem(ListViewItem lvi, DataRecordEx dr){
			lvi.SubItems[chAnschaffungskosten.Index].Text = dr.GetDecimal("fpAnschaffungskosten").ToString("n2");
			lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
			lvi.SubItems[chEinkaufspreis.Index].Text = dr.GetDecimal("fpEinkaufspreis").ToString("n2");
			lvi.SubItems[chInventarNr.Index].Text = dr.GetString("aInventarNr");
            lvi.SubItems[chKategorie.Index].Text = dr.GetString("aKategorieName");
            lvi.SubItems[chSeriennummer.Index].Text = dr.GetString("aSeriennummer");
			// A missing purchase date leaves the cell with whatever Sprachtools.Translate returns
			// for an empty key.
			if (dr.GetZephirDate("dateKaufdatum") != null) {
				lvi.SubItems[chKaufdatum.Index].Text = dr.GetZephirDate("dateKaufdatum").Date.ToShortDateString();
			} else {
				lvi.SubItems[chKaufdatum.Index].Text =  Sprachtools.Translate("");
			}
			lvi.SubItems[chLieferant.Index].Text = dr.GetString("aFirm1");
			lvi.SubItems[chNutzer.Index].Text = dr.GetString("aNutzer");
			lvi.SubItems[chNutzungsdauer.Index].Text = dr.GetInt32("Nutzungsdauer").ToString();
			lvi.SubItems[chStandort.Index].Text = dr.GetString("aBez");
		}
	}
}
