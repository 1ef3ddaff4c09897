using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Was ältere Masken im Kontextmenü ihrer Listen (OnContextMenuAnpassen) nutzen: den Eintrag „Drucken“, der Drucken
	/// der Maske aufruft, und die Stelle, an der die eigenen Einträge der Maske stehen.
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

		/// <summary>Stelle der eigenen Einträge der Maske im Kontextmenü: die erste (diese Masken haben keine Standardeinträge).</summary>
		protected virtual int BenutzerContextMenüItemIndex => 0;
	}
}
