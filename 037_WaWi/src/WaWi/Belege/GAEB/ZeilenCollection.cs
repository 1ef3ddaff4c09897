/*
 * Collects lines in order and numbers them. AddZeile sets each line's number to its 1-based
 * position, overwriting any number already set. GetZeilenAsStringList renders every line through
 * Zeile.ToString.
 */
using System.Collections.Generic;
using WindowsControlLibrary;

namespace WaWi.Belege.GAEB
{
    class ZeilenCollection
    {
        private List<Zeile> zeilen;

        public ZeilenCollection()
        {
            zeilen = new List<Zeile>();
        }

        public void AddZeile(Zeile z)
        {
            z.ZeilenNummer = zeilen.Count + 1;
            zeilen.Add(z);
        }

        public List<string> GetZeilenAsStringList()
        {
            List<string> ret = new List<string>(zeilen.Count);
            zeilen.ForEach(zeile => ret.Add(zeile.ToString()));

            return ret;
        }
    }

}
