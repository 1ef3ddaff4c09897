/*
 * Declares a single operation that loads production data for a given article variant.
 */
using System.Windows.Forms;
using ArtikelModul;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace WindowsControlLibrary.SpecialControls
{
	public interface IPPSFremdleistungHistorieMaske
	{
		void LadenProdArtDaten(Artikel aktuelleVariante);
		
	}
}
