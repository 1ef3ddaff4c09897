using System.Windows.Forms;
using ArtikelModul;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Dieses Interface wird von Containercontrols verwendet, die enthaltene IPPSControl
	/// von außen zu updaten. Wird derzeit nur in der Technologie gebraucht, da dieses Control
	/// eine Extender Gruppe von IPPSControls implementiert, die independent sind, dazwischen
	/// aber die Verbindung häufig gebraucht wird.
	/// </summary>
	public interface IPPSContainer
	{
		/// <summary>
		/// Passes the current article variant to the contained IPPSControl instances so they update
		/// together from outside.
		/// </summary>
		void UpdatePPSControls(Artikel aktuelleVariante);
		
	}
}
