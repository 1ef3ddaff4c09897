/*
 * Internal value pair; a default instance holds a null Nummer and zero Menge.
 */
namespace WaWi.Artikel.Inventur
{
    internal struct ArtikelStruct
    {
        public decimal Menge;
        public string Nummer;
    }
}
