/*
 * Code for the asset-record form: maintaining an asset's acquisition-cost changes and its
 * write-down and write-up entries, working out depreciation rates and useful life, handling tab
 * changes, checking required fields and starting the various print outputs. Cost-change and
 * write-down list views edit entries in modal dialogs, then write the results back into
 * aktAnlagengut's collections and refresh the cost box tbAK or rebuild the list. The
 * purchase-price, discount-amount and discount-percent boxes update one another, and the shared
 * flag preisnachlassTextBoxUpdating stops their TextChanged handlers from re-triggering each
 * other. Several handlers do nothing while isLoading is set or while no asset is loaded, so values
 * shown during loading are not treated as user edits.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.Berichte;
using WindowsControlLibrary.SpecialControls;


namespace AnlagenBuchhaltung
{
    public partial class AnlagenGutForm : ZephirBaseForm
    {
        #region Verwendete Events

        /// <summary>
        /// Edits the selected acquisition-cost change in a dialog; on OK, refreshes the change list
        /// and sets the cost box to the computed acquisition cost plus AHKÄnderungBerechnen().
        /// </summary>
        private void lvAKVeränderungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // With no selection, or a row without a Tag, the method returns before the parts list
            // is refreshed at the end.
            if (lvAKVeränderungen.SelectedItems.Count == 0)
                return;

            if (lvAKVeränderungen.SelectedItems[0].Tag == null)
                return;

            if (lvAKVeränderungen.SelectedItems.Count > 0
                && lvAKVeränderungen.SelectedItems[0].Tag != null)
            {
                AnlageTeil AktVeränderung = lvAKVeränderungen.SelectedItems[0].Tag as AnlageTeil;

                // A Bestandteil entry is turned into a Zugang before the dialog opens, and this
                // change stays on the object even if the dialog is cancelled.
                if(AktVeränderung.AkVeränderung == AkVeränderung.Bestandteil)
                    AktVeränderung.AkVeränderung = AkVeränderung.Zugang;

                using (AkVeränderungenForm fa = new AkVeränderungenForm(AktVeränderung))
                {
                    if (fa.ShowDialog() == DialogResult.OK)
                    {
                        Update_lvAKVeränderungen();
                        tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();

                    }
                }
            }
            // The parts list is refreshed whether the dialog was confirmed or cancelled.
            Update_lvAnlageTeile();

        }

        /// <summary>
        /// Asks for confirmation and then removes the selected acquisition-cost change from
        /// storage, from the list view and from the asset's Veränderungen collection, then
        /// recomputes the cost box.
        /// </summary>
        private void lvAKVeränderungen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Veränderungen der Anschaffungskosten wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                AnlageTeil AktVeränderung = lvAKVeränderungen.SelectedItems[0].Tag as AnlageTeil;

                try
                {
                    // Delete runs first, so if it throws an ApplicationException the row and the
                    // collection entry are left as they were and only a notification is shown.
                    AktVeränderung.Delete();
                    lvAKVeränderungen.DeleteItem(AktVeränderung);
                    aktAnlagengut.Veränderungen.Remove(AktVeränderung);
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
            Update_lvAnlageTeile();

        }

        /// <summary>
        /// Update der ListView für die Ab- und Zuschreibungen.
        /// </summary>
        public void Update_lvAbZuschreibungen()
        {
            // The list is cleared and rebuilt from AktAnlagengut.AbZuschreibung, so callers can
            // run this after any change to that collection.
            lvAbZuschreibung.Empty();

            // A yearly schedule is built for the current asset and the new object is not kept;
            // notifications are then enabled and shown.
            new AbschreibungsplanListe(AktAnlagengut, PeriodenTyp.Jährlich);

            supressNotifyWin = false;
            ShowNotifications();

            bool bSell = false;

            // Each entry becomes one row with its Tag set to the entry, which the edit and delete
            // handlers read back.
            foreach (AbZuschreibung azs in AktAnlagengut.AbZuschreibung)
            {
                ListViewItem lvi = new ListViewItem(new string[lvAbZuschreibung.Columns.Count]);
                lvi.Tag = azs;
                lvi.SubItems[chDatumAbZu.Index].Text = azs.dateAbZuschr != null ? azs.dateAbZuschr.Date.ToShortDateString() : "";
                lvi.SubItems[chArtAbZu.Index].Text = azs.AbZuschrArt.Bezeichnung;
                lvi.SubItems[chBetragAbZu.Index].Text = azs.AbZuschrBetrag.ToString("N2");
                lvi.SubItems[chGrund.Index].Text = azs.AbZuschrGrund;
                lvAbZuschreibung.Items.Add(lvi);

                // A Verkauf entry copies its date and amount into the sale-date and sale-price
                // controls. If there are several, the last one in the collection wins.
                if (azs.AbZuschrArt == AbZuschreibungsArt.Verkauf)
                {
                    DateVerkaufsdatum.ZephirValue = azs.dateAbZuschr.Date;
                    tbVerkaufspreis.Value = azs.AbZuschrBetrag;
                    bSell = true;
                }
            }

            // With no Verkauf entry left but a sale date still on the asset, the sale date and
            // price are cleared on both the form and the asset. This keeps them in step with the
            // entry list.
            if (!bSell && aktAnlagengut.DateVerkaufsdatum != null)
            {
                DateVerkaufsdatum.ZephirValue = null;
                tbVerkaufspreis.Value = 0;
                aktAnlagengut.DateVerkaufsdatum = null;
                aktAnlagengut.Verkaufspreis = 0;
            }

            // Rows are sorted on column 0 after all of them are added.
            lvAbZuschreibung.SortBy(0, true);
        }

        /// <summary>
        /// Adds a new write-down or write-up entry. A row for it is inserted before the dialog
        /// opens and is removed again if the dialog is not confirmed.
        /// </summary>
        private void lvAbZuschreibung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            AbZuschreibung azs = new AbZuschreibung(aktAnlagengut);

            lvAbZuschreibung.InsertNewItem(azs);

            using (AbZuschreibungForm fa = new AbZuschreibungForm(aktAnlagengut, azs))
            {
                if (fa.ShowDialog() == DialogResult.OK)
                {
                    // Teilwert and Sonderabschreibung entries are moved to the last day of their
                    // year. For example, 10 March 2015 becomes 31 December 2015.
                    if (azs.AbZuschrArt == AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Teilwert ||
                        azs.AbZuschrArt == AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung)

                        azs.dateAbZuschr = new DateTime(azs.dateAbZuschr.Date.Year, 12, 31);

                    // The entry goes into the asset's collection only on OK. The list is then
                    // rebuilt from that collection, which replaces the row inserted earlier.
                    aktAnlagengut.AbZuschreibung.Add(azs);

                    Update_lvAbZuschreibungen();
                }
                else
                {
                    lvAbZuschreibung.DeleteItem(azs);
                }
            }
        }

        /// <summary>
        /// Opens the selected entry in the edit dialog and rebuilds the list on OK.
        /// </summary>
        private void lvAbZuschreibung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvAbZuschreibung.SelectedItems == null ||
                lvAbZuschreibung.SelectedItems.Count == 0 ||
                lvAbZuschreibung.SelectedItems[0].Tag == null)
                return;

            // Editing goes ahead only if Speicherabfrage returns true; otherwise nothing is
            // opened.
            if (!Speicherabfrage())
                return;

            AbZuschreibung azs = lvAbZuschreibung.SelectedItems[0].Tag as AbZuschreibung;
            using (AbZuschreibungForm fa = new AbZuschreibungForm(aktAnlagengut, azs))
            {
                if (fa.ShowDialog() == DialogResult.OK)
                {
                    Update_lvAbZuschreibungen();
                }
            }
        }

        /// <summary>
        /// After confirmation, removes the selected entry from the list view, storage and the
        /// asset's collection, then reloads the depreciation schedule control for the asset.
        /// </summary>
        private void lvAbZuschreibung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Ab- oder Zuschreibung wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                AbZuschreibung azs = lvAbZuschreibung.SelectedItems[0].Tag as AbZuschreibung;

                try
                {
                    lvAbZuschreibung.DeleteItem(azs);
                    azs.Delete();
                    aktAnlagengut.AbZuschreibung.Remove(azs);
                    ucAbschreibungsplan.Laden(this.AktAnlagengut);
  
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
        }

        #endregion

        #region Gemeinsam verwendete Methoden

        /// <summary>
        /// Sets the shown depreciation rate from the useful life and the chosen method, and does
        /// nothing when the useful life is 0, which also avoids dividing by zero.
        /// </summary>
        private void AfaSatz_Bestimmen()
        {
            if (aktAnlagengut.Nutzungsdauer == 0)
                return;

            // The linear rate is 100 divided by the useful life in years. For example, 8 years
            // gives 12.5 percent.
            decimal afaLinear = 100 / (decimal)aktAnlagengut.Nutzungsdauer;
            decimal afaDegressiv = 0;

            if (raLinear.Checked)
            {
                tbAfaSatzLinear.Value = afaLinear;
            }
            else if (raDegressiv.Checked)
            {
                // The declining-balance rate is a multiple of the linear rate with a cap that
                // depends on the purchase year. Up to 2005 it is 2 times with a cap of 20, from
                // 2006 to 2008 it is 3 times with a cap of 30, and later it is 2.5 times with a
                // cap of 25. With 8 years (12.5 percent) the three cases give 20, 30 and 25.
                if (DateKaufdatum.Value.Year <= 2005)
                {
                    afaDegressiv = Math.Min((afaLinear * 2), 20);
                }
                else if (DateKaufdatum.Value.Year <= 2008)
                {
                    afaDegressiv = Math.Min((afaLinear * 3), 30);
                }
                else
                {
                    afaDegressiv = Math.Min((afaLinear * 2.5M), 25);
                }
                tbAfaSatzDegressiv.Value = afaDegressiv;
            }
            else
            {
                // If neither linear nor declining is checked, the declining factor on the asset is
                // reset to 0 and the linear rate is still shown.
                aktAnlagengut.AfaSatzFaktorDegressiv = 0;
                tbAfaSatzLinear.Value = afaLinear;
            }
        }

        /// <summary>
        /// Derives the useful life from the linear rate the user typed. It does nothing while
        /// loading or when declining-balance is chosen, because there the rate is derived from the
        /// life and not the other way round.
        /// </summary>
        private void Nutzungsdauer_Berechnen()
        {
            if (isLoading)
                return;
            if (raDegressiv.Checked)
                return;

            if (tbAfaSatzLinear.Value != 0)
            {
                // Convert.ToInt32 on a decimal rounds to the nearest whole number, and an exact
                // half goes to the even number. So 30 percent gives 3.33 and then 3 years, and 40
                // percent gives 2.5 and then 2 years.
                aktAnlagengut.Nutzungsdauer = Convert.ToInt32((100 / tbAfaSatzLinear.Value));
                
            }
            else
            {
                // A rate of 0 sets the useful life to 0, which Pflichtfelder_prüfen later rejects.
                aktAnlagengut.Nutzungsdauer = 0;
            }
            tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
        }
        #endregion

        #region Panels temporär fest auf Erwerb setzen


        /// <summary>
        /// Reacts to a tab change in a fixed order: the document tab for a new asset first asks to
        /// save, the masks are loaded once, and the depreciation tab is loaded and made editable
        /// each time it is selected.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            supressNotifyWin = false;

            // A new, unsaved asset gets the save prompt before its documents are shown, and then
            // the masks are loaded again.
            if( tcFormular.SelectedTab == tabDokumente && aktAnlagengut!=null && aktAnlagengut.IsNew)
            {
                this.Speicherabfrage();
                MaskenLaden();
            }
            
            // geladen makes sure MaskenLaden runs on the first tab change even if the document
            // branch above did not run.
            if (!geladen)
            {
                MaskenLaden();
                geladen = true;
            }
           
            if (tcFormular.SelectedTab == tabAbschreibung && aktAnlagengut != null)
            {
                TabAbschreibungLaden();
                base.SetEditable(this.tabAbschreibung, true);
            }

            UpdateButtons();
        }
        #endregion

        /// <summary>
        /// Checks required fields in a fixed order and throws an ApplicationException for the first
        /// one that is missing, so the user sees one message at a time.
        /// </summary>
        public void Pflichtfelder_prüfen()
        {
            if (cobNutzer.SelectedIndex == -1)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Nutzertyp auswählen"));
            }
            if (cobKategorie.SelectedIndex == -1)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Kategorie auswählen"));
            }
            if (tbInventarNr.Text == "")
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Inventar-Nr. eingeben"));
            }
            if (tbBezeichnung.Text == "")
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Bezeichnung eingeben"));
            }
            // Either a purchase date or a completion date is enough; only when both are empty does
            // focus move to the purchase date.
            if (DateKaufdatum.ZephirValue == null && dateFertiggestellt.ZephirValue == null)
            {
                DateKaufdatum.Focus();
                throw new ApplicationException(Sprachtools.Translate("Bitte das Kaufdatum oder das Bauende auswählen"));
            }
            // For a missing useful life, the tab that holds that field is selected first so that
            // the Focus call reaches a visible control.
            if (tbNutzungsd.Value == 0)
            {
                tcFormular.SelectedTab = tabFaktura;
                tbNutzungsd.Focus();
                throw new ApplicationException(Sprachtools.Translate("Bitte Nutzungsdauer eingeben"));
            }
            
        }

        #region Abschreibungsplan

        /// <summary>
        /// Switches between the table view and the chart of the depreciation plan. The chart is
        /// rebuilt each time it is shown.
        /// </summary>
        private void raTabellarisch_CheckedChanged(object sender, EventArgs e)
        {
            if (raTabellarisch.Checked)
            {
                ucAbschreibungsplan.Visible = true;
                grafikAbschreibung.Visible = false;
            }
            else
            {
                grafikAbschreibung.Visible = true;
                ucAbschreibungsplan.Visible = false;

                AfAGrafikAktualisieren();
            }
            
        }

        /// <summary>
        /// Builds a monthly schedule and passes it to the chart with one extra period put in front
        /// of it.
        /// </summary>
        private void AfAGrafikAktualisieren()
        {
            AbschreibungsplanListe schedule = new AbschreibungsplanListe(AktAnlagengut, PeriodenTyp.Monatlich);

            // Zunächst ein Datenelement "außerhalb der Skala" einfügen:
            DateTime beginMonthBeforeStart = AktAnlagengut.BeginnAbschreibung.AddMonths(-1);

            AbschreibungsPeriode[] perioden = schedule.AbschreibungsPerioden;
            AbschreibungsPeriode[] zusätzlich = new AbschreibungsPeriode[perioden.Length + 1];
            // The existing periods are copied one place to the right so that index 0 is free for
            // the extra period.
            Array.Copy(perioden, 0, zusätzlich, 1, perioden.Length);
            zusätzlich[0] = new AbschreibungsPeriode();
            zusätzlich[0].Jahr = beginMonthBeforeStart.Year;
            zusätzlich[0].Monat = beginMonthBeforeStart.Month;
            zusätzlich[0].Buchwert = AktAnlagengut.AnschaffungskostenBerechnen();
            grafikAbschreibung.Init(zusätzlich);
        }

        private void buAfA_Tabelle_Click(object sender, EventArgs e)
        {
            try
            {
                // The PDF is looked for in the program's start folder and opened through the
                // shell. Any exception, not only a missing file, shows the file-not-found notice.
                string executable = Application.StartupPath + "\\AfA_Tabelle.pdf";
                //Dieser Befehl öffnet die Tabelle mit dem jeweiligen Programm.
                Process.Start(executable);
            }
            catch (Exception )
            {
               ZephirEvents.Notification( Sprachtools.Translate("Datei wurde nicht gefunden!"));
            }

            
        }
        #endregion

        /// <summary>
        /// For a new asset only, picking a workplace copies that workplace's room into the room
        /// box. Existing assets keep their room.
        /// </summary>
        private void ucArbeitsplatz_AuswahlGeändert(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            if (aktAnlagengut == null)
                return;

            if (aktAnlagengut.IsNew && ucArbeitsplatz.Arbeitsplatz != null)
            {                
                cobRaum.Text = ucArbeitsplatz.Arbeitsplatz.Raum;           
            }
        }

        /// <summary>
        /// Writes the additional acquisition costs to the asset, recalculates, and shows the
        /// asset's Anschaffungskosten property, not the method's return value.
        /// </summary>
        private void tbANK_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut != null)
            {
                aktAnlagengut.Anschaffungsnebenkosten = tbANK.Value;
                aktAnlagengut.AnschaffungskostenBerechnen();
                tbAK.Value = aktAnlagengut.Anschaffungskosten;
            }
        }

        /// <summary>
        /// The record is marked as changed only when the picked location differs from the asset's
        /// current StandortID.
        /// </summary>
        private void bereichePicker1_AuswahlGeändert(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;
            if (aktAnlagengut.StandortID != bereichePicker1.DatensatzID)
                DatensatzWurdeVerändert();
        }

        #region Timer


        /// <summary>
        /// Works out the discount percentage from the typed discount amount and the purchase price,
        /// then stores the discount and recomputes the acquisition cost.
        /// </summary>
        private void tbPreisnachlassBetrag_TextChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;

            // Setting the percent box below raises its TextChanged handler; the flag makes that
            // handler return at once instead of writing the amount back.
            if (preisnachlassTextBoxUpdating)
                return;

            try
            {
                preisnachlassTextBoxUpdating = true;

                decimal input = decimal.Parse(tbPreisnachlassBetrag.Text);

                // With a purchase price of 0 the percentage is shown as 100 to avoid dividing by
                // zero. Otherwise, for example, 50 off 1000 gives 5.
                if (tbEinkaufspreis.Value == 0)
                {
                    tbPreisnachlassProzent.Value = 100;
                }
                else
                {
                    tbPreisnachlassProzent.Value = 100 * input / tbEinkaufspreis.Value;
                }

                // The stored discount is taken from the box's Value, while the percentage was
                // worked out from the parsed Text.
                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
            }
            catch (FormatException)
            {
                // do nothing
            }

            // The flag is reset after the catch, so text that cannot be parsed (FormatException)
            // does not leave the guard set.
            preisnachlassTextBoxUpdating = false;
        }

        /// <summary>
        /// Opposite direction of the amount handler: a percentage typed by the user becomes an
        /// amount. For example, 5 percent of 1000 gives 50.
        /// </summary>
        private void tbPreisnachlassProzent_TextChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;

            if (preisnachlassTextBoxUpdating)
                return;

            try
            {
                preisnachlassTextBoxUpdating = true;

                decimal input = decimal.Parse(tbPreisnachlassProzent.Text);

                tbPreisnachlassBetrag.Value = (input / 100 * tbEinkaufspreis.Value);

                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
            }
            catch (FormatException)
            {
                // do nothing
            }

            preisnachlassTextBoxUpdating = false;
        }
        #endregion

        /// <summary>
        /// Stores the parsed purchase price and then calls the discount-amount handler directly, so
        /// the percentage and the acquisition cost follow the new price while the discount amount
        /// stays the same.
        /// </summary>
        private void tbEinkaufspreis_TextChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null || isLoading) 
                return;
            try
            {
                aktAnlagengut.Einkaufspreis = decimal.Parse(tbEinkaufspreis.Text);
                tbPreisnachlassBetrag_TextChanged(null, null);
            }
            catch (FormatException)
            {
                // do nothing

            }
        }

        /// <summary>
        /// Druck der angezeigten Anlagegüter Liste
        /// </summary>
        private void miDruckenListe_Click(object sender, EventArgs e)
        {
            // Without a search query there is nothing to list, so nothing is printed.
            if (this.ucSuchPanel.Query == null)
                return;
            try
            {
                // Unsaved changes block printing, and the user is asked to save first.
                if (AktAnlagengut != null && AktAnlagengut.Modified)
                {
                    // Problem: bei Neuerfassung wird der Druck auch nur für den gerade erfaßten Datensatz angezeigt...
                    MessageBox.Show(Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz vor dem Drucken."), Sprachtools.Translate("Anlagegüterliste drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AnlageGutDruckDialog druck = new AnlageGutDruckDialog(ucSuchPanel.Query);
                druck.ShowPreviewForm(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Druck der Verschrottungsliste
        /// </summary>
        private void miVerschrottungsliste_Click(object sender, EventArgs e)
        {
            VerschrottungslisteDruckDialog druck = new VerschrottungslisteDruckDialog();
            druck.Show();
        }

        /// <summary>
        /// Druck des Verschrottungsprotokolls
        /// </summary>
        private void miVerschrottungsprotokoll_Click(object sender, EventArgs e)
        {
            // An asset counts as scrapped if any of its entries has the Verschrottung type ID. The
            // report is started once for each such entry.
            bool anlagengutistverschrottet = false;
            if (AktAnlagengut != null)
            {
                foreach (AbZuschreibung az in AktAnlagengut.AbZuschreibung)
                {
                    if (az.AbZuschrArt.ID == AbZuschreibungsArt.Verschrottung.ID)
                    {
                        AnlagenBuchhaltung.Berichte.VerschrottungsprotokollDruck.Verschrottungsprotokoll(this.AktAnlagengut.Bezeichnung);
                        anlagengutistverschrottet = true;
                    }
                }
            }
            // If no scrapping entry was found, or no asset is loaded, a hint about the scrapping
            // filter is shown instead.
            if (!anlagengutistverschrottet)
            {
                MessageBox.Show(Sprachtools.Translate("Das Anlagegut wurde noch nicht verschrottet. Zur Anzeige aller verschrotteter Anlagegüter setzen Sie bitte den Filter \"nur Verschrottung anzeigen\"."),
                    Sprachtools.Translate(""), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Druck der Liste der "Zugänge", also der Übersicht der (Haushalts-) Abschreibungen bis heute
        /// </summary>
        private void miZugänge_Click(object sender, EventArgs e)
        {
            using (ZugängeDruckDialog druck = new ZugängeDruckDialog())
            {
                druck.ShowDialog(this);
            }
        }

        /// <summary>
        /// Druck des aktuellen Datensatzes
        /// </summary>
        private void miDruckenDatensatz_Click(object sender, EventArgs e)
        {
            try
            {
                // Unsaved changes are checked before the null check, and both end the method with
                // a message.
                if (AktAnlagengut != null && AktAnlagengut.Modified)
                {
                    MessageBox.Show(Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz vor dem Drucken."), Sprachtools.Translate("Anlagegut drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (AktAnlagengut == null)
                {
                    MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Datensatz."), Sprachtools.Translate("Anlagegut drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // die aktuelle Liste der Abschreibungen aus der ListView auslesen
                List<Sonderabschreibungen> listSonder = new List<Sonderabschreibungen>();
                // die erste Zeile der ListView darf nicht übernommen werden wenn sie leer ist:
                bool ersteZeile = true;

                // Copies the shown write-down rows into the print list, reading their text as
                // displayed.
                for (int i = 0; i < lvAbZuschreibung.Items.Count; i++)
                {
                    // When the list is not protected, its first row is skipped by moving i forward
                    // once. The check below guards against a list that has only that row.
                    if (!lvAbZuschreibung.Protected)
                    {
                        if (ersteZeile)
                        {
                            i++;
                            ersteZeile = false;
                        }
                    }
                    if (i < lvAbZuschreibung.Items.Count)
                    {
                        ListViewItem item = lvAbZuschreibung.Items[i];
                        Sonderabschreibungen listEntry = new Sonderabschreibungen();
                        // Subitems are read by fixed positions 0 to 3, not by the column indices
                        // used when the rows are filled, so the column order must match Datum,
                        // Art, Betrag and Grund. The amount is parsed back from its N2 text using
                        // the current culture.
                        listEntry.Datum = item.SubItems[0].Text;
                        listEntry.Art = item.SubItems[1].Text;
                        listEntry.Betrag = decimal.Parse(item.SubItems[2].Text);
                        listEntry.Grund = item.SubItems[3].Text;
                        listSonder.Add(listEntry);
                    }
                }
                AnlageGutDruckDialog druck = new AnlageGutDruckDialog(AktAnlagengut, listSonder);
                druck.ShowPreviewForm(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Druck des Abschreibungsplans auf Jahresbasis
        /// </summary>
        private void miAbschreibungsplanJ_Click(object sender, EventArgs e)
        {
            // Prints the plan yearly when the flag is false and monthly when it is true. Nothing
            // happens without a loaded asset.
            if (AktAnlagengut != null)
            {
                AnlagespiegelDruck.Abschreibungsplan(AktAnlagengut, false);
            }
        }

        /// <summary>
        /// Druck des Abschreibungsplans auf Monatsbasis
        /// </summary>
        private void miAbschreibungsplanM_Click(object sender, EventArgs e)
        {
            if (AktAnlagengut != null)
            {
                AnlagespiegelDruck.Abschreibungsplan(AktAnlagengut, true);
            }
        }

        #region Abschreibungsmethode events

        private void raKeineAbschreibung_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            // With no depreciation selected, both rates are set to 0.
            if (raKeineAbschreibung.Checked)
            {
                tbAfaSatzLinear.Value = 0;
                tbAfaSatzDegressiv.Value = 0;
            }
        }

        /// <summary>
        /// Handles a switch to linear depreciation. Leaving declining-balance needs a confirmation
        /// and records the year of the switch.
        /// </summary>
        private void raLinear_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;

            if (isLoading)
                return;

            ShowDegrsvControls(true);

            if (raLinear.Checked && aktAnlagengut.AbschreibungsMethode == AbschreibungsMethode.degressiv)
            {
                DialogResult res = System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass sie den Wechsel durchführen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    // The switch year comes from the database connection's date, not from the
                    // local clock.
                    aktAnlagengut.WechseljahrDegNachLin = User.Current.Datenbankverbindung.GetDate().Year;
                    tbWechselJahr.Value = aktAnlagengut.WechseljahrDegNachLin;
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;                    
                    AfaSatz_Bestimmen();
                }
                else
                {
                    // If the user says no, declining-balance is checked again, and its handler
                    // puts the method back to declining.
                    raDegressiv.Checked = true;
                }
            }
            else if (raLinear.Checked)
            {
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
                AfaSatz_Bestimmen();
            }

            UpdateButtons();
        }

        private void raDegressiv_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;
            if (raDegressiv.Checked)
            {
                ShowDegrsvControls(true);
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.degressiv;
                AfaSatz_Bestimmen();
            }
            

            UpdateButtons();
        }

        /// <summary>
        /// Sets per-output depreciation when checked. When unchecked, it hides the total-output and
        /// yearly-output fields and their labels.
        /// </summary>
        private void raLeistung_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
                return;

            if (raLeistung.Checked)
            {
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.nachLeistung;
                AfaSatz_Bestimmen();
            }
            else
            {
                tbGesamtleistung.Visible = false;
                tbLeistungJahr.Visible = false;
                laGesamtleistung.Visible = false;
                laLeistungJahr.Visible = false;
            }

            

            UpdateButtons();
        }
        #endregion

        /// <summary>
        /// Immediate write-off for low-value assets uses fixed values: a life of 1 year and a
        /// linear rate of 100 percent, with no switch year and no declining rate.
        /// </summary>
        private void raSofortabschreibungGWG_CheckedChanged(object sender, EventArgs e)
        {
            if (raSofortabschreibungGWG.Checked)
            {
                tbNutzungsd.Value = 1;
                tbWechselJahr.Value = 0;
                tbAfaSatzLinear.Value = 100;
                tbAfaSatzDegressiv.Value = 0;
            }
            UpdateButtons();
            // The declining controls are hidden and the useful life locked after UpdateButtons has
            // run, so these settings are applied last in this handler.
            if (raSofortabschreibungGWG.Checked)
            {
                ShowDegrsvControls(false);
                tbNutzungsd.Protected = true;
            }
        }

        /// <summary>
        /// The low-value-asset option from 2008 onwards uses a fixed life of 5 years at 20 percent
        /// linear, and then hides the declining controls and locks the useful life in the same
        /// order as the immediate write-off.
        /// </summary>
        private void raGWGseit2008_CheckedChanged(object sender, EventArgs e)
        {
            if (raGWGseit2008.Checked)
            {
                tbNutzungsd.Value = 5;
                tbWechselJahr.Value = 0;
                tbAfaSatzLinear.Value = 20;
                tbAfaSatzDegressiv.Value = 0;
            }
            UpdateButtons();
            if (raGWGseit2008.Checked)
            {
                ShowDegrsvControls(false);
                tbNutzungsd.Protected = true;
            }
        }

        /// <summary>
        /// Anzeige der degressiven Steuerelemente im Tab Abschreibung ein- und ausschalten
        /// </summary>
        private void ShowDegrsvControls(bool bShow)
        {
            // Switches the three labels together with the switch-year and declining-rate boxes.
            zephirLabel1.Visible = bShow;
            zephirLabel2.Visible = bShow;
            zephirLabel3.Visible = bShow;
            tbWechselJahr.Visible = bShow;
            tbAfaSatzDegressiv.Visible = bShow;
        }
        
    }
}
