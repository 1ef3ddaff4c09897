/*
 * Lists the non-default variants of a base article in four columns (manufacturer number, short
 * code, description, stock), keeping each variant object in its row's Tag. ArtikelVariantenLaden
 * rebuilds the whole list, while UpdateVariante and AddVariante change single rows. All three fill
 * the cells through UpdateLVI, and FindByID locates rows by article ID.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using System.Windows.Forms;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    /// <summary>
    /// Zusammenfassung für VariantenListView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class VariantenListView : ZephirListView
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ColumnHeader chHerstellernummer;

        private System.Windows.Forms.ColumnHeader chBestand;
        private System.Windows.Forms.ColumnHeader chKuerzel;
        private System.Windows.Forms.ColumnHeader chBezeichnung;


        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.chKuerzel = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chHerstellernummer = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chKuerzel
            // 
            this.chKuerzel.Text = "Kürzel";

            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 150;
            // 
            // chHerstellernummer
            // 
            this.chHerstellernummer.Text = "Hersteller Art.-Nr.";
            this.chHerstellernummer.Width = 100;

            this.chBestand.Text = "Bestand";
            this.chBestand.Width = 80;

            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHerstellernummer,
            this.chKuerzel,
            this.chBezeichnung,
            this.chBestand});
            this.ResumeLayout(false);
        }
        #endregion

        public VariantenListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is cleared first, so a null base article leaves it empty; a variant whose Addon
        /// equals variantenummer is selected.
        /// </summary>
        public void ArtikelVariantenLaden(BasisArtikel basisartikel, string variantenummer)
        {
            Items.Clear();
            if (basisartikel == null)
                return;

            foreach (Artikel a in basisartikel.Varianten)
            {
                if (!a.IsDefault)
                {
                    LagerModul.Lagerverwaltung.Bestand(a, null);
                    // Each row gets one empty subitem per column, so that UpdateLVI can write by
                    // column Index, which follows the AddRange order, not the field order.
                    ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
                    lvi.Tag = a;
                    UpdateLVI(lvi);
                    Items.Add(lvi);

                    if (a.Addon == variantenummer)
                        lvi.Selected = true;
                }
            }
        }

        /// <summary>
        /// Variants that are not already listed are ignored; AddVariante adds new ones.
        /// </summary>
        public void UpdateVariante(Artikel variante)
        {
            ListViewItem lvi = this.FindByID(variante);
            if (lvi != null)
            {
                lvi.Tag = variante;
                UpdateLVI(lvi);
            }
        }

        /// <summary>
        /// The new row is appended at the end and selected.
        /// </summary>
        public void AddVariante(Artikel variante)
        {
            ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
            lvi.Tag = variante;
            UpdateLVI(lvi);
            Items.Add(lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// Matching is by ID, not by reference, so a freshly loaded copy of a variant still finds
        /// its row; variante must not be null.
        /// </summary>
        public ListViewItem FindByID(Artikel variante)
        {
            foreach (ListViewItem lvi in this.Items)
            {
                Artikel vi = lvi.Tag as Artikel;
                if (vi != null && vi.ID == variante.ID)
                    return lvi;
            }
            return null;
        }

        /// <summary>
        /// Rows whose Tag is not an Artikel stay unchanged; stock is fetched anew on each refresh
        /// and formatted by NKSMinAnzeige.
        /// </summary>
        private void UpdateLVI(ListViewItem lvi)
        {
            Artikel item = lvi.Tag as Artikel;
            if (item != null)
            {
                decimal be = LagerModul.Lagerverwaltung.Bestand(item, null);

                lvi.SubItems[chHerstellernummer.Index].Text = item.Herstellernummer;
                lvi.SubItems[chKuerzel.Index].Text = item.Addon;
                lvi.SubItems[chBezeichnung.Index].Text = item.Bezeichnung;
                lvi.SubItems[chBestand.Index].Text = Fenvito.Format.NKSMinAnzeige(be);
            }
        }
    }
}
