using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Der Eintrag „Drucken“, den ältere Masken in das Kontextmenü ihrer Listen setzen (OnContextMenuAnpassen); er ruft
	/// Drucken der Maske auf.
	/// </summary>
	public partial class ZephirBaseForm
	{
		private MenuItem menüDrucken;

		protected MenuItem miDrucken
		{
			get
			{
				if (this.menüDrucken == null)
					this.menüDrucken = new MenuItem(Sprachtools.Translate("Drucken"), delegate { this.Drucken(); });
				return this.menüDrucken;
			}
		}
	}
}
