using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary;

namespace WaWi.ImportExport.Kardex
{
	public class MsSQLEinrichtung : IDatensatz, IDatabaseRow, ILockableDatensatz
	{
		// Static
		private static MsSQLEinrichtung einrichtung;
		public static KardexAbgleichTimer KardexTimerExport = null;
        public static int MsSQL_EinrichtungID = 2;
		// Static

        public static bool LagerBuchen = false;


		User user;
		DB_Connection dbConn;
		WindowsControlLibrary.DataRowLocker rowVersionInfo;
		

		TimeSpan abgleichZeit;
		bool automatischerAbgleich;
		bool isnew;
		bool modified;
        bool windowsAnmeldung;
		int lagerplatzID;
		string benutzer;
		string datenbank;
		string passwort;
		string serverIP;

		

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="User">Datenbankverbindung</param>
		public MsSQLEinrichtung(User User)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			Laden();
		}

		/// <summary>
		/// Legt fest, ob der automatische Abgleich aktiv ist
		/// </summary>
		public bool AutomatischerAbgleich 
		{
			get { return automatischerAbgleich; }
			set { automatischerAbgleich = value; }
		}
        /// <summary>
        /// Legt fest, ob die Windows Anmeldung zur Datenbank benutzt werden soll
        /// </summary>
        public bool WindowsAnmeldung
        {
            get { return windowsAnmeldung; }
            set { windowsAnmeldung = value; }
        }

