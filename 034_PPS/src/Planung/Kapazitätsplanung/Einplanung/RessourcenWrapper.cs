/*
 * Pairs a resource with a cost and the time it becomes available, and orders such pairs for
 * scheduling. The comparer picks one of three orderings once, at construction: ascending by cost,
 * ascending by time or descending by time. Callers pass it to a non-generic sort over an ArrayList
 * or array of wrappers.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections;
using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    class RessourcenWrapper
    {
        public IRessourcenInterface Iri;
        public DateTime Zeit;   //Zeitpunkt, an dem die Maschine zur Verfügung steht.
        /// <summary>
        /// Read only by the cheapest-first ordering.
        /// </summary>
        public decimal Kosten;

        public RessourcenWrapper(IRessourcenInterface iri, decimal kosten, DateTime zeit)
        {
            Iri = iri;
            Kosten = kosten;
            Zeit = zeit;
        }
        /// <summary>
        /// Zeit keeps DateTime.MinValue here, so under earliest-first this wrapper sorts before any
        /// wrapper with a set time.
        /// </summary>
        public RessourcenWrapper(IRessourcenInterface iri, decimal kosten)
        {
            Iri = iri;
            Kosten = kosten;
        }
        /// <summary>
        /// Kosten stays 0, so under cheapest-first this wrapper ties with or precedes positive
        /// costs.
        /// </summary>
        public RessourcenWrapper(IRessourcenInterface iri, DateTime zeit)
        {
            Iri = iri;
            Zeit = zeit;
        }
    }

    class RessourcenWrapperComparer : IComparer
    {
        public const int BILLIGSTES_ZUERST = 0;
        public const int FRÜHESTES_ZUERST = 1;
        public const int SPÄTESTES_ZUERST = 2;

        int methode;

        public RessourcenWrapperComparer(int methode)
        {
            // Out-of-range values are clamped, e.g. 5 becomes SPÄTESTES_ZUERST and -1 becomes
            // BILLIGSTES_ZUERST.
            this.methode = Math.Max(0, Math.Min(2, methode));
        }

        public RessourcenWrapperComparer(Planungstyp planungstyp)
        {
            // Only forward planning sorts earliest first; every other Planungstyp sorts latest
            // first.
            if (planungstyp == Planungstyp.vorwärts)
                methode = RessourcenWrapperComparer.FRÜHESTES_ZUERST;
            else
                methode = RessourcenWrapperComparer.SPÄTESTES_ZUERST;
        }

        public int GetMethode()
        {
            return methode;
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            RessourcenWrapper rwX = x as RessourcenWrapper;
            RessourcenWrapper rwY = y as RessourcenWrapper;

            // Nulls and non-wrapper objects compare as equal to anything.
            if (rwX == null || rwY == null)
                return 0;

            if (methode == BILLIGSTES_ZUERST)
            {
                if (rwX.Kosten < rwY.Kosten)
                    return -1;
                else if (rwX.Kosten > rwY.Kosten)
                    return 1;
                else
                    return 0;
            }
            else
            {
                // methode == FRÜHESTES_ZUERST || methode == SPÄTESTES_ZUERST

                if (rwX.Zeit < rwY.Zeit)
                {
                    // Swapping the signs for SPÄTESTES_ZUERST turns the ascending time order into
                    // a descending one.
                    if (methode == FRÜHESTES_ZUERST)
                        return -1;
                    else
                        return 1;
                }
                else if (rwX.Zeit > rwY.Zeit)
                {
                    if (methode == FRÜHESTES_ZUERST)
                        return 1;
                    else
                        return -1;
                }
                else
                    return 0;
            }
        }

        #endregion
    }
}
