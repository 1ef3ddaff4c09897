using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the settings table "wawieinrichtung" to typed columns. It holds default cost centres and
  /// cost units, payment terms, deadlines, archiving thresholds, flags for stock handling, and
  /// settings for UBL XML and electronic invoices.
  /// </summary>
  public sealed class WawieinrichtungTable : Table
  {
    /// <summary>
    /// aDokPfadERechnungExport [data_type=text]
    /// </summary>
    public readonly TableColumn aDokPfadERechnungExport;

    /// <summary>
    /// AktPeriodeID [data_type=int]
    /// </summary>
    public readonly TableColumn AktPeriodeID;

    /// <summary>
    /// Angebotsfrist [data_type=int]
    /// </summary>
    public readonly TableColumn Angebotsfrist;

    /// <summary>
    /// Angebotswiedervorlagefrist [data_type=int]
    /// </summary>
    public readonly TableColumn Angebotswiedervorlagefrist;

    /// <summary>
    /// AngebotePreisanfragenArchivierenAb [data_type=int]
    /// </summary>
    public readonly TableColumn AngebotePreisanfragenArchivierenAb;

    /// <summary>
    /// Auftragsbestaetigungsfrist [data_type=int]
    /// </summary>
    public readonly TableColumn Auftragsbestaetigungsfrist;

    /// <summary>
    /// bAutomaticImport [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bAutomaticImport;

    /// <summary>
    /// bBestellungenAutomatischArchivieren [data_type=tinyint] [signed=unsigned]
    /// </summary>
    public readonly TableColumn bBestellungenAutomatischArchivieren;

    /// <summary>
    /// BelegeArchivierenAb [data_type=int]
    /// </summary>
    public readonly TableColumn BelegeArchivierenAb;

    /// <summary>
    /// BelegeInKontakteArchivieren [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn BelegeInKontakteArchivieren;

    /// <summary>
    /// bChaotischesLager [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bChaotischesLager;

    /// <summary>
    /// bChargenNrVorschlag [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bChargenNrVorschlag;

    /// <summary>
    /// bEinlagerungErzeugen [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bEinlagerungErzeugen;

    /// <summary>
    /// bGeschaeftspartneranschriftVergleich [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bGeschaeftspartneranschriftVergleich;

    /// <summary>
    /// bKeinePreiseSpeichernEK [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bKeinePreiseSpeichernEK;

    /// <summary>
    /// bKeinePreiseSpeichernVK [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bKeinePreiseSpeichernVK;

    /// <summary>
    /// bKundenpreiseOhneAblaufdatumSpeichern [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bKundenpreiseOhneAblaufdatumSpeichern;

    /// <summary>
    /// bLagerbewegungBeimAbschliessen [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bLagerbewegungBeimAbschliessen;

    /// <summary>
    /// bNurAbgeschlosseneBelegeUeberfuehrbar [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bNurAbgeschlosseneBelegeUeberfuehrbar;

    /// <summary>
    /// bProduktReservieren [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bProduktReservieren;

    /// <summary>
    /// bReparaturlager [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bReparaturlager;

    /// <summary>
    /// bRuestscheinErzeugen [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bRuestscheinErzeugen;

    /// <summary>
    /// bZahlungBedAbgleich [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bZahlungBedAbgleich;

    /// <summary>
    /// BestellBestaetigungsfrist [data_type=int]
    /// </summary>
    public readonly TableColumn BestellBestaetigungsfrist;

    /// <summary>
    /// bBezahlteBelegeImportieren [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bBezahlteBelegeImportieren;

    /// <summary>
    /// DefaultKSTIDEK [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultKSTIDEK;

    /// <summary>
    /// DefaultKSTIDVK [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultKSTIDVK;

    /// <summary>
    /// DefaultKTRIDEK [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultKTRIDEK;

    /// <summary>
    /// DefaultKTRIDVK [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultKTRIDVK;

    /// <summary>
    /// DefaultStuecklistenImportObjekte [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultStuecklistenImportObjekte;

    /// <summary>
    /// DefaultStuecklistenImportOptionen [data_type=int]
    /// </summary>
    public readonly TableColumn DefaultStuecklistenImportOptionen;

    /// <summary>
    /// EKLieferfrist [data_type=int]
    /// </summary>
    public readonly TableColumn EKLieferfrist;

    /// <summary>
    /// EKZahlungsbedingungID [data_type=int]
    /// </summary>
    public readonly TableColumn EKZahlungsbedingungID;

    /// <summary>
    /// eAbrechnungsablauf [data_type=int]
    /// </summary>
    public readonly TableColumn eAbrechnungsablauf;

    /// <summary>
    /// eEKZahlungsart [data_type=char]
    /// </summary>
    public readonly TableColumn eEKZahlungsart;

    /// <summary>
    /// eElektronischeRechnungArt [data_type=char]
    /// </summary>
    public readonly TableColumn eElektronischeRechnungArt;

    /// <summary>
    /// Einlagerungsfrist [data_type=int]
    /// </summary>
    public readonly TableColumn Einlagerungsfrist;

    /// <summary>
    /// eLagerhaltungsstrategie [data_type=char]
    /// </summary>
    public readonly TableColumn eLagerhaltungsstrategie;

    /// <summary>
    /// eNummernvergabe [data_type=char]
    /// </summary>
    public readonly TableColumn eNummernvergabe;

    /// <summary>
    /// eRohstoffAufschlaegeAusweisen [data_type=char]
    /// </summary>
    public readonly TableColumn eRohstoffAufschlaegeAusweisen;

    /// <summary>
    /// eVKZahlungsart [data_type=char]
    /// </summary>
    public readonly TableColumn eVKZahlungsart;

    /// <summary>
    /// ERechnungFormularID [data_type=int]
    /// </summary>
    public readonly TableColumn ERechnungFormularID;

    /// <summary>
    /// GewichtseinheitID [data_type=int]
    /// </summary>
    public readonly TableColumn GewichtseinheitID;

    /// <summary>
    /// KundenAuswertungsArt [data_type=int]
    /// </summary>
    public readonly TableColumn KundenAuswertungsArt;

    /// <summary>
    /// KundenBerechnungsArt [data_type=int]
    /// </summary>
    public readonly TableColumn KundenBerechnungsArt;

    /// <summary>
    /// KundenUntergrenzeA [data_type=int]
    /// </summary>
    public readonly TableColumn KundenUntergrenzeA;

    /// <summary>
    /// KundenUntergrenzeB [data_type=int]
    /// </summary>
    public readonly TableColumn KundenUntergrenzeB;

    /// <summary>
    /// LiefererinnerungVorFrist [data_type=int]
    /// </summary>
    public readonly TableColumn LiefererinnerungVorFrist;

    /// <summary>
    /// LiefererinnerungVorFristEinkauf [data_type=int]
    /// </summary>
    public readonly TableColumn LiefererinnerungVorFristEinkauf;

    /// <summary>
    /// LieferantenAuswertungsArt [data_type=int]
    /// </summary>
    public readonly TableColumn LieferantenAuswertungsArt;

    /// <summary>
    /// LieferantenBerechnungsArt [data_type=int]
    /// </summary>
    public readonly TableColumn LieferantenBerechnungsArt;

    /// <summary>
    /// LieferantenUntergrenzeA [data_type=int]
    /// </summary>
    public readonly TableColumn LieferantenUntergrenzeA;

    /// <summary>
    /// LieferantenUntergrenzeB [data_type=int]
    /// </summary>
    public readonly TableColumn LieferantenUntergrenzeB;

    /// <summary>
    /// Lieferfrist [data_type=int]
    /// </summary>
    public readonly TableColumn Lieferfrist;

    /// <summary>
    /// Lieferpufferzeit [data_type=int]
    /// </summary>
    public readonly TableColumn Lieferpufferzeit;

    /// <summary>
    /// Liefervorlaufzeit [data_type=int]
    /// </summary>
    public readonly TableColumn Liefervorlaufzeit;

    /// <summary>
    /// PositionsnummernSchrittweite [data_type=int] [signed=signed]
    /// </summary>
    public readonly TableColumn PositionsnummernSchrittweite;

    /// <summary>
    /// PreisanfrageBestaetigungsfrist [data_type=int]
    /// </summary>
    public readonly TableColumn PreisanfrageBestaetigungsfrist;

    /// <summary>
    /// PreisanfrageWiedervorlageFrist [data_type=int]
    /// </summary>
    public readonly TableColumn PreisanfrageWiedervorlageFrist;

    /// <summary>
    /// UBLXMLaLieferantNummer [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLaLieferantNummer;

    /// <summary>
    /// UBLXMLaLieferantNummerAutho [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLaLieferantNummerAutho;

    /// <summary>
    /// UBLXMLaSoftwareNummer [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLaSoftwareNummer;

    /// <summary>
    /// UBLXMLaSoftwarePin [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLaSoftwarePin;

    /// <summary>
    /// UBLXMLBenutzerName [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLBenutzerName;

    /// <summary>
    /// UBLXMLBenutzerPW [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLBenutzerPW;

    /// <summary>
    /// UBLXMLCITec [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLCITec;

    /// <summary>
    /// UBLXMLeVersandart [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLeVersandart;

    /// <summary>
    /// UBLXMLPraefixRNr [data_type=text]
    /// </summary>
    public readonly TableColumn UBLXMLPraefixRNr;

    /// <summary>
    /// VersionHash [data_type=binary]
    /// </summary>
    public readonly TableColumn VersionHash;

    /// <summary>
    /// VKZahlungsbedingungID [data_type=int]
    /// </summary>
    public readonly TableColumn VKZahlungsbedingungID;

    /// <summary>
    /// WaWiAuswertungsPeriodeID [data_type=int]
    /// </summary>
    public readonly TableColumn WaWiAuswertungsPeriodeID;

    /// <summary>
    /// WaWiEinrichtungID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WaWiEinrichtungID;

    /// <summary>
    /// Initializes a new instance of the <see cref="WawieinrichtungTable"/>. 
    /// </summary>
    public WawieinrichtungTable(String alias) : base("wawieinrichtung", alias){
      WaWiEinrichtungID = new TableColumn(this, "WaWiEinrichtungID");
      primaryKey = WaWiEinrichtungID; // primary key [data_type=int]
      // The database assigns WaWiEinrichtungID on insert.
      autoInc = true;
      // The four default cost columns come in pairs: KST and KTR, each for EK and VK. Swapping the
      // name strings would silently map the purchase defaults onto the sales columns.
      DefaultKSTIDEK = new TableColumn(this, "DefaultKSTIDEK");
      DefaultKTRIDEK = new TableColumn(this, "DefaultKTRIDEK");
      DefaultKSTIDVK = new TableColumn(this, "DefaultKSTIDVK");
      DefaultKTRIDVK = new TableColumn(this, "DefaultKTRIDVK");
      EKZahlungsbedingungID = new TableColumn(this, "EKZahlungsbedingungID");
      VKZahlungsbedingungID = new TableColumn(this, "VKZahlungsbedingungID");
      // WaWiAuswertungsPeriodeID and AktPeriodeID are plain int columns here. No link to a period
      // table is declared, so the class does not keep them consistent.
      WaWiAuswertungsPeriodeID = new TableColumn(this, "WaWiAuswertungsPeriodeID");
      AktPeriodeID = new TableColumn(this, "AktPeriodeID");
      // The "e"-prefixed columns are char in the summaries, so each holds a single-character code
      // rather than a number.
      eEKZahlungsart = new TableColumn(this, "eEKZahlungsart");
      eVKZahlungsart = new TableColumn(this, "eVKZahlungsart");
      bGeschaeftspartneranschriftVergleich = new TableColumn(this, "bGeschaeftspartneranschriftVergleich");
      bLagerbewegungBeimAbschliessen = new TableColumn(this, "bLagerbewegungBeimAbschliessen");
      // The summary marks bBestellungenAutomatischArchivieren unsigned, while the other b-flags
      // are signed tinyints. Code that writes negative values must not target this column.
      bBestellungenAutomatischArchivieren = new TableColumn(this, "bBestellungenAutomatischArchivieren");
      bRuestscheinErzeugen = new TableColumn(this, "bRuestscheinErzeugen");
      bEinlagerungErzeugen = new TableColumn(this, "bEinlagerungErzeugen");
      // The two import defaults are plain ints. Their meaning is up to the code that reads them.
      DefaultStuecklistenImportOptionen = new TableColumn(this, "DefaultStuecklistenImportOptionen");
      DefaultStuecklistenImportObjekte = new TableColumn(this, "DefaultStuecklistenImportObjekte");
      bBezahlteBelegeImportieren = new TableColumn(this, "bBezahlteBelegeImportieren");
      eAbrechnungsablauf = new TableColumn(this, "eAbrechnungsablauf");
      BelegeArchivierenAb = new TableColumn(this, "BelegeArchivierenAb");
      AngebotePreisanfragenArchivierenAb = new TableColumn(this, "AngebotePreisanfragenArchivierenAb");
      // PositionsnummernSchrittweite is signed. Nothing here stops zero or negative values.
      PositionsnummernSchrittweite = new TableColumn(this, "PositionsnummernSchrittweite");
      // The Frist and Zeit columns are ints without a unit given here. Callers must agree on the
      // unit, since the schema does not enforce one.
      Auftragsbestaetigungsfrist = new TableColumn(this, "Auftragsbestaetigungsfrist");
      Einlagerungsfrist = new TableColumn(this, "Einlagerungsfrist");
      BestellBestaetigungsfrist = new TableColumn(this, "BestellBestaetigungsfrist");
      LiefererinnerungVorFrist = new TableColumn(this, "LiefererinnerungVorFrist");
      PreisanfrageBestaetigungsfrist = new TableColumn(this, "PreisanfrageBestaetigungsfrist");
      Angebotsfrist = new TableColumn(this, "Angebotsfrist");
      Lieferfrist = new TableColumn(this, "Lieferfrist");
      Angebotswiedervorlagefrist = new TableColumn(this, "Angebotswiedervorlagefrist");
      EKLieferfrist = new TableColumn(this, "EKLieferfrist");
      Liefervorlaufzeit = new TableColumn(this, "Liefervorlaufzeit");
      Lieferpufferzeit = new TableColumn(this, "Lieferpufferzeit");
      // The customer and supplier A/B lower limits are separate int columns. No ordering between
      // the A and B limits is enforced here.
      KundenUntergrenzeA = new TableColumn(this, "KundenUntergrenzeA");
      KundenUntergrenzeB = new TableColumn(this, "KundenUntergrenzeB");
      // For suppliers, B is created before A. The order of these assignments does not matter,
      // because each field gets its own name string.
      LieferantenUntergrenzeB = new TableColumn(this, "LieferantenUntergrenzeB");
      LieferantenUntergrenzeA = new TableColumn(this, "LieferantenUntergrenzeA");
      KundenAuswertungsArt = new TableColumn(this, "KundenAuswertungsArt");
      LieferantenAuswertungsArt = new TableColumn(this, "LieferantenAuswertungsArt");
      KundenBerechnungsArt = new TableColumn(this, "KundenBerechnungsArt");
      LieferantenBerechnungsArt = new TableColumn(this, "LieferantenBerechnungsArt");
      bKeinePreiseSpeichernEK = new TableColumn(this, "bKeinePreiseSpeichernEK");
      bKeinePreiseSpeichernVK = new TableColumn(this, "bKeinePreiseSpeichernVK");
      eRohstoffAufschlaegeAusweisen = new TableColumn(this, "eRohstoffAufschlaegeAusweisen");
      bNurAbgeschlosseneBelegeUeberfuehrbar = new TableColumn(this, "bNurAbgeschlosseneBelegeUeberfuehrbar");
      GewichtseinheitID = new TableColumn(this, "GewichtseinheitID");
      PreisanfrageWiedervorlageFrist = new TableColumn(this, "PreisanfrageWiedervorlageFrist");
      BelegeInKontakteArchivieren = new TableColumn(this, "BelegeInKontakteArchivieren");
      // VersionHash is binary, as in the other tables that carry it.
      VersionHash = new TableColumn(this, "VersionHash");
      bProduktReservieren = new TableColumn(this, "bProduktReservieren");
      bReparaturlager = new TableColumn(this, "bReparaturlager");
      bAutomaticImport = new TableColumn(this, "bAutomaticImport");
      bChargenNrVorschlag = new TableColumn(this, "bChargenNrVorschlag");
      bChaotischesLager = new TableColumn(this, "bChaotischesLager");
      eLagerhaltungsstrategie = new TableColumn(this, "eLagerhaltungsstrategie");
      LiefererinnerungVorFristEinkauf = new TableColumn(this, "LiefererinnerungVorFristEinkauf");
      bZahlungBedAbgleich = new TableColumn(this, "bZahlungBedAbgleich");
      bKundenpreiseOhneAblaufdatumSpeichern = new TableColumn(this, "bKundenpreiseOhneAblaufdatumSpeichern");
      // The UBLXML columns are all text in the summaries, so values are stored as strings without
      // length limits taken from this class.
      UBLXMLeVersandart = new TableColumn(this, "UBLXMLeVersandart");
      UBLXMLaSoftwareNummer = new TableColumn(this, "UBLXMLaSoftwareNummer");
      UBLXMLaLieferantNummer = new TableColumn(this, "UBLXMLaLieferantNummer");
      UBLXMLaSoftwarePin = new TableColumn(this, "UBLXMLaSoftwarePin");
      UBLXMLCITec = new TableColumn(this, "UBLXMLCITec");
      UBLXMLBenutzerName = new TableColumn(this, "UBLXMLBenutzerName");
      UBLXMLBenutzerPW = new TableColumn(this, "UBLXMLBenutzerPW");
      eNummernvergabe = new TableColumn(this, "eNummernvergabe");
      eElektronischeRechnungArt = new TableColumn(this, "eElektronischeRechnungArt");
      UBLXMLaLieferantNummerAutho = new TableColumn(this, "UBLXMLaLieferantNummerAutho");
      UBLXMLPraefixRNr = new TableColumn(this, "UBLXMLPraefixRNr");
      ERechnungFormularID = new TableColumn(this, "ERechnungFormularID");
      aDokPfadERechnungExport = new TableColumn(this, "aDokPfadERechnungExport");
    }
  }
}
