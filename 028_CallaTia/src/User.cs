/*
 * Declares interfaces for a mandant's offline flag and, extending it, a user's name, ID, database
 * connection and login time.
 */
using System;
using DatabaseLibrary;

namespace CallaTia
{
	namespace Benutzerverwaltung
	{
		public interface I_Mandant
		{
			bool MandantOffline { get;}
		}

		public interface I_User : I_Mandant
		{
			string Username { get; }
			int ID { get; }
			DB_Connection Datenbankverbindung { get; }
			string Database { get; }
			int VerbindungsID { get; }
			DateTime LoginTime { get; }
		}
	}
}
