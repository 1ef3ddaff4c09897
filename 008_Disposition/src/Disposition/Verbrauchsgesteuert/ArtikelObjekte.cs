/*
 * Holds the data of one article (ID, designation, unit and number) together with an array of
 * quantities per period, and computes the total of those quantities whenever it is read.
 */
using System;

namespace Disposition.Verbrauchsgesteuert
{
    public class ArtikelObjekte
    {
        #region Memberfelder

        /// <summary>
        /// Stores the array the caller passed in, so later changes to that array's elements show up
        /// in SummenObjekt.
        /// </summary>
        private decimal[] periodenMengenObjekt;

        private int artID;

        private string bezObjekt;

        private string einheitObjekt;

        private string nummerObjekt;

        #endregion
        #region Methoden

        /// <summary>
        /// Konstruktor des Artikels
        /// </summary>
        public ArtikelObjekte()
        {

        }

        #endregion
        #region Eigenschaften 

        /// <summary>
        /// Summenvariable des Objekts
        /// </summary>
        public decimal SummenObjekt
        {

            // The total is recomputed on every read and never cached, so it always reflects the
            // array's current contents.
            get
            {
                // A new decimal starts at zero, so an empty array gives a total of 0.
                decimal temp = new Decimal();

                // PeriodenMengenObjekt must be set before this getter runs, because looping over a
                // null array throws a NullReferenceException.
                foreach (decimal werte in this.PeriodenMengenObjekt)
                {
                    // For example, quantities {10, 20.5, 4} give 34.5; a sum beyond decimal's
                    // range throws an OverflowException.
                    temp += werte;
                }
                return temp;
            }
        }

        /// <summary>
        /// ArrayElement des Objekts
        /// </summary>
        public decimal[] PeriodenMengenObjekt
        {

            get
            {
                return periodenMengenObjekt;
            }
            set
            {
                this.periodenMengenObjekt = value;
            }
        }

        /// <summary>
        /// ArtikelID für das Objekt
        /// </summary>
        public int ArtID
        {
            get
            {
                return artID;
            }
            set
            {
                artID = value;
            }
        }

        /// <summary>
        /// Bezeichnung des Artikels
        /// </summary>
        public string BezObjekt
        {
            get
            {
                return bezObjekt;
            }
            set
            {
                bezObjekt = value;
            }
        }

        /// <summary>
        /// Einheit des Artikels
        /// </summary>
        public string EinheitObjekt
        {
            get
            {
                return einheitObjekt;
            }
            set
            {
                einheitObjekt = value;
            }
        }

        /// <summary>
        /// Nummer des Artikels
        /// </summary>
        public string NummerObjekt
        {
            get
            {
                return nummerObjekt;
            }
            set
            {
                nummerObjekt = value;
            }
        }
        #endregion
    }
}
