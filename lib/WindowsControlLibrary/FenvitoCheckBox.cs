namespace WindowsControlLibrary
{
	/// <summary>
	/// Check box of the older (Fenvito) masks: the same as ZephirCheckBox.
	/// </summary>
	public class FenvitoCheckBox : BaseControls.ZephirCheckBox
	{
	}
}
