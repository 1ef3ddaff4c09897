namespace WindowsControlLibrary
{
	/// <summary>
	/// Date field of the older (Fenvito) masks: the same as ZephirDatePicker; FenvitoValue (the date as
	/// FenvitoDate) is in FenvitoDatePicker.FenvitoValue.cs.
	/// </summary>
	public partial class FenvitoDatePicker : BaseControls.ZephirDatePicker
	{
	}
}
