/*
 * Holds one attendance entry, a time span on a date, of either an employee or a temp worker, and
 * loads it from, inserts it into, updates it in or deletes it from the Anwesenheit table.
 * Constructors either create a new unsaved entry with isnew and modified set, or read one row by
 * its ID and clear both flags. Save checks isnew to choose between an insert under a newly
 * allocated ID and an update by ID, both inside a transaction. The static GetAnwesenheiten builds
 * entries for an employee and a date range from a single query through the private constructor.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassung für Anwesenheit.
	/// </summary>
	public class Anwesenheit
	{
		public ZephirDate Datum;
		/// <summary>
		/// When loaded, UhrzeitVon and UhrzeitBis are full DateTimes lying on Datum's date, not
		/// bare times.
		/// </summary>
		public DateTime UhrzeitBis;
		public DateTime UhrzeitVon;

		public bool AußerHaus;
		private bool deleted;
		public bool Feiertag, Gebucht;
		/// <summary>
		/// isnew decides whether Save inserts or updates; modified is only reported through the
		/// property.
		/// </summary>
		private bool isnew, modified;
		private int anwesenheitsID;
		private Personal personal;
		private Leiharbeiter.Leiharbeiter leiharbeiter;
		private User user;
		private DB_Connection dbConn;
		public int Pausenzeit;
		public int PersID;
		public int LeihArbID;
		public string Bemerkungen;

		/// <summary>
		/// Used only by GetAnwesenheiten, which fills all fields itself.
		/// </summary>
		private Anwesenheit() {}

		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue Anwesenheit.
		/// </summary>
		public Anwesenheit(Leiharbeiter.Leiharbeiter Leih)
		{
			// A new entry has no ID yet; Save allocates one on the first insert.
			leiharbeiter = Leih;
			user = leiharbeiter.user;
			dbConn = user.Datenbankverbindung;
			modified = true;
			isnew = true;
		}

		/// <summary>
		/// Erstellt eine neue Anwesenheit.
		/// </summary>
		public Anwesenheit(Personal Pers)
		{
			personal = Pers;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			modified = true;
			isnew = true;
		}

		/// <summary>
		/// Lädt eine vorhandene Anwesenheit
		/// </summary>
		public Anwesenheit(Personal Pers, int ID)
		{
			personal = Pers;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			anwesenheitsID = ID;
			// Preset here but overwritten below by the PersID stored in the row.
			PersID = personal.PersID;
			try
			{
				// The row is looked up by ID alone; the passed employee is not compared with the
				// row's owner.
				using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Anwesenheit WHERE AnwesenheitID=" + anwesenheitsID, null))
				{
					if (!reader.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					PersID = DB_Connection.DBToInt(reader["PersID"]);
					Datum = reader.GetZephirDate("dateDatum");
					// Only the time of day of timeVon is kept and added as minutes to Datum's
					// date, e.g. a stored 08:30 adds 510 minutes.
					UhrzeitVon = Datum.Date.AddMinutes(reader.GetDateTime("timeVon").TimeOfDay.TotalMinutes);
					UhrzeitBis = Datum.Date.AddMinutes(reader.GetDateTime("timeBis").TimeOfDay.TotalMinutes);
					AußerHaus = reader.GetBoolean("bAusserHaus");
					Bemerkungen = reader["aBemerkungen"] as string;
					Gebucht = reader.GetBoolean("bGebucht");
					Feiertag = reader.GetBoolean("bFeiertag");
					Pausenzeit = reader.GetInt32("Pause");
				}

				isnew = false;
				modified = false;
			}
			catch (Exception)
			{
				// Any failure while reading, a missing row included, ends in this one message with
				// the ID filled in.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", anwesenheitsID));
			}
		}

		/// <summary>
		/// Lädt eine vorhandene Anwesenheit
		/// </summary>
		public Anwesenheit(Leiharbeiter.Leiharbeiter Leih, int ID)
		{
			this.leiharbeiter = Leih;
			user = this.leiharbeiter.user;
			dbConn = user.Datenbankverbindung;
			anwesenheitsID = ID;
			LeihArbID = this.leiharbeiter.ID;

			try
			{
				using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Anwesenheit a WHERE a.AnwesenheitID=" + anwesenheitsID, null))
				{
					if (!reader.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					// The temp worker's ID from the row replaces the one taken from the passed
					// object.
					LeihArbID = DB_Connection.DBToInt(reader["LeihArbID"]);
					Datum = reader.GetZephirDate("dateDatum");
					UhrzeitVon = Datum.Date.AddMinutes(reader.GetDateTime("timeVon").TimeOfDay.TotalMinutes);
					UhrzeitBis = Datum.Date.AddMinutes(reader.GetDateTime("timeBis").TimeOfDay.TotalMinutes);
					AußerHaus = reader.GetBoolean("bAusserHaus");
					Bemerkungen = reader["aBemerkungen"] as string;
					Gebucht = reader.GetBoolean("bGebucht");
					Feiertag = reader.GetBoolean("bFeiertag");
					Pausenzeit = reader.GetInt32("Pause");
				}

				isnew = false;
				modified = false;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", anwesenheitsID));
			}
		}

		#endregion

		public TimeSpan Dauer
		{
			get
			{
				// A time of exactly midnight counts as not set and gives zero; otherwise, e.g.,
				// 08:00 to 16:30 gives 8:30, with Pausenzeit not subtracted.
				if (UhrzeitVon.TimeOfDay == TimeSpan.Zero || UhrzeitBis.TimeOfDay == TimeSpan.Zero)
					return TimeSpan.Zero;
				return UhrzeitBis - UhrzeitVon;
			}
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public int AnwesenheitsID
		{
			get { return anwesenheitsID; }
		}

		public void Delete()
		{
			// Setting isnew again makes a later Save insert the entry anew under a new ID.
			dbConn.DeleteRow("Anwesenheit", "AnwesenheitID=" + anwesenheitsID);
			isnew = true;
			deleted = true;
		}

		public void Save()
		{
			try
			{
				// The ID allocation and the insert or update run in one transaction, so a failure
				// leaves no partial row.
				dbConn.BeginTransaction();
				if (isnew)
				{
					// The new ID is stored in the field before the insert; if the insert fails,
					// isnew stays true and a retry allocates again.
					anwesenheitsID = dbConn.NextAvailableID("Anwesenheit", "AnwesenheitID");
					Parameter[] param =
					{
						new Parameter("AnwesenheitID", anwesenheitsID),
						new Parameter("dateDatum", Datum),
						new Parameter("timeVon", UhrzeitVon),
						new Parameter("timeBis", UhrzeitBis),
						new Parameter("bAusserHaus", AußerHaus),
						new Parameter("aBemerkungen", Bemerkungen),
						new Parameter("bGebucht", Gebucht),
						new Parameter("bFeiertag", Feiertag),
						new Parameter("Pause", Pausenzeit),
						new Parameter("PersID", DB_Connection.NullsafeInt(personal != null ? personal.ID : 0)),
						new Parameter("LeihArbID", DB_Connection.NullsafeInt(leiharbeiter != null ? leiharbeiter.ID : 0))
					};
					// The owner columns come from the employee's or temp worker's ID, with 0 for
					// the one that isn't set, passed through NullsafeInt.
					dbConn.InsertValues("Anwesenheit", param);
				}
				else
				{
					// An update does not write PersID or LeihArbID, so Save never changes the
					// owner of an existing row.
					Parameter[] param =
					{
						new Parameter("dateDatum", Datum),
						new Parameter("timeVon", UhrzeitVon),
						new Parameter("timeBis", UhrzeitBis),
						new Parameter("bAusserHaus", AußerHaus),
						new Parameter("aBemerkungen", Bemerkungen),
						new Parameter("bGebucht", Gebucht),
						new Parameter("bFeiertag", Feiertag),
						new Parameter("Pause", Pausenzeit)
					};
					dbConn.UpdateValues("Anwesenheit", "AnwesenheitID=" + anwesenheitsID, param);
				}

				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch (Exception exx)
			{
				// Errors are shown as a notification and rolled back, not rethrown, so the caller
				// gets no exception and isnew and modified keep their values.
				ZephirEvents.Notification(exx, Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Erstellt eine Liste aller Anwesenheiten von einem Mitarbeiter in einem Zeitraum.
		/// </summary>
		/// <returns>Liste von Anwesenheit</returns>
		public static ArrayList GetAnwesenheiten(Personal Pers, DateTime Von, DateTime Bis)
		{
			var retList = new ArrayList();
			if (Pers == null)
				return retList;
			string sql = "SELECT * FROM anwesenheit WHERE PersID=" + Pers.ID;
			if (Von != DateTime.MinValue)
				sql += " AND datedatum >='" + DB_Connection.DateTimeToDBString(Von) + "'";
			if (Bis != DateTime.MinValue)
				sql += " AND datedatum <='" + DB_Connection.DateTimeToDBString(Bis) + "'";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, null))
			while (reader.Read())
			{
				var anw = new Anwesenheit();
				anw.personal = Pers;
				anw.user = Pers.user;
				anw.dbConn = User.Current.Datenbankverbindung;
				anw.anwesenheitsID = reader.GetInt32("AnwesenheitID");
				anw.PersID = Pers.PersID;
				anw.PersID = DB_Connection.DBToInt(reader["PersID"]);
				anw.Datum = reader.GetZephirDate("dateDatum");
				anw.UhrzeitVon = anw.Datum.Date.AddMinutes(reader.GetDateTime("timeVon").TimeOfDay.TotalMinutes);
				anw.UhrzeitBis = anw.Datum.Date.AddMinutes(reader.GetDateTime("timeBis").TimeOfDay.TotalMinutes);
				anw.AußerHaus = reader.GetBoolean("bAusserHaus");
				anw.Bemerkungen = reader["aBemerkungen"] as string;
				anw.Gebucht = reader.GetBoolean("bGebucht");
				anw.Feiertag = reader.GetBoolean("bFeiertag");
				anw.Pausenzeit = reader.GetInt32("Pause");
				anw.isnew = false;
				anw.modified = false;

				retList.Add(anw);
			}
			return retList;
		}
	}
}
