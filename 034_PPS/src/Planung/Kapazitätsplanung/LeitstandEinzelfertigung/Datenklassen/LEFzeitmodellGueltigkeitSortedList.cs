/*
 * Sorted list of validity periods keyed by start date, with a lookup for the period that contains
 * a given moment. TryGetValueBereich binary-searches the keys and then tests only the key it stops
 * at and its two neighbours. It therefore finds a period only when that period is one of those
 * three.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    internal class LEFzeitmodellGueltigkeitSortedList : SortedList<DateTime, LEFzeitmodellGueltigkeit>
    {
        public bool TryGetValueBereich(DateTime key, out LEFzeitmodellGueltigkeit value)
        {
            if (this.Count == 0) { value = null; return false; }
            int min = 0;
            int max = this.Keys.Count;
            int pos = (min + max) >> 1;
            // Stops on an exact key or once the window has narrowed to one slot. Example with
            // starts on the 1st, 10th and 20th and key the 15th: pos goes 1, 2, 1 and ends on the
            // period starting the 10th.
            while (this.Keys[pos] != key && pos != max && min != pos)
            {
                if (this.Keys[pos] < key) min = pos;
                if (this.Keys[pos] > key) max = pos;
                pos = (min + max) >> 1;
            }
            min = Math.Max(0, pos - 1);
            max = Math.Min(this.Keys.Count - 1, pos + 1);
            LEFzeitmodellGueltigkeit gültigkeit = this[this.Keys[pos]];
            if (gültigkeit.von <= key && gültigkeit.bis >= key)
            {
                value = gültigkeit;
                return true;
            }
            if (min != pos)
            {
                gültigkeit = this[this.Keys[min]]; 
                if (gültigkeit.von <= key && gültigkeit.bis >= key)
                {
                    value = gültigkeit;
                    return true;
                }
            }
            if (max != pos)
            {
                gültigkeit = this[this.Keys[max]];
                if (gültigkeit.von <= key && gültigkeit.bis >= key)
                {
                    value = gültigkeit;
                    return true;
                }
            }
            value = null;
            return false;
        }
    }
}
