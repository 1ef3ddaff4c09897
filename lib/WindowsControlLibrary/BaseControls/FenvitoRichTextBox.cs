namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Formatted text field of the older (Fenvito) masks: the same as ZephirRichTextBox.
	/// </summary>
	public class FenvitoRichTextBox : ZephirRichTextBox
	{
	}
}
