using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;

using DatabaseLibrary.Base;

using WindowsControlLibrary.Globalization;

namespace AuswertungModul
{
	/// <summary>
	/// Datensatz der GuV
	/// </summary>
	public class GuV:DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		/// <summary>Objekt zur Datenabfrage</summary>
		private DB_Connection dbConn;

		/// <summary>Benutzerverwaltungsklasse</summary>
		private Benutzerverwaltung.User user;

		/// <summary>Liste der GuV-Positionen</summary>
		public IList GuVPositionenList = new ArrayList();

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">Benutzerobjekt</param>
		public GuV(Benutzerverwaltung.User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			
			
			isNew = true;
			modified = true;
			// Creating any instance empties the whole guv and diagrammauswahl tables, so two
			// instances cannot build up rows side by side.
			dbConn.nonquery("delete from guv");
			dbConn.nonquery("delete from diagrammauswahl");
		}

		/// <summary>
		/// Betrag
		/// </summary>
		public decimal Betrag;

		/// <summary>
		/// Periode
		/// </summary>
		public int PeriodeID;

		/// <summary>
		/// Datum Beginn
		/// </summary>
		public string dateBeginn;

		/// <summary>
		/// Datum Ende
		/// </summary>
		public string dateEnde;

		/// <summary>
		/// ID der GuV-Intervalle
		/// </summary>
		public int GuVID;
		/// <summary>
		/// ID der GuV-Position
		/// </summary>
		public int GuVPositionID;
		/// <summary>
		/// Bezeichnung der GuV-Position
		/// </summary>
		public string Bezeichnung;
		/// <summary>
		/// Periode
		/// </summary>
		public int Periode;
		/// <summary>
		/// Zieljahr
		/// </summary>
		public int Jahr;

		/// <summary>Ist der Datensatz gelöscht</summary>
		private bool deleted = false;
		/// <summary>Ist der Datensatz neu</summary>
		private bool isNew = false;
		/// <summary>Wurde der Datensatz geändert</summary>
		private bool modified = false;

		/// <summary>Datensatz-ID</summary>
		public int ID
		{
			get
			{
				return GuVID;
			}
		}
		/// <summary>Abfrage und Änderung der Neu-Eigenschaft</summary>
		public bool IsNew
		{
			get
			{
				return isNew;
			}
			set
			{
				isNew = value;
			}
		}

		/// <summary>
		/// Datensatz als geändert markieren
		/// </summary>
		public void SetModified() 
		{
			this.modified = true;
		}

		/// <summary>
		/// Wurde der Datensatz geändert?
		/// </summary>
		public bool Modified
		{
			get 
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		/// <summary>
		/// Datensatz löschen
		/// </summary>
		public void Delete()
		{
			try
			{
				// Positions are deleted before the own row; an exception from one of them skips
				// the own delete.
				foreach(GuV pos in this.GuVPositionenList) 
				{
					pos.Delete();
				}
				// Every row whose GuVID equals ID is removed, and Save never writes GuVID.
				dbConn.nonquery("Delete  from guv  where GuVID=" + this.ID);
				this.deleted = true;
			}
			catch(ApplicationException) 
			{
				// Only ApplicationException is caught and leaves the record marked as not deleted;
				// other exceptions propagate.
				deleted = false;
			}
		}

		/// <summary>Wurde der Datensatz gelöscht</summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
			set
			{
				deleted = value;
			}
		}

		/// <summary>
		/// Änderungen rückgängig machen
		/// </summary>
		public void Reject() 
		{
			// A new record is deleted on reject; isNew is cleared first so a repeated call does
			// not delete again.
			if(isNew) 
			{
				isNew = false;
				this.Delete();
			}
			modified = false;
		}

		/// <summary>
		/// Datensatz speichern
		/// </summary>
		public void Save() 
		{
			// Only amount and label are written, one new row per call; the other fields stay
			// unsaved.
			dbConn.InsertValues("guv", new Parameter("fpBetrag",Betrag),
									   new Parameter("aBezeichnung",Bezeichnung)
				);
		}

		/// <summary>
		/// Periodenauswahl für die Grafik speichern
		/// </summary>
		public void SaveGrafik() 
		{

			// Each call adds another selection row; only the constructor clears older ones.
			dbConn.InsertValues("diagrammauswahl", new Parameter("PeriodeID",PeriodeID),
				new Parameter("dateBeginn",dateBeginn),
				new Parameter("dateEnde",dateEnde) 
				);
		}
	}
}
