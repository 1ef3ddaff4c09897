namespace WindowsControlLibrary
{
	/// <summary>
	/// Dialog base of the older (Fenvito) masks: the same as ZephirDialog.
	/// </summary>
	public class FenvitoDialog : Base.ZephirDialog
	{
	}
}
