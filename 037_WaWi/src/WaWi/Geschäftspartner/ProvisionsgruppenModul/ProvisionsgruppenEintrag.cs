/*
 * Models a single commission-rate entry of a Provisionsgruppen and keeps it in sync with the
 * ProvisionsgruppenEintrag table, plus two enum-like wrappers for its basis and linkage columns.
 * The entry uses its group's database connection and group ID. A new entry inserts a row right
 * away to obtain its ID. An existing one is loaded by entry ID and group ID. Save writes every
 * field back by update, Delete removes the row, and Reject deletes a still-new row; the isnew,
 * modified and deleted flags record which of these steps has happened.
 */
using DatabaseLibrary;
using System;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;


using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Closed set of two instances with IDs 0 and 1, stored as the integer column eProvisionBasis;
	/// the labels are translated once, when the type is initialized.
	/// </summary>
	public class ProvisionBasis : EnumWrapper
	{
		public static readonly ProvisionBasis Umsatz = new ProvisionBasis(0, Sprachtools.Translate("Umsatz"));
		public static readonly ProvisionBasis Rohgewinn = new ProvisionBasis(1, Sprachtools.Translate("Rohertrag"));

		private ProvisionBasis(int id, string bez) : base(id, bez) { }
		/// <summary>
		/// Turns a stored integer back into its instance through the EnumWrapper lookup for this
		/// type, e.g. 1 gives Rohgewinn.
		/// </summary>
		public static new ProvisionBasis GetByID(int val)
		{ return (ProvisionBasis)EnumWrapper.GetByID(typeof(ProvisionBasis), val); }
		public static new ProvisionBasis[] GetValues()
		{ return (ProvisionBasis[])EnumWrapper.GetValues(typeof(ProvisionBasis)); }
	}

	/// <summary>
	/// Same pattern as ProvisionBasis, stored in column eVerknuepfung: 0 is Vorrang, 1 is Nachrang.
	/// </summary>
	public class EintragVerknüpfung : EnumWrapper
	{
		public static readonly EintragVerknüpfung Vorrang = new EintragVerknüpfung(0, Sprachtools.Translate("Vorrang"));
		public static readonly EintragVerknüpfung Nachrang = new EintragVerknüpfung(1, Sprachtools.Translate("Nachrang"));

		private EintragVerknüpfung(int id, string bez) : base(id, bez) { }
		public static new EintragVerknüpfung GetByID(int val)
		{ return (EintragVerknüpfung)EnumWrapper.GetByID(typeof(EintragVerknüpfung), val); }
		public static new EintragVerknüpfung[] GetValues()
		{ return (EintragVerknüpfung[])EnumWrapper.GetValues(typeof(EintragVerknüpfung)); }
	}

	/// <summary>
	/// Summary description for ProvisionsgruppenEintrag.
	/// </summary>
	public class ProvisionsgruppenEintrag
	{
		//basisdaten
		DB_Connection dbConn;

		//database based
		int ProvisionsgruppenEintragID;
		/// <summary>
		/// Copied from the owning group in both constructors and written back on every Save.
		/// </summary>
		int ProvisionsgruppenID;
		Provisionsgruppen provisionsgruppe;
		decimal betragVon = (decimal)0.00;
		decimal betragBis = (decimal)0.00;
		decimal provisionSatz = (decimal)0.00;
		ProvisionBasis provisionBasis;
		EintragVerknüpfung eintragverkn;

		//database handling
		private bool modified;
		/// <summary>
		/// Set only after the delete statement succeeds.
		/// </summary>
		private bool deleted;
		/// <summary>
		/// True from the inserting constructor until the first successful Save; Reject uses it to
		/// decide whether to delete the row.
		/// </summary>
		private bool isnew;

		public decimal BetragBis
		{ get { return this.betragBis; } set { this.betragBis = value; } }

		public decimal BetragVon
		{ get { return this.betragVon; } set { this.betragVon = value; } }

		public decimal ProvisionSatz
		{ get { return this.provisionSatz; } set { this.provisionSatz = value; } }

		public ProvisionBasis ProvisionBasis
		{ get { return this.provisionBasis; } set { this.provisionBasis = value; } }

		public EintragVerknüpfung Eintragverkn
		{ get { return this.eintragverkn; } set { this.eintragverkn = value; } }

		public int ID { get { return ProvisionsgruppenEintragID; } }
		public bool IsNew { get { return isnew; } }
		public bool Deleted { get { return deleted; } }
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		/// <summary>
		/// Only raises the flag; Save clears it again.
		/// </summary>
		public void SetModified()
		{ this.modified = true; }
		#region new constructor

		/// <summary>
		/// Konstruktor neuer Eintrag.
		/// </summary>
		/// <param name="provisionsgruppen"></param>
		public ProvisionsgruppenEintrag(Provisionsgruppen provisionsgruppen)
		{
			// The row is inserted at once with only ProvisionsgruppenID set, so the entry has a
			// database ID immediately. Its other columns stay at table defaults until Save, while
			// the in-memory defaults below are applied.
			try
			{
				this.provisionsgruppe = provisionsgruppen;
				//interne referenzen
				this.dbConn = provisionsgruppen.dbConn;

				//eigenschaften
				this.ProvisionsgruppenID = provisionsgruppen.ID;
				this.provisionBasis = ProvisionBasis.Rohgewinn;
				this.eintragverkn = EintragVerknüpfung.Vorrang;

				this.isnew = true;
				this.modified = true;

				//neuanlage in db
				this.ProvisionsgruppenEintragID = this.dbConn.InsertValues_ID("provisionsgruppeneintrag",
					new Parameter("ProvisionsgruppenID", this.ProvisionsgruppenID)
				);
				//end:db
			}
			catch (Exception e)
			{
				// Rolls back the shared connection before passing the failure on to the caller.
				this.dbConn.Rollback();
				throw e;
			}
		}
		#endregion

		#region constructor: DataReader based

		/// <summary>
		/// Konstruktor vorhandener Eintrag.
		/// </summary>
		/// <param name="provisionsgruppen"></param>
		/// <param name="ProvisionsgruppenEintragID"></param>
		public ProvisionsgruppenEintrag(Provisionsgruppen provisionsgruppen, int ProvisionsgruppenEintragID)
		{
			// interne referenzen
			this.provisionsgruppe = provisionsgruppen;
			this.dbConn = provisionsgruppen.dbConn;

			// eigenschaften
			this.ProvisionsgruppenEintragID = ProvisionsgruppenEintragID;
			this.ProvisionsgruppenID = provisionsgruppen.ID;

			// Filtering on both IDs means an entry ID that belongs to another group is treated as
			// not found.
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT eProvisionBasis, fpBetragvon, fpBetragbis, eVerknuepfung, fpProvisionSatz FROM ProvisionsgruppenEintrag " +
				"WHERE ProvisionsgruppenEintragID = " + this.ProvisionsgruppenEintragID + " " +
				"AND ProvisionsgruppenID = " + ProvisionsgruppenID))
			{
				// No matching row aborts construction with a translated message containing the
				// entry ID.
				if (!reader.Read())
				{ throw new ApplicationException(Sprachtools.Translate("Der Provisionssatz Nr. \"{0}\" konnte nicht gefunden werden!", this.ProvisionsgruppenEintragID)); }

				this.provisionBasis = ProvisionBasis.GetByID(reader.GetInt32("eProvisionBasis"));
				this.betragVon = reader.GetDecimal("fpBetragVon");
				this.betragBis = reader.GetDecimal("fpBetragBis");
				this.eintragverkn = EintragVerknüpfung.GetByID(reader.GetInt32("eVerknuepfung"));
				this.provisionSatz = reader.GetDecimal("fpProvisionSatz");
			}
		}
		#endregion

		#region Manipulation (Save/Delete/Reject)

		public void Save()
		{
			try
			{
				// The update is keyed only by the entry ID and rewrites all six columns from the
				// current field values.
				this.dbConn.UpdateValues("ProvisionsgruppenEintrag", "ProvisionsgruppenEintragID = " + this.ProvisionsgruppenEintragID,
					new Parameter("ProvisionsgruppenID", DB_Connection.NullsafeInt(this.ProvisionsgruppenID)),
					new Parameter("eProvisionBasis", this.ProvisionBasis),
					new Parameter("eVerknuepfung", this.eintragverkn),
					new Parameter("fpBetragvon", this.BetragVon),
					new Parameter("fpBetragbis", this.BetragBis),
					new Parameter("fpProvisionSatz", this.ProvisionSatz)
				);
				// Cleared only on success, so after a failed Save the entry still counts as new
				// and modified.
				this.modified = false;
				this.isnew = false;
			}
			catch (System.ApplicationException e)
			{
				// Only ApplicationException is rewrapped, keeping just its message; other
				// exceptions pass through unchanged.
				throw new ApplicationException(e.Message);
			}
		}

		public void Delete()
		{
			try
			{
				// Removes the row by entry ID alone.
				this.dbConn.nonquery("delete from ProvisionsgruppenEintrag where ProvisionsgruppenEintragID=" + this.ProvisionsgruppenEintragID);
				this.deleted = true;
			}
			catch (Exception e)
			{
				// Any failure reaches the caller as an ApplicationException carrying only the
				// original message.
				throw new System.ApplicationException(e.Message);
			}
		}
		public void Reject()
		{
			// A never-saved entry's row, inserted by the constructor, is deleted. For a loaded or
			// saved entry, edited values are not reloaded; only the modified flag is reset, so a
			// BetragVon changed from 0 to 100 stays 100 in memory.
			if (this.isnew)
			{ this.Delete(); }
			this.modified = false;
		}
		#endregion
	}
}
