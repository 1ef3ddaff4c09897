namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Number field with arrows of the older (Fenvito) masks: the same as ZephirNumericUpDown.
	/// </summary>
	public class FenvitoNumericUpDown : ZephirNumericUpDown
	{
	}
}
