/*
 * Loads, edits, saves and deletes one row of the DatevEinrichtung table, which holds the settings
 * of the DATEV export. The id constructor creates a row locker and reads the row through Load,
 * while the parameterless constructor starts an unsaved record that Save inserts. Save turns the
 * three ZephirDate properties into ints and writes the row inside a transaction, then stores the
 * instance in a static cache that GetEinrichtung hands out. QueryEditmode and LeaveEditmode lock
 * and release the row through DataRowLocker, and KontonummernPrüfen checks stored account values
 * against the cached setup.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatevSchema = Datev.DatevSchema;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;


/// <summary>
/// Der <c>DatevModul</c> implementiert den Datev-Export.
/// </summary>
namespace DatevModul
{
	public class DatevEinrichtung : DatabaseLibrary.Base.ILockableDatensatz
	{
		/// <summary>
		/// Shared cache for all callers: the first GetEinrichtung fills it with row 1, and each
		/// successful Save replaces it with the saved instance.
		/// </summary>
		private static DatevEinrichtung einrichtung;

		/// <summary>
		/// No id and no locker yet; isNew makes Save insert instead of update.
		/// </summary>
		public DatevEinrichtung()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			isNew = true;
			isModified = true;
		}

		/// <summary>
		/// The locker is created before Load, so Editiermodus works on a loaded record; Load throws
		/// if the row does not exist.
		/// </summary>
		public DatevEinrichtung(int id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			this.id = id;
			rowVersionInfo = CreateDataRowLocker();
			Load();
		}


		public void Save()
		{
			try
			{
				// The int fields are always overwritten from the ZephirDate properties here, so
				// values set directly through Datedatum, Datedatumvon or Datedatumbis are not
				// saved.
				this.datedatumvon=ZephirDate.ZephirDateToInt(datumVon);
				this.datedatumbis=ZephirDate.ZephirDateToInt(datumBis);
				this.datedatum=ZephirDate.ZephirDateToInt(datum);

				dbConn.BeginTransaction();

				// Versionsnummer, Datevformatkennzeichen and Formatversion are read by Load but
				// are not part of this list, so Save does not write them.
				Parameter[] p = new Parameter[]{
					new Parameter("eKontonummern", kontoNr),
					new Parameter("BeraterNr", beraterNr),
					new Parameter("aDFVKennzeichen", dfvKennzeichen),
					new Parameter("MandantenNr", mandantenNr),
					new Parameter("dateDatumVon", datedatumvon),
					new Parameter("dateDatumBis", datedatumbis),
					new Parameter("Jahr", datedatum),
					new Parameter("aDokumentenPfad", docPfad)
				};

				// The insert returns the new key, so a second Save of the same object updates that
				// row.
				if ( isNew )
					id = dbConn.InsertValues_ID("DatevEinrichtung", p);
				else
					dbConn.UpdateValues("DatevEinrichtung", "DatevEinrichtungID="+id, p);
				
				dbConn.Commit();
				
				isNew = false;
				isModified = false;

				// After this, GetEinrichtung returns this instance even if its id is not 1.
				einrichtung=this;
			}
				
			catch(Exception ex)
			{
				// The flags stay unchanged, so isNew still selects insert on a retry; only the
				// message of the original exception is passed on.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}


		private void Load()
		{
			string sql = @"SELECT * FROM DatevEinrichtung WHERE DatevEinrichtungID="+id;

			using(IDataReaderEx r = dbConn.getResultReaderEx(sql))
			{
				if( r.Read() )
				{
					kontoNr = Kontonummern.GetByID(r.GetInt32("eKontonummern"));
					beraterNr = r.GetInt32("BeraterNr");
					dfvKennzeichen = r.GetString("aDFVKennzeichen");
					datevformatkennzeichen = r.GetString("datevformatkz");
					versionsnummer = r.GetInt32("versionsnummer");
					formatversion = r.GetString("formatversion");
					mandantenNr = r.GetInt32("MandantenNr");
					datedatumvon = r.GetInt32("dateDatumVon");
					
					// A stored 0 means no date. Any other value is split by
					// IntToZephirDateParameter into year, month and day for the DateTime.
					if (datedatumvon==0) 
					{
						this.datumVon = null;
					}
					else
					{
						int[] zephirDate = ZephirDate.IntToZephirDateParameter(datedatumvon);
						this.datumVon = new ZephirDate(new DateTime(zephirDate[0], zephirDate[1], zephirDate[2]));
					}

					datedatumbis = r.GetInt32("dateDatumBis");
					if (datedatumbis==0) 
					{
						this.datumBis = null;
					}
					else
					{
						int[] zephirDate = ZephirDate.IntToZephirDateParameter(datedatumbis);
						this.datumBis = new ZephirDate(new DateTime(zephirDate[0], zephirDate[1], zephirDate[2]));
					}

					datedatum = r.GetInt32("Jahr");
					if (datedatum==0) 
					{
						this.datum = null;
					}
					else
					{
						int[] zephirDate = ZephirDate.IntToZephirDateParameter(datedatum);
						this.datum = new ZephirDate(new DateTime(zephirDate[0], zephirDate[1], zephirDate[2]));
					}

					docPfad = r.GetString("aDokumentenPfad");
				}
				else
				{
					// A missing id is reported as an ApplicationException instead of leaving the
					// fields empty.
					throw new ApplicationException(Sprachtools.Translate("Die gewünschte Dateveinrichtung konnte nicht gefunden werden."));
				}
			}
		}

		
		public void Delete()
		{
			try
			{
				// No transaction is used here. Any failure, whatever its cause, is reported with
				// the same message that the record is still in use.
				dbConn.DeleteRow("DatevEinrichtung", "DatevEinrichtungID="+id);
				isDeleted = true;
				isModified=false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Dateveinrichtung konnte nicht gelöscht werden da sie noch verwendet wird."));
			}
		}


		/// <summary>
		/// Only the flag is cleared and the lock released; field values changed since the last Load
		/// stay as they are.
		/// </summary>
		public void Reject()
		{
			isModified = false;
			LeaveEditmode();
		}

		public void SetModified()
		{
			isModified = true;
		}


		/// <summary>
		/// The user argument is not read; on the first call row 1 is loaded and kept in the cache.
		/// </summary>
		private static DatevEinrichtung GetEinrichtung (User user)
		{
			if (einrichtung == null)
			{ 
				einrichtung = new DatevEinrichtung(1);
			}
			return einrichtung;
		}
		public static DatevEinrichtung GetEinrichtung ()
		{
			return GetEinrichtung (Benutzerverwaltung.User.Current);
		}

		/// <summary>
		/// Returns false when the MAX value found is longer than kontoNr.ID + 1 characters. For
		/// example, with ID 4 the limit is 5, so a MAX of "123456" (6 characters) fails. A null
		/// MAX, as when no rows match, passes. Bewegungsdaten checks konto and gegenkonto; any
		/// other schema checks kennzeichen in Datevstammdaten.
		/// </summary>
		public static bool KontonummernPrüfen(DatevSchema typ)
		{
			string m;
			// This uses the cached setup in einrichtung and loads it first if needed.
			GetEinrichtung();
			if (typ==DatevSchema.Bewegungsdaten)
			{
				m=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(konto) from Datevbewegungsdaten where eDatenTyp = "+((EnumWrapper)typ).ID);
				if (m != null && m.Length > einrichtung.kontoNr.ID + 1) return false;
				m=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(gegenkonto) from Datevbewegungsdaten where eDatenTyp = "+((EnumWrapper)typ).ID);
				if (m != null && m.Length > einrichtung.kontoNr.ID + 1) return false;
			}
			else
			{
				m=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(kennzeichen) from Datevstammdaten where eDatenTyp = "+((EnumWrapper)typ).ID);
				if (m != null && m.Length > einrichtung.kontoNr.ID + 1) return false;
			}
			return true;
			
		}

		public bool QueryEditmode()
		{
			bool editmodeStarted;

			// An unsaved record has no row in the table yet, so there is nothing to lock.
			if( isNew )
				return true;

			// A record inserted by Save has no locker yet, because the locker needs the id that
			// the insert produced.
			if( rowVersionInfo == null )
				rowVersionInfo = CreateDataRowLocker();

			try
			{
				editmodeStarted = rowVersionInfo.QueryEditmode();
			}
			catch(EditmodeFailedException ex)
			{
				const string msg = "Diese Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.";

				// A lock held elsewhere becomes a translated message naming the user who holds it.
				throw new ApplicationException( Sprachtools.Translate(msg, ex.User.VollName));
			}

			// After the lock is gained, the row is read again so editing starts from the current
			// database values; false means the lock was not granted.
			if( editmodeStarted )
			{
				// dann frische Daten nachladen
				Load();

				return true;
			}

			return false;
		}

		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}

		public void LeaveEditmode()
		{
			// Records made with the parameterless constructor may have no locker, so there is nothing
			// to release.
			if( rowVersionInfo != null )
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		/// <summary>
		/// The locker is bound to the id at creation time, so it must not be created while a new
		/// record still has id 0.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "DatevEinrichtung", "DatevEinrichtungID", id);
		}


		private int id;
		public int ID { get { return id; } }

		Kontonummern kontoNr;
		public Kontonummern Kontonummern { get { return kontoNr; } set { kontoNr = value; } }

		
		int versionsnummer;	// Versionsnummer der DatevExportSchnittstelle
		public int Versionsnummer 
		{
			get { return versionsnummer; } 
			set { versionsnummer = value; }
		}

		int datedatum;
		public int Datedatum 
		{
			get { return datedatum; } 
			set { datedatum = value; }
		}
		int datedatumbis;
		public int Datedatumbis 
		{
			get { return datedatumbis; } 
			set { datedatumbis = value; }
		}
		int datedatumvon;
		public int Datedatumvon
		{
			get { return datedatumvon; } 
			set { datedatumvon = value; }
		}

		int beraterNr;	// Die Nummer des Steuerberaters
		public int Beraternummer 
		{
			get { return beraterNr; } 
			set { beraterNr = value; }
		}

		string dfvKennzeichen;	// Nummer, die von Datev zugeordnet wurde
		public string DFVKennzeichen 
		{
			get { return dfvKennzeichen; } 
			set { dfvKennzeichen = value; }
		}

		string datevformatkennzeichen;
		public string Datevformatkennzeichen 
		{
			get { return datevformatkennzeichen; } 
			set { datevformatkennzeichen = value; }
		}

		string formatversion;	// Version des Datev-Formates
		public string Formatversion 
		{
			get { return formatversion; } 
			set { formatversion = value; }
		}

		int mandantenNr;	// Nummer des Mandanten im DATEV-Rechenzentrum
		public int Mandantennummer 
		{
			get { return mandantenNr; } 
			set { mandantenNr = value; }
		}

		ZephirDate datum;
		public ZephirDate Datum 
		{
			get { return datum; } 
			set { datum = value; }
		}
		ZephirDate datumVon;
		public ZephirDate DatumVon 
		{
			get { return datumVon; } 
			set { datumVon = value; }
		}
		ZephirDate datumBis;
		public ZephirDate DatumBis 
		{
			get { return datumBis; } 
			set { datumBis = value; }
		}
		/// <summary>
		/// Gibt im Falle der Archivierung das Root-Verzeichnis an. Optional.
		/// </summary>
		string docPfad;
		public string DokumentenPfad 
		{
			get { return docPfad; } 
			set { docPfad = value; }
		}

		public bool IsNew { get { return isNew; } }
		public bool IsDeleted { get { return isDeleted; } }
		public bool Modified { get { return isModified; } }


		/// <summary>
		/// Both are taken from the current user in the constructors, and all database work of the
		/// instance goes through this connection.
		/// </summary>
		User user;
		DB_Connection dbConn;
		
		/// <summary>
		/// isModified is set by SetModified and cleared by Save, Delete and Reject; isDeleted is
		/// only set by Delete.
		/// </summary>
		bool isNew = false;
		bool isModified = false;
		bool isDeleted = false;

		DataRowLocker rowVersionInfo;
	}
}
