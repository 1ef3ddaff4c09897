/*
 * Base for GAEB work on a document (IBeleg). The constructor takes the database connection from
 * the current user. Subclasses collect position IDs in LagerPlanungIDs, and LagerplanungBuchen
 * then marks every collected position as booked in a single UPDATE. FormatiereOZ cuts an ordinal
 * number string into sections and joins them with a delimiter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using DBConn = DatabaseLibrary.DB_Connection;

namespace WaWi.Belege.GAEB
{
    public class GAEBDataBase
    {
        #region Properties: Public

        public IBeleg Beleg { get; set; }

        #endregion

        #region Properties: Protected

        protected DBConn DBConn { get; set; }

        protected List<int> LagerPlanungIDs { get; set; }

        #endregion

        public GAEBDataBase(IBeleg beleg)
        {
            // Without a current user, Beleg, DBConn and LagerPlanungIDs all stay null.
            if (User.Current == null) { return; }
            Beleg = beleg;
            DBConn = User.Current.Datenbankverbindung;
            LagerPlanungIDs = new List<int>();
        }

        #region Methods

        protected void LagerplanungBuchen()
        {
            // The UPDATE runs only when IDs were collected, because an empty IN () list is not
            // valid SQL.
            if (LagerPlanungIDs.Count > 0)
            {
                DBConn.nonquery("UPDATE bestellungartikelpositionen SET blagerbebucht=1 WHERE bestellungartikelpositionenid IN (" + string.Join(",", LagerPlanungIDs) + ")");
            }
        }

        /// <summary>
        /// Gibt die formatier OZ zurück
        /// </summary>
        /// <param name="oz">zu formatierende OZ</param>
        /// <param name="format">Format für formatierung</param>
        /// <param name="delimiter">Trennzeichen</param>
        /// <returns>formatierte OZ</returns>
        protected string FormatiereOZ(string oz, IEnumerable<int> format, char delimiter = '.')
        {
            StringBuilder sb = new StringBuilder();
            int start = 0;
            // Example: oz "01 2" with format {2,2} gives "01" and then "02", so the result is
            // "01.02". A section longer than the remaining text is skipped, and later sections are
            // still tried: oz "123" with format {2,2,1} gives "12.3".
            foreach (int section in format)
            {
                // Characters beyond the sum of the format lengths are dropped.
                if (start >= oz.Length) { break; }
                if (start + section <= oz.Length)
                {
                    sb.Append(oz.Substring(start, section).Replace(" ", "0"));
                    sb.Append(delimiter);
                    start += section;
                }
            }
            // The given delimiter is trimmed at the end, so it does not stay as the last
            // character.
            return sb.ToString().Trim().Trim(delimiter);
        }

        #endregion

    }
}
