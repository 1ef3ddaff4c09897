namespace WindowsControlLibrary
{
	/// <summary>
	/// Month calendar of the older (Fenvito) masks: the same as ZephirMonthCalendar.
	/// </summary>
	public class FenvitoMonthCalendar : BaseControls.ZephirMonthCalendar
	{
	}
}
