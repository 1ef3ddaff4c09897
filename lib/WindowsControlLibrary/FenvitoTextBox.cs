namespace WindowsControlLibrary
{
	/// <summary>
	/// Text box of the older (Fenvito) masks: the same as ZephirTextBox.
	/// </summary>
	public class FenvitoTextBox : BaseControls.ZephirTextBox
	{
	}
}
