/*
 * Fixed set of selectable time spans for appointments, each with a numeric ID from 1 to 9 and a
 * translated name. Each instance registers itself under its ID in a static table as it is
 * constructed, and GetByID and GetValues read only from that table.
 */
using System.Collections;
using System.Linq;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.TermineControl
{
    /// <summary>
    /// Auswählbare Zeiträume für Termine.
    /// </summary>
    public class Zeitraum : EnumWrapper
    {
        /// <summary>
        /// Must stay declared before the instances: static fields are initialized in text order, so
        /// the constructors find the table already created.
        /// </summary>
        private static Hashtable table = new Hashtable();

        public static readonly Zeitraum Heute = new Zeitraum(1, Sprachtools.Translate("Heute"));
        public static readonly Zeitraum Gestern = new Zeitraum(2, Sprachtools.Translate("Gestern"));
        public static readonly Zeitraum DieseWoche = new Zeitraum(3, Sprachtools.Translate("diese Woche"));
        public static readonly Zeitraum LetzteWoche = new Zeitraum(4, Sprachtools.Translate("letzte Woche"));
        public static readonly Zeitraum DieserMonat = new Zeitraum(5, Sprachtools.Translate("dieser Monat"));
        public static readonly Zeitraum LetzterMonat = new Zeitraum(6, Sprachtools.Translate("letzter Monat"));
        public static readonly Zeitraum DiesesJahr = new Zeitraum(7, Sprachtools.Translate("dieses Jahr"));
        public static readonly Zeitraum LetztesJahr = new Zeitraum(8, Sprachtools.Translate("letztes Jahr"));
        public static readonly Zeitraum Alle = new Zeitraum(9, Sprachtools.Translate("Alle"));

        private Zeitraum(int val, string name) : base(val, name)
        {
            table[val] = this;
        }

        public static Zeitraum GetByID(int val)
        {
            // Returns null for an unknown ID, since Hashtable indexing yields null for a missing
            // key.
            return (Zeitraum)table[val];
        }

        public static Zeitraum[] GetValues()
        {
            // Hashtable enumeration order is not defined, so the array need not be sorted by ID.
            return table.Values.Cast<Zeitraum>().ToArray();
        }
    }
}
