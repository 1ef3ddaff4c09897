/*
 * Searches the contracts of one WaWi area and lists them, rerunning the search whenever the search
 * text, the search field or the "active only" checkbox changes. The private SucheBeginnen builds
 * an SQL query from the area ID, a condition from SucheToolkit.GetSuchString for the chosen
 * columns and the optional active filter. It then replaces all rows of the list view in one step.
 * Each row carries the contract ID in Tag and an image index marking pending activation or a due
 * date, and the mouse-move handler reads that index to show a tooltip over the icon column. No
 * search runs until WaWiBereich is set and while noSuche is true.
 */
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using FiBuModul.Base;
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Verträge
{
    public partial class VerträgeSuchPanel : SuchPanel
    {
        /// <summary>
        /// Image indexes into the list view's icons; the tooltip handler compares ImageIndex
        /// against these same fields, so both places stay in step, and -1 means no icon.
        /// </summary>
        private int AktivierungAusstehend = 1;
        private int Fällig=0;
        
        /// <summary>
        /// These texts are compared by reference-equal string value against the search location;
        /// the parameterless SucheBeginnen passes the selected search field, or AlleFelder when
        /// no field is selected.
        /// </summary>
        private string AlleFelder = "Alle Felder";
        /// <summary>
        /// These texts must equal the combo box entries exactly; any other selected text falls
        /// through to the " 1=1 " branch, which applies no text filter.
        /// </summary>
        private string Nummer = "Nummer";
        private string Bezeichnung = "Bezeichnung";
        private string Geschäftspartner = "Geschäftspartner";

        //für die Initialisierung des Panel
        private bool noSuche = false;

        /// <summary>
        /// Last tooltip text set; it is passed to each new RequestToolTipEventArgs and reset to
        /// empty whenever no icon is under the pointer.
        /// </summary>
        private string Oldtext;
        #region Methoden

        /// <summary>
        /// Refreshes one row from a Vertrag using the same column layout as the search: 0 number, 1
        /// partner, 2 description, 3 next date. A null lvi is ignored, the partner column changes
        /// only when a template document exists, and the icon is left untouched.
        /// </summary>
        public void UpdateListViewItem(ListViewItem lvi, Vertrag vertrag)
        {
            if (lvi != null)
            {
                lvi.Tag = vertrag.ID;
                lvi.SubItems[0].Text = vertrag.Vertragsnummer;
                lvi.SubItems[2].Text = vertrag.Bezeichnung;
                if (vertrag.VorlageBelegErzeugt)
                { lvi.SubItems[1].Text = vertrag.VorlageBeleg.Geschäftspartner == null ? "" : vertrag.VorlageBeleg.Geschäftspartner.FirmBez1.ToString(); }
                lvi.SubItems[3].Text = vertrag.NächsterTermin == null ? "" : vertrag.NächsterTermin.Date.ToShortDateString();

            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Verträge-ListView
        /// </summary>
        public ZephirListView VerträgeListView
        {
            get { return lvVerträge; }
        }

        /// <summary>
        /// Nur aktive
        /// </summary>
        public bool NurAktiv
        {
            get { return cbNurAktiv.Checked; }
            set { cbNurAktiv.Checked = value; }
        }

        #endregion

        /// <summary>
        /// Initiiert die Suchfokussierung. Verschiebt die Schreibmarke in das Suchfeld
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        public override void SucheBeginnen()
        {
            // With no combo entry selected, the search runs over all three fields.
            SucheBeginnen(tbSuchText.Text, cobSuchort.SelectedIndex < 0 ? AlleFelder : cobSuchort.Text);
        }

        
        /// <summary>
        /// Must be set before any search; its ID restricts the query to one area.
        /// </summary>
        FiBuModul.Base.WaWiBereich bereich;
        
        public FiBuModul.Base.WaWiBereich WaWiBereich
        {
            get { return bereich; }
            set { bereich = value; }
        }      

        /// <summary>
        /// The base query ends with " and ", so every branch below must append one complete
        /// condition for the SQL to stay valid.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {

            //Der Suchbereich muss gesetzt sein
            if (noSuche || bereich == null) { return; }
            String sqlSuche = "select v.aNummer, v.aBezeichnung, v.dateNaechsterTermin, b.aLieferantenBez, v.vertragID, v.bAktivierungAusstehend, v.bAktiv from Vertraege v left join einkaufbeleg b on b.belegID=v.VorlageBelegID where eWaWiBereich=" + bereich.ID.ToString()+" and ";
            //Suchfelder unterscheiden

            if (searchLocation == Nummer)
            {
                sqlSuche += SucheToolkit.GetSuchString(new string[] { "v.aNummer" }, search);
            }
            else if (searchLocation == Bezeichnung)
            {
                sqlSuche += SucheToolkit.GetSuchString(new string[] { "v.aBezeichnung" }, search);
            }
            else if (searchLocation == this.Geschäftspartner)
            {
                sqlSuche += SucheToolkit.GetSuchString(new string[] { "b.aLieferantenBez" }, search);
            }
            else if (searchLocation == AlleFelder)
            {
                sqlSuche += SucheToolkit.GetSuchString(new string[] { "v.aNummer", "v.aBezeichnung", "b.aLieferantenBez" }, search);
            }
            else
            {
                // An unrecognised search location still needs a condition after the trailing
                // "and"; 1=1 matches every row.
                sqlSuche += " 1=1 ";
            }

            //Nur aktive Verträge werden gelistet.
            if (cbNurAktiv.Checked) { sqlSuche += " and bAktiv=1"; }
            
            // Rows are collected first and swapped in with Clear plus AddRange after the reader is
            // closed.
            List<ListViewItem> lvis = new List<ListViewItem>();
            using (IDataReaderEx drEx = User.Current.Datenbankverbindung.getResultReaderEx(sqlSuche))
            {
                while (drEx.Read())
                {
                    // One empty string per column creates SubItems 0 to 3 up front, so the indexed
                    // assignments below need at least four columns.
                    ListViewItem lvi = new ListViewItem(new string[lvVerträge.Columns.Count]);
                    lvi.SubItems[0].Text = drEx.GetString("aNummer");
                    lvi.SubItems[2].Text = drEx.GetString("aBezeichnung");
                    lvi.SubItems[1].Text = drEx.GetString("aLieferantenBez");
                 
                    ZephirDate zdate=drEx.GetZephirDate("dateNaechsterTermin");
                    lvi.SubItems[3].Text = zdate == null?"":zdate.Date.ToShortDateString();

                    // Icon priority: pending activation on an active contract wins, then "due"
                    // when the database server's current date is on or after the next date, else
                    // no icon. Example: not pending, next date yesterday gives Fällig (0).
                    if (drEx.GetBoolean("bAktivierungAusstehend")&&drEx.GetBoolean("bAktiv"))
                        lvi.ImageIndex = AktivierungAusstehend;
                    else if ((new ZephirDate(User.Current.Datenbankverbindung.GetDateTime())) >= drEx.GetZephirDate("dateNaechsterTermin"))
                        lvi.ImageIndex = Fällig;
                    else
                        lvi.ImageIndex = -1;

                    // Stores the contract ID as an int, matching what UpdateListViewItem writes
                    // from vertrag.ID.
                    lvi.Tag = drEx.GetInt32("vertragID");

                    lvis.Add(lvi);
                }
            }
            lvVerträge.Items.Clear();
            lvVerträge.Items.AddRange(lvis.ToArray());

            //umbenennen des Labels
            if( lvVerträge.Items.Count>0)
                laDatensätze.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}",lvVerträge.Items.Count);
            else
                laDatensätze.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden.");
        }

        /// <summary>
        /// Each of these handlers reruns the full database search, so every keystroke in the text
        /// box issues a query.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void cbNurAktiv_CheckedChanged(object sender, EventArgs e)
        {
           SucheBeginnen();
        }

        public override ZephirListView ActiveListView 
        {
            get { return lvVerträge; }
        }

        /// <summary>
        /// Expanding is handed to the base class together with the button.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(buErweitern);
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        private void lvVerträge_RequestToolTip(object sender, MouseEventArgs e)
        {
            if (lvVerträge.Items.Count == 0)
            {
                Oldtext = "";
                return;
            }
            // Estimates the hovered row from the top visible row (scroll position) plus the
            // pointer height below a 20-pixel header at 19 pixels per row. Example: scroll
            // position 5 and e.Y 60 give 5 + 40 / 19 = 5 + 2 = row 7 with integer division.
            int index = Win32.GetScrollPos(this.lvVerträge.Handle, (int)Win32.ScrollBarFlags.Vertical) + (e.Y - 20) / 19;
            if (index < 0 || index >= lvVerträge.Items.Count)
            {
                Oldtext = "";
                return;
            }
            ListViewItem lvi = lvVerträge.Items[index];

            //Wenn die Maus über dem Symbol steht, soll der Infotext angezeigt werden
            if (lvi != null && e.X < 34)
            {
                RequestToolTipEventArgs ee = new RequestToolTipEventArgs(lvi);

                ee.Oldtext = Oldtext;

                if (lvi.ImageIndex == Fällig)
                {
                    Oldtext = Sprachtools.Translate("Der Vertrag ist Fällig.");
                    ee.SetToolTip(Oldtext);
                    
                }
                else if (lvi.ImageIndex == AktivierungAusstehend)
                {
                    Oldtext = Sprachtools.Translate("Der Vertrag muss noch freigegeben werden.");
                    ee.SetToolTip(Oldtext);
                    
                }
                else
                {
                    Oldtext = "";
                    ee.SetToolTip(null);
                }
                return;
            }

            // Outside the icon area the tooltip is cleared and Oldtext reset.
            RequestToolTipEventArgs et = new RequestToolTipEventArgs(lvi);

            Oldtext = "";
            et.SetToolTip(null);
        }
      

        
    }
}
