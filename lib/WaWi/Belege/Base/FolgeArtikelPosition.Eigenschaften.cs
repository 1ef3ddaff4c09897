using DatabaseLibrary;
using DatabaseLibrary.Base;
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
using WaWi.Artikel.Kundenkatalog;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege;
using WaWi.Belege.Allgemein;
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

/// <summary>
/// Die Eigenschaften der Folgeposition (nach der älteren Kopie in BelegeModul/FolgeArtikelPosition.cs):
/// Werte, die die Bestellposition führt, liest sie dort; eigene Werte in den Feldern der übrigen Teile.
/// </summary>
public partial class FolgeArtikelPosition
{
    private BasisArtikelPosition bestellPos;

    private IArtikelPosition quellPos;

    /// <summary>
    /// Anzahl aller Artikel der Position die abgerufenen wurden
    /// </summary>
    /// <result />
    public virtual decimal AbgerufeneMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return abgerufeneMenge; }
      set { abgerufeneMenge = value; }
    }

    /// <summary>
    /// Anzahl aller Artikel der Position die als Abschlagsrechnung berechnet wurden
    /// </summary>
    /// <result />
    public virtual decimal AbschlagsMenge
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return abschlagMenge; }
      set { abschlagMenge = value; }
    }

    public virtual AlternativPosition AlternativPosition
    {
      get
      {
        return this.BestellungsPosition.AlternativPosition;
      }
      set
      {
      }
    }

    public virtual WaWi.Artikel.Artikelstamm.Artikel Artikel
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

    public virtual LagerPlatz Ausgangslager
    {
      get { return ausgangslager; }
      set { ausgangslager = value; }
    }

    /// <summary>
    /// Gibt den Beleg zurück
    /// </summary>
    /// <result />
    public virtual IBeleg Beleg
    {
      // Loading the document later creates new position objects. The loop puts this instance back
      // into the list in place of its copy, so that changes made through the document act on this
      // object.
      get
      {
        if (beleg == null)
        {
          beleg = BelegController.BelegLaden(belegID);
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

    /// <summary>
    /// Prüft ob der beleg bereits geladen ist
    /// </summary>
    /// <result />
    public virtual bool BelegGeladen
    {
      get
      {
        return beleg != null;
      }
    }

    public virtual bool Bestandsführung
    {
      get
      {
        return BestellungsPosition.Bestandsführung;
      }
      set
      {
      }
    }

    /// <summary>
    /// die Position des Hauptbelegs, auf die sich diese Folgeposition bezieht.
    /// </summary>
    /// <result />
    public virtual BasisArtikelPosition BestellungsPosition
    {
      get
      {
        // The main document position is loaded once and kept. Its document-dependent values are
        // loaded against this document, so that tax and address follow the follow-up document.
        if (this.bestellPos == null)
        {
          this.bestellPos=(BasisArtikelPosition)this.Beleg.QueryHauptBelegPos(this.bestellungID,this.bestellungsPositionID);
          this.bestellPos.BelegAbhängigeWerteLaden(this.Beleg);
        }
        return this.bestellPos;
      }
    }

    public virtual ChargenBehandlung ChargenBehandlung
    {
      get
      {
        return Belege.GetChargenBehandlung(beleg.BelegTyp, ChargenNrVerw, EinlagerungErzeugen, RüstscheinErzeugen);
      }
    }

    public virtual ChargenNrVerw ChargenNrVerw
    {
      get
      {
        return BestellungsPosition.ChargenNrVerw;
      }
    }

    public virtual ChargenNrVerw ChargenNrVerwOhneArtikelLaden
    {
      get
      {
        return this.BestellungsPosition.ChargenNrVerwOhneArtikelLaden; 
      }
      set { chargenNrVerwOhneArtikelLaden = value; }
    }

    public virtual bool Direktlieferung
    {
      get
      {
        return this.BestellungsPosition.Direktlieferung;
      }
      set
      {
      }
    }

    /// <summary>
    /// Der (Gesamt-)Einkaufspreis im Vorgänger
    /// </summary>
    /// <result />
    public virtual decimal EKP { [System.Diagnostics.DebuggerStepThrough] get { return ekp; } set { ekp = value; } }

    public decimal EinheitUmrechnungsFaktor
    {
      set
      {
      }
    }

    public virtual decimal EinheitUmrechnungsFaktorZurAnzeige
    {
      get
      {
        return BestellungsPosition.EinheitUmrechnungsFaktorZurAnzeige;
      }
    }

    public virtual decimal EinheitUmrechnungsFaktorZurBerechnung
    {
      get
      {
        return BestellungsPosition.EinheitUmrechnungsFaktorZurBerechnung;
      }
    }

    public virtual bool EinlagerungErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return BestellungsPosition.EinlagerungErzeugen; }
    }

    /// <summary>
    /// Preis eines einzelnen Artikels
    /// </summary>
    /// <result />
    public virtual decimal EinzelPreis
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return einzelpreis; }
      set { einzelpreis = value; }
    }

    public virtual decimal EinzelPreisBrutto
    {
      get
      {
        if (Beleg.BruttoNetto != WindowsControlLibrary.Belege.BruttoNetto.Brutto)
        {
          return (FMath.Round(FMath.NettoSteuernAufschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
        else
          return EinzelPreis;
      }
    }

    /// <summary>
    /// Prices are kept per sales unit when the sales unit is selected. Multiplying by the
    /// conversion factor gives the price per purchase unit, rounded to the largest number of
    /// decimals allowed for quantities.
    /// </summary>
    public virtual decimal EinzelPreisInEinkaufsEinheit
    {
      get
      {
        decimal temp = this.einzelpreis;
        if (bVerkaufseinheitAusgewählt)
          temp = einzelpreis * EinheitUmrechnungsFaktorZurBerechnung;
        return Math.Round(temp, einr.MengenAngabenMaxNKS);
      }
    }

    public virtual decimal EinzelPreisNetto
    {
      get
      {
        if (Beleg.BruttoNetto != WindowsControlLibrary.Belege.BruttoNetto.Netto)
        {
          return (FMath.Round(FMath.BruttoSteuernAbschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz)));
        }
        else
          return EinzelPreis;
      }
    }

    /// <summary>
    /// Gesamtpreis der Artikelposition
    /// </summary>
    /// <result />
    public virtual decimal GesamtPreis
    {
      get
      {
        return Belege.PositionsGesamtpreisBerechnen(this.EinzelPreis, this.MengeProPreis, Menge, Rabatt, beleg.NksBelegwährung, bVerkaufseinheitAusgewählt);
      }
    }

    /// <summary>
    /// Invoices, credit notes and pro forma invoices never count as having follow-up documents. For
    /// other documents, any called or returned quantity counts. An invoiced quantity alone counts
    /// only if the database actually holds a follow-up position pointing to this one. InRechnung is
    /// ignored for passive positions.
    /// </summary>
    public virtual bool HatFolgeposition
    {
      get
      {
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
    /// Status, ob für die Position die Lagerung schon gebucht wurde
    /// </summary>
    /// <result />
    public virtual bool Lagerbebucht
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return lagerbebucht; }
      set { lagerbebucht = value; }
    }

    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Lagerplanung> Lagerplanungen
    {
      get
      {
        return BestellungsPosition.Lagerplanungen;
      }
    }

    public virtual bool LebenslaufErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { 
        return false; }
      [System.Diagnostics.DebuggerStepThrough]
      set {}
    }

    public virtual Lieferanschrift Lieferanschrift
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

    public virtual Lieferantenkatalog Lieferantenartikel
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

    public virtual bool Markiert
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return markiert; }
      set { markiert = value; }
    }

    public virtual bool PositionReservieren
    {
      get
      {
        return BestellungsPosition.PositionReservieren;
      }
      set
      {
      }
    }

    public virtual bool PositionsCache
    {
      get { return positionsCache; }
      set { positionsCache = value; }
    }

    public virtual PositionsTyp PositionsTyp
    {
      get
      {
        return BestellungsPosition.PositionsTyp;
      }
      set
      {
        throw new InvalidOperationException();
      }
    }

    public virtual PositionsTyp Positionstyp
    {
      get
      {
        return BestellungsPosition.PositionsTyp;
      }
    }

    public virtual ProjektModul.Projekt Projekt
    {
      get
      {
        return (this.BestellungsPosition.Projekt);
      }
      set
      {
        if (!DatensatzToolkit.Vergleich(this.BestellungsPosition.Projekt, value))
        {
          this.BestellungsPosition.Projekt = value;
          Setze_BestellungsPosition(hauptBelegTable.ProjektID, value == null ? null : value.ID);
        }
      }
    }

    public virtual bool Provisionierbar
    {
      get
      {
        return BestellungsPosition.Provisionierbar;
      }
      set
      {
      }
    }

    public virtual bool RüstscheinErzeugen
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return BestellungsPosition.RüstscheinErzeugen; }
    }

    public virtual SerialBehandlung SerialBehandlung
    {
      get
      {
        return Belege.GetSerialBehandlung(beleg.BelegTyp, SerienNrVerw, EinlagerungErzeugen, RüstscheinErzeugen);
      }
    }

    public virtual SerienNrVerw SerienNrVerw
    {
      get
      {
        return BestellungsPosition.SerienNrVerw;
      }
    }

    public virtual SerienNrVerw SerienNrVerwOhneArtikelLaden
    {
      get
      {
        return this.BestellungsPosition.SerienNrVerwOhneArtikelLaden; 
      }
      set { serienNrVerwOhneArtikelLaden = value; }
    }

    public virtual bool Skontierbar
    {
      get
      {
        return this.BestellungsPosition.Skontierbar;
      }
      set
      {
      }
    }

    public virtual Steuerschlüssel Steuerschlüssel
    {
      get
      {
        if (steuerschlüssel != null)
          return steuerschlüssel;
        this.BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
        return this.BestellungsPosition.Steuerschlüssel;
      }
      set
      {
        steuerschlüssel = value;
        stSchlID = value != null ? value.ID : 0;
      }
    }

    public virtual ExportType StücklistenImportType
    {
      get
      {
        return BestellungsPosition.StücklistenImportType;
      }
      set
      {
      }
    }

        public virtual bool TeilabrufZulässig
        {
            get
            {
                return this.BestellungsPosition.TeilabrufZulässig;
            }
        }

    public virtual byte TeilsummenZugehörigkeit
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

    public virtual VDAverwendungsschlüssel VDAverwSchl
    {
      get
      {
        return BestellungsPosition.VDAverwSchl;
      }
      set
      {
      }
    }

    public virtual Vertreter Vertreter1
    {
      get
      {
        // A representative of its own is kept only if it is set and differs from the main document
        // position. Otherwise the value of the main document position is taken over and cached.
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
          // On an invoice, a new representative is also written to the predecessor row, so that
          // the position the invoice was drawn from shows the same representative.
          if (Beleg.BelegTyp == BelegTyp.Rechnung)
          {
            VorgängerPosition.Vertreter1 = vertreter1;
            dbConn.UpdateValues("EinkaufArtikelPositionen", "EinkaufArtikelPositionenID=" + VorgängerPosition.ID,
              new Parameter("VertreterID1", VorgängerPosition.Vertreter1));
          }
        }
      }
    }

    public virtual Vertreter Vertreter2
    {
      get
      {
        if (vertreter2 == null && vertreterID2 != 0)
          vertreter2 = new Vertreter(user, vertreterID2);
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

    /// <summary>
    /// die Position, über die diese Folgeposition erzeugt wurde.
    /// </summary>
    /// <result />
    /// <remarks>
    /// Dies kann einer weitere Folgeposition oder die ursprüngliche Position sein.
    /// </remarks>
    public virtual IArtikelPosition VorgängerPosition
    {
      get
      {
        // Without a valid predecessor ID, the main document position is the predecessor. Otherwise
        // the predecessor follow-up position is loaded from the database once.
        if (this.quellPos == null)
        {
          if (!DatensatzToolkit.IsValidID(this.vorgängerPositionID))
            this.quellPos = this.BestellungsPosition;
          else
            this.quellPos = new FolgeArtikelPosition(this.Beleg, this.vorgängerPositionID);
        }
        return this.quellPos;
      }
    }

    public virtual bool WirdGelöscht{[System.Diagnostics.DebuggerStepThrough]get{return wirdGelöscht;}}

    public virtual ZeichnungsNrVerw ZeichnungsNrVerw
    {
      get
      {
        return BestellungsPosition.ZeichnungsNrVerw;
      }
    }

    public virtual ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung
    {
      get
      {
        return Belege.GetZeichnungsnummerBehandlung(beleg.BelegTyp, ZeichnungsNrVerw, EinlagerungErzeugen, RüstscheinErzeugen);
      }
    }

    public virtual LagerPlatz ZielLager
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return zielLager; }
      set { zielLager = value; }
    }

    /// <summary>
    /// This is only true for stock-managed purchase documents. There the unit of the supplier
    /// catalogue, or else the base article's purchase unit, must be set and differ from the sales
    /// unit.
    /// </summary>
    public virtual bool bEkVkEinheitenUnterschiedlich
    {
      get
      {
        if (this.Artikel != null && beleg != null)
        {
          if (this.Artikel.BasisArtikel != null &&
            BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) &&
            this.Artikel.BasisArtikel.Bestandführung &&
            this.Artikel.BasisArtikel.VkEinheit != null)
          {
            if (Lieferantenartikel != null)
            {
              return Lieferantenartikel.WaWiEinheit != null && Lieferantenartikel.WaWiEinheit.ID != Artikel.BasisArtikel.VkEinheit.ID;
            }
            else
            {
              return this.Artikel.BasisArtikel.EkEinheit != null && this.Artikel.BasisArtikel.EkEinheit.ID != this.Artikel.BasisArtikel.VkEinheit.ID;
            }
          }
        }
        return false;
      }
    }

    public virtual bool bLieferantenartikelMitBasisartikelVerkauf
    {
      get
      {
        return (Beleg != null) && BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) &&
          (Lieferantenartikel != null) && (Artikel != null) && (Artikel.BasisArtikel != null);
      }
    }

    public virtual bool bVerkaufseinheitAusgewählt
    {
      get
      {
        return bEkVkEinheitenUnterschiedlich && WaWiEinheit.ID == Artikel.BasisArtikel.VkEinheit.ID;
      }
    }

    public List<ArtikelObjekt> listPositionsCache
    {
      get { return list_PositionsCache; }
    }

    /// <summary>
    /// Der Basisartikel des Artikels der Position
    /// </summary>
    public virtual BasisArtikel BasisArtikel
    {
      get
      {
        WaWi.Artikel.Artikelstamm.Artikel a = this.Artikel;
        if (a != null)
          return a.BasisArtikel;
        return null;
      }
    }

    public virtual bool EinkaufKonsignation
    {
      get { return BestellungsPosition.EinkaufKonsignation; }
      set { }
    }

    public virtual bool Einkaufbedarfsliste
    {
      get { return BestellungsPosition.Einkaufbedarfsliste; }
      set { }
    }

    public virtual bool VerkaufKonsignation
    {
      get { return BestellungsPosition.VerkaufKonsignation; }
      set { }
    }

    public virtual bool KonditionsArtikel
    {
      get { return BestellungsPosition.KonditionsArtikel; }
      set { }
    }

    public virtual bool IstFix
    {
      get { return BestellungsPosition.IstFix; }
      set { }
    }

    public virtual bool IstRetourePos
    {
      get { return istRetourePos; }
      set { istRetourePos = value; }
    }

    public virtual bool RohstoffpreisAbfragen
    {
      get { return rohstoffpreisAbfragen; }
      set { rohstoffpreisAbfragen = value; }
    }

    public virtual decimal EinzelNettoEKP
    {
      get
      {
        decimal einzelPreisInEinkaufsEinheitNetto = this.EinzelPreisInEinkaufsEinheitNetto;
        if (bVerkaufseinheitAusgewählt)
          einzelPreisInEinkaufsEinheitNetto *= this.MengeProPreis;
        if (Lieferantenartikel != null && Lieferantenartikel.Artikel != null && Lieferantenartikel.Artikel.BasisArtikel != null)
          einzelPreisInEinkaufsEinheitNetto = einzelPreisInEinkaufsEinheitNetto / Lieferantenartikel.MengeProPreis / Lieferantenartikel.FaktorEkZuLagerZurBerechnung * BasisArtikel.FaktorEkZuLagerZurBerechnung * BasisArtikel.EKMenge;
        return einzelPreisInEinkaufsEinheitNetto;
      }
    }

    /// <summary>
    /// Die Liste der verbrauchten Objekte (Konsignation), die eine Verbrauchsmeldung überführt.
    /// </summary>
    public virtual VerbrauchsobjektListe Verbrauchsliste
    {
      get { return verbrauchsliste; }
      set { verbrauchsliste = value; }
    }

    /// <summary>
    /// Mit gewählter Verkaufseinheit wird die Menge vor dem Einkaufspreis in Einkaufseinheiten zurückgerechnet.
    /// </summary>
    private decimal GesamtEKP
    {
      get { return FMath.Round(Belege.GesamtEkpBerechnen(this.EKP, this.bVerkaufseinheitAusgewählt ? this.Menge / EinheitUmrechnungsFaktorZurBerechnung : this.Menge, MengeProPreis)); }
    }

    public virtual decimal EinzelPreisInEinkaufsEinheitBrutto
    {
      get
      {
        decimal einzelPreisBrutto = EinzelPreisBrutto;
        if (bVerkaufseinheitAusgewählt)
          einzelPreisBrutto *= EinheitUmrechnungsFaktorZurBerechnung;
        return Math.Round(einzelPreisBrutto, einr.MengenAngabenMaxNKS);
      }
    }

    public virtual decimal EinzelPreisInEinkaufsEinheitNetto
    {
      get
      {
        decimal einzelPreisNetto = EinzelPreisNetto;
        if (bVerkaufseinheitAusgewählt)
          einzelPreisNetto *= EinheitUmrechnungsFaktorZurBerechnung;
        return Math.Round(einzelPreisNetto, einr.MengenAngabenMaxNKS);
      }
    }

    /// <summary>
    /// Liefert den Nettoeinzelpreis der Position nach Abzug des Rabatts
    /// </summary>
    public virtual decimal EinzelPreisNettoNachRabatt
    {
      get { return EinzelPreisNetto - (EinzelPreisNetto * (this.Rabatt / 100)); }
    }

    public virtual decimal FaktorEkZuLagerZurAnzeige
    {
      get { return BestellungsPosition.FaktorEkZuLagerZurAnzeige; }
    }

    public virtual decimal FaktorEkZuLagerZurBerechnung
    {
      get { return BestellungsPosition.FaktorEkZuLagerZurBerechnung; }
    }

    public virtual bool bFaktorLagerZuEk
    {
      get { return BestellungsPosition.bFaktorLagerZuEk; }
      set { }
    }

    public SuperPosition GehörtZuSuperPosition
    {
      get { return superPosition; }
      set { superPosition = value; }
    }

    public bool IstSuperPosition
    {
      get { return this is SuperPosition; }
    }

    public SuperPosTagEnum SuperPosTag
    {
      get { return superPosTag; }
      set { superPosTag = value; }
    }

    public virtual WertEinheit Gewicht
    {
      get { return gewicht; }
      set { gewicht = value; }
    }

    public virtual Kundenkatalog Kundenartikel
    {
      get { return BestellungsPosition.Kundenartikel; }
      set { }
    }

    public virtual WaWiEinheit WaWiEinheit
    {
      get { return BestellungsPosition.WaWiEinheit; }
      set { }
    }

    /// <summary>Sammelkonto Einkauf: gespeichertes Konto, sonst das Verbindlichkeitenkonto der FiBu-Parameter</summary>
    public virtual IKontoInterface SammelkontoEK
    {
      get
      {
        if (sammelkontoEK == null)
        {
          if (sammelkontoEKID != 0)
            sammelkontoEK = KontoFactory.CreateKonto(user, sammelkontoEKID, KontoArt.Sachkonto);
          else
          {
            sammelkontoEK = fibuParameter.Verbindlichkeitenkonto;
            sammelkontoEKID = sammelkontoEK.ID;
          }
        }
        else if (sammelkontoEKID == 0)
          sammelkontoEKID = sammelkontoEK.ID;
        return sammelkontoEK;
      }
      set
      {
        sammelkontoEK = value;
        sammelkontoEKID = value != null ? value.ID : 0;
      }
    }

    /// <summary>Sammelkonto Verkauf: gespeichertes Konto, sonst das Forderungenkonto der FiBu-Parameter</summary>
    public virtual IKontoInterface SammelkontoVK
    {
      get
      {
        if (sammelkontoVK == null)
        {
          if (sammelkontoVKID != 0)
            sammelkontoVK = KontoFactory.CreateKonto(user, sammelkontoVKID, KontoArt.Sachkonto);
          else
          {
            sammelkontoVK = fibuParameter.Forderungenkonto;
            sammelkontoVKID = sammelkontoVK.ID;
          }
        }
        else if (sammelkontoVKID == 0)
          sammelkontoVKID = sammelkontoVK.ID;
        return sammelkontoVK;
      }
      set
      {
        sammelkontoVK = value;
        sammelkontoVKID = value != null ? value.ID : 0;
      }
    }

    public virtual Steuerschlüssel QStSchlüsselGewinn
    {
      get { return BestellungsPosition.QStSchlüsselGewinn; }
      set { }
    }

    public virtual Steuerschlüssel QStSchlüsselGwSt
    {
      get { return BestellungsPosition.QStSchlüsselGwSt; }
      set { }
    }

    public virtual Steuerschlüssel QStSchlüsselMwSt
    {
      get { return BestellungsPosition.QStSchlüsselMwSt; }
      set { }
    }
}
