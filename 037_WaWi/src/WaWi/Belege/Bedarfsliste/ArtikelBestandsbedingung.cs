/*
 * Describes one requirement on an article for the requirements list and fills in its source
 * document on demand. Callers first set LagerplanungID, and then any property that calls
 * DatenLaden runs one database query. That query joins purchase documents, bill-of-material
 * positions and production-order withdrawal suggestions, limited to storage locations flagged for
 * the requirements list. The result fills in the partner, document number, document type and the
 * list of linked documents. The schonGeladen flag makes this happen at most once per object. The
 * quantity, delivery deadline and article variant come from the constructor and are never loaded
 * from the database.
 */
namespace WaWi.Belege.Bedarfsliste
{
	using System;
	using System.Collections.Generic;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;

	public class ArtikelBestandsbedingung
	{
		DatabaseLibrary.ZephirDate lieferfrist;
		WaWi.Geschäftspartner.Geschäftspartner gp;
		WaWi.Artikel.Artikelstamm.Artikel artikel;

		int gpID;
		int faID;
		int belegID;
		int artikelID;
		decimal menge;
		bool schonGeladen = false;

		/// <summary>
		/// Each entry holds a document ID, a document number, a partner name and a flag; every
		/// entry added here sets the flag to true.
		/// </summary>
		List<Tuple<int, string, string, bool >> wawiBelegDaten = new List<Tuple<int, string, string, bool >>();

		/// <summary>
		/// Shown as the partner text when the query returns more than one document.
		/// </summary>
		public static string MehrereKunden = Sprachtools.Translate("Mehrere Kunden");

		string typ = "";
		string belegnummer = "";
		string geschäftspartner = "";

		public string Kundenauftragsnummer = "";
		public string Kundenbezeichnung = "";

		public int BelegPosID = 0;
		public int LagerplanungID = 0;

		public ArtikelBestandsbedingung(string GPBez, int GPID, int ArtikelID, decimal Menge, DatabaseLibrary.ZephirDate Lieferfrist, string Belegnummer, int BelegID,int FaID) : this(GPBez, GPID, ArtikelID, Menge, Lieferfrist, Belegnummer, BelegID, FaID, WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.None)
		{ }

		/// <summary>
		/// The document type starts as the translated "Auftrag" and is only replaced later by
		/// DatenLaden.
		/// </summary>
		public ArtikelBestandsbedingung(string GPBez, int GPID, int ArtikelID, decimal Menge, DatabaseLibrary.ZephirDate Lieferfrist, string Belegnummer, int BelegID, int FAID, WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp Typ)
		{
			gpID = GPID;
			artikelID = ArtikelID;
			menge = Menge;
			lieferfrist = Lieferfrist;
			belegID = BelegID;

			geschäftspartner = GPBez;
			belegnummer = Belegnummer;

			typ = Sprachtools.Translate("Auftrag");
			faID = FAID;
		}

		public WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner
		{
			get
			{
				// Loading runs first, so a partner ID found by the query can be used for the lazy
				// load below.
				DatenLaden();
				
				if (gp == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(gpID))
					gp = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(gpID);

				return gp;	
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				if (artikel == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(artikelID))
					artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(artikelID);

				return artikel;
			}
		}

		public List<Tuple<int, string, string, bool>> WaWiBelegDaten
		{
			get
			{
				return wawiBelegDaten;
			}
		}

		public DatabaseLibrary.ZephirDate Lieferfrist
		{
			get
			{
				return lieferfrist;
			}
		}

		public decimal Menge
		{
			get
			{
				return menge;
			}
		}

		public int BelegID
		{
			get
			{
				DatenLaden();
				return belegID;
			}
		}

		public int FaID
		{
			get
			{
				DatenLaden();
				return faID;
			}
		}

		public int VariantenID
		{
			get
			{
				return artikelID;
			}
		}

		public string Belegnummer
		{
			get
			{
				DatenLaden();
				return belegnummer ?? "";
			}
		}

		public string BelegTyp
		{
			get
			{
				DatenLaden();
				return typ;
			}
		}

