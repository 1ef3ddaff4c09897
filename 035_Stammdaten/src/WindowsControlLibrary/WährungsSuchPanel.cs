/*
 * Searches the Waehrung table and fills the list view with ISO code, name, rate and date for each
 * match. Typing in the search box starts a 500 ms timer, and its tick runs the search with the
 * box's text. Nothing happens until DataBase has set the connection: both the text handler and the
 * search return early while it is null. The text is split on spaces, and every word must be a
 * prefix of either the short code or the name.
 */
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary;

namespace WindowsControlLibrary {
    /// <summary>
    /// allows searching for Währung
    /// </summary>
    public partial class WährungsSuchPanel : SuchPanel {
        /// <summary>
        /// This is the only searchLocation the switch handles; any other value would leave each
        /// word's group as an empty "()".
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private int displayMax = 5000;

        /// <summary>
        /// Registers one column type per column, in the order the designer adds them: code, name,
        /// rate as Double, date as DateTime.
        /// </summary>
        public WährungsSuchPanel() {
            InitializeComponent();

            // listview columns
            WährungsListView.SetColumnTypes(new ZephirColumnTypes[] { 
                ZephirColumnTypes.Text, 
                ZephirColumnTypes.Text, 
                ZephirColumnTypes.Double, 
                ZephirColumnTypes.DateTime
            });
        }


        /// <summary>
        /// DB_Connection
        /// </summary>
        public DB_Connection DataBase {
            set { dbConn = value; }
        }

        /// <summary>
        /// listview for inserting search results
        /// </summary>
        public ZephirListView WährungsListView {
            get { return this.lvWährung; }
        }


        public override void SuchfeldFokussieren() {
            tbSuchText.Focus();
        }

        public override void SucheBeginnen() {
            SucheBeginnen(tbSuchText.Text, AlleFelder);
        }

        private void SucheBeginnen(string search, string searchLocation) {
            // beginnt den suchvorgang nach search
            // search: Suchtext, der in den Datenbanken gesucht werden soll

            if (dbConn == null)
                return;

            // ersetzen der Sonderzeichen, die die datenbank verwirren
            search = search.Replace("\\", "\\\\");
            // Backslashes are doubled first so the backslashes added here for _ and % are not
            // doubled again.
            search = search.Replace("_", "\\_");
            search = search.Replace("%", "\\%");
            search = search.Replace("'", "''");

            search = search.Replace("\"", "\\\"");
            // Turns the user's wildcards into SQL ones, so "eu*" becomes "eu%".
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            // ListView löschen
            lvWährung.Items.Clear();

            //gefundene datensätze
            IList items = null;

            // anfang abfrage
            string selectstring =
                " from Waehrung w " +
                " where w.waehrungID > 0 and ";

            // wildcards ersetzen
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            // Each word adds its own "(...)and" group. For example, "us dol" requires one column
            // to start with "us" and one to start with "dol".
            foreach (string searchstring in search.Split(' ')) {
                selectstring += "(";

                switch (searchLocation) {
                    case AlleFelder:
                        selectstring +=
                               "w.aKuerzel like '" + searchstring + "%' or " +
                               "w.aWaehrung like '" + searchstring + "%'";
                        break;
                }
                selectstring += ")and";
            }

            //letztes and abschneiden
            selectstring = selectstring.Substring(0, selectstring.Length - 3);

            // abfrage
            items = dbConn.getmore(" select w.waehrungID, w.aKuerzel, w.aWaehrung,fpKurs,dateAktDatum " + selectstring + " group by w.waehrungID");

            // alte ergebnisse löschen
            lvWährung.Items.Clear();

            // ListView mit Ergebnis auffüllen
            foreach (IList item in items) {
                ListViewItem newItem = new ListViewItem("" + item[1]);
                newItem.SubItems.Add("" + item[2]);
                newItem.SubItems.Add("" + item[3]);
                newItem.SubItems.Add("" + item[4]);

                // The Tag holds the waehrungID from column 0, so a selected row can be traced back
                // to its record.
                newItem.Tag = int.Parse(item[0].ToString());

                lvWährung.Items.Add(newItem);
            }
        }


        public int DisplayMax {
            get {
                return displayMax;
            }
            set {
                displayMax = value;
            }
        }


        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e) {
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e) {
            if (dbConn == null)
                return;

            // The timer is started only if it is not already running. A burst of typing therefore
            // searches 500 ms after its first keystroke, not its last.
            if (!suchVerzögerungsTimer.Enabled) {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e) {
            // The timer is stopped before searching, so the next keystroke can start it again.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        public override ZephirListView ActiveListView {
            get {
                return this.WährungsListView;
            }
        }
    }

}
