/*
 * Event and keyboard handling for the document edit form: it maps configured shortcut keys and
 * clicked toolbar items to enum cases, then runs the matching form action. The header field
 * handlers copy user input into the open document object and trigger recalculation of positions
 * and totals. Shared flags such as isLoading, isChanging, editiermodus, isClosing and
 * proformaTextBoxUpdating stop handlers from reacting to values the code sets itself. Other flags
 * (nummernÄnderung, anschriftGeändert, kostenstelleChanged, vertreteranteilchanged2) record user
 * edits so that later validation steps can ask follow-up questions or write changes through.
 */
using DatabaseLibrary;
using PersonalModul;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Basisformular für verschiedene Buchungs-/Belegarten
    /// </summary>
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        /// <summary>
        /// Compares the clicked item by reference against each toolbar item in turn and returns the
        /// matching case; any item not listed, including null, yields None.
        /// </summary>
        private eIC_BEFB SelectToolStripItemClickedCase(ToolStripItem IC)
        {
            if (IC == tsBeenden)
                return eIC_BEFB.tsBeenden;
            else if (IC == tsÜbernehmenDropDown)
                return eIC_BEFB.tsÜbernehmenDropDown;
            else if (IC == tsÜbernehmen)
                return eIC_BEFB.tsÜbernehmen;
            else if (IC == tsÜberführen)
                return eIC_BEFB.tsÜberführen;
            else if (IC == tsAbschließen)
                return eIC_BEFB.tsAbschließen;
            else if (IC == tsSenden)
                return eIC_BEFB.tsSenden;
            else if (IC == tsDruckenDropDown)
                return eIC_BEFB.tsDruckenDropDown;
            else if (IC == tsNeuDropDown)
                return eIC_BEFB.tsNeuDropDown;
            else if (IC == tsBearbeiten)
                return eIC_BEFB.tsBearbeiten;
            else return eIC_BEFB.None;
        }

        /// <summary>
        /// Gives the business partner picker the focus when the form becomes visible, unless the
        /// picker is protected.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // With no logged-in user the method returns before calling the base, so VisibleChanged
            // subscribers are not notified in that case.
            if (User.Current == null)
                return;

            // Den Fokus der Geschäftspartnersuche zuweisen wenn ...
            if (Visible && !ucGeschäftspartner.Protected /* ... das Formular nicht "Protected" ist */)
                ucGeschäftspartner.Focus(); // ... Die eingebettete Geschäftspartnerauswahl bekommt den Fokus.

            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Intercepts shortcut keys before the focused control sees them; each recognised action
        /// returns true to mark the key as handled, and only keys mapped to None go on to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (SelectKeyDruckCase(keyData))
            {
                // The key is consumed even when neither the New permission nor an enabled,
                // available New drop-down allows the action, so it never falls through to the
                // focused control.
                case eKCO_BEFB.Neu:
                    if (PermSet.New || ((tsNeuDropDown.Enabled) && (tsNeuDropDown.Available)))
                        OnNeuBeide();

                    return true;
                case eKCO_BEFB.Drucken:
                    Drucken();
                    return true;
                case eKCO_BEFB.NeuMenu:
                    tsNeuDropDown.ShowDropDown();
                    return true;
                case eKCO_BEFB.Belegübernahme:
                    BelegÜbernahme();
                    return true;
                case eKCO_BEFB.Belegüberführung:
                    ÜberführungsMenuAnzeigen();
                    return true;
                case eKCO_BEFB.Belegabschließen:
                    // The menu click handlers are called directly with null sender and arguments,
                    // so each of them must work without using those parameters.
                    this.miAbschließen_Click(null, null);
                    return true;
                case eKCO_BEFB.BelegabschließenRueckgaengig:
                    // Undoing completion only clears the checkbox; whatever reacts to that
                    // checkbox does the rest.
                    cbAbgeschlossen.Checked = false;
                    return true;
                case eKCO_BEFB.Listenwechsel:
                    Listenwechsel();
                    return true;
                case eKCO_BEFB.Escape:
                    Close(); // Schließen
                    return true;
                case eKCO_BEFB.NeuArtikel:
                    miArtikel_Click(null, null);
                    return true;
                case eKCO_BEFB.NeuStückliste:
                    miStückliste_Click(null, null);
                    return true;
                case eKCO_BEFB.NeuFormatPosition:
                    miSteuerobjekt_Click(null, null);
                    return true;
                case eKCO_BEFB.NeuText:
                    miText_Click(null, null);
                    return true;
                case eKCO_BEFB.NeuKatalogArtikel:
                    this.miKatalogartikel_Click(null, null);
                    return true;
                case eKCO_BEFB.Lieferanschrift:
                    LieferanschriftBearbeiten();
                    return true;
                case eKCO_BEFB.KopieAnzeigen:
                    this.miKopieAnzeigen_Click(null, null);
                    return true;
                case eKCO_BEFB.Bearbeitungsschleife:
                    Bearbeitungsschleife();
                    return true;

                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Resolves a key chord to an action by testing the bindings in a fixed order, so when two
        /// actions share a key the earlier test wins. F4 and F6 are hard-wired here instead of read
        /// from the key bindings. Because F4 is tested before the Bearbeiten binding, a Bearbeiten
        /// binding set to F4 would run the editing loop and never switch lists.
        /// </summary>
        private eKCO_BEFB SelectKeyDruckCase(Keys KD)
        {
            if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu))
                return eKCO_BEFB.Neu;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
                return eKCO_BEFB.Drucken;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu_DropDown))
                return eKCO_BEFB.NeuMenu;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Belegübernahme))
                return eKCO_BEFB.Belegübernahme;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Belegüberführung))
                return eKCO_BEFB.Belegüberführung;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Belegabschliessen))
                return eKCO_BEFB.Belegabschließen;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegabschliessenRueckgaengig))
                return eKCO_BEFB.BelegabschließenRueckgaengig;
            else if (KD == Keys.F4)
                return eKCO_BEFB.Bearbeitungsschleife;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten))
                return eKCO_BEFB.Listenwechsel;
            else if (KD == Keys.Escape)
                return eKCO_BEFB.Escape;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuererArtikel))
                return eKCO_BEFB.NeuArtikel;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeueStüli))
                return eKCO_BEFB.NeuStückliste;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuFormatposition))
                return eKCO_BEFB.NeuFormatPosition;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuText))
                return eKCO_BEFB.NeuText;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuKatalogartikel))
                return eKCO_BEFB.NeuKatalogArtikel;
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegLieferanschriftBearbeiten))
                return eKCO_BEFB.Lieferanschrift;
            else if (KD == Keys.F6)
                return eKCO_BEFB.KopieAnzeigen;
            else return eKCO_BEFB.None;
        }


        #region GUI-Events 

        /// <summary>
        /// Copies the entered number into the document after validation and rebuilds the window
        /// title from it; nothing happens when no document is loaded.
        /// </summary>
        private void tbBelegNummer_Validated(object sender, System.EventArgs e)
        {
            if (beleg != null && tbBelegNummer != null)
            {
                beleg.BelegNummer = tbBelegNummer.Value;
                this.Text = MakeWindowTitle(beleg);
            }
        }

        /// <summary>
        /// When the second document number of a supplier liability with positions is changed, the
        /// user is offered to copy it to all follow-up documents. It does nothing outside edit mode
        /// or while the form is closing.
        /// </summary>
        private void tbBelegNummer2_Validated(Object sender, EventArgs e)
        {
            if (!editiermodus || isClosing)
                return;
            try
            {
                //prüfen, ob dies Rechnung ist
                if (beleg != null && tbBelegnummer2 != null
                    && beleg.BelegTyp == BelegTyp.Verbindlichkeit
                    && beleg.ArtikelPositionen != null && beleg.ArtikelPositionen.Count > 0
                    && beleg.BelegNummer2 != tbBelegnummer2.Text)
                {
                    // The result is grouped by document type; within each inner dictionary the key
                    // is used as the database id and the value is the number shown to the user.
                    Dictionary<BelegTyp, Dictionary<int, int>> folgebelege = beleg.FolgebelegeAusgebenAbhängigVomTyp();
                    if (folgebelege.Count > 0)
                    {
                        //dem Bearbeiter bescheid sagen, dass Folgebelege existieren
                        string ruestscheine = "", lieferscheine = "", rechnungen = "", idstring = "";
                        // Each of the three document types is looked up on its own, and a type
                        // that is missing leaves its dictionary null so its text block is skipped.
                        Dictionary<int, int> ruehscheineDictionary = folgebelege.ContainsKey(BelegTyp.Auftragseingang) ? folgebelege[BelegTyp.Auftragseingang] : null;
                        Dictionary<int, int> lieferscheineDictionary = folgebelege.ContainsKey(BelegTyp.Auftrag) ? folgebelege[BelegTyp.Auftrag] : null;
                        Dictionary<int, int> rechnungenDictionary = folgebelege.ContainsKey(BelegTyp.Verbindlichkeit_Gutschrift) ? folgebelege[BelegTyp.Verbindlichkeit_Gutschrift] : null;

                        // Counts the entries of the current group to place commas, and is reset
                        // after each group. idstring instead checks whether it is empty, so its
                        // ids run on across groups. Example: Rüstscheine {12→1005, 13→1006} and
                        // Lieferscheine {20→2001} give the lines "Rüstscheine: 1005, 1006" and
                        // "Lieferscheine: 2001", and idstring "12, 13, 20".
                        int anzahlprozeile = 0;
                        #region Rüeckscheine
                        if (ruehscheineDictionary != null)
                        {
                            ruestscheine += Sprachtools.Translate("Rüstscheine: ");
                            foreach (KeyValuePair<int, int> ruehschein in ruehscheineDictionary)
                            {
                                if (anzahlprozeile > 0)
                                    ruestscheine += ", ";

                                if (!string.IsNullOrEmpty(idstring))
                                    idstring += ", ";

                                ruestscheine += ruehschein.Value.ToString();
                                idstring += ruehschein.Key.ToString();
                                anzahlprozeile++;
                            }
                            ruestscheine += "\n";
                            anzahlprozeile = 0;
                        }
                        #endregion
                        #region Lieferscheine
                        if (lieferscheineDictionary != null)
                        {
                            lieferscheine += Sprachtools.Translate("Lieferscheine: ");
                            foreach (KeyValuePair<int, int> lieferschein in lieferscheineDictionary)
                            {
                                if (anzahlprozeile > 0)
                                    lieferscheine += ", ";
                                if (!string.IsNullOrEmpty(idstring))
                                    idstring += ", ";

                                lieferscheine += lieferschein.Value.ToString();
                                idstring += lieferschein.Key.ToString();
                                anzahlprozeile++;
                            }
                            lieferscheine += "\n";
                            anzahlprozeile = 0;
                        }
                        #endregion
                        #region Rechnungen / Verbindlichkeit
                        if (rechnungenDictionary != null)
                        {
                            rechnungen += Sprachtools.Translate("Rechnungen: ");
                            foreach (KeyValuePair<int, int> rechnung in rechnungenDictionary)
                            {
                                if (anzahlprozeile > 0)
                                    rechnungen += ", ";

                                if (!string.IsNullOrEmpty(idstring))
                                    idstring += ", ";

                                rechnungen += rechnung.Value.ToString();
                                idstring += rechnung.Key.ToString();
                                anzahlprozeile++;
                            }
                            rechnungen += "\n";
                        }
                        #endregion

                        // Only a Yes answer writes to the database. The collected id list is
                        // placed in the IN clause, and the new number is passed as a parameter.
                        if (MessageBox.Show(this, Sprachtools.Translate("Soll die Belegnummer 2 auf alle verbundenen Folgebelege übernommen werden?\n") + ruestscheine + lieferscheine + rechnungen, Sprachtools.Translate("Belegnummer 2 ändern"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                // The update runs in its own transaction. On failure it is rolled
                                // back and the exception is rethrown to the outer catch, which
                                // shows its message to the user.
                                dbConn.BeginTransaction();
                                dbConn.nonquery("UPDATE einkaufbeleg SET BelegNummer2 = @BelegNummer2 WHERE BelegID IN (" + idstring + ")", new Parameter("@BelegNummer2", tbBelegnummer2.Text));
                                dbConn.Commit();
                            }
                            catch (Exception ex)
                            {
                                dbConn.Rollback();
                                throw ex;
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                ZephirEvents.Notification(ee.Message);
            }
        }

        /// <summary>
        /// Warns once when the user types into the document number field in edit mode. The check on
        /// Focused keeps values set in code from triggering the question.
        /// </summary>
        private void tbBelegNummer_TextChanged(object sender, System.EventArgs e)
        {
            if (isLoading) return;
            if (editiermodus && tbBelegNummer.Focused && !nummernÄnderung)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Die Belegnummer sollte nicht geändert werden. Möchten Sie sie trotzdem ändern?"), Sprachtools.Translate("Belegnummer ändern"), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    // isLoading is set around the reset so that this handler, raised again by the
                    // reset, returns at once instead of asking again.
                    isLoading = true;
                    tbBelegNummer.Value = beleg.BelegNummer;
                    isLoading = false;
                    return;
                }

                // After the user agrees, the flag stays set, so later keystrokes in the field are
                // not questioned again.
                nummernÄnderung = true;
            }
        }

        private void tbBelegpreis_ContentChanged(object sender, System.EventArgs e)
        {
            BelegpreisGeändert();
        }

        /// <summary>
        /// Checks a manually typed total price, rounded to two decimals, against the document's
        /// current total converted for display. If they differ, a dialog asks how the difference is
        /// to be spread.
        /// </summary>
        private void tbBelegpreis_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!editiermodus) return;

            decimal neuerbelegpreis = Math.Round(tbBelegpreis.Value, 2);

            // Both values are rounded to two decimals before comparing, so a difference only in
            // the third decimal place counts as no change and opens no dialog.
            decimal alterbelegpreis = beleg.BW_zu_GUI(beleg.Gesamtwert, 2, null);

            if (neuerbelegpreis == alterbelegpreis)
                return;

            using (BelegpreisFestlegen bpf = new BelegpreisFestlegen())
            {
                if (bpf.ShowDialog(this) == DialogResult.OK)
                {
                    // Belegrabatt works out the document discount from the gross total before
                    // discount and the new price. It clears the energy surcharge, so the whole
                    // difference goes into the discount, and shows both values in their fields.
                    if (bpf.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.Belegrabatt)
                    {
                        beleg.BelegRabatt = FMath.Round(FMath.RabattBerechnen(beleg.BW_zu_GUI(beleg.RohGesamtWert, 2, null), neuerbelegpreis), 2);
                        beleg.EnergiekostenZuschlag = 0;
                        beleg.SetModified();
                        tbRabatt.Value = beleg.BelegRabatt;
                        tbEnergieZuschlag.Value = beleg.EnergiekostenZuschlag;
                        PositionWurdeGeändert();
                        return;
                    }
                    else
                    {
                        if (bpf.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.Positonsrabatt)
                        {
                            // Positionsrabatt and PositionseinzelpreiseÄndern first change the
                            // positions through their helper. They then write the helper's
                            // returned total back into the price field, rerun the recalculation
                            // and refill the position list.
                            tbBelegpreis.Value = beleg.WertAnzeigen2(PositonsrabattÄndern(neuerbelegpreis));
                            PositionWurdeGeändert();
                            this.lvPositionen.FillListview(beleg);
                            return;
                        }
                        else
                            if (bpf.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.PositionseinzelpreiseÄndern)
                            {
                                tbBelegpreis.Value = beleg.BW_zu_GUI(beleg.WertAnzeigen(NeuerBelegpreisFestlegen(neuerbelegpreis)), 2, null);
                                PositionWurdeGeändert();
                                this.lvPositionen.FillListview(beleg);
                                return;
                            }
                    }
                }
                else //BelegPreisÄnderungsMethode.Abbrechen
                {
                    // On cancel the field goes back to the gross or net total, depending on the
                    // document's pricing mode. e.Cancel keeps the focus in the field.
                    if (beleg.BruttoNetto == BruttoNetto.Brutto)
                        tbBelegpreis.Value = beleg.BruttoGesamtWert;
                    else
                        tbBelegpreis.Value = beleg.NettoGesamtWert;

                    e.Cancel = true;
                }
            }

        }

        /// <summary>
        /// After leaving the surcharge field, checks that the total price and base amount still lie
        /// within their fields' allowed ranges. If either is outside, it warns and sets the
        /// surcharge back to zero.
        /// </summary>
        private void tbEnergieZuschlag_Leave(object sender, System.EventArgs e)
        {
            //Eingabe prüfen
            if (tbBelegpreis.Value > tbBelegpreis.MaxValue || tbBelegpreis.Value < tbBelegpreis.MinValue ||
                tbBasisBetrag.Value > tbBasisBetrag.MaxValue || tbBasisBetrag.Value < tbBasisBetrag.MinValue)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Eingabe dieses Zuschlages führt zu einem Belegpreis außerhalb des erlaubten Bereiches. ({0} bis {1})", tbBelegpreis.MinValue, tbBelegpreis.MaxValue), Sprachtools.S_Warnung, MessageBoxIcon.Warning);
                tbEnergieZuschlag.Value = 0;
            }
        }

        /// <summary>
        /// Writes the surcharge into the document on each text change in edit mode. An empty field
        /// counts as zero, and text that cannot be parsed is ignored, so the document keeps its
        /// previous surcharge.
        /// </summary>
        private void tbEnergieZuschlag_TextChanged(object sender, System.EventArgs e)
        {
            if (!editiermodus || isChanging) return;
            try
            {
                decimal zuschlag = tbEnergieZuschlag.Text == "" ? 0 : decimal.Parse(tbEnergieZuschlag.Text);
                beleg.EnergiekostenZuschlag = zuschlag;
                // isChanging is set only around the modification and recalculation, so a
                // TextChanged raised during that work returns at once instead of starting again.
                isChanging = true;
                beleg.SetModified();
                PositionWurdeGeändert();
                isChanging = false;
            }
            catch (FormatException)
            {

            }
        }

        /// <summary>
        /// Recalculates once more after validation, except while the form is closing.
        /// </summary>
        private void tbEnergieZuschlag_Validated(object sender, System.EventArgs e)
        {
            if (!isClosing)
                PositionWurdeGeändert();
        }

        /// <summary>
        /// Mirrors the current exchange rate value into the field's Tag on every text change.
        /// </summary>
        private void tbKurs_TextChanged(System.Object sender, System.EventArgs e)
        {
            tbKurs.Tag = tbKurs.Value;
        }

        /// <summary>
        /// Marks the address as changed when the supplier contact text differs from the document's.
        /// This applies only to main documents that are neither orders nor complaints. The flag is
        /// only ever set here, never cleared.
        /// </summary>
        private void tbLieferantAnsp_Validated(object sender, System.EventArgs e)
        {
            if (beleg == null ||
                !BelegTypen.IsHauptbeleg(beleg.BelegTyp) ||
                beleg.BelegTyp == BelegTyp.Bestellung ||
                beleg.BelegTyp == BelegTyp.Reklamation ||
                tbLieferantAnsp.Text == beleg.LieferantenAnsp)
                return;

            anschriftGeändert = true;
        }

        /// <summary>
        /// Keeps the pro forma amount and its percentage in step. The shared
        /// proformaTextBoxUpdating flag stops the percentage handler, raised by this update, from
        /// writing the amount back. With a gross total of zero the percentage is fixed at 100.
        /// </summary>
        private void tbProformabetrag_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (proformaTextBoxUpdating)
                return;

            try
            {
                proformaTextBoxUpdating = true;
                if (beleg.BruttoGesamtWert == 0)
                {
                    tbProformabetragProzent.Value = 100;
                }
                else
                {
                    // Example: gross 200 and amount 50 give 25 %. When printing is not in the
                    // document currency, the result is multiplied by the rate, so a rate of 1.1
                    // gives 27.5 %. Only FormatException is caught here.
                    decimal prozent = 100 * tbProformabetrag.Value / beleg.BruttoGesamtWert;
                    if (!beleg.DruckInBelegwährung)
                        prozent *= beleg.Kurs;
                    tbProformabetragProzent.Value = prozent;
                }
            }
            catch (FormatException)
            {
            }
            finally
            {
                proformaTextBoxUpdating = false;
            }
        }

        /// <summary>
        /// Reverse direction of the amount handler: 25 % of a gross total of 200 gives 50. Without
        /// document-currency printing it is divided by the rate, so a rate of 1.1 gives about
        /// 45.45.
        /// </summary>
        private void tbProformabetragProzent_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (proformaTextBoxUpdating)
                return;

            try
            {
                proformaTextBoxUpdating = true;
                decimal betrag = (tbProformabetragProzent.Value * beleg.BruttoGesamtWert / 100);
                if (!beleg.DruckInBelegwährung)
                    betrag /= beleg.Kurs;
                tbProformabetrag.Value = betrag;
            }
            catch (FormatException)
            {
            }
            finally
            {
                proformaTextBoxUpdating = false;
            }
        }

        /// <summary>
        /// Handles the discount field the same way as the surcharge: empty text means zero,
        /// unparsable text is ignored, and isChanging guards the recalculation against re-entry.
        /// </summary>
        private void tbRabatt_TextChanged(object sender, System.EventArgs e)
        {
            if (!editiermodus || isChanging) return;
            try
            {
                decimal rabatt = tbRabatt.Text == "" ? 0 : decimal.Parse(tbRabatt.Text);
                beleg.BelegRabatt = rabatt;
                isChanging = true;
                beleg.SetModified();
                PositionWurdeGeändert();
                isChanging = false;
            }
            catch (FormatException)
            {

            }
        }

        private void tbRabatt_Validated(object sender, System.EventArgs e)
        {
            if (!isClosing)
                PositionWurdeGeändert();
        }

        /// <summary>
        /// Same range check as for the surcharge. A discount that pushes the total price or base
        /// amount outside the allowed range is reset to zero after a warning.
        /// </summary>
        private void tbRabatt_Leave(object sender, System.EventArgs e)
        {
            //Eingabe prüfen
            if (tbBelegpreis.Value > tbBelegpreis.MaxValue || tbBelegpreis.Value < tbBelegpreis.MinValue ||
                tbBasisBetrag.Value > tbBasisBetrag.MaxValue || tbBasisBetrag.Value < tbBasisBetrag.MinValue)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Eingabe dieses Rabattes resultiert in einem Belegpreis außerhalb des erlaubten Bereiches. ({0} bis {1})", tbBelegpreis.MinValue, tbBelegpreis.MaxValue), Sprachtools.S_Warnung, MessageBoxIcon.Warning);
                tbRabatt.Value = 0;
            }
        }

        /// <summary>
        /// Flags a change of the second agent's share only when the user edits it (field focused,
        /// not loading) and the document has article positions.
        /// </summary>
        private void tbVertreterAnteil2_ContentChanged(System.Object sender, System.EventArgs e)
        {
            if (!isLoading && ((Control)sender).ContainsFocus && beleg.ArtikelPositionen.Count != 0)
            {
                vertreteranteilchanged2 = true;
            }
        }

        /// <summary>
        /// Yes writes the new share into every article position and saves each one at once. No just
        /// drops the change. Cancel keeps both the focus and the flag, so the question comes again
        /// at the next validation.
        /// </summary>
        private void tbVertreterAnteil2_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (vertreteranteilchanged2 && beleg.ArtikelPositionen.Count != 0)
            {
                switch (MessageBox.Show(this, Sprachtools.Translate("Der Anteil von Vertreter 2 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        vertreteranteilchanged2 = false;
                        foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                        {
                            pos.VertreterAnteil2 = tbVertreterAnteil2.Value;
                            pos.Save();
                        }
                        break;

                    case DialogResult.No:
                        vertreteranteilchanged2 = false;
                        break;

                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs only with a user set. The general tab shows the different-delivery-address label
        /// for orders. The invoicing tab hides the invoicing hint for liability invoices. The tab
        /// control then gets a fixed height for the selected tab, and tabs not listed get the same
        /// height as the invoicing tab.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (user != null)
            {
                if (tcFormular.SelectedTab == tabPageAllgmein)
                {
                    if (beleg.BelegTyp == BelegTyp.Auftrag)
                        lbAbweichendeLieferanschrift.Visible = Hat_Abweichende_Lieferanschrift();
                }
                else if (tcFormular.SelectedTab == tabPageFaktura)
                {
                    if (beleg.BelegTyp == BelegTyp.Verbindlichkeit_Rechnung)
                        lvFakturaHinweis.Visible = false;

                }
                if (tcFormular.SelectedTab != null)
                {
                    if (tcFormular.SelectedTab == tabPageAllgmein)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 260);
                        return;
                    }
                    else if (tcFormular.SelectedTab == tabPageDruck)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 300);
                        return;
                    }

                    else if (tcFormular.SelectedTab == tabPageLogistik)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 270);
                        return;
                    }

                    else if (tcFormular.SelectedTab == tabPageVerbuchungsschema)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 215);
                        return;
                    }
                    else if (tcFormular.SelectedTab == tabPageFaktura)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 305);
                        return;
                    }
                    else if (tcFormular.SelectedTab == tabpageQuellensteuer)
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 260);
                        return;
                    }
                    else
                    {
                        tcFormular.Size = new Size(tcFormular.Size.Width, 305);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the New menu at the mouse position when the position list has no selection, then
        /// disposes the timer so it fires only once. If the list is already disposed, the timer is
        /// left untouched.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (!CurrentPositionenListview.IsDisposed)
                {
                    if (CurrentPositionenListview.SelectedIndices.Count == 0)
                        menuNeu.Show(CurrentPositionenListview, CurrentPositionenListview.PointToClient(Cursor.Position));
                    //Timer zerstören
                    (sender as Timer).Dispose();
                }
            }
            catch (Exception ee)
            {
                ZephirEvents.Notification(ee.Message);
            }
        }

        /// <summary>
        /// The print settings handler only enables this timer, so several changes made before it
        /// ticks lead to one run. It disables itself first. It then applies the settings, sorts and
        /// refills the positions, recalculates and refreshes the title.
        /// </summary>
        private void timerBelegDruckeinstellungen_Tick(object sender, System.EventArgs e)
        {
            timerBelegDruckeinstellungen.Enabled = false;
            if (!isLoading && editiermodus)
            {
                WerteÜbernehmen();
                beleg.SortierePositionen();
                lvPositionen.FillListview(beleg);
                PositionWurdeGeändert();
                this.Text = MakeWindowTitle(beleg);
            }
        }

        /// <summary>
        /// For main documents other than complaints and orders, compares street, PO box, postcode,
        /// city, state and country with the document's address. Once the flag is true, it stays
        /// true.
        /// </summary>
        private void ucAnschrift_Validated(object sender, System.EventArgs e)
        {
            if (beleg == null ||
                !BelegTypen.IsHauptbeleg(beleg.BelegTyp) ||
                beleg.BelegTyp == BelegTyp.Reklamation ||
                beleg.BelegTyp == BelegTyp.Bestellung)
                return;

            anschriftGeändert |= anschriftGeändert ||
                ucAnschrift.tbStraße.Text != beleg.Anschrift.Straße ||
                ucAnschrift.tbPostfach.Text != beleg.Anschrift.Postfach ||
                ucAnschrift.tbPLZ.Text != beleg.Anschrift.Plz ||
                ucAnschrift.tbOrt.Text != beleg.Anschrift.Ort ||
                ucAnschrift.cobBundesland.SelectedID != beleg.Anschrift.BundID ||
                ucAnschrift.cobLand.SelectedID != beleg.Anschrift.LandID;
        }

        /// <summary>
        /// Only when withholding tax is possible and the form is not loading. A different employee
        /// id, or none before, makes the chosen employee the document's editor. Having no selected
        /// employee changes nothing.
        /// </summary>
        private void ucBearbeiter_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (fibuParam.Quellensteuermöglich && !isLoading)
            {
                //hat der Bearbeiter / die Niederlassung geändert?
                bool bearb_geändert = false;
                if (ucBearbeiter.Mitarbeiter != null)
                {
                    if (Beleg.Bearbeiter == null || (Beleg.Bearbeiter.ID != ucBearbeiter.Mitarbeiter.ID))
                    {
                        bearb_geändert = true;
                        Beleg.Bearbeiter = ucBearbeiter.Mitarbeiter;
                    }
                }
                //hat die Niederlassung geändert?
                if (bearb_geändert)
                {
                    // Recalculating withholding tax per position is offered only for main
                    // documents that already have positions, and runs only on Yes.
                    if (beleg.Positionen.Count > 0 && BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Der Bearbeiter mit der Niederlassung wurde geändert. Soll die Quellensteuer neuberechnet werden für jede Position?"), Sprachtools.Translate("Bearbeiterauswahl geändert"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            this.Quellensteuerneuberechnung();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the print settings timer instead of applying each change right away; loading and
        /// read-only mode are ignored.
        /// </summary>
        private void ucBelegDruckeinstellungen_ContentChanged(object sender, System.EventArgs e)
        {
            if (!isLoading && editiermodus)
                timerBelegDruckeinstellungen.Enabled = true;
        }

        /// <summary>
        /// Like the agent share, this flags a cost centre change only for a focused user edit on a
        /// document that has article positions.
        /// </summary>
        private void ucDefaultKostenstelle_ContentChanged(System.Object sender, System.EventArgs e)
        {
            if (!isLoading && ((Control)sender).ContainsFocus && beleg.ArtikelPositionen.Count != 0)
            {
                kostenstelleChanged = true;
            }
        }

        /// <summary>
        /// Each default cost centre is validated together with the tax key of the same number: the
        /// first cost centre with tax key 1, and the second with tax key 2.
        /// </summary>
        private void ucDefaultKostenstelle_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenstelleÄndernFürSS(ucSteuerSchlüssel1.Steuerschlüssel, ucDefaultKostenstelle.Kostenstelle, e);

        }

        private void ucDefaultKostenstelle2_ContentChanged(System.Object sender, System.EventArgs e)
        {
            if (!isLoading && ((Control)sender).ContainsFocus && beleg.ArtikelPositionen.Count != 0)
            {
                kostenstelleChanged = true;
            }
        }

        private void ucDefaultKostenstelle2_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenstelleÄndernFürSS(ucSteuerSchlüssel2.Steuerschlüssel, ucDefaultKostenstelle2.Kostenstelle, e);
        }

        /// <summary>
        /// The third cost centre sets the same shared kostenstelleChanged flag as the first two.
        /// </summary>
        private void ucDefaultKostenstelle3_ContentChanged(System.Object sender, System.EventArgs e)
        {
            if (!isLoading && ((Control)sender).ContainsFocus && beleg.ArtikelPositionen.Count != 0)
            {
                kostenstelleChanged = true;
            }
        }

        #endregion
    }
}
