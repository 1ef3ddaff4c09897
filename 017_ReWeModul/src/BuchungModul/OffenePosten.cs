/*
 * Models one open item (a row of offene_posten) tied to a booking and a partner account, covering
 * its amounts, due dates, discounts, dunning and payment data. An item is either built from a
 * booking and account in memory and then inserted by OPVerbuchen, or loaded by ID through Load.
 * Changes go through the DataRowLocker: QueryEditmode locks and reloads the row, Save writes the
 * editable columns back and updates the partner's last dunning level, and LeaveEditmode releases
 * the lock. Helper methods work out discount amounts and due dates from payment terms, convert
 * amounts between currencies with the stored rate, and bulk-set the discount deduction for all of
 * a customer's items.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary.Globalization;
using Stammdaten;
using GeschäftspartnerModul;
using WindowsControlLibrary.BankenControls.KontenControls;
using WährungsModul;
using FiBuModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Buchung.Data;
using WaWi.Geschäftspartner;


namespace BuchungModul
{
	public partial class OffenePosten : ILockableDatensatz
	{
		#region Variablen

		/// <summary>
		/// Supplies the database connection and is passed on to the payment terms, booking and
		/// row-locker objects created here.
		/// </summary>
		private Benutzerverwaltung.User user = null;
		private DB_Connection dbConn = null;

		/// <summary>
		/// Created only once the row has an ID, in the ID constructor or in OPVerbuchen. Save,
		/// QueryEditmode, LeaveEditmode and Editiermodus all dereference it, so an object built
		/// from a booking must be inserted before any of them is used.
		/// </summary>
		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Set only by SetModified and the Modified setter; cleared by Save and Reject.
		/// </summary>
		private bool modified = false;

		/// <summary>
		/// Stays at its default until OPVerbuchen stores the generated key when the object is built
		/// from a booking.
		/// </summary>
		private int opID;
		private ZahlungsArt zahlungsArt = null;
		private KontoArt kontoArt = null;
		private int buchungID;
		private ZephirDate belegDatum = null;
		private ZephirDate datumAusgleich = null;
		private ZephirDate datumErzeugt = null;
		private string belegNr1 = null;
		private string belegNr2 = null;
		private OPTyp opTyp = null;
		private OPStatus opStatus;
		private IKontoInterface konto = null;	
		private Standardbuchung aktBuchung = null;
		private Zahlungsbedingung aktZahlungsbedingung = null;
		private ZephirDate datumMitSkonto1 = null;
		private ZephirDate datumMitSkonto2 = null;
		private ZephirDate datumOhneSkonto = null;
		private int sachKontoID;
		/// <summary>
		/// The turnover fields hold the original debit and credit amounts. The remaining-amount
		/// fields start as copies in OPVerbuchen and are the ones Save writes back.
		/// </summary>
		private decimal umsatzSoll = 0;
		private decimal umsatzHaben = 0;
		private decimal restbetragSoll = 0;
		private decimal restbetragHaben = 0;
		private decimal skontoBetrag1 = 0;
		private decimal skontoBetrag2 = 0;
		private int mahnStufe = 0;
		private bool mahnen;
		private bool mahnVorschlag;
		private bool stunden;
		private decimal zinsen = 0;
		private ZephirDate datumNeuFällig = null;
		private ZephirDate datumLtzMahn = null;
		private int kundenID;
		private Geschäftspartner aktGeschäftspartner = null;

		/// <summary>
		/// A value of -1 means no bank account; the object itself is resolved lazily by the
		/// Bankverbindung property.
		/// </summary>
		private int bankverbindungID = -1;
		private Bankverbindung bankverbindung = null;

		private bool zusammenfassen;
		private bool zahlungGesperrt;

		private bool zvEinzel;
		private bool zvSammel;
		private decimal skontoAbzug = 0;
		private decimal zahlungsBetrag = 0;

		private string verwZweck1;
		private string verwZweck2;
		private string verwZweck3;
		private string verwZweck4;

		private AuslandsZV auslandsZV = null;

		private Währung währung;
		private int währungID;
		/// <summary>
		/// Exchange rate used by WertAnzeigen and WertEingeben to convert amounts to and from the
		/// client currency.
		/// </summary>
		private decimal kurs = 0;
		private decimal kursGuV = 0;
		private decimal zahlungskurs = 0;


		#endregion

		#region Konstruktoren

		/// <summary>
		/// Builds an item in memory only; nothing is written until OPVerbuchen. The ledger account
		/// is the receivables account for a customer account and the liabilities account for any
		/// other account type.
		/// </summary>
		public OffenePosten(Benutzerverwaltung.User user, Standardbuchung AktBuchung, IKontoInterface Konto)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.aktBuchung = AktBuchung;
			this.buchungID = aktBuchung.ID;
			this.konto = Konto;
			this.kundenID = Konto.KundenID;
			
			
			this.kontoArt = Konto.KontoArt;

			// Assigned through the property so that währungID is kept in step with the currency
			// object.
			this.Währung = aktBuchung.Währung; 
			this.kurs = aktBuchung.Kurs;

			this.DatumBeleg = new ZephirDate(aktBuchung.Belegdatum);


			if (Konto.KontoArt == KontoArt.Kunde)
			{
				sachKontoID = FiBuParameter.GetFibuParameter().Forderungenkonto.ID;
			}
			else
			{
				sachKontoID = FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto.ID; 
			}				
			
			this.belegNr1 = aktBuchung.Belegnummer1;
			this.belegNr2 = aktBuchung.Belegnummer2;


			this.opStatus = OPStatus.offen;
			// Besides the type, this may also set mahnen to true.
			this.OPTypSetzen(aktBuchung.KontoSoll, aktBuchung.KontoHaben, aktBuchung.Herkunft); 
			// The creation date comes from the database server, not the local clock.
			this.datumErzeugt = new ZephirDate(dbConn.GetDate());

			// When the booking has no payment method, Konto must be a PersonKonto, or the cast
			// throws InvalidCastException.
			this.ZahlungsArt = (aktBuchung.ZahlungsArt != null? aktBuchung.ZahlungsArt : ((PersonKonto)Konto).ZahlungsArt);

			this.Zahlungsbedingung = (aktBuchung.Zahlungsbedingung != null? aktBuchung.Zahlungsbedingung : Konto.Zahlungsbedingung);

			this.TageBerechnen(Zahlungsbedingung, DatumBeleg.Date); 
		}

		/// <summary>
		/// Load throws ApplicationException when no row has this ID.
		/// </summary>
		public OffenePosten(Benutzerverwaltung.User user, int opID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.opID = opID;
			Load();
			// The locker needs the ID; it is made once here, so the reload in QueryEditmode keeps
			// the edit mode it has just entered.
			rowVersionInfo = CreateRowVersionInfo();
		}
		#endregion

		#region Properties

		public int ID
		{
			get { return opID; }
		}

		public ZahlungsArt ZahlungsArt
		{
			get {return this.zahlungsArt;}
			set {this.zahlungsArt = value;}
		}

		/// <summary>
		/// Resolved once and then cached. A periodic booking uses its recurring terms ID when valid
		/// and the standard terms otherwise. Any other booking uses the partner's terms, falling
		/// back to the standard terms when the partner has none.
		/// </summary>
		public Zahlungsbedingung Zahlungsbedingung
		{
			get 
			{
				if (aktZahlungsbedingung == null)
				{
                    if(AktBuchung.PeriodischVerbuchen)
                    {
                        aktZahlungsbedingung = DatensatzToolkit.IsValidID(AktBuchung.WiederkehrendeZBEDID) ? new Zahlungsbedingung(user, aktBuchung.WiederkehrendeZBEDID) : Zahlungsbedingung.GetStandardZBedingung(user);
                    }
                    else if (Geschäftspartner.Zahlungsbedingung == null)
                    {
                        aktZahlungsbedingung = Zahlungsbedingung.GetStandardZBedingung(user);
                    }
                    else
                    {
                        aktZahlungsbedingung = Geschäftspartner.Zahlungsbedingung;
                    }               
				}
				return aktZahlungsbedingung;
			}
			set 
			{
				aktZahlungsbedingung = value;
			}
		}

        /// <summary>
        /// Positive means an open credit balance. For example, Soll 0 and Haben 119.00 give 119.00.
        /// Setting -50 stores Soll 50 and Haben 0, and setting 0 stores zero on both sides through
        /// the else branch.
        /// </summary>
        public decimal Restbetrag
        {
            get {
                return restbetragHaben - restbetragSoll;
            }
            set {
                if (value > 0)
                {
                    restbetragHaben = Math.Abs(value);
                    restbetragSoll = 0.00m;
                }
                else
                {
                    restbetragHaben = 0.00m;
                    restbetragSoll = Math.Abs(value);
                }
            }
        }

        /// <summary>
        /// Created from kundenID on first access and reused afterwards.
        /// </summary>
        public Geschäftspartner Geschäftspartner
		{
			get
			{
				if (this.aktGeschäftspartner == null) 
				{
					this.aktGeschäftspartner = Geschäftspartner.CreateGeschäftspartner(kundenID); 
				}
				return this.aktGeschäftspartner; 
			}
		}

		/// <summary>
		/// Searches the partner's bank accounts for the stored ID. The loop does not stop early, so
		/// the last match wins. If nothing matches, the search runs again on the next get. The
		/// setter keeps bankverbindungID in step, with -1 for null.
		/// </summary>
		public Bankverbindung Bankverbindung
		{
			get
			{
				if (bankverbindung == null && DatensatzToolkit.IsValidID(bankverbindungID) && Geschäftspartner.Bankverbindungen != null)
				{
					foreach (Bankverbindung bv in Geschäftspartner.Bankverbindungen) if (bv.ID == bankverbindungID) bankverbindung = bv;
				}
				
					return this.bankverbindung;
			}
            set
            {
                bankverbindung = value;
                bankverbindungID = bankverbindung != null ? bankverbindung.BankverbindungID : -1;
            }
		}

		/// <summary>
		/// Loaded from BuchungID only when no booking was passed in and the ID is valid.
		/// </summary>
		public Standardbuchung AktBuchung
		{
			get
			{
				if (aktBuchung == null && DatensatzToolkit.IsValidID(this.BuchungID))
				{
					aktBuchung = new Standardbuchung(user, this.BuchungID);
				}
				return aktBuchung;
			}
		}

		/// <summary>
		/// Queries the database on every access; the text is not cached.
		/// </summary>
		public String BuchungText
		{
			get
			{
				return dbConn.gettext("select aBuchungText from Buchung where BuchungID=" + BuchungID); 
			}
		}

		public String KontoNr
		{
			// Joins the account type's label and the partner's account number with no separator.
			get { return Geschäftspartner.KontoArt.Bezeichnung + this.Geschäftspartner.KontoNr; }
		}

		public decimal KursGuV
		{
			get {return this.kursGuV; }
			set {this.kursGuV = value; }
		}

		public decimal Kurs
		{
			get {return this.kurs; }
			set {this.kurs = value; }
		}

		public decimal Zahlungskurs
		{
			get {return this.zahlungskurs; }
			set {this.zahlungskurs = value; }
		}

		/// <summary>
		/// Looked up by ID on first access. After Load changes währungID, an already cached
		/// currency object is kept.
		/// </summary>
		public Währung Währung
		{
			get 
			{				
				if (DatensatzToolkit.IsValidID(this.währungID) && this.währung == null)
				{
					this.währung = Währung.GetByID(this.währungID);
				}
				return this.währung;				
			}
			set 
			{
				this.währungID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				this.währung = value;
			}
		}

		/// <summary>
		/// With no stored document date, each call builds a new object holding today's date from
		/// the current user's connection. Save and OPVerbuchen then persist that date.
		/// </summary>
		public ZephirDate DatumBeleg
		{
			get
			{
				if (this.belegDatum == null) 
				{ 
					return new ZephirDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date); 
				}
				return this.belegDatum; 
			}
			set { this.belegDatum = value; }		
		}

		/// <summary>
		/// Built from the current ID on first access, so the item must already be loaded or
		/// inserted.
		/// </summary>
		public AuslandsZV AuslandsZV
		{
			get
			{				
				if (auslandsZV == null) { auslandsZV = new AuslandsZV(this.ID); }
				return auslandsZV; 
			}
		}

		public int BuchungID
		{
			get { return buchungID; }
		}

		public ZephirDate DatumAusgleich
		{
			get { return datumAusgleich; }
		}

		public ZephirDate DatumErzeugt
		{
			get { return datumErzeugt; }
		}

		/// <summary>
		/// For a supplier with a non-empty second document number, that number is used; otherwise
		/// BelegNr1 is returned.
		/// </summary>
		public string BelegnummerFürVerwendungszweck
		{
			get 
			{				
				if ((this.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant && this.BelegNr2 != null && this.BelegNr2.Length > 0)) 
				{
					return this.BelegNr2;
				}
				return this.BelegNr1; 
			}
		}

		public string BelegNr1
		{
			get { return this.belegNr1; }
			set { this.belegNr1 = value; }
		}

        public string BelegNr2
        {
			get { return this.belegNr2; }
			set { this.belegNr2 = value; }
		}

        public OPTyp OffenerPostenTyp
		{
			get { return this.opTyp; }
			set { this.opTyp = value; }
		}

        public OPStatus OPStatus
		{
			get { return this.opStatus; }
			set { this.opStatus = value; }
		}

		public ZephirDate DatumMitSkonto1
		{
			get { return this.datumMitSkonto1; }
			set { this.datumMitSkonto1 = value; }
		}

		public ZephirDate DatumMitSkonto2
		{
			get { return this.datumMitSkonto2; }
			set { this.datumMitSkonto2 = value; }
		}

		public ZephirDate DatumOhneSkonto
		{
			get { return this.datumOhneSkonto; }
			set { this.datumOhneSkonto = value; }
		}

		public int SachKontoID
		{
			get { return this.sachKontoID; }
		}

		public decimal UmsatzSoll
		{
			get { return this.umsatzSoll; }
			set { this.umsatzSoll = value; }
		}

		public decimal UmsatzHaben
		{
			get { return this.umsatzHaben; }
			set { this.umsatzHaben = value; }
		}

		public decimal SkontoBetrag1
		{
			get { return this.skontoBetrag1; }
			set { this.skontoBetrag1 = value; }
		}

		public decimal SkontoBetrag2
		{
			get { return this.skontoBetrag2; }
			set { this.skontoBetrag2 = value; }
		}

		public decimal SkontoAbzug
		{
			get { return this.skontoAbzug; }
			set { this.skontoAbzug = value; }
		}

		public decimal ZahlungsBetrag
		{
			get { return this.zahlungsBetrag; }
			set { this.zahlungsBetrag = value; }
		}
		
		public int MahnStufe
		{
			get { return this.mahnStufe; }
			set { this.mahnStufe = value; }
		}
		
		public bool Mahnen
		{
			get { return this.mahnen; }
			set { this.mahnen = value; }
		}

		public bool MahnVorschlag
		{
			get { return this.mahnVorschlag; }
			set { this.mahnVorschlag = value; }
		}

		public bool Stunden
		{
			get { return this.stunden; }
			set { this.stunden = value; }
		}
		
		public decimal Zinsen
		{
			get { return this.zinsen; }
			set { this.zinsen = value; }
		}
		
		public ZephirDate DatumNeuFällig
		{
			get { return this.datumNeuFällig; }
			set { this.datumNeuFällig = value; }
		}
		
		public ZephirDate DatumLtzMahn
		{
			get { return this.datumLtzMahn; }
			set { this.datumLtzMahn = value; }
		}


		public string VerwZweck1
		{
			get { return this.verwZweck1; }
			set { this.verwZweck1 = value; }
		}

		public string VerwZweck2
		{
			get { return this.verwZweck2; }
			set { this.verwZweck2 = value; }
		}

		public string VerwZweck3
		{
			get { return this.verwZweck3; }
			set { this.verwZweck3 = value; }
		}

		public string VerwZweck4
		{
			get { return this.verwZweck4; }
			set { this.verwZweck4 = value; }
		}

		public bool Zusammenfassen
		{
			get { return this.zusammenfassen; }
			set { this.zusammenfassen = value; }
		}

		public bool ZahlungGesperrt
		{
			get { return this.zahlungGesperrt; }
			set { this.zahlungGesperrt = value; }
		}
		
		public bool ZVEinzel
		{
			get { return this.zvEinzel; }
			set { this.zvEinzel = value; }
		}
		
		public bool ZVSammel
		{
			get { return this.zvSammel; }
			set { this.zvSammel = value; }
		}

		/// <summary>
		/// Counts the payment assignments in opzahlungzuordnung on every call.
		/// </summary>
		public int Anzahl_ZahlungsZuordnungen
		{
			get
			{
				return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM opzahlungzuordnung WHERE OPID=" + this.ID));
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Overwrites every column-backed field from the row. The cached booking, partner, bank
		/// account and currency objects are not cleared, so they keep what was resolved before the
		/// reload.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx rec = dbConn.getResultReaderEx("SELECT * FROM offene_posten WHERE OPID=" + ID))
			{

				// A missing row is reported as a translated ApplicationException, not as an empty
				// object.
				if (!rec.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));

				this.buchungID = rec.GetNullsafeInt("BuchungID");
				this.kundenID = rec.GetNullsafeInt("KundenID");
				this.belegNr1 = rec.GetString("aBelegNr1");
				this.belegNr2 = rec.GetString("aBelegNr2");
				this.datumErzeugt = rec.GetZephirDate("dateErzeugt");
				this.datumAusgleich = rec.GetZephirDate("dateAusgleich");
				this.datumMitSkonto1 = rec.GetZephirDate("dateFaelligMitSK1");
				this.datumMitSkonto2 = rec.GetZephirDate("dateFaelligMitSK2");
				this.datumOhneSkonto = rec.GetZephirDate("dateFaelligOhneSK");
				this.datumNeuFällig = rec.GetZephirDate("dateNeuFaellig");
				this.datumLtzMahn = rec.GetZephirDate("dateLtzMahn");

				this.belegDatum = rec.GetZephirDate("dateBelegDatum");
			
				this.kontoArt = KontoArt.GetByID(rec.GetInt32("eKontoArt"));

				this.mahnStufe = rec.GetInt32("MahnStufe");
			
				this.opTyp = OPTyp.GetByID(rec.GetInt32("eOPTyp"));
				this.opStatus = (OPStatus)rec.GetInt32("eStatus");
				this.sachKontoID = rec.GetNullsafeInt("SachKontoID");

				this.skontoBetrag1 = rec.GetDecimal("fpSkontoBetrag1");
				this.skontoBetrag2 = rec.GetDecimal("fpSkontoBetrag2");			
				this.umsatzHaben = rec.GetDecimal("fpUmsatzHaben");
				this.umsatzSoll = rec.GetDecimal("fpUmsatzSoll");
				this.restbetragHaben = rec.GetDecimal("fpRestbetragHaben");
				this.restbetragSoll = rec.GetDecimal("fpRestbetragSoll");         
				this.zinsen = rec.GetDecimal("fpZinsen"); 
		
				this.mahnen = rec.GetBoolean("bMahnStatus");
				this.mahnVorschlag = rec.GetBoolean("bMahnVorschlag");
				this.stunden = rec.GetBoolean("bStunden");
				this.zahlungsArt = ZahlungsArt.GetByID(rec.GetInt32("eZahlungsart")); 
				this.zusammenfassen = rec.GetBoolean("bZusammenfassen");
				// Uses the property setter, which has the same effect as assigning the field.
				this.ZahlungGesperrt = rec.GetBoolean("bZahlungGesperrt");
				this.zvEinzel = rec.GetBoolean("bZVEinzel");
				this.zvSammel = rec.GetBoolean("bZVSammel");

				this.skontoAbzug = rec.GetDecimal("fpSkontoAbzug");
				this.zahlungsBetrag = rec.GetDecimal("fpZahlungsBetrag");
			
				this.bankverbindungID = rec.GetNullsafeInt("BankverbindungID");

				this.verwZweck1 = rec.GetString("aVerwZweck1");
				this.verwZweck2 = rec.GetString("aVerwZweck2");
				this.verwZweck3 = rec.GetString("aVerwZweck3");
				this.verwZweck4 = rec.GetString("aVerwZweck4");

				this.kurs = rec.GetDecimal("fpKurs");
				this.zahlungskurs = rec.GetDecimal("fpZahlungsKurs");

				this.währungID = rec.GetInt32("waehrungID");
			}
		}

        /// <summary>
        /// QueryEditmode reloads the row first, so unsaved values on this object are replaced by
        /// the stored ones. Only the status, settlement date, payment block and remaining amounts
        /// are then changed before saving.
        /// </summary>
        public void OPAusbuchen(ZephirDate date)
        {            
            try
            {
                this.QueryEditmode();
                this.opStatus = OPStatus.ausgeglichen;                              
                this.datumAusgleich = date;
                this.zahlungGesperrt = true;
                this.restbetragSoll = 0;
                this.restbetragHaben = 0;
                this.Save();
                this.LeaveEditmode();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.LeaveEditmode();
            }
        }

		/// <summary>
		/// Inserts a new row and takes over its generated key. The remaining amounts start equal to
		/// the turnover amounts, the status is always inserted as offen, and both discount amounts
		/// are rounded. Columns not listed here, such as interest or bank account, are left to the
		/// database. Only after this call can the item be saved or locked.
		/// </summary>
		public void OPVerbuchen()
		{		
			this.restbetragSoll = this.UmsatzSoll;
			this.restbetragHaben = this.UmsatzHaben;

			this.opID = dbConn.InsertValues_ID
				("Offene_Posten",
				new Parameter("BuchungID", this.BuchungID),
				new Parameter("KundenID", konto.KundenID),
				new Parameter("SachKontoID", this.SachKontoID),
				new Parameter("eZahlungsart", this.ZahlungsArt),
				new Parameter("EOPTYP", this.OffenerPostenTyp),
				new Parameter("fpUmsatzSoll", this.UmsatzSoll),
				new Parameter("fpUmsatzHaben", this.UmsatzHaben),
				new Parameter("fpRestbetragSoll", this.UmsatzSoll),
				new Parameter("fpRestbetragHaben", this.UmsatzHaben),
				new Parameter("eKontoArt", this.konto.KontoArt),				
				new Parameter("dateErzeugt", this.DatumErzeugt),
				new Parameter("dateFaelligmitSK1", this.DatumMitSkonto1),
				new Parameter("dateFaelligmitSK2", this.DatumMitSkonto2),
				new Parameter("dateFaelligohneSK", this.DatumOhneSkonto),
				new Parameter("aBelegNr1", this.BelegNr1),
				new Parameter("aBelegNr2", this.BelegNr2),
				new Parameter("fpSkontoBetrag1", FMath.Round(this.SkontoBetrag1)),
				new Parameter("fpSkontoBetrag2", FMath.Round(this.SkontoBetrag2)),
				new Parameter("dateBelegdatum", this.DatumBeleg),
				new Parameter("bMahnstatus", this.Mahnen),
				new Parameter("eStatus",OPStatus.offen),
				new Parameter("fpKurs",this.Kurs),
				new Parameter("waehrungID",this.Währung));

			// Creates the locker now that opID is known, which makes Save and the edit-mode
			// methods usable.
			this.rowVersionInfo = CreateRowVersionInfo(); 
		}

		/// <summary>
		/// Computes the two discount amounts from the current Restbetrag and the terms' two rates,
		/// taking the absolute value so both are positive whatever side the balance is on. Without
		/// the booking's discount flag, both are zero. Nothing is saved here.
		/// </summary>
		public void SkontoAusrechnen()
		{        
			if(AktBuchung.SkontoEin)
			{
				decimal umsatz = Restbetrag; 
			
				skontoBetrag1 = Math.Abs(umsatz - FMath.ProzentAbschlagen(umsatz, this.Zahlungsbedingung.SkontoSatz));
				skontoBetrag2 = Math.Abs(umsatz - FMath.ProzentAbschlagen(umsatz, this.Zahlungsbedingung.SkontoSatz2));
			}
			else
			{
				skontoBetrag1 = 0;
				skontoBetrag2 = 0; 
			}
		}

		/// <summary>
		/// Each discount date is the document date plus that rate's discount days when the rate is
		/// positive, and otherwise the net due date. Example: document date D, SkontoTage 10 at
		/// rate 2, SkontoSatz2 0 and NettoTage 30 give D+10, D+30 and D+30.
		/// </summary>
		public void TageBerechnen(Zahlungsbedingung zahlungsbedingung, DateTime belegDatum)
		{           
			DatumMitSkonto1 = zahlungsbedingung.SkontoSatz > 0 ? new ZephirDate(belegDatum.Date.AddDays(zahlungsbedingung.SkontoTage)) : new ZephirDate(belegDatum.AddDays(zahlungsbedingung.NettoTage));
			DatumMitSkonto2 = zahlungsbedingung.SkontoSatz2 > 0 ? new ZephirDate(belegDatum.Date.AddDays(zahlungsbedingung.SkontoTage2)) : new ZephirDate(belegDatum.AddDays(zahlungsbedingung.NettoTage));
			DatumOhneSkonto = new ZephirDate(belegDatum.Date.AddDays(zahlungsbedingung.NettoTage));  
		}

		/// <summary>
		/// Works backwards from a given net due date using the days from the Zahlungsbedingung
		/// property. Example: due date F, NettoTage 30 and SkontoTage 10 give a first discount date
		/// of F-20. With zero discount days, a discount date equals F.
		/// </summary>
		public void SkontoDatumAbweichendFällig(Zahlungsbedingung aktZahlungsbedingung, DateTime FälligDatum)
		{
			DatumMitSkonto1 = Zahlungsbedingung.SkontoTage > 0 ? new ZephirDate(FälligDatum.AddDays(-Zahlungsbedingung.NettoTage + Zahlungsbedingung.SkontoTage)) : new ZephirDate(FälligDatum);
			DatumMitSkonto2 = Zahlungsbedingung.SkontoTage2 > 0 ? new ZephirDate(FälligDatum.AddDays(-Zahlungsbedingung.NettoTage + Zahlungsbedingung.SkontoTage2)) : new ZephirDate(FälligDatum);
			DatumOhneSkonto = new ZephirDate(FälligDatum);
		}
		
		/// <summary>
		/// At least one account must be non-null, since the first branch reads KontoHaben when
		/// KontoSoll is null. The checks run in order and the first match wins. For example, a
		/// customer debit with herkunft Rechnung gives Rechnung and turns dunning on.
		/// </summary>
		public void OPTypSetzen(IKontoInterface KontoSoll, IKontoInterface KontoHaben, Herkunft herkunft)
		{			
			// One-sided booking: a supplier on the credit side means Rechnung, while a supplier on
			// the debit side means Gutschrift.
			if (KontoSoll == null) 
			{
				if (KontoHaben.KontoArt == KontoArt.Lieferant) {opTyp = OPTyp.Rechnung;}
				else {opTyp = OPTyp.Gutschrift;}
				return;
			}
			if (KontoHaben == null) 
			{
				if (KontoSoll.KontoArt == KontoArt.Lieferant) {opTyp = OPTyp.Gutschrift;}
				else {opTyp = OPTyp.Rechnung;}
				return;
			}			
			if (KontoSoll.KontoArt == KontoArt.Kunde && 
				(KontoHaben.Funktion == KontoFunktion.Mehrwertst 
				|| herkunft == Herkunft.Bankbuch 
				|| herkunft == Herkunft.Kassabuch 
				|| herkunft == Herkunft.Rechnung ))
			{
				opTyp = OPTyp.Rechnung;
				mahnen = true;
				return;
			}
			// A customer on the credit side against VAT, or from an invoice, bank or cash origin,
			// is a credit note.
			if (KontoSoll.Funktion == KontoFunktion.Mehrwertst 
				|| herkunft == Herkunft.Rechnung 
				|| herkunft == Herkunft.Bankbuch 
				|| herkunft == Herkunft.Kassabuch) 
			{
				if (KontoHaben.KontoArt == KontoArt.Kunde) { opTyp = OPTyp.Gutschrift; return; } 
			}
			// This mirrors the customer case for suppliers, with input tax in place of VAT, and
			// also enables dunning.
			if (KontoSoll.KontoArt == KontoArt.Lieferant && 
				(KontoHaben.Funktion == KontoFunktion.Vorst 
				|| herkunft == Herkunft.Rechnung
				|| herkunft == Herkunft.Bankbuch 
				|| herkunft == Herkunft.Kassabuch))
			{
				opTyp = OPTyp.Gutschrift;
				mahnen = true; 
				return;
			}
			if (KontoSoll.Funktion == KontoFunktion.Vorst 
				|| herkunft == Herkunft.Rechnung
				|| herkunft == Herkunft.Bankbuch
				|| herkunft == Herkunft.Kassabuch)
			{
				if (KontoHaben.KontoArt == KontoArt.Lieferant) 
				{ 
					opTyp = OPTyp.Rechnung; 
					return;
				} 
			}
			// Anything not matched above is recorded as Umbuchung.
			if (KontoSoll.KontoArt == KontoArt.Sachkonto || KontoHaben.KontoArt == KontoArt.Sachkonto) {opTyp = OPTyp.Umbuchung;}
			else
			{
				opTyp = OPTyp.Umbuchung;
			}
		}
		
		/// <summary>
		/// Dependent rows are deleted before the item row. The last statement removes every open
		/// item of the given booking, not only this one.
		/// </summary>
		public void OPLöschen(Standardbuchung AktBuchung)
		{
			this.dbConn.nonquery("DELETE FROM opmeldedatensatz WHERE OPID=" + this.ID);
			this.dbConn.nonquery("DELETE FROM opauslandszv WHERE OPID=" + this.ID);
			this.dbConn.nonquery("DELETE FROM offene_posten WHERE BuchungID="+ AktBuchung.ID); 
		}

		/// <summary>
		/// Copies the booking's document numbers and date into the row. All three due dates are
		/// shifted back by the gap between this item's document date and the booking's. Example:
		/// item date D+5 and booking date D give a 5-day gap, so each due date moves 5 days
		/// earlier. This writes directly, without the locker, and needs all three due dates to be
		/// non-null.
		/// </summary>
		public void SpeichernKorrektur()
		{
			string belegNr1 = this.AktBuchung.Belegnummer1;
			string belegNr2 = this.AktBuchung.Belegnummer2;
			DateTime belegDatum = this.AktBuchung.Belegdatum; 
		
			DateTime belegDatumNeu = this.DatumBeleg.Date; 

			TimeSpan diff = belegDatumNeu.Subtract(belegDatum.Date);

			dbConn.UpdateValues
				("offene_posten", 
				"OPID=" + this.ID, 
				new Parameter("aBelegNr1", belegNr1), 
				new Parameter("aBelegNr2", belegNr2), 
				new Parameter("dateFaelligmitSK1", this.DatumMitSkonto1.Date.Subtract(diff)), 
				new Parameter("dateFaelligmitSK2", this.DatumMitSkonto2.Date.Subtract(diff)), 
				new Parameter("dateFaelligohneSK", this.DatumOhneSkonto.Date.Subtract(diff)), 
				new Parameter("dateBelegdatum", belegDatum));
		}

		#endregion

		#region Static

		/// <summary>
		/// Resets and then sets the discount deduction for each item of the customer with eStatus
		/// equal to 1 that is in neither an individual nor a collective payment run. It does
		/// nothing when either argument is null.
		/// </summary>
		public static void Skontoabzug(ZephirDate datum, IKontoInterface konto)
		{						
			if (datum == null || konto == null) { return; } 

			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;

			string filter = " WHERE eStatus=1 " +
				"AND bZVEinzel=0 " +
				"AND bZVSammel=0 " +
				"AND KundenID=" + konto.KundenID;
				
			db.nonquery("UPDATE offene_posten SET fpSkontoabzug=0" + filter);

			// The second rate applies while its date has not passed the given date.
			db.nonquery("UPDATE offene_posten SET fpSkontoabzug=fpSkontobetrag2" + filter + " " +
				"AND dateFaelligmitSK2>=" + DbTools.DateToDBValue(datum.Date));

			// Runs last so that the first rate overwrites the second wherever both dates are still
			// reached.
			db.nonquery("UPDATE offene_posten SET fpSkontoabzug=fpSkontobetrag1" + filter + " " +
				"AND dateFaelligmitSK1>=" + DbTools.DateToDBValue(datum.Date));						
		}

		#endregion

		#region  Wert umrechen

		/// <summary>
		/// Converts a stored amount for display by multiplying with the rate. Without a current
		/// booking form, it converts only when this item's currency differs from the client's. Note
		/// that istBuchungswährung is true when the item's currency differs from the booking's.
		/// </summary>
		public decimal WertAnzeigen(decimal wert)
		{            
            if (StandardbuchungFormular.AktuelleBuchung == null)
            {
                return WertAnzeigen(wert, 2, this.währungID != Benutzerverwaltung.User.Current.Mandant.WährungID);
            }

            int mandantWährungID = Benutzerverwaltung.User.Current.Mandant.WährungID;
		    Währung aktWährung = StandardbuchungFormular.AktuelleBuchung.Währung;
            bool istFremdwährung = this.währungID != mandantWährungID;
            bool istBuchungswährung = this.währungID != aktWährung.ID; 
            bool istBuchungsFremdwährung = mandantWährungID != aktWährung.ID;

            // Example: client currency A, booking and item both in B, kurs 0.9: 100 becomes 90.00.
            // An item in another currency than a foreign-currency booking is returned unchanged.
            if (istBuchungsFremdwährung)
            {                
                if (istBuchungswährung) {return wert; }
                return FMath.Round(wert * kurs, 2);
            }
            else if (istFremdwährung == false && istBuchungswährung == false && istBuchungsFremdwährung == false) {return wert; }
            else
            {
                if (istFremdwährung) { if (istBuchungswährung) { return wert; } }                
                return WertAnzeigen(wert, 2, istBuchungswährung);
            }
		}

		public decimal WertAnzeigen(decimal wert, int währungsNKS, bool istFremdwährung)
		{			
			// The decimal places are passed by the callers here, always as 2.
			if (istFremdwährung == false) { return wert; }
			else
			{
				return FMath.Round(wert * Kurs, währungsNKS);
			}
		}
		
		/// <summary>
		/// Inverse of WertAnzeigen, dividing by the rate on the same case split. Example: with kurs
		/// 0.9, an entered 90 becomes 100.00. A rate of zero throws DivideByZeroException on the
		/// dividing paths.
		/// </summary>
		public decimal WertEingeben(decimal wert)
		{
            if (StandardbuchungFormular.AktuelleBuchung == null)
            {
                return WertEingeben(wert, 2, this.währungID != Benutzerverwaltung.User.Current.Mandant.WährungID);
            }

			int mandantWährungID = Benutzerverwaltung.User.Current.Mandant.WährungID;
            Währung aktWährung = StandardbuchungFormular.AktuelleBuchung.Währung;
            bool istFremdwährung = this.währungID != mandantWährungID;
			bool istBuchungswährung = this.währungID != aktWährung.ID; 
			bool istBuchungsFremdwährung = mandantWährungID != aktWährung.ID;

			if (istBuchungsFremdwährung)
			{                
				if (istBuchungswährung) {return wert; }
				return FMath.Round(wert / kurs, 2);
			}
			else if (istFremdwährung == false && istBuchungswährung == false && istBuchungsFremdwährung == false) {return wert; }
			else
			{
				if (istFremdwährung) { if (istBuchungswährung) { return wert; } }                
				return WertEingeben(wert, 2, istBuchungswährung);
			}
		}
		public decimal WertEingeben(decimal wert, int währungsNKS, bool istFremdwährung)
		{			
			if (istFremdwährung == false) { return wert; }
			else
			{
				return FMath.Round(wert / Kurs, währungsNKS);
			}
		}
		#endregion

		#region Speichern
		
		/// <summary>
		/// Writes back the editable columns; booking, customer, ledger account and turnover amounts
		/// are not updated. It requires the locker and then stores the partner's highest dunning
		/// level, so each save also queries and saves the partner.
		/// </summary>
		public void Save()
		{
			this.dbConn.UpdateValues
				("Offene_Posten", "OPID =" + this.ID,
				new Parameter("eZahlungsart", this.ZahlungsArt),
				new Parameter("eStatus", OPStatus),
				new Parameter("bMahnstatus", this.Mahnen),
				new Parameter("bMahnVorschlag", this.MahnVorschlag),
				new Parameter("dateNeuFaellig", this.DatumNeuFällig),
				new Parameter("dateAusgleich", this.DatumAusgleich),
				new Parameter("dateLtzMahn", this.DatumLtzMahn),
				new Parameter("MahnStufe", this.MahnStufe),
				new Parameter("bStunden", this.Stunden),
				new Parameter("fpZinsen", this.Zinsen),
				new Parameter("fpRestbetragSoll", this.restbetragSoll),
				new Parameter("fpRestbetragHaben", this.restbetragHaben),
				new Parameter("dateFaelligmitSK1", this.DatumMitSkonto1),
				new Parameter("dateFaelligmitSK2", this.DatumMitSkonto2),
				new Parameter("dateFaelligohneSK", this.DatumOhneSkonto),
				new Parameter("fpSkontoBetrag1", this.SkontoBetrag1),
				new Parameter("fpSkontoBetrag2", this.SkontoBetrag2),
				new Parameter("aBelegNr1", this.BelegNr1),
				new Parameter("aBelegNr2", this.BelegNr2),
				new Parameter("dateBelegdatum", this.DatumBeleg),
				new Parameter("bZusammenfassen", this.zusammenfassen),
				new Parameter("bZahlungGesperrt", this.ZahlungGesperrt),
				new Parameter("bZVEinzel", this.ZVEinzel),
				new Parameter("bZVSammel", this.ZVSammel),
				new Parameter("fpSkontoAbzug", this.SkontoAbzug),
				new Parameter("fpZahlungsBetrag", this.ZahlungsBetrag),
				new Parameter("BankverbindungID", DB_Connection.NullsafeInt(this.bankverbindungID)),
				new Parameter("aVerwZweck1", this.VerwZweck1),
				new Parameter("aVerwZweck2", this.VerwZweck2),
				new Parameter("aVerwZweck3", this.VerwZweck3),
				new Parameter("aVerwZweck4", this.VerwZweck4),
				new Parameter("fpKurs", this.Kurs),
				new Parameter("fpZahlungsKurs", this.Zahlungskurs),
				new Parameter("WaehrungID", this.Währung)
				);
		
			this.modified = false;
			this.rowVersionInfo.Modify();
			this.Geschäftspartner.MahnStufeID = this.LtzMahnStufe;
			this.Geschäftspartner.SaveLtzMahnung();
		}
		

		/// <summary>
		/// Highest dunning level over the customer's items with eStatus not equal to 0. When no row
		/// matches, the query yields null and the result is 0; text that is not an integer makes
		/// int.Parse throw.
		/// </summary>
		private int LtzMahnStufe
		{
			get 
			{
				string lastMaxStufeString = dbConn.gettext("select max(MAHNSTUFE) " +
					"from Offene_Posten " +
					"where " + 
					" KundenID = " + kundenID + 
					" and eStatus <> 0");
				
				int lastMaxStufe = lastMaxStufeString != null ? int.Parse(lastMaxStufeString) : 0; 				
				return lastMaxStufe;
			}
		}
		#endregion

		#region ILockableDatensatz Member

		public bool Modified
		{
			get { return this.modified; }
			set { this.modified = value; }
		}

		/// <summary>
		/// Only clears the flag; the field values are not reloaded.
		/// </summary>
		public void Reject()
		{
			this.modified = false;
		}

		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Always false, even before OPVerbuchen has inserted the row.
		/// </summary>
		public bool IsNew
		{
			get { return false; }
		}

		public void Delete()
		{}

		/// <summary>
		/// A granted lock reloads the row so edits start from the stored data. A refusal without an
		/// exception returns false. A lock held by another user becomes an ApplicationException
		/// naming that user.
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
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Offene Posten kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			this.rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get { return this.rowVersionInfo.Editiermodus; }
		}

		/// <summary>
		/// The lock is keyed by table, key column and the current opID, so it must only be created
		/// once the ID is set.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "offene_posten", "OPID", this.ID);
		}
		#endregion
	}
}
