/*
 * Contract for a plannable resource that is also a data record and database row. It reports
 * whether the resource is human and exposes its organisational, costing, scheduling and
 * shift-model data, plus a number and designation.
 */
using PPS.Organisationseinheiten;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Stammdaten;
using System.Collections;
using PPS.Planung.Technologien.Zeitplanung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Strukturen;

namespace PPS
{
    public interface IRessourcenInterface : IDatensatz, IDatabaseRow
    {
        bool IsHumanRessource { get; }
        Werkbereich Werkbereich { get; set; }
        StrukturTyp StrukturTyp { get; }
        int RessourcenHeaderID { get; }
        Kostenobjekt Kostenobjekt { get; set; }
        ZeitPlanungObjekt ZeitPlanungObjekt { get; }
        /// <summary>
        /// Untyped ArrayList, so callers must cast each entry themselves.
        /// </summary>
        ArrayList AbwesenheitListe { get; }
        int SchichtModellSetID { get; }
        string Nummer { get; set;}
        string Bezeichnung { get; set; }

        Kostenobjekt GetNeueKostenAusStamm();

    }
}
