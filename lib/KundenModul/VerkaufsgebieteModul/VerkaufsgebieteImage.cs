using WindowsControlLibrary.Misc;

namespace KundenModul.VerkaufsgebieteModul
{
	/// <summary>
	/// Das Bild eines Verkaufsgebiets (Tabelle verkaufsgebiete_bilder, eine Zeile je Datensatz); Lesen und Speichern wie jedes FenvitoImage.
	/// </summary>
	public class VerkaufsgebieteImage : FenvitoImage
	{
		public VerkaufsgebieteImage(int VerkaufsgebietID) : base("verkaufsgebiete_bilder", "VerkaufsgebietID", VerkaufsgebietID)
		{
		}

		public int VerkaufsgebietID => DatensatzID;
	}
}
