/*
 * Holds the data classes for technology positions: conditions tied to a position, the fixed set of
 * condition types, an external-service article assigned to a position, and price requests taken
 * from purchase documents. BedingungPosition mirrors its values between fields and a
 * ZephirDataRow: it is read from the row on construction and written back with WriteData or, for
 * the copy constructor, saved at once. FremdleistungTechPos is stored through its base class via
 * CreateEntityParameter, GetSaveFields and LoadFields, and looks up its variant and lead time
 * lazily on first access. FremdleistungPreisanfrage instances come only from its static methods,
 * which build SQL and fill the private fields from each row read.
 */
using System;
using System.Collections;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.PositionenUndCollections
{
	/// <summary>
	/// One condition of a technology position; its fields and the backing row are kept in step only
	/// when the constructors or WriteData copy values across.
	/// </summary>
	public class BedingungPosition
	{
		int id;
		int positionID;
		int posNr;
		decimal bedWertProzent;
		WertEinheit bedWert;
		WertEinheit übergabemenge;
		WertEinheit maxTransport;
		BedingungsTyp bedTyp;
		string bezeichnung;
		/// <summary>
		/// The backing row; each constructor stores this object in the row's ObjektIndex slot, so
		/// the row and the object point at each other.
		/// </summary>
		ZephirDataRow zdr;
		int aktPositionID;

		private User user = User.Current;
		private DB_Connection dbConn = User.Current.Datenbankverbindung;

		public BedingungPosition()
		{

		}
		/// <summary>
		/// Builds the object from an existing row, reading the key from TPBedienungID and the
		/// condition type through BedingungsTyp.GetByID, so an unknown type ID depends on what
		/// EnumWrapper.GetByID returns.
		/// </summary>
		public BedingungPosition(ZephirDataRow row)
		{
			zdr = row;
			zdr[zdr.ObjektIndex] = this;

			ID = row.GetInt32("TPBedienungID");
			PositionID = row.GetInt32("PositionID");
			AktPositionID = row.GetNullsafeInt("AktPositionID");
			BedTyp = BedingungsTyp.GetByID(row.GetInt32("eBedienungsTyp"));
			PosNummer = row.GetInt32("PosNummer");
			Bezeichnung = row.GetString("Bezeichnung");
			BedWertProzent = row.GetNullsafeDecimal("BedienungWert");
			// Übergabemenge is built only when its unit column reads as non-zero; otherwise the
			// property stays null, and WriteData then leaves those columns alone.
			if (row.GetNullsafeInt("UebergabeMengeWE") != 0)
			{
				Übergabemenge = new WertEinheit(row.GetDecimal("UebergabeMenge"), EinheitenTabelle.GetEinheitByID(row.GetNullsafeInt("UebergabeMengeWE")));
			}
			// MaxTransport follows the same rule as Übergabemenge: with no unit the property stays
			// null.
			if (row.GetNullsafeInt("MaxTransportWE") != 0)
			{
				MaxTransport = new WertEinheit(row.GetDecimal("MaxTransport"), EinheitenTabelle.GetEinheitByID(row.GetNullsafeInt("MaxTransportWE")));
			}
		}
		/// <summary>
		/// Copies bedPos into a new row of bdColl's table, setting both PositionID and
		/// AktPositionID to techPosID, and saves the table immediately.
		/// </summary>
		public BedingungPosition(BedingungPosition bedPos, BedingungCollection bdColl, int techPosID)
		{
			zdr = bdColl.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;

			PositionID = techPosID;
			BedTyp = bedPos.BedTyp;
			PosNummer = bedPos.PosNummer;
			Bezeichnung = bedPos.Bezeichnung;
			AktPositionID = techPosID;
			BedWertProzent = bedPos.BedWertProzent;
			Übergabemenge = bedPos.Übergabemenge;
			MaxTransport = bedPos.MaxTransport;

			// These column writes repeat WriteData, so a column added there has to be added here
			// as well.
			zdr["PositionID"] = PositionID;
			zdr["PosNummer"] = PosNummer;
			zdr["Bezeichnung"] = Bezeichnung;
			zdr["eBedienungstyp"] = BedTyp.ID;
			zdr["AktPositionID"] = techPosID;
			zdr["BedienungWert"] = BedWertProzent;
			// A null value leaves the new row's columns at whatever AddDataRow gave them.
			if (Übergabemenge != null)
			{
				zdr["UebergabeMenge"] = Übergabemenge.Wert;
				zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
			}
			if (MaxTransport != null)
			{
				zdr["MaxTransport"] = MaxTransport.Wert;
				zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
			}
			// Update runs before ID is read, so the key is taken from the row as it stands once
			// the table has been saved.
			bdColl.Table.Update();
			ID = zdr.GetInt32("TPBedienungID");
		}
		public int AktPositionID
		{
			get => aktPositionID;
			set => aktPositionID = value;
		}

		public int PositionID
		{
			get => positionID;
			set => positionID = value;
		}
		public int ID
		{
			get { return id; }
			set { id = value; }
		}
		public decimal BedWertProzent
		{
			get { return bedWertProzent; }
			set { bedWertProzent = value; }
		}
		public WertEinheit BedWert
		{
			get { return bedWert; }
			set { bedWert = value; }
		}
		public WertEinheit Übergabemenge
		{
			get { return übergabemenge; }
			set { übergabemenge = value; }
		}
		public WertEinheit MaxTransport
		{
			get { return maxTransport; }
			set { maxTransport = value; }
		}
		public BedingungsTyp BedTyp
		{
			get { return bedTyp; }
			set { bedTyp = value; }
		}
		public int PosNummer
		{
			get { return posNr; }
			set { posNr = value; }
		}
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		public ZephirDataRow Row
		{
			get { return zdr; }
			set { zdr = value; }
		}

		/// <summary>
		/// Copies the fields into the backing row without saving; the caller must update the table
		/// afterwards. ID and BedWert are not written.
		/// </summary>
		public void WriteData()
		{
			zdr["PositionID"] = PositionID;
			zdr["PosNummer"] = PosNummer;
			zdr["Bezeichnung"] = Bezeichnung;
			zdr["eBedienungstyp"] = BedTyp.ID;
			zdr["AktPositionID"] = AktPositionID;
			zdr["BedienungWert"] = BedWertProzent;
			if (Übergabemenge != null)
			{
				zdr["UebergabeMenge"] = Übergabemenge.Wert;
				zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
			}
			if (MaxTransport != null)
			{
				zdr["MaxTransport"] = MaxTransport.Wert;
				zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
			}
		}
		/// <summary>
		/// Writes only AktPositionID and PositionID straight to techPositionBedienung for this ID;
		/// the backing row is not changed, so it can still hold the old values.
		/// </summary>
		public void SaveUpdateZuordnung()
		{
			try
			{
				User.Current.Datenbankverbindung.nonquery("update techPositionBedienung set AktPositionID ="
					+ AktPositionID.ToString() + ", PositionID= "
					+ this.PositionID.ToString()
					+ " where TPBedienungID ="
					+ ID.ToString());
			}
			catch (Exception ex)
			{
				// Any database error is passed on to the caller.
				throw ex;
			}
		}
	}

	/// <summary>
	/// Fixed set of condition types, each with a stored ID and a translated label; the private
	/// constructor means the static fields below are the only instances.
	/// </summary>
	public class BedingungsTyp : EnumWrapper
	{
		public static BedingungsTyp[] GetValues()
		{
			return (BedingungsTyp[])EnumWrapper.GetValues(typeof(BedingungsTyp));
		}
		/// <summary>
		/// Maps a stored eBedienungsTyp value to its instance, for example 2 to ProzentFertig.
		/// </summary>
		public static BedingungsTyp GetByID(int val)
		{
			return (BedingungsTyp)EnumWrapper.GetByID(typeof(BedingungsTyp), val);
		}

		private BedingungsTyp(int val, string bez) : base(val, bez) { }

		/// <summary>
		/// The labels are translated when the type is first used, so they use the language active
		/// at that moment.
		/// </summary>
		public static BedingungsTyp Gleichzeitig = new BedingungsTyp(1, Sprachtools.Translate("gleichzeitig"));
		public static BedingungsTyp ProzentFertig = new BedingungsTyp(2, Sprachtools.Translate(" % fertig"));


	}

	/// <summary>
	/// An external-service article assigned to a technology position and stored in its own table by
	/// the base class; variant and lead time are not stored but looked up on demand.
	/// </summary>
	public class FremdleistungTechPos : ZephirDatenklasse
	{
		#region Member

		private string artikelNummer;
		private string artikelBezeichnung;
		private string artikelBezeichnung2;
		private string artikelZeichnungsnummer;
		private string artikelBemerkung;
		private int techPosID;
		private WertEinheit vorlaufzeit;
		private WertEinheit vorlaufzeitLieferantenkatalog;
		/// <summary>
		/// -1 means the variant has not been looked up yet; 0 means it was looked up and no variant
		/// was found.
		/// </summary>
		private int variantenID = -1;
		private decimal beistellwert = 0;
		private bool technologierabatte = false;
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Die aktuelle VariantenID für diesen Artikel.
		/// </summary>
		public int VariantenID
		{
			get
			{
				// The first read runs the variant query, which also sets vorlaufzeit as a side
				// effect.
				variantenIDLaden();
				return variantenID;
			}
			set
			{
				variantenID = value;
			}
		}

		/// <summary>
		/// Bestelldurchlaufzeit des Artikels:
		/// Lieferantenkatalog > Artikel > 14 Tage
		/// </summary>
		public WertEinheit Vorlaufzeit
		{
			get
			{
				// The variant lookup runs first so that vorlaufzeit holds the variant's order
				// offset before the supplier catalog value can replace it.
				variantenIDLaden();

				// The catalog result is worked out once and cached; ArtikelNummer resets
				// vorlaufzeit but not this cache, so later calls reuse the first result even for
				// another article.
				if (vorlaufzeitLieferantenkatalog == null)
				{
					// Starting value built from unit 14 only; the following steps test its Wert
					// against 0 to see whether a catalog value has been found yet.
					vorlaufzeitLieferantenkatalog = new WertEinheit(EinheitenTabelle.GetEinheitByID(14)); // 14 Tage

					// ht collects distinct supplier IDs and ht2 distinct supplier-article IDs;
					// both Hashtables are used as sets.
					Hashtable ht = new Hashtable();
					Hashtable ht2 = new Hashtable();
					// Durchlaufzeit Lieferantenkatalog hinzufügen
					WaWi.Artikel.Rabatte.Rabatt[] alleRabatte = WaWi.Artikel.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(techPosID, technologierabatte).Rabatte;

					// wenn der Lieferantenartikel (Rabatt) einen expliziten Wert hat
					if (alleRabatte.Length == 1 && alleRabatte[0].Lieferzeit != null && alleRabatte[0].Lieferzeit.Wert > 0)
					{
						vorlaufzeitLieferantenkatalog = alleRabatte[0].Lieferzeit;
					}

					// wenn nicht, Staffelpreise auslesen
					if (vorlaufzeitLieferantenkatalog.Wert == 0)
					{
						foreach (WaWi.Artikel.Rabatte.Rabatt rab in alleRabatte)
						{
							if (rab.lieferantenartikelID > 0 && !ht2.ContainsKey(rab.lieferantenartikelID))
								ht2.Add(rab.lieferantenartikelID, rab.lieferantenartikelID);

							if (rab.LieferantID > 0 && !ht.ContainsKey(rab.LieferantID))
								ht.Add(rab.LieferantID, rab.LieferantID);
						}

						// wenn ("nur ein Lieferant" || "Lieferantenartikel angebunden")
						if (ht.Count == 1 || ht2.Count > 0)
						{
							// The IN list starts with 0 so it is never empty: IDs 5 and 9 give "IN
							// (0,5,9)", and with no IDs it is just "(0)".
							string back = "SELECT DISTINCT fpLieferzeit, fpLieferzeitWE FROM lieferantenartikelstamm WHERE " +
								" lieferantenartikelstammid IN (0";
							foreach (DictionaryEntry de in ht2)
							{
								back += "," + de.Key?.ToString();
							}
							using (IDataReaderEx rdX = User.Current.Datenbankverbindung.getResultReaderEx(back + ")"))
							{
								// The value is used only when the query returns exactly one
								// distinct lead time: after the first row, a second Read must
								// fail. Two differing times leave the starting value in place.
								if (rdX.Read())
								{
									WertEinheit we = WE.GetWertEinheit(rdX, "fpLieferzeit");
									if (we != null && !rdX.Read())
									{
										vorlaufzeitLieferantenkatalog = we;
									}
								}
							}
						}
					}
				}
				// Inhalt per übergeordnetes Objekt (Lieferantenkatalog) vorhanden
				if (this.vorlaufzeitLieferantenkatalog.Wert > 0)
					this.vorlaufzeit = this.vorlaufzeitLieferantenkatalog;

				// If neither the variant nor the catalog gave a value, a new default is returned
				// on each call and is not stored.
				if (this.vorlaufzeit == null)
					return new WertEinheit(EinheitenTabelle.GetEinheitByID(14)); // 14 Tage
				return vorlaufzeit;
			}
		}

		/// <summary>
		/// Die ID der Position, der dieser Artikel zugeordnet ist.
		/// </summary>
		public int TechPosID
		{
			get
			{
				return this.techPosID;
			}
			set
			{
				this.techPosID=value;
			}
		}

		/// <summary>
		/// Artikelnummer des dem Element zugeordneten Artikels.
		/// </summary>
		public string ArtikelNummer
		{
			get
			{
				return this.artikelNummer;
			}
			set
			{
				// A new article number clears the variant and lead time, so the next read of
				// VariantenID or Vorlaufzeit queries again.
				this.artikelNummer=value;
				this.variantenID=-1;
				this.vorlaufzeit=null;
			}
		}

		/// <summary>
		/// Bezeichnung des Artikels.
		/// </summary>
		public string ArtikelBezeichnung
		{
			get
			{
				return artikelBezeichnung;
			}
			set
			{
				artikelBezeichnung=value;
			}
		}
		/// <summary>
		/// 2. Bezeichnung des Artikels.
		/// </summary>
		public string ArtikelBezeichnung2
		{
			get
			{
				return artikelBezeichnung2;
			}
			set
			{
				artikelBezeichnung2=value;
			}
		}
		/// <summary>
		/// Zeichnungsnummer des Artikels.
		/// </summary>
		public string ArtikelZeichnungsnummer
		{
			get
			{
				return artikelZeichnungsnummer;
			}
			set
			{
				artikelZeichnungsnummer=value;
			}
		}
		/// <summary>
		/// Bemerkung des Artikels.
		/// </summary>
		public string ArtikelBemerkung
		{
			get
			{
				return artikelBemerkung;
			}
			set
			{
				artikelBemerkung=value;
			}
		}

		public decimal Beistellwert { get => beistellwert; set => beistellwert = value; }

		/// <summary>
		/// Ob die Rabatte der Technologieposition verwendet werden sollen.
		/// </summary>
		public bool TechnologieRabatte { get => technologierabatte; set => technologierabatte = value; }

		#endregion
		/// <summary>
		/// Konstruktor, falls Elemente in der Hierarchie nachgeladen werden sollen.
		/// </summary>
		/// <param name="parent">Das übergeordnete Objekt (die Technologie).</param>
		public FremdleistungTechPos(Technologie parent):base(parent)
		{
		}
		/// <summary>
		/// Konstruktor für eine bereits existierende Position.
		/// </summary>
		/// <param name="parent">Die Technologie.</param>
		/// <param name="ID">Die ID der Position.</param>
		public FremdleistungTechPos(Technologie parent, int ID) : base(parent, ID)
		{
		}
		/// <summary>
		/// Gives the base class the table and the entity name and gender it uses for saving and
		/// loading.
		/// </summary>
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle=Fenvito.Dal.Schema.Tables.Fremdleistungtechposzuo;
			parms.EntityBezeichnung="FremdleistungTechPosZuordnung";
			parms.EntityGeschlecht=Geschlecht.Neutrum;
		}
		/// <summary>
		/// Liefert die Werte der selbst verwalteten Felder.
		/// </summary>
		/// <returns>Die Datensatzfeldwerte.</returns>
		protected override Parameter[] GetSaveFields()
		{
			// The drawing number, variant and lead time are not saved; they are derived again
			// after loading.
			return new Parameter[]{
									  new Parameter("aArtikelNummer",artikelNummer)
									  ,new Parameter("aArtikelBezeichnung",artikelBezeichnung)
									  ,new Parameter("aArtikelBezeichnung2",artikelBezeichnung2)
									  ,new Parameter("aArtikelBemerkung",artikelBemerkung)
									  ,new Parameter("techPosID",techPosID)
									  ,new Parameter("Beistellwert", Beistellwert)
									  ,new Parameter("bTechnologieRabatte", TechnologieRabatte)
								  };
		}
		/// <summary>
		/// Lädt aus einem Recordset die selbst verwalteten Felder.
		/// </summary>
		/// <param name="rd">Das eingelesene Recordset.</param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			// Goes through the property setter, so loading also resets the lazy variant and
			// lead-time values.
			this.ArtikelNummer=rd.GetNullsafeString("aArtikelNummer");
			this.ArtikelBezeichnung=rd.GetNullsafeString("aArtikelBezeichnung");
			this.ArtikelBezeichnung2=rd.GetNullsafeString("aArtikelBezeichnung2");
			this.ArtikelBemerkung=rd.GetNullsafeString("aArtikelBemerkung");
			this.TechPosID=rd.GetInt32("techPosID");
			// The drawing number is looked up from the article master on every load.
			this.ArtikelZeichnungsnummer=Artikel.GetZeichnungsnummer(this.ArtikelNummer);
			this.beistellwert = rd.GetDecimal("Beistellwert");
			this.technologierabatte = rd.GetBoolean("bTechnologieRabatte");
		}

		/// <summary>
		/// variantenID und vorlaufzeit evtl. laden.
		/// </summary>
		private void variantenIDLaden()
		{
			// Runs only while the ID is -1. If no row is found, the ID becomes 0, so the query is
			// not repeated and vorlaufzeit keeps its previous value.
			if (this.variantenID == -1)
			{
				// Only the first returned row, the smallest VariantenID, is read. Its VariantenID and
				// order offset are used.
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MIN(VariantenID) AS VarID, fpOffsetBestell, fpOffsetBestellWE" +
					" FROM varianten WHERE aArtikelNummer = '" + DbTools.Escape(this.artikelNummer) + "' GROUP BY VariantenID ORDER BY VariantenID"))
				{
					if (!rd.Read())
					{
						this.variantenID = 0;
						return;
					}

					this.variantenID = rd.GetNullsafeInt("VarID");
					// vorlaufzeit is read from the fpOffsetBestell value and unit columns of that
					// first row.
					vorlaufzeit = WE.GetWertEinheit(rd, "fpOffsetBestell");
				}
			}
		}
	}

		/// <summary>
		/// Read-only record of one price-request position, either already linked to a technology
		/// position or still open; it is built only by the static methods below.
		/// </summary>
		public class FremdleistungPreisanfrage
	{
		private int id;
		private int belegID;
		private int belegPositionID;
		private int techPositionID;
		private int artikelID;
		private string bezeichnung;
		private long belegNummer;
		private int lieferantID;
		private string lieferantBezeichnung;
		private decimal menge;
		private string einheit;
		private decimal einzelpreis;
		private decimal rabatt;
		private decimal gesamtpreis;
		private DateTime liefertermin;
		private int zahlungsbedingungenID;
		private string zahlungsbedingungen;
		private string angebot;
		/// <summary>
		/// Set on load when the delivery date is earlier than the database server's current time.
		/// </summary>
		private bool ungültig;

		public int ID { get => id; }
		public int BelegID { get => belegID; }
		public int BelegPositionID { get => belegPositionID; }
		public int TechPositionID { get => techPositionID; }
		public int ArtikelID { get => artikelID; }
		public string Bezeichnung { get => bezeichnung; }
		public long BelegNummer { get => belegNummer; }
		public int LieferantID { get => lieferantID; }
		public string LieferantBezeichnung { get => lieferantBezeichnung; }
		public decimal Menge { get => menge; }
		public string Einheit { get => einheit; }
		public decimal Einzelpreis { get => einzelpreis; }
		public decimal Rabatt { get => rabatt; }
		public decimal Gesamtpreis { get => gesamtpreis; }
		public DateTime Liefertermin { get => liefertermin; }
		public int ZahlungsbedingungenID => zahlungsbedingungenID;
		public string Zahlungsbedingungen { get => zahlungsbedingungen; }
		public string Angebot { get => angebot; }
		public bool Ungültig { get => ungültig; }

		private FremdleistungPreisanfrage() { }

		/// <summary>
		/// Links a purchase-document position to a technology position only if that pair is not
		/// already present. Errors from the insert do not reach the caller.
		/// </summary>
		public static void CreateFremdleistungPreisanfrage(int belegPositionID, int techPosID)
		{
			if (Load("WHERE f.techposid = " + techPosID.ToString() + " AND f.bapid = " + belegPositionID.ToString()).Count > 0)
				return;

			try { User.Current.Datenbankverbindung.nonquery("INSERT INTO fremdleistungpreisanfrage (bapid, techposid) VALUES (" + belegPositionID.ToString() + "," + techPosID.ToString() + ")"); }
			catch { }
		}

		/// <summary>
		/// Entfernt den Eintrag in der Preisanfrageliste.
		/// </summary>
		public static void Delete(int id)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistungpreisanfrage WHERE fremdleistungpreisanfrageid = " + id.ToString());
		}

		/// <summary>
		/// Ermittelt die Preisanfragen, die einer Technologieposition zugeordnet sind.
		/// </summary>
		public static ArrayList GetFremdleistungPreisanfragen(int techPosID)
		{
			// Requests linked to one technology position; the condition refers to the alias f used
			// in Load.
			return Load("WHERE f.techposid = " + techPosID.ToString());
		}

		/// <summary>
		/// Ermittelt die Preisanfragen, die der Technologie zugeordnet sind.
		/// </summary>
		public static ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID)
		{
			// Requests linked to any position of the technology with this number, for the given
			// article.
			return Load(GetWhereClause(technologieNummer, flArtikelID));
		}

		/// <summary>
		/// Ermittelt die Preisanfragen für einen Artikel, die noch nicht in der Preisanfrageliste hinterlegt sind.
		/// </summary>
		public static ArrayList GetPreisanfragen(int flArtikelID)
		{
			// Lists positions of inquiry documents for the article that are not yet in the request
			// list. The LEFT JOIN with IS NULL drops every linked position, and id and
			// techPositionID are 0 to mark these as unlinked. Unlike Load, the supplier is joined
			// here with an inner join, so positions without a supplier are left out.
			ArrayList retVal = new ArrayList();
			// ELT chooses the unit text by eEinheitModus: 1 gives the unit symbol, 2 the short
			// name and 3 the plural name. Any other value makes ELT return NULL, and IFNULL then
			// falls back to the symbol.
			string back = "SELECT bap.bestellungartikelpositionenid, eb.zahlungsbedid, IFNULL(ELT(bap.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit, z.abezeichnung AS zahlungsbedingung, eb.belegid, eb.belegnummer, eb.geschaeftspartnerid, eb.Belegnummer2, l.afirm1, bap.fpeinzelpreis, bap.fpgesamtpreis, bap.fprabatt, bap.fpmenge, bap.datelieferfrist, bap.artikelid, bap.abez1 FROM bestellungartikelpositionen bap JOIN einkaufbeleg eb ON bap.bestellungid=eb.belegid AND eb.BelegTyp=" + ((int)WindowsControlLibrary.Belege.BelegTyp.Anfrage).ToString() + " LEFT JOIN fremdleistungpreisanfrage flp ON flp.bapid=bap.bestellungartikelpositionenid JOIN kunden l ON l.kundenid = eb.geschaeftspartnerid JOIN einkauffaktor k ON k.EkFaktorID=bap.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=k.EkEinheitID LEFT JOIN zahlungsbedingungen z ON z.zbedid = eb.zahlungsbedid WHERE bap.artikelid=" + flArtikelID.ToString() + " AND flp.fremdleistungpreisanfrageid IS NULL";
			ISOcode sprachDbCode = User.Current.ISO639_2B;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(back))
			{
				FremdleistungPreisanfrage fpa;
				while (rd.Read())
				{
					fpa = new FremdleistungPreisanfrage();
					fpa.id = 0;

					fpa.lieferantID = rd.GetNullsafeInt("geschaeftspartnerid");
					fpa.artikelID = rd.GetNullsafeInt("artikelid");
					fpa.menge = rd.GetDecimal("fpmenge");
					fpa.belegID = rd.GetInt32("belegid");
					fpa.belegPositionID = rd.GetInt32("bestellungartikelpositionenid");
					fpa.techPositionID = 0;
					fpa.bezeichnung = rd.GetString("abez1");
					fpa.belegNummer = rd.GetInt64("belegnummer");
					fpa.lieferantBezeichnung = rd.GetNullsafeString("afirm1");
					// The stored unit text is read through ZJson for the user's language code.
					fpa.einheit = new ZJson(sprachDbCode, rd.GetString("aEkEinheit")).GetString();
					fpa.einzelpreis = rd.GetDecimal("fpeinzelpreis");
					fpa.rabatt = rd.GetDecimal("fprabatt");
					fpa.gesamtpreis = rd.GetDecimal("fpgesamtpreis");
					fpa.liefertermin = rd.GetDateTime("datelieferfrist");
					fpa.ungültig = fpa.Liefertermin < User.Current.Datenbankverbindung.GetDateTime();
					fpa.zahlungsbedingungenID = rd.GetNullsafeInt("zahlungsbedid");
					fpa.zahlungsbedingungen = rd.GetNullsafeString("zahlungsbedingung");
					fpa.angebot = rd.GetString("Belegnummer2");

					retVal.Add(fpa);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Kopiert die Preisanfragenzuordnung von der Quellposition auf die Zielposition.
		/// </summary>
		/// <param name="techPosSource">Quellposition.</param>
		/// <param name="techPosDest">Zielposition.</param>
		public static void CopyTechposition(int techPosSource, int techPosDest)
		{
			// DISTINCT copies each linked position once, and CreateFremdleistungPreisanfrage skips
			// pairs the destination already has, so copying twice adds no duplicates.
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT bapid FROM fremdleistungpreisanfrage WHERE techposid = " + techPosSource.ToString()))
			{
				while (rd.Read())
				{
					CreateFremdleistungPreisanfrage(rd.GetInt32("bapid"), techPosDest);
				}
			}
		}

		public static ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID, DateTime lieferTerminVon, DateTime lieferTerminBis)
		{
			string back = GetWhereClause(technologieNummer, flArtikelID);

			// A year of 1900 or earlier, such as DateTime.MinValue, means no bound. The lower
			// bound uses only the date part, but the upper bound keeps its time, so a Bis value at
			// midnight excludes later times on that day.
			if (lieferTerminVon.Year > 1900)
				back += " AND p.datelieferfrist >= " + DbTools.DateTimeToDBValueApostr(lieferTerminVon.Date);

			if (lieferTerminBis.Year > 1900)
				back += " AND p.datelieferfrist <= " + DbTools.DateTimeToDBValueApostr(lieferTerminBis);

			return Load(back);
		}

		/// <summary>
		/// Returns a JOIN fragment followed by WHERE, so it must be appended straight after Load's
		/// own joins, and any further conditions must start with AND.
		/// </summary>
		private static string GetWhereClause(string technologieNummer, int flArtikelID)
		{
			return "JOIN techposition tpos ON tpos.positionid = f.techposid JOIN technologie tech ON"
				+ " tech.technologieid = tpos.technologieid AND tech.atechnologienummer = '"
				+ DbTools.Escape(technologieNummer)
				+ "' WHERE p.artikelid = " + flArtikelID.ToString();
		}

		/// <summary>
		/// Appends whereClause to the fixed SELECT, so it must start with WHERE or JOIN and use the
		/// aliases f, p, b, l, k, eh and z. The supplier is left-joined, so a missing partner gives
		/// an ID of 0 and an empty name through the null-safe getters.
		/// </summary>
		private static ArrayList Load(string whereClause)
		{
			ArrayList retVal = new ArrayList();
			string back = "SELECT DISTINCT f.fremdleistungpreisanfrageid, f.bapid, f.techposid, b.zahlungsbedid, IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit,z.abezeichnung AS zahlungsbedingung, b.belegid, b.belegnummer, b.geschaeftspartnerid, b.Belegnummer2, l.afirm1, p.fpeinzelpreis," +
				" p.fpgesamtpreis, p.fprabatt, p.fpmenge, p.datelieferfrist, p.artikelid, p.abez1 FROM fremdleistungpreisanfrage f" +
				" JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid = f.bapid" +
				" JOIN einkaufbeleg b ON b.belegid = p.bestellungid LEFT JOIN kunden l ON l.kundenid = b.geschaeftspartnerid" +
				" JOIN einkauffaktor k ON k.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=k.EkEinheitID" +
				" LEFT JOIN zahlungsbedingungen z ON z.zbedid = b.zahlungsbedid " +
				whereClause;

			ISOcode sprachDbCode = User.Current.ISO639_2B;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(back))
			{
				FremdleistungPreisanfrage fpa;
				while (rd.Read())
				{
					fpa = new FremdleistungPreisanfrage();
					// Unlike GetPreisanfragen, the list ID and technology position ID are read
					// from the stored link.
					fpa.id = rd.GetInt32("fremdleistungpreisanfrageid");
					fpa.lieferantID = rd.GetNullsafeInt("geschaeftspartnerid");
					fpa.artikelID = rd.GetNullsafeInt("artikelid");
					fpa.menge = rd.GetDecimal("fpmenge");
					fpa.belegID = rd.GetInt32("belegid");
					fpa.belegPositionID = rd.GetInt32("bapid");
					fpa.techPositionID = rd.GetInt32("techposid");
					fpa.bezeichnung = rd.GetString("abez1");
					fpa.belegNummer = rd.GetInt64("belegnummer");
					fpa.lieferantBezeichnung = rd.GetNullsafeString("afirm1");
					fpa.einheit = new ZJson(sprachDbCode, rd.GetString("aEkEinheit")).GetString();
					fpa.einzelpreis = rd.GetDecimal("fpeinzelpreis");
					fpa.rabatt = rd.GetDecimal("fprabatt");
					fpa.gesamtpreis = rd.GetDecimal("fpgesamtpreis");
					fpa.liefertermin = rd.GetDateTime("datelieferfrist");
					fpa.ungültig = fpa.liefertermin < User.Current.Datenbankverbindung.GetDateTime();
					fpa.zahlungsbedingungenID = rd.GetNullsafeInt("zahlungsbedid");
					fpa.zahlungsbedingungen = rd.GetNullsafeString("zahlungsbedingung");
					fpa.angebot = rd.GetString("Belegnummer2");

					retVal.Add(fpa);
				}
			}
			return retVal;
		}
	}
}
