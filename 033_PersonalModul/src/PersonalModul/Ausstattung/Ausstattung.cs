using System;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using User = WindowsControlLibrary.Benutzerverwaltung.User;
#pragma warning disable 1591

namespace PersonalModul.Ausstattung
{
	/// <summary>
	/// An equipment item with its total quantity and the loans made from it, which are held in
	/// Ausleihen.
	/// </summary>
	public class Ausstattung : IDatensatz, IDatabaseRow
	{
		private User								user;
		public readonly DB_Connection				dbConn;

		public ZephirDate							dateKauf;
		public IList								Ausleihen;

		private bool								deleted;
		private bool								isnew;
		private bool								modified;
		private int									ausstattungsID;
		public string								Beschreibung;
		public string								Bezeichnung;

		public decimal								Gesamtmenge				= 1;
		public string								Inventarnummer;
		public string								Seriennummer;

		/// <summary>
		/// Anlegen einer neuen Ausstattung.
		/// </summary>
		/// <param name="User">Benutzernamen für die Anmeldung.</param>
		public					Ausstattung(User User)
		{
			this.user	= User;
			this.dbConn	= User.Datenbankverbindung;
			// InsertNew runs before Ausleihen exists. Nothing in between may touch the list.
			InsertNew();
			Ausleihen	= new ArrayList();
		}

		/// <summary>
		/// Erstellt eine Kopie des Ausstattung Datensatzes.
		/// </summary>
		/// <param name="Kopie">Zu kopierende Ausstattung.</param>
		public					Ausstattung(Ausstattung Kopie)
		{
			dbConn				= Kopie.dbConn;
			Inventarnummer		= Kopie.Inventarnummer;
			Seriennummer		= Kopie.Seriennummer;
			Bezeichnung			= Kopie.Bezeichnung;
			Beschreibung		= Kopie.Beschreibung;
			Gesamtmenge			= Kopie.Gesamtmenge;
			dateKauf			= Kopie.dateKauf;
			InsertNew();
			Ausleihen	= new ArrayList();
		}

		/// <summary>
		/// Lädt einen Ausstattung Datensatz aus der Datenbank.
		/// </summary>
		/// <param name="User">Benutzernamen für die Anmeldung.</param>
		/// <param name="ID">ID der Ausstattung.</param>
		public Ausstattung(User User, int ID)
		{
			this.user			= User;
			this.dbConn			= user.Datenbankverbindung;
			this.ausstattungsID	= ID;

			try
			{
				using(var rdr=dbConn.getResultReaderEx("select * from Ausstattung where AusstattungID= "+AusstattungsID+""))
				{
					if(! rdr.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					Inventarnummer	= (string)rdr["aInventarnummer"];
					Seriennummer	= (string)rdr["aSeriennummer"];
					Bezeichnung		= (string)rdr["aBezeichnung"];
					Beschreibung	= (string)rdr["aBeschreibung"];
					Gesamtmenge		= (decimal)rdr["fpGesamtmenge"];
					dateKauf        = rdr.GetZephirDate("dateKauf");
				}


				//Ausleihen zur Ausstattung laden...
				Ausleihen=new ArrayList();
				foreach(object tempAusleiheID in dbConn.getSingleColumn("select AusleiheID from Ausleihe where AusstattungsID="+ausstattungsID+"") )
				{
					new Ausleihe(this,int.Parse(tempAusleiheID.ToString()));
				}
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausstattung #{0}\" aufgetreten.", ausstattungsID ));
			}
		}


		/// <summary>
		/// Gibt an, ob dieser Datensatz gelöscht wurde.
		/// </summary>
		public bool			Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// Im Editiermodus?
		/// </summary>
		public bool			Editiermodus
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Ist dieser gerade erst angelegt worden?
		/// </summary>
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
				return modified;
			}
		}

