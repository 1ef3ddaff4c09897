/*
 * Represents one absence record of an employee, read from and written to the Fehlzeit table joined
 * with its absence type. The static loader either fills one existing instance or builds many new
 * ones in batches. The constructor that takes only an employee inserts a placeholder row at once,
 * so each instance has a database ID before Save writes the remaining fields. Save, Delete and
 * SplitFehlzeit act on that ID directly, and the derived properties compute working days, hour
 * spans and combined date-times from the date and time fields.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Betriebskalender;
using Betriebskalender.Betriebskalendar;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	public class Fehlzeit
	{		
		private Personal personal;
		private Benutzerverwaltung.User user;
		public DB_Connection dbConn;
		/// <summary>
		/// Set either by InsertNew from the next free table ID or by the loader from the row; it is
		/// the key for every update and delete.
		/// </summary>
		private int fehlzeitID;
		public int PersID;
		public ZephirDate DateVon;
		public ZephirDate DateBis;
		public int Buchungsjahr;
		public ZephirDate UhrzeitVon;
		public ZephirDate UhrzeitBis;
		/// <summary>
		/// Save finds the type ID by looking up this name in Fehlzeitarten, so this string, not
		/// FArt, decides the stored type.
		/// </summary>
		public string Fehlzeitart;
		public Fehlzeitart FArt;
		public string Bemerkungen;
		public string Telefon;
		public Anschrift Adresse;
		public bool Gebucht;
		private bool isnew, modified, deleted;
		/// <summary>
		/// Loads the existing row with this ID into this instance through the loader's
		/// single-reference mode.
		/// </summary>
		public Fehlzeit (Personal pers, int ID) 
		{
			this.fehlzeitID = ID;			
			FehlzeitenLaden (pers, this, null, "");			
		}		
		private Fehlzeit() {}
		/// <summary>
		/// With a reference, only that record's ID is queried and the reference itself is filled;
		/// without one, the IDs are loaded in blocks of 200 into new instances, and a null or empty
		/// ID list returns an empty list without any query.
		/// </summary>
		public static ArrayList FehlzeitenLaden(Personal pers, Fehlzeit referenz, IList IDs, string orderBy)
		{
			ArrayList fzeitenliste = new ArrayList();
			if(referenz == null)
			{
				if ( IDs == null || IDs.Count == 0 )
				{
					return fzeitenliste;
				}
			}
			int start = 0;
			const int block = 200;
			do
			{
				// The leading 0 keeps the IN list valid even if a block adds nothing; for example,
				// 450 IDs give three queries with 200, 200 and 50 IDs, each prefixed by 0.
				string fehlzeitIDs = "0";
				if(referenz != null)
				{
					fehlzeitIDs = referenz.fehlzeitID.ToString();
				}
				else
				{
					for( int i = start; i < start+block && i < IDs.Count; i++ )
					{
						fehlzeitIDs += "," + IDs[i].ToString();
					}
				}
				start += block;
			
				try
				{			
					using(IDataReaderEx dre = pers.user.Datenbankverbindung.getResultReaderEx("select f.*, fa.aName as FAname, fa.aBemerkungen as FAbemerkungen, fa.bEntschuldigt as FAentschuldigt, fa.bBezahlt as FAbezahlt " +
						" from Fehlzeit f join fehlzeitarten fa on f.FArtID=fa.FArtID " +
						" where fehlzeitid in (" + fehlzeitIDs + ") " + orderBy))
					{
						while(dre.Read())
						{
							Fehlzeit fz = referenz==null ? new Fehlzeit() : referenz;
							fz.personal = pers;
							fz.user = pers.user;
							fz.dbConn = pers.user.Datenbankverbindung;
							fz.Buchungsjahr = pers.AktAbschlussJahr + 1;
							fz.fehlzeitID = DB_Connection.DBToInt(dre["fehlzeitid"]);
							fz.PersID = DB_Connection.DBToInt(dre["PersID"]);
							fz.DateVon = dre.GetZephirDate("dateVon");
							fz.DateBis = dre.GetZephirDate("dateBis");
							if (dre.GetZephirDate("timeVon") != null) fz.UhrzeitVon = dre.GetZephirDate("timeVon");
							if (dre.GetZephirDate("timeBis") != null) fz.UhrzeitBis = dre.GetZephirDate("timeBis");
							fz.Bemerkungen = (string)dre["aBemerkungen"];
							fz.Telefon = (string)dre["aTelefon"];
							fz.Buchungsjahr = dre.GetInt16("Buchungsjahr");
							fz.Gebucht = dre.GetBoolean("bGebucht");
							fz.isnew = true;
							fz.modified = true;
							fz.Adresse = new Anschrift((int)dre["AnschriftID"]);
							//ggf. Daten von Fehlzeitart übernehmen
							fz.FArt = new Fehlzeitart();								
							fz.FArt.fehlzeitartID = DB_Connection.DBToInt(dre["FArtID"]);
							fz.FArt.Name = (string)dre["FAname"];
							fz.FArt.Bemerkungen = (string)dre["FAbemerkungen"];
							fz.FArt.Entschuldigt = dre.GetBoolean("FAentschuldigt");
							fz.FArt.Bezahlt = dre.GetBoolean("FAbezahlt");
							fz.Fehlzeitart = fz.FArt.Name;
							// In reference mode the first row fills the reference and ends the
							// method with null; reaching the throw below means the ID matched no
							// row.
							if(referenz != null) return null;
							fzeitenliste.Add(fz);
						}
						if(referenz != null) throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
				}
				catch(Exception)
				{
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten."));
				}
			}while( IDs.Count > start );
			return fzeitenliste;
		}
		
		/// <summary>
		/// Creates a new absence and inserts its row immediately, so an ID exists before any field
		/// is set.
		/// </summary>
		public Fehlzeit (Personal pers)
		{			
			personal = pers;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			Adresse = new WindowsControlLibrary.AnschriftControls.Anschrift();
			// The booking year is two past the employee's current closing year when
			// LetzterJahresabschluss returns 0, and one past it otherwise.
			if (Jahresabschluss.LetzterJahresabschluss(  ) == 0)
			{
				Buchungsjahr = personal.AktAbschlussJahr + 2;
			}
			else
			{
				Buchungsjahr = personal.AktAbschlussJahr + 1;
			}
			InsertNew();
		}
		public int FehlzeitID
		{
			get {return fehlzeitID;}
		}
		public bool IsNew
		{
			get {return isnew;}
		}
		public bool Modified
		{
			get {return modified;}
		}
		public bool Deleted
		{
			get {return deleted;}
		}
		public int FehlzeitDauerTage
		{
			get
			{
				if(DateVon==null || DateBis==null) {return 0;}			
				// Working days come from the business calendar for this employee; the result is 0
				// if either date is missing.
				return Betriebskalendar.AnzahlArbeitstageImZeitraum(DateVon.Date, DateBis.Date, personal.ID);
			}
		}
		public TimeSpan FehlzeitDauerStunden
		{
			get
			{
				// Midnight counts as no time entered, so 08:00 to 12:30 gives 4:30, but 00:00 to
				// 06:00 gives zero.
				if ( UhrzeitVon == null || UhrzeitBis == null || UhrzeitVon.Date.TimeOfDay == TimeSpan.Zero || UhrzeitBis.Date.TimeOfDay == TimeSpan.Zero )
					return TimeSpan.Zero;
				return UhrzeitBis.Date-UhrzeitVon.Date;
			}
		}
		private void InsertNew()
		{		
			try 
			{
				dbConn.BeginTransaction();
				fehlzeitID = dbConn.NextAvailableID("Fehlzeit", "FehlzeitID");
				// The new row holds only the key, employee, address, booking year and type ID 0;
				// Save writes everything else.
				dbConn.InsertValues("Fehlzeit",
					new Parameter("FehlzeitID", fehlzeitID),						
					new Parameter("FArtID", 0),
					new Parameter("PersID", personal.ID),
					new Parameter("AnschriftID", Adresse.AnschriftID),
					new Parameter("Buchungsjahr", Buchungsjahr)
					);							
				modified = true;
				isnew = true;
				dbConn.Commit();
			}
			catch (Exception e)
			{					
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
				throw;
			}
		}		
		public void Save()
		{			
			try
			{
				dbConn.BeginTransaction();
				Adresse.Save();
				// If no type has this name, int.Parse fails, the transaction is rolled back and
				// the update is skipped.
				int FArtId = int.Parse(dbConn.gettext("select FArtID from Fehlzeitarten where aName=?", new Parameter("aName", Fehlzeitart)));				

				dbConn.UpdateValues ("Fehlzeit", "FehlzeitID="+fehlzeitID, 					
					new Parameter("FArtID", FArtId),											
					new Parameter("PersID", DB_Connection.IntToDB(personal.ID)),															
					new Parameter("dateVon", DateVon),
					new Parameter("dateBis", DateBis),
					new Parameter("timeVon", UhrzeitVon),
					new Parameter("timeBis", UhrzeitBis),
					new Parameter("aBemerkungen", Bemerkungen),					
					new Parameter("aTelefon", Telefon),
					new Parameter("bGebucht", Gebucht)
					);
				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch(Exception e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}
		}
		public void Delete()
		{				
			// The row is removed at once; the flags only mark the instance afterwards.
			dbConn.nonquery("delete from Fehlzeit where FehlzeitID=" + fehlzeitID);
			isnew = true;
			deleted = true;
		}

		/// <summary>
		/// Removes the range von..bis from this absence. For an absence from the 1st to the 10th,
		/// splitting out the 4th to the 6th shortens it to the 1st–3rd and adds a copy for the
		/// 7th–10th. A range covering the start moves the start past bis, one covering the end
		/// moves the end before von, and one covering everything deletes the record.
		/// </summary>
		public void SplitFehlzeit(ZephirDate von, ZephirDate bis)
		{			
			// This check can move DateVon first, so the covering test below compares against the
			// new start.
			if(bis >= DateVon && bis < DateBis && von <= DateVon)
				DateVon = new ZephirDate(bis.Date.AddDays(1));
			if(von <= DateVon && bis >= DateBis)
			{
				Delete();
				return;
			}
			if(von <= DateBis && von > DateVon && bis >= DateBis)
				DateBis = new ZephirDate(von.Date.AddDays(-1));
			if(von > DateVon && bis < DateBis)
			{					
				// The copy gets its own row from the constructor before its fields are set and
				// saved.
				Fehlzeit neu = new Fehlzeit(this.personal);
					neu.DateVon = this.DateVon;
					neu.DateBis = this.DateBis;
				neu.Adresse.Übernehmen(Adresse);
					neu.Bemerkungen = this.Bemerkungen;
					neu.UhrzeitVon = this.UhrzeitVon;
					neu.UhrzeitBis = this.UhrzeitBis;
					neu.Telefon = this.Telefon;					
					neu.Fehlzeitart = this.Fehlzeitart;

				this.DateBis = new ZephirDate(von.Date.AddDays(-1));
				neu.DateVon = new ZephirDate(bis.Date.AddDays(1));
				neu.Save();					
			}
			// Reached in every case except deletion, so any trimmed dates are written.
			Save();				
		}
		public DateTime VonGesamt
		{
			get
			{
				// Returns DateTime's default value when no start date is set; the time part adds
				// only hours, minutes and seconds.
				if(DateVon==null) return new DateTime();
				DateTime ret = new DateTime(DateVon.Date.Year, DateVon.Date.Month, DateVon.Date.Day);
				if(UhrzeitVon != null)
					ret = ret.AddHours(UhrzeitVon.Date.Hour).AddMinutes(UhrzeitVon.Date.Minute).AddSeconds(UhrzeitVon.Date.Second);
				return ret;
			}
		}
		public DateTime BisGesamt
		{
			get
			{
				// The end time is added to the end date, or to the start date of an open absence.
				ZephirDate tag = DateBis!=null ? DateBis : DateVon;
				if(tag==null) return new DateTime();
				DateTime ret = new DateTime(tag.Date.Year, tag.Date.Month, tag.Date.Day);
				if(UhrzeitBis != null)
					ret = ret.AddHours(UhrzeitBis.Date.Hour).AddMinutes(UhrzeitBis.Date.Minute).AddSeconds(UhrzeitBis.Date.Second);
				return ret;
			}
		}
	}
}
