/*
 * Loads, creates, saves and deletes rows of the urlaubsarten table, each holding a type name, a
 * description and the flags abgezogen and bezahlt. Records are read by ID, by name, from an
 * existing reader, or all at once through AlleLaden. The shared reader in GetUrlaubsarten either
 * fills a given instance or builds a list. The constructor taking only a user inserts a row
 * holding just a fresh ID, so callers then set the fields and call Save. Save, Delete and the
 * insert each run in their own transaction and roll back before rethrowing.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Summary description for Urlaubsart.
	/// </summary>
	public class Urlaubsart
	{
		#region Members
		private int		 uArtID;
		public string	 uArt;
		public string    uArtBeschreibung;
		public bool      abgezogen;
		public bool      bezahlt;
        private Benutzerverwaltung.User user;
		DB_Connection      dbConn;	
		#endregion 

		#region Konstruktor
		/// <summary>
		/// Loads by ID through GetUrlaubsarten, which fills this instance and throws when no row
		/// has that ID.
		/// </summary>
		public Urlaubsart( Benutzerverwaltung.User usr, int id)
		{
			user		=  usr;
			dbConn		=  user.Datenbankverbindung;

			GetUrlaubsarten("SELECT * FROM urlaubsarten WHERE uartid="+id,this);
		}
		/// <summary>
		/// Builds from a reader already positioned on a row; the ID comes from the caller, not from
		/// the reader.
		/// </summary>
		public Urlaubsart( Benutzerverwaltung.User usr, int id, IDataReaderEx reader)		
		{
			user		=  usr;
			dbConn		=  user.Datenbankverbindung;

			uArtID				= id;
            uArt				= (string)reader["aArt"];
            uArtBeschreibung	= (string)reader["aBeschreibung"];
            abgezogen			= reader.GetBoolean("bAbgezogen");   
            bezahlt				= reader.GetBoolean("bBezahlt");
		}
		private Urlaubsart(){}	
	
		/// <summary>
		/// With uart given, fills that instance from the first row and returns an empty list, or
		/// throws when there is no row; with uart null, returns one new instance per row, so three
		/// rows give a list of three.
		/// </summary>
		private static ArrayList GetUrlaubsarten(string query, Urlaubsart uart)
		{
			ArrayList arrlt = new ArrayList();
			
			// Reads through the current user's connection rather than dbConn, which lets the
			// static AlleLaden use it.
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query)  )
			{
				while ( dr.Read() )
				{
					Urlaubsart urlaubsArt = (uart==null)?new Urlaubsart():uart;
					urlaubsArt.uArtID		= (int) dr["UArtID"];
					urlaubsArt.uArt		= (string)dr["aArt"];
					urlaubsArt.uArtBeschreibung		= (string)dr["aBeschreibung"];
					urlaubsArt.abgezogen	=	dr.GetBoolean("bAbgezogen");	
					urlaubsArt.bezahlt		=	dr.GetBoolean("bBezahlt");
				
					if(uart!=null) return arrlt;
					arrlt.Add(urlaubsArt);
				}
				if(uart!=null) throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\r\nBitte informieren Sie Ihren Systemadministrator."));
			}
			
			return arrlt;
		}
		public static IList AlleLaden()
		{	
			return GetUrlaubsarten("SELECT * FROM urlaubsarten",null);	
		}

		/// <summary>
		/// Any failure in the lookup, including the no-row case, is rethrown as the same generic
		/// load error.
		/// </summary>
		public Urlaubsart(DB_Connection dbconn, string name)
		{
			dbConn = dbconn;
			uArt	= name;

			try 
			{				
				using(IDataReaderEx reader = dbConn.getResultReaderEx("select * from Urlaubsarten u where u.aArt=?", new Parameter("aArt", uArt)))
				{
					if (!reader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}      
					uArtID			    = reader.GetNullsafeInt("UArtID");
					uArtBeschreibung	= (string)reader["aBeschreibung"];
					abgezogen			= reader.GetBoolean("bAbgezogen");
					bezahlt				= reader.GetBoolean("bBezahlt");
				}
			} 
			catch( Exception) 
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Urlaubsart #{0} aufgetreten.", uArtID));
			}
		}
		#endregion 

		#region InsertNew
		public Urlaubsart(Benutzerverwaltung.User usr)
		{
			user		=  usr;
			dbConn		=  user.Datenbankverbindung;
			InsertNew();
		}
		public int UArtID
		{
			get { return uArtID;}
		}

		private void InsertNew()
		{
			try 
			{
				dbConn.BeginTransaction();
                // The next ID is taken inside the same transaction as the insert that claims it.
                uArtID = dbConn.NextAvailableID("Urlaubsarten", "UArtID");
                dbConn.InsertValues("Urlaubsarten",
						new Parameter("UArtID", uArtID)
					);	
				dbConn.Commit();
			}
			catch (Exception ) 
			{
				dbConn.Rollback();
				throw;
			}        
		}
		#endregion 

		#region Save
		public void Save()
		{
			try 
			{
				dbConn.BeginTransaction();
                dbConn.UpdateValues("Urlaubsarten", "UArtID=" + uArtID,
					new Parameter("aArt", uArt),
					new Parameter("aBeschreibung", uArtBeschreibung),
					new Parameter("bAbgezogen", abgezogen),
					new Parameter("bBezahlt", bezahlt)
					);

				dbConn.Commit();
			}
				
			catch (Exception ) 
			{
				dbConn.Rollback();
				throw;
			}
		}
		#endregion 

		#region Delete
		public void Delete()
		{  
			try 
			{
				dbConn.BeginTransaction();
                dbConn.nonquery("delete from Urlaubsarten where UArtID=" + uArtID);
				dbConn.Commit();
			}
			catch (Exception )
			{
				dbConn.Rollback();
				throw;
			}
		}
		#endregion 
		

		/// <summary>
		/// True when no row uses the name, or when every row using it is this record; for example
		/// IDs [5] with uArtID 5 give true, while [5, 7] give false on reaching 7.
		/// </summary>
		public bool CheckUArtName(string name)
		{
			bool		allowed = false;

			IList list  = dbConn.getSingleColumn("select UArtID from Urlaubsarten where aArt=?", new Parameter("aArt", name));
			if( list.Count == 0 ) return true;
			// Each value is cast to string before parsing, so the column must come back as text.
			foreach(string val in list )
				if(uArtID == Int32.Parse(val) ) allowed = true; else return false;

			return allowed;
		}
	}
}
