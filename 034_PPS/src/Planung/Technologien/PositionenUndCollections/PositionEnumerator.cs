/*
 * Wraps the rows of a ZephirDataTable as TechnologiePosition objects for one technology while they
 * are enumerated. It also orders table rows by the PositionsNummer of the TechnologiePosition held
 * in each row's object column.
 */
using System;
using DatabaseLibrary;

namespace PPS.Planung.Technologien.PositionenUndCollections
{
    public class PositionEnumerator : ZDT_Enumerator
    {

        private Technologie tech;

        public PositionEnumerator(ZephirDataTable zdt, Technologie tech)
            : base(zdt)
        {
            this.tech = tech;
        }
        public override object Current
        {
            get
            {
                // Each read of Current builds a new TechnologiePosition around the current row, so
                // two reads of the same row give two distinct objects.
                return new TechnologiePosition((ZephirDataRow)base.Current, tech);
            }
        }

    }

    public class TechPosComparer : System.Collections.IComparer
    {
        #region IComparer Members

        /// <summary>
        /// When either row's object column holds null, the pair counts as equal; otherwise lower
        /// position numbers sort first.
        /// </summary>
        public Int32 Compare(object x, object y)
        {
            ZephirDataRow zdr1 = x as ZephirDataRow;
            ZephirDataRow zdr2 = y as ZephirDataRow;

            TechnologiePosition techPos1 = (TechnologiePosition)zdr1[zdr1.ObjektIndex];
            TechnologiePosition techPos2 = (TechnologiePosition)zdr2[zdr2.ObjektIndex];

            if (techPos1 == null || techPos2 == null)
                return 0;

            if (techPos1.PositionsNummer < techPos2.PositionsNummer)
                return -1;

            if (techPos1.PositionsNummer > techPos2.PositionsNummer)
                return 1;

            return 0;
        }
        #endregion
    }


}
