/*
 * Holds one row of DatevStammdaten, a Kennzeichen with its label and Wert plus a KontoID, tagged
 * with a DatevSchema type. A new object gets its type from the constructor, and its first Save
 * inserts it and then creates the row locker. An object built from an ID loads its row at once and
 * locks through QueryEditmode, which reloads it. Two export methods mark source customers or
 * accounts as exported and then flag every unexported row of the matching type, and static checks
 * test required fields and lengths.
 */
using System;
using Datev;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using System.Data;
using DatabaseLibrary;


namespace DatevModul
{
	public class DatevStammdaten : ILockableDatensatz
	{
	
		#region private member
		private int			id;
		private long		kz;
		private string		kzBezeichnung;
		private string		wert;
		private int			kontoID;
		private DatevSchema typ;
		private bool		ausgelagert;
		// infrastructure
		private User user;
		private DB_Connection dbConn;
	
		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;

		#endregion

		public int ID
		{
			get{ return id; }
		}
		public long Kennzeichen
		{
			get{ return kz; }
			set{ kz = value; }
		}
		public string KennzeichenBezeichnung
		{
			get{ return kzBezeichnung; }
			set { kzBezeichnung = value; }
		}
		public string Wert
		{
			get{ return wert; }
			set {  wert = value; }
		}
		/// <summary>
		/// Das Sachkonto des Satzes (Kontenbeschriftungen): nach dem Export wird es als ausgelagert gekennzeichnet.
		/// </summary>
		public int KontoID
		{
			get{ return kontoID; }
			set{ kontoID = value; }
		}
		
		public bool IsNew
		{get{return isNew;}}
		public bool IsDeleted
		{get{return isDeleted;}}
		public bool Modified 
		{get{return isModified;}} 

		public DatevSchema Typ
		{
			get{ return typ; }
			set{ typ = value;}
		}
		public bool Ausgelagert
		{
			get{ return ausgelagert; }
			set{ ausgelagert = value;}
		}
		/// <summary>
		/// Neues Objekt erstellen
		/// </summary>
		/// <param name="Typ"></param>
		public DatevStammdaten(DatevSchema Typ)
		{
			// A new object keeps Kennzeichen and KontoID at 0 and Wert and KennzeichenBezeichnung
			// null until they are set; ID stays 0 and no locker exists before the first Save.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			typ = Typ;
			isNew = true;
			isModified = true;
		}

		/// <summary>
		/// Constructor - Load Datevstammdaten
		/// </summary>
		/// <param name="id"></param>
		public DatevStammdaten(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			this.id = id;

			// The locker needs the ID, so it is created before Load, which throws an
			// ApplicationException when no row matches.
			rowVersionInfo = CreateDataRowLocker();
			Load();		
		}
		
		
	
