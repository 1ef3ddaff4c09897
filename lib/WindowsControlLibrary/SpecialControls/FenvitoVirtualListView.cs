namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Die ZephirVirtualListView unter dem Namen der Fenvito-Masken.
	/// </summary>
	public class FenvitoVirtualListView : ZephirVirtualListView
	{
	}
}
