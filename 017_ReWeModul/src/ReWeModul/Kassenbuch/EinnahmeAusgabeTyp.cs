/*
 * Defines two fixed values, with ids 0 and 1 and translated labels, plus typed wrappers that cast
 * the EnumWrapper base lookups.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Kassenbuch
{
	public class EinnahmeAusgabeTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Private, so the two static fields below are the only instances.
		/// </summary>
		private EinnahmeAusgabeTyp(int id, string bez): base(id, bez){}

        public static EinnahmeAusgabeTyp GetByID(int val)
        {
            return (EinnahmeAusgabeTyp)GetByID(typeof(EinnahmeAusgabeTyp), val);
        }
        public static EinnahmeAusgabeTyp[] GetValues()
        {
            return (EinnahmeAusgabeTyp[])GetValues(typeof(EinnahmeAusgabeTyp));
        }

        /// <summary>
        /// Each label is translated once, during static initialization.
        /// </summary>
        public static readonly EinnahmeAusgabeTyp Einnahme = new EinnahmeAusgabeTyp(0, Sprachtools.Translate("Einnahme"));
        public static readonly EinnahmeAusgabeTyp Ausgabe = new EinnahmeAusgabeTyp(1, Sprachtools.Translate("Ausgabe"));
    }
}
