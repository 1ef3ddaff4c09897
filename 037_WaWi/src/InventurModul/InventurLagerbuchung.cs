/*
 * Records one stock transfer proposed during an inventory count as a row in the
 * InventurLagerbuchung table, and later carries that transfer out. The three constructors that
 * take an inventory copy the source and target storage location, area and place IDs from a list
 * row, look up the variant's name and number and both storage names, then insert the row at once,
 * so the generated ID exists right after construction. The constructor with a user and an ID
 * instead reads an existing row back. Umbuchen moves stock when a single stock object is linked,
 * stamps the receipt time and writes back through Save. All database access goes through the
 * connection of the owning user.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using System.Data.SqlClient;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	public class InventurLagerbuchung
	{
		/// <summary>
		/// Taken from the user in every constructor; Insert, Save and the lookups all run on this
		/// connection and its transactions.
		/// </summary>
		private DB_Connection dbConn;

		public Benutzerverwaltung.User user;
		/// <summary>
		/// Insert reads its InventurID. Only the constructors that set it ever call Insert; after
		/// loading by ID it stays null.
		/// </summary>
		public Inventur aktInventur;

		private int inventurLagerbuchungID;
		private int variantenID;
		private int ausgangsLagerOrtID;
		private int zielLagerOrtID;
		private int ausgangsLOBereichID;
		private int zielLOBereichID;
		private int ausgangsLOPlatzID;
		private int zielLOPlatzID;
		private string kommentar = "";
		private decimal menge;

		private string varBezeichnung = "";
		private string varNummer = "";
		private string ausgangsLOBezeichnung = "";
		private string zielLOBezeichnung = "";
		private string seriennummer = "";
		private string chargennummer = "";
		private string zeichnungsnummer = "";
		private DateTime dateAusgang;
		private DateTime dateEingang;
		/// <summary>
		/// ID of the single stock object this transfer belongs to. Zero means none is linked, and
		/// Umbuchen then moves no stock.
		/// </summary>
		private int leoID;
		private bool gebucht;
		/// <summary>
		/// Quantity actually moved by UmbuchenLEO, as opposed to menge, the quantity the row was
		/// created with.
		/// </summary>
		private decimal umlagerungsmenge;

		/// <summary>
		/// Only binds user and connection; no row is read or written, and aktInventur stays null.
		/// </summary>
		public InventurLagerbuchung(Benutzerverwaltung.User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
		}

		public InventurLagerbuchung(Benutzerverwaltung.User user,
									int InventurLagerbuchungID) : this(user)
		{
			this.Laden(InventurLagerbuchungID);
		}

		/// <summary>
		/// The variante row must hold the IDs as parseable values at positions 2 to 7: source
		/// location, area and place, then target location, area and place. Index 1 is not read
		/// here. The quantity and serial, batch and drawing numbers come from the stock object.
		/// </summary>
		public InventurLagerbuchung(Inventur aktInventur,
									LagerModul.LagerEinzelobjekt leo,
									System.Collections.IList variante,
									decimal umlagerungsmenge)
		{
			this.user = aktInventur.user;
			this.dbConn = user.Datenbankverbindung;
			this.aktInventur = aktInventur;
			this.variantenID = leo.VariantenID;
			this.ausgangsLagerOrtID = int.Parse(variante[2].ToString());
			this.ausgangsLOBereichID = int.Parse(variante[3].ToString());
			this.ausgangsLOPlatzID = int.Parse(variante[4].ToString());
			this.zielLagerOrtID = int.Parse(variante[5].ToString());
			this.zielLOBereichID = int.Parse(variante[6].ToString());
			this.zielLOPlatzID = int.Parse(variante[7].ToString());
			this.kommentar = "";
			this.menge = leo.Menge;
			this.umlagerungsmenge = umlagerungsmenge;
			this.leoID = leo.ID;
			// Must run after variantenID is set, because the lookup query uses VariantenID.
			this.ErmittleArtikelDaten();
			// The area IDs are passed, and ErmittleBezeichnung returns the name of the store
			// owning each area.
			this.ausgangsLOBezeichnung = this.ErmittleBezeichnung(this.ausgangsLOBereichID);
			this.zielLOBezeichnung = this.ErmittleBezeichnung(this.zielLOBereichID);
			this.seriennummer = leo.Serial;
			this.chargennummer = leo.Charge;
			this.zeichnungsnummer = leo.Zeichnungsnummer;
			// Both dates start as the same database server time; Umbuchen later replaces
			// dateEingang.
			this.dateAusgang = dbConn.GetDateTime();
			this.dateEingang = dateAusgang;
			// A positive transfer quantity marks the row as booked when it is created, for example
			// 5 gives true, while 0 leaves it false.
			if (this.umlagerungsmenge > 0) {
				this.gebucht = true;
			}
			this.Insert();
		}

		/// <summary>
		/// Takes the quantity explicitly, leaves umlagerungsmenge at 0 and the serial number empty,
		/// and copies the batch number only when chargen is true. zeichnungsnummer keeps its empty
		/// default.
		/// </summary>
		public InventurLagerbuchung(Inventur aktInventur,
									LagerModul.LagerEinzelobjekt leo,
									decimal menge,
									System.Collections.IList variante,
									bool chargen)
		{
			this.user = aktInventur.user;
			this.dbConn = user.Datenbankverbindung;
			this.aktInventur = aktInventur;

			this.variantenID = leo.VariantenID;
			this.ausgangsLagerOrtID = int.Parse(variante[2].ToString());
			this.ausgangsLOBereichID = int.Parse(variante[3].ToString());
			this.ausgangsLOPlatzID = int.Parse(variante[4].ToString());
			this.zielLagerOrtID = int.Parse(variante[5].ToString());
			this.zielLOBereichID = int.Parse(variante[6].ToString());
			this.zielLOPlatzID = int.Parse(variante[7].ToString());
			this.kommentar = "";
			this.menge = menge;
			this.leoID = leo.ID;
			this.ErmittleArtikelDaten();
			this.ausgangsLOBezeichnung = this.ErmittleBezeichnung(this.ausgangsLOBereichID);
			this.zielLOBezeichnung = this.ErmittleBezeichnung(this.zielLOBereichID);
			this.seriennummer = "";
			if (chargen) {
				this.chargennummer = leo.Charge;
			} else {
				this.chargennummer = "";
			}
			this.dateAusgang = dbConn.GetDateTime();
			this.dateEingang = this.dateAusgang;
			this.Insert();
		}

		/// <summary>
		/// Here the variant ID comes from index 0 of the row. No stock object is linked, so leoID
		/// stays 0 and the quantity is 0.
		/// </summary>
		public InventurLagerbuchung(Inventur aktInventur,
									System.Collections.IList variante)
		{
			this.user = aktInventur.user;
			this.dbConn = user.Datenbankverbindung;
			this.aktInventur = aktInventur;
			this.variantenID = int.Parse(variante[0].ToString());
			this.ausgangsLagerOrtID = int.Parse(variante[2].ToString());
			this.ausgangsLOBereichID = int.Parse(variante[3].ToString());
			this.ausgangsLOPlatzID = int.Parse(variante[4].ToString());
			this.zielLagerOrtID = int.Parse(variante[5].ToString());
			this.zielLOBereichID = int.Parse(variante[6].ToString());
			this.zielLOPlatzID = int.Parse(variante[7].ToString());
			this.kommentar = "";
			this.menge = 0;
			this.ErmittleArtikelDaten();
			this.ausgangsLOBezeichnung = this.ErmittleBezeichnung(this.ausgangsLOBereichID);
			this.zielLOBezeichnung = this.ErmittleBezeichnung(this.zielLOBereichID);
			this.seriennummer = "";
			this.chargennummer = "";
			this.zeichnungsnummer = "";
			this.dateAusgang = dbConn.GetDateTime();
			this.dateEingang = this.dateAusgang;
			this.Insert();
		}

		/// <summary>
		/// Any failure inside, including the missing-row exception, ends up as the single "error
		/// loading" exception carrying the ID. The row's InventurID is not read back.
		/// </summary>
		private void Laden(int InventurLagerbuchungID)
		{
			try {
				using (IDataReaderEx reader = this.dbConn.getResultReaderEx("select * from InventurLagerbuchung where InventurLagerbuchungID =" + InventurLagerbuchungID)) {
					if (!reader.Read()) {
						throw new ApplicationException(Sprachtools.Translate("Die Daten der InventurLagerbuchung #{0} konnten nicht gelesen werden!", new object[] { InventurLagerbuchungID }));
					}
					this.inventurLagerbuchungID = reader.GetInt32("InventurLagerbuchungID");
					this.variantenID = reader.GetInt32("VariantenID");
					this.ausgangsLagerOrtID = reader.GetInt32("AusgangsLagerOrtID");
					this.ausgangsLOBereichID = reader.GetInt32("AusgangsLOBereichID");
					this.ausgangsLOPlatzID = reader.GetInt32("AusgangsLOPlatzID");
					this.zielLagerOrtID = reader.GetInt32("ZielLagerOrtID");
					this.zielLOBereichID = reader.GetInt32("ZielLOBereichID");
					this.zielLOPlatzID = reader.GetInt32("ZielLOPlatzID");
					this.kommentar = reader.GetString("aKommentar");
					this.menge = reader.GetDecimal("fpMenge");
					this.varBezeichnung = reader.GetString("aVariantenBezeichnung");
					this.varNummer = reader.GetString("aVariantenNummer");
					this.ausgangsLOBezeichnung = reader.GetString("aAusgangsLagerBezeichnung");
					this.seriennummer = reader.GetString("aSeriennummer");
					this.chargennummer = reader.GetString("aChargennummer");
					this.zeichnungsnummer = reader.GetString("aZeichnungsnummer");
					this.zielLOBezeichnung = reader.GetString("aZielLagerBezeichnung");
					this.dateAusgang = reader.GetDateTime("dateAusgang");
					this.dateEingang = reader.GetDateTime("dateEingang");
					// Read through the null-tolerant accessor because the column can be empty for
					// rows without a stock object.
					this.leoID = reader.GetNullsafeInt("leoID");
					this.gebucht = reader.GetBoolean("bGebucht");
					this.umlagerungsmenge = reader.GetDecimal("fpUmlagerungsmenge");
				}
			} catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventurvariante #{0} aufgetreten", new object[] { InventurLagerbuchungID }));
			}
		}

		/// <summary>
		/// Writes every field in its own transaction and stores the generated key. On any error the
		/// transaction is rolled back and the exception passed on, so no half-written row remains.
		/// </summary>
		private void Insert()
		{
			try {
				dbConn.BeginTransaction();
				this.inventurLagerbuchungID = (int)dbConn.InsertValues_ID("InventurLagerbuchung",
					new Parameter("InventurID", aktInventur.InventurID),
					new Parameter("VariantenID", this.variantenID),
					new Parameter("AusgangsLagerOrtID", this.ausgangsLagerOrtID),
					new Parameter("AusgangsLOBereichID", this.ausgangsLOBereichID),
					new Parameter("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
					new Parameter("ZielLagerOrtID", this.zielLagerOrtID),
					new Parameter("ZielLOBereichID", this.zielLOBereichID),
					new Parameter("ZielLOPlatzID", this.zielLOPlatzID),
					new Parameter("aVariantenBezeichnung", this.varBezeichnung),
					new Parameter("aVariantenNummer", this.varNummer),
					new Parameter("aKommentar", this.kommentar),
					new Parameter("aAusgangsLagerBezeichnung", this.ausgangsLOBezeichnung),
					new Parameter("aZielLagerBezeichnung", this.zielLOBezeichnung),
					new Parameter("aSeriennummer", this.seriennummer),
					new Parameter("aChargennummer", this.chargennummer),
					new Parameter("aZeichnungsnummer", this.zeichnungsnummer),
					new Parameter("fpMenge", DB_Connection.DecimalToDBDecimal(this.menge)),
					new Parameter("fpUmlagerungsmenge", DB_Connection.DecimalToDBDecimal(this.umlagerungsmenge)),
					new Parameter("dateAusgang", DB_Connection.DateTimeToDBString(this.dateAusgang)),
					new Parameter("dateEingang", DB_Connection.DateTimeToDBString(this.dateEingang)),
					new Parameter("leoID", this.leoID),
					new Parameter("bGebucht", this.gebucht));
				dbConn.Commit();
			} catch (Exception ex) {
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Updates only the receipt date, the booked flag and the transfer quantity of the row. All
		/// other columns keep their values from creation, even if the object has changed since.
		/// </summary>
		public void Save()
		{
			try {
				dbConn.BeginTransaction();
				this.dbConn.UpdateValues("InventurLagerbuchung",
							"InventurLagerbuchungID=" + this.inventurLagerbuchungID,
							new Parameter("dateEingang", DB_Connection.DateTimeToDBString(this.dateEingang)),
							new Parameter("bGebucht", this.gebucht),
							new Parameter("fpUmlagerungsmenge", this.umlagerungsmenge));
				dbConn.Commit();
			} catch (Exception ex) {
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Copies the variant's description and article number into the row, so the record keeps
		/// them as they were at creation time. A missing variant, or any read error, gives the same
		/// exception.
		/// </summary>
		private void ErmittleArtikelDaten()
		{
			try {
				using (IDataReaderEx reader = dbConn.getResultReaderEx("select aBez,aArtikelNummer from Varianten where VariantenID='" + this.VariantenID + "'")) {
					if (!reader.Read()) {
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus der Variante#'{0}' aufgetreten.", new object[] { VariantenID }));
					}
					this.varBezeichnung = reader.GetString("aBez");
					this.varNummer = reader.GetString("aArtikelNummer");
				}
			} catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus der Variante#'{0}' aufgetreten.", new object[] { VariantenID }));
			}
		}

		/// <summary>
		/// The parameter is an area ID; the name returned is that of the store the area belongs to,
		/// not of the area itself.
		/// </summary>
		private string ErmittleBezeichnung(int lagerID)
		{
			LagerModul.LagerBereich tmpLB = LagerModul.LagerManager.GetLagerBereich(lagerID);
			return tmpLB.Lager.Bezeichnung;
		}

		/// <summary>
		/// Moves stock only when a stock object is linked; the receipt time is refreshed and saved
		/// in either case.
		/// </summary>
		public void Umbuchen(Inventur aktInventur)
		{
			if (this.leoID != 0) {
				UmbuchenLEO(this.leoID, aktInventur);
			}
			// Database server time, which keeps it comparable with dateAusgang.
			this.dateEingang = dbConn.GetDateTime();
			if (this.Menge == menge) {
				this.gebucht = true;
			}
			this.Save();
		}

		/// <summary>
		/// The passed inventory replaces aktInventur so that its movement object is used for this
		/// booking. When no inventory is given, the booking runs without one.
		/// </summary>
		private void UmbuchenLEO(int leoID, Inventur aktInventur)
		{
			this.aktInventur = aktInventur;

			// Resolves the article and both places from the IDs stored on this row, and re-reads
			// the stock object by its ID.
			WaWi.Artikel.Artikelstamm.Artikel myArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.VariantenID);
			LagerModul.LagerPlatz AusgangsLagerOrt = LagerModul.LagerManager.GetLagerPlatz(ausgangsLOPlatzID);
			LagerModul.LagerEinzelobjekt myLEO = new LagerModul.LagerEinzelobjekt(leoID);
			string Serial = myLEO.Serial;
			string Charge = myLEO.Charge;
			string Zeichnungsnummer = myLEO.Zeichnungsnummer;
			
			LagerModul.Bewegungsobjekt myBO = null;
			if (this.aktInventur != null) {
				myBO = this.aktInventur.GetBewegungsObjekt();
			}
			LagerModul.LagerPlatz ZielLagerOrt = LagerModul.LagerManager.GetLagerPlatz(zielLOPlatzID);
			decimal residualMenge;
			// Books the transfer of umlagerungsmenge as an inventory item with normal option on
			// stock type. The remaining quantity reported through residualMenge is not used
			// afterwards.
			LagerModul.Lagerverwaltung.Aus_Um_lagern(myArtikel,
													 AusgangsLagerOrt,
													 ZielLagerOrt,
													 myLEO,
													 null,
													 (BelegeModul.PositionsTyp.Inventur),
													 myBO,
													 umlagerungsmenge,
													 null,
													 LagerModul.Option.Normal,
													 out residualMenge,
													 LagerModul.LEOTyp.Bestand);
		}

		public int VariantenID
		{
			get { return this.variantenID; }
		}

		public int AusgangsLagerOrtID
		{
			get { return this.ausgangsLagerOrtID; }
		}

		public int AusgangsLOBereichID
		{
			get { return this.ausgangsLOBereichID; }
		}

		public int AusgangsLOPlatzID
		{
			get { return this.ausgangsLOPlatzID; }
		}

		public int ZielLagerOrtID
		{
			get { return this.zielLagerOrtID; }
		}

		public int ZielLOBereichID
		{
			get { return this.zielLOBereichID; }
		}

		public int ZielLOPlatzID
		{
			get { return this.zielLOPlatzID; }
		}

		public string Kommentar
		{
			get { return this.kommentar; }
		}

		public decimal Menge
		{
			get { return this.menge; }
		}

		public string VarBezeichnung
		{
			get { return this.varBezeichnung; }
		}

		public string VarNummer
		{
			get { return this.varNummer; }
		}

		public string AusgangsLOBezeichnung
		{
			get { return this.ausgangsLOBezeichnung; }
		}

		public string ZielLOBezeichnung
		{
			get { return this.zielLOBezeichnung; }
		}

		public string Seriennummer
		{
			get { return this.seriennummer; }
		}

		public string Chargennummer
		{
			get { return this.chargennummer; }
		}

		public string Zeichnungsnummer
		{
			get { return this.zeichnungsnummer; }
		}

		public DateTime DateAusgang
		{
			get { return this.dateAusgang; }
		}

		public DateTime DateEingang
		{
			get { return this.dateEingang; }
		}

		/// <summary>
		/// Settable from outside; the change reaches the database only when Save is called.
		/// </summary>
		public bool Gebucht
		{
			get { return this.gebucht; }
			set { this.gebucht = value; }
		}

		/// <summary>
		/// Settable from outside so that callers can fix the quantity before Umbuchen, which moves
		/// exactly this amount; it is persisted by Save.
		/// </summary>
		public decimal Umlagerungsmenge
		{
			get { return this.umlagerungsmenge; }
			set { this.umlagerungsmenge = value; }
		}
	}
}
