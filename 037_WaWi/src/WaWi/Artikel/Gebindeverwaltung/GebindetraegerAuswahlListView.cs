/*
 * List view that shows carriers by article number, name and unit price, with each row's Tag
 * holding its carrier. A selection change updates AktGebindeträger and raises
 * OnGebindeAuswahlChanged, which the selection dialog listens to.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public partial class GebindeträgerAuswahlListView : ZephirListView
	{
		#region Ereignisse

        public event EventHandler OnGebindeAuswahlChanged;
		
		#endregion

		#region Variablen

        private ColumnHeader chBezeichnung;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chEinzelPreis;
		#endregion

		#region Konstruktor
        public GebindeträgerAuswahlListView() : base()
		{
			InitializeComponent();
			InitColumns();
			SelectedIndexChanged += new EventHandler(GebindeträgerAuswahlListView_SelectedIndexChanged); 
		}

		#endregion

		#region public Funktionen

		private void InitColumns()
		{
			this.chBezeichnung = new ColumnHeader();
			this.chArtikelnummer = new ColumnHeader();
			this.chEinzelPreis = new ColumnHeader();
			this.SuspendLayout();

			this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 200;
			this.chArtikelnummer.Text = "Artikelnummer";
			this.chEinzelPreis.Text = "EinzelPreis";

			// The AddRange order fixes the display order: number, name, price. FillListview
			// addresses cells through each column's Index, so reordering here needs no change
			// there.
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chArtikelnummer, chBezeichnung, chEinzelPreis});
			this.EnableColorListView = true;
			this.ResumeLayout(false);
		}

        /// <summary>
        /// The list is always cleared first, so a null or empty argument leaves it empty. Every
        /// carrier must have a loadable GebindeträgerArtikel. Rows are added with AddOptimiert, and
        /// ShowAddedListViewItems is called once after the loop.
        /// </summary>
        public void FillListview(List<Gebindeträger> listGebindeträger)
		{
			this.Items.Clear();
            if (listGebindeträger != null && listGebindeträger.Count > 0)
			{
                foreach (Gebindeträger gebindeträger in listGebindeträger)
				{
					ListViewItem item = new ListViewItem(new string[this.Columns.Count]);
					item.SubItems[this.chBezeichnung.Index].Text = gebindeträger.GebindeträgerArtikel.Bezeichnung;
                    item.SubItems[this.chArtikelnummer.Index].Text = gebindeträger.GebindeträgerArtikel.Artikelnummer;
                    item.SubItems[this.chEinzelPreis.Index].Text = (Format.NKSMinAnzeige(gebindeträger.Einzelpreis));
                    item.Tag = gebindeträger;
					this.Items.AddOptimiert(item);
				}
				this.Items.ShowAddedListViewItems();
			}
		}

        Gebindeträger aktGebindeträger;

		/// <summary>
        /// Der aktuell selektierte Gebindeträger.
		/// </summary>
        public Gebindeträger AktGebindeträger
		{
            get { return aktGebindeträger; }
		}

		/// <summary>
		/// The first selected item's Tag is the carrier stored by FillListview; with no selection
		/// the current carrier resets to null. Subscribers receive null event arguments.
		/// </summary>
		private void GebindeträgerAuswahlListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((this.SelectedItems.Count > 0) && (this.SelectedItems[0] != null))
			{
				aktGebindeträger = (Gebindeträger)this.SelectedItems[0].Tag;
			}
			else
			{
				aktGebindeträger = null;
			}
			if (OnGebindeAuswahlChanged != null)
			{
				OnGebindeAuswahlChanged(this, null);
			}
		}

		#endregion
	}
}
