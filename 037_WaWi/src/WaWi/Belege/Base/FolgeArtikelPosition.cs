/*
 * Holds one article position of a follow-up document (the IBeleg passed in): its quantities,
 * prices, accounts, agents, stock places and cached objects, all kept in private fields. Each
 * constructor that does work sets the current user, that user's database connection and the FiBu
 * parameters before calling Load. The ID-based constructor fetches the row itself, and the
 * reader-based one uses a row the caller has already positioned. Both compute the GAEB correction
 * last. The reader-based constructor also checks the loaded total price, and for sales documents
 * the gross profit, and reports mismatches as warnings on the document.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using WaWi;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Konsignation;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.Base;
public partial class FolgeArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable
{
  private readonly User user;

  private readonly DB_Connection dbConn;

  private IBeleg beleg;

  private bool disposed_;

  private List<Lagerplanung> lagerPlanungen;

  /// <summary>
  /// The weight starts at a zero value built by GetWertEinheit; the second argument is passed as it
  /// stands.
  /// </summary>
  private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gewicht =
  WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.GetWertEinheit(0M, 19);

  private readonly ZephirEinrichtung einr = ZephirEinrichtung.GetEinrichtung();

  private bool beleglöschen;

  /// <summary>
  /// Static, so a value set here holds for every position in the process, not just this one.
  /// </summary>
  private static bool IgnoreTransferMenge;

  private bool isnew;
  private bool istRetourePos;

  private bool deleted;

  private bool lagerbebucht;

  private bool markiert;

  private readonly Dictionary<TableColumn, object> dictBestellungsPosition = [];

  private ZephirDate fällig1;

  private ZephirDate fällig2;

  /// <summary>
  /// Public and static: once set, it affects all instances until it is reset.
  /// </summary>
  public static bool Only4Import_0_Menge_zulassen;

  public static bool Only4Import_Ignore_ProformaMenge;

  private bool positionsCache;

  private bool wirdGelöscht;

  private ChargenNrVerw chargenNrVerwOhneArtikelLaden;

  private decimal ekp;

  private readonly List<ArtikelObjekt> list_PositionsCache = [];

  private SerienNrVerw serienNrVerwOhneArtikelLaden;

  private decimal ab2reMenge;

  private decimal einzelpreis;

  private decimal abschlagMenge;

  private decimal abgerufeneMenge;

  public decimal gaebKorrekur;

  private decimal getFaktorEkZuPPS;

  private decimal lieferantenrabatt;

  private decimal gesamtpreis;

  private decimal inRechnung;

  private decimal maxMenge;

  private decimal menge;

  private decimal posMengeImHB;

  private decimal qStGewinnBetrag;

  private decimal qStGwStBetrag;

  private decimal qStMwStBetrag;

  private decimal rabatt;

  private decimal retoureMenge;

  private decimal rohertrag;

  private decimal tempÜberführungsMenge;

  private decimal vkpreis;
  private SuperPosTagEnum superPosTag;
  private int belegID;

  private int belegPosition;

  private int bestellungID;

  private int bestellungsPositionID;

  private int fremdleistungFlag;

  private int id;

  private int kostenkontoID;

  private int prozentFürVertreter2;

  private int sammelkontoEKID;

  private int sammelkontoVKID;

  private int stSchlID;

  private int vertreterID1;

  private int vertreterID2;

  private int vorgängerBelegID;

  private int vorgängerPositionID;

  private int verknuepfteFolgeArtikelPositionID;

  private string artikelbezeichnung2Sprachvariante;

  private string artikelbezeichnungSprachvariante;

  /// <summary>
  /// Translated once, when the instance is created, in whatever language is active at that moment.
  /// </summary>
  private string MengeZuGroß = Sprachtools.Translate("Achtung, die abgerufene Menge ist zu groß.");

  private string belegPositionsNummer;

  private Vertreter vertreter1;

  private Vertreter vertreter2;

  private LagerPlatz ausgangslager;

  private LagerPlatz zielLager;

  private string flnotiz;

  private bool rohstoffpreisAbfragen = true;

  private VerbrauchsobjektListe verbrauchsliste;

  private ArtikelDruckAnsicht artikelDruckAnsicht;

  public string gaebKorrekurText;

  private FolgeArtikelPosition verknuepfteFolgeArtikelPosition;

  private FolgePositionsObjektCollection objekte;

  private readonly FiBuParameter fibuParameter;

  private Steuerschlüssel steuerschlüssel;

  private IKontoInterface fibukonto;

  private IKontoInterface sammelkontoEK;

  private IKontoInterface sammelkontoVK;

  private string kurzText;

  private string langText;

  private SuperPosition superPosition;

  /// <summary>
  /// Leaves the readonly fields user, dbConn and fibuParameter null; only derived classes can call
  /// it.
  /// </summary>
  protected FolgeArtikelPosition()
  {
  }

  internal FolgeArtikelPosition(User User, int ID)
  {
    Trace.WriteLine("//@@ 2015-03-16 : FolgeArtikelPosition(User user, int ID) muss noch umgebaut werden!", "><<°>");
    throw new ArgumentNullException("Der Parameter 'Beleg' darf nicht 'null' sein.");
  }

  internal FolgeArtikelPosition(IBeleg Beleg, int ID)
  {
    // A null document is rejected before any field or database access happens.
    beleg = Beleg ?? throw new ArgumentNullException("Der Parameter 'Beleg' darf nicht 'null' sein.");
    id = ID;
    user = User.Current;
    // The connection belongs to the user who is current at construction time, so the position
    // keeps using it even if the current user changes later.
    dbConn = user.Datenbankverbindung;
    fremdleistungFlag = 0;
    fibuParameter = FiBuParameter.GetFibuParameter();

    Trace.WriteLine("FoPos_LD: PosID=" + ID, "><<°>");

    // Joins the position to its order position to get BestellungID and the order quantity as
    // fpPosMengeImHB. It left-joins the predecessor position, so VgBelegID is null when there is
    // none. The ID is an int, so the concatenated SQL contains only digits.
    using (IDataReaderEx dr = dbConn.getResultReaderEx(
        "SELECT eap.*,bap.BestellungID,bap.fpMenge AS fpPosMengeImHB,eapv.BelegID AS VgBelegID FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap " +
        "ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID LEFT JOIN einkaufartikelpositionen eapv " +
        "ON eap.VorgaengerPositionID=eapv.EinkaufArtikelPositionenID " +
        "WHERE eap.EinkaufArtikelPositionenID=" + id, []))
    {
      // A missing row ends construction with an ApplicationException; the using block still
      // disposes the reader.
      if (!dr.Read())
        throw new ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));

      // Load must run while the reader is open and on the row just read.
      Load(dr);
    }

    // Runs after Load so the correction is computed from the loaded fields rather than from
    // defaults.
    gaebKorrekur = Calc_GAEB_Korrektur(false);
  }

  public FolgeArtikelPosition(IBeleg Beleg, IDataReaderEx DR)
  {
    if (Beleg == null)
      throw new ArgumentNullException("Der Parameter 'Beleg' darf nicht 'null' sein.");

    beleg = Beleg;
    // Here belegID comes from the document's own ID through IDatabaseRow, before Load runs.
    belegID = ((IDatabaseRow)beleg).ID;
    user = User.Current;
    dbConn = User.Current.Datenbankverbindung;
    fremdleistungFlag = 0;
    fibuParameter = FiBuParameter.GetFibuParameter();
    Load(DR);
    // Compares the GesamtPreis property with the stored gesamtpreis field. Any result other than
    // Fehlerfrei becomes a warning showing both values, and construction still completes.
    var fehler = BelegBase.WertÜberprüfen(GesamtPreis, gesamtpreis, KonsistenzFehlerTyp.Anderes);
    if (fehler != KonsistenzFehlerTyp.Fehlerfrei)
      beleg.AddWarning(Sprachtools.Translate("Der Gesamtpreis der Position {0} stimmt nicht. Errechnet: ", [belegPositionsNummer]) + GesamtPreis + Sprachtools.Translate(" Gefunden: ") + gesamtpreis, fehler);
    // Only sales document types get the gross profit check.
    if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
    {
      // The Rohertrag value is first converted by the document's GUI_zu_MW with argument 2, so the
      // comparison uses that converted figure against the stored rohertrag.
      var calcRohertrag = beleg.GUI_zu_MW(Rohertrag, 2, null);
      fehler = BelegBase.WertÜberprüfen(calcRohertrag, rohertrag, KonsistenzFehlerTyp.Rohgewinn);
      if (fehler != KonsistenzFehlerTyp.Fehlerfrei)
        beleg.AddWarning(Sprachtools.Translate("Der Rohertrag der Position {0} stimmt nicht. Errechnet: ", [belegPositionsNummer]) + calcRohertrag + Sprachtools.Translate(" Gefunden: ") + rohertrag, fehler);
    }

    // As in the other constructor, this comes last, so the consistency warnings above are based on
    // values without this correction.
    gaebKorrekur = Calc_GAEB_Korrektur(false);
  }
}
