using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PPS.Organisationseinheiten;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Werkzeug;


namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Der Arbeitsgang ist die Grundeinheit jeglicher Planung. Dieser definiert welche Komponenten bearbeitet bzw. geplant und abgerechnet werden.
	/// </summary>
	[Serializable()]
	public class Arbeitsgang : ILockableDatensatz, IDatensatz, IDatabaseRow, ITechnologiePositionInterface, IPPSKostenobjekt
	{
		public DurchführungenArt DurchführungenArt
		{
			get { return durchführungenArt; }
			set
			{
				if(durchführungenArt == value) return;
				durchführungenArt = value;
				modified = true;
			}
		}

		/// <summary>
		/// PropertyHistory Status
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry statusHistory;
		/// <summary>
		/// Name der OM-Eigenschaft status
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_STATUS = "Freigeschaltet";
		/// <summary>
		/// Inhalt der OM-Eigenschaft status wenn true
		/// </summary>
		[NonSerialized()]
		public const string STATUS_TRUE = "freigeschaltet";
		/// <summary>
		/// Inhalt der OM-Eigenschaft status wenn false
		/// </summary>
		[NonSerialized()]
		public const string STATUS_FALSE = "gesperrt";

		/// <summary>
		/// Inhalt der OM-Eigenschaft status wenn true
		/// </summary>
		[NonSerialized()]
		public const string FIXIERT_TRUE = "ja";
		/// <summary>
		/// Inhalt der OM-Eigenschaft status wenn false
		/// </summary>
		[NonSerialized()]
		public const string FIXIERT_FALSE = "nein";

		/// <summary>
		/// Historientext für einen neu angelegten Arbeitsgang
		/// </summary>
		[NonSerialized()]
		public const string ANGELEGT_MESSAGE = "Arbeitsgang angelegt";
		/// <summary>
		/// Historientext für einen geänderten Arbeitsgang
		/// </summary>
		[NonSerialized()]
		public const string GEÄNDERT_MESSAGE = "Arbeitsgang geändert";

		/// <summary>
		/// PropertyHistory Ist im Lager vorrätig
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry canFremdHistory;
		/// <summary>
		/// PropertyHistory PE
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry canEigenHistory;
		/// <summary>
		/// PropertyHistory Splitbar
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry canSplitHistory;
		/// <summary>
		/// Inhalt der OM-Eigenschaft canEigen,can fremd und can split wenn true
		/// </summary>
		[NonSerialized()]
		public const string CAN_TRUE = "möglich";
		/// <summary>
		/// Inhalt der OM-Eigenschaft canEigen,can fremd und can split wenn false
		/// </summary>
		[NonSerialized()]
		public const string CAN_FALSE = "nicht möglich";
		/// <summary>
		/// Name der OM-Eigenschaft can Eigen
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_CANEIGEN = "Eigenleistung möglich";
		/// <summary>
		/// Name der OM-Eigenschaft can Fremd
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_CANFREMD = "Fremdleistung möglich";
		/// <summary>
		/// Name der OM-Eigenschaft can Split
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_CANSPLIT = "Arbeitsgang teilbar";

		/// <summary>
		/// PropertyHistory bezeichnung
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry bezeichnungHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Bezeichnung
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_BEZEICHNUNG = "Bezeichnung";

		/// <summary>
		/// PropertyHistory beschreibung
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry beschreibungHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Beschreibung
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_BESCHREIBUNG = "Beschreibung";

		/// <summary>
		/// PropertyHistory nummer
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry nummerHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Nummer
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_NUMMER = "Nummer";

		/// <summary>
		/// PropertyHistory arbeitsganggruppe
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry arbeitsganggruppeHistory;
		/// <summary>
		/// Name der OM-Eigenschaft arbeitsganggruppe
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_ARBEITSGANGGRUPPE = "Arbeitsganggruppe";

		/// <summary>
		/// PropertyHistory Nachfolger
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry nachfolgerHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Folgearbeitsgang
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_FOLGEARBEITSGANG = "Folgearbeitsgang";
		/// <summary>
		/// PropertyHistory FolgeMenge
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry mengeHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Folgearbeitsgangmenge
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_FOLGEARBEITSGANGMENGE = "Folgearbeitsgangmenge";
		/// <summary>
		/// PropertyHistory FolgeMenge fix
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry mengeFixHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Folgearbeitsgangmenge fix
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_FOLGEARBEITSGANGFIX = "Folgearbeitsgangmenge fixiert";

		/// <summary>
		/// PropertyHistory EinheitKategorie
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry einheitKategorieHistory;
		/// <summary>
		/// Name der OM-Eigenschaft Einheitkategorie
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_EINHEITKATEGORIE = "Kategorie";

		/// <summary>
		/// OM-Eigenschaft Einheit Kategorie
		/// </summary>
		[NonSerialized()]
		private int einheitKategorie;

		/// <summary>
		/// PropertyHistory Fertigungskonzept
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry fertigungskonzeptHistory;

		/// <summary>
		/// PropertyHistory untertyp
		/// </summary>
		[NonSerialized()]
		private PropertyHistoryEntry untertypHistory;
		/// <summary>
		/// Name der OM-Eigenschaft untertyp
		/// </summary>
		[NonSerialized()]
		public const string PROPERTYNAME_UNTERTYP = "Untertyp";

		/// <summary>
		/// OM-Eigenschaft istNeu
		/// </summary>
		[NonSerialized()]
		private bool isNew;
		/// <summary>
		/// OM-Eigenschaft modified
		/// </summary>
		[NonSerialized()]
		private bool modified;
		/// <summary>
		/// OM-Eigenschaft arbeitsgangId. Diese Id ist ein Pseudo Primärschlüssel und identifiziert diesen AG eindeutig.
		/// </summary>
		private int arbeitsgangId;
		/// <summary>
		/// OM-Eigenschaft bezeichnung
		/// </summary>
		private string bezeichnung;
		/// <summary>
		/// OM-Eigenschaft beschreibung im RichTextFormat
		/// </summary>
		[NonSerialized()]
		private string beschreibungRTF;
		/// <summary>
		/// Konstante die angibt das ein Datensatz gespeichert wurde
		/// </summary>
		public const int GESPEICHERT = 0x1;
		/// <summary>
		/// Konstante die angibt dass es keine Technische Angebotsunterlage zum speichern gab
		/// </summary>
		public const int KEINETA = 0x2;
		/// <summary>
		/// Konstante die angibt dass es keine Technische Spezifikation zum speichern gab
		/// </summary>
		public const int KEINETS = 0x4;
		/// <summary>
		/// Konstante die angibt dass es keine Ressourcen zum speichern gab
		/// </summary>
		public const int KEINERESSOURCEN = 0x40;
		/// <summary>
		/// Konstante die angibt dass es keine Eitenangaben zum speichern gab
		/// </summary>
		public const int KEINEZEITEN = 0x80;
		/// <summary>
		/// Konstante die angibt dass es keine Technische Spezifikation Machinenzeit zum speichern gab
		/// </summary>
		public const int KEINETSMASCHINE = 0x8;
		/// <summary>
		/// Konstante die angibt dass es keine Technische Angebotsunterlage Arbeitskraftzeit zum speichern gab
		/// </summary>
		public const int KEINETAARBEITSKRAFT = 0x10;
		/// <summary>
		/// Konstante die angibt dass es keine Technische Spezifikation Arbeitskraftzeit zum speichern gab
		/// </summary>
		public const int KEINETSARBEITSKRAFT = 0x20;

		/// <summary>
		/// OM-Eigenschaft arbeitsgangnummer
		/// </summary>
		[NonSerialized()]
		private string agnummer;
		/// <summary>
		/// OM-Eigenschaft wert zur Datenbankverbindung.
		/// </summary>
		[NonSerialized()]
		private DB_Connection dbconn = null;
		/// <summary>
		/// OM-Eigenschaft eigenleistung
		/// </summary>
		private Eigenleistung eigen;
		/// <summary>
		/// OM-Eigenschaft FremdleistungArtikel
		/// </summary>
		private int fremdleistungArtikelID;
		/// <summary>
		/// OM-Eigenschaft FremdleistungArtikel
		/// </summary>
		[NonSerialized()]
		private WaWi.Artikel.Artikelstamm.Artikel fremdleistungArtikel;
		/// <summary>
		/// OM-Eigenschaft werkbereichID
		/// </summary>
		[NonSerialized()]
		private int werkbereichID;
		/// <summary>
		/// OM-Eigenschaft untertypID
		/// </summary>
		[NonSerialized()]
		private int untertypID;
		/// <summary>
		/// OM-Eigenschaft werkbereich
		/// </summary>
		[NonSerialized()]
		private PPS.Organisationseinheiten.Werkbereich werkbereich;
		/// <summary>
		/// OM-Eigenschaft untertyp
		/// </summary>
		[NonSerialized()]
		private Struktur untertyp;
		/// <summary>
		/// OM-Eigenschaft status
		/// </summary>
		[NonSerialized()]
		private bool status;
		/// <summary>
		/// OM-Eigenschaft restriktiveBDE
		/// </summary>
		[NonSerialized()]
		private bool restriktiveBDE;
		/// <summary>
		/// OM-Eigenschaft Referenzdaten
		/// </summary>
		[NonSerialized()]
		private string referenzDaten;
		/// <summary>
		/// OM-Eigenschaft canFremd
		/// </summary>
		private bool canFremd;
		/// <summary>
		/// OM-Eigenschaft canEigen
		/// </summary>
		private bool canEigen;
		/// <summary>
		/// OM-Eigenschaft canSplit
		/// </summary>
		private bool canSplit;
		/// <summary>
		/// OM-Eigenschaft werte aus Stamm? 
		/// </summary>
		private bool werteAusStamm;
		/// <summary>
		/// Die zu bearbeitende bzw. bearbeitete Menge
		/// </summary>
		private WertEinheit bearbeitungsmenge;
		/// <summary>
		/// Prüft die Version des Datensatzes.
		/// </summary>
		[NonSerialized()]
		private DataRowLocker rowLocker;
		/// <summary>
		/// Berechnete Kosten die aktuell in Arbeitsgang enthalten sind.
		/// </summary>
		[NonSerialized()]
		private Kostenobjekt kostenobjekt = null;
		/// <summary>
		/// Laufende Nummer Objekt
		/// </summary>
		[NonSerialized()]
		private LaufnummerAlpha lfdnr = null;
		/// <summary>
		/// OM-Eigenschaft Kopienummer
		/// </summary>
		[NonSerialized()]
		private int kopieNummer;
		/// <summary>
		/// OM-Eigenschaft ArbeitsgangHash
		/// </summary>
		[NonSerialized()]
		private string agHash;
		
		#region Mehrsprachentext
		/// <summary>
		/// OM-Eigenschaft langtext
		/// </summary>
		[NonSerialized()]
		private WindowsControlLibrary.SpecialControls.MehrsprachenText langtext =null;
		/// <summary>
		/// OM-Eigenschaft langtextID
		/// </summary>
		[NonSerialized()]
		private int langtextID;

		#endregion
		/// <summary>
		/// OM-Eigenschaft festeKosten
		/// </summary>
		private decimal fixeKosten;
		/// <summary>
		/// OM-Eigenschaft überführungsflag
		/// </summary>
		private int überführungsFlag;
		/// <summary>
		/// OM-Eigenschaft Beistellwert
		/// </summary>
		private decimal beistellwert;
		private List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt> beistellartikel;
		private List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt> zulöschendeBeistellungen;
		/// <summary>
		/// OM-Eigenschaft lbsBerechnen
		/// </summary>
		private bool lbsBerechnen;
		/// <summary>
		/// OM-Eigenschaft lbsInPreisanfrage
		/// </summary>
		private bool lbsInPreisanfrage;
		
		public decimal FixeKosten
		{
			get { return fixeKosten; }
			set { fixeKosten = value; }
		}
		/// <summary>
		/// Der EP des Artikels
		/// </summary>
		public decimal Beistellwert
		{
			get { return beistellwert; }
			set { beistellwert = value; }
		}
		public bool LBSBerechnen
		{
			get { return lbsBerechnen; }
			set { lbsBerechnen = value; }
		}

		public bool LBSinPreisanfrage
		{
			get { return lbsInPreisanfrage; }
			set { lbsInPreisanfrage = value; }
		}
		public List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt> zuLöschendeBeistellungen
		{
			get
			{
				return zulöschendeBeistellungen;
			}
			set
			{
				zulöschendeBeistellungen = value;
			}
		}
		/// <summary>
		/// OM- Methode Property Kopienumer
		/// </summary>
		public int Kopienummer
		{
			get { return kopieNummer; }
		}
		/// <summary>
		/// Artikel der als Fremdleistung verwendet wird.
		/// </summary>
		public WaWi.Artikel.Artikelstamm.Artikel FremdleistungArtikel
		{
			get
			{
				// The article is loaded lazily from its ID and then cached. The setter keeps the
				// ID in sync, with null giving 0.
				if(fremdleistungArtikel == null && fremdleistungArtikelID != 0)
					fremdleistungArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(fremdleistungArtikelID);
				return fremdleistungArtikel;
			}
			set
			{
				fremdleistungArtikel = value;
				fremdleistungArtikelID = (fremdleistungArtikel == null ? 0 : fremdleistungArtikel.ID);
			}
		}
		/// <summary>
		/// OM-Methode PropertyWerkbereichID
		/// </summary>
		public int WerkbereichID
		{
			get { return werkbereichID; }
			set { werkbereichID = value; }
		}
		/// <summary>
		/// OM-Methode PropertyWerkbereich
		/// </summary>
		public PPS.Organisationseinheiten.Werkbereich Werkbereich
		{
			get
			{
				// An ID of 0 means no area. The setter only replaces the cached object and does
				// not change the ID.
				if(werkbereichID == 0)
					return null;
				if(werkbereich == null)
					werkbereich = PPS.Organisationseinheiten.Werkbereich.GetWerkbereich(werkbereichID);
				return werkbereich;
			}
			set { werkbereich = value; }
		}
		/// <summary>
		/// OM-Methode PropertyUnterTyp
		/// </summary>
		public Struktur UnterTyp
		{
			get
			{
				if(untertyp != null)
				{
					return untertyp;
				}
				else
				{
					if(untertypID != 0)
					{
						untertyp = new Struktur(User.Current, untertypID);
						return untertyp;
					}
					else
						return null;
				}
			}
			set
			{
				untertyp = value;
				// Assigning the Arbeitsgang root structure counts as having no subtype and stores
				// ID 0.
				if(value != null && value.StrukturID != (int)StrukturTyp.Arbeitsgang)
				{
					untertypID = value.StrukturID;
					untertypHistory.ChangeProperty(untertyp.Bezeichnung);
				}
				else
				{
					untertypID = 0;
					untertypHistory.ChangeProperty("");
				}
			}
		}
		/// <summary>
		/// OM-Methode PropertyRestriktiveBDE
		/// </summary>
		public bool RestriktiveBDE
		{
			get { return restriktiveBDE; }
			set { restriktiveBDE = value; }
		}
		#region Mehrsprachentexterweiterung
		/// <summary>
		/// OM-Eigenschaft für Langtext
		/// </summary>
		public WindowsControlLibrary.SpecialControls.MehrsprachenText Langtext
		{
			get
			{
				// The getter never returns null. Without a stored text it returns a new empty one.
				if(langtext == null && langtextID != 0)
				{
					langtext = new WindowsControlLibrary.SpecialControls.MehrsprachenText(langtextID);
				}
				if(langtext == null)
					langtext = new WindowsControlLibrary.SpecialControls.MehrsprachenText();

				return langtext;
			}
		}

		#endregion

		/// <summary>
		/// OM-Eigenschaft für Referenzdaten
		/// </summary>
		public string Referenzdaten
		{
			get {
				// A null value is returned as an empty string, so Save never writes NULL here.
				if (referenzDaten == null)
					return string.Empty;
				return referenzDaten;
			}
			set
			{
				referenzDaten = value;
			}
		}
		/// <summary>
		/// OM-Methode PropertyBearbeitungsmenge
		/// </summary>
		public WertEinheit Bearbeitungsmenge
		{
			get { return bearbeitungsmenge; }
			set
			{
				bearbeitungsmenge = value;

				// This keeps the unit of the fixed scrap quantity in step with the processing
				// quantity.
				if(this.Eigenleistung.AusschussObjekt != null && this.Eigenleistung.AusschussObjekt.AusschussFix != null)
					this.Eigenleistung.AusschussObjekt.AusschussFix.AktEinheit = value.AktEinheit;
			}
		}
		/// <summary>
		/// OM-Methode PropertyWerteAusStamm
		/// </summary>
		public bool WerteAusStamm
		{
			get { return werteAusStamm; }
			set { werteAusStamm = value; }
		}
		/// <summary>
		/// OM-Methode PropertyAGHash
		/// </summary>
		public string AGHash
		{
			get { return agHash; }
			set { agHash = value; }
		}
		/// <summary>
		/// OM-Methode PropertyKostenobjekt
		/// </summary>
		public Kostenobjekt Kostenobjekt
		{
			get
			{
				// The costs are recalculated on first access and again whenever the cost object
				// reports changes.
				if(kostenobjekt == null)
				{
					kostenobjekt = new Kostenobjekt();
					Kostenberechnung();
					kostenobjekt.Modified = false;
				}
				else if(kostenobjekt.Modified)
				{
					Kostenberechnung();
					kostenobjekt.Modified = false;
				}
				return kostenobjekt;
			}
			set { kostenobjekt = value; }
		}
		/// <summary>
		/// OM-Methode PropertyEinheitKategorie
		/// </summary>
		public int EinheitKategorie
		{
			get { return einheitKategorie; }
			set
			{
				// Unknown categories throw an exception, even when the value is unchanged.
				WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie ek = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.GetByID(value);
				if(ek == null)
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Einheitkategorie existiert nicht."));
				if(value != einheitKategorie)
				{
					einheitKategorie = value;
					modified = true;

					einheitKategorieHistory.ChangeProperty(ek.Bezeichnung);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Durchschnitsdauer
		/// </summary>
		private WertEinheit durchschnittDauer;
		/// <summary>
		/// OM-Eigenschaft Durchführungenart
		/// </summary>
		[NonSerialized()]
		private DurchführungenArt durchführungenArt = PPS.Planung.Arbeitsgänge.DurchführungenArt.Beliebig;
		/// <summary>
		/// OM-Eigenschaft Fertigungskonzept
		/// </summary>
		[NonSerialized()]
		private Enumerations.Fertigungskonzept fertigungskonzept = PPS.Enumerations.Fertigungskonzept.Restriktiv;

		/// <summary>
		/// OM-Methode PropertyDurchschnittDauer
		/// </summary>
		public WertEinheit DurchschnittDauer
		{
			get
			{
				return this.durchschnittDauer;
			}
			set
			{
				this.durchschnittDauer = value;
			}
		}

		#region IHistory Member
		/// <summary>
		/// OM-Eigenschaft für die Systemhistoriei
		/// </summary>
		public string SystemHistoryString
		{
			get
			{
				// A new record reports only the creation text, without the individual field
				// changes.
				if(isNew)
					return ANGELEGT_MESSAGE;
				if(this.Modified)
				{
					List<string> hlist = new List<string>();

					if(this.nummerHistory != null && this.nummerHistory.HasMessage)
					{
						hlist.Add(nummerHistory.ToString());
					}

					if(bezeichnungHistory != null && bezeichnungHistory.HasMessage)
					{
						hlist.Add(bezeichnungHistory.ToString());
					}
					if(beschreibungHistory != null && beschreibungHistory.HasMessage)
					{
						hlist.Add(beschreibungHistory.ToShortString());
					}

					if(statusHistory != null && statusHistory.HasMessage)
					{
						hlist.Add(statusHistory.ToString());
					}
					if(canEigenHistory != null && canEigenHistory.HasMessage)
					{
						hlist.Add(this.canEigenHistory.ToString());
					}
					
					if(canFremdHistory != null && canFremdHistory.HasMessage)
					{
						hlist.Add(this.canFremdHistory.ToString());
					}
					if(canSplitHistory != null && canSplitHistory.HasMessage)
					{
						hlist.Add(canSplitHistory.ToString());
					}

					if(arbeitsganggruppeHistory != null && arbeitsganggruppeHistory.HasMessage)
					{
						hlist.Add(arbeitsganggruppeHistory.ToString());
					}
					if(einheitKategorieHistory != null && einheitKategorieHistory.HasMessage)
					{
						hlist.Add(this.einheitKategorieHistory.ToString());
					}
					if(untertypHistory != null && untertypHistory.HasMessage)
					{
						hlist.Add(untertypHistory.ToString());
					}
					if(fertigungskonzeptHistory != null && fertigungskonzeptHistory.HasMessage)
					{
						hlist.Add(fertigungskonzeptHistory.ToString());
					}
					// The change messages are joined by line feeds in a fixed order.
					return string.Join("\n", hlist.ToArray());
				}
				else
					return "";
			}
		}
		#endregion IHistory Member

		/// <summary>
		/// OM-Eigenschaft Arbeitsgangnummer
		/// </summary>
		public string ArbeitsgangNummer
		{
			get { return agnummer; }
			set
			{
				// The 100-character limit is checked before the change comparison.
				if(value.Length > 100)
					throw new ApplicationException(Sprachtools.Translate("Die Arbeitsgangnummer ist zu lang. Sie darf maximal 100 Zeichen enthalten."));
				if(!value.Equals(agnummer))
				{
					agnummer = value;
					modified = true;
					nummerHistory.ChangeProperty(value);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Teilbar
		/// </summary>
		public bool CanSplit
		{
			get { return canSplit; }
			set
			{
				if(value != canSplit)
				{
					modified = true;
					canSplit = value;
					canSplitHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Fremdleistung möglich
		/// </summary>
		public bool CanFremd
		{
			get { return canFremd; }
			set
			{
				if(value != canFremd)
				{
					modified = true;
					canFremd = value;
					canFremdHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Fertigungskonzept
		/// </summary>
		public PPS.Enumerations.Fertigungskonzept Fertigungskonzept
		{
			get { return fertigungskonzept; }
			set
			{
				if(value != fertigungskonzept)
				{
					modified = true;
					fertigungskonzept = value;
					fertigungskonzeptHistory.ChangeProperty(fertigungskonzept.ToString());
				}
			}
		}
		/// <summary>
		/// Verwendungsart des ersten Werkzeugs der Eigenleistung, das eine Verwendungsart hat.
		/// </summary>
		public Verwendungsart Verwendungsart
		{
			get
			{
				foreach(EigenleistungRessourcen elr in this.Eigenleistung.Ressourcen)
				{
					// Only tools with a usage type count. The first match wins.
					if(elr.Ressource != null && elr.Ressource is Werkzeug && elr.Verwendungsart != Verwendungsart.Ohne)
						return elr.Verwendungsart;
				}
				return Verwendungsart.Ohne;
			}
		}
		/// <summary>
		/// OM-Eigenschaft Eigenleistung möglich
		/// </summary>
		public bool CanEigen
		{
			get { return canEigen; }
			set
			{
				if(value != canEigen)
				{
					modified = true;
					canEigen = value;
					canEigenHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Status
		/// </summary>
		public bool Status
		{
			get { return status; }
			set
			{
				if(value != status)
				{
					modified = true;
					status = value;
					statusHistory.ChangeProperty(value ? STATUS_TRUE : STATUS_FALSE);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft ArbeitsgangId
		/// </summary>
		public int ArbeitsgangId
		{
			get { return arbeitsgangId; }
		}
		/// <summary>
		/// OM-Eigenschaft Bezeichnung
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set
			{
				if(value.Length > 100)
					throw new ApplicationException(Sprachtools.Translate("Die Bezeichnung ist zu lang. Sie darf maximal 100 Zeichen enthalten."));
				if(!value.Equals(bezeichnung))
				{
					bezeichnung = value;
					modified = true;
					bezeichnungHistory.ChangeProperty(value);
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Beschreibung im RichTextFormat
		/// </summary>
		public string BeschreibungRTF
		{
			// Plain text stored in the field is returned as RTF.
			get { return Converter.ConvertToRtfIfNot(beschreibungRTF); }
			set
			{
				// The 65535-character limit applies to the RTF text. The history stores the
				// plain-text form of the description.
				if(value.Length > 65535)
					throw new ApplicationException(Sprachtools.Translate("Die Beschreibung ist zu lang. Sie darf maximal 65535 Zeichen enthalten."));
				if(!value.Equals(beschreibungRTF))
				{
					beschreibungRTF = value;
					modified = true;
					beschreibungHistory.ChangeProperty(Converter.ConvertToTextIfNot(value));
				}
			}
		}
		/// <summary>
		/// OM-Eigenschaft Überführungsflag
		/// </summary>
		public int ÜberführungsFlag
		{
			get { return überführungsFlag; }
			set { überführungsFlag = value; }
		}

		#region Konstantens
		/// <summary>
		/// Tabellenname des Datensatzes
		/// </summary>
		[NonSerialized()]
		public const string TABLENAME = "arbeitsgang";
		/// <summary>
		/// Name der OM-Eigenschaft EigenleistungID
		/// </summary>
		[NonSerialized()]
		public const string EIGENLEISTUNGID = "EIGENLEISTUNGID";
		/// <summary>
		/// Name der OM-Eigenschaft ArbeitsgangID
		/// </summary>
		[NonSerialized()]
		public const string ARBEITSGANGID = "ARBEITSGANGID";
		/// <summary>
		/// Name der OM-Eigenschaft WerkbereichID
		/// </summary>
		[NonSerialized()]
		public const string WERKBEREICHID = "WERKBEREICHID";
		/// <summary>
		/// Name der OM-Eigenschaft UntertypID
		/// </summary>
		[NonSerialized()]
		public const string UNTERTYPID = "UNTERTYPID";
		/// <summary>
		/// Name der OM-Eigenschaft Bezeichnung
		/// </summary>
		[NonSerialized()]
		public const string BEZEICHNUNG = "ABEZEICHNUNG";
		/// <summary>
		/// Name der OM-Eigenschaft Beschreibung
		/// </summary>
		[NonSerialized()]
		public const string BESCHREIBUNG = "ABESCHREIBUNG";
		/// <summary>
		/// Name der OM-Eigenschaft Status 
		/// </summary>
		[NonSerialized()]
		public const string STATUS = "BSTATUS";
		/// <summary>
		/// Name der OM-Eigenschaft Teilbar
		/// </summary>
		[NonSerialized()]
		public const string TEILBAR = "BTEILBAR";
		/// <summary>
		/// Name der OM-Eigenschaft Eigenleistbar
		/// </summary>
		[NonSerialized()]
		public const string EIGENLEISTBAR = "BEIGENLEISTBAR";
		/// <summary>
		/// Name der OM-Eigenschaft Fremdleistbar
		/// </summary>
		[NonSerialized()]
		public const string FREMDLEISTBAR = "BFREMD";
		/// <summary>
		/// Name der OM-Eigenschaft Version des Datensatzes
		/// </summary>
		[NonSerialized()]
		public const string VERSIONHASH = "VERSIONHASH";
		/// <summary>
		/// Name der OM-Eigenschaft ArbeitsgangNummer
		/// </summary>
		[NonSerialized()]
		public const string ARBEITSGANGNUMMER = "AARBEITSGANGNUMMER";

		/// <summary>
		/// Name der OM-Eigenschaft ArbeitsganggruppeID
		/// </summary>
		[NonSerialized()]
		public const string ARBEITSGANGGRUPPEID = "ARBEITSGANGGRUPPEID";
		/// <summary>
		/// Name der OM-Eigenschaft Einheiten Kategorie ID
		/// </summary>
		[NonSerialized()]
		public const string EINHEITKATEGORIE = "KATEGORIEID";
		/// <summary>
		/// Name der OM-Eigenschaft AG-Hash
		/// </summary>
		[NonSerialized()]
		public const string AGHASH = "AGHASH";

		/// <summary>
		/// Name der Zusatztabelle
		/// </summary>
		[NonSerialized()]
		public const string EXT_HISTORY_TABLENAME = "arbeitsganghistory";
		/// <summary>
		/// Referenzname der Arbeitsgang ID in der Tabelle Arbeitsganghistory 
		/// </summary>
		[NonSerialized()]
		public const string EXT_HISTORY_REFID = "ARBEITSGANGID";
		/// <summary>
		/// Name der OM-Eigenschaft Überführungsflag
		/// </summary>
		[NonSerialized()]
		public const string ÜBERFÜHRUNGSFLAG = "xUeberfuehrungsflag";

		/// <summary>
		/// Name der OM-Eigenschaft LbsBerechnen
		/// </summary>
		[NonSerialized()]
		public const string LBSBERECHNEN = "bberechnen";
		/// <summary>
		/// Name der OM-Eigenschaft RestriktiveBDE
		/// </summary>
		[NonSerialized()]
		public const string RESTRIKTIVEBDE = "bRestriktiveBDE";
		/// <summary>
		/// Name der OM-Eigenschaft Referenzdaten
		/// </summary>
		[NonSerialized()]
		public const string REFERENZDATEN = "aReferenzdaten";
		/// <summary>
		/// Name der OM-Eigenschaft Fertigungskonzept
		/// </summary>
		[NonSerialized()]
		public const string FERTIGUNGSKONZEPT = "eFertigungskonzept";
		#endregion Konstanten
		/// <summary>
		/// Konstruktor der einen neuen Datensatz legt.
		/// </summary>
		public Arbeitsgang()
		{
			// The database connection must exist before anything else, because initBase and the
			// insert below use it.
			this.InitDBConnection();
			// initBase leaves isNew false. The next line marks the object as new afterwards, so
			// the order of these two lines matters.
			this.initBase();
			this.isNew = true;
			this.kostenobjekt = new Kostenobjekt();
			this.modified = false;

			// New records start with empty history entries, so every later change shows up in the
			// history.
			this.InitializeEmptyPropertyHistory();

			try
			{
				this.dbconn.BeginTransaction();
				this.langtext = new WindowsControlLibrary.SpecialControls.MehrsprachenText();
				this.werteAusStamm = true;
				// Without this category the insert would carry the -1 that initBase set.
				einheitKategorie = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Menge.ID;

				// The row is inserted at once so that the object has a real ID, which the record
				// lock and the Eigenleistung need.
				this.arbeitsgangId = this.dbconn.InsertValues_ID(
					"Arbeitsgang",
					new Parameter(Arbeitsgang.EINHEITKATEGORIE, this.einheitKategorie),
					new Parameter("aArbeitsgangnummer", this.agnummer));


				this.dbconn.Commit();
				// The lock is created only after the commit, when the row exists.
				this.rowLocker = CreateDataRowLocker();
				// eine Eigenleistung muss später immer angelegt werden damit Ressourcen und sonstige Gegenstände verwendet werden können.

				this.QueryEditmode();
			}
			catch(Exception ex)
			{
				// The rollback also undoes the insert, so a failed construction leaves no row
				// behind.
				this.dbconn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		#region CacheVerwaltung Initialisierung

		/// <summary>
		/// Der Cache ist abgeschaltet, wenn der Wert null ist.
		/// </summary>
		static Dictionary<int, Arbeitsgang> dictCacheArbeitsgänge = null;

		/// <summary>
		/// Initialisiert bzw. gibt den Zwischenspeicher für die Arbeitsgänge frei.
		/// </summary>
		/// <remarks>
		/// Ohne initialisierung mittels dieser Methode kann der Cache nicht benutzt werden.
		/// </remarks>
		public static bool CacheDataFromDB_Arbeitsgänge
		{
			// The cache is active exactly when the dictionary exists.
			get { return dictCacheArbeitsgänge != null; }
			set
			{
				if(value)
				{
					if(dictCacheArbeitsgänge == null)
						dictCacheArbeitsgänge = new Dictionary<int, Arbeitsgang>();
				}
				else if(dictCacheArbeitsgänge != null)
				{
					// Switching the cache off discards all cached instances.
					dictCacheArbeitsgänge.Clear();
					dictCacheArbeitsgänge = null;
				}
			}
		}

		/// <remarks>
		/// Der Zwischenspeicher muss bereits mittels der Methode 'CacheDataFromDB_Arbeitsgänge(bool)' initialisiert sein, 
		/// damit diese Methode auch eingesetzt wird.
		/// </remarks>
		public static Arbeitsgang GetArbeitsgangCached(int arbeitsgangID)
		{
			// With the cache active, every caller for the same ID shares one instance, including
			// its unsaved changes.
			if(dictCacheArbeitsgänge != null && dictCacheArbeitsgänge.ContainsKey(arbeitsgangID))
				return dictCacheArbeitsgänge[arbeitsgangID];


			// When the cache is off, a new object is loaded from the database on every call.
			Arbeitsgang ag = new Arbeitsgang(arbeitsgangID);
			if(dictCacheArbeitsgänge != null)
				dictCacheArbeitsgänge.Add(arbeitsgangID, ag);
			return ag;
		}
		#endregion
		/// <summary>
		/// KOnstruktor des Objekts erzeugt den Datensatz mit den angegebenen Parametern aus der Datenbank 
		/// </summary>
		/// <param name="id">Die ID des Datensatzes - entspricht der ArbeitsgangID</param>
		public Arbeitsgang(int id)
		{
			this.InitDBConnection();
			// Loading runs before the history is filled, because the history baseline is taken
			// from the loaded values.
			this.Load(id);
			this.InitializeFilledPropertyHistory();
		}

		/// <summary>
		/// KOnstruktor des Objekts erzeugt den Datensatz mit den angegebenen Parametern aus der Datenbank 
		/// </summary>
		/// <param name="nummer">Die Arbeitsgangnummer des Datensatzes</param>
		public Arbeitsgang(string nummer)
		{
			this.InitDBConnection();
			// Only the master record (KopieNummer 0) is looked up by number.
			this.Load(nummer, 0);
			this.InitializeFilledPropertyHistory();
		}

		/// <summary>
		/// Erzeugt ein Versionsobjekt gibt dieses zurück
		/// </summary>
		/// <returns>ein Versionsobjekt</returns>
		private DataRowLocker CreateRowVersionInfo(ulong hash)
		{
			// This locker carries the loaded version hash, so a later edit request can detect
			// changes made by someone else since the load.
			return new DataRowLocker(User.Current, "Arbeitsgang", "ArbeitsgangID", this.ID, hash);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Arbeitsgang", "ArbeitsgangID", this.ID);
		}

		/// <summary>
		/// Prüft den Editiermodus nach.
		/// </summary>
		/// <returns>true wenn es möglich ist, false wenn dies nicht der Fall ist.</returns>
		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted, the row is reloaded so the edit starts from the
				// current database state.
				if(rowLocker.QueryEditmode())
				{
					// a new record (the constructor takes its lock right after inserting it) has nothing newer to read
					if(!this.isNew)
						Load(arbeitsgangId);
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ex)
			{
				// A lock held by another user is reported with that user's name.
				throw new ApplicationException(Sprachtools.Translate("Der Arbeitsgang kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}
		/// <summary>
		/// OM- Methode Property Editiermodus
		/// </summary>
		public bool Editiermodus
		{
			get 
			{
				// A new record is always editable, even without a lock.
				if(this.IsNew)
					return true;
				
				if(this.rowLocker == null)
					return false;
				return this.rowLocker.Editiermodus; 
			}
		}

		/// <summary>
		/// Verlässt den Editiermodus.
		/// </summary>
		public void LeaveEditmode()
		{
			// New records hold no lock, so there is nothing to release for them.
			if(!this.IsNew)
				this.rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// OM-Methode PropertyIsNew
		/// </summary>
		public bool IsNew
		{
			get { return isNew; }
		}

		/// <summary>
		/// OM- Methode Property Modified
		/// </summary>
		public bool Modified
		{
			get
			{
				// The record counts as modified when either its own fields changed or its
				// Eigenleistung reports changes.
				if(!this.modified)
				{
					if(this.eigen == null)
						return false;
					else
						return this.eigen.Modified;
				}
				else
					return true;
			}
		}
		/// <summary>
		/// Setzt den Arbeitsgang auf Modifiziert.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// Setzt den Arbeitsgang auf die Nicht- Flag.
		/// </summary>
		public void SetFalseModified()
		{
			modified = false;
		}
		/// <summary>
		/// Macht alle Aktionen die an einem Datensatz gemacht wurden rückgängig.
		/// </summary>
		public void Reject()
		{
			// Rejecting a new record deletes the row the constructor already inserted.
			if(isNew)
			{
				this.Delete();
				this.rowLocker = null;
				return;
			}
			LeaveEditmode();
			modified = false;
		}
		/// <summary>
		/// Löscht den Datensatz unwiderruflich aus der Datenbank.
		/// </summary>
		public void Delete()
		{
			// The lock is acquired before deleting, so a record being edited by someone else is
			// not deleted.
			QueryEditmode();
			try
			{
				dbconn.BeginTransaction();
				// Only the Arbeitsgang row itself is deleted here.
				dbconn.DeleteRow(TABLENAME, ARBEITSGANGID + "=" + this.arbeitsgangId);
				dbconn.Commit();
			}
			catch(Exception ex)
			{
				dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gelöscht werden ({0})", ex.Message));
			}
		}

		/// <summary>
		/// Prüfung der erforderlichen Inhalte des Arbeitsgangs
		/// </summary>
		private ArbeitsgangNotValidException ValidateArbeitsgang()
		{
			// Validation applies only to in-house processing. Without Eigenleistung, or with
			// CanEigen false, nothing is checked and null means valid.
			if(this.Eigenleistung == null)
				return null;
			if(this.canEigen == false)
				return null;

			// The flags combine the KEINE* constants. AGExceptionMöglichkeit distinguishes
			// Abbruch, which blocks saving, from Hinweis, which is a notice only.
			ArbeitsgangNotValidException ex = new ArbeitsgangNotValidException("");
			bool errorfound = false;

			int techstroessen = 0;
			int techstronearbeitskraft = 0;
			int sonstearbeitskraft = 0;

			// Resources are checked one by one. The first setter or operator resource without a
			// matching time aborts at once with Abbruch. Machines, machine pools and tools are
			// exempt from these per-resource checks.
			foreach(EigenleistungRessourcen elr in this.Eigenleistung.Ressourcen)
			{
				#region Ressourcenprüfung
				// Entries whose resource is not set are ignored entirely, both for the checks and
				// for the counts.
				if(elr.Ressource == null)
					continue;

				if(this.Eigenleistung.Zeitobjekt.TS == null && elr.Einrichter && !(elr.Ressource is PPS.Ressourcen.Maschinen.Maschine) && !(elr.Ressource is PPS.Ressourcen.Pool.Maschinenpool) && !(elr.Ressource is Werkzeug))
				{
					ex.ExceptionText = Sprachtools.Translate("Dem Arbeitsgang wurde ein Einrichter(Rüster) zugewiesen aber keine Rüstzeit hinterlegt."
						+ "\nRessource: ") + elr.Ressource.Bezeichnung;
					ex.Flags = ex.Flags | KEINETA;
					ex.Abbruchbedingung = ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;
					return ex;
				}

				if(this.Eigenleistung.Zeitobjekt.TPLohn == null && elr.Bearbeiter && !(elr.Ressource is PPS.Ressourcen.Maschinen.Maschine) && !(elr.Ressource is Maschinenpool) && !(elr.Ressource is Werkzeug))
				{
					ex.ExceptionText = Sprachtools.Translate("Dem Arbeitsgang wurde eine bearbeitende Ressource zugewiesen aber keine Bearbeitungszeit(Lohnleistung) hinterlegt." +
						"\nRessource: ") + elr.Ressource.Bezeichnung;
					ex.Flags = ex.Flags | KEINETS;
					ex.Abbruchbedingung = ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;
					return ex;
				}

				// Machines, pools and tools are counted as technical resources. Everything else
				// counts as an operator (Bearbeiter) and/or a setter (Einrichter), and one
				// resource may increase both counters.
				if(elr.Ressource is PPS.Ressourcen.Maschinen.Maschine || elr.Ressource is Maschinenpool || elr.Ressource is Werkzeug)
				{ techstroessen++; }
				else
				{
					if(elr.Bearbeiter)
						techstronearbeitskraft++;
					if(elr.Einrichter)
						sonstearbeitskraft++;
				}
					
				#endregion
			}

			// The aggregate checks below only collect messages and keep going, so several findings
			// can be combined in one exception.
			if(techstroessen > 0 && this.Eigenleistung.Zeitobjekt.TPMasch == null)
			{
				ex.ExceptionText += Sprachtools.Translate("Es wurden Maschinen als Ressourcen hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde." + "\n");
				ex.Flags = ex.Flags | KEINETSMASCHINE;
				ex.Abbruchbedingung = ex.Abbruchbedingung | ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
				errorfound = true;
			}
			if(techstronearbeitskraft > 0 && this.Eigenleistung.Zeitobjekt.TPLohn == null)
			{
				ex.ExceptionText += Sprachtools.Translate("Es wurden bearbeitende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde." + "\n");
				ex.Flags = ex.Flags | KEINETSARBEITSKRAFT;
				ex.Abbruchbedingung = ex.Abbruchbedingung | ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
				errorfound = true;
			}
			if(sonstearbeitskraft > 0 && this.Eigenleistung.Zeitobjekt.TS == null)
			{
				ex.ExceptionText += Sprachtools.Translate("Es wurden bearbeitende Einrichter hinterlegt, welchen keine Rüstzeiten zugewiesen wurde." + "\n");
				ex.Flags = ex.Flags | KEINETAARBEITSKRAFT;
				ex.Abbruchbedingung = ex.Abbruchbedingung | ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
				errorfound = true;
			}
			// Times without any resources is only a Hinweis and does not block saving.
			if(this.Eigenleistung.Ressourcen.Count == 0)
			{
				if(this.Eigenleistung.Zeitobjekt.TPMasch != null || this.Eigenleistung.Zeitobjekt.TPLohn != null || this.Eigenleistung.Zeitobjekt.TS != null)
				{
					ex.ExceptionText += Sprachtools.Translate("Dem Arbeitsgang wurden Zeiten hinterlegt aber keine Ressourcen." + "\n");
					ex.Abbruchbedingung = ex.Abbruchbedingung | ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
					ex.Flags = ex.Flags | KEINERESSOURCEN;
					errorfound = true;
				}
			}
			// Resources without any time blocks saving (Abbruch), unlike the other aggregate
			// findings.
			if(this.Eigenleistung.Ressourcen.Count > 0 && this.Eigenleistung.Zeitobjekt.TPLohn == null && this.Eigenleistung.Zeitobjekt.TPMasch == null && this.Eigenleistung.Zeitobjekt.TS == null)
			{
				ex.ExceptionText += Sprachtools.Translate("Dem Arbeitsgang wurden Ressourcen hinterlegt aber keine Zeiten." + "\n");
				ex.Abbruchbedingung = ex.Abbruchbedingung | ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;
				ex.Flags = ex.Flags | KEINEZEITEN;
				errorfound = true;
			}
			// Returning null means no findings. A non-null result always carries at least one
			// message.
			if(errorfound)
				return ex;
			else
				return null;
		}
		/// <summary>
		/// Macht das gleiche wie @link(save), liefert jedoch statt eine Exceptionsmeldung ein Exceptionobjekt zurück.
		/// </summary>
		public ArbeitsgangNotValidException Save(bool withCheck)
		{
			ArbeitsgangNotValidException ex = ValidateArbeitsgang();
			if(ex != null)
			{
				ex.ExceptionText = "";
				// Only when no finding carries the Abbruch flag is the record saved. Pure Hinweis
				// findings still allow the save and are returned to the caller. The text is
				// cleared before this check.
				if((ex.Abbruchbedingung & ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch) == 0)
				{
					Save();
					modified = false;
					// Flags is incremented after a successful save, so callers can tell a saved
					// result apart from a blocked one.
					ex.Flags++;
				}
				return ex;
			}
			else
				Save();
			return null;
		}

		/// <summary>
		/// Speichert die Änderungen in der Datenbank wenn Änderungen ex.
		/// </summary>
		public void Save()
		{
			#region Prüfung auf Editiermodus
			// Saving requires the record lock. New records count as being in edit mode without a
			// lock.
			if(!this.Editiermodus)
				throw new InvalidOperationException(Sprachtools.Translate("Sie können diesen Datensatz nicht speichern da sie sich nicht im Editiermodus befinden."));
			#endregion Überprüfung auf Editiermodus
			// -1 is the category initBase assigns to a new record, so a record whose category was
			// never set is rejected here.
			if(einheitKategorie < 0)
				throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Kategorie definieren bevor sie einen Arbeitsgang speichern können."));
			if(this.bearbeitungsmenge == null)
				throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung kann nicht gespeichert werden da keine Ausbringmenge definiert wurde."));

			try
			{
				this.dbconn.BeginTransaction();
				// When in-house processing is allowed, an Eigenleistung that is new and untouched
				// counts as missing. CopyForAuftrag marks its copy's Eigenleistung as modified to
				// get past this check.
				if(this.CanEigen)
				{// Wenn die Eigenleistung möglich ist dann muss auch eine vorhanden sein.
					if(this.Eigenleistung.IsNew && !this.Eigenleistung.Modified)
					{
						throw new ApplicationException(Sprachtools.Translate("Für diesen Arbeitsgang ist eine Eigenleistung möglich es wurden jedoch keine Eigenleistungsdaten eingegeben. Bitte geben Sie im Reiter Eigenleistung die entsprechenden Daten ein."));
					}
					this.eigen.Save();
				}

				// Langtext is saved before the row so that its ID is available for the langtextID
				// column below.
				if(this.langtext != null)
				{
					this.langtext.Save();
				}
				ParameterArray vals = new ParameterArray();

				#region Update vorbereiten
				vals.Add(new Parameter(Arbeitsgang.WERKBEREICHID, DB_Connection.NullsafeInt(this.werkbereichID)));
				vals.Add(new Parameter(Arbeitsgang.UNTERTYPID, DB_Connection.NullsafeInt(this.untertypID)));
				vals.Add(new Parameter(Arbeitsgang.ARBEITSGANGNUMMER, this.agnummer));
				vals.Add(new Parameter(Arbeitsgang.BEZEICHNUNG, this.bezeichnung));
				vals.Add(new Parameter(Arbeitsgang.BESCHREIBUNG, this.beschreibungRTF));
				vals.Add(new Parameter(Arbeitsgang.TEILBAR, this.canSplit));
				vals.Add(new Parameter(Arbeitsgang.EIGENLEISTBAR, this.canEigen));
				vals.Add(new Parameter(Arbeitsgang.FREMDLEISTBAR, this.canFremd));
				vals.Add(new Parameter(Arbeitsgang.STATUS, this.status));
				vals.Add(new Parameter(Arbeitsgang.EINHEITKATEGORIE, this.einheitKategorie));
				vals.Add(new Parameter(Arbeitsgang.RESTRIKTIVEBDE, this.RestriktiveBDE));
				vals.Add(new Parameter(Arbeitsgang.REFERENZDATEN, this.Referenzdaten));
				vals.Add(new Parameter("bWerteAusStamm", this.WerteAusStamm));
				vals.Add(new Parameter("KopieNummer", this.kopieNummer));
				vals.Add(new Parameter("AGHash", this.agHash));
				vals.Add(new WertParameter("fpBearbeitungMenge", this.Bearbeitungsmenge));
				vals.Add(new EinheitParameter("fpBearbeitungMengeWE", this.Bearbeitungsmenge));
				vals.Add(new Parameter("fpFixeKosten", this.fixeKosten));
				vals.Add(new Parameter("xUeberfuehrungsFlag", this.überführungsFlag));
				vals.Add(new Parameter("eFixVariabel", this.durchführungenArt.ID));

				// The average duration columns are written only when a value exists. Otherwise the
				// columns keep their previous contents.
				if(this.durchschnittDauer != null)
				{
					vals.Add(new Parameter("fpDurchschnittDauer", this.durchschnittDauer.Wert));
					vals.Add(new Parameter("fpDurchschnittDauerWE", this.durchschnittDauer.AktEinheit.ID));
				}
				// An ID of 0 means no external-processing article and is stored as NULL.
				if(fremdleistungArtikelID == 0)
					vals.Add(new Parameter("FremdleistungArtikelID", null));
				else
					vals.Add(new Parameter("FremdleistungArtikelID", this.fremdleistungArtikelID));

				// Werte für Langtext setzen
				if(this.langtext != null)
				{
					vals.Add(new Parameter("langtextID", this.langtext.ID));
					langtextID = this.langtext.ID;
				}
				
				vals.Add(new Parameter("wert", this.beistellwert));
				// The two report flags are packed into one column: bit value 1 for lbsBerechnen
				// and 2 for lbsInPreisanfrage. For example, both true stores 3 and only
				// lbsInPreisanfrage stores 2. Load decodes the same encoding, so the two places
				// must change together.
				vals.Add(new Parameter("bberechnen", ((this.lbsBerechnen ? 1 : 0) + (this.lbsInPreisanfrage ? 2 : 0))));
				vals.Add(new Parameter(FERTIGUNGSKONZEPT, this.fertigungskonzept.ID));

				// Beistellungen are written inside the same transaction before the row update, so
				// a failure here rolls back the whole save.
				this.BeistellungenSpeichern();

				#endregion
				// The row itself is written only when this object's own fields changed.
				// Eigenleistung, Langtext and Beistellungen are saved above whether or not this
				// flag is set.
				if(this.modified)
				{
					// For a new record the work done so far is committed and a fresh transaction
					// is opened before the row update.
					if(this.IsNew)
					{
						this.dbconn.Commit();
						this.dbconn.BeginTransaction();
					}
					this.dbconn.UpdateValues(Arbeitsgang.TABLENAME, Arbeitsgang.ARBEITSGANGID + "=" + this.arbeitsgangId, vals.ToArray());
				}
				// The running number is consumed only by the first save of an original. Copies
				// with a KopieNummer greater than 0 share the original's number and must not
				// advance the counter.
				if(this.isNew && this.kopieNummer == 0)
				{
					lfdnr.Save(this.agnummer);
				}
				//Jetzt setzen weil wir vorher noch einen Commit brauchen
				this.InitializeFilledPropertyHistory();
				this.dbconn.Commit();

				// These flags are cleared only after Commit succeeds. On any exception the object
				// keeps counting as new or modified and can be saved again.
				this.isNew = false;
				this.modified = false;
				this.Eigenleistung.SetReady();
			}
			catch(ZephirDuplicateEntryException)
			{
				dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Ein Datensatz mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe"));

			}
			catch(ApplicationException ex)
			{
				this.dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden! ({0})", ex.Message));
			}
			catch(Exception ex)
			{
				this.dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler aufgetreten.\n{0}", ex.Message));
			}
		}

		#region Hashcodeverg.
		/// <summary>
		/// Liefert den Hashcode zurück
		/// </summary>
		/// <param name="ag">Ein Arbeitsgang Objekt</param>
		/// <returns>Den Hashcode für den @link Arbeitsgang ag</returns>
		public static string GetHashCodeAG(Arbeitsgang ag)
		{
			// The MD5 hash covers only the fields that BinaryFormatter serializes. Fields marked
			// NonSerialized, such as the number, description, status and history, do not affect
			// it. Every type reachable from the serialized fields must itself be serializable, or
			// Serialize throws.
			string base64code;
			using(System.IO.MemoryStream strm = new System.IO.MemoryStream())
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				bf.Serialize(strm, ag);
				using(System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
				{
					base64code = Convert.ToBase64String(md5.ComputeHash(strm.ToArray()));
				}
				strm.Close();
			}
			return base64code;
		}
		#endregion
		/// <summary>
		/// OM-Methode PropertyArbeitsgangID
		/// </summary>
		public int ID
		{
			get
			{
				return this.arbeitsgangId;
			}
		}
		/// <summary>
		/// Ruft die gespeicherte DB- Verbindung ab bzw. initialisiert diese, falls es noch keine Verbindung gibt. 
		/// </summary>
		private void InitDBConnection()
		{
			this.dbconn = User.Current.Datenbankverbindung;
		}

		/// <summary>
		/// Lädt den Datensatz mit den angegeben Parametern aus der Datenbank
		/// </summary>
		/// <param name="nummer">Die gesuchte Arbeitsgangnummer</param>
		private void Load(string nummer, int KopieNummer)
		{
			// Kalkulation initialisieren
			kostenobjekt = new Kostenobjekt();

			// Only persisted records can be loaded. The same guard exists in Load(int).
			if(this.IsNew)
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Datensatz kann nicht aus der Datenbank geladen werden."));
			if(dbconn != null)
			{
				// The number is escaped before it is concatenated into the SQL.
				string arbeitsgangID = dbconn.gettext("SELECT ARBEITSGANGID FROM arbeitsgang WHERE AARBEITSGANGNUMMER='" + DbTools.Escape(nummer) + "' AND KopieNummer=" + KopieNummer);
				try
				{
					// If the query result is not a number, FormatException is swallowed and the
					// object stays unloaded without an error.
					int iARbeitsgangid = int.Parse(arbeitsgangID);
					this.Load(iARbeitsgangid);

				}
				catch(FormatException)
				{
				}
			}
		}
		/// <summary>
		/// Lädt den definierten Datensatz aus der DB
		/// </summary>
		/// <param name="id">Die ID des Datensatzes - entspricht der Arbeitsgang ID</param>
		private void Load(int id)
		{
			// Kalkulation initialisieren
			kostenobjekt = new Kostenobjekt();

			if(this.IsNew)
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Datensatz kann nicht aus der Datenbank geladen werden."));
			// Loading discards unsaved changes and the cached Eigenleistung. The Eigenleistung is
			// rebuilt on the next access.
			this.isNew = false;
			this.modified = false;
			eigen = null;

			#region SQL-Statement
			ulong loadedHash = 0;
			StringBuilder strb = new StringBuilder();
			strb.Append("SELECT ")
				.Append(Arbeitsgang.WERKBEREICHID).Append(", ")
				.Append(Arbeitsgang.UNTERTYPID).Append(", ")
				.Append(ARBEITSGANGID).Append(", ")
				.Append(Arbeitsgang.ARBEITSGANGNUMMER).Append(", ")
				.Append(Arbeitsgang.BESCHREIBUNG).Append(", ")
				.Append(Arbeitsgang.BEZEICHNUNG).Append(", ")
				.Append(Arbeitsgang.TEILBAR).Append(", ")
				.Append(Arbeitsgang.EIGENLEISTBAR).Append(", ")
				.Append(Arbeitsgang.FREMDLEISTBAR).Append(", ")
				.Append(Arbeitsgang.STATUS).Append(", ")
				.Append(Arbeitsgang.EINHEITKATEGORIE).Append(", ")
				.Append(Arbeitsgang.AGHASH).Append(", ")
				.Append(Arbeitsgang.ÜBERFÜHRUNGSFLAG).Append(", ")
				.Append(Arbeitsgang.VERSIONHASH).Append(" AS agversionhash, ")
				.Append(Arbeitsgang.RESTRIKTIVEBDE).Append(", ")
				.Append(Arbeitsgang.REFERENZDATEN).Append(", ")
				.Append("kopieNummer, ")
				.Append("eFixVariabel, ")
				.Append("bWerteAusStamm, fpBearbeitungMenge, fpBearbeitungMengeWE, ")
				.Append("LangtextID, fremdleistungArtikelID, fpFixeKosten, wert, bberechnen, fpDurchschnittDauer, fpDurchschnittDauerWE, ")
				.Append(FERTIGUNGSKONZEPT).Append(" ")
				.Append("FROM ")
				.Append(TABLENAME).Append(" ")
				.Append("WHERE ")
				.Append(ARBEITSGANGID).Append(" = ").Append(id);
			#endregion
			try
			{
				using(IDataReaderEx rd = this.dbconn.getResultReaderEx(strb.ToString()))
				{
					if(!rd.Read())
						throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die ArbeitsgangID wurde nicht gefunden"));

					werkbereichID = rd.GetNullsafeInt(WERKBEREICHID);
					untertypID = rd.GetNullsafeInt(UNTERTYPID);
					arbeitsgangId = rd.GetInt32(ARBEITSGANGID);
					agnummer = rd.GetString(Arbeitsgang.ARBEITSGANGNUMMER);
					kopieNummer = rd.GetInt32("kopieNummer");
					beschreibungRTF = rd.GetString(Arbeitsgang.BESCHREIBUNG);
					bezeichnung = rd.GetString(Arbeitsgang.BEZEICHNUNG);
					canSplit = rd.GetBoolean(Arbeitsgang.TEILBAR);
					canEigen = rd.GetBoolean(Arbeitsgang.EIGENLEISTBAR);
					canFremd = rd.GetBoolean(Arbeitsgang.FREMDLEISTBAR);
					status = rd.GetBoolean(Arbeitsgang.STATUS);
					werteAusStamm = rd.GetBoolean("bWerteAusStamm");
					einheitKategorie = rd.GetInt32(EINHEITKATEGORIE);
					agHash = rd.GetString(AGHASH);
					restriktiveBDE = rd.GetBoolean(Arbeitsgang.RESTRIKTIVEBDE);
					referenzDaten = rd.GetNullsafeString(Arbeitsgang.REFERENZDATEN);
					bearbeitungsmenge = WE.GetWertEinheit(rd, "fpBearbeitungMenge");

					// A missing quantity falls back to 1 in unit 32, the same default initBase
					// uses.
					if (this.bearbeitungsmenge == null)
						this.bearbeitungsmenge = new WertEinheit(1, EinheitenTabelle.GetEinheitByID(32));
					langtextID = rd.GetNullsafeInt("LangtextID");
					fixeKosten = rd.GetDecimal("fpFixeKosten");
					fremdleistungArtikelID = rd.GetNullsafeInt("fremdleistungArtikelID");
					überführungsFlag = rd.GetInt32(Arbeitsgang.ÜBERFÜHRUNGSFLAG);
					beistellwert = rd.GetDecimal("wert");
					// The stored value is clamped to 0..3 before decoding, so a value outside that
					// range cannot set unexpected flags. For example, 3 gives lbsBerechnen = true
					// (3 % 2 == 1) and lbsInPreisanfrage = true (3 > 1). A stored 2 gives false
					// and true.
					short iBerechnen = Math.Max((short)0,
						Math.Min((short)3, 
						rd.GetInt16(LBSBERECHNEN)));
					this.lbsBerechnen = iBerechnen % 2 == 1;
					this.lbsInPreisanfrage = iBerechnen > 1;
					this.durchführungenArt = PPS.Planung.Arbeitsgänge.DurchführungenArt.GetByID(rd.GetInt16("eFixVariabel"));
					#region Durchschnittsdauer
					{
						// A missing average duration becomes 0 in unit 14, matching initBase.
						this.durchschnittDauer = (WE.GetWertEinheit(rd, "fpDurchschnittDauer") == null)
							? new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(14))
							: WE.GetWertEinheit(rd, "fpDurchschnittDauer");
					}
					#endregion
					this.fertigungskonzept = Enumerations.Fertigungskonzept.GetByID(rd.GetInt16(FERTIGUNGSKONZEPT));
					// The version hash is passed to the row locker below for optimistic
					// concurrency.
					loadedHash = (ulong)rd.GetInt64("agversionhash");
				}

				// versionObj initialisieren
				rowLocker = CreateRowVersionInfo(loadedHash);
				// Marking the cost object as modified forces the costs to be recalculated on the
				// next Kostenobjekt access.
				if(kostenobjekt != null)
					kostenobjekt.Modified = true;
			}
			catch(Exception ex)
			{
				// Every load failure, including a missing ID, surfaces as ApplicationException.
				throw new ApplicationException(Sprachtools.Translate("Arbeitsgang konnte nicht geladen werden. ({0})", ex.Message));
			}
		}
		/// <summary>
		/// Inheitialisierung der Basisinformationen 
		/// </summary>
		private void initBase()
		{
			// This is the default state of a new record. Callers must set isNew themselves
			// afterwards.
			this.isNew = false;
			this.modified = false;
			this.werkbereichID = Werkbereich.GetStandardwerkbereichID();
			this.untertypID = 0;
			this.fremdleistungArtikelID = 0;
			this.eigen = null;
			// Drawing the number here reserves it in memory only. Save stores it through
			// lfdnr.Save.
			this.lfdnr = new LaufnummerAlpha(NummerTyp.Arbeitsgang, "Arbeitsgang", "aArbeitsgangNummer");
			this.agnummer = this.lfdnr.Nummer;
			this.langtext = null;
			this.bezeichnung = "";
			this.beschreibungRTF = Converter.EmptyRtf;
			this.canSplit = false;
			this.canEigen = true;
			this.canFremd = false;
			this.status = false;
			this.einheitKategorie = -1;
			this.bearbeitungsmenge = new WertEinheit(1.0M, EinheitenTabelle.GetEinheitByID(32));
			this.überführungsFlag = 0;
			this.restriktiveBDE = false;
			this.referenzDaten = string.Empty;
			this.durchschnittDauer = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
		}
		/// <summary>
		/// Kopiert den Arbeitsgang in einen neuen wobei die entsprechenden sachen mit kopiert werden.
		/// </summary>
		public Arbeitsgang Copy()
		{
			//Parameter muss gesetzt werden sonst macht copy mit technologien nicht richtig.
			return Copy(true);
		}

		/// <summary>
		/// Kopiert den Arbeitsgang in einen neuen wobei die entsprechenden sachen mit kopiert werden.
		/// </summary>
		/// <param name="copyRessMatBm">true = mit Ressourcen, Material, Bemerkung kopieren,  false  = ohne Ressourcen, Material, Bemerkung kopieren</param>
		public Arbeitsgang Copy(bool copyRessMatBm)
		{
			// Copying needs a persisted source, because the Beistellungen are read by its ID.
			if(this.IsNew)
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Arbeitsgang kann nicht kopiert werden."));
			// The copy is a new record with its own inserted row and its own lock.
			Arbeitsgang neu = new Arbeitsgang();

			neu.werkbereichID = this.werkbereichID;
			neu.untertypID = this.untertypID;
			neu.bezeichnung = this.bezeichnung;
			neu.beschreibungRTF = this.beschreibungRTF;
			// A plain copy gets a fresh running number. CopyForAuftrag overwrites it with the
			// source number.
			neu.agnummer = new LaufnummerAlpha(NummerTyp.Arbeitsgang, "Arbeitsgang", "aArbeitsgangNummer").Nummer;
			neu.status = this.status;
			neu.canSplit = this.canSplit;
			neu.canEigen = this.canEigen;
			neu.canFremd = this.canFremd;
			neu.einheitKategorie = this.einheitKategorie;
			neu.WerteAusStamm = this.werteAusStamm;
			// The quantity object is shared by reference with the source, not cloned.
			neu.bearbeitungsmenge = this.bearbeitungsmenge;
			neu.langtext = new WindowsControlLibrary.SpecialControls.MehrsprachenText(this.Langtext);
			neu.fremdleistungArtikelID = this.fremdleistungArtikelID;
			// The Eigenleistung is copied against the new owner. copyRessMatBm decides whether
			// resources, material and remarks are included.
			neu.eigen = this.Eigenleistung.Copy(neu, copyRessMatBm);
			neu.agHash = this.agHash;
			neu.fixeKosten = this.fixeKosten;
			neu.überführungsFlag = this.überführungsFlag;
			neu.beistellwert = this.beistellwert;
			neu.lbsBerechnen = this.lbsBerechnen;
			neu.lbsInPreisanfrage = this.lbsInPreisanfrage;
			neu.DurchführungenArt = this.DurchführungenArt;
			neu.restriktiveBDE = this.restriktiveBDE;
			neu.referenzDaten = this.referenzDaten;
			neu.durchschnittDauer = this.DurchschnittDauer;
			neu.fertigungskonzept = this.Fertigungskonzept;

			neu.beistellartikel = new List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt>();
			// Without a loaded list, the Beistellungen are read from the database. Either way each
			// item is cloned, so the copy never shares them with the source.
			if(beistellartikel == null)
			{
				foreach(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt bstart in WaWi.Artikel.Artikelstamm.BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(this.ID))
				{
					neu.beistellartikel.Add(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt.Clone(bstart));
				}
			}
			else
			{
				foreach(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt bstart in beistellartikel)
				{
					neu.beistellartikel.Add(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt.Clone(bstart));
				}
			}
			// The copy is marked as modified so that its first Save writes the row.
			neu.SetModified();
			return neu;
		}

		/// <summary>
		/// Kopiert den Arbeitsgang in einen neuen wobei die entsprechenden sachen mit kopiert werden. Beim kopieren wird eine KopieNummer benutzt und
		/// diese eindeutige Zahl zusammen mit der Nummer wird als Identifizierung verwendet
		/// </summary>
		public Arbeitsgang CopyForAuftrag()
		{
			return CopyForAuftrag(true);
		}
		/// <summary>
		/// Kopiert den Arbeitsgang in einen neuen wobei die entsprechenden sachen mit kopiert werden. Beim kopieren wird eine KopieNummer benutzt und
		/// diese eindeutige Zahl zusammen mit der Nummer wird als Identifizierung verwendet
		/// </summary>
		/// <param name="copyRessMatBm">true = mit Ressourcen, Material, Bemerkung kopieren,  false  = ohne Ressourcen, Material, Bemerkung kopieren</param>
		public Arbeitsgang CopyForAuftrag(bool copyRessMatBm)
		{
			try
			{
				// The copy's insert and save run inside this outer transaction and are rolled back
				// together on failure.
				dbconn.BeginTransaction();

				Arbeitsgang neu = this.Copy(copyRessMatBm);
				// An order copy keeps the master number. Together with the new KopieNummer, this
				// pair identifies it.
				neu.Nummer = this.Nummer;
				neu.kopieNummer = this.GetNextKopieNummer();
				// This makes the Eigenleistung count as entered, so Save does not reject it as
				// empty.
				neu.Eigenleistung.Modified = true;

				neu.Save();
				// The order copy's lock is released immediately. The copy is returned as
				// read-only.
				neu.LeaveEditmode();

				dbconn.Commit();

				return neu;
			}
			catch(Exception ex)
			{
				this.dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren des Arbeitsgangs!{0}", ex.Message));
			}
		}

		/// <summary>
		/// Ermittelt die neue Kopienummer bei einem bereits bestehenden Arbeitsgang. 
		/// </summary>
		private int GetNextKopieNummer()
		{
			// The next copy number for this Arbeitsgangnummer is one more than the highest
			// existing one. For example, existing copies 0, 1 and 2 give 3. When no row has this
			// number, COALESCE yields 0.
			object nextKopienummer = dbconn.getScalar("SELECT COALESCE(MAX(KopieNummer) + 1, 0) FROM arbeitsgang WHERE aArbeitsgangnummer=" + DbTools.ValueToDBValue(agnummer), false);
			if(nextKopienummer != null)
				return Convert.ToInt32(nextKopienummer);
			return 0;
		}

		/// <summary>
		/// ERmittelt den ursprünglichen Arbeitsgang aus der Datenbank zu einem Herstellungsauftrags-AG
		/// </summary>
		/// <param name="agID">AG-ID</param>
		/// <returns>ID des Arbeitsgangs, das tatsächlich im Auftrag verwendet wird.</returns>
		public static int GetStammArbeitsgangID(int agID)
		{
			// This resolves an order copy to its master record by matching the same
			// Arbeitsgangnummer with Kopienummer 0. It returns 0 when no such master exists.
			object oval = User.Current.Datenbankverbindung.getScalar("SELECT stamm.ArbeitsgangID FROM " +
				"arbeitsgang stamm JOIN arbeitsgang ag " +
				"ON ag.aArbeitsgangNummer=stamm.aArbeitsgangNummer AND stamm.Kopienummer=0 " +
				"AND ag.ArbeitsgangID=" + agID.ToString());
			if(oval != null)
				return Convert.ToInt32(oval);
			return 0;
		}

		#region untypnamen
		/// <summary>
		/// Initialisiert die Bezugsinformation für den ersten Load-Vorgang.
		/// </summary>
		private void InitializeEmptyPropertyHistory()
		{
			this.statusHistory = new PropertyHistoryEntry(PROPERTYNAME_STATUS);
			this.canEigenHistory = new PropertyHistoryEntry(PROPERTYNAME_CANEIGEN);
			this.canFremdHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_CANFREMD);
			this.canSplitHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_CANSPLIT);
			this.bezeichnungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BEZEICHNUNG);
			this.beschreibungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BESCHREIBUNG);
			this.nummerHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_NUMMER);
			this.arbeitsganggruppeHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_ARBEITSGANGGRUPPE);
			this.nachfolgerHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_FOLGEARBEITSGANG);
			this.mengeHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_FOLGEARBEITSGANGMENGE);
			this.mengeFixHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_FOLGEARBEITSGANGFIX);
			this.einheitKategorieHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_EINHEITKATEGORIE);
			this.untertypHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_UNTERTYP);
			this.fertigungskonzeptHistory = new PropertyHistoryEntry(FERTIGUNGSKONZEPT);
		}

		/// <summary>
		/// Initialisiert die Bezugsinformation für einen bereits gespeicherten Datensatz.
		/// </summary>
		private void InitializeFilledPropertyHistory()
		{
			// The baseline is taken from the current values, so only later changes produce history
			// messages.
			this.statusHistory = new PropertyHistoryEntry(PROPERTYNAME_STATUS, (status ? STATUS_TRUE : STATUS_FALSE));
			this.canEigenHistory = new PropertyHistoryEntry(PROPERTYNAME_CANEIGEN, (canEigen ? CAN_TRUE : CAN_FALSE));
			this.canFremdHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_CANFREMD, (canFremd ? CAN_TRUE : CAN_FALSE));
			this.canSplitHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_CANSPLIT, (canSplit ? CAN_TRUE : CAN_FALSE));
			// The Fertigungskonzept baseline starts empty even for saved records, so any change is
			// reported without an old value.
			this.fertigungskonzeptHistory = new PropertyHistoryEntry(Arbeitsgang.FERTIGUNGSKONZEPT);
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie einheitKategorie1 = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.GetByID(this.einheitKategorie);
			if(einheitKategorie1 != null)
				this.einheitKategorieHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_EINHEITKATEGORIE, einheitKategorie1.Bezeichnung);
			else
				this.einheitKategorieHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_EINHEITKATEGORIE);
			if(this.bezeichnung == null)
				this.bezeichnungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BEZEICHNUNG);
			else
				this.bezeichnungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BEZEICHNUNG, this.bezeichnung);
			if(this.beschreibungRTF == null)
				this.beschreibungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BESCHREIBUNG);
			else
				this.beschreibungHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_BESCHREIBUNG, Converter.ConvertToTextIfNot(this.beschreibungRTF));
			if(this.agnummer == null)
				this.nummerHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_NUMMER);
			else
				this.nummerHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_NUMMER, this.agnummer);
			// The Untertyp baseline uses the cached object only. When only its ID is loaded, the
			// baseline stays empty.
			if(this.untertyp == null)
				this.untertypHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_UNTERTYP);
			else
				this.untertypHistory = new PropertyHistoryEntry(Arbeitsgang.PROPERTYNAME_UNTERTYP, this.untertyp.Bezeichnung);
		}
		#endregion

		#region Beistellungen
		/// <summary>
		/// Die Beistellung des Arbeitsgangs
		/// </summary>
		public List<WaWi.Artikel.Artikelstamm.BeistellartikelObjekt> Beistellungen
		{
			get
			{
				// Without a cached list, a fresh list is read from the database on every call and
				// is not kept. Changes to that returned list are lost unless it is assigned back
				// through the setter.
				if(this.beistellartikel != null)
					return this.beistellartikel;
				else
					return WaWi.Artikel.Artikelstamm.BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(this.ID);
			}
			set
			{
				this.beistellartikel = value;
			}
		}

		/// <summary>
		/// gibt zurück ob der Arbeitsgang eine Lohnbearbeitung bzw. eine Aussenbearbeitung ist.
		/// </summary>
		public bool IsLohnbearbeitung
		{
			get
			{
				if(!this.CanFremd)
					return false;
				// Outside processing counts as Lohnbearbeitung only when it is allowed and at
				// least one Beistellung exists.
				if(this.Beistellungen == null || this.Beistellungen.Count == 0)
					return false;

				return true;
			}
		}
		private void BeistellungenSpeichern()
		{
			// The list is fixed here, so the items saved are the same ones that are saved below.
			if(this.beistellartikel == null)
				this.beistellartikel = this.Beistellungen;
			foreach(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt bs in this.beistellartikel)
			{
				// The isNew flag tells each item whether its parent row is new.
				bs.Save(this.ID, this.isNew);
			}

			if(this.zulöschendeBeistellungen != null)
			{
				// Items queued for deletion are deleted after the current ones are saved.
				foreach(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt bs in this.zulöschendeBeistellungen)
				{
					bs.Delete();
				}
			}
		}

		public void WertBeistellungenInitialize()
		{
			// The value is recalculated from scratch. Only items of type Beistellung contribute.
			if(this.Beistellungen == null)
				return;

			decimal preis = 0;
			foreach(WaWi.Artikel.Artikelstamm.BeistellartikelObjekt bstart in this.Beistellungen)
			{
				if(bstart.Typ == WaWi.Artikel.Artikelstamm.BeistellartikelObjektTyp.Beistellung)
				{
					switch(bstart.ZuschlagEinheit)
					{
						// ZuschlagEinheit 0 is an absolute surcharge per unit. For example, EP 10,
						// Zuschlag 2 and Menge 3 give (10 + 2) * 3 = 36.
						case 0:
							preis = preis + (bstart.Artikel.EP + bstart.Zuschlag) * bstart.Menge;
							break;
						// ZuschlagEinheit 1 is a percentage surcharge. For example, EP 10,
						// Zuschlag 2 and Menge 3 give 10 * 1.02 * 3 = 30.6.
						case 1:
							preis = preis + (bstart.Artikel.EP * (1 + ((bstart.Zuschlag) / 100))) * bstart.Menge;
							break;
						// Any other surcharge unit adds nothing to the value.
						default:

							break;
					}


				}
			}

			this.beistellwert = preis;
		}
		#endregion Beistellungen

		/// <summary>
		/// OM Eigenschaft Nummer
		/// </summary>
		public string Nummer
		{
			get { return agnummer; }
			set { agnummer = value; }
		}
		/// <summary>
		/// Aktuallisiert die Ressourcen der Eigenleistung wenn diese mit dem Stamm überschrieben werden sollen.
		/// 
		/// </summary>
		/// <returns>Liste der Nicht mehr aktiven Mitarbeiter.</returns>
		public List<EigenleistungRessourcen> UpdateKostenEigenleistungRessourcen()
		{
			List<EigenleistungRessourcen> lmorelöschen = new List<EigenleistungRessourcen>();
			foreach(EigenleistungRessourcen elr in this.Eigenleistung.Ressourcen)
			{
				// With WerteAusStamm, the resource costs are refreshed from master data. The cost
				// object is marked for recalculation in either case.
				if(this.werteAusStamm)
					elr.UpdateKosten();
				this.Kostenobjekt.Modified = true;
				// Operators who are inactive by date or no longer active are only reported here
				// and not removed.
				if(elr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
				{
					if(!(elr.Ressource as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).AktivLautDatum
						|| !(elr.Ressource as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).NochAktiv)
					{
						lmorelöschen.Add(elr);
					}
				}
			}
			return lmorelöschen;
		}

		/// <summary>
		///  Aktuallisiert die Ressourcen der Eigenleistung wenn diese mit dem Stamm überschrieben werden sollen. 
		/// Zusätzlich werden nicht mehr aktive Mitarbeiter und Maschinenpools mit stillgelegten Maschinen rausgenommen
		/// </summary>
		public void UpdateKostenEigenleistungRessourcen(bool nichtMehrAktiveLöschen, ref string messages)
		{
			bool bTitleSetted = false;
			// The loop runs backwards because entries are removed while iterating.
			for(int i = this.Eigenleistung.Ressourcen.Count - 1; i >= 0; i--)
			{
				EigenleistungRessourcen elr = this.Eigenleistung.Ressourcen[i];
				//Werte aus Stamm aktualisierung EL und Ressourcen AK
				if(nichtMehrAktiveLöschen)
				{//löschende Welt
					if(elr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
					{
						if(!(elr.Ressource as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).AktivLautDatum
							|| !(elr.Ressource as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).NochAktiv)
						{
							// The heading for this Arbeitsgang is added once, before its first
							// removed resource.
							if(!bTitleSetted)
							{
								messages += Sprachtools.Translate("Arbeitsgang: {0} - {1}", this.Nummer, this.Bezeichnung) + "\r\n";
								bTitleSetted = true;
							}
							messages += "\t" + Sprachtools.Translate("{0}; {1} ({2})", elr.Ressource.Nummer, elr.Ressource.Bezeichnung, Sprachtools.TranslateVar(elr.Ressource.StrukturTyp.ToString())) + "\r\n";
							this.Eigenleistung.RemoveEigenleistungRessource(elr);
							continue;
						}
					}
					// A machine pool that contains decommissioned machines is removed as a whole.
					if(elr.Ressource is Maschinenpool && (elr.Ressource as Maschinenpool).EnthaeltStillglMaschinen().Count > 0)
					{
						messages += Sprachtools.Translate("Maschinenpool: {0} - {1}", (elr.Ressource as Maschinenpool).Nummer, (elr.Ressource as Maschinenpool).Bezeichnung + "\r\n");
						this.Eigenleistung.RemoveEigenleistungRessource(elr);
						continue;
					}
				}
				// Resources that are kept always get their costs refreshed, regardless of
				// WerteAusStamm.
				elr.UpdateKosten();
				this.Kostenobjekt.Modified = true;
			}
		}

		#region Kalkulation
		/// <summary>
		/// Aktuallisiert die Kosten des Kostenobjekt Kostenobjekt.
		/// </summary>
		private void Kostenberechnung()
		{
			// All totals are reset first, because the method is called again on every access where
			// the cost object reports Modified.
			kostenobjekt.KostenTPLohn = 0;
			kostenobjekt.KostenTPMasch = 0;
			kostenobjekt.KostenTS = 0;
			kostenobjekt.KostenFix = 0;

			// Hier nun die technischen Ressourcen hinzu
			foreach(EigenleistungRessourcen ress in this.Eigenleistung.Ressourcen)
			{
				// Muss abgefragt werden weil auch sonstige Ressourcen vorhanden sein können welche kein Kostenobjekt haben
				if(!(ress.Ressource is IPPSKostenobjekt)) continue;
				// Without WerteAusStamm, the costs come from the resource's own cost object.
				// Otherwise the costs stored on the Eigenleistung entry are used.
				if(!werteAusStamm)
				{
					//Wenn die Werte beim laden nicht aus dem Stamm übernommen werden sollen sondern von der entsprechenden Ressource geholt werden. Verwendung in der ERP
					this.kostenobjekt.KostenTPMasch += (ress.Ressource as IPPSKostenobjekt).Kostenobjekt.KostenTPMasch;
					this.kostenobjekt.KostenTPLohn += (ress.Ressource as IPPSKostenobjekt).Kostenobjekt.KostenTPLohn;
					this.kostenobjekt.KostenTS += (ress.Ressource as IPPSKostenobjekt).Kostenobjekt.KostenTS;
					this.kostenobjekt.KostenFix += (ress.Ressource as IPPSKostenobjekt).Kostenobjekt.KostenFix;
				}
				else
				{
					kostenobjekt.KostenTPLohn += ress.KostenTSminLohn;
					kostenobjekt.KostenTPMasch += ress.KostenTSminMasch;
					kostenobjekt.KostenTS += ress.KostenTAmin;
					kostenobjekt.KostenFix += ress.KostenFix;
				}
			}
		}
		#endregion

		/// <summary>
		/// OM- Eigenschaft EigenleistungID
		/// </summary>
		public Eigenleistung Eigenleistung
		{
			get
			{
				// The Eigenleistung is created lazily, so this getter never returns null.
				if(eigen == null)
				{
					eigen = new Eigenleistung(this, this.IsNew);
				}
				return eigen;
			}
		}

		/// <summary>
		/// Prüft die Validität einer Ressource zum Arbeitsgang
		/// </summary>
		/// <param name="elr">Das Eigenleistungsobjekt welches zu prüfen ist</param>
		/// <param name="hinzufügen">True wenn es sich um eine neu hinzuzufügende Ressource handelt, falls es sich um eine Änderung der Eigenleistung handelt muss dieser Parameter falsch sein</param>
		public bool ArbeitsgangValidateRessource(EigenleistungRessourcen elr, bool hinzufügen)
		{
			try
			{
				if(this.Eigenleistung.ValidateRessourcen(elr, hinzufügen))
					return true;
				return false;
			}
			catch(ArbeitsgangRessourceExistException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Fügt der Eigenleistung eine Ressource hinzu.
		/// </summary>
		/// <param name="elr">Eigenleistungsressourcenobjekt welches hinzugefügt werden soll.</param>
		public void AddEigenleistungRessource(EigenleistungRessourcen elr)
		{
			if(this.Eigenleistung == null)
				throw new ApplicationException(Sprachtools.Translate("Es existiert keine Eigenleistung!"));
			try
			{
				this.Eigenleistung.AddEigenleistungRessource(elr);
			}
			catch(ApplicationException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Ermittelt die Technologien, denen der Arbeitsgang zugeordnet ist.
		/// </summary>
		/// <returns>Liste der Technologien</returns>
		internal List<VerwendetInTechnologieEntry> VerwendetInTechnologieEntries()
		{
			// Unsaved records or records without a number cannot be used in any plan, so the
			// result is empty.
			if(this.ID == 0 || this.isNew || this.agnummer == "")
				return new List<VerwendetInTechnologieEntry>();
			List<VerwendetInTechnologieEntry> returnList = new List<VerwendetInTechnologieEntry>();
			string strStatement =
				"SELECT DISTINCT " +
				"t.technologieid, t.atechnologienummer, t.abezeichnung AS tbezeichnung, f.auftragid, " +
				"tp.posnummer " +
				"FROM technologie t " +
				"JOIN techposition tp ON tp.technologieid = t.technologieid " +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid " +
				"LEFT JOIN Fertigungsauftrag f ON f.technologieid = t.technologieid " +
				"WHERE ag.aarbeitsgangnummer = '" + DatabaseLibrary.DbTools.Escape(this.agnummer) + "' " +
				"ORDER BY t.technologieid";
			using(DatabaseLibrary.IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(strStatement, null))
			{
				while(rd.Read())
				{
					//Nur Technologien mit "Echten" Nummern (also keine Auftragstechnologien) aufnehmen
					if(rd.IsDBNull("auftragid") && !Planung.Technologien.Technologie.IsGUID(rd.GetString("atechnologienummer")))
					{
						VerwendetInTechnologieEntry vitn = new VerwendetInTechnologieEntry();
						vitn.TechnologieID = rd.GetInt32("technologieid");
						vitn.LetzteOberTechnologieID = vitn.TechnologieID;
						vitn.TechnologieNummer = rd.GetString("atechnologienummer");
						vitn.TechnologieBezeichnung = rd.GetString("tbezeichnung");
						vitn.Position = rd.GetString("posnummer");
						returnList.Add(vitn);
					}
				}
			}
			return returnList;
		}


	}

}
