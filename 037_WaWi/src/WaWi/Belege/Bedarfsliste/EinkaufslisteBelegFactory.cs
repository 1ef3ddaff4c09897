/*
 * Turns purchase suggestions (Einkaufsvorschlag) into positions of purchase documents, one
 * document per supplier ID. BelegErzeugen walks the supplier map. For each supplier it either
 * reuses an existing document of the requested type, picked in a dialog, or creates a new one. It
 * then shows invoicing notes and, inside one database transaction, routes each suggestion to the
 * first handler that accepts it: the external-service call, an order-call link, or
 * BasisArtikelPositionAusEinkaufsvorschlag. That helper builds, prices and saves one position and
 * marks the suggestion as converted. Both methods share the current user's database connection,
 * and the cache-event bracket opened at the start is closed on every normal exit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.ZephirEinrichtung;

using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Belege;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;

using FiBuModul.Steuerschlüssel;
using FiBuModul.Base;

using WaWi.Belege.WaWiEinrichtung;

namespace WaWi.Belege.Bedarfsliste
{
    /// <summary>
    /// Static-only helper; the private constructor below keeps it from being instantiated.
    /// </summary>
    public class EinkaufslisteBelegFactory
    {
        private EinkaufslisteBelegFactory()
        {
        }

        /// <summary>
        /// Builds, prices, appends and saves one position on Beleg from a suggestion. It returns
        /// null only when the supplier catalog is ambiguous and UnvollständigePositionenZulassen is
        /// false. BestellungZuordnen decides whether article data is taken over, possibly linked to
        /// a sales order position as predecessor, or whether tax key and number are set by hand.
        /// </summary>
        private static BasisArtikelPosition BasisArtikelPositionAusEinkaufsvorschlag(IBeleg Beleg, Einkaufsvorschlag Vorschlag,
            bool UnvollständigePositionenZulassen, bool BestellungZuordnen)
        {

            // A supplier article makes this a purchase-article position; without one it starts as
            // a sales-article position, which the catalog lookup further down may still change.
            PositionsTyp postyp = Vorschlag.Lieferantenartikel == null ? PositionsTyp.VerkaufsArtikel : PositionsTyp.EinkaufsArtikel;

            BasisArtikelPosition NeuePos = new BasisArtikelPosition(Beleg, postyp);

            // A free unit from the suggestion is only copied when there is no article ID, since
            // otherwise the unit comes from the article data.
            if (Vorschlag.ArtikelID == 0 && postyp == PositionsTyp.VerkaufsArtikel && Vorschlag.WaWiEinheit != null)
            {
                NeuePos.WaWiEinheit = Vorschlag.WaWiEinheit; ;

            }

            // The partner of the first linked order is kept as the assigned partner; with no
            // orders it stays unset.
            if (Vorschlag.Aufträge.Count > 0)
            {
                NeuePos.ZugeordneterGeschäftspartner = Vorschlag.Aufträge[0].Geschäftspartner;
            }

            if (Vorschlag.Artikel != null && BestellungZuordnen)
            {
                try
                {
                    ArtikelBestandsbedingung VorgängerPos = null;
                    // With exactly one order, it becomes the predecessor only if it carries a
                    // position ID; otherwise article data is copied without a predecessor.
                    if (Vorschlag.Aufträge.Count == 1)
                    {
                        VorgängerPos = Vorschlag.Aufträge[0];
                        if (VorgängerPos.BelegPosID != 0)
                        {

                            // The predecessor document is loaded through a weak controller so the
                            // position can be fetched by ID, and it is taken out of edit mode
                            // again after its data is copied.
                            IArtikelPosition vorgängerPos = BelegController.CreateBelegControllerWeak(false).Lade_Beleg(VorgängerPos.BelegID).ArtikelPositionen.GetByID(VorgängerPos.BelegPosID, true);

                            NeuePos.SetVorgängerPosition(vorgängerPos as BasisArtikelPosition);
                            Base.Belege.ArtikeldatenInPosÜbernehmen(NeuePos, Vorschlag.Artikel, false, vorgängerPos, true);

                            if (vorgängerPos.Beleg.Editiermodus)
                                vorgängerPos.Beleg.LeaveEditmode();
                        }
                        else
                        {
                            Base.Belege.ArtikeldatenInPosÜbernehmen(NeuePos, Vorschlag.Artikel, false, null, true);
                        }

                    }
                    else
                    {
                        // With several orders, an order whose quantity equals MengeVK is
                        // preferred. The largest smaller quantity is tracked in VorgängerPos; the
                        // first order with a position ID is used only if none was found.
                        bool keinVorgängerMitPasssenderMenge = true;
                        // Holds the largest order quantity below MengeVK seen so far. Example:
                        // MengeVK 10 and orders of 4, 7 and 12 give no exact match, so the order
                        // with 7 is chosen.
                        decimal VorganesMenge = 0;
                        foreach (ArtikelBestandsbedingung id in Vorschlag.Aufträge)
                        {
                            if (id.BelegPosID != 0)
                            {
                                if (id.Menge == Vorschlag.MengeVK)
                                {
                                    IArtikelPosition vorgängerPos = BelegController.CreateBelegControllerWeak(false).Lade_Beleg(id.BelegID).ArtikelPositionen.GetByID(id.BelegPosID, true);

                                    NeuePos.SetVorgängerPosition(vorgängerPos as BasisArtikelPosition);
                                    Base.Belege.ArtikeldatenInPosÜbernehmen(NeuePos, Vorschlag.Artikel, false, vorgängerPos, true);

                                    if (vorgängerPos.Beleg.Editiermodus)
                                        vorgängerPos.Beleg.LeaveEditmode();
                                    keinVorgängerMitPasssenderMenge = false;
                                    break;
                                }
                                else if (id.Menge < Vorschlag.MengeVK && id.Menge > VorganesMenge)
                                {
                                    VorgängerPos = id;
                                    VorganesMenge = id.Menge;
                                }
                            }
                        }

                        // Reached only when no order matched MengeVK exactly; if no smaller
                        // quantity was found either, the first order with a non-zero position ID
                        // is taken.
                        if (keinVorgängerMitPasssenderMenge)
                        {
                            // Nach nicht Null ID suchen
                            if (VorgängerPos == null)
                            foreach (ArtikelBestandsbedingung id in Vorschlag.Aufträge)
                            {
                                if (id.BelegPosID != 0)
                                {
                                    VorgängerPos = id;
                                    break;
                                }
                            }

                            // Without any usable predecessor, article data is still copied, just
                            // without a link.
                            if (VorgängerPos != null && VorgängerPos.BelegPosID != 0)
                            {

                                IArtikelPosition vorgängerPos = BelegController.CreateBelegControllerWeak(false).Lade_Beleg(VorgängerPos.BelegID).ArtikelPositionen.GetByID(VorgängerPos.BelegPosID, true);

                                NeuePos.SetVorgängerPosition(vorgängerPos as BasisArtikelPosition);
                                Base.Belege.ArtikeldatenInPosÜbernehmen(NeuePos, Vorschlag.Artikel, false, vorgängerPos, true);

                                if (vorgängerPos.Beleg.Editiermodus)
                                    vorgängerPos.Beleg.LeaveEditmode();
                            }
                            else { Base.Belege.ArtikeldatenInPosÜbernehmen(NeuePos, Vorschlag.Artikel, false, null, true); }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any failure while linking is only reported, and the position is built on
                    // from whatever was set up to this point.
                    ZephirEvents.Notification(ex);
                }
            }
            else
            {
                // Without article data, the document's first tax key is used. It falls back to the
                // user's standard purchase or sales key when that key is missing or has ID 0.
                Steuerschlüssel schlüssel = NeuePos.Beleg.Steuerschlüssel[0];
                if (BelegTypen.IsEinkaufbeleg(NeuePos.Beleg.BelegTyp))
                {
                    if (schlüssel == null || schlüssel.ID == 0)
                        schlüssel = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
                }
                else
                {
                    if (schlüssel == null || schlüssel.ID == 0)
                        schlüssel = Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
                }
                try
                {
                    // A null result raises an ApplicationException that the handler right below
                    // only reports, so the position continues without a tax key.
                    NeuePos.Steuerschlüssel = NeuePos.Beleg.SteuerschlüsselTest(schlüssel.ID);
                    if (NeuePos.Steuerschlüssel == null)
                    {
                        throw new ApplicationException(
                            Sprachtools.Translate(
                                "Der Steuerschlüssel darf nicht null sein"));
                    }
                }
                catch (ApplicationException aEx)
                {
                    ZephirEvents.Notification(aEx);
                }

                // The supplier's order number takes priority over the suggestion's own article
                // number.
                NeuePos.ArtikelNummer = (Vorschlag.Lieferantenartikel == null) ? Vorschlag.Artikelnummer : Vorschlag.Lieferantenartikel.Bestellnummer;
            }
            // The quantity that follows is MengeVK divided by the unit factor and rounded up to
            // MengenangabenNKS decimals; for example, 2.341 with two decimals becomes 2.35.
            NeuePos.Lieferantenartikel = Vorschlag.Lieferantenartikel;
            // Menge
            NeuePos.Menge =
                Math.Ceiling(PositionsToolkit.GetArtikelpositionMengeDividiert(NeuePos, Vorschlag.MengeVK, NeuePos.EinheitUmrechnungsFaktorZurBerechnung) * (decimal) Math.Pow(10, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS)) / (decimal) Math.Pow(10, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
            // EK Preis
            decimal _kurs;
            // The rate is the document rate, divided by the supplier currency's rate when there is
            // one. For example, 1.2 divided by 0.8 gives 1.5.
            if (Vorschlag.Lieferantenartikel == null || Vorschlag.Lieferantenartikel.Währung == null)
            {
                _kurs = NeuePos.Beleg.Kurs;
            }
            else
            {
                _kurs = NeuePos.Beleg.Kurs / Vorschlag.Lieferantenartikel.Währung.FremdwährungsKurs;
            }
            // Without article data, the unit price is EKP times unit factor, supplier price
            // quantity and rate, or just EKP times rate if there is no supplier article either.
            // With an article, the base article's EKMenge takes the place of the price quantity.
            if (Vorschlag.Artikel == null)
            {
                NeuePos.EinzelPreis = (Vorschlag.Lieferantenartikel != null)
                    ? Vorschlag.EKP * NeuePos.EinheitUmrechnungsFaktorZurBerechnung * Vorschlag.Lieferantenartikel.MengeProPreis * _kurs
                    : Vorschlag.EKP * _kurs;
            }
            else
            {
                NeuePos.EinzelPreis = Vorschlag.EKP * NeuePos.EinheitUmrechnungsFaktorZurBerechnung * Vorschlag.Artikel.BasisArtikel.EKMenge * _kurs;
            }

            // Sonstige Werte
            NeuePos.Rabatt = Vorschlag.Rabatt;
            // EKP is stored already converted with the same rate as the unit price.
            NeuePos.EKP = Vorschlag.EKP * _kurs;
            NeuePos.Bezeichnung1 = Vorschlag.Bez1;
            NeuePos.Bezeichnung2 = Vorschlag.Bez2;

            // Only for an article without supplier data is the catalog searched. No entry means a
            // notice and keeping the article ID, several entries mean a notice and the ambiguity
            // flag, and exactly one entry means it replaces type, price, quantity, discount and
            // texts.
            if (Vorschlag.Lieferantenartikel == null && Vorschlag.Artikel != null )
            {
                
                Lieferantenkatalog[] Katalogeinträge = Lieferantenkatalog.KatalogartikelLaden(
                    NeuePos.Beleg.Geschäftspartner.ID,
                    Vorschlag.ArtikelID,
                    "");
                bool nichtEindeutig = false;
                if (Katalogeinträge.Length == 0)
                {
                    ZephirEvents.Notification(
                        Sprachtools.Translate(
                            "Achtung für den Artikel \"{0}\" sind keine Lieferantenspezifischen Daten für Lieferant \"{1}\" hinterlegt.\r\nBitte legen Sie einen Katalogartikel an oder geben Sie die Werte manuell ein.", NeuePos.ArtikelNummer, NeuePos.Beleg.Geschäftspartner.FirmBez1));
                    NeuePos.ArtikelID = Vorschlag.ArtikelID;
                } else if (Katalogeinträge.Length != 1)
                {
                    ZephirEvents.Notification(
                        Sprachtools.Translate(
                            "Achtung für den Artikel \"{0}\" und den Lieferant \"{1}\" sind mehrere Katalogartikel hinterlegt.\r\nBitte wählen Sie manuell aus.", NeuePos.ArtikelNummer, NeuePos.Beleg.Geschäftspartner.FirmBez1));
                    nichtEindeutig = true;
                }
                else
                {
                    NeuePos.PositionsTyp = PositionsTyp.EinkaufsArtikel;
                    Lieferantenkatalog Katalog = Katalogeinträge[0];

                    NeuePos.Lieferantenartikel = Katalog;

                    // Neuen EKP berechnen
                    NeuePos.EinzelPreis = PositionsToolkit.GetEinkaufspreis(NeuePos, Vorschlag.MengeVK,
                        NeuePos.ZugeordneterGeschäftspartner, Preisbasis.Automatisch, ref Katalog);

                    // The catalog quantity is MengeVK divided by FaktorEkZuLagerZurBerechnung and
                    // rounded up, then raised to the minimum order quantity. Example: 10 with
                    // factor 3 and two decimals gives ceiling(333.33)/100 = 3.34, and a minimum of
                    // 5 turns that into 5.
                    decimal testNKS = (decimal)Math.Pow(10, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
                    NeuePos.Menge = Math.Ceiling(Vorschlag.MengeVK * testNKS / NeuePos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung) / testNKS;
                    if (NeuePos.Menge < Katalog.MinBestellmenge)
                        NeuePos.Menge = Katalog.MinBestellmenge;
                    // The unit is only switched to the catalog unit when the sales unit is the one
                    // selected.
                    if (NeuePos.bVerkaufseinheitAusgewählt)
                        NeuePos.WaWiEinheit = NeuePos.Lieferantenartikel.WaWiEinheit;
                    NeuePos.Rabatt = Katalog.Rabattgruppe;
                    NeuePos.Bezeichnung1 = Katalog.Bezeichnung1;
                    NeuePos.Bezeichnung2 = Katalog.Bezeichnung2;
                }

                // BelegErzeugen passes false here, so an ambiguous catalog means the suggestion
                // gets no position there.
                if (nichtEindeutig && !UnvollständigePositionenZulassen)
                    return null;
            }

            // Position einfügen
            decimal rabatt = (NeuePos.Artikel != null && !NeuePos.BasisArtikel.PositionsRabatt) ? 0m : NeuePos.Rabatt;

            // The price is computed for quantity 1 and factor 1. The discount is dropped when an
            // article's base article does not allow position discounts.
            NeuePos.VKpreis = Base.Belege.PositionsGesamtpreisBerechnen(NeuePos.EinzelPreis, 1m, 1m, rabatt, NeuePos.Beleg.NksPreise, NeuePos.bVerkaufseinheitAusgewählt);
            // Lieferfrist
            if (Vorschlag.Lieferfrist != null)
                NeuePos.MappedLieferfrist = Vorschlag.Lieferfrist;
            // Notizen?
            if (Vorschlag.Bemerkungen != "")
                NeuePos.Notizen = Vorschlag.Bemerkungen.Replace(Environment.NewLine, " ");
            if (Vorschlag.Lager != null)
                NeuePos.ZielLager = Vorschlag.Lager;

            // The position number is one more than the value Add returns, so a return value of 0
            // gives position 1.
            NeuePos.BelegPosition = 1 + Beleg.Positionen.Add(NeuePos);
            NeuePos.BelegPositionsNummer = Beleg.GetNewPosNumber(Beleg.Positionen.IndexOf(NeuePos));
            NeuePos.Save();

            // Stock planning is booked right away unless the setup delays it until the document is
            // closed.
            if (!WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss)
                NeuePos.Lagerplanung_buchen(true);

            // Follow-up article positions are inserted after the saved position.
            PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(null, NeuePos, true, false);
            // The suggestion is marked as converted for the type it went into and is no longer
            // permanent.
            Vorschlag.BestellungErstellt = (NeuePos.Beleg.BelegTyp == BelegTyp.Bestellung);
            Vorschlag.PreisanfrageErstellt = (NeuePos.Beleg.BelegTyp == BelegTyp.Preisanfrage);
            Vorschlag.Permanent = false;
            // Any document type other than order or price request ends in
            // InvalidOperationException; the check runs after the position has been saved and the
            // suggestion flags set.
            if (NeuePos.Beleg.BelegTyp != BelegTyp.Bestellung && NeuePos.Beleg.BelegTyp != BelegTyp.Preisanfrage)
                throw new InvalidOperationException();
            // External-service suggestions are not saved here.
            if (!Vorschlag.IsFremdleistung)
                Vorschlag.Save();
            return NeuePos;
        }

        /// <summary>
        /// Erzeugt Belegaus der übergebenen Auftragsliste (einsammeln + Dlg)
        /// </summary>
        /// <param name="Parent">Übergeordnetes Fenster</param>
        /// <param name="LieferantenZuordnung">Lieferant (ID) zu markiertenn Aufträgevn</param>
        /// <param name="BelegTyp">Belegtyp des Belegausgabes (kommt von der Belegfactory</param>
        public static void BelegErzeugen(
            Form Parent,
            Dictionary<int, List<Einkaufsvorschlag>> LieferantenZuordnung,
            BelegTyp BelegTyp,
            bool BestellungZuordnen)
        {
            // The confirmation prompt is only shown for more than one supplier; a single supplier
            // goes ahead directly.
            if (LieferantenZuordnung.Count == 1 || MessageBox.Show(Parent ?? ZephirBaseForm4.MainWindow, Sprachtools.Translate("Möchten Sie die ausgewählten Positionen in eine {0} überführen?", BelegTypenEnum.GetByID(BelegTyp).Bezeichnung), Sprachtools.Translate("{0} erzeugen", BelegTypenEnum.GetByID(BelegTyp).Bezeichnung), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                bool Rollback = false;
                // Every normal way out of this block closes this bracket, either at the end or in
                // the early return after a failed document selection.
                ZephirEvents.BeginCacheEvents();
                DB_Connection db = User.Current.Datenbankverbindung;
                // One strong controller serves all suppliers and is cleared before each one, so
                // documents from earlier suppliers do not carry over.
                var controller = BelegController.CreateBelegControllerStrong();
                foreach (int LFID in LieferantenZuordnung.Keys)
                {
                    // Reset for each supplier, because the finally block decides between commit
                    // and delete/rollback from it.
                    Rollback = false;
                    BelegBase NeuerBeleg = null;
                    controller.Clear();
                    Lieferant Lief = new Lieferant(LFID);
                    if (Lief != null)
                    {
                        // Builds the search for existing documents of this type for the supplier;
                        // the same text is handed to the selection dialog.
                        string strSuche = BelegSuche.BelegeLaden("*", null, Lief, null, 0, null, null, WaWiBereich.Einkauf, false, false, false, false, BelegeModul.Suchart.AlleFelder, BelegTyp, null, LEFsuchmodus.LEF, XMLsuchmodus.ALLE, false, false).Trim();
                        // The characters from index 7 up to the first " FROM " are replaced by
                        // COUNT(*). This turns the select list into a row count and relies on the
                        // query starting with a seven-character prefix such as "SELECT ".
                        string strBelegCount = strSuche.Remove(7, strSuche.IndexOf(" FROM ",
                                                StringComparison.InvariantCultureIgnoreCase) - 7).Insert(7, "COUNT(*)\n");
                        // The selection dialog is only offered when such documents exist. Yes
                        // reuses the chosen document, Cancel skips this supplier, and any other
                        // result creates a new document.
                        if (Convert.ToInt32(db.getScalar(strBelegCount)) > 0)
                        {
                            using (BestellungsListeDlg dlg = new BestellungsListeDlg(Lief, BelegTyp, strSuche))
                            {
                                DialogResult dr = dlg.ShowDialog(Parent ?? ZephirBaseForm4.MainWindow);
                                if (dr == DialogResult.Yes)
                                {
                                    try
                                    {
                                        NeuerBeleg = dlg.AusgewählterBeleg;
                                        // The chosen document is put into edit mode with a fresh
                                        // lock token, and its partner replaces the one loaded from
                                        // the ID.
                                        NeuerBeleg.QueryEditmode(true);

                                        Token neuesToken = new Token();

                                        NeuerBeleg.SetRowLockerToken(neuesToken);

                                        // neuen Lief. setzen (?)
                                        Lief = (Lieferant)NeuerBeleg.Geschäftspartner;
                                    }
                                    catch (Exception exc)
                                    {
                                        ZephirEvents.Notification(exc);
                                        ZephirEvents.EndCacheEvents(Parent);
                                        // This leaves the whole run before any transaction has
                                        // begun, so later suppliers are not processed.
                                        return;
                                    }
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    continue;
                                }
                            }
                        }

                        // Records whether the document is created here, so the finally block only
                        // deletes documents this method made.
                        bool neuerBelegErzeugt = NeuerBeleg == null;
                        if (NeuerBeleg == null)
                            NeuerBeleg = controller.Erzeuge_Beleg(
                                BelegTyp,
                                new Token(),
                                TypSchlüssel.NurStandardWert);

                        string FehlerProtokoll = "";

                        try
                        {
                            NeuerBeleg.Geschäftspartner = Lief;
                            
                            // The contact person is preselected for the document type and partner.
                            NeuerBeleg.Ansprechpartner = Base.Belege.AnspVorauswahl(NeuerBeleg.BelegTyp, NeuerBeleg.Geschäftspartner);

                            // The notes come from the partner's invoicing notes, the document's
                            // own hint and the parent-document hints, and are shown in one window
                            // before the transaction starts.
                            string belegtexte = "";
                            List<BelegeFakturahinweis> fakhinweise = new List<BelegeFakturahinweis>();

                            fakhinweise = BelegeFakturahinweis.GetElternBelegFakturahinweise(NeuerBeleg.ID);

                            if (NeuerBeleg.Geschäftspartner != null && NeuerBeleg.Geschäftspartner.FakturaNotizen != "")
                            {
                                belegtexte = belegtexte + NeuerBeleg.Geschäftspartner.Firmenname + ":\r\n" +
                                             NeuerBeleg.Geschäftspartner.FakturaNotizen + "\r\n\r\n";
                            }
                            if (NeuerBeleg.Fakturahinweis.Trim() != "")
                            {
                                belegtexte = belegtexte + BelegeToolkit.BelegTypKurzzeichen(NeuerBeleg.BelegTyp) + " " + NeuerBeleg.BelegNummer + ":\r\n" +
                                                NeuerBeleg.Fakturahinweis + "\r\n\r\n";
                            }

                            foreach (BelegeFakturahinweis fakhinweis in fakhinweise) {
                                belegtexte = belegtexte + fakhinweis.Bezeichnung + ":\r\n" + fakhinweis.FakturaHinweis + "\r\n\r\n";
                            }
                            
                            if (belegtexte.Trim() != "")
                            {
                                using (EventLogWindow dlg = new EventLogWindow(belegtexte, Sprachtools.Translate("Fakturahinweise")))
                                {
                                    dlg.ShowDialog(Parent ?? ZephirBaseForm4.MainWindow);
                                }
                            }

                            // The transaction covers only the position work below; it ends in the
                            // finally block with a commit or, after a rollback in a catch, without
                            // one.
                            db.BeginTransaction();


                            // Each suggestion goes to the first branch that accepts it: external
                            // service for orders, then an order-call link, then a normal position.
                            List<Einkaufsvorschlag> Liste = LieferantenZuordnung[LFID];
                            bool EineBestellpositionErzeugt = false;

                            foreach (Einkaufsvorschlag Einkaufsvorschlag in Liste)
                            {
                                if (Einkaufsvorschlag.IsFremdleistung && BelegTyp == BelegTyp.Bestellung)
                                {
                                    // Called by name in the PPS library; the returned string is an
                                    // error text, and empty means a position was created.
                                    string cpFehler = (string)ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.Fremdleistung.FremdleistungController", "BestellungAuslösenAusWawi", Einkaufsvorschlag, NeuerBeleg);
                                    EineBestellpositionErzeugt = EineBestellpositionErzeugt || cpFehler == "";
                                    if (cpFehler != "")
                                    {
                                        FehlerProtokoll += cpFehler + "\r\n";
                                    }
                                }
                                else if (Einkaufsvorschlag.Artikel != null && Belegüberführung.AbrufVerknüpfen(Parent, NeuerBeleg, LFID, Einkaufsvorschlag.Artikel.ID, Einkaufsvorschlag.Artikel.Artikelnummer, Einkaufsvorschlag.MengeVK, controller, Einkaufsvorschlag.postyp))
                                {
                                    EineBestellpositionErzeugt = true;
                                }                                
                                else if (BasisArtikelPositionAusEinkaufsvorschlag(NeuerBeleg, Einkaufsvorschlag, false, BestellungZuordnen) != null)
                                {
                                    EineBestellpositionErzeugt = true;
                                }
                            }

                            // Neuen Beleg ggfls. löschen wenn kein Vorschlag erzeugt wurde
                            if (NeuerBeleg.Positionen.Count == 0)
                            {
                                // Beleg löschen!
                                NeuerBeleg.Delete();
                            }

                            // The document is saved and opened for editing only if some suggestion
                            // produced a position. Otherwise only its edit mode is left.
                            if (EineBestellpositionErzeugt)
                            {
                                NeuerBeleg.Save();

                                MdiHelper.AddChild(
                                    new EinkaufsBelegEditFormular(
                                        NeuerBeleg,
                                        null,
                                        NeuerBeleg.RowLockerToken != null),
                                    Parent);
                            }
                            else
                            {
                                NeuerBeleg.LeaveEditmode();
                            }
                        }
                        catch (ApplicationException aEx)
                        {
                            // Application errors are rolled back and reported, and processing goes
                            // on with the next supplier.
                            Rollback = true;
                            db.Rollback();
                            ZephirEvents.Notification(aEx);
                        }
                        catch (Exception)
                        {
                                // Any other error is rolled back and rethrown after the finally
                                // block has run, ending the whole loop.
                                Rollback = true;
                                db.Rollback();
                                throw;
                        }
                        finally
                        {
                            // Collected external-service errors are shown before the commit or
                            // cleanup below.
                            if (FehlerProtokoll != "")
                            {
                                using (EventLogWindow dlg = new EventLogWindow(FehlerProtokoll, Sprachtools.Translate("Aufgetretene Fehler")))
                                {
                                    dlg.ShowDialog(Parent ?? ZephirBaseForm4.MainWindow);
                                }
                            }

                            // The commit happens in finally, so it also follows a normal pass
                            // without positions. After a rollback the edit mode is left, and a
                            // document made here is deleted again, so no empty one stays.
                            if (Rollback)
                            {
                                if (neuerBelegErzeugt)
                                    NeuerBeleg.Delete();
                                NeuerBeleg.LeaveEditmode();
                            }
                            else
                                db.Commit();
                        }
                    }
                    else
                    {
                        // Reached only when the supplier object for the ID is null.
                        ZephirEvents.Notification(Sprachtools.Translate("Der angegebene Lieferant existiert nicht. Der Beleg konnte nicht angelegt werden."));
                    }
                }
                ZephirEvents.EndCacheEvents(Parent);
            }
        }
    }
}
