namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Tool bar of the older (Fenvito) masks: the same as ZephirToolBar.
	/// </summary>
	public class FenvitoToolBar : WindowsControlLibrary.ZephirToolBar
	{
	}
}