		/// <summary>
		/// Legt den Namen der Kardex Datenbank fest.
		/// </summary>
		public string Datenbank
		{
			get { return datenbank; }
			set { datenbank = value; }
		}

		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}

		public LagerPlatz Lagerplatz 
		{
			get 
			{ 
				// Zero or a negative ID means no storage location; the setter stores 0 for null.
				if (this.lagerplatzID <= 0)
					return null;
				else
					return LagerManager.GetLagerPlatz(lagerplatzID);
			}
			set 
			{
				this.lagerplatzID = (value == null) ? 0 : value.ID;
			}
		}
		public int LagerplatzID
		{
			get { return this.lagerplatzID; }
			set { this.lagerplatzID = value; }
		}
		/// <summary>
		/// Legt das Passwort der Datenbankverbindung fest.
		/// </summary>
		public string Passwort
		{
			get { return passwort; }
			set { passwort = value; }
		}
		/// <summary>
		/// Legt gen Benutzer der Datenbankverbindung fest.
		/// </summary>
		public string Benutzer
		{
			get { return benutzer; }
			set { benutzer = value; }
		}
		/// <summary>
		/// Legt die ServerIP der Datenbankverbindung fest.
		/// </summary>
		public string ServerIP
		{
			get { return serverIP; }
			set { serverIP = value; }
		}
		
		public int ID
		{
			get { return 1; }
		}

		public bool IsNew
		{
			get { return isnew; }
			set { isnew = value; }
		}

		/// <summary>
		/// Gibt an, ob es ungesicherte Änderungen gibt.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// Gibt an, ob alle Einstellungen getroffen wurden die zum Betrieb der Datenbankanbindung im Kardex und Lagerplatz notwendig sind.
		/// </summary>
		public bool Vollständig
		{
			// The password is not checked, so an entry with an empty password still counts as
			// complete, and a storage location whose lookup returns null makes it incomplete.
			get { return (!String.IsNullOrEmpty(datenbank) && !String.IsNullOrEmpty(benutzer) && 
				!String.IsNullOrEmpty(serverIP) && (Lagerplatz != null));  }
		}

		/// <summary>
		/// Gibt die Zeit des täglichen Abgleichs im Kardex Datenbankanbindung als TimeSpan an.
		/// </summary>
		public TimeSpan AbgleichZeit
		{
			get { return abgleichZeit; }
			set { abgleichZeit = value; }
		}

		/// <summary>
		/// Prüft ob Lizenzen für die Kardex-Anbindung vorhanden sind.
		/// </summary>
		public static bool KardexMöglich
		{
			get 
			{
				// The link is allowed only while at least one licence of this type exists.
				return (CallaTia.Lizenzen.GetLicenseCount((CallaTia.LizenzTyp)(17003828)) > 0);
				
			}
		}

		/// <summary>
		/// Liefert einen Locker anhand der ID.
		/// </summary>
		/// <returns>DataRowVersionInfo</returns>
		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			// The lock applies to the same table and key column as Laden and Save, on the row with
			// MsSQL_EinrichtungID.
			return new WindowsControlLibrary.DataRowLocker(user, "postgresqlverbindung", "PostgresqlverbindungID", MsSQL_EinrichtungID);
		}

		/// <summary>
		/// Nicht implementierte Methode aus dem IDatensatz Interface.
		/// </summary>
		/// <exception cref="ZephirIllegalOperationException">Löschen war noch nie erlaubt.</exception>
		public void Delete()
		{
			throw new ZephirIllegalOperationException();
		}

		/// <summary>
		/// Läd den Datensatz anhand der ID.
		/// </summary>
		public void Laden()
		{
			// Einlesen aus der Tabelle postgresqlverbindung
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " *" +
				" FROM postgresqlverbindung WHERE PostgresqlverbindungID=" + MsSQL_EinrichtungID.ToString()))
			{
				// No row yet: defaults are filled in and written at once via Save with IsNew set,
				// so every later load finds the row and Save then takes the update path.
				if (!reader.Read())
				{
					IsNew = true;
					SetModified();
					datenbank = string.Empty;
					passwort = string.Empty;
					benutzer = string.Empty;
					serverIP = string.Empty;
				    lagerplatzID = 0;
					abgleichZeit = TimeSpan.Zero;
					automatischerAbgleich = false;
                    windowsAnmeldung = false;
					Save();
					
				}
				else
				{
					IsNew = false;
					datenbank = reader.GetNullsafeString("aDatenbank");
					passwort = reader.GetNullsafeString("aPasswort");
					benutzer = reader.GetNullsafeString("aUser");
					serverIP = reader.GetNullsafeString("aServerIP");
					lagerplatzID = reader.GetNullsafeInt("LagerplatzID");
					// A null timestamp leaves abgleichZeit unchanged; only the time of day of a
					// stored value is kept, so a stored 14:30 on any date gives a TimeSpan of
					// 14:30:00.
					if (reader.GetZephirDate("ZeitZephirImport") != null)
						abgleichZeit = reader.GetDateTime("ZeitZephirImport").TimeOfDay;
					automatischerAbgleich = reader.GetBoolean("bZephirImportAutomatisch");
					// The Windows sign-in flag is stored in and read from the column
					// bZephirExportAutomatisch; Save writes it to the same column, so both sides
					// must stay in step.
					windowsAnmeldung = reader.GetBoolean("bZephirExportAutomatisch");
				}
			}
			// The locker is created after the row is guaranteed to exist, because the default path
			// in Laden calls Save first; rowVersionInfo is still null there, which is why Save
			// checks it before Modify.
			if (rowVersionInfo == null) rowVersionInfo = CreateRowVersionInfo();

		}

		/// <summary>
		/// Beendet den Editiermodus.
		/// </summary>
		public void LeaveEditmode()
		{
            rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// Fragt den Editiermodus ab.
		/// </summary>
		/// <returns>true wenn ok</returns>
		public bool QueryEditmode()
		{
			try
			{
				// A successful lock reloads the row so edits start from the current database state
				// rather than from values loaded earlier.
				if (rowVersionInfo.QueryEditmode()) // true wenn aktueller Stand in Datenbank geladen wurde. 
				{
					Laden();
					return true;
				}
				else
					return false;  // false wenn nix ausgelesen wurde.
			}
			catch (WindowsControlLibrary.EditmodeFailedException err)
			{
				// A lock held by someone else is turned into a translated message that names that
				// user.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Die Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", 
					err.User.VollName ));
			}
		}

		/// <summary>
		/// Verwirft eventuell gemachte Änderungen am Datensatz.
		/// </summary>
		public void Reject()
		{
			// Only the modified flag is reset; field values stay as edited until Laden is called
			// again.
			modified=false;

		}
		/// <summary>
		/// Speichert den Datensatz in der Datenbank.
		/// </summary>
		public void Save()
		{
			try
			{
                dbConn.BeginTransaction();

				// Eintragung in Tabelle postgresqlverbindung
				if (IsNew)
				{
					// neuer Datensatz
					dbConn.InsertValues("postgresqlverbindung", new Parameter[]
				{
					new Parameter("PostgresqlverbindungID", MsSQL_EinrichtungID),
					new Parameter("aServerIP", DB_Connection.NullsafeString(serverIP)),
					new Parameter("aDatenbank", DB_Connection.NullsafeString(datenbank)),
					new Parameter("aUser", DB_Connection.NullsafeString(benutzer)),
					new Parameter("aPasswort", DB_Connection.NullsafeString(passwort)),
					new Parameter("ZeitZephirImport", abgleichZeit),
					new Parameter("bZephirImportAutomatisch", automatischerAbgleich),
                    new Parameter("bZephirExportAutomatisch", windowsAnmeldung),
					new Parameter("LagerplatzID", DB_Connection.NullsafeInt(lagerplatzID))});
				}
				// normaler Datensatz.
				else
				{
					// MsSQL_EinrichtungID selects the single settings row; the ID property always
					// returns 1 regardless of this value.
					dbConn.UpdateValues("postgresqlverbindung", "PostgresqlverbindungID=" + MsSQL_EinrichtungID.ToString(),
					new Parameter[]{
					new Parameter("aServerIP", DB_Connection.NullsafeString(serverIP)),
					new Parameter("aDatenbank", DB_Connection.NullsafeString(datenbank)),
					new Parameter("aUser", DB_Connection.NullsafeString(benutzer)),
					new Parameter("aPasswort", DB_Connection.NullsafeString(passwort)),
					new Parameter("ZeitZephirImport", abgleichZeit),
					new Parameter("bZephirImportAutomatisch", automatischerAbgleich),
                    new Parameter("bZephirExportAutomatisch", windowsAnmeldung),
					new Parameter("LagerplatzID", DB_Connection.NullsafeInt(lagerplatzID))});
				}
				// Rowversionsinfo
				if (rowVersionInfo != null)
					rowVersionInfo.Modify();

				// State flags and the shared instance change only after a successful commit; on
				// any exception the transaction is rolled back and the flags stay as they were.
				dbConn.Commit();


				IsNew = false;
				modified = false;

				// Saving makes this object the instance returned by GetEinrichtung, replacing any
				// earlier one.
				einrichtung = this;
			}
			catch (Exception err)
			{
				dbConn.Rollback();

				throw err;
			}
			try
			{
				// Timer aktualisieren 
                TimerAktualisieren();
			}
			catch (Exception err)
			{
				throw err;
			}


		}
		
		/// <summary>
		/// Die Methode setzt den Status des Datensatzes auf modifiziert
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}

		private void TimerAktualisieren()
		{
		}

		/// <summary>
		/// Liefert die aktuelle Einrichtung.
		/// </summary>
		/// <returns></returns>
		public static MsSQLEinrichtung GetEinrichtung()
		{ 
			// Created lazily on first call for the current user and then shared; a successful Save
			// on another instance replaces it.
			if (einrichtung == null)
			{
				einrichtung = new MsSQLEinrichtung(User.Current);
			}
			return einrichtung;
		}
	}
}
