/*
 * Represents one row of the Kostenbereich table as an editable record with row locking. The first
 * constructor reserves a free number, inserts a stub row at once and takes the edit lock, while
 * the second loads an existing row by its ID. Edits stay in the fields until Save writes every
 * column in one transaction. Delete clears references from Kostenstelle and removes the row under
 * the lock, and Reject deletes a record that was never saved. The static KostenbereichLaden turns
 * a typed number into a loaded record.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using DatabaseLibrary;
using System.Text;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;

namespace FiBuModul
{
	public class Kostenbereich : DatabaseLibrary.Base.ILockableDatensatz
	{
		public readonly DB_Connection dbConn;
		private Benutzerverwaltung.User user;

		/// <summary>
		/// Lock for this row, keyed on table Kostenbereich and column KostenbereichID.
		/// Editiermodus, QueryEditmode and LeaveEditmode all go through it, so it must exist before
		/// any of them is called.
		/// </summary>
		DataRowLocker rowLocker = null;

		/// <summary>
		/// Set only through SetModified and cleared by Save, Delete and Reject; none of the
		/// property setters touch it.
		/// </summary>
		private bool modified;
		private bool isnew;
		private bool deleted;

		private int bereichID;

		private int nummer;
		private string bezeichnung;
		private string bemerkung;
		private bool standard;
		private bool obligatorisch;
		private decimal gemeinkostenfaktor;

		public readonly ZephirDataTable Kostenstelle;

		#region Properties
		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}
		public string Bemerkung
		{
			get { return bemerkung; }
			set { this.bemerkung = value; }
		}
		public int ID
		{
			get { return this.bereichID; }
		}
		public Benutzerverwaltung.User User
		{
			get { return this.user; }
		}

		public bool Standard
		{
			get { return this.standard; }
			set { this.standard = value; }
		}
		public bool Obligatorisch
		{
			get { return this.obligatorisch; }
			set { this.obligatorisch = value; }
		}
		public int Nummer
		{
			get { return this.nummer; }
			set { this.nummer = value; }
		}

		public decimal Gemeinkostenfaktor
		{
			get { return this.gemeinkostenfaktor; }
			set { this.gemeinkostenfaktor = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
			set { isnew = value; }
		}
		/// <summary>
		/// Wenn ein Datensatz geloescht wird, dann muss der alte normalerweise weiterexistieren.
		/// Hier kann mittels dieser Eigenschaft festgestellt werden ob er vor dem Sichern geloescht worden ist.
		/// </summary>
		public bool Deleted
		{
			get { return this.deleted; }
		}
		public bool Modified
		{
			get { return this.modified; }
		}

		public void SetModified()
		{
			this.modified = true;
		}
		#endregion

		#region Konstruktoren
		public Kostenbereich(Benutzerverwaltung.User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// The row is inserted before any other field is known because the locker needs its
			// KostenbereichID. The stub holds only the number, and the other columns are read back
			// as stored when QueryEditmode reloads the row.
			FreieLaufendeNummer nr = new FreieLaufendeNummer("Kostenbereich", "Kostenbereich", "nummer");
			this.nummer = (int)nr.Nummer;

            bereichID = dbConn.InsertValues_ID("Kostenbereich", new Parameter("Nummer", nummer));

			this.rowLocker = this.CreateRowLocker();
			this.QueryEditmode();

			// Set after QueryEditmode so that Reject deletes the stub row if the user cancels;
			// Save clears it again.
			isnew = true;

		}

		public Kostenbereich(Benutzerverwaltung.User user, int bereichID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.bereichID = bereichID;

			// Throws ApplicationException if no row has this ID.
			this.Load();
		}
		#endregion

		#region Datensatzbehandlung
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// All six editable columns are written on each save, changed or not. A Nummer
				// already used by another row arrives as ZephirDuplicateEntryException and is
				// turned into a translated message.
				dbConn.UpdateValues("Kostenbereich", "KostenbereichID = " + this.ID, new Parameter("aBezeichnung", this.Bezeichnung),
				                    new Parameter("aBemerkung", this.Bemerkung),
				                    new Parameter("bStandard", this.Standard),
				                    new Parameter("bObligatorisch",this.Obligatorisch),
				                    new Parameter("Nummer",this.Nummer),
				                    new Parameter("fpGKF",gemeinkostenfaktor));

				dbConn.Commit();

				this.modified = false;
				this.isnew = false;
			}
			catch (ZephirDuplicateEntryException)
			{
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Nummer ist schon vergeben!"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		public void Delete()
		{
			try
			{
				// Takes the lock first, which throws if another user is editing; the finally block
				// releases it on every path.
				this.QueryEditmode();

				dbConn.BeginTransaction();

				// Zuerst werden die Kostenbereich-Fremdschlüssel in der Kostenstelle auf NULL gesetzt...
				dbConn.UpdateValues("Kostenstelle", "KostenbereichID = " + this.ID, new Parameter("KostenbereichID", DB_Connection.NullsafeInt(0)));

				// ...dann wird der Rest chirurgisch gelöscht...			
				dbConn.nonquery("delete from Kostenbereich where KostenbereichID = " + this.bereichID );

				dbConn.Commit();
				// From here Deleted reports true, so callers can tell that the record is gone
				// although the object still holds its values.
				this.deleted = true;
				this.modified = false;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
			finally
			{
				this.LeaveEditmode();
			}
		}

		public void Reject()
		{
			if(this.isnew)
			{
				// A new record already exists as a stub row from the constructor, so cancelling
				// must delete that row. An existing record is only marked unmodified, and its
				// fields are not reloaded.
				Delete();
			}
			this.modified = false;
		}

		/// <summary>
		/// LaedtDatenausDBinOP
		/// </summary>
		private void Load()
		{
			try
			{
                using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT * FROM Kostenbereich " +
                                                               			" WHERE KostenbereichID = " + this.bereichID))
                {
                    if (!reader.Read())
                        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", this.ID));

                    this.bezeichnung = reader.GetString("aBezeichnung");
                    this.bemerkung = reader.GetString("aBemerkung");
                    this.nummer = reader.GetInt32("Nummer");
                    this.standard = reader.GetBoolean("bStandard");
                    this.obligatorisch = reader.GetBoolean("bObligatorisch");
                    this.gemeinkostenfaktor = reader.GetDecimal("fpGKF");
                }
				this.rowLocker = this.CreateRowLocker();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		#endregion

		#region Editiermodus und Sperre
		public bool Editiermodus
		{
            get { return rowLocker.Editiermodus; }
		}

        DataRowLocker CreateRowLocker()
		{
			return new DataRowLocker(user, "Kostenbereich", "KostenbereichID", this.ID);
		}

		public bool QueryEditmode()
		{
			try
			{
				// Load runs only after the lock is granted, so editing starts from the current
				// database values rather than values read earlier. When the locker returns false,
				// this returns false without reloading.
				if(this.rowLocker.QueryEditmode())
				{
					this.Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ex)
			{
					// EditmodeFailedException carries the user holding the lock, and that user's
					// full name goes into the message.
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Kostenbereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}

		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}
		#endregion
		
		public static Kostenbereich KostenbereichLaden(Benutzerverwaltung.User user, string nummer)
		{
			int nr;
			// A text that is not an integer and a number that no row carries both lead to
			// constructing with ID -1, so Load looks up KostenbereichID -1.
			if(!int.TryParse(nummer, out nr))
				return new Kostenbereich(user,-1);

			string tmp = user.Datenbankverbindung.gettext("SELECT KostenbereichID FROM Kostenbereich " + 
				                                          			" WHERE Nummer = " + nr);
			if(tmp == null)
				return new Kostenbereich(user,-1);
			else
				return new Kostenbereich(user, int.Parse(tmp));
		}
	}
}
