using System;
using System.Data;
using System.Linq;
using System.Text;
using WaWi.Belege;
using WaWi.Belege.WaWiEinrichtung;

namespace WaWi.Rechnungsbücher
{
	public class WaWiAuswertungsPeriode : DatabaseLibrary.Base.ILockableDatensatz
	{
		// private internal variables
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbConn;
		private bool abgeschlossen;
		private bool isDeleted = false,
			isNew = false,
			isModified = false;

		// member variables
		private int id;
		private int jahrAnfang;
		private int jahrEnde;
		private int monatAnfang;
		private int monatEnde;
		private string bezeichnung;

		public WaWiAuswertungsPeriode (WindowsControlLibrary.Benutzerverwaltung.User User) : base() {
			this.user = User;
			dbConn = user.Datenbankverbindung;
			isNew = true;
			isModified = true;
			abgeschlossen = false;
		}

		public WaWiAuswertungsPeriode (WindowsControlLibrary.Benutzerverwaltung.User User, int ID) {
			user = User;
			dbConn = user.Datenbankverbindung;
			id = ID;
			// An existing record gets its locker before the load, while a new one only gets it in
			// Save. Until then, Editiermodus and QueryEditmode have no locker to use on a new
			// object.
			rowVersionInfo = CreateDataRowLocker ();
			Load();
		}

		// Accessor - methods for external interfaceing
		public WindowsControlLibrary.Benutzerverwaltung.User User {
			get {
				return user;
			}
		}

		public bool Abgeschlossen {
			get {
				return abgeschlossen;
			}
			set {
				abgeschlossen = value;
			}
		}

		public bool Editiermodus {
			get {
				return (rowVersionInfo.Editiermodus);
			}
		}

		public bool IsDeleted {
			get {
				return (isDeleted);
			}
		}

		public bool IsNew {
			get {
				return (isNew);
			}
		}

		public bool Modified {
			get {
				return (isModified);
			}
		}
		public int ID {
			get {
				return id;
			}
		}
		public int JahrAnfang {
			get {
				return jahrAnfang;
			}
			set {
				jahrAnfang = value;
			}
		}
		public int JahrEnde {
			get {
				return jahrEnde;
			}
			set {
				jahrEnde = value;
			}
		}
		public int MonatAnfang {
			get {
				return monatAnfang;
			}
			set {
				monatAnfang = value;
			}
		}
		public int MonatEnde {
			get {
				return monatEnde;
			}
			set {
				monatEnde = value;
			}
		}
		public string Bezeichnung {
			get {
				return bezeichnung;
			}
			set {
				bezeichnung = value;
			}
		}

		public WaWiAuswertungsPeriode Abschliessen () {
			// Validation runs before the edit lock is taken and before anything is written, so an
			// invalid range leaves the database untouched.
			if (!PeriodeOK (  ))
				throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate( "Bitte überprüfen Sie die Datumsangaben. Es wurde entweder kein gültiges Datum angegeben oder das Enddatum liegt vor "
					+ "dem Anfangsdatum."));
			// check editmode and acquire if required
			QueryEditmode ();
			try {

			WaWiAuswertungsPeriode newPeriod = new WaWiAuswertungsPeriode (user);

			// Verschoben um eine Periodenlänge
			DateTime doldAnfang = new DateTime (jahrAnfang, monatAnfang, 1);
			DateTime doldEnde = new DateTime (jahrEnde, monatEnde, 1);
			// Both dates are pinned to day 1, so the difference counts only whole months between
			// the first and last month. Example: 1/2023 to 12/2023 gives 11, so the new period
			// covers 12 months again.
			int diffmonate = (doldEnde.Year - doldAnfang.Year) * 12 + (doldEnde.Month - doldAnfang.Month);

			// The new period starts in the month after the old end and keeps the same span.
			// Example: old 1/2023 to 12/2023 gives new 1/2024 to 12/2024. AddMonths carries the
			// year over on its own.
			DateTime dnewAnfang = doldEnde.AddMonths (1);
			DateTime dnewEnde = dnewAnfang.AddMonths (diffmonate);

			newPeriod.monatAnfang = dnewAnfang.Month;
			newPeriod.jahrAnfang = dnewAnfang.Year;
			newPeriod.monatEnde = dnewEnde.Month;
			newPeriod.jahrEnde = dnewEnde.Year;
			// Save on a new object inserts the row, creates its locker and acquires the edit lock.
			// That lock is released straight afterwards, because the new period is only stored
			// here, not edited.
			try {
				newPeriod.Save ();
			} finally {
				// Editmode abgeben
				newPeriod.LeaveEditmode ();
			}

			// eigene Periode abschließen
			this.abgeschlossen = true;
			// This period is marked closed and saved before the settings point to the successor.
			// If a later step fails, this period is closed while the settings still point to it.
			this.Save ();

			// aktuelle Periode in Einrichtung managen.
			WaWiEinrichtung ew = WaWiEinrichtung.GetEinrichtung ();
			// The period just created becomes the current period in the settings.
			ew.AktAuswertungsPeriode = newPeriod;
			ew.Save ();

			// Rückgabe
			return newPeriod;
			} finally {
				// Editmode abgeben
				LeaveEditmode ();
			}
		}
		/// <summary>
		/// Erstellt einen Objekt, das die Info enthält, wer die Auswertungsperiode bearbeitet,
		/// und liefert es zurück.
		/// </summary>
		/// <returns>RowLocker Object für diese Auswertungsperiode</returns>
		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker () {
			return new WindowsControlLibrary.DataRowLocker (user,
				"WaWiAuswertungsPeriode", "WaWiAuswertungsPeriodeID", id);
		}

