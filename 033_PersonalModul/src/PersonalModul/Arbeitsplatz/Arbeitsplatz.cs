/*
 * Represents one workplace row of the arbeitsplaetze table, with multilingual texts held as ZJson
 * values in the current user's language. A new record gets its database row right away: InsertNew
 * takes the next free number, inserts the row and takes the edit lock, and Save later writes all
 * columns. A record built from an ID loads its row instead. Edits are guarded by a DataRowLocker
 * through QueryEditmode, LeaveEditmode and Reject. Static helpers find a record by number, and
 * Verfügbar checks for assignments whose dates overlap a given period, writing a description of a
 * clash into the static Mitarbeiter field.
 */
using WindowsControlLibrary;
using System;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using Betriebskalender.SchichtModell;

using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitsplatz
{
	/// <summary>
	/// Beschreibung für Arbeitsplatz.
	/// </summary>
	public class Arbeitsplatz :	ILockableDatensatz,IDatabaseRow
	{

		#region Member
		/// <summary>
		/// deleted, isnew and modified are the state flags reported through the ILockableDatensatz
		/// members.
		/// </summary>
		private bool deleted;
		private bool isnew;
		private bool modified;

		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbConn;
		/// <summary>
		/// Replaced on every Load, so each reload gets a fresh locker for the same row.
		/// </summary>
		private DataRowLocker rowLocker;

		private int arbeitsplatzID;
		/// <summary>
		/// Set only through the Bereich property; Save writes this object, not bereicheID.
		/// </summary>
		private PersonalModul.Unternehmensstruktur.Bereich bereich;
		/// <summary>
		/// Read from the row; used by the Bereich getter when no object has been assigned.
		/// </summary>
		private int bereicheID;
		private bool mehrfachBelegbar;

		private ZJson zjBezeichnung;
		private ZJson zjBemerkung;
		private ZJson zjMatchCode;
		private ZJson zjRaum;
		private int nummer;
		private ArbeitsplatzStatus status;

		#endregion
		/// <summary>
		/// Description of the last clashing assignment found by Verfügbar. It is shared by all
		/// instances and is not cleared when no clash is found.
		/// </summary>
		public static  String Mitarbeiter;

		#region public properties

		public string MatchCode
		{
			get
			{
				return this.zjMatchCode.GetString();
			}

			set
			{
				this.zjMatchCode.SetString(value);
			}
		}

		public string Bemerkung
		{
			get
			{
				return this.zjBemerkung.GetString();
			}
			set
			{
				this.zjBemerkung.SetString(value);
			}
		}
	

		public string Bezeichnung
		{
			get
			{
				return zjBezeichnung.GetString();
			}
			set
			{
				zjBezeichnung.SetString(value);
			}
		}

		/// <summary>
		/// A new record gets the highest existing number plus one. Save turns a duplicate number
		/// into an ApplicationException.
		/// </summary>
		public int Nummer
		{
			get
			{
				return nummer;
			}
			set
			{
				nummer=value;
			}
		}

		public string Raum
		{
			get
			{
				return this.zjRaum.GetString();
			}
			set
			{
				zjRaum.SetString(value);
			}
		}

		public ArbeitsplatzStatus Status
		{
			get
			{
				return(this.status);
			}
			set
			{
				this.status=value;
			}
		}
		#endregion

		#region private methods // init
		/// <summary>
		/// The row is inserted at once, so an unsaved record already exists in the table; isnew
		/// makes Reject delete it again.
		/// </summary>
		public Arbeitsplatz()
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			ISOcode isocode=User.Current.ISO639_2B;
			
			this.zjBezeichnung=new ZJson(isocode);
			this.zjBemerkung=new ZJson(isocode);
			this.zjMatchCode=new ZJson(isocode);
			this.zjRaum=new ZJson(isocode);
			isnew=true;
			modified=true;
			this.InsertNew();
		}
		/// <summary>
		/// Throws ZephirRecordNotFoundException when no row has this ID.
		/// </summary>
		public Arbeitsplatz(int id)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			this.arbeitsplatzID=id;
			this.Load(id);	
		}
		/// <summary>
		/// Copies a record into a new row with its own number. InsertNew runs first because its
		/// QueryEditmode reloads the fresh row and would overwrite any fields copied earlier. Only
		/// bereicheID is copied, not an assigned Bereich object.
		/// </summary>
		public Arbeitsplatz(Arbeitsplatz ap)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			this.InsertNew();
			this.zjBezeichnung=ap.zjBezeichnung.Clone();
			this.zjBemerkung=ap.zjBemerkung.Clone();
			this.zjMatchCode=ap.zjMatchCode.Clone();
			this.zjRaum=ap.zjRaum.Clone();
			this.bereicheID=ap.bereicheID;
			this.status=ap.status;
			this.mehrfachBelegbar=ap.mehrfachBelegbar;
			isnew=true;
			modified=true;
		}
		private void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();
				// Casting gives numeric order, so stored numbers 9 and 10 yield 11, not the result
				// of a text comparison.
				object max=dbConn.getScalar("SELECT MAX(CAST(Nummer AS UNSIGNED)) FROM arbeitsplaetze");
				// When the scalar comes back null the numbering starts at 1.
				this.nummer=max!=null?Convert.ToInt32(max)+1:1;
				this.arbeitsplatzID=dbConn.InsertValues_ID("arbeitsplaetze",
									new Parameter("Nummer",this.nummer));

				// The locker needs the new arbeitsplatzID, so it is created after the insert and
				// before the lock is taken.
				rowLocker=this.CreateRowVersionInfo();
				this.QueryEditmode();
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				// Any failure undoes the insert and number reservation and is rethrown as
				// ApplicationException with the original message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}

		}

		/// <summary>
		/// Each text column is parsed as ZJson for the current user's language. The locker is
		/// rebuilt after the reader is closed.
		/// </summary>
		private  void Load(int id)
		{
			using(IDataReaderEx row=dbConn.getResultReaderEx("SELECT *"+
														" FROM arbeitsplaetze"+
														" WHERE ArbeitsplatzID="+id.ToString(),
														new Parameter[0]))
			{
				if(!row.Read())
					throw(new ZephirRecordNotFoundException(Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!")));
				ISOcode iso=User.Current.ISO639_2B;
				this.nummer=row.GetInt32("Nummer");
				this.zjBezeichnung=new ZJson(iso,row.GetString("aBezeichnung"));
				this.zjBemerkung=new ZJson(iso,row.GetString("aBemerkung"));
				this.zjMatchCode=new ZJson(iso,row.GetString("aMatchCode"));
				this.zjRaum=new ZJson(iso,row.GetString("aRaum"));
				// A NULL area is read through the null-safe getter, and the Bereich getter treats
				// 0 as no area.
				this.bereicheID=row.GetNullsafeInt("BereicheID");
				this.status=ArbeitsplatzStatus.GetByID(row.GetInt32("eStatus"));
				this.mehrfachBelegbar=row.GetBoolean("bMehrfachBelegbar");
			}
			rowLocker=this.CreateRowVersionInfo();
		}


		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Belegt is stored as Frei, so occupancy never reaches the table. For example, a
				// Belegt record is saved as Frei while its in-memory status stays Belegt.
				ArbeitsplatzStatus arbstatus=
					this.status==ArbeitsplatzStatus.Belegt?ArbeitsplatzStatus.Frei:status;

				this.dbConn.UpdateValues("Arbeitsplaetze",
										 "ArbeitsplatzID = "+ this.arbeitsplatzID.ToString(),
										 new Parameter("Nummer",this.Nummer),
										 new Parameter("aBezeichnung",this.zjBezeichnung.JSON),
										 new Parameter("aBemerkung",this.zjBemerkung.JSON),
										 new Parameter("aMatchCode",this.zjMatchCode.JSON),
										 new Parameter("aRaum",this.zjRaum.JSON),
										 new Parameter("eStatus",arbstatus),
										new Parameter("BereicheID",this.bereich),
										new Parameter("bMehrfachBelegbar",mehrfachBelegbar));

				// Records the change on the row lock after the update and before the commit.
				this.rowLocker.Modify();
				dbConn.Commit();
				this.isnew=false;
				this.modified=false;
			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw(new ApplicationException(Sprachtools.Translate("Die Arbeitsplatznummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!")));
			}
			catch(ZephirIllegalOperationException ex)
			{
				dbConn.Rollback();
				throw(new ApplicationException(ex.Message));
			}

		}
		public void Delete()
		{
			// Throws ApplicationException if another user holds the row, and it runs before the
			// transaction starts.
			this.QueryEditmode();

			try
			{
				dbConn.BeginTransaction();
				dbConn.DeleteRow("arbeitsplaetze","ArbeitsplatzID="+this.ID.ToString());
				dbConn.Commit();
				this.deleted=true;
				this.isnew=false;
				this.modified=false;
			}
			catch(ZephirDuplicateEntryException ex)
			{
				dbConn.Rollback();
				throw(new ApplicationException(ex.Message));
			}
		}
		#endregion
		#region public methods
		/// <summary>
		/// Returns the permanent staff whose shift-model history points at this workplace, sorted
		/// by surname.
		/// </summary>
		public DatabaseLibrary.ZephirDataTable GetPersonalZuordnung()
		{
			return(new DatabaseLibrary.ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
				"SELECT Personal.aName, Personal.aVName, Personal.Nummer, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID FROM SchichtModellHistorySet JOIN Personal ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID WHERE ArbeitsplatzID="+ID.ToString()+" ORDER BY Personal.aName"	));
		}
		/// <summary>
		/// Same as GetPersonalZuordnung, but for temporary workers.
		/// </summary>
		public DatabaseLibrary.ZephirDataTable GetLeiharbeiterZuordnung()
		{
			return(new DatabaseLibrary.ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
				"SELECT Leiharbeiter.aName, Leiharbeiter.aVName, Leiharbeiter.Nummer, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID FROM SchichtModellHistorySet JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID WHERE  ArbeitsplatzID="+ID.ToString()+" order by Leiharbeiter.aName"));
		}

		/// <summary>
		/// Builds and returns the SQL text for the assets assigned to this workplace; the caller
		/// has to run it.
		/// </summary>
		public string GetAnlagegüterZuordnung()
		{															
		
			string sel= "  select aInventarNr, a.aBezeichnung, aKategorieName, l.aFirm1 as aHersteller, ap.aBezeichnung as aBez,   aNutzer, Nutzungsdauer, dateKaufdatum, fpEinkaufspreis, fpAnschaffungskosten, a.AnlagegutID" ;

			string form=
				" from Anlagegut a "+
				" left join kunden l on l.kundenID=a.lieferantID "+
				" left join AnlagenKategorien k on "+
				" a.KategorieID = k.KategorieID "+
				" left join Arbeitsplaetze ap on a.ArbeitsplatzID = ap.ArbeitsplatzID "+
				" where ap.ArbeitsplatzID =" +ID.ToString();



			return(sel+form);

		}

		#endregion
		#region interfaceimplementation ILockableDatensatz
		public int ID
		{
			get
			{
				return this.arbeitsplatzID;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public void SetModified()
		{
			this.modified=true;
		}

		private  DataRowLocker CreateRowVersionInfo()
		{
			return(new DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current,
									"arbeitsplaetze","ArbeitsplatzID",arbeitsplatzID));
		}

		/// <summary>
		/// When the lock is granted, the row is reloaded so that the in-memory values match the
		/// table. The result then comes from the fresh locker. If the lock is held by someone else,
		/// the exception is rethrown as ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(this.rowLocker.QueryEditmode())
				{
					this.Load(this.ID);
					// Load makes a new locker: it takes over the lock this user holds now.
					return this.rowLocker.QueryEditmode();
				}
				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw(new ApplicationException(Sprachtools.Translate("Der Arbeitsplatz kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",new Object[]{ex.User.VollName})));
			}
		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return this.rowLocker.Editiermodus;
			}
		}

		/// <summary>
		/// A never-saved record has its inserted row deleted. Otherwise only the lock is released
		/// and modified is cleared; the field values are not restored.
		/// </summary>
		public void Reject()
		{
			if(isnew)
				Delete();
			else
			{
				this.LeaveEditmode();
				this.modified=false;
			}
		}

		#endregion
		#region Properties
		public PersonalModul.Unternehmensstruktur.Bereich Bereich
		{
			get
			{
				// An assigned object wins. Otherwise a new Bereich is built from bereicheID on
				// every call, and an ID of 0 gives null.
				if(this.bereich!=null)
					return (bereich);
				else if(this.bereicheID!=0)
					return(new Unternehmensstruktur.Bereich(this.bereicheID));
				else
					return (null);
			}
			set
			{
				this.bereich=value;
			}
		}

		public bool MehrfachBelegbar
		{
			get
			{
				return(this.mehrfachBelegbar);
			}
			set
			{
				this.mehrfachBelegbar=value;
			}
		}
		#endregion
		#region static methods
		public static Arbeitsplatz Load(string  nummer)
		{

			// Resolves the number to an ID with a parameterised query, then loads the record
			// through the ID constructor.
			return(new Arbeitsplatz(Convert.ToInt32(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT ArbeitsplatzID FROM arbeitsplaetze WHERE Nummer=?", new Parameter("Nummer",nummer)))));
		}
		/// <summary>
		/// Returns false when any assignment of apl overlaps the period from von to bis, where a
		/// null end means open-ended. Permanent staff are checked first and temporary workers
		/// second. SMHS, when given, is left out so that the assignment being edited does not clash
		/// with itself.
		/// </summary>
		public static bool Verfügbar(ZephirDate von,ZephirDate bis,  Arbeitsplatz apl, SchichtModellHistorySet SMHS ){

			bool ret =true ;

			string sel=
				"SELECT  TRIM(" +
				"CONCAT(Personal.aVName,' ',Personal.aName)" +
				") AS Mitarbeiter,SchichtModellHistorySet.*"  +
				"  FROM arbeitsplaetze "+


				"  LEFT JOIN schichtmodellhistoryset  " +
				"  ON Arbeitsplaetze.ArbeitsplatzID= " +
				"  SchichtModellHistorySet.ArbeitsplatzID  " +
				"  JOIN Personal " +
				"  ON Personal.SchichtModellSetID=" +
				"  SchichtModellHistorySet.SchichtModellSetID " ;

			string where=
				" WHERE " +
				"  Arbeitsplaetze.ArbeitsplatzID=" + apl.ID.ToString() ;


			// The exclusion clause sits in where, so the temporary-worker query reuses it as well.
			if(SMHS!=null)
			{
				where=where+" and SchichtModellHistorySet.SchichtModellHistorySetID"+
				" <> "+SMHS.SchichtModellHistorySetID.ToString();
			}

			DatabaseLibrary.ZephirDataTable zdt=
				new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
				sel+where);
					
			if(zdt.RowCount>0)
			{
				zdt.First();

				DatabaseLibrary.ZephirDate prüfungsDatum =null;

				while (!zdt.EOF)
				{
					if(SMHS==null ||(SMHS!=null&& zdt.GetInt32("SchichtModellHistorySetID")!=SMHS.SchichtModellHistorySetID))
					{
						ZephirDate von1=zdt.GetZephirDate("Eintrittsdatum");
						ZephirDate bis1=zdt.GetZephirDate("Austrittsdatum");

						// Example: an existing assignment from 01.03 to 31.03 and a request from
						// 15.03 to 10.04 match von>=von1 && von<=bis1, so it is a clash. A request
						// from 01.01 to 28.02 matches none of the terms and the workplace stays
						// free. An open-ended existing assignment clashes whenever the request
						// ends on or after its start, or is itself open-ended.
						if((bis1==null && (bis>=von1||bis==null))||
							(von<=von1&&bis==null)|| 
							(von<=von1&&bis>=bis1)||
							(von>=von1&&(von<=bis1))||
							(bis>=von1
							&& bis<=bis1))
						{// der Anfang fällt in einen Zeitraum
							ret=false;
							// The first clash always writes Mitarbeiter. A later clash overwrites
							// it only when it starts on or after the previous clash's start, so
							// with rows in ascending start order the latest one wins.
							if(prüfungsDatum!=(ZephirDate)null && von1>=prüfungsDatum)
							{
								PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
									zdt.GetString("Mitarbeiter")
									+Sprachtools.Translate(" vom {0}" ,
									new Object[]{zdt.GetZephirDate("Eintrittsdatum").Date.ToShortDateString()})+" " ;

								if(zdt.GetZephirDate("Austrittsdatum")!=null)
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("bis zum {0}",
										new Object[]{zdt.GetZephirDate("Austrittsdatum").Date.ToShortDateString()});
								else
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("unbefristet");

							}
							else if(prüfungsDatum==(ZephirDate)null )
							{
								PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
									zdt.GetString("Mitarbeiter")
									+Sprachtools.Translate(" vom {0}" ,
									new Object[]{zdt.GetZephirDate("Eintrittsdatum").Date.ToShortDateString()})+" " ;

								if(zdt.GetZephirDate("Austrittsdatum")!=null)
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("bis zum {0}",
										new Object[]{zdt.GetZephirDate("Austrittsdatum").Date.ToShortDateString()});
								else
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("unbefristet");

							}
							// Remembers this clash's start so the next clash can be compared with
							// it.
							prüfungsDatum=von1;
						}
					
					}
					zdt.Next();
				}

			}


			// Second pass over temporary workers with the same where clause. Its prüfungsDatum
			// starts at null again, so its first clash always overwrites any text from the first
			// pass.
			sel=
				"SELECT  Concat(Leiharbeiter.avname ,' ',Leiharbeiter.aname) AS Mitarbeiter,"   +
				"SchichtModellHistorySet.*"  +
				"  FROM Arbeitsplaetze "+


				"  LEFT JOIN SchichtModellHistorySet  " +
				"  ON Arbeitsplaetze.ArbeitsplatzID= " +
				"  SchichtModellHistorySet.ArbeitsplatzID  " +
				"  JOIN Leiharbeiter" +
				"  ON Leiharbeiter.SchichtModellSetID=" +
				"  SchichtModellHistorySet.SchichtModellSetID " ;

	
			
			zdt=
				new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
				sel+where);
					
			if(zdt.RowCount>0)
			{
				zdt.First();
				ZephirDate prüfungsDatum =null;

				while (!zdt.EOF)
				{
					if(SMHS==null ||(SMHS!=null&&zdt.GetInt32("SchichtModellHistorySetID")!=SMHS.SchichtModellHistorySetID))
					{
						ZephirDate von1=zdt.GetZephirDate("Eintrittsdatum");
						ZephirDate bis1=zdt.GetZephirDate("Austrittsdatum");

						if((bis1==null && (bis>=von1||bis==null))||
							(von<=von1&&bis==null)|| 
							(von<=von1&&bis>=bis1)||
							(von>=von1&&(von<=bis1))||
							(bis>=von1
							&& bis<=bis1))
						{
							ret=false;
							if(prüfungsDatum!=(ZephirDate)null && von1>=prüfungsDatum)
							{
								PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
									zdt.GetString("Mitarbeiter")
									+Sprachtools.Translate("vom {0}" , 
									new Object[]{zdt.GetZephirDate("Eintrittsdatum").Date.ToShortDateString()}) +" " ;

								if(zdt.GetZephirDate("Austrittsdatum")!=null)
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("bis zum {0}",
										new Object[]{zdt.GetZephirDate("Austrittsdatum").Date.ToShortDateString()});
								else
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("unbefristet");

							}
							else if(prüfungsDatum==(ZephirDate)null)
							{
								PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
									zdt.GetString("Mitarbeiter")
									+Sprachtools.Translate(" vom {0}" ,
									new Object[]{zdt.GetZephirDate("Eintrittsdatum").Date.ToShortDateString()})+" " ;

								if(zdt.GetZephirDate("Austrittsdatum")!=null)
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("bis zum {0}",
										new Object[]{zdt.GetZephirDate("Austrittsdatum").Date.ToShortDateString()});
								else
									PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter=
										PersonalModul.Arbeitsplatz.Arbeitsplatz.Mitarbeiter+
										Sprachtools.Translate("unbefristet");

							}
							prüfungsDatum=von1;
						}
					
					}
					zdt.Next();
				}
			}


		return(ret) ;

		
		
		}
		#endregion

	
	}
}
