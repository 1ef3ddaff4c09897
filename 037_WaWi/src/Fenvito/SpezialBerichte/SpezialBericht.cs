using System;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.SpezialBerichte
{
	/// <summary>
	/// Bedient einen der speziellen Berichte.
	/// </summary>
	public abstract class SpezialBericht : IDatensatz
	{

		/// <summary>
		/// Gibt die Nummer des Berichts zurück.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// Gibt an, ob es sich um einen neuen Eintrag handelt, der noch nicht gespeichert wurde.
		/// </summary>
		public bool IsNew 
		{
			get { return isNew; }
		}

		/// <summary>
		/// Gibt an, ob seit dem letzten Speichern der Datensatz verändert wurde.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// Gibt an, ob der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get { return deleted; }
		}

		/// <summary>
		/// Ruft die Bezeichnung des Spezialberichts ab bzw setzt sie.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		/// <summary>
		/// Ruft den Nutzernamen des Erstellers ab.
		/// </summary>
		public string Nutzername
		{
			get
			{
				return nutzername;
			}
		}

		/// <summary>
		/// Ruft den Zeitpunkt der Erstellung des Berichts ab.
		/// </summary>
		public DateTime Erstellt
		{
			get
			{
				return erstellt;
			}
		}

		/// <summary>
		/// Ruft den Typ des Berichts ab.
		/// </summary>
		public SpezialBerichtTyp Typ
		{
			get
			{
				return typ;
			}
		}

		#region Private Felder

		/// <summary>
		/// Entspricht PPSBerichtID.
		/// </summary>
		protected int id;

		/// <summary>
		/// Gibt an ob es sich um einen neuen Datensatz handelt, der noch nicht in die Datenbank geschrieben wurde.
		/// </summary>
		protected bool isNew;

		/// <summary>
		/// Gibt an, ob die Daten seit dem Laden bzw letzten Speichern geändert wurden.
		/// </summary>
		protected bool modified;

		/// <summary>
		/// Gibt an, ob der Eintrag gelöscht wurde.
		/// </summary>
		protected bool deleted;
	
		/// <summary>
		/// Entspricht aBezeichnung.
		/// </summary>
		protected string bezeichnung;

		/// <summary>
		/// Der Typ des Berichts.
		/// </summary>
		protected SpezialBerichtTyp typ;


		/// <summary>
		/// Das DB-Connection-Objekt für die Datenbankverbindung.
		/// </summary>
		protected DB_Connection dbConn;

		/// <summary>
		/// Der Nutzer.
		/// </summary>
		protected User user;

		/// <summary>
		/// Der Nutzername des Erstellers.
		/// </summary>
		protected string nutzername = "";

		/// <summary>
		/// Zeitpunkt der Erstellung
		/// </summary>
		protected DateTime erstellt;

		#endregion

		#region Öffentliche Methoden

		/// <summary>
		/// Erzeugt ein neues Objekt für einen noch nicht gespeicherten Spezialbericht.
		/// </summary>
		/// <param name="typ">Der Typ des Berichts.</param>
		public SpezialBericht(SpezialBerichtTyp typ)
		{
			isNew = true;
			modified = true;
			// The creating user and connection are taken from User.Current at construction; a
			// later user switch does not affect this object.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			id = 0;
			// Stays DateTime.MinValue until Save sets the actual creation time.
			erstellt = new DateTime();
			this.typ = typ;
			deleted = false;
		}

		/// <summary>
		/// Lädt den Spezialbericht mit den angegebenen Daten.
		/// Existiert kein Datensatz zur Id, so wird eine Exception geworfen.
		/// </summary>
		/// <param name="SpezialBerichtID">Die PPSBerichtID .</param>
		public SpezialBericht(int SpezialBerichtID)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isNew = false;
			modified = false;
			
			id = SpezialBerichtID;
			deleted = false;

			// The ID is an int, so concatenating it into the SQL yields only a number.
			string sqlstr = "SELECT aBezeichnung, dateErstellt, PPSBerichtTyp, aBenutzername "
							+ "FROM PPSBericht "
							+ "WHERE PPSBerichtID = " + SpezialBerichtID ;
          
			using(IDataReaderEx DR = dbConn.getResultReaderEx(sqlstr))
			{
				if (DR.Read())
				{
					bezeichnung = DR.GetString("aBezeichnung");
					erstellt = DR.GetDateTime("dateErstellt");
					typ = SpezialBerichtTyp.GetByID(DR.GetInt32("PPSBerichtTyp"));
					nutzername = DR.GetString("aBenutzername");
			
				}
				else
				{
					// No row for the ID means the object cannot be used, so construction fails
					// instead of leaving empty fields.
					throw new ApplicationException("Datensatz nicht gefunden.");
				}
			}
		}

		/// <summary>
		/// Löscht den offenen Spezialbericht.
		/// </summary>
		public void Delete()
		{
			// The subclass data and the PPSBericht row are removed in one transaction, so a
			// failure rolls back both.
			dbConn.BeginTransaction();
			try
			{
				// DeleteReport runs both before and after the row delete, so a subclass must
				// tolerate being called when its data is already gone.
				DeleteReport();
				dbConn.nonquery("DELETE FROM ppsbericht WHERE PPSBerichtID = " + id);
				DeleteReport();
				dbConn.Commit();
				deleted = true;
			}
			catch (Exception Ex)
			{
				dbConn.Rollback();
				// Rethrowing with "throw Ex" resets the stack trace to this method.
				throw Ex;
			}
			// Only reached after a successful commit; the object then counts as new and unsaved,
			// so a later Save inserts it again under a new ID.
			id = 0;
			SetModified();
			isNew = true;
		}

		/// <summary>
		/// Lädt alle Datensätze zeitorientiert in ein ArrayList und gibt diese zurück.
		/// Jedes Element der ArrayList ist ein string-Array, in dem folgende Elemente enthalten sind:
		/// [0]PPSBerichtID, [1]aBezeichnung, [2]dateErstellt, [3]aBenutzername
		/// </summary>
		public static System.Collections.ArrayList ListViewLaden(SpezialBerichtTyp typ)
		{
			System.Collections.ArrayList returnvalue = new System.Collections.ArrayList();

			// Rows come ordered by PPSBerichtID, which follows insertion order and thus creation
			// time.
			string sql = "SELECT * "
							+ "FROM PPSBericht "
							+ "WHERE PPSBerichtTyp = " + typ.ID
							+ " ORDER BY PPSBerichtID";
			using(IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (DR.Read())
				{
					returnvalue.Add(new string[] {
                        DR.GetInt32("PPSBerichtID").ToString(),
                        DR.GetString("aBezeichnung"),DR.GetDateTime("dateErstellt").ToString(), 
                        DR.GetString("aBenutzername")});
				}
			}
			return returnvalue;
		}

		/// <summary>
		/// Bricht die Änderungen ab.
		/// </summary>
		public void Reject ()
		{
      
		}

		/// <summary>
		/// Speichert die editierten Daten in die Datenbank.
		/// </summary>
		public void Save()
		{
			// Only new reports are written; for an already stored report Save returns without
			// writing, even when Modified is true.
			if (!IsNew)
			{
				return;
			}
			if (typ == null)
			{
				throw new ApplicationException("Es wurde kein Berichtstyp zugewiesen");
			}
			dbConn.BeginTransaction();
			// The creation time is taken before the insert so the same value goes to the database
			// and to the object.
			erstellt = DateTime.Now;
			try
			{
				DatabaseLibrary.Parameter[] paras = {
					                                    new DatabaseLibrary.Parameter("dateErstellt", erstellt), 
					                                    new DatabaseLibrary.Parameter("aBezeichnung",
																						  bezeichnung), 
														new DatabaseLibrary.Parameter("PPSBerichtTyp",
																					  typ.ID), 
					                                    new DatabaseLibrary.Parameter("aBenutzername", 
																						  user.VollName)
				                                    };

				// The insert returns the new PPSBerichtID, which SaveReport can then use to store
				// its data under that ID.
				id = dbConn.InsertValues_ID("PPSBericht", paras);				

				SaveReport();

				dbConn.Commit();

				// The state flags change only after Commit, so on failure the object stays new and
				// Save can be retried.
				isNew = false;
				modified = false;
				// The stored author is the full name, not the login name, matching what was
				// written to aBenutzername.
				nutzername = user.VollName;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				// Resets the creation time to the unsaved default because the insert was rolled
				// back.
				erstellt = new DateTime();
				throw ex;
			}
		}

        /// <summary>
        /// Setzt den modfied-Wert auf true.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

		/// <summary>
		/// Speichert die zum Bericht gehörenden Daten.
		/// </summary>
		protected abstract void SaveReport();

		/// <summary>
		/// Löscht die zum Bericht gehörenden Daten.
		/// Wird beim Löschen aufgerufen.
		/// </summary>
		protected abstract void DeleteReport();
		#endregion
	}
}
