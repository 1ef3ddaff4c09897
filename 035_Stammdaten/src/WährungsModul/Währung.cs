/*
 * Represents a currency record stored in the waehrung table, with changes to most properties
 * reported to a history object. A new instance reserves the next free ID and logs its creation,
 * while an existing one is loaded by ID with history switched off during loading. GetByID can
 * serve instances from an optional static cache that is switched by CacheDataFromDB_Währung, and
 * GetByTag finds a record by short name or name. Save and Delete write the record and its history
 * in one transaction and roll back on failure.
 */
using DatabaseLibrary.Base;
using DatabaseLibrary;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Data.Odbc;
using System.Collections;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Änderungsverfolgung;

namespace WährungsModul
{
	/// <summary>
	/// Enthält die Informaiton über eine Währung
	/// </summary>
	public partial class Währung : IDatensatz, IDatabaseRow
	{
		/// <summary>
		///  Gibt den History Datensatz zu dieser Währung zurück
		/// </summary>
		public WindowsControlLibrary.Änderungsverfolgung.History History 
		{
			get 
			{
				// The history object is created on first access, so the constructors can already
				// use it; the load constructor turns it off before setting any property.
				if(history==null)
					history = new WährungHistory(this);
				return history;
			}
		}

		private WindowsControlLibrary.Änderungsverfolgung.History history;
		private DB_Connection dbConn;
		private bool modified;
		private bool isnew;
		private bool deleted;
	
		private int währungID;
		private string wKZ="";
		private string bezeichnung="";
		private string kurzbez="";
		
		private decimal kurs;
		private int nachkommastellen;
		private DateTime stand;
		private string zwischenRunden = "";

		/// <summary>
		/// A static cache keyed by currency ID and shared by all callers; null means caching is
		/// off.
		/// </summary>
		private static Hashtable ht_cache;

		/// <summary>
		/// erstellt eine neue Währung
		/// </summary>
		/// <param name="dbConn"></param>
		public Währung(DB_Connection dbConn) 
		{
			try
			{
				this.dbConn = dbConn;
				isnew = true;
				// The ID is reserved here, but no row exists until Save inserts one.
				währungID = dbConn.NextAvailableID("waehrung","waehrungID");
				History.LogCreation();
			}
			catch(Exception e)
			{	
				this.dbConn.Rollback();
				throw e;
			}			
		}

		/// <summary>
		/// lädt die Daten einer bereits vorhanden Währung
		/// </summary>
		/// <param name="dbConn"></param>
		/// <param name="WährungsID"></param>
		private Währung(DB_Connection dbConn,int WährungsID) 
		{
			try
			{
				// Fields are filled through the property setters, so history is off here to keep
				// loaded values from being logged as changes; it is turned back on after the
				// reader is closed.
				this.History.Enabled = false;			
				this.dbConn=dbConn;
				this.währungID = WährungsID;

				using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT "+dbConn.Functions.SQL_Cache.ExpressionString+" * FROM waehrung WHERE WaehrungID=" + währungID))
				{
					// A missing row raises an exception, which the catch block rethrows as an
					// ApplicationException carrying only the message.
					if(!dr.Read()) throw new Exception(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",währungID));
					this.Bezeichnung	= dr.GetString("aWaehrung");
					this.Kurzbez		= dr.GetString("aKuerzel");
					this.Kurs			= dr.GetDecimal("fpKurs");
					this.Nachkommastellen=dr.GetInt32("Nachkommastellen");
					this.ZwischenRunden = dr.GetString("ZwischenRunden");
					this.WKZ			= dr.GetString("aWKZ");
					this.stand			= dr.GetDateTime("dateAktDatum");
				}
				this.History.Enabled = true;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message);
			}
		}

		public static Währung GetByID(int währungID)
		{
			// Without a cache, every call loads a fresh instance. With a cache, repeated calls for
			// the same ID return the same object, so changes made through one holder are seen by
			// all.
			if(ht_cache == null)
			{
				return new Währung(User.Current.Datenbankverbindung,währungID);
			}
			else
			{
				if(ht_cache.ContainsKey(währungID))
					return (Währung)ht_cache[währungID];
				else
				{
					Währung u = new Währung(User.Current.Datenbankverbindung,währungID);
					if(ht_cache != null)
						if(!ht_cache.ContainsKey(währungID))
							ht_cache.Add(währungID,u);
					return u;
				}
			}
		}

		public static bool CacheDataFromDB_Währung
		{
			get
			{
				return ht_cache != null;	
			}
			set
			{
				// Turning the cache off drops all cached instances. Turning it on while it is
				// already on keeps the existing entries.
				if(!value)
				{
					if(ht_cache != null)
					{
						ht_cache = null;
					}
				}
				else
				{
					if(ht_cache == null)
					{
						ht_cache = new Hashtable();
					}
				}
			}
		}

