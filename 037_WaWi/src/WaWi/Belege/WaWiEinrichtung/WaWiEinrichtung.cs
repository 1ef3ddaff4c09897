/*
 * Holds the module's single settings row (table wawieinrichtung, ID 1) in memory, together with
 * the per-document-type print settings from belegdruckeinstellungen. One shared instance is built
 * on first request for the current user and returned to every later caller; Save stores the saved
 * instance as the shared one. Editing goes in a fixed order: QueryEditmode takes the row lock and
 * reloads, setters change the values in memory, Save writes the row and the print table in one
 * transaction, and LeaveEditmode ends edit mode through the row locker. Some values are kept in
 * packed or legacy forms and translated on load and save, and cost centres and the commission
 * period are built lazily from stored IDs. The class also archives old documents by issuing
 * UPDATEs on einkaufbeleg, marking one-off articles as archived in the same step.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;

using WaWi.Artikel;
using Artikelstamm = WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Auswertung.AbcAnalyse;
using AuswertungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.AuswertungsArt;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Rechnungsbücher;
using WaWi.Belege;

namespace WaWi.Belege.WaWiEinrichtung
{
	/// <summary>
	/// Settings record whose ID is always 1. It cannot be deleted and is never new, so callers can
	/// only read it, lock it, reload it and save it.
	/// </summary>
	public class WaWiEinrichtung : IDatensatz, IDatabaseRow, ILockableDatensatz
	{
		/// <summary>
		/// Shared instance returned by GetEinrichtung. It stays null until the first successful
		/// construction, because a failing Load throws before anything is assigned. Save sets it to
		/// the instance that was saved.
		/// </summary>
		private static WaWiEinrichtung	einrichtung		=	null;
		/// <summary>
		/// Connection taken from the constructing user. ArchiviereBeleg falls back to the current
		/// user's connection when this is null.
		/// </summary>
		private	DB_Connection	dbConn;
		private	User			user;

		public WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien	Lagerhaltungsstrategie;

		/// <summary>
		/// Row lock for wawieinrichtung row 1. Load creates it once, and Editiermodus,
		/// QueryEditmode, LeaveEditmode and Save all go through it.
		/// </summary>
		private	DataRowLocker		rowVersionInfo;
		private	ZahlungsArt			ekZahlungsart;
		private Zahlungsbedingung	ekZahlungsbedingung;
		private	ZahlungsArt			vkZahlungsart;
		private Zahlungsbedingung	vkZahlungsbedingung;

		public	ExportType			DefaultStücklistenImportOptionen;
		LagerPlatz					reparaturLagerplatz;
		private	RohstoffAufschlägeAusweisen					rohstoffAufschlägeAusweisen;
		private	Nummervergabe			nummernvergabeart;		
		/// <summary>
		/// Load writes this field directly from GewichtsEinheitID, so a stored 0 stays here. Only
		/// the GewichtseinheitID property maps 0 to 19.
		/// </summary>
		public int gewichtseinheitID = 19;

		/// <summary>
		/// Print settings for all document types, rebuilt by every Load. Any row changes made
		/// through SetBelegtypDruckparameter and not yet saved are lost on a reload.
		/// </summary>
		private ZephirDataTable dtBelegDruckeinstellungen													=	null;
		
		/// <summary>
		/// The four cost-centre objects are built lazily from the matching ...ID fields below. Load
		/// resets them to null so that the next get rebuilds them from the freshly read IDs.
		/// </summary>
		private Kostenstelle	defaultKSTEK		=	null;
		private Kostenstelle	defaultKSTVK		=	null;
		private Kostenstelle	defaultKTREK		=	null;
		private Kostenstelle	defaultKTRVK		=	null;
		
		public	Abrechnungsablauf	Abrechnungsablauf;
		private	Abrechnungsquelle	abrechnungsquelle;

		/// <summary>
		/// Cached commission period object. aktPeriodeID is the value that gets persisted, and this
		/// object is rebuilt from it on demand.
		/// </summary>
		private ProvisionBerechnungPeriode aktBerechnungPeriode	=	null;		
		private	WaWiAuswertungsPeriode aktAuswertungsPeriode	=	null;
		
		private	AuswertungsArt			kundenAuswertungsArt;
		private	AuswertungsArt			lieferantenAuswertungsArt;
		private	BerechnungsArt			kundenBerechnungsArt;
		private	BerechnungsArt			lieferantenBerechnungsArt;

		private	Versandart							versandArt;
		private ElektronischeRechnungArt			elektronischeRechnungArt;
		 
		public	bool BezahlteBelegeImportieren;

		public	bool EinlagerungErzeugen;
		
		/// <summary>
		/// Wenn true, findet die Lagerbewegung erst zum Zeitpunkt des Belegabschlusses statt
		/// </summary>
		public	bool LagerplanungErstNachBelegabschluss;

		public	bool AbgeschlosseneBestellungenArchivieren;

		public	bool ChaotischeLagerführung;
		
		public	bool ChaotischeLagerführungFürAlle;

		public	bool ChargenNrVorschlag;

		public	bool GeschäftspartneranschriftVergleich;
		
		/// <summary>
		/// Dirty flag. It is set only by SetModified and cleared by Reject and by a successful
		/// Save; ordinary setters do not touch it.
		/// </summary>
		private	bool modified	= false;

		public	bool NurAbgeschlosseneBelegeÜberführbar;
		
		private	bool keinePreiseSpeichernEK						=	false;
		private	bool keinePreiseSpeichernVK						=	false;
		private	bool kundenPreiseOhneAblaufdatumSpeichern;
		private	bool produktReservieren							=	false;

		public	bool RüstscheinErzeugen;

		public	bool ZahlungsBedingungAbgleich					=	false;

		private decimal energieZuschlag,
						kundenUntergrenzeA,
						kundenUntergrenzeB,
						lieferantenUntergrenzeA,
						lieferantenUntergrenzeB;

		/// <summary>
		/// Stored commission period ID. Zero or any other invalid ID means no current period, and
		/// Save writes it through NullsafeInt.
		/// </summary>
		private	int		aktPeriodeID					=	0;

		public	int		AngebotePreisanfragenArchivierenAb;

		public	int		Auftragsbestätigungsfrist;

		public	int		Angebotsfrist;
		public	int		Angebotswiedervorlagefrist,
						BelegeArchivierenAb;
		
		private	int		belegeInKontakteArchivieren;

		public	int		BestellBestätigungsFrist;

		/// <summary>
		/// Raw cost-centre and cost-unit IDs read by Load. They are not updated when a cost-centre
		/// property is assigned.
		/// </summary>
		private	int		defaultKSTEKID					=	0;
		private	int		defaultKSTVKID					=	0;
		private	int		defaultKTREKID					=	0;
		private	int		defaultKTRVKID					=	0;

		public	int		DefaultStücklistenImportObjekte;

		public	int		Einlagerungsfrist,
						EKLieferfrist;
		
		private	int		eRechnungFormularID;

		public	int		LiefererinnerungVorFristEinkauf;
		public	int		LiefererinnerungVorFristVerkauf;
		public	int		Lieferfrist,
						Lieferpufferzeit,
						Liefervorlaufzeit,
						PositionsnummernSchrittweite,
						PreisanfrageBestätigungsFrist,
						Preisanfragewiedervorlagefrist;

		private	string	benutzerName;
		private	string	benutzerPW;			
		private	string	cITec;
		private	string	dokPfadERechnungExport;
		private	string	lieferantenNummer;
		private	string	lieferantenNummerAuthorisiert;
		private	string	präfixRechungsnummer;
		private	string	softwareNummer;
		private	string	softwarePin;

		/// <summary>
		/// Private so that instances come only from GetEinrichtung. The constructor loads straight
		/// away and throws ApplicationException when row 1 is missing.
		/// </summary>
		private WaWiEinrichtung(User User)
		{
			user	=	User;
			dbConn	=	user.Datenbankverbindung;
			Load();
		}

		public Nummervergabe Nummernvergabeart
		{
			get
			{
				return nummernvergabeart;
			}
			set
			{
				nummernvergabeart = value;
			}
		}

		public RohstoffAufschlägeAusweisen RohstoffAufschlägeAusweisen
		{
			get
			{
				return rohstoffAufschlägeAusweisen;
			}
			set
			{
				rohstoffAufschlägeAusweisen = value;
			}
		}

		/// <summary>
		/// Setzt das Reparaturlager
		/// </summary>
		public LagerPlatz ReparaturLager
		{
			get
			{
				return reparaturLagerplatz;
			}
			// Only code inside the assembly can set this. Null is accepted and turns the repair
			// stock off. Save persists only whether a place is set, and Load restores the place
			// from LagerManager.GetReparaturLagerDefaultPlatz, so after a reload the place is
			// always that default.
			internal set
			{
				// A place whose storage or storage area is locked is rejected with a translated
				// ArgumentException, and the field keeps its old value.
				if(value != null)
				{
					if(value.Lager.Lagersperre || value.LagerBereichSperre)
					{
						throw new ArgumentException(Sprachtools.Translate("Das Lager bzw. der Lagerbereich ist gesperrt und kann somit nicht verwendet werden."));
					}
				}
					
				reparaturLagerplatz = value;
			}
		}

		public Kostenstelle DefaultKSTEK
		{
			get
			{
				// Cached object first; otherwise it is built from defaultKSTEKID when that is
				// non-zero and kept for later calls. Example: ID 12 creates Kostenstelle 12 once,
				// and later gets return the same object.
				if(defaultKSTEK != null)
				{
					return defaultKSTEK;
				}
				else if(defaultKSTEKID != 0)
				{
					return	defaultKSTEK	=	new	Kostenstelle(User.Current, defaultKSTEKID);
				}
				else
				{
					return	null;
				}
			}
			set
			{
				// Only the object is replaced. After assigning null, the next get rebuilds the
				// object from the loaded defaultKSTEKID whenever that ID is non-zero.
				defaultKSTEK = value;
			}
		}

		public Kostenstelle DefaultKSTVK
		{
			// Same lazy scheme as DefaultKSTEK, using defaultKSTVKID.
			get
			{
				if(defaultKSTVK != null)
				{
					return defaultKSTVK;
				}
				else if(defaultKSTVKID != 0)
				{
					return	defaultKSTVK	=	new	Kostenstelle(User.Current, defaultKSTVKID);
				}
				else
				{
					return	null;
				}
			}
			set
			{
				defaultKSTVK = value;
			}
		}

		public Kostenstelle DefaultKTREK
		{
			// Same lazy scheme as DefaultKSTEK, using defaultKTREKID.
			get
			{
				if(defaultKTREK != null)
				{
					return defaultKTREK;
				}
				else if(defaultKTREKID != 0)
				{
					return	defaultKTREK	=	new	Kostenstelle(User.Current, defaultKTREKID);
				}
				else
				{
					return	null;
				}
			}
			set
			{
				defaultKTREK = value;
			}
		}
		public Kostenstelle DefaultKTRVK
		{
			// Same lazy scheme as DefaultKSTEK, using defaultKTRVKID.
			get
			{
				if(defaultKTRVK != null)
				{
					return defaultKTRVK;
				}
				else if(defaultKTRVKID != 0)
				{
					return	defaultKTRVK	=	new	Kostenstelle(User.Current, defaultKTRVKID);
				}
				else
				{
					return	null;
				}
			}
			set
			{
				defaultKTRVK = value;
			}
		}

		public WaWi.Geschäftspartner.ProvisionsgruppenModul.Abrechnungsquelle Abrechnungsquelle
		{
			get
			{
				// Without a Provisionsgruppen licence the source always reads as Verkauf, whatever
				// the field holds. The setter still stores the assigned value.
				if(CallaTia.Lizenzen.GetLicenseCount(WaWiLizenz.LVProvisionsgruppen) <= 0)
					return WaWi.Geschäftspartner.ProvisionsgruppenModul.Abrechnungsquelle.Verkauf;
				else
					return abrechnungsquelle;
			}
			set
			{
				abrechnungsquelle	=	value;
			}
		}

		public	ZahlungsArt EKZahlungsart
		{
			get
			{
				return ekZahlungsart;
			}
			set
			{
				ekZahlungsart = value;
			}
		}

		public	ZahlungsArt VKZahlungsart
		{
			get
			{
				return vkZahlungsart;
			}
			set
			{
				vkZahlungsart = value;
			}
		}
		
		public	Zahlungsbedingung EKZahlungsbedingung
		{
			get
			{
				return ekZahlungsbedingung;
			}
			set
			{
				ekZahlungsbedingung = value;
			}
		}

		public	Zahlungsbedingung VKZahlungsbedingung
		{
			get
			{
				return vkZahlungsbedingung;
			}
			set
			{
				vkZahlungsbedingung = value;
			}
		}

		public	ProvisionBerechnungPeriode AktBerechnungPeriode
		{
			get
			{
				// Built only when the stored ID is valid and no object is cached yet. Setting the
				// property keeps the ID in step, so setting null also stops any rebuild.
				if(DatabaseLibrary.Base.DatensatzToolkit.IsValidID(aktPeriodeID) && aktBerechnungPeriode == null)
					aktBerechnungPeriode	=	new ProvisionBerechnungPeriode(WindowsControlLibrary.Benutzerverwaltung.User.Current, aktPeriodeID);
				return aktBerechnungPeriode;
			}
			set
			{
				aktBerechnungPeriode	=	value;
				aktPeriodeID			=	(aktBerechnungPeriode == null)	?	0	:	aktBerechnungPeriode.ID;
			}
		}

		public	WaWiAuswertungsPeriode AktAuswertungsPeriode
		{
			get
			{
				return aktAuswertungsPeriode;
			}
			set
			{
				aktAuswertungsPeriode = value;
			}
		}

		public WaWi.Artikel.Auswertung.AbcAnalyse.AuswertungsArt KundenAuswertungsArt
		{
			get
			{
				return kundenAuswertungsArt;
			}
			set
			{
				kundenAuswertungsArt = value;
			}
		}

		public WaWi.Artikel.Auswertung.AbcAnalyse.AuswertungsArt LieferantenAuswertungsArt
		{
			get
			{
				return lieferantenAuswertungsArt;
			}
			set
			{
				lieferantenAuswertungsArt = value;
			}
		}

		public WaWi.Artikel.Auswertung.AbcAnalyse.BerechnungsArt KundenBerechnungsArt
		{
			get
			{
				return kundenBerechnungsArt;
			}
			set
			{
				kundenBerechnungsArt = value;
			}
		}

		public WaWi.Artikel.Auswertung.AbcAnalyse.BerechnungsArt LieferantenBerechnungsArt
		{
			get
			{
				return lieferantenBerechnungsArt;
			}
			set
			{
				lieferantenBerechnungsArt = value;
			}
		}
		
		public Versandart VersandArt
		{
			get
			{
				return versandArt;
			}
			set
			{
				versandArt = value;
			}
		}

		public WindowsControlLibrary.Belege.ElektronischeRechnungArt ElektronischeRechnungArt
		{
			get
			{
				return elektronischeRechnungArt;
			}
			set
			{
				elektronischeRechnungArt = value;
			}
		}

		public bool Deleted
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Delegates to the row lock, which Load creates before any caller can reach this property.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}
		
		public bool IsNew
		{
			get
			{
				return false;
			}
		}
		
		/// <summary> 
		/// Wenn diese Eigenschaft uns true gesetzt wird, werden Artikelpreise, beim Speichern, nicht gesichert
		/// </summary>
		public bool KeinePreiseSpeichernEK
		{
			get
			{
				return keinePreiseSpeichernEK;
			}
			set
			{
				keinePreiseSpeichernEK = value;
			}
		}

		/// <summary> 
		/// Wenn diese Eigenschaft uns true gesetzt wird, werden Artikelpreise, beim Speichern, nicht gesichert
		/// </summary>
		public bool KeinePreiseSpeichernVK
		{
			get
			{
				return keinePreiseSpeichernVK;
			}
			set
			{
				keinePreiseSpeichernVK = value;
			}
		}
		
		public bool KundenpreiseOhneAblaufdatumSpeichern
		{
			get
			{
				return kundenPreiseOhneAblaufdatumSpeichern;
			}
			set
			{
				kundenPreiseOhneAblaufdatumSpeichern = value;
			}
		}

		/// <summary>
		/// Reflects only SetModified, Reject and Save, not individual property changes.
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Gibt an ob beim Belegabschluss ein Lager/Los-Reservierung vorgenommen werden soll.
		/// </summary>
		public bool ProduktReservieren
		{
			get
			{
				return produktReservieren;
			}
			set
			{
				produktReservieren = value;
			}
		}

		/// <summary>
		/// Packs BezahlteBelegeImportieren and the settlement source into the single byte column
		/// bBezahlteBelegeImportieren. 0 means FiBu without importing, 1 FiBu with importing, 2
		/// Verkauf without importing and 3 Verkauf with importing.
		/// </summary>
		private byte Vertreterabrechnung
		{
			// Reads the raw abrechnungsquelle field rather than the licence-filtered property. Any
			// combination not listed falls back to 0.
			get
			{
				/// hier wird aufgrund von alten Daten ausgewertet, da die Datenbank noch noch die alten Klassen verwendet
				if(BezahlteBelegeImportieren == false && abrechnungsquelle == Abrechnungsquelle.FiBu)
					return 0;

				if(BezahlteBelegeImportieren == true && abrechnungsquelle == Abrechnungsquelle.FiBu)
					return 1;
				
				if(BezahlteBelegeImportieren == false && abrechnungsquelle == Abrechnungsquelle.Verkauf)
					return 2;
				
				if(BezahlteBelegeImportieren == true && abrechnungsquelle == Abrechnungsquelle.Verkauf)
					return 3;
				
				return 0;
			}
			
			// Values 0 and 1 choose FiBu only when a Provisionsgruppen licence exists. Example: a
			// stored 1 without a licence becomes importing plus Verkauf, the getter then yields 3,
			// and Save writes 3 back.
			set
			{
				/// hier wird aufgrund von alten Daten ausgewertet, da die Datenbank noch noch die alten Klassen verwendet
				switch(value)
				{
					case 0:
						BezahlteBelegeImportieren	= false;
						if(CallaTia.Lizenzen.GetLicenseCount(WaWiLizenz.LVProvisionsgruppen) <= 0)
							abrechnungsquelle	= Abrechnungsquelle.Verkauf;
						else
							abrechnungsquelle	= Abrechnungsquelle.FiBu;
						break;

					case 1:
						BezahlteBelegeImportieren	= true;
						if(CallaTia.Lizenzen.GetLicenseCount(WaWiLizenz.LVProvisionsgruppen) <= 0)
							abrechnungsquelle	= Abrechnungsquelle.Verkauf;
						else
							abrechnungsquelle	= Abrechnungsquelle.FiBu;
						break;
					
					case 2:
						BezahlteBelegeImportieren	= false;
						abrechnungsquelle			= Abrechnungsquelle.Verkauf;
						break;

					case 3:
						BezahlteBelegeImportieren	= true;
						abrechnungsquelle			= Abrechnungsquelle.Verkauf;
						break;
					
					// Unknown bytes are treated like 0: no importing, and FiBu or Verkauf
					// depending on the licence.
					default:
						BezahlteBelegeImportieren	= false;
						if(CallaTia.Lizenzen.GetLicenseCount(WaWiLizenz.LVProvisionsgruppen) <= 0)
							abrechnungsquelle	= Abrechnungsquelle.Verkauf;
						else
							abrechnungsquelle	= Abrechnungsquelle.FiBu;
						break;
				}
			}
		}

		public decimal EnergieZuschlag
		{
			get
			{
				return energieZuschlag;
			}
			set
			{
				energieZuschlag = value;
			}
		}
		
		public decimal KundenUntergrenzeA
		{
			get
			{
				return kundenUntergrenzeA;
			}
			set
			{
				kundenUntergrenzeA = value;
			}
		}

		public decimal KundenUntergrenzeB
		{
			get
			{
				return kundenUntergrenzeB;
			}
			set
			{
				kundenUntergrenzeB = value;
			}
		}

		public decimal LieferantenUntergrenzeA
		{
			get
			{
				return lieferantenUntergrenzeA;
			}
			set
			{
				lieferantenUntergrenzeA = value;
			}
		}

		public decimal LieferantenUntergrenzeB
		{
			get
			{
				return lieferantenUntergrenzeB;
			}
			set
			{
				lieferantenUntergrenzeB = value;
			}
		}

		public int BelegeInKonatkteArchivieren
		{
			get
			{
				return belegeInKontakteArchivieren;
			}
			set
			{
				belegeInKontakteArchivieren = value;
			}
		}

		public int ERechnungFormularID
		{
			get
			{
				return eRechnungFormularID;
			}
			set
			{
				eRechnungFormularID = value;
			}
		}

		public int GewichtseinheitID
		{
			get
			{
				// A zero in the field, for example read by Load, is reported as weight unit 19.
				if(gewichtseinheitID == 0)
					return 19;
				return gewichtseinheitID;
			}
			set
			{
				// Assigning 0 stores 19, so the field holds 0 only after a Load that reads 0.
				gewichtseinheitID = value == 0 ? 19 : value;
			}
		}
		
		/// <summary>
		/// Fixed key of the only settings row. Load, Save and the row lock all address
		/// WaWiEinrichtungID 1.
		/// </summary>
		public int ID
		{
			get 
			{
				return 1;
			}
		}

		public string BenutzerName
		{
			get
			{
				return benutzerName;
			}
			set
			{
				benutzerName = value;
			}
		}

		public string BenutzerPW
		{
			get
			{
				return benutzerPW;
			}
			set
			{
				benutzerPW = value;
			}
		}

		public string CITec
		{
			get
			{
				return cITec;
			}
			set
			{
				cITec = value;
			}
		}

		public string DokPfadERechnungExport
		{
			get
			{
				return dokPfadERechnungExport;
			}
			set
			{
				dokPfadERechnungExport = value;
			}
		}

		public string LieferantenNummer
		{
			get
			{
				return lieferantenNummer;
			}
			set
			{
				lieferantenNummer = value;
			}
		}

		public string LieferantenNummerAuthorisiert
		{
			get
			{
				return lieferantenNummerAuthorisiert;
			}
			set
			{
				lieferantenNummerAuthorisiert = value;
			}
		}

		public string PräfixRechungsnummer
		{
			get
			{
				return präfixRechungsnummer;
			}
			set
			{
				präfixRechungsnummer = value;
			}
		}

		public string SoftwareNummer
		{
			get
			{
				return softwareNummer;
			}
			set
			{
				softwareNummer = value;
			}
		}

		public string SoftwarePin
		{
			get
			{
				return softwarePin;
			}
			set
			{
				softwarePin = value;
			}
		}

		/// <summary>
		/// Runs the two age-based archiving passes configured in the settings and returns the total
		/// number of document rows updated. A month count of zero or less skips that pass.
		/// </summary>
		public int AlteBelegeArchivieren()
		{
			int result	=	0;
			if(AngebotePreisanfragenArchivierenAb > 0)
			{
				// The cut-off is computed from the database server's date. Example: a value of 6
				// archives matching documents whose dateAusgang lies up to the end of the day six
				// months before that date. No lower date bound is passed.
				ZephirDate Bis	=	new ZephirDate(dbConn.GetDate().AddMonths(-AngebotePreisanfragenArchivierenAb));
				
				// This pass covers only the two order types, and ArchiviereBeleg ages them by due
				// date.
				result			+=	ArchiviereBeleg(new ArrayList(new BelegTyp[]{BelegTyp.Bestellungen_Einkauf, BelegTyp.Bestellung_Verkauf}), true, null, Bis);
			}

			if(BelegeArchivierenAb > 0)
			{
				// All document types except the two order types, which the first pass handles with
				// its own month setting.
				ArrayList	BelgeTypen	=	new ArrayList();
				foreach(BelegTyp typ in Enum.GetValues(typeof(BelegTyp)))
				{
					BelgeTypen.Add(typ);
				}

				BelgeTypen.Remove(BelegTyp.Bestellungen_Einkauf);
				BelgeTypen.Remove(BelegTyp.Bestellung_Verkauf);
				
				ZephirDate Bis	=	new ZephirDate(dbConn.GetDate().AddMonths(-BelegeArchivierenAb));

				result			+=	ArchiviereBeleg(BelgeTypen, true, null, Bis);
			}

			return result;
		}

		/// <summary>
		/// Sets bArchiv on einkaufbeleg rows of the given types to 1, or to 0 when Archiv is false,
		/// optionally limited by dateAusgang. Types are split into three groups, each with its own
		/// age condition, and one UPDATE runs per non-empty group. The return value is the sum of
		/// rows affected by the executed UPDATEs; an empty type list returns 0 without touching the
		/// database.
		/// </summary>
		public int ArchiviereBeleg(ArrayList BelegTypen, Boolean Archiv, ZephirDate Von, ZephirDate Bis)
		{
			// Lets the method work on an instance whose connection was never set.
			if(dbConn == null)
			{
				dbConn	=	User.Current.Datenbankverbindung;
			}

			int result = 0;

			if (BelegTypen.Count > 0)											
			{
				IList einmalartikelIDs				=	new ArrayList();
				// Selects the base articles of type EinmalArtikel that appear in purchase-order
				// positions of documents not yet archived. The group's type and date conditions
				// are appended to this query later.
				string	einmalartikelSql	=	"select distinct(ba.BasisartikelID),b.bArchiv,b.bVorgangabgeschlossen from EinkaufBeleg b JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID JOIN Varianten v on v.VariantenID = bap.ArtikelID JOIN Basisartikel ba on ba.BasisartikelID = v.BasisartikelID where ba.eArtikelTyp ="    +   ((int) Artikelstamm.ArtikelTyp.EinmalArtikel) + " and b.bArchiv=0 ";
				string	archivWert	=	Archiv ? "1" : "0"	;
				// WHERE 1=1 allows every group condition to be appended uniformly, since each one
				// starts with AND.
				string	sql				=	"UPDATE einkaufbeleg b SET b.bArchiv="+archivWert+" WHERE 1=1 ";


				string	bedingungBestellungen			=	" AND CURDATE()>dateFaellig ";
				string	bedingungÜbrige			=	" AND IF(DATEDIFF(CURDATE(), dateausgang) <= 365, bVorgangabgeschlossen, 1)=1 ";
				string  bedingungAnfragen			=   " AND CURDATE()>b.datefaellig2 ";

				bool	mitBestellungen			=	false;
				bool	mitÜbrigen			=	false;
				bool    mitAnfragen			=   false;

				if(BelegTypen.Count != 0)
				{
					// Each group gets an IN list. The loop adds one "value," entry per type, and
					// the trailing comma is trimmed afterwards. Example: types with values 3 and 4
					// give "AND BelegTyp IN(3,4)".
					bedingungBestellungen	+=	"AND BelegTyp IN(";
					bedingungÜbrige	+=	"AND BelegTyp IN(";
					bedingungAnfragen	+=	"AND BelegTyp IN(";

					foreach(BelegTyp typ in BelegTypen)
					{
						string	typEintrag		=	(((int) typ) + ",");

						// Both order types are aged by due date (bedingungBestellungen), and price requests and
						// purchase quotes by the second due date (bedingungAnfragen). Every other type is
						// archived only once it is closed, or after 365 days regardless of status
						// (bedingungÜbrige).
						if( typ		==	BelegTyp.Bestellungen_Einkauf 
						||	typ		==	BelegTyp.Bestellung_Verkauf)
						{
							bedingungBestellungen	+=	typEintrag		;
							mitBestellungen		=	true;
						}
						else if( typ	==	BelegTyp.Preisanfrage_Verkauf ||
								 typ	==	BelegTyp.Angebot_Einkauf)
						{
							bedingungAnfragen	+=	typEintrag		;
							mitAnfragen		=	true;
						}
						else
						{
							bedingungÜbrige	+=	typEintrag		;
							mitÜbrigen		=	true;
						}
					}

					// A group that received no types ends up as "IN()", but its UPDATE is skipped
					// because its mitXxx flag stays false.
					bedingungBestellungen	=	bedingungBestellungen.TrimEnd(new char[]{','});
					bedingungÜbrige	=	bedingungÜbrige.TrimEnd(new char[]{','});
					bedingungAnfragen	=	bedingungAnfragen.TrimEnd(new char[]{','});

					bedingungBestellungen	+=	")";
					bedingungÜbrige	+=	")";
					bedingungAnfragen	+=	")";
				}

				if(Von != null)
				{
					// The lower bound is inclusive from the start of the Von date and is applied
					// to every group.
					string	datumsBedingung	=	" AND dateAusgang >= '" + DB_Connection.DateTimeToDBString(Von.Date) + "'";
			
					bedingungBestellungen			+=	datumsBedingung;
					bedingungÜbrige			+=	datumsBedingung;
					bedingungAnfragen			+=	datumsBedingung;
				}

				if(Bis != null)
				{
					// The upper bound includes the whole Bis day up to 23:59:59, and it is also
					// applied to every group.
					string datumsBedingung		=	" AND dateAusgang <= '" + DB_Connection.DateTimeToDBString(Bis.Date) + " 23:59:59'";
					bedingungBestellungen				+=	datumsBedingung;
					bedingungÜbrige				+=	datumsBedingung;
					bedingungAnfragen				+=	datumsBedingung;
				}

				// One-off articles are looked up only for the document types in the bedingungÜbrige group.
				// They are looked up with the same date and type filters, so only articles of
				// documents archived in this run are affected.
				if(mitÜbrigen)
					using(IDataReaderEx Reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(einmalartikelSql    +   bedingungÜbrige, new Parameter[0]))
					{
						while(Reader.Read())
						{
							if(!einmalartikelIDs.Contains(Reader.GetInt32("BasisartikelID")))
							{
								einmalartikelIDs.Add(Reader.GetInt32("BasisartikelID"));
							}
						}
					}

				try
				{
					// The article archiving and all group UPDATEs commit together, or all of them
					// are rolled back.
					dbConn.BeginTransaction();
					// Runs first, inside the transaction, so that articles are marked in the same
					// unit of work as their documents. Failures inside this call are caught there
					// and never reach the rollback below.
					EinmalartikelArchivieren(einmalartikelIDs);

					if(mitBestellungen)
						result	+=	dbConn.nonquery(sql + bedingungBestellungen, new Parameter[0]);
					if(mitÜbrigen)
						result	+=	dbConn.nonquery(sql + bedingungÜbrige, new Parameter[0]);
					if(mitAnfragen)
						result	+=	dbConn.nonquery(sql + bedingungAnfragen, new Parameter[0]);
					dbConn.Commit();
				}
				catch(Exception exc)
				{
					// After rolling back, the cause is wrapped in a translated
					// ApplicationException, so callers see one message type for every archiving
					// failure.
					dbConn.Rollback();
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Archivieren der Belege aufgetreten!"), exc);
				}
			}
			else
			{
				return 0;
			}
			return result;
		}

		/// <summary>
		/// The settings row is permanent, so deleting it always throws.
		/// </summary>
		public void Delete()
		{
			throw new ZephirIllegalOperationException();
		}

		/// <summary>
		/// The lock targets table wawieinrichtung, key column WaWiEinrichtungID, row 1.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{					
			return new	DataRowLocker(user, "wawieinrichtung", "WaWiEinrichtungID", this.ID);
		}

		/// <summary>
		/// Archiviert die übergebenen Einmalartikel.
		/// </summary>
		/// <param name="Liste">Die IDs der Basisartikel</param>
		private void EinmalartikelArchivieren(IList Liste)
		{
			/// nichts zu tun
			if(Liste.Count == 0)
				return;

			// Builds a literal SQL list such as "(5,9)" from the article IDs. An empty list has
			// already returned above, so the list is never "()".
			string	enumListeAsString	=	"(";

			foreach(int id	in	Liste)
			{
				enumListeAsString	+=	id + ",";
			}

			enumListeAsString	=	enumListeAsString.TrimEnd(new char[]{','}) + ")";

			try
			{
				// Any exception from this UPDATE is caught and dropped, so document archiving goes
				// on even if the articles stay unarchived.
				dbConn.nonquery("UPDATE Basisartikel SET bArchiv=1 WHERE BasisArtikelID IN " + enumListeAsString, new Parameter[0]);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Marks as archived the customers with status Einmal who are the business partners of the
		/// given document IDs. Each ID is written with ToString into an IN list, and an empty list
		/// does nothing.
		/// </summary>
		private void EinmalkundenUndLieferantenArchivieren(IList List)
		{
			try
			{
				if(List.Count != 0)
				{
					string	enumListeAsString	=	"(";

					foreach(object belegID	in	List)
					{
						enumListeAsString	+=	belegID?.ToString() + ",";
					}

					enumListeAsString	=	enumListeAsString.TrimEnd(new char[]{','}) + ")";

					User.Current.Datenbankverbindung.nonquery("UPDATE k SET k.aArchiv=1 FROM kunden k INNER JOIN einkaufbeleg e ON k.kundenid=e.GeschaeftspartnerID WHERE e.belegid IN "
						+ enumListeAsString
						+ " AND k.eStatus =" + ((int) GeschäftspartnerStatus.Einmal).ToString(), new Parameter[0]);
				}
			}
			catch(ApplicationException exc)
			{
				// Rethrows with only the message, dropping the inner exception. Exceptions of
				// other types pass through unchanged.
				throw new ApplicationException(exc.Message);
			}
		}

		/// <summary>
		/// Gibt die Druckparameter zu einem Beleg zurück
		/// </summary>
		/// <param name="Typ">Der entspechende Belegtyp</param>
		public BelegtypDruckparameter GetBelegtypDruckparameter(BelegTyp Typ)
		{
			// A document type with no print-settings row yields a default-constructed parameter
			// object.
			BelegtypDruckparameter	Parms	=	new BelegtypDruckparameter();

			// The document type is converted through BelegTypen.Map before lookup, and
			// SetBelegtypDruckparameter uses the same key. The Get... reads that follow use the
			// row that Locate found.
			if(dtBelegDruckeinstellungen.Locate("BelegTyp", ((int) BelegTypen.Map(Typ)).ToString()))
			{
				Parms.BelegfussRtf					=	dtBelegDruckeinstellungen.GetString("Belegfuss");
				Parms.AbsenderName					=	dtBelegDruckeinstellungen.GetNullsafeString("aAbsenderName");
				Parms.AbsenderEMail					=	dtBelegDruckeinstellungen.GetNullsafeString("aAbsenderEMail");
				Parms.BelegfussTextID				=	dtBelegDruckeinstellungen.GetNullsafeInt("BelegfussTextID");
				Parms.ArtikelDruckAnsicht			=	(ArtikelDruckAnsicht) dtBelegDruckeinstellungen.GetInt32("ArtikelDruckAnsicht");
				Parms.ArtikelDruckAnsichtVorbeleg	=	(ArtikelDruckAnsicht) dtBelegDruckeinstellungen.GetInt32("ArtikelDruckAnsichtVorbeleg");
				Parms.BelegDruckeinstellungen		=	(BelegDruckeinstellungen) dtBelegDruckeinstellungen.GetInt32("DruckParameter");
				Parms.Belegdruckbezeichnung			=	dtBelegDruckeinstellungen.GetString("Belegdruckbezeichnung");
			}

			return Parms;
		}

		/// <summary>
		/// Ends the edit mode taken by QueryEditmode. It does not save, and unsaved values stay in
		/// memory.
		/// </summary>
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}
		
		/// <summary>
		/// Reads row 1 into the fields, converts the packed and enum columns, creates the row lock
		/// if it does not exist yet, and rebuilds the print-settings table. It is used by the
		/// constructor, QueryEditmode and Reload.
		/// </summary>
		private void Load()
		{
			// The row ID is fixed at 1. The SQL_Cache expression comes from the connection's
			// function set and is placed directly after SELECT.
			using(IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " * FROM wawieinrichtung WHERE WaWiEinrichtungID=" + 1 , new Parameter[] {}))
			{
				// Without row 1 the module cannot run. The exception also stops the constructor,
				// so no shared instance is cached.
				if(!rdr.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz der WaWiEinrichtung konnte nicht gefunden werden"));
				}

				LagerplanungErstNachBelegabschluss				=	rdr.GetBoolean("bLagerbewegungBeimAbschliessen");
				GeschäftspartneranschriftVergleich				=	rdr.GetBoolean("bGeschaeftspartneranschriftVergleich");
				AbgeschlosseneBestellungenArchivieren			=	rdr.GetBoolean("bBestellungenAutomatischArchivieren");
				ChargenNrVorschlag								=	rdr.GetBoolean("bChargenNrVorschlag");
				Lagerhaltungsstrategie							=	WaWi.Artikel.Lagerverwaltung.Lagerhaltungsstrategien.GetByID(rdr.GetInt32("eLagerhaltungsstrategie"));
				RüstscheinErzeugen								=	rdr.GetBoolean("bRuestscheinErzeugen");
				EinlagerungErzeugen								=	rdr.GetBoolean("bEinlagerungErzeugen");
				// Two flags share one integer column: bit 1 is ChaotischeLagerführung and bit 2 is
				// ChaotischeLagerführungFürAlle. Example: 3 turns both on and 2 turns on only the
				// second. Save rebuilds the value as the sum of the two bits.
				int	chaotischesLagerSet							=	rdr.GetInt32("bChaotischesLager");
				ChaotischeLagerführung							=	(chaotischesLagerSet & 1) == 1;
				ChaotischeLagerführungFürAlle					=	(chaotischesLagerSet & 2) == 2;
				DefaultStücklistenImportOptionen				=	(ExportType) rdr.GetInt32("DefaultStuecklistenImportOptionen");
				DefaultStücklistenImportObjekte					=	rdr.GetInt32("DefaultStuecklistenImportObjekte");
				ZahlungsBedingungAbgleich						=	rdr.GetBoolean("bZahlungBedAbgleich");

				BestellBestätigungsFrist						=	rdr.GetInt32("BestellBestaetigungsFrist");
				LiefererinnerungVorFristVerkauf					=	rdr.GetInt32("LiefererinnerungVorFrist");
				LiefererinnerungVorFristEinkauf					=	rdr.GetInt32("LiefererinnerungVorFristEinkauf");
				Einlagerungsfrist								=	rdr.GetInt32("Einlagerungsfrist");
				PreisanfrageBestätigungsFrist					=	rdr.GetInt32("PreisanfrageBestaetigungsFrist");
				Auftragsbestätigungsfrist						=	rdr.GetInt32("Auftragsbestaetigungsfrist");
				Liefervorlaufzeit								=	rdr.GetInt32("Liefervorlaufzeit");
				Lieferpufferzeit								=	rdr.GetNullsafeInt("Lieferpufferzeit");
				
				// This column is read only above that client version. Otherwise the field keeps
				// its previous value, which is false on the first load.
				if(WindowsControlLibrary.Benutzerverwaltung.User.Current.ClientVersion > 2020900)
					produktReservieren							=	rdr.GetInt16("bProduktReservieren") == 1;

				defaultKSTEKID									=	rdr.GetNullsafeInt("defaultKSTIDEK");
				defaultKSTVKID									=	rdr.GetNullsafeInt("defaultKSTIDVK");
				defaultKTREKID									=	rdr.GetNullsafeInt("defaultKTRIDEK");
				defaultKTRVKID									=	rdr.GetNullsafeInt("defaultKTRIDVK");
				// Clearing the cached objects makes the next property get rebuild them from the
				// IDs just read.
				defaultKSTEK									=	null;
				defaultKSTVK									=	null;
				defaultKTREK									=	null;
				defaultKTRVK									=	null;

				Angebotsfrist									=	rdr.GetNullsafeInt("Angebotsfrist");
				Lieferfrist										=	rdr.GetNullsafeInt("Lieferfrist");
				EKLieferfrist									=	rdr.GetNullsafeInt("EKLieferfrist");
				Angebotswiedervorlagefrist						=	rdr.GetNullsafeInt("Angebotswiedervorlagefrist");
				Preisanfragewiedervorlagefrist					=	rdr.GetNullsafeInt("PreisanfrageWiedervorlageFrist");

				EKZahlungsart									=	ZahlungsArt.GetByID(rdr.GetInt32("eEKZahlungsart"));
				int	ZahlungsbedingungsID						=	rdr.GetNullsafeInt("EKZahlungsbedingungID");

				// An invalid or null ID leaves no payment condition. Save writes the matching
				// null-safe ID back.
				if(DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ZahlungsbedingungsID))
					EKZahlungsbedingung							=	new	Zahlungsbedingung(User.Current, ZahlungsbedingungsID
																	);
				else
					EKZahlungsbedingung							=	null;
				
				VKZahlungsart									=	ZahlungsArt.GetByID(rdr.GetInt32("eVKZahlungsart"));
				ZahlungsbedingungsID							=	rdr.GetNullsafeInt("VKZahlungsbedingungID");

				if(DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ZahlungsbedingungsID))
					VKZahlungsbedingung							=	new	Zahlungsbedingung(User.Current, ZahlungsbedingungsID
																	);
				else
					VKZahlungsbedingung							=	null;
							
				// Goes through the packing property so that the byte is split into
				// BezahlteBelegeImportieren and the licence-dependent settlement source.
				Vertreterabrechnung								=	rdr.GetByte("bBezahlteBelegeImportieren");
																
				Abrechnungsablauf								=	Abrechnungsablauf.GetByID(rdr.GetInt32("eAbrechnungsablauf"));
				
				// Only the ID is read here, and AktBerechnungPeriode builds the object when it is
				// first requested. The cached object is not cleared, so a previously built one
				// survives a reload.
				aktPeriodeID									=	rdr.GetNullsafeInt("AktPeriodeID");
				int	auswertungsPeriodenID						=	rdr.GetNullsafeInt("WaWiAuswertungsPeriodeID");

				// When the stored ID is not valid, the field keeps whatever it held before this
				// load.
				if(DatabaseLibrary.Base.DatensatzToolkit.IsValidID(auswertungsPeriodenID))
					aktAuswertungsPeriode						=	new	WaWiAuswertungsPeriode(user, auswertungsPeriodenID);

				BelegeArchivierenAb								=	rdr.GetInt32("BelegeArchivierenAb");
				AngebotePreisanfragenArchivierenAb				=	rdr.GetInt32("AngebotePreisanfragenArchivierenAb");
				PositionsnummernSchrittweite					=	rdr.GetInt32("PositionsnummernSchrittweite");		

				LieferantenUntergrenzeA							=	rdr.GetDecimal("LieferantenUntergrenzeA");
				LieferantenUntergrenzeB							=	rdr.GetDecimal("LieferantenUntergrenzeB");
				EnergieZuschlag									=	rdr.GetDecimal("fpEnergieZuschlag");
				KundenUntergrenzeA								=	rdr.GetDecimal("KundenUntergrenzeA");
				KundenUntergrenzeB								=	rdr.GetDecimal("KundenUntergrenzeB");
				KundenAuswertungsArt							=	(AuswertungsArt) rdr.GetInt32("KundenAuswertungsArt");
				LieferantenAuswertungsArt						=	(AuswertungsArt) rdr.GetInt32("LieferantenAuswertungsArt");
				KundenBerechnungsArt							=	(BerechnungsArt) rdr.GetInt32("KundenBerechnungsArt");
				LieferantenBerechnungsArt						=	(BerechnungsArt) rdr.GetInt32("LieferantenBerechnungsArt");
				KeinePreiseSpeichernEK							=	rdr.GetBoolean("bKeinePreiseSpeichernEK");
				KeinePreiseSpeichernVK							=	rdr.GetBoolean("bKeinePreiseSpeichernVK");
				RohstoffAufschlägeAusweisen						=	RohstoffAufschlägeAusweisen.GetByID(rdr.GetInt32("eRohstoffAufschlaegeAusweisen"));
				Nummernvergabeart								=	Nummervergabe.GetByID(rdr.GetInt32("eNummernvergabe"));
				NurAbgeschlosseneBelegeÜberführbar				=	rdr.GetBoolean("bNurAbgeschlosseneBelegeUeberfuehrbar");
				gewichtseinheitID								=	rdr.GetInt32("GewichtsEinheitID");
				belegeInKontakteArchivieren						=	rdr.GetInt32 ("BelegeInKontakteArchivieren");
				// The column stores only on or off. When it is on, the place always comes from the
				// storage manager's default repair place, and the lock check in the property
				// setter is not applied.
				reparaturLagerplatz								=	rdr.GetBoolean("bReparaturlager") ? WaWi.Artikel.Lagerverwaltung.LagerManager.GetReparaturLagerDefaultPlatz() : null;
				kundenPreiseOhneAblaufdatumSpeichern			=	rdr.GetBoolean("bKundenpreiseOhneAblaufdatumSpeichern");

				ElektronischeRechnungArt						=	WindowsControlLibrary.Belege.ElektronischeRechnungArt.GetByID(rdr.GetInt32("eElektronischeRechnungArt"));

				VersandArt										=	(Versandart) rdr.GetInt32("UBLXMLeVersandart");
				DokPfadERechnungExport							=	rdr.GetNullsafeString("aDokPfadERechnungExport");
				LieferantenNummer								=	rdr.GetString("UBLXMLaLieferantNummer");
				LieferantenNummerAuthorisiert					=	rdr.GetString("UBLXMLaLieferantNummerAutho");
				PräfixRechungsnummer							=	rdr.GetString("UBLXMLPraefixRNr");
				SoftwareNummer									=	rdr.GetString("UBLXMLaSoftwareNummer");
				SoftwarePin										=	rdr.GetString("UBLXMLaSoftwarePin");
				BenutzerName									=	rdr.GetString("UBLXMLBenutzerName");
				BenutzerPW										=	rdr.GetString("UBLXMLBenutzerPW");
				CITec											=	rdr.GetString("UBLXMLCITec");
				ERechnungFormularID								=	rdr.GetNullsafeInt("ERechnungFormularID");
			}

			// Created after the row is first read so that the lock uses the fixed ID 1; a reload (QueryEditmode) keeps the lock.
			if (rowVersionInfo == null)
				rowVersionInfo	=	CreateRowVersionInfo();

			// Loads every print-settings row, with DruckAnsichtsOptionenID as key.
			// GetBelegtypDruckparameter and SetBelegtypDruckparameter work on this in-memory table
			// until Save writes it.
			dtBelegDruckeinstellungen	=	new ZephirDataTable(	dbConn, 
																"belegdruckeinstellungen",	
																"SELECT * FROM belegdruckeinstellungen",
																null,
																new string[]{"DruckAnsichtsOptionenID"});
		}

		/// <summary>
		/// Returns the number as plain text without padding or prefix. PositionsnummernSchrittweite
		/// is not used here.
		/// </summary>
		public string PositionsnummerFormatieren(int Posnummer)
		{
			return Posnummer.ToString();
		}

		/// <summary>
		/// Das EK-Flag wird in den Kundenstamm übernommen! Beim Import werden die Einstellungen der Kundenstamm mit berücksichtigt
		/// </summary>
		public void PreiseSpeichernEkFlagÜbernehmen()
		{
			// Copies the purchase flag onto every business partner of type Lieferant, overwriting
			// any per-partner value. The update runs on its own, outside Save's transaction.
			dbConn.nonquery("update kunden set bKeinePreiseSpeichern=? where eTyp=?", new Parameter[]
				{
					new Parameter("bKeinePreiseSpeichern", this.KeinePreiseSpeichernEK),
					new	Parameter("eTyp", GeschäftspartnerTyp.Lieferant)
				});
		}

		/// <summary>
		/// Das VK-Flag wird in den Kundenstamm übernommen! Beim Import werden die Einstellungen der Kundenstamm mit berücksichtigt
		/// </summary>
		public void PreiseSpeichernVkFlagÜbernehmen()
		{
			// Copies the sales flag onto every business partner of type Kunde, overwriting any
			// per-partner value.
			dbConn.nonquery("update kunden set bKeinePreiseSpeichern=? where eTyp=?", new Parameter[]
				            {
					            new Parameter("bKeinePreiseSpeichern", this.KeinePreiseSpeichernVK),
					            new	Parameter("eTyp", GeschäftspartnerTyp.Kunde)
				            });
		}
		
		/// <summary>
		/// Returns true once the lock is held and the values have been refreshed from the database,
		/// and false when the lock was not granted without an exception.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(this.rowVersionInfo.QueryEditmode())
				{
					// Reloading after taking the lock makes edits start from the values currently
					// stored rather than from an older cached state. It also discards unsaved
					// in-memory changes.
					this.Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(EditmodeFailedException exc)
			{
				// A lock held by another user becomes a translated message that names that user's
				// full name.
				throw new ApplicationException(Sprachtools.Translate("Die Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", new Object[]{exc.User.VollName}));
			}
		}
		
		/// <summary>
		/// Clears only the dirty flag and leaves changed values in memory; a reload is needed to
		/// get the stored values back.
		/// </summary>
		public void Reject()
		{
			this.modified	=	false;
		}

		internal void Reload()
		{
			Load();
		}

		/// <summary>
		/// Writes every setting to row 1 and the print-settings table in one transaction, updates
		/// the row version, and then clears the dirty flag and makes this the shared instance. On
		/// any failure it rolls back and rethrows.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Some values go through their properties instead of the fields, so the lazily
				// built cost centres, the licence-independent packed byte and the mapped weight
				// unit are the values that get written.
				dbConn.UpdateValues("wawieinrichtung", 
					"WaWiEinrichtungID=" + 1 , new Parameter[]{
						new Parameter("bLagerbewegungBeimAbschliessen",this.LagerplanungErstNachBelegabschluss),
						new Parameter("bBestellungenAutomatischArchivieren",this.AbgeschlosseneBestellungenArchivieren),
						new Parameter("bChargenNrVorschlag",this.ChargenNrVorschlag),
						new Parameter("eLagerhaltungsstrategie",this.Lagerhaltungsstrategie),				
						new Parameter("BestellBestaetigungsFrist", BestellBestätigungsFrist),
						new Parameter("LiefererinnerungVorFrist", LiefererinnerungVorFristVerkauf),
						new Parameter("PreisanfrageBestaetigungsFrist", PreisanfrageBestätigungsFrist),
						new Parameter("Auftragsbestaetigungsfrist", Auftragsbestätigungsfrist),
						new Parameter("Einlagerungsfrist", Einlagerungsfrist),
						new Parameter("Angebotsfrist", Angebotsfrist),
						new Parameter("Lieferfrist", Lieferfrist),
						new Parameter("EKLieferfrist", EKLieferfrist),
						new Parameter("Angebotswiedervorlagefrist", Angebotswiedervorlagefrist),
						new Parameter("PreisanfrageWiedervorlageFrist", Preisanfragewiedervorlagefrist),
						new Parameter("Liefervorlaufzeit", Liefervorlaufzeit),
						new Parameter("Lieferpufferzeit", Lieferpufferzeit),
						new Parameter("DefaultStuecklistenImportOptionen", DefaultStücklistenImportOptionen),
						new Parameter("DefaultStuecklistenImportObjekte", DefaultStücklistenImportObjekte),
						new Parameter("bRuestscheinErzeugen", RüstscheinErzeugen),
						new Parameter("bChaotischesLager", (ChaotischeLagerführung?1:0) + (ChaotischeLagerführungFürAlle?2:0)),
						new Parameter("bEinlagerungErzeugen", EinlagerungErzeugen),
						new Parameter("bGeschaeftspartneranschriftVergleich", GeschäftspartneranschriftVergleich),
						new Parameter("defaultKSTIDEK", DefaultKSTEK),
						new Parameter("defaultKSTIDVK", DefaultKSTVK),
						new Parameter("defaultKTRIDEK", DefaultKTREK),
						new Parameter("defaultKTRIDVK", DefaultKTRVK),
						new Parameter("eEKZahlungsart", EKZahlungsart),
						new Parameter("EKZahlungsbedingungID", DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(EKZahlungsbedingung)),
						new Parameter("eVKZahlungsart", VKZahlungsart),
						new Parameter("VKZahlungsbedingungID", DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(VKZahlungsbedingung)),
						new Parameter("bBezahlteBelegeImportieren", Vertreterabrechnung),
						new Parameter("eAbrechnungsablauf", Abrechnungsablauf),
						new Parameter("AktPeriodeID", DB_Connection.NullsafeInt(aktPeriodeID)),
						new Parameter("BelegeArchivierenAb", BelegeArchivierenAb),
						new Parameter("AngebotePreisanfragenArchivierenAb", AngebotePreisanfragenArchivierenAb),
						new Parameter("WaWiAuswertungsPeriodeID", aktAuswertungsPeriode == null ? null :  aktAuswertungsPeriode.ID),
						new Parameter("PositionsnummernSchrittweite", PositionsnummernSchrittweite),
						new Parameter("bProduktReservieren", produktReservieren ? 1 : 0),
						new Parameter("fpEnergieZuschlag", EnergieZuschlag),
						new Parameter("LieferantenUntergrenzeA", LieferantenUntergrenzeA),
						new Parameter("LieferantenUntergrenzeB", LieferantenUntergrenzeB),
						new Parameter("KundenUntergrenzeA", KundenUntergrenzeA),
						new Parameter("KundenUntergrenzeB", KundenUntergrenzeB),
						new Parameter("KundenAuswertungsArt", KundenAuswertungsArt),
						new Parameter("LieferantenAuswertungsArt", LieferantenAuswertungsArt),
						new Parameter("KundenBerechnungsArt", KundenBerechnungsArt),
						new Parameter("LieferantenBerechnungsArt", LieferantenBerechnungsArt),
						new Parameter("eElektronischeRechnungArt", ElektronischeRechnungArt),
						new Parameter("UBLXMLeVersandart", VersandArt),
						new Parameter("UBLXMLaSoftwareNummer", SoftwareNummer),
						new Parameter("UBLXMLaLieferantNummer", LieferantenNummer),
						new Parameter("UBLXMLaLieferantNummerAutho", LieferantenNummerAuthorisiert),
						new Parameter("UBLXMLPraefixRNr", PräfixRechungsnummer),
						new Parameter("UBLXMLaSoftwarePin", SoftwarePin),
						new Parameter("UBLXMLCITec", this.CITec),
						new Parameter("UBLXMLBenutzerName", this.BenutzerName),
						new Parameter("UBLXMLBenutzerPW", this.BenutzerPW),
						new Parameter("aDokPfadERechnungExport", DB_Connection.NullsafeString(this.DokPfadERechnungExport)),
						new Parameter("ERechnungFormularID", DB_Connection.NullsafeInt(ERechnungFormularID)),
						new Parameter("bKeinePreiseSpeichernVK", this.keinePreiseSpeichernVK),
						new Parameter("bKeinePreiseSpeichernEK", this.KeinePreiseSpeichernEK),
						new Parameter("eRohstoffAufschlaegeAusweisen", this.RohstoffAufschlägeAusweisen),
						new Parameter("eNummernvergabe", this.Nummernvergabeart),
						new Parameter("bNurAbgeschlosseneBelegeUeberfuehrbar", this.NurAbgeschlosseneBelegeÜberführbar),
						new Parameter("GewichtsEinheitID", this.GewichtseinheitID),
						new Parameter("BelegeInKontakteArchivieren", belegeInKontakteArchivieren),
						new Parameter("bReparaturlager", this.reparaturLagerplatz != null),
						new Parameter("LiefererinnerungVorFristEinkauf", this.LiefererinnerungVorFristEinkauf),
						new Parameter("bZahlungBedAbgleich", this.ZahlungsBedingungAbgleich),
						new Parameter("bKundenpreiseOhneAblaufdatumSpeichern", this.kundenPreiseOhneAblaufdatumSpeichern)
					});
				// The print-settings rows are written in the same transaction as the settings row,
				// so both are committed or both are rolled back.
				dtBelegDruckeinstellungen.Update(false);
				// Updates the row version after the writes and before the commit, so the version
				// change is rolled back together with the data on failure.
				rowVersionInfo.Modify();
				dbConn.Commit();
				modified			= false;
				// Future GetEinrichtung calls return this saved object, even if another instance
				// had been cached before.
				WaWiEinrichtung.einrichtung = this;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}	
		}

		/// <summary>
		/// Setzt die Druckparameter für einen bestimmten Befeltyp
		/// </summary>
		/// <param name="Typ">Der entsprechende Belegtyp</param>
		/// <param name="Parms">Die zu setzenden Parameter</param>
		public void SetBelegtypDruckparameter(BelegTyp Typ, BelegtypDruckparameter Parms)
		{
			// Looks up the row by the mapped document type and adds one when it is missing. The
			// column writes that follow go to that current row and reach the database only on
			// Save.
			if(!dtBelegDruckeinstellungen.Locate("BelegTyp", ((int) BelegTypen.Map(Typ)).ToString()))
			{
				dtBelegDruckeinstellungen.AddDataRow()["BelegTyp"]	=	(int) BelegTypen.Map(Typ);
			}
				
			dtBelegDruckeinstellungen["ArtikelDruckAnsicht"]			=	(int) Parms.ArtikelDruckAnsicht;
			dtBelegDruckeinstellungen["ArtikelDruckAnsichtVorbeleg"]	=	(int) Parms.ArtikelDruckAnsichtVorbeleg;
			dtBelegDruckeinstellungen["Belegdruckbezeichnung"]			=	Parms.Belegdruckbezeichnung;
			dtBelegDruckeinstellungen["DruckParameter"]					=	(int) Parms.BelegDruckeinstellungen;
			// The foot-text ID goes through DbTools.NullSafeID before it is stored.
			dtBelegDruckeinstellungen["BelegfussTextID"]				=	DbTools.NullSafeID(Parms.BelegfussTextID);
			dtBelegDruckeinstellungen["aAbsenderEMail"]					=	Parms.AbsenderEMail;
			dtBelegDruckeinstellungen["aAbsenderName"]					=	Parms.AbsenderName;
			dtBelegDruckeinstellungen["Belegfuss"]						=	Parms.BelegfussRtf;
		}
		
		/// <summary>
		/// Only marks the object as changed; it does not save anything or take the lock.
		/// </summary>
		public void SetModified()
		{
			this.modified	=	true;
		}

		/// <summary>
		/// Returns the shared instance, creating it for User.Current on the first call.
		/// </summary>
		public static WaWiEinrichtung GetEinrichtung()
		{
			return	WaWiEinrichtung.GetEinrichtung(User.Current);			
		}
		
		private static WaWiEinrichtung GetEinrichtung(User User)
		{
			// The first caller's user decides the connection of the instance. Later calls reuse it
			// whichever user they pass.
			if(WaWiEinrichtung.einrichtung == null)
				WaWiEinrichtung.einrichtung	=	new WaWiEinrichtung(User);

			return WaWiEinrichtung.einrichtung;
		}
	}
}
