using System.Windows.Forms;
using WaWi.Stammdaten.Kunden;

namespace WaWi.ImportExport.Definitions {
	/// <summary>
	/// Funktion welche beim import aufgrufen wird. Wird für den Aufruf beim Kunden auch benutzt.
	/// </summary>
	internal enum InvokeFuntion {
		/// <summary>
		/// Import-Setup-Funktion für Artikel des Systems.
		/// Importiert alle wichtigen Artikeldaten und füllt die jeweiligen Stammdaten.
		/// Importfunktion die beim normalen aufruf der Import-Dialoge aufgrugen wird.
		/// </summary>
		StammartikelImportieren,
		/// <summary>
		/// Belege werder mit manuell angelegten Artikeln oder Artikeln die Bereits im System verfügbar sind angelegt und ausgewertet.
		/// </summary>
		BelegImportieren,
		/// <summary>
		/// Importabfrage für Spezielle Kunden mit einem Modul oder zum testen.
		/// Wird sonst nur noch umms abgleichen der Mengen  genommen bzw. Mengen umschichten genommen.
		/// </summary>
		ImportAbfrage
	}
}
