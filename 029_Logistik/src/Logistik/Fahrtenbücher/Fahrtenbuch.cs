using WindowsControlLibrary;
using System;
using System.Data;
using System.Text;
using DatabaseLibrary;
using Logistik.Tools;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using DatabaseLibrary.Base;

namespace Logistik.Fahrtenbücher
{
	///<summary>
	///Stellt die Klasse Fahrtenbuch dar
	///</summary>
	public class Fahrtenbuch : ILockableDatensatz
	{
		#region Helfer

		#region Felder

		/// <summary>
		/// Sperre der Datenbankzeile
		/// </summary>
		DataRowLocker rowLocker;

		#endregion Felder

		#region Private Methoden

		/// <summary>
		/// Erzeugt einen Zeilen-Sperrmonitor.
		/// </summary>
		/// <returns>Der Zeilen-Sperrmonitor.</returns>
		private DataRowLocker CreateDataRowLocker()
		{
			// Locks the row of table "fahrtenbuch" by key FahrtenbuchID and this.ID. The ID must
			// therefore be known when this is called.
			return new DataRowLocker(User.Current, "fahrtenbuch", "FahrtenbuchID", this.ID);
		}
        #endregion Private Methoden

        #endregion Helfer

        #region Felder

        /// <summary>
        /// Anschrift Fahrtziel
        /// </summary>
        private Anschrift anschriftNach;

        /// <summary>
        /// Anschrift Startpunkt
        /// </summary>
        private Anschrift anschriftVon;

        /// <summary>
        /// Abfahrt
        /// </summary>
        private DateTime abfahrt;

        /// <summary>
        /// Ankunft
        /// </summary>
        private DateTime ankunft;

        /// <summary>
        /// Bemerkungen
        /// </summary>
        private string bemerkungen = "";

        /// <summary>
        /// Datenbankverbindung
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// Benutzer
        /// </summary>
        private User user;

        /// <summary>
        /// Route der Fahrt
        /// </summary>
        private Route route;

        /// <summary>
        /// gibt an ob der datensatz gelöscht wurde
        /// </summary>
        private bool deleted;

        /// <summary>
        /// Sperre
        /// </summary>
        private bool sperre;

        /// <summary>
        /// Distanz in Kilometern
        /// </summary>
        private decimal entfernung;

        /// <summary>
        /// Fahrtenbuch ID
        /// </summary>
        private int fahrtenbuchID;

        /// <summary>
        /// ID des Fahrzeugs
        /// </summary>
        private int fahrzeugid;

        /// <summary>
        /// Fahrername
        /// </summary>
        private string fahrername = "";

        /// <summary>
        /// Vorname des Fahrers
        /// </summary>
        private string fahrervorname = "";

        /// <summary>
        /// Spezielle Nutzung
        /// </summary>
        private string nutzung = "";
	
		/// <summary>
		/// gibt an ob eine Storno bearbeitet wird
		/// </summary>
		public bool editstorno;

        /// <summary>
        /// Wert, der angibt, ob der Datensatz neu ist.
        /// </summary>
        private bool isnew;

        /// <summary>
        /// Wert, der angibt, ob der Datensatz geändert ist.
        /// </summary>
        private bool modified;

        /// <summary>
        /// Ort
        /// </summary>
        private string nachOrt = "";

        //fpKmStandEnde
        private decimal kmStandEnde;

        //fpKmStandAnfang
        private decimal kmStandAnfang;

        /// <summary>
        /// Personalid
        /// </summary>
        private int personalid;

        /// <summary>
        /// Ort
        /// </summary>
        private string vonOrt = "";

        //NutzungsID
        private int nutzungsid;

        /// <summary>
        /// gibt das Fremdpersonal an(hat vorrang vor PersID)
        /// </summary>
        private int fremdid;

        /// <summary>
        /// gibt die ID der Reise an (diese ist eindeutig)
        /// </summary>
        private int reiseid;

