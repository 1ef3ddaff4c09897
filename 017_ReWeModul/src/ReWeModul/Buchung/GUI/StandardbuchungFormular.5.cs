/*
 * Resets and drives the booking form's two entry tabs: the standard booking tab and the open-item
 * (OP) tab. It also sets up the form for its origin, searches and discounts open items, computes
 * withholding tax and the remaining amount, and saves or discards the current booking. Both reset
 * methods clear the other tab and then branch on the mask mode in fibuParameter. They either blank
 * everything with defaults or keep the chosen accounts and reload them through KontoFactory, and
 * both end by calling Editiermodus(true). SkontoEinAus sets opBetrag and tbSkonto and then calls
 * RestbetragAusrechnen, whose result in tbRestbetrag is what OPSuchen tests while probing items.
 * Speichern works on an existing booking directly; for a new one it hands off to the OP activation
 * handler or to BuchenPrüfen.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using Stammdaten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;

namespace ReWeModul.Buchung.GUI
{
    public partial class StandardbuchungFormular : ZephirBaseForm2
    {
        #region Private Functions

        /// <summary>
        /// Prepares the standard tab for the next entry. A full reset sets defaults; a partial
        /// reset keeps the accounts and clears only the amount-type fields, so consecutive entries
        /// can reuse accounts. The mask mode decides which extra fields are cleared afterwards.
        /// </summary>
        private void NeueMaskeStandard()
        {
            try
            {
                // Removes field highlighting on every tab of the tab control before blank values
                // are loaded.
                FelderMarkieren(tcFormular, false);

                // Shows the current user's first and last name joined by a space, through the
                // translation format.
                tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());

                // Blanks the OP tab so values from an open-item entry do not carry over into a
                // standard booking.
                LeereMaskeLaden(tabOP, true, true);

                tabStandard.Focus();

                if (tbBelegdatum.ZephirValue == null)       // wird nicht immer aktualisiert bei E,E oder O,O, deshalb noch einmal laden
                {
                    tbBelegdatum.ZephirValue = dbConn.GetDateTime();
                }

                // The rate button, rate box and currency label start hidden on every new mask.
                buKurs.Visible = false;
                tbKurs.Visible = false;
                laWährung.Visible = false;

                // A full reset happens in mode O_E or outside edit mode; the null check on
                // fibuParameter only guards this condition. Example: mode EE_E while editing takes
                // the else branch and keeps the accounts.
                if ((fibuParameter is not null && fibuParameter.Maske == FiBuEinrichtung.Maske.O_E) || !editiermodus)
                {
                    LeereMaskeLaden(gbBuchung, false, false);
                    LeereMaskeLaden(gbKontoHaben, false, false);
                    LeereMaskeLaden(gbKontoSoll, false, false);
                    ucKontoHaben.Konto = null;
                    ucKontoSoll.Konto = null;

                    // Defaultwerte
                    ucSitzung1.Sitzung = aktSitzung;
                    tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());
                    tbBelegdatum.ZephirValue = dbConn.GetDateTime();

                    // Both document number parts restart, the first at "0" and the second empty;
                    // tbBeleg1 also gets "0".
                    tbBelegNr1.Text = "0"; 
                    tbBelegNr2.Text = "";
                    tbBeleg1.Text = "0";
                    ucSitzung1.setFocus();
                }
                else
                {
                    // A kept account is replaced by a fresh object from KontoFactory: a Sachkonto
                    // is looked up by ID, any other kind by account number. The OP tab does the
                    // same reload because of the session cache.
                    if (ucKontoSoll.Konto is not null)
                    {
                        if (ucKontoSoll.Konto.KontoArt == KontoArt.Sachkonto)
                            ucKontoSoll.Konto = KontoFactory.CreateKonto(user, ucKontoSoll.Konto.ID, ucKontoSoll.Konto.KontoArt);
                        else
                            ucKontoSoll.Konto = KontoFactory.CreateKonto(user, ucKontoSoll.Konto.KontoNr, ucKontoSoll.Konto.KontoArt);
                    }
                    else
                        ucKontoSoll.Konto = null;
                    if (ucKontoHaben.Konto is not null)
                    {
                        if (ucKontoHaben.Konto.KontoArt == KontoArt.Sachkonto)
                            ucKontoHaben.Konto = KontoFactory.CreateKonto(user, ucKontoHaben.Konto.ID, ucKontoHaben.Konto.KontoArt);
                        else
                            ucKontoHaben.Konto = KontoFactory.CreateKonto(user, ucKontoHaben.Konto.KontoNr, ucKontoHaben.Konto.KontoArt);
                    }
                    else
                        ucKontoHaben.Konto = null;
                    // Only amount, tax and the second document field are emptied; document date,
                    // booking text and accounts stay for the next entry.
                    tbBetrag.Text = "";
                    tbSteuer.Text = "";
                    tbBeleg2.Text = "";


                    // With an active session the cursor goes to the document date; without one it
                    // goes to the session picker, so a session is chosen first.
                    if (aktSitzung is not null)
                        tbBelegdatum.Focus();
                    else
                        ucSitzung1.setFocus();
                }
                // In edit mode the mask mode adds more clearing. EE_E empties the booking text,
                // and every mode except O_E empties the amount. EE_E and EE_O also empty the
                // second document number. Example: EE_O keeps the text but clears tbBelegNr2 and
                // tbBetrag.
                if (editiermodus)
                {
                    if (fibuParameter.Maske == FiBuEinrichtung.Maske.EE_E)
                        cobBuchText.Text = "";
                    if (fibuParameter.Maske != FiBuEinrichtung.Maske.O_E)
                    {
                        if ((fibuParameter.Maske == FiBuEinrichtung.Maske.EE_E) || (fibuParameter.Maske == FiBuEinrichtung.Maske.EE_O))
                            tbBelegNr2.Text = "";
                        tbBetrag.Text = "";
                    }
                    if (aktSitzung is not null)
                        tbBelegdatum.Focus();
                    else
                        ucSitzung1.setFocus();
                }
                // Edit mode is switched on last, after all fields hold their reset values.
                Editiermodus(true);

            }
            catch (Exception ex)
            {
                // Exceptions are reported through ZephirEvents and not rethrown, so a failed reset
                // can leave the mask partly cleared.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// OP-tab counterpart of NeueMaskeStandard, using the same full or partial reset rule. It
        /// also blanks the withholding-tax tab when that feature is on. At the end it refills the
        /// author, selects the first payment type and protects the discount, proforma and due-date
        /// fields.
        /// </summary>
        private void NeueMaskeOP()
        {
            try
            {
                buKursOP.Visible = false;
                tbKursOP.Visible = false;
                laWährungOP.Visible = false;
                FelderMarkieren(tcFormular, false);
                LeereMaskeLaden(tabStandard, true, true);
                // The withholding-tax tab is only touched when fibuParameter allows withholding
                // tax.
                if (fibuParameter.Quellensteuermöglich)
                    LeereMaskeLaden(tabQuellensteuer);
                KeinOPAusgewählt();
                tabOP.Focus();               // wird nicht immer aktualisiert bei E,E oder O,O, deshalb noch einmal laden
                if (dateBeleg.ZephirValue == null)
                    dateBeleg.ZephirValue = dbConn.GetDateTime();


                // Same reset condition as the standard tab, here without a null check on
                // fibuParameter.
                if ((fibuParameter.Maske == FiBuEinrichtung.Maske.O_E) || !editiermodus)
                {
                    LeereMaskeLaden(gbEingabe, true, true);
                    LeereMaskeLaden(gbOPInfo, true, true);
                    LeereMaskeLaden(gbPersKonto, true, true);
                    LeereMaskeLaden(gbSachkonto, true, true);
                    ucPersKonto.Konto = null;
                    ucSachkonto.Konto = null;

                    // Defaultwerte
                    ucSitzung2.Sitzung = aktSitzung;
                    dateBeleg.ZephirValue = dbConn.GetDateTime();
                    tbBeleg1.Text = "0";
                    tbBelegNr1.Text = "0";
                    ucSitzung2.setFocus();
                }
                else
                {

                    // Nachfolgenden Code für alle Felder nochmal ausführen(Wegen Sitzungscache)
                    if (ucPersKonto.Konto is not null)
                    {
                        // Same reload rule as above: a Sachkonto is looked up by ID, any other
                        // account kind by number.
                        if (ucPersKonto.Konto.KontoArt == KontoArt.Sachkonto)
                            ucPersKonto.Konto = KontoFactory.CreateKonto(user, ucPersKonto.Konto.ID, ucPersKonto.Konto.KontoArt);
                        else
                            ucPersKonto.Konto = KontoFactory.CreateKonto(user, ucPersKonto.Konto.KontoNr, ucPersKonto.Konto.KontoArt);
                    }
                    else
                        ucPersKonto.Konto = null;

                    if (ucSachkonto.Konto is not null)
                    {
                        if (ucSachkonto.Konto.KontoArt == KontoArt.Sachkonto)
                            ucSachkonto.Konto = KontoFactory.CreateKonto(user, ucSachkonto.Konto.ID, ucSachkonto.Konto.KontoArt);
                        else
                            ucSachkonto.Konto = KontoFactory.CreateKonto(user, ucSachkonto.Konto.KontoNr, ucSachkonto.Konto.KontoArt);
                    }
                    else
                        ucSachkonto.Konto = null;

                    // Only the payment amount and the remainder are reset; the remainder becomes
                    // exactly zero.
                    tbZahlungsbetrag.Text = "";
                    tbRestbetrag.Betrag = Decimal.Zero;
                    // With a session chosen on this tab the cursor goes to the personal account,
                    // otherwise to the session picker.
                    if (ucSitzung2.Sitzung is not null)
                        ucPersKonto.Focus();
                    else
                        ucSitzung2.setFocus();
                }
                // In mode EE_E the OP booking text and second document number are cleared and the
                // focus choice is repeated; EE_O clears only the second document number.
                if (IsEditiermodus)
                {
                    if (fibuParameter.Maske == FiBuEinrichtung.Maske.EE_E)
                    {
                        cobBuText.Text = "";
                        tbBelegNr2.Text = "";
                        if (ucSitzung2.Sitzung is not null)
                            ucPersKonto.Focus();
                        else
                            ucSitzung2.setFocus();
                    }
                    if (fibuParameter.Maske == FiBuEinrichtung.Maske.EE_O)
                    {
                        tbBelegNr2.Text = "";
                    }
                }
                Editiermodus(true);



                tbBearbeiterOP.Text = Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());
                // Index 0 is the first payment type; RestbetragAusrechnen treats index 0 and 1 as
                // opposite payment directions, depending on whether the account is a supplier or a
                // customer.
                cobZahlungsart.SelectedIndex = 0;
                // These fields start protected; SkontoEinAus unprotects the discount field once a
                // single open item is chosen.
                tbSkonto.Protected = true;
                ucProforma.Protected = true;
                dateFällig.Protected = true;


            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Configures the form for its origin. The window is maximized, and the title is set for
        /// standard, OP and carry-forward bookings. The rate and currency controls are hidden for
        /// every origin. An origin not listed in the switch gets only these common steps.
        /// </summary>
        private void OnInit(Herkunft Herkunft)
        {
            WindowState = FormWindowState.Maximized;

            laSV.Visible = false;
            switch (Herkunft)
            {
                case Herkunft.StandardBuchung:
                    Text = Sprachtools.Translate("Standardbuchung");

                    break;

                case Herkunft.OPBuchung:
                    Text = Sprachtools.Translate("OP - Buchung");
                    break;

                // A carry-forward booking uses the standard tab under its own name, shows laSV and
                // drops the split, without-OP, discount and value-date toolbar items. It also
                // colours the tab blue.
                case Herkunft.Vortrag:
                    tabStandard.Text = Sprachtools.Translate("Vortragsbuchung");
                    Text = Sprachtools.Translate("Vortragsbuchung");
                    laSV.Visible = true;
                    tcFormular.SelectedTab = tabStandard;
                    toolStripBase.Items.Remove(tsAufteilen);
                    toolStripBase.Items.Remove(tsOhneOP);
                    toolStripBase.Items.Remove(tsSkonto);
                    toolStripBase.Items.Remove(tsValuta);
                    tabStandard.ForeColor = Color.Blue;
                    break;
            }
            buKursOP.Visible = false;
            buKurs.Visible = false;
            tbKurs.Visible = false;
            tbKursOP.Visible = false;
            laWährung.Visible = false;
            laWährungOP.Visible = false;
            // The default buttons are loaded after any toolbar items have been removed for a
            // carry-forward booking.
            LoadDefaultButtons();
        }

        /// <summary>
        /// Der OPListView wird nach einem eingegebenen BelegBetrag durchsucht.
        /// </summary>
        public void OPSuchen()
        {
            // Without items in the list or without a chosen personal account there is nothing to
            // match.
            if (opSuchPanel.OPListView.Items.Count == 0 || ucPersKonto.Konto is null)
                return;

            // First clears every focus and selection, so during the probe at most one item is
            // selected at a time.
            for (int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
            {
                opSuchPanel.OPListView.Items[i].Focused = false;
                opSuchPanel.OPListView.Items[i].Selected = false;
            }

            // Dokumentenliste fokussieren, Focus macht immer noch Probleme im nachhinein...
            opSuchPanel.OPListView.Focus();


            // Tries each item in list order: it selects the item and stops if tbRestbetrag then
            // reads zero, otherwise deselects it again. The first match stays selected; if no item
            // matches, none is left selected. Example: with three items, if only the second brings
            // the remainder to zero, the loop ends there with it selected.
            for (int i = 0; i < opSuchPanel.OPListView.Items.Count; i++)
            {
                opSuchPanel.OPListView.Items[i].Focused = true;
                opSuchPanel.OPListView.Items[i].Selected = true;
                if (tbRestbetrag.Betrag == Decimal.Zero)
                {
                    return;
                }
                else
                {
                    opSuchPanel.OPListView.Items[i].Focused = false;
                    opSuchPanel.OPListView.Items[i].Selected = false;
                }
            }
        }

        /// <summary>
        /// Shows the periodic-booking dialog and returns true only when it was confirmed and its
        /// entries are consistent. In that case the schedule is first copied onto aktBuchung. A
        /// cancel or an inconsistent entry returns false and leaves the booking unchanged. Example:
        /// an end date with 12 instalments is accepted, while open-ended repetition with 3
        /// instalments is rejected.
        /// </summary>
        private bool PeriodischVerbuchen(Standardbuchung AktBuchung)
        {
            // The using block disposes the dialog after its values have been read.
            using (PeriodischVBDialog PeriodischVB = new PeriodischVBDialog(user, AktBuchung))
            {
                PeriodischVB.ShowDialog(this);
                if (PeriodischVB.DialogResult == DialogResult.OK)
                {
                    // The result is rejected if the entries contradict each other. An open-ended
                    // schedule must have 0 instalments. A schedule with an end needs a positive
                    // instalment count and an end date. These checks read the choice made in the
                    // dialog.
                    if ((PeriodischVB.Wiederholung && PeriodischVB.AnzRaten != 0) || (PeriodischVB.Wiederholung == false && PeriodischVB.AnzRaten <= 0) || (!PeriodischVB.Wiederholung && (PeriodischVB.DatumEnde == null)))
                    {
                        return false;
                    }
                    // The dialog's end date becomes the date of the last booking, and its
                    // instalment count and payment-terms ID are stored with the flag.
                    aktBuchung.PeriodischVerbuchen = true;
                    aktBuchung.DatumletzteBuchung = PeriodischVB.DatumEnde;
                    aktBuchung.AnzWiederholungen = PeriodischVB.AnzRaten;
                    aktBuchung.WiederkehrendeZBEDID = PeriodischVB.Zahlungsbedingung.ID;
                    // OhneEndZeitpunkt takes the dialog choice, which the check above also
                    // used.
                    aktBuchung.OhneEndZeitpunkt = PeriodischVB.Wiederholung;


                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Determines the withholding-tax keys and amounts. With false, the keys the user picked in
        /// the three selectors go into the booking before calculating. With true, the booking
        /// determines the keys itself and they are written back to the selectors. Whenever
        /// aktBuchung.Ort is set, the trade-tax key ends up null on both sides.
        /// </summary>
        private void QuellensteuerAusrechnen(bool SteuerschlüsselNeuSetzen)
        {
            if (fibuParameter.Quellensteuermöglich)
            {
                // The trade-tax key is copied from its selector only while no Ort is set;
                // otherwise the next block nulls it.
                if (!SteuerschlüsselNeuSetzen)
                {
                    aktBuchung.QStSchlüsselGewinn = ucQStGewinn.QuellenSteuerschlüssel;
                    aktBuchung.QStSchlüsselMwSt = ucQStMwSt.QuellenSteuerschlüssel;
                    if (aktBuchung.Ort is null)  //  Auswahl Berlin nach Auswählen in der Komboxen
                        aktBuchung.QStSchlüsselGwSt = ucQStGwSt.QuellenSteuerschlüssel;
                }
                if (aktBuchung.Ort is not null)  //  Auswahl Berlin, dann Gewerbesteuer 0 
                {
                    aktBuchung.QStSchlüsselGwSt = null;
                }

                // The second argument passes on whether the booking should choose the keys itself.
                aktBuchung.QuellenSteuernErmitteln(false, SteuerschlüsselNeuSetzen);

                if (SteuerschlüsselNeuSetzen)
                {
                    ucQStGewinn.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselGewinn;
                    ucQStMwSt.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselMwSt;
                    if (aktBuchung.Ort is null)   //  Auswahl Berlin nach Importieren aus sitzung
                    {
                        ucQStGwSt.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselGwSt;
                        buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
                    }
                }
                // The selector and button state are only touched if the selector still shows a
                // trade-tax key, which avoids a needless refresh.
                if (aktBuchung.Ort is not null)       //  Auswahl Berlin nach Importieren aus Sitzung, dann GewSt = 0
                {
                    if (ucQStGwSt.QuellenSteuerschlüssel is not null)
                    {
                        ucQStGwSt.QuellenSteuerschlüssel = null;
                        buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
                    }
                }

                // Finally reloads the withholding-tax panel from the booking and its debit and
                // credit accounts.
                ucQuellensteuer.QuellenSteuerMaskenladen(aktBuchung, aktBuchung.KontoSoll, aktBuchung.KontoHaben, false);
            }
        }

        /// <summary>
        /// Decides whether manual trade-tax settings remain allowed. They do only when one side is
        /// a personal account and the other side is not a cash account; then the button follows
        /// QStGwStManuellmöglich. In every other case the button is disabled, and Ort, the manual
        /// account and the rate are discarded. Example: customer against a bank cash account
        /// discards them.
        /// </summary>
        private void QuellensteuerManuellSetzen()
        {
            if (fibuParameter.Quellensteuermöglich)
            {
                if (aktBuchung.KontoSoll is not null && aktBuchung.KontoHaben is not null)
                {
                    if ((aktBuchung.KontoSoll is PersonKonto && aktBuchung.KontoHaben.Funktion != KontoFunktion.Geldkonto) ||
                       (aktBuchung.KontoHaben is PersonKonto && aktBuchung.KontoSoll.Funktion != KontoFunktion.Geldkonto))         // kein Geldkonto
                    {
                        buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
                        return;
                    }
                }
                buQstGwStmanuell.Enabled = false;
                // The warning only appears if manual settings actually existed, detected by Ort
                // being set; the reset below runs either way.
                if (aktBuchung.Ort is not null)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die manuellen Einstellungen für die Quellensteuer GwSt werden verworfen."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                aktBuchung.Ort = null;
                aktBuchung.QStGwStManuellKonto = null;
                aktBuchung.QStGwStSteuersatz = Decimal.Zero;
            }
        }

        /// <summary>
        /// Der Restbetrag wird ausgerechnet.
        /// </summary>
        public void RestbetragAusrechnen()
        {
            // Only a new booking in edit mode with a chosen personal account gets a remainder;
            // otherwise tbRestbetrag is left as it is.
            if (!editiermodus || !aktBuchung.IsNew || ucPersKonto.Konto is null)
            {
                return;
            }
            try
            {
                // The discount shrinks the open amount's magnitude: a negative amount gets the
                // discount added, a positive one subtracted. Example: 1000 with discount 20 gives
                // 980, and -1000 gives -980.
                if (tbSkonto.Value != Decimal.Zero)                   //  Skontoabzug
                {
                    Decimal skontoWert;

                    if (opBetrag < Decimal.Zero)
                        skontoWert = opBetrag + tbSkonto.Value;
                    else
                        skontoWert = opBetrag - tbSkonto.Value;


                    // For a supplier, payment type 0 subtracts the payment; for a customer, type 1
                    // subtracts it; the other type adds it. Example: supplier, type 0, 980 minus a
                    // 980 payment gives 0.
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                    {
                        if (cobZahlungsart.SelectedIndex == 0)
                            tbRestbetrag.Betrag = skontoWert - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = skontoWert + tbZahlungsbetrag.Value;
                    }
                    else
                    {
                        if (cobZahlungsart.SelectedIndex == 1)
                            tbRestbetrag.Betrag = skontoWert - tbZahlungsbetrag.Value;
                        else
                            tbRestbetrag.Betrag = skontoWert + tbZahlungsbetrag.Value;
                    }
                }
                else if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                {
                    if (cobZahlungsart.SelectedIndex == 0)
                        tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                    else
                        tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                }
                else   // Kunde
                {
                    if (cobZahlungsart.SelectedIndex == 1)
                        tbRestbetrag.Betrag = opBetrag - tbZahlungsbetrag.Value;
                    else
                        tbRestbetrag.Betrag = opBetrag + tbZahlungsbetrag.Value;
                }

                // The error marker stays on the remainder while it is not exactly zero and is
                // cleared at zero.
                errorProvider1.SetError(tbRestbetrag, tbRestbetrag.Betrag == Decimal.Zero ? "" : Sprachtools.Translate("Restbetrag"));
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Overridden with an empty body, so quick print does nothing on this form.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Skonto wird verrechnet.
        /// </summary>
        public void SkontoEinAus()
        {
            // Requires the discount button to be enabled, edit mode and a current open item.
            if (!tsSkonto.Enabled || !editiermodus || aktOP == null)
                return;

            // A discount can only be applied to one open item at a time.
            if (opSuchPanel.OPListView.SelectedItems.Count > 1)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Offenen Posten aus."));
                return;
            }

            // For items not flagged ZVSammel or ZVEinzel the discount is toggled and saved at
            // once. An untouched item with no discount yet gets one, where untouched means its
            // Restbetrag equals Umsatz. Otherwise the discount is reset to 0. For flagged items
            // the stored discount is only read.
            if (!(aktOP.ZVSammel || aktOP.ZVEinzel))
            {
                aktOP.QueryEditmode();
                if (aktOP.SkontoAbzug == Decimal.Zero && aktOP.Restbetrag == aktOP.Umsatz)
                {
                    // Precedence groups this as (date set and date not after DatumMitSkonto1) or
                    // SkontoBetrag2 is zero. So without a second discount the first always
                    // applies; a later date takes SkontoBetrag2.
                    if ((dateBeleg.ZephirValue != null) && (dateBeleg.ZephirValue <= aktOP.DatumMitSkonto1) || (aktOP.SkontoBetrag2 == Decimal.Zero))
                        skonto = aktOP.SkontoBetrag1;
                    else
                        skonto = aktOP.SkontoBetrag2;
                    aktOP.SkontoAbzug = skonto;
                }
                else
                {
                    aktOP.SkontoAbzug = 0;
                }
                aktOP.Save();
                aktOP.LeaveEditmode();
            }
            else
            {
                skonto = aktOP.SkontoAbzug;
            }

            // When the currency in buKursOP.Tag matches the item's currency, the amounts are shown
            // as they are. Otherwise they are multiplied by the booking rate and rounded. Example:
            // remainder 500 at rate 1.1 shows 550.
            if (((Währung)buKursOP.Tag).ID == aktOP.Währung.ID)
            {
                opBetrag = aktOP.WertAnzeigen(aktOP.Restbetrag);
                tbSkonto.Value = aktOP.WertAnzeigen(aktOP.SkontoAbzug);
            }
            else
            {
                opBetrag = FMath.Round(aktOP.WertAnzeigen(aktOP.Restbetrag) * aktBuchung.Kurs);
                tbSkonto.Value = FMath.Round(aktOP.WertAnzeigen(aktOP.SkontoAbzug) * aktBuchung.Kurs);
            }
            // Several selected items returned early above, so this leaves the discount field
            // editable.
            tbSkonto.Protected = opSuchPanel.OPListView.SelectedItems.Count > 1;
            RestbetragAusrechnen();
            // Runs the expand handler directly, with extended set to true beforehand.
            extended = true;
            buErweiternOP_Click(null, null);
            gbOPInfo.Text = Sprachtools.Translate("Skontobetragsbearbeitung. Die Korrektur von UST. und Erlös wird automatisch durchgeführt.");
            gbOPInfo.ForeColor = Color.Blue;
        }

        /// <summary>
        /// Asks before leaving a modified record and returns whether the caller may go on. For an
        /// existing record, Yes saves and returns the save result, No discards, and Cancel returns
        /// false. A modified new record is discarded without asking, and an unmodified one simply
        /// returns true.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            if (Datensatz != null && Datensatz.Modified)
            {
                if (!Datensatz.IsNew)
                {
                    switch (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die vorgenommenen Änderungen speichern?"), Sprachtools.S_Speichern, MessageBoxButtons.YesNoCancel))
                    {
                        case DialogResult.Yes:
                            return Speichern();
                        case DialogResult.No:
                            Verwerfen();
                            return true;
                        case DialogResult.Cancel:
                            return false;
                        // Any other dialog result falls through to the final return true.
                        default:
                            break;
                    }
                }
                else
                {
                    Verwerfen();
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Outside edit mode there is nothing to save, so it reports success. An existing booking
        /// has its document date checked on the active tab, then its header fields written and
        /// saved, and its list row refreshed. A new booking is handed to the OP activation handler
        /// or to BuchenPrüfen. Exceptions are reported and return false.
        /// </summary>
        protected override bool Speichern()
        {
            if (!editiermodus)
                return true;
            try
            {
                if (!aktBuchung.IsNew)
                {
                    if (tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer)
                    {
                        // A missing document date blocks the save without any message.
                        if (tbBelegdatum.ZephirValue == null)
                        {
                            return false;
                        }
                        else if (tbBelegdatum.ZephirValue.Date > dbConn.GetDateTime())
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\n" +
                               "Möchten Sie die Aktion fortführen?"), Sprachtools.S_Achtung,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                tbBelegdatum.Focus();
                                return false;
                            }
                        }
                        else if (aktSitzung is not null && (tbBelegdatum.ZephirValue.Date.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.ZephirValue.Date.Year != aktSitzung.AktPeriode.Jahr))
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\n" +
                               "Möchten Sie die Aktion fortführen?"), Sprachtools.S_Achtung,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                tbBelegdatum.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            errorProvider1.SetError(tbBelegdatum, "");
                        }
                    }
                    else
                    {
                        // On the OP tab dateBeleg goes through the same checks, but answering No
                        // does not move the focus.
                        if (dateBeleg.ZephirValue == null)
                        {
                            return false;
                        }
                        else if (dateBeleg.ZephirValue.Date > dbConn.GetDateTime())
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\n" +
                               "Möchten Sie die Aktion fortführen?"), Sprachtools.S_Achtung,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                return false;
                            }
                        }
                        else if (aktSitzung is not null && (dateBeleg.ZephirValue.Date.Month != aktSitzung.AktPeriode.Monat || dateBeleg.ZephirValue.Date.Year != aktSitzung.AktPeriode.Jahr))
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\n" +
                               "Möchten Sie die Aktion fortführen?"), Sprachtools.S_Achtung,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            errorProvider1.SetError(dateBeleg, "");
                        }
                    }


                    // A changed document number can be rewritten on all booking entries through
                    // SpeichernBelegNr. Either answer continues, and the new numbers are stored on
                    // this booking anyway.
                    if (aktBuchung.Belegnummer1 != tbBelegNr1.Text || aktBuchung.Belegnummer2 != tbBelegNr2.Text)
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Die Belegnummer wurde geändert. Sollen alle Buchungsvorgänge auf diese Belegnummer umgeschrieben werden?"), Sprachtools.S_Achtung,
                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            aktBuchung.SpeichernBelegNr(tbBelegNr1.Text, tbBelegNr2.Text);
                        }
                    }

                    aktBuchung.DatevAktiv = cbDatevexport.Checked;
                    aktBuchung.Belegnummer1 = tbBelegNr1.Text;
                    // A negative key from the combo box is stored as 0.
                    if (cobDatevSchlüssel.GetSelectedValueDBKey() >= 0) aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey();
                    else aktBuchung.DatevSchl = 0;
                    aktBuchung.Belegnummer2 = tbBelegNr2.Text;
                    aktBuchung.BuchungText = cobBuchText.Text;
                    if (tbBelegdatum.ZephirValue != null)
                    {
                        aktBuchung.Belegdatum = tbBelegdatum.ZephirValue.Date;
                    }

                    aktBuchung.Save();
                    tsSpeichern.Enabled = false;

                    // The list row is updated only if it is found; the booking proof panel is
                    // refilled in either case.
                    ListViewItem li = ucSuchPanel.BuchungListView.FindByTag(aktBuchung.ID);
                    if (li != null)
                    {
                        li = ListViewItemAktualisieren(li, aktBuchung);
                    }
                    ucSuchPanel.BuchungsnachweisFüllen(aktBuchung.ID);


                    tsNeu.Enabled = true;

                    return true;
                }
                if (aktBuchung.IsNew)
                {
                    // A new booking on the OP tab is posted through the item activation handler,
                    // which always reports success here.
                    if (tcFormular.SelectedTab == tabOP)
                    {
                        OPListView_ItemActivate(null, null);
                        return true;
                    }
                    return BuchenPrüfen();
                }
                return false;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }
        #endregion        
    }

}
