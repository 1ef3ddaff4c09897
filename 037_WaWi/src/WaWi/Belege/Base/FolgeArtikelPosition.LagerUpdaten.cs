/*
 * Books the stock movements that one follow-up document position causes and, when the caller asks,
 * adjusts the stock planning entries, all between one BeginTransaction and Commit on dbConn.
 * LagerUpdaten first derives two flags: the Kardex minimum-opening check and whether the document
 * counts as a consignment document. It then expands the position into ArtikelObjekt entries and
 * routes each one by document type, predecessor type and origin type to Ein_lagern_AO,
 * Aus_lagern_AO or Um_lagern_AO, after setting source (UrsprungsLagerPlatz) and target
 * (LagerPlatz) places. A second pass undoes or creates planning entries and may fill an empty
 * inventory value for incoming invoices. One Bewegungsobjekt is shared by every booking of a call,
 * and GebindeObjektZuordnungen is blocked from clearing for the whole run and cleared at its end.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.ImportExport.Kardex;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Konsignation;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;

namespace WaWi.Belege.Base
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
public partial class FolgeArtikelPosition: IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, System.IDisposable {
    /// <summary>
    /// Lagerplanung selects whether the planning pass runs after the stock bookings. On success the
    /// position is marked as booked and the transaction is committed. On any exception the
    /// transaction is rolled back and the exception is thrown on to the caller. A position with
    /// neither an article nor a bill of materials returns at once, before any transaction is
    /// opened.
    /// </summary>
    private void LagerUpdaten(bool Lagerplanung) {
      if (Artikel is null && Stückliste is null) return;
      // Stays false unless Kardex is possible. It is passed unchanged as the last argument to
      // every booking call below.
      bool mindAnAnbruch = false;

      if (MsSQLEinrichtung.KardexMöglich) {
        // The settings are created for the current user on each call. The checks below read
        // Vollständig, AutomatischerAbgleich and Lagerplatz from this one instance.
        MsSQLEinrichtung _lagerplatzeinst = new MsSQLEinrichtung(User.Current);

        // Min. Anbrauchmenge für Kardex beachten
        mindAnAnbruch = _lagerplatzeinst.Vollständig;
        mindAnAnbruch = mindAnAnbruch && _lagerplatzeinst.AutomatischerAbgleich;
        // The Kardex place must be this position's source place, its target place, or the
        // article's default store. For a position that has only a bill of materials, the third
        // test gives false.
        mindAnAnbruch = mindAnAnbruch && (_lagerplatzeinst.Lagerplatz == Ausgangslager || _lagerplatzeinst.Lagerplatz == ZielLager || (Artikel is not null ? Artikel.DefaultLager == _lagerplatzeinst.Lagerplatz : false));
        // A set static LagerBuchen flag turns the check off again, so the result is true only when
        // all four conditions hold.
        mindAnAnbruch = mindAnAnbruch && !MsSQLEinrichtung.LagerBuchen;
      }
      // && binds tighter than ||. The result is true for purchase consignment on a purchase
      // document, or for sales consignment on a sales document. For example, EinkaufKonsignation
      // on a sales document alone gives false.
      bool KonsignationsBeleg = EinkaufKonsignation && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ||
                                VerkaufKonsignation && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp);
      // Declared outside the try so the catch can test whether BeginTransaction returned a
      // transaction before it rolls back.
      IDbTransaction _trans = null;
      try {
        // Blocks clearing of the container assignments while the bookings run. The finally block
        // re-enables clearing and clears them, also when an exception leaves the method.
        GebindeObjektZuordnungen.CanClear = false;
        _trans = dbConn.BeginTransaction();

        //Historyeinträge erzeugen
        if (!lagerbebucht || BelegTypen.IstRetoureauftrag(beleg.BelegTyp)) {
          {
            // The predecessor position supplies VorgängerBelegtyp, and its own predecessor
            // supplies the origin type. Without that second predecessor the origin type is
            // BelegTyp.Keine.
            IArtikelPosition _vorgängerpos = VorgängerPosition;
            IArtikelPosition _urzrungspos = _vorgängerpos is not null ? _vorgängerpos.VorgängerPosition : null;
            // Read once here. The receipt and work-assignment branches use it for purchase price,
            // due date and EinlagerungErzeugen. The planning pass reads PositionReservieren from
            // it.
            BasisArtikelPosition bestellungPos = BestellungsPosition;
            BelegTyp _belegtyp = beleg.BelegTyp;
            BelegTyp VorgängerBelegtyp = _vorgängerpos.Beleg.BelegTyp;
            BelegTyp Ursprungsbelegtyp = _urzrungspos is not null ? _urzrungspos.Beleg.BelegTyp : BelegTyp.Keine;
            // One entry per article object the position covers. Each entry carries its own
            // quantity, source place and target place, and the branches below reassign these
            // before booking.
            List<ArtikelObjekt> artikelidlist = Belege.PositionsArtikelIDListe(this);
            // An empty list skips both the bookings and the planning pass. The position is still
            // marked as booked and the transaction is committed below.
            if (artikelidlist.Count > 0) {
              Bewegungsobjekt bObjekt = GetBewegungsObjekt();
              // The same movement object is used for every booking of this call. The Einkauf flag
              // and the Stages value set for one entry therefore remain set for the entries after
              // it.
              bObjekt.ArtPos = this;
              bObjekt.UrsprungsbelegTyp = VorgängerBelegtyp;
              Geschäftspartner.Geschäftspartner gp = beleg.Geschäftspartner;
              // Counts how often the consignment settlement has run. This limits that branch to
              // one run per call, even when the list holds several entries.
              int snl = 0;

              {// Artikelidlisten abarbeiten
                foreach (ArtikelObjekt al in artikelidlist) {
                  //Einzelpositionsobjekte
                  if (al.BasisArtikel.Bestandführung) {
                    // Entries for articles without stock keeping are skipped. With a main article,
                    // an entry is booked only if the position has a source or target place. A
                    // position with only a bill of materials is always considered.
                    if (Artikel == null
                        || ausgangslager != null || zielLager != null
                        ) {
                      // A negative quantity is a cancellation. The sign is flipped so the movement
                      // methods receive a positive amount, and the booking direction is inverted
                      // instead. For example, -5 on a goods receipt becomes an outgoing or
                      // transfer booking of 5.
                      if (al.Menge < 0) //Stornofälle
                      {
                        // The finally block flips the sign back even when a booking or the type
                        // check throws. The entry therefore leaves this block with its original
                        // negative quantity.
                        try { //negative Mengen umwandeln, wenn Lagerzugang
                          al.Menge = -al.Menge;

                          // These document types reject cancellations outright. Delivery notes and
                          // invoices are rejected only when their predecessor is a take-back or
                          // store-in. The exception passes through the finally block, which
                          // restores the sign, and reaches the outer catch, which rolls back.
                          if (_belegtyp == BelegTyp.Wareneingang && VorgängerBelegtyp == BelegTyp.Rückgabe ||
                              _belegtyp == BelegTyp.Anfrage ||
                              _belegtyp == BelegTyp.Lieferantenanzahlung ||
                              _belegtyp == BelegTyp.Rückgabeauslagerung ||
                              _belegtyp == BelegTyp.Rückgabe ||
                              _belegtyp == BelegTyp.Lieferantengutschrift ||
                              _belegtyp == BelegTyp.Angebot ||
                              _belegtyp == BelegTyp.Anzahlungsrechnung ||
                              _belegtyp == BelegTyp.Rücknahme ||
                              (_belegtyp == BelegTyp.Lieferschein || _belegtyp == BelegTyp.Rechnung) &&
                              (VorgängerBelegtyp == BelegTyp.Rücknahme || VorgängerBelegtyp == BelegTyp.Einlagerung) ||
                              _belegtyp == BelegTyp.Gutschrift) {
                            throw new ApplicationException(
                              Sprachtools.Translate("Negative Positionsmengen sind für diesen Belegtyp nicht zulässig."));
                          }

                          // A reversed receipt that follows a transfer books nothing at all in
                          // this branch.
                          if (_belegtyp == BelegTyp.Wareneingang) {
                            if (VorgängerBelegtyp != BelegTyp.Umlagerung) {
                              if (al.LagerObjekt is not null) {
                                // Without a stock object, the date is stored on the order
                                // position's second due date instead, and that position is saved
                                // immediately.
                                al.LagerObjekt.EinkaufsDatum = dbConn.GetDate();
                              } else {
                                bestellungPos.FälligkeitsDatum2 = dbConn.GetDate();
                                bestellungPos.Save();
                              }
                              // With a storage step the reversed receipt is booked as a transfer.
                              // Otherwise the goods are taken out of stock.
                              if (bestellungPos.EinlagerungErzeugen) {
                                if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                                  al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                }
                                //Direktlieferungen sind immer aus dem WA-Lager
                                Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                              } else {
                                Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                              }
                            }
                          } else if (_belegtyp == BelegTyp.Arbeitseinsatz) {
                            // Handled like the receipt reversal, but without the transfer
                            // exception and without the order-position fallback for the date.
                            if (al.LagerObjekt is not null) {
                              al.LagerObjekt.EinkaufsDatum = dbConn.GetDate();
                            }
                            if (bestellungPos.EinlagerungErzeugen) {
                              if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                                al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                              }
                              //Direktlieferungen sind immer aus dem WA-Lager
                              Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                            } else {
                              Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                            }
                          } else if (_belegtyp == BelegTyp.Wareneinlagerung || _belegtyp == BelegTyp.Auslagerung) {
                            // Reversed store-in and store-out postings are taken out of stock.
                            // Direct-delivery objects use the goods-out default place as source.
                            if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                              al.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                            }
                            //Direktlieferungen sind immer aus dem WA-Lager
                            Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                          } else if (_belegtyp == BelegTyp.Lieferschein) {
                            // A reversed delivery note puts goods back into stock, valued at the
                            // entry's own purchase price and factor id.
                            if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                              al.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            }
                            //Direktlieferungen sind immer aus dem WE-Lager
                            Lagerverwaltung.Ein_lagern_AO(al, new EinkaufDaten(al.EKP, al.EKFaktorID), bObjekt, gp, Option.Normal,
                              mindAnAnbruch);
                          } else if (_belegtyp == BelegTyp.Lagerumbuchung || _belegtyp == BelegTyp.Umlagerung) {
                            // Reversed transfers and rebookings use the same transfer call as the
                            // positive case. The flipped sign gives Um_lagern_AO a positive
                            // amount.
                            if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                              al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                            }
                            //Direktlieferungen sind immer aus dem WA-Lager
                            Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                          } else if (_belegtyp == BelegTyp.Rechnung) {
                            // A reversed invoice after a delivery note is booked as a transfer.
                            // Any other reversed invoice stores the goods in at the entry's
                            // purchase price.
                            if (VorgängerBelegtyp == BelegTyp.Lieferschein) {
                              if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                                al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                              }
                              Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                            } else {
                              Lagerverwaltung.Ein_lagern_AO(al, new EinkaufDaten(al.EKP, al.EKFaktorID), bObjekt, gp,
                                Option.Normal, mindAnAnbruch);
                            }
                          }
                        } finally {
                          //Mengen richtigstellen
                          al.Menge = -al.Menge;
                        }
                      } else {
                        if (_belegtyp == BelegTyp.Wareneingang) {
                          // A receipt that follows a transfer only moves the goods. Any other
                          // receipt stores them in as a purchase.
                          if (VorgängerBelegtyp == BelegTyp.Umlagerung) {
                            Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                          } else {
                            if (al.LagerObjekt is not null) {
                              al.LagerObjekt.EinkaufsDatum = dbConn.GetDate();
                            }
                            // Direct-delivery receipts that need a storage step go to the goods-in
                            // default place first.
                            if (PositionsTyp == PositionsTyp.DirektlieferungObjekt && einlagerung_Erzeugen) {
                              al.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            }

                            // For consignment receipts after an order or return, the target is
                            // goods-in when a storage step follows, otherwise the supplier
                            // consignment store. Because this runs later, it overrides the
                            // direct-delivery target set just above.
                            if (KonsignationsBeleg) {
                              if (VorgängerBelegtyp == BelegTyp.Bestellung ||
                                  VorgängerBelegtyp == BelegTyp.Rückgabe) {
                                al.LagerPlatz = EinlagerungErzeugen
                                  ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                  : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                              }
                            }

                            // Receipts are valued from the order position's net unit purchase
                            // price and factor, not from the entry's own EKP as in the reversal
                            // branches.
                            EinkaufDaten _einkaufsdaten = new EinkaufDaten(bestellungPos.EinzelNettoEKP, bestellungPos.EKFaktorID);
                            bObjekt.Einkauf = true;
                            Lagerverwaltung.Ein_lagern_AO(al, _einkaufsdaten, bObjekt, gp, Option.Normal, mindAnAnbruch);
                          }
                        } else if (_belegtyp == BelegTyp.Rücknahme) {
                          if (PositionsTyp == PositionsTyp.DirektlieferungObjekt && einlagerung_Erzeugen) {
                            al.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                          }
                          bObjekt.Einkauf = true;
                          // The condition reduces to: not a consignment document, or the origin is
                          // a consumption report. In that case the goods are stored in without
                          // price data.
                          if (!KonsignationsBeleg || (KonsignationsBeleg && Ursprungsbelegtyp == BelegTyp.Verbrauchsmeldung)) {
                            Lagerverwaltung.Ein_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                          } else {
                            // Otherwise the consignment take-back is a transfer with the customer
                            // consignment store as LagerPlatz, booked with Option.Rückgängig. The
                            // source place depends on whether both consignment kinds are active.
                            if (EinkaufKonsignation && VerkaufKonsignation) {
                              al.UrsprungsLagerPlatz = EinlagerungErzeugen
                                ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            } else {
                              // With only one consignment kind, the source is goods-in when a
                              // storage step follows. Otherwise it is the entry's own source
                              // place, falling back to the document's default place.
                              al.UrsprungsLagerPlatz = EinlagerungErzeugen
                                ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                : al.UrsprungsLagerPlatz == null ? beleg.DefaultLagerplatz : al.UrsprungsLagerPlatz;
                            }
                            al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                            Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Rückgängig, mindAnAnbruch);
                          }
                        } else if (_belegtyp == BelegTyp.Arbeitseinsatz) {
                          if (al.LagerObjekt is not null) {
                            al.LagerObjekt.EinkaufsDatum = dbConn.GetDate();
                          }
                          // Work assignments are stored in at a zero price with factor id 0.
                          EinkaufDaten _einkaufsd = new EinkaufDaten(decimal.Zero, 0);
                          Lagerverwaltung.Ein_lagern_AO(al, _einkaufsd, bObjekt, gp, Option.Normal, mindAnAnbruch);
                        } else if (_belegtyp == BelegTyp.Rechnung ||
                                   _belegtyp == BelegTyp.Rückgabe ||
                                   _belegtyp == BelegTyp.Entnahme ||
                                   _belegtyp == BelegTyp.Lieferantenentnahme
                                ) {
                          if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                            // On a return with a picking slip, a direct-delivery object gets
                            // goods-in as target. After a delivery note or a return-out posting,
                            // it gets goods-out as source instead.
                            if (_belegtyp == BelegTyp.Rückgabe && rüstschein_Erzeugen) {
                              al.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            } else if (VorgängerBelegtyp == BelegTyp.Lieferschein ||
                                      VorgängerBelegtyp == BelegTyp.Rückgabeauslagerung
                              ) {
                              al.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                            }
                          }

                          // Stages 2 is set on the shared movement object when the chain comes
                          // from an order, a take-back or a store-in document.
                          if (VorgängerBelegtyp == BelegTyp.Auftrag ||
                              VorgängerBelegtyp == BelegTyp.Rücknahme ||
                              VorgängerBelegtyp == BelegTyp.Einlagerung) {
                            bObjekt.Stages = 2;
                          }

                          // Every consignment case in this branch ends with continue. The
                          // Aus_lagern_AO call at the end of the branch therefore runs only for
                          // non-consignment documents, and consignment cases not matched below
                          // book nothing.
                          if (KonsignationsBeleg) {
                            if (_belegtyp == BelegTyp.Rechnung) {
                              // A consignment invoice after an order moves goods into the customer
                              // consignment store. The source is the supplier consignment store
                              // for purchase consignment, otherwise a resolved default place.
                              if (VorgängerBelegtyp == BelegTyp.Auftrag) {
                                if (EinkaufKonsignation) {
                                  al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                } else {
                                  // Fallback order: the entry's own source place, then the
                                  // article's default store, then the document's default place.
                                  al.UrsprungsLagerPlatz = al.UrsprungsLagerPlatz is not null ? al.UrsprungsLagerPlatz : al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager is not null ? al.Artikel.BasisArtikel.DefaultLager : beleg.DefaultLagerplatz;
                                }
                                al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                                continue;
                              }

                              // The consignment delivery note branch below moves goods to
                              // goods-out. An invoice after it therefore moves them from goods-out
                              // into customer consignment.
                              if (VorgängerBelegtyp == BelegTyp.Lieferschein) {
                                al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                                continue;
                              }

                              // After a take-back, the non-purchase-consignment source prefers
                              // goods-in when a storage step exists, then falls back like the
                              // order case.
                              if (VorgängerBelegtyp == BelegTyp.Rücknahme) {
                                if (EinkaufKonsignation) {
                                  al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                } else {
                                  al.UrsprungsLagerPlatz = EinlagerungErzeugen ? LagerManager.GetWareneingangsLagerDefaultPlatz() : al.UrsprungsLagerPlatz != null ? al.UrsprungsLagerPlatz : (al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager != null) ? al.Artikel.BasisArtikel.DefaultLager : beleg.DefaultLagerplatz;
                                }
                                al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                                continue;
                              }

                              // A consignment invoice after any other predecessor, except a
                              // store-in, books nothing.
                              if (VorgängerBelegtyp != BelegTyp.Einlagerung) {
                                continue;
                              }
                              if (EinkaufKonsignation) {
                                al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                              } else {
                                al.UrsprungsLagerPlatz = al.UrsprungsLagerPlatz != null ? al.UrsprungsLagerPlatz : (al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager != null) ? al.Artikel.BasisArtikel.DefaultLager : beleg.DefaultLagerplatz;
                              }

                              al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                              Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                              continue;
                            }
                            // Consignment returns against a return order take goods out of the
                            // supplier consignment store. They take them from goods-in instead
                            // only when a storage step exists and the origin was not a goods
                            // store-in.
                            if (_belegtyp == BelegTyp.Rückgabe && BelegTypen.IstRückgabeauftrag(VorgängerBelegtyp)) {
                              if (EinlagerungErzeugen) {
                                al.UrsprungsLagerPlatz = Ursprungsbelegtyp == BelegTyp.Wareneinlagerung
                                  ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                  : LagerManager.GetWareneingangsLagerDefaultPlatz();
                              } else {
                                al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                              }
                              Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                              continue;
                            }
                            if (_belegtyp == BelegTyp.Rückgabe && VorgängerBelegtyp == BelegTyp.Rückgabeauslagerung) {
                              al.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                              Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                            }
                            continue;
                          }

                          if (_belegtyp == BelegTyp.Rückgabe && BelegTypen.IstRückgabeauftrag(VorgängerBelegtyp)) {
                            if (EinlagerungErzeugen) {
                              // Under chaotic storage, with the order's target being the chaotic
                              // default place, the position's target place becomes the source.
                              // Otherwise the entry keeps its own source.
                              if (Ursprungsbelegtyp == BelegTyp.Wareneinlagerung) {
                                al.UrsprungsLagerPlatz =
                                  WawiEinrichtung.ChaotischeLagerführung && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()
                                    ? zielLager
                                    : al.UrsprungsLagerPlatz;
                              } else if (VorgängerBelegtyp == BelegTyp.Lieferantenanzahlung) {
                                // A down-payment predecessor forces goods-in as source and flags
                                // the entry to use that source place.
                                al.UrsprungslagerplatzVerwenden = true;
                                al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                              }
                            } else {
                              // Without a storage step, the return takes goods from the
                              // predecessor position's target place.
                              al.UrsprungsLagerPlatz = VorgängerPosition.ZielLager;
                            }
                          } else if (_belegtyp == BelegTyp.Rückgabe &&
                                    VorgängerBelegtyp == BelegTyp.Rückgabeauslagerung &&
                                    WawiEinrichtung.ChaotischeLagerführung &&
                                    BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()) {
                            // After a return-out posting, the source is goods-out under chaotic
                            // storage with the chaotic default as order target. Otherwise it is
                            // the predecessor position's target place.
                            al.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                          } else if (_belegtyp == BelegTyp.Rückgabe &&
                                    VorgängerBelegtyp == BelegTyp.Rückgabeauslagerung) {
                            al.UrsprungsLagerPlatz = VorgängerPosition.ZielLager;
                          }
                          // Invoices, withdrawals, supplier withdrawals and returns that reach
                          // this line leave stock from the source place chosen above, or from the
                          // entry's own.
                          Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                        } else if (_belegtyp == BelegTyp.Lieferschein) {
                          if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                            al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                          }

                          // Only an order predecessor sets two stages for delivery notes, unlike
                          // the invoice branch.
                          if (VorgängerBelegtyp == BelegTyp.Auftrag) {
                            bObjekt.Stages = 2;
                          }

                          // This tests the entry's own VerkaufKonsignation, not
                          // KonsignationsBeleg. Matching entries are moved to the goods-out store
                          // from the supplier consignment store or from a resolved default place.
                          if ((VorgängerBelegtyp == BelegTyp.Rücknahme ||
                               VorgängerBelegtyp == BelegTyp.Auftrag) && al.VerkaufKonsignation) {
                            if (EinkaufKonsignation) {
                              al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            } else {
                              // For example, a take-back predecessor with a storage step gives
                              // goods-in. An order predecessor gives the entry's place, else the
                              // article's default store, else the document default.
                              al.UrsprungsLagerPlatz = EinlagerungErzeugen
                                  && VorgängerBelegtyp == BelegTyp.Rücknahme
                                ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                : al.UrsprungsLagerPlatz is not null
                                  ? al.UrsprungsLagerPlatz
                                  : al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager is not null
                                    ? al.Artikel.BasisArtikel.DefaultLager
                                    : beleg.DefaultLagerplatz;
                            }
                            al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                          } else if (VorgängerBelegtyp == BelegTyp.Einlagerung && al.VerkaufKonsignation) {
                            if (EinkaufKonsignation) {
                              al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            } else {
                              al.UrsprungsLagerPlatz = al.UrsprungsLagerPlatz is not null
                                ? al.UrsprungsLagerPlatz
                                : al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager is not null
                                  ? al.Artikel.BasisArtikel.DefaultLager
                                  : beleg.DefaultLagerplatz;
                            }
                            al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                          } else if (VorgängerBelegtyp == BelegTyp.Rücknahme && al.VerkaufKonsignation && EinlagerungErzeugen) {
                            al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                          }

                          // Delivery notes not matched above keep whatever places the entry
                          // carries and are booked as a transfer.
                          Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                        } else if (_belegtyp == BelegTyp.Wareneinlagerung ||
                                   _belegtyp == BelegTyp.Einlagerung ||
                                   _belegtyp == BelegTyp.Auslagerung ||
                                   _belegtyp == BelegTyp.Umlagerung ||
                                   _belegtyp == BelegTyp.Lagerumbuchung ||
                                   _belegtyp == BelegTyp.Rückgabeauslagerung) {
                          if (PositionsTyp == PositionsTyp.DirektlieferungObjekt) {
                            // Direct-delivery store-ins take their source from goods-in.
                            // Direct-delivery return-out postings target goods-out.
                            if (_belegtyp == BelegTyp.Wareneinlagerung || _belegtyp == BelegTyp.Einlagerung) {
                              al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            } else {
                              if (_belegtyp == BelegTyp.Rückgabeauslagerung) {
                                al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                              }
                            }
                          }

                          // A consignment store-in moves goods from goods-in to the supplier
                          // consignment store, or to the article's or document's default place
                          // when only sales consignment applies.
                          if (KonsignationsBeleg && _belegtyp == BelegTyp.Einlagerung) {
                            al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            if (EinkaufKonsignation) {
                              al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            } else {
                              al.LagerPlatz = al.Artikel != null && al.Artikel.BasisArtikel.DefaultLager is not null
                                ? al.Artikel.BasisArtikel.DefaultLager
                                : beleg.DefaultLagerplatz;
                            }
                          } else if (_belegtyp == BelegTyp.Rückgabeauslagerung &&
                                    BelegTypen.IstRückgabeauftrag(VorgängerBelegtyp)) {
                            if (EinlagerungErzeugen) {
                              if (KonsignationsBeleg) {
                                // For example, a consignment origin of goods store-in or
                                // settlement draws from the supplier consignment store. Any other
                                // origin draws from goods-in.
                                al.UrsprungsLagerPlatz = Ursprungsbelegtyp == BelegTyp.Wareneinlagerung ||
                                                         Ursprungsbelegtyp == BelegTyp.Konsignationsabrechnung
                                  ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                  : LagerManager.GetWareneingangsLagerDefaultPlatz();
                              } else if (Ursprungsbelegtyp == BelegTyp.Wareneinlagerung) {
                                if (WawiEinrichtung.ChaotischeLagerführung &&
                                    BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()) {
                                  al.UrsprungsLagerPlatz = zielLager;
                                } else {
                                  // ??= fills the source only when the entry has none yet.
                                  al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                                }
                              } else if (VorgängerBelegtyp == BelegTyp.Lieferantenanzahlung) {
                                al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                              }
                            } else if (KonsignationsBeleg) {
                              al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            } else {
                              al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                            }
                            // In this case the target is always the goods-out default place,
                            // whichever source was chosen.
                            al.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                          } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Wareneinlagerung &&
                                    VorgängerBelegtyp == BelegTyp.Wareneingang && EinlagerungErzeugen) {
                            al.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                            al.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                          }

                          // This runs after the consignment cases. For a goods store-in under
                          // chaotic storage, the position's target place therefore wins over the
                          // supplier consignment store set just above.
                          if (WawiEinrichtung.ChaotischeLagerführung &&
                            BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz() &&
                            _belegtyp == BelegTyp.Wareneinlagerung) {
                            al.LagerPlatz = zielLager;
                          }

                          Lagerverwaltung.Um_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                        } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Verbrauchsmeldung &&
                                   VorgängerBelegtyp == BelegTyp.Rechnung) {
                          // A consignment consumption report after an invoice takes goods out of
                          // the customer consignment store.
                          al.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                          Lagerverwaltung.Aus_lagern_AO(al, null, bObjekt, gp, Option.Normal, mindAnAnbruch);
                        } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Konsignationsabrechnung &&
                                   snl == 0) {
                          // A list already held in the field is reused when it has positions.
                          // Otherwise it is loaded for the predecessor document and predecessor
                          // position.
                          if (verbrauchsliste == null || verbrauchsliste.Positionen.Count == 0) {
                            verbrauchsliste = new VerbrauchsobjektListe(user, _vorgängerpos.BelegID, vorgängerPositionID
                              , false);
                          }

                          // Each single object with a nonzero transfer quantity and no consumption
                          // list gets one, filled from the loaded list. The casts throw
                          // InvalidCastException for other object types, which leads to a
                          // rollback.
                          foreach (IPositionsEinzelObjekt k in EinzelObjekte) {
                            if (k.ÜberführungsMenge != decimal.Zero && ((FolgePositionsObjekt)k).Verbrauchsliste is null) {
                              ((FolgePositionsObjekt)k).Verbrauchsliste = new VerbrauchsobjektListe(user);
                              verbrauchsliste.verbrauchteMengeFinden(k,
                                ((FolgePositionsObjekt)k).Verbrauchsliste);
                            }
                          }

                          verbrauchsliste.PositioneninVerbrauchsmeldungÜberführen(this);
                          // Raising snl to 1 keeps later entries of the same list from repeating
                          // the settlement transfer.
                          snl += 1;
                        }
                      }
                    }
                  }
                }
              }
              {//Lagerplanungsobjekte berechnen
                // The planning pass runs only when requested. Because it sits inside the history
                // block, it also needs an unbooked position (or a return order) and at least one
                // entry.
                if (Lagerplanung) {
                  // Order positions marked for reservation use Reserviert, all others Verfügt.
                  // This type is used by most sales-side cases below.
                  LagerplanungsTyp _lpltyp =
                    bestellungPos.PositionReservieren
                      ? LagerplanungsTyp.Reserviert
                      : LagerplanungsTyp.Verfügt;

                  if (_belegtyp == BelegTyp.Wareneingang) {
                    // Receipts undo planning only when the predecessor is a main document. A
                    // consignment receipt after an order undoes its Bestellt entry only without a
                    // storage step. With a storage step, the consignment store-in case at the end
                    // of this chain undoes it.
                    if (BelegTypen.IsHauptbeleg(VorgängerBelegtyp)) {
                      foreach (ArtikelObjekt al in artikelidlist) {
                        if (KonsignationsBeleg &&
                            VorgängerBelegtyp == BelegTyp.Bestellung) {
                          if (!EinlagerungErzeugen) {
                            al.UrsprungsLagerPlatz =
                              LagerManager
                                .Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                            Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Bestellt);
                          }
                        } else {
                          // For example, quantity 10 undoes a Bestellt entry and quantity -10
                          // undoes a Verfügt entry.
                          Lagerplanung_Rückgängig_2T_rdy
                            (al, al.Menge >= decimal.Zero
                              ? LagerplanungsTyp.Bestellt
                              : LagerplanungsTyp.Verfügt);
                        }
                      }
                    }
                  } else if (_belegtyp == BelegTyp.Arbeitseinsatz) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Bestellt);
                    }
                  } else if (_belegtyp == BelegTyp.Lagerumbuchung ||
                            _belegtyp == BelegTyp.Umlagerung) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Verfügt);
                    }
                  } else if (_belegtyp == BelegTyp.Lieferschein ||
                            (!BelegTypen.IstRüstbeleg(VorgängerBelegtyp) && _belegtyp == BelegTyp.Rechnung)) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Invoices skip entries whose planning object is a direct delivery. Delivery
                      // notes, and entries without a planning object, are always processed.
                      if (al.LagerplanungsObjekt is null || _belegtyp != BelegTyp.Rechnung ||
                        al.LagerplanungsObjekt.Positionstyp != PositionsTyp.Direktlieferung) {
                        // The planned quantity is shifted: first undone at the consignment source,
                        // then created again at goods-out, matching the stock transfer booked
                        // above.
                        if (_belegtyp == BelegTyp.Lieferschein &&
                            VorgängerBelegtyp == BelegTyp.Auftrag && al.VerkaufKonsignation) {
                          if (EinkaufKonsignation) {
                            al.UrsprungsLagerPlatz = LagerManager
                              .Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                          } else {
                            al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                          }
                          Lagerplanung_Rückgängig_2T_rdy(al, _lpltyp);
                          al.UrsprungsLagerPlatz =
                            LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                          Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                        } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Rechnung &&
                                   VorgängerBelegtyp == BelegTyp.Auftrag) {
                          if (EinkaufKonsignation) {
                            al.UrsprungsLagerPlatz = LagerManager
                              .Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                          } else {
                            al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                          }
                          // Undoes the order's planning at the source, then undoes a Bestellt
                          // entry at customer consignment before creating a new entry there.
                          Lagerplanung_Rückgängig_2T_rdy(al, _lpltyp);
                          al.UrsprungsLagerPlatz =
                            LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                          Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Bestellt);
                          Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                        } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Rechnung &&
                                   VorgängerBelegtyp == BelegTyp.Rücknahme) {
                          // A consignment invoice after a take-back only creates a planning entry
                          // at the customer consignment store.
                          al.UrsprungsLagerPlatz =
                            LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                          Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                        } else {
                          // Consignment delivery notes after a take-back or store-in create
                          // planning at goods-out and skip the remaining checks for this entry.
                          if (_belegtyp == BelegTyp.Lieferschein &&
                              (VorgängerBelegtyp == BelegTyp.Rücknahme || VorgängerBelegtyp == BelegTyp.Einlagerung) &&
                              al.VerkaufKonsignation) {
                            al.UrsprungsLagerPlatz =
                              LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                            Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                            continue;
                          }

                          if (_belegtyp == BelegTyp.Rechnung && VorgängerBelegtyp == BelegTyp.Einlagerung &&
                              al.VerkaufKonsignation) {
                            al.UrsprungsLagerPlatz =
                              LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                            Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                          } else if (VorgängerBelegtyp == BelegTyp.Auftrag) {
                            Lagerplanung_Rückgängig_2T_rdy
                              (al, al.Menge >= decimal.Zero
                                ? _lpltyp
                                : LagerplanungsTyp.Bestellt);
                          }
                        }
                      }
                    }
                  } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Rechnung &&
                            VorgängerBelegtyp == BelegTyp.Lieferschein) {
                    // Mirrors the stock transfer from goods-out into customer consignment: undone
                    // at goods-out, then created again at customer consignment.
                    foreach (ArtikelObjekt al in artikelidlist) {
                      al.UrsprungsLagerPlatz =
                        LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                      Lagerplanung_Rückgängig_2T_rdy(al, _lpltyp);
                      al.UrsprungsLagerPlatz =
                        LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                      Lagerplanung_Erstellen_2T_rdy(al, _lpltyp);
                    }
                  } else if (_belegtyp == BelegTyp.Rückgabeauslagerung ||
                            (!BelegTypen.IstRüstbeleg(VorgängerBelegtyp) && _belegtyp == BelegTyp.Rückgabe)) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Non-consignment returns after a return order resolve the source like the
                      // booking pass and undo the Rückgabe entry. Consignment ones use the
                      // supplier consignment store. Any other predecessor leaves planning
                      // unchanged.
                      if (!KonsignationsBeleg && BelegTypen.IstRückgabeauftrag(VorgängerBelegtyp)) {
                        if (EinlagerungErzeugen) {
                          // With a storage step, an origin of goods store-in keeps the entry's
                          // source or the document default. Any other origin uses goods-in.
                          al.UrsprungsLagerPlatz = Ursprungsbelegtyp == BelegTyp.Wareneinlagerung
                            ? al.UrsprungsLagerPlatz == null ? beleg.DefaultLagerplatz : al.UrsprungsLagerPlatz
                            : LagerManager.GetWareneingangsLagerDefaultPlatz();
                        } else {
                          al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                        }
                        Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Rückgabe);
                        continue;
                      }

                      if (KonsignationsBeleg && BelegTypen.IstRückgabeauftrag(VorgängerBelegtyp)) {
                        al.UrsprungsLagerPlatz =
                          LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                        Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Rückgabe);
                      }
                    }
                  } else if (_belegtyp == BelegTyp.Rücknahme) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Both arms undo the Rücknahme entry. The consignment arm, unless the origin
                      // is a consumption report, first points the source at the supplier
                      // consignment store or a default place.
                      if (KonsignationsBeleg && Ursprungsbelegtyp != BelegTyp.Verbrauchsmeldung) {
                        if (EinkaufKonsignation) {
                          al.UrsprungsLagerPlatz =
                            LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                        } else {
                          al.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                        }
                        Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Rücknahme);
                      } else {
                        Lagerplanung_Rückgängig_2T_rdy
                          (al, LagerplanungsTyp.Rücknahme);
                      }
                    }
                  } else if (_belegtyp == BelegTyp.Bestellung) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // For example, an order line of 10 creates Bestellt, and a line of -10
                      // creates Verfügt.
                      Lagerplanung_Erstellen_2T_rdy
                        (al, al.Menge >= decimal.Zero
                          ? LagerplanungsTyp.Bestellt
                          : LagerplanungsTyp.Verfügt);
                    }
                  } else if (_belegtyp == BelegTyp.Auftrag) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // For example, an order of 10 creates the reserved or available type, and
                      // -10 creates Bestellt.
                      Lagerplanung_Erstellen_2T_rdy
                        (al, al.Menge >= decimal.Zero ? _lpltyp : LagerplanungsTyp.Bestellt);
                    }
                  } else if (BelegTypen.IstRücknahmeauftrag(_belegtyp)) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      if (KonsignationsBeleg) {
                        // The target place is saved in l and temporarily replaced by customer
                        // consignment to undo the sale planning there. This step is skipped after
                        // a consumption report. The place is restored before the Rücknahme entry
                        // is created.
                        LagerPlatz l = al.LagerPlatz;

                        if (VorgängerPosition.Beleg.BelegTyp != BelegTyp.Verbrauchsmeldung) {
                          al.LagerPlatz =
                            LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                          Lagerplanung_Rückgängig_2T_rdy(al, _lpltyp);
                        }

                        al.LagerPlatz = l;
                        Lagerplanung_Erstellen_2T_rdy(al, LagerplanungsTyp.Rücknahme);
                      } else {
                        Lagerplanung_Erstellen_2T_rdy(al, LagerplanungsTyp.Rücknahme);
                      }
                    }
                  } else if (BelegTypen.IstRückgabeauftrag(_belegtyp)) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Non-consignment return orders plan only after a goods receipt or goods
                      // store-in, and skip other predecessors. Consignment ones plan only after a
                      // settlement, at the supplier consignment store.
                      if (!KonsignationsBeleg) {
                        if (VorgängerBelegtyp == BelegTyp.Wareneingang) {
                          // ?? falls back to the document's default place when the position has no
                          // target place.
                          al.LagerPlatz = EinlagerungErzeugen
                            ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                            : zielLager ?? beleg.DefaultLagerplatz;
                        } else {
                          if (VorgängerBelegtyp != BelegTyp.Wareneinlagerung) {
                            continue;
                          }
                          al.LagerPlatz = zielLager ?? beleg.DefaultLagerplatz;
                        }

                        Lagerplanung_Erstellen_2T_rdy(al, LagerplanungsTyp.Rückgabe);
                      } else if (VorgängerBelegtyp == BelegTyp.Konsignationsabrechnung) {
                        al.LagerPlatz = LagerManager
                          .Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                        Lagerplanung_Erstellen_2T_rdy(al, LagerplanungsTyp.Rückgabe);
                      }
                    }
                  } else if (_belegtyp == BelegTyp.Kommission) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Undoes exactly what an order created, with the same sign rule.
                      Lagerplanung_Rückgängig_2T_rdy(al,
                        al.Menge >= decimal.Zero ? _lpltyp : LagerplanungsTyp.Bestellt);
                    }
                  } else if (_belegtyp == BelegTyp.Lieferantenkommission) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Undoes exactly what a purchase order created, with the same sign rule.
                      Lagerplanung_Rückgängig_2T_rdy(al,
                        al.Menge >= decimal.Zero
                          ? LagerplanungsTyp.Bestellt
                          : LagerplanungsTyp.Verfügt);
                    }
                  } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Verbrauchsmeldung &&
                            VorgängerBelegtyp == BelegTyp.Rechnung) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // A consignment consumption report undoes the planning held at the customer
                      // consignment store.
                      al.UrsprungsLagerPlatz =
                        LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                      Lagerplanung_Rückgängig_2T_rdy(al, _lpltyp);
                    }
                  } else if (KonsignationsBeleg && _belegtyp == BelegTyp.Wareneinlagerung &&
                            VorgängerBelegtyp == BelegTyp.Wareneingang) {
                    foreach (ArtikelObjekt al in artikelidlist) {
                      // Undoes the Bestellt entry at the supplier consignment store, which a
                      // consignment receipt with a storage step left in place.
                      al.UrsprungsLagerPlatz =
                        LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                      Lagerplanung_Rückgängig_2T_rdy(al, LagerplanungsTyp.Bestellt);
                    }
                  }

                  // Only for incoming invoices with a positive unit price, an article id above 1
                  // and an inventory value still at zero. Because the check sits inside the
                  // planning pass, no value is set when Lagerplanung is false.
                  if (_belegtyp == BelegTyp.Eingangsrechnung && einzelpreis > 0 && ArtikelID > 1 &&
                      Artikel.Inventurwert == 0) {
                    object _IDInventur =
                      dbConn.getScalar(
                        "SELECT InventurVarianteID FROM inventurvariante WHERE VariantenID=" + ArtikelID + " LIMIT 1");
                    // The value is set only when the query for an inventory variant row returns
                    // null.
                    if (_IDInventur is null) {
                      //Inventarwert berechnen
                      WaWi.Artikel.Artikelstamm.Artikel _pA = WaWi.Artikel.Artikelstamm.Artikel.LoadNoCache(ArtikelID);
                      BasisArtikel _ba = null;
                      try {
                        _ba = _pA.BasisArtikel;
                        _ba.QueryEditmode();

                        Lieferantenkatalog _pkat = Lieferantenartikel;
                        if (_pkat is null) {
                          // Without a catalogue entry, the price is converted with the base
                          // article's units. For example, price 12, EKMenge 1, factor 6 and
                          // VKMenge 1 give 12 / 1 / 6 * 1 = 2. When the selling unit was chosen,
                          // the value is price times VKMenge.
                          if (bVerkaufseinheitAusgewählt) {
                            _pA.Inventurwert = einzelpreis * _ba.VKMenge;
                          } else {
                            _pA.Inventurwert = einzelpreis / _ba.EKMenge / _ba.FaktorEkZuLagerZurBerechnung *
                                               _ba.VKMenge;
                          }
                        } else {
                          // With a catalogue entry, its price quantity and purchase-to-stock
                          // factor replace the base article's values. A zero divisor throws
                          // DivideByZeroException and leaves the value unsaved.
                          if (bVerkaufseinheitAusgewählt) {
                            _pA.Inventurwert = einzelpreis * _ba.VKMenge;
                          } else {
                            _pA.Inventurwert = einzelpreis / _pkat.MengeProPreis /
                              _pkat.FaktorEkZuLagerZurBerechnung * _ba.VKMenge;
                          }
                        }

                        _pA.Save();
                      } catch {
                      } finally {
                        // Edit mode is left whether or not saving succeeded. Exceptions in this
                        // block stop at the empty catch and do not roll back the stock bookings.
                        if (_ba is not null && _ba.Editiermodus) {
                          _ba.LeaveEditmode();
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        // The position is marked as booked even when the history block was skipped. A later call
        // on an already booked position that is not a return order therefore only commits.
        SetLagerBebucht_(true);
        _trans.Commit();
      } catch (Exception e) {
        // BeginTransaction may itself have thrown, leaving _trans null and nothing to roll back.
        if (_trans is not null) {
          _trans.Rollback();
        }

        // Throws the exception on to the caller once the rollback is done.
        throw e;
      } finally {
        // Runs on both success and failure, re-enabling and clearing the container assignments
        // that were blocked at the start.
        GebindeObjektZuordnungen.CanClear = true;
        GebindeObjektZuordnungen.Clear();
      }
    }
  }
}
