using System.Windows.Forms;

namespace QMModul.OBRAVO
{
	public partial class PrüfmittelFormular
	{
		/// <summary>
		/// Die Maske wird geschlossen (OnClosing): Nummernprüfung und Prüfplan-Übernahme beim
		/// Verlassen der Felder laufen dann nicht mehr.
		/// </summary>
		private bool isClosing;

		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}
	}
}
