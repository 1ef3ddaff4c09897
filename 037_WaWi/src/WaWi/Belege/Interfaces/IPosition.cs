using WaWi.Artikel.Serials;
using WaWi.Belege.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.Interfaces
{
    /// <summary>
    /// A line item of a document; PositionsTyp tells which derived position interface the row also
    /// implements.
    /// </summary>
    public interface IPosition: IDatabaseRow
    {
        /// <summary> Art der Position (ITextPosition, IArtikelPosition, IAddVorSumPosition, IFremdleistungsPosition, IPozPosition) </summary>
        PositionsTyp PositionsTyp { get; set; }
        IBeleg Beleg { get; }
        int BelegPosition { get; set; }
        ArtikelDruckAnsicht ArtikelDruckAnsicht { get; set; }
        /// <summary>
        /// Verweist die aktuelle Position auf eine übergeordnete SuperPosition?
        /// null bedeutet nein, nix bedeutet verwaist
        /// </summary>
        SuperPosition GehörtZuSuperPosition { get; set; }
        /// <summary> Ist die Position eine SuperPosition? </summary>
        bool IstSuperPosition { get; }
        /// <summary> Endet oder begint eine SuperPosition an dieser Position? </summary>
        SuperPosTagEnum SuperPosTag { get; set; }
        string BelegPositionsNummerAngezeigt { get; }
        /// <summary> Wird die Position gerade gelöscht? </summary>
        bool WirdGelöscht { get; }
        /// <summary>
        /// Holds a quantity only while a position is being transferred; it is a temporary value,
        /// not a stored field.
        /// </summary>
        decimal TempÜberführungsMenge { get; set; }
        int ConstraintFremdleistungID();
        int ConstraintPreisanfrageFremdleistungID();
        void Delete();
        void Save();
        /// <summary> Position updaten (Reihenfolge und Inhalt)
        /// automatisch wird die Belegversion des Belegkopfes erhöht.(1 Update</summary>
        void SetPosition();
        /// <summary>
        /// Overload that lets the caller decide whether the document header version is raised with
        /// this update.
        /// </summary>
        void SetPosition(bool BelegversionErhöhen);
    }
}
