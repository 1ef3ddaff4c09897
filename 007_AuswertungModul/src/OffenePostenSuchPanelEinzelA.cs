/*
 * Lists the open items of a single customer or supplier account and shows the sum of their
 * remaining amounts. A caller sets KontoID, Einkauf, DatumBis and, optionally, the periods and the
 * evaluation date, then calls SucheBeginnen. That method reads the matching rows from the
 * database, keeps the rows whose remaining amount is not zero, replaces the whole list at once and
 * writes the total into tbOP. Listenwechsel and ActiveListView let the base search panel move the
 * focus to this panel's single list and find it there.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using FiBuModul;

using WindowsControlLibrary;

namespace AuswertungModul
{

    /// <summary>
    /// Suche nach einem einzelnen Konto
    /// </summary>
    public class OffenePostenSuchPanelEinzelA : WindowsControlLibrary.SuchPanel
    {

        /// <summary>
        /// Holds designer components; Dispose releases it only when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region constructor, dispose, Windows Form Designer - generated code

        private GroupBox gbOffenePostenEinzel;
        private GroupBox gbOP;
        private BetragAnzeigePicker tbOP;
        private ZephirLabel label26;
        private ZephirListView lvOPListView;
        private ColumnHeader chBelegNR;
        private ColumnHeader chBelDatum;
        private ColumnHeader chFoSkonto;
        private ColumnHeader chOP;
        private ColumnHeader chBuchText;
        private ColumnHeader chUrSoll;
        private ColumnHeader chUrHaben;
        private ColumnHeader chFmSkonto1;
        private ColumnHeader chFmSkonto2;
        private ColumnHeader chSkonto1;
        private ColumnHeader chSkonto2;
        private ColumnHeader chMStatus;
        private ColumnHeader chMahnstufe;
        private ColumnHeader chLtzMahn;
        private ZephirDate datumBis;

        /// <summary>
        /// Account number, compared with k.Nummer in the query rather than with a key column; a
        /// value DatensatzToolkit.IsValidID rejects makes the search return with nothing changed.
        /// </summary>
        public int KontoID = 0;

        /// <summary>Buchungsperioden der Posten von/bis (null: ohne Grenze) und Stichtag (null: heute).</summary>
        public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeVon, PeriodeBis;
        public ZephirDate Auswertungsdatum;

        /// <summary>Wahr: das Konto ist ein Lieferantenkonto (Einkauf), sonst ein Kundenkonto.</summary>
        public bool Einkauf;

        /// <summary>
        /// Benutzte Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.gbOffenePostenEinzel = new System.Windows.Forms.GroupBox();
            this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBelegNR = new System.Windows.Forms.ColumnHeader();
            this.chBelDatum = new System.Windows.Forms.ColumnHeader();
            this.chFoSkonto = new System.Windows.Forms.ColumnHeader();
            this.chOP = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chUrSoll = new System.Windows.Forms.ColumnHeader();
            this.chUrHaben = new System.Windows.Forms.ColumnHeader();
            this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
            this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
            this.chSkonto1 = new System.Windows.Forms.ColumnHeader();
            this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
            this.chMStatus = new System.Windows.Forms.ColumnHeader();
            this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
            this.chLtzMahn = new System.Windows.Forms.ColumnHeader();
            this.gbOP = new System.Windows.Forms.GroupBox();
            this.tbOP = new FiBuModul.BetragAnzeigePicker();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbOffenePostenEinzel.SuspendLayout();
            this.gbOP.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOffenePostenEinzel
            // 
            this.gbOffenePostenEinzel.Controls.Add(this.lvOPListView);
            this.gbOffenePostenEinzel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOffenePostenEinzel.Location = new System.Drawing.Point(0, 0);
            this.gbOffenePostenEinzel.Name = "gbOffenePostenEinzel";
            this.gbOffenePostenEinzel.Size = new System.Drawing.Size(560, 296);
            this.gbOffenePostenEinzel.TabIndex = 1;
            this.gbOffenePostenEinzel.TabStop = false;
            this.gbOffenePostenEinzel.Text = "Einzelnachweis";
            // 
            // lvOPListView
            // 
            this.lvOPListView.AllowColumnReorder = true;
            this.lvOPListView.BackColor = System.Drawing.Color.Beige;
            this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegNR,
            this.chBelDatum,
            this.chFoSkonto,
            this.chOP,
            this.chBuchText,
            this.chUrSoll,
            this.chUrHaben,
            this.chFmSkonto1,
            this.chFmSkonto2,
            this.chSkonto1,
            this.chSkonto2,
            this.chMStatus,
            this.chMahnstufe,
            this.chLtzMahn});
            this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOPListView.FullRowSelect = true;
            this.lvOPListView.GridLines = true;
            this.lvOPListView.HideSelection = false;
            this.lvOPListView.Location = new System.Drawing.Point(3, 17);
            this.lvOPListView.Name = "lvOPListView";
            this.lvOPListView.Protected = true;
            this.lvOPListView.Size = new System.Drawing.Size(554, 276);
            this.lvOPListView.TabIndex = 17;
            this.lvOPListView.UseCompatibleStateImageBehavior = false;
            this.lvOPListView.View = System.Windows.Forms.View.Details;
            // 
            // chBelegNR
            // 
            this.chBelegNR.Text = "Belegnr.";
            this.chBelegNR.Width = 75;
            // 
            // chBelDatum
            // 
            this.chBelDatum.Text = "Belegdatum";
            this.chBelDatum.Width = 75;
            // 
            // chFoSkonto
            // 
            this.chFoSkonto.Text = "Fällig o.SK";
            this.chFoSkonto.Width = 75;
            // 
            // chOP
            // 
            this.chOP.Text = "OP-Betrag";
            this.chOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chOP.Width = 75;
            // 
            // chBuchText
            // 
            this.chBuchText.Text = "Buchungstext";
            this.chBuchText.Width = 75;
            // 
            // chUrSoll
            // 
            this.chUrSoll.Text = "Urspr.Soll";
            this.chUrSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUrSoll.Width = 75;
            // 
            // chUrHaben
            // 
            this.chUrHaben.Text = "Urspr.Haben";
            this.chUrHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUrHaben.Width = 75;
            // 
            // chFmSkonto1
            // 
            this.chFmSkonto1.Text = "Fällig SK1";
            this.chFmSkonto1.Width = 75;
            // 
            // chFmSkonto2
            // 
            this.chFmSkonto2.Text = "Fällig SK2";
            this.chFmSkonto2.Width = 75;
            // 
            // chSkonto1
            // 
            this.chSkonto1.Text = "Skonto1";
            this.chSkonto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSkonto1.Width = 75;
            // 
            // chSkonto2
            // 
            this.chSkonto2.Text = "Skonto2 ";
            this.chSkonto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSkonto2.Width = 75;
            // 
            // chMStatus
            // 
            this.chMStatus.Text = "Mahnstatus";
            this.chMStatus.Width = 75;
            // 
            // chMahnstufe
            // 
            this.chMahnstufe.Text = "Mahnstufe";
            this.chMahnstufe.Width = 75;
            // 
            // chLtzMahn
            // 
            this.chLtzMahn.Text = "Ltz.Mahn";
            this.chLtzMahn.Width = 75;
            // 
            // gbOP
            // 
            this.gbOP.Controls.Add(this.tbOP);
            this.gbOP.Controls.Add(this.label26);
            this.gbOP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbOP.Location = new System.Drawing.Point(0, 296);
            this.gbOP.Name = "gbOP";
            this.gbOP.Size = new System.Drawing.Size(560, 48);
            this.gbOP.TabIndex = 0;
            this.gbOP.TabStop = false;
            this.gbOP.Text = "Gesamtbetrag";
            // 
            // tbOP
            // 
            this.tbOP.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbOP.Location = new System.Drawing.Point(96, 16);
            this.tbOP.Name = "tbOP";
            this.tbOP.Protected = false;
            this.tbOP.Size = new System.Drawing.Size(160, 21);
            this.tbOP.TabIndex = 44;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(100, 16);
            this.label26.TabIndex = 43;
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OffenePostenSuchPanelEinzelA
            // 
            this.Controls.Add(this.gbOffenePostenEinzel);
            this.Controls.Add(this.gbOP);
            this.Name = "OffenePostenSuchPanelEinzelA";
            this.Size = new System.Drawing.Size(560, 344);
            this.gbOffenePostenEinzel.ResumeLayout(false);
            this.gbOP.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public OffenePostenSuchPanelEinzelA()
            : base()
		{
            // The column types must be set after InitializeComponent has created the columns, and
            // the array follows the AddRange order one entry per column, so adding or moving a
            // column in the designer needs the same change here.
            InitializeComponent();

            lvOPListView.SetColumnTypes( new ZephirColumnTypes[] { 
                ZephirColumnTypes.Caption1,       // chBelegNR 
                ZephirColumnTypes.Date,           // chBelDatum
                ZephirColumnTypes.Date,           // chFoSkonto
                ZephirColumnTypes.Decimal,        // chOP
                ZephirColumnTypes.Caption1,       // chBuchText
                ZephirColumnTypes.Decimal,        // chUrSoll
                ZephirColumnTypes.Decimal,        // chUrHaben
                ZephirColumnTypes.Date,           // chFmSkonto1
                ZephirColumnTypes.Date,           // chFmSkonto2
                ZephirColumnTypes.Decimal,        // chSkonto1
                ZephirColumnTypes.Decimal,        // chSkonto2
                ZephirColumnTypes.ProtectedName,  // chMStatus
                ZephirColumnTypes.ProtectedName,  // chMahnstufe
                ZephirColumnTypes.Date,           // chLtzMahn
            });


		}


        public ZephirListView OPListView {
            get {
                return lvOPListView;
            }
        }

        
        /// <summary>
        /// Empty because this panel has no search input to focus.
        /// </summary>
        public override void SuchfeldFokussieren() {
        }

        /// <summary>
        /// Moves the focus to the list unless the surrounding group box already holds it.
        /// </summary>
        public override void Listenwechsel() {
            if (!gbOffenePostenEinzel.Focused) {
                this.lvOPListView.Focus();
                this.lvOPListView.Select();
            }

        }

        /// <summary>
        /// Returns null unless the list has the focus.
        /// </summary>
        public override ZephirListView ActiveListView {
            get {
                if (lvOPListView.Focused) return lvOPListView;
                return null;
            }
        }

        /// <summary>
        /// Upper bound for the document date; while it is null the search does nothing.
        /// </summary>
        public ZephirDate DatumBis {
            get {
                return datumBis;
            }
            set {
                this.datumBis = value;
            }
        }

        public override void SucheBeginnen() {
            SucheBeginnen(KontoID);
        }

        /// <summary>
        /// Returns early, leaving the list and the total untouched, when the account number is
        /// invalid, DatumBis is null or no user is set.
        /// </summary>
        private void SucheBeginnen(int kontoID)
        {            
            if ( !DatensatzToolkit.IsValidID(kontoID) ) {
                return;
            }
            if (datumBis == null) {
                return;
            }

			if (this.user==null)
				return;

            // Zero with scale 2, so the total starts as 0.00.
            decimal OpGesamt = new decimal(0,0,0,false,2);
            
            // opbetrag is Haben minus Soll, while restbetrag comes from
            // OffenePostenZeitraum.Restbetrag for Auswertungsdatum; only restbetrag decides which
            // rows are shown and what the total is.
            string queryStr = 
                "select k.Nummer as Nummer,"+
                "op.*, b.aBuchungText as text,  " + 
                "op.fpUmsatzHaben - op.fpUmsatzSoll as opbetrag, " +
                OffenePostenZeitraum.Restbetrag(Auswertungsdatum) + " as restbetrag";

            // Even though Kunden is left joined, the filter on k.Nummer drops every item without a
            // matching account row.
            string queryFrom =
                " from offene_Posten op" +
                " left join Kunden k on op.KundenID = k.KundenID " +                
                " left join Buchung b on op.BuchungID = b.BuchungID" +
                " where k.Nummer = " + kontoID;
            System.Collections.Generic.List<Parameter> zeitraum = new System.Collections.Generic.List<Parameter>();
            // Bedingung returns the period condition text and adds its parameters to the same
            // list, so every parameter reaches one query call.
            queryFrom += " and k.eTyp = @eTyp" + OffenePostenZeitraum.Bedingung(PeriodeVon, PeriodeBis, Auswertungsdatum, zeitraum);
            zeitraum.Add(new Parameter("eTyp", (Einkauf ? FiBuModul.Base.GeschäftspartnerTyp.Lieferant : FiBuModul.Base.GeschäftspartnerTyp.Kunde).ID));
            queryFrom += " and op.dateBelegDatum <= @DatumBis";
            // Extends the bound to the last second of the day, so 31.03. becomes 31.03. 23:59:59
            // and items timed later that day still count.
            zeitraum.Add(new Parameter("DatumBis", datumBis.Date.Date.AddDays(1).AddSeconds(-1)));

            // Rows are collected first so the list can be filled with one AddRange.
            ArrayList items = new ArrayList(1000);
			using (IDataReaderEx readerEx = dbConn.getResultReaderEx(queryStr + queryFrom, zeitraum.ToArray())) {

            while (readerEx.Read()) {
                decimal OP = readerEx.GetDecimal("restbetrag");
                if (OP != new decimal(0)) {
                    ListViewItem lvItem =
                        new ListViewItem(new string[lvOPListView.Columns.Count]);
                    lvItem.SubItems[chBelegNR.Index].Text = readerEx.GetString("aBelegNr1");
                    // Stays empty when no last dunning date is stored or it equals
                    // DateTime.MinValue.
                    lvItem.SubItems[chLtzMahn.Index].Text =
                            (readerEx.GetZephirDate("dateLtzMahn") == null || readerEx.GetZephirDate("dateLtzMahn")==DateTime.MinValue) ?
                            "" : readerEx.GetDateTime("dateLtzMahn").ToShortDateString();
                    lvItem.SubItems[chUrSoll.Index].Text = readerEx.GetDecimal("fpUmsatzSoll").ToString("n2");
                    lvItem.SubItems[chUrHaben.Index].Text = readerEx.GetDecimal("fpUmsatzHaben").ToString("n2");
                    lvItem.SubItems[chBuchText.Index].Text = readerEx.GetString("text");
                    lvItem.SubItems[chBelDatum.Index].Text = readerEx.GetDateTime("dateBelegDatum").ToShortDateString();
                    lvItem.SubItems[chFmSkonto1.Index].Text = readerEx.GetDateTime("datefaelligmitsk1").ToShortDateString();
                    lvItem.SubItems[chFmSkonto2.Index].Text = readerEx.GetDateTime("datefaelligmitsk2").ToShortDateString();
                    lvItem.SubItems[chFoSkonto.Index].Text = readerEx.GetDateTime("datefaelligohnesk").ToShortDateString();
                    lvItem.SubItems[chMahnstufe.Index].Text = readerEx.GetString("Mahnstufe");
                    // A false dunning status is shown as "Mahnsperre", and a true one as an empty
                    // cell.
                    lvItem.SubItems[chMStatus.Index].Text = readerEx.GetBoolean("bMahnstatus") ? "" : "Mahnsperre";
                    lvItem.SubItems[chOP.Index].Text =  OP.ToString("n2");
                    lvItem.SubItems[chSkonto1.Index].Text = readerEx.GetDecimal("fpSkontoBetrag1").ToString("n2");
                    lvItem.SubItems[chSkonto2.Index].Text = readerEx.GetDecimal("fpSkontoBetrag2").ToString("n2");
                    items.Add(lvItem);
                }
                OpGesamt += OP;
            }
        }
			// The old contents are always replaced, never merged.
			lvOPListView.Items.Clear();
            lvOPListView.BeginUpdate();
            lvOPListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvOPListView.EndUpdate();
            if ( lvOPListView.Items.Count > 0 ) {
                // Scrolls to the last row read.
                lvOPListView.EnsureVisible(lvOPListView.Items.Count - 1);
            }
            // For example, rows of 100.00 and -30.50 give a total of 69.50.
            tbOP.Betrag = OpGesamt;
        }

	}


}