        /// <summary>
        /// NUFA
        /// </summary>
        private int kategorieid;

        /// <summary>
        /// FahrzeugRouteID
        /// </summary>
        private int routenID;


        /// <summary>
        /// gibt den referenzierenden storno-datensatz an
        /// </summary>
        private int storniert;

        /// <summary>
        /// gibt den referenzierenden verbucht-datensatz an
        /// </summary>
        private int verbucht;


        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der Fahrtenbuch-Klasse
        /// </summary>
        /// <param name="User"></param>
        public Fahrtenbuch(User User)
		{
			// A new entry starts with empty addresses that are not yet saved. No row locker is
			// created, so Editiermodus is false and QueryEditmode always succeeds.
			this.anschriftVon = new Anschrift(false);
			this.anschriftNach = new Anschrift(false);

			this.user = User;
			this.dbConn = user.Datenbankverbindung;

			// New entries count as modified, so they need saving even before any property is set.
			this.isnew = true;
			this.modified = true;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Fahrtenbuch-Klasse 
		/// und lädt die entsprechende ID aus der Datenbank
		/// </summary>
		/// <param name="User"></param>
		/// <param name="ID"></param>
		public Fahrtenbuch(User User, int ID)
		{
			this.user = User;
            this.dbConn = user.Datenbankverbindung;
            this.fahrtenbuchID = ID;


            // Lade Datensatz
            this.Laden();

			this.rowLocker = this.CreateDataRowLocker();
		}

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Zieladresse
        /// </summary>
        public Anschrift AnschriftNach
        {
            get
            {
                return this.anschriftNach;
            }
            set
            {
                this.anschriftNach = value;
            }
        }

        /// <summary>
        /// Startpunktadresse
        /// </summary>
        public Anschrift AnschriftVon
        {
            get
            {
                return this.anschriftVon;
            }
            set
            {
                this.anschriftVon = value;
            }
        }

        /// <summary>
        /// Abfahrtszeitpunkt
        /// </summary>
        public DateTime Abfahrt
        {
            get
            {
                return this.abfahrt;
            }
            set
            {
                this.abfahrt = value;
            }
        }

        /// <summary>
		/// Gibt Ankunftszeitpunkt an
		/// </summary>
		public DateTime Ankunft
        {
            get
            {
                return this.ankunft;
            }
            set
            {
                this.ankunft = value;
            }
        }

        /// <summary>
        /// gibt das Route an welches zu der fahrt gehört (evtl null)
        /// </summary>
        public Route Route
        {
            get
            {
                // Loaded lazily and kept. It stays null while routenID is not a valid ID.
                if (route == null && DatensatzToolkit.IsValidID(routenID))
                    route = new Route(user, routenID);
                return route;
            }
        }

        /// <summary>
        /// Wert, der angibt, ob der Datensatz gelöscht wurde.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
        }

