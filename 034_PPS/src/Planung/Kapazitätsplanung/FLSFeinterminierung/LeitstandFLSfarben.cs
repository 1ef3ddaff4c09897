/*
 * Gives each production order id a lasting display color and keeps the colors in a static sorted
 * list backed by the flsfarbtabelle table. The first lookup loads the whole table once. An unknown
 * id gets a random color, which is cached and inserted into the table, and any insert failure is
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public class LeitstandFLSfarben
    {
        private static bool geladen = false;

        public static SortedList<int, Color> fertigungsaufträge = new SortedList<int, Color>();

        private Color color;

        private static readonly Random zufall = new Random();

        private LeitstandFLSfarben(Color color)
        {
            this.color = color;
        }

        private static void Laden()
        {
            using (DatabaseLibrary.DataReaderEx dataReaderEx = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM flsfarbtabelle"))
            {
                while (dataReaderEx.Read())
                {
                    if (!dataReaderEx.IsDBNull("fertigungsauftragid"))
                    {
                        int fertigungsauftragId = dataReaderEx.GetInt32("fertigungsauftragid");
                        if (!fertigungsaufträge.ContainsKey(fertigungsauftragId))
                        {
                            // If the table holds duplicate ids, the first row read keeps its
                            // color.
                            fertigungsaufträge.Add(fertigungsauftragId, Color.FromArgb(dataReaderEx.GetInt32("farbwert")));
                        }
                    }
                }
            }
            geladen = true;
        }

        public static Color GetFarbeFertigungsauftrag(int faID)
        {
            // Id 0 returns white without loading or storing anything.
            if (faID == 0)
            {
                return Color.White;
            }
            if (!geladen)
            {
                Laden();
            }
            if (fertigungsaufträge.ContainsKey(faID))
            {
                return fertigungsaufträge[faID];
            }
            Color farbe = Zufallsfarbe;
            // The color is cached before the insert, so it stays for the session even if the
            // insert fails.
            fertigungsaufträge.Add(faID, farbe);
            try
            {
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO flsfarbtabelle (farbwert,fertigungsauftragid) VALUES (" + farbe.ToArgb().ToString() + "," + faID.ToString() + ")");
            }
            catch
            {
            }
            return farbe;
        }

        public static Color Zufallsfarbe
        {
            get
            {
                Random random = zufall;
                // The pick from six patterns gives each channel a base of 0 or 128, and 0 to 127
                // is added on top; for example, 0 makes green bright (128 to 255) and red and blue
                // dim.
                int num = random.Next(6);
                int num2 = ((num == 0 || num == 1 || num == 2) ? 0 : 128);
                int num3 = ((num == 2 || num == 3 || num == 4) ? 0 : 128);
                int num4 = ((num == 4 || num == 5 || num == 0) ? 0 : 128);
                return Color.FromArgb(random.Next(128) + num2, random.Next(128) + num3, random.Next(128) + num4);
            }
        }

        public static bool IstDunkel(Color color)
        {
            // The weighted sum runs from 0 to 1785, so grey (128,128,128) gives exactly 896 and is
            // not dark.
            return color.G * 4 + color.R * 2 + color.B < 896;
        }

        public static bool IstRötlich(Color color)
        {
            // For example, (200,100,100) gives 400 > 300, so it counts as reddish.
            return color.R * 2 > color.G * 2 + color.B;
        }
    }
}
