/*
 * Wraps one row of an Intrastat report line and writes it to the intrastatmeldungspositionen
 * table. Every property reads and writes the wrapped row directly, so edits stay in memory until
 * Save or Löschen runs. The constructor converts the row's own mass to kilograms and can save
 * right away. Save turns the country, region and business-type codes into table IDs, then inserts
 * or updates inside a transaction. Kopieren copies the content of another line onto this one
 * without saving it.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace Logistik.Intrastat
{
	public class IntraMeldPos
	{
		#region Fields (2) 

		/// <summary>
		/// Backing row for every property, so a setter changes only this row until Save writes it.
		/// </summary>
		private ZephirDataRow zdr;
        /// <summary>
        /// Taken from the current user in the constructor and used by Löschen; Save fetches its own
        /// connection.
        /// </summary>
        private DB_Connection dbConn;
		#endregion Fields 
		#region Constructors (1) 
		public bool AktualisiertePos = false;
		/// <summary>
		/// Isnew picks the insert path (Save(false)) and otherwise the update path; with Speichern
		/// false nothing is written, and the caller must call Save later.
		/// </summary>
		public IntraMeldPos(ZephirDataRow ZDR, bool Isnew, int IntraStatID, bool Speichern)
		{
			zdr = ZDR;
			IntraMeldungsID = IntraStatID;
			
			dbConn = User.Current.Datenbankverbindung;

	        // A non-zero unit ID means the mass is stored in that unit and is converted to
	        // kilograms, for example 2500 in grams becomes 2.5.
	        if (zdr.GetNullsafeInt("fpGewichtWE") != 0)
	        {
                WertEinheit we = new WertEinheit(zdr.GetDecimal("Eigenmasse"), 
                    EinheitenTabelle.GetEinheitByID(zdr.GetNullsafeInt("fpGewichtWE")));
	            we.ConvertTo(EinheitenTabelle.GetEinheitByID((int) WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Enun.Kilogramm));
	            // The converted decimal is stored in the row, but EigenMasse reads it back as an
	            // int, so that is the value Save writes.
	            zdr["Eigenmasse"] = we.Wert;
	        }
	        else
	        {
                // With no unit the stored mass is kept and only rewritten as an int.
                zdr["Eigenmasse"] = zdr.GetNullsafeInt("Eigenmasse");
	        }
            
			// Read after the mass step so that the update path in Save targets this row's key.
			MeldungsPositionenID = zdr.GetNullsafeInt("MeldungsPositionenID");
			
			//direkt speichern
			if (Speichern == true)
			Save(!Isnew);
		}
		#endregion Constructors 
		#region Properties (16) 

		public BelegTyp BelegTyp
		{
			get { return (BelegTyp) zdr.GetInt32("BelegTyp"); }
			set	{ zdr["BelegTyp"] = (Int32)value; }
		}

	    public int EigenMasse
		{
			get { return zdr.GetNullsafeInt("Eigenmasse"); }
			set { zdr["Eigenmasse"] = value; }
		}

		public int GeschaeftsArt
		{
			get { return zdr.GetNullsafeInt("GeschaeftsArtNr"); }
			set { zdr["GeschaeftsArtNr"] = value; }
		}

		public int IntraMeldungsID
		{
			get { return zdr.GetInt32("IntraMeldungsID"); }
			set { zdr["IntraMeldungsID"] = value; }
		}

		public int Inventurschlüssel
		{
			get { return zdr.GetInt32("InventurLagerBuchungID"); }
			set { zdr["InventurLagerBuchungID"] = value; }
		}

		public int MeldungsPositionenID
		{
			get { return zdr.GetInt32("MeldungsPositionenID"); }
			set { zdr["MeldungsPositionenID"] = value; }
		}

		public int Menge
		{
			get { return zdr.GetInt32("Menge"); }
			set { zdr["Menge"] = value; }
		}

		public int Positionsschlüssel
		{
			get { return zdr.GetInt32("EinkaufArtikelPositionenID"); }
			set { zdr["EinkaufArtikelPositionenID"] = value; }
		}

		public int RechnungsBetrag
		{
			get { return zdr.GetNullsafeInt("RechnungsBetrag"); }
			set { zdr["RechnungsBetrag"] = value; }
		}

		public int StatistischerWarenwert
		{
			get { return zdr.GetNullsafeInt("StatistischerWarenwert"); }
			set { zdr["StatistischerWarenwert"] = value; }
		}

		public int VariantenID
		{
			get { return zdr.GetNullsafeInt("VariantenID"); }
			set { zdr["VariantenID"] = value; }
		}

		public string BestimmungsUrsprungsRegion
		{
			// The null coalescing operator makes a missing code read as an empty string, so the
			// code lookups in Save always get a string.
			get { return zdr.GetString("aBestimmungsUrsprungsRegion") ?? ""; }
			set { zdr["aBestimmungsUrsprungsRegion"] = value; }
		}

		public string UrsprungsLand
		{
			get { return zdr.GetString("aUrsprungsLand") ?? ""; }
			set { zdr["aUrsprungsLand"] = value; }
		}

		public string VersendungsBestimmungsLand
		{
			get { return zdr.GetString("aVersendungsBestimmungsLand") ?? ""; }
			set { zdr["aVersendungsBestimmungsLand"] = value; }
		}

		public string WarenBezeichnung
		{
			get { return zdr.GetString("aWarenBezeichnung") ?? ""; }
			set { zdr["aWarenBezeichnung"] = value; }
		}

		public string WarenNummer
		{
			get { return zdr.GetString("aWarenNummer") ?? ""; }
			set { zdr["aWarenNummer"] = value; }
		}
		#endregion Properties 
		#region Methods (3) 

		public void Löschen()
		{
			// The row is marked deleted and the table update runs inside one transaction; if
			// either fails it is rolled back and a translated message is thrown in place of the
			// original exception.
			try
			{
				dbConn.BeginTransaction();
				zdr.Delete();
				zdr.Table.Update();

				dbConn.Commit();
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Löschen nicht möglich."));
			}
		}

		/// <summary>
		/// IntraMeldungsID and MeldungsPositionenID are not copied, so this line keeps its own
		/// report and key; nothing is saved here.
		/// </summary>
		public void Kopieren(IntraMeldPos Pos)
		{
			BelegTyp = Pos.BelegTyp;
			BestimmungsUrsprungsRegion = Pos.BestimmungsUrsprungsRegion;
			EigenMasse = Pos.EigenMasse;
			GeschaeftsArt = Pos.GeschaeftsArt;
			Inventurschlüssel = Pos.Inventurschlüssel;
			Menge = Pos.Menge;
			Positionsschlüssel = Pos.Positionsschlüssel;
			RechnungsBetrag = Pos.RechnungsBetrag;
			StatistischerWarenwert = Pos.StatistischerWarenwert;
			UrsprungsLand = Pos.UrsprungsLand;
			VariantenID = Pos.VariantenID;
			VersendungsBestimmungsLand = Pos.VersendungsBestimmungsLand;
			WarenBezeichnung = Pos.WarenBezeichnung;
			WarenNummer = Pos.WarenNummer;
		}

		public void Save(bool Update)
		{
			int versID, uprID, beuprID, geschaftsID;

			DB_Connection dbConn = User.Current.Datenbankverbindung;
			
			// Every lookup runs before the transaction starts; an unknown land or region code
			// gives 0.
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT LandID FROM land WHERE aIntrastatKrzZeichen=" + DbTools.ValueToDBValue(VersendungsBestimmungsLand)))
			{
				if (rd.Read()) versID = rd.GetNullsafeInt("LandID"); else versID = 0; 
			}
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT LandID FROM land WHERE aIntrastatKrzZeichen=" + DbTools.ValueToDBValue(UrsprungsLand)))
			{
				if (rd.Read()) uprID = rd.GetNullsafeInt("LandID"); else uprID = 0;
			}
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT BundID  FROM bundesland WHERE aIntrastatKuerzel=" + DbTools.ValueToDBValue(BestimmungsUrsprungsRegion)))
			{
				if (rd.Read()) beuprID = rd.GetNullsafeInt("BundID"); else beuprID = 0;
			}
		    // An unmatched business type gives -1, not 0 as the country and region lookups do.
		    using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT IntraGeschArtID FROM intrastatgeschaftsart WHERE GeschArtNr=" + GeschaeftsArt))
			{
				if (rd.Read()) geschaftsID = rd.GetNullsafeInt("IntraGeschArtID"); else geschaftsID = -1; 
			}

			try
			{
				dbConn.BeginTransaction();
				if (!Update)
				{
					// The insert returns the new key, and it is stored so that a later Save(true)
					// updates this record.
					MeldungsPositionenID = dbConn.InsertValues_ID("intrastatmeldungspositionen", new[]
                        { new Parameter("IntraMeldungsID", IntraMeldungsID),
                        new Parameter("aWarenNummer", WarenNummer),
                        new Parameter("aWarenBezeichnung", WarenBezeichnung),
                        new Parameter("VersendungsBestimmungsLandID", DB_Connection.NullsafeInt(versID)),
                        new Parameter("BestimmungsUrsprungsRegionID", DB_Connection.NullsafeInt(beuprID)),
                        new Parameter("UrsprungsLandID", DB_Connection.NullsafeInt(uprID)),
                        new Parameter("GeschaeftsArtID", DB_Connection.NullsafeInt(geschaftsID)),
                        new Parameter("Eigenmasse", EigenMasse),
                        new Parameter("Menge", Menge),
                        new Parameter("RechnungsBetrag", RechnungsBetrag),
                        new Parameter("StatistischerWarenwert", StatistischerWarenwert),
                        new Parameter("BelegTyp", BelegTyp),
                        new Parameter("VariantenID", VariantenID),
                        new Parameter("EinkaufArtikelPositionenID", Positionsschlüssel),
                        new Parameter("InventurLagerbuchungID", Inventurschlüssel)
                    });
				}
				else
				{
					// Writes the same fifteen columns as the insert, selected by the current
					// MeldungsPositionenID.
					dbConn.UpdateValues("intrastatmeldungspositionen", "MeldungsPositionenID=" + MeldungsPositionenID, new[]
						{new Parameter("IntraMeldungsID",  IntraMeldungsID),
						new Parameter("aWarenNummer",  WarenNummer),
						new Parameter("aWarenBezeichnung",  WarenBezeichnung),
						new Parameter("VersendungsBestimmungsLandID",  DB_Connection.NullsafeInt(versID)),
						new Parameter("BestimmungsUrsprungsRegionID",  DB_Connection.NullsafeInt(beuprID)),
						new Parameter("UrsprungsLandID",  DB_Connection.NullsafeInt(uprID)),
						new Parameter("GeschaeftsArtID",  DB_Connection.NullsafeInt(geschaftsID)),
						new Parameter("Eigenmasse",  EigenMasse),
						new Parameter("Menge",  Menge),
						new Parameter("RechnungsBetrag",  RechnungsBetrag),
						new Parameter("StatistischerWarenwert",  StatistischerWarenwert),
						new Parameter("BelegTyp",  BelegTyp),
						new Parameter("VariantenID",  VariantenID),
						new Parameter("EinkaufArtikelPositionenID",  Positionsschlüssel),
						new Parameter("InventurLagerbuchungID",  Inventurschlüssel)
						});
				}
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				// A failed write is rolled back and rethrown as an ApplicationException that keeps
				// only the message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}
		#endregion Methods 
	}
}
