/*
 * Holds one client's financial-accounting settings row and keeps one shared instance of it in a
 * static field. GetFibuParameter builds that instance on first use, either by reading the
 * fibuparameter row or by clearing the booking data and building a fresh setup. Later calls return
 * the same object, whatever user or flag they pass. Account and tax-key settings are kept as IDs
 * read from the row and are turned into objects on access. Save writes them back in one
 * transaction, together with the business year and the dunning setup. Save, UmstellungSKR,
 * NummernkreisErweiterung and the setup and year-close routines also rewrite other tables, so the
 * order of calls and the open transaction matter.
 */
using System;
using System.Text;
using WindowsControlLibrary.Globalization;
using System.Resources;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using System.Data;

namespace FiBuModul {	
	/// <summary>
	/// Implements the record and row-locking interfaces by handing lock state to a DataRowLocker on
	/// the FiBuParameter row. Instances are created only through the private constructor, which
	/// GetFibuParameter and VorlJahresAbschluss call.
	/// </summary>
	public class FiBuParameter : ILockableDatensatz, IDatensatz, IDatabaseRow
	{
		private const int DEFAULT_KUNDEN_ID = 1;
		private const int DEFAULT_LIFERANT_ID = 2;
		/// <summary>
		/// These are tax-key numbers, not row IDs. They go to SteuerschlüsselLaden as the default
		/// purchase and sales keys during first setup and after each chart-of-accounts switch.
		/// UmstellungSKR also rewrites the steuerschluessel rows numbered 519 and 19 among others.
		/// </summary>
		private const int STEUERSCHLUESSEL_EINKAUF = 519;
		private const int STEUERSCHLUESSEL_VERKAUF = 19;

		/// <summary>
		/// Cached instance returned by GetFibuParameter. It is still null while the constructor
		/// runs, so a Save reached from first setup skips its period handling. Save stores its own
		/// object here at the end, and VorlJahresAbschluss replaces it with a freshly loaded one.
		/// </summary>
		private static FiBuParameter staticParameter;

		/// <summary>
		/// Taken from the user passed to the constructor. Queries and transactions of this object
		/// go through it, although some steps use User.Current instead.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Holds lock and edit-mode state for this row. It is created only once the row ID is
		/// known, either in Load or after the insert in ErsteFiBuEinrichtung.
		/// </summary>
		private DataRowLocker rowVersionInfo;
		/// <summary>
		/// isNew is raised by first setup and cleared by the next successful Save. modified is set
		/// through SetModified or the Modified setter and is cleared by Save.
		/// </summary>
		private bool isNew;
		private bool modified;
		/// <summary>
		/// Read by Save. When true, Save compares the new year start with the current booking
		/// period and may drop the UStVA data and rebuild the first period. Setting DateBeginnJahr
		/// does not raise this flag, so callers set DateBeginnJahrGeändert themselves.
		/// </summary>
		private bool dateBeginnGeändert;
		private bool sollBesteuerung;
		private bool belegeEinzelnVerbuchen;
		private bool eingerichtet;
		private bool kstRechnung;
		private bool ktrRechnung;
		private bool nullBelegeVerbuchen;
		private int kreditlimitJahre;
		/// <summary>
		/// Primary key of the settings row. Both the update in Save and the row lock target this
		/// value.
		/// </summary>
		private int fibuParameterID;
		private int nachkomma;
		private DatabaseLibrary.ZephirDate startFibu;
		private string zmTeilnehmernummer;
		private sbyte zmOption;
		/// <summary>
		/// Load fills these enumeration-like objects from their IDs. Several getters fall back to a
		/// default object while the field is still null.
		/// </summary>
		private AufteilungsTyp aufteilung;
		private Kontonummern kontoNr;
		private Maske maske;
		private SachKontoRahmen sKR;
		private UStVoranmeldungArt ustVoranmeldung;
		private KennzeichenEinstellung kennzeichenEinstellung;
		private DatevSchnittstelle datev;
		/// <summary>
		/// Each tax key and account has an object field and an ID field. Load fills only the ID,
		/// the getter builds the object from it, and the setter keeps both in step, storing 0 for
		/// null.
		/// </summary>
		private Steuerschlüssel steuerschlüsselVerkauf;
		private int stSchlVerkaufID;
		private Steuerschlüssel steuerschlüsselEinkauf;
		private int stSchlEinkaufID;
		/// <summary>
		/// jahrID is the business-year ID read from the row. jahr is the GeschaeftsJahr loaded from
		/// it, and it backs the year date properties.
		/// </summary>
		private int jahrID;
		private GeschaeftsJahr jahr;
		private decimal minBetrag;
		private decimal zinssatz;
		private int maxMahnStufe;
		private int zinsenMahnStufe;
		private int mahnRhythmus;
		private int zahlungsfrist;
		/// <summary>
		/// Dunning stages 0 to 3 and the interest stage are created on first access and then kept
		/// for the life of this object.
		/// </summary>
		private MahnStufe mahnStufe0;
		private MahnStufe mahnStufe1;
		private MahnStufe mahnStufe2;
		private MahnStufe mahnStufe3;
		private MahnStufe mahnStufeZinsen;
		private MahnwesenEinrichtung mahnwesen;
		private IKontoInterface erlöskonto;
		private int erlöskontoID;
		private IKontoInterface forderungenkonto;
		private int forderungenkontoID;
		private IKontoInterface hauptkassekonto;
		private int hauptkassekontoID;
		private IKontoInterface kassekonto;
		private int kassekontoID;
		private IKontoInterface kostenkonto;
		private int kostenkontoID;
		private IKontoInterface kuSkontikonto;
		private int kuSkontikontoID;
		private IKontoInterface liSkontikonto;
		private int liSkontikontoID;
		private IKontoInterface mwStkonto;
		private int mwStkontoID;
		private IKontoInterface postenkonto;
		private int postenkontoID;
		private IKontoInterface verbindlichkeitenkonto;
		private int verbindlichkeitenkontoID;
		private IKontoInterface vorsteuerkonto;
		private int vorsteuerkontoID;
		private IKontoInterface saldenvortragKukonto;
		private int saldenvortragKukontoID;
		private IKontoInterface saldenvortragLikonto;
		private int saldenvortragLikontoID;
		private IKontoInterface saldenvortragSKkonto;
		private int saldenvortragSKkontoID;
		private IKontoInterface aufwendungenKurskonto;
		private int aufwendungenKurskontoID;
		private IKontoInterface erträgeKurskonto;
		private int erträgeKurskontoID;

		/// <summary>
		/// With ersteEinrichtung true it clears and rebuilds the accounting setup; otherwise it
		/// reads the existing row. Both paths end with jahr, mahnwesen and rowVersionInfo set,
		/// which Save and the lock members depend on.
		/// </summary>
		private FiBuParameter(User user, bool ersteEinrichtung) 
		{
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            if (ersteEinrichtung)
                ErsteFiBuEinrichtung();
            else
                Load();
		}

        public int ID { get { return this.fibuParameterID; } }
		public KennzeichenEinstellung KennzeichenEinstellung { get { return this.kennzeichenEinstellung; } set { this.kennzeichenEinstellung = value; } }
		public bool SollBesteuerung { get { return this.sollBesteuerung; } set { this.sollBesteuerung = value; } }
		public bool BelegeEinzelnVerbuchen { get { return this.belegeEinzelnVerbuchen; } set { this.belegeEinzelnVerbuchen = value; } }
		public decimal MinBetrag { get { return this.minBetrag; } set { this.minBetrag = value; } }
		public decimal Zinssatz { get { return this.zinssatz; } set { this.zinssatz = value; } }
		public int MaxMahnStufe { get { return this.maxMahnStufe; } set { this.maxMahnStufe = value; } }
		public int ZinsenMahnStufe { get { return this.zinsenMahnStufe; } set { this.zinsenMahnStufe = value; } }
		public int MahnRhythmus { get { return this.mahnRhythmus; } set { this.mahnRhythmus = value; } }
		public int Zahlungsfrist { get { return this.zahlungsfrist; } set { this.zahlungsfrist = value; } }
        public bool KSTRechnung { get { return this.kstRechnung; } set { this.kstRechnung = value; } }
        public bool KTRRechnung { get { return this.ktrRechnung; } set { this.ktrRechnung = value; } }
        public bool NullBelegeVerbuchen { get { return this.nullBelegeVerbuchen; } set { this.nullBelegeVerbuchen = value; } }

