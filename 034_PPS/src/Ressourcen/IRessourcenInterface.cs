using System.Collections.Generic;
using PPS.Organisationseinheiten;
using PPS.Planung;
using PPS.Planung.Technologien.Zeitplanung;
using Betriebskalender.EinsatzPlanung;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PPS.Ressourcen
{
    /// <summary>
    /// Shared resource contract. It also requires IDatensatz and IDatabaseRow, so every implementer
    /// must meet both.
    /// </summary>
    public interface IRessourcenInterface : IDatensatz, IDatabaseRow
    {
        new int ID { get; }
        bool IsHumanRessource { get; }
        /// <summary>
        /// This is settable here, but IKostenRessource only reads Werkbereich. One read-write
        /// property satisfies both interfaces.
        /// </summary>
        Werkbereich Werkbereich { get; set; }
        StrukturTyp StrukturTyp { get; }
        int RessourcenHeaderID { get ; }
        Kostenobjekt Kostenobjekt { get; set; }
        ZeitPlanungObjekt ZeitPlanungObjekt { get; }
        /// <summary>
        /// Abwesenheitsliste wird nur als komplette Liste zurückgegeben.
        /// Um die Abwesenheitsliste zu prüfen sollte die Methode in RessourcenHelper.AbwesenheitenInZeitraum bzw. RessourcenHelper.AbwesenheitenInZeitraumÜberprüfen
        /// </summary>
        List<AbwesenheitObj> AbwesenheitListe { get; }
        int SchichtModellSetID { get; }

        string Nummer { get; set; }
        string Bezeichnung { get; set; }
        string MatchCode { get; set; }

        Kostenobjekt GetNeueKostenAusStamm();

        /// <summary>
        /// Legt fest ob die Maschine bereit für die Durchführung von Aufträgen ist. (Default = Neu/Bereit)
        /// </summary>
        PPS.Enumerations.RessourcenStatus StatusRessource { get; set; }
    }
}
