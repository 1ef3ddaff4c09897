/*
 * Builds a new article position on a target document from an existing source position and then
 * adjusts the copied data depending on whether source and target are sales or purchase documents.
 * When the position crosses between sales and purchase, prices are recalculated, the tax key is
 * reassigned and the booking account is switched between cost and revenue account. When it stays
 * on the same side, prices and discounts are copied. The delivery address is matched against the
 * target's addresses or copied and saved. For offer-to-order conversions, a stock reservation is
 * moved from the source row to the new one. The properties below expose the unit, the delivery
 * address (loaded lazily by ID) and a few stored settings.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using FormularModul;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;

#endregion

#region

using BasisArtikelPosition = WaWi.Belege.Base.BasisArtikelPosition;
using Vertreter = ProvisionsgruppenModul.Vertreter;

#endregion

namespace WaWi.Belege.Base
{
  public partial class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, WaWi.Artikel.Lagerverwaltung.Lagerplanung.ILagerplanung, IDisposable
  {
    public BasisArtikelPosition(IBeleg Beleg, BasisArtikelPosition QuellPos, decimal Menge, Preisbasis Preisbasis)
    {
      if (Beleg == null)
        throw new ArgumentNullException(Sprachtools.Translate("Der Parameter 'Beleg' darf nicht 'null' sein."));
      // Captures the accounting parameters, the target document, its ID and the current user's
      // connection; later steps such as the tax key query rely on these fields being set first.
      fibuParameter = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();
      isnew = true;
      beleg = Beleg;
      belegID = ((IDatabaseRow) beleg).ID;
      user = User.Current;
      dbConn = user.Datenbankverbindung;
      bool Einlagerung = false;
      bool Rüstschein = false;
      // Setup flags for creating a stock receipt or a picking slip apply only to main documents;
      // for other types only the source position's flags count, because the two values are OR-ed
      // below.
      if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
      {
        WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
        Einlagerung = einrichtung.EinlagerungErzeugen;
        Rüstschein = einrichtung.RüstscheinErzeugen;
      }
      einlagerungErzeugen = QuellPos.EinlagerungErzeugen | Einlagerung;
      rüstscheinErzeugen = QuellPos.RüstscheinErzeugen | Rüstschein;
      positionsTyp = QuellPos.PositionsTyp;
      // The external-service flag is reset instead of copied, so a new position never starts out
      // as an external service.
      fremdleistungFlag = 0;
      BelegTyp NeuerBelegTyp = beleg.BelegTyp;
      BelegTyp BelegTyp = QuellPos.Beleg.BelegTyp;
      if (BelegTyp == BelegTyp.Verkaufbestellung && QuellPos.Direktlieferung)
        Direktlieferung = QuellPos.Direktlieferung;
#pragma warning disable CS0612 // Typ oder Element ist veraltet
      ekf = QuellPos.ekf;
      einheit = QuellPos.einheit;
      Artikel = QuellPos.Artikel;
      Stückliste = QuellPos.Stückliste;
      this.Lieferantenartikel = QuellPos.Lieferantenartikel;
      ekf = QuellPos.ekf;
      einheit = QuellPos.einheit;
      KundenArtikelstammID = QuellPos.KundenArtikelstammID;
      Kundenartikelnummer = QuellPos.Kundenartikelnummer;
      VerkaufKonsignation = QuellPos.VerkaufKonsignation;
      EinkaufKonsignation = QuellPos.EinkaufKonsignation;
      ArtikelNummer = QuellPos.ArtikelNummer;
        ArtikelNummer2 = QuellPos.ArtikelNummer2;
      Bestellnummer = QuellPos.Bestellnummer;
      Notizen = QuellPos.Notizen;
      bezeichnung1 = QuellPos.bezeichnung1;
      bezeichnung2 = QuellPos.bezeichnung2;
      Zeichnungsnummer = QuellPos.Zeichnungsnummer;
      Version = QuellPos.Version;
      Gewicht = QuellPos.Gewicht;
      // On the same side, the assigned partner is carried over only for offer-to-order and
      // sales-order-to-invoice; when the position crosses between sales and purchase, the source
      // document's business partner becomes the assigned partner.
      if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) == BelegTypen.IsVerkaufbeleg(BelegTyp))
      {
        if ((BelegTyp == BelegTyp.Verkaufangebot && beleg.BelegTyp == BelegTyp.Verkaufbestellung) ||
            (BelegTyp == BelegTyp.Verkaufsauftrag && beleg.BelegTyp == BelegTyp.Verkaufrechnung))
          ZugeordneterGeschäftspartner = QuellPos.ZugeordneterGeschäftspartner;
      }
      else
        ZugeordneterGeschäftspartner = QuellPos.Beleg.Geschäftspartner;
      VKpreis = QuellPos.VKpreis;
      this.KonditionsArtikel = QuellPos.KonditionsArtikel;
      this.Lieferantenrabatt = QuellPos.Lieferantenrabatt;
      // Serial-numbered bills of material must be entered one piece per position, except on offers
      // and sales orders; a requested quantity of 5 becomes 1, and the user is notified.
      if (QuellPos.Stückliste != null && QuellPos.Stückliste.HatSeriennummernführung && beleg.BelegTyp != BelegTyp.Verkaufangebot && beleg.BelegTyp != BelegTyp.Verkaufsauftrag && Menge != 1)
      {
        this.menge = 1m;
        ZephirEvents.Notification(Sprachtools.Translate("Die Menge einer seriennummernpflichtigen Stückliste wurde auf 1 zurückgesetzt."));
      }
      else
        this.menge = Menge;
      // Same side means prices and discount stay as they are; only a sales-to-purchase move with a
      // real article number (not "*") recalculates the purchase price.
      if (BelegTypen.IsVerkaufbeleg(BelegTyp) == BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
      {
        this.EinzelPreis = QuellPos.EinzelPreis;
        this.Rabatt = QuellPos.Rabatt;
      }
      else if (BelegTypen.IsVerkaufbeleg(BelegTyp) && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) &&
               QuellPos.ArtikelNummer != "*")
      {
        WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Eintrag = null;
        // The purchase price is looked up for the target's partner, or the source's assigned
        // partner when the target has none, and a matching supplier catalog entry is returned
        // through the ref parameter.
        this.EinzelPreis = PositionsToolkit.GetEinkaufspreis(QuellPos, QuellPos.Menge, beleg.Geschäftspartner ?? QuellPos.ZugeordneterGeschäftspartner, Preisbasis, ref Eintrag);
        if (Eintrag != null)
        {
          // A catalog hit turns the position into a catalog article, raises the quantity to the
          // minimum order quantity (3 becomes 10 when the minimum is 10) and takes discount group
          // and descriptions from the catalog.
          PositionsTyp = PositionsTyp.Katalogartikel;
          this.Lieferantenartikel = Eintrag;
          if (this.Menge < Eintrag.MinBestellmenge)
            this.Menge = Eintrag.MinBestellmenge;
          if(bVerkaufseinheitAusgewählt)
              WaWiEinheit = this.Lieferantenartikel.WaWiEinheit;
          this.Rabatt = Eintrag.Rabattgruppe;
          Bezeichnung1 = Eintrag.Bezeichnung1;
          Bezeichnung2 = Eintrag.Bezeichnung2;
        }
      }
      // Purchase-to-sales: the selling price comes from the article's price list matching the
      // target document's price list and gross/net mode, or is copied when there is no article.
      if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && BelegTypen.IsEinkaufbeleg(BelegTyp))
      {
        decimal Faktor = decimal.One;
        if (QuellPos.Artikel != null)
        {
          Faktor = QuellPos.BasisArtikel.VKMenge;
          EinzelPreis = QuellPos.Artikel.GetVK(QuellPos.Artikel.PreisListe[beleg.PreisListe], beleg.BruttoNetto);
        }
        else
          EinzelPreis = QuellPos.EinzelPreis;
        // The purchase price per sales unit is the source price in purchase units times the
        // article's sales quantity, divided by the source's quantity-per-price multiplied by its
        // unit factor; with a price of 12, a factor of 1 and a divisor of 4, the result is 3.
        this.EKP = FMath.Round(QuellPos.EinzelPreisInEinkaufsEinheit * Faktor / PositionsToolkit.GetArtikelpositionMengeMultipliziert(QuellPos, QuellPos.MengeProPreis, QuellPos.EinheitUmrechnungsFaktorZurBerechnung));
      }
      else
      {
        EKP = QuellPos.EKP;
        if (QuellPos.ArtikelNummer == "*")
          EinzelPreis = QuellPos.EinzelPreis;
      }
      // Condition articles without a supplier article take discount and supplier discount back
      // from the source.
      if (konditionsArtikel && lieferantenartikel == null)
      {
        this.Rabatt = QuellPos.Rabatt;
        this.Lieferantenrabatt = QuellPos.Lieferantenrabatt;
      }
      this.Projekt = QuellPos.Projekt;
      this.Kostenstelle = QuellPos.Kostenstelle;
      this.Kostenträger = QuellPos.Kostenträger;
      this.FiBuKonto = QuellPos.FiBuKonto;
      // Only direct positions without an article, but with a booking account, get their tax
      // account checked. A purchase document with a VAT account, or a sales document with an
      // input-tax account, has the wrong key type for its side.
      if (artikel == null && fibukonto != null)
      {
        string NewSteuerschlüsselName = "";
        string OldSteuerschlüsselName = fibukonto.Steuerschlüssel.Bezeichnung;
        bool Fibu = false;
        if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) && fibukonto.Funktion == KontoFunktion.Mehrwertst)
        {
          // Looks for another tax key with the same rate, of input-tax type and in the same chart
          // of accounts, and takes its cost account. The loop in the next branch does the same for
          // VAT keys with the revenue account.
          object obj = dbConn.getScalar(
            "SELECT s.Kostenkonto FROM steuerschluessel s" +
            string.Format(" WHERE s.SteuerschluesselID<>{0}", fibukonto.Steuerschlüssel.ID) +
            " AND s.fpSteuersatz=" + DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz) +
            string.Format(" AND s.eSchluesselArt={0}", SchlüsselArt.Vorsteuer.ID) +
            string.Format(" AND s.SKRNummer={0}", this.fibuParameter.SKR.ID));
          // When no counterpart key exists, the null name later selects the "faulty key" notice
          // instead of the "corrected" notice.
          if (obj == null)
            NewSteuerschlüsselName = null;
          else
          {
            FiBuKonto = new SachKonto(Convert.ToInt32(obj));
            // The new key name is read after the account has been replaced, so it reflects the
            // newly assigned account's tax key.
            NewSteuerschlüsselName = fibukonto.Steuerschlüssel.Bezeichnung;
          }
          Fibu = true;
        }
        else if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && fibukonto.Funktion == KontoFunktion.Vorst)
        {
          object obj = dbConn.getScalar(
            "SELECT s.Erloeskonto FROM steuerschluessel s" +
            string.Format(" WHERE s.SteuerschluesselID<>{0}", fibukonto.Steuerschlüssel.ID) +
            " AND s.fpSteuersatz=" + DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz) +
            string.Format(" AND s.eSchluesselart={0}", SchlüsselArt.Mehrwertsteuer.ID) +
            string.Format(" AND s.SKRNummer={0}", this.fibuParameter.SKR.ID));
          if (obj == null)
            NewSteuerschlüsselName = null;
          else
          {
            this.FiBuKonto = new SachKonto(Convert.ToInt32(obj));
            NewSteuerschlüsselName = fibukonto.Steuerschlüssel.Bezeichnung;
          }
          Fibu = true;
        }
        if (Fibu)
        {
          if (NewSteuerschlüsselName == null)
            ZephirEvents.Notification(Sprachtools.Translate("Der Steuerschlüssel '{0}' für den Direkt- oder Katalogartikel '{1}' ist fehlerhaft und muß angepaßt werden!", new object[] { OldSteuerschlüsselName, QuellPos.Bezeichnung1 }));
          else
            ZephirEvents.Notification(Sprachtools.Translate("Der vorhandene Steuerschlüssel '{0}' für den Direkt- oder Katalogartikel '{1}' hatte den falschen Schlüsseltyp und wurde korrigiert. Der neue Steuerschlüssel lautet nun '{2}'.", new object[] { OldSteuerschlüsselName, QuellPos.Bezeichnung1, NewSteuerschlüsselName }));
        }
      }
      SammelkontoEK = QuellPos.SammelkontoEK;
      this.SammelkontoVK = QuellPos.SammelkontoVK;
      // Sales-to-purchase: the tax key is assigned anew, and the article's cost account is used
      // only when that assignment succeeded. With the Colombian chart of accounts, the collective
      // accounts also come from the base article.
      if (BelegTypen.IsVerkaufbeleg(BelegTyp) && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
      {
        bool zugewiesen;
        Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, this.Artikel, out zugewiesen);
        if (this.Artikel != null)
        {
          if (zugewiesen)
            this.FiBuKonto = this.Artikel.BasisArtikel.Kostenkonto;
          if (fibuParameter.SKRKolumbienEingestellt)
          {
            SammelkontoEK = Artikel.BasisArtikel.SammelkontoEK;
            SammelkontoVK = Artikel.BasisArtikel.SammelkontoVK;
          }
        }
        // Withholding tax keys are determined for profit, VAT and local business tax; the false
        // argument marks the purchase direction. The local key also uses the document address city
        // and the user's branch city, and its place ID is stored.
        if (fibuParameter.Quellensteuermöglich)
        {
          IBasisArtikel basisArtikel = this.Artikel == null || this.Artikel.BasisArtikel == null ? null : (IBasisArtikel) this.Artikel.BasisArtikel;
          this.qStSchlüsselGewinn = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGewinn, beleg.Geschäftspartner, basisArtikel, false, this.fibuParameter, "", "", "");
          this.qStSchlüsselMwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerMwSt, beleg.Geschäftspartner, basisArtikel, false, this.fibuParameter, "", "", "");
          this.qStSchlüsselGwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGwSt, beleg.Geschäftspartner, basisArtikel, false, this.fibuParameter, beleg.Anschrift.Ort, beleg.Bearbeiter.Niederlassunganschrift.Ort, "");
          if (this.qStSchlüsselGwSt != null)
            this.ortID = this.qStSchlüsselGwSt.OrtID;
        }
      }
      else if (BelegTypen.IsEinkaufbeleg(BelegTyp) && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
      {
        bool zugewiesen;
        Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, this.Artikel, out zugewiesen);
        if (this.Artikel != null)
        {
          if (zugewiesen)
            this.FiBuKonto = this.Artikel.BasisArtikel.Erlöskonto;
          if (fibuParameter.SKRKolumbienEingestellt)
          {
            SammelkontoEK = Artikel.BasisArtikel.SammelkontoEK;
            SammelkontoVK = Artikel.BasisArtikel.SammelkontoVK;
          }
        }
        if (fibuParameter.Quellensteuermöglich)
        {
          IBasisArtikel basisArtikel = this.Artikel == null || this.Artikel.BasisArtikel == null ? null : (IBasisArtikel) this.Artikel.BasisArtikel;
          this.qStSchlüsselGewinn = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGewinn, beleg.Geschäftspartner, basisArtikel, true, this.fibuParameter, "", "", "");
          this.qStSchlüsselMwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerMwSt, beleg.Geschäftspartner, basisArtikel, true, this.fibuParameter, "", "", "");
          this.qStSchlüsselGwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGwSt, beleg.Geschäftspartner, basisArtikel, true, this.fibuParameter, this.Lieferanschrift.Anschrift.Ort, this.beleg.Bearbeiter.Niederlassunganschrift.Ort, "");
          if (this.qStSchlüsselGwSt != null)
            this.ortID = this.qStSchlüsselGwSt.OrtID;
        }
      }
      else if (QuellPos.Steuerschlüssel != null)
        this.Steuerschlüssel = beleg.SteuerschlüsselTest(QuellPos.Steuerschlüssel.ID);
      else
        Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, this.Artikel, out _);
      this.QStSchlüsselGewinn = QuellPos.QStSchlüsselGewinn;
      this.QStSchlüsselMwSt = QuellPos.QStSchlüsselMwSt;
      this.QStSchlüsselGwSt = QuellPos.QStSchlüsselGwSt;
      this.Ausgangslager = QuellPos.Ausgangslager;
      this.ZielLager = QuellPos.ZielLager;

      this.Vertreter1 = QuellPos.Vertreter1;
      this.Vertreter2 = QuellPos.Vertreter2;
      this.VertreterAnteil2 = QuellPos.VertreterAnteil2;
      this.TeilsummenZugehörigkeit = QuellPos.TeilsummenZugehörigkeit;
      this.MengeProPreis = QuellPos.MengeProPreis;
      this.Skontierbar = QuellPos.Skontierbar;
      Einkaufbedarfsliste = QuellPos.Einkaufbedarfsliste;
      this.kurzText = QuellPos.kurzText;
      this.langText = QuellPos.langText;
      this.flnotiz = QuellPos.flnotiz;
      this.artikelbezeichnungSprachvariante = QuellPos.artikelbezeichnungSprachvariante;
      this.artikelbezeichnung2Sprachvariante = QuellPos.artikelbezeichnung2Sprachvariante;
      // Due dates keep their distance from the document date. If the source is due 14 days after
      // its document date, the new position is due 14 days after the target's document date.
      if ((BelegTyp == BelegTyp.Verkaufangebot && beleg.BelegTyp == BelegTyp.Verkaufbestellung) ||
          (BelegTyp == BelegTyp.Verkaufsauftrag && beleg.BelegTyp == BelegTyp.Verkaufrechnung)) 
      {
        if (QuellPos.FälligkeitsDatum2 != null)
          this.FälligkeitsDatum = (ZephirDate) (beleg.BelegDatum.Date + (QuellPos.FälligkeitsDatum2.Date - QuellPos.Beleg.BelegDatum.Date));
      }
      else if (BelegTyp == BelegTyp.Verkaufrechnung && beleg.BelegTyp == BelegTyp.Verkaufrechnung)
        this.FälligkeitsDatum = (ZephirDate) (beleg.BelegDatum.Date + (QuellPos.FälligkeitsDatum.Date - QuellPos.Beleg.BelegDatum.Date));
      else if (BelegTyp != beleg.BelegTyp && (BelegTyp.Verkaufbestellung != beleg.BelegTyp 
                                              || BelegTyp.Verkaufrechnung != BelegTyp))
        FälligkeitsDatum = QuellPos.FälligkeitsDatum;
      // Any position still without a due date falls back to the target document's due date, and a
      // missing delivery time gets the default.
      if (FälligkeitsDatum == null)
        FälligkeitsDatum = beleg.FälligkeitsDatum;
      if (MappedLieferfrist == null)
        MappedLieferfrist = LieferfristVoreinstellung();
      // Only the listed conversions record the source as predecessor: offer, production order or
      // invoice to order; offer to production order; delivery note, sales order or order to
      // invoice; and sales order or production order to delivery note and back.
      if (beleg.BelegTyp == BelegTyp.Verkaufbestellung && (BelegTyp == BelegTyp.Verkaufangebot || BelegTyp == BelegTyp.Produktionsbestellung || BelegTyp == BelegTyp.Verkaufrechnung) || (beleg.BelegTyp == BelegTyp.Produktionsbestellung && BelegTyp == BelegTyp.Verkaufangebot || (beleg.BelegTyp == BelegTyp.Verkaufrechnung && (BelegTyp == BelegTyp.Verkauflieferschein || BelegTyp == BelegTyp.Verkaufsauftrag || BelegTyp == BelegTyp.Verkaufbestellung)) || (beleg.BelegTyp == BelegTyp.Verkauflieferschein && BelegTyp == BelegTyp.Verkaufsauftrag || (beleg.BelegTyp == BelegTyp.Verkauflieferschein && BelegTyp == BelegTyp.Produktionsbestellung || beleg.BelegTyp == BelegTyp.Produktionsbestellung && BelegTyp == BelegTyp.Verkauflieferschein))))
        SetVorgängerPosition(QuellPos);
      // A direct-delivery order turned into an invoice reuses the target address that was copied
      // from this exact source address object (reference comparison). Otherwise it creates, saves
      // and links a copy of it.
      if (beleg.BelegTyp == BelegTyp.Verkaufrechnung && BelegTyp == BelegTyp.Verkaufbestellung && QuellPos.Direktlieferung)
      {
        Direktlieferung = QuellPos.Direktlieferung;
        SetVorgängerPosition(QuellPos);
        bool Enthalten = false;
        Lieferanschrift Gefunden = null;
        foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
        {
          if (ReferenceEquals(lieferanschrift.QuellLieferanschrift, QuellPos.Lieferanschrift))
          {
            Enthalten = true;
            Gefunden = lieferanschrift;
            break;
          }
        }
        if (!Enthalten)
        {
          Gefunden = new Lieferanschrift(beleg);
          Gefunden.Anschrift.Übernehmen(QuellPos.Lieferanschrift.Anschrift);
          Gefunden.SetGeschäftspartner(QuellPos.Lieferanschrift.Geschäftspartner, true);
          Gefunden.Ansprechpartner = QuellPos.Lieferanschrift.Ansprechpartner;
          Gefunden.AnsprechpartnerName = QuellPos.Lieferanschrift.AnsprechpartnerName;
          Gefunden.Telefon = QuellPos.Lieferanschrift.Telefon;
          Gefunden.Bezeichnung = QuellPos.Lieferanschrift.Bezeichnung;
          Gefunden.Bezeichnung2 = QuellPos.Lieferanschrift.Bezeichnung2;
          Gefunden.Bezeichnung3 = QuellPos.Lieferanschrift.Bezeichnung3;
          Gefunden.Lieferbedingung = QuellPos.Lieferanschrift.Lieferbedingung;
          Gefunden.Transportversicherung = QuellPos.Lieferanschrift.TransportversicherungJson;
          Gefunden.Transportart = QuellPos.Lieferanschrift.Transportart;
          Gefunden.PaketNummer = QuellPos.Lieferanschrift.PaketNummer;
          Gefunden.VersandInfo = QuellPos.Lieferanschrift.VersandInfoJson;
          Gefunden.QuellLieferanschrift = QuellPos.Lieferanschrift;
          Gefunden.Save();
        }
        Lieferanschrift = Gefunden;
      }
      else
      {
        bool enthalten = false;
        int LieferanschriftID = 0;
        foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
        {
          // Elsewhere an existing target address counts as a match when the partner ID matches and
          // the address contents are equal.
          if (lieferanschrift.GeschäftspartnerID == QuellPos.Lieferanschrift.GeschäftspartnerID
              && lieferanschrift.LieferanschriftenGleich(QuellPos.Lieferanschrift))
          {
            enthalten = true;
            LieferanschriftID = lieferanschrift.ID;
            break;
          }
        }
        if (!enthalten)
        {
          // The negated XOR is true when the position crosses between sales and purchase (for a
          // purchase target from a sales source, true XOR true is false, negated true). In that
          // case the target's own default address is used instead of copying the customer's
          // address.
          if (!(BelegTypen.IsEinkaufbeleg(NeuerBelegTyp) ^ BelegTypen.IsVerkaufbeleg(BelegTyp)))
          {
            //Prüfung, ob es eine Defaultlieferanschrift gibt
            foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
            {
              if (lieferanschrift.IsDefault)
              {
                this.Lieferanschrift = lieferanschrift;
                break;
              }
            }

            // The field stays null when no default address was found, so the target's first
            // address is taken; an empty address list leaves the position without one.
            if (lieferanschrift == null && beleg.Lieferanschriften.Count > 0)
            {
              this.Lieferanschrift = beleg.Lieferanschriften[0];
            }
          }
          else
          {
            // Same side without a match: the source address is copied onto the target, linked back
            // to its source and saved immediately.
            Lieferanschrift Anschrift = new Lieferanschrift(beleg);
            Anschrift.SetGeschäftspartner(QuellPos.Lieferanschrift.Geschäftspartner, true);
            Anschrift.Ansprechpartner = QuellPos.Lieferanschrift.Ansprechpartner;
            Anschrift.AnsprechpartnerName = QuellPos.Lieferanschrift.AnsprechpartnerName;
            Anschrift.Anschrift.Übernehmen(QuellPos.Lieferanschrift.Anschrift);
            Anschrift.Telefon = QuellPos.Lieferanschrift.Telefon;
            Anschrift.Bezeichnung = QuellPos.Lieferanschrift.Bezeichnung;
            Anschrift.Bezeichnung2 = QuellPos.Lieferanschrift.Bezeichnung2;
            Anschrift.Bezeichnung3 = QuellPos.Lieferanschrift.Bezeichnung3;
            Anschrift.Lieferbedingung = QuellPos.Lieferanschrift.Lieferbedingung;
            Anschrift.Transportversicherung =
              QuellPos.Lieferanschrift.TransportversicherungJson;
            Anschrift.Transportart = QuellPos.Lieferanschrift.Transportart;
            Anschrift.PaketNummer = QuellPos.Lieferanschrift.PaketNummer;
            Anschrift.VersandInfo = QuellPos.Lieferanschrift.VersandInfoJson;
            Anschrift.QuellLieferanschrift = QuellPos.Lieferanschrift;
            Anschrift.Save();
            Lieferanschrift = Anschrift;
          }
        }
        else
          Lieferanschrift = beleg.GetLieferanschriftFromID(LieferanschriftID);
      }
      // Offer-to-order moves the reservation. The source's stock planning is removed, its flag is
      // cleared, and its row is updated directly; the source document is marked modified only when
      // at least one row changed.
      if (beleg.BelegTyp == BelegTyp.Verkaufbestellung 
          && BelegTyp == BelegTyp.Verkaufangebot 
          && QuellPos.PositionReservieren)
      {
        this.PositionReservieren = true;
        QuellPos.LagerplanungLöschen2();
        //alte Position wird nicht mehr reserviert.
        QuellPos.PositionReservieren = false;
        if (dbConn.UpdateValues("bestellungartikelpositionen", string.Format("BestellungArtikelPositionenID={0}", QuellPos.ID), new Parameter("bPositionReservieren", false)) > 0)
          QuellPos.Beleg.SetModifiedExt();
      }
      if ((BelegTyp == BelegTyp.Verkaufangebot || BelegTyp == BelegTyp.Verkaufsauftrag) 
          && (beleg.BelegTyp == BelegTyp.Verkaufangebot || beleg.BelegTyp == BelegTyp.Verkaufsauftrag)) 
        AlternativPosition = QuellPos.AlternativPosition;
      // Alternative positions keep the source print flags without short and long text; others get
      // their flags adjusted from the source's flags.
      if (alternativPosition == AlternativPosition.Alternativ)
      {
        ArtikelDruckAnsicht = QuellPos.ArtikelDruckAnsicht & ~(ArtikelDruckAnsicht.Kurztext | ArtikelDruckAnsicht.Langtext);
      }
      else
        Belege.DruckFlagsAnpassen(this, QuellPos.ArtikelDruckAnsicht);
      // Positions with a non-zero total price cannot have printing suppressed.
      if (this.GesamtPreis != Decimal.Zero)
        ArtikelDruckAnsicht = artikelDruckAnsicht & ~ArtikelDruckAnsicht.DruckUnterdrücken;
      if (beleg.BelegTyp == BelegTyp.Verkaufangebot
          || beleg.BelegTyp == BelegTyp.Verkaufsauftrag)
        this.alternativPosition = QuellPos.alternativPosition;
      BelegPositionsNummerAlternativ = QuellPos.BelegPositionsNummerAlternativ;
      KundenPositionsNummer = QuellPos.KundenPositionsNummer;
      this.ZeichenKunde = QuellPos.ZeichenKunde;
      this.LagerKunde = QuellPos.LagerKunde;
      // Purchase documents carry no sales representatives, so both representatives copied above
      // are cleared again through their fields and IDs.
      if (BelegTypen.IsEinkaufbeleg(NeuerBelegTyp))
      {
        this.vertreter1 = null;
        this.vertreter2 = null;
        this.vertreterID1 = 0;
        this.vertreterID2 = 0;
      }
      // The return marker is taken over only when the target is a return document.
      if (BelegTypen.IsRetourebeleg(beleg.BelegTyp))
        this.istRetourePos = QuellPos.istRetourePos;
#pragma warning restore CS0612 // Typ oder Element ist veraltet
    }

    public WaWiEinheit WaWiEinheit
    {
      get => einheit;
      set
      {
        if (value == null)
          throw new ArgumentNullException(nameof (WaWiEinheit));
        if (einheit.Equals(value))
          return;
        // Before the unit is replaced, the purchase factor is rebuilt for the new unit ID while
        // keeping quantity, conversion factor and direction flag; an equal unit returns early and
        // leaves the factor untouched, and null throws.
        ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, ekf.FaktorEkZuLagerZurBerechnung, value.Einheit.ID, ekf.bFaktorLagerZuEk);
        einheit = value;
      }
    }

    public Lieferanschrift Lieferanschrift
    {
      // The address is loaded from the document by the stored ID on first access and then cached
      // in the field.
      get => lieferanschrift ?? (lieferanschrift = beleg.GetLieferanschriftFromID(lieferanschriftID));
      set
      {
        lieferanschrift = value;
        // The setter keeps the ID in sync with the object, so a later reload through the getter
        // finds the same address.
        lieferanschriftID = DatensatzToolkit.GetNullSafeID(value);
      }
    }

    public List<ArtikelObjekt> listPositionsCache => list_PositionsCache;

    public ArtikelDruckAnsicht ArtikelDruckAnsicht
    {
      get => artikelDruckAnsicht;
      set => artikelDruckAnsicht = value;
    }

    public ExportType StücklistenImportType
    {
      get => stücklistenImportType;
      set => stücklistenImportType = value;
    }

    public LagerPlatz Ausgangslager
    {
      get => ausgangslager;
      set => ausgangslager = value;
    }

    public LagerPlatz ZielLager
    {
      get => zielLager;
      set => zielLager = value;
    }
  }
}
