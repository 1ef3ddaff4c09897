//
// Imports
//

#region

using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;
using BuchungModul;
using Zahlungsposition = ReWeModul.Buchung.Data.Zahlungsposition;
using OPZahlungZuordnung = ReWeModul.Buchung.Data.OPZahlungZuordnung;
using WindowsControlLibrary;
using FiBuModul.Base;

using WindowsControlLibrary.Globalization;

#endregion

namespace Zahlungsverkehr {
    public partial class ZahlungsverkehrFormular : ZephirBaseForm {

        private bool OPSpeichern() {
            // The limit of four instruction keys is checked before anything is written, so an
            // invalid selection aborts the save with an exception and leaves all open items
            // untouched.
            if (clbWeisungsschlüssel.CheckedItems.Count > 4) {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen maximal vier Weisungsschlüssel pro Zahlungsauftrag ausgewählt werden!"));
            }

            // With exactly one selected open item every mask field is copied into aktOP; with
            // several selected items only a few shared settings are applied to each item.
            if (OPs.Count == 1) {
                // Items already bundled into a collective payment are not changed here, and the
                // method still reports success without saving.
                if (aktOP.ZVSammel) {
                    return true;
                }
                // The combo box's selected index is used directly as the payment type ID, so the
                // order of its entries must match those IDs.
                aktOP.ZahlungsArt = ZahlungsArt.GetByID(cobZahlungsart.SelectedIndex);
                // Amounts are entered in display form and converted into the stored form by
                // WertEingeben, using the currency's decimal places and the foreign-currency flag;
                // GesamtsummeAktualisieren and OPZahlungSpeichern use WertAnzeigen for the
                // opposite direction.
                aktOP.SkontoBetrag1 = aktOP.WertEingeben(tbSkonto1.Value, währungsNKS, isFremdwährung);
                aktOP.SkontoBetrag2 = aktOP.WertEingeben(tbSkonto2.Value, währungsNKS, isFremdwährung);
                aktOP.DatumOhneSkonto = dateOhneSkonto.ZephirValue;
                aktOP.DatumMitSkonto1 = dateSkonto1.ZephirValue;
                aktOP.DatumMitSkonto2 = dateSkonto2.ZephirValue;
                aktOP.DatumBeleg = dateBelegdatum.ZephirValue;
                aktOP.BelegNr1 = tbBeleg1.Text;
                aktOP.BelegNr2 = tbBeleg2.Text;
                aktOP.Zusammenfassen = cbZusammen.Checked;
                aktOP.ZahlungGesperrt = cbGesperrt.Checked;
                aktOP.ZVEinzel = cbZVSammel.Checked;
                aktOP.SkontoAbzug = aktOP.WertEingeben(tbSkonto.Value, währungsNKS, isFremdwährung);
                aktOP.ZahlungsBetrag = aktOP.WertEingeben(tbZahlungsbetrag.Value, währungsNKS, isFremdwährung);
                aktOP.Bankverbindung = ucBankverbindung.Bankverbindung;

                aktOP.VerwZweck1 = tbVZ1.Text;
                aktOP.VerwZweck2 = tbVZ2.Text;
                aktOP.VerwZweck3 = tbVZ3.Text;
                aktOP.VerwZweck4 = tbVZ4.Text;

                // Foreign payment details live in a separate record that is written before the
                // open item itself is saved.
                if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                {
                    SpeichernAuslandszahlung(aktOP);
                }
                // After saving, the matching row in the search panel is refreshed from the saved
                // object so the list shows the new values.
                aktOP.Save();
                ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);
            }
            else {
                // Pending edits on the current item are saved first, and editing is then left,
                // before the selected items are reloaded one by one.
                if ((aktOP != null) && aktOP.Editiermodus) {
                    aktOP.Save();
                }
                BearbeitenVerlassen(false); // 02-09-2021
                foreach (OffenePosten op in OPs) {
                    // Each item is loaded again from the database by its ID, so values changed in
                    // memory on the list objects are not carried over; edit mode is always left in
                    // the finally block, even if saving throws.
                    tmpOP = new OffenePosten(User.Current, op.ID);
                    tmpOP.QueryEditmode();
                    try {
                    // Items bundled into a collective payment are skipped. Only the blocking,
                    // combining and single-payment flags and the payment type are shared across
                    // the selection, while amounts, dates and texts stay as they are on each item.
                    if (!tmpOP.ZVSammel) {
                        tmpOP.ZahlungGesperrt = cbGesperrt.Checked;
                        tmpOP.Zusammenfassen = cbZusammen.Checked;
                        tmpOP.ZVEinzel = cbZVSammel.Checked;
                        tmpOP.ZahlungsArt = ZahlungsArt.GetByID(cobZahlungsart.SelectedIndex);
                        if (tmpOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            SpeichernAuslandszahlung(tmpOP);
                        tmpOP.Save();
                        ucSuchPanel.UpdateListView(tmpOP, währungsNKS, isFremdwährung);
                    }
                    }
                    finally {
                    tmpOP.LeaveEditmode();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Works like OPSpeichern but first checks the payment against the remaining amount, and
        /// returns false when the user declines to save.
        /// </summary>
        private bool OPZahlungSpeichern() {
            if (clbWeisungsschlüssel.CheckedItems.Count > 4) {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen maximal vier Weisungsschlüssel pro Zahlungsauftrag ausgewählt werden!"));
            }

            if (OPs.Count == 1) {
                // Saving goes ahead without asking when the absolute payment plus discount equals
                // the displayed absolute remaining amount. For example, with a remaining 100.00,
                // paying 97.00 with 3.00 discount matches, but paying 95.00 with 3.00 discount
                // opens the question, which defaults to No.
                if (Math.Abs(tbZahlungsbetrag.Value) + tbSkonto.Value == aktOP.WertAnzeigen(Math.Abs(aktOP.Restbetrag), währungsNKS, isFremdwährung) ||
                    (Math.Abs(tbZahlungsbetrag.Value) + tbSkonto.Value != aktOP.WertAnzeigen(Math.Abs(aktOP.Restbetrag), währungsNKS, isFremdwährung) && MessageBox.Show(this, Sprachtools.Translate("Der Zahlungsbetrag stimmt mit dem OP - Betrag nicht überein.\nFortfahren und trotzdem speichern?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)) {
                    aktOP.ZahlungsArt = ZahlungsArt.GetByID(cobZahlungsart.SelectedIndex);
                    aktOP.SkontoBetrag1 = aktOP.WertEingeben(tbSkonto1.Value, währungsNKS, isFremdwährung);
                    aktOP.SkontoBetrag2 = aktOP.WertEingeben(tbSkonto2.Value, währungsNKS, isFremdwährung);
                    aktOP.DatumOhneSkonto = dateOhneSkonto.ZephirValue;
                    aktOP.DatumMitSkonto1 = dateSkonto1.ZephirValue;
                    aktOP.DatumMitSkonto2 = dateSkonto2.ZephirValue;
                    aktOP.BelegNr1 = tbBeleg1.Text;
                    aktOP.BelegNr2 = tbBeleg2.Text;
                    aktOP.VerwZweck1 = tbVZ1.Text;
                    aktOP.VerwZweck2 = tbVZ2.Text;
                    aktOP.VerwZweck3 = tbVZ3.Text;
                    aktOP.VerwZweck4 = tbVZ4.Text;
                    aktOP.Zusammenfassen = cbZusammen.Checked;
                    aktOP.ZahlungGesperrt = cbGesperrt.Checked;
                    aktOP.ZahlungsBetrag = aktOP.WertEingeben(tbZahlungsbetrag.Value, währungsNKS, isFremdwährung);
                    aktOP.SkontoAbzug = aktOP.WertEingeben(tbSkonto.Value, währungsNKS, isFremdwährung);
                    aktOP.Bankverbindung = ucBankverbindung.Bankverbindung;

                    if (aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        SpeichernAuslandszahlung(aktOP);
                    aktOP.Save();
                    ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);
                }
                else
                    return false;
            }
            else // es wurden mehrere OPs ausgewählt
            {
                // With several items selected, aktOP is saved and its row refreshed before the
                // shared settings are written to every item in OPs.
                aktOP.Save();
                ucSuchPanel.UpdateListView(aktOP, währungsNKS, isFremdwährung);

                foreach (OffenePosten op in OPs) {
                    // The objects in OPs are edited directly instead of being reloaded. Unlike
                    // OPSpeichern, no item is skipped for being in a collective payment, and the
                    // single-payment flag is not set.
                    tmpOP = op;
                    tmpOP.QueryEditmode();
                    try {
                    tmpOP.ZahlungGesperrt = cbGesperrt.Checked;
                    tmpOP.Zusammenfassen = cbZusammen.Checked;
                    tmpOP.ZahlungsArt = ZahlungsArt.GetByID(cobZahlungsart.SelectedIndex);
                    if (tmpOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        SpeichernAuslandszahlung(tmpOP);
                    tmpOP.Save();
                    }
                    finally {
                    tmpOP.LeaveEditmode();
                    }
                    // The row is refreshed only after edit mode has been left, from the saved
                    // object.
                    ucSuchPanel.UpdateListView(tmpOP, währungsNKS, isFremdwährung);
                }
            }
            return true;
        }


        /// <summary>
        /// Only after confirmation, which defaults to No, is every selected item marked for
        /// combining. An ApplicationException on one item is shown as a notification, and the loop
        /// continues with the next item.
        /// </summary>
        private void SetOPZusammenfassen() {
            DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Wollen Sie die ausgewählten OPs zusammenfassen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (res == DialogResult.Yes) {
                foreach (OffenePosten op in OPs) {
                    try {
                        tmpOP = op;
                        tmpOP.QueryEditmode();
                        tmpOP.Zusammenfassen = true;
                        tmpOP.Save();
                        tmpOP.LeaveEditmode();
                    }
                    catch (ApplicationException ex) {
                        ZephirEvents.Notification(ex);
                    }
                    finally {
                        tmpOP?.LeaveEditmode();
                    }
                }
            }
        }

        /// <summary>
        /// Fills a payment position by adding up every listed open item that can be paid together
        /// with op. It links each of these items to the position and builds the purpose text from
        /// the partner number and each item's invoice number and payment amount.
        /// </summary>
        private void OPZusammenfassen(OffenePosten op, Zahlungsposition aktPosition) {
            String aktBuchungstext = "";

            // Customers are identified by their partner number; other partners are identified by
            // their own number, and the prefix stays empty when that number is not set.
            if (op.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde) {
                aktBuchungstext += "KNr." + op.Geschäftspartner.Nummer;
            }
            else {
                aktBuchungstext += (string.IsNullOrEmpty(op.Geschäftspartner.EigeneNummer) ? "" : "KNr." + op.Geschäftspartner.EigeneNummer);
            }

            foreach (ListViewItem item in ucSuchPanel.OPListView.Items) {
                // Each list row's Tag holds the open item ID, so every candidate is loaded fresh
                // from the database.
                tmpOP = new OffenePosten(user, (int)item.Tag);
                // An item matches when it has the panel's payment type, the same partner account
                // and the same bank connection ID, with both connections present, and is marked
                // for combining and not blocked. op itself takes part if it is listed and meets
                // these conditions.
                if ((tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt) &&
                    op.Geschäftspartner.KontoNr == tmpOP.Geschäftspartner.KontoNr &&
                    op.Bankverbindung != null &&
                    tmpOP.Bankverbindung != null &&
                    op.Bankverbindung.BankverbindungID == tmpOP.Bankverbindung.BankverbindungID &&
                    tmpOP.Zusammenfassen &&
                    !tmpOP.ZahlungGesperrt) {
                    // Each match adds its payment amount, discount and remaining amount to the
                    // position, and appends its invoice number and payment amount, with two
                    // decimals, to the text.
                    tmpOP.QueryEditmode();
                    opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);
                    aktPosition.Betrag += tmpOP.ZahlungsBetrag;
                    aktPosition.SkontoBetrag += tmpOP.SkontoAbzug;
                    aktPosition.OPBetrag += tmpOP.Restbetrag;
                    aktBuchungstext += " RNr." + tmpOP.BelegnummerFürVerwendungszweck + " ZB " + tmpOP.ZahlungsBetrag.ToString("F2");
                    // Marking the item as blocked and collective keeps it out of later totals,
                    // because GesamtsummeAktualisieren needs both flags off. It also makes
                    // OPSpeichern leave the item unchanged.
                    tmpOP.ZahlungGesperrt = true;
                    tmpOP.ZVSammel = true;
                    tmpOP.Save();
                    tmpOP.LeaveEditmode();
                }
            }
            // VZweck1 gets the whole trimmed text, and the other fields start at offsets 27, 54
            // and 81 of the untrimmed text. For example, a 60-character text gives VZweck2
            // characters 27 to 59 and VZweck3 characters 54 to 59, and leaves VZweck4 unchanged.
            aktPosition.VZweck1 = aktBuchungstext.Trim();
            if (aktBuchungstext.Length > 27) {
                aktPosition.VZweck2 = aktBuchungstext.Substring(27);
            }
            if (aktBuchungstext.Length > 54) {
                aktPosition.VZweck3 = aktBuchungstext.Substring(54);
            }
            if (aktBuchungstext.Length > 81) {
                aktPosition.VZweck4 = aktBuchungstext.Substring(81);
            }
        }

        /// <summary>
        ///     Verlässt Bearbeiten Modus und löscht alle Masken der OP-Seite
        /// </summary>
        private void KeinOPAusgewählt() {
            // Editing is always left, but the masks, instruction keys and currency label are
            // cleared only when pageflag is false.
            BearbeitenVerlassen(true);
            if (!pageflag) {
                LeereMaskeLaden(gbOPInfo);
                LeereMaskeLaden(gbZahlung);
                LeereMaskeLaden(tabMeldedatensatz);
                LeereMaskeLaden(tabAusland);

                Weisungsschlüssel = 0;
                laWährung.Text = Sprachtools.Translate("");
            }

            // With aktOP null, the Datensatz property gives the base form no record.
            aktOP = null;
            tmpOP = null;
        }

        #region Ereignishandling

        /// <summary>
        /// Runs only when Speicherabfrage allows leaving the current item. The order currency
        /// counts as foreign when its ID differs from the client's currency ID, and that flag
        /// drives every later amount conversion.
        /// </summary>
        private void ucSuchPanel_AuswahlGeändert(object sender, EventArgs e) {
            if (Speicherabfrage()) {
                isFremdwährung = !(User.Current.Mandant.WährungID == ucSuchPanel.Auftragswährung.ID);
                laWährung1.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung2.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung3.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung4.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung5.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung6.Text = ucSuchPanel.Auftragswährung.WKZ;
                laWährung7.Text = ucSuchPanel.Auftragswährung.WKZ;
                // Changing the panel selection drops the current item before the totals and
                // buttons are recalculated for the new filter.
                KeinOPAusgewählt();
                GesamtsummeAktualisieren();
                UpdateButtons();
            }
        }

        /// <summary>
        /// The base handler runs first. The DTAUS button produces a DTAZV file instead when the
        /// panel is filtered to foreign transfers.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e) {
            base.OnToolbarButtonClick(e);
            if (e.Button == buZusammen)
                SetOPZusammenfassen();
            else if (e.Button == buDTAUS) {
                if (ucSuchPanel.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                    DTAZV();
                else
                    DTAUS();
            }
            else if (e.Button == buVorschau)
                VorschlagslisteDrucken();
            else if (e.Button == buSEPA || e.Button == buLastschrift)
                SEPAButtonClick(e.Button);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gives the base form the current open item as the record it saves and edits.
        /// </summary>
        protected override IDatensatz Datensatz => aktOP;

        /// <summary>
        /// Gibt die Objektvariable aktZahlParameter zurück
        /// </summary>
        public ZahlParameter ZahlParameter => aktZahlParameter;


        #endregion

        /// <summary>
        /// isLoading stays true while the totals are written back, so handlers that check it can
        /// ignore these changes.
        /// </summary>
        private void GesamtsummeAktualisieren() {
            isLoading = true;
            gesamtsumme = 0;
            anzahl = 0;
            foreach (ListViewItem item in ucSuchPanel.OPListView.Items) {
                try {
                    tmpOP = new OffenePosten(user, (int)item.Tag);
                    // An item counts when it has the panel's payment type, or any type when the
                    // panel shows Kein. Only cheque, transfer, foreign transfer and direct debit
                    // count, and only items with a bank connection that are not blocked, single or
                    // collective.
                    if (tmpOP.ZahlungsArt == ucSuchPanel.ZahlungsArt || ucSuchPanel.ZahlungsArt == ZahlungsArt.Kein) {
                        if (tmpOP.ZahlungsArt == ZahlungsArt.Scheck || tmpOP.ZahlungsArt == ZahlungsArt.Überweisung || tmpOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung || tmpOP.ZahlungsArt == ZahlungsArt.Lastschrift) {
                            if (tmpOP.Bankverbindung != null && !tmpOP.ZahlungGesperrt && !tmpOP.ZVEinzel && !tmpOP.ZVSammel) {
                                gesamtsumme += tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
                                anzahl++;
                            }
                        }
                    }
                }
                catch {
                }
            }
            tbAnzahl.Value = anzahl;
            ucZahlungsbetragGesamt.Betrag = gesamtsumme;
            isLoading = false;
        }

        /// <summary>
        /// Wählt anhand einer ID das übereinstimmende Item aus
        /// </summary>
        /// <param name="ID">ID</param>
        private void OPAusgewählt(Int32 ID) {
            // If an item is already current, the masks are fully reset before the new one loads,
            // because clicking straight onto another item caused problems; otherwise only editing
            // is left.
            try {
                if (aktOP != null) {// wenn man direkt auf ein anderes OP klickt gibt es hier probleme, deshalb wird jetzt hier die bearbeitung verlassen
                    KeinOPAusgewählt();
                }
                else {
                    BearbeitenVerlassen(false);
                }
                aktOP = new OffenePosten(user, ID);
                MaskenLaden();
                // When pageflag is set, the new item goes into edit mode at once after its masks
                // are filled.
                if (pageflag) {
                    aktOP.QueryEditmode();
                }
            }
            catch (ApplicationException ex) {
                // If loading fails, editing is switched off and the error is shown, so aktOP may
                // still hold the object that failed.
                Editiermodus(false);
                ZephirEvents.Notification(ex);
            }
        }

        private void OPListView_SelectedIndexChanged(Object sender, EventArgs e) {
            if (Speicherabfrage()) {
                // Only the first selected row is loaded as aktOP. OPs is cleared here and is
                // filled somewhere else.
                OPs.Clear();
                if (ucSuchPanel.OPListView.SelectedItems.Count > 0) {
                    if (!pageflag) {
                        Editiermodus(false); // 02-09-2021 
                    }
                    OPAusgewählt((Int32)ucSuchPanel.OPListView.SelectedItems[0].Tag);
                    // When column 1 is selected and the partner is a customer, a warning is only
                    // shown; the selection stays.
                    if ((ucSuchPanel.AusgewählteSpalte == 1) && (aktOP != null) && (aktOP.Geschäftspartner != null) && (aktOP.Geschäftspartner.Typ.Bezeichnung == "Kunde")) {
                        MessageBox.Show("Kunden und Lieferanten dürfen nicht in einem Zahlungslauf erscheinen, sonst sind Folgefehler zu befürchten.");
                    }
                }
                else {
                    KeinOPAusgewählt();
                }
                UpdateButtons();
            }
        }

        private void OPListView_ItemActivate(object sender, EventArgs e) {
            Bearbeiten();
        }

        private void cbSkontoEinAus1_CheckedChanged(Object sender, EventArgs e) {
            MaskeAnpassen();
        }

        /// <summary>
        /// Uses the database server's date. An open first discount deadline wins over the second;
        /// if neither is open, ImmerSkontoAbzug picks the second discount before the first. Each of
        /// these branches only checks one box and leaves the other as it was, and both boxes are
        /// cleared only in the last case.
        /// </summary>
        private void dateBelegdatum_Validated(object sender, EventArgs e) { 
            if (aktOP == null) { return; }
            // For example, with the server date before DatumMitSkonto1 and a first discount of
            // 5.00, box 1 is checked.
            if (user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto1 && aktOP.SkontoBetrag1 > 0) {
                cbSkontoEinAus1.Checked = true;
            }
            else if (user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto2 && aktOP.SkontoBetrag2 > 0) {
                cbSkontoEinAus2.Checked = true;
            }
            else if (aktZahlParameter.ImmerSkontoAbzug && aktOP.SkontoBetrag2 > 0) {
                cbSkontoEinAus2.Checked = true;
            }
            else if (aktZahlParameter.ImmerSkontoAbzug && aktOP.SkontoBetrag1 > 0) {
                cbSkontoEinAus1.Checked = true;
            }
            else {
                cbSkontoEinAus1.Checked = false;
                cbSkontoEinAus2.Checked = false;
            }
            MaskeAnpassen();
        }

        protected override void OnClosed(EventArgs e) {
            // Releases the edit lock on the payment parameters when the form closes.
            if (aktZahlParameter != null) {
                aktZahlParameter.LeaveEditmode();
            }
            base.OnClosed(e);
        }
        #region Bearbeitungsfunktionen

        protected override void Editiermodus(bool editable) {
            // The flag is stored before the controls and buttons are updated, so UpdateButtons
            // sees the new state.
            editiermodus = editable;
            SetEditable(this, editable);
            UpdateButtons();
        }

        /// <summary>
        /// Befüllt die Masken im tabPanel Auslandszahlung
        /// </summary>
        private void MaskenLadenAuslandszahlung() {
            // aktOP must be set and must have foreign payment data, because every field is read
            // from it.
            Weisungsschlüssel = aktOP.AuslandsZV.Weisungsschlüssel;

            tbZusatzinfo.Text = aktOP.AuslandsZV.ZusatzInfo;
            cbAngabenBeschränken.Checked = aktOP.AuslandsZV.AngabenBeschränken;

            // Any cost setting other than Entgelt02 or Entgelt01 is shown as the shared-fee
            // option.
            if (aktOP.AuslandsZV.Kostenverrechnung == Kostenverrechnung.Entgelt02)
                raEntgelt_02.Checked = true;
            else if (aktOP.AuslandsZV.Kostenverrechnung == Kostenverrechnung.Entgelt01)
                raEntgelt_01.Checked = true;
            else
                raEntgelt_00.Checked = true; // Entgelt anteilig

            tbAnsprechpartner.Text = aktOP.AuslandsZV.Ansprechpartner;
            // The checkbox shows the opposite of the stored flag, and SpeichernAuslandszahlung
            // inverts it again when saving.
            cbIstNichtZahlungspflichtig.Checked = !aktOP.AuslandsZV.IstZahlungspflichtig;
            tbBundeslandnummer.Text = aktOP.AuslandsZV.Bundesland;
            tbFirmennummer.Text = aktOP.AuslandsZV.Firmennummer;
            // An empty stored payment type key is filled with a default that depends on the
            // transfer type chosen in the search panel; a key that is already stored is shown
            // unchanged.
            if (aktOP.AuslandsZV.Zahlungsartschlüssel == "") {
                if (ucSuchPanel.ÜberweisungsArt == "EUE-Überweisung")
                    tbZahlungsart.Text = "11";
                else if (ucSuchPanel.ÜberweisungsArt == "EU-Standardüberweisung")
                    tbZahlungsart.Text = "15";
                else
                    tbZahlungsart.Text = "00";
            }
            else {
                tbZahlungsart.Text = aktOP.AuslandsZV.Zahlungsartschlüssel;
            }
            MeldedatensätzeLaden();
        }

        /// <summary>
        /// Befüllt die beiden meldedatensatz-Listviews: "Sonstiges" und "Transithandel"
        /// </summary>
        private void MeldedatensätzeLaden() {
            // Both lists are cleared first, so an item without report records shows empty lists.
            // Rows are then split by their transit trade flag while the table cursor moves forward
            // to EOF.
            lvSonstiges.Empty();
            lvTransithandel.Empty();
            ZephirDataTable table = aktOP.AuslandsZV.Meldedatensätze; // OPMeldedatensatz

            if (table.RowCount == 0) {
                return;
            }

            while (!table.EOF) {
                if (table.GetBoolean("bTransithandel")) {
                    // The item gets one empty subitem per column, so each value can be placed by
                    // its column header's Index.
                    ListViewItem item = new ListViewItem(new String[lvTransithandel.Columns.Count]);
                    // lvTransithandel
                    item.SubItems[chNummerT.Index].Text = lvTransithandel.Items.Count.ToString();
                    // The running number is the row count before adding, so numbering starts at 0.
                    item.SubItems[chBezeichnungE.Index].Text = table.GetString("aWarenbezeichnungE");
                    item.SubItems[chBezeichnungV.Index].Text = table.GetString("aWarenbezeichnungV");
                    // A missing due date is shown as an empty cell.
                    item.SubItems[chFällig.Index].Text = table.GetZephirDate("dateFallig") == null ? "" : table.GetZephirDate("dateFallig").Date.ToShortDateString();

                    item.SubItems[chKapitelNrE.Index].Text = table.GetString("KapitelNrE");
                    item.SubItems[chKapitelNrV.Index].Text = table.GetString("KapitelNrV");
                    item.SubItems[chLandE.Index].Text = table.GetString("aLand1");
                    item.SubItems[chPreisE.Index].Text = table.GetDecimal("fpBetrag").ToString("n2");
                    // The flags are checked in a fixed order, and the first one that is set gives
                    // the status; if none is set, the status is foreign warehouse.
                    if (table.GetBoolean("bVerkaufAnFremde"))
                        item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Verkauf an Fremde");
                    else if (table.GetBoolean("bVerkaufAnAnsaessige"))
                        item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Verkauf an Ansässige");
                    else if (table.GetBoolean("bLagerInland"))
                        item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Lager Inland");
                    else
                        item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Lager Ausland");
                    item.SubItems[chVerkaufsland.Index].Text = table.GetString("aLand2");
                    item.SubItems[chVerkaufspreis.Index].Text = table.GetDecimal("fpVerkaufspreis").ToString("n2");
                    item.SubItems[chAngabenT.Index].Text = table.GetString("aAngaben");

                    // The Tag holds the report record ID so a row can be traced back to its
                    // database record.
                    item.Tag = table.GetInt32("OPMeldedatensatzID");

                    lvTransithandel.Items.Add(item);
                }
                else {
                    ListViewItem item = new ListViewItem(new String[lvSonstiges.Columns.Count]);

                    // lvSonstiges
                    item.SubItems[chNummerS.Index].Text = lvSonstiges.Items.Count.ToString();
                    // The document type is stored as an ID and is shown by its name.
                    item.SubItems[chBelegart.Index].Text = Belegart.GetByID(table.GetInt32("eBelegart")).Bezeichnung;
                    item.SubItems[chKennzahl.Index].Text = table.GetString("Kennzahl");
                    item.SubItems[chGläubigerland.Index].Text = table.GetString("aLand1");
                    item.SubItems[chBetrag.Index].Text = table.GetDecimal("fpBetrag").ToString("n2");
                    item.SubItems[chAnlageland.Index].Text = table.GetString("aLand2");
                    item.SubItems[chAngaben.Index].Text = table.GetString("aAngaben");

                    lvSonstiges.Items.Add(item);
                    item.Tag = table.GetInt32("OPMeldedatensatzID");
                }
                table.Next();
            }
        }

        /// <summary>
        /// Überträgt alle Einstellungen aus tabPanel "Auslandszahlung" in das entsprechende OPAuslandszahlungsDatensatz Objekt und speichert in der Datenbank
        /// </summary>
        private void SpeichernAuslandszahlung(OffenePosten op) {
            // The instruction keys are checked before anything is copied into the foreign payment
            // record.
            WeisungsschlüsselPrüfung();

            op.AuslandsZV.Weisungsschlüssel = Weisungsschlüssel;
            op.AuslandsZV.ZusatzInfo = tbZusatzinfo.Text;
            op.AuslandsZV.AngabenBeschränken = cbAngabenBeschränken.Checked;

            if (raEntgelt_02.Checked)
                op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt02;
            else if (raEntgelt_01.Checked)
                op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt01;
            else
                op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt00;

            op.AuslandsZV.Ansprechpartner = tbAnsprechpartner.Text;
            op.AuslandsZV.IstZahlungspflichtig = !cbIstNichtZahlungspflichtig.Checked;
            op.AuslandsZV.Bundesland = tbBundeslandnummer.Text;
            op.AuslandsZV.Firmennummer = tbFirmennummer.Text;
            // A key below 10 gets a leading zero, so an entry of 5 is stored as "05", while 15
            // stays "15".
            op.AuslandsZV.Zahlungsartschlüssel = tbZahlungsart.Value < 10 ? "0" + tbZahlungsart.Text : tbZahlungsart.Text;

            // Only the foreign payment record is saved here; the callers save the open item itself
            // afterwards.
            op.AuslandsZV.Save();
        }
        #endregion
    }
}
