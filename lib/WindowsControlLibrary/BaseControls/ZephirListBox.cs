using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The list box of the program's masks; while Protected the user cannot change the selection.
	/// </summary>
	public class ZephirListBox : ListBox, IProtectableControl
	{
		private bool isProtected = false;

		public ZephirListBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set { this.isProtected = value; }
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_LBUTTONDOWN = 0x201, WM_LBUTTONDBLCLK = 0x203, WM_KEYDOWN = 0x100;
			if (this.isProtected && (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_KEYDOWN))
			{
				if (!this.Focused)
					this.Focus();
				return;
			}
			base.WndProc(ref m);
		}
	}
}
