/*
 * Event handlers for the header fields of a document editing form. They turn edits of consignment,
 * gross/net basis, country, price list, currency and rate, dates, print results and delivery
 * address into changes on the loaded document and its article positions, then save positions and
 * refresh the position list view. Most handlers return early while isLoading is set or the
 * document is closed. Date edits take two steps: a ContentChanged handler raises a changed flag
 * only when the focused control fired it, and the matching Validating handler consumes that flag.
 * Currency selection stores the rate direction and the raw rate in control Tag properties, which
 * the currency group's Validating handler reads later.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;


using FiBuModul;
using FiBuModul.FiBuEinrichtung;

using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WährungsModul;

using FormularModul;


using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Fenster für alle Belege außer Kalkulation
    /// </summary>
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        /// <summary>
        /// Pushes the new consignment default onto the document's article positions. The first
        /// qualifying position triggers a single question, and anything but Yes ends the loop
        /// before any position is touched. After a Yes, every later qualifying position is updated
        /// without asking again. Only positions whose flag differs from the checkbox are changed
        /// and saved, and the list view is refreshed at the end even when the loop was broken off.
        /// </summary>
        private void cbKonsignation_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the event outside edit mode and while the form fills its controls, so
            // loading a document never triggers the question.
            if (!Beleg.Editiermodus) return;
            if (isLoading) return;

            // A closed document keeps its positions' storage settings unchanged.
            if(this.beleg.Abgeschlossen)
                return;

            if (this.beleg.Positionen.Count > 0)
            {
                // neugefragt records whether the user has already confirmed, so the question
                // appears at most once per toggle.
                bool neugefragt = false;
                bool check = cbKonsignation.Checked;
                String neu_Info = "";
                foreach (IArtikelPosition pos in this.beleg.ArtikelPositionen)
                {
                    // Only BasisArtikelPosition instances carry the consignment and warehouse
                    // fields used below, so other position kinds are skipped.
                    if ((!(pos is BasisArtikelPosition)))
                        continue;

                    // Text positions have no article stock to move and are skipped.
                    if (pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Textposition)
                        continue;



                    BasisArtikelPosition p = pos as BasisArtikelPosition;

                    // Positions without an article are left alone, as are one-time articles that
                    // have neither a customer article master ID nor a supplier article behind
                    // them. None of these counts as the first position that triggers the question.
                    if (p.Artikel == null)
                        continue;
                    if (p.Artikel.EinmalArtikel == true && p.KundenArtikelstammID == 0 && (p.Lieferantenartikel == null || p.Lieferantenartikel.Artikel == null))
                        continue;

                    // The first qualifying position raises the question, and its own update runs
                    // in this branch. It uses the same steps as the else branch does for all later
                    // positions.
                    if (neugefragt == false)
                    {
                        if (check)
                            neu_Info = Sprachtools.Translate("Die Voreinstellung wurde auf Konsignationslager gesetzt.\nSollen alle Positionen diese Einstellung erhalten?");
                        else
                            neu_Info = Sprachtools.Translate("Die Voreinstellung wurde auf kein Konsignationslager gesetzt.\nSollen alle Positionen diese Einstellung erhalten?");

                        // No, Cancel or closing the box leaves every position unchanged. Button2
                        // makes No the default answer.
                        if (MessageBox.Show(this, neu_Info, Sprachtools.S_Hinweis,
                              MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            break;

                        neugefragt = true;

                        // Sales documents use the sales consignment flag, and all other document
                        // types use the purchase flag. The warehouse logic is identical for both.
                        if (BelegTypen.IsVerkaufbeleg(this.beleg.BelegTyp))
                        {
                            if (p.VerkaufKonsignation != check)
                            {
                                p.VerkaufKonsignation = check;
                                if (p.VerkaufKonsignation)
                                {
                                    // Turning consignment on moves stock from the document's
                                    // default location to the default slot of a consignment
                                    // warehouse. That is the customer consignment warehouse when
                                    // IstVerkaufsbelegeAufrufer is set, otherwise the supplier
                                    // consignment warehouse.
                                    p.Ausgangslager = p.Beleg.DefaultLagerplatz;
                                    p.ZielLager = IstVerkaufsbelegeAufrufer ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager)
                                                                              : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                }
                                else
                                {
                                    // Turning consignment off only resets the target to the
                                    // document's default location; the source location set earlier
                                    // stays.
                                    p.ZielLager = this.beleg.DefaultLagerplatz;
                                }

                                // Each changed position is saved on its own, right away.
                                p.Save();
                            }
                        }
                        else
                        {
                            if (p.EinkaufKonsignation != check)
                            {
                                p.EinkaufKonsignation = check;
                                if (p.EinkaufKonsignation)
                                {
                                    p.Ausgangslager = p.Beleg.DefaultLagerplatz;
                                    p.ZielLager = IstVerkaufsbelegeAufrufer ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager)
                                                                              : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                }
                                else
                                {
                                    p.ZielLager = this.beleg.DefaultLagerplatz;
                                }

                                p.Save();
                            }
                        }
                    }
                    else
                    {
                        // Same update for every later qualifying position, now without asking.
                        if (BelegTypen.IsVerkaufbeleg(this.beleg.BelegTyp))
                        {
                            if (p.VerkaufKonsignation != check)
                            {
                                p.VerkaufKonsignation = check;
                                if (p.VerkaufKonsignation)
                                {
                                    p.Ausgangslager = p.Beleg.DefaultLagerplatz;
                                    p.ZielLager = IstVerkaufsbelegeAufrufer ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager)
                                                                              : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                }
                                else
                                {
                                    p.ZielLager = this.beleg.DefaultLagerplatz;
                                }

                                p.Save();
                            }
                        }
                        else
                        {
                            if (p.EinkaufKonsignation != check)
                            {
                                p.EinkaufKonsignation = check;
                                if (p.EinkaufKonsignation)
                                {
                                    p.Ausgangslager = p.Beleg.DefaultLagerplatz;
                                    p.ZielLager = IstVerkaufsbelegeAufrufer ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager)
                                                                              : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                }
                                else
                                {
                                    p.ZielLager = this.beleg.DefaultLagerplatz;
                                }

                                p.Save();
                            }
                        }
                    }
                }
                // Refreshes the existing list items so the changed warehouse data becomes visible.
                lvPositionen.RefreshItems();
            }
        }

        #region Eventhandler

        /// <summary>
        /// Switches the document between gross and net pricing after confirmation. Each article
        /// position's unit price is replaced by its stored net or gross price, the document basis
        /// is changed and marked modified, and all positions are saved. The list is then rebuilt
        /// and change events are fired. On Cancel the combo box is set back to the document's
        /// current basis.
        /// </summary>
        private void cobBruttoNetto_SelectedIndexChanged(object sender, EventArgs e)
        {
            WindowsControlLibrary.Belege.BruttoNetto value = (WindowsControlLibrary.Belege.BruttoNetto)cobBruttoNetto.SelectedItem;

            // Nothing happens outside edit mode, without a logged-in user, during loading, when
            // the selection equals the current basis, or when the document is closed.
            if (!editiermodus || User.Current == null) return;

            if (isLoading) return;

            if (value == beleg.BruttoNetto) return;

            if (beleg.Abgeschlossen == true)
                return;

            // Re-entry guard. The flag stays set while the dialog and the price swap run, so a
            // second SelectedIndexChanged during that time returns at once. Both branches clear it
            // at the end.
            if (inBruttoNetto_SelectedIndexChanged)
                return;

            inBruttoNetto_SelectedIndexChanged = true;


            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie wirklich den Belegbezug ändern?"), Sprachtools.Translate("Bezug ändern"),
               MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Einzelpreise umrechnen
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    // Prices are swapped, not recalculated. For Netto the position's
                    // EinzelPreisNetto becomes the unit price, otherwise EinzelPreisBrutto. For
                    // example, a position stored at 100 net and 119 gross shows 100 after
                    // switching to net.
                    pos.EinzelPreis = value == WindowsControlLibrary.Belege.BruttoNetto.Netto ?
                        pos.EinzelPreisNetto : pos.EinzelPreisBrutto;
                }
                // The document basis is set only after all unit prices are swapped. The positions
                // are then saved in a second pass.
                beleg.BruttoNetto = value;
                beleg.SetModified();
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    pos.Save();
                }

                // Rebuilds the position list from the document, then signals the position change
                // and fires the form's events.
                lvPositionen.FillListview(beleg, false);

                PositionWurdeGeändert();
                FireEvents(null);
            }
            else
            {
                // isLoading suppresses this handler while the combo box is set back to the
                // document's current basis.
                isLoading = true;
                cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
                isLoading = false;
            }
            inBruttoNetto_SelectedIndexChanged = false;
        }
        /// <summary>
        /// After the country list closes, checks that the selected country still exists in the land
        /// table. If the row is gone, the list is reloaded and reopened with a warning so the user
        /// picks again.
        /// </summary>
        private void cobland_DropDownClosed(object sender, EventArgs e)
        {
            // An unset selection (ID below 1) falls back to the country of the current user's
            // Mandant address before the check.
            if (ucAnschrift.cobLand.SelectedID < 1)
                ucAnschrift.cobLand.SelectedID = User.Current.Mandant.Anschrift.LandID;

            // Only whether a row exists matters; the selected column is never read.
            using (var reader = dbConn.getResultReaderEx("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString +
                    " aLandname FROM land WHERE LandID=" + ucAnschrift.cobLand.SelectedID, new Parameter[] { }))
            {
                // Land vorhanden
                if (reader.Read())
                    return;

                // Reloads names and IDs from the land table so removed countries disappear from
                // the list.
                ucAnschrift.cobLand.Laden("aLandname", "LandID", "land");
                ucAnschrift.cobLand.Focus();
                if (MessageBox.Show(this, Sprachtools.Translate("Datensätze wurden von außerhalb verändert, bitte erneut Auswahl tätigen!"), 
                    Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Reopens the drop-down once the warning is acknowledged; the box only offers
                    // OK.
                    ucAnschrift.cobLand.DroppedDown = true;
                }
            }

        }
        /// <summary>
        /// Stores the chosen price list as its index in the combo box, then saves the form. The
        /// handler does nothing while the box is hidden, has no selection, or no document is
        /// loaded.
        /// </summary>
        private void cobPreisliste_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cobPreisliste.Visible == true && cobPreisliste.SelectedItem != null && this.beleg != null)
            {
                this.beleg.PreisListe = cobPreisliste.SelectedIndex;
                this.Speichern();
            }
        }

        /// <summary>
        /// Fills the rate controls for the chosen currency. FMath.Wert1GenauerWert2 decides the
        /// display direction (flip); laWährung.Tag keeps that flag and tbKurs.Tag keeps the
        /// displayed rate. gbWährung_Validating reads both back and inverts the rate when flip is
        /// false, so both cases are compared in the same direction. buKurs.Tag holds the Währung
        /// object itself.
        /// </summary>
        private void cobWährung_ContentChanged(object sender, EventArgs e)
        {
            int id = cobWährung.SelectedID;

            // An invalid ID (no selection) leaves all rate controls as they were.
            if (DatensatzToolkit.IsValidID(id))
            {
                Währung w = Währung.GetByID(id);
                bool flip = FMath.Wert1GenauerWert2(w.KursmandantenWährung, w.FremdwährungsKurs);

                laWährung.Tag = flip;
                buKurs.Tag = w;
                tbKurs.Value = flip ? w.KursmandantenWährung : w.FremdwährungsKurs;
                tbKurs.Tag = (flip ? w.KursmandantenWährung : w.FremdwährungsKurs);

                // The button label orders the currency codes to match the direction: the Mandant
                // currency comes first when flipped, otherwise the foreign code comes first.
                buKurs.Text = flip ? user.Mandant.Währung.Kurzbez + "-" + w.Kurzbez : w.Kurzbez + "-" + user.Mandant.Währung.Kurzbez;

                // A reference date equal to DateTime.MinValue means none was stored, and the date
                // field then shows a fixed fallback date.
                dateKurs.ZephirValue = w.Referenzdatum.Date == DateTime.MinValue.Date ?
                    new ZephirDate(new DateTime(1998, 12, 31)) : (ZephirDate)w.Referenzdatum;
            }
        }
        /// <summary>
        /// The LieferFix menu entry is enabled only while the document is not closed. This is
        /// checked each time the context menu opens.
        /// </summary>
        private void context_Popup(object sender, EventArgs e)
        {
            miLieferFix.Enabled = !this.beleg.Abgeschlossen;
        }

        /// <summary>
        /// Marks the document date as edited only when the change came from the focused control, so
        /// values set by code while filling or recalculating do not count. dateBeleg_Validating
        /// consumes the flag.
        /// </summary>
        private void dateBeleg_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            if ((sender as Control).ContainsFocus)
                belegdatumGeändert = true;
        }
        /// <summary>
        /// When the user has really changed the date, this recalculates the due date, stamps the
        /// database server's time of day onto the date field and runs BelegDatumsänderung with a
        /// description text. Exceptions are shown as a notification; this handler never sets
        /// Cancel, so focus can leave the field.
        /// </summary>
        private void dateBeleg_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (beleg == null || dateBeleg == null)
                return;

            try
            {
                // Belegdatum wurde geändert
                if (beleg.BelegDatum != dateBeleg.ZephirValue && belegdatumGeändert)
                {
                    // Both conditions are needed. The flag shows that the user made the edit, and
                    // the value comparison shows that the edit actually differs from the document.
                    FälligkeitsDatumAktualisieren();
                    // The flag is cleared before BelegDatumsänderung, so a later validation
                    // without a new edit does nothing.
                    belegdatumGeändert = false;

                    // The time of day comes from the database connection rather than the local
                    // clock.
                    dateBeleg.Uhrzeit = user.Datenbankverbindung.GetDateTime().TimeOfDay;

                    BelegDatumsänderung(Sprachtools.Translate("Das Belegdatum"));
                }
            }
            catch (Exception ex) { ZephirEvents.Notification(ex.Message); }
        }
        /// <summary>
        /// Same pattern as for the document date: the confirmed due date counts as edited only when
        /// the focused control changed it. dateFällig_Validating consumes the flag.
        /// </summary>
        private void datebestFällig_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            if (sender as Control != null && (sender as Control).ContainsFocus)
                bestFälligkeitsdatumGeändert = true;
        }
        /// <summary>
        /// The due date counts as edited only when the focused control changed it; the flag is
        /// consumed in dateFällig_Validating.
        /// </summary>
        private void dateFällig_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            if (sender as Control != null && (sender as Control).ContainsFocus)
                fälligkeitsdatumGeändert = true;
        }
        /// <summary>
        /// Validates the due date and also writes any pending change of the confirmed due date
        /// field. An empty due date gets a default. A user-edited due date is stored and carried
        /// over to the document's discount end dates.
        /// </summary>
        private void dateFällig_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty due date is filled with a default that dateFälligGetDefault derives from
            // the database server date.
            if (dateFällig.ZephirValue == null)
                dateFällig.ZephirValue = dateFälligGetDefault(new ZephirDate(dbConn.GetDate()));
            else if (isClosing == false)
            {
                // While the form is not closing, a sales order's Bestätigt box follows whether a
                // confirmed due date is entered.
                if (beleg?.BelegTyp == BelegTyp.Verkaufsauftrag)
                    this.cbBestätigt.Checked = datebestFällig.ZephirValue != null;
            }

            // Remembers whether the due date was written to the document in this call; only then
            // are the discount end dates moved.
            bool fälligkeitsdatumÜbernommen = false;
            if (beleg != null)
            {
                // Liefertermin wurde geändert
                if (beleg.FälligkeitsDatum != dateFällig.ZephirValue && fälligkeitsdatumGeändert == true)
                {
                    // Written directly to the document, after which BelegDatumsänderung runs with
                    // no description text.
                    beleg.FälligkeitsDatum = dateFällig.ZephirValue;
                    fälligkeitsdatumGeändert = false;
                    fälligkeitsdatumÜbernommen = true;

                    BelegDatumsänderung(null);
                }

                // bestätigter Liefertermin wurde geändert
                if (beleg.FälligkeitsDatumBestätigt != datebestFällig.ZephirValue && bestFälligkeitsdatumGeändert == true)
                {
                    beleg.FälligkeitsDatumBestätigt = datebestFällig.ZephirValue;
                    bestFälligkeitsdatumGeändert = false;

                    // BelegDatumsänderung is skipped for the confirmed date when nurLBSVorhanden
                    // is set, but the date itself is still stored.
                    if (nurLBSVorhanden == false)
                        BelegDatumsänderung(Sprachtools.Translate("Die Lieferterminbestätigung"));
                }
            }

            // Discount rows in the rabatte table are matched by document number, and dateBis
            // receives only the date part, or null when the due date is empty. Without article
            // positions no discount rows are touched.
            if (beleg != null && beleg.ArtikelPositionen.Count > 0)
            {
                // The discount end dates follow the due date whenever it was taken over above.
                if (fälligkeitsdatumÜbernommen == true)
                    dbConn.UpdateValues("rabatte", "BelegNr = " + beleg.BelegNummer, new Parameter("dateBis", dateFällig.ZephirValue?.Date));
            }
        }

        /// <summary>
        /// Runs when the print dialog closes. It offers to mark an e-invoice-capable document as
        /// exported, copies the printed and confirmation state into the form, and closes the
        /// document after a final print. It returns at once if the form is already disposed,
        /// because its controls can no longer be used.
        /// </summary>
        private void Druckbeleg_Closed(object sender, EventArgs e)
        {
            if (IsDisposed)
                return;
            if (sender is Belegdruck druckbeleg)
            {
                // Asks only when an electronic invoice is possible and the export box is still
                // unchecked. Yes sets the flag on both the document and the checkbox.
                if (druckbeleg.ElektronischeRechnungMöglich)
                {
                    if (cbRechnungexportiert.Checked == false)
                    {
                        DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg als exportiert gelten?"), Sprachtools.Translate("Status setzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        if (dr == DialogResult.Yes)
                        {
                            this.Beleg.Rechnungexportiert = true;
                            cbRechnungexportiert.Checked = true;
                        }
                    }
                }

                if (druckbeleg.Ausgedruckt)
                {
                    cbAusgedruckt.Checked = true;
                    // The confirmation date and the Bestätigt state are taken from the document as
                    // it stands after printing.
                    dateAuftragsbestätigung.ZephirValue = beleg.AUbestätigtAm;
                    cbBestätigt.Checked = beleg.Bestätigt;

                    // Bit test: only when EndgültigerDruck is set in the print settings is the
                    // document closed, AbschließenAusführen run and the document saved.
                    if ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.EndgültigerDruck)
                        == BelegDruckeinstellungen.EndgültigerDruck)
                    {
                        beleg.Abgeschlossen = true;
                        AbschließenAusführen();
                        beleg.Save();
                    }
                }
            }

            // Runs whether or not the sender was a Belegdruck. It re-enables the print drop-down,
            // reactivates the form and focuses the business partner field.
            tsDruckenDropDown.Enabled = true;
            Activate();
            ucGeschäftspartner.Focus();
        }

        /// <summary>
        /// Applies a changed rate or currency when focus leaves the currency group. art is a bit
        /// set: 1 means a rate change, 2 a currency change, and 3 both. Only art above 1, meaning a
        /// currency change, converts the positions using the old rate. A pure rate change only
        /// saves the positions again.
        /// </summary>
        private void gbWährung_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int art = 0;
            string info = "";
            string inhalt = "";

            // tbKurs.Tag holds the rate as displayed. When laWährung.Tag is false it is inverted,
            // so a displayed 1.25 becomes 0.8. The cast expects laWährung.Tag to hold a bool, as
            // set in cobWährung_ContentChanged and in the reset branches here.
            decimal kurs = Convert.ToDecimal(tbKurs.Tag);
            if ((bool)laWährung.Tag == false)
                kurs = 1M / kurs;

            // Kurs hat sich geändert
            if (kurs != beleg.Kurs)
            {
                art = 1;
                inhalt = Sprachtools.Translate("den Kurs");
            }

            // Währung hat sich geändert
            if (cobWährung.SelectedID != beleg.Währung.ID)
            {
                // OR keeps the rate bit, and inhalt names the currency change, which wins in the
                // text when both changed.
                art |= 2;
                inhalt = Sprachtools.Translate("die Währung");

                // Conversion factor is the new rate divided by the old rate, rounded to six
                // places, with 1 as the divisor when the old rate is 0. For example, an old rate
                // of 0.8 and a new rate of 1.0 give 1.25. The factor is used only in the
                // confirmation text.
                decimal rabatt = FMath.Round(kurs / (beleg.Kurs != 0 ? beleg.Kurs : 1M), 6);

                info = Sprachtools.Translate("Die ursprüngliche Währung wird nun mit dem Faktor {0:n8} in die Belegwährung umgerechnet.\r", rabatt);
            }

            // ist der Wert nach der Umrechnung anzeigbar?
            if (tbNettoGesamtwert.Value * kurs > tbNettoGesamtwert.MaxValue ||
                tbNettoGesamtwert.Value * kurs < tbNettoGesamtwert.MinValue ||
                tbBruttoGesamtwert.Value * kurs > tbBruttoGesamtwert.MaxValue ||
                tbBruttoGesamtwert.Value * kurs < tbBruttoGesamtwert.MinValue)
            {
                // Checks the totals against their field limits. If the net or gross total times
                // the new rate would fall outside a field's range, the user is warned. Every
                // currency control is then reset to the document's currency and rate, and
                // laWährung.Tag set to true marks the Mandant-first direction.
                ZephirEvents.Notification(Sprachtools.Translate("Bei der Umrechnung der Preise mit dem ausgewählten Kurs würde einer der Preise außerhalbdes erlaubten Bereichs liegen."), Sprachtools.S_Warnung, MessageBoxIcon.Warning);
                buKurs.Tag = beleg.Währung;
                buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + beleg.Währung.Kurzbez;
                laWährung.Tag = true;
                tbKurs.Value = beleg.Kurs;
                tbKurs.Tag = beleg.Kurs;
                cobWährung.SelectedID = beleg.Währung.ID;
            }
            else
            {
                if (art > 0)
                {
                    // Without article positions the change is applied without asking.
                    DialogResult result = DialogResult.OK;

                    if (beleg.ArtikelPositionen.Count > 0)
                        result = MessageBox.Show(this, Sprachtools.Translate("Sie haben {0} geändert. {1}\rSollen die Änderungen übernommen werden?", inhalt, info),
                           Sprachtools.Translate("Änderungen übernehmen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (result == DialogResult.OK)
                    {
                        // The old rate is captured before WerteÜbernehmen, so PositionenUmrechnen
                        // receives the rate the document had before this change.
                        decimal alterKurs = beleg.Kurs; // alter Kurs

                        this.WerteÜbernehmen();

                        if (art > 1)
                        {
                            PositionenUmrechnen(alterKurs); // Positionen umrechnen

                            beleg.UpdateStats(false);
                        }
                        else
                        {
                            // For a rate-only change, positions are not converted here; each one
                            // is only saved again.
                            for (int i = 0; i < beleg.ArtikelPositionen.Count; i++)
                            {
                                IArtikelPosition p = beleg.ArtikelPositionen[i];
                                var rh = p.Rohertrag;
                                p.Save();
                            }
                        }
                        lvPositionen.FillListview(beleg, false);
                        PositionWurdeGeändert();

                        // The window title and the currency text are rebuilt from the document so
                        // they show the applied change.
                        Text = MakeWindowTitle(beleg);
                        tbWährung.Text = this.WährungAnzeige;
                    }
                    else
                    {
                        // Cancel restores the controls to the document's currency and rate, the
                        // same reset used for an out-of-range result.
                        buKurs.Tag = beleg.Währung;
                        buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + beleg.Währung.Kurzbez;
                        laWährung.Tag = true;
                        tbKurs.Value = beleg.Kurs;
                        tbKurs.Tag = beleg.Kurs;
                        cobWährung.SelectedID = beleg.Währung.ID;
                    }
                }
            }

        }

        /// <summary>
        /// Runs when the general group loses focus. It copies the second document number and, if
        /// the address was edited, reconciles the contact person and delivery addresses with what
        /// is on screen. AnspÄnderungsDlg asks whether to add, replace, make default or rewrite
        /// positions. Afterwards, documents that allow withholding tax get those positions
        /// recalculated, and exceptions are shown as notifications.
        /// </summary>
        private void grpAllgemein_Validated(object sender, EventArgs e)
        {
            // Requires a document with a business partner; otherwise even the second number is not
            // copied.
            if (beleg == null || beleg.Geschäftspartner == null) return;
            if (beleg.BelegNummer2 != tbBelegnummer2.Text)
                beleg.BelegNummer2 = tbBelegnummer2.Text;

            try
            {
                if (anschriftGeändert == true)
                {
                    // alterAnsp means the typed contact name matches an existing contact of the
                    // partner. altesAnspInArtPos means an existing delivery address of the
                    // document matches the name and every address field on screen. Both lookups
                    // start from the default delivery address.
                    bool alterAnsp = false;
                    bool altesAnspInArtPos = false;
                    Lieferanschrift alteLieferanschrift = beleg.GetDefaultLieferanschrift();
                    Lieferanschrift expandierbareLieferanschrift = beleg.GetDefaultLieferanschrift();
                    // Matches by full name; with duplicate names, the last match becomes the
                    // document's contact.
                    foreach (Ansprechpartner ansp in beleg.Geschäftspartner.Ansprechpartner)
                    {
                        // Ansprechpartner in Satz vorhanden
                        if (tbLieferantAnsp.Text == ansp.VollName)
                        {
                            alterAnsp = true;
                            // !!! Achtung bei Änderung Lieferanschrift !!!
                            beleg.Ansprechpartner = ansp;
                        }
                    }

                    // Requires an exact match on contact name, street, PO box, postcode, town,
                    // state and country. The last matching delivery address wins.
                    foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
                    {
                        Anschrift anschrift = lieferanschrift.Anschrift;
                        // gleiche Lieferanschrift vorhanden
                        if (lieferanschrift.AnsprechpartnerName == tbLieferantAnsp.Text &&
                            anschrift.Straße == ucAnschrift.tbStraße.Text &&
                            anschrift.Postfach == ucAnschrift.tbPostfach.Text &&
                            anschrift.Plz == ucAnschrift.tbPLZ.Text &&
                            anschrift.Ort == ucAnschrift.tbOrt.Text &&
                            anschrift.BundID == ucAnschrift.cobBundesland.SelectedID &&
                            anschrift.LandID == ucAnschrift.cobLand.SelectedID)
                        {
                            altesAnspInArtPos = true;
                            alteLieferanschrift = lieferanschrift;
                            expandierbareLieferanschrift = lieferanschrift;
                        }
                    }

                    // neuen Ansprechpartner hinzufügen
                    if (!alterAnsp)
                    {
                        // Known address but unknown contact name: the dialog only offers making
                        // that address the default and writing it into every position.
                        if (altesAnspInArtPos)
                        {
                            // -1 is passed as the partner ID when there is no previous address.
                            using (AnspÄnderungsDlg dlg = new AnspÄnderungsDlg(altesAnspInArtPos, alteLieferanschrift == null ? -1 : alteLieferanschrift.GeschäftspartnerID))
                            {
                                if (dlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    if (dlg.AlsStandard)
                                        beleg.DefaultLieferanschriftID = alteLieferanschrift.ID;
                                    if (dlg.PositionUmschreiben)
                                    {
                                        foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                                        {
                                            pos.Lieferanschrift = expandierbareLieferanschrift;
                                            pos.Save();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Entirely new address: the dialog decides between replacing the
                            // current address (Ersetzen) and adding a new one (Hinzufügen).
                            using (AnspÄnderungsDlg dlg = new AnspÄnderungsDlg(beleg.GeschäftspartnerID))
                            {
                                if (dlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    bool expandierbareLieferanschriftIstStandard = false;

                                    if (dlg.Ersetzen == true)
                                    {
                                        // The Mandant's own address ID marks a placeholder
                                        // address. When the default or first delivery address uses
                                        // it, replacing turns into adding a new address, which
                                        // becomes the default and is written into all positions.
                                        int zeroAnschriftID = User.Current.Mandant.AnschriftID;

                                        Lieferanschrift l = beleg.GetDefaultLieferanschrift();

                                        // neue Anschrift ist 0-Anschrift, wird verändert, 
                                        // wenn sie in den Lieferanschriften oder der Standardanschrift enthalten ist
                                        if ((l.Anschrift.ID == zeroAnschriftID) ||
                                            (beleg.Lieferanschriften[0].Anschrift.ID == zeroAnschriftID))
                                            expandierbareLieferanschriftIstStandard = true;
                                        else
                                        {
                                            // Positionen umschreiben
                                            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                                            {
                                                // Positions are pointed at l before the other
                                                // delivery addresses are deleted.
                                                pos.Lieferanschrift = l;
                                                pos.Save();
                                            }
                                            // Deletes every delivery address except l. count is
                                            // fixed beforehand, and each pass deletes index 0, or
                                            // index 1 when index 0 is l, expecting each Delete to
                                            // drop the entry from the list. Example [A, l, B]: A
                                            // is deleted, then B, and the third pass finds l
                                            // alone.
                                            int count = beleg.Lieferanschriften.Count;
                                            for (int i = 0; i < count; i++)
                                            {
                                                // entfernen
                                                if (beleg.Lieferanschriften[0].ID != l.ID)
                                                    beleg.Lieferanschriften[0].Delete();
                                                else if (beleg.Lieferanschriften.Count > 1)
                                                    beleg.Lieferanschriften[1].Delete();


                                            }
                                            // The remaining address takes the document's partner
                                            // names, the partner, the contact and the on-screen
                                            // fields. The document address is saved first and then
                                            // copied in with Übernehmen.
                                            beleg.Lieferanschriften[0].Bezeichnung = beleg.LieferantenBez;
                                            beleg.Lieferanschriften[0].Bezeichnung2 = beleg.LieferantenBez2;
                                            beleg.Lieferanschriften[0].Bezeichnung3 = beleg.LieferantenBez3;
                                            beleg.Lieferanschriften[0].SetGeschäftspartner(beleg.Geschäftspartner, true);
                                            if (beleg.Ansprechpartner != null)
                                                beleg.Lieferanschriften[0].Ansprechpartner = beleg.Ansprechpartner;
                                            beleg.Lieferanschriften[0].AnsprechpartnerName =
                                                tbLieferantAnsp.Text;
                                            beleg.Anschrift.Straße = ucAnschrift.tbStraße.Text;
                                            beleg.Anschrift.Postfach = ucAnschrift.tbPostfach.Text;
                                            beleg.Anschrift.Plz = ucAnschrift.tbPLZ.Text;
                                            beleg.Anschrift.Ort = ucAnschrift.tbOrt.Text;
                                            beleg.Anschrift.BundID = ucAnschrift.cobBundesland.SelectedID;
                                            beleg.Anschrift.LandID = ucAnschrift.cobLand.SelectedID;
                                            beleg.Anschrift.Save();
                                            beleg.Lieferanschriften[0].Anschrift.Übernehmen(beleg.Anschrift);

                                            beleg.Lieferanschriften[0].Save();
                                        }
                                    }

                                    // Adds a new delivery address built from the screen fields.
                                    // When it replaces the placeholder, it also becomes the
                                    // default and goes into every position, regardless of the
                                    // dialog's other choices.
                                    if ((expandierbareLieferanschriftIstStandard == true) || dlg.Hinzufügen == true)
                                    {
                                        Lieferanschrift l = new Lieferanschrift(beleg);
                                        l.Bezeichnung = beleg.LieferantenBez;
                                        l.Bezeichnung2 = beleg.LieferantenBez2;
                                        l.Bezeichnung3 = beleg.LieferantenBez3;

                                        l.SetGeschäftspartner(beleg.Geschäftspartner, true);
                                        l.AnsprechpartnerName = tbLieferantAnsp.Text;
                                        beleg.Anschrift.Straße = ucAnschrift.tbStraße.Text;
                                        beleg.Anschrift.Postfach = ucAnschrift.tbPostfach.Text;
                                        beleg.Anschrift.Plz = ucAnschrift.tbPLZ.Text;
                                        beleg.Anschrift.Ort = ucAnschrift.tbOrt.Text;
                                        beleg.Anschrift.BundID = ucAnschrift.cobBundesland.SelectedID;
                                        beleg.Anschrift.LandID = ucAnschrift.cobLand.SelectedID;
                                        l.Anschrift.Übernehmen(beleg.Anschrift);
                                        // Saved before l.ID is read below for the default.
                                        l.Save();
                                        beleg.SetModified();

                                        if ((expandierbareLieferanschriftIstStandard == true) || dlg.AlsStandard == true)
                                            beleg.DefaultLieferanschriftID = l.ID;

                                        if ((expandierbareLieferanschriftIstStandard == true) || dlg.PositionUmschreiben == true)
                                        {
                                            // Positionen umschreiben
                                            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                                            {
                                                pos.Lieferanschrift = l;
                                                pos.Save();
                                                // Each position is saved and its list item updated
                                                // in place.
                                                lvPositionen.UpdateItem(pos);
                                            }
                                        }
                                    }
                                }
                            }

                            LieferanschriftenLaden(); // nach dem Speichern ist erst die Anschrift-ID bekannt
                        }

                        // Änderungen in Anschrift durchführen
                        beleg.LieferantenAnsp = tbLieferantAnsp.Text;
                    }

                    // Belege mit Quellensteuer
                    if (fibuParam.Quellensteuermöglich && beleg.Positionen.Count > 0 &&
                        BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                    {
                        // Runs only when the accounting settings allow withholding tax, the
                        // document has positions and it is a main document type. The user is
                        // informed first, then Quellensteuerneuberechnung runs.
                        MessageBox.Show(this, Sprachtools.Translate("Die Anschrift hat sich geändert. Die Quellensteuerpositionen werden neu berechnet."),
                            Sprachtools.Translate("Warnung"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Quellensteuerneuberechnung();
                    }
                    // The flag is cleared only after success. If an exception is thrown earlier,
                    // it stays set and the next validation tries again.
                    anschriftGeändert = false;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }
        #endregion
    }
}
