using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the dialogs that end with OK or Cancel: closing with OK is refused while DialogResultOKAllowed
	/// is false (the input is not complete), and the controls are validated before.
	/// </summary>
	public partial class ZephirBaseDialog : ZephirDialog
	{
		public ZephirBaseDialog()
		{
		}

		/// <summary>
		/// The record the dialog edits (null: none).
		/// </summary>
		protected virtual IDatensatz Datensatz
		{
			get { return null; }
		}

		/// <summary>
		/// The database row the dialog shows, to which the customized extra fields belong (null: none).
		/// </summary>
		public virtual IDatabaseRow Record
		{
			get { return null; }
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
				if (!this.ValidateAllControls(this) || !this.DialogResultOKAllowed)
				{
					e.Cancel = true;
					this.DialogResult = DialogResult.None;
				}
			}
			base.OnClosing(e);
		}
	}
}
