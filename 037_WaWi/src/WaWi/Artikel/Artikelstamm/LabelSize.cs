/*
 * Label formats; Unknown is 0, the value of any uninitialised field.
 */
using WindowsControlLibrary;

namespace WaWi.Artikel.Artikelstamm
{
    public enum LabelSize
    {
        Unknown,
        L_54x30_600dpi,
        R_54x30_600dpi,
        L_54x30_203dpi,
        R_54x30_203dpi
    }//enum
}
