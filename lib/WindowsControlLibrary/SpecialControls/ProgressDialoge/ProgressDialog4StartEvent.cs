using System;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Wird der Arbeit übergeben, die ein ProgressDialog4 in seinem Thread startet.
	/// </summary>
	public class ProgressDialog4StartEvent : EventArgs
	{
		private readonly IProgressDialogEx dialog;

		public ProgressDialog4StartEvent(IProgressDialogEx dialog)
		{
			this.dialog = dialog;
		}

		public IProgressDialogEx IProgressDialog
		{
			get { return dialog; }
		}
	}
}
