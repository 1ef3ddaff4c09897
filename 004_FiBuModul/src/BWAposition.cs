/*
 * Keeps one item of a tree of report positions stored in table BWAaufbau, whose place is given by
 * five group numbers where zero marks an unused level, and fills the report values for the whole
 * tree. Instances are created, loaded, renamed, saved or deleted, each write running in its own
 * transaction on the current user's connection, with row locking taken through a DataRowLocker.
 * The static BWA overloads compute fpWert1 and fpWert2 for every position from the posting tables,
 * then rebuild the per-account table kontenauswertung. WertErmitteln and VollBezeichnung read
 * those stored values and labels back along the group prefix of one item.
 */
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using AuswertungModul;

namespace FiBuModul
{
	/// <summary>
	/// An item's level is the count of its leading nonzero group numbers, so (3,2,0,0,0) is a
	/// level-2 child of (3,0,0,0,0), and every descendant shares the parent's nonzero prefix.
	/// </summary>
	public class BWAposition: IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Taken from User.Current in the insert constructor and from the given user in the load
		/// constructor; all queries of the instance run on it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Created only after the row exists and has an ID, so it stays null if the load or insert
		/// fails before that point.
		/// </summary>
		private DataRowLocker rowLocker;
		

		/// <summary>
		/// Change flags are kept in memory only; Save and Delete reset them after a successful
		/// commit.
		/// </summary>
		private bool modified = false;
		private bool isnew = false;
		private bool deleted = false;
		private int BWApositionID;// key
		private string bezeichnung;
		private int gruppeID1;
		private int gruppeID2;
		private int gruppeID3;
		private int gruppeID4;
		private int gruppeID5;
		private decimal wert1;
		private decimal wert2;
		public readonly decimal Umsatz;
		public readonly decimal UmsatzVergleich;
		public readonly ZephirDataTable Sachkonto;

		#region properties

		public string Bezeichnung
		{
			get{return bezeichnung;}
			set{bezeichnung=value;}
		}

		/// <summary>
		/// Prefixes the label with one ancestor's label, joined by the first separator, and returns
		/// the bare label for a level-1 item.
		/// </summary>
		public string VollBezeichnung
		
		{
			get
				{
				string voll=bezeichnung;
				// The parent lookup looks only at GruppeID1 to GruppeID3, so a level-4 or level-5
				// item gets its level-2 ancestor, e.g. (3,2,1,4,0) is prefixed with the label of
				// (3,2,0,0,0).
				if(GruppeID2!=0 || GruppeID3!=0 ||GruppeID4!=0 || GruppeID5!=0)
				{
					string a1=dbConn.gettext("SELECT aBezeichnung FROM bwaaufbau WHERE GruppeID1=" + GruppeID1 + " AND GruppeID2=" + (GruppeID3==0 ? 0 : GruppeID2) + " and GruppeID3=0 AND GruppeID4=0 AND GruppeID5=0");
					// A level-2 item would find itself here, so it takes its level-1 parent.
					voll=a1+" "+Separators[0]+ " "+voll;
					// Trim strips backslash and slash characters from both ends of the whole
					// joined string, not from the parts.
					voll=voll.Trim(Separators);
				}
				return voll;
				}
		}
	
		/// <summary>
		/// Primary key of the BWAaufbau row; it has no setter because it is set only by the insert
		/// or the load constructor.
		/// </summary>
		public	int ID{get{return BWApositionID;}}

		public int GruppeID1
		{
			get{return gruppeID1;}
			set{gruppeID1=value;}
		}

		public int GruppeID2
		{
			get{return gruppeID2;}
			set{gruppeID2=value;}
		}

		public int GruppeID3
		{
			get{return gruppeID3;}
			set{gruppeID3=value;}
		}
		
		public int GruppeID4
		{
			get{return gruppeID4;}
			set{gruppeID4=value;}
		}
		
		public int GruppeID5
		{
			get{return gruppeID5;}
			set{gruppeID5=value;}
		}
		
