/*
 * Defines a fixed set of named status values on EnumWrapper, each with a number and a label, and
 * looks them up by type through the base class.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
    /// <summary>
    /// Instances exist only as the static fields below, because the constructor is private.
    /// </summary>
    public class SpezifikationStatus : EnumWrapper
    {
        private SpezifikationStatus(int val, string bez)
            : base(val, bez)
        {
        }

        public static SpezifikationStatus[] GetValues()
        {
            return (SpezifikationStatus[])GetValues(typeof(SpezifikationStatus));
        }

        /// <summary>
        /// Resolves a stored number back to one of the three instances, for example 1 to Team.
        /// </summary>
        public static SpezifikationStatus GetByID(int val)
        {
            return (SpezifikationStatus)GetByID(typeof(SpezifikationStatus), val);
        }

        public static readonly SpezifikationStatus Gespann = new SpezifikationStatus(0, "Gespann");
        public static readonly SpezifikationStatus Team = new SpezifikationStatus(1, "Team");
        public static readonly SpezifikationStatus Keines = new SpezifikationStatus(2, "keines");
    }
}
