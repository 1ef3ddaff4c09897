/*
 * Defines seven fixed weekday objects, numbered 1 for Montag through 7 for Sonntag, and finds them
 * through the static helpers of the EnumWrapper base by passing this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
    public class WochenTag : EnumWrapper
    {
        #region static Members

        public static readonly WochenTag Montag = new WochenTag(1, "Montag");
        public static readonly WochenTag Dienstag = new WochenTag(2, "Dienstag");
        public static readonly WochenTag Mittwoch = new WochenTag(3, "Mittwoch");
        public static readonly WochenTag Donnerstag = new WochenTag(4, "Donnerstag");
        public static readonly WochenTag Freitag = new WochenTag(5, "Freitag");
        public static readonly WochenTag Samstag = new WochenTag(6, "Samstag");
        public static readonly WochenTag Sonntag = new WochenTag(7, "Sonntag");

        #endregion

        /// <summary>
        /// Private, so the seven static fields are the only instances this class creates.
        /// </summary>
        private WochenTag(int val, string bez) : base(val, bez) { }

        /// <summary>
        /// Hides the base GetValues and casts its result to a typed array.
        /// </summary>
        public static new WochenTag[] GetValues()
        {
            return (WochenTag[])EnumWrapper.GetValues(typeof(WochenTag));
        }

        /// <summary>
        /// IDs match the numbers above, so 3 asks for Mittwoch.
        /// </summary>
        public static WochenTag GetByID(int val)
        {
            return (WochenTag)EnumWrapper.GetByID(typeof(WochenTag), val);
        }
    }
}
