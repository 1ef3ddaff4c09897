using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Data;
using ArtikelModul;
using ArtikelModul.Folgeverarbeitung;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FenvitoReadOnlyCollection = BelegeModul.ZephirReadOnlyCollection;
using FiBuModul;
using GeschäftspartnerModul;
using LagerModul;
using LieferantenkatalogModul;
using ProjektModul;
using ProvisionsgruppenModul;
using StücklistenModul;
using VDA;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System.Collections.ObjectModel;

namespace BelegeModul
{
	/// <summary>
	/// Folgeposition
	/// Kapselt die Daten einer Artikelposition.
	/// </summary>
	public class FolgeArtikelPosition : IArtikelPosition
	{
    /// <summary>
    /// Message thrown by Mengenüberführung when adding a transferred quantity would push a counter
    /// of the predecessor or main position past that position's own Menge.
    /// </summary>
    private const string MengeZuGroß = "Achtung, die abgerufene Menge ist zu groß.";
    /// <summary>
    /// Settings object fetched once per instance; it is read only for the number of decimal places
    /// used when quantities and unit prices are rounded.
    /// </summary>
    WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung einr = WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung();
    /// <summary>
    /// Predecessor position: the source passed to the transfer constructor, or filled lazily by
    /// VorgängerPosition from vorgängerPositionID.
    /// </summary>
    private IArtikelPosition quellPos;
    /// <summary>
    /// Cached main-document position. The transfer constructor fills it from
    /// quellPos.BestellungsPosition, and the BestellungsPosition getter fills it otherwise. Code
    /// that reads this field directly, such as the stock-booking methods, needs one of those paths
    /// to have run first.
    /// </summary>
    private BasisArtikelPosition bestellPos;
    private User user;
    private FolgePositionsObjektCollection objekte;
    private DB_Connection dbConn;
    private IBeleg beleg;
    private int belegID;
    private int bestellungID;
    /// <summary>
    /// -1 means not set yet; Insert passes the value through DB_Connection.NullsafeInt before
    /// writing the foreign key.
    /// </summary>
    private int bestellungsPositionID = -1;
    /// <summary>
    /// Stays -1 when the predecessor is the main position itself; VorgängerPosition then falls back
    /// to BestellungsPosition instead of loading a follow-up row.
    /// </summary>
    private int vorgängerPositionID = -1;
    /// <summary>
    /// 0 means the row has not been inserted yet. The ID getter throws while it is 0, and Insert
    /// sets it from InsertValues_ID.
    /// </summary>
    private int id;
    /// <summary>
    /// Counters of how much of this position's Menge has been carried into later documents. They
    /// are raised or lowered by the Mengenüberführung of a successor position and stored in the
    /// fpAbgerufeneMenge, fpAbschlagMenge, fpRetoureMenge and fpInRechnung columns.
    /// </summary>
    private decimal abgerufeneMenge;
    private decimal abschlagMenge;
    private decimal posMengeImHB;
    private decimal retoureMenge;
    private decimal inRechnung;
    private decimal menge;
    private int belegPosition;
    private int fremdleistungFlag;
    private string belegPositionsNummer;
    /// <summary>
    /// Quantity counted against the predecessor. The transfer constructor caps it at the
    /// predecessor's maximum transferable quantity, and Mengenüberführung adds or subtracts it,
    /// except for Abschlagsrechnungen, which use menge.
    /// </summary>
    private decimal maxMenge;
    private decimal einzelpreis;
    private decimal rabatt;
    /// <summary>
    /// Stored total and gross profit as loaded from the row; the reader constructor compares them
    /// with freshly computed values and only warns on a mismatch.
    /// </summary>
    private decimal gesamtpreis;
    private decimal rohertrag;
    private decimal ekp;

    private ChargenNrVerw chargenNrVerwOhneArtikelLaden = null;
    private SerienNrVerw serienNrVerwOhneArtikelLaden = null;
    /// <summary>
    /// Sales-representative IDs as loaded; 0 means none, and the Vertreter properties then fall
    /// back to the main position's representatives.
    /// </summary>
    private int vertreterID1;
    private int vertreterID2;
    private Vertreter vertreter1;
    private Vertreter vertreter2;
    private int prozentFürVertreter2;
    private bool lagerbebucht;
    private LagerPlatz zielLager;
    private LagerPlatz ausgangslager;
    private ArtikelDruckAnsicht artikelDruckAnsicht;
    /// <summary>
    /// True only for positions built by the transfer constructor; Save uses it to choose the insert
    /// path and clears it after a successful commit.
    /// </summary>
    private bool isnew;
    /// <summary>
    /// Set by setters that forward a changed value to BestellungsPosition (Projekt, Kostenstelle,
    /// Kostenträger, FiBuKonto, ZugeordneterGeschäftspartner), so that Save also saves that main
    /// position.
    /// </summary>
    private bool bestellungsPosGeändert = false;
    /// <summary>
    /// Quantity last accepted through TempÜberführungsMenge; it is held only in memory and never
    /// written by Save.
    /// </summary>
    private decimal tempÜberführungsMenge;
    /// <summary>
    /// Null means the text is inherited from the predecessor; the KurzText and LangText setters
    /// store null when the value equals the predecessor's, so SaveKurzText and SaveLangText write
    /// only texts that differ.
    /// </summary>
    private string kurzText;
    private string langText;
    private WaWiEinrichtung wawieinrichtung;
    private bool positionsCache;
    /// <summary>
    /// GetFaktorEKzuPPS returns this value without querying whenever it is greater than zero.
    /// </summary>
    private decimal getFaktorEKzuPPS;
    private List<ArtikelObjekt> list_PositionsCache = new List<ArtikelObjekt>();

		/// <summary>
		/// Constructor
		/// </summary>
		public FolgeArtikelPosition( User user, int id )
		{
      // id is assigned before the query because the query string is built through the ID property,
      // which throws for 0.
      this.id = id;
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
      fremdleistungFlag = 0;
      wawieinrichtung = WaWiEinrichtung.GetEinrichtung();
      // The join adds BestellungID and the main position's fpMenge under the alias fpPosMengeImHB;
      // Load reads both names, so they have to be present in any reader passed to Load.
      using (IDataReaderEx irdr = dbConn.getResultReaderEx("SELECT eap.*,bap.BestellungID,bap.fpMenge AS fpPosMengeImHB FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID WHERE eap.EinkaufArtikelPositionenID=" + ID))
      {
        // No row for the ID is reported as an ApplicationException. The document is left unset
        // here and is loaded later from belegID by the Beleg property.
        if (!irdr.Read())
          throw new ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
        Load(irdr); //Laden der internen Daten
      }
		}

    /// <summary>
    /// Builds a position from a reader row that the caller has already positioned. The row must
    /// contain every column Load reads, including BestellungID and fpPosMengeImHB.
    /// </summary>
    public FolgeArtikelPosition(IBeleg beleg, IDataReaderEx dr)
    {
      // beleg is set before Load because the consistency checks below need the document for
      // warnings and currency conversion.
      this.beleg = beleg;
      belegID = beleg.ID;

      user = User.Current;
      dbConn = User.Current.Datenbankverbindung;
      fremdleistungFlag = 0;
      wawieinrichtung = WaWiEinrichtung.GetEinrichtung();
      Load(dr);
      //Konsistenz prüfen
      KonsistenzFehlerTyp fehler = BelegBase.WertÜberprüfen(this.GesamtPreis, gesamtpreis);
      if (fehler != KonsistenzFehlerTyp.DatenOK)
        beleg.AddWarning("Der Gesamtpreis der Position " + BelegPositionsNummer + " stimmt nicht. Errechnet: " + GesamtPreis + " Gefunden: " + gesamtpreis, fehler);

      // The computed gross profit is converted to the main currency with 2 decimals so that it
      // matches the form in which Save stores fpRohertrag. Differences are reported under
      // KonsistenzFehlerTyp.Rohgewinn.
      decimal Rohertrag_MW = beleg.GUI_zu_MW(this.Rohertrag, 2);

      fehler = BelegBase.WertÜberprüfen(Rohertrag_MW, rohertrag, KonsistenzFehlerTyp.Rohgewinn);
      if (fehler != KonsistenzFehlerTyp.DatenOK)
        beleg.AddWarning("Der Rohertrag der Position " + BelegPositionsNummer + " stimmt nicht. Errechnet: " + Rohertrag_MW + " Gefunden: " + rohertrag, fehler);
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="beleg">Einkaufbeleg, dem die Position zugeordnet wird</param>
    /// <param name="quellPos">Position, aus der Werte bezogen werden</param>
    /// <param name="menge">Menge, die in die neue Position übernommen wird
    /// </param>
    public FolgeArtikelPosition(IBeleg beleg, IArtikelPosition quellPos, decimal menge)
    {
      // The transfer constructor creates an unsaved position that takes menge from quellPos into
      // document beleg. It validates the source, copies prices, sets the counters according to the
      // document type and picks storage places. Nothing is written until Save, and a zero
      // quantity, an unbooked stock source or a partial proforma transfer throw
      // FenvitoIllegalOperationException.
      BelegTyp belegTyp = beleg.BelegTyp;
      BelegTyp vorBelegTyp = quellPos.Beleg.BelegTyp;
      bool abschlagsrechnung = false;
      if (quellPos.Artikel != null)
        abschlagsrechnung = quellPos.Artikel.BasisArtikel.Bestandführung;
      isnew = true;
      // Fertigungsmeldungen and Umlagerungen skip the credit-limit test. Every other document type
      // tests the partner's limit against the source's net total, not against the transferred
      // share.
      switch (belegTyp)
      {
        case BelegTyp.FertigungsMeldung:
        case BelegTyp.Umlagerung:
         break;
        default:
          Belege.KreditlimitTest(beleg, beleg.Geschäftspartner, quellPos.GesamtPreisNetto, false);
          break;
      }
      // A stock-managed source has to be stock-booked before anything can be derived from it. A
      // Lieferschein source gets a more specific message about serial numbers and stock levels.
      if (quellPos.Bestandsführung && !quellPos.Lagerbebucht)
      {
        string msg;
        if (quellPos.Beleg.BelegTyp == BelegTyp.Lieferschein)
        {
          msg = Sprachtools.Translate("Die Lagerbuchung des Lieferscheins wurde noch nicht gemacht. Stellen Sie sicher, dass Sie im Lieferschein alle Seriennummern eingegeben haben und genügend Bestand vorhanden ist.");
        }
        else
          msg = Sprachtools.Translate("Sie müssen erst die Lagerbebuchung für diesen Beleg durchführen, bevor Sie Folgebelege erstellen können.");
        throw new FenvitoIllegalOperationException(msg);
      }

      // Serial numbers of the source are checked before any field of this position is set, so a
      // failure leaves no partly initialised position.
      Belege.SerialTest(quellPos);
      user = User.Current;
      dbConn = user.Datenbankverbindung;
      this.beleg = beleg;
      belegID = beleg.ID;

      this.quellPos = quellPos;
      fremdleistungFlag = 0;
      wawieinrichtung = WaWiEinrichtung.GetEinrichtung();

      // The cast requires the source's main position to be a BasisArtikelPosition. Any other
      // implementation throws InvalidCastException here.
      bestellPos = (BasisArtikelPosition)quellPos.BestellungsPosition;
      abgerufeneMenge = 0;
      // A Lieferschein may only hold one delivery address. Only the first existing position is
      // compared, because each position added earlier passed the same check.
      if (belegTyp == BelegTyp.Lieferschein &&
        beleg.ArtikelPositionen.Count != 0)
      {
        IArtikelPosition pos = beleg.ArtikelPositionen[0];
        if (!pos.Lieferanschrift.IstGleich(quellPos.Lieferanschrift))
          throw new FenvitoIllegalOperationException(Sprachtools.Translate("In einen Lieferschein können nur Artikel mit derselben Lieferanschrift gezogen werden."));
      }

      // inRechnung starts at the transferred quantity when the source is already fully invoiced,
      // or when the target is a credit note, and at 0 otherwise.
      if (quellPos.InRechnung == quellPos.Menge ||
        belegTyp == BelegTyp.Lieferantengutschrift ||
        belegTyp == BelegTyp.Gutschrift)
        inRechnung = menge; //beim Überführen auf In Rechnung gesetzt
      else inRechnung = 0;
      // Storno, consumption and proforma documents count the whole transfer as invoiced, returned
      // and called off at once. Invoices count it as returned only.
      if (BelegTypen.IsStornobeleg(belegTyp) || BelegTypen.IsVerbrauchsbeleg(belegTyp)
        || BelegTypen.IsProformarechnung(belegTyp))
      {
        inRechnung = menge;
        retoureMenge = menge;
        abgerufeneMenge = menge;
      }
      else if (BelegTypen.IsRechnungsbeleg(belegTyp))
        retoureMenge = menge;
      // A main-document source contributes its own Menge as the main-document quantity, while a
      // follow-up source passes on the value it already carries.
      posMengeImHB = quellPos is BasisArtikelPosition ? quellPos.Menge : quellPos.PosMengeImHB;
      this.menge = menge;
      // The limit is compared by absolute value so that negative transfers work too. For example,
      // menge 10 with a maximum of 6 gives maxMenge 6, while menge -4 with a maximum of -10 keeps
      // maxMenge at -4.
      if (Math.Abs(menge) > Math.Abs(Beleg.MaxÜberführungsmenge(quellPos)))
        maxMenge = Beleg.MaxÜberführungsmenge(quellPos);
      else
        maxMenge = menge;
      // A main-document source is itself the main position. Otherwise the source must be a
      // FolgeArtikelPosition, and its main position's ID is inherited.
      bestellungsPositionID = quellPos is BasisArtikelPosition ? quellPos.ID :
        ((FolgeArtikelPosition)quellPos).BestellungsPosition.ID;
      vorgängerPositionID = quellPos is BasisArtikelPosition ? -1 : quellPos.ID;
      // This check runs only after the counters and IDs are set, so a zero quantity throws before
      // prices are copied but after earlier validation has already run.
      if (this.menge == 0) throw new FenvitoIllegalOperationException(Sprachtools.Translate("Die Menge darf nicht Null sein."));
      einzelpreis = quellPos.EinzelPreis;
      rabatt = quellPos.Rabatt;
      ekp = quellPos.EKP;
      // True when either the global setting or the main position asks for an Einlagerung. It
      // decides the target storage place for Wareneingang and Fertigungsmeldung below.
      bool einlagerung_Erzeugen = Einlagerung || EinlagerungErzeugen;
      bool rüstscheinerzeugen = (Rüstschein || RüstscheinErzeugen);

      // For negative quantities the goods move back, so the target place is chosen from the
      // opposite side. For example, a negative Wareneingang with Einlagerung aims at the default
      // outgoing-goods place, and a negative Lieferschein aims at the main position's target
      // place.
      if (menge < 0)
      {
        if (einlagerung_Erzeugen && ((belegTyp == BelegTyp.Wareneingang) || (belegTyp == BelegTyp.FertigungsMeldung)))
          zielLager = LagerModul.LagerManager.GetWarenausgangsLagerDefaultPlatz();
        else if (belegTyp == BelegTyp.Umlagerung)
          zielLager = quellPos.BestellungsPosition.Ausgangslager;
        else if (belegTyp == BelegTyp.LieferantenLieferschein)
          zielLager = this.PositionsTyp == PositionsTyp.Passivposition ? bestellPos.Ausgangslager : null;
        else if (belegTyp == BelegTyp.Entnahmebeleg)
          zielLager = null;
        else if (belegTyp == BelegTyp.Rüstschein || belegTyp == BelegTyp.InterneLieferung)
          zielLager = LagerManager.GetWareneingangsLagerDefaultPlatz();
        else if (belegTyp == BelegTyp.Lieferschein)
          zielLager = bestellPos.ZielLager;
        else
        {
          // Fallback for negative quantities: keep the target place of the source document.
          zielLager = quellPos.ZielLager; //Ziellager, wie in vorausgehendem Beleg
        }
      }
      else
        if (vorBelegTyp == BelegTyp.Rüstschein && belegTyp == BelegTyp.Lieferschein ||
          belegTyp == BelegTyp.Rückgabebestätigung)
          zielLager = null;
        else if ((belegTyp == BelegTyp.Rücknahmebestätigung)
          || (belegTyp == BelegTyp.Wareneingang) || (belegTyp == BelegTyp.FertigungsMeldung))
        {
          // For incoming documents an Einlagerung wins. Otherwise a Passivposition uses the main
          // position's outgoing place, a source of type Rückgabebestätigung uses the main
          // position's target place, and any other source passes on its own target place.
          if (einlagerung_Erzeugen)
            zielLager = LagerManager.GetWareneingangsLagerDefaultPlatz();
          else
            if (this.PositionsTyp == PositionsTyp.Passivposition)
              zielLager = bestellPos.Ausgangslager;
            else
              if (vorBelegTyp == BelegTyp.Rückgabebestätigung)
                zielLager = bestellPos.ZielLager;
              else
                zielLager = quellPos.ZielLager; // Ziellager wird vom erzeugenden Beleg übernommen
        }
        else
          if (belegTyp == BelegTyp.Gutschrift)
          {
            // Credit notes put serial items on the default KBS place. Other items go to the
            // configured repair storage when it is not null, otherwise to the main position's
            // target place.
            if (this.PositionsTyp == PositionsTyp.Serienstück)
              zielLager = LagerManager.GetKBSLagerDefaultPlatz();
            else
              zielLager = WaWiEinrichtung.GetEinrichtung().ReparaturLager ?? bestellPos.ZielLager;
          }
          else if (belegTyp == BelegTyp.LieferantenLieferschein)
            zielLager = this.PositionsTyp == PositionsTyp.Passivposition ? bestellPos.Ausgangslager : bestellPos.ZielLager;
          else if (belegTyp == BelegTyp.Entnahmebeleg)
            zielLager = bestellPos.Ausgangslager;
          else if (belegTyp == BelegTyp.Fertigungsanforderung)
            zielLager = quellPos.VorgängerPosition.ZielLager;
          else if (belegTyp == BelegTyp.Rüstschein || belegTyp == BelegTyp.WarenRetoureLieferant
            || belegTyp == BelegTyp.InterneLieferung)
            zielLager = LagerManager.GetWarenausgangsLagerDefaultPlatz();
          else if (belegTyp == BelegTyp.Lieferantengutschrift || belegTyp == BelegTyp.Umlagerung)
          {
            // Lieferantengutschriften and Umlagerungen prefer the main position's target place and
            // use the source's own target place only when the source has no main position.
            zielLager = quellPos.BestellungsPosition == null ? quellPos.ZielLager : quellPos.BestellungsPosition.ZielLager;
          }
          else
          {
            zielLager = quellPos.ZielLager;
          }
      // The outgoing place follows the direction of the movement: a positive transfer leaves from
      // where the source left, and a negative one leaves from where the source went.
      ausgangslager = menge >= 0 ? quellPos.Ausgangslager : quellPos.ZielLager;

      // Proforma documents only accept the full quantity of the source. For example, transferring
      // 5 of 8 throws.
      if (BelegTypen.IsProformarechnung(Beleg.BelegTyp))
      {
        if (menge != this.quellPos.Menge)
          throw new FenvitoIllegalOperationException(Sprachtools.Translate("Proformarechnungen können nur per Komplettüberführung erzeugt werden"));
      }
      // Print flags are first adjusted from the source's print view. A non-zero total then always
      // clears DruckUnterdrücken, so a priced position cannot stay hidden in print.
      Belege.DruckFlagsAnpassen(this, quellPos.ArtikelDruckAnsicht);
      if (GesamtPreis != 0)
        ArtikelDruckAnsicht &= ~ArtikelDruckAnsicht.DruckUnterdrücken;
    }

    /// <summary>
    /// Flag kept only in memory for callers; nothing in this class reads it.
    /// </summary>
    public bool PositionsCache
    {
      get { return positionsCache; }
      set { positionsCache = value; }
    }

    /// <summary>
    /// Cache list owned by this position; the getter returns the same list instance every time.
    /// </summary>
    public List<ArtikelObjekt> listPositionsCache
    {
      get { return list_PositionsCache; }
    }

    public LagerPlatz Ausgangslager
    {
      get { return ausgangslager; }
      set { ausgangslager = value; }
    }

    public LagerPlatz ZielLager
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return zielLager; }
      set { zielLager = value; }
    }

