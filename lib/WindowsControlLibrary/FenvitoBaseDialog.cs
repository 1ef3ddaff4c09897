namespace WindowsControlLibrary
{
	/// <summary>
	/// OK/Cancel dialog base of the older (Fenvito) masks: the same as ZephirBaseDialog.
	/// </summary>
	public class FenvitoBaseDialog : Base.ZephirBaseDialog
	{
	}
}
