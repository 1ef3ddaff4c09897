/*
 * Orders assignments for sorting: null entries last, redundant entries first, own-production
 * entries after all others, then by position as compared by PositionsnummernComparer, and finally
 * by ID once position and type rules leave a tie.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    using PPS.Fertigungsaufträge;
    using System.Collections.Generic;

    public class LEFzuordnungComparer : IComparer<LEFzuordnung>
    {
        // Methods
        public int Compare(LEFzuordnung lef1, LEFzuordnung lef2)
        {
            // Two nulls compare as equal, and a single null sorts after any non-null entry.
            if ((lef1 == null) && (lef2 == null))
            {
                return 0;
            }
            if (lef1 == null)
            {
                return 1;
            }
            if (lef2 == null)
            {
                return -1;
            }
            if (lef1.IsRedundant && !lef2.IsRedundant)
            {
                return -1;
            }
            if (!lef1.IsRedundant && lef2.IsRedundant)
            {
                return 1;
            }
            if (lef1.IsEigenleistung && !lef2.IsEigenleistung)
            {
                return 1;
            }
            if (!lef1.IsEigenleistung && lef2.IsEigenleistung)
            {
                return -1;
            }
            int num = PositionsnummernComparer.Compare(lef1.PositionAGinFA, lef2.PositionAGinFA);
            if (num == 0)
            {
                // At the same position Aufspannung comes first. If both differ and neither is
                // Aufspannung, the ID decides.
                if (lef1.BearbTyp != lef2.BearbTyp)
                {
                    if (lef1.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Aufspannung)
                    {
                        return -1;
                    }
                    if (lef2.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Aufspannung)
                    {
                        return 1;
                    }
                }
                // The ID is the last tie-break, so distinct IDs never compare as equal and the
                // order is fixed.
                if (lef1.ID < lef2.ID)
                {
                    return -1;
                }
                if (lef1.ID > lef2.ID)
                {
                    return 1;
                }
                return 0;
            }
            return num;
        }
    }
}
