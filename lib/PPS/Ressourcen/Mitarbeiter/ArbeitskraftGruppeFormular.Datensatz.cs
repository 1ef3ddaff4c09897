using System.Windows.Forms;

namespace PPS.Ressourcen.Mitarbeiter
{
	public partial class ArbeitskraftGruppeFormular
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
