/*
 * Holds one equipment record from the Ausstattung table, together with its loans. Loading by ID
 * reads the row and creates an Ausleihe for each loan ID, passing this object to it. Both creating
 * constructors first insert a row that holds only a fresh ID, so Save later fills the columns
 * through UpdateValues. InsertNew sets isnew and modified, Save clears both, and Reject deletes a
 * row that is still new. Edit mode never blocks: entering it always succeeds and leaving it does
 * nothing.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace AusstattungsModul
{
	/// <summary>
	/// Summary description for Ausrüstung.
	/// </summary>
	public class Ausstattung : IDatensatz
	{
		public decimal Gesamtmenge = 1;
		readonly Benutzerverwaltung.User user;
		public readonly DB_Connection dbConn;
		public string Inventarnummer;
		public string Seriennummer;
		public string Bezeichnung;
		public string Beschreibung;
		int ausstattungsID;
		public ZephirDate dateKauf;
		/// <summary>
		/// Loaded by Save, which saves each entry inside its own transaction, and by Lagermenge,
		/// which subtracts each entry's remaining quantity.
		/// </summary>
		public IList Ausleihen;
		private bool isnew;
		private bool modified;
		private bool deleted;

		public Ausstattung(Benutzerverwaltung.User user, int ID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			ausstattungsID = ID;
			try
			{
				// A missing row throws here, but the catch below replaces that message with the
				// generic load error for this ID.
				using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Ausstattung where AusstattungID= " + AusstattungsID))
				{
					if (!reader.Read())
					{
						throw (new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator.")));
					}


					Inventarnummer = (string) reader["aInventarnummer"];
					Seriennummer = (string) reader["aSeriennummer"];
					Bezeichnung = (string) reader["aBezeichnung"];
					Beschreibung = (string) reader["aBeschreibung"];
					Gesamtmenge = (decimal) reader["fpGesamtmenge"];
					dateKauf = reader.GetZephirDate("dateKauf");
				}
				//diese Ausrüstung wurde noch nicht ausgeliehen
				Ausleihen = new ArrayList();

				IList dates = dbConn.getSingleColumn("select AusleiheID from Ausleihe where AusstattungsID=" + ausstattungsID);
				//jede ausgeliehene Ausstattung wird in die Ausstattungsverwaltung geschrieben
				foreach (object date in dates)
				{
					// The Ausleihe is built with this object as its first argument, and the local
					// variable is not used afterwards.
					Ausleihe aus = new Ausleihe(this, int.Parse(date.ToString()));
				}
			}
			catch (Exception)
			{
				// Any failure while loading, including a cast of a column, ends up as this
				// exception, and the original exception is not attached.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausstattung #{0}\" aufgetreten.", ausstattungsID));
			}
		}

		/// <summary>
		/// Erstellt eine neu Ausstattung
		/// </summary>
		/// <param name="user"></param>
		public Ausstattung(Benutzerverwaltung.User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			InsertNew();
			Ausleihen = new ArrayList();
		}

		/// <summary>
		/// Kopier Kosntruktor
		/// </summary>
		/// <param name="kopie"></param>
		public Ausstattung(Ausstattung kopie)
		{
			dbConn = kopie.dbConn;
			Inventarnummer = kopie.Inventarnummer;
			Seriennummer = kopie.Seriennummer;
			Bezeichnung = kopie.Bezeichnung;
			Beschreibung = kopie.Beschreibung;
			Gesamtmenge = kopie.Gesamtmenge;
			dateKauf = kopie.dateKauf;
			// Gives the copy its own new ID and database row, so the copied values reach the
			// database only when Save runs; loans are not copied.
			InsertNew();
			Ausleihen = new ArrayList();
		}

		public bool Deleted
		{get{return deleted;}
		}
		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// Lagermenge der Ausstattung (Gesamtmenge abzgl. ausgeliehene Menge)
		/// </summary>
		public decimal Lagermenge
		{
			get
			{
				// Loans with zero or negative remaining quantity are skipped. For example,
				// Gesamtmenge 10 with remaining quantities 3, 0 and -1 gives 10 - 3 = 7.
				decimal verf = Gesamtmenge;

				foreach (Ausleihe ausl in Ausleihen)
				{
					if (ausl.Restmenge > 0)
					{
						verf -= ausl.Restmenge;
					}
				}
				return verf;
			}
		}

		public int AusstattungsID
		{
			get
			{
				return ausstattungsID;
			}
		}

		public int ID { get { return ausstattungsID; } }
		#region Editiermodus

		public bool Editiermodus
		{
			get
			{
				return true;
			}
		}

		#endregion

		public void InsertNew()
		{
			dbConn.BeginTransaction();
			// The next ID is fetched and inserted inside the same transaction, which is committed
			// before the constructor continues.
			ausstattungsID = dbConn.NextAvailableID("Ausstattung", "AusstattungID");
			modified = true;

			string q = "insert into Ausstattung(AusstattungID) values(" + AusstattungsID + ")";
			dbConn.nonquery(q);
			isnew = true;

			dbConn.Commit();
		}

		/// <summary>
		/// Ansstattung speichern
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Loans are saved before the equipment row, and both use the one transaction, so a
				// failure in either rolls back all of them.
				foreach (Ausleihe ausl in Ausleihen)
				{
					ausl.Save();
				}

				dbConn.UpdateValues("Ausstattung", "AusstattungID=" + AusstattungsID, new Parameter("aInventarnummer", Inventarnummer), new Parameter("aSeriennummer", Seriennummer), new Parameter("aBezeichnung", Bezeichnung), new Parameter("aBeschreibung", Beschreibung), new Parameter("fpGesamtmenge", Gesamtmenge), new Parameter("dateKauf", dateKauf));

				dbConn.Commit();

				isnew = false;
				modified = false;
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Prüft ob die Inventarnummer auf diese Ausstattung passt
		/// </summary>
		/// <param name="aktNummer"></param>
		/// <returns></returns>
		public bool CheckInventarnummer(string aktNummer)
		{
			bool ok = false;

			IList nummer = dbConn.getSingleColumn("select AusstattungID from Ausstattung where aInventarnummer=?", new Parameter("aInventarnummer", aktNummer));

			// A number that no row uses yet is free, so it is accepted.
			if (nummer.Count == 0)
			{
				return true;
			}

			// Accepts the number only if one of the rows that carry it is this record. For
			// example, if IDs 4 and 7 share the number and this is 7, the result is true.
			foreach (string inv in nummer)
			{
				if (ausstattungsID == int.Parse(inv))
				{
					ok = true;
				}
			}

			return ok;
		}

		public void SetModified()
		{
			modified = true;
		}

		public void Reject()
		{
			if (isnew)
			{
				// Delete also clears isnew and sets deleted, so a second Reject leaves the row
				// alone.
				Delete();
			}
			modified = false;
		}

		/// <summary>
		/// Delete
		/// </summary>
		public void Delete()
		{
			// Runs outside any transaction and only sets the flags after the delete statement has
			// returned.
			dbConn.nonquery("delete from Ausstattung where AusstattungID=" + AusstattungsID);
			isnew = false;
			deleted = true;
			modified = false;
		}

		/// <summary>
		/// Editiermodus betreten
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
			return true;
		}

		/// <summary>
		/// Editiermodus beenden
		/// </summary>
		public void LeaveEditmode()
		{
		}
	}
}
