/*
 * Creates purchasing documents for outsourced production steps and links them to production order
 * positions. PreisAnfrageAuslösen reads the price tiers of a technology position, sorts them by
 * supplier with RabattLieferantComparer and writes one request document per supplier, with request
 * positions and zero-priced supplied-item positions. BestellungAuslösenAusWawi converts the
 * quantities and price of a purchase suggestion, finds its production order position and passes
 * everything to the private BestellungAuslösen, which builds one order position plus its supplied
 * items. The public BestellungAuslösen overload calls that same core in its own-transaction mode.
 * WEZuordnen links an existing document position to a production order position, and
 * BeistellartikelObjekt2BasisArtikelPosition is the shared mapping used for every supplied-item
 * position.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Steuerschlüssel;
using PPS.Einrichtung;
using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Belege.Base;
using WaWi.Belege.Bedarfsliste;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
    /// <summary>
    /// Holds only static methods, so it keeps no state between calls; each method works on the
    /// connection of User.Current and opens and ends its own transaction there, except the WaWi
    /// path of the private BestellungAuslösen.
    /// </summary>
    public class FremdleistungController
    {
        /// <summary>
        /// Creates price requests from the price tiers of TechPos. When ISFertigungsauftrag is
        /// false, each tier becomes one position whose quantity is that tier's quantity, and the
        /// positions are grouped into one document per supplier. When it is true, each supplier
        /// gets one document with a single position whose quantity is the target quantity of the
        /// production order position. Any exception rolls back all documents created by the call
        /// and is rethrown to the caller.
        /// </summary>
        public static void PreisAnfrageAuslösen(TechnologiePosition TechPos, string Nummer, string Bezeichnung, string Bezeichnung2, string Bemerkung, string RTFKurztext, List<BeistellartikelObjekt> Beistellungen, bool ISFertigungsauftrag, bool NutTechnologieRabatte, ZephirBaseDialog Parent)
        {
            if (!ISFertigungsauftrag)
            {
                try
                {
                    // Checked before the transaction starts, so a call with neither an article
                    // number nor a description writes nothing.
                    if (Nummer == "" && Bezeichnung == "")
                        throw new ApplicationException(Sprachtools.Translate("Bitte die benötigten Fremdleistungsdaten übergeben."));


                    // Loads the tiers for the position; NutTechnologieRabatte is passed through
                    // unchanged and decides which tier set is returned.
                    var prc = RabattCollection.TechnologiePositionStaffelpreise(TechPos.PosID, NutTechnologieRabatte);

                    // With no tiers there is no supplier to ask, so the call stops here.
                    if (prc.Rabatte.Length == 0)
                        throw new ApplicationException(Sprachtools.Translate("Dem Artikel wurde kein Hauptlieferant hinterlegt. Somit kann auch keine Preisanfrage durchgeführt werden."));
                    // Every tier needs a supplier: the comparer used for sorting throws on a
                    // missing supplier, and the grouping below reads Lieferant.ID of each tier.
                    foreach (Rabatt r in prc.Rabatte)
                    {
                        if (r.Lieferant == null)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Eine Preisstaffel besitzt keinen Lieferanten. Somit kann keine Preisanfrage generiert werden."));
                        }
                    }

                    // Everything from here to the Commit belongs to one transaction; the catch
                    // block rolls it back, so a failure on a later supplier also discards the
                    // documents already saved for earlier suppliers.
                    User.Current.Datenbankverbindung.BeginTransaction();


                    Rabatt[] rabatte = prc.Rabatte;
                    // Sorting by supplier ID and then by quantity puts all tiers of one supplier
                    // next to each other, which the close-and-open step at the end of the loop
                    // relies on. Example: (L7,100), (L3,50), (L7,10) becomes (L3,50), (L7,10),
                    // (L7,100).
                    Array.Sort(rabatte, new RabattLieferantComparer());
                    // The first document goes to the supplier of the first sorted tier; later
                    // documents are opened inside the loop when the supplier changes.
                    BelegBase beleg = Belege.BelegErzeugen(BelegTyp.AnfrageOK);
                    beleg.Geschäftspartner = rabatte[0].Lieferant;
                    // The tier check above already rejects tiers without a supplier, so this only
                    // fires if the assignment itself yields no partner.
                    if (beleg.Geschäftspartner == null)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Es wurde kein Lieferant gefunden."));
                    }
                    // The contact person is preselected for the partner; it can be null, which is
                    // why the language lookups below test it before use.
                    beleg.Ansprechpartner = Belege.AnspVorauswahl(beleg.BelegTyp,
                                             beleg.Geschäftspartner,
                                             false);
                    // Counts the documents created, starting at 1 for the one opened above; it
                    // only chooses the wording of the closing message.
                    int Preisanfragen = 1;
                    // The standard purchase tax key is fetched once and passed through
                    // SteuerschlüsselTest for each position of the current document.
                    Steuerschlüssel schlüsselInland = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
                    for (int i = 0; i < rabatte.Length; i++)
                    {
                        Rabatt r = rabatte[i];

                        // Only fixed-price-from-quantity tiers are accepted; another type throws
                        // in the middle of the loop, and the rollback then discards all documents
                        // of this call.
                        if (r.RabattTyp != RabattTyp.FestpreisAbMenge)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Es kann nur für den Rabatttyp 'Festpreis ab' eine Fremdleistungspreisanfrage durchgeführt werden."));
                        }
                        // Starts as a free-text position: the article number "*" and an empty
                        // order number stay unless an article is found for Nummer below.
                        var bap = new BasisArtikelPosition(beleg, PositionsTyp.FremdleistungEk);
                        bap.EinheitUmrechnungsFaktor = 1;
                        bap.WaWiEinheit = r.Einheit;
                        bap.Bestellnummer = "";
                        bap.ArtikelNummer = "*";
                        bap.Bezeichnung1 = Bezeichnung;
                        bap.Bezeichnung2 = Bezeichnung2;
                        bap.Steuerschlüssel = bap.Beleg.SteuerschlüsselTest(schlüsselInland.ID);
                        // Each tier becomes its own position with the tier's quantity, so the
                        // supplier is asked for a price at every quantity step.
                        bap.Menge = r.Menge;
                        // An empty Nummer, or one for which Artikel.Load returns null, leaves the
                        // position as free text with the given descriptions.
                        if (Nummer != "")
                        {
                            bap.Artikel = Artikel.Load(Nummer);
                            if (bap.Artikel != null)
                            {
                                bap.ArtikelNummer = Nummer;
                                // Descriptions passed by the caller win; article values only fill
                                // descriptions that are empty strings.
                                if (bap.Bezeichnung1 == "") bap.Bezeichnung1 = bap.Artikel.Bezeichnung;
                                if (bap.Bezeichnung2 == "") bap.Bezeichnung2 = bap.Artikel.Beschreibung;
                                bap.Bestellnummer = bap.Artikel.Artikelnummer;
                                // The text language comes from the supplier's country and the
                                // contact's language ID and ISO code, with 0 or "" when no contact
                                // exists; the short text, long text and name variants below use
                                // this ID.
                                int SpracheID = Sprache.SpracheSuchen(bap.Beleg.Geschäftspartner == null ? 0 : bap.Beleg.Geschäftspartner.Anschrift.LandID,
                                                         bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.SprachID : 0,
                                                         bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                         null,
                                                         true);
                                // The RTF is reduced to plain text only to test it for emptiness,
                                // so an RTF holding nothing but formatting still falls back to the
                                // article's short description.
                                if (RTFKurztext.ConvertRtfToText() == "")
                                {
                                    bap.KurzText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.KurzBeschreibung,
                                                                        SpracheID,
                                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                }
                                else
                                {
                                    bap.KurzText = RTFKurztext;
                                }
                                bap.LangText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.LangBeschreibung,
                                                                    SpracheID,
                                                                    bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                    bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");

                                // A name variant is only set when the article has variants and the
                                // lookup returns a non-null text; otherwise the position keeps its
                                // current value.
                                if (bap.Artikel.ArtikelbezeichnungSprachvarianten != null)
                                {
                                    string a = Belege.SprachTextHolen(bap.Artikel.ArtikelbezeichnungSprachvarianten,
                                                                      SpracheID,
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    if (a != null)
                                    {
                                        bap.ArtikelbezeichnungSprachvariante = a;
                                    }
                                }
                                if (bap.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                                {
                                    string a = Belege.SprachTextHolen(bap.Artikel.Artikelbezeichnung2Sprachvarianten,
                                                                      SpracheID,
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    if (a != null)
                                    {
                                        bap.Artikelbezeichnung2Sprachvariante = a;
                                    }
                                }
                                // The drawing number is copied only when it is an empty string, so
                                // a null value is left as it is.
                                if (bap.Zeichnungsnummer != null && bap.Zeichnungsnummer == "")
                                {
                                    bap.Zeichnungsnummer = bap.Artikel.BasisArtikel.Zeichnungsnummer;
                                }
                                bap.Version = bap.Artikel.BasisArtikel.Version;
                            }
                        }
                        // The position must be in the document before numbering, because its
                        // number is its 1-based index in ArtikelPositionen; the third article
                        // position gets "3".
                        beleg.Positionen.Add(bap);

                        bap.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(bap)).ToString();
                        // Saving first gives the position its ID, which
                        // CreateFremdleistungPreisanfrage needs to link it to the technology
                        // position.
                        bap.Save();
                        FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(bap.ID, TechPos.ID);
                        // Every supplied item is repeated for each tier; raw parts become
                        // FremdleistungVk positions and all other item types FremdleistungEk
                        // positions.
                        if (Beistellungen != null)
                        {
                            foreach (BeistellartikelObjekt member in Beistellungen)
                            {
                                BasisArtikelPosition bap_Bei
                                    = new BasisArtikelPosition(beleg, member.Typ == BeistellartikelObjektTyp.Rohteil ? PositionsTyp.FremdleistungVk : PositionsTyp.FremdleistungEk);
                                bap_Bei.Save();
                                // Passes the tier quantity as the number of runs, so an item with
                                // quantity 2 that is not fixed gets 2 × 100 = 200 on a tier of
                                // 100.
                                bap_Bei = BeistellartikelObjekt2BasisArtikelPosition(bap_Bei, member, beleg, schlüsselInland, r.Menge);
                                // Stock planning is booked at once unless the setup defers it
                                // until the document is closed and this document is not yet
                                // closed.
                                if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || beleg.Abgeschlossen)
                                {
                                    bap_Bei.Lagerplanung_buchen(true);
                                }
                                Belege.SerialTest(bap_Bei);
                                beleg.SetModified();
                                bap_Bei.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(bap_Bei)).ToString();
                                bap_Bei.Save();
                            }
                        }
                        // Closes the current document at the last tier or when the next tier has
                        // another supplier; because of the sort this happens exactly once per
                        // supplier.
                        if (i + 1 == rabatte.Length || r.Lieferant.ID != rabatte[i + 1].Lieferant.ID)
                        {
                            // Belegzustand erzeugen und speichern
                            beleg.Save();
                            beleg.LeaveEditmode();
                            // A new document is opened only when another tier follows. Example:
                            // sorted suppliers L3, L7, L7 close the L3 document at the first tier
                            // and open the L7 one, close L7 at the last tier, and leave
                            // Preisanfragen at 2.
                            if (i + 1 != rabatte.Length
                                && r.Lieferant.ID != rabatte[i + 1].Lieferant.ID)
                            {
                                beleg = Belege.BelegErzeugen(BelegTyp.AnfrageOK);
                                beleg.Geschäftspartner = rabatte[i + 1].Lieferant;
                                beleg.Ansprechpartner = Belege.AnspVorauswahl(beleg.BelegTyp,
                                                         beleg.Geschäftspartner, false);
                                Preisanfragen++;
                            }
                        }
                    }
                    // MessageBox.Show blocks until the user closes the dialog, so the Commit below
                    // runs only after the message is confirmed.
                    if (Preisanfragen > 1)
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow,
                                       Sprachtools.Translate("Es wurden {0} Preisanfragen für die entsprechenden Lieferanten erzeugt.", Preisanfragen),
                                       Sprachtools.S_Information,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow,
                                       Sprachtools.Translate("Es wurde eine Preisanfrage für den entsprechenden Lieferanten erzeugt."),
                                       Sprachtools.S_Information,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                    }

                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // Rolls back every document and position of this call before the exception
                    // goes back to the caller.
                    User.Current.Datenbankverbindung.Rollback();
                    throw e;
                }
            }
            else
            {
                // Production order mode: one request per supplier, with the position's target
                // quantity instead of the tier quantities.
                try
                {
                    if (Nummer == "" && Bezeichnung == "")
                        throw new ApplicationException(Sprachtools.Translate("Bitte die benötigten Fremdleistungsdaten übergeben."));

                    // Same tier source and the same validation as in the other mode, only with
                    // different messages.
                    RabattCollection prc = RabattCollection.TechnologiePositionStaffelpreise(TechPos.PosID, NutTechnologieRabatte);

                    if (prc.Rabatte.Length == 0)
                        throw new ApplicationException(Sprachtools.Translate("Es liegt keine Preisstaffel vor. Somit kann auch keine Preisanfrage durchgeführt werden."));

                    foreach (Rabatt r in prc.Rabatte)
                    {
                        if (r.Lieferant == null)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Es wurden keine Lieferanten angelegt. Somit kann keine Preisanfrage generiert werden."));
                        }
                    }

                    // The transaction starts after validation and ends with the Commit or with the
                    // rollback in the catch block below.
                    User.Current.Datenbankverbindung.BeginTransaction();


                    Rabatt[] rabatte = prc.Rabatte;
                    // Sorted by supplier and then by ascending quantity, so the last tier of each
                    // supplier group is the one with the largest quantity.
                    Array.Sort(rabatte, new RabattLieferantComparer());

                    // Collects one tier per supplier, the last of its group. Example: (L3,50),
                    // (L7,10), (L7,100) gives [(L3,50), (L7,100)].
                    List<Rabatt> RabattTeiler = new List<Rabatt>();

                    for (int i = 0; i < rabatte.Length; i++)
                    {
                        if (i + 1 == rabatte.Length || rabatte[i].Lieferant.ID != rabatte[i + 1].Lieferant.ID)
                            RabattTeiler.Add(rabatte[i]);
                    }


                    Steuerschlüssel schlüsselInland = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);

                        // Stays 0 when no production order position has this technology position,
                        // so the request position then has quantity 0.
                        decimal MengevKomplett = 0;
                        // Reads the target quantity of the production order position that points
                        // at this technology position; only the first returned row is used.
                        using (IDataReaderEx reader250 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpSollMenge FROM Fertigungsauftragsposition WHERE techPosID = " + TechPos.ID, Array.Empty<Parameter>()))
                        {
                            if (reader250.Read())
                            {
                                MengevKomplett = reader250.GetDecimal("fpSollMenge");
                            }
                        }



                        
                        // Each selected tier supplies the supplier and unit for one document with
                        // one main position.
                        foreach (Rabatt r in RabattTeiler)
                    {
                        // Anfrage für die einzelnen Lieferanten erstellen
                        BelegBase beleg = Belege.BelegErzeugen(BelegTyp.AnfrageOK);
                        beleg.Geschäftspartner = r.Lieferant;
                        beleg.Ansprechpartner = Belege.AnspVorauswahl(beleg.BelegTyp,
                                                 beleg.Geschäftspartner, false);



                        // Built like the request position of the other mode, except that its
                        // quantity is the target quantity read above.
                        BasisArtikelPosition bap = new BasisArtikelPosition(beleg, PositionsTyp.FremdleistungEk);
                        bap.EinheitUmrechnungsFaktor = 1;
                        bap.WaWiEinheit = r.Einheit;
                        bap.Bestellnummer = "";
                        bap.ArtikelNummer = "*";
                        bap.Bezeichnung1 = Bezeichnung;
                        bap.Bezeichnung2 = Bezeichnung2;
                        bap.Steuerschlüssel = bap.Beleg.SteuerschlüsselTest(schlüsselInland.ID);
                        // Every supplier is asked for the same total quantity, whatever the
                        // quantities of its tiers.
                        bap.Menge = MengevKomplett;


                        // Same article fill-in as in the other mode: an empty or unknown Nummer
                        // keeps the free-text position with "*".
                        if (Nummer != "")
                        {
                            bap.Artikel = Artikel.Load(Nummer);
                            if (bap.Artikel != null)
                            {
                                bap.ArtikelNummer = Nummer;
                                if (bap.Bezeichnung1 == "") bap.Bezeichnung1 = bap.Artikel.Bezeichnung;
                                if (bap.Bezeichnung2 == "") bap.Bezeichnung2 = bap.Artikel.Beschreibung;
                                bap.Bestellnummer = bap.Artikel.Artikelnummer;
                                int SpracheID = Sprache.SpracheSuchen(bap.Beleg.Geschäftspartner == null ? 0 : bap.Beleg.Geschäftspartner.Anschrift.LandID,
                                                         bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.SprachID : 0,
                                                         bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                         null,
                                                         true);
                                // Plain-text test of the RTF short text; an effectively empty one
                                // is replaced by the article's short description in the found
                                // language.
                                if (RTFKurztext.ConvertRtfToText() == "")
                                {
                                    bap.KurzText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.KurzBeschreibung,
                                                                        SpracheID,
                                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                }
                                else
                                {
                                    bap.KurzText = RTFKurztext;
                                }

                                bap.LangText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.LangBeschreibung,
                                                                    SpracheID,
                                                                    bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                    bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");

                                // Drawing number taken from the article only when the position's
                                // value is an empty string.
                                if (bap.Zeichnungsnummer != null && bap.Zeichnungsnummer == "")
                                {
                                    bap.Zeichnungsnummer = bap.Artikel.BasisArtikel.Zeichnungsnummer;
                                }

                                if (bap.Artikel.ArtikelbezeichnungSprachvarianten != null)
                                {
                                    string a = Belege.SprachTextHolen(bap.Artikel.ArtikelbezeichnungSprachvarianten,
                                                                      SpracheID,
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    if (a != null)
                                    {
                                        bap.ArtikelbezeichnungSprachvariante = a;
                                    }
                                }
                                if (bap.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                                {
                                    string a = Belege.SprachTextHolen(bap.Artikel.Artikelbezeichnung2Sprachvarianten,
                                                                      SpracheID,
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    if (a != null)
                                    {
                                        bap.Artikelbezeichnung2Sprachvariante = a;
                                    }
                                }
                                bap.Version = bap.Artikel.BasisArtikel.Version;
                            }
                        }
                       // Added before numbering so the position's index in ArtikelPositionen gives
                       // its number.
                       beleg.Positionen.Add(bap);

                            bap.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(bap)).ToString();
                            bap.Save();
                            // Saving first gives the position the ID needed for the link to the
                            // technology position.
                            FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(bap.ID, TechPos.ID);
                            if (Beistellungen != null)
                            {
                                foreach (BeistellartikelObjekt member in Beistellungen)
                                {
                                    BasisArtikelPosition bap_Bei
                                        = new BasisArtikelPosition(beleg, member.Typ == BeistellartikelObjektTyp.Rohteil ? PositionsTyp.FremdleistungVk : PositionsTyp.FremdleistungEk);
                                    // The run count passed here is the selected tier's quantity,
                                    // not the target quantity used for the main position.
                                    bap_Bei = BeistellartikelObjekt2BasisArtikelPosition(bap_Bei, member, beleg, schlüsselInland, r.Menge);
                                    if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || beleg.Abgeschlossen)
                                    {
                                        bap_Bei.Lagerplanung_buchen(true);
                                    }
                                    Belege.SerialTest(bap_Bei);
                                    beleg.SetModified();
                                    // Added to the positions so the IndexOf below returns its
                                    // place in the document.
                                    beleg.Positionen.Add(bap_Bei);
                                    bap_Bei.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(bap_Bei)).ToString();
                                    bap_Bei.Save();
                                }
                            }
                            // Each supplier's document is saved and leaves edit mode inside the
                            // loop, but stays part of the open transaction until the Commit.
                            beleg.Save();
                            beleg.LeaveEditmode();
                    }
                    // One document exists per entry of RabattTeiler, so its count is the number of
                    // requests in the message.
                    if (RabattTeiler.Count > 1)
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow,
                                       Sprachtools.Translate("Es wurden {0} Preisanfragen für die entsprechenden Lieferanten erzeugt.", RabattTeiler.Count),
                                       Sprachtools.S_Information,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow,
                                       Sprachtools.Translate("Es wurde eine Preisanfrage für den entsprechenden Lieferanten erzeugt."),
                                       Sprachtools.S_Information,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                    }

                    // Commit runs only after the message box has been closed by the user.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // Rolls back the documents of all suppliers of this call and rethrows.
                    User.Current.Datenbankverbindung.Rollback();
                    throw e;
                }
            }
        }

        public static void PreisanfrageErstellen(TechnologiePosition TechPos, string Nummer, string Bezeichnung, string Bezeichnung2, string Bemerkung, string RTFKurztext, List<BeistellartikelObjekt> Beistellungen, ZephirBaseDialog Parent)
        {
            // Always throws this exception, whatever arguments are passed.
            throw new ApplicationException(Sprachtools.Translate("Es liegt keine Preisstaffel vor. Somit kann auch keine Preisanfrage durchgeführt werden."));
        }

        /// <summary>
        /// Builds the order note from the RTF template FLnotiz in the PPS setup by replacing
        /// placeholders with values of fap: [ZNr] the order's drawing number, [FANr] its full
        /// number, [FAP] the technology position number, [TNr] and [TBez] the technology, [AGNr]
        /// and [AGBez] the work step. Each value goes through ConvertTextToRtfNoMarkup before it is
        /// inserted into the RTF.
        /// </summary>
        public static string ArtikelBemerkungRtf(FertigungsauftragPosition fap)
        {
            string r = PPSEinrichtung.GetEinrichtung().FLnotiz;

            // The IndexOf test means a value is only read when its placeholder is present, so an
            // absent placeholder never touches that part of fap; Replace then substitutes every
            // occurrence.
            if (r.IndexOf("[ZNr]") > -1)
            {
                r = r.Replace("[ZNr]", fap.FEAuftrag.ZeichnungsNummer.ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[FANr]") > -1)
            {
                r = r.Replace("[FANr]", fap.FEAuftrag.VolleNummer.ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[FAP]") > -1)
            {
                r = r.Replace("[FAP]", fap.TechPosition.PositionsNummer.ToString().ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[TNr]") > -1)
            {
                r = r.Replace("[TNr]", fap.TechPosition.Technologie.Nummer.ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[TBez]") > -1)
            {
                r = r.Replace("[TBez]", fap.TechPosition.Technologie.Bezeichnung.ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[AGNr]") > -1)
            {
                r = r.Replace("[AGNr]", fap.TechPosition.Arbeitsgang.Nummer.ConvertTextToRtfNoMarkup());
            }
            if (r.IndexOf("[AGBez]") > -1)
            {
                r = r.Replace("[AGBez]", fap.TechPosition.Arbeitsgang.Bezeichnung.ConvertTextToRtfNoMarkup());
            }

            return r;
        }


        /// <summary>
        /// Creates an order position for the outsourced step of a purchase suggestion in the given
        /// order document. It returns "" on success; an error is caught and returned as text made
        /// of ev.Bez1, the production order number when already found, and the exception message,
        /// instead of being thrown.
        /// </summary>
        public static string BestellungAuslösenAusWawi(Einkaufsvorschlag ev, IBeleg bestellung)
        {
            // Filled with ", " and the order number once the order is loaded, so later error texts
            // name the order.
            string InfoWhichFAP = "";
            try
            {
                if (!ev.IsFremdleistung)
                {
                    throw new ApplicationException("Der Einkaufsvorschlag ist keine Fremdleistung".Translate());
                }

                object artikel = null;
                decimal mengeEK, mengePPS;
                decimal epk;
                // Three sources decide the quantities: a supplier catalog item, a stock article,
                // or free text; mengeEK feeds the position quantity and mengePPS the completion
                // test below.
                if (ev.LieferantenartikelID > 0)
                {
                    artikel = ev.Lieferantenartikel;
                    // Catalog items with a variant ID above 1 convert through their article's
                    // stock-to-PPS factor; others use the suggestion quantity unchanged.
                    if (ev.Lieferantenartikel.VariantenID > 1)
                    {
                        mengePPS = ev.MengeVK * ev.Lieferantenartikel.Artikel.BasisArtikel.FaktorLagerZuPPS;
                    }
                    else
                    {
                        mengePPS = ev.MengeVK;
                    }

                    // The quantity is divided by the catalog item's purchase-to-stock factor; 100
                    // with factor 10 gives 10. A factor of 0 throws a DivideByZeroException, which
                    // the catch turns into the returned text.
                    mengeEK = ev.MengeVK / ev.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;

                    // For catalog items the suggestion price is used without conversion.
                    epk = ev.EKP;

                }
                else if (ev.ArtikelID > 1)
                {
                    artikel = ev.Artikel;
                    mengePPS = ev.MengeVK * ev.Artikel.BasisArtikel.FaktorLagerZuPPS;
                    mengeEK = ev.MengeVK / ev.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    // The price is multiplied by the same factor the quantity is divided by, so
                    // quantity times price stays equal: 100 × 2 and 10 × 20 both give 200.
                    epk = ev.EKP * ev.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                }
                else
                {
                    // A string is neither a catalog item nor an article, so the core method builds
                    // a free-text FremdleistungEk position for it.
                    artikel = "";
                    mengePPS = ev.MengeVK;
                    mengeEK = ev.MengeVK;
                    epk = ev.EKP;
                }
                FertigungsauftragPosition fap = null;
                // Finds the production order that owns the suggestion's production order position;
                // the position itself is taken from the loaded order, not read separately.
                using (IDataReaderEx reader160 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT auftragID FROM fertigungsauftragsposition WHERE positionid=" + ev.FremdleistungFAPID, Array.Empty<Parameter>()))
                {
                    if (reader160.Read())
                    {
                        // The progress bar is closed here after loading and again in finally, so
                        // it also closes when an exception ends the method.
                        ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                        Fertigungsauftrag fa = new Fertigungsauftrag(reader160.GetInt32("auftragID"));
                        // Only the direct subpositions of the order's main position are searched
                        // for the matching ID.
                        foreach (FertigungsauftragPosition fap_ in fa.HauptPosition.UnterPositionen)
                        {
                            if (fap_.ID == ev.FremdleistungFAPID)
                            {
                                fap = fap_;
                                break;
                            }
                        }
                        if (fap == null)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Fremdleistung in {0} nicht gefunden", fa.VolleNummer));
                        }
                        InfoWhichFAP = ", " + fa.VolleNummer;
                        ProgressDialogAsync.DisposeProgressbar();
                    }
                }


                // Calls the private core in WaWi mode with no tier. The price is reduced by the
                // suggestion's discount percentage: 20 with 5 % gives 20 × 0.95 = 19. The step is
                // marked closed when the ordered quantity plus this one reaches the quantity of
                // the position: 50 ordered of 50 with 30 before and 20 now gives true.
                PPS.Fertigungsaufträge.Fremdleistung.FremdleistungController.BestellungAuslösen(null, epk * (1m - ev.Rabatt * 1e-2m), ev.Lieferfrist, fap, artikel, ArtikelBemerkungRtf(fap), Converter.ConvertTextToRtf(ev.Bemerkungen), ev.Bez2, mengeEK, mengePPS, bestellung, 0, true, (fap.MengeFF <= fap.BestellteMenge.Wert + mengePPS), false, ev);

                return "";
            }
            catch (Exception e)
            {
                return ev.Bez1 + InfoWhichFAP + ": " + e.Message;
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        /// <summary>
        /// PPS entry point: passes no document object and a price of 0, which makes the core own
        /// the transaction and take the price from the tier; a valid belegid adds the position to
        /// that document, otherwise a new order document is created.
        /// </summary>
        public static void BestellungAuslösen(IRabatt rabatt, ZephirDate lieferTermin, FertigungsauftragPosition fap, object artikel, string rtfNotiz, string rtfKt, string bez2, decimal mengeEK, decimal mengePPS, int belegid, bool bezeichnungAusPosition, bool abgeschloßen, Einkaufsvorschlag ev)
        {
            BestellungAuslösen(rabatt, 0, lieferTermin, fap, artikel, rtfNotiz, rtfKt, bez2, mengeEK, mengePPS, null, belegid, bezeichnungAusPosition, abgeschloßen, true, ev);
        }
        /// <summary>
        /// Core of both order paths. With AufrufAusPPS true it owns the transaction and edit mode,
        /// requires a fixed-price tier and prices the position from it; with AufrufAusPPS false it
        /// writes into the caller's document and prices from EKPProEKEinheitMW.
        /// </summary>
        private static void BestellungAuslösen(IRabatt Rabatt, decimal EKPProEKEinheitMW, ZephirDate LieferTermin, FertigungsauftragPosition FAP, object Artikel, string RTFNotiz, string RTFKt, string Bez2, decimal MengeEK,
                                               decimal MengePPS, IBeleg Beleg, int Belegid, bool BezeichnungAusPosition, bool Abgeschloßen, bool AufrufAusPPS, Einkaufsvorschlag EV)
        {
            try
            {
                // A new document is created only when neither a valid ID nor a document object is
                // passed.
                bool erzeugeBeleg = !(DatensatzToolkit.IsValidID(Belegid) || Beleg != null);
                // Without a document object there is no caller who manages the document, so this
                // call takes over the transaction, the tier checks and the final save.
                if (Beleg == null) AufrufAusPPS = true;
                // Catalog items become catalog positions; an article, a string or null all become
                // FremdleistungEk positions.
                PositionsTyp pt = (Artikel is Lieferantenkatalog ? PositionsTyp.Katalogartikel : PositionsTyp.FremdleistungEk);

                // The transaction starts before the tier checks, so their exceptions reach the
                // catch and roll it back.
                if (AufrufAusPPS) User.Current.Datenbankverbindung.BeginTransaction();
                // The tier checks run only in PPS mode; in WaWi mode Rabatt is null and the price
                // comes from EKPProEKEinheitMW.
                if (Rabatt == null && AufrufAusPPS)
                {
                    throw new ApplicationException("Keine gültige Rabattstaffel übergeben.".Translate());

                }
                if (AufrufAusPPS && Rabatt.Lieferant == null)
                {
                    throw new ApplicationException("Die Preisstaffel besitzt keinen Lieferanten".Translate());

                }
                if (AufrufAusPPS && Rabatt.RabattTyp != RabattTyp.FestpreisAbMenge)
                {            
                    throw new ApplicationException(Sprachtools.Translate("Es kann nur für den Rabatttyp 'Festpreis ab' eine Bestellung für eine Fremdleistung durchgeführt werden."));
                }



                // Reaching this branch means no document object was passed, which forces PPS mode,
                // so Rabatt has passed the checks above and can supply the supplier and offer
                // number.
                if (erzeugeBeleg)
                {
                    Beleg = Belege.BelegErzeugen(BelegTyp.BestellungEg);
                    Beleg.Geschäftspartner = Rabatt.Lieferant;
                    Beleg.Ansprechpartner = Belege.AnspVorauswahl(Beleg.BelegTyp, Beleg.Geschäftspartner, false);
                    Beleg.BelegNummer2 = Rabatt.AngebotNr;
                }
                else
                {
                    // A document passed by the caller is used as it is; only PPS mode asks for
                    // edit mode here.
                    if (Beleg == null) Beleg = BelegController.BelegLaden(Belegid);
                    if (AufrufAusPPS) Beleg.QueryEditmode();
                }


                Steuerschlüssel schlüsselInland = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
                // The position is saved once empty and again after all fields and its number are
                // set.
                BasisArtikelPosition bap = new BasisArtikelPosition(Beleg, pt);
                bap.Save();
                bap.ArtikelNummer = "*";
                bap.Bestellnummer = "";
                // Default names from the outsourced technology position and Bez2; the catalog and
                // article branches below may replace them.
                bap.Bezeichnung1 = FAP.TechPosition.FLTechPos.ArtikelBezeichnung;
                bap.Bezeichnung2 = Bez2;
                bap.KurzText = RTFKt;
                bap.FLNotiz = RTFNotiz;
                bap.EinheitUmrechnungsFaktor = 1;
                // Piece unit as the default; catalog and article positions overwrite it with their
                // own units.
                bap.WaWiEinheit = WaWiEinheit.StückEinheit;

                bap.Steuerschlüssel = bap.Steuerschlüssel = bap.Beleg.SteuerschlüsselTest(schlüsselInland.ID);

                bap.FälligkeitsDatum = LieferTermin;
                // The order's drawing number is copied only when the licence check
                // CheckExtendedFeature(5) passes.
                if (CallaTia.Lizenzen.CheckExtendedFeature(5))
                {
                    bap.Zeichnungsnummer = FAP.FEAuftrag.ZeichnungsNummer;
                }
                // Catalog position: number, unit, price quantity and names come from the catalog
                // item, the quantity from MengeEK.
                if (pt == PositionsTyp.Katalogartikel)
                {
                    bap.Lieferantenartikel = (Artikel as Lieferantenkatalog);
                    bap.ArtikelNummer = bap.Lieferantenartikel.Bestellnummer;
                    bap.Bestellnummer = bap.Lieferantenartikel.Bestellnummer;
                    // BezeichnungAusPosition true keeps the technology position's name and Bez2;
                    // false takes both names from the catalog item.
                    if (!BezeichnungAusPosition)
                    {
                        bap.Bezeichnung1 = bap.Lieferantenartikel.Bezeichnung1;
                        bap.Bezeichnung2 = bap.Lieferantenartikel.Bezeichnung2;
                    }
                    else
                    {
                        bap.Bezeichnung1 = FAP.TechPosition.FLTechPos.ArtikelBezeichnung;
                        bap.Bezeichnung2 = Bez2;
                    }
                    bap.MengeProPreis = bap.Lieferantenartikel.MengeProPreis;
                    bap.WaWiEinheit = bap.Lieferantenartikel.WaWiEinheit;
                    bap.Menge = MengeEK;

                    // The catalog's drawing number and version are used only when the position's
                    // value is an empty string and the catalog value is neither null nor empty.
                    if (bap.Zeichnungsnummer != null && bap.Zeichnungsnummer == "")
                    {
                        if (bap.Lieferantenartikel != null)
                        {
                            if (bap.Lieferantenartikel.Zeichnungsnummer != null && bap.Lieferantenartikel.Zeichnungsnummer != "")
                                bap.Zeichnungsnummer = bap.Lieferantenartikel.Zeichnungsnummer;
                        }
                    }
                    if (bap.Version != null && bap.Version == "")
                    {
                        if (bap.Lieferantenartikel != null)
                        {
                            if (bap.Lieferantenartikel.Version != null && bap.Lieferantenartikel.Version != "")
                                bap.Version = bap.Lieferantenartikel.Version;
                        }
                    }


                    // Texts in the document language are loaded only when the catalog item refers
                    // to an article; the short text then replaces RTFKt without an emptiness test.
                    if (bap.Lieferantenartikel.Artikel != null)
                    {
                        int SpracheID = Sprache.SpracheSuchen(Beleg.Geschäftspartner == null ? 0 : Beleg.Geschäftspartner.Anschrift.LandID,
                                                      bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.SprachID : 0,
                                                  bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                  null,
                                                  true);
                        bap.KurzText = Belege.SprachTextHolen(bap.Lieferantenartikel.Artikel.BasisArtikel.KurzBeschreibung,
                                                       SpracheID,
                                                       bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                       bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                        bap.LangText = Belege.SprachTextHolen(bap.Lieferantenartikel.Artikel.BasisArtikel.LangBeschreibung,
                                                              SpracheID,
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                        if (bap.Artikel.ArtikelbezeichnungSprachvarianten != null)
                        {
                            string a = Belege.SprachTextHolen(bap.Artikel.ArtikelbezeichnungSprachvarianten,
                                                              SpracheID,
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                            if (a != null)
                            {
                                bap.ArtikelbezeichnungSprachvariante = a;
                            }
                        }
                        if (bap.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                        {
                            string a = Belege.SprachTextHolen(bap.Artikel.Artikelbezeichnung2Sprachvarianten,
                                                              SpracheID,
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                              bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                            if (a != null)
                            {
                                bap.Artikelbezeichnung2Sprachvariante = a;
                            }
                        }
                    }
                }
                else if (Artikel is Artikel)
                {
                    bap.Artikel = Artikel as Artikel;
                    bap.ArtikelNummer = bap.Artikel.Artikelnummer;
                    if ((Artikel as Artikel).BasisArtikel != null)
                    {
                        // Copies the batch and serial number flags from the base article into the
                        // position.
                        bap.ChargenNrVerwOhneArtikelLaden = (Artikel as Artikel).BasisArtikel.ChargenNrVerw;
                        bap.SerienNrVerwOhneArtikelLaden = (Artikel as Artikel).BasisArtikel.SerienNrVerw;
                    }

                    // With BezeichnungAusPosition false the article names always replace the
                    // defaults; with true they only fill empty names.
                    if (bap.Bezeichnung1 == "" || !BezeichnungAusPosition) bap.Bezeichnung1 = bap.Artikel.Bezeichnung;
                    if (bap.Bezeichnung2 == "" || !BezeichnungAusPosition) bap.Bezeichnung2 = bap.Artikel.Beschreibung;
                    bap.Menge = MengeEK;
                    bap.Bestellnummer = bap.Artikel.Artikelnummer;
                    int SpracheID = Sprache.SpracheSuchen(bap.Beleg.Geschäftspartner == null ? 0 : bap.Beleg.Geschäftspartner.Anschrift.LandID,
                                                               bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.SprachID : 0,
                                                               bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                               null,
                                                               true);
                    // RTFKt is kept unless its plain text is empty, in which case the article's
                    // short description is used.
                    if (bap.KurzText.ConvertRtfToText() == "")
                    {
                        bap.KurzText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.KurzBeschreibung,
                                                            SpracheID,
                                                            bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                            bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                    }
                    bap.LangText = Belege.SprachTextHolen(bap.Artikel.BasisArtikel.LangBeschreibung,
                                                        SpracheID,
                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                        bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");


                    if (bap.Artikel.ArtikelbezeichnungSprachvarianten != null)
                    {
                        string a = Belege.SprachTextHolen(bap.Artikel.ArtikelbezeichnungSprachvarianten,
                                                          SpracheID,
                                                          bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                          bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                        if (a != null)
                        {
                            bap.ArtikelbezeichnungSprachvariante = a;
                        }
                    }
                    if (bap.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                    {
                        string a = Belege.SprachTextHolen(bap.Artikel.Artikelbezeichnung2Sprachvarianten,
                                                          SpracheID,
                                                          bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                          bap.Beleg.Ansprechpartner != null ? bap.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
                        if (a != null)
                        {
                            bap.Artikelbezeichnung2Sprachvariante = a;
                        }
                    }
                    if (bap.Zeichnungsnummer != null && bap.Zeichnungsnummer == "")
                    {
                        bap.Zeichnungsnummer = bap.Artikel.BasisArtikel.Zeichnungsnummer;
                    }

                    if (bap.Version != null && bap.Version == "")
                    {
                        bap.Version = bap.Artikel.BasisArtikel.Version;
                    }
                    // The unit becomes the base article's purchase unit, replacing the piece
                    // default.
                    bap.WaWiEinheit = bap.Artikel.BasisArtikel.EkEinheit;
                    // A target stock is set only for stock-managed articles that have none yet,
                    // using the article's TempDefaultLager.
                    if (bap.Artikel.BasisArtikel.Bestandführung && bap.ZielLager == null)
                    {
                        bap.ZielLager = bap.Artikel.TempDefaultLager;
                    }
                    // The cost account is always taken from the article; the collective accounts
                    // only when the FiBu parameter SKRKolumbienEingestellt is set.
                    bap.FiBuKonto = bap.Artikel.BasisArtikel.Kostenkonto;
                    if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
                    {
                        bap.SammelkontoEK = bap.Artikel.BasisArtikel.SammelkontoEK;
                        bap.SammelkontoVK = bap.Artikel.BasisArtikel.SammelkontoVK;
                    }
                }

                // PPS mode prices from the tier. Tier value × z × document rate ÷ currency rate:
                // value 12, z 1, document rate 1 and currency rate 1.2 give 10. The currency is
                // the client's own for catalog positions or a tier currency ID of 0, else the
                // tier's currency.
                if (AufrufAusPPS)
                {
                    WährungsModul.Währung w = Rabatt.WährungID == 0 || pt == PositionsTyp.Katalogartikel ?User.Current.Mandant.Währung : WährungsModul.Währung.GetByIDnullSafe(Rabatt.WährungID);
                    // z converts the tier price to the unit of the position and stays 1 when no
                    // case below applies.
                    decimal z = 1;
                    if (Rabatt.KatalogartikelID > 0)
                    {
                        if (Artikel is Artikel)
                        {
                            // Tier on a catalog item, position on an article: ratio of the two
                            // purchase-to-stock factors; article 10 and catalog 5 give z = 2.
                            z = ((Artikel)Artikel).BasisArtikel.FaktorEkZuLagerZurBerechnung / Rabatt.Katalogartikel.FaktorEkZuLagerZurBerechnung;
                        }
                        else if (!(Artikel is Lieferantenkatalog))
                        {
                            // Tier on a catalog item, free-text position: 1 ÷ the catalog factor,
                            // divided again by the stock-to-PPS factor when the catalog item has
                            // an article; 4 and 2 give 1/4/2 = 0.125.
                            z = 1.0m / Rabatt.Katalogartikel.FaktorEkZuLagerZurBerechnung;
                            if (Rabatt.Katalogartikel.Artikel != null)
                            {
                                z /= Rabatt.Katalogartikel.Artikel.BasisArtikel.FaktorLagerZuPPS;
                            }
                        }
                    }
                    else if (Rabatt.ArtikelID > 1 && !(Artikel is Artikel))
                    {
                        // Tier on an article, position not an article: 1 ÷ (purchase-to-stock
                        // factor × stock-to-PPS factor) of the tier's article.
                        z = 1.0m / (Rabatt.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * Rabatt.Artikel.BasisArtikel.FaktorLagerZuPPS);
                    }
                    else if (Rabatt.ArtikelID <= 1 && Artikel is Artikel)
                    {
                        // Tier without an article, position on an article: the product of the
                        // article's stock-to-PPS and purchase-to-stock factors.
                        z = ((Artikel)Artikel).BasisArtikel.FaktorLagerZuPPS * ((Artikel)Artikel).BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                    bap.EinzelPreis = Rabatt.Wert * z * bap.Beleg.Kurs / w.FremdwährungsKurs;
                    bap.MengeProPreis = Rabatt.MengeProPreis;
                }
                else
                {
                    // WaWi mode: the price per purchase unit is scaled to the price quantity; when
                    // both a catalog item and an article are set, the article branch runs last and
                    // its values win. Example: 19 per unit, price quantity 100, rate 1 gives 1900.
                    if (bap.Lieferantenartikel != null)
                    {
                        bap.EinzelPreis = EKPProEKEinheitMW * bap.Lieferantenartikel.MengeProPreis * bap.Beleg.Kurs;
                        bap.MengeProPreis = bap.Lieferantenartikel.MengeProPreis;
                    }
                    if (bap.Artikel != null)
                    {
                        bap.EinzelPreis = EKPProEKEinheitMW * bap.Artikel.BasisArtikel.EKMenge * bap.Beleg.Kurs;
                        bap.MengeProPreis = bap.Artikel.BasisArtikel.EKMenge;
                    }
                    else if (bap.Lieferantenartikel == null)
                    {
                        bap.EinzelPreis = EKPProEKEinheitMW * bap.Beleg.Kurs;
                        bap.MengeProPreis = 1;
                    }

                }

                // Set again after the branches so every position type ends with MengeEK as its
                // quantity.
                bap.Menge = MengeEK;
                // Stock planning is booked at once unless the setup defers it to document closing
                // and the document is still open.
                if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || Beleg.Abgeschlossen)
                {
                    bap.Lagerplanung_buchen(true);
                }

                Belege.SerialTest(bap);
                Beleg.SetModified();
                // A new document takes the delivery date; an existing one only moves to an earlier
                // date. Due date 10th and delivery 5th gives the 5th; delivery 20th leaves the
                // 10th.
                if (erzeugeBeleg || (!erzeugeBeleg && LieferTermin < Beleg.FälligkeitsDatum))
                {
                    Beleg.FälligkeitsDatum = LieferTermin;
                }
                Beleg.SetModified();
                // Number is the 1-based index of the position among the document's article
                // positions.
                bap.BelegPositionsNummer = (1 + Beleg.ArtikelPositionen.IndexOf(bap)).ToString();
                bap.Save();

                // Beistellungen
                // Wenn Lohnfertiger, dann Beistellungen eintragen
                if (FAP.TechPosition.Arbeitsgang.IsLohnbearbeitung)
                {
                    // Supplied items are added only for contract-work steps; their quantities
                    // scale with this position's quantity unless fixed.
                    foreach (BeistellartikelObjekt item in FAP.TechPosition.Arbeitsgang.Beistellungen)
                    {
                        BasisArtikelPosition bap_Bei
                            = new BasisArtikelPosition(Beleg, item.Typ == BeistellartikelObjektTyp.Rohteil ? PositionsTyp.FremdleistungVk : PositionsTyp.FremdleistungEk);
                        bap_Bei.Save();
                        bap_Bei = BeistellartikelObjekt2BasisArtikelPosition(bap_Bei, item, Beleg, schlüsselInland, bap.Menge);
                        if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || Beleg.Abgeschlossen)
                        {
                            bap_Bei.Lagerplanung_buchen(true);
                        }
                        Belege.SerialTest(bap_Bei);
                        Beleg.SetModified();
                        bap_Bei.BelegPositionsNummer = (1 + Beleg.ArtikelPositionen.IndexOf(bap_Bei)).ToString();
                        bap_Bei.Save();
                    }
                }
                Beleg.SetModified();
                // Only PPS mode saves the document; in WaWi mode saving is left to the caller.
                if (AufrufAusPPS) Beleg.Save();

                (new Fremdleistung(FAP, Beleg, bap, EV)).Save();
                // After the outsourcing record is saved, the production order position stores the
                // completion flag and is saved with its order ID in the same transaction.
                FAP.SetModified();
                FAP.FLAbgeschloßen = Abgeschloßen;
                FAP.Save(FAP.FEAuftrag.ID, true);
                // Commit only when this call opened the transaction; in WaWi mode the caller's
                // transaction decides.
                if (AufrufAusPPS) User.Current.Datenbankverbindung.Commit();
                return;
            }
            catch (Exception e)
            {
                // Rolls back only a transaction this call opened, then rethrows.
                if (AufrufAusPPS) User.Current.Datenbankverbindung.Rollback();
                throw e;
            }
            finally
            {
                // In PPS mode the documents leave edit mode on success and on failure; errors here
                // are swallowed so they do not replace the exception already being thrown.
                if (Beleg != null && AufrufAusPPS)
                {
                    try { Beleg.LeaveEditmode(); } catch { }
                    try { FAP.Fremdleistung.BestellBeleg.ForceLeaveEditmode_DIRTY_(); } catch { }
                }
            }
        }

        /// <summary>
        /// Fills a supplied-item position from its definition; an item article that is null or has
        /// ID 1 is treated as no article. The position always gets price 0 with price quantity 1,
        /// and free items get the article number "*".
        /// </summary>
        private static BasisArtikelPosition BeistellartikelObjekt2BasisArtikelPosition(BasisArtikelPosition bap, BeistellartikelObjekt obj, IBeleg beleg, Steuerschlüssel ss, decimal mengeAGdurchführungen)
        {
            bap.Artikel = (obj.Artikel == null || obj.Artikel.ID == 1) ? null : obj.Artikel;
            bap.ArtikelNummer2 = obj.Artikelnummer2;
            bap.Bezeichnung1 = obj.Bezeichnung;
            // The unit comes from the item's article whenever one is set, including one with ID 1,
            // otherwise the piece unit.
            bap.WaWiEinheit = obj.Artikel != null ? obj.Artikel.BasisArtikel.VkEinheit : WaWiEinheit.StückEinheit;
            bap.ZielLager = obj.Ziellagerplatz;
            // Fixed quantities are copied; others are per run: 3 per run over 40 runs gives 120.
            bap.Menge = obj.MengeFix ? obj.Menge : obj.Menge * mengeAGdurchführungen;
            // Only raw parts get a source stock location; other item types keep the position's
            // default.
            if (obj.Typ == BeistellartikelObjektTyp.Rohteil)
                bap.Ausgangslager = obj.Ausgangslagerplatz;
            bap.EinheitUmrechnungsFaktor = 1;
            bap.Steuerschlüssel = bap.Beleg.SteuerschlüsselTest(ss.ID);
            bap.EinzelPreis = 0.0m;
            bap.MengeProPreis = 1.0m;
            if (bap.Artikel != null)
            {
                bap.ArtikelNummer = bap.Artikel.Artikelnummer;
                bap.Bestellnummer = bap.Artikel.Artikelnummer;
                bap.Zeichnungsnummer = bap.Artikel.BasisArtikel.Zeichnungsnummer;
                bap.Version = bap.Artikel.BasisArtikel.Version;
            }
            else
            {
                bap.ArtikelNummer = "*";
            }

            return bap;
        }
        /// <summary>
        /// Links an existing position to a production order position in one transaction: creates
        /// and saves an outsourcing record, saves the document and stores the record's ID in the
        /// production order position. Returns true on success; on failure it rolls back, tries to
        /// leave edit mode and rethrows.
        /// </summary>
        public static bool WEZuordnen(IPosition pos, FertigungsauftragPosition fap, string rtfNotiz, decimal mengePPS)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                pos.Beleg.QueryEditmode();

                // The as casts give null when the position is not a BasisArtikelPosition, and that
                // null is passed to the record.
                BasisArtikelPosition bap = (pos as IArtikelPosition) as BasisArtikelPosition;

                Fremdleistung fl = new Fremdleistung(fap, pos.Beleg, bap, null);
                // Saved before use so fl.ID exists for the production order position.
                fl.Save();

                pos.Beleg.SetModified();
                pos.Beleg.Save();
                // The document leaves edit mode before the production order position is saved; the
                // commit below covers both saves.
                pos.Beleg.LeaveEditmode();

                fap.SetModified();
                fap.FremdleistungID = fl.ID;
                fap.Save(fap.FEAuftrag.ID, true);


                User.Current.Datenbankverbindung.Commit();

                return true;
            }
            catch (Exception e)
            {
                User.Current.Datenbankverbindung.Rollback();
                // Errors while leaving edit mode are ignored so the original exception is
                // rethrown.
                try { pos.Beleg.LeaveEditmode(); } catch { }
                throw e;
            }
        }

        /// <summary>
        /// Orders tiers by supplier ID and then by quantity, ascending; it throws when either tier
        /// has no supplier.
        /// </summary>
        private class RabattLieferantComparer : System.Collections.IComparer
        {
            public int Compare(object X, object Y)
            {
                // The as casts give null for objects that are not Rabatt, and reading Lieferant on
                // null then throws a NullReferenceException.
                Rabatt rX = X as Rabatt;
                Rabatt rY = Y as Rabatt;

                if (rX.Lieferant == null || rY.Lieferant == null)
                {
                    throw new ApplicationException("Einer Staffel wurde kein Lieferant hinterlegt.".Translate());
                }

                // Supplier ID decides first: suppliers 3 and 7 give -1 whatever their quantities
                // are.
                if (rX.Lieferant.ID < rY.Lieferant.ID)
                    return -1;
                if (rX.Lieferant.ID > rY.Lieferant.ID)
                    return 1;
                // Within one supplier, lower quantities come first; equal supplier and quantity
                // return 0.
                if (rX.Menge < rY.Menge)
                    return -1;
                if (rX.Menge > rY.Menge)
                    return 1;
                return 0;
            }
        }



    }
}
