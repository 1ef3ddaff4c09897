/*
 * Hands out one stable display color per production order ID and per operation ID. The first
 * lookup loads all stored colors from leffarbtabelle into two static sorted lists. Any ID not
 * found gets a random color, which is cached and then inserted into the table. Later lookups for
 * that ID return the same color. IstDunkel and IstRötlich classify a color.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class LeitstandEFfarben
    {
        private LeitstandEFfarben(Color color)
        {
            this.color = color;
        }

        private static bool geladen = false;
        private Color color;

        /// <summary>
        /// A row with a fertigungsauftragid counts only as an order color, even if it also has an
        /// arbeitsgangid. For a duplicate ID, the first row read wins.
        /// </summary>
        private static void Laden()
        {
            using (DataReaderEx drEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM leffarbtabelle"))
            {
                while (drEx.Read())
                {
                    if (!drEx.IsDBNull("fertigungsauftragid"))
                    {
                        int fautraid = drEx.GetInt32("fertigungsauftragid");
                        if (!fertigungsaufträge.ContainsKey(fautraid))
                            fertigungsaufträge.Add(fautraid, Color.FromArgb(drEx.GetInt32("farbwert")));
                    }
                    else if (!drEx.IsDBNull("arbeitsgangid"))
                    {
                        int arbid = drEx.GetInt32("arbeitsgangid");
                        if (!arbeitsgänge.ContainsKey(arbid))
                            arbeitsgänge.Add(arbid, Color.FromArgb(drEx.GetInt32("farbwert")));
                    }
                }
            }

            geladen = true;
        }

        public static Color GetFarbeFertigungsauftrag(int faID)
        {
            // ID 0 is always white and is never loaded, cached or stored.
            if (faID == 0) return Color.White;

            if (!geladen)
                Laden();

            if (fertigungsaufträge.ContainsKey(faID))
                return fertigungsaufträge[faID];

            Color rt = Zufallsfarbe;

            // The color is cached before the insert, so if the insert throws, the exception is
            // discarded and the same color is still returned for this ID until the program ends.
            fertigungsaufträge.Add(faID, rt);

            try
            {
                User.Current.Datenbankverbindung.nonquery("INSERT INTO leffarbtabelle (farbwert,fertigungsauftragid) VALUES (" + rt.ToArgb().ToString() + "," + faID.ToString() + ")");
            }
            catch { }

            return rt;
        }

        public static Color GetFarbeArbeitsgang(int arbeitsgangID)
        {
            if (arbeitsgangID == 0) return Color.White;

            if (!geladen)
                Laden();

            if (arbeitsgänge.ContainsKey(arbeitsgangID))
                return arbeitsgänge[arbeitsgangID];

            Color rt = Zufallsfarbe;

            arbeitsgänge.Add(arbeitsgangID, rt);

            try
            {
                User.Current.Datenbankverbindung.nonquery("INSERT INTO leffarbtabelle (farbwert,arbeitsgangid) VALUES (" + rt.ToArgb().ToString() + "," + arbeitsgangID.ToString() + ")");
            }
            catch { }

            return rt;
        }

        public static SortedList<int, Color> fertigungsaufträge = new SortedList<int, Color>();
        public static SortedList<int, Color> arbeitsgänge = new SortedList<int, Color>();

        private static readonly Random zufall = new Random();

        public static Color Zufallsfarbe
        {
            get
            {
                Random r = zufall;

                // Each channel is drawn either from 0–127 or from 128–255. The six cases choose
                // which channels get the upper half, and all-low or all-high never occurs. For
                // example, zahl 0 gives a red of 0–127, a green of 128–255 and a blue of 0–127.
                int zahl = r.Next(6);

                int one = (zahl == 0 || zahl == 1 || zahl == 2) ? 0 : 128;
                int two = (zahl == 2 || zahl == 3 || zahl == 4) ? 0 : 128;
                int three = (zahl == 4 || zahl == 5 || zahl == 0) ? 0 : 128;

                Color rt = Color.FromArgb(r.Next(128) + one, r.Next(128) + two, r.Next(128) + three);

                return rt;
            }
        }

        public static bool IstDunkel(Color color)
        {
            // Weighted brightness has a maximum of 7·255 = 1785 and a threshold of 896. Mid-gray
            // 128 gives 512+256+128 = 896, which is not below the threshold, so it does not count
            // as dark.
            if (color.G * 4 + color.R * 2 + color.B < 3.5 * 256) return true;

            return false;
        }

        public static bool IstRötlich(Color color)
        {
            // For example, R 200, G 50, B 100 gives 400 > 200, so the color counts as reddish.
            return (color.R * 2 > color.G * 2 + color.B);
        }
    }
}