		/// <summary>
		/// Filled by the static BWA overloads for the first period range; Save writes it back as
		/// fpWert1.
		/// </summary>
		public decimal Wert1
		{
			get{return wert1;}
			set{wert1=value;}
		}

		public decimal Wert2
		{
			get{return wert2;}
			set{wert2=value;}
		}
		#endregion
		#region IDatensatz Member


		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
			set
			{
				this.isnew=value;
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
				return this.modified;
			}
		}

		/// <summary>
		/// The other setters never raise this flag, so callers have to call it themselves after
		/// editing properties.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Inserts a new row under the item rootID at the next level down, numbered one above the
		/// largest sibling number, with the given label.
		/// </summary>
		public BWAposition(int rootID,string bez)
		{
			try
			{
				dbConn = User.Current.Datenbankverbindung;
				// The parent is read, the sibling maximum is queried and the insert is done inside
				// this one transaction, so a failure leaves no row behind.
				dbConn.BeginTransaction();
				if(DatensatzToolkit.IsValidID(rootID))
				{
					// Loads the parent through the other constructor on User.Current, which throws
					// if rootID has no row.
					BWAposition root = new BWAposition(User.Current, rootID);
					// The deepest nonzero group of the parent decides the new level, e.g. parent
					// (2,3,0,0,0) whose children reach GruppeID3 = 4 yields (2,3,5,0,0).
					if(root.gruppeID4 != 0)
					{
						gruppeID1 = root.gruppeID1;
						gruppeID2 = root.gruppeID2 ;
						gruppeID3 = root.gruppeID3;
						gruppeID4 = root.gruppeID4;
						// A level-5 parent has no deeper level, so the new row becomes its sibling
						// with the next GruppeID5 number.
						gruppeID5 = root.MaxGruppeID5 + 1;
					}
					else if(root.gruppeID3 != 0)
					{
						gruppeID1 = root.gruppeID1;
						gruppeID2 = root.gruppeID2 ;
						gruppeID3 = root.gruppeID3;
						gruppeID4 = root.MaxGruppeID4 + 1;
						gruppeID5 = 0;
					}
					else if(root.gruppeID2 != 0)
					{
						gruppeID1 = root.gruppeID1;
						gruppeID2 = root.gruppeID2;
						gruppeID3 = root.MaxGruppeID3 + 1;
						gruppeID4 = 0;
						gruppeID5 = 0;
					}
					else if(root.gruppeID1 != 0)
					{
						gruppeID1 = root.gruppeID1;
						gruppeID2 = root.MaxGruppeID2 + 1;
						gruppeID3 = 0;
						gruppeID4 = 0;
						gruppeID5 = 0;
					}
					else 
					{
						// A parent with all group numbers zero, like an invalid rootID below,
						// gives a new level-1 item one above the highest GruppeID1 in the table.
						gruppeID1 = this.MaxGruppeID1 + 1;
						gruppeID2 = 0;
						gruppeID3 = 0;
						gruppeID4 = 0;
						gruppeID5 = 0;
					}	
				}
				else
				{
					gruppeID1 = this.MaxGruppeID1 + 1;
					gruppeID2 = 0;
					gruppeID3 = 0;
					gruppeID4 = 0;
					gruppeID5 = 0;
				}
	
				// Nummer is always stored as 0 here; the returned key becomes the ID used by the
				// locker below.
				BWApositionID = dbConn.InsertValues_ID("BWAaufbau",
					new Parameter("aBezeichnung", bez),
					new Parameter("GruppeID1",GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("GruppeID4", GruppeID4),
					new Parameter("GruppeID5", GruppeID5),
					new Parameter("Nummer",0)
					);
				rowLocker = CreateDataRowLocker();
				dbConn.Commit();
				// Flagged as new so that Reject removes the row again if the user cancels.
				isnew = true;
				modified = true;
			}
			catch(Exception e)
			{
				// Any error undoes the parent read and the insert before the exception is thrown
				// again.
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Reads the row with the given key right away, so a missing key makes construction fail.
		/// </summary>
		public BWAposition(User user, int BWApositionID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.BWApositionID = BWApositionID;
			Load();
		}

		

		/// <summary>
		/// Writes the label, GruppeID1 to GruppeID3 and both values in one UPDATE and clears both
		/// flags only after the commit.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("BWAaufbau","BWApositionID = " + BWApositionID,
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("GruppeID1",GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("fpWert1",Wert1),
					new Parameter("fpWert2",Wert2));
				dbConn.Commit();
				modified = false;
				isnew = false;
			}
			catch(ZephirDuplicateEntryException )
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("BWA-Positionsnummer schon vergeben!"));
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}

		}


		/// <summary>
		/// Removes the row and unlinks accounts pointing to it; for level-1 and level-2 items it
		/// first removes every row sharing their group prefix.
		/// </summary>
		public void Delete()
		{
			IList l = null;
			try
			{
				dbConn.BeginTransaction();
				// Level 2: the query also returns this row itself, so each descendant and the item
				// are handled in the same loop.
				if(this.gruppeID2!=0 && this.gruppeID3==0)
				{
					l = dbConn.getSingleColumn("select BWApositionID from BWAaufbau where gruppeID2 = " + this.gruppeID2 + " and gruppeID1 = " + this.gruppeID1);

					// Each key comes back as a string and is parsed before it is used in the
					// account update and the delete.
					foreach(string s in l)
					{
						// Accounts of the current chart of accounts that point to a removed row
						// get BWA 0, so no account keeps a link to a deleted position.
						dbConn.UpdateValues("Sachkonto","SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and BWA=" + int.Parse(s) ,
                            new Parameter("BWA",0));
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = " + int.Parse(s) );
					}
				}
				else if(this.gruppeID1!=0 && this.gruppeID2==0)
				{
					// Level 1: every row with this GruppeID1 is the item or one of its
					// descendants.
					l = dbConn.getSingleColumn("select BWApositionID from BWAaufbau where  gruppeID1 = " + this.gruppeID1);
					foreach(string s in l)
					{
						dbConn.UpdateValues("Sachkonto","SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and BWA=" + int.Parse(s) ,
                            new Parameter("BWA",0));
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = " + int.Parse(s) );
					}
				}
				// Runs for every level; unlike the loop above it does not restrict the account
				// update to the current chart of accounts.
				dbConn.UpdateValues("Sachkonto","BWA=" + this.BWApositionID,new Parameter("BWA",0));
				// For level-1 and level-2 items the row is already gone and this DELETE hits no
				// row; for deeper levels it is the only row removed.
				dbConn.nonquery("delete from BWAaufbau where BWApositionID = " + this.BWApositionID );
				dbConn.Commit();
	
				deleted = true;
				modified = false;
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
			finally
			{
				// Releases the row lock whether the delete succeeded or failed.
				LeaveEditmode();
			}
		}

		/// <summary>
		/// An item inserted by the constructor and never saved is deleted again; an existing item
		/// only loses its modified flag, and its fields keep their edited values in memory.
		/// </summary>
		public void Reject()
		{
			if(isnew)
				Delete();
			modified = false;
		}

		/// <summary>
		/// Reads the label, the five group numbers and both values; group numbers read as NULL
		/// become 0.
		/// </summary>
		void Load()
		{
			try
			{
				using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM BWAaufbau  WHERE BWApositionID = " + BWApositionID))
				{
					// A missing row raises an exception that the catch below replaces with the
					// general loading error, so both cases reach the caller with the same message.
					if(!dr.Read())
						throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID));
					Bezeichnung = dr.GetString("aBezeichnung");
					gruppeID1 = dr.GetNullsafeInt("gruppeID1");
					gruppeID2 = dr.GetNullsafeInt("gruppeID2");
					gruppeID3 = dr.GetNullsafeInt("gruppeID3");
					gruppeID4 = dr.GetNullsafeInt("gruppeID4");
					gruppeID5 = dr.GetNullsafeInt("gruppeID5");
					wert1 = dr.GetDecimal("fpWert1");
					wert2 = dr.GetDecimal("fpWert2");
				}	
				// The locker is rebuilt on each load, including the reload done by QueryEditmode.
				rowLocker = CreateDataRowLocker();
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der BWA-Position #{0}\" aufgetreten" , ID ));
			}
		}

		/// <summary>
		/// Writes the new label straight to the database outside any transaction and leaves the
		/// modified flag unchanged.
		/// </summary>
		public void Rename(string newlabel)
		{
			dbConn.UpdateValues("BWAaufbau","BWApositionID=" + this.BWApositionID,new Parameter("aBezeichnung",newlabel));
			this.Bezeichnung = newlabel;
		}

		/// <summary>
		/// The largest GruppeID1 in the whole table, or 0 when the table is empty and MAX yields
		/// NULL; the query is sent twice when a value exists.
		/// </summary>
		private int MaxGruppeID1
		{
			get
			{
				string sqlMax = "select max(gruppeID1) from BWAaufbau ";
				
				// A NULL result means no matching row, so the first child number becomes 0 + 1 =
				// 1.
				if (dbConn.gettext(sqlMax) == null)
				{
					return 0;
				}
				else 
				{
					return int.Parse(dbConn.gettext(sqlMax));	
				}
			}
		}

		/// <summary>
		/// The largest GruppeID2 among rows with this item's GruppeID1, e.g. with children (4,1)
		/// and (4,3) it returns 3 and the next child gets 4.
		/// </summary>
		private int MaxGruppeID2
		{
			get
			{
				string sqlMax="select max(gruppeID2) from BWAaufbau where gruppeID1 =" + this.gruppeID1;
					
				if (dbConn.gettext(sqlMax) == null)
				{
					return 0;
				}
				else 
				{
					return int.Parse(dbConn.gettext(sqlMax));	
				}
			}
		}

		/// <summary>
		/// Same pattern one level deeper, scoped to rows sharing this item's GruppeID1 and
		/// GruppeID2.
		/// </summary>
		private int MaxGruppeID3
		{
			get
			{
				string sqlMax = "select max(gruppeID3) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2;
					
				if (dbConn.gettext(sqlMax) == null)
				{
					return 0;
				}
				else 
				{
					return int.Parse(dbConn.gettext(sqlMax));	
				}
			}
		}

		/// <summary>
		/// Scoped to rows sharing GruppeID1 to GruppeID3 of this item.
		/// </summary>
		private int MaxGruppeID4
		{
			get
			{
				string sqlMax = "select max(gruppeID4) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2 + " and gruppeID3 =" + this.gruppeID3;
					
				if (dbConn.gettext(sqlMax) == null)
				{
					return 0;
				}
				else 
				{
					return int.Parse(dbConn.gettext(sqlMax));	
				}
			}
		}

		/// <summary>
		/// Scoped to rows sharing GruppeID1 to GruppeID4; the constructor reads it on a level-4 or
		/// level-5 parent.
		/// </summary>
		private int MaxGruppeID5
		{
			get
			{
				string sqlMax = "select max(gruppeID5) from BWAaufbau where  gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2 + " and gruppeID3 =" + this.gruppeID3 + " and gruppeID4 =" + this.gruppeID4;
					
				if (dbConn.gettext(sqlMax) == null)
				{
					return 0;
				}
				else 
				{
					return int.Parse(dbConn.gettext(sqlMax));	
				}
			}
		}

		#endregion

		#region IDatabaseRow Member

		/// <summary>
		/// Löst den Datenbanksperrmechanismus aus, um den Datensatz für den Editmodus freizumachen.
		/// </summary>
		/// <returns>Liefert true zurück wenn die Sperre erfolgreich ausgelöst wurde. Ansonsten 
		/// schlägt eine EditmodeFailedException oder DatabaseLibrary.OptimisticConcurrencyException fehl.
		/// Tritt kein Lockmechanismus in Aktion wird false zurück geliefert</returns>
		public bool QueryEditmode()
		{
			try
			{
				if(rowLocker.QueryEditmode())
				{
				    // Reloads after the lock is taken so that edits start from the stored state
				    // and not from a copy read before someone else saved.
				    Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException eme)
			{
				// The lock failure names the user who holds the row, taken from the exception.
				throw new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", eme.User.VollName));
			}	
		}

		/// <summary>
		/// Gibt den Datenbanklock des Datensatzes wieder frei (wenn vorhanden).
		/// </summary>
		public void LeaveEditmode()
		{

			// The null check covers an instance whose locker was never created.
			if(rowLocker!=null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// The lock is keyed on table BWAaufbau, column BWApositionID and this item's ID, always
		/// for User.Current rather than the user given to the load constructor.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
		    return new DataRowLocker(User.Current, "BWAaufbau", "BWApositionID", ID);
		}
		#endregion

		/// <summary>
		/// Sums credit minus debit over the posting lines whose account maps to this item in the
		/// current chart of accounts, for periods vonID to bisID inclusive.
		/// </summary>
		private decimal UmsatzLaden(int vonID, int bisID) 
		{
			string sql="select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  " +
				"from Buchungsvorgang bv  left join buchung b on b.buchungID = bv.buchungID left join "
				+ User.Current.table + " us on b.BearbeiterID = us.UserID  "+
				"left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  left join Sachkonto s on bv.Konto= s.Nummer  where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID + 
				" and bp.PeriodeID<=" + bisID;
			// Grouping by the single BWA value gives at most one row; gettext returns its one
			// value.
			sql = sql + " and s.BWA = " + ID + " group by s.BWA";

			// No postings give NULL, returned as 0.
			if (dbConn.gettext(sql) == null)
			{
				return 0;
			}
			else 
			{
				return decimal.Parse(dbConn.gettext(sql));	
			}
		}

		/// <summary>
		/// Same filter as UmsatzLaden but grouped by account, giving one row per account with its
		/// number, BWA link, label and sum as umsatz1.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden(int vonID, int bisID) 
		{
			string sql= 
				"select s.Nummer, s.bwa, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1 " +
				"from Buchungsvorgang bv  left join buchung b on b.buchungID = bv.buchungID left join "+ User.Current.table + 
				" us on b.BearbeiterID = us.UserID  left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  left join Sachkonto s on bv.Konto= s.Nummer  where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID + 
				" and bp.PeriodeID<=" + bisID;
			sql = sql + " and s.BWA = " + ID + " group by s.Nummer";

			ZephirDataTable table=new ZephirDataTable(dbConn,sql);

			return table;
		}


		/// <summary>
		/// Lists accounts of this item with postings in either period range, then fills umsatz1
		/// from the first range and umsatz2 from the second for each account.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden(int vonID, int bisID,int vvonID,int vbisID) 
		{
			string sqlSumme=
				"select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  " +
				"from Buchungsvorgang bv  left join buchung b on b.buchungID = bv.buchungID "+
				"left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  left join Sachkonto s on bv.Konto= s.Nummer "
				; 
			string sql="select s.Nummer, s.bwa, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1, " +
				"sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2 " +
				"from Buchungsvorgang bv  left join buchung b on b.buchungID = bv.buchungID left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  left join Sachkonto s on bv.Konto= s.Nummer " 
				+ " where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
				" and (bp.PeriodeID>=" + vonID + 
				" and bp.PeriodeID<=" + bisID+
				" or bp.PeriodeID>=" + vvonID + 
				" and bp.PeriodeID<=" + vbisID + ")";
			sql = sql + " and s.BWA = " + ID + " group by s.Nummer";

			ZephirDataTable table=new ZephirDataTable(dbConn,sql);

			// The grouped query sums both ranges together into both columns, so each row is
			// overwritten below with one query per range.
			table.First();
			while(!table.EOF)
			{
				
				sql=sqlSumme + " where s.Nummer = " + table.GetInt32("Nummer") + " and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					" and bp.PeriodeID>=" + vonID + 
					" and bp.PeriodeID<=" + bisID;

				// An account without postings in this range gets 0 instead of NULL.
				table["umsatz1"]=dbConn.gettext(sql)==null?0:decimal.Parse(dbConn.gettext(sql));

				sql=sqlSumme + " where s.Nummer = " + table.GetInt32("Nummer") + " and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					" and bp.PeriodeID>=" + vvonID + 
					" and bp.PeriodeID<=" + vbisID;

				table["umsatz2"]=dbConn.gettext(sql)==null?0:decimal.Parse(dbConn.gettext(sql));
				
				table.Next();
			}
			return table;
		}


		/// <summary>
		/// Sums fpWert1 over the item's subtree. A level-5 item returns its own value.
		/// A NULL sum is returned as 0.
		/// </summary>
		public decimal WertErmitteln()
		{
			// The prefix filter also matches the item's own row, so the sum includes its own
			// fpWert1 as well as every descendant's.
			if(GruppeID2==0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + GruppeID1);
			}
			else if(GruppeID3==0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + GruppeID1 + " and  GruppeID2 =" + GruppeID2);
			}
			else if(GruppeID4==0)
			{
				return  SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + GruppeID1 + " and  GruppeID2 =" + GruppeID2 + " and  GruppeID3 =" + GruppeID3);
			}
			else if(GruppeID5==0)
			{
				return SummeLaden("select sum(fpWert1) from bwaaufbau where GruppeID1 =" + GruppeID1 + " and  GruppeID2 =" + GruppeID2 + " and  GruppeID3 =" + GruppeID3 + " and  GruppeID4 =" + GruppeID4);
			}
			// A level-5 item has no descendants, so its in-memory value is returned without a
			// query.
			return wert1;
		}

		/// <summary>
		/// Returns the single value of the query, or 0 when the result is NULL, such as a sum over
		/// no rows.
		/// </summary>
		private decimal SummeLaden(string sql)
		{
			string summe = dbConn.gettext(sql);
			return summe == null ? 0 : decimal.Parse(summe);
		}


		/// <summary>
		/// Returns every position sorted by its five group numbers; zero sorts first, so each
		/// parent comes just before its subtree, e.g. (1,0,0,0,0), (1,1,0,0,0), (1,1,1,0,0),
		/// (1,2,0,0,0).
		/// </summary>
		public static  ZephirDataTable BWA()
		{
			ZephirDataTable table = new ZephirDataTable(User.Current.Datenbankverbindung,
				"BWAaufbau",
				"SELECT * FROM BWAaufbau  ORDER BY " + 
                " gruppeID1, gruppeID2, gruppeID3, gruppeID4, gruppeID5",
				null,
				"BWApositionID");

			return table;
		}


		/// <summary>
		/// The first entry joins labels in VollBezeichnung; both are stripped from the ends of the
		/// joined path.
		/// </summary>
		public static readonly char[] Separators={'\\','/'};

		/// <summary>
		/// Fills fpWert1 for periods vonID to bisID and fpWert2 for vvonID to vbisID on every
		/// position, then rebuilds kontenauswertung with one row per mapped account and both sums,
		/// all in one transaction.
		/// </summary>
		public static void BWA(int vonID, int bisID, int vvonID, int vbisID, AuswertungsBereich bereich, Kostenstelle kst, bool jahresauswertung)
		{
			#region Initialisierung;

			try
			{
				// Every statement below runs in this transaction, so a failure rolls back the
				// position values and the account table together.
				User.Current.Datenbankverbindung.BeginTransaction();
				//Wert1
				string sqlUpdate=
				@"UPDATE bwaaufbau 
				set fpwert1=
				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID 
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  
				left join Sachkonto s on bv.Konto= s.Nummer  
				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
				" and bp.PeriodeID>=" + vonID + 
				" and bp.PeriodeID<=" + bisID;
					
				// Journal keeps only bookings with eStapelKennzeichen 1, Stapel only those with 0,
				// any other range adds no filter; the same chain is repeated for each statement
				// below and must be changed in step.
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlUpdate = sqlUpdate + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlUpdate = sqlUpdate + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlUpdate = sqlUpdate + "";
				}

				if(kst!=null)
				{
					sqlUpdate=sqlUpdate + " and bv.KostenstelleID = " + kst.ID;
				}

				// Without a year-end evaluation, bookings with eHerkunft 4 are left out.
				if(jahresauswertung==false)
				{
					sqlUpdate=sqlUpdate + " and b.eHerkunft <>4";
				}

				// The subquery is correlated with the outer row through bwapositionid, so each
				// position receives only the postings of accounts linked to it, and positions
				// without such postings get NULL.
				sqlUpdate = sqlUpdate + " and s.BWA = bwapositionid group by s.BWA)";

				
				//Wert2
				string sqlUpdate2=
					@"UPDATE bwaaufbau 
				set fpwert2=
				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID 
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  
				left join Sachkonto s on bv.Konto= s.Nummer  
				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					" and bp.PeriodeID>=" + vvonID + 
					" and bp.PeriodeID<=" + vbisID;
					
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlUpdate2 = sqlUpdate2 + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlUpdate2 = sqlUpdate2 + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlUpdate2 = sqlUpdate2 + "";
				}

				if(kst!=null)
				{
					sqlUpdate2=sqlUpdate2 + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					sqlUpdate2=sqlUpdate2 + " and b.eHerkunft <>4";
				}
				sqlUpdate2 = sqlUpdate2 + " and s.BWA = bwapositionid group by s.BWA)";

				// Both updates touch every row of BWAaufbau, so values from an earlier run are
				// always replaced.
				User.Current.Datenbankverbindung.nonquery(sqlUpdate);
				User.Current.Datenbankverbindung.nonquery(sqlUpdate2);
				#endregion
				#region Sachkonten

				// The account table is emptied first so that only accounts of this run remain.
				User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");

				// Inserts each account with postings in either range; the sums are set by the two
				// updates afterwards.
				string sqlInsertSk=
					@"INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung) 
				select s.bwa, s.Nummer, s.aBezeichnung
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto= s.Nummer 
				where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID+
					" and (bp.PeriodeID>=" + vonID + 
					" and bp.PeriodeID<=" + bisID +
					" or bp.PeriodeID>=" + vvonID + 
					" and bp.PeriodeID<=" + vbisID + ")";
					
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlInsertSk = sqlInsertSk + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlInsertSk = sqlInsertSk + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlInsertSk = sqlInsertSk + "";
				}

				if(kst!=null)
				{
					sqlInsertSk=sqlInsertSk + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					sqlInsertSk=sqlInsertSk + " and b.eHerkunft <>4";
				}

				// Accounts with BWA 0 belong to no position and are left out; grouping by account
				// number gives one row per account.
				sqlInsertSk = sqlInsertSk + " and s.bwa >0 group by s.Nummer";
				User.Current.Datenbankverbindung.nonquery(sqlInsertSk);

				#region Initialisierung

				//Wert1
				string sqlUpdateSk=
				@"UPDATE kontenauswertung k
				set fpwert1=
				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto= s.Nummer 
				where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID+
				" and bp.PeriodeID>=" + vonID + 
				" and bp.PeriodeID<=" + bisID;
					
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlUpdateSk = sqlUpdateSk + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlUpdateSk = sqlUpdateSk + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlUpdateSk = sqlUpdateSk + "";
				}

				if(kst!=null)
				{
					sqlUpdateSk=sqlUpdateSk + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					sqlUpdateSk=sqlUpdateSk + " and b.eHerkunft <>4";
				}
				// Each account row gets only its own postings, matched on both the account number
				// and the position it is linked to.
				sqlUpdateSk = sqlUpdateSk + " and s.bwa = k.positionid and s.Nummer = k.nummer and s.bwa >0 group by s.Nummer)";
										
				//Wert2
				string sqlUpdateSk2=
					@"UPDATE kontenauswertung k
				set fpwert2 = 
				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto= s.Nummer 
				where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID+
					" and bp.PeriodeID>=" + vvonID + 
					" and bp.PeriodeID<=" + vbisID;
					
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlUpdateSk2 = sqlUpdateSk2 + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlUpdateSk2 = sqlUpdateSk2 + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlUpdateSk2 = sqlUpdateSk2 + "";
				}

				if(kst!=null)
				{
					sqlUpdateSk2=sqlUpdateSk2 + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					sqlUpdateSk2=sqlUpdateSk2 + " and b.eHerkunft <>4";
				}
				sqlUpdateSk2 = sqlUpdateSk2 + " and s.bwa = k.positionid and s.Nummer = k.nummer and s.bwa >0 group by s.Nummer)";

				// Must run after the insert above, because they update only rows already in
				// kontenauswertung.
				User.Current.Datenbankverbindung.nonquery(sqlUpdateSk);
				User.Current.Datenbankverbindung.nonquery(sqlUpdateSk2);

				#endregion

				#endregion
				

				// Commits all values at once; until then other connections do not see the changed
				// values.
				User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception e)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw e;
			}

		}

		/// <summary>
		/// Single-range form: fills fpWert1 for periods vonID to bisID, sets fpWert2 to 0 on every
		/// position and rebuilds kontenauswertung with the per-account sums inserted directly.
		/// </summary>
		public static void BWA(int vonID, int bisID, AuswertungsBereich bereich, Kostenstelle kst, bool jahresauswertung)
		{
			#region Initialisierung;

			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				string s80=
					@"UPDATE bwaaufbau 
				set fpwert1=
				(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID 
				left join " + User.Current.table + @" us on b.BearbeiterID = us.UserID  
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  
				left join Sachkonto s on bv.Konto= s.Nummer  
				where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID+
					" and bp.PeriodeID>=" + vonID + 
					" and bp.PeriodeID<=" + bisID;
					
				if(bereich==AuswertungsBereich.Journal)
				{
					s80 = s80 + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					s80 = s80 + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					s80 = s80 + "";
				}

				if(kst!=null)
				{
					s80=s80 + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					s80=s80 + " and b.eHerkunft <>4";
				}

				// fpwert2 is set to 0 in the same statement so that a value from an earlier
				// two-range run does not remain.
				s80 = s80 + " and s.BWA = bwapositionid group by s.BWA), fpwert2 = 0";
				User.Current.Datenbankverbindung.nonquery(s80);
				// Emptied after the position update and before the insert, inside the same
				// transaction.
				User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung");
                 
				#endregion
				#region Sachkonten


				// Unlike the two-range overload, the sum is computed in the insert itself, so no
				// update follows.
				string sqlInsertSk=
					@"INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung, fpwert1) 
				select s.bwa, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)
				from Buchungsvorgang bv 
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto= s.Nummer 
				where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID+
					" and bp.PeriodeID>=" + vonID + 
					" and bp.PeriodeID<=" + bisID;
					
				if(bereich==AuswertungsBereich.Journal)
				{
					sqlInsertSk = sqlInsertSk + " and b.eStapelKennzeichen = 1";
				}
				else if(bereich==AuswertungsBereich.Stapel)
				{
					sqlInsertSk = sqlInsertSk + " and b.eStapelKennzeichen = 0";
				}
				else
				{
					sqlInsertSk = sqlInsertSk + "";
				}

				if(kst!=null)
				{
					sqlInsertSk=sqlInsertSk + " and bv.KostenstelleID = " + kst.ID;
				}

				if(jahresauswertung==false)
				{
					sqlInsertSk=sqlInsertSk + " and b.eHerkunft <>4";
				}

				// Only accounts linked to a position are kept, one row per account number.
				sqlInsertSk = sqlInsertSk + " and s.bwa >0 group by s.Nummer";
				User.Current.Datenbankverbindung.nonquery(sqlInsertSk);

				#endregion

				User.Current.Datenbankverbindung.Commit();

			}

			catch(Exception e)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw e;
			}

		}

		/// <summary>
		/// Returns the joined label path of the position with key pk, or an empty string for an
		/// invalid key; a valid key without a row makes the load throw.
		/// </summary>
		public static string FullPath(User user, int pk)
		{
			if(!DatensatzToolkit.IsValidID(pk))
				return "";
			BWAposition BWApos = new BWAposition(user,pk) ;
			return BWApos.VollBezeichnung;
		}

	}
}
