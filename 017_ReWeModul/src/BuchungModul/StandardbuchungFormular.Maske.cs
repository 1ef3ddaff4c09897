/*
 * Drives the booking form's screen state: it fills the fields from the current booking and its
 * debit, credit, personal and ledger accounts, and it decides which fields can be edited and which
 * toolbar buttons are enabled. Starting a new booking runs Neu, which asks whether to keep pending
 * changes, creates the booking, and then prepares the standard or open-item tab. Selecting open
 * items runs the OP loader, which totals the remaining amounts and cash discounts into the
 * opBetrag and skonto fields before the remainder is recalculated. The shared isLoading flag is
 * set while controls are filled, and the form-wide fields aktBuchung, aktSitzung and editiermodus
 * decide what each step does.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using FiBuModul;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatevModul;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using FormularModul;
using Stammdaten;
using WindowsControlLibrary;
using FiBuModul.Base;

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
    public partial class StandardbuchungFormular : ZephirBaseForm
    {
        protected override void Editiermodus(bool editable)
        {
            // The mode is stored before any control changes, so UpdateButtons and
            // NeueMaskeStandard read the new value when they run later.
            editiermodus = editable;
            foreach (TabPage tp in tcFormular.TabPages)
            {
                // Every tab is switched to the requested mode first, and the lines after it lock
                // selected parts again, so this order must be kept.
                SetEditable(tp, editable);
            }
            // The account group boxes only show balances and turnover loaded by the MaskeLaden
            // helpers, so they stay read-only even in edit mode.
            SetEditable(gbSachkonto, false);
            SetEditable(gbPersKonto, false);
            SetEditable(gbKontoHaben, false);
            SetEditable(gbKontoSoll, false);
            // Calculated or system-filled fields stay protected in both modes.
            tbBearbeiter.Protected = true;
            tbBearbeiterOP.Protected = true;
            tbSteuer.Protected = true;
            tbSkonto.Protected = true;
            ucProforma.Protected = true;
            cobWährung.Protected = true;
            cobWährungOP.Protected = true;

            // The DATEV key list is reloaded only when the booking has both a debit and a credit
            // account; otherwise the list keeps what it already holds.
            if (aktBuchung != null && aktBuchung.KontoSoll != null && aktBuchung.KontoHaben != null)
            {
                // When either account is an automatic account, the list is limited to keys marked
                // for correction (bBerichtigung = 1). Otherwise every key with a number above zero
                // is offered.
                if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
                {
                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 and bBerichtigung =1 order by nummer");
                    // Numeric sorting keeps key 10 after key 9 instead of after key 1.
                    cobDatevSchlüssel.SortInteger = true;
                }
                else
                {
                    cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
                    cobDatevSchlüssel.SortInteger = true;
                }
            }

            if (editable)
            {
                // The tax key control is protected only for bookings whose origin is an invoice.
                // In read-only mode SetEditable above has already locked it.
                ucStSchl1.Protected = herkunftBuchung == Herkunft.Rechnung;
            }
            errorProvider1.Dispose();
            errorProvider1.SetError(tcFormular, "");        
        }

        private void LoadDefaultButtons()
        {
            // The toolbar is rebuilt from a fixed button order, so calling this again cannot add
            // any button twice.
            toolBar.Buttons.Clear();
            toolBar.Buttons.AddRange(new ToolBarButton[] { buNeu, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buOhneOP, buSkonto, buAufteilen, buValuta, buHilfe, buBeenden });
            // Only Neu and Beenden begin enabled; UpdateButtons turns on the others once a booking
            // exists. Buttons outside this toolbar set are disabled here as well.
            buNeu.Enabled = true;
            buBearbeiten.Enabled = false;
            buBeenden.Enabled = true;
            buOhneOP.Enabled = false;
            buSkonto.Enabled = false;
            buVerwerfen.Enabled = false;
            buStBuchen.Enabled = false;
            buOPBuchen.Enabled = false;
            buSitzungEnde.Enabled = false;
            buSpeichern.Enabled = false;
            buAufteilen.Enabled = false;
            buValuta.Enabled = false;
            buLöschen.Enabled = false;
        }

        protected override void UpdateButtons()
        {
            if (aktBuchung != null)
            {
                buNeu.Enabled = true;
                // The edit button is offered only while the form is not already in edit mode.
                buBearbeiten.Enabled = !editiermodus;
                // A change can be discarded when the booking was modified or has never been saved.
                buVerwerfen.Enabled = aktBuchung.Modified || aktBuchung.IsNew;
                // Saving is offered here only for a stored booking that has been changed. New
                // bookings are posted through the OP branch below or through the F2 label.
                buSpeichern.Enabled = !aktBuchung.IsNew && aktBuchung.Modified;
                // Only saved single bookings (StapelKennzeichen EINZELBUCHUNG) can be deleted from
                // this form.
                buLöschen.Enabled = !aktBuchung.IsNew && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.EINZELBUCHUNG;
                // A session can be closed only while it is active and the form is not in edit
                // mode.
                buSitzungEnde.Enabled = aktSitzung != null && aktSitzung.Aktiv && !editiermodus;
                buSpeichern.Text = aktBuchung.IsNew ? "Buchen-F2" : "Speichern-F2";

                // Exactly one selected open item enables the edit button again, even in edit mode.
                if (opSuchPanel.OPListView.SelectedItems.Count == 1)
                {
                    buBearbeiten.Enabled = true;
                }

                // For a new booking on the standard tab that already has a non-zero amount, the
                // amount's validation handler is run again so that values derived from it are
                // refreshed.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabStandard
                    && tbBetrag.Value != 0)
                {
                    tbBetrag_Validated(null, null);
                }

                // On the OP tab, a new booking can be posted with or without open items straight
                // away. Skonto needs exactly one selected item, because the discount is taken from
                // that one item.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabOP)
                {
                    buOPBuchen.Enabled = true;
                    buSpeichern.Enabled = true;
                    buOhneOP.Enabled = true;
                    buSkonto.Enabled = opSuchPanel.OPListView.SelectedItems.Count == 1;

                }
            }
            else
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buVerwerfen.Enabled = false;
                buSpeichern.Enabled = false;
                buLöschen.Enabled = false;
                buSitzungEnde.Enabled = false;
            }
            // This check runs last and overrides every setting above: while the FiBu setup is not
            // finished, no booking can be created, edited, saved, discarded, deleted or closed.
            if (fibuParameter != null && !fibuParameter.Eingerichtet)
            {
                buNeu.Enabled = false;
                buBearbeiten.Enabled = false;
                buVerwerfen.Enabled = false;
                buSpeichern.Enabled = false;
                buLöschen.Enabled = false;
                buSitzungEnde.Enabled = false;
            }
        }

        protected override bool Speicherabfrage()
        {
            // The return value tells the caller whether it may go on: true means continue, and
            // false means the user cancelled.
            if (Datensatz != null && Datensatz.Modified)
            {
                // Only stored bookings ask the user first. Yes returns the result of Speichern, so
                // a failed save also stops the caller.
                if (!Datensatz.IsNew)
                {
                    DialogResult dlgr = MessageBox.Show(Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?"), Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel);
                    switch (dlgr)
                    {
                        case DialogResult.Yes:
                            return Speichern();
                        case DialogResult.No:
                            Verwerfen();
                            return true;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
                else
                {
                    // the new booking thrown away is no longer edited
                    VerwerfenAusführen();
                    // A modified new booking is dropped without asking, and the caller may go on.
                    return true;
                }
            }
            // No record, or no changes, means there is nothing to ask about.
            return true;
        }

        protected override void MaskenLaden()
        {
            // The flag stays set while the controls are filled, so the change handlers can tell
            // these updates apart from user input.
            isLoading = true;
            try
            {
                errorProvider1.SetError(tcFormular, "");

                if (aktBuchung != null)
                {
                    ucSitzung1.SitzungID = aktBuchung.SitzungID;
                    ucKontoSoll.Konto = aktBuchung.KontoSoll;
                    ucKontoHaben.Konto = aktBuchung.KontoHaben;
                    cbPeriodischbuchen.Checked = aktBuchung.PeriodischVerbuchen;
                    cbDatevexport.Checked = aktBuchung.DatevAktiv;
                    // The booking fields are copied into the standard tab one by one. Amounts go
                    // through WertAnzeigen before they are shown.
                    cobBuchText.Text = aktBuchung.BuchungText.ToString();
                    tbBetrag.Value = aktBuchung.WertAnzeigen(aktBuchung.Betrag);
                    // The tax shown is the sum of the three tax slots of the booking. For example,
                    // 19.00 + 0 + 0 shows as 19.00.
                    tbSteuer.Value = aktBuchung.WertAnzeigen(aktBuchung.SteuerBetrag[0] + aktBuchung.SteuerBetrag[1] + aktBuchung.SteuerBetrag[2]);
                    tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
                    tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();
                    tbBelegdatum.Value = aktBuchung.Belegdatum;
                    ucStSchl1.StSchlID = aktBuchung.AktStSchl.ID;
                    cobDatevSchlüssel.SetSelectedValueDBKey(aktBuchung.DatevSchl);
                    tbBearbeiter.Text = aktBuchung.Bearbeiter?.VollName;
                    // The currency combo box, its label and the exchange rate field are shown only
                    // for foreign-currency bookings, but their values are filled in every case.
                    cobWährung.Visible = aktBuchung.IsFremdwährung;
                    cobWährung.SetSelectedValueDBKey(aktBuchung.Währung.ID);
                    laWährung.Visible = aktBuchung.IsFremdwährung;
                    laWährungBez1.Text = aktBuchung.Währung.WKZ;
                    tbKurs.Visible = aktBuchung.IsFremdwährung;
                    tbKurs.Value = aktBuchung.Kurs;

                    // Both account helpers set isLoading back to false when they finish.
                    MaskeLadenKontoHaben();
                    MaskeLadenKontoSoll();
                    // The loading flag that the helpers just cleared is set again, so that
                    // clearing the OP tab also runs as loading.
                    isLoading = true;
                    LeereMaskeLaden(tabOP);
                }
                else
                {
                    // With no current booking, the whole form is emptied.
                    LeereMaskeLaden(tcFormular);
                }
                isLoading = false;
            }
            catch (Exception e)
            {
                // Any error is reported to the user, and the flag is reset so later user input is
                // handled normally again.
                ZephirEvents.Notification(e);
                isLoading = false;
            }
        }

        private void MaskenLaden(OffenePosten aktOP)
        {
            // Both totals are reset on every call, because the branch for several items adds to
            // them.
            skonto = 0;
            opBetrag = 0;

            // Payment-type index 0 gives the prefix for a payment; any other index gives the
            // prefix for a credit note.
            string text = cobZahlungsart.SelectedIndex == 0 ? "Zahlung " : "Gutschrift ";
            // The booking's OP list is rebuilt from the current selection each time, so items that
            // were deselected are dropped.
            aktBuchung.OPs.Clear();
            // With exactly one selected item, its document numbers, due date and discount are
            // shown. With zero or several items, the amounts are summed instead.
            if (opSuchPanel.OPListView.SelectedItems.Count == 1)
            {
                aktBuchung.OPs.Add(this.aktOP.ID);

                tbBeleg1.Text = aktOP.BelegNr1;
                tbBeleg2.Text = aktOP.BelegNr2;
                // The posting text is built from the payment prefix, the account number, G for a
                // credit note or R otherwise, the reference number and the payment amount with two
                // decimals.
                cobBuText.Text = Sprachtools.Translate("{0} {1}/{2}Nr.{3}/ZB {4:N2}", text, aktOP.KontoNr, aktOP.OffenerPostenTyp == OPTyp.Gutschrift ? "G" : "R", aktOP.BelegnummerFürVerwendungszweck, tbZahlungsbetrag.Value);
                dateFällig.ZephirValue = aktOP.DatumOhneSkonto;

                // If the item is in the currency chosen on the OP tab, its amounts are taken as
                // they are. Otherwise they are multiplied by the booking's exchange rate and
                // rounded. For example, 100.00 at rate 1.1 becomes 110.00.
                if (cobWährungOP.GetSelectedValueDBKey() == aktOP.Währung.ID)
                {
                    opBetrag = aktOP.WertAnzeigen(aktOP.Restbetrag);
                    skonto = aktOP.WertAnzeigen(aktOP.SkontoAbzug);
                }
                else
                {
                    opBetrag = FMath.Round(aktOP.WertAnzeigen(aktOP.Restbetrag) * aktBuchung.Kurs);
                    skonto = FMath.Round(aktOP.WertAnzeigen(aktOP.SkontoAbzug) * aktBuchung.Kurs);
                }
                tbSkonto.Value = skonto;
            }
            else
            {
                // The info box for a single item is cleared, because no single item is shown when
                // several are selected.
                LeereMaskeLaden(gbOPInfo);
                cobBuText.Text = text + aktOP.KontoNr;
                decimal betrag;
                decimal summeSkonto;
                // With nothing selected, this loop is skipped, both totals stay at 0, and the text
                // becomes the prefix, the account number and the payment amount.
                foreach (ListViewItem item in opSuchPanel.OPListView.SelectedItems)
                {
                    // Each row's Tag holds the open item's ID, and the item is loaded again from
                    // it.
                    tmpOP = new OffenePosten(user, (int)item.Tag);
                    aktBuchung.OPs.Add(tmpOP.ID);
                    if (cobWährungOP.GetSelectedValueDBKey() == tmpOP.Währung.ID)
                    {
                        betrag = tmpOP.WertAnzeigen(tmpOP.Restbetrag);
                        summeSkonto = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug);
                    }
                    else
                    {
                        betrag = FMath.Round(tmpOP.WertAnzeigen(tmpOP.Restbetrag) * aktBuchung.Kurs);
                        summeSkonto = FMath.Round(tmpOP.WertAnzeigen(tmpOP.SkontoAbzug) * aktBuchung.Kurs);
                    }
                    opBetrag += betrag;
                    // The sign of the discount depends on the account type. For suppliers, items
                    // with a negative remaining amount reduce the total; for other accounts, items
                    // with a positive remaining amount do. For example, a supplier with items of
                    // -100 (discount 2) and 50 (discount 1) gets 0 - 2 + 1 = -1.
                    if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
                    {
                        skonto = tmpOP.Restbetrag < 0 ? skonto - summeSkonto : skonto + summeSkonto;
                    }
                    else
                    {
                        skonto = tmpOP.Restbetrag > 0 ? skonto - summeSkonto : skonto + summeSkonto;
                    }
                    // Only items with a reference number add a G or R segment to the text.
                    if (!string.IsNullOrEmpty(tmpOP.BelegnummerFürVerwendungszweck))
                    {
                        cobBuText.Text = Sprachtools.Translate("{0}/{1}Nr.{2}", cobBuText.Text, tmpOP.OffenerPostenTyp == OPTyp.Gutschrift ? "G" : "R", tmpOP.BelegnummerFürVerwendungszweck);
                    }
                }
                // Document numbers are cleared because several items have no single number to
                // show.
                tbBeleg1.Text = "";
                tbBeleg2.Text = "";
                cobBuText.Text = Sprachtools.Translate("{0}/ZB {1:N2}", cobBuText.Text, tbZahlungsbetrag.Value);
                tbSkonto.Value = skonto;
            }
            // The remainder is recalculated from the opBetrag and skonto values set above.
            RestbetragAusrechnen();
        }

        private void MaskeLadenKontoSoll()
        {
            // Unlike the credit-account helper, this one sets and resets the flag even when no
            // debit account is present.
            isLoading = true;
            if (aktBuchung.KontoSoll != null)
            {
                // Loading a valid account clears any earlier error marker on the account picker.
                errorProvider1.SetError(ucKontoSoll, "");
                tbAnzeigeKontoSoll.Text = aktBuchung.KontoSoll.KontoNr.ToString();
                tbKontoSollBezeichnung.Text = aktBuchung.KontoSoll.Bezeichnung.ToString();
                tbSoKontoArt.Text = aktBuchung.KontoSoll.KontoArt.ToString();
                // Previous-year and current-year turnover, balance and carry-forward are copied
                // directly from the debit account object.
                tbSoVorjHaben.Value = aktBuchung.KontoSoll.UmsatzHabenVorJahr;
                tbSoVorjSoll.Value = aktBuchung.KontoSoll.UmsatzSollVorJahr;
                tbSoVorjSald.Betrag = aktBuchung.KontoSoll.SaldoVorJahr;
                tbSoVorjVortrag.Betrag = aktBuchung.KontoSoll.VortragVorJahr;
                tbSoAktJHaben.Value = aktBuchung.KontoSoll.UmsatzHabenJahr;
                tbSoAktJSoll.Value = aktBuchung.KontoSoll.UmsatzSollJahr;
                tbSoAktJSaldo.Betrag = aktBuchung.KontoSoll.SaldoAktuell;
                tbSoAktJVortrag.Betrag = aktBuchung.KontoSoll.Vortrag;
            }
            isLoading = false;
        }

        private void MaskeLadenKontoHaben()
        {
            // Nothing is done when there is no credit account, and then the flag is left as the
            // caller set it.
            if (aktBuchung.KontoHaben != null)
            {
                isLoading = true;
                errorProvider1.SetError(ucKontoHaben, "");
                tbAnzeigeKontoHaben.Text = aktBuchung.KontoHaben.KontoNr.ToString();
                tbKontoHabenBezeichnung.Text = aktBuchung.KontoHaben.Bezeichnung;
                tbHaKontoArt.Text = aktBuchung.KontoHaben.KontoArt.ToString();
                tbHaVorjHaben.Value = aktBuchung.KontoHaben.UmsatzHabenVorJahr;
                tbHaVorjSoll.Value = aktBuchung.KontoHaben.UmsatzSollVorJahr;
                tbHaVorjSaldo.Betrag = aktBuchung.KontoHaben.SaldoVorJahr;
                tbHaVorjVortrag.Betrag = aktBuchung.KontoHaben.VortragVorJahr;
                tbHaAktJHaben.Value = aktBuchung.KontoHaben.UmsatzHabenJahr;
                tbHaAktJSoll.Value = aktBuchung.KontoHaben.UmsatzSollJahr;
                tbHaAktJSaldo.Betrag = aktBuchung.KontoHaben.SaldoAktuell;
                tbHaAktJVortrag.Betrag = aktBuchung.KontoHaben.Vortrag;
                isLoading = false;
            }

        }

        private void MaskeLadenPersKonto()
        {
            // The personal account shown is taken from the picker control, not from the booking.
            if (ucPersKonto.Konto != null)
            {
                isLoading = true;
                errorProvider1.SetError(ucPersKonto, "");
                tbPersKontoArt.Text = ucPersKonto.Konto.KontoArt.Bezeichnung;
                tbAnzeigePersKonto.Text = ucPersKonto.Konto.KontoNr.ToString();
                tbPersKontoBezeichnung.Text = ucPersKonto.Konto.Bezeichnung;
                tbPSollVorj.Value = ucPersKonto.Konto.UmsatzSollVorJahr;
                tbPHabenVorj.Value = ucPersKonto.Konto.UmsatzHabenVorJahr;
                tbPSaldoVorj.Betrag = ucPersKonto.Konto.SaldoVorJahr;
                tbPVortragVorj.Betrag = ucPersKonto.Konto.VortragVorJahr;
                tbPSoll.Value = ucPersKonto.Konto.UmsatzSollJahr;
                tbPHaben.Value = ucPersKonto.Konto.UmsatzHabenJahr;
                tbPSaldo.Betrag = ucPersKonto.Konto.SaldoAktuell;
                tbPVortrag.Betrag = ucPersKonto.Konto.Vortrag;
            }
            // The flag is cleared even when no account was loaded.
            isLoading = false;
        }

        private void MaskeLadenSachKonto()
        {
            // As with the personal account, the ledger account is read from its picker control.
            if (ucSachkonto.Konto != null)
            {
                isLoading = true;
                errorProvider1.SetError(ucSachkonto, "");
                tbSachKontoArt.Text = ucSachkonto.Konto.KontoArt.Bezeichnung;
                tbAnzeigeSachKonto.Text = ucSachkonto.Konto.KontoNr.ToString();
                tbSachKontoBezeichnung.Text = ucSachkonto.Konto.Bezeichnung;
                tbSHabenVorj.Value = ucSachkonto.Konto.UmsatzHabenVorJahr;
                tbSSollVorj.Value = ucSachkonto.Konto.UmsatzSollVorJahr;
                tbSSaldoVorj.Betrag = ucSachkonto.Konto.SaldoVorJahr;
                tbSVortragVorj.Betrag = ucSachkonto.Konto.VortragVorJahr;
                tbSHaben.Value = ucSachkonto.Konto.UmsatzHabenJahr;
                tbSSoll.Value = ucSachkonto.Konto.UmsatzSollJahr;
                tbSSaldo.Betrag = ucSachkonto.Konto.SaldoAktuell;
                tbSVortrag.Betrag = ucSachkonto.Konto.Vortrag;
            }
            isLoading = false;
        }

        private void UpdateListViewNeu()
        {
            // The row tagged 0 is looked up and tagged again with the booking's current ID, so
            // that UpdateListView can find it by ID afterwards. If no such row exists, nothing
            // happens.
            ListViewItem tmpLI = ucSuchPanel.BuchungListView.FindByTag(0);
            if (tmpLI != null)
            {
                // Empty subitems are added until there is one per column. The list needs at least
                // twelve columns for the writes below.
                while (tmpLI.SubItems.Count < ucSuchPanel.BuchungListView.Columns.Count)
                {
                    tmpLI.SubItems.Add("");
                }

                tmpLI.Tag = aktBuchung.ID;
                tmpLI.SubItems[0].Text = aktBuchung.Nummer.ToString();
                // The period column shows month and year separated by a slash, such as 3 / 2024.
                tmpLI.SubItems[1].Text = Sprachtools.Translate("{0} / {1}", aktBuchung.AktPeriode.Monat, aktBuchung.AktPeriode.Jahr);
                tmpLI.SubItems[2].Text = aktBuchung.Belegdatum.ToShortDateString();
                tmpLI.SubItems[3].Text = aktBuchung.Belegnummer1;
                // The account columns show the account type followed directly by the account
                // number.
                tmpLI.SubItems[4].Text = aktBuchung.KontoSoll.KontoArt + aktBuchung.KontoSoll.KontoNr.ToString();
                tmpLI.SubItems[5].Text = aktBuchung.KontoHaben.KontoArt + aktBuchung.KontoHaben.KontoNr.ToString();
                tmpLI.SubItems[6].Text = aktBuchung.Betrag.ToString("n2");
                // Only the first tax slot is shown in the list, while the form shows the sum of
                // all three.
                tmpLI.SubItems[7].Text = aktBuchung.SteuerBetrag[0].ToString("n2");
                tmpLI.SubItems[8].Text = aktBuchung.BuchungText;
                tmpLI.SubItems[9].Text = aktBuchung.AktStSchl.ID.ToString();
                tmpLI.SubItems[10].Text = aktSitzung.Nummer.ToString();
                tmpLI.SubItems[11].Text = aktBuchung.Belegnummer2;
            }
        }

        private void UpdateListView()
        {
            // This does the same as UpdateListViewNeu, but it finds the row by the booking's
            // existing ID and does not change its tag.
            ListViewItem tmpLI = ucSuchPanel.BuchungListView.FindByTag(aktBuchung.ID);
            if (tmpLI != null)
            {
                while (tmpLI.SubItems.Count < ucSuchPanel.BuchungListView.Columns.Count)
                {
                    tmpLI.SubItems.Add("");
                }
                tmpLI.SubItems[0].Text = aktBuchung.Nummer.ToString();
                tmpLI.SubItems[1].Text = Sprachtools.Translate("{0} / {1}", aktBuchung.AktPeriode.Monat, aktBuchung.AktPeriode.Jahr);
                tmpLI.SubItems[2].Text = aktBuchung.Belegdatum.ToShortDateString();
                tmpLI.SubItems[3].Text = aktBuchung.Belegnummer1;
                tmpLI.SubItems[4].Text = aktBuchung.KontoSoll.KontoArt + aktBuchung.KontoSoll.KontoNr.ToString();
                tmpLI.SubItems[5].Text = aktBuchung.KontoHaben.KontoArt + aktBuchung.KontoHaben.KontoNr.ToString();
                tmpLI.SubItems[6].Text = aktBuchung.Betrag.ToString("n2");
                tmpLI.SubItems[7].Text = aktBuchung.SteuerBetrag[0].ToString("n2");
                tmpLI.SubItems[8].Text = aktBuchung.BuchungText;
                tmpLI.SubItems[9].Text = aktBuchung.AktStSchl.ID.ToString();
                tmpLI.SubItems[10].Text = aktSitzung.Nummer.ToString();
                tmpLI.SubItems[11].Text = aktBuchung.Belegnummer2;
            }
        }

        private Währung InitWährung(bool visible, int währungID)
        {
            Währung wThis;

            // An invalid ID falls back to the client's own currency, so a currency is always
            // returned.
            if (DatensatzToolkit.IsValidID(währungID))
            {
                wThis = Währung.GetByID(währungID);
            }
            else
            {
                wThis = User.Current.Mandant.Währung;
            }

            // The selected tab decides whether the standard or the OP currency controls receive
            // the currency and its rate.
            if (tcFormular.SelectedTab == tabStandard)
            {
                cobWährung.Visible = visible;
                tbKurs.Visible = visible;
                laWährung.Visible = visible;
                cobWährung.SetSelectedValueDBKey(wThis.ID);
                // The exchange rate field is filled with the currency's stored rate.
                tbKurs.Value = wThis.Kurs;
                laWährungBez1.Text = wThis.WKZ;
            }
            else
            {
                cobWährungOP.Visible = visible;
                tbKursOP.Visible = visible;
                laWährungOP.Visible = visible;
                cobWährungOP.SetSelectedValueDBKey(wThis.ID);
                tbKursOP.Value = wThis.Kurs;
                laWährungBez2.Text = wThis.WKZ;
            }
            return wThis;
        }

        protected override void Neu()
        {
            try
            {
                // Nothing happens if the button is disabled or if the user cancels the save
                // prompt. A modified new booking is discarded without a prompt.
                if (buNeu.Enabled && Speicherabfrage())
                {
                    // The OP-related state is reset before the new booking is created, so nothing
                    // from the previous booking is carried over.
                    opBuchungDialogResult = RestbetragDialogResult.none;
                    KeinOPAusgewählt();
                    NeuBuchung();

                    buSpeichern.Text = Sprachtools.Translate("Buchen-F2");
                    errorProvider1.Dispose();
                    errorProvider1.SetError(tcFormular, "");
                    // The new booking starts in the client's currency, with the currency controls
                    // hidden.
                    InitWährung(false, user.Mandant.WährungID);

                    // Image index 1 means the OP panel is expanded; calling its click handler
                    // collapses it.
                    if (buErweiternOP.ImageIndex == 1)
                    {
                        buErweiternOP_Click(null, null);
                    }
                    // Which mask is prepared depends on the tab that is open when Neu is called.
                    if (tcFormular.SelectedTab == tabStandard)
                    {
                        NeueMaskeStandard();
                    }
                    else
                    {
                        NeueMaskeOP();
                    }
                    // Buttons are updated after the mask has been prepared. Splitting and value
                    // date stay disabled afterwards, whatever UpdateButtons decided.
                    UpdateButtons();
                    buAufteilen.Enabled = false;
                    buValuta.Enabled = false;
                    kSTBuchenDialogAufgerufen = false;
                    // New bookings default to being included in the DATEV export.
                    cbDatevexport.Checked = true;
                }
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
        }

        private void NeuBuchung()
        {
            if (aktBuchung != null)
            {
                // The previous booking leaves edit mode before the reference is replaced.
                aktBuchung.LeaveEditmode();
            }
            aktBuchung = new Standardbuchung(user);
            // statBuchung is given the same object as aktBuchung.
            statBuchung = aktBuchung;
            // Without any open session the user is warned, but the booking is still created.
            if (Sitzung.AlleOffenenSitzungenIDs(user).Count == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es muss zuerst eine neue Sitzung generiert werden!"));
            }

            // The inserting flag is set only while the list row is added, so list events caused by
            // the insertion can be told apart.
            inserting = true;
            ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
            inserting = false;
        }

        private void NeueMaskeStandard()
        {
            try
            {
                FelderMarkieren(tcFormular, false);              
                tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());                
                LeereMaskeLaden(tabOP);
                tabStandard.Focus();

                // An existing document date is kept; only an empty one gets the current database
                // date.
                if (tbBelegdatum.ZephirValue == null)
                {
                    tbBelegdatum.Value = dbConn.GetDateTime();
                }
                cobWährung.Visible = false;
                tbKurs.Visible = false;
                laWährung.Visible = false;

                // && binds tighter than ||, so this branch runs when the mask setting is
                // Nur_Absenderkonto, or when the form is not in edit mode.
                if (fibuParameter != null && fibuParameter.Maske == Maske.Nur_Absenderkonto || !editiermodus)
                {
                    LeereMaskeLaden(gbBuchung);
                    LeereMaskeLaden(gbKontoHaben);
                    LeereMaskeLaden(gbKontoSoll);
                    ucKontoHaben.Konto = null;
                    ucKontoSoll.Konto = null;

                    // The full reset binds the current session, the current user and today's date,
                    // and sets both document numbers to 0.
                    ucSitzung1.Sitzung = aktSitzung;                    
                    tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());                    
                    tbBelegdatum.Value = dbConn.GetDateTime();
                    tbBelegNr1.Text = "0";
                    tbBeleg1.Text = "0";
                    ucSitzung1.setFocus();
                }
                else
                {
                    // Otherwise the previous debit and credit accounts are kept, but as new
                    // objects created for the same ID and type. Only amounts and the second
                    // document number are cleared.
                    ucKontoSoll.Konto = ucKontoSoll.Konto != null ? KontoFactory.CreateKonto(ucKontoSoll.Konto.ID, ucKontoSoll.Konto.KontoArt) : null;
                    ucKontoHaben.Konto = ucKontoHaben.Konto != null ? KontoFactory.CreateKonto(ucKontoHaben.Konto.ID, ucKontoHaben.Konto.KontoArt) : null;
                    tbBetrag.Text = "";
                    tbSteuer.Text = "";
                    tbBeleg2.Text = "";
                    // Focus goes to the document date when a session exists, and to the session
                    // picker otherwise.
                    if (aktSitzung != null)
                    {
                        tbBelegdatum.Focus();
                    }
                    else
                    {
                        ucSitzung1.setFocus();
                    }
                }
                // fibuParameter is read here with the same null check used above.
                if (fibuParameter != null && fibuParameter.Maske == Maske.Nur_Buchungstext && editiermodus)
                {
                    // In text-only mask mode, the posting text is also cleared for each new
                    // booking.
                    cobBuchText.Text = "";// Initiale Buchungsbez glöscht
                    if (aktSitzung != null)
                    {
                        tbBelegdatum.Focus();
                    }
                    else
                    {
                        ucSitzung1.setFocus();
                    }
                }
                // Edit mode is switched on last, so its locks and the DATEV key list apply to the
                // fields that were just reset.
                Editiermodus(true); // mit spezialeinstellungen
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
        }        
    }
}
