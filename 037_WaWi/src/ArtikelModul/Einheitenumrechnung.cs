/*
 * Loads, inserts, updates and deletes a unit conversion record in table Einheitenumrechnung, using
 * the user's database connection. The constructor that takes an ID loads the record at once. The
 * other constructor marks the object as new, so its first Save inserts the record with a newly
 * allocated ID and then runs the same update as every later Save, each in its own transaction. The
 * database always stores the raw factor, and the bFaktorVkZuEk flag inverts it only when it is
 * read for calculation. LadeIDList returns every ID as a boxed int in an ArrayList.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using Stammdaten;

namespace ArtikelModul
{
	/// <summary>
	/// Beschreibt eine Einheitenumrechnung.
	/// </summary>
	public class Einheitenumrechnung
	{
		//
		// Membervariablen
		//
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

		/// <summary>
		/// True only for an object built with the user-only constructor, until its first insert
		/// succeeds; Save checks it to decide whether to insert before updating.
		/// </summary>
		private bool isnew;	

		//
		// Properties
		//
		public int		EinheitenumrechnungsID;
		public string	Bez;

		public decimal		MengeEK = 1.0M;
		public string		EinheitEK = "Stück";
		public decimal		MengeVK = 1.0M;
		public string		EinheitVK = "Stück";
		public decimal		faktorEkZuVK = 1.0M;

		/// <summary>
		/// When set, the stored factor is treated as VK to EK and inverted for calculation.
		/// </summary>
		public bool         bFaktorVkZuEk;

		/// <summary>
		/// Setzt den Faktor EK zu VK
		/// </summary>
		public decimal		FaktorEkZuVK
		{			
			set {faktorEkZuVK = value; }			
		}

		/// <summary>
		/// Liefert den Faktor EK zu VK zurück, und behandelt den Faktor umgekehrt, falls das bFaktorVkZuEk-Flag gesetzt ist.
		/// </summary>
		public decimal		FaktorEkZuVKZurBerechnung
		{			
			get
			{
				// Example: a stored factor of 4 with the flag set gives 0.25 for calculation and 4
				// for display; a stored factor of 0 with the flag set throws
				// DivideByZeroException.
				if (bFaktorVkZuEk)
					return 1.0M / faktorEkZuVK;
				else
					return faktorEkZuVK; 
			}			
		}

		/// <summary>
		/// Liefert den Faktor EK zu VK zurück.
		/// </summary>
		public decimal		FaktorEkZuVKZurAnzeige
		{			
			get { return faktorEkZuVK; }			
		}


		//
		// Constructors
		//

		/// <summary>
		/// Erstellt ein Einheitenumrechnung-Objekt im Kontext des angegebenen Users.
		/// </summary>
		/// <param name="user">Object vom Typ User</param>
		/// <param name="id">EinheitenumrechnungsID</param>
		public Einheitenumrechnung(Benutzerverwaltung.User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;		

			EinheitenumrechnungsID = id;
			Load();
		}


		public Einheitenumrechnung(Benutzerverwaltung.User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;

			this.isnew = true;
		}


		/// <summary>
		/// Lädt alle Einheitenumrechnungen der gesamten Datenbank
		/// </summary>
		/// <param name="user">Object vom Typ User</param>
		public static IList LadeIDList(Benutzerverwaltung.User user)
		{
			DB_Connection dbConn = user.Datenbankverbindung;

			IList objListIDsTemp = new ArrayList();
			
			try
			{
				int nId;
				using (IDataReaderEx dr = dbConn.getResultReaderEx(
						   "select EinheitenumrechnungID from Einheitenumrechnung", 
						   new Parameter[0]))
				{
					while (dr.Read())
					{
						nId = dr.GetInt32("EinheitenumrechnungID");
						objListIDsTemp.Add(nId);
					}
				}
			}
			catch(Exception)
			{
				// Any failure, such as a failed connection or read, is replaced by a translated
				// ApplicationException that does not carry the original exception.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung-ID's aufgetreten."));
			}
			return(objListIDsTemp);
		}


		/// <summary>
		/// Laden der Settings für Einheitenumrechnung.
		/// </summary>
		public void Load()
		{
			try
			{
				using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from Einheitenumrechnung where EinheitenumrechnungID=" + EinheitenumrechnungsID,	new Parameter[0]))
				{
					// A missing row raises a translated error, which the catch below replaces with
					// an exception carrying the same message.
					if (!dr.Read())
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung #{0} aufgetreten.", EinheitenumrechnungsID));
					
					this.Bez = dr.GetString("aBezeichnung");
					this.MengeEK = dr.GetDecimal("fpMengeEK");
					this.EinheitEK = dr.GetString("aEinheitEK");
					this.MengeVK = dr.GetDecimal("fpMengeVK");
					this.EinheitVK = dr.GetString("aEinheitVK");
					// Goes through the setter, so the raw factor is kept as stored and inversion
					// happens only in FaktorEkZuVKZurBerechnung.
					this.FaktorEkZuVK = dr.GetDecimal("fpFaktor");
					this.bFaktorVkZuEk = dr.GetBoolean("bFaktorVkZuEk");
				}
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einheitenumrechnung #{0} aufgetreten.", EinheitenumrechnungsID));
			}
		}

		/// <summary>
		/// Einfügen der Settings für Einheitenumrechnung im Kontext des angegebenen Users
		/// </summary>
		private void  Insert()
		{
			try
			{
				//ID holen
				dbConn.BeginTransaction();
				// The ID is allocated after the transaction begins, so allocation and insert run
				// in the same transaction; if they fail, the field keeps the allocated ID.
				EinheitenumrechnungsID  = dbConn.NextAvailableID("Einheitenumrechnung", "EinheitenumrechnungID");
				dbConn.InsertValues("Einheitenumrechnung",
					new Parameter("EinheitenumrechnungID", EinheitenumrechnungsID),
					new Parameter("aBezeichnung", this.Bez),
					new Parameter("fpMengeEK", this.MengeEK),
					new Parameter("aEinheitEK", this.EinheitEK),
					new Parameter("fpMengeVK", this.MengeVK),
					new Parameter("aEinheitVK", this.EinheitVK),
					new Parameter("fpFaktor", this.FaktorEkZuVKZurAnzeige),
					new Parameter("bFaktorVkZuEk", this.bFaktorVkZuEk)
					);
				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Einfügen in die Tabelle Einheitenumrechnung aufgetreten."));
			}
		}


		/// <summary>
		/// Speichern der Settings für Einheitenumrechnung
		/// </summary>
		public void Save()
		{
			try
			{
				if (this.isnew)
				{
					Insert();
					// Reset only after Insert returns; if Insert throws, the exception is handled
					// below and the object stays new.
					this.isnew = false;
				}
		
				// Runs right after an insert as well, writing the same values a second time in a
				// separate transaction.
				dbConn.BeginTransaction();
				dbConn.UpdateValues("Einheitenumrechnung", "EinheitenumrechnungID = " + EinheitenumrechnungsID,
					new Parameter("aBezeichnung", this.Bez),
					new Parameter("fpMengeEK", this.MengeEK),
					new Parameter("aEinheitEK", this.EinheitEK),
					new Parameter("fpMengeVK", this.MengeVK),
					new Parameter("aEinheitVK", this.EinheitVK),
					new Parameter("fpFaktor", this.FaktorEkZuVKZurAnzeige),
					new Parameter("bFaktorVkZuEk", this.bFaktorVkZuEk)
					);
				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(
					Sprachtools.Translate("Fehler beim Update der Einheitenumrechnung #{0} aufgetreten.", EinheitenumrechnungsID));
			}
		}

		/// <summary>
		/// Löschen einer "Einheitenumrechnung"
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// Only the database row is removed; the object's fields and isnew flag stay as
				// they are.
				dbConn.nonquery("delete from Einheitenumrechnung where EinheitenumrechnungID="
					+ EinheitenumrechnungsID, new Parameter[0]);
				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Einheitenumrechnung #{0} aufgetreten.", EinheitenumrechnungsID));
			}
		}
	}
}
