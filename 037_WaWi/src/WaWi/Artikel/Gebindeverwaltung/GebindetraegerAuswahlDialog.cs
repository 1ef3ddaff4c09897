/*
 * Dialog for choosing one carrier from a list; OK is enabled only while a carrier is selected, and
 * the choice is read back through AktGebindeträger.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
	public partial class GebindeträgerAuswahlDialog : ZephirDialog
	{
        public GebindeträgerAuswahlDialog(List<Gebindeträger> listGebindeträger)
		{
			InitializeComponent();
			// OK starts disabled because filling the list selects nothing; the list's change event
			// enables it later.
			this.buOK.Enabled = false;
			this.lvGebindeträgerAuswahl.OnGebindeAuswahlChanged += new EventHandler(lvGebindeträgerAuswahl_OnGebindeAuswahlChanged);
			this.lvGebindeträgerAuswahl.FillListview(listGebindeträger);
		}

		private void lvGebindeträgerAuswahl_OnGebindeAuswahlChanged(object sender, EventArgs args)
		{
			this.buOK.Enabled=(this.lvGebindeträgerAuswahl.AktGebindeträger != null);
		}

		public Gebindeträger AktGebindeträger
		{
			get { return this.lvGebindeträgerAuswahl.AktGebindeträger; }
		}
	}
}
