/*
 * Holds one sender address row of the versenderadresse table: street, postal code, loading point,
 * number and a standard flag. The parameterless and field constructors create an unsaved address
 * marked new, while the ID constructor reads the stored row and attaches a row locker. Save
 * inserts or updates inside a transaction; when the address is the standard one, it also clears
 * the standard flag of every other row. Delete first asks for edit mode, then refuses while a
 * Sendung3 row still references the address. The edit-mode members delegate to the DataRowLocker,
 * which exists only for addresses loaded by ID.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	public class Versenderadresse : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, DatabaseLibrary.Base.ILockableDatensatz
	{
		#region member
		/// <summary>
		/// Stays 0 for new instances until Save stores the ID returned by the insert.
		/// </summary>
		private int adresseID;
		private string strasse, plz, beladestelle, nummer;
		private bool standard;
		/// <summary>
		/// Chooses insert or update in Save; Save and Reject clear it.
		/// </summary>
		private bool isnew = false;
		private bool ismodified = false;
		private bool deleted = false;

		/// <summary>
		/// Taken from the current user at construction; every query and transaction of this
		/// instance runs on it.
		/// </summary>
		private DatabaseLibrary.DB_Connection dbconn;
		#endregion

		#region Constructors
		public Versenderadresse()
		{
			this.dbconn = User.Current.Datenbankverbindung;
			// Marked new and modified, so the first Save inserts a row.
			this.isnew = true;
			this.ismodified = true;
		}

		public Versenderadresse(string strasse, string plz, string beladestelle, string nummer, bool standard)
		{
			this.dbconn = User.Current.Datenbankverbindung;
			this.strasse = strasse;
			this.plz = plz;
			this.beladestelle = beladestelle;
			this.nummer = nummer;
			this.standard = standard;
			// Marked new and modified, so the first Save inserts a row with these values.
			this.isnew = true;
			this.ismodified = true;
		}

		/// <summary>
		/// Lädt eine bestimmte Versenderadresse
		/// </summary>
		/// <param name="id"></param>
		public Versenderadresse(int id)
		{
            // Load throws when the row cannot be read, so no locker is created then; a loaded
            // instance is not new and not modified.
            this.adresseID = id;
			this.dbconn = User.Current.Datenbankverbindung;
			Load(adresseID);
			this.rowVersionInfo = CreateDataRowLocker();	
        }
		#endregion

		#region properties
		/// <summary>
		/// Die eindeutige Id der Versenderadresse
		/// </summary>
        public int ID
		{
			get
			{
                return adresseID;
			}
		}

		/// <summary>
		/// Straße der Versenderadresse
		/// </summary>
		[DbNameProperty("aStrasse")]
		public string Strasse
		{
			get
			{
				return strasse;
			}
			set
			{
				strasse = value;

			}
		}

		/// <summary>
		/// PLZ der Versenderadresse
		/// </summary>
		[DbNameProperty("aPLZ")]
		public string PLZ
		{
			get
			{
				return plz;
			}
			set
			{
				plz = value;
			}
		}


		/// <summary>
		/// Beladestelle der Versenderadresse
		/// </summary>
		[DbNameProperty("aBeladestelle")]
		public string Beladestelle
		{
			get
			{
				return beladestelle;
			}
			set
			{
				beladestelle = value;
			}
		}


		/// <summary>
		/// Nummer der Versenderadresse
		/// </summary>
		[DbNameProperty("aNummer")]
		public string Nummer
		{
			get
			{
				return nummer;
			}
			set
			{
				nummer = value;
			}
		}

		/// <summary>
		/// TRUE wenn diese VErsenderadresse die Standartadresse sein soll
		/// </summary>
		[DbNameProperty("bStandard")]
		public bool Standard
		{
			get
			{
				return standard;
			}
			set
			{
				standard = value;
			}
		}

		#endregion

		#region internal Helper Function
        /// <summary>
        /// Load()-Funktion wird intern genutzt, um eine bestimmte Versenderadresse zu laden.
        /// </summary>
        /// <param name="id"></param>
        private void Load(int id)
        {

            // The not-found exception thrown inside is caught here too, so callers always see the
            // generic loading error instead.
            try
            {
                using (IDataReaderEx rdr = dbconn.getResultReaderEx("SELECT * FROM versenderadresse WHERE VersenderadresseID=" + id, new Parameter[0] { }))
                {
                    if (!rdr.Read()) throw new ApplicationException(Sprachtools.Translate("Die Versenderadresse konnte nicht gefunden werden."));
                    adresseID = id;
                    strasse = rdr.GetString("aStrasse");
                    plz = rdr.GetString("aPLZ");
                    nummer = rdr.GetString("aNummer");
                    beladestelle = rdr.GetString("aBeladestelle");
                    standard = rdr.GetBoolean("bStandard");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Adresse aufgetreten"));
            }
        }
		#endregion

		#region IDatensatz Member
		public void Save()
		{
			try
			{
				// The insert or update and the standard reset share one transaction, so a failure
				// rolls back both.
				dbconn.BeginTransaction();
                if (isnew)
                {
                    // The returned ID is needed below to exclude this row from the standard reset.
                    this.adresseID = dbconn.InsertValues_ID("versenderadresse",
                        new DatabaseLibrary.Parameter("aStrasse", strasse),
                        new DatabaseLibrary.Parameter("aPLZ", plz),
                        new DatabaseLibrary.Parameter("aBeladestelle", beladestelle),
                        new DatabaseLibrary.Parameter("aNummer", nummer),
                        new DatabaseLibrary.Parameter("bStandard", standard)
                        );
                }
                else
                {
                    dbconn.UpdateValues("versenderadresse", "VersenderadresseID=" + adresseID,
                        new DatabaseLibrary.Parameter("aStrasse", strasse),
                        new DatabaseLibrary.Parameter("aPLZ", plz),
                        new DatabaseLibrary.Parameter("aBeladestelle", beladestelle),
                        new DatabaseLibrary.Parameter("aNummer", nummer),
                        new DatabaseLibrary.Parameter("bStandard", standard)
                        );
                }

                // Example: saving address 5 with Standard true sets bStandard to 0 on every other
                // row, leaving 5 as the only standard address; saving with false leaves other rows
                // untouched.
                if (standard)
                {
                    dbconn.nonquery("UPDATE versenderadresse SET bStandard=0 WHERE versenderadresseID<>" + adresseID);
                }

				dbconn.Commit();
                // The flags are reset only after Commit, so a failed save leaves the instance new
                // or modified and it can be saved again.
                this.isnew = false;
				this.ismodified = false;
			} 
			catch(Exception e)
			{
				dbconn.Rollback();
				// Rollback runs before rethrowing; the caller gets only the message, not the
				// original exception type.
				throw new ApplicationException(e.Message);
			}

		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool Modified
		{
			get
			{
				return ismodified;
			}
		}

		public void SetModified()
		{
			this.ismodified = true;
		}

		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		public void Reject()
		{
			// Only the flags change; field values and the database are left as they are.
			this.ismodified = false;
			this.isnew = false;
		}

		public void Delete()
		{
            // Called for its effects: it reloads the fields when edit mode is granted and throws
            // if another user holds the row, which propagates unchanged because it sits outside
            // the try; the return value is ignored.
            QueryEditmode();
			// wenn die Versenderadresse noch von einer Sendung verwendet wird darf sie nicht gelöscht werden
			try
			{
                IList serialnumbers = dbconn.getmore("SELECT sendung3id FROM Sendung3 WHERE VersenderadresseID=" + this.adresseID);
				// A null or empty result means no shipment uses the address; otherwise the user is
				// warned and the method returns with Deleted false instead of throwing.
				if (serialnumbers != null && serialnumbers.Count > 0)
				{
					MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Die Versenderadresse konnte nicht gelöscht werden, da sie noch verwendet ist."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				    this.deleted = false;
					return;
				}


                dbconn.nonquery("DELETE FROM versenderadresse WHERE VersenderadresseID=" + this.adresseID);
				this.deleted = true;
			}
			catch(ApplicationException)
			{
				this.deleted = false;
				throw new ApplicationException(Sprachtools.Translate("Die Versenderadresse konnte nicht gelöscht werden."));
			}
		}
		#endregion

		#region editmode

        /// <summary>
        /// Set only by the ID constructor; for new addresses it stays null, so the edit-mode
        /// members return false or do nothing.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        public DataRowLocker CreateDataRowLocker()
        {
            if (User.Current != null || this.adresseID != 0)
                return new DataRowLocker(User.Current, "versenderadresse", "VersenderadresseID", adresseID);
            else
                return null;
        }

        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo == null) return false;
                // Contentabgleich zwischen Editmode und Formular
                // im Formular können Änderungen vorgenommen worden sein!
                if (rowVersionInfo.QueryEditmode())
                {
                    Load(this.ID);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (EditmodeFailedException e)
            {
                // A lock conflict becomes an ApplicationException that names the user currently
                // editing the row.
                throw new ApplicationException(Sprachtools.Translate("Die Versenderadresse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        public bool Editiermodus
        {
            get
            {
                // False whenever there is no locker, regardless of the locker's state.
                return rowVersionInfo != null && rowVersionInfo.Editiermodus;
            }
        }

        public void LeaveEditmode()
        {
            // Does nothing for addresses without a locker.
            if (rowVersionInfo != null) rowVersionInfo.LeaveEditmode();
        }

		#endregion

    }
}
