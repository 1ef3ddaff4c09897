/*
 * Read-only view of a logged-in user's session (connection, IDs, name, login time, database, host,
 * IP); only CultureName is settable, and I_User adds all of these to I_Mandant's offline flag.
 */
using DatabaseLibrary;
using System;

namespace CallaTia.Benutzerverwaltung
{
    public interface I_Mandant
    {
        bool MandantOffline { get; }
    }

    public interface I_User : I_Mandant
    {
        DB_Connection Datenbankverbindung { get; }

        int ID { get; }

        int VerbindungsID { get; }

        string Username { get; }

        string CultureName { get; set; }

        DateTime LoginTime { get; }

        string Database { get; }

        string Host { get; }

        string IP { get; }
    }

}
