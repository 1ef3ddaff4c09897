/*
 * Shows the ledger sheet for one account. SucheBeginnen builds SQL from the panel's account, the
 * two period bounds and the evaluation-area setting, reads every matching posting into list rows,
 * and then fills the turnover and balance boxes from a second sum query and from the account
 * object. Callers must set Konto, Jahr, PeriodeVon and PeriodeBis before searching; if any is
 * missing, the screen stays as it was. Activating a row places one shared text box over that row's
 * text cell. When the box loses focus, a changed text is written back through the row's posting
 * object and then into the cell.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;



using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using BuchungModul;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using ReWeModul.Buchung.Data;

namespace AuswertungModul
{
    /// <summary>
    /// Search panel for one account's ledger sheet: lists its postings for a period range, fills
    /// the turnover and balance boxes below the list, and lets the posting text be edited in place.
    /// </summary>
    public class KontenblätterSuchPanel : SuchPanel
    {
        private ColumnHeader chNr;
        private ColumnHeader chMonJahr;
        private ColumnHeader chDatum;
        private ColumnHeader chKtoSoll;
        private ColumnHeader chKtoHaben;
        private ColumnHeader chBetrag;
        private ColumnHeader chSteuer;
        private ColumnHeader chBuchText;
        private ColumnHeader chSitzung;

        /// <summary>
        /// One editor box is reused for every row; it is moved and resized each time a row is
        /// activated rather than created per row.
        /// </summary>
        private TextBox textBox;

        /// <summary>
        /// Row whose text the editor box belongs to. It is set on activation and read on
        /// Validating, and it is not cleared after a save, so a later Validating compares against
        /// this same row.
        /// </summary>
        private ListViewItem lastSelectedItem;

        /// <summary>
        /// SELECT part of the ledger query; rebuilt on every search.
        /// </summary>
        private string head;
        /// <summary>
        /// FROM and JOIN part of the ledger query; rebuilt on every search and kept free of the
        /// WHERE clause, so the clause can be built separately.
        /// </summary>
        private string query;

        private System.ComponentModel.IContainer components;

        private int displayMax = 5000;

        private GroupBox gbKontenblätter;
        private ZephirListView lvKontenblätterListView;
        /// <summary>
        /// Together with chBuchDate through chErzeugt below, these headers make up the list's 16
        /// columns. Rows address their cells through each header's Index, which is its position in
        /// Columns and does not change when the user drags columns to a new place.
        /// </summary>
        private ColumnHeader chGegenkonto;
        private ColumnHeader chSoll;
        private ColumnHeader chHaben;
        private ColumnHeader chBuchungText;
        private ZephirSplitter splKontenblätter;
        private FocusableGroupBox gbRahmendaten;
        private ZephirLabel label18;
        private ZephirLabel label17;
        private ZephirLabel label20;
        private ZephirLabel label22;
        private ZephirLabel label24;
        /// <summary>
        /// Balance boxes: current and previous year balance on the left, current and previous year
        /// carried-forward balance on the right. All four are filled from the account object.
        /// </summary>
        private BetragAnzeigePicker tbSaldovortragAktuell;
        private BetragAnzeigePicker tbSaldoVortragVorjahr;
        private BetragAnzeigePicker tbSaldoVorjahr;
        private BetragAnzeigePicker tbSaldoAktuell;
        private ZephirLabel label25;
        private ZephirLabel label26;
        private ZephirLabel label28;
        private ZephirLabel label27;
        private GroupBox groupBox1;
        /// <summary>
        /// Turnover boxes. tbUSAP and tbUHAP hold the sums for the chosen periods from the second
        /// query; tbUSAJ, tbUHAJ, tbUSVJ and tbUHVJ hold the current and previous year from the
        /// account object. The debit boxes show negated values.
        /// </summary>
        private BetragAnzeigePicker tbUSVJ;
        private BetragAnzeigePicker tbUHVJ;
        private BetragAnzeigePicker tbUHAJ;
        private BetragAnzeigePicker tbUSAJ;
        private BetragAnzeigePicker tbUHAP;
        private BetragAnzeigePicker tbUSAP;
        private ColumnHeader chBuchDate;
        private ColumnHeader chBelegDatum;
        private ColumnHeader chSteuersatz;
        private ColumnHeader chBuchNr;
        private ColumnHeader chHerkunft;
        private ColumnHeader chMonatJahr;
        private ColumnHeader chStSchl;
        private ColumnHeader chKST;
        private ColumnHeader chKTR;
        private ColumnHeader chBelegNr;
        private ColumnHeader chBelegNr2;
        private ColumnHeader chErzeugt;
        /// <summary>
        /// Receives the evaluation-area name on each search that gets past the parameter checks.
        /// </summary>
        private ZephirLabel laStatus;

        #region Konstruktor...

        /// <summary>
        /// Builds the designer controls, assigns the sort types and attaches the hidden editor box.
        /// The list is empty until SucheBeginnen runs.
        /// </summary>
        public KontenblätterSuchPanel()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // One type per column, in the order the columns are added in InitializeComponent (16
            // of each), so the list can sort each column as text, date, currency or integer. Keep
            // both lists in step when adding or moving a column.
            this.lvKontenblätterListView.SetColumnTypes(
                new ZephirColumnTypes[]
					{
						ZephirColumnTypes.text,
						ZephirColumnTypes.datum,
						ZephirColumnTypes.text,
						ZephirColumnTypes.currency,
						ZephirColumnTypes.currency,
						ZephirColumnTypes.text,
						ZephirColumnTypes.text,
						ZephirColumnTypes.text,
						ZephirColumnTypes.integer,
						ZephirColumnTypes.currency,
						ZephirColumnTypes.text,
						ZephirColumnTypes.integer,
						ZephirColumnTypes.text,
						ZephirColumnTypes.text,
						ZephirColumnTypes.text,
						ZephirColumnTypes.datum
					});

            // Textbox für die Buchungstexte initialisieren
            this.textBox = new System.Windows.Forms.TextBox();
            // The editor box stays hidden until a row is activated; it is a child of the list view
            // so its position is measured in the list's own client coordinates.
            this.textBox.Hide();
            this.textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // Being a child of the list, the box scrolls out of place when the list scrolls; its
            // position is only recomputed on the next activation.
            this.lvKontenblätterListView.Controls.Add(this.textBox);
            // Leaving the editor box is what saves the text, through OnTextBoxValidating.
            this.textBox.Validating += new CancelEventHandler(OnTextBoxValidating);
        }

        #endregion

        #region Properties...

        public int DisplayMax
        {
            get { return this.displayMax; }
            set { this.displayMax = value; }
        }

        public ZephirListView KontenblätterListView
        {
            // Callers get the list itself, so changes they make to its items show directly on this
            // panel.
            get { return this.lvKontenblätterListView; }
        }

        public override void SuchfeldFokussieren()
        {
        }

        /// <summary>
        /// Moves focus to the list unless the surrounding group box already has it.
        /// </summary>
        public override void Listenwechsel()
        {
            // The group box is not a tab stop, so this check is normally false and the list
            // receives focus.
            if (!this.gbKontenblätter.Focused)
            {
                this.lvKontenblätterListView.Focus();
                this.lvKontenblätterListView.Select();
            }
        }

        /// <summary>
        /// Returns null unless focus is within the ledger group box, so callers must handle a
        /// null list.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                // gbRahmendaten sits inside gbKontenblätter, so focus in the totals area also
                // returns the list, not just focus in the list itself.
                if (this.gbKontenblätter.ContainsFocus)
                {
                    return this.lvKontenblätterListView;
                }
                else
                    return null;
            }
        }

        IKontoInterface kontoVon;
        public IKontoInterface KontoVon
        {
            get { return this.kontoVon; }
            set { this.kontoVon = value; }
        }

        IKontoInterface kontoBis;
        public IKontoInterface KontoBis
        {
            get { return this.kontoBis; }
            set { this.kontoBis = value; }
        }

        IKontoInterface konto;
        /// <summary>
        /// Account used by the parameterless SucheBeginnen. Its turnover and balance properties
        /// also fill the yearly and balance boxes, so it must be set before searching.
        /// </summary>
        public IKontoInterface Konto
        {
            get { return this.konto; }
            set { this.konto = value; }
        }

        /// <summary>
        /// Both bounds are required for a search. They are compared by ID, so their order does not
        /// matter, and only the IDs enter the query.
        /// </summary>
        public BuchungPeriode PeriodeVon;
        public BuchungPeriode PeriodeBis;

        GeschaeftsJahr jahr;
        /// <summary>
        /// Only checked for null before a search; the query itself is limited by the period IDs,
        /// not by this year.
        /// </summary>
        public GeschaeftsJahr Jahr
        {
            get { return this.jahr; }
            set { this.jahr = value; }
        }


        #endregion

        #region Listenbearbeitung...

        /// <summary>
        /// sucht alle Kontoumsätze die im Suchfeld enthalten sind
        /// </summary>
        public override void SucheBeginnen()
        {
            // Searches with the account and fiscal year currently set on the panel.
            SucheBeginnen(this.konto, this.jahr);
        }

        /// <summary>
        /// Fills the list and all total boxes for one account. Returns without a message and leaves
        /// the previous results on screen when there is no user, account, year or period.
        /// </summary>
        private void SucheBeginnen(IKontoInterface konto, GeschaeftsJahr Jahr)
        {
            // user comes from the base panel; without a logged-in user nothing is read.
            if (this.user == null)
                return;

            // FiBu-Parameter überprüfen
            if (konto == null ||
                Jahr == null ||
                this.PeriodeVon == null ||
                this.PeriodeBis == null)
                return;

            try
            {
                // The evaluation settings decide both the batch filter and whether rows are sorted
                // by document date.
                AuswertungEinrichtung ai = AuswertungEinrichtung.GetEinrichtung(this.user);

                // Shows which evaluation area the filter below uses, so the user can tell journal,
                // batch or combined figures apart.
                this.laStatus.Text = Sprachtools.Translate("Auswertungsbereichs: {0}",
                    ai.AuswertungsBereich.Bezeichnung);

                // Ledger accounts are joined on number plus chart of accounts, because the same
                // account number can exist in several charts.
                int tSKR = FiBuParameter.GetFibuParameter().SKR.ID;

                // The aliases text, Nummer, stSchl, kst, ktr, VName, Name and Steuersatz are the
                // names the reader uses below; renaming one here means changing the matching
                // GetXxx call.
                this.head = " select BuchungvorgangID, eHerkunft, bv.Nummer as Nummer, Monat, bp.Jahr, eKontoArtKonto, " +
                    "Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben,dateAktDatum,  bv.aBuchungsText as text, " +
                    " dateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, b.dateaktDatum,   us.aVName as VName, us.aName as Name, bv.fpSteuersatz as Steuersatz";

                // Every join except the first table is LEFT, so a posting with no session, user,
                // tax key or cost centre still appears, with those columns coming back empty.
                this.query = " from Buchungsvorgang bv " +
                    " left join buchung b on b.buchungID = bv.buchungID" +
                    " left join user us on b.BearbeiterID = us.UserID " +
                    " left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID " +
                    " left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp=" + (int)KstKtrTyp.Kostenstelle +
                    " left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp=" + (int)KstKtrTyp.Kostenträger +
                    " left join sitzung si on b.SitzungID = si.SitzungID " +
                    " left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID " +
                    " left join geschaeftsjahr j on bp.JahrID = j.jahrID " +
                    " left join Sachkonto s on bv.Konto = s.Nummer and s.SKRNummer = " + tSKR +
                    " left join Kunden k on bv.Konto = k.Nummer " +
                    " left join Personenkonto pk on k.KontoID = pk.PersonenkontoID";

                // The account number is inserted as the number itself, not quoted.
                string where = " where bv.Konto =" + konto.KontoNr;

                // BETWEEN needs the lower bound first, so the periods are swapped when entered in
                // reverse. Example: Von 12 and Bis 7 gives "between 7 and 12".
                if (this.PeriodeVon.ID > this.PeriodeBis.ID)
                    where += " and b.PeriodeID between " + PeriodeBis.ID + " and " + PeriodeVon.ID;
                else
                    where += " and b.PeriodeID between " + PeriodeVon.ID + " and " + PeriodeBis.ID;

                // Journal keeps only postings with batch flag 1 and Stapel only those with flag 0;
                // any other area adds no filter and shows both.
                if (ai.AuswertungsBereich == AuswertungsBereich.Journal)
                    where += " and b.eStapelKennzeichen = " + 1;
                else
                    if (ai.AuswertungsBereich == AuswertungsBereich.Stapel)
                    where += " and b.eStapelKennzeichen = " + 0;

                // Rows are collected first and added in one go, so a failed read throws before the
                // visible list is touched.
                ArrayList alListObjects = new ArrayList(100);

                // The query is extended in a copy, so the WHERE clause can be passed on to the
                // totals query without the ORDER BY.
                string tmpQuery = this.query + where;

                // Without this setting there is no ORDER BY, and rows appear in whatever order the
                // database returns them.
                if (ai.SortiertBelegdatumK)
                    tmpQuery += " order by dateBelegDatum";

                // The using block disposes the reader even when a conversion below throws halfway
                // through the rows.
                using (IDataReaderEx myReader = this.dbConn.getResultReaderEx(this.head + tmpQuery))
                {
                    while (myReader.Read())
                    {
                        // Each row starts with one empty subitem per column, so the subitems can
                        // be filled by column index in any order.
                        ListViewItem oItem = new ListViewItem(new string[this.lvKontenblätterListView.Columns.Count]);

                        // Each cell is filled by column, not by position in the result. Reordering
                        // the SELECT list therefore does not affect the list, while a missing
                        // alias does.
                        oItem.SubItems[this.chBuchNr.Index].Text = myReader.GetInt32("Nummer").ToString();
                        oItem.SubItems[this.chMonatJahr.Index].Text = Sprachtools.Translate("{0} / {1}",
                           myReader.GetString("Monat"), myReader.GetString("Jahr"));
                        // Account-type prefix and counter-account number are joined without a
                        // separator.
                        oItem.SubItems[this.chGegenkonto.Index].Text = Sprachtools.Translate("{0}{1}",
                            FiBuModul.Base.KontoArt.GetByID(myReader.GetInt32("eKontoArtGegenKonto")),
                            myReader.GetString("GegenKonto"));
                        // n2 uses the current culture, so 1234.5 shows as 1,234.50 under en-US and
                        // as 1.234,50 under de-DE.
                        oItem.SubItems[this.chSoll.Index].Text = myReader.GetDecimal("fpUmsatzSoll").ToString("n2");
                        oItem.SubItems[this.chHaben.Index].Text = myReader.GetDecimal("fpUmsatzHaben").ToString("n2");
                        oItem.SubItems[this.chBuchungText.Index].Text = myReader.GetString("text");
                        oItem.SubItems[this.chBelegDatum.Index].Text = myReader.GetDateTime("dateBelegDatum").ToShortDateString();
                        oItem.SubItems[this.chBuchDate.Index].Text = myReader.GetDateTime("dateAktDatum").ToShortDateString();
                        oItem.SubItems[this.chBelegNr.Index].Text = myReader.GetString("aBelegNr1");
                        oItem.SubItems[this.chBelegNr2.Index].Text = myReader.GetString("aBelegNr2");
                        oItem.SubItems[this.chStSchl.Index].Text = myReader.GetString("stSchl");
                        oItem.SubItems[this.chKST.Index].Text = myReader.GetString("kst");
                        oItem.SubItems[this.chKTR.Index].Text = myReader.GetString("ktr");
                        // First and last name of the editing user, separated by two spaces.
                        oItem.SubItems[this.chErzeugt.Index].Text = Sprachtools.Translate("{0}  {1}",
                            myReader.GetString("VName"), myReader.GetString("Name"));
                        oItem.SubItems[this.chSteuersatz.Index].Text = myReader.GetDecimal("Steuersatz").ToString("n2");
                        // The numeric origin value is shown as its Herkunft enum name.
                        oItem.SubItems[this.chHerkunft.Index].Text = ((Herkunft)myReader.GetInt32("eHerkunft")).ToString();

                        // Each row carries its posting as Tag; the inline editor relies on this to
                        // save the text.
                        Buchungsvorgang v = new Buchungsvorgang(Benutzerverwaltung.User.Current, myReader.GetInt32("BuchungvorgangID"));
                        // A fresh posting object is created for every row from the current user
                        // and the row's ID.
                        oItem.Tag = v;
                        alListObjects.Add(oItem);
                    }
                }

                // Old rows are cleared only after the read succeeded; BeginUpdate and EndUpdate
                // keep the list from redrawing once per added row.
                this.lvKontenblätterListView.Items.Clear();

                // AddRange takes a typed array, so the ArrayList is converted with
                // ToArray(typeof(ListViewItem)).
                this.lvKontenblätterListView.BeginUpdate();
                this.lvKontenblätterListView.Items.AddRange((ListViewItem[])alListObjects.ToArray(typeof(ListViewItem)));
                this.lvKontenblätterListView.EndUpdate();

                // Scrolls to the last row, the latest posting when sorted by document date.
                if (this.lvKontenblätterListView.Items.Count > 0)
                    this.lvKontenblätterListView.EnsureVisible(this.lvKontenblätterListView.Items.Count - 1);

                // The period totals reuse the same WHERE clause as the list, so they cover the
                // same periods and batch filter. Debit is negated here to match the negated yearly
                // debit below. IFNULL turns an empty result into 0 instead of NULL, and postings
                // with origin 4 are excluded from these totals only.
                IList realumsaetze = this.dbConn.getSingleRow_Raw("SELECT IFNULL(-SUM(bv.fpUmsatzSoll),0),IFNULL(SUM(bv.fpUmsatzHaben),0) " +
                    "FROM buchungsvorgang bv " +
                    " JOIN buchung b ON b.buchungID=bv.buchungID" +
                    " LEFT JOIN sachkonto s ON bv.Konto=s.Nummer AND s.SKRNummer=" + tSKR + where +
                    " AND b.eHerkunft<>" + 4);

                // If the row cannot be converted, both period totals show 0 rather than aborting
                // the search.
                try
                {
                    // Column 0 is the already negated debit sum and column 1 the credit sum.
                    // Example: debits of 100 and 50 with one credit of 30 give -150 and 30.
                    this.tbUSAP.Betrag = Convert.ToDecimal(realumsaetze[0]);
                    this.tbUHAP.Betrag = Convert.ToDecimal(realumsaetze[1]);
                }
                catch
                {
                    this.tbUSAP.Betrag = new decimal(0);
                    this.tbUHAP.Betrag = new decimal(0);
                }

                // Debit turnovers are shown negated, credit turnovers as they are, the same as the
                // period totals above.
                this.tbUSAJ.Betrag = -konto.UmsatzSollJahr;
                // These yearly values come from the account object, not from the query, so they
                // ignore the period range and the batch filter.
                this.tbUHAJ.Betrag = konto.UmsatzHabenJahr;
                this.tbUSVJ.Betrag = -konto.UmsatzSollVorJahr;
                this.tbUHVJ.Betrag = konto.UmsatzHabenVorJahr;


                // Vortrag and VortragVorJahr go to the carried-forward boxes on the right; the two
                // balances go to the left.
                this.tbSaldovortragAktuell.Betrag = konto.Vortrag;
                this.tbSaldoVortragVorjahr.Betrag = konto.VortragVorJahr;
                this.tbSaldoVorjahr.Betrag = konto.SaldoVorJahr;
                this.tbSaldoAktuell.Betrag = konto.SaldoAktuell;
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is replaced by a general load error; other exceptions
                // pass through unchanged.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
            }
        }

        /// <summary>
        /// Saves the edited text when the editor box loses focus. Unchanged text and blank or
        /// whitespace-only text are never saved; the box is only hidden.
        /// </summary>
        private void OnTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Without an activated row there is nothing to save, and the box is left as it is.
            if (this.lastSelectedItem == null)
                return;

            // The comparison is exact and case-sensitive. Text that differs only by a trailing
            // space, such as "Miete " against "Miete", is treated as a change and saved with the
            // space.
            if (this.lastSelectedItem.SubItems[this.chBuchungText.Index].Text == this.textBox.Text ||
                this.textBox.Text.Trim() == "")
            {
                this.textBox.Hide();
            }
            else
            {
                // Saves to the database first and updates the cell only afterwards, so a failed
                // save leaves the old text in the list.
                Buchungsvorgang v = (ReWeModul.Buchung.Data.Buchungsvorgang)this.lastSelectedItem.Tag;
                // If the save throws, the next two lines are skipped, so the box stays shown as
                // well as the old text staying in the cell.
                v.SpeichernBuchungstext(this.textBox.Text);
                this.lastSelectedItem.SubItems[this.chBuchungText.Index].Text = this.textBox.Text;
                this.textBox.Hide();
            }
        }

        /// <summary>
        /// Places the editor box over the text cell of the first selected row.
        /// </summary>
        private void UpdateTextBoxLocation()
        {
            // With nothing selected, the box keeps its previous position.
            if (this.lvKontenblätterListView.SelectedIndices.Count == 0)
                return;

            // Columns can be reordered by the user, so x is the sum of the widths of all columns
            // shown left of the text column, in display order.
            int x = 0;
            // GetColumnOrder gives the column indexes in display order. Example with no reordering
            // and the default width of 60 for unsized columns: 60 + 80 + 80 + 90 + 90 + 60 = 460
            // pixels before the text column.
            int[] columns = this.lvKontenblätterListView.GetColumnOrder();

            for (int i = 0; i < this.lvKontenblätterListView.Columns.Count; i++)
            {
                // Headers are compared by reference, so the loop stops at the text column wherever
                // it was dragged.
                if (this.lvKontenblätterListView.Columns[columns[i]] == this.chBuchungText)
                    break;

                x += this.lvKontenblätterListView.Columns[columns[i]].Width;
            }

            // Subtracts the horizontal scroll position in pixels. For y, the vertical scroll
            // position counts rows, so the row index is taken relative to the first visible row.
            // Example: row 12, scrolled 5 rows, item height 17, header 20 gives (12 - 5) * 17 + 20
            // = 139.
            this.textBox.Location = new Point(x - this.ScrollBarOffsetX(),
                (this.lvKontenblätterListView.SelectedIndices[0] - this.ScrollBarOffsetY()) * this.lvKontenblätterListView.ItemHeight + this.lvKontenblätterListView.HeaderHeight);

            // The width is taken once; resizing the column while editing leaves the box at its old
            // width until the next activation.
            this.textBox.Width = this.chBuchungText.Width;
        }

        /// <summary>
        /// Bar 0 is the horizontal scroll bar (SB_HORZ); in a details view its position is in
        /// pixels.
        /// </summary>
        private int ScrollBarOffsetX()
        {
            // Reading Handle creates the native list if it does not exist yet, so this call always
            // has a window to query.
            return WindowsControlLibrary.Interop.Win32.GetScrollPos(this.lvKontenblätterListView.Handle, 0);
        }

        /// <summary>
        /// Bar 1 is the vertical scroll bar (SB_VERT); in a details view its position is the index
        /// of the top visible row.
        /// </summary>
        private int ScrollBarOffsetY()
        {
            // Used as a row count by UpdateTextBoxLocation, multiplied by ItemHeight there.
            return WindowsControlLibrary.Interop.Win32.GetScrollPos(this.lvKontenblätterListView.Handle, 1);
        }
        #endregion

        #region Click-Handling...

        /// <summary>
        /// Activating a row opens the inline editor for its posting text; rows without a posting as
        /// Tag are left alone.
        /// </summary>
        private void lvKontenblätterListView_ItemActivate(object sender, EventArgs e)
        {
            // Only ApplicationException is caught here; other exceptions leave the handler
            // unchanged.
            try
            {
                // Only the first selected row is used, even when several rows are selected.
                object tag = (ReWeModul.Buchung.Data.Buchungsvorgang)this.lvKontenblätterListView.SelectedItems[0].Tag;

                if (!(tag is ReWeModul.Buchung.Data.Buchungsvorgang))
                    return;

                // Adds the box to the list again so it is a child of the list view before it is
                // positioned.
                this.lvKontenblätterListView.Controls.Add(this.textBox);
                // Remembers the row being edited, because the selection can change before
                // Validating saves the text.
                this.lastSelectedItem = this.lvKontenblätterListView.SelectedItems[0];
                // The position is set while the box is still hidden, so it appears directly over
                // the cell.
                this.UpdateTextBoxLocation();
                // Shown before the text is set and focused, because a hidden control cannot take
                // focus.
                this.textBox.Show();
                this.textBox.Text = this.lvKontenblätterListView.SelectedItems[0].SubItems[this.chBuchungText.Index].Text;
                // The whole text is selected, so typing replaces the old text instead of appending
                // to it.
                this.textBox.SelectAll();
                this.textBox.Focus();
            }
            catch (ApplicationException aex)
            {
                // On a load or notification error the editor is hidden so no stale box stays over
                // the list.
                this.textBox.Hide();
                // The error is passed on as a notification instead of escaping the event handler.
                ZephirEvents.Notification(aex);
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases components; a finalizer call goes straight to the
            // base class.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            // The base panel is disposed last, after this panel's own components.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.splKontenblätter = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.lvKontenblätterListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMonatJahr = new System.Windows.Forms.ColumnHeader();
            this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
            this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chHaben = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chBuchungText = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.chStSchl = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chHerkunft = new System.Windows.Forms.ColumnHeader();
            this.chBuchNr = new System.Windows.Forms.ColumnHeader();
            this.chKST = new System.Windows.Forms.ColumnHeader();
            this.chKTR = new System.Windows.Forms.ColumnHeader();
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
            this.gbKontenblätter.Controls.Add(this.splKontenblätter);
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
            // splKontenblätter
            // 
            this.splKontenblätter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splKontenblätter.Location = new System.Drawing.Point(3, 312);
            this.splKontenblätter.MinExtra = 50;
            this.splKontenblätter.MinSize = 50;
            this.splKontenblätter.Name = "splKontenblätter";
            this.splKontenblätter.Size = new System.Drawing.Size(594, 15);
            this.splKontenblätter.TabIndex = 6;
            this.splKontenblätter.TabStop = false;
            // 
            // lvKontenblätterListView
            // 
            this.lvKontenblätterListView.AllowColumnReorder = true;
            this.lvKontenblätterListView.BackColor = System.Drawing.Color.Beige;
            this.lvKontenblätterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                      this.chMonatJahr,
                                                                                                      this.chBelegDatum,
                                                                                                      this.chGegenkonto,
                                                                                                      this.chSoll,
                                                                                                      this.chHaben,
                                                                                                      this.chBelegNr,
                                                                                                      this.chBuchungText,
                                                                                                      this.chBelegNr2,
                                                                                                      this.chStSchl,
                                                                                                      this.chSteuersatz,
                                                                                                      this.chHerkunft,
                                                                                                      this.chBuchNr,
                                                                                                      this.chKST,
                                                                                                      this.chKTR,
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
            this.lvKontenblätterListView.ItemActivate += new System.EventHandler(this.lvKontenblätterListView_ItemActivate);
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
            // chBuchungText
            // 
            this.chBuchungText.Text = "Buchungstext";
            this.chBuchungText.Width = 110;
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
            // chHerkunft
            // 
            this.chHerkunft.Text = "Herkunft";
            // 
            // chBuchNr
            // 
            this.chBuchNr.Text = "Buch.Nr.";
            this.chBuchNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
            // KontenblätterSuchPanel
            // 
            this.Controls.Add(this.gbKontenblätter);
            this.Name = "KontenblätterSuchPanel";
            this.Size = new System.Drawing.Size(600, 584);
            this.gbKontenblätter.ResumeLayout(false);
            this.gbRahmendaten.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
