/*
 * Maps one row of the Zahlungsposition table to an object. One constructor inserts a new row for a
 * Zahlung and keeps the generated key. The other loads an existing row by key. Fields are edited
 * in memory and reach the database only through Save, which updates the row by ID. Delete first
 * removes the row's OPZahlungZuordnung links. OffenePosten and OPZahlungZuordnung each read those
 * links lazily, once per instance.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Collections;

namespace BuchungModul
{
	/// <summary>
	/// Beschreibung für Zahlungsposition.
	/// </summary>
	public class Zahlungsposition
	{
		User user;
		DB_Connection dbConn;
		
		string name;
		string name2;
		long blz;
		long kontoNr;
		public decimal Betrag;
		public decimal OPBetrag;
		public decimal SkontoBetrag;
		public string KundenNummer;
		public string KundenOrt;
		public string KundenStrasse;
		public string VZweck1;
		public string VZweck2;
		public string VZweck3;
		public string VZweck4;
		int zahlungspositionID;
		int zahlungID;
		IList opList;
		IList positionList;
		public Zahlungsposition(User user, Zahlung zahlung)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			zahlungID = zahlung.ID;
			// The inserted row holds only ZahlungID. Account, amounts and texts stay at their
			// defaults in memory until Save writes them.
			zahlungspositionID = dbConn.InsertValues_ID("Zahlungsposition",
				new Parameter("ZahlungID", zahlungID));

		}
		public Zahlungsposition(User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			zahlungspositionID = id;
			// Relies on ID returning the zahlungspositionID set just above, so the assignment must
			// come first.
			using(IDataReaderEx dr = dbConn.getResultReaderEx(" select * from Zahlungsposition where ZahlungspositionID = " + ID)) 
			{
				// A missing row raises an ApplicationException with a translated message, and no
				// object is created.
				if(!dr.Read()) 
				{
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zahlungsposition konnte nicht gefunden werden"));
				}
				zahlungID = dr.GetNullsafeInt("zahlungID");
				kontoNr = dr.GetInt64("Kontonummer");
				blz = dr.GetInt64("BLZ");
				name = dr.GetString("aFirmenname");
				name2 = dr.GetString("aFirmenname2");
				Betrag = dr.GetDecimal("fpBetrag");
				OPBetrag = dr.GetDecimal("fpOPBetrag");
				SkontoBetrag = dr.GetDecimal("fpSkonto");
				// These columns are cast directly from the indexer, so a DBNull value in them
				// raises InvalidCastException.
				KundenNummer = (string)dr["aKundenNummer"];
				KundenOrt = (string)dr["aOrt"];
				VZweck1 = (string)dr["aVerwZweck1"];
				VZweck2 = (string)dr["aVerwZweck2"];
				VZweck3 = (string)dr["aVerwZweck3"];
				VZweck4 = (string)dr["aVerwZweck4"];
				dr.Close();
			}
		}
		public void Save()
		{
			// Overwrites all listed columns with the current in-memory values. ZahlungID passes
			// through NullsafeInt before it is stored.
			dbConn.UpdateValues("Zahlungsposition", "ZahlungspositionID =" + ID,
				new Parameter("ZahlungID", DB_Connection.NullsafeInt(ZahlungID)),
				new Parameter("Kontonummer", kontoNr),
				new Parameter("BLZ", blz),
				new Parameter("fpBetrag", Betrag),
				new Parameter("fpOPBetrag", OPBetrag),
				new Parameter("fpSkonto", SkontoBetrag),
				new Parameter("aKundenNummer", KundenNummer),
				new Parameter("aOrt", KundenOrt),
				new Parameter("aFirmenname", name),
				new Parameter("aFirmenname2", name2),
				new Parameter("aVerwZweck1", VZweck1),
				new Parameter("aVerwZweck2", VZweck2),
				new Parameter("aVerwZweck3", VZweck3),
				new Parameter("aVerwZweck4", VZweck4));
		}

		public void Delete()
		{
			// The assignment rows are removed before the position itself, so none is left pointing
			// at a deleted ID.
			dbConn.DeleteMultipleRows("OPZahlungZuordnung", "ZahlungspositionID=" + ID);
			dbConn.DeleteRow("Zahlungsposition", "ZahlungspositionID=" + ID);
		}


		public string Firmenname
		{ 
			get {return name;}
			set { name = value;}
		}
		public string Firmenname2
		{ 
			get {return name2;}
			set { name2 = value;}
		}
		public long KontoNr
		{ 
			get {return kontoNr;}
			set { kontoNr=value;}
		}
		public long BLZ
		{ 
			get {return blz;}
			set { blz =value;}
		}

		/// <summary>
		/// Both keys are read-only and fixed by the constructor.
		/// </summary>
		public int ID { get{return zahlungspositionID;}}
		public int ZahlungID { get{return zahlungID;}}

			
		public IList OffenePosten
		{
			get 
			{
				// Built only on first access and then cached. Later changes to opzahlungzuordnung
				// are not seen by this instance.
				if (opList == null) 
				{
					opList = new ArrayList();
					IList ids = dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung WHERE ZahlungspositionID="+ID);
					OffenePosten op;
					// Each value from getSingleColumn is parsed as an int, and each OPID triggers
					// its own OffenePosten load.
					foreach (string s in ids) 
					{
						op = new OffenePosten(user, int.Parse(s));
						opList.Add(op);
					}
				}
				return opList;
			}
		}

		public IList OPZahlungZuordnung
		{
			get 
			{
				if (positionList == null) 
				{
					positionList = new ArrayList();
					// Reads the same link table as OffenePosten but takes the link rows' own key
					// opZahlungID, giving one OPZahlungZuordnung object per link.
					IList ids = dbConn.getSingleColumn("select opZahlungID from opzahlungzuordnung where zahlungspositionID="+ID);
					OPZahlungZuordnung op;
					foreach (string s in ids) 
					{
						op = new OPZahlungZuordnung(user, int.Parse(s));
						positionList.Add(op);
					}
				}
				return positionList;
			}
		}



	}
}
