namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Info button of the older (Fenvito) masks: the same as ZephirInfoButton.
	/// </summary>
	public class FenvitoInfoButton : ZephirInfoButton
	{
	}
}