		/// <summary>
		/// Stock on hand is Gesamtmenge minus every positive Restmenge. Example: 10 with loans of
		/// 3, 2 and 0 outstanding gives 5. Zero and negative remainders are ignored.
		/// </summary>
		public decimal		Lagermenge
		{
			get
			{
				decimal			tempLagerbestand = Gesamtmenge;
				foreach(Ausleihe tempAusl in Ausleihen )
				{
					if(tempAusl.Restmenge>0.0M )
						tempLagerbestand-=tempAusl.Restmenge;
				}
				return tempLagerbestand;
			}
		}

		/// <summary>
		/// Gibt die ID des Datensatzes an.
		/// </summary>
		public int	AusstattungsID
		{
			get
			{
				return ausstattungsID;
			}
		}

		public int			ID
		{
			get
			{
				return ausstattungsID;
			}
		}

		/// <summary>
		/// Returns true when no item uses this inventory number, or when this item is among those
		/// using it. It returns false only when the number belongs solely to other items. The query
		/// is parameterised, so the number is not pasted into the SQL.
		/// </summary>
		public bool CheckInventarnummer(string AktNummer)
		{
			bool			tempRC = false;
			IList tempListe = dbConn.getSingleColumn("select AusstattungID from Ausstattung where aInventarnummer=@AktNummer", new Parameter("@AktNummer", AktNummer));
		    
			if(tempListe.Count==0)return true;
			// The IDs come back as strings and are compared after int.Parse.
			foreach(string tempID in tempListe)
			{
				if(ausstattungsID ==int.Parse(tempID))
					tempRC=true;
			}
			return tempRC;
		}

		/// <summary>
		/// Löscht den Datensatz.
		/// </summary>
		public void			Delete()
		{
			// Only the Ausstattung row is deleted here. The loans in Ausleihen are not touched.
			dbConn.nonquery("delete from Ausstattung where AusstattungID="+AusstattungsID);
			isnew = false;
			deleted = true;
			modified = false;
		}

		/// <summary>
		/// Legt einen neuen Datensatz an.
		/// </summary>
		public void InsertNew()
		{
			// The ID is taken and inserted within one transaction, so the new row exists as soon
			// as the object does.
			dbConn.BeginTransaction();
			ausstattungsID=dbConn.NextAvailableID("Ausstattung", "AusstattungID");
			modified=true;
			string sql = "insert into Ausstattung(AusstattungID) values(" + AusstattungsID + ")";
			dbConn.nonquery(sql);
			isnew = true;
			dbConn.Commit();
		}


		/// <summary>
		/// Verlasen des Editiermodus.
		/// </summary>
		public void LeaveEditmode()
		{
		}

		/// <summary>
		/// Abfragen des Editiermodus.
		/// </summary>
		/// <returns>true im Editiermodus</returns>
		public bool QueryEditmode()
		{
			return true;// not needed in this class
		}

		/// <summary>
		/// Rückgängig machen von Änderungen am Datensatz.
		/// </summary>
		public void Reject()
		{
			// A new item is removed completely when rejected, since its row was already inserted
			// at creation.
			if(isnew)
				Delete();

			modified = false;
		}

		/// <summary>
		/// Speichern des Datensatzes.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// The loans are saved before the item, inside the transaction opened above. Each
				// loan also opens and commits its own transaction within it.
				foreach(Ausleihe tempAusl in Ausleihen )
					tempAusl.Save();

				dbConn.UpdateValues("Ausstattung", "AusstattungID=" + AusstattungsID, new Parameter("aInventarnummer", Inventarnummer), new Parameter("aSeriennummer", Seriennummer), new Parameter("aBezeichnung", Bezeichnung), new Parameter("aBeschreibung", Beschreibung), new Parameter("fpGesamtmenge", Gesamtmenge), new Parameter("dateKauf", dateKauf) );

				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch (Exception ex)
			{
				// On failure the item keeps its isnew and modified flags, so the save can be
				// retried.
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Datensatz wurde geändert.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
	}
}
