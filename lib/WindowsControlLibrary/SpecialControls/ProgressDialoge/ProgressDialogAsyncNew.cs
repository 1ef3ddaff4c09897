using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Das Wartefenster von ProgressDialogAsync über eine Instanz (Instance): StartProgressbar öffnet es,
	/// DisposeProgressbar schließt es.
	/// </summary>
	public sealed class ProgressDialogAsyncNew
	{
		private static readonly ProgressDialogAsyncNew instance = new ProgressDialogAsyncNew();

		private ProgressDialogAsyncNew()
		{
		}

		public static ProgressDialogAsyncNew Instance
		{
			get { return instance; }
		}

		public void StartProgressbar(Control besitzer, string text)
		{
			ProgressDialogAsync.StartProgressbar(besitzer, text);
		}

		public void DisposeProgressbar()
		{
			ProgressDialogAsync.DisposeProgressbar();
		}

		/// <summary>Ob das Wartefenster noch offen ist.</summary>
		public bool ProgressForm_IsValid
		{
			get { return ProgressDialogAsync.Status != ProgressDialogStatus.DialogNotActive; }
		}
	}
}
