using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Gebindeverwaltung
{
	/// <summary>
	/// Das Bild eines Gebindes (Tabelle gebinde_bilder, eine Zeile je Gebinde); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class GebindeImage : FenvitoImage
	{
		public GebindeImage(int GebindeID) : base("gebinde_bilder", "GebindeID", GebindeID)
		{
		}

		public int ID => DatensatzID;
	}
}
