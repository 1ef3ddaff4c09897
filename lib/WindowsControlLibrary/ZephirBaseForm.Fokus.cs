using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		/// <summary>
		/// Ruft Handler auf, wenn der Container oder eines seiner Steuerelemente den Fokus bekommt.
		/// </summary>
		protected void GotFocusHandlerInstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null)
				return;
			Container.GotFocus += Handler;
			foreach (Control c in Container.Controls)
				GotFocusHandlerInstallieren(c, Handler);
		}

		/// <summary>
		/// Ruft Handler auf, wenn der Container oder eines seiner Steuerelemente den Fokus verliert.
		/// </summary>
		protected void LostFocusHandlerInstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null)
				return;
			Container.LostFocus += Handler;
			foreach (Control c in Container.Controls)
				LostFocusHandlerInstallieren(c, Handler);
		}

		/// <summary>
		/// Zeigt oder verbirgt die Maske (das bei InitZephirBaseClass angegebene TabControl).
		/// </summary>
		protected void SetTabControlAnzeigen(bool Anzeigen)
		{
			if (this.tcBasis != null)
				this.tcBasis.Visible = Anzeigen;
		}
	}
}
