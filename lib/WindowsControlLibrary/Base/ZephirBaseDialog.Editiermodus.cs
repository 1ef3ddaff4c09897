using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary.Base
{
	public partial class ZephirBaseDialog
	{
		/// <summary>
		/// Schaltet die Eingabefelder des Dialogs frei (true) oder schützt sie (false), wie ZephirBaseForm.Editiermodus
		/// die Felder einer Maske: Listen und Knöpfe bleiben bedienbar.
		/// </summary>
		protected virtual void Editiermodus(bool Modus)
		{
			Schützen(this, !Modus);
		}

		/// <summary>
		/// Makes the controls below the given one editable or protected (as ZephirBaseForm.SetEditable).
		/// </summary>
		protected void SetEditable(Control Container, bool Editierbar)
		{
			if (Container != null)
				Schützen(Container, !Editierbar);
		}

		private static void Schützen(Control Container, bool Geschützt)
		{
			foreach (Control c in Container.Controls)
			{
				if (c is ZephirListView || c is Button || c is ToolStrip)
					continue;
				IProtectableControl p = c as IProtectableControl;
				if (p != null)
					p.Protected = Geschützt;
				if (p == null || !(c is UserControl))
					Schützen(c, Geschützt);
			}
		}
	}
}
