namespace WindowsControlLibrary
{
	/// <summary>
	/// Label of the older (Fenvito) masks: the same as ZephirLabel.
	/// </summary>
	public class FenvitoLabel : BaseControls.ZephirLabel
	{
	}
}