		/// <summary>
		/// Löschen des Datensatzes von der Datenbank.
		/// </summary>
		public void Delete () {
			try {
				// table, where
				dbConn.DeleteRow ("WaWiAuswertungsPeriode", "WaWiAuswertungsPeriodeID=" + id.ToString ());
				// After a successful delete, IsDeleted reports true.
				isDeleted = true;
				isModified = false;
			} catch (Exception) {
				throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate(  "Die gewählte Auswertungsperiode konnte nicht gelöscht werden."));
			}
		}

		/// <summary>
		/// Gibt die Veränderungssperre für den Datensatz wieder frei.
		/// </summary>
		public void LeaveEditmode () {
			// A new object that was never saved has no locker, so there is nothing to release.
			if (rowVersionInfo != null)
				rowVersionInfo.LeaveEditmode ();
		}

		/// <summary>
		/// Liest die Periodendaten aus der Datenbank.
		/// </summary>
		private void Load () {
			string sql = "SELECT * FROM WaWiAuswertungsPeriode WHERE WaWiAuswertungsPeriodeID = " + id.ToString ();
			using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx (sql)) {
				if (!reader.Read ())
					throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate(  "Die gesuchte Auswertungsperiode konnte nicht gefunden werden."));
				bezeichnung = reader.GetString ("aBezeichnung");
				monatAnfang = reader.GetInt32 ("monatAnfang");
				monatEnde = reader.GetInt32 ("monatEnde");
				jahrAnfang = reader.GetInt32 ("jahrAnfang");
				jahrEnde = reader.GetInt32 ("jahrEnde");
				abgeschlossen = reader.GetBoolean ("bAbgeschlossen");
			}
		}
		/// <summary>
		/// Prüft, ob die Periode gültig (Monat/ Jahr anfang liegt vor
		/// Monat /Jahr ende und die Werte des Monates liegen zwischen
		/// 1 und 12.
		/// </summary>
		/// <returns></returns>
		public bool PeriodeOK () {
			try {
				DateTime minPeriode = new DateTime (jahrAnfang, monatAnfang, 1);
				// The end is set to the last day of the end month, so a range within a single
				// month, such as 5/2023 to 5/2023, still counts as valid. A month outside 1 to 12
				// throws inside the try and returns false.
				DateTime maxPeriode = new DateTime (jahrEnde, monatEnde, DateTime.DaysInMonth (jahrEnde, monatEnde));
				if ( maxPeriode <= minPeriode )
					return false;
				return true;
			} catch(Exception) {
				return false;
			}
		}
		/// <summary>
		/// Fordert den Editiermodus an. Datensatz wird neu geladen.
		/// <br />
		/// Gibt <see langword="true" /> zurück, wenn die Datenbearbeitung durch den aktuellen Nutzer begonnen werden kann.
		/// <br />
		/// Wird der Datensatz bereits in einer konkurrierenden Verbindung
		/// bearbeitet, wird eine <pre>ApplicationException</pre> ausgelöst.
		/// </summary>
		/// <returns>
		/// Gibt <see langword="true" /> zurück, wenn die Datenbearbeitung durch den aktuellen Nutzer begonnen werden kann.
		/// </returns>
		public bool QueryEditmode () {
			try {
				// A successful lock reloads the row, so fields changed in memory are overwritten
				// by the stored values. A lock held by another user raises an ApplicationException
				// with that user's name, while false means the lock was not granted.
				if (rowVersionInfo.QueryEditmode ()) {
					Load ();
					return true;
				}
				return false;
			} catch (WindowsControlLibrary.EditmodeFailedException ex) {
				throw new ApplicationException (
					WindowsControlLibrary.Globalization.Sprachtools.Translate (
						"Diese AuswertungsPeriode kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",
						ex.User.VollName));
			}
		}
		/// <summary>
		/// Lehnt die letzten Änderungen am Datensatz ab und gibt den
		/// Schreibzugriff auf den Datensatz frei.
		/// <p>
		/// Soll, bzw. muss aufgerufen werden nachdem der Anwender das 
		/// Speichern abgelehnt hat.
		/// </p>
		/// </summary>
		public void Reject () {
			isModified = false;
			LeaveEditmode ();
		}

		/// <summary>
		/// Schreibt die Auswertungsperiode in die Datenbank.
		/// </summary>
		public void Save () {
			try {

				// If no name is set, one is built from the range, for example "1/2023 - 12/2023".
				string aBezeichnung = bezeichnung ?? monatAnfang.ToString () + "/" + jahrAnfang.ToString () + " - " + monatEnde.ToString () + "/" + jahrEnde.ToString ();
				DatabaseLibrary.Parameter[] databpara = new DatabaseLibrary.Parameter[] {
					new DatabaseLibrary.Parameter("aBezeichnung", aBezeichnung),
					new DatabaseLibrary.Parameter("monatAnfang", monatAnfang),
					new DatabaseLibrary.Parameter("monatEnde", monatEnde),
					new DatabaseLibrary.Parameter("jahrAnfang", jahrAnfang),
					new DatabaseLibrary.Parameter("jahrEnde", jahrEnde),
					new DatabaseLibrary.Parameter("bAbgeschlossen", abgeschlossen)
              };
				if (isNew) {
					// A new row only gets its locker once the generated ID is known. The edit lock
					// is then taken, which reloads the values that were just written.
					id = dbConn.InsertValues_ID("WaWiAuswertungsPeriode", databpara);
					rowVersionInfo = CreateDataRowLocker ();
					QueryEditmode ();
				} else {
					dbConn.UpdateValues ("WaWiAuswertungsPeriode", "WaWiAuswertungsPeriodeID=" + id.ToString (),
						databpara);
				}
				// Runs for both insert and update, so every successful save goes through the row
				// locker.
				rowVersionInfo.Modify ();

				// everything was ok
				isNew = false;
				isModified = false;
			} catch (Exception) {
				throw;
			}
		}
		public void SetModified () {
			isModified = true;
		}
		// Static Methods
		public static WaWiAuswertungsPeriode GetLetzteAuswertungsPeriode () {
			// The latest period is the one with the highest end year and end month. If the table
			// is empty, null is returned instead of a period.
			string querrySql = "SELECT wawiAuswertungsPeriodeID FROM wawiAuswertungsPeriode ORDER BY jahrEnde DESC, monatEnde DESC LIMIT 1";
			string rValue = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext (querrySql);

			return rValue == null ? null : new WaWiAuswertungsPeriode (WindowsControlLibrary.Benutzerverwaltung.User.Current, int.Parse (rValue));
		}

	}

	/// <summary>
	/// Zur Steuerung auf Aufträten auf Debitoren- bzw. Kreditorenkonten.
	/// </summary>
	public class VerbuchungsTyp : WindowsControlLibrary.Base.EnumWrapper {
		#region constants
		// private static variables
		private static readonly System.Collections.Hashtable table = new System.Collections.Hashtable ();
		public static readonly VerbuchungsTyp REEingang	= new VerbuchungsTyp (1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Rechnungseingänge"));
		public static readonly VerbuchungsTyp REAusgang	= new VerbuchungsTyp (2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Rechnungsausgänge"));
		public static readonly VerbuchungsTyp VKAuftrag	= new VerbuchungsTyp (3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Aufträge"));
		#endregion

		private VerbuchungsTyp (int val, string bez) : base (val, bez) {
			// Each instance registers itself under its number as the static fields are
			// initialised. The table field is declared first, so it exists before these entries
			// are added.
			table [val] = this;
		}

		#region public methods
		/// <summary>
		/// returns the art based on the int representation
		/// </summary>
		public static VerbuchungsTyp GetByID (int val)  {
			// An unknown number yields null.
			return (VerbuchungsTyp) table [val];
		}
		public static VerbuchungsTyp[] GetValues () {
			return table.Values.Cast<VerbuchungsTyp> ().ToArray ();
		}
		#endregion

	}
}