        /// <summary>
        /// Gibt an, ob der Eintrag im Editiermodus ist
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                // A new, unsaved entry has no locker and is therefore never in edit mode.
                return this.rowLocker != null && this.rowLocker.Editiermodus;
            }
        }

        /// <summary>
        /// gibt an ob der Datensatz neu ist
        /// </summary>
        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }

        /// <summary>
        /// gibt an ob der Datensatz geändert wurde
        /// </summary>
        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        /// <summary>
        /// gibt an ob der Datensatz storniert ist
        /// </summary>
        public bool Storniert { get => storniert == 0 ? false : true; set => storniert = value ? 1 : 0; }

        /// <summary>
        /// Gibt an ob der Datensatz verbucht wurde
        /// </summary>
        public bool Verbucht { get => verbucht == 0 ? false : true; set => verbucht = value ? 1 : 0; }

        /// <summary>
		/// Distanz in Kilometern
		/// </summary>
		public decimal Entfernung
        {
            get
            {
                return this.entfernung;
            }
            set
            {
                // Zero and negative distances are rejected.
                if (value > 0)
                    this.entfernung = value;
                else
                    throw new ArgumentException(Sprachtools.Translate("Die Reise hat keine Distanz."));
            }
        }

        /// <summary>
        /// kilometer stand bei abfahrt
        /// </summary>
        public decimal KmStandAnfang
        {
            get
            {
                return this.kmStandAnfang;
            }
            set
            {
                this.kmStandAnfang = value;
            }
        }

        /// <summary>
        /// Kilometerstand bei ankunft
        /// </summary>
        public decimal KmStandEnde
        {
            get
            {
                return this.kmStandEnde;
            }
            set
            {
                this.kmStandEnde = value;
            }
        }

        /// <summary>
        /// ID des Fahrzeugs
        /// </summary>
        public int Fahrzeugid
        {
            get
            {
                return this.fahrzeugid;
            }
            set
            {
                this.fahrzeugid = value;
            }
        }

        /// <summary>
        /// Fremdfahrerid
        /// </summary>
        public int Fremdid
        {
            get
            {
                return this.fremdid;
            }
            set
            {
                this.fremdid = value;
            }
        }

        /// <summary>
		/// Liefert die ID
		/// </summary>
		public int ID
        {
            get
            {
                return this.fahrtenbuchID;
            }
        }

		/// <summary>
		/// NUFA an welcher dieser Eintrag gehört (bei pkw immer 0)
		/// </summary>
		public int KategorieID
        {
            get
            {
                return this.kategorieid;
            }
            set
            {
                this.kategorieid = value;
            }
        }

        /// <summary>
        /// Nutzungsid
        /// </summary>
        public int Nutzungsid
        {
            get
            {
                return this.nutzungsid;
            }
            set
            {
                // 0 and -1 both mean "not set" here and are rejected.
                if (value != -1 && value != 0)
                    this.nutzungsid = value;
                else
                    throw new ArgumentException(Sprachtools.Translate("Nutzung nicht gesetzt"));
            }
        }

        /// <summary>
        /// Personalid
        /// </summary>
        public int Personalid
        {
            get { return this.personalid; }
            set
            {
                this.personalid = value;
            }
        }

        /// <summary>
		/// gibt ReiseID an(kann also auch -1 = keine Reise sein)
		/// </summary>
		public int ReiseID
        {
            get
            {
                return this.reiseid;
            }
            set
            {
                // Only positive IDs or -1 (no trip) are accepted. 0 and other negatives throw.
                if (value > 0 || value == -1)
                    this.reiseid = value;
                else
                    throw new ArgumentException(Sprachtools.Translate("Ungültige ReiseID übergeben -1 für keine Reise."));
            }
        }

        /// <summary>
        /// Gibt die ID des Routeneintrag an
        /// </summary>
        public int RoutenID
        {
            get
            {
                return this.routenID;
            }
            set
            {
                // A route that is already cached is only swapped when the new ID is valid and
                // different. An invalid ID drops the old route object.
                this.routenID = value;
                if (this.route != null)
                    if (DatensatzToolkit.IsValidID(this.routenID))
                    {
                        if (this.route.ID != this.routenID)
                            this.route = new Route(user, routenID);
                    }
                    else
                        this.route = null;
            }
        }

        /// <summary>
        /// Bemerkungen
        /// </summary>
        public string Bemerkungen
        {
            get
            {
                return this.bemerkungen;
            }
            set
            {
                this.bemerkungen = value;
            }
        }

        /// <summary>
        /// Fahrername
        /// </summary>
        public string Fahrername
        {
            get
            {
                return this.fahrername;
            }
            set
            {
                // The empty string is rejected. A null value is not checked.
                if (value != "")
                    this.fahrername = value;
                else
                    throw new ArgumentException(Sprachtools.Translate("Fahrer-Nachname nicht gesetzt."));
            }
        }

        /// <summary>
        /// Fahrervorname
        /// </summary>
        public string Fahrervorname
        {
            get
            {
                return this.fahrervorname;
            }
            set
            {
                if (value != "")
                    this.fahrervorname = value;
                else
                    throw new ArgumentException(Sprachtools.Translate("Fahrer-Vorname nicht gesetzt"));
            }
        }

        /// <summary>
        /// Ort
        /// </summary>
        public string NachOrt
        {
            get
            {
                return this.nachOrt;
            }
            set
            {
                this.nachOrt = value;
            }
        }

        /// <summary>
        /// Nutzung
        /// </summary>
        public string Nutzung
        {
            get
            {
                return this.nutzung;
            }
            set
            {
                this.nutzung = value;
            }
        }

        /// <summary>
        /// Ort
        /// </summary>
        public string VonOrt
        {
            get
            {
                return this.vonOrt;
            }
            set
            {
                this.vonOrt = value;
            }
        }
        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Löscht den Datensatz.
        /// </summary>
        public void Delete()
        {
            // The delete runs in its own transaction. On failure it is rolled back and only a
            // notification is shown, so the caller gets no exception.
            try
            {
                this.dbConn.BeginTransaction();
                this.dbConn.DeleteRow("fahrtenbuch", "FahrtenbuchID = " + this.ID);
                this.deleted = true;
                this.modified = false;
                this.isnew = false;
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                ZephirEvents.Notification(ex.Message);
            }
        }

        /// <summary>
        /// Lädt das Fahrtenbuch aus der Datenbank,
        /// </summary>
        private void Laden()
        {
            // Reads at most the row with this ID. If no row exists, all fields keep their
            // defaults.
            using (IDataReaderEx Mydata = this.dbConn.getResultReaderEx("Select * FROM fahrtenbuch WHERE FahrtenbuchID= " + this.ID))
            {
                while (Mydata.Read())
                {
                    this.fahrzeugid = Mydata.GetInt32("FahrzeugID");
                    this.nutzungsid = Mydata.GetInt32("NutzungsID");
                    // The columns read with GetNullsafeInt may be NULL. The others are read
                    // directly.
                    this.kategorieid = Mydata.GetNullsafeInt("KategorieID");
                    this.kmStandEnde = Mydata.GetDecimal("fpKmStandEnde");
                    this.kmStandAnfang = Mydata.GetDecimal("fpKmStandAnfang");
                    this.entfernung = Mydata.GetDecimal("fpEntfernung");
                    this.abfahrt = Mydata.GetDateTime("datetimeAbfahrt");
                    this.ankunft = Mydata.GetDateTime("datetimeAnkunft");
                    this.vonOrt = Mydata.GetString("aVonOrt");
                    this.routenID = Mydata.GetNullsafeInt("FahrzeugRouteID");
                    // A cached route is dropped, so Route follows the loaded RoutenID.
                    this.route = null;
                    this.nachOrt = Mydata.GetString("aNachOrt");
                    this.fahrername = Mydata.GetString("aFahrerName");
                    this.fahrervorname = Mydata.GetString("aFahrerVorname");
                    this.bemerkungen = Mydata.GetString("aBemerkungen");
                    this.nutzung = Mydata.GetString("aNutzung");
                    this.anschriftVon = new Anschrift(Mydata.GetInt32("AnschriftVonID"));
                    this.anschriftNach = new Anschrift(Mydata.GetInt32("AnschriftNachID"));
                    this.personalid = Mydata.GetNullsafeInt("PersID");
                    this.fremdid = Mydata.GetNullsafeInt("LeihArbID");
                    this.reiseid = Mydata.GetInt32("ReiseID");
                    this.storniert = Mydata.GetInt16("bStorniert");
                    this.verbucht = Mydata.GetInt16("bVerbucht");

                    // A missing driver (0 / NULL) is stored as -1. Save treats both 0 and -1 as
                    // "no value" and writes NULL.
                    if (this.personalid == 0)
                    {
                        this.personalid = -1;
                    }
                    if (this.fremdid == 0)
                        this.fremdid = -1;
                }
            }
        }

        /// <summary>
		/// Verlässt den Editiermodus.
		/// </summary>
		public void LeaveEditmode()
        {
            if (this.rowLocker != null)
            {
                this.rowLocker.LeaveEditmode();
            }
        }

        /// <summary>
		/// Fragt den Editiermodus ab.
		/// </summary>
		/// <returns>True wenn der Editiermodus erfolgreich abgefragt wurde, ansonsten false.</returns>
		public bool QueryEditmode()
        {
            try
            {
                // Without a locker (new entry) editing is always allowed.
                if (this.rowLocker == null) return true;

                // After the lock is taken the row is reloaded, so edits start from the current
                // database state and not from an old copy.
                if (this.rowLocker.QueryEditmode())
                {
                    this.Laden();
                    return true;
                }

                return false;
            }
            catch (EditmodeFailedException)
            {
                // Thrown again with the current user rather than the exception from the locker.
                throw new EditmodeFailedException(WindowsControlLibrary.Benutzerverwaltung.User.Current);
            }
        }

        /// <summary>
        /// Verwirft Änderungen.
        /// </summary>
        public void Reject()
        {
            // Clears the flag and reloads saved entries from the database.
            if (!this.isnew)
                this.Laden();
            this.modified = false;
        }

        /// <summary>
        /// Speichert das Fahrtenbuch.
        /// </summary>
        public void Save()
        {
            #region Prüfungen

            try
            {
                // The checks run before anything is written. Any ArgumentException here is shown
                // as a message box and the save is skipped, without touching editstorno.
                if (abfahrt >= ankunft)
                    throw new ArgumentException(Sprachtools.Translate("Die Fahrt hat keine Dauer." +
                        "\n" + "Wenn Sie eine Fahrt mit Rückfahrt eingetragen prüfen Sie den Aufenthalt."));
                // A return of true from CheckFahrtzeit is treated as an overlap with another trip
                // of the same vehicle.
                if (Logistik.Tools.FBToolkit.CheckFahrtzeit(this.fahrzeugid, this.abfahrt, this.ankunft))
                    throw new ArgumentException(Sprachtools.Translate("Die Fahrtzeit überschneidet sich mit einer anderen Fahrt."));
                //letzten verbuchten eintrag
                if (!editstorno)
                {
                    // Not checked while a cancellation is being edited. Otherwise a trip may not
                    // end before the latest booked, uncancelled trip of this vehicle.
                    DateTime firstentry = Convert.ToDateTime(this.dbConn.gettext("SELECT MAX(datetimeAnkunft) FROM " +
                        "fahrtenbuch WHERE bVerbucht = 1 AND bStorniert = 0 AND FahrzeugID = " + fahrzeugid));
                    if (firstentry > this.ankunft)
                        throw new ArgumentException(Sprachtools.Translate("Die einzutragende Fahrt darf nicht vor der letzten schon verbuchten Fahrt liegen."));
                }

                // The postcode must consist of digits only. Char.IsNumber also accepts other
                // Unicode numeric characters.
                if (this.anschriftVon.Ort == "" || this.anschriftVon.Plz == "")
                    throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Abfahrt-Ort dürfen nicht leer sein."));
                if (this.anschriftNach.Ort == "" || this.anschriftNach.Plz == "")
                    throw new ArgumentException(Sprachtools.Translate("Die Felder Ankunft-PLZ und Ankunft-Ort dürfen nicht leer sein."));
                for (int i = 0; i <= this.AnschriftVon.Plz.Length - 1; i++)
                {
                    if (!Char.IsNumber(this.AnschriftVon.Plz, i))
                        throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Ankunft-PLZ sind ungültig."));
                }
                for (int i = 0; i <= this.AnschriftNach.Plz.Length - 1; i++)
                {
                    if (!Char.IsNumber(this.AnschriftNach.Plz, i))
                        throw new ArgumentException(Sprachtools.Translate("Die Felder Abfahrt-PLZ und Ankunft-PLZ sind ungültig."));
                }
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, ex.Message, Sprachtools.Translate("Fehler"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion Prüfungen

            // Reset before writing, so the next save checks against booked trips again even if
            // this one fails.
            editstorno = false;

            try
            {
                Parameter p_personalid = null;
                Parameter p_fremdid = null;

                // At most one of PersID and LeihArbID may be set. Having neither is allowed and
                // both columns get NULL.
                if (this.personalid == 0 || this.personalid == -1)
                {
                    p_personalid = new Parameter("PersID", null);
                    if (this.fremdid == 0 || this.fremdid == -1)
                        p_fremdid = new Parameter("LeihArbID", null);
                    else
                        p_fremdid = new Parameter("LeihArbID", this.fremdid);
                }
                else
                {
                    p_personalid = new Parameter("PersID", this.personalid);
                    if (this.fremdid == 0 || this.fremdid == -1)
                        p_fremdid = new Parameter("LeihArbID", null);
                    else
                        throw new ArgumentException(Sprachtools.Translate("Es dürfen nicht PersonalID und FremdpersonalID gesetzt sein"));
                }

                // The addresses are saved before and outside the transaction, so their IDs exist
                // for the foreign keys below. A later rollback does not undo them.
                this.anschriftVon.Save();
                this.anschriftNach.Save();

                this.dbConn.BeginTransaction();

                string where = "";

                Parameter[] parameters =
                    {
						new Parameter("aBemerkungen", this.bemerkungen),
                        new Parameter("aFahrerName", this.fahrername),
                        new Parameter("aFahrerVorname", this.fahrervorname),
                        new Parameter("aNachOrt", this.nachOrt),
                        new Parameter("FahrzeugRouteID", DB_Connection.NullsafeInt(this.routenID)),
                        new Parameter("aVonOrt", this.vonOrt),
                        new Parameter("datetimeAbfahrt", this.abfahrt),
                        new Parameter("datetimeAnkunft", this.ankunft),
                        new Parameter("NutzungsID", this.nutzungsid),
                        new Parameter("aNutzung", this.nutzung),
                        new Parameter("KategorieID", this.kategorieid),
                        new Parameter("fpEntfernung", this.entfernung),
                        new Parameter("fpKmStandAnfang", this.kmStandAnfang),
                        new Parameter("fpKmStandEnde", this.kmStandEnde),
                        new Parameter("FahrzeugID", this.fahrzeugid),
                        new Parameter("bStorniert", this.storniert),
                        new Parameter("bVerbucht", this.verbucht),
                        new Parameter("AnschriftVonID", this.anschriftVon.AnschriftID),
                        new Parameter("AnschriftNachID", this.anschriftNach.AnschriftID),
                        new Parameter("ReiseID", this.reiseid),
                        p_personalid,
                        p_fremdid
                    };

                if (this.isnew)
                {
                    // For an insert, the generated key becomes the ID. No row locker is created
                    // here, so the entry stays without locking.
                    this.fahrtenbuchID= this.dbConn.InsertValues_ID("fahrtenbuch", parameters);
                }
                else
                {
                    where = "FahrtenbuchID = " + this.fahrtenbuchID;
                    this.dbConn.UpdateValues("fahrtenbuch", where, parameters);
                }
                // The flags are cleared only after a successful Commit.
                this.dbConn.Commit();

                this.modified = false;
                this.isnew = false;
            }
            catch (Exception ex)
            {
                // Every error is rolled back and reported only as a notification. The caller
                // cannot tell whether the save succeeded.
                this.dbConn.Rollback();
                ZephirEvents.Notification(ex.Message);
            }
        }

        /// <summary>
        /// Setzt den Datensatz auf geändert.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

		#endregion Methoden
	}
}
