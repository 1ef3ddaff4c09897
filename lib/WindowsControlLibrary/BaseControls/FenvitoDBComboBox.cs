namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Database combo box of the older (Fenvito) masks: the same as ZephirDBComboBox.
	/// </summary>
	public class FenvitoDBComboBox : ZephirDBComboBox
	{
	}
}
