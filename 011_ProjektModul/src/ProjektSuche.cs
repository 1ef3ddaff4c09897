/*
 * Builds a project search query as SQL text without executing it. The selected columns are joined
 * with a FROM/WHERE part that starts with a neutral condition, then gets one text condition chosen
 * by the search type and optional filters for employee and date range.
 */
using WindowsControlLibrary;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using PersonalModul;

namespace ProjektModul
{
    public class ProjektSuche
    {
        #region SuchArt
        /// <summary>
        /// SuchArt is compared by value against these translated labels, so callers must pass one
        /// of them in the current language.
        /// </summary>
        public static readonly string AlleFelder = Sprachtools.Translate("Alle Felder");
        public static readonly string Bearbeiter = Sprachtools.Translate("Bearbeiter");
        public static readonly string Nummer = Sprachtools.Translate("Nummer");
        public static readonly string Bezeichnung = Sprachtools.Translate("Bezeichnung");
        public static readonly string Status = Sprachtools.Translate("Status");
        public static readonly string Start = Sprachtools.Translate("Start");
        public static readonly string Abschluss = Sprachtools.Translate("Abschluss");
        public static readonly string Volltext = Sprachtools.Translate("Volltext");
		#endregion

        private ProjektSuche() { }

        public static string Suchen(string Search, string SuchArt, bool Aktive, bool Offene, bool Abgeschlossene, Personal Bearbeiter,
            ZephirDate Von, ZephirDate Bis)
        {
            // "WHERE 0=0 AND " lets every later condition be appended without checking whether a
            // WHERE clause already exists.
            string From = " FROM Projekte pr LEFT JOIN Personal p ON pr.BearbeiterID=p.PersID " +
                " WHERE 0=0 AND ";

            string SQL = "SELECT pr.ProjektID,pr.Nummer,pr.aBezeichnung,pr.aBeschreibung,pr.dateStart,pr.dateAbschluss,p.aVName,p.aName";

			// An empty search type falls back to searching all fields.
			if (SuchArt == "")
				SuchArt = AlleFelder;

			if (SuchArt == AlleFelder)
				From += SucheToolkit.GetSuchString(new string[] { "pr.Nummer", "pr.aBezeichnung", "pr.aBeschreibung",
                                       "pr.dateStart", "pr.dateAbschluss", "p.aVName", "p.aName" }, Search);
            else if (SuchArt == Nummer)
                From += SucheToolkit.GetSuchString(new string[] { "pr.Nummer" }, Search);
            else if (SuchArt == Bezeichnung)
                From += SucheToolkit.GetSuchString(new string[] { "pr.aBezeichnung" }, Search);
			else if (SuchArt == Start)
				From += SucheToolkit.GetSuchString(new string[] { "pr.dateStart" }, Search);
			else if (SuchArt == Abschluss)
				From += SucheToolkit.GetSuchString(new string[] { "pr.dateAbschluss" }, Search);
            else if (SuchArt == Volltext)
                From += SucheToolkit.GetSuchString(new string[] { "pr.aBeschreibung" }, Search);
            else
                From += "0=0";

            // A null employee keeps unassigned projects from the LEFT JOIN, while a given one
            // restricts the result to its PersID.
            if (Bearbeiter != null)
                From += " AND p.PersID = " + Bearbeiter.PersID.ToString();

            // Both bounds are inclusive: Von limits the start date and Bis limits the completion
            // date.
            if (Von != null)
                From += " AND pr.dateStart >= " + DbTools.ValueToDBValue(Von);
            if (Bis != null)
                From += " AND pr.dateAbschluss <= " + DbTools.ValueToDBValue(Bis);

            return SQL + From;
        }
    }
}
