/*
 * Builds the database parameter list for saving a document and fills a target document from a
 * source document when positions are carried over. GetParams reads the document's fields. It
 * recomputes the totals from the current article positions and pairs each value with its column
 * name. InitBelegÜberführung first checks the source against the target and throws
 * ZephirIllegalOperationException on the first rule that fails. It then copies partner, invoice
 * address, currency, cost objects, payment terms and tax keys, mostly only where the target is
 * still empty. The initialisiereBeleg flag is held true for that whole sequence. The remaining
 * methods are read-only checks: IstFolgeBelegVon (document type order), IstRetoureHauptbeleg
 * (return documents), IstStandardRechnung and KannBelegGelöschtWerden (deletion).
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Einkauf, Verkauf, versch. Lagerbelege
    /// </summary>
    public abstract partial class BelegBase : BelegExt, ILagerbewegung
    {
        /// <summary>
        /// Returns a new array on each call, so nothing is cached between saves. Indices 0 to 2 are
        /// read directly from stSchl, StSchlGesamtWert and StSchlSteuerBetrag. Each of these must
        /// therefore have at least three entries, or building the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        private Parameter[] GetParams()
        {
            // Totals are recomputed from ArtikelPositionen.Items on every call. This means the
            // saved net value, gross profit, tax amount and per-tax-key values always follow the
            // current positions and not any previously stored totals.
            BelegStatistik belegStatistik = GesamtWerteAktualisieren_BW(ArtikelPositionen.Items);
            // Nullable IDs and amounts pass through NullsafeInt, NullSafeID or NullSafeDecimal
            // before binding. Monetary totals, discount, surcharge and the pro forma amount are
            // rounded to 2 decimals, so 12.345 is stored as FMath.Round gives it at two places.
            // belegDatum fills both dateErstellung and dateAusgang, and Lieferantennummer is bound
            // under the name Kundennummer. gesamtGewicht is passed twice: once as WertParameter
            // fpGesamtgewicht and once as EinheitParameter fpGesamtgewichtWE. One column name
            // comes from table.AngebotAblehnungsgrundID instead of a literal.
            Parameter[] pa_positionen = {
                                      new Parameter("dateErstellung", belegDatum),
                                      new Parameter("BelegTyp",                    (int)BelegTypErmitteln()),
                                      new Parameter("eTypSchluessel",              (int)typSchlüssel),
                                      new Parameter("AnschriftID",                 anschrift),
                                      new Parameter("StandardlieferanschriftID",   defaultLieferanschriftID),
                                      new Parameter("BelegNummer",                 belegnummer),
                                      new Parameter("Belegnummer2",                belegnummer2),
                                      new Parameter("eBruttoNetto",                bruttoNetto),
                                      new Parameter("eZahlungsart",                zahlungsart),
                                      new Parameter("aFakturahinweis",             fakturahinweis),
                                      new Parameter("BearbeiterID",                DB_Connection.NullsafeInt(bearbeiterID)),
                                      new Parameter("BetreuerID",                  DB_Connection.NullsafeInt(betreuerID)),
                                      new Parameter("GeschaeftspartnerID",         Geschäftspartner),
                                      new Parameter("Kundennummer",                Lieferantennummer),
                                      new Parameter("dateLetzteAenderung",         Geändert),
                                      new Parameter("dateAusgang",                 belegDatum),
                                      new Parameter("dateFaellig",                 fälligkeitsDatum),
                                      new Parameter("dateFaellig2",                fälligkeitsDatum2),
                                      new Parameter("dateBestFaellig",             fälligkeitsDatumBestätigt),
                                      new Parameter("aNotizen",                    notizen),
                                      new Parameter("aLieferantenBez",             lieferantenBez),
                                      new Parameter("aLieferantenBez2",            lieferantenBez2),
                                      new Parameter("aLieferantenBez3",            lieferantenBez3),
                                      new Parameter("aLieferantenAnsp",            lieferantenAnsp),
                                      new Parameter("Version",                     version),
                                      new Parameter("Preisliste",                  preisliste),
                                      new Parameter("ZahlungsBedID",               Zahlungsbedingung),
                                      new Parameter("positionen",                  ArtikelPositionen.Count),
                                      new Parameter("fpGesamtWert",                FMath.Round(belegStatistik.NettoGesamtWert, 2)),
                                      new Parameter("fpRohgewinn",                 FMath.Round(belegStatistik.Rohgewinn, 2)),
                                      new Parameter("fpSteuerBetrag",              FMath.Round(belegStatistik.SteuerBetrag, 2)),
                                      new Parameter("fpRabatt",                    FMath.Round(belegRabatt, 2)),
                                      new Parameter("fpEnergieZuschlag",           FMath.Round(energiekostenZuschlag, 2)),
                                      new Parameter("fpProformarechnungsBetrag",   DbTools.NullSafeDecimal(FMath.Round(proformarechnungBetrag,2))),
                                      new Parameter("fpBezahlt",                   DbTools.NullSafeDecimal(bereitsBezahlt)),
                                      new Parameter("fpRueckgeld",                 DbTools.NullSafeDecimal(wechselgeld)),
                                      new Parameter("dateLetzteZahlung",           LetzteZahlung),
                                      new Parameter("bDatevAusgelagert",           DatevAusgelagert),
                                      new Parameter("eUBLXMLExportstatus",         Rechnungexportiert),
                                      new Parameter("bGebucht",                    abgeschlossen),
                                      new Parameter("bGeschuetzt",                 geschützt),
                                      new Parameter("bArchiv",                     archiv),
                                      new Parameter("bVerbucht",                   verbucht),
                                      new Parameter("bBestaetigt",                 bestätigt),
                                      new Parameter("bBezahlt",                    Bezahlt),
                                      new Parameter("dateAUbestAm",                AUbestätigtAm),
                                      new Parameter("StSchlID1",                   stSchl[0]),
                                      new Parameter("StSchlID2",                   stSchl[1]),
                                      new Parameter("StSchlID3",                   stSchl[2]),
                                      new Parameter("fpStSchlWert1",               belegStatistik.StSchlGesamtWert[0]),
                                      new Parameter("fpStSchlWert2",               belegStatistik.StSchlGesamtWert[1]),
                                      new Parameter("fpStSchlWert3",               belegStatistik.StSchlGesamtWert[2]),
                                      new Parameter("fpStSchlSteuerBetrag1",       belegStatistik.StSchlSteuerBetrag[0]),
                                      new Parameter("fpStSchlSteuerBetrag2",       belegStatistik.StSchlSteuerBetrag[1]),
                                      new Parameter("fpStSchlSteuerBetrag3",       belegStatistik.StSchlSteuerBetrag[2]),
                                      new Parameter("fpBetragQStGewinn",           DbTools.NullSafeDecimal(belegStatistik.QStGewinnSteuerBetrag)),
                                      new Parameter("fpBetragQStMwSt",             DbTools.NullSafeDecimal(belegStatistik.QStMwStSteuerBetrag)),
                                      new Parameter("fpBetragQStGwSt",             DbTools.NullSafeDecimal(belegStatistik.QStGwStSteuerBetrag)),
                                      new Parameter("OrtID",                       DB_Connection.NullsafeInt(ortID)),
                                      new Parameter("xDefaultArtikelDruckAnsicht", defaultArtikelDruckAnsicht),
                                      new Parameter("xDefaultArtikelDruckAnsichtVorbeleg", defaultArtikelDruckAnsichtVorbeleg),
                                      new Parameter("xBelegDruckeinstellungen", belegDruckeinstellungen),
                                      new Parameter("DefaultVertreterID1",         DefaultVertreter1),
                                      new Parameter("DefaultVertreterID2",         DefaultVertreter2),
                                      new Parameter("ProzentFuerVertreter2",       defaultVertreterAnteil2),
                                      new Parameter("DefaultLagerplatzID",         defaultLagerplatz),
                                      new Parameter("defaultKostenstelleID",       DB_Connection.NullsafeInt(kostenstelleID)),
                                      new Parameter("defaultKostentraegerID",      DB_Connection.NullsafeInt(kostenträgerID)),
                                      new Parameter("defaultKostenstelleID2",      DB_Connection.NullsafeInt(kostenstelleID2)),
                                      new Parameter("defaultKostentraegerID2",     DB_Connection.NullsafeInt(kostenträgerID2)),
                                      new Parameter("defaultKostenstelleID3",      DB_Connection.NullsafeInt(kostenstelleID3)),
                                      new Parameter("defaultKostentraegerID3",     DB_Connection.NullsafeInt(kostenträgerID3)),
                                      new Parameter("DefaultProjektID",            DefaultProjekt),
                                      new Parameter("eChargenVorgabe",             ChargenVorgabe),
                                      new Parameter("chargenAddon",                ChargenAddon),
                                      new Parameter("eSerialVorgabe",              SerialVorgabe),
                                      new Parameter("serialAddon",                 SerialAddon),
                                      new Parameter("bKomplettLieferung",          komplettLieferung),
                                      new Parameter("bKonsignation",               konsignation),
                                      new Parameter("bDirektLieferung",            direktLieferung),
                                      new Parameter("aObjektBez",                  objektBezeichnung),
                                      new Parameter("chance",                      chance),
                                      new Parameter("anspID",                      DB_Connection.NullsafeInt(anspID)),
                                      new Parameter("VertragID",                   DB_Connection.NullsafeInt(vertragid)),
                                      new Parameter("fpKurs",                      kurs),
                                      new Parameter("dateKursVom",                 kursDatum),
                                      new Parameter("waehrungID",                  Währung),
                                      new Parameter("bIsFremdwaehrung",            isFremdwährung),
                                      new Parameter("positionsnummernSchrittweite",   positionsnummernSchrittweite),
                                      new WertParameter("fpGesamtgewicht",            gesamtGewicht),
                                      new EinheitParameter("fpGesamtgewichtWE",       gesamtGewicht),
                                      new Parameter("bFix",                        IstFix),
                                      new Parameter(table.AngebotAblehnungsgrundID,   DB_Connection.NullsafeInt(angebotsstatusID)),
                                      new Parameter("FixeLieferanschriftID",          DbTools.NullSafeID(fixeLieferanschriftID)),
                                      new Parameter("RechnungGeschaeftspartnerID",    DbTools.NullSafeID(rechnunggeschäftspartnerID)),
                                      new Parameter("RechnungAnsprechID",             DbTools.NullSafeID(rechnungansprID)),
                                      new Parameter("aRechnungAnspBez",               rechnungAnspBez),
                                      new Parameter("aGaebFormat",                 gaebFormat)
                                  };
            // The caller receives the array in the order listed above.
            return pa_positionen;
        }



       
        /// <summary>
        /// Vorbelegung aus Quellbeleg
        /// </summary>
        public void InitBelegÜberführung(IBeleg QuellBeleg, BelegAdressKopf BelegAdressKopf, List<int> HauptBelegIDListe)
        {
            // Set before the try block, so every property assignment below runs while the flag is
            // true. The finally block clears it again whether the method returns normally or one
            // of the checks throws.
            initialisiereBeleg = true;
            try
            {
            // Copied before any validation, so the target keeps the source's cash-payment setting
            // even when a later check throws.
            Barzahlung = QuellBeleg.Barzahlung;
            // Evaluates the Geschäftspartner getter and discards the result; only its side
            // effects, if any, remain.
            var _ = this.Geschäftspartner;

            // The source document is verified before any of its values are read for the checks
            // below.
            QuellBeleg.BelegVerifizieren();

            // Warns only; the transfer continues afterwards. All four conditions must hold: the
            // source is a call-off type, FälligkeitsDatum2 is set, its date part lies before the
            // database server's date, and the source procedure is not closed. Example: if
            // FälligkeitsDatum2 is yesterday, Compare returns a negative value and the modal log
            // window opens.
            if (BelegTypen.IsAbrufbeleg(QuellBeleg.BelegTyp) && QuellBeleg.FälligkeitsDatum2 != null && DateTime.Compare(QuellBeleg.FälligkeitsDatum2.Date, dbConn.GetDate() ) < 0 && !QuellBeleg.VorgangAbgeschlossen)
            {
                using (EventLogWindow eWin = new EventLogWindow(Sprachtools.Translate("Ablaufdatum überschritten"), Sprachtools.Translate("Ablaufdatum")))
                    eWin.ShowDialog(ZephirBaseForm4.MainWindow);
            }

            // With the setting NurAbgeschlosseneBelegeÜberführbar on, an open source is refused
            // unless both target and source are main documents. This means an open main document
            // can still be carried into another main document.
            if (Wawieinrichtung.NurAbgeschlosseneBelegeÜberführbar && !QuellBeleg.Abgeschlossen)
            {
                if (!BelegTypen.IsHauptbeleg(belegTyp) || !BelegTypen.IsHauptbeleg(QuellBeleg.BelegTyp))
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig."));
            }
            // Rejects sources whose type does not appear among the allowed predecessor types of
            // this document (see IstFolgeBelegVon).
            if (!IstFolgeBelegVon(QuellBeleg))
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Positionen können nur von direkten Vorgängerbelegen gezogen werden."));

            // Prevents a document from being used as its own source.
            if (belegID == QuellBeleg.ID)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Quellbeleg und Zielbeleg dürfen nicht identisch sein."));


            // die folgenden Einstellungen den Zielbeleg anpassen
            WaWi.Geschäftspartner.Geschäftspartner aktGeschäftsPartner = BelegAdressKopf?.Geschäftspartner;


            // Takes the partner from the document behind the first article position's order
            // position. It stays null when the target has no positions or that position has no
            // BestellungsPosition; only BestellungsPosition is null-checked, not its Beleg.
            WaWi.Geschäftspartner.Geschäftspartner APGeschäftspartner = null;
            if (ArtikelPositionen.Count > 0)
                APGeschäftspartner = ArtikelPositionen[0].BestellungsPosition?.Beleg.Geschäftspartner;



            // Applies only to targets that are not main documents, and throws if either of two
            // cases holds. In the first, the existing positions give no partner, both documents
            // have a partner, and these differ. In the second, the partner from the existing
            // positions differs from the partner in the given address header.
            if (!BelegTypen.IsHauptbeleg(belegTyp) && APGeschäftspartner == null
                && Geschäftspartner != null && QuellBeleg.Geschäftspartner != null && !Geschäftspartner.Vergleich(QuellBeleg.Geschäftspartner)
                || !BelegTypen.IsHauptbeleg(belegTyp) && APGeschäftspartner != null && aktGeschäftsPartner != null && !APGeschäftspartner.Vergleich(aktGeschäftsPartner))
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Quellbeleg und Zielbeleg dürfen nicht verschiedene {0} haben.",
                                                                                Belege.GetGeschäftspartnerTyp(belegTyp).Plural));

            // Partner and contact are taken from the source only on the first transfer into an
            // empty target; later transfers keep them.
            if (ArtikelPositionen.Count == 0)
                Kunde_AP_ermitteln(QuellBeleg, BelegAdressKopf);



            // rgUnterscheiden decides whether the source's invoice partner is copied below.
            // rgAbweichend decides whether the user is told that the existing invoice address is
            // kept.
            bool rgUnterscheiden = false;
            int quellNr = QuellBeleg.RechnungGeschäftspartner != null ?
                QuellBeleg.RechnungGeschäftspartner.ID
                : -1;//leiten wir die rgadr vom hb ab, ändern wir im zN-beleg noch eine Position, wird die Rechnungsadresse immer wieder aktualisiert
            // The block below runs when source and target agree on being purchase documents, or
            // when they agree on being sales documents.
            bool rgAbweichend = false;
            if (BelegTypen.IsEinkaufbeleg(QuellBeleg.BelegTyp) == BelegTypen.IsEinkaufbeleg(belegTyp)
                || BelegTypen.IsVerkaufbeleg(QuellBeleg.BelegTyp) == BelegTypen.IsVerkaufbeleg(belegTyp))
            {
                // A change is detected in two cases. The first is a non-return target whose
                // invoice partner ID differs from quellNr. The second is an invoice target with a
                // non-invoice source whose invoice partner ID differs from the target's partner
                // ID. Nothing is set while quellNr is -1 or 0.
                if ((!BelegTypen.IsRetourebeleg(belegTyp) && quellNr != rechnunggeschäftspartnerID)
                    || (BelegTypen.IsRechnungsbeleg(belegTyp) && !BelegTypen.IsRechnungsbeleg(QuellBeleg.BelegTyp) && quellNr != geschäftspartnerID))
                    if (quellNr > 0)
                    {
                        // Example: source invoice partner 17 and target invoice partner 0 give
                        // rgUnterscheiden true and rgAbweichend false. Target invoice partner 12
                        // gives both flags true.
                        rgAbweichend = rechnunggeschäftspartnerID > 0 && quellNr > 0;
                        rgUnterscheiden = true;
                    }
            }
            // Only an empty target takes over invoice address, currency, rate and gross/net basis.
            // A non-empty target must instead match the source in the checks of the else branch.
            if (ArtikelPositionen.Count == 0)
            {
                // rgUnterscheiden is only true when quellNr > 0, and that requires the source to
                // have an invoice partner.
                if (rgUnterscheiden)//bei abw.Rechnungsadresse RGAdr von QBeleg in ZBeleg holen
                {
                    if (QuellBeleg.RechnungGeschäftspartner != null)
                    {
                        // Contact, contact description and partner of the invoice address are all
                        // taken from the source together.
                        RechnungAnsp = QuellBeleg.RechnungAnsp;
                        RechnungAnspBezeichnung = QuellBeleg.RechnungAnspBezeichnung;
                        RechnungGeschäftspartner = QuellBeleg.RechnungGeschäftspartner;
                    }
                    else if (Geschäftspartner != null && Geschäftspartner.ZahlungAn != null)
                    {
                        // Falls back to the partner's ZahlungAn as invoice recipient. The contact
                        // is chosen for the invoice type on the target's side: Eingangsrechnung
                        // for purchase documents and Rechnung otherwise.
                        RechnungGeschäftspartner = Geschäftspartner.ZahlungAn;
                        RechnungAnsp = AP_für_Belegtyp_ermitteln(BelegTypen.IsEinkaufbeleg(belegTyp) ? BelegTyp.Eingangsrechnung : BelegTyp.Rechnung, RechnungGeschäftspartner);
                        // The description uses the field rechnungansp and falls back to
                        // lieferantenAnsp when no contact was found.
                        RechnungAnspBezeichnung = rechnungansp != null ? rechnungansp.VollName : lieferantenAnsp;
                    }
                    else
                    {
                        // Last fallback: the document's own partner also becomes the invoice
                        // partner.
                        RechnungGeschäftspartner = Geschäftspartner;
                        RechnungAnsp = AP_für_Belegtyp_ermitteln(BelegTypen.IsEinkaufbeleg(belegTyp) ? BelegTyp.Eingangsrechnung : BelegTyp.Rechnung, RechnungGeschäftspartner);
                        RechnungAnspBezeichnung = rechnungansp != null ? rechnungansp.VollName : lieferantenAnsp;
                    }
                }

                // Rate, currency, rate date and gross/net basis are copied together, so the
                // target's amounts are based on the same currency setting as the source.
                Kurs = QuellBeleg.Kurs;
                Währung = QuellBeleg.Währung;
                KursDatum = QuellBeleg.KursDatum;
                BruttoNetto = QuellBeleg.BruttoNetto;
            }
            else
            {


                // When merging into a target that already has positions, the partner of those
                // positions must equal the header partner. Wochenendeinkauf and main-document
                // targets are exempt.
                if (belegTyp != BelegTyp.Wochenendeinkauf && !BelegTypen.IsHauptbeleg(belegTyp)
                    && aktGeschäftsPartner != null && APGeschäftspartner != null && !APGeschäftspartner.Vergleich(aktGeschäftsPartner))
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Alle zusammengeführten Belege müssen von ein und demselben {0} kommen.", GeschäftspartnerBez));

                // Same purchase/sales side: document discount, energy surcharge, gross/net basis
                // and currency must match the source exactly. The first mismatch throws, so
                // mixed-value documents never end up in one target.
                if (BelegTypen.IsEinkaufbeleg(QuellBeleg.BelegTyp) == BelegTypen.IsEinkaufbeleg(belegTyp))
                {
                    if (BelegRabatt != QuellBeleg.BelegRabatt)
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen keine Belege mit unterschiedlichen Belegrabatten in einen Beleg gezogen werden."));

                    if (EnergiekostenZuschlag != QuellBeleg.EnergiekostenZuschlag)
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen keine Belege mit unterschiedlichen Zuschlägen in einen Beleg gezogen werden."));

                    if (BruttoNetto != QuellBeleg.BruttoNetto)
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen keine Belege mit unterschiedlichem Bezug (Brutto/Netto) in einen Beleg gezogen werden."));

                    if (!Währung.Vergleich(QuellBeleg.Währung))
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen keine Belege mit unterschiedlicher Währung zusammengeführt werden."));

                }
            }
            // Only informs the user; the target's invoice address is not changed here.
            if (rgAbweichend)
            {
                // For invoice targets the shown address is built from the document's own
                // lieferantenBez fields and contact. For other targets it is built from the
                // invoice partner's company names and rechnungAnspBez.
                string rgAdr = BelegTypen.IsRechnungsbeleg(belegTyp) ? Anschrift.Formatierte_Komplettanschrift(lieferantenBez, lieferantenBez2, lieferantenBez3, lieferantenAnsp) : rechnunggeschäftspartner.Anschrift.Formatierte_Komplettanschrift(rechnunggeschäftspartner.FirmBez1, rechnunggeschäftspartner.FirmBez2, rechnunggeschäftspartner.FirmBez3, rechnungAnspBez);
                ZephirEvents.Notification(Sprachtools.Translate("Der Quellbeleg {0} hat eine abweichende Rechnungsadresse.\r\nFolgende Rechnungsadresse wird weiterhin verwendet:\r\n\r\n{1}",
                    QuellBeleg.VolleNummer, rgAdr));
            }

            // Written to the field, not a property, and copied on every transfer. The last source
            // carried over therefore decides the consignment flag.
            konsignation = QuellBeleg.Konsignation;

            // Proformarechnungen können nur von Belegen ohne Folgepositionen erstellt werden
            // (Folgepositionen sind nicht alle IArtikelPosition.InRechnung/InBestellung=0, also werden "typische" Folgepositionen ausgeschlossen
            if (BelegTypen.IsProformarechnung(belegTyp))
            {
                // Call-off and return positions are skipped. Any other position that is already
                // invoiced, has a called-off quantity or carries a sales or purchase consignment
                // flag aborts the pro forma invoice.
                foreach (IArtikelPosition aqp in QuellBeleg.ArtikelPositionen)
                {
                    if (aqp.PositionsTyp != PositionsTyp.AbrufartikelPosition
                        && aqp.PositionsTyp != PositionsTyp.RücknahmeartikelPosition)
                    {
                        if (aqp.InRechnung != 0 || aqp.AbgerufeneMenge != 0 || aqp.VerkaufKonsignation || aqp.EinkaufKonsignation)
                            throw new ZephirIllegalOperationException(Sprachtools.Translate("Proformarechnungen können nur von Belegen ohne Folgepositionen erstellt werden."));
                    }
                }
            }

            // Delivery and service notes check the customer's delivery block and then run the pro
            // forma query for the main documents.
            if (belegTyp == BelegTyp.Lieferschein || belegTyp == BelegTyp.Serviceschein)
            {
                //Abfrage, ob ein Liefersperre für den Kunde aktiv ist
                string temp = dbConn.gettext("SELECT bLiefersperre FROM kunden WHERE KundenID=?", new Parameter[1] {
                                                         new Parameter("KundenID", QuellBeleg.Geschäftspartner.ID) });
                // The flag is read as text and only the value "1" counts as blocked. A
                // cash-payment source is let through even when the block is set.
                if (!QuellBeleg.Barzahlung && temp == "1")
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Für diesen Kunden besteht zurzeit eine Liefersperre. Der Lieferschein kann nicht erstellt werden."));

                // Called only after the delivery-block check has passed.
                Belege.ProformaRechnungsAbfrage(belegTyp, HauptbelegeIDs, QuellBeleg);

            }
            else if (belegTyp == BelegTyp.Proformarechnung)
            {
                // Collects the position numbers of every blocking position so that the single
                // error message can list all of them.
                string AngBelegNr = "";
                bool HatProformarechnung = false;

                //Alle Positionen vom Quellbeleg prüfen
                foreach (IArtikelPosition qp in QuellBeleg.ArtikelPositionen)
                {
                    //Wenn die Position eine Vorgängerposition hat, wurde sie vom Abrufauftrag erzeugt
                    if (qp.VorgängerPosition != null)
                        //Hat der Abrufauftrag bereits eine Proformarechnung erzeugt (nach dem bezahlen wird die Proformarechnung zum Finalbeleg also Rechnung bzw.Kassenbeleg?)
                        if (dbConn.getScalar("SELECT bBezahlt FROM einkaufbeleg b,einkaufartikelpositionen p,bestellungartikelpositionen bap WHERE p.BelegID=b.BelegID and b.BelegTyp=? AND bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID AND bap.BestellungID=?", new Parameter[2] {
                                                         new Parameter("BelegTyp", BelegTyp.Proformarechnung),
                                                         new Parameter("BelegID", qp.VorgängerPosition.BelegID) })
                             != null)
                        {
                            // Example: blocking positions 10 and 30 produce "10, 30" in the
                            // message.
                            if (AngBelegNr != "")
                                AngBelegNr += ", ";
                            AngBelegNr += qp.BelegPositionsNummer;
                            // Any non-null query result counts, whatever its bBezahlt value,
                            // because the check only tests whether such a pro forma invoice row
                            // exists.
                            HatProformarechnung = true;
                        }
                }
                // Thrown once after all positions are checked, not at the first match.
                if (HatProformarechnung)
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Es existiert bereits eine Proformarechnung, die von einem oder mehreren "
                  + "Abrufaufträgen erzeugt wurden. Eine weitere Proformarechnung kann nicht erstellt werden. Wenn Sie für diesen Auftrag eine Proformarechnung "
                  + "erzeugen möchten, müssen Sie die Position(en) {0} in einen separaten Auftrag überführen.", AngBelegNr));
            }

            // die folgenden Einstellungen von QuellBeleg übernehmen
            //Übernahme nur, wenn der Beleg nicht selbst erfasst wird

            if (DefaultProjekt == null)
                DefaultProjekt = QuellBeleg.DefaultProjekt;

            // The source's description is copied only when the target's description is exactly the
            // empty string.
            if (ObjektBezeichnung == "")
                ObjektBezeichnung = QuellBeleg.ObjektBezeichnung;

            // Unlike the other defaults, the weight overwrites a weight already set on the target,
            // as long as the source's weight is present and non-zero.
            if (QuellBeleg.Gesamtgewicht != null && QuellBeleg.Gesamtgewicht.Wert != 0)
                Gesamtgewicht = QuellBeleg.Gesamtgewicht;

            // From here on, each default (editor, cost centres, cost objects, storage place) is
            // taken from the source only while the target's value is still null. This keeps values
            // entered on the target or brought in by an earlier source.
            if (Bearbeiter == null)
                Bearbeiter = QuellBeleg.Bearbeiter;

            // Cost centre and cost object pairs 1 to 3 are each filled independently, so a target
            // may mix its own values and the source's.
            if (DefaultKostenstelle == null)
                DefaultKostenstelle = QuellBeleg.DefaultKostenstelle;

            if (DefaultKostenträger == null)
                DefaultKostenträger = QuellBeleg.DefaultKostenträger;

            if (DefaultKostenstelle2 == null)
                DefaultKostenstelle2 = QuellBeleg.DefaultKostenstelle2;

            if (DefaultKostenträger2 == null)
                DefaultKostenträger2 = QuellBeleg.DefaultKostenträger2;

            if (DefaultKostenstelle3 == null)
                DefaultKostenstelle3 = QuellBeleg.DefaultKostenstelle3;

            if (DefaultKostenträger3 == null)
                DefaultKostenträger3 = QuellBeleg.DefaultKostenträger3;

            // The default storage place follows the same rule: it is filled only when unset.
            if (DefaultLagerplatz == null)
                DefaultLagerplatz = QuellBeleg.DefaultLagerplatz;

            //nur wenn kein Verkauf->Einkauf
            if (!BelegTypen.IsVerkaufbeleg(QuellBeleg.BelegTyp) || !BelegTypen.IsEinkaufbeleg(belegTyp))
            {
                // Skipped when a sales source is carried into a purchase target, so sales
                // representatives never pass into purchasing. A share of 0 counts as unset.
                if (DefaultVertreter1 == null)
                    DefaultVertreter1 = QuellBeleg.DefaultVertreter1;

                if (DefaultVertreter2 == null)
                    DefaultVertreter2 = QuellBeleg.DefaultVertreter2;

                if (DefaultVertreterAnteil2 == 0)
                    DefaultVertreterAnteil2 = QuellBeleg.DefaultVertreterAnteil2;
            }

            // Payment terms, payment method, discount and surcharge are copied only when the
            // target's Positionen is empty and both documents are on the same sales side.
            if (Positionen.Count == 0 && BelegTypen.IsVerkaufbeleg(QuellBeleg.BelegTyp) == BelegTypen.IsVerkaufbeleg(belegTyp))
            {
                // With ZahlungsBedingungAbgleich on and both documents of the same type, the
                // target keeps its own payment terms; in every other case the source's terms are
                // taken.
                if (!Wawieinrichtung.ZahlungsBedingungAbgleich || QuellBeleg.BelegTyp != BelegTyp)
                {
                    Zahlungsbedingung = QuellBeleg.Zahlungsbedingung;
                }
                Zahlungsart = QuellBeleg.Zahlungsart;
                BelegRabatt = QuellBeleg.BelegRabatt;
                EnergiekostenZuschlag = QuellBeleg.EnergiekostenZuschlag;
            }

            // Changes the source, not the target. A same-type transfer marks the source as
            // unconfirmed. A transfer to another type marks it confirmed, except when the source
            // is an Angebot or Angebot_VERTRIEB.
            if (belegTyp == QuellBeleg.BelegTyp)
                QuellBeleg.Bestätigt = false;
            else
                switch (QuellBeleg.BelegTyp)
                {
                    case BelegTyp.Angebot:
                    case BelegTyp.Angebot_VERTRIEB:
                        break;
                    default:
                        QuellBeleg.Bestätigt = true;
                        break;
                }

            //Steuerschlüssel ab VKBeleg nicht mehr von vorigen Bezeugen
            if (BelegTypen.IsVerkaufbeleg(QuellBeleg.BelegTyp) != BelegTypen.IsVerkaufbeleg(belegTyp))
            {
                // When the transfer crosses between sales and non-sales documents, all tax key
                // slots of an empty target are cleared so they are not inherited from the source.
                if (ArtikelPositionen.Count == 0)
                {
                    for (int i = 0; i < Steuerschlüssel.Length; i++)
                        Steuerschlüssel[i] = null;
                }
            }

            // Due dates are recalculated in every case except a NurFestpreis target filled from a
            // NurFestpreisAufBestellungo source.
            if (BelegTyp.NurFestpreis != BelegTyp || BelegTyp.NurFestpreisAufBestellungo != QuellBeleg.BelegTyp)
            {
                FälligkeitsDatumBerechnen();
            }
            }
            finally
            {
            // The flag is reset on normal completion and also when an exception is thrown above.
            initialisiereBeleg = false;
            }
        }

        /// <summary>
        /// Prüft, ob der Beleg im Vorgängerverhältnis zum groben Belegtyp in Beleg steht.
        /// </summary>
        public bool IstFolgeBelegVon(IBeleg Beleg)
        {
            // Same-type predecessors are allowed only for Lagerumbuchung and Umlagerung. Every
            // other case depends on membership in VorgängerBelegTypen().
            BelegTyp voBelegtyp = Beleg.BelegTyp;

            if (belegTyp == voBelegtyp && (voBelegtyp == BelegTyp.Lagerumbuchung || voBelegtyp == BelegTyp.Umlagerung))
                return true;

            // sonst weiter mit Vorgänger-Arrays
            return new ArrayList(VorgängerBelegTypen()).Contains(voBelegtyp);

        }

        /// <summary>
        /// Prüft, ob der Retourebeleg ein Retourehauptbeleg ist
        /// </summary>
        /// <returns>Ist der Beleg kein Retourebeleg, wird -1 zurückgegeben. Ist der Beleg ein Retourebeleg
        /// und hat keine Positionen im Einkauf, wird 1 zurückgegeben, sonst 0.</returns>
        public int IstRetoureHauptbeleg()
        {
            // Counts the purchase positions joined to this document's BelegID. Because the join is
            // an inner join, a return document without purchase positions gives 0 and therefore
            // returns 1.
            if (BelegTypen.IsRetourebeleg(belegTyp))
                if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg eb JOIN einkaufartikelpositionen eap ON eb.BelegID=eap.BelegID "
                    + "WHERE eb.BelegID=?", new Parameter[1] { new Parameter("BelegID", belegID) })) == 0)
                    return 1;
                else
                    return 0;
            else
                return -1;
        }

        public bool IstStandardRechnung()
        {
            // Both conditions must hold. A Rechnung or Eingangsrechnung with any key other than
            // TypSchlüssel.Normal returns false, and so does any other document type.
            return (TypSchlüssel == TypSchlüssel.Normal) && (BelegTyp == BelegTyp.Rechnung || BelegTyp == BelegTyp.Eingangsrechnung);
        }

        /// <summary>
        /// Prüft, ob der Beleg gelöscht werden kann. Das ist nur möglich, wenn keine seiner Positionen Folgepositionen hat.
        /// </summary>
        public bool KannBelegGelöschtWerden()
        {
            // Stops at the first position that has a follow-up position. A document without
            // article positions can always be deleted.
            foreach (IArtikelPosition bp in ArtikelPositionen)
                if (bp.HatFolgeposition)
                    return false;
            return true;
        }

        public void KomplettPrüfung()
        {
            // Passes this document to the overload that takes a document argument.
            KomplettPrüfung(this);
        }

    }
}
