/*
 * Represents a printed dunning notice for one customer and links it to the open items it covers.
 * One constructor turns a dunning proposal into a new gedrucktemahn row inside a transaction and
 * creates an OPMahnung for each passed open item that is flagged for dunning. The other
 * constructor loads an existing row by its ID. Both then read the linked OPMahnung IDs from
 * opmahnungzuordnung, and Delete walks those IDs to restore each open item's dunning state before
 * removing the notice row in one transaction.
 */
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using FiBuModul.FiBuEinrichtung;

namespace MahnwesenModul
{
	using System;
	using System.Collections;
	using DatabaseLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.AnschriftControls;
	using GeschäftspartnerModul;
	using WindowsControlLibrary.Globalization;

	#region Mahnung
	public class Mahnung
	{
		DB_Connection dbConn;
		User user;

		
		/// <summary>
		/// Cached address. The creating constructor sets it from a copy of the proposal's address;
		/// otherwise the Anschrift property loads it lazily from anschriftID.
		/// </summary>
		Anschrift anschrift;
		
		int mahnungID;
		int kundenID;
		string firmenname;
		/// <summary>
		/// Set to 0 by the creating constructor when the proposal has no contact person.
		/// </summary>
		int anspID;
		int anschriftID;
		int mahnStufe;
		int anzahlOP;
		DateTime datumMahnung;
		DateTime datumZahlungsziel;
		DateTime datumLtzBuch;
		decimal betragM;
		decimal gebuehrM;
		decimal zinsenM;
		string mahnText;
		/// <summary>
		/// OPIDList holds open-item IDs as strings and is filled only by the creating constructor,
		/// while opMahnIDList comes from the assignment table and is the list Delete uses.
		/// </summary>
		IList  opIDList = new ArrayList();
		IList  opMahnIDList = new ArrayList();
		Ansprechpartner ansp;


		#region Konstruktor
		/// <summary>
		/// The list must contain open-item IDs as strings that int.Parse accepts, because each
		/// element is cast to string. Any failure rolls back the insert and all item updates, then
		/// rethrows.
		/// </summary>
		public Mahnung(User user, MahnVorschlag mahnVorschlag, IList  list)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				//INSERT
				anschrift = new Anschrift(mahnVorschlag.Anschrift);
				anspID = mahnVorschlag.Ansprechpartner != null ? mahnVorschlag.Ansprechpartner.ID : 0;
				anzahlOP = mahnVorschlag.AnzahlOPs;
				betragM = mahnVorschlag.BetragOPs;
				datumLtzBuch = mahnVorschlag.DatumLtzBuch;
				datumMahnung = mahnVorschlag.DatumAktMahn;
				datumZahlungsziel = mahnVorschlag.DatumZahlungsziel;
				firmenname = mahnVorschlag.Firmenname;
				gebuehrM = mahnVorschlag.Gebühr;
				kundenID = mahnVorschlag.Firma.ID;
				mahnStufe = mahnVorschlag.MahnStufe;
				zinsenM = mahnVorschlag.ZinsenOPs;
				mahnText = mahnVorschlag.MahnText;
				// Passes the Ansprechpartner and Anschrift objects rather than the raw IDs.
				// Reading Ansprechpartner here lazily loads it from anspID.
				mahnungID = dbConn.InsertValues_ID("gedrucktemahn",	                  
				      new Parameter("KundenID",KundenID),
				      new Parameter("aFirma",Firmenname),
				      new Parameter("dateMahnung",DatumMahnung),
				      new Parameter("dateZahlungsziel",DatumZahlungsziel),
				      new Parameter("AnspID",Ansprechpartner),
				      new Parameter("AnschriftID",Anschrift),
				      new Parameter("Mahnstufe",MahnStufe),
				      new Parameter("fpBetragM",BetragM),
				      new Parameter("fpZinsenM",ZinsenM),
				      new Parameter("AnzahlOP",AnzahlOP),
				      new Parameter("fpGebuehrM",GebuehrM),
				      new Parameter("aText",mahnText),
				      new Parameter("dateLtzBuch",DatumLtzBuch)
				   );
				opIDList = list;
				foreach (string opID in OPIDList)
				{
					BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(user, int.Parse(opID));
					// Items not flagged for dunning are skipped, so they get no OPMahnung and stay
					// unlinked to this notice.
					if (op.Mahnen)
					{
						op.QueryEditmode();
						OPMahnung opMahn = new OPMahnung(user , this, op);
						op.MahnStufe = op.MahnStufe;
						// Stamps the item with the database's current date as its last dunning
						// date and clears its proposal flag.
						op.DatumLtzMahn = new ZephirDate(dbConn.GetDate());
						op.MahnVorschlag = false;
						op.Save();
						op.LeaveEditmode();
					}
				}

