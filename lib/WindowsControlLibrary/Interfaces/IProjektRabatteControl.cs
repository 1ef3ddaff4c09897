namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Projektpreise (Einkauf oder Verkauf) eines Projekts, die das Projektmodul zur
	/// Laufzeit lädt: ProjektID wählt das Projekt, dessen Preise angezeigt werden.
	/// </summary>
	public interface IProjektRabatteControl
	{
		int ProjektID { get; set; }
	}
}
