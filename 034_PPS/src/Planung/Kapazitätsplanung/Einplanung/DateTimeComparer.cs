using System;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
   /// <summary>
   /// vergleich 2er DateTime variablen
   /// </summary>
   internal class DateTimeComparer : IComparer<DateTime>
   {
      /// <summary>
      /// über Konstruktor eine Vergleichsart setten
      /// </summary>
      /// <param name="descending">descending oder nicht</param>
      public DateTimeComparer(bool descending)
      {
         _sortDescending = descending;
      }

      /// <summary>
      /// vergleich 2er Uhrzeitvariablen
      /// </summary>
      /// <param name="x">uhrzeit 1/2</param>
      /// <param name="y">uhrzeit 1/2</param>
      /// <returns>Differenz</returns>
      public int Compare(DateTime x, DateTime y)
      {
         if (_sortDescending)
         {
            // Swapping the operands reverses the order without negating the result, so ticks alone
            // decide and Kind is ignored, e.g. 8:00 before 9:00 gives 1.
            return y.CompareTo(x);
         }
         else
         {
            return x.CompareTo(y);
         }
      }

      /// <summary>
      /// Set only in the constructor, so one comparer always sorts one direction.
      /// </summary>
      private bool _sortDescending;
   }
}
