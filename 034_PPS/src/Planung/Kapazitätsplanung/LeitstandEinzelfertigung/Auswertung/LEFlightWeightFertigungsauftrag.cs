using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using PPS.Planung.Technologien;
using PPS;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
    /// <summary>
    /// Holds a minimal set of production order data: ID, full number, drawing number, target
    /// quantity plus extra work with its unit, and status. It has no logic.
    /// </summary>
    public class LEFlightWeightFertigungsauftrag
    {
         public int ID;
         public string VolleNummer;
         /// <summary>
         /// Unlike VolleNummer, this field starts as an empty string, not null.
         /// </summary>
         public string Zeichnungsnummer="";
         public WertEinheit SollmengePlusMehrarbeit;
         public FertigungsauftragStatus Status; 


        public LEFlightWeightFertigungsauftrag()
        {            
        }
    }
}
