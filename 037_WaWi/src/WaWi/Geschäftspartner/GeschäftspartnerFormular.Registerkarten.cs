/*
 * Part of the business-partner form that moves data between a loaded business partner (kunde), its
 * selected contact person (ansp) and the form's tab pages, and drives editing, archiving and
 * printing. Selecting a partner loads it, preselects a contact person, resets the per-tab loaded
 * flags and reloads the masks. Each InitTab method then fills its page only once, until those
 * flags are reset for the next selection. Edit mode is entered through Bearbeiten, which locks
 * display-only fields. Saving the contact person copies every contact control back into ans before
 * calling Save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.MarketingModul;
using CallaTia;
using WaWi;

namespace WaWi.Geschäftspartner
{
    public partial class GeschäftspartnerFormular : ZephirBaseForm3
    {

        #region Ansprechpartnermasken

        /// <summary>
        /// Writes every contact-person control back into ansp and persists it. It returns without
        /// doing anything when no contact person is selected or the user lacks edit permission.
        /// </summary>
        private void AnspSpeichern()
        {
            if (ansp == null || !PermSet.Edit)
                return;
            ansp.Vorname = tbAnspVorname.Text;
            ansp.Nachname = tbAnspName.Text;
            // The first company line is only taken over for a contact with its own address, or for
            // partners other than IDs 1 and 2. For those two IDs, InitTabKunde fills the company
            // field with a fixed caption rather than a real name.
            if (ansp.EigeneAnschrift || (kunde.ID != 1 && kunde.ID != 2))
                ansp.FirmBez1 = tbAnspFirm1.Text;
            ansp.FirmBez2 = tbAnspFirm2.Text;
            ansp.FirmBez3 = tbAnspFirm3.Text;
            ansp.Vorw = cobAnspTelVor.Text;
            ansp.Telefon = tbAnspTelefon.Text;
            ansp.Fax = tbAnspFax.Text;
            ansp.FaxVorw = cobAnspFaxVor.Text;
            ansp.HandyVorw = cobAnspHandyVor.Text;
            ansp.Handy = tbAnspHandy.Text;
            ansp.EMail = tbAnspEmail.Text;
            ansp.Notizen = tbAnspNotizen.Text;
            ansp.Geburtstag = dateAnspGeburtstag.FenvitoValue;
            ansp.Funktion = cobFunktion.Text;
            ansp.Angebot = cbAnspAngebot.Checked;
            ansp.Auftrag = cbAnspAuftrag.Checked;
            ansp.Lieferschein = cbAnspLieferschein.Checked;
            ansp.Rechnung = cbAnspRechnung.Checked;
            ansp.Rueckgabe = cbAnspRueckgabe.Checked;
            ansp.Gutschrift = cbAnspGutschrift.Checked;
            ansp.Beistellung = cbAnspBeistellung.Checked;
            ansp.VersandInfo = cbAnspVersandInfo.Checked;
            ansp.Mahnung = cbAnspMahnung.Checked;
            ansp.Post = cbPost.Checked;
            ansp.Anrede = cobAnspAnrede.Text;
            ansp.AnredeID = cobAnspAnrede.GetSelectedValueDBKey();
            ansp.Titel = cobAnspTitel.Text;
            ansp.TitelID = cobAnspTitel.GetSelectedValueDBKey();
            ansp.Sprache = cobAnspSprache.Text;
            // Stores -1 when no language is selected. Otherwise the selected value is cast
            // directly to int.
            ansp.SprachID = cobAnspSprache.SelectedValue == null ? -1 : (int)cobAnspSprache.SelectedValue;
            ansp.BetreuerID = ucAnspBearbeiter.PersID;
            ansp.ImageData = Passbild.ImageData;
            ansp.EigeneAnschrift = cbEigeneAnschrift.Checked;
            ansp.Save();
        }

        /// <summary>
        /// Discards unsaved contact-person changes. If the record counts as deleted after the
        /// reject, only its list entry is removed. Otherwise the masks are reloaded from the
        /// restored values. Focus returns to the contact list in both cases.
        /// </summary>
        private void AnspVerwerfen()
        {
            ansp.Reject();
            if (ansp.Deleted)
                ucSuchPanel.lvAnsp.DeleteItem(ansp.ID);
            else
                AnsprechpartnerMaskenLaden();
            ucSuchPanel.lvAnsp.Focus();
        }
        #endregion

        /// <summary>
        /// Requires delete permission. Archiving only applies to the contact person, and only while
        /// contact mode is active or the contact tab is selected. In every other case the call does
        /// nothing.
        /// </summary>
        public override void Archivieren()
        {
            if (!PermSet.Delete)
                return;
            if (this.AnsprechpartnerActivated() || tcFormular.SelectedTab == tabPageAnsprech)
                AnsprechpartnerArchivieren();
        }

        /// <summary>
        /// Enters edit mode. It does nothing without extended mode or edit permission, without a
        /// loaded partner, or when the partner is already being edited.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!Extended || !PermSet.Edit || kunde == null || kunde.Editiermodus)
                return;
            try
            {
                // An unconfigured accounting module aborts editing. The exception is caught below
                // and shown as a notification, so edit mode is never switched on in that case.
                if (fibuParameter != null && !fibuParameter.Eingerichtet)
                    throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));

                // When QueryEditmode returns true, the masks are reloaded before edit mode is
                // switched on, so the controls reflect the partner's current data.
                if (kunde.QueryEditmode())
                    this.MaskenLaden();
                this.Editiermodus(true);


                // Focus goes to the contact surname in contact mode, to the number field for a new
                // partner, and otherwise to the first company line.
                if (this.AnsprechpartnerActivated())
                    this.tbAnspName.Focus();
                else if (kunde.IsNew)
                    this.tbKuNr.Focus();
                else
                    this.tbKuFirm1.Focus();

                // The mandate button only exists on the billing tab, so it is only touched once
                // that tab is loaded. It is enabled only for the direct-debit payment method.
                if (tabFakturaLoaded)
                    buMandat.Enabled = kunde != null && (ZahlungsArt)cobZahlart.SelectedItem == ZahlungsArt.Lastschrift;

                // The status cannot be changed once the partner's account has postings. The
                // partner number is editable only for new partners.
                cobStatus.Protected = kunde.PersonKonto.KontoBebucht;
                tbKuNr.Protected = !kunde.IsNew;
                // The fields from here on only display computed or historical values, so they stay
                // locked even in edit mode.
                tbFiBuKonto.Protected = true;
                tbOP.Protected = true;
                tbMStufe.Protected = true;
                tbRestlimit.Protected = true;
                tbltzMahnung.Protected = true;
                tbltzRechnung.Protected = true;
                tbltzZahlung.Protected = true;
                tbKontaktart.Protected = true;
                datKontakt.Protected = true;
                tbBuchText.Protected = true;
                dateLtzBuchung.Protected = true;
                LabelUStIDArtAnzeige.Protected = true;
                LabelSteuernummerArtAnzeige.Protected = true;
                tbStNrAnzeige.Protected = true;
                tbUSTAnzeige.Protected = true;
                SetEditable(paLetzteBelege, false);
                // Without a selected contact person, the whole contact tab stays read-only.
                if (ansp == null)
                    SetEditable(tabPageAnsprech, false);
                // IDs 1 and 2 show fixed captions in the company lines (see InitTabKunde), so
                // those lines are locked.
                if (kunde.ID == 1 || kunde.ID == 2)
                {
                    tbKuFirm1.Protected = true;
                    tbKuFirm2.Protected = true;
                }

                // A license count of zero or less disables the planning tab, and a tooltip
                // explains that the CRM add-on is missing.
                if (Lizenzen.GetLicenseCount(LizenzTyp.CRM) <= 0)
                {
                    string description = Sprachtools.Translate("Sie benötigen das Zusatzmodul CRM für diese Funktionalität.");
                    FenvitoDialogHelper.SetEditable(tabPagePlanung, false, toolTip, description);
                }

                if (Lizenzen.GetLicenseCount(LizenzTyp.Logistik) <= 0)
                {
                    string description = Sprachtools.Translate("Sie benötigen das Zusatzmodul Logistik für diese Funktionalität.");
                    FenvitoDialogHelper.SetEditable(gbFrachtpostCodierung, false, toolTip, description);
                }

                // Calling both selection handlers with null arguments re-applies the enable and
                // disable state that depends on the current combo selections, now that edit mode
                // is on.
                cobAnspFracht_SelectedIndexChanged(null, null);
                cobAnsp_SelectedIndexChanged(null, null);
            }
            catch (ApplicationException ae)
            {
                FenvitoEvents.Notification(ae);
            }
        }

        /// <summary>
        /// Asks whether a changed account manager should be passed on to all contact persons. The
        /// flag is cleared before asking, so the question comes once per change, whatever the
        /// answer. It returns true only when the user said yes and the contacts were updated.
        /// </summary>
        private bool BetreuerÜbernehmen()
        {
            bool result = false;
            if (betreuermodified)
            {
                betreuermodified = false;
                if (MessageBox.Show(this, Sprachtools.Translate("Sie haben den Betreuer geändert. Soll diese Änderung auch auf alle Ansprechpartner übernommen werden?"),
                                    Sprachtools.Translate("Betreuer übernehmen"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Each contact person is saved on its own. The contact mask is reloaded inside
                    // the loop after every save while a contact is shown.
                    foreach (Ansprechpartner.Ansprechpartner ap in kunde.Ansprechpartner)
                    {
                        ap.BetreuerID = ucBetreuer.DatensatzID;
                        ap.Save();
                        if (ansp != null)
                            this.AnsprechpartnerMaskenLaden();
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Printing first requires a successful save if the partner is being edited. A failed
        /// Speichern call prints nothing.
        /// </summary>
        protected override void Drucken()
        {
            if (kunde == null || !kunde.Editiermodus || Speichern())
            {
                // On the documents tab with a valid document selected, only that document is
                // printed, and the partner print dialog is skipped.
                if (tcFormular.SelectedTab == tabPageBelege && DatensatzToolkit.IsValidID(ucBelege.AktuelleBelegID))
                {
                    Belegdruck belegdruck = new Belegdruck();
                    IBeleg beleg = BelegController.BelegLaden(ucBelege.AktuelleBelegID);
                    belegdruck.Drucken(this, beleg, FenvitoBaseForm4.Schnelldruck);
                    return;
                }

                GeschäftspartnerDruck druck = new GeschäftspartnerDruck(this);
                druck.SetSuchParams(ucSuchPanel.SuchBegriffe, ucSuchPanel.SuchKategorie, ucSuchPanel.SucheBetreuer, ucSuchPanel.CBInteressenten, ucSuchPanel.CBKunden, ucSuchPanel.CBLieferanten);
                druck.AktuellerGeschäftspartner = kunde;
                druck.AktuellerAnsprechpartner = ansp;
                druck.AktuellerKontakt = kontakt;
                // The dialog receives the number of partners in the current result list. Both the
                // preview and the XML export run against that list's SQL query.
                using (GeschäftspartnerDruckeinstellungen dialog = new GeschäftspartnerDruckeinstellungen(druck, ucSuchPanel.lvKunden.ItemCount))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        switch (dialog.DruckAction)
                        {
                            case WindowsControlLibrary.DruckEinstellungen.DruckAction.DruckVorschauAnsprechpartner:
                                druck.DruckVorschauAnsprechpartner(ucSuchPanel.lvKunden.SQL);
                                break;
                            case WindowsControlLibrary.DruckEinstellungen.DruckAction.XmlExport:
                                DataSet ds = druck.DataSetErzeugen(ucSuchPanel.lvKunden.SQL);
                                try
                                {
                                    // Writes the data set with its schema embedded. A file held
                                    // open by another application raises an IOException, which is
                                    // reported to the user instead of being rethrown.
                                    ds.WriteXml(dialog.XmlExportFileName, XmlWriteMode.WriteSchema);
                                }
                                catch (System.IO.IOException exc)
                                {
                                    MessageBox.Show(this,
                                        Sprachtools.Translate("Die Datei '{0}' ist z.Z. durch eine andere Anwendung in Benutzung und kann somit nicht gespeichert werden.\rBitte schließen sie zuerst die andere Anwendung und speichern sie dann erneut.\r\r(Systemmeldung: {1})", dialog.XmlExportFileName, exc.Message),
                                        Sprachtools.Translate("Fehler beim Speichern"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                                }
                                break;
                        }
                        // The print settings are saved after any OK, including after a failed
                        // export or an action the switch does not handle.
                        druck.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Switches the form to the partner with the given ID. An already loaded partner is first
        /// deselected. If none is loaded, any pending edit state is left without saving.
        /// </summary>
        private void GeschäftspartnerAusgewählt(int ID)
        {
            try
            {
                if (kunde != null)
                    KeinKundeAusgewählt();
                else
                    BearbeitenVerlassen(false);

                kunde = GeschäftspartnerLaden(ID);
                // Handlers of AnspVorauswahl can set AnspID on the event arguments. That ID
                // decides which contact person is preselected in the list.
                AnspVorauswahlEventArgs anspVorauswahlEventArgs = new AnspVorauswahlEventArgs(kunde);
                this.OnAnspVorauswahl(anspVorauswahlEventArgs);
                ucSuchPanel.AnsprechpartnerListeLaden(kunde, anspVorauswahlEventArgs.AnspID);
                // Clearing the tab flags makes each InitTab method load its page again for the new
                // partner.
                ResetTabPageFlags();
                MaskenLaden();
                // The contact tab is not kept open after a partner switch; the view returns to the
                // partner tab.
                if (tcFormular.SelectedTab == tabPageAnsprech)
                    tcFormular.SelectedTab = tabPageKunde;
                if (pageflag)
                    kunde.QueryEditmode();
            }
            catch (ApplicationException ae)
            {
                Editiermodus(false);
                FenvitoEvents.Notification(ae);
            }
        }

        /// <summary>
        /// Returns surname and first name separated by a semicolon: surname "Name" and first name
        /// "Vorname" give "Name;Vorname". An empty first name gives "Name;".
        /// </summary>
        public string GetAnsprechpartnerVollname()
        {
            return tbAnspName.Text + ";" + tbAnspVorname.Text;
        }

        /// <summary>
        /// Fills the lookup combos from their database tables and the enum-based label selectors.
        /// It is meant to be called before the masks are loaded, because the Init methods select
        /// entries in these combos.
        /// </summary>
        private void InitCombo()
        {
            cobFunktion.SetContent(Sprachtools.Translate("Funktion"), dbConn, "funktion", "FunkID", "aFunktion");
            // A language query that is already set is kept. Only an empty one is built from the
            // user's language list table.
            if (String.IsNullOrEmpty(cobAnspSprache.Query))
                cobAnspSprache.Query = "SELECT glSprachID,aSprache FROM " + user.Sprache.SprachListeTabelle;
            cobAnspSprache.Fill();
            cobAnspHandyVor.SetContent(Sprachtools.Translate("Handyvorwahlen"), dbConn, "handy", "HandyID", "aVorwahl");
            cobMobilVorw.SetContent(Sprachtools.Translate("Handyvorwahlen"), dbConn, "handy", "HandyID", "aVorwahl");
            cobAnspAnrede.SetContent(Sprachtools.Translate("Anreden"), dbConn, "anrede", "AnredeID", "aAnrede");
            cobAnspTitel.SetContent(Sprachtools.Translate("Titel"), dbConn, "titel", "TitelID", "aTitel");
            cobVersich.SetContent(Sprachtools.Translate("Transportversicherung"), dbConn, "transportversicherung", "TransportversicherungID", "aTransportversicherung");
            cobVersandInfo.SetContent(Sprachtools.Translate("Versandinfo"), dbConn, "versandinfo", "VersandInfoID", "aBez");
            // Both currency combos leave out the record with WaehrungID 0. One shows the currency
            // name, the other its short code.
            cobFaktWaehrung.Laden("aWaehrung", "WaehrungID", "Waehrung", "WaehrungID<>0", false);
            cobFaktWaehrung2.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);
            cobZahlart.Items.AddRange(ZahlungsArt.GetValues());

            LabelUStIDArtAnzeige.Rechtsbündig = true;
            LabelSteuernummerArtAnzeige.Rechtsbündig = true;
            LabelUStIDArt.Itemssetzen(typeof(UmsatzsteuerIDArt));
            LabelSteuernummerArt.Itemssetzen(typeof(SteuerNrArt));
            LabelUStIDArtAnzeige.Itemssetzen(typeof(UmsatzsteuerIDArt));
            LabelSteuernummerArtAnzeige.Itemssetzen(typeof(SteuerNrArt));

            cobMitZahl.SetContent(Sprachtools.Translate("Mitarbeiterzahlen"), dbConn, "Mitarbeiterzahl", "MitarbeiterzahlID", "aAnzahl", "");
            // Sorting is turned off so employee-count ranges keep the order the database returns.
            cobMitZahl.Sorted = false;
        }

        /// <summary>
        /// The loaded flag keeps the contact tab from being refilled on every tab change. The same
        /// pattern applies to the other InitTab methods.
        /// </summary>
        private void InitTabAnsprech()
        {
            if (tabAnsprechLoaded)
                return;
            AnsprechpartnerMaskenLaden();
            tabAnsprechLoaded = true;
        }

        private void InitTabAuftrag()
        {
            if (tabAuftragLoaded)
                return;
            ucBelege.FillGeschäftspartnerBelege(this.AusgewählterGeschäftspartner);
            tabAuftragLoaded = true;
        }

        /// <summary>
        /// Fills the billing and credit tab from kunde, which must be loaded, because it is
        /// dereferenced throughout.
        /// </summary>
        protected void InitTabFaktura()
        {
            if (tabFakturaLoaded)
                return;
            buOP.Protected = false;
            LabelUStIDArt.ItemSelektieren(kunde.UStIDArt.ID);
            LabelSteuernummerArt.ItemSelektieren(kunde.SteuerNrArt.ID);
            tbStNr.Text = kunde.Steuernummer;
            tbUST.Text = kunde.UST;
            // The VAT ID field switches to NIT mode only when the selected ID type is NIT. No
            // selection means normal mode.
            tbUST.Nitmodus = LabelUStIDArt.SelektiertesItem != null && (UmsatzsteuerIDArt)LabelUStIDArt.SelektiertesItem == UmsatzsteuerIDArt.NIT;
            cobZahlart.SelectedItem = kunde.ZahlungsArt;
            // Unlike in Bearbeiten, the mandate button also depends on the form already being in
            // edit mode.
            buMandat.Enabled = edit && kunde != null && (ZahlungsArt)cobZahlart.SelectedItem == ZahlungsArt.Lastschrift;
            ucIBANBankverbindung.GeschäftspartnerHistory = kunde.History;
            ucIBANBankverbindung.Bankverbindungen = kunde.Bankverbindungen;
            ucIBANBankverbindung.Mandantenverbindung = false;
            ucKreditkarten.Kreditkarten = kunde.Kreditkarten;
            ucZahlungsbedingungen.Zahlungsbedingung = kunde.Zahlungsbedingung;
            tbFiBuKonto.Text = kunde.Nummer.ToString();
            cobMwSt.SelectedIndex = (int)kunde.MwStBerechungsart;
            ucStSchl.Steuerschlüssel = kunde.Steuerschlüssel;

            // A failing cost-centre assignment only shows a warning, so the rest of the tab still
            // loads.
            try { ucKostenstelle.KostenstelleID = kunde.KostenStelleID; }
            catch (Exception de)
            {
                MessageBox.Show(this, de.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            try { ucKostentraeger.KostenstelleID = kunde.KostenTraegerID; }
            catch (Exception de)
            {
                MessageBox.Show(this, de.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            cobFaktWaehrung.SelectedID = kunde.WaehrungID;
            cobFaktWaehrung2.SelectedID = kunde.WaehrungID;

            tbKreditlimit.Value = kunde.Bonitaet.Kreditlimit;
            // For customers the open-items balance is negated before it is shown. Other partner
            // types show it as stored.
            tbOP.Value = kunde.Typ == GeschäftspartnerTyp.Kunde ? -kunde.OffenePosten : kunde.OffenePosten;
            // Posted-but-unbooked invoice amounts are only loaded for customers and are zero
            // otherwise. The value is cached in a field.
            this.rechnungsrestNichtgebuchtCached = geschäftspartnerTyp == GeschäftspartnerTyp.Kunde ? kunde.LoadRechnungsrestNichtgebucht() : 0;
            // Remaining limit is the credit limit minus open items minus unbooked invoices. For
            // example, limit 10000, open items 2500 and unbooked 1000 give 6500, and the result
            // can go negative.
            tbRestlimit.Value = tbKreditlimit.Value - tbOP.Value - rechnungsrestNichtgebuchtCached;
            tbltzMahnung.Text = kunde.MahnungDate != null ? kunde.MahnungDate.Date.ToShortDateString() : "";
            tbltzRechnung.Text = kunde.LetzteWerte.RechnungDate != null ? kunde.LetzteWerte.RechnungDate.Date.ToShortDateString() : "";
            tbltzZahlung.Text = kunde.ZahlungDate != null ? kunde.ZahlungDate.Date.ToShortDateString() : "";

            tbMTag1.Value = kunde.MTag1;
            tbMTag2.Value = kunde.MTag2;
            tbMTag3.Value = kunde.MTag3;
            tbMahnRhythmus.Value = kunde.MahnRhyt;
            tbMStufe.Value = kunde.MahnStufeID;
            tbLiefersperreAbMahnstufe.Value = kunde.LiefersperreAbMahnstufe;
            cbAuftragssperre.Checked = kunde.Auftragssperre;
            cbMahnsperre.Checked = kunde.Mahnsperre;
            cbLiefersperre.Checked = kunde.Liefersperre;
            cbLiefersperreAbLimit.Checked = kunde.LiefersperreLimit;
            tbFaktInfo.Text = kunde.FakturaNotizen;

            dateAnfrage.FenvitoValue = kunde.Bonitaet.AnfrageDate;

            // Reads the stored text for the partner's employee-count ID so the matching combo
            // entry can be selected.
            string strVal = dbConn.gettext("SELECT aAnzahl FROM mitarbeiterzahl " +
                                string.Format("WHERE MitarbeiterzahlID = {0}", kunde.Bonitaet.MitarbeiterzahlID));

            // Only text wrapped in braces is treated as multilingual JSON. It is reduced to the
            // user's language and selected by exact match. Other text, or no match, leaves the
            // combo as it was, or unselected when FindStringExact returns -1.
            if (strVal != null && strVal.StartsWith("{") && strVal.EndsWith("}"))
            {
                DatabaseLibrary.JSON.ZJson zJson = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, strVal);
                strVal = zJson.GetString();

                cobMitZahl.SelectedIndex = cobMitZahl.FindStringExact(strVal);
            }

            // The payment-experience value is resolved the same way, from its ID to the JSON text
            // to the localized string to the combo entry.
            strVal = dbConn.gettext("SELECT aBez FROM zahlungserfahrung " +
                                string.Format("WHERE ZahlungserfahrungID = {0}", kunde.Bonitaet.ZahlungsErfahrungsID));

            if (strVal != null && strVal.StartsWith("{") && strVal.EndsWith("}"))
            {
                DatabaseLibrary.JSON.ZJson zJson = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, strVal);
                strVal = zJson.GetString();

                cobZahlungserf.SelectedIndex = cobZahlungserf.FindStringExact(strVal);
            }

            tbBoniIndex.Text = kunde.Bonitaet.BoniIndex;
            tbUmsatz.Text = kunde.Bonitaet.UmsatzJahr;
            tbKapital.Value = kunde.Bonitaet.Kapital;
            tbKredit.Value = kunde.Bonitaet.KreditAuskunft;
            tbHR.Text = kunde.Bonitaet.HandelsRegNr;
            tbInfo.Text = kunde.Bonitaet.BoniInfo;
            ucZahlungAn.Geschäftspartner = kunde.ZahlungAn;
            tabFakturaLoaded = true;
        }

        /// <summary>
        /// Loads the notes into the rich-text box. Without a loaded partner the tab is still marked
        /// as loaded, so it stays empty until the flags are reset.
        /// </summary>
        private void InitTabInfo()
        {
            if (tabInfoLoaded)
                return;
            if (kunde != null)
            {
                ActivateDocControl();
                // Notes that hold RTF are assigned as RTF, and anything else as plain text.
                if (Converter.IsRichText(kunde.Notizen))
                    rtbNotizen.Rtf = kunde.Notizen;
                else
                    rtbNotizen.Text = kunde.Notizen;
            }

            tabInfoLoaded = true;
        }

        /// <summary>
        /// Fills the main partner tab from kunde, which must be loaded.
        /// </summary>
        private void InitTabKunde()
        {
            if (tabKundeLoaded)
                return;
            int status = (int)kunde.Status;
            // Status values past the end of the combo are clamped to its last item. For example,
            // status 5 with 4 items selects index 3.
            cobStatus.SelectedIndex = status >= cobStatus.Items.Count ? cobStatus.Items.Count - 1 : status;
            tbKuNr.Text = kunde.Nummer.ToString();
            // IDs 1 and 2 are shown with fixed translated captions: 1 for customer defaults and 2
            // for supplier defaults. All other partners show their first company line.
            if (kunde.ID == 1 || kunde.ID == 2)
            {
                if (kunde.ID == 1)
                    tbKuFirm1.Text = Sprachtools.Translate("Kunden Voreinstellungen");
                else
                    tbKuFirm1.Text = Sprachtools.Translate("Lieferanten Voreinstellungen");
            }
            else tbKuFirm1.Text = kunde.FirmBez1;
            tbKuFirm2.Text = kunde.FirmBez2;
            tbKuFirm3.Text = kunde.FirmBez3;
            ucAnschrift.Anschrift = kunde.Anschrift;
            tbKuWeb.Text = kunde.Web;
            tbEmail.Text = kunde.Email;
            tbTelefon.Text = kunde.Telefon;
            tbTelefonVorw.Text = kunde.TelefonVorw;
            tbMobil.Text = kunde.Mobil;
            cobMobilVorw.Text = kunde.MobilVorw;
            tbFax.Text = kunde.Fax;
            tbFaxVorw.Text = kunde.FaxVorw;
            tbEigeneNummer.Text = kunde.EigeneNummer;
            tbMatchcode.Text = kunde.MatchCode;
            tbKontaktart.Text = kunde.Kontaktart;
            ucBetreuer.PersID = kunde.BetreuerID;
            KUPassbild.ImageData = kunde.ImageData;
            cbArchiv.Checked = kunde.Archiv;

            // Fills the read-only copies of the tax ID type and tax numbers. Bearbeiten locks
            // these fields, and their editable counterparts are on the billing tab.
            LabelUStIDArtAnzeige.ItemSelektieren(kunde.UStIDArt.ID);
            LabelSteuernummerArtAnzeige.ItemSelektieren(kunde.SteuerNrArt.ID);
            tbStNrAnzeige.Text = kunde.Steuernummer;
            tbUSTAnzeige.Text = kunde.UST;

            datAngebot.FenvitoValue = kunde.LetzteWerte.AngebotDate;
            datAuftrag.FenvitoValue = kunde.LetzteWerte.AuftragDate;
            datRechnung.FenvitoValue = kunde.LetzteWerte.RechnungDate;
            datKontakt.FenvitoValue = kunde.LetzteKontakte;
            // This replaces the text set from Kontaktart above, so the field ends up showing the
            // type of the last contact.
            tbKontaktart.Text = kunde.Letztekontaktart.ToString();
            tbLtzAngebotSumme.Value = kunde.LetzteWerte.AngebotWert;
            tbLtzAuftragSumme.Value = kunde.LetzteWerte.AuftragWert;
            tbLtzRechnungSumme.Value = kunde.LetzteWerte.RechnungWert;
            // The e-mail link is bound to the partner record itself rather than to the text in the
            // e-mail field.
            linkEmail.Datensatz = kunde;

            tabKundeLoaded = true;
        }
    }
}
