/*
 * Holds one line of a commission group: an amount range from BetragVon to BetragBis, a rate, the
 * basis it applies to and how it links to other lines. It uses the owning group's connection
 * object and group ID. The first constructor inserts a database row at once and marks the entry
 * new and modified. The second reads an existing row. Save writes all fields back and clears both
 * flags. Reject removes a row that was never saved, and Delete removes the row and sets the
 * deleted flag.
 */
using System;
using System.Data;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace ProvisionsgruppenModul
{
	public class ProvisionsgruppenEintrag
	{
		/// <summary>
		/// This is the same connection object as the owning group's, so the entry's statements and
		/// the Rollback below go through it.
		/// </summary>
		private DB_Connection	dbConn;
		private int		    	ProvisionsgruppenEintragID;
		private int	    	  	ProvisionsgruppenID;
		private Provisionsgruppen	provisionsgruppe;
        private ProvisionBasis provisionBasis = ProvisionsgruppenModul.ProvisionBasis.Rohgewinn;
		private EintragVerknüpfung	eintragverkn = EintragVerknüpfung.Vorrang;
		private decimal			    betragVon = 0.00m;
        private decimal             betragBis = 0.00m;
		private decimal			    provisionSatz = 0.00m;
		/// <summary>
		/// isnew is set only by the inserting constructor and cleared only by Save. deleted is set
		/// only after Delete succeeds.
		/// </summary>
		private bool			    modified,deleted, isnew;

        public decimal BetragBis
        {
            get{ return this.betragBis;}
			set{ betragBis = value; }
        }

		public decimal BetragVon
		{
			get{ return this.betragVon;}
			set{ betragVon = value; }
		}
		public decimal ProvisionSatz
		{
			get{ return this.provisionSatz;}
			set{ provisionSatz = value; }
		}

        public ProvisionBasis ProvisionBasis
		{
			get{ return this.provisionBasis;}
			set{ provisionBasis = value; }
		}
		public EintragVerknüpfung Eintragverkn
		{
			get{ return this.eintragverkn;}
			set{ eintragverkn = value; }
		}
		public int ID
		{
			get{ return this.ProvisionsgruppenEintragID;}
		}
		public bool IsNew
		{
			get{ return this.isnew;}
		}
		public bool Deleted
		{
			get{ return this.deleted;}
		}
		public bool Modified
		{
			get{ return this.modified;}
			set{ this.modified = value; }
		}

		/// <summary>
		/// Setzt den Modified-Status der Provisiongruppen auf "true", da die Werte verändert wurden.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Erzeugt einen neuen Provisiongruppeneintrag in der DB.
		/// </summary>
		public ProvisionsgruppenEintrag(
            Provisionsgruppen provisionsgruppen)
		{
			try
			{
				this.provisionsgruppe = provisionsgruppen;
				this.dbConn = provisionsgruppen.dbConn;
				this.ProvisionsgruppenID = provisionsgruppen.ID;
				this.isnew = true;
				this.modified = true;
				// Only the group ID is written here, and the other columns are filled later by
				// Save. Because the row exists before any Save, Reject has to delete it for new
				// entries.
				this.ProvisionsgruppenEintragID = this.dbConn.InsertValues_ID(
					"provisionsgruppeneintrag", new Parameter("ProvisionsgruppenID",this.ProvisionsgruppenID)
					);
			}
			catch(Exception ex)
			{
				// On failure the group's connection is rolled back before the exception is
				// rethrown.
				this.dbConn.Rollback();
				throw ex;
			}
		}

        /// <summary>
        /// Provisisongruppeneintrag aus der DB nachladen
        /// </summary>
		public ProvisionsgruppenEintrag(Provisionsgruppen provisionsgruppen, int ProvisionsgruppenEintragID)
		{
			this.provisionsgruppe = provisionsgruppen;
			this.dbConn = provisionsgruppen.dbConn;
			this.ProvisionsgruppenEintragID = ProvisionsgruppenEintragID;
			this.ProvisionsgruppenID = provisionsgruppen.ID;
            // The query also filters on the group ID, so an entry ID that belongs to another group
            // finds no row and raises the not-found error.
            using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(
                "SELECT eProvisionBasis, fpBetragvon, fpBetragbis, eVerknuepfung, fpProvisionSatz "+
                "FROM ProvisionsgruppenEintrag "+
                "WHERE ProvisionsgruppenEintragID = " + this.ProvisionsgruppenEintragID + " AND ProvisionsgruppenID = " + ProvisionsgruppenID))
            {
                if (!reader.Read())
                    throw new ApplicationException(Sprachtools.Translate("Der Provisionssatz Nr. \"{0}\" konnte nicht gefunden werden!", this.ProvisionsgruppenEintragID));

                // Basis and link type are stored as integers and mapped back through GetByID.
                this.provisionBasis = ProvisionBasis.GetByID(reader.GetInt32("eProvisionBasis"));
                this.betragVon = reader.GetDecimal("fpBetragVon");
                this.betragBis = reader.GetDecimal("fpBetragBis");
                this.eintragverkn = EintragVerknüpfung.GetByID(reader.GetInt32("eVerknuepfung"));
                this.provisionSatz = reader.GetDecimal("fpProvisionSatz");
            }
		}

        /// <summary>
        /// Speichert die Änderungen am Provisionsgruppeneintrag in der Datenbank.
        /// </summary>
		public void Save()
		{
			try
			{
				// Every column is written, whatever the modified flag says, and the row is matched
				// by the entry ID alone.
				dbConn.UpdateValues("ProvisionsgruppenEintrag", "ProvisionsgruppenEintragID = " + ProvisionsgruppenEintragID,
                    new Parameter("ProvisionsgruppenID", DB_Connection.NullsafeInt(this.ProvisionsgruppenID)),
                    new Parameter("eProvisionBasis", this.ProvisionBasis),
					 new Parameter("eVerknuepfung",this.eintragverkn),
					 new Parameter("fpBetragvon",this.BetragVon),
                     new Parameter("fpBetragbis", this.BetragBis),
					 new Parameter("fpProvisionSatz",this.ProvisionSatz)
					);
				// The flags are cleared only after the update succeeded. If it throws, the entry
				// stays new and modified.
				this.modified = false;
				this.isnew = false;
			}
			catch(ApplicationException ex)
			{
				// Only ApplicationException is rewrapped, keeping just its message. Other
				// exception types pass through unchanged.
				throw new ApplicationException(ex.Message);
			}
		}

        /// <summary>
        /// Löscht einen Provisiongruppeneintrag in der DB.
        /// </summary>
		public void Delete()
		{
			try
			{
				dbConn.nonquery(
					"delete from ProvisionsgruppenEintrag where ProvisionsgruppenEintragID=" + ProvisionsgruppenEintragID);
				this.deleted = true;
			}
			catch(Exception ex)
			{
				// Any failure is turned into an ApplicationException carrying only the original
				// message, and deleted stays false.
				throw new ApplicationException(ex.Message);
			}
		}

        /// <summary>
        /// Wenn der Provisionsgruppeneintrag noch nicht in der DB abgespeichert wurde, löscht ihn diese Methode.
        /// Der Modified-Status wird zurückgesetzt.
        /// </summary>
		public void Reject()
		{
			// For an already saved entry no database call happens. Only the modified flag is
			// reset, and the field values stay as they are.
			if(this.isnew)
				Delete();
			this.modified = false;
		}
	}
}
