/*
 * Wraps a LagerEinzelobjekt with an integer Score and defines List<T> subclasses for plain and
 * scored objects, whose constructors only forward to the base list.
 */
using System.Collections.Generic;

namespace WaWi.Artikel.Lagerverwaltung
{
    public class LEO_Score
    {
        public LagerEinzelobjekt leo;
        /// <summary>
        /// Defaults to zero, and nothing here sets it.
        /// </summary>
        public int Score;

        public LEO_Score(LagerEinzelobjekt LEO)
        {
            leo = LEO;
        }

        public LagerEinzelobjekt LEO
        {
            get { return leo; }
        }
    }

    public class LEOList : List<LagerEinzelobjekt>
    {
        public LEOList() : base() { }
        public LEOList(int Capacity) : base(Capacity) { }
    }

    public class LEOList_Score : List<LEO_Score>
    {
        public LEOList_Score() : base() { }
        public LEOList_Score(int Capacity) : base(Capacity) { }
    }
}
