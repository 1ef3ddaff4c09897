using System.Windows.Forms;

namespace WährungsModul
{
	public partial class WährungsFormular
	{
		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolBarButton miDatensatzÄnderungen
		{
			get { return buÄnderungen; }
		}
	}
}
