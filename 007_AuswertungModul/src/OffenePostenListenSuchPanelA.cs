/*
 * Search panel for open-item lists: it builds SQL queries for customer or supplier accounts,
 * filtered by account range, open balance and search text, and hands each query to a virtual list
 * view that fetches its rows on demand. The constructor builds the designer controls, adds a
 * period and cut-off date group, fills the search-field combo and the column types, then wires the
 * account pickers so that a complete range of one kind reruns the search. The public SucheBeginnen
 * takes the partner type from the selected tab. The private overload composes the query, reloads
 * one list and raises AuswahlGeändert. The User setter or DataBase must supply the connection
 * first; until then searches return at once.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;

using FiBuModul;
using ReWeModul;
using WaWi;
using WindowsControlLibrary.SpecialControls;

namespace AuswertungModul {
    public partial class OffenePostenListenSuchPanelA : WindowsControlLibrary.SuchPanel {

        /// <summary>
        /// Raised after every list reload and whenever the Stichtag checkbox or date changes, so
        /// subscribers can reread the period, date and account range.
        /// </summary>
        public event EventHandler AuswahlGeändert;
        
        /// <summary>
        /// Each text serves both as a combo item and as a case label in SucheBeginnen, so renaming
        /// one changes which search branch matches.
        /// </summary>
        const string AlleFelder = "Alle Felder";
        const string KontoNr = "Kontonummer";
        const string Bezeichnung = "Bezeichnung";
        public bool nurPersonKonto;
        /// <summary>
        /// Wahr, solange eine Suche der Benutzer ausgelöst hat; das Formular setzt es nach dem Aufbau zurück.
        /// </summary>
        public bool suchen;

        /// <summary>
        /// Created in code by ZeitraumAnlegen, not by the designer.
        /// </summary>
        private GroupBox gbZeitraum;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucPeriodeVon;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucPeriodeBis;
        private CheckBox cbVergangenheit;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dtVergangenheit;

        #region public
        public OffenePostenListenSuchPanelA() {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds to panel1 and reorders tcFormular,
            // both created there.
            ZeitraumAnlegen();

            cobSuche.Items.Add(AlleFelder);
            cobSuche.Items.Add(KontoNr);
            cobSuche.Items.Add(Bezeichnung);
            cobSuche.Text = AlleFelder;

            // One type per column, in header order: number, name, three amounts (Saldo, Soll,
            // Haben), Ort, PLZ.
            KundenKontoListView.SetColumnTypes(new ZephirColumnTypes[] { ZephirColumnTypes.Int, ZephirColumnTypes.String, ZephirColumnTypes.Decimal, ZephirColumnTypes.Decimal, ZephirColumnTypes.Decimal, ZephirColumnTypes.String, ZephirColumnTypes.String });

            LieferantenKontoListView.SetColumnTypes(new ZephirColumnTypes[] { ZephirColumnTypes.Int, ZephirColumnTypes.String, ZephirColumnTypes.Decimal, ZephirColumnTypes.Decimal, ZephirColumnTypes.Decimal, ZephirColumnTypes.String, ZephirColumnTypes.String });

            // Events
            ucKontoVon.AuswahlGeändert += new EventHandler(KontoVonAusgewählt);
            // Both handlers search only once both pickers hold accounts of the same kind.
            ucKontoBis.AuswahlGeändert += new EventHandler(KontoBisAusgewählt);
        }

        public ZephirDate DateAuswertung {
            // Read from the database connection on every get, so it needs a connection and is not
            // cached.
            get { return new ZephirDate(dbConn.GetDateTime()); }
        }

        /// <summary>Erste Buchungsperiode der Auswertung (null: ohne Untergrenze).</summary>
        public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeVon {
            get { return ucPeriodeVon.BuchPeriode; }
            set { ucPeriodeVon.BuchPeriode = value; }
        }

        /// <summary>Letzte Buchungsperiode der Auswertung (null: ohne Obergrenze).</summary>
        public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeBis {
            get { return ucPeriodeBis.BuchPeriode; }
            set { ucPeriodeBis.BuchPeriode = value; }
        }

        /// <summary>
        /// Stichtag in der Vergangenheit, zu dem die Posten ausgewertet werden (null: heute, ohne Stichtag).
        /// </summary>
        public ZephirDate AuswertungsdatumVergangenheit {
            // While unchecked this yields null, whatever date the picker shows.
            get { return cbVergangenheit.Checked ? dtVergangenheit.ZephirValue : null; }
            set {
                // Setting a value checks the box, which raises CheckedChanged and so
                // AuswahlGeändert; setting null unchecks it and keeps the old picker date.
                cbVergangenheit.Checked = value != null;
                if (value != null)
                    dtVergangenheit.ZephirValue = value;
            }
        }

        public FiBuModul.Base.IKontoInterface KontoVon {
            get { return ucKontoVon.Konto; }
            set { ucKontoVon.Konto = value; }
        }

        public FiBuModul.Base.IKontoInterface KontoBis {
            get { return ucKontoBis.Konto; }
            set { ucKontoBis.Konto = value; }
        }

        public TabPage ActiveTabPage {
            get {
                // Any tab other than the customer tab counts as the supplier tab.
                if(tcFormular.SelectedTab == tpKunden)
                    return tpKunden;
                // else Lieferanten
                return tpLieferanten;
            }
        }

        public int DisplayMax {
            get { return displayMax; }
            set { displayMax = value; }
        }

        public DB_Connection DataBase {
            set { dbConn = value; }
        }

        public ZephirVirtualListView KundenKontoListView {
            get { return lvKundenkontoListView; }
        }

        public ZephirVirtualListView LieferantenKontoListView {
            get { return lvLieferantenkontoListView; }
        }

        /// <summary>
        /// Assigning the text raises TextChanged, which reports user input through
        /// OnBenutzereingabe.
        /// </summary>
        public override void SuchfeldFokussieren() {
            tbSuchText.Focus();
            tbSuchText.Text = Sprachtools.Translate("*");
        }

        public override void Listenwechsel() {
            // Toggles focus: from the search group into the list of the selected tab, otherwise
            // back to the search box.
            if (gbSuche.ContainsFocus == true) {
                if(this.tcFormular.SelectedTab == tpKunden)
                    EnsureListViewSelected(KundenKontoListView);
                else 
                    EnsureListViewSelected(LieferantenKontoListView);
                return;
            }
            tbSuchText.Focus();
        }

        public override ZephirListView ActiveListView {
            get {
                // Null when neither list has focus, for example while the search box is focused.
                if (KundenKontoListView.Focused == true)
                    return KundenKontoListView;
                if (LieferantenKontoListView.Focused == true)
                    return LieferantenKontoListView;
                return null;
            }
        }

        public override User User {
            set {
                // The pickers get the user even when it is null; the connection and account kind
                // change only for a non-null user, so a null user keeps the old dbConn.
                user = value;
                ucKontoVon.user = user;
                ucKontoBis.user = user;
                ucPeriodeVon.User = user;
                ucPeriodeBis.User = user;

                if (user != null) {
                    dbConn = user.Datenbankverbindung;
                    ucKontoVon.SetKontoArt();
                    ucKontoBis.SetKontoArt();
                    ucKontoVon.NurPersonKonto = true;
                    ucKontoBis.NurPersonKonto = true;
                }
            }
        }

        public override void SucheBeginnen() {
            // The selected tab alone decides between customers and suppliers.
            if (tcFormular.SelectedTab == tpKunden)
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Kunde);
            else
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Lieferant);

        }

        #endregion

        #region private

        /// <summary>
        /// Die Zeitraumauswahl über den Listen: Buchungsperioden von/bis und ein Stichtag in der Vergangenheit.
        /// </summary>
        private void ZeitraumAnlegen() {
            // Docked at the top of panel1 beside gbSuche; the BringToFront call below makes the
            // fill-docked tab control lay out last, so it takes the space left under both top
            // groups.
            gbZeitraum = new GroupBox { Name = "gbZeitraum", Text = Sprachtools.Translate("Zeitraum"), Dock = DockStyle.Top, Height = 76 };
            Label laVon = new Label { Text = Sprachtools.Translate("Periode von"), Left = 8, Top = 20, Width = 80 };
            ucPeriodeVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker { Name = "ucPeriodeVon", Left = 90, Top = 16, Width = 150 };
            Label laBis = new Label { Text = Sprachtools.Translate("bis"), Left = 246, Top = 20, Width = 30 };
            ucPeriodeBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker { Name = "ucPeriodeBis", Left = 278, Top = 16, Width = 150 };
            cbVergangenheit = new CheckBox { Name = "cbVergangenheit", Text = Sprachtools.Translate("Stichtag"), Left = 8, Top = 46, Width = 80 };
            dtVergangenheit = new WindowsControlLibrary.BaseControls.ZephirDatePicker { Name = "dtVergangenheit", Left = 90, Top = 44, Width = 150 };
            gbZeitraum.Controls.AddRange(new Control[] { laVon, ucPeriodeVon, laBis, ucPeriodeBis, cbVergangenheit, dtVergangenheit });
            // Stichtag set, changed or taken away: the lists show the rest on the new date at once
            cbVergangenheit.CheckedChanged += new EventHandler(dateAuswertung_Validated);
            dtVergangenheit.AuswahlGeändert += new EventHandler(dateAuswertung_Validated);
            panel1.Controls.Add(gbZeitraum);
            tcFormular.BringToFront();
        }

        private void SucheBeginnen(string search, string searchLocation, GeschäftspartnerTyp typ) {
            // Without a connection nothing is loaded and no event is raised.
            if (dbConn == null) return;

            // Saldo is Vortrag plus Haben minus Soll, e.g. 100 + 50 − 30 = 120. KundenID is
            // selected as the key column the list view needs.
            const string choose = " select Nummer, ConCat(aFirm1,' ',aFirm2) as Firma, (fpVortrag+fpUmsatzHabenJahr-fpUmsatzSollJahr)as Saldo, fpUmsatzSollJahr, fpUmsatzHabenJahr, aOrt, aPLZ,  k.KundenID ";
            // Every clause ends with "and" so the next one can be appended; the search condition
            // from SucheToolkit closes the chain. eTyp is compared with the enum's integer value.
            string from = " from  kunden k "
                 + " left join  PersonenKonto kk on k.KontoID=kk.PersonenKontoID "
                 + " left join  Offene_Posten op on k.KundenID = op.KundenID "
                 + " left join Anschrift a on k.anschriftID=a.AnschriftID " +
                 " where eTyp = " + (int)typ + " and ";

            // The range is inclusive on both ends and is applied only when both pickers hold an
            // account.
            if(KontoVon != null && KontoBis != null) {
                from += " k.Nummer >=" + KontoVon.KontoNr + " and k.Nummer <=" + KontoBis.KontoNr + " and ";
            }

            // Unchecked: only partners with at least one open item whose Soll or Haben rest is
            // nonzero. The left join yields one row per open item, which the later group by on
            // KundenID folds into one row per partner.
            if (!cbAlle.Checked) {
                from += " (op.fpRestbetragHaben <> 0 or op.fpRestbetragSoll <> 0) and ";
            }

            // Empty text becomes the wildcard, so only the range and open-item filters restrict
            // the result.
            if (search == "")
                search = "*";
            switch (searchLocation) {
                case AlleFelder:
                    // Alle Felder matches the text against both the number and the concatenated
                    // firm name.
                    from += SucheToolkit.GetSuchString(new String[] { "k.Nummer", "ConCat(aFirm1,' ',aFirm2)" }, search);
                    break;
                case KontoNr:
                    from += SucheToolkit.GetSuchString(new String[] { "k.Nummer" }, search);
                    break;
                case Bezeichnung:
                    from += SucheToolkit.GetSuchString(new String[] { "ConCat(aFirm1,' ',aFirm2)" }, search);
                    break;
            }

            from += " group by k.KundenID ";
            // Only the list of the requested partner type is reloaded, keyed by KundenID; the
            // other list keeps its rows.
            if(typ == GeschäftspartnerTyp.Lieferant)
                LieferantenKontoListView.Init(dbConn, (choose + from), "KundenID", 500);
            else
                KundenKontoListView.Init(dbConn, (choose + from), "KundenID", 500);
            if(AuswahlGeändert != null)
                this.AuswahlGeändert(this, new EventArgs());
        }

        /// <summary>
        /// Serves both lists and uses the supplier headers' Index values, which fit the customer
        /// list too because both declare the same seven columns in the same order.
        /// </summary>
        private void lvKonten_QueryItem(ListViewItem lvi, DataRecordEx rd) {
            lvi.SubItems[chKundeKontoNr.Index].Text = rd.GetString("Nummer");
            lvi.SubItems[chKundeName.Index].Text = rd.GetString("Firma");
            lvi.SubItems[chKundeSaldo.Index].Text = rd.GetString("Saldo");
            lvi.SubItems[chUmsatzHabenKunde.Index].Text = rd.GetString("fpUmsatzHabenJahr");
            lvi.SubItems[chUmsatzSollKunde.Index].Text = rd.GetString("fpUmsatzSollJahr");
            lvi.SubItems[chKundeOrt.Index].Text = rd.GetString("aOrt");
            lvi.SubItems[chKundePLZ.Index].Text = rd.GetString("aPLZ");
        }

        private void DisplayResultStatus(int count) {

        }

        /// <summary>
        /// Typing only reports user input; it starts no search here.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, EventArgs e) {
            this.OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Switching tabs resets the account range to the first and last account of the new tab's
        /// kind.
        /// </summary>
        public void tcFormular_SelectedIndexChanged(object sender, EventArgs e) {
            if(this.tcFormular.SelectedTab == tpKunden) {
                ucKontoVon.Konto = PersonKonto.ErstesKonto(KontoArt.Kunde);
                ucKontoBis.Konto = PersonKonto.LetztesKonto(KontoArt.Kunde);
            } else {
                ucKontoVon.Konto = PersonKonto.ErstesKonto(KontoArt.Lieferant);
                ucKontoBis.Konto = PersonKonto.LetztesKonto(KontoArt.Lieferant);
            }
        }

        /// <summary>
        /// Mixed kinds, such as a customer from and a supplier to, trigger no search.
        /// </summary>
        private void KontoVonAusgewählt(object sender, EventArgs e) {
            if (KontoVon == null || KontoBis == null) return;
            if(KontoVon.KontoArt == KontoArt.Kunde && KontoBis.KontoArt == KontoArt.Kunde) 
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Kunde);
            else if(KontoVon.KontoArt == KontoArt.Lieferant && KontoBis.KontoArt == KontoArt.Lieferant)
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Lieferant);
        }

        /// <summary>
        /// Same rule as KontoVonAusgewählt, so changing either end reruns the search.
        /// </summary>
        private void KontoBisAusgewählt(object sender, EventArgs e) {
            if (KontoVon == null || KontoBis == null) return;
            if(KontoVon.KontoArt == KontoArt.Kunde && KontoBis.KontoArt == KontoArt.Kunde) 
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Kunde);
            else if(KontoVon.KontoArt == KontoArt.Lieferant && KontoBis.KontoArt == KontoArt.Lieferant)
                SucheBeginnen(this.tbSuchText.Text, this.cobSuche.Text, GeschäftspartnerTyp.Lieferant);
        }

        /// <summary>
        /// Reruns no query; it only tells subscribers the Stichtag changed.
        /// </summary>
        private void dateAuswertung_Validated(object sender, EventArgs e) {
            if(AuswahlGeändert != null)
                this.AuswahlGeändert(this, new EventArgs());
        }

        /// <summary>
        /// Toggling the open-items filter only reports input; the new filter applies on the next
        /// search.
        /// </summary>
        private void cbAlle_CheckedChanged(object sender, EventArgs e) {
            OnBenutzereingabe(sender, e);
        }
        #endregion

        /// <summary>
        /// Backing field of DisplayMax, 5000 until set.
        /// </summary>
        private int displayMax = 5000;
    }
}