		/// <summary>
		/// Speichern von Datevstammdaten
		/// </summary>
		public void Save()
		{
			try
			{
				// Unlike the movement record's Save, this one runs without a transaction; any
				// failure is rethrown with its message only.
				Parameter[] pars =	{  new Parameter("Kennzeichen", kz),
									   new Parameter("aKennzeichenBezeichnung", kzBezeichnung),
									   new Parameter("aWert", wert),
									   new Parameter("bAusgelagert", ausgelagert),
									   new Parameter("eDatenTyp", typ),
									   new Parameter("KontoID", kontoID)
								};
				
				if(isNew)
				{
					id = dbConn.InsertValues_ID("DatevStammdaten", pars);
					// The locker is created here because only now the ID is known, so
					// QueryEditmode and Editiermodus work after the first save.
					rowVersionInfo = CreateDataRowLocker();
				}
				else					
					dbConn.UpdateValues("DatevStammdaten", "DatevStammdatenID="+id, pars);

				isNew = false;
				isModified = false;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Speichern Ausgelagert
		/// </summary>
		/// <param name="KontenIDs"></param>
		public void Save_AusgelagertSachkonten(int[] KontenIDs)
		{
			try
			{
				// Each number is matched against Sachkonto.Nummer, not against a key column.
				foreach(int item in KontenIDs)
				{
				dbConn.UpdateValues("Sachkonto","Nummer ="+item, new Parameter("bDatevAusgelagert", true));
				}

				Parameter[] pars =	{  new Parameter("bAusgelagert", true)};				
				// This update flags every unexported StammKonten row, not only those for the
				// passed numbers; isModified is cleared although this object's fields are not
				// touched.
				dbConn.UpdateValues("DatevStammdaten", "bAusgelagert= 0 and eDatenTyp= "+DatevSchema.StammKonten.ID, pars);

				isModified = false;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Speichern Ausgelagert
		/// </summary>
		/// <param name="KundenIDs"></param>
		public void Save_Ausgelagert(int[] KundenIDs)
		{
			try
			{
				foreach(int item in KundenIDs)
				{
					// Customers are matched by KundenID; afterwards every unexported StammDebKred
					// row is flagged, whatever IDs were passed.
					dbConn.UpdateValues("Kunden","KundenID ="+item, new Parameter("bDatevAusgelagert", true));
				}

				Parameter[] pars =	{  new Parameter("bAusgelagert", true)};				
				dbConn.UpdateValues("DatevStammdaten", "bAusgelagert= 0 and eDatenTyp= "+DatevSchema.StammDebKred.ID, pars);

				isModified = false;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Laden von Stammdaten nach ID
		/// </summary>
		private void Load()
		{
			string qry = "SELECT * FROM DatevStammdaten WHERE DatevStammdatenID="+this.id;
			
			using (IDataReaderEx rdr = this.dbConn.getResultReaderEx(qry))
			{
				if (rdr.Read() == false)
				{
					throw new ApplicationException(Sprachtools.Translate("Die gewünschten Datevstammdaten konnten nicht gefunden werden."));
				}		
				
				kz = rdr.GetInt64("Kennzeichen");
				// eDatenTyp holds the schema ID and is mapped back through DatevSchema.GetByID.
				typ = DatevSchema.GetByID(rdr.GetInt32("eDatenTyp"));
				wert = rdr.GetString("aWert");
				kontoID = rdr.GetInt32("KontoID");
				ausgelagert = rdr.GetBoolean("bAusgelagert");
				kzBezeichnung = rdr.GetString("aKennzeichenBezeichnung");
			}
		}
			
		public void Delete()
		{
			try
			{
				// A lock conflict raises an ApplicationException, which the first catch passes on;
				// any other failure, such as a refused delete, gets the in-use message.
				this.QueryEditmode();
				dbConn.DeleteRow("DatevStammdaten", "DatevStammdatenID="+id);
				this.isDeleted = true;
				this.isModified = false;
			}
			catch(ApplicationException)
			{
				throw;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Datevstammdaten können nicht gelöscht werden da sie noch verwendet werden."), ex);
			}
		}

		public void Reject()
		{
			isModified = false;
			LeaveEditmode();
		}
		public void SetModified()
		{
			isModified = true;
		}

		public static bool PflichtFelderPrüfen(DatevStammdaten stamm)
		{
			// Wert must be neither null nor empty.
			if(stamm.Kennzeichen > 0 && !string.IsNullOrEmpty(stamm.Wert))
				return true;
			else return false;
		
		}
		/// <summary>
		/// Checks Wert only and ignores Kennzeichen.
		/// </summary>
		public static bool PflichtFelderPrüfennurWert(DatevStammdaten stamm)
		{
			if(!string.IsNullOrEmpty(stamm.Wert))
				return true;
			else
				return false;
		}
		public static string FelderLängenPrüfen(DatevStammdaten stamm)
		{
			string message ="";

			// StammDebKred allows a 3-digit Kennzeichen and 60 characters of Wert, while every
			// other type is checked as an account number of up to 9 digits and a caption of up to
			// 40 characters; for example, Kennzeichen 1001 on StammDebKred has 4 digits and is
			// reported.
			if(stamm.typ==DatevSchema.StammDebKred)
			{
				if(stamm.Kennzeichen.ToString().Length>3)
					message += "\nDas Kennzechen ist zu lang (max. 3 - stellig).";
				// A null Wert throws here; PflichtFelderPrüfen rejects null, so running it first
				// avoids that.
				if(stamm.Wert.ToString().Length>60)
					message += "\nDer Wert ist zu lang (max. 60 - stellig).";
			}
			else
			{
				if(stamm.Kennzeichen.ToString().Length>9)
				message += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
				if(stamm.Wert.ToString().Length>40)
					message += "\nDie Kontobeschriftung ist zu lang (max. 40 - stellig).";
			}
			if(message!="")
				message += "\n\nEin zu großer Inhalt wird auf Feldlänge gekürzt;\nNumerische Felder werden links abgeschnitten, alphanumerische Felder werden rechts abgesschnitten.\n\nWollen Sie trotzdem speichern?";
			return message;
		}
		#region ILockableDatensatz Members

		/// <summary>
		/// On success the row is reloaded, replacing unsaved values in memory; a lock held by
		/// another user becomes an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				// aktualisieren, falls gleichzeitig noch wer anderer an dem Datensatz arbeiten will
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
					return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Stammdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.", ex.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		public void LeaveEditmode()
		{
			if (rowVersionInfo!=null) 
				rowVersionInfo.LeaveEditmode();
		}
		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			// Locks by table name, key column and the current ID on behalf of the current user.
			return new WindowsControlLibrary.DataRowLocker(user, "DatevStammdaten", "DatevStammdatenID", this.id) ; 			
		}

		#endregion


	}
}
