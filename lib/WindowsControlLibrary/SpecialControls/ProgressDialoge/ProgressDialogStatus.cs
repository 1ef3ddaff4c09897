namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Zustand des Wartefensters von ProgressDialogAsync.
	/// </summary>
	public enum ProgressDialogStatus
	{
		DialogNotActive,
		running,
		suspended,
		stop,
	}
}
