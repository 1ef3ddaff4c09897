/*
 * Lists the open items assigned to one payment position. Assigning User takes its database
 * connection, and assigning PositionID starts the search at once, so User must be set first.
 * SucheBeginnen queries the open items joined with customer, posting and assignment rows, grouped
 * per open item. It builds one ListViewItem per row and replaces the list content. Each item's Tag
 * carries the OPID. The timer's tick reruns the same search with the stored position.
 */
namespace Zahlungsverkehr.Verbuchen
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DatabaseLibrary;
    using FiBuModul.Base;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;

    public class OPZahlungSuchPanel : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ColumnHeader chKurs;
        private System.Windows.Forms.ColumnHeader chZahlungskurs;
        /// <summary>
        /// Only the DisplayMax property reads or writes this value in this class.
        /// </summary>
        private int displayMax = 5000;
        /// <summary>
        /// Created with the components container, so Dispose releases it. Its Tick stops it before
        /// searching, so each Start leads to at most one search.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private System.Windows.Forms.ColumnHeader chBelegNR;
        private System.Windows.Forms.ColumnHeader chFmSkonto1;
        private System.Windows.Forms.ColumnHeader chFmSkonto2;
        private System.Windows.Forms.ColumnHeader chSoll;
        private System.Windows.Forms.ColumnHeader chHaben;
        private System.Windows.Forms.ColumnHeader chBuchText;
        private System.Windows.Forms.ColumnHeader chfoSkonto;
        private System.Windows.Forms.ColumnHeader chSkonto;
        private System.Windows.Forms.ColumnHeader chSkonto2;
        private System.Windows.Forms.ColumnHeader chRGNr2;
        private System.Windows.Forms.ColumnHeader chMStatus;
        private System.Windows.Forms.ColumnHeader chMahnstufe;
        private System.Windows.Forms.ColumnHeader chzahlArt;
        private System.Windows.Forms.ColumnHeader chKtoNr;
        /// <summary>
        /// Taken from the assigned User. While it is null, SucheBeginnen does nothing.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbConn;
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private WindowsControlLibrary.FocusableGroupBox gbOP;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvOPListView;
        private System.Windows.Forms.ColumnHeader chBelDatum;
        private int positionID;
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public OPZahlungSuchPanel()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Setting null also clears dbConn, which turns every later search into a no-op until a
        /// user is assigned again.
        /// </summary>
        public User User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.user = value;

                if (null != value)
                {
                    this.dbConn = value.Datenbankverbindung;
                }
                else
                {
                    dbConn = null;
                }
            }
        }

        /// <summary>
        /// Hosts read rows or selections through this. Each item's Tag is the OPID as an int.
        /// </summary>
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView OPListView
        {
            get { return this.lvOPListView; }
        }

        /// <summary>
        /// Die maximale Anzahl der anzuzeigenden Datensätze
        /// </summary>
        public int DisplayMax
        {
            set { this.displayMax = value; }
            get { return this.displayMax; }
        }
        #endregion

        /// <summary>
        /// Every assignment reloads the list, even a repeat of the same value. A value of zero or
        /// below leaves the current rows as they are, because SucheBeginnen skips it.
        /// </summary>
        public int PositionID
        {
            get
            {
                return this.positionID;
            }
            set
            {
                this.positionID = value;
                this.SucheBeginnen(value);
            }
        }

        #region Methods
        /// <summary>
        /// Reruns the search with the stored PositionID, for example after the assignments changed.
        /// </summary>
        public void SucheBeginnen()
        {
            SucheBeginnen(this.PositionID);
        }

        private void SucheBeginnen(int PositionID)
        {
            // Both conditions must hold. Otherwise the list is neither cleared nor refilled, so
            // rows from an earlier position stay visible.
            if (PositionID > 0 && null != this.dbConn)
            {
                // Columns that the loop reads by name are aliased here. Unaliased ones such as
                // fpRestbetragSoll or eKontoArt are read by their plain column names.
                string sqlSelect = " SELECT op.OPID as opid, k.Nummer as Nummer, " +
                    " op.dateBelegDatum as BelDatum," +
                    "op.aBelegNr1 as BelegNR, " +
                    "fpRestbetragSoll, fpRestbetragHaben, eKontoArt, " +
                    " fpSkontoBetrag1, fpSkontoBetrag2, datefaelligmitsk1, " +
                    "datefaelligmitsk2," +
                    "op.datefaelligohneSk, op.eZahlungsart as Zahlungsart, op.Mahnstufe as Mahnstufe, " +
                    "b.aBuchungText as BuchungText, b.aBelegnr2 as Belegnr2, op.bMahnstatus as Mahnstatus, "
                    + "op.fpKurs, op.fpZahlungskurs ";

                // The WHERE on opz.ZahlungspositionID limits rows to open items linked to this
                // payment position. PositionID is an int already checked to be positive, so only
                // digits are appended.
                string sqlFrom =
                    " FROM offene_Posten op LEFT JOIN " +
                    " Kunden k ON k.KundenID = op.KundenID " +
                    " LEFT JOIN " +
                    " Buchung b ON op.BuchungID=b.BuchungID " +
                    " left JOIN " +
                    "opZahlungZuordnung opz ON op.opid = opz.opid" +
                    " WHERE opz.ZahlungspositionID =  " + PositionID.ToString();

                List<ListViewItem> items = new List<ListViewItem>();

                // GROUP BY op.OPID yields one row per open item, even when several assignment rows
                // link it to the position.
                using (IDataReaderEx myReader = dbConn.getResultReaderEx(sqlSelect + sqlFrom +
                    " GROUP BY op.OPID"))
                {
                    while (myReader.Read())
                    {
                        // The item gets one empty string per column so every SubItems index used
                        // below exists. Each value goes to its header's Index, so the column order
                        // in InitializeComponent decides placement, not the order of these
                        // assignments.
                        ListViewItem lvItem =
                            new ListViewItem(new string[this.lvOPListView.Columns.Count]);

                        lvItem.SubItems[this.chBelegNR.Index].Text =
                            myReader.GetString("BelegNR");
                        lvItem.SubItems[this.chBelDatum.Index].Text =
                            myReader.GetDateTime("BelDatum").ToShortDateString();
                        lvItem.SubItems[this.chFmSkonto1.Index].Text =
                            myReader.GetDateTime("datefaelligmitsk1").ToShortDateString();
                        lvItem.SubItems[this.chFmSkonto2.Index].Text =
                            myReader.GetDateTime("datefaelligmitsk2").ToShortDateString();
                        // The account cell joins the KontoArt found for eKontoArt directly with
                        // the customer number, with no separator between them.
                        lvItem.SubItems[this.chKtoNr.Index].Text =
                            Sprachtools.Translate("{0}{1}",
                            KontoArt.GetByID(myReader.GetInt32("eKontoArt")),
                            myReader.GetString("Nummer"));
                        lvItem.SubItems[this.chfoSkonto.Index].Text =
                            myReader.GetDateTime("datefaelligohneSk").ToShortDateString();
                        lvItem.SubItems[this.chHaben.Index].Text =
                            myReader.GetDecimal("fpRestbetragHaben").ToString("n2");
                        lvItem.SubItems[this.chSoll.Index].Text =
                            myReader.GetDecimal("fpRestbetragSoll").ToString("n2");
                        lvItem.SubItems[this.chBuchText.Index].Text =
                            myReader.GetString("BuchungText");
                        lvItem.SubItems[this.chMahnstufe.Index].Text =
                            myReader.GetInt32("Mahnstufe").ToString();
                        // A true Mahnstatus shows an empty cell, and false shows Mahnsperre.
                        lvItem.SubItems[this.chMStatus.Index].Text =
                            (myReader.GetBoolean("Mahnstatus") ? "" : "Mahnsperre");
                        lvItem.SubItems[this.chRGNr2.Index].Text =
                            myReader.GetString("Belegnr2");
                        lvItem.SubItems[this.chSkonto.Index].Text =
                            myReader.GetDecimal("fpSkontoBetrag1").ToString("n2");
                        lvItem.SubItems[this.chSkonto2.Index].Text =
                            myReader.GetDecimal("fpSkontoBetrag2").ToString("n2");
                        lvItem.SubItems[this.chzahlArt.Index].Text =
                            ZahlungsArt.GetByID(myReader.GetInt32("Zahlungsart")).Bezeichnung;
                        // Rates use eight decimals, as in the rate dialog: 1.5 is shown as
                        // 1.50000000, with culture-dependent separators.
                        lvItem.SubItems[this.chKurs.Index].Text =
                            myReader.GetDecimal("fpKurs").ToString("n8");
                        lvItem.SubItems[this.chZahlungskurs.Index].Text =
                            myReader.GetDecimal("fpZahlungskurs").ToString("n8");

                        // Lets callers map a selected row back to its open item.
                        lvItem.Tag = myReader.GetInt32("OPID");

                        items.Add(lvItem);
                    }
                }

                // All rows are read first, then the view is cleared and refilled. The AddRange
                // inside BeginUpdate/EndUpdate avoids a redraw per item.
                this.lvOPListView.Items.Clear();
                this.lvOPListView.BeginUpdate();
                this.lvOPListView.Items.AddRange(items.ToArray());
                this.lvOPListView.EndUpdate();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes the timer one-shot: it only fires again after another Start.
            this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }
        #endregion

        #region Vom Designer generierter Code
        /// <summary> 
        /// Alle verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases the timer created in it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponentendesigner generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chBelegNR = new System.Windows.Forms.ColumnHeader();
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
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbOP = new WindowsControlLibrary.FocusableGroupBox();
            this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBelDatum = new System.Windows.Forms.ColumnHeader();
            this.chKurs = new System.Windows.Forms.ColumnHeader();
            this.chZahlungskurs = new System.Windows.Forms.ColumnHeader();
            this.gbOP.SuspendLayout();
            this.SuspendLayout();
            // 
            // chBelegNR
            // 
            this.chBelegNR.Text = "Bel.Nr1";
            this.chBelegNR.Width = 50;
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
            this.chSoll.Text = "Soll";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 50;
            // 
            // chHaben
            // 
            this.chHaben.Text = "Haben";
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
            this.chSkonto.Text = "Skonto";
            this.chSkonto.Width = 50;
            // 
            // chSkonto2
            // 
            this.chSkonto2.Text = "Skonto2 %";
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
            // gbOP
            // 
            this.gbOP.Controls.Add(this.lvOPListView);
            this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOP.ForeColor = System.Drawing.Color.Black;
            this.gbOP.Location = new System.Drawing.Point(0, 0);
            this.gbOP.Name = "gbOP";
            this.gbOP.Size = new System.Drawing.Size(552, 160);
            this.gbOP.TabIndex = 0;
            this.gbOP.TabStop = false;
            // 
            // lvOPListView
            // 
            this.lvOPListView.AllowColumnReorder = true;
            this.lvOPListView.BackColor = System.Drawing.Color.AliceBlue;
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
            this.chKurs,
            this.chZahlungskurs});
            this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOPListView.ForeColor = System.Drawing.Color.AliceBlue;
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
            // chBelDatum
            // 
            this.chBelDatum.Text = "Bel.Dat.";
            this.chBelDatum.Width = 50;
            // 
            // chKurs
            // 
            this.chKurs.Text = "Bel. Kurs";
            // 
            // chZahlungskurs
            // 
            this.chZahlungskurs.Text = "Zahlungskurs";
            // 
            // OPZahlungSuchPanel
            // 
            this.Controls.Add(this.gbOP);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "OPZahlungSuchPanel";
            this.Size = new System.Drawing.Size(552, 160);
            this.gbOP.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
