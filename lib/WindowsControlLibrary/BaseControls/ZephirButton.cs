using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The button of the program's masks. A protected button is disabled (it would change the record);
	/// the Enabled state the caller set comes back when the protection ends.
	/// </summary>
	public class ZephirButton : Button, IProtectableControl
	{
		private bool isProtected = false;
		private bool enabledUnprotected = true;

		public ZephirButton()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				if (value == this.isProtected)
					return;
				if (value)
				{
					this.enabledUnprotected = base.Enabled;
					this.isProtected = true;
					base.Enabled = false;
				}
				else
				{
					this.isProtected = false;
					base.Enabled = this.enabledUnprotected;
				}
			}
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				if (this.isProtected)
					this.enabledUnprotected = value;
				else
					base.Enabled = value;
			}
		}
	}
}
