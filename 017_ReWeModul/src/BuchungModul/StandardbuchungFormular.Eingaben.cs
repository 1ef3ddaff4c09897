/*
 * Event handlers for a booking entry form with two tabs. The standard tab takes a debit and a
 * credit account, a tax key and a session. The payment tab takes a personal account, a money
 * account, an open item or proforma document and a payment amount. Each handler copies a picker's
 * value into the current booking aktBuchung, then updates currency, tax key pickers, the DATEV key
 * list and buttons from it. Most handlers do nothing while isLoading is set. Toolbar buttons and
 * function keys lead to the same actions.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using BelegeModul;
using DatabaseLibrary.Base;

#pragma warning disable 1591 // CS1591: Fehlende XML-Kommentare

#pragma warning disable 108 // CS0108: Die Methode hides a vererbte Methode ...

using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using ReWeModul.Sitzung;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Kostenstelle;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace BuchungModul
{
  public partial class StandardbuchungFormular : ZephirBaseForm
  {
    /// <summary>
    /// Handles a newly chosen credit account. A carry-forward account is refused outside
    /// carry-forward mode. For a new booking with both sides set, it picks the currency, the
    /// discount flag and the tax key state. It then reloads the DATEV key list for new and existing
    /// bookings alike.
    /// </summary>
    private void KontoHabenAusgewählt(object sender, EventArgs e)
    {
      try
      {
        // isLoading keeps the form's own filling of the pickers from rewriting the booking.
        if (aktBuchung != null && !isLoading)
        {
          // After the picker is cleared the method returns, so the booking keeps its previous
          // KontoHaben.
          if (herkunftBuchung != Herkunft.SALDENVORTRAG && ucKontoHaben.Konto != null 
              && ucKontoHaben.Konto.Saldenvortragkonto)
          {
            ZephirEvents.Notification(
              Sprachtools.Translate("Sie befinden sich nicht im Programmpunkt 'Vortragsbuchung'!\n "
                 + "Bitte wählen Sie kein Vortragskonto aus"));
            ucKontoHaben.Konto = null;
            ucKontoHaben.Focus();
            return;
          };
          aktBuchung.KontoHaben = ucKontoHaben.Konto;
          MaskeLadenKontoHaben();
          if (aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
          {
            if (aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
            {
              // A WährungID of 0 counts as no own currency. The credit account's foreign currency
              // wins over the debit account's. Example: credit 0 and debit different from the
              // client's currency gives InitWährung(true, debit currency); if both are 0, the
              // client currency is used with false.
              if (aktBuchung.KontoHaben.WährungID != 0 && aktBuchung.KontoHaben.WährungID != user.Mandant.WährungID)
              {
                InitWährung(true, aktBuchung.KontoHaben.WährungID);
              }
              else
              {
                if (aktBuchung.KontoSoll.WährungID != 0 && aktBuchung.KontoSoll.WährungID != user.Mandant.WährungID)
                {
                  InitWährung(true, aktBuchung.KontoSoll.WährungID);
                }
                else
                {
                  InitWährung(false, user.Mandant.WährungID);
                }
              }
            }
            Zahlungsbedingung zahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
            if (zahlungsbedingung != null)
            {
               // Discount is switched on if either discount rate is above 0. Without payment terms
               // the flag keeps its earlier value.
               aktBuchung.SkontoEin = zahlungsbedingung.SkontoSatz > 0 || zahlungsbedingung.SkontoSatz2 > 0;
            }
            // Runs before tmpSteuerschlüsselArt and tmpSteuerschlüssel are copied into ucStSchl1
            // below.
            aktBuchung.SteuerschlüsselPrüfen();
            // Without SollBesteuerung the tax key is forced to the null key with ID 0 and locked,
            // and the DATEV combo follows that key's DATEV ID.
            if (!fibuParameter.SollBesteuerung)
            {
              ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
              ucStSchl1.StSchlID = 0;
              cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
              ucStSchl1.Protected = true;
            }
            else
            {
              if (herkunftBuchung == Herkunft.SALDENVORTRAG)
              {
                ucStSchl1.Schlüsselart = SchlüsselArt.NullSchlüssel;
                ucStSchl1.StSchlID = 0;
                cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
              }
              else
              {
                ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
                ucStSchl1.StSchlID = aktBuchung.tmpSteuerschlüssel;
                // If either account is an automatic account, the DATEV selection goes to key 0
                // instead of the tax key's DATEV ID.
                if(aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
                     cobDatevSchlüssel.SetSelectedValueDBKey(0);
                else
                    cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl1.Steuerschlüssel.DatevID);
              }
              // In this branch the picker is locked only in carry-forward mode and editable
              // otherwise.
              ucStSchl1.Protected = herkunftBuchung == Herkunft.SALDENVORTRAG;
            }
            // In carry-forward mode at least one side must be a carry-forward account. Otherwise
            // both pickers are cleared and focus returns to the debit account.
            if (herkunftBuchung == Herkunft.SALDENVORTRAG && !aktBuchung.KontoSoll.Saldenvortragkonto && !aktBuchung.KontoHaben.Saldenvortragkonto)
            {
              ZephirEvents.Notification(Sprachtools.Translate("Sie befinden sich im Programmpunkt 'Vortragsbuchung'!\n "
                +"Bitte wählen Sie ein Vortragskonto aus"));
              ucKontoSoll.Konto = null;
              ucKontoHaben.Konto = null;
              ucKontoSoll.Focus();
            }
          }
          // Automatic accounts limit the DATEV list to rows with bBerichtigung = 1. Every variant
          // keeps only numbers above 0, and SortInteger sorts them as numbers rather than text.
          if (aktBuchung.KontoHaben != null)
          {
            if (aktBuchung.KontoSoll != null)
            {
              if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
              {
                  cobDatevSchlüssel.SetContent("Nummer",dbConn,"DatevSteuerschluessel","DatevStSchlID","Nummer","where Nummer >0 and bBerichtigung =1 order by nummer");
                  cobDatevSchlüssel.SortInteger = true;
              }
              else
                {
                  cobDatevSchlüssel.SetContent("Nummer",dbConn,"DatevSteuerschluessel","DatevStSchlID","Nummer","where Nummer >0 order by nummer");
                  cobDatevSchlüssel.SortInteger = true;
                }

            }
            else
            {
            if (aktBuchung.KontoHaben.Automatikkonto)
            {
                    cobDatevSchlüssel.SetContent("Nummer",dbConn,"DatevSteuerschluessel","DatevStSchlID","Nummer","where Nummer >0 and bBerichtigung =1 order by nummer");
                    cobDatevSchlüssel.SortInteger = true;
            }
            else
              {
                cobDatevSchlüssel.SetContent("Nummer",dbConn,"DatevSteuerschluessel","DatevStSchlID","Nummer","where Nummer >0 order by nummer");
                cobDatevSchlüssel.SortInteger = true;
              }
            }
          }
        }

      }
      catch (InvalidOperationException iex)
      {
        // Both exception types are shown as a notification and not passed on to the control that
        // raised the event.
        ZephirEvents.Notification(iex);
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Handles the personal account on the payment tab. For a new booking it sets the open-item
    /// search account, recalculates discounts for the document date and sets the currency. A
    /// customer is booked on the credit side with the money account as debit, and a supplier the
    /// other way round. The account kind also limits the document types in ucProforma.
    /// </summary>
    private void PersKontoAusgewählt(object sender, EventArgs e)
    {
      try
      {
        if (aktBuchung != null && !isLoading && ucPersKonto.Konto != null)
        {
          if (aktBuchung.IsNew)
          {
            opSuchPanel.Konto = ucPersKonto.Konto;
            // Discount is recalculated against the current document date. dateBeleg_Validated
            // repeats this when the date changes.
            OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
            if (aktOP != null)
            {
              // Calling the list handler with null arguments reuses its recalculation for the open
              // item already selected.
              OPListView_SelectedIndexChanged(null, null);
            }
            if (ucPersKonto.Konto.WährungID != 0 && ucPersKonto.Konto.WährungID != user.Mandant.WährungID)
            {
              // Here the result of InitWährung is stored as the booking's currency.
              aktBuchung.Währung = InitWährung(true, ucPersKonto.Konto.WährungID);
            }
            else
            {
              aktBuchung.Währung = InitWährung(false, user.Mandant.WährungID);
            }

          }
          if (ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
          {
            aktBuchung.KontoHaben = ucPersKonto.Konto;
            aktBuchung.KontoSoll = ucSachkonto.Konto;
            ucProforma.BelegTyp = BelegTyp.Auftrag | BelegTyp.Rechnung | BelegTyp.Proformarechnung;
          }
          else if (ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
          {
            aktBuchung.KontoSoll = ucPersKonto.Konto;
            aktBuchung.KontoHaben = ucSachkonto.Konto;
            ucProforma.BelegTyp = BelegTyp.Bestellung | BelegTyp.Eingangsrechnung;
          }
          else
          {
            // Other account kinds clear the picker. Execution still goes on to the tax key check
            // with whatever accounts the booking holds.
            ucPersKonto.Konto = null;
            ucPersKonto.Focus();
          }
          aktBuchung.SteuerschlüsselPrüfen();
          // The reverse of the credit-account handler: with SollBesteuerung, ucStSchl2 is set to
          // ID 0 and locked. Without it, the booking's temporary key is shown and stays editable.
          if (fibuParameter.SollBesteuerung)
          {
            ucStSchl2.StSchlID = 0;
            cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.DatevID);
            ucStSchl2.Protected = true;
          }
          else
          {
            ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
            cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.DatevID);
            ucStSchl2.Protected = false;
          }
          // The mask is reloaded last, so it shows the final sides and tax key.
          MaskeLadenPersKonto();
        }
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Accepts only money accounts as the counter account on the payment tab. The sides are set as
    /// in PersKontoAusgewählt: debit for a customer payment, credit for a supplier payment.
    /// </summary>
    private void SachKontoAusgewählt(object sender, EventArgs e)
    {
      try
      {
        if (aktBuchung != null && !isLoading && ucSachkonto.Konto != null)
        {
          if (ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto)
          {
            if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Kunde)
            {
              aktBuchung.KontoSoll = ucSachkonto.Konto;
              aktBuchung.KontoHaben = ucPersKonto.Konto;
            }
            else if (ucPersKonto.Konto != null && ucPersKonto.Konto.KontoArt == KontoArt.Lieferant)
            {
              aktBuchung.KontoHaben = ucSachkonto.Konto;
              aktBuchung.KontoSoll = ucPersKonto.Konto;
            }
            else if (ucPersKonto.Konto == null || ucPersKonto.Konto != null &&
                     ucPersKonto.Konto.KontoArt == KontoArt.Sachkonto)
            {
              ucPersKonto.Focus();
              return;
            }
            // Reached only after both sides were assigned, so the mask and tax check see a
            // complete pair.
            MaskeLadenSachKonto();
            aktBuchung.SteuerschlüsselPrüfen();
            if (fibuParameter.SollBesteuerung)
            {
              ucStSchl2.StSchlID = 0;
              cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.DatevID);
              ucStSchl2.Protected = true;
            }
            else
            {
              ucStSchl2.StSchlID = aktBuchung.tmpSteuerschlüssel;
              cobDatevSchlüssel.SetSelectedValueDBKey(ucStSchl2.Steuerschlüssel.DatevID);
              ucStSchl2.Protected = false;
            }
          }
          else
          {
            // A non-money account is refused with a notification. The picker keeps its value and
            // focus returns to it.
            ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geldkonto"));
            ucSachkonto.Focus();
          }
        }
      }
      catch (InvalidOperationException iex)
      {
        ZephirEvents.Notification(iex);
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }

    }

    /// <summary>
    /// Standard-tab session change. For a new booking with a different session, the booking list is
    /// reloaded for that session and the new booking's ID is inserted so it appears there.
    /// inserting is true only while that insertion runs.
    /// </summary>
    private void SitzungAusgewählt1(object sender, EventArgs e)
    {
      // DatensatzToolkit.Vergleich compares the previous and the chosen session, so an unchanged
      // choice does not reload the list.
      if (aktBuchung != null && aktBuchung.IsNew && !DatensatzToolkit.Vergleich(aktSitzung, ucSitzung1.Sitzung))
       {
         ucSuchPanel.SitzungID = ucSitzung1.SitzungID;
         ucSuchPanel.SucheBeginnen();
         inserting = true;
         ListViewItem item = new ListViewItem();
         item.Tag = aktBuchung.ID;
         ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
         inserting = false;
       }
      // aktSitzung is updated even for existing bookings, whose period is then left as is.
      aktSitzung = ucSitzung1.Sitzung;
      if (aktBuchung != null && aktBuchung.IsNew)
      {
        if (aktSitzung != null)
        {
          errorProvider1.Dispose();
          errorProvider1.SetError(tcFormular, "");
          // Only an active session passes its period to the booking. A closed session clears the
          // picker and keeps focus there.
          if (aktSitzung.Aktiv)
          {
            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
            tbBelegdatum.Focus();
          }
          else
          {
            ZephirEvents.Notification(
              Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
            ucSitzung1.Sitzung = null;
            ucSitzung1.setFocus();
          }
        }
        else
        {
          // With no session chosen, an error marker is placed on the picker and the booking's
          // period is untouched.
          errorProvider1.SetError(ucSitzung1, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
          ucSitzung1.setFocus();
        }
      }
    }

    /// <summary>
    /// Payment-tab copy of SitzungAusgewählt1. It reads ucSitzung2 and sends focus to the personal
    /// account instead of the document date.
    /// </summary>
    private void SitzungAusgewählt2(object sender, EventArgs e)
    {
      if (aktBuchung != null && aktBuchung.IsNew && !DatensatzToolkit.Vergleich(aktSitzung, ucSitzung2.Sitzung))
       {
         ucSuchPanel.SitzungID = ucSitzung2.SitzungID;
         ucSuchPanel.SucheBeginnen();
         inserting = true;
         ListViewItem item = new ListViewItem();
         item.Tag = aktBuchung.ID;
         ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
         inserting = false;
       }
      aktSitzung = ucSitzung2.Sitzung;
      if (aktBuchung != null && aktBuchung.IsNew)
      {
        if (aktSitzung != null)
        {
          errorProvider1.Dispose();
          errorProvider1.SetError(tcFormular, "");
          if (aktSitzung.Aktiv)
          {
            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
            ucPersKonto.Focus();
          }
          else
          {
            ZephirEvents.Notification(
              Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
            ucSitzung2.Sitzung = null;
            ucSitzung2.setFocus();
          }
        }
        else
        {
          errorProvider1.SetError(ucSitzung2, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
          ucSitzung2.setFocus();
        }
      }
    }
    private void ProformaAusgewählt(object sender, EventArgs e)
    {
      // bezahlt is reset first, so every early return leaves the document marked as unpaid.
      bezahlt = false;
      aktBeleg = ucProforma.Beleg;
      if (aktBuchung != null && aktBuchung.IsNew && ucPersKonto.Konto != null)
      {
        // The document's partner number must equal the chosen account number. Otherwise the choice
        // is undone.
        if (ucProforma.Beleg != null && ucProforma.Beleg.Geschäftspartner.Nummer != ucPersKonto.Konto.KontoNr)
        {
          MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Beleg vom Geschäftspartner : '{0}' aus!",ucPersKonto.Konto.Bezeichnung));
          ucProforma.Beleg = null;
          aktBeleg = null;
          return;
        }
        if (aktBeleg == null) return;
        tbBeleg1.Text = aktBeleg.BelegNummer.ToString();
        tbBeleg2.Text = aktBeleg.BelegNummer2.ToString();
        // Gives a text such as "Anzahlung" followed by account kind and number, document number
        // and the payment amount with two decimals.
        cobBuText.Text = Sprachtools.Translate("Anzahlung {0}{1} / {2} / {3:N2}", ucPersKonto.Konto.KontoArt,
          ucPersKonto.Konto.KontoNr, aktBeleg.BelegNummer, tbZahlungsbetrag.Value);
        dateFällig.Value = aktBeleg.FälligkeitsDatum.Date;

        // The total paid is the amount entered now plus what the booking reports as already paid
        // on this document.
        decimal gesammteAnzahlung = tbZahlungsbetrag.Value + aktBuchung.BelegBezahlt(aktBeleg);
        decimal anzahlung = aktBeleg.ProformarechnungBetrag;
        decimal betragMitSkontoBelegABrutto = anzahlung;
        decimal betragMitSkontoBelegBRBrutto = anzahlung;

        // Skabzug einlesen //
        aktBuchung.BuchungDatum = dbConn.GetDateTime().Date;
        Zahlungsbedingung bedingung = aktBeleg.Zahlungsbedingung;
        // Discounts count only when the down payment equals the full gross value and the document
        // has payment terms. Example: 1000 with Skontobetrag1 20, SkontoTage 10 and booking 7 days
        // after the document gives A = 980. With SkontoTage2 5, B stays 1000.
        if (anzahlung == aktBeleg.BruttoGesamtWert && bedingung != null)
        {
          if ((aktBeleg.BelegDatum.Date).AddDays(bedingung.SkontoTage) >= aktBuchung.BuchungDatum.Date)
            betragMitSkontoBelegABrutto -= aktBeleg.Skontobetrag1;
          if ((aktBeleg.BelegDatum.Date).AddDays(bedingung.SkontoTage2) >= aktBuchung.BuchungDatum)
            betragMitSkontoBelegBRBrutto -= aktBeleg.Skontobetrag2;
        }

        // gleich is true if the total matches either the first or the second discounted level.
        bool gleich = betragMitSkontoBelegABrutto == gesammteAnzahlung || betragMitSkontoBelegBRBrutto == gesammteAnzahlung;

        // Paid without asking when there is no proforma amount and the gross value equals the
        // total, or when gleich holds. Otherwise the user decides, and the dialog defaults to No.
        // Example: proforma 0, gross 500, total 500 gives true with no dialog.
        bezahlt = (aktBeleg.ProformarechnungBetrag == 0 && aktBeleg.BruttoGesamtWert == gesammteAnzahlung) || ((gleich)
          || !gleich && MessageBox.Show(Sprachtools.Translate("Zahlbetrag und Anzahlungsbetrag der Proformarechnung stimmen nicht überein.\nSoll die Proformarechnung trotzdem als 'bezahlt' gekennzeichnet werden?"),
        Sprachtools.Translate("Anzahlung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes); 
      }
    }

    /// <summary>
    /// After the payment amount is entered, the booking buttons are enabled; "without open item"
    /// only for a non-empty, non-zero amount. With at most one open item selected a new search
    /// runs; with several, only the remainder is recalculated.
    /// </summary>
    private void tbZahlungsbetrag_Validated(object sender, EventArgs e)
    {
      buOPBuchen.Enabled = true;
      buSpeichern.Enabled = true;
      buOhneOP.Enabled = tbZahlungsbetrag.Text != "" && tbZahlungsbetrag.Value != 0;
      if (opSuchPanel.OPListView.SelectedItems != null && opSuchPanel.OPListView.SelectedItems.Count <= 1)
      {
        OPSuchen();
      }
      else
      {
        RestbetragAusrechnen();
      }    
      // Discount entry needs exactly one selected open item.
      buSkonto.Enabled = opSuchPanel.OPListView.SelectedItems.Count == 1;
      string buchungstext = cobBuText.Text;
      int idx = buchungstext.LastIndexOf("/ZB ");
      if (idx > -1)
      {
        // Remove(idx + 4) keeps the text up to and including "/ZB " and replaces the rest with the
        // amount. Example: "Zahlung /ZB 100,00" with 250 becomes "Zahlung /ZB 250,00" (the format
        // follows the current culture).
        cobBuText.Text = buchungstext.Remove(idx + 4) + tbZahlungsbetrag.Value.ToString("N2");
      }
    }

    /// <summary>
    /// Checks the period of an active session on the standard tab, only in edit mode. Closed
    /// periods clear both session pickers and the booking's period. Vorauswertung only warns.
    /// UmsatzsteuerErfasst offers to unlock a locked period, or else reminds about a corrected
    /// return.
    /// </summary>
    private void ucSitzung1_Validated(object sender, EventArgs e)
    {
      if (!editiermodus) return;
      if (tcFormular.SelectedTab == tabStandard && ucSitzung1.Sitzung != null && ucSitzung1.Sitzung.Aktiv)
      {
        try
        {
          switch (ucSitzung1.Sitzung.AktPeriode.BuchungsArt)
          {
            case BuchungsArt.Abgeschlossen:
              ZephirEvents.Notification(
                Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie eine andere Sitzung!"));
              ucSitzung1.Sitzung = null;
              ucSitzung2.Sitzung = null;
              aktBuchung.AktPeriode = null;
              ucSitzung1.setFocus();
              break;
            case BuchungsArt.Vorauswertung:
              ZephirEvents.Notification(
                Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
              break;
            case BuchungsArt.UmsatzsteuerErfasst:
              if (ucSitzung1.Sitzung.AktPeriode.Gesperrt)
              {
                if (MessageBox.Show(Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"),
                                    Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                  DialogResult.Yes)
                {
                  ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();
                  // Assigning the unlocked period to itself runs the property setter again with
                  // the changed period.
                  ucSitzung1.Sitzung.AktPeriode = ucSitzung1.Sitzung.AktPeriode;
                }
              }
              else
              {
                ZephirEvents.Notification(
                  Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
              }
              break;
          }
          dateBeleg.Focus();
        }
        catch (Exception ex)
        {
          // Any failure in the check is shown, and focus goes back to the session picker.
          ZephirEvents.Notification(ex);
          ucSitzung1.setFocus();
        }
      }
    }

    /// <summary>
    /// A discount typed here is written into the open item only when exactly one item is selected.
    /// It is saved at once inside an edit-mode bracket. The remainder is recalculated whenever an
    /// open item is current.
    /// </summary>
    private void tbSkonto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (aktOP == null) return;
      if (opSuchPanel.OPListView.SelectedItems.Count == 1)
      {
        aktOP.QueryEditmode();
        skonto = tbSkonto.Value;
        aktOP.SkontoAbzug = aktOP.WertEingeben(skonto);
        aktOP.Save();
        aktOP.LeaveEditmode();
      }
      RestbetragAusrechnen();
    }

    /// <summary>
    /// Tax is computed from the amount only for a new booking with both accounts set. Buttons are
    /// enabled and the marker cleared only for a non-zero amount, so 0 leaves the earlier button
    /// state.
    /// </summary>
    private void tbBetrag_Validated(object sender, EventArgs e)
    {
      if (editiermodus && aktBuchung != null && aktBuchung.IsNew && aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
      {
        tbSteuer.Value = aktBuchung.SteuernErmitteln(tbBetrag.Value);  
        if (tbBetrag.Value != 0)
        {
          buStBuchen.Enabled = true;
          buSpeichern.Enabled = true;
          errorProvider1.Dispose();
          errorProvider1.SetError(tbBetrag, "");
        }
      }
    }

    /// <summary>
    /// Steuerart eingeben
    /// </summary>
    private void ucStSchl1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The tax key needs both accounts in the pickers. Without them only a notice is shown and
      // the booking is unchanged.
      if (aktBuchung == null || isLoading) return;
      if (ucKontoHaben.Konto == null || ucKontoSoll.Konto == null)
      {
        ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie Konten ein!"));
        return;
      }
      try
      {
        // An empty key is normalised to ID 0 before the check.
        if (ucStSchl1.Steuerschlüssel == null)
		{
			ucStSchl1.StSchlID = 0;
		}
        // The accounts are rebuilt from the ID and kind in the pickers before the tax key is
        // checked.
        aktBuchung.KontoHaben = KontoFactory.CreateKonto(ucKontoHaben.Konto.ID, ucKontoHaben.Konto.KontoArt);
        aktBuchung.KontoSoll = KontoFactory.CreateKonto(ucKontoSoll.Konto.ID, ucKontoSoll.Konto.KontoArt);
        aktBuchung.SteuerschlüsselPrüfen();
        // In carry-forward mode the key is always reset to ID 0 and not stored on the booking.
        if (herkunftBuchung == Herkunft.SALDENVORTRAG)
        {
          ucStSchl1.StSchlID = 0;
          return;
        }
        ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
        // If the account pair allows only the null key but the user chose another kind, the
        // exception goes to the catch. The catch restores the picker to the booking's temporary
        // key.
        if (aktBuchung.tmpSteuerschlüsselArt == SchlüsselArt.NullSchlüssel && ucStSchl1.Steuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
        {
          throw new ApplicationException(Sprachtools.Translate("Bei dieser Kontenkonstellation ist keine Steuerautomatik möglich."));
        }
        
        // The key reaches the booking only after every check has passed.
        aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;
        errorProvider1.Dispose();
        errorProvider1.SetError(ucStSchl1, "");
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
        ucStSchl1.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
        ucStSchl1.StSchlID = aktBuchung.tmpSteuerschlüssel;
      }
    }

    /// <summary>
    /// Steuer eingeben
    /// </summary>
    private void ucStSchl2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }
    /// <summary>
    /// Stores a non-empty exchange rate on the booking and reruns the open-item calculation. An
    /// empty field is ignored.
    /// </summary>
    private void tbKursOP_Validated(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(tbKursOP.Text))
      {
        aktBuchung.Kurs = tbKursOP.Value;
        OPListView_SelectedIndexChanged(sender, e);
      }
    }
    /// <summary>
    /// The close button closes the form without calling the base handler. All other buttons go to
    /// the base first and then to the form's own actions.
    /// </summary>
    protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
    {
      if (e.Button == buBeenden)
      {
        Close();
      }
      else
      {
        base.OnToolbarButtonClick(e);
        if (e.Button == buAufteilen)
        {
          Aufteilen();
        }
        else if (e.Button == buValuta)
        {
          ValutaBuchen();
        }
        else if (e.Button == buOhneOP)
        {
          ZahlungOhneOP();
        }
        else if (e.Button == buSkonto)
        {
          SkontoEinAus();
        } 
      }   
    }

    /// <summary>
    /// F5 books value date or starts a search, and F8 splits or switches lists, depending on which
    /// buttons are enabled. F10 swaps the tabs except in carry-forward mode. Handled keys return
    /// true; others go to the base.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch (keyData)
      {
        case Keys.F5:
          if (buValuta.Enabled)
          {
            ValutaBuchen();
          }
          else
          {
            ucSuchPanel.SucheBeginnen();
          }
          return true;
        case Keys.F8:
          if (buAufteilen.Enabled)
          {
            Aufteilen();
          }
          else
          {
            ucSuchPanel.Listenwechsel();
          }
          return true;
        case Keys.F9:
          ZahlungOhneOP();
          return true;
        case Keys.F10:
          if (herkunftBuchung != Herkunft.SALDENVORTRAG)
          {
            if ((tcFormular.SelectedTab == tabStandard))
            {
              tcFormular.SelectedTab = tabOP;
            }
            else
            {
              tcFormular.SelectedTab = tabStandard;
            }
          }
          return true;
        case Keys.F12:
          SkontoEinAus();
          return true;
        default: return base.ProcessCmdKey(ref msg, keyData);
      }
    }

    /// <summary>
    /// Sets the starting focus for the current tab. Without a session a search is tried first. With
    /// a session and a booking, the list is reloaded with the new booking inserted. Without a
    /// booking, edit mode ends and the search field gets focus.
    /// </summary>
    public void FocusSetzen()
    {
      if (tcFormular.SelectedTab == tabStandard)
      {
        if ((aktSitzung == null && ucSitzung1.SitzungSuchen()) || aktSitzung != null)
        {
          if (aktSitzung != null && aktBuchung != null)
          {
            ucSuchPanel.SitzungID = aktSitzung.ID;
            ucSuchPanel.SucheBeginnen();
            inserting = true;
            ListViewItem item = new ListViewItem();
            item.Tag = aktBuchung.ID;
            ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
            inserting = false;
            tbBelegdatum.Focus();
          }
          else if (aktSitzung == null && aktBuchung != null)
          {
            ucSitzung1.Focus();
          }
          else
          {
            Editiermodus(false);
            ucSuchPanel.SuchfeldFokussieren();
          }
        }
        else
        {
          ucSitzung1.Focus();
        }
      }
      else
      {
        // Unlike the standard tab, a failed session search here still tells apart a pending
        // booking (session picker) from none (leave edit mode).
        if ((aktSitzung == null && ucSitzung2.SitzungSuchen()) || aktSitzung != null)
        {
          if (aktSitzung != null && aktBuchung != null)
          {
            ucSuchPanel.SitzungID = aktSitzung.ID;
            ucSuchPanel.SucheBeginnen();
            inserting = true;
            ListViewItem item = new ListViewItem();
            item.Tag = aktBuchung.ID;
            ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
            inserting = false;
            ucPersKonto.Focus();
          }
          else
          {
            ucSitzung2.Focus();
          }
        }
        else
        {
          if (aktSitzung == null && aktBuchung != null)
          {
            ucSitzung2.Focus();
          }
          else
          {
            Editiermodus(false);
            ucSuchPanel.SuchfeldFokussieren();
          }
        }
      }
    }

    private void StandardbuchungDialog1_Load(object sender, EventArgs e)
    {
      // originalHeight is taken before buErweiternOP_Click runs, so it holds the panel height from
      // before that call.
      originalHeight = opSuchPanel.Height;
      buErweiternOP_Click(null, null);
    }

    private void dateBeleg_Validated(object sender, EventArgs e)
    {
      if (aktBuchung != null && aktBuchung.IsNew && !isLoading)
      {
        // Recalculates discounts for the new document date, as the personal-account handler does,
        // and refreshes the selected open item.
        OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
        if (aktOP != null)
        {
          OPListView_SelectedIndexChanged(null, null);
        }
      }
    }
    /// <summary>
    /// Returns the static statBuchung, which all instances of the form share.
    /// </summary>
    public static Standardbuchung AktuelleBuchung
    {
      get
      {
        return statBuchung;
      }
    }

    private void cobDatevSchlüssel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only warns when an account is missing. The DATEV choice itself is not written to the
      // booking here.
      if (aktBuchung == null || isLoading) return;
      if (ucKontoHaben.Konto == null || ucKontoSoll.Konto == null)
      {
        ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie Konten ein!"));
        return;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Managed components are released only when disposing is true. The base class is always
      // called.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
  }
}
