/*
 * Remembers which supplier was last chosen for an external service, keyed by the service's text,
 * in the fremdleistercache table. Each service has one row for the current user and one shared row
 * under UserID -1; a lookup prefers the user's own row, and saving replaces both rows.
 */
using DatabaseLibrary;

using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
    internal class FremdleisterVoreinstellung
    {
        public static int LadeFremdleisterID(string flBezeichnung)
        {
            int lieferantID = 0;
            // ORDER BY UserID DESC puts the user's row ahead of the -1 row, so only the first row
            // is read; with no matching row the result stays 0.
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantID FROM fremdleistercache WHERE (UserID="+ User.Current.UserID + " OR UserID = -1) AND aFremdleistungID = '" + DbTools.Escape(flBezeichnung) + "' ORDER BY UserID DESC"))
            {
                if (reader.Read())
                {
                    lieferantID = reader.GetInt32("LieferantID");
                }
            }
            return lieferantID;
        }

        public static void Speichern(string flBezeichnung, int lieferantID)
        {
			// Removes both the user's row and the shared row first so the insert that follows does
			// not duplicate them.
			User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistercache WHERE (UserID="+ User.Current.UserID + " OR UserID = -1) AND aFremdleistungID = '" + DbTools.Escape(flBezeichnung) + "'");
			User.Current.Datenbankverbindung.nonquery("INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES (-1, " + lieferantID + ", '" + DbTools.Escape(flBezeichnung) + "'), ("+User.Current.UserID+", "+lieferantID+", '" + DbTools.Escape(flBezeichnung) + "')");
        }
    }
}
