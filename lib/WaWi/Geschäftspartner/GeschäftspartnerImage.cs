using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Das Bild eines Geschäftspartners (Kunde/Lieferant) (Tabelle kunden_bilder, eine Zeile je Datensatz); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class GeschäftspartnerImage : FenvitoImage
	{
		public GeschäftspartnerImage(int KundenID) : base("kunden_bilder", "KundenID", KundenID)
		{
		}

		public int KundenID => DatensatzID;
	}
}
