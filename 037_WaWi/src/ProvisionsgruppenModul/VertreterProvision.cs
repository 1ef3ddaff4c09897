/*
 * Holds one commission record of a sales representative as a row of the vertreterprovision table,
 * accessed through the user's database connection. The constructor that takes only a Vertreter
 * inserts a row at once and marks the object as new and modified. The other two constructors load
 * an existing row by ID and throw an ApplicationException when it is missing. Save writes every
 * column and clears both flags, while Save_verbucht and Save_Abschluss update only their own
 * columns. Reject removes a row that was inserted but never saved.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace ProvisionsgruppenModul
{
	public class VertreterProvision : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		public readonly DB_Connection dbConn;
		Benutzerverwaltung.User user;

		private decimal	provproz = 0;
		private decimal	provision = 0;
		/// <summary>
		/// Raw revenue that the commission is calculated from; it is stored in column
		/// fpBerechnungsbetrag.
		/// </summary>
		private decimal	fpUmsatzroh;
		private bool	modified;
		private bool	isnew;
		private bool	deleted;

		private int provisionberechnungperiodeID;
		public int ProvisionberechnungperiodeID 
		{
			get { return provisionberechnungperiodeID; }
			set { provisionberechnungperiodeID = value; }
		}
		
		private bool abgeschlossen=false;
		public bool Abgeschlossen
		{
			get { return this.abgeschlossen; }
			set { this.abgeschlossen = value; }
		}

		private bool verbucht=false;
		public bool Verbucht
		{
			get { return this.verbucht; }
			set { this.verbucht = value; }
		}


		//*********************
		#region Properties
		//*********************
		private WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBasis  eProvisionBasis;
		public WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBasis  ProvisionBasis
		{
			get {return this.eProvisionBasis;}
			set {this.eProvisionBasis=value;}
		}
		private string progruppe;
		public string Progruppe
		{
			get {return this.progruppe;}
			set {this.progruppe=value;}
		}
		public decimal Provproz
		{
			get {return this.provproz;}
			set {this.provproz=value;}
		}
		public decimal Provision
		{
			get {return this.provision;}
			set {this.provision=value;}
		}
		public decimal Umsroh
		{
			get {return this.fpUmsatzroh;}
			set {this.fpUmsatzroh=value;}
		}
		/// <summary>
		/// Stored in column datebuchung.
		/// </summary>
		public DatabaseLibrary.FenvitoDate dateBerechnung;

		string aProvisionArt;
		public String Provisionsart
		{
			get {return this.aProvisionArt;}
			set {this.aProvisionArt=value;}
		}
	
		/// <summary>
		/// Write-only; it is set by the constructors and Load, and Save writes it back.
		/// </summary>
		private int vertreterID;
		public int VertreterID
		{
			set {this.vertreterID=value;}
		}
		
		private int vertreterprovisionID;
		public int ID
		{
			get { return vertreterprovisionID; }
			set { vertreterprovisionID = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}
		public bool Deleted
		{
			get { return deleted; }
		}
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}
		#endregion


		//*****************
		#region Constructors
		//*****************
		public VertreterProvision( Benutzerverwaltung.User user, int VertreterprovisionID)
		{
			try
			{
				this.user = user;
				dbConn		= user.Datenbankverbindung;
				vertreterprovisionID	= VertreterprovisionID;
				Load();
			}
			catch(ApplicationException exc)
			{
				throw exc;
			}
		}
		public VertreterProvision(Vertreter Vertreter)
		{
			try
			{
				this.user = Vertreter.User;
				dbConn = user.Datenbankverbindung;
				vertreterID = Vertreter.ID;
				// The row exists in the database from here on with only VertreterID filled, so an
				// unsaved instance has to be removed with Reject or Delete.
				vertreterprovisionID = dbConn.InsertValues_ID(
					"vertreterprovision",
					new Parameter("VertreterID", Vertreter.ID));
				isnew = true;
				modified = true;
			}
			catch (ApplicationException exc)
			{
				throw exc;
			}
		}

		public VertreterProvision(Vertreter Vertreter, int VertreterprovisionID)
		{
			try
			{
				// The connection is taken from the representative, and Load then overwrites the ID
				// with the value from the row.
				vertreterID	= Vertreter.ID;
				dbConn		= Vertreter.dbConn;
				vertreterprovisionID = VertreterprovisionID;
				Load();
			}
			catch(ApplicationException exc)
			{
				throw exc;
			}
		}
		#endregion


		//*********************
		#region private Methods
		//*********************

		private void Load()
		{
			try
			{
				// The numeric ID is appended to the query text, for example WHERE
				// VertreterprovisionID=42; only the first row read is used.
				using(IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM vertreterprovision WHERE VertreterprovisionID=" + vertreterprovisionID))
				{
					if(rd.Read())
					{
						// Every field is replaced from the row, including the vertreterID given to
						// the constructor.
						this.vertreterprovisionID = rd.GetNullsafeInt("vertreterprovisionID");
						this.vertreterID = rd.GetNullsafeInt("vertreterID");
						this.Provision = rd.GetDecimal("fpprovision");
						this.fpUmsatzroh = rd.GetDecimal("fpBerechnungsbetrag");
						this.progruppe = rd.GetString("aProGruppe");
						this.aProvisionArt = rd.GetString("aProvisionArt");
						this.provproz = rd.GetDecimal("fpprovproz");
						this.verbucht = rd.GetBoolean("bVerbucht");
						this.eProvisionBasis = WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBasis.GetByID(rd.GetInt32("eProvisionBasis"));
						this.dateBerechnung = rd.GetFenvitoDate("datebuchung");
						this.abgeschlossen = rd.GetBoolean("bAbgeschlossen");
						this.provisionberechnungperiodeID = rd.GetNullsafeInt("provisionberechnungperiodeID");
					}
					else
						throw new ApplicationException(
							Sprachtools.Translate("Die Vertreterprovision konnte nicht gefunden werden!"));
				}
			}
			catch(ApplicationException exc)
			{
				throw exc;
			}
		}
		#endregion


		#region public methods
		public void SetModified()
		{
			modified = true;
		}
		public void Save()			
		{
			try
			{
				// All values are written by ID in one update; afterwards the object counts as
				// saved, so Reject no longer deletes it.
				dbConn.UpdateValues("vertreterprovision", "VertreterprovisionID=" + vertreterprovisionID,
					new Parameter("VertreterID", DB_Connection.NullsafeInt(vertreterID)),
					
					new Parameter("aProgruppe", progruppe),
					new Parameter("aProvisionArt", aProvisionArt),
					new Parameter("bAbgeschlossen", abgeschlossen),
					new Parameter("eProvisionBasis", eProvisionBasis),
					new Parameter("ProvisionberechnungperiodeID", DB_Connection.NullsafeInt(provisionberechnungperiodeID)),		
				new Parameter("bVerbucht", verbucht),
				new Parameter("fpProvision", provision),
					new Parameter("fpBerechnungsbetrag", fpUmsatzroh),
					new Parameter("fpProvProz", provproz),
					new Parameter("dateBuchung", dateBerechnung)					
				);
				modified = false;
				isnew = false;
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}

		public void Save_verbucht()			
		{
			// This always writes true and leaves the verbucht field and the modified flag
			// unchanged.
			dbConn.UpdateValues("vertreterprovision", "VertreterprovisionID=" + vertreterprovisionID,
				new Parameter("bVerbucht", true)
				);
		}

		public void Save_Abschluss()			
		{
			// Only the closing flag and the period ID are written; all other columns and the
			// modified flag stay as they are.
			dbConn.UpdateValues("vertreterprovision", "VertreterprovisionID=" + vertreterprovisionID,
				new Parameter("bAbgeschlossen", abgeschlossen),
				new Parameter("ProvisionberechnungperiodeID", DB_Connection.NullsafeInt(provisionberechnungperiodeID))
				);
		}
		
		public void Delete()
		{
			// The object remains usable; only the deleted flag records the removal.
			dbConn.nonquery("DELETE FROM vertreterprovision WHERE VertreterprovisionID=" + vertreterprovisionID);
			// Markierung setzen
			deleted = true;
		}
		public void Reject()
		{
			// After a successful Save, isnew is false, so only a row that was inserted and never
			// saved is deleted. In every case, modified is cleared without restoring earlier
			// values.
			if(isnew)
				Delete();
			modified = false;
		}
		#endregion
	}
}
