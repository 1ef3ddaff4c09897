using System.Windows.Forms;

namespace PPS.Ressourcen.Werkzeug
{
	public partial class WerkzeugeFormular
	{
		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}

		/// <summary>
		/// Das Suchpanel der Maske (die Werkzeugliste).
		/// </summary>
		private WerkzeugeSuchPanel MySuchPanel
		{
			get { return werkzeugeSuchPanel1; }
		}
	}
}
