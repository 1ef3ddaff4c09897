/*
 * Searches the cash sheets (Kassenblätter) of the cash book chosen in the picker and shows them in
 * an upper list, with a lower list for the entries (Kassenbelege) of one sheet. The constructor
 * fills the search-field combo and sets the column types of both lists. SucheBeginnen builds one
 * FROM/WHERE clause from the cash book ID, the chosen search field and the "also closed" checkbox,
 * uses it first to count the matches and then to read at most 100 rows into the sheet list, keying
 * each row by its KassenblattID. EinträgeFüllen rebuilds the entry list from a Kassenblatt and
 * keeps the previously selected entry selected, while UpdateEintragListView refreshes a single
 * entry row in place. Text, combo and checkbox changes are all forwarded to OnBenutzereingabe, and
 * Listenwechsel moves focus from the search box to the sheet list and then to the entry list.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using ReWeModul.Kassenbuch;

namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für KassenblattSuchPanel.
	/// </summary>
	public class KassenblattSuchPanel : SuchPanel
	{
		private const string Betrag = "Betrag";
		private const string AlleFelder = "Alle Felder";
		private const string Datum = "Datum";
	    private const string Bearbeiter = "Bearbeiter";
		/// <summary>
		/// Nummer and Bezeichnung are used three ways: as combo items, as switch labels in
		/// SucheBeginnen, and as the column aliases read back from the reader, so they must stay
		/// equal to the "as Nummer" and "as Bezeichnung" aliases in the query.
		/// </summary>
		private const string Bezeichnung = "Bezeichnung";
        private const string Nummer = "Nummer";
	    private const string Kontonummer = "Kto.Nummer";

		private IContainer components;
		private ImageList imageList2;
		private Panel panel1;
		public GroupBox gbSuche;
		public ZephirTextBox tbSuchText;
		private ZephirLabel label1;
		private ZephirComboBox cobSuchFelder;
		public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private Button buErweitern;
        private ZephirCheckBox cbAlle;
        private int displayMax = 5000;
        private ZephirLabel label2;

		protected internal KassenbuchPicker ucKassenbuch;
        private FocusableGroupBox fgbKassenblatt;
	    private FocusableGroupBox fgbEinträge;
        private ZephirListView lvEintragListView;
        private ZephirSplitter splKassenbeleg;
        private ZephirListView lvKassenblattListView;
        /// <summary>
        /// Indexes into imageList2, which is the SmallImageList of the entry list: image 1 marks
        /// booked entries and image 0 marks unbooked ones.
        /// </summary>
        private readonly int verbuchenImageIndex = 1;
	    private readonly int unverbuchenImageIndex = 0;
        private ColumnHeader chBNummer;
        private ColumnHeader chEinnahme;
        private ColumnHeader chAusgabe;
        private ColumnHeader chBestand;
        private ColumnHeader chGegenkontoNr;
        private ColumnHeader chBelegNr1;
        private ColumnHeader chBelegDatum;
        private ColumnHeader chSTSchl;
        private ColumnHeader chBuchungstext;
        private ColumnHeader chSteuerBetrag;
        private ColumnHeader chKostenstelleID;
        private ColumnHeader chKostentraegerID;
        private ColumnHeader chBelegNr2;
        private ColumnHeader chBearbeiter;
        private ColumnHeader chKassenblattNr;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chKontoNr;
        private ColumnHeader chAnfangsbesatnd;
        private ColumnHeader chEinnahmen;
        private ColumnHeader chAusgaben;
        private ColumnHeader chEndbestand;
        private ColumnHeader chStatus;
	    private ColumnHeader chEroeffnetDatum;
        private ColumnHeader chGeoeffnetVon;
        private ColumnHeader chDatumVerbucht;
        private ColumnHeader chVerbuchtVon;

		/// <summary>
		/// The components container owns imageList2, so disposing it also frees the image list
		/// before the base control is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KassenblattSuchPanel));
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.fgbKassenblatt = new WindowsControlLibrary.FocusableGroupBox();
            this.fgbEinträge = new WindowsControlLibrary.FocusableGroupBox();
            this.lvEintragListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBNummer = new System.Windows.Forms.ColumnHeader();
            this.chEinnahme = new System.Windows.Forms.ColumnHeader();
            this.chAusgabe = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.chGegenkontoNr = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
            this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
            this.chSTSchl = new System.Windows.Forms.ColumnHeader();
            this.chBuchungstext = new System.Windows.Forms.ColumnHeader();
            this.chSteuerBetrag = new System.Windows.Forms.ColumnHeader();
            this.chKostenstelleID = new System.Windows.Forms.ColumnHeader();
            this.chKostentraegerID = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.splKassenbeleg = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.lvKassenblattListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKassenblattNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chAnfangsbesatnd = new System.Windows.Forms.ColumnHeader();
            this.chEinnahmen = new System.Windows.Forms.ColumnHeader();
            this.chAusgaben = new System.Windows.Forms.ColumnHeader();
            this.chEndbestand = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chEroeffnetDatum = new System.Windows.Forms.ColumnHeader();
            this.chGeoeffnetVon = new System.Windows.Forms.ColumnHeader();
            this.chDatumVerbucht = new System.Windows.Forms.ColumnHeader();
            this.chVerbuchtVon = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKassenbuch = new BuchungModul.KassenbuchPicker();
            this.cbAlle = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.panel1.SuspendLayout();
            this.fgbKassenblatt.SuspendLayout();
            this.fgbEinträge.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.fgbKassenblatt);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(432, 568);
            this.panel1.TabIndex = 18;
            // 
            // fgbKassenblatt
            // 
            this.fgbKassenblatt.Controls.Add(this.fgbEinträge);
            this.fgbKassenblatt.Controls.Add(this.splKassenbeleg);
            this.fgbKassenblatt.Controls.Add(this.lvKassenblattListView);
            this.fgbKassenblatt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbKassenblatt.Location = new System.Drawing.Point(0, 128);
            this.fgbKassenblatt.Name = "fgbKassenblatt";
            this.fgbKassenblatt.Size = new System.Drawing.Size(432, 440);
            this.fgbKassenblatt.TabIndex = 2;
            this.fgbKassenblatt.TabStop = false;
            this.fgbKassenblatt.Text = "Kassenblätter";
            // 
            // fgbEinträge
            // 
            this.fgbEinträge.Controls.Add(this.lvEintragListView);
            this.fgbEinträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbEinträge.ForeColor = System.Drawing.Color.Black;
            this.fgbEinträge.Location = new System.Drawing.Point(3, 144);
            this.fgbEinträge.Name = "fgbEinträge";
            this.fgbEinträge.Size = new System.Drawing.Size(426, 293);
            this.fgbEinträge.TabIndex = 2;
            this.fgbEinträge.TabStop = false;
            this.fgbEinträge.Text = "Kassenbelege";
            // 
            // lvEintragListView
            // 
            this.lvEintragListView.AllowColumnReorder = true;
            this.lvEintragListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvEintragListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBNummer,
            this.chEinnahme,
            this.chAusgabe,
            this.chBestand,
            this.chGegenkontoNr,
            this.chBelegNr1,
            this.chBelegDatum,
            this.chSTSchl,
            this.chBuchungstext,
            this.chSteuerBetrag,
            this.chKostenstelleID,
            this.chKostentraegerID,
            this.chBelegNr2,
            this.chBearbeiter});
            this.lvEintragListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEintragListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEintragListView.FullRowSelect = true;
            this.lvEintragListView.GridLines = true;
            this.lvEintragListView.HideSelection = false;
            this.lvEintragListView.Location = new System.Drawing.Point(3, 17);
            this.lvEintragListView.Name = "lvEintragListView";
            this.lvEintragListView.Protected = false;
            this.lvEintragListView.Size = new System.Drawing.Size(420, 273);
            this.lvEintragListView.SmallImageList = this.imageList2;
            this.lvEintragListView.TabIndex = 0;
            this.lvEintragListView.UseCompatibleStateImageBehavior = false;
            this.lvEintragListView.View = System.Windows.Forms.View.Details;
            // 
            // chBNummer
            // 
            this.chBNummer.Text = "Nr.";
            // 
            // chEinnahme
            // 
            this.chEinnahme.Text = "Einnahme";
            this.chEinnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinnahme.Width = 80;
            // 
            // chAusgabe
            // 
            this.chAusgabe.Text = "Ausgabe";
            this.chAusgabe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAusgabe.Width = 80;
            // 
            // chBestand
            // 
            this.chBestand.Text = "Bestand";
            this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestand.Width = 80;
            // 
            // chGegenkontoNr
            // 
            this.chGegenkontoNr.Text = "Gegenkonto";
            this.chGegenkontoNr.Width = 96;
            // 
            // chBelegNr1
            // 
            this.chBelegNr1.Text = "Belegnr. 1";
            // 
            // chBelegDatum
            // 
            this.chBelegDatum.Text = "Belegdatum";
            this.chBelegDatum.Width = 80;
            // 
            // chSTSchl
            // 
            this.chSTSchl.Text = "StSchl";
            this.chSTSchl.Width = 25;
            // 
            // chBuchungstext
            // 
            this.chBuchungstext.Text = "Buchungstext";
            this.chBuchungstext.Width = 100;
            // 
            // chSteuerBetrag
            // 
            this.chSteuerBetrag.Text = "Steuer";
            this.chSteuerBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKostenstelleID
            // 
            this.chKostenstelleID.Text = "Kostenstelle";
            this.chKostenstelleID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenstelleID.Width = 80;
            // 
            // chKostentraegerID
            // 
            this.chKostentraegerID.Text = "Kostenträger";
            this.chKostentraegerID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBelegNr2
            // 
            this.chBelegNr2.Text = "Belegnummer 2";
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter";
            // 
            // splKassenbeleg
            // 
            this.splKassenbeleg.Dock = System.Windows.Forms.DockStyle.Top;
            this.splKassenbeleg.Location = new System.Drawing.Point(3, 128);
            this.splKassenbeleg.MinExtra = 50;
            this.splKassenbeleg.MinSize = 50;
            this.splKassenbeleg.Name = "splKassenbeleg";
            this.splKassenbeleg.Size = new System.Drawing.Size(426, 16);
            this.splKassenbeleg.TabIndex = 1;
            this.splKassenbeleg.TabStop = false;
            // 
            // lvKassenblattListView
            // 
            this.lvKassenblattListView.AllowColumnReorder = true;
            this.lvKassenblattListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvKassenblattListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKassenblattNr,
            this.chBezeichnung,
            this.chKontoNr,
            this.chAnfangsbesatnd,
            this.chEinnahmen,
            this.chAusgaben,
            this.chEndbestand,
            this.chStatus,
            this.chEroeffnetDatum,
            this.chGeoeffnetVon,
            this.chDatumVerbucht,
            this.chVerbuchtVon});
            this.lvKassenblattListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvKassenblattListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKassenblattListView.FullRowSelect = true;
            this.lvKassenblattListView.GridLines = true;
            this.lvKassenblattListView.HideSelection = false;
            this.lvKassenblattListView.Location = new System.Drawing.Point(3, 17);
            this.lvKassenblattListView.MultiSelect = true;
            this.lvKassenblattListView.Name = "lvKassenblattListView";
            this.lvKassenblattListView.Protected = false;
            this.lvKassenblattListView.Size = new System.Drawing.Size(426, 111);
            this.lvKassenblattListView.TabIndex = 0;
            this.lvKassenblattListView.UseCompatibleStateImageBehavior = false;
            this.lvKassenblattListView.View = System.Windows.Forms.View.Details;
            // 
            // chKassenblattNr
            // 
            this.chKassenblattNr.Text = "Nr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 84;
            // 
            // chKontoNr
            // 
            this.chKontoNr.Text = "KontoNr";
            // 
            // chAnfangsbesatnd
            // 
            this.chAnfangsbesatnd.Text = "Anfangsbestand";
            this.chAnfangsbesatnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnfangsbesatnd.Width = 80;
            // 
            // chEinnahmen
            // 
            this.chEinnahmen.Text = "Einnahmen";
            this.chEinnahmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chAusgaben
            // 
            this.chAusgaben.Text = "Ausgaben";
            this.chAusgaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chEndbestand
            // 
            this.chEndbestand.Text = "Endbestand";
            this.chEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chEroeffnetDatum
            // 
            this.chEroeffnetDatum.Text = "Geöffnet Datum";
            // 
            // chGeoeffnetVon
            // 
            this.chGeoeffnetVon.Text = "Geöffnet von";
            this.chGeoeffnetVon.Width = 100;
            // 
            // chDatumVerbucht
            // 
            this.chDatumVerbucht.Text = "Abgeschl. am";
            this.chDatumVerbucht.Width = 70;
            // 
            // chVerbuchtVon
            // 
            this.chVerbuchtVon.Text = "Abgeschl. von";
            this.chVerbuchtVon.Width = 100;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.ucKassenbuch);
            this.gbSuche.Controls.Add(this.cbAlle);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(432, 128);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 24);
            this.label2.TabIndex = 26;
            this.label2.Text = "Kassenbuch";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKassenbuch
            // 
            this.ucKassenbuch.KassenbuchValidieren = true;
            this.ucKassenbuch.Location = new System.Drawing.Point(88, 48);
            this.ucKassenbuch.Name = "ucKassenbuch";
            this.ucKassenbuch.Size = new System.Drawing.Size(184, 24);
            this.ucKassenbuch.TabIndex = 2;
            // 
            // cbAlle
            // 
            this.cbAlle.Location = new System.Drawing.Point(88, 72);
            this.cbAlle.Name = "cbAlle";
            this.cbAlle.Size = new System.Drawing.Size(264, 24);
            this.cbAlle.TabIndex = 3;
            this.cbAlle.Text = "auch abgeschlossene Kassenblätter";
            this.cbAlle.CheckedChanged += new System.EventHandler(this.cbAlle_CheckedChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 48);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 4;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 104);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(408, 14);
            this.tbSearchResult.TabIndex = 22;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 16);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 16);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // KassenblattSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "KassenblattSuchPanel";
            this.Size = new System.Drawing.Size(432, 568);
            this.panel1.ResumeLayout(false);
            this.fgbKassenblatt.ResumeLayout(false);
            this.fgbEinträge.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

	    public KassenblattSuchPanel()
	    {
	        InitializeComponent();

            // The item texts must match the switch labels in SucheBeginnen, because the search
            // switches on the combo's Text. Setting Text on this DropDownList selects the matching
            // item, so "Alle Felder" is preselected.
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Datum); 
            cobSuchFelder.Items.Add(Nummer); 
            cobSuchFelder.Items.Add(Bearbeiter);
            cobSuchFelder.Items.Add(Bezeichnung);
            cobSuchFelder.Text = AlleFelder;

	        // There is one type per column, in the order the designer added the columns (12 here).
	        // Adding or moving a column needs a matching change in this list.
	        lvKassenblattListView.SetColumnTypes(
	            ZephirColumnTypes.Integer, ZephirColumnTypes.String, // Nr., Bezeichnung
                ZephirColumnTypes.String, ZephirColumnTypes.Float, // KontoNr, Anfangsbestand
                ZephirColumnTypes.Float, ZephirColumnTypes.Float, // Einnahmen, Ausgaben
                ZephirColumnTypes.Float, ZephirColumnTypes.String, // Endbestand, Status
                ZephirColumnTypes.Date, ZephirColumnTypes.String, // geöffnetes Datum, von
                ZephirColumnTypes.Date, ZephirColumnTypes.String // Abgeschlossen am, von
                );
            
	        // These are the 14 types for the entry columns, in the same order as the designer's
	        // AddRange.
	        lvEintragListView.SetColumnTypes(
                ZephirColumnTypes.Integer, ZephirColumnTypes.Float, // nr, Einnahme
                ZephirColumnTypes.Float, ZephirColumnTypes.Float, // Ausgabe, Bestand
                ZephirColumnTypes.String, ZephirColumnTypes.String, // Gegenkonto, Belegnr1
                ZephirColumnTypes.Date, ZephirColumnTypes.Integer, // Belegdatum, ST-Schlüssel
                ZephirColumnTypes.String, ZephirColumnTypes.Float, // Buchungstext, Steuerbetrag
                ZephirColumnTypes.Integer, ZephirColumnTypes.Integer, // Kostenstelle, Kostenträger
                ZephirColumnTypes.String, ZephirColumnTypes.String // Belegnr2, Bearbeiter
                );
	    }

	    public int DisplayMax
        {
            get
            {
                return displayMax;
            }
            set
            {
                displayMax = value;
            }
        }

	    public ZephirListView KassenblattListView
	    {
	        get
	        {
	            return lvKassenblattListView;
	        }
	    }

	    public ZephirListView EintragListView
	    {
	        get
	        {
	            return lvEintragListView;
	        }
	    }

	    public FocusableGroupBox EinträgeGroupBox
	    {
	        get
	        {
	            return fgbEinträge;
	        }
	    }

	    public FocusableGroupBox KassenblattGroupBox
	    {
	        get
	        {
	            return fgbKassenblatt;
	        }
	    }

		/// <summary>
		/// Setzt die Voreinstellungen für die Suche.
		/// </summary>
		public void VorauswahlSetzen()
		{
            // Focuses the search box first, then preselects the highest KassenbuchID among cash
            // books with bAbgeschlossen = 0.
            SuchfeldFokussieren();
			//die letzte offene Kassenbuch-ID
			string letzteOffeneKassenbuchID=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(KassenbuchID) from Kassenbuch where bAbgeschlossen = 0");

			// A null result shows a notice asking for a cash book to be created and leaves the
			// picker unchanged. Otherwise the text is parsed as an int and set into the picker.
			if (letzteOffeneKassenbuchID!=null)
			{
				ucKassenbuch.KassenbuchID=int.Parse(letzteOffeneKassenbuchID);
			}
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte legen Sie zuerst ein Kassenbuch an!"), Sprachtools.Translate("Achtung"));
            }
		}


		public Kassenbuch Kassenbuch
		{
			get
			{
				return ucKassenbuch.Kassenbuch;
			}
		}


		public override void SuchfeldFokussieren()
		{
		    tbSuchText.Focus();
		}

		public void KassenbuchFokussieren()
		{
			ucKassenbuch.Focus();
		}

		//Fokus beim Drücken der ENTER-Taste handlen
		public override void Listenwechsel()
		{
			// Because fgbEinträge sits inside fgbKassenblatt, focus in the entry list also matches
			// the second branch and keeps focus there. The last branch runs only when focus is in
			// neither group box.
			if(gbSuche.ContainsFocus ) //von der Suche auf Kassenblatt fokussieren
			{
                // Selects the first row so that a further Enter has a current sheet to work from.
                // An empty list only receives focus.
                lvKassenblattListView.Focus();
                lvKassenblattListView.Select();
                //das erste Item selected setzen
                if ( lvKassenblattListView.Items.Count>0)
                {
                    lvKassenblattListView.Items[0].Selected = true;
                }
			}
            else if (  fgbKassenblatt.ContainsFocus )
            { // von der Kassenblattliste auf die Kassenbelegliste fokussieren
                lvEintragListView.Focus();
                lvEintragListView.Select();

                //das erste Item selected setzen
                if ( lvEintragListView.Items.Count>0)
                {
                    lvEintragListView.Items[0].Selected = true;
                }
            }
			else  //sonst wieder auf Suche fokussieren
			{
				tbSuchText.Focus();
			}
		}

        public override ZephirListView ActiveListView
        {
            get
            {
                // Returns the entry list while its group box reports Activated, and the sheet list
                // in every other case.
                if (fgbEinträge.Activated)
                {
                    return lvEintragListView;
                }
                return lvKassenblattListView;
            }
        }

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}
        
		private void SucheBeginnen(string search, string searchLocation)
		{
            // Without a user, no query is run and both the list and the result label stay as they
            // were.
            if (user == null)
            {
                return;
            }
            // The user table is joined twice: ua holds the user who opened the sheet
            // (GeoeffnetBearbeiterID) and ue the user who booked it (VerbuchtBearbeiterID). Left
            // joins keep sheets that have no booking user.
            var queryFrom = " from Kassenblatt kbl " + 
                " left join user ua on kbl.GeoeffnetBearbeiterID = ua.UserID " + 
                " left join user ue on kbl.VerbuchtBearbeiterID = ue.UserID ";

            // The trailing "and" is completed by the condition that the matching case below
            // appends.
            queryFrom += " where  KassenbuchID = " + ucKassenbuch.KassenbuchID + " and ";

			switch(searchLocation)
			{
				case AlleFelder:
					// "Alle Felder" hands every searchable column, including dates, amounts and
					// both users' names, to GetSuchString together with the search text.
					queryFrom+= SucheToolkit.GetSuchString(new[]
							{"dateEroeffnet",             // Eröffnungsdatum
							 "kbl.Nummer",
							 "kbl.aBezeichnung",
							 "fpAnfangsbestand",
							 "fpEndbestand",      
							 "fpEinnahme_Betrag",
							 "fpAusgabe_Betrag",
                             "dateVerbucht",      
                             "ua.aName","ua.aVname",
                             "ue.aName","ue.aVname"}, search);
					break;
				case Datum:
					queryFrom+=SucheToolkit.GetSuchString(new[]
							{
                            "kbl.dateEroeffnet",             // Eröffnungsdatum
							}, search);
					break;
				case Nummer:
					queryFrom+=SucheToolkit.GetSuchString(new[]
							{
							 "kbl.Nummer",
							}, search);
					break;
				case Bearbeiter:
					// Searches the first name and the user name of both the booking and the
					// opening user.
					queryFrom +=SucheToolkit.GetSuchString(new[]
							{
                             "ue.aVname",
                             "ue.aUsername",
                             "ua.aVname",
                             "ua.aUsername",
							}, search);
					break;
                case Bezeichnung:
                    queryFrom += SucheToolkit.GetSuchString(new[]
							{
							 "kbl.aBezeichnung"
							}, search);
				    break;
			}

			// Unless the checkbox is ticked, only unbooked sheets (bVerbucht = 0) are kept. The
			// same clause feeds both the count and the list query.
			if(!cbAlle.Checked)
			{
				queryFrom+= " and kbl.bVerbucht = 0";
			}

			// Reuses queryFrom, so the total is counted over exactly the filter used for the rows,
			// before the 100-row cap.
			int gesamtAnzahl=int.Parse(dbConn.gettext("select count(kbl.KassenblattID) "+queryFrom));
			var query = " select KassenblattID,kbl.Nummer as Nummer, kbl.aBezeichnung as Bezeichnung, "+
                " aKontoNr, fpAnfangsbestand, fpEndbestand, fpEinnahme_Betrag, fpAusgabe_Betrag, " +
                " dateEroeffnet, dateVerbucht, bVerbucht, ua.aVname as AVname, ua.aName as AName, " +
                " ue.aVname as EVname, ue.aName EName ";

		    var items = new ArrayList(100);
			// Above 100 matches the label says only 100 are shown, and the reader below stops
			// after 100 rows.
			if(gesamtAnzahl>100)
			{
                tbSearchResult.Text="Zu viele Datensätze gefunden("+gesamtAnzahl+"). Es werden nur 100 angezeigt.";
			}
			else
			{
                DisplayResultStatus(tbSearchResult, gesamtAnzahl);
			}
			// The using block disposes the reader even if building a row throws. Rows come in
			// kbl.Nummer order, so the cap keeps the 100 lowest numbers.
			using (IDataReaderEx dr=dbConn.getResultReaderEx(query + queryFrom+" order by kbl.Nummer") )
			while(items.Count < 100 && dr.Read())
			{
				// Creates one empty sub-item per column, so each value can be placed by its
				// header's Index whatever the column order.
				var item = new ListViewItem(new string[lvKassenblattListView.Columns.Count]);

				var subItem = item.SubItems[chEroeffnetDatum.Index];
				// A null opening date is shown as an empty cell.
				subItem.Text= dr.GetZephirDate("dateEroeffnet") == null ? "" : dr.GetZephirDate("dateEroeffnet").Date.ToShortDateString();
				subItem = item.SubItems[chAnfangsbesatnd.Index];
				// "n2" gives two decimals with group separators, e.g. 1234.5 becomes "1.234,50"
				// under a German culture.
				subItem.Text = dr.GetDecimal("fpAnfangsbestand").ToString("n2");
                subItem = item.SubItems[chEndbestand.Index];
                subItem.Text = dr.GetDecimal("fpEndbestand").ToString("n2");
                subItem = item.SubItems[chEinnahmen.Index];
                subItem.Text = dr.GetDecimal("fpEinnahme_Betrag").ToString("n2");
                subItem = item.SubItems[chAusgaben.Index];
                subItem.Text = dr.GetDecimal("fpAusgabe_Betrag").ToString("n2");
				item.SubItems[chGeoeffnetVon.Index].Text=
						Sprachtools.Translate("{0}{1}", dr.GetString("AVname"), dr.GetString("AName"));
				item.SubItems[chVerbuchtVon.Index].Text=
						Sprachtools.Translate("{0}{1}", dr.GetString("EVname"), dr.GetString("EName"));
				// Reads through the "as Bezeichnung" alias, via the constant.
				item.SubItems[chBezeichnung.Index].Text=dr.GetString(Bezeichnung);

                subItem = item.SubItems[chDatumVerbucht.Index];
                // && binds tighter than ||, so the cell is empty when the date is null or equals 1
                // January of year 1, and shows the short date otherwise.
                subItem.Text = dr.GetZephirDate("dateVerbucht") == null || 
                    dr.GetZephirDate("dateVerbucht") != null && 
                    dr.GetZephirDate("dateVerbucht").Date == new DateTime(1, 1, 1) ? 
                    "" : dr.GetZephirDate("dateVerbucht").Date.ToShortDateString();

				// The status comes only from bVerbucht: true shows "Gebucht", false shows "Offen".
				item.SubItems[chStatus.Index].Text=dr.GetBoolean("bVerbucht") ? "Gebucht": "Offen" ;
				item.SubItems[chKassenblattNr.Index].Text=dr.GetString(Nummer);
				item.SubItems[chKontoNr.Index].Text=dr.GetString("aKontoNr");
				// The KassenblattID in Tag is the key that identifies the sheet behind a row.
				item.Tag=dr.GetInt32("KassenblattID");
				items.Add(item);
			}
			// All rows are built before the list is touched, so the old content is replaced by a
			// single AddRange.
			lvKassenblattListView.Items.Clear();
			lvKassenblattListView.BeginUpdate();
			lvKassenblattListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			lvKassenblattListView.EndUpdate();
		}

		/// <summary>
		/// The text box, the field combo and the checkbox all forward to the same OnBenutzereingabe
		/// hook.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Zusätzliche Abfragemöglichkeiten anzeigen lassen.
		/// Wird von außen über das MenüItem  gerufen.
		/// </summary>
		public override void Erweitern()
		{
			// Does nothing while the button is hidden, which also covers calls from the menu.
			if ( buErweitern.Visible ) OnErweitern(buErweitern);
		}

		public void EinträgeFüllen(Kassenblatt aktKassenblatt)
		{
		    // Without a sheet, the entry list is cleared and nothing else happens.
		    if (aktKassenblatt == null)
		    {
		        lvEintragListView.Empty();
		        return;
		    }
			// Remembers the ID of the first selected entry (0 if none), so the same entry can be
			// selected again after the rebuild.
			var selectedID = 0;
			if ( lvEintragListView.SelectedItems.Count > 0 ) selectedID = (int)lvEintragListView.SelectedItems[0].Tag;

			lvEintragListView.BeginUpdate();
			// Clearing and refilling inside BeginUpdate/EndUpdate avoids repainting for every row.
			lvEintragListView.Empty();
			foreach( Kassenbeleg aktKassenbeleg in aktKassenblatt.Kassenbelege() )
			{
				var item = new ListViewItem(new string[lvEintragListView.Columns.Count]);
				item.SubItems[chBNummer.Index].Text = aktKassenbeleg.Nummer.ToString();
				item.SubItems[chBelegDatum.Index].Text=aktKassenbeleg.DateBelegDatum.Date.ToShortDateString();
				item.SubItems[chEinnahme.Index].Text = aktKassenbeleg.BetragEinnahme.ToString("n2");
				item.SubItems[chAusgabe.Index].Text = aktKassenbeleg.BetragAusgabe.ToString("n2");
				item.SubItems[chBuchungstext.Index].Text = aktKassenbeleg.BuchungsText;
				item.SubItems[chBelegNr1.Index].Text = aktKassenbeleg.BelegNr1;
				item.SubItems[chBelegNr2.Index].Text = aktKassenbeleg.BelegNr2;
				// Shows the account type's Bezeichnung directly followed by the account number, or
				// an empty cell when there is no account.
				item.SubItems[chGegenkontoNr.Index].Text = aktKassenbeleg.Konto != null ? aktKassenbeleg.Konto.KontoArt.Bezeichnung + aktKassenbeleg.Konto.KontoNr.ToString() : "";
				item.SubItems[chSTSchl.Index].Text = aktKassenbeleg.Steuerschlüssel != null ? aktKassenbeleg.Steuerschlüssel.StSchlNr.ToString() : "";
				item.SubItems[chKostenstelleID.Index].Text = aktKassenbeleg.Kostenstelle != null ? aktKassenbeleg.Kostenstelle.Nummer.ToString() : "";
				item.SubItems[chKostentraegerID.Index].Text = aktKassenbeleg.Kostenträger != null ? aktKassenbeleg.Kostenträger.Nummer.ToString() : "";
				item.SubItems[chSteuerBetrag.Index].Text = aktKassenbeleg.Steuer.ToString("n2");
				item.SubItems[chBearbeiter.Index].Text = aktKassenbeleg.Bearbeiter.VollName;
				item.SubItems[chBestand.Index].Text = aktKassenbeleg.Bestand.ToString("n2");
				
				// Tag holds the entry ID that the reselection check and the next call's selectedID
				// read back.
				item.Tag=aktKassenbeleg.ID;
                lvEintragListView.Items.Add(item);
				// Colours the whole row by the running balance: -12.50 shows red, while 0 or more
				// shows black.
				if (aktKassenbeleg.Bestand<0) item.ForeColor = Color.Red;
				else item.ForeColor=Color.Black;
					
				if (aktKassenbeleg.Verbucht) item.ImageIndex = verbuchenImageIndex;
				else item.ImageIndex = unverbuchenImageIndex;
					
				// Only the row whose ID equals the remembered one gets selection and focus again.
				if (selectedID == (int)item.Tag)
				{
					item.Selected = true;
					item.Focused = true;
				}
				// This runs for every row, so the last row added is the one scrolled into view at
				// the end.
				item.EnsureVisible();
			}
			lvEintragListView.EndUpdate();
		}

		public void UpdateEintragListView(Kassenbeleg aktKassenbeleg)
		{
			try
			{
				// Without a matching row the method does nothing.
				ListViewItem item = lvEintragListView.FindByTag(aktKassenbeleg);
				if (item!=null)
				{
					while(item.SubItems.Count < lvEintragListView.Columns.Count) item.SubItems.Add("");
					item.SubItems[chBNummer.Index].Text = aktKassenbeleg.Nummer.ToString();
					item.SubItems[chBelegDatum.Index].Text=aktKassenbeleg.DateBelegDatum.Date.ToShortDateString();
					item.SubItems[chEinnahme.Index].Text = aktKassenbeleg.BetragEinnahme.ToString("n2");
					item.SubItems[chAusgabe.Index].Text = aktKassenbeleg.BetragAusgabe.ToString("n2");
					item.SubItems[chBuchungstext.Index].Text = aktKassenbeleg.BuchungsText;
					item.SubItems[chBelegNr1.Index].Text = aktKassenbeleg.BelegNr1;
					item.SubItems[chBelegNr2.Index].Text = aktKassenbeleg.BelegNr2;       
					item.SubItems[chGegenkontoNr.Index].Text = aktKassenbeleg.Konto != null ? aktKassenbeleg.Konto.KontoArt.Bezeichnung + aktKassenbeleg.Konto.KontoNr.ToString() : "";
					item.SubItems[chSTSchl.Index].Text = aktKassenbeleg.StSchl.ToString();
					item.SubItems[chKostenstelleID.Index].Text = aktKassenbeleg.Kostenstelle != null ? aktKassenbeleg.Kostenstelle.Nummer.ToString() : "";
					item.SubItems[chKostentraegerID.Index].Text = aktKassenbeleg.Kostenträger != null ? aktKassenbeleg.Kostenträger.Nummer.ToString() : "";
					item.SubItems[chSteuerBetrag.Index].Text = aktKassenbeleg.Steuer.ToString("n2");
					item.SubItems[chBearbeiter.Index].Text = aktKassenbeleg.Bearbeiter.VollName.ToString();
					item.SubItems[chBestand.Index].Text = aktKassenbeleg.Bestand.ToString("n2");

					// As in EinträgeFüllen, a negative balance colours the whole row red.
					if (aktKassenbeleg.Bestand < 0) item.ForeColor = Color.Red;
					else item.ForeColor=Color.Black;
						
					if (aktKassenbeleg.Verbucht) item.ImageIndex = verbuchenImageIndex;
					else item.ImageIndex = unverbuchenImageIndex;
				}
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is caught and shown as a notification. Other
				// exceptions pass to the caller.
				ZephirEvents.Notification(ex);
			}
		}

        /// <summary>
        /// A change to the "also closed" checkbox goes to the same input hook as the other search
        /// inputs.
        /// </summary>
        private void cbAlle_CheckedChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
    }
}
