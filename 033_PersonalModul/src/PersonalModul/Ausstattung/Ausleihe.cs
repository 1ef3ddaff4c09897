/*
 * Models one equipment loan as a row of the ausleihe table, tied to a parent Ausstattung whose
 * Ausleihen list it joins. A new loan gets its row inserted at construction, so the database holds
 * a bare row before any Save, and Reject removes that row while the loan is still new. Loading
 * reads the row, builds the parent from the user when none was passed, and looks up the staff or
 * temp-worker number. Save writes all fields in one transaction and clears the new and modified
 * flags.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using User=WindowsControlLibrary.Benutzerverwaltung.User;
#pragma warning disable 1591

namespace PersonalModul.Ausstattung
{
	public class Ausleihe
	{
		public DB_Connection				dbConn;
		private User						user;
		private Ausstattung					ausstattung;
		public ZephirDate					dateAusleihe;
		public ZephirDate					dateRückgabefrist;
		public ZephirDate					dateRueckgabe;

		public bool							Ausbuchen;
		private bool						deleted;
		private bool						dirty;
		private bool						isnew;

		public decimal						Gesamtmenge				= 1;
		public decimal						Ausgebucht;
		public decimal						Restmenge;

		private int							ausleiheID;
		public int							AusstattungsID;
		public int							LeiharbID;
		public int							LeiharbNummer;
		public int							PersID;
		public int							PersNummer;


		public string						Bemerkungen;
		public string						Nachname;
		public bool							Rückgabe;
		public string						Vorname;

		/// <summary>
		/// Anlegen einer neuen Ausleihe für die Ausstattung.
		/// </summary>
		/// <param name="Ausstattung">Zur Ausstattung gehörige Ausleihe.</param>
		public					Ausleihe(Ausstattung Ausstattung)
		{
			// Marks the loan modified right away, since the row inserted below holds only its keys
			// until Save writes the rest.
			SetModified();
			this.ausstattung = Ausstattung;
			dbConn = ausstattung.dbConn;
			isnew = true;
			// The loan registers itself in the parent's list, so Ausstattung.Save and Lagermenge
			// see it without the caller adding it.
			ausstattung.Ausleihen.Add(this);
			ausleiheID = dbConn.NextAvailableID("Ausleihe", "AusleiheID");
			dbConn.nonquery($"INSERT INTO ausleihe(AusleiheID,AusstattungsID)VALUES({AusleiheID},{ausstattung.AusstattungsID})");
		}

		/// <summary>
		/// Kopie einer bestehenden Ausleihe für die Ausstattung.
		/// </summary>
		/// <param name="Kopie">Zu kopierende Ausleihe der Ausstattung.</param>
		public					Ausleihe(Ausleihe Kopie)
		{
			// Copies the borrower, quantities, dates and remarks but not the parent or
			// AusstattungsID; InsertNew then gives the copy a fresh ID and a row holding only that
			// ID.
			dbConn		= Kopie.dbConn;
			PersID		= Kopie.PersID;
			LeiharbID	= Kopie.LeiharbID;
			Vorname		= Kopie.Vorname;
			Nachname	= Kopie.Nachname;
			Ausgebucht	= Kopie.Ausgebucht;
			Restmenge	= Kopie.Restmenge;
			Gesamtmenge	= Kopie.Gesamtmenge;
			dateAusleihe	= Kopie.dateAusleihe;
			dateRueckgabe	= Kopie.dateRueckgabe;
			dateRückgabefrist = Kopie.dateRückgabefrist;
			Bemerkungen	= Kopie.Bemerkungen;
			InsertNew();
		}

		/// <summary>
		/// Lädt eine Ausstattungsausleihe aus der Datenbank.
		/// </summary>
		/// <param name="User">Nutzer für die Anmeldung</param>
		/// <param name="AusleiheID">ID der Ausleihe</param>
		public					Ausleihe(User User, int AusleiheID)
		{
			// With no parent passed, Load creates the Ausstattung from this user; that parent
			// builds its own Ausleihe objects for its loans, and this instance is not among them.
			this.user		= User;
			this.dbConn		= user.Datenbankverbindung;
			this.ausleiheID	= AusleiheID;
			Load();
		}

		/// <summary>
		/// Lädt eine Ausstattungsausleihe aus der Datenbank.
		/// </summary>
		/// <param name="Ausstattung">Ausstattung</param>
		/// <param name="AusleiheID">ID der Ausleihe</param>
		public					Ausleihe(Ausstattung Ausstattung, int AusleiheID)
		{
			ausstattung		= Ausstattung;
			dbConn			= Ausstattung.dbConn;
			// Added to the list before Load runs, so the parent constructor's loop over its loan
			// IDs fills Ausleihen just by constructing each loan.
			ausstattung.Ausleihen.Add(this);
			ausleiheID		= AusleiheID;
			Load();
		}

		public Ausstattung	Ausstattung
		{
			get
			{
				return ausstattung;
			}
		}

		public bool			Deleted
		{
			get
			{
				return deleted;
			}
		}

		public bool			IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool			Modified
		{
			get
			{
				return dirty;
			}
		}

		/// <summary>
		/// Quantity already given back, derived from the other three: with Gesamtmenge 10,
		/// Restmenge 3 and Ausgebucht 2 it yields 5.
		/// </summary>
		public decimal		Zurück
		{
			get
			{
				return Gesamtmenge - Restmenge - Ausgebucht;
			}
		}

		public int			AusleiheID
		{
			get
			{
				return ausleiheID;
			}
		}

		/// <summary>
		/// Löscht den Ausstattungsleihe Datensatz aus der Tabelle.
		/// </summary>
		public void	Delete()
		{
			// Clearing dirty keeps a deleted loan from reporting itself as modified; the parent's
			// list drops it only when a parent is set.
			dirty = false;
			deleted = true;
			dbConn.nonquery("DELETE FROM ausleihe WHERE AusleiheID=" + AusleiheID );
			ausstattung?.Ausleihen.Remove(this);
		}

		/// <summary>
		/// Erzeugt einen neuen Ausstattungsausleihe Datensatz.
		/// </summary>
	public void InsertNew()
	{
		// The ID reservation and the insert share one transaction, so they are committed together.
		dbConn.BeginTransaction();
		ausleiheID=dbConn.NextAvailableID("ausleihe", "AusleiheID");
		dirty=true;
		string sql = "INSERT INTO ausleihe(AusleiheID) VALUES(" + AusleiheID + ")";
		dbConn.nonquery(sql);
		isnew=true;
		dbConn.Commit();
	}

	/// <summary>
	/// Lädt den Ausstattungsleihe Datensatz aus der Tabelle.
	/// </summary>
	public void Load()
	{
		try
		{
			// Any failure in this block, including a missing row or an
			// unparsable Nummer, ends up as the single error message below that carries the loan
			// ID.
			using(var rdr=dbConn.getResultReaderEx("SELECT * FROM ausleihe a WHERE a.AusleiheID=" + AusleiheID))
			{
				if(! rdr.Read())
					throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
				AusstattungsID  = DB_Connection.DBToInt(rdr["AusstattungsID"]);
				PersID          = rdr.GetNullsafeInt("PersID");
				LeiharbID       = rdr.GetNullsafeInt("LeihArbID");
				Nachname        = rdr["aNachname"] as string;
				Vorname         = rdr["aVorname"] as string;
				Gesamtmenge     = (decimal)rdr["fpGesamtmenge"];
				Ausgebucht      = (decimal)rdr["fpAusgebucht"];
				Restmenge       = (decimal)rdr["fpRestmenge"];
				Bemerkungen     = rdr["aBemerkungen"] as string;
				dateAusleihe	= rdr.GetZephirDate("dateAusleihe");
				dateRueckgabe	= rdr.GetZephirDate("dateRueckgabe");
				dateRückgabefrist = rdr.GetZephirDate("dateRueckgabefrist");
			}
			if(ausstattung==null)
			{
				ausstattung=new Ausstattung(user,AusstattungsID);
			}
			// PersID wins when both are set, leaving LeiharbNummer at 0; each lookup expects the
			// Nummer text to parse as an int.
			if(PersID!=0)
				PersNummer= int.Parse(dbConn.gettext("SELECT Nummer FROM personal WHERE PersID="+PersID));
			else if(LeiharbID!=0)
				LeiharbNummer= int.Parse(dbConn.gettext("SELECT Nummer FROM leiharbeiter WHERE LeihArbID="+LeiharbID));			
		}
		catch(Exception)
		{
	        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausleihe #{0}\" aufgetreten.", ausleiheID ));
		}
	}

		/// <summary>
		/// Abbruch allen Änderungen.
		/// </summary>
		public void Reject()
		{
			dirty = false;
			// Only a loan that is still new is deleted; a saved loan just loses its modified flag
			// and keeps its edited values in memory.
			if (isnew)
				Delete();
		}

		/// <summary>
		/// Speichert die geänderten Daten des Ausstattungs-Ausleihe Datensatzes in der Datenbank.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("ausleihe", "AusleiheID=" + AusleiheID, new Parameter("aNachname", Nachname), new Parameter("aVorname", Vorname), new Parameter("fpGesamtmenge", Gesamtmenge), new Parameter("fpAusgebucht", Ausgebucht), new Parameter("fpRestmenge", Restmenge), new Parameter("dateAusleihe", dateAusleihe), new Parameter("dateRueckgabe", dateRueckgabe), new Parameter("dateRueckgabefrist", dateRückgabefrist), new Parameter("aBemerkungen", Bemerkungen));
				// Borrower columns are written only when exactly one of PersID and LeiharbID is
				// nonzero, the other being stored as null; e.g. PersID 0 and LeiharbID 7 stores
				// LeihArbID 7 and clears PersID, while both zero or both nonzero leave those
				// columns unchanged.
				if(PersID==0 && LeiharbID!=0)
				{
					dbConn.UpdateValues("ausleihe", "AusleiheID=" + AusleiheID, new Parameter("PersID", null), new Parameter("LeihArbID", LeiharbID));
				}
				else if(PersID!=0 && LeiharbID==0)
				{
					dbConn.UpdateValues("ausleihe", "AusleiheID=" + AusleiheID, new Parameter("PersID", PersID), new Parameter("LeihArbID", null));
				}
						
				dbConn.Commit();
				isnew = false;
				dirty = false;
			}
			catch (Exception ex)
			{
				// A failure rolls back both updates, and the flags keep their old values, so the
				// loan still counts as new or modified.
				dbConn.Rollback();
				throw ex;
			}
		}

		public void SetModified()
		{
			dirty = true;
		}
	}
}
