using System.Collections.Generic;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
    public interface IGAEBData
    {
        void ImportArtikelVonDatei(string Pfad, int codePage);
        
        /// <summary>
        /// Mappt Preise aus GAEB zu den Artikeln, die in die Angebotspositionen importiert werden.
        /// </summary>
        void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg);

        int ErzeugePositionen(IBeleg Beleg);

        /// <summary>
        /// Liest die Preise aus dem GAEB aus.
        /// </summary>
        Dictionary<string, decimal> ImportPreiseVonDatei(string Pfad);

        /// <summary>
        /// Matched die GAEB-Preise auf die importierten Positionen im Beleg
        /// </summary>
        void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise);
    }
}
