/*
 * Remembers which supplier was last picked for an external service name, in the table
 * fremdleistercache. Each name has a row for the current user and a shared row with UserID -1.
 * Loading prefers the user's row and falls back to the shared one, and saving rewrites both.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation.Anwendungsfallsteuerung
{
    class FremdleisterVoreinstellung
    {
        public static Int32 LadeFremdleisterID(string flBezeichnung)
        {
            int retVal = 0;

            // ORDER BY UserID DESC puts the user's row before the -1 row whenever the user's ID is
            // above -1, and only the first row is read; with no row 0 is returned.
            using (IDataReaderEx lieferantResult = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantID FROM fremdleistercache WHERE (UserID=" + User.Current.UserID.ToString() + " OR UserID = -1) AND aFremdleistungID = '" + DbTools.Escape(flBezeichnung) + "' ORDER BY UserID DESC"))
            {
                if (lieferantResult.Read())
                {
                    retVal = lieferantResult.GetInt32("LieferantID");
                }
            }

            return retVal;
        }

        public static void Speichern(string flBezeichnung, Int32 lieferantID)
        {
            // Saving replaces both rows, so e.g. user 7 storing supplier 12 for a name also makes
            // 12 what any user without an own row loads.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistercache WHERE (UserID=" + User.Current.UserID.ToString() + " OR UserID = -1) AND aFremdleistungID = '" + DbTools.Escape(flBezeichnung) + "'");
            // Cache speichern
            User.Current.Datenbankverbindung.nonquery(
                    "INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES (-1, " + (lieferantID).ToString() + ", '" + DbTools.Escape(flBezeichnung) + "'), " +
                             "(" + User.Current.UserID.ToString() + ", " + (lieferantID).ToString() + ", '" + DbTools.Escape(flBezeichnung) + "')"
            );
        }
    }
}
