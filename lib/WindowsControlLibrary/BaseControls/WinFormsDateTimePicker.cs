using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The plain Windows Forms date/time picker, as the masks use it for times (ShowUpDown) and custom formats.
	/// </summary>
	public class WinFormsDateTimePicker : DateTimePicker
	{
		public WinFormsDateTimePicker()
		{
		}
	}
}
