/*
 * Part of the standard-booking form. It turns a Standardbuchung into a row of the booking list
 * view and fills the form's tabs from the current booking `aktBuchung`: the booking fields, the
 * open-items (OP) section, and the balance panels of the debit, credit, personal and ledger
 * accounts. `Neu` clears the masks, creates a fresh booking through `NeuBuchung` and inserts its
 * list row. `Löschen` deletes the booking and re-reads the numbers of the remaining rows. The
 * loaders set `isLoading` while they write to controls, and `MaskenLaden(OffenePosten)` gathers
 * the selected open items into `aktBuchung.OPs`/`OPListe` and the shared `skonto`/`opBetrag`
 * totals before `RestbetragAusrechnen` runs.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using OffenePosten = BuchungModul.OffenePosten;
using Stammdaten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WährungsModul;
using ReWeModul.Sitzung;

namespace ReWeModul.Buchung.GUI
{
    public partial class StandardbuchungFormular : ZephirBaseForm2
    {

        #region Methoden
        /// <summary>
        /// Creates a row when `lvi` is null, otherwise overwrites the given one, and returns it.
        /// `Tag` holds the booking ID; `Löschen` later uses it to re-read each row's number from
        /// the database.
        /// </summary>
        private ListViewItem ListViewItemAktualisieren(ListViewItem lvi, Standardbuchung Buchung)
        {
            if (lvi == null)
            {
                lvi = new ListViewItem(new String[ucSuchPanel.BuchungListView.Columns.Count]);
            }
            lvi.Tag = Buchung.ID;

            // Pads the sub-items up to the column count, so that indexing by a column's `Index`
            // below stays in range even for an item passed in with fewer sub-items than columns.
            while (lvi.SubItems.Count < ucSuchPanel.BuchungListView.Columns.Count)
            {
                lvi.SubItems.Add("");
            }

            lvi.SubItems[ucSuchPanel.chNr.Index].Text = Buchung.Nummer.ToString();
            // Shows month and year of the booking period separated by a slash, passed through the
            // translation formatter.
            lvi.SubItems[ucSuchPanel.chMonJahr.Index].Text = Sprachtools.Translate("{0}/{1}", Buchung.AktPeriode.Monat, Buchung.AktPeriode.Jahr);
            lvi.SubItems[ucSuchPanel.chDatum.Index].Text = Buchung.Belegdatum.ToShortDateString();
            lvi.SubItems[ucSuchPanel.chBelegNr.Index].Text = Buchung.Belegnummer1;
            // The account cells show the account kind's string form directly followed by the
            // account number, with no separator.
            lvi.SubItems[ucSuchPanel.chKtoSoll.Index].Text = Buchung.KontoSoll.KontoArt + Buchung.KontoSoll.KontoNr.ToString();
            lvi.SubItems[ucSuchPanel.chKtoHaben.Index].Text = Buchung.KontoHaben.KontoArt + Buchung.KontoHaben.KontoNr.ToString();
            // "n2" formats with two decimals and group separators in the current culture, e.g.
            // 1234.5 becomes "1,234.50" under en-US.
            lvi.SubItems[ucSuchPanel.chBetrag.Index].Text = Buchung.Betrag.ToString("n2");
            // The list shows only the first of the tax amounts, while the booking mask (see
            // `MaskenLaden`) shows the sum of the first three.
            lvi.SubItems[ucSuchPanel.chSteuer.Index].Text = ((Standardbuchung)Buchung).SteuerBetrag[0].ToString("n2");
            lvi.SubItems[ucSuchPanel.chBuchText.Index].Text = Buchung.BuchungText;
            lvi.SubItems[ucSuchPanel.chFakturaHinweis.Index].Text = String.IsNullOrEmpty(Buchung.Fakturahinweis) ? "" : Buchung.Fakturahinweis;
            lvi.SubItems[ucSuchPanel.chStSchl.Index].Text = Buchung.AktStSchl.StSchlNr.ToString();
            // The session column takes its number from the form's `aktSitzung`, not from the
            // booking itself.
            lvi.SubItems[ucSuchPanel.chSitzung.Index].Text = aktSitzung.Nummer.ToString();
            lvi.SubItems[ucSuchPanel.chBelegNr2.Index].Text = Buchung.Belegnummer2;
            lvi.SubItems[ucSuchPanel.chQStGewinnbetrag.Index].Text = Buchung.QStGewinnBetrag.ToString("n2");
            lvi.SubItems[ucSuchPanel.chQStMwStbetrag.Index].Text = Buchung.QStMwStBetrag.ToString("n2");
            lvi.SubItems[ucSuchPanel.chQStGwStbetrag.Index].Text = Buchung.QStGwStBetrag.ToString("n2");
            lvi.SubItems[ucSuchPanel.chQStGesamtbetrag.Index].Text = Buchung.QStGesamtBetrag.ToString("n2");

            // A customer account on either side takes precedence and shows the sales collective
            // account. Only if neither side is a customer is a supplier side checked for the
            // purchase one. For any other kinds, or a null collective account, the cell keeps
            // whatever text it already had.
            if (Buchung.KontoSoll.KontoArt.ID == FiBuModul.Base.KontoArt.Kunde.ID || Buchung.KontoHaben.KontoArt.ID == FiBuModul.Base.KontoArt.Kunde.ID)
            {
                if (Buchung.SammelkontoVK != null)
                {
                    lvi.SubItems[ucSuchPanel.chSammelkonto.Index].Text = Buchung.SammelkontoVK.KontoNr.ToString();
                }
            }
            else if (Buchung.KontoSoll.KontoArt.ID == FiBuModul.Base.KontoArt.Lieferant.ID || Buchung.KontoHaben.KontoArt.ID == FiBuModul.Base.KontoArt.Lieferant.ID)
            {
                if (Buchung.SammelkontoEK != null)
                {
                    lvi.SubItems[ucSuchPanel.chSammelkonto.Index].Text = Buchung.SammelkontoEK.KontoNr.ToString();
                }
            }
            return lvi;
        }

        /// <summary>
        /// Rebuilds the toolstrip in a fixed order and puts the form into its idle state, in which
        /// `tsNeu` and `tsBeenden` are the items this method enables. `tsHilfe` keeps its current
        /// state, and `tsSitzungEnde` is disabled although it is not among the added items.
        /// </summary>
        private void LoadDefaultButtons()
        {
            toolStripBase.Items.Clear();
            toolStripBase.Items.AddRange(new ToolStripItem[] { tsNeu, tsBearbeiten, tsSpeichern, tsVerwerfen, tsLöschen, tsOhneOP, tsSkonto, tsAufteilen, tsValuta, tsHilfe, tsBeenden });
            tsNeu.Enabled = true;
            tsBearbeiten.Enabled = false;
            tsBeenden.Enabled = true;
            tsOhneOP.Enabled = false;
            tsSkonto.Enabled = false;
            tsVerwerfen.Enabled = false;
            buStBuchen.Enabled = false;
            buQstGwStmanuell.Enabled = false;
            buKurs.Enabled = false;
            buKursOP.Enabled = false;
            buOPBuchen.Enabled = false;
            tsSitzungEnde.Enabled = false;
            tsSpeichern.Enabled = false;
            tsAufteilen.Enabled = false;
            tsValuta.Enabled = false;
            tsLöschen.Enabled = false;
        }

        /// <summary>
        /// Checking `tsLöschen.Enabled` makes every caller of this override obey the button state,
        /// not only a click; without a current booking there is nothing to delete.
        /// </summary>
        protected override void Löschen()
        {
            if (!tsLöschen.Enabled || aktBuchung == null)
            {
                return;
            }
            try
            {
                // A booking with stack flag `Aktualisieren` is refused. The exception goes to the
                // catch block below and is reported through `ZephirEvents.Notification`.
                if (aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.Aktualisieren)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Buchung kann nicht gelöscht werden,\rda die Sitzung ist geschlossen ist."));
                }

                // The default button is No (`Button2`), so pressing Enter does not delete.
                DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Diese Buchung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                
                // Die selektierte Buchung wurde mit einem Kassenbeleg verknüpft, der wiederrum 
                // auf mehrere Buchungen verweist.
                if (dr == DialogResult.Yes && aktBuchung.KassenbelegID > 0 && Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM buchung WHERE KassenbelegID=" + aktBuchung.KassenbelegID.ToString())) > 1)
                {
                    dr = MessageBox.Show(this, Sprachtools.Translate("Es existieren zu dem entprechendem Kassenbeleg mehrere Buchungen. Sollen diese Buchungen wirklich gelöscht werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                }

                // `dr` is Yes only if the first prompt was confirmed and, when the cash voucher is
                // shared by several bookings, the second prompt was confirmed too.
                if (dr == DialogResult.Yes)
                {
                    // `Delete` may remove more than the selected booking; `GelöschteBuchungenIDs`
                    // then holds every removed ID, which the loop below takes out of the list.
                    aktBuchung.Delete();

                    // Bei DialogResult.Yes lauter zu löschende Buchungen.
                    if (aktBuchung.Deleted)
                    {
                        List<Int32> liste = aktBuchung.GelöschteBuchungenIDs;
                        // Every removal except the last passes `false`; only the final call uses
                        // the default overload, so whatever that default does happens once, after
                        // all rows are gone.
                        for (Int32 i = 0; i < liste.Count; i++)
                        {
                            if (i == liste.Count - 1)
                            {
                                ucSuchPanel.BuchungListView.DeleteItem(liste[i]);
                            }
                            else
                            {
                                ucSuchPanel.BuchungListView.DeleteItem(liste[i], false);
                            }
                        }

                        // In der Liste die überlebenden-----------------------------------------
                        foreach (ListViewItem lvi in ucSuchPanel.BuchungListView.Items)
                        {
                            // Each remaining row's number is re-read from the database by the
                            // booking ID in its `Tag`, because the displayed numbers may no longer
                            // match after the deletion.
                            lvi.SubItems[0].Text = user.Datenbankverbindung.gettext("SELECT Nummer FROM buchung WHERE BuchungID=" + lvi.Tag?.ToString());
                        }
                        //-----------------------------------------------------------------------

                        // Wenn der Knoten entfernt wird, gibt es keine Selektierten mehr.
                        if (ucSuchPanel.BuchungListView.SelectedIndices.Count == 0)
                        {
                            // Clears the whole tab control, including the open-items tab.
                            LeereMaskeLaden(tcFormular, true, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Both the refusal above and failures from the dialog, the database or `Delete`
                // end up here as a notification.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Fills every tab from `aktBuchung`, or clears them when there is none. `isLoading` is
        /// reset on both the success and the exception path.
        /// </summary>
        protected override void MaskenLaden()
        {
            isLoading = true;
            try
            {
                errorProvider1.SetError(tcFormular, "");
                if (aktBuchung != null)
                {
                    // Buchung vorhanden
                    ucSitzung1.SitzungID = aktBuchung.SitzungID;
                    ucKontoSoll.Konto = aktBuchung.KontoSoll;
                    ucKontoHaben.Konto = aktBuchung.KontoHaben;

                    // The collective-account fields are filled right after both account pickers,
                    // before the remaining booking fields.
                    SammelkontoMaskenLaden();


                    cbPeriodischbuchen.Checked = aktBuchung.PeriodischVerbuchen;
                    cbDatevexport.Checked = aktBuchung.DatevAktiv;
                    cobBuchText.Text = aktBuchung.BuchungText.ToString();
                    // `WertAnzeigen` turns the stored value into the displayed one before it
                    // reaches the amount box.
                    tbBetrag.Value = aktBuchung.WertAnzeigen(aktBuchung.Betrag);
                    // The tax box shows the sum of the three tax slots, e.g. 19.00 + 0.00 + 0.00
                    // gives 19.00.
                    tbSteuer.Value = aktBuchung.WertAnzeigen(aktBuchung.SteuerBetrag[0] + aktBuchung.SteuerBetrag[1] + aktBuchung.SteuerBetrag[2]);
                    tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
                    tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();

                    tbBelegdatum.ZephirValue = aktBuchung.Belegdatum;
                    ucStSchl1.StSchlID = aktBuchung.AktStSchl.ID;

                    cobDatevSchlüssel.SetSelectedValueDBKey(aktBuchung.DatevSchl);
                    tbBearbeiter.Text = aktBuchung.BearbeiterName;
                    // The exchange-rate controls are shown only for foreign-currency bookings. The
                    // button text joins the client's currency short name and the booking's with a
                    // dash.
                    buKurs.Visible = aktBuchung.IsFremdwährung;
                    buKurs.Protected = true;
                    buKurs.Tag = aktBuchung.Währung;
                    buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + aktBuchung.Währung.Kurzbez;
                    laWährung.Tag = true;
                    laWährung.Visible = aktBuchung.IsFremdwährung;
                    laWährungBez1.Text = aktBuchung.Währung.WKZ;
                    tbKurs.Visible = aktBuchung.IsFremdwährung;
                    tbKurs.Value = aktBuchung.Kurs;
                    tbKurs.Tag = aktBuchung.Kurs;
                    // The OP exchange-rate controls stay hidden here, but `buKursOP.Tag` still
                    // gets the booking currency, because `MaskenLaden(OffenePosten)` compares OP
                    // currencies against that tag.
                    buKursOP.Visible = false;
                    buKursOP.Protected = true;
                    buKursOP.Tag = aktBuchung.Währung;
                    buKursOP.Text = user.Mandant.Währung.Kurzbez + "-" + aktBuchung.Währung.Kurzbez;
                    laWährungOP.Tag = true;
                    laWährungOP.Visible = false;
                    laWährungBez2.Text = aktBuchung.Währung.WKZ;
                    tbKursOP.Visible = false;
                    tbKursOP.Value = aktBuchung.Kurs;
                    tbKursOP.Tag = aktBuchung.Kurs;

                    // Both account loaders set `isLoading` to false when they finish, so later
                    // steps in this method run with the flag cleared.
                    MaskeLadenKontoHaben();
                    MaskeLadenKontoSoll();
                    // `währungenladen` is true only for the duration of the OP-tab clearing call
                    // and is reset right after it.
                    währungenladen = aktBuchung.IsFremdwährung;
                    LeereMaskeLaden(tabOP, false, true);
                    währungenladen = false;
                    ucSitzung2.SitzungID = aktBuchung.SitzungID;

                    // The withholding-tax controls are loaded only when the accounting parameters
                    // allow withholding tax.
                    if (fibuParameter.Quellensteuermöglich)
                    {
                        ucQuellensteuer.QuellenSteuerMaskenladen(aktBuchung as Standardbuchung, aktBuchung.KontoSoll, aktBuchung.KontoHaben);
                        ucQStGewinn.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselGewinn;
                        ucQStMwSt.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselMwSt;
                        ucQStGwSt.QuellenSteuerschlüssel = aktBuchung.QStSchlüsselGwSt;
                    }
                }
                else
                {
                    // Wenn noch keine Buchung gespeichert oder selektiert ist, die Masken leeren.
                    LeereMaskeLaden(tcFormular, true, true);
                }
                // Runs for both branches, after the masks have been filled or cleared.
                AufteilenPrüfen();
                isLoading = false;
            }
            catch (Exception ex)
            {
                // On failure the notification is shown and `isLoading` is cleared, so the form
                // does not stay in loading mode.
                ZephirEvents.Notification(ex);
                isLoading = false;
            }
        }

        /// <summary>
        /// Requires a non-null `aktBuchung` and a `Währung` in `buKursOP.Tag`. Each call first
        /// empties the booking's OP lists and both totals, so they always reflect the current
        /// selection only.
        /// </summary>
        private void MaskenLaden(OffenePosten AktOP)
        {
            skonto = 0;
            opBetrag = 0;
            // Payment type index 0 gives "Zahlung ", any other index "Gutschrift "; the text
            // already ends in a space.
            String BuText = cobZahlungsart.SelectedIndex == 0 ? Sprachtools.Translate("Zahlung ") : Sprachtools.Translate("Gutschrift ");
            aktBuchung.OPs.Clear();
            aktBuchung.OPListe.Clear();

            //beim initialisieren wird auch das selectedItemschanged gerufen, deshalb hier den indexcheck (selectedcount>1), sonst wird die maske immer auf1 leer geladen
            if (opSuchPanel.OPListView.SelectedItems.Count == 1)
            {
                // With exactly one selected row, the passed `AktOP` is the only OP linked to the
                // booking.
                aktBuchung.OPs.Add(AktOP.ID);
                aktBuchung.OPListe.Add(AktOP);
                tbBeleg1.Text = AktOP.BelegNr1;
                tbBeleg2.Text = AktOP.BelegNr2;
                // With BuText "Zahlung ", account 10001, an invoice, document number 4711 and
                // payment 119 (taking the format untranslated), this gives "Zahlung
                // 10001/RNr.4711/ZB 119.00", with two spaces because BuText already ends in one.
                cobBuText.Text = Sprachtools.Translate("{0} {1}/{2}Nr.{3}/ZB {4:N2}",
                    BuText,
                    AktOP.KontoNr,
                    AktOP.OffenerPostenTyp == OPTyp.Gutschrift ? Sprachtools.TranslateDom(Domain.Fibu, "G") : Sprachtools.TranslateDom(Domain.Fibu, "R"),
                    AktOP.BelegnummerFürVerwendungszweck, tbZahlungsbetrag.Value);
                dateFällig.ZephirValue = AktOP.DatumOhneSkonto;



                // Da die Buchung nicht immer in der OP-Währung erstellt wird,
                // prüfen wir, ob die OP-Werte umgerechnet werden müssen.
                if (((Währung)buKursOP.Tag).ID == (AktOP.Währung ?? AktOP.AktBuchung.Währung).ID)
                {
                    // Same currency: the remaining amount and the discount are used as displayed
                    // values. An OP without its own currency falls back to the currency of its
                    // booking.
                    opBetrag = AktOP.WertAnzeigen(AktOP.Restbetrag);
                    skonto = AktOP.WertAnzeigen(AktOP.SkontoAbzug);
                }
                else
                {
                    // Auf 2 Nachkommmastellen runden.
                    opBetrag = FMath.Round(AktOP.WertAnzeigen(AktOP.Restbetrag) * aktBuchung.Kurs);
                    // Example: a remaining amount of 100.00 at rate 1.085 gives 108.50, and a
                    // discount of 2.00 gives 2.17.
                    skonto = FMath.Round(AktOP.WertAnzeigen(AktOP.SkontoAbzug) * aktBuchung.Kurs);
                }

                tbSkonto.Value = skonto;
                // The currency controls follow the OP's booking, not the currency of the new
                // payment booking.
                InitWährung(AktOP.AktBuchung.IsFremdwährung, AktOP.AktBuchung.Währung.ID);
            }
            else
            {
                // mehrere OPs selektiert.
                LeereMaskeLaden(gbOPInfo, false, true);
                // For several OPs the text starts with the account number of `AktOP`; each
                // selected OP then appends its own document reference.
                cobBuText.Text = BuText + AktOP.KontoNr;
                foreach (ListViewItem lvi in opSuchPanel.OPListView.SelectedItems)
                {
                    // Every selected row's `Tag` is an OP ID, and each OP is reloaded from it.
                    // `AktOP` itself is linked only if its row is among the selected ones.
                    tmpOP = new OffenePosten(user, (Int32)lvi.Tag);
                    aktBuchung.OPs.Add(tmpOP.ID);
                    aktBuchung.OPListe.Add(tmpOP);

                    decimal opb;
                    decimal skontob;
                    // Da die Buchung nicht immer in der OP-Währung erstellt wird,
                    // prüfen wir, ob die OP-Werte umgerechnet werden müssen.
                    if (((Währung)buKursOP.Tag).ID == (tmpOP.Währung ?? tmpOP.AktBuchung.Währung).ID)
                    {
                        opb = tmpOP.WertAnzeigen(tmpOP.Restbetrag);
                        skontob = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug);
                    }
                    else
                    {
                        // Auf 2 Nachkommmastellen runden.
                        opb = FMath.Round(tmpOP.WertAnzeigen(tmpOP.Restbetrag) * aktBuchung.Kurs);
                        skontob = FMath.Round(tmpOP.WertAnzeigen(tmpOP.SkontoAbzug) * aktBuchung.Kurs);
                    }

                    // `opBetrag` adds up the remaining amounts of all selected OPs, converted
                    // where the currencies differ.
                    opBetrag += opb;

                    // The discount sign depends on the account kind, so that credit notes net
                    // against invoices. Customer example: an invoice with remainder 100 and
                    // discount 2 contributes -2, a credit note with remainder -50 and discount 1
                    // contributes +1, and after `Math.Abs` the result is 1.
                    if (tmpOP.KontoArt == KontoArt.Lieferant)
                    {
                        skonto = tmpOP.Restbetrag < 0 ? skonto - skontob : skonto + skontob;
                    }
                    else
                    {
                        skonto = tmpOP.Restbetrag > 0 ? skonto - skontob : skonto + skontob;
                    }
                    // An OP without a usable document number contributes nothing to the booking
                    // text.
                    if (!String.IsNullOrEmpty(tmpOP.BelegnummerFürVerwendungszweck))
                    {
                        cobBuText.Text = Sprachtools.Translate("{0}/{1}Nr.{2}",
                            cobBuText.Text,
                            tmpOP.OffenerPostenTyp == OPTyp.Gutschrift ? Sprachtools.TranslateDom(Domain.Fibu, "G") : Sprachtools.TranslateDom(Domain.Fibu, "R"),
                            tmpOP.BelegnummerFürVerwendungszweck);
                    }
                }

                // Only the magnitude of the netted discount is shown.
                skonto = Math.Abs(skonto);

                // With several OPs there is no single document, so both document-number fields are
                // emptied.
                tbBeleg1.Text = "";
                tbBeleg2.Text = "";
                // The payment amount is appended once, after all OP references.
                cobBuText.Text = Sprachtools.Translate("{0}/ZB {1:N2}", cobBuText.Text, tbZahlungsbetrag.Value);
                tbSkonto.Value = skonto;
            }
            // The remaining amount is recomputed after both branches, using the fresh `opBetrag`
            // and `skonto`.
            RestbetragAusrechnen();
        }

        /// <summary>
        /// Does nothing when there is no credit account. Otherwise it fills that account's
        /// prior-year and current-year figures and resets the credit picker's error.
        /// </summary>
        private void MaskeLadenKontoHaben()
        {
            if (aktBuchung.KontoHaben != null)
            {
                isLoading = true;
                errorProvider1.SetError(ucKontoHaben,"");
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

        /// <summary>
        /// Same as the credit loader but for the debit account, except that `isLoading` is toggled
        /// even when the account is null.
        /// </summary>
        private void MaskeLadenKontoSoll()
        {
            isLoading = true;
            if (aktBuchung.KontoSoll != null)
            {
                errorProvider1.SetError(ucKontoSoll, "");
                tbAnzeigeKontoSoll.Text = aktBuchung.KontoSoll.KontoNr.ToString();
                tbKontoSollBezeichnung.Text = aktBuchung.KontoSoll.Bezeichnung.ToString();
                tbSoKontoArt.Text = aktBuchung.KontoSoll.KontoArt.ToString();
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

        /// <summary>
        /// Reads from the personal-account picker's current account, not from `aktBuchung`.
        /// </summary>
        private void MaskeLadenPersKonto()
        {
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
            isLoading = false;
        }

        /// <summary>
        /// Reads from the ledger-account picker's current account, not from `aktBuchung`.
        /// </summary>
        private void MaskeLadenSachKonto()
        {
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

        /// <summary>
        /// Nothing happens unless `tsNeu` is enabled and `Speicherabfrage` returns true.
        /// </summary>
        protected override void Neu()
        {
            try
            {
                if (!(tsNeu.Enabled && Speicherabfrage()))
                {
                    return;
                }
                // In demo mode, when `CheckDemoConstraints` returns true, no booking is created:
                // edit mode is left and focus goes to the search field.
                if (WindowsControlLibrary.Benutzerverwaltung.User.Current.Demo && Standardbuchung.CheckDemoConstraints())
                {
                    Editiermodus(false);
                    ucSuchPanel.SuchfeldFokussieren();
                    return;
                }

                // Both account groups are cleared before the new booking exists.
                LeereMaskeLaden(gbKontoHaben, true, true);
                LeereMaskeLaden(gbKontoSoll, true, true);
                opBuchungDialogResult = 0;
                KeinOPAusgewählt();
                // Creates `aktBuchung`, which later steps here dereference, e.g. the
                // withholding-tax loader below.
                NeuBuchung(); // Nicht löschen
                tsSpeichern.Text = Sprachtools.Translate("Buchen");
                errorProvider1.Clear();
                errorProvider1.SetError(tcFormular, "");
                // A new booking starts in the client's own currency, not as a foreign-currency
                // booking.
                InitWährung(false, user.Mandant.WährungID);
                // When the OP expand button shows image index 1, its click handler is called
                // directly with null sender and arguments.
                if (buErweiternOP.ImageIndex == 1) {
                    buErweiternOP_Click(null, null);
                }
                
                // The standard and withholding-tax tabs both get the standard mask; any other tab
                // gets the OP mask.
                bool isTabStandardOrTabQuellensteuer = tcFormular.SelectedTab == tabStandard || tcFormular.SelectedTab == tabQuellensteuer;

                if (isTabStandardOrTabQuellensteuer) {
                    NeueMaskeStandard();
                }
                else {
                    NeueMaskeOP();
                }

                // The exchange-rate controls are editable only when they are visible.
                buKurs.Protected = !buKurs.Visible;
                tbKurs.Protected = !tbKurs.Visible;
                buKursOP.Protected = !buKursOP.Visible;
                tbKursOP.Protected = !tbKursOP.Visible;

                UpdateButtons();

                // These two buttons are disabled after `UpdateButtons`, whatever that method set
                // for them.
                tsAufteilen.Enabled = false;
                tsValuta.Enabled = false;

                kSTBuchenDialogAufgerufen = false;
                // New bookings start with DATEV export checked.
                cbDatevexport.Checked = true;

                if (fibuParameter.Quellensteuermöglich) {
                    // Loads the withholding-tax controls for the new booking with `false` as the
                    // fourth argument, then makes the tab read-only.
                    ucQuellensteuer.QuellenSteuerMaskenladen(aktBuchung as Standardbuchung, aktBuchung.KontoSoll, aktBuchung.KontoHaben, false);
                    SetEditable(tabQuellensteuer, false);
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// The previous booking first leaves edit mode. The new booking becomes both `aktBuchung`
        /// and `statBuchung`.
        /// </summary>
        private void NeuBuchung()
        {
            if (aktBuchung != null)
            {
                aktBuchung.LeaveEditmode();
            }
            aktBuchung = new Standardbuchung(user);
            statBuchung = aktBuchung;

            // Without any open session, the user only gets a notification; the booking is still
            // created and inserted.
            if (ReWeModul.Sitzung.Sitzung.AlleOffenenSitzungenIDs(user).Count == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es muss zuerst eine neue Sitzung generiert werden!"));
            }

            // `inserting` is true only while the new row is inserted, so code reacting to that
            // insertion can tell it apart from other list changes.
            inserting = true;
            ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
            inserting = false;

        }
        #endregion Methoden
    }
}
