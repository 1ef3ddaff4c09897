/*
 * Declares a four-member enum whose values default to integers zero through three.
 */
using System;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public enum SchwellenTyp
    {
        Kleiner,
        KleinerGleich,
        Größer,
        GrößerGleich
    }
}
