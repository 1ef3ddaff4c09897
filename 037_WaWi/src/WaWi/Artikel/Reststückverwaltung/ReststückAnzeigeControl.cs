/*
 * Shows remnant pieces in a list view with a checkbox that switches to archived entries.
 * Init(artikel) stores the article, builds the number format, binds the list to the article and
 * fills it. Toggling the checkbox sets the list's archive flag and refills it. Item-check events
 * are passed on to subscribers, and selection changes push the selected row's storage location to
 * HasLagerPlatz.
 */
using System;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using System.Resources;

namespace WaWi.Artikel.Reststückverwaltung
{
    /// <summary>
    /// Control zum Anzeigen aller Reststücke
    /// </summary>
    public partial class ReststückAnzeigeControl : UserControl
    {
        private Artikelstamm.Artikel artikel;
        private string format;

        /// <summary>
        /// Optional receiver of the selected row's storage location; while null, selection changes
        /// are ignored.
        /// </summary>
        public IHasLagerPlatz HasLagerPlatz;

        public event EventHandler<ItemCheckedEventArgs> ItemChecked;

        public ReststückAnzeigeControl()
        {
            InitializeComponent();
            // Without a current user the format is not built here; Init(artikel) builds it later.
            if (User.Current == null)
            {
                return;
            }
            GetAnzeigeNKS();
        }

        public void Init()
        {
            // Shrinks the top panel to end 2 pixels below the checkbox; with the designer values,
            // 3 + 18 + 2 gives 23.
            plAnzeige.Height = cbArchiv.Location.Y + cbArchiv.Height + 2;
            lvReststücke.Init();
        }

        public void Init(Artikelstamm.Artikel artikel)
        {
            this.artikel = artikel;
            plAnzeige.Height = cbArchiv.Location.Y + cbArchiv.Height + 2;
            GetAnzeigeNKS();
            lvReststücke.Init(artikel);
            lvReststücke.FillListView();
        }

        private void GetAnzeigeNKS()
        {
            // Builds a standard numeric format string from the configured decimal places, so 2
            // gives "n2".
            format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            lvReststücke.Archiv = cbArchiv.Checked;
            lvReststücke.FillListView();
        }

        private void lvReststücke_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (ItemChecked != null)
            {
                ItemChecked(sender, e);
            }
        }

        private void lvReststücke_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (HasLagerPlatz != null)
            {
                if (lvReststücke.SelectedItems.Count == 0)
                {
                    // An empty selection clears the location.
                    HasLagerPlatz.Lagerplatz = null;
                }
                else
                {
                    // Takes the storage location from the Tag of the list view's "Lager" column cell
                    // of the first selected row, found by that column's index. If the Tag holds
                    // anything other than a LagerPlatz, the location is set to null.
                    HasLagerPlatz.Lagerplatz = lvReststücke.SelectedItems[0].SubItems[lvReststücke.chLagerBezeichnung.Index].Tag as LagerPlatz;
                }
            }
        }
    }
}
