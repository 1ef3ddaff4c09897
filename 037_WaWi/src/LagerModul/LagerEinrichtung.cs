/*
 * Holds the global warehouse settings as one shared instance, read from and written to row 1 of
 * the LagerEinrichtung table. GetEinrichtung creates the instance on first use. The constructor
 * takes the current user's database connection, creates a DataRowLocker for that row and calls
 * Load. Load fills the fields from that row, the price list names, the calculation schemes and the
 * default storage place, and Save writes them back in one transaction. Editing goes through the
 * locker: QueryEditmode takes the lock and reloads, Save or Reject clear the modified flag, and
 * LeaveEditmode releases the lock.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Data;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace WaWi.Artikel.Lagerverwaltung
{

	/// <summary>
	/// Zusammenfassung für Einrichtung.
	/// </summary>
	public class LagerEinrichtung :  ILockableDatensatz
	{
		/// <summary>
		/// Shared instance, created once by GetEinrichtung and reused afterwards; Reload refreshes
		/// its values in place instead of replacing it.
		/// </summary>
		private static LagerEinrichtung  einrichtung;
		private DB_Connection dbConn;
		private User user;
		private bool modified;
		
		/// <summary>
		/// Lock and version helper for settings row 1; QueryEditmode, LeaveEditmode, Editiermodus
		/// and Save all delegate to it.
		/// </summary>
		private DataRowLocker rowVersionInfo;
		
		private int defaultStücklistenPreislistenID;

		/// <summary>
		/// Only the A and C bounds are stored in the table; the B range between them is derived
		/// from these two by the VorKzahlB1 and VorKzahlB2 properties.
		/// </summary>
		decimal vorKzahlA;
		decimal vorKzahlB1;
		decimal vorKzahlB2;
		decimal vorKzahlC;
		ArtikelModul.Auswertung.Dispositionsart vorDisposTypA;
		ArtikelModul.Auswertung.Dispositionsart vorDisposTypB;
		ArtikelModul.Auswertung.Dispositionsart vorDisposTypC;

		decimal lohnkostensatz;

		WaWi.Artikel.Kalkulation.Kalkulationsschema verkaufsschema;
		WaWi.Artikel.Kalkulation.Kalkulationsschema produktionsschema;
		int zweitWährungID;

		/// <summary>
		/// Set by Load: false when creating the scheme collection or looking up either scheme
		/// threw, in which case Save leaves both scheme columns untouched.
		/// </summary>
		public bool schemataVorhanden;
		/// <summary>
		/// Names of all price lists in the order the query returned them; Save writes element i
		/// back to the preisliste row whose preislisteID equals i.
		/// </summary>
		public string[] Preislisten;
		public int InvLoeschJahre;
		public bool InvLoeschFlag;
		public bool MLFührung;

		public LagerPlatz Standardlager;

		decimal gemeinkostenZuschlag;
		decimal gewinnUndRisikoZuschlag;
		public decimal ArtikelUmsatzAbcUntergrenzeA;
		public decimal ArtikelUmsatzAbcUntergrenzeB;
		public WaWi.AbcAnalyse.AuswertungsArt ArtikelUmsatzAbcAuswertungsArt;
		public WaWi.AbcAnalyse.BerechnungsArt ArtikelUmsatzAbcBerechnungsArt;

		/// <summary>
		/// Private, so instances come only from GetEinrichtung. With no current user it returns
		/// early, leaving dbConn and rowVersionInfo null and Load not called.
		/// </summary>
		private LagerEinrichtung() 
		{
			user = User.Current;
			if (user == null)
				return;

			this.dbConn = user.Datenbankverbindung;

			this.rowVersionInfo = this.CreateRowVersionInfo();

			this.Load();
		}

		public	int DefaultStücklistenPreislistenID
		{
			get {return this.defaultStücklistenPreislistenID; }
			set {defaultStücklistenPreislistenID = value; }
		}

		public	decimal VorKzahlA
		{
			get {return this.vorKzahlA; }
			set {vorKzahlA = value; }
		}

		public	decimal VorKzahlB1
		{
			// Upper bound of class B is the A bound minus one unit of the last currency decimal
			// place; with WährungsangabenNKS = 2 and vorKzahlA = 1000 this gives 1000 - 0.01 =
			// 999.99.
			get {return this.vorKzahlA - (decimal)(1/Math.Pow(10, ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS)); }
		}

		public	decimal VorKzahlB2
		{
			// Lower bound of class B is the C bound plus one unit of the last currency decimal
			// place; with WährungsangabenNKS = 2 and vorKzahlC = 100 this gives 100.01.
			get {return this.vorKzahlC + (decimal)(1/Math.Pow(10, ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS)); }
		}
		
		public	decimal VorKzahlC
		{
			get {return this.vorKzahlC; }
			set {this.vorKzahlC = value; }
		}

		public	ArtikelModul.Auswertung.Dispositionsart VorDisposTypA
		{
			get {return this.vorDisposTypA; }
			set {vorDisposTypA = value; }
		}
		public	ArtikelModul.Auswertung.Dispositionsart VorDisposTypB
		{
			get {return this.vorDisposTypB; }
			set {vorDisposTypB = value; }
		}
		public	ArtikelModul.Auswertung.Dispositionsart VorDisposTypC
		{
			get {return this.vorDisposTypC; }
			set {vorDisposTypC = value; }
		}

		public	decimal GemeinkostenZuschlag
		{
			get {return this.gemeinkostenZuschlag; }
			set {gemeinkostenZuschlag = value; }
		}
		public	decimal GewinnUndRisikoZuschlag
		{
			get {return this.gewinnUndRisikoZuschlag; }
			set {gewinnUndRisikoZuschlag = value; }
		}


		/// <summary>
		/// The first call constructs the instance and loads it from the database; later calls
		/// return the same object without reading again.
		/// </summary>
		public	static LagerEinrichtung GetEinrichtung()
		{
			if (einrichtung == null)
				einrichtung=new LagerEinrichtung();
			return einrichtung;

		}

		public	WaWi.Artikel.Kalkulation.Kalkulationsschema Verkaufsschema
		{
			get {return this.verkaufsschema; }
			set {verkaufsschema = value; }
		}

		public	WaWi.Artikel.Kalkulation.Kalkulationsschema Produktionsschema
		{
			get {return this.produktionsschema; }
			set {produktionsschema = value; }
		}

		public	int ZweitWaehrungID
		{
			get {return this.zweitWährungID; }
			set {zweitWährungID = value; }
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			// The lock is keyed by table name, key column and ID, which is always 1.
			return new DataRowLocker(this.user, "LagerEinrichtung", "LagerEinrichtungID", this.ID);
		}

		public void Reload()
		{
			this.Load();
		}

		/// <summary>
		/// Reads the single settings row and throws a translated ApplicationException when it is
		/// absent. Other tables are read only after the reader's using block has ended.
		/// </summary>
		private void Load()
		{

			int tmpStandardlagerId;

			using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from LagerEinrichtung where LagerEinrichtungID=" + 1))
			{
				if((!dr.Read()))
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz der Einkaufeinrichtung konnte nicht gefunden werden"));
				}

				//Zusammenstellung der Werte aus der Datenbank-Tabelle

				this.InvLoeschJahre = dr.GetInt32("InventurLoeschen");
				this.InvLoeschFlag = dr.GetBoolean("bInvLoeschFlag");
				// Kept in a local and resolved into a LagerPlatz only after the reader has been
				// disposed.
				tmpStandardlagerId = dr.GetNullsafeInt("StandardlagerID");
				this.MLFührung = dr.GetBoolean("bMLFuehren");

				this.DefaultStücklistenPreislistenID =dr.GetInt32("DefaultStuecklistenPreislistenID");
				this.zweitWährungID = dr.GetInt32("ZweitWaehrungID");
				
				// The B fields start as copies of the stored A and C bounds; Save sets them the
				// same way again.
				vorKzahlA = dr.GetDecimal("fpObergrenzeA");
				vorKzahlB1 = dr.GetDecimal("fpObergrenzeA");
				vorKzahlB2 = dr.GetDecimal("fpUntergrenzeC");
				vorKzahlC = dr.GetDecimal("fpUntergrenzeC");

				this.vorDisposTypA = ArtikelModul.Auswertung.Dispositionsart.GetByID(dr.GetInt32("eDispositionsTypA"));
				this.vorDisposTypB = ArtikelModul.Auswertung.Dispositionsart.GetByID(dr.GetInt32("eDispositionsTypB"));
				this.vorDisposTypC = ArtikelModul.Auswertung.Dispositionsart.GetByID(dr.GetInt32("eDispositionsTypC"));

				this.ArtikelUmsatzAbcUntergrenzeA = dr.GetDecimal("ArtikelUmsatzAbcUntergrenzeA");
				this.ArtikelUmsatzAbcUntergrenzeB = dr.GetDecimal("ArtikelUmsatzAbcUntergrenzeB");
				// Both enums are cast directly from the stored integers, so their numeric values
				// must match the codes in the table.
				this.ArtikelUmsatzAbcAuswertungsArt = (WaWi.AbcAnalyse.AuswertungsArt)dr.GetInt32("ArtikelUmsatzAbcAuswertungsArt");
				this.ArtikelUmsatzAbcBerechnungsArt = (WaWi.AbcAnalyse.BerechnungsArt)dr.GetInt32("ArtikelUmsatzAbcBerechnungsArt");

				this.GemeinkostenZuschlag = dr.GetDecimal("fpGemeinkostenZuschlag");
				this.GewinnUndRisikoZuschlag = dr.GetDecimal("fpGewinnUndRisikoZuschlag");

				this.lohnkostensatz = dr.GetNullsafeDecimal("fpLohnkostensatz");

				dbConn.EnableExceptions();

				try
				{
					// Set to true first and reset in the catch, so any exception while building
					// the collection or looking up either ID leaves both schemes null and the flag
					// false.
					this.schemataVorhanden = true;

					WaWi.Artikel.Kalkulation.KalkulationsschemenCollection schemen = new WaWi.Artikel.Kalkulation.KalkulationsschemenCollection();
					this.verkaufsschema = schemen.GetByID(dr.GetNullsafeInt("KalkulationsschemaVerkauf"));
					this.produktionsschema = schemen.GetByID(dr.GetNullsafeInt("KalkulationsschemaProduktion"));
				}
				catch 
				{
					this.schemataVorhanden = false;
					this.verkaufsschema = null;
					this.produktionsschema = null;
				}
			}

			// One entry per preisliste row; an empty table yields an empty array, and Save then
			// writes no price list names.
			System.Collections.IList allePreislisten = this.dbConn.getSingleColumn("SELECT aBez FROM preisliste");

			this.Preislisten = new string[allePreislisten.Count];

			for(int i=0; i < this.Preislisten.Length; i++)
			{
				this.Preislisten[i] = allePreislisten[i].ToString();
			}

			// Hole Standardlagerbereich
			try
			{
				// If looking up the stored place throws, for example for an unknown ID, the
				// default place read from the database is used instead.
				this.Standardlager = LagerManager.GetLagerPlatz(tmpStandardlagerId);
				if(this.Standardlager.LagerBereichSperre || this.Standardlager.LagerSperre) {;}
			}
			catch
			{
				this.Standardlager =  LagerManager.GetStandardLagerDefaultPlatz_DB();
			}
		}

		/// <summary>
		/// Fixed at 1; it is the key that Load reads, Save updates and the row locker uses.
		/// </summary>
		public	int ID
		{
			get
			{
				//sonderregelung für die globalen Einstellungen
				return 1;
			}
		}

		public bool IsNew
		{
			get
			{
				// eine Einrichtung kann nicht neu angelegt werden
				return false;
			}
		}
		
		public void SetModified()
		{
			this.modified = true;
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public bool Deleted
		{
			get
			{
				// der Zustand einer gelöschten Rowversion kann gar nicht eintreten
				return false;
			}
		}

		/// <summary>
		/// All updates run in one transaction. Any exception rolls it back and is rethrown, leaving
		/// the modified flag and the B fields unchanged.
		/// </summary>
		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();
				
				// Only write the scheme IDs when Load read them; otherwise the
				// stored values would be overwritten with null.
				if(this.schemataVorhanden)
				{
					// Full column set, including both scheme IDs; a null scheme is written as a
					// database null.
					this.dbConn.UpdateValues("LagerEinrichtung", "LagerEinrichtungID"+"="+this.ID,

						new Parameter("InventurLoeschen", this.InvLoeschJahre),
						new Parameter("bInvLoeschFlag", this.InvLoeschFlag),
						new Parameter("StandardlagerID", this.Standardlager.ID),
						new Parameter("bMLFuehren", this.MLFührung),

						new Parameter("DefaultStuecklistenPreislistenID", this.DefaultStücklistenPreislistenID), 
						new Parameter ("ZweitWaehrungID", this.zweitWährungID),

						new Parameter("fpObergrenzeA", this.vorKzahlA),
						new Parameter("fpUntergrenzeC", this.vorKzahlC),

						new Parameter("eDispositionsTypA", this.vorDisposTypA),
						new Parameter("eDispositionsTypB", this.vorDisposTypB),
						new Parameter("eDispositionsTypC", this.vorDisposTypC),

						new Parameter("ArtikelUmsatzAbcUntergrenzeA", this.ArtikelUmsatzAbcUntergrenzeA),
						new Parameter("ArtikelUmsatzAbcUntergrenzeB", this.ArtikelUmsatzAbcUntergrenzeB),
						new Parameter("ArtikelUmsatzAbcAuswertungsArt", this.ArtikelUmsatzAbcAuswertungsArt),
						new Parameter("ArtikelUmsatzAbcBerechnungsArt", this.ArtikelUmsatzAbcBerechnungsArt),

						new Parameter("fpGemeinkostenZuschlag", this.gemeinkostenZuschlag),
						new Parameter("fpGewinnUndRisikoZuschlag", this.gewinnUndRisikoZuschlag),

						new Parameter("KalkulationsschemaVerkauf", this.verkaufsschema == null ? null : (object)this.verkaufsschema.ID),
						new Parameter("KalkulationsschemaProduktion", this.produktionsschema == null ? null : (object)this.produktionsschema.ID),

						new Parameter("fpLohnkostensatz",  this.lohnkostensatz)
						);
				}
				else
				{
					// Same columns as above except the two scheme IDs, so stored scheme references
					// survive a failed scheme load.
					this.dbConn.UpdateValues("LagerEinrichtung", "LagerEinrichtungID"+"="+this.ID,

						new Parameter("InventurLoeschen", this.InvLoeschJahre),
						new Parameter("bInvLoeschFlag", this.InvLoeschFlag),
						new Parameter("StandardlagerID", this.Standardlager.ID),
						new Parameter("bMLFuehren", this.MLFührung),

						new Parameter("DefaultStuecklistenPreislistenID", this.DefaultStücklistenPreislistenID), 

						new Parameter("fpObergrenzeA", this.vorKzahlA),
						new Parameter("fpUntergrenzeC", this.vorKzahlC),

						new Parameter("eDispositionsTypA", this.vorDisposTypA),
						new Parameter("eDispositionsTypB", this.vorDisposTypB),
						new Parameter("eDispositionsTypC", this.vorDisposTypC),

						new Parameter("ArtikelUmsatzAbcUntergrenzeA", this.ArtikelUmsatzAbcUntergrenzeA),
						new Parameter("ArtikelUmsatzAbcUntergrenzeB", this.ArtikelUmsatzAbcUntergrenzeB),
						new Parameter("ArtikelUmsatzAbcAuswertungsArt", this.ArtikelUmsatzAbcAuswertungsArt),
						new Parameter("ArtikelUmsatzAbcBerechnungsArt", this.ArtikelUmsatzAbcBerechnungsArt),

						new Parameter("fpGemeinkostenZuschlag", this.gemeinkostenZuschlag),
						new Parameter("fpGewinnUndRisikoZuschlag", this.gewinnUndRisikoZuschlag),
						new Parameter ("ZweitWaehrungID", this.zweitWährungID),

						new Parameter("fpLohnkostensatz",  this.lohnkostensatz)
						);
				}

				for(int i=0; i<this.Preislisten.Length; i++)
				{
					this.dbConn.UpdateValues("preisliste", "preislisteID"+"="+i,
						new Parameter("aBez", this.Preislisten[i]));
				}
					
				// After writing, the B fields are set again from the A and C bounds that were just
				// saved.
				this.vorKzahlB1 = this.vorKzahlA;
				this.vorKzahlB2 = this.vorKzahlC;

				// Records the change through the locker inside the open transaction, so a failed
				// commit rolls it back as well.
				this.rowVersionInfo.Modify();
				this.dbConn.Commit();

				// Reached only after a successful commit.
				this.modified = false;
			}
				
			catch(Exception ex)
			{
				this.dbConn.Rollback();
				throw ex;
			}

		}

		public	decimal Lohnkostensatz
		{
			get {return this.lohnkostensatz; }
			set {lohnkostensatz = value; }
		}

		/// <summary>
		/// The settings row can never be deleted; this always throws.
		/// </summary>
		public void Delete()
		{
			throw new ZephirIllegalOperationException();
		}

		/// <summary>
		/// Only clears the modified flag; edited field values stay in memory until Reload or the
		/// next QueryEditmode.
		/// </summary>
		public void Reject()
		{
			this.modified = false;
		}
		

		/// <summary>
		/// When the locker grants edit mode, reloads so that edits start from the current database
		/// values and returns true; otherwise returns false. An EditmodeFailedException becomes a
		/// translated ApplicationException naming the user who holds the lock.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (this.rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		/// <summary>
		/// Releases the lock only; it neither saves nor resets the modified flag.
		/// </summary>
		public void LeaveEditmode()
		{
			this.rowVersionInfo.LeaveEditmode();
		}
		
		public bool Editiermodus
		{
			get {return this.rowVersionInfo.Editiermodus; }
		}
	}
}
