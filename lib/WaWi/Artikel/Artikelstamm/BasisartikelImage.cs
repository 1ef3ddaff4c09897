using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Das Bild eines Basisartikels (Tabelle basisartikel_bilder, eine Zeile je Datensatz); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class BasisartikelImage : FenvitoImage
	{
		public BasisartikelImage(int BasisartikelID) : base("basisartikel_bilder", "BasisArtikelID", BasisartikelID)
		{
		}

		public int BasisartikelID => DatensatzID;
	}
}
