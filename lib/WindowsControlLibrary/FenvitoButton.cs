namespace WindowsControlLibrary
{
	/// <summary>
	/// Button of the older (Fenvito) masks: the same as ZephirButton.
	/// </summary>
	public class FenvitoButton : BaseControls.ZephirButton
	{
	}
}
