/*
 * Pairs one TechnologiePosition with a list of EigenleistungRessourcen. AddEigenleistungRessource
 * keeps that list free of entries that share a Ressource.ID.
 */
using System.Collections.Generic;
using PPS.Planung.Arbeitsgänge;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.PositionenUndCollections
{
    public class TechnologiePositionRessourcenWrapper
    {
        public List<EigenleistungRessourcen> ELRessourcen;
        public TechnologiePosition TechPosition;

        /// <summary>
        /// The given list is stored by reference, not copied, so changes made through either
        /// reference are seen by both.
        /// </summary>
        public TechnologiePositionRessourcenWrapper(List<EigenleistungRessourcen> elressourcen, TechnologiePosition techPosition)
        {
            ELRessourcen = elressourcen;
            TechPosition = techPosition;
        }

        public TechnologiePositionRessourcenWrapper(EigenleistungRessourcen elr, TechnologiePosition techPosition)
        {
            ELRessourcen = new List<EigenleistungRessourcen>();

            ELRessourcen.Add(elr);

            TechPosition = techPosition;
        }

        /// <summary>
        /// A resource whose Ressource.ID is already in the list is ignored, so the first entry for
        /// an ID wins; the check is a linear scan over the list.
        /// </summary>
        public void AddEigenleistungRessource(EigenleistungRessourcen elr)
        {
            foreach (var eigenleistungRessourcen in ELRessourcen)
            {
                if (eigenleistungRessourcen.Ressource.ID == elr.Ressource.ID)
                {
                    return;
                }
            }

            ELRessourcen.Add(elr);
        }
    }
}
