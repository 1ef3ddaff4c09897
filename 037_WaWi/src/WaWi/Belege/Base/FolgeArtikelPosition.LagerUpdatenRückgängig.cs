/*
 * Undoes the stock bookings and the stock planning entries of a follow-up document position,
 * inside one database transaction. LagerUpdatenRückgängig does nothing unless the position is
 * marked as booked (Lagerbebucht). When it is, the method reads the document types of the current
 * document and of up to three predecessor positions. For each stock-managed article object it
 * picks source and target storage places and calls Lagerverwaltung.Ein_lagern_AO, Aus_lagern_AO or
 * Um_lagern_AO, mostly with Option.Rückgängig. It then optionally creates or reverses planning
 * entries through Lagerplanung_Erstellen_2T_rdy and Lagerplanung_Rückgängig_2T_rdy, clears the
 * booked mark and commits. Any exception rolls the transaction back and is rethrown.
 */
using System;
using System.Data;
using System.Diagnostics;
using DatabaseLibrary;
using FormularModul;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Konsignation;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.ImportExport.Kardex;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.Base {
    public partial class FolgeArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable {
        /// <summary>
        /// Lagerbuchung switches the physical booking reversal on or off, and Lagerplanung does the
        /// same for the planning reversal; both depend on the same article object list and share
        /// its state. The method reaches its own return only through the return of result, which is
        /// never set to anything but its initial false. Storage place fields of each article object
        /// are overwritten along the way, so the planning part sees the places the booking part
        /// left behind.
        /// </summary>
        private bool LagerUpdatenRückgängig(bool Lagerbuchung, bool Lagerplanung) {
            bool result = false;
            // Positions with neither an article nor a parts list have nothing to reverse, so the
            // method returns false without opening a transaction.
            if (Artikel == null && Stückliste == null) { return result; }
            // Passed to every Lagerverwaltung call below; it stays false unless the Kardex checks
            // that follow all hold.
            bool KardexLagerplatz_in = false;
            // Kardex handling applies only when the Kardex integration is possible, its setup is
            // complete and automatic reconciliation is on. The Kardex storage place must also be
            // the source store, the target store or the article's default store. Even then the
            // flag is set only when MsSQLEinrichtung.LagerBuchen is false.
            if (MsSQLEinrichtung.KardexMöglich) {
                var kardex = new MsSQLEinrichtung(User.Current);
                if (kardex.Vollständig && kardex.AutomatischerAbgleich && (kardex.Lagerplatz == Ausgangslager || kardex.Lagerplatz == ZielLager || Artikel?.DefaultLager == kardex.Lagerplatz)) {
                    KardexLagerplatz_in = !MsSQLEinrichtung.LagerBuchen;
                }
            }
            // A movement counts as consignment when a purchase-consignment position sits on a
            // purchase document or a sales-consignment position sits on a sales document. Either
            // property alone, on the other kind of document, gives false.
            var lagerbewegung_Konsignationware = (EinkaufKonsignation && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
                                              || (VerkaufKonsignation && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp));
            // Declared outside the try so the catch block can roll back; it stays null when
            // Lagerbebucht is false and no transaction is opened.
            IDbTransaction transaction = null;
            try {
                // bp is the order position this follow-up position derives from; its
                // EinlagerungErzeugen, PositionReservieren, ZielLager and Beleg are read below.
                BasisArtikelPosition bp = BestellungsPosition;
                // Only a position that is currently booked is reversed; otherwise control goes
                // straight to the return of false and nothing is written.
                if (Lagerbebucht) {// aus Lager wieder einlagern
                    // The transaction covers every booking, planning change and the reset of the
                    // booked mark, so a failure part way leaves none of them committed.
                    transaction = dbConn.BeginTransaction();
                    // IDListe holds the article objects of this position; every loop below works
                    // on these same instances, so place changes made in the booking loop carry
                    // over into the planning loops.
                    var IDListe = Belege.PositionsArtikelIDListe(this);
                    var Vorgänger = VorgängerPosition;
                    var Vorgängervorgänger = Vorgänger?.VorgängerPosition;
                    var Vorgängervorgängervorgänger = Vorgängervorgänger?.VorgängerPosition;
                    var belegtyp = beleg.BelegTyp;
                    // A direct predecessor position is required here, while the second and third
                    // predecessors may be missing and then give type 0, which matches none of the
                    // BelegTyp values compared below.
                    var belegtypvorgänger = Vorgänger.Beleg.BelegTyp;
                    var belegtypvorvorgänger = Vorgängervorgänger?.Beleg.BelegTyp ?? 0;
                    var belegtypvorvorvorgänger = Vorgängervorgängervorgänger?.Beleg.BelegTyp ?? 0;
                    // Counts how often the consignment-settlement branch has run, so its
                    // consumption reversal happens once per position and not once per article
                    // object.
                    var IDListecounter = 0;
                    // Stays false when IDListe is empty, so the planning block below is skipped in
                    // that case.
                    var lagerbuchung = false;
                    if (IDListe.Count > 0) {
                        // One movement object is shared by every booking call of this position and
                        // carries the position and the predecessor document type into
                        // Lagerverwaltung.
                        var Bewegungsobjekt = GetBewegungsObjekt();
                        Bewegungsobjekt.ArtPos = this;
                        Bewegungsobjekt.UrsprungsbelegTyp = belegtypvorgänger;
                        // For a delivery note holding a serial-number position the business
                        // partner comes from the order position's document; in every other case it
                        // is the partner of this document.
                        var gp = belegtyp == BelegTyp.Lieferschein && PositionsTyp == PositionsTyp.Seriennummer
                            ? bp.Beleg.Geschäftspartner
                            : beleg.Geschäftspartner;
                        // Set to true before the loop and only ever reset to false by branches
                        // whose document type has no booking rule. With Lagerbuchung false it
                        // therefore stays true whenever IDListe has entries.
                        lagerbuchung = true;
                        if (Lagerbuchung) {
                            foreach (ArtikelObjekt artObjekt in IDListe) {
                                // Article objects without stock management are skipped completely,
                                // in both the booking and this loop.
                                if (artObjekt.BasisArtikel.Bestandführung) {
                                    // Negative quantities are negated for the duration of the
                                    // booking call and negated back in the finally block. For
                                    // example, -3 is booked as 3 and the object holds -3 again
                                    // afterwards, even when the call throws.
                                    if (artObjekt.Menge < Decimal.Zero) {
                                        try {
                                            artObjekt.Menge = Decimal.Negate(artObjekt.Menge);
                                            // On a goods receipt that did not come from a
                                            // transfer, the place is set to the goods-out default
                                            // for plain article positions. A goods receipt whose
                                            // predecessor is a transfer books nothing here, but
                                            // lagerbuchung stays true.
                                            if (belegtyp == BelegTyp.Wareneingang) {
                                                if (belegtypvorgänger != BelegTyp.Umlagerung) {
                                                    if (PositionsTyp == PositionsTyp.Artikel) {
                                                        artObjekt.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                    }
                                                    // The lower-case einlagerung_Erzeugen field chooses
                                                    // between a transfer and a plain removal; the
                                                    // Kundenbeistellung branch below makes the same
                                                    // choice.
                                                    if (einlagerung_Erzeugen) {
                                                        Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                    }
                                                    else {
                                                        Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                    }
                                                }
                                            }
                                            else if (belegtyp == BelegTyp.Kundenbeistellung) {
                                                if (einlagerung_Erzeugen) {
                                                    Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                                else {
                                                    Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                            }
                                            else if (belegtyp == BelegTyp.Einlagerung || belegtyp == BelegTyp.Vormontage) {
                                                if (PositionsTyp == PositionsTyp.Artikel) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                }
                                                Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Kommissionierung) {
                                                if (PositionsTyp == PositionsTyp.Artikel) {
                                                    artObjekt.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                }
                                                Lagerverwaltung.Ein_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Montage || belegtyp == BelegTyp.Umlagerung) {
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Lieferschein) {
                                                if (belegtypvorgänger == BelegTyp.Kommissionierung) {
                                                    if (PositionsTyp == PositionsTyp.Artikel) {
                                                        artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                    }
                                                    Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                                else {
                                                    Lagerverwaltung.Ein_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                            }
                                            else {
                                                lagerbuchung = false;
                                            }
                                        }
                                        finally {
                                            artObjekt.Menge = Decimal.Negate(artObjekt.Menge);
                                        }
                                    }
                                    else {
                                        // Non-negative goods receipt: coming from a transfer it is
                                        // transferred back; otherwise it is booked in reverse as a
                                        // purchase entry with purchase data.
                                        if (belegtyp == BelegTyp.Wareneingang) {
                                            if (belegtypvorgänger == BelegTyp.Umlagerung) {
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else {
                                                // This check reads EinlagerungErzeugen on the order
                                                // position bp, while the consignment check below
                                                // reads the property on this position.
                                                if (PositionsTyp == PositionsTyp.Artikel && bp.EinlagerungErzeugen) {
                                                    artObjekt.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                }
                                                // Consignment receipts from an order or a return
                                                // delivery use the goods-in default when a put-away
                                                // is generated, and the supplier consignment store
                                                // when it is not; this overrides the place set just
                                                // above.
                                                if (lagerbewegung_Konsignationware && (belegtypvorgänger == BelegTyp.Bestellung || belegtypvorgänger == BelegTyp.Rücklieferung)) {
                                                    artObjekt.LagerPlatz = EinlagerungErzeugen
                                                                               ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                                                               : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                // The purchase data start from this position's net
                                                // purchase price and the object's purchase factor
                                                // ID; the purchase date is filled in only when the
                                                // object has no stock object.
                                                var EKFaktorTMP = new EinkaufDaten(EinzelNettoEKP, artObjekt.EKFaktorID);
                                                if ((artObjekt.LagerObjekt == null)) {
                                                    try {
                                                        // The first part of the union selects rows of the
                                                        // same variant, place and supplier dated on this
                                                        // document's date. The second part selects all such
                                                        // rows newest first, and the outer LIMIT 1 keeps a
                                                        // single row.
                                                        var strDate = dbConn.getScalar($"SELECT dateEinkauf FROM ((SELECT dateEinkauf FROM lagereinzelobjekte WHERE VariantenID={artObjekt.ArtikelID} AND LagerPlatzID={artObjekt.LagerPlatz.ID} AND LieferantID={gp.ID} AND dateEinkauf={DbTools.DateToDBValue(beleg.BelegDatum)}) UNION ALL (SELECT dateEinkauf FROM lagereinzelobjekte WHERE VariantenID={artObjekt.ArtikelID} AND LagerPlatzID={artObjekt.LagerPlatz.ID} AND LieferantID={gp.ID} ORDER BY 1 DESC LIMIT 18446744073709551615)) a LIMIT 1", Array.Empty<Parameter>());
                                                        // No matching row gives a null scalar, and then the
                                                        // document date is used as the purchase date.
                                                        EKFaktorTMP.EinkaufDatum = strDate == null ? beleg.BelegDatum : new ZephirDate(Convert.ToDateTime(strDate));
                                                    }
                                                    catch {
                                                        EKFaktorTMP.EinkaufDatum = beleg.BelegDatum;
                                                    }
                                                }
                                                // These two settings on the shared movement object
                                                // stay in place for any later article objects of
                                                // this position that use the same object.
                                                Bewegungsobjekt.Stages = 2;
                                                Bewegungsobjekt.Einkauf = true;
                                                try {
                                                    Lagerverwaltung.Ein_lagern_AO(artObjekt, EKFaktorTMP, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                                catch (LagerbestandWirdNegativException) {
                                                    EKFaktorTMP.EKP = 0;
                                                    EKFaktorTMP.EinkaufDatum = null;
                                                    Lagerverwaltung.Ein_lagern_AO(artObjekt, EKFaktorTMP, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                                }
                                            }
                                        }
                                        else if (belegtyp == BelegTyp.Lieferschein || belegtyp == BelegTyp.Rücklieferung || belegtyp == BelegTyp.Ausbuchung || belegtyp == BelegTyp.Montageentnahme) {
                                            // For article positions coming from picking or return
                                            // picking, the origin becomes the goods-out default;
                                            // consignment branches below may override it again.
                                            if (PositionsTyp == PositionsTyp.Artikel) {
                                                if (belegtypvorgänger == BelegTyp.Kommissionierung || belegtypvorgänger == BelegTyp.Retourenkommissionierung) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                }
                                            }
                                            // Consignment delivery from an order goes back from
                                            // the customer consignment store to the source. The
                                            // source is the supplier consignment store for
                                            // purchase consignment, else the object's origin, then
                                            // the article default store, then the document default
                                            // place.
                                            if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Auftrag) {
                                                if (EinkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz = artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz);
                                                }
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Kommissionierung) {
                                                artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Rücknahme) {
                                                if (EinkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz = EinlagerungErzeugen
                                                                                       ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                                                                       : artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz);
                                                }
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Rücknahmeeinlagerung) {
                                                if (EinkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz = artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz);
                                                }
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Kundenbeistellung) {
                                                Lagerverwaltung.Ein_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Normal, KardexLagerplatz_in);
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Rücklieferung && BelegTypen.IstRückgabeauftrag(belegtypvorgänger)) {
                                                if (EinlagerungErzeugen && belegtypvorvorgänger == BelegTyp.Einlagerung)
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                else
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                // Consignment return deliveries based on a return
                                                // order are removed from the supplier consignment
                                                // store.
                                                Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (!lagerbewegung_Konsignationware && belegtyp == BelegTyp.Rücklieferung && BelegTypen.IstRückgabeauftrag(belegtypvorgänger)) {
                                                // Non-consignment return deliveries pick their
                                                // origin depending on put-away generation and on
                                                // which predecessors were put-away documents.
                                                if (EinlagerungErzeugen) {
                                                    if (belegtypvorvorgänger == BelegTyp.Einlagerung || belegtypvorvorvorgänger == BelegTyp.Einlagerung) {
                                                        // With chaotic storage and the order position
                                                        // targeting the chaotic store's default place, the
                                                        // origin becomes the zielLager field; otherwise the
                                                        // origin is left as it is.
                                                        artObjekt.UrsprungsLagerPlatz = WawiEinrichtung.ChaotischeLagerführung && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()
                                                                                            ? zielLager
                                                                                            : artObjekt.UrsprungsLagerPlatz;
                                                    }
                                                    else if (belegtypvorgänger == BelegTyp.Wareneingangsreklamation) {
                                                        // For a predecessor goods-receipt complaint the
                                                        // origin is forced to the goods-in default and
                                                        // marked to be used as the origin.
                                                        artObjekt.UrsprungslagerplatzVerwenden = true;
                                                        artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                    }
                                                }
                                                else {
                                                    // Without put-away generation, an empty origin falls
                                                    // back to the document default place.
                                                    artObjekt.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                                                }
                                                Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Rücklieferung && belegtypvorgänger == BelegTyp.Retourenkommissionierung &&
                                                     WawiEinrichtung.ChaotischeLagerführung && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()) {
                                                artObjekt.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                            else if (belegtyp == BelegTyp.Rücklieferung && belegtypvorgänger == BelegTyp.Retourenkommissionierung) {
                                                artObjekt.UrsprungsLagerPlatz = Vorgänger.ZielLager;
                                                Lagerverwaltung.Ein_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Normal, KardexLagerplatz_in);
                                            }
                                            else {
                                                Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                        }
                                        else if (belegtyp == BelegTyp.Rücknahme || belegtyp == BelegTyp.Kundenbeistellung) {
                                            // Here as well the check for a taking-back document
                                            // reads the order position's EinlagerungErzeugen.
                                            if (PositionsTyp == PositionsTyp.Artikel && belegtyp == BelegTyp.Rücknahme && bp.EinlagerungErzeugen) {
                                                artObjekt.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                            }
                                            // Consignment taking-back that does not follow a
                                            // customer invoice two steps back is transferred, with
                                            // Option.Normal, from the chosen origin to the
                                            // customer consignment store.
                                            if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Rücknahme && belegtypvorvorgänger != BelegTyp.Kundenrechnung) {
                                                if (EinkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = EinlagerungErzeugen
                                                                                       ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                                                                       : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz = EinlagerungErzeugen
                                                                                       ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                                                                       : artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz);
                                                }
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Normal, KardexLagerplatz_in);
                                            }
                                            else {
                                                Lagerverwaltung.Ein_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                            }
                                        }
                                        else if (belegtyp == BelegTyp.Einlagerung || belegtyp == BelegTyp.Rücknahmeeinlagerung || belegtyp == BelegTyp.Vormontage || belegtyp == BelegTyp.Umlagerung
                                                 || belegtyp == BelegTyp.Montage || belegtyp == BelegTyp.Retourenkommissionierung || belegtyp == BelegTyp.Kommissionierung) {
                                            if (PositionsTyp == PositionsTyp.Artikel) {
                                                // For article positions picking targets the
                                                // goods-out default, and put-away documents take the
                                                // goods-in default as origin; the consignment and
                                                // chaotic branches below may override these.
                                                if (belegtyp == BelegTyp.Kommissionierung || belegtyp == BelegTyp.Retourenkommissionierung) {
                                                    artObjekt.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                }
                                                else if (belegtyp == BelegTyp.Einlagerung || belegtyp == BelegTyp.Rücknahmeeinlagerung) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                }
                                            }
                                            // Picking of a sales-consignment object from an order
                                            // or taking-back goes from the supplier consignment
                                            // store, or from the object's origin chain, to the
                                            // goods-out store.
                                            if (belegtyp == BelegTyp.Kommissionierung && (belegtypvorgänger == BelegTyp.Auftrag || belegtypvorgänger == BelegTyp.Rücknahme) && artObjekt.VerkaufKonsignation) {
                                                if (EinkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz = EinlagerungErzeugen && belegtypvorgänger == BelegTyp.Rücknahme
                                                                                       ? LagerManager.GetWareneingangsLagerDefaultPlatz()
                                                                                       : artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz);
                                                }
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Rücknahmeeinlagerung && belegtypvorgänger == BelegTyp.Rücknahme) {
                                                artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                if (EinkaufKonsignation) {
                                                    artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.LagerPlatz ??= beleg.DefaultLagerplatz;
                                                }
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Kommissionierung && belegtypvorgänger == BelegTyp.Rücknahmeeinlagerung) {
                                                artObjekt.UrsprungsLagerPlatz = EinkaufKonsignation
                                                                                   ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                                                                   : artObjekt.UrsprungsLagerPlatz == null
                                                                                       ? beleg.DefaultLagerplatz
                                                                                       : artObjekt.UrsprungsLagerPlatz;
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                            }
                                            else if (belegtyp == BelegTyp.Retourenkommissionierung && BelegTypen.IstRückgabeauftrag(belegtypvorgänger)) {
                                                artObjekt.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
                                                if (EinlagerungErzeugen) {
                                                    if (lagerbewegung_Konsignationware) {
                                                        // With consignment, a put-away or consignment
                                                        // settlement two steps back means the goods sit in
                                                        // the supplier consignment store, otherwise in
                                                        // goods-in.
                                                        artObjekt.UrsprungsLagerPlatz = belegtypvorvorgänger == BelegTyp.Einlagerung || belegtypvorvorgänger == BelegTyp.Konsignationsabrechnung
                                                                                            ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                                                                            : LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                    }
                                                    else if (belegtypvorvorgänger == BelegTyp.Einlagerung) {
                                                        artObjekt.UrsprungsLagerPlatz = WawiEinrichtung.ChaotischeLagerführung && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()
                                                                                            ? zielLager
                                                                                            : artObjekt.UrsprungsLagerPlatz == null
                                                                                                ? beleg.DefaultLagerplatz
                                                                                                : artObjekt.UrsprungsLagerPlatz;
                                                    }
                                                    else if (belegtypvorgänger == BelegTyp.Wareneingangsreklamation) {
                                                        artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                    }
                                                }
                                                else if (lagerbewegung_Konsignationware) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                }
                                                else {
                                                    artObjekt.UrsprungsLagerPlatz ??= beleg.DefaultLagerplatz;
                                                }
                                            }
                                            else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Einlagerung && belegtypvorgänger == BelegTyp.Wareneingang) {
                                                artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                            }
                                            else if (belegtyp == BelegTyp.Einlagerung && belegtypvorgänger == BelegTyp.Wareneingang && WawiEinrichtung.ChaotischeLagerführung && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()) {
                                                artObjekt.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                                artObjekt.LagerPlatz = zielLager;
                                            }
                                            Lagerverwaltung.Um_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                        }
                                        else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Kundenrechnung && belegtypvorgänger == BelegTyp.Lieferschein) {
                                            artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                            Lagerverwaltung.Aus_lagern_AO(artObjekt, null, Bewegungsobjekt, gp, Option.Rückgängig, KardexLagerplatz_in);
                                        }
                                        else {
                                            // Consignment settlement after a goods receipt or
                                            // put-away books no stock here; it reverses the
                                            // consumption report instead.
                                            if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Konsignationsabrechnung
                                                && (belegtypvorgänger == BelegTyp.Wareneingang || belegtypvorgänger == BelegTyp.Einlagerung)) {
                                                // Only the first article object performs the
                                                // consumption reversal, because the counter is
                                                // incremented below; later objects skip to the next
                                                // iteration.
                                                if (IDListecounter > 0) { continue; }
                                                // The consumption list of the predecessor position
                                                // is created only once and reused afterwards.
                                                verbrauchsliste ??= new VerbrauchsobjektListe(user, Vorgänger.BelegID, vorgängerPositionID, true);
                                                // Serial objects that already have a consumption
                                                // list are left alone; the others get an empty one
                                                // filled through verbrauchteMengeFinden.
                                                foreach (IPositionsEinzelObjekt serial in EinzelObjekte) {
                                                    if (((FolgePositionsObjekt)serial).Verbrauchsliste == null) {
                                                        ((FolgePositionsObjekt)serial).Verbrauchsliste = new VerbrauchsobjektListe(user);
                                                        verbrauchsliste.verbrauchteMengeFinden(serial, ((FolgePositionsObjekt)serial).Verbrauchsliste);
                                                    }
                                                }
                                                verbrauchsliste.PositioneninVerbrauchsmeldungRückgängigÜberführen(this);
                                                IDListecounter++;
                                            }
                                            else {
                                                // Any other document type has no booking rule, so
                                                // lagerbuchung becomes false.
                                                lagerbuchung = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The planning block runs whenever the caller asks for it, even when
                        // Lagerbuchung was false.
                        if (Lagerplanung) {
                            // The planning type follows the order position: reserved if it
                            // reserves stock, otherwise allocated.
                            var ltyp = bp.PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt;
                            // Because && binds tighter than ||, a return order always passes.
                            // Other documents need a booking, or a taking-back after a delivery
                            // note or invoice. In addition the predecessor must not be a
                            // taking-back, unless it is consignment.
                            if ((lagerbuchung ||
                                 (BelegTypen.IstRücknahmeauftrag(beleg.BelegTyp) && (belegtypvorgänger == BelegTyp.Lieferschein || belegtypvorgänger == BelegTyp.Kundenrechnung))) &&
                                (!(belegtypvorgänger == BelegTyp.Rücknahme) || lagerbewegung_Konsignationware) || BelegTypen.IstRückgabeauftrag(beleg.BelegTyp)) {
                                // The branches below are tested in order and only the first match
                                // runs.
                                if (belegtyp == BelegTyp.Rücknahme) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        // Serial positions landing in goods-in with put-away
                                        // generation are redirected to the KBS default place; with
                                        // generation otherwise the target returns to the origin.
                                        if (Positionstyp == PositionsTyp.Seriennummer && (EinlagerungErzeugen || WawiEinrichtung.EinlagerungErzeugen)
                                            && artObjekt.LagerPlatz == LagerManager.GetWareneingangsLagerDefaultPlatz()) {
                                            artObjekt.LagerPlatz = LagerManager.GetKBSLagerDefaultPlatz();
                                        }
                                        else if (EinlagerungErzeugen) {
                                            artObjekt.LagerPlatz = artObjekt.UrsprungsLagerPlatz;
                                        }
                                        // lp keeps the original place while a consignment store is
                                        // substituted for the planning call, and the place is
                                        // restored afterwards so the object keeps it.
                                        LagerPlatz lp = null;
                                        if (lagerbewegung_Konsignationware && belegtypvorvorgänger != BelegTyp.Kundenrechnung) {
                                            lp = artObjekt.LagerPlatz;
                                            artObjekt.LagerPlatz = EinkaufKonsignation
                                                                       ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                                                       : artObjekt.LagerPlatz == null
                                                                           ? beleg.DefaultLagerplatz
                                                                           : artObjekt.LagerPlatz;
                                        }
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Rücknahme);
                                        if (lp != null) {
                                            artObjekt.LagerPlatz = lp;
                                        }
                                    }
                                }
                                else if (belegtyp == BelegTyp.Wareneingang) {
                                    // Only goods receipts whose predecessor is a main document,
                                    // and only an order among those, touch planning; other
                                    // predecessors leave it unchanged.
                                    if (BelegTypen.IsHauptbeleg(belegtypvorgänger)) {
                                        foreach (ArtikelObjekt artObjekt in IDListe) {
                                            if (belegtypvorgänger == BelegTyp.Bestellung) {
                                                // Consignment orders create an ordered entry at the
                                                // supplier consignment store only without put-away
                                                // generation.
                                                if (lagerbewegung_Konsignationware) {
                                                    if (!EinlagerungErzeugen) {
                                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Bestellt);
                                                    }
                                                }
                                                else {
                                                    // The sign picks the type: quantity 5 creates an
                                                    // ordered entry, quantity -2 an allocated one.
                                                    Lagerplanung_Erstellen_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (belegtyp == BelegTyp.Kundenbeistellung) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Bestellt);
                                    }
                                }
                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Rücknahme) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                        Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                    }
                                }
                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Kommissionierung && belegtypvorgänger == BelegTyp.Rücknahme) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                        Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Kommissionierung || (!BelegTypen.IstRüstbeleg(belegtypvorgänger) && belegtyp == BelegTyp.Lieferschein)) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        if (belegtypvorgänger != BelegTyp.Vormontage) {
                                            if (belegtyp != BelegTyp.Lieferschein || artObjekt.LagerplanungsObjekt == null || artObjekt.LagerplanungsObjekt.Positionstyp != PositionsTyp.Seriennummer) {
                                                // Sales-consignment picking from an order reverses
                                                // the entry at the goods-out store, then recreates
                                                // it at the supplier consignment store or the
                                                // object's origin.
                                                if (belegtyp == BelegTyp.Kommissionierung && belegtypvorgänger == BelegTyp.Auftrag && artObjekt.VerkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                                    Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                                    artObjekt.UrsprungsLagerPlatz = EinkaufKonsignation
                                                                                       ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                                                                       : artObjekt.UrsprungsLagerPlatz == null
                                                                                           ? beleg.DefaultLagerplatz
                                                                                           : artObjekt.UrsprungsLagerPlatz;
                                                    Lagerplanung_Erstellen_2T_rdy(artObjekt, ltyp);
                                                }
                                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Auftrag) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                    Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                                    Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Bestellt);
                                                    artObjekt.UrsprungsLagerPlatz = EinkaufKonsignation
                                                                                       ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager)
                                                                                       : artObjekt.UrsprungsLagerPlatz ?? artObjekt.Artikel?.BasisArtikel.DefaultLager ?? beleg.DefaultLagerplatz;
                                                    Lagerplanung_Erstellen_2T_rdy(artObjekt, ltyp);
                                                }
                                                else if (belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Rücknahmeeinlagerung && artObjekt.VerkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                                    Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                                }
                                                else if (belegtyp == BelegTyp.Kommissionierung && belegtypvorgänger == BelegTyp.Rücknahmeeinlagerung && artObjekt.VerkaufKonsignation) {
                                                    artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                                    Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                                }
                                                else if (belegtypvorgänger == BelegTyp.Auftrag) {
                                                    if (belegtyp == BelegTyp.Kommissionierung || belegtyp == BelegTyp.Lieferschein) {
                                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? ltyp : LagerplanungsTyp.Bestellt);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Lieferschein && belegtypvorgänger == BelegTyp.Kommissionierung) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Warenausgangslager);
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, ltyp);
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                        Lagerplanung_Rückgängig_2T_rdy(artObjekt, ltyp);
                                    }
                                }
                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Kundenrechnung && belegtypvorgänger == BelegTyp.Lieferschein) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, ltyp);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Montage || (!BelegTypen.IstRüstbeleg(belegtypvorgänger) && belegtyp == BelegTyp.Umlagerung)) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Verfügt);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Retourenkommissionierung || (!BelegTypen.IstRüstbeleg(belegtypvorgänger) && belegtyp == BelegTyp.Rücklieferung)) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        if (!lagerbewegung_Konsignationware && BelegTypen.IstRückgabeauftrag(belegtypvorgänger)
                                            && (belegtyp == BelegTyp.Rücklieferung || belegtyp == BelegTyp.Retourenkommissionierung)) {
                                            if (EinlagerungErzeugen && belegtypvorvorgänger != BelegTyp.Einlagerung && belegtypvorvorvorgänger != BelegTyp.Einlagerung && belegtypvorgänger == BelegTyp.Wareneingangsreklamation) {
                                                artObjekt.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                            }
                                            else {
                                                artObjekt.LagerPlatz ??= beleg.DefaultLagerplatz;
                                            }
                                            Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Rückgabe);
                                        }
                                        else if (lagerbewegung_Konsignationware && BelegTypen.IstRückgabeauftrag(belegtypvorgänger)) {
                                            if (belegtyp == BelegTyp.Rücklieferung || belegtyp == BelegTyp.Retourenkommissionierung) {
                                                artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Rückgabe);
                                            }
                                        }
                                    }
                                }
                                else if (lagerbewegung_Konsignationware && belegtyp == BelegTyp.Einlagerung && belegtypvorgänger == BelegTyp.Wareneingang) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        artObjekt.UrsprungsLagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, LagerplanungsTyp.Bestellt);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Bestellung) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Rückgängig_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Auftrag) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Rückgängig_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? ltyp : LagerplanungsTyp.Bestellt);
                                    }
                                }
                                else if (BelegTypen.IstRücknahmeauftrag(belegtyp)) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        if (lagerbewegung_Konsignationware && belegtypvorgänger != BelegTyp.Kundenrechnung) {
                                            Lagerplanung_Rückgängig_2T_rdy(artObjekt, LagerplanungsTyp.Rücknahme);
                                            // beleglöschen is true only around the single creation
                                            // call and is reset right after it.
                                            beleglöschen = true;
                                            artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                            Lagerplanung_Erstellen_2T_rdy(artObjekt, ltyp);
                                            beleglöschen = false;
                                        }
                                        else {
                                            Lagerplanung_Rückgängig_2T_rdy(artObjekt, LagerplanungsTyp.Rücknahme);
                                        }
                                    }
                                }
                                else if (BelegTypen.IstRückgabeauftrag(belegtyp)) {
                                    // Return orders are handled only without chaotic storage, or
                                    // when the order position has a target store.
                                    if (!WawiEinrichtung.ChaotischeLagerführung || BestellungsPosition.ZielLager != null) {
                                        foreach (ArtikelObjekt artObjekt in IDListe) {
                                            if (lagerbewegung_Konsignationware) {
                                                // For consignment only a settlement predecessor is
                                                // reversed, at the supplier consignment store.
                                                if (belegtypvorgänger == BelegTyp.Konsignationsabrechnung) {
                                                    artObjekt.LagerPlatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                                    Lagerplanung_Rückgängig_2T_rdy(artObjekt, LagerplanungsTyp.Rückgabe);
                                                }
                                            }
                                            else if (belegtypvorgänger == BelegTyp.Wareneingang) {
                                                // After a goods receipt the origin becomes goods-in
                                                // with put-away generation; otherwise the existing
                                                // origin, then the article default store, then the
                                                // document default place.
                                                artObjekt.UrsprungsLagerPlatz = EinlagerungErzeugen ? LagerManager.GetWareneingangsLagerDefaultPlatz() : artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel == null || artObjekt.Artikel.BasisArtikel.DefaultLager == null ? beleg.DefaultLagerplatz : artObjekt.Artikel.BasisArtikel.DefaultLager);
                                                Lagerplanung_Rückgängig_2T_rdy(artObjekt, LagerplanungsTyp.Rückgabe);
                                            }
                                            else if (belegtypvorgänger == BelegTyp.Einlagerung) {
                                                // After a put-away the target place takes the
                                                // origin, or the article default store, or the
                                                // document default place.
                                                artObjekt.LagerPlatz = artObjekt.UrsprungsLagerPlatz ?? (artObjekt.Artikel == null || artObjekt.Artikel.BasisArtikel.DefaultLager == null ? beleg.DefaultLagerplatz : artObjekt.Artikel.BasisArtikel.DefaultLager);
                                                Lagerplanung_Rückgängig_2T_rdy(artObjekt, LagerplanungsTyp.Rückgabe);
                                            }
                                        }
                                    }
                                }
                                else if (belegtyp == BelegTyp.Proformarechnung) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? ltyp : LagerplanungsTyp.Bestellt);
                                    }
                                }
                                else if (belegtyp == BelegTyp.Preisanfrage) {
                                    foreach (ArtikelObjekt artObjekt in IDListe) {
                                        Lagerplanung_Erstellen_2T_rdy(artObjekt, artObjekt.Menge >= Decimal.Zero ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
                                    }
                                }
                            }
                        }
                    }
                    // The booked mark is cleared inside the transaction, so it is only persisted
                    // together with the reversed bookings.
                    SetLagerBebucht_(false);
                    transaction.Commit();
                }
                return result;
            }
            catch (Exception ex) {
                // The error message is written to the trace, the transaction is rolled back if one
                // was opened, and the exception goes to the caller.
                Trace.WriteLine(ex.Message);
                if (transaction != null) {
                    transaction.Rollback();
                }
                throw ex;
            }
        }
    }
}
