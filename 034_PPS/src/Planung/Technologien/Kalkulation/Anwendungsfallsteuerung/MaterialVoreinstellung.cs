/*
 * Keeps the same per-user and shared supplier cache as for external services, here keyed by
 * variant ID in materialcache. Loading returns the supplier last stored for a variant, and saving
 * writes it for the current user and for UserID -1.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation.Anwendungsfallsteuerung
{
    class MaterialVoreinstellung
    {
        public static Int32 LadeLieferantID(Int32 variantenID)
        {
            int retVal = 0;

            // The current user's row comes first when their ID is above -1; with no matching row 0
            // is returned.
            using (IDataReaderEx lieferantResult = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantID FROM materialcache WHERE (UserID=" + User.Current.UserID.ToString() + " OR UserID = -1) AND VariantenID=" + variantenID.ToString() + " ORDER BY UserID DESC"))
            {
                if (lieferantResult.Read())
                {
                    retVal = lieferantResult.GetInt32("LieferantID");
                }
            }

            return retVal;
        }

        public static void Speichern(Int32 variantenID, Int32 lieferantID)
        {
            // All rows of the current user and of -1 for the variant are deleted first, so after
            // saving exactly one row each remains.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM materialcache WHERE (UserID=" + User.Current.UserID.ToString() + " OR UserID = -1) AND VariantenID=" + variantenID.ToString());
            // Cache speichern
            User.Current.Datenbankverbindung.nonquery(
                    "INSERT materialcache (UserID, LieferantID, VariantenID) VALUES (-1, " + (lieferantID).ToString() + ", " + (variantenID).ToString() + "), " +
                             "(" + User.Current.UserID.ToString() + ", " + (lieferantID).ToString() + ", " + (variantenID).ToString() + ")"
            );
        }
    }
}
