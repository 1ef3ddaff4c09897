/*
 * Loads, books, saves and deletes groups of absence records for one employee. Each constructor
 * first queries the matching FehlzeitIDs, returns an empty list when there are none, and otherwise
 * passes them to Fehlzeit.FehlzeitenLaden to fill Fehlzeitenliste. FehlzeitenBuchen only changes
 * the objects in memory; Save then writes each record with its own transaction.
 */
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Summary description for Fehlzeiten.
	/// </summary>
	public class Fehlzeiten
	{
		public readonly IList Fehlzeitenliste = new ArrayList();
		private Personal personal = null;

		public Fehlzeiten(Personal Pers, bool Gebucht)
		{
			personal = Pers;
			IList IDs = personal.dbConn.getSingleColumn("SELECT FehlzeitID FROM fehlzeit WHERE PersID=" + personal.ID + " AND bGebucht=? ORDER BY dateVon DESC", new Parameter ("bGebucht", Gebucht));
			if (IDs.Count == 0) {
				return;
			}
			foreach (Fehlzeit Dummy in Fehlzeit.FehlzeitenLaden(Pers, null, IDs, "ORDER BY dateVon DESC")) {
				Fehlzeitenliste.Add(Dummy);
			}
		}

		/// <summary>
		/// Matches records whose range holds Datum, bounds included, and records with no end date
		/// whose start day equals Datum.
		/// </summary>
		public Fehlzeiten(Personal Pers, System.DateTime Datum)
		{
			personal = Pers;
			IList IDs = personal.dbConn.getSingleColumn("SELECT FehlzeitID FROM Fehlzeit WHERE PersID=" + personal.ID + " AND ((dateBis IS NOT null AND '" + DB_Connection.DateTimeToDBString(Datum) +
				"'>=dateVon AND '" + DB_Connection.DateTimeToDBString(Datum) + "'<=dateBis) OR (dateBis IS null AND dateVon='" + DB_Connection.DateTimeToDBString(Datum) + "'))");
			if (IDs.Count == 0)
			{
				return;
			}
			foreach (Fehlzeit Dummy in Fehlzeit.FehlzeitenLaden(Pers, null, IDs, "")) {
				this.Fehlzeitenliste.Add(Dummy);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Pers">Personal-Objekt</param>
		/// <param name="Monat">Monat 1-12 bzw. 0 für das ganze Jahr</param>
		/// <param name="Jahr">Bezugsjahr für Ladevorgang</param>
		/// <param name="Gebucht">Nur gebuchte Fehlzeiten laden</param>
		public Fehlzeiten(Personal Pers, int Monat, int Jahr, bool Gebucht)
		{
			personal = Pers;
			// The month is padded to two digits for the LIKE pattern, so month 3 gives the pattern
			// Jahr-03-%.
			string dummy = Monat.ToString();
			if (dummy.Length == 1)
			{
				dummy = "0" + dummy;
			}
			System.DateTime dtMonat;
			if (Monat > 0)
			{
				dtMonat = new System.DateTime(Jahr, Monat, 1);
			}
			else
			{
				dtMonat = new System.DateTime(Jahr, 1, 1);
			}
			DB_Connection db = personal.dbConn;
			System.DateTime dtMonat2;
			if (Monat > 0)
			{
				dtMonat2 = new System.DateTime(Jahr, Monat, System.DateTime.DaysInMonth(Jahr, Monat));
			}
			else
			{
				dtMonat2 = new System.DateTime(Jahr, 12, 31);
			}
			// Records with no end date match by the year and month of their start; other records
			// match when their range overlaps the first to last day of the month, or of the whole
			// year when Monat is 0.
			IList IDs = db.getSingleColumn("SELECT FehlzeitID FROM Fehlzeit WHERE PersID=" + personal.PersID 
				+ " AND ((dateBis IS NULL AND dateVon LIKE '" + Jahr.ToString() + (Monat > 0 ? "-" + dummy : "") + "-%') OR (NOT(dateBis<'" + DB_Connection.DateTimeToDBString(dtMonat)
				+ "' OR dateVon>'" + DB_Connection.DateTimeToDBString(dtMonat2) + "'))) " + (Gebucht ? " AND bGebucht= 1 " : "") + "ORDER BY dateVon,timeVon");
			if (IDs.Count == 0)
			{
				return;
			}
			foreach (Fehlzeit Dummy in Fehlzeit.FehlzeitenLaden(Pers, null, IDs, "ORDER BY dateVon,timeVon"))
			{
				Fehlzeitenliste.Add(Dummy);
			}
		}

		public void Delete()
		{
			DB_Connection dbConn = personal.dbConn;
			// Deletes every absence row of this employee in the database, whatever Fehlzeitenliste
			// holds.
			dbConn.DeleteMultipleRows("Fehlzeit", "PersID=" + personal.ID);
		}

		/// <summary>
		/// Sets Gebucht only on loaded records whose booking year equals Jahr; nothing is written
		/// until Save is called.
		/// </summary>
		public void FehlzeitenBuchen(int Jahr)
		{
			foreach (Fehlzeit p in Fehlzeitenliste)
			{
				if (p.Buchungsjahr == Jahr)
				{
					p.Gebucht = true;
				}
			}
		}

		public void Save()
		{
			foreach (Fehlzeit p in Fehlzeitenliste)
			{
				p.Save();
			}
		}

		/// <summary>
		/// Returns the IDs of this employee's records that cover Datum, using the same date rule as
		/// the date-based constructor; an empty list means there is no absence on that day.
		/// </summary>
		public static IList FehlzeitVorhanden(Personal Pers, System.DateTime Datum)
		{
			User user=User.Current;
			DB_Connection dbConn = user.Datenbankverbindung;
			return dbConn.getSingleColumn("SELECT FehlzeitID FROM Fehlzeit WHERE PersID=" + Pers.ID + " AND ((dateBis IS null AND dateVon='" +
				DB_Connection.DateTimeToDBString(Datum) + "') OR ('" + DB_Connection.DateTimeToDBString(Datum) + "'>=dateVon AND '" + DB_Connection.DateTimeToDBString(Datum) +
				"'<= dateBis))");
		}
	}

}
