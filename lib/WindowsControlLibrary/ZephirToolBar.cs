using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The tool bar of the program's masks (button bar above lists and text fields). Mono's Buttons.Insert leaves the
	/// inserted button without its bar (no Parent, an empty Rectangle: neither drawn nor clickable), where Add and the
	/// indexer attach it: each button the bar holds unattached is set again through the indexer once the bar has its
	/// window, and after each later change of its buttons (every change redraws the bar).
	/// A click on the bar leaves the focus where it is, as on .NET (Mono's bar took it, and a list losing the focus
	/// switched off the button before the click reached it: Import > ASCII, Bearbeiten of the chosen profile).
	/// </summary>
	public class ZephirToolBar : ToolBar
	{
		public ZephirToolBar()
		{
			this.SetStyle(ControlStyles.Selectable, false);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.KnöpfeAnhängen();
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			this.KnöpfeAnhängen();
		}

		private void KnöpfeAnhängen()
		{
			for (int i = 0; i < this.Buttons.Count; i++)
				if (this.Buttons[i].Parent != this)
					this.Buttons[i] = this.Buttons[i];
		}
	}
}
