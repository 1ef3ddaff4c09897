/*
 * Extends IPPSKostenobjekt with a resource's cost data: an id, links to an asset and a cost
 * centre, capacity and floor-area figures as WertEinheit values, decimal cost and valuation
 * figures, and read-only History and Werkbereich access.
 */
using AnlagenBuchhaltung.AnlagenGüter;
using PPS.Organisationseinheiten;
using FiBuModul.Kostenstelle;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung;
using PPS.Planung.Technologien.Logging;

namespace PPS.Ressourcen
{
    public interface IKostenRessource : IPPSKostenobjekt
    {
        /// <summary>
        /// ID, History and Werkbereich have only getters, while every other member can also be set
        /// by callers.
        /// </summary>
        int ID { get; }
        Anlagengut AnlagenGut { get; set; }
        Kostenstelle KST { get; set; }

        WertEinheit LaufzeitTageProJahr { get; set; }
        WertEinheit RüstenStundenProTag { get; set; }
        WertEinheit BearbeitenStundenProTag { get; set; }

        WertEinheit FlächenBedarfQm { get; set; }

        decimal StromRüsten { get; set; }
        decimal StromBearbeiten { get; set; }
        decimal SonstigeKostenStundeRüsten { get; set; }
        decimal SonstigeKostenStundeBearbeiten { get; set; }
        decimal SonstigeKostenJahr { get; set; }
        decimal InstandhaltungKostenJahr { get; set; }

        /// <summary>
        /// Both useful-life figures and the acquisition year are int, whereas the money figures
        /// beside them are decimal.
        /// </summary>
        int NutzungsdauerKalkulatorisch { get; set; }
        int NutzungsdauerBilanziell { get; set; }
        int Anschaffungsjahr { get; set; }
        decimal Anschaffungskosten { get; set; }
        decimal Wiederbeschaffungskosten { get; set; }
        decimal Schrottwert { get; set; }
        decimal Zinssatz { get; set; }

        HistoryLogHelper History { get; }
        Werkbereich Werkbereich { get; }
    }
}
