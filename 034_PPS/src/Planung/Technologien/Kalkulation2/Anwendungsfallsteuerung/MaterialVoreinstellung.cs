/*
 * Remembers the supplier last chosen for a material variant in the materialcache table, keeping
 * one row for the current user and one shared row with UserID -1; loading prefers the user's own
 * row, and saving rewrites both.
 */
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
    class MaterialVoreinstellung
    {
        public static int LadeLieferantID(int variantenID)
        {
            // Stays 0 when neither the user's row nor the shared row exists for this variant.
            int lieferantID = 0;

            DatabaseLibrary.DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // Sorting descending puts any user ID above -1 ahead of the shared row, so Read takes
            // the user's own choice first.
            using (IDataReaderEx reader = db.getResultReaderEx("SELECT LieferantID FROM materialcache WHERE (UserID=" + User.Current.UserID + " OR UserID = -1) AND VariantenID=" + variantenID.ToString() + " ORDER BY UserID DESC"))
            {
                if (reader.Read())
                {
                    lieferantID = reader.GetInt32("LieferantID");
                }
            }

            return lieferantID;
        }

        public static void Speichern(int variantenID, int lieferantID)
        {
            DatabaseLibrary.DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // Clearing both rows first means the insert below leaves only the new supplier for
            // this variant.
            db.nonquery("DELETE FROM materialcache WHERE (UserID=" + User.Current.UserID + " OR UserID = -1) AND VariantenID=" + variantenID.ToString());

            db = Benutzerverwaltung.User.Current.Datenbankverbindung;

            db.nonquery("INSERT materialcache (UserID, LieferantID, VariantenID) VALUES (-1, " + lieferantID.ToString() + ", " + variantenID.ToString() + "), (" + User.Current.UserID + ", " + lieferantID.ToString() + ", " + variantenID.ToString() + ")");
        }
    }
}