		/// <summary>
		/// Liefert die Währung, deren aKuerzel-Feld oder aWaehrung-Feld mit kurzBez übereinstimmt zurück. Gibt null, wenn die Währung nicht exisitiert
		/// </summary>
		/// <param name="kurzBez"></param>
		/// <returns></returns>
		public static Währung GetByTag(string kurzBez)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			
			// The same value is bound to both placeholders, so a match on either the short name or
			// the full name is found; no match yields null text and a null result.
			string text=dbConn.gettext("SELECT "+dbConn.Functions.SQL_Cache.ExpressionString+" WaehrungID FROM waehrung WHERE aKuerzel=? or aWaehrung=?",
				new Parameter("aKuerzel",kurzBez),
				new Parameter("aWaehrung",kurzBez));
			if(text!=null)
			{
				int BenID = int.Parse(text);
				// This lookup always loads from the database and neither reads nor fills the
				// cache.
				return new Währung(User.Current.Datenbankverbindung,BenID);
			}
			return null;
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				// Each tracked setter passes the field label, the old value and the new value to
				// the history before assigning.
				History.OnUpdateValue("Bezeichnung",bezeichnung,value);
				bezeichnung = value;
			}
		}

		public string Kurzbez
		{
			get
			{
				return kurzbez;
			}
			set
			{
				History.OnUpdateValue("Kurzbeichnung",kurzbez,value);
				kurzbez=value;
			}
		}

		public decimal Kurs
		{
			get
			{
				return kurs;
			}
			set
			{
				History.OnUpdateValue("Kurs",kurs,value);
				kurs=value;
			}
		}
		
		public int Nachkommastellen
		{
			get
			{
				return nachkommastellen;
			}
			set
			{
				History.OnUpdateValue("Nachkommastellen",nachkommastellen,value);
				nachkommastellen=value;
			}
		}

		public DateTime Stand
		{
			get
			{
				return stand;
			}
			set
			{	
				History.OnUpdateValue("Stand",stand,value);
				stand=value;
			}
		}
	
		public string ZwischenRunden
		{
			get
			{
				return zwischenRunden;
			}
			set
			{
				// Unlike the other setters, this one reports nothing to the history.
				zwischenRunden = value;
			}
		}

		public string WKZ
		{
			get
			{
				// Null or empty falls back to Kurzbez. For example, wKZ "" with Kurzbez "EUR"
				// returns "EUR", and Save then writes "EUR" into aWKZ.
				if(wKZ==null || wKZ=="")
					return this.Kurzbez;
				else
					return wKZ;
			}
			set
			{
				History.OnUpdateValue("Kennzeichen",wKZ,value);
				wKZ=value;
			}
		}


		#region IDatensatz Members

		public int ID
		{
			get
			{
				return this.währungID;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Deleted
		{
			get
			{
				return this.deleted;	
			}
		}

		public override string ToString()
		{
			return Kurzbez;
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public void SetModified()
		{
			modified=true;
		}

		public void	Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// A new record first gets a row holding only its ID, so both new and existing
				// records share the same column update.
				if(isnew)
				{
					dbConn.nonquery("insert into waehrung (waehrungID) values("+währungID+")");
				}
				dbConn.UpdateValues("waehrung","waehrungID="+währungID,
					new DatabaseLibrary.Parameter("aWaehrung",      this.Bezeichnung),
					new DatabaseLibrary.Parameter("aKuerzel",       this.Kurzbez),
					new DatabaseLibrary.Parameter("fpKurs",         this.Kurs),
					new DatabaseLibrary.Parameter("NachkommaStellen",this.Nachkommastellen),
					new DatabaseLibrary.Parameter("ZwischenRunden", this.ZwischenRunden),
					new DatabaseLibrary.Parameter("aWKZ",           this.WKZ),
					new DatabaseLibrary.Parameter("dateAktDatum",   this.Stand));
				// History is saved inside the same transaction, so the record and its history
				// commit or roll back together.
				History.Save();
				dbConn.Commit();
				// The flags are cleared only after Commit; if saving fails, isnew stays true and
				// the next Save inserts again.
				modified=false;
				isnew=false;
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		public void	Delete()
		{
			try
			{
				dbConn.BeginTransaction();	
				dbConn.nonquery("delete from waehrung where waehrungID="+währungID);
				History.Delete();
				dbConn.Commit();
				// Deleted is set only after a successful commit.
				deleted=true;
				
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		public void	Reject()
		{
			if(isnew)
			{
				// A record that was never saved is rejected by running Delete, which marks it
				// deleted.
				Delete();
			}
			modified=false;
			History.Reject();
		}
		#endregion
	}
	/// <summary>
	/// Pairs a currency string with a rate; it holds data only and has no behaviour.
	/// </summary>
	public class UpdateWährung
	{
		public string Currency;
		public decimal Rate;
		
		public UpdateWährung(string cur, decimal rate)
		{
			this.Currency=cur;
			this.Rate=rate;
		}
	}
}
