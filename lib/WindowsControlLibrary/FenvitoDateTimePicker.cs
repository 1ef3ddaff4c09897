namespace WindowsControlLibrary
{
	/// <summary>
	/// Date and time field of the older (Fenvito) masks: the same as ZephirDateTimePicker.
	/// </summary>
	public class FenvitoDateTimePicker : BaseControls.ZephirDateTimePicker
	{
	}
}
