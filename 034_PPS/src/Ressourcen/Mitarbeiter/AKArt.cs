using System.Data.SqlClient;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;

using DatabaseLibrary;

namespace PPS.Ressourcen.Mitarbeiter
{
    public class AKArt : EnumWrapper
    {
        public AKArt(int val, string bez) :
            base(val, bez)
        { }

        /// <summary>
        /// 0 and 1 are the IDs GetByID matches. Labels are translated once, when the static fields
        /// initialise, so a later language switch does not change them.
        /// </summary>
        public static AKArt Personal = new AKArt(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Personal"));
        public static AKArt Fremdpersonal = new AKArt(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fremdpersonal"));

        public static AKArt[] GetValues()
        {
            return (AKArt[])EnumWrapper.GetValues(typeof(AKArt));
        }

        /// <summary>
        /// Looks the value up among the AKArt instances by its number.
        /// </summary>
        public static AKArt GetByID(int val)
        {
            return (AKArt)EnumWrapper.GetByID(typeof(AKArt), val);
        }


    }
}
