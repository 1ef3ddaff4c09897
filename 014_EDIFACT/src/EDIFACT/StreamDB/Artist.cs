/*
 * Holds one row of the "artists" table in memory and moves it to and from the database through the
 * DB_Connection given to the constructor. Load fills the fields from a row by ID, Save inserts or
 * updates inside a transaction, and Delete removes the row together with its address, bank
 * connection and role assignments in one transaction. The address and bank connection are held
 * both as IDs and as objects: a setter keeps the two in step, and a getter loads the object on
 * first read. Two artists are equal when their IDs are equal.
 */
using System;
using System.Data;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// Artist
	/// </summary>
	public class Artist : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		private int		id;
		private string	name;
		private string	vorname;
		private int		adressenid;
		private Adresse adresse;
		private int		bankverbindungid;
		private Bankverbindung bankverbindung;
		/// <summary>
		/// Stays true until Save succeeds or Load finds a row.
		/// </summary>
		private bool		 isnew;
		private bool		 modified;
		DB_Connection		 streamdbcon;
		
		public Artist(DB_Connection streamdbcon)
		{
			isnew = true;
			id = 0;
			name = "";
			vorname = "";
			adressenid = 0;
			bankverbindungid = 0;
			this.streamdbcon = streamdbcon; 
		}
		
		#region IDatensatz Members
		/// <summary>
		/// The property setters never raise this flag, so callers must call this after changing a
		/// value.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		public void Reject()
		{}

		public void Save()
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Künstlers: Keine gültige Datenbankverbindung übergeben."));
			}
			streamdbcon.BeginTransaction();
			try
			{
				// ID is not among the columns written; on update it only picks the row in the
				// where clause.
				Parameter[] myparameter = { 
											  new Parameter("Name", Name),
											  new Parameter("Vorname", Vorname),
											  new Parameter("AdressenID", AdressenID),
											  new Parameter("BankverbindungID", BankverbindungID)
										  };
				if (IsNew)
				{
					// The ID the insert returns is stored, so a later Save takes the update
					// branch.
					ID = streamdbcon.InsertValues_ID("artists", myparameter);
				}
				else
				{
					streamdbcon.UpdateValues("artists", "ID=" + ID.ToString(), myparameter);
				}
				// Reached only when the insert or update did not throw.
				isnew = false;
				modified = false;
				streamdbcon.Commit();
			}
			catch(Exception ex)
			{
				// The transaction is rolled back before the error is rethrown with the translated
				// message.
				streamdbcon.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Künstlers: {0}", ex.Message));
			}
		}

		public void Load(int id)
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Künstlers: Keine gültige Datenbankverbindung übergeben."));
			}
			using (IDataReaderEx dreader = streamdbcon.getResultReaderEx("Select * from artists where ID = "+id.ToString()))
			{
				// If no row matches, every field and flag keeps its previous value, so the object
				// stays new.
				if (dreader.Read())
				{
					ID = dreader.GetInt32("ID");
					Name = dreader.GetString("Name");
					Vorname = dreader.GetString("Vorname");
					AdressenID = dreader.GetNullsafeInt("AdressenID");
					BankverbindungID = dreader.GetNullsafeInt("BankverbindungID");
					isnew = false;
					modified = false;
				}
			}
		}

		public void Delete()
		{
			streamdbcon.BeginTransaction();
			try
			{
				streamdbcon.DeleteRow("artists", "ID="+ID.ToString());
				// The Adresse getter creates and loads the address from AdressenID when none is
				// held yet, so this check reads it from the database first.
				if (Adresse != null)
					Adresse.Delete();
				if (Bankverbindung != null)
					Bankverbindung.Delete();
				ArtistRoleZuordnung.Delete(0, 0, ID, 0);
				// All three deletes share one transaction, so a failure in any of them rolls back
				// the artist row as well.
				streamdbcon.Commit();
			}
			catch(Exception e)
			{
				streamdbcon.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Artist: {0}", e.Message));
			}
		}
		
		#endregion

		#region Operatoren
		public static bool operator ==(Artist a1, Artist a2)
		{
			// The casts to object make these comparisons use reference equality instead of calling
			// this operator again.
			if ((object)a1 == null)
			{
				return ((object)a2 == null);
			}
			return a1.Equals(a2);
		}

		public static bool operator !=(Artist a1, Artist a2)
		{
			return !(a1 == a2);	//also den Equals-Operator umdrehen
		}
		#endregion

		#region Object-Overrides
		/// <summary>
		/// Only IDs are compared, so two unsaved artists (both ID 0) count as equal.
		/// </summary>
		public override bool Equals(object Obj)
		{
			if (!(Obj is Artist))
				return false;
			Artist a2 = (Artist) Obj;
			return this.ID == a2.ID;
		}
		#endregion

		#region Properties
		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Vorname
		{
			get { return vorname; }
			set { vorname = value; }
		}

		/// <summary>
		/// Example: Vorname "Jan", Name "Berg" gives "Jan Berg"; an empty Vorname gives "Berg"; an
		/// empty Name gives "Jan" with no trailing space.
		/// </summary>
		public string VollName
		{
			get
			{
				string naam = String.Empty;
				if (Vorname != String.Empty)
				{
					naam += Vorname;
					if (Name != String.Empty)
					{
						naam += " ";
					}
				}
				naam += Name;
				return naam;
			}
		}

		public int AdressenID
		{
			get { return adressenid; }
			set { adressenid = value; }
		}

		public Adresse Adresse
		{
			get 
			{ 
				// Loaded lazily on first read, using whatever AdressenID holds at that moment.
				if (adresse == null)
				{
					adresse = new Adresse(streamdbcon);
					adresse.Load(AdressenID);
				}
				return adresse;
			}
			set 
			{ 
				// Setting null sets the ID to 0, and the next read then loads an address for ID 0.
				if (value == null)
				{
					AdressenID = 0;
				}
				else
				{
					AdressenID = value.ID;
				}
				adresse = value;
			}
		}

		public int BankverbindungID
		{
			get { return bankverbindungid; }
			set { bankverbindungid = value; }
		}

		public Bankverbindung Bankverbindung
		{
			get 
			{ 
				// Same lazy loading as Adresse, keyed by BankverbindungID.
				if (bankverbindung == null)
				{
					bankverbindung = new Bankverbindung(streamdbcon);
					bankverbindung.Load(BankverbindungID);
				}
				return bankverbindung; 
			}
			set 
			{ 
				if (value == null)
				{
					BankverbindungID = 0;
				}
				else
				{
					BankverbindungID = value.ID;
				}
				bankverbindung = value;
			}
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get{return modified;}
		}
		
		#endregion
	}
}
