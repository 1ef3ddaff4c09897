/*
 * Contract for GAEB import: reads articles from a file with a code page, creates positions in an
 * IBeleg and returns an int, and reads prices into a string-keyed decimal map that can then be
 * matched into a document.
 */
using System.Collections.Generic;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
    public interface IGAEBImport
    {
        void ImportArtikelVonDatei(string Pfad, int codePage);
        void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg);

        int ErzeugePositionen(IBeleg Beleg);
        Dictionary<string, decimal> ImportPreiseVonDatei(string Pfad);
        void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise);
    }
}
