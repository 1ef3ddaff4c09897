/*
 * Gives a list of ProduktionsartikelLagerInfo entries its own type name and adds no members.
 */
using System.Collections.Generic;

namespace ArtikelModul
{
    public class ProduktionsartikelLagerInfos : List<ProduktionsartikelLagerInfo>
    {

    }
}
