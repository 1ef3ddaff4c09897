/*
 * Backs a document editing form with the routines for changing its positions and saving it:
 * deleting, moving and GAEB-sorting positions, rescaling prices after an exchange-rate change,
 * spreading a new total over position discounts, recalculating withholding tax keys and switching
 * return document types. All of them work on the shared `beleg` field and, after a change, call
 * PositionWurdeGeändert to refresh the totals, tax and due-date fields from the document's
 * recalculated statistics. Some controls are locked depending on document type and position count,
 * through PositionsanzahlGeändert, ProtectGeschäftspartner and ProtectControls. Closing runs
 * Speicherabfrage, which takes over the entered values, may offer to delete an empty document,
 * verifies it and then calls Speichern. Speichern can switch the return type, refuses a blocked
 * supplier and otherwise renumbers, sorts and saves the document before updating stock planning.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using System.Collections.Generic;
using WindowsControlLibrary.Interfaces;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : ZephirBaseForm2, WaWi.Belege.Interfaces.IBelegFormular
    {

        /// <summary>
        /// Löscht die Positionen in der PosList und in der ArPosList.
        /// </summary>
        private void PositionenLöschen(List<IPosition> Poslist, List<IArtikelPosition> Aposlist, bool Bestandsführung, bool Rückbuchung)
        {
            // Declared outside the try so the catch can roll back; it stays null when
            // BeginTransaction itself throws, and the rollback is then skipped.
            IDbTransaction transaction = null;
            try
            {
                // Starts empty and is handed to DelDel, the only code here that can add to it; its
                // documents later get their delivery deadlines recalculated.
                Dictionary<int, IBeleg> Belegdic = new Dictionary<int, IBeleg>();

                transaction = dbConn.BeginTransaction();
                foreach (IPosition pos in Poslist)
                {
                    // The cast makes the call bind to the Delete declared on
                    // BestellungTextPosition; every other position is deleted through the
                    // interface.
                    BestellungTextPosition bt = pos as BestellungTextPosition;
                    if (bt != null)
                    {
                        bt.Delete();
                    }
                    else
                    {
                        pos.Delete();
                    }
                }

                // A first DelDel pass runs with the flag false, and only if it returns true does a
                // second pass run with true; both run inside the same transaction as the position
                // deletes.
                if (DelDel(Aposlist, Belegdic, false, Bestandsführung, Rückbuchung))
                {
                    DelDel(Aposlist, Belegdic, true, Bestandsführung, Rückbuchung);
                }

                // The deletions are final once this commit passes; the renumbering, refresh and
                // saves below run after it.
                transaction.Commit();

                // Printed documents keep their position numbers; only unprinted ones are fully
                // renumbered.
                if (!beleg.Ausgedruckt)
                {
                    WaWi.Belege.Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
                }

                // Totals are refreshed before the tax masks and the partner lock, which depends on
                // how many article positions remain.
                PositionWurdeGeändert();
                SteuerschlüsselMaskenladen();
                PositionsanzahlGeändert();

                beleg.Save();

                // Lieferzeiten der zugehörigen Aufträge ggf. anpassen
                foreach (IBeleg b in Belegdic.Values)
                {
                    // Rüst and Lieferschein documents pass true to the deadline calculation; the
                    // due date is quick-saved only when the calculation reports a change.
                    if (b.NeueLieferfristBerechnen(BelegTypen.IstRüstbeleg(b.BelegTyp) || BelegTypen.IsLieferschein(b.BelegTyp)))
                    {
                        b.QuickSave(QuickSaveEnumBeleg.dateFaellig);
                    }
                }

                // Refreshed a second time so the fields reflect the saved document and any changed
                // deadlines.
                PositionWurdeGeändert();

                // Sending stays possible only while the document still has positions.
                if (tsSenden != null && beleg != null)
                    tsSenden.Enabled = beleg.Positionen.Count > 0;
            }
            catch (Exception e)
            {
                if (transaction != null)
                    transaction.Rollback();

                // Resynchronises the controller with the rolled-back database state.
                belegController.SYNC_after_Rollback(true);

                // ZephirIllegalOperationException is shown as a plain warning with its message;
                // any other exception is passed whole to the notification.
                if (e is ZephirIllegalOperationException)
                    ZephirEvents.Notification(e.Message, Sprachtools.S_Achtung, MessageBoxIcon.Exclamation);
                else
                    ZephirEvents.Notification(e);

                // Rebuilds the list from `beleg` so the view matches the state after the rollback.
                lvPositionen.FillListview(beleg, false);
            }
        }

        /// <summary>
        /// Rescales every article unit price from AlterKurs to the rate now held in tbKurs.Tag,
        /// saving each position.
        /// </summary>
        private void PositionenUmrechnen(decimal AlterKurs)
        {
            decimal kurs = Convert.ToDecimal(tbKurs.Tag);
            // When the currency label's flag is false the rate is stored the other way round and
            // is inverted, e.g. a tag of 2 becomes 0.5; a zero rate makes this decimal division
            // throw.
            if (!(bool)laWährung.Tag)
                kurs = decimal.One / kurs;

            // A zero old rate is replaced by one. Example: old 0.5, new 0.6 gives factor 1.2, so a
            // price of 10 becomes 12.000000.
            decimal faktor = kurs / (AlterKurs != decimal.Zero ? AlterKurs : decimal.One);

            for (int i = 0; i < beleg.ArtikelPositionen.Count; i++)
            {
                IArtikelPosition ap = beleg.ArtikelPositionen[i];
                ap.EinzelPreis = FMath.Round(ap.EinzelPreis * faktor, 6);
                ap.Save();
            }
        }

        /// <summary>
        /// Decides whether the business partner may still be changed, then reapplies partner
        /// protection and the negative-position check.
        /// </summary>
        private void PositionsanzahlGeändert()
        {
            // Supplier orders and purchases lock the partner as soon as any article position
            // exists.
            if ((beleg.BelegTyp == BelegTyp.Lieferantenbestellung || beleg.BelegTyp == BelegTyp.Einkauf)
                && beleg.ArtikelPositionen.Count > 0)
            {
                ucGeschäftspartner.GeschäftspartnerÄnderbar = false;
            }
            else
            {
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    // For other types a single position with a follow-up position locks the
                    // partner; this early return also skips ProtectGeschäftspartner and
                    // PositionIstNegativ.
                    if (pos.HatFolgeposition)
                    {
                        ucGeschäftspartner.GeschäftspartnerÄnderbar = false;
                        return;
                    }
                }
                ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            }

            ProtectGeschäftspartner();

            PositionIstNegativ();
        }

        private decimal PositonsrabattÄndern(decimal NeuerGesamtpreis)
        {
            // The share to take off each position comes from the raw total, minus the document
            // discount, plus the energy surcharge, compared with the new total. The raw total is
            // taken in the display currency at 2 decimals, the same as the entered total. The same
            // percentage is then applied to every article position.
            decimal abzuziehend = FMath.RabattBerechnen(FMath.ProzentAufschlagen(FMath.ProzentAbschlagen(beleg.BW_zu_GUI(beleg.RohGesamtWert, 2, null), beleg.BelegRabatt), beleg.EnergiekostenZuschlag), NeuerGesamtpreis);

            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                // The position's target total is its current total reduced by the common share,
                // e.g. 200 with a 10 percent share gives 180.
                decimal divisor = FMath.ProzentAbschlagen(pos.GesamtPreis, abzuziehend);

                // PositionsRabattBerechnen turns the target total, unit price, quantity per price,
                // quantity and sales-unit flag into a discount, rounded to 4 places.
                pos.Rabatt = FMath.Round(WaWi.Belege.Base.Belege.PositionsRabattBerechnen(divisor, pos.EinzelPreis, pos.MengeProPreis, pos.Menge, pos.bVerkaufseinheitAusgewählt), 4);

                // A target above the undiscounted price would need a negative discount; it is
                // clamped to 0, so that position keeps its full price.
                if (pos.Rabatt < 0) pos.Rabatt = 0;

                pos.Save();
            }
            beleg.SetModified();
            beleg.Save();

            // Returns the recalculated total, which can differ from the entered one because of
            // rounding and clamping.
            return beleg.Gesamtwert;
        }

        /// <summary>
        /// Runs the serial-number test for a position and colours the selected row by the result:
        /// coral on failure, window colour on success.
        /// </summary>
        private bool PositionTesten(IArtikelPosition Pos)
        {
            try
            {
                // With no selected row this indexing throws; that exception, like any other except
                // ZephirIllegalOperationException, is swallowed by the outer catch and the method
                // returns true.
                ListViewItem pl1 = CurrentPositionenListview.SelectedItems[0];
                try
                {
                    WaWi.Belege.Base.Belege.SerialTest(Pos);
                    pl1.BackColor = SystemColors.Window;
                    return true;
                }
                catch (ZephirIllegalOperationException)
                {
                    pl1.BackColor = Color.LightCoral;
                    return false;
                }
            }
            catch (Exception et)
            {
                string ztstr = et.Message;
            }
            return true;
        }

        private void PositionVerschieben(bool Up)
        {
            // Moving positions requires edit permission.
            if (!PermSet.Edit)
                return;

            WaWi.Belege.Interfaces.IPosition Pos = AusgewähltePosition;
            if (Pos != null)
            {
                // The index is taken before removal; afterwards Count is one less. Example with
                // three positions: moving index 1 down gives 2 (the end); moving index 2 down
                // stays 2, so the last position stays last.
                int idx = beleg.Positionen.IndexOf(Pos);
                beleg.Positionen.Remove(Pos);
                if (Up)
                {
                    if (idx > 0) idx--;
                }
                else if (idx < beleg.Positionen.Count)
                    idx++;

                beleg.Positionen.Insert(idx, Pos);
                // Every number is cleared so the renumbering below assigns them afresh in the new
                // list order.
                foreach (IPosition Position in beleg.Positionen)
                {
                    Position.BelegPosition = 0;
                }

                // Printed documents only get their internal index updated; unprinted ones are
                // renumbered completely.
                if (Pos.Beleg.Ausgedruckt)
                    WaWi.Belege.Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.NurIndex);
                else
                    WaWi.Belege.Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);

                // The insertion index follows the moved position, so the next new position is
                // placed relative to it.
                EinfügeindexSetzen(einfügeIndex = idx);
                lvPositionen.FillListview(beleg, false);
            }
        }

        /// <summary>
        /// Recalculates the document statistics and copies them into the totals, tax, skonto and
        /// due-date fields, using `wnks` decimals for display.
        /// </summary>
        private void PositionWurdeGeändert()
        {
            beleg.UpdateStats(false);
            BelegStatistik bst = beleg.stats[beleg.DruckInBelegwährung ? 0 : 1];
            tbRohgewinn.Value = beleg.BW_zu_GUI(beleg.Rohgewinn, wnks, null);
            tbMarge.Value = beleg.Marge;
            PositionIstNegativ();

            tbBelegpreis.Value = beleg.WertAnzeigen(beleg.Gesamtwert, wnks);

            tbSkontiert1.Value = beleg.WertAnzeigen(beleg.Skontiert1, wnks);
            tbSkontiert2.Value = beleg.WertAnzeigen(beleg.Skontiert2, wnks);
            tbSkontobetrag1.Value = beleg.WertAnzeigen(beleg.Skontobetrag1, wnks);
            tbSkontobetrag2.Value = beleg.WertAnzeigen(beleg.Skontobetrag2, wnks);

            // The three tax key slots 0 to 2 each have a tax amount; the displayed tax is their
            // sum.
            decimal MwStAnteile = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[0], wnks);
            decimal VermStAnteile = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[1], wnks);
            decimal VerpStAnteile = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[2], wnks);
            tbSteuerschlüsselbetrag1.Value = MwStAnteile;
            tbSteuerschlüsselbetrag2.Value = VermStAnteile;
            tbSteuerschlüsselbetrag3.Value = VerpStAnteile;
            tbSteuer.Value = MwStAnteile + VermStAnteile + VerpStAnteile;

            // Net value per tax key; the overall net value is the sum of the three.
            decimal StschlSumme1 = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[0], wnks);
            decimal StschlSumme2 = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[1], wnks);
            decimal StschlSumme3 = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[2], wnks);

            tbStSchlGesamtwertNetto1.Value = StschlSumme1;
            tbStSchlGesamtwertNetto2.Value = StschlSumme2;
            tbStSchlGesamtwertNetto3.Value = StschlSumme3;

            tbNettoGesamtwert.Value = StschlSumme1 + StschlSumme2 + StschlSumme3;

            // Gross per key is net plus that key's tax, e.g. net 100 and tax 19 gives 119.
            StschlSumme1 += MwStAnteile;
            StschlSumme2 += VermStAnteile;
            StschlSumme3 += VerpStAnteile;

            tbStSchlGesamtwertBrutto1.Value = StschlSumme1;
            tbStSchlGesamtwertBrutto2.Value = StschlSumme2;
            tbStSchlGesamtwertBrutto3.Value = StschlSumme3;

            decimal bbetrag_dez = StschlSumme1 + StschlSumme2 + StschlSumme3;

            tbBruttoGesamtwert.Value = bbetrag_dez;
            // The base amount is the gross total minus the whole withholding tax.
            tbBasisBetrag.Value = bbetrag_dez - beleg.QStGesamtBetrag;

            dateFällig.ZephirValue = beleg.FälligkeitsDatum;
            dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;
            // A fixed delivery date is shown in red, and the menu item then offers switching back
            // to a normal date.
            if (beleg.IstFix)
            {
                dateFällig.ForeColor = Color.Red;
                lbFällig.ForeColor = Color.Red;
                miLieferFix.Text = Sprachtools.Translate("Liefertermin normal");
            }
            else
            {
                dateFällig.ForeColor = Control.DefaultForeColor;
                lbFällig.ForeColor = Control.DefaultForeColor;
                miLieferFix.Text = Sprachtools.Translate("Liefertermin fix");
            }

            // Invoice-type documents do not display a confirmed due date.
            if (!BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
                datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;

            GesamtGewichtberechnen();
            tbWährung.Text = WährungAnzeige;
        }

        /// <summary>
        /// Locks the totals, calculation and skonto panels and the per-key fields; withholding tax
        /// controls are locked only when withholding tax is enabled, and the location control only
        /// for documents that are not main documents.
        /// </summary>
        private void ProtectControls()
        {
            SetEditable(panelGesamtwerte, false);
            SetEditable(panelKalkulation, false);
            tbStSchlGesamtwertNetto1.Protected = true;
            tbStSchlGesamtwertNetto2.Protected = true;
            tbStSchlGesamtwertNetto3.Protected = true;
            tbSteuerschlüsselbetrag1.Protected = true;
            tbSteuerschlüsselbetrag2.Protected = true;
            tbSteuerschlüsselbetrag3.Protected = true;
            tbStSchlGesamtwertBrutto1.Protected = true;
            tbStSchlGesamtwertBrutto2.Protected = true;
            tbStSchlGesamtwertBrutto3.Protected = true;
            SetEditable(panelSkonti, false);

            if (fibuParam.Quellensteuermöglich)
            {
                lvQuellensteuer.Protected = true;
                tbQStGesamtbetrag.Protected = true;
                tbQStZahlbetrag.Protected = true;
                lvQStbefreiung.Protected = true;
                ucOrtQStGwSt.Protected = !BelegTypen.IsHauptbeleg(beleg.BelegTyp);
            }

            SteuerschlüsselMaskenladen();

            ProtectGeschäftspartner();
        }

        /// <summary>
        /// Only supplier orders and purchases are handled: the partner, address and contact are
        /// locked while article positions exist and unlocked when none do; all other types are left
        /// unchanged.
        /// </summary>
        private void ProtectGeschäftspartner()
        {
            switch (beleg.BelegTyp)
            {
                case BelegTyp.Lieferantenbestellung:
                case BelegTyp.Einkauf:
                    bool isProtected = beleg.ArtikelPositionen.Count > 0;

                    ucAnschrift.Protected = isProtected;
                    tbLieferantAnsp.Protected = isProtected;
                    ucGeschäftspartner.ProtectedSperre = isProtected;
                    ucGeschäftspartner.Protected = isProtected;
                    break;
            }
        }

        private void Quellensteuerneuberechnung()
        {
            // Runs only in edit mode, outside loading, and with a business partner set.
            if (!Beleg.Editiermodus || isLoading || beleg.Geschäftspartner == null)
                return;

            foreach (WaWi.Belege.Interfaces.IArtikelPosition i in beleg.ArtikelPositionen)
            {
                // Only base article positions get keys; clearing-cheque positions are skipped.
                if (i is BasisArtikelPosition && i.PositionsTyp != PositionsTyp.VerrechnungsscheckPosition)
                {
                    BasisArtikelPosition bap = i as BasisArtikelPosition;
                    // Positions without an article pass a null article to the key lookup.
                    BasisArtikel ba = bap.Artikel == null ? null : bap.Artikel.BasisArtikel;

                    bap.QStSchlüsselGewinn = FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGewinn, beleg.Geschäftspartner, ba, IstVerkaufsbelegeAufrufer, fibuParam, "", "", "");
                    bap.QStSchlüsselMwSt = FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerMwSt, beleg.Geschäftspartner, ba, IstVerkaufsbelegeAufrufer, fibuParam, "", "", "");
                    // The profit-tax key also gets locations: for sales the position's delivery
                    // city, otherwise the document's address city; the branch city of the selected
                    // employee, or empty when none is selected (ID -1); and the city chosen in
                    // ucOrtQStGwSt, or empty.
                    bap.QStSchlüsselGwSt = FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGwSt, beleg.Geschäftspartner, ba, IstVerkaufsbelegeAufrufer, fibuParam,
                        IstVerkaufsbelegeAufrufer ? i.Lieferanschrift.Anschrift.Ort : beleg.Anschrift.Ort,
                        ucBearbeiter.DatensatzID == -1 ? "" : ucBearbeiter.Mitarbeiter.Niederlassunganschrift.Ort, ucOrtQStGwSt.Ort == null ? "" : ucOrtQStGwSt.Ort.Ortsname);

                    bap.Save();
                }
            }
            // The document is saved and its statistics recalculated only after every position has
            // been saved.
            beleg.Save();
            beleg.UpdateStats(false);
        }

        /// <summary>
        /// Switches a return document between its sales and purchase type, but only while it has no
        /// article positions.
        /// </summary>
        private void RetourenBelegSteuerung(bool Modus)
        {
            if (beleg.ArtikelPositionen.Count == 0)
            {
                if (Modus)
                {
                    // True turns a credit note into a purchase credit note and a return delivery
                    // note into a purchase return; other types return without refreshing the menu
                    // items.
                    switch (beleg.BelegTyp)
                    {
                        case BelegTyp.Gutschrift:
                            beleg.SetzteBelegTyp(BelegTyp.Einkaufsgutschrift);
                            break;

                        case BelegTyp.Rücklieferschein:
                            beleg.SetzteBelegTyp(BelegTyp.EinkaufRetoure);
                            break;

                        default:
                            return;
                    }
                    MenuitemsEinschalten();
                }
                else
                {
                    // False reverses the same two pairs; the menu items are not refreshed on this
                    // path.
                    switch (beleg.BelegTyp)
                    {
                        case BelegTyp.Einkaufsgutschrift:
                            beleg.SetzteBelegTyp(BelegTyp.Gutschrift);
                            break;

                        case BelegTyp.EinkaufRetoure:
                            beleg.SetzteBelegTyp(BelegTyp.Rücklieferschein);
                            break;
                    }
                }
            }
        }

        protected override void Schnelldrucken()
        {
            // The Validated handlers run first so pending entries in address, contact and general
            // group reach the document before printing.
            ucAnschrift_Validated(this, EventArgs.Empty);
            tbLieferantAnsp_Validated(this, EventArgs.Empty);
            grpAllgemein_Validated(this, EventArgs.Empty);
            BelegDrucken(false, true, false, null);
        }

        private void Selektion(WaWi.Belege.Interfaces.IPosition Pos)
        {
            if (Pos != null)
            {
                // Clears the selection of lvPositionen, then selects and focuses the row holding
                // the position in CurrentPositionenListview, if one is found.
                lvPositionen.SelectedItems.Clear();
                ListViewItem item = CurrentPositionenListview.FindByTag(Pos);
                if (item != null)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
        }

        /// <summary>
        /// All three tax key controls always get the same key type.
        /// </summary>
        protected void SetSchlüsselart(SchlüsselArt Art)
        {
            ucSteuerSchlüssel1.Schlüsselart = Art;
            ucSteuerSchlüssel2.Schlüsselart = Art;
            ucSteuerSchlüssel3.Schlüsselart = Art;
        }

        protected void ShowErträge(bool Show)
        {
            lbMarge.Visible = Show;
            lbMargePos.Visible = Show;
            lbRohgewinn.Visible = Show;
            lbRohgewinnPos.Visible = Show;
            lbPositionenAusgewählt.Visible = Show;
            tbMarge.Visible = Show;
            tbMargePos.Visible = Show;
            tbRohgewinn.Visible = Show;
            tbRohgewinnPos.Visible = Show;
            tbPositionenAusgewählt.Visible = Show;
        }

        protected void ShowPreisliste(bool Show)
        {
            laPreisliste.Visible = Show;
            cobPreisliste.Visible = Show;
        }

        protected void ShowVertreter(bool Show)
        {
            laVertreter1.Visible = Show;
            laVertreter2.Visible = Show;
            laAnteilVertreter2.Visible = Show;
            label55.Visible = Show;
            ucVertreter1.Visible = Show;
            ucVertreter2.Visible = Show;
            tbVertreterAnteil2.Visible = Show;
        }

        /// <summary>
        /// Reorders a GAEB document's positions to follow the position order of the offer they came
        /// from.
        /// </summary>
        private void Sortiere_GAEB_Positionen(bool ListViewFüllen)
        {
            if (beleg.ArtikelPositionen == null || beleg.ArtikelPositionen.Count == 0)
            {
                return;
            }
            if (beleg.IstGaebBeleg)
            {
                // The source offer is taken from the first article position's order position
                // alone.
                IBeleg Angebot = beleg.ArtikelPositionen[0].BestellungsPosition.Beleg;
                // Article positions are grouped by the number of their position in the offer;
                // SortedList keeps those numbers ascending.
                SortedList<int, List<IPosition>> posDict = new SortedList<int, List<IPosition>>();
                foreach (IArtikelPosition aPos in beleg.ArtikelPositionen)
                {
                    int aPosIndex = aPos.BestellungsPosition.BelegPosition;
                    if (posDict.ContainsKey(aPosIndex))
                    {
                        posDict[aPosIndex].Add(aPos);
                    }
                    else
                    {
                        List<IPosition> l = new List<IPosition> { aPos };
                        posDict.Add(aPosIndex, l);
                    }
                }
                // Non-article offer positions keyed by their number; a duplicate number would make
                // Add throw ArgumentException.
                SortedList<int, IPosition> aPosDict = new SortedList<int, IPosition>();
                foreach (IPosition pos in Angebot.Positionen)
                {
                    if (!(pos is IArtikelPosition))
                    {
                        aPosDict.Add(pos.BelegPosition, pos);
                    }
                }
                List<IPosition> notInserted = new List<IPosition>();
                foreach (IPosition pos in beleg.Positionen)
                {
                    if (pos is ITextPosition)
                    {
                        bool matched = false;
                        // Each text position takes the first offer text slot with equal text whose
                        // number is not yet used by an article group or an earlier text; unmatched
                        // texts go to notInserted.
                        foreach (KeyValuePair<int, IPosition> kvp in aPosDict)
                        {
                            if ((kvp.Value as ITextPosition)?.Text != (pos as ITextPosition).Text
                                || posDict.ContainsKey(kvp.Key))
                            {
                                continue;
                            }
                            List<IPosition> l = new List<IPosition> { pos };
                            posDict.Add(kvp.Key, l);
                            matched = true;
                            break;
                        }
                        if (!matched)
                        {
                            notInserted.Add(pos);
                        }
                    }
                }
                // The list is rebuilt only from the grouped positions and notInserted. Example:
                // offer text "Titel" at 1 and an article at 2 yield the text numbered 1, then the
                // article numbered 2.
                beleg.Positionen.Clear();
                int posIndex = 0;
                foreach (KeyValuePair<int, List<IPosition>> kvp in posDict)
                {
                    foreach (IPosition pos in kvp.Value)
                    {
                        // Numbering restarts at 1 and follows the offer numbers; positions in one
                        // group keep their relative order.
                        pos.BelegPosition = ++posIndex;
                        pos.SetPosition(false);
                        beleg.Positionen.Add(pos);
                    }
                }
                // Texts with no matching slot are appended after all matched positions.
                foreach (IPosition pos in notInserted)
                {
                    pos.BelegPosition = ++posIndex;
                    pos.SetPosition(false);
                    beleg.Positionen.Add(pos);
                }
                beleg.SetModified();
                if (ListViewFüllen)
                {
                    lvPositionen.FillListview(beleg, false);
                }
            }
        }

        /// <summary>
        /// Returns true when closing may go on; fehlerBeimSpeichern reports whether a save that was
        /// attempted failed.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            fehlerBeimSpeichern = false;
            // Deleted documents, read-only mode and the skip flag need no prompt.
            if (beleg.IsDeleted || !editiermodus || skipSpeicherabfrage)
                return true;

            if (!WerteÜbernehmen())
                return false;

            if (PermSet.Delete)
            {
                // An empty document is offered for deletion only with delete permission and only
                // when it is neither a template nor a cash sale.
                if (beleg.Positionen.Count == 0 && !BelegTypen.IsVorlagebeleg(beleg.BelegTyp) && !beleg.Barzahlung)
                {
                    switch (MessageBox.Show(this, Sprachtools.Translate("Der Beleg enthält keine Positionen. Soll er gelöscht werden?"), Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                    {
                        case DialogResult.Yes:
                            try
                            {
                                beleg.Delete();
                                return true;
                            }
                            catch (ApplicationException ae)
                            {
                                ZephirEvents.Notification(ae);
                            }
                            return false;

                        case DialogResult.No:
                            // Declining deletion saves only if something changed; an unchanged
                            // document closes as is.
                            if (beleg.Modified || beleg.IsNew)
                                return Speichern();
                            else
                                return true;

                        case DialogResult.Cancel:
                            return false;

                        default:
                            // Reached only for a dialog result that the three buttons cannot
                            // produce.
                            throw new NotImplementedException("new MessageBoxButton");
                    }
                }
            }


            try
            {
                // Verification and, for non-main documents, serial tests raise
                // ApplicationException on incomplete data; the user may still choose to save, and
                // Cancel aborts closing.
                beleg.BelegVerifizieren();
                if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                {
                    foreach (WaWi.Belege.Interfaces.IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        WaWi.Belege.Base.Belege.SerialTest(pos);
                    }
                }
            }
            catch (ApplicationException ae)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("{0} Möchten Sie den Beleg trotzdem speichern?", ae.Message), Sprachtools.Translate("Beleg unvollständig"),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    return false;
            }

            // Unchanged, already stored documents close without saving.
            if (beleg.Modified || beleg.IsNew)
            {
                fehlerBeimSpeichern = !Speichern();
                return !fehlerBeimSpeichern;
            }
            return true;
        }

        protected override bool Speichern()
        {
            bool auftragssperre = false;

            if (beleg.Geschäftspartner != null)
                auftragssperre = beleg.Geschäftspartner.Auftragssperre;

            BelegTyp typ = beleg.BelegTyp;

            // Return documents may have their type switched before saving, depending on called-off
            // and invoiced quantities.
            if (BelegTypen.IsRetourebeleg(typ))
            {
                // For purchase-return types the switch is off by default and turns on with mode
                // false when any position has called-off or invoiced quantity; for sales-return
                // types it is on with mode true and turns off when a position has both.
                bool isVorlageRetoure = (typ == BelegTyp.Einkaufsgutschrift || typ == BelegTyp.EinkaufRetoure);
                bool change = !isVorlageRetoure;
                bool vorlageRetoure = !isVorlageRetoure;

                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    if (isVorlageRetoure)
                    {
                        if (pos.AbgerufeneMenge != 0 || pos.InRechnung != 0)
                        {
                            change = true;
                            vorlageRetoure = false;
                            break;
                        }
                    }
                    else
                    {
                        if (pos.AbgerufeneMenge != 0 && pos.InRechnung != 0)
                        {
                            change = false;
                            vorlageRetoure = false;
                            break;
                        }
                    }
                }

                // RetourenBelegSteuerung acts only on documents without article positions, so in
                // effect only an empty credit note or return delivery note is switched here, to
                // its purchase type.
                if (change)
                    RetourenBelegSteuerung(vorlageRetoure);
            }

            // A blocked supplier on a non-transferred supplier order is never saved. If the
            // partner can still be changed, the partner and address are cleared and the user is
            // told. The method returns false, so callers can tell a blocked save from a saved one.
            if (auftragssperre && typ == BelegTyp.Lieferantenbestellung && !überfuehrt)
            {
                // The partner and address fields are cleared only when the partner can still be
                // changed and no takeover is in progress.
                if (ucGeschäftspartner.GeschäftspartnerÄnderbar && !übernehmen)
                {
                    ucGeschäftspartner.Geschäftspartner = null;
                    tbFirmenbez.Text = "";
                    tbLieferantAnsp.Text = "";
                    ucAnschrift.tbStraße.Text = "";
                    ucAnschrift.tbPostfach.Text = "";
                    ucAnschrift.tbPLZ.Text = "";
                    ucAnschrift.tbOrt.Text = "";
                    ucAnschrift.cobBundesland.SelectedID = 0;
                    ucAnschrift.cobLand.SelectedID = 4;
                    MessageBox.Show(this, Sprachtools.Translate("Der Lieferant hat eine Bestellsperre! Bitte wählen Sie einen anderen Lieferanten!"));
                }
                // The takeover flag is reset on the blocked path as well.
                übernehmen = false;
                return false;
            }
            else
            {
                try
                {
                    // Values are taken over again here because Speichern can also be called
                    // without Speicherabfrage.
                    if (!WerteÜbernehmen())
                    {
                        return false;
                    }

                    // Positions are numbered from 1 and sorted before the document is saved.
                    if (beleg.Positionen != null)
                        beleg.BelegPositionSetzen(1);

                    beleg.SortierePositionen();

                    beleg.Save();
                    // After a partner change, stock planning gets the new partner's company name,
                    // or an empty name when the partner was cleared.
                    if (ändereGP)
                    {
                        ändereGP = false;
                        if (ucGeschäftspartner.Geschäftspartner == null)
                        {
                            Lagerplanung.LieferantGeändert("", beleg.ID);
                        }
                        else
                        {
                            Lagerplanung.LieferantGeändert(ucGeschäftspartner.Geschäftspartner.FirmBez1, beleg.ID);
                        }
                    }
                    UpdateButtons();
                    this.Text = MakeWindowTitle(beleg);
                    if (beleg != null)
                    {
                        // Delivery availability is updated after every successful save;
                        // procurement documents are also checked by Überprüfe_SRE.
                        Lagerverwaltung.UpdateBelegeLieferbarkeit(beleg.ID);
                        ucGeschäftspartner.BestellungOffen = false;
                        if (beleg.TypSchlüssel == TypSchlüssel.Beschaffung)
                        {
                            Überprüfe_SRE(beleg, true);
                        }
                    }
                }
                catch (PositionIncompleteException pie)
                {
                    // The incomplete position is selected in the list before the message, so the
                    // user sees which one it is.
                    Selektion(pie.Position);
                    ZephirEvents.Notification(pie);
                    return false;
                }
                catch (ApplicationException ae)
                {
                    ZephirEvents.Notification(ae);
                    return false;
                }
                catch (Exception ex)
                {
                    // Any other exception shows only its message, and the save counts as failed.
                    ZephirEvents.Notification(ex.Message);
                    return false;
                }
            }
            // The transfer flag is reset on every path that returns true.
            überfuehrt = false;
            return true;
        }
    }
}
