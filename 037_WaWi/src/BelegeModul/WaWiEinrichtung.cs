/*
 * Holds the single merchandise-management settings row (WaWiEinrichtungID 1) in memory, loads it
 * from the wawieinrichtung table and writes it back in one transaction together with the
 * per-document-type print settings table. GetEinrichtung creates one shared instance on first use;
 * Load fills every field, and Save persists them and makes the saved instance the shared one.
 * Editing goes through a DataRowLocker: QueryEditmode takes the row lock and reloads, Save bumps
 * the row version, and LeaveEditmode releases it. ArchiviereBeleg and AlteBelegeArchivieren mark
 * old purchase documents as archived and delete one-off articles found in them.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using ProvisionsgruppenModul;
using BelegeModul;
using ArtikelModul;
using WaWi.AbcAnalyse;
using LagerModul;
using CallaTia;

namespace BelegeModul
{
	// ReSharper disable once InconsistentNaming
	public class WaWiEinrichtung : ILockableDatensatz
	{
		/// <summary>
		/// Shared instance returned by GetEinrichtung; it is created lazily and replaced by the
		/// instance that last saved successfully.
		/// </summary>
		private static WaWiEinrichtung einrichtung;
		private DB_Connection dbConn;
		/// <summary>
		/// Row lock and version tracker for row ID 1. It is rebuilt on every Load, so
		/// QueryEditmode, LeaveEditmode and Save all need Load to have run first.
		/// </summary>
		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Load writes this field directly and bypasses the property, so it can hold 0 after
		/// loading. The property then reports 19, and Save writes that value back through the
		/// property, so a stored 0 becomes 19 on the next save.
		/// </summary>
		public int gewichtseinheitID = 19; 
        public int GewichtseinheitID
        {
            get
            {
                // A value of 0 is never exposed; 19 is returned in its place.
                return gewichtseinheitID != 0 ? gewichtseinheitID : 19;
            }
            set
            {
                 // Assigning 0 stores 19, so the field keeps 0 only when it is written directly.
                 this.gewichtseinheitID = value != 0 ? value : 19; 
            }
        }

        public string PositionsnummerFormatieren(int posnummer)
        {
            return posnummer.ToString();
        }

        public RohstoffAufschlägeAusweisen RohstoffAufschlägeAusweisen
        {
            get { return this.rohstoffAufschlägeAusweisen; }
            set { this.rohstoffAufschlägeAusweisen = value; }
        }

        private Benutzerverwaltung.User user;

		public bool LagerplanungErstNachBelegabschluss;
		public bool AbgeschlosseneBestellungenArchivieren;
		public int Auftragsbestätigungsfrist;
		public int Angebotsfrist;
		public int Angebotswiedervorlagefrist;
		public int LiefererinnerungVorFrist;

		public int Lieferfrist;
		/// <summary>
		/// Anzahl der Tage nach dem Lieferdatum, in denen man die Lieferung noch verschieben kann
		/// </summary>
		public int Lieferpufferzeit;
		public int BestellBestätigungsFrist;
		public int PreisanfrageBestätigungsFrist;
		public int Preisanfragewiedervorlagefrist;
		public int Einlagerungsfrist;
		public int EKLieferfrist;
		/// <summary>
		/// Anzahl an Tagen, die ein Lieferant benötigt, um aus einer Bestellung oder Stornorückgabe eine Auslagerung zu generieren
		/// </summary>
		public int Liefervorlaufzeit;

		private bool modified;

		private ZahlungsArt ekZahlungsart;
		private Zahlungsbedingung ekZahlungsbedingung;
		private ZahlungsArt vkZahlungsart;
		private Zahlungsbedingung vkZahlungsbedingung;

		public ExportType DefaultStücklistenImportOptionen;
		public int DefaultStücklistenImportObjekte;


		public bool RüstscheinErzeugen;
		public bool EinlagerungErzeugen;

		public int BelegeArchivierenAb;
		public int AngebotePreisanfragenArchivierenAb;

		private bool keinePreiseSpeichernVK;
		private bool keinePreiseSpeichernEK;
		
		private bool produktReservieren;

		private int belegeInKontakteArchivieren;
		/// <summary>
		/// StartZahl für die angezeigte Positionsnummer beim Erstellen, Einfügen oder Importieren einer Position in einen Beleg
		/// </summary>
		public int PositionsnummernSchrittweite;
		private RohstoffAufschlägeAusweisen rohstoffAufschlägeAusweisen;
		public bool NurAbgeschlosseneBelegeÜberführbar;

		private int defaultKSTEKID;
		private int defaultKTREKID; //KTR: Kostentraeger
		private int defaultKSTVKID;
		private int defaultKTRVKID;

		private FiBuModul.Kostenstelle defaultKSTEK;
		private FiBuModul.Kostenstelle defaultKTREK;
		private FiBuModul.Kostenstelle defaultKSTVK;
		private FiBuModul.Kostenstelle defaultKTRVK;
		public bool BezahlteBelegeImportieren;
		public ProvisionsgruppenModul.Abrechnungsablauf Abrechnungsablauf;
		private ProvisionsgruppenModul.Abrechnungsquelle abrechnungsquelle;

		private int aktPeriodeID;
		private WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBerechnungPeriode aktBerechnungPeriode;
		private WaWiVerbuchen.WaWiAuswertungsPeriode aktAuswertungsPeriode;
		private decimal kundenUntergrenzeB;
		private decimal kundenUntergrenzeA;
		private AuswertungsArt kundenAuswertungsArt;
		private BerechnungsArt kundenBerechnungsArt;
		private decimal lieferantenUntergrenzeB;
		private decimal lieferantenUntergrenzeA;
		private AuswertungsArt lieferantenAuswertungsArt;
		private BerechnungsArt lieferantenBerechnungsArt;

		/// <summary>
		/// Without at least one Provisionen license the getter always reports Verkauf, whatever is
		/// stored. The stored value stays unchanged and is still saved.
		/// </summary>
		public ProvisionsgruppenModul.Abrechnungsquelle Abrechnungsquelle
		{
			get 
			{ 
				if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Provisionen) <= 0)
				{
					return ProvisionsgruppenModul.Abrechnungsquelle.Verkauf;
				}
				return abrechnungsquelle;
			}
			set { abrechnungsquelle = value; }
		}

		/// <summary>
		/// Packs BezahlteBelegeImportieren and the commission source into the single byte column
		/// bBezahlteBelegeImportieren: 0 = FiBu without paid documents, 1 = FiBu with paid
		/// documents, 2 = Verkauf without, 3 = Verkauf with.
		/// </summary>
		private byte Vertreterabrechnung
		{
			get
			{
				// Reads the raw field, not the license-checked property, so an unlicensed
				// installation can still save FiBu codes 0 or 1 if the field holds FiBu.
				if (!this.BezahlteBelegeImportieren && this.abrechnungsquelle == Abrechnungsquelle.FiBu) return 0;
				if (this.BezahlteBelegeImportieren && this.abrechnungsquelle == Abrechnungsquelle.FiBu) return 1;
				if (!this.BezahlteBelegeImportieren && this.abrechnungsquelle == Abrechnungsquelle.Verkauf) return 2;
				if (this.BezahlteBelegeImportieren && this.abrechnungsquelle == Abrechnungsquelle.Verkauf) return 3;
				return 0;
			}
			set
			{
				// Example: a stored 1 sets BezahlteBelegeImportieren to true and the source to
				// FiBu when a Provisionen license exists, otherwise to Verkauf. A stored 3 always
				// yields true and Verkauf.
				byte val = value;
				switch (val)
				{
					case 0:
						this.BezahlteBelegeImportieren = false;
						if (Lizenzen.GetLicenseCount(LizenzTyp.Provisionen) <= 0)
						{
							this.abrechnungsquelle = Abrechnungsquelle.Verkauf;
						}
						else
						{
							this.abrechnungsquelle = ProvisionsgruppenModul.Abrechnungsquelle.FiBu;
						}
						break;
					case 1:
						this.BezahlteBelegeImportieren = true;
						if (Lizenzen.GetLicenseCount(LizenzTyp.Provisionen) <= 0)
						{
							this.abrechnungsquelle = Abrechnungsquelle.Verkauf;
						}
						else
						{
							this.abrechnungsquelle = ProvisionsgruppenModul.Abrechnungsquelle.FiBu;
						}
						break;
					case 2:
						this.BezahlteBelegeImportieren = false;
						this.abrechnungsquelle = Abrechnungsquelle.Verkauf;
						break;
					case 3:
						this.BezahlteBelegeImportieren = true;
						this.abrechnungsquelle = Abrechnungsquelle.Verkauf;
						break;
					// Any code outside 0 to 3 is treated like 0.
					default:
						this.BezahlteBelegeImportieren = false;
						if (Lizenzen.GetLicenseCount(LizenzTyp.Provisionen) <= 0)
						{
							this.abrechnungsquelle = Abrechnungsquelle.Verkauf;
						}
						else
						{
							this.abrechnungsquelle = ProvisionsgruppenModul.Abrechnungsquelle.FiBu;
						}
						break;
				}
			}

		}

		public ZahlungsArt EKZahlungsart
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

		public Zahlungsbedingung EKZahlungsbedingung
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

		public ZahlungsArt VKZahlungsart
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

		public Zahlungsbedingung VKZahlungsbedingung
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

		/// <summary>
		/// The getters of the four default cost centers and cost units are lazy. A cached object
		/// wins; otherwise a nonzero ID builds a Kostenstelle for the current user and caches it,
		/// and ID 0 yields null.
		/// </summary>
		public Kostenstelle DefaultKSTEK
		{
			get
			{
				if (this.defaultKSTEK != null) return this.defaultKSTEK;
				if (this.defaultKSTEKID != 0) return defaultKSTEK = new Kostenstelle(Benutzerverwaltung.User.Current, this.defaultKSTEKID);
				return null;
			}
			// Only the cached object is replaced and the ID field stays as loaded, but the getter
			// returns this object from now on, so Save writes the new value.
			set
			{
				defaultKSTEK = value;
			}
		}

		public Kostenstelle DefaultKSTVK
		{
			get
			{
				if (this.defaultKSTVK != null) return this.defaultKSTVK;
				if (this.defaultKSTVKID != 0) return defaultKSTVK = new Kostenstelle(Benutzerverwaltung.User.Current, this.defaultKSTVKID);
				return null;
			}
			set
			{
				defaultKSTVK = value;
			}
		}

		public Kostenstelle DefaultKTREK
		{
			get
			{
				if (this.defaultKTREK != null) return this.defaultKTREK;
				if (this.defaultKTREKID != 0) return defaultKTREK = new Kostenstelle(Benutzerverwaltung.User.Current, this.defaultKTREKID);
				return null;
			}
			set
			{
				this.defaultKTREK = value;
			}
		}

		public Kostenstelle DefaultKTRVK
		{
			get
			{
				if (this.defaultKTRVK != null) return this.defaultKTRVK;
				if (this.defaultKTRVKID != 0) return defaultKTRVK = new Kostenstelle(Benutzerverwaltung.User.Current, this.defaultKTRVKID);
				return null;
			}
			set
			{
				this.defaultKTRVK = value;
			}
		}

		/// <summary>
		/// liest die Provisionsberechnungsperiode aus, die eingreicht ist
		/// </summary>
		/// <returns>Provisionsberechnungsperiode</returns>
		public ProvisionBerechnungPeriode AktBerechnungPeriode
		{
			get
			{
				// Loads the period only once, when the ID is valid and nothing is cached yet.
				// Assigning through the setter keeps ID and object in step.
				if (DatensatzToolkit.IsValidID(aktPeriodeID) && aktBerechnungPeriode == null)
				{
					aktBerechnungPeriode = new ProvisionBerechnungPeriode(Benutzerverwaltung.User.Current, aktPeriodeID);
				}
				return aktBerechnungPeriode;
			}
			set
			{
				aktBerechnungPeriode = value;
				if (aktBerechnungPeriode != null)
				{
					aktPeriodeID = aktBerechnungPeriode.ID;
				}
				else
				{
					// A null period resets the ID to 0, which Save writes through NullsafeInt.
					aktPeriodeID = 0;
				}
			}
		}

		public WaWiVerbuchen.WaWiAuswertungsPeriode AktAuswertungsPeriode
		{
			get { return aktAuswertungsPeriode; }
			set { aktAuswertungsPeriode = value; }
		}
		public decimal KundenUntergrenzeB
		{
			get
			{
				return this.kundenUntergrenzeB;
			}
			set
			{
				this.kundenUntergrenzeB = value;
			}
		}
		public decimal KundenUntergrenzeA
		{
			get
			{
				return this.kundenUntergrenzeA;
			}
			set
			{
				this.kundenUntergrenzeA = value;
			}
		}
		public decimal LieferantenUntergrenzeB
		{
			get
			{
				return this.lieferantenUntergrenzeB;
			}
			set
			{
				this.lieferantenUntergrenzeB = value;
			}
		}
		public decimal LieferantenUntergrenzeA
		{
			get
			{
				return this.lieferantenUntergrenzeA;
			}
			set
			{
				this.lieferantenUntergrenzeA = value;
			}
		}
		public AuswertungsArt LieferantenAuswertungsArt
		{
			get
			{
				return this.lieferantenAuswertungsArt;
			}
			set
			{
				this.lieferantenAuswertungsArt = value;
			}
		}
		public AuswertungsArt KundenAuswertungsArt
		{
			get
			{
				return this.kundenAuswertungsArt;
			}
			set
			{
				this.kundenAuswertungsArt = value;
			}
		}

		public BerechnungsArt LieferantenBerechnungsArt
		{
			get
			{
				return this.lieferantenBerechnungsArt;
			}
			set
			{
				this.lieferantenBerechnungsArt = value;
			}
		}
		public BerechnungsArt KundenBerechnungsArt
		{
			get
			{
				return this.kundenBerechnungsArt;
			}
			set
			{
				this.kundenBerechnungsArt = value;
			}
		}

		#region Einrichtung aus der Datenbank holen

		/// <summary>
		/// Private, so instances come only from GetEinrichtung. The connection is taken from the
		/// given user before Load needs it.
		/// </summary>
		private WaWiEinrichtung(Benutzerverwaltung.User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			Load();
		}

		/// <summary>
		/// Keyed on ID, which is fixed at 1, matching the WHERE clause used by Load and Save.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "wawieinrichtung", "WaWiEinrichtungID", ID);
		}

		/// <summary>
		/// Replaces every setting with the database values. It also rebuilds the row locker and the
		/// print-settings table, so unsaved print settings are discarded.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx drConfig = dbConn.getResultReaderEx("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " * FROM wawieinrichtung WHERE WaWiEinrichtungID=1"))
			{
				// Without row 1 nothing is loaded and neither the locker nor the print table is
				// created.
				if (!drConfig.Read())
					throw new System.ApplicationException(Sprachtools.Translate("Der Datensatz der WaWiEinrichtung konnte nicht gefunden werden"));

				LagerplanungErstNachBelegabschluss = drConfig.GetBoolean("bLagerbewegungBeimAbschliessen");
				AbgeschlosseneBestellungenArchivieren = drConfig.GetBoolean("bBestellungenAutomatischArchivieren");

				RüstscheinErzeugen = drConfig.GetBoolean("bRuestscheinErzeugen");
				EinlagerungErzeugen = drConfig.GetBoolean("bEinlagerungErzeugen");

				DefaultStücklistenImportOptionen = (ExportType)drConfig.GetInt32("DefaultStuecklistenImportOptionen");
				DefaultStücklistenImportObjekte = drConfig.GetInt32("DefaultStuecklistenImportObjekte");

				BestellBestätigungsFrist = drConfig.GetInt32("BestellBestaetigungsFrist");
				LiefererinnerungVorFrist = drConfig.GetInt32("LiefererinnerungVorFrist");
				Einlagerungsfrist = drConfig.GetInt32("Einlagerungsfrist");
				PreisanfrageBestätigungsFrist = drConfig.GetInt32("PreisanfrageBestaetigungsFrist");
				Auftragsbestätigungsfrist = drConfig.GetInt32("Auftragsbestaetigungsfrist");
				Liefervorlaufzeit = drConfig.GetInt32("Liefervorlaufzeit");
				Lieferpufferzeit = drConfig.GetNullsafeInt("Lieferpufferzeit");
				
				// bProduktReservieren is read only for client versions above this threshold.
				// Otherwise produktReservieren keeps its current value, false on a fresh instance.
				if (Benutzerverwaltung.User.Current.ClientVersion > 2020900)
				{
					this.produktReservieren = drConfig.GetInt16("bProduktReservieren") == 1;
				}


				// Only the IDs are read here. The cached Kostenstelle objects are cleared below so
				// the lazy getters rebuild them from the new IDs.
				defaultKSTEKID = drConfig.GetNullsafeInt("defaultKSTIDEK");
				defaultKSTVKID = drConfig.GetNullsafeInt("defaultKSTIDVK");
				defaultKTREKID = drConfig.GetNullsafeInt("defaultKTRIDEK");
				defaultKTRVKID = drConfig.GetNullsafeInt("defaultKTRIDVK");
				defaultKSTEK = null;
				defaultKSTVK = null;
				defaultKTREK = null;
				defaultKTRVK = null;

				Angebotsfrist = drConfig.GetNullsafeInt("Angebotsfrist");
				Lieferfrist = drConfig.GetNullsafeInt("Lieferfrist");
				EKLieferfrist = drConfig.GetNullsafeInt("EKLieferfrist");
				Angebotswiedervorlagefrist = drConfig.GetNullsafeInt("Angebotswiedervorlagefrist");
				Preisanfragewiedervorlagefrist = drConfig.GetNullsafeInt("PreisanfrageWiedervorlageFrist");

				// Payment terms are reassigned for a valid ID and cleared when the column is
				// empty, so a reload drops a term removed in the meantime.
				EKZahlungsart = ZahlungsArt.GetByID(drConfig.GetInt32("eEKZahlungsart"));
				int zbID = drConfig.GetNullsafeInt("EKZahlungsbedingungID");
				if (DatensatzToolkit.IsValidID(zbID))
				{
					EKZahlungsbedingung = new Zahlungsbedingung(Benutzerverwaltung.User.Current, zbID);
				}
				else
				{
					EKZahlungsbedingung = null;
				}
				VKZahlungsart = ZahlungsArt.GetByID(drConfig.GetInt32("eVKZahlungsart"));
				zbID = drConfig.GetNullsafeInt("VKZahlungsbedingungID");
				if (DatensatzToolkit.IsValidID(zbID))
				{
					VKZahlungsbedingung = new Zahlungsbedingung(Benutzerverwaltung.User.Current, zbID);
				}
				else
				{
					VKZahlungsbedingung = null;
				}

				// Goes through the private property setter, which splits the byte into
				// BezahlteBelegeImportieren and the commission source.
				Vertreterabrechnung = drConfig.GetByte("bBezahlteBelegeImportieren");
				Abrechnungsablauf = ProvisionsgruppenModul.Abrechnungsablauf.GetByID(drConfig.GetInt32("eAbrechnungsablauf"));
				aktPeriodeID = drConfig.GetNullsafeInt("AktPeriodeID");
				// When the ID is not valid, aktAuswertungsPeriode keeps its current value and is
				// not cleared.
				int auswertungsPeriodeID = drConfig.GetNullsafeInt("WaWiAuswertungsPeriodeID");
				if (DatensatzToolkit.IsValidID(auswertungsPeriodeID))
				{
					aktAuswertungsPeriode = new WaWiVerbuchen.WaWiAuswertungsPeriode(this.user, auswertungsPeriodeID);
				}

				BelegeArchivierenAb = drConfig.GetInt32("BelegeArchivierenAb");
				AngebotePreisanfragenArchivierenAb = drConfig.GetInt32("AngebotePreisanfragenArchivierenAb");

				PositionsnummernSchrittweite = drConfig.GetInt32("PositionsnummernSchrittweite");

				LieferantenUntergrenzeA = drConfig.GetDecimal("LieferantenUntergrenzeA");
				LieferantenUntergrenzeB = drConfig.GetDecimal("LieferantenUntergrenzeB");
				KundenUntergrenzeA = drConfig.GetDecimal("KundenUntergrenzeA");
				KundenUntergrenzeB = drConfig.GetDecimal("KundenUntergrenzeB");
				KundenAuswertungsArt = (AuswertungsArt)drConfig.GetInt32("KundenAuswertungsArt");
				LieferantenAuswertungsArt = (AuswertungsArt)drConfig.GetInt32("LieferantenAuswertungsArt");
				KundenBerechnungsArt = (BerechnungsArt)drConfig.GetInt32("KundenBerechnungsArt");
				LieferantenBerechnungsArt = (BerechnungsArt)drConfig.GetInt32("LieferantenBerechnungsArt");
				KeinePreiseSpeichernEK = drConfig.GetBoolean("bKeinePreiseSpeichernEK");
				KeinePreiseSpeichernVK = drConfig.GetBoolean("bKeinePreiseSpeichernVK");

				this.RohstoffAufschlägeAusweisen = RohstoffAufschlägeAusweisen.GetByID(drConfig.GetInt32("eRohstoffAufschlaegeAusweisen"));

				this.NurAbgeschlosseneBelegeÜberführbar = drConfig.GetBoolean("bNurAbgeschlosseneBelegeUeberfuehrbar");

				this.gewichtseinheitID = drConfig.GetInt32("GewichtsEinheitID");

                this.belegeInKontakteArchivieren = drConfig.GetInt32("BelegeInKontakteArchivieren");

                // Only a flag is stored. When it is set, the repair storage place becomes
                // LagerManager's default repair place, and when it is clear the place is null.
                this.reparaturLagerplatz = drConfig.GetBoolean("bReparaturlager")
                    ? LagerManager.GetReparaturLagerDefaultPlatz()
                    : null;
			}

			rowVersionInfo = CreateRowVersionInfo();
			// Loads all print-settings rows keyed by DruckAnsichtsOptionenID. Get and
			// SetBelegtypDruckparameter work on this copy until Save pushes it.
			dtBelegDruckeinstellungen = new ZephirDataTable(dbConn, "belegdruckeinstellungen", "SELECT * FROM belegdruckeinstellungen", (ColumnDescriptor[])null, new string[] { "DruckAnsichtsOptionenID" });
		}

		/// <summary>
		/// Archiviert alle Belege der übergebenen Belegtypen im angegebenen Zeitraum.
		/// </summary>
		/// <returns>Anzahl der als archiviert markierten Belege</returns>
		public int ArchiviereBeleg(ArrayList belegTypen, bool archiv, ZephirDate von, ZephirDate bis)
		{
			// Falls back to the current user's connection if none is set. The reading queries
			// below always use the current user's connection, and the transaction and updates use
			// dbConn.
			if (dbConn == null)
			{
				this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			}
			// An empty type list archives nothing and returns 0.
			if (belegTypen.Count > 0)
			{
				IList belegeID_List = new ArrayList();
				IList basisartikelID_List = new ArrayList();
				// Each query text ends with an open WHERE clause, so the filter fragments built
				// below are appended to it with "and".
				string selectbelegID = @"
					select distinct(p.belegID) as belegeID,bArchiv,bVorgangabgeschlossen
					from EinkaufBeleg p, EinkaufArtikelpositionen e,BestellungArtikelPositionen b
					where e.BelegID=p.BelegID and e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID 
					and p.bArchiv=0 ";

				// Collects only base articles of type EinmalArtikel that appear in non-archived
				// purchase documents, reached through their positions and variants. These are
				// deleted before archiving.
				string selectBasisartikelID = @"select distinct(ba.BasisartikelID),b.bArchiv,b.bVorgangabgeschlossen from EinkaufBeleg b "
											  + "JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID "
											  + "JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID "
											  + "JOIN Varianten v on v.VariantenID = bap.ArtikelID "
											  + "JOIN Basisartikel ba on ba.BasisartikelID = v.BasisartikelID "
											  + "where ba.eArtikelTyp =" + (int)ArtikelTyp.EinmalArtikel
											  + " and b.bArchiv=0 ";

				string archivStatus = archiv ? "1" : "0";
				string updateEinkaufBelegArchiviert = "update Einkaufbeleg set bArchiv = " + archivStatus + " where 1=1 ";
				string sql_where_not_abgeschlossenUnd1A = " and curdate()>dateFaellig ";
				string sql_where_abgeschlossen = " and bVorgangabgeschlossen=1 ";


				bool notabgeschlossen = false;
				bool abgeschlossen = false;
				// Offers and price requests are filtered by curdate()>dateFaellig, while all other
				// types are filtered by bVorgangabgeschlossen=1. Each type's integer value goes
				// into the IN list of its group.
				if (belegTypen.Count != 0)
				{
					sql_where_not_abgeschlossenUnd1A += "and BelegTyp in(";
					sql_where_abgeschlossen += "and BelegTyp in(";

					foreach (BelegTyp typ in belegTypen)
					{
						string belegtypString = ((int)typ) + ",";
						if (typ == BelegTyp.Angebot || typ == BelegTyp.Preisanfrage)
						{
							// eigentlich immer abgeschlossen, aus Sicherheit aber überprüfen
							sql_where_not_abgeschlossenUnd1A += belegtypString;
							notabgeschlossen = true;
						}
						else
						{
							sql_where_abgeschlossen += belegtypString;
							abgeschlossen = true;
						}
					}
					// Removes the trailing comma before closing the list. Example: "in(3,7,"
					// becomes "in(3,7" and then "in(3,7)". A group with no types ends as "in()",
					// but its flag stays false, so that clause is never executed.
					sql_where_not_abgeschlossenUnd1A = sql_where_not_abgeschlossenUnd1A.TrimEnd(',');
					sql_where_abgeschlossen = sql_where_abgeschlossen.TrimEnd(',');
					sql_where_not_abgeschlossenUnd1A += ")";
					sql_where_abgeschlossen += ")";
				}

				// Both bounds apply to dateAusgang and are inclusive, and a null bound leaves that
				// side open. AlteBelegeArchivieren passes only an upper bound.
				if (von != null)
				{
					string zeitraumString = " and dateAusgang >= '" + DB_Connection.DateTimeToDBString(von.Date) + "'";
					sql_where_not_abgeschlossenUnd1A += zeitraumString;
					sql_where_abgeschlossen += zeitraumString;
				}

				if (bis != null)
				{
					string zeitraumString = " and dateAusgang <= '" + DB_Connection.DateTimeToDBString(bis.Date) + "'";
					sql_where_not_abgeschlossenUnd1A += zeitraumString;
					sql_where_abgeschlossen += zeitraumString;
				}
				// The IDs are gathered before the transaction starts, so they reflect the rows as
				// they were at that point. Both lists may contain the same ID more than once when
				// both groups run.
				if (notabgeschlossen)
				{
					using (
						IDataReaderEx drInfoExport =
							Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectbelegID + sql_where_not_abgeschlossenUnd1A))
					{
						while (drInfoExport.Read())
						{
							belegeID_List.Add(drInfoExport.GetInt32("belegeID"));
						}
					}

					using (
						IDataReaderEx drInfoExport =
							Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectBasisartikelID +
			                                                                                      sql_where_not_abgeschlossenUnd1A))
					{
						while (drInfoExport.Read())
						{
							basisartikelID_List.Add(drInfoExport.GetInt32("BasisartikelID"));
						}
					}
				}
				if (abgeschlossen)
				{
					using (
						IDataReaderEx drInfoExport =
							Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectbelegID + sql_where_abgeschlossen))
					{
						while (drInfoExport.Read())
						{
							belegeID_List.Add(drInfoExport.GetInt32("belegeID"));
						}
					}

					using (
						IDataReaderEx drInfoExport =
							Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectBasisartikelID +
			                                                                                      sql_where_abgeschlossen))
					{
						while (drInfoExport.Read())
						{
							basisartikelID_List.Add(drInfoExport.GetInt32("BasisartikelID"));
						}
					}
				}
				// Deletions and archive updates share one transaction. Any exception rolls all of
				// it back and is rethrown as a translated ApplicationException that wraps the
				// original.
				try
				{
					dbConn.BeginTransaction();

					EinmalkundenUndLieferantenLöschen(belegeID_List);
					EinmalartikelLöschen(basisartikelID_List);

					// Sums what nonquery returns for each executed update. When both groups run,
					// the result is the total of the two.
					int nfCount = 0;
					if (notabgeschlossen)
					{
						nfCount += dbConn.nonquery(updateEinkaufBelegArchiviert + sql_where_not_abgeschlossenUnd1A);
					}

					if (abgeschlossen)
					{
						nfCount += dbConn.nonquery(updateEinkaufBelegArchiviert + sql_where_abgeschlossen);
					}
					dbConn.Commit();
					return nfCount;
				}
				catch (Exception ex)
				{
					dbConn.Rollback();
					throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Archivieren der Belege aufgetreten!"), ex);
				}
			}
			return 0;
		}

		private void EinmalkundenUndLieferantenLöschen(IList list)
		{
			try
			{
				if (list.Count != 0)
				{
					foreach (var belegID in list)
					{
						string rawGeschaeftsPartnerID =
							Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(@"select e.GeschaeftspartnerID from einkaufbeleg e 
																		join Kunden k on e.GeschaeftspartnerID = k.KundenID 
																		where BelegID=" + belegID + " and k.eStatus =" +
						                                                            (int)GeschäftspartnerStatus.Einmal);
					}
				}
			}
			catch (System.ApplicationException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// An ApplicationException from one delete is swallowed and the loop continues. Other
		/// exception types propagate and roll back the surrounding archive transaction.
		/// </summary>
		private void EinmalartikelLöschen(IList liste)
		{
			foreach (int basisID in liste)
			{
				try
				{
					BasisArtikel.Delete(basisID);
				}
				catch (System.ApplicationException)
				{
                }
			}
		}

		#endregion

		#region ILockableDatensatz Member

		public bool IsNew
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Always 1: this record is a single fixed row, and Delete is refused.
		/// </summary>
		public int ID
		{
			get
			{
				return 1;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool Deleted
		{
			get
			{
				return false;
			}
        }
		/// <summary>
		/// Writes every setting to row 1 in one transaction. The Kostenstelle properties are read
		/// through their lazy getters here, the payment conditions are turned into IDs, and the
		/// commission settings are re-encoded into one byte by Vertreterabrechnung.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.UpdateValues("WaWiEinrichtung", "WaWiEinrichtungID=1",
					new Parameter("bLagerbewegungBeimAbschliessen", this.LagerplanungErstNachBelegabschluss),
					new Parameter("bBestellungenAutomatischArchivieren", this.AbgeschlosseneBestellungenArchivieren),

					new Parameter("BestellBestaetigungsFrist", this.BestellBestätigungsFrist),
					new Parameter("LiefererinnerungVorFrist", this.LiefererinnerungVorFrist),
					new Parameter("PreisanfrageBestaetigungsFrist", this.PreisanfrageBestätigungsFrist),
					new Parameter("Auftragsbestaetigungsfrist", this.Auftragsbestätigungsfrist),
					new Parameter("Einlagerungsfrist", this.Einlagerungsfrist),
					new Parameter("Angebotsfrist", this.Angebotsfrist),
					new Parameter("Lieferfrist", this.Lieferfrist),
					new Parameter("EKLieferfrist", this.EKLieferfrist),
					new Parameter("Angebotswiedervorlagefrist", this.Angebotswiedervorlagefrist),
					new Parameter("PreisanfrageWiedervorlageFrist", this.Preisanfragewiedervorlagefrist),
					new Parameter("Liefervorlaufzeit", this.Liefervorlaufzeit),
					new Parameter("Lieferpufferzeit", this.Lieferpufferzeit),

					new Parameter("DefaultStuecklistenImportOptionen", this.DefaultStücklistenImportOptionen),
					new Parameter("DefaultStuecklistenImportObjekte", this.DefaultStücklistenImportObjekte),

					new Parameter("bRuestscheinErzeugen", this.RüstscheinErzeugen),
					new Parameter("bEinlagerungErzeugen", this.EinlagerungErzeugen),

					new Parameter("defaultKSTIDEK", this.DefaultKSTEK),
					new Parameter("defaultKSTIDVK", this.DefaultKSTVK),
					new Parameter("defaultKTRIDEK", this.DefaultKTREK),
					new Parameter("defaultKTRIDVK", this.DefaultKTRVK),

					new Parameter("eEKZahlungsart", this.EKZahlungsart),
					new Parameter("EKZahlungsbedingungID", DatensatzToolkit.GetNullSafeID(this.EKZahlungsbedingung)),
					new Parameter("eVKZahlungsart", this.VKZahlungsart),
					new Parameter("VKZahlungsbedingungID", DatensatzToolkit.GetNullSafeID(this.VKZahlungsbedingung)),
					new Parameter("bBezahlteBelegeImportieren", this.Vertreterabrechnung),
					new Parameter("eAbrechnungsablauf", this.Abrechnungsablauf),
					new Parameter("AktPeriodeID", DatabaseLibrary.DB_Connection.NullsafeInt(this.aktPeriodeID)),
					new Parameter("BelegeArchivierenAb", this.BelegeArchivierenAb),
					new Parameter("AngebotePreisanfragenArchivierenAb", this.AngebotePreisanfragenArchivierenAb),
					new Parameter("WaWiAuswertungsPeriodeID", this.aktAuswertungsPeriode == null ? null
												: (object)this.aktAuswertungsPeriode.ID),
					new Parameter("PositionsnummernSchrittweite", PositionsnummernSchrittweite),
					new Parameter("bProduktReservieren", this.produktReservieren ? 1 : 0),
					new Parameter("LieferantenUntergrenzeA", this.LieferantenUntergrenzeA),
					new Parameter("LieferantenUntergrenzeB", this.LieferantenUntergrenzeB),
					new Parameter("KundenUntergrenzeA", this.KundenUntergrenzeA),
					new Parameter("KundenUntergrenzeB", this.KundenUntergrenzeB),
					new Parameter("KundenAuswertungsArt", this.KundenAuswertungsArt),
					new Parameter("LieferantenAuswertungsArt", this.LieferantenAuswertungsArt),
					new Parameter("KundenBerechnungsArt", this.KundenBerechnungsArt),
					new Parameter("LieferantenBerechnungsArt", this.LieferantenBerechnungsArt),
					new Parameter("bKeinePreiseSpeichernVK", this.keinePreiseSpeichernVK),
					new Parameter("bKeinePreiseSpeichernEK", this.KeinePreiseSpeichernEK),
					new Parameter("eRohstoffAufschlaegeAusweisen", this.RohstoffAufschlägeAusweisen),

					new Parameter("bNurAbgeschlosseneBelegeUeberfuehrbar", this.NurAbgeschlosseneBelegeÜberführbar),
					new Parameter("GewichtsEinheitID", this.GewichtseinheitID),
                    new Parameter("BelegeInKontakteArchivieren", this.belegeInKontakteArchivieren), 
                    new Parameter("bReparaturlager",this.reparaturLagerplatz != null));

				// Pushes added or changed print-settings rows inside the same transaction as the
				// main row.
				dtBelegDruckeinstellungen.Update(false);
				// Updates the row version through the locker, inside the transaction, so it is
				// committed or rolled back together with the data.
				rowVersionInfo.Modify();

				dbConn.Commit();

				modified = false;
				// Only after a successful commit does this instance become the shared one returned
				// by GetEinrichtung.
				einrichtung = this;
			}
			catch (System.Exception ex)
			{
				// Undoes the whole transaction and rethrows; modified stays true and the shared
				// instance is not changed.
				dbConn.Rollback();

				throw ex;
			}
		}

		public void Delete()
		{
			throw new ZephirIllegalOperationException();
		}

		/// <summary>
		/// Clears only the modified flag. Field values are not restored; Reload or QueryEditmode
		/// rereads them.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		internal void Reload()
		{
			Load();
		}

		#endregion

		#region ILockableDatensatz Member

		/// <summary>
		/// When the lock is granted, all settings are reloaded so editing starts from the stored
		/// state. If another user holds the lock, a translated ApplicationException naming that
		/// user is thrown instead.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				var edidmode = rowVersionInfo.QueryEditmode();

				if(edidmode)
				{
					Load();
				}

				return edidmode;
			}
			catch (EditmodeFailedException ex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		#endregion

		/// <summary>
		/// Runs two passes that archive documents with dateAusgang up to a cutoff computed from the
		/// database server date. A month setting of 0 or less skips its pass, and the return value
		/// is the sum of both passes.
		/// </summary>
		public int AlteBelegeArchivieren()
		{
			int nFcount = 0;
			if (this.AngebotePreisanfragenArchivierenAb > 0)
			{
				DateTime aktuellesDatum = dbConn.GetDate();
				// Example: with AngebotePreisanfragenArchivierenAb = 6, the cutoff is the server
				// date minus six months, and offers and price requests past their due date are
				// archived up to it.
				ZephirDate altesDatum = new ZephirDate(aktuellesDatum.AddMonths(-this.AngebotePreisanfragenArchivierenAb));
				nFcount += ArchiviereBeleg(new ArrayList() { BelegTyp.Angebot, BelegTyp.Preisanfrage }, true, null, altesDatum);
			}
			if (this.BelegeArchivierenAb > 0)
			{
				ArrayList alleBelegTypen = new ArrayList();

				// Takes every BelegTyp value except offers and price requests, so those are
				// handled only by the first pass with its own month setting.
				foreach (BelegTyp typ in System.Enum.GetValues(typeof(BelegTyp)))
				{
					alleBelegTypen.Add(typ);
				}
				alleBelegTypen.Remove(BelegTyp.Angebot);
				alleBelegTypen.Remove(BelegTyp.Preisanfrage);
				ZephirDate altesDatum = new ZephirDate(dbConn.GetDate().AddMonths(-this.BelegeArchivierenAb));
				nFcount += ArchiviereBeleg(alleBelegTypen, true, null, altesDatum);
			}
			return nFcount;
		}

		/// <summary>
		/// legt fest, ob die reservierten Produkte reserviert werden
		/// </summary>
		public bool ProduktReservieren
		{
			get
			{
				return this.produktReservieren;
			}
			set
			{
				this.produktReservieren = value;
			}
		}

		public bool KeinePreiseSpeichernEK
		{
			get
			{
				return this.keinePreiseSpeichernEK;
			}
			set
			{
				this.keinePreiseSpeichernEK = value;
			}
		}

		/// <summary>
		/// Writes the purchasing flag straight to every supplier in kunden, at once and outside
		/// Save, using the value currently held in memory.
		/// </summary>
		public void PreiseSpeichernEkFlagÜbernehmen()
		{
			dbConn.nonquery("update kunden set bKeinePreiseSpeichern=? where eTyp=?", new Parameter("bKeinePreiseSpeichern", this.KeinePreiseSpeichernEK), new Parameter("eTyp", GeschäftspartnerTyp.Lieferant));
		}

		public void PreiseSpeichernVkFlagÜbernehmen()
		{
			// Same as the purchasing variant, but applies the sales flag to every record of type
			// Kunde.
			dbConn.nonquery("update kunden set bKeinePreiseSpeichern=? where eTyp=?", new Parameter("bKeinePreiseSpeichern", this.KeinePreiseSpeichernVK), new Parameter("eTyp", GeschäftspartnerTyp.Kunde));
		}
		public bool KeinePreiseSpeichernVK
		{
			get
			{
				return this.keinePreiseSpeichernVK;
			}
			set
			{
				this.keinePreiseSpeichernVK = value;
			}
		}

		public int BelegeInKonatkteArchivieren
		{
			get { return belegeInKontakteArchivieren; }
			set { belegeInKontakteArchivieren = value; }
		}

        private LagerPlatz reparaturLagerplatz;

        /// <summary>
        /// The setter is internal and rejects a place whose storage or storage area is locked,
        /// while null clears the place. Save stores only whether a place is set, so Load returns
        /// LagerManager's default place, not necessarily this one.
        /// </summary>
        public LagerPlatz ReparaturLager
        {
            internal set
            {
                if (value != null)
                {
                    if (value.Lager.Lagersperre || value.LagerBereichSperre)
                    {
                        throw new ArgumentException(Sprachtools.Translate("Das Lager bzw. der Lagerbereich ist gesperrt und kann somit nicht verwendet werden."));
                    }
                }
                this.reparaturLagerplatz = value;
            }
            get { return reparaturLagerplatz; }
        }
        private ZephirDataTable dtBelegDruckeinstellungen;
		#region Belegdruckparameter

		/// <summary>
		/// Locate moves the table's current row to the entry for this type. Without a match, a
		/// default BelegtypDruckparameter is returned unchanged.
		/// </summary>
		public BelegtypDruckparameter GetBelegtypDruckparameter(BelegTyp typ)
		{
			BelegtypDruckparameter p = new BelegtypDruckparameter();
			
			if(dtBelegDruckeinstellungen.Locate("BelegTyp", ((int)typ).ToString()))
			{
				p.BelegfussRtf = dtBelegDruckeinstellungen.GetString("Belegfuss");
				p.BelegDruckeinstellungen = (BelegDruckeinstellungen)dtBelegDruckeinstellungen.GetInt32("DruckParameter");
				p.ArtikelDruckAnsichtVorbeleg = (ArtikelDruckAnsicht)dtBelegDruckeinstellungen.GetInt32("ArtikelDruckAnsichtVorbeleg");
				p.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)dtBelegDruckeinstellungen.GetInt32("ArtikelDruckAnsicht");
				// Belegdruckbezeichnung is read only when the loaded table contains that column.
				if(dtBelegDruckeinstellungen.HasField("Belegdruckbezeichnung"))
				{
					p.Belegdruckbezeichnung = dtBelegDruckeinstellungen.GetString("Belegdruckbezeichnung");
				}
			}
			return p;
		}

		/// <summary>
		/// Adds a row for the type if none exists, then writes all fields through the table
		/// indexer. Changes stay in memory until Save calls Update, and a Load before that discards
		/// them.
		/// </summary>
		public void SetBelegtypDruckparameter(BelegTyp typ, BelegtypDruckparameter parms)
		{
			if(!dtBelegDruckeinstellungen.Locate("BelegTyp", ((int)typ).ToString()))
			{
				ZephirDataRow dr = dtBelegDruckeinstellungen.AddDataRow();
				dr["BelegTyp"] = (int)typ;
			}
			dtBelegDruckeinstellungen["ArtikelDruckAnsichtVorbeleg"] = (int)parms.ArtikelDruckAnsichtVorbeleg;
			dtBelegDruckeinstellungen["ArtikelDruckAnsicht"] = (int)parms.ArtikelDruckAnsicht;
			dtBelegDruckeinstellungen["Belegdruckbezeichnung"] = parms.Belegdruckbezeichnung;
			dtBelegDruckeinstellungen["DruckParameter"] = (int)parms.BelegDruckeinstellungen;
			dtBelegDruckeinstellungen["Belegfuss"] = parms.BelegfussRtf;
		}

		#endregion
        /// <summary>
        /// Creates the instance for the given user only on first call. Later calls return the same
        /// instance regardless of user, until Save replaces it.
        /// </summary>
        private static WaWiEinrichtung GetEinrichtung(User user)
        {
            if (einrichtung == null)
            {
                einrichtung = new WaWiEinrichtung(user);
            }
            return einrichtung;
        }
        public static WaWiEinrichtung GetEinrichtung()
        {
            return GetEinrichtung(User.Current);
        }

	}
}
