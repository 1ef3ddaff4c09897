/*
 * Implements the edit, discard, save and delete commands of the booking form and the posting of a
 * booking, on either of two tabs: tabStandard, with debit and credit accounts and an amount, or
 * tabOP, with a personal account, a Sachkonto and a payment amount. Speichern only writes document
 * data back for an already saved booking. For a new booking it hands over to the open-item handler
 * on the OP tab or to BuchenPrüfen on the standard tab. BuchenPrüfen validates, asks for
 * confirmation and calls Verbuchen or KostenstellenBuchen. Verbuchen first copies the form values
 * into aktBuchung through DatenfürBuchung and then posts according to the tab and Herkunft. All of
 * these methods share the form state aktBuchung, aktOP, aktSitzung, editiermodus,
 * opBuchungDialogResult, zahlungsart and kSTBuchenDialogAufgerufen.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using WährungsModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using static WindowsControlLibrary.Globalization.Sprachtools;

using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using ReWeModul.Sitzung;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Kostenstelle;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace BuchungModul
{
    public partial class StandardbuchungFormular : WindowsControlLibrary.ZephirBaseForm
    {
        #region Methoden    
        /// <summary>
        /// Resets the OP tab for the next entry and hides the currency and rate controls. In the
        /// Belegdaten mask, or outside edit mode, everything is cleared. Otherwise the accounts and
        /// document data carry over and only the payment and remaining amounts are emptied.
        /// Afterwards the form is in edit mode, Skonto, Proforma and due date are protected and the
        /// payment type is back at index 0.
        /// </summary>
        private void NeueMaskeOP()
        {
            try
            {
                cobWährungOP.Visible = false;
                tbKursOP.Visible = false;
                laWährungOP.Visible = false;
                FelderMarkieren(tcFormular, false);
                LeereMaskeLaden(tabStandard);
                KeinOPAusgewählt();
                // Runs the session-selection handler of the OP tab directly, with null sender and
                // arguments, so that the session-dependent state is refreshed as if the user had
                // picked a session.
                SitzungAusgewählt2(null, null);
                tabOP.Focus();

                // Fills an empty document date with the database server time; the full-reset
                // branch below overwrites the date with that time in any case.
                if (dateBeleg.ZephirValue == null)
                {
                    dateBeleg.Value = dbConn.GetDateTime();
                }

                // A full reset happens for the Belegdaten mask or when the form is not in edit
                // mode; in edit mode with any other mask the previous document data are kept for
                // the next entry.
                if (fibuParameter.Maske == Maske.Belegdaten || !editiermodus)
                {
                    LeereMaskeLaden(gbEingabe);
                    LeereMaskeLaden(gbOPInfo);
                    LeereMaskeLaden(gbPersKonto);
                    LeereMaskeLaden(gbSachkonto);
                    ucPersKonto.Konto = null;
                    ucSachkonto.Konto = null;
                    dateBeleg.Value = dbConn.GetDateTime();
                    // Both document number fields start at "0" after a full reset.
                    tbBeleg1.Text = "0";
                    tbBelegNr1.Text = "0";
                    ucSitzung2.setFocus();
                }
                else
                {
                    //Die Konten gehen bei der Navigation bei Buchungsreihenfolge Aktueller Beleg verloren.
                    ucPersKonto.Konto = ucPersKonto.Konto != null ? KontoFactory.CreateKonto(ucPersKonto.Konto.ID, ucPersKonto.Konto.KontoArt) : null;
                    // The account objects are rebuilt from their ID and type, because
                    // otherwise they are lost while navigating with the current-document booking
                    // order. A null account stays null.
                    ucSachkonto.Konto = ucSachkonto.Konto != null ? KontoFactory.CreateKonto(ucSachkonto.Konto.ID, ucSachkonto.Konto.KontoArt) : null;
                    tbZahlungsbetrag.Text = "";
                    tbRestbetrag.Betrag = 0;
                    // Focus goes to the personal account only when a session is already chosen;
                    // without a session the user is sent to the session picker first.
                    if (ucSitzung2.Sitzung != null)
                    {
                        ucPersKonto.Focus();
                    }
                    else
                    {
                        ucSitzung2.setFocus();
                    }
                }

                // The BelegdatenBu mask in edit mode always took the branch above, because it is
                // not Belegdaten; here it additionally clears the booking text and sets the same
                // focus again.
                if (fibuParameter.Maske == Maske.BelegdatenBu && editiermodus)
                {
                    cobBuText.Text = "";
                    if (ucSitzung2.Sitzung != null)
                    {
                        ucPersKonto.Focus();
                    }
                    else
                    {
                        ucSitzung2.setFocus();
                    }
                }

                Editiermodus(true);
                // The editor field shows the first and last name of the logged-in user, formatted
                // through Translate.
                tbBearbeiterOP.Text = Translate("{0} {1}", user.Vorname, user.Nachname);
                cobZahlungsart.SelectedIndex = 0;
                tbSkonto.Protected = true;
                ucProforma.Protected = true;
                dateFällig.Protected = true;
            }
            catch (Exception ex)
            {
                // Any failure during the reset is only shown as a notification; the mask can then
                // be left partly reset.
                ZephirEvents.Notification(ex);
            }
        }

        #endregion

        #region Methoden überschrieben
        /// <summary>
        /// Takes one of two paths. With an open item selected, that item is edited in
        /// OffenePostenEditFormular. Otherwise a saved booking is made editable on the standard
        /// tab, where only the document data, booking text and DATEV fields stay open, and these
        /// are exactly the values Speichern writes back.
        /// </summary>
        protected override void Bearbeiten()
        {
            // A call while the edit button is disabled does nothing, so shortcut or menu calls
            // follow the button state.
            if (buBearbeiten.Enabled == false)
            {
                return;
            }

            try
            {
                if (aktOP != null)
                {
                    // Open items with ZVSammel set are refused here and can only be settled with
                    // the 'Zahlungen buchen' function.
                    if (aktOP != null && aktOP.ZVSammel)
                    {
                        ZephirEvents.Notification(Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
                        return;
                    }

                    // When QueryEditmode returns true, the mask is first reloaded from the open
                    // item, before the dialog opens.
                    if (aktOP.QueryEditmode() == true)
                    {
                        MaskenLaden(aktOP);
                    }

                    var edit = new OffenePostenEditFormular(user, aktOP);
                    if (edit.ShowDialog() == DialogResult.OK)
                    {
                        // After OK the Skonto deduction is recalculated for the document date and
                        // the personal account. The item is then read again by its ID, and the
                        // list entry and mask are refreshed so they show the stored state.
                        OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
                        aktOP = new OffenePosten(Benutzerverwaltung.User.Current, aktOP.ID);
                        opSuchPanel.UpdateListView(aktOP);
                        MaskenLaden(aktOP);
                    }
                    // The dialog is disposed whatever its result. The early return skips
                    // UpdateButtons on the open-item path.
                    edit.Dispose();
                    buBearbeiten.Enabled = true;
                    return;
                }
                else
                {
                    // New bookings and a missing booking cannot be edited; in that case only
                    // UpdateButtons runs.
                    if (aktBuchung != null && aktBuchung.IsNew == false)
                    {
                        if (tcFormular.SelectedTab == tabStandard)
                        {
                            if (aktBuchung.QueryEditmode() == true)
                            {
                                MaskenLaden();
                            }

                            // Edit mode is switched on, but the OP tab, the session group, the
                            // amounts, accounts, tax key and periodic flag stay locked and both
                            // posting buttons are disabled. A saved booking can therefore only
                            // change its document number, date, text and DATEV data.
                            Editiermodus(true);
                            SetEditable(tabOP, false);
                            SetEditable(gbSitzung1, false);
                            tbBearbeiter.Protected = true;
                            tbBetrag.Protected = true;
                            tbSteuer.Protected = true;
                            ucKontoSoll.Protected = true;
                            ucKontoHaben.Protected = true;
                            ucStSchl1.Protected = true;
                            cbPeriodischbuchen.Protected = true;
                            buStBuchen.Enabled = false;
                            buOPBuchen.Enabled = false;
                            // In a closed batch the document date is locked as well, so focus
                            // starts at the document number; in an open batch the date is editable
                            // and gets the focus.
                            if (aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.Geschlossen)
                            {
                                tbBelegdatum.Protected = true;
                                tbBelegNr1.Focus();
                            }
                            else
                            {
                                tbBelegdatum.Protected = false;
                                tbBelegdatum.Focus();
                            }
                        }
                        else
                        {
                            // Switches to the standard tab and calls itself once; with that tab
                            // selected the recursive call takes the branch above, so the recursion
                            // never goes deeper.
                            tcFormular.SelectedTab = tabStandard;
                            Bearbeiten();
                        }
                    }
                }
                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Discards the pending changes. A new booking is also removed from the search list, and an
        /// empty list puts the form into the no-booking state. All error markers are cleared
        /// afterwards.
        /// </summary>
        protected override void Verwerfen()
        {
            if (buVerwerfen.Enabled == false)
            {
                return;
            }
            // The open-item selection is cleared first; aktBuchung is then used without a null
            // check, so the discard button is expected to be enabled only while a booking is
            // loaded.
            KeinOPAusgewählt();

            if (aktBuchung.IsNew)
            {
                aktBuchung.Reject();
                ucSuchPanel.BuchungListView.DeleteItem(aktBuchung.ID);
                if (ucSuchPanel.BuchungListView.Items.Count == 0)
                {
                    KeineBuchungAusgewählt();
                }
            }
            else
            {
                aktBuchung.Reject();
            }
            errorProvider1.Clear();
            errorProvider1.SetError(tcFormular, "");
        }

        /// <summary>
        /// Outside edit mode there is nothing to save, and true is returned. For a saved booking
        /// the document date of the active tab is checked and the document data are written with
        /// Save. A missing date aborts, but a future date or a date outside the period only
        /// produces a warning and the save goes on. A new booking is posted instead of saved.
        /// </summary>
        protected override bool Speichern()
        {
            if (editiermodus == false)
            {
                return true;
            }

            try
            {
                if (aktBuchung.IsNew == false)
                {
                    if (tcFormular.SelectedTab == tabStandard)
                    {
                        if (tbBelegdatum.ZephirValue == null)
                        {
                            return false;
                        }

                        if (tbBelegdatum.Value > dbConn.GetDateTime())
                        {
                            ZephirEvents.Notification(Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
                        }
                        else
                        {
                            // Month and year must both match the current period, so the same month
                            // in another year also triggers the warning. Without a session no
                            // period check takes place.
                            if (aktSitzung != null && (tbBelegdatum.Value.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.Value.Year != aktSitzung.AktPeriode.Jahr))
                            {
                                ZephirEvents.Notification(Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
                            }
                            else
                            {
                                errorProvider1.SetError(tbBelegdatum, "");
                            }
                        }
                    }
                    else
                    {
                        if (dateBeleg.ZephirValue == null)
                        {
                            return false;
                        }

                        if (dateBeleg.Value > dbConn.GetDateTime())
                        {
                            ZephirEvents.Notification(Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
                        }
                        else
                        {
                            if (aktSitzung != null && (dateBeleg.Value.Month != aktSitzung.AktPeriode.Monat || dateBeleg.Value.Year != aktSitzung.AktPeriode.Jahr))
                            {
                                ZephirEvents.Notification(Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
                            }
                            else
                            {
                                errorProvider1.SetError(dateBeleg, "");
                            }
                        }
                    }

                    // A changed document number asks whether every booking transaction should be
                    // rewritten to it, with No as the default. The new numbers are assigned and
                    // saved below whatever the answer.
                    if (aktBuchung.Belegnummer1 != tbBelegNr1.Text || aktBuchung.Belegnummer2 != tbBelegNr2.Text)
                    {
                        if (MessageBox.Show(this, Translate("Die Belegnummer wurde geändert. Sollen alle Buchungsvorgänge auf diese Belegnummer umgeschrieben werden?"), Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            aktBuchung.SpeichernBelegNr(tbBelegNr1.Text, tbBelegNr2.Text);
                        }
                    }

                    //Datevexport aktiv und Datevschlüssel übernehmen
                    aktBuchung.DatevAktiv = cbDatevexport.Checked;
                    aktBuchung.Belegnummer1 = tbBelegNr1.Text;
                    // A negative key from the DATEV combo box is stored as 0.
                    if (cobDatevSchlüssel.GetSelectedValueDBKey() >= 0)
                    {
                        aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey();
                    }
                    else
                    {
                        aktBuchung.DatevSchl = 0;
                    }

                    aktBuchung.Belegnummer2 = tbBelegNr2.Text;
                    aktBuchung.BuchungText = cobBuchText.Text;
                    aktBuchung.Belegdatum = tbBelegdatum.Value;
                    // After saving, the save button is disabled, the list and the booking record
                    // for this ID are refreshed and Neu is enabled again.
                    aktBuchung.Save();
                    buSpeichern.Enabled = false;
                    UpdateListView();
                    ucSuchPanel.BuchungsnachweisFüllen(aktBuchung.ID);
                    buNeu.Enabled = true;
                    return true;
                }

                if (aktBuchung.IsNew)
                {
                    if (tcFormular.SelectedTab == tabOP)
                    {
                        // On the OP tab, a new entry is posted by the same handler as activating
                        // an open item in the list. A posted entry is followed by a new one (Neu);
                        // a refused one stays in edit mode, so the user can complete it.
                        Standardbuchung buchung = aktBuchung;
                        OPListView_ItemActivate(null, null);
                        // The comparison is by reference: true means the handler replaced
                        // aktBuchung with another object, which is read as a successful posting.
                        return aktBuchung != buchung;
                    }
                    // On the standard tab a new booking is checked and posted by BuchenPrüfen.
                    return BuchenPrüfen();
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Deletes the current booking after a confirmation whose default button is No. A booking
        /// in a closed batch is refused by an ApplicationException that the catch below shows as a
        /// notification. After a successful delete the entry leaves the list, and every remaining
        /// entry reloads its first column from the Nummer field of the booking whose ID is stored
        /// in its Tag.
        /// </summary>
        protected override void Löschen()
        {
            if (buLöschen.Enabled == false || aktBuchung == null)
            {
                return;
            }

            try
            {
                if (aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.Geschlossen)
                {
                    throw new ApplicationException(Translate("Die Buchung kann nicht gelöscht werden,\rda die Sitzung ist bereits geschlossen ist!"));
                }

                DialogResult res = MessageBox.Show(this, Translate("Diese Buchung wirklich löschen?"), Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    aktBuchung.Delete();
                    if (aktBuchung.Deleted == true)
                    {
                        ucSuchPanel.BuchungListView.DeleteItem(aktBuchung.ID);
                        foreach (ListViewItem x in ucSuchPanel.BuchungListView.Items)
                        {
                            x.SubItems[0].Text = user.Datenbankverbindung.gettext("SELECT Nummer FROM buchung WHERE BuchungID=" + Convert.ToInt64(x.Tag));
                        }
                        // Without a selected list entry left, the whole form is emptied, so no
                        // deleted data stay visible.
                        if (ucSuchPanel.BuchungListView.SelectedIndices.Count == 0)
                        {
                            LeereMaskeLaden(tcFormular);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Quick print, copy and print are overridden with empty bodies, so these commands do
        /// nothing on this form.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        protected override void Kopieren()
        {
        }

        protected override void Drucken()
        {
        }

        /// <summary>
        /// Returns true when the save button is disabled, because there is nothing to post.
        /// Otherwise it requires both accounts and a permitted account combination and validates
        /// the active tab. It then checks the document date and FeldCheck and asks "Buchung
        /// starten?" before calling Verbuchen. True also comes back when the user declines or when
        /// a booking is only moved to the OP tab, and false when a check fails.
        /// </summary>
        private bool BuchenPrüfen()
        {
            if (buSpeichern.Enabled == false)
            {
                return true;
            }

            // The accounts are read from aktBuchung on both tabs, so the OP tab also relies on
            // them being set before posting.
            if (aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
            {
                ZephirEvents.Notification(Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
                return false;
            }

            if (KontoKonstellationPrüfen() == false)
            {
                ZephirEvents.Notification(Translate("Diese Kontenkonstellation ist nicht zulässig!"));
                // Empty strings clear any error icon on both account fields, so the notification
                // is the only message for a rejected combination; focus then goes to the first
                // account field of the active tab.
                errorProvider1.SetError(ucKontoSoll, "");
                errorProvider1.SetError(ucKontoHaben, "");
                if (tcFormular.SelectedTab == tabStandard)
                {
                    ucKontoSoll.Focus();
                }
                else
                {
                    ucPersKonto.Focus();
                }
                return false;
            }

            try
            {
                IKontoInterface p, s;
                // True when a personal account, any account that is not a Sachkonto, meets a
                // Geldkonto on the other side. Example: debit a bank account with Funktion
                // Geldkonto and credit a customer. On the standard tab such an entry is moved to
                // the OP tab and is not posted.
                if ((aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto && aktBuchung.KontoSoll.Funktion == KontoFunktion.Geldkonto) || (aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto && aktBuchung.KontoHaben.Funktion == KontoFunktion.Geldkonto))
                {
                    if (tcFormular.SelectedTab == tabStandard)
                    {
                        // p holds the credit account and s the debit account; the amount is copied
                        // into the payment amount of the OP tab.
                        p = aktBuchung.KontoHaben;
                        s = aktBuchung.KontoSoll;
                        tcFormular.SelectedTab = tabOP;
                        tbZahlungsbetrag.Value = tbBetrag.Value;
                        if (s != null && s.KontoArt != KontoArt.Sachkonto)
                        {
                            ucPersKonto.Konto = s;
                        }

                        // If both sides are personal accounts, the credit account is assigned last
                        // and so ends up in ucPersKonto.
                        if (p != null && p.KontoArt != KontoArt.Sachkonto)
                        {
                            ucPersKonto.Konto = p;
                        }

                        if (s != null && s.KontoArt == KontoArt.Sachkonto && s.Funktion == KontoFunktion.Geldkonto)
                        {
                            ucSachkonto.Konto = s;
                        }

                        if (p != null && p.KontoArt == KontoArt.Sachkonto && p.Funktion == KontoFunktion.Geldkonto)
                        {
                            ucSachkonto.Konto = p;
                        }

                        if (aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
                        {
                            // && binds tighter than ||. A Sachkonto debit with a supplier credit,
                            // or a customer debit with a Sachkonto credit, selects payment type
                            // index 1; other combinations keep the current index.
                            if (s.KontoArt == KontoArt.Sachkonto && p.KontoArt == KontoArt.Lieferant || s.KontoArt == KontoArt.Kunde && p.KontoArt == KontoArt.Sachkonto)
                            {
                                cobZahlungsart.SelectedIndex = 1;
                            }

                            // Runs the Validated handler of the payment amount directly, so its
                            // follow-up processing happens without the user leaving the field; the
                            // user then continues on the OP tab.
                            tbZahlungsbetrag_Validated(null, null);
                            tbZahlungsbetrag.Focus();
                        }
                        else
                        {
                            ucPersKonto.Focus();
                        }
                        return true;
                    }
                }

                // Every control of the active tab must pass validation before posting.
                if (!ValidateAllControlsError(tcFormular.SelectedTab))
                {
                    return false;
                }
                if (tcFormular.SelectedTab == tabStandard)
                {
                    // Posting needs an enabled post or save button and a non-zero amount;
                    // otherwise the code falls through to the "Bitte geben Sie einen Wert ein."
                    // marker on the amount field.
                    if (buStBuchen.Enabled || buSpeichern.Enabled)
                    {
                        if (tbBetrag.Value != 0)
                        {
                            // On the standard tab a missing document date aborts without a
                            // message, while the OP tab below shows one.
                            if (tbBelegdatum.ZephirValue == null)
                            {
                                return false;
                            }

                            if (tbBelegdatum.Value > dbConn.GetDateTime())
                            {
                                ZephirEvents.Notification(Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
                            }
                            else
                            {
                                if (aktSitzung != null && (tbBelegdatum.Value.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.Value.Year != aktSitzung.AktPeriode.Jahr))
                                {
                                    ZephirEvents.Notification(Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
                                }
                                else
                                {
                                    errorProvider1.SetError(tbBelegdatum, "");
                                }
                            }

                            if (FeldCheck())
                            {
                                // With cost centre or cost unit accounting enabled, and either
                                // account marked KSTRechnung, the booking goes to the cost centre
                                // dialog, which takes the place of the confirmation question.
                                if ((fibuParameter.KSTRechnung || fibuParameter.KTRRechnung) && (ucKontoSoll.Konto.KSTRechnung || ucKontoHaben.Konto.KSTRechnung))
                                {
                                    return KostenstellenBuchen();
                                }
                                else
                                {
                                    DialogResult result = MessageBox.Show(this, Translate("Buchung starten?"), Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (result == DialogResult.Yes)
                                    {
                                        return Verbuchen();
                                    }
                                    else
                                    {
                                        // Declining the confirmation returns focus to the amount
                                        // and returns true, so the caller sees no failure although
                                        // nothing was posted.
                                        tbBetrag.Focus();
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    errorProvider1.SetError(tbBetrag, Translate("Bitte geben Sie einen Wert ein."));
                    return false;
                }
                else
                {
                    if (buOPBuchen.Enabled || buSpeichern.Enabled)
                    {
                        // Here only the text of the payment amount is checked, so a value of "0"
                        // passes. DatenfürBuchung then records the payment type as Kein.
                        if (tbZahlungsbetrag.Text != "")
                        {
                            if (dateBeleg.ZephirValue == null)
                            {
                                ZephirEvents.Notification(Translate("Bitte geben Sie das Belegdatum ein"));
                                return false;
                            }

                            if (dateBeleg.Value > dbConn.GetDateTime())
                            {
                                ZephirEvents.Notification(Translate("Das Belegdatum ist größer als das Buchungsdatum!"));
                            }
                            else
                            {
                                if (aktSitzung != null && (dateBeleg.Value.Month != aktSitzung.AktPeriode.Monat || dateBeleg.Value.Year != aktSitzung.AktPeriode.Jahr))
                                {
                                    ZephirEvents.Notification(Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!"));
                                }
                                else
                                {
                                    errorProvider1.SetError(dateBeleg, "");
                                }
                            }

                            if (FeldCheck())
                            {
                                if (aktOP != null && aktOP.ZVSammel)
                                {
                                    ZephirEvents.Notification(Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
                                    // An item with ZVSammel set is not posted, but true is
                                    // returned after the notification.
                                    return true;
                                }
                                else
                                {
                                    DialogResult result = MessageBox.Show(this, Translate("Buchung starten?"), Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (result == DialogResult.Yes)
                                    {
                                        return Verbuchen();
                                    }
                                    else
                                    {
                                        tbZahlungsbetrag.Focus();
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    errorProvider1.SetError(tbZahlungsbetrag, Translate("Bitte geben Sie einen Wert ein."));
                    return false;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies the form values into aktBuchung. It needs an active session whose current period
        /// is not locked. The booking date is the date part of the server time, and the tab decides
        /// which fields feed amount, accounts, document data, text and tax key. A FormatException
        /// or any other exception, including the Sammelkonto refusal, is shown in a message box and
        /// returns false.
        /// </summary>
        private bool DatenfürBuchung()
        {
            if (aktSitzung != null && aktSitzung.Aktiv && aktSitzung.AktPeriode.Gesperrt == false)
            {
                try
                {
                    // This check uses the accounts already stored in aktBuchung; on the OP tab the
                    // accounts are reassigned from the account pickers only after it.
                    if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Sammelkonto || aktBuchung.KontoHaben.Funktion == KontoFunktion.Sammelkonto)
                    {
                        throw new ApplicationException(Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
                    }
                    aktBuchung.BuchungDatum = dbConn.GetDateTime().Date;
                    aktBuchung.SitzungID = aktSitzung.SitzungID;
                    if (tcFormular.SelectedTab == tabStandard)
                    {
                        aktBuchung.Kurs = tbKurs.Value;
                        aktBuchung.Währung = Währung.GetByID(cobWährung.GetSelectedValueDBKey());
                        aktBuchung.Belegnummer1 = tbBelegNr1.Text;
                        aktBuchung.Belegnummer2 = tbBelegNr2.Text;
                        aktBuchung.Belegdatum = tbBelegdatum.Value;
                        aktBuchung.Betrag = aktBuchung.WertEingeben(tbBetrag.Value);
                        // Only the first tax slot is filled, from the single tax key ucStSchl1.
                        aktBuchung.SteuerBetrag[0] = aktBuchung.WertEingeben(tbSteuer.Value);
                        aktBuchung.AusgangBuchText = cobBuchText.Text;
                        aktBuchung.BuchungText = cobBuchText.Text;
                        // SALDENVORTRAG is kept when the form was opened for balance
                        // carry-forwards; any other origin becomes SB. Verbuchen chooses the
                        // posting method by this value.
                        aktBuchung.Herkunft = herkunftBuchung == Herkunft.SALDENVORTRAG ? Herkunft.SALDENVORTRAG : Herkunft.SB;
                        aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                        aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;

                        //Datevexport aktiv und Datevschlüssel übernehmen
                        aktBuchung.DatevAktiv = cbDatevexport.Checked;
                        if (cobDatevSchlüssel.GetSelectedValueDBKey() >= 0)
                        {
                            aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey();
                        }
                        else
                        {
                            aktBuchung.DatevSchl = 0;
                        }
                    }
                    else
                    {
                        aktBuchung.Währung = Währung.GetByID(cobWährungOP.GetSelectedValueDBKey());
                        aktBuchung.Kurs = tbKursOP.Value;
                        if (cobZahlungsart.SelectedIndex == 1)
                        {
                            // With index 1 (transfer, paid out) the personal account is debited
                            // and the Sachkonto credited, as in the payment run.
                            aktBuchung.KontoSoll = ucPersKonto.Konto;
                            aktBuchung.KontoHaben = ucSachkonto.Konto;
                            zahlungsart = ZahlungsArt.Überweisung;
                        }
                        else
                        {
                            // For any other payment type a supplier is debited and the Sachkonto
                            // credited, while any other personal account is credited against a
                            // Sachkonto debit. Example: for a customer the debit is the Sachkonto
                            // and the credit the customer, with payment type Lastschrift.
                            aktBuchung.KontoSoll = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucPersKonto.Konto : ucSachkonto.Konto;
                            aktBuchung.KontoHaben = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucSachkonto.Konto : ucPersKonto.Konto;
                            zahlungsart = ZahlungsArt.Lastschrift;
                        }

                        // A payment amount of 0 overrides the payment type with Kein in both
                        // branches.
                        if (tbZahlungsbetrag.Value == 0)
                        {
                            zahlungsart = ZahlungsArt.Kein;
                        }

                        // The source document is linked only when the payment is booked without an
                        // open item (Mitbuchen, as ZahlungOhneOP sets it) and a document is selected.
                        // In every other case UrBelegID is reset to 0.
                        if (opBuchungDialogResult == RestbetragDialogResult.Mitbuchen && aktBeleg != null)
                        {
                            aktBuchung.UrBelegID = aktBeleg.ID;
                            aktBuchung.Zahlungsbedingung = aktBeleg.Zahlungsbedingung;
                        }
                        else
                        {
                            aktBuchung.UrBelegID = 0;
                        }

                        aktBuchung.Belegnummer1 = tbBeleg1.Text;
                        aktBuchung.Belegnummer2 = tbBeleg2.Text;
                        aktBuchung.Belegdatum = dateBeleg.Value;
                        aktBuchung.Betrag = aktBuchung.WertEingeben(tbZahlungsbetrag.Value);
                        aktBuchung.AusgangBuchText = cobBuText.Text;
                        aktBuchung.BuchungText = cobBuText.Text;
                        aktBuchung.Herkunft = Herkunft.OP;
                        // Skonto counts as taken for any non-zero Skonto amount.
                        aktBuchung.SkontoEin = tbSkonto.Value != 0;
                        aktBuchung.SkontoBetrag = aktBuchung.WertEingeben(tbSkonto.Value);
                        aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                        aktBuchung.AktStSchl = ucStSchl2.Steuerschlüssel;
                    }

                    return true;
                }
                catch (FormatException)
                {
                    MessageBox.Show(Translate("Eingabe hat falsche Format"), Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                // Reached when the session is missing or inactive or its period is locked; focus
                // goes to the session picker of the active tab.
                MessageBox.Show(Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"), Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (tcFormular.SelectedTab == tabStandard)
                {
                    ucSitzung1.setFocus();
                }
                else
                {
                    ucSitzung2.setFocus();
                }
                return false;
            }
        }

        /// <summary>
        /// First copies the form data with DatenfürBuchung. If periodic posting is checked,
        /// PeriodischVerbuchen runs next, and a failure there stops before the booking itself is
        /// posted. On success the posting buttons are disabled, the list is updated and Neu starts
        /// the next booking.
        /// </summary>
        private bool Verbuchen()
        {
            if (!DatenfürBuchung())
            {
                return false;
            }
            if (cbPeriodischbuchen.Checked)
            {
                if (!PeriodischVerbuchen(aktBuchung))
                {
                    ZephirEvents.Notification(Translate("Fehler in der Buchung aufgetreten, bitte Systemadministrator verständigen!"));
                    return false;
                }
            }

            // && binds tighter than ||, so the condition groups per tab. On the standard tab, SB
            // posts with StandardBuchungVerbuchen and SALDENVORTRAG with SaldenvortragsBuchung. On
            // the OP tab, OPBuchung gets the dialog result, the payment type, the converted
            // remaining amount and bezahlt. Any other case reports a posting error.
            if (tcFormular.SelectedTab == tabStandard
                && ((aktBuchung.Herkunft == Herkunft.SB && aktBuchung.StandardBuchungVerbuchen())
                || (aktBuchung.Herkunft == Herkunft.SALDENVORTRAG && aktBuchung.SaldenvortragsBuchung()))
                || tcFormular.SelectedTab == tabOP
                && aktBuchung.OPBuchung(opBuchungDialogResult, zahlungsart, aktBuchung.WertEingeben(tbRestbetrag.Betrag), bezahlt))
            {
                buStBuchen.Enabled = false;
                buOPBuchen.Enabled = false;
                buNeu.Enabled = true;
                UpdateListViewNeu();
                Neu();
                return true;
            }
            ZephirEvents.Notification(Translate("Fehler in der Buchung aufgetreten, bitte Systemadministrator verständigen!"));
            return false;
        }

        /// <summary>
        /// Shows the KSTbuchen dialog for the current booking with the cost centre and cost unit
        /// flags from the FiBu parameters, and acts on its ResultSet. Buchen posts directly.
        /// Aufteilen splits the booking when splitting is possible. Valuta posts through
        /// ValutaBuchen. Cancelling returns to the amount with the post button enabled.
        /// </summary>
        private bool KostenstellenBuchen()
        {
            bool buchungErfolgt = false;

            KSTbuchen kstDialog = new KSTbuchen(user, fibuParameter.KSTRechnung, fibuParameter.KTRRechnung, aktBuchung);
            if (kstDialog.ShowDialog() == DialogResult.OK)
            {
                if (kstDialog.ResultSet == ResultSetTyp.Buchen)
                {
                    buchungErfolgt = Verbuchen();
                    kstDialog.Close();
                }
                else if (kstDialog.ResultSet == ResultSetTyp.Aufteilen)
                {
                    // AufteilenPrüfen decides through buAufteilen whether the amount can be split;
                    // a disabled button only leads to a notification.
                    AufteilenPrüfen();
                    if (buAufteilen.Enabled)
                    {
                        if (DatenfürBuchung())
                        {
                            // The taxes are determined from the entered amount before splitting,
                            // once the form data are copied successfully.
                            aktBuchung.SteuernErmitteln(tbBetrag.Value);
                        }
                        buchungErfolgt = Aufteilen();
                        kstDialog.Close();
                    }
                    else
                    {
                        ZephirEvents.Notification(Translate("Betrag kann nicht aufgeteilt werden!"));
                    }
                    kstDialog.Close();
                }
                else if (kstDialog.ResultSet == ResultSetTyp.Valuta)
                {
                    if (DatenfürBuchung())
                    {
                        // The flag is true while ValutaBuchen runs; it is replaced by the outcome
                        // at the end of the method.
                        kSTBuchenDialogAufgerufen = true;
                        buchungErfolgt = ValutaBuchen();
                    }
                    kstDialog.Close();
                }
            }
            else
            {
                tbBetrag.Focus();
                buStBuchen.Enabled = true;
                kSTBuchenDialogAufgerufen = false;
                buchungErfolgt = false;
            }
            kstDialog.Dispose();
            // Whichever branch ran, the flag ends up equal to the result, so it stays true only
            // after a successful posting.
            kSTBuchenDialogAufgerufen = buchungErfolgt;
            return buchungErfolgt;
        }
        #endregion
    }
}
