namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Maske, in der eine Baumliste ihre Zeilen bearbeiten lässt (die Liste meldet ihr Änderungen über ihre Ereignisse).
	/// </summary>
	public interface ITreeListViewItemEditForm
	{
	}
}
