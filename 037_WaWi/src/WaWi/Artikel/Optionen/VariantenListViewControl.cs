/*
 * List view that shows the non-default variants of a base article with their stock figures, one
 * row per variant. Each row carries its Artikel in Tag, and UpdateLVI alone turns that Artikel
 * into cell texts, so loading, adding and refreshing all pass through it. FindByID locates rows by
 * article ID, which lets UpdateVariante refresh a row from a newer Artikel object.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Optionen
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using WaWi.Artikel.Artikelstamm;

    /// <summary>
    /// Summary description for VariantenListView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class VariantenListView : ZephirListView
    {
        public VariantenListView()
        {
            InitializeComponent();
            User user = User.Current;
        }

        public void AddVariante(Artikel Variante)
        {
            // The row gets one empty cell per column, so UpdateLVI can write SubItems by any
            // column's Index without going out of range.
            System.Windows.Forms.ListViewItem lviOption = new System.Windows.Forms.ListViewItem(new string[this.Columns.Count]);
            lviOption.Tag = Variante;
            UpdateLVI(lviOption);
            Items.Add(lviOption);
            lviOption.Selected = true;
        }

        public void ArtikelVariantenLaden(BasisArtikel Basisartikel, string Variantenummer)
        {
            // The list is emptied first, so a null base article leaves it empty rather than
            // showing the previous variants.
            Items.Clear();
            if (Basisartikel == null)
            {
                return;
            }
            foreach (Artikel Variante in Basisartikel.Varianten)
            {
                // Default variants are skipped; for the others Lagerverwaltung.Bestand is called
                // before UpdateLVI reads their stock figures.
                if (!Variante.IsDefault)
                {
                    Lagerverwaltung.Lagerverwaltung.Bestand(Variante, null);

                    System.Windows.Forms.ListViewItem lviOption = new System.Windows.Forms.ListViewItem(new string[this.Columns.Count]);
                    lviOption.Tag = Variante;
                    UpdateLVI(lviOption);
                    Items.Add(lviOption);
                    // Every row whose Addon equals Variantenummer is selected; an unmatched number
                    // selects nothing.
                    if (Variante.Addon == Variantenummer)
                    {
                        lviOption.Selected = true;
                    }
                }
            }
        }

        public System.Windows.Forms.ListViewItem? FindByID(Artikel Variante)
        {
            foreach (System.Windows.Forms.ListViewItem lvi in Items)
            {
                if (lvi.Tag is Artikel TempVariante)
                {
                    // Matching is by ID only, so the first row holding an Artikel with that ID is
                    // returned even if it is a different object; null means no row matched.
                    if (TempVariante.ID == Variante.ID)
                    {
                        return lvi;
                    }
                }
            }
            return null;
        }

        private void UpdateLVI(System.Windows.Forms.ListViewItem LVI)
        {
            if (LVI.Tag is Artikel Variante)
            {
                // Cells are addressed by each header's Index, so the column order set in the
                // designer need not match the order of these lines.
                LVI.SubItems[chKuerzel.Index].Text = Variante.Addon;
                LVI.SubItems[chNummer.Index].Text = Variante.Nummer;
                LVI.SubItems[chBezeichnung.Index].Text = Variante.Bezeichnung;
                LVI.SubItems[chBestand.Index].Text = Format.NKSMinAnzeige(Variante.Bestand);
                LVI.SubItems[chBestellt.Index].Text = Format.NKSMinAnzeige(Variante.Bestellt);
                LVI.SubItems[chReserviert.Index].Text = Format.NKSMinAnzeige(Variante.Reserviert);
                LVI.SubItems[chVerfügt.Index].Text = Format.NKSMinAnzeige(Variante.Verfügt);
                LVI.SubItems[chProduziert.Index].Text = Format.NKSMinAnzeige(Variante.Produziert);
                LVI.SubItems[chRetoureEK.Index].Text = Format.NKSMinAnzeige(Variante.RetoureEK);
                LVI.SubItems[chRetoureVK.Index].Text = Format.NKSMinAnzeige(Variante.RetoureVK);
                LVI.SubItems[chHerstellernummer.Index].Text = Variante.Herstellernummer;
            }
        }

        public void UpdateVariante(Artikel Variante)
        {
            System.Windows.Forms.ListViewItem? FoundLVI = FindByID(Variante);
            // An article without a row in the list is ignored, not added.
            if (FoundLVI != null)
            {
                FoundLVI.Tag = Variante;
                UpdateLVI(FoundLVI);
            }
        }
    }
}
