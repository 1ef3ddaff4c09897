/*
 * Searches open items and printed dunning records for partners of one type and shows them on four
 * tabs, each with a partner list above an item list. SucheBeginnen branches on the selected tab.
 * The reminder and proposal tabs get a FROM/WHERE fragment over offene_posten, and the printed and
 * legal-case tabs get one over gedrucktemahn. Each fragment is kept in a field so that
 * FillListViewOP and both OPList overloads can append a partner or dunning filter to it later, so
 * a search must run on a tab before those calls. Filter-control handlers clear the per-tab loaded
 * flags and call OnBenutzereingabe, and a tab switch reloads only a tab whose flag is false.
 * isLoading makes SucheBeginnen do nothing while the constructor or the Typ and User setters
 * change controls.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.Data;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace ReWeModul.Mahnwesen
{
    public class MahnwesenSuchPanel : WindowsControlLibrary.SuchPanel
    {
        #region ------------------ Controls ------------------------
        private IContainer components;
        private GroupBox gbSuche;
        private SuchergebnisLabel tbSearchResult;
        private ZephirLabel label2;
        public ZephirDatePicker dateFällig;
        private ZephirTextBox tbSuchText;
        private ZephirLabel label1;
        private ZephirComboBox cobSuchFelder;
        private Panel panel1;
        public ZephirCheckBox cbGutschrift;
        private ZephirCheckBox cbLastschrift;
        public ZephirCheckBox cbRechnung;
        private ZephirTabControl tabControl1;
        internal TabPage tabErinnerung;
        internal TabPage tabVorschlag;
        internal TabPage tabMahnung;
        internal TabPage tabRechtsfall;
        private ZephirSplitter splMahnwesen;
        internal KundenOPListView lvErinnerungOP;
        internal KundenListView lvErinnerungKunden;
        private FocusableGroupBox ErinnerungOPGB;
        private FocusableGroupBox ErinnerungKundenGB;
        private FocusableGroupBox MahnvorschlagOPGB;
        internal KundenOPListView lvMahnvorschlagOP;
        private FocusableGroupBox MahnvorschlagKundenGB;
        internal KundenListView lvMahnvorschlagKunden;
        private FocusableGroupBox MahnungOPGB;
        internal KundenOPListView lvMahnungOP;
        private FocusableGroupBox MahnungKundenGB;
        internal KundenListView lvMahnungKunden;
        private FocusableGroupBox RechtsfallOPGB;
        internal KundenOPListView lvRechtsfallOP;
        private FocusableGroupBox RechtsfallKundenGB;
        internal KundenListView lvRechtsfallKunden;
        private ZephirCheckBox cbAchiv;
        protected internal ZephirComboBox cobWährung;
        private ZephirLabel label9;
        private Button buErweitern;
        private ZephirSplitter splZahlungserinnerung;
        private ZephirSplitter splGedruckte;
        private ZephirSplitter splRechtsfall;
        #endregion

        #region ------------------ Open Variableen ------------------------
        /// <summary>Gibt an wie viele Maximal angezeigt werden sollen. Ist diese Zahl erreicht, wird eine Warnung angezeigt und kein weiteres anzeihen gestartet, bis der Wert angepasst wurde \ self oder Suche veripfeinert wurde\n Standart = 1000</summary>
        private int displayMax = 1000;
        /// <summary>Gibt an wie viele maximal angezeigt werden sollen.</summary>
        public int DisplayMax {
            // The same value serves as the SQL LIMIT of every list query and as the threshold in
            // DisplayResultStatus.
            get { return displayMax; }
            set { displayMax = value; }
        }
        /// <summary>
        /// These translated captions are both the items of cobSuchFelder and the keys that the
        /// search methods compare with cobSuchFelder.Text, so a caption must match exactly for its
        /// branch to run. The constructor adds only AlleFelder, KuNr and KuName to the combo.
        /// </summary>
        private string AlleFelder = Translate("Alle Felder");
        private string KuNr = Translate("KontoNr");
        private string KuName = Translate("Geschäftspartner");
        private string Betrag = Translate("Betrag");
        private string MahnSt = Translate("Mahnstufe");

        private GeschäftspartnerTyp typ;
        /// <summary>
        /// Besides storing the type, the setter switches all eight lists between sales and purchase
        /// mode, ticks a default document-type box and relabels the four partner group boxes.
        /// </summary>
        public GeschäftspartnerTyp Typ { get {
                return typ; } set {
                // Ticking a checkbox below fires checkBox_CheckedChanged. While isLoading is true,
                // SucheBeginnen returns without querying.
                isLoading = true;
                typ = value;
                if (typ == GeschäftspartnerTyp.Kunde) {
                    lvErinnerungKunden.IsVerkauf = true;
                    lvErinnerungOP.IsVerkauf = true;
                    lvMahnungKunden.IsVerkauf = true;
                    lvMahnungOP.IsVerkauf = true;
                    lvMahnvorschlagKunden.IsVerkauf = true;
                    lvMahnvorschlagOP.IsVerkauf = true;
                    lvRechtsfallKunden.IsVerkauf = true;
                    lvRechtsfallOP.IsVerkauf = true;
                    // For customers only the invoice box is ticked here and the credit-note box is
                    // left as it was. The else branch does the reverse.
                    cbRechnung.Checked = true;
                    string text = Translate("Kunden");
                    MahnvorschlagKundenGB.Text = text;
                    ErinnerungKundenGB.Text = text;
                    RechtsfallKundenGB.Text = text;
                    MahnungKundenGB.Text = text;
                } else {
                    lvErinnerungKunden.IsVerkauf = false;
                    lvErinnerungOP.IsVerkauf = false;
                    lvMahnungKunden.IsVerkauf = false;
                    lvMahnungOP.IsVerkauf = false;
                    lvMahnvorschlagKunden.IsVerkauf = false;
                    lvMahnvorschlagOP.IsVerkauf = false;
                    lvRechtsfallKunden.IsVerkauf = false;
                    lvRechtsfallOP.IsVerkauf = false;
                    cbGutschrift.Checked = true;
                    string text = Translate("Lieferanten");
                    MahnvorschlagKundenGB.Text = text;
                    ErinnerungKundenGB.Text = text;
                    RechtsfallKundenGB.Text = text;
                    MahnungKundenGB.Text = text;
                }
                isLoading = false;
            }
        }


        /// <summary>
        /// Wartefenster während des Ladens
        /// </summary>
        private WindowsControlLibrary.SpecialControls.WarteWin wawi = null;

        /// <summary>
        /// The four loaded flags record which tab's lists match the current filters.
        /// tabControl1_SelectedIndexChanged reloads a tab only when its flag is false, and the
        /// change handlers clear them.
        /// </summary>
        private bool tabErinnerungLoaded;

        private bool tabMahnungLoaded;

        private bool tabRechtsfallLoaded;

        private bool tabVorschlagLoaded;

        /// <summary>
        /// FROM/WHERE fragment of the last search on tabMahnung or tabRechtsfall. Both of those
        /// searches overwrite it.
        /// </summary>
        private string queryMahnung;

        /// <summary>
        /// Copy of queryMahnung taken only after a tabRechtsfall search, so FillListViewOP on that
        /// tab uses the legal-case filter.
        /// </summary>
        private string queryMahnungRechtsfall;

        /// <summary>
        /// FROM/WHERE fragment of the last search on tabErinnerung or tabVorschlag. OPList and
        /// FillListViewOP append a partner filter to it.
        /// </summary>
        private string queryVorschlag;

        /// <summary>
        /// Copy of queryVorschlag kept after a tabVorschlag search, so a later reminder search does
        /// not change what the proposal item list queries.
        /// </summary>
        private string queryVorschlagMahnung;

        public MahnwesenSuchPanel()
        {
            InitializeComponent();
            // Without a current user the search-field combo stays empty and the default tab is not
            // chosen.
            if (User.Current == null) {
                return;
            }
            isLoading = true;
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(KuNr);
            cobSuchFelder.Items.Add(KuName);
            cobSuchFelder.Text = AlleFelder;
            tabControl1.SelectedTab = tabVorschlag;
            isLoading = false;
        }

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView {
            get {
                // On every tab the item list is returned only when it has focus and a selection,
                // otherwise the partner list is returned. The final fallback covers tabRechtsfall.
                if (tabControl1.SelectedTab == tabErinnerung) {
                    if (lvErinnerungOP.SelectedItems.Count > 0 && lvErinnerungOP.Focused) {
                        return lvErinnerungOP;
                    }
                    return lvErinnerungKunden;
                }
                if (tabControl1.SelectedTab == tabVorschlag) {
                    if (lvMahnvorschlagOP.SelectedItems.Count > 0 && lvMahnvorschlagOP.Focused) {
                        return lvMahnvorschlagOP;
                    }
                    return lvMahnvorschlagKunden;
                }
                if (tabControl1.SelectedTab == tabMahnung) {
                    if (lvMahnungOP.SelectedItems.Count > 0 && lvMahnungOP.Focused) {
                        return lvMahnungOP;
                    }
                    return lvMahnungKunden;
                }
                if (lvRechtsfallOP.SelectedItems.Count > 0 && lvRechtsfallOP.Focused) {
                    return lvRechtsfallOP;
                }
                return lvRechtsfallKunden;
            }
        }

        public ZephirListView ErinnerungListView {
            get {
                return lvErinnerungKunden;
            }
        }

        public ZephirListView ErinnerungOPListView {
            get {
                return lvErinnerungOP;
            }
        }

        public ZephirListView GedruckteMahnListView {
            get {
                return lvMahnungKunden;
            }
        }

        public ZephirListView GedruckteOPListView {
            get {
                return lvMahnungOP;
            }
        }

        public ZephirListView RechtsfallKundenListView {
            get {
                return lvRechtsfallKunden;
            }
        }

        public ZephirListView RechtsfallOPListView {
            get {
                return lvRechtsfallOP;
            }
        }

        public ZephirListView VorschlagKundenListView {
            get {
                return lvMahnvorschlagKunden;
            }
        }

        public ZephirListView VorschlagOPListView {
            get {
                return lvMahnvorschlagOP;
            }
        }

        /// <summary>
        /// The getter returns User.Current, not the user field that the setter assigns.
        /// </summary>
        public override User User {
            get {
                return User.Current;
            }
            set {
                isLoading = true;
                user = value;
                if (user != null) {
                    dbConn = value.Datenbankverbindung;
                    // The default due-date bound is the date reported by the database connection.
                    dateFällig.ZephirValue = (ZephirDate)dbConn.GetDateTime();
                    // The currency combo is loaded with every currency except ID 0, and the
                    // mandant's currency is preselected. That fills the currency filter that both
                    // search kinds read.
                    cobWährung.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0");
                    cobWährung.SelectedID = User.Current.Mandant.WährungID;
                    // Listeners get null sender and args, here and wherever this class raises
                    // AuswahlGeändert.
                    if (this.AuswahlGeändert != null) {
                        this.AuswahlGeändert(null, null);
                    }
                } else {
                    dbConn = null;
                }
                isLoading = false;
            }
        }

        public TabControl TabControl {
            get {
                return tabControl1;
            }
        }

        #endregion
        /// <summary>
        /// Gibt die Anzeige vom Status der Suche zurück, und das anzeigen zu viel gefundener Datensätze.
        /// </summary>
        /// <param name="Count">Anzahl der gefundenen Datensätze</param>
        private void DisplayResultStatus(int Count)
        {
          // Example with DisplayMax 1000: a count of 1500 shows the too-many message with 1500 and
          // 1000, a count of 12 shows "Datensätze: 12". Only -1 selects the none-found text, so a
          // count of 0 shows "Datensätze: 0".
          if (Count > DisplayMax)
          {
            tbSearchResult.Text = Translate( "Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt." , Count , DisplayMax);
          }
          else
          {
            if (Count == -1)
            {
              tbSearchResult.Text = Translate("Keine Datensätze gefunden.");
            }
            else
            {
              tbSearchResult.Text = Translate("Datensätze: {0}", Count);
            }
          }
        }

        public override void Erweitern()
        {
          OnErweitern(buErweitern);
        }

        /// <summary>
        /// Zeigt die AUfteilung der OPs in der Liste an, die in der Mahnliste ausgwählt sind
        /// </summary>
        /// <param name="KontoID">Kunde der angezeigt werden soll</param>
        public void FillListViewOP(int KontoID)
        {
            // Both queries are built on every call, but only the one matching the selected tab is
            // used. This column list reads the offene_posten rows of a reminder or proposal
            // fragment.
            string str = "SELECT op.OPID,op.KundenID,op.aBelegNr1,op.dateBelegDatum,(op.fpRestbetragSoll-op.fpRestbetragHaben) AS fpBetragOP,op.fpZinsen AS fpZinsenOP,op.eOPTyp,op.dateFaelligOhneSK,op.MahnStufe,op.dateLtzMahn,op.bMahnStatus,ku.Nummer ";
            if (tabControl1.SelectedTab == tabErinnerung) {
                // Reminder tab uses the live fragment. Other tabs use the proposal copy, although
                // only the proposal tab runs str.
                str += this.queryVorschlag;
            } else {
                str += this.queryVorschlagMahnung;
            }
            // Printed-dunning column list. It aliases the OPMahnungZuordnung columns to the names
            // the item list expects, such as MahnStufeOP as Mahnstufe.
            string text = "SELECT ma.KundenID,op.OPMahnungID as OPID,op.aBuchBelegNr AS aBelegNr1,op.dateBelegDatum,op.fpBetragOP,op.fpZinsenOP,op.MahnStufeOP AS Mahnstufe,op.dateFaelligOhneSK,op.eOPTyp,op.dateLtzMahnOP AS dateLtzMahn,op.OPMahnungID,op.eStatus AS bMahnStatus,ku.Nummer ";
            if (tabControl1.SelectedTab == tabMahnung) {
                text += this.queryMahnung;
            } else {
                text += this.queryMahnungRechtsfall;
            }
            // On the reminder and proposal tabs KontoID is a partner ID and filters op.KundenID.
            // GROUP BY op.OPID removes rows repeated by the joins.
            str = str + " AND op.KundenID=" + KontoID.ToString() + " GROUP BY op.OPID LIMIT " + DisplayMax.ToString();
            // On the printed and legal-case tabs the same parameter filters op.MahnungID, so the
            // caller passes a dunning ID there.
            text = text + " AND op.MahnungID=" + KontoID.ToString() + " GROUP BY op.OPID LIMIT " + DisplayMax.ToString();
            if (tabControl1.SelectedTab == tabErinnerung) {
                lvErinnerungOP.FillListView(user, str);
            } else if (tabControl1.SelectedTab == tabVorschlag) {
                lvMahnvorschlagOP.FillListView(user, str);
            } else if (tabControl1.SelectedTab == tabMahnung) {
                lvMahnungOP.FillListView(user, text);
            } else {
                lvRechtsfallOP.FillListView(user, text);
            }
        }



        public override void SucheBeginnen()
        {
            if (dbConn != null && !isLoading) {
                Cursor cursor = base.Cursor;
                try {
                    // The printed and legal-case tabs use the gedrucktemahn search, and the two
                    // remaining tabs use the open-item search.
                    if (tabControl1.SelectedTab == tabMahnung || tabControl1.SelectedTab == tabRechtsfall) {
                        SucheBeginnenGedruckte(tbSuchText.Text, cobSuchFelder.Text);
                    } else {
                        SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
                    }
                } catch (Exception notification) {
                    // On failure the wait window is closed and the field cleared before the error
                    // is shown. Because the field is then null, the finally block does not close
                    // it again.
                    if (wawi != null) {
                        wawi.bDenyClosing = false;
                        wawi.Close();
                        wawi = null;
                    }
                    ZephirEvents.Notification(notification);
                } finally {
                    // On success the window is closed but the field keeps the closed instance. The
                    // cursor is restored in both cases.
                    if (wawi != null) {
                        wawi.bDenyClosing = false;
                        wawi.Close();
                    }
                    base.Cursor = cursor;
                }
            }
        }

        /// <summary>
        /// Gibt eine Rückmeldung bei Suche e Objekt Zahlungserinnerung oder MahnenVorschlag
        /// </summary>
        /// <param name="Search">Suchtext</param>
        /// <param name="SearchLocation">Suchfeld</param>
        private void SucheBeginnen(string Search, string SearchLocation)
        {
            // Returns without a wait window when there is no user, no due date, no partner type or
            // a printed/legal tab is selected.
            if (user == null || dateFällig.ZephirValue == null || Typ == null || (tabControl1.SelectedTab != tabErinnerung && tabControl1.SelectedTab != tabVorschlag)) {
                return;
            }
            base.Cursor = Cursors.WaitCursor;
            wawi = new WindowsControlLibrary.SpecialControls.WarteWin(Translate("Die Daten werden geladen ..."));
            wawi.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // A 33 ms tick is roughly 30 updates per second for the wait animation. DoEvents lets
            // the window paint before the blocking queries run.
            wawi.timer1.Interval = 33;
            wawi.timer1.Start();
            wawi.Show();
            Application.DoEvents();
            // Base filter: items whose status is not 0, of partners of the panel's type. The
            // fragment ends at op.eOPTyp so the checkbox logic below can append the operator.
            queryVorschlag = " FROM offene_posten op JOIN kunden ku ON ku.KundenID=op.KundenID JOIN mahnstufe m ON m.nummer = op.mahnstufe WHERE op.eStatus<>" + 0.ToString() + " AND ku.eTyp=" + Typ.ID.ToString() + " AND op.eOPTyp";
            // Invoice and credit note give IN(invoice, proforma, credit note). Invoice alone gives
            // IN(invoice, proforma). Credit note alone gives = credit note. Neither gives NOT IN
            // all three, so only other item types remain.
            if (cbRechnung.Checked) {
                if (cbGutschrift.Checked) {
                    this.queryVorschlag += string.Format(" IN({0},{1},{2})", OPTyp.Rechnung.ID, OPTyp.ProformaRechnung.ID, OPTyp.Gutschrift.ID);
                } else {
                    this.queryVorschlag += string.Format(" IN({0},{1})", OPTyp.Rechnung.ID, OPTyp.ProformaRechnung.ID);
                }
            } else if (cbGutschrift.Checked) {
                this.queryVorschlag += "=" + OPTyp.Gutschrift.ID.ToString();
            } else {
                this.queryVorschlag += string.Format(" NOT IN({0},{1},{2})", OPTyp.Gutschrift.ID, OPTyp.Rechnung.ID, OPTyp.ProformaRechnung.ID);
            }
            // An unchecked direct-debit box excludes direct-debit items, and a checked box adds no
            // payment-type filter.
            if (!cbLastschrift.Checked) {
                this.queryVorschlag = this.queryVorschlag + " AND op.eZahlungsart<>" + ZahlungsArt.Lastschrift.ID.ToString();
            }
            this.queryVorschlag = this.queryVorschlag + " AND op.WaehrungID=" + ((int)cobWährung.SelectedID).ToString();
            // Reminder tab: items at stage 0 not yet proposed. Proposal tab: every item flagged as
            // proposed, at any stage.
            if (tabControl1.SelectedTab == tabErinnerung) {
                this.queryVorschlag += " AND op.MahnStufe=0 AND op.bMahnVorschlag=0";
            } else {
                this.queryVorschlag += " AND op.bMahnVorschlag=1";
            }
            // Items count only when the absolute debit or credit remainder reaches the minimum
            // amount from the FiBu parameters.
            string value = DbTools.ValueToDBValue(FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().MinBetrag);
            // Start date is the last dunning date, or the due date without discount if none
            // exists. Grace days are chosen per stage: 0 for unproposed stage 0, then Kulanztage1,
            // Kulanztage2 or Kulanztage3 for proposed stage 0, stage 1 and stage 2, MahnRhythmus
            // from stage 3. A partner value of 0 falls back to the stage's KulanzTage. Example:
            // stage 1, last dunning on day D, Kulanztage2 0, stage KulanzTage 14; the item
            // qualifies when D plus 15 days is on or before the chosen date. The trailing AND is
            // completed by the search condition below.
            this.queryVorschlag = this.queryVorschlag + " AND (ABS(op.fpRestbetragSoll)>=" + value + " OR ABS(op.fpRestbetragHaben)>=" + value + ") AND DATE_ADD(IF(op.dateLtzMahn IS NULL, op.dateFaelligOhneSK,op .dateLtzMahn), INTERVAL 1 + IF(op.mahnstufe = 0 AND op.bMahnVorschlag=0 , 0,IF(op.mahnstufe = 0 AND op.bMahnVorschlag=1,IF(ku.Kulanztage1 = 0, m.KulanzTage,ku.Kulanztage1),IF(op.mahnstufe = 1,  IF(ku.Kulanztage2 = 0, m.KulanzTage,ku.Kulanztage2), IF(op.mahnstufe = 2,  IF(ku.Kulanztage3 = 0, m.KulanzTage,ku.Kulanztage3),  IF( op.mahnstufe >= 3,  IF(ku.MahnRhythmus = 0, m.KulanzTage,ku.MahnRhythmus),0))))) DAY) <=" + DbTools.DateToDBValue(dateFällig.ZephirValue.Date) + " AND ";
            if (SearchLocation == this.AlleFelder) {
                // Amount columns are multiplied by op.fpKurs, so amount searches compare
                // rate-converted values.
                this.queryVorschlag += SucheToolkit.GetSuchString(new string[]
                {
                    "ku.Nummer",
                    "ku.aFirm1",
                    "ku.aFirm2",
                    "ABS(op.fpRestbetragSoll)*op.fpKurs",
                    "ABS(op.fpRestbetragHaben)*op.fpKurs",
                    "op.Mahnstufe"
                }, Search);
            } else if (SearchLocation == this.KuNr) {
                this.queryVorschlag += SucheToolkit.GetSuchString(new string[]
                {
                    "ku.Nummer"
                }, Search);
            } else if (SearchLocation == this.KuName) {
                this.queryVorschlag += SucheToolkit.GetSuchString(new string[]
                {
                    "ku.aFirm1",
                    "ku.aFirm2"
                }, Search);
            } else if (SearchLocation == this.Betrag) {
                this.queryVorschlag += SucheToolkit.GetSuchString(new string[]
                {
                    "ABS(op.fpRestbetragSoll)*op.fpKurs",
                    "ABS(op.fpRestbetragHaben)*op.fpKurs"
                }, Search);
            } else if (SearchLocation == this.MahnSt) {
                this.queryVorschlag += SucheToolkit.GetSuchString(new string[]
                {
                    "op.Mahnstufe"
                }, Search);
            }
            // The status line counts distinct partners, not items, while the list query is capped
            // at DisplayMax.
            int count = DB_Connection.DBToInt(dbConn.gettext("SELECT COUNT(DISTINCT op.KundenID) " + this.queryVorschlag));
            this.DisplayResultStatus(count);
            // Only the searched tab is marked loaded, and the other open-item tab is marked stale,
            // because both share queryVorschlag.
            if (tabControl1.SelectedTab == tabErinnerung) {
                lvErinnerungKunden.FillListView(this.user, this.queryVorschlag);
                this.tabVorschlagLoaded = false;
                this.tabErinnerungLoaded = true;
                return;
            }
            lvMahnvorschlagKunden.FillListView(this.user, this.queryVorschlag);
            this.tabErinnerungLoaded = false;
            this.tabVorschlagLoaded = true;
            // Keeps the proposal fragment for FillListViewOP, since a later reminder search
            // overwrites queryVorschlag.
            this.queryVorschlagMahnung = this.queryVorschlag;
        }



        /// <summary>
        /// Gibt eine Rückmeldung bei Suche e Objekt Gedruckte Mahnungen oder Rechtsfälle
        /// </summary>
        /// <param name="Search">Suchtext</param>
        /// <param name="SearchLocation">Suchfeld</param>
        private void SucheBeginnenGedruckte(string Search, string SearchLocation)
        {
            if (user != null && Typ != null && (tabControl1.SelectedTab == tabMahnung || tabControl1.SelectedTab == tabRechtsfall)) {
                // The partner type and currency filters are in the WHERE clause on joined columns,
                // so dunnings without a matching partner or open item are dropped despite the LEFT
                // JOINs. Type is cast to int here, while the open-item search uses Typ.ID.
                this.queryMahnung = " FROM gedrucktemahn ma LEFT JOIN  Kunden ku on ku.KundenID=ma.KundenID LEFT JOIN OPMahnungZuordnung op ON op.MahnungID=ma.MahnungID LEFT JOIN offene_posten o ON o.OPID=op.opID " + " WHERE ku.eTyp=" + ((int)this.Typ).ToString() + " AND o.WaehrungID=" + ((int)this.cobWährung.SelectedID).ToString() + " AND ";
                if (tabControl1.SelectedTab == tabRechtsfall) {
                    // The legal-case tab lists only dunnings whose stage has reached the
                    // configured maximum stage.
                    this.queryMahnung = this.queryMahnung + " ma.MahnStufe>=" + FiBuParameter.GetFibuParameter().MaxMahnStufe.ToString() + " AND ";
                }
                // Archived dunnings are hidden on tabMahnung unless the archive box is ticked. On
                // tabRechtsfall they are always included.
                if (this.tabControl1.SelectedTab != this.tabRechtsfall && !this.cbAchiv.Checked) {
                    this.queryMahnung += " ma.bArchiv=0 AND ";
                }
                if (SearchLocation == this.AlleFelder) {
                    this.queryMahnung += SucheToolkit.GetSuchString(new string[]
                    {
                        "ku.Nummer",
                        "ma.aFirma",
                        "ma.fpBetragM",
                        "ma.Mahnstufe"
                    }, Search);
                } else if (SearchLocation == this.KuNr) {
                    this.queryMahnung += SucheToolkit.GetSuchString(new string[]
                    {
                        "ku.Nummer"
                    }, Search);
                } else if (SearchLocation == this.KuName) {
                    this.queryMahnung += SucheToolkit.GetSuchString(new string[]
                    {
                        "ma.aFirma"
                    }, Search);
                } else if (SearchLocation == this.Betrag) {
                    this.queryMahnung += SucheToolkit.GetSuchString(new string[]
                    {
                        "ma.fpBetragM"
                    }, Search);
                } else if (SearchLocation == this.MahnSt) {
                    this.queryMahnung += SucheToolkit.GetSuchString(new string[]
                    {
                        "ma.Mahnstufe"
                    }, Search);
                }
                // The count is of distinct dunnings. GROUP BY MahnungID in the list query
                // collapses the rows multiplied by the item join.
                int count = DB_Connection.DBToInt(this.dbConn.gettext("SELECT COUNT(DISTINCT ma.MahnungID) " + this.queryMahnung));
                this.DisplayResultStatus(count);
                string query = "SELECT ku.Nummer,ma.aFirma,ma.MahnStufe,ma.AnzahlOP,ma.fpBetragM,ma.fpZinsenM,ma.fpGebuehrM,ma.dateMahnung,ma.MahnungID" + this.queryMahnung + " GROUP BY ma.MahnungID LIMIT " + DisplayMax.ToString();
                if (tabControl1.SelectedTab == tabMahnung) {

                    this.lvMahnungKunden.FillListViewMahnung(this.user, query);
                    this.tabMahnungLoaded = true;
                } else {
                    this.lvRechtsfallKunden.FillListViewMahnung(this.user, query);
                    this.tabRechtsfallLoaded = true;
                    // The legal-case fragment is copied so FillListViewOP on that tab keeps it
                    // even if queryMahnung is rebuilt.
                    queryMahnungRechtsfall = queryMahnung;
                }
            }
        }


        public override void SuchfeldFokussieren()
        {
          tbSuchText.Focus();
        }



      public override void Listenwechsel()
        {
        }

        /// <summary>
        ///  Erstellt die Query der ausgwählten Kunden im Objekt Zahlungserinnerung oder Mahnvorschlag 
        /// </summary>
        /// <param name="Zahlungserinnerung">Referenz zwischen Zahlungserinnerung und Mahnvorschlag</param>
        public string OPList(bool Zahlungserinnerung, int KontoID)
        {
            // Aggregates one partner's flagged items from the last reminder/proposal fragment:
            // highest stage, interest sum, remaining balance and count. The fragment's currency
            // filter leaves one WaehrungID per group. Passing false additionally requires the
            // proposal flag.
            return "SELECT MAX(op.MahnStufe) AS Stufe, SUM(fpZinsen) AS Zinsen, op.WaehrungID, SUM(fpRestbetragSoll - fpRestbetragHaben) AS Restbetrag, COUNT(OPID) AS Anzahl " + this.queryVorschlag + " AND op.KundenID=" + KontoID.ToString() + (Zahlungserinnerung ? "" : " AND bMahnVorschlag=1") + " AND bMahnstatus=1 GROUP BY op.KundenID";
        }

        /// <summary>
        /// Erstellt die Query der ausgwählten OPs im Objekt Zahlungserinnerung oder Mahnvorschlag
        /// </summary>
        /// <param name="KontoID">Kunde der ausgewählt ist</param>
        /// <param name="Mahnen">Referenz zwischen Zahlungserinnerung und Mahnvorschlag</param>
        /// <returns>Gibt eine Integer List mit den OP Nummern zurück</returns>
        public List<int> OPList(int KontoID, bool Mahnen)
        {
            List<int> list = new List<int>();
            // With Mahnen the IDs are limited to items whose bMahnStatus is 1. The reader is
            // disposed by the using block, even when reading throws.
            using (DataReaderEx resultReaderEx = this.dbConn.getResultReaderEx("SELECT OPID " + this.queryVorschlag + " AND op.KundenID=" + KontoID.ToString() + (Mahnen ? " AND bMahnStatus=1" : "") + " GROUP BY op.OPID")) {
                while (resultReaderEx.Read()) {
                    list.Add(resultReaderEx.GetInt32(0));
                }
            }
            return list;
        }

        /// <summary>
        /// Marks every tab stale, so the next tab switch starts a fresh search even if a tab was
        /// loaded before.
        /// </summary>
        public void TabLoadedReset()
        {
          tabErinnerungLoaded = false;
          tabVorschlagLoaded = false;
          tabMahnungLoaded = false;
          tabRechtsfallLoaded = false;
        }


      #region ---------------------- Open Events -----------------------
      /// <summary>
      /// Aktualisierung der Kundenanzeige
      /// </summary>
      /// <param name="AktFirma"></param>
      public void UpdateKundenListView(Geschäftspartner AktFirma, MahnVorschlag AktVorschlag)
        {
            // Index 0 is tabErinnerung, the first page added to tabControl1. Any other index,
            // including the printed tabs, updates the proposal partner list.
            if (TabControl.SelectedIndex == 0) {
                lvErinnerungKunden.UpdateKundenListView(AktFirma, AktVorschlag);
            } else {
                lvMahnvorschlagKunden.UpdateKundenListView(AktFirma, AktVorschlag);
            }
        }

        /// <summary>
        /// Aktualisierung der OP Anzeige
        /// </summary>
        /// <param name="AktOP"></param>
        public void UpdateKundenOPListView(OffenePosten AktOP)
        {
            // Same index rule as UpdateKundenListView, applied to the item lists.
            if (TabControl.SelectedIndex == 0) {
                this.lvErinnerungOP.UpdateKundenOPListView(AktOP);
                return;
            }
            this.lvMahnvorschlagOP.UpdateKundenOPListView(AktOP);
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

     
        #endregion

        private void cbAchiv_CheckedChanged(object sender, EventArgs e)
        {
            // The archive filter matters only to the printed-dunning search. On those tabs the
            // change is reported at once. Elsewhere those two tabs are only marked stale so the
            // next switch reloads them.
            if ((tabControl1.SelectedTab == tabMahnung) || (tabControl1.SelectedTab == tabRechtsfall))
            {
                OnBenutzereingabe(sender, e);
                return;
            }
            tabMahnungLoaded = false;
            tabRechtsfallLoaded = false;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
          // Shared by the invoice, credit-note and direct-debit boxes.
          TabLoadedReset();
          OnBenutzereingabe(sender, e);
        }


        /// <summary>
        /// Raised after a user change, a currency change and every tab switch.
        /// </summary>
        public event EventHandler AuswahlGeändert;



      private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabLoadedReset();
            OnBenutzereingabe(sender, e);
        }

        private void cobWährung_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabLoadedReset();
            OnBenutzereingabe(sender, e);
            // A currency change also raises AuswahlGeändert, unlike the other filter changes.
            if (this.AuswahlGeändert != null) {
                this.AuswahlGeändert(null, null);
            }
        }

        private void dateFällig_Validated(object sender, EventArgs e)
        {
            // Only the two open-item tabs use the due date, so the printed tabs keep their loaded
            // state. The handler runs on Validated, after the control loses focus, not on every
            // edit.
            tabErinnerungLoaded = false;
            tabVorschlagLoaded = false;
            OnBenutzereingabe(sender, e);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The parent-form check runs only when AuswahlGeändert has a subscriber. If the form's
            // current record is a proposal in edit mode, the form is told that no proposal is
            // selected.
            if (AuswahlGeändert != null) {
                AuswahlGeändert(null, null);
                if (ParentForm != null && ParentForm is MahnwesenFormular) {
                    if (((MahnwesenFormular)ParentForm).DatensatzÖffentlich != null && ((MahnVorschlag)((MahnwesenFormular)ParentForm).DatensatzÖffentlich).Editiermodus) {
                        ((MahnwesenFormular)ParentForm).KeinMahnVorschlagAusgewählt();
                    }
                }
            }

            // A tab whose flag is still true is shown without reloading. Switching to a stale tab
            // marks the other three stale and calls OnBenutzereingabe.
            if (tabControl1.SelectedTab == tabErinnerung && !tabErinnerungLoaded) {
                tabMahnungLoaded = false;
                tabRechtsfallLoaded = false;
                tabVorschlagLoaded = false;
                OnBenutzereingabe(sender, e);
            } else if (tabControl1.SelectedTab == tabMahnung && !tabMahnungLoaded) {
                tabErinnerungLoaded = false;
                tabRechtsfallLoaded = false;
                tabVorschlagLoaded = false;
                OnBenutzereingabe(sender, e);
            } else if (tabControl1.SelectedTab == tabRechtsfall && !tabRechtsfallLoaded) {
                tabErinnerungLoaded = false;
                tabMahnungLoaded = false;
                tabVorschlagLoaded = false;
                OnBenutzereingabe(sender, e);
            } else if (tabControl1.SelectedTab == tabVorschlag && !tabVorschlagLoaded) {
                tabErinnerungLoaded = false;
                tabMahnungLoaded = false;
                tabRechtsfallLoaded = false;
                OnBenutzereingabe(sender, e);
            }
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so each change of the search text resets all tabs.
            TabLoadedReset();
            OnBenutzereingabe(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inside each tab page the Fill item box is added before the Top splitter and the Top
        /// partner box. WinForms docks the last-added control first, so the partner box takes the
        /// top 272 pixels, the splitter sits under it and the item box fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            gbSuche = new GroupBox();
            buErweitern = new Button();
            cobWährung = new ZephirComboBox();
            label9 = new ZephirLabel();
            cbAchiv = new ZephirCheckBox();
            cbRechnung = new ZephirCheckBox();
            cbLastschrift = new ZephirCheckBox();
            cbGutschrift = new ZephirCheckBox();
            tbSearchResult = new SuchergebnisLabel();
            label2 = new ZephirLabel();
            dateFällig = new ZephirDatePicker();
            tbSuchText = new ZephirTextBox();
            label1 = new ZephirLabel();
            cobSuchFelder = new ZephirComboBox();
            panel1 = new Panel();
            tabControl1 = new ZephirTabControl();
            tabErinnerung = new TabPage();
            ErinnerungOPGB = new FocusableGroupBox();
            splZahlungserinnerung = new ZephirSplitter();
            ErinnerungKundenGB = new FocusableGroupBox();
            tabVorschlag = new TabPage();
            MahnvorschlagOPGB = new FocusableGroupBox();
            splMahnwesen = new ZephirSplitter();
            MahnvorschlagKundenGB = new FocusableGroupBox();
            tabMahnung = new TabPage();
            MahnungOPGB = new FocusableGroupBox();
            splGedruckte = new ZephirSplitter();
            MahnungKundenGB = new FocusableGroupBox();
            tabRechtsfall = new TabPage();
            RechtsfallOPGB = new FocusableGroupBox();
            splRechtsfall = new ZephirSplitter();
            RechtsfallKundenGB = new FocusableGroupBox();
            lvErinnerungOP = new KundenOPListView();
            lvErinnerungKunden = new KundenListView();
            lvMahnvorschlagOP = new KundenOPListView();
            lvMahnvorschlagKunden = new KundenListView();
            lvMahnungOP = new KundenOPListView();
            lvMahnungKunden = new KundenListView();
            lvRechtsfallOP = new KundenOPListView();
            lvRechtsfallKunden = new KundenListView();
            gbSuche.SuspendLayout();
            panel1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabErinnerung.SuspendLayout();
            ErinnerungOPGB.SuspendLayout();
            ErinnerungKundenGB.SuspendLayout();
            tabVorschlag.SuspendLayout();
            MahnvorschlagOPGB.SuspendLayout();
            MahnvorschlagKundenGB.SuspendLayout();
            tabMahnung.SuspendLayout();
            MahnungOPGB.SuspendLayout();
            MahnungKundenGB.SuspendLayout();
            tabRechtsfall.SuspendLayout();
            RechtsfallOPGB.SuspendLayout();
            RechtsfallKundenGB.SuspendLayout();
            SuspendLayout();
            // 
            // gbSuche
            // 
            gbSuche.Controls.Add(buErweitern);
            gbSuche.Controls.Add(cobWährung);
            gbSuche.Controls.Add(label9);
            gbSuche.Controls.Add(cbAchiv);
            gbSuche.Controls.Add(cbRechnung);
            gbSuche.Controls.Add(cbLastschrift);
            gbSuche.Controls.Add(cbGutschrift);
            gbSuche.Controls.Add(tbSearchResult);
            gbSuche.Controls.Add(label2);
            gbSuche.Controls.Add(dateFällig);
            gbSuche.Controls.Add(tbSuchText);
            gbSuche.Controls.Add(label1);
            gbSuche.Controls.Add(cobSuchFelder);
            gbSuche.Dock = DockStyle.Top;
            gbSuche.Location = new Point(0, 0);
            gbSuche.Name = "gbSuche";
            gbSuche.Size = new Size(744, 128);
            gbSuche.TabIndex = 0;
            gbSuche.TabStop = false;
            gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            buErweitern.Location = new Point(357, 48);
            buErweitern.Name = "buErweitern";
            buErweitern.Size = new Size(88, 23);
            buErweitern.TabIndex = 36;
            buErweitern.Text = "<>";
            buErweitern.Click += new EventHandler(buErweitern_Click);
            // 
            // cobWährung
            // 
            cobWährung.DropDownStyle = ComboBoxStyle.DropDownList;
            cobWährung.Location = new Point(539, 16);
            cobWährung.Name = "cobWährung";
            cobWährung.SelectedID = 0;
            cobWährung.Size = new Size(88, 23);
            cobWährung.Sorted = true;
            cobWährung.TabIndex = 34;
            cobWährung.SelectedIndexChanged += new EventHandler(cobWährung_SelectedIndexChanged);
            // 
            // label9
            // 
            label9.Location = new Point(467, 16);
            label9.Name = "label9";
            label9.Size = new Size(64, 23);
            label9.TabIndex = 35;
            label9.Text = "Währung";
            label9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbAchiv
            // 
            cbAchiv.Location = new Point(520, 48);
            cbAchiv.Name = "cbAchiv";
            cbAchiv.Size = new Size(104, 23);
            cbAchiv.TabIndex = 25;
            cbAchiv.Text = "Archiv";
            cbAchiv.CheckedChanged += new EventHandler(cbAchiv_CheckedChanged);
            // 
            // cbRechnung
            // 
            cbRechnung.Location = new Point(160, 80);
            cbRechnung.Name = "cbRechnung";
            cbRechnung.Size = new Size(98, 23);
            cbRechnung.TabIndex = 4;
            cbRechnung.Text = "Rechnungen";
            cbRechnung.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // cbLastschrift
            // 
            cbLastschrift.Location = new Point(520, 80);
            cbLastschrift.Name = "cbLastschrift";
            cbLastschrift.Size = new Size(104, 23);
            cbLastschrift.TabIndex = 5;
            cbLastschrift.Text = "Lastschriften";
            cbLastschrift.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // cbGutschrift
            // 
            cbGutschrift.Location = new Point(295, 80);
            cbGutschrift.Name = "cbGutschrift";
            cbGutschrift.Size = new Size(104, 23);
            cbGutschrift.TabIndex = 3;
            cbGutschrift.Text = "Gutschriften";
            cbGutschrift.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // tbSearchResult
            // 
            tbSearchResult.Location = new Point(8, 104);
            tbSearchResult.Name = "tbSearchResult";
            tbSearchResult.Size = new Size(248, 16);
            tbSearchResult.TabIndex = 37;
            // 
            // label2
            // 
            label2.Location = new Point(8, 42);
            label2.Name = "label2";
            label2.Size = new Size(144, 31);
            label2.TabIndex = 19;
            label2.Text = "Fälligkeitsdatum bis";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            dateFällig.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            dateFällig.Location = new Point(160, 48);
            dateFällig.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            dateFällig.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
            dateFällig.Name = "dateFällig";
            dateFällig.Size = new Size(88, 21);
            dateFällig.TabIndex = 2;
            dateFällig.Uhrzeit = TimeSpan.Parse("00:00:00");
            dateFällig.Uhrzeitmöglich = false;
            dateFällig.Validated += new EventHandler(dateFällig_Validated);
            // 
            // tbSuchText
            // 
            tbSuchText.BackColor = SystemColors.Window;
            tbSuchText.ForeColor = SystemColors.ControlText;
            tbSuchText.Location = new Point(160, 16);
            tbSuchText.MaxLength = 32767;
            tbSuchText.Name = "tbSuchText";
            tbSuchText.Size = new Size(160, 21);
            tbSuchText.TabIndex = 0;
            tbSuchText.TextChanged += new EventHandler(tbSuchText_TextChanged);
            // 
            // label1
            // 
            label1.Location = new Point(8, 16);
            label1.Name = "label1";
            label1.Size = new Size(80, 24);
            label1.TabIndex = 17;
            label1.Text = "Suchbegriffe";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
            cobSuchFelder.ItemHeight = 15;
            cobSuchFelder.Location = new Point(324, 16);
            cobSuchFelder.Name = "cobSuchFelder";
            cobSuchFelder.SelectedID = 0;
            cobSuchFelder.Size = new Size(120, 23);
            cobSuchFelder.TabIndex = 1;
            cobSuchFelder.SelectedIndexChanged += new EventHandler(cobSuchFelder_SelectedIndexChanged);
            // 
            // panel1
            // 
            panel1.Controls.Add(tabControl1);
            panel1.Controls.Add(gbSuche);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(744, 632);
            panel1.TabIndex = 18;
            // 
            // tabControl1
            // 
            tabControl1.ControlGuid = new Guid("9ace4873-eb81-4af1-8428-20e6c56014fd");
            tabControl1.Controls.Add(tabErinnerung);
            tabControl1.Controls.Add(tabVorschlag);
            tabControl1.Controls.Add(tabMahnung);
            tabControl1.Controls.Add(tabRechtsfall);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.ItemSize = new Size(86, 18);
            tabControl1.Location = new Point(0, 128);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(744, 504);
            tabControl1.TabIndex = 1;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            // 
            // tabErinnerung
            // 
            tabErinnerung.Controls.Add(ErinnerungOPGB);
            tabErinnerung.Controls.Add(splZahlungserinnerung);
            tabErinnerung.Controls.Add(ErinnerungKundenGB);
            tabErinnerung.Location = new Point(4, 22);
            tabErinnerung.Name = "tabErinnerung";
            tabErinnerung.Size = new Size(736, 478);
            tabErinnerung.TabIndex = 3;
            tabErinnerung.Text = "Zahlungserinnerung";
            // 
            // ErinnerungOPGB
            // 
            ErinnerungOPGB.Controls.Add(lvErinnerungOP);
            ErinnerungOPGB.Dock = DockStyle.Fill;
            ErinnerungOPGB.ForeColor = Color.Black;
            ErinnerungOPGB.Location = new Point(0, 287);
            ErinnerungOPGB.Name = "ErinnerungOPGB";
            ErinnerungOPGB.Size = new Size(736, 191);
            ErinnerungOPGB.TabIndex = 1;
            ErinnerungOPGB.TabStop = false;
            ErinnerungOPGB.Text = "Offene Posten";
            // 
            // splZahlungserinnerung
            // 
            splZahlungserinnerung.Dock = DockStyle.Top;
            splZahlungserinnerung.Location = new Point(0, 272);
            splZahlungserinnerung.MinExtra = 50;
            splZahlungserinnerung.MinSize = 50;
            splZahlungserinnerung.Name = "splZahlungserinnerung";
            splZahlungserinnerung.Size = new Size(736, 15);
            splZahlungserinnerung.TabIndex = 6;
            splZahlungserinnerung.TabStop = false;
            // 
            // ErinnerungKundenGB
            // 
            ErinnerungKundenGB.Controls.Add(lvErinnerungKunden);
            ErinnerungKundenGB.Dock = DockStyle.Top;
            ErinnerungKundenGB.ForeColor = Color.Black;
            ErinnerungKundenGB.Location = new Point(0, 0);
            ErinnerungKundenGB.Name = "ErinnerungKundenGB";
            ErinnerungKundenGB.Size = new Size(736, 272);
            ErinnerungKundenGB.TabIndex = 0;
            ErinnerungKundenGB.TabStop = false;
            ErinnerungKundenGB.Text = "Kunden";
            // 
            // tabVorschlag
            // 
            tabVorschlag.Controls.Add(MahnvorschlagOPGB);
            tabVorschlag.Controls.Add(splMahnwesen);
            tabVorschlag.Controls.Add(MahnvorschlagKundenGB);
            tabVorschlag.Location = new Point(4, 22);
            tabVorschlag.Name = "tabVorschlag";
            tabVorschlag.Size = new Size(736, 478);
            tabVorschlag.TabIndex = 0;
            tabVorschlag.Text = "Mahnvorschlag";
            tabVorschlag.Visible = false;
            // 
            // MahnvorschlagOPGB
            // 
            MahnvorschlagOPGB.Controls.Add(lvMahnvorschlagOP);
            MahnvorschlagOPGB.Dock = DockStyle.Fill;
            MahnvorschlagOPGB.ForeColor = Color.Black;
            MahnvorschlagOPGB.Location = new Point(0, 287);
            MahnvorschlagOPGB.Name = "MahnvorschlagOPGB";
            MahnvorschlagOPGB.Size = new Size(736, 191);
            MahnvorschlagOPGB.TabIndex = 1;
            MahnvorschlagOPGB.TabStop = false;
            MahnvorschlagOPGB.Text = "Offene Posten";
            // 
            // splMahnwesen
            // 
            splMahnwesen.Dock = DockStyle.Top;
            splMahnwesen.Location = new Point(0, 272);
            splMahnwesen.MinExtra = 50;
            splMahnwesen.MinSize = 50;
            splMahnwesen.Name = "splMahnwesen";
            splMahnwesen.Size = new Size(736, 15);
            splMahnwesen.TabIndex = 9;
            splMahnwesen.TabStop = false;
            // 
            // MahnvorschlagKundenGB
            // 
            MahnvorschlagKundenGB.Controls.Add(lvMahnvorschlagKunden);
            MahnvorschlagKundenGB.Dock = DockStyle.Top;
            MahnvorschlagKundenGB.ForeColor = Color.Black;
            MahnvorschlagKundenGB.Location = new Point(0, 0);
            MahnvorschlagKundenGB.Name = "MahnvorschlagKundenGB";
            MahnvorschlagKundenGB.Size = new Size(736, 272);
            MahnvorschlagKundenGB.TabIndex = 0;
            MahnvorschlagKundenGB.TabStop = false;
            MahnvorschlagKundenGB.Text = "Kunden";
            // 
            // tabMahnung
            // 
            tabMahnung.Controls.Add(MahnungOPGB);
            tabMahnung.Controls.Add(splGedruckte);
            tabMahnung.Controls.Add(MahnungKundenGB);
            tabMahnung.Location = new Point(4, 22);
            tabMahnung.Name = "tabMahnung";
            tabMahnung.Size = new Size(736, 478);
            tabMahnung.TabIndex = 1;
            tabMahnung.Text = "Gedruckte Mahnungen";
            tabMahnung.Visible = false;
            // 
            // MahnungOPGB
            // 
            MahnungOPGB.Controls.Add(lvMahnungOP);
            MahnungOPGB.Dock = DockStyle.Fill;
            MahnungOPGB.ForeColor = Color.Black;
            MahnungOPGB.Location = new Point(0, 287);
            MahnungOPGB.Name = "MahnungOPGB";
            MahnungOPGB.Size = new Size(736, 191);
            MahnungOPGB.TabIndex = 1;
            MahnungOPGB.TabStop = false;
            MahnungOPGB.Text = "Offene Posten";
            // 
            // splGedruckte
            // 
            splGedruckte.Dock = DockStyle.Top;
            splGedruckte.Location = new Point(0, 272);
            splGedruckte.MinExtra = 50;
            splGedruckte.MinSize = 50;
            splGedruckte.Name = "splGedruckte";
            splGedruckte.Size = new Size(736, 15);
            splGedruckte.TabIndex = 9;
            splGedruckte.TabStop = false;
            // 
            // MahnungKundenGB
            // 
            MahnungKundenGB.Controls.Add(lvMahnungKunden);
            MahnungKundenGB.Dock = DockStyle.Top;
            MahnungKundenGB.ForeColor = Color.Black;
            MahnungKundenGB.Location = new Point(0, 0);
            MahnungKundenGB.Name = "MahnungKundenGB";
            MahnungKundenGB.Size = new Size(736, 272);
            MahnungKundenGB.TabIndex = 0;
            MahnungKundenGB.TabStop = false;
            MahnungKundenGB.Text = "Kunden";
            // 
            // tabRechtsfall
            // 
            tabRechtsfall.Controls.Add(RechtsfallOPGB);
            tabRechtsfall.Controls.Add(splRechtsfall);
            tabRechtsfall.Controls.Add(RechtsfallKundenGB);
            tabRechtsfall.Location = new Point(4, 22);
            tabRechtsfall.Name = "tabRechtsfall";
            tabRechtsfall.RightToLeft = RightToLeft.No;
            tabRechtsfall.Size = new Size(736, 478);
            tabRechtsfall.TabIndex = 2;
            tabRechtsfall.Text = "Rechtsfall";
            tabRechtsfall.Visible = false;
            // 
            // RechtsfallOPGB
            // 
            RechtsfallOPGB.Controls.Add(lvRechtsfallOP);
            RechtsfallOPGB.Dock = DockStyle.Fill;
            RechtsfallOPGB.ForeColor = Color.Black;
            RechtsfallOPGB.Location = new Point(0, 287);
            RechtsfallOPGB.Name = "RechtsfallOPGB";
            RechtsfallOPGB.Size = new Size(736, 191);
            RechtsfallOPGB.TabIndex = 1;
            RechtsfallOPGB.TabStop = false;
            RechtsfallOPGB.Text = "Offene Posten";
            // 
            // splRechtsfall
            // 
            splRechtsfall.Dock = DockStyle.Top;
            splRechtsfall.Location = new Point(0, 272);
            splRechtsfall.MinExtra = 50;
            splRechtsfall.MinSize = 50;
            splRechtsfall.Name = "splRechtsfall";
            splRechtsfall.Size = new Size(736, 15);
            splRechtsfall.TabIndex = 9;
            splRechtsfall.TabStop = false;
            // 
            // RechtsfallKundenGB
            // 
            RechtsfallKundenGB.Controls.Add(lvRechtsfallKunden);
            RechtsfallKundenGB.Dock = DockStyle.Top;
            RechtsfallKundenGB.ForeColor = Color.Black;
            RechtsfallKundenGB.Location = new Point(0, 0);
            RechtsfallKundenGB.Name = "RechtsfallKundenGB";
            RechtsfallKundenGB.Size = new Size(736, 272);
            RechtsfallKundenGB.TabIndex = 0;
            RechtsfallKundenGB.TabStop = false;
            RechtsfallKundenGB.Text = "Kunden";
            // 
            // lvErinnerungOP
            // 
            lvErinnerungOP.AllowColumnReorder = true;
            lvErinnerungOP.BackColor = SystemColors.Window;
            lvErinnerungOP.Dock = DockStyle.Fill;
            lvErinnerungOP.ForeColor = SystemColors.ControlText;
            lvErinnerungOP.FullRowSelect = true;
            lvErinnerungOP.GridLines = true;
            lvErinnerungOP.HideSelection = false;
            lvErinnerungOP.IsVerkauf = false;
            lvErinnerungOP.Location = new Point(3, 17);
            lvErinnerungOP.Name = "lvErinnerungOP";
            lvErinnerungOP.Protected = false;
            lvErinnerungOP.RecoverBackgroundColor = Color.Empty;
            lvErinnerungOP.RecoverConditions = new bool[5];
            lvErinnerungOP.RecoverIndexes = new int[] { -1, -1 };
            lvErinnerungOP.RecoverText = "";
            lvErinnerungOP.Size = new Size(730, 171);
            lvErinnerungOP.SpalteAnpassen = true;
            lvErinnerungOP.SpaltenGeschützt = new int[10];
            lvErinnerungOP.TabIndex = 0;
            lvErinnerungOP.UseCompatibleStateImageBehavior = false;
            lvErinnerungOP.View = View.Details;
            // 
            // lvErinnerungKunden
            // 
            lvErinnerungKunden.AllowColumnReorder = true;
            lvErinnerungKunden.BackColor = SystemColors.Window;
            lvErinnerungKunden.Dock = DockStyle.Fill;
            lvErinnerungKunden.ForeColor = SystemColors.ControlText;
            lvErinnerungKunden.FullRowSelect = true;
            lvErinnerungKunden.GridLines = true;
            lvErinnerungKunden.HideSelection = false;
            lvErinnerungKunden.IsVerkauf = false;
            lvErinnerungKunden.Location = new Point(3, 17);
            lvErinnerungKunden.Name = "lvErinnerungKunden";
            lvErinnerungKunden.Protected = false;
            lvErinnerungKunden.RecoverBackgroundColor = Color.Empty;
            lvErinnerungKunden.RecoverConditions = new bool[5];
            lvErinnerungKunden.RecoverIndexes = new int[] { -1, -1 };
            lvErinnerungKunden.RecoverText = "";
            lvErinnerungKunden.Size = new Size(730, 252);
            lvErinnerungKunden.Sorting = SortOrder.Ascending;
            lvErinnerungKunden.SpalteAnpassen = true;
            lvErinnerungKunden.SpaltenGeschützt = new int[8];
            lvErinnerungKunden.TabIndex = 0;
            lvErinnerungKunden.UseCompatibleStateImageBehavior = false;
            lvErinnerungKunden.View = View.Details;
            // 
            // lvMahnvorschlagOP
            // 
            lvMahnvorschlagOP.AllowColumnReorder = true;
            lvMahnvorschlagOP.BackColor = SystemColors.Window;
            lvMahnvorschlagOP.Dock = DockStyle.Fill;
            lvMahnvorschlagOP.ForeColor = SystemColors.ControlText;
            lvMahnvorschlagOP.FullRowSelect = true;
            lvMahnvorschlagOP.GridLines = true;
            lvMahnvorschlagOP.HideSelection = false;
            lvMahnvorschlagOP.IsVerkauf = false;
            lvMahnvorschlagOP.Location = new Point(3, 17);
            lvMahnvorschlagOP.Name = "lvMahnvorschlagOP";
            lvMahnvorschlagOP.Protected = false;
            lvMahnvorschlagOP.RecoverBackgroundColor = Color.Empty;
            lvMahnvorschlagOP.RecoverConditions = new bool[5];
            lvMahnvorschlagOP.RecoverIndexes = new int[] { -1, -1 };
            lvMahnvorschlagOP.RecoverText = "";
            lvMahnvorschlagOP.Size = new Size(730, 171);
            lvMahnvorschlagOP.SpalteAnpassen = true;
            lvMahnvorschlagOP.SpaltenGeschützt = new int[10];
            lvMahnvorschlagOP.TabIndex = 0;
            lvMahnvorschlagOP.UseCompatibleStateImageBehavior = false;
            lvMahnvorschlagOP.View = View.Details;
            // 
            // lvMahnvorschlagKunden
            // 
            lvMahnvorschlagKunden.AllowColumnReorder = true;
            lvMahnvorschlagKunden.BackColor = SystemColors.Window;
            lvMahnvorschlagKunden.Dock = DockStyle.Fill;
            lvMahnvorschlagKunden.ForeColor = SystemColors.ControlText;
            lvMahnvorschlagKunden.FullRowSelect = true;
            lvMahnvorschlagKunden.GridLines = true;
            lvMahnvorschlagKunden.HideSelection = false;
            lvMahnvorschlagKunden.IsVerkauf = false;
            lvMahnvorschlagKunden.Location = new Point(3, 17);
            lvMahnvorschlagKunden.Name = "lvMahnvorschlagKunden";
            lvMahnvorschlagKunden.Protected = false;
            lvMahnvorschlagKunden.RecoverBackgroundColor = Color.Empty;
            lvMahnvorschlagKunden.RecoverConditions = new bool[5];
            lvMahnvorschlagKunden.RecoverIndexes = new int[] { -1, -1 };
            lvMahnvorschlagKunden.RecoverText = "";
            lvMahnvorschlagKunden.Size = new Size(730, 252);
            lvMahnvorschlagKunden.Sorting = SortOrder.Ascending;
            lvMahnvorschlagKunden.SpalteAnpassen = true;
            lvMahnvorschlagKunden.SpaltenGeschützt = new int[8];
            lvMahnvorschlagKunden.TabIndex = 0;
            lvMahnvorschlagKunden.UseCompatibleStateImageBehavior = false;
            lvMahnvorschlagKunden.View = View.Details;
            // 
            // lvMahnungOP
            // 
            lvMahnungOP.AllowColumnReorder = true;
            lvMahnungOP.BackColor = SystemColors.Window;
            lvMahnungOP.Dock = DockStyle.Fill;
            lvMahnungOP.ForeColor = SystemColors.ControlText;
            lvMahnungOP.FullRowSelect = true;
            lvMahnungOP.GridLines = true;
            lvMahnungOP.HideSelection = false;
            lvMahnungOP.IsVerkauf = false;
            lvMahnungOP.Location = new Point(3, 17);
            lvMahnungOP.Name = "lvMahnungOP";
            lvMahnungOP.Protected = false;
            lvMahnungOP.RecoverBackgroundColor = Color.Empty;
            lvMahnungOP.RecoverConditions = new bool[5];
            lvMahnungOP.RecoverIndexes = new int[] { -1, -1 };
            lvMahnungOP.RecoverText = "";
            lvMahnungOP.Size = new Size(730, 171);
            lvMahnungOP.SpalteAnpassen = true;
            lvMahnungOP.SpaltenGeschützt = new int[10];
            lvMahnungOP.TabIndex = 0;
            lvMahnungOP.UseCompatibleStateImageBehavior = false;
            lvMahnungOP.View = View.Details;
            // 
            // lvMahnungKunden
            // 
            lvMahnungKunden.AllowColumnReorder = true;
            lvMahnungKunden.BackColor = SystemColors.Window;
            lvMahnungKunden.Dock = DockStyle.Fill;
            lvMahnungKunden.ForeColor = SystemColors.ControlText;
            lvMahnungKunden.FullRowSelect = true;
            lvMahnungKunden.GridLines = true;
            lvMahnungKunden.HideSelection = false;
            lvMahnungKunden.IsVerkauf = false;
            lvMahnungKunden.Location = new Point(3, 17);
            lvMahnungKunden.Name = "lvMahnungKunden";
            lvMahnungKunden.Protected = false;
            lvMahnungKunden.RecoverBackgroundColor = Color.Empty;
            lvMahnungKunden.RecoverConditions = new bool[5];
            lvMahnungKunden.RecoverIndexes = new int[] { -1, -1 };
            lvMahnungKunden.RecoverText = "";
            lvMahnungKunden.Size = new Size(730, 252);
            lvMahnungKunden.Sorting = SortOrder.Ascending;
            lvMahnungKunden.SpalteAnpassen = true;
            lvMahnungKunden.SpaltenGeschützt = new int[8];
            lvMahnungKunden.TabIndex = 0;
            lvMahnungKunden.UseCompatibleStateImageBehavior = false;
            lvMahnungKunden.View = View.Details;
            // 
            // lvRechtsfallOP
            // 
            lvRechtsfallOP.AllowColumnReorder = true;
            lvRechtsfallOP.BackColor = SystemColors.Window;
            lvRechtsfallOP.Dock = DockStyle.Fill;
            lvRechtsfallOP.ForeColor = SystemColors.ControlText;
            lvRechtsfallOP.FullRowSelect = true;
            lvRechtsfallOP.GridLines = true;
            lvRechtsfallOP.HideSelection = false;
            lvRechtsfallOP.IsVerkauf = false;
            lvRechtsfallOP.Location = new Point(3, 17);
            lvRechtsfallOP.Name = "lvRechtsfallOP";
            lvRechtsfallOP.Protected = false;
            lvRechtsfallOP.RecoverBackgroundColor = Color.Empty;
            lvRechtsfallOP.RecoverConditions = new bool[5];
            lvRechtsfallOP.RecoverIndexes = new int[] { -1, -1 };
            lvRechtsfallOP.RecoverText = "";
            lvRechtsfallOP.Size = new Size(730, 171);
            lvRechtsfallOP.SpalteAnpassen = true;
            lvRechtsfallOP.SpaltenGeschützt = new int[10];
            lvRechtsfallOP.TabIndex = 0;
            lvRechtsfallOP.UseCompatibleStateImageBehavior = false;
            lvRechtsfallOP.View = View.Details;
            // 
            // lvRechtsfallKunden
            // 
            lvRechtsfallKunden.AllowColumnReorder = true;
            lvRechtsfallKunden.BackColor = SystemColors.Window;
            lvRechtsfallKunden.Dock = DockStyle.Fill;
            lvRechtsfallKunden.ForeColor = SystemColors.ControlText;
            lvRechtsfallKunden.FullRowSelect = true;
            lvRechtsfallKunden.GridLines = true;
            lvRechtsfallKunden.HideSelection = false;
            lvRechtsfallKunden.IsVerkauf = false;
            lvRechtsfallKunden.Location = new Point(3, 17);
            lvRechtsfallKunden.Name = "lvRechtsfallKunden";
            lvRechtsfallKunden.Protected = false;
            lvRechtsfallKunden.RecoverBackgroundColor = Color.Empty;
            lvRechtsfallKunden.RecoverConditions = new bool[5];
            lvRechtsfallKunden.RecoverIndexes = new int[] { -1, -1 };
            lvRechtsfallKunden.RecoverText = "";
            lvRechtsfallKunden.Size = new Size(730, 252);
            lvRechtsfallKunden.Sorting = SortOrder.Ascending;
            lvRechtsfallKunden.SpalteAnpassen = true;
            lvRechtsfallKunden.SpaltenGeschützt = new int[8];
            lvRechtsfallKunden.TabIndex = 0;
            lvRechtsfallKunden.UseCompatibleStateImageBehavior = false;
            lvRechtsfallKunden.View = View.Details;
            // 
            // MahnwesenSuchPanel
            // 
            Controls.Add(panel1);
            Name = "MahnwesenSuchPanel";
            Size = new Size(744, 632);
            gbSuche.ResumeLayout(false);
            gbSuche.PerformLayout();
            panel1.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabErinnerung.ResumeLayout(false);
            ErinnerungOPGB.ResumeLayout(false);
            ErinnerungKundenGB.ResumeLayout(false);
            tabVorschlag.ResumeLayout(false);
            MahnvorschlagOPGB.ResumeLayout(false);
            MahnvorschlagKundenGB.ResumeLayout(false);
            tabMahnung.ResumeLayout(false);
            MahnungOPGB.ResumeLayout(false);
            MahnungKundenGB.ResumeLayout(false);
            tabRechtsfall.ResumeLayout(false);
            RechtsfallOPGB.ResumeLayout(false);
            RechtsfallKundenGB.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
