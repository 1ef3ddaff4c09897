/*
 * Balance-sheet sides, each stored under a fixed value from 0 to 3.
 */
namespace FiBuModul.Base
{
    public enum BilanzSeite
    {
        Aktiva = 0,
        Passiva = 1,
        Patrimonio = 2,
        Gruppe49 = 3
    }
}
