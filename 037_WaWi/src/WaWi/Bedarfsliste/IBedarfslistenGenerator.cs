using Stämme;
using ArtikelModul; 
using ArtikelModul.Dal;
using BasisObjekte;
using WaWi.Bedarfsliste;
using WaWi.WaWiComponents; 
using DatenbankZugriff;
using Logistik; 

namespace WaWi.Bedarfsliste {
    /// <summary>
	/// Schnittstelle zum automatischen Generieren der Bedarfsliste.
	/// </summary>
    public interface IBedarfslistenGenerator {
        /// <summary>
        /// Returns the purchase suggestions for the demand list as an array, one entry per
        /// suggestion.
        /// </summary>
        Einkaufsvorschlag[] GetBedarfsliste();
    }
}
