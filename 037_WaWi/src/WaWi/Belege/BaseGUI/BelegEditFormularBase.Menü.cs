/*
 * Provides the menu handlers of the document edit form. They refresh the selling prices of article
 * positions, write a quotation number or a valid-from date onto the matching price records, and
 * add supplied-part and catalog article positions in a repeating dialog loop. Other handlers
 * print, export to Excel or XML, import GAEB tender files with an optional price file, and later
 * match GAEB prices into the document. All handlers work on the shared `beleg` document and the
 * position list view `lvPositionen`. The position-adding handlers first commit form values, check
 * the business partner, save the current list position and set the insertion index before looping,
 * and every handler that changes positions refills the list view afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WaWi.Belege.ImportExport;
using DatabaseLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Belege.Verkauf;
using WaWi.Belege.GAEB;

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        /// <summary>
        /// Recalculates the unit prices of the selected positions, or of all positions when nothing
        /// is selected, after a confirmation. Only full sales article positions and supplier
        /// article positions are collected; every other row is skipped.
        /// </summary>
        private void miArtikelVKPaktualisieren_Click(object sender, EventArgs e)
        {
            string msg;
            // The null-conditional count makes a null selection collection count as no selection,
            // so the question then names all articles.
            if (lvPositionen.SelectedIndices?.Count > 0)
            {
                msg = Sprachtools.Translate("Möchten Sie die Verkaufspreise der ausgewählten Artikel wirklich aktualisieren.");
            }
            else
            {
                msg = Sprachtools.Translate("Möchten Sie die Verkaufspreise aller Artikel wirklich aktualisieren.");
            }

            // Button2 is the default button, so pressing Enter answers No and leaves the prices
            // untouched.
            var res = MessageBox.Show(this, msg, "Preise aktualisieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (res != DialogResult.Yes)
            {
                return;
            }

            IArtikelPosition ap;
            List<IArtikelPosition> apl;
            if (lvPositionen.SelectedIndices?.Count > 0)
            {
                // Capacity holds the number of selected rows and serves as the loop bound, while
                // Count grows only for matching positions. For example, 5 selected rows of which 2
                // are text rows give Capacity 5 and Count 3.
                apl = new List<IArtikelPosition>(lvPositionen.SelectedIndices.Count);
                
                for (int i = 0; i < apl.Capacity; i++)
                {
                    ap = lvPositionen.Items[lvPositionen.SelectedIndices[i]].Tag as IArtikelPosition;
                    // When the row's Tag is not an IArtikelPosition, ap is null and the switch
                    // value is null, which matches no case, so the row is skipped.
                    switch (ap?.PositionsTyp)
                    {
                        case PositionsTyp.ArtikelVerkaufVoll:
                        case PositionsTyp.Lieferantenartikel:
                            apl.Add(ap);
                            break;
                    }
                }
            }
            else
            {
                // Same collection as above over every list row, with the row count as the loop
                // bound.
                apl = new List<IArtikelPosition>(lvPositionen.Items.Count);

                for (int i = 0; i < apl.Capacity; i++)
                {
                    ap = lvPositionen.Items[i].Tag as IArtikelPosition;
                    switch (ap?.PositionsTyp)
                    {
                        case PositionsTyp.ArtikelVerkaufVoll:
                        case PositionsTyp.Lieferantenartikel:
                            apl.Add(ap);
                            break;
                    }
                }
            }

            int changed = 0;
            try
            {
                for (int i = 0; i < apl.Count; i++)
                {
                    ap = apl[i];

                    // The article is loaded again by ID so that the price comes from the stored
                    // article record; a position without an article leaves a null here and keeps
                    // its price.
                    WaWi.Artikel.Artikelstamm.Artikel a = null;
                    if (ap.Artikel != null)
                    {
                        a = WaWi.Artikel.Artikelstamm.Artikel.Load(ap.Artikel.ID);
                    }

                    Rabatt rb = RabattCollection.KundenArtikelPreis(ap.Artikel, (WaWi.Geschäftspartner.Kunden)beleg.Geschäftspartner, ap.Menge);

                    if (a != null)
                    {
                        // With a customer price, the article computes the new price from the
                        // discount value and the document's gross/net mode. Without one, the first
                        // entry of the article's price list is used.
                        if (rb != null)
                        {
                            decimal vka = ap.EinzelPreis;
                            decimal vkn = a.GetVK(rb.Wert, beleg.BruttoNetto);
                            // Only differing prices are written and saved, so changed counts real
                            // updates; for example, 3 positions with one already correct give
                            // changed 2.
                            if (vka != vkn)
                            {
                                changed++;
                                ap.EinzelPreis = vkn;
                                ap.Save();
                            }
                        }
                        else
                        {
                            decimal vka = ap.EinzelPreis;
                            decimal vkn = a.PreisListe[0];
                            if (vka != vkn)
                            {
                                changed++;
                                ap.EinzelPreis = vkn;
                                ap.Save();
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }

            // After any update, the document is marked changed and the selection handler runs
            // again so the detail controls follow the new values. The list view is then refilled
            // before the summary is shown.
            if (changed > 0 && apl.Count > 0)
            {
                PositionWurdeGeändert();
                lvPositionen_SelectedIndexChanged(lvPositionen, EventArgs.Empty);
                msg = string.Format(Sprachtools.Translate("Es wurden {0} von {1} Artikelposition(en) aktualisiert.", changed, apl.Count));
                lvPositionen.FillListview(beleg, false);
            }
            else
            {
                msg = Sprachtools.Translate("Es wurden keine Artikelpositionen aktualisiert.");
            }

            MessageBox.Show(this, msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// One handler serves two menu items, and the sender's text decides the mode. When it
        /// matches the quotation-number item, the second document number is written into the price
        /// records; any other sender asks for a date that is written as the valid-from date.
        /// </summary>
        private void Rabatteaktualisieren(object sender, EventArgs e)
        {
            var angebot = ((ToolStripMenuItem)sender).Text == miAngebotsnummeraktualisieren.Text ? true : false;
            string num = string.Empty;
            ZephirDate date = null;

            if (angebot)
            {
                num = tbBelegnummer2.Text;
            }
            else
            {
                // Cancelling the date dialog returns before any price record is touched. The
                // dialog opens on today's date.
                using (LieferdatumDlg dlg = new LieferdatumDlg())
                {
                    dlg.Text = Sprachtools.Translate("Gültig ab");
                    dlg.label1.Text = Sprachtools.Translate("Neues Datum");
                    dlg.dateTimePicker1.Value = DateTime.Today;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    date = dlg.dateTimePicker1.Value;
                }
            }

            // Looks up one price record per article position. In an inquiry, it takes the supplier
            // article's tiered price for the quantity and document number, or else the first
            // purchase tiered price of the article for this partner. In a quotation, it takes the
            // first customer price of the article for this document number. Other document types
            // find nothing and save nothing.
            foreach (BasisArtikelPosition ap in beleg.ArtikelPositionen)
            {
                Rabatt pr = null;

                if (beleg.BelegTyp == BelegTyp.Anfrage)
                {
                    if (ap.Lieferantenartikel != null)
                    {
                        pr = RabattCollection.GetStaffelPreis(ap.Lieferantenartikel, ap.Menge, beleg.BelegNummer);
                    }
                    else if (ap.Artikel != null)
                    {
                        RabattCollection rc = RabattCollection.EinkaufArtikelStaffelpreise(ap.Artikel, ap.Menge, true, ap.Beleg.GeschäftspartnerID, -1);
                        if (rc != null && rc.Rabatte.Length > 0)
                        {
                            pr = rc.Rabatte[0];
                        }
                    }
                }
                else if (beleg.BelegTyp == BelegTyp.Angebot)
                {
                    if (ap.Artikel != null)
                    {
                        RabattCollection rc = RabattCollection.VerkaufArtikelKundenpreise(ap.Artikel, ap.Menge, beleg.BelegNummer);
                        if (rc != null && rc.Rabatte.Length > 0)
                        {
                            pr = rc.Rabatte[0];
                        }
                    }
                }
                // Each found record is saved on its own; positions without a match are passed over
                // without notice.
                if (pr != null)
                {
                    if (angebot)
                    {
                        pr.AngebotNr = num;
                    }
                    else
                    {
                        if (date != null)
                        {
                            pr.DateVon = date;
                        }
                    }
                    pr.Save();
                }
            }
        }

        /// <summary>
        /// Runs the shared print routine with the first flag set and no further argument.
        /// </summary>
        private void miAufkleberDruck_Click(object sender, EventArgs e)
        {
            BelegDrucken(true, false, false, null);
        }

        private void miBearbeiten2_Click(object sender, EventArgs e)
        {
            Bearbeitungsschleife();
        }

        private void miBeistellung_Click(object sender, EventArgs e)
        {
            // This guard matters because keyboard shortcuts can reach the handler while the item
            // is disabled or hidden; in those cases it does nothing.
            if (!miBeistellung.Enabled || !miBeistellung2.Enabled || !miBeistellung.Available)
            {
                return;
            }
            if (!WerteÜbernehmen())				//... damit die Summe stimmt
            {
                return;
            }
            if (!GeschäftspartnerTest())
            {
                return;
            }

            SaveLVPosition();
            // Remembers supplied part as the last used position type. With the user setting to
            // always reuse the last type, the type is also stored in the user configuration and
            // the tooltip of the New button names it.
            letzterPositionsTyp = NeuPositionsTyp.Beistellung;
            if (User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                tsNeuDropDown.ToolTipText = Sprachtools.Translate("Erstellt eine neue Beistellung-Position - F7");
                User.Current.Konfig.NeuPositionsTyp = letzterPositionsTyp;
            }
            tsNeuDropDown.Text = Sprachtools.Translate("Neu");

            // The flag passed to the index lookup is true whenever the handler was triggered by
            // anything other than a classic MenuItem.
            EinfügeindexSetzen(GetEinfügeIndex(!(sender is MenuItem)));

            try
            {

                bool weiter = true;
                BasisArtikelPosition ap;
                // manFibu records whether any position was replaced by a call-off link, so the
                // document is saved once after the loop.
                bool manFibu = false;

                bool zuweisung = true;				//Nur beim ersten mal den Vorschlag rechnen
                while (weiter)
                {

                    // When the insertion test fails, the loop ends at once.
                    if (!EinfügeTest(zuweisung))
                    {
                        break;
                    }
                    zuweisung = false;

                    // Sales documents get Beistellung positions; other callers get the
                    // Libeistellung type.
                    if (IstVerkaufsbelegeAufrufer)
                    {
                        ap = new BasisArtikelPosition(beleg, PositionsTyp.Beistellung);
                    }
                    else
                    {
                        ap = new BasisArtikelPosition(beleg, PositionsTyp.Libeistellung);
                    }
                    // The position is saved before the dialog opens so the dialog works on a
                    // stored record. If the dialog is cancelled, the position is deleted again.
                    ap.Save();
                    using (BeistellDialog dlg = new BeistellDialog(ap, true, VorundZurückzuStände.GeschütztBeides, IstVerkaufsbelegeAufrufer, false, belegController, token))
                    {
                        dlg.HauptlagerBearbeitenWennDirektartikel = false;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            ap.LebenslaufErzeugen = (ap.Artikel != null && ap.Artikel.BasisArtikel.Lebenslauf) ? true : false;
                            // The due date is kept and written back after the position is handled,
                            // so adding a position does not change the due date of the document or
                            // of the form field.
                            ZephirDate fd = beleg.FälligkeitsDatum;
                            bool abgerufen = false;
                            switch (beleg.BelegTyp)
                            {
                                case BelegTyp.Auftrag:
                                case BelegTyp.Bestellung:
                                    // In orders and purchase orders, when AbrufVerknüpfen links
                                    // the article to a call-off, the new position is deleted
                                    // instead of inserted. Totals, weight and tax keys are then
                                    // refreshed.
                                    if (ap.Artikel != null && Belegüberführung.AbrufVerknüpfen(this, Beleg, beleg.GeschäftspartnerID, ap.Artikel.ID, ap.Artikel.Artikelnummer, ap.Menge, Belegcontroller, ap.PositionsTyp))
                                    {
                                        manFibu = true;
                                        // Position number history is enabled only around this one
                                        // delete and reset right after it, so later deletions
                                        // behave as usual.
                                        ap.belegpositonsnummerhistorieverwenden = true;
                                        ap.Delete();
                                        ap.belegpositonsnummerhistorieverwenden = false;
                                        PositionWurdeGeändert();
                                        GesamtGewichtberechnen();
                                        SteuerschlüsselMaskenladen();
                                        abgerufen = true;
                                    }
                                    break;
                            }
                            if (!abgerufen)
                            {
                                InsertBelegPosition(ap);
                            }
                            beleg.FälligkeitsDatum = fd;
                            dateFällig.ZephirValue = fd;

                            FireEvents(ap);
                        }
                        else
                        {
                            ap.Delete();
                        }
                        // The dialog's Nächster flag decides whether another position follows; the
                        // loop also stops when the insertion test fails.
                        weiter = dlg.Nächster;
                    }
                    lvPositionen.FillListview(beleg, false);

                    // The position is selected only when the loop continues, so the next insertion
                    // is placed relative to it.
                    if (weiter)
                    {
                        Selektion(ap);
                    }
                    lvPositionen.EnsureVisible2(aktLVPosition);
                    lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
                }
                if (manFibu)
                {
                    beleg.Save();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
        private void miGebinde_Click(object sender, EventArgs e)
        {
            // Does nothing unless an article position is selected.
            if (AusgewählteArtikelPosition == null)
            {
                return;
            }

            SaveLVPosition();

            IArtikelPosition aip = AusgewählteArtikelPosition;
            GebindePositionAnlegen(aip);

            // Refills the list with all extra flags off and scrolls the current position into
            // view.
            lvPositionen.FillListview(beleg, false, false, false);
            lvPositionen.EnsureVisible2(aktLVPosition);
            lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
        }

        private void miBelegDrucken_Click(object sender, EventArgs e)
        {
            // Passes the global quick-print setting as the second flag.
            BelegDrucken(false, ZephirBaseForm4.Schnelldruck, false, null);
        }

        private void miEtikettDrucken_Click(object sender, System.EventArgs e)
        {
            // All article positions of the document are copied into a list that the label dialog
            // receives.
            List<IArtikelPosition> artikelpositionen = new List<IArtikelPosition>(beleg.ArtikelPositionen.Count);
            using (BelegeModul.Etikettendruck dlg = new BelegeModul.Etikettendruck())
            {
                foreach (IArtikelPosition ip in beleg.ArtikelPositionen)
                {
                    artikelpositionen.Add(ip);
                }
                if (beleg.BelegNummer2 != tbBelegnummer2.Text)			//dann dürfte wohl was geändert wor
                {
                    // The form's second document number is written into the document before
                    // printing, even when the form values were not committed.
                    beleg.BelegNummer2 = tbBelegnummer2.Text;
                }
                dlg.ArtikelPositionen = artikelpositionen;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    dlg.AusgewaehltePositionenDrucken(this);
                }
            }
        }

        private void miExcelExport_Click(object sender, EventArgs e)
        {
            lvPositionen.ExcelExport();
        }

        protected void miExportXML_Click(object sender, EventArgs e)
        {
            try
            {
                // Only purchase orders and inquiries pass this check. Any other type throws an
                // ApplicationException, which the catch below shows as a notification, together
                // with any error from writing the file.
                if (beleg.BelegTyp != BelegTyp.Bestellung && beleg.BelegTyp != BelegTyp.Anfrage)
                {
                    throw new ApplicationException(Sprachtools.Translate("Es können nur Aufträge und Angebote exportiert werden."));
                }

                string bezeichnung = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung + " " + beleg.BelegNummer.ToString();

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    // The suggested name is the type name and document number with spaces turned
                    // into underscores, followed by the database server's time in yyyyMMdd-HHmmss
                    // format and ".xml".
                    sfd.FileName = bezeichnung.Replace(" ", "_") + "_" + User.Current.Datenbankverbindung.GetDateTime().ToString("yyyyMMdd-HHmmss") + ".xml";
                    sfd.Title = bezeichnung + " " + Sprachtools.Translate("exportieren");
                    if (sfd.ShowDialog(this) == DialogResult.OK)
                    {
                        HauptBelegExport hbe = new HauptBelegExport(this.beleg);
                        hbe.SpeichereXML(sfd.FileName);

                        MessageBox.Show(this, Sprachtools.Translate("{0} erfolgreich exportiert.", bezeichnung), Sprachtools.Translate("Beleg exportieren"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception x)
            {
                ZephirEvents.Notification(x.Message);
            }
        }

        private void miGAEBimport_Click(object sender, EventArgs e)
        {
            if (!miGAEBimport.Enabled)
            {
                return;
            }

            // Only quotations and orders are handled; for any other document type the click does
            // nothing.
            if ((beleg.BelegTyp == BelegTyp.Angebot) || (beleg.BelegTyp == BelegTyp.Auftrag))
            {
                // The dialog is created without a using block and is disposed in the finally
                // clause, so the early return after a cancelled price dialog still disposes it.
                OpenFileDialog dlg = new OpenFileDialog();
                try
                {
                    dlg.Title = Sprachtools.Translate("GAEB-Angebotsdatei öffnen");
                    dlg.Filter = "GAEB-Angebotsdatei (*.D83;*.P83;*.X83;)|*.d83;*.p83;*.x83";
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.FileName != "")
                        {
                            string gaebDatei = dlg.FileName;
                            // The price file extension is derived from the tender file by
                            // replacing every "3" in the extension, e.g. ".X83" becomes ".X84".
                            // The case of the chosen file is kept here; the switch below compares
                            // the extension in upper case.
                            string priceExt = gaebDatei.Substring(gaebDatei.LastIndexOf(".")).Replace("3", "4");

                            string gaebPreise = null;
                            // The price file is optional. If the user asks for one but cancels its
                            // dialog, the whole import is abandoned before anything is read.
                            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie den importierten Artikeln Preise aus einer Datei zuordnen?"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                using (OpenFileDialog dlg2 = new OpenFileDialog())
                                {
                                    dlg2.Title = Sprachtools.Translate("GAEB-Angebotspreise öffnen");
                                    // The filter is built from the derived extension: upper case
                                    // in the description, and the chosen file's case in the
                                    // pattern.
                                    dlg2.Filter = "GAEB-Preise (*" + priceExt.ToUpper() + ";)|*" + priceExt;

                                    if (dlg2.ShowDialog(this) == DialogResult.OK)
                                    {
                                        gaebPreise = dlg2.FileName;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }

                            try
                            {
                                // The progress bar is closed on success and in the catch below,
                                // and the main window is activated again before the result
                                // message.
                                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Importiere Positionen..."));
                                int i = GAEBImportAngebot.FülleAngebot((VerkaufsBeleg)beleg, gaebDatei, gaebPreise);
                                ProgressDialogAsync.DisposeProgressbar();
                                ZephirBaseForm4.MainWindow.Activate();
                                MessageBox.Show(this, Sprachtools.Translate("{0} Positionen importiert.", i.ToString()), Sprachtools.Translate("Angebotsaufforderung"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                                // Manual position numbers are switched on in the print settings
                                // after every successful import.
                                beleg.BelegDruckeinstellungen |= BelegDruckeinstellungen.ManuellePositionsnummern;

                                // Maps the upper-cased price extension to the stored GAEB format:
                                // ".D84" gives "90", ".P84" "2000", ".X84" "xml", and any other
                                // extension gives null. For example, a tender file "LV.x83" yields
                                // ".x84", which maps to "xml".
                                beleg.GaebFormat = priceExt.ToUpper() switch
                                {
                                    ".D84" => "90",
                                    ".P84" => "2000",
                                    ".X84" => "xml",
                                    _ => null,
                                };

                                // For a recognised format, the manual numbering entry is shown as
                                // indeterminate, as ToggleAlternativePosNummern also does.
                                if (beleg.GaebFormat != null)
                                {
                                    var ix = ucBelegDruckeinstellungen.Items.IndexOf(BelegDruckeinstellungen.ManuellePositionsnummern);
                                    ucBelegDruckeinstellungen.SetItemCheckState(ix, CheckState.Indeterminate);
                                }

                                // The price matching item is added to the dropdown only once; the
                                // Contains check stops repeated imports from adding duplicates.
                                if (!tsÜbernehmenDropDown.DropDownItems.Contains(miGAEBpreiseZuordnung))
                                {
                                    tsÜbernehmenDropDown.DropDownItems.Add(miGAEBpreiseZuordnung);
                                }

                                // The document is saved first and the form is then reloaded, so
                                // the imported positions appear.
                                beleg.Save();
                                MaskeNeuladen();
                            }
                            catch (Exception ex)
                            {
                                // Closes the progress bar on failure as well and shows the full
                                // exception text.
                                ProgressDialogAsync.DisposeProgressbar();
                                ZephirEvents.Notification(ex.ToString());
                            }
                        }
                    }
                }
                finally
                {
                    if (dlg != null) dlg.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows the manual position number entry as indeterminate for GAEB documents; it has no
        /// effect when GaebFormat is null.
        /// </summary>
        public void ToggleAlternativePosNummern()
        {
            if (beleg.GaebFormat != null)
            {
                var ix = ucBelegDruckeinstellungen.Items.IndexOf(BelegDruckeinstellungen.ManuellePositionsnummern);
                ucBelegDruckeinstellungen.SetItemCheckState(ix, CheckState.Indeterminate);
            }
        }

        /// <summary>
        /// Matches prices from a GAEB price file into the existing positions. The stored GaebFormat
        /// selects the file filter and the parser. A document without a GAEB format throws a plain
        /// Exception before any dialog opens, and this method does not catch it.
        /// </summary>
        private void miGAEBpreiseZuordnung_Click(object sender, EventArgs e)
        {
            GAEBInfo.GAEBversion version = GAEBInfo.GetVersion(beleg.GaebFormat);
            string filter = "";
            IGAEBImport priceListe;
            switch (version)
            {
                case GAEBInfo.GAEBversion.GAEB90:
                    filter = "GAEB-Preise (*D84;)|*.d84";
                    priceListe = new GAEB90Data(null);
                    break;
                case GAEBInfo.GAEBversion.GAEB2000:
                    filter = "GAEB-Preise (*P84;)|*.p84";
                    priceListe = new GAEB2000Data(null);
                    break;
                case GAEBInfo.GAEBversion.GAEBXML:
                    filter = "GAEB-Preise (*X84;)|*.x84";
                    priceListe = new GAEBXMLData(null);
                    break;
                default:
                    throw new Exception(Sprachtools.Translate("Der Beleg ist kein GAEB-Beleg. Importieren sie eine GAEB-Datei, um den Beleg umzuwandeln."));
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Sprachtools.Translate("GAEB-Angebotspreise öffnen");
                dlg.Filter = filter;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dlg.FileName))
                    {
                        try
                        {
                            ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Führe Preise zusammen..."));
                            // Reads the price file into a dictionary keyed by string and matches
                            // it into the document. The list items are then updated in place
                            // rather than refilled.
                            Dictionary<string, decimal> preise = priceListe.ImportPreiseVonDatei(dlg.FileName);
                            priceListe.MatchPreiseInBeleg(beleg, preise);
                            this.lvPositionen.UpdateListViewItems(beleg.Positionen);
                            ProgressDialogAsync.DisposeProgressbar();
                            MessageBox.Show(this, Sprachtools.Translate("Preise wurden zusammengeführt"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            ProgressDialogAsync.DisposeProgressbar();
                            ZephirEvents.Notification(ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds catalog (supplier) article positions in the same dialog loop as the supplied-part
        /// handler, without call-off linking.
        /// </summary>
        private void miKatalogartikel_Click(object sender, EventArgs e)
        {
            if (!miKatalogartikel.Enabled || !miKatalogartikel2.Enabled || !miKatalogartikel.Available)
            {
                return;
            }

            if (!WerteÜbernehmen())				//... damit die Summe stimmt
            {
                return;
            }
            if (!GeschäftspartnerTest())
            {
                return;
            }

            SaveLVPosition();
            letzterPositionsTyp = NeuPositionsTyp.Lieferantenartikel;
            if (User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                tsNeuDropDown.ToolTipText = Sprachtools.Translate("Erstellt eine neue Katalogartikel-Position - F7");
                User.Current.Konfig.NeuPositionsTyp = letzterPositionsTyp;
            }
            tsNeuDropDown.Text = Sprachtools.Translate("Neu");

            EinfügeindexSetzen(GetEinfügeIndex(!(sender is MenuItem)));

            try
            {
                bool weiter = true;
                bool zuweisung = true;				//Nur beim ersten mal den Vorschlag rechnen
                while (weiter)
                {

                    if (!EinfügeTest(zuweisung))
                    {
                        break;
                    }
                    zuweisung = false;

                    IArtikelPosition ap = new BasisArtikelPosition(beleg, PositionsTyp.Lieferantenartikel);
                    ap.Save();
                    // The dialog receives the new position, the button state, the sales flag,
                    // decimal.One, the consignment checkbox state and the GAEB flag.
                    using (LieferantenartikelAuswahlDialog dlg = new LieferantenartikelAuswahlDialog(ap, true, buttonzustand, IstVerkaufsbelegeAufrufer, decimal.One, cbKonsignation.Checked, enableGAEB))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // A currency change made in the dialog is carried into the currency,
                            // rate and title controls only while the document's position
                            // collection is still empty.
                            if (dlg.BelegwährungWurdeVerändert && beleg.Positionen.Count == 0)
                            {
                                cobWährung.SelectedID = beleg.Währung.ID;
                                buKurs.Tag = beleg.Währung;
                                buKurs.Text = this.user.Mandant.Währung.Kurzbez + "-" + beleg.Währung.Kurzbez;
                                laWährung.Tag = true;
                                tbKurs.Value = beleg.Kurs;
                                tbKurs.Tag = beleg.Kurs;
                                dateKurs.ZephirValue = beleg.KursDatum.Date;
                                this.Text = MakeWindowTitle(beleg);
                                tbWährung.Text = WährungAnzeige;
                            }
                            // Drawing number and version are copied from the supplier article only
                            // when the position holds an empty, non-null value and the supplier
                            // article's value is non-empty. For example, a position with "" and a
                            // supplier value "A-12" gets "A-12", while a null value stays null.
                            if (ap.Zeichnungsnummer != null && ap.Zeichnungsnummer == "" && ap.Lieferantenartikel != null && ap.Lieferantenartikel.Zeichnungsnummer != null && ap.Lieferantenartikel.Zeichnungsnummer != "")
                            {
                                ap.Zeichnungsnummer = ap.Lieferantenartikel.Zeichnungsnummer;
                            }
                            if (ap.Version != null && ap.Version == "" && ap.Lieferantenartikel != null && ap.Lieferantenartikel.Version != null && ap.Lieferantenartikel.Version != "")
                            {
                                ap.Version = ap.Lieferantenartikel.Version;
                            }

                            ap.LebenslaufErzeugen = (ap.Artikel != null && ap.Artikel.BasisArtikel.Lebenslauf) ? true : false;
                            ZephirDate fd = beleg.FälligkeitsDatum;

                            InsertBelegPosition(ap);
                            beleg.FälligkeitsDatum = fd;
                            dateFällig.ZephirValue = fd;

                            FireEvents(ap);
                        }
                        else
                        {
                            ap.Delete();
                        }

                        weiter = dlg.Nächster;
                    }
                    lvPositionen.FillListview(beleg, false);

                    if (weiter)
                    {
                        Selektion(ap);
                    }
                    lvPositionen.EnsureVisible2(aktLVPosition);
                    lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
                    // Tax keys are reloaded after every pass of the loop, including passes whose
                    // dialog was cancelled.
                    SteuerschlüsselMaskenladen();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
    }
}
