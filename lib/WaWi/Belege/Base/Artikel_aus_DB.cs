using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using ProjektModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Serials;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Artikelposition, wie Beleg_aus_DB sie aus der Datenbank liest: nur die Werte, die der Beleg für
	/// Summen, Skonto und Quellensteuer braucht (Gesamtpreis, Steuerschlüssel, Konten, Kostenstellen).
	/// Wie in Beleg_aus_DB werfen die übrigen Glieder NotImplementedException.
	/// </summary>
	public class Artikel_aus_DB : IArtikelPosition
	{
		private readonly IBeleg beleg;
		private readonly int id;
		private readonly decimal gesamtpreis;
		private readonly int vorgängerPositionID;
		private int sammelkontoEKID;
		private int sammelkontoVKID;
		private IKontoInterface sammelkontoEK;
		private IKontoInterface sammelkontoVK;

		/// <summary>
		/// Ort und bEinkauf nimmt der Konstruktor an, wie Beleg_aus_DB sie liest; die Position braucht sie nicht.
		/// </summary>
		public Artikel_aus_DB(IBeleg Beleg, int ID, bool Skontierbar, decimal GesamtPreis, SachKonto Kostenkonto, Kostenstelle Kostenstelle,
			Kostenstelle Kostenträger, Steuerschlüssel Steuerschlüssel, PositionsTyp PositionsTyp, Steuerschlüssel QStSchlüsselGewinn,
			Steuerschlüssel QStSchlüsselMwSt, Steuerschlüssel QStSchlüsselGwSt, int OrtID, string Ort, int SammelkontoEKID, int SammelkontoVKID,
			bool Einkauf, AlternativPosition AlternativPosition, int VorgängerPositionID, bool EinkaufKonsignation, bool VerkaufKonsignation,
			string BelegPositionsNummer)
		{
			beleg = Beleg ?? throw new ArgumentNullException(nameof(Beleg));
			id = ID;
			this.Skontierbar = Skontierbar;
			gesamtpreis = GesamtPreis;
			FiBuKonto = Kostenkonto;
			this.Kostenstelle = Kostenstelle;
			this.Kostenträger = Kostenträger;
			this.Steuerschlüssel = Steuerschlüssel;
			this.PositionsTyp = PositionsTyp;
			this.QStSchlüsselGewinn = QStSchlüsselGewinn;
			this.QStSchlüsselMwSt = QStSchlüsselMwSt;
			this.QStSchlüsselGwSt = QStSchlüsselGwSt;
			this.OrtID = OrtID;
			sammelkontoEKID = SammelkontoEKID;
			sammelkontoVKID = SammelkontoVKID;
			this.AlternativPosition = AlternativPosition;
			vorgängerPositionID = VorgängerPositionID;
			this.EinkaufKonsignation = EinkaufKonsignation;
			this.VerkaufKonsignation = VerkaufKonsignation;
			this.BelegPositionsNummer = BelegPositionsNummer;
		}

		private static NotImplementedException Fehlt(string Glied)
		{
			return new NotImplementedException(Glied + " in Artikel_aus_DB ist noch nicht implementiert");
		}

		public int ID => id;
		public IBeleg Beleg => beleg;
		public bool Skontierbar { get; set; }
		public PositionsTyp PositionsTyp { get; set; }
		public PositionsTyp Positionstyp => PositionsTyp;
		public AlternativPosition AlternativPosition { get; set; }
		public int VorgängerPositionID => vorgängerPositionID;
		public string BelegPositionsNummer { get; set; }
		public bool EinkaufKonsignation { get; set; }
		public bool VerkaufKonsignation { get; set; }
		public int OrtID { get; set; }
		public IKontoInterface FiBuKonto { get; set; }
		public Kostenstelle Kostenstelle { get; set; }
		public Kostenstelle Kostenträger { get; set; }
		public Steuerschlüssel Steuerschlüssel { get; set; }
		public Steuerschlüssel QStSchlüsselGewinn { get; set; }
		public Steuerschlüssel QStSchlüsselGwSt { get; set; }
		public Steuerschlüssel QStSchlüsselMwSt { get; set; }
		public decimal QStGewinnBetrag { get; set; }
		public decimal QStGwStBetrag { get; set; }
		public decimal QStMwStBetrag { get; set; }

		/// <summary>Menge, Menge je Preis und EKP liest Beleg_aus_DB nicht: 0, 1 und 0.</summary>
		public decimal Menge { get; set; }
		public decimal MengeProPreis { get; set; } = 1M;
		public decimal EKP { get; set; }

		/// <summary>Gesamtpreis der Position (fpGesamtpreis), in der Preisart des Belegs.</summary>
		public decimal GesamtPreis => gesamtpreis;

		public decimal GesamtPreisNetto
		{
			get
			{
				if (beleg.BruttoNetto == BruttoNetto.Netto)
					return gesamtpreis;
				return FMath.Round(FMath.BruttoSteuernAbschlagen(gesamtpreis, (Steuerschlüssel == null) ? 0M : Steuerschlüssel.Steuersatz), beleg.NksBelegwährung);
			}
		}

		public decimal GesamtPreisBrutto
		{
			get
			{
				if (beleg.BruttoNetto == BruttoNetto.Brutto)
					return gesamtpreis;
				return FMath.Round(FMath.NettoSteuernAufschlagen(gesamtpreis, (Steuerschlüssel == null) ? 0M : Steuerschlüssel.Steuersatz), beleg.NksBelegwährung);
			}
		}

		public decimal Steuerbetrag => GesamtPreisBrutto - GesamtPreisNetto;
		public decimal QStGesamtBetrag => QStGewinnBetrag + QStGwStBetrag + QStMwStBetrag;

		public IKontoInterface SammelkontoEK
		{
			get
			{
				if (sammelkontoEK == null && sammelkontoEKID != 0)
					sammelkontoEK = KontoFactory.CreateKonto(User.Current, sammelkontoEKID, KontoArt.Sachkonto);
				return sammelkontoEK;
			}
			set
			{
				sammelkontoEK = value;
				sammelkontoEKID = value == null ? 0 : value.ID;
			}
		}

		public IKontoInterface SammelkontoVK
		{
			get
			{
				if (sammelkontoVK == null && sammelkontoVKID != 0)
					sammelkontoVK = KontoFactory.CreateKonto(User.Current, sammelkontoVKID, KontoArt.Sachkonto);
				return sammelkontoVK;
			}
			set
			{
				sammelkontoVK = value;
				sammelkontoVKID = value == null ? 0 : value.ID;
			}
		}

		/// <summary>Gegenkonto: im Einkauf das Sammelkonto EK, sonst das Sammelkonto VK.</summary>
		public IKontoInterface Sammelkonto
		{
			get { return BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? SammelkontoEK : SammelkontoVK; }
			set
			{
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
					SammelkontoEK = value;
				else
					SammelkontoVK = value;
			}
		}

		public void Dispose()
		{
		}

		public WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner { get => throw Fehlt("Get ZugeordneterGeschäftspartner"); set => throw Fehlt("Set ZugeordneterGeschäftspartner"); }
		public List<ArtikelObjekt> listPositionsCache { get => throw Fehlt("Get listPositionsCache"); }
		public IArtikelPosition VorgängerPosition { get => throw Fehlt("Get VorgängerPosition"); }
		public int VorgängerBelegID { get => throw Fehlt("Get VorgängerBelegID"); }
		public IArtikelPosition VerknuepftePosition { get => throw Fehlt("Get VerknuepftePosition"); }
		public int VerknuepftePositionID { get => throw Fehlt("Get VerknuepftePositionID"); }
		public IDatensatz LagerführungsDatensatz { get => throw Fehlt("Get LagerführungsDatensatz"); }
		public SerialBehandlung SerialBehandlung { get => throw Fehlt("Get SerialBehandlung"); }
		public ChargenBehandlung ChargenBehandlung { get => throw Fehlt("Get ChargenBehandlung"); }
		public ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung { get => throw Fehlt("Get ZeichnungsnummerBehandlung"); }
		public SerienNrVerw SerienNrVerw { get => throw Fehlt("Get SerienNrVerw"); }
		public SerienNrVerw SerienNrVerwOhneArtikelLaden { get => throw Fehlt("Get SerienNrVerwOhneArtikelLaden"); set => throw Fehlt("Set SerienNrVerwOhneArtikelLaden"); }
		public ChargenNrVerw ChargenNrVerw { get => throw Fehlt("Get ChargenNrVerw"); }
		public ChargenNrVerw ChargenNrVerwOhneArtikelLaden { get => throw Fehlt("Get ChargenNrVerwOhneArtikelLaden"); set => throw Fehlt("Set ChargenNrVerwOhneArtikelLaden"); }
		public ZeichnungsNrVerw ZeichnungsNrVerw { get => throw Fehlt("Get ZeichnungsNrVerw"); }
		public void BelegAbhängigeWerteLaden(IBeleg Beleg) { throw Fehlt("BelegAbhängigeWerteLaden()"); }
		public string Bezeichnung1 { get => throw Fehlt("Get Bezeichnung1"); set => throw Fehlt("Set Bezeichnung1"); }
		public string Bezeichnung2 { get => throw Fehlt("Get Bezeichnung2"); set => throw Fehlt("Set Bezeichnung2"); }
		public string KurzText { get => throw Fehlt("Get KurzText"); set => throw Fehlt("Set KurzText"); }
		public string Notizen { get => throw Fehlt("Get Notizen"); set => throw Fehlt("Set Notizen"); }
		public string LangText { get => throw Fehlt("Get LangText"); set => throw Fehlt("Set LangText"); }
		public string FLNotiz { get => throw Fehlt("Get FLNotiz"); set => throw Fehlt("Set FLNotiz"); }
		public string KundenPositionsNummer { get => throw Fehlt("Get KundenPositionsNummer"); set => throw Fehlt("Set KundenPositionsNummer"); }
		public string Bestellnummer { get => throw Fehlt("Get Bestellnummer"); set => throw Fehlt("Set Bestellnummer"); }
		public string Kundenartikelnummer { get => throw Fehlt("Get Kundenartikelnummer"); set => throw Fehlt("Set Kundenartikelnummer"); }
		public string ArtikelNummer { get => throw Fehlt("Get ArtikelNummer"); set => throw Fehlt("Set ArtikelNummer"); }
		public string ArtikelNummer2 { get => throw Fehlt("Get ArtikelNummer2"); set => throw Fehlt("Set ArtikelNummer2"); }
		public string Artikelbezeichnung2Sprachvariante { get => throw Fehlt("Get Artikelbezeichnung2Sprachvariante"); set => throw Fehlt("Set Artikelbezeichnung2Sprachvariante"); }
		public string ArtikelbezeichnungSprachvariante { get => throw Fehlt("Get ArtikelbezeichnungSprachvariante"); set => throw Fehlt("Set ArtikelbezeichnungSprachvariante"); }
		public BasisArtikelPosition BestellungsPosition { get => throw Fehlt("Get BestellungsPosition"); }
		public int BestellungsPositionID { get => throw Fehlt("Get BestellungsPositionID"); }
		public ZephirReadOnlyCollection EinzelObjekte { get => throw Fehlt("Get EinzelObjekte"); }
		public VDAverwendungsschlüssel VDAverwSchl { get => throw Fehlt("Get VDAverwSchl"); set => throw Fehlt("Set VDAverwSchl"); }
		public WaWiEinheit WaWiEinheit { get => throw Fehlt("Get WaWiEinheit"); set => throw Fehlt("Set WaWiEinheit"); }
		public Projekt Projekt { get => throw Fehlt("Get Projekt"); set => throw Fehlt("Set Projekt"); }
		public LagerPlatz ZielLager { get => throw Fehlt("Get ZielLager"); set => throw Fehlt("Set ZielLager"); }
		public ZephirDate bestFälligkeitsDatum { get => throw Fehlt("Get bestFälligkeitsDatum"); set => throw Fehlt("Set bestFälligkeitsDatum"); }
		public ZephirDate FälligkeitsDatum { get => throw Fehlt("Get FälligkeitsDatum"); set => throw Fehlt("Set FälligkeitsDatum"); }
		public ZephirDate FälligkeitsDatum2 { get => throw Fehlt("Get FälligkeitsDatum2"); set => throw Fehlt("Set FälligkeitsDatum2"); }
		public ZephirDate MappedLieferfrist { get => throw Fehlt("Get MappedLieferfrist"); set => throw Fehlt("Set MappedLieferfrist"); }
		public void Delete(bool Bestandzurücksetzen, bool DeletingBeleg, bool IgnorePPScontraints) { throw Fehlt("Delete()"); }
		public Lieferanschrift Lieferanschrift { get => throw Fehlt("Get Lieferanschrift"); set => throw Fehlt("Set Lieferanschrift"); }
		public WaWi.Artikel.Artikelstamm.Artikel Artikel { get => throw Fehlt("Get Artikel"); set => throw Fehlt("Set Artikel"); }
		public BasisArtikel BasisArtikel { get => throw Fehlt("Get BasisArtikel"); }
		public WaWi.Stückliste.Stückliste Stückliste { get => throw Fehlt("Get Stückliste"); set => throw Fehlt("Set Stückliste"); }
		public Lieferantenkatalog Lieferantenartikel { get => throw Fehlt("Get Lieferantenartikel"); set => throw Fehlt("Set Lieferantenartikel"); }
		public Kundenkatalog Kundenartikel { get => throw Fehlt("Get Kundenartikel"); set => throw Fehlt("Set Kundenartikel"); }
		public void RefreshLagerplanungen() { throw Fehlt("RefreshLagerplanungen()"); }
		public void Reload() { throw Fehlt("Reload()"); }
		public void SaveArtikelbezeichnung2Sprachvariante() { throw Fehlt("SaveArtikelbezeichnung2Sprachvariante()"); }
		public void SaveArtikelbezeichnungSprachvariante() { throw Fehlt("SaveArtikelbezeichnungSprachvariante()"); }
		public void SaveDatumsWerte() { throw Fehlt("SaveDatumsWerte()"); }
		public void SaveFLNotiz() { throw Fehlt("SaveFLNotiz()"); }
		public void SaveKurzText() { throw Fehlt("SaveKurzText()"); }
		public void SaveLangText() { throw Fehlt("SaveLangText()"); }
		public void SaveTexte(bool NurSprachVarianten, bool BelegVersionErhöhen) { throw Fehlt("SaveTexte()"); }
		public void Sync_mit_BelegController(IDataReaderEx RD) { throw Fehlt("Sync_mit_BelegController()"); }
		public bool Bestandsführung { get => throw Fehlt("Get Bestandsführung"); }
		public bool Vorgangabgeschlossen() { throw Fehlt("Vorgangabgeschlossen()"); }
		public string[] VorgängerBelegPosInfo() { throw Fehlt("VorgängerBelegPosInfo()"); }
		public string[,] FolgeBelegPosInfo(int EinkaufsArtikelPositionsID, BelegTyp BTyp) { throw Fehlt("FolgeBelegPosInfo()"); }
		public void QuickSave(QuickSaveEnumPos[] Param, WindowsControlLibrary.Base.Helper.Token Token) { throw Fehlt("QuickSave()"); }
		public void QuickSave(QuickSaveEnumPos Param, WindowsControlLibrary.Base.Helper.Token Token) { throw Fehlt("QuickSave()"); }
		public string QuellBelegIdOhneQuellbeleg { get => throw Fehlt("Get QuellBelegIdOhneQuellbeleg"); set => throw Fehlt("Set QuellBelegIdOhneQuellbeleg"); }
		public bool Lagerbebucht { get => throw Fehlt("Get Lagerbebucht"); }
		public int StücklistenImportObjekte { get => throw Fehlt("Get StücklistenImportObjekte"); set => throw Fehlt("Set StücklistenImportObjekte"); }
		public ExportType StücklistenImportType { get => throw Fehlt("Get StücklistenImportType"); set => throw Fehlt("Set StücklistenImportType"); }
		public Vertreter Vertreter1 { get => throw Fehlt("Get Vertreter1"); set => throw Fehlt("Set Vertreter1"); }
		public Vertreter Vertreter2 { get => throw Fehlt("Get Vertreter2"); set => throw Fehlt("Set Vertreter2"); }
		public int VertreterAnteil2 { get => throw Fehlt("Get VertreterAnteil2"); set => throw Fehlt("Set VertreterAnteil2"); }
		public LagerPlatz Ausgangslager { get => throw Fehlt("Get Ausgangslager"); set => throw Fehlt("Set Ausgangslager"); }
		public void Lagerplanung_buchen(bool Planung) { throw Fehlt("Lagerplanung_buchen()"); }
		public void LagerplanungAktualisieren(DateTime FälligkeitsDatum) { throw Fehlt("LagerplanungAktualisieren()"); }
		public WertEinheit Gewicht { get => throw Fehlt("Get Gewicht"); set => throw Fehlt("Set Gewicht"); }
		public WertEinheit BerechneStücklistenGewicht(WaWi.Stückliste.Stückliste SL, decimal Menge) { throw Fehlt("BerechneStücklistenGewicht()"); }
		public decimal EinzelPreis { get => throw Fehlt("Get EinzelPreis"); set => throw Fehlt("Set EinzelPreis"); }
		public int LieferantenartikelID { get => throw Fehlt("Get LieferantenartikelID"); }
		public decimal Lieferantenrabatt { get => throw Fehlt("Get Lieferantenrabatt"); set => throw Fehlt("Set Lieferantenrabatt"); }
		public decimal Rabatt { get => throw Fehlt("Get Rabatt"); set => throw Fehlt("Set Rabatt"); }
		public decimal InRechnung { get => throw Fehlt("Get InRechnung"); set => throw Fehlt("Set InRechnung"); }
		public decimal AbschlagsMenge { get => throw Fehlt("Get AbschlagsMenge"); set => throw Fehlt("Set AbschlagsMenge"); }
		public decimal AbgerufeneMenge { get => throw Fehlt("Get AbgerufeneMenge"); set => throw Fehlt("Set AbgerufeneMenge"); }
		public decimal RetoureMenge { get => throw Fehlt("Get RetoureMenge"); set => throw Fehlt("Set RetoureMenge"); }
		public decimal MaxMenge { get => throw Fehlt("Get MaxMenge"); set => throw Fehlt("Set MaxMenge"); }
		public decimal Marge { get => throw Fehlt("Get Marge"); }
		public int KundenArtikelstammID { get => throw Fehlt("Get KundenArtikelstammID"); set => throw Fehlt("Set KundenArtikelstammID"); }
		public decimal EinzelNettoEKP { get => throw Fehlt("Get EinzelNettoEKP"); }
		public decimal VKpreis { get => throw Fehlt("Get VKpreis"); set => throw Fehlt("Set VKpreis"); }
		public decimal EinzelPreisBrutto { get => throw Fehlt("Get EinzelPreisBrutto"); }
		public decimal EinzelPreisInEinkaufsEinheit { get => throw Fehlt("Get EinzelPreisInEinkaufsEinheit"); }
		public decimal EinzelPreisInEinkaufsEinheitBrutto { get => throw Fehlt("Get EinzelPreisInEinkaufsEinheitBrutto"); }
		public decimal EinzelPreisInEinkaufsEinheitNetto { get => throw Fehlt("Get EinzelPreisInEinkaufsEinheitNetto"); }
		public decimal EinzelPreisNetto { get => throw Fehlt("Get EinzelPreisNetto"); }
		public decimal EinzelPreisNettoNachRabatt { get => throw Fehlt("Get EinzelPreisNettoNachRabatt"); }
		public decimal RabattAbsolutEinzelPreis { get => throw Fehlt("Get RabattAbsolutEinzelPreis"); }
		public decimal RabattAbsolutGesamtPreis { get => throw Fehlt("Get RabattAbsolutGesamtPreis"); }
		public decimal Rohertrag { get => throw Fehlt("Get Rohertrag"); }
		public decimal ZuÜberführendeSeriennummern { get => throw Fehlt("Get ZuÜberführendeSeriennummern"); }
		public int ArtikelID { get => throw Fehlt("Get ArtikelID"); }
		public int BelegID { get => throw Fehlt("Get BelegID"); }
		public bool BelegGeladen { get => throw Fehlt("Get BelegGeladen"); }
		public string BelegPositionsNummerAlternativ { get => throw Fehlt("Get BelegPositionsNummerAlternativ"); set => throw Fehlt("Set BelegPositionsNummerAlternativ"); }
		public int DirektlieferungsAuftragsPositionID { get => throw Fehlt("Get DirektlieferungsAuftragsPositionID"); set => throw Fehlt("Set DirektlieferungsAuftragsPositionID"); }
		public int FremdleistungFlag { get => throw Fehlt("Get FremdleistungFlag"); set => throw Fehlt("Set FremdleistungFlag"); }
		public int FolgeverarbeitungsParentID { get => throw Fehlt("Get FolgeverarbeitungsParentID"); }
		public string EinheitBezeichnung { get => throw Fehlt("Get EinheitBezeichnung"); }
		public decimal EinheitUmrechnungsFaktor { set => throw Fehlt("Set EinheitUmrechnungsFaktor"); }
		public decimal EinheitUmrechnungsFaktorZurAnzeige { get => throw Fehlt("Get EinheitUmrechnungsFaktorZurAnzeige"); }
		public decimal EinheitUmrechnungsFaktorZurBerechnung { get => throw Fehlt("Get EinheitUmrechnungsFaktorZurBerechnung"); }
		public bool bEkVkEinheitenUnterschiedlich { get => throw Fehlt("Get bEkVkEinheitenUnterschiedlich"); }
		public bool bFaktorLagerZuEk { get => throw Fehlt("Get bFaktorLagerZuEk"); set => throw Fehlt("Set bFaktorLagerZuEk"); }
		public bool Direktlieferung { get => throw Fehlt("Get Direktlieferung"); set => throw Fehlt("Set Direktlieferung"); }
		public decimal FaktorEkZuLagerZurAnzeige { get => throw Fehlt("Get FaktorEkZuLagerZurAnzeige"); }
		public decimal FaktorEkZuLagerZurBerechnung { get => throw Fehlt("Get FaktorEkZuLagerZurBerechnung"); }
		public bool HatFolgeposition { get => throw Fehlt("Get HatFolgeposition"); }
		public bool IstRetourePos { get => throw Fehlt("Get IstRetourePos"); set => throw Fehlt("Set IstRetourePos"); }
		public bool KonditionsArtikel { get => throw Fehlt("Get KonditionsArtikel"); set => throw Fehlt("Set KonditionsArtikel"); }
		public decimal PosMengeImHB { get => throw Fehlt("Get PosMengeImHB"); set => throw Fehlt("Set PosMengeImHB"); }
		public bool PositionReservieren { get => throw Fehlt("Get PositionReservieren"); set => throw Fehlt("Set PositionReservieren"); }
		public bool PositionsCache { get => throw Fehlt("Get PositionsCache"); set => throw Fehlt("Set PositionsCache"); }
		public bool bLieferantenartikelMitBasisartikelVerkauf { get => throw Fehlt("Get bLieferantenartikelMitBasisartikelVerkauf"); }
		public bool bVerkaufseinheitAusgewählt { get => throw Fehlt("Get bVerkaufseinheitAusgewählt"); }
		public bool RohstoffpreisAbfragen { get => throw Fehlt("Get RohstoffpreisAbfragen"); set => throw Fehlt("Set RohstoffpreisAbfragen"); }
		public decimal RundungsMengeEkZuLagerRückgerechnet { get => throw Fehlt("Get RundungsMengeEkZuLagerRückgerechnet"); }
		public byte TeilsummenZugehörigkeit { get => throw Fehlt("Get TeilsummenZugehörigkeit"); set => throw Fehlt("Set TeilsummenZugehörigkeit"); }
		public bool TeilabrufZulässig { get => throw Fehlt("Get TeilabrufZulässig"); }
		public void DemandTeilabrufMenge(decimal Abrufmenge) { throw Fehlt("DemandTeilabrufMenge()"); }
		public string Version { get => throw Fehlt("Get Version"); set => throw Fehlt("Set Version"); }
		public string ZeichenKunde { get => throw Fehlt("Get ZeichenKunde"); set => throw Fehlt("Set ZeichenKunde"); }
		public string Zeichnungsnummer { get => throw Fehlt("Get Zeichnungsnummer"); set => throw Fehlt("Set Zeichnungsnummer"); }
		public string OrtName { get => throw Fehlt("Get OrtName"); set => throw Fehlt("Set OrtName"); }
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ) { throw Fehlt("GetMaxLieferMenge()"); }
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, decimal Benötigt) { throw Fehlt("GetMaxLieferMenge()"); }
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen) { throw Fehlt("GetMaxLieferMenge()"); }
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen, decimal Benötigt) { throw Fehlt("GetMaxLieferMenge()"); }
		public int[] ConstraintFeAuftragBelegZuordnungIDs() { throw Fehlt("ConstraintFeAuftragBelegZuordnungIDs()"); }
		public decimal GetMaximaleObjektMengeUmrechnung() { throw Fehlt("GetMaximaleObjektMengeUmrechnung()"); }
		public void GetVorgängerPositionID(out int HauptBelegPositionID, out int FolgeBelegPositionID) { throw Fehlt("GetVorgängerPositionID()"); }
		public bool EinlagerungErzeugen { get => throw Fehlt("Get EinlagerungErzeugen"); }
		public bool Einkaufbedarfsliste { get => throw Fehlt("Get Einkaufbedarfsliste"); set => throw Fehlt("Set Einkaufbedarfsliste"); }
		public bool IstFix { get => throw Fehlt("Get IstFix"); set => throw Fehlt("Set IstFix"); }
		public string LagerKunde { get => throw Fehlt("Get LagerKunde"); set => throw Fehlt("Set LagerKunde"); }
		public bool LebenslaufErzeugen { get => throw Fehlt("Get LebenslaufErzeugen"); set => throw Fehlt("Set LebenslaufErzeugen"); }
		public bool Markiert { get => throw Fehlt("Get Markiert"); set => throw Fehlt("Set Markiert"); }
		public bool RüstscheinErzeugen { get => throw Fehlt("Get RüstscheinErzeugen"); }
		public bool Provisionierbar { get => throw Fehlt("Get Provisionierbar"); set => throw Fehlt("Set Provisionierbar"); }
		public void SetzeParameterFürGebindePosition(IArtikelPosition GebindeträgerPosition, Gebindedefinition gebdef) { throw Fehlt("SetzeParameterFürGebindePosition()"); }
		public int BelegPosition { get => throw Fehlt("Get BelegPosition"); set => throw Fehlt("Set BelegPosition"); }
		public ArtikelDruckAnsicht ArtikelDruckAnsicht { get => throw Fehlt("Get ArtikelDruckAnsicht"); set => throw Fehlt("Set ArtikelDruckAnsicht"); }
		public SuperPosition GehörtZuSuperPosition { get => throw Fehlt("Get GehörtZuSuperPosition"); set => throw Fehlt("Set GehörtZuSuperPosition"); }
		public bool IstSuperPosition { get => throw Fehlt("Get IstSuperPosition"); }
		public SuperPosTagEnum SuperPosTag { get => throw Fehlt("Get SuperPosTag"); set => throw Fehlt("Set SuperPosTag"); }
		public string BelegPositionsNummerAngezeigt { get => throw Fehlt("Get BelegPositionsNummerAngezeigt"); }
		public bool WirdGelöscht { get => throw Fehlt("Get WirdGelöscht"); }
		public decimal TempÜberführungsMenge { get => throw Fehlt("Get TempÜberführungsMenge"); set => throw Fehlt("Set TempÜberführungsMenge"); }
		public int ConstraintFremdleistungID() { throw Fehlt("ConstraintFremdleistungID()"); }
		public int ConstraintPreisanfrageFremdleistungID() { throw Fehlt("ConstraintPreisanfrageFremdleistungID()"); }
		public void Delete() { throw Fehlt("Delete()"); }
		public void Save() { throw Fehlt("Save()"); }
		public void SetPosition() { throw Fehlt("SetPosition()"); }
		public void SetPosition(bool BelegversionErhöhen) { throw Fehlt("SetPosition()"); }
		public ReadOnlyCollection<Lagerplanung> Lagerplanungen { get => throw Fehlt("Get Lagerplanungen"); }
		public void Lagerplanen(LagerplanungsTyp Typ, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Ziellager, Option Option, bool Reservieren) { throw Fehlt("Lagerplanen()"); }
	}
}
