/*
 * Part of the standard booking form: it copies the form's input into the current booking, checks
 * required fields and allowed account pairs, switches edit mode and focus, shows currency rates,
 * and clears the input mask. There are two input paths, selected by tcFormular.SelectedTab: the
 * standard and withholding-tax tabs, and the open-items tab (tabOP). InitWährung stores a
 * direction flag in laWährung.Tag and a rate in tbKurs.Tag (or in their OP counterparts), and
 * DatenfürBuchung reads both back, so these must be filled before a booking is built.
 * KostenstellenBuchen shows the cost-centre dialog and then calls Verbuchen, Aufteilen or
 * ValutaBuchen, running DatenfürBuchung first for the last two.
 */
#define TRACE
#define DEBUG

using WindowsControlLibrary;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;

namespace ReWeModul.Buchung.GUI
{
  public partial class StandardbuchungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
  {

    /// <summary>
    /// Fügt die Eingabedaten am Formular den Buchungsdaten hinzu.
    /// Gibt false zurück, wenn Fehler auftreten.
    /// </summary>
    /// <returns></returns>
    private bool DatenfürBuchung()
    {
      // The session must exist and be active, and its current period must not be locked. Otherwise
      // a warning is shown, the session picker on the active tab gets focus, and the method
      // returns false.
      if ((aktSitzung != null) && (aktSitzung.Aktiv && !aktSitzung.AktPeriode.Gesperrt))
      {
        try
        {
          // Thrown exceptions, including a NullReferenceException when either account is null,
          // land in the general catch below, which shows the message and returns false.
          if ((aktBuchung.KontoSoll.Funktion == KontoFunktion.Sammelkonto) || (aktBuchung.KontoHaben.Funktion == KontoFunktion.Sammelkonto))
          {
            throw new ApplicationException(Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
          }
          // The booking date comes from the database connection's clock, with the time part
          // removed.
          aktBuchung.BuchungDatum = dbConn.GetDateTime().Date;
          aktBuchung.SitzungID = aktSitzung.SitzungID;
          aktBuchung.AktSitzung = aktSitzung;
          if (tcFormular.SelectedTab == tabStandard || (tcFormular.SelectedTab == tabQuellensteuer))
          {
            // laWährung.Tag is cast to bool, so it must hold a bool. True means tbKurs.Tag already
            // holds the rate to use; false means it is inverted. For example, a Tag of 4 gives a
            // Kurs of 0.25, and a Tag of 0 raises DivideByZeroException, which the general catch
            // handles.
            if ((bool)laWährung.Tag)
            {
              // The rate is read from tbKurs.Tag, as set by InitWährung, and not from the
              // displayed tbKurs.Value.
              aktBuchung.Kurs = Convert.ToDecimal(tbKurs.Tag);
            }
            else
            {
              aktBuchung.Kurs = decimal.One / Convert.ToDecimal(tbKurs.Tag);
            }
            aktBuchung.Währung = (Währung)buKurs.Tag;
            aktBuchung.Belegnummer1 = tbBelegNr1.Text;
            aktBuchung.Belegnummer2 = tbBelegNr2.Text;
            if (tbBelegdatum.ZephirValue != null)
            {
              aktBuchung.Belegdatum = tbBelegdatum.ZephirValue.Date;
            }
            aktBuchung.Betrag = aktBuchung.WertEingeben(tbBetrag.Value);
            // Only the first tax slot is filled from the form.
            aktBuchung.SteuerBetrag[0] = aktBuchung.WertEingeben(tbSteuer.Value, 2);
            aktBuchung.AusgangBuchText = cobBuchText.Text;
            aktBuchung.BuchungText = cobBuchText.Text;
            // A booking opened as Steuerverbuchungsmittel keeps that origin; every other origin is
            // stored as Standardbuchung.
            aktBuchung.Herkunft = herkunftBuchung == Herkunft.Steuerverbuchungsmittel ? Herkunft.Steuerverbuchungsmittel : Herkunft.Standardbuchung;
            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
            aktBuchung.AktStSchl = ucStSchl1.Steuerschlüssel;

            //Datev Schlüssel
            aktBuchung.DatevAktiv = cbDatevexport.Checked;

            // Any negative key from the DATEV combo box is stored as 0.
            aktBuchung.DatevSchl = cobDatevSchlüssel.GetSelectedValueDBKey() >= 0 ? cobDatevSchlüssel.GetSelectedValueDBKey() : 0;

            // The collective account is copied only when the fibuParameter setting
            // SKRKolumbienEingestellt is on.
            if (fibuParameter.SKRKolumbienEingestellt)
            {
              aktBuchung.Sammelkonto = ucSammelkonto.Konto;
            }
          }
          else
          {
            // The open-items tab uses its own currency controls and applies the same inversion
            // rule as the standard tab.
            aktBuchung.Währung = (Währung)buKursOP.Tag;
            if ((bool)laWährungOP.Tag)
            {
              aktBuchung.Kurs = Convert.ToDecimal(tbKursOP.Tag);
            }
            else
            {
              aktBuchung.Kurs = decimal.One / Convert.ToDecimal(tbKursOP.Tag);
            }
            aktBuchung.Betrag = aktBuchung.WertEingeben(tbZahlungsbetrag.Value);
            // Every index other than 1 is handled as cash or credit note.
            if (cobZahlungsart.SelectedIndex == 1)
            { //Überweisung
              // A transfer is paid out: the personal account (a supplier paid, a customer refunded)
              // is debited and the general-ledger account credited, as in the payment run.
              aktBuchung.KontoSoll = ucPersKonto.Konto;
              aktBuchung.KontoHaben = ucSachkonto.Konto;
              zahlungsart = ZahlungsArt.Überweisung;
            }
            else
            { //Bar oder Gutschrift
              // For a zero or negative entry, the general-ledger account is debited and the
              // personal account credited. For a supplier, the amount returned by WertEingeben is
              // negated; for a customer, its sign is kept.
              if (tbZahlungsbetrag.Value <= decimal.Zero)
              {  //Kasse Haben = negativ im Sachkonto
                aktBuchung.Betrag = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? aktBuchung.Betrag * decimal.MinusOne : aktBuchung.Betrag;
                aktBuchung.KontoSoll = ucSachkonto.Konto;
                aktBuchung.KontoHaben = ucPersKonto.Konto;
              }
              else
              { //Kasse soll = positiv im Sachkonto
                // For a positive entry with a supplier, the supplier is debited and the
                // general-ledger account credited; for a customer, the general-ledger account is
                // debited and the customer credited.
                aktBuchung.KontoSoll = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucPersKonto.Konto : ucSachkonto.Konto;
                aktBuchung.KontoHaben = ucPersKonto.Konto.KontoArt == KontoArt.Lieferant ? ucSachkonto.Konto : ucPersKonto.Konto;
              }
              zahlungsart = ZahlungsArt.Lastschrift;
            }
            // This check runs after both branches, so a zero payment always ends as
            // ZahlungsArt.Kein, whatever type was set above.
            if (tbZahlungsbetrag.Value == Decimal.Zero)
            {
              zahlungsart = ZahlungsArt.Kein;
            }
            // The booking is linked to the original document and takes its payment terms only for
            // a partial payment with a document loaded. Otherwise UrBelegID is 0 and
            // Zahlungsbedingung is left unchanged.
            if ((opBuchungDialogResult == RestbetragDialogResult.TeilzahlungBuchen) && (aktBeleg != null))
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
            if (dateBeleg.ZephirValue != null)
            {
              aktBuchung.Belegdatum = dateBeleg.ZephirValue.Date;
            }
            aktBuchung.AusgangBuchText = cobBuText.Text;
            aktBuchung.BuchungText = cobBuText.Text;
            aktBuchung.Herkunft = Herkunft.Offene_Posten;
            // The discount flag follows the raw field value, so any non-zero entry, including a
            // negative one, turns it on.
            aktBuchung.SkontoEin = (tbSkonto.Value != Decimal.Zero);
            aktBuchung.SkontoBetrag = aktBuchung.WertEingeben(tbSkonto.Value);
            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
            aktBuchung.AktStSchl = ucStSchl2.Steuerschlüssel;
          }
          return true;
        }
        catch (FormatException)
        {
          // Both catch blocks return false, so KostenstellenBuchen skips the taxes or the
          // value-date booking that depend on this call.
          MessageBox.Show(this, Sprachtools.Translate("Die Eingabe hat ein falsches Format."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }
      else
      {
        MessageBox.Show(this, Sprachtools.Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        if (tcFormular.SelectedTab == tabStandard || (tcFormular.SelectedTab == tabQuellensteuer))
        {
          ucSitzung1.setFocus();
        }
        else ucSitzung2.setFocus();
        return false;
      }

    }

    /// <summary>
    /// The override has an empty body, so printing from this form does nothing.
    /// </summary>
    protected override void Drucken()
    {
    }

    /// <summary>
    /// Every tab page is first switched to the requested state. The account group boxes and the
    /// calculated fields are then locked again, so they stay read-only even in edit mode; swapping
    /// the order would unlock them.
    /// </summary>
    protected override void Editiermodus(bool Editable)
    {
      editiermodus = Editable;
      foreach (TabPage tp in tcFormular.TabPages)
      {
        SetEditable(tp, Editable); // Controls aus- oder einschalten
      }
      SetEditable(gbSachkonto, false); // Control aus- oder einschalten
      SetEditable(gbPersKonto, false); // Control aus- oder einschalten
      SetEditable(gbKontoHaben, false); // Control aus- oder einschalten
      SetEditable(gbKontoSoll, false); // Control aus- oder einschalten
      tbBearbeiter.Protected = true;
      tbBearbeiterOP.Protected = true;
      tbSteuer.Protected = true;
      tbSkonto.Protected = true;
      ucProforma.Protected = true;
      // The DATEV key list is reloaded only when both accounts are set. If either account is an
      // automatic account, only keys with bBerichtigung = 1 are offered. Both lists exclude Nummer
      // 0 and are sorted as integers.
      if ((aktBuchung != null) && (aktBuchung.KontoSoll != null) && (aktBuchung.KontoHaben != null))
      {
        if (aktBuchung.KontoSoll.Automatikkonto || aktBuchung.KontoHaben.Automatikkonto)
        {
          cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 and bBerichtigung =1 order by nummer");
          cobDatevSchlüssel.SortInteger = true;
        }
        else
        {
          cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
          cobDatevSchlüssel.SortInteger = true;
        }
      }
      if (Editable)
      {
        // In edit mode, the tax-key picker stays locked for bookings that originate from
        // Steuerverbuchungsmittel.
        ucStSchl1.Protected = (herkunftBuchung == Herkunft.Steuerverbuchungsmittel);
      }
      errorProvider1.Dispose();
      errorProvider1.SetError(tcFormular, "");
    }



    /// <summary>
    /// Überprüft das Formular, ob Felder nicht leer sind.
    /// </summary>
    /// <returns></returns>
    public bool FeldCheck()
    {
      // Every field is checked instead of stopping at the first failure, so each missing field
      // gets its own error marker. Markers set by earlier calls are not cleared here.
      bool result = true;
      if ((tcFormular.SelectedTab == tabStandard) || (tcFormular.SelectedTab == tabQuellensteuer))
      { /*Standardbuchung*/
        if (ucKontoSoll.Konto == null)
        {
          errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        if (ucKontoHaben.Konto == null)
        {
          errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        if (cobBuchText.Text == "")
        {
          errorProvider1.SetError(cobBuchText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        // On the standard tabs, a successful session check also replaces aktSitzung with the
        // picked session. The open-items check below does not update aktSitzung.
        if (!ucSitzung1.ValidateAndAcceptChanges() || ucSitzung1.Sitzung == null)
        {
          errorProvider1.SetError(ucSitzung1, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
          result = false;
        }
        else
        {
          aktSitzung = ucSitzung1.Sitzung;
        }
      }
      // Any tab other than the three checked here returns true.
      if (tcFormular.SelectedTab == tabOP)
      { /*OP*/
        if (ucPersKonto.Konto == null)
        {
          errorProvider1.SetError(ucPersKonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        if (ucSachkonto.Konto == null)
        {
          errorProvider1.SetError(ucSachkonto, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        if (cobBuText.Text == "")
        {
          errorProvider1.SetError(cobBuText, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          result = false;
        }
        if (!ucSitzung2.ValidateAndAcceptChanges() || ucSitzung2.Sitzung == null)
        {
          errorProvider1.SetError(ucSitzung2, Sprachtools.Translate("Sie müssen eine Sitzung auswählen."));
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Walks the control tree recursively. An empty ComboBox or TextBox gets a marker when
    /// Markieren is true; every other ComboBox or TextBox is cleared. A control that has children
    /// is searched as well, and its own marker is cleared.
    /// </summary>
    private void FelderMarkieren(Control Container, bool Markieren)
    {
      foreach (Control c in Container.Controls)
      {
        if (c is ComboBox || c is TextBox)
        {
          if ((c.Text == "") & Markieren)
          {
            errorProvider1.SetError(c, Sprachtools.Translate("Bitte geben Sie einen Wert ein."));
          }
          else
          {
            errorProvider1.SetError(c, "");
          }
        }
        if (c.Controls.Count > 0)
        {
          FelderMarkieren(c, Markieren);
          errorProvider1.SetError(c, "");
        }
      }
    }

    /// <summary>
    /// Setzt den Focus
    /// </summary>
    public void FocusSetzen()
    {
      try
      {
        // The search panel's Suchen is set to false while focus is being decided and set back to
        // true at the end of each branch.
        if (tcFormular.SelectedTab == tabStandard)
        {
          ucSuchPanel.Suchen = false;
          // SitzungSuchen runs only when no session is set yet, because of the short-circuit ||.
          // Its result decides whether the booking can be shown.
          if (((aktSitzung == null) && ucSitzung1.SitzungSuchen()) || (aktSitzung != null))
          {
            // With both a session and a booking, the search list is reloaded for that session and
            // the booking is inserted into it. The inserting flag is set around the insert, and
            // focus moves to the document date.
            if ((aktSitzung != null) && (aktBuchung != null))
            {
              ucSuchPanel.SitzungID = aktSitzung.ID;
              ucSuchPanel.Suchen = true;
              ucSuchPanel.SucheBeginnen();
              inserting = true;
              ListViewItem lvi = new ListViewItem();
              lvi.Tag = aktBuchung.ID;
              ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
              inserting = false;
              tbBelegdatum.Focus();
            }
            else if ((aktSitzung == null) && (aktBuchung != null))
            {
              ucSitzung1.Focus();
            }
            else
            {
              // With no booking, edit mode is left and focus goes to the search field.
              Editiermodus(false);
              ucSuchPanel.SuchfeldFokussieren();
            }
          }
          else
          {
            ucSitzung1.Focus();
          }
          ucSuchPanel.Suchen = true;
        }
        else
        {
          ucSuchPanel.Suchen = false;
          // The open-items branch places its outcomes differently. If a session is available but
          // there is no booking, the session picker gets focus. If the session lookup fails, a
          // booking present sends focus to the session picker, and no booking turns off edit mode.
          if (((aktSitzung == null) && ucSitzung2.SitzungSuchen()) || (aktSitzung != null))
          {
            if ((aktSitzung != null) && (aktBuchung != null))
            {
              ucSuchPanel.SitzungID = aktSitzung.ID;
              ucSuchPanel.Suchen = true;
              ucSuchPanel.SucheBeginnen();
              inserting = true;
              ListViewItem lvi = new ListViewItem();
              lvi.Tag = aktBuchung.ID;
              ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
              inserting = false;
              ucPersKonto.Focus();
            }
            else
            {
              ucSitzung2.Focus();
            }
          }
          else if ((aktSitzung == null) && (aktBuchung != null))
          {
            ucSitzung2.Focus();
          }
          else
          {
            Editiermodus(false);
            ucSuchPanel.SuchfeldFokussieren();
          }
          ucSuchPanel.Suchen = true;
        }
      }
      catch (Exception e)
      {
        // Errors are reported as a notification and are not rethrown.
        ZephirEvents.Notification(e.Message, Sprachtools.Translate("Fehler beim Fokussieren"));
      }
    }

    private Währung InitWährung(bool Visible, int WährungID)
    {
      Währung Waehrung;
      // An invalid ID falls back to the client's (Mandant) currency.
      if (DatensatzToolkit.IsValidID(WährungID))
      {
        Waehrung = (Währung)Währung.GetByID(WährungID);
      }
      else
      {
        Waehrung = User.Current.Mandant.Währung;
      }
      if (tcFormular.SelectedTab == tabStandard || (tcFormular.SelectedTab == tabQuellensteuer))
      {
        // Hiding the rate controls also protects them, so a hidden rate cannot be edited.
        buKurs.Visible = Visible;
        buKurs.Protected = !Visible;
        tbKurs.Visible = Visible;
        tbKurs.Protected = !Visible;
        laWährung.Visible = Visible;
        // The comparison decides which of the two rates is shown and stored in tbKurs.Tag, and the
        // flag in laWährung.Tag tells DatenfürBuchung whether to invert it. The button lists the
        // two short names in the matching order: client currency first when the flag is true,
        // foreign currency first otherwise.
        Boolean LeftEqual = FMath.Wert1GenauerWert2(Waehrung.KursmandantenWährung, Waehrung.FremdwährungsKurs);
        laWährung.Tag = LeftEqual;
        // The currency label uses WKZ when it is not empty and the short name otherwise.
        laWährungBez1.Text = ((Waehrung.WKZ != "") ? Waehrung.WKZ : Waehrung.Kurzbez);
        tbKurs.Tag = (LeftEqual) ? Waehrung.KursmandantenWährung : Waehrung.FremdwährungsKurs;
        tbKurs.Value = (LeftEqual) ? Waehrung.KursmandantenWährung : Waehrung.FremdwährungsKurs;
        buKurs.Tag = Waehrung;
        buKurs.Text = (LeftEqual) ? user.Mandant.Währung.Kurzbez + "-" + Waehrung.Kurzbez : Waehrung.Kurzbez + "-" + user.Mandant.Währung.Kurzbez;
      }
      else
      {
        // Same logic for the open-items tab, writing to the OP controls.
        buKursOP.Visible = Visible;
        buKursOP.Protected = !Visible;
        tbKursOP.Visible = Visible;
        tbKursOP.Protected = !Visible;
        laWährungOP.Visible = Visible;
        Boolean LeftEqual = FMath.Wert1GenauerWert2(Waehrung.KursmandantenWährung, Waehrung.FremdwährungsKurs);
        laWährungOP.Tag = LeftEqual;
        buKursOP.Tag = Waehrung;
        tbKursOP.Value = (LeftEqual) ? Waehrung.KursmandantenWährung : Waehrung.FremdwährungsKurs;
        tbKursOP.Tag = (LeftEqual) ? Waehrung.KursmandantenWährung : Waehrung.FremdwährungsKurs;
        laWährungBez2.Text = ((Waehrung.WKZ != "") ? Waehrung.WKZ : Waehrung.Kurzbez);
        buKursOP.Text = (LeftEqual) ? user.Mandant.Währung.Kurzbez + "-" + Waehrung.Kurzbez : Waehrung.Kurzbez + "-" + user.Mandant.Währung.Kurzbez;
      }
      return Waehrung;

    }

    private void KeineBuchungAusgewählt()
    {
      BearbeitenVerlassen(true);
      // The mask is cleared only when pageflag is not set; the search proof list and both booking
      // references are cleared in every case.
      if (!pageflag) LeereMaskeLaden(tcFormular, true, true);
      ucSuchPanel.Buchungnachweis.Items.Clear();
      aktBuchung = null;
      statBuchung = null;
    }

    private void KeinOPAusgewählt()
    { 
      // The discount and open-item amounts are reset, and the remaining amount is set equal to the
      // entered payment.
      skonto = 0.00m; //alter aktueller Skontobetrag wird hier gelöscht
      opBetrag = 0.00m;
      tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
      aktOP = null;
      // Clears the OP info box and resets only the OP-side currency controls.
      LeereMaskeLaden(gbOPInfo, false, true);
      gbOPInfo.Text = "";
      gbOPInfo.ForeColor = Color.Black;
      if (aktBuchung != null)
      {
        // The booking's open-item lists are emptied so that no open item stays attached to it.
        aktBuchung.OPs.Clear();
        aktBuchung.OPListe.Clear();
      }
      tsSkonto.Enabled = false;
      tsBearbeiten.Enabled = false;
    }

    /// <summary>
    /// Prüft ob die Konten-Konstellation so erlaubt ist.
    /// Konten-Konstellation ist ein Konto der Personenkonten in Soll bzw. Haben mit einem Konto der Personenkonten OR eines SachKonto.
    /// </summary>
    /// <returns></returns>
    private bool KontoKonstellationPrüfen()
    {
      // With a missing account the method returns false at once, leaving the kontenKonstellation
      // field and the error markers unchanged.
      if ((aktBuchung.KontoSoll == null) || (aktBuchung.KontoHaben == null))
      {
        return false;
      }
      // The result starts as true, and each rule below can only set it to false.
      kontenKonstellation = true;
      if (herkunftBuchung == Herkunft.Steuerverbuchungsmittel)
      { // nur Lieferanten und Sachkonten in Saldenvortrag, Kunden und Sachkonten im Saldenvortrag Debitor -> alle anderen wären unzulässige Änderungen
        // For Steuerverbuchungsmittel bookings, a supplier account may only be paired with the
        // supplier opening-balance account, and a customer account only with the customer
        // opening-balance account. For example, a supplier debit against SaldenvortragLikonto
        // passes, while the same supplier against any other credit account fails.
        if (aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant && !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragLikonto))
        {
          kontenKonstellation = false;
        }
        if (aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant && !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragLikonto))
        {
          kontenKonstellation = false;
        }
        if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde && !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragKukonto))
        {
          kontenKonstellation = false;
        }
        if (aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde && !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragKukonto))
        {
          kontenKonstellation = false;
        }
        // Two general-ledger accounts fail only when neither side is the general-ledger
        // opening-balance account.
        if ((aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto && !DatensatzToolkit.Vergleich(aktBuchung.KontoSoll, fibuParameter.SaldenvortragSKkonto)) && (aktBuchung.KontoSoll.KontoArt == KontoArt.Sachkonto && !DatensatzToolkit.Vergleich(aktBuchung.KontoHaben, fibuParameter.SaldenvortragSKkonto)))
        {
          kontenKonstellation = false;
        }
      }
      else
      {
        // These rules, marked prefix and suffix, reject VAT-type accounts paired with a personal
        // account of the opposite kind, on either side.
        if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Mehrwertst && aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
        {
          kontenKonstellation = false; //prefix
        }
        if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Personkonto)
        {
          if ((aktBuchung.KontoHaben.Funktion == KontoFunktion.Mehrwertst && aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant) ||   //suffix
              (aktBuchung.KontoHaben.Funktion == KontoFunktion.Vorst && aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde))
          {
            kontenKonstellation = false; //suffix
          }
        }
        if (aktBuchung.KontoSoll.Funktion == KontoFunktion.Vorst && aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
        {
          kontenKonstellation = false; //prefix
        }
        // At least one side must be a general-ledger account, so a customer debit against a
        // supplier credit is rejected.
        if (aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto && aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto)
        {
          kontenKonstellation = false;
        }
      }
      // Both account pickers always get the same marker, either cleared or showing the error.
      if (kontenKonstellation)
      {
        errorProvider1.SetError(ucKontoSoll, "");
        errorProvider1.SetError(ucKontoHaben, "");
      }
      else
      {
        errorProvider1.SetError(ucKontoSoll, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
        errorProvider1.SetError(ucKontoHaben, Sprachtools.Translate("Konten-Konstellation nicht erlaubt!"));
      }
      return kontenKonstellation;
    }

    protected override void Kopieren()
    {
    }

    private bool KostenstellenBuchen()
    {
      bool result = false;
      // The dialog receives the user, the cost-centre and cost-carrier settings, and the booking.
      // Its ResultSet selects which booking routine runs after OK.
      using (KSTbuchen Kstb = new KSTbuchen(user, fibuParameter.KSTRechnung, fibuParameter.KTRRechnung, aktBuchung))
      {
        if (Kstb.ShowDialog(this) == DialogResult.OK)
        {
          if (Kstb.ResultSet == ResultSetTyp.Normal)
          {
            result = Verbuchen();
            Kstb.Close();
          }
          else if (Kstb.ResultSet == ResultSetTyp.Aufteilen)
          {
            // AufteilenPrüfen sets whether tsAufteilen is enabled, and that decides whether the
            // amount can be split. Taxes are computed from the entered amount only when
            // DatenfürBuchung succeeds.
            AufteilenPrüfen();
            if (tsAufteilen.Enabled)
            {
              if (DatenfürBuchung())
              {
                aktBuchung.SteuernErmitteln(tbBetrag.Value);
              }
              result = Aufteilen();
              Kstb.Close();
            }
            else
            {
              ZephirEvents.Notification(Sprachtools.Translate("Betrag kann nicht aufgeteilt werden!"));
            }
            Kstb.Close();
          }
          else if (Kstb.ResultSet == ResultSetTyp.Valuta)
          {
            // A value-date booking runs only after the form data has been copied into the booking
            // successfully.
            if (DatenfürBuchung())
            {
              kSTBuchenDialogAufgerufen = true;
              result = ValutaBuchen();
            }
            Kstb.Close();
          }
        }
        else
        {
          // After a cancel, focus goes back to the amount and the tax buttons are enabled again.
          tbBetrag.Focus();
          buStBuchen.Enabled = true;
          buQstGwStmanuell.Enabled = QStGwStManuellmöglich;
          kSTBuchenDialogAufgerufen = false;
          result = false;
        }
        // The dialog flag always ends up equal to the result, whichever branch ran.
        kSTBuchenDialogAufgerufen = result;
        return result;
      }
    }


#pragma warning disable CS0108 // Member verbirgt geerbtes Member; fehlendes Schlüsselwort new
    protected void LeereMaskeLaden(Control Container, bool WährungleerenStandard, bool WährungsLeerenOP)
#pragma warning restore CS0108 // Member verbirgt geerbtes Member; fehlendes Schlüsselwort new
    {
      base.LeereMaskeLaden(Container);
      if (WährungleerenStandard)
      {
        // The standard side falls back to the client's currency with the flag set to true; its
        // visibility follows währungenladen. tbKurs.Tag keeps its previous value.
        laWährung.Tag = true;
        buKurs.Tag = user.Mandant.Währung;
        buKurs.Visible = währungenladen;
        buKurs.Protected = !währungenladen;
        tbKurs.Visible = währungenladen;
        laWährung.Visible = währungenladen;
      }
      if (WährungsLeerenOP)
      {
        // The OP side is always hidden and protected; tbKursOP.Tag keeps its previous value.
        laWährungOP.Tag = true;
        buKursOP.Tag = user.Mandant.Währung;
        buKursOP.Visible = false;
        buKursOP.Protected = true;
        tbKursOP.Visible = false;
        laWährungOP.Visible = false;
      }
    }
  }
}
