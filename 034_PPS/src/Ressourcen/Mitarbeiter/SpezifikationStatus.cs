/*
 * Defines three fixed status values (0 Gespann, 1 Team, 2 keines) as EnumWrapper instances with
 * translated display texts; GetValues and GetByID pass this type to the base lookups and cast the
 * results back.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Mitarbeiter
{
    /// <summary>
    /// Klasse für EnumWrapper SpezifikationStatus
    /// </summary>
    public class SpezifikationStatus : EnumWrapper
    {
        /// <summary>
        /// Private, so the three static fields below are the only instances.
        /// </summary>
        private SpezifikationStatus(int val, String bez) : base(val, bez) { }

        static public SpezifikationStatus[] GetValues()
        {
            return (SpezifikationStatus[])EnumWrapper.GetValues(typeof(SpezifikationStatus));
        }

        /// <summary>
        /// Finds the instance whose numeric value equals val, e.g. 1 gives Team.
        /// </summary>
        static public SpezifikationStatus GetByID(int val)
        {
            return (SpezifikationStatus)EnumWrapper.GetByID(typeof(SpezifikationStatus), val);
        }

        public static readonly SpezifikationStatus Gespann = new SpezifikationStatus(0, Sprachtools.Translate("Gespann"));
        public static readonly SpezifikationStatus Team = new SpezifikationStatus(1, Sprachtools.Translate("Team"));
        public static readonly SpezifikationStatus Keines = new SpezifikationStatus(2, Sprachtools.Translate("keines"));
    }
}
