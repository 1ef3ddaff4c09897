/*
 * Builds and maintains the positions that hang off an article position in a document (Beleg):
 * raw-material surcharge positions, follow-up articles and container carriers, together with
 * purchase price lookup, unit-factor quantity conversion, transfer limits and withholding-tax
 * totals. The two FolgeartikelPositionen entry points check the RohstoffAufschlägeAusweisen
 * setting against the purchase or sales side of the document, then reuse, create or delete
 * surcharge positions. Voitila fills every surcharge position; its texts come from
 * RohstoffPreis_zu_Bez_1_2, and PosFromRohstoffAufpreis_Extra parses them back.
 * RohstoffPreisAktualisieren keeps raw-material prices in the document's TempRohstoffpreiseList,
 * so each price is resolved once per document. All methods are static; some open dialogs and save
 * positions directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using Stammdaten.Rohstoffpreise;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.Base
{
  /// <summary>
  /// Stammdatenfunktionen zu Posotionen.
  /// </summary>
  public class PositionsToolkit
  {
    /// <summary>
    /// The private constructor keeps instances from being created; every method is called on the
    /// type itself.
    /// </summary>
    private PositionsToolkit()
    {
    }

    /// <summary>
    /// Folgeartikel zu einer vorhandenen Artikelposition in den Beleg einfügen.
    /// </summary>
    /// <param name="QuellPos"></param>
    /// <param name="Pos">Artikelposition die Folgeartikeldaten eingefügt bekommt.</param>
    /// <param name="Kupferpreisabfragen"></param>
    /// <param name="KupferpreisNeuberechnung"></param>
    public static void FolgeartikelPositionenZuPositionEinfügen(IArtikelPosition QuellPos, IArtikelPosition Pos, bool Kupferpreisabfragen, bool KupferpreisNeuberechnung = true)
    {
      // Without a valid article ID and without a bill of materials there is no article whose
      // surcharge objects could be read, so nothing is changed or saved.
      if (!DatensatzToolkit.IsValidID(Pos.ArtikelID) && Pos.Stückliste == null) return;

      // Existing surcharge follow-up positions are queued. In the update path the head is reused
      // (Peek, then Dequeue) for each recalculated surcharge, and whatever is still queued at the
      // end is deleted.
      var folgeArtikelPositionen = new Queue<BasisArtikelPosition>(Belege.GetFolgeartikelPositionen(Pos));

      IBeleg Beleg = Pos.Beleg;
      BelegTyp BT = Beleg.BelegTyp;

      var kupferzuschlag =
        WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RohstoffAufschlägeAusweisen;
      // Surcharges apply when the setting is EinkaufUndVerkauf, or Einkauf on a purchase document,
      // or Verkauf on a sales document. For example, Einkauf on a sales document yields false, and
      // the existing surcharges are removed below.
      var bool_Kupferzuschlag =
        (
          kupferzuschlag == RohstoffAufschlägeAusweisen.EinkaufUndVerkauf
          ||
          (
            kupferzuschlag == RohstoffAufschlägeAusweisen.Einkauf &&
            BelegTypen.IsEinkaufbeleg(BT)
          )
          ||
          (
            kupferzuschlag == RohstoffAufschlägeAusweisen.Verkauf &&
            BelegTypen.IsVerkaufbeleg(BT)
          )
        );

      // Surcharges are off for this side of the document: every queued follow-up position is
      // deleted, and Pos is saved so its own changes still persist.
      if (!bool_Kupferzuschlag)
      {
        // Es soll kein extra Kupferaufschlag ausgewiesen/gerechnet werden.
        // Folgearbeiten sind daher bestenfalls zu löschen.
        while (folgeArtikelPositionen.Count > 0)
          folgeArtikelPositionen.Dequeue().Delete();
        Pos.Save();
        return;
      }

      // Stays null when the lookup fails or when QuellPos is of neither handled type. Null or an
      // empty list selects the branch that builds surcharges from the article's own surcharge
      // objects.
      List<BasisArtikelPosition> FolgeverarbeitungsPos = null;
      // Reads the follow-up processing positions from QuellPos when it is given, otherwise from
      // Pos; a FolgeArtikelPosition source receives itself as argument. Any exception, including a
      // failed cast of Pos, is swallowed and leaves the list null.
      try
      {
        if (QuellPos == null)
          FolgeverarbeitungsPos = ((BasisArtikelPosition)Pos).GetFolgeverarbeitungsPositionen();
        else if (QuellPos is BasisArtikelPosition)
          FolgeverarbeitungsPos = ((BasisArtikelPosition)QuellPos).GetFolgeverarbeitungsPositionen();
        else if (QuellPos is FolgeArtikelPosition)
          FolgeverarbeitungsPos = ((FolgeArtikelPosition)QuellPos).GetFolgeverarbeitungsPositionen(QuellPos);
      }
      catch
      {
      }

      // Holds the result of the last surcharge built. It is checked after each step because
      // Voitila returns null for a follow-up article position that has no predecessor follow-up.
      BasisArtikelPosition NeuePos = null;

      // Only needed for the ResteVerwerter call that synchronises quantities from a source
      // document.
      var dBconn = User.Current.Datenbankverbindung;
      // Surcharge positions go directly below Pos; every insertion in this method uses this same
      // index.
      var InsertIndex = Beleg.Positionen.IndexOf(Pos) + 1;

      if (FolgeverarbeitungsPos != null && FolgeverarbeitungsPos.Count > 0)
      { //
        #region Folgeverarbeitungspositionen aktualisieren
        // Holds the quantity of the queued follow-up that is about to be reused, handed to
        // ResteVerwerter as the old quantity. It keeps its previous value when the queue is empty.
        decimal AlteMenge = 0;

        foreach (var fvp in FolgeverarbeitungsPos)
        { // Folgeverarbeitungspositionen aktualisieren

          // The caller decides whether the price dialog may appear while this position is
          // recalculated; the flag is set back to true at the end of each iteration.
          fvp.RohstoffpreisAbfragen = Kupferpreisabfragen;

          // For a plain article position, each follow-up processing position yields one surcharge
          // via PosFromRohstoffAufpreis_Extra.
          if (Pos.Stückliste == null)
          {
            var folgeArtikelPosition = folgeArtikelPositionen.Count > 0 ? folgeArtikelPositionen.Peek() : null;
            if (folgeArtikelPosition != null)
              AlteMenge = folgeArtikelPosition.Menge;
            // Without QuellPos the follow-up position itself is refreshed in place. With QuellPos
            // the head of the queue is refreshed, or a new position is built when the queue is
            // empty (null reuse target). fvp is also passed as the position whose description is
            // parsed.
            NeuePos = PosFromRohstoffAufpreis_Extra(Pos, fvp, (QuellPos == null ? fvp : folgeArtikelPosition), KupferpreisNeuberechnung);
          }
          else // Stückliste
          {
            // For a bill of materials the component surcharges are summed per raw-material key.
            // Only the first key is used here, so each follow-up processing position yields at
            // most one surcharge.
            var kupferTupfen = KupferSummiererStückliste(Pos);
            var folgeArtikelPosition = folgeArtikelPositionen.Count > 0 ? folgeArtikelPositionen.Peek() : null;
            if (folgeArtikelPosition != null)
              AlteMenge = folgeArtikelPosition.Menge;

            foreach (var artid in kupferTupfen.Keys)
            {
              var artTup = kupferTupfen[artid];
              NeuePos = PosFromRohstoffAufpreis_Stückliste(Pos, fvp, (QuellPos == null ? fvp : folgeArtikelPosition),
                                                        artTup.Rohstoffaufpreis, artTup.Gesamtgewicht,
                                                        KupferpreisNeuberechnung);
              // Leaves the loop after the first key, however many keys exist.
              break;  //nur einmal
            }
          }

          // A null result means Voitila built no surcharge; nothing is then inserted, dequeued or
          // saved.
          if (NeuePos != null)
          {
            // With nothing left to reuse, the new surcharge is inserted below Pos. Otherwise the
            // reused head is taken off the queue so that it survives the final deletion.
            if (folgeArtikelPositionen.Count == 0)
            { // neue FolgeartikelPosition
              Beleg.Positionen.Insert(InsertIndex, NeuePos);
            }
            else
            { // folgeartikel auf
              folgeArtikelPositionen.Dequeue();
            }

            // Without a source position, or in a call-off document, no quantities are carried
            // over. Instead fvp, which was just refreshed, is taken out of the queue so the
            // cleanup at the end does not delete it.
            if (QuellPos == null || BelegTypen.IsAbrufbeleg(BT))
            {
              // Bei Einfügen aus der Artikelliste des Belegs wird nix berechnet bzw. es handelt sich um einen Abrufbeleg
              // --> Mengenprüfung und dann vorher ermittelte Folgeartikelpositionen löschen:
              if (folgeArtikelPositionen.Contains(fvp))
              {
                // Queue has no Remove, so a single entry is cleared, and a longer queue is rebuilt
                // without fvp, keeping the order of the others.
                if (folgeArtikelPositionen.Count == 1)
                  folgeArtikelPositionen.Clear();
                else
                {
                  var folgeArtikelPositionenTemp = new Queue<BasisArtikelPosition>();
                  foreach (var folgeverarbeitungsPozición in folgeArtikelPositionen)
                  {
                    if (folgeverarbeitungsPozición != fvp)
                      folgeArtikelPositionenTemp.Enqueue(folgeverarbeitungsPozición);
                  }
                  folgeArtikelPositionen = folgeArtikelPositionenTemp;
                }
              }
            }
            else
            {
              // Quantities are synchronised for source documents other than supplier offers and
              // orders, and only when fvp has a non-zero quantity; the existing note requires this
              // to happen before NeuePos is saved.
              var bt = QuellPos.Beleg.BelegTyp;
              if (bt != BelegTyp.Lieferantenangebot && bt != BelegTyp.Bestellung && fvp.Menge != decimal.Zero)
              { // Überschusserkennung bearbeiten, ...muss vorm Speichern von NeuePos erfolgen!
                new ParameterArray();
                ResteVerwerter(dBconn, bt, BT, fvp, NeuePos.Menge, AlteMenge, Option.Normal);
              }
            }

            if (NeuePos != null)
            {
              // The note names the article numbers of Pos, so the surcharge can be traced to the
              // position it belongs to.
              NeuePos.Notizen = string.Format("Rohstoffaufpreis für Art.Nr: {0} / Art.Nr2: {1}", Pos.ArtikelNummer, Pos.ArtikelNummer2);
              NeuePos.Save();
            }
          }

          // Restores the default so later recalculations of this position may ask for prices
          // again.
          fvp.RohstoffpreisAbfragen = true;
        } // Folgeverarbeitungspositionen aktualisieren
        #endregion
      }
      else
      { // Keine vorhandenen Folgeverarbeitungspositionen.
        #region Folgeverarbeitungspositionen neu erzeugen

        // No follow-up processing positions exist, so surcharges are built from the article's own
        // surcharge objects; other follow-up object types are passed over.
        if (Pos.Artikel != null)
        {
          foreach (var fObj in Pos.Artikel.FolgeverarbeitungsObjekte)
          {
            // Set for each object and reset to true after it, so the caller's choice holds only
            // while this method runs.
            Pos.RohstoffpreisAbfragen = Kupferpreisabfragen;
            if (fObj is RohstoffZuschlag)
            {
              #region Rohstoffaufpreis
              var RspAp = (RohstoffZuschlag)fObj;

              // The raw-material price is refreshed only in main and invoice documents, which may
              // show the price input dialog. Other documents keep the price stored on the
              // surcharge object.
              if (BelegTypen.IsHauptbeleg(BT) || BelegTypen.IsRechnungsbeleg(BT))
              {
                RspAp.Rohstoffpreis = RohstoffPreisAktualisieren(Pos, RspAp);
              }

              // An empty queue means a new surcharge position inserted below Pos. Otherwise the
              // next existing position is reused, and its price is always recalculated, whatever
              // KupferpreisNeuberechnung says.
              if (folgeArtikelPositionen.Count == 0)
              { // Neue FolgeartikelPosition
                NeuePos = PosFromRohstoffAufpreis_Artikel(Pos, null, RspAp, KupferpreisNeuberechnung);

                if (NeuePos != null)
                {
                  Beleg.Positionen.Insert(InsertIndex, NeuePos);
                }
              }
              else
              { // vorhandene FolgeartikelPosition wiederverwenden
                NeuePos = PosFromRohstoffAufpreis_Artikel(Pos, folgeArtikelPositionen.Dequeue(), RspAp, true);
              }

              if (NeuePos != null)
              {
                NeuePos.Notizen = string.Format("" +
                  "Rohstoffaufpreis für Art.Nr: {0} / Art.Nr2: {1}",
                Pos.ArtikelNummer, Pos.ArtikelNummer2, KupferpreisNeuberechnung);
                NeuePos.Save();
              }
              #endregion
            }
            Pos.RohstoffpreisAbfragen = true;
          }


          // Follow-up positions left over after all surcharge objects were handled have no
          // surcharge object behind them and are deleted.
          while (folgeArtikelPositionen.Count > 0)
          {
            // Folgeverarbeitungspositionen löschen, werden nicht mehr benötigt
            folgeArtikelPositionen.Dequeue().Delete();
          }
        }
        // Still holds entries here only when Pos has no article; in that case all existing
        // follow-up positions are deleted.
        while (folgeArtikelPositionen.Count > 0)
          folgeArtikelPositionen.Dequeue().Delete();
        #endregion
      }

      // In the update branch, entries that were neither reused nor taken out of the queue are
      // deleted here.
      while (folgeArtikelPositionen.Count > 0)
        // Ganz am Schluss: Folgeverarbeitungspositionen löschen, werden nicht mehr benötigt
        folgeArtikelPositionen.Dequeue().Delete();
    }

    /// <summary>
    /// Für die übergebene Stücklistenposition Rohstoffaufpreise zuschlagen/überprüfen 
    /// </summary>
    /// <param name="Pos"></param>
    /// <param name="NEU" ></param>
    /// <param name="KupferpreisNeuberechnen"></param>
    public static void FolgeartikelPositionenZuStücklistenPositionEinfügen(IArtikelPosition Pos, bool NEU, bool KupferpreisNeuberechnen = true)
    {
      // Accepts only a bill-of-materials position flagged as new; anything else throws
      // ArgumentException before any change is made.
      if (Pos.Stückliste == null || !NEU)
        throw new ArgumentException();

      // All current follow-up positions are deleted first, so each call rebuilds the surcharges
      // from scratch.
      foreach (var p in Belege.GetFolgeartikelPositionen(Pos))
        p.Delete();

      IBeleg Beleg = Pos.Beleg;
      BelegTyp BT = Beleg.BelegTyp;

      var kupferzuschlag =
        WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RohstoffAufschlägeAusweisen;
      // Same side check as in FolgeartikelPositionenZuPositionEinfügen: EinkaufUndVerkauf, or the
      // setting that matches the purchase or sales side.
      var bool_Kupferzuschlag =
        (
          kupferzuschlag == RohstoffAufschlägeAusweisen.EinkaufUndVerkauf
          ||
          (
            kupferzuschlag == RohstoffAufschlägeAusweisen.Einkauf &&
            BelegTypen.IsEinkaufbeleg(BT)
          )
          ||
          (
            kupferzuschlag == RohstoffAufschlägeAusweisen.Verkauf &&
            BelegTypen.IsVerkaufbeleg(BT)
          )
        );


      if (bool_Kupferzuschlag)
      {
        // Raw-material prices are refreshed only in main, invoice and credit-note documents.
        // Elsewhere each summed entry keeps the price stored on its surcharge object.
        var doaktualisieren = (BelegTypen.IsHauptbeleg(BT) || BelegTypen.IsRechnungsbeleg(BT) || BelegTypen.IsGutschriftbeleg(BT));

        int InsertIndex = Beleg.Positionen.IndexOf(Pos) + 1;

        BasisArtikelPosition NeuePos;

        // One entry per distinct combination of raw-material price ID, basis share and per-kg
        // unit, with the weights of all matching components added up.
        var kupferTupfen = KupferSummiererStückliste(Pos);

        var einkauf = BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp);


        foreach (var artid in kupferTupfen.Keys)
        {
          var artTup = kupferTupfen[artid];

          // Kupfer / Aufpreis berechnen und anhängen
          if (doaktualisieren)
            artTup.Rohstoffaufpreis.Rohstoffpreis = RohstoffPreisAktualisieren(Pos, artTup.Rohstoffaufpreis);

          // No predecessor and no existing position are passed, so Voitila creates a new surcharge
          // and prices it from weight. Gesamtgewicht is passed as the single weight, and Voitila
          // multiplies it by the quantity of Pos.
          NeuePos = PosFromRohstoffAufpreis_Stückliste(Pos, null, null, artTup.Rohstoffaufpreis, artTup.Gesamtgewicht, KupferpreisNeuberechnen);

          if (NeuePos != null)
          {
            NeuePos.Notizen = string.Format("" +
              "Rohstoffaufpreis für Art.Nr: {0} / Art.Nr2: {1}",
              Pos.ArtikelNummer, Pos.ArtikelNummer2);
            // Each surcharge is inserted at the same index below Pos and saved right away.
            Beleg.Positionen.Insert(InsertIndex, NeuePos);
            NeuePos.Save();
          }
        }
      }

      // With surcharges off, only Pos is saved; its old follow-ups were already deleted above.
      if (bool_Kupferzuschlag == false)
        Pos.Save();
    }

    #region Mengenkalkulierer
    /// <summary>
    /// Divides the quantity by the unit factor unless the sales unit is selected; a zero factor
    /// counts as 1. Example: 12 with factor 4 gives 3, which is then rounded to MengenAngabenMaxNKS
    /// decimals.
    /// </summary>
    public static decimal GetArtikelpositionMengeDividiert(IArtikelPosition Pos, decimal Menge, decimal Faktor)
    {
      if (Faktor == decimal.Zero) Faktor = decimal.One;
      if (!Pos.bVerkaufseinheitAusgewählt)
        Menge = Menge / Faktor;
      return Math.Round(Menge, ZephirEinrichtung.GetEinrichtung().MengenAngabenMaxNKS);
    }
    /// <summary>
    /// The multiplying counterpart: 3 with factor 4 gives 12. RundungsMengeEkZuLagerKorrigiert then
    /// adjusts for a rounded position factor before the final rounding.
    /// </summary>
    public static decimal GetArtikelpositionMengeMultipliziert(IArtikelPosition Pos, decimal Menge, decimal Faktor)
    {
      if (!Pos.bVerkaufseinheitAusgewählt)
        Menge = Menge * Faktor;
      // nach Multiplikation für Rundungsfehler korrigieren
      Menge = RundungsMengeEkZuLagerKorrigiert(Pos, Menge, false, false);
      return Math.Round(Menge, ZephirEinrichtung.GetEinrichtung().MengenAngabenMaxNKS);
    }
    #endregion

    #region Preisermittler
    /// <summary>
    /// Finds a purchase price per sales unit in document currency and reports the catalog entry it
    /// came from through KatalogArtikel. Selbstkostenpreis returns Pos.EKP at once. Otherwise the
    /// search order is: a price-suggesting supplier article, the partner's catalog fixed prices and
    /// list prices, the supplier article's fixed prices, position discounts, and finally the
    /// article's EK conversion. Several branches return early and skip that final conversion.
    /// </summary>
    public static decimal GetEinkaufspreis(IArtikelPosition Pos, decimal Menge, WaWi.Geschäftspartner.Geschäftspartner GP, Preisbasis Preisbasis, ref Lieferantenkatalog KatalogArtikel)
    {
      if (Preisbasis == Preisbasis.Selbstkostenpreis)
        return Pos.EKP;

      decimal preis = 0;
      // Rate of the document currency, falling back to the client's currency. Prices in client
      // currency are multiplied by this FremdwährungsKurs to reach document currency.
      var WKurs = Pos.Beleg.Währung == null ? User.Current.Mandant.Währung : Pos.Beleg.Währung;

      if (Preisbasis == Preisbasis.Katalogartikel ||
        Preisbasis == Preisbasis.Automatisch)
      {
        // A supplier article that suggests its price wins outright: list price times the document
        // rate, divided by the catalog currency's rate when one is set. Example: list price 10,
        // document rate 1.1 and no catalog currency give 11.
        if (Pos.Lieferantenartikel != null && Pos.Lieferantenartikel.Preisvorschlagen)
        {
          KatalogArtikel = Pos.Lieferantenartikel;
          preis = Pos.Lieferantenartikel.Listenpreis;
          if (Pos.Lieferantenartikel.Währung != null)
          {
            return preis * WKurs.FremdwährungsKurs / Pos.Lieferantenartikel.Währung.FremdwährungsKurs;
          }
          return preis * WKurs.FremdwährungsKurs;
        }
      }

      // Starting value for the later steps: the article's EKP in document currency, or, for
      // Automatisch without an article, the position's own EKP.
      if ((Preisbasis == Preisbasis.Stammartikel ||
        Preisbasis == Preisbasis.Automatisch) && Pos.Artikel != null)
      {
        preis = Pos.Artikel.EKP * WKurs.FremdwährungsKurs;
      }
      else if (Preisbasis == Preisbasis.Automatisch)
        preis = Pos.EKP;

      // The catalog lookup runs for Katalogartikel with a partner, or whenever the position
      // already has a supplier article.
      if ((Preisbasis == Preisbasis.Katalogartikel && GP != null) || Pos.Lieferantenartikel != null)
      {
        RabattCollection rc;
        Rabatt rab = null;
        // With no supplier article on the position, all catalog entries of the partner and article
        // are searched.
        if (Pos.Lieferantenartikel == null)
        {
          var katalogartikel = Lieferantenkatalog.KatalogartikelLaden(GP.ID, Pos.ArtikelID, "");
          for (int i = 0; i < katalogartikel.Length; i++)
          {
            // The quantity is divided by the entry's EK-to-stock factor before the tiered prices
            // are read.
            rc = RabattCollection.EinkaufKatalogartikelStaffelpreise(katalogartikel[i], Menge / katalogartikel[i].FaktorEkZuLagerZurBerechnung);
            for (int j = 0; j < rc.Rabatte.Length; j++)
            {
              // The first fixed-price discount of any entry decides the price. It is converted to
              // document currency and divided by the entry's factor; for example, fixed price 50,
              // rate 1 and factor 10 give 5.
              if (rc.Rabatte[j].RabattTyp == RabattTyp.FestpreisAbMenge ||
                  rc.Rabatte[j].RabattTyp == RabattTyp.FestpreisBisMenge)
              {
                rab = rc.Rabatte[j];
                if (rab != null)
                {
                  KatalogArtikel = katalogartikel[i];
                  // WährungID 0 or the client's currency needs no further conversion. Any other
                  // currency also divides by the rate of the discount's currency.
                  if (rc.Rabatte[j].WährungID == 0 || rc.Rabatte[j].WährungID == User.Current.Mandant.WährungID)
                  {
                    return rab.Wert * WKurs.FremdwährungsKurs / katalogartikel[i].FaktorEkZuLagerZurBerechnung;
                  }
                  // RabattWKurs Umrechnung Währung --> ArtikelGrundWKurs --> wWä_belegURSprung 
                  return rab.Wert * WKurs.FremdwährungsKurs /
                   (katalogartikel[i].FaktorEkZuLagerZurBerechnung *
                   Währung.GetByIDnullSafe(rc.Rabatte[j].WährungID).FremdwährungsKurs);
                }
              }
            }
          }

          // Without a fixed price, the first entry with a positive list price is used and
          // converted the same way; the loop runs only while the starting price is still zero.
          for (int i = 0; i < katalogartikel.Length && preis == decimal.Zero; i++)
          {
            if (katalogartikel[i].Listenpreis > decimal.Zero)
            {
              KatalogArtikel = katalogartikel[i];
              if (katalogartikel[i].Währung == null ||
                  katalogartikel[i].Währung.ID == User.Current.Mandant.WährungID)
              {
                return katalogartikel[i].Listenpreis * WKurs.FremdwährungsKurs / katalogartikel[i].FaktorEkZuLagerZurBerechnung;
              }
              return katalogartikel[i].Listenpreis * WKurs.FremdwährungsKurs /
                    (katalogartikel[i].FaktorEkZuLagerZurBerechnung * katalogartikel[i].Währung.FremdwährungsKurs);
            }
          }

          // No catalog entry gave a price: the article's EKP in document currency, or the
          // position's EKP.
          if (Pos.Artikel != null)
            return Pos.Artikel.EKP * WKurs.FremdwährungsKurs;
          return Pos.EKP;
        }

        // The position already has a supplier article, so only that article's tiered prices for
        // the full quantity are checked.
        KatalogArtikel = Pos.Lieferantenartikel;
        rc = RabattCollection.EinkaufKatalogartikelStaffelpreise(Pos.Lieferantenartikel, Menge);

        for (int i = 0; i < rc.Rabatte.Length; i++)
        {
          if (rc.Rabatte[i].RabattTyp == RabattTyp.FestpreisAbMenge ||
            rc.Rabatte[i].RabattTyp == RabattTyp.FestpreisBisMenge)
          {
            rab = rc.Rabatte[i];
            break;
          }
        }

        if (rab == null)
        {
          //Lieferantenartikel.Listenpreis ist in Lieferantenwährung, bei Umrechnung WKURS = 1 wird
          //Zielpreis nominaler Wert.
          preis = Pos.Lieferantenartikel.Listenpreis;
        }
        else
        {
          // The fixed price is converted to document currency and, when it has its own currency,
          // divided by that rate. A non-zero result is returned; a zero result falls through to
          // the later steps.
          preis = rab.Wert * WKurs.FremdwährungsKurs;
          if (rab.WährungID != 0)
          {
            preis = preis / Währung.GetByIDnullSafe(rab.WährungID).FremdwährungsKurs;
          }
        }


        if (preis != decimal.Zero)
          return preis;
      }


      // Reached when no earlier branch returned. A supplier article with Stammartikel or
      // Automatisch looks up its fixed prices for Menge; without one, preis keeps its earlier
      // value.
      if (Pos.Lieferantenartikel != null &&
        (Preisbasis == Preisbasis.Stammartikel ||
         Preisbasis == Preisbasis.Automatisch))
      {
        RabattCollection rc =
            RabattCollection.EinkaufKatalogartikelStaffelpreise(Pos.Lieferantenartikel, Menge);
        Rabatt[] rabs = rc.Rabatte;
        Rabatt rab = null;

        KatalogArtikel = Pos.Lieferantenartikel;
        for (int i = 0; i < rabs.Length; i++)
        {
          if (rabs[i].RabattTyp == RabattTyp.FestpreisAbMenge ||
            rabs[i].RabattTyp == RabattTyp.FestpreisBisMenge)
          {
            rab = rabs[i];
            break;
          }
        }

        if (rab != null)
        {
          // Rohwert ist in Währung, bei Umrechnung wird der Belegkurs mal dem 
          // Währungskurs der Umrechnungseinheit auf Nominal geteilt.
          preis = rab.Wert * WKurs.FremdwährungsKurs;

          // Einen Festpreis in Artikelwährung eintragen, wenn der Wert von Null 
          // verschieden ist.
          if (rab.WährungID != 0)
          {
            preis = preis / Währung.GetByIDnullSafe(rab.WährungID).FremdwährungsKurs;
          }
        }
      }
      else if (Pos.Artikel != null)
      { // falls nix gefunden wurde, wird der normale Artikel-EK zurückgegeben.
        // A missing document date is passed to the discount lookup as default(DateTime).
        System.DateTime belDat = Pos.Beleg.BelegDatum == null ? default(DateTime) : Pos.Beleg.BelegDatum.Date;
        // Fetches purchase-side position discounts for this partner and date; the first
        // fixed-price entry, if any, replaces the price.
        RabattCollection rabCol = RabattCollection.BelegPositionsrabatte(
                                                Pos, Menge,
                                                GP, WaWiBereich.Einkauf,
                                                belDat, false);
        Rabatt festpreis = null;
        foreach(var rabatt in rabCol.Rabatte)
        {
          if (rabatt.RabattTyp == RabattTyp.FestpreisAbMenge ||
            rabatt.RabattTyp == RabattTyp.FestpreisBisMenge)
          {
            festpreis = rabatt;
            break;
          }
        }

        if (festpreis != null)
        {
          preis = festpreis.Wert * WKurs.FremdwährungsKurs;
          if (festpreis.WährungID != 0)
          {
            preis = preis / Währung.GetByIDnullSafe(festpreis.WährungID).FremdwährungsKurs;
          }
          // A fixed price tied to a supplier article (with a basis other than Stammartikel) turns
          // the position into a supplier-article position, reports that catalog entry and divides
          // the price by its EK-to-stock factor.
          if (festpreis.lieferantenartikelID != 0 &&
            Preisbasis != Preisbasis.Stammartikel
            )
          {
            Pos.PositionsTyp = PositionsTyp.Lieferantenartikel;
            Lieferantenkatalog lkat = new Lieferantenkatalog(festpreis.lieferantenartikelID);
            KatalogArtikel = lkat;
            preis = preis / lkat.FaktorEkZuLagerZurBerechnung;
          }
        }
      }

      // Final conversion for positions with an article. GetEK applies gross/net handling, and the
      // result is scaled by the pricing quantities and the stock factor. Example: EK 20, EKMenge
      // 10, VKMenge 1 and factor 1 give 2 before rounding.
      if (Pos.Artikel != null)
      {
        decimal EK = Pos.Artikel.GetEK(preis, Pos.Beleg.BruttoNetto);
        var bArt = Pos.Artikel.BasisArtikel;
        preis = EK / bArt.EKMenge * bArt.VKMenge / bArt.FaktorEkZuLagerZurBerechnung;
        return FMath.Round(preis);
      }

      // Without an article the price is returned unconverted and unrounded.
      return preis;
    }

    /// <summary>
    /// Cost price per sales unit. Without an article it is the position's EKP. Otherwise the
    /// article's cost for the quantity goes through the same EK conversion and scaling as in
    /// GetEinkaufspreis and is rounded to two places.
    /// </summary>
    public static decimal GetKosten(IArtikelPosition Pos, decimal Menge, WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner = null)
    {
      if (Pos.Artikel == null)
      {
        return Pos.EKP;
      }
      decimal preis = Pos.Artikel.GetKosten(Menge);
      decimal EK = Pos.Artikel.GetEK(preis, Pos.Beleg.BruttoNetto);
      var bArt = Pos.Artikel.BasisArtikel;
      preis = EK / bArt.EKMenge * bArt.VKMenge / bArt.FaktorEkZuLagerZurBerechnung;

      return FMath.Round(preis, 2);
    }
    #endregion

    #region Gewicht
    /// <summary>
    /// Parses a weight text with a unit suffix; "kg" is tested first because it also ends in "g".
    /// Example: "3kg" gives 3 and "3g" gives 3000. Text without either suffix, or text that does
    /// not parse in the current culture, gives 0. Replace removes every occurrence of the unit, not
    /// only the suffix.
    /// </summary>
    private static decimal Gewichtig(string Gewicht)
    {
      decimal Faktor = decimal.Zero;

      if (Gewicht.EndsWith("kg"))
      {
        Faktor = decimal.One; Gewicht = Gewicht.Replace("kg", "");
      }
      else if (Gewicht.EndsWith("g"))
      {
        Faktor = 1000; Gewicht = Gewicht.Replace("g", "");
      }

      if (Faktor != decimal.Zero && decimal.TryParse(Gewicht, out decimal Erg))
        return Erg * Faktor;

      return decimal.Zero;
    }
    #endregion

    /// <summary>
    /// True when any of serial, batch or drawing-number handling is active.
    /// </summary>
    public static bool HatObjektbehandlung(IArtikelPosition Pos)
    {
      return Pos.SerialBehandlung != SerialBehandlung.Keine ||
             Pos.ChargenBehandlung != ChargenBehandlung.Keine ||
             Pos.ZeichnungsnummerBehandlung != ZeichnungsnummerBehandlung.Keine;
    }

    #region private class KupferTupfer {
    /// <summary>
    /// Accumulator for one raw-material key. Because it is a struct, a value read from the
    /// dictionary is a copy and must be written back after a change.
    /// </summary>
    private struct KupferTupfer
    {
      public RohstoffZuschlag Rohstoffaufpreis;
      public decimal Gesamtgewicht;
    }
    #endregion

    #region KupferSummiererStückliste
    /// <summary>Erzeugt je nach Artikelkonstellation (Rohstoffaufschlag) in der Pos-Stücklistenposition
    /// einen Summendatensatz in der Ergebnisliste. Identische Summendatensätze werden addiert.</summary>
    /// <param name="Pos"></param>
    /// <returns>Dictionary<Artikel-Neuvergebene-ID, KupferTupfer>
    /// Artikel-Neuvergebene-ID = RohstoffpreisId(Bezeichnung)-Rohstoff.Anteil</returns>
    private static Dictionary<string, KupferTupfer> KupferSummiererStückliste(IArtikelPosition Pos)
    {
      // Index into StkListenMengen, which runs parallel to StkListenPositionen. It is advanced on
      // every path, including skipped positions, to keep both lists aligned.
      int LFDX = 0;
      List<decimal> StkListenMengen = new List<decimal>();
      List<StücklistenPosition> StkListenPositionen = new List<StücklistenPosition>();
      Dictionary<string, KupferTupfer> SummenDatensätze = new Dictionary<string, KupferTupfer>();

      // Fills both lists from the bill of materials; each quantity in StkListenMengen belongs to
      // the position at the same index.
      Belege.GetStücklistenPositionenMitKumulierterMenge(Pos.Stückliste, ref StkListenPositionen, ref StkListenMengen, decimal.One);

      foreach (StücklistenPosition StkPos in StkListenPositionen)
      { // Stkl durchhackseln
        if (DatensatzToolkit.IsValidID(StkPos.ArtikelID))
        {
          WaWi.Artikel.Artikelstamm.Artikel StklArt = null;

          // Plain articles are loaded directly, and supplier-catalog positions through their
          // catalog entry's article. Other position types stay null and are skipped.
          if (StkPos.Art == PositionsTyp.Artikel)
          {
            StklArt = WaWi.Artikel.Artikelstamm.Artikel.Load(StkPos.ArtikelID);
          }
          else if (StkPos.Art == PositionsTyp.Lieferantenartikel)
          {
            StklArt = (new Lieferantenkatalog(StkPos.ArtikelID)).Artikel;
          }

          if (StklArt == null)
          {
            LFDX++;
            continue;
          }

          foreach (var fObj in StklArt.FolgeverarbeitungsObjekte)
          { // FolgeverarbeitungsObjekt durchhackseln

            RohstoffZuschlag RspAp = fObj as RohstoffZuschlag;
            if (RspAp != null)
            { // Ein Artikel in der Stückliste hat einen Rohstoffzuschlag

              // Total weight of this component: single weight times its quantity from the parallel
              // list. Example: 0.2 kg times 15 gives 3 kg.
              decimal GesamtGewicht = RspAp.GetEinzelgewicht() * StkListenMengen[LFDX];

              // Verarbeitung: Teste, ob der Rohstoffaufpreis/Faktor aus der ArtikelPosition
              // bereits existiert, falls ja, erweitere einfach das Gesamtgewicht:

              Rohstoffpreis rpr = RspAp.Rohstoffpreis;
              // The key joins price ID, basis share and per-kg unit, the last two formatted "n2"
              // in the current culture. Example: price ID 7, basis 150 and per-kg 100 give
              // "7;150.00/100.00" in an English culture. Components with equal keys are summed.
              string ID = rpr.ID.ToString() + ";" + RspAp.AnteilBasis.ToString("n2") + "/" + rpr.ProKilogramm.ToString("n2");

              // Existing key: the weight is added and the struct written back, since TryGetValue
              // returned a copy.
              if (SummenDatensätze.TryGetValue(ID, out var kupferTupfer))
              { // Der Datensatz ist schon vorhanden, dann ist der Wert ein anderer, hinzuzufügen:
                kupferTupfer.Gesamtgewicht += GesamtGewicht;
                SummenDatensätze[ID] = kupferTupfer;
              }
              else
              { // noch nicht vorhandener Datensatz
                // New key: the entry stores the object returned by Clone_in_Memory together with
                // this component's weight.
                kupferTupfer = new KupferTupfer
                {
                  Rohstoffaufpreis = RspAp.Clone_in_Memory(),
                  Gesamtgewicht = GesamtGewicht
                };
                SummenDatensätze.Add(ID, kupferTupfer);
              }
            }// Ein Artikel in der Stückliste hat einen Rohstoffzuschlag
          }// FolgeverarbeitungsObjekt durchhackseln

        } // valid ID in StkPosition
        // Also advances for components without a valid article ID.
        LFDX++;
      } // Stkl durchhackseln

      return SummenDatensätze;
    }
    #endregion

    #region MaxÜberführungsMenge..
    /// <summary>
    /// Upper limit for how much of a position may be carried into a document of ZielBelegTyp,
    /// depending on the target type and the source type.
    /// </summary>
    public static decimal MaxÜberführungsMenge(IArtikelPosition Pos, BelegTyp ZielBelegTyp, TypSchlüssel ZB_TypSchlüssel, bool Hautpbelegübergabe)
    {
      if (BelegTypen.IsRechnungsbeleg(ZielBelegTyp))
      {
        // Return positions are never invoiced.
        if (Pos.IstRetourePos)
        {
          return decimal.Zero;
        }

        // Proforma invoices, contract documents and main-document handovers may invoice everything
        // not yet invoiced: Menge minus InRechnung.
        if ((BelegTypen.IsProformarechnung(ZielBelegTyp) ||
            (Pos.Beleg.VertragID != 0)) || Hautpbelegübergabe)
        {
          return Pos.Menge - Pos.InRechnung;
        }

        // For key types from Lieferschein to Rechnung, a follow-up article position may carry its
        // own remainder. AU2ABR set means nothing is left, and a non-zero LS2ABR2SRE_Rest is used
        // as is.
        if (ZB_TypSchlüssel >= TypSchlüssel.Lieferschein &&
            ZB_TypSchlüssel <= TypSchlüssel.Rechnung)
        {
          if (Pos is FolgeArtikelPosition fap)
          {
            if (fap.AU2ABR)
              return decimal.Zero;

            decimal abr = fap.LS2ABR2SRE_Rest;
            if (abr != decimal.Zero)
              return abr;
          }
        }

        // Default invoice limit: the not-yet-invoiced quantity is passed to FMath.Clamp with
        // bounds zero and Menge minus AbgerufeneMenge. For example, Menge 10, InRechnung 3 and
        // AbgerufeneMenge 8 pass 7 with bounds 0 and 2.
        var we = Pos.BestellungsPosition;

        // Achtung: In ArtikelPosition wird InRechnung umgerechnet. Daher muss hier eingerechnet 
        // Mengenmäßig verpflichtete Mengen angegeben werden.
        return FMath.Clamp(Pos.Menge - Pos.InRechnung, decimal.Zero, Pos.Menge - Pos.AbgerufeneMenge);
      }

      // Orders created from their confirmations (commission or regular) may take only what has not
      // been called off yet.
      if ((ZielBelegTyp == BelegTyp.Kommissionsauftrag &&
          Pos.Beleg.BelegTyp == BelegTyp.Kommissionsbestätigung)
          ||
          (ZielBelegTyp == BelegTyp.Auftrag &&
          Pos.Beleg.BelegTyp == BelegTyp.Auftragsbestätigung))
      {
        return Pos.Menge - Pos.AbgerufeneMenge;
      }

      // Return documents, like transport logistics orders below, are limited by the quantity not
      // yet returned.
      if (BelegTypen.IsRetourebeleg(ZielBelegTyp))
      {
        return Pos.Menge - Pos.RetoureMenge;
      }

      if (BelegTyp.TransportlogistikAuftrag == ZielBelegTyp)
      {
        return Pos.Menge - Pos.RetoureMenge;
      }

      // Between two main documents the full quantity is offered.
      if (BelegTypen.IsHauptbeleg(ZielBelegTyp) && BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp))
      {
        return Pos.Menge;
      }

      // Everything else, such as a blanket order carried into an order, is limited by the quantity
      // not yet called off.
      return Pos.Menge - Pos.AbgerufeneMenge; //auch für z. B. von Rahmenbestellung in eine Bestellung
    }
    #endregion

    #region private Methoden..
    /// <summary>
    /// True when any of the three object handlings forces input.
    /// </summary>
    public static bool ObjekteingabeErzwingen(IArtikelPosition Pos)
    {
      return Pos.SerialBehandlung == SerialBehandlung.EingabeErzwingen ||
             Pos.ChargenBehandlung == ChargenBehandlung.EingabeErzwingen ||
             Pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.EingabeErzwingen;
    }

    /// <summary>
    /// Objektmengen sollen angezeigt werden.
    /// 
    /// Wenn Objektbehandlung und ObjMengeAnzeigen dann wird aus der Menge der 
    /// Position die Menge der Objekte ausgerechnet. 
    /// 
    /// (Menge Position / Menge Objekte)
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    public static bool ObjektMengeAnzeigen(IArtikelPosition Pos)
    {
      // Object quantities are shown only with batch or drawing-number handling; serial handling
      // turns the display off.
      return HatObjektbehandlung(Pos) &&
                 Pos.SerialBehandlung == SerialBehandlung.Keine;
    }

    /// <summary>
    /// Erzeugt eine neue Folgeartikelposition aus einem Artikelfolgegeschäft (Folgeartikel)
    /// </summary>
    /// <param name="OrigPos">Die findende Artikelposition z.B. der Artikelkopf oder eine andere Folgearbeit.</param>
    /// <param name="FA">Ein gefundener Artikelfolgegeschäftsobjekt (Folgeartikel) der die neue Artikelposition erzeugt.</param>
    /// <returns></returns>
    public static IArtikelPosition PosFromFolgeArtikel(IArtikelPosition OrigPos, Folgeartikel FA)
    {
      // Builds a follow-up position for a follow-up article and returns it; this method itself
      // calls no Save.
      var Beleg = OrigPos.Beleg;
      PositionsTyp Pt;

      // Provision types apply only on the matching side: customer provisions in sales documents,
      // supplier provisions in purchase documents. Anything else becomes a normal article
      // position.
      if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) && FA.KBS)
        Pt = PositionsTyp.Kundenbeistellung;
      else if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) && FA.LBS)
        Pt = PositionsTyp.Lieferantenbeistellung;
      else
        Pt = PositionsTyp.Artikel;

      IArtikelPosition Folgeposition = new BasisArtikelPosition(Beleg, Pt);
      // Takes over the follow-up article's data, with OrigPos as context, before quantities and
      // prices are set.
      Belege.ArtikeldatenInPosÜbernehmen(Folgeposition, FA.FolgeArtikel, true, OrigPos, true);

      // The follow-ups of an alternative position are alternative as well.
      if (OrigPos.AlternativPosition == AlternativPosition.Alternativ)
      {
        Folgeposition.AlternativPosition = AlternativPosition.Alternativ;
      }

      // The quantity is either fixed or per unit of the origin: with FA.Menge 2 and origin
      // quantity 5 this gives 10, or 2 when fixed.
      Folgeposition.Menge = FA.MengeFixiert ? FA.Menge : OrigPos.Menge * FA.Menge;

      // With the Colombian chart of accounts, the collective accounts follow the origin position.
      if (FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
      {
        Folgeposition.SammelkontoEK = OrigPos.SammelkontoEK;
        Folgeposition.SammelkontoVK = OrigPos.SammelkontoVK;
      }

      // Provisions carry no price, discount, account or tax key. Stock leaves the article's
      // default warehouse, or the standard warehouse when ArtikelID is below 2 or no default
      // exists, and goes to the default place of the provision warehouse.
      if (Pt == PositionsTyp.Lieferantenbeistellung || Pt == PositionsTyp.Kundenbeistellung)
      {
        Folgeposition.Rabatt = decimal.Zero;
        Folgeposition.FiBuKonto = null;
        Folgeposition.EinzelPreis = decimal.Zero;
        Folgeposition.Steuerschlüssel = null;

        Folgeposition.Ausgangslager = Folgeposition.ArtikelID < 2 ||
                                      Folgeposition.Artikel.BasisArtikel.DefaultLager == null ? LagerEinrichtung.GetEinrichtung().Standardlager : Folgeposition.Artikel.BasisArtikel.DefaultLager;
        Folgeposition.ZielLager = Pt == PositionsTyp.Lieferantenbeistellung ? //temporäres Zielager im ZielBeleg
                                            Lager.GetLieferantenbeistellLager().DefaultLagerPlatz
                                            : Lager.GetKundenbeistellLager().DefaultLagerPlatz;
      }
      else
      {
        // For normal positions, the article's default warehouse becomes the target when one is
        // set.
        if (Folgeposition.Artikel.DefaultLager != null)
          Folgeposition.ZielLager = Folgeposition.Artikel.DefaultLager;

        // List price means EK from the article's EKP in purchase documents and VK from the
        // document's price list otherwise. SelectRabatt may then open the price-finding dialog and
        // change the price.
        if (FA.Listenpreis)
        {
          Folgeposition.EinzelPreis = BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ?
            Folgeposition.Artikel.GetEK(Folgeposition.Artikel.EKP, Beleg.BruttoNetto) :
            Folgeposition.Artikel.GetVK(Folgeposition.Artikel.PreisListe[Beleg.PreisListe], Beleg.BruttoNetto);
          Folgeposition = SelectRabatt(Folgeposition);
        }
        else
        {
          // Otherwise the follow-up article's own fixed price is converted to EK or VK for the
          // document's gross/net mode.
          Folgeposition.EinzelPreis = BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ?
            FA.FolgeArtikel.GetEK(FA.Einzelpreis, Beleg.BruttoNetto) :
            FA.FolgeArtikel.GetVK(FA.Einzelpreis, Beleg.BruttoNetto);
        }
      }

      Folgeposition.Skontierbar = FA.Skontierbar;

      // Withholding-tax keys for profit, VAT and trade tax come from the partner and the follow-up
      // article. Trade tax also uses the delivery city and the editor's branch city, and its
      // location becomes the position's OrtID.
      var fib = FiBuParameter.GetFibuParameter();
      if (fib.Quellensteuermöglich)
      { //Quellensteuerschlüssel ermitteln
        BasisArtikel bart = null;
        if (FA.FolgeArtikel != null && FA.FolgeArtikel.BasisArtikel != null)
          bart = FA.FolgeArtikel.BasisArtikel;

        Folgeposition.QStSchlüsselGewinn = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerGewinn, Beleg.Geschäftspartner, bart, true, fib, "", "", "");
        Folgeposition.QStSchlüsselMwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerMwSt, Beleg.Geschäftspartner, bart, true, fib, "", "", "");
        Folgeposition.QStSchlüsselGwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerGwSt, Beleg.Geschäftspartner, bart, true, fib, Folgeposition.Lieferanschrift.Anschrift.Ort,
                Beleg.Bearbeiter.Niederlassunganschrift.Ort, "");

        if (Folgeposition.QStSchlüsselGwSt != null)
        {
          Folgeposition.OrtID = Folgeposition.QStSchlüsselGwSt.OrtID;
        }
      }

      return Folgeposition;
    }

    /// <summary>
    /// Freistehender Rohstoffaufpreis 'extra', die Bebuchung erfolgt nicht duch PosFereRohstoffGewicht.
    /// </summary>
    /// <param name="KupferPos">Die Rohstoffaufpreis-Position wurde als Ausgabe der Kupferpreissuche übergeben</param>
    /// <param name="RspPos">Das Objekt wird einmalig über dem die Lagerung erzeugt und dann jedesmal ihre Daten aktualisiert.</param>
    /// <param name="KupferpreisNeuberechnen"></param>
    /// <param name="OrigPos"></param>
    /// <returns>Gibt den Rohstoffaufpreis als Position zurück.</returns>
    public static BasisArtikelPosition PosFromRohstoffAufpreis_Extra(IArtikelPosition OrigPos, IArtikelPosition KupferPos,  BasisArtikelPosition RspPos, bool KupferpreisNeuberechnen = true)
    {
      // RA and Ks end up either as objects from the origin's article or, when none matches, as
      // objects rebuilt from the texts of KupferPos.
      RohstoffZuschlag RA = null;
      Rohstoffpreis Ks = null;
      decimal Gewicht = decimal.Zero;

      #region Kupferpreisermittlung der durchgehackselten Position (Ks)
      // Takes the raw-material name after "schlag für " in Bezeichnung1; 11 is the length of that
      // search text. Example: "Zuschlag für Kupfer" yields "Kupfer". A match at position 0 or no
      // match gives an empty name.
      int found = KupferPos.Bezeichnung1.IndexOf("schlag für ");
      string Bezeichnung = found > 0 ? KupferPos.Bezeichnung1.Substring(found + 11) : "";
      string Bezeichnung2 = KupferPos.Bezeichnung2;

      // The surcharge objects come from the article of the origin's order position.
      var fObjs = OrigPos.BestellungsPosition.Artikel.FolgeverarbeitungsObjekte;
      if (fObjs.Length != 0)
      {
        foreach (var fObj in fObjs)
        {
          if (fObj is RohstoffZuschlag)
          {
            RohstoffZuschlag _RA = fObj as RohstoffZuschlag;
            // Gewicht holds the single weight of the last surcharge object visited and is later
            // passed to Voitila.
            Gewicht = _RA.GetEinzelgewicht();
            decimal Gesamtgewicht = Gewicht * OrigPos.Menge;

            var bcht = OrigPos.Beleg.BelegTyp;

            // Main and invoice documents always take a refreshed price, possibly entered in the
            // dialog, and use this surcharge object.
            if (BelegTypen.IsHauptbeleg(bcht) || BelegTypen.IsRechnungsbeleg(bcht))
            { // Hautbeleg

              Ks = RohstoffPreisAktualisieren(KupferPos, _RA);
              _RA.Rohstoffpreis = Ks;
              RA = _RA;
            } // Hautbeleg
            else
            { // Folgebeleg > Kupferpreis überprüfen..

              // Other documents rebuild the expected text for the current price. They reuse the
              // object only when the name and the end of Bezeichnung2 both match, that is, when
              // the price is unchanged since the text was written.
              RohstoffPreis_zu_Bez_1_2(_RA, Gesamtgewicht, out string b2);

              if (_RA.Rohstoffpreis.Bezeichnung == Bezeichnung &&
                   Bezeichnung2.EndsWith(b2))
              { // Upps, alles beim alten - dann die gefundenen Informationen nehmen
                RA = _RA;
                Ks = RA.Rohstoffpreis;
              }
            } // Folgebeleg
          }
        }
      }
      #endregion

      // Falls die Originalposition keinen Kupferaufpreis besitzt, muss ein angelegt werden.
      if (RA == null)
      {
        // No matching object: a price object is created from the name, plus an unsaved surcharge
        // object for the origin's article; the text parsing below fills their fields.
        Ks = new Rohstoffpreis(Bezeichnung);

        // Dummy anlegen (wird nicht gespeichert!)
        RA = new RohstoffZuschlag(OrigPos.Artikel)
        {
          Rohstoffpreis = Ks
        };

        List<string> Stasis = new List<string>();
        string[] Skl;

        try
        {
          // Marks each "label:" with '§' and splits on '§' and ':', giving each label followed by
          // its value, with trailing spaces and commas trimmed. Example: "Gewicht: 2.0kg, Preis:
          // 8.50EUR/1.00kg" becomes "Gewicht", " 2.0kg", "Preis", " 8.50EUR/1.00kg". Any exception
          // leaves the list partly or wholly empty.
          string Forge = Bezeichnung2;

          foreach (string ETikett in RohstoffTexte)
          {
            string k = Sprachtools.TranslateVar(ETikett) + ":";
            if (Forge.Contains(k))
              Forge = Forge.Replace(k, "§" + k);
          }

          Skl = Forge.Split(new char[] { '§', ':' }, StringSplitOptions.RemoveEmptyEntries);

          foreach (string S in Skl)
            Stasis.Add(S.TrimEnd(new char[] { ' ', ',' }));
        }
        catch { }

        try
        {
          int Zws;
          // Each block finds a label, removes it, reads the value now at the same index and
          // removes that too. A missing label leaves the fields at their defaults, and each block
          // swallows its own exceptions.
          Zws = Stasis.IndexOf(Sprachtools.Translate("Gewicht"));
          if (Zws > -1)
          {
            Stasis.RemoveAt(Zws);
            _ = Gewichtig(Stasis[Zws]) != decimal.Zero;
            Stasis.RemoveAt(Zws);
          }
        }
        catch { }

        // Currency text as written by RohstoffPreis_zu_Bez_1_2: WKZ, or Kurzbez when WKZ is empty.
        string SpeziaKurzbezeichnung = WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung.WKZ != "" ? WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung.WKZ : WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung.Kurzbez;

        try
        {
          int Zws;
          // For a price value such as "8.50EUR/1.00kg" in an English culture, the number before
          // the currency becomes Wert (8.50), and the weight after '/' becomes ProKilogramm (1)
          // through Gewichtig.
          Zws = Stasis.IndexOf(Sprachtools.Translate("Preis"));
          if (Zws > -1)
          {
            Stasis.RemoveAt(Zws);
            var whatsthis = Stasis[Zws].Substring(0, Stasis[Zws].IndexOf(SpeziaKurzbezeichnung));
            Ks.ProKilogramm = Gewichtig(Stasis[Zws].Remove(0, Stasis[Zws].IndexOf('/') + 1));
            if (decimal.TryParse(whatsthis, out decimal Erg))
              Ks.Wert = Erg;
            Stasis.RemoveAt(Zws);
          }
        }
        catch { }
        try
        {
          int Zws;
          // For a procurement-cost value such as "5.00%", the number before '%' becomes Aufschlag.
          Zws = Stasis.IndexOf(Sprachtools.Translate("Bezugskosten"));
          if (Zws > -1)
          {
            Stasis.RemoveAt(Zws);
            if (decimal.TryParse(Stasis[Zws].Substring(0, Stasis[Zws].IndexOf('%')), out decimal ergg))
              Ks.Aufschlag = ergg;
            Stasis.RemoveAt(Zws);
          }
        }
        catch { }
        try
        {
          int Zws;
          // A basis of "Hohlpreis" means a zero basis share. Otherwise the amount before the
          // currency becomes AnteilBasis, the weight after '/' becomes Gewichtsmerker, and
          // Gewichtsanteil is Gewicht times that, rounded to two places. Example: Gewicht 2 and
          // "150.00EUR/100.00kg" give AnteilBasis 150, Gewichtsmerker 100 and Gewichtsanteil 200.
          Zws = Stasis.IndexOf(Sprachtools.Translate("Basis"));
          if (Zws > -1)
          {
            Stasis.RemoveAt(Zws);
            decimal Erg; Erg = 0;
            if (Stasis[Zws].Contains(Sprachtools.Translate("Hohlpreis")))
            {
              RA.AnteilBasis = decimal.Zero;
            }
            else
            {
              string whatsthis = Stasis[Zws].Substring(0, Stasis[Zws].IndexOf(SpeziaKurzbezeichnung));
              RA.Gewichtsmerker = Gewichtig(Stasis[Zws].Remove(0, Stasis[Zws].IndexOf('/') + 1));
              RA.Gewichtsanteil = Math.Round(Gewicht * RA.Gewichtsmerker, 2);
              if (decimal.TryParse(whatsthis, out Erg))
                RA.AnteilBasis = Erg;
            }
            Stasis.RemoveAt(Zws);
          }
        }
        catch { }
      }

      // Gewicht is the single weight read above, or 0 when the article has no surcharge object.
      return Voitila(OrigPos, KupferPos, RspPos, RA, Gewicht, KupferpreisNeuberechnen);
    }

    /// <summary>
    /// Erzeugt eine ArtikelPosition für das übergebene GebindeTräger Objekt und fügt es ein
    /// </summary>
    /// <param name="OrigPos"></param>
    /// <param name="GbT"></param>
    /// <returns></returns>
    public static IArtikelPosition PosFromGebindeträger(IArtikelPosition OrigPos, Gebindeträger GbT)
    {
      // Builds, saves and links a container-carrier position for OrigPos; its quantity follows
      // from the container definition of the article and the carrier.
      var Beleg = OrigPos.Beleg;
      PositionsTyp Pt = PositionsTyp.Gebindeträger;

      IArtikelPosition Folgeposition = new BasisArtikelPosition(Beleg, Pt);
      Belege.ArtikeldatenInPosÜbernehmen(Folgeposition, GbT.GebindeträgerArtikel, true, OrigPos, true);

      if (OrigPos.AlternativPosition == AlternativPosition.Alternativ)
      {
        Folgeposition.AlternativPosition = AlternativPosition.Alternativ;
      }

      // Only the first definition for this article/carrier pair is used.
      var gebdef = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeTräger(OrigPos.ArtikelID, GbT.ID)[0];
      // The quantity is the number of carriers, not the origin's quantity.
      Folgeposition.Menge = BerechneGebindeträgerAnzahl(OrigPos, gebdef);

      if (FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
      {
        Folgeposition.SammelkontoEK = OrigPos.SammelkontoEK;
        Folgeposition.SammelkontoVK = OrigPos.SammelkontoVK;
      }

      // The target warehouse follows OrigPos when it is set, otherwise the carrier article's
      // default.
      if (OrigPos.ZielLager != null)
      {
        Folgeposition.ZielLager = OrigPos.ZielLager;
      }
      else if (Folgeposition.Artikel.DefaultLager != null)
      {
        Folgeposition.ZielLager = Folgeposition.Artikel.DefaultLager;
      }

      // Same pricing as for follow-up articles: list price followed by SelectRabatt, or the
      // carrier's fixed price converted to EK or VK.
      if (GbT.Listenpreis)
      {
        Folgeposition.EinzelPreis = BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ?
          Folgeposition.Artikel.GetEK(Folgeposition.Artikel.EKP, Beleg.BruttoNetto) :
          Folgeposition.Artikel.GetVK(Folgeposition.Artikel.PreisListe[Beleg.PreisListe], Beleg.BruttoNetto);
        Folgeposition = SelectRabatt(Folgeposition);
      }
      else
      {
        Folgeposition.EinzelPreis = BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ?
          GbT.GebindeträgerArtikel.GetEK(GbT.Einzelpreis, Beleg.BruttoNetto) :
          GbT.GebindeträgerArtikel.GetVK(GbT.Einzelpreis, Beleg.BruttoNetto);
      }

      Folgeposition.Skontierbar = GbT.Skontierbar;

      //Quellensteuerschlüssel ermitteln
      var fib = FiBuParameter.GetFibuParameter();
      // Withholding-tax keys are determined as in PosFromFolgeArtikel.
      if (fib.Quellensteuermöglich)
      {
        BasisArtikel bart = null;
        if (GbT.GebindeträgerArtikel != null && GbT.GebindeträgerArtikel.BasisArtikel != null)
          bart = GbT.GebindeträgerArtikel.BasisArtikel;
        Folgeposition.QStSchlüsselGewinn = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerGewinn, Beleg.Geschäftspartner, bart, true, fib, "", "", "");
        Folgeposition.QStSchlüsselMwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerMwSt, Beleg.Geschäftspartner, bart, true, fib, "", "", "");
        Folgeposition.QStSchlüsselGwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
          (SchlüsselArt.QuellensteuerGwSt, Beleg.Geschäftspartner, bart, true, fib, Folgeposition.Lieferanschrift.Anschrift.Ort,
                Beleg.Bearbeiter.Niederlassunganschrift.Ort, "");

        if (Folgeposition.QStSchlüsselGwSt != null)
        {
          Folgeposition.OrtID = Folgeposition.QStSchlüsselGwSt.OrtID;
        }
      }

      // The carrier position is saved first; then OrigPos records the mapping to it and is saved
      // as well.
      Folgeposition.Save();

      //Parameter in Ausgangsposition zum GebindeträgerArtikel Mapping anlegen
      OrigPos.SetzeParameterFürGebindePosition(Folgeposition, gebdef);
      OrigPos.Save();

      return Folgeposition;
    }

    /// <summary>
    /// Berechnet die Anzahl zu verpackender Gebindeträger inklusive der Übermenge
    /// </summary>
    /// <param name="artikelposition"></param>
    /// <param name="gebdef">Muss von der Funktion unterstützt werden</param>
    /// <returns>Anzahl zu verpackender Gebindeträger inklusive Übermenge die einzeln in Rechnung gestellt wird</returns>
    public static decimal BerechneGebindeträgerAnzahl(IArtikelPosition artikelposition, Gebindedefinition gebdef)
    {
      // Without surplus, the number of carriers needed to hold the quantity, rounded up: 25 at
      // capacity 10 gives 3, 20 gives 2. A capacity of 0 throws DivideByZeroException. With
      // surplus the result is always 1.
      if(!gebdef.Übermenge) return Math.Ceiling(artikelposition.Menge/gebdef.Kapazität);

      return 1;
    }

    /// <summary>
    /// Freistehender Rohstoffaufpreis 'Stückliste', die Bebuchung erfolgt nicht duch PosFereRohstoffGewicht.
    /// </summary>
    /// <param name="OrigPos"></param>
    /// <param name="KupferPos"></param>
    /// <param name="RspPos"></param>
    /// <param name="RA"></param>
    /// <param name="Einzelgewicht"></param>
    /// <param name="KupferpreisNeuberechnen"></param>
    public static BasisArtikelPosition PosFromRohstoffAufpreis_Stückliste(IArtikelPosition OrigPos, IArtikelPosition KupferPos, BasisArtikelPosition RspPos, RohstoffZuschlag RA, decimal Einzelgewicht, bool KupferpreisNeuberechnen = true)
    {
      // Delegates to Voitila. Callers pass a summed component weight as Einzelgewicht, which
      // Voitila multiplies by OrigPos.Menge.
      return Voitila(OrigPos, KupferPos, RspPos, RA, Einzelgewicht, KupferpreisNeuberechnen);
    }

    /// <summary>
    /// Zeigt die Positionsnummer an, wenn die Position Artikelposition und dann,
    /// wenn die Positionsnummer mit der gefunden Artikelposition im Druck angezeigt
    /// werden soll.
    /// </summary>
    /// <param name="Pos">Die durchgehachselte Position</param>
    /// <returns> Gibt true falls die Positionsnummer der Position angezeigt wird, sonst false.</returns>
    public static bool PositionsnummerAnzeigen(IPosition Pos)
    {
      // Numbers are shown for article positions unless printing is suppressed, and never for
      // surcharge positions.
      return Pos is IArtikelPosition &&
             (Pos.ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken) == 0 &&
             Pos.PositionsTyp != PositionsTyp.Rohstoffaufpreis;
    }

    /// <summary>
    /// Sucht alle vorhandenen Quellensteuerzuordnungen zusammen.
    /// </summary>
    /// <param name="Beleg">Der angezeigte belegbearbeitungscontroller in Darstellung der Position(en).</param>
    /// <param name="Beträgeausrechnen"></param>
    public static Dictionary<string, Quellsteuerzuordnung> QuellensteuerzuordnungLaden(IBeleg Beleg, bool Beträgeausrechnen)
    {
      // Sums withholding taxes per kind, booking account and location. The key is the kind ID,
      // account ID and trade-tax location ID joined by '-', for example "3-1200-0" for kind 3,
      // account 1200 and no trade-tax key. Provision positions are skipped.
      var dict = new Dictionary<string, Quellsteuerzuordnung>();
      // Sales documents book to VerkaufsKontozumBuchen, all others to EinkaufsKonto.
      bool verkaufsseitig = BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp);
      IKontoInterface Konto; decimal BasisBetrag;
      BasisBetrag = 0;
      var assoz = Beleg.ArtikelPositionen;

      foreach (var poz in assoz)
      {
        if (poz.PositionsTyp != PositionsTyp.Kundenbeistellung &&
            poz.PositionsTyp != PositionsTyp.Lieferantenbeistellung)
        {
          // Quellensteuerschlüssel Gewinn
          if (poz.QStSchlüsselGewinn != null)
          {
            // With Beträgeausrechnen, the base and the tax are recomputed and stored on the
            // position. Without it, the stored tax amount is summed and the base contributes 0.
            if (Beträgeausrechnen)
            {
              BasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(poz.QStSchlüsselGewinn,
                            poz.GesamtPreis, Beleg.BruttoNetto, Beleg.BelegRabatt, Beleg.EnergiekostenZuschlag, poz.QStSchlüsselGewinn.Steuersatz, Beleg.NksBelegwährung);
              poz.QStGewinnBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(BasisBetrag, poz.QStSchlüsselGewinn);
            }

            Konto = verkaufsseitig ? poz.QStSchlüsselGewinn.VerkaufsKontozumBuchen : poz.QStSchlüsselGewinn.EinkaufsKonto;

            // An existing entry accumulates amount and base. A new entry takes the location name
            // and ID of the trade-tax key, or an empty name and 0 when there is none.
            if (dict.ContainsKey((SchlüsselArt.QuellensteuerGewinn).ID.ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()))
            {
              dict[((SchlüsselArt.QuellensteuerGewinn).ID).ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].Betrag += poz.QStGewinnBetrag;
              dict[((SchlüsselArt.QuellensteuerGewinn).ID).ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].BasisBetrag += BasisBetrag;
            }
            else
            {
              var qszo = new Quellsteuerzuordnung(poz.QStGewinnBetrag, Konto,
                verkaufsseitig, SchlüsselArt.QuellensteuerGewinn, poz.QStSchlüsselGewinn,
                poz.QStSchlüsselGwSt == null ? "" : poz.QStSchlüsselGwSt.Ortsbezeichnung, poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID, BasisBetrag);
              dict.Add((SchlüsselArt.QuellensteuerGewinn).ID.ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString(), qszo);
            }
            // Reset so the next block does not reuse this account or base.
            Konto = null;
            BasisBetrag = 0;

          }

          // Quellensteuerschlüssel Mehrwertsteuer
          if (poz.QStSchlüsselMwSt != null) //ID nur gesetzt, wenn auch QStSchluesselGewinn verwendet wurde.
          {
            if (poz.QStSchlüsselMwSt != null)
            {
              if (Beträgeausrechnen)
              {
                // The VAT base uses the rate of the position's own tax key, not the rate of the
                // withholding key.
                BasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(poz.QStSchlüsselMwSt
                , poz.GesamtPreis, Beleg.BruttoNetto, Beleg.BelegRabatt, Beleg.EnergiekostenZuschlag, poz.Steuerschlüssel.Steuersatz, Beleg.NksBelegwährung);
                poz.QStMwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(BasisBetrag, poz.QStSchlüsselMwSt);
              }

              if (verkaufsseitig)
              {
                Konto = poz.QStSchlüsselMwSt.VerkaufsKontozumBuchen;
              }
              else
              {
                Konto = poz.QStSchlüsselMwSt.EinkaufsKonto;
              }

              if (dict.ContainsKey((SchlüsselArt.QuellensteuerMwSt).ID.ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()))
              {
                dict[((SchlüsselArt.QuellensteuerMwSt).ID).ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].Betrag += poz.QStMwStBetrag;
                dict[((SchlüsselArt.QuellensteuerMwSt).ID).ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].BasisBetrag += BasisBetrag;
              }
              else
              {
                var qszo = new Quellsteuerzuordnung(poz.QStMwStBetrag, Konto,
                    verkaufsseitig, SchlüsselArt.QuellensteuerMwSt, poz.QStSchlüsselMwSt,
                    poz.QStSchlüsselGwSt == null ? "" : poz.QStSchlüsselGwSt.Ortsbezeichnung, poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID, BasisBetrag);
                dict.Add((SchlüsselArt.QuellensteuerMwSt).ID.ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString(), qszo);
              }
              Konto = null;
              BasisBetrag = 0;
            }

            // Quellensteuerschlüssel Gewerbesteuer
            if (poz.QStSchlüsselGwSt != null)
            {
              // This block sits inside the VAT check, so trade tax is summed only for positions
              // that also have a VAT withholding key.
              if (Beträgeausrechnen)
              {
                BasisBetrag = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(poz.QStSchlüsselGwSt
                , poz.GesamtPreis, Beleg.BruttoNetto, Beleg.BelegRabatt, Beleg.EnergiekostenZuschlag, poz.QStSchlüsselGwSt.Steuersatz, Beleg.NksBelegwährung);
                poz.QStGwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(BasisBetrag, poz.QStSchlüsselGwSt);
              }

              Konto = verkaufsseitig ? poz.QStSchlüsselGwSt.VerkaufsKontozumBuchen : poz.QStSchlüsselGwSt.EinkaufsKonto;

              if (dict.ContainsKey((SchlüsselArt.QuellensteuerGwSt).ID.ToString() + "-" +
                Konto.ID.ToString() + "-" +
                (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()))
              {
                dict[((SchlüsselArt.QuellensteuerGwSt).ID).ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].Betrag += poz.QStGwStBetrag;
                dict[((SchlüsselArt.QuellensteuerGwSt).ID).ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString()].BasisBetrag += BasisBetrag;
              }
              else
              {
                // The trade-tax key is known to be set here, so its location is used directly.
                var qszo = new Quellsteuerzuordnung(poz.QStGwStBetrag, Konto,
                    verkaufsseitig, SchlüsselArt.QuellensteuerGwSt, poz.QStSchlüsselGwSt,
                    poz.QStSchlüsselGwSt.Ortsbezeichnung, poz.QStSchlüsselGwSt.OrtID, BasisBetrag);
                dict.Add((SchlüsselArt.QuellensteuerGwSt).ID.ToString() + "-" +
                  Konto.ID.ToString() + "-" +
                  (poz.QStSchlüsselGwSt == null ? 0 : poz.QStSchlüsselGwSt.OrtID).ToString(), qszo);
              }
              Konto = null;
              BasisBetrag = 0;
            }

          }

        }

      }

      return dict;
    }

    /// <summary>
    /// Freistehender Rohstoffaufpreis 'allgemein'.
    /// ** wird für Folgeartikel eines Rohstoffaufschlags verwendet **
    /// </summary>
    /// <param name="OrigPos"></param>
    /// <param name="RspPos"></param>
    /// <param name="RA"></param>
    /// <param name="KupferpreisNeuberechnen"></param>
    public static BasisArtikelPosition PosFromRohstoffAufpreis_Artikel(IArtikelPosition OrigPos, BasisArtikelPosition RspPos, RohstoffZuschlag RA, bool KupferpreisNeuberechnen = true)
    {
      // The predecessor is the origin's order position, and the weight is the single weight of RA.
      return Voitila(OrigPos, OrigPos.BestellungsPosition, RspPos, RA, RA.GetEinzelgewicht(),
        KupferpreisNeuberechnen);
    }

    /// <summary>
    /// Mengenfaktor erzeugen, falls noch nicht vorhanden.
    /// </summary>
    /// <param name="Pos">In diesem Feld muss das values .ArtikelID oder .LieferantenartikelID gesetzt sein.</param>
    private static IArtikelPosition PreisProAktualisieren(IArtikelPosition Pos)
    {
      // Sets MengeProPreis from the source of the price. Supplier articles use their own value in
      // purchase documents and 1 in sales documents. Positions with ArtikelID below 2 get 1, and
      // all others the article's EK or VK pricing quantity.
      bool Einkaufsbeleg = BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp);
      if (Pos.LieferantenartikelID > 0)
      {
        Pos.MengeProPreis = Einkaufsbeleg ? Pos.Lieferantenartikel.MengeProPreis : 1;
      }
      else if (Pos.ArtikelID < 2)
      {
        Pos.MengeProPreis = 1;
      }
      else
      {
        Pos.MengeProPreis = Einkaufsbeleg ? Pos.Artikel.BasisArtikel.EKMenge : Pos.MengeProPreis = Pos.Artikel.BasisArtikel.VKMenge;
      }

      return Pos;
    }

    /// <summary>
    /// Berechnet die tatsächlich im Quellen-/Zielbeleg(Überführungsschritt) befindlichen Rest-Mengenanteile aller Folgeverarbeitungspositionen
    /// und verwaltet die Übereinstimmung der wiederholten Mengen-Links. Diskrepanzen und ggf. Ergänzungen in Tabelle werden zurückgemeldet.
    /// </summary>
    /// <param name="DBConn">Datenkank</param>
    /// <param name="BtQB">Quellbeleg</param>
    /// <param name="BtZB">Zielbeleg</param>
    /// <param name="Bap">Vorgängerprimärposition</param>
    /// <param name="Menge">Menge</param>
    /// <param name="AlteMenge">AlteMenge</param>
    /// <param name="ZB_Option">Options</param>
    internal static void ResteVerwerter(DB_Connection DBConn, BelegTyp BtQB, BelegTyp BtZB, BasisArtikelPosition Bap, decimal Menge, decimal AlteMenge, Option ZB_Option)
    {
      // Positions with zero quantity need no synchronisation.
      if (Bap.Menge == 0)
        return;

      // Die Abrufmengenanteile Rohstoffzuschläge entstehen im Abrufbeleg, nicht im "Ausgangsbeleg"
      // Der oben getroffenen Hoffnung zuwider entstehen Rohstoffzuschlagspositionen im Auftrag auch lokal,
      // nicht aus einer Kommissionbestätigung.

      if (!BelegTypen.IsAbrufbeleg(BtQB) &&
        BelegTypen.IsHauptbeleg(BtZB) && BelegTypen.IsHauptbeleg(BtQB)
        ) // Der Erfüllungsstatus in den FolgeverarbeitungsPositionen eines K.AU entfällt!
        return;

      // Between two main documents nothing is synchronised unless the source is a call-off
      // document; in every other case the predecessor chain is processed.
      ResteVerwerter_NEW(DBConn, BtQB, BtZB, Bap, Menge, AlteMenge, ZB_Option);
    }
    /// <summary>
    /// Walks from Bap back through its predecessor positions. For each raw-material surcharge
    /// position it copies the called-off, invoiced and returned quantities from the parent article
    /// position.
    /// </summary>
    internal static void ResteVerwerter_NEW(DB_Connection DBConn, BelegTyp BtQB, BelegTyp BtZB, BasisArtikelPosition Bap, decimal Menge, decimal AlteMenge, Option Option)
    {
      BasisArtikelPosition Pos = Bap;
      var bcc = Bap.Beleg.Belegcontroller;

      // Ends when a predecessor is missing or is not a BasisArtikelPosition.
      while (Pos != null)
      {
        // Only positions that are both typed and processed as raw-material surcharges are
        // synchronised.
        if (Pos.PositionsTyp == PositionsTyp.Rohstoffaufpreis &&
            Pos.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.Rohstoffaufpreis)
        { // Der Ursprungsbeleg (im Dialog) ist anders aufgebaut als der Abrufbeleg, im Prinzip ist die Rohstoffwertung
          // im Ursprungsbeleg falsch. Also Werte zur ArtikelPos übertragen

          if (!Pos.BelegGeladen)
            Pos.LadeBeleg(bcc);

          IArtikelPosition Fapp;
          bool resp_IsHauptbeleg = BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp);

          // The parent article position is loaded as a main or follow-up document position,
          // according to the type of the surcharge's document.
          if (resp_IsHauptbeleg)
            Fapp = bcc.Lade_HauptbelegArtikelPosition(Pos.Beleg.ID, Pos.FolgeverarbeitungsParentID);
          else
            Fapp = bcc.Lade_FolgebelegArtikelPosition(Pos.Beleg.ID, Pos.FolgeverarbeitungsParentID);

          var bap = Pos.Beleg as BelegBase;

          bool fehlendeModusflagaktivierung = false;

          // A main document that is not in edit mode gets a temporary edit mode for this position.
          // In a follow-up document a flag is recorded instead, and the document is later marked
          // with SetModifiedFinal.
          if (!bap.Editiermodus)
          {
            if (resp_IsHauptbeleg)
              bap.SetTempEditiermodus(Pos);
            else
              fehlendeModusflagaktivierung = true;
          }

          bool changed = false;

          // Each of the three quantities is copied only when it differs; changed decides whether
          // anything is saved.
          if (Pos.AbgerufeneMenge != Fapp.AbgerufeneMenge)
          {
            Pos.AbgerufeneMenge = Fapp.AbgerufeneMenge;
            changed = true;
          }

          if (Pos.InRechnung != Fapp.InRechnung)
          {
            Pos.InRechnung = Fapp.InRechnung;
            changed = true;
          }

          if (Pos.RetoureMenge != Fapp.RetoureMenge)
          {
            Pos.RetoureMenge = Fapp.RetoureMenge;
            changed = true;
          }

          // Only changed positions are saved, and their document is marked as modified.
          if (changed)
          {
            Pos.Save();
            if (fehlendeModusflagaktivierung)
              bap.SetModifiedFinal();
            else
              bap.SetModifiedExt();
          }

        }
        Pos = Pos.VorgängerPosition as BasisArtikelPosition;
      }
    }

    #region Kupfer???
    /// <summary>
    /// The labels are translated once, when the type is initialised; PosFromRohstoffAufpreis_Extra
    /// uses them to split a surcharge description into label/value pairs.
    /// </summary>
    private static string[] RohstoffTexte = { Sprachtools.Translate("Gewicht"), Sprachtools.Translate("Preis"), Sprachtools.Translate("Basis"), Sprachtools.Translate("Bezugskosten") };

    /// <summary>
    /// Validiert den Aufpreis aus FolgearbeitenPos, falls dieser nicht validiert wird bzw. nicht zur Verfügung steht,
    /// in Rohstoffpreistabelle nachgeschaut, oder neues erstellt. Abweichungen / Unterschiede gestattet der User
    /// über den Eingabedialog.
    /// </summary>
    /// <param name="Pos"></param>
    /// <param name="Ra"></param>
    /// <returns></returns>
    private static Rohstoffpreis RohstoffPreisAktualisieren(IArtikelPosition Pos, RohstoffZuschlag Ra)
    {
      // Returns the raw-material price to use for Ra in this document. A per-document cache
      // resolves each name once. A master price changed today is taken as is; otherwise the user
      // may confirm or edit a copy in a dialog.
      Rohstoffpreis Rohstoffpreis = null; bool U1;

      #region Vorhandenen Preis heraussuchen
      // A cache hit by name wins before anything else, so the dialog appears at most once per raw
      // material and document.
      foreach (Rohstoffpreis RP in Pos.Beleg.TempRohstoffpreiseList)
      {
        if (RP.Bezeichnung == Ra.Rohstoffpreis.Bezeichnung)
          return RP;
      }
      #endregion

      #region Wurde der Rohstoffpreis vor kurzem erst aktualisiert, dann ist Speicherung unnötig > Exit
      try
      {
        // Loads the master price by name; a last change on today's database date counts as
        // current, so the price is cached and returned. Exceptions here are swallowed and fall
        // through.
        Rohstoffpreis RP = new Rohstoffpreis(Ra.Rohstoffpreis.Bezeichnung);

        if (RP.LetzteÄnderung.Date == User.Current.Datenbankverbindung.GetDateTime().Date)
        {
          Pos.Beleg.TempRohstoffpreiseList.Add(RP);
          return RP;
        }
      }
      catch { }
      #endregion

      #region Berechne/Eingabe? der Änderung für die ZielPos..
      // U1 starts true for follow-up article positions and is cleared when the predecessor already
      // has follow-ups. Only with U1 false is a price determined below.
      U1 = (Pos is FolgeArtikelPosition);

      // Berechnung/Eingabe? nur für die erste Folgeposition erfoderlich..
      var Vp = Pos.VorgängerPosition;
      if (Vp != null)
      {
        var FP = Belege.GetFolgeartikelPositionen(Vp);
        if (FP != null && FP.Count > 0)
          U1 = false;
      }
      #endregion

      // With U1 still true nothing below runs, and null is returned.
      if (!U1 && Rohstoffpreis == null)
      {
        #region Kopie des Kupferpreises abfragen..
        var Dokpfp = Ra.Rohstoffpreis;
        // A copy of the surcharge's current price is cached before the dialog, so repeated calls
        // for the same name in this document return it.
        Rohstoffpreis = new Rohstoffpreis()
        {
          Wert = Dokpfp.Wert,
          Aufschlag = Dokpfp.Aufschlag,
          Bezeichnung = Dokpfp.Bezeichnung,
          ProKilogramm = Dokpfp.ProKilogramm,
          LetzteÄnderung = Dokpfp.LetzteÄnderung
        };

        Pos.Beleg.TempRohstoffpreiseList.Add(Rohstoffpreis);

        if (Pos.RohstoffpreisAbfragen)
        {
          using (RohstoffpreiseEingabeDlg Rped = new RohstoffpreiseEingabeDlg(Rohstoffpreis))
          {
            Rped.StammdatenSperre = true;
            // Cancel, or a result with equal value, name and per-kg unit, keeps the surcharge's
            // original price; only an actual change returns the edited copy. In either case the
            // copy stays in the cache.
            if (Rped.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK ||
                (Rohstoffpreis.Wert == Dokpfp.Wert &&
                 Rohstoffpreis.Bezeichnung == Dokpfp.Bezeichnung &&
                 Rohstoffpreis.ProKilogramm == Dokpfp.ProKilogramm))
            {
              return Ra.Rohstoffpreis;
            }
          }
        }
        else
        {
          // When asking is not allowed, the original price is returned, but the cached copy
          // remains for later calls.
          return Ra.Rohstoffpreis;
        }
        #endregion
      }

      return Rohstoffpreis;
    }
    #endregion

    #region KupferpreisNeuberechnung
    /// <summary>
    /// Korrigiert eine mit dem Faktor EK zu Lager multiplizierte Menge (wie GetArtikelpositionMengeMultipliziert).
    /// </summary>
    public static decimal RundungsMengeEkZuLagerKorrigiert(IArtikelPosition Pos, decimal Menge)
    {
      // Forward correction without conversion into stock units.
      return RundungsMengeEkZuLagerKorrigiert(Pos, Menge, false, false);
    }

    /// <summary>
    /// Spezielle Kupfermengenkalkulationsfunktion. Ermittelt die Menge der Einkaufspositioin
    /// und baut sie entsprechend der Artikelstamm(Lieferant auch)'Lagereinheit-Multiplikator-Konstantektion' in die Rückgabe wieder ein.
    /// </summary>
    /// <param name="Pos">Position in der die FaktorEkZuLagerZurBerechnung und .BezeichnungEK gesetzt ist.</param>
    /// <param name="Menge">Die Menge in VKEinheit die aus der Zusammenstellung stammt (z.B. im Beleg entstanden ist)</param>
    /// <param name="Rückrechnen">true, normale Richtung (Menge-Menge x Landwirt), false umgekehrt (Menge-Menge / Landwirt)</param>
    /// <param name="Lagereinheit">TRUE EK-Lager-Einheit wieder hinzunaddieren.</param>
    public static decimal RundungsMengeEkZuLagerKorrigiert(IArtikelPosition Pos, decimal Menge, bool Rückrechnen, bool Lagereinheit)
    {
      // Applies only when purchase and sales units differ, the sales unit is not selected and the
      // quantity is non-zero; otherwise Menge is returned unchanged.
      if (Pos.bEkVkEinheitenUnterschiedlich && !Pos.bVerkaufseinheitAusgewählt && Menge != 0)
      {
        // Customer provisions use the unit conversion factor; all other types use the EK-to-stock
        // factor.
        decimal Faktor_tagelöhnerisch = Pos.PositionsTyp == PositionsTyp.Kundenbeistellung ? Pos.EinheitUmrechnungsFaktorZurBerechnung : Pos.FaktorEkZuLagerZurBerechnung;
        // The factor is rounded to MengenangabenNKS decimals. If that rounds to 0, the unrounded
        // factor is kept, so the reciprocal below never divides by zero.
        decimal Faktor_kaufmännisch = FMath.Round(Faktor_tagelöhnerisch, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
        if (Faktor_kaufmännisch == 0)
          Faktor_kaufmännisch = Faktor_tagelöhnerisch;
        decimal Vorzahl = decimal.One / Faktor_kaufmännisch;
        // Tumas is the ratio of the rounded to the exact factor. Example: exact factor 1/3 with
        // three decimals gives 0.333, Vorzahl about 3.003 and Tumas 0.999.
        decimal Tumas = Faktor_kaufmännisch / Faktor_tagelöhnerisch; // falscher akaufmännischer Faktor im Falle des kaufmännischen? 3. / 3 ⇒ 1.0000..2

        decimal At;
        decimal Me; At = 0; Me = Menge;

        if (!Rückrechnen)
        {
          // Forward direction: a whole quantity that is neither the rounded factor nor a multiple
          // of it is scaled by Tumas. Example: 1 with factor 0.333 leaves remainder 0.001, so it
          // becomes 0.999.
          if (Me != Faktor_kaufmännisch && Me % Faktor_kaufmännisch != 0 && Me % 1 == 0)
            Me = Me * Tumas;
        }

        At = Me;

        if (Rückrechnen)
        {
          // Back direction: for whole quantities the reciprocal is corrected by Tumas before
          // multiplying. With the values above, 1 becomes about 3.003 × 0.999, which is about 3.
          if (Me % 1 == 0)
            Vorzahl = Vorzahl * Tumas;
          At = Me * Vorzahl;
        }

        // With Lagereinheit the result is converted into stock units with the exact factor.
        if (Lagereinheit)
        {
          At *= Faktor_tagelöhnerisch;
        }

        return At;
      }
      return Menge;
    }


    #endregion

    #region SelectRabatt
    /// <summary>
    /// Gathers fixed and other discounts for the position and shows the price-finding dialog when
    /// there is anything to choose. The chosen price is then applied with currency,
    /// pricing-quantity and catalog-factor conversions. Any exception is rethrown as an
    /// ApplicationException carrying the original exception's text.
    /// </summary>
    private static IArtikelPosition SelectRabatt(IArtikelPosition Pos)
    {
      try
      {
        Pos.ZugeordneterGeschäftspartner = Pos.Beleg.Geschäftspartner;

        RabattCollection billigstePreise = new RabattCollection();
        DateTime AlsoHeute = User.Current.Datenbankverbindung.GetDate();

        // Both collections are queried for quantity 0 on today's database date.
        RabattCollection rabatts = RabattCollection.BelegPositionsrabatte(Pos, decimal.Zero, Pos.ZugeordneterGeschäftspartner, AlsoHeute);

        RabattCollection folgeartikelrabatts = RabattCollection.BelegPositionsrabatte(Pos, decimal.Zero, Pos.ZugeordneterGeschäftspartner, AlsoHeute);

        // Only FestpreisAbMenge entries from the first collection, and only other types from the
        // second, are passed to new Rabatt with billigstePreise. Supplier-article positions accept
        // only entries without a catalog article or with a matching order number.
        foreach (Rabatt Rabatt in rabatts.Rabatte)
        {
          if (Rabatt.RabattTyp == RabattTyp.FestpreisAbMenge)
          {
            if (Pos.PositionsTyp != PositionsTyp.Lieferantenartikel ||
                Rabatt.Katalogartikel == null ||
                Pos.Bestellnummer == Rabatt.Katalogartikel.Bestellnummer
                )
            {
              Rabatt Rabatt2 = new Rabatt(billigstePreise, Rabatt);
            }
          }
        }

        foreach (Rabatt Rabatt in folgeartikelrabatts.Rabatte)
        {
          if (Rabatt.RabattTyp != RabattTyp.FestpreisAbMenge)
          {
            if (Pos.PositionsTyp != PositionsTyp.Lieferantenartikel ||
                Rabatt.Katalogartikel == null ||
                Pos.Bestellnummer == Rabatt.Katalogartikel.Bestellnummer
                )
            {
              Rabatt ra = new Rabatt(billigstePreise, Rabatt);
            }
          }
        }

        var lief = Pos.Beleg.Geschäftspartner as Lieferant;

        // In documents that are not sales documents, a price suggestion from the supplier catalog
        // also brings up the dialog.
        bool LiefKatart_vorschlagen = !BelegTypen.IsVerkaufbeleg(Pos.Beleg.BelegTyp) &&
          Lieferantenkatalog.EinkaufspreisVorschlagen(lief, Pos.ArtikelID, Pos.LieferantenartikelID);

        if (billigstePreise.Rabatte.Length > 0 ||
            LiefKatart_vorschlagen)
        {
          using (PreisfindungsDialog P = new PreisfindungsDialog(billigstePreise, Pos, Pos.Menge,
                        BelegTypen.IsVerkaufbeleg(Pos.Beleg.BelegTyp), Pos.Beleg.Währung, true, false, null))
          {
            // The caching flags are on only while the dialog runs; the finally block switches them
            // off even when an exception occurs.
            Währung.CacheDataFromDB_Währung = true;
            Lieferantenkatalog.GetFaktorEkZuLager_Cache = true;

            try
            {
              decimal K = decimal.One;
              bool KATA = false;

              if (P.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
              {
                decimal Rt = decimal.One;
                decimal N = decimal.One;

                // A chosen price in another currency is converted with the ratio of the document
                // rate to the price rate, rounded to six places; a zero price rate counts as 1.
                // Example: document rate 1.2 and price rate 1 give 1.2.
                if (P.PreisListview.SelectedItems.Count != 0 &&
                    Pos.Beleg.Währung.ID != P.Währung.ID)
                {
                  Rt = FMath.Round((Pos.Beleg.Währung.FremdwährungsKurs /
                   (P.Währung.FremdwährungsKurs != decimal.Zero ? P.Währung.FremdwährungsKurs : 1)), 6);

                  MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der Artikel hat eine vom Beleg abweichende Währung ({0}).\rDiese Währung wird nun mit dem Faktor {1:n8} in die Belegwährung ({2}) umgerechnet.", P.Währung.Bezeichnung, Rt, Pos.Beleg.Währung.Bezeichnung), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                //Auf Katalogartikel aktualisieren?
                if (Pos.Lieferantenartikel == null && P.GewählteStaffel != null)
                {
                  // Catalog data was chosen for a position without a supplier article. Yes
                  // switches the position to that catalog article; No keeps the article but scales
                  // the price by the factor ratio N and divides it by the catalog pricing quantity
                  // K.
                  if (MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie haben Katalogartikeldaten ausgewählt. " +
                    "Soll der entsprechende Lieferantenkatalogartikel gezogen werden?"), Sprachtools.Translate("Zum Katalogartikel wechseln"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                  {
                    Pos.PositionsTyp = PositionsTyp.Lieferantenartikel;

                    Lieferantenkatalog LAt = P.GewählteStaffel;
                    Pos.Lieferantenartikel = LAt;
                    if (LAt.Artikel != null)
                    {
                      Pos.Version = LAt.Artikel.BasisArtikel.Version;
                      Pos.Zeichnungsnummer = LAt.Artikel.BasisArtikel.Zeichnungsnummer;
                    }
                    else
                    {
                      Pos.Version = "";
                      Pos.Zeichnungsnummer = "";
                    }
                  }
                  else
                  {
                    if (Pos.Artikel != null)
                    {
                      N = (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? Pos.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung : 1)
                              / P.GewählteStaffel.FaktorEkZuLagerZurBerechnung;
                    }
                    K = BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? P.GewählteStaffel.MengeProPreis : 1;
                    KATA = true;
                  }
                }
                // The pricing quantity is refreshed for the possibly switched position before the
                // price is set.
                Pos = PreisProAktualisieren(Pos);
                // Net price after the absolute discount, converted by Rt when the currency
                // differs; for example, 10 at Rt 1.2 gives 12.
                decimal blubb = P.EinzelpreisOhneRabatte - P.RabattAbsolut;

                //Gültiger Rabatt in fremder Währung?
                if (Rt != decimal.One)
                  blubb = FMath.Round(blubb * Rt, 6);

                // Gross documents add the position's tax on top.
                Pos.EinzelPreis =
                  Pos.Beleg.BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Brutto ?
                  FMath.NettoSteuernAufschlagen(blubb, Pos.Steuerschlüssel.Steuersatz) : blubb;

                Pos.EinzelPreis *= N / K;

                // When catalog data is kept on an article position, the price is multiplied back
                // by the position's pricing quantity.
                if (KATA)
                  Pos.EinzelPreis *= Pos.MengeProPreis;

                // With no tier chosen but a supplier article present, the price is scaled up by
                // the article's factor and, in purchase documents, by its pricing quantity. When a
                // different catalog article was chosen, the price is scaled by the ratio of both.
                if (P.GewählteStaffel == null && Pos.Lieferantenartikel != null)
                {
                  Pos.EinzelPreis *=
                    Pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung *
                    (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? Pos.Lieferantenartikel.MengeProPreis : 1);
                }
                else if (P.GewählteStaffel != null && Pos.Lieferantenartikel != null && P.GewählteStaffel.ID != Pos.Lieferantenartikel.ID)
                {
                  Pos.EinzelPreis *=
                      (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? Pos.Lieferantenartikel.MengeProPreis : 1) * Pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung /
                      ((BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? P.GewählteStaffel.MengeProPreis : 1) * P.GewählteStaffel.FaktorEkZuLagerZurBerechnung);
                }

                if (P.PreisListview.SelectedItems.Count > 0)
                {
                  Rabatt rab = (Rabatt)P.PreisListview.SelectedItems[0].Tag;
                  // A price taken from an order is linked back: the order's BelegID is looked up
                  // by its document number and stored on the position when found.
                  if (rab.QuellBelegTyp == BelegTyp.Bestellung)
                  {
                    string BelegID = User.Current.Datenbankverbindung.gettext("SELECT BelegID FROM einkaufbeleg WHERE Belegnummer=" + rab.PreisQuelle.ToString() + " AND BelegTyp=" + ((int)BelegTyp.Bestellung).ToString());
                    if (string.IsNullOrEmpty(BelegID) == false)
                    {
                      Pos.QuellBelegIdOhneQuellbeleg = BelegID;
                    }
                  }
                }

              } // if .ShowDialog

            }
            finally
            {
              Währung.CacheDataFromDB_Währung = false;
              Lieferantenkatalog.GetFaktorEkZuLager_Cache = false;
            }
          }
        }

      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.ToString());
      }
      return Pos;
    }
    #endregion

    #region Voitila
    /// <summary>
    /// Rohstoffzuschlag/Aufpreis einfügen
    /// </summary>
    /// <param name="OrigPos"></param>
    /// <param name="VorgängerPosition"></param>
    /// <param name="RspPos">Falls Zuschlagsposition schon existiert, kann diese mitgegeben werden.</param>
    /// <param name="RA"></param>
    /// <param name="Einzelgewicht"></param>
    /// <param name="KupferpreisNeuBerechnen">True Kupferpreis neu berechnen, False Preis anteilig aus der Vorgängerposition übernehmen</param>
    private static BasisArtikelPosition Voitila(IArtikelPosition OrigPos, IArtikelPosition VorgängerPosition,
                                                BasisArtikelPosition RspPos, RohstoffZuschlag RA, decimal Einzelgewicht, bool KupferpreisNeuBerechnen = true)
    {
      // Fills a raw-material surcharge position (new, or passed in as RspPos) for OrigPos: the
      // price comes from weight or is prorated from the predecessor, quantities come from OrigPos,
      // and texts from RohstoffPreis_zu_Bez_1_2. The position is not saved here.
      var Beleg = OrigPos.Beleg;

      var bcht = Beleg.BelegTyp;
      var neu = RspPos;
      bool DANN = OrigPos is FolgeArtikelPosition;

      // A new surcharge position takes the tax key of OrigPos and records OrigPos.ID as its
      // parent.
      if (neu == null)
      {
        neu = new BasisArtikelPosition(Beleg, PositionsTyp.Rohstoffaufpreis)
        {
          Steuerschlüssel = OrigPos.Steuerschlüssel
        };
        neu.SetzeParameterFürRohstoffPosition(OrigPos.ID);
      }

      var ovp = OrigPos.VorgängerPosition;
      // A new surcharge whose origin's predecessor already has follow-ups is chained to the first
      // of them and takes its discount. It records OrigPos.ID (in call-off documents) or the order
      // position ID as predecessor follow-up ID.
      if (RspPos == null && ovp != null)
      {
        var fop = Belege.GetFolgeartikelPositionen(ovp);
        if (fop != null && fop.Count > 0)
        {
          BasisArtikelPosition Firstborn = fop[0];
          neu.VorgaengerFolgeVerarbeitungsID = BelegTypen.IsAbrufbeleg(bcht) ?
            OrigPos.ID : OrigPos.BestellungsPositionID;

          neu.Rabatt = Firstborn.Rabatt;
          neu.SetVorgängerPosition(Firstborn);
          DANN = false;
        }
      }

      // Follow-up article positions without such a chain get no surcharge, even when RspPos is
      // given.
      if (DANN)
      {
        return null;
      }

      // Total weight; for example, quantity 4 with single weight 2.5 kg gives 10 kg.
      decimal Gewicht = OrigPos.Menge * Einzelgewicht;
      _ = RA.Rohstoffpreis;

      // The price is computed from weight and raw-material price whenever recalculation is
      // requested or no usable predecessor quantity exists; the purchase or sales side follows the
      // document type.
      if (KupferpreisNeuBerechnen || VorgängerPosition == null || VorgängerPosition.Menge == 0)
      {
        neu.EinzelPreis = RohstoffZuschlag.GetRohstoffaufpreis_Stückliste(RA,
          BelegTypen.IsEinkaufbeleg(bcht) ? EinkaufVerkauf.Einkauf : EinkaufVerkauf.Verkauf, Gewicht);
      }
      else
      {
        // Without recalculation the price is prorated from the predecessor line. For example, 90
        // for a quantity of 3, taken over for a quantity of 2, gives 60 (rounded to 2 places). A
        // missing predecessor or a predecessor quantity of zero recalculates the price above.
        decimal Eravier = VorgängerPosition.EinzelPreis / VorgängerPosition.Menge * OrigPos.Menge;
        neu.EinzelPreis = FMath.Round(Eravier, 2);
      }


      #region Mengen übertragen..
      // EKP follows the price expressed in purchase units.
      neu.EKP = neu.EinzelPreisInEinkaufsEinheit;
      // A predecessor with zero quantity sets every quantity of the surcharge to zero.
      if (VorgängerPosition != null && VorgängerPosition.Menge == 0)
      {
        neu.Menge = 0;
        neu.InRechnung = 0;
        neu.RetoureMenge = 0;
        neu.MengeProPreis = 0;
        neu.AbgerufeneMenge = 0;
      }
      else
      {
        neu.Menge = OrigPos.Menge;
        neu.InRechnung = OrigPos.InRechnung;
        neu.RetoureMenge = OrigPos.RetoureMenge;
        // The price covers the whole weight, and MengeProPreis is set to the full quantity.
        neu.MengeProPreis = OrigPos.Menge;

        // In call-off documents AbgerufeneMenge is limited by GetMaximusAbrufus, with sign-aware
        // comparisons. A maximum above the quantity sets it to the quantity (5 with maximum 7
        // gives 5); a maximum below the current value lowers it (4 with maximum 3 gives 3).
        if (BelegTypen.IsAbrufbeleg(neu.Beleg.BelegTyp))
        {
          neu.GetMaximusAbrufus(out decimal ___customresult);

          if (neu.Menge >= 0 ? ___customresult > neu.Menge : ___customresult < neu.Menge)
            neu.AbgerufeneMenge = neu.Menge;
          else if (neu.AbgerufeneMenge >= 0 ? ___customresult < neu.AbgerufeneMenge : ___customresult > neu.AbgerufeneMenge)
          {
            neu.AbgerufeneMenge = ___customresult;
          }
        }
        else if (neu.Menge != 0)
        { //ACHTUNG: In Abrufbelege darf die AbgerufeneMenge NICHT überschrieben werden!!!
          // Outside call-off documents, a non-zero quantity takes the called-off quantity of the
          // origin.
          neu.AbgerufeneMenge = OrigPos.AbgerufeneMenge;
        }
      }

      // Surcharge positions get an empty unit, article number "*", print only Bezeichnung2, and
      // are neither commissionable nor eligible for cash discount.
      neu.WaWiEinheit = WaWiEinheit.LeereEinheit;

      #endregion

      neu.UpdateEkfFürRohstoffPosition();
      neu.Bezeichnung1 = RohstoffPreis_zu_Bez_1_2(RA, Gewicht, out string Bezeichnung2);
      neu.Bezeichnung2 = Bezeichnung2;
      neu.ArtikelNummer = "*";
      neu.ArtikelDruckAnsicht = ArtikelDruckAnsicht.Bezeichnung2;
      neu.Provisionierbar = false;
      neu.Skontierbar = false;
      // Cost centre and cost object come from the predecessor when there is one.
      if (VorgängerPosition != null)
      {
        neu.Kostenstelle = VorgängerPosition.Kostenstelle;
        neu.Kostenträger = VorgängerPosition.Kostenträger;
      }
      return neu;
    }

    /// <summary>
    /// Konvertiert einen Rohstoffpreis in Bezeichnung 1/2
    /// </summary>
    /// <param name="RhstfAp"></param>
    /// <param name="GesamtGewicht"></param>
    /// <param name="Bezeichnung2"></param>
    /// <returns></returns>
    public static string RohstoffPreis_zu_Bez_1_2(RohstoffZuschlag RhstfAp, decimal GesamtGewicht, out string Bezeichnung2)
    {
      // Builds the surcharge texts: Bezeichnung1 is the translated "Zuschlag für " plus the
      // raw-material name, and Bezeichnung2 lists weight, price, basis and, optionally,
      // procurement costs. PosFromRohstoffAufpreis_Extra parses this format back, so both must
      // change together.
      Rohstoffpreis SpeziaRhstpr = RhstfAp.Rohstoffpreis;

      // Unit suffix: currency code (WKZ, else Kurzbez), '/', the per-kg amount and "kg", for
      // example "EUR/1.00kg" in an English culture.
      string SpeziaKurzbezeichnung =
        ((User.Current.Mandant.Währung.WKZ != "") ?
        (User.Current.Mandant.Währung.WKZ) :
        (User.Current.Mandant.Währung.Kurzbez)) +
        "/" + SpeziaRhstpr.ProKilogramm.ToString("n2") + "kg";

      string Bezeichnung1 = Sprachtools.Translate("Zuschlag für ") +
                             SpeziaRhstpr.Bezeichnung;

      // Weights that round to 0 at one decimal are written in grams: 0.04 kg gives "40.0g", while
      // 2.5 kg gives "2.5kg". A zero basis share is written as "Hohlpreis".
      Bezeichnung2 = "" +
                     Sprachtools.Translate("Gewicht") + ": " +
                      (Math.Round(GesamtGewicht, 1) == 0 ?
                      (GesamtGewicht * 1000).ToString("0.0##") + "g, " :
                      GesamtGewicht.ToString("0.0##") + "kg, ") +

                     Sprachtools.Translate("Preis") + ": " +
                     SpeziaRhstpr.Wert.ToString("n2") +
                     SpeziaKurzbezeichnung + ", " +
                     Sprachtools.Translate("Basis") + ": " +
                     (RhstfAp.AnteilBasis == 0 ? Sprachtools.Translate("Hohlpreis") : RhstfAp.AnteilBasis.ToString("n2") +
                     SpeziaKurzbezeichnung);

      // Procurement costs are appended only when they are non-zero.
      if (SpeziaRhstpr.Aufschlag != 0) Bezeichnung2 += "" +
                                                        ", " + Sprachtools.Translate("Bezugskosten: {0:n2}", SpeziaRhstpr.Aufschlag) + "%";

      return Bezeichnung1;
    }
    #endregion
    #endregion
  }
}
