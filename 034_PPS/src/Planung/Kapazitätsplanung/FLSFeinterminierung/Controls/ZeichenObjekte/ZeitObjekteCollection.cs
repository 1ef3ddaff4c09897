/// <summary>
/// Klasse zur Darstellung von Zeitwerten auf der FeingantterPane
/// </summary>

using System;
using System.Drawing;
using System.Collections.Generic;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
    /// <summary>
    /// Verwaltet die ZeitObjekte
    /// </summary>
    public class ZeitObjekteCollection : List<FLSZeitObjekt>, IDisposable
    {
        #region Rechtecksverwaltung
        // Anzeigebereich
        public int width = 0;
        /// <summary>
        /// Both indices are -1 after ErmittleAnzeigeBereich finds nothing visible.
        /// </summary>
        public int AnzeigeBereichStartIndex = 0;
        public int AnzeigeBereichEndeIndex = 0;

        /// <summary>
        /// Binary search for the items overlapping offsetX..offsetX+width. It relies on the list
        /// being ordered by ascending X. offsetY is not used. For X 0/100/200, width 100 each, a
        /// view width of 150 and offsetX 120, the result is indices 1 to 2.
        /// </summary>
        public bool ErmittleAnzeigeBereich(int offsetX, int offsetY)
        {
            AnzeigeBereichEndeIndex = -1;
            AnzeigeBereichStartIndex = -1;

            // Returns false for an empty list or an unset view width.
            if (Count == 0 || width <= 0)
                return false;

            int x2 = offsetX + width;

            Rectangle rec = this[Count - 1].boundingRec;

            // Quick rejection when the last item ends before the view or the first starts after
            // it.
            if (rec.X + rec.Width < offsetX ||
                this[0].boundingRec.X > x2)
                return false;

            int unter = 0;
            int ober = Count - 1;
            int mitte = 0;

            // The loop stops once the midpoint no longer moves or an overlapping item is hit. With
            // one or two items it never runs, and mitte stays 0.
            while (mitte != ((unter + ober) >> 1))
            {
                mitte = (unter + ober) >> 1;

                if (this[mitte].boundingRec.X + this[mitte].boundingRec.Width < offsetX)
                    unter = mitte;
                else if (this[mitte].boundingRec.X > x2)
                    ober = mitte;
                else
                    break;
            }


            // start anzeigebereich

            AnzeigeBereichStartIndex = 0;
            AnzeigeBereichEndeIndex = Count - 1;

            // Walks left to the first item that ends before the view. The start is the next index,
            // or 0 if none is found.
            for (int i = mitte; i >= 0; i--)
            {
                if (this[i].boundingRec.X + (this[i].boundingRec.Width) < offsetX)
                {
                    AnzeigeBereichStartIndex = i + 1;
                    break;
                }
            }

            // Walks right to the first item that starts after the view. The end is the previous
            // index, or the last item.
            for (int i = mitte; i < Count; i++)
            {
                if (this[i].boundingRec.X > x2)
                {
                    AnzeigeBereichEndeIndex = i - 1;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// wird von Clear genutzt um alle Zeitobjekte in der liste zu loeschen. Damit die Objekte auch wirklich aus dem
        /// RAM gelöscht werden ist da ein Dispose ausgelöst werden.
        /// </summary>
        new public void Clear()
        {
            // Because this hides List.Clear with new, disposal only happens when the call goes
            // through a ZeitObjekteCollection reference. A List<FLSZeitObjekt> reference clears
            // without disposing.
            foreach(FLSZeitObjekt zo in this)
                zo.Dispose();

            base.Clear();
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Disposes the items and empties the list. The collection itself stays usable.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }

        #endregion
    }
    
}
