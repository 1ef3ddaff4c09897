#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{
	/// <summary>
	/// Darstellung der VDA-Transportmittelschlüssel als Enumerationsklasse
	/// </summary>
	public class VDAtransportmittelschlüssel : EnumWrapper
	{
        #region Elements
        /// <summary>
		/// nicht definiert
		/// </summary>
		public static readonly VDAtransportmittelschlüssel Kein = new VDAtransportmittelschlüssel(0, Sprachtools.Translate("nicht gesetzt"));
		/// <summary>
		/// 1 - KFZ-Kennzeichen
		/// </summary>
		public static readonly VDAtransportmittelschlüssel KfzKennzeichen = new VDAtransportmittelschlüssel(1, Sprachtools.Translate("KFZ-Kennzeichen"));
		/// <summary>
		/// 2 - Bordero-Nummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel BorderoNummer = new VDAtransportmittelschlüssel(2, Sprachtools.Translate("Bordero-Nummer"));
		/// <summary>
		/// 6 - Stückgut-Nummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel StückgutNummer = new VDAtransportmittelschlüssel(6, Sprachtools.Translate("Stückgut-Nummer"));
		/// <summary>
		/// 7 - Express-Nummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel ExpressNummer = new VDAtransportmittelschlüssel(7, Sprachtools.Translate("Express-Nummer"));
		/// <summary>
		/// 8 - Waggon-Nummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel WaggonNummer = new VDAtransportmittelschlüssel(8, Sprachtools.Translate("Waggon-Nummer"));
		/// <summary>
		/// 9 - Postpaket-Nummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel PostpaketNummer = new VDAtransportmittelschlüssel(9, Sprachtools.Translate("Postpaket-Nr."));
		/// <summary>
		/// 10 - Flugnummer
		/// </summary>
		public static readonly VDAtransportmittelschlüssel Flugnummer = new VDAtransportmittelschlüssel(10, Sprachtools.Translate("Flugnummer"));
		/// <summary>
		/// 11 - Schiffsname
		/// </summary>
		public static readonly VDAtransportmittelschlüssel Schiffsname = new VDAtransportmittelschlüssel(11, Sprachtools.Translate("Schiffsname"));
        #endregion

        #region Constructor
        /// <summary>
        /// The ids are the table codes. 3 to 5 are unused, so an entry added there must keep the
        /// code its id stands for.
        /// </summary>
        private VDAtransportmittelschlüssel(int id, string bez) : base(id, bez)
		{
		}
     
        #endregion

        #region Methods
        /// <summary>
        /// Gibt bei der übergebenen ID den Enum-Wert zurück
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static VDAtransportmittelschlüssel GetByID(int val)
		{
			// An unknown id, including 3 to 5 or anything above 11, falls back to Kein (0) instead
			// of throwing.
			try
			{
				return (VDAtransportmittelschlüssel)GetByID(typeof(VDAtransportmittelschlüssel), val);
			}
			catch
			{
				return Kein;
			}
		}

		/// <summary>
		/// Gibt alle Werte als Array zurück
		/// </summary>
		/// <returns>Array mit Elementen</returns>
		public static new VDAtransportmittelschlüssel[] GetValues()
		{
			// The array includes Kein ("not set"), so selection lists built from it offer an empty
			// choice.
			return (VDAtransportmittelschlüssel[])GetValues(typeof(VDAtransportmittelschlüssel));
		}

		/// <summary>
		/// Übersetzt den gegebenen Wert in entsprechende Sprache.
		/// </summary>
		public override string ToString()
		{
			// Translates the name at call time, so the displayed text follows the current
			// language.
			return Sprachtools.TranslateVar(Bezeichnung);
		}
        #endregion
    }
}
