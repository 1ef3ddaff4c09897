/*
 * Keeps a document's edit form in step with the document it shows, across several areas. Address
 * and contact edits set the shared flag anschriftGeändert in ucAnschrift_Validated and
 * tbLieferantAnsp_Validated. grpAllgemein_Validated later reads that flag, matches the typed
 * values against the business partner's contacts and the document's delivery addresses, and resets
 * it. Printing, closing, archiving, switching between gross and net pricing, and the printed flag
 * are each driven from buttons or checkboxes. The checkbox handlers set isLoading while they work,
 * so that changes the code makes to the same checkboxes return early instead of starting the
 * workflow again. A rate search, a SQL builder for linked follow-up documents and a step that
 * turns open supplier delivery positions into an incoming invoice support the closing and
 * archiving paths.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using FormularModul;
using GeschäftspartnerModul;
using InventurModul;
using LagerModul;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using AnschriftsFeld = WindowsControlLibrary.AnschriftControls.AnschriftsFeld;

namespace BelegeModul {
    public partial class BelegEditFormularBase : ZephirBaseForm {
        /// <summary>
        /// Runs only after a change was flagged. It first looks for a partner contact whose
        /// VollName equals the typed name, then for a delivery address whose contact name and every
        /// address field equal the form values. A dialog is shown only when no contact matched.
        /// When a contact matched, it is assigned silently and only the flag is reset.
        /// </summary>
        private void grpAllgemein_Validated(object sender, EventArgs e) {
            if (this.anschriftGeändert) {
                bool ansprechpartnerGefunden = false;
                bool lieferanschriftGefunden = false;

                // Both variables start at the default address and are replaced only when a
                // matching delivery address is found below.
                Lieferanschrift existierenderAnsp = this.beleg.GetDefaultLieferanschrift();
                Lieferanschrift lieferaddeToUse = this.beleg.GetDefaultLieferanschrift();

                // The loop does not break, so if several contacts share the same VollName, the
                // last one in the list is assigned.
                foreach (Ansprechpartner ansp in this.Beleg.Geschäftspartner.Ansprechpartner) {
                    if (this.tbLieferantAnsp.Text == ansp.VollName) {
                        ansprechpartnerGefunden = true;
                        this.beleg.Ansprechpartner = ansp;
                    }
                }

                // The comparison is plain string equality on every field, so a difference in case
                // or spacing counts as no match. As with contacts, the last matching address wins.
                // cobLand must have a selected item, because SelectedItem.ToString() is called
                // without a null test.
                foreach (Lieferanschrift laddr in this.beleg.Lieferanschriften) {
                    if (
                        laddr.AnsprechpartnerName == this.tbLieferantAnsp.Text &&
                        laddr.Anschrift.Straße == this.ucAnschrift.tbStraße.Text &&
                        laddr.Anschrift.Postfach == this.ucAnschrift.tbPostfach.Text &&
                        laddr.Anschrift.Plz == this.ucAnschrift.tbPLZ.Text &&
                        laddr.Anschrift.Ort == this.ucAnschrift.tbOrt.Text &&
                        laddr.Anschrift.Bundesland == this.ucAnschriftCobBundeslandSelectedItemToString &&
                        laddr.Anschrift.Land == this.ucAnschrift.cobLand.SelectedItem.ToString()) {

                        lieferanschriftGefunden = true;
                        existierenderAnsp = laddr;
                        lieferaddeToUse = laddr;
                    }
                }

                // This branch offers two routes. When the typed values match an existing delivery
                // address, the user can make it the default or push it to all positions. Otherwise
                // the user can replace the document's addresses or add a new one.
                if (!ansprechpartnerGefunden) {
                    if (lieferanschriftGefunden) {
                        // This overload is only used when a matching address exists. The dialog is
                        // then read for AlsStandard and PositionUmschreiben, but not for Ersetzen
                        // or Hinzufügen.
                        AnspÄnderungsDlg dlg = new AnspÄnderungsDlg(lieferanschriftGefunden);
                        DialogResult dlgResult = dlg.ShowDialog();
                        if (dlgResult == DialogResult.OK) {
                            // Als Standard - Checkbox
                            if (dlg.AlsStandard) {
                                // At this point existierenderAnsp is the matched address, because
                                // lieferanschriftGefunden is true.
                                this.beleg.DefaultLieferanschriftID = existierenderAnsp.ID;
                            }
                            // Änderung auf Positionen - Checkbox
                            if (dlg.PositionUmschreiben) {
                                // Each position is reassigned and saved on its own, so the
                                // positions are written before the document itself is saved.
                                foreach (IArtikelPosition ap in this.beleg.ArtikelPositionen) {
                                    ap.Lieferanschrift = lieferaddeToUse;
                                    ap.Save();
                                }
                            }
                        }
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed explicitly here, whatever the dialog result.
                        dlg.Dispose();
                    } else {
                        // Ersetzen is tested before Hinzufügen, so if both were set, only the
                        // replace path would run.
                        AnspÄnderungsDlg dlg = new AnspÄnderungsDlg();
                        DialogResult dlgResult = dlg.ShowDialog();
                        if (dlgResult == DialogResult.OK) {
                            // Ersetzen
                            if (dlg.Ersetzen) {
                                // Lieferanschrift des Kopfes alle Positionen zuweisen
                                Lieferanschrift laddr = this.beleg.GetDefaultLieferanschrift();
                                // All positions are pointed at the head's default address before
                                // the other addresses are deleted, so no position keeps a
                                // reference to a deleted address.
                                foreach (IArtikelPosition ap in this.beleg.ArtikelPositionen) {
                                    ap.Lieferanschrift = laddr;
                                    ap.Save();
                                }
                                // Alle Lieferanschriften löschen außer der vom Kopf
                                int lieferaddeCount = this.beleg.Lieferanschriften.Count;
                                for (int i = 0; i < lieferaddeCount; i++) {
                                    if (this.beleg.Lieferanschriften[0].ID != laddr.ID) {
                                        this.beleg.Lieferanschriften[0].Delete();
                                    }
                                    else if (this.beleg.Lieferanschriften.Count > 1) {
                                        this.beleg.Lieferanschriften[1].Delete();
                                    }
                                }
                                // Lieferanschrift des Kopfes auf aktuelle Werte setzen
                                this.beleg.Lieferanschriften[0].Bezeichnung = this.beleg.LieferantenBez;
                                this.beleg.Lieferanschriften[0].Bezeichnung2 = this.beleg.LieferantenBez2;
                                this.beleg.Lieferanschriften[0].Bezeichnung3 = this.beleg.LieferantenBez3;
                                this.beleg.Lieferanschriften[0].SetGeschäftspartner(this.beleg.Geschäftspartner, true);
                                // A null Ansprechpartner leaves the address's existing contact in
                                // place, but the typed name is still written below.
                                if (this.beleg.Ansprechpartner != null) {
                                    this.beleg.Lieferanschriften[0].Ansprechpartner = this.beleg.Ansprechpartner;
                                }
                                this.beleg.Lieferanschriften[0].AnsprechpartnerName = this.tbLieferantAnsp.Text;
                                // The form values go into the document's own address first, and
                                // Übernehmen then copies that address into the delivery address.
                                // The head address and the document address therefore end up with
                                // the same values.
                                this.beleg.Anschrift.Straße = this.ucAnschrift.tbStraße.Text;
                                this.beleg.Anschrift.Postfach = this.ucAnschrift.tbPostfach.Text;
                                this.beleg.Anschrift.Plz = this.ucAnschrift.tbPLZ.Text;
                                this.beleg.Anschrift.Ort = this.ucAnschrift.tbOrt.Text;
                                this.beleg.Anschrift.Bundesland = this.ucAnschriftCobBundeslandSelectedItemToString;
                                this.beleg.Anschrift.Land = this.ucAnschrift.cobLand.SelectedItem.ToString();
                                this.beleg.Lieferanschriften[0].Anschrift.Übernehmen(this.beleg.Anschrift);
                                this.beleg.Lieferanschriften[0].Save();
                            }
                            // Hinzufügen
                            else if (dlg.Hinzufügen) {
                                // The new address is built from the document's supplier names and
                                // the current form values, the same way the replace path refreshes
                                // the head address.
                                Lieferanschrift laddr = new Lieferanschrift(beleg);
                                laddr.Bezeichnung = this.beleg.LieferantenBez;
                                laddr.Bezeichnung2 = this.beleg.LieferantenBez2;
                                laddr.Bezeichnung3 = this.beleg.LieferantenBez3;
                                laddr.SetGeschäftspartner(this.beleg.Geschäftspartner, true);
                                laddr.AnsprechpartnerName = this.tbLieferantAnsp.Text;
                                this.beleg.Anschrift.Straße = this.ucAnschrift.tbStraße.Text;
                                this.beleg.Anschrift.Postfach = this.ucAnschrift.tbPostfach.Text;
                                this.beleg.Anschrift.Plz = this.ucAnschrift.tbPLZ.Text;
                                this.beleg.Anschrift.Ort = this.ucAnschrift.tbOrt.Text;
                                this.beleg.Anschrift.Bundesland = this.ucAnschriftCobBundeslandSelectedItemToString;
                                this.beleg.Anschrift.Land = this.ucAnschrift.cobLand.SelectedItem.ToString();
                                laddr.Anschrift.Übernehmen(this.beleg.Anschrift);
                                // The address is saved before its ID becomes the default and
                                // before positions reference it.
                                laddr.Save();
                                // Als Standard - Checkbox
                                if (dlg.AlsStandard) {
                                    this.beleg.DefaultLieferanschriftID = laddr.ID;
                                }
                                // Änderung auf Positionen - Checkbox
                                if (dlg.PositionUmschreiben) {
                                    foreach (IArtikelPosition ap in this.beleg.ArtikelPositionen) {
                                        ap.Lieferanschrift = laddr;
                                        ap.Save();
                                    }
                                }
                            }
                        }
                        dlg.Dispose();
                        // The list is reloaded in this branch after every dialog result, including
                        // Cancel, because addresses may have been deleted or added.
                        this.LieferanschriftenLaden();
                    }

                    // The typed contact name is stored on the document even when the dialog was
                    // cancelled. This line is reached only when no contact matched.
                    this.beleg.LieferantenAnsp = this.tbLieferantAnsp.Text;
                }
                // Clearing the flag makes the next validation do nothing until one of the two
                // change handlers flags a new edit.
                this.anschriftGeändert = false;
            }
        }

        /// <summary>
        /// The flag is cumulative: once it is true it stays true, and short-circuiting skips the
        /// field comparisons. Each address field on the form is compared with the document's stored
        /// address. Documents that are not main types, and enquiries and order confirmations, are
        /// excluded.
        /// </summary>
        private void ucAnschrift_Validated(object sender, EventArgs e) {
            if (this.beleg == null || !BelegTypen.IsHauptbeleg(this.beleg.BelegTyp) || this.beleg.BelegTyp == BelegTyp.Anfrage || this.beleg.BelegTyp == BelegTyp.Auftragsbestätigung) {
                //Bei der Empfängeranschrift funktioniert die ganze Anschriftsänderung etwas anders
                return;
            }

            this.anschriftGeändert = this.anschriftGeändert ||
                                     this.ucAnschrift.tbStraße.Text != this.Beleg.Anschrift.Straße ||
                                     this.ucAnschrift.tbPostfach.Text != this.Beleg.Anschrift.Postfach ||
                                     this.ucAnschrift.tbPLZ.Text != this.Beleg.Anschrift.Plz ||
                                     this.ucAnschrift.tbOrt.Text != this.Beleg.Anschrift.Ort ||
                                     this.ucAnschriftCobBundeslandSelectedItemToString != this.Beleg.Anschrift.Bundesland ||
                                     this.ucAnschrift.cobLand.SelectedItem.ToString() != this.Beleg.Anschrift.Land;
        }

        /// <summary>
        /// Returns an empty string when no state is selected, so the comparisons with the stored
        /// Bundesland and the assignments to it never see null here.
        /// </summary>
        private string ucAnschriftCobBundeslandSelectedItemToString {
            get {
                if (this.ucAnschrift.cobBundesland.SelectedItem == null) {
                    return "";
                }

                return this.ucAnschrift.cobBundesland.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Uses the same document type filter as ucAnschrift_Validated but does not test beleg for
        /// null, so beleg must already be set. The flag is raised only when the text differs from
        /// the stored LieferantenAnsp.
        /// </summary>
        private void tbLieferantAnsp_Validated(object sender, EventArgs e) {
            if (!BelegTypen.IsHauptbeleg(this.beleg.BelegTyp) || this.beleg.BelegTyp == BelegTyp.Auftragsbestätigung || this.beleg.BelegTyp == BelegTyp.Anfrage) {
                return;
            }

            if (this.tbLieferantAnsp.Text == this.beleg.LieferantenAnsp) {
                return;
            }

            this.anschriftGeändert = true;
        }

        /// <summary>
        /// Handles the <see cref="WindowsControlLibrary.ZephirBaseForm.Closed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data. </param>
        protected override void OnClosed(EventArgs e) {
            // After the base close handling, availability is recalculated for this document's ID
            // and BestellungOffen on the partner control is reset. Invoice-type documents also run
            // Überprüfe_SRE.
            base.OnClosed(e);
            // Nachlieferbarkeit neu berechnen
            Lagerverwaltung.UpdateBelegeLieferbarkeit(this.beleg.ID);
            ucGeschäftspartner.BestellungOffen = false;

            if (this.beleg.TypSchlüssel == TypSchlüssel.Rechnung) {
                Überprüfe_SRE(this.beleg, true);
            }
        }

        /// <summary>
        /// Routes the form's generic print command to the document print routine.
        /// </summary>
        protected override void Drucken() {
            this.BelegDrucken();
        }

        /// <summary>
        /// The steps run in this order: the invoice check, disabling the button, saving if in edit
        /// mode, and then starting the print. Only ZephirIllegalOperationException is caught. Any
        /// other exception still passes through finally, which re-enables the button.
        /// </summary>
        private void BelegDrucken() {
            try {
                if (this.beleg.TypSchlüssel == TypSchlüssel.Rechnung) {
                    Überprüfe_SRE(this.beleg, true);
                }
                this.buDrucken.Enabled = false;

                if (beleg.Editiermodus) {
                    this.Speichern();
                }

                Belegdruck druck = new Belegdruck();
                // A new Belegdruck is created and subscribed on each print call, so the callback
                // gets that instance as its sender.
                druck.Closed += this.Druckbeleg_Closed;
                druck.Drucken(this, this.beleg, ZephirBaseForm.Schnelldruck);
            }
            catch (DatabaseLibrary.Base.ZephirIllegalOperationException ex) {
                ZephirEvents.Notification(ex);
            }
            finally {
                this.buDrucken.Enabled = true;
            }
        }

        /// <summary>
        /// The form may already be disposed when the print window closes, so nothing on it is
        /// touched in that case.
        /// </summary>
        private void Druckbeleg_Closed(object sender, EventArgs e) {
            if (!this.IsDisposed) {
                Belegdruck druck = (Belegdruck) sender;

                if (druck.Ausgedruckt) {
                    this.cbAusgedruckt.Checked = true;
                    this.dateAuftragsbestätigung.ZephirValue = this.beleg.AUbestätigtAm;
                    this.cbBestätigt.Checked = this.beleg.Bestätigt;
                    // This is a bit test on the print settings flags. A final print closes the
                    // document, adjusts the form through AbschließenAusführen, and saves.
                    if ((this.beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.EndgültigerDruck) != 0) {
                        this.beleg.Abgeschlossen = true;
                        this.AbschließenAusführen();
                        this.beleg.Save();
                    }
                }

                this.buDrucken.Enabled = true;
                this.Activate();
                this.ucGeschäftspartner.Focus();
            }
        }

        /// <summary>
        /// The form is adjusted first. isLoading is then saved and set while the checkbox is
        /// checked, so cbAbgeschlossen_CheckedChanged returns early instead of running Abschließen
        /// again. The previous value is restored rather than false because callers may already be
        /// loading.
        /// </summary>
        private void AbschließenAusführen() {
            this.MaskeAnpassen();
            bool oldload = this.isLoading;
            this.isLoading = true;
            this.cbAbgeschlossen.Checked = true;
            this.isLoading = oldload;
            this.cbAbgeschlossen.Protected = false;
            this.cbArchiv.Protected = false;
        }

        /// <summary>
        /// Searches for an exchange rate at which the per-tax-key amounts, converted and rounded,
        /// add back up exactly to net plus tax in the home currency. It returns true and stores the
        /// rate only when that match is found after at least one step. If the first pass already
        /// matches, or 50 passes do not, it returns false and leaves the rate unchanged.
        /// </summary>
        private bool KursPrüfenUndKorrigieren () {

            // kurspruefung, falls verschiedene fremdwährungen zugelassen werden

            decimal sollWert = Beleg.NettoGesamtWert + Beleg.SteuerBetrag; // im eigenen Kurs

            // This initial value is never used, because it is replaced at the first pass before
            // the rate is changed.
            decimal schritt = 0.000000M;
            decimal kurs = beleg.Kurs;
            decimal betrag, summe;

            // Pass 0 tests the current rate, and passes 1 to 49 test rates shifted by one to 49
            // steps. With a step of +0.000001, the last rate tried is the starting rate plus
            // 0.000049.
            for (int i = 0; i < 50; ++i) {
                summe = 0.00M;
                for (int j = 0; j < 3; ++j) {
                    // Only three tax key slots are considered, and empty slots are skipped.
                    if (beleg.Steuerschlüssel[j] != null) {
                        betrag = FMath.Round(beleg.SteuerschlüsselGesamtWertNetto[j] / kurs);
                        summe += (betrag + FMath.Round(betrag * beleg.Steuerschlüssel[j].Steuersatz / 100));
                    }
                }

                // The difference is the back-converted total, rounded to two decimals, minus the
                // target. Its sign at pass 0 alone fixes the search direction, so a difference
                // that changes sign without reaching exactly zero ends after 50 passes.
                betrag = FMath.Round(summe * kurs,2) - sollWert;

                if (betrag == 0) {
                    if (i == 0) {
                        return false; // passt schon, nix zu rechnen
                    } else {
                        beleg.Kurs = kurs; //passt, eingetragen
                        return true;
                    }
                } // fertig

                if (i == 0) {
                    schritt = betrag > 0 ? 0.000001M : -0.000001M;
                }

                kurs += schritt;
            }

            return false;
        }

        /// <summary>
        /// There are three states. An open document is closed after confirmation. A closed document
        /// that is not yet posted can be reopened after a warning. A posted document cannot be
        /// reopened, so the checkbox is set back.
        /// </summary>
        private void Abschließen () {
            if (!this.Beleg.Abgeschlossen) {
                if (MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg wirklich abgeschlossen werden?"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    try {
                        // The correction runs only for a foreign rate. PositionenUmrechnen
                        // receives tbKurs.Value before that field is overwritten, so positions are
                        // converted from the previously shown rate to the corrected one.
                        if (beleg.Kurs != 1 && KursPrüfenUndKorrigieren()) {
                            beleg.History.LogItemGeändert("Automatische FiBu-Korrektur:", "Kurs");
                            this.PositionenUmrechnen(this.tbKurs.Value);
                            this.tbKurs.Value = beleg.Kurs;
                            (beleg as BelegBase).UpdateStats(false);
                        }

                        // If saving fails, the closed flag and the checkbox are both reverted, so
                        // the form and the document agree.
                        if (this.Speichern()) {
                            // Only order documents pass open supplier delivery positions on to an
                            // incoming invoice when they are closed.
                            if (this.Beleg.BelegTyp == BelegTyp.Bestellung) { // LBVs beim Beleg-Abschließen einer Bestellung bearbeiten
                                LBSbeiWareneingangAbschließen();
                            }
                            this.AbschließenAusführen();
                        } else {
                            this.Beleg.Abgeschlossen = false;
                            this.cbAbgeschlossen.Checked = false;
                        }
                    }
                    catch (ApplicationException ex) {
                        ZephirEvents.Notification(ex);
                    }
                } else {
                    // Cancelling only unticks the box. The caller has set isLoading, so this
                    // change does not call Abschließen again.
                    this.cbAbgeschlossen.Checked = false;
                    return;
                }
            }
            else if (!this.Beleg.Verbucht) {
                if (this.Beleg.DatevAusgelagert) {
                    MessageBox.Show(this, Sprachtools.Translate("WARNUNG: Der Beleg wurde bereits für die DATEV exportiert!\r\rEs wird empfohlen, den Brutto-/Nettowert nicht zu verändern!"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Button2 makes Cancel the default, so pressing Enter does not reopen the
                // document.
                if (MessageBox.Show(
                    this,
                    Sprachtools.Translate("Soll das Abschließen des Belegs wirklich rückgängig gemacht werden?"),
                    Sprachtools.Translate("Beleg abschließen"),
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2
                    ) == DialogResult.OK) {
                    try {
                        if (this.Speichern()) {
                            this.MaskeAnpassen();
                        }
                        else {
                            // If saving fails, the document is marked closed again, matching the
                            // state before the attempt.
                            this.Beleg.Abgeschlossen = true;
                            this.cbAbgeschlossen.Checked = true;
                        }
                    }
                    catch (ApplicationException ex) {
                        ZephirEvents.Notification(ex);
                    }
                } else {
                    this.cbAbgeschlossen.Checked = true;
                    return;
                }
            }
            else {
                this.cbAbgeschlossen.Checked = true;
                MessageBox.Show(this,
                                Sprachtools.Translate("Bei gebuchten Belegen kann der Status \"Abgeschlossen\" nicht mehr rückgängig gemacht werden."));
            }
        }

        /// <summary>
        /// Collects delivery note positions that still have quantity left. These come from
        /// follow-up documents of order confirmations where goods were received, belong to the same
        /// partner and reference that confirmation. If the user selects any of them in a dialog,
        /// they are all transferred into one new incoming invoice.
        /// </summary>
        private void LBSbeiWareneingangAbschließen () {  // im WE_ÜB wird entsprechendes LBS storniert/geloescht
            List<FolgeArtikelPosition> übergebendeLBVs = new List<FolgeArtikelPosition>();

            //in diesem Zweig darf nur 1 WE sein ..wird über Anzeige des noch offenen 'WE-Button' geprüft und beim Abschließen = wird beim Überführen von WE zu RE ein eingehendes LBS gelöscht  //trotz Hauptbeleg-Schleife
            foreach (IBeleg beleg in Beleg.HauptBelege.Values) {
                if (beleg.BelegTyp == BelegTyp.Auftragsbestätigung && beleg.WareErhalten) {
                    foreach (int folgeBelegID in BelegSuche.LoadFolgeBelegeIDsZuHauptbeleg(beleg.ID, BelegTyp.Einkaufslieferschein)) {
                        IBeleg folgeBeleg = Belege.BelegLaden(folgeBelegID);
                        if (folgeBeleg.GeschäftspartnerID == this.Beleg.GeschäftspartnerID) {
                            ((BelegBase)folgeBeleg).AddHauptBeleg(beleg);

                            ((BelegBase)folgeBeleg).CacheDataFromDB = true;
                            foreach (FolgeArtikelPosition ap in folgeBeleg.ArtikelPositionen) {
                                // A position with Menge 10 and AbgerufeneMenge 4 is offered, and 6
                                // would later be transferred. A position with no article, nothing
                                // remaining, or a different BestellungID is skipped.
                                if (ap.Artikel != null && ap.Menge > ap.AbgerufeneMenge && ap.BestellungID == beleg.ID) {
                                    übergebendeLBVs.Add(ap);
                                }
                            }
                        }
                    }
                }
            }

            if (übergebendeLBVs.Count > 0) {
                    // The using block disposes the dialog. An empty selection, or any result other
                    // than OK, creates no invoice.
                    using (BeistellungenAusbuchenDialog dlg = new BeistellungenAusbuchenDialog(übergebendeLBVs)) {
                    if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Positionen.Count > 0) {
                        IBeleg beleg = Belege.BelegErzeugen(BelegTyp.Einkaufsrechnung);    //IBeleg eingerichtet für zukünftige äquivalente Vereinigung von restlauf. LBV-Abbuchung und LBV-Storno 
                        if (this.Beleg.DefaultLagerplatz != null)
                            beleg.DefaultLagerplatz = this.Beleg.DefaultLagerplatz;
                        // The progress bar is removed in finally, so it also closes when a
                        // transfer throws.
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("{0} wird erstellt...", beleg.VolleNummer));
                        try {
                            foreach (FolgeArtikelPosition lv in dlg.Positionen) {
                                Belegüberführung uefg = new Belegüberführung();
                                // Each position is transferred with its remaining quantity, using
                                // the position's own document as the source.
                                lv.TempÜberführungsMenge = lv.Menge - lv.AbgerufeneMenge; //eingehende LBVs erstellen
                                uefg.ÜberführungStarten(this, lv.Beleg, ÜberführungsTyp.Positionsüberführung, beleg, lv.Beleg.Abgeschlossen, false);
                            }
                            //nur speichern nach überführen
                            beleg.Save();
                            beleg.LeaveEditmode();
                        }
                        finally {
                            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Archiving requires the process to be complete, except for credit notes and outgoing
        /// invoices. After confirmation, the user chooses whether linked documents are archived
        /// too. Cancel, or a failed save, reverts the flag and the checkbox.
        /// </summary>
        private void Archivieren () {
            if (!this.Beleg.Archiv) {
                if (this.Beleg.BelegTyp != BelegTyp.Gutschrift && this.Beleg.BelegTyp != BelegTyp.Ausgangsrechnung && !this.beleg.VorgangAbgeschlossen) {
                    ZephirEvents.Notification(Sprachtools.Translate("Der Beleg kann nicht archiviert werden, da er noch nicht komplett überführt worden ist."));
                    this.cbArchiv.Checked = false;
                    return;
                }
                if (MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg wirklich archiviert werden?"), Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                    try {
                        DialogResult dlgResult = MessageBox.Show(this, Sprachtools.Translate("Sollen die mit diesem Beleg verbundenen Belege auch archiviert werden?"),
                                   Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Short-circuiting means Cancel skips Speichern entirely.
                        bool gespeichert = dlgResult != DialogResult.Cancel && this.Speichern();
                        if (gespeichert && dlgResult == DialogResult.Yes) {

                            string id = "";

                            //Kette auflösen:  
                            if (BelegTypen.IsHauptbeleg(beleg.BelegTyp)) {
                                // The linked documents are found only from a main document. For
                                // any other type the method returns after the message, once the
                                // save above has already run.
                                id = IDsVonFolgeBelegeFinden(beleg.ID);
                            } else {
                                MessageBox.Show(this, Sprachtools.Translate("Momentan kann man nur aus den Hauptbelegen heraus die Belegkette archivieren."),
                                    Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            System.Collections.IList list = dbConn.getSingleColumn(id);
                            if (list.Count == 0) {
                                MessageBox.Show(this, Sprachtools.Translate("Es wurden keine verbundenen Belege gefunden."),
                                    Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            } else {
                                // thisID stays -1 when every linked document is complete, and then
                                // the update loop below archives all of them.
                                int thisID = -1;
                                foreach (object o in list) {
                                    var fbeleg = Belege.BelegLaden(Convert.ToInt32(o));
                                    // KomplettPrüfung runs on each loaded document before its
                                    // completion flags are read.
                                    BelegBase.KomplettPrüfung(Convert.ToInt32(o), fbeleg);
                                    if (!fbeleg.VorgangAbgeschlossen || !fbeleg.WareErhalten || !fbeleg.RechnungErhalten) { //bei Rchnungsnachweis tragen Rs im selben Zweig GA
                                        thisID = fbeleg.ID;
                                        MessageBox.Show(this,
                                            Sprachtools.Translate("{0} {1} kann nicht archiviert werden, da er noch nicht komplett überführt wurde.", fbeleg.BelegTyp, fbeleg.BelegNummer),
                                            Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        this.cbArchiv.Protected = false;
                                        break;
                                    }
                                }
                                // The IDs are archived in list order up to, but not including, the
                                // first incomplete one. For the list [5, 8, 12] with 8 incomplete,
                                // only 5 is archived. The checkbox below is ticked in either case.
                                foreach (object o in list) {
                                    if (Convert.ToInt32(o) == thisID) {
                                        break;
                                    }
                                    // This writes the archive flag straight to the purchase
                                    // document table by ID, without loading the document.
                                    dbConn.nonquery("UPDATE einkaufbeleg SET bArchiv=1 WHERE BelegID=" + Convert.ToInt32(o).ToString());
                                }

                                this.cbArchiv.Checked = true;
                                this.MaskeAnpassen();
                            }
                        }
                        else if (gespeichert && dlgResult == DialogResult.No) {
                            // Archives only this document, through the save already done. The
                            // checkbox is unprotected and the form is adjusted.
                            this.cbArchiv.Protected = false;
                            this.MaskeAnpassen();
                        }
                        else {
                            this.Beleg.Archiv = false;
                            this.cbArchiv.Checked = false;
                        }
                    }
                    catch (ApplicationException ex) {
                        ZephirEvents.Notification(ex);
                    }
                } else {
                    this.cbArchiv.Checked = false;
                    return;
                }
            } else {
                // Undoing the archive is a save plus a form adjustment. If saving fails, the
                // archive flag and the checkbox are set again.
                if (MessageBox.Show(this, Sprachtools.Translate("Soll das Archivieren des Belegs wirklich rückgängig gemacht werden?"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    try {
                        if (this.Speichern()) {
                            this.MaskeAnpassen();
                        } else {
                            this.Beleg.Archiv = true;
                            this.cbArchiv.Checked = true;
                        }
                    } catch (ApplicationException ex) {
                        ZephirEvents.Notification(ex);
                    }
                } else {
                    this.cbArchiv.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns SQL text, not IDs. It is a union of four selects of document IDs linked to the
        /// given document through article position references. UNION removes duplicate IDs, and the
        /// left joins do not restrict which IDs are returned. The integer parameter is formatted
        /// straight into each where clause.
        /// </summary>
        private string IDsVonFolgeBelegeFinden (int bestellungID) {
            string select = " p.BelegID ";
            // The first branch selects purchase documents whose positions reference positions of
            // the given order.
            string sql = string.Format("select {0}from EinkaufBeleg p " +
                   "left join user pe on pe.UserID=p.BearbeiterID " +
                   "left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
                   "left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
                   "left join ansprechpartner an on an.AnspID=p.AnspID " +
                   "join EinkaufArtikelpositionen e on e.BelegID=p.BelegID " +
                   "join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID " +
                   "left join vertraege v on v.hauptbelegID=p.BelegID " +
                   "where b.bestellungID={1}", select, bestellungID);
            sql += " union ";
            // The second branch selects order-table documents whose positions have a predecessor
            // position in the given order.
            sql += string.Format("select {0}from EinkaufBeleg p " +
                   "left join user pe on pe.UserID=p.BearbeiterID " +
                   "left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
                   "left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
                   "left join ansprechpartner an on an.AnspID=p.AnspID " +
                   "join BestellungArtikelPositionen e on e.BestellungID=p.BelegID " +
                   "join BestellungArtikelPositionen b on e.VorgaengerArtikelPositionenID=b.BestellungArtikelPositionenID " +
                   "left join vertraege v on v.hauptbelegID=p.BelegID " +
                   "where b.bestellungID={1}", select, bestellungID); //eingehende LBS der ABn können Folgebelege zu den Bestellungen sein (LBS 
            sql += " union ";
            // The third branch selects other purchase documents that share an order position
            // reference with positions of the given document, excluding the document itself.
            sql += string.Format("select {0}from EinkaufBeleg p " +  //für den Fall wenn mehrere Rechnungen aufeinander folgen
                   "left join user pe on pe.UserID=p.BearbeiterID " +
                   "left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
                   "left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
                   "left join ansprechpartner an on an.AnspID=p.AnspID " +
                   "join EinkaufArtikelpositionen e on e.BelegID=p.BelegID " +
                   "join EinkaufArtikelpositionen b on b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID " +
                   "left join vertraege v on v.hauptbelegID=p.BelegID " +
                   "where b.BelegID={1} and p.belegID!=b.BelegID", select, bestellungID);
            sql += " union ";
            // The fourth branch selects order-table documents whose positions are the predecessors
            // of positions in the given order.
            sql += string.Format("select {0}from EinkaufBeleg p " +
                   "left join user pe on pe.UserID=p.BearbeiterID " +
                   "left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
                   "left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
                   "left join ansprechpartner an on an.AnspID=p.AnspID " +
                   "join BestellungArtikelPositionen e on e.BestellungID=p.BelegID " +
                   "join BestellungArtikelPositionen b on b.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID " +
                   "left join vertraege v on v.hauptbelegID=p.BelegID " +
                   "where b.bestellungID={1}", select, bestellungID); // im Falle des Abschließens eingehender LBS -> LBS->RE in statisiken (auftragsanalyse etc.)
            return sql;
        }

        /// <summary>
        /// AllowDropPos follows the checkbox even while loading. The closing workflow itself runs
        /// only in edit mode, and isLoading blocks re-entry from checkbox changes made inside it.
        /// </summary>
        private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e) {
            AllowDropPos = !cbAbgeschlossen.Checked;
            if (!this.Beleg.Editiermodus || this.isLoading) {
                return;
            }
            this.isLoading = true;
            this.Abschließen();
            this.isLoading = false;
        }

        /// <summary>
        /// Same guard as the closing checkbox. isLoading stays true while Archivieren runs, so
        /// checkbox changes made there are ignored.
        /// </summary>
        private void cbArchiv_CheckedChanged(object sender, EventArgs e) {
            if (!this.Beleg.Editiermodus || this.isLoading) {
                return;
            }
            this.isLoading = true;
            this.Archivieren();
            this.isLoading = false;
        }

        /// <summary>
        /// Switching the pricing basis copies each position's net or gross unit price into
        /// EinzelPreis. It then sets the document mode, saves every position and refreshes the
        /// list. Nothing happens outside edit mode, without a current user, while loading, or when
        /// the selection already equals the stored mode.
        /// </summary>
        private void cobBruttoNetto_SelectedIndexChanged(object sender,
                                                         EventArgs e) {
            BruttoNetto bruttonetto = (BruttoNetto) this.cobBruttoNetto.SelectedItem;

            if (!this.editiermodus || Benutzerverwaltung.User.Current == null || this.isLoading || bruttonetto == this.beleg.BruttoNetto) {
                return;
            }

            // This separate flag blocks re-entry while the confirmation box is open or while
            // positions are being rewritten, independently of isLoading.
            if (inBruttoNetto_SelectedIndexChanged) {
                return;
            }

            inBruttoNetto_SelectedIndexChanged = true;
            if (
                MessageBox.Show(this,
                                Sprachtools.Translate("Wollen Sie wirklich den Belegbezug ändern?"),
                                Sprachtools.Translate("Bezug ändern"),
                                MessageBoxButtons.OKCancel)
                == DialogResult.OK) {
                // The prices are switched before the document's BruttoNetto changes, so the list
                // refresh below shows the new basis.
                foreach (IArtikelPosition p in this.beleg.ArtikelPositionen) {
                    if (bruttonetto == BruttoNetto.Netto) {
                        p.EinzelPreis = p.EinzelPreisNetto;
                    } else {
                        p.EinzelPreis = p.EinzelPreisBrutto;
                    }
                }

                this.beleg.BruttoNetto = bruttonetto;
                this.beleg.SetModified();
                foreach (IArtikelPosition ap in this.beleg.ArtikelPositionen) {
                    ap.Save();
                }
                this.lvPositionen.FillListview(this.beleg, false);
                this.PositionWurdeGeändert();
            } else {
                // The old selection is restored with isLoading set, so the resulting
                // SelectedIndexChanged returns early.
                this.isLoading = true;
                this.cobBruttoNetto.SelectedItem = this.beleg.BruttoNetto;
                this.isLoading = false;
            }
            inBruttoNetto_SelectedIndexChanged = false;
        }

        private void cbAusgedruckt_CheckedChanged(object sender, EventArgs e) {
            if (this.editiermodus) { // wegen Fehler nach ausdrucken-Dlg Abbrechen: LagerBestellformular-Fenster wird neu geladen und der Check triggert
                // Ticking marks the document as printed without asking. Unticking resets the
                // status only on Yes. On No the box stays unticked while the status is unchanged.
                if (cbAusgedruckt.Checked) {
                    this.beleg.SetGedruckt(true);
                } else {
                    if (
                        MessageBox.Show(this,
                                        Sprachtools.Translate("Soll der Druckstatus wirklich zurückgesetzt werden?"),
                                        Sprachtools.Translate("Zurücksetzen"),
                                        MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        this.beleg.SetGedruckt(false);
                    }
                }
            }
        }
    }
}
