namespace WindowsControlLibrary
{
	/// <summary>
	/// Combo box of the older (Fenvito) masks: the same as ZephirComboBox.
	/// </summary>
	public class FenvitoComboBox : BaseControls.ZephirComboBox
	{
	}
}
