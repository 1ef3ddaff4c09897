/*
 * Represents a workplace status as a fixed set of EnumWrapper objects, each pairing an integer ID
 * with a translated label, and finds them through the base class lookups for this type.
 */
using System;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitsplatz
{
    public class ArbeitsplatzStatus : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// Private, so callers get statuses through the static fields or the lookups below.
        /// </summary>
        private ArbeitsplatzStatus(int val, String bez) : base(val, bez)
        {

        }

        public static ArbeitsplatzStatus[] GetValues()
        {
            return (ArbeitsplatzStatus[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(ArbeitsplatzStatus));
        }


        public static ArbeitsplatzStatus GetByID(int val)
        {
            return (ArbeitsplatzStatus)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(ArbeitsplatzStatus), val);
        }




        /// <summary>
        /// Translate runs once per value during static initialization, so each label is set then.
        /// </summary>
        public static ArbeitsplatzStatus Frei = new ArbeitsplatzStatus(0, Sprachtools.Translate("Frei"));
        public static ArbeitsplatzStatus Gesperrt = new ArbeitsplatzStatus(1, Sprachtools.Translate("Gesperrt"));
        public static ArbeitsplatzStatus teilweise = new ArbeitsplatzStatus(2, Sprachtools.Translate("Teilweise verfügbar"));
        public static ArbeitsplatzStatus Belegt = new ArbeitsplatzStatus(3, Sprachtools.Translate("Belegt"));

    }
}
