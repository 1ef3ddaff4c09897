/*
 * Holds one technology position of a production order as a unit to schedule: times, status,
 * machine, predecessor position and an estimated duration used to rank candidates. The main
 * constructor finds the position by ID in the technology, records the position before it as
 * predecessor, and adds setup time and per-unit time multiplied by quantity into dauer. The
 * parameterless constructor leaves every field at its default for copying.
 */
using System;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class job
    {
        public int tpos;
        public DateTime start;
        public DateTime ende;
        public Fertigungsauftrag auftrag;
        public Technologie tech;
        public TechnologiePosition vorgänger;
        public TechnologiePosition techposition;
        public ZuordnungStatus status;
        /// <summary>
        /// Sum of setup and run times converted to the unit with ID 12 and truncated; 0 when
        /// neither is set or the position ID is not found.
        /// </summary>
        public int dauer;
        public int maschineId;
        public RüstOrDurchlauf rüsten;
        public RüstOrDurchlauf durchlauf;

        public job()
        {
        }

        public job(int pos, Fertigungsauftrag auftrag, Technologie tech, int maschine)
        {
            tpos = pos;
            this.auftrag = auftrag;
            this.tech = tech;
            start = DateTime.MinValue;
            ende = DateTime.MinValue;
            status = ZuordnungStatus.GELADEN;
            maschineId = maschine;
            // If no position has the ID, techposition and vorgänger stay null and dauer stays 0.
            for (int i = 0; i < tech.Positioncollection.Count; i++)
            {
                TechnologiePosition position = tech.Positioncollection[i];
                if (tpos == position.ID)
                {
                    techposition = tech.Positioncollection[i];
                    // The first position has no predecessor, so vorgänger stays null.
                    if (i > 0)
                    {
                        vorgänger = tech.Positioncollection[i - 1];
                    }
                    decimal menge = Feineinplaner.MengeBestimmen(position.PosID, auftrag);
                    if (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                    {
                        // start is DateTime.MinValue here, so this setup window is only a
                        // placeholder relative to MinValue.
                        rüsten.start = start;
                        // dauer is still 0 at this point, so it becomes exactly the setup time
                        // used for rüsten.ende.
                        dauer += (int)position.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
                        rüsten.ende = rüsten.start.AddMinutes(dauer);
                    }
                    if (position.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null)
                    {
                        // The quantity is not truncated before multiplying, unlike in Einplanen:
                        // 2.5 per unit × 3.5 units gives 8 here, while Einplanen uses 3 units and
                        // gets 7.
                        dauer += (int)(position.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert * menge);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// A value type: assigning it copies both times, and a job's fields start at default
        /// DateTime values.
        /// </summary>
        public struct RüstOrDurchlauf
        {
            public DateTime start;
            public DateTime ende;
        }
    }
}
