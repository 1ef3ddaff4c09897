using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the dialogs that end with OK or Cancel: closing with OK is refused while DialogResultOKAllowed
	/// is false (the input is not complete), and the controls are validated before.
	/// </summary>
	public class ZephirBaseDialog : ZephirDialog
	{
		public ZephirBaseDialog()
		{
		}

		/// <summary>
		/// Whether the dialog may close with OK now. Subclasses check their input here.
		/// </summary>
		protected virtual bool DialogResultOKAllowed
		{
			get { return true; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK && !e.Cancel)
			{
				if (!this.ValidateChildren() || !this.DialogResultOKAllowed)
				{
					e.Cancel = true;
					this.DialogResult = DialogResult.None;
				}
			}
			base.OnClosing(e);
		}
	}
}
