namespace WindowsControlLibrary
{
	/// <summary>
	/// Link field (mail address, web address) of the older (Fenvito) masks: the same as ZephirLinkControl.
	/// </summary>
	public class FenvitoLinkControl : ZephirLinkControl
	{
	}
}
