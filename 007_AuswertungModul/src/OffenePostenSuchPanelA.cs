/*
 * Loads the open items of one business-partner type from the database and lists those whose
 * remaining amount is not zero. A caller sets GeschäftspartnerTyp, DatumBis and optionally
 * DatumVon, KontoVon/KontoBis, PeriodeVon/PeriodeBis and Auswertungsdatum, and then calls
 * SucheBeginnen. SucheBeginnen puts a SQL statement together from the head, query and order
 * fields, fills it with named parameters and reads the rows. It then replaces the whole content of
 * lvOPListView. The delay timer's tick handler stops the timer and runs the same search.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace AuswertungModul
{
    /// <summary>
    /// Suchpanel zur Anzeige der offenen Posten.
    /// </summary>
    public class OffenePostenSuchPanelA : SuchPanel
    {
        #region Private/Interne Daten

        private FenvitoDate datumVon = null;
        private FenvitoDate datumBis = null;
        private IKontoInterface kontoVon = null;
        private IKontoInterface kontoBis = null;
        /// <summary>
        /// head, query and order are rebuilt from scratch on every SucheBeginnen call, so values
        /// left over from a previous search never leak into the next one.
        /// </summary>
        private string query = null;
        private string head = null;
        private ColumnHeader chName;
        private string order = null;

        #endregion

        #region Vom Windows.Forms.Designer generierter Code

        private IContainer components;
        private Timer suchVerzögerungsTimer;
        private Panel panel1;
        private FocusableGroupBox gbOP;
        private FenvitoListView lvOPListView;
        private ColumnHeader chBelegNR;
        private ColumnHeader chBelDatum;
        private ColumnHeader chFmSkonto1;
        private ColumnHeader chFmSkonto2;
        private ColumnHeader chBuchText;
        private ColumnHeader chSkonto2;
        private ColumnHeader chMStatus;
        private ColumnHeader chMahnstufe;
        private ColumnHeader chKtoNr;
        /// <summary>
        /// Its ID is concatenated into the where clause as the k.eTyp filter, so only partners of
        /// this type are listed.
        /// </summary>
        public GeschäftspartnerTyp GeschäftspartnerTyp;
        private ColumnHeader chOP;
        private ColumnHeader chSkonto1;
        private ColumnHeader chUrSoll;
        private ColumnHeader chUrHaben;
        private ColumnHeader chFoSkonto;
        private ColumnHeader chLtzMahn;
        private int displayMax = 5000;

        /// <summary>Buchungsperioden der Posten von/bis (null: ohne Grenze) und Stichtag (null: heute).</summary>
        public FiBuModul.Buchungsperiode.BuchungPeriode PeriodeVon, PeriodeBis;
        public ZephirDate Auswertungsdatum;

        #endregion

        /// <summary>
        /// Der Konstruktor
        /// </summary>
        public OffenePostenSuchPanelA()
        {
            InitializeComponent();
            // The sixteen types pair by position with the sixteen columns added in
            // InitializeComponent. Adding, removing or reordering a column there needs the same
            // change in this array.
            lvOPListView.SetColumnTypes(new[]
            {
                FenvitoColumnTypes.Integer, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Number,
                FenvitoColumnTypes.Number, FenvitoColumnTypes.Decimal, FenvitoColumnTypes.String, FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.Decimal, FenvitoColumnTypes.Number, FenvitoColumnTypes.Number, FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.Decimal, FenvitoColumnTypes.Integer, FenvitoColumnTypes.Integer, FenvitoColumnTypes.Number
            });
        }

        #region Propertys

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        /// <summary>
        /// Setzt die Datenbankverbindung welche zu verwenden ist.
        /// </summary>
        public DB_Connection DataBase
        {
            // Write-only: the connection set here is the one SucheBeginnen reads from.
            set { dbConn = value; }
        }

        /// <summary>
        /// Gibt ListView zurück.
        /// </summary>
        public FenvitoListView OPListView
        {
            get { return lvOPListView; }
        }

        /// <summary>
        /// Das Datum von dem aus gesucht wird
        /// </summary>

        public FenvitoDate DatumVon
        {
            get { return datumVon; }
            set { datumVon = value; }
        }

        /// <summary>
        /// Das Datum bis zu dem aus gesucht wird
        /// </summary>

        public FenvitoDate DatumBis
        {
            get { return datumBis; }
            set { datumBis = value; }
        }

        /// <summary>
        /// Das Konto von dem aus gesucht wird
        /// </summary>

        public IKontoInterface KontoVon
        {
            get { return kontoVon; }
            set { kontoVon = value; }
        }

        /// <summary>
        /// Das Konto bis zu dem aus gesucht wird
        /// </summary>

        public IKontoInterface KontoBis
        {
            get { return kontoBis; }
            set { kontoBis = value; }
        }

        #endregion

        #region Ereignisbehandlung

        /// <summary>
        /// Lädt die offenen Posten des Geschäftspartnertyps aus der Datenbank, optional eingeschränkt
        /// auf den Kontenbereich, und zeigt die Posten mit Restbetrag in der Liste an.
        /// </summary>
        public override void SucheBeginnen()
        {
            // The search is skipped, and the list left as it was, without DatumBis, which becomes
            // the unconditional upper date bound below, or without a user, whose evaluation
            // settings decide the sort order.
            if (datumBis == null) return;
            if (user == null) return;
            AuswertungEinrichtung e = AuswertungEinrichtung.GetEinrichtung(user);
            // The restbetrag column is an expression from OffenePostenZeitraum.Restbetrag for the
            // given Auswertungsdatum. The reader below looks up every value by these aliases, so
            // renaming one means changing both places.
            head =
                "select k.Nummer as Nummer,k.aFirm1, k.aFirm2, op.*, b.aBuchungText as text,  op.fpUmsatzHaben as UmsatzHaben, op.fpUmsatzSoll as UmsatzSoll,  " + OffenePostenZeitraum.Restbetrag(Auswertungsdatum) + " as restbetrag";

            // The where condition on k.eTyp drops the rows where the left join found no Kunden
            // row, because their k columns are null.
            query =
                " from offene_Posten op left join Kunden k on op.KundenID = k.KundenID  left join Buchung b on op.BuchungID = b.BuchungID where k.eTyp = " +
                GeschäftspartnerTyp.ID;

            // Account number plus document date is checked first, so it wins when both sort flags
            // are set. Example: Nummer, Bez and Belegdatum all set gives "k.Nummer,
            // op.dateBelegDatum". Account number without document date, or no flag at all, falls
            // through to the last branch.
            if (e.SortiertBelegdatumOP && e.SortiertKontenNrOP)
            {
                order = " order by k.Nummer, op.dateBelegDatum";
            }
            else if (e.SortiertKontenBezOP && e.SortiertBelegdatumOP)
            {
                order = " order by k.aFirm1, op.dateBelegDatum";
            }
            else if (e.SortiertKontenBezOP && !e.SortiertBelegdatumOP)
            {
                order = " order by k.aFirm1, op.aBelegNr1";
            }
            else
            {
                order = " order by k.Nummer, op.aBelegNr1";
            }
            // The account range is applied only when both bounds are given; a single bound is
            // ignored. Both ends are inclusive.
            if (KontoVon != null && KontoBis != null)
            {
                query += " and k.Nummer >=" + KontoVon.KontoNr + " and k.Nummer <=" + KontoBis.KontoNr;
            }

            // Collects the named parameters of the period condition and of the date bounds, so
            // that they go to the reader together with the statement.
            System.Collections.Generic.List<Parameter> zeitraum = new System.Collections.Generic.List<Parameter>();
            query += OffenePostenZeitraum.Bedingung(PeriodeVon, PeriodeBis, Auswertungsdatum, zeitraum);
            // The document date lies within DatumVon (if set) and DatumBis, both days included.
            if (DatumVon != null)
            {
                query += " and op.dateBelegDatum >= @DatumVon";
                zeitraum.Add(new Parameter("DatumVon", DatumVon.Date.Date));
            }
            query += " and op.dateBelegDatum <= @DatumBis";
            // Moves the bound to the last second of the day: DatumBis 31.03. becomes 31.03.
            // 23:59:59, so documents with a time on that day are still included.
            zeitraum.Add(new Parameter("DatumBis", DatumBis.Date.Date.AddDays(1).AddSeconds(-1)));

            // Rows are gathered first and added to the list in one AddRange call after the reader
            // is closed.
            ArrayList items = new ArrayList(1000);
            using (IDataReaderEx reader = dbConn.getResultReaderEx(head + query + @order, zeitraum.ToArray()))
            {
                while (reader.Read())
                {
                    decimal rBetrag = reader.GetDecimal("restbetrag");
                    // Items whose remaining amount is exactly zero are left out, even though the
                    // SQL returned them.
                    if (rBetrag != 0)
                    {
                        // The array is sized to the column count, so every sub-item exists before
                        // it is filled by its column's Index. This keeps the assignments correct
                        // even after the user reorders the columns.
                        ListViewItem li = new ListViewItem(new string[lvOPListView.Columns.Count]);
                        li.SubItems[chKtoNr.Index].Text = Sprachtools.Translate("{0}{1}",
                            KontoArt.GetByID(reader.GetInt32("eKontoArt")), reader.GetInt32("Nummer"));
                        li.SubItems[chName.Index].Text = Sprachtools.Translate("{0} {1}", reader.GetString("aFirm1"),
                            reader.GetString("aFirm2"));
                        li.SubItems[chBelegNR.Index].Text = reader.GetString("aBelegNr1");
                        // An empty cell is shown when no last dunning date is stored, either as
                        // null or as DateTime.MinValue.
                        li.SubItems[chLtzMahn.Index].Text =
                            reader.GetFenvitoDate("dateLtzMahn") == null ||
                            reader.GetFenvitoDate("dateLtzMahn") == DateTime.MinValue
                                ? ""
                                : reader.GetDateTime("dateLtzMahn").ToShortDateString();
                        li.SubItems[chUrSoll.Index].Text = reader.GetDecimal("UmsatzSoll").ToString("n2");
                        li.SubItems[chUrHaben.Index].Text = reader.GetDecimal("UmsatzHaben").ToString("n2");
                        li.SubItems[chBuchText.Index].Text = reader.GetString("text");
                        li.SubItems[chBelDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
                        li.SubItems[chFmSkonto1.Index].Text = reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
                        li.SubItems[chFmSkonto2.Index].Text = reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
                        li.SubItems[chFoSkonto.Index].Text = reader.GetDateTime("datefaelligohnesk").ToShortDateString();
                        li.SubItems[chMahnstufe.Index].Text = reader.GetString("Mahnstufe");
                        // bMahnstatus true shows an empty cell; false marks the item as
                        // "Mahnsperre".
                        li.SubItems[chMStatus.Index].Text = reader.GetBoolean("bMahnstatus") ? "" : "Mahnsperre";
                        li.SubItems[chOP.Index].Text = rBetrag.ToString("n2");
                        li.SubItems[chSkonto1.Index].Text = reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
                        li.SubItems[chSkonto2.Index].Text = reader.GetDecimal("fpSkontoBetrag2").ToString("n2");
                        // The OPID is kept in Tag so that a selected row can be traced back to its
                        // open-item record.
                        li.Tag = reader.GetInt32("OPID");
                        items.Add(li);
                    }
                }
            }

            // Old results are removed before the new ones are added, so the list shows exactly the
            // last search.
            lvOPListView.Items.Clear();
            lvOPListView.BeginUpdate();
            lvOPListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvOPListView.EndUpdate();
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes one tick run exactly one search instead of repeating it at
            // every interval.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        public override void SuchfeldFokussieren()
        {
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The components container owns the delay timer, so disposing it releases the timer
            // too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Windows.Forms.Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
            this.lvOPListView = new WindowsControlLibrary.FenvitoListView();
            this.chKtoNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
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
            this.panel1.TabIndex = 19;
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
            this.lvOPListView.BackColor = System.Drawing.Color.Beige;
            this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKtoNr,
            this.chName,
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
            this.lvOPListView.Size = new System.Drawing.Size(546, 140);
            this.lvOPListView.TabIndex = 16;
            this.lvOPListView.UseCompatibleStateImageBehavior = false;
            this.lvOPListView.View = System.Windows.Forms.View.Details;
            // 
            // chKtoNr
            // 
            this.chKtoNr.Text = "Kontonr.";
            this.chKtoNr.Width = 75;
            // 
            // chName
            // 
            this.chName.Text = "Name, Vorname (Firma)";
            this.chName.Width = 140;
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
            // OffenePostenSuchPanelA
            // 
            this.Controls.Add(this.panel1);
            this.Name = "OffenePostenSuchPanelA";
            this.Size = new System.Drawing.Size(552, 160);
            this.panel1.ResumeLayout(false);
            this.gbOP.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
