namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Bearbeitungsmaske einer Technologie (über ObjectSupport geladen).
	/// </summary>
	public interface ITechnologieEditForm
	{
		System.Windows.Forms.DialogResult ShowDialog();
		System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);
	}
}
