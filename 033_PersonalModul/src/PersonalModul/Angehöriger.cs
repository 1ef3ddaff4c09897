/*
 * Represents one relative of an employee and its address, loaded from or written to an Angehoerige
 * row. Loading by ID reads the row and its address. The other two constructors insert a row at
 * once with a new ID, holding only the key, PersID and AnschriftID. Save stores the address first
 * and then updates the row's text and date columns. The flags isnew, modified and deleted record
 * where the object stands against the database.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für Angehöriger.
	/// </summary>
	public class Angehöriger
	{
		public DatabaseLibrary.DB_Connection dbConn;
		public WindowsControlLibrary.AnschriftControls.Anschrift anschrift;
		public DatabaseLibrary.ZephirDate Geburtstag;
		public WindowsControlLibrary.Benutzerverwaltung.User user;
		private Personal personal;
		private bool deleted;
		private bool isnew;
		private bool modified;
		private int angehörigeID; 
		public string Anmerkungen;
		public string Email;
		public string Nachname;
		public string Status;
		public string Telefon;
		public string Vorname;
		
		public Angehöriger(Personal Personal,int ID)
		{
			personal = Personal;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			this.angehörigeID = ID;
			// Any failure in this block, including a missing row, is replaced by one generic load
			// error that carries the ID, so the inner message is lost.
			try
			{				
				int anschriftID;
				IDataReaderEx reader = dbConn.getResultReaderEx("select * from Angehoerige a where a.AngehoerID= " + AngehörigID.ToString());
				try
				{
					if (!reader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator.")); 
					}

					// Columns that hold DBNull are read as null strings.
					Status = reader["aStatus"] as string;
										
					Nachname = reader["aNachname"] as string;
					Vorname = reader["aVorname"] as string;					
					// AnschriftID is converted through DBToInt because the raw value comes from
					// the reader.
					anschriftID = DB_Connection.DBToInt(reader["AnschriftID"]);

					Telefon = reader["aTelefon"] as string;
					Email = reader["aEmail"] as string;
					
                    Geburtstag = reader.GetZephirDate("dateGebDat");
					Anmerkungen = reader["aAnmerkungen"] as string;	
				}
				finally
				{
					// The reader is disposed even when the missing-row exception is thrown.
					if( reader!=null ) reader.Dispose();
				}

				// The address is loaded only after the reader is closed, using the ID read from
				// the row.
				anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(anschriftID);				

				// A loaded relative is neither new nor modified.
				isnew = false;
				modified = false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des/der Angehörigen #{0}\" aufgetreten.",AngehörigID));
			}
		}
		public Angehöriger(Personal Personal)
		{
			personal = Personal;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			// The address must exist before InsertNew, because the insert writes its AnschriftID.
			anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift();
			//Insert and get angehörigeID
			InsertNew();
		}
		public Angehöriger(Personal Personal, Angehöriger Angehöriger)
		{
			isnew = true;
			personal = Personal;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			Anmerkungen = Angehöriger.Anmerkungen;
			// The new relative's row is inserted with the cloned address's AnschriftID.
			anschrift = Angehöriger.anschrift.Clone();
			Email = Angehöriger.Email;
			Geburtstag = Angehöriger.Geburtstag;
			Nachname = Angehöriger.Nachname;
			Status = Angehöriger.Status;
			Telefon = Angehöriger.Telefon;
			Vorname = Angehöriger.Vorname;
			//Insert and get angehörigeID
			InsertNew();
		}

		public bool Deleted
		{
			get{return deleted;}
		}

		public bool IsNew
		{
			get{return isnew;}
		}
		
		public bool Modified
		{
			get{return modified;}
		}

		public int AngehörigID
		{
			get{return this.angehörigeID;}
		}
		
		public void Delete()
		{			
			// Eintrag in der Datenbank löschen
			dbConn.nonquery("delete from Angehoerige where AngehoerID=" + angehörigeID.ToString());
			// The address row is left untouched; only the relative's row is deleted.
			isnew = false;
			deleted = true;
		}

		public void InsertNew()
		{			
			// The ID is taken inside the transaction with the insert, so it is reserved before the
			// row is written.
			dbConn.BeginTransaction();
			angehörigeID = dbConn.NextAvailableID("Angehoerige" , "AngehoerID");
			modified = true;
			
			// Neuen Eintrag in der Datenbank erstellen
			string sqlInsert = "insert into Angehoerige(AngehoerID,PersID,AnschriftID) values("+
				angehörigeID.ToString()+","+personal.PersID.ToString()+","+this.anschrift.AnschriftID.ToString()+")";
			// Only the key, owner and address link are inserted here; the names, contact fields
			// and birthday reach the row only through Save.
			dbConn.nonquery(sqlInsert);
			isnew = true;	
			dbConn.Commit();
		}
		public void Save()
		{
			// The address is saved before the relative's row, and then both flags are cleared to
			// show the object matches the database.
			anschrift.Save();
				
			dbConn.UpdateValues("Angehoerige" ,"AngehoerID=" + AngehörigID.ToString() , new Parameter("aStatus",Status) , 
				new Parameter("aNachname",Nachname) , new Parameter("aVorname",Vorname) , 
				new Parameter("aTelefon",Telefon) , new Parameter("aEmail",Email) , 
				new Parameter("aAnmerkungen",Anmerkungen), new Parameter("dateGebDat",Geburtstag));

			isnew = false;
			modified = false;
		}
	}
}
