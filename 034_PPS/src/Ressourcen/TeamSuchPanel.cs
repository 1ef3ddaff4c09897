/*
 * A search panel for entries of the ArbeitskraftGruppe table that fills lvTeam from a SQL query.
 * Changing the search text or the search field calls AbfrageBeginnen, which builds a WHERE
 * fragment in query through SucheToolkit.GetSuchString, may append a number range from
 * ErweiterungAbfragen, reads all rows into a buffer and then replaces the list items. The
 * nichtzugeordnete flag, set through NichtzugeordneteAnzeigen or the checkbox, switches to a query
 * prefix with an extra IS NULL condition. On load the panel records the full height of the search
 * box and toggles the extended area once, so it starts collapsed.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen
{
    /// <summary>
    /// Zusammenfassung für TeamSuchPanel.
    /// </summary>
    public partial class TeamSuchPanel : SuchPanel
    {
        #region Columns
        /// <summary>
        /// These strings are both the combo box entries and the switch labels in AbfrageBeginnen,
        /// which compares against cobSuchArt.Text, so an entry and its label must stay identical.
        /// </summary>
        private const string AlleFelder="Alle Felder";
        private const string Bezeichnung="Bezeichnung";
        private const string MatchCode="Matchcode";
        private const string Nummer="Nummer";
        #endregion

        /// <summary>
        /// Set once in the Load handler before the first toggle, so expanding can restore the
        /// designer height of gbSuche.
        /// </summary>
        int originalHeight; //original Hoehe der GroupBox, für extended
        bool extended = true;
        bool click;

        /// <summary>
        /// Holds only the WHERE fragment of the last search, without the SELECT prefix;
        /// ErweiterungAbfragen appends to it, so it must run after the switch has filled it.
        /// </summary>
        public string query;


        public TeamSuchPanel()
        {
            // Erforderlich für Windows-Formularkatalog-Unterstützung
            InitializeComponent();

            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);
            cobSuchArt.SelectedIndex = 0;

            lvTeam.SetColumnTypes(ZephirColumnTypes.Text,
                                  ZephirColumnTypes.Text,
                                  ZephirColumnTypes.Text,
                                  ZephirColumnTypes.Text);
            User = Benutzerverwaltung.User.Current;
        }

        #region Implementiertes Interface
        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            // No query runs while user is null.
            if (user != null)
            {
                AbfrageBeginnen(tbSuche.Text,cobSuchArt.Text);
            }
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (user != null)
            {
                AbfrageBeginnen(tbSuche.Text,cobSuchArt.Text);
            }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
        }

        public override void Listenwechsel(){
			if (gbTeam.Activated) {lvTeam.Focus();}
		}

        public override ZephirListView ActiveListView
        {
            get
            {
                return lvTeam;
            }
        }

        public void AbfrageBeginnen(string search, string Art)
        {
            if (dbConn == null)
                return;
            string queryTeam;
            if (nichtzugeordnete)
                queryTeam = "SELECT ArbeitskraftGruppenID,aGruppenNummer,aBezeichnung,aMatchCode,eStatus FROM ArbeitskraftGruppe WHERE 1=1 AND ArbeitskraftGruppenID IS NULL AND ";
            else
                queryTeam = "SELECT ArbeitskraftGruppenID,aGruppenNummer,aBezeichnung,aMatchCode,eStatus FROM ArbeitskraftGruppe WHERE 1=1 AND ";

            // An empty search box is passed on as "*", the same value the NichtzugeordneteAnzeigen
            // setter uses for a full search.
            if (search == "")
                search = "*";
            query = "";
            switch (Art)
            {
                case AlleFelder:
                    query += SucheToolkit.GetSuchString(new string[] {"aGruppenNummer", "aBezeichnung", "aMatchCode"},
                                                        search);
                    break;

                case Bezeichnung:
                    query += SucheToolkit.GetSuchString(new string[] {"aBezeichnung"}, search);
                    break;

                case MatchCode:
                    query += SucheToolkit.GetSuchString(new string[] {"aMatchCode"}, search);
                    break;

                case Nummer:
                    query += SucheToolkit.GetSuchString(new string[] {"aGruppenNummer"}, search);
                    break;
            }
            // Starts as true and false; the Load handler calls the click handler, which sets click
            // to true and extended to false. After that, each later click flips extended, so the
            // range filter applies only while the area is expanded.
            if (extended && click)
                ErweiterungAbfragen();
            // Rows are collected first so the list is cleared and refilled only after the reader
            // is closed, inside one BeginUpdate/EndUpdate pair.
            var liste = new ArrayList(1000);
            using (var l = dbConn.getResultReaderEx(queryTeam + query))
            {
                while (l.Read())
                {
                    // One empty subitem per column lets each value be placed by the Index of its
                    // column header.
                    ListViewItem lvi = new ListViewItem(new string[lvTeam.Columns.Count]);
                    lvi.SubItems[chNr.Index].Text = l.GetString("aGruppenNummer");
                    lvi.SubItems[chMatch.Index].Text = l.GetString("aMatchCode");
                    lvi.SubItems[chBezeichnung.Index].Text = l.GetString("aBezeichnung");
                    lvi.SubItems[chStatus.Index].Text = l.GetString("eStatus");
                    // The group ID is kept in Tag; the row with ID 1 is drawn blue.
                    lvi.Tag = l.GetInt32("ArbeitskraftGruppenID");
                    if ((int) lvi.Tag == 1)
                        lvi.ForeColor = Color.Blue;
                    liste.Add(lvi);
                }
            }
            lvTeam.Items.Clear();
            lvTeam.BeginUpdate();
            foreach (ListViewItem l in liste)
                lvTeam.Items.Add(l);
            lvTeam.EndUpdate();
        }

        public void ErweiterungAbfragen()
        {
            if (extended)
            {
                if (!string.IsNullOrEmpty(tbNummerVon.Text))
                    query += " and aGruppenNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
                if (!string.IsNullOrEmpty(tbNummerBis.Text))
                    query += " and aGruppenNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
            }
        }

        public override void SucheBeginnen() {}


        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            //Erweiterte Suche mit vielen Feldern
            extended = !extended;
            click = true;
            if (extended) // erweiterte Suche
            {
                gbSuche.Height = originalHeight;
                buErweitern.Text = Sprachtools.Translate("Verringern");
                buErweitern.ImageIndex = 1; //vorheriges Bild
            }
            else
            {
                // The box is cut at the top of cobGruppeVon in gbSuche coordinates. That control
                // sits at Y 96, so 152 becomes 96 and hides both range rows.
                gbSuche.Height = gbSuche.PointToClient(cobGruppeVon.PointToScreen(new Point(0, 0))).Y;
                buErweitern.Text = Sprachtools.Translate("Erweitern");
                buErweitern.ImageIndex = 0; //nextes Bild
            }
        }

        private void TeamGruppenSuchPanel_Load(object sender, System.EventArgs e)
        {
            originalHeight = gbSuche.Height;
            // Runs the toggle once: extended goes from true to false, so the panel opens collapsed
            // with the "Erweitern" label.
            buErweitern_Click(null, null);
        }


        private bool nichtzugeordnete;

        public bool NichtzugeordneteAnzeigen
        {
            set
            {
                nichtzugeordnete = value;
                // Checks and enables the checkbox and runs a full search at once; setting
                // tbSuche.Text afterwards raises TextChanged, which queries again if user is set.
                if (nichtzugeordnete)
                {
                    cbTeam.Checked = true;
                    cbTeam.Enabled = true;
                    AbfrageBeginnen("*",AlleFelder);
                    tbSuche.Text = Sprachtools.Translate("*");
                }
                else
                    cbTeam.Enabled = false;
            }
            get { return nichtzugeordnete;}
        }

        /// <summary>
        /// Only updates the flag and the text colour; the new filter takes effect with the next
        /// AbfrageBeginnen call.
        /// </summary>
        private void cbTeam_CheckedChanged(object sender, EventArgs e)
        {
            if (cbTeam.Checked)
            {
                nichtzugeordnete = true;
                cbTeam.ForeColor = Color.Blue;
            }
            else
            {
                nichtzugeordnete = false;
                cbTeam.ForeColor = Color.Black;
            }
        }
        #endregion
    }
}