		public string GeschäftspartnerBez
		{
			get
			{
				DatenLaden();
				return geschäftspartner ?? "";
			}
		}

		/// <summary>
		/// A nonzero cached ID is returned without touching the database; only zero falls through
		/// to the property, which may run DatenLaden.
		/// </summary>
		public int BelegIDcached()
		{
			if (belegID != 0)
			{
				return belegID;
			}
			return BelegID;
		}

		public void DatenLaden()
		{
			// Skips loading when there is no valid planning ID, when a partner ID is already known
			// (for example from the constructor), or when loading has already run.
			if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(LagerplanungID) || DatabaseLibrary.Base.DatensatzToolkit.IsValidID(gpID) || schonGeladen)
				return;

			using (var reader = User.Current.Datenbankverbindung.getResultReaderEx($@"SELECT BelegID, b.GeschaeftspartnerID, aLieferantenBez, BelegNummer, null AS fertigungsauftragsnummer, null AS faid FROM einkaufbeleg b JOIN lagerplanung lp ON lp.LagerplanungID={this.LagerplanungID} LEFT JOIN lagerplatz lz ON lp.lagerplatzID=lz.lagerplatzID  JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID AND lo.bBedarfsliste = 1  JOIN bestellungartikelpositionen bap ON bap.BestellungID=b.BelegID AND lp.WaWiBelegPosID=bap.BestellungArtikelPositionenID UNION ALL SELECT BelegID, b.GeschaeftspartnerID, aLieferantenBez, BelegNummer, null AS fertigungsauftragsnummer, null AS faid FROM stklst_positionen spos JOIN lagerplanung lp ON lp.LagerplanungID={this.LagerplanungID} LEFT JOIN lagerplatz lz ON lp.lagerplatzID=lz.lagerplatzID  JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID AND lo.bBedarfsliste = 1  JOIN bestellungartikelpositionen bap ON spos.StuecklistenID=bap.StuecklisteID JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID WHERE spos.Stklst_PosID=lp.StklstPosID AND spos.art=10 UNION ALL SELECT BelegID, b.GeschaeftspartnerID, aLieferantenBez, BelegNummer, null AS fertigungsauftragsnummer, null AS faid FROM stklst_positionen sp2 JOIN lagerplanung lp ON lp.LagerplanungID={this.LagerplanungID} LEFT JOIN lagerplatz lz ON lp.lagerplatzID=lz.lagerplatzID  JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID AND lo.bBedarfsliste = 1  JOIN stklst_positionen sp1 ON sp2.StuecklistenID=sp1.artikelID AND sp1.art=20 JOIN bestellungartikelpositionen bap ON sp1.StuecklistenID=bap.StuecklisteID JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID WHERE sp2.Stklst_PosID=lp.StklstPosID AND sp2.art=10 UNION ALL SELECT BelegID, b.GeschaeftspartnerID, aLieferantenBez, b.BelegNummer, feau.aAuftragNummer AS fertigungsauftragsnummer, feau.AuftragID AS faid FROM Entnahmevorschlag ev  LEFT JOIN lagerplatz lz ON ev.lagerplatzID=lz.lagerplatzID  JOIN lagerort lo ON lo.LagerOrtID = lz.LagerOrtID AND lo.bBedarfsliste = 1 JOIN fertigungsauftragsposition fap ON ev.fapID=fap.PositionID AND fap.barchiv=0 AND fap.fapgeloeschtid IS NULL JOIN fertigungsauftrag feau ON fap.AuftragID=feau.AuftragID LEFT JOIN FeAuftragBelegZuordnung fabz ON fabz.feAuftragID=feau.auftragID LEFT JOIN einkaufbeleg b ON b.belegID=fabz.wawiBelegID WHERE ev.reservID = {this.LagerplanungID}"))
			{
				// With several rows, the first row supplies the number and type, and every row,
				// including that first one, goes into the document list through the do-while.
				if (reader.Rows > 1)
				{
					reader.Read();
					geschäftspartner = MehrereKunden;
					belegnummer = reader.GetString("fertigungsauftragsnummer");
					// If the first row has no production-order ID and no document ID, the type
					// keeps its earlier value.
					if (reader.GetNullsafeInt("FaID") != 0)
					{
						typ = Sprachtools.Translate("Fertigungsauftrag");
					}
					else if (reader.GetNullsafeInt("BelegID") != 0)
					{
						typ = Sprachtools.Translate("Stückliste");

					}

					wawiBelegDaten.Clear();

					do
					{
						wawiBelegDaten.Add(new Tuple<int, string, string, bool>(reader.GetNullsafeInt("BelegID"), reader.GetString("Belegnummer"), reader.GetString("aLieferantenBez"), true ));
					} while (reader.Read());
				}
				else if (reader.Read())
				{
					// With a single row, the partner ID decides the type. Zero means a stock
					// order, a production-order number means a production order, and anything else
					// means an order. For example, GeschaeftspartnerID 0 gives "Lagerauftrag" with
					// the production-order number as its number.
					gpID = reader.GetNullsafeInt("GeschaeftspartnerID");
					belegID = reader.GetNullsafeInt("BelegID");
					faID = reader.GetNullsafeInt("FaID");
					geschäftspartner = reader.GetString("aLieferantenBez");
					string faNr = reader.GetString("fertigungsauftragsnummer");
					if (gpID == 0)
					{
						belegnummer = faNr;
						typ = Sprachtools.Translate("Lagerauftrag");
					}
					else if (faNr != null)
					{
						belegnummer = faNr;
						typ = Sprachtools.Translate("Fertigungsauftrag");
						wawiBelegDaten.Add(new Tuple<int, string, string, bool>(reader.GetNullsafeInt("BelegID"), reader.GetString("Belegnummer"), reader.GetString("aLieferantenBez"), true));
					}
					else
					{
						belegnummer = reader.GetString("belegnummer");
						typ = Sprachtools.Translate("Auftrag");
					}
				}
				else
				{
					// No rows: only the type changes; the number and partner keep their
					// constructor values.
					typ = Sprachtools.Translate("Lagerauftrag");
				}
			}
			// Set even when nothing was found, so the query is not repeated.
			schonGeladen = true;

			
		}

