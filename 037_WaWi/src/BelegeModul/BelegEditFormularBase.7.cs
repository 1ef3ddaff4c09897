/*
 * Runs the interactive workflows of the document edit form. These are taking over items from
 * another document, showing the margin and gross profit of the selected positions, opening the
 * transfer, function and new menus under their buttons, sending, keyboard shortcuts, discount
 * edits, the delivery address list and changing the business partner. Most handlers write into the
 * shared `beleg` object and then call PositionWurdeGeändert, MaskenLaden or FillListview to bring
 * the controls back in line with it. The flags isLoading, isChanging, editiermodus and
 * inGPPickerValidating are shared state that keep handlers quiet while the code sets control
 * values itself. Takeover and sending both need a successful Speichern first and stop when it
 * returns false.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Betriebskalender;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using Stammdaten;
using WaWi.Pakete;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using Gutschrift = Belege.Gutschrift;
using WindowsControlLibrary.SpecialControls;

namespace BelegeModul
{
    public partial class BelegEditFormularBase : WindowsControlLibrary.ZephirBaseForm
    {

        /// <summary>
        /// Sets uebernehmen before any check, so the flag is set even when the button is disabled
        /// or hidden and the method returns at once. The takeover dialog opens only after Speichern
        /// succeeds. When the save fails nothing else runs and the partner picker is never
        /// protected.
        /// </summary>
        private void BelegÜbernahme()
        {
            this.uebernehmen = true;
            if (!buÜbernehmen.Enabled || !buÜbernehmen.Visible) return;
            if (!Speichern()) return;

            // Protected stays true while the dialog runs and the mask is reloaded. Both branches
            // set it back to false only after MaskenLaden.
            ucGeschäftspartner.Protected = true;

            using (BelegeFormularBase objFormular = GetBelegeFormular())
            {
                if (objFormular.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the document is marked modified and saved first, so the positions that
                    // were taken over are stored before MaskenLaden reloads the controls from
                    // beleg.
                    beleg.SetModified();
                    beleg.Save();

                    MaskenLaden();
                    // For every type except Angebot, the invoicing note list is rebuilt from the
                    // notes of the parent documents of this ID, with one row per note holding its
                    // designation and text.
                    if (beleg.BelegTyp != BelegTyp.Angebot)
                    {
                        lvFakturaHinweis.Items.Clear();
                        foreach (BelegeFakturahinweis item in BelegeFakturahinweis.GetElternBelegFakturahinweise(beleg.ID))
                        {
                            lvFakturaHinweis.Items.Add(new ListViewItem(new string[] {item.Bezeichnung, item.FakturaHinweis}));
                        }
                    }
                    ucGeschäftspartner.Protected = false;
                    UpdateButtons();
                    // checkBelegSernr ORs the negated result of PositionTesten for each position,
                    // so one failing position is enough for the single notice. The loop never
                    // stops early, so every position is still tested. For example, results true,
                    // false, true give true.
                    bool checkBelegSernr = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        checkBelegSernr |= !PositionTesten(pos);
                    }
                    if (checkBelegSernr)
                        ZephirEvents.Notification(Sprachtools.Translate("Es wurden nicht alle Seriennummern eingegeben!"));

                    // Positions are renumbered only while the document has not been printed, so a
                    // printed document keeps the numbers it was printed with.
                    if (!beleg.Ausgedruckt)
                    {
                        Belege.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
                        lvPositionen.Refresh();
                    }
                    GesamtGewichtberechnen();
                    beleg.LeaveEditmode();
                    beleg.QueryEditmode();
                    // The type key is cast to TypenSchlüssel, and any value above zero triggers
                    // the GAEB sorting.
                    if ((TypenSchlüssel) beleg.TypSchlüssel > 0)
                    {
                        Sortiere_GAEB_Positionen();
                    }
                }
                else
                {
                    // The cancel path still marks the document modified and reloads the mask with
                    // the picker protected. It tests every position but ignores the results, so no
                    // serial number notice appears.
                    beleg.SetModified();
                    ucGeschäftspartner.Protected = true;
                    MaskenLaden();
                    ucGeschäftspartner.Protected = false;
                    UpdateButtons();
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        PositionTesten(pos);
                    }
                }
                MainWindow.Select();
            }
        }

        /// <summary>
        /// Runs UpdateButtons first. When an article position is selected, its delivery address row
        /// is selected in the address list by looking up the row whose Tag is that address. After
        /// that the statistics of all selected positions are recomputed.
        /// </summary>
        private void lvPositionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            if (AusgewähltePosition != null)
            {
                IArtikelPosition arPos = AusgewählteArtikelPosition;
                if (arPos != null)
                {
                    ListViewItem lvi = lvLieferanschriften.FindByTag(arPos.Lieferanschrift);
                    if (lvi != null)
                        lvi.Selected = true;
                }
            }
            int anzahlSelectedPositionen = 0;
            IList selectedPosList = new ArrayList();

            if (beleg != null && lvPositionen.SelectedIndices != null)
            {
                {
                    IArtikelPosition pos;
                    foreach (int i in lvPositionen.SelectedIndices)
                    {
                        // Indices at or beyond Items.Count are skipped. Rows whose Tag is not an
                        // IArtikelPosition are neither collected nor counted, so the counter can
                        // be lower than the number of selected rows.
                        if (i < lvPositionen.Items.Count)
                        {
                            pos = lvPositionen.Items[i].Tag as IArtikelPosition;
                            if (pos != null)
                            {
                                selectedPosList.Add(pos);
                                anzahlSelectedPositionen++;
                            }
                        }
                    }

                    // GesamtWerteAktualisieren returns statistics for the selected positions.
                    // Entry 0 is read when the document prints in its own currency, otherwise
                    // entry 1.
                    BelegStatistik[] stats = beleg.GesamtWerteAktualisieren(selectedPosList);
                    int idx = beleg.DruckInBelegwährung ? 0 : 1;
                    decimal rohgewinn = stats[idx].Rohgewinn;
                    decimal marge = stats[idx].Marge;

                    // isLoading is raised while the three boxes are filled and is reset at the end
                    // of every call, including when beleg is null. Negative margin or profit is
                    // shown in red.
                    isLoading = true;
                    tbMargePos.Value = marge;
                    tbMargePos.ForeColor = marge < 0 ? Color.Red : Color.Black;
                    tbRohgewinnPos.Value = rohgewinn;
                    tbRohgewinnPos.ForeColor = rohgewinn < 0 ? Color.Red : Color.Black;
                    tbPositionenAusgewählt.Value = anzahlSelectedPositionen;
                  }
            }
            isLoading = false;
        }
        /// <summary>
        /// Does nothing while the transfer button is disabled or hidden. The menu opens 3 pixels
        /// below the button's rectangle. The cursor keeps its X and moves 10 pixels below the
        /// menu's top in screen coordinates, so it lands inside the menu. For a button at Y 40 with
        /// height 20, the menu opens at Y 63 and the cursor goes to client Y 73.
        /// </summary>
        private void ÜberführungsMenuAnzeigen()
        {
            if (!buÜberführen.Enabled || !buÜberführen.Visible)
                return;

            Point p = new Point(buÜberführen.Rectangle.X, buÜberführen.Rectangle.Y + buÜberführen.Rectangle.Height + 3);
            {
                System.Drawing.Point pt = Cursor.Position;
                Cursor.Position = new Point(pt.X, PointToScreen(new Point(0, p.Y + 10)).Y);
                ÜberführungsMenu.Show(this, p);
            }
        }
        /// <summary>
        /// Places the menu and cursor the same way as the transfer menu, anchored under
        /// buAbschließen, but without checking that the button is enabled or visible.
        /// </summary>
        private void FunktionsMenuAnzeigen() 
        {
            Point p = new Point(buAbschließen.Rectangle.X, buAbschließen.Rectangle.Y + buAbschließen.Rectangle.Height + 3);
            {
                System.Drawing.Point pt = Cursor.Position;
                Cursor.Position = new Point(pt.X, PointToScreen(new Point(0, p.Y + 10)).Y);
                menuFunktionen.Show(this, p);
            }
        }

        /// <summary>
        /// The total weight is recalculated with false before saving, and a failed save stops the
        /// send. Afterwards the dispatch date is shown, and the send button stays enabled only if
        /// BelegPaketTest still passes for this document.
        /// </summary>
        private void BelegSenden()
        {
            GesamtGewichtberechnen(false);
            if (!Speichern()) return;
            WaWi.Pakete.Senden.Versenden(beleg);
            dateVersendet.ZephirValue = VersandDatum;
            buSenden.Enabled = WaWi.Pakete.Senden.BelegPaketTest(beleg, dbConn, false);
        }
        /// <summary>
        /// Handles a posted message only when both Msg and WParam equal PostMsgID and LParam equals
        /// StSchlMaskeLadenID. That message refreshes the position state, the tax key mask and the
        /// position list, then returns without calling base, so it is consumed. All other messages
        /// go to base. DebuggerStepThrough keeps the debugger from stepping into this frequently
        /// called method.
        /// </summary>
        [DebuggerStepThrough]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == PostMsgID && m.WParam.ToInt32() == PostMsgID)
            {
                if (m.LParam.ToInt32() == StSchlMaskeLadenID)
                {
                    PositionWurdeGeändert();
                    SteuerschlüsselMaskenladen();
                    lvPositionen.FillListview(beleg, false);
                    return;
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Compares keyData against the configured key of each action in turn, so if two actions
        /// share a key the first match wins. Escape and F6 are fixed keys. Every match returns true
        /// so the key is consumed, and only unmatched keys reach base.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NewSomething))
            {
                // Unlike the other menus, the cursor here moves 10 pixels into the menu on both
                // axes, not only vertically.
                Point p = new Point(buNeu.Rectangle.X, buNeu.Rectangle.Y + buNeu.Rectangle.Height + 3);
                Cursor.Position = PointToScreen(new Point(p.X + 10, p.Y + 10));
                menuNeu.Show(this, p);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Apply))
            {
                BelegÜbernahme();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.TransferToNextDoc))
            {
                ÜberführungsMenuAnzeigen();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Abschlieszen))
            {
                // The click handlers are called directly with null sender and arguments, so they
                // must not rely on either.
                miAbschließen_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.BelegÖffnen))
            {
                // The open action only unchecks cbAbgeschlossen and does nothing else here.
                cbAbgeschlossen.Checked = false;
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NavigationInList))
            {
                this.Listenwechsel();
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuArtikelPos))
            {
                this.miArtikel_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NewStuecklistenPos))
            {
                this.miStückliste_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuSteuerobjektPos))
            {
                this.miSteuerobjekt_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuTextPos))
            {
                this.miText_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuKatalogArtikel))
            {
                this.miKatalogartikel_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.LieferanschriftAnzeigen))
            {
                this.LieferanschriftBearbeiten();
                return true;
            }
            else if (keyData == Keys.F6)
            {
                this.miKopieAnzeigen_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Toggles focus. From the position list it goes to the partner picker. From anywhere else,
        /// EnsureSelected is called on the position list.
        /// </summary>
        private void Listenwechsel()
        {
            if (lvPositionen.ContainsFocus)
            {
                ucGeschäftspartner.Focus();
            }
            else
                lvPositionen.EnsureSelected();
        }
      
        
        
        /// <summary>
        /// After validation the number is copied into beleg and the window title is rebuilt from
        /// the document.
        /// </summary>
        private void tbBelegNummer_Validated(object sender, EventArgs e)
        {
            beleg.BelegNummer = tbBelegNummer.Value;
            this.Text = this.MakeWindowTitle(beleg);
        }

        /// <summary>
        /// Ignored outside edit mode and while isChanging is set. isChanging blocks re-entry when
        /// PositionWurdeGeändert updates the text again.
        /// </summary>
        private void tbRabatt_TextChanged(object sender, EventArgs e)
        {
            if (!editiermodus) return;
            if (isChanging)	return;

            try
            {
                // Empty text counts as 0. Text that cannot be parsed throws FormatException, which
                // is swallowed, so BelegRabatt keeps its last valid value while the user is still
                // typing.
                decimal dec = tbRabatt.Text == "" ? 0 : decimal.Parse(tbRabatt.Text);
                beleg.BelegRabatt = dec;
                isChanging = true;
                beleg.SetModified();
                PositionWurdeGeändert();
                isChanging = false;
            }
            catch (FormatException) {}
        }

        /// <summary>
        /// The value at entry is recorded only when it lies within MinValue and MaxValue. Otherwise
        /// alterRabatt keeps its earlier value.
        /// </summary>
        private void tbRabatt_Enter(object sender, EventArgs e)
        {
            if (tbRabatt.Value >= tbRabatt.MinValue && tbRabatt.Value <= tbRabatt.MaxValue)
            {
                alterRabatt = tbRabatt.Value;
            }
        }

        /// <summary>
        /// Asks only when the value differs from the one recorded on entry. The question says
        /// "löschen" for a new value of 0 and "ändern" otherwise, and No is the default button.
        /// </summary>
        private void tbRabatt_Validated(object sender, EventArgs e)
        {
            if (alterRabatt != tbRabatt.Value)
            {
                string frage;
                if (tbRabatt.Value == 0)
                {
                    frage = Sprachtools.Translate("löschen");
                }
                else
                {
                    frage = Sprachtools.Translate("ändern");
                }
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Belegrabatt {0}?", frage),
                                   "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    // On No the old value is written back as N2 text. In edit mode this raises
                    // TextChanged, which stores that value in beleg again.
                    tbRabatt.Text = alterRabatt.ToString("N2");
                }
            }
            // Runs whether the value changed or not and whatever the answer was.
            PositionWurdeGeändert();
        }

        /// <summary>
        /// Clears the address list and refills it in the order of beleg.Lieferanschriften.
        /// </summary>
        private void LieferanschriftenLaden()
        {
            lvLieferanschriften.Empty();
            foreach (Lieferanschrift la in beleg.Lieferanschriften)
            {
                this.InsertLieferanschriftItem(la);
            }
        }
       

        private void UpdateLieferanschriftItem(Lieferanschrift la, ListViewItem lvi)
        {
            lvi.SubItems[chNummer.Index].Text = la.Nummer.ToString();
            lvi.SubItems[chName.Index].Text = la.Bezeichnung;
            lvi.SubItems[chAnsprechpartner.Index].Text = la.AnsprechpartnerName;
            lvi.SubItems[chStraße.Index].Text = la.Anschrift.Straße;
            lvi.SubItems[chOrt.Index].Text = la.Anschrift.Ort;
            // A missing transport type shows an empty cell instead of reading its transport
            // service.
            lvi.SubItems[chTransportdienst.Index].Text = la.Transportart == null ? "" : la.Transportart.Transportdienst.Bezeichnung;
            lvi.SubItems[chTransportArt.Index].Text = Sprachtools.Translate("{0}", la.Transportart);
            // A null deadline shows an empty cell, otherwise only the short date part is shown.
            lvi.SubItems[chLiefertermin.Index].Text = la.Lieferfrist == null ? "" : la.Lieferfrist.Date.ToShortDateString();
            lvi.SubItems[chLieferbedingungen.Index].Text = Sprachtools.Translate("{0}", la.Lieferbedingung);
            lvi.SubItems[chVersandInfo.Index].Text = Sprachtools.Translate("{0}", la.VersandInfo);
            
        }
        private void InsertLieferanschriftItem(Lieferanschrift la)
        {
            // One empty string per column creates every subitem up front, so
            // UpdateLieferanschriftItem can index SubItems by column index. The Tag holds the
            // address so that FindByTag and the edit handler can find it.
            ListViewItem lvi = new ListViewItem(new string[ lvLieferanschriften.Columns.Count]);
            lvi.Tag = la;
            lvLieferanschriften.Items.Add(lvi);
            this.UpdateLieferanschriftItem(la, lvi);
        }
        private void AddAnschrift()
        {
            int oldStandardlieferanschriftID = beleg.DefaultLieferanschriftID;    //Z.B. die Adresse ändert sich beim GP, aber in der Adressliste unter "Aufträgen" gibt's diese Lieferadresse schon. Siehe auch CRM
            // The new address is created bound to beleg before the dialog opens. On OK it is added
            // to the list and saved, and on cancel it is deleted.
            Lieferanschrift la = new Lieferanschrift(beleg);
            using (LieferanschriftDialog l = new LieferanschriftDialog(la, false))
            {
                if (l.ShowDialog(this) == DialogResult.OK)
                {
                    this.InsertLieferanschriftItem(la);
                    la.Save();
                }
                else
                    la.Delete();
            }

            // The question about moving positions runs after both OK and cancel.
            LieferanschriftÜbernehmenAbfrage(oldStandardlieferanschriftID, la);
        }

        private void EditAnschrift(Lieferanschrift la, ListViewItem lvi)
        {
            // The dialog's second argument is true only for the row at index 1. The row is
            // refreshed and saved only on OK.
            using (LieferanschriftDialog d = new LieferanschriftDialog(la, lvi.Index == 1))
            {
                if (d.ShowDialog(this) == DialogResult.OK)
                {
                    this.UpdateLieferanschriftItem(la, lvi);
                    la.Save();
                }
            }
        }
        private void lvLieferanschriften_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            int oldStandardlieferanschriftID = beleg.DefaultLieferanschriftID;    //Z.B. die Adresse ändert sich beim GP, aber in der Adressliste unter "Aufträgen" gibt's diese Lieferadresse schon. Siehe auch CRM
            // Uses the first selected row. A row whose Tag holds no address is sent to
            // AddAnschrift, which asks its own question, after which the question below runs again
            // with a null address.
            ListViewItem lvi = lvLieferanschriften.SelectedItems[0];
            Lieferanschrift la = (Lieferanschrift)lvi.Tag;
            if (la == null)
            {
                this.AddAnschrift();
            }
            else
            {
                this.EditAnschrift(la, lvi);
            }
            LieferanschriftÜbernehmenAbfrage(oldStandardlieferanschriftID, la);
        }

        /// <summary>
        /// Asks only when all three hold: the address's ID equals the current default, the default
        /// changed since the old ID was taken, and the document has at least one article position.
        /// For example, if the default was 5 and the dialog makes new address 8 the default, the
        /// question appears. Editing address 5 while 5 stays the default does not ask. Yes writes
        /// the address into every article position, saves each one and refills the position list.
        /// </summary>
        private void LieferanschriftÜbernehmenAbfrage(int oldStandardlieferanschriftID, Lieferanschrift la)
        {
            if (DatensatzToolkit.GetNullSafeID(la) == beleg.DefaultLieferanschriftID && oldStandardlieferanschriftID != beleg.DefaultLieferanschriftID
                && beleg.ArtikelPositionen.Count != 0)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Sie haben diese Lieferanschrift auf 'Standard' festgelegt. Sollen alle Positionen automatisch auf diese Lieferanschrift umgeschrieben werden?"),
                    Sprachtools.Translate("Lieferanschrift auf Positionen übernehmen?"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    foreach (IArtikelPosition aPos in beleg.ArtikelPositionen)
                    {
                        aPos.Lieferanschrift = la;
                        aPos.Save();
                    }
                    lvPositionen.FillListview(beleg, false);
                }
            }
        }

        private void lvLieferanschriften_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            AddAnschrift();
        }

        private void lvLieferanschriften_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Deleting needs a selected row and at least two addresses on the document. An address
            // without a business partner counts as the document's main address and is refused.
            if (lvLieferanschriften.SelectedItems.Count == 0)
                return;
            if (Beleg.Lieferanschriften.Count <= 1)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es muss mindestens eine Lieferanschrift vorhanden sein."));
                return;
            }
            Lieferanschrift la = (Lieferanschrift)lvLieferanschriften.SelectedItems[0].Tag;
            if (la.Geschäftspartner == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Hauptlieferanschrift des Belegs darf nicht gelöscht werden."));
                return;
            }
            if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Lieferanschrift wirklich löschen?"), Sprachtools.Translate("Lieferanschrift löschen"),
                MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                try
                {
                    // The database delete runs first. When it throws ZephirConstraintException,
                    // the removal from the collection and from the list is skipped, so both stay
                    // unchanged.
                    la.Delete();
                    beleg.Lieferanschriften.Remove(la);
                    lvLieferanschriften.DeleteItem(la);
                }
                catch (ZephirConstraintException)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Diese Lieferanschrift wird bereits verwendet und kann nicht gelöscht werden."));
                }
            }
        }


        /// <summary>
        /// Ignored outside edit mode. Otherwise the terms are copied into beleg, the due date is
        /// recalculated from them and the change is passed on.
        /// </summary>
        private void ucZahlungbedingungen_AuswahlGeändert(object sender, EventArgs e)
        {
            if(!editiermodus)return;
            beleg.Zahlungsbedingung = ucZahlungbedingungen.Zahlungsbedingung;
            FälligkeitsDatumAktualisieren();
            beleg.SetModified();
            PositionWurdeGeändert();
        }

        private void ucGeschäftspartner_AndererGeschäftspartnerAusgewählt(object sender, EventArgs e)
        {
            // Returns when already running, while loading or outside edit mode. The
            // non-short-circuit | evaluates all three flags. inGPPickerValidating blocks re-entry,
            // because this handler sets ucGeschäftspartner.Geschäftspartner itself.
            if(inGPPickerValidating | isLoading | !editiermodus) return;
            inGPPickerValidating = true;
            try
            {
                try
                {
                    if (ucGeschäftspartner.Geschäftspartner != null)
                    {
                        // A failed credit limit test clears the picker and shows the message. The
                        // method then carries on with no partner, so the partner and contact on
                        // the document are cleared below.
                        Belege.Belege.KreditlimitTest(this.Beleg, ucGeschäftspartner.Geschäftspartner);
                    }
                }
                catch (ZephirIllegalOperationException ex)
                {
                    ucGeschäftspartner.Geschäftspartner = null;
                    ZephirEvents.Notification(ex.Message);
                }

                this.WerteÜbernehmen(); // die Werte müssen im Betreuer-Feld eingestellt sein
                GeschäftspartnerModul.Geschäftspartner gp = ucGeschäftspartner.Geschäftspartner;
                GeschäftspartnerModul.Geschäftspartner belegGp = beleg.Geschäftspartner;
                // gp is captured once here; a prospect that is not converted is dropped from the
                // picker and from gp, so the document's partner is cleared below.
                if(gp != belegGp)
                {
                    // ändereGP is set when the picker's partner differs by reference from the
                    // document's partner. It is never reset here.
                    ändereGP = true;
                }
                // A prospect is only questioned for document types other than Angebot and
                // Lieferung. OK converts it to Standard inside its own edit mode. An
                // ApplicationException during that, or Cancel, drops the partner.
                if (gp != null && gp.Status == FiBuModul.Base.GeschäftspartnerStatus.Interessent && beleg.BelegTyp != BelegTyp.Angebot && beleg.BelegTyp != BelegTyp.Lieferung)
                {
                    if (
                        MessageBox.Show(this, Sprachtools.Translate("Sie versuchen einen Auftrag für einen Interessenten anzulegen. Möchten Sie den Status von Interessent in Kunde ändern?"),
                                        Sprachtools.Translate("Achtung"),
                                        MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        try
                        {
                            gp.QueryEditmode();
                            gp.Status = GeschäftspartnerStatus.Standard;
                            gp.GeschäftpartnerTypWandeln(gp.Status);
                            gp.LeaveEditmode();
                        }
                        catch (ApplicationException ex)
                        {
                            ucGeschäftspartner.Geschäftspartner = null;
                            gp = null;
                            ZephirEvents.Notification(ex);
                        }
                    }
                    else
                    {
                        ucGeschäftspartner.Geschäftspartner = null;
                        gp = null;
                    }
                }
                // Four cases follow. No partner clears partner and contact. The same partner ID
                // with a contact replaces only the contact. A new partner with a contact sets
                // both. No contact sets the partner and takes a contact from AnspVorauswahl.
                if (gp == null)
                {
                    beleg.Ansprechpartner = null;
                    beleg.Geschäftspartner = null;
                }
                else if (ucGeschäftspartner.Ansprechpartner != null && beleg.Geschäftspartner != null && beleg.Geschäftspartner.ID == gp.ID)
                {
                    beleg.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
                }
                else if (ucGeschäftspartner.Ansprechpartner != null)
                {
                    beleg.Geschäftspartner = gp;
                    beleg.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
                }
                else // kein Ansprechpartner eigegeben
                {
                    beleg.Ansprechpartner = null;
                    beleg.Geschäftspartner = gp;

                    // AnschriftÄnderungsDialogAktiv is switched off only while the preselected
                    // contact is assigned, and back on afterwards.
                    beleg.AnschriftÄnderungsDialogAktiv = false;
                    beleg.Ansprechpartner = Belege.Belege.AnspVorauswahl(beleg.BelegTyp, gp, false);
                    beleg.AnschriftÄnderungsDialogAktiv = true;
                }
                // The MessageBox is only shown when the first three conditions hold: addresses
                // exist, the picked partner is a KundenModul.Kunden, and the first address belongs
                // to a different partner.
                if(beleg.Lieferanschriften.Count > 0 && 
                   ucGeschäftspartner.Geschäftspartner is KundenModul.Kunden && 
                   !DatensatzToolkit.Vergleich(beleg.Lieferanschriften[0].Geschäftspartner, ucGeschäftspartner.Geschäftspartner) &&
                   MessageBox.Show(this, Sprachtools.Translate("Sie haben den Kunden geändert. Sollen alle Positionen auf die neue Lieferanschrift umgeschrieben werden?"),
                       Sprachtools.Translate("Kunde geändert"),
                       MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Each article position gets the default address and is saved. With two or
                    // more addresses the second-to-last one is then deleted; for example, with
                    // three addresses the one at index 1 is deleted.
                    foreach (IArtikelPosition aPos in beleg.ArtikelPositionen)
                    {
                        aPos.Lieferanschrift = beleg.GetDefaultLieferanschrift();
                        aPos.Save();
                    }
                    if (beleg.Lieferanschriften.Count >= 2)
                        beleg.Lieferanschriften[beleg.Lieferanschriften.Count-2].Delete();
                    lvPositionen.FillListview(beleg, false);
                }
                if (gp != null)
                {
                    // Only one warning appears. The 'Ohne' VAT mode takes precedence over a
                    // different currency, and the currency text box is only updated in the
                    // currency case.
                    if (gp.MwStBerechungsart == MwStBerechungsart.Ohne)
                    {
                            ZephirEvents.Notification(
                                Sprachtools.Translate("Der ausgewählte {0} hat die Mehrwertsteuerberechnungsart 'Ohne'. Achten Sie bitte darauf im Belegkopf entsprechende Steuerschlüssel zu hinterlegen.",
                                                      beleg.GeschäftspartnerBez), Sprachtools.Translate("Achtung: Keine Mehrwertsteuer"));
                    }
                    else if (gp.WaehrungID != User.Current.Mandant.WährungID)
                    {
                            ZephirEvents.Notification(
                                Sprachtools.Translate(
                                    "Der ausgewählte {0} hat eine abweichende Währung. Achten Sie bitte darauf im Belegkopf entsprechende Steuerschlüssel zu hinterlegen.", 
                                    beleg.GeschäftspartnerBez), Sprachtools.Translate("Achtung: Abweichende Währung"));
                        tbWährung.Text = WährungAnzeige;
                    }
                    // Copies the header values from beleg into the controls.
                    tbFirmenbez.Text = Sprachtools.Translate("{0} {1}", beleg.LieferantenBez, beleg.LieferantenBez2);
                    tbLieferantAnsp.Text = beleg.LieferantenAnsp;
                    ucAnschrift.Anschrift = beleg.Anschrift;
                    cobZahlungsart.SelectedItem = beleg.Zahlungsart;
                    ucZahlungbedingungen.Zahlungsbedingung = beleg.Zahlungsbedingung;
                    dateFällig.ZephirValue = beleg.FälligkeitsDatum;
                    dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;
                    datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;
                    dateBeleg.ZephirValue = beleg.BelegDatum;
                    cobBruttoNetto.SelectedIndex = beleg.BruttoNetto;
                    cbDirektlieferung.Checked = beleg.DirektLieferung;
                    cbNurKomplettlieferung.Checked = beleg.KomplettLieferung;
                  
                    ucDefaultKostenstelle.Kostenstelle = this.Beleg.DefaultKostenstelle;
                    ucDefaultKostenträger.Kostenstelle = this.Beleg.DefaultKostenträger;

                    // Either branch sets the supervisor picker to the partner's BetreuerID, so the
                    // picker follows the partner whenever the document has one.
                    if (this.Beleg.Geschäftspartner != null && ucBetreuer.DatensatzID == 0)
                    {
                        ucBetreuer.DatensatzID = this.Beleg.Geschäftspartner.BetreuerID;
                    }
                    else if (this.Beleg.Geschäftspartner != null && ucBetreuer.DatensatzID != this.Beleg.Geschäftspartner.BetreuerID)
                    {
                        ucBetreuer.DatensatzID = this.Beleg.Geschäftspartner.BetreuerID;
                    }
                    ucBearbeiter.Mitarbeiter = this.Beleg.Bearbeiter;
                    // The partner's currency and rate reach the controls only while the document
                    // has no positions. Otherwise a differing currency only produces the notice.
                    if (this.Beleg.Positionen.Count == 0)
                    {
                        this.cobWährung.SetSelectedValueDBKey(beleg.Währung.ID);
                        tbKurs.Value = beleg.Kurs;
                    }
                    else if (beleg.Währung.ID != gp.WaehrungID)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die Währung des Geschäftspartners wird nicht übernommen, da schon Positionen vorhanden sind. Erstellen Sie ggf. einen neuen Beleg."), "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    cobPreisliste.SelectedIndex = beleg.PreisListe;
                    ucVertreter1.Vertreter = beleg.DefaultVertreter1;
                    ucVertreter2.Vertreter = beleg.DefaultVertreter2;
                    tbVertreterAnteil2.Value = beleg.DefaultVertreterAnteil2;

                    this.ucBelegDruckeinstellungen.Flags = (int) beleg.BelegDruckeinstellungen;
                    this.LieferanschriftenLaden();
                    if (beleg.Editiermodus)
                    {
                        // Saves while isLoading is raised, so handlers gated on isLoading, this
                        // one included, stay quiet during the save.
                        isLoading = true; Speichern(); isLoading = false;
                    }

                    // Non-empty invoicing notes of the partner are shown in a modal window that is
                    // disposed after closing.
                    if (gp.FakturaNotizen != "")
                    {
                        using (EventLogWindow infos =
                            new EventLogWindow(gp.FakturaNotizen, Sprachtools.Translate("Fakturahinweis")))
                            infos.ShowDialog();
                    }
                }
                else
                {
                    tbFirmenbez.Text = "";
                    tbLieferantAnsp.Text = "";
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
            // The position list is refreshed on every path that gets this far, including after a
            // caught ApplicationException, and the re-entry guard is released last.
            lvPositionen.RefreshItems();

            inGPPickerValidating = false;
        }
    }
}
