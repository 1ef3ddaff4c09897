/*
 * Holds one absence record of an employee and moves it to and from the fehlzeit table. Fehlzeit
 * keeps day fields (DateVon, DateBis) apart from clock fields (UhrzeitVon, UhrzeitBis), and the
 * derived properties join or compare them. The isnew and modified flags decide what Save does: new
 * records get a fresh ID and are inserted, all others are updated. These flags start set in the
 * creating constructors and are cleared by a successful Save or a load. FehlzeitenLaden fills
 * objects from the database, either one given object or a list built from IDs. SplitFehlzeit cuts
 * a period out of the record and may create a second record for the remainder.
 */
using System;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using PersonalModul.PersonalEinrichtung.Fehlzeitart;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Fehlzeit.
	/// </summary>
	public class Fehlzeit
	{

		public Personal Personal = null;
		private User user = null;
		public DB_Connection dbConn = null;
		public ZephirDate DateBis = null;
		public ZephirDate DateVon = null;
		public Fehlzeitart FArt = null;
		private ZephirDate uhrzeitBis = null;
		private ZephirDate uhrzeitVon = null;
		public Anschrift Adresse;

		private bool deleted = false;
		public bool Gebucht = false;		
		private bool isnew = false;
		private bool modified = false;
		public int Buchungsjahr = 0;
		private int fehlzeitID = 0;
		public int PersID = 0;
		public string Bemerkungen;
		public string Telefon;




		public System.DateTime BisGesamt
		{
			get
			{
				// The day comes from DateBis, or from DateVon when DateBis is null; the clock time
				// of UhrzeitBis is added to it.
				ZephirDate basisDate = (DateBis != null ? DateBis : DateVon);
				if (basisDate == null) return default(System.DateTime);
				System.DateTime vonDate = basisDate.Date;
				// Rebuilding from year, month and day drops any time part of that date before the
				// clock time is added.
				System.DateTime result = new System.DateTime(vonDate.Year, vonDate.Month, vonDate.Day);
				if (UhrzeitBis != null)
				{
					System.DateTime uhrzeitDate = this.UhrzeitBis.Date;
					result = result.AddHours(uhrzeitDate.Hour).AddMinutes(uhrzeitDate.Minute).AddSeconds(uhrzeitDate.Second);
				}
				return result;
			}
		}




		/// <summary>
		/// Setting strips the seconds part of the clock time, so 08:30:45 is stored as 08:30:00;
		/// null is stored unchanged.
		/// </summary>
		public ZephirDate UhrzeitBis
		{
			get
			{
				return this.uhrzeitBis;
			}

			set
			{
				this.uhrzeitBis = value;
				if (this.uhrzeitBis != null)
				{
					System.DateTime uhrzeitBisDate = this.uhrzeitBis.Date;
					this.uhrzeitBis = (ZephirDate)uhrzeitBisDate.AddSeconds(this.uhrzeitBis.Date.TimeOfDay.Seconds * -1);
				}
			}
		}




		public ZephirDate UhrzeitVon
		{
			get
			{
				return this.uhrzeitVon;
			}

			set
			{
				this.uhrzeitVon = value;
				if (this.uhrzeitVon != null)
				{
					System.DateTime uhrzeitVonDate = this.uhrzeitVon.Date;
					this.uhrzeitVon = (ZephirDate)uhrzeitVonDate.AddSeconds(this.uhrzeitVon.Date.TimeOfDay.Seconds * -1);
				}
			}
		}




		/// <summary>
		/// Day of DateVon plus the hours, minutes and seconds of UhrzeitVon; it yields
		/// default(DateTime) when DateVon is null.
		/// </summary>
		public System.DateTime VonGesamt
		{
			get
			{
				if (DateVon == null) return default(System.DateTime);
				System.DateTime dateVonDate = this.DateVon.Date;
				System.DateTime result = new System.DateTime(dateVonDate.Year, dateVonDate.Month, dateVonDate.Day);
				if (UhrzeitVon != null)
				{
					System.DateTime uhrzeitVonDate = this.UhrzeitVon.Date;
					result = result.AddHours(uhrzeitVonDate.Hour);
					System.DateTime dateUhrzeit = this.UhrzeitVon.Date;
					result = result.AddMinutes(dateUhrzeit.Minute);
					System.DateTime dateUhrzeitVars = this.UhrzeitVon.Date;
					result = result.AddSeconds(dateUhrzeitVars.Second);
				}
				return result;
			}
		}




		public System.TimeSpan FehlzeitDauerStunden
		{
			get
			{
				// A missing time or a time of exactly midnight on either end counts as "no time
				// given" and yields zero.
				if (UhrzeitVon == null || UhrzeitBis == null || UhrzeitVon.Date.TimeOfDay == System.TimeSpan.Zero || UhrzeitBis.Date.TimeOfDay == System.TimeSpan.Zero)
					return System.TimeSpan.Zero;

				// Both values carry their full date, so a range that ends on a later day gives
				// more than 24 hours.
				return UhrzeitBis.Date - UhrzeitVon.Date;
			}
		}


		#region Constructor
		/// <summary>
		/// Used only by FehlzeitenLaden, which fills every field itself.
		/// </summary>
		private Fehlzeit()
		{
		}

		public Fehlzeit(Personal Pers)
		{
			this.Personal = Pers;
			this.user = this.Personal.user;
			this.dbConn = user.Datenbankverbindung;
			Adresse = new Anschrift();
			// The booking year is AktAbschlussJahr plus 2 when LetzterJahresabschluss() returns 0,
			// and plus 1 otherwise.
			Buchungsjahr = this.Personal.AktAbschlussJahr + (Jahresabschluss.LetzterJahresabschluss() == 0 ? 2 : 1);
			InsertNew();
		}

		/// <summary>
		/// Builds a new one-day record on Datum that copies the clock times, address, phone,
		/// remarks and absence type of the given record; its booking year is the year of Datum.
		/// </summary>
		public Fehlzeit(Fehlzeit Fehlzeit, ZephirDate Datum)
		{
			this.Personal = Fehlzeit.Personal;
			this.PersID = Fehlzeit.PersID;
			this.user = this.Personal.user;
			this.dbConn = user.Datenbankverbindung;
			Buchungsjahr = Datum.Date.Year;
			DateVon = Datum;
			DateBis = DateVon;
			this.UhrzeitVon = Fehlzeit.UhrzeitVon;
			this.UhrzeitBis = Fehlzeit.UhrzeitBis;
			Adresse = new Anschrift();
			Adresse.Übernehmen(Fehlzeit.Adresse);
			Telefon = Fehlzeit.Telefon;
			Bemerkungen = Fehlzeit.Bemerkungen;
			FArt = Fehlzeit.FArt;
			InsertNew();
		}

		/// <summary>
		/// Loads an existing record into this object; the load throws when no row has this ID.
		/// </summary>
		public Fehlzeit(Personal Pers, int ID)
		{
			fehlzeitID = ID;
			FehlzeitenLaden(Pers, this, null, "");
		}
		#endregion


		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Counts working days through the company calendar for this employee; a missing end takes
		/// the value of the other end, so a one-day absence counts as one range.
		/// </summary>
		public int FehlzeitDauerTage
		{
			get
			{
				if (DateVon == null && DateBis == null)
					return 0;

				ZephirDate tempVon = DateVon;
				ZephirDate tempBis = DateBis;
				
				if (tempVon == null)
					tempVon = tempBis;
				
				if (tempBis == null)
					tempBis = tempVon;

				return Betriebskalendar.AnzahlArbeitstageImZeitraum(tempVon.Date, tempBis.Date, this.Personal.ID);
			}
		}

		public int FehlzeitID
		{
			get
			{
				return fehlzeitID;
			}
		}
		/// <summary>
		/// Removes the row only when the ID is valid; isnew is set as well, so a later Save would
		/// take the insert branch with a new ID.
		/// </summary>
		public void Delete()
		{
			if (DatensatzToolkit.IsValidID(fehlzeitID))
			{
				dbConn.nonquery("DELETE FROM fehlzeit WHERE FehlzeitID=" + fehlzeitID.ToString());
			}
			isnew = true;
			deleted = true;
		}

		private void InsertNew()
		{
			modified = true;
			isnew = true;
		}

		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();
				// The address is saved first inside the same transaction, so its AnschriftID
				// exists before the insert uses it.
				this.Adresse.Save();

				if (isnew)
				{
					fehlzeitID = dbConn.NextAvailableID("fehlzeit", "FehlzeitID");

					Parameter[] p = new Parameter[]
					{
						new Parameter("FehlzeitID", fehlzeitID),
						new Parameter("FArtID", FArt.ID),
						new Parameter("PersID", DB_Connection.IntToDB(this.Personal.ID)),
						new Parameter("dateVon", DateVon),
						new Parameter("dateBis", DateBis),
						new Parameter("timeVon", UhrzeitVon),
						new Parameter("timeBis", UhrzeitBis),
						new Parameter("aBemerkungen", Bemerkungen),
						new Parameter("aTelefon", Telefon),
						new Parameter("bGebucht", Gebucht),
						new Parameter("AnschriftID", Adresse.AnschriftID),
						new Parameter("Buchungsjahr", Buchungsjahr)
					};

					dbConn.InsertValues("fehlzeit", p);
				}
				else
				{
					// The update writes neither AnschriftID nor Buchungsjahr, so those stay as
					// first inserted.
					Parameter[] p = new Parameter[]
					{
						new Parameter("FArtID", FArt.ID),
						new Parameter("PersID", DB_Connection.IntToDB(this.Personal.ID)),
						new Parameter("dateVon", DateVon),
						new Parameter("dateBis", DateBis),
						new Parameter("timeVon", UhrzeitVon),
						new Parameter("timeBis", UhrzeitBis),
						new Parameter("aBemerkungen", Bemerkungen),
						new Parameter("aTelefon", Telefon),
						new Parameter("bGebucht", Gebucht)
					};

					dbConn.UpdateValues("fehlzeit", "FehlzeitID=" + fehlzeitID.ToString(), p);
				}

				this.dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch(Exception e)
			{
				// On failure the flags keep their values, so a later Save tries the same insert or
				// update again.
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Speichern"));
				this.dbConn.Rollback();
			}
		}

		/// <summary>
		/// Removes the days from Von to Bis from this record. A cut at the start moves DateVon to
		/// Bis+1, a cut at the end moves DateBis to Von-1, a cut covering everything deletes the
		/// row, and a cut in the middle keeps the front part and saves the back part as a new
		/// record.
		/// </summary>
		public void SplitFehlzeit(ZephirDate Von, ZephirDate Bis)
		{
			if (Bis >= DateVon && Bis < DateBis && Von <= DateVon)
			{
				System.DateTime tempDateVon = Bis.Date;
				DateVon = new ZephirDate(tempDateVon.AddDays(1));
			}
			// Runs after the start may already have moved, so a range that starts before DateVon
			// and ends at or after DateBis ends here.
			if (Von <= DateVon && Bis >= DateBis)
			{ // kompletter Löschvorgang
					Delete();
					return;
			}
			if (Von <= DateBis && Von > DateVon && Bis >= DateBis)
			{
				System.DateTime tempDateBis = Von.Date;

				DateBis = new ZephirDate(tempDateBis.AddDays(-1));
			}
			if (Von > DateVon && Bis < DateBis)
			{ 
				// The copy starts with the full old range; its DateVon is moved past Bis below,
				// after this record's DateBis has been shortened.
				Fehlzeit restFehlzeit = new Fehlzeit(this.Personal) {DateVon = DateVon, DateBis = DateBis}; //Rest am Ende
				restFehlzeit.Adresse.Übernehmen(Adresse);
				restFehlzeit.Bemerkungen = Bemerkungen;
				restFehlzeit.UhrzeitVon = UhrzeitVon;
				restFehlzeit.UhrzeitBis = UhrzeitBis;
				restFehlzeit.Telefon = Telefon;
				restFehlzeit.FArt = FArt;

				System.DateTime tempDateBis = Von.Date;
				DateBis = new ZephirDate(tempDateBis.AddDays(-1));

				System.DateTime tempDateVon = Bis.Date;
				restFehlzeit.DateVon= new ZephirDate(tempDateVon.AddDays(1)); 
				restFehlzeit.Save();
			}
			Save ();
		}

		//Alle Fehlzeiten zu Pers. Pers
		public static List<Fehlzeit> FehlzeitenLaden(Personal Pers, Fehlzeit Referenz, System.Collections.IList IDs, string OrderBy)
		{
			// With Referenz set, the single row for Referenz.fehlzeitID is loaded into that
			// object; otherwise one new object is built for each row whose ID is in IDs.
			List<Fehlzeit> Fehlzeiten = new List<Fehlzeit>();

			if (Referenz == null)
			{
				if (IDs == null || IDs.Count == 0)
					return Fehlzeiten;
			}

			// The IDs are queried in batches of 200; the condition j == 0 lets a Referenz load run
			// once even when IDs is null.
			for (int j = 0; j == 0 || IDs.Count > j; j += 200)
			{
				// The list starts with "0", so the IN clause is never empty.
				string list = "0";
				if (Referenz != null)
				{
					list = Referenz.fehlzeitID.ToString();
				}
				else
				{
					for (int i = j; i < j + 200 && i < IDs.Count; i++)
						list += "," + IDs[i];
				}
				try
				{
					using (DatabaseLibrary.IDataReaderEx reader = Pers.user.Datenbankverbindung.getResultReaderEx("SELECT f.*, fa.aName AS FAname, fa.aBemerkungen AS FAbemerkungen, fa.bEntschuldigt AS FAentschuldigt, fa.bBezahlt AS FAbezahlt FROM fehlzeit f JOIN fehlzeitarten fa ON f.FArtID=fa.FArtID WHERE FehlzeitID IN(" + list + ") " + OrderBy))
					{
						while (reader.Read())
						{
							Fehlzeit fehlzeit = (Referenz == null ? new Fehlzeit() : Referenz);
								fehlzeit.Personal = Pers;
								fehlzeit.user = Pers.user;
								fehlzeit.dbConn = Pers.user.Datenbankverbindung;
								fehlzeit.Buchungsjahr = Pers.AktAbschlussJahr + 1;
								fehlzeit.fehlzeitID = reader.GetNullsafeInt("fehlzeitid");
								fehlzeit.PersID = reader.GetNullsafeInt("PersID");
								fehlzeit.DateVon = reader.GetZephirDate("dateVon");
								fehlzeit.DateBis = reader.GetZephirDate("dateBis");
								// The clock fields first take the full dates directly, bypassing
								// the setters; the time columns then add their time of day in
								// minutes, e.g. a date at midnight plus 08:15 gives that day at
								// 08:15.
								fehlzeit.uhrzeitVon = fehlzeit.DateVon;
								fehlzeit.uhrzeitBis = fehlzeit.DateBis;

							if (reader.GetZephirDate("timeVon") != null)
							{
								System.DateTime dtuhrzeitVon = fehlzeit.uhrzeitVon.Date;
								System.DateTime dtdateTimeVon = reader.GetZephirDate("timeVon").Date;
								fehlzeit.UhrzeitVon = (ZephirDate)dtuhrzeitVon.AddMinutes(dtdateTimeVon.TimeOfDay.TotalMinutes);
							}
							if (reader.GetZephirDate("timeBis") != null)
							{
								// With an end time but no end date, the end time is placed on the
								// start day.
								if (fehlzeit.uhrzeitBis == null)
								{
									fehlzeit.uhrzeitBis = fehlzeit.DateVon;
								}
								System.DateTime dtuhrzeitBis = fehlzeit.uhrzeitBis.Date;
								System.DateTime dtdateTimeBis = reader.GetZephirDate("timeBis").Date;
								fehlzeit.UhrzeitBis = (ZephirDate)dtuhrzeitBis.AddMinutes(dtdateTimeBis.TimeOfDay.TotalMinutes);
							}
							fehlzeit.Bemerkungen = reader.GetString("aBemerkungen");
							fehlzeit.Telefon = reader.GetString("aTelefon");
							fehlzeit.Buchungsjahr = reader.GetInt16("Buchungsjahr");
							fehlzeit.Gebucht = reader.GetBoolean("bGebucht");
							fehlzeit.isnew = false;
							fehlzeit.modified = false;
							fehlzeit.Adresse = new Anschrift(reader.GetInt32("AnschriftID"));
							fehlzeit.FArt = new Fehlzeitart(User.Current, reader.GetNullsafeInt("FArtID"));
							

							if (Referenz != null)
							{
								// A Referenz load stops after the first row; the caller uses the
								// filled object, not the return value.
								return null;
							}
							Fehlzeiten.Add(fehlzeit);
						}
						if (Referenz != null)
						{
							// Reaching this line means no row matched; the catch below replaces
							// this message with the general load error.
							throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
						}
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.Message);
					Trace.WriteLine(e.StackTrace);
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten."));
				}
			}
			return Fehlzeiten;
		}
	}
}
