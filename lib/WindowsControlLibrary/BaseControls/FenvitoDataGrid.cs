namespace WindowsControlLibrary
{
	/// <summary>
	/// Data grid of the older (Fenvito) masks: the same as ZephirDataGrid.
	/// </summary>
	public class FenvitoDataGrid : BaseControls.ZephirDataGrid
	{
	}
}
