/*
 * Plain holder for one record definition of a supplier catalogue: definition text, an occurrence
 * flag and its ID, all copied unchanged.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Summary description for DatenSaetze.
    /// </summary>
    public class DatenSatz
    {
        public bool Vorkommen;
        public int ID;
        public string Satzdefinition;

        public DatenSatz(string Satzdefinition, bool Vorkommen, int ID)
        {
            this.Satzdefinition = Satzdefinition;
            this.Vorkommen = Vorkommen;
            this.ID = ID;
        }
    }
}
