using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the program's composite controls (pickers, panels of masks). Protected is passed on to every
	/// child that can be protected; BenutzereinstellungenLaden/-Speichern are called when the control comes
	/// up and goes away, for subclasses that keep user settings (column widths, splitter places).
	/// </summary>
	public class ZephirUserControl : UserControl, IProtectableControl
	{
		private bool isProtected = false;
		private bool einstellungenGeladen = false;

		public ZephirUserControl()
		{
		}

		[DefaultValue(false)]
		public virtual bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				foreach (Control c in this.Controls)
				{
					IProtectableControl p = c as IProtectableControl;
					if (p != null)
						p.Protected = value;
				}
			}
		}

		protected virtual void BenutzereinstellungenLaden()
		{
		}

		protected virtual void BenutzereinstellungenSpeichern()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!this.DesignMode && !this.einstellungenGeladen)
			{
				this.einstellungenGeladen = true;
				this.BenutzereinstellungenLaden();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (!this.DesignMode && this.einstellungenGeladen && !this.RecreatingHandle)
				this.BenutzereinstellungenSpeichern();
			base.OnHandleDestroyed(e);
		}
	}
}
