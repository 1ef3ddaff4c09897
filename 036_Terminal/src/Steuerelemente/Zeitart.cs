/*
 * Defines four time kinds as static instances of an enum-like wrapper, each pairing an integer
 * code with a label, plus typed lookups over them.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace Terminal.Steuerelemente
{
    public class Zeitart : WindowsControlLibrary.Base.EnumWrapper
    {
        public Zeitart(int val,string bez) : base(val,bez)
        {
        }

        public static Zeitart TA = new Zeitart(0, "TA");
        public static Zeitart TSLohn = new Zeitart(1, "TS (Lohn)");
        public static Zeitart TSMaschine = new Zeitart(2, "TS (Maschine)");
        /// <summary>
        /// In Windows Forms text, "&amp;&amp;" shows as one ampersand, whereas a single "&amp;"
        /// would mark a mnemonic.
        /// </summary>
        public static Zeitart TSLohnMaschine = new Zeitart(3, "TS (Lohn && Maschine)");

        /// <summary>
        /// Hides the base method with new, so callers receive Zeitart values without casting.
        /// </summary>
        public static new Zeitart[] GetValues()
        {
            return (Zeitart[])EnumWrapper.GetValues(typeof(Zeitart));
        }

        public static new Zeitart GetByID(int val)
        {
            return (Zeitart)EnumWrapper.GetByID(typeof(Zeitart), val);
        }
    }
}
