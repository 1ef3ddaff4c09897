/*
 * Searches the letter templates in the vorlagen table and lists them in the list view, filtered by
 * a search text and a chosen column. Changes to the text box or the column combo are passed on to
 * OnBenutzereingabe. SucheBeginnen first counts the matches and reports that count in laText, then
 * refills the list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;


namespace WaWi.Postbuch
{
    public partial class BriefeEinrichtungSuchPanel : SuchPanel
    {
        public BriefeEinrichtungSuchPanel()
        {
            // Set before InitializeComponent, so every search is capped at 500 rows unless a
            // caller changes it.
            DisplayMax = 500;

            InitializeComponent();

            // With no current user, the designer captions stay and no handlers are attached, so
            // typing never starts a search.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            chBezeichnung.Text = Bezeichnung;
            chErweiterung.Text = Erweiterung;
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Bezeichnung);
            cobSuchFelder.Items.Add(Erweiterung);
            cobSuchFelder.SelectedItem = AlleFelder;

            tbSuchText.TextChanged += tbSuchText_TextChanged;
            cobSuchFelder.SelectedIndexChanged += cobSuchFelder_SelectedIndexChanged;
        }

        public override ZephirListView ActiveListView
        {
            get { return lvVorlagen; }
        }

        public ZephirListView VorlagenListView
        {
            get { return this.lvVorlagen; }
        }

        public int DisplayMax { get; set; }

        /// <summary>
        /// These translated strings fill the combo and are also compared against the combo text in
        /// SucheBeginnen, so both uses must match exactly.
        /// </summary>
        private string AlleFelder = Sprachtools.Translate("Alle Felder");
        private string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        private string Erweiterung = Sprachtools.Translate("Erweiterung");

        public override void SucheBeginnen()
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        private void SucheBeginnen(string Suchstring, string Spalte)
        {
            if (dbConn == null) return;

            // SUBSTR with -4 takes the last four characters, e.g. "brief.docx" gives "docx" and
            // "brief.odt" gives ".odt".
            string sqlSelect = "SELECT vorlageID, aName, SUBSTR(aFilename, -4) AS aErweiterung, vorlageID ";
            string sqlWhere = "FROM vorlagen WHERE ";
            // An empty search text becomes "*", and an empty column falls back to all fields.
            if (Suchstring == String.Empty) Suchstring = "*";
            if (Spalte == String.Empty) Spalte = AlleFelder;

            if (Spalte == Bezeichnung)
            {
                sqlWhere += SucheToolkit.GetSuchString(new string[] { "aName" }, Suchstring);
            }
            else if (Spalte == Erweiterung)
            {
                sqlWhere += SucheToolkit.GetSuchString(new string[] { "SUBSTR(aFilename, -4)" }, Suchstring);
            }
            else
            {
                sqlWhere += SucheToolkit.GetSuchString(new string[] {
                    "aName", "SUBSTR(aFilename, -4)", "vorlageID" }, Suchstring);
            }

            // The count uses the WHERE clause before LIMIT is added, so with 730 matches and
            // DisplayMax 500 the status gets 730 while only 500 rows load.
            int iResult = Int32.Parse(dbConn.gettext("SELECT COUNT(DISTINCT vorlageID) " + sqlWhere));
            if (iResult > DisplayMax)
            {
                sqlWhere += " LIMIT " + DisplayMax.ToString();
            }
            DisplayResultStatus(laText, iResult);

            using (IDataReaderEx rdr = dbConn.getResultReaderEx(sqlSelect + sqlWhere))
            {
                lvVorlagen.Empty();
                while (rdr.Read())
                {
                    // Each row gets one empty cell per column, so the cells can be addressed
                    // through each header's Index.
                    ListViewItem item = new ListViewItem(new string[lvVorlagen.Columns.Count]);
                    item.SubItems[chBezeichnung.Index].Text = rdr.GetString("aName");
                    item.SubItems[chErweiterung.Index].Text = rdr.GetString("aErweiterung");
                    // The template id is kept in Tag so that users of VorlagenListView can
                    // identify the selected row.
                    item.Tag = rdr.GetInt32("vorlageID");
                    lvVorlagen.Items.Add(item);
                }
            }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
    }
}
