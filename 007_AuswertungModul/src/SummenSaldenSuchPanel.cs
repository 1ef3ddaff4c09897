/*
 * Builds a trial balance (sums and balances) for general ledger accounts, customer accounts or
 * supplier accounts over a chosen range of posting periods, shows it in a list view and mirrors
 * each list entry in a DataTable. The two period pickers feed Zeitraum_AuswahlGeändert, which
 * stores both periods and the business year only when both periods lie in the same year.
 * SucheBeginnen needs a user, both periods and one checked radio button before it runs. It builds
 * a shared SQL FROM/WHERE fragment for the selected account kind, hands four derived queries to
 * ListViewFüllen, which builds one list item and one DataRow per account, and then computes
 * kind-wide totals into the public decimal fields. Results reach the host through the list view,
 * the DataSet property, those fields and the AuswahlGeändert event.
 */
namespace AuswertungModul
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
using FiBuModul.Base;
    using WindowsControlLibrary.Mandanten;

    using WindowsControlLibrary.Globalization;

    using DatabaseLibrary;
    using WindowsControlLibrary.Benutzerverwaltung;
    using FiBuModul;
    using FiBuModul.Buchungsperiode;
    using FiBuModul.FiBuEinrichtung;

    /// <summary>
    /// Panel zum Suchen von Einzelkonten mit Summen und Saldenlisten
    /// </summary>
    public class SummenSaldenSuchPanel : SuchPanel
    {
        /// <summary>
        /// Periods accepted by Zeitraum_AuswahlGeändert; they stay null until the user picks two
        /// periods of the same business year, and SucheBeginnen does nothing while either is null.
        /// </summary>
        private BuchungPeriode periodeVon;
        private BuchungPeriode periodeBis;
        /// <summary>
        /// Business year of periodeVon, assigned together with the two periods; its JahrTyp selects
        /// which carry-forward column the queries read.
        /// </summary>
        private GeschaeftsJahr jahr;
        /// <summary>
        /// Shared FROM/JOIN/WHERE fragment built anew per search; the customer and supplier
        /// branches later overwrite it with their carry-forward total query.
        /// </summary>
        private string query;
        /// <summary>
        /// Text result of the carry-forward total query in the customer and supplier branches; the
        /// general ledger branch uses a local bool of the same name instead.
        /// </summary>
        private string result;
        /// <summary>
        /// Rebuilt at the start of each search; ListViewFüllen adds dt to ds once all of its rows
        /// are complete.
        /// </summary>
        private System.Data.DataSet ds;
        private System.Data.DataTable dt;
        /// <summary>
        /// Row currently being filled by ListViewFüllen, added to dt at the end of each account's
        /// pass.
        /// </summary>
        private System.Data.DataRow row;
        /// <summary>
        /// Wait window shown while SucheBeginnen runs; ListViewFüllen advances its progress bar
        /// once per account, and the finally block closes it.
        /// </summary>
        private warteWin wawi;

        /// <summary>
        /// Debit (Soll) and credit (Haben) turnovers per account class, filled only by a general
        /// ledger search; classes 5 and 6 have no fields. None of these public fields is reset
        /// before a search, so values from an earlier run of another kind remain until that kind is
        /// searched again.
        /// </summary>
        public decimal AnlageuKapitalSoll;
        public decimal AnlageuKapitalHaben;
        public decimal FinanzuPrivatSoll;
        public decimal FinanzuPrivatHaben;
        public decimal AbgrenzgSoll;
        public decimal AbgrenzgHaben;
        public decimal WareneingangSoll;
        public decimal WareneingangHaben;
        public decimal BetriebAufwSoll;
        public decimal BetriebAufwHaben;
        public decimal ErzeugnisseSoll;
        public decimal ErzeugnisseHaben;
        public decimal ErlöseSoll;
        public decimal ErlöseHaben;
        public decimal VortragskontenSoll;
        public decimal VortragskontenHaben;
        /// <summary>
        /// Carry-forward per class and the resulting class balance, computed as Vortrag + Haben -
        /// Soll, so a negative value means a debit balance.
        /// </summary>
        public decimal Vortrag0;
        public decimal Vortrag1;
        public decimal Vortrag2;
        public decimal Vortrag3;
        public decimal Vortrag4;
        public decimal Vortrag7;
        public decimal Vortrag8;
        public decimal Vortrag9;
        public decimal Saldo0;
        public decimal Saldo1;
        public decimal Saldo2;
        public decimal Saldo3;
        public decimal Saldo4;
        public decimal Saldo7;
        public decimal Saldo8;
        public decimal Saldo9;
        /// <summary>
        /// Sums over the eight classes that have fields.
        /// </summary>
        public decimal GesamtVortrag;
        public decimal GesamtSoll;
        public decimal GesamtHaben;
        public decimal SaldoGesamt1;
        /// <summary>
        /// Totals for the customer and supplier searches, computed in their branches with the same
        /// Vortrag + Haben - Soll rule as the class balances.
        /// </summary>
        public decimal UmsatzSollKunden;
        public decimal UmsatzHabenKunden;
        public decimal SaldoKunden;
        public decimal VortragKunden;
        public decimal UmsatzSollLieferanten;
        public decimal UmsatzHabenLieferanten;
        public decimal SaldoLieferanten;
        public decimal VortragLieferanten;

        // Event wird ausgelöst, wenn die Auswahl im Suchfeld(er) geändert wird
        public event System.EventHandler AuswahlGeändert;

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoLabel laStatus;
        private Panel panel1;
        private TabPage tabJahre;
        private FenvitoLabel label7;
        private BuchPeriodePicker ucZeitraumBis;
        private BuchPeriodePicker ucZeitraumVon;
        private FenvitoLabel label3;
        private FenvitoLabel label2;
        public GroupBox gbSuche;
        private Button buErweitern;
        private WindowsControlLibrary.FocusableGroupBox fgbListe;
        private WindowsControlLibrary.FenvitoListView lvSummenSaldenListView;
        private ColumnHeader chKontoNr;
        private ColumnHeader chKontoBez;
        private ColumnHeader chltzBuchung;
        private ColumnHeader chSaldovortragSoll;
        private ColumnHeader chSaldovortragHaben;
        private ColumnHeader chSumSoll;
        private ColumnHeader chSumHaben;
        private ColumnHeader chSumSollJahr;
        private ColumnHeader chSumHabenJahr;
        private ColumnHeader chSaldoSoll;
        private ColumnHeader chSaldoHaben;
        private GroupBox gbGeschäftsjahre;
        private FenvitoRadioButton raSachkonten;
        private FenvitoRadioButton raKunden;
        private FenvitoRadioButton raLieferanten;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;

        /// <summary>
        /// Der Konstruktor der Klasse initialisiert die Komponenten des Suchpanel
        /// </summary>
        public SummenSaldenSuchPanel()
        {
            // Controls must exist before the column types and picker handlers are set below; the
            // column types follow the designer column order: number for Konto, text for
            // Bezeichnung, date for the last booking and currency for the eight amount columns.
            this.InitializeComponent();

            // Deaktiviert den Button zum Erweitern der Suche
            Extended = false;

            // Setzt die Spaltentypen
            SummenSaldenListView.SetColumnTypes(new FenvitoColumnTypes[] {
                FenvitoColumnTypes.Zahl, 
                FenvitoColumnTypes.Text, 
                FenvitoColumnTypes.Datum, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung, 
                FenvitoColumnTypes.Währung
                });

            // Zeitraum Event Handler initialisieren

            ucZeitraumVon.AuswahlGeändert += new EventHandler(this.Zeitraum_AuswahlGeändert);
            // Both pickers share one handler, which waits until both hold a period.
            ucZeitraumBis.AuswahlGeändert += new EventHandler(this.Zeitraum_AuswahlGeändert);
        }
 
        /// <summary>
        /// The getter returns User.Current, not the value stored by the setter; the setter stores
        /// the user in the base field that the guards in this class check, takes its database
        /// connection for every query here and passes the user on to both period pickers.
        /// </summary>
        public override User User
        {
            get
            {
                return User.Current;
            }
            set
            {
                user = value;

                // A null user is stored as well but leaves dbConn and the pickers unchanged.
                if (value != null)
                {
                    dbConn = value.Datenbankverbindung;
                    ucZeitraumVon.User = user;
                    ucZeitraumBis.User = user;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gibt wahr zurück wenn Sachkonten aufgelistet werden sollen
        /// </summary>
        public bool Sachkonten
        {
            get
            {
                // Only one radio button can be checked at a time, so at most one of Sachkonten,
                // Kunden and Lieferanten is true.
                return raSachkonten.Checked;
            }
        }

        /// <summary>
        /// Gibt wahr zurück wenn Kunden aufgelistet werden sollen
        /// </summary>
        public bool Kunden
        {
            get
            {
                return raKunden.Checked;
            }
        }

        /// <summary>
        /// Gibt wahr zurück wenn Lieferanten aufgelistet werden sollen
        /// </summary>
        public bool Lieferanten
        {
            get
            {
                return raLieferanten.Checked;
            }
        }
        /// <summary>
        /// Null until Zeitraum_AuswahlGeändert accepts a pair of periods; SucheBeginnen reads its
        /// JahrTyp once both periods are set, which holds because the handler assigns jahr right
        /// after them.
        /// </summary>
        public GeschaeftsJahr Jahr
        {
            get
            {
                return jahr;
            }
        }
        /// <summary>
        /// Das BuchPeriodePicker für die PeriodeVon
        /// </summary>
        public BuchPeriodePicker PeriodeVon
        {
            // Exposes the picker itself, not the stored periodeVon; its BuchPeriode may differ
            // from the stored value while a pick is incomplete or rejected.
            get
            {
                return ucZeitraumVon;
            }
        }

        /// <summary>
        /// Das BuchPeriodePicker für die PeriodeBis
        /// </summary>
        public BuchPeriodePicker PeriodeBis
        {
            get
            {
                return ucZeitraumBis;
            }
        }

        /// <summary>
        /// Die gefundene(n) Personenkonto(konten) mit Summen und Saldenlisten
        /// </summary>

        public WindowsControlLibrary.FenvitoListView SummenSaldenListView
        {
            get
            {
                return this.lvSummenSaldenListView;
            }
        }

        /// <summary>
        /// Gibt die Anzahl der Personenkontoen mit den Summen und Saldenlisten an, die angezeigt werden.
        /// </summary>
        private int displayMax = 5000;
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

        /// <summary>
        /// Holds the table "SummenSaldenlistenSK", whose rows parallel the list items with
        /// unformatted values; null before the first search, and without a table when the search
        /// stopped before ListViewFüllen or the account query returned null.
        /// </summary>
        public System.Data.DataSet DataSet
        {
            get
            {
                return this.ds;
            }
        }

        #endregion

        #region Overrides


        /// <summary>
        /// The panel's only list, reported to the base class as the active one.
        /// </summary>
        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                return SummenSaldenListView;
            }
        }

        /// <summary>
        /// Focus starts on the Von period picker.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.ucZeitraumVon.Focus();
        }

        public override void Listenwechsel()
        {
        }

        /// <summary>
        /// Startet die Suche
        /// </summary>
        public override void SucheBeginnen()
        {
            // Without a user or both periods there is nothing to query; the list keeps its
            // previous contents in this case.
            if (this.user == null || this.periodeVon == null || this.periodeBis == null)
            {
                return;
            }

            // One of the three radio buttons must be checked; the designer checks none, so the
            // first search waits for a choice.
            if (raLieferanten.Checked == false && raSachkonten.Checked == false && raKunden.Checked == false)
            {
                return;
            }

            // A new DataSet and table per search, so the object returned by DataSet after an
            // earlier search is left as it was.
            ds = new System.Data.DataSet("SummenSaldenlistenSK");
            dt = new System.Data.DataTable("SummenSaldenlistenSK");

            dt.Columns.Add("Konto", typeof(int));
            dt.Columns.Add("Bezeichnung", typeof(string));
            dt.Columns.Add("LtzBuchung", typeof(System.DateTime));
            dt.Columns.Add("SVSoll", typeof(decimal));
            dt.Columns.Add("SVHaben", typeof(decimal));
            dt.Columns.Add("Soll", typeof(decimal));
            dt.Columns.Add("Haben", typeof(decimal));
            dt.Columns.Add("JVZSoll", typeof(decimal));
            dt.Columns.Add("JVZHaben", typeof(decimal));
            dt.Columns.Add("SaldoSoll", typeof(decimal));
            dt.Columns.Add("SaldoHaben", typeof(decimal));
            // Klasse is derived per row from the account number in ListViewFüllen.
            dt.Columns.Add("Klasse", typeof(int));

            // Items are collected here and added to the list view in one batch after all queries.
            List<ListViewItem> lliList = new List<ListViewItem>(10000);
            // Cleared before the queries, so a search that stops at the JahrTyp check below leaves
            // an empty list.
            this.lvSummenSaldenListView.Items.Clear();

            // Parameters are loaded for the user first; the parameterless GetFibuParameter calls
            // that follow, here for the SKR and in ListViewFüllen for the account number length,
            // come after it.
            FiBuParameter.GetFibuParameter(user, false);
            // The SKR ID restricts every general ledger query to the accounts of this chart.
            int skrNummer = FiBuParameter.GetFibuParameter().SKR.ID;
            // The setup's AuswertungsBereich decides which bookings the stapel filter below keeps,
            // and its name is shown in the status label.
            AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(user);

            laStatus.Text = Sprachtools.Translate("Auswertungsbereich : {0}", einrichtung.AuswertungsBereich.Bezeichnung);

            // Cursor auf Warten setzen
            Cursor zlCursor = this.Cursor;
            
            // The cursor is saved before the try, so finally can restore it on every exit path.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                wawi = new warteWin("Die Daten werden geladen ...");
                wawi.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
                wawi.timer1.Interval = 333;
                wawi.timer1.Start();
                wawi.Show();
                // DoEvents lets the wait window paint before the blocking queries start.
                System.Windows.Forms.Application.DoEvents();

                // hier wird die Abhängikeit von aktuellen bzw. vorjahren behandelt
                string BuchfelderSelect;
                // Chooses the carry-forward column for the current year, the previous year or the
                // year before it; any other JahrTyp returns below, and finally still closes the
                // wait window and restores the cursor.
                if (this.jahr.JahrTyp == JahrTyp.Aktuell)
                {
                    BuchfelderSelect = "fpVortrag";
                }
                else if (this.jahr.JahrTyp == JahrTyp.Vorjahr)
                {
                    BuchfelderSelect = "fpVortragVorjahr";
                }
                else if (this.jahr.JahrTyp == JahrTyp.Vorvorjahr)
                {
                    BuchfelderSelect = "fpVortrag2Vorjahr";
                }
                else
                    return;

                // Example: for the current year this yields "(IFNULL(fpVortrag,0)) AS Vortrag", so
                // a missing carry-forward reads as 0 and ListViewFüllen finds it under the name
                // Vortrag; prefixed with SUM it also serves the class and partner carry-forward
                // totals.
                BuchfelderSelect = "(IFNULL(" + BuchfelderSelect + ",0)) AS Vortrag";

                string PeriodenBedingung;
                // Period filter independent of pick order: Von 14 and Bis 12 give "BETWEEN 12 AND
                // 14", equal IDs give a plain equality. It is appended only to the period-sum
                // query qr4.
                if (this.periodeVon.ID > this.periodeBis.ID)
                {
                    PeriodenBedingung = " AND b.PeriodeID BETWEEN " + this.periodeBis.ID + " AND " + this.periodeVon.ID;
                }
                else if (this.periodeVon.ID < this.periodeBis.ID)
                {
                    PeriodenBedingung = " AND b.PeriodeID BETWEEN " + this.periodeVon.ID + " AND " + this.periodeBis.ID;
                }
                else
                {
                    PeriodenBedingung = " AND b.PeriodeID = " + this.periodeVon.ID;
                }

                // SUMMENSALDENLISTEN
                if (this.raSachkonten.Checked)
                {
                    // Shared fragment for general ledger accounts of the current SKR, joining each
                    // booking entry to its booking and period; only entries whose eKontoArtKonto
                    // marks a general ledger account count.
                    query = " FROM buchungsvorgang bv JOIN Sachkonto s ON bv.Konto = s.Nummer JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID = bp.periodeID WHERE s.SKRNummer = " + skrNummer + " AND bv.eKontoArtKonto = " + KontoArt.Sachkonto.ID;

                    // The upper bound and the year bound both come from the period with the larger
                    // ID, so the cumulative queries cover bookings with JahrID at or above that
                    // year and PeriodeID up to the later period, whichever way round the periods
                    // were picked.
                    if (this.periodeVon.ID > this.periodeBis.ID)
                    {
                        query += " AND bp.JahrID >= " + this.periodeVon.JahrID + " AND b.PeriodeID <= " + this.periodeVon.ID;
                    }
                    else
                    {
                        query += " AND bp.JahrID >= " + this.periodeBis.JahrID + " AND b.PeriodeID <= " + this.periodeBis.ID;
                    }

                    // Journal keeps bookings with eStapelKennzeichen 1, Stapel those with 0; any
                    // other range adds no filter.
                    if (einrichtung.AuswertungsBereich == AuswertungsBereich.Journal)
                        query += " AND b.eStapelKennzeichen = 1";
                    else if (einrichtung.AuswertungsBereich == AuswertungsBereich.Stapel)
                        query += " AND b.eStapelKennzeichen = 0";

                    // im ersten Aufruf alle Sachkonten ermitteln
                    string qr1 =
                    "SELECT s.Nummer " + query + " GROUP BY s.Nummer ORDER BY s.Nummer";

                    // und in einer Schleife nach den restlichen Werten suchen
                    string qr2 =
                    "SELECT s.Nummer AS Nummer, s.aBezeichnung AS Bezeichnung, KontoKlasse, " + BuchfelderSelect + " FROM sachkonto s WHERE s.SKRNummer = " + skrNummer + " AND s.Nummer = ";

                    //			         Summe
                    string qr3 =
                    "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben" + query + " AND s.Nummer = ";
 
                    //							 Summe Jahr
                    string qr4 =
                    "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben, MAX(b.dateBelegDatum) AS MaxDatum" + query + PeriodenBedingung + " AND s.Nummer = ";
                    // qr1 lists each account number with a matching booking once, ascending; qr2,
                    // qr3 and qr4 end in "s.Nummer = " so ListViewFüllen can append one number,
                    // and qr5 closes qr3 and qr4 after the eHerkunft filter is added.
                    string qr5 = " GROUP by s.Nummer ";
                    
                    // qr3, the cumulative sum without period filter, fills the year columns; qr4,
                    // restricted by PeriodenBedingung and carrying MaxDatum, fills the period and
                    // last-booking columns.
                    ListViewFüllen(lliList, qr1, qr2, qr3, qr4, qr5);

                    #region Summen und Saldenliste für Kontenklassen

                    // Class totals over the same fragment without period filter, leaving out
                    // bookings with eHerkunft 4 as the per-account queries do; column 1 is the
                    // debit sum and column 2 the credit sum.
                    FenvitoDataTable tbl = new FenvitoDataTable(dbConn, "SELECT KontoKlasse,SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + 
                                  4 + " GROUP BY KontoKlasse");
                    // When Locate finds the class, the following GetDecimal calls read that
                    // class's sums; a class without bookings contributes 0 to both sides.
                    bool result = tbl.Locate("KontoKlasse", "0");
                    AnlageuKapitalSoll = result ? tbl.GetDecimal(1):0;
                    AnlageuKapitalHaben = result ? tbl.GetDecimal(2):0;

                    result = tbl.Locate("KontoKlasse", "1");
                    FinanzuPrivatSoll = result ? tbl.GetDecimal(1) : 0;
                    FinanzuPrivatHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "2");
                    AbgrenzgSoll = result ? tbl.GetDecimal(1) : 0;
                    AbgrenzgHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "3");
                    WareneingangSoll = result ? tbl.GetDecimal(1) : 0;
                    WareneingangHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "4");
                    BetriebAufwSoll = result ? tbl.GetDecimal(1) : 0;
                    BetriebAufwHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "7");
                    ErzeugnisseSoll = result ? tbl.GetDecimal(1) : 0;
                    ErzeugnisseHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "8");
                    ErlöseSoll = result ? tbl.GetDecimal(1) : 0;
                    ErlöseHaben = result ? tbl.GetDecimal(2) : 0;

                    result = tbl.Locate("KontoKlasse", "9");
                    VortragskontenSoll = result ? tbl.GetDecimal(1) : 0;
                    VortragskontenHaben = result ? tbl.GetDecimal(2) : 0;

                    // Vortrag der Sachkonten im ausgewählten Jahr nach Kontenklasse ermitteln

                    tbl = new FenvitoDataTable(dbConn, "SELECT KontoKlasse,SUM" + BuchfelderSelect + " FROM sachkonto s WHERE s.SKRNummer = " + skrNummer + " GROUP BY KontoKlasse");

					// The carry-forward per class is summed over every general ledger account of
					// the SKR, including accounts without bookings that the list leaves out.
					Vortrag0 = tbl.Locate("KontoKlasse", "0") ? tbl.GetDecimal(1) : 0;
					// Example: Vortrag0 -500, debit 200 and credit 50 give Saldo0 = -500 + 50 -
					// 200 = -650, a debit balance of 650.
					Saldo0 = Vortrag0 + (AnlageuKapitalHaben - AnlageuKapitalSoll);

					Vortrag1 = tbl.Locate("KontoKlasse", "1") ? tbl.GetDecimal(1) : 0;
					Saldo1 = Vortrag1 + (FinanzuPrivatHaben - FinanzuPrivatSoll);

					Vortrag2 = tbl.Locate("KontoKlasse", "2") ? tbl.GetDecimal(1) : 0;
					Saldo2 = Vortrag2 + (AbgrenzgHaben - AbgrenzgSoll);

					Vortrag3 = tbl.Locate("KontoKlasse", "3") ? tbl.GetDecimal(1) : 0;
					Saldo3 = Vortrag3 + (WareneingangHaben - WareneingangSoll);

					Vortrag4 = tbl.Locate("KontoKlasse", "4") ? tbl.GetDecimal(1) : 0;
					Saldo4 = Vortrag4 + (BetriebAufwHaben - BetriebAufwSoll);

					Vortrag7 = tbl.Locate("KontoKlasse", "7") ? tbl.GetDecimal(1) : 0;
					Saldo7 = Vortrag7 + (ErzeugnisseHaben - ErzeugnisseSoll);

					Vortrag8 = tbl.Locate("KontoKlasse", "8") ? tbl.GetDecimal(1) : 0;
					Saldo8 = Vortrag8 + (ErlöseHaben - ErlöseSoll);

					Vortrag9 = tbl.Locate("KontoKlasse", "9") ? tbl.GetDecimal(1) : 0;
					Saldo9 = Vortrag9 + (VortragskontenHaben - VortragskontenSoll);

					// Only classes 0 to 4 and 7 to 9 enter the totals; the sums of classes 5 and 6
					// are returned by the queries but not read.
					GesamtVortrag = Vortrag0 + Vortrag1 + Vortrag2 + Vortrag3 + Vortrag4 + Vortrag7 + Vortrag8 + Vortrag9;

					GesamtSoll = AnlageuKapitalSoll + FinanzuPrivatSoll + AbgrenzgSoll + WareneingangSoll + BetriebAufwSoll + ErzeugnisseSoll + ErlöseSoll + VortragskontenSoll;
					GesamtHaben = AnlageuKapitalHaben + FinanzuPrivatHaben + AbgrenzgHaben + WareneingangHaben + BetriebAufwHaben + ErzeugnisseHaben + ErlöseHaben + VortragskontenHaben;
					// Equals GesamtVortrag + GesamtHaben - GesamtSoll, since each class balance
					// follows that rule.
					SaldoGesamt1 = Saldo0 + Saldo1 + Saldo2 + Saldo3 + Saldo4 + Saldo7 + Saldo8 + Saldo9;

					#endregion
                }
                else if (this.raKunden.Checked)
                {
                    // Customer accounts: booking entries are matched to kunden by number and
                    // limited to those whose eKontoArtKonto marks a customer account; the rest
                    // mirrors the general ledger branch, without the SKR filter.
                    query = " FROM buchungsvorgang bv JOIN kunden k ON bv.Konto = k.Nummer JOIN personenkonto p ON k.KontoID = p.PersonenKontoID JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID = bp.periodeID WHERE bv.eKontoArtKonto = " + KontoArt.Kunde.ID;

					if (this.periodeVon.ID > this.periodeBis.ID)
					{
						query += " AND bp.JahrID >=" + this.periodeVon.JahrID + " AND b.PeriodeID <=" + this.periodeVon.ID;
					}
					else
					{
						query += " AND bp.JahrID >=" + this.periodeBis.JahrID + " AND b.PeriodeID <=" + this.periodeBis.ID;
					}

					if (einrichtung.AuswertungsBereich == AuswertungsBereich.Journal)
						query += " AND b.eStapelKennzeichen = 1";
					else if (einrichtung.AuswertungsBereich == AuswertungsBereich.Stapel)
						query += " AND b.eStapelKennzeichen = 0";

					// im ersten Aufruf alle Kunden ermitteln
					string qr1 =
					"SELECT k.Nummer " + query + " GROUP BY k.Nummer ORDER BY k.Nummer";

					// und in einer Schleife nach den restlichen Werten suchen
					string qr2 =
					"SELECT k.Nummer AS Nummer, CONCAT(k.aFirm1,' ',k.aFirm2) AS Bezeichnung, " + BuchfelderSelect + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.Nummer = ";

					//			         Summe
					string qr3 =
					"SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben " + query + " AND k.Nummer = ";

					//							 Summe Jahr
					string qr4 =
					"SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben,MAX(b.dateBelegDatum) AS MaxDatum " + query + PeriodenBedingung + " AND k.Nummer =";
					// qr2 here builds the name from aFirm1 and aFirm2 joined by a space; qr1, qr3
					// and qr4 follow the general ledger pattern with k.Nummer.
					string qr5 = " GROUP BY k.Nummer ";

					ListViewFüllen(lliList, qr1, qr2, qr3, qr4, qr5);

                    #region Summen und Saldenliste für Kunden
                    // One row of debit and credit totals over all customer bookings of the
                    // fragment, without period filter and without eHerkunft 4.
                    IList objs = dbConn.getSingleRow_Raw("SELECT SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + 
                        4);
                    // A null row gives 0 on both sides.
                    UmsatzSollKunden = objs != null ? Convert.ToDecimal(objs[0]) : 0;
                    UmsatzHabenKunden = objs != null ? Convert.ToDecimal(objs[1]) : 0;

                    // Vortrag der Kunden im ausgewählten Jahr
                    this.query = "SELECT SUM" + BuchfelderSelect + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.eTyp =" + GeschäftspartnerTyp.Kunde.ID;

                    // The query sums the carry-forward over every partner of eTyp Kunde, not only
                    // those listed; a null text gives 0, otherwise Decimal.Parse reads it with the
                    // current culture.
                    result = this.dbConn.gettext(query);
                    VortragKunden = result != null ? Decimal.Parse(result) : 0;

                    // Same sign rule as the class balances: negative means a debit balance.
                    SaldoKunden = VortragKunden + (UmsatzHabenKunden - UmsatzSollKunden);

                    #endregion
                }
                else if (this.raLieferanten.Checked)
                {
                    // Suppliers are read from the same kunden and personenkonto tables as
                    // customers; only the eKontoArtKonto value here and the eTyp value in the
                    // carry-forward query differ.
                    query = " FROM buchungsvorgang bv JOIN kunden k ON bv.Konto = k.Nummer JOIN personenkonto p ON k.KontoID = p.PersonenKontoID JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp on b.PeriodeID = bp.periodeID WHERE bv.eKontoArtKonto = " + KontoArt.Lieferant.ID;

                    if (this.periodeVon.ID > this.periodeBis.ID)
                    {
                        query += " AND bp.JahrID >=" + this.periodeVon.JahrID + " AND b.PeriodeID <=" + this.periodeVon.ID;
                    }
                    else
                    {
                        query += " AND bp.JahrID >=" + this.periodeBis.JahrID + " AND b.PeriodeID <=" + this.periodeBis.ID;

                    }

                    if (einrichtung.AuswertungsBereich == AuswertungsBereich.Journal)
                        query += " AND b.eStapelKennzeichen = 1";
                    else if (einrichtung.AuswertungsBereich == AuswertungsBereich.Stapel)
                        query += " AND b.eStapelKennzeichen = 0";

                    // im ersten Aufruf alle Lieferanten ermitteln
                    string qr1 =
                     "SELECT k.Nummer " + query + " GROUP BY k.Nummer ORDER BY k.Nummer";

                    // und in einer Schleife nach den restlichen Werten suchen
                    string qr2 =
                     "SELECT k.Nummer AS Nummer,CONCAT(k.aFirm1,' ',  k.aFirm2) AS Bezeichnung, " + BuchfelderSelect + " FROM kunden k JOIN personenkonto p ON k.KontoID = p.PersonenKontoID WHERE k.Nummer = ";

                    //			         Summe
                    string qr3 =
                     "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben " + query + " AND k.Nummer = ";
 
                    //							 Summe Jahr
                    string qr4 =
                     "SELECT SUM(fpUmsatzSoll) AS fpUmsatzSoll,SUM(fpUmsatzHaben) AS fpUmsatzHaben,MAX(b.dateBelegDatum) AS MaxDatum " + query + PeriodenBedingung + " AND k.Nummer =";
                    string qr5 = " GROUP BY k.Nummer ";
                    
                    ListViewFüllen(lliList, qr1, qr2, qr3, qr4, qr5);

                    #region Summen und Saldenliste für Lieferant

                    // Totals for all supplier bookings of the fragment, again without period
                    // filter and without eHerkunft 4.
                    IList objs = dbConn.getSingleRow_Raw("SELECT SUM(bv.fpUmsatzSoll),SUM(bv.fpUmsatzHaben)" + query + " AND b.eHerkunft <> " + 
                        4);
                    UmsatzSollLieferanten = objs != null ? Convert.ToDecimal(objs[0]) : 0;
                    UmsatzHabenLieferanten = objs != null ? Convert.ToDecimal(objs[1]) : 0;

                    // Vortrag der Lieferanten im ausgewählten Jahr
                    this.query = "SELECT SUM" + BuchfelderSelect + " FROM kunden k JOIN personenkonto p on k.KontoID = p.PersonenKontoID WHERE k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID;

                    // Carry-forward over every partner of eTyp Lieferant, parsed like the customer
                    // total.
                    result = this.dbConn.gettext(query);
                    VortragLieferanten = result != null ? Decimal.Parse(result) : 0;

                    SaldoLieferanten = VortragLieferanten + (UmsatzHabenLieferanten - UmsatzSollLieferanten);

                    #endregion
                }

                // BeginUpdate, one AddRange and EndUpdate keep the list from redrawing for each
                // item.
                lvSummenSaldenListView.BeginUpdate();
                lvSummenSaldenListView.Items.AddRange(lliList.ToArray());
                lvSummenSaldenListView.EndUpdate();

                // Suchergebnisanzeige
                DisplayResultStatus(tbSearchResult, this.lvSummenSaldenListView.Items.Count);

                // Event AuswahlGeändert auslösen
                if (this.AuswahlGeändert != null)
                    this.AuswahlGeändert(this, new System.EventArgs());

            }
            catch (ApplicationException)
            {
                // Only an ApplicationException is replaced, by a generic translated message
                // without the original text; other exceptions pass through unchanged, and finally
                // runs in both cases.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
            }
            finally
            {
                // Reached on success, early return and exceptions alike; bDenyClosing is reset
                // before Close is called on the wait window.
                if (wawi != null)
                {
                    wawi.bDenyClosing = false;
                    wawi.Close();
                }

                this.Cursor = zlCursor;
            }
        }
        /// <summary>
        /// For each account number returned by read, runs read1 for number, name and carry-forward,
        /// read2 for the cumulative sums and read3 for the period sums and last booking, then adds
        /// one list item and one DataRow. read2 and read3 get the number, the eHerkunft filter and
        /// group appended in that order, so their text must end right before the account number.
        /// The balance starts at the carry-forward and adds credit minus debit of the cumulative
        /// sums.
        /// </summary>
        private void ListViewFüllen(List<ListViewItem> list, string read, string read1, string read2, string read3, string group)
        {
            // A null result ends the method before dt is added to ds.
            IList objs = 	dbConn.getSingleColumn(read); 
			if (objs == null)
				return;

            // Each value is taken as a string; null entries are skipped and produce no item.
            foreach (string Nummer in objs)
            {
                if (Nummer != null)
                {
                    decimal zlVortrag;

                   // One empty slot per column, so each subitem can be set through its header's
                   // Index, which stays the collection position even when the user reorders
                   // columns.
                   ListViewItem li = new ListViewItem(new string[lvSummenSaldenListView.Columns.Count]);

                   // hier wird pro Konto die Zeile gebaut 
                   using (IDataReaderEx dr2 = dbConn.getResultReaderEx(read1 + Nummer))
                    {
                       // The bar restarts at 0 after reaching Maximum, so it cycles instead of
                       // tracking total progress.
                       if (wawi != null)
                       {
                           if (wawi.progressBar1.Value == wawi.progressBar1.Maximum)
                           {
                               wawi.progressBar1.Value = 0;
                            }
                            else
                            {
                                wawi.progressBar1.Value += 1;
                            }
                        }

                        // Zero defaults keep every amount column filled even when a query returns
                        // no row; Konto starts as the raw number in case read1 finds nothing.
                        row = dt.NewRow();
                        row["SVSoll"] = 0.00m;
                        row["SVHaben"] = 0.00m;
                        row["Soll"] = 0.00m;
                        row["Haben"] = 0.00m;
                        row["JVZSoll"] = 0.00m;
                        row["JVZHaben"] = 0.00m;
                        row["SaldoSoll"] = 0.00m;
                        row["SaldoHaben"] = 0.00m;
                        row["Klasse"] = 0;
                        row["Konto"] = Nummer;
                        row["Bezeichnung"] = "";

                        // Without a master row the item keeps an empty number and name and the
                        // carry-forward counts as 0.
                        if (dr2.Read())
                        {
                            // Konto is replaced by the typed number and Bezeichnung by the name
                            // that read1 returned.
                            row["Konto"] = dr2.GetInt32("Nummer");
                            row["Bezeichnung"] = dr2.GetString("Bezeichnung");

                            // Kontoklasse ermitteln
                            // Konten mit weniger Stellen als die eingestellten Kontonummern gehören zur Klasse 0
                            int iNummern = FiBuParameter.GetFibuParameter().Kontonummern.ID;
                            // Accounts with fewer digits than the configured length go to class 0,
                            // the rest take their first digit. Example with length 4: 10^3 = 1000,
                            // so 800 is class 0 and 4400 class 4. This Klasse only goes to the
                            // DataRow; the class totals in SucheBeginnen group by the KontoKlasse
                            // column instead.
                            if (dr2.GetInt32("Nummer") < Math.Pow(10, (iNummern -1)))
                                row["Klasse"] = 0;
                            else
                                row["Klasse"] = int.Parse(dr2.GetString("Nummer").Substring(0, 1));

                            li.SubItems[chKontoNr.Index].Text = dr2.GetInt32("Nummer").ToString();
                            li.SubItems[chKontoBez.Index].Text = dr2.GetString("Bezeichnung");
                            zlVortrag = dr2.GetDecimal("Vortrag");
                        }
                        else
                            zlVortrag = 0m;

                        // A negative carry-forward is a debit: -1234.5 shows its absolute value
                        // formatted with "n2" (two decimals, group separators of the current
                        // culture) in SV Soll and leaves SV Haben empty; a positive one goes to SV
                        // Haben, and zero leaves both empty and the row at its zero defaults.
                        if (zlVortrag < 0)
                        {
                            li.SubItems[chSaldovortragSoll.Index].Text = Math.Abs(zlVortrag).ToString("n2");
                            li.SubItems[chSaldovortragHaben.Index].Text = "";
                            row["SVSoll"] = Math.Abs(zlVortrag);
                        }

                        else if (zlVortrag > 0)
                        {
                            li.SubItems[chSaldovortragSoll.Index].Text = "";
                            li.SubItems[chSaldovortragHaben.Index].Text = Math.Abs(zlVortrag).ToString("n2");
                            row["SVHaben"] = Math.Abs(zlVortrag);
                        }

                        else
                        {
                            li.SubItems[chSaldovortragSoll.Index].Text = "";
                            li.SubItems[chSaldovortragHaben.Index].Text = "";
                        }

                        // hier wird summenmäßig aufsummiert
                        using (IDataReaderEx jvzr = dbConn.getResultReaderEx(read2 + Nummer + " AND b.eHerkunft <> " + 4 + group))
                        {
                            // Only when the cumulative query returns a row are the year columns
                            // set and the period query run; otherwise the balance equals the
                            // carry-forward.
                            if (jvzr.Read())
                            {
                                li.SubItems[chSumSollJahr.Index].Text = jvzr.GetDecimal("fpUmsatzSoll").ToString("n2");
                                li.SubItems[chSumHabenJahr.Index].Text = jvzr.GetDecimal("fpUmsatzHaben").ToString("n2");
                                // Turns zlVortrag into the closing balance: carry-forward plus
                                // credit minus debit of the cumulative sums.
                                zlVortrag += jvzr.GetDecimal("fpUmsatzHaben") - jvzr.GetDecimal("fpUmsatzSoll");
                                row["JVZSoll"] = jvzr.GetDecimal("fpUmsatzSoll");
                                row["JVZHaben"] = jvzr.GetDecimal("fpUmsatzHaben");

                                // hier werden letzte Buchung und Summen des Zeitraums ergänzt
                                using (IDataReaderEx sdr = dbConn.getResultReaderEx(read3 + Nummer + " AND b.eHerkunft <> " + 4 + group))
                                {
                                    // Period sums and MaxDatum come from qr4 and cover only the
                                    // picked range; without a row those columns stay empty and the
                                    // DataRow keeps zero and no date.
                                    if (sdr.Read())
                                    {
                                        li.SubItems[chltzBuchung.Index].Text = sdr.GetDateTime("MaxDatum").ToShortDateString();
                                        li.SubItems[chSumSoll.Index].Text = sdr.GetDecimal("fpUmsatzSoll").ToString("n2");
                                        li.SubItems[chSumHaben.Index].Text = sdr.GetDecimal("fpUmsatzHaben").ToString("n2");
                                        row["Soll"] = sdr.GetDecimal("fpUmsatzSoll");
                                        row["Haben"] = sdr.GetDecimal("fpUmsatzHaben");
                                        // Only the date part is stored, matching the short date
                                        // shown in the list.
                                        row["LtzBuchung"] = sdr.GetDateTime("MaxDatum").Date;
                                    }
                                }
                            }
                            // endif read2
                        }
                    }
                    // endif read1

                    // jetzt die Saldoberechnung
                                    
                    if (zlVortrag < 0)
                    {
                        // Example: carry-forward 300 (credit), year debit 500 and year credit 100
                        // give 300 + 100 - 500 = -100, shown as 100.00 in Saldo Soll with Saldo
                        // Haben empty.
                        li.SubItems[chSaldoSoll.Index].Text = Math.Abs(zlVortrag).ToString("n2");
                        li.SubItems[chSaldoHaben.Index].Text = "";
                        row["SaldoSoll"] = Math.Abs(zlVortrag);
                    }
                    else if (zlVortrag > 0)
                    {
                        li.SubItems[chSaldoSoll.Index].Text = "";
                        li.SubItems[chSaldoHaben.Index].Text = Math.Abs(zlVortrag).ToString("n2");
                        row["SaldoHaben"] = Math.Abs(zlVortrag);
                    }
                    else
                    {
                        li.SubItems[chSaldoSoll.Index].Text = "";
                        li.SubItems[chSaldoHaben.Index].Text = "";
                    }

                    // Item and row are appended together, so each list position matches the
                    // DataTable row index.
                    list.Add(li);
                    dt.Rows.Add(row);
 
                }
            }    
            // The table is added once per search, after all rows.
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Passes the extend button to the base class handling.
        /// </summary>
        public override void Erweitern()
        {
            OnErweitern(this.buErweitern);
        }
        #endregion

        #region Events

        /// <summary>
        /// Forwards the change only once user and both periods exist.
        /// </summary>
        private void cbSachkonten_CheckedChanged(object sender, System.EventArgs e)
        {
            // Vor Initialisierung des Moduls würden CheckBox-Events ausgelöst
            if (this.user == null || this.periodeVon == null || this.periodeBis == null)
            {
                return;
            }
            
            OnBenutzereingabe(sender, e);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }

        /// <summary>
        /// Unlike cbSachkonten_CheckedChanged, only the user is checked here and in
        /// cbLieferanten_CheckedChanged.
        /// </summary>
        private void cbKunden_CheckedChanged(object sender, System.EventArgs e)
        {
            // Vor Initialisierung des Moduls würden CheckBox-Events ausgelöst
            if (this.user == null)
            {
                return;
            }

            OnBenutzereingabe(sender, e);
        }

        private void cbLieferanten_CheckedChanged(object sender, System.EventArgs e)
        {
            // Vor Initialisierung des Moduls würden CheckBox-Events ausgelöst
            if (this.user == null)
            {
                return;
            }

            OnBenutzereingabe(sender, e);        
        }

        /// <summary>
        /// Runs for changes in either picker and stores the periods only when the pair is complete,
        /// changed and within one year.
        /// </summary>
        private void Zeitraum_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // Da es insgesamt 2 Zeitraumpicker gibt (Zeitraum Von und Zeitraum Bis) sind wir nur an 
            // Änderungen von jeweils ganzen Zeiträumen interessiert
            if (this.ucZeitraumVon.BuchPeriode == null || this.ucZeitraumBis.BuchPeriode == null)
            {
                // Nothing happens until both pickers hold a period, so picking the first one alone
                // reports no input.
                return;
            }
            // hier sind wir nur interessiert, wenn eine der Perioden sich geändert hat
            if (DatabaseLibrary.Base.DatensatzToolkit.Vergleich(this.ucZeitraumVon.BuchPeriode, this.periodeVon) && DatabaseLibrary.Base.DatensatzToolkit.Vergleich(this.ucZeitraumBis.BuchPeriode, this.periodeBis))
            {
                // Vergleich against the stored periods returns here when neither period changed.
                return;
            }

            // hier muss in das aktuell bearbeiteten Wirtschaftsjahr getestet  und 
            // sichergestellt werden, dass dessen Grenzen nicht überschritten werden
            if (this.ucZeitraumVon.BuchPeriode.JahrID != this.ucZeitraumBis.BuchPeriode.JahrID)
            {
                // Periods of different years are rejected: the stored periods stay as before and
                // focus returns to the Von picker.
                MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich"));
                this.ucZeitraumVon.Focus();

                return;
            }

            // ist ok und geht weiter
            this.periodeVon = ucZeitraumVon.BuchPeriode;
            this.periodeBis = ucZeitraumBis.BuchPeriode;

            // The year comes from periodeVon, since both periods share one JahrID at this point;
            // it is created with User.Current rather than the stored user.
            jahr = new GeschaeftsJahr(User.Current, periodeVon.JahrID);
            if (jahr.JahrTyp != JahrTyp.Kein)
            {
                // Only years with a JahrTyp other than Kein are reported as user input.
                OnBenutzereingabe(sender, e);
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur für das aktuelle Vor- und Vorvorjahr möglich"));
                ucZeitraumVon.Focus();
            }

        }

        /// <summary>
        /// Wired to all three radio buttons in InitializeComponent.
        /// </summary>
        private void raSachkonten_CheckedChanged(object sender, System.EventArgs e)
        {
            // Vor Initialisierung des Moduls würden CheckBox-Events ausgelöst
            if (this.user == null)
            {
                return;
            }
            
            // Da dieses Event für alle RadioButtons ausgelöst wird, müssen wir hier 
            // prüfen, ob wir es mit "Angeklickt" zu tun haben
            if ((sender as FenvitoRadioButton).Checked)
            {
                // Switching buttons unchecks one and checks another, raising CheckedChanged twice;
                // only the checked sender passes, so the change is reported once.
                OnBenutzereingabe(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Alle bendutzten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer
            // pass.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.raLieferanten = new WindowsControlLibrary.FenvitoRadioButton();
            this.raKunden = new WindowsControlLibrary.FenvitoRadioButton();
            this.raSachkonten = new WindowsControlLibrary.FenvitoRadioButton();
            this.laStatus = new WindowsControlLibrary.FenvitoLabel();
            this.fgbListe = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSummenSaldenListView = new WindowsControlLibrary.FenvitoListView();
            this.chKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKontoBez = new System.Windows.Forms.ColumnHeader();
            this.chltzBuchung = new System.Windows.Forms.ColumnHeader();
            this.chSaldovortragSoll = new System.Windows.Forms.ColumnHeader();
            this.chSaldovortragHaben = new System.Windows.Forms.ColumnHeader();
            this.chSumSoll = new System.Windows.Forms.ColumnHeader();
            this.chSumHaben = new System.Windows.Forms.ColumnHeader();
            this.chSumSollJahr = new System.Windows.Forms.ColumnHeader();
            this.chSumHabenJahr = new System.Windows.Forms.ColumnHeader();
            this.chSaldoSoll = new System.Windows.Forms.ColumnHeader();
            this.chSaldoHaben = new System.Windows.Forms.ColumnHeader();
            this.buErweitern = new System.Windows.Forms.Button();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitraumBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.ucZeitraumVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tabJahre = new System.Windows.Forms.TabPage();
            this.gbGeschäftsjahre = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.fgbListe.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 578);
            this.panel1.TabIndex = 18;
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.raLieferanten);
            this.gbSuche.Controls.Add(this.raKunden);
            this.gbSuche.Controls.Add(this.raSachkonten);
            this.gbSuche.Controls.Add(this.laStatus);
            this.gbSuche.Controls.Add(this.fgbListe);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.label7);
            this.gbSuche.Controls.Add(this.ucZeitraumBis);
            this.gbSuche.Controls.Add(this.ucZeitraumVon);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(360, 672);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 112);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(224, 16);
            this.tbSearchResult.TabIndex = 61;
            // 
            // raLieferanten
            // 
            this.raLieferanten.Location = new System.Drawing.Point(232, 24);
            this.raLieferanten.Name = "raLieferanten";
            this.raLieferanten.Size = new System.Drawing.Size(104, 24);
            this.raLieferanten.TabIndex = 60;
            this.raLieferanten.Text = "Lieferanten";
            this.raLieferanten.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // raKunden
            // 
            this.raKunden.Location = new System.Drawing.Point(120, 24);
            this.raKunden.Name = "raKunden";
            this.raKunden.Size = new System.Drawing.Size(104, 24);
            this.raKunden.TabIndex = 59;
            this.raKunden.Text = "Kunden";
            this.raKunden.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // raSachkonten
            // 
            this.raSachkonten.Location = new System.Drawing.Point(16, 24);
            this.raSachkonten.Name = "raSachkonten";
            this.raSachkonten.Size = new System.Drawing.Size(99, 24);
            this.raSachkonten.TabIndex = 58;
            this.raSachkonten.Text = "Sachkonten";
            this.raSachkonten.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // laStatus
            // 
            this.laStatus.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.laStatus.Location = new System.Drawing.Point(8, 88);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(328, 16);
            this.laStatus.TabIndex = 57;
            this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fgbListe
            // 
            this.fgbListe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbListe.Controls.Add(this.lvSummenSaldenListView);
            this.fgbListe.ForeColor = System.Drawing.Color.Black;
            this.fgbListe.Location = new System.Drawing.Point(0, 144);
            this.fgbListe.Name = "fgbListe";
            this.fgbListe.Size = new System.Drawing.Size(358, 432);
            this.fgbListe.TabIndex = 56;
            this.fgbListe.TabStop = false;
            this.fgbListe.Text = " Summen - und Saldenliste";
            // 
            // lvSummenSaldenListView
            // 
            this.lvSummenSaldenListView.AllowColumnReorder = true;
            this.lvSummenSaldenListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSummenSaldenListView.BackColor = System.Drawing.Color.Beige;
            this.lvSummenSaldenListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKontoNr,
            this.chKontoBez,
            this.chltzBuchung,
            this.chSaldovortragSoll,
            this.chSaldovortragHaben,
            this.chSumSoll,
            this.chSumHaben,
            this.chSumSollJahr,
            this.chSumHabenJahr,
            this.chSaldoSoll,
            this.chSaldoHaben});
            this.lvSummenSaldenListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSummenSaldenListView.FullRowSelect = true;
            this.lvSummenSaldenListView.GridLines = true;
            this.lvSummenSaldenListView.HideSelection = false;
            this.lvSummenSaldenListView.Location = new System.Drawing.Point(3, 25);
            this.lvSummenSaldenListView.Name = "lvSummenSaldenListView";
            this.lvSummenSaldenListView.Protected = true;
            this.lvSummenSaldenListView.Size = new System.Drawing.Size(352, 404);
            this.lvSummenSaldenListView.TabIndex = 15;
            this.lvSummenSaldenListView.UseCompatibleStateImageBehavior = false;
            this.lvSummenSaldenListView.View = System.Windows.Forms.View.Details;
            // 
            // chKontoNr
            // 
            this.chKontoNr.Text = "Konto";
            // 
            // chKontoBez
            // 
            this.chKontoBez.Text = "Bezeichnung";
            this.chKontoBez.Width = 190;
            // 
            // chltzBuchung
            // 
            this.chltzBuchung.Text = "Ltz.Buchung";
            this.chltzBuchung.Width = 97;
            // 
            // chSaldovortragSoll
            // 
            this.chSaldovortragSoll.Text = "SV Soll";
            this.chSaldovortragSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldovortragSoll.Width = 109;
            // 
            // chSaldovortragHaben
            // 
            this.chSaldovortragHaben.Text = "SV Haben";
            this.chSaldovortragHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldovortragHaben.Width = 50;
            // 
            // chSumSoll
            // 
            this.chSumSoll.Text = "Summe Soll ";
            this.chSumSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumSoll.Width = 104;
            // 
            // chSumHaben
            // 
            this.chSumHaben.Text = "Summe Haben ";
            this.chSumHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumHaben.Width = 65;
            // 
            // chSumSollJahr
            // 
            this.chSumSollJahr.Text = "Summe Soll Jahr";
            this.chSumSollJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumSollJahr.Width = 65;
            // 
            // chSumHabenJahr
            // 
            this.chSumHabenJahr.Text = "Summe Haben Jahr";
            this.chSumHabenJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumHabenJahr.Width = 65;
            // 
            // chSaldoSoll
            // 
            this.chSaldoSoll.Text = "Saldo Soll";
            this.chSaldoSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldoSoll.Width = 65;
            // 
            // chSaldoHaben
            // 
            this.chSaldoHaben.Text = "Saldo Haben";
            this.chSaldoHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldoHaben.Width = 65;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(240, 112);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 55;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(64, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 21);
            this.label7.TabIndex = 51;
            this.label7.Text = "von";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitraumBis
            // 
            this.ucZeitraumBis.BuchPeriode = null;
            this.ucZeitraumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitraumBis.Location = new System.Drawing.Point(232, 56);
            this.ucZeitraumBis.Name = "ucZeitraumBis";
            this.ucZeitraumBis.PeriodeID = 0;
            this.ucZeitraumBis.Protected = false;
            this.ucZeitraumBis.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumBis.TabIndex = 49;
            // 
            // ucZeitraumVon
            // 
            this.ucZeitraumVon.BuchPeriode = null;
            this.ucZeitraumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitraumVon.Location = new System.Drawing.Point(120, 56);
            this.ucZeitraumVon.Name = "ucZeitraumVon";
            this.ucZeitraumVon.PeriodeID = 0;
            this.ucZeitraumVon.Protected = false;
            this.ucZeitraumVon.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumVon.TabIndex = 48;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(208, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 21);
            this.label3.TabIndex = 43;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 21);
            this.label2.TabIndex = 42;
            this.label2.Text = "Zeitraum";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabJahre
            // 
            this.tabJahre.Location = new System.Drawing.Point(0, 0);
            this.tabJahre.Name = "tabJahre";
            this.tabJahre.Size = new System.Drawing.Size(200, 100);
            this.tabJahre.TabIndex = 0;
            // 
            // gbGeschäftsjahre
            // 
            this.gbGeschäftsjahre.Location = new System.Drawing.Point(0, 0);
            this.gbGeschäftsjahre.Name = "gbGeschäftsjahre";
            this.gbGeschäftsjahre.Size = new System.Drawing.Size(200, 100);
            this.gbGeschäftsjahre.TabIndex = 0;
            this.gbGeschäftsjahre.TabStop = false;
            // 
            // SummenSaldenSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SummenSaldenSuchPanel";
            this.Size = new System.Drawing.Size(360, 578);
            this.panel1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.fgbListe.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
	
}
