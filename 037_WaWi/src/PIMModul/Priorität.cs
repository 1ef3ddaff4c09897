/*
 * Holds three fixed priority levels, and each one stores itself by number in a static table as it
 * is built, so it can be looked up by ID or listed.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using WindowsControlLibrary;

namespace PIMModul
{
    public class Priorität : EnumWrapper
    {
        /// <summary>
        /// This must stay declared above the three instances, because static initializers run in
        /// text order and the constructors write into it.
        /// </summary>
        private static Hashtable table = new Hashtable();

        private Priorität(int val, string name) : base(val, name)
        {
            table[val] = this;
        
        }

        /// <summary>
        /// Returns null for a number that has no registered level, such as 0 or 4.
        /// </summary>
        public static Priorität GetByID(int val)
        {
            return (Priorität)table[val];
        }

        public static Priorität[] GetValues()
        {
            Array myvals = new ArrayList(table.Values).ToArray(typeof(Priorität));
            return (Priorität[])myvals;
        }

        public static readonly Priorität Hoch = new Priorität(1, "Hoch");
        public static readonly Priorität Mittel = new Priorität(2, "Normal");
        public static readonly Priorität Niedrig = new Priorität(3, "Niedrig");
        
    }
}