    /// <summary>
    /// Reads the global Einlagerung setting on every call, so a change to the settings takes effect
    /// immediately.
    /// </summary>
    public bool Einlagerung
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen; }
    }

    public bool Rüstschein
    {
      [System.Diagnostics.DebuggerStepThrough]
      get{return WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen;}
    }

		#region IArtikelPosition Members

		/// <summary>
		/// Read-only in effect: the getter reads BestellungsPosition, and assignments are discarded
		/// by the empty setter. The same pattern holds for the other properties with empty setters
		/// below.
		/// </summary>
		public string Zeichnungsnummer
		{
			get
			{
				return this.BestellungsPosition.Zeichnungsnummer;
			}
			set
			{
			}
		}

		public string Version
		{
			get
			{
				return this.BestellungsPosition.Version;
			}
			set
			{
			}
		}

		/// <summary>
		/// Forwarded to the main position; this position stores no partial call-off rule of its
		/// own.
		/// </summary>
		public bool TeilabrufZulässig
		{
			get
			{
				return this.BestellungsPosition.TeilabrufZulässig;
			}
		}

    public int FremdleistungFlag
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return this.fremdleistungFlag; }
      set { fremdleistungFlag = value; }
    }

    /// <summary>
    /// The check or registration of the call-off quantity is done entirely by the main position.
    /// </summary>
    public void DemandTeilabrufMenge(decimal abrufmenge)
    {
      BestellungsPosition.DemandTeilabrufMenge(abrufmenge);
    }

		public decimal TempÜberführungsMenge 
		{
     [System.Diagnostics.DebuggerStepThrough]
     get
		 { return this.tempÜberführungsMenge; }
		 // DemandTeilabrufMenge runs first, so if it throws, the stored temporary quantity keeps
		 // its previous value.
		 set
		 {DemandTeilabrufMenge(value);
      this.tempÜberführungsMenge = value;
		 }
		}

    /// <summary>
    /// Sum of the quantities marked for transfer over all single objects; an empty collection gives
    /// 0.
    /// </summary>
    public decimal ZuÜberführendeSeriennummern
    {
      get
      {
        decimal sum = 0;
        foreach (IPositionsEinzelObjekt wsn in this.EinzelObjekte)
          sum += wsn.ÜberführungsMenge;
        return sum;
      }
    }

    /// <summary>
    /// Selection flag held only in memory; it is neither loaded nor saved.
    /// </summary>
    bool markiert = false;
    public bool Markiert
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return markiert; }
      set { markiert = value; }
    }
	  #endregion

    /// <summary>
    /// Übergibt alle seriennummern an den Folgebeleg
    /// </summary>
    void SerialÜbernahme()
    {
      //In die "neue Tabelle" überführen
      foreach (IPositionsEinzelObjekt wsn in this.quellPos.EinzelObjekte)
      {
        //Alle übernehmen die nicht auf Null überführt wurden (Vorgänger)
        if (wsn.ÜberführungsMenge != 0)
        {
          //Prüfung ob Überführung erlaubt
          if (Math.Abs(wsn.ÜberführungsMenge) > Math.Abs(PositionsEinzelObjekt.MaxÜberführungsmenge(wsn, this.beleg.BelegTyp)))
            throw new FenvitoIllegalOperationException(Sprachtools.Translate("seriennummer wurde bereits überführt"));
          // Only single objects of the source with a non-zero transfer quantity are carried over,
          // and each is checked by absolute value against
          // PositionsEinzelObjekt.MaxÜberführungsmenge for this document type. The first one over
          // its limit throws, and objects created before it have already been attached. Save calls
          // this after Insert, so this position's ID already exists for the new objects.
          new FolgePositionsObjekt(this, wsn);
        }
      }
    }

    /// <summary>
    /// Compares by absolute value so that credit and return quantities are checked as well. For
    /// example, 12 against 10 is too large, and so is -12 against 10.
    /// </summary>
    bool MengeZugroß(decimal abgerufen, decimal menge)
    {
      return Math.Abs(abgerufen) > Math.Abs(menge);
    }

    /// <summary>
    /// Adds (positiv true, from Save) or subtracts (false, from Delete) this position's quantity on
    /// the predecessor and main position, both in memory and in the database. It also updates this
    /// position's own counters for invoice and return documents. UpdateVGPosInRechnung controls
    /// whether the predecessor's InRechnung is changed.
    /// </summary>
    void Mengenüberführung(bool positiv, bool UpdateVGPosInRechnung)
    {
      // A zero quantity has nothing to carry over, and proforma documents already set their
      // counters in the transfer constructor, so both return early.
      if (menge == 0) return;

      if (BelegTypen.IsProformarechnung(beleg.BelegTyp))
        return;
      PositionsTyp PosTyp = this.PositionsTyp;
      // Serial items and Passivpositionen skip the overdraw checks and never change the
      // predecessor's InRechnung.
      bool vorteil = (PosTyp == PositionsTyp.Serienstück ||
        PosTyp == PositionsTyp.Passivposition);

      if (vorteil || BelegBase.IsAbschlagsrechnung(beleg))
        UpdateVGPosInRechnung = false;

      // rMenge carries the sign of the operation. For example, deleting a position with maxMenge 6
      // gives rMenge -6. Abschlagsrechnungen count menge instead of maxMenge.
      decimal updateFaktor = positiv ? 1 : -1;
      decimal rMenge;
      if (BelegBase.IsAbschlagsrechnung(beleg))
        rMenge = updateFaktor * menge;
      else
        rMenge = updateFaktor * maxMenge;

      BelegTyp belegTyp = beleg.BelegTyp;
      BelegTyp vorBelegTyp = this.VorgängerPosition.Beleg.BelegTyp;
      bool retoure = BelegTypen.IsRetourebelegEK(belegTyp) ||
        BelegTypen.IsRetourebelegVK(belegTyp);

      bool mengeAnFBUpdaten = false;
      BelegkettenPos bkP = null;
      // Only final Eingangsrechnungen and Rechnungen update the invoiced amount along the document
      // chain. bkP collects the chain positions for the main document, the main position and the
      // predecessor.
      if (!BelegBase.IsAbschlagsrechnung(beleg))
      {
        if (belegTyp == BelegTyp.Eingangsrechnung ||
          belegTyp == BelegTyp.Rechnung)
        {
          mengeAnFBUpdaten = true;
          BelegBase belegBase = this.Beleg as BelegBase;
          if (belegBase != null)
          {
            bkP = new BelegkettenPos(dbConn);
            bkP.GetPosList(this.BestellungsPosition.Beleg.ID, this.BestellungsPosition.ID, this.VorgängerPosition.ID);
          }
          if (PositionsTyp == PositionsTyp.Serienstück ||
            PositionsTyp == PositionsTyp.Passivposition)
          {
            // In invoices, serial items and Passivpositionen are hidden in print: the assignment
            // replaces every other print flag with DruckUnterdrücken.
            this.ArtikelDruckAnsicht = ArtikelDruckAnsicht.DruckUnterdrücken;
          }
        }
      }
      // Invoice and storno documents count the invoiced quantity on the predecessor. For example,
      // a predecessor with Menge 10 and InRechnung 7 rejects adding 4, because 11 exceeds 10.
      if (BelegTypen.IsRechnungsbeleg(belegTyp) ||
        BelegTypen.IsStornobeleg(belegTyp)) 
      {
        if (!vorteil)
          if (positiv && MengeZugroß(this.VorgängerPosition.InRechnung + rMenge, this.VorgängerPosition.Menge)) 
            throw new ApplicationException(MengeZuGroß);
        // Save always passes true, and Delete passes its ignorePPSconstraints argument. When true,
        // the predecessor is removed from the chain list after its InRechnung changes.
        if (UpdateVGPosInRechnung)
        {
          // Menge in der Folgeposition aktualisieren
          VorgängerPosition.InRechnung = VorgängerPosition.InRechnung + rMenge;
          if (bkP != null)
            bkP.Remove_FBPos(VorgängerPosition.ID);
        }
        // When the predecessor is itself a follow-up position, the main position's invoiced
        // quantity is checked too, so that several branches cannot invoice more than the main
        // quantity in total.
        if (this.VorgängerPosition is FolgeArtikelPosition && !vorteil)
        {
          if (positiv && MengeZugroß(this.BestellungsPosition.InRechnung + rMenge, this.BestellungsPosition.Menge))
            throw new ApplicationException(MengeZuGroß);
        }
        // Referenz der Folgeposition aktualisieren
        if (this.VorgängerPosition is FolgeArtikelPosition) 
        {
          dbConn.nonquery("update einkaufartikelpositionen set fpInRechnung=? where einkaufartikelpositionenID=" + this.VorgängerPosition.ID, new Parameter("fpInRechnung", this.VorgängerPosition.InRechnung));
        } 
        else 
        {// upate Position eines Hauptbelegs
          dbConn.nonquery("update bestellungartikelpositionen set fpInRechnung=? where bestellungartikelpositionenID=" + this.VorgängerPosition.ID, new Parameter("fpInRechnung", this.VorgängerPosition.InRechnung));
        }
      }

      // General overdraw check on the called-off quantity. Returns, serial items,
      // Passivpositionen, Wareneingänge, Fertigungsmeldungen and Abschlagsrechnungen are exempt,
      // as is any subtraction.
      if (positiv && !vorteil && !retoure
        && belegTyp != BelegTyp.Wareneingang
        && belegTyp != BelegTyp.FertigungsMeldung
        && !BelegBase.IsAbschlagsrechnung(beleg)
        && MengeZugroß(this.VorgängerPosition.AbgerufeneMenge + rMenge, this.VorgängerPosition.Menge))      
        throw new ApplicationException(MengeZuGroß);

      // Number of passes of the loop below, capped at 2. Each pass updates a different counter of
      // the same predecessor, and the second pass exists only for the document pairs selected
      // here.
      int hbPosRekursion = 1;
      string updateFeld = "";
      Parameter updateMenge;

      // These document pairs update both the returned and the called-off quantity of the
      // predecessor.
      if (belegTyp == BelegTyp.Rückgabebestätigung ||
        belegTyp == BelegTyp.Rücknahmebestätigung ||
        vorBelegTyp == BelegTyp.Auftrag ||
        vorBelegTyp == BelegTyp.Bestellung ||
        vorBelegTyp == BelegTyp.Rückgabebestätigung ||
        vorBelegTyp == BelegTyp.Rücknahmebestätigung)
        hbPosRekursion++;
      else if ((belegTyp == BelegTyp.Lieferantengutschrift &&
        vorBelegTyp == BelegTyp.Wareneingang) ||
        (belegTyp == BelegTyp.Gutschrift &&
        vorBelegTyp == BelegTyp.Lieferschein))
      {
        IArtikelPosition vgP = this.VorgängerPosition;
        IArtikelPosition grP = vgP.VorgängerPosition;
        // At most 30 steps. If neither stop condition is met by then, only one pass is done.
        for (int greatGrandma = 0; greatGrandma < 30; greatGrandma++)
        {
          if (grP == null)
          {
            if (vgP.Beleg.BelegTyp == BelegTyp.Lieferantengutschrift ||
              vgP.Beleg.BelegTyp == BelegTyp.Gutschrift)
              hbPosRekursion++;
            break;
          }

          if (grP.Beleg.BelegTyp == BelegTyp.Lieferschein ||
            grP.Beleg.BelegTyp == BelegTyp.Wareneingang)
          {
            hbPosRekursion++;
            break;
          }

          vgP = grP;
          grP = grP.VorgängerPosition;
        }
      }

      do 
      {
        // Which counter a pass updates depends on the pass and on whether this is a return. A
        // non-return with 2 passes updates RetoureMenge first and then AbgerufeneMenge, and with 1
        // pass only AbgerufeneMenge. A return with 2 passes updates AbgerufeneMenge first and then
        // RetoureMenge, and with 1 pass only RetoureMenge.
        if (hbPosRekursion > 2)
          hbPosRekursion = 2;

        if ((retoure && hbPosRekursion == 1) ||
          (!retoure && hbPosRekursion == 2)) 
        {
          // Menge in der vorhergehenden Position aktualisieren
          if (BelegBase.IsAbschlagsrechnung(beleg))
            updateMenge = null;
          else
          {
            updateFeld = "fpRetoureMenge";
            VorgängerPosition.RetoureMenge = VorgängerPosition.RetoureMenge + rMenge;
            updateMenge = new Parameter(updateFeld, VorgängerPosition.RetoureMenge);
          }
        }
        else 
        {
          if (BelegBase.IsAbschlagsrechnung(beleg))
          {
            updateFeld = "fpAbschlagMenge";
            VorgängerPosition.AbschlagsMenge = VorgängerPosition.AbschlagsMenge + rMenge;
            // The down-payment column is written through DbTools.NullSafeDecimal, matching how
            // Save writes fpAbschlagMenge.
            updateMenge = new Parameter(updateFeld, DbTools.NullSafeDecimal(VorgängerPosition.AbschlagsMenge));
          }
          else
          {
            updateFeld = "fpAbgerufeneMenge";
            VorgängerPosition.AbgerufeneMenge = VorgängerPosition.AbgerufeneMenge + rMenge;
            updateMenge = new Parameter(updateFeld, VorgängerPosition.AbgerufeneMenge);
          }
        }
        if (updateMenge != null)
        {
          // As with InRechnung, the table is chosen by the predecessor's runtime type.
          if (this.VorgängerPosition is FolgeArtikelPosition) 
          {
            dbConn.nonquery("UPDATE einkaufartikelpositionen SET " + updateFeld + "=? WHERE einkaufartikelpositionenID=" + VorgängerPosition.ID, updateMenge);
          } 
          else 
          {
            dbConn.nonquery("UPDATE bestellungartikelpositionen SET " + updateFeld + "=? WHERE bestellungartikelpositionenID=" + VorgängerPosition.ID, updateMenge);
          }

          //Update für RohstoffAufpreise durchführen
          if (this.VorgängerPosition.Artikel != null)
            for (int j = 1; j <= this.VorgängerPosition.Artikel.FolgeverarbeitungsObjekte.Length; j++) 
            {
              if (this.VorgängerPosition.Artikel.FolgeverarbeitungsObjekte[j - 1] is RohstoffAufpreis)
              {
                dbConn.nonquery("UPDATE bestellungartikelpositionen SET " + updateFeld + "=? WHERE bestellungID=" + this.VorgängerPosition.BelegID + " AND BelegPosition=" + (((IPosition)VorgängerPosition.BestellungsPosition).BelegPosition + j), updateMenge);
              }
            }
        }
        hbPosRekursion--;
      } 
      while (hbPosRekursion > 0);

      // This position's own counters change only for the goods credit types, for final invoices
      // that have a chain list, and for Abschlagsrechnungen. Save writes them afterwards, because
      // Save calls this method before its full column update.
      if (retoure)
      {
        if (belegTyp == BelegTyp.GutschriftAnLager ||
          belegTyp == BelegTyp.Warengutschrift)
        {
          retoureMenge = retoureMenge + rMenge;
          abgerufeneMenge = abgerufeneMenge + rMenge;
        }
      }
      else if (mengeAnFBUpdaten && bkP != null)
      {
        // The chain list takes the invoiced change. This position then counts it as invoiced and
        // called off, and the main-document rows behind each follow-up processing object receive
        // the new inRechnung and retoureMenge values.
        bkP.Update_InRechnung(rMenge);
        inRechnung = inRechnung + rMenge;
        abgerufeneMenge = abgerufeneMenge + rMenge;
        if (BelegBase.IsAbschlagsrechnung(beleg))
          AbschlagsMenge = AbschlagsMenge + rMenge;
        //Update für RohstoffAufpreise durchführen
        if (this.Artikel != null)
          for (int j = 1; j <= this.Artikel.FolgeverarbeitungsObjekte.Length; j++)
          {
            dbConn.UpdateValues("bestellungartikelpositionen", "BestellungID=" + BestellungsPosition.BelegID + " AND BelegPosition=" + (((IPosition)BestellungsPosition).BelegPosition + j), new Parameter("fpAbgerufeneMenge", inRechnung), new Parameter("fpRetoureMenge", retoureMenge));
          }
      }
      else
      {
        if (BelegTypen.IsProformarechnung(belegTyp))
        {
          inRechnung += rMenge;
          retoureMenge += rMenge;
          abgerufeneMenge += rMenge;
        }
        else if (BelegBase.IsAbschlagsrechnung(beleg))
        {
          AbschlagsMenge += rMenge;
        }
      }
    }

    public decimal GetFaktorEKzuPPS()
    {
      // Returns the conversion factor from purchase unit to production unit. The first query takes
      // the purchase factor from the supplier article record, the second from the base article of
      // the variant. Each result is the purchase factor, inverted when bFaktorVkZuEk is set, times
      // fpFaktorVKzuPPS when that is non-zero. For example, a purchase factor of 4 with
      // bFaktorVkZuEk gives 0.25, and 0.25 times a production factor of 10 gives 2.5. With no row
      // from either query the factor is 1.
      if (getFaktorEKzuPPS > 0) return getFaktorEKzuPPS;
      decimal faktor2;
      using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT b.fpFaktorVKzuPPS,e.fpFaktorEkZuVk,e.bFaktorVkZuEk FROM einkaufartikelpositionen eap " +
        " JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID" +
        " JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=bap.lieferantenartikelstammid " +
        " LEFT JOIN varianten v ON l.variantenid=v.variantenid " +
        " LEFT JOIN basisartikel b ON b.basisartikelid=v.basisartikelid " +
        " JOIN einkauffaktor e ON e.EKFaktorID=l.EKFaktorID" +
        " WHERE eap.EinkaufArtikelPositionenID=" + id))
      {
        if (rd.Read())
        {
          bool bFaktorVkZuEk = false;
          if (!rd.IsDBNull("bFaktorVkZuEk"))
            bFaktorVkZuEk = rd.GetBoolean("bFaktorVkZuEk");
          decimal faktor1 = rd.GetNullsafeDecimal("fpFaktorEkZuVk");
          // A missing or zero purchase factor counts as 1, so a later inversion cannot divide by
          // zero.
          if (faktor1 == 0)
            faktor1 = 1;
          else if (bFaktorVkZuEk)
            faktor1 = 1 / faktor1;
          faktor2 = rd.GetNullsafeDecimal("fpFaktorVKzuPPS");
          if (faktor2 == 0) return faktor1;
          return faktor1 * faktor2;
        }
      }
      // Fallback when the position has no supplier article or that record has no purchase factor
      // row. It joins the variant (only IDs above 1) and uses the EK factor of its base article.
      using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT b.fpFaktorVKzuPPS,e.fpFaktorEkZuVk,e.bFaktorVkZuEk FROM einkaufartikelpositionen eap " +
        " JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID" +
        " JOIN varianten v ON bap.artikelid=v.variantenid AND v.variantenid>1 " +
        " JOIN basisartikel b ON b.basisartikelid=v.basisartikelid " +
        " JOIN einkauffaktor e ON e.EKFaktorID=b.EKFaktorID" +
        " WHERE eap.EinkaufArtikelPositionenID=" + id))
      {
        if (rd.Read())
        {
          bool bFaktorVkZuEk = false;
          if (!rd.IsDBNull("bFaktorVkZuEk"))
            bFaktorVkZuEk = rd.GetBoolean("bFaktorVkZuEk");
          decimal faktor1 = rd.GetNullsafeDecimal("fpFaktorEkZuVk");
          if (faktor1 == 0)
            faktor1 = 1;
          else if (bFaktorVkZuEk)
            faktor1 = 1 / faktor1;
          faktor2 = rd.GetNullsafeDecimal("fpFaktorVKzuPPS");
          if (faktor2 == 0) return faktor1;
          return faktor1 * faktor2;
        }
      }
      return 1;
    }

    public long BelegBelegNummerQuickLoad(out FenvitoDate datum)
    {
      // Reads the number and outgoing date of this position's own document without loading the
      // document. With no row it returns 0 and leaves datum null.
      datum = null;
      using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT b.DateAusgang,b.belegnummer FROM einkaufbeleg b JOIN einkaufartikelpositionen e ON e.BelegID=b.BelegID WHERE EinkaufArtikelPositionenID=" + id))
      {
        if (rd.Read())
        {
          datum = rd.GetFenvitoDate("DateAusgang");
          return rd.GetInt64("belegnummer");
        }
      }
      return 0;
    }
    /// <summary>
    /// Laden aller benötigten Informationen aus dem DataReader
    /// </summary>
    /// <param name="rd"></param>
    public void Load(IDataRecordEx rd)
    {
      //Primärschlüssel
      this.id = rd.GetInt32("EinkaufArtikelPositionenID");
      // BestellungID and fpPosMengeImHB are not read from einkaufartikelpositionen itself; both
      // callers supply them by joining the main position, and a reader without them fails here.
      this.bestellungID = rd.GetInt32("BestellungID");
      this.abgerufeneMenge = rd.GetDecimal("fpAbgerufeneMenge");
      this.abschlagMenge = rd.GetNullsafeDecimal("fpAbschlagMenge");
      this.retoureMenge = rd.GetDecimal("fpRetoureMenge");
      this.inRechnung = rd.GetDecimal("fpInRechnung");
      this.menge = rd.GetDecimal("fpMenge");
      this.maxMenge = rd.GetDecimal("fpMaxMenge");
      // Set through the property, which assigns the same field as the direct assignments above.
      PosMengeImHB = rd.GetDecimal("fpPosMengeImHB");

      this.belegPosition = rd.GetInt32("BelegPosition");

      // The foreign keys may be NULL in the database, so they go through DBToInt instead of
      // GetInt32.
      this.bestellungsPositionID = DB_Connection.DBToInt(rd["BestellungArtikelPositionenID"]);
      this.vorgängerPositionID = DB_Connection.DBToInt(rd["VorgaengerPositionID"]);
      this.belegID = rd.GetInt32("belegID");
      this.ekp = rd.GetDecimal("fpEKP");
      this.rabatt = rd.GetDecimal("fpRabatt");
      this.rohertrag = rd.GetDecimal("fpRohertrag");
      this.einzelpreis = rd.GetDecimal("fpEinzelpreis");
      this.gesamtpreis = rd.GetDecimal("fpGesamtpreis");

      vertreterID1 = rd.GetNullsafeInt("vertreterID1");
      vertreterID2 = rd.GetNullsafeInt("vertreterID2");
      prozentFürVertreter2 = rd.GetInt32("prozentfuervertreter2");
      lagerbebucht = rd.GetBoolean("bLagerbebucht");
      // The stored integer is cast directly to the flags enum, so unknown bits are kept as they
      // are.
      ArtikelDruckAnsicht = (ArtikelDruckAnsicht)rd.GetInt32("xArtikelDruckAnsicht");

      BelegPositionsNummer = rd.GetString("aBelegPositionsNummer");
      kurzText = rd.GetString("aKurzText");
      langText = rd.GetString("aLangText");

      // Storage places are resolved from nullable IDs through LagerManager. The same lookup serves
      // target and outgoing places.
      zielLager = LagerManager.GetLagerPlatzEx(rd.GetNullsafeInt("LagerPlatzID"));
      ausgangslager = LagerManager.GetLagerPlatzEx(rd.GetNullsafeInt("AusgangslagerplatzID"));
    }
    void Insert()
    {
      // The document is marked modified before the row exists. Only keys and storage places are
      // inserted here; quantities, prices and texts follow in Save's UpdateValues within the same
      // transaction.
      Beleg.SetModified();

      // The new primary key is stored in id, so ID, SerialÜbernahme and the later updates work
      // from this point on.
      id = dbConn.InsertValues_ID("einkaufartikelpositionen",
        new Parameter("BelegID", beleg.ID),
        new Parameter("BestellungArtikelPositionenID", DB_Connection.NullsafeInt(bestellungsPositionID)),
        new Parameter("VorgaengerPositionID", DB_Connection.NullsafeInt(vorgängerPositionID)),
        new Parameter("AusgangslagerplatzID", ausgangslager),
        new Parameter("LagerPlatzID", zielLager));
    }

    /// <summary>
    /// Speichert die Belegpositionsnummer in der Position
    /// </summary>
    public void SetPosition()
    {
      // Writes only the number and display number, so renumbering positions does not need a full
      // Save. Because it goes through ID, the row must already exist.
      dbConn.UpdateValues("einkaufartikelpositionen", "einkaufartikelpositionenID=" + ID,
        new Parameter("BelegPosition", BelegPosition),
        new Parameter("aBelegPositionsNummer", BelegPositionsNummer));
    }

    public void RefreshLagerplanungen()
    {
      // Stock planning belongs to the main position, so the refresh is done there.
      BestellungsPosition.RefreshLagerplanungen();
    }

    public decimal GetMaximaleObjektMengeUmrechnung()
    {
      // Converts Menge into the unit the single objects are counted in. The factor applies only
      // when the sales unit is not selected. The result is rounded to the configured decimals for
      // JaNkArt and to a whole number otherwise. For example, Menge 2.5 with factor 4 gives 10,
      // while 2.5 with factor 1 rounds to 2 under Math.Round's default round-half-to-even.
      decimal temp = 0M;
      if (bVerkaufseinheitAusgewählt)
        temp = Menge;

      else
        temp = Menge * FaktorEinheitZuVKZurBerechnung;
      if (SerialBehandlung == SerialBehandlung.JaNkArt)
        return Math.Round(temp, einr.MengenangabenNKS);
      else
        return Math.Round(temp);
    }

    /// <summary>
    /// Datensatz der Lagerführung aus der Hauptbelegposition
    /// </summary>
    /// <result />
    public IDatensatz LagerführungsDatensatz
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        // Stock records live on the main position; this position has no stock record of its own.
        return BestellungsPosition.LagerführungsDatensatz;
      }
    }

    #region Properties

    /// <summary>
    /// Gibt den Beleg zurück
    /// </summary>
    /// <result />
    public IBeleg Beleg
    {
      get
      {
        // Loaded lazily from belegID. The loaded document's entry for this ID is then replaced by
        // this instance, so that the document and the caller share one object and its unsaved
        // state.
        if (beleg == null)
        {
          beleg = Belege.BelegLaden(belegID);
          //Artikelliste prüfen und korrigieren 		 
          for (int i = 0; i < beleg.Positionen.Count; i++)
          {
            if (beleg.Positionen[i] is FolgeArtikelPosition &&
            ((FolgeArtikelPosition)beleg.Positionen[i]).ID == this.ID)
            {
              beleg.Positionen[i] = this;
              break;
            }
          }
        }
        return beleg;
      }
    }

    public bool HatFolgeposition
    {
      get
      {
        // Reads the field beleg, so the document must already be set or loaded. A non-zero counter
        // marks a follow-up, with InRechnung counting only for non-Passivpositionen, and invoice,
        // credit-note and proforma documents never count as having one. For example,
        // abgerufeneMenge 5 with inRechnung 0 gives true without a query, while a non-zero
        // inRechnung is confirmed by looking for a row that names this position as predecessor.
        BelegTyp bTyp = beleg.BelegTyp;
        bool hasFolgeData = (this.abgerufeneMenge != 0 || this.retoureMenge != 0 ||
          (this.inRechnung != 0 && this.PositionsTyp != PositionsTyp.Passivposition))
          && !BelegTypen.IsRechnungsbeleg(bTyp) &&
          !BelegTypen.IsGutschriftbeleg(bTyp) && !BelegTypen.IsProformarechnung(bTyp);
        if (hasFolgeData && this.inRechnung != 0)
        {
          object aussneo = dbConn.gettext("SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE VorgaengerPositionID=" + id);
          hasFolgeData = aussneo != null;
        }
        return hasFolgeData;
      }
    }

    /// <summary>
    /// Ruft die Einzelobjekte der Position ab
    /// </summary>
    /// <result />
    public FenvitoReadOnlyCollection EinzelObjekte
    {
      get
      {
        // Created on first access and then reused, so objects added through SerialÜbernahme are
        // saved by the same collection instance in Save.
        if (objekte == null)
        {
          objekte = new FolgePositionsObjektCollection(this);
        }
        return objekte;
      }
    }

    /// <summary>
    /// die Position des Hauptbelegs, auf die sich diese Folgeposition bezieht.
    /// </summary>
    /// <result />
    public IArtikelPosition BestellungsPosition
    {
      get
      {
        // Loaded on first access through the document, which may itself be loaded here.
        // Document-dependent values such as the tax key and delivery address are loaded right away
        // for this document.
        if (this.bestellPos == null)
        {
          this.bestellPos=(BasisArtikelPosition)this.Beleg.QueryHauptBelegPos(this.bestellungID,this.bestellungsPositionID);
          this.bestellPos.BelegAbhängigeWerteLaden(this.Beleg);
        }
        return this.bestellPos;
      }
    }

    public int BestellungsPositionID { [System.Diagnostics.DebuggerStepThrough] get { return bestellungsPositionID; } }

    public int BestellungID { [System.Diagnostics.DebuggerStepThrough] get { return bestellungID; } }

    /// <summary>
    /// die Position, über die diese Folgeposition erzeugt wurde.
    /// </summary>
    /// <result />
    /// <remarks>
    /// Dies kann einer weitere Folgeposition oder die ursprüngliche Position sein.
    /// </remarks>
    public IArtikelPosition VorgängerPosition
    {
      get
      {
        // Without a valid predecessor ID, the main position is the predecessor. Otherwise a new
        // instance is read through the ID constructor, and that instance loads its own predecessor
        // only when asked.
        if (this.quellPos == null)
        {
          if (!DatensatzToolkit.IsValidID(this.vorgängerPositionID))
            this.quellPos = this.BestellungsPosition;
          else
            this.quellPos = new FolgeArtikelPosition(this.user, this.vorgängerPositionID);
        }
        return this.quellPos;
      }
    }

    public void GetVorgängerPositionID(out int hauptBelegPositionID, out int folgeBelegPositionID)
    {
      // Returns the stored IDs without loading anything; -1 means the ID was not set.
      hauptBelegPositionID = bestellungsPositionID;
      folgeBelegPositionID = vorgängerPositionID;
    }

    public string[] VorgängerBelegPosInfo()
    {
      // Returns five display strings: document heading (type, number and date), position number,
      // quantity with purchase unit, description and document ID. The query reads the predecessor
      // follow-up row when vorgängerPositionID is positive, and the main position otherwise. All
      // five stay empty if no row is found.
      string[] sa = { "", "", "", "", "" };
      string rdString = this.vorgängerPositionID > 0 ?
        "SELECT e.fpMenge,ekf.aEKEinheit,b.belegnummer,b.belegtyp,b.dateErstellung,e.abelegpositionsnummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e " +
        "JOIN einkaufbeleg b ON b.belegid=e.belegid AND e.einkaufartikelpositionenid=" + this.vorgängerPositionID +
        " JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=e.bestellungartikelpositionenid " +
        "LEFT JOIN einkauffaktor ekf ON ekf.ekfaktorid=p.ekfaktorid" :
        "SELECT p.fpMenge,ekf.aEKEinheit,b.belegnummer,b.belegtyp,b.dateErstellung,p.abelegpositionsnummer,p.aBez1,p.bestellungID AS BelegID FROM einkaufbeleg b " +
        "JOIN bestellungartikelpositionen p ON b.belegid=p.bestellungid AND p.bestellungartikelpositionenid=" + this.bestellungsPositionID +
        " LEFT JOIN einkauffaktor ekf ON ekf.ekfaktorid=p.ekfaktorid";
      using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(rdString))
      {
        if (rd.Read())
        {
          sa[0] = Sprachtools.Translate("{0} {1} vom {2}", ((BelegTyp)rd.GetInt32("belegtyp")).ToString(),
            rd.GetInt64("belegnummer").ToString(),
            rd.GetDateTime("dateErstellung").ToShortDateString());
          sa[1] = rd.GetNullsafeString("abelegpositionsnummer");
          sa[2] = rd.GetNullsafeDecimal("fpMenge").ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + rd.GetNullsafeString("aEKEinheit");
          sa[3] = rd.GetNullsafeString("aBez1");
          sa[4] = rd.GetNullsafeString("BelegID");
        }
      }
      return sa;
    }

    public string[,] FolgeBelegPosInfo(int einkaufsArtikelPositionsID, BelegTyp bTyp)
    {
      string[,] FBInfo;
      string mengenNKS = "n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS;
      // Lists the follow-up positions whose predecessor is the given ID as rows of five strings,
      // in the same layout as VorgängerBelegPosInfo. The count is taken first to size the array,
      // and the read loop stops at that count even if more rows come back.
      int folgebelegCount = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) " +
        "FROM einkaufartikelpositionen e " +
        "JOIN einkaufbeleg b ON b.belegid=e.belegid WHERE VorgaengerPositionID=" + einkaufsArtikelPositionsID));
      if (folgebelegCount > 0)
      {
        FBInfo = new string[folgebelegCount, 5];
        string rdString2 = "SELECT e.fpMenge,ekf.aEKEinheit,b.belegnummer,b.belegtyp,b.dateErstellung,e.abelegpositionsnummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e " +
          "JOIN einkaufbeleg b ON b.BelegID=e.BelegID " +
          "JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=e.bestellungartikelpositionenid " +
          "LEFT JOIN einkauffaktor ekf ON ekf.ekfaktorid=p.ekfaktorid " +
          "WHERE VorgaengerPositionID=" + einkaufsArtikelPositionsID;
        using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(rdString2))
        {
          for (int i = 0; i < folgebelegCount && rd.Read(); i++)
          {
            FBInfo[i, 0] = Sprachtools.Translate("{0} {1} vom {2}", ((BelegTyp)rd.GetInt32("belegtyp")).ToString(),
              rd.GetInt64("belegnummer").ToString(),
              rd.GetDateTime("dateErstellung").ToShortDateString());
            FBInfo[i, 1] = rd.GetNullsafeString("abelegpositionsnummer");
            FBInfo[i, 2] = rd.GetNullsafeDecimal("fpMenge").ToString(mengenNKS) + " " + rd.GetNullsafeString("aEKEinheit");
            FBInfo[i, 3] = rd.GetNullsafeString("aBez1");
            FBInfo[i, 4] = rd.GetNullsafeString("BelegID");
          }
        }
        return FBInfo;
      }
      else if (bTyp == BelegTyp.Bestellung || bTyp == BelegTyp.Auftrag)
      {
        folgebelegCount = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) " +
          "FROM einkaufartikelpositionen e " +
          "JOIN einkaufbeleg b ON b.BelegID=e.BelegID WHERE e.VorgaengerPositionID IS NULL AND e.BestellungartikelpositionenID=" +
          this.BestellungsPositionID));
        if (folgebelegCount > 0)
        {
          FBInfo = new string[folgebelegCount, 5];
          string rdString2 = "SELECT e.fpMenge,ekf.aEKEinheit,b.belegnummer,b.belegtyp,b.dateErstellung,e.abelegpositionsnummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e " +
            "JOIN einkaufbeleg b ON b.belegid=e.belegid " +
            "JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=e.bestellungartikelpositionenid " +
            "LEFT JOIN einkauffaktor ekf ON ekf.ekfaktorid=p.ekfaktorid " +
            "WHERE e.VorgaengerPositionID IS NULL AND e.bestellungartikelpositionenid=" + this.BestellungsPositionID;
          using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(rdString2))
          {
            for (int i = 0; i < folgebelegCount && rd.Read(); i++)
            {
              FBInfo[i, 0] = Sprachtools.Translate("{0} {1} vom {2}", ((BelegTyp)rd.GetInt32("belegtyp")).ToString(),
                rd.GetInt64("belegnummer").ToString(),
                rd.GetDateTime("dateErstellung").ToShortDateString());
              FBInfo[i, 1] = rd.GetNullsafeString("abelegpositionsnummer");
              FBInfo[i, 2] = rd.GetNullsafeDecimal("fpMenge").ToString(mengenNKS) + " " + rd.GetNullsafeString("aEKEinheit");
              FBInfo[i, 3] = rd.GetNullsafeString("aBez1");
              FBInfo[i, 4] = rd.GetNullsafeString("BelegID");
            }
          }
          return FBInfo;
        }
      }
      return null;
    }

    /// <summary>
    /// ID der Position
    /// </summary>
    /// <result />
    public int ID 
    {
      get
      {
        // Throws instead of returning 0, so any use before Insert fails loudly rather than writing
        // to or reading from row 0.
        if (id == 0)
          throw new InvalidOperationException(Sprachtools.Translate("Der Datensatz wurde noch nicht erzeugt eine Anfrage auf die ID ist ungültig"));
        return id;
      }

    }

    /// <summary>
    /// ID vom Beleg zu dem ich gehöre
    /// </summary>
    /// <result />
    public int BelegID { [System.Diagnostics.DebuggerStepThrough] get { return belegID; } }

    /// <summary>
    /// Prüft ob der beleg bereits geladen ist
    /// </summary>
    /// <result />
    public bool BelegGeladen
    {
      get
      {
        return beleg != null;
      }
    }

    /// <summary>
    /// Preis eines einzelnen Artikels
    /// </summary>
    /// <result />
    public decimal EinzelPreis
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return einzelpreis; }
      set { einzelpreis = value; }
    }

    public decimal EinzelPreisInEinkaufsEinheit
    {
      get
      {
        // The unit price is converted to the purchase unit only when the sales unit is selected,
        // and is then rounded to the maximum configured decimals.
        decimal temp = this.einzelpreis;
        if (bVerkaufseinheitAusgewählt)
          temp = einzelpreis * EinheitUmrechnungsFaktorZurBerechnung;
        return Math.Round(temp, einr.MengenAngabenMaxNKS);
      }
    }
    /// <summary>
    /// Anzahl aller Artikel der Position die abgerufenen wurden
    /// </summary>
    /// <result />
    public decimal AbgerufeneMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return abgerufeneMenge; }
      set { abgerufeneMenge = value; }
    }

    /// <summary>
    /// Anzahl aller Artikel der Position die in Rechnung wurden
    /// </summary>
    /// <result />
    public decimal InRechnung
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return inRechnung; }
      set { inRechnung = value; }
    }

    /// <summary>
    /// Anzahl aller Artikel der Position die als Abschlagsrechnung berechnet wurden
    /// </summary>
    /// <result />
    public decimal AbschlagsMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return abschlagMenge; }
      set { abschlagMenge = value; }
    }

    /// <summary>
    /// Menge der Position im Hauptbeleg
    /// </summary>
    /// <result />
    public decimal PosMengeImHB
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return posMengeImHB; }
      set { posMengeImHB = value; }
    }

    /// <summary>
    /// Anzahl aller Artikel der Position die reklmiert wurden
    /// </summary>
    /// <result />
    public decimal RetoureMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return retoureMenge; }
      set { retoureMenge = value; }
    }

    /// <summary>
    /// Menge der Position
    /// </summary>
    /// <result />
    public decimal Menge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return menge; }
      set { menge = value; }
    }

    public decimal FaktorEinheitZuVKZurAnzeige
    {
      // Unit factors always come from the main position; this position stores none of its own.
      get { return BestellungsPosition.FaktorEinheitZuVKZurAnzeige; }
    }

    public decimal FaktorEinheitZuVKZurBerechnung
    {
      get { return BestellungsPosition.FaktorEinheitZuVKZurBerechnung; }
    }

    public bool bFaktorVkZuEk
    {
      get
      {
        return BestellungsPosition.bFaktorVkZuEk;
      }
      set
      {
      }
    }

    public decimal MaxMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return maxMenge; }
      set { maxMenge = value; }
    }

    /// <summary>
    /// Positionsnummer im aktuellen Beleg
    /// </summary>
    /// <result />
    public int BelegPosition
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return belegPosition; }
      set { belegPosition = value; }
    }
    /// <summary>
    /// Positionsnummer als string
    /// </summary>
    /// <result />
    public string BelegPositionsNummer
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return belegPositionsNummer; }
      set { belegPositionsNummer = value; }
    }

    public string BelegPositionsNummerAngezeigt
    {
      get
      {
        // With manual position numbers enabled in the document's print settings, the main
        // position's alternative number is shown instead of the stored one.
        if ((Beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
          return BelegPositionsNummerAlternativ;
        else
          return BelegPositionsNummer;
      }
    }

    public string KundenPositionsNummer
    {
      get
      {
        return BestellungsPosition.KundenPositionsNummer;
      }
      set
      {
      }
    }

    public string ZeichenKunde
    {
      get
      {
        return BestellungsPosition.ZeichenKunde;
      }
      set
      {
      }
    }

    public string LagerKunde
    {
      get
      {
        return BestellungsPosition.LagerKunde;
      }
      set
      {
      }
    }

    public VDAverwendungsschlüssel VDAverwSchl
    {
      get
      {
        return BestellungsPosition.VDAverwSchl;
      }
      set
      {
      }
    }

    public string QuellBelegIdOhneQuellbeleg
    {
      get
      {
        return BestellungsPosition.QuellBelegIdOhneQuellbeleg;
      }
      set
      {
      }
    }

    /// <summary>
    /// Status, ob für die Position die Lagerung schon gebucht wurde
    /// </summary>
    /// <result />
    public bool Lagerbebucht
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return lagerbebucht; }
      set { lagerbebucht = value; }
    }

    /// <summary>
    /// Druckansicht der Position im Beleg
    /// </summary>
    /// <result />
    public ArtikelDruckAnsicht ArtikelDruckAnsicht
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return artikelDruckAnsicht; }
      set { artikelDruckAnsicht = value; }
    }

    public string BelegPositionsNummerAlternativ
    {
      get
      {
        return BestellungsPosition.BelegPositionsNummerAlternativ;
      }
      set
      {
      }
    }

    public ProjektModul.Projekt Projekt
    {
      get
      {
        return (this.BestellungsPosition.Projekt);
      }
      set
      {
        // A different project is pushed to the main position and marked so that Save also saves
        // that position; an equal value changes nothing.
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.Projekt, value))
        {
          this.BestellungsPosition.Projekt = value;
          this.bestellungsPosGeändert = true;
        }
      }
    }

    public AlternativPosition AlternativPosition
    {
      get
      {
        return this.BestellungsPosition.AlternativPosition;
      }
      set
      {
      }
    }

    public bool Skontierbar
    {
      get
      {
        return this.BestellungsPosition.Skontierbar;
      }
      set
      {
      }
    }

    public bool Provisionierbar
    {
      get
      {
        return BestellungsPosition.Provisionierbar;
      }
      set
      {
      }
    }

    public bool PositionReservieren
    {
      get
      {
        return BestellungsPosition.PositionReservieren;
      }
      set
      {
      }
    }

    public bool Direktlieferung
    {
      get
      {
        return this.BestellungsPosition.Direktlieferung;
      }
      set
      {
      }
    }

    public int DirektlieferungsAuftragsPositionID
    {
      get
      {
        return this.BestellungsPosition.DirektlieferungsAuftragsPositionID;
      }
      set
      {
      }
    }

    public decimal EinheitUmrechnungsFaktor
    {
      set
      {
      }
    }

    public decimal EinheitUmrechnungsFaktorZurAnzeige
    {
      get
      {
        return BestellungsPosition.EinheitUmrechnungsFaktorZurAnzeige;
      }
    }

    public decimal EinheitUmrechnungsFaktorZurBerechnung
    {
      get
      {
        return BestellungsPosition.EinheitUmrechnungsFaktorZurBerechnung;
      }
    }
    public bool bEkVkEinheitenUnterschiedlich
    {
      get
      {
        // True only for purchase documents with a loaded document and a stock-managed base article
        // that has a sales unit. The supplier article's unit, if there is a supplier article, or
        // else the base article's purchase unit is then compared with the sales unit. For example,
        // a purchase unit "Karton" against sales unit "Stk" gives true, and an empty purchase unit
        // gives false.
        if (this.Artikel != null && beleg != null)
        {
          if (this.Artikel.BasisArtikel != null &&
            BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) &&
            this.Artikel.BasisArtikel.Bestandführung &&
            !String.IsNullOrEmpty(this.Artikel.BasisArtikel.VKEinheit))
          {
            if (Lieferantenartikel != null)
            {
              return !String.IsNullOrEmpty(Lieferantenartikel.Einheit) && Lieferantenartikel.Einheit != Artikel.BasisArtikel.VKEinheit;
            }
            else
            {
              return !String.IsNullOrEmpty(this.Artikel.BasisArtikel.EKEinheit) && this.Artikel.BasisArtikel.EKEinheit != this.Artikel.BasisArtikel.VKEinheit;
            }
          }
        }
        return false;
      }
    }

    public bool bVerkaufseinheitAusgewählt
    {
      get
      {
        // The sales unit counts as selected only when the units differ and the position's unit
        // equals the base article's sales unit.
        return bEkVkEinheitenUnterschiedlich && Einheit == Artikel.BasisArtikel.VKEinheit;
      }
    }

    public bool bLieferantenartikelMitBasisartikelVerkauf
    {
      get
      {
        // Requires a sales document together with a supplier article and an article with a base
        // article.
        return (Beleg != null) && BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) &&
          (Lieferantenartikel != null) && (Artikel != null) && (Artikel.BasisArtikel != null);
      }
    }
    public StücklistenModul.Stückliste Stückliste
    {
      get
      {
        return BestellungsPosition.Stückliste;
      }
      set
      {
        // The article, bill of materials, supplier article and position type are fixed by the main
        // position; these setters always throw.
        throw new InvalidOperationException();
      }
    }

    public WaWi.Artikel.Artikelstamm.Artikel Artikel
    {
      get
      {
        return BestellungsPosition.Artikel;
      }
      set
      {
        throw new InvalidOperationException();
      }
    }

    public Lieferantenkatalog Lieferantenartikel
    {
      get
      {
        return this.BestellungsPosition.Lieferantenartikel;
      }
      set
      {
        throw new InvalidOperationException();
      }
    }

    public int LieferantenartikelID
    {
      get
      {
        return this.BestellungsPosition.LieferantenartikelID;
      }
    }

    public bool Bestandsführung
    {
      get
      {
        return BestellungsPosition.Bestandsführung;
      }
      set
      {
      }
    }

    public SerialBehandlung SerialBehandlung
    {
      get
      {
        // Serial, batch and drawing-number handling is derived from the document type, the main
        // position's numbering setting and whether an Einlagerung is requested; it reads the field
        // beleg, so the document must already be set or loaded.
        return Belege.GetSerialBehandlung(beleg.BelegTyp, SerienNrVerw, EinlagerungErzeugen);
      }
    }

    public ChargenBehandlung ChargenBehandlung
    {
      get
      {
        return Belege.GetChargenBehandlung(beleg.BelegTyp, ChargenNrVerw, EinlagerungErzeugen);
      }
    }

    public ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung
    {
      get
      {
        return Belege.GetZeichnungsnummerBehandlung(beleg.BelegTyp, ZeichnungsNrVerw, EinlagerungErzeugen);
      }
    }

    public bool EinlagerungErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return BestellungsPosition.EinlagerungErzeugen; }
    }

    public bool RüstscheinErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return BestellungsPosition.RüstscheinErzeugen; }
    }

    public bool LebenslaufErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { 
        // No life-cycle records are ever produced for follow-up positions.
        return false; }
      [System.Diagnostics.DebuggerStepThrough]
      set {}
    }

    public SerienNrVerw SerienNrVerw
    {
      get
      {
        return BestellungsPosition.SerienNrVerw;
      }
    }

    public SerienNrVerw SerienNrVerwOhneArtikelLaden
    {
      get
      {
        return this.BestellungsPosition.SerienNrVerwOhneArtikelLaden; 
      }
      set { serienNrVerwOhneArtikelLaden = value; }
    }

    public ChargenNrVerw ChargenNrVerw
    {
      get
      {
        return BestellungsPosition.ChargenNrVerw;
      }
    }

    public ChargenNrVerw ChargenNrVerwOhneArtikelLaden
    {
      get
      {
        return this.BestellungsPosition.ChargenNrVerwOhneArtikelLaden; 
      }
      set { chargenNrVerwOhneArtikelLaden = value; }
    }
 
    public ZeichnungsNrVerw ZeichnungsNrVerw
    {
      get
      {
        return BestellungsPosition.ZeichnungsNrVerw;
      }
    }

    public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ)
    {
      return BestellungsPosition.GetMaxLieferMenge(typ);
    }

    public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, decimal benötigt)
    {
      return BestellungsPosition.GetMaxLieferMenge(typ, benötigt);
    }

    public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen)
    {
      return BestellungsPosition.GetMaxLieferMenge(typ, warnungenAnzeigen, negativZulässigeAlsLieferbarAnzeigen);
    }

    public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen, decimal benötigt)
    {
      return BestellungsPosition.GetMaxLieferMenge(typ, warnungenAnzeigen, negativZulässigeAlsLieferbarAnzeigen, benötigt);
    }

    public int TeilsummenZugehörigkeit
    {
      get
      {
        return BestellungsPosition.TeilsummenZugehörigkeit;
      }
      set
      {
        BestellungsPosition.TeilsummenZugehörigkeit = value;
      }
    }

    public int ArtikelID
    {
      get
      {
        
        return BestellungsPosition.ArtikelID;
      }
      set
      {
      }
    }

    public bool Nummernverwaltung
    {
      get
      {
        // True when any of serial, batch or drawing numbers is managed in both stock and sales.
        return SerienNrVerw == SerienNrVerw.LagerPlusVerkauf ||
          ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf ||
          ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf;
      }
    }

    public string KurzText
    {
      get
      {
        // A null field inherits the predecessor's text. The setter stores null when the value
        // equals the predecessor's, so setting the inherited text back leaves nothing to save.
        if (kurzText == null)
          return VorgängerPosition.KurzText;
        else return kurzText;
      }
      set
      { kurzText = value == VorgängerPosition.KurzText ? null : value; }
    }

    public string LangText
    {
      get
      {
        if (langText == null)
          return VorgängerPosition.LangText;
        else return langText;
      }
      set
      { langText = value == VorgängerPosition.LangText ? null : value; }
    }


    /// <summary>
    /// Der (Gesamt-)Einkaufspreis im Vorgänger
    /// </summary>
    /// <result />
    public decimal EKP { [System.Diagnostics.DebuggerStepThrough] get { return ekp; } set { ekp = value; } }

    public ExportType StücklistenImportType
    {
      get
      {
        return BestellungsPosition.StücklistenImportType;
      }
      set
      {
      }
    }

    public int StücklistenImportObjekte
    {
      get
      {
        return BestellungsPosition.StücklistenImportObjekte;
      }
      set
      {
      }
    }

    public PositionsTyp PositionsTyp
    {
      get
      {
        return BestellungsPosition.PositionsTyp;
      }
      set
      {
        // The position type is read-only here; Positionstyp below is a second read-only name for
        // the same value.
        throw new InvalidOperationException();
      }
    }

    public PositionsTyp Positionstyp
    {
      get
      {
        return BestellungsPosition.PositionsTyp;
      }
    }


    /// <summary>
    /// eigene Artikelnummer im Vogängerbeleg
    /// /// </summary>
    /// <result />
    /// <returns>Der ArtikelNummer im Vogängerbeleg </returns>
    public string ArtikelNummer
    {
      get { return BestellungsPosition.ArtikelNummer; }
      set { }
    }

    public string ArtikelNummer2
    {
      get
      {
        return BestellungsPosition.ArtikelNummer2;
      }
      set
      {
      }
    }

    public string Bestellnummer
    {
      get
      {
        return BestellungsPosition.Bestellnummer;
      }
      set
      {
      }
    }

    /// <summary>
    /// Artikelbezeichnung 1 in der Bestellung
    /// </summary>
    /// <result />
    public string Bezeichnung1
    {

      get { return BestellungsPosition.Bezeichnung1; }
      // The description is written only into the main position object. Unlike Projekt or
      // Kostenstelle it does not set bestellungsPosGeändert, so Save does not save the main
      // position for this change alone.
      set { BestellungsPosition.Bezeichnung1 = value; }
    }

    /// <summary>
    /// Artikelbezeichnung 2 in der Bestellung
    /// </summary>
    /// <result />
    public string Bezeichnung2
    {
      get { return BestellungsPosition.Bezeichnung2; }
      set { BestellungsPosition.Bezeichnung2 = value; }
    }

    /// <summary>
    /// Notizen der Position in der Bestellung
    /// </summary>
    /// <result />
    public string Notizen
    {
      get { return BestellungsPosition.Notizen; }
      set { BestellungsPosition.Notizen = value; }
    }

    /// <summary>
    /// Mengeneinheit der Position in der Bestellung bsp. Stk.
    /// </summary>
    /// <result />
    public string Einheit
    {
      get { return BestellungsPosition.Einheit; }
      set { BestellungsPosition.Einheit = value; }
    }

    /// <summary>
    /// Gesamtpreis der Artikelposition
    /// </summary>
    /// <result />
    public decimal GesamtPreis
    {
      get
      {
				// Computed on every call from the single price, the main position's price unit,
				// the quantity, the discount and the selected unit. Save stores this computed
				// value, not the loaded gesamtpreis.
				return Belege.PositionsGesamtpreisBerechnen(this.EinzelPreis, this.PreisProMenge, Menge, Rabatt, bVerkaufseinheitAusgewählt);
      }
    }

    public decimal EinzelPreisNetto
    {
      get
      {
        // In a gross document the tax is taken off using the main position's tax rate, or 0
        // without a tax key. A net document returns the price unchanged.
        if (Beleg.BruttoNetto != WindowsControlLibrary.Belege.BruttoNetto.Netto)
        {
          return (FMath.Round(FMath.BruttoSteuernAbschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
        else
          return EinzelPreis;
      }
    }
    public decimal EinzelPreisBrutto
    {
      get
      {
        // In any document that is not gross, the tax is added using the same rate lookup as
        // EinzelPreisNetto.
        if (Beleg.BruttoNetto != WindowsControlLibrary.Belege.BruttoNetto.Brutto)
        {
          return (FMath.Round(FMath.NettoSteuernAufschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
        else
          return EinzelPreis;
      }
    }

    public decimal GesamtPreisBrutto
    {
      get
      {
        // Gross and net totals reuse GesamtPreis and only convert when the document's mode
        // differs, rounding through FMath.Round.
        if (Beleg.BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Brutto)
          return GesamtPreis;
        else
        {
          return (FMath.Round(FMath.NettoSteuernAufschlagen(GesamtPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
      }
    }

    public decimal GesamtPreisNetto
    {
      get
      {
        if (Beleg.BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Netto)
          return GesamtPreis;
        else
        {
          return (FMath.Round(FMath.BruttoSteuernAbschlagen(GesamtPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
      }
    }

    /// <summary>
    /// Rabatt der Position
    /// </summary>
    /// <result />
    public decimal Rabatt
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return rabatt; }
      set { rabatt = value; }
    }

    public FiBuModul.Kostenstelle Kostenstelle
    {
      get
      {
        return BestellungsPosition.Kostenstelle;
      }
      set
      {
        // Like Projekt, a changed cost centre goes to the main position and marks it for saving in
        // Save.
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.Kostenstelle, value))
        {
          BestellungsPosition.Kostenstelle = value;
          bestellungsPosGeändert = true;
        }
      }
    }

    public FiBuModul.Kostenstelle Kostenträger
    {
      get
      {
        return BestellungsPosition.Kostenträger;
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.Kostenträger, value))
        {
          BestellungsPosition.Kostenträger = value;
          bestellungsPosGeändert = true;
        }
      }
    }

    public IKontoInterface FiBuKonto
    {
      get
      {
        return BestellungsPosition.FiBuKonto;
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.FiBuKonto, value))
        {
          BestellungsPosition.FiBuKonto = value;
          bestellungsPosGeändert = true;
        }
      }
    }


    public Vertreter Vertreter1
    {
      get
      {
        // The representative is built lazily from the stored ID. It is returned only when it is
        // set and differs from the main position's; otherwise the main position's representative
        // is adopted into the field.
        if (vertreter1 == null && vertreterID1 != 0)
          vertreter1 = new Vertreter(user, vertreterID1);
        if (!DatensatzToolkit.Vergleich(vertreter1, BestellungsPosition.Vertreter1) && vertreter1 != null)
        {
          return vertreter1;
        }
        vertreter1 = BestellungsPosition.Vertreter1;
        return vertreter1;
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.vertreter1, value))
        {
          vertreter1 = value;
          vertreterID1 = DatensatzToolkit.GetNullSafeID(this.vertreter1);
          // In a Rechnung, a new representative is also pushed to the predecessor, and its ID is
          // written to the einkaufartikelpositionen row with the predecessor's ID.
          if (Beleg.BelegTyp == BelegTyp.Rechnung)
          {
            VorgängerPosition.Vertreter1 = vertreter1;
            dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + VorgängerPosition.ID,
              new Parameter("VertreterID1", VorgängerPosition.Vertreter1));
          }
        }
      }
    }

    public Vertreter Vertreter2
    {
      get
      {
        if (vertreter2 == null && vertreterID2 != 0)
          vertreter2 = new Vertreter(user, vertreterID2);
        // Same rule as Vertreter1: this position's own second representative wins only when it is
        // set and differs from the main position's.
        if (!DatensatzToolkit.Vergleich(vertreter2, BestellungsPosition.Vertreter2) && vertreter2 != null)
        {
          return vertreter2;
        }
        return vertreter2 = BestellungsPosition.Vertreter2;
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.vertreter2, value))
        {
          vertreter2 = value;
          vertreterID2 = DatensatzToolkit.GetNullSafeID(vertreter2);
          if (Beleg.BelegTyp == BelegTyp.Rechnung)
          {
            VorgängerPosition.Vertreter2 = vertreter2;
            dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + VorgängerPosition.ID,
              new Parameter("VertreterID2", VorgängerPosition.Vertreter2));
          }
        }
      }
    }

    public int VertreterAnteil2
    {
      get
      {
        // A non-zero share that differs from the main position's wins; otherwise the main
        // position's share is copied into the field and returned. For example, own 0 and main 30
        // returns 30.
        if (prozentFürVertreter2 != BestellungsPosition.VertreterAnteil2
          && prozentFürVertreter2 != 0)
          return prozentFürVertreter2;
        else return prozentFürVertreter2 = BestellungsPosition.VertreterAnteil2;
      }
      set
      {
        // The setter compares against the main position's share, not this position's, so setting
        // the main value again leaves the field unchanged.
        if (BestellungsPosition.VertreterAnteil2 != value)
        {
          prozentFürVertreter2 = value;
          if (Beleg.BelegTyp == BelegTyp.Rechnung)
          {
            VorgängerPosition.VertreterAnteil2 = prozentFürVertreter2;
            dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + VorgängerPosition.ID,
              new Parameter("ProzentfuerVertreter2", VorgängerPosition.VertreterAnteil2));
          }
        }
      }
    }

    public Geschäftspartner ZugeordneterGeschäftspartner
    {
      get
      {
        return BestellungsPosition.ZugeordneterGeschäftspartner;
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.ZugeordneterGeschäftspartner, value))
        {
          BestellungsPosition.ZugeordneterGeschäftspartner = value;
          bestellungsPosGeändert = true;
        }
      }
    }

    public FenvitoDate FälligkeitsDatum
    {
      get
      {
        return BestellungsPosition.FälligkeitsDatum;
      }
      set
      {
      }
    }

    public FenvitoDate FälligkeitsDatum2
    {
      get
      {
        return BestellungsPosition.FälligkeitsDatum2;
      }
      set
      {
      }
    }

    public FenvitoDate bestFälligkeitsDatum
    {
      get
      {
        return BestellungsPosition.bestFälligkeitsDatum;
      }
      set
      {
      }
    }

    public FenvitoDate MappedLieferfrist
    {
      get
      {
        // The mapped delivery deadline is the main position's due date; the stock-planning calls
        // use its Date for credit notes and return documents.
        return BestellungsPosition.FälligkeitsDatum;
      }
      set
      {
      }
    }

    public decimal PreisProMenge
    {
      get
      {
        return this.BestellungsPosition.PreisProMenge;
      }
      set
      {
      }
    }

    private decimal GesamtEKP
    {
      get
      {
        // The purchase cost is based on the quantity in purchase units. For example, Menge 12 in
        // the sales unit with factor 4 costs like 3 purchase units.
        return FMath.Round(Belege.GesamtEkpBerechnen(this.EKP, this.bVerkaufseinheitAusgewählt ? this.Menge / EinheitUmrechnungsFaktorZurBerechnung : this.Menge, PreisProMenge));
      }
    }

    public decimal Rohertrag
    {
      get
      {
        // The purchase cost is in the main currency. With printing in document currency, the cost
        // is converted into the document currency; otherwise the net total is converted into the
        // main currency. Both conversions use 10 decimals.
        if (beleg.DruckInBelegwährung)
          return GesamtPreisNetto - beleg.Wert_MW2BW(GesamtEKP, 10);
        else
          return beleg.Wert_BW2MW(GesamtPreisNetto, 10) - GesamtEKP;

      }
    }
    decimal Rohertrag_MW
    {
      // Gross profit in the main currency with 2 decimals; Save stores this value as fpRohertrag.
      get { return beleg.Wert_BW2MW(GesamtPreisNetto, 2) - GesamtEKP; }
    }
    public decimal Marge
    {
      get
      {
        // The margin compares the purchase cost with the net total converted into the main
        // currency.
        return FMath.Round(FMath.Marge(GesamtEKP, beleg.Wert_BW2MW(GesamtPreisNetto, 10)));
      }
    }

    public Steuerschlüssel Steuerschlüssel
    {
      get
      {
        // Document-dependent values are reloaded on every read, so the tax key and delivery
        // address always follow the currently loaded document.
        this.BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
        return this.BestellungsPosition.Steuerschlüssel;
      }
      set
      {
      }
    }

    public Lieferanschrift Lieferanschrift
    {
      get
      {
        this.BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
        return this.BestellungsPosition.Lieferanschrift;
      }
      set
      {
      }
    }

    public System.Collections.ObjectModel.ReadOnlyCollection<Lagerplanung> Lagerplanungen
    {
      get
      {
        return BestellungsPosition.Lagerplanungen;
      }
    }

    #endregion

	  #region Methods

    Bewegungsobjekt GetBewegungsObjekt()
    {
      // The document must implement ILagerbewegung, otherwise the cast throws. The deletion flag
      // is passed on so that stock routines can tell a deletion from a normal booking.
      Bewegungsobjekt bewobj = ((ILagerbewegung)this.Beleg).GetBewegungsObjekt();
      bewobj.WirdGelöscht = wirdGelöscht;
      return bewobj;
    }

    /// <summary>
    /// Methode zur Übergabe der Lagerbewgungen
    /// </summary>
    void LagerUpdaten()
    {
      // Positions with neither an article nor a bill of materials have nothing to book, and return
      // without touching the booked flag.
      if (this.Artikel == null && this.Stückliste == null)
        return;

      IDbTransaction tx = null;
      try
      {
        // Everything below runs in one transaction. An already booked position skips all movements
        // but still sets the flag and commits.
        tx = dbConn.BeginTransaction();
        if (!lagerbebucht)
        {
          BelegTyp belegTyp = Beleg.BelegTyp;
          // Reading VorgängerPosition here also fills quellPos, which the planning helpers below
          // read directly.
          BelegTyp vorBelegTyp = VorgängerPosition.Beleg.BelegTyp;

          //die Artikelliste wird von der Methode Belege.PositionsArtikelIDListe
          //erzeugt.
          List<ArtikelObjekt> AL = Belege.PositionsArtikelIDListe(this);

          // PositionsArtikelIDListe expands the position into the article objects to move; for
          // example, a bill of materials can yield several, while an empty list books nothing.
          if (AL.Count > 0)
          {
            Bewegungsobjekt bwo = GetBewegungsObjekt();
            bwo.ArtPos = this;
            Geschäftspartner GP = Beleg.Geschäftspartner;

            foreach (ArtikelObjekt AO in AL)
            {
              if (AO.Artikel.BasisArtikel.Bestandführung) //Artikel hat Bestandführung
              {
                // A negative quantity is a movement in the opposite direction. The quantity is
                // negated so that the stock routines receive a positive amount, and the finally
                // block restores the sign even when a booking throws. continue skips the positive
                // booking for this object.
                if (AO.Menge < 0)// negativ also Ausbuchen des Lagers  
                {
                  try
                  {
                    AO.Menge = decimal.Negate(AO.Menge);

                    // Return and credit document types, and Rüst- or Lieferscheine following a
                    // Rücknahmebestätigung or Fertigungsanforderung, reject negative quantities.
                    if (belegTyp == BelegTyp.Wareneingang && vorBelegTyp == BelegTyp.Rückgabebestätigung ||
                      belegTyp == BelegTyp.Lieferantengutschrift ||
                      belegTyp == BelegTyp.WarenRetoureLieferant ||
                      belegTyp == BelegTyp.Rückgabebestätigung ||
                      belegTyp == BelegTyp.GutschriftAnLager ||
                      belegTyp == BelegTyp.Gutschrift ||
                      belegTyp == BelegTyp.Rücknahmebestätigung ||
                      (belegTyp == BelegTyp.Rüstschein || belegTyp == BelegTyp.Lieferschein) &&
                      (vorBelegTyp == BelegTyp.Rücknahmebestätigung || vorBelegTyp == BelegTyp.Fertigungsanforderung) ||
                      belegTyp == BelegTyp.Warengutschrift)
                      throw new ApplicationException("Negative Positionsmengen sind für diesen Belegtyp nicht zulässig.");
                    // A negative receipt that does not come from an Umlagerung stamps today's
                    // database date as purchase date, on the stock object if there is one and
                    // otherwise on the main position, which is then saved. The goods are moved
                    // back out: relocated when an Einlagerung is requested, otherwise taken out of
                    // stock.
                    if (belegTyp == BelegTyp.Wareneingang)
                    {
                      if (vorBelegTyp != BelegTyp.Umlagerung)
                      {
                        if (AO.LagerObjekt != null)
                          AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)dbConn.GetDate();
                        else
                        {
                          bestellPos.FälligkeitsDatum2 = (FenvitoDate)dbConn.GetDate();
                          bestellPos.Save();
                        }
                        int EkfID = bestellPos.EKFaktorID;
                        if (EkfID == 0)
                          EkfID = AO.Artikel.BasisArtikel.EKFaktorID;
                        if (bestellPos.EinlagerungErzeugen)
                        {
                          if (PositionsTyp == PositionsTyp.ProduktVariable)
                            AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                          Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                        }
                        else
                          Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Normal);
                      }
                    }
                    else if (belegTyp == BelegTyp.FertigungsMeldung)
                    {
                      if (AO.LagerObjekt != null)
                        AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)dbConn.GetDate();

                      // wenn Einlagerung erzeugt wird, wird das Lager künstlich in die
                      // Ab-Lager Richtung verschoben

                      if (bestellPos.EinlagerungErzeugen)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                      }

                      else
                        Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Normal);
                    }
                    else if (belegTyp == BelegTyp.LieferantenLieferschein ||
                      belegTyp == BelegTyp.Entnahmebeleg)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                      Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Normal);
                    }
                    else if (belegTyp == BelegTyp.Rüstschein)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                      Lagerverwaltung.Ein_lagern_AO(
                        AO,
                        new EinkaufDaten(AO.EKP, AO.EKFaktorID),
                        bwo, GP, Option.Normal);
                    }
                    else if (belegTyp == BelegTyp.InterneLieferung ||
                      belegTyp == BelegTyp.Umlagerung)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                      Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                    }
                    else if (belegTyp == BelegTyp.Lieferschein)
                    {
                      // A negative Lieferschein after a Rüstschein moves goods back between
                      // places; after any other predecessor it books them into stock.
                      if (vorBelegTyp == BelegTyp.Rüstschein)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                      }
                      else
                      {
                        Lagerverwaltung.Ein_lagern_AO(
                          AO,
                          new EinkaufDaten(AO.EKP, AO.EKFaktorID),
                          bwo, GP, Option.Normal);
                      }
                    }
                    continue;
                  }
                  finally
                  {AO.Menge = decimal.Negate(AO.Menge);}
                }

                //Es handelt sich um die eigene Artikelposition, oder den Einkauf
                if (belegTyp == BelegTyp.Wareneingang)
                {
                  if (vorBelegTyp == BelegTyp.Umlagerung)
                    Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                  else
                  {
                    if (AO.LagerObjekt != null)
                      AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)dbConn.GetDate();
                    // ProduktVariable items go to the default incoming-goods place when an
                    // Einlagerung is requested.
                    if (PositionsTyp == PositionsTyp.ProduktVariable &&
                      einlagerung_Erzeugen)
                      AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    // Stock is valued at the main position's net single price. The purchase factor
                    // is the main position's, or the base article's when the main position has
                    // none (ID 0).
                    int EkfID = bestellPos.EKFaktorID; // Einkaufsfaktor holen
                    if (EkfID == 0)
                      EkfID = AO.Artikel.BasisArtikel.EKFaktorID;
                    EinkaufDaten Einkauf = new EinkaufDaten(bestellPos.EinzelPreisNetto, EkfID);
                    bwo.Einkauf = true;
                    Lagerverwaltung.Ein_lagern_AO(AO, Einkauf, bwo, GP, Option.Normal);
                  }
                }
                else if (belegTyp == BelegTyp.Rücknahmebestätigung)
                {
                  // The purchase factor is computed here, but the Ein_lagern_AO call below passes
                  // no EinkaufDaten.
                  int EkfID = bestellPos.EKFaktorID; // Einkaufsfaktor holen
                  if (EkfID == 0)
                    EkfID = Artikel.BasisArtikel.EKFaktorID;

                  if (PositionsTyp == PositionsTyp.ProduktVariable &&
                    einlagerung_Erzeugen)
                    AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                  bwo.Einkauf = true;
                  Lagerverwaltung.Ein_lagern_AO(AO, null, bwo, GP, Option.Normal);
                }
                else if (belegTyp == BelegTyp.FertigungsMeldung)
                {
                  if (AO.LagerObjekt != null)
                    AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)dbConn.GetDate();

                  // Production receipts are booked with zero purchase price and factor.
                  EinkaufDaten Einkauf = new EinkaufDaten(0, 0);
                  Lagerverwaltung.Ein_lagern_AO(AO, Einkauf, bwo, GP, Option.Normal);
                }
                else if (belegTyp == BelegTyp.Lieferschein ||
                  belegTyp == BelegTyp.Rückgabebestätigung ||
                  belegTyp == BelegTyp.Einsatzbeleg)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if ((belegTyp == BelegTyp.Rückgabebestätigung) &&
                      rüstschein_Erzeugen)
                      AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    else if ((vorBelegTyp == BelegTyp.Rüstschein) ||
                      (vorBelegTyp == BelegTyp.WarenRetoureLieferant))
                      AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  }
                  // After an Auftrag, Rücknahmebestätigung or Fertigungsanforderung the movement
                  // object is given 2 stages before the goods leave stock.
                  if (vorBelegTyp == BelegTyp.Auftrag ||
                    vorBelegTyp == BelegTyp.Rücknahmebestätigung ||
                    vorBelegTyp == BelegTyp.Fertigungsanforderung)
                    bwo.Stages = 2;
                  Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Normal);
                }
                else if (belegTyp == BelegTyp.Rüstschein)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                    AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  // A Rüstschein after an Auftrag is likewise given 2 stages; it relocates the
                  // goods instead of removing them.
                  if (vorBelegTyp == BelegTyp.Auftrag)
                    bwo.Stages = 2;
                  Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                }
                else if (belegTyp == BelegTyp.LieferantenLieferschein ||
                  belegTyp == BelegTyp.Fertigungsanforderung ||
                  belegTyp == BelegTyp.Entnahmebeleg ||
                  belegTyp == BelegTyp.Umlagerung ||
                  belegTyp == BelegTyp.InterneLieferung ||
                  belegTyp == BelegTyp.WarenRetoureLieferant)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if (belegTyp == BelegTyp.LieferantenLieferschein ||
                      belegTyp == BelegTyp.Fertigungsanforderung)
                      AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    else if (belegTyp == BelegTyp.WarenRetoureLieferant)
                      AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  }
                  Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Normal);
                }
              }
            } //Ende Schleife

            // Planning of the kind "reserved" is used when the main position reserves stock, and
            // "available" otherwise; the branches below use it for deliveries.
            LagerplanungsTyp ltR = bestellPos.PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt;
            // After the movements, stock planning is adjusted by document type. Follow-up types
            // remove the planning their movement fulfils, for example receipts from a main
            // document remove "ordered" for positive quantities, while main-document and credit
            // types create planning.
            if (belegTyp == BelegTyp.Wareneingang)
            {
              if (BelegTypen.IsHauptbeleg(vorBelegTyp))
              {
                foreach (ArtikelObjekt ao in AL) // Bestellt löschen
                  Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
              }
            }
            else if (belegTyp == BelegTyp.FertigungsMeldung)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Bestellt);

            else if (belegTyp == BelegTyp.InterneLieferung || belegTyp == BelegTyp.Umlagerung)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Verfügt);

            else if (belegTyp == BelegTyp.Rüstschein ||
              !BelegTypen.IstRüstbeleg(vorBelegTyp) && belegTyp == BelegTyp.Lieferschein)
              foreach (ArtikelObjekt ao in AL) // verfüg / reserv raus
                Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                  LagerplanungsTyp.Bestellt : ltR);

            else if (belegTyp == BelegTyp.WarenRetoureLieferant ||
              !BelegTypen.IstRüstbeleg(vorBelegTyp) && belegTyp == BelegTyp.Rückgabebestätigung)
              foreach (ArtikelObjekt ao in AL) // Reserviert raus
                Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rückgabe);

            else if (belegTyp == BelegTyp.Rücknahmebestätigung)
              foreach (ArtikelObjekt ao in AL) // Reserviert raus
                Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rücknahme);

            else if (belegTyp == BelegTyp.Bestellung)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                  LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);

            else if (belegTyp == BelegTyp.Auftrag)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                  LagerplanungsTyp.Bestellt : ltR);

            else if (belegTyp == BelegTyp.Gutschrift)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rücknahme);

            else if (belegTyp == BelegTyp.Lieferantengutschrift)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rückgabe);

            else if (belegTyp == BelegTyp.Lieferung)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                  LagerplanungsTyp.Bestellt : ltR);

            else if (belegTyp == BelegTyp.Lieferabruf)
              foreach (ArtikelObjekt ao in AL)
                Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                  LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);

            // The first final Eingangsrechnung of an article without an inventory value and
            // without an inventory variant initialises the inventory value. Errors in that step
            // are swallowed, so they never cancel the stock booking.
            if (belegTyp == BelegTyp.Eingangsrechnung &&
              einzelpreis > 0 &&
              ArtikelID > 1 &&
              Artikel.Inventurwert == 0 &&
              dbConn.getScalar("SELECT InventurVarianteID FROM inventurvariante WHERE VariantenID=" + ArtikelID + " LIMIT 1") == null)
            {
              WaWi.Artikel.Artikelstamm.Artikel art = WaWi.Artikel.Artikelstamm.Artikel.LoadNoCache(ArtikelID);
              BasisArtikel BA = null;
              try
              {
                BA = art.BasisArtikel;
                BA.QueryEditmode();
                Lieferantenkatalog LA = Lieferantenartikel;
                // Converts the invoice price to the sales quantity. For example, price 20, EKMenge
                // 1, factor 10 and VKMenge 1 give an inventory value of 2. With a supplier
                // article, its price unit and factor are used instead.
                if (LA == null)
                  art.Inventurwert = einzelpreis / BA.EKMenge / BA.FaktorEkZuVK * BA.VKMenge;
                else
                  art.Inventurwert = einzelpreis / LA.PreisPro / LA.FaktorEkZuVKZurBerechnung * BA.VKMenge;
                art.Save();
              }
              catch
              { }
              finally
              {
                // The base article leaves edit mode whether or not the save succeeded.
                if (BA != null && BA.Editiermodus)
                  BA.LeaveEditmode();
              }
            }
          } //if Anzahl Artikelobjekte > 0
        }

        // The flag is also set when the list was empty, so a position with nothing to move still
        // counts as booked.
        SetLagerBebucht_(true);
        tx.Commit();
      }
      catch (Exception ex)
      {
        // Any failure rolls back the movements and the flag together before rethrowing.
        if (tx != null)
          tx.Rollback();
        throw ex;
      }
    }
    /// <summary>
    /// Static form of LagerUpdaten: the caller supplies the connection, position type, both
    /// document types, movement object and partner. It books the same movements, but the
    /// Lagerplanung flag decides which planning set runs afterwards.
    /// </summary>
    static void staticLagerUpdaten(DB_Connection DbConn, FolgeArtikelPosition FAP,
      PositionsTyp PositionsTyp, BelegTyp belegtyp, BelegTyp vorbelegtyp, Bewegungsobjekt bwo, Geschäftspartner gp)
    {
      if (FAP.Artikel == null && FAP.Stückliste == null)
        return;

      IDbTransaction tx = null;
      try
      {
        tx = DbConn.BeginTransaction();
        if (!FAP.lagerbebucht)
        {
          bool Lagerplanung = false;
          //die Artikelliste wird von der Methode Belege.PositionsArtikelIDListe
          //erzeugt.
          List<ArtikelObjekt> AL = Belege.PositionsArtikelIDListe(FAP);

          if (AL.Count > 0)
          {
            bwo.ArtPos = FAP;
            // The flag starts true for a non-empty list and turns false once any object falls
            // through to an unhandled document type. It then stays false and selects the
            // planning-creation branches instead of the removal branches.
            Lagerplanung = true;
            foreach (ArtikelObjekt AO in AL)
            {
              if (AO.Artikel.BasisArtikel.Bestandführung) //Artikel hat Bestandführung
              {
                if (AO.Menge < 0)// negativ also Ausbuchen des Lagers  
                {
                  try
                  {
                    AO.Menge = decimal.Negate(AO.Menge);

                    if (belegtyp == BelegTyp.Wareneingang && vorbelegtyp == BelegTyp.Rückgabebestätigung ||
                      belegtyp == BelegTyp.Lieferantengutschrift ||
                      belegtyp == BelegTyp.WarenRetoureLieferant ||
                      belegtyp == BelegTyp.Rückgabebestätigung ||
                      belegtyp == BelegTyp.GutschriftAnLager ||
                      belegtyp == BelegTyp.Gutschrift ||
                      belegtyp == BelegTyp.Rücknahmebestätigung ||
                      (belegtyp == BelegTyp.Rüstschein || belegtyp == BelegTyp.Lieferschein) &&
                      (vorbelegtyp == BelegTyp.Rücknahmebestätigung || vorbelegtyp == BelegTyp.Fertigungsanforderung) ||
                      belegtyp == BelegTyp.Warengutschrift)
                      throw new ApplicationException("Negative Positionsmengen sind für diesen Belegtyp nicht zulässig.");

                    if (belegtyp == BelegTyp.Wareneingang)
                    {
                      if (vorbelegtyp != BelegTyp.Umlagerung)
                      {
                        if (AO.LagerObjekt != null)
                          AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)DbConn.GetDate();
                        else
                        {
                          // Reads the position's bestellPos field directly, so the caller must
                          // pass a position whose main position is already loaded.
                          FAP.bestellPos.FälligkeitsDatum2 = (FenvitoDate)DbConn.GetDate();
                          FAP.bestellPos.Save();
                        }
                        int EkfID = FAP.bestellPos.EKFaktorID;
                        if (EkfID == 0)
                          EkfID = AO.Artikel.BasisArtikel.EKFaktorID;
                        if (FAP.bestellPos.EinlagerungErzeugen)
                        {
                          if (PositionsTyp == PositionsTyp.ProduktVariable)
                            AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                          Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                        }
                        else
                          Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, gp, Option.Normal);
                      }
                    }
                    else if (belegtyp == BelegTyp.FertigungsMeldung)
                    {
                      if (AO.LagerObjekt != null)
                        AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)DbConn.GetDate();

                      // wenn Einlagerung erzeugt wird, wird das Lager künstlich in die
                      // Ab-Lager Richtung verschoben

                      if (FAP.bestellPos.EinlagerungErzeugen)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                      }

                      else
                        Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, gp, Option.Normal);
                    }
                    else if (belegtyp == BelegTyp.LieferantenLieferschein ||
                      belegtyp == BelegTyp.Entnahmebeleg)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                      Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, gp, Option.Normal);
                    }
                    else if (belegtyp == BelegTyp.Rüstschein)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                      Lagerverwaltung.Ein_lagern_AO(
                        AO,
                        new EinkaufDaten(AO.EKP, AO.EKFaktorID),
                        bwo, gp, Option.Normal);
                    }
                    else if (belegtyp == BelegTyp.InterneLieferung ||
                      belegtyp == BelegTyp.Umlagerung)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                      Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                    }
                    else if (belegtyp == BelegTyp.Lieferschein)
                    {
                      if (vorbelegtyp == BelegTyp.Rüstschein)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                      }
                      else
                      {
                        Lagerverwaltung.Ein_lagern_AO(
                          AO,
                          new EinkaufDaten(AO.EKP, AO.EKFaktorID),
                          bwo, gp, Option.Normal);
                      }
                    }
                    else
                      Lagerplanung = false;
                    continue;
                  }
                  finally
                  {
                    AO.Menge = decimal.Negate(AO.Menge);
                  }
                }

                //Es handelt sich um die eigene Artikelposition, oder den Einkauf
                if (belegtyp == BelegTyp.Wareneingang)
                {
                  if (vorbelegtyp == BelegTyp.Umlagerung)
                    Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                  else
                  {
                    if (AO.LagerObjekt != null)
                      AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)DbConn.GetDate();
                    if (PositionsTyp == PositionsTyp.ProduktVariable &&
                      FAP.einlagerung_Erzeugen)
                      AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    int EkfID = FAP.bestellPos.EKFaktorID; // Einkaufsfaktor holen
                    if (EkfID == 0)
                      EkfID = AO.Artikel.BasisArtikel.EKFaktorID;
                    EinkaufDaten Einkauf = new EinkaufDaten(FAP.bestellPos.EinzelPreisNetto, EkfID);
                    bwo.Einkauf = true;
                    Lagerverwaltung.Ein_lagern_AO(AO, Einkauf, bwo, gp, Option.Normal);
                  }
                }
                else if (belegtyp == BelegTyp.Rücknahmebestätigung)
                {
                  int EkfID = FAP.bestellPos.EKFaktorID; // Einkaufsfaktor holen
                  if (EkfID == 0)
                    EkfID = FAP.Artikel.BasisArtikel.EKFaktorID;

                  if (PositionsTyp == PositionsTyp.ProduktVariable &&
                    FAP.einlagerung_Erzeugen)
                    AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                  bwo.Einkauf = true;
                  Lagerverwaltung.Ein_lagern_AO(AO, null, bwo, gp, Option.Normal);
                }
                else if (belegtyp == BelegTyp.FertigungsMeldung)
                {
                  if (AO.LagerObjekt != null)
                    AO.LagerObjekt.EinkaufsDatum = (FenvitoDate)DbConn.GetDate();

                  EinkaufDaten Einkauf = new EinkaufDaten(0, 0);
                  Lagerverwaltung.Ein_lagern_AO(AO, Einkauf, bwo, gp, Option.Normal);
                }
                else if (belegtyp == BelegTyp.Lieferschein ||
                  belegtyp == BelegTyp.Rückgabebestätigung ||
                  belegtyp == BelegTyp.Einsatzbeleg)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if ((belegtyp == BelegTyp.Rückgabebestätigung) &&
                      FAP.rüstschein_Erzeugen)
                      AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    else if ((vorbelegtyp == BelegTyp.Rüstschein) ||
                      (vorbelegtyp == BelegTyp.WarenRetoureLieferant))
                      AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  }
                  if (vorbelegtyp == BelegTyp.Auftrag ||
                    vorbelegtyp == BelegTyp.Rücknahmebestätigung ||
                    vorbelegtyp == BelegTyp.Fertigungsanforderung)
                    bwo.Stages = 2;
                  Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, gp, Option.Normal);
                }
                else if (belegtyp == BelegTyp.Rüstschein)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                    AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  if (vorbelegtyp == BelegTyp.Auftrag)
                    bwo.Stages = 2;
                  Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                }
                else if (belegtyp == BelegTyp.LieferantenLieferschein ||
                  belegtyp == BelegTyp.Fertigungsanforderung ||
                  belegtyp == BelegTyp.Entnahmebeleg ||
                  belegtyp == BelegTyp.Umlagerung ||
                  belegtyp == BelegTyp.InterneLieferung ||
                  belegtyp == BelegTyp.WarenRetoureLieferant)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if (belegtyp == BelegTyp.LieferantenLieferschein ||
                      belegtyp == BelegTyp.Fertigungsanforderung)
                      AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    else if (belegtyp == BelegTyp.WarenRetoureLieferant)
                      AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  }
                  Lagerverwaltung.Um_lagern_AO(AO, null, bwo, gp, Option.Normal);
                }
                else  // kommt bisher nicht vor
                  Lagerplanung = false;
              }
            }

            // As in LagerUpdaten, reserved or available planning follows the main position's
            // reservation setting.
            LagerplanungsTyp ltR = FAP.bestellPos.PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt;
            if (Lagerplanung)
            {
              if (belegtyp == BelegTyp.Wareneingang)
              {
                if (BelegTypen.IsHauptbeleg(vorbelegtyp))
                {
                  foreach (ArtikelObjekt ao in AL) // Bestellt löschen
                    FAP.Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                      LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
                }
              }
              else if (belegtyp == BelegTyp.FertigungsMeldung)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Bestellt);

              else if (belegtyp == BelegTyp.InterneLieferung || belegtyp == BelegTyp.Umlagerung)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Verfügt);

              else if (belegtyp == BelegTyp.Rüstschein ||
                !BelegTypen.IstRüstbeleg(vorbelegtyp) && belegtyp == BelegTyp.Lieferschein)
                foreach (ArtikelObjekt ao in AL) // verfüg / reserv raus
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegtyp == BelegTyp.WarenRetoureLieferant ||
                !BelegTypen.IstRüstbeleg(vorbelegtyp) && belegtyp == BelegTyp.Rückgabebestätigung)
                foreach (ArtikelObjekt ao in AL) // Reserviert raus
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rückgabe);

              else if (belegtyp == BelegTyp.Rücknahmebestätigung)
                foreach (ArtikelObjekt ao in AL) // Reserviert raus
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rücknahme);
            }
            else
            {
              // Reached when the list is empty or a document type was not handled in the loop;
              // main-document and credit types then create or remove planning here.
              if (belegtyp == BelegTyp.Bestellung)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);

              else if (belegtyp == BelegTyp.Auftrag)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegtyp == BelegTyp.Gutschrift)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rücknahme);

              else if (belegtyp == BelegTyp.Lieferantengutschrift)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rückgabe);

              else if (belegtyp == BelegTyp.Lieferung)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegtyp == BelegTyp.Lieferabruf)
                foreach (ArtikelObjekt ao in AL)
                  FAP.Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
            }
            // Same inventory-value initialisation as in LagerUpdaten, with errors likewise
            // swallowed.
            if (belegtyp == BelegTyp.Eingangsrechnung &&
              FAP.einzelpreis > 0 &&
              FAP.ArtikelID > 1 &&
              FAP.Artikel.Inventurwert == 0 &&
              DbConn.getScalar("SELECT InventurVarianteID FROM inventurvariante WHERE VariantenID=" + FAP.ArtikelID + " LIMIT 1") == null)
            {
              WaWi.Artikel.Artikelstamm.Artikel art = WaWi.Artikel.Artikelstamm.Artikel.LoadNoCache(FAP.ArtikelID);
              BasisArtikel BA = null;
              try
              {
                BA = art.BasisArtikel;
                BA.QueryEditmode();
                Lieferantenkatalog LA = FAP.Lieferantenartikel;
                if (LA == null)
                  art.Inventurwert = FAP.einzelpreis / BA.EKMenge / BA.FaktorEkZuVK * BA.VKMenge;
                else
                  art.Inventurwert = FAP.einzelpreis / LA.PreisPro / LA.FaktorEkZuVKZurBerechnung * BA.VKMenge;
                art.Save();
              }
              catch
              { }
              finally
              {
                if (BA != null && BA.Editiermodus)
                  BA.LeaveEditmode();
              }
            }
          } //if Anzahl Artikelobjekte > 0
        }
        // The booked flag and the commit follow even when nothing was moved, matching
        // LagerUpdaten.
        FAP.SetLagerBebucht_(true);
        tx.Commit();
      }
      catch(Exception ex)
      {
        if(tx != null)
          tx.Rollback();
        throw ex;
      }
    }

    bool einlagerung_Erzeugen
    {
      get
      {
        // While the position is being deleted only the main position's setting counts; otherwise
        // the global setting also applies. The reversal during Delete therefore mirrors the
        // position rather than the current configuration.
        if (wirdGelöscht) return this.EinlagerungErzeugen;
        return this.EinlagerungErzeugen || wawieinrichtung.EinlagerungErzeugen;
      }
    }

    bool rüstschein_Erzeugen
    {
      get
      {
        // Same rule as einlagerung_Erzeugen, for Rüstscheine.
        if (wirdGelöscht) return this.RüstscheinErzeugen;
        return RüstscheinErzeugen || wawieinrichtung.RüstscheinErzeugen;
      }
    }
    bool lebenslauf_Erzeugen
    {
      get { 
        return false;
      }
    }

    internal LagerPlatz GetBestellungsPosLager(bool Ziellager)
    {
      // Walks up the predecessor chain to the first main-document position and returns its
      // outgoing or target place; null when the chain ends without one.
      for (IArtikelPosition folgePos = this.VorgängerPosition; folgePos != null; folgePos = (folgePos as FolgeArtikelPosition).VorgängerPosition)
      {
        if (folgePos is BasisArtikelPosition)
          if (!Ziellager) return folgePos.Ausgangslager;
          else return folgePos.ZielLager;
      }
      return null;
    }

    void Lagerplanung_Rückgängig(LagerplanungsTyp Typ)
    {
      // Reverses planning for the whole quantity converted with the unit factor, against the
      // source's document and target place.
      this.BestellungsPosition.Lagerplanen(Typ, menge * FaktorEinheitZuVKZurBerechnung, DateTime.MinValue, this.quellPos.Beleg,
        this.id, this.quellPos.ZielLager, Option.Rückgängig, false, true);
    }

    public void Lagerplanung_Rückgängig_2T_rdy(ArtikelObjekt AO, LagerplanungsTyp Typ)
    {
      // Credit notes remove planning at the object's own storage place and the mapped deadline,
      // through the object's planning record for ProduktVariable and through this position
      // otherwise.
      if (beleg.BelegTyp == BelegTyp.Lieferantengutschrift ||
        beleg.BelegTyp == BelegTyp.Gutschrift)
      {
        //Hier wird der EinzelLagerPlatz der Folgeposition verwendet.
        if (AO.LagerplanungsObjekt != null &&
          PositionsTyp == PositionsTyp.ProduktVariable)
        {
          AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date, beleg, this.id, AO.LagerPlatz, Option.Rückgängig, false, true);
        }
        else
          this.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date, beleg, this.id, AO.LagerPlatz, Option.Rückgängig, false, true);
      }
      else
      {
        // Other types prefer the predecessor place recorded on a single object, then the object's
        // place of origin, and finally its current place. The call reads quellPos, so
        // VorgängerPosition must have been read before; LagerUpdaten does this at its start.
        LagerPlatz lp = AO.LagerObjekt is IPositionsEinzelObjekt_Ex ?
          ((IPositionsEinzelObjekt_Ex)AO.LagerObjekt).LagerplatzVgPos : AO.UrsprungsLagerPlatz;
        if (lp == null) lp = AO.LagerPlatz;
        if (AO.LagerplanungsObjekt != null) //wenn ein Lagerobjekt vorhanden ist
          AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, DateTime.MinValue, this.quellPos.Beleg,
            this.id, lp, Option.Rückgängig, false, true);
        else
          this.BestellungsPosition.Lagerplanen(Typ, AO.Menge, DateTime.MinValue, this.quellPos.Beleg,
            this.id, lp, Option.Rückgängig, false, true);
      }
    }

    public void Lagerplanung_Erstellen_2T_rdy(ArtikelObjekt AO, LagerplanungsTyp Typ)
    {
      // Creates planning with position ID 0. Credit notes plan against this document, and
      // Rückgabe- and Rücknahmebestätigungen against the predecessor's document.
      if (beleg.BelegTyp == BelegTyp.Lieferantengutschrift ||
        beleg.BelegTyp == BelegTyp.Gutschrift)
      {
        //Hier wird der EinzelLagerPlatz der Folgeposition verwendet.
        if (PositionsTyp == PositionsTyp.ProduktVariable &&
          AO.LagerplanungsObjekt != null)
          AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date, beleg, 0, AO.LagerPlatz,
            Option.Normal, false, true);
        else
          this.BestellungsPosition.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date, beleg, 0,
            AO.LagerPlatz, Option.Normal, false, true);
      }
      else if (beleg.BelegTyp == BelegTyp.Rückgabebestätigung ||
        beleg.BelegTyp == BelegTyp.Rücknahmebestätigung)
      {
        //Hier wird der EinzelLagerPlatz der Folgeposition verwendet.
        if (PositionsTyp == PositionsTyp.ProduktVariable &&
          AO.LagerplanungsObjekt != null)
          AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date,
            this.VorgängerPosition.Beleg, 0, AO.LagerPlatz,
            Option.Normal, false, true);
        else
          this.BestellungsPosition.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date,
            this.VorgängerPosition.Beleg, 0, AO.LagerPlatz, Option.Normal, false, true);
      }
      else
      {
        // Other types plan at the same place chosen by Lagerplanung_Rückgängig_2T_rdy. The date is
        // today when the main position has no due date, and Rüstbelege plan against the
        // predecessor document rather than the main document.
        LagerPlatz lp = AO.LagerObjekt is IPositionsEinzelObjekt_Ex ?
          ((IPositionsEinzelObjekt_Ex)AO.LagerObjekt).LagerplatzVgPos : AO.UrsprungsLagerPlatz;
        if (lp == null) lp = AO.LagerPlatz;
        BasisArtikelPosition bp = (BasisArtikelPosition)this.BestellungsPosition;
        if (AO.LagerplanungsObjekt != null)
          AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge,
            bp.FälligkeitsDatum == null || bp.FälligkeitsDatum.Date == default(DateTime) ? DateTime.Today :
            bp.FälligkeitsDatum.Date, BelegTypen.IstRüstbeleg(beleg.BelegTyp) ?
            this.VorgängerPosition.Beleg : bp.Beleg,
            0, lp, Option.Normal, true, true);
        else
          bp.Lagerplanen_(LagerplanungsTyp.Verfügt);
      }
    }

    bool LagerUpdatenRückgängig()
    {
      bool Bebucht = false;
      // Mirrors LagerUpdaten with Option.Rückgängig: it reverses the movements of a booked
      // position, restores the planning they had removed and finally clears the booked flag. A
      // position that is not booked returns without opening a transaction.
      if (this.Artikel == null && this.Stückliste == null)
        return Bebucht;
      IDbTransaction tx = null;
      try
      {
        if (Lagerbebucht)
        {
          tx = dbConn.BeginTransaction();

          //die Artikelliste wird von der Methode Belege.PositionsArtikelIDListe
          //erzeugt.
          List<ArtikelObjekt> AL = Belege.PositionsArtikelIDListe(this);

          IArtikelPosition vorgängerPos = this.VorgängerPosition;
          BelegTyp vorBelegTyp = vorgängerPos.Beleg.BelegTyp;
          BelegTyp belegTyp = this.Beleg.BelegTyp;
          bool Lagerplanung = false;

          if (AL.Count > 0)
          {
            Bewegungsobjekt bwo = GetBewegungsObjekt();
            bwo.ArtPos = this;
            Geschäftspartner GP = Beleg.Geschäftspartner;

            Lagerplanung = true;
            foreach (ArtikelObjekt AO in AL)
            {
              if (AO.Artikel.BasisArtikel.Bestandführung) //Artikel hat Bestandführung
              {
                if (AO.Menge < 0) // negativ also Ausbuchen des Lagers
                {
                  try
                  {
                    // The sign is flipped for the reversal and restored in the finally block
                    // before planning uses the quantity.
                    AO.Menge = decimal.Negate(AO.Menge); //negativ umrechnen für ausbuchung

                    if (belegTyp == BelegTyp.Wareneingang)
                    {
                      if (vorBelegTyp != BelegTyp.Umlagerung)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                        if (einlagerung_Erzeugen)
                          Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                        else
                          Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                      }
                    }
                    else if (belegTyp == BelegTyp.FertigungsMeldung)
                    {
                      if (einlagerung_Erzeugen)
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                      else
                        Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                    }
                    else if (belegTyp == BelegTyp.LieferantenLieferschein || belegTyp == BelegTyp.Entnahmebeleg)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                      Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                    }
                    else if (belegTyp == BelegTyp.Rüstschein)
                    {
                      if (PositionsTyp == PositionsTyp.ProduktVariable)
                        AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                      Lagerverwaltung.Ein_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                    }
                    else if (belegTyp == BelegTyp.InterneLieferung ||
                      belegTyp == BelegTyp.Umlagerung)
                    {
                      Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                    }
                    else if (belegTyp == BelegTyp.Lieferschein)
                    {
                      if (vorBelegTyp == BelegTyp.Rüstschein)
                      {
                        if (PositionsTyp == PositionsTyp.ProduktVariable)
                          AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                        Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                      }
                      else
                      {
                        Lagerverwaltung.Ein_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                      }
                    }
                    else
                      Lagerplanung = false;
                    continue;
                  }
                  finally
                  {
                    AO.Menge = decimal.Negate(AO.Menge); //normal für die Planung;
                  }
                }
                //Es handelt sich um die eigene Artikelposition, oder den Einkauf
                if (belegTyp == BelegTyp.Wareneingang)
                {
                  if (vorBelegTyp == BelegTyp.Umlagerung)
                    Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                  else
                  {
                    if (PositionsTyp == PositionsTyp.ProduktVariable)
                      AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                    // A reversed receipt is valued at this position's net single price. When there
                    // is no stock object, the document date serves as purchase date.
                    EinkaufDaten EKD = new EinkaufDaten(EinzelPreisNetto, AO.EKFaktorID);
                    if (AO.LagerObjekt == null)
                      EKD.EinkaufDatum = beleg.BelegDatum;
                    bwo.Stages = 2;
                    bwo.Einkauf = true;
                    Lagerverwaltung.Ein_lagern_AO(
                      AO,
                      EKD,
                      bwo, GP, Option.Rückgängig);
                  }
                }
                else if (belegTyp == BelegTyp.Lieferschein ||
                  belegTyp == BelegTyp.Einsatzbeleg ||
                  belegTyp == BelegTyp.Rückgabebestätigung)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if (vorBelegTyp == BelegTyp.Rüstschein ||
                      vorBelegTyp == BelegTyp.WarenRetoureLieferant)
                      AO.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                  }
                  Lagerverwaltung.Aus_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                }
                else if (belegTyp == BelegTyp.Rücknahmebestätigung ||
                  belegTyp == BelegTyp.FertigungsMeldung)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable &&
                    belegTyp == BelegTyp.Rücknahmebestätigung &&
                    bestellPos.EinlagerungErzeugen)
                    AO.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                  Lagerverwaltung.Ein_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                }
                else if (belegTyp == BelegTyp.LieferantenLieferschein ||
                  belegTyp == BelegTyp.Fertigungsanforderung ||
                  belegTyp == BelegTyp.Entnahmebeleg ||
                  belegTyp == BelegTyp.Umlagerung ||
                  belegTyp == BelegTyp.InterneLieferung ||
                  belegTyp == BelegTyp.WarenRetoureLieferant ||
                  belegTyp == BelegTyp.Rüstschein)
                {
                  if (PositionsTyp == PositionsTyp.ProduktVariable)
                  {
                    if (belegTyp == BelegTyp.Rüstschein ||
                      belegTyp == BelegTyp.WarenRetoureLieferant)
                      AO.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                    else if (belegTyp == BelegTyp.LieferantenLieferschein ||
                      belegTyp == BelegTyp.Fertigungsanforderung)
                      AO.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                  }
                  Lagerverwaltung.Um_lagern_AO(AO, null, bwo, GP, Option.Rückgängig);
                }
                else
                  Lagerplanung = false;
              }
            } // foreach
            // With every object handled, the planning that LagerUpdaten removed is created again;
            // for example, a receipt from a main document restores "ordered" for positive
            // quantities.
            LagerplanungsTyp ltR = this.bestellPos.PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt;
            if (Lagerplanung)
            {
              if (belegTyp == BelegTyp.Rücknahmebestätigung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rücknahme);

              else if (belegTyp == BelegTyp.Wareneingang)
              {
                if (BelegTypen.IsHauptbeleg(vorBelegTyp))
                  foreach (ArtikelObjekt ao in AL)
                    Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                      LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
              }
              else if (belegTyp == BelegTyp.FertigungsMeldung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Bestellt);

              else if (belegTyp == BelegTyp.Rüstschein ||
                !BelegTypen.IstRüstbeleg(vorBelegTyp) && belegTyp == BelegTyp.Lieferschein)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegTyp == BelegTyp.InterneLieferung ||
                !BelegTypen.IstRüstbeleg(vorBelegTyp) && belegTyp == BelegTyp.Umlagerung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Verfügt);

              else if (belegTyp == BelegTyp.WarenRetoureLieferant ||
                !BelegTypen.IstRüstbeleg(vorBelegTyp) && belegTyp == BelegTyp.Rückgabebestätigung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, LagerplanungsTyp.Rückgabe);
            }
            else
            {
              // When a type was not handled, the opposite set runs: planning that the
              // main-document and credit branches had created is removed again.
              if (belegTyp == BelegTyp.Bestellung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);

              else if (belegTyp == BelegTyp.Auftrag)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Rückgängig_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegTyp == BelegTyp.Gutschrift)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rücknahme);

              else if (belegTyp == BelegTyp.Lieferantengutschrift)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Rückgängig_2T_rdy(ao, LagerplanungsTyp.Rückgabe);

              else if (belegTyp == BelegTyp.Lieferung)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Bestellt : ltR);

              else if (belegTyp == BelegTyp.Lieferabruf)
                foreach (ArtikelObjekt ao in AL)
                  Lagerplanung_Erstellen_2T_rdy(ao, ao.Menge < 0 ?
                    LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
            }
          }
          // The booked flag is cleared in the same transaction as the reversal.
          SetLagerBebucht_(false);
          tx.Commit();
        }
        return Bebucht;
      }
      catch(Exception ex)
      {
        if(tx != null)
          tx.Rollback();
        // Failures roll back both the reversed movements and the flag.
        throw ex;
      }
    }

    /// <summary>
    /// Setzt das Flag ob Lagerbebucht
    /// </summary>
    /// <param name="Lagerbebucht">Boolean Wert</param>
    void SetLagerBebucht_(bool Lagerbebucht)
    {
      // Keeps memory and database in step; it writes through ID, so the row must already exist.
      lagerbebucht = Lagerbebucht;
      user.Datenbankverbindung.UpdateValues("einkaufartikelpositionen", "EinkaufartikelPositionenID=" + ID,
        new Parameter("bLagerbebucht", lagerbebucht));
    }

    void Einlagern_2T_rdy_LP(List<ArtikelObjekt> AO_List, Option Option, int EkfID)
    {
      // Books each object into stock with one shared movement object; the purchase factor is
      // overwritten only for normal bookings, not for reversals.
      Geschäftspartner GP = beleg.Geschäftspartner;
      Bewegungsobjekt bewobj = GetBewegungsObjekt();

      foreach (ArtikelObjekt AO in AO_List)
      {
        if (Option == Option.Normal)
          AO.EKFaktorID = EkfID;
        Lagerverwaltung.Ein_lagern_AO(AO, null, bewobj, GP, Option);
      }
    }

    /// <summary>
    /// Führt die Lagerbuchungen der Position durch
    /// </summary>
    /// <param name="Planung"></param>
    public void Lagerplanung_buchen(bool Planung)
    {
      // Serial numbers are checked first. A stock-managed position whose predecessor is not yet
      // booked only shows a notification and returns without an exception, so callers cannot tell
      // from the call that nothing was booked.
      Belege.SerialTest(this);
      if (this.BestellungsPosition.Bestandsführung && 
        !this.VorgängerPosition.Lagerbebucht) // Prüfung ob Lagerbebucht ist
      {
        FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen erst die Lagerbebuchung im Vorgängerbeleg vornehmen, bevor Sie in diesen Beleg eine Lagerbebuchung vornehmen können."));
        return;
      }

      LagerUpdaten(); //Lagerbuchungen durchführen			
    }
    #region Datensatzmanipulation
    /// <summary>
    /// Writes the position in one transaction. A new position first updates its predecessor's
    /// quantities, so an overdraw throws before the row exists. It is then inserted, its serial
    /// objects are carried over and the history is recorded, and after that every column is
    /// updated. isnew is cleared only after the commit, so a failed save leaves the position to be
    /// saved as new again.
    /// </summary>
    public void Save()
    {
      //Daten auf Fehler überprüfen
      if (Artikel != null && !Artikel.BasisArtikel.Bestandführung)
        this.zielLager = null;
      // Articles without stock management have no target place, and the values are validated
      // before the transaction starts.
      Belege.WerteÜberprüfen(this); 
      IDbTransaction tx = null;
      try
      {
        tx = dbConn.BeginTransaction();
        
        if (isnew)
        {
          Mengenüberführung(true, true);
          Insert();
          SerialÜbernahme();
          BelegHistoryHelper.ItemHinzugefügt(Beleg, this);
        }
        else
          BelegHistoryHelper.ItemGeändert(this.Beleg, this);
        
        // Saves the single objects, including the ones just created by SerialÜbernahme.
        EinzelObjekte.Save();//Serialnumbers

        // Beleg modified label auf modified stellen
        if (beleg != null) beleg.SetModified();

        // One full update writes the quantities, storage places, prices and representatives. The
        // total and gross profit are the computed values, and the counters include the changes
        // Mengenüberführung made just before.
        dbConn.UpdateValues("einkaufartikelpositionen", "EinkaufArtikelPositionenID=" + this.ID,
          new Parameter("fpMaxMenge", maxMenge),
          new Parameter("fpMenge", menge),
          new Parameter("fpAbgerufeneMenge", abgerufeneMenge),
          new Parameter("fpAbschlagMenge", DbTools.NullSafeDecimal(abschlagMenge)),
          new Parameter("fpRetoureMenge", retoureMenge),
          new Parameter("fpInRechnung", inRechnung),
          new Parameter("BelegPosition", belegPosition),
          new Parameter("AusgangslagerplatzID", ausgangslager == null ? null : (object)ausgangslager.ID),
          new Parameter("LagerPlatzID", ZielLager == null ? null : (object)zielLager.ID),
          new Parameter("fpEkp", ekp),
          new Parameter("fpEinzelpreis", einzelpreis),
          new Parameter("fpRabatt", rabatt),
          new Parameter("fpGesamtpreis", GesamtPreis),
          new Parameter("fpRohertrag", Rohertrag_MW),
          new Parameter("VertreterID1", Vertreter1),
          new Parameter("VertreterID2", Vertreter2),
          new Parameter("ProzentfuerVertreter2", VertreterAnteil2),
          new Parameter("xArtikelDruckAnsicht", artikelDruckAnsicht),
          new Parameter("aBelegPositionsNummer", belegPositionsNummer));
        SaveKurzText();
        SaveLangText();
        // The main position is saved only when a forwarding setter changed one of its values.
        if (this.bestellungsPosGeändert) BestellungsPosition.Save();

        ((BelegBase)beleg).RegisterArtikelPosition(this);
        tx.Commit(); //transaktion schließen
				
        isnew = false;
      }
      catch(Exception)
      {
        if(tx != null)
          tx.Rollback();
        throw;
      }
    }

    public void SaveKurzText()
    {
      if (kurzText != null)
      {
        // Texts longer than the connection's packet size minus 64 are rejected before the update
        // is sent.
        if (kurzText.Length > dbConn.MaxPacketSize - 64)
          throw new ApplicationException("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden.");
        dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + this.ID,
            new Parameter("aKurzText", kurzText));
      }
    }

    public void SaveLangText()
    {
      if (langText != null)
      {
        if (langText.Length > dbConn.MaxPacketSize - 64)
          throw new ApplicationException("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden.");
        dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + this.ID,
            new Parameter("aLangText", langText));
      }
    }

    private bool deleted;
    public bool Deleted
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return this.deleted; }
      set { deleted = value; }
    }
		/// <summary>
		/// True only while Delete runs. It changes how einlagerung_Erzeugen and rüstschein_Erzeugen
		/// decide and is passed to each movement object.
		/// </summary>
		bool wirdGelöscht;
    public bool WirdGelöscht{[System.Diagnostics.DebuggerStepThrough]get{return wirdGelöscht;}}

    /// <summary>
    /// Deletes the position in one transaction. Stock is optionally reversed first, the predecessor
    /// single objects linked to this position's single objects are deleted, then the row, and
    /// finally the transferred quantity is subtracted from the predecessor.
    /// </summary>
    public void Delete(bool bestandzurücksetzen, bool deletingBeleg, bool ignorePPSconstraints)
    {
      IDbTransaction tx = null;
      try
      {
        tx = dbConn.BeginTransaction();
        wirdGelöscht = true;
        bool wb = this.Lagerbebucht;
        // Runs inside the outer transaction, so a later failure also undoes the stock reversal.
        if (bestandzurücksetzen) LagerUpdatenRückgängig();
        try
        {

          if (!isnew)
          {
            // For articles without object management, predecessor objects linked to this
            // position's single objects are deleted, going backwards so that removals do not shift
            // the indexes still to be visited. The predecessor's collection is saved only if
            // something was deleted.
            if (this.Artikel != null && 
              !this.Artikel.BasisArtikel.Objektverwaltung)
            {
              bool cascade = false;
              for (int i = EinzelObjekte.Count - 1; i >= 0; i--)
              {
                PositionsEinzelObjekt objekt = EinzelObjekte[i].VorgängerObjekt as PositionsEinzelObjekt;
                if (objekt != null)
                {
                  cascade = true;
                  objekt.Delete();
                }
              }
              if (cascade) VorgängerPosition.EinzelObjekte.Save();
            }
            dbConn.nonquery("DELETE FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID=" + this.id);
            // Subtracts the quantity after the row is gone; ignorePPSconstraints controls whether
            // the predecessor's invoiced quantity is reduced as well.
            Mengenüberführung(false, ignorePPSconstraints);
          }

          BelegHistoryHelper.ItemGelöscht(this.Beleg, this);
          Beleg.Positionen.Remove(this); //aus der internen Collection entfernen
          Beleg.SetModified(); // modified
        }
        catch(FenvitoConstraintException)
        {
          throw new ApplicationException(Sprachtools.Translate("Die Position konnte nicht gelöscht werden, da sie bereits in einem Folgebeleg verwendet wird."));
        }

        tx.Commit();
        // Full checks of the main and predecessor documents run after the commit, unless the whole
        // document is being deleted.
        if (!deletingBeleg) //if we're about to delete the beleg, don't test.
        {
          this.BestellungsPosition.Beleg.KomplettPrüfung();
          this.VorgängerPosition.Beleg.KomplettPrüfung();
        }
        this.deleted = true;
      }
      catch(Exception)
      {
        if(tx != null)
          tx.Rollback();
        throw;
      }
      finally
      {
        // The deletion flag is reset whether the delete succeeded or failed.
        wirdGelöscht = false;
      }
    }

    public int ConstraintFremdleistungID()
    {
      // Follow-up positions report no external-service constraint and no assigned order documents.
      return 0;
    }

    public int[] ConstraintFeAuftragBelegZuordnungIDs()
    {
      return new int[0];
    }

		#endregion

		public void Delete()
		{
			// Default deletion: reverse stock, assume a single position is deleted, and keep the
			// predecessor's invoiced quantity unreduced.
			this.Delete(true, false, false);
		}
		
    public bool Vorgangabgeschlossen()
    {
      return this.BestellungsPosition.Vorgangabgeschlossen();
    }

    public void BelegAbhängigeWerteLaden(IBeleg Beleg)
    {
      this.BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
    }

    public void Reload()
    {
    }
    public void Lagerplanen(LagerplanungsTyp Typ, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, LagerPlatz Lager, Option Option, bool RelativeMenge, bool Abschluß)
    {
      // All planning requests are executed by the main position.
      this.BestellungsPosition.Lagerplanen(Typ, Menge, Datum, Beleg, PosID, Lager, Option, RelativeMenge, Abschluß);
    }
    /// <summary>
    /// Liest die Stammartikelmenge einer Folgeposition aus.
    /// Dabei wird je nach Verwendung ein Faktor von Vk auf Ek oder umgekehrt berücksichtigt.
    /// </summary>
    /// <param name="folgeArtikelPositionID"></param>
    /// <returns></returns>
    public static decimal LoadStammartikelMenge(int folgeArtikelPositionID)
    {
      // ID 0 returns 0 without a query. The quantity is multiplied by the supplier article's
      // purchase factor, where a factor of 0 or less counts as 1 and the factor is inverted with
      // bFaktorVkZuEk. For example, quantity 3 with factor 12 gives 36, or 0.25 when inverted.
      if (folgeArtikelPositionID == 0) return 0;
      using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT e.fpMenge,ekf.fpFaktorEKzuVK,ekf.bFaktorVkZuEk FROM einkaufartikelpositionen e " +
        "JOIN bestellungartikelpositionen p ON p.BestellungartikelPositionenID=e.BestellungartikelPositionenID " +
        "LEFT JOIN lieferantenartikelstamm las ON las.LieferantenartikelstammID=p.LieferantenartikelstammID " +
        "LEFT JOIN einkauffaktor ekf ON ekf.EKFaktorID=las.EKFaktorID " +
        "WHERE e.EinkaufartikelpositionenID="
       + folgeArtikelPositionID))
      {
        if (rd.Read())
        {
          decimal faktor1 = rd.GetNullsafeDecimal("fpFaktorEKzuVK");
          bool bFaktorVkZuEk = !rd.IsDBNull("bFaktorVkZuEk") && rd.GetBoolean("bFaktorVkZuEk");
          if (faktor1 <= 0)
            faktor1 = 1;
          else if (bFaktorVkZuEk)
            faktor1 = 1 / faktor1;
          return faktor1 * rd.GetDecimal("fpMenge");
        }
      }
      return 0;
    }

    /// <summary>
    /// Lädt die Typen, IDs und Nummern dieser Position, ihres Vorgängerbelegs,
    /// sowie die des Hauptbelegs aus der Datenbank
    /// </summary>
    /// <param name="folgeArtikelPositionID">ID der FolgeArtikelPosition</param>
    /// <param name="fbTyp">=> Typ des Folgebelegs</param>
    /// <param name="fbNummer">=> Nummer des Folgebelegs</param>
    /// <param name="fbPosNum">=> Nummer dieser Position im Folgebeleg</param>
    /// <param name="fbPosID">=> ID dieser Position</param>
    /// <param name="hbTyp">=> Typ des Hauptbelegs</param>
    /// <param name="hbNummer">=> Nummer des Hauptbelegs</param>
    /// <param name="hbNummer2">=> 2. Nummer des Hauptbelegs</param>
    /// <param name="hbPosNum">=> Positionsnummer im Hauptbeleg</param>
    /// <param name="hbPosID">=> ID der Hauptbelegposition</param>
    public static void LoadInfo(int folgeArtikelPositionID, out BelegTyp fbTyp, out long fbNummer,
      out int fbPosNum, out int fbPosID, out BelegTyp hbTyp, out long hbNummer, out string hbNummer2,
      out int hbPosNum, out int hbPosID)
    {
      // These defaults are returned unchanged when no row matches the ID.
      fbTyp = BelegTyp.Lieferschein;
      fbNummer = 0;
      fbPosNum = 0;
      fbPosID = 0;
      // These are the defaults when nothing is found.
      hbTyp = BelegTyp.Auftrag;
      hbNummer = 0;
      hbNummer2 = "";
      hbPosNum = 0;
      hbPosID = 0;
      using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT b.Belegtyp,fb.Belegtyp AS fbBelegtyp,e.Belegposition AS fbPosition,p.Belegposition,b.Belegnummer,fb.Belegnummer AS fbNummer,b.Belegnummer2,p.Bestellungartikelpositionenid,e.einkaufartikelpositionenid FROM "
        + "einkaufartikelpositionen e "
        + "JOIN bestellungartikelpositionen p ON p.BestellungartikelpositionenID=e.BestellungartikelpositionenID "
        + "JOIN einkaufbeleg b ON b.BelegID=p.BestellungID "
        + "JOIN einkaufbeleg fb ON fb.BelegID=e.BelegID WHERE e.einkaufartikelpositionenid=" + folgeArtikelPositionID))
      {
        // The follow-up values come from the position's own document, and the main-document values
        // from the document of its main position.
        if (rd.Read())
        {
          fbNummer = rd.GetInt64("fbNummer");
          fbPosNum = rd.GetInt32("fbPosition");
          fbPosID = rd.GetInt32("EinkaufartikelpositionenID");
          fbTyp = (BelegTyp)rd.GetInt32("fbBelegtyp");
          hbTyp = (BelegTyp)rd.GetInt32("Belegtyp");
          hbNummer = rd.GetInt64("Belegnummer");
          hbNummer2 = rd.GetNullsafeString("Belegnummer2");
          hbPosID = rd.GetInt32("BestellungartikelpositionenID");
          hbPosNum = rd.GetInt32("Belegposition");
        }
      }
    }
    #endregion
  }
}
