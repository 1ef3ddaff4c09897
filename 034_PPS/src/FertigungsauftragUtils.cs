/*
 * Finds the material or assembly assignment of a production order position's technology position
 * that belongs to that position. Material positions are matched on their assignment ID and
 * technology positions on the variant ID of the position's article. The result is null if the
 * position has no technology position, has another type, or nothing matches.
 */
namespace PPS
{
    class FertigungsauftragUtils
    {
        public static PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase GetMatZuordnungsBase(PPS.Fertigungsaufträge.FertigungsauftragPosition fap)
        {
            if (fap.TechPosition != null)
            {
                if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0)
                {
                    foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition item in fap.TechPosition.MaterialCollection)
                    {
                        if (item.MatZuOrdnungID == fap.TechPosMatZuordnungID)
                        {
                            return item;
                        }
                    }
                }
                else if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0)
                {
                    foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition item in fap.TechPosition.BaugruppenCollection)
                    {
                        // Assemblies are matched by the variant of the position's article, not by
                        // the assignment ID used for materials; the first match is returned.
                        if (item.VariantenID == fap.WaWiArtikel.VariantenID)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }
    }
}
