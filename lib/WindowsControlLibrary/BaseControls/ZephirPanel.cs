using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A panel of the program's masks; Protected is passed on to the protectable controls in it.
	/// </summary>
	public class ZephirPanel : Panel, IProtectableControl
	{
		private bool isProtected = false;

		public ZephirPanel()
		{
		}

		[DefaultValue(false)]
		public bool Protected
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
	}
}
