using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Mandantendatenbank verlangt eine andere Programmversion als die laufende. Data trägt die
	/// Verbindung, zu der die Anmeldung gehörte ("DbName", "Server", "Port", "Interface"), damit die
	/// Anmeldung (StartSeite) den Mandanten wiederfindet und dessen Aktualisierung anstoßen kann.
	/// </summary>
	[Serializable]
	public class ZephirWrongVersionException : ApplicationException
	{
		public ZephirWrongVersionException(string Message, string DbName, string Server, uint Port, string Interface)
			: base(Message)
		{
			Data["DbName"] = DbName ?? "";
			Data["Server"] = Server ?? "";
			Data["Port"] = Port.ToString();
			Data["Interface"] = Interface ?? "";
		}
	}
}
