/*
 * Dialog for choosing a supplier for an outsourced service; OK is enabled only while the picker
 * holds a supplier with an ID above 2, rechecked on selection change and on leaving the picker.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;


namespace PPS.Fertigungsaufträge.Fremdleistung
{
	[System.ComponentModel.DesignerCategory("Form")]
	public partial class FlAnbieterAuswahlDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		public FlAnbieterAuswahlDlg()
		{
			InitializeComponent();

			// Sets the initial OK state before any picker event fires.
			this.UpdateOKButton(null, null);
		}

		public WaWi.Geschäftspartner.Lieferant Lieferant
		{
			get
			{
				return this.ucDlgLieferant.Lieferant;
			}
		}

		private void UpdateOKButton( object sender, EventArgs e )
		{
			this.OkButton.Enabled = this.ucDlgLieferant.Lieferant != null && this.ucDlgLieferant.Lieferant.ID > 2;
		}
	}
}
