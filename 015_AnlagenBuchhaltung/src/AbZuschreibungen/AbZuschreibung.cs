/*
 * Represents one write-down or write-up on an asset, stored as a row of table AbZuschreibung. An
 * instance is either created new for an asset, dated with the database's current date, or loaded
 * by ID. Save inserts or updates the row inside a transaction, and Delete removes it after asking
 * for edit mode. Row locking goes through a DataRowLocker bound to the table, its key column and
 * the current ID. QueryEditmode reloads the row when the lock is granted, and Load moves the date
 * of a special depreciation to 31 December of its year.
 */
using System;
using System.Text;
using System.Data;
using DatabaseLibrary;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

using AnlagenBuchhaltung.AnlagenGüter;

namespace AnlagenBuchhaltung.AbZuschreibungen
{
	public class AbZuschreibung
	{
		#region Membervariablen
			
		/// <summary>
		/// Asset this record belongs to; its ID is written to column AnlagegutID on every save.
		/// </summary>
		private Anlagengut anlagengut;
		/// <summary>
		/// Booking date: the database's current date for a new record, and the value from
		/// DatumsKorrektur after Load.
		/// </summary>
		public ZephirDate dateAbZuschr;
		private AbZuschreibungsArt abZuschrArt;
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Lock and version helper for this row, created by RowVersionInfo on first access, by
		/// Load, or after the first insert once the key is known.
		/// </summary>
		private DataRowLocker rowVersionInfo;
		
		private bool deleted;
		private bool isnew;
		private bool modified;
		
		private decimal abZuschrBetrag;
		private decimal abZuschrSatz;
		/// <summary>
		/// Primary key; it stays 0 for a new record until Save stores the key returned by
		/// InsertValues_ID.
		/// </summary>
		private int abZuschreibungID;
		
		private string aAbZuschrGrund  = "";

		
		public static readonly char[] Separators = {'\\', '/', '.'};
		
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Starts a new record: isnew makes Save insert and makes QueryEditmode return false
		/// without locking. The user field is not set here.
		/// </summary>
		public AbZuschreibung(Anlagengut Gut)
		{
			dbConn = User.Current.Datenbankverbindung;
			
			abZuschreibungID = 0;
			anlagengut = Gut;				
			
			isnew = true;
			
			ZephirDate d1 = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
			dateAbZuschr = d1;
		}

		/// <summary>
		/// Loads an existing record; with ID 0 nothing is read and the fields keep their defaults,
		/// including isnew as false.
		/// </summary>
		public AbZuschreibung(int ID)
		{
			user   = User.Current;

			dbConn = User.Current.Datenbankverbindung;
			if (ID != 0)
			{
				Load(ID);
			}
		}
		#endregion
		#region Eigenschaften

		public DataRowLocker RowVersionInfo
		{
			get
			{
				// The locker is built lazily, so reading this property creates it with whatever ID
				// the record has at that moment.
				if (rowVersionInfo== null)
				{
					rowVersionInfo = CreateDataRowLocker();
				}
				return rowVersionInfo;
			}
		}
		
		public AbZuschreibungsArt AbZuschrArt
		{
			get
			{
				return abZuschrArt;
			}
			set
			{
				abZuschrArt = value;
			}
		}
		
		public ZephirDate AbZuschrDate
		{
			get
			{
				return dateAbZuschr;
			}
		}
		
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}
		
		
		
