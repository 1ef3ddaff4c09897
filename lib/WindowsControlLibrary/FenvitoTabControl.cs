namespace WindowsControlLibrary
{
	/// <summary>
	/// Tab control of the older (Fenvito) masks: the same as ZephirTabControl.
	/// </summary>
	public class FenvitoTabControl : BaseControls.ZephirTabControl
	{
	}
}
