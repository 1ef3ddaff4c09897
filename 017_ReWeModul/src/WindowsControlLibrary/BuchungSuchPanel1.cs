/*
 * Searches bookings and their posting entries in the database from a search text and a chosen
 * field, and fills three list views with the results. SucheBeginnen() picks the path by tab: the
 * bookings tab goes through SucheBeginnenBuchung, and the other tab goes through
 * AbfrageBuchungsvorgänge, ErweiterteAbfrage and VorgangListViewFüllen. The shared fields head
 * (the SELECT list) and query (FROM and WHERE) must be built before a fill method reads them; each
 * fill method runs "select count(...) " + query for the label and head + query for the rows.
 * BuchungsnachweisFüllen loads the entries of one booking id into the proof list, and isAll
 * records whether the last entry load was unfiltered.
 */
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using System.Windows.Forms;

namespace WindowsControlLibrary {
    /// <summary>
    /// Summary description for BuchungSuchPanel1.
    /// </summary>
    public class BuchungSuchPanel1 : SuchPanel {
        #region Konstanten

        /// <summary>
        /// These strings are both the entries of cobSuchFelder and the case labels in the two
        /// search switches, so editing one value changes the visible entry and the matching case
        /// together; a combo text that matches no case adds no filter after the trailing "and".
        /// </summary>
        private const string Betrag = "Betrag";
        private const string AlleFelder = "Alle Felder";
        private const string Datum = "Datum";
        private const string Bearbeiter = "Bearbeiter";
        private const string Bezeichnung = "Bezeichnung";
        private const string SitzungNr = "SitzungNr";
        private const string BelegNr = "BelegNr";
        private const string Kontonummer = "KontoNr";

        #endregion

        #region private Members

        #region UI Members

        /// <summary>
        /// Backing field of DisplayMax, starting at 5000; in this class it is read and written only
        /// through that property.
        /// </summary>
        int displayMax = 5000;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        public FenvitoTextBox tbSuche;
        private FenvitoLabel label1;
        private FenvitoComboBox cobSuchFelder;
        public FenvitoTabControl tabControl1;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private FenvitoListView lvBuchungListView;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chKtoSoll;
        private System.Windows.Forms.ColumnHeader chKtoHaben;
        private System.Windows.Forms.ColumnHeader chBuchText;
        private System.Windows.Forms.ColumnHeader chStSchl;
        private System.Windows.Forms.ColumnHeader chBetrag;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ColumnHeader chSitzung;
        public System.Windows.Forms.TabPage tabBuchung;
        private FenvitoSplitter splStandardbuchung;
        private FenvitoListView lvBuchungsnachweis;
        private System.Windows.Forms.ColumnHeader chKonto;
        private System.Windows.Forms.ColumnHeader chGKonto;
        private System.Windows.Forms.ColumnHeader chUmsatzSoll;
        private System.Windows.Forms.ColumnHeader chUmsatzHaben;
        private System.Windows.Forms.ColumnHeader chBText;
        private System.Windows.Forms.GroupBox gbBuchungsnachweis;
        private System.Windows.Forms.GroupBox gbBuchung;
        public System.Windows.Forms.GroupBox gbSuche;
        private System.Windows.Forms.ColumnHeader chBelegNr;
        private System.Windows.Forms.ColumnHeader chBelegNr2;
        private System.Windows.Forms.TabPage tabVorgang;
        private System.Windows.Forms.GroupBox gbVorgang;
        private System.Windows.Forms.ColumnHeader chKto;
        private System.Windows.Forms.ColumnHeader chGKto;
        private System.Windows.Forms.ColumnHeader chSoll;
        private System.Windows.Forms.ColumnHeader chHaben;
        private System.Windows.Forms.ColumnHeader chText;
        private System.Windows.Forms.ColumnHeader chPeriode;
        private System.Windows.Forms.ColumnHeader chBelegDate;
        private System.Windows.Forms.ColumnHeader chBeleg1;
        private System.Windows.Forms.ColumnHeader chBeleg2;
        private System.Windows.Forms.ColumnHeader chStSch;
        private System.Windows.Forms.ColumnHeader chBearb;
        private System.Windows.Forms.ColumnHeader chKst;
        private System.Windows.Forms.ColumnHeader chKTr;
        private System.Windows.Forms.ColumnHeader chDate;
        private FenvitoListView lvVorgangListView;
        private System.Windows.Forms.ColumnHeader chID;
        private System.Windows.Forms.ColumnHeader chMonJahr;
        private System.Windows.Forms.ColumnHeader chSteuer;
        private FenvitoCheckBox cbBuchungPeriode;
        private System.Windows.Forms.ColumnHeader chKST1;
        private System.Windows.Forms.Button buErweitern;
        private System.Windows.Forms.ColumnHeader chBelegNr1;
        #endregion

        #region Fields
        /// <summary>
        /// Id der aktuellen Sitzung
        /// </summary>
        public int SitzungID;
        /// <summary>
        /// Id der aktuellen Buchungsperiode
        /// </summary>
        public int AktBuchungPeriodeID;
        /// <summary>
        /// Holds the FROM/JOIN/WHERE part of the last built search; the count query and the row
        /// query are both formed from it, so it must be rebuilt before each fill.
        /// </summary>
        private string query;
        /// <summary>
        /// SELECT column list matching query; the column aliases here are the names the fill
        /// methods read from the reader.
        /// </summary>
        private string head;
        /// <summary>
        /// Set true by SucheBeginnenAlle and false by SucheBeginnen; ListenwechselKonto reads it to
        /// alternate between an unfiltered load and a filtered search.
        /// </summary>
        private bool isAll;
        #endregion

