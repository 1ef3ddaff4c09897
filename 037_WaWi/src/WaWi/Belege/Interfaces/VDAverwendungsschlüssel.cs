#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{

	/// <summary>
	///	Der VDAverwendungsschlüssel wird zur Kennzeichnung des Lieferzwecks verwendet.
	/// </summary>
	public class VDAverwendungsschlüssel : EnumWrapper
	{
        #region Elements
        /// <summary>
		/// Serie
		/// </summary>
		public static readonly VDAverwendungsschlüssel Serie = new VDAverwendungsschlüssel(0,	Sprachtools.Translate("Serie"), Sprachtools.Translate("S"));
		/// <summary>
		/// Ersatz allgemein
		/// </summary>
		public static readonly VDAverwendungsschlüssel	Ersatz_allgemein = new VDAverwendungsschlüssel(1, Sprachtools.Translate("Ersatz allgemein"), Sprachtools.Translate("E"));
		/// <summary>
		/// Serie und Ersatz
		/// </summary>
		public static readonly VDAverwendungsschlüssel Serie_und_Ersatz = new VDAverwendungsschlüssel(2, Sprachtools.Translate("Serie und Ersatz"), Sprachtools.Translate("U"));
		/// <summary>
		/// Versuch
		/// </summary>
		public static readonly VDAverwendungsschlüssel Versuch = new VDAverwendungsschlüssel(3, Sprachtools.Translate("Versuch"), Sprachtools.Translate("V"));
		/// <summary>
		/// Pilot
		/// </summary>
		public static readonly VDAverwendungsschlüssel Pilot = new VDAverwendungsschlüssel(4, Sprachtools.Translate("Pilot"), Sprachtools.Translate("P"));
		/// <summary>
		/// Zusatzbedarf
		/// </summary>
		public static readonly VDAverwendungsschlüssel Zusatzbedarf = new VDAverwendungsschlüssel(5, Sprachtools.Translate("Zusatzbedarf"), Sprachtools.Translate("Z"));
		/// <summary>
		/// Erstmuster
		/// </summary>
		public static readonly VDAverwendungsschlüssel Erstmuster = new VDAverwendungsschlüssel(6, Sprachtools.Translate("Erstmuster"), Sprachtools.Translate("M"));
		/// <summary>
		/// Muster
		/// </summary>
		public static readonly VDAverwendungsschlüssel Muster = new VDAverwendungsschlüssel(7, Sprachtools.Translate("Muster"), Sprachtools.Translate("Y"));
		/// <summary>
		/// Sonstige
		/// </summary>
		public static readonly VDAverwendungsschlüssel Sonstige = new VDAverwendungsschlüssel(8, Sprachtools.Translate("Sonstige"), Sprachtools.Translate("X"));

		/// <summary>
		/// Both the letter code and the name are translated once, when the type is initialized.
		/// They keep the language that was active at that point.
		/// </summary>
		private string code;
        #endregion

        #region Constructor

        private VDAverwendungsschlüssel(int id, string bez, string code) : base(id, bez)
		{
			this.code = code;
		}
        #endregion

        #region Properties

        /// <summary>
        /// Kennbuchstabe des Schlüssels
        /// </summary>
        public string Code
        {
            get
            {
                return code;
            }
        }
        #endregion

        #region Methods

        /// <summary>
		/// Gibt bei der übergebenen ID den Enum-Wert zurück
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static VDAverwendungsschlüssel GetByID(int val)
		{
			// Any failure of the base lookup, such as an unknown id, falls back to Serie instead
			// of throwing. Callers cannot tell an unknown id from a real Serie.
			try
			{
				return (VDAverwendungsschlüssel)GetByID(typeof(VDAverwendungsschlüssel), val);
			}
			catch
			{
				return Serie;
			}
		}

		/// <summary>
		/// Gibt alle Werte als Array zurück
		/// </summary>
		/// <returns>Array mit Elementen</returns>
		public static new VDAverwendungsschlüssel[] GetValues()
		{
			// Hides the base method to return a typed array. The cast only succeeds if the base
			// builds an array of exactly this type.
			return (VDAverwendungsschlüssel[])GetValues(typeof(VDAverwendungsschlüssel));
		}

		/// <summary>
		/// Übersetzt den gegebenen Wert in entsprechende Sprache.
		/// </summary>
		public override string ToString()
		{
			// The name is translated again on every call, so the displayed text follows the
			// current language rather than the one active at startup.
			return Sprachtools.TranslateVar(Bezeichnung);
		}
		#endregion
	}
}
