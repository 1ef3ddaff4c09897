using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using Fenvito.Personen;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BankenControls.KreditkartenControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using KundenModul;
using LieferantenModul;
using WindowsControlLibrary.BankenControls.KontenControls;
using Transportdienste;
using VDA;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// beschreibt einen Geschäftspartner.
	/// </summary>
	/// <remarks>EncodingProject=UTF-8</remarks>
	/// <remarks>
	/// documentation="doc\GeschäftspartnerModul\Geschäftspartner" />
	/// </remarks>
	[System.ComponentModel.TypeConverter(typeof(GeschäftspartnerConverter))]
	public abstract class Geschäftspartner: ILockableDatensatz, Fenvito.Personen.IPerson
	{
		/// <summary>
		/// Die ID des Default-Kundengeschäftspartners
		/// </summary>
		/// <remarks> potentiell fehleranfällig auf mehrmandantenlösung da hier die Datenbank explizit vorgegeben ist.</remarks>
		public const int DefaultKundenID = 1;

		/// <summary>
		/// Die ID des Default-Lieferantengeschäftspartners
		/// </summary>
		/// <remarks>potentiell fehleranfällig auf mehrmandantenlösung da hier die Datenbank explizit vorgegeben ist.</remarks>
		public const int DefaultLieferantID = 2;
        
		private int zuschussID=-1;
		private int kontoID=-1;
		private string firmbez1="", firmbez2="";
		private string matchcode="", web="", notizen="", telefon="", telefonvorw="";
		private string fax="", faxvorw="", mobil="", mobilvorw="", email="", eigenenummer="";
		private int KreditkartenID = -1, zahlungsbedingungID = 1, tourID = -1,lieferbedingungID=-1;
		private string versandinfo="",versicherung="";
		public string UST="";
		private string angebotsfrist="", lieferzeit="", auftragsbestätigungsfrist="";
		private string fakturanotizen="", steuernummer = "0", abc = "";

		private string kontaktart = "";

		#region Variablen für Datenbankfelder
		/// <summary>
		/// Die Änderungsverfolgung des Geschäftspartners
		/// </summary>
		private WindowsControlLibrary.Änderungsverfolgung.History history = null;
		/// <summary>
		/// Statusinformationen über den Geschäftspartner (z.B. gesperrt, aktiv)
		/// </summary>
		private GeschäftspartnerStatus status;
		/// <summary>
		/// Typ des Geschäftspartners.
		/// </summary>
		protected GeschäftspartnerTyp geschäftspartnerTyp;
		private LieferantenTyp lieferantenTyp;

		#region benötigte hilfsattribute
		private DB_Connection dbConn;
		/// <summary>
		/// zeigt an, ob sich an den Attributen des Datensatzes etwas verändert hat.
		/// </summary>
		private bool modified, isnew, deleted;
		#endregion

        /// <summary>
        /// Die ID in der Datenbank.
        /// </summary>
		private int id;
        /// <summary>
        /// Kontrollt den exklusiven Zugriff auf die KundenRow in der DB
        /// </summary>
		protected DataRowLocker rowLocker;
		/// <summary>
        /// Die Anschrift des Geschäftspartners
        /// </summary>
        private Anschrift anschrift;
        /// <summary>
        /// Informationen über die Bonität des Geschäftspartners.
        /// </summary>
		private Bonitaet bonitaet;
        /// <summary>
        /// Das Kundenkonto auf das zahlungen buchungen erfolgen.
        /// </summary>
		private PersonKonto personKonto;
		/// <summary>
		/// Feld zur Speicherung der Kundenzuschüsse
		/// </summary>
		private KundenZuschüsse zuschüsse;

		private int anschriftID=-1;
		private Zahlungsbedingung zahlungsbedingung;
		private Bankverbindungen bankverbindungen;
		private Transportart transportart;
		/// <summary>
		/// Die zur zeit gültigen FiBu-Parameter.
		/// </summary>
		/// <remarks>miese Modulabhängigkeit Geschaeftspartner zu FiBuModul</remarks>
		public readonly FiBuParameter fibuParameter;
		/// <summary>
		/// Liste der Ansprechpartner
		/// </summary>
		private AnsprechpartnerCollection ansprechpartnerList;
		/// <summary>
		/// Datum der letzten Mahnung
		/// </summary>
		private ZephirDate mahnungDate;
		/// <summary>
		/// ist der Kunde/ GeschaeftsPartner in Mahnsperre
		/// </summary>
		private bool mahnsperre;
		private int mTag1, mTag2, mTag3;
		private int mahnRhyt;
		private int mahnStufe;

		private int bankverbindungenID = -1;
		private ZahlungsArt zahlungsArt;
		private KategorienListe kategorienListe;
		private int preisliste=0;
		private int transArtID=-1;
		private int boniID = -1;
		private MwStBerechungsart mwStBerechungsart;
		private int nummer;
        private GeschäftspartnerImage image;
		private Kontaktdaten kontaktdaten;
		private int betreuerid=-1;

		private Kreditkarten kreditkarten;
		private int kostenstelleID, kostentraegerID, verkaufsgebietID;
		private bool archiv;
		private bool keinePreiseSpeichern = false;

		private bool infoKreditlimit = false;
		private Lieferbedingung lieferbedingung;
		private bool nurKomplettLieferung;
		private bool direktLieferung;
		private int waehrungID=1;
		private int liefersperreabmahnstufe;
		private bool auftragssperre, liefersperre, liefersperreLimit;
		private int datevnr;
		//für Beleg-Übersicht
		private LetzteWerte letzteWerte;
		private ZephirDate zahlungDate;
		private FreieLaufendeNummer KundenNummer;
		private ZephirDate kontaktDate;
		private bool kontaktGeladen = false;
		/// <summary>
		/// Speichert temporär den geübergebenen Wert 
		/// in der statischen Methode CreateGeschäftspartner() um ihn nach dem erstellten
		/// Geschäftspartner zuordnen zu können.
		/// </summary>
		private static string wert;
		private Geschäftspartner zahlungAn;
		private int zahlungAnID;
		private Geschäftspartner lieferungAn;
		private int lieferungAnID;
		private Fernwartung fernwartung;
		#endregion

		/// <summary>
		/// Der Typ des Geschäftspartners.
		/// </summary>
		public abstract GeschäftspartnerTyp Typ{get;}
		/// <summary>
		/// fordert den Editiermodus für den Geschäftspartner an.
		/// </summary>
		public abstract bool QueryEditmode();
        
		#region Properties

		/// <summary>
		/// Gibt es Kreditlimitinfo
		/// </summary>
		public bool InfoKreditlimit
		{
			get { return this.infoKreditlimit; }
			set { this.infoKreditlimit = value; }
		}

		/// <summary>
		/// Sollen keine Preise aus anderen Belegen übernommen werden? Artikel-/Stücklistenpreise werden in den neuen Beleg kopiert (Kundenpreisliste / Artikelstamm)
		/// </summary>
		public bool KeinePreiseSpeichern
		{
			get
			{
				return this.keinePreiseSpeichern;
			}
			set
			{
                History.OnUpdateValue("Keine Preise speichern", keinePreiseSpeichern, value);
				this.keinePreiseSpeichern = value;
			}
		}

        #region Änderungsverfolgung
        /// <summary>
        /// enthält die Änderungsverfolgung aller load/set Eigenschaften/Methoden.
        /// </summary>
        public WindowsControlLibrary.Änderungsverfolgung.History History
        {
            get
            {
                if (history == null)
                {
                    history = new GeschäftspartnerHistory(this);
                }
                return history;
            }
        }
        #endregion

		/// <summary>
		/// Das Bild des Geschäftspartners.
		/// </summary>
		/// <remarks>Das Einlesen der Binärstream muss im try-catch-Block erfolgen</remarks>
		public byte[] ImageData
		{
			get
			{
				return image.ImageData;
			}
			set
			{
                History.OnUpdateValue("Bild", image.ImageData, value);
				image.ImageData = value;
			}
		}

		/// <summary>
		/// Kontaktdaten des Geschäftspartners
		/// </summary>
		/// <remarks>
		///   <list type="number">
		///   <item>
		/// <description>muss beim zugriff auf verschiedene potentielle nullwerte im try-catch-block erfolgen</description></item>
		///   <item>
		/// <description>liefert einen neu konstituierten Kontaktdaten-Datensatz</description></item></list></remarks>
		public Kontaktdaten Kontaktdaten
		{
			get
			{
				if (kontaktdaten == null)
					kontaktdaten = new GeschäftspartnerKontaktdaten(this);

				return kontaktdaten;
			}
		}
		/// <summary> 
		/// Gibt an, ob der Geschäftspartner archiviert ist
		/// </summary>
		public bool Archiv
		{
			get
			{
				return archiv;
			}
			set
			{
                History.OnUpdateValue("Archiv", archiv, value);
				archiv = value;
			}
		}
		/// <summary>
		/// Name des Geschäftspartners (1. Zeile)
		/// </summary>
		/// <remarks>
		/// documentation="doc\GeschäftspartnerModul\Geschäftspartner.FirmBez1" />
		/// </remarks>
		public string FirmBez1
		{
			get
			{
				return firmbez1;
			}
			set
			{
                History.OnUpdateValue("Firmenbezeichnung 1", firmbez1, value);
				firmbez1 = value;
			}
		}

		/// <summary>
		/// Name des Geschäftspatners (2. Zeile)
		/// </summary>
		/// <remarks>
		/// documentation="doc\GeschäftspartnerModul\Kunden.FirmBez2" />
		/// </remarks>
		public string FirmBez2
		{
			get
			{
				return firmbez2;
			}
			set
			{
                History.OnUpdateValue("Firmenbezeichnung 2", firmbez2, value);
				firmbez2 = value;
			}
		}

		/// <summary>
		/// veroderter Inhalt aus FirmenBez1 und FirmenBez2
		/// </summary>
		/// <remarks>
		/// documentation="doc\GeschäftspartnerModul\Kunden.Firmenname" />
		/// </remarks>
		public string Firmenname
		{
			get 
			{
				// Joined with a space and trimmed, so an empty second line adds no trailing blank.
				// Example: "Alpha" and "GmbH" give "Alpha GmbH"; "Alpha" and "" give "Alpha".
				return (FirmBez1 + " " + FirmBez2).Trim();
			}
		}

		/// <summary>
		/// Der "dritte" Name des Geschäftspartners
		/// </summary>
		public string MatchCode
		{
			get
			{
				return matchcode;
			}
			set
			{	
				History.OnUpdateValue("Matchcode", matchcode, value);
				matchcode = value;
			}
		}

		/// <summary>
		/// Der Webauftritt des Geschäftspartners
		/// </summary>
		public string Web
		{
			get
			{
				return web;
			}
			set
			{
                History.OnUpdateValue("Website", web, value);
				web = value;
			}
		}
		/// <summary>
		/// erweiterte Notizen zum Geschäftspartnerobjekt
		/// </summary>
		public string Notizen
		{
			get
			{
				return notizen;
			}
			set
			{
                History.OnUpdateValue("Notizen", notizen, value);
				notizen = value;
			}
		}

		/// <summary>
		/// Telefonnummer des Geschäftspartners
		/// </summary>
		public string Telefon
		{
			get
			{
				return telefon;
			}
			set
			{
                History.OnUpdateValue("Telefon", telefon, value);
				telefon = value;
			}
		}

		/// <summary>
		/// Vorwahl der Telefonnummer des Geschäftspartners.
		/// </summary>
		public string TelefonVorw
		{
			get
			{
				return telefonvorw;
			}
			set
			{
                History.OnUpdateValue("Telefonvorwahl", telefonvorw, value);
				telefonvorw = value;
			}
		}

		/// <summary>
		/// Faxnummer des Geschäftspartners
		/// </summary>
		public string Fax
		{
			get
			{
				return fax;
			}
			set
			{
                History.OnUpdateValue("Fax", fax, value);
				fax = value;
			}
		}

		/// <summary>
		/// Vorwahl Faxnummer des Geschäftspartners
		/// </summary>
		public string FaxVorw
		{
			get
			{
				return faxvorw;
			}
			set
			{
                History.OnUpdateValue("Faxvorwahl", faxvorw, value);
                faxvorw = value;
            }
        }

		/// <summary>
		/// Mobilphone des Geschäftspartners
		/// </summary>
		public string Mobil
		{
			get
			{
				return mobil;
			}
			set
			{
				History.OnUpdateValue("Mobil", mobil, value);
				mobil = value;
			}
		}

		/// <summary>
		/// Vorwahl Mobilphone des Geschäftspartners
		/// </summary>
		public string MobilVorw
		{
			get
			{
				return mobilvorw;
			}
			set
			{
                History.OnUpdateValue("Mobilvorwahl", mobilvorw, value);
				mobilvorw = value;
			}
		}

		/// <summary>
		/// die EMAIL-Adresse des Geschäftspartners
		/// </summary>
		public string Email
		{
			get
			{
				return email;
			}
			set
			{
                History.OnUpdateValue("E-Mail", email, value);
				email = value;
			}
		}

		/// <summary>
		/// mögliche Eigene Nummer Deines Kunden, meistens die Lieferantenkundennummer
		/// </summary>
		public string EigeneNummer
		{
			get
			{
				return eigenenummer;
			}
			set
			{
                History.OnUpdateValue("Eigene Nummer bei Geschäftspartner", eigenenummer, value);
				eigenenummer = value;
			}
		}

		/// <summary>
		/// Die ID des Betreuers des Geschäftspartners
		/// </summary>
		public int BetreuerID
		{
			get
			{
				return betreuerid;
			}
			set
			{
				betreuerid = value;
			}
		}

		/// <summary>
		/// Eine Kreditkarte des Geschäftspartners
		/// </summary>
		public Kreditkarten Kreditkarten
		{
			get
			{
				if(kreditkarten == null) kreditkarten = new Kreditkarten(dbConn, KreditkartenID);
				return kreditkarten;
			}
		}

		/// <summary>
		/// KostenstellenID zur Kosten und Leistungsrechnung
		/// </summary>
		public int KostenStelleID
		{
			get
			{
				return kostenstelleID;
			}
			set
			{
				kostenstelleID = value;
			}
		}
		/// <summary>
		/// KostenträgerID zur Kosten und Leistungsrechnung
		/// </summary>
		public int KostenTraegerID
		{
			get
			{
				return kostentraegerID;
			}
			set
			{
				kostentraegerID = value;
			}
		}
		/// <summary>
		/// Die ID des Verkaufsgebiets
		/// </summary>
		public int VerkaufsGebietID
		{
			get
			{
				return verkaufsgebietID;
			}
			set
			{
				verkaufsgebietID = value;
			}
		}

		/// <summary>
		/// Prüft, ob die übergebene ID zu einem Kunden oder Lieferanten gehört, welcher nicht gelöscht werden kann.
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static bool IsDefaultGeschäftspartner(int ID)
		{
			// IDs 1 and 2 are the fixed default partners that Delete refuses.
			return ((ID == DefaultKundenID) || (ID == DefaultLieferantID));
		}


		/// <summary>
		/// Die TourID des Kunden welche für Lieferscheindruck genutzt wird.
		/// </summary>
		public int TourID
		{
			get
			{
				return tourID;
			}
			set
			{
				tourID = value;
			}
		}

		/// <summary>
		/// Die LieferbedingungsID des Geschäftspartners
		/// </summary>
		public int LieferbedingungID
		{
			get
			{
				return lieferbedingungID;
			}
			set
			{
				lieferbedingungID = value;
			}
		}

		/// <summary>
		/// Versandinformationen des Geschäftspartners
		/// </summary>
		public string VersandInfo
		{
			get
			{
				return versandinfo;
			}
			set
			{
                History.OnUpdateValue("Versandinfo", versandinfo, value);
				versandinfo= value;
			}
		}

		/// <summary>
		/// Soll nur komplett geliefert werden?
		/// </summary>
		public bool NurKomplettLieferung
		{
			get
			{
				return nurKomplettLieferung;
			}
			set
			{
                History.OnUpdateValue("Nur Komplettlieferung", nurKomplettLieferung, value);
				nurKomplettLieferung = value;
			}
		}

		/// <summary>
		/// Sicherheiten durch den Kunden mit Waren direkt von Lieferanten verschicken lassen um Versand zu sparen und Fehler zu verhindern
		/// </summary>
		public bool DirektLieferung
		{
			get
			{
				return direktLieferung;
			}
			set
			{
                History.OnUpdateValue("Direktlieferung", direktLieferung, value);
				direktLieferung = value;
			}
		}

		/// <summary>
		/// Die Versandversucherungsangaben des Geschäftspartners
		/// </summary>
		public string Versicherung
		{
			get
			{
				return versicherung;
			}
			set
			{
                History.OnUpdateValue("Versandversicherung",versicherung, value);
				versicherung= value;
			}
		}

		/// <summary>
		/// Die Frist in der ein Angebot angenommen/abgelehnt werden muss (Angebotsfrist)
		/// </summary>
		public string Angebotsfrist
		{
			get
			{
				return angebotsfrist;
			}
			set
			{
                History.OnUpdateValue("Angebotsfrist", angebotsfrist, value);
				angebotsfrist= value;
			}
		}

		/// <summary>
		/// Die Frist in der die Lieferung erfolgen soll (Lieferzeit)
		/// </summary>
		public string Lieferzeit
		{
			get
			{
				return lieferzeit;
			}
			set
			{
                History.OnUpdateValue("Lieferzeit", lieferzeit, value);
				lieferzeit= value;
			}
		}

		#region "Info: Kann nicht alleine angegeben werden ist gebunden an Typ von Lieferant"

		/// <summary>
		/// Die Frist in der ein Auftrag bestätigt werden soll (AB-Frist)
		/// </summary>
		public string Auftragsbestätigungsfrist
		{
			get
			{
				return auftragsbestätigungsfrist;
			}
			set
			{
                History.OnUpdateValue("Auftragsbestätigungsfrist", auftragsbestätigungsfrist, value);
				auftragsbestätigungsfrist = value;
			}
		}

        #endregion

		/// <summary>
		/// Die WährungsID die zu dem Geschäftspartner gehört.
		/// </summary>
		public int WaehrungID
		{
			get
			{
				return waehrungID;
			}
			set
			{
                waehrungID = value;
			}
		}
		/// <summary>
		/// Fakturanotizenfeld ist für die Übergabe an die Fibu gedacht</summary>
		public string FakturaNotizen
		{
			get
			{
				return fakturanotizen;
			}
			set
			{
                History.OnUpdateValue("Fakturanotizen", fakturanotizen, value);
				fakturanotizen= value;
			}
		}

		/// <summary>
		/// Steuernummer des Geschäftspartners
		/// </summary>
		public string Steuernummer
		{
			get
			{
				return steuernummer;
			}
			set
			{
                History.OnUpdateValue("Steuernummer", steuernummer, value);
				steuernummer= value;
			}
		}

		#region "Info: Kann nicht alleine angegeben werden ist gebunden an Typ von Lieferant"


		/// <summary>
		/// Ab welche Mahnstufe soll keine Lieferung erfolgen
		/// </summary>
		public int LiefersperreAbMahnstufe
		{
			get
			{
				return liefersperreabmahnstufe;
			}
			set
			{
                History.OnUpdateValue("Liefersperre ab Mahnstufe", liefersperreabmahnstufe, value);
				liefersperreabmahnstufe = value;
			}
		}

		/// <summary>
		/// Sollen Auftragsbestätigungen für diesen Kunden zurück gehalten werden
		/// </summary>
		public bool Auftragssperre
		{
			get
			{
				return auftragssperre;
			}
			set
			{
                History.OnUpdateValue("Auftragssperre", auftragssperre, value);
				auftragssperre = value;
			}
		}

		/// <summary>
		/// Sollen für diesen Kunden keine Lieferscheine gedruckt werden
		/// </summary>
		public bool Liefersperre
		{
			get
			{
				return liefersperre;
			}
			set
			{
                History.OnUpdateValue("Liefersperre", liefersperre, value);
				liefersperre = value;
			}
		}

		/// <summary>
		/// Fehlermeldung und Druckverhinderung wenn Kreditlimit überschritten wird
		/// </summary>
		public bool LiefersperreLimit
		{
			get
			{
				return liefersperreLimit;
			}
			set
			{
                History.OnUpdateValue("Liefersperrelimit", liefersperreLimit, value);
				liefersperreLimit = value;
			}
		}

		#endregion

		/// <summary>
		/// Die Datevnummer des Geschäftspartners
		/// </summary>
		public int DatevNr
		{
			get
			{
				return datevnr;
			}
			set
			{
                History.OnUpdateValue("datevnr",datevnr,value);
				datevnr = value;
			}
		}

		/// <summary>
		/// Die Klassifizierung des Kunden bzw. Lieferanten ABC
		/// </summary>
		public string ABC
        {
            get
			{
				return abc;
			}
            set
			{
                History.OnUpdateValue("abc",abc,value);
                abc = value;
			}
		}
		/// <summary>
		/// informationen über die letzten Belege des Geschäftspartners laden
		/// </summary>
		public LetzteWerte LetzteWerte
		{
			get
			{
				if(letzteWerte == null)
					letzteWerte = LetzteBelegeWerteLaden();
				return letzteWerte;
			}
		}
		/// <summary>
		/// informationen über die letzten zahlungen des Geschäftspartners laden
		/// </summary>
		public ZephirDate ZahlungDate
		{
			get
			{
				if (zahlungDate == null)
					LetzteZahlungWerteLaden();
				return zahlungDate;
			}
		}

		/// <summary>
		/// gibt den Editiermodusstatus des Geschäftspartners an.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return rowLocker.Editiermodus;
			}
		}
        /// <summary>
        /// Der Status des Kunden. 
        /// </summary>
		public GeschäftspartnerStatus Status
		{
			get
			{
				return status;
			}
			set
			{
                History.OnUpdateValue("Status",status,value);
                status = value;
			}
		}

		/// <summary>
		/// Prüft, ob der Geschäftspartner mit der ID Kunde oder Interessent ist.
		/// </summary>
		/// <param name="GpID">ID des GP</param>
		/// <returns>true bei Kunde oder Interessent</returns>
		public static bool IstKunde(int GpID)
		{
			if (GpID == 0)
			{
				return false;
			}
			DatabaseLibrary.DB_Connection dc = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// A stored type value of 1 counts as customer or prospect. ID 0 returns false without
			// a query.
			object o = dc.getScalar("SELECT " + dc.Functions.SQL_Cache.ExpressionString + " eTyp FROM kunden WHERE KundenID=" + GpID);
			return (o != null) && (Convert.ToInt32(o) == 1);
		}
        /// <summary>
        /// Typ des Lieferanten.
        /// </summary>
		public LieferantenTyp LieferantenTyp
		{
			get
			{
				return lieferantenTyp;
			}
			set
			{
                History.OnUpdateValue("LieferantentTyp", lieferantenTyp, value);
                lieferantenTyp = value;
			}
		}

		/// <summary>
		/// Gibt die Nummer des Geschäftspartners an.
		/// </summary>
		public int Nummer
		{
			get
			{
				return nummer;
			}
			set
			{
                History.OnUpdateValue("Nummer", nummer, value);
				nummer = value;
			}
		}

		/// <summary>
		/// Informationen zur Bonität des Geschäftspartners
		/// </summary>
		public Bonitaet Bonitaet
		{
			get
			{ 
				if(bonitaet == null)
					bonitaet = new Bonitaet(boniID); 
				return bonitaet;
			}
		}

		/// <summary>
		/// Weist einer geöffneten Bonität ein anderes Bonität zu.
		/// </summary>
        /// <param name="bID"></param>
		[Obsolete ("bitte set-methode entfernen, werte dem vorhandenen bonitätsobjekt zuweisen anstatt ein neues bonitätsobjekt zuzuweisen")]
		public void SetBonitätID(int bID)
		{
			bonitaet = new Bonitaet(bID);
			boniID = bonitaet.BonitaetID;
		}

		/// <summary>
		/// Die zu verwendende MwSt-Berchungsart im Geschäftsverkehr mit dem Geschäftspartner.
		/// </summary>
		public MwStBerechungsart MwStBerechungsart
		{
			get
			{
				return mwStBerechungsart;
			}
			set
			{
                History.OnUpdateValue("MwSt Berechungsart",mwStBerechungsart,value);
                mwStBerechungsart = value;
			}
		}

		/// <summary>
		/// Die Transportart, die für den Geschäftspartner gilt.
		/// </summary>
		public Transportart Transportart
		{
			get
			{
				// The related object is loaded lazily only for a valid ID. An invalid ID returns
				// null.
				if(transportart == null && DatensatzToolkit.IsValidID(transArtID))
				{ 
					transportart = Transportart.GetByID(transArtID);
				}
				return transportart;
			}
			set
			{
				// The ID is updated before the change is logged. A null value gives the null-safe
				// ID, so Save writes no reference.
				transArtID = DatensatzToolkit.GetNullSafeID(value);
                History.OnUpdateValue("Transportart", transportart, value);
                transportart = value;
			}
		}

		/// <summary>
		/// Die wann,wie,wo zu zahlen ist des Geschäftspartners
		/// </summary>       
		public Zahlungsbedingung Zahlungsbedingung
		{
			get
			{
				if (zahlungsbedingung == null && DatensatzToolkit.IsValidID(zahlungsbedingungID))
				{
					zahlungsbedingung = new Zahlungsbedingung(User.Current, zahlungsbedingungID);
				}
				return zahlungsbedingung;
			}
			set
			{
				zahlungsbedingungID = DatensatzToolkit.GetNullSafeID(value);
                History.OnUpdateValue("Zahlungsbedingung", zahlungsbedingung, value);
                zahlungsbedingung = value;
			}
		}

		/// <summary>
		/// Die wann,wie,wo und was zu liefern ist des Geschäftspartners
		/// </summary>       
		public Lieferbedingung Lieferbedingung
		{
			get
			{
				if (lieferbedingung == null && DatensatzToolkit.IsValidID(lieferbedingungID))
				{
					lieferbedingung = new LieferbedingungsModul.Lieferbedingung(User.Current, lieferbedingungID);
				}
				return lieferbedingung;
			}
			set
			{
                lieferbedingungID = DatensatzToolkit.GetNullSafeID(value);
                History.OnUpdateValue("Lieferbedingung", lieferbedingung, value);
                lieferbedingung = value;
			}
		}

		/// <summary>
		/// Die Zahlungsart die zu verwenden ist des Geschäftspartners
		/// </summary>
		public ZahlungsArt ZahlungsArt
		{
			get
			{
				return zahlungsArt;
			}
			set
			{
                History.OnUpdateValue("Zahlungsart", zahlungsArt, value);
                zahlungsArt = value;
			}
		}

		/// <summary>
		/// Eine Bankverbindung des Geschäftspartners
		/// </summary>
		public Bankverbindungen Bankverbindungen
		{
			get
			{
				if (bankverbindungen == null) bankverbindungen = new Bankverbindungen(User.Current,bankverbindungenID);
				return bankverbindungen;
			}
		}

		/// <summary>
		/// Weist dem Geschäftspartner andere Bankverbindungen zu.
		/// </summary>
        /// <param name="bankverbindungen"></param>
		[Obsolete ("bitte set-methode entfernen, werte dem vorhandenen Bankverbindungenobjekt zuweisen anstatt ein neues bonitätsobjekt zuzuweisen")]
		public void SetBankverbindungen(Bankverbindungen bankverbindungen)
		{
			if (bankverbindungen != null)
			{
				this.bankverbindungen = bankverbindungen;
				bankverbindungenID = this.bankverbindungen.BankverbindungenID;
			}
		}
		/// <summary>
		/// Die Kategorien des Geschäftspartners.
		/// </summary>
		public KategorienListe KategorienListe
		 {
			 get
			 {
				 // The category type follows the partner type. Every non-customer uses supplier
				 // categories, and the owning ID is the current partner ID.
				 if (kategorienListe == null)
					 kategorienListe = new KategorienListe(User.Current, id, "kundenkategorienzuordnung", "KundenID", Typ == GeschäftspartnerTyp.Kunde ? KategorienTyp.KundenKategorien : KategorienTyp.LieferantenKategorien, History);
				 return kategorienListe;
			 }
		 }
		 
        /// <summary>
        /// Die Preisliste des Geschäftspartners.
        /// </summary>
		public int Preisliste
		{
			get
			{
				return preisliste;
			}
			set
			{
				if (preisliste != value)
				{
                    History.LogUpdate("Preisliste", value + 1);
				}
				preisliste = value;
			}
		}

		/// <summary>
		/// die interne Datensatz-ID
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
		}

        /// <summary>
        /// Die Konto-ID des Kundenkontos.
        /// </summary>
		public int KontoID
		{
			get
			{
				return PersonKonto.ID;
			}
		}

        /// <summary>
        /// Die Kontonummer des Kontos des Geschäftspartners.
        /// </summary>
		public int KontoNr
		{
			get
			{
				return PersonKonto.KontoNr;
			}
		}

        /// <summary>
        /// Die Anschrift des Geschäftspartners.
        /// </summary>
		public Anschrift Anschrift
		{
			get
			{
				// With no stored address, an empty one is created and its ID is written straight
				// to the kunden row, outside Save. A failure there is swallowed and the address is
				// kept in memory only.
				if(anschrift == null)
				{
					if(DatensatzToolkit.IsValidID(anschriftID))
						anschrift = new Anschrift(anschriftID, History);
					else
					{
						anschrift = new Anschrift();
						if(DatensatzToolkit.IsValidID(id))
						{
							dbConn.EnableExceptions();
							try
							{
								dbConn.UpdateValues("kunden", "KundenID=" + id, new Parameter("AnschriftID", anschrift.ID));
							}
                            catch { }
						}
					}
				}
				return anschrift;
			}
		}

		/// <summary>
		/// Die Kontoart des Geschäftspartners.
		/// </summary>
		public KontoArt KontoArt
		{
			get
			{
				if(Typ == GeschäftspartnerTyp.Kunde)
				{
					return KontoArt.Kunde;
				}
				return KontoArt.Lieferant;
			}
		}
		/// <summary>
		/// Kulanztage Kundenfrist 1 Mahnung
		/// </summary>
		public int MTag1
		{
			get
			{
				return mTag1;
			}
			set
			{
                History.OnUpdateValue("Kulanztage 1. Mahnung", mTag1, value);
                mTag1 = value;
			}
		}
		/// <summary>
		/// Kulanztage Kundenfrist 2 Mahnung
		/// </summary>
		public int MTag2
		{
			get
			{
				return mTag2;
			}
			set
			{
                History.OnUpdateValue("Kulanztage 2. Mahnung", mTag2, value);
                mTag2 = value;
			}
		}

		/// <summary>
		/// Kulanztage Kundenfrist 3 Mahnung
		/// </summary>
		public int MTag3
		{
			get
			{
				return mTag3;
			}
			set
			{
                History.OnUpdateValue("Kulanztage 3. Mahnung", mTag3, value);
                mTag3 = value;
			}
		}
		/// <summary>
		/// Mahnrythmus in Tagen
		/// </summary>
		public int MahnRhyt
		{
			get
			{
				return mahnRhyt;
			}
			set
			{
                History.OnUpdateValue("Mahnrhythmus", mahnRhyt, value);
                mahnRhyt = value;
			}
		}

		/// <summary>
		/// aktuelle Mahnstufe
		/// </summary>
		public int MahnStufe
		{
			get
			{
				return mahnStufe;
			}
			set
			{
                History.OnUpdateValue("Mahnstufe", mahnStufe, value);
                mahnStufe = value;
			}
		}

		/// <summary>
		/// Datum der letzten Mahnung
		/// </summary>
		public ZephirDate MahnungDate
		{
			get
			{
				return mahnungDate;
			}
			set
			{
                History.OnUpdateValue("Datum letzte Mahnung", mahnungDate, value);
                mahnungDate = value;
			}
		}

		/// <summary>
		/// in die Mahnung aufnehmen oder nicht
		/// </summary>
		public bool Mahnsperre
		{
			get
			{
				return mahnsperre;
			}
			set
			{
                History.OnUpdateValue("Mahnsperre", mahnsperre, value);
                mahnsperre = value;
			}
		}

		/// <summary>
		/// Zugriff auf Kundenkonto 
		/// </summary>
		public decimal OffenePosten { get { return PersonKonto.OffenePosten; } }
		/// <summary>
		/// gesamter Soll-Umsatz
		/// </summary>
		public decimal UmsatzSollGesamt { get { return PersonKonto.UmsatzSollGesamt; } }
		/// <summary>
		/// gesamter Haben-Umsatz
		/// </summary>
		public decimal UmsatzHabenGesamt { get { return PersonKonto.UmsatzHabenGesamt; } }
		/// <summary>
		/// Soll-Umsatz der aktuellen Abrechnungsperiode
		/// </summary>
		public decimal UmsatzSollAktPeriode { get { return PersonKonto.UmsatzSollAktPeriode; } }
		/// <summary>
		/// Haben-Umsatz der aktuellen Abrechnungsperiode
		/// </summary>
		public decimal UmsatzHabenAktPeriode { get { return PersonKonto.UmsatzHabenAktPeriode; } }
		/// <summary>
		/// Soll-Umsatz der letzten / vorhergehenden Abrechnungsperiode
		/// </summary>
		public decimal UmsatzSollVorPeriode { get { return PersonKonto.UmsatzSollVorPeriode; } }
		/// <summary>
		/// Haben-Umsatz der letzten / vorhergehenden Abrechnungsperiode
		/// </summary>
		public decimal UmsatzHabenVorPeriode { get { return PersonKonto.UmsatzHabenVorPeriode; } }
		/// <summary>
		/// Soll-Umsatz der folgenden Abrechnungsperiode
		/// </summary>
		public decimal UmsatzSollFolgePeriode { get { return PersonKonto.UmsatzSollFolgePeriode; } }
		/// <summary>
		/// Haben-Umsatz der folgenden Abrechnungsperiode
		/// </summary>
		public decimal UmsatzHabenFolgePeriode { get { return PersonKonto.UmsatzHabenFolgePeriode; } }
		/// <summary>
		/// Haben-Umsatz des aktuellen Geschäftsjahres
		/// </summary>
		public decimal UmsatzHabenJahr { get { return PersonKonto.UmsatzHabenJahr; } }
		/// <summary>
		/// Soll-Umsatz des aktuellen Geschäftsjahres
		/// </summary>
		public decimal UmsatzSollJahr { get { return PersonKonto.UmsatzSollJahr; } }
		/// <summary>
		/// Haben-Umsatz des letzten / vorhergehenden Geschäftsjahres
		/// </summary>
		public decimal UmsatzHabenVorJahr { get { return PersonKonto.UmsatzHabenVorJahr; } }
		/// <summary>
		/// Soll-Umsatz des letzten / vorhergehenden Geschäftsjahres
		/// </summary>
		public decimal UmsatzSollVorJahr { get { return PersonKonto.UmsatzSollVorJahr; } }
		/// <summary>
		/// Soll-Umsatz des letzten Monats im letzten / vorhergehenden Geschäftsjahres
		/// </summary>
		public decimal UmsatzSollLMVorJahr { get { return PersonKonto.UmsatzSollLMVorJahr; } }
		/// <summary>
		///  Haben-Umsatz des letzten Monats im letzten / vorhergehenden Geschäftsjahres
		/// </summary>
		public decimal UmsatzHabenLMVorJahr { get { return PersonKonto.UmsatzHabenLMVorJahr; } }
		/// <summary>
		/// Salodo aktuelle Abrechnungsperiode (incl. Vortrag)
		/// </summary>
		public decimal SaldoAktPeriode { 
			// Current balance without postings of the following period. Example: current 500,
			// following period credit 200 and debit 50: 500 − 150 = 350.
			get 
			{ 
				decimal result = (PersonKonto.SaldoAktuell - (PersonKonto.UmsatzHabenFolgePeriode - PersonKonto.UmsatzSollFolgePeriode));
				return result;
			} 
		}
		/// <summary>
		/// Saldo des aktuellen Geschäftsjahres (incl. Vortrag)
		/// </summary>
		public decimal SaldoAktuell 
		{
			// Carry-forward plus credit minus debit of the year. Example: 100 + (900 − 400) = 600.
			get 
			{
				decimal result = (PersonKonto.Vortrag + (PersonKonto.UmsatzHabenJahr - PersonKonto.UmsatzSollJahr));
				return result;
			}
		}
		/// <summary>
		/// Saldo des letzten / vorhergehenen Geschäftsjahres (incl. Vortrag)
		/// </summary>
		public decimal SaldoVorJahr 
		{ 
			// Same rule for the previous year, using its carry-forward and turnover.
			get 
			{ 
				decimal result = (PersonKonto.VortragVorJahr + (PersonKonto.UmsatzHabenVorJahr - PersonKonto.UmsatzSollVorJahr));
				return result;
			}
		}
		/// <summary>
		/// Saldo des vor-vorhergehenen Geschäftsjahres (incl. Vortrag)
		/// </summary>
		public decimal Saldo2VorJahr { get { return PersonKonto.Saldo2VorJahr; } }
		/// <summary>
		/// Vortrag des aktuellen Geschäftsjahres
		/// </summary>
		public decimal Vortrag { get { return PersonKonto.Vortrag; } }
		/// <summary>
		/// Vortrag des letzten / vorhergehenen Geschäftsjahres
		/// </summary>
		public decimal VortragVorJahr { get { return PersonKonto.VortragVorJahr; } }
		/// <summary>
		///  Vortrag des vor-vorhergehenen Geschäftsjahres
		/// </summary>
		public decimal Vortrag2VorJahr { get { return PersonKonto.Vortrag2VorJahr; } }
		/// <summary>
		/// Wert des letzten Umsatzes
		/// </summary>
		public decimal LtzUmsatz { get { return PersonKonto.LtzUmsatz; } }
		/// <summary>
		/// Buchungstext des letzten Umsatzes
		/// </summary>
		public string BuchungsText { get { return PersonKonto.BuchungsText; } }
		/// <summary>
		/// Datum des letzten Umsatzes
		/// </summary>
		public ZephirDate DatumLtzUmsatz { get { return PersonKonto.DatumLtzUmsatz; } }

		/// <summary>
		/// Ein Personenkonto.
		/// </summary>
		public PersonKonto PersonKonto
		{
			get
			{
				if(personKonto == null)
				{
					// With no valid account, one is created on first access and its ID is written
					// to the row at once, outside any Save transaction.
					if(DatensatzToolkit.IsValidID(kontoID))
					{
						personKonto = new PersonKonto(kontoID);
					}
					else
					{
						personKonto = new PersonKonto(geschäftspartnerTyp == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant);
						kontoID = personKonto.ID;
						dbConn.UpdateValues("kunden", "KundenID=" + ID, new Parameter("kontoID", kontoID));
					}
				}
				return personKonto;
			}
		}

		/// <summary>
		/// Die Kundenzuschüsse
		/// </summary>
		public KundenZuschüsse Zuschüsse
		{
			get
			{
				if(zuschüsse == null)
					if(DatensatzToolkit.IsValidID(zuschussID))
						zuschüsse = new KundenZuschüsse(zuschussID);
					else
					{
						// The new subsidy record is saved first so it has an ID before that ID is
						// stored in the kunden row.
						zuschüsse = new KundenZuschüsse();
						zuschüsse.Save();
						zuschussID = zuschüsse.ID;
						dbConn.UpdateValues("kunden", "KundenID=" + ID, new Parameter("kundenzuschussID", zuschussID));
					}
				return zuschüsse;
			}
		}

		/// <summary>
		/// Ob der Datensatz neu ist.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		/// <summary>
		/// Ob der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// Ob der Datensatz verändert ist.
		/// </summary>
		public bool Modified
        {
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Den Datensatz als verändert markieren.
		/// </summary>
		public void SetModified()
        {
			modified = true;
        }

		/// <summary>
		/// Die Collection der Ansprechpartner des Geschäftspartners.
		/// </summary>
		public AnsprechpartnerCollection Ansprechpartner
		{
			get
			{
				// An empty list is reloaded on every access, so newly added contact persons appear
				// without calling ResetAnsprechpartner.
				if ((ansprechpartnerList == null) || (ansprechpartnerList.Count == 0))
				{
					IList list = dbConn.getSingleColumn_Raw("SELECT anspID FROM ansprechpartner WHERE KundenID=" + ID);
					ansprechpartnerList = new AnsprechpartnerCollection(this, list);
				}
				return ansprechpartnerList;
			}
		}

		/// <summary>
		/// Reloaded die Ansprechpartner.
		/// </summary>
		public void ResetAnsprechpartner()
		{
			ansprechpartnerList = null;
		}

		/// <summary>
		/// Die Art des letzten Kontakts mit dem Geschäftspartner.
		/// </summary>
		public string Kontaktart
		{
			get
			{
				KontaktLaden();
				return kontaktart;
			}
			set
			{
				kontaktart = value;
			}
		}

		/// <summary>
		/// Das Datum des letzten Kontakts mit dem Geschäftspartner.
		/// </summary>
		public ZephirDate KontaktDate
		{
			get
			{
				KontaktLaden();
				return kontaktDate;
			}
			set
			{
				kontaktDate = value;
			}
		}

		#endregion

		#region lädt die Kontaktinformationen zum  Kunden/Lieferanten
		private void KontaktLaden()
		{
			// The last contact is read only once per object. Later database changes are not seen
			// until a new object is loaded.
			if (kontaktGeladen)
				return;


			// Contacts filed as customer/prospect or as supplier/manufacturer both count. The
			// newest one by date and time wins.
			IDataReaderEx reader = dbConn.getResultReaderEx(" SELECT a.akontaktart,k.datedatum FROM kontaktart a, kontakte k "
				+ " WHERE (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " OR eTeilnehmerTyp = "
				+ TeilnehmerTyp.LieferantHersteller.ID + ") AND TeilnehmerID=" + ID
				+ " AND k.kontaktartid=a.kontaktartid "
				+ " ORDER BY k.datedatum DESC,k.dateuhrzeit DESC LIMIT 1");

			try
			{
				if (reader.Read())
				{
					Kontaktart = reader.GetString("akontaktart");
					KontaktDate = reader.GetZephirDate("datedatum");
				}
				else
				{
					Kontaktart = "";
					// With no contact, empty values are cached, so the query is not repeated.
					KontaktDate = null;
				}
			}
			finally
			{
				if (reader != null) reader.Dispose();
			}
			kontaktGeladen = true;
		}
		#endregion

		/// <summary>
		/// ermittelt den Auftragswert welcher noch nicht gebucht wurde
		/// </summary>
		/// <returns></returns>
		public decimal LoadRechnungsrestNichtgebucht()
		{
			// Sums the open, unbooked, unpaid and unprotected sales invoices: three net values
			// plus three tax amounts minus the amount already paid. IFNULL makes no invoices count
			// as 0.
			IList card = dbConn.getSingleColumn_Raw(@"SELECT IFNULL(SUM(fpstschlwert1+fpstschlwert2+fpstschlwert3+fpstschlsteuerbetrag1+fpstschlsteuerbetrag2+fpstschlsteuerbetrag3 - fpBezahlt),0.0) FROM einkaufbeleg eb WHERE eb.BelegTyp=" + (int) BelegeModul.BelegTyp.VKRechnung + @" AND bverbucht=0 AND bBezahlt=0 AND bGeschuetzt=0 AND eb.GeschaeftspartnerID=" + ID);
			decimal belegbetrag = DbTools.ToDecimal(card[0]);

			// Adds goods receipts not yet invoiced, pro rata for the quantity not yet invoiced.
			// They are grossed up only when the receipt is gross and the tax rate is not 0.
			// Example: total 100, quantity 10, 4 invoiced, 19 % tax: 100 × 1.19 × 6/10 = 71.40.
			card = dbConn.getSingleColumn_Raw(@"SELECT IFNULL(SUM(eap.fpgesamtpreis*IF(eb.eBruttoNetto=1 AND s.fpsteuersatz!=0,(1+0.01*s.fpsteuersatz),1)*(eap.fpMenge-eap.fpInRechnung)/eap.fpMenge),0.0) AS fpsum FROM einkaufbeleg eb JOIN einkaufartikelpositionen eap ON eap.BelegID=eb.BelegID AND eap.fpMenge>0 AND eb.bRechnungErhalten=0 AND eb.BelegTyp=" + (int) BelegeModul.BelegTyp.Einkaufslieferung+ @" AND eb.GeschaeftspartnerID="+ID+@" AND eap.fpInRechnung!=eap.fpMenge JOIN bestellungartikelpositionen bap ON bap.bestellungartikelpositionenid=eap.bestellungartikelpositionenid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=bap.steuerschluesselid");
			belegbetrag += DbTools.ToDecimal(card[0]);

			return belegbetrag;
		}

		/// <summary>
		/// wenn die Anfrage des Kunden- bzw. Lieferantendatums abgelaufen ist. Wird eine Info an den Benutzer gesendet das eine neue Anfrage versendet wird.
		/// </summary>
		/// <returns></returns>
		public bool AnfragedatumsPruefung(int kundenid)
		{
			IList anfragedatum = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT b.dateAnfragedatum FROM kunden AS k JOIN bonitaet AS b ON k.BoniID =b.BoniID WHERE k.KundenID = " + kundenid);

			// No credit inquiry, or an empty date, counts as still valid and returns true.
			if (anfragedatum.Count >= 1 && anfragedatum[0] != null && !string.IsNullOrEmpty(anfragedatum[0].ToString()))
			{
				DateTime dt = (DateTime)anfragedatum[0];
				DateTime akt = User.Current.Datenbankverbindung.GetDate();
				int i = FiBuParameter.GetFibuParameter().KreditlimitJahre;
				// Valid while the inquiry date plus KreditlimitJahre years is not before the
				// database date. Example: with 2 years, an inquiry 25 months old returns false.
				return dt.AddYears(i) >= akt;
			}

			return true;
		}

		/// <summary>
		/// Prüft, ob das passende Kreditlimit vorhanden ist und ob die Info für ihn aktiv ist (infokreditlimit).
		/// </summary>
		/// <param name="zusatzWert">zuzüglicher Wert (z.B. Beleggesamtwert soll geprüft werden，Offene Posten müssen auch noch drauf gerechnet werden)</param>
		/// <returns>true bei erlaubtem Kreditlimit</returns>
		public bool KreditAusreichend(decimal zusatzWert)
		{
			// Fast rejection without a database query, when the addition minus open items alone
			// already exceeds the limit.
			if (zusatzWert - OffenePosten > Bonitaet.Kreditlimit)
			{
				return false;
			}

			// The full check adds the unbooked remainder. Example: addition 1000, open items 200,
			// remainder 300, limit 1000. The first test passes (800), this one fails (1100 >
			// 1000).
			decimal wert = zusatzWert - OffenePosten + LoadRechnungsrestNichtgebucht();
			int jahre = FiBuParameter.GetFibuParameter().KreditlimitJahre;
			decimal kreditlimit = Bonitaet.Kreditlimit;

			return wert <= kreditlimit;
		}

		/// <summary>
		/// erstellt einen neuen Geschäftspartner des übergebenen Typs mit Datenbankeintrag
		/// </summary>
		/// <remarks>
		///   <list type="number">
		///     <item>
		///       <description>Kunde: Geschäftspartner, an den die Rechnung verschickt wird</description>
		///     </item>
		///     <item>
		///       <description>Lieferant: Geschäftspartner, von dem geliefert wird</description>
		///     </item>
		///   </list>
		/// </remarks>
		/// <param name="typ">benötigt einen geschäftspartnertyp für definitive Zuordnung in das Formular</param>
		/// <returns> gibt einen erzeugten geschäftspartner zurück welcher im dbconnection Audit schon zurückgeschrieben wurde</returns>
		public static Geschäftspartner CreateGeschäftspartner(GeschäftspartnerTyp typ)
		{
			Geschäftspartner result;
			if (typ == GeschäftspartnerTyp.Kunde)
			{
				result = new Kunden();
			}
			else
			{
				result = new Lieferant();
			}

			result.QueryEditmode();

			return result;
		}

		/// <summary>
		/// gibt die id des vdamasterkunden zum gp
		/// </summary>
		/// <param name="gpID"></param>
		/// <returns></returns>
		public static int GetVDAmasterGPID(int gpID)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT masterid FROM vdamasterkunde WHERE kundeid="+gpID))
			{
				if (rd.Read())
				{
					return rd.GetNullsafeInt("masterid");
				}
			}
			return 0;
		}

		/// <summary>
		/// gibt die gp eines vdaratingclients
		/// </summary>
		/// <param name="mastergp"></param>
		/// <returns>nummer - firma</returns>
		public static List<string> GPnamenNachMasterID(int mastergp)
		{
			List<string> l=new List<string>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.aFirm1,k.nummer FROM kunden k JOIN vdamasterkunde m ON m.kundeid=k.kundenid AND m.masterid=" + mastergp+" ORDER BY nummer"))
			{
				while (rd.Read())
				{
					l.Add( rd.GetString("nummer")+" - "+rd.GetString("aFirm1"));
				}
			}
			return l;
		}

		/// <summary>
		/// gibt die gp eines vdaratingclients
		/// </summary>
		/// <param name="mastergp"></param>
		/// <returns>nummer</returns>
		public static List<string> GPnummernNachMasterID(int mastergp)
		{
			List<string> l=new List<string>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.nummer FROM kunden k JOIN vdamasterkunde m ON m.kundeid=k.kundenid AND m.masterid=" + mastergp+" ORDER BY nummer"))
			{
				while (rd.Read())
				{
					l.Add( rd.GetString("nummer")  );
				}
			}
			return l;
		}

		/// <summary>
		/// gibt die firmenbezeichnung
		/// </summary>
		/// <returns></returns>
		public static string FirmenBezeichnung(int id)
		{
			if (id != 0)
			{
				object o = User.Current.Datenbankverbindung.getScalar("SELECT TRIM(CONCAT(aFirm1,' ',aFirm2)) FROM kunden WHERE KundenID=" + id);
				if (o != null)
				{
					return o.ToString();
				}
			}
			return "";
		}

		/// <summary>
		/// gibt die nummer und firmenbezeichnung
		/// </summary>
		/// <returns></returns>
		public static string FirmenBezeichnung(int id, ref int nummer)
		{
			nummer = 0;
			if (id != 0)
			{
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT TRIM(CONCAT(aFirm1,' ',aFirm2)) AS aFirm1,Nummer FROM kunden WHERE KundenID=" + id))
				{
					if (rd.Read())
					{
						nummer = rd.GetInt32("Nummer");
						return rd.GetString("aFirm1");
					}
				}

			}
			return "";
		}

        /// <summary>
        /// erstellt einen neuen Geschäftspartner des übergebenen Typs und merkt sich den übergebenen Text für die Änderungsverfolgung
        /// </summary>
		/// <remarks>
		///   <list type="number">
		///     <item>
		///       <description>Kunde: Geschäftspartner, an den die Rechnung verschickt wird</description>
		///     </item>
		///     <item>
		///       <description>Lieferant: Geschäftspartner, von dem geliefert wird</description>
		///     </item>
		///   </list>
        /// </remarks>
        /// <param name="typ"></param>
        /// <param name="text"></param>
        /// <returns></returns>
		public static Geschäftspartner CreateGeschäftspartner(GeschäftspartnerTyp typ, string text)
		{
			// Static field read by the constructor called below. It must be set before `new
			// Kunden()`/`new Lieferant()` runs, and the constructor clears it again.
			wert = text;
			Geschäftspartner result;
			if (typ == GeschäftspartnerTyp.Kunde)
				result = new Kunden();
			else
				result = new Lieferant();

			result.QueryEditmode();

			return result;
		}

		/// <summary>
        /// lädt einen vorhandenen Geschäftspartner anhand seiner ID
		/// </summary>
		/// <remarks>
		///   <list type="number">
		///     <item>
		///       <description>Kunde: Geschäftspartner, an den die Rechnung verschickt wird</description>
		///     </item>
		///     <item>
		///       <description>Lieferant: Geschäftspartner, von dem geliefert wird</description>
		///     </item>
		///   </list>
        /// </remarks>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static Geschäftspartner CreateGeschäftspartner(int ID)
		{
			// An unknown ID is not an error. It yields a customer object with ID -1.
			object o = User.Current.Datenbankverbindung.getScalar("SELECT eTyp FROM kunden WHERE KundenID=" + ID);
			int typ;
			if (o == null)
			{
				typ = 1;
				ID=-1;
			}
			else
			{ 
				typ = Convert.ToInt32(o);
			}

			if (GeschäftspartnerTyp.GetByID(typ) == GeschäftspartnerTyp.Kunde)
				return new Kunden(ID);
			else
				return new Lieferant(ID);
		}

		/// <summary>
		/// ermittelt die Zeit Auftragsbestätigungsfrist
		/// </summary>
		public int AuftragsbestätigungsfristTage
		{
			get
			{
				return IntCharToDays(Auftragsbestätigungsfrist);
			}
		}

		/// <summary>
		/// ermittelt die Zeit Angebotsfrist
		/// </summary>
		public int AngebotsfristTage
		{
			get
			{
				return IntCharToDays(Angebotsfrist);
			}
		}

		/// <summary>
		/// ermittelt die Zeit Lieferzeit
		/// </summary>
		public int LieferfristTage
		{
			get
			{
				return IntCharToDays(Lieferzeit);
			}
		}

		/// <summary>
		/// an wen ist die Zahlung zu adressieren
		/// </summary>
		public Geschäftspartner ZahlungAn
		{
			get
			{
				if (zahlungAn == null && DatensatzToolkit.IsValidID(zahlungAnID))
				{
					zahlungAn = CreateGeschäftspartner(zahlungAnID);
				}
				return zahlungAn;
			}
			set
			{
				zahlungAnID = DatensatzToolkit.GetNullSafeID(value);
                History.OnUpdateValue("Zahlung an", zahlungAn, value);
                zahlungAn = value;
			}
		}

		/// <summary>
		/// an wen ist die Lieferung zu adressieren
		/// </summary>
		public Geschäftspartner LieferungAn
		{
			get
			{
				if (lieferungAn == null && DatensatzToolkit.IsValidID(lieferungAnID))
				{
					lieferungAn = CreateGeschäftspartner(lieferungAnID);
				}
				return lieferungAn;
			}
			set
			{
				lieferungAnID = DatensatzToolkit.GetNullSafeID(value);
               History.OnUpdateValue("Lieferung an", lieferungAn, value);
                lieferungAn = value;
			}
		}

		/// <summary>
		/// Infos zum Fernwartungszugang
		/// </summary>
		public Fernwartung Fernwartung
		{
			get
			{
				if (fernwartung == null)
				{
					fernwartung = new Fernwartung();
					
					// With no stored row, the new, empty object is returned with its default bNew
					// state.
					using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM Fernwartung WHERE KundenID=" + ID))
					{
						if (rd.Read())
						{
							fernwartung.bNew = false;
							fernwartung.KundenID = ID;
							fernwartung.Typ = rd.GetString("aTyp");
							fernwartung.Server = rd.GetString("aServer");
							fernwartung.Parameter = rd.GetString("aParameter");
							fernwartung.User = rd.GetString("aUser");
							fernwartung.Password = rd.GetString("aPassword");
							fernwartung.Begin = rd.GetZephirDate("dateBegin");
							fernwartung.End = rd.GetZephirDate("dateEnd");
						}
                    }
				}
				return fernwartung;
			}
		}

		/// <summary>
        /// informationen über die letzten Belege des Geschäftspartners laden
		/// </summary>
		/// <returns></returns>
		private LetzteWerte LetzteBelegeWerteLaden()
		{
			LetzteWerte result = new LetzteWerte();

			// The inner query sorts newest first, and GROUP BY keeps one row per receipt type.
			// This relies on the database taking the first row of each group.
			IDataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM (SELECT BelegTyp,fpGesamtwert,dateAusgang FROM einkaufbeleg WHERE GeschaeftspartnerID=? ORDER BY dateAusgang DESC) AS eb GROUP BY belegtyp",
                new Parameter("GeschaeftspartnerID", ID));
			try
			{
				while (DR.Read())
				{
					ZephirDate dt = DR.GetZephirDate("dateAusgang");
					decimal wert = DR.GetDecimal("fpGesamtwert");
					switch ((BelegeModul.BelegTyp)DR.GetInt32("Belegtyp"))
					{
						// Sales and purchase types share one slot. A partner normally has only one
						// direction, so they do not overwrite each other.
						case BelegeModul.BelegTyp.VKAngebot:
						case BelegeModul.BelegTyp.EKAnforderung:
							result.AngebotDate = dt;
							result.AngebotWert = wert;
							break;
						case BelegeModul.BelegTyp.VKAuftrag:
						case BelegeModul.BelegTyp.EKAuftrag:
							result.AuftragDate = dt;
							result.AuftragWert = wert;
							break;
						case BelegeModul.BelegTyp.VKRechnung:
						case BelegeModul.BelegTyp.EKRechnung:
							result.RechnungDate = dt;
							result.RechnungWert = wert;
							break;
						default:
							break;
					}
				}
			}
			finally
			{
				if (DR != null) DR.Dispose();
			}
			return result;
		}

		/// <summary>
        /// informationen über die letzten Zahlungen des Geschäftspartners laden
		/// </summary>
		private void LetzteZahlungWerteLaden()
		{
			using (IDataReaderEx DR = dbConn.getResultReaderEx(@"SELECT b.dateBelegDatum
						FROM buchung b 
						LEFT JOIN zahlung z on z.buchungid=b.buchungid 
						LEFT JOIN zahlungsposition zp on zp.zahlungid=z.zahlungid 
						LEFT JOIN opzahlungzuordnung oz on oz.zahlungspositionid= zp.zahlungspositionid
						LEFT JOIN offene_posten op on op.opid=oz.opid 
						LEFT JOIN kunden k on k.kundenid = op.kundenid 
						WHERE k.KundenID=" + ID + " ORDER BY b.dateBelegDatum DESC LIMIT 1"))
			{
				// At most one row is returned because of LIMIT 1. With no payment, zahlungDate
				// stays null and the query runs again on the next access.
				while (DR.Read())
				{
					zahlungDate = DR.GetZephirDate("dateBelegDatum");
				}
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			// Locks the kunden row of this partner. The ID must already be set.
			return new DataRowLocker(User.Current, "kunden", "kundenID", ID);
		}

		private DataRowLocker CreateDataRowLocker(ulong VersionHash)
		{
			Trace.WriteLine("++++ AUTO-DR-Logger");
			return new DataRowLocker(User.Current, "kunden", "kundenID", ID, VersionHash);
		}

		/// <summary>
		/// verlässt den editiermodus, sofern sich kein anderer in diesem Datensatz befindet.
		/// </summary>
           public void LeaveEditmode()
        {
            // Needs rowLocker, which is set only by the constructors that take a lock.
            rowLocker.LeaveEditmode();
        }

		/// <summary>
		/// The constructor
		/// </summary>
		protected Geschäftspartner() : this(GeschäftspartnerTyp.Kein)
		{
		}

		/// <summary>
		/// Der Konstruktor für neue Geschäftspartner
		/// </summary>
		protected Geschäftspartner(GeschäftspartnerTyp geschäftspartnerTyp)
		{
			// Creates the database row for a new partner inside one transaction. Any failure rolls
			// back, so no half-inserted partner, account or number is left behind.
			dbConn = User.Current.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				fibuParameter = FiBuParameter.GetFibuParameter(User.Current);
				// The text stored by CreateGeschäftspartner(typ, text) is logged as the creation
				// reason. It is then cleared so the next new partner does not reuse it.
				History.LogCreation(wert);
				wert = null;
				// Loads the default customer (ID 1) or default supplier (ID 2) as a template for
				// the new record, without taking a row lock. The ID and locker are replaced
				// further down. The query also filters on eTyp, so the template must have the
				// passed type or an exception is thrown.
				this.Load(this is Kunden ? 1 : 2, geschäftspartnerTyp);
				// History stays off while the template values are overwritten below. Otherwise
				// every default would be logged as a user change. It is switched back on only
				// after the row and locker exist.
				History.Enabled = false;
				this.WaehrungID = User.Current.Mandant.WährungID;
				this.geschäftspartnerTyp = geschäftspartnerTyp;
				FirmBez1 = "";
				FirmBez2 = "";
				kontoID = -1;
				zuschussID = -1;
				bankverbindungenID = -1;
				KreditkartenID = -1;
				// The grace days and dunning rhythm come from the current FiBu parameters, not
				// from the template partner.
				this.mTag1 = fibuParameter.MahnStufe1.Kulanztage;
				this.mTag2 = fibuParameter.MahnStufe2.Kulanztage;
				this.mTag3 = fibuParameter.MahnStufe3.Kulanztage;
				this.mahnRhyt = fibuParameter.MahnRhythmus;
				this.mahnStufe = 0;
				anschrift = new Anschrift();
				bonitaet = new Bonitaet(geschäftspartnerTyp);
				// The account and the subsidy record are created now, so their IDs exist before
				// the partner row is written.
				personKonto = new PersonKonto(geschäftspartnerTyp == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant);
				kontoID = personKonto.ID;
				zuschüsse = new KundenZuschüsse();
				zuschüsse.Save();
				zuschussID = zuschüsse.ID;
				// The next free number is counted separately per partner type (eTyp filter), so
				// customers and suppliers each have their own number range.
				KundenNummer = new FreieLaufendeNummer(Typ.ToString(), "kunden", "Nummer", "eTyp=" + Typ.ID);
				nummer = (int)KundenNummer.Nummer;

				// Only the key columns are inserted here. All other columns are written by a later
				// Save.
				id = dbConn.InsertValues_ID("Kunden",
				
					new Parameter("eTyp", Typ),
					new Parameter("eStatus", Status),
					new Parameter("AnschriftID", Anschrift.AnschriftID),
					new Parameter("BoniID", Bonitaet.BonitaetID),
					new Parameter("kundenzuschussID", zuschussID),
					new Parameter("nummer", KundenNummer.Nummer));
				// The locker needs the ID just returned by the insert, so it must be created after
				// InsertValues_ID.
				rowLocker = CreateDataRowLocker();
				image = new GeschäftspartnerImage(ID);
				History.Enabled = true;
				dbConn.Commit();
				// isnew is set only after the commit. Reject relies on this flag to delete a
				// record that was never saved.
				isnew = true;
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Der Konstruktor für existierende Geschäftspartner.
		/// </summary>
		/// <param name="ID"></param>
		/// <param name="geschäftspartnerTyp"></param>
		protected Geschäftspartner(int ID, GeschäftspartnerTyp geschäftspartnerTyp)
		{
			this.geschäftspartnerTyp = geschäftspartnerTyp;
			dbConn = User.Current.Datenbankverbindung;
			id = ID;
			Load(ID, true, geschäftspartnerTyp);
		}

		/// <summary>
		/// Der Konstruktor für existierende Geschäftspartner.
		/// </summary>
		/// <param name="ID"></param>
		protected Geschäftspartner(int ID) : this(ID, null)
		{
		}

		/// <summary>
		/// lädt den Geschäftspartner
		/// </summary>
		/// <param name="KundenID"></param>
		public void Load(int KundenID)
		{
			using (IDataReaderEx DR = dbConn.getResultReaderEx("SELECT eTyp FROM kunden WHERE KundenID=" + KundenID))
			{
				// The type is read first, so the typed Load below finds the row. This overload
				// takes no row lock.
				if (!DR.Read())
					throw new System.ApplicationException(Sprachtools.Translate("Der Geschäftspartner konnte nicht gefunden werden"));

				Load(KundenID, false, GeschäftspartnerTyp.GetByID(DR.GetInt32("eTyp")));
			} 
		}
		/// <summary>
		/// lädt den Geschäftspartner
		/// </summary>
		/// <param name="KundenID"></param>
		public void Load(int KundenID,GeschäftspartnerTyp gtyp)
		{
			Load(KundenID, false, gtyp);
		}

		public static Geschäftspartner GetGeschäftspartner(int id)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT eTyp FROM kunden WHERE KundenID=" + id))
			{
				if (!dr.Read()) return null;
				if (dr.GetInt16("eTyp") != GeschäftspartnerTyp.Kunde.ID) return new LieferantenModul.Lieferant(id);
				if (dr.GetInt16("eTyp") != GeschäftspartnerTyp.Lieferant.ID) return new KundenModul.Kunden(id);
			}
			return null;
		}

		/// <summary>
		/// Die ID der Anschrift des Geschäftspartners.
		/// </summary>
		public int AnschriftID
		{
			get
			{
				return anschriftID;
			}
		}

		/// <summary>
		/// lädt den Geschäftspartner in den attributen der Klasse Kunden
		/// </summary>
		/// <param name="KundenID"></param>
		/// <param name="InitDataRowLocker"></param>
		/// <param name="gtyp"></param>
		protected void Load(int KundenID, bool InitDataRowLocker, GeschäftspartnerTyp gtyp)
		{
			// History is disabled for the whole load, so assigning stored values, including the
			// Lieferzeit/Angebotsfrist setters further down, is not logged as a change.
			History.Enabled = false;

			int liefZeit, angFrist, autFrist;
			// Both ID and type must match. Loading a customer ID as a supplier throws instead of
			// returning a partner with the wrong type.
			using (IDataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM kunden WHERE KundenID=" + KundenID
				+ " AND eTyp=" + (int)gtyp))
			{

				if (!DR.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gefunden werden", geschäftspartnerTyp.Bezeichnung));
				}
				// The row's VersionHash is handed to the locker, so later saves can detect changes
				// made by others since this load.
				if (InitDataRowLocker) rowLocker = CreateDataRowLocker(Convert.ToUInt64(DR.GetInt64("VersionHash")));
				nummer = DR.GetInt32("Nummer");
				firmbez1 = (string)DR["aFirm1"];
				firmbez2 = (string)DR["aFirm2"];
				status = GeschäftspartnerStatus.GetByID(DR.GetInt32("eStatus"));
				geschäftspartnerTyp = GeschäftspartnerTyp.GetByID(DR.GetInt32("eTyp"));
				lieferantenTyp = LieferantenTyp.GetByID(DR.GetInt32("eLieferantenTyp"));
				kontoID = DR.GetNullsafeInt("kontoID");
				zuschussID = DR.GetNullsafeInt("kundenzuschussID");
				datevnr = Int32.Parse(DR["DatevNr"].ToString());
				matchcode = (string)DR["aMatchCode"];
				web = (string)DR["aWeb"];
				telefon = DR.GetString("aTelefon");
				telefonvorw = DR.GetString("aTelefonVorw");
				fax = DR.GetString("aFax");
				faxvorw = DR.GetString("aFaxVorw");
				mobil = DR.GetString("aMobil");
				mobilvorw = DR.GetString("aMobilVorw");
				email = DR.GetString("aEmail");
				abc = DR.GetString("aAbc");
				notizen = DR.GetString("aNotizen");
				eigenenummer = DR.GetString("aEigeneNummer");
				anschriftID = DR.GetNullsafeInt("AnschriftID");
				transArtID = DR.GetNullsafeInt("TransportartID");
				betreuerid = DR.GetNullsafeInt("BetreuerID");
				verkaufsgebietID = DR.GetNullsafeInt("VerkaufsgebietID");
				preisliste = DR.GetInt32("preisliste");
				lieferbedingungID = DB_Connection.DBToInt(DR["LieferbedingungID"]);
				tourID = DB_Connection.DBToInt(DR["TourID"]);
				zahlungsArt = ZahlungsArt.GetByID(DR.GetInt32("eZahlungsart"));

				angFrist = DB_Connection.DBToInt(DR["Angebotsfrist"]);
				liefZeit = DB_Connection.DBToInt(DR["Lieferzeit"]);
				autFrist = DR.GetNullsafeInt("Auftragsbestaetigungsfrist");

				waehrungID = DB_Connection.DBToInt(DR["waehrungID"]);
				// An invalid stored currency falls back to the client's currency.
				if (!DatensatzToolkit.IsValidID(WaehrungID))
					waehrungID = User.Current.Mandant.WährungID;

				bankverbindungenID = DB_Connection.DBToInt(DR["BankverbindungenID"]);

				KreditkartenID = DB_Connection.DBToInt(DR["KreditkartenID"]);

				zahlungsbedingungID = DR.GetNullsafeInt("ZBedID");
				UST = DR["UST"].ToString();

                mwStBerechungsart = MwStBerechungsart.GetByID(DR.GetInt32("eMehrwertsteuerBerechnungsart"));
                steuernummer = DR["aSteuerNr"].ToString();

				kostenstelleID = DR.GetNullsafeInt("KstStID");
				kostentraegerID = DR.GetNullsafeInt("KstTraeID");
				boniID = DR.GetNullsafeInt("BoniID");

				mahnStufe = DR.GetNullsafeInt("MahnStufeID");
				liefersperreabmahnstufe = DR.GetNullsafeInt("LieferMahnSt");
				mahnungDate = DR.GetZephirDate("dateLtzMahnung");
				mTag1 = DR.GetInt32("Kulanztage1");
				mTag2 = DR.GetInt32("Kulanztage2");
				mTag3 = DR.GetInt32("Kulanztage3");
				mahnRhyt = DR.GetInt32("MahnRhythmus");
				auftragssperre = DR.GetBoolean("bAuftragssperre");
				liefersperre = DR.GetBoolean("bLiefersperre");
				liefersperreLimit = DR.GetBoolean("bLiefersperreLimit");
				mahnsperre = DR.GetBoolean("bMahnsperre");
				fakturanotizen = DR["aFakturaNotizen"].ToString();
				nurKomplettLieferung = DR.GetBoolean("bNurKomplettLieferung");
				direktLieferung = DR.GetBoolean("bDirektLieferung");
				versandinfo = DR.GetString("aVersandinfo");
				versicherung = DR.GetString("aVersicherung");
				lieferungAnID = DR.GetNullsafeInt( "LieferungAnID");
				zahlungAnID = DR.GetNullsafeInt("ZahlungAnID");
				keinePreiseSpeichern = DR.GetBoolean("bKeinePreiseSpeichern");
				archiv = DR.GetBoolean("bArchiv");
			}

			// The three deadlines are stored as TagIDs into table tage. The display texts are
			// fetched here. -1 (not set) maps to "0" without a query.
			string tage = "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aTagValue FROM tage WHERE TagID=";
			SortedList<int, string> dauer = new SortedList<int, string>();
			dauer.Add(-1, "0");

			// Each TagID is queried only once. The ContainsKey checks also stop SortedList.Add
			// from throwing when two deadlines share an ID, for example liefZeit = angFrist = 5.
			if (!dauer.ContainsKey(liefZeit))
			{
				dauer.Add(liefZeit, dbConn.gettext(tage + liefZeit));
			}
			if (!dauer.ContainsKey(angFrist))
			{
				dauer.Add(angFrist, dbConn.gettext(tage + angFrist));
			}
			if (!dauer.ContainsKey(autFrist))
			{
				dauer.Add(autFrist, dbConn.gettext(tage + autFrist));
			}

			// The setters are used here, but History is still disabled at this point, so nothing
			// is logged.
			Lieferzeit = dauer[liefZeit];
			Angebotsfrist = dauer[angFrist];
			Auftragsbestätigungsfrist = dauer[autFrist];
            
			// The image is always bound to the partner ID, also for a template load.
			image = new GeschäftspartnerImage(ID);
			History.Enabled = true;
		}

		/// <summary>
		/// prüft, ob ein Kunde in DB eingetragen ist, d.h. die KundenID eingetragen ist
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool ConfirmInDB(int id)
		{
			using (DataReaderEx dr1 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KundenID FROM kunden WHERE KundenID="
				+ id))
			{
				return dr1.Read();
			}
		}

		/// <summary>
		/// Der Konstruktor für einen Geschäftspartner auf Basis eines vorhandenen Geschäftspartners.
		/// </summary>
		/// <param name="gp"></param>
		protected Geschäftspartner(Geschäftspartner gp) : this(gp.ID)
		{
			History.LogCreation();
		}

		/// <summary>
		/// setzt den Status des Geschäftspartners und legt bei Bedarf ein Personenkonto an.
		/// </summary>
		public void GeschäftpartnerTypWandeln(GeschäftspartnerStatus status)
		{
			try
			{
				// A missing account (kontoID 0) is created before the status change. Both are
				// written in one transaction.
				if (kontoID == 0)
				{
					personKonto = new PersonKonto(geschäftspartnerTyp == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant);
					kontoID = personKonto.ID;
				}
				dbConn.BeginTransaction();
				dbConn.UpdateValues("kunden", "KundenID=" + ID, new Parameter("kontoID", kontoID), new Parameter("eStatus", status));
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// speichert den Datensatz ab ohne Historie
		/// </summary>
		public void SpeichernOhneHistorie()
		{
			Save(false);
		}

		/// <summary>
		/// speichert den Datensatz ab mit Historie
		/// </summary>
		public void Save()
		{
			Save(true);
		}

		/// <summary>
		/// speichert den Datensatz ab wenn ein Editiermodus besteht
		/// </summary>
		/// <param name="saveHistory"></param>
		private void Save(bool saveHistory)
		{
			// Saving requires an edit lock obtained through QueryEditmode. Without it an exception
			// is thrown before any database access.
			if (!Editiermodus)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der {0} kann nicht gespeichert werden da er nicht im Bearbeitungsmodus ist.",geschäftspartnerTyp));
			
			try
			{
				dbConn.BeginTransaction();
				#region Angebotsdauer, Lieferzeit und Abzeptanzfrist eintragen

				// Deadline texts are turned back into TagIDs from table tage. A text with no
				// matching row yields the value DBToInt gives for null.
				int ad = DB_Connection.DBToInt(dbConn.gettext("Select TagID FROM Tage WHERE aTagValue=?", new Parameter("aTagValue", Angebotsfrist)));
				// When Lieferzeit has the same text as Angebotsfrist, the ID already found is
				// reused and the second lookup is skipped.
				int lze = (Angebotsfrist == Lieferzeit ? ad : DB_Connection.DBToInt(dbConn.gettext("Select TagID FROM Tage WHERE aTagValue=?", new Parameter("aTagValue", Lieferzeit))));
				int abf = (Angebotsfrist == Auftragsbestätigungsfrist ? ad : DB_Connection.DBToInt(dbConn.gettext("Select TagID FROM Tage WHERE aTagValue=?", new Parameter("aTagValue", Auftragsbestätigungsfrist))));

				// The day counts in tage are recalculated only for a normal save, not for
				// SpeichernOhneHistorie. Example: "2W" stores 14 for that TagID.
				if (saveHistory)
				{
					dbConn.nonquery("update Tage set Tag = " + IntCharToDays(Angebotsfrist) + " WHERE TagID = " + ad);
					if (ad != lze)
						dbConn.nonquery("update Tage set Tag = " + IntCharToDays(Lieferzeit) + " WHERE TagID = " + lze);
					// The third update is skipped when its ID equals one already updated, so a
					// shared TagID is not written twice.
					if ((ad != abf) && (abf != lze))
						dbConn.nonquery("update Tage set Tag = " + IntCharToDays(Auftragsbestätigungsfrist) + " WHERE TagID = " + abf);
				}
				#endregion

				// Child objects are saved before the kunden row, so their IDs written below are
				// valid within the same transaction.
				Bankverbindungen.Save();
				Kreditkarten.Save();
				Anschrift.Save();
				Bonitaet.Save();

				dbConn.UpdateValues("kunden", "KundenID=" + ID,
					new Parameter("aEigeneNummer", EigeneNummer),
					new Parameter ("kontoID", DB_Connection.NullsafeInt(kontoID)),
					new Parameter ("kundenzuschussID", DB_Connection.NullsafeInt(zuschussID)),
					new Parameter("eStatus", Status),
					new Parameter("eLieferantenTyp", LieferantenTyp),
					new Parameter("BoniID", Bonitaet.BonitaetID),
					new Parameter("aFirm1", FirmBez1),
					new Parameter("aFirm2", FirmBez2),
					new Parameter("nummer", nummer),
					new Parameter("aFakturaNotizen", FakturaNotizen),
					new Parameter("eMehrwertsteuerBerechnungsart", MwStBerechungsart),
					new Parameter("MahnRhythmus", MahnRhyt),
					new Parameter("Kulanztage3", MTag3),
					new Parameter("Kulanztage2", MTag2),
					new Parameter("Kulanztage1", MTag1),
					new Parameter("bMahnsperre", Mahnsperre),
					new Parameter("bLiefersperreLimit", LiefersperreLimit),
					new Parameter("bLiefersperre", Liefersperre),
					new Parameter("bAuftragssperre", Auftragssperre),
					new Parameter("aTelefon", Telefon),
					new Parameter("aTelefonVorw", TelefonVorw),
					new Parameter("aFax", Fax),
					new Parameter("aFaxVorw", FaxVorw),
					new Parameter("aMobil",Mobil),
					new Parameter("aMobilVorw",MobilVorw),
					new Parameter("aEmail", Email),
					new Parameter("aWeb", Web),
					new Parameter("aSteuernr", Steuernummer),
					new Parameter("aMatchcode", MatchCode),
					new Parameter("aNotizen", Notizen),
					new Parameter("UST", UST),
					new Parameter("waehrungID", DB_Connection.NullsafeInt(WaehrungID)), 
					new Parameter("DatevNr", DatevNr),
					new Parameter("preisliste", DB_Connection.NullsafeInt(preisliste)),
					new Parameter("BetreuerID", DB_Connection.NullsafeInt(BetreuerID)),
					new Parameter("Angebotsfrist", DB_Connection.NullsafeInt(ad)),
					new Parameter("Auftragsbestaetigungsfrist", DB_Connection.NullsafeInt(abf)),
					new Parameter("AnschriftID", Anschrift),
					new Parameter("BankverbindungenID", DB_Connection.NullsafeInt(Bankverbindungen.ID)),
					new Parameter("KreditKartenID", DB_Connection.NullsafeInt(Kreditkarten.KreditkartenID)),
					new Parameter("KStStID", DB_Connection.NullsafeInt(KostenStelleID)),
					new Parameter("KStTraeID", DB_Connection.NullsafeInt(KostenTraegerID)),
					new Parameter("VerkaufsgebietID", DB_Connection.NullsafeInt(VerkaufsGebietID)),
					new Parameter("LieferMahnSt", DB_Connection.NullsafeInt(liefersperreabmahnstufe)),
					new Parameter("ZBedID", Zahlungsbedingung),
					new Parameter("eZahlungsart", ZahlungsArt),
					new Parameter("bNurKomplettLieferung", NurKomplettLieferung),
					new Parameter("bDirektLieferung", DirektLieferung),
					new Parameter("aVersandinfo", VersandInfo),
					new Parameter("aVersicherung", Versicherung),
					new Parameter("Lieferzeit", lze),
					new Parameter("TourID", DB_Connection.NullsafeInt(TourID)),
					new Parameter("LieferungAnID", DB_Connection.NullsafeInt(lieferungAnID)),
					new Parameter("ZahlungAnID", DB_Connection.NullsafeInt(zahlungAnID)),
					new Parameter("LieferbedingungID", DB_Connection.NullsafeInt(lieferbedingungID)),
					new Parameter("TransportartID", DB_Connection.NullsafeInt(transArtID)),
					new Parameter("aABC", ABC),
					new Parameter("bArchiv",Archiv),
					new Parameter("bKeinePreiseSpeichern", KeinePreiseSpeichern)
				);
				
				if (KundenNummer != null)
					KundenNummer.Save();

				if (saveHistory)
					History.Save();
								
				// The lock version is bumped inside the transaction, so a rollback also discards
				// the new version.
				rowLocker.Modify();
				image.Save();

				dbConn.Commit();

				// The flags are reset only after a successful commit. On failure the object stays
				// modified and new.
				modified = false;
				isnew = false;
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}
		/// <summary>
		/// speichert die letzte Mahnung
		/// </summary>
		public void SaveLtzMahnung()
		{
			dbConn.UpdateValues("kunden", "KundenID=" + ID,
				new Parameter("dateLtzMahnung", MahnungDate),
				new Parameter("MahnStufeID", DB_Connection.NullsafeInt(MahnStufe)));
		}

		/// <summary>
		/// löscht einen Geschäftspartner aus dem System
		/// </summary>
		public void Delete()
		{
			// The VDA master link is removed before the deleted check and outside the transaction
			// below, so it is not undone by a rollback.
			VDAhelper.Unmaster(id);
			if (Deleted)
			{
				throw new ApplicationException(Sprachtools.Translate("{0} bereits gelöscht!",geschäftspartnerTyp.Bezeichnung));
			}

			// Delete takes the edit lock first, so no one else can be editing the partner while it
			// is removed.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// wenn Interessent, dann nicht nach Aufträgen suchen
				if ((status == GeschäftspartnerStatus.Interessent) || (!HatAufträge()))
                {
					// Offers and requests are deleted only for prospects, or for partners without
					// orders. Otherwise the remaining receipts keep the row referenced, and the
					// delete ends in the constraint message.
					AngeboteLöschen();
				}
				// The loop ends only because each Ansprechpartner.Delete removes the entry from
				// the collection. Index 0 is read fresh on every pass.
				while (Ansprechpartner.Count > 0)
				{
					Ansprechpartner lieft = Ansprechpartner[0];
					lieft.Delete();
				}
				Delete(ID);
				// The address may still be referenced elsewhere. In that case it is kept and the
				// partner delete still goes ahead.
				try
				{
					Anschrift.Delete();
				}
				catch (ZephirConstraintException)
				{ }
				Bonitaet.Delete();
				Kreditkarten.Delete();
				Bankverbindungen.Delete();
				History.Delete();
				dbConn.Commit();
				deleted = true;
				modified = false;
			}
			catch (ZephirConstraintException)
			{
				// A constraint violation is reported with a reason. Catalog articles referring to
				// the supplier are checked first, because they are the more specific cause.
				dbConn.Rollback();
				if (LieferantenkatalogModul.Lieferantenkatalog.GetLieferantenartikelIDs(ID).Length>0)
				{
					throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gelöscht werden, da sich noch Katalogartikel auf ihn beziehen.",geschäftspartnerTyp.Bezeichnung));
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gelöscht werden, da er noch verwendet wird.",geschäftspartnerTyp.Bezeichnung));                
				}
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// löscht Angebote und Anforderungen welche mit dem Geschäftspartner verknüpft sind
		/// </summary>
		private void AngeboteLöschen()
		{
            IList BestellungIDs = dbConn.getmore("Select BelegID FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + ID + " AND (BelegTyp = " + (int)BelegeModul.BelegTyp.VKAngebot + " OR BelegTyp =" + (int)BelegeModul.BelegTyp.EKAnforderung + ")");
			foreach (IList l in BestellungIDs)
			{
                dbConn.nonquery("delete FROM BestellungartikelPositionen WHERE BestellungID =" + (int)l[0]);
            }
            dbConn.nonquery("Delete FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + ID + " AND (BelegTyp = " + (int)BelegeModul.BelegTyp.VKAngebot + " OR BelegTyp =" + (int)BelegeModul.BelegTyp.EKAnforderung + ")");
        }

		/// <summary>
		/// löscht einen Geschäftspartner
		/// </summary>
		/// <param name="gpID"></param>
		public static void Delete(int gpID)
		{
            int kontenID, zuschussID;
			GeschäftspartnerTyp typ;
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kontoID, kundenzuschussID, etyp FROM kunden WHERE kundenID=" + gpID))
			{
				// Read() is not checked. For an unknown gpID the following reads fail and throw.
				dr.Read();
				kontenID = dr.GetNullsafeInt("kontoID");
				typ = GeschäftspartnerTyp.GetByID(dr.GetInt32("eTyp"));
				zuschussID = dr.GetNullsafeInt("kundenzuschussID");
			}
			// The default customer and default supplier (IDs 1 and 2) can never be deleted. This
			// check comes before the contacts are detached.
			if (IsDefaultGeschäftspartner(gpID))
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die {0} darf nicht gelöscht werden.",typ.Standardbezeichnung));
			}
			// Contacts and appointments are not deleted. They are detached: participant type is
			// set to none and the ID to null.
			User.Current.Datenbankverbindung.UpdateValues("Kontakte", "(eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " OR eTeilnehmerTyp = " + TeilnehmerTyp.LieferantHersteller.ID + ") AND TeilnehmerID=" + gpID,
				new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
				new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
			User.Current.Datenbankverbindung.UpdateValues("Termine", "(eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " OR eTeilnehmerTyp = " + TeilnehmerTyp.LieferantHersteller.ID + ") AND TeilnehmerID=" + gpID,
				new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
				new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

			PersonKonto konto = null;
			if (DatensatzToolkit.IsValidID(kontenID))
				konto = new PersonKonto(kontenID);
			KundenZuschüsse zschuss = null;
			if (DatensatzToolkit.IsValidID(zuschussID))
				zschuss = new KundenZuschüsse(zuschussID);
			// The subsidy record is removed before the account check. A booked account still
			// throws after the subsidy is gone, unless the caller's transaction rolls back.
			if (zschuss != null) zschuss.Delete();
			if ((konto != null) && (konto.KontoBebucht))
			{
                throw new System.ApplicationException(Sprachtools.Translate("Das Konto ist bereits bebucht, der {0} kann nicht gelöscht werden.",typ.ToString()));
			}

			// The partner row is deleted before its account because the row references kontoID.
			User.Current.Datenbankverbindung.DeleteRow("Kunden", "KundenID=" + gpID);
			if (konto != null) 
				konto.Delete();

		}

		/// <summary>
		/// reject Veränderung an dem Datensatz
		/// </summary>
		public void Reject()
		{
			LeaveEditmode();
			if (isnew)
			{
				// A record created in this session and then rejected is deleted again, so the row
				// inserted by the constructor does not remain.
				this.Delete();
			}
			modified = false;
		}

		/// <summary>
		/// rechnet eine Zeitangabe (Tage, Wochen oder Monate) in Tage um
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		/// <remarks>
		/// <example>
		/// example
		/// 2W für 2 Wochen
		/// macht 2*7Tage =14Tage
		/// function 2M für 2 Monate
		/// macht 2 * 30,5 Tage = 61 Tage 
		/// </example> 
		/// </remarks> 
		public static int IntCharToDays(string s)
		{
			// -1 means no valid value, both for out-of-range input and for unparsable input.
			int value = -1;
			char[] zeichen = { 'T', 't', 'W', 'w', 'M', 'm' };
			string devider, k;
			int zz, erg;

			try
			{
				// An empty string returns -1 without a message. A null string throws
				// NullReferenceException, which is not caught here.
				if (!s.Equals(""))
				{
					zz = s.IndexOfAny(zeichen);
					// No unit letter (zz = -1), or a letter in the first position (zz = 0), means
					// the whole text must be a plain day count. Examples: "14" gives 14, "1000"
					// gives -1, "W2" raises FormatException.
					if (zz <= 0)
					{
						if ((int.Parse(s) < 1000) && (int.Parse(s) >= 0))
						{
							value = int.Parse(s);
						}
					}
					else
					{
						// The unit is everything from the first letter on, so "2W3" yields "W3",
						// hits the default branch and returns -1.
						devider = s.Substring(s.IndexOfAny(zeichen)).ToUpper();
						k = s.Substring(0, zz);
						int h = int.Parse(k);

						switch (devider)
						{
							case "W":
								if ((h >= 0) && (h <= 156))
									value = h * 7;
								break;
							case "M":
								if ((h >= 0) && (h <= 36))
									value = (int)(30.5 * h);
								break;
							case "T":
								if ((h >= 0) && (h <= 999))
									value = h;
								break;
							default:
								break;
						}
					}
				}
				erg = value;
			}
			catch (FormatException)
			{
				// Non-numeric input shows a range message to the user and returns -1 instead of
				// throwing.
				ZephirEvents.Notification(Sprachtools.Translate("Wert muss zwischen 0 und 999 \nzwischen 0T und 999T \nzwischen 0W und 156W \nzwischen 0M und 36M liegen"));
				erg = value;
			}
			return erg;
		}

		/// <summary>
		/// Rückgabe der Geschäftspartnerbezeichnung
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return FirmBez1;
		}
		/// <summary>
        /// ermittelt die Anzahl der Belege zu einem Geschäftspartner
		/// </summary>
		/// <returns></returns>
		public int GetAnzahlBelege()
		{
			int value = 0;
			if (dbConn != null)
			{
				value = int.Parse(dbConn.gettext("SELECT count(*) FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + ID));
			}
			return value;
		}

		/// <summary>
        /// ermittelt die Anzahl der Termine zu einem Geschäftspartner
		/// </summary>
		/// <returns></returns>
		public int GetAnzahlTermine()
		{
			int value = 0;
			if (dbConn != null)
			{
				value = int.Parse(dbConn.gettext("SELECT count(*) FROM termine WHERE dateDatum IS NOT NULL AND bErledigt =0 AND bDeleted =0 AND (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " OR eTeilnehmerTyp = " + TeilnehmerTyp.LieferantHersteller.ID + ") AND TeilnehmerID=" + ID));
			}
			return value;
		}
		/// <summary>
        /// ermittelt die Anzahl der Kontakte zu einem Geschäftspartner
		/// </summary>
		/// <returns></returns>
		public int GetAnzahlKontakte()
		{
			int value = 0;
			if (dbConn != null)
			{
				value = int.Parse(dbConn.gettext("SELECT count(*) FROM kontakte WHERE (eTeilnehmerTyp = " + TeilnehmerTyp.KundeInteressent.ID + " OR eTeilnehmerTyp = " + TeilnehmerTyp.LieferantHersteller.ID + ") AND TeilnehmerID=" + ID));
			}

			return value;
		}


		/// <summary>
		/// prüft, ob ein Geschäftspartner Aufträge hat
		/// </summary>
		/// <returns>boolean</returns>
		public bool HatAufträge()
		{
			if (dbConn != null)
			{
				int anzahl = int.Parse(dbConn.gettext("SELECT count(*) FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + ID + " AND (BelegTyp = " + (int)BelegeModul.BelegTyp.VKAuftrag + " OR BelegTyp =" + (int)BelegeModul.BelegTyp.EKLieferschein + " OR BelegTyp =" + (int)BelegeModul.BelegTyp.EKAuftrag + ")"));
				return anzahl > 0;
			}
			else
			{
				return false;
			}
		}
        
		/// <summary>
		/// Erzeugt einen neuen Geschäftspartner mit den übergebenen Eigenschaften
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static Geschäftspartner GeschäftspartnerLaden(int id)
		{
			string erg = User.Current.Datenbankverbindung.gettext("SELECT eTyp FROM kunden WHERE KundenID=" + id);

			if (erg == null)
			{
				return null;
			}
			else
			{
				GeschäftspartnerTyp typ = GeschäftspartnerTyp.GetByID(int.Parse(erg));

				if (typ == GeschäftspartnerTyp.Kunde)
				{
					return new Kunden(id);
				}
                
				if (typ == GeschäftspartnerTyp.Lieferant)
				{
					return new Lieferant(id);
				}

				// this would be an error!
				throw new ZephirConsistencyException();
			}
		}

		/// <summary>
		/// Erzeugt einen neuen Geschäftspartner mit den übergebenen Eigenschaften
		/// </summary>
		/// <param name="nummer"></param>
		/// <returns></returns>
		public static Geschäftspartner GeschäftspartnerLaden(String nummer)
		{
			string erg = User.Current.Datenbankverbindung.gettext("SELECT eTyp FROM kunden WHERE nummer=?",new Parameter("nummer", nummer));

			if (erg == null)
			{
                // Unlike the ID overload, an unknown number throws instead of returning null.
                throw new ZephirRecordNotFoundException();
			}

			GeschäftspartnerTyp typ = GeschäftspartnerTyp.GetByID(int.Parse(erg));

			if (typ == GeschäftspartnerTyp.Kunde)
			{
				// The number is parsed as an integer. A non-numeric number throws FormatException
				// after the type was found.
				return Kunden.KundeLaden(Int32.Parse(nummer));
			}

			if (typ == GeschäftspartnerTyp.Lieferant)
			{
				return Lieferant.LieferantLaden(Int32.Parse(nummer));
			}

			// this would be an error!
			throw new ZephirConsistencyException();
		}

	}
}
