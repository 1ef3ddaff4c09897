using System;

namespace AsciiImport.Base
{
    /// <summary>
    /// Ermöglicht die Ver- und Entschlüsselung von Daten 
    /// </summary>
    public static class Enigma
    {
        #region Öffentliche Methoden

        /// <summary>
        /// Verschlüsselt einen Datensatz. Die Chiffrierungszeile "Zeilenzähler" dient zur Erhöhung der Sicherheit.
        /// </summary>
        public static string Chiffrieren(string Datensatz, int Zeile)
        {
            string Ergebnis = "";
            if (Datensatz != null)
            {
                foreach (char item in Datensatz)
                {
                    if (Zeile % 2 > 0)
                    {
                        Ergebnis += PrüfeWert(item + Zeile).ToString();
                    }
                    else
                    {
                        Ergebnis += PrüfeWert(item - Zeile).ToString();
                    }
                }
            }
            return Ergebnis;
        }

        /// <summary>
        /// Erzeugt eine bestimmte Menge an zufälligen Zeichen
        /// </summary>
        public static string DatenmüllErzeugen(uint Größe)
        {
            string Datenmüll = null;
            Random r = new Random();
            for (int i = 0; i < Größe; i++)
            {
                Datenmüll += ((char)r.Next(33, 255));
            }
            return Datenmüll;
        }

        /// <summary>
        /// Erzeugt eine bestimmte Menge an zufälligen Zeichen. Mit dem SeedWert kann man die Randomintialisierung beeinflussen
        /// </summary>
        public static string DatenmüllErzeugen(uint Größe, int Seed)
        {
            string Datenmüll = null;
            Random r = new Random(Seed);
            for (int i = 0; i < Größe; i++)
            {
                Datenmüll += "" + ((char)r.Next(33, 255));
            }
            return Datenmüll;
        }

        /// <summary>
        /// Entschlüsselt einen Datensatz.  Die Chiffrierungszeile "Zeilenzähler" dient zur Erhöhung der Sicherheit.
        /// </summary>
        public static string Dechiffrieren(string Datensatz, int Zeile)
        {
            string Ergebnis = null;
            foreach (char item in Datensatz)
            {
                if (Zeile % 2 > 0)
                {
                    if (PrüfeWert(item - Zeile) == 254)
                    {
                        Ergebnis += " ";
                    }
                    else
                    {
                        Ergebnis += PrüfeWert(item - Zeile).ToString();
                    }
                }
                else
                {
                    if (PrüfeWert(item + Zeile) == 254)
                    {
                        Ergebnis += " ";
                    }
                    else
                    {
                        Ergebnis += PrüfeWert(item + Zeile).ToString();
                    }
                }
            }
            return Ergebnis;
        }

        /// <summary>
        /// Prüft ob der Wert groß bzw kleiner ist als in der Zahlentabelle festgelegt. Auf ein Zeichen von gültigem Bereich setzen.
        /// </summary>
        private static char PrüfeWert(int Zeichen)
        {
            if (Zeichen > 255)
            {
                return PrüfeWert(Zeichen - 222);
            }
            else if (Zeichen < 33)
            {
                return PrüfeWert(Zeichen + 222);
            }
            else
            {
                return (char)Zeichen;
            }
        }

        /// <summary>
        /// Wandelt Zeilenbefehle in Steuerzeichen um.
        /// </summary>
        public static string SteuerzeichenUmwandeln(string Datensatz)
        {
            string Ergebnis = "";
            if (Datensatz != null)
            {
                foreach (char item in Datensatz)
                {
                    char A = Char.Parse(item.ToString().ToUpper()[0].ToString());
                    if (item >= 222 && A != 196 && A != 214 && A != 220 && item != 223)
                    {
                        Ergebnis += ((char)(item - 222)).ToString();
                    }
                    else
                    {
                        Ergebnis += item.ToString();
                    }
                }
            }
            return Ergebnis;
        }

        #endregion
    }
}
