using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Das Bild eines Ansprechpartners (Tabelle ansp_bilder, eine Zeile je Datensatz); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class AnsprechpartnerImage : FenvitoImage
	{
		public AnsprechpartnerImage(int AnspID) : base("ansp_bilder", "AnspID", AnspID)
		{
		}

		public int AnspID => DatensatzID;
	}
}
