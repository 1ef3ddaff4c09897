using System.Windows.Forms;

namespace PPS.Planung.Technologien
{
	public partial class TechnologieFormular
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