		public void UpdateMenge(decimal Menge)
		{
			this.menge = Menge;
		}

		public int FAIDcached()
		{
			if (faID != 0)
			{
				return faID;
			}
			// Falls back to the loading property only when the cached production-order ID is zero.
			return FaID;
		}

		public override string ToString()
		{
			return typ + " " + belegnummer + ", " + geschäftspartner;
		}

		public bool SucheErfolgreich(string Suchstring)
		{
			// The matching is a case-insensitive substring test through ToLower. Suchstring must
			// not be null.
			string searchString = Suchstring.ToLower();

			// Suche im Hauptobjekt
			if (GeschäftspartnerBez.ToLower().IndexOf(searchString) != -1 || Belegnummer.ToLower().IndexOf(searchString) != -1)
			{
				return true;
			}

			// Suche in der Liste der WaWi-Belegdaten
			foreach (var datum in WaWiBelegDaten)
			{
				var belegNr = datum.Item2 ?? "";
				var geschaeftspartnerName = datum.Item3 ?? "";

				if (belegNr.ToLower().IndexOf(searchString) != -1 || geschaeftspartnerName.ToLower().IndexOf(searchString) != -1)
				{
					return true;
				}
			}

			return false; // Keine Übereinstimmung gefunden
		}

		// ********** Static  ***************

		public static void GetBelegUndFAids(IList<ArtikelBestandsbedingung> Liste, IList<int> BelegIDs, IList<int> FAIDs)
		{
			// Reads the fields directly without loading, so only IDs already known are collected.
			// Zeros are skipped and duplicates are kept.
			foreach(ArtikelBestandsbedingung abedi in Liste)
			{
				if(abedi.belegID != 0)
				{
					BelegIDs.Add(abedi.belegID);
				}

				if(abedi.faID != 0)
				{
					FAIDs.Add(abedi.faID);
				}
			}
		}


	}
}
