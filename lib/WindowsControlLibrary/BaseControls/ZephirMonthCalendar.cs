using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The month calendar of the program's masks.
	/// </summary>
	public class ZephirMonthCalendar : MonthCalendar
	{
		public ZephirMonthCalendar()
		{
		}
	}
}
