/*
 * Represents one row of the fehlzeitarten table: a localized name and remarks held as ZJson, plus
 * two flags. The User-only constructor inserts a row with the next free ID at once, and the ID
 * constructor loads an existing row. Save writes all columns back and Delete removes the row, each
 * in its own transaction. CheckFArtName lets a caller reject a name another row already uses, and
 * AlleLaden loads every row.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.PersonalEinrichtung.Fehlzeitart
{
	public class Fehlzeitart
	{
		/// <summary>
		/// Both ZJson values are bound to the user's ISO 639-2/B code. The properties go through
		/// ToString/SetString, while Save stores the JSON.
		/// </summary>
		private ZJson zjBemerkungen;
		private ZJson zjName;
		private User user;
		private DB_Connection dbConn;

		public bool Bezahlt;

		public bool Entschuldigt;
		internal int fehlzeitartID;

		/// <summary>
		/// Uses the current user and empty texts, touches no database and leaves fehlzeitartID at
		/// 0.
		/// </summary>
		internal Fehlzeitart()
		{
			user=WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn=user.Datenbankverbindung;
			ISOcode idName=user.ISO639_2B;
			zjName=new ZJson(idName);
			zjBemerkungen=new ZJson(idName);
		}

		public Fehlzeitart(User Usr)
		{
			user=Usr;
			dbConn=user.Datenbankverbindung;
			// InsertNew runs first; if it throws, no object is built. The new row holds only its
			// ID until Save.
			InsertNew();
			ISOcode idName=user.ISO639_2B;
			zjName=new ZJson(idName);
			zjBemerkungen=new ZJson(idName);
		}

		public Fehlzeitart(User Usr,int ID)
		{
			user=Usr;
			dbConn=user.Datenbankverbindung;
			fehlzeitartID=ID;
			try
			{
				ISOcode idName=user.ISO639_2B;
				using(IDataReaderEx idr=dbConn.getResultReaderEx("SELECT * FROM fehlzeitarten WHERE FArtID="+fehlzeitartID.ToString()))
				{
					// A missing row throws here. The catch below turns it, like any read error,
					// into an ApplicationException naming the ID, dropping the original exception.
					if(idr.Read())
					{
						zjName=new ZJson(idName,idr.GetString("aName"));
						zjBemerkungen=new ZJson(idName,idr.GetString("aBemerkungen"));
						Entschuldigt=idr.GetBoolean("bEntschuldigt");
						Bezahlt=idr.GetBoolean("bBezahlt");
					}
					else
						throw(new Exception());
				}
			}
			catch(Exception)
			{
				throw(new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Fehlzeitart #{0} aufgetreten.",(object)fehlzeitartID)));
			}
		}

		public int ID {get{return fehlzeitartID;}}

		public string Bemerkungen
		{
			get{return zjBemerkungen.ToString();}
			set{zjBemerkungen.SetString(value);}
		}

		public string Name
		{
			get{return zjName.ToString();}
			set{zjName.SetString(value);}
		}

		public bool CheckFArtName(string Name)
		{	//überprüft, ob der angegebene Name noch keiner anderen Fehlzeitart gehört
			List<int> idt=dbConn.getSingleColumn_Int32("SELECT FArtID FROM fehlzeitarten WHERE aName=?",new Parameter("aName",Name));
			// If no row has the name, it is free. Otherwise it is free only if a match is this
			// object: renaming ID 5 to its own name finds [5] and returns true.
			if(idt.Count==0)
				return true;
			foreach(int v in idt)
			{
				if(fehlzeitartID==v)
					return(true);
			}
			return(false);
		}

		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM fehlzeitarten WHERE FArtID="+fehlzeitartID.ToString());
				dbConn.Commit();
			}
			catch(Exception)
			{dbConn.Rollback();throw;}
		}

		private void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();
				// Getting the ID and inserting share one transaction, so a failure rolls both back
				// and rethrows.
				fehlzeitartID=dbConn.NextAvailableID("fehlzeitarten","FArtID");
				dbConn.InsertValues("fehlzeitarten",new Parameter("FArtID",fehlzeitartID));
				dbConn.Commit();
			}
			catch(Exception)
			{dbConn.Rollback();throw;}
		}

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// All four columns are overwritten every time, so the object must hold the full
				// state.
				dbConn.UpdateValues("fehlzeitarten","FArtID="+fehlzeitartID.ToString(),new Parameter("aName",zjName.JSON),new Parameter("aBemerkungen",zjBemerkungen.JSON),new Parameter("bEntschuldigt",Entschuldigt),new Parameter("bBezahlt",Bezahlt));
				dbConn.Commit();
			}
			catch(Exception)
			{dbConn.Rollback();throw;}
		}

		public static List<Fehlzeitart> AlleLaden()
		{
			List<Fehlzeitart> fehlzeitartLaden=new List<Fehlzeitart>();
			List<int> idFArt=User.Current.Datenbankverbindung.getSingleColumn_Int32("SELECT FArtID FROM fehlzeitarten");
			foreach(int v in idFArt)
			{
				// Each row is loaded with its own query; a single failure aborts the whole list.
				Fehlzeitart fehlzeitart=new Fehlzeitart(User.Current,v);
				fehlzeitartLaden.Add(fehlzeitart);
			}
			return fehlzeitartLaden;
		}
	}
}
