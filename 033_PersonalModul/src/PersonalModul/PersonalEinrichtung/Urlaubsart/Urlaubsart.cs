/*
 * Represents one leave type from the urlaubsarten table: a name and a description held as JSON
 * text through ZJson in the user's language, plus the two flags abgezogen and bezahlt. An instance
 * comes from a freshly inserted row, a lookup by ID or by name, an already positioned reader, or
 * AlleLaden for the whole table. GetUrlaubsarten does the reading for the ID lookup and for
 * AlleLaden. Property changes stay in memory until Save writes them. Delete, InsertNew and Save
 * each run in a transaction that is rolled back on failure, and the exception is then rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.PersonalEinrichtung.Urlaubsart
{
	public class Urlaubsart
	{
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// The uArt and uArtBeschreibung properties read and write through these two ZJson values,
		/// and Save stores their JSON text.
		/// </summary>
		ZJson jsonUArtBeschreibung;
		ZJson jsonUArt;

		/// <summary>
		/// These map to the bAbgezogen and bBezahlt columns and are written back by Save.
		/// </summary>
		public bool abgezogen;
		public bool bezahlt;

		private int uArtID;

		/// <summary>
		/// Only GetUrlaubsarten uses this constructor, to create the empty instances it then fills
		/// from each row.
		/// </summary>
		private Urlaubsart()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			ISOcode lng = user.ISO639_2B;
			jsonUArt = new ZJson(lng);
			jsonUArtBeschreibung=new ZJson(lng);

		}

		public Urlaubsart(User Usr)
		{
			this.user = Usr;
			dbConn = user.Datenbankverbindung;
			ISOcode lng = user.ISO639_2B;
			jsonUArt = new ZJson(lng);
			jsonUArtBeschreibung=new ZJson(lng);
			// Creates the table row at once, so the new leave type exists before the first Save.
			// Its ID is the one InsertValues_ID returns for a null UArtID.
			InsertNew();
		}

		public Urlaubsart(User Usr,int ID)
		{
			this.user = Usr;
			dbConn = user.Datenbankverbindung;
			ISOcode lng = user.ISO639_2B;
			jsonUArt = new ZJson(lng);
			jsonUArtBeschreibung=new ZJson(lng);
			// Passing this makes GetUrlaubsarten fill this instance from the first matching row;
			// when no row matches, it throws.
			GetUrlaubsarten("SELECT * FROM urlaubsarten WHERE UArtID="+ID.ToString(),this);
		}

		public Urlaubsart(DB_Connection DBconn,string Name)
		{
			this.dbConn=DBconn;
			this.user = User.Current;
			ISOcode lng = user.ISO639_2B;
			jsonUArt = new ZJson(lng);
			jsonUArtBeschreibung=new ZJson(lng);
			try  
			{
				// A null or empty name selects rows whose aArt is an empty string or an empty JSON
				// object. Any other name matches when the escaped name appears anywhere in aArt.
				// Only the first matching row is used.
				string name = string.IsNullOrEmpty(Name) ? " IN ('','{}')" : " LIKE '%" + DbTools.Escape(Name) + "%'";
				using (IDataReaderEx reader=dbConn.getResultReaderEx("SELECT * FROM urlaubsarten WHERE aArt"+name))
				{
					if(!reader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
					this.uArtID=reader.GetInt32("UArtID");
					this.jsonUArt=new ZJson(lng,reader.GetString("aArt"));
					this.jsonUArtBeschreibung=new ZJson(lng,reader.GetString("aBeschreibung"));
					this.abgezogen=reader.GetBoolean("bAbgezogen");
					this.bezahlt=reader.GetBoolean("bBezahlt");
				}
			}			
			catch(Exception) 
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Urlaubsart #{0} aufgetreten.",uArtID));
			}
		}

		/// <summary>
		/// Reads the reader's current row without advancing it; the ID comes from the caller and
		/// not from the reader.
		/// </summary>
		public Urlaubsart(User Usr,int ID,IDataReaderEx Reader)
		{
			user = Usr;
			dbConn = user.Datenbankverbindung;
			ISOcode lng = user.ISO639_2B;
			this.uArtID=ID;
			this.jsonUArt=new ZJson(lng,Reader.GetString("aArt"));
			this.jsonUArtBeschreibung=new ZJson(lng,Reader.GetString("aBeschreibung"));
			this.abgezogen=Reader.GetBoolean("bAbgezogen");
			this.bezahlt=Reader.GetBoolean("bBezahlt");
		}

		public int UArtID
		{
			get	{return uArtID;}
		}

		public string uArt
		{
			get {return jsonUArt.GetString();}
			set {jsonUArt.SetString(value);}
		}

		public string uArtBeschreibung
		{
			get {return jsonUArtBeschreibung.GetString();}
			set {jsonUArtBeschreibung.SetString(value);}
		}

		public bool CheckUArtName(string Name)
		{
			// Searches for the name as a JSON string value following a colon, so it matches the
			// name in any language entry. A name found only on this record's own row still counts
			// as free: renaming record 5 to its own name gives true, while a match on record 7
			// gives false.
			IList test=dbConn.getSingleColumn("SELECT UArtID FROM urlaubsarten WHERE aArt LIKE '%:\""+DbTools.Escape(Name)+"\"%'");
			if(test.Count==0)
			{
				return true;
			}
			foreach(string s in test)
			{
				if(uArtID!=Convert.ToInt32(s))
				{
					return false;
				}					
			}
			return true;
		}


		/// <summary>
		/// Failures are rolled back and passed on to the caller, so the caller knows the row is
		/// still there.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM urlaubsarten WHERE UArtID="+uArtID.ToString());
				dbConn.Commit();
			}
			catch(Exception) {dbConn.Rollback(); throw;}
		}

		private void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();
				uArtID=dbConn.InsertValues_ID("urlaubsarten",new Parameter("UArtID",null));
				dbConn.Commit();
			}
			catch(Exception) {dbConn.Rollback(); throw;}
		}

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Writes both JSON texts and both flags for this ID. On failure the error reaches
				// the caller, and the dialog relies on that to restore its values.
				dbConn.UpdateValues("urlaubsarten","UArtID="+uArtID,new Parameter("aArt",jsonUArt.JSON),new Parameter("aBeschreibung",jsonUArtBeschreibung.JSON),new Parameter("bAbgezogen",abgezogen),new Parameter("bBezahlt",bezahlt));
				dbConn.Commit();
			}
			catch(Exception) {dbConn.Rollback(); throw;}
		}

		public static List<Urlaubsart> AlleLaden()
		{
			// Loads every leave type; the query has no ORDER BY, so the order is left to the
			// database.
			return GetUrlaubsarten("SELECT * FROM urlaubsarten",null);
		}

		private static List<Urlaubsart> GetUrlaubsarten(string Query,Urlaubsart Uart)
		{
			List<Urlaubsart> liste=new List<Urlaubsart>(); 
			ISOcode lng = User.Current.ISO639_2B;
			using (IDataReaderEx reader=User.Current.Datenbankverbindung.getResultReaderEx(Query))
			{
				while (reader.Read())
				{
					// With a target instance, the first row fills it and the method returns an
					// empty list at once. Without one, each row gets its own new instance.
					Urlaubsart uart= (Uart == null) ? new Urlaubsart() : Uart;
					uart.uArtID=reader.GetInt32("UArtID");
					uart.jsonUArt.JSON = reader.GetString("aArt");
					uart.jsonUArtBeschreibung.JSON = reader.GetString("aBeschreibung");
					uart.abgezogen=reader.GetBoolean("bAbgezogen");
					uart.bezahlt=reader.GetBoolean("bBezahlt");
					if(Uart!=null) {return liste;}
					liste.Add(uart);
				}
				// This point is reached with a target instance only when the query returned no
				// row.
				if(Uart!=null) 
				{
					throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\r\nBitte informieren Sie Ihren Systemadministrator."));
				}
			}
			return liste;
		}
	}
}
