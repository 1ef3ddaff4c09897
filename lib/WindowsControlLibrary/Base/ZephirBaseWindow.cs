namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the program's free windows (not modal, shown in the task bar), which keep their size and place
	/// per user like the dialogs.
	/// </summary>
	public class ZephirBaseWindow : ZephirDialog
	{
		public ZephirBaseWindow()
		{
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
		}
	}
}
