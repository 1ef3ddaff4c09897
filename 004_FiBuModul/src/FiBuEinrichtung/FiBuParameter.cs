/*
 * Holds the accounting setup of the current client as one shared instance. It reads the first
 * fibuparameter row into fields, exposes them as properties with lazy defaults and lazily built
 * account and tax-key objects, and writes everything back in Save inside a transaction.
 * GetFibuParameter hands out the cached instance. ErsteFiBuEinrichtung wipes bookkeeping data,
 * builds a fresh parameter row, business year and first booking period, then calls UmstellungSKR
 * to switch the chart and assign default accounts. Account references are kept as an ID plus a
 * cached object, and the ID is what Save writes. A DataRowLocker guards edits: QueryEditmode
 * reloads before editing and LeaveEditmode releases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Fenvito.Dal.Schema;
using CallaTia;
using WindowsControlLibrary;
using Stammdaten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using static DatabaseLibrary.Base.DatensatzToolkit;

namespace FiBuModul.FiBuEinrichtung
{
	public partial class FiBuParameter:ILockableDatensatz
	{
		#region static
		public static bool	BuchenEgalWannMöglich			= false;
		public static bool	BuchenmitSaldenAutomatikmöglich	= false;
	
		public static decimal		SteuersatzErmäßigt5				= 5;
		public static decimal		SteuersatzErmäßigt7				= 7;
		public static decimal		Steuersatz083					= 8.3M;
		public static decimal		Steuersatz15					= 15;
		public static decimal		Steuersatz16					= 16;
		public static decimal		Steuersatz19					= 19;
	
		/// <summary>
		/// Process-wide cache shared by every GetFibuParameter caller. Save points it at the
		/// instance that was just saved, and VorlJahresAbschluss replaces it with a freshly loaded
		/// one.
		/// </summary>
		private static FiBuParameter staticParameter = null;

		public static FiBuParameter GetFibuParameter()
		{
			// Uses the logged-in user and the normal loading path, never the reset path.
			return GetFibuParameter(User.Current,false);
		}

		public static FiBuParameter GetFibuParameter(User User)
		{
			return GetFibuParameter(User,false);
		}

		/// <summary>
		/// Only the first call constructs an instance. Later calls return the cached object
		/// whatever User or ErsteEinrichtung they pass, so ErsteEinrichtung=true resets nothing
		/// once the cache is filled; FiBuRücksetzen resets an existing instance instead.
		/// </summary>
		public static FiBuParameter GetFibuParameter(User User, bool ErsteEinrichtung)
		{
			if (staticParameter == null)
				staticParameter = new FiBuParameter(User,ErsteEinrichtung);
	
			return staticParameter;
		}
		#endregion
		
		#region (in)sichtbar
		/// <summary>
		/// Connection taken from the user in the constructor. Every query, lock and transaction of
		/// this class goes through it.
		/// </summary>
		private DB_Connection							dbConn;
		private User									user;
		/// <summary>
		/// Edit lock on the fibuparameter row. Load or ErsteFiBuEinrichtung creates it, and until
		/// then Editiermodus, QueryEditmode and LeaveEditmode would dereference null.
		/// </summary>
		private DataRowLocker							rowVersionInfo;
		private ZephirDate								startFibu;
		
		/// <summary>
		/// These setting objects stay null until loaded or assigned; their getters substitute a
		/// default when they find null.
		/// </summary>
		private AufteilungsTyp							aufteilung;
		private Kontonummern							kontoNr;
		private Maske									maske;
		private SachKontoRahmen							sKR;
		private Abrechnungsintervall					ustVoranmeldung;
		private Abrechnungsintervall					qStintervall;
		private KennzeichenEinstellung kennzeichenEinstellung;
		private DatevSchnittstelle						datev;
		private Steuerschlüssel.Steuerschlüssel							qStSchlüsselGewinn;
		private Steuerschlüssel.Steuerschlüssel							qStSchlüsselGwSt;
		private Steuerschlüssel.Steuerschlüssel							qStSchlüsselMwSt;
		private Steuerschlüssel.Steuerschlüssel							steuerschlüsselEinkauf;
		private Steuerschlüssel.Steuerschlüssel							steuerschlüsselVerkauf;

		/// <summary>
		/// Business year object. DateBeginnJahr, DateEndeJahr and RumpfJahr dereference it, so they
		/// only work after Load or ErsteFiBuEinrichtung has set it.
		/// </summary>
		private GeschaeftsJahr							jahr					= null;
		/// <summary>
		/// Dunning level objects, each built on first property access for the owning user and then
		/// kept for the life of this instance.
		/// </summary>
		private MahnStufe								mahnStufe0				= null;
		private MahnStufe								mahnStufe1				= null;
		private MahnStufe								mahnStufe2				= null;
		private MahnStufe								mahnStufe3				= null;
		private MahnStufe								mahnStufeZinsen			= null;
		private MahnwesenEinrichtung					mahnwesen				= null;

		/// <summary>
		/// Cached account objects. Each one pairs with an ...ID field further down, and the ID is
		/// the value that is persisted; the object is rebuilt from the ID when the two disagree.
		/// </summary>
		private IKontoInterface							aufwendungenKurskonto	= null;
		private IKontoInterface							erlöskonto				= null;
		private IKontoInterface							erträgeKurskonto		= null;
		private IKontoInterface							forderungenkonto		= null;
		private IKontoInterface							hauptkassekonto			= null;
		private IKontoInterface							kassekonto				= null;
		private IKontoInterface							kostenkonto				= null;
		private IKontoInterface							kuSkontikonto			= null;
		private IKontoInterface							kuSkontikontoSrv		= null;
		private IKontoInterface							liSkontikonto			= null;
		private IKontoInterface							mwsteuerkontoSrv		= null;
		private IKontoInterface							mwStkonto				= null;
		private IKontoInterface							postenkonto				= null;
		private IKontoInterface							postenkontoKasse		= null;
		private IKontoInterface							qStGewinnEinkaufkonto	= null;
		private IKontoInterface							qStGewinnVerkaufkonto	= null;
		private IKontoInterface							qStGwStEinkaufkonto		= null;
		private IKontoInterface							qStGwStVerkaufkonto		= null;
		private IKontoInterface							qStMwStEinkaufkonto		= null;
		private IKontoInterface							qStMwStVerkaufkonto		= null;
		private IKontoInterface							saldenvortragKukonto	= null;
		private IKontoInterface							saldenvortragLikonto	= null;
		private IKontoInterface							saldenvortragSKkonto	= null;
		private IKontoInterface							transitKasseKonto		= null;
		private IKontoInterface							verbindlichkeitenkonto	= null;
		private IKontoInterface							vorsteuerkonto			= null;
		private IKontoInterface							vorsteuerkontoSrv		= null;

		private bool									belegeEinzelnVerbuchen;
		/// <summary>
		/// Set by callers. Save checks it to decide whether booking periods must be rebuilt, and
		/// Save does not reset it.
		/// </summary>
		private bool									dateBeginnGeändert		= false;
		private bool									eingerichtet;
		private bool									isNew;
		private bool									kstRechnung;
		private bool									ktrRechnung;
		private bool									modified;
		private bool									nullBelegeVerbuchen;
		private bool									sollBesteuerung;
		private bool									vorsteuervortrag;
		
		private decimal									minBetrag;
		private decimal									vorsteuervortragBetrag;
		private decimal									zinssatz;

		/// <summary>
		/// An ID of 0 means no account is assigned, because every account setter stores 0 for null.
		/// postenkontoKasseID can also be -1 when the table lacks its column.
		/// </summary>
		private int										aufwendungenKurskontoID	= 0;
		private const int								DEFAULT_KUNDEN_ID = 1;
		private const int								DEFAULT_LIFERANT_ID = 2;
		private int										erlöskontoID			= 0;
		private int										erträgeKurskontoID		= 0;
		private int										fibuParameterID			= 0;
		private int										forderungenkontoID		= 0;
		private int										hauptkassekontoID		= 0;
		private int										jahrID					= 0;
		private int										kassekontoID			= 0;
		private int										kostenkontoID			= 0;
		private int										kreditlimitJahre;
		private int										kuSkontikontoID			= 0;
		private int										kuSkontikontoSrvID		= 0;
		private int										liSkontikontoID			= 0;
		private int										mahnRhythmus;
		private int										maxMahnStufe;
		private int										mwsteuerkontoSrvID		= 0;
		private int										mwStkontoID				= 0;
		private int										nachkomma;
		private int										postenkontoID			= 0;
		private int										postenkontoKasseID		= 0;
		private int										qStGewinnVerkaufkontoID	= 0;
		private int										qStGewinnEinkaufkontoID	= 0;
		private int										qStGwStVerkaufkontoID	= 0;
		private int										qStGwStEinkaufkontoID	= 0;
		private int										qStMwStVerkaufkontoID	= 0;
		private int										qStMwStEinkaufkontoID	= 0;
		private int										qStSchlüsselGewinnID	= 0;
		private int										qStSchlüsselGwStID		= 0;
		private int										qStSchlüsselMwStID		= 0;
		private int										saldenvortragKukontoID	= 0;
		private int										saldenvortragLikontoID	= 0;
		private int										saldenvortragSKkontoID	= 0;
		private int										stSchlEinkaufID			= 0;
		private int										stSchlVerkaufID			= 0;
		private int										transitKasseKontoID		= 0;
		private int										verbindlichkeitenkontoID = 0;
		private int										vorsteuerkontoID		= 0;
		private int										vorsteuerkontoSrvID		= 0;
		private int										zahlungsfrist;
		private int										zinsenMahnStufe;
		private sbyte									zmOption				= 0;

		/// <summary>
		/// Tax key numbers that Steuerschlüssel19ProzentLaden tries first within the current chart,
		/// before it falls back to any 19 percent key of the matching kind.
		/// </summary>
		private int STEUERSCHLUESSEL_EINKAUF = 519; // 19% VSt
		private int STEUERSCHLUESSEL_VERKAUF = 19; // 19% MwSt
		#endregion

		#region Constructors (1)

		/// <summary>
		/// Private, so instances come only from GetFibuParameter and VorlJahresAbschluss. With a
		/// null user nothing is read: dbConn stays null and every field keeps its default.
		/// </summary>
		private FiBuParameter(User User, bool ErsteEinrichtung)
		{
			user = User;
			if(user != null)
			{
				dbConn = user.Datenbankverbindung;
				// The reset path deletes bookings and setup data, so only first-time setup passes
				// true.
				if (ErsteEinrichtung)
					ErsteFiBuEinrichtung();
				else
					Load();
			}
		}

		#endregion Constructors

		#region Properties (76)

		/// <summary>
		/// Gibt die Kennzeichen-Einstellung zurück oder legt sie fest.
		/// Über die Umsatzsteuer-Id, Steuernummer, Identifikationsnummer oder Lastschriftmandat wird ein 
		/// entsprechendes Kennzeichen festgelegt.
		/// </summary>
		public KennzeichenEinstellung KennzeichenEinstellung {
			// Load fills this from column eKennzeichen and Save writes it back.
			get{ return kennzeichenEinstellung; }
			set { kennzeichenEinstellung = value; }
		}

		/// <summary>
		/// Built lazily for level 0; Load does not discard the cached object.
		/// </summary>
		public MahnStufe MahnStufe0
		{
			get
			{
				if(mahnStufe0 == null)
					mahnStufe0 = new MahnStufe(user, 0);

				return mahnStufe0;
			}
		}

		public MahnStufe MahnStufe1
		{
			get
			{
				if(mahnStufe1 == null)
					mahnStufe1 = new MahnStufe(user, 1);

				return mahnStufe1;
			}
		}

		public MahnStufe MahnStufe2
		{
			get
			{
				if(mahnStufe2 == null)
					mahnStufe2 = new MahnStufe(user, 2);

				return mahnStufe2;
			}
		}

		/// <summary>
		/// Level 3 also supplies the fee that UpdateMahnStufe copies to all higher levels.
		/// </summary>
		public MahnStufe MahnStufe3
		{
			get
			{
				if(mahnStufe3 == null)
					mahnStufe3 = new MahnStufe(user, 3);

				return mahnStufe3;
			}
		}

		/// <summary>
		/// The level number comes from ZinsenMahnStufe at first access only. Changing
		/// ZinsenMahnStufe later does not replace an object that is already cached.
		/// </summary>
		public MahnStufe MahnStufeZinsen
		{
			get
			{
				if(mahnStufeZinsen == null)
					mahnStufeZinsen = new MahnStufe(user, ZinsenMahnStufe);

				return mahnStufeZinsen;
			}
			set
			{
				// Builds a new MahnStufe from the given level number rather than keeping the
				// passed object. A null value throws a NullReferenceException when MahnStufeNr is
				// read.
				mahnStufeZinsen = new MahnStufe(user,value.MahnStufeNr);
			}
		}

		public AufteilungsTyp AufteilungBuchung
		{
			get
			{
				// A null field, for example before Load, defaults to splitting everything.
				if(aufteilung == null)
					aufteilung = AufteilungsTyp.allesAufteilen;

				return aufteilung;
			}
			set
			{
				aufteilung = value;
			}
		}

		public Abrechnungsintervall UStVoranmeldung
		{
			get
			{
				// The default depends on the chart: monthly for most charts, two-monthly for the
				// Colombian chart. Reading SKR here can itself store SKR03 as the chart.
				if(ustVoranmeldung == null)
				{
					if(!SKRKolumbienEingestellt)
						ustVoranmeldung = Abrechnungsintervall.Monatliche;
					else
						ustVoranmeldung = Abrechnungsintervall.Zweimonatlich;
				}

				return ustVoranmeldung;
			}
			set
			{
				ustVoranmeldung = value;
			}
		}

		public Abrechnungsintervall QStintervall
		{
			get
			{
				// Whatever the chart, the default ends up monthly.
				if(qStintervall == null)
				{
					if(!SKRKolumbienEingestellt)
						qStintervall = Abrechnungsintervall.Monatliche;
					else
						qStintervall = Abrechnungsintervall.Monatliche;
				}

				return qStintervall;
			}
			set
			{
				qStintervall = value;
			}
		}

		public DatevSchnittstelle DatevSchnittstelle
		{
			get
			{
				// The default is no export.
				if(datev == null)
					datev = DatevSchnittstelle.keineAuslagerung;

				return datev;
			}
			set
			{
				datev = value;
			}
		}

		public Maske Maske
		{
			set{ maske = value; }
			get{ return maske; }
		}

		public SachKontoRahmen SKR
		{
			get
			{
				// The getter stores SKR03 into the field when the field is null, so a read can
				// change state.
				if(sKR == null)
					return sKR = SachKontoRahmen.SKR03;
				else
					return sKR;
			}
			set{ sKR = value; }
		}

		public Kontonummern Kontonummern
		{
			get
			{
				// Derived from the longest account number of the chart on first access; see
				// kontonummernfestlegen.
				if (kontoNr == null)
					kontonummernfestlegen();

				return kontoNr;
			}
			set{ kontoNr = value; }
		}

		public DateTime DateBeginnJahr
		{
			// Writes straight into the business year object. It does not set
			// DateBeginnJahrGeändert, so callers must set that flag themselves if Save should
			// rebuild the periods.
			set{ jahr.DateBeginn = value; }
			get{ return jahr.DateBeginn; }
		}

		public DateTime DateEndeJahr
		{
			set{ jahr.DateEnde = value; }
			get{ return jahr.DateEnde; }
		}

		public ZephirDate StartFibu
		{
			set{ startFibu = value; }
			get{ return startFibu; }
		}

		/// <summary>
		/// Lazy account pattern shared by all account properties below: the getter builds a
		/// SachKonto from the stored ID only when the ID is valid and the cache is empty or holds a
		/// different ID. With an invalid ID it returns whatever object is cached, which is null
		/// after Load. The setter stores value.ID, or 0 for null. Stored in column
		/// KontoAufwendungenKursdiff.
		/// </summary>
		public IKontoInterface AufwendungenKurskonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(aufwendungenKurskontoID))
                {
					// The ID comparison catches IDs that Load rewrote while an older object was
					// still cached.
					if(aufwendungenKurskonto == null || (aufwendungenKurskonto != null && aufwendungenKurskontoID != aufwendungenKurskonto.ID))
						aufwendungenKurskonto = new SachKonto(aufwendungenKurskontoID);
                }

				return aufwendungenKurskonto;
			}
			set
			{
				aufwendungenKurskontoID = value == null ? 0 : value.ID;
				aufwendungenKurskonto = value;
			}
		}

        /// <summary>
        /// Same lazy pattern; persisted as KontoErloese. UmstellungSKR assigns the chart's default
        /// revenue account here.
        /// </summary>
        public IKontoInterface Erlöskonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(erlöskontoID))
                {
					if(erlöskonto == null || (erlöskonto != null && erlöskontoID != erlöskonto.ID))
						erlöskonto = new SachKonto(erlöskontoID);
                }

				return erlöskonto;
			}
			set
			{
				erlöskontoID = value == null ? 0 : value.ID;
				erlöskonto = value;
			}
        }

		/// <summary>
		/// Same lazy pattern; persisted as KontoErtraegeKursdiff.
		/// </summary>
		public IKontoInterface ErträgeKurskonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(erträgeKurskontoID))
                {
					if(erträgeKurskonto == null || (erträgeKurskonto != null && erträgeKurskontoID != erträgeKurskonto.ID))
						erträgeKurskonto = new SachKonto(erträgeKurskontoID);
                }

				return erträgeKurskonto;
			}
			set
			{
				erträgeKurskontoID = value == null ? 0 : value.ID;
				erträgeKurskonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoForderungen.
		/// </summary>
		public IKontoInterface Forderungenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(forderungenkontoID))
                {
					if(forderungenkonto == null || (forderungenkonto != null && forderungenkontoID != forderungenkonto.ID))
						forderungenkonto = new SachKonto(forderungenkontoID);
                }

				return forderungenkonto;
			}
			set
			{
				forderungenkontoID = value == null ? 0 : value.ID;
				forderungenkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoHauptkasse.
		/// </summary>
		public IKontoInterface Hauptkassekonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(hauptkassekontoID))
                {
					if(hauptkassekonto == null || (hauptkassekonto != null && hauptkassekontoID != hauptkassekonto.ID))
						hauptkassekonto = new SachKonto(hauptkassekontoID);
                }

				return hauptkassekonto;
			}
			set
			{
				hauptkassekontoID = value == null ? 0 : value.ID;
				hauptkassekonto = value;
			}
		}

        /// <summary>
        /// Same lazy pattern; persisted as KontoKasse.
        /// </summary>
        public IKontoInterface Kassekonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(kassekontoID))
                {
					if(kassekonto == null || (kassekonto != null && kassekontoID != kassekonto.ID))
						kassekonto = new SachKonto(kassekontoID);
                }

				return kassekonto;
			}
			set
			{
				kassekontoID = value == null ? 0 : value.ID;
				kassekonto = value;
			}
        }

        /// <summary>
        /// Same lazy pattern; persisted as KontoKosten.
        /// </summary>
        public IKontoInterface Kostenkonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(kostenkontoID))
                {
					if(kostenkonto == null || (kostenkonto != null && kostenkontoID != kostenkonto.ID))
						kostenkonto = new SachKonto(kostenkontoID);
                }

				return kostenkonto;
			}
			set
			{
				kostenkontoID = value == null ? 0 : value.ID;
				kostenkonto = value;
			}
        }

        /// <summary>
        /// Same lazy pattern; persisted as KontoKuSkonti.
        /// </summary>
        public IKontoInterface KuSkontikonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(kuSkontikontoID))
                {
					if(kuSkontikonto == null || (kuSkontikonto != null && kuSkontikontoID != kuSkontikonto.ID))
						kuSkontikonto = new SachKonto(kuSkontikontoID);
                }

				return kuSkontikonto;
			}
			set
			{
				kuSkontikontoID = value == null ? 0 : value.ID;
				kuSkontikonto = value;
			}
        }

		/// <summary>
		/// Same lazy pattern; persisted as KontoKuSkontiService. UmstellungSKR clears it only for
		/// charts other than SKR03 and SKR04 and otherwise leaves it as it was.
		/// </summary>
		public IKontoInterface KuSkontikontoSrv
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kuSkontikontoSrvID))
                {
					if(kuSkontikontoSrv == null || (kuSkontikontoSrv != null && kuSkontikontoSrvID != kuSkontikontoSrv.ID))
						kuSkontikontoSrv = new SachKonto(kuSkontikontoSrvID);
                }

				return kuSkontikontoSrv;
			}
			set
			{
				kuSkontikontoSrvID = value == null ? 0 : value.ID;
				kuSkontikontoSrv = value;
			}
		}

        /// <summary>
        /// Same lazy pattern; persisted as KontoLiSkonti.
        /// </summary>
        public IKontoInterface LiSkontikonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(liSkontikontoID))
                {
					if(liSkontikonto == null || (liSkontikonto != null && liSkontikontoID != liSkontikonto.ID))
						liSkontikonto = new SachKonto(liSkontikontoID);
                }

				return liSkontikonto;
			}
			set
			{
				liSkontikontoID = value == null ? 0 : value.ID;
				liSkontikonto = value;
			}
        }

        /// <summary>
        /// Same lazy pattern; persisted as KontoMwSt.
        /// </summary>
        public IKontoInterface MwStkonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(mwStkontoID))
                {
					if(mwStkonto == null || (mwStkonto != null && mwStkontoID != mwStkonto.ID))
						mwStkonto = new SachKonto(mwStkontoID);
                }

				return mwStkonto;
			}
			set
			{
				mwStkontoID = value == null ? 0 : value.ID;
				mwStkonto = value;
			}
        }

		/// <summary>
		/// Backed by the fields mwsteuerkontoSrv and mwsteuerkontoSrvID; persisted as
		/// KontoMwStService.
		/// </summary>
		public IKontoInterface MwStkontoSrv
		{
			get
			{
				if(DatensatzToolkit.IsValidID(mwsteuerkontoSrvID))
                {
					if(mwsteuerkontoSrv == null || (mwsteuerkontoSrv != null && mwsteuerkontoSrvID != mwsteuerkontoSrv.ID))
						mwsteuerkontoSrv = new SachKonto(mwsteuerkontoSrvID);
                }

				return mwsteuerkontoSrv;
			}
			set
			{
				mwsteuerkontoSrvID = value == null ? 0 : value.ID;
				mwsteuerkontoSrv = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStGewinnEinkauf. UmstellungSKR sets it to null
		/// first whenever the current chart is not Colombian.
		/// </summary>
		public IKontoInterface QStGewinnEinkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStGewinnEinkaufkontoID))
                {
					if(qStGewinnEinkaufkonto == null || (qStGewinnEinkaufkonto != null && qStGewinnEinkaufkontoID != qStGewinnEinkaufkonto.ID))
						qStGewinnEinkaufkonto = new SachKonto(qStGewinnEinkaufkontoID);
                }

				return qStGewinnEinkaufkonto;
			}
			set
			{
				qStGewinnEinkaufkontoID = value == null ? 0 : value.ID;
				qStGewinnEinkaufkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStGewinnVerkauf, and cleared the same way on a
		/// chart change from a non-Colombian chart.
		/// </summary>
		public IKontoInterface QStGewinnVerkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStGewinnVerkaufkontoID))
                {
					if(qStGewinnVerkaufkonto == null || (qStGewinnVerkaufkonto != null && qStGewinnVerkaufkontoID != qStGewinnVerkaufkonto.ID))
						qStGewinnVerkaufkonto = new SachKonto(qStGewinnVerkaufkontoID);
                }

				return qStGewinnVerkaufkonto;
			}
			set
			{
				qStGewinnVerkaufkontoID = value == null ? 0 : value.ID;
				qStGewinnVerkaufkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStGwStEinkauf.
		/// </summary>
		public IKontoInterface QStGwStEinkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStGwStEinkaufkontoID))
                {
					if(qStGwStEinkaufkonto == null || (qStGwStEinkaufkonto != null && qStGwStEinkaufkontoID != qStGwStEinkaufkonto.ID))
						qStGwStEinkaufkonto = new SachKonto(qStGwStEinkaufkontoID);
                }

				return qStGwStEinkaufkonto;
			}
			set
			{
				qStGwStEinkaufkontoID = value == null ? 0 : value.ID;
				qStGwStEinkaufkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStGwStVerkauf.
		/// </summary>
		public IKontoInterface QStGwStVerkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStGwStVerkaufkontoID))
                {
					if(qStGwStVerkaufkonto == null || (qStGwStVerkaufkonto != null && qStGwStVerkaufkontoID != qStGwStVerkaufkonto.ID))
						qStGwStVerkaufkonto = new SachKonto(qStGwStVerkaufkontoID);
                }

				return qStGwStVerkaufkonto;
			}
			set
			{
				qStGwStVerkaufkontoID = value == null ? 0 : value.ID;
				qStGwStVerkaufkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStMwStEinkauf.
		/// </summary>
		public IKontoInterface QStMwStEinkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStMwStEinkaufkontoID))
                {
					if(qStMwStEinkaufkonto == null || (qStMwStEinkaufkonto != null && qStMwStEinkaufkontoID != qStMwStEinkaufkonto.ID))
						qStMwStEinkaufkonto = new SachKonto(qStMwStEinkaufkontoID);
                }

				return qStMwStEinkaufkonto;
			}
			set
			{
				qStMwStEinkaufkontoID = value == null ? 0 : value.ID;
				qStMwStEinkaufkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoQStMwStVerkauf.
		/// </summary>
		public IKontoInterface QStMwStVerkaufkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(qStMwStVerkaufkontoID))
                {
					if(qStMwStVerkaufkonto == null || (qStMwStVerkaufkonto != null && qStMwStVerkaufkontoID != qStMwStVerkaufkonto.ID))
						qStMwStVerkaufkonto = new SachKonto(qStMwStVerkaufkontoID);
                }

				return qStMwStVerkaufkonto;
			}
			set
			{
				qStMwStVerkaufkontoID = value == null ? 0 : value.ID;
				qStMwStVerkaufkonto = value;
			}
		}

        /// <summary>
        /// Same lazy pattern; persisted as KontoPosten.
        /// </summary>
        public IKontoInterface Postenkonto
        {
			get
			{
				if(DatensatzToolkit.IsValidID(postenkontoID))
                {
					if(postenkonto == null || (postenkonto != null && postenkontoID != postenkonto.ID))
						postenkonto = new SachKonto(postenkontoID);
                }

				return postenkonto;
			}
			set
			{
				postenkontoID = value == null ? 0 : value.ID;
				postenkonto = value;
			}
        }

        /// <summary>
        /// Load does not clear this cached object; the ID check in the getter replaces it when the
        /// loaded ID differs. Load stores -1 when the column is absent, and Save writes the column
        /// only if it exists.
        /// </summary>
        public IKontoInterface PostenkontoKasse
        {
			get
			{
				if(DatensatzToolkit.IsValidID(postenkontoKasseID))
                {
					if(postenkontoKasse == null || (postenkontoKasse != null && postenkontoKasseID != postenkontoKasse.ID))
						postenkontoKasse = new SachKonto(postenkontoKasseID);
                }

				return postenkontoKasse;
			}
			set
			{
				postenkontoKasseID = value == null ? 0 : value.ID;
				postenkontoKasse = value;
			}
        }

		/// <summary>
		/// Same lazy pattern; persisted as KontoSaldenvortragKu.
		/// </summary>
		public IKontoInterface SaldenvortragKukonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragKukontoID))
                {
					if(saldenvortragKukonto == null || (saldenvortragKukonto != null && saldenvortragKukontoID != saldenvortragKukonto.ID))
						saldenvortragKukonto = new SachKonto(saldenvortragKukontoID);
                }

				return saldenvortragKukonto;
			}
			set
			{
				saldenvortragKukontoID = value == null ? 0 : value.ID;
				saldenvortragKukonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoSaldenvortragLi.
		/// </summary>
		public IKontoInterface SaldenvortragLikonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragLikontoID))
                {
					if(saldenvortragLikonto == null || (saldenvortragLikonto != null && saldenvortragLikontoID != saldenvortragLikonto.ID))
						saldenvortragLikonto = new SachKonto(saldenvortragLikontoID);
                }

				return saldenvortragLikonto;
			}
			set
			{
				saldenvortragLikontoID = value == null ? 0 : value.ID;
				saldenvortragLikonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoSaldenvortragSK.
		/// </summary>
		public IKontoInterface SaldenvortragSKkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(saldenvortragSKkontoID))
                {
					if(saldenvortragSKkonto == null || (saldenvortragSKkonto != null && saldenvortragSKkontoID != saldenvortragSKkonto.ID))
						saldenvortragSKkonto = new SachKonto(saldenvortragSKkontoID);
                }

				return saldenvortragSKkonto;
			}
			set
			{
				saldenvortragSKkontoID = value == null ? 0 : value.ID;
				saldenvortragSKkonto = value;
			}
		}

		/// <summary>
		/// Persisted as KontoTransitKasse. Load does not null its cache, and UmstellungSKR never
		/// assigns it in any branch.
		/// </summary>
		public IKontoInterface TransitKasseKonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(transitKasseKontoID))
                {
					if(transitKasseKonto == null || (transitKasseKonto != null && transitKasseKontoID != transitKasseKonto.ID))
						transitKasseKonto = new SachKonto(transitKasseKontoID);
                }

				return transitKasseKonto;
			}
			set
			{
				transitKasseKontoID = value == null ? 0 : value.ID;
				transitKasseKonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoVerbindlichkeiten.
		/// </summary>
		public IKontoInterface Verbindlichkeitenkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(verbindlichkeitenkontoID))
                {
					if(verbindlichkeitenkonto == null || (verbindlichkeitenkonto != null && verbindlichkeitenkontoID != verbindlichkeitenkonto.ID))
						verbindlichkeitenkonto = new SachKonto(verbindlichkeitenkontoID);
                }

				return verbindlichkeitenkonto;
			}
			set
			{
				verbindlichkeitenkontoID = value == null ? 0 : value.ID;
				verbindlichkeitenkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoVorsteuer.
		/// </summary>
		public IKontoInterface Vorsteuerkonto
		{
			get
			{
				if(DatensatzToolkit.IsValidID(vorsteuerkontoID))
                {
					if(vorsteuerkonto == null || (vorsteuerkonto != null && vorsteuerkontoID != vorsteuerkonto.ID))
						vorsteuerkonto = new SachKonto(vorsteuerkontoID);
                }

				return vorsteuerkonto;
			}
			set
			{
				vorsteuerkontoID = value == null ? 0 : value.ID;
				vorsteuerkonto = value;
			}
		}

		/// <summary>
		/// Same lazy pattern; persisted as KontoVorsteuerService. UmstellungSKR only clears it for
		/// charts other than SKR03 and SKR04.
		/// </summary>
		public IKontoInterface VorsteuerkontoSrv
		{
			get
			{
				if(DatensatzToolkit.IsValidID(vorsteuerkontoSrvID))
                {
					if(vorsteuerkontoSrv == null || (vorsteuerkontoSrv != null && vorsteuerkontoSrvID != vorsteuerkontoSrv.ID))
						vorsteuerkontoSrv = new SachKonto(vorsteuerkontoSrvID);
                }

				return vorsteuerkontoSrv;
			}
			set
			{
				vorsteuerkontoSrvID = value == null ? 0 : value.ID;
				vorsteuerkontoSrv = value;
			}
		}
		
        /// <summary>
        /// The tax-key variant of the lazy pattern: objects come from
        /// Steuerschlüssel.LoadSpeicherobjekt. Save writes qStSchlüsselGewinnID through
        /// NullsafeInt, not this object.
        /// </summary>
        public Steuerschlüssel.Steuerschlüssel QStschlüsselGewinn
        {
			get
			{
				if(DatensatzToolkit.IsValidID(qStSchlüsselGewinnID))
                {
					if(qStSchlüsselGewinn == null || (qStSchlüsselGewinn != null && qStSchlüsselGewinnID != qStSchlüsselGewinn.ID))
						qStSchlüsselGewinn = Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGewinnID);
                }

				return qStSchlüsselGewinn;
			}
			set
			{
				qStSchlüsselGewinnID = value == null ? 0 : value.ID;
				qStSchlüsselGewinn = value;
			}
        }

        public Steuerschlüssel.Steuerschlüssel QStschlüsselGwSt
        {
			get
			{
				if(DatensatzToolkit.IsValidID(qStSchlüsselGwStID))
                {
					if(qStSchlüsselGwSt == null || (qStSchlüsselGwSt != null && qStSchlüsselGwStID != qStSchlüsselGwSt.ID))
						qStSchlüsselGwSt = Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGwStID);
                }

				return qStSchlüsselGwSt;
			}
			set
			{
				qStSchlüsselGwStID = value == null ? 0 : value.ID;
				qStSchlüsselGwSt = value;
			}
        }

        public Steuerschlüssel.Steuerschlüssel QStschlüsselMwSt
        {
			get
			{
				if(DatensatzToolkit.IsValidID(qStSchlüsselMwStID))
                {
					if(qStSchlüsselMwSt == null || (qStSchlüsselMwSt != null && qStSchlüsselMwStID != qStSchlüsselMwSt.ID))
						qStSchlüsselMwSt = Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselMwStID);
                }

				return qStSchlüsselMwSt;
			}
			set
			{
				qStSchlüsselMwStID = value == null ? 0 : value.ID;
				qStSchlüsselMwSt = value;
			}
        }

		/// <summary>
		/// Besides valid IDs, the getter also accepts the ID of the null key, looked up for
		/// User.Current by NullSchlüsselNummer. That lookup runs on every read whose stored ID
		/// fails IsValidID.
		/// </summary>
		public Steuerschlüssel.Steuerschlüssel SteuerschlüsselEinkauf
        {
			get
			{
				if(DatensatzToolkit.IsValidID(stSchlEinkaufID) || stSchlEinkaufID == Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
                {
					if(steuerschlüsselEinkauf == null || (steuerschlüsselEinkauf != null && stSchlEinkaufID != steuerschlüsselEinkauf.ID))
						steuerschlüsselEinkauf = Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(stSchlEinkaufID);
                }

				return steuerschlüsselEinkauf;
			}
			set
			{
				// A null value stores the null key's ID rather than 0, so a cleared purchase tax
				// key still points at a key row. The lookup uses User.Current, not this instance's
				// user.
				stSchlEinkaufID = value == null ? Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID : value.ID;
				steuerschlüsselEinkauf = value;
			}
        }

        /// <summary>
        /// Mirrors SteuerschlüsselEinkauf for the sales key, including the null-key handling.
        /// </summary>
        public Steuerschlüssel.Steuerschlüssel SteuerschlüsselVerkauf
        {
			get
			{
				if(DatensatzToolkit.IsValidID(stSchlVerkaufID) || stSchlVerkaufID == Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
                {
					if(steuerschlüsselVerkauf == null || (steuerschlüsselVerkauf != null && stSchlVerkaufID != steuerschlüsselVerkauf.ID))
						steuerschlüsselVerkauf = Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(stSchlVerkaufID);
                }

				return steuerschlüsselVerkauf;
			}
			set
			{
				stSchlVerkaufID = value == null ? Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID : value.ID;
				steuerschlüsselVerkauf = value;
			}
        }

		/// <summary>
		/// Set by Load and ErsteFiBuEinrichtung. Save calls its Save, so it must be set before
		/// saving.
		/// </summary>
		public MahnwesenEinrichtung Mahnwesen
		{
			get
			{
				return mahnwesen;
			}
		}

		public bool BelegeEinzelnVerbuchen
		{
			set{ belegeEinzelnVerbuchen = value; }
			get{ return belegeEinzelnVerbuchen; }
		}

		public bool BelegeVorhanden
		{
			get
			{
				// Counts purchase document positions whose cost account differs from the tax key's
				// revenue account or from its cost account. Any count text other than "0" yields
				// true.
				return dbConn.gettext("SELECT COUNT(*) "+
								   "FROM bestellungartikelpositionen bap inner join steuerschluessel st on bap.steuerschluesselID=st.SteuerschluesselID inner join einkaufbeleg eb on bap.BestellungID=eb.BelegID " +
								   "WHERE (bap.kostenkontoID <> st.ErloesKonto or bap.kostenkontoID <> st.KostenKonto) ") != "0";
			}
		}

		public bool DateBeginnJahrGeändert
		{
			set{ dateBeginnGeändert = value; }
			get{ return dateBeginnGeändert; }
		}

		public bool Editiermodus
		{
			// Needs rowVersionInfo, which exists only after Load or first setup.
			get{ return rowVersionInfo.Editiermodus; }
		}

		public bool Eingerichtet
		{
			set{ eingerichtet = value; }
			get{ return eingerichtet; }
		}

		public bool IsNew
		{
			get{ return isNew; }
		}

		public bool KSTRechnung
		{
			set{ kstRechnung = value; }
			get{ return kstRechnung; }
		}

		public bool KTRRechnung
		{
			set{ ktrRechnung = value; }
			get{ return ktrRechnung; }
		}

		public bool MandantBebucht
		{
			get
			{
				// Reads at most one booking ID. Any non-null result counts as booked, and
				// ErsteBuchungsperiodeSetzen refuses to run in that case.
				return dbConn.gettext("SELECT BuchungID FROM buchung LIMIT 1") != null;
			}
		}
		
		public bool Modified
		{
			set{ modified = value; }
			get{ return modified; }
		}

		public bool NullBelegeVerbuchen
		{
			set{ nullBelegeVerbuchen = value; }
			get{ return nullBelegeVerbuchen; }
		}

		public bool Quellensteuermöglich
		{
			get
			{
				// Uses the field sKR directly, so the SKR03 default of the SKR property is not
				// applied here. It also requires at least one withholding-tax license.
				return SachKontoRahmen.IstKolumbien(sKR.ID) && Lizenzen.GetLicenseCount(LizenzTyp.Quellensteuer) > 0;
			}
		}

        public bool RumpfJahr
        {
            set { jahr.RumpfJahr = value; }
            get { return jahr.RumpfJahr; }
        }

		public bool SKR98Eingestellt
		{
			get
			{
				return SachKontoRahmen.IstSKR98(SKR.ID);
			}
		}

		public bool SKRKolumbienEingestellt
		{
			get
			{
				return (SachKontoRahmen.IstKolumbien(SKR.ID));
			}
		}

		public bool SollBesteuerung
		{
			set{ sollBesteuerung = value; }
			get{ return sollBesteuerung; }
		}

		public bool Vorsteuervortrag
		{
			set{ vorsteuervortrag = value; }
			get{ return vorsteuervortrag; }
		}

		public decimal MinBetrag
		{
			set{ minBetrag = value; }
			get{ return minBetrag; }
		}

		public decimal VorsteuervortragBetrag
		{
			set{ vorsteuervortragBetrag = value; }
			get{ return vorsteuervortragBetrag; }
		}

		public decimal Zinssatz
		{
			set{ zinssatz = value; }
			get{ return zinssatz; }
		}
	    
		public int ID
		{
			get{ return fibuParameterID; }
		}

		public int JahrID
		{
			get{ return jahrID; }
		}

		public int KreditlimitJahre
		{
			set{ kreditlimitJahre = value; }
			get{ return kreditlimitJahre; }
		}

		public int MahnRhythmus
		{
			set{ mahnRhythmus = value; }
			get{ return mahnRhythmus; }
		}

		public int MaxMahnStufe
		{
			// Values of zero or below are stored as 1. For example, setting -3 stores 1. The
			// getter also maps the default 0 to 1, so callers never see a level below 1.
			set{ maxMahnStufe = value <= 0? 1 : value; }
			get
			{ 
				if (maxMahnStufe > 0)
					return maxMahnStufe;
				else
					return 1;
			}
		}

		public int NachkommaStelle
		{
			set{ nachkomma = value; }
			get{ return nachkomma; }
		}

		public int QStSchlüsselGewinnID
		{
			get{ return qStSchlüsselGewinnID; }
		}

		public int QStSchlüsselGwStID
		{
			get{ return qStSchlüsselGwStID; }
		}

		public int QStSchlüsselMwStID
		{
			get{ return qStSchlüsselMwStID; }
		}

		public int StSchlEinkaufID
		{
			get{ return stSchlEinkaufID; }
		}

		public int StSchlVerkaufID
		{
			get{ return stSchlVerkaufID; }
		}

		public int Zahlungsfrist
		{
			set{ zahlungsfrist = value; }
			get{ return zahlungsfrist; }
		}

		public int ZinsenMahnStufe
		{
			// Same clamping as MaxMahnStufe. The value also chooses the level for MahnStufeZinsen
			// on its first access.
			set{ zinsenMahnStufe = value <= 0? 1 : value; }
			get
			{
				if (zinsenMahnStufe > 0)
					return zinsenMahnStufe;
				else
					return 1;
			}
		}

		public sbyte ZM_Option
		{
			set{ zmOption = value; }
			get{ return zmOption; }
		}
		#endregion Properties

		#region Methods (27)

		// Private Methods (18) 

        private void Clone_FiBuParameter()
        {
            // Copies the current row under the key SKR.ID + 100, so each chart keeps its own saved
            // copy. For example, chart ID 3 is copied to row 103. The target row must not exist
            // yet, which is why UmstellungSKR deletes it first.
            int newID = SKR.ID + 100;

			// The column list comes from the fields of the schema class, so new columns there are
			// copied automatically.
			List<string> colNames = Support.GetFieldNames(typeof(FibuparameterTable));
			string fibuParameterId = new FibuparameterTable("fp").FiBuParameterID.ColumnName;

            StringBuilder qbld = new StringBuilder("INSERT INTO fibuparameter(");
			foreach (string colName in colNames)
				qbld.Append(colName).Append(',');
			// Replaces the trailing comma with the closing parenthesis of the column list.
			qbld[qbld.Length - 1] = ')';

            qbld.Append("\nSELECT ");
			// Copies every column as-is except the ID column, which gets the new literal ID.
			foreach (string colName in colNames)
				qbld.Append(colName == fibuParameterId ? newID.ToString() : colName).Append(',');
			// Blanks out the trailing comma of the SELECT list.
			qbld[qbld.Length - 1] = ' ';

            qbld.Append("\nFROM fibuparameter WHERE FiBuParameterID=" + ID.ToString());

            dbConn.nonquery(qbld.ToString());
        }
        
		

		private DataRowLocker CreateRowVersionInfo()
		{
			// Locks the row identified by the current ID. That value is 0 until Load has read a
			// row.
			return new DataRowLocker(user, "fibuparameter", "FiBuParameterID", ID);
		}

		/// <summary>
		/// Resets all booking data inside its own transaction. It zeroes the balance columns of
		/// cost centres, personal accounts and ledger accounts through empty conditions, and marks
		/// unprotected purchase documents as unbooked and unpaid. It then deletes payments, open
		/// items, bookings, cash books, recurring bookings, closings and advance returns. The
		/// parameter row, the business year and master data stay.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.UpdateValues("kostenstelle", "",
					new Parameter("fpSaldo2Vorjahr", 0),
					new Parameter("fpUmsatzHabenAktPeriode", 0),
					new Parameter("fpUmsatzHabenFolgePeriode", 0),
					new Parameter("fpUmsatzHabenJahr", 0),
					new Parameter("fpUmsatzHabenGesamt", 0),
					new Parameter("fpUmsatzHabenLMVorjahr", 0),
					new Parameter("fpUmsatzHabenVorjahr", 0),
					new Parameter("fpUmsatzSollAktPeriode", 0),
					new Parameter("fpUmsatzSollFolgePeriode", 0),
					new Parameter("fpUmsatzSollJahr", 0),
					new Parameter("fpUmsatzSollGesamt", 0),
					new Parameter("fpUmsatzSollLMVorjahr", 0),
					new Parameter("fpUmsatzSollVorjahr", 0));

				dbConn.UpdateValues("personenkonto", "",
					new Parameter("fpSaldo2Vorjahr", 0),
					new Parameter("fpUmsatzHabenAktPeriode", 0),
					new Parameter("fpUmsatzHabenFolgePeriode", 0),
					new Parameter("fpUmsatzHabenJahr", 0),
					new Parameter("fpUmsatzHabenLMVorjahr", 0),
					new Parameter("fpUmsatzHabenVorjahr", 0),
					new Parameter("fpUmsatzHabenVorperiode", 0),
					new Parameter("fpUmsatzHabenGesamt", 0),
					new Parameter("fpUmsatzSollAktPeriode", 0),
					new Parameter("fpUmsatzSollFolgePeriode", 0),
					new Parameter("fpUmsatzSollJahr", 0),
					new Parameter("fpUmsatzSollLMVorjahr", 0),
					new Parameter("fpUmsatzSollVorjahr", 0),
					new Parameter("fpUmsatzSollVorperiode", 0),
					new Parameter("fpUmsatzSollGesamt", 0),
					new Parameter("fpVortrag", 0),
					new Parameter("fpVortrag2Vorjahr", 0),
					new Parameter("fpVortragVorjahr", 0));

				dbConn.UpdateValues("sachkonto", "",
					new Parameter("fpSaldo2Vorjahr", 0),
					new Parameter("fpUmsatzHabenAktPeriode", 0),
					new Parameter("fpUmsatzHabenFolgePeriode", 0),
					new Parameter("fpUmsatzHabenJahr", 0),
					new Parameter("fpUmsatzHabenLMVorjahr", 0),
					new Parameter("fpUmsatzHabenVorjahr", 0),
					new Parameter("fpUmsatzHabenVorperiode", 0),
					new Parameter("fpUmsatzSollAktPeriode", 0),
					new Parameter("fpUmsatzSollFolgePeriode", 0),
					new Parameter("fpUmsatzSollJahr", 0),
					new Parameter("fpUmsatzSollLMVorjahr", 0),
					new Parameter("fpUmsatzSollVorjahr", 0),
					new Parameter("fpUmsatzSollVorperiode", 0),
					new Parameter("fpVortrag", 0),
					new Parameter("fpVortrag2Vorjahr", 0),
					new Parameter("fpVortragVorjahr", 0));

				// Only documents with bGeschuetzt=0 are reset.
				dbConn.UpdateValues("einkaufbeleg", "bGeschuetzt=0",
					new Parameter("fpBezahlt", DBNull.Value),
					new Parameter("bVerbucht", false),
					new Parameter("bBezahlt", false));

				// Assignment and position tables are cleared before their headers, for example
				// zahlungsposition before zahlung and buchungsvorgang before buchung.
				dbConn.nonquery("DELETE FROM kstkontozuordnung");
				dbConn.nonquery("DELETE FROM opmahnungzuordnung");
				dbConn.nonquery("DELETE FROM gedrucktemahn");
				dbConn.nonquery("DELETE FROM opzahlungzuordnung");
				dbConn.nonquery("DELETE FROM zahlungsposition");
				dbConn.nonquery("DELETE FROM zahlung");
				dbConn.nonquery("DELETE FROM opmeldedatensatz");
				dbConn.nonquery("DELETE FROM opauslandszv");
				dbConn.nonquery("DELETE FROM offene_posten");

				dbConn.nonquery("DELETE FROM buchungsvorgang");
				dbConn.nonquery("DELETE FROM buchung");

				dbConn.nonquery("DELETE FROM kassenbeleg");
				dbConn.nonquery("DELETE FROM kassenblatt");
				dbConn.nonquery("DELETE FROM kassenbuchuser");
				dbConn.nonquery("DELETE FROM kassenbuch");

				dbConn.nonquery("DELETE FROM wksachkonto");			// Die WK-Sachkonten-Zuordnung wird immer ID = 1 haben und muss abhänging vom 
																	// gewählten SKR aufgebaut werden.
				dbConn.nonquery("DELETE FROM wiederkehrendebuchung"); // Bzw. müssen die wiederkehrenden Buchungen gelöscht werden

				dbConn.nonquery("DELETE FROM monatsabschluss");
				dbConn.nonquery("DELETE FROM jahresabschluss");

				dbConn.nonquery("DELETE FROM ustvapositionen");
				dbConn.nonquery("DELETE FROM ustva");

				dbConn.Commit();
			}
			catch(Exception)
			{
				// Any failure undoes every step and replaces the original exception with a
				// translated generic message.
				dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen."));
			}
		}

		/// <summary>
		/// Has no transaction of its own and runs inside the caller's, either ErsteFiBuEinrichtung
		/// or Save. It throws, without deleting anything, once a booking exists.
		/// </summary>
		private void ErsteBuchungsperiodeSetzen()
		{
			// Überprüfen ob schon Buchungen in der FiBu vorhanden sind.
			// Ist dass der Fall dürfen keine Buchungsperioden eingerichtet oder gelöscht werden.
			
			if(MandantBebucht)
				throw new ApplicationException(Sprachtools.Translate("Der Mandant ist bereits bebucht!"));

			// Removes sessions, cash documents and all periods before a new first period is built.
			dbConn.nonquery("DELETE FROM sitzung");			// Alle Sitzungen löschen
			dbConn.nonquery("DELETE FROM kassenbeleg");		// Alle Kassenbelege löschen
			dbConn.nonquery("DELETE FROM kassenblatt");		// Alle Kassenblätter löschen
			dbConn.nonquery("DELETE FROM buchungsperiode");	// Alle Buchungsperioden löschen

			// Die erste Buchungsperiode der Finanzbuchhaltung muss immer der erste des Jahres sein.
			new BuchungPeriode(user, DateBeginnJahr.Year, DateBeginnJahr.Month, jahr.ID);
		}

		/// <summary>
		/// Delete commits its own transaction before the second one starts, so the wiped booking
		/// data stays wiped even if a later step fails and is rolled back. The second transaction
		/// removes sessions, periods, parameter rows and business years, then rebuilds everything
		/// from scratch.
		/// </summary>
		private void ErsteFiBuEinrichtung()
		{
			try
			{
				isNew = true;
				Delete();	// FiBu löschen
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM sitzung");
				dbConn.nonquery("DELETE FROM buchungsperiode");
				dbConn.nonquery("DELETE FROM fibuparameter");
				dbConn.nonquery("DELETE FROM geschaeftsjahr");
				

				// GeschaeftsJahr aufbauen
				DateTime dateBeginn = new DateTime(user.Datenbankverbindung.GetDate().Year, 1, 1);
				// The new year starts on 1 January of the database server's current year.
				jahr = new GeschaeftsJahr(user, dateBeginn);
				jahrID = jahr.ID;

				BelegeEinzelnVerbuchen	= true;
				SollBesteuerung			= true;

				// Runs while sKR is still null, so the SKR getter stores SKR03 and the lookups
				// search that chart.
				Steuerschlüssel19ProzentLaden(true);	// Einkauf
				Steuerschlüssel19ProzentLaden(false);	// Verkauf

				NachkommaStelle			= 2;
				// Leaves the field false, which overwrites the true set through the property
				// above.
				belegeEinzelnVerbuchen	= false;
				sKR						= SachKontoRahmen.SKR03;
				kontonummernfestlegen();

				// The business year is saved first because the parameter row stores its ID.
				jahr.Save();

				// Inserts row 1 with only these columns; every other column takes the table
				// default.
				dbConn.InsertValues("fibuparameter",
					new Parameter("FiBuParameterID",	1),
					new Parameter("StSchlEinkaufID",	SteuerschlüsselEinkauf),
					new Parameter("StSchlVerkaufID",	SteuerschlüsselVerkauf),
					new Parameter("QStSchlGewinnID",	QStschlüsselGewinn),
					new Parameter("QStSchlMwStID",		QStschlüsselMwSt),
					new Parameter("QStSchlGwStID",		QStschlüsselGwSt),
					new Parameter("eSKR",				SKR),
					new Parameter("eKontonummern",		Kontonummern),
					new Parameter("GeschaeftsJahrID",	jahr.ID));

				rowVersionInfo = CreateRowVersionInfo();

				// Succeeds because Delete has just removed every booking.
				ErsteBuchungsperiodeSetzen(); // erste Buchungsperiode für die FIBU setzen
	
				mahnwesen = MahnwesenEinrichtung.GetMahnwesenEinrichtung();

				// Switches to SKR03 as first setup: no saved copy is restored and the default
				// SKR03 accounts are assigned.
				UmstellungSKR(sKR, true);

				isNew		= true;
				modified	= true;

				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				// Unlike Delete, this keeps the original message in front of the translated text.
				throw new Exception(Sprachtools.Translate("{0}\r\n\r\nDas Rücksetzen der Finanzbuchhaltung ist fehlgeschlagen.", e.Message));
			}
		}

		public bool ExistierenKeineUStVAs(int GiltAb)
		{
			if(SKRKolumbienEingestellt)
			{
				// Only for the Colombian chart: counts advance returns of the sales tax type. It
				// returns false when the count exceeds GiltAb and true otherwise. For example,
				// GiltAb 0 with 2 returns gives false. For every other chart the result is false.
				IList rows = dbConn.getSingleColumn_Int32("Select Count(*) " +
					"FROM ustva " +
					"WHERE eSteuerart = " + UStVoranmeldungSteuerart.Umsatzsteuer.ID);

				if(rows != null && rows.Count == 1 && Convert.ToInt32(rows[0]) > GiltAb)
					return false;
				else
					return true;
			}
			else
				return false;
		}

		public void FiBuRücksetzen()
		{
			// Resets this instance in place. The cached staticParameter is left alone unless it is
			// this same object.
			ErsteFiBuEinrichtung();
		}

		private void kontonummernfestlegen()
		{
			DB_Connection db = user.Datenbankverbindung;
			// The chart comes from this object.
			int skrNummer = SKR.ID;
			// MAX runs on Nummer and the result is read as text, so its character count picks the
			// format. For example, "84000" has 5 characters and gives S5P6. Lengths outside 5 to 8
			// fall back to S4P5.
			string nummer = db.gettext("SELECT MAX(Nummer) FROM sachkonto WHERE SKRNummer=" + skrNummer.ToString());
			switch (nummer.Length)
			{
				case 5:
					kontoNr = Kontonummern.S5P6;
					break;
				case 6:
					kontoNr = Kontonummern.S6P7;
					break;
				case 7:
					kontoNr = Kontonummern.S7P8;
					break;
				case 8:
					kontoNr = Kontonummern.S8P9;
					break;
				default:
					kontoNr = Kontonummern.S4P5;
					break;
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		private void Load()
		{
			// Reads the row with the lowest ID, so the per-chart copies at ID SKR + 100 are
			// ignored as long as row 1 exists.
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM fibuparameter ORDER BY FiBuParameterID LIMIT 1"))
			{
				// With no row at all, the setup is rebuilt, the user is warned, and loading starts
				// again from the new row.
				if(!rd.Read())
				{
					// Es sind Daten fehlerhaft, die FiBu wird zurückgesetzt.
					FiBuRücksetzen();
					
					// Shows a dialog from the data layer, owned by the main window.
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die FiBu-Einrichtung wurde zurückgesetzt auf die " +
						"erste Einrichtung. Richten Sie bitte die Finanzbuchhaltung unter " +
						"Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"),
						Sprachtools.S_Achtung,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					Load();
					return;
				}

				isNew						= false;
				
				fibuParameterID				= rd.GetInt32("FiBuParameterID");

				datev						= DatevSchnittstelle.GetByID(rd.GetInt32("eDatevSchnittstelle"));
				aufteilung					= AufteilungsTyp.GetByID(rd.GetInt32("eAufteilung"));				
				maske						= (Maske)rd.GetInt32("eMaske");
				// Some values go through property setters, so for example the clamping in
				// MaxMahnStufe and ZinsenMahnStufe applies while loading.
				UStVoranmeldung				= Abrechnungsintervall.GetByID(rd.GetInt32("eUSTVoranmeldung"));
				QStintervall				= Abrechnungsintervall.GetByID(rd.GetInt32("ePeriodenintervallQSt"));
				KSTRechnung					= rd.GetBoolean("bKSTRechnung");
				KTRRechnung					= rd.GetBoolean("bKTRRechnung");
				Vorsteuervortrag			= rd.GetBoolean("bVorsteuervortrag");
				VorsteuervortragBetrag		= rd.GetDecimal("fpVorsteuervortragBetrag");
				nachkomma					= rd.GetInt32("Nachkomma");
				// Nullable key columns come through GetNullsafeInt.
				stSchlVerkaufID				= rd.GetNullsafeInt("StSchlVerkaufID");
				stSchlEinkaufID				= rd.GetNullsafeInt("StSchlEinkaufID");
				qStSchlüsselGewinnID		= rd.GetNullsafeInt("QStSchlGewinnID");
				qStSchlüsselMwStID			= rd.GetNullsafeInt("QStSchlMwStID");
				qStSchlüsselGwStID			= rd.GetNullsafeInt("QStSchlGwStID");
				jahrID						= rd.GetNullsafeInt("GeschaeftsJahrID");
				sKR							= SachKontoRahmen.GetByID(rd.GetInt32("eSKR"));

				// Nulls the cached account objects so the getters rebuild them from the IDs read
				// below. postenkontoKasse and transitKasseKonto are not in this list and rely on
				// the ID check in their getters.
				aufwendungenKurskonto		= null;
				erlöskonto					= null;
				erträgeKurskonto			= null;
				forderungenkonto			= null;
				hauptkassekonto				= null;
				kassekonto					= null;
				kostenkonto					= null;
				kuSkontikonto				= null;
				kuSkontikontoSrv			= null;
				liSkontikonto				= null;
				mwsteuerkontoSrv			= null;
				mwStkonto					= null;
				qStMwStVerkaufkonto			= null;        
				qStMwStEinkaufkonto			= null;       
				qStGewinnVerkaufkonto		= null;    
				qStGewinnEinkaufkonto		= null;      
				qStGwStVerkaufkonto			= null;        
				qStGwStEinkaufkonto			= null;
				postenkonto					= null;
				saldenvortragKukonto		= null;
				saldenvortragLikonto		= null;
				saldenvortragSKkonto		= null;
				verbindlichkeitenkonto		= null;
				vorsteuerkonto				= null;
				vorsteuerkontoSrv			= null;

				aufwendungenKurskontoID		= rd.GetNullsafeInt("KontoAufwendungenKursdiff");
				erlöskontoID				= rd.GetNullsafeInt("KontoErloese");
				erträgeKurskontoID			= rd.GetNullsafeInt("KontoErtraegeKursdiff");
				forderungenkontoID			= rd.GetNullsafeInt("KontoForderungen");
				hauptkassekontoID			= rd.GetNullsafeInt("KontoHauptkasse");
				kassekontoID				= rd.GetNullsafeInt("KontoKasse");
				kontoNr						= Kontonummern.GetByID(rd.GetInt32("eKontonummern"));
				kostenkontoID				= rd.GetNullsafeInt("KontoKosten");
				kuSkontikontoID				= rd.GetNullsafeInt("KontoKuSkonti");
				kuSkontikontoSrvID			= rd.GetNullsafeInt("KontoKuSkontiService");
				liSkontikontoID				= rd.GetNullsafeInt("KontoLiSkonti");
				mwsteuerkontoSrvID			= rd.GetNullsafeInt("KontoMwStService");
				mwStkontoID					= rd.GetNullsafeInt("KontoMwSt");
				transitKasseKontoID			= rd.GetNullsafeInt("KontoTransitKasse");
				// Older tables without this column yield -1 instead of an exception.
				postenkontoKasseID =			rd.TryGetOrdinal("KontoPostenKasse") == -1 ? -1 : rd.GetNullsafeInt("KontoPostenKasse");
				qStMwStVerkaufkontoID		= rd.GetNullsafeInt("KontoQStMwStVerkauf");      
				qStMwStEinkaufkontoID		= rd.GetNullsafeInt("KontoQStMwStEinkauf");     
				qStGewinnVerkaufkontoID		= rd.GetNullsafeInt("KontoQStGewinnVerkauf");  
				qStGewinnEinkaufkontoID		= rd.GetNullsafeInt("KontoQStGewinnEinkauf");    
				qStGwStVerkaufkontoID		= rd.GetNullsafeInt("KontoQStGwStVerkauf");      
				qStGwStEinkaufkontoID		= rd.GetNullsafeInt("KontoQStGwStEinkauf"); 
				postenkontoID				= rd.GetNullsafeInt("KontoPosten");
				saldenvortragKukontoID		= rd.GetNullsafeInt("KontoSaldenvortragKu");
				saldenvortragLikontoID		= rd.GetNullsafeInt("KontoSaldenvortragLi");
				saldenvortragSKkontoID		= rd.GetNullsafeInt("KontoSaldenvortragSK");
				verbindlichkeitenkontoID	= rd.GetNullsafeInt("KontoVerbindlichkeiten");
				vorsteuerkontoID			= rd.GetNullsafeInt("KontoVorsteuer");
				vorsteuerkontoSrvID			= rd.GetNullsafeInt("KontoVorsteuerService");

				MahnRhythmus				= rd.GetInt32("MahnRhythmus");
				Zahlungsfrist				= rd.GetInt32("Zahlungsfrist");
				MaxMahnStufe				= rd.GetInt32("MaxMahnStufe");
				MinBetrag					= rd.GetDecimal("fpMinBetrag");
				ZinsenMahnStufe				= rd.GetInt32("ZinsenMahnStufe");
				SollBesteuerung				= rd.GetBoolean("bSollBesteuerung");

				BelegeEinzelnVerbuchen		= rd.GetBoolean("bBelegeEinzeln");
				NullBelegeVerbuchen			= rd.GetBoolean("bNullBelegeVerbuchen");
				eingerichtet				= rd.GetBoolean("bEingerichtet");
				KennzeichenEinstellung 		= KennzeichenEinstellung.GetByID(rd.GetInt32("eKennzeichen"));
				// This column is read as a 16-bit value.
				kreditlimitJahre			= rd.GetInt16("kreditlimitJahre");
				startFibu					= rd.GetZephirDate("dateStartFibu");
				zmOption					= rd.GetSByte("ZMOption");
			}

			// Rebuilt after the reader is closed, from the year ID just read.
			jahr							= new GeschaeftsJahr(user, jahrID);
			mahnwesen						= MahnwesenEinrichtung.GetMahnwesenEinrichtung();

			// The first load creates the locker. A later load during editing calls Modify on the
			// existing locker; outside edit mode the locker is kept unchanged.
			if(rowVersionInfo == null)
				rowVersionInfo = CreateRowVersionInfo();
			else
				if(rowVersionInfo.Editiermodus)
					rowVersionInfo.Modify();
		}

		/// <summary>Erweitert alle Kontonummern.
		/// Diese Funktion eignet sich z.B. wenn die unter Rechnungswesen->Einrichtung->Finanzbuchhaltung->Allgemein gewählte
		/// Kontonummerneinstellung zu der Anzahl von unterschiedlichen Sachkonten nicht passt.</summary>
		///<param name="Faktor">Faktor um den alle Kontonummern erweitert werden sollen</param>
		public void NummernkreisErweiterung(bool AlleKontenarten, int Faktor, int SKRNR)
		{
			try
			{
				if(dbConn == null)
					return;
				
				// Faktor is meant as a power of ten and the int cast truncates. For example, 10
				// gives 1, 100 gives 2, and 50 gives 1 because log10(50) is about 1.7. Faktor 1
				// gives 0 and is rejected.
				int Differenz = (int)Math.Log10(Faktor);

				if(Differenz == 0)
					throw new ArgumentException();

				try
				{
					// Moves the format up by Differenz digits, for example from 5 to 7 digits with
					// Faktor 100. An ID with no matching format becomes an ArgumentException. The
					// in-memory value changes here, before any database work, and the rollback
					// below does not restore it.
					Kontonummern = Kontonummern == null ? Kontonummern.S5P6 : Kontonummern.GetByID(Kontonummern.ID + Differenz);    // Kontostellen ändern
				}
				catch
				{
					throw new ArgumentException();
				}

				// Tables are locked before the transaction starts. The finally block sends UNLOCK
				// TABLES on every exit, including the early throws above.
				dbConn.nonquery("LOCK TABLES " +
					"sachkonto WRITE,\r\n" +
					"kunden WRITE,\r\n" +
					"buchung WRITE,\r\n" +
					"buchungsvorgang WRITE,\r\n" +
					"kassenblatt WRITE,\r\n" +
					"kassenbeleg WRITE,\r\n" +
					"zahlungsposition WRITE");

				// The new ID doubles as the target digit count.
				int AnzahlKontostellen = Kontonummern.ID; // 4|5  5|6  6|7  7|8

				//(Wenn ein kolumbianisches Sachkonto bereits die neue Anzahl an Kontostellen hat, werden die kolumbianischen Kontenrahmen ausgenommen)
				string QueryAnhang = Convert.ToInt32(dbConn.getScalar("SELECT MAX(LENGTH(Nummer)) FROM sachkonto WHERE SKRNummer=" + SachKontoRahmen.KolumbienPuc98.ID + " OR SKRNummer=" + SachKontoRahmen.KolumbienPuc97.ID)) >= AnzahlKontostellen ? " WHERE " +
					"SKRNummer<>" + SachKontoRahmen.KolumbienPuc98.ID + " AND " +
					"SKRNummer<>" + SachKontoRahmen.KolumbienPuc97.ID :
					"";

				dbConn.BeginTransaction();

				if (AlleKontenarten)
				{
					// The first pass writes negative values, for example 1400 to -14000 with
					// Faktor 10, and the second flips them back to 14000. The intermediate values
					// never overlap existing positive numbers.
					dbConn.nonquery("UPDATE sachkonto SET Nummer=-Nummer*" + Faktor + QueryAnhang); // temporäre Nummern vergeben
					dbConn.nonquery("UPDATE sachkonto SET Nummer=-Nummer" + QueryAnhang); // temporäre Nummern in Positiv umwandeln
				}

				// Customer numbers are widened in every case, whatever AlleKontenarten says.
				dbConn.nonquery("UPDATE kunden SET Nummer=Nummer*" + Faktor); // Kundenkonten

				// Sachkontonummern, die in Buchungen vorkommen erweitern, ausser bei Aufwand oder Ertrag

				QueryAnhang = AlleKontenarten ? "" : " WHERE eKontoArtSoll IN(1,2)";
				// Without AlleKontenarten, only booking sides whose account type is 1 or 2 are
				// multiplied; the other sides keep their old numbers.
				dbConn.nonquery("UPDATE buchung SET KontoSoll=KontoSoll*" + Faktor + QueryAnhang);

				QueryAnhang = AlleKontenarten ? "" : " WHERE eKontoArtHaben IN(1,2)";
				dbConn.nonquery("UPDATE buchung SET KontoHaben=KontoHaben*" + Faktor + QueryAnhang);

				QueryAnhang = AlleKontenarten ? "" : " WHERE eKontoArtKonto IN(1,2)";
				dbConn.nonquery("UPDATE buchungsvorgang SET Konto=Konto*" + Faktor + QueryAnhang);

				QueryAnhang = AlleKontenarten ? "" : " WHERE eKontoArtGegenKonto IN(1,2)";
				dbConn.nonquery("UPDATE buchungsvorgang SET GegenKonto=GegenKonto*" + Faktor + QueryAnhang);

				// Zusatz für die Kontonummern (Nullen, 1er, 10er, ...)
				string nullenZusatz = "".PadRight(Differenz, '0') + "')";

				if (AlleKontenarten)
				{
					dbConn.nonquery("UPDATE kassenblatt SET aKontoNr=CONCAT(aKontoNr,'" + nullenZusatz);
					dbConn.nonquery("UPDATE kassenbeleg SET aGegenKontoNr=CONCAT(aGegenKontoNr,'" + nullenZusatz);
				}

				dbConn.nonquery("UPDATE zahlungsposition SET aKundenNummer=CONCAT(aKundenNummer,'" + nullenZusatz);

				// Widens the stored running numbers for new customers, suppliers and ledger
				// accounts to the new length.
				UpdateNumberSize("laufendenummern", "Kunde");
				UpdateNumberSize("laufendenummern", "Lieferant");
				UpdateNumberSize("laufendenummern", "Sachkonto");

				// Written directly; the Save below writes the same value again through the
				// parameter list.
				dbConn.nonquery("UPDATE fibuparameter SET eKontonummern=" + AnzahlKontostellen);
				
				// Save opens and commits its own BeginTransaction pair while this transaction is
				// still open.
				Save();
				dbConn.Commit();

			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				// A clash of widened numbers becomes a translated application error after
				// rollback.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;		
			}		
			finally
			{
				dbConn.nonquery("UNLOCK TABLES");
			}		
		}

		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted, the row is reloaded so edits start from the latest
				// stored values.
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
					return false;
			}
			catch(EditmodeFailedException x)
			{
				// A lock held by someone else becomes an error that names that user.
				throw new ApplicationException(Sprachtools.Translate(
					"Die FiBu - Einrichtung kann nicht bearbeitet werden da sie " +
					"bereits von {0} bearbeitet wird",x.User.VollName));
			}
		}

		public void Reject()
		{
		}

		public void Save()
		{
			try
			{
				// The business year and the dunning setup are saved in the same transaction as the
				// parameter row.
				dbConn.BeginTransaction();

				jahr.Save();
				mahnwesen.Save();

                ParameterArray qparam = new ParameterArray();
                qparam.Add(new Parameter("eDatevSchnittstelle", DatevSchnittstelle));
				// Reads fields directly here, so sKR, aufteilung and maske get no defaults at this
				// point. The other entries use property getters, which apply defaults and build
				// objects lazily.
				qparam.Add(new Parameter("eSKR", sKR.ID));
				qparam.Add(new Parameter("eAufteilung", aufteilung));
				qparam.Add(new Parameter("eMaske", maske));
				qparam.Add(new Parameter("eUSTVoranmeldung", UStVoranmeldung));
				qparam.Add(new Parameter("ePeriodenintervallQSt", QStintervall));
				qparam.Add(new Parameter("bKSTRechnung", KSTRechnung));
				qparam.Add(new Parameter("bKTRRechnung", KTRRechnung));
				qparam.Add(new Parameter("bVorsteuervortrag", Vorsteuervortrag));
				qparam.Add(new Parameter("fpVorsteuervortragBetrag", VorsteuervortragBetrag));
				qparam.Add(new Parameter("Nachkomma", nachkomma));
				// Tax keys and accounts are handed over as objects; the withholding keys use their
				// raw IDs instead.
				qparam.Add(new Parameter("StSchlEinkaufID", SteuerschlüsselEinkauf));
				qparam.Add(new Parameter("StSchlVerkaufID", SteuerschlüsselVerkauf));
				qparam.Add(new Parameter("QStSchlGewinnID", DB_Connection.NullsafeInt(qStSchlüsselGewinnID)));
				qparam.Add(new Parameter("QStSchlMwStID", DB_Connection.NullsafeInt(qStSchlüsselMwStID)));
				qparam.Add(new Parameter("QStSchlGwStID", DB_Connection.NullsafeInt(qStSchlüsselGwStID)));
				qparam.Add(new Parameter("GeschaeftsJahrID", jahr.ID));
				qparam.Add(new Parameter("KontoErloese", Erlöskonto));
				qparam.Add(new Parameter("KontoForderungen", Forderungenkonto));
				qparam.Add(new Parameter("KontoHauptkasse", Hauptkassekonto));
				qparam.Add(new Parameter("KontoKasse", Kassekonto));
				qparam.Add(new Parameter("KontoKosten", Kostenkonto));
				qparam.Add(new Parameter("KontoKuSkonti", KuSkontikonto));
				qparam.Add(new Parameter("KontoKuSkontiService", KuSkontikontoSrv));
				qparam.Add(new Parameter("KontoLiSkonti", LiSkontikonto));
				qparam.Add(new Parameter("KontoMwSt", MwStkonto));
				qparam.Add(new Parameter("KontoMwStService", MwStkontoSrv));
				qparam.Add(new Parameter("KontoQStMwStVerkauf", QStMwStVerkaufkonto));
				qparam.Add(new Parameter("KontoQStMwStEinkauf", QStMwStEinkaufkonto));
				qparam.Add(new Parameter("KontoQStGewinnVerkauf", QStGewinnVerkaufkonto));
				qparam.Add(new Parameter("KontoQStGewinnEinkauf", QStGewinnEinkaufkonto));
				qparam.Add(new Parameter("KontoQStGwStVerkauf", QStGwStVerkaufkonto));
				qparam.Add(new Parameter("KontoQStGwStEinkauf", QStGwStEinkaufkonto));
				qparam.Add(new Parameter("KontoPosten", Postenkonto));
				qparam.Add(new Parameter("KontoVerbindlichkeiten", Verbindlichkeitenkonto));
				qparam.Add(new Parameter("KontoVorsteuer", Vorsteuerkonto));
				qparam.Add(new Parameter("KontoVorsteuerService", VorsteuerkontoSrv));
				qparam.Add(new Parameter("KontoSaldenvortragKu", SaldenvortragKukonto));
				qparam.Add(new Parameter("KontoSaldenvortragLi", SaldenvortragLikonto));
				qparam.Add(new Parameter("KontoSaldenvortragSK", SaldenvortragSKkonto));
				qparam.Add(new Parameter("KontoAufwendungenKursdiff", AufwendungenKurskonto));
				qparam.Add(new Parameter("KontoErtraegeKursdiff", ErträgeKurskonto));
				qparam.Add(new Parameter("KontoTransitKasse", TransitKasseKonto));
				qparam.Add(new Parameter("eKontonummern", Kontonummern));
				qparam.Add(new Parameter("fpMinBetrag", MinBetrag));
				qparam.Add(new Parameter("MaxMahnStufe", MaxMahnStufe));
				qparam.Add(new Parameter("ZinsenMahnStufe", ZinsenMahnStufe));
				qparam.Add(new Parameter("MahnRhythmus", MahnRhythmus));
				qparam.Add(new Parameter("Zahlungsfrist", Zahlungsfrist));
				qparam.Add(new Parameter("bBelegeEinzeln", BelegeEinzelnVerbuchen));
				qparam.Add(new Parameter("bSollBesteuerung", SollBesteuerung));
				qparam.Add(new Parameter("bNullBelegeVerbuchen", NullBelegeVerbuchen));
				qparam.Add(new Parameter("bEingerichtet", eingerichtet));
				qparam.Add(new Parameter("eKennzeichen", KennzeichenEinstellung));
				qparam.Add(new Parameter("kreditlimitJahre", kreditlimitJahre));
				qparam.Add(new Parameter("dateStartFibu", startFibu));
				qparam.Add(new Parameter("ZMOption", zmOption));

                ParameterArray param = qparam;

                // The column is written only when the table has it, which keeps older schemas
                // working.
                if (null != dbConn.getScalar("SHOW COLUMNS FROM fibuparameter LIKE 'KontoPostenKasse'"))
                    param.Add(new Parameter("KontoPostenKasse", PostenkontoKasse));            

                // Updates only the row with this instance's ID, which is 0 until Load has run.
                dbConn.UpdateValues("fibuparameter", "FiBuParameterID=" + fibuParameterID, (Parameter[])param);			

				UpdateMahnStufe();

				// The period rebuild runs only when an instance is already cached. During the very
				// first construction through GetFibuParameter the cache is still null, so that
				// first setup skips this block.
				if (staticParameter != null)
				{
					if (DateBeginnJahrGeändert)
					{
						BuchungPeriode aktBP = BuchungPeriode.GetAktBuchungsPeriode();
						// A changed start date rebuilds the periods only when the current period
						// differs from the new start month. It throws, and rolls the whole save
						// back, if bookings exist.
						if (aktBP.Monat != DateBeginnJahr.Month || aktBP.Jahr != DateBeginnJahr.Year)
						{
							dbConn.nonquery("DELETE FROM ustvapositionen");				// Alle UStVA löschen
							dbConn.nonquery("DELETE FROM ustva");						// Alle UStVA löschen
							ErsteBuchungsperiodeSetzen();
						}
					}

					BuchungPeriode aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
					//Prüfen ob Periode + 1 das Gesperrtkennzeichen ändert
					if (DateEndeJahr.Month==aktPeriode.Monat && DateEndeJahr.Year ==aktPeriode.Jahr)
					{
						BuchungPeriode folgeperiode = new BuchungPeriode(User.Current, BPStatus.Folgeperiode){Gesperrt=true};
						folgeperiode.Save();
					}
					else
					{
						BuchungPeriode folgeperiode = new BuchungPeriode(User.Current, BPStatus.Folgeperiode){Gesperrt=false};
						folgeperiode.Save();
					}
					
				}

				dbConn.Commit();
				modified	= false;
				isNew		= false;
				// After a successful commit the flags are cleared and this object becomes the
				// shared instance, whoever created it.
				staticParameter = this;
			}
			catch(Exception x)
			{
				dbConn.Rollback();
				throw x;
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		private void Steuerschlüssel19ProzentLaden(bool Einkauf)
		{
			if (Einkauf)
			{
				// Looks for the key with the preset number in the current chart first. For
				// example, with chart ID 3 the query matches Nummer=519 AND SKRNummer=3.
				object steuerschlüsselID = user.Datenbankverbindung.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE " +
											  "Nummer=" + STEUERSCHLUESSEL_EINKAUF + " AND " +
											  "SKRNummer=" + SKR.ID);
				if (steuerschlüsselID == null)
				{
					// Falls back to any 19 percent input tax key of the chart.
					steuerschlüsselID = user.Datenbankverbindung.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE " +
						"fpSteuersatz=19 AND " +
						"eSchluesselart=" + (int)SchlüsselArt.Vorsteuer + " AND " +
						"SKRNummer=" + SKR.ID);

					if (steuerschlüsselID == null)
					{
						// With no match at all, a key built with ID -1 is stored.
						SteuerschlüsselEinkauf = new Steuerschlüssel.Steuerschlüssel(user, -1);
						return;
					}	
				}
				
				SteuerschlüsselEinkauf = new Steuerschlüssel.Steuerschlüssel(user, Convert.ToInt32(steuerschlüsselID));
			}
			else
			{
				// Sales counterpart: preset number first, then any 19 percent value-added tax key
				// of the chart.
				object steuerschlüsselID = user.Datenbankverbindung.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE " +
											  "Nummer=" + STEUERSCHLUESSEL_VERKAUF + " AND " +
											  "SKRNummer=" + SKR.ID);
				if (steuerschlüsselID == null)
				{
					steuerschlüsselID = user.Datenbankverbindung.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE " +
						"fpSteuersatz=19 AND " +
						"eSchluesselart=" + (int)SchlüsselArt.Mehrwertsteuer + " AND " +
						"SKRNummer=" + SKR.ID);

					if (steuerschlüsselID == null)
					{
						SteuerschlüsselVerkauf = new Steuerschlüssel.Steuerschlüssel(user, -1);
						return;
					}	
				}
				
				SteuerschlüsselVerkauf = new Steuerschlüssel.Steuerschlüssel(user, Convert.ToInt32(steuerschlüsselID));
				
			}
		}

		/// <summary>Stellt den SKR auf einen anderen um</summary>
		public void UmstellungSKR(SachKontoRahmen SKR, bool ErsteEinrichtung)
		{
			try
			{
				dbConn.BeginTransaction();

				// Withholding-tax accounts and keys are cleared whenever the current chart is not
				// Colombian, before the first save.
				if (!SachKontoRahmen.IstKolumbien(this.SKR.ID))
				{
					QStMwStVerkaufkonto = null;        
					QStMwStEinkaufkonto = null;       
					QStGewinnVerkaufkonto = null;    
					QStGewinnEinkaufkonto = null;      
					QStGwStVerkaufkonto = null;        
					QStGwStEinkaufkonto = null;
					QStschlüsselGewinn = null;
					QStschlüsselMwSt = null;
					QStschlüsselGwSt = null;
				}

				Save();
				
				bool kontenneuAnlegen = false;
				// A target chart without tax keys other than number 0 gets cloned keys, and later
				// its key accounts are filled in.
				if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM steuerschluessel WHERE Nummer<>0 AND SKRNummer=" + SKR.ID)) == 0)
				{
					kontenneuAnlegen = true;
					Clone_Steuerschlüssel(SKR);
				}

				int newSKR = this.SKR.ID + 100;
				
				// Drops any earlier saved copy of the current chart, then stores the present
				// settings there. For example, leaving chart 3 writes row 103.
				dbConn.nonquery("DELETE FROM fibuparameter WHERE FiBuParameterID=" + newSKR);
				Clone_FiBuParameter();

				bool neuesJahr = false;
				// The scalar from SELECT * is used as the ID of the target chart's saved copy; a
				// nonzero value means a copy exists.
				int kopieID = Convert.ToInt32(dbConn.getScalar("SELECT * FROM fibuparameter WHERE FiBuParameterID=" + (SKR.ID + 100)));
				if (kopieID != 0 && !ErsteEinrichtung)
				{
					neuesJahr = true;		// Das geschäftsjahr übernehmen ...
					// The restored copy keeps the current business year ID from row 1.
					object gjID = dbConn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter WHERE FiBuParameterID=1");
					
					//...und falls für den Fall das bereits Belege verbucht wurden die JahrID in geschaeftsjahr aller Belege ändern
					dbConn.nonquery("UPDATE fibuparameter SET GeschaeftsJahrID=" + gjID + " WHERE FiBuParameterID=" + kopieID);
					dbConn.nonquery("DELETE FROM fibuparameter WHERE FiBuParameterID=1");
					// Rebuilds row 1 from the saved copy, using the current version hash. Only the
					// columns listed here are carried over, so others such as KontoTransitKasse
					// and ePeriodenintervallQSt take table defaults in the new row 1.
					dbConn.nonquery("INSERT INTO fibuparameter(" +
						"FiBuParameterID,bKSTRechnung,bKTRRechnung,eDatevSchnittstelle,eMaske,eAufteilung,Nachkomma,eUSTVoranmeldung,eSKR,KontoErloese,KontoForderungen,KontoHauptkasse,"
						+ "KontoKasse,KontoKosten,KontoKuSkonti,KontoKuSkontiService,KontoLiSkonti,KontoMwSt,KontoMwStService,KontoPosten,KontoVerbindlichkeiten,KontoVorsteuer,KontoVorsteuerService,"
						+ "KontoSaldenvortragKu,KontoSaldenvortragLi,KontoSaldenvortragSK,KontoErtraegeKursdiff,KontoAufwendungenKursdiff,dateFristSetzung,fpMinBetrag,MaxMahnStufe,"
						+ "ZinsenMahnStufe,MahnRhythmus,Zahlungsfrist,bSollbesteuerung,eBuchungPeriodik,bBelegeEinzeln,StSchlVerkaufID,StSchlEinkaufID,GeschaeftsJahrID,eKennzeichen,VersionHash,"
                        + "bNullBelegeVerbuchen,eKontonummern,bEingerichtet,KreditlimitJahre,dateStartFiBu,ZMOption, KontoQStGwStVerkauf, KontoQStGewinnVerkauf,"
                        + "KontoQStGewinnEinkauf, KontoQStMwStVerkauf, KontoQStMwStEinkauf, KontoQStGwStEinkauf,QStSchlMwStID, QStSchlGewinnID, QStSchlGwStID) "
						
						+ "SELECT 1,bKSTRechnung,bKTRRechnung,eDatevSchnittstelle,eMaske,eAufteilung,Nachkomma,"
						+ "eUSTVoranmeldung,eSKR,KontoErloese,KontoForderungen,KontoHauptkasse,KontoKasse,KontoKosten,KontoKuSkonti,KontoKuSkontiService,KontoLiSkonti,KontoMwSt,KontoMwStService,"
						+ "KontoPosten,KontoVerbindlichkeiten,KontoVorsteuer,KontoVorsteuerService,KontoSaldenvortragKu,KontoSaldenvortragLi,KontoSaldenvortragSK,KontoErtraegeKursdiff,KontoAufwendungenKursdiff,"
						+ "dateFristSetzung,fpMinBetrag,MaxMahnStufe,ZinsenMahnStufe,MahnRhythmus,Zahlungsfrist,bSollbesteuerung,eBuchungPeriodik,bBelegeEinzeln,StSchlVerkaufID,"
						+ "StSchlEinkaufID,GeschaeftsJahrID,eKennzeichen," + rowVersionInfo.VersionHash + ",bNullBelegeVerbuchen,eKontonummern,bEingerichtet,KreditlimitJahre,dateStartFiBu,ZMOption,  "
                        + "KontoQStGwStVerkauf, KontoQStGewinnVerkauf, KontoQStGewinnEinkauf, KontoQStMwStVerkauf, KontoQStMwStEinkauf, KontoQStGwStEinkauf,QStSchlMwStID, QStSchlGewinnID, QStSchlGwStID "
						+ "FROM fibuparameter WHERE FiBuParameterID=" + kopieID);
					
					// Not saved here; the Load further down reads the restored row 1.
					this.SKR = SKR;
				}
				else
				{
					this.SKR = SKR;
					Save();
				}

				if(!ErsteEinrichtung)
					dbConn.nonquery("DELETE FROM kstkontozuordnung");

				int faktor = 1;
				// Maps the digit count to a scale factor: 5 digits gives 10, 6 gives 100, 7 gives
				// 1000 and 8 gives 10000. 4 digits and any other value keep 1.
				switch(Kontonummern.ID)
				{
					case 5:
						faktor = 10;
						break;
					case 6:
						faktor = 100;
						break;
					case 7:
						faktor = 1000;
						break;
					case 8:
						faktor = 10000;
						break;
				}
				
				if (neuesJahr)
				{
					// A restored copy already carries its accounts, so they are read back instead
					// of being assigned.
					Load();
				}
				else
				{					
					// Kontenzuordnung laden
					// SKR03
					int skr03AufwendungenKurskonto	= 2150;
					int skr03Erlöskonto				= 8400;
					int skr03ErträgeKurskonto		= 2660;
					int skr03Forderungenkonto		= 1400;
					int skr03Hauptkassekonto		= 1000;
					int skr03Kassekonto				= 1001;
					int skr03Kostenkonto			= 3400;
					int skr03KuSkontikonto			= 8735;
					int skr03LiSkontikonto			= 3735;
					int skr03MwStkonto				= 1776;
					int skr03Postenkonto			= 1250;
					int skr03PostenkontoKasse		= -1;
					int skr03SaldenvortragKukonto	= 9008;
					int skr03SaldenvortragLikonto	= 9009;
					int skr03SaldenvortragSKkonto	= 9000;
					int skr03Verbindlichkeitenkonto	= 1600;
					int skr03Vorsteuerkonto			= 1576;

					// SKR04
					int skr04AufwendungenKurskonto	= 6880;
					int skr04Erlöskonto				= 4400;
					int skr04ErträgeKurskonto		= 4840;
					int skr04Forderungenkonto		= 1200;
					int skr04Hauptkassekonto		= 1600;
					int skr04Kassekonto				= 1601;
					int skr04Kostenkonto			= 5400;
					int skr04KuSkontikonto			= 4735;
					int skr04LiSkontikonto			= 5735;
					int skr04MwStkonto				= 3805;
					int skr04Postenkonto			= 1850;
					int skr04PostenkontoKasse		= -1;
					int skr04SaldenvortragKukonto	= 9008;
					int skr04SaldenvortragLikonto	= 9009;
					int skr04SaldenvortragSKkonto	= 9000;
					int skr04Verbindlichkeitenkonto	= 3300;
					int skr04Vorsteuerkonto			= 1405;

					// Scales the four-digit default numbers to the current format. For example,
					// 8400 with 6 digits and factor 100 becomes 840000.
					if (Kontonummern.ID != 4)
					{
						skr03AufwendungenKurskonto = skr03AufwendungenKurskonto * faktor;
						skr04AufwendungenKurskonto = skr04AufwendungenKurskonto * faktor;
						skr03Erlöskonto = skr03Erlöskonto * faktor;
						skr04Erlöskonto = skr04Erlöskonto * faktor;
						skr03ErträgeKurskonto = skr03ErträgeKurskonto * faktor;
						skr04ErträgeKurskonto = skr04ErträgeKurskonto * faktor;
						skr03Forderungenkonto = skr03Forderungenkonto * faktor;
						skr04Forderungenkonto = skr04Forderungenkonto * faktor;
						skr03Hauptkassekonto = skr03Hauptkassekonto * faktor;
						skr04Hauptkassekonto = skr04Hauptkassekonto * faktor;
						skr03Kassekonto = skr03Kassekonto * faktor;
						skr04Kassekonto = skr04Kassekonto * faktor;
						skr03Kostenkonto = skr03Kostenkonto * faktor;
						skr04Kostenkonto = skr04Kostenkonto * faktor;
						skr03KuSkontikonto = skr03KuSkontikonto * faktor;
						skr04KuSkontikonto = skr04KuSkontikonto * faktor;
						skr03LiSkontikonto = skr03LiSkontikonto * faktor;
						skr04LiSkontikonto = skr04LiSkontikonto * faktor;
						skr03MwStkonto = skr03MwStkonto * faktor;
						skr04MwStkonto = skr04MwStkonto * faktor;
						skr03Postenkonto = skr03Postenkonto * faktor;
						skr04Postenkonto = skr04Postenkonto * faktor;
						skr03PostenkontoKasse = skr03PostenkontoKasse * faktor;
						skr04PostenkontoKasse = skr04PostenkontoKasse * faktor;
						skr03SaldenvortragKukonto = skr03SaldenvortragKukonto * faktor;
						skr04SaldenvortragKukonto = skr04SaldenvortragKukonto * faktor;
						skr03SaldenvortragLikonto = skr03SaldenvortragLikonto * faktor;
						skr04SaldenvortragLikonto = skr04SaldenvortragLikonto * faktor;
						skr03SaldenvortragSKkonto = skr03SaldenvortragSKkonto * faktor;
						skr04SaldenvortragSKkonto = skr04SaldenvortragSKkonto * faktor;
						skr03Verbindlichkeitenkonto = skr03Verbindlichkeitenkonto * faktor;
						skr04Verbindlichkeitenkonto = skr04Verbindlichkeitenkonto * faktor;
						skr03Vorsteuerkonto = skr03Vorsteuerkonto * faktor;
						skr04Vorsteuerkonto = skr04Vorsteuerkonto * faktor;
					}

					// Each default account is looked up by number. Any failure leaves that role
					// null instead of aborting the switch. Service and withholding accounts are
					// left untouched in this branch.
					if(SKR == SachKontoRahmen.SKR03)
					{
						try
						{
							AufwendungenKurskonto	= SachKonto.SachKontoLaden(skr03AufwendungenKurskonto);
						}catch {AufwendungenKurskonto	= null;	}

						try
						{
							ErträgeKurskonto	= SachKonto.SachKontoLaden(skr03ErträgeKurskonto);
						} catch {ErträgeKurskonto	=  null;}

						try
						{
							Erlöskonto			= SachKonto.SachKontoLaden(skr03Erlöskonto);
						}catch {Erlöskonto			= null;}

						try
						{
							Forderungenkonto	= SachKonto.SachKontoLaden(skr03Forderungenkonto);
						}catch {Forderungenkonto	= null;}

						try
						{
							Hauptkassekonto		= SachKonto.SachKontoLaden(skr03Hauptkassekonto);
						}catch {Hauptkassekonto		= null;}

						try
						{
							Kassekonto			= SachKonto.SachKontoLaden(skr03Kassekonto);
						}catch {Kassekonto			= null;}

						try
						{
							Kostenkonto			= SachKonto.SachKontoLaden(skr03Kostenkonto);
						}catch {Kostenkonto			= null;}

						try
						{
							KuSkontikonto		= SachKonto.SachKontoLaden(skr03KuSkontikonto);
						}catch {KuSkontikonto		= null;}

						try
						{
							LiSkontikonto		= SachKonto.SachKontoLaden(skr03LiSkontikonto);
						}catch {LiSkontikonto		= null;}

						try
						{
							MwStkonto			= SachKonto.SachKontoLaden(skr03MwStkonto);
						}catch {MwStkonto			= null;}

						try
						{
							Postenkonto			= SachKonto.SachKontoLaden(skr03Postenkonto);
						}catch {Postenkonto			= null;}

						try
						{
							PostenkontoKasse	= SachKonto.SachKontoLaden(skr03PostenkontoKasse);
						}catch {PostenkontoKasse	= null;}

						try
						{
							Verbindlichkeitenkonto	= SachKonto.SachKontoLaden(skr03Verbindlichkeitenkonto);
						}catch {Verbindlichkeitenkonto	= null;}

						try
						{
							Vorsteuerkonto		= SachKonto.SachKontoLaden(skr03Vorsteuerkonto);
						}catch {Vorsteuerkonto		= null;}

						try
						{
							SaldenvortragKukonto= SachKonto.SachKontoLaden(skr03SaldenvortragKukonto);
						}catch {SaldenvortragKukonto= null;}

						try
						{
							SaldenvortragLikonto= SachKonto.SachKontoLaden(skr03SaldenvortragLikonto);
						}catch {SaldenvortragLikonto= null;}

						try
						{
							SaldenvortragSKkonto= SachKonto.SachKontoLaden(skr03SaldenvortragSKkonto);
						}catch {SaldenvortragSKkonto= null;}
					}
					else if (SKR == SachKontoRahmen.SKR04)
					{
						try
						{
							AufwendungenKurskonto	= SachKonto.SachKontoLaden(skr04AufwendungenKurskonto);
						}catch {AufwendungenKurskonto	= null;}

						try
						{
							ErträgeKurskonto	= SachKonto.SachKontoLaden(skr04ErträgeKurskonto);
						} catch {ErträgeKurskonto	= null;}

						try
						{
							Erlöskonto			= SachKonto.SachKontoLaden(skr04Erlöskonto);
						}catch {Erlöskonto			= null;}

						try
						{
							Forderungenkonto	= SachKonto.SachKontoLaden(skr04Forderungenkonto);
						}catch {Forderungenkonto	= null;}

						try
						{
							Hauptkassekonto		= SachKonto.SachKontoLaden(skr04Hauptkassekonto);
						}catch {Hauptkassekonto		= null;}

						try
						{
							Kassekonto			= SachKonto.SachKontoLaden(skr04Kassekonto);
						}catch {Kassekonto			= null;}

						try
						{
							Kostenkonto			= SachKonto.SachKontoLaden(skr04Kostenkonto);
						}catch {Kostenkonto			= null;}

						try
						{
							KuSkontikonto		= SachKonto.SachKontoLaden(skr04KuSkontikonto);
						}catch {KuSkontikonto		= null;}

						try
						{
							LiSkontikonto		= SachKonto.SachKontoLaden(skr04LiSkontikonto);
						}catch {LiSkontikonto		= null;}

						try
						{
							MwStkonto			= SachKonto.SachKontoLaden(skr04MwStkonto);
						}catch {MwStkonto			= null;}

						try
						{
							Postenkonto			= SachKonto.SachKontoLaden(skr04Postenkonto);
						}catch {Postenkonto			= null;}

						try
						{
							PostenkontoKasse	= SachKonto.SachKontoLaden(skr04PostenkontoKasse);
						}catch {PostenkontoKasse	= null;}

						try
						{
							Verbindlichkeitenkonto	= SachKonto.SachKontoLaden(skr04Verbindlichkeitenkonto);
						}catch {Verbindlichkeitenkonto	= null;}

						try
						{
							Vorsteuerkonto		= SachKonto.SachKontoLaden(skr04Vorsteuerkonto);
						}catch {Vorsteuerkonto		= null;}

						try
						{
							SaldenvortragKukonto= SachKonto.SachKontoLaden(skr04SaldenvortragKukonto);
						}catch {SaldenvortragKukonto= null;}

						try
						{
							SaldenvortragLikonto= SachKonto.SachKontoLaden(skr04SaldenvortragLikonto);
						}catch {SaldenvortragLikonto= null;}

						try
						{
							SaldenvortragSKkonto= SachKonto.SachKontoLaden(skr04SaldenvortragSKkonto);
						}catch {SaldenvortragSKkonto= null;}
					}
					else
					{
						AufwendungenKurskonto		= null;
						Erlöskonto					= null;
						ErträgeKurskonto			= null;
						Forderungenkonto			= null;
						Hauptkassekonto				= null;
						Kassekonto					= null;
						Kostenkonto					= null;
						KuSkontikonto				= null;
						KuSkontikontoSrv			= null;
						LiSkontikonto				= null;
						MwStkonto					= null;
						MwStkontoSrv				= null;
						QStMwStVerkaufkonto			= null;        
						QStMwStEinkaufkonto			= null;       
						QStGewinnVerkaufkonto		= null;    
						QStGewinnEinkaufkonto		= null;      
						QStGwStVerkaufkonto			= null;        
						QStGwStEinkaufkonto			= null;
						Postenkonto					= null;
						PostenkontoKasse			= null;
						SaldenvortragKukonto		= null;
						SaldenvortragLikonto		= null;
						SaldenvortragSKkonto		= null;
						Verbindlichkeitenkonto		= null;
						Vorsteuerkonto				= null;
						VorsteuerkontoSrv			= null;
					}
				}

				if(kontenneuAnlegen)
				{
					if(SKR == SachKontoRahmen.SKR03)
					{
						// Fills in the accounts of freshly cloned SKR03 keys through subqueries on
						// the scaled number, limited to main accounts without a sub-account. Keys
						// 1, 2, 3, 19 and 499 get revenue, tax, discount and MwstNFKonto accounts,
						// and their cost and input-tax columns are nulled. The chart number 3 is
						// written literally.
						dbConn.nonquery("UPDATE steuerschluessel SET " + 
							" erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400*" + faktor + " and skrnummer=3 and "
							+ "SubSachKontoID IS NULL), "
							+ " Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1775*" + faktor + " and skrnummer=3 and " 
							+ " SubSachKontoID IS NULL), " 
							+ " VstKonto = null,"
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735*" + faktor  + " and skrnummer=3 and "
							+ " SubSachKontoID IS NULL), "
							+ " MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1765*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL) " 
							+ " WHERE Nummer=1 AND SKRNummer=3");
				
						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8300*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771*" + faktor  + " and skrnummer=3 and "
							+ " SubSachKontoID IS NULL),  " 
							+ " VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8731*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ " MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761*" + faktor  + " and skrnummer=3 and "
							+ " SubSachKontoID IS NULL) "
							+ " WHERE Nummer=2 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8340*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1776*" + faktor  + " and skrnummer=3 and " 
							+ " SubSachKontoID IS NULL), "
							+ " VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735*" + faktor  + " and skrnummer=3 and "
							+ " SubSachKontoID IS NULL), "
							+ " MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766*" + faktor  + " and skrnummer=3 "
							+ " and SubSachKontoID IS NULL)  WHERE Nummer=3 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8400*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = "
							+ " (select sachkontoid from sachkonto s where s.nummer = 1776*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ " VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8735*" + faktor  + " and skrnummer=3 and "
							+ " SubSachKontoID IS NULL), "
							+ " MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1766*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL) " 
							+ " WHERE Nummer=19 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 8000*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 1771*" + faktor  + " and skrnummer=3 and " 
							+ " SubSachKontoID IS NULL), " 
							+ " VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 8730 *" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ " MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 1761*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL) " 
							+ " WHERE Nummer=499 AND SKRNummer=3"); 

						// Keys 500, 501, 502, 519 and 999 get cost, input-tax and discount
						// accounts, while their revenue and tax columns are nulled.
						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1575*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL),  " 
							+ " SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), " 
							+ " MwstNFKonto = null " 
							+ " WHERE Nummer=500 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3300*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), " 
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3731*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ " MwstNFKonto = null " 
							+ " WHERE Nummer=501 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3340*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), " 
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), 	" 
							+ " MwstNFKonto = null " 
							+ " WHERE Nummer=502 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3400*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1576*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), " 
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3735*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), 	" 
							+ " MwstNFKonto = null  WHERE Nummer=519 AND SKRNummer=3"); 

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 3200*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1571*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL),  " 
							+ " SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 3730*" + faktor  + " and skrnummer=3 and SubSachKontoID IS NULL), 	" 
							+ " MwstNFKonto = null  WHERE Nummer=999 AND SKRNummer=3"); 
					}
					else if(SKR == SachKontoRahmen.SKR04)
					{
						// Same account filling for freshly cloned SKR04 keys, with the chart
						// number 4 written literally.
						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null, " + " Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3805*" + faktor  + " and skrnummer=4 and "
							+ "SubSachKontoID IS NULL), " + " VstKonto = null,   "
							+ "SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL) "
							+ "WHERE Nummer=1 AND SKRNummer=4" ); 

						dbConn.nonquery("UPDATE steuerschluessel SET " + " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4300*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4731*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL)  "
							+ "WHERE Nummer=2 AND SKRNummer=4"); 

						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4340*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), " 
							+ "VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4736*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3815*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL)  "
							+ "WHERE Nummer=3 AND SKRNummer=4"); 

						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4400*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3806*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  " 
							+ "VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4735*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3816*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL)  "
							+ "WHERE Nummer=19 AND SKRNummer=4");

						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = (select sachkontoid from sachkonto s where s.nummer = 4000*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Kostenkonto = null , Mwstkonto = (select sachkontoid from sachkonto s where s.nummer = 3801*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  " 
							+ "VstKonto = null,   SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 4730*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "MwstNFKonto = (select sachkontoid from sachkonto s where s.nummer = 3811*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL)  "
							+ "WHERE Nummer=499 AND SKRNummer=4");

						// The cost-side SKR04 keys 500 to 999, mirroring the SKR03 block above.
						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400*" + faktor  + " and skrnummer=4 and SubSachKontoID "
							+ "IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), " 
							+ "MwstNFKonto = null " 
							+ "WHERE Nummer=500 AND SKRNummer=4");

						dbConn.nonquery("UPDATE steuerschluessel SET " 
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5300*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5731*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "MwstNFKonto = null "
							+ "WHERE Nummer=501 AND SKRNummer=4");

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1406*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), " 
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "MwstNFKonto = null  WHERE Nummer=502 AND SKRNummer=4");

						dbConn.nonquery("UPDATE steuerschluessel SET "
							+ " erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5400*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1405*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL),  "
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5735*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), " 
							+ "MwstNFKonto = null  WHERE Nummer=519 AND SKRNummer=4");
						dbConn.nonquery("UPDATE steuerschluessel SET " + 
							" erloeskonto = null,  Kostenkonto = (select sachkontoid from sachkonto s where s.nummer = 5200*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "Mwstkonto = null,  VstKonto = (select sachkontoid from sachkonto s where s.nummer = 1401*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), "
							+ "  SkontoKonto = (select sachkontoid from sachkonto s where s.nummer = 5730*" + faktor  + " and skrnummer=4 and SubSachKontoID IS NULL), 	"
							+ "MwstNFKonto = null  WHERE Nummer=999 AND SKRNummer=4"); 
					}
				}
				
				// The default keys are loaded again because the previous keys belong to the old
				// chart.
				Steuerschlüssel19ProzentLaden(true);
				Steuerschlüssel19ProzentLaden(false);

				eingerichtet = true;

				Save();

				// Clears every reference from customers, articles and withholding tables to keys
				// and accounts of the old chart.
				dbConn.nonquery("UPDATE steuerrestriktionen SET QStSchlID = NULL");
				dbConn.nonquery("UPDATE quellenkategorien SET QStID = NULL");
				dbConn.nonquery("DELETE FROM qstartikelzuordnung");

				dbConn.nonquery("UPDATE kunden SET StSchlID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET StSchlVkID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET StSchlEkID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET QStGewinnJurPersID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET QStGewinnNatPersID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET kostenkontoID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET erloeskontoID = NULL");
				dbConn.nonquery("UPDATE basisartikel SET SammelkontoEK = NULL");
				dbConn.nonquery("UPDATE basisartikel SET SammelkontoVK = NULL");
				
				dbConn.Commit();
			}
			catch(ZephirConstraintException)
			{
				// A constraint violation, such as accounts or keys of the old chart still in use,
				// becomes a translated message after rollback.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Kontenrahmenumstellung war nicht erfolgreich,\nda Sachkonten und Steuerschlüssel.Steuerschlüssel noch verwendet werden."));
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}		
		}

		private void UpdateMahnStufe()
		{
			// Copies the fee of level 3 to every higher level. For example, a level 3 fee of 10 is
			// written to levels 4 and up.
			dbConn.UpdateValues("MahnStufe",
				"Nummer>" + MahnStufe3.MahnStufeNr,
				new Parameter("fpGebuehr", MahnStufe3.Gebühr));
		}

		private void UpdateNumberSize(string Tabelle, string Zeile)
		{
			// Does nothing when no row matches the label.
			IList result = dbConn.getSingleRow("SELECT aWert FROM " + Tabelle + " WHERE aBez=" + DbTools.ValueToDBValue(Zeile));
			if(result != null)
			{
				string laufendeNummer = result[0].ToString();
				// Pads with zeros and cuts to Kontonummern.ID + 1 characters. For example, with ID
				// 6, "10000" becomes "100000000000" and then "1000000". A longer stored value is
				// cut to the same length.
				laufendeNummer += new string('0', (Kontonummern.ID + 1));
				laufendeNummer = laufendeNummer.Substring(0, Kontonummern.ID + 1);
				dbConn.nonquery("UPDATE " + Tabelle + " SET aWert=" + DbTools.ValueToDBValue(laufendeNummer) + " WHERE aBez=" + DbTools.ValueToDBValue(Zeile));
			}
		}

		/// <summary>
		/// Builds up to four payment-reference lines of at most 35 characters from the selected
		/// parts, in the order customer number, document number, date, amount and discount. Empty
		/// parts are skipped and parts that no longer fit are dropped.
		/// </summary>
		public static string[] VerwendungszweckErstellen(
			bool VZwKundenNr, bool VZwBelegNr, bool VZwBelegdatum, bool VZwBetrag,
			bool VZwSkonto, GeschäftspartnerTyp GeschäftspartnerTyp, string KundenNr,
			string LieferantenNr, string BelegNr1, string BelegNr2, DateTime Belegdatum,
			decimal Kurs, decimal Zahlungsbetrag, decimal Skonto)
		{
			string stLine;
			string[] VWZ_Zeile = {"","","",""};

			List<string> tmpVz = new List<string>();
			int MaxLänge = 35;

			if (VZwKundenNr)
			{
				if (GeschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
					tmpVz.Add(Sprachtools.Translate("KNr. ") + KundenNr);
				else
					tmpVz.Add(LieferantenNr != "" ? Sprachtools.Translate("KNr. ") + LieferantenNr : "");
			}

			if (VZwBelegNr)
			{
				// Customers use BelegNr1 when it is set; everyone else, and customers without
				// BelegNr1, fall back to BelegNr2.
				if (GeschäftspartnerTyp == GeschäftspartnerTyp.Kunde && !string.IsNullOrEmpty(BelegNr1))
					tmpVz.Add(Sprachtools.Translate("RNr. ")+BelegNr1);
				else if (!string.IsNullOrEmpty(BelegNr2))
					tmpVz.Add(Sprachtools.Translate("RNr. ")+BelegNr2);
			}

			if (VZwBelegdatum)
				tmpVz.Add(Sprachtools.Translate("v. ")+Belegdatum.ToShortDateString());

			// The amount is converted with Kurs and shown as an absolute value with two decimals.
			// The discount below is not made absolute.
			if (VZwBetrag && Zahlungsbetrag != 0)
				tmpVz.Add(Sprachtools.Translate("ZB ") + FMath.Round(Math.Abs(Zahlungsbetrag*Kurs)).ToString("F2"));

			if (VZwSkonto && Skonto != 0)
				tmpVz.Add(Sprachtools.Translate("SK ") + FMath.Round(Skonto*Kurs).ToString("F2"));

			int Zeile = 0;

			foreach(string Eintrag in tmpVz)
			{
				stLine = Eintrag.Trim();
				if (stLine == "")
					continue;

				bool mitLeerzeichen = true;

				// A part that starts an empty line and exceeds 35 characters is split: its first
				// 27 characters fill the line, and the rest joins it without a space, or moves to
				// the next line if it does not fit.
				if (VWZ_Zeile[Zeile].Length == 0)
				{
					if(stLine.Length <= MaxLänge)
					{
						VWZ_Zeile[Zeile] = stLine;
						continue;
					}
					else
					{
						VWZ_Zeile[Zeile] = stLine.Substring(0, MaxLänge-8);
						stLine = stLine.Remove(0, MaxLänge-8);
						mitLeerzeichen = false;
					}
				}

				// The strict comparison leaves room for the joining space. For example, "KNr.
				// 12345" (10 characters) plus "RNr. 4711" (9) gives 20, and "ZB 1234.56" then
				// brings the line to 31; "SK 12.34" (8) would exceed 35 and starts the next line.
				if (stLine.Length + VWZ_Zeile[Zeile].Length < MaxLänge) //Platz in aktelle Zeile
					VWZ_Zeile[Zeile] += (mitLeerzeichen ? " " : "") + stLine;
				else
				{
					// Once the fourth line is full, all remaining parts are dropped. A part moved
					// into a new line is not shortened.
					if (Zeile == 3)
						break;

					Zeile ++;
					VWZ_Zeile[Zeile] = stLine;
				}
			}

			return VWZ_Zeile;
		}

		/// <summary>Prüft ob bereits alle Monate des aktuellen Geschäftsjahres bebucht wurden und ob das Geschäftsjahr 1 Jahr alt ist.
		/// Wenn das zutrifft, wird eine entsprechende Meldung angezeigt. Man wird aufgefordert den Jahresabschluss zu erstellen</summary>
		public static void VorlJahresAbschluss(User User, DateTime DateBeginn)
		{
			// Requires that GetFibuParameter has filled the cache. It does nothing when the
			// current year is already preliminarily closed.
			if (staticParameter.jahr.Jahresabschluss != Jahresabschluss.Vorläufig)
			{
				// Vorvorjahr auf Endgültig ändern und Vorjahr auf Vorvorjahr ändern und
				// alle zurückliegenden endgültig machen
				int vorjahrID = GeschaeftsJahr.VorGeschaeftsJahrID(User);

				if (DatensatzToolkit.IsValidID(vorjahrID))
				{
					// The previous year becomes final and the second-previous year, and all older
					// years become final with no year type.
					User.Datenbankverbindung.UpdateValues("GeschaeftsJahr", "JahrID = " + vorjahrID,
						new Parameter("eJahresabschluss", Jahresabschluss.Endgültig),
						new Parameter("eJahrTyp", JahrTyp.Vorvorjahr));

					User.Datenbankverbindung.UpdateValues("GeschaeftsJahr", "JahrID < " + vorjahrID,
						new Parameter("eJahresabschluss", Jahresabschluss.Endgültig),
						new Parameter("eJahrTyp", JahrTyp.Kein));
				}

				// Marks the current year as the preliminarily closed previous year, stamped with
				// the database date, the user and the highest booking ID.
				staticParameter.jahr.Jahresabschluss	= Jahresabschluss.Vorläufig;
				staticParameter.jahr.JahrTyp			= JahrTyp.Vorjahr;
				staticParameter.jahr.DateAbschluss		= new ZephirDate(User.Datenbankverbindung.GetDate());
				staticParameter.jahr.AbschlussBearbeiterID = User.UserID;
				staticParameter.jahr.LtzBuchungID		= GeschaeftsJahr.MaxBuchungID(User);
				staticParameter.jahr.Save();

				GeschaeftsJahr neuesGeschäftsJahr = new GeschaeftsJahr(User, DateBeginn);

				// In Fibuparameter das neue GeschäftsJahr eintragen
				User.Datenbankverbindung.UpdateValues("FiBuParameter", "1=1",
					new Parameter("GeschaeftsJahrID", neuesGeschäftsJahr.ID));

				// Replaces the shared instance with one freshly loaded from the updated row.
				staticParameter = new FiBuParameter(User, false);				
			}
		}
		#endregion Methods
	}
}
