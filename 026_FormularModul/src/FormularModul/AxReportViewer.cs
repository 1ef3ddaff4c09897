/*
 * Argument objects for the navigation and zoom notifications, each holding the value before the
 * change and the value after it. The viewer's zoom-change handler creates them. Neither derives
 * from EventArgs.
 */
using System.Windows.Forms;
using CRAXDRT;

namespace FormularModul
{
	public class NavigateEventArgs
	{
		private int curPageN;
		private int newPageN;
		public NavigateEventArgs(int curPageN, int newPageN)
		{
			this.curPageN = curPageN;
			this.newPageN = newPageN;
		}
		public int CurrentPageNumber { get { return this.curPageN; } }
		public int NewPageNumber { get { return this.newPageN; } }
	}
	public class ZoomEventArgs
	{
		private int oldZoomFactor;
		private int newZoomFactor;
		public ZoomEventArgs(int oldZoomFactor, int newZoomFactor)
		{
			this.oldZoomFactor = oldZoomFactor;
			this.newZoomFactor = newZoomFactor;
		}
		public int CurrentZoomFactor { get { return this.oldZoomFactor; } }
		public int NewZoomFactor { get { return this.newZoomFactor; } }
	}
}
