/*
 * Shows the customer-specific sale prices of one article in a price list, keeping only the price
 * columns and adding a column for the customer's own article number. The host sets Kunde first and
 * then Artikel, because the Artikel setter reads the current customer when it loads the prices. If
 * the customer-number column is shown, that setter also loads the article's customer catalogue
 * entries. UpdateItem later looks up each row's number in those entries. The edit dialog for a
 * price receives the same customer.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ArtikelModul;

using KundenModul;
using WindowsControlLibrary;
using KundenkatalogModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
    public class VerkaufArtikelKundenpreiseControl : RabatteControl
    {
        private Artikel artikel;
        private Kunden kunde;
        private ColumnHeader chKundenkatalog;
        private IContainer components;

        List<Kundenkatalog> kundenkatalog = new List<Kundenkatalog>();

        public VerkaufArtikelKundenpreiseControl() :
            base()
        {
            // The columns removed here must already exist once InitializeComponent and the base
            // constructor have run. The customer-number column is added after them, so it becomes
            // the last column.
            InitializeComponent();

            ((ListView)lvStaffelpreise).Columns.Remove(this.chArtikel);
            ((ListView)lvStaffelpreise).Columns.Remove(this.chZeichnungsnummer);
            ((ListView)lvStaffelpreise).Columns.Remove(this.chArtikelnummer);
            ((ListView)lvStaffelpreise).Columns.Remove(this.chLieferzeit);

            KundenkatalogSpalte = true;
        }

        protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
        {
            // The dialog receives the customer current at the moment it opens, which may be null.
            return new VerkaufArtikelKundenpreiseDialog(rabatt, AnzeigeFilter, this.kunde);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool KundenkatalogSpalte
        {
            get
            {
                return chKundenkatalog != null;
            }
            set
            {
                // Leaving the value unchanged returns early, so the column is never added twice or
                // removed twice.
                if (KundenkatalogSpalte == value)
                    return;
                if (!value)
                {
                    ((ListView)lvStaffelpreise).Columns.Remove(chKundenkatalog);
                    // A null header is what the getter reads as "column hidden".
                    chKundenkatalog = null;
                    return;
                }

                chKundenkatalog = new ColumnHeader();
                chKundenkatalog.Text = "Kundenartikelnr.";
                chKundenkatalog.Width = 120;
                ((ListView)lvStaffelpreise).Columns.Add(chKundenkatalog);

                // The new column is appended, so its Index is the last position. Only that entry
                // of the column-type array is set to String before the array is passed back to the
                // list view.
                ZephirColumnTypes[] types = GetZephirColumnTypes();
                types[chKundenkatalog.Index] = ZephirColumnTypes.String;
                ((ZephirListView)lvStaffelpreise).SetColumnTypes(types);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Artikel Artikel
        {
            get
            {
                return this.artikel;
            }
            set
            {
                this.artikel = value;

                if (value != null)
                {
                    Cursor cursor = this.Cursor;

                    try
                    {
                        if (ParentForm != null)
                            ParentForm.Cursor = Cursors.WaitCursor;
                        if (KundenkatalogSpalte)
                            kundenkatalog = Kundenkatalog.LoadKundenkatalogartikel(null, value, null, false);
                        // Without a customer, the overload taking 0 is used. Setting Kunde after
                        // Artikel does not reload the prices.
                        this.Rabatte = (this.kunde == null) ? RabattCollection.VerkaufArtikelKundenpreise(this.artikel, 0) : RabattCollection.VerkaufArtikelKundenpreise(this.artikel, this.kunde);
                    }
                    finally
                    {
                        if (ParentForm != null)
                            ParentForm.Cursor = cursor;
                    }
                }
                else
                {
                    // A null article clears the shown prices. The loaded catalogue entries are
                    // left as they are.
                    this.Rabatte = null;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Kunden Kunde
        {
            get
            {
                return this.kunde;
            }
            set
            {
                this.kunde = value;
            }
        }

        protected override void UpdateItem(ListViewItem lvi)
        {
            base.UpdateItem(lvi);

            if (KundenkatalogSpalte)
            {
                Rabatt r = lvi.Tag as Rabatt;
                // Clearing the cell first keeps a reused row from showing a stale number when no
                // catalogue entry matches.
                lvi.SubItems[chKundenkatalog.Index].Text = "";

                if (r != null && r.KundenID > 2)
                {
                    // Every entry is compared. If several match the row's customer ID, the last
                    // one in the list wins.
                    foreach (Kundenkatalog kk in this.kundenkatalog)
                        if (kk.KundenID == r.KundenID)
                            lvi.SubItems[chKundenkatalog.Index].Text = kk.Nummer;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();

            lvStaffelpreise.Size = new Size(624, 184);

            // VerkaufArtikelKundenpreiseControl
            this.Name = "VerkaufArtikelKundenpreiseControl";
            this.Size = new System.Drawing.Size(624, 184);
            this.ResumeLayout(false);
        }
    }
}
