/*
 * Handles user actions on the document edit form and copies their results into the shared document
 * object beleg. The actions cover the representative pickers, payment terms, invoice address,
 * print status selection, marking a proforma invoice as paid and updating a raw-material
 * surcharge. Most handlers act only when isLoading is false or editiermodus is true, so values
 * filled in by the program are not treated as user edits. For representative 2, ContentChanged
 * sets the flag vertreterchanged2 and Validating consumes it. The two static methods query the
 * database directly to check whether a purchase position is posted and whether a final invoice is
 * complete.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using Stammdaten.Rohstoffpreise;
using WaWi.Artikel;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Zahlungen = FiBuModul.Zahlungsbedingungen;
using Folgeverarbeitung = WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
#endregion

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        #region Events
        /// <summary>
        /// Runs when the representative 1 picker loses focus and vertreterchanged1 is set. Yes
        /// writes the new representative into every article position, saves each one and redraws
        /// the list. No only clears the flag, so the user is not asked again. Cancel sets e.Cancel,
        /// which keeps focus in the picker and leaves the flag set, so the question comes back at
        /// the next validation.
        /// </summary>
        private void ucVertreter1_Validating(object sender, CancelEventArgs e)
        {
            //handelt es sich um Positionen und wurde der vertreter geändert
            if (vertreterchanged1 && beleg.ArtikelPositionen.Count > 0)
            {
                // alle positionen bekommen den geänderten vertreter
                var result = MessageBox.Show(this, Sprachtools.Translate("Der Vertreter 1 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                switch (result)
                {
                    case DialogResult.Yes:
                        vertreterchanged1 = false;
                        foreach (var Position in beleg.ArtikelPositionen)
                        {
                            Position.Vertreter1 = ucVertreter1.Vertreter;
                            // Each position is saved at once here, not later together with the
                            // document.
                            Position.Save();
                        }
                        lvPositionen.RefreshItems();
                        break;
                    case DialogResult.No:
                        vertreterchanged1 = false;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the flag only for changes the picker reports as made by the user, outside loading,
        /// and only when positions exist. The flag is cleared only by the Validating handler.
        /// </summary>
        private void ucVertreter2_ContentChanged(object sender, System.EventArgs e)
        {
            if (!isLoading && beleg.ArtikelPositionen.Count > 0 && ((BasePicker)sender).VonUserGeändert)
            {
                vertreterchanged2 = true;
            }
        }

        /// <summary>
        /// Works like the representative 1 handler, but for the Vertreter2 field of each position.
        /// </summary>
        private void ucVertreter2_Validating(object sender, CancelEventArgs e)
        {
            //handelt es sich um Positionen und wurde der vertreter geändert
            if (vertreterchanged2 && beleg.ArtikelPositionen.Count > 0)
            {
                // alle positionen bekommen den geänderten vertreter
                var result = MessageBox.Show(this, Sprachtools.Translate("Der Vertreter 2 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                switch (result)
                {
                    case DialogResult.Yes:
                        vertreterchanged2 = false;
                        foreach (var Position in beleg.ArtikelPositionen)
                        {
                            Position.Vertreter2 = ucVertreter2.Vertreter;
                            Position.Save();
                        }
                        lvPositionen.RefreshItems();
                        break;
                    case DialogResult.No:
                        vertreterchanged2 = false;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Outside edit mode the selection is ignored and the document keeps its payment terms.
        /// </summary>
        private void ucZahlungbedingungen_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (editiermodus)
            {
                beleg.Zahlungsbedingung = ucZahlungbedingungen.Zahlungsbedingung;
                var beltyp = beleg.BelegTyp;
                // Only invoice and credit note documents have their due date recalculated from the
                // new terms; other types just take the terms.
                if (((BelegTypen.IsRechnungsbeleg(beltyp) ) ||(BelegTypen.IsGutschriftbeleg(beltyp))))
                {
                    FälligkeitsDatumAktualisieren();
                }
                // The document is marked as modified and the change is reported even when the due
                // date is not recalculated.
                beleg.SetModified();
                PositionWurdeGeändert();
            }
        }
        /// <summary>
        /// Intercepts a posted message whose Msg and WParam both equal PostMsgID and whose LParam
        /// equals StSchlMaskeLadenID.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == PostMsgID)
            {
                if (m.WParam.ToInt32() == PostMsgID)
                {
                    if (m.LParam.ToInt32() == StSchlMaskeLadenID)
                    {
                        // For that message the change is reported, the tax key mask is reloaded
                        // and the position list is refilled from beleg.
                        PositionWurdeGeändert();
                        SteuerschlüsselMaskenladen();
                        lvPositionen.FillListview(beleg, false);
                        // Returning here keeps the handled message away from the base handler; all
                        // other messages fall through to it.
                        return;
                    }
                }
            }

            base.WndProc(ref m);
        }

        private void zcbBelegdruck_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only AnalyseWbDruck documents react to the selection. Index 0 sets the cancelled
            // status, 1 arrived and 2 planned. Other types or indices leave TypSchlüssel
            // unchanged, and the document is not marked modified here.
            if (beleg != null)
            {
                switch (beleg.BelegTyp)
                {
                    case BelegTyp.AnalyseWbDruck:
                        //Eintrag wählen
                        if (zcbBelegdruck.SelectedIndex == 0)
                        {
                            beleg.TypSchlüssel = TypSchlüssel.AnalyseWbDruckStorniert;
                            //Eintrag Wb Storniert
                        }
                        else if (zcbBelegdruck.SelectedIndex == 1)
                        {
                            beleg.TypSchlüssel = TypSchlüssel.AnalyseWbDruckAngekommen;
                        }
                        else if (zcbBelegdruck.SelectedIndex == 2)
                        {
                            beleg.TypSchlüssel = TypSchlüssel.AnalyseWbDruckGeplant;
                        }
                        break;
                }
            }
        }

        private void miProformaBezahlt_Click(object sender, System.EventArgs e)
        {
            // Requires a proforma invoice that is not yet paid and edit permission; otherwise the
            // click does nothing.
            if (BelegTypen.IsProformarechnung(beleg.BelegTyp) && beleg.Bezahlt == false && PermSet.Edit)
            {
                // Any booked amount other than zero allows marking as paid, even less than the
                // target amount. For example, a target of 1000 with 400 paid still reaches the
                // confirmation.
                if (beleg.BereitsBezahlt == 0)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Für diese Proformarechnung wurde noch keine Zahlung gebucht."),
                        Sprachtools.Translate("Proformarechnung"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return;
                }

                // Placeholders {0} and {1} take the target and already paid amounts, and {2} the
                // currency text. The default button is No.
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Proformarechnung wirklich als 'bezahlt' markieren?\n\nSoll-Betrag = {0} {2}\nBereits bezahlt = {1} {2}", beleg.ProformarechnungBetrag, beleg.BereitsBezahlt, WährungAnzeige),
                    Sprachtools.Translate("Proformarechnung"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    beleg.Bezahlt = true;
                    // QuickSave is given only the Bezahlt field, so other unsaved changes to the
                    // document are not written by this call.
                    beleg.QuickSave(QuickSaveEnumBeleg.Bezahlt);
                    this.cbBezahlt.Checked = true;

                    MessageBox.Show(this,
                        Sprachtools.Translate("Die Proformarechnung gilt nun als bezahlt."),
                        Sprachtools.Translate("Proformarechnung"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }
        }

        private void ucRechnungsadresse_AuswahlGeändert(object sender, System.EventArgs e)
        {
            try
            {
                // Selections made while loading or outside edit mode are not copied into the
                // document.
                if (!isLoading)
                {
                    if (editiermodus)
                    {
                        beleg.RechnungGeschäftspartner = ucRechnungsadresse.Geschäftspartner;
                        beleg.RechnungAnsp = ucRechnungsadresse.Ansprechpartner;
                        // With a contact person, the name and first company line come from the
                        // contact.
                        if (beleg.RechnungAnsp != null)
                        {
                            beleg.RechnungAnspBezeichnung = beleg.RechnungAnsp.VollName;
                            this.tbRechnungAnspr.Text = beleg.RechnungAnsp.VollName;
                            this.tbRechnungAdresseFirmBez.Text = beleg.RechnungAnsp.FirmBez1;
                        }
                        else
                        {
                            beleg.RechnungAnspBezeichnung = "";
                            this.tbRechnungAnspr.Text = "";
                            // Without a contact, the three company name parts of the partner are
                            // joined directly, or the field is left empty when no partner is
                            // selected.
                            this.tbRechnungAdresseFirmBez.Text = ucRechnungsadresse.Geschäftspartner != null ?
                                ucRechnungsadresse.Geschäftspartner.FirmBez1 +
                                ucRechnungsadresse.Geschäftspartner.FirmBez2 +
                                ucRechnungsadresse.Geschäftspartner.FirmBez3
                                : "";
                        }
                        beleg.SetModified();
                        //Prüfen ob Rechnungsbelege vorhanden sind, wenn ja hinweis ausgeben
                        int AnzRB = beleg.RechnungsbelegeAusgeben();
                        String Meldung = "";
                        if (AnzRB > 0)
                        {
                            Meldung = AnzRB == 1 ? Sprachtools.Translate("Es existiert ein bereits erstellter Rechnungsbeleg mit alter Rechnungadresse. Dieser wird nicht aktualisiert.") : Sprachtools.Translate("Es existieren {0} erstellte Rechnungsbelege mit alter Rechnungadresse. Diese werden nicht aktualsiert.", AnzRB);
                            MessageBox.Show(this, Meldung, Sprachtools.Translate("Veraltete Rechnungsadresse"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            List<int> rb = beleg.FolgebelegeAusgeben();
                            if (rb.Count > 0)
                            {
                                Meldung = rb.Count == 1 ? Sprachtools.Translate("Es existiert noch ein Folgebeleg mit alter Rechnungsadresse.\nSoll er aktualisiert werden?") : Sprachtools.Translate("Es existierten noch {0} Folgebelege mit alter Rechnungsadresse.\nSollen sie aktualisiert werden?", rb.Count);
                                if (MessageBox.Show(this, Meldung, Sprachtools.S_Speichern, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    // The ID list from FolgebelegeAusgeben decides which follow-up
                                    // documents get the new address.
                                    beleg.RechnungsadressenAktualisieren(rb);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown only as a notification. Values already assigned to beleg
                // stay changed.
                ZephirEvents.Notification(ex.Message);
            }
        }

        private void miUpdateKupferpreis_Click(object sender, System.EventArgs e)
        {
            var subPosition = AusgewähltePosition as BasisArtikelPosition;

            // Only a selected sub-position that asks for a raw-material price and is a
            // raw-material surcharge follow-up qualifies.
            if ((subPosition != null) && subPosition.RohstoffpreisAbfragen &&
                (subPosition.FolgeverarbeitungsTyp == Folgeverarbeitung.FolgeverarbeitungsTyp.Rohstoffaufpreis))
            {
                var parentPos = subPosition.VorgängerPosition;

                // Walks up past predecessors without an article, such as text lines, until one has
                // an article or the top is reached. If the top has no article either, no follow-up
                // objects are found and nothing happens.
                while ((parentPos.VorgängerPosition != null) && (parentPos.Artikel == null))
                {
                    parentPos = parentPos.VorgängerPosition;
                }

                // Positions built from a bill of materials are updated through the bill of
                // materials instead, so the user is sent there.
                if (parentPos?.Stückliste != null)
                {
                    MessageBox.Show(this, 
                        Sprachtools.Translate("Zum Aktualisieren des Kupferpreises bitte die zugehörige Stückliste aufrufen und mit <OK> bestätigen."),
                        Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK);
                    return;
                }

                var folgeverarbeitungsObjekt = parentPos?.Artikel?.FolgeverarbeitungsObjekte;

                if (folgeverarbeitungsObjekt != null)
                {
                    // The first raw-material surcharge among the follow-up objects is used.
                    var zschlag = folgeverarbeitungsObjekt.OfType<Folgeverarbeitung.RohstoffZuschlag>().FirstOrDefault();
                    if (zschlag == null)
                        return;

                    using (var dlg = new RohstoffpreiseEingabeDlg(zschlag.Rohstoffpreis))
                    {
                        // Nothing is saved unless the price dialog is confirmed with OK.
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            zschlag.Save();
                            zschlag.Rohstoffpreis.Save();
                            // The article position found by the loop above is passed here, not
                            // the direct predecessor.
                            PositionsToolkit.PosFromRohstoffAufpreis_Artikel(parentPos, subPosition, zschlag, true);

                            // AusgewähltePosition is the same position as subPosition. After
                            // recalculation the list entry is redrawn, the change reported, then
                            // the position and the document are saved in that order.
                            lvPositionen.UpdateItem(AusgewähltePosition);
                            PositionWurdeGeändert();
                            AusgewähltePosition.Save();
                            beleg.Save();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Prüft ob die übergebene Einkaufposition in einem verbuchten Einkaufsbeleg zugewiesen ist
        /// </summary>
        /// <param name="PositionID">ID der zu prüfenden Position</param>
        /// <param name="Beleg">Beleg der bearbeitet wird, bei normalen Lagerorten immer aktueller Beleg, bei Sammellagerorten immer Sammelbeleg</param>
        /// <returns>True wenn verbucht, sonst False</returns>
        public static bool CheckPos4Verbucht(int PositionID, IBeleg Beleg)
        {
            var verbucht = false;
            // Builds the parenthesised type list for the SQL IN clause: the six purchase-side
            // document types.
            var belegtypen = "(" + Util.Tuple2String(new List<int> { (int)BelegTyp.Einkaufsangebot, (int)BelegTyp.Einkaufauftrag, (int)BelegTyp.Einkaufsrechnung, (int)BelegTyp.Einkaufsgutschrift, (int)BelegTyp.Lieferschein, (int)BelegTyp.Wareneingang }, ",") + ")";
            // Checks whether any purchase position linked to the given order position lies in one
            // of those documents that counts as done.
            var reader = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*)>0 FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp IN" + belegtypen +
                (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ?
                    "AND eb.bVerbucht = 1"
                    : "AND (eb.bVerbucht =1 OR eb.Druckstatus =1 OR eb.bGebucht =1)") +
                " WHERE eap.BestellungArtikelPositionenID=" + PositionID.ToString());
            // A null scalar leaves the result false.
            if (reader != null)
                verbucht = Convert.ToBoolean(reader);
            //wenn Sonderberechtigung greift kann der Beleg gelöscht werden
            if (verbucht && !Beleg.Verbucht)
                if (User.Current.RolePermission("47", RoleAccess.Modify))
                    verbucht = false;
            return verbucht;
        }

        /// <summary>
        /// Überprüft die Vorbedingung für Schlussrechnungen.
        /// </summary>
        /// <param name="Beleg">Der zu überprüfende Beleg.</param>
        /// <param name="Benachrichtigen">Ob eine Meldung ausgegeben werden soll.</param>
        /// <returns>Wenn <paramref name="Beleg"/> eine Schlussrechnung ist, ob bereits alle Bestellungspositionen des Einkauftrags überführt wurden; sonst true.</returns>
        internal static bool Überprüfe_SRE(IBeleg Beleg, bool Benachrichtigen)
        {
            // Only final invoices are checked; every other type passes.
            if (Beleg.TypSchlüssel == TypSchlüssel.Schlussrechnung)
            {
                var rdy = true;
                // Column 0 counts the document's positions linked to order positions, and column 1
                // counts those whose order quantity differs from the invoiced quantity. Column 2
                // is not read.
                var r = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT COUNT(*) AS Cnt, IFNULL(SUM(IF(b.fpMenge<>b.fpInRechnung,1,0)),0) AS nichtKomplettHB, IFNULL(SUM(IF(e.fpMenge<>e.fpInRechnung,1,0)),0) AS nichtKomplettFB " +
                    "FROM einkaufartikelpositionen e JOIN bestellungartikelpositionen b ON b.BestellungartikelpositionenID=e.BestellungartikelpositionenID WHERE e.BelegID=" + Beleg.ID);
                try
                {
                    if (r.Read())
                    {
                        // Ready only with at least one position and no incomplete one. For
                        // example, three positions with one order line of quantity 10 and 8
                        // invoiced gives column 1 = 1 and so false. A document without linked
                        // positions gives 0 and also false.
                        rdy = (r.GetInt32(0) > 0) && (r.GetInt32(1) == 0);
                        if (!rdy & Benachrichtigen)
                            ZephirEvents.Notification(Sprachtools.Translate("Der Auftrag für diese Schlussrechnung wurde noch nicht komplett überführt."), Sprachtools.S_Hinweis);
                    }
                }
                finally
                {
                    // The reader is disposed even when reading or notifying throws.
                    r.Dispose();
                }
                // If the reader returns no row, rdy keeps its initial value true.
                return rdy;
            }
            return true;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from the finalizer
            // path.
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
