/*
 * Dialog that shows a manufacturing order position's outsourced-service article with its
 * price-tier control; the position constructor fills both from the position, then locks the
 * picker.
 */
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	public partial class AnbieterHinzufügenDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		public AnbieterHinzufügenDlg()
		{
			InitializeComponent();
		}

		public AnbieterHinzufügenDlg( FertigungsauftragPosition fap )
		{
			InitializeComponent();

     		this.ucArtikel.Text         = fap.TechPosition.FLTechPos.ArtikelNummer;
			// The price control takes whatever article the picker holds once its Text has been set
			// from the position.
			this.fremdleistungsArtikelStaffelpreiseControl1.FLArtikel	= this.ucArtikel.Artikel;

			// Without an article or base article, the default unit falls back to an empty string.
			if ( this.ucArtikel.Artikel != null && this.ucArtikel.Artikel.BasisArtikel != null)
				this.fremdleistungsArtikelStaffelpreiseControl1.DefaultEinheit	= this.ucArtikel.Artikel.BasisArtikel.VKEinheit;
			else
				this.fremdleistungsArtikelStaffelpreiseControl1.DefaultEinheit	= "";

			this.fremdleistungsArtikelStaffelpreiseControl1.TechnologiePositionsID	= fap.TechPosition.ID;

			this.ucArtikel.Protected	= true;
		}
	}
}
