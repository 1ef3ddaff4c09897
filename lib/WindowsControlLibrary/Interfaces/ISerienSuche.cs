using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Das Hauptfenster öffnet die Suche nach Serien- und Chargennummern für ein
	/// Lagereinzelobjekt; beim Schließen meldet es sich mit "closeNotificationID" beim Handler.
	/// </summary>
	public interface ISerienSuche
	{
		void SerialSuche(object Leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler);
	}
}