				dbConn.Commit();
				// Read after the commit from the assignment table, because Delete relies on this
				// list.
				opMahnIDList = dbConn.getSingleColumn("SELECT OPMahnungID FROM opmahnungzuordnung WHERE MahnungID="+mahnungID);
			}
			catch (Exception ex )
			{
				dbConn.Rollback();
				throw ex;
			}
		}
		/// <summary>
		/// Throws ApplicationException with a translated message when no row matches. OPIDList
		/// stays empty for notices loaded this way.
		/// </summary>
		public Mahnung(User user, int mahnungID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.mahnungID = mahnungID;
			using (IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT * FROM gedrucktemahn WHERE MahnungID="+this.mahnungID))
			{
				if (!rdr.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Die Mahnung konnte nicht gefunden werden."));
				}
				kundenID = rdr.GetInt32("KundenID");
				datumLtzBuch = rdr.GetDateTime("dateLtzBuch");
				datumMahnung = rdr.GetDateTime("dateMahnung");
				datumZahlungsziel = rdr.GetDateTime("dateZahlungsziel");
				betragM = rdr.GetDecimal("fpBetragM");
				zinsenM = rdr.GetDecimal("fpZinsenM");
				gebuehrM = rdr.GetDecimal("fpGebuehrM");
				anspID = rdr.GetNullsafeInt( "AnspID" );
				anschriftID = rdr.GetNullsafeInt( "AnschriftID" );
				mahnStufe = rdr.GetInt32("Mahnstufe");
				anzahlOP = rdr.GetInt32("AnzahlOP");
				firmenname = rdr.GetString("aFirma");
				mahnText = rdr.GetString("aText");
		
			} //using 
			
			opMahnIDList = dbConn.getSingleColumn("SELECT OPMahnungID FROM opmahnungzuordnung WHERE MahnungID="+this.mahnungID);
		}

		#endregion

		/// <summary>
		/// Every linked open item gets back the last-dunning date stored in its OPMahnung and is
		/// flagged for dunning again. Its stage is restored, optionally one lower. The OPMahnung
		/// records and the notice row are then deleted, all in one transaction.
		/// </summary>
		public void Delete(bool MahnstufeVerringern)
		{
			try
			{
				dbConn.BeginTransaction();				

				Anschrift.Delete();				
				FiBuModul.FiBuEinrichtung.FiBuParameter fibuparam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(user);
				// The Kulanz days of the first dunning stage are the fallback grace period for
				// partners whose MTag1 is 0.
				int kulanzInTagen = fibuparam.MahnStufe1.Kulanztage;
				foreach (string opMahnID in OPMahnIDList)
				{
					OPMahnung opMahn = new OPMahnung(user, int.Parse(opMahnID));
					BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(user , opMahn.opID);	
					//Kundenspezifische Variablen
					//Mahntage
					int mahnTage;

					if (op.Geschäftspartner.MTag1 == 0)
					{
						mahnTage = kulanzInTagen;
					}
					else
					{
						mahnTage = op.Geschäftspartner.MTag1;	
					}                    
					op.QueryEditmode();
					op.DatumLtzMahn = opMahn.DatumLtzMahnOP;
					op.Mahnen = true;

					// Example: with MahnstufeVerringern set, a stored stage of 2 becomes 1, while
					// a stage of 0 stays 0.
					int updateMahnStufeOP = opMahn.MahnstufeOP;
					if(MahnstufeVerringern && updateMahnStufeOP > 0) 						
					{
						updateMahnStufeOP --;
					}
					
					
					op.MahnStufe = updateMahnStufeOP;
					
					// Uses the stored stage, not the decremented one. Example: an item due on 1
					// March with MTag1 0 and 14 Kulanz days reaches 15 March, so with a database
					// date of 20 March it is proposed again even at stage 0.
					op.MahnVorschlag = opMahn.MahnstufeOP > 0 || opMahn.DatumFaelligohneSK.Date.AddDays(mahnTage) <= dbConn.GetDate();
					
					// The OPMahnung is deleted before the item is saved, both inside the open
					// transaction.
					opMahn.Delete();
					op.Save();
					
					op.LeaveEditmode();
				}
				dbConn.nonquery("DELETE FROM gedrucktemahn WHERE MahnungID=" + mahnungID);
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}


		#region Properties

		public string MahnText
			{
			get{return mahnText;}
			}

		public int MahnungID
		{
			get {return mahnungID;}
		}
		public ZephirDate DatumLtzMahn
		{
			get
			{
				// Queried on every access. Returns the latest dunning date across this customer's
				// open items with a stage above 0, or null when the scalar is null.
				object datum = dbConn.getScalar("SELECT MAX(dateLtzMahn) FROM offene_posten WHERE Mahnstufe>0 AND KundenID=" + KundenID); 
				if (datum != null)
				{
					return new ZephirDate(Convert.ToDateTime(datum));
				}
				return null;
			}
		}
		public int LtzMahnStufe
		{
			get
			{
				// Queried on every access. Returns the highest stage across the customer's open
				// items whose eStatus is not 0, or 0 when the scalar is null.
				object stufe = dbConn.getScalar("SELECT MAX(Mahnstufe) FROM offene_posten WHERE KundenID="+KundenID+" AND eStatus<>"+0);
				if (stufe != null)
				{
					return Convert.ToInt32(stufe);
				}
				return 0;
			}
		}
		public Ansprechpartner Ansprechpartner
		{
			get
			{
				// Loaded once and cached. Stays null while anspID is not a valid ID.
				if (ansp == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(anspID))
				{
					ansp = new Ansprechpartner(user, anspID);
				}
				return ansp;
			}
		}
		public Anschrift Anschrift
		{
			get
			{
				// Loads from anschriftID only when no address is cached, so a notice from the
				// creating constructor keeps the proposal's copied address.
				if (anschrift == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(anschriftID))
				{
					anschrift = new Anschrift(anschriftID);
				}
				return anschrift;
			}
		}
		public int KundenID
		{
			get {return kundenID;}
		}
		public string Firmenname
		{
			get {return firmenname;}
		}
		public int MahnStufe
		{
			get {return mahnStufe;}
		}
		public int AnzahlOP
		{
			get {return anzahlOP;}
		}
		public DateTime DatumMahnung
		{
			get {return datumMahnung;}
		}
		public DateTime DatumZahlungsziel
		{
			get {return datumZahlungsziel;}
		}
		public DateTime DatumLtzBuch
		{
			get {return datumLtzBuch;}
		}
		public decimal BetragM
		{
			get {return betragM;}
		}
		public decimal GebuehrM
		{
			get {return gebuehrM;}
		}
		public decimal ZinsenM
		{
			get {return zinsenM;}
		}
		public IList OPIDList
		{
			get {return opIDList;}
		}
		public IList OPMahnIDList
		{
			get {return opMahnIDList;}
		}
		#endregion
		
	}

	#endregion
}
