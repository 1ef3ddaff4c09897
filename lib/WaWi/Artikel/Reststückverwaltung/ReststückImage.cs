using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Reststückverwaltung
{
	/// <summary>
	/// Das Bild eines Reststücks (Tabelle reststuecke_bilder, eine Zeile je Reststück); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class ReststückImage : FenvitoImage
	{
		public ReststückImage(int ReststückID) : base("reststuecke_bilder", "ReststueckID", ReststückID)
		{
		}
	}
}
