/*
 * Loads lists of an employee's absences. Each constructor first selects the matching FehlzeitIDs
 * with one query and then passes them to Fehlzeit.FehlzeitenLaden, which builds the objects. The
 * list can then be marked as booked for a year and saved item by item, while FehlzeitVorhanden
 * only returns IDs and Delete removes rows directly.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;

using WindowsControlLibrary;
using DatabaseLibrary;

namespace PersonalModul
{
	public class Fehlzeiten
	{		
		private Personal personal;
		public readonly IList Fehlzeitenliste = new ArrayList();
		/// <summary>
		/// Selects booked or unbooked absences, newest start date first.
		/// </summary>
		public Fehlzeiten(Personal pers, bool gebucht)
		{
			personal = pers;
			IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.ID + " and bgebucht=? ORDER BY dateVon desc"
				, new Parameter("bGebucht", gebucht));
			if(IDs.Count == 0) return;
			foreach(Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, "ORDER BY dateVon desc"))
			{
				Fehlzeitenliste.Add(fz);
			}		
		}
		//Fehlzeiten, die an diesem Tag vorhanden sind
		public Fehlzeiten(Personal pers, DateTime datum)
		{
			personal = pers;
			IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.ID + 
				" and ((dateBis is not null and '" + DB_Connection.DateTimeToDBString(datum) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<=dateBis) " +
				"OR (dateBis is null and dateVon='" + DB_Connection.DateTimeToDBString(datum) + "'))");
			if(IDs.Count == 0) return;
			foreach(Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, ""))
			{
				Fehlzeitenliste.Add(fz);
			}		
		}

		public Fehlzeiten(Personal pers, int monat, int jahr)
		{
			personal = pers;			

			// The month is padded to two digits, so 3 becomes "03" and the LIKE pattern takes the
			// form jahr-03-%.
			string monat_string = (monat+"");
			if(monat_string.Length == 1)
				monat_string = "0" + monat_string;
			DateTime ersterTag = new DateTime(jahr, monat, 1);
			DateTime letzterTag= new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));
			// Closed absences match when they overlap the month, that is, they neither end before
			// its first day nor start after its last; open ones match by start month.
			IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.PersID + 
				" and ((dateBis is null and dateVon like '" + jahr + "-" + monat_string + "-%') OR (not(dateBis<'" + 
				DB_Connection.DateTimeToDBString(ersterTag) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(letzterTag) + "'))) order by dateVon,timeVon");
			if(IDs.Count == 0) return;
			foreach(Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, "order by dateVon,timeVon"))
			{
				Fehlzeitenliste.Add(fz);
			}		
		}
		/// <summary>
		/// Returns only the matching IDs, using the current user's connection rather than the
		/// employee's.
		/// </summary>
		public static IList FehlzeitVorhanden(Personal pers, DateTime datum)
		{
			return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + pers.ID + 
				" and ((dateBis is null and dateVon='" + DB_Connection.DateTimeToDBString(datum) + "') " +
				"OR ('" + DB_Connection.DateTimeToDBString(datum) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<= dateBis))");
		}
		/// <summary>
		/// Only flags the items in memory; Save must follow to store the change.
		/// </summary>
		public void FehlzeitenBuchen(int jahr)
		{
			foreach(Fehlzeit fz in Fehlzeitenliste)
			{
				if(fz.Buchungsjahr==jahr)
					fz.Gebucht = true;
			}
		}
		public void Save()
		{			
			foreach(Fehlzeit fz in Fehlzeitenliste)
			{
				fz.Save();
			}
		}
		public void Delete()
		{
			// Removes every absence row of the employee, while the items in Fehlzeitenliste are
			// left unchanged.
			personal.dbConn.DeleteMultipleRows("Fehlzeit", "PersID="+personal.ID);
		}
	}
	
}
