namespace WindowsControlLibrary
{
	/// <summary>
	/// Tree view of the older (Fenvito) masks: the same as ZephirTreeView.
	/// </summary>
	public class FenvitoTreeView : BaseControls.ZephirTreeView
	{
	}
}
