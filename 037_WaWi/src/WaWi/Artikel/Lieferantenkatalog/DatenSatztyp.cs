/*
 * Plain holder for one record type of a supplier catalogue, pairing its definition text with an
 * information text and an ID, all copied as given.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Summary description for DatenSatztypen.
    /// </summary>
    public class DatenSatztyp
    {
        public int ID;
        public string Information;
        public string Satztypdefinition;

        public DatenSatztyp(string Satztypdefinition, string Information, int ID)
        {
            this.Satztypdefinition = Satztypdefinition;
            this.Information = Information;
            this.ID = ID;
        }
    }
}
