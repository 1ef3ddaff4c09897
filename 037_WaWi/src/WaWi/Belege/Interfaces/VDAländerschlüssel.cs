#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{

	/// <summary>
	/// Darstellung der VDA-Ländertabelle als Enumerationsklasse
	/// </summary>
	public class VDAländerschlüssel : EnumWrapper
	{
        #region Elements
        /// <summary>
		/// Der französische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Frankreich = new VDAländerschlüssel(1, Sprachtools.Translate("Frankreich"));
		/// <summary>
		/// Der belgische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Belgien = new VDAländerschlüssel(2, Sprachtools.Translate("Belgien"));
		/// <summary>
		/// Der niederländische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Niederlande = new VDAländerschlüssel(3, Sprachtools.Translate("Niederlande"));
		/// <summary>
		/// Der deutsche VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Deutschland = new VDAländerschlüssel(4, Sprachtools.Translate("Deutschland"));
		/// <summary>
		/// Der italienische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Italien = new VDAländerschlüssel(5, Sprachtools.Translate("Italien"));
		/// <summary>
		/// Der britische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel England = new VDAländerschlüssel(6, Sprachtools.Translate("England"));
		/// <summary>
		/// Der irische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Irland = new VDAländerschlüssel(7, Sprachtools.Translate("Irland"));
		/// <summary>
		/// Der dänische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Dänemark = new VDAländerschlüssel(8, Sprachtools.Translate("Dänemark"));
		/// <summary>
		/// Der portugiesische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Portugal = new VDAländerschlüssel(10, Sprachtools.Translate("Portugal"));
		/// <summary>
		/// Der spanische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Spanien = new VDAländerschlüssel(11, Sprachtools.Translate("Spanien"));
		/// <summary>
		/// Der schwedische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Schweden = new VDAländerschlüssel(30, Sprachtools.Translate("Schweden"));
		/// <summary>
		/// Der schweizer VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Schweiz = new VDAländerschlüssel(36, Sprachtools.Translate("Schweiz"));
		/// <summary>
		/// Der österreichische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Österreich = new VDAländerschlüssel(38, Sprachtools.Translate("Österreich"));
		/// <summary>
		/// Der ungarische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Ungarn = new VDAländerschlüssel(64, Sprachtools.Translate("Ungarn"));
		/// <summary>
		/// Der amerikanische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel USA = new VDAländerschlüssel(400, Sprachtools.Translate("USA"));
		/// <summary>
		/// Der kanadische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Kanada = new VDAländerschlüssel(404, Sprachtools.Translate("Kanada"));
		/// <summary>
		/// Der japanische VDA-Ländercode
		/// </summary>
		public static readonly VDAländerschlüssel Japan = new VDAländerschlüssel(432, Sprachtools.Translate("Japan"));
		/// <summary>
		/// Ländercode wenn kein anderer passt
		/// </summary>
		public static readonly VDAländerschlüssel anderesLand = new VDAländerschlüssel(999, Sprachtools.Translate("anderes Land"));
        #endregion

        #region Constructor

        /// <summary>
        /// The ids are the table codes and do not run in sequence: 9, 12 to 29 and others are
        /// unused. Any new entry needs its own unique id.
        /// </summary>
        private VDAländerschlüssel(int id, string bez) : base(id, bez)
		{
		}
        #endregion

        #region Methods
        /// <summary>
        /// Gibt bei der übergebenen ID den Enum-Wert zurück
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static VDAländerschlüssel GetByID(int val)
		{
			// Every id with no entry, including the unused gaps, maps to anderesLand (999) rather
			// than throwing. An unknown code can therefore not be told apart from a deliberate
			// "other country".
			try
			{
				return (VDAländerschlüssel)GetByID(typeof(VDAländerschlüssel), val);
			}
			catch
			{
				return anderesLand;
			}
		}

		/// <summary>
		/// Gibt alle Werte als Array zurück
		/// </summary>
		/// <returns>Array mit Elementen</returns>
		public static new VDAländerschlüssel[] GetValues()
		{
			// The typed array also contains anderesLand, so selection lists built from it offer
			// the catch-all entry.
			return (VDAländerschlüssel[])GetValues(typeof(VDAländerschlüssel));
		}

		/// <summary>
		/// Übersetzt den gegebenen Wert in entsprechende Sprache.
		/// </summary>
		public override string ToString()
		{
			// Translates the stored name again at call time, so the displayed text follows the
			// current language.
			return Sprachtools.TranslateVar(Bezeichnung);
		}
		#endregion
	}
}
