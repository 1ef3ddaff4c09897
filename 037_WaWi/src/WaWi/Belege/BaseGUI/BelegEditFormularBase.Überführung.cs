/*
 * Turns the document shown in this edit form into a document of a follow-up type, and expands
 * bills of materials into document positions. Überführung saves the current document and has
 * Belegüberführung build the new one with article data caching switched on. It then hands this
 * form's document controller and row lock token to a new purchase or sales edit form, closes this
 * form and shows the new one. StücklisteInBelegAufteilen walks a bill element by element, each in
 * its own transaction, recursing into nested bills and inserting positions for articles, supplier
 * articles and text lines. ÜberführungsMenuAnpassen decides which target types the conversion menu
 * offers, and ÜberführungsProlog passes the token and the locked main document IDs to a documents
 * list form before a takeover.
 */
namespace WaWi.Belege.BaseGUI {
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using WindowsControlLibrary;
    using FiBuModul.FiBuEinrichtung;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using WaWi.Artikel.Lieferantenkatalog;
    using WaWi.Belege.Base;
    using WaWi.Belege.Einkauf;
    using WaWi.Belege.Interfaces;
    using WaWi.Belege.Serials;
    using WaWi.Belege.Verkauf;
    using WaWi.Belege.WaWiEinrichtung;
    using WaWi.Stückliste;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular {
        /// <summary>
        /// Expands the bill Stückliste into positions of this.beleg, with each element's quantity
        /// multiplied by Menge, and returns this.einfügeIndex. Pos is the position that stands for
        /// the bill. Its due dates, delivery address, project, collective accounts and life-cycle
        /// flag are copied onto each position generated for an article or supplier-article element.
        /// </summary>
        private int StücklisteInBelegAufteilen(IArtikelPosition Pos, Stückliste Stückliste, decimal Menge, int EinfügeIndex)
        {
            // Starts as DummyTransaction.Instance, so the variable already holds an object before
            // the first BeginTransaction.
            IDbTransaction dummyTransaction = DummyTransaction.Instance;
            IArtikelPosition pos = null;
            foreach (StücklistenPosition position2 in Stückliste)
            {
                pos = null;
                bool shouldRefresh = false;
                try
                {
                    // Each element gets its own transaction. It is committed after the element's
                    // position is inserted, and a failure rolls back only that element.
                    dummyTransaction = base.dbConn.BeginTransaction();
                    if (position2.Art == PositionsTyp.Stückliste)
                    {
                        Stückliste da_sl = new Stückliste(User.Current.Datenbankverbindung, position2.ArtikelID);
                        BasisArtikelPosition pos_da_sl = new BasisArtikelPosition(this.beleg, da_sl);
                        // A nested bill is loaded from the database and expanded recursively with
                        // the product of both quantities. For example, outer Menge 2 and element
                        // quantity 3 give a factor of 6 for the inner elements. The index the
                        // inner call returns becomes the insert index for the elements that
                        // follow.
                        this.EinfügeindexSetzen(this.StücklisteInBelegAufteilen(pos_da_sl, da_sl, Menge * position2.Menge, this.einfügeIndex));
                    }
                    else if ((position2.Art == PositionsTyp.Artikel) || ((position2.Art == PositionsTyp.KanbanBSArtikel) || (position2.Art == PositionsTyp.KanbanLSArtikel)))
                    {
                        Artikel artikel = null;
                        // Kanban elements keep artikel null here; their master data is loaded
                        // further down, once the ArtikelID check passes.
                        pos = new BasisArtikelPosition(this.beleg, position2.Art);
                        if (position2.Art == PositionsTyp.KanbanBSArtikel)
                        {
                            // Kanban BS: the goods leave the KBS default place and go to the
                            // element's own place, or to the standard storage when the element has
                            // no valid place ID.
                            pos.Ausgangslager = LagerManager.GetKBSLagerDefaultPlatz();
                            pos.ZielLager = DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : LagerEinrichtung.GetEinrichtung().Standardlager;
                        }
                        else if (position2.Art == PositionsTyp.KanbanLSArtikel)
                        {
                            // Kanban LS mirrors the BS case: the LBS default place is the target,
                            // and the element's place, or the standard storage, is the source.
                            pos.ZielLager = LagerManager.GetLBSLagerDefaultPlatz();
                            pos.Ausgangslager = DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : LagerEinrichtung.GetEinrichtung().Standardlager;
                        }
                        else if ((position2.Art == PositionsTyp.Artikel) && DatensatzToolkit.IsValidID(position2.ArtikelID))
                        {
                            LagerPlatz defaultLagerplatz = null;
                            try
                            {
                                // Any exception while loading turns the element into a free-text
                                // article instead of aborting the bill.
                                artikel = Artikel.Load(position2.ArtikelID);
                                defaultLagerplatz = artikel.DefaultLager;
                            }
                            catch
                            {
                                string str = "'" + position2.Bezeichnung + " (" + position2.Artikelnummer + ")'";
                                MessageBox.Show(this, Sprachtools.Translate("Der Artikel {0} konnte nicht gefunden werden.", new object[] { str }) + " " + Stückliste.PosDirektartikelGewandelt, Sprachtools.Translate("Stückliste"));
                                // ArtikelID -1 makes the later IsValidID check fail, so no master
                                // data is copied, and '*' is what ends up as the position's
                                // article number.
                                position2.ArtikelID = -1;
                                Pos.KurzText = position2.Beschreibung;
                                position2.Beschreibung = "Art-Nr1: " + position2.Artikelnummer;
                                position2.Artikelnummer = "*";
                                ((IPosition) Pos).PositionsTyp = PositionsTyp.Artikel;
                                Pos.Zeichnungsnummer = position2.ZeichnungsNummer;
                                // Without a loaded article, the storage comes from the element's
                                // place if its ID is valid, otherwise from the document's default
                                // place.
                                defaultLagerplatz = DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : this.beleg.DefaultLagerplatz;
                            }
                            if (artikel != null)
                            {
                                // Consignment overrides every other storage rule. On a sales
                                // document, a sales-consignment article goes to the customer
                                // consignment storage; otherwise a purchase-consignment article
                                // goes to the supplier consignment storage. Only an article with
                                // sales consignment alone, on a document that is not a sales
                                // document, reaches the last branch.
                                if (artikel.EinkaufKonsignation || artikel.VerkaufKonsignation)
                                {
                                    if (BelegTypen.IsVerkaufbeleg(this.beleg.BelegTyp) && artikel.VerkaufKonsignation)
                                    {
                                        defaultLagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                                    }
                                    else if (artikel.EinkaufKonsignation)
                                    {
                                        defaultLagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                    }
                                    else
                                    {
                                        // Fallback chain: the element's place if its ID is valid,
                                        // then the article's default storage, then the document's
                                        // default place.
                                        defaultLagerplatz = (DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : null) ?? (artikel.DefaultLager ?? this.beleg.DefaultLagerplatz);
                                    }
                                }
                                else if (this.we.ChaotischeLagerführung && ((this.beleg.BelegTyp == BelegTyp.Bestellung) || ((this.beleg.BelegTyp == BelegTyp.Auftragsbestätigung) || (this.beleg.BelegTyp == BelegTyp.Fertigmeldung))))
                                {
                                    // With chaotic storage on orders, order confirmations and
                                    // completion reports, the last fallback is the default place
                                    // of the chaotic storage instead of the document's default
                                    // place.
                                    defaultLagerplatz = (DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : null) ?? (artikel.DefaultLager ?? LagerManager.GetChaotischesLagerDefaultPlatz());
                                }
                                else
                                {
                                    defaultLagerplatz = (DatensatzToolkit.IsValidID(position2.LagerplatzID) ? LagerManager.GetLagerPlatz(position2.LagerplatzID) : null) ?? (artikel.DefaultLager ?? this.beleg.DefaultLagerplatz);
                                }
                            }
                            // Only plain articles with a valid ID get their target storage here;
                            // the Kanban storage places were set above.
                            pos.ZielLager = defaultLagerplatz;
                        }
                        if (DatensatzToolkit.IsValidID(position2.ArtikelID))
                        {
                            // Master data is copied first, so the element's own values below
                            // overwrite number, prices, texts, quantity and unit.
                            Belege.ArtikeldatenInPosÜbernehmen(pos, artikel ?? Artikel.Load(position2.ArtikelID), false, null, true);
                        }
                        pos.ArtikelNummer = (position2.Artikelnummer.Trim() == "") ? "*" : position2.Artikelnummer;
                        // When the document has a currency other than the client's, element prices
                        // are divided by the document's rate. For example, Einzelpreis 110 at Kurs
                        // 1.1 gives 100. Without a currency, or with the client's own currency,
                        // the divisor is 1.
                        decimal num = (pos.Beleg.Währung == null) || (pos.Beleg.Währung.ID == User.Current.Mandant.WährungID) ? 1M : pos.Beleg.Kurs;
                        pos.EinzelPreis = position2.Einzelpreis / num;
                        pos.EKP = position2.EkPreis / num;
                        pos.Bezeichnung1 = position2.Bezeichnung;
                        pos.Bezeichnung2 = position2.Beschreibung;
                        // The quantity is scaled by the Menge parameter, which in the recursive
                        // call already carries the outer quantity.
                        pos.Menge = Menge * position2.Menge;
                        // The discount is rounded to four decimal places, e.g. 12.34567 becomes
                        // 12.3457.
                        pos.Rabatt = FMath.Round(position2.Rabatt, 4);
                        pos.LangText = position2.RichText;
                        pos.WaWiEinheit = position2.WaWiEinheit;
                        // TrySteuerschlüsselHinzufügen resolves the tax key for the element's
                        // sales tax code and article on this document. When it yields null, the
                        // FiBu account is left as it is.
                        pos.Steuerschlüssel = this.beleg.TrySteuerschlüsselHinzufügen(position2.StSchl_VK, position2.ArtikelID);
                        if (pos.Steuerschlüssel != null)
                        {
                            // Purchase documents book to the tax key's cost account, all other
                            // documents to its revenue account.
                            pos.FiBuKonto = BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) ? pos.Steuerschlüssel.Kostenkonto : pos.Steuerschlüssel.Erlöskonto;
                        }
                        // With the Colombian chart of accounts, the collective accounts are taken
                        // from the bill's position Pos.
                        if (this.fibuParam.SKRKolumbienEingestellt)
                        {
                            pos.SammelkontoEK = Pos.SammelkontoEK;
                            pos.SammelkontoVK = Pos.SammelkontoVK;
                        }
                        // Dates, delivery address and project come from Pos, so every generated
                        // position follows the bill's position.
                        pos.FälligkeitsDatum = Pos.FälligkeitsDatum;
                        pos.FälligkeitsDatum2 = Pos.FälligkeitsDatum2;
                        pos.bestFälligkeitsDatum = Pos.bestFälligkeitsDatum;
                        pos.Lieferanschrift = Pos.Lieferanschrift;
                        pos.Projekt = Pos.Projekt;
                        // Single objects need a stored position. pos is saved first, then each
                        // batch or serial entry is created against it and saved on its own.
                        if ((position2.Objekte != null) && (position2.Objekte.Count > 0))
                        {
                            pos.Save();
                            foreach (SingleObject obj2 in position2.Objekte)
                            {
                                new PositionsEinzelObjekt(pos) { 
                                    Charge = obj2.Charge,
                                    Serial = obj2.Serial,
                                    Version = obj2.Version,
                                    Zeichnungsnummer = obj2.Zeichnungsnummer,
                                    EtikettenProCharge = obj2.EtikettenProCharge,
                                    Lagerplatz = obj2.Lagerplatz
                                }.Save();
                            }
                        }
                        // The life-cycle flag depends on the article of Pos, not on the element's
                        // own article.
                        pos.LebenslaufErzeugen = (Pos.Artikel != null) && Pos.Artikel.BasisArtikel.Lebenslauf;
                        this.InsertBelegPosition(pos, true, null);
                    }
                    else if (position2.Art == PositionsTyp.Lieferantenartikel)
                    {
                        // Supplier catalog articles: flag2 records whether master article data
                        // could be copied; if it could not, number and texts come from the
                        // element.
                        Lieferantenkatalog lieferantenkatalog = null;
                        bool flag2 = false;
                        pos = new BasisArtikelPosition(this.beleg, PositionsTyp.Lieferantenartikel);
                        if (DatensatzToolkit.IsValidID(position2.ArtikelID))
                        {
                            try
                            {
                                // A catalog entry that cannot be loaded is handled like a missing
                                // stock article above: the element becomes a free-text article and
                                // lieferantenkatalog stays null.
                                lieferantenkatalog = new Lieferantenkatalog(position2.ArtikelID);
                            }
                            catch
                            {
                                string str2 = "'" + position2.Bezeichnung + " (" + position2.Artikelnummer + ")'";
                                MessageBox.Show(this, Sprachtools.Translate("Der Lieferantenartikel {0} konnte nicht gefunden werden.", new object[] { str2 }) + " " + Stückliste.PosDirektartikelGewandelt, Sprachtools.Translate("Stückliste"));
                                position2.ArtikelID = -1;
                                Pos.KurzText = position2.Beschreibung;
                                position2.Beschreibung = "Art-Nr1: " + position2.Artikelnummer;
                                position2.Artikelnummer = "*";
                                ((IPosition) Pos).PositionsTyp = PositionsTyp.Artikel;
                                Pos.Zeichnungsnummer = position2.ZeichnungsNummer;
                                lieferantenkatalog = null;
                            }
                            if (lieferantenkatalog != null)
                            {
                                pos.Lieferantenartikel = lieferantenkatalog;
                                // A catalog entry without a valid master article prompts the user,
                                // with No as the default answer, whether to create one.
                                if ((lieferantenkatalog.Artikel == null) || !DatensatzToolkit.IsValidID(lieferantenkatalog.Artikel.BasisArtikel.ArtikelID))
                                {
                                    BasisArtikel artikel2;
                                    string str3 = lieferantenkatalog.Bezeichnung1;
                                    if ((lieferantenkatalog.Bezeichnung2 != null) && (lieferantenkatalog.Bezeichnung2.Trim() != ""))
                                    {
                                        str3 = str3 + " ; " + lieferantenkatalog.Bezeichnung2;
                                    }
                                    if (MessageBox.Show(this, Sprachtools.Translate("Für den Lieferantenartikel '{0}' ist noch kein Stammartikel hinterlegt,\rmöchten Sie diesen in ihren Artikelstamm aufnehmen?", new object[] { str3 }), Sprachtools.Translate("Stammartikel anlegen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        artikel2 = pos.Lieferantenartikel.StammartikelAnlegen();
                                        if (artikel2 != null)
                                        {
                                            // The new master article leaves edit mode before the
                                            // catalog entry enters edit mode. The entry is then
                                            // linked to the default variant, saved and released,
                                            // and pos uses the same variant.
                                            artikel2.LeaveEditmode();
                                            lieferantenkatalog.QueryEditmode();
                                            lieferantenkatalog.Artikel = artikel2.DefaultVariante;
                                            pos.Artikel = artikel2.DefaultVariante;
                                            lieferantenkatalog.Save();
                                            lieferantenkatalog.LeaveEditmode();
                                        }
                                    }
                                }
                                // Checked again after the prompt, so a master article created just
                                // now is used as well.
                                if ((lieferantenkatalog.Artikel != null) && DatensatzToolkit.IsValidID(lieferantenkatalog.Artikel.BasisArtikel.ArtikelID))
                                {
                                    Belege.ArtikeldatenInPosÜbernehmen(pos, lieferantenkatalog.Artikel, false, null, true);
                                    flag2 = true;
                                }
                            }
                        }
                        if (!flag2)
                        {
                            pos.ArtikelNummer = position2.Artikelnummer;
                            pos.Bezeichnung1 = position2.Bezeichnung;
                            pos.Bezeichnung2 = position2.Beschreibung;
                        }
                        decimal num3 = (pos.Beleg.Währung == null) || (pos.Beleg.Währung.ID == User.Current.Mandant.WährungID) ? 1M : pos.Beleg.Kurs;
                        // On purchase documents, the element's price is per MengeProPreis units
                        // and is reduced to one unit in document currency. For example, a price of
                        // 50 per 100 units at rate 1 gives 0.5. A MengeProPreis of 0 raises
                        // DivideByZeroException, which the general catch below rolls back and
                        // rethrows.
                        if (BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp))
                        {
                            pos.MengeProPreis = position2.MengeProPreis;
                            pos.EinzelPreis = position2.Einzelpreis / (position2.MengeProPreis * num3);
                            // Here EKP takes the catalog cost with the same currency division as
                            // the stock-article branch.
                            pos.EKP = position2.EkPreis / num3;
                        }
                        else
                        {
                            // Sales documents take the prices one to one, without price unit or
                            // currency conversion.
                            pos.MengeProPreis = 1M;
                            pos.EinzelPreis = position2.Einzelpreis;
                            pos.EKP = position2.EkPreis;
                        }
                        pos.WaWiEinheit = position2.WaWiEinheit;
                        // The quantity is scaled by the Menge parameter, as for stock
                        // articles.
                        pos.Menge = Menge * position2.Menge;
                        pos.Rabatt = FMath.Round(position2.Rabatt, 4);
                        pos.LangText = position2.RichText;
                        // The tax key is looked up with the catalog's variant ID, or with 0 when
                        // no catalog entry was loaded.
                        pos.Steuerschlüssel = this.beleg.TrySteuerschlüsselHinzufügen(position2.StSchl_VK, (lieferantenkatalog != null) ? lieferantenkatalog.VariantenID : 0);
                        if (pos.Steuerschlüssel != null)
                        {
                            pos.FiBuKonto = BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) ? pos.Steuerschlüssel.Kostenkonto : pos.Steuerschlüssel.Erlöskonto;
                        }
                        if (this.fibuParam.SKRKolumbienEingestellt)
                        {
                            pos.SammelkontoEK = Pos.SammelkontoEK;
                            pos.SammelkontoVK = Pos.SammelkontoVK;
                        }
                        pos.FälligkeitsDatum = Pos.FälligkeitsDatum;
                        pos.FälligkeitsDatum2 = Pos.FälligkeitsDatum2;
                        pos.bestFälligkeitsDatum = Pos.bestFälligkeitsDatum;
                        pos.Lieferanschrift = Pos.Lieferanschrift;
                        pos.Projekt = Pos.Projekt;
                        // Unlike the stock-article branch, this branch also takes the drawing
                        // number and version from the element.
                        pos.Zeichnungsnummer = position2.ZeichnungsNummer;
                        pos.Version = position2.ZeichnungsVersion;
                        if ((position2.Objekte != null) && (position2.Objekte.Count > 0))
                        {
                            pos.Save();
                            foreach (SingleObject obj3 in position2.Objekte)
                            {
                                new PositionsEinzelObjekt(pos) { 
                                    Charge = obj3.Charge,
                                    Serial = obj3.Serial,
                                    Version = obj3.Version,
                                    Zeichnungsnummer = obj3.Zeichnungsnummer,
                                    EtikettenProCharge = obj3.EtikettenProCharge,
                                    Lagerplatz = obj3.Lagerplatz
                                }.Save();
                            }
                        }
                        pos.LebenslaufErzeugen = (Pos.Artikel != null) && Pos.Artikel.BasisArtikel.Lebenslauf;
                        this.InsertBelegPosition(pos, true, null);
                    }
                    else if (position2.Art == PositionsTyp.Textzeile)
                    {
                        // Text lines carry only the element's RTF text.
                        BestellungTextPosition position = new BestellungTextPosition(this.beleg) {
                            Rtf = position2.RichText
                        };
                        this.InsertBelegPosition(position, true, null);
                    }
                    else
                    {
                        // Any other element type ends in the general catch. The transaction is
                        // rolled back, the document reloaded and the exception rethrown, so the
                        // remaining elements are not processed.
                        throw new NotSupportedException();
                    }
                    dummyTransaction.Commit();
                }
                catch (ZephirRecordNotFoundException exception)
                {
                    // A missing record skips only this element. Its transaction is rolled back,
                    // the user is told, and the loop goes on with the next element.
                    dummyTransaction.Rollback();
                    shouldRefresh = true;
                    MessageBox.Show(this, Sprachtools.Translate("Der {0} {1} '{2}' konnte nicht gefunden werden und wird nicht mit übernommen.\r\r(Meldung: {3})", new object[] { (position2.Art == PositionsTyp.Lieferantenartikel) ? Sprachtools.Translate("Katalogartikel") : Sprachtools.Translate("Artikel"), position2.Artikelnummer, position2.Bezeichnung, exception.Message }), Sprachtools.Translate("Fehlerhafte Position"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception)
                {
                    // Any other exception stops the whole expansion after the rollback; positions
                    // of earlier elements stay committed.
                    dummyTransaction.Rollback();
                    shouldRefresh = true;
                    throw;
                }
                finally
                {
                    // After a rollback, the document and the form are reloaded so that they match
                    // what is stored.
                    if (shouldRefresh)
                    {
                        this.beleg.Reload();
                        this.MaskeNeuladen();
                    }
                }
            }
            // Labor costs of the bill are added, outside the per-element transactions, as one
            // extra position with quantity 1 and the labor costs as unit price. The second
            // description line shows the rate, the currency code (the short name when WKZ is
            // empty) and the minute sum divided by ten.
            if (Stückliste.SL_GsLohnkosten != 0M)
            {
                BasisArtikelPosition pos11 = new BasisArtikelPosition(this.beleg, PositionsTyp.Artikel) {
                    Menge = 1M,
                    EinzelPreis = Stückliste.SL_GsLohnkosten,
                    Bezeichnung1 = Sprachtools.Translate("Lohnkosten für Stückliste: ") + Stückliste.SL_Bezeichnung,
                    Bezeichnung2 = Sprachtools.Translate("Lohnkostensatz: {0:N2} {1}/h, Lohnminutensumme: {2:N1} min", new object[] { Stückliste.SL_Lohnkostensatz, (user.Mandant.Währung.WKZ == "") ? user.Mandant.Währung.Kurzbez : user.Mandant.Währung.WKZ, Stückliste.SL_LohnminutenSumme / 10M })
                };
                pos = pos11;
                this.InsertBelegPosition(pos, true, null);
            }
            // In the recursive case, the outer call passes this value to EinfügeindexSetzen.
            return this.einfügeIndex;
        }

        /// <summary>
        /// Converts the current document into a new one of type Typ and replaces this form with an
        /// edit form for the new document.
        /// </summary>
        protected void Überführung(BelegTyp Typ)
        {
            // Both flags are set up front. The early return for partial invoices and the
            // purchase-block message leave them set. A missing supplier clears only
            // überfuehrtzumweiterverwenden, and the actual conversion path clears überfuehrt.
            this.überfuehrt = true;
            this.überfuehrtzumweiterverwenden = true;
            // Direct conversion into a partial invoice is refused when the single main document
            // already has partial or partial final invoices. Prüfe_ABR_RE receives the int key of
            // the only HauptBelege entry.
            if ((Typ == BelegTyp.Abschlagsrechnung) && (this.beleg.HauptBelege.Count == 1))
            {
                // Errors during this check are swallowed, and the conversion continues as if the
                // check had passed.
                try
                {
                    IEnumerator enumerator = this.beleg.HauptBelege.GetEnumerator();
                    if (enumerator.MoveNext() && (BelegeFormularBase.Prüfe_ABR_RE((int) ((DictionaryEntry) enumerator.Current).Key) > 0))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Eine direkte Belegüberführung ist nicht möglich, da schon mindestens eine Abschlags- oder Teilschlussrechnung existiert.\rBitte nutzen sie stattdessen in einem neuen Beleg die Übernehmen-Funktion."));
                        return;
                    }
                }
                catch
                {
                }
            }
            // Lieferantennummer 0 means no partner is chosen, so nothing is converted.
            if (this.beleg.Lieferantennummer == 0)
            {
                this.überfuehrtzumweiterverwenden = false;
                MessageBox.Show(this, Sprachtools.Translate("Sie müssen einen Lieferanten auswählen!"));
            }
            else if ((Typ == BelegTyp.Bestellung) && this.beleg.Geschäftspartner.Auftragssperre)
            {
                MessageBox.Show(this, Sprachtools.Translate("Sie können nicht in eine Bestellung überführen. Der Lieferant hat eine Bestellsperre!"));
            }
            else
            {
                BelegBase newBeleg = null;
                this.überfuehrt = false;
                // The source document is saved first; if Speichern fails, nothing else happens.
                if (this.Speichern())
                {
                    Belegüberführung überführung = new Belegüberführung();
                    // Article data caching is switched on for the conversion and restored to its
                    // previous value in finally.
                    bool cacheDataFromDB = Artikel.CacheDataFromDB;
                    Artikel.CacheDataFromDB = true;
                    try
                    {
                        Toolkit.BeginWait();
                        bool nurAbgeschlosseneBelegeÜberführbar = WaWiEinrichtung.GetEinrichtung().NurAbgeschlosseneBelegeÜberführbar;
                        // When this returns null, no new form is opened and this form stays open.
                        newBeleg = überführung.Komplettüberführung(this, this.beleg, Typ, nurAbgeschlosseneBelegeÜberführbar, false, this.belegController, this.token);
                        if (newBeleg != null)
                        {
                            // For quotes and order confirmations, the due date is recalculated
                            // when the second due date is missing or later than the first. It is
                            // then written to every article position before the new document is
                            // saved.
                            if (((Typ == BelegTyp.Angebot) || (Typ == BelegTyp.Auftragsbestätigung)) && ((newBeleg.FälligkeitsDatum2 == null) || (newBeleg.FälligkeitsDatum2 > newBeleg.FälligkeitsDatum)))
                            {
                                newBeleg.FälligkeitsDatumBerechnen();
                                foreach (IArtikelPosition position in newBeleg.ArtikelPositionen)
                                {
                                    position.FälligkeitsDatum = newBeleg.FälligkeitsDatum;
                                    position.SaveDatumsWerte();
                                }
                                newBeleg.Save();
                            }
                            // When the controllers differ, this document's controller hands all
                            // its documents to the new document's controller.
                            if (!this.beleg.Belegcontroller.Equals(newBeleg.Belegcontroller))
                            {
                                this.beleg.Belegcontroller.TransferAlleBelege(newBeleg.Belegcontroller, false, false, false, null);
                            }
                            if (!BelegTypen.IsHauptbeleg(newBeleg.BelegTyp))
                            {
                                // Delivery addresses are tidied only for documents that are not
                                // main documents.
                                this.LieferanschriftenBereinigen(newBeleg);
                            }
                            this.belegController.SaveModified();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Exceptions are reported, not rethrown. If newBeleg was already set, the
                        // new form below is still opened.
                        ZephirEvents.Notification(exception);
                    }
                    finally
                    {
                        Artikel.CacheDataFromDB = cacheDataFromDB;
                        this.belegController.LeaveTempEditmode();
                        Toolkit.EndWait();
                    }
                    if (newBeleg != null)
                    {
                        // Read before this form is closed, because the new form goes into the same
                        // MDI parent or is shown modally over the same parent.
                        Form mdiParent = base.MdiParent;
                        Control parent = base.Parent;
                        // The new form matches this form's kind: a purchase form opens a purchase
                        // form, and any other form opens a sales form.
                        BelegEditFormularBase base2 = (this is EinkaufsBelegEditFormular) ? new EinkaufsBelegEditFormular(newBeleg, this.belegeFormular, true) : new VerkaufsBelegEditFormular(newBeleg, this.belegeFormular, true);
                        base2.UpdateNachSchließen = true;
                        // The new form takes over this form's controller, receives all its
                        // documents under the new document's row lock token and keeps the
                        // controller's parent.
                        base2.OverrideBelegController(this.belegController);
                        this.belegController.TransferAlleBelege(base2.belegController, false, false, false, newBeleg.RowLockerToken);
                        base2.belegController.Parent = this.belegController.Parent;
                        this.SetzeNeuenLieferadressenStandardVon(this.beleg, newBeleg);
                        try
                        {
                            // Close runs with überführungsToken set to the new document's token
                            // and belegControllerFreigeben set to false. Only the token is reset
                            // afterwards, even when Close throws.
                            this.überführungsToken = newBeleg.RowLockerToken;
                            this.belegControllerFreigeben = false;
                            base.Close();
                        }
                        finally
                        {
                            this.überführungsToken = null;
                        }
                        // In an MDI application the new form becomes an MDI child; otherwise it is
                        // shown modally over the old parent and disposed once closed.
                        if (mdiParent != null)
                        {
                            MdiHelper.AddChild(base2);
                        }
                        else
                        {
                            base2.ShowDialog(parent);
                            base2.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows only the menu entries whose target type accepts the current document type as a
        /// predecessor, hides needless separators and sets the visibility of the convert button.
        /// </summary>
        protected void ÜberführungsMenuAnpassen()
        {
            bool flag = false;
            BelegTyp typ = this.beleg.BelegTyp;
            // The current type and each entry's target type are mapped in opposite directions. For
            // an InterneLagerbestellung document, the InterneManuelleLagerbestellung entry is
            // shown when VorgängerBelegTypen(InterneLagerbestellung) contains
            // InterneManuelleLagerbestellung.
            if (typ == BelegTyp.InterneLagerbestellung)
            {
                typ = BelegTyp.InterneManuelleLagerbestellung;
            }
            else if (typ == BelegTyp.Fertigungsauftrag)
            {
                typ = BelegTyp.Fertigungsauftrag_extern;
            }
            foreach (ToolStripItem item in this.ÜberführungsMenu.Items)
            {
                if (!(item is ToolStripSeparator))
                {
                    BelegTyp belegTyp = this.GetBelegTyp(item);
                    if (belegTyp == BelegTyp.InterneManuelleLagerbestellung)
                    {
                        belegTyp = BelegTyp.InterneLagerbestellung;
                    }
                    else if (belegTyp == BelegTyp.Fertigungsauftrag_extern)
                    {
                        belegTyp = BelegTyp.Fertigungsauftrag;
                    }
                    // The assignment inside the condition sets the entry's visibility to the
                    // lookup result. The branches then repeat it and record that at least one
                    // entry is offered.
                    if (item.Visible = (Array.IndexOf<BelegTyp>(Belege.VorgängerBelegTypen(belegTyp), typ) != -1))
                    {
                        this.ÜberführungsMenu.Visible = true;
                        item.Visible = true;
                        flag = true;
                    }
                    else
                    {
                        item.Visible = false;
                    }
                }
            }
            if (flag)
            {
                bool flag2 = false;
                bool flag3 = true;
                // Second pass, over enabled items only. flag3 is true at the start and after each
                // separator, so a separator with no visible entry since the previous one is
                // hidden; flag2 records any visible entry.
                for (int i = 0; i < this.ÜberführungsMenu.Items.Count; i++)
                {
                    if (this.ÜberführungsMenu.Items[i].Enabled)
                    {
                        if (this.ÜberführungsMenu.Items[i] is ToolStripSeparator)
                        {
                            if (flag3)
                            {
                                this.ÜberführungsMenu.Items[i].Visible = false;
                            }
                            flag3 = true;
                        }
                        else if (this.ÜberführungsMenu.Items[i].Visible)
                        {
                            flag3 = false;
                            flag2 = true;
                        }
                        // This check sets Visible to false for every enabled separator as well as
                        // for entries that are already hidden.
                        if (this.ÜberführungsMenu.Items[i].Visible && !(this.ÜberführungsMenu.Items[i] is ToolStripSeparator))
                        {
                            flag2 = true;
                        }
                        else
                        {
                            this.ÜberführungsMenu.Items[i].Visible = false;
                        }
                    }
                }
                // The button appears only when a visible entry remains, and the menu itself is
                // hidden again after being shown during the first pass.
                this.tsÜberführen.Visible = flag2;
                this.ÜberführungsMenu.Visible = false;
            }
            else
            {
                this.tsÜberführen.Visible = false;
            }
            // Reminders of levels 0 and 1 and standard invoices never show the button, whatever
            // the menu holds.
            if (((this.Beleg.TypSchlüssel == TypSchlüssel.Mahnung_0) || (this.Beleg.TypSchlüssel == TypSchlüssel.Mahnung_1)) || this.Beleg.IstStandardRechnung())
            {
                this.tsÜberführen.Visible = false;
            }
        }

        private void ÜberführungsMenuAnzeigen()
        {
            // The drop-down opens only when the button is both enabled and available, so a hidden
            // or disabled button shows nothing.
            if (this.tsÜberführen.Enabled && this.tsÜberführen.Available)
            {
                this.tsÜberführen.ShowDropDown();
            }
        }

        /// <summary>
        /// Puts BeFoBa into takeover mode and passes it this form's token. It also gives BeFoBa a
        /// read-only sorted list of the locked main document IDs with the current document's own ID
        /// added.
        /// </summary>
        protected internal void ÜberführungsProlog(BelegeFormularBase BeFoBa)
        {
            BeFoBa.belegÜbernahmeModus = true;
            BeFoBa.überführungsToken = this.token;
            ZSortedList<int> list = new ZSortedList<int>(this.beleg.GesperrteHauptBelegeIDs_List) {
                this.beleg.ID
            };
            BeFoBa.übfGesperrteHB = list.AsReadOnly();
        }
    }
}
