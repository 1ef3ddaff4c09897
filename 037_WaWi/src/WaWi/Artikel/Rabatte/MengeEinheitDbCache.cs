/*
 * Holds a unit name, a price-per quantity and conversion factors, defaulting to "Stück", 1, 1, 1
 * and false.
 */
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;

namespace WaWi.Artikel.Rabatte
{
  public class MengeEinheitDbCache
  {
    public string einheit = "Stück";
    public decimal preisPro = 1;

    public decimal faktorVKEzuPPS = 1;
    public decimal faktorZuVKE = 1;
    public bool bfaktorVkZuEk = false;
  }
}
