/*
 * Adds positions to the open document from bills of materials, supplier catalogue articles and
 * text entries, and decides whether the edit form may be saved and closed. The menu handlers check
 * the input and the business partner, fix the insert point with GetEinfügeIndex, then create a
 * position and show a selection dialog in a loop. Accepted positions go to InsertBelegPosition,
 * which places them in beleg.Positionen, advances the shared field einfügeIndex, saves and
 * renumbers. A bill of materials can instead be split into single positions by
 * StücklisteInBelegAufteilen, which recurses into nested lists. Speicherabfrage decides whether
 * the form may be left, and OnClosing cancels closing when it refuses.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

namespace BelegeModul
{
    /// <summary>
    /// Basisklasse für alle Belegmasken zur Erstellung und Bearbeitung eines Geschäftsbeleges.
    /// </summary>
    public partial class BelegEditFormularBase : ZephirBaseForm
    {
        #region Belege ausstücklisten

        /// <summary>
        /// Turns each entry of pos.Stückliste into its own document position; the stückliste
        /// argument is not read, only pos.Stückliste is walked. The parameter einfügeIndex hides
        /// the field of the same name and is only passed to recursive calls and returned; the
        /// actual insert point is the field this.einfügeIndex, which InsertBelegPosition advances
        /// after every insert.
        /// </summary>
        private int StücklisteInBelegAufteilen(IArtikelPosition pos, StücklistenModul.Stückliste stückliste, decimal menge, int einfügeIndex)
        {
            StücklistenModul.Stückliste sl = pos.Stückliste;
            IDbTransaction transaction = null;
            IArtikelPosition neuPos = null;

            foreach (StücklistenModul.StücklistenPosition slPos in sl)
            {
                neuPos = null;

                try
                {
                    // Each bill-of-materials entry gets its own transaction, so a failing entry is
                    // rolled back alone while entries already committed stay in the document.
                    transaction = dbConn.BeginTransaction();

                    if (slPos.Art == PositionsTyp.Stückliste)
                    {
                        // A nested bill of materials is loaded by its article id, wrapped in a
                        // temporary position and split recursively, multiplying the quantity so
                        // that 2 units of a list holding 3 sub-lists passes 6 as menge.
                        StücklistenModul.Stückliste stl = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung, slPos.ArtikelID);
                        IArtikelPosition slPositionMitStl = new BasisArtikelPosition(beleg, stl);
                        einfügeIndex = StücklisteInBelegAufteilen(slPositionMitStl, stl, menge * slPos.Menge, einfügeIndex);
                    }
                    else if (slPos.Art == PositionsTyp.Artikel || slPos.Art == PositionsTyp.Lagerabgang || slPos.Art == PositionsTyp.Lagerzugang)
                    {
                        // Plain articles and stock receipts or issues share this branch; only the
                        // warehouse fields differ by type.
                        neuPos = new BasisArtikelPosition(beleg, slPos.Art);

                        if (slPos.Art == PositionsTyp.Lagerzugang)
                        {
                            // For a stock receipt the target is the storage place stored in the
                            // entry, or the default warehouse when the entry has place id 0.
                            if (slPos.LagerplatzID != 0)
                                neuPos.ZielLager = LagerModul.LagerManager.GetLagerPlatz(slPos.LagerplatzID);
                            else
                                neuPos.ZielLager = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager;
                        }
                        else if (slPos.Art == PositionsTyp.Lagerabgang)
                        {
                            // For a stock issue the goods go to the default place of the supplier
                            // provision warehouse, and the source is the entry's place or the
                            // default warehouse.
                            neuPos.ZielLager = LagerModul.Lager.GetLieferantenbeistellLager().DefaultLagerPlatz;
                            if (slPos.LagerplatzID != 0)
                                neuPos.Ausgangslager = LagerModul.LagerManager.GetLagerPlatz(slPos.LagerplatzID);
                            else
                                neuPos.Ausgangslager = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager;
                        }

                        // Master data is copied first, so the entry's own number, texts, prices
                        // and unit set below override what the article supplies.
                        if (DatensatzToolkit.IsValidID(slPos.ArtikelID)) // Artikel vorhanden
                            Belege.ArtikeldatenInPosÜbernehmen(neuPos, WaWi.Artikel.Artikelstamm.Artikel.Load(slPos.ArtikelID));

                        // A blank or whitespace article number is replaced by "*", so the position
                        // never carries an empty number.
                        neuPos.ArtikelNummer = slPos.Artikelnummer.Trim() == "" ? "*" : slPos.Artikelnummer;
                        // Prices in the bill of materials are in the company currency; when the
                        // document uses another currency they are divided by the document rate,
                        // e.g. a price of 100 at rate 1.25 becomes 80.
                        decimal kurs = (neuPos.Beleg.Währung == null || neuPos.Beleg.Währung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID) ? 1 : neuPos.Beleg.Kurs;
                        neuPos.EinzelPreis = slPos.Einzelpreis / kurs;
                        neuPos.EKP = slPos.EkPreis / kurs;
                        neuPos.Bezeichnung1 = slPos.Bezeichnung;
                        neuPos.Bezeichnung2 = slPos.Beschreibung;
                        neuPos.Einheit = slPos.Einheit;
                        // Quantity is the parent position's quantity times the entry quantity,
                        // e.g. 4 parents with 2.5 per list give 10.
                        neuPos.Menge = pos.Menge * slPos.Menge;
                        neuPos.Rabatt = FMath.Round(slPos.Rabatt, 4);
                        neuPos.LangText = slPos.RichText;
                        // The tax key is taken from the entry's sales key and may be null; the
                        // posting account is only set when a key was found.
                        neuPos.Steuerschlüssel = beleg.TrySteuerschlüsselHinzufügen(slPos.StSchl_VK, slPos.ArtikelID);
                        if (neuPos.Steuerschlüssel != null)
                        {
                            // Purchase documents book to the key's expense account, all others to
                            // its revenue account.
                            neuPos.FiBuKonto = BelegTypen.IsEinkaufbeleg(neuPos.Beleg.BelegTyp) ? 
                                neuPos.Steuerschlüssel.Kostenkonto : neuPos.Steuerschlüssel.Erlöskonto;
                        }

                        neuPos.FälligkeitsDatum = pos.FälligkeitsDatum;
                        neuPos.FälligkeitsDatum2 = pos.FälligkeitsDatum2;
                        neuPos.bestFälligkeitsDatum = pos.bestFälligkeitsDatum;
                        neuPos.Lieferanschrift = pos.Lieferanschrift;
                        neuPos.Projekt = pos.Projekt;
                        if (slPos.Objekte != null && slPos.Objekte.Count > 0)
                        {
                            // The position is saved before its single objects are created, so
                            // every PositionsEinzelObjekt is built on a stored position.
                            neuPos.Save();
                            foreach (StücklistenModul.SingleObject objekt in slPos.Objekte)
                            {
                                PositionsEinzelObjekt einzelObjekt = new PositionsEinzelObjekt(neuPos);
                                einzelObjekt.Charge = objekt.Charge;
                                einzelObjekt.Serial = objekt.Serial;
                                einzelObjekt.Version = objekt.Version;
                                einzelObjekt.Zeichnungsnummer = objekt.Zeichnungsnummer;
                                einzelObjekt.Lagerplatz = objekt.Lagerplatz;
                                einzelObjekt.Save();
                            }
                        }
                        // Whether a life record is created follows the parent position's article,
                        // not the entry's own article.
                        neuPos.LebenslaufErzeugen = pos.Artikel != null && pos.Artikel.BasisArtikel.Lebenslauf;
                        // Passing true lets InsertBelegPosition apply follow-up articles for the
                        // inserted position.
                        this.InsertBelegPosition(neuPos, true);
                    }
                    else if (slPos.Art == PositionsTyp.Katalogartikel)
                    {
                        // wenn der Katalogartikel registriert ist, Stammartikel ausfindig machen
                        bool treffer = false;
                        // A catalogue article gets a master article link when one exists;
                        // otherwise the entry's own number and texts are used, as decided by
                        // treffer.
                        neuPos = new BasisArtikelPosition(beleg, PositionsTyp.Katalogartikel);
                        LieferantenkatalogModul.Lieferantenkatalog katalogartikel = null;

                        if (DatensatzToolkit.IsValidID(slPos.ArtikelID))
                        {
                            katalogartikel = new LieferantenkatalogModul.Lieferantenkatalog(slPos.ArtikelID);
                            neuPos.Lieferantenartikel = katalogartikel;

                            // If the catalogue entry has no master article, the user is asked
                            // whether to create one; the default button is No.
                            if ((katalogartikel.Artikel == null) || 
                                !DatensatzToolkit.IsValidID(katalogartikel.Artikel.BasisArtikel.ArtikelID))
                            {
                                string bez = katalogartikel.Bezeichnung1;
                                if (katalogartikel.Bezeichnung2 != null && katalogartikel.Bezeichnung2.Trim() != "")
                                    bez += " ; " + katalogartikel.Bezeichnung2;
                                if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Für den Lieferantenartikel '{0}' ist noch kein Stammartikel hinterlegt,\rmöchten Sie diesen in ihren Artikelstamm aufnehmen?", bez), WindowsControlLibrary.Globalization.Sprachtools.Translate("Stammartikel anlegen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    // On success the new article's default variant is stored both
                                    // on the catalogue entry and on the position, and the
                                    // catalogue entry is saved.
                                    var artikel = neuPos.Lieferantenartikel.StammartikelAnlegen();
                                    if (artikel != null)
                                    {
                                        artikel.LeaveEditmode();
                                        katalogartikel.QueryEditmode();
                                        katalogartikel.Artikel = artikel.DefaultVariante;
                                        neuPos.Artikel = artikel.DefaultVariante;
                                        katalogartikel.Save();
                                        katalogartikel.LeaveEditmode();
                                    }
                                }
                            }

                            // Checked again after the dialog, so an article created just now is
                            // also used for the master data copy.
                            if ((katalogartikel.Artikel != null) &&
                                DatensatzToolkit.IsValidID(katalogartikel.Artikel.BasisArtikel.ArtikelID))
                            {
                                Belege.ArtikeldatenInPosÜbernehmen(neuPos, katalogartikel.Artikel);
                                treffer = true;
                            }
                        }

                        if (!treffer)
                        {
                            neuPos.ArtikelNummer = slPos.Artikelnummer;
                            neuPos.Bezeichnung1 = slPos.Bezeichnung;
                            neuPos.Bezeichnung2 = slPos.Beschreibung;
                        }

                        // Same rate rule as for plain articles; e.g. a document in the company
                        // currency always gets rate 1.
                        decimal kurs = (neuPos.Beleg.Währung == null || neuPos.Beleg.Währung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID) ? 1 : neuPos.Beleg.Kurs;
                        if (BelegTypen.IsEinkaufbeleg(neuPos.Beleg.BelegTyp))
                        {
                            neuPos.PreisProMenge = slPos.PreisProMenge;
                            // On purchase documents the list price refers to PreisProMenge units,
                            // so the unit price is divided by that count and the rate: 50 per 100
                            // units at rate 1 gives 0.5. The purchase price here is kept
                            // undivided.
                            neuPos.EinzelPreis = slPos.Einzelpreis / (slPos.PreisProMenge * kurs);
                            neuPos.EKP = slPos.EkPreis;
                        }
                        else
                        {
                            // On other documents the price unit is forced to 1 and both prices are
                            // taken unchanged, without applying the rate.
                            neuPos.PreisProMenge = 1;
                            neuPos.EinzelPreis = slPos.Einzelpreis;
                            neuPos.EKP = slPos.EkPreis;
                        }
                        
                        neuPos.Einheit = slPos.Einheit;
                        neuPos.Menge = pos.Menge * slPos.Menge;
                        neuPos.Rabatt = FMath.Round(slPos.Rabatt, 4);
                        neuPos.LangText = slPos.RichText;
                        // The tax key lookup uses the catalogue entry's variant id, or 0 when the
                        // entry had no valid article id.
                        neuPos.Steuerschlüssel = beleg.TrySteuerschlüsselHinzufügen(slPos.StSchl_VK, (katalogartikel==null)?0:katalogartikel.VariantenID);
                        if (neuPos.Steuerschlüssel != null)
                        {
                            neuPos.FiBuKonto = BelegTypen.IsEinkaufbeleg(neuPos.Beleg.BelegTyp) ? 
                                neuPos.Steuerschlüssel.Kostenkonto : neuPos.Steuerschlüssel.Erlöskonto;
                        }

                        neuPos.FälligkeitsDatum = pos.FälligkeitsDatum;
                        neuPos.FälligkeitsDatum2 = pos.FälligkeitsDatum2;
                        neuPos.bestFälligkeitsDatum = pos.bestFälligkeitsDatum;
                        neuPos.Lieferanschrift = pos.Lieferanschrift;
                        neuPos.Projekt = pos.Projekt;
                        // Drawing number and version are copied only for catalogue articles, not
                        // for plain article entries.
                        neuPos.Zeichnungsnummer = slPos.ZeichnungsNummer;
                        neuPos.Version = slPos.ZeichnungsVersion;
                        if (slPos.Objekte != null && slPos.Objekte.Count > 0)
                        {
                            neuPos.Save();
                            foreach (StücklistenModul.SingleObject objekt in slPos.Objekte)
                            {
                                PositionsEinzelObjekt einzelObjekt = new PositionsEinzelObjekt(neuPos);
                                einzelObjekt.Charge = objekt.Charge;
                                einzelObjekt.Serial = objekt.Serial;
                                einzelObjekt.Version = objekt.Version;
                                einzelObjekt.Zeichnungsnummer = objekt.Zeichnungsnummer;
                                einzelObjekt.Lagerplatz = objekt.Lagerplatz;
                                einzelObjekt.Save();
                            }
                        }
                        neuPos.LebenslaufErzeugen = pos.Artikel != null && pos.Artikel.BasisArtikel.Lebenslauf;
                        this.InsertBelegPosition(neuPos, true);
                    }
                    else if (slPos.Art == PositionsTyp.Textposition)
                    {
                        // A text entry only carries its rich text; no quantity, price or warehouse
                        // is set.
                        BestellungTextPosition textPos = new BestellungTextPosition(beleg);
                        textPos.Rtf = slPos.RichText;
                        this.InsertBelegPosition(textPos, true);
                    }
                    else
                        throw new NotSupportedException();

                    // The commit comes after InsertBelegPosition, so the saves done there belong
                    // to this entry's transaction.
                    transaction.Commit();
                }
                catch(ZephirRecordNotFoundException ex)
                {
                    // A missing article or catalogue record rolls back this entry only, shows a
                    // warning naming the entry and continues with the next one.
                    if (transaction != null)   transaction.Rollback();

                    MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} {1} '{2}' konnte nicht gefunden werden und wird nicht mit übernommen.\r\r(Meldung: {3})", 
                        (slPos.Art==PositionsTyp.Katalogartikel?"Katalogartikel":"Artikel"), slPos.Artikelnummer, slPos.Bezeichnung, ex.Message), 
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehlerhafte Position"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch(Exception ex)
                {
                    // Every other error rolls back the current entry and leaves the method;
                    // entries committed earlier remain.
                    if (transaction != null)
                        transaction.Rollback();

                    throw ex;
                }
            }

            // Lohnkosten hinzufügen, wenn vorhanden.
            if (sl.SL_GsLohnkosten != 0)
            {
                // Labour cost of the list is added as one article position of quantity 1 after all
                // entries, outside any transaction.
                neuPos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
                neuPos.Menge = 1;
                neuPos.EinzelPreis = sl.SL_GsLohnkosten;
                neuPos.Bezeichnung1 = "Lohnkosten für Stückliste: " + sl.SL_Bezeichnung;
                // The minute sum is divided by 10 before it is shown with one decimal; the rate is
                // shown with two decimals.
                neuPos.Bezeichnung2 = string.Format("Lohnkostensatz: {0:N2} €/h, Lohnminutensumme: {1:N1} min", sl.SL_Lohnkostensatz, sl.SL_LohnminutenSumme / 10);
                this.InsertBelegPosition(neuPos, true);
            }

            // Returns the value it received, since this method never changes its parameter
            // einfügeIndex.
            return einfügeIndex;
        }

        /// <summary>
        /// Adds bill-of-materials positions, either as one position or split into its entries, and
        /// repeats while the dialog asks for another one.
        /// </summary>
        private void miStückliste_Click(object sender, EventArgs e)
        {
            // Ignored when the menu item is disabled or hidden, e.g. when reached through a
            // shortcut.
            if (!this.miStückliste.Enabled || !this.miStückliste.Visible)
                return;
            // Pending form values must be taken over and the business partner must pass its check
            // before any position is created.
            if (!WerteÜbernehmen())
                return;
            if (!GeschäftspartnerTest())
                return;

            // Neuer Positionstyp!
            letzterPositionsTyp = NeuPositionsTyp.Stückliste;
            // The tooltip mentions the new type only when the user always reuses the last position
            // type; the button text is reset in any case.
            if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
                this.buNeu.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fügt eine Stückliste als Position an - F7");
            this.buNeu.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");

            // The insert point is fixed once; each insert then advances this.einfügeIndex so later
            // rounds follow the earlier ones.
            this.einfügeIndex = GetEinfügeIndex();

            try
            {
                IArtikelPosition neuPos;
                bool nochmal = true;
                bool erstesMal = true;

                while (nochmal)
                {
                    // EinfügeTest gets true only in the first round; a false result ends the loop.
                    if (!EinfügeTest(erstesMal))
                        break;
                    erstesMal = false;

                    neuPos = new BasisArtikelPosition(beleg, PositionsTyp.Stückliste);
                    // The placeholder is saved before the dialog opens, so it has to be deleted on
                    // cancel or after splitting.
                    neuPos.Save();
                    // Default warehouse, cost centre and cost unit come from the form's default
                    // controls; without a warehouse area the target stays null.
                    if (ucDefaultLager.LagerBereich != null)
                        neuPos.ZielLager = ucDefaultLager.LagerBereich.DefaultLagerPlatz;
                    else
                        neuPos.ZielLager = null;

                    neuPos.Kostenstelle = ucDefaultKostenstelle.Kostenstelle;
                    neuPos.Kostenträger = ucDefaultKostenträger.Kostenstelle;
                    using (StücklistenAuswahlDialog dlg = new StücklistenAuswahlDialog(neuPos, true, einfügeIndex, IstVerkaufsbelegeAufrufer))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // When splitting, the placeholder only carries the chosen list and
                            // quantity and is deleted once its entries are inserted.
                            if (dlg.Aufteilen)
                            {
                                this.StücklisteInBelegAufteilen(neuPos, dlg.Stückliste, neuPos.Menge, einfügeIndex);
                                neuPos.Delete();
                            }
                            else
                            {
                                this.InsertBelegPosition(neuPos, true);
                            }
                        }
                        else
                        {
                            neuPos.Delete();
                        }
                        // The dialog decides whether another round follows; the list view is
                        // refilled after every round.
                        nochmal = dlg.Nächster;
                    }
                    lvPositionen.FillListview(beleg, false);
                }
                // Tax keys may have been added by the inserted positions, so the tax display is
                // reloaded once after the loop.
                SteuerschlüsselMaskenladen();
            }
            catch (ApplicationException ex)
            {
                // ApplicationException is shown to the user instead of being passed on; other
                // exceptions propagate.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Places a position in the document at the current insert point, saves it and the
        /// document, and runs follow-up work. Returns false only when a printed document has no
        /// free position number left and the position was deleted.
        /// </summary>
        private bool InsertBelegPosition(IPosition pos, bool folgeArtikelAnwenden)
        {
            bool nurZusatzpositionenVorhanden = false;
            if (pos is IArtikelPosition)
            {
                IArtikelPosition arPos = (IArtikelPosition)pos;

                try 
                {
                    // On a printed document existing numbers stay fixed, so a new number is
                    // requested between them; ZephirIllegalOperationException means none is free.
                    if (beleg.Ausgedruckt)
                        arPos.BelegPositionsNummer = beleg.GetNewPosNumber(einfügeIndex);
                }
                catch (ZephirIllegalOperationException)
                {
                    nurZusatzpositionenVorhanden = true;
                }

                if (nurZusatzpositionenVorhanden)
                {
                    //  Position lässt sich nicht einfügen, wenn alle Nummern vergeben sind
                    if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Position kann nicht eingefügt werden da keine Nummern mehr frei sind. Soll der Druckstatus zurückgesetzt werden und der Beleg neu nummeriert werden?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Beleg neu nummerieren?"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // If the user agrees, the print state is cleared, the position is inserted
                        // at the insert point and the whole document is renumbered.
                        beleg.Ausgedruckt = false;
                        beleg.Positionen.Insert(einfügeIndex, pos);
                        buNummerieren_Click(null, null);
                    }
                    // When the position still has no number, because the user said No or
                    // renumbering gave none, it is deleted and nothing else happens.
                    if (arPos.BelegPositionsNummer == null || arPos.BelegPositionsNummer == "")
                    {
                        pos.Delete();
                        this.lvPositionen.Refresh();
                        return false;
                    }
                }
            }
            // Skipped when the position is already in the list, e.g. after the renumbering path
            // above inserted it.
            if (beleg.Positionen.IndexOf(pos) == -1)
            {
                var zusatzPosSumme = 0;
                // When inserting before the end or in staggered mode, article positions with
                // object handling before the insert point are counted and subtracted. E.g. insert
                // point 5 with two such positions among the first five gives index 3; staggered
                // mode is cleared afterwards.
                if (staffeleinfügen || beleg.Positionen.Count != einfügeIndex)
                {
                    for (int i = 0; i < Beleg.Positionen.Count; i++)
                    {
                        if (i >= einfügeIndex)
                            break;
                        if (Beleg.Positionen[i] is IArtikelPosition)
                        {
                            IArtikelPosition arPos = (IArtikelPosition)Beleg.Positionen[i];
                            if (PositionsToolkit.HatObjektbehandlung(arPos))
                                zusatzPosSumme += 1;
                        }
                    }
                    staffeleinfügen = false;
                }

                var posIndex = einfügeIndex - zusatzPosSumme;

                // Indices outside 0 to Count are not inserted; the position is still saved below.
                if (posIndex >= 0 && posIndex <= beleg.Positionen.Count)
                    beleg.Positionen.Insert(posIndex, pos);
            }

            // Advancing the shared insert point makes the next insert land right after this
            // position.
            this.einfügeIndex++;
            pos.Save();
            ((IDatensatz)beleg).Save();

            if (pos is IArtikelPosition)
            {
                IArtikelPosition saveArPos = (IArtikelPosition)pos;

                // Artikellagerplanung durchführen...
                if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || beleg.Abgeschlossen)
                    saveArPos.Lagerplanung_buchen(true);

                // Unprinted documents are renumbered completely after each insert; printed ones
                // keep their numbers.
                if (!beleg.Ausgedruckt)
                    Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
                
                // Follow-up articles apply to positions with an article when requested; a position
                // with a bill of materials instead gets the list's follow-up articles and its
                // provisions.
                if ((saveArPos.Artikel != null) && folgeArtikelAnwenden != false)
                {
                    FolgeArtikelAnwenden(saveArPos);
                }
                else if (saveArPos.Stückliste != null)
                {
                    this.FolgeArtikelFürStücklisteAnwenden(saveArPos);
                    this.BeistellungAusStücklisteInBeleg(saveArPos);
                }
            }
            // Change notice, total weight and tax key display are refreshed after every successful
            // insert.
            this.PositionWurdeGeändert();
            GesamtGewichtberechnen(true);
            SteuerschlüsselMaskenladen();
            return true;
        }

        #endregion
        #region Formatposition

        /// <summary>
        /// Opens the text dialog without the format tab; ignored when the menu item is disabled or
        /// hidden.
        /// </summary>
        private void miText_Click(object sender, EventArgs e)
        {
            if (!this.miText.Enabled || !this.miText.Visible)
                return;
            NeueTextposition(false);
        }

        /// <summary>
        /// Creates a text position, lets the user edit it in PositionsTextDialog and inserts it
        /// only on OK; formattabZeigen controls whether the format tab is shown.
        /// </summary>
        private void NeueTextposition(bool formattabZeigen)
        {
            if (!WerteÜbernehmen())
                return;
            if (!GeschäftspartnerTest())
                return;
            // Neuer Positionstyp!
            letzterPositionsTyp = NeuPositionsTyp.Text;
            if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
                this.buNeu.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Erstellt eine neue Text-Position - F7");

            this.buNeu.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");

            // The position exists before the dialog so it can be edited there, and is deleted
            // again when the dialog is cancelled.
            ITextPosition txtPos = new BestellungTextPosition(beleg);
            
            using (PositionsTextDialog dlg = new PositionsTextDialog(txtPos, formattabZeigen))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The insert point is taken after the dialog, so a selection change made
                    // meanwhile is respected.
                    this.einfügeIndex = GetEinfügeIndex();
                    this.InsertBelegPosition(txtPos, true);
                    lvPositionen.FillListview(beleg, false);
                }
                else
                {
                    txtPos.Delete();
                }
            }
        }

        #endregion

        #region StrgF System

        /// <summary>
        /// Same text dialog but with the format tab shown; the guard checks the format position
        /// menu item, not miSteuerobjekt.
        /// </summary>
        private void miSteuerobjekt_Click(object sender, EventArgs e)
        {
            if (!this.miFormatPosition.Enabled || !this.miFormatPosition.Visible)
                return;
            NeueTextposition(true);
        }

        /// <summary>
        /// Inserts an empty text line at the insert point, but only while a position is selected;
        /// no dialog is shown.
        /// </summary>
        private void miZeileEinfügen_Click(object sender, EventArgs e)
        {
            if (this.AusgewähltePosition != null)
            {
                ITextPosition formatPos = new BestellungTextPosition(beleg);
                this.einfügeIndex = GetEinfügeIndex();
                this.InsertBelegPosition(formatPos, true);
                lvPositionen.FillListview(beleg, false);
            }
        }

        /// <summary>
        /// Replaces the purchase price of article positions with the current price from the article
        /// master, either for the selected rows or, with no selection, for all rows.
        /// </summary>
        private void miArtikelEKPaktualisieren_Click(object sender, EventArgs e)
        {
            string message;

            if (lvPositionen.SelectedIndices == null || lvPositionen.SelectedIndices.Count == 0)
                message = "Möchten sie die Einkaufspreise alle Artikel wirklich aktualisieren?";
            else
                message = "Möchten sie die Einkaufspreise der ausgewählten Artikel wirklich aktualisieren?";

            if (MessageBox.Show(this, message, "Preise aktualisieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            // Only positions of type Artikel are collected; text, catalogue and other rows are
            // skipped.
            System.Collections.Generic.List<IArtikelPosition> listPos;

            if (lvPositionen.SelectedIndices == null || lvPositionen.SelectedIndices.Count == 0)
            {
                listPos = new System.Collections.Generic.List<IArtikelPosition>(lvPositionen.Items.Count);
                // The list's capacity equals the row count set just above, so this walks every
                // list view row.
                for (int i = 0; i < listPos.Capacity; i++)
                {
                    IArtikelPosition pos = lvPositionen.Items[i].Tag as IArtikelPosition;
                    if (pos != null && pos.PositionsTyp == PositionsTyp.Artikel)
                        listPos.Add(pos);
                }
            }
            else
            {
                listPos = new System.Collections.Generic.List<IArtikelPosition>(lvPositionen.SelectedIndices.Count);
                for (int i = 0; i < listPos.Capacity; i++)
                {
                    IArtikelPosition pos = lvPositionen.Items[lvPositionen.SelectedIndices[i]].Tag as IArtikelPosition;
                    if (pos != null && pos.PositionsTyp == PositionsTyp.Artikel)
                        listPos.Add(pos);
                }
            }

            int updateCount = 0;
            for (int i = 0; i < listPos.Count; i++)
            {
                IArtikelPosition pos = listPos[i];
                decimal ekp = pos.EKP;
                WaWi.Artikel.Artikelstamm.Artikel artikel = null;
                // The article is reloaded from the master so the latest purchase price is
                // compared, not the one held by the position.
                if (pos.Artikel != null)
                    artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(pos.Artikel.ID);
                if (artikel != null)
                {
                    decimal artikelEK = artikel.EKP;
                    // Only differing prices are written and counted; each changed position is
                    // saved on its own.
                    if (ekp != artikelEK)
                    {
                        updateCount++;
                        pos.EKP = artikelEK;
                        pos.Save();
                    }
                }
            }

            // E.g. 2 of 5 collected positions differing gives "2 von 5"; the selection handler is
            // rerun so dependent displays show the new prices.
            if (updateCount > 0 && listPos.Count > 0)
            {
                PositionWurdeGeändert();
                this.lvPositionen_SelectedIndexChanged(lvPositionen, EventArgs.Empty);

                message = string.Format("Es wurden {0} von {1} Artikelposition(en) aktualisiert.", updateCount, listPos.Count);
            }
            else
                message = "Es wurden keine Artikelpositionen aktualisiert.";

            MessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Lieferantenartikel

        /// <summary>
        /// Adds supplier catalogue positions in a loop while the dialog asks for another one, like
        /// the bill-of-materials handler.
        /// </summary>
        private void miKatalogartikel_Click(object sender, EventArgs e)
        {
            if (!miKatalogartikel.Enabled || !miKatalogartikel.Visible)
                return;
            if (!WerteÜbernehmen())
                return;
            if (!GeschäftspartnerTest())
                return;
            // Neuer Positionstyp.
            letzterPositionsTyp = NeuPositionsTyp.Lieferantenartikel;
            // The button text is reset only with the last-type setting, while the tooltip is
            // always set to the catalogue text.
            if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
                this.buNeu.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");
            this.buNeu.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Erstellt eine neue Katalogartikel-Position - F7");

            this.einfügeIndex = GetEinfügeIndex();

            try
            {
                IArtikelPosition pos;
                bool nochmal = true;
                bool erstesMal = true;

                while (nochmal)
                {
                    if (!EinfügeTest(erstesMal))
                        break;
                    erstesMal = false;

                    pos = new BasisArtikelPosition(beleg, PositionsTyp.Katalogartikel);
                    pos.Save();
                    // The dialog gets the saved placeholder, the insert point, the sales caller
                    // flag and a start quantity of 1.
                    using (LieferantenartikelAuswahlDialog dlg = new LieferantenartikelAuswahlDialog(pos, true, einfügeIndex, IstVerkaufsbelegeAufrufer, 1m))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // When the dialog changed the document currency and the document has
                            // no positions yet, the currency, rate, rate date, window title and
                            // currency label on the form are refreshed.
                            if (dlg.BelegwährungWurdeVerändert && this.Beleg.Positionen.Count == 0)
                            {
                                cobWährung.SetSelectedValueDBKey(beleg.Währung.ID);
                                tbKurs.Value = beleg.Kurs;
                                dateKurs.ZephirValue = beleg.KursDatum.Date;
                                this.Text = MakeWindowTitle(beleg);
                                tbWährung.Text = WährungAnzeige;
                            }

                            // Drawing number and version are filled from the catalogue article
                            // only when the position holds an empty string; a null value is left
                            // as it is.
                            if (pos.Zeichnungsnummer != null && pos.Zeichnungsnummer == "" &&
                                pos.Lieferantenartikel != null && pos.Lieferantenartikel.Zeichnungsnummer != null
                                && pos.Lieferantenartikel.Zeichnungsnummer != "")
                                pos.Zeichnungsnummer = pos.Lieferantenartikel.Zeichnungsnummer;

                            if (pos.Version != null && pos.Version == "" &&
                                pos.Lieferantenartikel != null && pos.Lieferantenartikel.Version != null
                                && pos.Lieferantenartikel.Version != "")
                                pos.Version = pos.Lieferantenartikel.Version;

                            pos.LebenslaufErzeugen = pos.Artikel != null && pos.Artikel.BasisArtikel.Lebenslauf;

                            this.InsertBelegPosition(pos, true);
                        }
                        else
                            pos.Delete();
                        nochmal = dlg.Nächster;
                    }
                    // List view and tax key display are refreshed after every round, including
                    // cancelled ones.
                    lvPositionen.FillListview(beleg, false);
                    SteuerschlüsselMaskenladen();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Activating a row, e.g. by double click or Enter, opens it for editing.
        /// </summary>
        private void lvPositionen_ItemActivate(object sender, System.EventArgs e)
        {
            this.Bearbeiten();
        }

        #endregion

        /// <summary>
        /// Exposes the positions list as the form's active list view.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get { return lvPositionen; }
        }

        /// <summary>
        /// Returns true when the form may be left; false keeps it open. Sets fehlerBeimSpeichern
        /// when saving itself failed, which OnClosing reads.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            this.fehlerBeimSpeichern = false;
            // Nothing is asked for deleted documents, outside edit mode, or while
            // skipSpeicherabfrage is set.
            if (this.beleg.IsDeleted || !this.editiermodus || this.skipSpeicherabfrage)
                return true;
            if (!WerteÜbernehmen())
                return false;

            // A document without positions, with delete permission and not a template, is offered
            // for deletion; the default button is No.
            if (base.PermSet.Delete && this.beleg.Positionen.Count == 0 && !BelegTypen.IsVorlagebeleg(this.beleg.BelegTyp))
            {
                System.Windows.Forms.DialogResult dr = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Beleg enthält keine Positionen. Soll er gelöscht werden?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                switch (dr)
                {
                    case DialogResult.Yes:
                        try
                        {
                            // Yes deletes the document and closes the form; a failing delete is
                            // reported and keeps the form open.
                            this.beleg.Delete();
                            this.Close();
                            return true;
                        }
                        catch (ApplicationException ex)
                        {
                            ZephirEvents.Notification(ex);
                            return false;
                        }
                        
                    case DialogResult.No:
                        // No keeps the empty document and saves it only if it is new or changed.
                        if (this.beleg.Modified || this.beleg.IsNew)
                            return this.Speichern();
                        return true;
                    case DialogResult.Cancel:
                        return false;
                    default:
                        throw new Exception();
                }
            }
            else
            {
                try 
                {
                    // Verification and serial number checks raise ApplicationException for
                    // incomplete data; the user may still save with OK or stay with Cancel.
                    this.beleg.BelegVerifizieren();

                    foreach (IArtikelPosition pos in this.beleg.ArtikelPositionen)
                    {
                        Belege.SerialTest(pos);
                    }
                }
                catch (ApplicationException ex)
                {
                    if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} Wollen Sie den Beleg trotzdem speichern?", ex.Message), WindowsControlLibrary.Globalization.Sprachtools.Translate("Beleg unvollständig"), MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }

                if (this.beleg.Modified || this.beleg.IsNew)
                {
                    // A failed save is remembered so OnClosing can tell it apart from a refusal by
                    // the user.
                    this.fehlerBeimSpeichern = !this.Speichern();
                    return !this.fehlerBeimSpeichern;
                }
            }
            return true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // While the base handler runs, any Speicherabfrage call returns true at once because
            // of this flag, so the question is asked only once below.
            this.skipSpeicherabfrage = true;
            base.OnClosing (e);
            this.skipSpeicherabfrage = false;

            isClosing = true;
            // Closing is cancelled only when the user refused; if saving failed, the form still
            // closes.
            if (!this.Speicherabfrage() && !fehlerBeimSpeichern)
                e.Cancel = true;
            isClosing = false;
            this.fehlerBeimSpeichern = false;
            // After closing, an open purchase or sales document list, matching the document type,
            // is told to search again.
            if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                Form frm = WindowsControlLibrary.Base.MdiHelper.CheckFormularInstance_ReturnForm(
                    typeof(EinkaufsModul.EinkaufsBelegeFormular), "Einkaufsbelege", !this.ueberfuehrtzumweiterverwenden);
                if (frm != null)
                    ((EinkaufsModul.EinkaufsBelegeFormular)frm).SucheBeginnen();
            }
            else
            {
                Form frm = WindowsControlLibrary.Base.MdiHelper.CheckFormularInstance_ReturnForm(
                    typeof(VerkaufsModul.VerkaufsBelegeFormular), "Verkaufsbelege", !this.ueberfuehrtzumweiterverwenden);
                if (frm != null)
                    ((VerkaufsModul.VerkaufsBelegeFormular)frm).SucheBeginnen();
            }
            // The flag is reset so the next close uses the normal lookup again.
            this.ueberfuehrtzumweiterverwenden = false;
        }

        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Before the base handler processes the exit button, a changed address flag is cleared
            // when the document has no delivery addresses.
            if (e.Button == this.buBeenden && anschriftGeändert && this.Beleg.Lieferanschriften.Count == 0)
                this.anschriftGeändert = false;

            base.OnToolbarButtonClick(e);

            // The base handler runs first; the take-over, transfer, complete and send buttons are
            // handled here afterwards.
            if (e.Button == buÜbernehmen)
            {
                // The take-over runs between BeginWait and EndWait; EndWait is skipped if
                // BelegÜbernahme throws.
                Toolkit.BeginWait();
                BelegÜbernahme();
                Toolkit.EndWait();
            }
            else if (e.Button == buÜberführen)
                ÜberführungsMenuAnzeigen();
            else if (e.Button == buAbschließen)
                FunktionsMenuAnzeigen();
            else if (e.Button == buSenden)
            {
                this.BelegSenden();
            }
        }
    }

}
