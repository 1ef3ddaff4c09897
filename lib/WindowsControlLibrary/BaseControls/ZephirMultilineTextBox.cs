namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A ZephirTextBox of several lines: Enter makes a new line instead of moving on.
	/// </summary>
	public class ZephirMultilineTextBox : ZephirTextBox
	{
		public ZephirMultilineTextBox()
		{
			this.Multiline = true;
			this.AcceptsReturn = true;
			this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		}
	}
}
