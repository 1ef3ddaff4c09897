using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Das Bild eines Lieferantenartikels (Tabelle lieferantenartikel_bilder, eine Zeile je Katalogartikel); Lesen und Speichern wie jedes FenvitoImage.
	/// Ein neuer Katalogartikel bekommt es ohne ID und bindet es nach dem Einfügen mit SetID.
	/// </summary>
	public class LieferantenArtikelImage : FenvitoImage
	{
		public LieferantenArtikelImage() : this(0)
		{
		}

		public LieferantenArtikelImage(int LieferantenartikelID) : base("lieferantenartikel_bilder", "LieferantenartikelID", LieferantenartikelID)
		{
		}
	}
}
