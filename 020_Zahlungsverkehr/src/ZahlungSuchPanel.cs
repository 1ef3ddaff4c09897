/*
 * Search panel for payments, split into two tabs: one for payments still to be booked and one for
 * booked payments, each with a payment list above a position list. Typing in the search box,
 * changing the search mode, or switching tabs all run SucheBeginnen. That method builds an SQL
 * query on table zahlung, filtered by the fixed eHerkunft value and by bVerbucht according to the
 * selected tab, and appends a condition from SucheToolkit. It then refills the payment list of
 * that tab. Position lists change only when FillZahlungPositionListView or
 * FillVerbPositionListView is called with a payment ID, such as the one stored in a payment item's
 * Tag. Database work goes through the inherited dbConn and is skipped while it is null.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;


namespace Zahlungsverkehr {
    /// <summary>
    /// Beschreibung für ZahlungSuchPanel.
    /// </summary>
    public class ZahlungSuchPanel : WindowsControlLibrary.SuchPanel
    {
        /// <summary>
        /// These strings are both the visible entries of cobSuchArt and the case labels in
        /// SucheBeginnen, so renaming one changes the displayed text and the matching together.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Nummer = "Nummer";
        private const string Betrag = "Betrag";
        private const string Datum = "Datum";

        #region Designervariablen

        /// <summary>
        /// Container that owns imageList1; it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox gbSuche;
        public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private ZephirTabControl tabControl1;
        private GroupBox groupBox1;
        private ImageList imageList1;
        private TabPage tpZuVerbuchen;
        private GroupBox gbPositionen;
        private GroupBox gbZahlung;
        private ColumnHeader chNummer;
        private ColumnHeader chDatei;
        private ColumnHeader chZahlungsart;
        private ColumnHeader chKonto;
        private ColumnHeader chDatumErstellt;
        private ColumnHeader chBLZ;
        private ColumnHeader chDatumFällig;
        private ColumnHeader chBetrag;
        private ZephirListView lvPositionListView;
        private ZephirListView lvZahlungListView;
        private ColumnHeader chPosNummer;
        private ColumnHeader chPosBetrag;
        private ColumnHeader chFirma;
        private ColumnHeader chTyp;
        private ColumnHeader chPosKontoNr;
        private ColumnHeader chPosBLZ;
        private TabPage tpVerbuchteZahlungen;
        private GroupBox groupBox2;
        private ZephirListView lvVerbZahlungListView;
        private ColumnHeader chVNummer;
        private ColumnHeader chVZahlungsart;
        private ColumnHeader chVBetrag;
        private ColumnHeader chVErstellt;
        private ColumnHeader chVTyp;
        private ColumnHeader chVKonto;
        private ColumnHeader chVBLZ;
        private ColumnHeader chVFällig;
        private ColumnHeader chVDatei;
        private ZephirSplitter zephirSplitter2;
        private GroupBox groupBox3;
        private ZephirListView lvVerbPositionenListView;
        private ColumnHeader chVPosNr;
        private ColumnHeader chVPosBetrag;
        private ColumnHeader chVGeschäftspartner;
        private ColumnHeader chVPosKonto;
        private ColumnHeader chVPosBLZ;
        private ColumnHeader chVPosVZ;
        /// <summary>
        /// Shows the record count, and only FillZahlungListView writes it.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private ZephirSplitter splZahlungenUndZahlungspositionen;
        private ColumnHeader chVZweck;

        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates every control used below. Setting
        /// SelectedIndex to 0 raises SelectedIndexChanged and so runs SucheBeginnen once; that run
        /// returns at once while dbConn is null.
        /// </summary>
        public ZahlungSuchPanel()
        {
            InitializeComponent();

            this.cobSuchArt.Items.Add(AlleFelder);
            this.cobSuchArt.Items.Add(Nummer);
            this.cobSuchArt.Items.Add(Betrag);
            this.cobSuchArt.Items.Add(Datum);
            this.cobSuchArt.SelectedIndex = 0;

            // Only the unbooked payment list allows selecting several rows; the other lists keep
            // their designer setting.
            this.lvZahlungListView.MultiSelect = true;
            // One entry per column, in the same order as the headers added in InitializeComponent
            // (six here, nine for the payment lists). Amounts are Decimal and dates Datum, and the
            // array length must match the column count.
            this.lvPositionListView.SetColumnTypes(new ZephirColumnTypes[]{
                ZephirColumnTypes.Text,         // Position
                ZephirColumnTypes.Decimal,      // Betrag
                ZephirColumnTypes.Text,         // Geschäftspartner
				ZephirColumnTypes.Text,         // Kontonummer
				ZephirColumnTypes.Text,			// BLZ
				ZephirColumnTypes.Text			// Verwendungszweck
													});

            this.lvZahlungListView.SetColumnTypes(new ZephirColumnTypes[]{
                ZephirColumnTypes.Text,			    // Nummer
                ZephirColumnTypes.Text,             // Zahlungsart
				ZephirColumnTypes.Decimal,			// Restbetrag
				ZephirColumnTypes.Datum,			// Erstelldatum
				ZephirColumnTypes.Text,			    // Typ
				ZephirColumnTypes.Text,			    // Kontonummer
				ZephirColumnTypes.Text,			    // BLZ
				ZephirColumnTypes.Datum,			// Faelligkeit
                ZephirColumnTypes.Text              // Dateiname
                                                    });

            this.lvVerbPositionenListView.SetColumnTypes(new ZephirColumnTypes[]{
                ZephirColumnTypes.Text,         // Position
                ZephirColumnTypes.Decimal,      // Betrag
                ZephirColumnTypes.Text,         // Geschäftspartner
				ZephirColumnTypes.Text,         // Kontonummer
				ZephirColumnTypes.Text,			// BLZ
				ZephirColumnTypes.Text			// Verwendungszweck
													});
            this.lvVerbZahlungListView.SetColumnTypes(new ZephirColumnTypes[]{
                ZephirColumnTypes.Text,			    // Nummer
                ZephirColumnTypes.Text,             // Zahlungsart
				ZephirColumnTypes.Decimal,			// Restbetrag
				ZephirColumnTypes.Datum,			// Erstelldatum
				ZephirColumnTypes.Text,			    // Typ
				ZephirColumnTypes.Text,			    // Kontonummer
				ZephirColumnTypes.Text,			    // BLZ
				ZephirColumnTypes.Datum,			// Faelligkeit
                ZephirColumnTypes.Text              // Dateiname
                                                    });
        }


        /// <summary>
        /// These four properties expose the lists so code outside the panel can read selections and
        /// pass an item's Tag to the fill methods.
        /// </summary>
        public ZephirListView ZahlungListView
        {
            get { return this.lvZahlungListView; }
        }

        public ZephirListView PositionListView
        {
            get { return this.lvPositionListView; }
        }

        public ZephirListView VerbZahlungListView
        {
            get { return this.lvVerbZahlungListView; }
        }

        public ZephirListView VerbPositionListView
        {
            get { return this.lvVerbPositionenListView; }
        }
        /// <summary>
        /// Checks focus in a fixed order and returns the first focused list. It returns null when
        /// none has focus, for example while the search box is focused, so callers must handle
        /// null.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                if( this.lvZahlungListView.Focused )
                    return this.lvZahlungListView;
                if( this.lvPositionListView.Focused )
                    return this.lvPositionListView;
                if( this.lvVerbPositionenListView.Focused )
                    return this.lvVerbPositionenListView;
                if( this.lvVerbZahlungListView.Focused )
                    return this.lvVerbZahlungListView;
                return null;
            }
        }
        /// <summary>
        /// Moves the cursor to the search box and refreshes the result at once for the current text
        /// and mode.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
            SucheBeginnen();
        }

        /// <summary>
        /// Always targets the unbooked payment list, whatever tab is selected. It focuses that list
        /// and selects its first row, and does nothing when the list is empty.
        /// </summary>
        public override void Listenwechsel()
        {
            if (ZahlungListView.Items.Count > 0)
            {
                ZahlungListView.Focus();
                ZahlungListView.Items[0].Selected = true;
            }
        }
        /// <summary>
        /// The combo is a DropDownList, so its Text is always one of the four constants that the
        /// switch below matches.
        /// </summary>
        public override void SucheBeginnen()
        {
            SucheBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
        }

        /// <summary>
        /// Builds the query in three parts: the fixed origin filter, then the booked or unbooked
        /// filter for the current tab, then one search condition. Both filter parts end in " and ",
        /// and each of the four modes appends the condition that follows it.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {
            if (dbConn == null) return;
            try
            {
                string query = " select z.*  from zahlung z  where z.eHerkunft=" + 5 + " and ";
                // The tab decides both the bVerbucht value here and, further down, which list
                // receives the rows.
                if (this.tabControl1.SelectedTab == this.tpVerbuchteZahlungen)
                    query += " z.bVerbucht=1 and ";
                else
                    query += " z.bVerbucht=0 and ";

                #region With Wildcards
                // An empty box becomes the wildcard *, so clearing the text still produces a
                // complete condition.
                if (search == "")
                    search = "*";
                switch (searchLocation)
                {
                    case AlleFelder:
                        // In the all-fields mode one search term is applied to number, both dates,
                        // total amount and file name.
                        query += SucheToolkit.GetSuchString(new[] { "z.LfdNummer", "z.dateErstellt", "z.dateFaellig", "z.fpGesamtbetrag", "z.aDateiname" }, search);
                        break;
                    case Nummer:
                        query += SucheToolkit.GetSuchString(new[] { "z.LfdNummer" }, search);
                        break;
                    case Betrag:
                        // In amount mode the text is parsed with the current culture and converted
                        // to the database decimal notation. If parsing fails, the raw text is
                        // kept; the wildcard * fails to parse and so passes through unchanged.
                        try
                        {
                            search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
                        }
                        catch (Exception)
                        {
                        }
                        query += SucheToolkit.GetSuchString(new[] { "z.fpGesamtbetrag" }, search);
                        break;
                    case Datum:
                        query += SucheToolkit.GetSuchString(new[] { "z.dateErstellt", "z.dateFaellig" }, search);
                        break;
                }
                #endregion

                // Rows for the booked tab go to lvVerbZahlungListView, and all other rows go to
                // lvZahlungListView.
                if (this.tabControl1.SelectedTab == this.tpVerbuchteZahlungen)
                    FillVerbListView(VerbZahlungListView, query);
                else
                FillZahlungListView(this.lvZahlungListView, query);

            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught and shown as a warning box; other exceptions
                // leave this method.
                MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

#region Positions-ListView
        /// <summary>
        /// Loads every position with the given ZahlungID into the unbooked position list. Rows are
        /// collected first and added inside BeginUpdate/EndUpdate so the list repaints once. This
        /// method does not clear the list, so existing items stay and new ones are appended. Only
        /// ApplicationException is caught and passed to ZephirEvents.Notification.
        /// </summary>
        public void FillZahlungPositionListView(int zahlungID){
            if (dbConn == null) return;
            try
            {
                IList items = new System.Collections.ArrayList(1000);

                IDataReaderEx reader;
                using (reader = dbConn.getResultReaderEx("SELECT * FROM zahlungsposition WHERE ZahlungID=" + zahlungID))
                {
                    while (reader.Read())
                    {
                        // Each new item gets an empty text for every column, so every column Index
                        // used below has a subitem slot. Indexing by the header's Index keeps
                        // values in the right column even after the user drags columns around.
                        System.Windows.Forms.ListViewItem it = new System.Windows.Forms.ListViewItem(new string[lvPositionListView.Columns.Count]);
                        // "n2" gives two decimals with group separators in the current culture,
                        // e.g. 1234.5 shows as 1.234,50 under German settings.
                        it.SubItems[this.chPosBetrag.Index].Text = reader.GetDecimal("fpBetrag").ToString("n2");

                        it.SubItems[this.chPosBLZ.Index].Text = reader.GetString("BLZ");
                        it.SubItems[this.chPosNummer.Index].Text = reader.GetInt32("zahlungspositionID").ToString();
                        // The four purpose lines are joined with no separator between them.
                        it.SubItems[this.chVZweck.Index].Text = Sprachtools.Translate(
                            "{0}{1}{2}{3}", reader.GetString("aVerwZweck1"),
                                            reader.GetString("aVerwZweck2"),
                                            reader.GetString("aVerwZweck3"),
                                            reader.GetString("aVerwZweck4"));
                        // The two company name fields are joined with no space between them.
                        it.SubItems[this.chFirma.Index].Text = Sprachtools.Translate(
                            "{0}{1}", reader.GetString("aFirmenname"),
                                            reader.GetString("aFirmenname2"));
                        it.SubItems[this.chPosKontoNr.Index].Text = reader.GetString("Kontonummer");


                        // The numeric position ID is stored in Tag, separate from the displayed
                        // text.
                        it.Tag = reader.GetInt32("zahlungspositionID");

                        items.Add(it);
                    }
                }

                this.lvPositionListView.BeginUpdate();
                foreach (System.Windows.Forms.ListViewItem it in items)
                {
                    lvPositionListView.Items.Add(it);
                }
                this.lvPositionListView.EndUpdate();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }

        }
#endregion

#region Zahlung-ListView
        /// <summary>
        /// Called only from SucheBeginnen after its dbConn null check, so it does not check dbConn
        /// itself. It reads every row of the query, then clears and refills the list in one update
        /// and writes the row count to tbSearchResult. Column slots come from lv.Columns.Count, but
        /// the texts are placed by the unbooked list's headers.
        /// </summary>
        private void FillZahlungListView(System.Windows.Forms.ListView lv, string query)
        {
            IList items = new System.Collections.ArrayList(1000);

            IDataReaderEx reader;
            using (reader = dbConn.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    // The payment type is looked up per row from its ID, and its Bezeichnung fills
                    // the Zahlungsart column.
                    var eZahlungsart = ZahlungsArt.GetByID(reader.GetInt32("eZahlungsart"));
                    System.Windows.Forms.ListViewItem it = new System.Windows.Forms.ListViewItem(new string[lv.Columns.Count]);
                    it.SubItems[this.chBetrag.Index].Text = reader.GetDecimal("fpGesamtBetrag").ToString("n2");

                    it.SubItems[this.chBLZ.Index].Text = reader.GetString("BLZ");
                    it.SubItems[this.chNummer.Index].Text = reader.GetInt32("LfdNummer").ToString();
                    it.SubItems[this.chDatei.Index].Text = reader.GetString("aDateiname");
                    it.SubItems[this.chKonto.Index].Text = reader.GetString("Kontonummer");
                    it.SubItems[this.chDatumFällig.Index].Text = reader.GetDateTime("dateFaellig").ToShortDateString();
                    it.SubItems[this.chDatumErstellt.Index].Text = reader.GetDateTime("dateErstellt").ToShortDateString();
                    // The stored origin number is cast to the Herkunft enum. ToString gives the
                    // member name, or the bare number if no member has that value.
                    it.SubItems[this.chTyp.Index].Text = ((Herkunft)reader.GetInt32("eHerkunft")).ToString();
                    it.SubItems[this.chZahlungsart.Index].Text = eZahlungsart.Bezeichnung;

                    // Tag holds the ZahlungID, the value the position fill methods take as their
                    // argument.
                    it.Tag = reader.GetInt32("ZahlungID");

                   items.Add(it);
                }
            }

            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (System.Windows.Forms.ListViewItem it in items)
            {
                lv.Items.Add(it);
            }
            lv.EndUpdate();
            // The count is taken after filling, e.g. 12 rows give "Datensätze: 12".
            this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", lv.Items.Count.ToString());
        }
#endregion

#region Verbuchte Positions-ListView
        /// <summary>
        /// Same reading as FillZahlungPositionListView, but it fills the booked position list and
        /// clears it first, so only the given payment's positions remain.
        /// </summary>
        public void FillVerbPositionListView(int zahlungID)
        {
            if (dbConn == null) return;
            try
            {
                IList items = new System.Collections.ArrayList(1000);

                IDataReaderEx reader;
                using (reader = dbConn.getResultReaderEx(
                    "SELECT * FROM zahlungsposition WHERE ZahlungID=" + zahlungID
                    ))
                {
                    while (reader.Read())
                    {
                        // The slot count is taken from lvPositionListView; both position lists
                        // have six columns, so the booked headers' indexes fit.
                        System.Windows.Forms.ListViewItem it = new System.Windows.Forms.ListViewItem(new string[lvPositionListView.Columns.Count]);
                        it.SubItems[this.chVPosBetrag.Index].Text = reader.GetDecimal("fpBetrag").ToString("n2");

                        it.SubItems[this.chVPosBLZ.Index].Text = reader.GetString("BLZ");
                        it.SubItems[this.chVPosNr.Index].Text = reader.GetInt32("zahlungspositionID").ToString();
                        it.SubItems[this.chVPosVZ.Index].Text = Sprachtools.Translate(
                            "{0}{1}{2}{3}", reader.GetString("aVerwZweck1"),
                                            reader.GetString("aVerwZweck2"),
                                            reader.GetString("aVerwZweck3"),
                                            reader.GetString("aVerwZweck4"));
                        it.SubItems[this.chVGeschäftspartner.Index].Text = Sprachtools.Translate(
                            "{0}{1}", reader.GetString("aFirmenname"),
                                            reader.GetString("aFirmenname2"));
                        it.SubItems[this.chVPosKonto.Index].Text = reader.GetString("Kontonummer");

                        it.Tag = reader.GetInt32("zahlungspositionID");
                        items.Add(it);
                    }
                }

                this.lvVerbPositionenListView.BeginUpdate();
                lvVerbPositionenListView.Items.Clear();
                foreach (System.Windows.Forms.ListViewItem it in items)
                {
                    lvVerbPositionenListView.Items.Add(it);
                }
                this.lvVerbPositionenListView.EndUpdate();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }

        }
#endregion
#region Verbuchte Zahlung-ListView
        /// <summary>
        /// Fills the booked payment list the same way FillZahlungListView fills the unbooked one:
        /// it clears and refills in one update. It uses the booked list's column headers and does
        /// not touch tbSearchResult. Like that method, it relies on SucheBeginnen having checked
        /// dbConn.
        /// </summary>
        private void FillVerbListView(System.Windows.Forms.ListView lv, string query)
        {
            IList items = new System.Collections.ArrayList(1000);

            IDataReaderEx reader;
            using (reader = dbConn.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    var eZahlungsart = ZahlungsArt.GetByID(reader.GetInt32("eZahlungsart"));
                    System.Windows.Forms.ListViewItem it = new System.Windows.Forms.ListViewItem(new string[lv.Columns.Count]);
                    it.SubItems[this.chVBetrag.Index].Text = reader.GetDecimal("fpGesamtBetrag").ToString("n2");

                    it.SubItems[this.chVBLZ.Index].Text = reader.GetString("BLZ");
                    it.SubItems[this.chVNummer.Index].Text = reader.GetInt32("LfdNummer").ToString();
                    it.SubItems[this.chVDatei.Index].Text = reader.GetString("aDateiname");
                    it.SubItems[this.chVKonto.Index].Text = reader.GetString("Kontonummer");
                    it.SubItems[this.chVFällig.Index].Text = reader.GetDateTime("dateFaellig").ToShortDateString();
                    it.SubItems[this.chVErstellt.Index].Text = reader.GetDateTime("dateErstellt").ToShortDateString();
                    it.SubItems[this.chVTyp.Index].Text = ((Herkunft)reader.GetInt32("eHerkunft")).ToString();
                    it.SubItems[this.chVZahlungsart.Index].Text = eZahlungsart.Bezeichnung;

                    it.Tag = reader.GetInt32("ZahlungID");

                    items.Add(it);
                }
            }

            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (System.Windows.Forms.ListViewItem it in items)
            {
                lv.Items.Add(it);
            }
            lv.EndUpdate();
        }
#endregion

#region Events
        /// <summary>
        /// Every text change, so each keystroke, runs a full database query and refill.
        /// </summary>
        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

        /// <summary>
        /// Changing the search mode re-runs the search with the current text.
        /// </summary>
        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }
        #endregion

        private void DisplayResultStatus(int count)
        {

        }

        /// <summary>
        /// Switching tabs re-runs the search, because the tab selects both the bVerbucht filter and
        /// the target list.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components releases imageList1, which was created with that container;
            // other controls are released through base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZahlungSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpZuVerbuchen = new System.Windows.Forms.TabPage();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.lvPositionListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosNummer = new System.Windows.Forms.ColumnHeader();
            this.chPosBetrag = new System.Windows.Forms.ColumnHeader();
            this.chFirma = new System.Windows.Forms.ColumnHeader();
            this.chPosKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chPosBLZ = new System.Windows.Forms.ColumnHeader();
            this.chVZweck = new System.Windows.Forms.ColumnHeader();
            this.splZahlungenUndZahlungspositionen = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbZahlung = new System.Windows.Forms.GroupBox();
            this.lvZahlungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chZahlungsart = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chDatumErstellt = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chKonto = new System.Windows.Forms.ColumnHeader();
            this.chBLZ = new System.Windows.Forms.ColumnHeader();
            this.chDatumFällig = new System.Windows.Forms.ColumnHeader();
            this.chDatei = new System.Windows.Forms.ColumnHeader();
            this.tpVerbuchteZahlungen = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvVerbPositionenListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVPosNr = new System.Windows.Forms.ColumnHeader();
            this.chVPosBetrag = new System.Windows.Forms.ColumnHeader();
            this.chVGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chVPosKonto = new System.Windows.Forms.ColumnHeader();
            this.chVPosBLZ = new System.Windows.Forms.ColumnHeader();
            this.chVPosVZ = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvVerbZahlungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVNummer = new System.Windows.Forms.ColumnHeader();
            this.chVZahlungsart = new System.Windows.Forms.ColumnHeader();
            this.chVBetrag = new System.Windows.Forms.ColumnHeader();
            this.chVErstellt = new System.Windows.Forms.ColumnHeader();
            this.chVTyp = new System.Windows.Forms.ColumnHeader();
            this.chVKonto = new System.Windows.Forms.ColumnHeader();
            this.chVBLZ = new System.Windows.Forms.ColumnHeader();
            this.chVFällig = new System.Windows.Forms.ColumnHeader();
            this.chVDatei = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpZuVerbuchen.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbZahlung.SuspendLayout();
            this.tpVerbuchteZahlungen.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(440, 88);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 64);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(416, 14);
            this.tbSearchResult.TabIndex = 22;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(328, 33);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuche.BackColor = System.Drawing.Color.AliceBlue;
            this.tbSuche.ForeColor = System.Drawing.Color.AliceBlue;
            this.tbSuche.Location = new System.Drawing.Point(88, 30);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(224, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(100, 21);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("84c55fb2-6c0a-4f0d-b206-d9a00da1bdbf");
            this.tabControl1.Controls.Add(this.tpZuVerbuchen);
            this.tabControl1.Controls.Add(this.tpVerbuchteZahlungen);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 17);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(434, 508);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpZuVerbuchen
            // 
            this.tpZuVerbuchen.Controls.Add(this.gbPositionen);
            this.tpZuVerbuchen.Controls.Add(this.splZahlungenUndZahlungspositionen);
            this.tpZuVerbuchen.Controls.Add(this.gbZahlung);
            this.tpZuVerbuchen.Location = new System.Drawing.Point(4, 24);
            this.tpZuVerbuchen.Name = "tpZuVerbuchen";
            this.tpZuVerbuchen.Size = new System.Drawing.Size(426, 480);
            this.tpZuVerbuchen.TabIndex = 3;
            this.tpZuVerbuchen.Text = "Zahlungen zu buchen";
            // 
            // gbPositionen
            // 
            this.gbPositionen.Controls.Add(this.lvPositionListView);
            this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPositionen.Location = new System.Drawing.Point(0, 196);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(426, 284);
            this.gbPositionen.TabIndex = 27;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Zahlungspositionen";
            // 
            // lvPositionListView
            // 
            this.lvPositionListView.AllowColumnReorder = true;
            this.lvPositionListView.BackColor = System.Drawing.Color.AliceBlue;
            this.lvPositionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNummer,
            this.chPosBetrag,
            this.chFirma,
            this.chPosKontoNr,
            this.chPosBLZ,
            this.chVZweck});
            this.lvPositionListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPositionListView.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvPositionListView.FullRowSelect = true;
            this.lvPositionListView.GridLines = true;
            this.lvPositionListView.HideSelection = false;
            this.lvPositionListView.Location = new System.Drawing.Point(3, 17);
            this.lvPositionListView.Name = "lvPositionListView";
            this.lvPositionListView.Protected = false;
            this.lvPositionListView.Size = new System.Drawing.Size(420, 264);
            this.lvPositionListView.TabIndex = 15;
            this.lvPositionListView.UseCompatibleStateImageBehavior = false;
            this.lvPositionListView.View = System.Windows.Forms.View.Details;
            // 
            // chPosNummer
            // 
            this.chPosNummer.Text = "Nr.";
            this.chPosNummer.Width = 30;
            // 
            // chPosBetrag
            // 
            this.chPosBetrag.Text = "Betrag       ";
            this.chPosBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPosBetrag.Width = 97;
            // 
            // chFirma
            // 
            this.chFirma.Text = "Geschäftspartner";
            this.chFirma.Width = 133;
            // 
            // chPosKontoNr
            // 
            this.chPosKontoNr.Text = "Kontonummer";
            this.chPosKontoNr.Width = 94;
            // 
            // chPosBLZ
            // 
            this.chPosBLZ.Text = "BLZ";
            this.chPosBLZ.Width = 96;
            // 
            // chVZweck
            // 
            this.chVZweck.Text = "Verwendungszweck";
            this.chVZweck.Width = 115;
            // 
            // splZahlungenUndZahlungspositionen
            // 
            this.splZahlungenUndZahlungspositionen.Dock = System.Windows.Forms.DockStyle.Top;
            this.splZahlungenUndZahlungspositionen.Location = new System.Drawing.Point(0, 180);
            this.splZahlungenUndZahlungspositionen.MinExtra = 50;
            this.splZahlungenUndZahlungspositionen.MinSize = 50;
            this.splZahlungenUndZahlungspositionen.Name = "splZahlungenUndZahlungspositionen";
            this.splZahlungenUndZahlungspositionen.Size = new System.Drawing.Size(426, 16);
            this.splZahlungenUndZahlungspositionen.TabIndex = 26;
            this.splZahlungenUndZahlungspositionen.TabStop = false;
            // 
            // gbZahlung
            // 
            this.gbZahlung.Controls.Add(this.lvZahlungListView);
            this.gbZahlung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbZahlung.Location = new System.Drawing.Point(0, 0);
            this.gbZahlung.Name = "gbZahlung";
            this.gbZahlung.Size = new System.Drawing.Size(426, 180);
            this.gbZahlung.TabIndex = 25;
            this.gbZahlung.TabStop = false;
            this.gbZahlung.Text = "Zahlungen";
            // 
            // lvZahlungListView
            // 
            this.lvZahlungListView.AllowColumnReorder = true;
            this.lvZahlungListView.BackColor = System.Drawing.Color.AliceBlue;
            this.lvZahlungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chZahlungsart,
            this.chBetrag,
            this.chDatumErstellt,
            this.chTyp,
            this.chKonto,
            this.chBLZ,
            this.chDatumFällig,
            this.chDatei});
            this.lvZahlungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZahlungListView.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvZahlungListView.FullRowSelect = true;
            this.lvZahlungListView.GridLines = true;
            this.lvZahlungListView.HideSelection = false;
            this.lvZahlungListView.Location = new System.Drawing.Point(3, 17);
            this.lvZahlungListView.Name = "lvZahlungListView";
            this.lvZahlungListView.Protected = false;
            this.lvZahlungListView.Size = new System.Drawing.Size(420, 160);
            this.lvZahlungListView.TabIndex = 0;
            this.lvZahlungListView.UseCompatibleStateImageBehavior = false;
            this.lvZahlungListView.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 30;
            // 
            // chZahlungsart
            // 
            this.chZahlungsart.Text = "Zahlungsart";
            this.chZahlungsart.Width = 89;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Zahlungsbetrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 100;
            // 
            // chDatumErstellt
            // 
            this.chDatumErstellt.Text = "Erstellt am";
            this.chDatumErstellt.Width = 73;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            // 
            // chKonto
            // 
            this.chKonto.Text = "Kontonummer";
            // 
            // chBLZ
            // 
            this.chBLZ.Text = "BLZ";
            this.chBLZ.Width = 100;
            // 
            // chDatumFällig
            // 
            this.chDatumFällig.Text = "Fällig am";
            this.chDatumFällig.Width = 70;
            // 
            // chDatei
            // 
            this.chDatei.Text = "Datei";
            this.chDatei.Width = 84;
            // 
            // tpVerbuchteZahlungen
            // 
            this.tpVerbuchteZahlungen.Controls.Add(this.groupBox3);
            this.tpVerbuchteZahlungen.Controls.Add(this.zephirSplitter2);
            this.tpVerbuchteZahlungen.Controls.Add(this.groupBox2);
            this.tpVerbuchteZahlungen.Location = new System.Drawing.Point(4, 24);
            this.tpVerbuchteZahlungen.Name = "tpVerbuchteZahlungen";
            this.tpVerbuchteZahlungen.Size = new System.Drawing.Size(426, 480);
            this.tpVerbuchteZahlungen.TabIndex = 4;
            this.tpVerbuchteZahlungen.Text = "gebuchte Zahlungen";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvVerbPositionenListView);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 196);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(426, 284);
            this.groupBox3.TabIndex = 28;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zahlungspositionen";
            // 
            // lvVerbPositionenListView
            // 
            this.lvVerbPositionenListView.AllowColumnReorder = true;
            this.lvVerbPositionenListView.BackColor = System.Drawing.Color.AliceBlue;
            this.lvVerbPositionenListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVPosNr,
            this.chVPosBetrag,
            this.chVGeschäftspartner,
            this.chVPosKonto,
            this.chVPosBLZ,
            this.chVPosVZ});
            this.lvVerbPositionenListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerbPositionenListView.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvVerbPositionenListView.FullRowSelect = true;
            this.lvVerbPositionenListView.GridLines = true;
            this.lvVerbPositionenListView.HideSelection = false;
            this.lvVerbPositionenListView.Location = new System.Drawing.Point(3, 17);
            this.lvVerbPositionenListView.Name = "lvVerbPositionenListView";
            this.lvVerbPositionenListView.Protected = false;
            this.lvVerbPositionenListView.Size = new System.Drawing.Size(420, 264);
            this.lvVerbPositionenListView.TabIndex = 15;
            this.lvVerbPositionenListView.UseCompatibleStateImageBehavior = false;
            this.lvVerbPositionenListView.View = System.Windows.Forms.View.Details;
            // 
            // chVPosNr
            // 
            this.chVPosNr.Text = "Nr.";
            this.chVPosNr.Width = 30;
            // 
            // chVPosBetrag
            // 
            this.chVPosBetrag.Text = "Betrag       ";
            this.chVPosBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVPosBetrag.Width = 97;
            // 
            // chVGeschäftspartner
            // 
            this.chVGeschäftspartner.Text = "Geschäftspartner";
            this.chVGeschäftspartner.Width = 133;
            // 
            // chVPosKonto
            // 
            this.chVPosKonto.Text = "Kontonummer";
            this.chVPosKonto.Width = 94;
            // 
            // chVPosBLZ
            // 
            this.chVPosBLZ.Text = "BLZ";
            this.chVPosBLZ.Width = 96;
            // 
            // chVPosVZ
            // 
            this.chVPosVZ.Text = "Verwendungszweck";
            this.chVPosVZ.Width = 115;
            // 
            // zephirSplitter2
            // 
            this.zephirSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter2.Location = new System.Drawing.Point(0, 180);
            this.zephirSplitter2.MinExtra = 50;
            this.zephirSplitter2.MinSize = 50;
            this.zephirSplitter2.Name = "zephirSplitter2";
            this.zephirSplitter2.Size = new System.Drawing.Size(426, 16);
            this.zephirSplitter2.TabIndex = 27;
            this.zephirSplitter2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvVerbZahlungListView);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(426, 180);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Zahlungen";
            // 
            // lvVerbZahlungListView
            // 
            this.lvVerbZahlungListView.AllowColumnReorder = true;
            this.lvVerbZahlungListView.BackColor = System.Drawing.Color.AliceBlue;
            this.lvVerbZahlungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVNummer,
            this.chVZahlungsart,
            this.chVBetrag,
            this.chVErstellt,
            this.chVTyp,
            this.chVKonto,
            this.chVBLZ,
            this.chVFällig,
            this.chVDatei});
            this.lvVerbZahlungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerbZahlungListView.ForeColor = System.Drawing.Color.AliceBlue;
            this.lvVerbZahlungListView.FullRowSelect = true;
            this.lvVerbZahlungListView.GridLines = true;
            this.lvVerbZahlungListView.HideSelection = false;
            this.lvVerbZahlungListView.Location = new System.Drawing.Point(3, 17);
            this.lvVerbZahlungListView.Name = "lvVerbZahlungListView";
            this.lvVerbZahlungListView.Protected = false;
            this.lvVerbZahlungListView.Size = new System.Drawing.Size(420, 160);
            this.lvVerbZahlungListView.TabIndex = 0;
            this.lvVerbZahlungListView.UseCompatibleStateImageBehavior = false;
            this.lvVerbZahlungListView.View = System.Windows.Forms.View.Details;
            // 
            // chVNummer
            // 
            this.chVNummer.Text = "Nr.";
            this.chVNummer.Width = 30;
            // 
            // chVZahlungsart
            // 
            this.chVZahlungsart.Text = "Zahlungsart";
            this.chVZahlungsart.Width = 89;
            // 
            // chVBetrag
            // 
            this.chVBetrag.Text = "Zahlungsbetrag";
            this.chVBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVBetrag.Width = 100;
            // 
            // chVErstellt
            // 
            this.chVErstellt.Text = "Erstellt am";
            this.chVErstellt.Width = 73;
            // 
            // chVTyp
            // 
            this.chVTyp.Text = "Typ";
            // 
            // chVKonto
            // 
            this.chVKonto.Text = "Kontonummer";
            // 
            // chVBLZ
            // 
            this.chVBLZ.Text = "BLZ";
            this.chVBLZ.Width = 100;
            // 
            // chVFällig
            // 
            this.chVFällig.Text = "Fällig am";
            this.chVFällig.Width = 70;
            // 
            // chVDatei
            // 
            this.chVDatei.Text = "Datei";
            this.chVDatei.Width = 84;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 528);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // ZahlungSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "ZahlungSuchPanel";
            this.Size = new System.Drawing.Size(440, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpZuVerbuchen.ResumeLayout(false);
            this.gbPositionen.ResumeLayout(false);
            this.gbZahlung.ResumeLayout(false);
            this.tpVerbuchteZahlungen.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private enum SuchTyp
        {
            Kunden = 0,
            Lieferanten = 1,
            Datum = 2,
            Belegnr = 3,
            AlleFelder = 4,
        }
    }
}
