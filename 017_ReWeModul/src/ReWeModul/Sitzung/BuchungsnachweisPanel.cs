/*
 * Lists the booking lines of one booking in a details list view. Assigning BuchungID stores the id
 * and runs the search at once. The search reads every Buchungsvorgang row joined to its Buchung
 * for that id and builds one list item per row. It then replaces the whole list view content in a
 * single batched update. The connection must be assigned through DataBase before BuchungID,
 * because without it the search does nothing and the list keeps its old rows. A timer tick also
 * reruns the search for the stored id after stopping the timer.
 */
namespace ReWeModul.Sitzung
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DatabaseLibrary;
    using FiBuModul.Base;
    using WindowsControlLibrary;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Globalization;

    public class BuchungsnachweisPanel : UserControl
    {

        #region Private Fields

        /// <summary>
        /// While null, SucheBeginnen returns without querying or touching the list.
        /// </summary>
        private DB_Connection dbConn;

        private int displayMax = 0;

        private int buchungID;

        private IContainer components;

        /// <summary>
        /// Acts as a one-shot delay: the Tick handler stops it before searching, so each Start
        /// leads to exactly one search.
        /// </summary>
        private Timer suchVerzögerungsTimer;

        private Panel panel1;

        private GroupBox gbBuchNachweis;

        private ZephirListView lvBuchungsnachweis;

        private ColumnHeader chKonto;

        private ColumnHeader chGKonto;

        private ColumnHeader chUmsatzSoll;

        private ColumnHeader chUmsatzHaben;

        private ColumnHeader chBText;

        #endregion

        public BuchungsnachweisPanel()
        {
            this.InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// Sets the database.
        /// </summary>
        /// <value>The database.</value>
        public DB_Connection DataBase
        {
            // Write-only and not read until the next search, so it has to be set before BuchungID
            // for that assignment to load anything.
            set => this.dbConn = value;
        }

        /// <summary>
        /// Gets the buchungsnachweis list view.
        /// </summary>
        /// <value>The buchungsnachweis list view.</value>
        public ZephirListView BuchungsnachweisListView => this.lvBuchungsnachweis;

        /// <summary>
        /// Gets or sets the buchung ID.
        /// </summary>
        /// <value>The buchung ID.</value>
        public int BuchungID
        {
            get => this.buchungID;

            // Every assignment queries the database, even when the value is unchanged.
            set
            {
                this.buchungID = value;
                this.SucheBeginnen(this.buchungID);
            }
        }

        /// <summary>
        /// Gets or sets the display max.
        /// </summary>
        /// <value>The display max.</value>
        public int DisplayMax
        {
            get => this.displayMax;
            set => this.displayMax = value;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sucheses the beginnen.
        /// </summary>
        public void SucheBeginnen()
        {
            // Reruns the query for the id last assigned, for example after its booking lines
            // changed.
            this.SucheBeginnen(this.buchungID);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sucheses the beginnen.
        /// </summary>
        /// <param name="Übergabe">The ubergabe.</param>
        private void SucheBeginnen(int Übergabe)
        {
            // Without a connection the existing list items stay as they are.
            if (this.dbConn != null)
            {
                // The join keeps only Buchungsvorgang rows belonging to the requested booking; the
                // int id is appended as its decimal text.
                string sql = " select eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, aBuchungsText, fpUmsatzSoll, fpUmsatzHaben, BuchungvorgangID from Buchungsvorgang bv, Buchung b where bv.BuchungID=b.BuchungID and bv.BuchungID=" + Übergabe.ToString();
                // Items are collected first, so the reader is disposed before the list view is
                // changed and the old rows are swapped out in one step.
                List<ListViewItem> items = new List<ListViewItem>();
                using (IDataReaderEx dr = this.dbConn.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        // The array is sized to the column count so every SubItems index below
                        // exists; cells are addressed by each header's Index, which column
                        // reordering by the user does not change.
                        ListViewItem lvitem = new ListViewItem(new string[lvBuchungsnachweis.Columns.Count]);
                        lvitem.SubItems[chBText.Index].Text = dr.GetString("aBuchungsText");
                        // The account type looked up by its id and the account number are joined
                        // through the format "{0}{1}" with no separator in between.
                        lvitem.SubItems[chGKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtGegenKonto")), dr.GetString("GegenKonto"));
                        lvitem.SubItems[chKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtKonto")), dr.GetString("Konto"));
                        // The "n2" format gives two decimals with group separators of the current
                        // culture, e.g. 1234.5 becomes "1,234.50" under en-US.
                        lvitem.SubItems[chUmsatzHaben.Index].Text = dr.GetDecimal("fpUmsatzHaben").ToString("n2");
                        lvitem.SubItems[chUmsatzSoll.Index].Text = dr.GetDecimal("fpUmsatzSoll").ToString("n2");
                        lvitem.Tag = dr.GetInt32("BuchungvorgangID");
                        items.Add(lvitem);
                    }
                }

                // Redraw is suspended while the items are cleared and re-added; an empty result
                // leaves the list empty.
                this.lvBuchungsnachweis.BeginUpdate();
                this.lvBuchungsnachweis.Items.Clear();
                this.lvBuchungsnachweis.Items.AddRange(items.ToArray());
                this.lvBuchungsnachweis.EndUpdate();
            }
        }

        /// <summary>
        /// Handles the Tick event of the suchVerzögerungsTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the timer from firing again while or after the search runs.
            this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }


        #endregion

        #region Windows.Forms Designer Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing it also releases the timer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbBuchNachweis = new System.Windows.Forms.GroupBox();
            this.lvBuchungsnachweis = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKonto = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chGKonto = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chUmsatzSoll = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chUmsatzHaben = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBText = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbBuchNachweis.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbBuchNachweis);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 160);
            this.panel1.TabIndex = 18;
            // 
            // gbBuchNachweis
            // 
            this.gbBuchNachweis.Controls.Add(this.lvBuchungsnachweis);
            this.gbBuchNachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBuchNachweis.Location = new System.Drawing.Point(0, 0);
            this.gbBuchNachweis.Name = "gbBuchNachweis";
            this.gbBuchNachweis.Size = new System.Drawing.Size(552, 160);
            this.gbBuchNachweis.TabIndex = 3;
            this.gbBuchNachweis.TabStop = false;
            this.gbBuchNachweis.Text = "Buchungsnachweis";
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
            this.chBText});
            this.lvBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungsnachweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungsnachweis.FullRowSelect = true;
            this.lvBuchungsnachweis.GridLines = true;
            this.lvBuchungsnachweis.HideSelection = false;
            this.lvBuchungsnachweis.Location = new System.Drawing.Point(3, 16);
            this.lvBuchungsnachweis.Name = "lvBuchungsnachweis";
            this.lvBuchungsnachweis.Protected = false;
            this.lvBuchungsnachweis.Size = new System.Drawing.Size(546, 141);
            this.lvBuchungsnachweis.TabIndex = 0;
            this.lvBuchungsnachweis.UseCompatibleStateImageBehavior = false;
            this.lvBuchungsnachweis.View = System.Windows.Forms.View.Details;
            // 
            // chKonto
            // 
            this.chKonto.Text = "Konto";
            this.chKonto.Width = 80;
            // 
            // chGKonto
            // 
            this.chGKonto.Text = "Gegenkonto";
            this.chGKonto.Width = 93;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Umsatz Soll";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzSoll.Width = 98;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Umsatz Haben";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHaben.Width = 106;
            // 
            // chBText
            // 
            this.chBText.Text = "Buchungstext";
            this.chBText.Width = 165;
            // 
            // BuchungsnachweisPanel
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            this.Controls.Add(this.panel1);
            this.Name = "BuchungsnachweisPanel";
            this.Size = new System.Drawing.Size(552, 160);
            this.panel1.ResumeLayout(false);
            this.gbBuchNachweis.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
