/*
 * Decides whether the current user's Mandant.ZephirVersion string is at least 2.3.9 and caches the
 * answer in a static int, where -1 means not yet computed. The first three dot-separated parts are
 * weighted 1000000, 10000 and 100; "2.3.9" gives 2030900, exactly the threshold.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen
{
    public class ZephirVersion
    {
        private static int v2_3_9 = -1;
        public static bool V2_3_9
        {
            get
            {
                if (ZephirVersion.v2_3_9 == -1)
                {
                    // Fewer than three parts throws IndexOutOfRangeException and a non-numeric
                    // part throws FormatException, either way leaving the cache at -1.
                    string[] temp = Benutzerverwaltung.User.Current.Mandant.ZephirVersion.Split('.');
                    int temp2 = Convert.ToInt32(temp[0]) * 1000000 + Convert.ToInt32(temp[1]) * 10000 + Convert.ToInt32(temp[2]) * 100;
                    if (temp2 >= 2030900)
                    {
                        ZephirVersion.v2_3_9 = 1;
                    }
                    else
                    {
                        ZephirVersion.v2_3_9 = 0;
                    }

                }

                return ZephirVersion.v2_3_9 == 1;
            }
        }
    }
}