		/// <summary>
		/// Built once from the stored user with stage number 0. Later calls return the same object
		/// even if the database row changes.
		/// </summary>
		public MahnStufe MahnStufe0 
		{
			get 
			{
				if (this.mahnStufe0 == null)
				{ 
                    this.mahnStufe0 = new MahnStufe(this.user, 0); 
                }
				return this.mahnStufe0;
			}
		}

        public MahnStufe MahnStufe1
        {
            get
            {
                if (this.mahnStufe1 == null)
                {
                    this.mahnStufe1 = new MahnStufe(this.user, 1);
                }
                return this.mahnStufe1;
            }
        }

        public MahnStufe MahnStufe2
        {
            get
            {
                if (this.mahnStufe2 == null)
                {
                    this.mahnStufe2 = new MahnStufe(this.user, 2);
                }
                return this.mahnStufe2;
            }
        }

        public MahnStufe MahnStufe3
        {
            get
            {
                if (this.mahnStufe3 == null)
                {
                    this.mahnStufe3 = new MahnStufe(this.user, 3);
                }
                return this.mahnStufe3;
            }
        }

		public int JahrID
		{
			get
			{
				return this.jahrID;
			}
		}

		/// <summary>
		/// The getter builds the stage from ZinsenMahnStufe only on first access, so changing
		/// ZinsenMahnStufe later does not replace an existing object. The setter does not keep the
		/// passed object; it builds a new MahnStufe from its MahnStufeNr, so passing null throws a
		/// NullReferenceException.
		/// </summary>
		public MahnStufe MahnStufeZinsen
		{
			get
			{
				if (this.mahnStufeZinsen == null)
                { 
					this.mahnStufeZinsen = new MahnStufe(this.user, ZinsenMahnStufe);
				}
				return this.mahnStufeZinsen;
			}
			
			set
			{
				this.mahnStufeZinsen = new MahnStufe(this.user, value.MahnStufeNr);
			}
		}
		
		public DatabaseLibrary.ZephirDate StartFibu{ get { return this.startFibu; } set { this.startFibu = value; } }
		public MahnwesenEinrichtung Mahnwesen { get { return this.mahnwesen; } }
		public bool Eingerichtet { get { return this.eingerichtet; } set { this.eingerichtet = value; } }
        /// <summary>
        /// ErsteBuchungsperiodeSetzen uses this to refuse resetting periods. The client counts as
        /// booked when the single-row query on Buchung returns anything other than null.
        /// </summary>
        public bool MandantBebucht
        {
            get
            {
                return this.dbConn.gettext("SELECT BuchungID FROM Buchung LIMIT 1") != null;
            }
        }

        /// <summary>
        /// Applies the same test to einkaufbeleg rows.
        /// </summary>
        public bool BelegeVorhanden
        {
            get
            {
                return this.dbConn.gettext("SELECT BelegID FROM einkaufbeleg LIMIT 1") != null;
            }
        }

		public int NachkommaStelle 
		{ 
			get 
			{ 
				return this.nachkomma; 
			} 
			set 
			{ 
				this.nachkomma = value; 
			}
		}

		/// <summary>
		/// Falls back to allesAufteilen while nothing has been assigned, or when GetByID in Load
		/// returned null. Save reads the field directly, so the fallback reaches the database only
		/// after this getter has run once.
		/// </summary>
		public AufteilungsTyp AufteilungBuchung 
		{ 
			get 
			{ 
				if ( this.aufteilung == null ) 
				{ 
					this.aufteilung = AufteilungsTyp.allesAufteilen; 
				} 
				return this.aufteilung; 
			} 
			set 
			{ 
				this.aufteilung = value; 
			}
		}

        /// <summary>
        /// Defaults to monthly when unset. Save passes this getter's value, so the default is what
        /// gets stored.
        /// </summary>
        public UStVoranmeldungArt UStVoranmeldung
        {
            get
            {
                if (this.ustVoranmeldung == null)
                {
                    this.ustVoranmeldung = UStVoranmeldungArt.Monatliche;
                }
                return this.ustVoranmeldung;
            }
            set
            {
                this.ustVoranmeldung = value;
            }
        }

		/// <summary>
		/// Defaults to keineAuslagerung when unset. Save also reads it through this getter.
		/// </summary>
		public DatevSchnittstelle DatevSchnittstelle 
		{
			get
			{
				if ( this.datev == null ) 
				{
					this.datev = DatevSchnittstelle.keineAuslagerung;
				}
				return this.datev;
			}
			set
			{ 
				this.datev = value;
			}
		}

		public Maske Maske 
		{
			get
			{
				return this.maske;
			}
			set
			{ 
				this.maske = value;
			}
		}

		/// <summary>
		/// Defaults to SKR03. Save writes sKR.ID from the field rather than through this getter, so
		/// the field must be set before Save; Load and ErsteFiBuEinrichtung both set it.
		/// </summary>
		public SachKontoRahmen SKR 
		{ 
			get 
			{ 
				if ( this.sKR == null ) 
				{ 
					this.sKR = SachKontoRahmen.SKR03; 				
				} 
				return this.sKR; 
			} 
			set 
			{ 
				this.sKR = value; 
			}
		}

		/// <summary>
		/// Defaults to S4P5. The insert in first setup reads this getter, so a fresh row gets S4P5.
		/// NummernkreisErweiterung moves this setting to the entry whose ID is one higher.
		/// </summary>
		public Kontonummern Kontonummern 
		{ 
			get 
			{ 
				if ( this.kontoNr == null ) 
				{ 
					this.kontoNr = Kontonummern.S4P5; 
				} 
				return this.kontoNr; 
			} 
			set 
			{ 
				this.kontoNr = value; 
			}
		}
		
		/// <summary>
		/// These properties delegate to the loaded GeschaeftsJahr and throw while jahr is null.
		/// Changes reach the database only through jahr.Save inside Save.
		/// </summary>
		public DateTime DateBeginnJahr{ get{ return this.jahr.DateBeginn; } set{ this.jahr.DateBeginn = value; }}
		public DateTime DateEndeJahr{ get{ return this.jahr.DateEnde; } set{ this.jahr.DateEnde = value; }}
		public bool RumpfJahr{ get{ return this.jahr.RumpfJahr; } set{ this.jahr.RumpfJahr = value; }}
		public bool DateBeginnJahrGeändert{ get{ return this.dateBeginnGeändert; } set{ this.dateBeginnGeändert = value; }}

