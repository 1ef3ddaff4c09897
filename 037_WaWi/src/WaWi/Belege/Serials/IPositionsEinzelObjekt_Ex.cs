using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.Serials
{
    /// <summary>
    /// Adds the storage location of the preceding position, which is where goods are put away,
    /// taken out or reserved.
    /// </summary>
    public interface IPositionsEinzelObjekt_Ex:IPositionsEinzelObjekt
    {
        /// <summary>
        /// Lagerplatz an dem etwas ein- bzw ausgelagert oder reserviert wird
        /// </summary>
        LagerPlatz LagerplatzVgPos { get; }

    }
}
