using System;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Klasse zur Aggregation mehrerer Anwesenheiten
	/// </summary>
	public class AnwesenheitListe
	{
		// Variablen
		private Personal personal;
		private Leiharbeiter leiharbeiter;
		/// <summary>
		/// Holds Anwesenheit objects in the order the query returned their IDs.
		/// </summary>
		public readonly IList AnwListe = new ArrayList();

		#region Konstruktoren

		/// <summary>
		/// erstellt eine Anwesenheitsliste aus den Datenbankdaten des übergebenen Personals nach dem Datum
		/// </summary>
		/// <param name="pers">Personal</param>
		/// <param name="datum">Datum, für das die Anwesenheiten gesucht werden</param>
		public AnwesenheitListe(Personal pers, DateTime datum)
		{
			personal = pers;
			// Matches by personal.ID while the loaded objects use PersID; both must identify the
			// same employee.
			IList templist = personal.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where PersID=" + personal.ID +
				" and dateDatum='" + DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "' ORDER BY timeVon");

			if (templist.Count == 0)
				return;

			// getSingleColumn is assumed to return the IDs as strings; each ID opens its own
			// reader through the Anwesenheit constructor.
			foreach (string anid in templist)
			{
				Anwesenheit anw = new Anwesenheit(personal, int.Parse(anid));
				AnwListe.Add(anw);
			}
		}

		/// <summary>
		/// erstellt eine Anwesenheitsliste aus den Datenbankdaten des übergebenen Personals nach Monat und Jahr
		/// </summary>
		/// <param name="pers">Personal</param>
		/// <param name="monat">Monat, für den die Anwesenheiten gesucht werden</param>
		/// <param name="jahr">Jahr, für das die Anwesenheiten gesucht werden</param>
		public AnwesenheitListe(Personal pers, int monat, int jahr)
		{
			personal = pers;

			// Pads the month to two digits so the LIKE pattern matches ISO dates, for example
			// month 3 of 2024 becomes '2024-03-%'.
			string smonat = monat + "";
			if (smonat.Length == 1)
				smonat = "0" + smonat;

			// The LIKE match on datedatum assumes the column is compared as text of the form
			// yyyy-MM-dd.
			IList templist = personal.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where PersID=" + personal.ID +
				" and datedatum like '" + jahr + "-" + smonat + "-%' order by datedatum, timevon");

			if (templist.Count == 0)
				return;

			foreach (string anid in templist)
			{
				Anwesenheit anw = new Anwesenheit(personal, int.Parse(anid));
				AnwListe.Add(anw);
			}
		}

		/// <summary>
		/// Erstellt eine Anwesenheitsliste aus den DB-Daten des übergebenen Leiharbeiters
		/// </summary>
		/// <param name="leih">Leiharbeiter</param>
		/// <param name="datum">wählt alle Anwesenheiten für das Datum</param>
		public AnwesenheitListe(Leiharbeiter leih, DateTime datum)
		{
			leiharbeiter = leih;
			IList templist = leiharbeiter.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where LeihArbID=" + leiharbeiter.ID +
				" and dateDatum='" + DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "' ORDER BY timeVon");

			if (templist.Count == 0)
				return;

			foreach (string anid in templist)
			{
				Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(anid));
				AnwListe.Add(anw);
			}
		}

		/// <summary>
		/// Erzeugt eine Anwesenheitsliste aus dem Leiharbeiter
		/// </summary>
		/// <param name="leih">Leiharbeiter</param>
		/// <param name="monat">Monat</param>
		/// <param name="jahr">Jahr</param>
		public AnwesenheitListe(Leiharbeiter leih, int monat, int jahr)
		{
			try
			{
				leiharbeiter = leih;

				string smonat = monat + "";
				if (smonat.Length == 1)
					smonat = "0" + smonat;

				IList templist = leiharbeiter.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where LeihArbID=" + leiharbeiter.ID +
					" and datedatum like '" + jahr + "-" + smonat + "-%' order by datedatum, timevon");

				if (templist.Count == 0)
					return;

				foreach (string anid in templist)
				{
					Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(anid));
					AnwListe.Add(anw);
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this line.
				throw ex;
			}
		}

		#endregion // Konstruktoren

		#region Methoden

		/// <summary>
		/// Existiert für den Personal am angegebenen Datum eine Anwesenheit?
		/// </summary>
		/// <param name="datum">Datum</param>
		/// <param name="pers">Personal</param>
		public static IList AnwesenheitVorhanden(DateTime datum, Personal pers)
		{
			// Returns the matching IDs rather than a bool; an empty list means no attendance on
			// that day.
			return User.Current.Datenbankverbindung.getSingleColumn("select AnwesenheitID from Anwesenheit where dateDatum='" +
				DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "' and PersID=" + pers.ID + " order by dateDatum, timeVon");
		}

		/// <summary>
		/// Existiert für den Leiharbeiter am angegebenen Datum eine Anwesenheit?
		/// </summary>
		/// <param name="datum">Datum</param>
		/// <param name="leih">Leiharbeiter</param>
		public static IList AnwesenheitVorhanden(DateTime datum, Leiharbeiter leih)
		{
			return User.Current.Datenbankverbindung.getSingleColumn("select AnwesenheitID from Anwesenheit where dateDatum='" +
				DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "' and LeihArbID=" + leih.ID + " order by dateDatum, timeVon");
		}

		/// <summary>
		/// markiert alle Anwesenheiten des Monats als gebucht
		/// </summary>
		/// <param name="monat">Monat</param>
		/// <param name="jahr">Jahr</param>
		public void AnwesenheitenBuchen(int monat, int jahr)
		{
			// Only sets the flag in memory; the change reaches the database through Save.
			foreach (Anwesenheit anw in AnwListe)
			{
				// Checks month and year, so a list spanning several months books only the
				// requested one.
				if (anw.Datum.Date.Month == monat)
					if (anw.Datum.Date.Year == jahr)
						anw.Gebucht = true;
			}
		}

		public void Save()
		{
			foreach (Anwesenheit anw in AnwListe)
			{
				anw.Save();
			}
		}

		/// <summary>
		/// löscht alle Anwesenheiten des Personals bzw. Leiharbeiters aus der Datenbank
		/// </summary>
		public void Delete()
		{
			// Removes every attendance row of that person for all dates, not just the ones in this
			// list.
			if (personal != null)
				personal.dbConn.DeleteMultipleRows("Anwesenheit", "PersID=" + personal.ID);
			else if (leiharbeiter != null)
				leiharbeiter.dbConn.DeleteMultipleRows("Anwesenheit", "LeihArbID=" + leiharbeiter.ID);
		}

		#endregion // Methoden
	}
}