		/// <summary>
		/// When the stored ID is valid, the getter builds a new SachKonto from it on every call,
		/// replacing any object the setter stored. Otherwise it returns the stored object, which is
		/// still null after Load. The setter stores ID 0 for null. Every account property below
		/// follows the same pattern.
		/// </summary>
		public IKontoInterface Kostenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenkontoID))
					kostenkonto = new SachKonto(kostenkontoID);
				return kostenkonto;
			}
			set
			{
				kostenkontoID = (value == null) ? 0 : value.ID;
				kostenkonto = value;
			}
		}

		public IKontoInterface Erlöskonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(erlöskontoID))
					erlöskonto = new SachKonto(erlöskontoID);
				return erlöskonto;
			}
			set
			{
				erlöskontoID = (value == null) ? 0 : value.ID;
				erlöskonto = value;
			}
		}

		public IKontoInterface Forderungenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(forderungenkontoID))
					forderungenkonto = new SachKonto(forderungenkontoID);
				return forderungenkonto;
			}
			set
			{
				forderungenkontoID = (value == null) ? 0 : value.ID;
				forderungenkonto = value;
			}
		}

		public IKontoInterface Hauptkassekonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(hauptkassekontoID))
					hauptkassekonto = new SachKonto(hauptkassekontoID);
				return hauptkassekonto;
			}
			set
			{
				hauptkassekontoID = (value == null) ? 0 : value.ID;
				hauptkassekonto = value;
			}
		}

		public IKontoInterface Kassekonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kassekontoID))
					kassekonto = new SachKonto(kassekontoID);
				return kassekonto;
			}
			set
			{
				kassekontoID = (value == null) ? 0 : value.ID;
				kassekonto = value;
			}
		}

		public IKontoInterface KuSkontikonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kuSkontikontoID))
					kuSkontikonto = new SachKonto(kuSkontikontoID);
				return kuSkontikonto;
			}
			set
			{
				kuSkontikontoID = (value == null) ? 0 : value.ID;
				kuSkontikonto = value;
			}
		}

		public IKontoInterface LiSkontikonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(liSkontikontoID))
					liSkontikonto = new SachKonto(liSkontikontoID);
				return liSkontikonto;
			}
			set
			{
				liSkontikontoID = (value == null) ? 0 : value.ID;
				liSkontikonto = value;
			}
		}

		public IKontoInterface MwStkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(mwStkontoID))
					mwStkonto = new SachKonto(mwStkontoID);
				return mwStkonto;
			}
			set
			{
				mwStkontoID = (value == null) ? 0 : value.ID;
				mwStkonto = value;
			}
		}

		public IKontoInterface Postenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(postenkontoID))
					postenkonto = new SachKonto(postenkontoID);
				return postenkonto;
			}
			set
			{
				postenkontoID = (value == null) ? 0 : value.ID;
				postenkonto = value;
			}
		}

		public IKontoInterface Verbindlichkeitenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(verbindlichkeitenkontoID))
					verbindlichkeitenkonto = new SachKonto(verbindlichkeitenkontoID);
				return verbindlichkeitenkonto;
			}
			set
			{
				verbindlichkeitenkontoID = (value == null) ? 0 : value.ID;
				verbindlichkeitenkonto = value;
			}
		}

		public IKontoInterface Vorsteuerkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(vorsteuerkontoID))
					vorsteuerkonto = new SachKonto(vorsteuerkontoID);
				return vorsteuerkonto;
			}
			set
			{
				vorsteuerkontoID = (value == null) ? 0 : value.ID;
				vorsteuerkonto = value;
			}
		}

		public IKontoInterface SaldenvortragKukonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragKukontoID))
					saldenvortragKukonto = new SachKonto(saldenvortragKukontoID);
				return saldenvortragKukonto;
			}
			set
			{
                saldenvortragKukontoID = (value == null) ? 0 : value.ID;
				saldenvortragKukonto = value;
			}
		}

		public IKontoInterface SaldenvortragLikonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragLikontoID))
					saldenvortragLikonto = new SachKonto(saldenvortragLikontoID);
				return saldenvortragLikonto;
			}
			set
			{
                saldenvortragLikontoID = (value == null) ? 0 : value.ID;
				saldenvortragLikonto = value;
			}
		}

		public IKontoInterface SaldenvortragSKkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragSKkontoID))
					saldenvortragSKkonto = new SachKonto(saldenvortragSKkontoID);
				return saldenvortragSKkonto;
			}
			set
			{
                saldenvortragSKkontoID = (value == null) ? 0 : value.ID;
				saldenvortragSKkonto = value;
			}
		}

		/// <summary>
		/// UmstellungSKR neither sets nor clears this property or ErträgeKurskonto, so both keep
		/// their IDs across a change of chart of accounts.
		/// </summary>
		public IKontoInterface AufwendungenKurskonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(aufwendungenKurskontoID))
					aufwendungenKurskonto = new SachKonto(aufwendungenKurskontoID);
				return aufwendungenKurskonto;
			}
			set
			{
				aufwendungenKurskontoID = (value == null) ? 0 : value.ID;
				aufwendungenKurskonto = value;
			}
		}

		public IKontoInterface ErträgeKurskonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(erträgeKurskontoID))
					erträgeKurskonto = new SachKonto(erträgeKurskontoID);
				return erträgeKurskonto;
			}
			set
			{
				erträgeKurskontoID = (value == null) ? 0 : value.ID;
				erträgeKurskonto = value;
			}
		}

        /// <summary>
        /// Unlike the accounts, the tax key is also reloaded when its ID is 0, so the result then
        /// depends on what LoadSpeicherobjekt returns for 0. Assigning null stores 0, so the key is
        /// reloaded on the next get.
        /// </summary>
        public Steuerschlüssel SteuerschlüsselEinkauf
        {
            get
            {
                if (DatensatzToolkit.IsValidID(stSchlEinkaufID) || stSchlEinkaufID == 0)
                    steuerschlüsselEinkauf = Steuerschlüssel.LoadSpeicherobjekt(stSchlEinkaufID);
                return steuerschlüsselEinkauf;
            }
            set
            {
                stSchlEinkaufID = (value == null) ? 0 : value.ID;
                steuerschlüsselEinkauf = value;
            }
        }

        public Steuerschlüssel SteuerschlüsselVerkauf
        {
            get
            {
                if (DatensatzToolkit.IsValidID(stSchlVerkaufID) || stSchlVerkaufID == 0)
                    steuerschlüsselVerkauf = Steuerschlüssel.LoadSpeicherobjekt(stSchlVerkaufID);
                return steuerschlüsselVerkauf;
            }
            set
            {
                stSchlVerkaufID = (value == null) ? 0 : value.ID;
                steuerschlüsselVerkauf = value;
            }
        }

        /// <summary>
        /// Return the raw IDs as read or last assigned, without loading the tax key.
        /// </summary>
        public int StSchlVerkaufID
        {
            get
            {
                return this.stSchlVerkaufID;
            }
        }

        public int StSchlEinkaufID
        {
            get
            {
                return this.stSchlEinkaufID;
            }
        }

        public int KreditlimitJahre
        {
            get { return this.kreditlimitJahre; }
            set { this.kreditlimitJahre = value; }
        }

        /// <summary>
        /// Stored as given and written by Save to the ZMNummer and ZMOption columns.
        /// </summary>
        public string ZM_Teilnehmernummer { get { return zmTeilnehmernummer; } set { zmTeilnehmernummer = value; } }
        public sbyte ZM_Option { get { return zmOption; } set { zmOption = value; } }
        #region ILockableDatensatz Member

        /// <summary>
        /// Only marks the object as changed; nothing is written until Save runs.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

        #endregion

		#region ILockableDatensatz Member

		public bool Modified
		{
			get
			{
				return this.modified;
			}
			set
			{
				this.modified = value;
			}
		}

		/// <summary>
		/// Raised by first setup and cleared by Save.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
		}

		public void Reject()
		{

		}

		#endregion

		#region IDatensatz Member

		/// <summary>
		/// Resets the bookkeeping data in one transaction. It zeroes the turnover and carry-forward
		/// columns in kostenstelle, personenkonto and sachkonto, reopens unprotected einkaufbeleg
		/// rows, and empties the booking, payment, dunning, cash-book, closing and UStVA tables.
		/// The fibuparameter row itself is kept. Any failure rolls back and is replaced by one
		/// translated exception, so the original cause is not passed on.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// No condition is given (an empty string) for these zeroing updates. The
				// kostenstelle list has no Vorperiode or Vortrag columns, unlike the personenkonto
				// and sachkonto lists below.
				this.dbConn.UpdateValues("kostenstelle ", "", new Parameter("fpSaldo2Vorjahr", 0), new Parameter("fpUmsatzHabenAktPeriode", 0), 
					new Parameter("fpUmsatzHabenFolgePeriode", 0), new Parameter("fpUmsatzHabenJahr", 0), new Parameter("fpUmsatzHabenGesamt", 0), 
					new Parameter("fpUmsatzHabenLMVorjahr", 0), new Parameter("fpUmsatzHabenVorjahr", 0), new Parameter("fpUmsatzSollAktPeriode", 0), 
					new Parameter("fpUmsatzSollFolgePeriode", 0), new Parameter("fpUmsatzSollJahr", 0), new Parameter("fpUmsatzSollGesamt", 0), 
					new Parameter("fpUmsatzSollLMVorjahr", 0), new Parameter("fpUmsatzSollVorjahr", 0)); 
				this.dbConn.UpdateValues("personenkonto ", "", new Parameter("fpSaldo2Vorjahr", 0), 
					new Parameter("fpUmsatzHabenAktPeriode", 0), new Parameter("fpUmsatzHabenFolgePeriode", 0), 
					new Parameter("fpUmsatzHabenJahr", 0), new Parameter("fpUmsatzHabenLMVorjahr", 0), 
					new Parameter("fpUmsatzHabenVorjahr", 0), new Parameter("fpUmsatzHabenVorperiode", 0), 
					new Parameter("fpUmsatzHabenGesamt", 0), new Parameter("fpUmsatzSollAktPeriode", 0), 
					new Parameter("fpUmsatzSollFolgePeriode", 0), new Parameter("fpUmsatzSollJahr", 0), 
					new Parameter("fpUmsatzSollLMVorjahr", 0), new Parameter("fpUmsatzSollVorjahr", 0),
					new Parameter("fpUmsatzSollVorperiode", 0), new Parameter("fpUmsatzSollGesamt", 0), 
					new Parameter("fpVortrag", 0), new Parameter("fpVortrag2Vorjahr", 0), new Parameter("fpVortragVorjahr", 0)
					);
				dbConn.UpdateValues("sachkonto ", "", new Parameter("fpSaldo2Vorjahr", 0), new Parameter("fpUmsatzHabenAktPeriode", 0), 
					new Parameter("fpUmsatzHabenFolgePeriode", 0), new Parameter("fpUmsatzHabenJahr", 0), new Parameter("fpUmsatzHabenLMVorjahr", 0), 
					new Parameter("fpUmsatzHabenVorjahr", 0), new Parameter("fpUmsatzHabenVorperiode", 0), new Parameter("fpUmsatzSollAktPeriode", 0), 
					new Parameter("fpUmsatzSollFolgePeriode", 0), new Parameter("fpUmsatzSollJahr", 0), new Parameter("fpUmsatzSollLMVorjahr", 0), 
					new Parameter("fpUmsatzSollVorjahr", 0), new Parameter("fpUmsatzSollVorperiode", 0), new Parameter("fpVortrag", 0), 
					new Parameter("fpVortrag2Vorjahr", 0), new Parameter("fpVortragVorjahr", 0));
				
				// Alle ungeschützten Belege
				dbConn.UpdateValues("einkaufbeleg ", "bGeschuetzt = 0", new Parameter("bVerbucht", false), new Parameter("fpBezahlt", 0), 
					new Parameter("bBezahlt", false));
				
				// Each position or assignment table is emptied before the table its name builds
				// on. For example, zahlungsposition goes before zahlung, kassenbeleg and
				// kassenblatt before kassenbuch, buchungsvorgang before buchung, and
				// ustvapositionen before ustva. Keep that order when adding tables.
				dbConn.nonquery("delete from kstkontozuordnung");
				dbConn.nonquery("delete from opmahnungzuordnung");
				dbConn.nonquery("delete from gedrucktemahn");
				dbConn.nonquery("delete from opzahlungzuordnung");
				dbConn.nonquery("delete from zahlungsposition");
				dbConn.nonquery("delete from zahlung");
				dbConn.nonquery("delete from opmeldedatensatz");
				dbConn.nonquery("delete from opauslandszv");
				dbConn.nonquery("delete from offene_posten");
				dbConn.nonquery("delete from kassenbeleg");
				dbConn.nonquery("delete from kassenblatt");
				dbConn.nonquery("delete from kassenbuchuser");
				dbConn.nonquery("delete from kassenbuch");
				dbConn.nonquery("delete from wksachkonto");
				dbConn.nonquery("delete from wiederkehrendebuchung");
				dbConn.nonquery("delete from buchungsvorgang");
				dbConn.nonquery("delete from buchung");
				dbConn.nonquery("delete from monatsabschluss");
				dbConn.nonquery("delete from jahresabschluss");
				dbConn.nonquery("delete from ustvapositionen");
				dbConn.nonquery("delete from ustva");
 	
				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen"));
			}
		}

		/// <summary>
		/// Saves the business year, the dunning setup and every settings column in one transaction,
		/// then syncs dunning fees. Once a shared instance exists, it also adjusts the booking
		/// periods. On success the flags are cleared and this object becomes the shared instance;
		/// on any failure the transaction is rolled back and the exception rethrown. UmstellungSKR
		/// calls this method while its own transaction is open.
		/// </summary>
		public void Save()
		{
            try
			{
				this.dbConn.BeginTransaction();

                // jahr and mahnwesen must be set before this point, or these calls throw.
                // ErsteFiBuEinrichtung assigns mahnwesen before it reaches UmstellungSKR, which
                // calls this method.
                jahr.Save();

                mahnwesen.Save();

				// Account and tax-key parameters are read through their getters, so each valid ID
				// becomes a fresh object here. SKR is passed as its ID from the field, and the
				// other enumerations are passed as objects. The WHERE clause is built from the
				// numeric row ID.
				this.dbConn.UpdateValues("FiBuParameter", "FiBuParameterID = " + this.fibuParameterID, 
					new Parameter("eDatevSchnittstelle", this.DatevSchnittstelle),
					new Parameter("eSKR", this.sKR.ID), new Parameter("eAufteilung", this.aufteilung),
					new Parameter("eMaske", this.maske), new Parameter("eUSTVoranmeldung", this.UStVoranmeldung),
					new Parameter("bKSTRechnung", this.KSTRechnung), new Parameter("bKTRRechnung", this.KTRRechnung),
					new Parameter("Nachkomma", this.nachkomma), new Parameter("StSchlEinkaufID", this.SteuerschlüsselEinkauf),
					new Parameter("StSchlVerkaufID", this.SteuerschlüsselVerkauf), new Parameter("GeschaeftsJahrID", this.jahr.ID),
					new Parameter("KontoErloese", this.Erlöskonto), new Parameter("KontoForderungen", this.Forderungenkonto),
					new Parameter("KontoHauptkasse", this.Hauptkassekonto), new Parameter("KontoKasse", this.Kassekonto),
					new Parameter("KontoKosten", this.Kostenkonto), new Parameter("KontoKuSkonti", this.KuSkontikonto),
					new Parameter("KontoLiSkonti", this.LiSkontikonto), new Parameter("KontoMwSt", this.MwStkonto),
					new Parameter("KontoPosten", this.Postenkonto), new Parameter("KontoVerbindlichkeiten", this.Verbindlichkeitenkonto),
					new Parameter("KontoVorsteuer", this.Vorsteuerkonto), new Parameter("KontoSaldenvortragKu", this.SaldenvortragKukonto),
					new Parameter("KontoSaldenvortragLi", this.SaldenvortragLikonto), 
					new Parameter("KontoSaldenvortragSK", this.SaldenvortragSKkonto), new Parameter("KontoAufwendungenKursdiff", this.AufwendungenKurskonto),
					new Parameter("KontoErtraegeKursdiff", this.ErträgeKurskonto), new Parameter("eKontonummern", this.Kontonummern),
					new Parameter("fpMinBetrag", this.MinBetrag), new Parameter("MaxMahnStufe", this.MaxMahnStufe),
					new Parameter("ZinsenMahnStufe", this.ZinsenMahnStufe), new Parameter("MahnRhythmus", this.MahnRhythmus),
					new Parameter("Zahlungsfrist", this.Zahlungsfrist), new Parameter("bBelegeEinzeln", this.BelegeEinzelnVerbuchen),
					new Parameter("bSollBesteuerung", this.SollBesteuerung), new Parameter("bNullBelegeVerbuchen", this.NullBelegeVerbuchen),
					new Parameter("bEingerichtet", this.eingerichtet), new Parameter("eKennzeichen", this.KennzeichenEinstellung),
					new Parameter("kreditlimitJahre", this.kreditlimitJahre), new Parameter("dateStartFibu", this.startFibu),
                    new Parameter("ZMNummer", zmTeilnehmernummer), new Parameter("ZMOption", zmOption)
					);

				// Runs after the row update, using the stage 3 object of this instance.
				UpdateMahnStufe();
              
				// This block is skipped while the shared instance is still null, which is the case
				// when Save is reached from first setup inside the constructor.
				if(staticParameter != null)
				{
					// Die UStVA löschen und die erste Buchungsperiode neu setzen, falls der Jahresanfang verändert wird
					if(this.DateBeginnJahrGeändert)
					{
						// Example: the year start moves to month 7 while the current booking
						// period is month 1 of the same year. The months differ, so the UStVA data
						// is deleted and the first period is rebuilt from month 7.
						// ErsteBuchungsperiodeSetzen throws if any Buchung row exists, and that
						// rolls back the whole Save.
						BuchungPeriode bp = BuchungPeriode.GetAktBuchungsPeriode();
						if(bp.Monat != DateBeginnJahr.Month || bp.Jahr != DateBeginnJahr.Year)
						{							
							this.dbConn.nonquery("delete from ustvapositionen");
							this.dbConn.nonquery("delete from ustva");
							ErsteBuchungsperiodeSetzen();							
						}
					}

					// The current period is read again because the block above may have rebuilt
					// the periods. If it falls in the year's last month, the following period is
					// locked; otherwise it is unlocked. Both branches save a Folgeperiode built
					// for User.Current.
					BuchungPeriode bpDateEnde = BuchungPeriode.GetAktBuchungsPeriode();
					if (this.DateEndeJahr.Month == bpDateEnde.Monat && this.DateEndeJahr.Year == bpDateEnde.Jahr)
					{
						BuchungPeriode bpFolge = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
						bpFolge.Gesperrt = true;
						bpFolge.Save();
					}
					else
					{
						BuchungPeriode bpFolge_ende = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
						bpFolge_ende.Gesperrt = false;
						bpFolge_ende.Save();
					}
				}

				// speichern
				this.dbConn.Commit();
				// The flags are cleared only after Commit, so a failed save leaves them unchanged.
				this.modified = false;
				this.isNew = false;
				
				// für den nächsten, neuen Aufruf
				 staticParameter = this;
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
        }
		#endregion

        #region ILockableDatensatz Member

        /// <summary>
        /// When the locker grants edit mode, the settings are reloaded so the editor starts from
        /// the stored values. Load creates a new DataRowLocker, so the granting locker is saved
        /// first and put back to keep the lock it holds. If another user holds the row, the
        /// locker's exception becomes an ApplicationException naming that user.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (this.rowVersionInfo.QueryEditmode())
                {
                    DataRowLocker locker = this.rowVersionInfo;
                    Load();
                    this.rowVersionInfo = locker;
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
				throw new ApplicationException(Sprachtools.Translate("Die FiBu - Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        #endregion

        #region ILockableDatensatz Member

        /// <summary>
        /// Releases the lock through the locker. This throws if rowVersionInfo was never created.
        /// </summary>
        public void LeaveEditmode()
        {
            this.rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get
            {
                return this.rowVersionInfo.Editiermodus;
            }
        }

        #endregion

        #region ILockableDatensatz Member


        /// <summary>
        /// Needs fibuParameterID, so it is called only after Load has read the row or the insert in
        /// first setup has returned the new ID.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "FiBuParameter", "FiBuParameterID", this.ID);
        }
        #endregion

		/// <summary>
		/// Switches the chart of accounts. It stores the new SKR, points the fourteen default
		/// accounts at fixed account numbers of that chart, rewrites the account links of fixed tax
		/// keys, reloads the default tax keys, then saves again and commits. For any chart other
		/// than SKR03 or SKR04, the accounts are cleared and no tax key keeps an account link. A
		/// constraint error becomes a message that accounts or tax keys are still in use; other
		/// errors are rethrown after rollback.
		/// </summary>
		public void UmstellungSKR(SachKontoRahmen skr, bool ersteEinrichtung)
		{
			try
			{
				this.dbConn.BeginTransaction();

				SKR = skr;
				// This first Save stores the new SKR before the account links change. The second
				// Save further down stores the accounts and tax keys.
				Save();
				
				// In first setup, Delete has already emptied kstkontozuordnung.
				if (!ersteEinrichtung)
				{
					this.dbConn.nonquery("delete from kstkontozuordnung");
				}

				// Each account is loaded in its own try block, so a missing account leaves only
				// that one property null. Example: for SKR04, Erlöskonto loads number 4400; for
				// SKR03, it loads 8400.
				if (skr == SachKontoRahmen.SKR03 || skr == SachKontoRahmen.SKR04)
				{
					// für jedes Konto wird versucht, den Standardwert zu setzen, sonst wird es auf null gesetzt
					try
					{
						this.Erlöskonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 8400) : SachKonto.SachKontoLaden(user, 4400);
					}
					catch(Exception)
					{
						this.Erlöskonto = null;
					}
					try
					{
                        this.Forderungenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1400) : SachKonto.SachKontoLaden(user, 1200);
					}
					catch(Exception)
					{
						this.Forderungenkonto = null;
					}
					try
					{
                        this.Hauptkassekonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1000) : SachKonto.SachKontoLaden(user, 1600);
					}
					catch(Exception)
					{
						this.Hauptkassekonto = null;
					}
					try
					{
                        this.Kassekonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1001) : SachKonto.SachKontoLaden(user, 1601);
					}
					catch(Exception)
					{
						this.Kassekonto = null;
					}
					try
					{
                        this.Kostenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 3400) : SachKonto.SachKontoLaden(user, 5400);
					}
					catch(Exception)
					{
						this.Kostenkonto = null;
					}
					try
					{
                        this.KuSkontikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 8735) : SachKonto.SachKontoLaden(user, 4735);
					}
					catch(Exception)
					{
						this.KuSkontikonto = null;
					}
					try
					{
                        this.LiSkontikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 3735) : SachKonto.SachKontoLaden(user, 5735);
					}
					catch(Exception)
					{
						this.LiSkontikonto = null;
					}
					try
					{
                        this.MwStkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1776) : SachKonto.SachKontoLaden(user, 3805);
					}
					catch(Exception)
					{
						this.MwStkonto = null;
					}
					try
					{
                        this.Postenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1250) : SachKonto.SachKontoLaden(user, 1850);
					}
					catch(Exception)
					{
						this.Postenkonto = null;
					}
					try
					{
                        this.Verbindlichkeitenkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1600) : SachKonto.SachKontoLaden(user, 3300);
					}
					catch(Exception)
					{
						this.Verbindlichkeitenkonto = null;
					}
					try
					{
                        this.Vorsteuerkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 1576) : SachKonto.SachKontoLaden(user, 1405);
					}
					catch(Exception)
					{
						this.Vorsteuerkonto = null;
					}
					try
					{
                        // The three Saldenvortrag accounts use the same number in both charts:
                        // 9008, 9009 and 9000.
                        this.SaldenvortragKukonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 9008) : SachKonto.SachKontoLaden(user, 9008);
					}
					catch(Exception)
					{
						this.SaldenvortragKukonto = null;
					}
					try
					{
                        this.SaldenvortragLikonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 9009) : SachKonto.SachKontoLaden(user, 9009);
					}
					catch(Exception)
					{
						this.SaldenvortragLikonto = null;
					}
					try
					{
                        this.SaldenvortragSKkonto = skr == SachKontoRahmen.SKR03 ? SachKonto.SachKontoLaden(user, 9000) : SachKonto.SachKontoLaden(user, 9000);
					}
					catch(Exception)
					{
						this.SaldenvortragSKkonto = null;
					}
				}
				else // ansonsten kein skr, alle Konten auf null setzen
				{
					this.Erlöskonto = null;
					this.Forderungenkonto = null;
					this.Hauptkassekonto = null;
					this.Kassekonto = null;
					this.Kostenkonto = null;
					this.KuSkontikonto = null;
					this.LiSkontikonto = null;
					this.MwStkonto = null;
					this.Postenkonto = null;
					this.Verbindlichkeitenkonto = null;
					this.Vorsteuerkonto = null;
					this.SaldenvortragKukonto = null;
					this.SaldenvortragLikonto = null;
					this.SaldenvortragSKkonto = null;					
				}

				// alle verweise zun sachkonten und steuerscluesseln loeschen
				dbConn.nonquery("update steuerschluessel set " + 
					" erloeskonto = null, " + 
					" Kostenkonto = null , " +  
					" Mwstkonto = null, " +  
					" VstKonto = null,  " + 
					" SkontoKonto = null, " +  
					" MwstNFKonto = null");

				// All tax keys have just had their six account links set to null. This branch
				// fills them again only for key numbers 1, 2, 3, 19, 499, 500, 501, 502, 519 and
				// 999, so any other key keeps null links. Each link is a subquery on sachkonto by
				// account number with skrnummer 3; if no matching account exists, the scalar
				// subquery yields NULL.
				if (skr == SachKontoRahmen.SKR03)
				{
					// Keys 1, 2, 3, 19 and 499 get erloeskonto, Mwstkonto, SkontoKonto and
					// MwstNFKonto, with Kostenkonto and VstKonto left null. Keys 500, 501, 502,
					// 519 and 999 get Kostenkonto, VstKonto and SkontoKonto instead.
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400 and skrnummer=3), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1775 and skrnummer=3), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1765 and skrnummer=3) " + 
						" where nummer =1");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8300 and skrnummer=3), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771 and skrnummer=3), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8731 and skrnummer=3), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761 and skrnummer=3) " + 
						" where nummer =2");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8340 and skrnummer=3), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1776 and skrnummer=3), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766 and skrnummer=3) " + 
						" where nummer =3");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400 and skrnummer=3), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1776 and skrnummer=3), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735 and skrnummer=3), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766 and skrnummer=3) " + 
						" where nummer =19");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8000 and skrnummer=3), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771 and skrnummer=3), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8730 and skrnummer=3), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761 and skrnummer=3) " + 
						" where nummer =499");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400 and skrnummer=3), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1575 and skrnummer=3), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +  
						" MwstNFKonto = null " + 
						" where nummer =500");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3300 and skrnummer=3), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571 and skrnummer=3), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3731 and skrnummer=3), " +  
						" MwstNFKonto = null " + 
						" where nummer =501");

					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3340 and skrnummer=3), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576 and skrnummer=3), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +  
						" MwstNFKonto = null " + 
						" where nummer =502");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400 and skrnummer=3), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576 and skrnummer=3), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735 and skrnummer=3), " +  
						" MwstNFKonto = null " + 
						" where nummer =519");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3200 and skrnummer=3), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571 and skrnummer=3), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3730 and skrnummer=3), " +  
						" MwstNFKonto = null " + 
						" where nummer =999");
				}
				else if (skr == SachKontoRahmen.SKR04)
				{
					// Uses the same key numbers and columns as the SKR03 branch, with account
					// numbers taken from skrnummer 4.
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400 and skrnummer=4), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3805 and skrnummer=4), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735 and skrnummer=4), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815 and skrnummer=4) " + 
						" where nummer =1");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4300 and skrnummer=4), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801 and skrnummer=4), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4731 and skrnummer=4), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811 and skrnummer=4) " + 
						" where nummer =2");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4340 and skrnummer=4), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806 and skrnummer=4), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4736 and skrnummer=4), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815 and skrnummer=4) " + 
						" where nummer =3");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400 and skrnummer=4), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806 and skrnummer=4), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735 and skrnummer=4), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3816 and skrnummer=4) " + 
						" where nummer =19");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4000 and skrnummer=4), " + 
						" Kostenkonto = null , " +  
						" Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801 and skrnummer=4), " +  
						" VstKonto = null,  " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4730 and skrnummer=4), " +  
						" MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811 and skrnummer=4) " + 
						" where nummer =499");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405 and skrnummer=4), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +  
						" MwstNFKonto = null " + 
						" where nummer =500");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5300 and skrnummer=4), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401 and skrnummer=4), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5731 and skrnummer=4), " +  
						" MwstNFKonto = null " + 
						" where nummer =501");

					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1406 and skrnummer=4), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +  
						" MwstNFKonto = null " + 
						" where nummer =502");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400 and skrnummer=4), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405 and skrnummer=4), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735 and skrnummer=4), " +  
						" MwstNFKonto = null " + 
						" where nummer =519");
	
					dbConn.nonquery("update steuerschluessel set " + 
						" erloeskonto = null, " + 
						" Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5200 and skrnummer=4), " +  
						" Mwstkonto = null, " +  
						" VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401 and skrnummer=4), " + 
						" SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5730 and skrnummer=4), " +  
						" MwstNFKonto = null " + 
						" where nummer =999");
				}
				// Standard-Steuerschlüssel
				SteuerschlüsselEinkauf = Steuerschlüssel.SteuerschlüsselLaden(User.Current, STEUERSCHLUESSEL_EINKAUF);
				// Like the line above, this loads the default key by number after the tax-key rows
				// were rewritten, through User.Current rather than the stored user.
				SteuerschlüsselVerkauf = Steuerschlüssel.SteuerschlüsselLaden(User.Current, STEUERSCHLUESSEL_VERKAUF);

				// The second Save writes bEingerichtet together with the accounts and tax keys
				// chosen above.
				this.eingerichtet = true;
				Save();

				// übergebe die änderungen an die DB, da sonst das Update parallel noch läuft beim laden der steuerschlüssel
				dbConn.Commit();
			}
			catch(ZephirConstraintException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Kontenrahmenumstellung wurde nicht erfolgreich\n da Sachkonten und Steuerschlüssel noch verwendet werden."));
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Widens every account number by one digit. The Kontonummern setting moves to the next
		/// entry, and each stored account number gains a trailing zero: numeric columns are
		/// multiplied by 10 and text columns get '0' appended, so 1400 becomes 14000 either way.
		/// The tables are locked for writing first and unlocked in the finally block whatever the
		/// outcome. A duplicate-key error becomes a translated message; other errors are rethrown
		/// after rollback.
		/// </summary>
		public void NummernkreisErweiterung()
		{
			try
			{
				if(dbConn == null)
					return;

				// Example: if the current setting has ID n, the entry with ID n+1 is chosen.
				Kontonummern = Kontonummern == null ? Kontonummern.S5P6 : Kontonummern.GetByID(Kontonummern.ID+1);

				// eine '0' anhängen in allen Felder, wo Kontonummern zugelassen sind
				dbConn.nonquery("LOCK TABLES " + 
					" sachkonto WRITE," +
					" kunden WRITE," +
					" buchung WRITE," +
					" buchungsvorgang WRITE," +
					" kassenblatt WRITE," +
					" kassenbeleg WRITE," +
					" zahlungsposition WRITE");
				// The transaction opens after the LOCK TABLES statement, and the locks are
				// released only in the finally block.
				dbConn.BeginTransaction();

				// muessen erst auf negative Werte konvertiert werden,
				// um doppelte Nummern abzufangen.
				dbConn.nonquery("UPDATE sachkonto SET Nummer = -Nummer * 10");
				// Worked case for the sign trick: take accounts 1000 and 10000. A direct update of
				// 1000 to 10000 could meet the untouched 10000. Here they first become -10000 and
				// -100000, which collide with nothing, and this statement flips them to 10000 and
				// 100000.
				dbConn.nonquery("UPDATE sachkonto SET Nummer = -Nummer");

				// kunden, buchung and buchungsvorgang are multiplied directly, without the sign
				// trick.
				dbConn.nonquery("UPDATE kunden SET Nummer = Nummer * 10");
				dbConn.nonquery("UPDATE buchung SET KontoSoll = KontoSoll * 10, KontoHaben = KontoHaben * 10");
				dbConn.nonquery("UPDATE buchungsvorgang SET Konto = Konto * 10, GegenKonto = GegenKonto * 10");

				// These columns hold account numbers as text, so ConCat appends the digit: '1400'
				// becomes '14000'.
				dbConn.nonquery("UPDATE kassenblatt SET aKontoNr = ConCat(aKontoNr,'0')");
				dbConn.nonquery("UPDATE kassenbeleg SET aGegenKontoNr = ConCat(aGegenKontoNr,'0')");
				dbConn.nonquery("UPDATE zahlungsposition SET aKundenNummer = ConCat(aKundenNummer,'0')");

				// Save stores the new Kontonummern value in the same transaction as the
				// renumbering.
				Save();
				dbConn.Commit();
			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;				
			}
			finally
			{
				// Runs even after a rollback, releasing the write locks taken before the
				// transaction.
				dbConn.nonquery("UNLOCK TABLES");
			}
		}
				
		/// <summary>
		/// Copies the fee of dunning stage 3 to every MahnStufe row numbered above it. Reading
		/// MahnStufe3 creates that stage object if it does not exist yet. Example: with stage 3
		/// numbered 3 and a fee of 10, rows 4 and up get a fee of 10.
		/// </summary>
		private void UpdateMahnStufe()
		{
			this.dbConn.UpdateValues("MahnStufe", "Nummer > " + MahnStufe3.MahnStufeNr,
				new Parameter("fpGebuehr", MahnStufe3.Gebühr));
		}

		/// <summary>
		/// Reads the first fibuparameter row and fills every setting from it. Without a row it
		/// throws and tells the user to run the setup. Account and tax-key columns go into ID
		/// fields only, with NULL handled by GetNullsafeInt; the getters build the objects later.
		/// After the reader closes, the business year, the dunning setup and the row lock are
		/// created, the lock last because it needs the ID.
		/// </summary>
		private void Load()
		{
			using(IDataReaderEx rdr = this.dbConn.getResultReaderEx("SELECT * FROM fibuparameter"))
			{
				if(!rdr.Read())
					throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));

				this.isNew = false;
				this.fibuParameterID = rdr.GetInt32("FiBuParameterID");
				this.datev = DatevSchnittstelle.GetByID(rdr.GetInt32("eDatevSchnittstelle"));
				this.aufteilung = AufteilungsTyp.GetByID(rdr.GetInt32("eAufteilung"));
				this.maske = (Maske) rdr.GetInt32("eMaske");
				this.UStVoranmeldung = UStVoranmeldungArt.GetByID(rdr.GetInt32("eUSTVoranmeldung"));
				this.KSTRechnung = rdr.GetBoolean("bKSTRechnung");
				this.KTRRechnung = rdr.GetBoolean("bKTRRechnung");
				this.nachkomma = rdr.GetInt32("Nachkomma");
                this.stSchlVerkaufID = (int)rdr.GetNullsafeInt("StSchlVerkaufID");
                this.stSchlEinkaufID = (int)rdr.GetNullsafeInt("StSchlEinkaufID");
                this.jahrID = (int)rdr.GetNullsafeInt("GeschaeftsJahrID");		
				this.sKR = SachKontoRahmen.GetByID(rdr.GetInt32("eSKR"));
                this.erlöskontoID = (int)rdr.GetNullsafeInt("KontoErloese");
                this.forderungenkontoID = (int)rdr.GetNullsafeInt("KontoForderungen");
                this.hauptkassekontoID = (int)rdr.GetNullsafeInt("KontoHauptkasse");
                this.kassekontoID = (int)rdr.GetNullsafeInt("KontoKasse");
                this.kostenkontoID = (int)rdr.GetNullsafeInt("KontoKosten");
                this.kuSkontikontoID = (int)rdr.GetNullsafeInt("KontoKuSkonti");
                this.liSkontikontoID = (int)rdr.GetNullsafeInt("KontoLiSkonti");
                this.mwStkontoID = (int)rdr.GetNullsafeInt("KontoMwSt");
                this.postenkontoID = (int)rdr.GetNullsafeInt("KontoPosten");
                this.verbindlichkeitenkontoID = (int)rdr.GetNullsafeInt("KontoVerbindlichkeiten");
                this.vorsteuerkontoID = (int)rdr.GetNullsafeInt("KontoVorsteuer");
                this.saldenvortragKukontoID = (int)rdr.GetNullsafeInt("KontoSaldenvortragKu");
                this.saldenvortragLikontoID = (int)rdr.GetNullsafeInt("KontoSaldenvortragLi");
                this.saldenvortragSKkontoID = (int)rdr.GetNullsafeInt("KontoSaldenvortragSK");
                this.aufwendungenKurskontoID = (int)rdr.GetNullsafeInt("KontoAufwendungenKursdiff");
                this.erträgeKurskontoID = (int)rdr.GetNullsafeInt("KontoErtraegeKursdiff");
				this.kontoNr = Kontonummern.GetByID(rdr.GetInt32("eKontonummern"));
				this.MahnRhythmus = rdr.GetInt32("MahnRhythmus");
				this.Zahlungsfrist = rdr.GetInt32("Zahlungsfrist");
				this.MaxMahnStufe = rdr.GetInt32("MaxMahnStufe");
				this.MinBetrag = rdr.GetDecimal("fpMinBetrag");
				this.ZinsenMahnStufe = rdr.GetInt32("ZinsenMahnStufe");
				this.SollBesteuerung = rdr.GetBoolean("bSollBesteuerung");
				this.BelegeEinzelnVerbuchen = rdr.GetBoolean("bBelegeEinzeln");
				this.NullBelegeVerbuchen = rdr.GetBoolean("bNullBelegeVerbuchen");
				this.eingerichtet = rdr.GetBoolean("bEingerichtet");
				this.KennzeichenEinstellung = KennzeichenEinstellung.GetByID(rdr.GetInt32("eKennzeichen"));
				// kreditlimitJahre is read as a 16-bit value and widened to int.
				this.kreditlimitJahre = rdr.GetInt16("kreditlimitJahre");
                this.startFibu = rdr.GetZephirDate("dateStartFibu");
                zmTeilnehmernummer = rdr.GetString("ZMNummer");
                zmOption = rdr.GetSByte("ZMOption");
            }

			// Built from the year ID read above, so each reload, including the one in
			// QueryEditmode, gives a fresh year object.
			this.jahr = new GeschaeftsJahr(this.user, this.JahrID);
            mahnwesen = MahnwesenEinrichtung.GetMahnwesenEinrichtung();
            rowVersionInfo = CreateRowVersionInfo();
		}		

		/// <summary>
		/// Rebuilds the booking periods from the year start and refuses to run when any Buchung
		/// exists. It empties sitzung, kassenbeleg, kassenblatt and buchungsperiode, then creates a
		/// period for the year and month of DateBeginnJahr in the current business year. Example: a
		/// year start in month 1 gives a first period in month 1 of that year.
		/// </summary>
		private void ErsteBuchungsperiodeSetzen()
		{
            if (this.MandantBebucht)
                throw new ApplicationException(Sprachtools.Translate("Der Mandant ist bereits bebucht!"));

            this.dbConn.nonquery("TRUNCATE sitzung");
            this.dbConn.nonquery("TRUNCATE kassenbeleg");
            this.dbConn.nonquery("TRUNCATE kassenblatt");
            this.dbConn.nonquery("TRUNCATE buchungsperiode");
            new BuchungPeriode(this.user, this.DateBeginnJahr.Year, this.DateBeginnJahr.Month, this.jahr.ID);
		}

        /// <summary>
        /// Public entry point for a full reset. It runs the same steps as first setup on this
        /// instance.
        /// </summary>
        public void FiBuRücksetzen()
        {
            this.ErsteFiBuEinrichtung();
        }

		/// <summary>
		/// Builds a fresh accounting setup. It clears the booking data through Delete and empties
		/// sessions, periods, the settings row and the business years. It then creates a year
		/// starting on the first day of the database's current year, inserts a new settings row
		/// with defaults, sets up the first period and applies SKR03 through UmstellungSKR. Any
		/// failure rolls back and is reported as a failed reset, without the original cause.
		/// </summary>
		private void ErsteFiBuEinrichtung()
		{
			try
			{
				// Delete runs and commits its own transaction before this method opens its
				// transaction, so a later failure here does not restore the deleted data.
				this.isNew = true;
				Delete();
				this.dbConn.BeginTransaction();

                dbConn.nonquery("TRUNCATE sitzung");

				dbConn.nonquery("TRUNCATE buchungsperiode");
				dbConn.nonquery("TRUNCATE fibuparameter");
                dbConn.nonquery("TRUNCATE Geschaeftsjahr");

				// Wenn FiBu startet, muss das aktuelle Jahr dazu hergenommen werden!
                // Daher kein Vorjahr-Bestimmung vom Start-Datum mehr!!!
				DateTime jahrBeginn = user.Datenbankverbindung.GetDate();
				// Example: a database date in month 9 of a year gives a business-year start of
				// month 1, day 1 of that same year.
				DateTime jahrBeginnInit = new DateTime(jahrBeginn.Year, 1, 1);

				jahr = new GeschaeftsJahr(user, jahrBeginnInit);
				jahrID = jahr.ID;
						
				BelegeEinzelnVerbuchen = true;
				SollBesteuerung = true;
                SteuerschlüsselEinkauf = Steuerschlüssel.SteuerschlüsselLaden(User.Current, STEUERSCHLUESSEL_EINKAUF);
                SteuerschlüsselVerkauf = Steuerschlüssel.SteuerschlüsselLaden(User.Current, STEUERSCHLUESSEL_VERKAUF);
				NachkommaStelle = 2;
				this.belegeEinzelnVerbuchen = false;
				this.sKR = SachKontoRahmen.SKR03;

				// The year is saved before the insert so that jahr.ID can be written into the new
				// row.
				jahr.Save();

				// Only these five columns are set on insert; the others keep the table's defaults
				// until the Save inside UmstellungSKR writes the full set. Kontonummern comes from
				// the getter's S4P5 fallback.
				this.fibuParameterID = this.dbConn.InsertValues_ID("FiBuParameter", 
					new Parameter("StSchlEinkaufID", this.SteuerschlüsselEinkauf),
					new Parameter("StSchlVerkaufID", this.SteuerschlüsselVerkauf), new Parameter("eSKR", this.SKR), 
					new Parameter("eKontonummern", this.Kontonummern),new Parameter("GeschaeftsJahrID", this.jahr.ID)); // Fibu Parameter anlegen
				// Created right after the insert, once the new ID is known.
				this.rowVersionInfo = CreateRowVersionInfo();

				// ErsteBuchungsperiodeSetzen needs jahr and DateBeginnJahr, both set above.
				// mahnwesen must be set next because UmstellungSKR calls Save, which saves it.
				ErsteBuchungsperiodeSetzen();  // erste Buchungsperiode anlegen
				mahnwesen = MahnwesenEinrichtung.GetMahnwesenEinrichtung();
				UmstellungSKR(this.sKR, true);
				
				// Set again after UmstellungSKR, whose Save cleared both flags, so the instance
				// counts as new and unsaved.
				this.isNew = true;
				this.modified = true;

				this.dbConn.Commit();
			}
			catch
			{
				this.dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen"));
			}
		}

		/// <summary>
		/// Shorthand overloads. Neither one forces a fresh setup.
		/// </summary>
		public static FiBuParameter GetFibuParameter(User user)
		{
			return GetFibuParameter(user, false);
		}

        public static FiBuParameter GetFibuParameter()
        {
            return GetFibuParameter(User.Current, false);
        }

        /// <summary>
        /// The instance is built only when none is cached. After that, user and ersteEinrichtung
        /// are ignored, so passing true to an existing instance resets nothing; FiBuRücksetzen does
        /// that.
        /// </summary>
        public static FiBuParameter GetFibuParameter(User user, bool ersteEinrichtung)
		{
			if(staticParameter == null)
				staticParameter = new FiBuParameter(user, ersteEinrichtung);
			return staticParameter;
		}

		/// <summary>
		/// Closes the current business year provisionally and opens the next one starting at
		/// dateBeginn; nothing happens if the current year is already provisionally closed. The
		/// previous year becomes final, and older years become final with no type. The current year
		/// becomes the previous year, with closing date, user and last booking ID recorded. The
		/// settings row then points at the new year. This method reads the shared instance, so
		/// GetFibuParameter must have run first, and it ends by replacing that instance with a
		/// freshly loaded one.
		/// </summary>
		public static void VorlJahresAbschluss(User user, DateTime dateBeginn)
		{
			if(FiBuParameter.staticParameter.jahr.Jahresabschluss != Jahresabschluss.Vorläufig)
			{
				// Without a valid previous-year ID, only the current year is changed.
				int itemID = GeschaeftsJahr.VorGeschaeftsJahrID(user);
				GeschaeftsJahr neuesJahr;

				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(itemID))
				{
					// Vorjahr wird zum Vorvorjahr, ältere Jahre werden endgültig abgeschlossen
					user.Datenbankverbindung.UpdateValues("GeschaeftsJahr", "JahrID = " + itemID, 
						new Parameter("eJahresabschluss", Jahresabschluss.Endgültig), 
						new Parameter("eJahrTyp", JahrTyp.Vorvorjahr));

					// Example: with previous-year ID 5, year 5 becomes Vorvorjahr and all years
					// with IDs below 5 become Kein, all marked Endgültig.
					user.Datenbankverbindung.UpdateValues("GeschaeftsJahr", "JahrID < " + itemID, 
						new Parameter("eJahresabschluss", Jahresabschluss.Endgültig), 
						new Parameter("eJahrTyp", JahrTyp.Kein));
				}
				
				// Aktuelles Jahr vorläufig abschließen
				staticParameter.jahr.Jahresabschluss = Jahresabschluss.Vorläufig;
				staticParameter.jahr.JahrTyp = JahrTyp.Vorjahr;
				staticParameter.jahr.DateAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
				staticParameter.jahr.AbschlussBearbeiterID = user.UserID;
				// MaxBuchungID records the highest booking ID at the time of the close.
				staticParameter.jahr.LtzBuchungID = GeschaeftsJahr.MaxBuchungID(user);
				staticParameter.jahr.Save();

                // Neues Geschäftsjahr anlegen
                neuesJahr = new GeschaeftsJahr(user, dateBeginn);
                // GeschaeftsJahrID auf neues Jahr setzen...
                user.Datenbankverbindung.UpdateValues("FiBuParameter", "1=1",
                    new Parameter("GeschaeftsJahrID", neuesJahr.ID));

                // Wichtig! Neuladen der statischen Instanz der FiBuParameter, damit
                // Änderungen auch angewendet werden
                staticParameter = new FiBuParameter(user, false);
			}
		}

	}
}
