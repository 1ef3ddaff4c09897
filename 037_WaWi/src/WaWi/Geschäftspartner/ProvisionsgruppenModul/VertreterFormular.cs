/*
 * Edits a single Vertreter in a form with a search list and tab pages for the main data,
 * conditions, documents, commission evaluation and history. Choosing an entry in the search
 * panel's list resets the fill flags and calls VertreterLaden, which builds the record and runs
 * MaskenLaden. MaskenLaden copies the record into the controls and calls Set_ListView_Flags. That
 * method fills only the list of the tab that is showing and marks it in tabpage_gefüllt so it is
 * not rebuilt until the flags are reset. Speichern, Bearbeiten, Löschen and Verwerfen all work on
 * the shared vertreter field, and they also set which controls are protected and what the search
 * panel shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;


using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using Stammdaten;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    public partial class VertreterFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Rebuilds lvKonditionen from the conditions of the given Vertreter and does nothing for
        /// null. The items are first collected in an array sized to the collection count, with i as
        /// the write position, and then added in one AddRange call. After that the direct revenue
        /// and gross-profit totals are refreshed.
        /// </summary>
        private void VertreterkonditionenAuflisten(Vertreter vertreter)
        {
            if (vertreter != null)
            {
                try
                {
                    lvKonditionen.Empty();
                    lvKonditionen.BeginUpdate();
                    ListViewItem[] items = new ListViewItem[vertreter.Vertreterkonditionen.Count];
                    int i = 0; //Füllindex des Arrays
                    foreach (VertreterKonditionen vkond in vertreter.Vertreterkonditionen)
                    {
                        // One empty string per column creates every subitem up front, so each
                        // SubItems[column.Index] assignment below has a slot to write to.
                        ListViewItem lvItem = new ListViewItem(new string[lvKonditionen.Columns.Count]);
                        lvItem.SubItems[chArt.Index].Text = vkond.KonditionenTyp.Bezeichnung;
                        lvItem.SubItems[chvon.Index].Text = vkond.ObjektVon;
                        lvItem.SubItems[chbis.Index].Text = vkond.ObjektBis;
                        string zwischenzeile;
                        // The commission-group column is filled only for a valid ID and is left
                        // blank otherwise. A new Provisionsgruppen object is built for each such
                        // row just to read its Nummer.
                        if (DatensatzToolkit.IsValidID(vkond.ProvisionsgruppenID))
                        {
                            zwischenzeile = new Provisionsgruppen(user, vkond.ProvisionsgruppenID).Nummer;
                            lvItem.SubItems[chProvisionsgr.Index].Text = zwischenzeile;
                        }

                        lvItem.SubItems[chBedingung.Index].Text = vkond.VerknüpfungsTyp.Bezeichnung;

                        // Ermitteln der bisherigen Umsätze & Rohgewinne.
                        Decimal buffer_summe = vkond.GesamtumsatzKondition();
                        Decimal buffer_roh = vkond.RohgewinnKondition();
                        // "n2" gives two decimals with the current culture's group separator, so
                        // 1234.5 shows as 1,234.50 under en-US.
                        lvItem.SubItems[chGesamtumsatz.Index].Text = buffer_summe.ToString("n2");
                        lvItem.SubItems[chGesamtRohgewinn.Index].Text = buffer_roh.ToString("n2");

                        // This list keeps only the condition's ID in Tag, whereas the document and
                        // commission lists keep the whole object.
                        lvItem.Tag = vkond.ID;
                        items[i++] = lvItem;
                    }
                    lvKonditionen.Items.AddRange(items);
                    vertreterkondition = null;

                    lvKonditionen.SortBy();

                    // These two totals repeat what MaskenLaden shows, so they stay current after
                    // the condition list has been rebuilt.
                    tbGesamtumsatz.Value = vertreter.GesamtumsatzDirekt();
                    tbRohgewinn.Value = vertreter.RohgewinnDirekt();
                }
                catch (ApplicationException e)
                {
                    // Only ApplicationException is caught and shown as a notification; other
                    // exception types leave this method. The finally block ends the list update in
                    // both cases.
                    ZephirEvents.Notification(e);
                }
                finally
                {
                    lvKonditionen.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Rebuilds lvBelege from the Vertreter's documents and does nothing for null. Rows whose
        /// Herkunft is Direkt are drawn with a red foreground. Each row's Tag holds the
        /// VertreterBelege object itself.
        /// </summary>
        private void VertreterbelegeAuflisten(Vertreter vertreter)
        {
            if (vertreter != null)
            {
                lvBelege.BeginUpdate();
                lvBelege.Items.Clear();
                ListViewItem[] items = new ListViewItem[vertreter.Vertreterbelege.Count];
                int i = 0; //Füllindex des Arrays
                foreach (VertreterBelege vp in vertreter.Vertreterbelege)
                {
                    ListViewItem lvItem;
                    if (vp.Herkunft != ZuweisungsHerkunft.Direkt)
                    {
                        lvItem = new ListViewItem(new string[lvBelege.Columns.Count]);
                    }
                    else
                    {
                        // Image index -1 means no image. Color.Empty and a null font leave the
                        // background and font at the list's defaults.
                        lvItem = new ListViewItem(new string[lvBelege.Columns.Count], -1, Color.Red, Color.Empty, null);
                    }
                    lvItem.SubItems[chBelegnummer.Index].Text = vp.Belegnummer.ToString();
                    lvItem.SubItems[chPositionsnummer.Index].Text = vp.Positionsnummer.ToString();
                    lvItem.SubItems[chUmsatz.Index].Text = vp.Umsatz.ToString();
                    lvItem.SubItems[chRohgewinn.Index].Text = vp.Rohgewinn.ToString();
                    lvItem.SubItems[chArt1.Index].Text = vp.PositionTyp.Bezeichnung;
                    lvItem.SubItems[chObjekt.Index].Text = vp.Objekt;
                    lvItem.SubItems[chDate.Index].Text = vp.Datebuchung.Date.ToShortDateString();
                    // The payment-date column stays blank when there is no Zahlungsdatum.
                    if (vp.Zahlungsdatum != null)
                    {
                        lvItem.SubItems[chZahlungsdatum.Index].Text = vp.Zahlungsdatum.Date.ToShortDateString();
                    }
                    lvItem.SubItems[chaus.Index].Text = vp.Herkunft.Bezeichnung;
                    // The share is put into the "{0}%" pattern, so an Anteil of 25 is shown as
                    // 25%.
                    lvItem.SubItems[chAnteil.Index].Text = Sprachtools.Translate("{0}%", vp.Anteil.ToString());
                    lvItem.Tag = vp;
                    items[i++] = lvItem;
                }
                lvBelege.Items.AddRange(items);
                vertreterbelege = null;

                lvBelege.SortBy();

                lvBelege.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds lvProvision from the Vertreter's commission entries and assigns illvAuswertung
        /// as the small image list each time. Each row's Tag holds its VertreterProvision.
        /// ApplicationException is shown as a notification, and the finally block runs EndUpdate.
        /// </summary>
        private void VertreterprovisionenAuflisten(Vertreter vertreter)
        {
            try
            {
                if (vertreter == null)
                    return;

                lvProvision.BeginUpdate();
                lvProvision.Items.Clear();
                lvProvision.SmallImageList = illvAuswertung;
                ListViewItem[] items = new ListViewItem[vertreter.Vertreterprovisionen.Count];
                int i = 0; //Füllindex des Arrays
                foreach (VertreterProvision vp in vertreter.Vertreterprovisionen)
                {
                    ListViewItem lvItem = new ListViewItem(new string[lvProvision.Columns.Count]);
                    lvItem.SubItems[chDatum.Index].Text = vp.dateBerechnung.Date.ToShortDateString();

                    lvItem.SubItems[chProvisionsart.Index].Text = vp.Provisionsart;
                    lvItem.SubItems[chUmsRoh.Index].Text = vp.Umsroh.ToString("n2");
                    lvItem.SubItems[chProvGruppe.Index].Text = vp.Progruppe;
                    // The rate is formatted to two decimals before it goes into the percent
                    // pattern, so 3.5 is shown as 3.50%.
                    lvItem.SubItems[chProvProz.Index].Text = Sprachtools.Translate("{0}%", vp.Provproz.ToString("n2"));
                    lvItem.SubItems[chProvEuro.Index].Text = vp.Provision.ToString("n2");
                    lvItem.SubItems[chBasis.Index].Text = vp.ProvisionBasis.Bezeichnung;

                    lvItem.Tag = vp;
                    items[i++] = lvItem;
                }
                lvProvision.Items.AddRange(items);

                lvProvision.SortBy();
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
            finally
            {
                lvProvision.EndUpdate();
            }
        }

        /// <summary>
        /// Adds one lvHistorie row per remaining row of the data table and reads forward until EOF.
        /// The array is sized to RowCount, so zdt must be positioned on its first row. The list is
        /// not cleared here, so the rows are added to whatever lvHistorie already holds.
        /// </summary>
        private void VertreterHistorieAuflisten(ZephirDataTable zdt)
        {
            lvHistorie.BeginUpdate();
            ListViewItem[] items = new ListViewItem[zdt.RowCount];
            int i = 0; //Füllindex des Arrays
            while (!zdt.EOF)
            {
                ListViewItem lvItem = new ListViewItem(new string[lvHistorie.Columns.Count]);
                // The stored eProvisionBasis number is turned into its ProvisionBasis so that the
                // row shows its Bezeichnung.
                lvItem.SubItems[chBasisH.Index].Text = ProvisionBasis.GetByID(zdt.GetInt32("eProvisionBasis")).Bezeichnung;
                lvItem.SubItems[chProvArtH.Index].Text = zdt.GetString("aProvisionArt");
                lvItem.SubItems[chProvisionGruppeH.Index].Text = zdt.GetString("aProGruppe");
                lvItem.SubItems[chProvisionH.Index].Text = zdt.GetDecimal("fpProvision").ToString("n2");
                lvItem.SubItems[chProvSatzH.Index].Text = Sprachtools.Translate("{0}%", zdt.GetDecimal("fpprovproz").ToString("n2"));
                lvItem.SubItems[chUmsatzRohgewinnH.Index].Text = zdt.GetDecimal("fpBerechnungsbetrag").ToString("n2");
                lvItem.SubItems[chBuchungstag.Index].Text = zdt.GetDateTime("dateBuchung").ToShortDateString();
                // Tag holds the int vertreterprovisionID of the row, not an object.
                lvItem.Tag = zdt.GetInt32("vertreterprovisionID");
                items[i++] = lvItem;
                // Next moves the cursor forward; without it EOF would never be reached.
                zdt.Next();
            }
            lvHistorie.Items.AddRange(items);
            lvHistorie.SortBy();
            lvHistorie.EndUpdate();
        }

        #region Überschriebene Methoden
        /// <summary>
        /// Returns false when no record is loaded or when either the main tab or the evaluation tab
        /// fails validation. Otherwise it copies the controls into the record, checks the dates and
        /// the partner, and saves. Any ApplicationException, including the ones thrown below, is
        /// shown as a notification and returns false before Save runs. Type and number are locked
        /// only after a successful save.
        /// </summary>
        protected override bool Speichern()
        {
            if (vertreter == null)
                return false;
            if (!ValidateAllControls(tabPageVertreter))
                return false;
            if (!ValidateAllControls(tabPageAuswertung))
                return false;

            try
            {
                // The combo box's SelectedIndex is passed as the type ID, so the item order must
                // match the VertreterTyp IDs.
                vertreter.Vertretertyp = VertreterTyp.GetByID(cobAdressart.SelectedIndex);
                vertreter.Notiz = riNotiz.Text;
                vertreter.KostenstellenID = kostenstellenpicker.KostenstelleID;
                vertreter.KostenträgerID = kostenträgerpicker.KostenstelleID;
                vertreter.DateEintritt = dateEintritt.ZephirValue;
                vertreter.DateAustritt = dateAustritt.ZephirValue;

                vertreter.DateBerechnenBis = dateBerechnen.ZephirValue;

                vertreter.Direkt_ProvGrID = provisionsgruppenPicker1.ProvisionsgruppenID;
                vertreter.Nummer = tbVertreterNr.Text;

                // The date checks run only when both entry and exit dates are set. An exit date
                // one day before the entry date is rejected. A calculation date is checked only
                // against the entry date; when it is empty it takes the exit date.
                if (vertreter.DateAustritt != null && vertreter.DateEintritt != null)
                {
                    if (vertreter.DateAustritt.Date < vertreter.DateEintritt.Date)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Das Austrittsdatum liegt vor dem Eintrittsdatum!"));
                    }

                    if (vertreter.DateBerechnenBis != null)
                    {
                        if (vertreter.DateBerechnenBis.Date < vertreter.DateEintritt.Date)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Das Berechnungsdatum liegt vor dem Eintrittsdatum!"));
                        }
                    }
                    else
                    {
                        vertreter.DateBerechnenBis = vertreter.DateAustritt;
                    }
                }

                // The status label is set from Aktiv before Save with untranslated texts, whereas
                // MaskenLaden translates them.
                lbaktiv.Text = vertreter.Aktiv ? "aktiv" : "nicht aktiv";
                // For the types Lieferant, Kunde and Personal, the matching picker supplies Name,
                // FremdID, AnschriftID and FremdNummer. If nothing is picked, the picker gets the
                // focus and the throw stops the save. Any other type is saved without partner
                // data.
                if (vertreter.Vertretertyp == VertreterTyp.Lieferant)
                {
                    if (lieferantenPicker.Lieferant != null)
                    {
                        vertreter.Name = lieferantenPicker.Lieferant.Firmenname;
                        vertreter.FremdID = lieferantenPicker.Lieferant.ID;
                        vertreter.AnschriftID = lieferantenPicker.Lieferant.Anschrift.AnschriftID;
                        vertreter.FremdNummer = lieferantenPicker.Lieferant.Nummer.ToString();
                    }
                    else
                    {
                        lieferantenPicker.Focus();
                        throw new System.ApplicationException(Sprachtools.Translate("Bitte Lieferanten auswählen"));
                    }
                }

                if (vertreter.Vertretertyp == VertreterTyp.Kunde)
                {
                    if (kundenPicker.Kunde != null)
                    {
                        vertreter.Name = kundenPicker.Kunde.Firmenname;
                        vertreter.FremdID = kundenPicker.Kunde.ID;
                        vertreter.AnschriftID = kundenPicker.Kunde.Anschrift.AnschriftID;
                        vertreter.FremdNummer = kundenPicker.Kunde.Nummer.ToString();
                    }
                    else
                    {
                        kundenPicker.Focus();
                        throw new System.ApplicationException(Sprachtools.Translate("Bitte Kunden auswählen"));
                    }
                }
                if (vertreter.Vertretertyp == VertreterTyp.Personal)
                {
                    if (personalPicker.Mitarbeiter != null)
                    {
                        // An employee's name is stored as "Name, Vorname".
                        vertreter.Name = personalPicker.Mitarbeiter.Name + ", " + personalPicker.Mitarbeiter.Vorname;
                        vertreter.FremdID = personalPicker.Mitarbeiter.ID;
                        vertreter.AnschriftID = personalPicker.Mitarbeiter.Anschrift.AnschriftID;
                        vertreter.FremdNummer = personalPicker.Mitarbeiter.Nummer.ToString();
                    }
                    else
                    {
                        personalPicker.Focus();
                        throw new System.ApplicationException(Sprachtools.Translate("Bitte Mitarbeiter auswählen"));
                    }
                }
                vertreter.Save();
                // After saving, only the picker that matches the saved type becomes protected.
                lieferantenPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Lieferant;
                kundenPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Kunde;
                personalPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Personal;
                UpdateRsultStatus();
                UpdateListViewItem();
                UpdateButtons();
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
                return false;
            }
            // These lines are reached only after a successful save, so from then on type and
            // number stay read-only for this record.
            cobAdressart.Protected = true;
            tbVertreterNr.Protected = true;

            return true;
        }
        /// <summary>
        /// Switches to edit mode for a loaded record. Set_Protected first locks the address, the
        /// computed fields, the pickers and the type. For an existing record the type stays locked,
        /// the picker of the current type is locked and the focus goes to the entry date. For a new
        /// record the type and all pickers are unlocked and the focus goes to the number.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (vertreter != null)
            {
                Editiermodus(true);
                Set_Protected();
                if (!vertreter.IsNew)
                {
                    cobAdressart.Protected = true;
                    kundenPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Kunde;
                    lieferantenPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Lieferant;
                    personalPicker.Protected = vertreter.Vertretertyp == VertreterTyp.Personal;
                    dateEintritt.Focus();
                }
                else
                {
                    kundenPicker.Protected = false;
                    lieferantenPicker.Protected = false;
                    personalPicker.Protected = false;
                    cobAdressart.Protected = false;
                    tbVertreterNr.Focus();
                }
                UpdateButtons();
            }
        }
        /// <summary>
        /// Works only with a loaded record and an enabled delete button. If the current tab is
        /// conditions, documents or evaluation and a row is selected there, only that row is
        /// deleted. Otherwise an inactive Vertreter is deleted for good after a confirmation, and
        /// an active one is made inactive.
        /// </summary>
        protected override void Löschen()
        {
            if (vertreter != null && tsLöschen.Enabled)
            {
                try
                {
                    if (tcFormular.SelectedTab == tabPageKonditionen && lvKonditionen.SelectedItems.Count > 0)
                    {
                        // The row handlers are called with null sender and args, so they must not
                        // rely on either.
                        lvKonditionen_ItemLöschen_1(null, null);
                    }
                    else if (tcFormular.SelectedTab == tabPageBelege && lvBelege.SelectedItems.Count > 0)
                    {
                        lvBelege.Löschen();
                    }
                    else if (tcFormular.SelectedTab == tabPageAuswertung && lvProvision.SelectedItems.Count > 0)
                    {
                        lvProvision_ItemLöschen(null, null);
                    }
                    else
                    {
                        if (!vertreter.Aktiv)
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diesen Vertreter unwiderruflich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // löschen
                                int vertreterid = vertreter.ID;
                                vertreter.Delete();
                                ucSuchPanel.VertreterListView.DeleteItem(vertreterid);
                                this.UpdateRsultStatus();
                            }
                        }
                        else
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Status des Vertreters ändern?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // inaktivieren
                                ZephirDate zd = new ZephirDate(user.Datenbankverbindung.GetDate().AddDays(-1));
                                vertreter.DateAustritt = zd;
                                vertreter.DateBerechnenBis = zd;
                                vertreter.Save();
                                // When the search panel lists only active entries, the record is
                                // removed from the list. Otherwise it stays, and the status label
                                // and the date fields are updated in place.
                                if (ucSuchPanel.cbAktiv.Checked)
                                {
                                    ucSuchPanel.VertreterListView.DeleteItem(vertreter.ID);
                                }
                                else
                                {
                                    lbaktiv.Text = Sprachtools.Translate("nicht aktiv");
                                    dateAustritt.ZephirValue = vertreter.DateAustritt;
                                    dateBerechnen.ZephirValue = vertreter.DateBerechnenBis;
                                }
                                this.UpdateRsultStatus();
                            }
                        }
                    }
                }
                catch (ApplicationException e)
                {
                    ZephirEvents.Notification(e);
                }
            }
        }
        /// <summary>
        /// Undoes the pending changes by calling Reject and removes the search-list entry if the
        /// record reports Deleted afterwards. It then blanks all four tabs and leaves edit mode.
        /// vertreter must be set, since it is used without a null check.
        /// </summary>
        protected override void Verwerfen()
        {
            vertreter.Reject();
            if (vertreter.Deleted)
                ucSuchPanel.VertreterListView.DeleteItem(vertreter.ID);
            LeereMaskeLaden(tabPageVertreter);
            LeereMaskeLaden(tabPageBelege);
            LeereMaskeLaden(tabPageKonditionen);
            LeereMaskeLaden(tabPageAuswertung);
            Editiermodus(false);
        }
        #endregion

        #region private Methoden
        private void UpdateRsultStatus()
        {
            // The result count shown is the number of items in the search panel's list.
            this.ucSuchPanel.DisplayResultStatus(this.ucSuchPanel.VertreterListView.Items.Count);
        }
        /// <summary>
        /// Locks the address, the computed commission and total fields, all pickers and the type.
        /// The number is locked only for a saved record, and the focus goes to the entry date or,
        /// for a new record, to the number. Bearbeiten may unlock some of these controls again.
        /// </summary>
        private void Set_Protected()
        {
            ucAnschrift.Protected = true;
            if (!vertreter.IsNew)
            {
                tbVertreterNr.Protected = true;
                dateEintritt.Focus();
            }
            else
                tbVertreterNr.Focus();
            tbPrSumme.Protected = true;
            cbGedruckt.Protected = true;
            tbGebuchteProv.Protected = true;
            tbNichtGebuchtProv.Protected = true;
            tbProvAufUmsatz.Protected = true;
            tbProvAufRohgew.Protected = true;

            kundenPicker.Protected = true;
            lieferantenPicker.Protected = true;
            personalPicker.Protected = true;
            cobAdressart.Protected = true;
            tbGesamtumsatz.Protected = true;
            tbRohgewinn.Protected = true;
        }
        /// <summary>
        /// With no record only the status label is set to " ---". Otherwise editiermodus is kept
        /// aside and set to false while the controls are filled, then restored. If an
        /// ApplicationException occurs first, it is shown and editiermodus stays false.
        /// </summary>
        protected override void MaskenLaden()
        {
            if (vertreter == null)
            {
                lbaktiv.Text = " ---";
            }
            else
            {
            
            try
            {
                bool bearbeiten = editiermodus;
                editiermodus = false;

                if (vertreter != null)
                {
                    cobAdressart.SelectedItem = vertreter.Vertretertyp;

                    // For a saved record the picker of its type is set by FremdID; for a new one
                    // that picker is cleared. Any other type clears all three pickers.
                    if (vertreter.Vertretertyp == VertreterTyp.Lieferant)
                    {
                        if (!vertreter.IsNew)
                        {
                            lieferantenPicker.LieferantID = vertreter.FremdID;
                        }
                        else
                        {
                            lieferantenPicker.Lieferant = null;
                        }
                    }

                    else if (vertreter.Vertretertyp == VertreterTyp.Kunde)
                    {
                        if (!vertreter.IsNew)
                        {
                            kundenPicker.KundenID = vertreter.FremdID;
                        }
                        else
                        {
                            kundenPicker.Kunde = null;
                        }
                    }
                    else if (vertreter.Vertretertyp == VertreterTyp.Personal)
                    {
                        if (!vertreter.IsNew)
                        {
                            personalPicker.PersID = vertreter.FremdID;
                        }
                        else
                        {
                            personalPicker.Mitarbeiter = null;
                        }
                    }
                    else
                    {
                        personalPicker.Mitarbeiter = null;
                        lieferantenPicker.Lieferant = null;
                        kundenPicker.Kunde = null;
                    }

                    ucAnschrift.Anschrift = vertreter.Anschrift;
                    tbVertreterNr.Text = vertreter.Nummer;
                    riNotiz.Text = vertreter.Notiz;
                    dateEintritt.ZephirValue = vertreter.DateEintritt;
                    dateAustritt.ZephirValue = vertreter.DateAustritt;
                    dateBerechnen.ZephirValue = vertreter.DateBerechnenBis;
                    kostenstellenpicker.KostenstelleID = vertreter.KostenstellenID;
                    kostenträgerpicker.KostenstelleID = vertreter.KostenträgerID;
                    lbaktiv.Text = vertreter.Aktiv ? Sprachtools.Translate("aktiv") : Sprachtools.Translate("nicht aktiv");
                    provisionsgruppenPicker1.ProvisionsgruppenID = vertreter.Direkt_ProvGrID;
                    tbPrSumme.Value = vertreter.Gesamtprovision;
                    tbGebuchteProv.Value = vertreter.Gebuchteprovision;
                    // The unbooked commission is the total minus the booked part, so 500.00 total
                    // with 320.00 booked shows 180.00.
                    tbNichtGebuchtProv.Value = vertreter.Gesamtprovision - vertreter.Gebuchteprovision;

                    tbProvAufUmsatz.Value = vertreter.ProvisionAufUmsatz;
                    tbProvAufRohgew.Value = vertreter.ProvisionAufRohgewinn;

                    tbGesamtumsatz.Value = vertreter.GesamtumsatzDirekt();
                    tbRohgewinn.Value = vertreter.RohgewinnDirekt();
                }

                // Only the tab that is showing gets its list filled now; the other tabs are filled
                // when Set_ListView_Flags runs while they are selected.
                Set_ListView_Flags();
                editiermodus = bearbeiten;
            }

            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
        }
        }

        /// <summary>
        /// Builds the Vertreter for the ID and loads it into the mask. If the constructor throws an
        /// ApplicationException, the assignment does not happen, so the field keeps its previous
        /// record.
        /// </summary>
        private void VertreterLaden(int id)
        {
            try
            {
                vertreter = new Vertreter(user, id);
                MaskenLaden();
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Fills the list of the selected tab only if its tabpage_gefüllt flag is false, and then
        /// sets the flag: 0 is conditions, 1 documents, 2 evaluation, 3 history. The condition and
        /// commission lists catch ApplicationException themselves, so their flags are set even
        /// after an error there. Only exceptions that escape reset all flags so that the next call
        /// tries again.
        /// </summary>
        private void Set_ListView_Flags()
        {
            try
            {
                // The case labels must match the designer names of the tab pages; any other tab
                // does nothing.
                switch (tcFormular.SelectedTab.Name)
                {
                    case "tabPageKonditionen":
                        if (tabpage_gefüllt[0] == false)
                        {
                            VertreterkonditionenAuflisten(vertreter);
                            tabpage_gefüllt[0] = true;
                        }
                        break;
                    case "tabPageBelege":
                        if (tabpage_gefüllt[1] == false)
                        {
                            VertreterbelegeAuflisten(vertreter);
                            tabpage_gefüllt[1] = true;
                        }
                        break;
                    case "tabPageAuswertung":
                        if (tabpage_gefüllt[2] == false)
                        {
                            VertreterprovisionenAuflisten(vertreter);
                            tabpage_gefüllt[2] = true;
                        }
                        break;
                    case "tabPageHistorie":
                        if (tabpage_gefüllt[3] == false)
                        {
                            Fill_lvPeriode();
                            tabpage_gefüllt[3] = true;
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
                Reset_ListViewFlags();
            }

        }

        private void Reset_ListViewFlags()
        {
            // The bound of 4 is fixed, so tabpage_gefüllt needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                tabpage_gefüllt[i] = false;
            }
        }
        #endregion

        #region Ereignismethoden
        #region Listview Ereignisse
        /// <summary>
        /// Resets the fill flags on every change in the search list. The rest runs only when not
        /// inserting and only when Speicherabfrage returns true. The selected item's Tag is cast to
        /// int as the record ID. With no selection and pageflag false, KeinVertreterAusgewählt
        /// runs. The pickers are locked afterwards in every case that is not inserting.
        /// </summary>
        private void lvVertreter_SelectedIndexChanged(object sender, EventArgs e)
        {
            Reset_ListViewFlags();
            if (!inserting)
            {
                if (Speicherabfrage())
                {
                    if (ucSuchPanel.VertreterListView.SelectedItems.Count > 0)
                    {
                        if (pageflag == false)
                        {
                            Editiermodus(false);
                            //Hier muss die Historie-Page auf editierbar gestellt werden,
                            //damit alle Elemente darin angewählt werden können,
                            //jedoch keine neuen Einträge möglich sind.
                            this.SetEditable(this.tabPageHistorie, true);
                        }

                        VertreterLaden((int)ucSuchPanel.VertreterListView.SelectedItems[0].Tag);
                    }
                    else if (pageflag == false)
                    {
                        KeinVertreterAusgewählt();
                    }
                }

                lieferantenPicker.Protected = true;
                kundenPicker.Protected = true;
                personalPicker.Protected = true;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Lists the history when a period is selected; with no selection the history list is
        /// emptied.
        /// </summary>
        private void lvPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvPeriode.SelectedItems != null && lvPeriode.SelectedItems.Count > 0)
            {
                Historie_Auflisten();
            }
            else
                lvHistorie.Items.Clear();
        }

        #endregion

        private void cbaktiv_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows only the group and picker that match the chosen type. With no selection (index -1)
        /// the Personal group and picker are shown and the other two are hidden.
        /// </summary>
        private void cobAdressart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobAdressart.SelectedIndex >= 0)
            {
                grpKunde.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Kunde;
                kundenPicker.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Kunde;
                grpLieferant.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Lieferant;
                lieferantenPicker.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Lieferant;
                grpPersonal.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Personal;
                personalPicker.Visible = (cobAdressart.SelectedItem as VertreterTyp) == VertreterTyp.Personal;
            }
            else
            {
                grpKunde.Visible = false;
                kundenPicker.Visible = false;
                grpLieferant.Visible = false;
                lieferantenPicker.Visible = false;
                grpPersonal.Visible = true;
                personalPicker.Visible = true;
            }
        }

        private void kundenPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            // Copies the chosen customer's address into the address display; clearing the picker
            // leaves the display unchanged.
            if (kundenPicker.Kunde != null)
            {
                ucAnschrift.Anschrift = kundenPicker.Kunde.Anschrift;
            }
        }
        #endregion

        private void lieferantenPicker_AndererLieferantAusgewählt_1(object sender, EventArgs e)
        {
            // Copies the chosen supplier's address into the address display; clearing the picker
            // leaves the display unchanged.
            if (lieferantenPicker.Lieferant != null)
            {
                ucAnschrift.Anschrift = lieferantenPicker.Lieferant.Anschrift;
            }
        }
    }
}
