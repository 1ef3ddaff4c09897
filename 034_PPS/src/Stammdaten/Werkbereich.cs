/*
 * Represents a row of the Werkbereich table. The parameterless constructor inserts a fresh row
 * with the next free key and a generated number inside one transaction and takes the edit lock at
 * once, while the other two load an existing row by number or by ID and remember its versionHash
 * for the DataRowLocker. Save writes every field back and Delete removes the row; both run in
 * transactions that roll back on failure. Property setters record old and new values in a lazily
 * created HistoryLogHelper. An optional static Hashtable caches loaded instances by ID while
 * CacheDataFromDB is on.
 */
namespace PPS.Stammdaten
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Data;

	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary;
	using WindowsControlLibrary.LaufendeNummern;
	using PPS.Planung.Technologien.Logging;


	/// <summary>
	/// Klasse Werkbereich
	/// Abstraktion eine definierten Werkbereichs
	/// </summary>
	public class Werkbereich : AbstractDetaildatensatz, WindowsControlLibrary.Interfaces.IOrganisationseinheitInterface, DatabaseLibrary.Base.ILockableDatensatz {
		
		#region attribute
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// isnew stays true from the inserting constructor until a successful Save or Delete;
		/// Reject uses it to decide between deleting the row and just leaving edit mode.
		/// </summary>
		private bool isnew;
		private bool modified;
		private bool deleted;
		/// <summary>
		/// Holds the edit lock and row version; Save, Delete, QueryEditmode, LeaveEditmode and
		/// Editiermodus all depend on it being set by a constructor.
		/// </summary>
		private DataRowLocker rowLocker;

		private int werkbereichID;
		private LaufnummerAlpha lfdnr;
		private decimal flächenKostenProQm;

		private HistoryLogHelper histLogHelper;
		/// <summary>
		/// Shared by all instances; null means caching is off.
		/// </summary>
		private static Hashtable ht_cacheWerkbereich;
		#endregion

		#region constructor

		public Werkbereich() {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;
			try {
				// Date, key, number, insert and lock all share this transaction, so if any step
				// throws, the rollback below removes the half-created row.
				dbConn.BeginTransaction();
				// Anlagedatum setzen
				angelegtAm = dbConn.GetDateTime();
				// es wird der nächste freie Primärschlüssel ermittelt
				werkbereichID = dbConn.NextAvailableID("Werkbereich", "WerkbereichID");
				// Nummernver des Werkbereichs
				lfdnr = new LaufnummerAlpha(NummerTyp.Werkbereich, "Werkbereich", "aWerkbereichNummer");
				// Assigned to the field rather than through Nummer, so no history entry is written
				// for the generated number.
				nummer = lfdnr.Nummer;
				dbConn.InsertValues("Werkbereich",    
					new DatabaseLibrary.Parameter("WerkbereichID", werkbereichID),
					new DatabaseLibrary.Parameter("aWerkBereichNummer", nummer),
					new DatabaseLibrary.Parameter("dateErstelltAm", angelegtAm));
				// Row verbuchen
				rowLocker = CreateDataRowLocker();
				// The new object starts in edit mode; the boolean result is ignored, but an
				// EditmodeFailedException surfaces as ApplicationException and rolls back the
				// insert.
				QueryEditmode();
				dbConn.Commit();
			} catch (Exception ex) {
				dbConn.Rollback();
				// Only the message is carried over; the original exception type is not kept.
				throw new ApplicationException(ex.Message);
			}
		}

		public Werkbereich(string OrganisationseinheitNummer) {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			UInt64 versionHash = 0;
			// The number is passed through DbTools.Escape before it is embedded in the quoted
			// literal.
			using (IDataReaderEx datensatz = dbConn.getResultReaderEx("SELECT * FROM WerkBereich WHERE aWerkBereichNummer = '" 
							+ DbTools.Escape(OrganisationseinheitNummer) + "'")) {

				// No matching row means ZephirRecordNotFoundException and no object.
				if (!datensatz.Read()) {
					throw new ZephirRecordNotFoundException(
						Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));
				}
				// History is off while fields are filled because Nummer is assigned through its
				// overriding setter, which reports to History.AendereNummer; loaded values should
				// not count as changes.
				History.Enabled = false;
				// Detailies des Datensatzes auslesen
				this.werkbereichID = datensatz.GetInt32("werkbereichID");
				this.bezeichnung = datensatz.GetString("aBezeichnung");
				this.matchCode = datensatz.GetString("aMatchCode");
				this.Nummer = datensatz.GetString("aWerkBereichNummer");
				this.angelegtAm = datensatz.GetDateTime("dateErstelltAm");
				this.letzteÄnderung = datensatz.GetZephirDate("dateLetzteAenderung");
				this.beschreibungRTF = datensatz.GetString("aBeschreibung");

				this.werkbereichID = datensatz.GetNullsafeInt("WerkBereichID");
				this.kstID = datensatz.GetNullsafeInt("KostenstelleID");
				this.ktrID = datensatz.GetNullsafeInt("KostentraegerID");

				this.flächenKostenProQm = datensatz.GetDecimal("fpFlaechenKostenProQm");
				History.Enabled = true;
				// Read as a signed 64-bit value and cast to UInt64 for the locker.
				versionHash = (UInt64)datensatz.GetInt64("versionHash");
			}
			// Row verbuchen
			rowLocker = CreateRowVersionInfo(versionHash);
		}

		/// <summary>
		/// Setting false discards the whole cache; setting true creates a table only when none
		/// exists, so switching it on twice keeps the cached entries.
		/// </summary>
		public static bool CacheDataFromDB {
			get {
				return ht_cacheWerkbereich != null;
			}
			set {
				if (!value && ht_cacheWerkbereich != null) {
					ht_cacheWerkbereich = null;
					return;
				}
				if (value && ht_cacheWerkbereich == null) {
					ht_cacheWerkbereich = new Hashtable();
				}
			}
		}

		/// <summary>
		/// With caching on, callers share one instance per ID: GetWerkbereich(3) called twice loads
		/// once and returns the same object the second time. A not-found exception propagates and
		/// nothing is cached.
		/// </summary>
		public static Werkbereich GetWerkbereich(int id) {
			if (ht_cacheWerkbereich == null) {
				return new Werkbereich(id);
			}
			if (ht_cacheWerkbereich.ContainsKey(id)) {
				return (Werkbereich)ht_cacheWerkbereich[id];
			}
			Werkbereich werkbereich = new Werkbereich(id);
			if (ht_cacheWerkbereich != null && !ht_cacheWerkbereich.ContainsKey(id)) {
				ht_cacheWerkbereich.Add(id, werkbereich);
			}
			return werkbereich;
		}

		/// <summary>
		/// Konstruktor zum Laden eines vorhandenen Werkbereichs. Er holt alle Werte aus der Datenbank.
		/// </summary>
		/// <param name="id">int</param>
		public Werkbereich(int id) {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			UInt64 versionHash = 0;
			// Set before the query and overwritten from the row's own column further down.
			werkbereichID = id;
			using (IDataReaderEx datensatz = dbConn.getResultReaderEx("SELECT * FROM WerkBereich WHERE WerkBereichID = " + id)) {

				if (!datensatz.Read()) {
					throw new ZephirRecordNotFoundException(
						Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));
				}
				History.Enabled = false;
				// Detailies des Datensatzes auslesen
				this.bezeichnung = datensatz.GetString("aBezeichnung");
				this.matchCode = datensatz.GetString("aMatchCode");
				this.Nummer = datensatz.GetString("aWerkBereichNummer");
				this.angelegtAm = datensatz.GetDateTime("dateErstelltAm");
				this.letzteÄnderung = datensatz.GetZephirDate("dateLetzteAenderung");
				this.beschreibungRTF = datensatz.GetString("aBeschreibung");

				this.werkbereichID = datensatz.GetNullsafeInt("WerkBereichID");
				this.kstID = datensatz.GetNullsafeInt("KostenstelleID");
				this.ktrID = datensatz.GetNullsafeInt("KostentraegerID");
				
				this.flächenKostenProQm = datensatz.GetDecimal("fpFlaechenKostenProQm");
				History.Enabled = true;
				versionHash = (UInt64)datensatz.GetInt64("versionHash");
			}
			// Row verbuchen
			rowLocker = CreateRowVersionInfo(versionHash);
		}

		#endregion

		#region Datenbankaktionen

		/// <summary>
		/// Speichern der geänderten Werte. Diese Methode schreibt den Werkbereich in die Datenbank.
		/// </summary>
		public void Save() {
			// All columns are written in one transaction; the lock's Modify call runs inside it,
			// and History.Save runs only after Commit succeeds.
			try {
				dbConn.BeginTransaction();
				dbConn.UpdateValues("WerkBereich",
					"WerkBereichID = " + werkbereichID,
					new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung),
					new DatabaseLibrary.Parameter("aBeschreibung", beschreibungRTF),
					new DatabaseLibrary.Parameter("aWerkBereichNummer", nummer),
					new DatabaseLibrary.Parameter("aMatchCode", matchCode),
					new DatabaseLibrary.Parameter("dateErstelltAm", angelegtAm),
					new DatabaseLibrary.Parameter("dateLetzteAenderung", letzteÄnderung),
					new DatabaseLibrary.Parameter("KostenstelleID", kst),
					new DatabaseLibrary.Parameter("KostentraegerID", ktr),
					new DatabaseLibrary.Parameter("fpFlaechenKostenProQm", flächenKostenProQm)
					);
				rowLocker.Modify();
				dbConn.Commit();
				History.Save();
				// The flags are cleared only when everything above succeeded.
				this.isnew = false;
				this.modified = false;
			} catch (ZephirDuplicateEntryException) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Der Werkbereich ist bereits vergeben!\n" +
					"Bitte wählen Sie eine andere Nummer aus!"));
			} catch (Exception) {
				dbConn.Rollback();
				// Other failures are rethrown unchanged after the rollback.
				throw;
			}
		}

		/// <summary>
		/// Löschen des Werkbereichs aus der Datenbank
		/// </summary>
		public void Delete() {
			// Runs before the transaction, so if another user holds the lock, an
			// ApplicationException naming them is thrown and no delete is attempted.
			QueryEditmode();
			try {
				dbConn.BeginTransaction();
				dbConn.DeleteRow("WerkBereich", "WerkBereichID = " + this.ID);
				dbConn.Commit();
				History.Delete();
				this.deleted = true;
				this.isnew = false;
				this.modified = false;
			} catch (Exception) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		/// <summary>
		/// Methode die das aktuell Feld auf true setzt.
		/// </summary>
		public void SetModified() {
			modified = true;
		}

		/// <summary>
		/// Methode die das aktuell Feld auf false setzt.
		/// </summary>
		public void SetModifiedFalse() {
			modified = false;
		}

		#endregion
		/// <summary>
		/// Erstellt die Sperrverwaltung für den Werkbereich.
		/// </summary>
		private DataRowLocker CreateDataRowLocker() {
			// Used only for newly inserted rows, which have no stored version yet.
			return new DataRowLocker(User.Current, "Werkbereich", "WerkbereichID", this.ID);
		}

		private DataRowLocker CreateRowVersionInfo() {
			return new DataRowLocker(User.Current, "Werkbereich", "WerkbereichID", werkbereichID);
		}

		/// <summary>
		/// Used after loading, so the locker knows the row version that was read.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo(UInt64 versionHash) {
			return new DataRowLocker(User.Current, "Werkbereich", "WerkbereichID", werkbereichID, versionHash);
		}

		/// <summary>
		/// Versucht den Werkbereich in den Editiermodus zu versetzen.
		/// </summary>
		/// <returns>bool</returns>
		public bool QueryEditmode() {
			try {
				// Returns the locker's answer directly; only EditmodeFailedException is
				// translated, using the full name of the user holding the lock.
				if (rowLocker.QueryEditmode()) {
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex) {
				throw new ApplicationException(Sprachtools.Translate("Der Werkbereich kann nicht bearbeitet (gelöscht) werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		/// <summary>
		/// Benutzer beenden Editiermodus
		/// </summary>
		public void LeaveEditmode() {
			rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Bei Rückgängig werden die geänderten Werte Zurückgesetzt und der Werkbereich nicht gespeichert
		/// und der Editiermodus beendet
		/// </summary>
		public void Reject() {
			// ist der Datensatz neu, dann kann die Lfd Nummer wieder freigegeben werden!
			if (isnew) {
				// A row that was only created by the constructor and never saved is removed again,
				// releasing its running number.
				this.Delete();
			} else {
				LeaveEditmode();
				this.modified = false;
			}
			// Runs in both branches so pending history entries are discarded either way.
			History.Reject();
		}

		#region IOrganisationseinheitInterface Members

		public int ID {
			get {
				return werkbereichID;
			}
		}

		public bool IsNew {
			get { return isnew; }
		}

		public bool Deleted {
			get { return deleted; }
		}

		public bool Modified {
			get { return modified; }
		}

		public bool Editiermodus {
			// Delegates to the locker, so it reflects lock state rather than the modified flag.
			get { return rowLocker.Editiermodus; }
		}
		
		#endregion

		public decimal FlächenKostenProQm {
			get {
				return flächenKostenProQm;
			}
			set {
				// Zero is allowed; a negative value throws before the history entry, leaving field
				// and history unchanged.
				if (value < 0.0M) {
					throw new ApplicationException(Sprachtools.Translate("Die Kosten pro m² Fläche dürfen nicht unter 0 liegen!"));
				}
				History.AddEntry(new HistoryCheckEntry(this.flächenKostenProQm, value, "Flächenkosten"));
				this.flächenKostenProQm = value;
			}
		}

		public override string Bezeichnung {
			get {
				return base.Bezeichnung;
			}
			set {
				// Old and new values are recorded before the base setter stores the new one;
				// MatchCode and BeschreibungRTF follow the same order.
				History.AddEntry(new HistoryCheckEntry(this.Bezeichnung, value, "Bezeichnung"));
				base.Bezeichnung = value;
			}
		}

		public override string MatchCode {
			get {
				return base.MatchCode;
			}
			set {
				History.AddEntry(new HistoryCheckEntry(this.MatchCode, value, "Matchcode"));
				base.MatchCode = value;
			}
		}

		public override string BeschreibungRTF {
			get {
				return base.BeschreibungRTF;
			}
			set {
				History.AddEntry(new HistoryCheckEntry(this.BeschreibungRTF, value, "Beschreibung"));
				base.BeschreibungRTF = value;
			}
		}

		public override string Nummer {
			get {
				return base.Nummer;
			}
			set {
				// Number changes go through AendereNummer instead of a plain HistoryCheckEntry.
				History.AendereNummer(this.Nummer, value);
				base.Nummer = value;
			}
		}	
		
		public override string ToString() {
			return bezeichnung;
		}

		public HistoryLogHelper History {
			get {
				// Created on first access, which for loaded objects is the History.Enabled = false
				// line in the constructor.
				if (histLogHelper == null) {
					histLogHelper = new HistoryLogHelper(this, WindowsControlLibrary.Logging.HistoryTables.Werkbereich);
				}
				return histLogHelper;
			}
		}

		#region TEMPORÄRE Methoden
		/// <summary>
		/// Liefert den Standardwerkbereich (ID 1).
		/// Falls dieser nicht existiert, wird null zurückgegeben.
		/// </summary>
		/// <returns></returns>
		public static Werkbereich GetStandardwerkbereich() {
			try {
				// Always builds a fresh instance and bypasses the cache; only a missing row yields
				// null, other exceptions propagate.
				return new Werkbereich(1);
			} catch (ZephirRecordNotFoundException) {
				return null;
			}
		}
		#endregion
		/*<summary>
		* Gibt eine Liste aller hinterlegten Werkbereiche aus.
		* </summary>
		*<returns>
		* Gibt eine ArrayList aus.
		* </returns>
		*<param name="aktWerkID">Werkbereich, welcher aktuell in Bearbeitung ist</param>
		*/
		public static ArrayList GetAlleWerkbereiche(int aktWerkID) {
			ArrayList alleWerkbereiche = new ArrayList();
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			
			// Reads only the IDs, then loads each row through the int constructor, so this costs
			// one extra query per work area and never uses the cache. If aktWerkID matches no row,
			// every work area is returned.
			using (IDataReaderEx datensatz = dbConn.getResultReaderEx("SELECT werkBereichID FROM WerkBereich WHERE WerkBereichID != " + aktWerkID)) {
				while (datensatz.Read()) {
					Werkbereich werkbereich = new Werkbereich(datensatz.GetInt32("werkBereichID"));
					alleWerkbereiche.Add(werkbereich);
				}
			}
			return alleWerkbereiche;
		}
	}
}
