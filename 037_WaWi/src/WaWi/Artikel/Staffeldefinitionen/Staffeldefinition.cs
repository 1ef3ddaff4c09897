using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.LaufendeNummern;

namespace WaWi.Artikel.Staffeldefinitionen
{
	/// <summary>
	/// Summary description for Staffeldefinition.
	/// </summary>
	public class Staffeldefinition : IDatensatz, IDatabaseRow, IEnumerable, ILockableDatensatz
	{
		internal WindowsControlLibrary.KategorienControls.KategorienListe kategorienListe;

		#region Felder
		/// <summary>
		/// Flag, ob der Datensatz neu angelegt wurde.
		/// </summary>
		private bool isnew = false;
		/// <summary>
		/// Der Datensatz wurde modifiziert.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// Der Datensatz wurde geloescht.
		/// </summary>
		private bool deleted = false;
		/// <summary>
		/// Object für das Handling des Editiermodus
		/// </summary>
		private DataRowLocker rowLocker = null;
		private int staffeldefinitionID;
		public string Bezeichnung;
		public string Nummer;
		private WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha lfdnr;

		//Relationen
		internal DatabaseLibrary.ZephirDataTable TableStaffeldefinitionEinträge;
		public int ID { get { return staffeldefinitionID; } }

		#endregion Felder

		#region Kategorien
		public WindowsControlLibrary.KategorienControls.KategorienListe KategorienListe 
		{
			get 
			{
				if (kategorienListe == null)
				{
					// The list is created on first access and bound to the ID current at that
					// moment.
					kategorienListe = new WindowsControlLibrary.KategorienControls.KategorienListe(WindowsControlLibrary.Benutzerverwaltung.User.Current, staffeldefinitionID, "StaffeldefinitionKategorienZuordnung", "StaffeldefinitionID", KategorienTyp.ArtikelKategorien);
				}
				return kategorienListe;
			}
		}
		#endregion Kategorien

		#region Konstruktoren
		/// <summary>
		/// Neuen Datensatz anlegen.
		/// </summary>
		public Staffeldefinition()
		{
			// The sequence number is drawn and the empty row inserted inside one transaction, so a
			// failure rolls both back and the caller only ever sees
			// ZephirIllegalOperationException.
			try
			{
				// erstmal einen DB-Eintrag anlegen, die ID draufsetzen und
				// in der DB speichern, damit aus Gruenden der anderen Klassen
				// etwas drinsteht
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				this.lfdnr = new LaufnummerAlpha(NummerTyp.StaffeldefinitionsNummer, "staffeldefinition", "aNummer");
				this.Nummer = this.lfdnr.Nummer;
				// The row must exist and carry its ID before the locker is created, because the
				// locker is keyed on staffeldefinitionID.
				this.InsertNew();
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				// isnew is set only after the commit, so Reject deletes a row that really exists
				// in the database.
				this.isnew = true;
				this.rowLocker = CreateDataRowLocker();

				// frischen Datensatz direkt sperren
				this.QueryEditmode();
			}
			catch (System.Exception)
			{
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Staffeldefinition konnte nicht angelegt werden."));
			}
		}

