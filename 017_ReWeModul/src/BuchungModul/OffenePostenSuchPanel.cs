/*
 * Lists the open items of one account in a details list view. Assigning Konto or calling
 * SucheBeginnen queries the database connection for the account's open items and replaces the list
 * with one row per item, storing each item's OPID in the row's Tag. UpdateListView later finds a
 * row by that ID and rewrites its cells from an OffenePosten object. DataBase has to be set before
 * Konto, or the search returns without doing anything. A timer tick runs a single search.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul;

namespace BuchungModul
{
    /// <summary>
    /// Dient zur Suche und Darstellung von Offenen-Posten.<br/>
    /// </summary>
    public class OffenePostenSuchPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Its Tick handler stops the timer and then searches, so each start of the timer causes
        /// exactly one search.
        /// </summary>
        private Timer suchVerzögerungsTimer;
        private System.ComponentModel.IContainer components;
		private Panel panel1;
		private FocusableGroupBox gbOP;

        /// <summary>
        /// Holds the account whose items are listed. It is read through Konto when the search is
        /// triggered by the timer or by the public SucheBeginnen.
        /// </summary>
        private IKontoInterface konto = null;
        public DB_Connection dbConn = null;
        private ZephirListView lvOPListView;
        private ColumnHeader chBelegNR;
        private ColumnHeader chBelDatum;
        private ColumnHeader chFmSkonto1;
        private ColumnHeader chFmSkonto2;
        private ColumnHeader chSoll;
        private ColumnHeader chHaben;
        private ColumnHeader chBuchText;
        private ColumnHeader chfoSkonto;
        private ColumnHeader chSkonto;
        private ColumnHeader chSkonto2;
        private ColumnHeader chRGNr2;
        private ColumnHeader chMStatus;
        private ColumnHeader chMahnstufe;
        private ColumnHeader chzahlArt;
        private ColumnHeader chKtoNr;
        private ColumnHeader chOPBetrag;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The timer was created with components as its container, so disposing components also
            // releases the timer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
            this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBelegNR = new System.Windows.Forms.ColumnHeader();
            this.chBelDatum = new System.Windows.Forms.ColumnHeader();
            this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
            this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chHaben = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chfoSkonto = new System.Windows.Forms.ColumnHeader();
            this.chSkonto = new System.Windows.Forms.ColumnHeader();
            this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
            this.chRGNr2 = new System.Windows.Forms.ColumnHeader();
            this.chMStatus = new System.Windows.Forms.ColumnHeader();
            this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
            this.chzahlArt = new System.Windows.Forms.ColumnHeader();
            this.chKtoNr = new System.Windows.Forms.ColumnHeader();
            this.chOPBetrag = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbOP.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbOP);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 160);
            this.panel1.TabIndex = 18;
            // 
            // gbOP
            // 
            this.gbOP.Controls.Add(this.lvOPListView);
            this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOP.ForeColor = System.Drawing.Color.Black;
            this.gbOP.Location = new System.Drawing.Point(0, 0);
            this.gbOP.Name = "gbOP";
            this.gbOP.Size = new System.Drawing.Size(552, 160);
            this.gbOP.TabIndex = 58;
            this.gbOP.TabStop = false;
            this.gbOP.Text = "Offene Posten";
            // 
            // lvOPListView
            // 
            this.lvOPListView.AllowColumnReorder = true;
            this.lvOPListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegNR,
            this.chBelDatum,
            this.chFmSkonto1,
            this.chFmSkonto2,
            this.chSoll,
            this.chHaben,
            this.chBuchText,
            this.chfoSkonto,
            this.chSkonto,
            this.chSkonto2,
            this.chRGNr2,
            this.chMStatus,
            this.chMahnstufe,
            this.chzahlArt,
            this.chKtoNr,
            this.chOPBetrag});
            this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOPListView.FullRowSelect = true;
            this.lvOPListView.GridLines = true;
            this.lvOPListView.HideSelection = false;
            this.lvOPListView.Location = new System.Drawing.Point(3, 16);
            this.lvOPListView.Name = "lvOPListView";
            this.lvOPListView.Protected = false;
            this.lvOPListView.Size = new System.Drawing.Size(546, 141);
            this.lvOPListView.TabIndex = 15;
            this.lvOPListView.UseCompatibleStateImageBehavior = false;
            this.lvOPListView.View = System.Windows.Forms.View.Details;
            // 
            // chBelegNR
            // 
            this.chBelegNR.Text = "Bel.Nr1";
            this.chBelegNR.Width = 50;
            // 
            // chBelDatum
            // 
            this.chBelDatum.Text = "Bel.Dat.";
            this.chBelDatum.Width = 50;
            // 
            // chFmSkonto1
            // 
            this.chFmSkonto1.Text = "Fällig m. Skonto1";
            this.chFmSkonto1.Width = 94;
            // 
            // chFmSkonto2
            // 
            this.chFmSkonto2.Text = "Fällig m.Skonto2";
            this.chFmSkonto2.Width = 91;
            // 
            // chSoll
            // 
            this.chSoll.Text = "RestSoll";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 50;
            // 
            // chHaben
            // 
            this.chHaben.Text = "RestHaben";
            this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chHaben.Width = 50;
            // 
            // chBuchText
            // 
            this.chBuchText.Text = "Buchungstext";
            this.chBuchText.Width = 80;
            // 
            // chfoSkonto
            // 
            this.chfoSkonto.Text = "ohne Skonto";
            this.chfoSkonto.Width = 80;
            // 
            // chSkonto
            // 
            this.chSkonto.Text = "Skonto1";
            this.chSkonto.Width = 50;
            // 
            // chSkonto2
            // 
            this.chSkonto2.Text = "Skonto2";
            // 
            // chRGNr2
            // 
            this.chRGNr2.Text = "Bel.Nr 2";
            this.chRGNr2.Width = 50;
            // 
            // chMStatus
            // 
            this.chMStatus.Text = "Mahnstatus";
            this.chMStatus.Width = 70;
            // 
            // chMahnstufe
            // 
            this.chMahnstufe.Text = "M.Stufe";
            this.chMahnstufe.Width = 55;
            // 
            // chzahlArt
            // 
            this.chzahlArt.Text = "Zahl.Art";
            this.chzahlArt.Width = 55;
            // 
            // chKtoNr
            // 
            this.chKtoNr.Text = "Konto";
            this.chKtoNr.Width = 50;
            // 
            // chOPBetrag
            // 
            this.chOPBetrag.Text = "Urspr.OP";
            this.chOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // OffenePostenSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "OffenePostenSuchPanel";
            this.Size = new System.Drawing.Size(552, 160);
            this.panel1.ResumeLayout(false);
            this.gbOP.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stored and returned through DisplayMax; the search here does not read it.
        /// </summary>
        private int displayMax = 5000;

        #region Konstruktor / Destruktor
        public OffenePostenSuchPanel()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            lvOPListView.MultiSelect = true;
            // The sixteen types match the column order from InitializeComponent, so the list view
            // presumably sorts and formats dates and amounts by these types. A column added or
            // moved needs a matching change here.
            lvOPListView.SetColumnTypes( new ZephirColumnTypes[] {ZephirColumnTypes.Text, ZephirColumnTypes.Date,
                ZephirColumnTypes.Date, ZephirColumnTypes.Date, ZephirColumnTypes.Currency, ZephirColumnTypes.Currency,
                ZephirColumnTypes.Text, ZephirColumnTypes.Date, ZephirColumnTypes.Currency, ZephirColumnTypes.Currency,
                ZephirColumnTypes.Text,ZephirColumnTypes.Text,ZephirColumnTypes.Text,ZephirColumnTypes.Text,
                ZephirColumnTypes.Text, ZephirColumnTypes.Currency});
            
            AutoScroll = true;
        }
        #endregion

        #region Property

        #region Konto
        public IKontoInterface Konto
        {
            get
            {
                return konto;
            }
            set
            {
                konto = value;
                // Setting the account starts a new search right away, so the list always belongs
                // to the account last assigned.
                SucheBeginnen(Konto);
            }
        }
        #endregion

        #region DisplayMax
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
        #endregion

        #region DataBase
        public DB_Connection DataBase
        {
            // Write-only; the search reads the public dbConn field, so assigning that field
            // directly has the same effect.
            set { dbConn = value; }
        }
        #endregion

        #region OPListView
        
        public ZephirListView OPListView
        {
            get { return lvOPListView; }
        }

        #endregion
        #endregion

        #region OP-Suche Methoden

        public void SucheBeginnen()
        {
            SucheBeginnen(Konto);
        }

        private void SucheBeginnen(IKontoInterface konto)
        {
            // Without a connection or an account the method returns early and the previous rows
            // stay in the list unchanged.
            if(dbConn == null || konto == null)
                return;
            string query =  " select OPID" + 
                            ",  op.dateBelegDatum as BelDatum" +
                            ",op.aBelegNr1 as BelegNR" +
                            ", fpRestbetragSoll" +
                            ", fpRestbetragHaben" +
                            ", fpSkontoBetrag1" +
                            ", fpSkontoBetrag2" +
                            ", datefaelligmitsk1" +
                            ", datefaelligmitsk2" +
                            ",op.datefaelligohneSk" +
                            ", op.eZahlungsart as Zahlungsart" +
                            ", op.Mahnstufe as Mahnstufe" +
                            ", b.aBuchungText as BuchungText" +
                            ", b.aBelegnr2 as Belegnr2" +
                            ", op.bMahnstatus as Mahnstatus"+
                            ", op.fpUmsatzHaben-op.fpUmsatzSoll as op" +
                            " from offene_Posten op" +
                            " left join  Kunden k on k.KundenID = op.KundenID " +
                            " left join  Buchung b on op.BuchungID=b.BuchungID " +
                            " where op.estatus <> 0" +
                            " and k.Nummer = " + konto.KontoNr +
                            " and eKontoArt = " + konto.KontoArt.ID;

            // Rows are first collected here so that the reader is closed before the list view is
            // touched.
            ArrayList offene_Posten = new ArrayList(100);
            using(IDataReaderEx Reader = dbConn.getResultReaderEx(query))
            {
                while(Reader.Read())
                {
                    // The item is created with one empty cell per column, so every SubItems index
                    // used below exists.
                    ListViewItem item = new ListViewItem(new string[lvOPListView.Columns.Count]);
                    item.SubItems[chBelegNR.Index].Text = Reader.GetString("BelegNR");
                    item.SubItems[chBelDatum.Index].Text = Reader.GetDateTime("BelDatum").ToShortDateString();
                    item.SubItems[chFmSkonto1.Index].Text = Reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
                    item.SubItems[chFmSkonto2.Index].Text = Reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
                    // Built from the account passed in, not from the query, so every row shows the
                    // same account.
                    item.SubItems[chKtoNr.Index].Text = konto.KontoArt + konto.KontoNr.ToString();
                    item.SubItems[chfoSkonto.Index].Text = Reader.GetDateTime("datefaelligohneSk").ToShortDateString();
                    item.SubItems[chHaben.Index].Text = Reader.GetDecimal("fpRestbetragHaben").ToString("n2");
                    item.SubItems[chSoll.Index].Text = Reader.GetDecimal("fpRestbetragSoll").ToString("n2");
                    item.SubItems[chBuchText.Index].Text = Reader.GetString("BuchungText");
                    item.SubItems[chMahnstufe.Index].Text = Reader.GetInt32("Mahnstufe").ToString();
                    // A false Mahnstatus flag in the database is shown as "Mahnsperre"; a true
                    // flag leaves the cell empty.
                    item.SubItems[chMStatus.Index].Text = (!Reader.GetBoolean("Mahnstatus"))? "Mahnsperre" : "";
                    // Column op is UmsatzHaben minus UmsatzSoll from the query, so an item with
                    // Soll 100 and Haben 0 shows -100.00.
                    item.SubItems[chOPBetrag.Index].Text = Reader.GetDecimal("op").ToString("n2");
                    item.SubItems[chRGNr2.Index].Text = Reader.GetString("Belegnr2");
                    item.SubItems[chSkonto.Index].Text = Reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
                    item.SubItems[chSkonto2.Index].Text = Reader.GetDecimal("fpSkontoBetrag2").ToString("n2"); 
                    item.SubItems[chzahlArt.Index].Text = Reader.GetString("Zahlungsart");
                    // The OPID in Tag is what UpdateListView uses through FindByTag to find this
                    // row again.
                    item.Tag = Reader.GetInt32("OPID");
                    offene_Posten.Add(item);
                }
            }
            // Clearing and then adding all rows at once inside BeginUpdate/EndUpdate refreshes the
            // view in one step instead of once per item.
            lvOPListView.Items.Clear();
            lvOPListView.BeginUpdate();
            lvOPListView.Items.AddRange((ListViewItem[])offene_Posten.ToArray(typeof(ListViewItem)));
            lvOPListView.EndUpdate();
            return;
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the timer from firing again while the search is running or
            // afterwards.
            suchVerzögerungsTimer.Stop();

            SucheBeginnen();
        }
        #endregion

        #region UpdateListView
        public void UpdateListView(OffenePosten aktOP)
        {
            // Finds the row whose Tag equals the item's ID; if the item is not currently listed,
            // nothing changes.
            ListViewItem item = OPListView.FindByTag(aktOP.ID);
            if(item != null)
            {
                // Rows that did not come from SucheBeginnen may have fewer cells than there are
                // columns; padding them with empty cells keeps the index assignments below in
                // range.
                while(item.SubItems.Count < OPListView.Columns.Count)
                {
                    item.SubItems.Add("");
                }
                item.SubItems[chBelegNR.Index].Text = aktOP.BelegNr1; 
                item.SubItems[chBelDatum.Index].Text =  aktOP.DatumBeleg != null ? aktOP.DatumBeleg.Date.ToShortDateString() : "";
                item.SubItems[chFmSkonto1.Index].Text = aktOP.DatumMitSkonto1 != null ? aktOP.DatumMitSkonto1.Date.ToShortDateString() : "";
                item.SubItems[chFmSkonto2.Index].Text = aktOP.DatumMitSkonto2 != null ? aktOP.DatumMitSkonto2.Date.ToShortDateString() : "";
                item.SubItems[chKtoNr.Index].Text = aktOP.Geschäftspartner.KontoArt + aktOP.Geschäftspartner.Nummer.ToString();
                item.SubItems[chfoSkonto.Index].Text = aktOP.DatumOhneSkonto != null ? aktOP.DatumOhneSkonto.Date.ToShortDateString() : "";
                // The sign of Restbetrag decides the column: -120.5 shows 120.50 under RestSoll
                // with RestHaben empty, +120.5 the reverse, and 0 leaves both cells empty. The
                // search instead fills both columns from the separate database values.
                item.SubItems[chHaben.Index].Text = (aktOP.Restbetrag > 0) ? Math.Abs(aktOP.Restbetrag).ToString("n2") : "";
                item.SubItems[chSoll.Index].Text =  (aktOP.Restbetrag < 0) ?  Math.Abs(aktOP.Restbetrag).ToString("n2") : "";
                item.SubItems[chBuchText.Index].Text = aktOP.BuchungText;
                item.SubItems[chMahnstufe.Index].Text = aktOP.MahnStufe.ToString();
                // Mahnen false shows "Mahnsperre", the same as a false Mahnstatus in the search.
                item.SubItems[chMStatus.Index].Text = (!aktOP.Mahnen)? "Mahnsperre" : "";
                // Same formula as the query's op column, so the value is unchanged after the
                // update as long as the turnovers are unchanged.
                item.SubItems[chOPBetrag.Index].Text = (aktOP.UmsatzHaben - aktOP.UmsatzSoll).ToString("n2"); 
                item.SubItems[chRGNr2.Index].Text = aktOP.BelegNr2;
                item.SubItems[chSkonto.Index].Text = aktOP.SkontoBetrag1.ToString("n2");
                item.SubItems[chSkonto2.Index].Text = aktOP.SkontoBetrag2.ToString("n2"); 
                item.SubItems[chzahlArt.Index].Text = aktOP.ZahlungsArt.Bezeichnung;
            }
        }
        #endregion
    }
}
