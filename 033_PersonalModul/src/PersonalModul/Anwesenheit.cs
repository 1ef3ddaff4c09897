using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// Idee: für alle Wochentage werden von-bis Uhrzeiten gespeichert, an denen der MA laut SOLL anwesend sein muss. An freien
	/// Tagen steht als Uhrzeit 00:00 Uhr.
	/// Für jeden Tag existiert ein Datensatz in der Tabelle Anwesenheit. Zu Beginn eines Monats sind dies im
	/// Normalfall nur die für den MA vorgesehen Arbeitstage. Nach der Buchung (Importieren der Anmeldungs/Abmeldungswerte oder
	/// Änderung im Formular) werden zusätzlche Einträge angelegt (UNIQUE-KEY dateDatum, timeVon do it)
	/// Ist auf einem SOLL-Arbeitstag keine Anwesenheit vermerkt, wird ein Eintrag von 00:00-00:00 gespeichert. Tage, die nicht Arbeitszeit sind, sind hier nie
	/// vermerkt. Tage an denen der MA nicht anwesend war, aber Urlaub o.ä. gemacht hat sind in der Tabelle nicht aufgeführt.
	/// Die Anwesenheit ist immer 0 ß an diesen Tagen.
	/// </summary>
	public class Anwesenheit
	{
		#region Felder

		private Personal personal;

		private Leiharbeiter leiharbeiter;

		private User user;

		private DB_Connection dbConn;

		private int anwesenheitsID;

		public int PersID;

		public int LeihArbID;

		public ZephirDate Datum;
		public DateTime UhrzeitVon;
		/// <summary>
		/// 00:00 marks an unset end time; Dauer then returns zero instead of a negative span.
		/// </summary>
		public DateTime UhrzeitBis; // "ungültig" ist 00:00 Uhr
		public bool AußerHaus;
		public string Bemerkungen;
		public bool Gebucht;
		public bool Feiertag;
		/// <summary>
		/// Pausenzeit is written by Save into the Pause column and is read back by the
		/// loading constructors and GetAnwesenheiten.
		/// </summary>
		public int Pausenzeit;

		private bool isnew;
		private bool modified;
		private bool deleted;

		#endregion // Felder

		#region Konstruktoren

		/// <summary>
		/// Lädt die Anwesenheit aus der DB mit der angegebenen ID
		/// </summary>
		/// <param name="pers">Mitarbeiter, zu dem die Anwesenheit gehört</param>
		/// <param name="id">ID der Anwesenheit</param>
		public Anwesenheit(Personal pers, int id)
		{
			personal = pers;

			user = personal.user;
			dbConn = user.Datenbankverbindung;
			anwesenheitsID = id;

			PersID = personal.PersID;

			try
			{
				// The ID is concatenated into the SQL as an int, so only a numeric value reaches
				// the query.
				using (IDataReaderEx r = dbConn.getResultReaderEx("select * from Anwesenheit where AnwesenheitID=" + anwesenheitsID))
				{
					// No matching row throws, but the catch below replaces that message with the
					// generic load error naming the ID.
					if (!r.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!" + "\n" + "Bitte informieren Sie Ihren Systemadministrator."));

					PersID = DB_Connection.DBToInt(r["PersID"]);
					Datum = r.GetZephirDate("dateDatum");
					UhrzeitVon = (r["timeVon"] as DateTime?) ?? DateTime.MinValue;
					UhrzeitBis = (r["timeBis"] as DateTime?) ?? DateTime.MinValue;
					AußerHaus = r.GetBoolean("bAusserHaus");
					Bemerkungen = r["aBemerkungen"] as string;
					Pausenzeit = DB_Connection.DBToInt(r["Pause"]);
					Gebucht = r.GetBoolean("bGebucht");
					Feiertag = r.GetBoolean("bFeiertag");
				}
				// A record just read from the database is still flagged as new and modified,
				// exactly as the create constructors leave it.
				isnew = true;
				modified = true;
			}
			catch (Exception)
			{
				// Any failure ends up as this one message and the inner exception is dropped.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", anwesenheitsID));
			}
		}

		/// <summary>
		/// Lädt die Anwesenheit aus der DB mit der angegebenen ID
		/// </summary>
		/// <param name="leih">Leiharbeiter, zu dem die Anwesenheit gehört</param>
		/// <param name="id">ID der Anwesenheit</param>
		public Anwesenheit(Leiharbeiter leih, int id)
		{
			leiharbeiter = leih;

			user = leiharbeiter.user;
			dbConn = user.Datenbankverbindung;
			anwesenheitsID = id;

			LeihArbID = leiharbeiter.ID;

			try
			{
				using (IDataReaderEx r = dbConn.getResultReaderEx("select * from Anwesenheit a where a.AnwesenheitID=" + anwesenheitsID))
				{
					if (!r.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!" + "\n" + "Bitte informieren Sie Ihren Systemadministrator."));

					// Reads LeihArbID from the row, so it can differ from leiharbeiter.ID if the
					// ID belongs to another record.
					LeihArbID = DB_Connection.DBToInt(r["LeihArbID"]);
					Pausenzeit = DB_Connection.DBToInt(r["Pause"]);
					Datum = r.GetZephirDate("dateDatum");
					UhrzeitVon = (DateTime)r["timeVon"];
					UhrzeitBis = (DateTime)r["timeBis"];
					AußerHaus = r.GetBoolean("bAusserHaus");
					Bemerkungen = (string)r["aBemerkungen"];
					Gebucht = r.GetBoolean("bGebucht");
					Feiertag = r.GetBoolean("bFeiertag");
				}
				isnew = true;
				modified = true;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", anwesenheitsID));
			}
		}

		public Anwesenheit(Leiharbeiter leih)
		{
			leiharbeiter = leih;

			user = leiharbeiter.user;
			dbConn = user.Datenbankverbindung;
            // Inserts a row right away holding only the new ID and the temporary worker, so later
            // Save calls can update it by AnwesenheitID.
            try
            {
                dbConn.BeginTransaction();
                // Reserving the next ID and inserting happen inside one transaction, so the
                // reserved ID and its row are committed together.
                anwesenheitsID = dbConn.NextAvailableID("Anwesenheit", "AnwesenheitID");
                dbConn.InsertValues("Anwesenheit",
                    new Parameter("AnwesenheitID", anwesenheitsID),
                    new Parameter("PersID", null),
                    new Parameter("LeihArbID", leiharbeiter.ID));
                dbConn.Commit();
                modified = true;
                isnew = true;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
                throw;
            }
		}

		public Anwesenheit(Personal pers)
		{
			personal = pers;

			user = personal.user;
			dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				anwesenheitsID = dbConn.NextAvailableID("Anwesenheit", "AnwesenheitID");
			    // PersID gets personal.ID while the loading constructors take personal.PersID, so
			    // both must hold the same value for the lists to find this row.
			    dbConn.InsertValues("Anwesenheit",
			        new Parameter("AnwesenheitID", anwesenheitsID),
			        new Parameter("PersID", personal.ID),
                    new Parameter("LeihArbID", null));
				dbConn.Commit();
				modified = true;
				isnew = true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Used only by GetAnwesenheiten, which fills the fields straight from the reader.
		/// </summary>
		private Anwesenheit()
		{
		}

        public static ArrayList GetAnwesenheiten(Personal pers, DateTime von, DateTime bis)
        {
            ArrayList result = new ArrayList();

            // A null employee yields an empty list rather than an exception.
            if (pers == null)
                return result;

            string sql = "SELECT * FROM anwesenheit WHERE PersID=" + pers.ID;
            
            // DateTime.MinValue on either bound leaves that side open; passing MinValue for both
            // returns every record of the employee.
            if(von > DateTime.MinValue)
                sql += " AND datedatum >='" + DB_Connection.DateTimeToDBString(von) + "'";
            if (bis > DateTime.MinValue)
                sql += " AND datedatum <='" + DB_Connection.DateTimeToDBString(bis) + "'";

            // The reader is disposed once all rows have been read.
            using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
 
            while (r.Read())
            {
                Anwesenheit anw = new Anwesenheit();
                anw.personal = pers;

			    anw.user = pers.user;
			    anw.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
                anw.anwesenheitsID = r.GetInt32("AnwesenheitID");
                anw.PersID = pers.PersID;

                // Overwrites the PersID set just above with the value from the row.
                anw.PersID = DB_Connection.DBToInt(r["PersID"]);
                anw.Datum = r.GetZephirDate("dateDatum");
                anw.UhrzeitVon = (r["timeVon"] as DateTime?) ?? DateTime.MinValue;
                anw.UhrzeitBis = (r["timeBis"] as DateTime?) ?? DateTime.MinValue;
                anw.AußerHaus = r.GetBoolean("bAusserHaus");
                anw.Bemerkungen = r["aBemerkungen"] as string;
                anw.Pausenzeit = DB_Connection.DBToInt(r["Pause"]);
                anw.Gebucht = r.GetBoolean("bGebucht");
                anw.Feiertag = r.GetBoolean("bFeiertag");

				anw.isnew = true;
				anw.modified = true;

                result.Add(anw);
            }
            return result;
        }

		#endregion // Konstruktoren

		#region Eigenschaften

		public int AnwesenheitsID { get { return this.anwesenheitsID; } }

		public bool IsNew { get { return isnew; } }

		public bool Modified { get { return modified; } }

		public bool Deleted { get { return deleted; } }

		/// <summary>
		/// gibt die Zeitdauer der Anwesenheit an
		/// </summary>
		public TimeSpan Dauer
		{
			get
			{
				// Either time at exactly midnight counts as no attendance, so a record from 00:00
				// to 00:00 lasts zero.
				if (UhrzeitVon.TimeOfDay == TimeSpan.Zero || UhrzeitBis.TimeOfDay == TimeSpan.Zero)
					return TimeSpan.Zero;
				// Both times are full DateTime values, so the span also includes any difference in
				// their date parts.
				return UhrzeitBis - UhrzeitVon;
			}
		}

		#endregion // Eigenschaften

		#region Methoden

		/// <summary>
		/// speichert den DS in die Datenbank. Bei veränderten Feldern wird dies direkt in die DB geschreiben
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
                // Only updates; the row must already exist, which the create constructors ensure
                // by inserting first.
                dbConn.UpdateValues("Anwesenheit", "AnwesenheitID=" + anwesenheitsID,
                    new Parameter("dateDatum", Datum),
				    new Parameter("timeVon", UhrzeitVon),
				    new Parameter("timeBis", UhrzeitBis),
				    new Parameter("bAusserHaus", AußerHaus),
				    new Parameter("aBemerkungen", Bemerkungen),
				    new Parameter("bGebucht", Gebucht),
				    new Parameter("bFeiertag", Feiertag),
				    new Parameter("Pause", Pausenzeit));
				dbConn.Commit();
				// The flags are reset only after Commit succeeds; on failure they stay set and the
				// rollback undoes the update.
				isnew = false;
				modified = false;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// löscht den Datensatz aus der Datenbank
		/// </summary>
		public void Delete()
		{
				// Runs outside a transaction; the object is kept and flagged deleted, and a later
				// Save would update a row that no longer exists.
				dbConn.DeleteRow("Anwesenheit", "AnwesenheitID=" + anwesenheitsID);
				isnew = true;
				deleted = true;
		}

		#endregion // Methoden
	}
}
