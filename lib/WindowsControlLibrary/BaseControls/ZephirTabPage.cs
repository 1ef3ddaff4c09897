using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A page of a ZephirTabControl.
	/// </summary>
	public class ZephirTabPage : TabPage
	{
		public ZephirTabPage()
		{
		}

		public ZephirTabPage(string Text) : base(Text)
		{
		}
	}
}
