using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The tool bar of the program's masks (button bar above lists and text fields).
	/// </summary>
	public class ZephirToolBar : ToolBar
	{
		public ZephirToolBar()
		{
		}
	}
}
