/*
 * Reads absences of planning resources that overlap a date range and returns them as Abwesenheit
 * objects in an ArrayList. GetAbwesenheit_AK unites three worker absence tables in one query and
 * turns dates plus optional times into full timestamps, while GetAbwesenheit_Masch reads machine
 * reports whose timestamps are already complete. Both add an optional IN filter on resource header
 * ids and read the rows once over the current user's database connection.
 */
using System;
using System.Collections;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Betriebskalender.EinsatzPlanung
{
	public class Abwesenheit : AbwesenheitObj
    {
		public string Bemerkung = "";
		public int RessourcenHeaderID;

		/// <summary>
		/// An empty id list adds no filter, so absences of all workers are returned; an absence is
		/// included when it starts on or before Bis and ends on or after Von, so one touching
		/// either boundary counts.
		/// </summary>
		public static ArrayList GetAbwesenheit_AK(ArrayList RessourcenIDs, DateTime Von, DateTime Bis)
		{
			ArrayList arrAbw = new ArrayList();
			string ressids = "";
			if (RessourcenIDs.Count > 0)
			{
				// The first id is cast to int, so entries must be boxed ints; ids 3, 7 and 9 give
				// AND h.ressourcenheaderid IN (3,7,9).
				ressids  = "AND h.ressourcenheaderid IN (" + ((int) RessourcenIDs[0]).ToString();
				for (int i = 1; i < RessourcenIDs.Count; i++)
				{
					ressids += "," + RessourcenIDs[i];
				}
				ressids += ") ";
			}

			System.Text.StringBuilder strSQL= new System.Text.StringBuilder();
			// Each branch joins its table to the worker and to that worker's resource header with
			// typid 4, tags its rows with a fixed etyp, and repeats the filter because it applies
			// per branch; UNION also drops identical rows.
			strSQL.Append("SELECT a.aBemerkungen, h.ressourcenheaderid, a.datevon, a.datebis, NULL AS timevon, NULL AS timebis, 20 AS etyp ")
				.Append("FROM urlaub a JOIN arbeitskraft k ON k.persid = a.persid JOIN ressourcenheader h ON h.typid = 4 AND h.ressourcenid = k.arbeitskraftid ")
				.Append("WHERE a.datevon <= '"+ DbTools.DateTimeToDBValue(Bis)+"' AND a.datebis >= '"+ DbTools.DateTimeToDBValue(Von)+"' " + ressids)
				.Append("UNION SELECT a.aBemerkungen, h.ressourcenheaderid, a.datekrankvon AS datevon, a.datekrankbis AS datebis, NULL AS timevon, NULL AS timebis, 21 AS etyp ")
				.Append("FROM krankmeldungen a JOIN arbeitskraft k ON k.persid = a.persid JOIN ressourcenheader h ON h.typid = 4 AND h.ressourcenid = k.arbeitskraftid ")
				.Append("WHERE a.datekrankvon <= '"+ DbTools.DateTimeToDBValue(Bis)+"' AND a.datekrankbis >= '"+ DbTools.DateTimeToDBValue(Von)+"' " + ressids)
				.Append("UNION SELECT a.aBemerkungen, h.ressourcenheaderid, a.datevon, IF (a.datebis IS NULL, a.datevon, a.datebis) AS datebis, a.timevon, a.timebis, 22 AS etyp ")
				.Append("FROM fehlzeit a JOIN arbeitskraft k ON k.persid = a.persid JOIN ressourcenheader h ON h.typid = 4 AND h.ressourcenid = k.arbeitskraftid ")
				.Append("WHERE a.datevon <= '"+ DbTools.DateTimeToDBValue(Bis)+"' AND IF (a.datebis IS NULL, a.datevon, a.datebis) >= '"+ DbTools.DateTimeToDBValue(Von)+"' " + ressids);

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSQL.ToString()))
			{
				while (reader.Read())
				{
					Abwesenheit abw = new Abwesenheit();
					abw.AbwesenheitArt = AbwesenheitsTyp.GetByID(reader.GetInt32("etyp"));
					DateTime dtAbwVon = reader.GetDateTime("datevon");
					DateTime dtAbwBis = reader.GetDateTime("datebis");
					// Swaps in the time of day from timevon; a start date at 00:00:00 with timevon
					// 08:30:00 becomes that day at 08:30:00.
					if (!reader.IsDBNull("timevon"))
					{
						DateTime time = reader.GetDateTime("timevon");
						dtAbwVon = dtAbwVon.AddHours(time.Hour-dtAbwVon.Hour);
						dtAbwVon = dtAbwVon.AddMinutes(time.Minute-dtAbwVon.Minute);
						dtAbwVon = dtAbwVon.AddSeconds(time.Second-dtAbwVon.Second);
					}

					if (!reader.IsDBNull("timebis"))
					{
						DateTime time = reader.GetDateTime("timebis");
						dtAbwBis = dtAbwBis.AddHours(time.Hour-dtAbwBis.Hour);
						dtAbwBis = dtAbwBis.AddMinutes(time.Minute-dtAbwBis.Minute);
						dtAbwBis = dtAbwBis.AddSeconds(time.Second-dtAbwBis.Second);
					}
					else
					{
						// Without an end time the absence lasts until 23:59:59 of its last day, so
						// whole-day entries cover the full day.
						dtAbwBis = dtAbwBis.AddHours(23-dtAbwBis.Hour);
						dtAbwBis = dtAbwBis.AddMinutes(59-dtAbwBis.Minute);
						dtAbwBis = dtAbwBis.AddSeconds(59-dtAbwBis.Second);
					}
						
					abw.RessourcenHeaderID = reader.GetInt32("ressourcenheaderid");
					abw.AbwZeitVon = dtAbwVon;
					abw.AbwZeitBis = dtAbwBis;
					abw.AbwesenheitVon = new ZephirDate(dtAbwVon);
					abw.AbwesenheitBis = new ZephirDate(dtAbwBis);
					abw.Bemerkung = reader.GetString("aBemerkungen");
					// A 250-character remark becomes its first 199 characters plus three dots.
					if (abw.Bemerkung.Length > 200)
					{
						abw.Bemerkung = abw.Bemerkung.Substring(0, 199) + "...";
					}
					arrAbw.Add(abw);
				}
			}  
			return arrAbw;
		}

		/// <summary>
		/// Same range and id-filter rules for machine reports; a report without an end is treated
		/// as running until the database's current time, and timestamps and descriptions are used
		/// as stored.
		/// </summary>
		public static ArrayList GetAbwesenheit_Masch(ArrayList RessourcenHeaderIDs, DateTime Von, DateTime Bis)
		{
            ArrayList arrAbw = new ArrayList();

            string ressids = "";
			if ( RessourcenHeaderIDs.Count > 0 )
			{
				ressids  = "AND ressourcenheaderid IN (" + ((int) RessourcenHeaderIDs[0]).ToString();
				for ( int i = 1; i < RessourcenHeaderIDs.Count; i++ )
				{
					ressids = ressids + "," + RessourcenHeaderIDs[i];
				}
				ressids = ressids + ") ";
			}

			string strSQL = "SELECT aBeschreibung, ressourcenheaderid, datetimevon, "+
						"IF (datetimebis IS NULL, NOW(), datetimebis) AS datetimebis, etyp " +
						"FROM maschinenmeldung " + 
						"WHERE datetimevon <= '" + DbTools.DateTimeToDBValue(Bis) + "' " +
						"AND IF (datetimebis IS NULL, NOW(), datetimebis) >= '" + DbTools.DateTimeToDBValue(Von) + "' " + ressids;

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
			{
                while (reader.Read())
				{
					Abwesenheit abw = new Abwesenheit();
					abw.AbwesenheitArt = AbwesenheitsTyp.GetByID(reader.GetInt32("etyp"));
					DateTime dtAbwVon = reader.GetDateTime("datetimevon");
					DateTime dtAbwBis = reader.GetDateTime("datetimebis");
					abw.RessourcenHeaderID = reader.GetInt32("ressourcenheaderid");
					abw.AbwZeitVon = dtAbwVon;
					abw.AbwZeitBis = dtAbwBis;
					abw.AbwesenheitVon = new ZephirDate(dtAbwVon);
					abw.AbwesenheitBis = new ZephirDate(dtAbwBis);
					abw.Bemerkung = reader.GetString("aBeschreibung");
					arrAbw.Add(abw);
				}
			}
			return arrAbw;
		}
	}
}
