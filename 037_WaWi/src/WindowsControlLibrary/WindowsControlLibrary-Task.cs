/*
 * Declares a dispatcher event delegate and the commands it carries: bounds, stepping, text,
 * visibility, dialogs.
 */
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public delegate void DispatcherEventHandler(object sender,DispatcherEventArgs e);
	
	public enum Task
	{
		SetMinimum,
		SetMaximum,
		SetValue,
		SetStep,
		Increment,
		PerformStep,
		SetText,
		HideMe,
		ShowMe,
		CloseDialog,
		ShowMessageBox
	}
}
