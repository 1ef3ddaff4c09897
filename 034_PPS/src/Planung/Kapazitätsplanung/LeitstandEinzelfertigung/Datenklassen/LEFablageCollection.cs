/*
 * Holds entries of table LEFablage as a list, filled by a private loader that builds one SELECT
 * from the flags passed by the public overloads and always orders by position. The overloads
 * differ only in which visibility column, extra ids and type filter they hand on. The static
 * renumbering helper reuses the full load and writes corrected positions back through each entry's
 * Save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using System.Data;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// liefert eine Collection mit Lager-Objekten
    /// </summary>
    public class LEFablageCollection : List<LEFablage>
    {
        /// <summary>
        /// Achtet auf lückenlose fortlaufende Lageranzeigepositionsnummern
        /// </summary>
        public static void PositionsnummernÜberprüfen()
        {
            // Loads every entry in position order and renumbers them 1 to n. Save writes only the
            // entries whose position really changed; for example, positions 1, 3 and 4 become 1, 2
            // and 3, and the first entry is not written.
            LEFablageCollection l = new LEFablageCollection();
            l.LadeEinträge();
            for (int i = 0; i < l.Count; i++)
            {
                l[i].Position = i + 1;
                l[i].Save();
            }
        }

        public void LadeEinträge()
        {
            // Loads all entries, whatever their visibility and type.
            LadeEinträge(true, true, null, false);
        }

        public void LadeFremdleister()
        {
            // Loads every FREMDLEISTER entry, whatever its visibility.
            LadeEinträge(true, true, null, true);
        }

        public void LadeEinträge(bool isAdmin)
        {
            // Filters by the admin or the readonly visibility column, depending on isAdmin.
            LadeEinträge(false, isAdmin, null, false);
        }

        public void LadeEinträge(bool isAdmin, List<int> mitLEFablageIDs)
        {
            LadeEinträge(false, isAdmin, mitLEFablageIDs, false);
        }

        /// <summary>
        /// laden der Lager
        /// </summary>
        /// <param name="alle">eine Admin soll alle Lägern ladem</param>
        /// <param name="isAdmin">ein Lagerleser soll nur die entsprechenden Lager laden</param>
        /// <param name="mitLEFablageIDs">zusätzlich zu ladende Lager</param>
        /// <param name="nurFL">nur Fremdleister laden</param>
        private void LadeEinträge(bool alle, bool isAdmin, List<int> mitLEFablageIDs, bool nurFL)
        {
            // Clearing first makes a repeated load replace the list contents instead of appending
            // to them.
            Clear();

            String sql = "SELECT * FROM LEFablage";
            if (!alle)
            {
                String sichtbarkeit = "eSichtbarAdmin";
                if (!isAdmin)
                {
                    sichtbarkeit = "eSichtbarReadonly";
                }

                // Only entries whose chosen visibility column equals NICHT_ARCHIVIERT pass, plus
                // any listed ids. For example, isAdmin false with ids 5 and 9 gives WHERE
                // (eSichtbarReadonly=<value of NICHT_ARCHIVIERT> OR LEFablageID IN(5,9)).
                sql += " WHERE (" + sichtbarkeit + "=" + ((int)LEFsichtbarkeit.NICHT_ARCHIVIERT).ToString();
                
                // A null or empty id list adds nothing, so an empty IN() is never built.
                if(mitLEFablageIDs != null && mitLEFablageIDs.Count > 0){
                    sql += " OR LEFablageID IN(" + mitLEFablageIDs[0].ToString();
                    for (int i = 1; i < mitLEFablageIDs.Count; i++)
                    {
                        sql+= "," + mitLEFablageIDs[i].ToString();
                    }
                    sql+=")";
                }
                
                if (nurFL)
                {
                    sql += " AND eTyp=" + ((int)LEFablageTyp.FREMDLEISTER).ToString();
                }
                sql += ")";
                
            }
            else if (nurFL)
            {
                sql += " WHERE eTyp=" + ((int)LEFablageTyp.FREMDLEISTER).ToString();
            }

            sql += " ORDER BY position";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                while (reader.Read())
                {
                    // Rows are rebuilt with the internal constructor, so every loaded entry starts
                    // unmodified.
                    Add(new LEFablage(reader.GetInt32("LEFablageID"), (LEFablageTyp)(int)reader.GetInt16("eTyp"),
                                        reader.GetString("aBezeichnung"), reader.GetString("aKommentar"),
                                        (LEFsichtbarkeit)(int)reader.GetInt16("eSichtbarAdmin"),
                                        (LEFsichtbarkeit)(int)reader.GetInt16("eSichtbarReadonly"),
                                        reader.GetInt32("position")));
                }
        }
    }
}
