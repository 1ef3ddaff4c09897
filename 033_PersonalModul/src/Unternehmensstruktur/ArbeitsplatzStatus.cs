/*
 * Defines a fixed set of workplace status values as shared static instances, each with a number
 * and a display text. The typed GetValues and GetByID pass this type to the EnumWrapper base and
 * cast what it returns.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	[Serializable()]
	public class ArbeitsplatzStatus : WindowsControlLibrary.Base.EnumWrapper
	{
        public static ArbeitsplatzStatus Frei = new ArbeitsplatzStatus(0, "Frei");
        public static ArbeitsplatzStatus Gesperrt = new ArbeitsplatzStatus(1, "Gesperrt");
        public static ArbeitsplatzStatus teilweise = new ArbeitsplatzStatus(2, "Teilweise verfügbar");
        public static ArbeitsplatzStatus Belegt = new ArbeitsplatzStatus(3, "Belegt");

        /// <summary>
        /// Being private, it leaves the four static fields as the only instances this class
        /// creates.
        /// </summary>
        private ArbeitsplatzStatus(int val, string bez)
            : base(val, bez)
        {
        }
        public static new ArbeitsplatzStatus[] GetValues()
        {
            return (ArbeitsplatzStatus[])EnumWrapper.GetValues(typeof(ArbeitsplatzStatus));
        }
        public static new ArbeitsplatzStatus GetByID(int val)
        {
            return (ArbeitsplatzStatus)EnumWrapper.GetByID(typeof(ArbeitsplatzStatus), val);
        }
	}
}