		public bool Editiermodus
		{
			get
			{
				// Reads the field rather than RowVersionInfo, so it needs the locker to exist
				// already from Load, Save or an earlier RowVersionInfo access.
				return rowVersionInfo.Editiermodus;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		

		public decimal AbZuschrBetrag
		{
			get
			{
				return abZuschrBetrag;
			}
			set
			{
				abZuschrBetrag = value;
			}
		}
		
		public decimal AbZuschrSatz
		{
			get
			{
				return abZuschrSatz;
			}
			set
			{
				abZuschrSatz = value;
			}
		}
		
		public int ID
		{
			get
			{
				return abZuschreibungID;
			}
		}

		public string AbZuschrGrund
		{
			get
			{
				return aAbZuschrGrund;
			}
			set
			{
				aAbZuschrGrund = value;
			}				
		}
		#endregion

		#region Methoden
		
		/// <summary>
		/// Builds a locker for table AbZuschreibung and column AbZuschreibungID with the current
		/// ID; it returns null only when there is no current user and the ID is 0.
		/// </summary>
		public DataRowLocker CreateDataRowLocker()
		{
			if (User.Current!= null || abZuschreibungID != 0)
			{
				return new DataRowLocker((User.Current), "AbZuschreibung","AbZuschreibungID" , abZuschreibungID);
			}
			return null;
		}
		
		/// <summary>
		/// Produces the same locker as CreateDataRowLocker; Load and Save use this one.
		/// </summary>
		public DataRowLocker CreateRowVersionInfo()
		{
			if (User.Current!= null || abZuschreibungID != 0)
			{
				return new DataRowLocker((User.Current), "AbZuschreibung","AbZuschreibungID" , abZuschreibungID);
			}
			return null;
		}
		public void Delete()
		{
			// Throws if another user holds the lock and reloads the row when the lock is granted;
			// its return value is not checked, so the delete runs either way.
			QueryEditmode();
			try
			{
				dbConn.nonquery(@"DELETE FROM AbZuschreibung WHERE AbZuschreibungID = " + this.ID.ToString());
				deleted = true;
			}
			catch (ApplicationException)
			{
				deleted = false;

				throw new ApplicationException(Sprachtools.Translate("Die Ab- oder " +
												"Zuschreibung kann nicht gelöscht werden"));
			}
		}

		public void LeaveEditmode()
		{
			// Goes through the property, so a locker is created first if none exists yet.
			this.RowVersionInfo.LeaveEditmode();
		}

		private void Load(int ID)
		{
			if (dbConn != null)
			{
				String sqlCmd = String.Format(@"SELECT * FROM AbZuschreibung WHERE AbZuschreibungID = {0}", ID);

				using (IDataReaderEx dr = dbConn.getResultReaderEx(sqlCmd))
				{
					// No matching row means the ID is unknown, and the caller gets a translated
					// ApplicationException.
					if (!dr.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Die Ab- oder Zuschreibung wurde nicht gefunden!"));
					}

					abZuschreibungID  = ID;
					anlagengut = new Anlagengut(dr.GetNullsafeInt("AnlagegutID"));
					this.AbZuschrArt   = AbZuschreibungsArt.GetByID(dr.GetInt32("AbZuschrArtID"));
					aAbZuschrGrund     = dr.GetString("aAbZuschrGrund");
					abZuschrBetrag     = dr.GetDecimal("fpBetrag");
					abZuschrSatz       = dr.GetDecimal("fpProzentsatz");

					// The stored date is corrected, so a special depreciation always comes back
					// dated 31 December.
					this.dateAbZuschr  = DatumsKorrektur(this.AbZuschrArt, dr.GetZephirDate("dateAbZuschreibung"));
				}
			}
			// Runs even when dbConn is null and nothing was read, so the locker always matches the
			// ID at this point.
			this.rowVersionInfo = CreateRowVersionInfo();
		}

		/// <summary>
		/// New records return false without locking. When the lock is granted, the row is reloaded
		/// so edits start from the stored values. A lock held by someone else becomes an
		/// ApplicationException that names that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (this.IsNew)
				{
					return false;
				}
				if (rowVersionInfo.QueryEditmode())
				{
					this.Load(this.ID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Ab- oder Zuschreibung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", 
																	new object[] {e.User.VollName}));
			}
		}
		
		public void Reject()
		{
			// Only the flags are reset; the field values keep whatever was set since the last
			// Load.
			this.modified = false;			
			this.isnew = false;
		}

		public void Save()
		{
			if (dbConn == null)
			{
				dbConn = User.Current.Datenbankverbindung;
			}
			try
			{
				// Insert and update share one transaction; any failure rolls back and is rethrown
				// as an ApplicationException carrying only the message.
				dbConn.BeginTransaction();
				if (IsNew)
				{
					abZuschreibungID = dbConn.InsertValues_ID("AbZuschreibung",
						                         new Parameter("AnlagegutID",    DB_Connection.NullsafeInt(anlagengut.ID)),
						                         new Parameter("AbZuschrArtID",  AbZuschrArt),
						                         new Parameter("fpBetrag",       abZuschrBetrag),
						                         new Parameter("fpProzentsatz",  abZuschrSatz),
						                         new Parameter("dateAbZuschreibung", this.dateAbZuschr),
						                         new Parameter("aAbZuschrGrund", this.aAbZuschrGrund)
						                     );					
				}
				else
				{
					dbConn.UpdateValues("AbZuschreibung", "AbZuschreibungID =" + this.ID.ToString(),
						new Parameter("AnlagegutID",    DB_Connection.NullsafeInt(anlagengut.ID)),
						new Parameter("AbZuschrArtID",  this.AbZuschrArt),
						new Parameter("fpBetrag",       abZuschrBetrag),
						new Parameter("fpProzentsatz",  abZuschrSatz),
						new Parameter("dateAbZuschreibung", this.dateAbZuschr),
						new Parameter("aAbZuschrGrund", this.aAbZuschrGrund)
						);
				}
				dbConn.Commit();
				// isnew is still true here after a first insert, so the locker is created now that
				// abZuschreibungID holds the new key.
				if (isnew)
				{
					rowVersionInfo = CreateRowVersionInfo();
				}
				isnew = false;
				modified = false;
			}
			catch (Exception dbException)
			{
				dbConn.Rollback();
				throw new ApplicationException(dbException.Message);
			}
		}

		public void SetModified()
		{
			this.modified = true;
		}

		#endregion

		#region Static

		/// <summary>
		/// Returns ZpDate unchanged unless Art is Sonderabschreibung and the date is not 31
		/// December. For example, 15 March of year Y becomes 31 December of Y. A null date, or any
		/// other kind, is returned as passed.
		/// </summary>
		public static ZephirDate DatumsKorrektur(AbZuschreibungsArt Art, ZephirDate ZpDate)
		{
			if ((Art == AbZuschreibungsArt.Sonderabschreibung) && 
				(ZpDate != null) && 
				!((ZpDate.Date.Month == 12) && 
				(ZpDate.Date.Day == 31)))
			{
				return new ZephirDate(new DateTime(ZpDate.Date.Year, 12, 31));
			}
			else 
			{
				return ZpDate;
			}
		}
		#endregion
	}
}
