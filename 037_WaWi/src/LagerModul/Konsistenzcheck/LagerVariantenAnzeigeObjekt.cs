/*
 * Data holder with public fields set by callers. Lagerplatzbez starts empty, the others at type
 * defaults.
 */
using LagerModul;
using ArtikelModul;
namespace LagerModul.Konsistenzcheck
{
	public class LagerVariantenAnzeigeObjekt
	{
		public WaWi.Artikel.Artikelstamm.Artikel Artikel;
		public decimal Menge;
		public int LagerplatzID;
		public string Lagerplatzbez = "";
		public int ID;

		public LagerVariantenAnzeigeObjekt()
		{			
		}
	}
}
