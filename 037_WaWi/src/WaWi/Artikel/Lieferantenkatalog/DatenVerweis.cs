/*
 * Plain holder for a reference entry: the text it points to and its ID, copied as given by the
 * constructor.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Summary description for DatenVerweis.
    /// </summary>
    public class DatenVerweis
    {
        public string VerweisAuf;
        public int ID;

        public DatenVerweis(string VerweisAuf, int ID)
        {
            this.VerweisAuf = VerweisAuf;
            this.ID = ID;
        }
    }
}
