namespace WindowsControlLibrary
{
	/// <summary>
	/// Radio button of the older (Fenvito) masks: the same as ZephirRadioButton.
	/// </summary>
	public class FenvitoRadioButton : BaseControls.ZephirRadioButton
	{
	}
}
