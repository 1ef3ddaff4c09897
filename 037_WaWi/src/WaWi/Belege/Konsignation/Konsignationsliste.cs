/*
 * Loads open consignment delivery-note positions from the database and turns the ones the user has
 * checked into a follow-up document for one business partner. The customer constructor serves the
 * sales side: sales delivery notes flagged for sales consignment become an Abruf document. The
 * supplier constructor serves the purchasing side: positions held in the supplier consignment
 * storage place become an external consumption report. AuslesenVerkauf or AuslesenEinkauf builds
 * the SQL and fills Positionen, keyed by position ID, from a background worker. Before creating a
 * document, call Initialisiere and set Belegcontroller. The checked subset then drives the ID
 * lists, the stock checks and document creation, which runs in one transaction on the connection
 * captured at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using Stammdaten;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Belege.Verkauf;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.MehrwertsteuerUmstellung;
using WaWi.JALRONO;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Konsignation
{
  using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
  using Belege = WaWi.Belege.Base.Belege;

  /// <summary>
  /// Holds either a customer or a supplier, depending on the constructor used; the other partner
  /// field stays null, so the Where builders apply only one partner filter.
  /// </summary>
  public class Konsignationsliste
  {
    #region Constructor

    /// <summary>
    /// Sales-side constructor. A null customer, article or date leaves that filter out of
    /// WhereErstellenVerkauf. The current user and their database connection are captured here, so
    /// all later queries and transactions use this connection.
    /// </summary>
    public Konsignationsliste(Kunden Kunde, Artikel Artikel, ZephirDate DatumVon, ZephirDate DatumBis)
    {
      this.kunde      = Kunde;
      this.artikel    = Artikel;
      this.datumVon   = DatumVon;
      this.datumBis   = DatumBis;
      this.positionen = new Dictionary<int, KonsignationslistenPosition>();
      this.user       = User.Current;
      this.dbConn     = User.Current.Datenbankverbindung;
      this.abortMessage = string.Empty;
    }

    /// <summary>
    /// Purchasing-side constructor; it mirrors the customer one but fills lieferant, which
    /// WhereErstellenEinkauf uses to filter by business partner.
    /// </summary>
    public Konsignationsliste(Lieferant Lieferant, Artikel Artikel, ZephirDate DatumVon, ZephirDate DatumBis)
    {
      this.lieferant        = Lieferant;
      this.artikel          = Artikel;
      this.datumVon         = DatumVon;
      this.datumBis         = DatumBis;
      this.positionen       = new Dictionary<int, KonsignationslistenPosition>();
      this.user             = User.Current;
      this.dbConn           = User.Current.Datenbankverbindung;
      this.abortMessage     = string.Empty;
    }
    #endregion

    #region FindMember

    Kunden                       kunde;
    Lieferant                    lieferant;
    Artikel                      artikel;
    ZephirDate                   datumVon;
    ZephirDate                   datumBis;
    Dictionary<int, KonsignationslistenPosition> positionen;
    /// <summary>
    /// The position being transferred at the moment during document creation; once the transfer
    /// loop has finished it still points at the last position handled.
    /// </summary>
    KonsignationslistenPosition  aktPosition;
    WaWiEinrichtung.WaWiEinrichtung einrichtung;
    User                         user;
    DB_Connection                dbConn;
    /// <summary>
    /// Created lazily by BetroffeneBelege; DatensatzsperrenAufheben releases the edit mode of every
    /// document in this list.
    /// </summary>
    List<IBeleg>                 betroffeneBelege;
    BelegController              belegcontroller;
    /// <summary>
    /// Stays null until Initialisiere runs, and the document-creation methods pass it to the
    /// VAT-change logic.
    /// </summary>
    FiBuParameter                fibuParam;
    /// <summary>
    /// Created in Initialisiere from fibuParam; it is used together with fibuParam in the VAT
    /// checks of both document-creation methods.
    /// </summary>
    Gesamtmehrwertumstellung     gesamtMwStumstellung;
    /// <summary>
    /// Collects messages about aborted transfers. Each entry is a text and a caption joined by '#',
    /// and entries are separated by a further '#'.
    /// </summary>
    string                       abortMessage;

    #endregion

    #region Properties

    /// <summary>
    /// Liefert alle bisher verwendeten ArtikelIDs der Positionen.
    /// </summary>
    public List<int> ArtikelIdList
    {
      // Returns distinct article IDs in the order they first appear among the checked positions.
      // The list is rebuilt on every read and uses a linear Contains, so each read costs time
      // proportional to the square of the number of checked positions.
      get
      {
        List<int> LIArtikelIDs = new List<int>();
        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          if (!LIArtikelIDs.Contains(Position.ArtikelID))
          {
            LIArtikelIDs.Add(Position.ArtikelID);
          }
        }
        return LIArtikelIDs;
      }
    }

    /// <summary>
    /// Distinct IDs of the source documents of the checked positions, taken from the BelegID column
    /// read from the query and not from the loaded Artikelposition.
    /// </summary>
    public List<int> BelegIdList
    {
      get
      {
        List<int> BelegIDs = new List<int>();

        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          if (!BelegIDs.Contains(Position.BelegID))
          {
            BelegIDs.Add(Position.BelegID);
          }
        }
        return BelegIDs;
      }
    }

    /// <summary>
    /// Distinct customer IDs of the checked positions; AbrufErzeugen creates one document per
    /// customer ID, so this list is the natural set to loop over.
    /// </summary>
    public List<int> KundenIDList
    {
      get
      {
        List<int> KundenIDs = new List<int>();

        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          if (!KundenIDs.Contains(Position.KundenID))
          {
            KundenIDs.Add(Position.KundenID);
          }
        }
        return KundenIDs;
      }
    }

    /// <summary>
    /// Distinct supplier IDs of the checked positions, the per-partner keys for
    /// VerbrauchsmeldungErzeugen.
    /// </summary>
    public List<int> LieferantIDList
    {
      get
      {
        List<int> LieferantIDs = new List<int>();

        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          if (!LieferantIDs.Contains(Position.LieferantID))
          {
            LieferantIDs.Add(Position.LieferantID);
          }
        }
        return LieferantIDs;
      }
    }

    /// <summary>
    /// Returns the same list instance on every call once it exists, so entries added through the
    /// returned reference persist in this object.
    /// </summary>
    public List<IBeleg> BetroffeneBelege
    {
      get
      {
        if (this.betroffeneBelege == null)
        {
          this.betroffeneBelege = new List<IBeleg>();
        }
        return this.betroffeneBelege;
      }
    }

    /// <summary>
    /// Must be set before AbrufErzeugen or VerbrauchsmeldungErzeugen, because both create the new
    /// document through it.
    /// </summary>
    public BelegController Belegcontroller
    {
      get
      {
        return this.belegcontroller;
      }
      set
      {
        this.belegcontroller = value;
      }
    }

    public Kunden Kunde
    {
      get
      {
        return this.kunde;
      }
    }

    public Lieferant Lieferant
    {
      get
      {
        return this.lieferant;
      }
    }

    public Artikel Artikel
    {
      get
      {
        return this.artikel;
      }
    }

    public ZephirDate DatumBis
    {
      get
      {
        return this.datumBis;
      }
    }

    public ZephirDate DatumVon
    {
      get
      {
        return this.datumVon;
      }
    }

    /// <summary>
    /// Key is ArtikelpositionID, the same key the reader methods use when adding. A second row with
    /// the same ID makes Dictionary.Add throw.
    /// </summary>
    public Dictionary<int, KonsignationslistenPosition> Positionen
    {
      get
      {
        if (this.positionen == null)
        {
          this.positionen = new Dictionary<int, KonsignationslistenPosition>();
        }
        return this.positionen;
      }
    }

    public KonsignationslistenPosition AktPosition
    {
      get
      {
        return this.aktPosition;
      }
    }

    /// <summary>
    /// Builds a new dictionary on every read, so changes to the returned dictionary do not affect
    /// Positionen, while the position objects are shared. Only positions with IsChecked set are
    /// included. Because the key is the same ArtikelpositionID as in Positionen, Add cannot collide
    /// here.
    /// </summary>
    public Dictionary<int, KonsignationslistenPosition> CheckedPositions
    {
      get
      {
        Dictionary<int, KonsignationslistenPosition> CheckedPositions = new Dictionary<int, KonsignationslistenPosition>();

        foreach (KonsignationslistenPosition Position in this.Positionen.Values)
        {
          if (Position.IsChecked)
          {
            CheckedPositions.Add(Position.ArtikelpositionID, Position);
          }
        }
        return CheckedPositions;
      }
    }

    /// <summary>
    /// Loads the WaWi settings on first use and caches them for the lifetime of this object.
    /// </summary>
    public WaWiEinrichtung.WaWiEinrichtung Einrichtung
    {
      get
      {
        if (this.einrichtung == null)
          this.einrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
        return this.einrichtung;
      }
    }

    public string AbortMessage
    {
      get
      {
        return this.abortMessage;
      }
      set
      {
        this.abortMessage = value;
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Erstellt einen Verkaufsbeleg.
    /// </summary>
    /// <exception cref="Exception"></exception>
    public bool AbrufErzeugen(int Kundenid, Kunden Kunde)
    {
      // The checked positions' gross value for this customer feeds the credit-limit test in
      // VerkaufsbelegErzeugen. The method returns false only when a negative-stock exception
      // aborted the transfer; any other error reaches the caller as an exception.
      decimal Zusatzwert = this.ZusatzwertBerechnen(Kundenid);
      if (VerkaufsbelegErzeugen(Kundenid, Kunde, Zusatzwert, BelegTyp.Verkaufsangebot) == null)
        return false;
      return true;
    }


    /// <summary>
    /// Compares against Artikelposition.BelegID, the loaded position object, unlike BelegIdList,
    /// which uses the BelegID column of the query result.
    /// </summary>
    public bool BelegpositionChecked(int Belegid)
    {
      foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
      {
        if (Position.Artikelposition.BelegID == Belegid)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Calls LeaveEditmode on each affected document. An exception stops the loop at that document
    /// and is shown in a message box instead of being thrown, so the documents after it are not
    /// processed.
    /// </summary>
    public void DatensatzsperrenAufheben()
    {
      try
      {
        foreach (IBeleg Beleg in this.BetroffeneBelege)
        {
          Beleg.LeaveEditmode();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ZephirBaseForm4.MainWindow, ex.Message, Sprachtools.Translate("Fehler gefunden"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Erstellt einen Einkaufsbeleg.
    /// </summary>
    /// <exception cref="Exception"></exception>
    private IBeleg EinkaufsbelegErzeugen(int Lieferantid, Lieferant Lieferant, BelegTyp Typ)
    {
      // LokalerBeleg becomes the new document, and ParentBeleg becomes the source document of the
      // first matching checked position. tempParentBelege holds only the new document for the VAT
      // check in the finally block.
      IBeleg LokalerBeleg = null;
      bool MwStPrüfung = false;
      IBeleg[] tempParentBelege = new IBeleg[] { LokalerBeleg };
      IBeleg ParentBeleg = null;     

      try
      {
        // Everything from creating the document to transferring the last position is one
        // transaction; on a negative-stock abort or any other exception it is rolled back.
        this.dbConn.BeginTransaction();
        // The document is created as ExterneVerbrauchsmeldung with the Abrufbeleg type key.
        LokalerBeleg = this.belegcontroller.Erzeuge_Beleg(BelegTyp.ExterneVerbrauchsmeldung, null, TypSchlüssel.Abrufbeleg);        
        LokalerBeleg.Bearbeiter = User.Current;
        LokalerBeleg.Geschäftspartner = Lieferant;
        // The contact person preselection depends on the document type and the partner, so it must
        // follow setting Geschäftspartner.
        LokalerBeleg.Ansprechpartner = Belege.AnspVorauswahl(LokalerBeleg.BelegTyp, Lieferant, true);

        // Steuerschlüssel setzen
        LokalerBeleg.Steuerschlüssel[0] = Steuerschlüssel.GetStandardSchlüsselEK(LokalerBeleg.Bearbeiter);

        // Source document types passed to the VAT-change detection.
        BelegTyp[] SourceTypes = new BelegTyp[] { BelegTyp.Verkaufsangebot };

        // Prüfung wird nur einmal ausgeführt, daher Temporäre Liste benutzen
        tempParentBelege[0] = LokalerBeleg;

        // Only the first checked position belonging to this supplier supplies ParentBeleg. Source
        // documents of later positions are not used for the VAT check.
        bool LockIdentifier = false;
        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {          
          // Positions of other partners are skipped, so one call produces a document for exactly
          // one supplier. To cover all partners, call it once for each ID in LieferantIDList.
          if (Position.Artikelposition.Beleg.GeschäftspartnerID == Lieferantid)
          {
            // Überführungsmenge Temporär setzen
            foreach (FolgeArtikelPosition VerteilArtikelPosition in Position.Artikelposition.Beleg.ArtikelPositionen)
            {
              if (VerteilArtikelPosition.ID == Position.Artikelposition.ID)
              {
                // The temporary transfer quantity is set on the matching element of the source
                // document's own position list, which is found by ID, rather than on
                // Position.Artikelposition directly.
                VerteilArtikelPosition.TempÜberführungsMenge = Position.Abrufmenge;
                break;
              }
            }
            // Mwst-Änderung
            if (! LockIdentifier)
            {
              ParentBeleg = Position.Artikelposition.Beleg;
              LockIdentifier = true;
            }
          }         
        }
        // Returns whether the VAT situation between ParentBeleg and the new document needs the
        // follow-up check in the finally block.
        MwStPrüfung = Belegüberführung.Mehrwertsteueränderung(ParentBeleg, LokalerBeleg, SourceTypes, this.gesamtMwStumstellung, this.fibuParam);

        // Positionen übertragen
        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          // Exposes the position currently being transferred through AktPosition while
          // ArtikelPositionsÜberführung runs.
          this.aktPosition = Position;
          FolgeArtikelPosition ArtPos = Position.Artikelposition;
          if (ArtPos.Beleg.GeschäftspartnerID == Lieferantid)
          {
            try
            {
              // Transfers the requested quantity into the new document. Zeroing Abrufmenge
              // afterwards stops the same quantity from being requested again by a later call on
              // this list.
              LokalerBeleg.ArtikelPositionsÜberführung(ArtPos, Position.Abrufmenge);
              Position.Abrufmenge = 0;
            }
            catch (LagerbestandWirdNegativException)
            {
              // Appends a separator only when earlier messages exist, so the first entry does not
              // start with '#'.
              if (this.AbortMessage != string.Empty)
                this.AbortMessage += "#";
              this.AbortMessage += Sprachtools.Translate("Der Lagerbestand des Artikels '{0}' ({1}) darf nicht unter Null gehen.#", ArtPos.Artikel.Bezeichnung, ArtPos.Artikel.Artikelnummer);
              this.AbortMessage += Sprachtools.Translate("Lagerbestand droht negativ zu werden");
              // Clearing MwStPrüfung and LokalerBeleg means the finally block neither runs the VAT
              // check nor saves the rolled-back document; the method then returns null.
              MwStPrüfung = false;
              this.dbConn.Rollback();
              LokalerBeleg.LeaveEditmode();
              LokalerBeleg = null;
              return null;
            }
          }
        }
        // The commit happens only after every matching position has transferred without a
        // negative-stock exception.
        this.dbConn.Commit();
      }
      catch (Exception Ex)
      {
        // Any other failure rolls the transaction back and rethrows the exception. The finally
        // block still runs with MwStPrüfung false.
        MwStPrüfung = false;
        this.dbConn.Rollback();
        throw Ex;
      }
      finally
      {
        // The VAT check runs only when the try block reached its end with MwStPrüfung still true.
        // The source document is put into edit mode for the check and always released again by the
        // inner finally.
        if (MwStPrüfung)
        {
          try
          {
            ParentBeleg.QueryEditmode();
            Belegüberführung.MehrwertsteuerPrüfung(ParentBeleg, LokalerBeleg, this.gesamtMwStumstellung, this.fibuParam, tempParentBelege);
          }
          finally
          {
            ParentBeleg.LeaveEditmode();
          }
        }
        // Saves and releases the new document whenever it is still referenced, which excludes the
        // negative-stock path because that path set it to null.
        if (LokalerBeleg != null)
        {
          LokalerBeleg.Save();
          LokalerBeleg.LeaveEditmode();
        }
      }
      // Reached only after normal completion; the early null return and the rethrow both skip this
      // completeness check of the main documents.
      LokalerBeleg.HauptBelege_KomplettPrüfung();
      return LokalerBeleg;
    }

    /// <summary>
    /// Turns every reader row into a position, using the sales or purchasing variant chosen by
    /// Verkauf, and reports progress as Counter of Anzds. Errors are not thrown but recorded in
    /// Threaddaten.
    /// </summary>
    private void ErstellePositionen(IDataReaderEx RD, ZephirBackgroundWorker Worker, int Anzds, bool Verkauf, ThreadSteuerelementDaten Threaddaten)
    {
      try
      {
        int Counter = 0;
             // The timer thread stays off for the whole loop; the finally block turns it back on
             // even after an abort or an error.
             TimerThreadManager.DisableTimer(); // TimerThread abschalten, wg. Querzugriff

        Worker.SetText(Sprachtools.Translate("Lieferscheinpositionen werden ausgelesen"));
        Worker.SetMinimum(0);
        // The progress bar range comes from the reader's row count, while the text shows the
        // separate COUNT result Anzds.
        Worker.SetMaximum(RD.Rows);
        while (RD.Read())
        {
          // A cancelled worker ends reading at once; positions read so far remain in Positionen.
          if ((Worker != null) && Worker.Aborted)
            return;

          // The return value is ignored. Rows missing ID, ArtikelID, BelegID or the partner ID add
          // no position but still advance Counter.
          if (Verkauf)
            NeuePositionErstellenVerkauf(RD);
          else
            NeuePositionErstellenEinkauf(RD);

          Counter++;
          if (Worker != null)
          {
            Worker.SetValue(Counter);
            Worker.SetText(Sprachtools.Translate("{0} von {1} Lieferscheinspositionen gelesen", Counter, Anzds));
          }
          // Pumps the UI message queue after each row.
          Application.DoEvents();
        }
      }
      catch (Exception ex)
      {
        // Marks the run as failed and stores the translated message. The caller reads both from
        // the worker result, because nothing is rethrown.
        Threaddaten.fehler = true;
        Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler gefunden: {0}", ex.Message));
      }
      finally
      {
        TimerThreadManager.EnableTimer();
      }
    }

    /// <summary>
    /// Joins purchasing positions to their order positions, the document header, the variant, the
    /// base article and the base article's VkEinheitID unit.
    /// </summary>
    private string FromErstellenEinkauf()
    {
      string Liste;

      Liste = " FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID = eap.BestellungArtikelPositionenID " +
              "JOIN einkaufbeleg b ON eap.BelegID = b.BelegID " +
              "JOIN varianten va ON bap.ArtikelID = va.VariantenID " +
              "JOIN basisartikel ba ON va.BasisArtikelID = ba.BasisArtikelID " +
              "JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID ";

      return Liste;
    }

    /// <summary>
    /// Uses the same purchasing tables and joins as FromErstellenEinkauf and differs only in the
    /// letter case of the table names.
    /// </summary>
    private string FromErstellenVerkauf()
    {
      string Liste;

      Liste = " FROM einkaufartikelpositionen eap JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = eap.BestellungArtikelPositionenID " +
              "JOIN Einkaufbeleg b ON eap.BelegID = b.BelegID " +
              "JOIN Varianten va ON bap.ArtikelID = va.VariantenID " +
              "JOIN BasisArtikel ba ON va.BasisArtikelID = ba.BasisArtikelID " +
              "JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID ";
      
      return Liste;
    }

    /// <summary>
    /// Linear search over BetroffeneBelege by document ID; it returns null when no document
    /// matches.
    /// </summary>
    public IBeleg GetBetroffenenBeleg(int Belegid)
    {
      foreach (IBeleg CurrBeleg in this.BetroffeneBelege)
      {
        if (CurrBeleg.ID == Belegid)
        {
          return CurrBeleg;
        }
      }
      return null;
    }

    /// <summary>
    /// Filters the checked positions by article ID and keeps their order; the result is empty when
    /// none match.
    /// </summary>
    public List<KonsignationslistenPosition> GetCheckedPositionsByArtikelID(int ArtikelID)
    {
      List<KonsignationslistenPosition> Positionen = new List<KonsignationslistenPosition>();
      
      foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
      {
        if (Position.ArtikelID == ArtikelID)
        {
          Positionen.Add(Position);
        }
      }
      return Positionen;
    }

    /// <summary>
    /// Filters by the BelegID column of the query result, matching BelegIdList.
    /// </summary>
    public List<KonsignationslistenPosition> GetCheckedPositionsByBelegID(int BelegID)
    {
      List<KonsignationslistenPosition> Positionen = new List<KonsignationslistenPosition>();

      foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
      {
        if (Position.BelegID == BelegID)
        {
          Positionen.Add(Position);
        }
      }

      return Positionen;
    }

    /// <summary>
    /// Returns the quantity that can be taken from LP. It is 0 for a null article, the requested
    /// quantity unchanged for an article without stock management, and otherwise the available
    /// stock at LP, whatever the requested amount.
    /// </summary>
    private decimal GetMaximaleÜberführungeMengeProLagerplatzByArtikel(decimal Überführungsmenge, Artikel Artikel, LagerPlatz LP)
    {      
      decimal UberfuehrungsMenge = decimal.Zero;      
      if (Artikel == null)
        return UberfuehrungsMenge;

      // Without stock management the requested quantity is returned, so the caller's comparison
      // never finds a shortfall for such articles.
      if (!Artikel.BasisArtikel.Bestandführung)
      {
        // Artikel werden nicht bestandsorientiert geführt.        
        return Überführungsmenge;
      }


      // The comparison in PrüfeArtikelAufNegativenLagerbestand relies on this being the stock
      // available now, not the requested quantity.
      UberfuehrungsMenge = WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.VerfügbarerLagerbestand(Artikel.ID, LP, null);

      return UberfuehrungsMenge;
    }

    /// <summary>
    /// Sums the requested quantities of the article's checked positions per target storage place.
    /// Example: two positions of 3 and 5 into the same place give one entry of 8. An article
    /// without stock management yields an empty dictionary, so nothing is checked for it.
    /// </summary>
    private Dictionary<LagerPlatz, decimal> GetÜberführungsMengenProLagerplatzByArtikelID(int ArtikelID)
    {
      Dictionary<LagerPlatz, decimal> ÜberführungsMengenProLagerplatz = new Dictionary<LagerPlatz, decimal>();
      
      if (!WaWi.Artikel.Artikelstamm.Artikel.Load(ArtikelID).BasisArtikel.Bestandführung)
      {
        return ÜberführungsMengenProLagerplatz;
      }
      
      foreach (KonsignationslistenPosition Position in this.GetCheckedPositionsByArtikelID(ArtikelID))
      {
        FolgeArtikelPosition ArtPos = Position.Artikelposition;
        // Positions without a target storage place contribute nothing to the check.
        if (ArtPos.ZielLager != null)
        {
          if (!ÜberführungsMengenProLagerplatz.ContainsKey(ArtPos.ZielLager))
          {
            ÜberführungsMengenProLagerplatz.Add(ArtPos.ZielLager, Position.Abrufmenge);
          }
          else
          {
            ÜberführungsMengenProLagerplatz[ArtPos.ZielLager] += Position.Abrufmenge;
          }
        }
      }    
      return ÜberführungsMengenProLagerplatz;
    }

    /// <summary>
    /// Must run before AbrufErzeugen or VerbrauchsmeldungErzeugen, because both pass fibuParam and
    /// gesamtMwStumstellung to the VAT logic.
    /// </summary>
    public void Initialisiere()
    {
      this.fibuParam = FiBuParameter.GetFibuParameter();
      this.gesamtMwStumstellung = new Gesamtmehrwertumstellung(this.fibuParam);
    }
    /// <summary>
    /// Erstellt eine neue Position und fügt sie in die Liste der Positionen ein.
    /// </summary>
    private KonsignationslistenPosition NeuePositionErstellenEinkauf(IDataReaderEx RD)
    {
      // Returns null without adding a position when the reader is null or any of the four key
      // columns is NULL.
      if (RD == null)
        return null;

      KonsignationslistenPosition Position = new KonsignationslistenPosition();
      

      if (RD.IsDBNull("ID") || RD.IsDBNull("ArtikelID") || RD.IsDBNull("BelegID") || RD.IsDBNull("LieferantID"))
      {
        return null;
      }
      // Links the position back to this list before filling it from the purchasing column aliases,
      // such as LieferantID and LieferantenNr.
      Position.Konsignationsliste     = this;
      Position.VerkaufKonsignation    = RD.GetBoolean("bVerkaufKonsignation");
      Position.EinkaufKonsignation    = RD.GetBoolean("bEinkaufKonsignation");
      Position.BelegID                = RD.GetInt32("BelegID");
      Position.BelegTyp               = (BelegTyp)RD.GetInt32("BelegTyp");
      Position.ArtikelID              = RD.GetInt32("ArtikelID");
      Position.ArtikelNr              = RD.GetNullsafeString("ArtikelNr");
      Position.LieferantID            = RD.GetInt32("LieferantID");
      Position.ArtikelNr2             = RD.GetNullsafeString("ArtikelNr2");
      Position.ArtikelBezeichnung     = RD.GetNullsafeString("Bez1");
      Position.LieferantNr            = RD.GetNullsafeInt("LieferantenNr");
      Position.Firma                  = RD.GetNullsafeString("Firma");
      Position.Datum                  = RD.GetDateTime("Datum");
      Position.Bedarf                 = RD.GetDecimal("Bedarf");
      Position.BereitsAbgerufen       = RD.GetDecimal("BereitsAbgerufen");
      Position.Einzelpreis            = RD.GetDecimal("fpEinzelpreis");
      Position.Einheit                = RD.GetNullsafeString("Einheit");
      Position.BelegNummer            = RD.GetNullsafeString("BelegNummer");
      Position.BelegNr2               = RD.GetNullsafeString("Belegnummer2");
      Position.ArtikelpositionID      = RD.GetInt32("ID");
      
      //Verbrauchsliste besonders für Seriennummern
      Position.verbrauchsobjektliste  = new VerbrauchsobjektListe(this.user, Position.BelegID, Position.ArtikelpositionID, false);
      // Attaches the position's consumption list to the loaded article position, which keeps
      // serial-number consumption per position.
      Position.Artikelposition.Verbrauchsliste = Position.verbrauchsobjektliste;
      // Each single object gets its own new consumption list, and its transfer quantity is set to
      // the consumed quantity found for it in the position's list.
      foreach (IPositionsEinzelObjekt eo in Position.Artikelposition.EinzelObjekte)
      {
        ((FolgePositionsObjekt)eo).Verbrauchsliste = new VerbrauchsobjektListe(this.user);
        eo.ÜberführungsMenge = Position.verbrauchsobjektliste.verbrauchteMengeFinden(eo, ((FolgePositionsObjekt)eo).Verbrauchsliste);
      }
      // Purchasing positions start with the consumption list's total as the quantity to transfer;
      // sales positions get no Abrufmenge here.
      Position.Abrufmenge             = Position.verbrauchsobjektliste.menge;

      // A repeated ArtikelpositionID makes Add throw; ErstellePositionen catches this and marks
      // the run as failed.
      this.positionen.Add(Position.ArtikelpositionID, Position);

      return Position;
    }

    /// <summary>
    /// Sales variant of the row mapping. It reads KundenID and KundenNr instead of the supplier
    /// columns and sets up no consumption lists or Abrufmenge.
    /// </summary>
    private KonsignationslistenPosition NeuePositionErstellenVerkauf(IDataReaderEx RD)
    {
      if (RD == null)
        return null;

      KonsignationslistenPosition Position = new KonsignationslistenPosition();

      if (RD.IsDBNull("ID") || RD.IsDBNull("ArtikelID") || RD.IsDBNull("BelegID") || RD.IsDBNull("KundenID"))
      {
        return null;
      }
      Position.Konsignationsliste     = this;
      Position.VerkaufKonsignation    = RD.GetBoolean("bVerkaufKonsignation");
      Position.EinkaufKonsignation    = RD.GetBoolean("bEinkaufKonsignation");
      Position.BelegID                = RD.GetInt32("BelegID");
      Position.BelegTyp               = (BelegTyp)RD.GetInt32("BelegTyp");
      Position.ArtikelID              = RD.GetInt32("ArtikelID");
      Position.ArtikelNr              = RD.GetNullsafeString("ArtikelNr");
      Position.KundenID               = RD.GetInt32("KundenID");
      Position.ArtikelNr2             = RD.GetNullsafeString("ArtikelNr2");
      Position.ArtikelBezeichnung     = RD.GetNullsafeString("Bez1");
      Position.KundenNr               = RD.GetNullsafeInt("KundenNr");
      Position.Firma                  = RD.GetNullsafeString("Firma");
      Position.Datum                  = RD.GetDateTime("Datum");
      Position.Bedarf                 = RD.GetDecimal("Bedarf");
      Position.BereitsAbgerufen       = RD.GetDecimal("BereitsAbgerufen");
      Position.Einzelpreis            = RD.GetDecimal("fpEinzelpreis");
      Position.Einheit                = RD.GetNullsafeString("Einheit");
      Position.BelegNummer            = RD.GetNullsafeString("BelegNummer");
      Position.BelegNr2               = RD.GetNullsafeString("Belegnummer2");
      Position.ArtikelpositionID      = RD.GetInt32("ID");

      this.positionen.Add(Position.ArtikelpositionID, Position);

      return Position;
    }

    /// <summary>
    /// Sorts by article number, then document number, then date, so one article's positions come
    /// out grouped.
    /// </summary>
    private string OrderByErstellenEinkauf()
    {
      string Liste;

      Liste = " ORDER BY ArtikelNr, BelegNummer, Datum";

      return Liste;
    }

    /// <summary>
    /// Same sort order as the purchasing list.
    /// </summary>
    private string OrderByErstellenVerkauf()
    {
      string Liste;

      Liste = " ORDER BY ArtikelNr, BelegNummer, Datum";
      
      return Liste;
    }

    /// <summary>
    /// Überprüft ob im Artikel die Warnung oder Sperre für negativen Lagerbestand aktiviert ist und führt gegebenfalls eine Überprüfung des Lagerbestandes im benötigten Lagerplatz durch.
    /// </summary>
    public bool PrüfeArtikelAufNegativenLagerbestand(Artikel Artikel, ref string Message)
    {
      // For each target storage place it compares the summed requested quantity with the available
      // quantity. Example: 8 requested and 5 available adds a warning if Negativbestandwarnung is
      // set, and returns false if negative stock is not allowed. A warning lets the loop continue,
      // while a block returns at once and later places are not checked.
      Dictionary<LagerPlatz, decimal> ÜberführungsMengenProLagerplatz = this.GetÜberführungsMengenProLagerplatzByArtikelID(Artikel.ID);
      foreach (LagerPlatz LP in ÜberführungsMengenProLagerplatz.Keys)
      {
        decimal KSG_ÜberführungsMenge = decimal.Zero;
        ÜberführungsMengenProLagerplatz.TryGetValue(LP, out KSG_ÜberführungsMenge);
        decimal ÜberführungsMenge = this.GetMaximaleÜberführungeMengeProLagerplatzByArtikel(KSG_ÜberführungsMenge, Artikel, LP);
        // Both a warning and a block can be appended for the same place when both article flags
        // call for them.
        if (ÜberführungsMenge < KSG_ÜberführungsMenge)
        {
          if (Artikel.BasisArtikel.Negativbestandwarnung)
          {
            if (Message != string.Empty)
              Message += "#";
            Message += Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Überführungsmenge: {3}#",
              Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", LP.FullName + Sprachtools.Translate(" (Nr. ") + LP.Nummer.ToString() + ")", Format.Menge(KSG_ÜberführungsMenge), Format.Menge(ÜberführungsMenge));
            Message += Sprachtools.Translate("Warnung: Negativer Lagerbestand");
          }

          if (!Artikel.BasisArtikel.NegativbestandZulassen)
          {
            if (Message != string.Empty)
              Message += "#";
            Message += Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0} im Lagerplatz {1}\r\nSollmenge: {2}\r\nMax. Überführungsmenge: {3}#",
              Artikel.Bezeichnung + " (" + Artikel.Artikelnummer + ")", LP.FullName + Sprachtools.Translate(" (Nr. ") + LP.Nummer.ToString() + ")", Format.Menge(KSG_ÜberführungsMenge), Format.Menge(ÜberführungsMenge));
            Message += Sprachtools.Translate("Sperre: Negativer Lagerbestand");
            return false;
          }
        }
      }
      return true;
    }

    private string SelectErstellenEinkauf()
    {
      //Select-Anweisung
      string Liste = "Select bap.bVerkaufKonsignation, bap.bEinkaufKonsignation, b.dateausgang, eap.EinkaufArtikelPositionenID AS ID,b.BelegTyp, eap.BelegID, bap.ArtikelID AS ArtikelID, " +
                     "b.GeschaeftspartnerID AS LieferantID, bap.aArtikelNummer AS ArtikelNr, bap.aArtikelNummer2 AS ArtikelNr2, bap.aBez1 AS Bez1, " +
                     "b.Kundennummer AS LieferantenNr, b.aLieferantenBez AS Firma, b.dateAusgang AS Datum, eap.fpMenge AS Bedarf, eap.fpAbgerufeneMenge AS BereitsAbgerufen, " +
                     "(eap.fpMenge-eap.fpAbgerufeneMenge) AS Restbedarf, " +
                     "IFNULL(ELT(ba.eEkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS Einheit, " +
                     "b.BelegNummer AS BelegNummer, b.BelegNummer2 AS Belegnummer2, eap.fpEinzelpreis ";
      // Column aliases here are the names NeuePositionErstellenEinkauf reads. With MySQL ELT,
      // eEkEinheitModus 1, 2 or 3 selects the unit sign, the name or the plural name, and any
      // other value gives NULL, so IFNULL falls back to the unit sign.
      return Liste;
    }

    private string SelectErstellenVerkauf()
    {
      //Select-Anweisung
      string Liste = "Select bap.bVerkaufKonsignation,bap.bEinkaufKonsignation, b.dateausgang, eap.EinkaufArtikelPositionenID AS ID,b.BelegTyp, eap.BelegID, bap.ArtikelID AS ArtikelID, " +
                     "b.GeschaeftspartnerID AS KundenID, bap.aArtikelNummer AS ArtikelNr, bap.aArtikelNummer2 AS ArtikelNr2, bap.aBez1 AS Bez1, " +
                     "b.Kundennummer AS KundenNr, b.aLieferantenBez AS Firma, b.dateAusgang AS Datum, eap.fpMenge AS Bedarf, eap.fpAbgerufeneMenge AS BereitsAbgerufen, " +
                     "(eap.fpMenge-eap.fpAbgerufeneMenge) AS Restbedarf, " +
                     "IFNULL(ELT(ba.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS Einheit, " +
                     "b.BelegNummer AS BelegNummer, b.BelegNummer2 AS Belegnummer2, eap.fpEinzelpreis ";
      // Same columns as the purchasing select, aliased for the customer side (KundenID, KundenNr),
      // with the unit chosen by eVkEinheitModus.
      return Liste;
    }

    /// <summary>
    /// Überprüft ob der Beleg bereits komplett geliefert wurde.
    /// </summary>
    /// <exception cref="ZephirIllegalOperationException">Wird geschmissen wenn kein Beleg angegeben wurde.</exception>
    public bool ÜberprüfeKomplettlieferung(IBeleg Beleg)
    {
      // Returns false when the document is marked as completely delivered, and true otherwise; a
      // null document throws.
      if (Beleg == null)
      {
        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
      }

      if ((Beleg != null) && (Beleg.KomplettLieferung == true))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Prüft bei nicht barer Zahlung den Geschäftspartner auf Liefersperre.
    /// </summary>
    /// <exception cref="ZephirIllegalOperationException">Wird geschmissen wenn kein Beleg angegeben wurde.</exception>
    public bool ÜberprüfeLiefersperre(IBeleg Beleg)
    {
      // Blocks only documents that are not paid in cash and whose partner has a delivery block;
      // cash payment passes even with a block.
      if (Beleg == null)
      {
        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
      }

      if (!Beleg.Barzahlung && Beleg.Geschäftspartner.Liefersperre)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Überprüft ob die Einrichtung "Nur abgeschlossene Belege überführbar" aktiviert ist und prüft in diesem Fall ob der vertsile Beleg abgeschlossen ist.
    /// </summary>
    /// <exception cref="ZephirIllegalOperationException">Wird geschmissen wenn kein Beleg angegeben wurde.</exception>
    public bool ÜberprüfeNurAbgeschlosseneÜberführbar(IBeleg Beleg)
    {
      // Returns false only when the setting allows transferring closed documents alone and this
      // document is not closed.
      if (Beleg == null)
      {
        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde kein Beleg zur Überprüfung übergeben."));
      }

      if (this.Einrichtung.NurAbgeschlosseneBelegeÜberführbar && !Beleg.Abgeschlossen)
      {
        return false;
      }
      return true;
    }


    /// <summary>
    /// Erstellt eine Verbrauchsmeldung.
    /// </summary>
    public bool VerbrauchsmeldungErzeugen(int Lieferantid, Lieferant Lieferant)
    {
      // Returns false only after a negative-stock abort; other errors are thrown from
      // EinkaufsbelegErzeugen.
      if (EinkaufsbelegErzeugen(Lieferantid, Lieferant, BelegTyp.ExterneVerbrauchsmeldung) == null)
        return false;
      return true;
    }

    /// <summary>
    /// Erstellt einen Verkaufsbeleg
    /// </summary>
    private IBeleg VerkaufsbelegErzeugen(int Kundenid, Kunden Kunde, decimal Zusatzwert, BelegTyp Typ)
    {
      // Follows the same sequence as EinkaufsbelegErzeugen: transaction, new document, marking
      // temporary quantities, VAT detection, transfer, commit, and a finally block with VAT check
      // and save. It differs in the credit-limit test, the sales tax key and the Verkaufsangebot
      // type.
      IBeleg LokalerBeleg = null;
      bool MwStPrüfung = false;
      IBeleg[] tempParentBelege = new IBeleg[] { LokalerBeleg };
      IBeleg ParentBeleg = null;     

      try
      {
        this.dbConn.BeginTransaction();
        LokalerBeleg = this.belegcontroller.Erzeuge_Beleg(BelegTyp.Verkaufsangebot, null, TypSchlüssel.Abrufbeleg);
        LokalerBeleg.Bearbeiter = User.Current;
        // The credit-limit test uses Zusatzwert, the gross value from ZusatzwertBerechnen, before
        // the customer is assigned to the document.
        Belege.KreditlimitTest(LokalerBeleg, Kunde, Zusatzwert, false);
        LokalerBeleg.Geschäftspartner = Kunde;
        LokalerBeleg.Ansprechpartner = Belege.AnspVorauswahl(LokalerBeleg.BelegTyp, Kunde, true);

        // Steuerschlüssel setzen
        LokalerBeleg.Steuerschlüssel[0] = Steuerschlüssel.GetStandardSchlüsselVK(LokalerBeleg.Bearbeiter);

        BelegTyp[] SourceTypes = new BelegTyp[] { BelegTyp.Verkaufsangebot };

        // Prüfung wird nur einmal ausgeführt, daher Temporäre Liste benutzen
        tempParentBelege[0] = LokalerBeleg;

        bool LockIdentifier = false;
        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          // Only positions whose source document belongs to this customer are marked and
          // transferred, giving one document per customer.
          if (Position.Artikelposition.Beleg.GeschäftspartnerID == Kundenid)
          {
            // Überführungsmenge Temporär setzen
            foreach (FolgeArtikelPosition VerteilArtikelPosition in Position.Artikelposition.Beleg.ArtikelPositionen)
            {
              if (VerteilArtikelPosition.ID == Position.Artikelposition.ID)
              {
                VerteilArtikelPosition.TempÜberführungsMenge = Position.Abrufmenge;
                break;
              }
            }
            // Mwst-Änderung
            if (!LockIdentifier)
            {
              ParentBeleg = Position.Artikelposition.Beleg;
              LockIdentifier = true;
            }
          }
        }

        // Only the first matching position's source document serves as ParentBeleg, just as on the
        // purchasing side.
        MwStPrüfung = Belegüberführung.Mehrwertsteueränderung(ParentBeleg, LokalerBeleg, SourceTypes, this.gesamtMwStumstellung, this.fibuParam);

        // Positionen übertragen
        foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
        {
          this.aktPosition = Position;
          FolgeArtikelPosition ArtPos = Position.Artikelposition;
          if (ArtPos.Beleg.GeschäftspartnerID == Kundenid)
          {
            try
            {
              // A successful transfer zeroes Abrufmenge; a negative-stock exception rolls back the
              // whole document and returns null.
              LokalerBeleg.ArtikelPositionsÜberführung(ArtPos, Position.Abrufmenge);
              Position.Abrufmenge = 0;
            }
            catch (LagerbestandWirdNegativException)
            {
              if (this.AbortMessage != string.Empty)
                this.AbortMessage += "#";
              this.AbortMessage += Sprachtools.Translate("Der Lagerbestand des Artikels '{0}' ({1}) darf nicht unter Null gehen.#", ArtPos.Artikel.Bezeichnung, ArtPos.Artikel.Artikelnummer);
              this.AbortMessage += Sprachtools.Translate("Lagerbestand droht negativ zu werden");
              MwStPrüfung = false;
              this.dbConn.Rollback();
              LokalerBeleg.LeaveEditmode();
              LokalerBeleg = null;
              return null;
            }
          }
        }
        this.dbConn.Commit();
      }
      catch (Exception Ex)
      {
        MwStPrüfung = false;
        this.dbConn.Rollback();
        throw Ex;
      }
      finally
      {
        // The VAT check runs only after a commit, and the source document's edit mode is always
        // released by the inner finally.
        if (MwStPrüfung)
        {
          try
          {
            ParentBeleg.QueryEditmode();
            Belegüberführung.MehrwertsteuerPrüfung(ParentBeleg, LokalerBeleg, this.gesamtMwStumstellung, this.fibuParam, tempParentBelege);
          }
          finally
          {
            ParentBeleg.LeaveEditmode();
          }
        }
        if (LokalerBeleg != null)
        {
          LokalerBeleg.Save();
          LokalerBeleg.LeaveEditmode();
        }
      }
      // Skipped by the null return and by the rethrow.
      LokalerBeleg.HauptBelege_KomplettPrüfung();
      return LokalerBeleg;
    }

    /// <summary>
    /// Keeps delivery notes of the two listed purchasing types that are not fully returned and
    /// still have an open quantity, flagged for purchasing consignment and stored in the default
    /// supplier consignment storage place.
    /// </summary>
    private string WhereAufträgeMengenErstellenEinkauf()
    {
      // The storage-place ID is inserted into the SQL as a number.
      LagerPlatz KonsLP = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);

      string liste;
      liste = " (b.BelegTyp = " + (int)BelegTyp.Einkaufslieferschein_extern + " OR b.BelegTyp = " + (int)BelegTyp.Eingangslieferschein + " ) AND eap.fpRetouremenge < eap.fpMenge " +
              "AND bap.bEinkaufKonsignation = 1  AND (eap.fpMenge-eap.fpAbgerufeneMenge) > 0 AND eap.LagerplatzID = " + KonsLP.ID;
              // fpAbrufmenge aktuell unbrauchbar da historische Daten Fehlerhaft sind

      return liste;
    }

    /// <summary>
    /// Keeps sales delivery notes flagged for sales consignment that are not fully returned and
    /// have a quantity still open (quantity minus already called off greater than 0).
    /// </summary>
    private string WhereAufträgeMengenErstellenVerkauf()
    {
      string liste;
      liste = " b.BelegTyp = " + (int)BelegTyp.Verkaufslieferschein + " AND eap.fpRetouremenge < eap.fpMenge " +
              " AND (eap.fpMenge - eap.fpAbgerufeneMenge) > 0 AND bap.bVerkaufKonsignation = 1 ";
              // fpAbrufmenge aktuell unbrauchbar da historische Daten Fehlerhaft sind

      return liste;
    }

    /// <summary>
    /// WHERE für die Konsignationsliste im Einkauf erstellen.
    /// </summary>
    private string WhereErstellenEinkauf()
    {
      //Where - Abschnitt
      string Liste = "";

      // Each optional filter starts the clause with WHERE if it is the first one and with AND
      // otherwise. The quantity condition is always added at the end, so the result is never
      // empty. Example: only an article with ID 17 gives " WHERE bap.ArtikelID = 17 AND " followed
      // by the quantity condition.
      if (this.lieferant != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE b.GeschaeftspartnerID = " + this.lieferant.ID;
        }
        else
        {
          Liste += " AND b.GeschaeftspartnerID = " + this.lieferant.ID;
        }
      }

      if (this.artikel != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE bap.ArtikelID = " + this.artikel.ID;
        }
        else
        {
          Liste += " AND bap.ArtikelID = " + this.artikel.ID;
        }
      }

      if (this.datumVon != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE b.dateausgang >= " + DbTools.DateToDBValue(this.datumVon);
        }
        else
        {
          Liste += " AND b.dateausgang >= " + DbTools.DateToDBValue(this.datumVon);
        }
      }

      if (this.datumBis != null)
      {
        if (String.IsNullOrEmpty(Liste))
        {
          // The upper bound includes the whole end day by comparing against 23:59:59 of that date.
          Liste = " WHERE b.dateausgang <='" + DB_Connection.DateTimeToDBString(this.datumBis.Date) + " 23:59:59'";
        }
        else
        {
          Liste = Liste +" AND b.dateausgang <='" + 
            
            DB_Connection.DateTimeToDBString(this.datumBis.Date) + " 23:59:59'";
        }
      }

      // Abfragen wegen relevanter Mengen
      if (string.IsNullOrEmpty(Liste))
      {
        Liste = " WHERE " + this.WhereAufträgeMengenErstellenEinkauf();
      }
      else
      {
        Liste += " AND " + this.WhereAufträgeMengenErstellenEinkauf();
      }
      return Liste;
    }

    /// <summary>
    /// WHERE für die Konsignationsliste im Verkauf erstellen.
    /// </summary>
    private string WhereErstellenVerkauf()
    {
      //Where - Abschnitt
      string Liste = "";

      // Same pattern as WhereErstellenEinkauf, but it filters by the customer and appends the
      // sales quantity condition.
      if (this.kunde != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE b.GeschaeftspartnerID = " + this.kunde.ID;
        }
        else
        {
          Liste += " AND b.GeschaeftspartnerID = " + this.kunde.ID;
        }
      }

      if (this.artikel != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE bap.ArtikelID = " + this.artikel.ID;
        }
        else
        {
          Liste += " AND bap.ArtikelID = " + this.artikel.ID;
        }
      }

      if (this.datumVon != null)
      {
        if (string.IsNullOrEmpty(Liste))
        {
          Liste = " WHERE b.dateausgang >= " + DbTools.DateToDBValue(this.datumVon);
        }
        else
        {
          Liste += " AND b.dateausgang >= " + DbTools.DateToDBValue(this.datumVon);
        }
      }

      if (this.datumBis != null)
      {
        if (String.IsNullOrEmpty(Liste))
        {
          // Includes every time on the end date up to 23:59:59.
          Liste = " WHERE b.dateausgang <='" + DB_Connection.DateTimeToDBString(this.datumBis.Date) + " 23:59:59'";
        }
        else
        {
          Liste = Liste + " AND b.dateausgang <='" + 

            DB_Connection.DateTimeToDBString(this.datumBis.Date) + " 23:59:59'";
        }
      }

      // Abfragen wegen relevanter Mengen
      if (string.IsNullOrEmpty(Liste))
      {
        Liste = " WHERE " + this.WhereAufträgeMengenErstellenVerkauf();
      }
      else
      {
        Liste += " AND " + this.WhereAufträgeMengenErstellenVerkauf();
      }
      return Liste;
    }

    /// <summary>
    /// Sums the gross total of this customer's checked positions that have no follow-up position
    /// yet. It uses the full position value, not Abrufmenge. Example: positions worth 100 and 50,
    /// where the 50 one already has a follow-up, give 100.
    /// </summary>
    private decimal ZusatzwertBerechnen(int Kundenid)
    {
      decimal Zusatzwert = 0;
      foreach (KonsignationslistenPosition Position in this.CheckedPositions.Values)
      {
        FolgeArtikelPosition ArtPos = Position.Artikelposition;
        if ((ArtPos.Beleg.GeschäftspartnerID == Kundenid) && (!ArtPos.HatFolgeposition))
        {
          Zusatzwert += ArtPos.GesamtPreisBrutto;
        }
      }
      return Zusatzwert;
    }


    public void AuslesenEinkauf(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
    {
      //Select
      string Select = this.SelectErstellenEinkauf();

      //From -Abschnitt
      string From = this.FromErstellenEinkauf();

      //Where - Abschnitt
      string Where = WhereErstellenEinkauf();

      //OrderBy - Abschnitt
      string OrderBy = OrderByErstellenEinkauf();

      //Zusammengesetzter SelectString
      string SelectString = Select + From + Where + OrderBy;

      // The caller passes the ThreadSteuerelementDaten as the worker argument; it always comes
      // back as E.Result, whether or not the run failed.
      ThreadSteuerelementDaten Threaddaten = (ThreadSteuerelementDaten)E.Argument;
      try
      {
        // soviele Werte holen, wie Daten
        int Anzds = int.Parse(this.dbConn.gettext("SELECT COUNT(eap.EinkaufArtikelPositionenID) " + From + Where));
        using (IDataReaderEx RD = this.dbConn.getResultReaderEx(SelectString))
        {
          // Errors while reading rows are recorded inside ErstellePositionen, so this catch
          // handles only failures of the count query or of opening the reader.
          this.ErstellePositionen(RD, Worker, Anzds, false, Threaddaten);
        }
      }
      catch (Exception Ex)
      {
        Threaddaten.fehler = true;
        Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler gefunden: {0}", Ex.Message));
        E.Result = Threaddaten;
        return;
      }
      E.Result = Threaddaten;
    }

    /// <summary>
    /// Sales counterpart of AuslesenEinkauf. It builds the query from the sales parts and fills
    /// Positionen with sales positions.
    /// </summary>
    public void AuslesenVerkauf(ZephirBackgroundWorker Worker, DoWorkEventArgs E)
    {
      //Select
      string Select = this.SelectErstellenVerkauf();

      //From -Abschnitt
      string From = this.FromErstellenVerkauf();

      //Where - Abschnitt
      string Where = this.WhereErstellenVerkauf();

      //OrderBy - Abschnitt
      string OrderBy = this.OrderByErstellenVerkauf();

      //Zusammengesetzter SelectString
      string SelectString = Select + From + Where + OrderBy;

      ThreadSteuerelementDaten Threaddaten = (ThreadSteuerelementDaten)E.Argument;
      try
      {
        // soviele Werte holen, wie Daten
        int Anzds = int.Parse(this.dbConn.gettext("SELECT COUNT(eap.EinkaufArtikelPositionenID) " + From + Where));
        using (IDataReaderEx RD = this.dbConn.getResultReaderEx(SelectString))
        {
          // The row count uses the same From and Where as the select, so the progress total
          // matches the rows read.
          this.ErstellePositionen(RD, Worker, Anzds, true, Threaddaten);
        }
      }
      catch (Exception Ex)
      {
        Threaddaten.fehler = true;
        Threaddaten.meldungen.Add(Sprachtools.Translate("Fehler gefunden: {0}", Ex.Message));
        E.Result = Threaddaten;
        return;
      }
      E.Result = Threaddaten;
    }


    #endregion
  }
}
