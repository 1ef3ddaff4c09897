#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{

	/// <summary>
	/// VDA-Frankaturschlüssel als Enumerationsklasse
	/// </summary>
	public class VDAfrankaturschlüssel : EnumWrapper
	{
        #region Element
        /// <summary>
		/// 0 - nicht definiert
		/// </summary>
		/// <returns>0</returns>
		public static readonly VDAfrankaturschlüssel Kein = new VDAfrankaturschlüssel(0, Sprachtools.Translate("kein"));
		/// <summary>
		/// 1 - frei 
		/// </summary>
		/// <returns>1</returns>
		public static readonly VDAfrankaturschlüssel Frei = new VDAfrankaturschlüssel(1, Sprachtools.Translate("frei"));
		/// <summary>
		/// 2 - frei Bestimmungsort
		/// </summary>
		/// <returns>2</returns>
		public static readonly VDAfrankaturschlüssel FreiBestimmungsort = new VDAfrankaturschlüssel(2, Sprachtools.Translate("frei Bestimmungsort"));
		/// <summary>
		/// 3 - frei Haus 
		/// </summary>
		/// <returns>3</returns>
		public static readonly VDAfrankaturschlüssel FreiHaus = new VDAfrankaturschlüssel(3, Sprachtools.Translate("frei Haus"));
		/// <summary>
		/// 4 - frei deutsche Grenze
		/// </summary>
		/// <returns>4</returns>
		public static readonly VDAfrankaturschlüssel FreiDeutscheGrenze = new VDAfrankaturschlüssel(4, Sprachtools.Translate("frei deutsche Grenze"));
		/// <summary>
		/// 5 - frei Empfangsspediteur
		/// </summary>
		/// <returns>5</returns>
		public static readonly VDAfrankaturschlüssel FreiEmpfangsspediteur = new VDAfrankaturschlüssel(5, Sprachtools.Translate("frei Empfangsspediteur"));
		/// <summary>
		/// 6 - ab Werk
		/// </summary>
		/// <returns>6</returns>
		public static readonly VDAfrankaturschlüssel AbWerk = new VDAfrankaturschlüssel(6, Sprachtools.Translate("ab Werk"));
		/// <summary>
		/// 99 - Sonderfrankatur
		/// </summary>
		/// <returns>99</returns>
		public static readonly VDAfrankaturschlüssel Sonderfrankatur = new VDAfrankaturschlüssel(99, Sprachtools.Translate("Sonderfrankatur"));
        #endregion

        #region Constructor
        /// <summary>
        /// The ids are the table codes: 0 to 6 in sequence, then a jump to 99 for special terms.
        /// Ids 7 to 98 have no entry.
        /// </summary>
        private VDAfrankaturschlüssel(int id, string bez) : base(id, bez)
		{
		}
     
        #endregion

        #region Methods
        /// <summary>
        /// Gibt bei der übergebenen ID den Enum-Wert zurück
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static VDAfrankaturschlüssel GetByID(int val)
		{
			// An unknown id, including one from the 7 to 98 gap, falls back to Kein (0). A stored
			// invalid code is thus read back as "not defined".
			try
			{
				return (VDAfrankaturschlüssel)GetByID(typeof(VDAfrankaturschlüssel), val);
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
		public static new VDAfrankaturschlüssel[] GetValues()
		{
			// The returned array includes Kein, so lists built from it offer "none" as a choice.
			return (VDAfrankaturschlüssel[])GetValues(typeof(VDAfrankaturschlüssel));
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
