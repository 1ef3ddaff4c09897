using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The tool bar of the program's masks (button bar above lists and text fields). Mono's Buttons.Insert leaves the
	/// inserted button without its bar (no Parent, an empty Rectangle: neither drawn nor clickable), where Add and the
	/// indexer attach it: each button the bar holds unattached is set again through the indexer once the bar has its
	/// window, and after each later change of its buttons (every change redraws the bar).
	/// </summary>
	public class ZephirToolBar : ToolBar
	{
		public ZephirToolBar()
		{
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
