/*
 * Defines the worker kinds Personal, Fremdpersonal and ExternerMA as EnumWrapper values, each with
 * an integer ID and a label translated through Sprachtools when the type is first initialized;
 * GetValues and GetByID pass typeof(AKArt) to the shared EnumWrapper lookups and cast the results
 * back.
 */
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
        /// Private, so only this class can choose autoAdd; ExternerMA is the one value built with
        /// false.
        /// </summary>
        private AKArt(int val, string bez, bool autoAdd) :
            base(val, bez, autoAdd)
        { }

        public static AKArt Personal = new AKArt(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Personal"));
        public static AKArt Fremdpersonal = new AKArt(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fremdpersonal"));
        // ohne Quelle (nächster freier Wert); nicht in GetValues/GetByID, ArbeitskraftArt liefert ihn nicht
        public static AKArt ExternerMA = new AKArt(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Externer Mitarbeiter"), false);

        public static AKArt[] GetValues()
        {
            // The cast throws InvalidCastException unless the base returns an array whose runtime
            // type is AKArt[].
            return (AKArt[])EnumWrapper.GetValues(typeof(AKArt));
        }

        public static AKArt GetByID(int val)
        {
            return (AKArt)EnumWrapper.GetByID(typeof(AKArt), val);
        }


    }
}
