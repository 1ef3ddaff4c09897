namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Bearbeitungsmaske eines Fertigungsauftrags (über ObjectSupport geladen).
	/// </summary>
	public interface IFertigungsauftragEditForm
	{
		System.Windows.Forms.DialogResult ShowDialog();
		System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);
	}
}
