/*
 * Loads the attendance entries of an employee or a temp worker for one day or for a month or year,
 * keeps them in AnwListe and offers booking, saving and deletion on them. Each constructor first
 * queries only the matching IDs in time order, then loads every entry separately through the
 * Anwesenheit ID constructor. Save and AnwesenheitenBuchen work on the loaded entries, whereas
 * Delete works directly on the table. The static AnwesenheitVorhanden methods return the IDs of
 * one day's entries without loading them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassung für AnwesenheitListe.
	/// </summary>
	public class AnwesenheitListe
	{
		public readonly IList AnwListe = new ArrayList();

		private Personal personal;

		private Leiharbeiter.Leiharbeiter leiharbeiter;
		public AnwesenheitListe(Personal Pers, DateTime Datum)
		{
			personal = Pers;
			// The IDs arrive as strings and are parsed one by one; ordering by timeVon keeps
			// AnwListe in order of starting time.
			IList CAnw = personal.dbConn.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE PersID=" + personal.ID + " AND dateDatum='" + DB_Connection.DateTimeToDBString(Datum) + "' ORDER BY timeVon", null);
			if (CAnw.Count == 0)
				return;
			foreach (string item in CAnw)
			{
				var anw = new Anwesenheit(personal, int.Parse(item));
				AnwListe.Add(anw);
			}
		}

		public AnwesenheitListe(Leiharbeiter.Leiharbeiter Leih, DateTime Datum)
		{
			leiharbeiter = Leih;
			IList CAnw = leiharbeiter.dbConn.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE LeihArbID=" + leiharbeiter.ID + " AND dateDatum='" + DB_Connection.DateTimeToDBString(Datum) + "' ORDER BY timeVon", null);
			if (CAnw.Count == 0)
				return;
			foreach (string item in CAnw)
			{
				var anw = new Anwesenheit(leiharbeiter, int.Parse(item));
				AnwListe.Add(anw);
			}
		}

		public AnwesenheitListe(Personal Pers, int Monat, int Jahr)
		{
			personal = Pers;
			string mon = Monat.ToString();
			// The month is padded to two digits so that it matches the stored date text, e.g.
			// Monat 3 becomes "03".
			if (mon.Length == 1)
				mon = "0" + mon;

			// The pattern is '<Jahr>-03-%' for Monat 3; a Monat of 0 or below drops the month
			// part, giving '<Jahr>-%' for the whole year.
			IList l = personal.dbConn.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE PersID=" + personal.ID +
			                                          " AND datedatum LIKE '" + Jahr + (Monat > 0 ? "-" + mon : "") + "-%' ORDER BY datedatum, timevon", null);
			if (l.Count == 0) return;
			foreach (string item in l)
			{
				var anw = new Anwesenheit(personal, int.Parse(item));
				AnwListe.Add(anw);
			}
		}

		public AnwesenheitListe(Leiharbeiter.Leiharbeiter Leih, int Monat, int Jahr)
		{
			try
			{
				leiharbeiter = Leih;
				string mon = Monat.ToString();
				if (mon.Length == 1)
					mon = "0" + mon;

				IList l = leiharbeiter.dbConn.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE LeihArbID=" + leiharbeiter.ID +
				                                              " AND datedatum LIKE '" + Jahr + (Monat > 0 ? "-" + mon : "") + "-%' ORDER BY datedatum, timevon", null);
				if (l.Count == 0) return;
				foreach (string item in l)
				{
					var anw = new Anwesenheit(leiharbeiter, int.Parse(item));
					AnwListe.Add(anw);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Only sets Gebucht in memory on entries of the given month and year; nothing reaches the
		/// table until Save.
		/// </summary>
		public void AnwesenheitenBuchen(int Monat, int Jahr)
		{
			foreach (Anwesenheit A in AnwListe)
			{
				if (A.Datum.Date.Month == Monat && A.Datum.Date.Year == Jahr)
					A.Gebucht = true;
			}
		}

		/// <summary>
		/// Deletes every Anwesenheit row of the owner, not just the loaded ones, and leaves
		/// AnwListe unchanged.
		/// </summary>
		public void Delete()
		{
			if (personal != null)
				personal.dbConn.DeleteMultipleRows("Anwesenheit", "PersID=" + personal.ID);
			else if (leiharbeiter != null)
				leiharbeiter.dbConn.DeleteMultipleRows("Anwesenheit", "LeihArbID=" + leiharbeiter.ID);
		}

		/// <summary>
		/// Saves the entries in list order, each in its own transaction; a failed entry is only
		/// reported, so earlier ones stay committed and later ones are still tried.
		/// </summary>
		public void Save()
		{
			foreach (Anwesenheit A in AnwListe)
			{
				A.Save();
			}
		}

		/// <summary>
		/// An empty result means the employee has no entry on that day.
		/// </summary>
		public static IList AnwesenheitVorhanden(DateTime Datum, Personal Pers)
		{
			return User.Current.Datenbankverbindung.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE dateDatum='" + DB_Connection.DateTimeToDBString(Datum) + "' AND PersID=" + Pers.ID + " ORDER BY dateDatum, timeVon", null);
		}

		public static IList AnwesenheitVorhanden(DateTime Datum, Leiharbeiter.Leiharbeiter Leih)
		{
			return User.Current.Datenbankverbindung.getSingleColumn("SELECT AnwesenheitID FROM Anwesenheit WHERE dateDatum='" + DB_Connection.DateTimeToDBString(Datum) + "' AND LeihArbID=" + Leih.ID +
			                                                   " ORDER BY dateDatum, timeVon", null);
		}
	}
}
