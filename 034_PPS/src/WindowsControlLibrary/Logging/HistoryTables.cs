using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Beinhaltet alle Tabellen im WaWi-System, die mit der Historie verlinkt sind
	/// </summary>
	public class HistoryTables : EnumWrapper
	{
        #region Statische Definitionen

        /// <summary>
		/// Technologie
		/// </summary>
		public static readonly HistoryTables Technologie = new HistoryTables(1,"Technologie");

		/// <summary>
		/// Arbeitsgang
		/// </summary>
		public static readonly HistoryTables Arbeitsgang = new HistoryTables(2,"Arbeitsgang");

		/// <summary>
		/// Fertigungsauftrag
		/// </summary>
		public static readonly HistoryTables Fertigungsauftrag = new HistoryTables(3,"Fertigungsauftrag");

		/// <summary>
		/// Produktionsliste
		/// </summary>
		public static readonly HistoryTables Produktionsliste = new HistoryTables(4,"Produktionsliste");

		/// <summary>
		/// Maschine
		/// </summary>
		public static readonly HistoryTables Maschine = new HistoryTables(5,"Maschine");

		/// <summary>
		/// MaschinenPool
		/// </summary>
		public static readonly HistoryTables MaschinenPool = new HistoryTables(6,"MaschinenPool");

		/// <summary>
		/// Werkzeug
		/// </summary>
		public static readonly HistoryTables Werkzeug = new HistoryTables(7,"Werkzeug");

		/// <summary>
		/// Arbeitskraft
		/// </summary>
		public static readonly HistoryTables Arbeitskraft = new HistoryTables(8,"Arbeitskraft");

		/// <summary>
		/// Arbeitskraftpool
		/// </summary>
		public static readonly HistoryTables ArbeitskraftPool = new HistoryTables(9,"ArbeitskraftPool");

		/// <summary>
		/// Arbeitskraftgruppe
		/// </summary>
		public static readonly HistoryTables ArbeitskraftGruppe = new HistoryTables(10,"Arbeitskraftgruppe");

		/// <summary>
		/// Werkbereich
		/// </summary>
		public static readonly HistoryTables Werkbereich = new HistoryTables(11,"Werkbereich");

        #endregion

        /// <summary>
		/// konstruktor
		/// </summary>
		private HistoryTables(int id,string bez):base(id, bez)
		{
		}

		/// <summary>
		/// gibt anhand der id den Datensatz zurück
		/// </summary>
		/// <param name="val">die id</param>
		/// <returns>den Datensatz</returns>
		public static new HistoryTables GetByID(int val)
		{
            // Looks up one of the static instances declared above; the cast relies on the base
            // class returning this type.
            return (HistoryTables)EnumWrapper.GetByID(typeof(HistoryTables), val);
		}

		/// <summary>
		/// gibt alle Datensätze zurück
		/// </summary>
		/// <returns>Datensätze</returns>
		public static new HistoryTables[] GetValues()
        {
            // Returns every declared table, in whatever order the base class yields them.
            return (HistoryTables[])EnumWrapper.GetValues(typeof(HistoryTables));
        }

		/// <summary>
		/// gibt anhand eines Strings die dazugehörige ID zurück
		/// </summary>
		/// <param name="val">der Wert</param>
		/// <returns>die ID</returns>
		public static int GetID(string val)
		{
			// Matches the untranslated Bezeichnung exactly and case-sensitively; a translated text
			// does not match.
			if(val==Technologie.Bezeichnung)return Technologie.ID;
			if(val==Arbeitsgang.Bezeichnung)return Arbeitsgang.ID;
			if(val==Fertigungsauftrag.Bezeichnung)return Fertigungsauftrag.ID;
			if(val==Produktionsliste.Bezeichnung)return Produktionsliste.ID;
			if(val==Maschine.Bezeichnung)return Maschine.ID;
			if(val==MaschinenPool.Bezeichnung)return MaschinenPool.ID;
			if(val==Werkzeug.Bezeichnung)return Werkzeug.ID;
			if(val==Arbeitskraft.Bezeichnung)return Arbeitskraft.ID;
			if(val==ArbeitskraftPool.Bezeichnung)return ArbeitskraftPool.ID;
			if(val==ArbeitskraftGruppe.Bezeichnung)return ArbeitskraftGruppe.ID;
			if(val==Werkbereich.Bezeichnung)return Werkbereich.ID;
			// Unknown names yield 0, which no declared table uses, so callers can treat 0 as not
			// found.
			return 0;
		}		

	}
}
