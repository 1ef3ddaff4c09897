#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{

	/// <summary>
	/// Enthält die Liste der VDA-Versandarten
	/// </summary>
	public class VDAversandart : EnumWrapper
	{
        #region Elements
        /// <summary>
		///0 - Kein
		/// </summary>
		public static readonly VDAversandart Kein = new VDAversandart(0, Sprachtools.Translate("nicht gesetzt"));
		/// <summary>
		/// 1 - LKW Unterlieferant
		/// </summary>
		public static readonly VDAversandart LKWuli = new VDAversandart(1, Sprachtools.Translate("LKW Unterlieferant"));
		/// <summary>
		/// 2 - LKW Kunde
		/// </summary>
		public static readonly VDAversandart LKWkunde = new VDAversandart(2, Sprachtools.Translate("LKW Kunde"));
		/// <summary>
		/// 3 - LKW Spedition
		/// </summary>
		public static readonly VDAversandart LKWsped = new VDAversandart(3, Sprachtools.Translate("LKW Spedition"));
		/// <summary>
		/// 4 - LKW Bahn
		/// </summary>
		public static readonly VDAversandart LKWbahn = new VDAversandart(4, Sprachtools.Translate("LKW Bahn"));
		/// <summary>
		/// 5 - LKW eigen
		/// </summary>
		public static readonly VDAversandart LKWeigen = new VDAversandart(5, Sprachtools.Translate("LKW eigen"));
		/// <summary>
		/// 6 - Bahn Fracht
		/// </summary>
		public static readonly VDAversandart BahnFracht = new VDAversandart(6, Sprachtools.Translate("Bahn Fracht"));
		/// <summary>
		/// 7 - Bahn Express
		/// </summary>
		public static readonly VDAversandart BahnExpress = new VDAversandart(7, Sprachtools.Translate("Bahn Express"));
		/// <summary>
		/// 8 - Bahn Waggon
		/// </summary>
		public static readonly VDAversandart BahnWaggon = new VDAversandart(8, Sprachtools.Translate("Bahn Waggon"));
		/// <summary>
		/// 9 - Postsendung
		/// </summary>
		public static readonly VDAversandart Postsendung = new VDAversandart(9, Sprachtools.Translate("Postsendung"));
		/// <summary>
		/// 10 - Luftfracht
		/// </summary>
		public static readonly VDAversandart Luftfracht = new VDAversandart(10, Sprachtools.Translate("Luftfracht"));
		/// <summary>
		/// 11 - Seefracht
		/// </summary>
		public static readonly VDAversandart Seefracht = new VDAversandart(11, Sprachtools.Translate("Seefracht"));
		/// <summary>
		/// 20 - Paketdienst
		/// </summary>
		public static readonly VDAversandart Paketdienst = new VDAversandart(20, Sprachtools.Translate("Paketdienst"));
        #endregion

        #region Constructor
        /// <summary>
        /// The ids are the table codes: 0 to 11 in sequence, then 20 for parcel service. Ids 12 to
        /// 19 have no entry.
        /// </summary>
        private VDAversandart(int id, string bez) : base(id, bez)
		{
		}
     
        #endregion

        #region Methods
        /// <summary>
        /// Gibt bei der übergebenen ID den Enum-Wert zurück
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static VDAversandart GetByID(int val)
		{
			// An unknown id, including 12 to 19, falls back to Kein (0). A stored invalid mode is
			// thus read back as "not set".
			try
			{
				return (VDAversandart)GetByID(typeof(VDAversandart), val);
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
		public static new VDAversandart[] GetValues()
		{
			// The array includes Kein, so lists built from it offer "not set" as a choice.
			return (VDAversandart[])GetValues(typeof(VDAversandart));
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