        #endregion

        #region private Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Components are disposed only on an explicit Dispose, not during finalization, before
            // the base class releases its own resources.
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new FenvitoTabControl();
            this.tabBuchung = new System.Windows.Forms.TabPage();
            this.gbBuchungsnachweis = new System.Windows.Forms.GroupBox();
            this.lvBuchungsnachweis = new FenvitoListView();
            this.chKonto = new System.Windows.Forms.ColumnHeader();
            this.chGKonto = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.chBText = new System.Windows.Forms.ColumnHeader();
            this.chKST1 = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
            this.splStandardbuchung = new FenvitoSplitter();
            this.gbBuchung = new System.Windows.Forms.GroupBox();
            this.lvBuchungListView = new FenvitoListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chMonJahr = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chKtoSoll = new System.Windows.Forms.ColumnHeader();
            this.chKtoHaben = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSteuer = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chStSchl = new System.Windows.Forms.ColumnHeader();
            this.chSitzung = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.tabVorgang = new System.Windows.Forms.TabPage();
            this.gbVorgang = new System.Windows.Forms.GroupBox();
            this.lvVorgangListView = new FenvitoListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chPeriode = new System.Windows.Forms.ColumnHeader();
            this.chKto = new System.Windows.Forms.ColumnHeader();
            this.chGKto = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chHaben = new System.Windows.Forms.ColumnHeader();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.chBelegDate = new System.Windows.Forms.ColumnHeader();
            this.chBeleg1 = new System.Windows.Forms.ColumnHeader();
            this.chBeleg2 = new System.Windows.Forms.ColumnHeader();
            this.chStSch = new System.Windows.Forms.ColumnHeader();
            this.chKst = new System.Windows.Forms.ColumnHeader();
            this.chKTr = new System.Windows.Forms.ColumnHeader();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chBearb = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cbBuchungPeriode = new FenvitoCheckBox();
            this.tbSuche = new FenvitoTextBox();
            this.label1 = new FenvitoLabel();
            this.cobSuchFelder = new FenvitoComboBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabBuchung.SuspendLayout();
            this.gbBuchungsnachweis.SuspendLayout();
            this.gbBuchung.SuspendLayout();
            this.tabVorgang.SuspendLayout();
            this.gbVorgang.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(704, 616);
            this.panel1.TabIndex = 18;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tabControl1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 88);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.groupBox3.Size = new System.Drawing.Size(704, 528);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("4a26ff7b-6021-484a-9c22-28c382b7f4e5");
            this.tabControl1.Controls.Add(this.tabBuchung);
            this.tabControl1.Controls.Add(this.tabVorgang);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
            this.tabControl1.Location = new System.Drawing.Point(6, 14);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(692, 508);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabBuchung
            // 
            this.tabBuchung.Controls.Add(this.gbBuchungsnachweis);
            this.tabBuchung.Controls.Add(this.splStandardbuchung);
            this.tabBuchung.Controls.Add(this.gbBuchung);
            this.tabBuchung.Location = new System.Drawing.Point(4, 22);
            this.tabBuchung.Name = "tabBuchung";
            this.tabBuchung.Size = new System.Drawing.Size(684, 482);
            this.tabBuchung.TabIndex = 0;
            this.tabBuchung.Text = "alle Buchungen";
            // 
            // gbBuchungsnachweis
            // 
            this.gbBuchungsnachweis.Controls.Add(this.lvBuchungsnachweis);
            this.gbBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBuchungsnachweis.Location = new System.Drawing.Point(0, 280);
            this.gbBuchungsnachweis.Name = "gbBuchungsnachweis";
            this.gbBuchungsnachweis.Size = new System.Drawing.Size(684, 202);
            this.gbBuchungsnachweis.TabIndex = 1;
            this.gbBuchungsnachweis.TabStop = false;
            this.gbBuchungsnachweis.Text = "Buchungsnachweis";
            // 
            // lvBuchungsnachweis
            // 
            this.lvBuchungsnachweis.AllowColumnReorder = true;
            this.lvBuchungsnachweis.BackColor = System.Drawing.SystemColors.Window;
            this.lvBuchungsnachweis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKonto,
            this.chGKonto,
            this.chUmsatzSoll,
            this.chUmsatzHaben,
            this.chBText,
            this.chKST1,
            this.chBelegNr1});
            this.lvBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungsnachweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungsnachweis.FullRowSelect = true;
            this.lvBuchungsnachweis.GridLines = true;
            this.lvBuchungsnachweis.HideSelection = false;
            this.lvBuchungsnachweis.Location = new System.Drawing.Point(3, 17);
            this.lvBuchungsnachweis.Name = "lvBuchungsnachweis";
            this.lvBuchungsnachweis.Protected = false;
            this.lvBuchungsnachweis.Size = new System.Drawing.Size(678, 182);
            this.lvBuchungsnachweis.TabIndex = 0;
            this.lvBuchungsnachweis.UseCompatibleStateImageBehavior = false;
            this.lvBuchungsnachweis.View = System.Windows.Forms.View.Details;
            // 
            // chKonto
            // 
            this.chKonto.Text = "Konto";
            this.chKonto.Width = 55;
            // 
            // chGKonto
            // 
            this.chGKonto.Text = "Gegenk.";
            this.chGKonto.Width = 55;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Umsatz Soll  ";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzSoll.Width = 95;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Umsatz Haben";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHaben.Width = 95;
            // 
            // chBText
            // 
            this.chBText.Text = "Buchungstext";
            this.chBText.Width = 90;
            // 
            // chKST1
            // 
            this.chKST1.Text = "KST";
            this.chKST1.Width = 45;
            // 
            // chBelegNr1
            // 
            this.chBelegNr1.Text = "Belegnummer";
            // 
            // splStandardbuchung
            // 
            this.splStandardbuchung.Dock = System.Windows.Forms.DockStyle.Top;
            this.splStandardbuchung.Location = new System.Drawing.Point(0, 264);
            this.splStandardbuchung.MinExtra = 50;
            this.splStandardbuchung.MinSize = 50;
            this.splStandardbuchung.Name = "splStandardbuchung";
            this.splStandardbuchung.Size = new System.Drawing.Size(684, 16);
            this.splStandardbuchung.TabIndex = 20;
            this.splStandardbuchung.TabStop = false;
            // 
            // gbBuchung
            // 
            this.gbBuchung.Controls.Add(this.lvBuchungListView);
            this.gbBuchung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBuchung.Location = new System.Drawing.Point(0, 0);
            this.gbBuchung.Name = "gbBuchung";
            this.gbBuchung.Size = new System.Drawing.Size(684, 264);
            this.gbBuchung.TabIndex = 0;
            this.gbBuchung.TabStop = false;
            this.gbBuchung.Text = "Buchungen";
            // 
            // lvBuchungListView
            // 
            this.lvBuchungListView.AllowColumnReorder = true;
            this.lvBuchungListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chMonJahr,
            this.chDatum,
            this.chBelegNr,
            this.chKtoSoll,
            this.chKtoHaben,
            this.chBetrag,
            this.chSteuer,
            this.chBuchText,
            this.chStSchl,
            this.chSitzung,
            this.chBelegNr2});
            this.lvBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungListView.FullRowSelect = true;
            this.lvBuchungListView.GridLines = true;
            this.lvBuchungListView.HideSelection = false;
            this.lvBuchungListView.Location = new System.Drawing.Point(3, 17);
            this.lvBuchungListView.Name = "lvBuchungListView";
            this.lvBuchungListView.Protected = false;
            this.lvBuchungListView.Size = new System.Drawing.Size(678, 244);
            this.lvBuchungListView.TabIndex = 0;
            this.lvBuchungListView.UseCompatibleStateImageBehavior = false;
            this.lvBuchungListView.View = System.Windows.Forms.View.Details;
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
            // chBelegNr
            // 
            this.chBelegNr.Text = "Belegnummer 1";
            this.chBelegNr.Width = 65;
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
            // chStSchl
            // 
            this.chStSchl.Text = "StSchl";
            this.chStSchl.Width = 50;
            // 
            // chSitzung
            // 
            this.chSitzung.Text = "Sitzung";
            this.chSitzung.Width = 48;
            // 
            // chBelegNr2
            // 
            this.chBelegNr2.Text = "Belegnummer 2";
            // 
            // tabVorgang
            // 
            this.tabVorgang.Controls.Add(this.gbVorgang);
            this.tabVorgang.Location = new System.Drawing.Point(4, 22);
            this.tabVorgang.Name = "tabVorgang";
            this.tabVorgang.Size = new System.Drawing.Size(684, 483);
            this.tabVorgang.TabIndex = 1;
            this.tabVorgang.Text = "Buchungsvorgänge";
            // 
            // gbVorgang
            // 
            this.gbVorgang.Controls.Add(this.lvVorgangListView);
            this.gbVorgang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVorgang.Location = new System.Drawing.Point(0, 0);
            this.gbVorgang.Name = "gbVorgang";
            this.gbVorgang.Size = new System.Drawing.Size(684, 483);
            this.gbVorgang.TabIndex = 0;
            this.gbVorgang.TabStop = false;
            this.gbVorgang.Text = "Übersicht";
            // 
            // lvVorgangListView
            // 
            this.lvVorgangListView.AllowColumnReorder = true;
            this.lvVorgangListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvVorgangListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chID,
            this.chPeriode,
            this.chKto,
            this.chGKto,
            this.chSoll,
            this.chHaben,
            this.chText,
            this.chBelegDate,
            this.chBeleg1,
            this.chBeleg2,
            this.chStSch,
            this.chKst,
            this.chKTr,
            this.chDate,
            this.chBearb});
            this.lvVorgangListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVorgangListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVorgangListView.FullRowSelect = true;
            this.lvVorgangListView.GridLines = true;
            this.lvVorgangListView.HideSelection = false;
            this.lvVorgangListView.Location = new System.Drawing.Point(3, 17);
            this.lvVorgangListView.Name = "lvVorgangListView";
            this.lvVorgangListView.Protected = false;
            this.lvVorgangListView.Size = new System.Drawing.Size(678, 463);
            this.lvVorgangListView.TabIndex = 0;
            this.lvVorgangListView.UseCompatibleStateImageBehavior = false;
            this.lvVorgangListView.View = System.Windows.Forms.View.Details;
            // 
            // chID
            // 
            this.chID.Text = "Nr.";
            // 
            // chPeriode
            // 
            this.chPeriode.Text = "Mon/Jahr";
            // 
            // chKto
            // 
            this.chKto.Text = "Konto";
            this.chKto.Width = 40;
            // 
            // chGKto
            // 
            this.chGKto.Text = "Gegenk.";
            this.chGKto.Width = 55;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Umsatz Soll";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 70;
            // 
            // chHaben
            // 
            this.chHaben.Text = "Umsatz Haben";
            this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chHaben.Width = 83;
            // 
            // chText
            // 
            this.chText.Text = "Buchungstext";
            this.chText.Width = 108;
            // 
            // chBelegDate
            // 
            this.chBelegDate.Text = "BelegDatum";
            // 
            // chBeleg1
            // 
            this.chBeleg1.Text = "Belegnummer 1";
            // 
            // chBeleg2
            // 
            this.chBeleg2.Text = "Belegnummer 2";
            // 
            // chStSch
            // 
            this.chStSch.Text = "StSchl";
            // 
            // chKst
            // 
            this.chKst.Text = "KSt";
            // 
            // chKTr
            // 
            this.chKTr.Text = "KTr";
            // 
            // chDate
            // 
            this.chDate.Text = "Datum";
            // 
            // chBearb
            // 
            this.chBearb.Text = "Erzeugt";
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cbBuchungPeriode);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(704, 88);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 18;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cbBuchungPeriode
            // 
            this.cbBuchungPeriode.Location = new System.Drawing.Point(88, 56);
            this.cbBuchungPeriode.Name = "cbBuchungPeriode";
            this.cbBuchungPeriode.Size = new System.Drawing.Size(176, 20);
            this.cbBuchungPeriode.TabIndex = 2;
            this.cbBuchungPeriode.Text = "aktuelle Buchungsperiode";
            this.cbBuchungPeriode.Visible = false;
            this.cbBuchungPeriode.CheckedChanged += new System.EventHandler(this.cbBuchungPeriode_CheckedChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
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
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(16, 88);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(272, 16);
            this.tbSearchResult.TabIndex = 3;
            // 
            // BuchungSuchPanel1
            // 
            this.Controls.Add(this.panel1);
            this.Name = "BuchungSuchPanel1";
            this.Size = new System.Drawing.Size(704, 616);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabBuchung.ResumeLayout(false);
            this.gbBuchungsnachweis.ResumeLayout(false);
            this.gbBuchung.ResumeLayout(false);
            this.tabVorgang.ResumeLayout(false);
            this.gbVorgang.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor und Dispose
        /// <summary>
        /// Used fürs SuchPanel auf den Forms um das Suchen und Filtern zu übernehmen
        /// </summary>
        public BuchungSuchPanel1() {
            // While isLoading is true, the three search entry points return at once, so events
            // raised while controls are created and the combo is filled start no database query.
            isLoading = true;
            // Required for Windows Form Designer support
            InitializeComponent();

            // The combo entries are added in display order; setting Text to AlleFelder on a
            // DropDownList combo selects that entry as the default search field.
            tabBuchung.Select();
            this.cbBuchungPeriode.Checked = false;
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(Datum);
            this.cobSuchFelder.Items.Add(Kontonummer);
            this.cobSuchFelder.Items.Add(Betrag);
            this.cobSuchFelder.Items.Add(BelegNr);
            this.cobSuchFelder.Items.Add(SitzungNr);
            this.cobSuchFelder.Text = AlleFelder;

            // One column type per column, in the order the headers were added in
            // InitializeComponent: 12 here, 7 for the proof list, 15 for the entry list; a new
            // column needs a matching entry at the same position.
            BuchungListView.SetColumnTypes(new FenvitoColumnTypes[]{
                                                                    FenvitoColumnTypes.Integer,		//Nr.
                                                                    FenvitoColumnTypes.String,		//MonatJahr
                                                                    FenvitoColumnTypes.Date,			//Datum
                                                                    FenvitoColumnTypes.String,		//BelegNr
                                                                    FenvitoColumnTypes.String,		//KtoSoll
                                                                    FenvitoColumnTypes.String,		//KtoHaben
                                                                    FenvitoColumnTypes.Decimal,		//Betrag
                                                                    FenvitoColumnTypes.Decimal,		//Steuer
                                                                    FenvitoColumnTypes.String,		//Buchungstext
                                                                    FenvitoColumnTypes.Integer,		//StSchl
                                                                    FenvitoColumnTypes.String,		//Sitzung
                                                                    FenvitoColumnTypes.String		//BelegNr
                                                                });
            Buchungnachweis.SetColumnTypes(new FenvitoColumnTypes[]{
                                                                    FenvitoColumnTypes.String,		//Konto
                                                                    FenvitoColumnTypes.String,		//Gegenkonto
                                                                    FenvitoColumnTypes.Decimal,		//UmsatzSoll
                                                                    FenvitoColumnTypes.Decimal,		//UmsatzHaben
                                                                    FenvitoColumnTypes.String,		//Buchungstext
                                                                    FenvitoColumnTypes.String,		//Kostenstelle
                                                                    FenvitoColumnTypes.String		//BelegNr
                                                                });
            VorgangListView.SetColumnTypes(new FenvitoColumnTypes[]{
                                                                    FenvitoColumnTypes.Integer,		//ID
                                                                    FenvitoColumnTypes.String,		//Periode
                                                                    FenvitoColumnTypes.String,		//KtoArtKto
                                                                    FenvitoColumnTypes.String,		//KtoArtGegenKonto
                                                                    FenvitoColumnTypes.Decimal,		//UmsatzSoll
                                                                    FenvitoColumnTypes.Decimal,		//UmsatzHaben
                                                                    FenvitoColumnTypes.String,		//BuchungText
                                                                    FenvitoColumnTypes.Date,			//BelegDatum
                                                                    FenvitoColumnTypes.String,		//BelegNr1
                                                                    FenvitoColumnTypes.String,		//BelegNr2
                                                                    FenvitoColumnTypes.String,		//StSchl
                                                                    FenvitoColumnTypes.String,		//KST
                                                                    FenvitoColumnTypes.String,		//KTR
                                                                    FenvitoColumnTypes.Date,			//Datum
                                                                    FenvitoColumnTypes.String		//Erzeugt von
                                                                });

            this.AutoScroll = true;
            // From here on, searches run normally.
            isLoading = false;
        }

        #endregion

        #endregion

        #region Eigenschaften
        /// <summary>
        /// Gibt die Anzahl der angezeigten Buchungen in der BuchungListView an
        /// </summary>
        public int DisplayMax {
            // Only stores and returns the value.
            get {
                return this.displayMax;
            }
            set {
                this.displayMax = value;
            }
        }

        #region Eigenschaften
        /// <summary>
        /// Exposes the designer-created list views so the constructor and callers can reach them;
        /// the properties only return the fields.
        /// </summary>
        public FenvitoListView BuchungListView {
            get {
                return lvBuchungListView;
            }
        }

        public FenvitoListView Buchungnachweis {
            get {
                return lvBuchungsnachweis;
            }
        }

        public FenvitoListView VorgangListView {
            get {
                return lvVorgangListView;
            }
        }
        #endregion

        #endregion

        #region öffentliche Methoden
        /// <summary>
        /// Die Methode setzt den Fokus auf das Eingabefeld des Suchpanels
        /// </summary>
        public override void SuchfeldFokussieren() {
            // Setting ActiveControl moves input focus to the search text box inside this panel.
            this.ActiveControl = tbSuche;
        }

        /// <summary>
        /// Fixes the panel to one account: the text becomes "+" plus the account and the field
        /// becomes KontoNr. With a non-empty text, a combo change raises
        /// cobSuchFelder_SelectedIndexChanged, which searches on the tab selected at that moment,
        /// before the tab switch below. Removing tabBuchung leaves only the entry tab, so later
        /// SucheBeginnen() calls always take the entry path.
        /// </summary>
        public void SetParameter(string konto) {
            tbSuche.Text = "+" + konto;
            cobSuchFelder.Text = Kontonummer;
            buErweitern.Visible = false;

            tabControl1.SelectedTab = tabVorgang;
            tabControl1.TabPages.Remove(tabBuchung);

            cbBuchungPeriode.Checked = false;
        }

        /// <summary>
        /// Moves focus in a cycle: search box, booking list, proof list, entry list, then back to
        /// the search field. The group boxes lie inside tabBuchung, so they must be tested before
        /// tabBuchung, or that branch would catch focus in either list.
        /// </summary>
        public override void Listenwechsel() {
            if(gbSuche.ContainsFocus) {
                EnsureListViewSelected(lvBuchungListView);
            }
            else if(gbBuchung.ContainsFocus) {
                EnsureListViewSelected(lvBuchungsnachweis);
            }
            else if(gbBuchungsnachweis.ContainsFocus) {
                EnsureListViewSelected(lvVorgangListView);
            }
            else if(tabBuchung.ContainsFocus) {
                // Reached when focus is on tabBuchung but in neither group box, for example on the
                // splitter.
                EnsureListViewSelected(lvVorgangListView);
            }
            else if(tabVorgang.ContainsFocus) {
                SuchfeldFokussieren();
            }
        }

        /// <summary>
        /// From the search box this jumps to the entry list. Inside the entry tab it alternates:
        /// after a filtered search it loads all entries, and after an unfiltered load it searches
        /// again.
        /// </summary>
        public void ListenwechselKonto() {
            if(gbSuche.ContainsFocus) {
                EnsureListViewSelected(lvVorgangListView);
            }
            else if(tabVorgang.ContainsFocus) {
                if(!isAll) {
                    SucheBeginnenAlle();
                }
                else {
                    // With a selected row, the search uses that row's account cell, whose text was
                    // built in VorgangListViewFüllen as KontoArt value plus account number;
                    // Substring(1) drops the first character and "+" is put in front, the same
                    // form SetParameter uses. Without a selection, the current text and field are
                    // used.
                    if(lvVorgangListView.SelectedItems.Count > 0) {
                        string konto = lvVorgangListView.SelectedItems[0].SubItems[chKto.Index].Text;
                        SucheBeginnen("+" + konto.Substring(1), cobSuchFelder.Text);
                    }
                    else {
                        SucheBeginnen(tbSuche.Text, cobSuchFelder.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the entry list only while focus is inside tabVorgang; in every other case,
        /// including focus in the search box, the booking list is returned.
        /// </summary>
        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView {
            get {
                if(tabVorgang.ContainsFocus) {
                    return lvVorgangListView;
                }
                else {
                    return lvBuchungListView;
                }
            }
        }

        /// <summary>
        /// Die Methode startet die Suche
        /// </summary>
        public override void SucheBeginnen() {
            // The proof list shows entries of one booking, which may no longer be listed after a
            // new search, so it is emptied before the booking search runs.
            if(tabControl1.SelectedTab == tabBuchung) {
                Buchungnachweis.Items.Clear();
                SucheBeginnenBuchung(tbSuche.Text, cobSuchFelder.Text);
            }
            else {
                SucheBeginnen(tbSuche.Text, cobSuchFelder.Text);
            }
        }

        #endregion

        #region private Methoden
        /// <summary>
        /// Builds and runs the booking search. steuer is the sum of the three tax amounts per
        /// booking, and the left joins add tax key number, session number and period month and
        /// year.
        /// </summary>
        private void SucheBeginnenBuchung(string search, string searchLocation) {
            if(isLoading || dbConn == null) return;
            // Suchterm erstellen
            head = " select BuchungID, dateBelegDatum, KontoSoll,  KontoHaben, aBuchungText, ss.Nummer as stSchl, fpBetrag, eKontoArtSoll, eKontoArtHaben, si.Nummer as sitzung, aBelegNr1, aBelegNr2, (fpSteuerBetrag1+fpSteuerBetrag2+fpSteuerBetrag3) as steuer " +
                ",Monat, Jahr, b.Nummer as Nummer";
            query = " from Buchung b left join steuerschluessel ss on b.SteuerschluesselID1 = ss.SteuerschluesselID " +
                " left join sitzung si on b.SitzungID = si.SitzungID " +
                " left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";
            // "1=1" gives a fixed start so the field filter can always follow "and". After the
            // switch, a positive SitzungID adds a session condition unless the search is by
            // session number.
            query += " where 1=1 and";

            // An empty text is replaced by "*" before it reaches SucheToolkit.GetSuchString, so a
            // search with an empty box still builds a filter.
            if(search == "") search = "*";
            switch(searchLocation) {
                case AlleFelder: query += SucheToolkit.GetSuchString(new string[]{"dateBelegDatum", "KontoSoll", "KontoHaben", "fpBetrag", "aBuchungText", "aBelegNr1", "aBelegNr2"}, search); break;
                case Datum: query += SucheToolkit.GetSuchString(new string[]{"dateBelegDatum"}, search); break;
                case Kontonummer: query += SucheToolkit.GetSuchString(new string[]{"KontoSoll", "KontoHaben"}, search); break;
                // decimal.Parse uses the current culture. If parsing succeeds, the value is
                // converted with DecimalToDBDecimal; if it throws, the exception is dropped and
                // the raw text is kept, and finally appends the filter in both cases. For example,
                // "abc" fails to parse and is passed on unchanged.
                case Betrag: try { search = DatabaseLibrary.DB_Connection.DecimalToDBDecimal(decimal.Parse(search)); } catch(Exception) { } finally { query += SucheToolkit.GetSuchString(new string[]{ "fpBetrag" }, search); } break;
                case BelegNr: query += SucheToolkit.GetSuchString(new string[]{"aBelegNr1", "aBelegNr2"}, search); break;
                case SitzungNr: query += SucheToolkit.GetSuchString(new string[] { "si.Nummer" }, search); break;
            }

            //Einschränkung der Buchungperiode durch Sitzungen

            if(this.SitzungID > 0 && searchLocation != SitzungNr) query += " and b.SitzungID =" + this.SitzungID;
            // Users in role "47" get no extra condition; all others see only bookings whose
            // BearbeiterID equals their user ID.
            if(this.User.IsInRole("47")) query += " ";
            else query = query + " and b.BearbeiterID =" + this.user.ID;

            // Anzahl der Datensätze ermitteln
            int count = int.Parse(dbConn.gettext("select count(b.BuchungID) " + query));
            // The count query shares query with the row query, so the label matches the same
            // filter. Above 1000 records, the text shows the total and 1000.
            if(count > 1000) tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0} Angezeigt: 1000", count);
            else tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze:{0}", count.ToString());

            // Rows are first collected off screen; 1000 is only the starting capacity of the
            // ArrayList, which grows as needed.
            System.Collections.ArrayList itemArray = new System.Collections.ArrayList(1000);
            using(DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(head + query)) {
                while(reader.Read()) {
                    // Each item gets one empty sub-item per column, so cells can be set through
                    // the header's Index. Index is the position in Columns and stays fixed when
                    // the user reorders columns on screen.
                    ListViewItem item = new ListViewItem(new string[lvBuchungListView.Columns.Count]);
                    item.SubItems[chNr.Index].Text = reader.GetInt32("Nummer").ToString();
                    item.SubItems[chMonJahr.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} / {1}", reader.GetString("Monat"), reader.GetString("Jahr"));
                    item.SubItems[chDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
                    item.SubItems[chBelegNr.Index].Text = reader.GetString("aBelegNr1");
                    // The account cell is the KontoArt value for the stored kind followed by the
                    // account number, with no separator.
                    item.SubItems[chKtoSoll.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtSoll")), reader.GetString("KontoSoll"));
                    item.SubItems[chKtoHaben.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtHaben")), reader.GetString("KontoHaben"));
                    item.SubItems[chBetrag.Index].Text = reader.GetDecimal("fpBetrag").ToString("n2");
                    item.SubItems[chSteuer.Index].Text = reader.GetDecimal("steuer").ToString("n2");
                    item.SubItems[chBuchText.Index].Text = reader.GetString("aBuchungText");
                    item.SubItems[chStSchl.Index].Text = reader.GetInt32("stSchl").ToString();
                    item.SubItems[chSitzung.Index].Text = reader.GetString("sitzung");
                    item.SubItems[chBelegNr2.Index].Text = reader.GetString("aBelegNr2");
                    // The booking id in Tag is the key that BuchungsnachweisFüllen queries entries
                    // by.
                    item.Tag = reader.GetInt32("BuchungID");
                    itemArray.Add(item);
                }
            }

            // The list is cleared, then filled in one AddRange between BeginUpdate and EndUpdate,
            // so it redraws once instead of once per row.
            lvBuchungListView.Items.Clear();
            lvBuchungListView.BeginUpdate();
            lvBuchungListView.Items.AddRange((ListViewItem[])itemArray.ToArray(typeof(ListViewItem)));
            lvBuchungListView.EndUpdate();

            // Scrolls to the last row, so the view ends at the bottom of the result.
            if(lvBuchungListView.Items.Count > 0) lvBuchungListView.EnsureVisible(lvBuchungListView.Items.Count - 1);
        }

        /// <summary>
        /// Order matters: AbfrageBuchungsvorgänge resets head and query, ErweiterteAbfrage appends
        /// the filter, and only then does the fill read them. isAll becomes false afterwards.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation) {
            if(isLoading || dbConn == null) return;
            AbfrageBuchungsvorgänge();

            ErweiterteAbfrage(search, searchLocation);
            VorgangListViewFüllen();
            isAll = false;
        }

        /// <summary>
        /// Skips ErweiterteAbfrage, so query stays at "where 1=1": no field filter and no session
        /// condition, and every entry is loaded.
        /// </summary>
        private void SucheBeginnenAlle() {
            if(isLoading || dbConn == null) return;
            AbfrageBuchungsvorgänge();

            VorgangListViewFüllen();
            isAll = true;
        }

        /// <summary>
        /// Sets head and query for the entry search. Cost centre and cost carrier both come from
        /// the kostenstelle table, joined twice and told apart by eTyp. The user join through the
        /// booking's BearbeiterID supplies the names for the "Erzeugt" column.
        /// </summary>
        private void AbfrageBuchungsvorgänge() {
            head = " select BuchungvorgangID, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben, " +
                " bv.aBuchungsText as text, DateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, dateaktDatum, " +
                "   us.aVName as VName, us.aName as Name, bv.Nummer as Nummer ";
            // Suchterm erstellen

            query = " from Buchungsvorgang bv " +
                " left join buchung b on b.buchungID = bv. buchungID" +
                " left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID " +
                " left join user us on b.BearbeiterID = us.UserID " +
                " left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp=" + (int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle +
                " left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp=" + (int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger +
                " left join sitzung si on b.SitzungID = si.SitzungID " +
                " left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";

            // Ends without "and", so callers either use it as is or append " and " plus a
            // condition, as ErweiterteAbfrage does.
            query += " where 1=1 ";
        }

        /// <summary>
        /// Appends the field filter to query, which must already hold the text from
        /// AbfrageBuchungsvorgänge. An empty search again becomes "*", and Betrag parsing works as
        /// in the booking search but matches the booking amount and both entry amounts.
        /// </summary>
        private void ErweiterteAbfrage(string search, string searchLocation) {
            if(search == "") search = "*";
            query += " and ";
            switch(searchLocation) {
                case AlleFelder: query += SucheToolkit.GetSuchString(new string[]{"b.dateaktDatum", "bv.Konto", "bv.GegenKonto", "bv.fpUmsatzSoll", "bv.fpUmsatzHaben", "bv.aBuchungstext", "b.aBelegNr1", "b.aBelegNr2"}, search); break;
                case Datum: query += SucheToolkit.GetSuchString(new string[]{"b.dateaktDatum"}, search); break;
                case Kontonummer: query += SucheToolkit.GetSuchString(new string[]{"bv.Konto"}, search); break;
                case Betrag: try { search = DatabaseLibrary.DB_Connection.DecimalToDBDecimal(decimal.Parse(search)); } catch(Exception) { } finally { query += SucheToolkit.GetSuchString(new string[] { "b.fpBetrag", "bv.fpUmsatzSoll", "bv.fpUmsatzHaben" }, search); } break;
                case BelegNr: query += SucheToolkit.GetSuchString(new string[]{"b.aBelegNr1", "b.aBelegNr2"}, search); break;
                case SitzungNr: query += SucheToolkit.GetSuchString(new string[] { "si.Nummer" }, search); break;
            }

            // Unlike SucheBeginnenBuchung, this adds the session condition for every field,
            // including SitzungNr, and adds no BearbeiterID condition.
            if(SitzungID > 0) query += " and b.SitzungID =" + this.SitzungID;
        }

        /// <summary>
        /// Loads the entries of the booking whose id is passed. The local query hides the field of
        /// the same name, so the shared head and query of the other searches stay untouched; no
        /// count label is written here.
        /// </summary>
        public void BuchungsnachweisFüllen(int Übergabe) {
            string query = " select eKontoArtKonto, Konto, eKontoArtGegenKonto, " +
                " GegenKonto, bv.aBuchungsText as Text, fpUmsatzSoll, fpUmsatzHaben, kst.Nummer as Kst, bv.aBelegNr1, BuchungvorgangID " +
                " from Buchungsvorgang bv left join Buchung b on bv.BuchungID=b.BuchungID " +
                " left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp=" + (int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle +
                " left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp=" + (int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger +
                " where bv.BuchungID=" + Übergabe;
            // Rows are collected first and then added in one AddRange, as in the other fill
            // methods; 100 is only the starting capacity.
            System.Collections.ArrayList itemArray = new System.Collections.ArrayList(100);
            using(DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(query)) {
                while(reader.Read()) {
                    ListViewItem item = new ListViewItem(new string[Buchungnachweis.Columns.Count]);
                    item.SubItems[chBText.Index].Text = reader.GetString("Text");
                    item.SubItems[chGKonto.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtGegenKonto")), reader.GetString("GegenKonto"));
                    item.SubItems[chKonto.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtKonto")), reader.GetString("Konto"));
                    item.SubItems[chUmsatzHaben.Index].Text = reader.GetDecimal("fpUmsatzHaben").ToString("n2");
                    item.SubItems[chUmsatzSoll.Index].Text = reader.GetDecimal("fpUmsatzSoll").ToString("n2");
                    item.SubItems[chKST1.Index].Text = reader.GetString("Kst");
                    item.SubItems[chBelegNr1.Index].Text = reader.GetString("aBelegNr1");
                    // Tag holds the entry id. The cells are set by header Index, so the order of
                    // these assignments does not matter.
                    item.Tag = reader.GetInt32("BuchungvorgangID");
                    itemArray.Add(item);
                }
            }

            lvBuchungsnachweis.Items.Clear();
            lvBuchungsnachweis.BeginUpdate();
            lvBuchungsnachweis.Items.AddRange((ListViewItem[])itemArray.ToArray(typeof(ListViewItem)));
            lvBuchungsnachweis.EndUpdate();
        }

        /// <summary>
        /// Needs query from AbfrageBuchungsvorgänge (and possibly ErweiterteAbfrage), since the
        /// count is taken over bv.BuchungvorgangID and the rows come from head + query.
        /// </summary>
        private void VorgangListViewFüllen() {
            // Anzahl der Datensätze ermitteln
            int count = int.Parse(dbConn.gettext("select count(bv.BuchungvorgangID) " + query));
            if(count > 1000) tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0} Angezeigt: 1000", count);
            else tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}", count.ToString());

            // Keeps the id of the selected entry so the same entry is selected again after the
            // reload. With no selection, tag stays 0 and only an entry with id 0 would be
            // selected.
            int tag = 0;
            if(lvVorgangListView.SelectedItems.Count > 0) tag = (int)lvVorgangListView.SelectedItems[0].Tag;
            System.Collections.ArrayList itemArray = new System.Collections.ArrayList(1000);
            using(DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(head + query)) {
                while(reader.Read()) {
                    ListViewItem item = new ListViewItem(new string[lvVorgangListView.Columns.Count]);
                    item.SubItems[chID.Index].Text = reader.GetInt32("Nummer").ToString();
                    item.SubItems[chPeriode.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} / {1}", reader.GetString("Monat"), reader.GetString("Jahr"));
                    item.SubItems[chKto.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtKonto")), reader.GetString("Konto"));
                    item.SubItems[chGKto.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtGegenKonto")), reader.GetString("GegenKonto"));
                    item.SubItems[chSoll.Index].Text = reader.GetDecimal("fpUmsatzSoll").ToString("n2");
                    item.SubItems[chHaben.Index].Text = reader.GetDecimal("fpUmsatzHaben").ToString("n2");
                    item.SubItems[chText.Index].Text = reader.GetString("text");
                    item.SubItems[chBelegDate.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
                    item.SubItems[chBeleg1.Index].Text = reader.GetString("aBelegNr1");
                    item.SubItems[chBeleg2.Index].Text = reader.GetString("aBelegNr2");
                    item.SubItems[chStSch.Index].Text = reader.GetString("stSchl");
                    item.SubItems[chKst.Index].Text = reader.GetString("kst");
                    item.SubItems[chKTr.Index].Text = reader.GetString("ktr");
                    item.SubItems[chDate.Index].Text = reader.GetDateTime("dateaktDatum").ToShortDateString();
                    item.SubItems[chBearb.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}  {1}", reader.GetString("VName"), reader.GetString("Name"));
                    item.Tag = reader.GetInt32("BuchungvorgangID");
                    itemArray.Add(item);
                    // Selection is set on the new item before it goes into the list, so it shows
                    // as selected and focused once AddRange has run.
                    if(tag == (int)item.Tag) {
                        item.Focused = true;
                        item.Selected = true;
                    }

                }
                // The list is replaced while the reader is still open inside the using block,
                // which closes the reader only afterwards.
                lvVorgangListView.Items.Clear();
                lvVorgangListView.BeginUpdate();
                lvVorgangListView.Items.AddRange((ListViewItem[])itemArray.ToArray(typeof(ListViewItem)));
                lvVorgangListView.EndUpdate();

                // Scrolls to the last row, not to the reselected entry.
                if(lvVorgangListView.Items.Count > 0) lvVorgangListView.EnsureVisible(lvVorgangListView.Items.Count - 1);
            }
        }

        /// <summary>
        /// Searches only when text is present. The wait message is overwritten by the count label
        /// once the search reaches its fill step.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e) {
            if(this.tbSuche.Text != "") {
                this.tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte warten, Suche läuft...");
                SucheBeginnen();
            }
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e) {
            // Only forwards to the base class's OnBenutzereingabe; no search starts here directly.
            OnBenutzereingabe(sender, e);
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Forwarded the same way as text changes, so a tab switch is treated as user input by
            // the base class.
            OnBenutzereingabe(sender, e);
        }

        private void cbBuchungPeriode_CheckedChanged(object sender, System.EventArgs e) {

        }

        private void buErweitern_Click(object sender, System.EventArgs e) {
            // Erweitern runs only if the button holds focus when Click is raised.
            if(buErweitern.Focused) {
                Erweitern();
            }
        }

        public override void Erweitern() {
            // Passes the button to the base class's OnErweitern.
            OnErweitern(buErweitern);
        }
        #endregion
    }
}
