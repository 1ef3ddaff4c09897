/*
 * Keeps a hierarchy of balance-sheet positions in table Bilanzaufbau and computes their values
 * from bookings. Each row sits on one side (eSeite) and is placed by GruppeID1 to GruppeID3. A
 * zero GruppeID2 marks a top group, a zero GruppeID3 a subgroup, and otherwise the row is a leaf.
 * Instances are created under a parent, loaded, saved, renamed, deleted together with their
 * descendants, and locked for editing through a row locker. The static BilanzLaden methods zero
 * every stored value, sum Haben minus Soll per account, and add each account's total to the
 * position named in Sachkonto.bilanz1 or bilanz2, accumulating Bilanzsumme and Jahresergebnis.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using System.Data;
using DatabaseLibrary.Base;
using AuswertungModul;


namespace FiBuModul
{
	public class Bilanzposition : IDatensatz, IDatabaseRow
	{

		#region private Members

		/// <summary>
		/// Taken from the user at construction; every query, update and transaction of the instance
		/// runs on it.
		/// </summary>
		public readonly DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Created once the ID is known, because it locks the Bilanzaufbau row by bilanzpositionID;
		/// each Load replaces it with a new locker.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Only the creating constructor and SetModified set this; the property setters do not, so
		/// callers must call SetModified after changing fields.
		/// </summary>
		private bool modified;
		/// <summary>
		/// True only for a row inserted by the creating constructor; Reject uses it to remove that
		/// row again, and Save clears it.
		/// </summary>
		private bool isnew;
		private bool deleted;

		private string bezeichnung;
		private BilanzSeite seite;

		private int bilanzpositionID;

		/// <summary>
		/// GruppeID1 to GruppeID3 are the persisted tree coordinates; for example 3/0/0 is a top
		/// group, 3/2/0 its second subgroup and 3/2/1 a leaf below that.
		/// </summary>
		private int gruppeID1;
		private int gruppeID2;
		private int gruppeID3;
		private int gruppeID4;
		private int gruppeID5;

		/// <summary>
		/// Hold fpWert1 and fpWert2 as read by Load, so they reflect the last BilanzLaden or
		/// reporting run, not a live sum.
		/// </summary>
		private decimal wert1;
		private decimal wert2;

		#endregion

		#region public Members

		/// <summary>
		/// Filled only by the reporting constructors; other instances leave these at zero and
		/// Sachkonto null.
		/// </summary>
		public readonly decimal Umsatz;
		public readonly decimal UmsatzVergleich;
		public readonly ZephirDataTable Sachkonto;
		/// <summary>
		/// Static totals shared by all instances; each BilanzLaden call resets them, so they
		/// describe only the most recent run.
		/// </summary>
		public static decimal Jahresergebnis;
		public static decimal Bilanzsumme;

		#endregion

		#region Getter/Setter

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		public BilanzSeite Seite
		{
			get { return seite; }
			set { seite = value; }
		}

		public int ID
		{
			get { return bilanzpositionID; }
			set { bilanzpositionID = value; }
		}

		public User User
		{
			get { return user; }
		}

		public int GruppeID1
		{
			get { return gruppeID1; }
			set { gruppeID1 = value; }
		}

		public int GruppeID2
		{
			get { return gruppeID2; }
			set { gruppeID2 = value; }
		}

		public int GruppeID3
		{
			get { return gruppeID3; }
			set { gruppeID3 = value; }
		}

		public int GruppeID4
		{
			get { return gruppeID4; }
			set { gruppeID4 = value; }
		}

		public int GruppeID5
		{
			get { return gruppeID5; }
			set { gruppeID5 = value; }
		}

		public decimal Wert1
		{
			get { return wert1; }
			set { wert1 = value; }
		}

		public decimal Wert2
		{
			get { return wert2; }
			set { wert2 = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
			set { isnew = value; }
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool Modified
		{
			get { return modified; }
		}
		#endregion

		/// <summary>
		/// Needed because none of the property setters marks the object as changed.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		#region Constructors

		/// <summary>
		/// Inserts a new row at once and picks its group numbers from the parent. A parent with a
		/// nonzero GruppeID2, such as 3/2/0, yields 3/2/(highest GruppeID3 + 1). A top group 3/0/0
		/// yields 3/(highest GruppeID2 + 1)/0. An invalid rootID or a parent with GruppeID1 0
		/// yields a new top group.
		/// </summary>
		public Bilanzposition( int rootID, string bez, BilanzSeite seite)
		{
			try
			{
				dbConn = User.Current.Datenbankverbindung;
				this.user = User.Current;
				// Opened before the maximum lookups so that reading the highest group number and
				// inserting the row happen in one transaction.
				dbConn.BeginTransaction();
				this.seite = seite;

				if ( DatensatzToolkit.IsValidID( rootID))
				{
					// The highest numbers are computed on the parent, so they use the parent's
					// side and group numbers rather than this new row's.
					Bilanzposition parent = new Bilanzposition( User.Current, rootID);
					if ( parent.gruppeID2 != 0)
					{
						this.gruppeID1 = parent.gruppeID1;
						this.gruppeID2 = parent.gruppeID2;
						this.gruppeID3 = parent.MaxGruppeID3 + 1;
					}
					else
						if ( parent.gruppeID1 != 0)
					{
						this.gruppeID1 = parent.gruppeID1;
						this.gruppeID2 = parent.MaxGruppeID2 + 1;
						this.gruppeID3 =	0;
					}
					else
					{
						this.gruppeID1 = MaxGruppeID1 + 1;
						this.gruppeID2 = 0;
						this.gruppeID3 =	0;
					}
				}
				else
				{
					this.gruppeID1 = MaxGruppeID1 + 1;
					this.gruppeID2 = 0;
					this.gruppeID3 =	0;
				}

				// Nummer is always inserted as 0; Save never writes it.
				bilanzpositionID = dbConn.InsertValues_ID("Bilanzaufbau",
					new Parameter("aBezeichnung", bez),
					new Parameter("GruppeID1", GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("Nummer", 0 ),
					new Parameter("eSeite", (int)seite ));
				this.seite = seite;

				// Must follow the insert, since the locker keys on the generated ID.
				rowLocker = CreateDataRowLocker();
				dbConn.Commit();
				// Marked new and modified so that Reject deletes the inserted row instead of
				// leaving an empty position behind.
				this.isnew = true;
				this.modified = true;
			}
			catch( Exception ex)
			{
				dbConn.Rollback();
				throw( ex);
			}
		}

		public Bilanzposition( User user, int bilanzpositionID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
			Load();
		}

		/// <summary>
		/// Reporting constructor. Load runs first, so wert1 and wert2 still hold the previously
		/// stored values. The current total for vonID..bisID and the comparison total for
		/// vvonID..vbisID are then written into fpWert1 and fpWert2 of this row, and per-account
		/// totals for both ranges are loaded.
		/// </summary>
		public Bilanzposition( User user, int bilanzpositionID, int vonID, int bisID, int vvonID, int vbisID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
			Load();
			this.Umsatz = UmsatzLaden( vonID, bisID);
			this.UmsatzVergleich = UmsatzLaden( vvonID, vbisID);
			this.dbConn.UpdateValues("Bilanzaufbau",
				"bilanzpositionID = " + bilanzpositionID ,
				new Parameter("fpWert1", this.Umsatz),
				new Parameter("fpWert2", this.UmsatzVergleich));
			this.Sachkonto = this.SachkontoUmsatzLaden( vonID, bisID, vvonID, vbisID);
			this.Sachkonto.First();
		}

		/// <summary>
		/// Single-period variant; fpWert2 is overwritten with 0, and the account table carries only
		/// umsatz1.
		/// </summary>
		public Bilanzposition( User user, int bilanzpositionID, int vonID, int bisID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.bilanzpositionID = bilanzpositionID;
			Load();
			this.Umsatz = UmsatzLaden( vonID, bisID);
			this.dbConn.UpdateValues("Bilanzaufbau",
				"bilanzpositionID = " + bilanzpositionID ,
				new Parameter("fpWert1", this.Umsatz),
				new Parameter("fpWert2", 0));
			this.Sachkonto = this.SachkontoUmsatzLaden( vonID, bisID);
			this.Sachkonto.First();
		}

		#endregion

		#region Database

		/// <summary>
		/// Writes name, group numbers and side in one transaction. The values and Nummer are left
		/// as stored. A duplicate-key error from the database becomes a translated
		/// ApplicationException.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("Bilanzaufbau",
					"bilanzpositionID = " + bilanzpositionID,
					new Parameter("aBezeichnung", this.Bezeichnung ),
					new Parameter("GruppeID1", GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("eSeite", (int)Seite ));
				dbConn.Commit();

				modified = false;
				isnew = false;
			}
			catch( ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException( Sprachtools.Translate( "Bilanzpositionnummer schon vergeben!"));
			}
			catch( Exception ex)
			{
				dbConn.Rollback();
				throw( ex);
			}
		}

		/// <summary>
		/// For a subgroup such as 3/2/0, every row on the same side with GruppeID1 3 and GruppeID2
		/// 2 is removed, including itself and its leaves. For a top group 3/0/0, every row with
		/// GruppeID1 3 is removed. For each removed row, account references in the side's column
		/// (bilanz1 for side 0, otherwise bilanz2) are reset to 0 within the current chart of
		/// accounts. A leaf skips both branches.
		/// </summary>
		public void Delete()
		{

			try
			{
				System.Collections.IList kontenID = null;
				dbConn.BeginTransaction();
				if ( this.gruppeID2 != 0 && this.gruppeID3 == 0)
				{
					kontenID = dbConn.getSingleColumn( "select bilanzpositionID from Bilanzaufbau where eSeite = "
						+ (int)seite + " and gruppeID2 = " + this.gruppeID2 + " and gruppeID1 = " + this.gruppeID1);
					// getSingleColumn returns the IDs as strings, hence the int.Parse on each use.
					foreach( string id in kontenID)
					{
						if ( (int)seite == 0)
						{
							dbConn.UpdateValues( "Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz1=" + int.Parse( id),
								new Parameter( "bilanz1", 0));
						}
						else
						{
							dbConn.UpdateValues( "Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz2=" + int.Parse( id),
								new Parameter( "bilanz2", 0));
						}
						dbConn.nonquery( "DELETE FROM Bilanzaufbau WHERE bilanzpositionID = " + int.Parse( id));
					}
				}
				else if ( this.gruppeID1 != 0 && this.gruppeID2 == 0)
				{
					kontenID = dbConn.getSingleColumn( "select bilanzpositionID from Bilanzaufbau where  eSeite = "
						+ (int)seite + " and gruppeID1 = " + this.gruppeID1);
					foreach( string id in kontenID)
					{
						if ( (int)seite == 0)
						{
							dbConn.UpdateValues( "Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz1=" + int.Parse( id),
								new Parameter( "bilanz1", 0));
						}
						else
						{
							dbConn.UpdateValues( "Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bilanz2=" + int.Parse( id),
								new Parameter( "bilanz2", 0));
						}
						dbConn.nonquery( "DELETE FROM Bilanzaufbau WHERE bilanzpositionID = " + int.Parse( id));
					}
				}

				// Final step for the row itself. Unlike the loops, this reset is not restricted to
				// the current SKRNummer; the delete may find the row already removed by a loop.
				if ( (int)seite == 0)
				{
					dbConn.UpdateValues( "Sachkonto", "bilanz1=" + this.bilanzpositionID,
						new Parameter( "bilanz1", 0));
				}
				else
				{
					dbConn.UpdateValues( "Sachkonto", "bilanz2=" + this.bilanzpositionID,
						new Parameter( "bilanz2", 0));
				}
				dbConn.nonquery( "delete from Bilanzaufbau where bilanzpositionID = " + this.bilanzpositionID);
				dbConn.Commit();

				deleted = true;
				modified = false;
			}
			catch( Exception ex)
			{
				dbConn.Rollback();
				throw( ex);
			}
			finally
			{
				// Runs on success and failure alike, so the edit lock is always released.
				LeaveEditmode();
			}
		}

		/// <summary>
		/// For a row that was never saved, the database row is removed. Otherwise only the flag is
		/// reset, and the in-memory fields are not reloaded.
		/// </summary>
		public void Reject()
		{
			if ( isnew)
				Delete();

			modified = false;
		}

		/// <summary>
		/// Reads name, side, group numbers and both stored values. Any exception, including the
		/// not-found one thrown here, is replaced by the general loading error, so callers see only
		/// that message.
		/// </summary>
		private void Load()
		{
			try
			{
				using (IDataReaderEx dr = dbConn.getResultReaderEx( "SELECT * FROM Bilanzaufbau  WHERE bilanzpositionID = " + bilanzpositionID))
				{
					if ( ! dr.Read())
						throw new ApplicationException( Sprachtools.Translate( "Der Datensatz \"{0}\" konnte nicht gefunden werden", this.ID));

					Bezeichnung = dr.GetString( "aBezeichnung");
					Seite = (BilanzSeite) dr.GetInt32( "eSeite");
					gruppeID1 = ( dr.GetNullsafeInt( "gruppeID1"));
					gruppeID2 = ( dr.GetNullsafeInt( "gruppeID2"));
					gruppeID3 = ( dr.GetNullsafeInt( "gruppeID3"));
					wert1 = dr.GetDecimal( "fpWert1");
					wert2 = dr.GetDecimal( "fpWert2");
				}

				rowLocker = CreateDataRowLocker();
			}
			catch ( Exception)
			{
				throw new ApplicationException( Sprachtools.Translate( "Fehler beim Laden des Bilanzpositions #{0}\" aufgetreten", this.ID));
			}
		}

		/// <summary>
		/// Updates the database immediately, outside a transaction and without touching the
		/// modified flag.
		/// </summary>
		public void Rename( string newlabel)
		{
			this.dbConn.UpdateValues( "Bilanzaufbau",
				"bilanzpositionID=" + this.bilanzpositionID,
				new Parameter("aBezeichnung", newlabel));
			this.Bezeichnung = newlabel;
		}

		/// <summary>
		/// Highest GruppeID1 on this side, or 0 when the side has no rows, so the first top group
		/// gets 1.
		/// </summary>
		private int MaxGruppeID1
		{
			get
			{
				string query = "select max(gruppeID1) from Bilanzaufbau where eSeite = " + (int)seite;
				if ( dbConn.gettext( query) == null)
					return 0;

				return int.Parse( dbConn.gettext( query));
			}
		}

		/// <summary>
		/// Highest GruppeID2 among rows of this side and this GruppeID1; for example, existing
		/// 3/1/0 and 3/2/0 make the next subgroup 3/3/0.
		/// </summary>
		private int MaxGruppeID2
		{
			get
			{
				string query = "select max(gruppeID2) from Bilanzaufbau where eSeite = " + (int)seite + " and gruppeID1 =" + this.gruppeID1;
				if ( dbConn.gettext( query) == null)
					return 0;

				return int.Parse( dbConn.gettext( query));
			}
		}

		/// <summary>
		/// Highest GruppeID3 below this GruppeID1/GruppeID2 pair, or 0 if none, giving leaf number
		/// 1 for the first child.
		/// </summary>
		private int MaxGruppeID3
		{
			get
			{
				string query = "select max(gruppeID3) from Bilanzaufbau where eSeite = " + (int)seite + " and gruppeID1 =" + this.gruppeID1 + " and gruppeID2 =" + this.gruppeID2;
				if ( dbConn.gettext( query) == null)
					return 0;

				return int.Parse( dbConn.gettext( query));
			}
		}
		#endregion

		#region Edit Mode
		/// <summary>
		/// When the lock is granted, the row is reloaded so editing starts from the current
		/// database state. A lock held by someone else surfaces as an ApplicationException naming
		/// that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if ( rowLocker.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException( Sprachtools.Translate( "Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Sums Haben minus Soll over all booking lines whose account belongs to the current chart
		/// and points to this position in the side's column, for period IDs from vonID to bisID
		/// inclusive. Haben 500 and Soll 200 give 300. The group by yields a single row, and no
		/// bookings gives 0.
		/// </summary>
		private decimal UmsatzLaden( int vonID, int bisID)
		{
			string query = "select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  "
				+ "from Buchungsvorgang bv "
				+ " left join buchung b on b.buchungID = bv.buchungID "
				+ "left join " + User.Current.table + " us on b.BearbeiterID = us.UserID "
				+ " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
				+ " left join Sachkonto s on bv.Konto= s.Nummer "
				+ " where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID ;

			if ( (int)this.seite == 0)
				query = query + " and s.bilanz1 = " + this.ID +  " group by s.bilanz1" ;
			else
				query = query + " and s.bilanz2 = " + this.ID +  " group by s.bilanz2" ;

			if ( dbConn.gettext( query) == null)
				return new decimal(0);
			return decimal.Parse( dbConn.gettext( query));
		}

		/// <summary>
		/// Value of the position from stored fpWert1. A top group sums every row with its GruppeID1
		/// and a subgroup sums its GruppeID1/GruppeID2 rows, in both cases including its own row
		/// and only on its own side. A leaf returns its loaded wert1. decimal.Parse throws if the sum
		/// comes back null.
		/// </summary>
		public decimal WertErmitteln()
		{

			if ( this.GruppeID2 == 0)
				return decimal.Parse( dbConn.gettext( "select sum(fpWert1) from bilanzaufbau where eSeite = " + (int)this.seite + " and GruppeID1 =" + this.GruppeID1));

			if ( this.GruppeID3 == 0)
				return decimal.Parse( dbConn.gettext( "select sum(fpWert1) from bilanzaufbau where eSeite = " + (int)this.seite + " and GruppeID1 =" + this.GruppeID1 + " and  GruppeID2 =" + this.GruppeID2));

			return this.wert1;
		}

		/// <summary>
		/// One row per account number assigned to this position, with that account's period total
		/// in umsatz1; rows outside the range or chart are excluded by the where clause.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden( int vonID, int bisID)
		{
			string query = "select s.Nummer, s.bilanz1, s.bilanz2, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1 "
				+ "from Buchungsvorgang bv "
				+ " left join buchung b on b.buchungID = bv.buchungID "
				+ "left join " + User.Current.table + " us on b.BearbeiterID = us.UserID "
				+ " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
				+ " left join Sachkonto s on bv.Konto= s.Nummer "
				+ " where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID ;

			if ( (int)this.seite == 0)
				query = query + " and s.bilanz1 = " + this.ID +  " group by s.Nummer" ;
			else
				query = query + " and s.bilanz2 = " + this.ID +  " group by s.Nummer" ;

			ZephirDataTable dt = new ZephirDataTable( dbConn, query);

			return dt;
		}

		/// <summary>
		/// The first query selects accounts with bookings in either range, so both columns
		/// initially hold the combined sum. The loop then overwrites them per account with separate
		/// sums. For example, 100 in the current and 40 in the comparison range first shows 140
		/// twice, then 100 and 40.
		/// </summary>
		private ZephirDataTable SachkontoUmsatzLaden( int vonID, int bisID, int vvonID, int vbisID)
		{
			string query, vergleichquery;
			vergleichquery = "select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  "
				+ "from Buchungsvorgang bv "
				+ " left join buchung b on b.buchungID = bv.buchungID "
				+ "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
				+ " left join Sachkonto s on bv.Konto= s.Nummer ";

			query = "select s.Nummer, s.bilanz1, s.bilanz2, s.aBezeichnung, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2 "
				+ " from Buchungsvorgang bv "
				+ " left join buchung b on b.buchungID = bv.buchungID "
				+ "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
				+ " left join Sachkonto s on bv.Konto= s.Nummer "
				+ " where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and (bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID
				+ " or bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID + ")";

			if ( (int)this.seite == 0)
				query = query + " and s.bilanz1 = " + this.ID +  " group by s.Nummer" ;
			else
				query = query + " and s.bilanz2 = " + this.ID +  " group by s.Nummer" ;

			ZephirDataTable dt = new ZephirDataTable( dbConn, query);

			dt.First();
			while (!dt.EOF)
			{
				query = vergleichquery
					+ " where s.Nummer = " + dt.GetInt32("Nummer")
					+ " and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
					+ " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;

				// A null result means the account has no bookings in that range, which is stored
				// as 0.
				dt["umsatz1"] = dbConn.gettext( query) != null ? decimal.Parse( dbConn.gettext( query)) : new decimal(0);

				query = vergleichquery
					+ " where s.Nummer = " + dt.GetInt32("Nummer")
					+ " and s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
					+ " and bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID;

				dt["umsatz2"] = dbConn.gettext( query) != null ? decimal.Parse( dbConn.gettext( query)) : new decimal(0);

				dt.Next();
			}

			return dt;
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker( User.Current, "Bilanzaufbau", "bilanzpositionID", this.ID);
		}

		/// <summary>
		/// Reads a position's current stored value inside the running BilanzLaden transaction, so
		/// successive additions for several accounts on the same position accumulate. A missing row
		/// gives 0.
		/// </summary>
		private static decimal GespeicherterWert( string spalte, int positionID)
		{
			string wert = User.Current.Datenbankverbindung.gettext( "select " + spalte + " from Bilanzaufbau where BilanzPositionID = @id", new Parameter("@id", positionID));
			return wert == null ? new decimal(0) : decimal.Parse( wert);
		}

		/// <summary>
		/// All rows of one side, ordered by the three group numbers so each top group precedes its
		/// subgroups and each subgroup its leaves; bilanzpositionID is the key column.
		/// </summary>
		public static ZephirDataTable Bilanz( BilanzSeite seite)
		{
			ZephirDataTable dt = new ZephirDataTable( User.Current.Datenbankverbindung,
				"Bilanzaufbau",
				"SELECT * FROM Bilanzaufbau where eSeite = " + (int)seite + " ORDER BY GruppeID1, GruppeID2, GruppeID3",
				null,
				"bilanzpositionID");

			return dt;
		}

		/// <summary>
		/// Builds the path from the top group down using the first separator, for example "A \ B \
		/// C" for a leaf and "A \ B" for a subgroup. A missing parent name adds nothing, and the
		/// final Trim strips spaces and separators left at either end.
		/// </summary>
		public string VollBezeichnung
		{
			get
			{
				string bez = bezeichnung;
				if ( this.GruppeID2 == 0 && this.GruppeID3 == 0)
					return bez;

				if ( this.GruppeID3 == 0)
				{
					string parentParentBez = dbConn.gettext( "select aBezeichnung from Bilanzaufbau where eSeite ="
						+ (int)this.Seite + " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 = 0 and GruppeID3 =0");

					bez = parentParentBez + " " + Bilanzposition.Separators[0] + " " + bez;

					bez = bez.Trim( (" " + new string( Bilanzposition.Separators)).ToCharArray());
					return bez;
				}

				string parentBez = dbConn.gettext( 
					"select aBezeichnung from Bilanzaufbau where eSeite ="
					+ (int)this.Seite + " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 =" + this.GruppeID2 + " and GruppeID3 =0");

				bez = parentBez + " " + Bilanzposition.Separators[0] + " " + bez;

				string parentParentBez = dbConn.gettext( 
					"select aBezeichnung from Bilanzaufbau where eSeite ="
					+ (int)this.Seite + " and gruppeID1 =" + this.GruppeID1 + " and gruppeID2 = 0 and GruppeID3 =0");


				bez = parentParentBez + " " + Bilanzposition.Separators[0] + " " + bez;
				bez = bez.Trim( (" " + new string( Bilanzposition.Separators)).ToCharArray());
				return bez;
			}
		}

		/// <summary>
		/// Returns an empty string for an invalid ID instead of loading a row.
		/// </summary>
		public static string FullPath(User user, int pk)
		{
			if ( !DatensatzToolkit.IsValidID( pk))
				return "";

			Bilanzposition bp = new Bilanzposition( user, pk);
			return bp.VollBezeichnung;
		}

		/// <summary>
		/// Looks a position up by exact name on one side, doubling single quotes and treating null
		/// as an empty name. When nothing matches, the ID -1 is loaded, and Load throws if no row
		/// has that ID.
		/// </summary>
		public static Bilanzposition BilanzPositionLaden( User user, string bezeichnung, BilanzSeite seite)
		{
			string pk =	user.Datenbankverbindung.gettext( "select BilanzpositionID from Bilanzaufbau where eSeite ="
				+ (int)seite + " and aBezeichnung = '" + (bezeichnung ?? "").Replace( "'", "''") + "'");

			if ( pk == null)
				return new Bilanzposition( user, -1);

			return new Bilanzposition( user, int.Parse( pk));
		}

		public static bool Verschieben( User user, Bilanzposition old, Bilanzposition ziel)
		{
			return true;
		}

		/// <summary>
		/// The first entry joins the levels in VollBezeichnung; both entries are trimmed from the
		/// ends of the result.
		/// </summary>
		public static readonly char[] Separators = new char[]{'\\', '/' };

		/// <summary>
		/// Recomputes the whole balance in one transaction for a current and a comparison range.
		/// The run first clears all stored values and Kontenauswertung. The first pass books
		/// accounts into their bilanz1 position with the sign flipped, and the second pass books
		/// accounts into their bilanz2 position unchanged. Any failure rolls everything back.
		/// </summary>
		public static void BilanzLaden( int vonID, int bisID, int vvonID, int vbisID, AuswertungsBereich bereich)
		{
			try
			{
				Jahresergebnis = new decimal(0);
				Bilanzsumme = new decimal(0);

				User.Current.Datenbankverbindung.BeginTransaction();
				User.Current.Datenbankverbindung.nonquery( "UPDATE bilanzaufbau set fpwert1=0, fpWert2=0");
				User.Current.Datenbankverbindung.nonquery( "DELETE from kontenauswertung");

				string query, queryVergleich, vergleichquery;
				// query is the scalar per-account sum, and queryVergleich lists accounts; both
				// receive the same booking filter below.
				query = "select  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)  "
					+ "from Buchungsvorgang bv "
					+ " left join buchung b on b.buchungID = bv.buchungID "
					+ "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID "
					+ " left join Sachkonto s on bv.Konto= s.Nummer "
					+ " where s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID;
				queryVergleich = "select s.bilanz1, s.bilanz2, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1, sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz2\r\n"
					+ "\t\t\t\tfrom Buchungsvorgang bv \r\n"
					+ "\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID\r\n"
					+ "\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"
					+ "\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer \t\t\t\t\r\n"
					+ "\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID;

				// Journal restricts to bookings with eStapelKennzeichen 1, Stapel to 0, and any
				// other range uses every booking.
				if ( bereich == AuswertungsBereich.Journal)
				{
					queryVergleich += " and b.eStapelKennzeichen = 1";
					query += " and b.eStapelKennzeichen = 1";
				}
				else if (bereich == AuswertungsBereich.Stapel)
				{
					queryVergleich += " and b.eStapelKennzeichen = 0";
					query += " and b.eStapelKennzeichen = 0";
				}
				else
				{
					queryVergleich += "";
				}
				vergleichquery =" and (bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID
					+ " or bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID
					+ ") and (s.Bilanz1 >0 or s.Bilanz2 >0 )group by s.Nummer";
				ZephirDataTable dt = new ZephirDataTable( User.Current.Datenbankverbindung, queryVergleich + vergleichquery);
				dt.First();
				while (!dt.EOF)
				{
					// Recomputes each range separately, and only while the account has a bilanz1
					// position; otherwise the scalar returns null and 0 is stored.
					vergleichquery = " and s.Nummer = " + dt.GetInt32("Nummer")
						+ " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID +  " and s.Bilanz1 >0  group by s.Nummer";

					dt["umsatz1"] = User.Current.Datenbankverbindung.gettext( query + vergleichquery) != null ? decimal.Parse( User.Current.Datenbankverbindung.gettext( query + vergleichquery)) : new decimal(0);
					
					vergleichquery = " and s.Nummer = " + dt.GetInt32("Nummer")
						+ " and bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID + " and s.Bilanz1 >0  group by s.Nummer";

					dt["umsatz2"] = User.Current.Datenbankverbindung.gettext( query + vergleichquery) != null ? decimal.Parse( User.Current.Datenbankverbindung.gettext( query + vergleichquery)) : new decimal(0);
					// An account goes to its bilanz1 position when it has no bilanz2, or when it
					// has both and its current total is negative. For example, bilanz1 10, bilanz2
					// 20 and umsatz1 -300 add 300 to position 10; at +300 it is left for the
					// second pass.
					if ( (dt.GetDecimal( "umsatz1") < 0 && dt.GetInt32("bilanz2") > 0) || dt.GetInt32("bilanz2") == 0)
					{
						User.Current.Datenbankverbindung.InsertValues_ID( "Kontenauswertung",
							new Parameter("Nummer", dt.GetInt32("Nummer")),
							new Parameter("PositionID", dt.GetInt32("Bilanz1")),
							new Parameter("aBezeichnung", dt.GetString("aBezeichnung")),
							new Parameter("fpWert1", -dt.GetDecimal("umsatz1")),
							new Parameter("fpWert2", -dt.GetDecimal("umsatz2")));

						// Adds to the value already stored, because several accounts can point to
						// the same position.
						User.Current.Datenbankverbindung.UpdateValues( "Bilanzaufbau",
							"BilanzPositionID =" + dt.GetInt32( "Bilanz1"),
							new Parameter("fpWert1", GespeicherterWert( "fpWert1", dt.GetInt32( "Bilanz1")) - dt.GetDecimal("umsatz1")),
							new Parameter("fpWert2", GespeicherterWert( "fpWert2", dt.GetInt32( "Bilanz1")) - dt.GetDecimal("umsatz2")));
					}
					dt.Next();
				}
				vergleichquery =" and (bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID
					+ " or bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID
					+ ") and (s.Bilanz1 >0 or s.Bilanz2 >0 )group by s.Nummer";
				// A fresh table is needed because the first pass overwrote umsatz1 and umsatz2
				// with bilanz1-restricted sums.
				dt = new ZephirDataTable( User.Current.Datenbankverbindung, queryVergleich + vergleichquery);
				dt.First();
				while (!dt.EOF)
				{
					vergleichquery = " and s.Nummer = " + dt.GetInt32("Nummer")
						+ " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID +  " and s.Bilanz2 >0  group by s.Nummer";
					dt["umsatz1"] = User.Current.Datenbankverbindung.gettext( query + vergleichquery) != null ? decimal.Parse( User.Current.Datenbankverbindung.gettext( query + vergleichquery)) : new decimal(0);
					
					vergleichquery = " and s.Nummer = " + dt.GetInt32("Nummer")
						+ " and bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID + " and s.Bilanz2 >0  group by s.Nummer";

					dt["umsatz2"] = User.Current.Datenbankverbindung.gettext( query + vergleichquery) != null ? decimal.Parse( User.Current.Datenbankverbindung.gettext( query + vergleichquery)) : new decimal(0);
					// Mirror of the first pass: an account goes to its bilanz2 position when it
					// has no bilanz1, or when it has both and its current total is positive.
					// Amounts keep their sign here.
					if ( (dt.GetDecimal( "umsatz1") > 0 && dt.GetInt32("bilanz1") > 0) || dt.GetInt32("bilanz1") == 0)
					{

						User.Current.Datenbankverbindung.InsertValues_ID( "Kontenauswertung",
							new Parameter("Nummer", dt.GetInt32("Nummer")),
							new Parameter("PositionID", dt.GetInt32("Bilanz2")),
							new Parameter("aBezeichnung", dt.GetString("aBezeichnung")),
							new Parameter("fpWert1", dt.GetDecimal("umsatz1")),
							new Parameter("fpWert2", dt.GetDecimal("umsatz2")));

						User.Current.Datenbankverbindung.UpdateValues( "Bilanzaufbau",
							"BilanzPositionID =" + dt.GetInt32( "Bilanz2"),
							new Parameter("fpWert1", GespeicherterWert( "fpWert1", dt.GetInt32( "Bilanz2")) + dt.GetDecimal("umsatz1")),
							new Parameter("fpWert2", GespeicherterWert( "fpWert2", dt.GetInt32( "Bilanz2")) + dt.GetDecimal("umsatz2")));

						// Only accounts booked to position 2151 in this pass add to
						// Jahresergebnis, while every account booked in this pass adds to
						// Bilanzsumme.
						if ( dt.GetInt32("bilanz2") == 2151)
							Jahresergebnis +=	dt.GetDecimal("umsatz1");

						Bilanzsumme += dt.GetDecimal("umsatz1");
					}
					dt.Next();
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch ( Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}
		/// <summary>
		/// Single-range variant of the comparison run. The account list already applies the bilanz1
		/// or bilanz2 filter and carries the period total in umsatz1, so no per-account requery is
		/// needed. fpWert2 stays at the 0 set by the reset.
		/// </summary>
		public static void BilanzLaden( int vonID, int bisID, AuswertungsBereich bereich)
		{
			try
			{
				Jahresergebnis = new decimal(0);
				Bilanzsumme = new decimal(0);
				User.Current.Datenbankverbindung.BeginTransaction();
				User.Current.Datenbankverbindung.nonquery( "UPDATE bilanzaufbau set fpwert1=0, fpWert2=0");
				User.Current.Datenbankverbindung.nonquery( "DELETE from kontenauswertung");

				ZephirDataTable dt;
				string query, vergleichquery;
				query = "select s.bilanz1, s.bilanz2, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll) as umsatz1\r\n"
					+ "\t\t\t\tfrom Buchungsvorgang bv \r\n"
					+ "\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID\r\n"
					+ "\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID \r\n"
					+ "\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer \t\t\t\t\r\n"
					+ "\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID
					+ " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;

				if ( bereich == AuswertungsBereich.Journal)
					query = query + " and b.eStapelKennzeichen = 1";
				else if (bereich == AuswertungsBereich.Stapel)
					query = query + " and b.eStapelKennzeichen = 0";
				else
					query = query + "";

				vergleichquery =" and s.Bilanz1 >0 group by s.Nummer";
				dt = new ZephirDataTable( User.Current.Datenbankverbindung, query + vergleichquery);
				dt.First();
				while (!dt.EOF)
				{
					// Same selection rule as the comparison run. The negated total is inserted
					// into Kontenauswertung and added to the stored fpWert1 of the bilanz1
					// position.
					if ( (dt.GetDecimal( "umsatz1") < 0 && dt.GetInt32("bilanz2") > 0) || dt.GetInt32("bilanz2") == 0)
					{
						decimal wert1 = -dt.GetDecimal("umsatz1");
						User.Current.Datenbankverbindung.InsertValues_ID( "Kontenauswertung",
							new Parameter("Nummer", dt.GetInt32("Nummer")),
							new Parameter("PositionID", dt.GetInt32("Bilanz1")),
							new Parameter("aBezeichnung", dt.GetString("aBezeichnung")),
							new Parameter("fpWert1", wert1));

						User.Current.Datenbankverbindung.UpdateValues( "Bilanzaufbau",
							"BilanzPositionID =" + dt.GetInt32( "Bilanz1"),
							new Parameter("fpWert1", GespeicherterWert( "fpWert1", dt.GetInt32( "Bilanz1")) + wert1));

					}
					dt.Next();
				}

				vergleichquery =" and s.Bilanz2 >0 group by s.Nummer";
				dt = new ZephirDataTable( User.Current.Datenbankverbindung, query + vergleichquery);
				dt.First();
				while (!dt.EOF)
				{
					// Positive totals, or accounts without a bilanz1 position, are added unchanged
					// to their bilanz2 position and counted into Bilanzsumme.
					if ( (dt.GetDecimal( "umsatz1") > 0 && dt.GetInt32("bilanz1") > 0) || dt.GetInt32("bilanz1") == 0)
					{

						User.Current.Datenbankverbindung.InsertValues_ID( "Kontenauswertung",
							new Parameter("Nummer", dt.GetInt32("Nummer")),
							new Parameter("PositionID", dt.GetInt32("Bilanz2")),
							new Parameter("aBezeichnung", dt.GetString("aBezeichnung")),
							new Parameter("fpWert1", dt.GetDecimal("umsatz1")));

						User.Current.Datenbankverbindung.UpdateValues( "Bilanzaufbau",
							"BilanzPositionID =" + dt.GetInt32( "Bilanz2"),
							new Parameter("fpWert1", GespeicherterWert( "fpWert1", dt.GetInt32( "Bilanz2")) + dt.GetDecimal("umsatz1")));

						if ( dt.GetInt32("bilanz2") == 2151)
							Jahresergebnis +=	dt.GetDecimal("umsatz1");

						Bilanzsumme += dt.GetDecimal("umsatz1");
					}
					dt.Next();
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch ( Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}
		#endregion
	}
}
