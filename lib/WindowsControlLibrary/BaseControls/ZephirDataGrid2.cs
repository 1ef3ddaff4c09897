namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Second form of the program's data grid, used by the newer price and discount masks:
	/// the same behaviour as ZephirDataGrid.
	/// </summary>
	public class ZephirDataGrid2 : ZephirDataGrid
	{
	}
}
