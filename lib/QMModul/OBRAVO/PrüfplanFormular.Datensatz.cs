using System.Windows.Forms;

namespace QMModul.OBRAVO
{
	public partial class PrüfplanFormular
	{
		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}
	}
}
