using DatabaseLibrary;

namespace WaWi.Belege.Serials
{
    /// <summary>
    /// Die Schnittstelle zur Datenbank stelle ich über die an alle Collections zurückgelieferte Tabelle bereit
    /// Das einfüher von WaWi.BelegeLib.ZephirCollections.SerialsCollection in Inventur hat gezeigt
    /// daß man Datenbankzugriffe eigentlich nur braucht um SerialsTable, ArtikelTable, KundenTable, LieferungenTable 
    /// und VerkaufsgebietTable den Collections zurückzuliefern, d.h. man kann auch es auch sein lassen
    /// Grundsätzlich ist das auch das Streben, aber im Moment sind es eben noch nicht alle
    /// Zum gleichen Zeitpunkt ist dann auch denkbar hier nur noch Liste<IDatabaseRow> zu verwenden
    /// </summary>
    internal interface IPositionsObjektCollection
    {
        /// <summary>
        /// The table returned to every collection; it is their only access to the database.
        /// </summary>
        ZephirDataTable SerialsTable { get; }
    }
}
