/*
 * Lists the return positions of one year in a search panel, each main position followed by its
 * detail lines. The constructor fills the year box from the position table, and each search builds
 * the rows from two queries: one for the main positions, then one per main position for its
 * matching details. Typing in the search box runs the search 500 ms later through the timer.
 * Clearing the box or switching tabs searches at once. A search returns nothing until a connection
 * arrives through User or DataBase.
 */
#region
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using Stammdaten;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
#endregion
namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    public partial class UStVASuchPanel : SuchPanel
    {
        #region fields
        /// <summary>
        /// Sets the tab caption and, when yearly, which position type the detail query reads.
        /// </summary>
        private FiBuModul.Base.Abrechnungsintervall typ;
        FiBuParameter fibuparameter;
        /// <summary>
        /// Caps only the number of main positions a search reads, not the detail rows added under
        /// them.
        /// </summary>
        int displayMax;
        /// <summary>
        /// Created on the first search and then reused for every main-position row.
        /// </summary>
        Font boldFont;
        #endregion
        #region properties
        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                // Only one tab exists here, so any other selection yields null.
                if (this.tabControl1.SelectedTab == this.tabUSt)
                    return this.lvUSTListView;
                else
                    return null;
            }
        }
        public override WindowsControlLibrary.Benutzerverwaltung.User User
        {
            set
            {
                user = value;
                // A null user leaves the previous connection in place.
                if (value != null)
                    dbConn = user.Datenbankverbindung;
            }
        }
        public DatabaseLibrary.DB_Connection DataBase
        {
            set { dbConn = value; }
        }
        public Abrechnungsintervall Typ
        {
            get { return typ; }
            set
            {
                typ = value;
                // Null and yearly both give the annual caption; every other interval gives the
                // advance-return caption.
                if (typ != null && typ != Abrechnungsintervall.Jährliche)
                    this.tabUSt.Text = "Umsatzsteuer - Voranmeldung".Translate();
                else
                    this.tabUSt.Text = "Umsatzsteuererklärung".Translate();
            }
        }
        public PositionsTyp PositionsTyp
        {
            // Fixed regardless of Typ, although a yearly Typ changes the detail query.
            get { return PositionsTyp.Voranmeldung; }
        }
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }
        #endregion
        #region Konstruktoren
        public UStVASuchPanel()
        {
            InitializeComponent();

            // Without a current user (designer), fibuparameter stays null and no year is listed.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            fibuparameter = FiBuParameter.GetFibuParameter();

            // The years of the layout, the latest selected; without any, the current business year.
            using (IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE eTyp=@eTyp AND Jahr>0 AND eSKR=@eSKR ORDER BY Jahr",
                new Parameter("eTyp", (int)PositionsTyp.Voranmeldung), new Parameter("eSKR", fibuparameter.SKR.ID)))
                while (reader.Read())
                    this.cobSuchFelder.Items.Add(reader.GetInt32(0));
            // An empty result still leaves one year to pick, so a later search has a selected
            // year.
            if (this.cobSuchFelder.Items.Count == 0)
                this.cobSuchFelder.Items.Add(fibuparameter.DateBeginnJahr.Year);
            this.cobSuchFelder.SelectedIndex = this.cobSuchFelder.Items.Count - 1;
        }
        #endregion
        #region abstrackte Methoden
        public override void Erweitern()
        {
            OnErweitern(buErweitern);
        }
        public override void Listenwechsel()
        {
            this.lvUSTListView.Focus();
            this.lvUSTListView.Select();
            // Selects the first row only when the list has rows.
            if (this.lvUSTListView.Items.Count > 0)
                this.lvUSTListView.Items[0].Selected = true;
        }
        public override void SucheBeginnen()
        {
            SucheBeginnen_USt();
        }

        public void SucheBeginnen_USt()
        {
            // Without a connection the list keeps its old rows.
            if (dbConn == null)
                return;

            this.lvUSTListView.Items.Clear();
            //SVA-Bereiche auslesen
            string FROM = " FROM UStPositionen u";
            FROM += " WHERE eTyp = " + ((int)PositionsTyp.Voranmeldung).ToString();

            FROM += " AND u.OPTIONS BETWEEN -1 AND 0";

            // Needs fibuparameter and a selected year, which the constructor sets only when a
            // current user exists.
            FROM += " AND jahr = " + cobSuchFelder.SelectedItem.ToString();
            FROM += " AND eSKR =" + fibuparameter.SKR.ID.ToString();


            // Grouping by position gives one row per main position, and DisplayMax goes into the
            // LIMIT clause.
            IList reader = dbConn.getmore(" SELECT u.UstPosition, u.aBezeichnung, u.jahr " + FROM + " GROUP BY u.UstPosition" +
                " LIMIT " + DisplayMax.ToString());

            Font arial = boldFont ?? (boldFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0));
            List<ListViewItem> items = new List<ListViewItem>();

            foreach (IList record in reader)
            {
                // A null position number gives an empty first column.
                ListViewItem item = new ListViewItem(record[0]?.ToString() ?? "");
                item.SubItems.Add(record[1].ToString());
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.Font = arial;

                // Main rows carry this object as Tag while detail rows carry an int id, so the
                // Tag's type tells the two apart.
                UStHauptPosition Hauptposition = new UStHauptPosition(PositionsTyp.Voranmeldung, Convert.ToInt32(record[2]), Convert.ToInt32(record[0]), record[1].ToString(), fibuparameter.SKR);
                item.Tag = Hauptposition;
                items.Add(item);

                //Positionen auslesen
                FROM = " FROM UStPositionen u";
                // For a yearly interval the details come from the annual-return type, while the
                // main positions still come from the advance-return type.
                if(this.tabControl1.SelectedTab == this.tabUSt && typ == Abrechnungsintervall.Jährliche)
                    FROM += " WHERE eTyp = " + ((int)PositionsTyp.Umsatzsteuererklärung).ToString();
                else
                    FROM += " WHERE eTyp = " + ((int)PositionsTyp.Voranmeldung).ToString();

                FROM += " AND u.UstPosition= " + record[0].ToString() +
                    " AND jahr =" + cobSuchFelder.SelectedItem?.ToString() +
                    " AND eSKR =" + fibuparameter.SKR.ID.ToString();

                // Doubles backslashes and single quotes before the text is placed in quotes; for
                // example, O'Neil becomes O''Neil.
                string suchText = this.tbSuchText.Text.Replace("\\", "\\\\").Replace("'", "''");
                // The filter applies only to detail rows, so every main position stays listed even
                // when none of its details match.
                if (this.tbSuchText.Text != "")
                    FROM += " AND (aBezeichnung LIKE '%" + suchText + "%'" +
                         " OR UStZeile LIKE '%" + suchText + "%'" +
                         " OR UStspalte LIKE '%" + suchText + "%'" +
                         " OR Kennzahl LIKE '%" + suchText + "%'" +
                         " OR adetailliert LIKE '%" + suchText + "%')";


                using (IDataReaderEx datareader = dbConn.getResultReaderEx(" SELECT u.aDetailliert, UStZeile, UStSpalte, Kennzahl, u.USTID " + FROM +
                    " ORDER BY u.UStZeile,u.UStSpalte", System.Array.Empty<Parameter>()))
                {
                    while (datareader.Read())
                    {
                        // Sized by the column count and filled by each header's Index, so the
                        // values land in the right columns even after the user reorders columns.
                        ListViewItem i = new ListViewItem(new string[this.lvUSTListView.Columns.Count]);
                        i.SubItems[this.chUSTID.Index].Text = datareader.GetString("Kennzahl");
                        i.SubItems[this.chUSTZeile.Index].Text = datareader.GetString("UStZeile");
                        i.SubItems[this.chUSTSpalte.Index].Text = datareader.GetString("UStSpalte");
                        // The text column is read as JSON in the current user's language.
                        i.SubItems[this.chBereich.Index].Text = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, datareader.GetString("aDetailliert")).GetString();
                        i.Tag = datareader.GetInt32("USTID");
                        items.Add(i);
                    }
                }
            }
            // All rows are added in one call after both queries have finished.
            this.lvUSTListView.Items.AddRange(items.ToArray());
            // The count shown includes main rows as well as detail rows.
            DisplayResultStatus(tbSearchResult, this.lvUSTListView.Items.Count);            
        }

        public override void SuchfeldFokussieren()
        {
        }
        #endregion

        #region Eventhandling
        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            Erweitern();
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each tick run the search only once.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Runs before the focus change, so the list already holds its new rows when it gets
            // focus.
            SucheBeginnen_USt();
            if (this.tabControl1.SelectedTab == this.tabUSt)
                this.lvUSTListView.Focus();
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            // Emptying the box starts the search at once, so the list shows all positions again.
            if (this.tbSuchText.Text.Length != 0)
            {
                // Clears the old result count while the user is still typing.
                tbSearchResult.Text = "";
                // While the timer runs, more keystrokes do not postpone it: keys typed at 0, 200
                // and 400 ms give one search at 500 ms.
                if (!suchVerzögerungsTimer.Enabled)
                {
                    suchVerzögerungsTimer.Interval = 500;
                    suchVerzögerungsTimer.Start();
                }
            }
            else
                SucheBeginnen();
        }
        #endregion
    }
}
