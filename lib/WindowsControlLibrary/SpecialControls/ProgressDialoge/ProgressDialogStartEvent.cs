using System;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Wird der Arbeit übergeben, die ein ProgressDialog in seinem Thread startet: darüber meldet
	/// sie den Fortschritt und erfährt den Abbruch.
	/// </summary>
	public class ProgressDialogStartEvent : EventArgs
	{
		private readonly IProgressDialog dialog;

		public ProgressDialogStartEvent(IProgressDialog dialog)
		{
			this.dialog = dialog;
		}

		public IProgressDialog IProgressDialog
		{
			get { return dialog; }
		}
	}
}
