using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Ein Formular, das beim Schließen den meldet, der es geöffnet hat.
	/// </summary>
	public interface ICloseNotification
	{
		event EventHandler<CloseNotificationEventArgs> CloseNotification;
	}
}
