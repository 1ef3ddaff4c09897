/*
 * Event handlers of the document edit form that react when the user changes the business partner,
 * total weight, project, tax location, a tax key or the first sales representative. The partner
 * handler does most of the work: it checks the credit limit, picks a contact, may reload position
 * texts in a new language, fills the billing address and may convert a prospect to a customer. It
 * then writes partner and contact into beleg, may move positions to a new delivery address, and
 * refreshes the header controls, currency, tax keys and withholding tax. The isLoading flag is
 * shared by all handlers: they skip their work while it is set, and the partner handler sets it
 * around its own control assignments and the save. The project handlers work as a pair:
 * ContentChanged only raises projektGeändert, and Validating later asks whether to apply the
 * project to all article positions.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
//
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.ZephirEinrichtung;
using FiBuModul;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Base;
//
using DatabaseLibrary;
using DatabaseLibrary.Base;
//
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Stückliste;
using WaWi.Artikel;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Zusammenfassung für BelegEditForm.
    /// </summary>
    public partial class BelegEditFormularBase : WindowsControlLibrary.Base.ZephirBaseForm2, IBelegFormular
    {
        #region Events

        /// <summary>
        /// Runs only in edit mode, outside loading and outside a call already in progress. The new
        /// partner is read from ucGeschäftspartner, compared with beleg.Geschäftspartner, and then
        /// written into the document together with the chosen contact. An ApplicationException from
        /// any step after the credit check is caught at the end and shown as a notification. The
        /// position list is refreshed and the reentrancy flag is reset after that catch.
        /// </summary>
        private void ucGeschäftspartner_AndererGeschäftspartnerAusgewählt(object sender, EventArgs e)
        {
            #region Beschreibung

            /*  Unterscheidet sich ob neue GP oder nicht.
             *  Bei einem neuen GP werden die GP-spezifischen Daten aus
             *  gefüllt.(Kreditlimit, Steuerschlüssel,Mahnkosten...), um auf
             *  einen evtl. anderen Ansprechpartner zu kommen muss dieser erst aus der
             *  Anspechpartnerpicker geholt werden.
             *  Wird diese Methode aufgrund einer Kreditlimitüberschreitung erneut
             *  angestoßen, muss auch die Kreditlimitüberprüfung erneut durchgeführt werden.
             *  Dafür sorgt die Variable ändereGP.
             *  Hierauf wird innerhalb der Kreditlimitüberprüfung innerhalb des
             *  Formularcadmodus geprüft.
             *  Wenn nicht der Default Ansprechpartner des Kunden gewählt wird, wird
             *  auf den hinterlegten Ansprechpartner geprüft, ob dieser noch im
             *  gültigen Zeitraum ist.
             */

            #endregion Beschreibung

            if (inGPPickerValidating || isLoading || !editiermodus) return;

            // Set before any work, so any nested call of this handler while the controls below are
            // assigned returns at once instead of running the partner change a second time.
            inGPPickerValidating = true;

            // Declared outside the partner block because the text reload much further down reads
            // it. It stays 0 when no partner is selected.
            int sprache_gp_new = 0;

            try
            {
            try
            {
                #region Kreditlimit

                // The credit check runs only when a partner is selected. On failure the partner is
                // removed from the picker, so everything below sees a null partner and clears the
                // document's partner.
                if (ucGeschäftspartner.Geschäftspartner != null)
                    Base.Belege.KreditlimitTest(beleg, ucGeschäftspartner.Geschäftspartner);

                #endregion Kreditlimit
            }
            catch (ZephirIllegalOperationException err)
            {
                // Kreditlimit überschritten
                ucGeschäftspartner.Geschäftspartner = null; //nicht zugelässigen GP wieder rauswerfen
                ZephirEvents.Notification(err.Message);
            }

            // Taken after the credit check, so it is null if that check rejected the partner.
            // alteGeschäftspartner is the partner the document still holds before this change.
            Geschäftspartner.Geschäftspartner tempGeschäftspartner = ucGeschäftspartner.Geschäftspartner;
            Geschäftspartner.Geschäftspartner alteGeschäftspartner = beleg.Geschäftspartner;

            #region ändereGP?

            // Becomes true only when the user answers Yes to the language question. It is read
            // later and takes effect only when beleg.Editiermodus is set.
            bool sprachabfrage = false;

            // && binds tighter than ||, so the test is "old partner exists and differs from the
            // new one" or "no old partner and a new one exists". If both are null, ändereGP keeps
            // its previous value. This handler only ever sets it to true.
            if (alteGeschäftspartner != null && !alteGeschäftspartner.Equals(tempGeschäftspartner)
                || (tempGeschäftspartner != null && alteGeschäftspartner == null))
                ändereGP = true;

            #endregion ändereGP?

            if (ucGeschäftspartner.Geschäftspartner != null)
            {
                // Start from the contact the picker currently shows. It may be replaced by the
                // default contact below.
                Ansprechpartner tempAnsprechpartner = ucGeschäftspartner.Ansprechpartner;

                bool anspwählen = false;

                // A default contact is chosen when no contact is shown and either there was no old
                // partner or the partner ID differs from OnEnterGPID. It is also chosen when the
                // shown contact's KundenID belongs to another partner. Example: partner ID 12 with
                // a contact whose KundenID is 7 gives anspwählen = true.
                if (tempAnsprechpartner == null)
                    anspwählen = (alteGeschäftspartner == null || ucGeschäftspartner.Geschäftspartner.ID != ucGeschäftspartner.OnEnterGPID);
                else
                    anspwählen = (tempGeschäftspartner.ID != tempAnsprechpartner.KundenID);

                if (anspwählen)
                {
                    // The default contact depends on the document type. The result is written back
                    // to the picker so the user sees it.
                    tempAnsprechpartner = Base.Belege.AnspVorauswahl(beleg.BelegTyp, tempGeschäftspartner);
                    ucGeschäftspartner.Ansprechpartner = tempAnsprechpartner;
                }

                // Folgeabfragen: neue Sprache?
                int alteSprache = Sprache.SpracheSuchen(beleg.Geschäftspartner == null ? 0 : beleg.Geschäftspartner.Anschrift.LandID,
                                           beleg.Ansprechpartner == null ? 0 : beleg.Ansprechpartner.SprachID,
                                           beleg.Ansprechpartner == null ? "" : beleg.Ansprechpartner.Sprachkürzeliso,
                                           null, true);

                // Uses the same lookup as the old language, but with the picker's partner and the
                // possibly replaced contact. Missing values are passed as 0 or "". The result is
                // the language used for all text reloads below.
                sprache_gp_new = Sprache.SpracheSuchen(ucGeschäftspartner.Geschäftspartner == null ?
                    0 : ucGeschäftspartner.Geschäftspartner.Anschrift.LandID,
                                           tempAnsprechpartner != null ? tempAnsprechpartner.SprachID : 0,
                                           tempAnsprechpartner != null ? tempAnsprechpartner.Sprachkürzeliso : "",
                                           null, true);

                #region SprachI in Arikelpos eintragen?

                // Asked only when the language actually differs and the document has positions.
                // The default button is No, so pressing Enter keeps the current texts.
                if (alteSprache != sprache_gp_new && beleg.Positionen.Count > 0
                    && MessageBox.Show(this,
                    Sprachtools.Translate("Der neue Ansprechpartner hat eine andere Sprache. Sollen alle Artikelpositionstexte in der neuen Sprachvariante aus dem Stamm geladen werden?"),
                        Sprachtools.Translate("Ansprechpartner geändert"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    sprachabfrage = true;
                }

                #endregion SprachI in Arikelpos eintragen?

                #region Folgeabfragen für Hauptbelege

                // The billing address is filled only for main documents that are not returns. For
                // other types the billing controls are left as they are.
                if (WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(beleg.BelegTyp) &&
                    !WindowsControlLibrary.Belege.BelegTypen.IsRetourebeleg(beleg.BelegTyp))
                {
                    // If the partner names a different partner for payment (ZahlungAn), that
                    // partner becomes the billing address. Otherwise the partner itself is used.
                    if (ucGeschäftspartner.Geschäftspartner.ZahlungAn != null)
                    {
                        // isLoading is raised around the picker assignment so the form's handlers
                        // guarded by !isLoading ignore this programmatic change.
                        isLoading = true;
                        ucRechnungsadresse.Geschäftspartner = ucGeschäftspartner.Geschäftspartner.ZahlungAn;
                        isLoading = false;
                        // Purchase documents resolve the billing contact as for
                        // BestellungZiehLager, all others as for WA_AKrechnung.
                        ucRechnungsadresse.Ansprechpartner = beleg.AP_für_Belegtyp_ermitteln(WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? BelegTyp.BestellungZiehLager : BelegTyp.WA_AKrechnung, ucRechnungsadresse.Geschäftspartner);

                        #region Rechnungsadresse

                        // The texts fall back in order: billing contact, then billing partner with
                        // FirmBez1 to FirmBez3 joined without separators, then the main picker's
                        // contact, then the main partner's company name.
                        if (ucRechnungsadresse.Ansprechpartner != null)
                        {
                            tbRechnungAnspr.Text = ucRechnungsadresse.Ansprechpartner.VollName;
                            tbRechnungAdresseFirmBez.Text = ucRechnungsadresse.Ansprechpartner.Firmenname.Trim();
                        }
                        else if (ucRechnungsadresse.Geschäftspartner != null)
                        {
                            tbRechnungAnspr.Text = "";
                            tbRechnungAdresseFirmBez.Text =
                                ucRechnungsadresse.Geschäftspartner.FirmBez1 +
                                ucRechnungsadresse.Geschäftspartner.FirmBez2 +
                                ucRechnungsadresse.Geschäftspartner.FirmBez3;
                        }
                        else if (ucGeschäftspartner.Ansprechpartner != null)
                        {
                            tbRechnungAnspr.Text = ucGeschäftspartner.Ansprechpartner.VollName;
                            tbRechnungAdresseFirmBez.Text = ucGeschäftspartner.Ansprechpartner.Firmenname.Trim();
                        }
                        else
                        {
                            tbRechnungAnspr.Text = "";
                            tbRechnungAdresseFirmBez.Text = ucGeschäftspartner.Geschäftspartner.Firmenname.Trim();
                        }

                        #endregion Rechnungsadresse
                    }
                    else
                    {
                        isLoading = true;
                        ucRechnungsadresse.Geschäftspartner = ucGeschäftspartner.Geschäftspartner;
                        isLoading = false;
                        ucRechnungsadresse.Ansprechpartner = beleg.AP_für_Belegtyp_ermitteln(WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? BelegTyp.BestellungZiehLager : BelegTyp.WA_AKrechnung, ucRechnungsadresse.Geschäftspartner);

                        #region Rechnungsadresse

                        // Here the billing partner is the selected partner itself. Without a
                        // billing contact, the main picker's contact name and company are used, or
                        // only the partner's company name when there is no contact.
                        if (ucRechnungsadresse.Ansprechpartner != null)
                        {
                            tbRechnungAnspr.Text = ucRechnungsadresse.Ansprechpartner.VollName;
                            tbRechnungAdresseFirmBez.Text = ucRechnungsadresse.Ansprechpartner.Firmenname.Trim();
                        }
                        else
                        {
                            tbRechnungAnspr.Text = ucGeschäftspartner.Ansprechpartner != null ?
                                ucGeschäftspartner.Ansprechpartner.VollName : "";
                            tbRechnungAdresseFirmBez.Text = ucGeschäftspartner.Ansprechpartner != null ?
                                ucGeschäftspartner.Ansprechpartner.Firmenname.Trim() :
                                    ucGeschäftspartner.Geschäftspartner.Firmenname.Trim();
                        }

                        #endregion Rechnungsadresse
                    }
                }

                #endregion Folgeabfragen für Hauptbelege
            }
            #region Werte übernehmen

            // Runs for every outcome above, including a null partner, and before the partner and
            // contact are written into beleg further down.
            WerteÜbernehmen();

            #endregion Werte übernehmen

            #region Folgeabfragen und Ansprechpartner zuweisung

            // Only asked for an Interessent, and not for WA_Auftrag or WA_Nachlass. Cancel, or a
            // failed conversion, clears the picker and tempGeschäftspartner, so the document's
            // partner is cleared below.
            if (tempGeschäftspartner != null /*Interessent -> Kunde?*/
                && tempGeschäftspartner.Status == FiBuModul.Base.GeschäftspartnerStatus.Interessent
                && beleg.BelegTyp != BelegTyp.WA_Auftrag && beleg.BelegTyp != BelegTyp.WA_Nachlass)
            {
                if (MessageBox.Show(this,
                       Sprachtools.Translate("Sie versuchen einen Auftrag für einen Interessenten anzulegen. Möchten Sie den Status von Interessent in Kunde ändern?"),
                    Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    try
                    {
                        tempGeschäftspartner.QueryEditmode();
                        tempGeschäftspartner.Status = FiBuModul.Base.GeschäftspartnerStatus.Standard;
                        tempGeschäftspartner.GeschäftpartnerTypWandeln(tempGeschäftspartner.Status);
                        tempGeschäftspartner.LeaveEditmode();
                    }
                    catch (ApplicationException err)
                    {
                        ucGeschäftspartner.Geschäftspartner = null;
                        tempGeschäftspartner = null;
                        ZephirEvents.Notification(err);
                    }
                }
                else
                {
                    // Cancel rejects the prospect. The picker and tempGeschäftspartner are
                    // cleared, so the next block removes the partner from the document.
                    ucGeschäftspartner.Geschäftspartner = null;
                    tempGeschäftspartner = null;
                }
            }

            #region GP leer

            // With no partner, the document's contact and partner and the billing address are
            // cleared. The header texts are blanked in the UI section further down.
            if (tempGeschäftspartner == null)
            {
                beleg.Ansprechpartner = null;
                beleg.Geschäftspartner = null;
                ucRechnungsadresse.Geschäftspartner = null;
                ucRechnungsadresse.Ansprechpartner = null;
                tbRechnungAnspr.Text = "";
            }

            #endregion GP leer

            else if (ucGeschäftspartner.Ansprechpartner != null)
            {
                // The same partner is still assigned, so only the contact is replaced and the
                // partner setter is not triggered again.
                if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.ID == tempGeschäftspartner.ID)
                {
                    beleg.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
                }
                else
                {
                    //temporären Wert anheften, damit beim setzen des Belegskunden der Informationsfluss überhaupt ordnungsgemäß erfolgt, gerade auch bei Basisartikel
                    beleg.TempAnsprechpartner = ucGeschäftspartner.Ansprechpartner;
                    beleg.Geschäftspartner = tempGeschäftspartner;

                    beleg.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
                    beleg.TempAnsprechpartner = null;
                }
            }
            else
            {
                // Without a contact the contact-related fields are cleared before the partner is
                // assigned, so no text of the previous contact remains on the document.
                beleg.Ansprechpartner = null;
                beleg.LieferantenAnsp = "";
                beleg.Geschäftspartner = tempGeschäftspartner;
            }

            #region Lieferanschrift umschreiben?

            #region Lieferanschrift umschreiben?

            // Asked only for customers, when the first delivery address belongs to another
            // partner, article positions exist, and the document is neither an invoice nor a
            // credit note.
            if (beleg.Lieferanschriften.Count > 0
                && ucGeschäftspartner.Geschäftspartner is Kunden
                && !DatensatzToolkit.Vergleich(beleg.Lieferanschriften[0].Geschäftspartner, ucGeschäftspartner.Geschäftspartner)
                && beleg.ArtikelPositionen.Count > 0
                && !WindowsControlLibrary.Belege.BelegTypen.IsRechnungsbeleg(beleg.BelegTyp)
                && !WindowsControlLibrary.Belege.BelegTypen.IsGutschriftbeleg(beleg.BelegTyp)
               )
            {
                DialogResult res = System.Windows.Forms.MessageBox.Show(this,
                    Sprachtools.Translate("Sie haben den Kunden geändert. Sollen alle Positionen auf die neue Lieferanschrift umgeschrieben werden?"),
                    Sprachtools.Translate("Kunde geändert"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == res)
                {
                    // Every article position gets the document's default delivery address and is
                    // saved one by one. The list is then refilled from the document so the new
                    // addresses are shown.
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Lieferanschrift = beleg.GetDefaultLieferanschrift();
                        pos.Save();
                    }
                    this.lvPositionen.FillListview(beleg, false);
                }
            }

            #endregion Lieferanschrift umschreiben?

            #endregion Lieferanschrift umschreiben?

            //UI----
            if (tempGeschäftspartner != null)
            {
                // At most one of the two warnings is shown. The currency warning and the currency
                // text update happen only when the partner is not tax-free without a tax key.
                if (WindowsControlLibrary.Belege.MwStBerechungsart.IstOhneSteuern(tempGeschäftspartner.MwStBerechungsart)
                    && tempGeschäftspartner.Steuerschlüssel == null)
                {
                    ZephirEvents.Notification(
                        Sprachtools.Translate("Für {0} {1} wird keine Mehrwertsteuer berechnet und es ist noch kein Steuerschlüssel hinterlegt. Achten Sie bitte darauf, im Belegkopf entsprechende Steuerschlüssel einzutragen.",
                        new object[] { beleg.GeschäftspartnerBez, tempGeschäftspartner.Nummer }),
                                Sprachtools.Translate("Achtung: Keine Mehrwertsteuer"));
                }
                else if (tempGeschäftspartner.WaehrungID != User.Current.Mandant.WährungID)
                {
                    ZephirEvents.Notification(
                        Sprachtools.Translate("Der ausgewählte {0} hat eine abweichende Währung. Achten Sie bitte darauf im Belegkopf entsprechende Steuerschlüssel zu hinterlegen.",
                        new object[] { beleg.GeschäftspartnerBez }),
                                Sprachtools.Translate("Achtung: Abweichende Währung"));

                    tbWährung.Text = WährungAnzeige;
                }

                #region Belegadresse UI

                // Joins the three name parts with a single space and skips empty parts. Example:
                // "Müller", "", "GmbH" gives "Müller GmbH".
                tbFirmenbez.Text = beleg.LieferantenBez + (String.IsNullOrEmpty(beleg.LieferantenBez2) ? "" : " " + beleg.LieferantenBez2)
                    + (String.IsNullOrEmpty(beleg.LieferantenBez3) ? "" : " " + beleg.LieferantenBez3);
                tbLieferantAnsp.Text = beleg.LieferantenAnsp;
                ucAnschrift.Anschrift = beleg.Anschrift;

                #endregion Belegadresse UI

                #region Payment

                // These controls are read back from beleg, because the partner assignment above
                // may have changed payment terms, due dates, dates and delivery flags.
                cobZahlungsart.SelectedItem = beleg.Zahlungsart;
                ucZahlungbedingungen.Zahlungsbedingung = beleg.Zahlungsbedingung;
                dateFällig.ZephirValue = beleg.FälligkeitsDatum;
                dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;
                datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;
                dateBeleg.ZephirValue = beleg.BelegDatum;
                cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
                cbDirektlieferung.Checked = beleg.DirektLieferung;
                cbNurKomplettlieferung.Checked = beleg.KomplettLieferung;

                #endregion Payment

                #region Kosten

                ucDefaultKostenstelle.Kostenstelle = beleg.DefaultKostenstelle;
                ucDefaultKostenträger.Kostenstelle = beleg.DefaultKostenträger;

                #endregion Kosten

                #region Betreuer

                // The contact's account manager wins when it is set (> 0). Otherwise the partner's
                // manager is applied whenever it is > 0 and differs from the picker's value; an
                // empty picker (0) is one such case.
                if (beleg.Ansprechpartner != null && beleg.Ansprechpartner.BetreuerID > 0)
                {
                    ucBetreuer.DatensatzID = beleg.Ansprechpartner.BetreuerID;
                }
                else if (beleg.Geschäftspartner != null && ucBetreuer.DatensatzID == 0 &&
                    beleg.Geschäftspartner.BetreuerID > 0)
                {
                    ucBetreuer.DatensatzID = beleg.Geschäftspartner.BetreuerID;
                }
                else if (beleg.Geschäftspartner != null && ucBetreuer.DatensatzID != beleg.Geschäftspartner.BetreuerID &&
                    beleg.Geschäftspartner.BetreuerID > 0)
                {
                    ucBetreuer.DatensatzID = beleg.Geschäftspartner.BetreuerID;
                }

                #endregion Betreuer

                #region Währung

                /*  Ist der Beleg noch neu und gibt es noch keine Positionen,
                 *  kann die Währung aus dem GP gelesen werden.
                 */

                if (beleg.Positionen.Count == 0)
                {
                    buKurs.Tag = beleg.Währung;
                    buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + beleg.Währung.Kurzbez;
                    laWährung.Tag = true;
                    tbKurs.Value = beleg.Kurs;
                    tbKurs.Tag = beleg.Kurs;
                    cobWährung.SelectedID = beleg.Währung.ID;
                }
                else if (beleg.Währung.ID != tempGeschäftspartner.WaehrungID)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die Währung des Geschäftspartners kann nicht übernommen werden, da schon Positionen vorhanden sind. Erstellen Sie bitte ggf. einen neuen Beleg."),
                        Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                #endregion Währung

                #region Verkaufsinfo

                // Refreshes the price list, representatives, print settings and delivery addresses
                // from the values the partner assignment put into beleg.
                cobPreisliste.SelectedIndex = beleg.PreisListe;
                ucVertreter1.Vertreter = beleg.DefaultVertreter1;
                ucVertreter2.Vertreter = beleg.DefaultVertreter2;
                tbVertreterAnteil2.Value = beleg.DefaultVertreterAnteil2;
                ucBelegDruckeinstellungen.Flags = (int)beleg.BelegDruckeinstellungen;
                GPLieferanschriftupdate();
                LieferanschriftenLaden();

                #endregion Verkaufsinfo

                #region (optionaler) Artikelupdate

                /*  Beim Wechsel des Editiermodus wird kein Artikelupdate ausgeführt
                 *  (beleg.Editiermodus hier nötig!), da sich hier (bei der
                 *  Wertzuweisung an den Beleg) grundsätzlich das Lieferdatum ändert.
                 */

                if (beleg.Editiermodus)
                {
                    if (sprachabfrage)
                    {
                        // Article positions are handled by their class. BasisArtikelPosition with
                        // an article and FolgeArtikelPosition reload their short, long and name
                        // texts. A BasisArtikelPosition without an article that is a parts list
                        // reloads only its short text. Other position types are left unchanged.
                        foreach (IPosition pos in beleg.Positionen)
                        {
                            if (pos is IArtikelPosition) //alle Artikelpositionen
                            {
                                BasisArtikelPosition apos = pos as BasisArtikelPosition;

                                if (apos != null && apos.Artikel != null)
                                {
                                    // Short and long texts are reloaded only when the article has
                                    // a base article. Both are looked up in sprache_gp_new, with
                                    // the contact's ISO and CSV language codes as further keys.
                                    if (apos.Artikel.BasisArtikel != null)
                                    {
                                        //Neuer Geschäftspartner << beleg.Geschäftspartner <<
                                        //Sprache beleg.Ansprechpartner.SprachID
                                        apos.KurzText = Base.Belege.SprachTextHolen(apos.Artikel.BasisArtikel.KurzBeschreibung,
                                                                    sprache_gp_new,
                                                                    beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                    beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                        apos.LangText = Base.Belege.SprachTextHolen(apos.Artikel.BasisArtikel.LangBeschreibung,
                                                                    sprache_gp_new,
                                                                    beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                    beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    }

                                    // If there is no partner or contact, or the contact speaks the
                                    // client's own language, the master names are restored and
                                    // both language variants are cleared.
                                    if (beleg.Geschäftspartner == null ||
                                        beleg.Ansprechpartner == null ||
                                        (beleg.Ansprechpartner != null && beleg.Ansprechpartner.SprachID == User.Current.Mandant.SprachID))
                                    {
                                        //arg.Artikelbez 1+2 zuweisen
                                        apos.Bezeichnung1 = apos.Artikel.Bezeichnung;
                                        apos.Bezeichnung2 = apos.Artikel.Beschreibung;
                                        apos.ArtikelbezeichnungSprachvariante = "";
                                        apos.Artikelbezeichnung2Sprachvariante = "";
                                    }
                                    else if (beleg.Geschäftspartner != null && beleg.Ansprechpartner != null)
                                    {
                                        // Title text positions keep their names. If a variant is
                                        // found, Bezeichnung1 is blanked so the variant is shown.
                                        // If none is found (null), the variant is set to "" and
                                        // the master name is restored.
                                        if (apos.Artikel.ArtikelbezeichnungSprachvarianten != null && apos.PositionsTyp != PositionsTyp.Titeltext)
                                        {
                                            string s2 = Base.Belege.SprachTextHolen(apos.Artikel.ArtikelbezeichnungSprachvarianten, sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                            apos.ArtikelbezeichnungSprachvariante = s2 != null ? s2 : "";
                                            apos.Bezeichnung1 = s2 != null ? "" /*Sprachvariante wird angezeigt */ : apos.Artikel.Bezeichnung;
                                        }

                                        if (apos.Artikel.Artikelbezeichnung2Sprachvarianten != null && apos.PositionsTyp != PositionsTyp.Titeltext)
                                        {
                                            string s2 = Base.Belege.SprachTextHolen(apos.Artikel.Artikelbezeichnung2Sprachvarianten, sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                            apos.Artikelbezeichnung2Sprachvariante = s2 != null ? s2 : "";
                                            apos.Bezeichnung2 = s2 != null ? "" /*Sprachvariante wird angezeigt */ : apos.Artikel.Beschreibung;
                                        }
                                    }
                                }
                                else if (apos != null && pos.PositionsTyp == PositionsTyp.Stueckliste)
                                {
                                    // Stücklistensprachmasche
                                    Stückliste.Stückliste stp = Stückliste.Stückliste.Find_Org_Stüli(User.Current, 0, apos.Stückliste.SL_Nummer);
                                    if (stp != null)
                                    {
                                        MehrsprachenText fs = new MehrsprachenText(stp.SL_LangtextID);
                                        apos.KurzText = Base.Belege.SprachTextHolen(fs, sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                    }
                                }
                                else
                                {
                                    // Same rules as for BasisArtikelPosition, but without the
                                    // title text exclusion.
                                    FolgeArtikelPosition folgeP = pos as FolgeArtikelPosition;
                                    if (folgeP != null && folgeP.Artikel != null)
                                    {
                                        if (folgeP.Artikel.BasisArtikel != null)
                                        {
                                            //Neuer Geschäftspartner << beleg.Geschäftspartner <<
                                            //Sprache beleg.Ansprechpartner.SprachID
                                            folgeP.KurzText = Base.Belege.SprachTextHolen(folgeP.Artikel.BasisArtikel.KurzBeschreibung,
                                                                        sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                        beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                            folgeP.LangText = Base.Belege.SprachTextHolen(folgeP.Artikel.BasisArtikel.LangBeschreibung,
                                                                        sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "",
                                                                        beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                        }

                                        if (beleg.Geschäftspartner == null ||
                                            beleg.Ansprechpartner == null ||
                                            (beleg.Ansprechpartner != null && beleg.Ansprechpartner.SprachID == User.Current.Mandant.SprachID))
                                        {
                                            //arg.Artikelbez 1+2 zuweisen
                                            folgeP.Bezeichnung1 = folgeP.Artikel.Bezeichnung;
                                            folgeP.Bezeichnung2 = folgeP.Artikel.Beschreibung;
                                            folgeP.ArtikelbezeichnungSprachvariante = "";
                                            folgeP.Artikelbezeichnung2Sprachvariante = "";
                                        }
                                        else if (beleg.Geschäftspartner != null && beleg.Ansprechpartner != null)
                                        {
                                            if (folgeP.Artikel.ArtikelbezeichnungSprachvarianten != null)
                                            {
                                                string s2 = Base.Belege.SprachTextHolen(folgeP.Artikel.ArtikelbezeichnungSprachvarianten, sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                                folgeP.ArtikelbezeichnungSprachvariante = s2 != null ? s2 : "";
                                                folgeP.Bezeichnung1 = s2 != null ? "" /*Sprachvariante wird angezeigt */ : folgeP.Artikel.Bezeichnung;
                                            }

                                            if (folgeP.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                                            {
                                                string s2 = Base.Belege.SprachTextHolen(folgeP.Artikel.Artikelbezeichnung2Sprachvarianten, sprache_gp_new, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                                                folgeP.Artikelbezeichnung2Sprachvariante = s2 != null ? s2 : "";
                                                folgeP.Bezeichnung2 = s2 != null ? "" /*Sprachvariante wird angezeigt */ : folgeP.Artikel.Beschreibung;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Saving under isLoading keeps the form's change handlers quiet during the
                    // save. The finally block resets the flag even if Speichern throws.
                    isLoading = true;
                    try
                    {
                        Speichern();
                    }
                    finally
                    {
                        isLoading = false;
                    }
                }

                #endregion (optionaler) Artikelupdate

                #region FakturaNotizen ausgeben

                // Billing notes of the partner are shown in a modal window before the handler
                // continues. The window is disposed after it closes.
                if (tempGeschäftspartner.FakturaNotizen != "")
                {
                    using (EventLogWindow el = new EventLogWindow(tempGeschäftspartner.FakturaNotizen, Sprachtools.Translate("Fakturahinweis")))
                    {
                        el.ShowDialog(this);
                    }
                }

                #endregion FakturaNotizen ausgeben
            }
            else
            {
                // With no partner, only the company name and contact texts are blanked here. The
                // tax and refresh steps below still run.
                tbFirmenbez.Text = "";
                tbLieferantAnsp.Text = "";
            }

            #region Quellensteuer / Steuerausweis

            // Applied whenever the document has a partner with a tax key, including the case where
            // the partner did not change.
            if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.Steuerschlüssel != null)
                beleg.SteuerschlüsselTest(beleg.Geschäftspartner.Steuerschlüssel.ID);

            // The message only informs the user; there is no choice, and the recalculation always
            // follows when withholding tax is possible and positions exist.
            if (fibuParam.Quellensteuermöglich && this.beleg.Positionen.Count > 0)
            {
                MessageBox.Show(this,
               Sprachtools.Translate("Sie haben den Geschäftspartner geändert. Die Quellensteuerpositionen werden neu berechnet."),
                    Sprachtools.Translate("Warnung"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                Quellensteuerneuberechnung();
            }

            #endregion Quellensteuer / Steuerausweis

            SteuerschlüsselMaskenladen();

            #region Steuerschlüssel in Artikelpositionen korrigieren

            // "changed" starts true and turns false at the first article position whose tax key is
            // set and differs from the partner's. Positions without a tax key are ignored. The
            // update runs only when such a mismatch exists.
            if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.Steuerschlüssel != null && beleg.Positionen.Count > 0)
            {
                bool changed = true;
                foreach (IArtikelPosition aPos in this.Beleg.ArtikelPositionen)
                {
                    if (aPos.Steuerschlüssel != null && aPos.Steuerschlüssel.ID != this.beleg.Geschäftspartner.Steuerschlüssel.ID)
                    {
                        changed = false;
                        break;
                    }
                }
                if (!changed)
                {
                    // Finds the first of the three tax key pickers that holds the partner's key
                    // and updates the positions from it. If none holds it, the positions are left
                    // unchanged.
                    SteuerschlüsselPicker sp = null;
                    if (this.ucSteuerSchlüssel1.Steuerschlüssel != null &&
                        ucSteuerSchlüssel1.Steuerschlüssel.ID == beleg.Geschäftspartner.Steuerschlüssel.ID)
                        sp = ucSteuerSchlüssel1;
                    else if (this.ucSteuerSchlüssel2.Steuerschlüssel != null &&
                        ucSteuerSchlüssel2.Steuerschlüssel.ID == beleg.Geschäftspartner.Steuerschlüssel.ID)
                        sp = ucSteuerSchlüssel2;
                    else if (this.ucSteuerSchlüssel3.Steuerschlüssel != null &&
                        ucSteuerSchlüssel3.Steuerschlüssel.ID == beleg.Geschäftspartner.Steuerschlüssel.ID)
                        sp = ucSteuerSchlüssel3;

                    if (sp != null)
                        Steuerschlüsselaktualisieren(sp);
                }
            }

            #endregion Steuerschlüssel in Artikelpositionen korrigieren

            #endregion Folgeabfragen und Ansprechpartner zuweisung
            }
            catch (ApplicationException err)
            {
                // Only the message text is shown. Any change already made before the exception
                // stays in place.
                ZephirEvents.Notification(err.Message);
            }

            lvPositionen.RefreshItems();

            inGPPickerValidating = false;
        }

        /// <summary>
        /// Ignored while loading. Otherwise the current unit is remembered in eOldEinheit, and the
        /// weight in that unit is written to the document.
        /// </summary>
        private void ucGewichtGesamt_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                eOldEinheit = ucGewichtGesamt.Einheit;
                beleg.Gesamtgewicht = ucGewichtGesamt.WertEinheit;
            }
        }

        /// <summary>
        /// Only records that the user changed the project while article positions exist.
        /// Programmatic changes and empty documents are ignored, and the question is asked in
        /// ucProjekt_Validating.
        /// </summary>
        private void ucProjekt_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading && beleg.ArtikelPositionen.Count != 0 &&
                (sender as BasePicker).VonUserGeändert)
            {
                projektGeändert = true;
            }
        }

        /// <summary>
        /// Yes writes the picker's project to every article position, saves each one and marks the
        /// document modified. No keeps the positions and drops the pending change. Cancel stops
        /// focus from leaving the picker and keeps projektGeändert, so the question is asked again
        /// at the next validation.
        /// </summary>
        private void ucProjekt_Validating(object sender, CancelEventArgs e)
        {
            if (!projektGeändert || beleg.ArtikelPositionen.Count == 0)
                return;

            DialogResult result = MessageBox.Show(
                this,
                Sprachtools.Translate("Das Projekt wurde geändert. Sollen alle Positionen auf dieses Projekt umgeschrieben werden? "),
                Sprachtools.S_Achtung,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);

            switch (result)
            {
                case DialogResult.Yes:
                    projektGeändert = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Projekt = ucProjekt.Projekt;
                        pos.Save();
                    }
                    beleg.SetModified();
                    lvPositionen.RefreshItems();
                    break;

                case DialogResult.No:
                    projektGeändert = false;
                    break;

                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Only for main documents with positions, and only if the user answers Yes, is withholding
        /// tax recalculated for every position.
        /// </summary>
        private void ucOrtQStGwSt_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (!isLoading && beleg.Positionen.Count > 0
                && WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(beleg.BelegTyp)
                && DialogResult.Yes == MessageBox.Show(this,
                Sprachtools.Translate("Der Ort wurde geändert. Soll die Quellensteuer neuberechnet werden für jede Position?"),
                    Sprachtools.Translate("Ortsänderung"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        )
                Quellensteuerneuberechnung();
        }

        /// <summary>
        /// Skipped while steuerschlüsselMaskenladen is set, so filling the tax key pickers from the
        /// document does not rewrite the positions. The picker that raised the event is passed on,
        /// so its key is the one applied.
        /// </summary>
        private void ucSteuerSchlüssel_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (!isLoading && !steuerschlüsselMaskenladen
                 && beleg.ArtikelPositionen.Count > 0)
            {
                SteuerschlüsselPicker sp = sender as SteuerschlüsselPicker;
                Steuerschlüsselaktualisieren(sp);
            }
        }

        /// <summary>
        /// Only records a user change of the first representative while article positions exist.
        /// Programmatic changes and empty documents leave vertreterchanged1 untouched.
        /// </summary>
        private void ucVertreter1_ContentChanged(object sender, System.EventArgs e)
        {
            if (!isLoading && beleg.ArtikelPositionen.Count != 0 &&
                (sender as BasePicker).VonUserGeändert)
            {
                vertreterchanged1 = true;
            }
        }
        #endregion
    }
}
