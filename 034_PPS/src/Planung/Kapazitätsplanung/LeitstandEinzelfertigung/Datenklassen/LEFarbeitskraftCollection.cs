/*
 * Loads Arbeitskraft entries by joining the tables arbeitskraft, personal and lefarbeitskraft, and
 * registers each Arbeitskraft that has no lefarbeitskraft row yet. Display names are built as
 * 'aName, aVName' and numbers as 'P' plus the personnel number; for example, number 42 becomes
 * 'P42'. The Arbeitskräfte property turns the loaded entries into id pairs by querying
 * arbeitskraft in batches. LightweightArbeitskraft is the plain result pair of that property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// Verwaltung von LEF-Arbeitskräften
    /// </summary>
    public class LEFarbeitskraftCollection : List<LEFarbeitskraft>
    {
        /// <summary>
        /// neue Arbeitskräfte (die noch nicht in DB sind) eintragen
        /// </summary>
        public static void NeueArbeitskräfteEintragen()
        {
			// Only Arbeitskräfte that have a personal row and no lefarbeitskraft row are selected.
			// Each one is inserted through the creating constructor while the reader is still
			// open.
			string sql = "SELECT p.aVName, p.aName, p.nummer, a.arbeitskraftid, p.bmitarbeiternochaktiv FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND a.arbeitskraftid NOT IN (SELECT arbeitskraftid FROM lefarbeitskraft)";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                while (reader.Read())
                {
                    // A failure on one row is reported through the notification event, and the
                    // loop carries on with the next row, so one duplicate or database error does
                    // not stop the rest.
                    try
                    {
                        // Archiv is passed as true when bmitarbeiternochaktiv is 0.
                        new LEFarbeitskraft(reader.GetInt32("arbeitskraftid"), reader.GetString("aName") + ", " + reader.GetString("aVName"), "P" + reader.GetInt32("nummer").ToString(), reader.GetInt16("bmitarbeiternochaktiv") == 0);
                    }
                    catch (Exception ex) { WindowsControlLibrary.Misc.ZephirEvents.Notification(ex); }
                }
        }

        /// <summary>
        /// Arbeitskräftedaten von DB laden
        /// </summary>
        /// <param name="alle">alle anzeigen die eSichtbarkeit</param>
		public void LadeEinträge(bool alle)
		{
			// Clearing first makes a repeated load replace the list contents.
			Clear();

			string sql = "SELECT p.aVName, p.aName, p.nummer, a.arbeitskraftid, p.bmitarbeiternochaktiv, lefa.LEFarbeitskraftID, lefa.eSichtbar FROM arbeitskraft a JOIN personal p ON p.persid = a.persid JOIN lefarbeitskraft lefa ON lefa.arbeitskraftid=a.arbeitskraftid ";

			// Without alle, entries with visibility NICHT_ARCHIVIERT pass, and ARCHIVIERT entries
			// pass only while bmitarbeiternochaktiv is 1; all other visibility values are left
			// out.
			if (!alle)
			{
				sql += " WHERE lefa.eSichtbar=" + ((int)LEFsichtbarkeit.NICHT_ARCHIVIERT).ToString();
                sql += " OR (lefa.eSichtbar=" + ((int)LEFsichtbarkeit.ARCHIVIERT).ToString();
                sql += " AND p.bmitarbeiternochaktiv=1)";
			}
			// Entries are sorted by personnel number, not by display name.
			sql += " ORDER BY p.nummer";
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				while (reader.Read())
				{
					Add(new LEFarbeitskraft(reader.GetInt32("LEFarbeitskraftID"), reader.GetInt32("arbeitskraftID"), reader.GetString("aName") + ", " + reader.GetString("aVName"), "P" + reader.GetInt32("nummer").ToString(), (LEFsichtbarkeit)(int)reader.GetInt16("eSichtbar"), reader.GetInt16("bmitarbeiternochaktiv") == 0));
				}
		}


        /// <summary>
        /// gibt die ArbeitskraftIDs und die PersonalIDs zurück die dieser Collection zugeordnet sind
        /// </summary>
        public List<LightweightArbeitskraft> Arbeitskräfte
        {
            get
            {
                // The capacity is the entry count, but the query skips rows with a null persid, so
                // the result can hold fewer pairs.
                List<LightweightArbeitskraft> erg = new List<LightweightArbeitskraft>(this.Count);
                int i = 0;
                // second marks that ids have been collected since the last batch query and still
                // need a query of their own.
                bool second = false;
                string inc = "";
                string sql = "SELECT arbeitskraftid, persid FROM arbeitskraft WHERE persid IS NOT NULL AND arbeitskraftid IN (";
                foreach (LEFarbeitskraft ak in this)
				{
					i++;
                    second = true;
                    inc += "," + ak.ArbeitskraftID.ToString();
                    // Each batch of 250 ids is queried at once; for example, 600 entries give
                    // three queries, for 250, 250 and the remaining 100 ids.
                    if (i == 250)
                    {
                        // Substring(1) drops the leading comma of the collected id list.
                        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql +inc.Substring(1)+")"))
                            while (reader.Read())
                            {
                                erg.Add(new LightweightArbeitskraft(reader.GetInt32("arbeitskraftid"), reader.GetInt32("persid")));
                            }
                        i = 0;
                        second = false;
                        inc = "";
                    }
				}
                // An empty collection never sets second, so it issues no query and returns an
                // empty list.
                if (second)
                {
                    using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql + inc.Substring(1) + ")"))
                        while (reader.Read())
                        {
                            erg.Add(new LightweightArbeitskraft(reader.GetInt32("arbeitskraftid"), reader.GetInt32("persid")));
                        }
                }
                return erg;
            }
        }
    }

    /// <summary>
    /// A plain pair of Arbeitskraft id and personnel id, filled only by the Arbeitskräfte property.
    /// </summary>
    public class LightweightArbeitskraft
    {
        public int ID;
        public int PersonalID;

        public LightweightArbeitskraft(int id, int personalID)
        {
            ID = id;
            PersonalID = personalID;
        }
    }
}
