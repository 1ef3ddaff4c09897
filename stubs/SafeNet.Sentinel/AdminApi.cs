// Stand-in for SafeNet.Sentinel.AdminApi, the admin interface of the licence manager service that serves
// the dongles. These machines run no licence manager: connecting and every query answer that none is there.
namespace SafeNet.Sentinel
{
	/// <summary>
	/// Antwort einer Abfrage an den Lizenz-Manager.
	/// </summary>
	public enum AdminStatus
	{
		/// <summary>Abfrage gelungen (gibt dieser Ersatz nie zurück).</summary>
		StatusOk = 0,

		/// <summary>Kein Lizenz-Manager erreichbar.</summary>
		KeinLizenzManager = 1
	}

	/// <summary>
	/// Verbindung zum Lizenz-Manager eines Servers; ohne Dienst schlägt jede Abfrage fehl.
	/// </summary>
	public class AdminApi
	{
		private readonly string server;

		public AdminApi(string server)
		{
			this.server = server;
		}

		public AdminStatus connect()
		{
			return AdminStatus.KeinLizenzManager;
		}

		/// <summary>Abfrage im XML-Format: ohne Lizenz-Manager bleibt die Antwort unverändert.</summary>
		public AdminStatus adminGet(string scope, string select, ref string response)
		{
			return AdminStatus.KeinLizenzManager;
		}
	}
}