		public static Staffeldefinition LadenFromMatchcode(WindowsControlLibrary.Benutzerverwaltung.User user, string matchcode)
		{
			// The matchcode is matched against aNummer with single quotes doubled so it stays
			// inside the SQL literal; a null matchcode is searched as an empty string.
			string temp = user.Datenbankverbindung.gettext("select StaffeldefinitionID from Staffeldefinition where aNummer='" + (matchcode ?? "").Replace("'", "''") + "'");
			// A null result means no row matched, which raises ZephirRecordNotFoundException;
			// otherwise the returned text is parsed as the ID and the record is loaded through the
			// ID constructor.
			if (temp != null)
			{
				return new Staffeldefinition(int.Parse(temp));
			}
			else
			{
				throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Staffeldefinition mit dem Matchcode \"{0}\" konnte nicht gefunden werden.", new object[]{matchcode}));
			}
		}

		private void InsertNew()
		{
			this.staffeldefinitionID = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("Staffeldefinition");
		}

		/// <summary>
		/// Zuerst Datensatz aus der Datenbank holen.
		/// </summary>
		/// <param name="staffeldefinitionID">ID der Staffeldefinition</param>
		public Staffeldefinition(int staffeldefinitionID)
		{
			this.staffeldefinitionID = staffeldefinitionID;
			
			using (DatabaseLibrary.IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("select * from staffeldefinition where staffeldefinitionID=" + staffeldefinitionID.ToString()))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die angegebene Staffeldefinition konnte nicht gefunden werden."));
				}

				// Werte holen
				this.Nummer = reader.GetString("aNummer");
				this.Bezeichnung = reader.GetString("aBezeichnung");
			}
			
			// A loaded record is not locked; callers must call QueryEditmode before editing it.
			this.rowLocker = CreateRowVersionInfo();
		}
		#endregion Konstruktoren
		#region Properties

		/// <summary>
		/// Property, ob der Datensatz neu ist, bzw war.
		/// </summary>
		public bool IsNew { get { return isnew; } }
		/// <summary>
		/// Property, ob der Datensatz veraendert wurde.
		/// </summary>
		public bool Modified { get { return modified; } }
		/// <summary>
		/// Den Datensatz als veraendert markieren.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}
		#endregion Properties

		#region Editieren
		/// <summary>
		/// Editiermodus für diesen Datensatz anfordern.
		/// </summary>
		/// <returns>true wenn erfolgreich</returns>
		public bool QueryEditmode()
		{
			try
			{
				if (this.rowLocker.QueryEditmode())
				{
					return true;
				}

				return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Staffeldefinition kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", new object[]{ex.User.VollName}));
			}
		}
		/// <summary>
		/// Editiermodus fuer diesen Datensatz verlassen
		/// </summary>
		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "staffeldefinition", "staffeldefinitionID", staffeldefinitionID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "staffeldefinition", "staffeldefinitionID", staffeldefinitionID);
		}

		/// <summary>
		/// Property, ob der Datensatz gesperrt ist.
		/// </summary>
		public bool Editiermodus { get { return rowLocker.Editiermodus; } }
		#endregion Editieren

		#region Status
		/// <summary>
		/// Property, ob der Datensatz geloescht wurde.
		/// </summary>
		public bool Deleted { get { return this.deleted; } }
		#endregion Status

		#region Speichern
		/// <summary>
		/// Datensatz in der Datenbank aktuallisieren.
		/// </summary>
		public void Save()
		{
			try
			{
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("Staffeldefinition", "staffeldefinitionID=" + this.staffeldefinitionID.ToString(),
					new DatabaseLibrary.Parameter("aBezeichnung", Bezeichnung), new Parameter("aNummer", this.Nummer));
				
				// TableStaffeldefinitionEinträge is only set by GetEnumerator; if the entries were
				// never enumerated there is nothing to write back.
				if (this.TableStaffeldefinitionEinträge != null)
				{
					this.TableStaffeldefinitionEinträge.Update(false);
				}
				// lfdnr is only set for records created here, so only new records write their
				// number back to the sequence.
				if (this.lfdnr != null)
				{
					this.lfdnr.Save(this.Nummer);
				}
				// The row version is updated inside the same transaction as the data, so a
				// rollback leaves it untouched as well.
				this.rowLocker.Modify();
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

				// The flags are reset only after a successful commit; on failure the record stays
				// new and modified.
				this.isnew = false;
				this.modified = false;
			}
			catch (System.Exception ex)
			{
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				// Rethrowing with throw ex resets the stack trace to this method.
				throw ex;
			}
		}
		#endregion Speichern

		#region Loeschen
		/// <summary>
		/// Datensatz loeschen.
		/// </summary>
		public void Delete()
		{
			try
			{
				// Delete opens its own transaction, so the Rollback in the catch applies to
				// this delete.
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("Staffeldefinition", "staffeldefinitionID=" + this.staffeldefinitionID.ToString());
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

				this.deleted = true;
				this.modified = false;
			}
			catch (System.Exception ex)
			{
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw ex;  
			}
		}
		#endregion Loeschen

		#region Verwerfen
		/// <summary>
		/// Datensatz verwerfen
		/// </summary>
		public void Reject()
		{
			// A new record is removed from the database when discarded, while an existing one only
			// loses its modified flag and its row stays as it is.
			if (this.isnew)
			{
				this.Delete();
			}
			this.modified = false;
		}
		#endregion Verwerfen
		

		#region Relationen
		/// <summary>
		/// Entries are loaded once per instance; each row is wrapped in a
		/// StaffeldefinitionenEintrag that links itself to this definition.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			if (this.TableStaffeldefinitionEinträge == null)
			{
				this.TableStaffeldefinitionEinträge = new DatabaseLibrary.ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, "StaffeldefinitionenEintrag", "select * from StaffeldefinitionenEintrag where StaffeldefinitionID=" + this.ID.ToString(), new DatabaseLibrary.ColumnDescriptor[] { new DatabaseLibrary.ColumnDescriptor("Object") }, new string[]{ "StaffeldefinitionenEintragID" });
				// AutoInc lets rows added later receive their StaffeldefinitionenEintragID
				// automatically.
				this.TableStaffeldefinitionEinträge.AutoInc = true;
				foreach (DatabaseLibrary.ZephirDataRow row in this.TableStaffeldefinitionEinträge)
				{
					new StaffeldefinitionenEintrag(this, row);
				}
			}
			return new DatabaseLibrary.ZephirEnumerator(this.TableStaffeldefinitionEinträge);
		}

		#endregion Relationen

	}
}
