/*
 * Drives the document edit form: it enables or hides toolbar, menu and context-menu entries,
 * copies the mask's controls back into the document, and handles the form's buttons and
 * checkboxes. UpdateButtons reads edit mode, edit permission, protected billing values and the
 * current position selection, and is called again after state changes such as Verwerfen.
 * WerteÜbernehmen validates every control before writing anything and turns the currency cache on
 * only while it copies. The closed and archive checkbox handlers share the isLoading flag to stop
 * re-entry while Abschließen or Archivieren runs. WarenrestInAbrufRückpflegen reaches into a frame
 * contract, locks it if it is not locked yet, corrects the called-off quantity and saves it.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : WindowsControlLibrary.Base.ZephirBaseForm2, WaWi.Belege.Interfaces.IBelegFormular
    {
        #region Events für Entity Belege (Beleg) -----------------------------------------------

        /// <summary>
        /// Steuerung der Buttons zu diesem Beleg.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Returns early once the form is disposed, so that late calls from event handlers
            // touch no disposed controls.
            if (IsDisposed)
                return;

            // While löschen is set, this whole block is skipped and only the predecessor and Excel
            // export entries below are updated.
            if (!löschen)
            {
                //Positionen zufügen muss sichtbar sein
                tsNeuDropDown.Enabled = (editiermodus && PermSet.Edit && !beleg.Abgeschlossen);
                

                // Documents that are not main documents lose the article-inserting entries in both
                // menu copies. Nothing in this method makes them visible again.
                if (!WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                {
                    miKatalogartikel.Visible = false;
                    miKonditionsartikel.Visible = false;
                    miBeistellung.Visible = false;
                    miStückliste.Visible = false;
                    miArtikel.Visible = false;
                    miKatalogartikel2.Visible = false;
                    miKonditionsartikel2.Visible = false;
                    miBeistellung2.Visible = false;
                    miStückliste2.Visible = false;
                    miArtikel2.Visible = false;
                }

                // Two blocks below recompute ctmenuenabled in turn. Traced case by case, its final
                // value is true only when Beleg.Editiermodus is on, edit permission is present and
                // the billing values are not protected.
                bool ctmenuenabled = true;
                if (Beleg.FakturawerteGeschützt || !PermSet.Edit)
                {
                    ctmenuenabled = false;
                    // dropDown decides whether the single tsÜbernehmen button or
                    // tsÜbernehmenDropDown is in use, and only that one is switched.
                    if (!dropDown)
                        tsÜbernehmen.Enabled = false;
                    else tsÜbernehmenDropDown.Enabled = false;
                }
                else
                {
                    // When the values are unprotected but editiermodus is off, nothing changes
                    // here and the second block decides.
                    if (editiermodus)
                    {
                        ctmenuenabled = true;
                        if (!dropDown)
                        {
                            tsÜbernehmen.Enabled = true;
                            tsÜberführen.Enabled = true;
                        }
                        else tsÜbernehmenDropDown.Enabled = true;
                    }
                }


                // Text- und Formatierungsposition muss immer ein- und ausgeblendet werden können
                if (!Beleg.Editiermodus || !PermSet.Edit)
                {
                    ctmenuenabled = false;

                    // The text and format entries are disabled without edit mode or permission.
                    // They are enabled in edit mode with unprotected values, and left as they were
                    // in edit mode with protected values.
                    miFormatPosition.Enabled = false;
                    miText.Enabled = false;
                    miFormatPosition2.Enabled = false;
                    miText2.Enabled = false;
                    if (!dropDown)
                        tsÜbernehmen.Enabled = false;
                    else tsÜbernehmenDropDown.Enabled = false;
                }
                else
                {
                    if (!Beleg.FakturawerteGeschützt)
                    {
                        miText.Enabled = true;
                        miFormatPosition.Enabled = true;
                        miFormatPosition2.Enabled = true;
                        miText2.Enabled = true;
                        ctmenuenabled = true;

                        // PermSet.Edit is already true in this branch, so the take-over control
                        // ends up enabled.
                        if (!dropDown)
                            tsÜbernehmen.Enabled = PermSet.Edit;
                        else tsÜbernehmenDropDown.Enabled = PermSet.Edit;
                    }
                }


                // The context menu is switched once, after both blocks, so it reflects their
                // combined result.
                ContextMenuItemsEnabledSetzen(ctmenuenabled);

                // Deleting needs edit permission, edit mode and a selected position. Once the
                // billing values are protected, only text positions may still be deleted.
                tsLöschen.Enabled = PermSet.Edit
                    && (editiermodus && AusgewähltePosition != null
                    && (!Beleg.FakturawerteGeschützt || AusgewähltePosition is ITextPosition));

                // Kopieren ist immer erlaubt, da Artikelpositionen 2x auf einem Beleg vorhanden sein dürfen;
                tsKopieren.Enabled = lvPositionen.SelectedIndices.Count == 1 && tsLöschen.Enabled
                    && editiermodus && !beleg.Abgeschlossen;

                // Renumbering and moving positions need edit mode and a document that is not
                // closed.
                buNummerieren.Enabled = editiermodus && !beleg.Abgeschlossen;
                buPositionDown.Enabled = editiermodus && !beleg.Abgeschlossen;
                buPositionUp.Enabled = editiermodus && !beleg.Abgeschlossen;

                // Kopieren von ArtikelPositionen verboten, wenn ein Feld (z.B. der Nettowert oder der Bruttowert) "überlaufen" würde
                if (AusgewählteArtikelPosition != null && lvPositionen.SelectedIndices.Count == 1 
                    && editiermodus && !beleg.Abgeschlossen)
                {
                    // This replaces the earlier tsKopieren value. A copy adds the position's
                    // totals a second time, so each total must stay below its control's MaxValue.
                    // Example: MaxValue 1,000,000, current net 950,000 and a position with
                    // GesamtPreis 60,000 gives 60,000 < 50,000, which is false, so copying is
                    // disabled.
                    tsKopieren.Enabled = (AusgewählteArtikelPosition.GesamtPreis < tbNettoGesamtwert.MaxValue - tbNettoGesamtwert.Value)
                                        && (AusgewählteArtikelPosition.GesamtPreisBrutto < tbBruttoGesamtwert.MaxValue - tbBruttoGesamtwert.Value);
                }

                // Vor dem Editieren Änderung verwerfen verboten
                tsVerwerfen.Enabled = tsSpeichern.Enabled = (beleg.Modified || beleg.IsNew) && PermSet.Edit;
                // Editing a position needs exactly one selected row that maps to a position; edit
                // mode is not checked here.
                tsBearbeiten.Enabled = lvPositionen.SelectedIndices.Count == 1 && AusgewähltePosition != null && PermSet.Edit;
                // Senden, Reparieren, VK-Preise, Angebotsnummer, Gültig ab aktualisieren und Proformarechnung bezahlt speichern: nur mit dem Recht zu ändern
                if (!PermSet.Edit)
                    tsSenden.Enabled = miReparieren.Enabled = miVkPreiseAktualisieren.Enabled = miAngebotsnummeraktualisieren.Enabled = miGiltabAktualisieren.Enabled = miProformaBezahlt.Enabled = false;
                // Beleg abschließen / archivieren tick the boxes, which store only in the edit mode with that right
                miAbschließen.Enabled = miArchiv.Enabled = Beleg.Editiermodus && PermSet.Edit;
                

                // Staffel für Artikelposition einfügen?
                miStaffelnEinfügen.Enabled = PermSet.Edit && !Beleg.FakturawerteGeschützt
                    && AusgewählteArtikelPosition != null && DatensatzToolkit.IsValidID(AusgewählteArtikelPosition.ArtikelID)
                    && (Beleg.BelegTyp == BelegTyp.ANFRAGE || Beleg.BelegTyp == BelegTypen.Map(BelegTyp.ANGEBOT));

                // Gebindeauswahl nur für Artikel zuschaltbar, nicht für verknüpfte Positionen
                List<Gebindeträger> Gebindeträger = null;
                // Package carriers are looked up only when the selected article position has an
                // article. Otherwise the list stays null and Gebindeträger?.Count > 0 below is
                // false.
                if (AusgewählteArtikelPosition?.Artikel != null)
                {
                    Gebindeträger = GetGebindeAuswahlträgerFürArtikel(AusgewählteArtikelPosition);
                }

                // Package choice needs edit permission and a selected article position that is not
                // a Materialzugabe, is not linked to another position (VerknuepftePositionID <= 0)
                // and has at least one package carrier.
                miGebinde.Enabled = PermSet.Edit
                    && AusgewählteArtikelPosition != null
                    && AusgewählteArtikelPosition.Positionstyp != PositionsTyp.Materialzugabe
                    && AusgewählteArtikelPosition.VerknuepftePositionID <= 0 && Gebindeträger?.Count > 0;



                // The record-change history depends only on edit permission.
                miDatensatzÄnderungen.Enabled = PermSet.Edit;

                // GAEB import needs the enableGAEB switch and a GeschäftspartnerID greater than 2.
                miGAEBimport.Enabled = enableGAEB && beleg.GeschäftspartnerID > 2;

                // The Contains check adds the price-assignment entry to the drop-down only once,
                // however often this runs. Nothing here removes it again.
                if (enableGAEB && beleg.GaebFormat != null && beleg.Positionen.Count > 0)
                {
                    if (!tsÜbernehmenDropDown.DropDownItems.Contains(miGAEBpreiseZuordnung))
                        tsÜbernehmenDropDown.DropDownItems.Add(miGAEBpreiseZuordnung);
                }
            }
            // The predecessor scan runs even while löschen is set. It stops at the first article
            // position that has a predecessor.
            bool hat_vorgäng = false;

            foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
            {
                if (apos.VorgängerPosition != null)
                {
                    hat_vorgäng = true;
                    break;
                }
            }

            // With a predecessor and at least one position, all four predecessor entries are
            // enabled. Otherwise buVorbelege and miVorbelege keep their previous state, and only
            // the context entries follow whether any positions exist.
            if (hat_vorgäng && beleg.Positionen.Count != 0)
            {
                buVorbelege.Enabled = true;
                miVorbelege.Enabled = true;
                miVorbelegeKontextmenü.Enabled = true;
                miVorbelegeKontextmenü2.Enabled = true;
            }
            else
            {
                //Vorbelege immer zeigen - sonst kann der Fehler des Nichtsichtbarseins niemals gefunden werden!
                miVorbelegeKontextmenü.Enabled = beleg.Positionen.Count > 0;
                miVorbelegeKontextmenü2.Enabled = beleg.Positionen.Count > 0;
            }

            // Excel export is enabled on every call, including while löschen is set.
            miExcelExport.Enabled = true;
            miExcelExport2.Enabled = true;
        }

        #endregion

        #region Ansprechpartner ----------------------------------------------------------------

        /// <summary>
        /// Setzt in den Items einer ListView den Text auf den Inhalt der Lieferanschrift.
        /// </summary>
        private void UpdateLieferanschriftItem(Lieferanschrift LA, ListViewItem Lvi)
        {
            // Each column is addressed through its header's Index, so Lvi must already have a
            // subitem for each of these columns, or the indexer throws.
            Lvi.SubItems[chNummer.Index].Text = LA.Nummer.ToString();
            Lvi.SubItems[chName.Index].Text = LA.Bezeichnung;
            Lvi.SubItems[chAnsprechpartner.Index].Text = LA.AnsprechpartnerName;
            Lvi.SubItems[chStraße.Index].Text = LA.Anschrift.Straße;
            Lvi.SubItems[chOrt.Index].Text = LA.Anschrift.Ort;
            // A null Transportart or Lieferbedingung shows as empty text in its column.
            Lvi.SubItems[chTransportdienst.Index].Text = LA.Transportart == null ? "" : LA.Transportart.Transportdienst.Bezeichnung;
            Lvi.SubItems[chTransportArt.Index].Text = LA.Transportart == null ? "" : LA.Transportart.ToString();
            Lvi.SubItems[chLieferbedingungen.Index].Text = LA.Lieferbedingung == null ? "" : LA.Lieferbedingung.ToString();
            Lvi.SubItems[chVersandInfo.Index].Text = LA.VersandInfo;
            // A GeschäftspartnerID of 0 leaves the customer-number column empty; any other ID is
            // turned into a customer number by lookup.
            Lvi.SubItems[chKundenID.Index].Text = LA.GeschäftspartnerID == 0 ? "" : Geschäftspartner.Geschäftspartner.Kundennummer(LA.GeschäftspartnerID);
        }

        #endregion

        #region Allgemeine Funktionen ------------------------------------------

        /// <summary>
        /// Validiert die unterschiedlichen Datumfelder.
        /// </summary>
        /// <returns>true, wenn alles in Ordnung ist, ansonsten false.</returns>
        private bool ValidateDate()
        {
            //Datumsvalidierung - nur wenn Fälligkeits- und Belegdatum gefüllt sind
            if (dateFällig.FenvitoValue != null && dateBeleg.FenvitoValue != null
                && dateFällig.FenvitoValue < dateBeleg.FenvitoValue)
            {
                // This is reached only when both dates are filled and the due date is strictly
                // earlier. Equal dates pass, and a missing date makes the method return true.
                FenvitoEvents.Notification(Sprachtools.Translate(
                    "Das Fälligkeitsdatum muss nach dem Belegdatum liegen"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Erzwingt ein Reload der Maske.
        /// </summary>
        protected override void Verwerfen()
        {
            // Reject drops the pending changes and LadeBelegkopf(true) reloads the header.
            // MaskenLaden then refills the controls from it. UpdateButtons comes last so that the
            // save and discard states match the reloaded document.
            beleg.Reject();
            beleg.LadeBelegkopf(true);

            MaskenLaden();
            UpdateButtons();
        }

        //beauftragte Menge zurück buchen
        /// <summary>
        /// Offenen Auftrag zurückbuchen wenn die Menge in einem IWR abgerufen wurde.
        /// </summary>
        /// <param name="BelegTyp">Belegtyp des neuen Beleges.</param>
        /// <param name="VorgängerBelegtyp">Typ des alten Belegs (in dem der Rest zurückgebucht werden soll).</param>
        /// <param name="Bap">Artikelposition, zu der die offene Menge zurückgebucht wird.</param>
        /// <returns>true, wenn die offene Menge zurückgebucht wird, ansonsten false.</returns>
        private bool WarenrestInAbrufRückpflegen(BelegTyp BelegTyp, BelegTyp VorgängerBelegtyp, BasisArtikelPosition Bap)
        {
            // Returns false with no change when Bap is null or the pair is neither order from
            // sales frame contract nor purchase order from purchase frame contract.
            if (Bap != null)
            {
                if ((BelegTyp == BelegTyp.AUFTRAG && VorgängerBelegtyp == BelegTyp.RAHMENAUFTRAG_VK)
                    || (BelegTyp == BelegTyp.BESTELLUNG && VorgängerBelegtyp == BelegTyp.RAHMENAUFTRAG_EK))
                {
                    // The predecessor position and its document are the frame contract whose
                    // called-off quantity is corrected.
                    IArtikelPosition vpos = Bap.VorgängerPosition;
                    IBeleg vbel = vpos.Beleg;
                    // LockState 1 is treated as already locked, either because the ID is in this
                    // document's GesperrteHauptBelegeIDs_List or because CheckEditmode returned 1.
                    // Any other value leads to QueryEditmode now and LeaveEditmode after saving.
                    int LockState = -1;

                    foreach (int id in beleg.GesperrteHauptBelegeIDs_List)
                    {
                        if (vbel.ID == id)
                        {
                            LockState = 1;
                            break;
                        }
                    }
                    if (LockState != 1) LockState = ((BelegBase)vbel).CheckEditmode();

                    if (LockState != 1) vbel.QueryEditmode();

                    decimal vbmenge = vpos.Menge;

                    // The called-off quantity is the contract quantity minus (WR1 minus this
                    // position's quantity), passed to FMath.Clamp with vbmenge and 0 as bounds.
                    // Example: vbmenge 100, WR1 30 and Bap.Menge 20 gives 100 − 10 = 90.
                    vpos.AbgerufeneMenge = FMath.Clamp(vbmenge - (WR1 - Bap.Menge), vbmenge, 0m);

                    // QuickSave writes only the called-off quantity field, using this document's
                    // row-lock token. Stock planning for the predecessor position is then booked
                    // again.
                    vpos.QuickSave(QuickSaveEnumPos.fpAbgerufeneMenge, beleg.RowLockerToken);
                    vpos.Lagerplanung_buchen(true);

                    // Jetzt die Erhalten-Checkbox zurücksetzen (bzw. setzen), wenn IWR mit Warenrest in Kombination übergeben wurde:
                    bool Erhalten = vpos.Menge == vpos.AbgerufeneMenge;
                    // WareErhalten is true exactly when the whole contract quantity has been
                    // called off, and it is assigned only when it changes. Example: 90 of 100
                    // gives false.
                    if (Erhalten != vbel.WareErhalten)
                    {
                        vbel.WareErhalten = Erhalten;
                    }

                    // The contract document is saved before edit mode is left, and the lock is
                    // released only if this method took it.
                    vbel.Save();

                    if (LockState != 1) vbel.LeaveEditmode();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wird aufgerufen, um die Felder des Belegs mit Werten aus der Maske zu belegen.
        /// </summary>
        /// <returns>true, wenn alle Eingaben akzeptiert werden, ansonsten false.</returns>
        private bool WerteÜbernehmen()
        {
            // If any control fails validation, nothing is written to the document and false is
            // returned.
            if (!ValidateAllControls(this))
                return false;

            // The current cache setting is kept so that the finally block restores it even when an
            // exception leaves the method.
            bool cachecurrency = Währung.CacheDataFromDB_Währung;

            try
            {
                Währung.CacheDataFromDB_Währung = true;

                beleg.BelegDatum = dateBeleg.FenvitoValue;
                beleg.Bearbeiter = ucBearbeiter.Mitarbeiter;
                beleg.Betreuer = ucBetreuer.Mitarbeiter;
                beleg.BruttoNetto = (BruttoNetto)cobBruttoNetto.SelectedItem;
                beleg.Notizen = tbBemerkungen.Text;
                beleg.BelegNummer = tbBelegNummer.Value;
                beleg.BelegNummer2 = tbBelegnummer2.Text;
                beleg.Zahlungsart = (ZahlungsArt)cobZahlungsart.SelectedItem;
                beleg.Fakturahinweis = tbFakturahinweis.Text;
                beleg.BelegRabatt = tbRabatt.Value;
                beleg.EnergiekostenZuschlag = tbEnergieZuschlag.Value;
                beleg.LieferantenAnsp = tbLieferantAnsp.Text;

                beleg.Zahlungsbedingung = ucZahlungbedingungen.Zahlungsbedingung;

                // Without fixed dates, negative net days would put the due date before the
                // document date. This throws rather than returning false, and the fields assigned
                // above stay set on the document.
                if (!beleg.Zahlungsbedingung.FixeTermine && (beleg.Zahlungsbedingung.NettoTage < 0))
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Das Fälligkeitsdatum darf nicht vor dem Belegdatum liegen"));
                }

                beleg.FälligkeitsDatum = dateFällig.FenvitoValue;
                beleg.FälligkeitsDatum2 = dateFällig2.FenvitoValue;

                beleg.FälligkeitsDatumBestätigt = datebestFällig.FenvitoValue;
                beleg.AUbestätigtAm = dateAuftragsbestätigung.FenvitoValue;

                // The three tax keys fill slots 0 to 2 of Steuerschlüssel.
                beleg.Steuerschlüssel[0] = ucSteuerSchlüssel1.Steuerschlüssel;
                beleg.Steuerschlüssel[1] = ucSteuerSchlüssel2.Steuerschlüssel;
                beleg.Steuerschlüssel[2] = ucSteuerSchlüssel3.Steuerschlüssel;
                beleg.DefaultKostenstelle = ucDefaultKostenstelle.Kostenstelle;
                beleg.DefaultKostenträger = ucDefaultKostenträger.Kostenstelle;
                beleg.DefaultKostenstelle2 = ucDefaultKostenstelle2.Kostenstelle;
                beleg.DefaultKostenträger2 = ucDefaultKostenträger2.Kostenstelle;
                beleg.DefaultKostenstelle3 = ucDefaultKostenstelle3.Kostenstelle;
                beleg.DefaultKostenträger3 = ucDefaultKostenträger3.Kostenstelle;
                beleg.DefaultLagerplatz = ucDefaultLager.Lagerplatz;
                // Defaultwerte für Positionen
                beleg.DefaultVertreter1 = ucVertreter1.Vertreter;
                beleg.DefaultVertreter2 = ucVertreter2.Vertreter;
                beleg.DefaultVertreterAnteil2 = tbVertreterAnteil2.Value;
                beleg.DefaultProjekt = ucProjekt.Projekt;
                beleg.ObjektBezeichnung = tbObjektBez.Text;
                // The combo box index is stored, not an ID. A WinForms ComboBox gives -1 when
                // nothing is selected.
                beleg.PreisListe = cobPreisliste.SelectedIndex;

                beleg.Chance = tbAuftragswahrscheinlichkeit.Value;

                // laWährung.Tag holds the direction flag toggled by buKurs_Click, and tbKurs.Tag
                // holds the rate as shown. When the flag is false, the reciprocal is stored: Tag
                // 0.8 gives Kurs 1.25, while Tag 0 throws DivideByZeroException.
                beleg.Kurs = (bool)laWährung.Tag ? Convert.ToDecimal(tbKurs.Tag) : 1 / Convert.ToDecimal(tbKurs.Tag);
                beleg.KursDatum = dateKurs.FenvitoValue;
                beleg.Währung = Währung.GetByID(cobWährung.SelectedID);

                // OrtID and OrtName are written only when the accounting parameters allow
                // withholding tax. Otherwise they keep their old values, and an empty name is
                // stored when no place is picked.
                if (fibuParam.Quellensteuermöglich)
                {
                    beleg.OrtID = ucOrtQStGwSt.OrtID;
                    beleg.OrtName = ucOrtQStGwSt.Ort != null ? ucOrtQStGwSt.Ort.Ortsname : "";
                }
                beleg.Abgeschlossen = cbAbgeschlossen.Checked;
                beleg.Archiv = cbArchiv.Checked;
                beleg.Bestätigt = cbBestätigt.Checked;
                beleg.Ausgedruckt = cbAusgedruckt.Checked;
                beleg.Rechnungexportiert = cbRechnungexportiert.Checked;

                // This mirrors the drop switch in cbAbgeschlossen_CheckedChanged, so saving a
                // closed document also blocks dropping.
                AllowDropPos = !beleg.Abgeschlossen; // avoid dropping on fixated Beleg

                // Both print views come back through out parameters and are stored as the
                // document's default view and its predecessor-document view.
                ucDruckEinstellungen.GetDruckeinstellungen(out ArtikelDruckAnsicht da1, out ArtikelDruckAnsicht da2);
                beleg.DefaultArtikelDruckAnsicht = da1;
                beleg.DefaultArtikelDruckAnsichtVorbeleg = da2;
                beleg.BelegDruckeinstellungen = (BelegDruckeinstellungen)ucBelegDruckeinstellungen.Flags;

                beleg.KomplettLieferung = cbNurKomplettlieferung.Checked;
                beleg.DirektLieferung = cbDirektlieferung.Checked;
                beleg.Konsignation = cbKonsignation.Checked;
                // The proforma amount passes through beleg.WertEingeben before it is stored,
                // rather than being assigned directly.
                beleg.ProformarechnungBetrag = beleg.WertEingeben(tbProformabetrag.Value);

                //Wenn Angebotsstatus selektiert ist -> auf Beleg übertragen
                beleg.AngebotsStatusID = cobAngebotsstatus.GetSelectedValueDBKey();
                // Rechnungsadresse
                beleg.RechnungGeschäftspartner = ucRechnungsadresse.Geschäftspartner;
                beleg.RechnungAnsp = ucRechnungsadresse.Ansprechpartner;
                beleg.RechnungAnspBezeichnung = tbRechnungAnspr.Text;

                // true is returned only after every field has been assigned.
                return true;
            }
            finally
            {
                Währung.CacheDataFromDB_Währung = cachecurrency;
            }
        }

        /// <summary>
        /// Vorauswahl beim Ansprechpartner.
        /// </summary>
        private void AnspVorauswahl(object sender, AnspVorauswahlEventArgs e)
        {
            BelegTyp belegTyp;
            // The picker that raised the event is recognised by its control Name. For the
            // invoice-address picker, the lookup uses EIGENE_RECHNUNG on purchase documents and
            // AUSGANGSRECHNUNG otherwise, while other pickers use the document's own type.
            // Renaming the control changes this silently.
            if (((GeschäftspartnerPicker)sender).Name == "ucRechnungsadresse")
            {
                belegTyp = WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? BelegTyp.EIGENE_RECHNUNG : BelegTyp.AUSGANGSRECHNUNG;
            }
            else
            {
                belegTyp = beleg.BelegTyp;
            }
            Ansprechpartner ansp = Base.Belege.AnspVorauswahl(belegTyp, e.Firma);

            // When no contact person is found, the event arguments stay unchanged.
            if (ansp != null)
            {
                e.AnspID = ansp.ID;
                e.AnsprechPartner = ansp;
            }
        }
        #endregion

        #region Fenster-Allgemein ----------------------------------------------

        /// <summary>
        /// Wird aufgerufen, wenn Fenster das erste Mal virtuell sichtbar ist.
        /// </summary>
        private void BelegEditFormularBase_Shown(object sender, EventArgs e)
        {
            // bShown lets FireEvents(null) run only on the first Shown event, not each time the
            // form is shown again.
            if (bShown == false)
            {
                bShown = true;
                FireEvents(null);
            }
        }

        /// <summary>
        /// Wird bei Click auf den "Update-Button" ausgelöst, bzw. beim Laden.
        /// </summary>
        private void buGewichtAktualisieren_Click(object sender, System.EventArgs e)
        {
            // Event ausschalten, um Endlosschleife zu verhindern
            this.ucGewichtGesamt.ContentChanged -= new EventHandler(ucGewichtGesamt_ContentChanged);

            // The total weight is set to zero in the configured weight unit so that
            // GesamtGewichtberechnen starts from 0. The change handler is then called directly
            // once while it is detached.
            beleg.Gesamtgewicht = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().GewichtseinheitID));
            GesamtGewichtberechnen();
            ucGewichtGesamt_ContentChanged(sender, e);

            ucGewichtGesamt.ContentChanged += new EventHandler(ucGewichtGesamt_ContentChanged);
        }

        /// <summary>
        /// Wird bei Click auf den Button zum Wechseln der Umrechnungsrichtung des Kurses ausgelöst.
        /// </summary>
        private void buKurs_Click(object sender, System.EventArgs e)
        {
            if (beleg != null)
            {
                // A rate of 0 cannot be inverted, so the user is told, the rate becomes 1 and the
                // direction stays as it was.
                if (tbKurs.Value == 0)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate(
                        "Geben Sie bitte einen Kurs größer als 0 an, um die " +
                        "Umrechnungsrichtung zu wechseln."), Sprachtools.S_Information, MessageBoxIcon.Asterisk);
                    tbKurs.Value = 1;
                    return;
                }
                // The flag is flipped first, and the button then shows the currency pair in the
                // new order: the mandant currency first when true. buKurs.Tag holds the other
                // currency.
                bool conv = !(bool)laWährung.Tag;

                laWährung.Tag = conv;
                if (conv == true)
                {
                    buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + ((Währung)buKurs.Tag).Kurzbez;
                }
                else
                {
                    buKurs.Text = ((Währung)buKurs.Tag).Kurzbez + "-" + user.Mandant.Währung.Kurzbez;
                }

                // The shown value becomes the reciprocal of tbKurs.Tag; for example 0.8 becomes
                // 1.25.
                tbKurs.Value = 1 / Convert.ToDecimal(tbKurs.Tag);
            }
        }

        /// <summary>
        /// Wird beim Klick auf den "Nummerieren" Button ausgelöst. Position einzeln nummerieren.
        /// </summary>
        private void buNummerieren_Click(object sender, System.EventArgs e)
        {
            // Without edit permission, the click does nothing.
            if (!PermSet.Edit) return;

            // GAEB documents are handled only by Sortiere_GAEB_Positionen(true), which skips the
            // SetModified call and the list refresh below.
            if (beleg.IstGaebBeleg)
            {
                Sortiere_GAEB_Positionen(true);
                return;
            }

            // With manual position numbers off, a dialog asks for the step width, and Cancel
            // leaves the document untouched, including its modified flag. With manual numbers on,
            // the positions are only sorted with the GAEB sort.
            if ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) == 0)
            {
                // Es werden alle Positionen in der aktuellen Sortierung nummeriert (auch Unterpositionen)
                // Dialog zusätzlich um die Schrittweite erweitert
                using (var dlg = new PositionenNummerierenDlg() { Schrittweite = beleg.PositionsnummernSchrittweite })
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    // The chosen step width is stored on the document before all positions are
                    // renumbered.
                    beleg.PositionsnummernSchrittweite = dlg.Schrittweite;
                    Belege.Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
                }
            }
            else
            {
                Beleg.PositionenSortieren_GAEB();
            }
            // The modified flag is what UpdateButtons reads to enable saving and discarding.
            beleg.SetModified();
            // Auch die Nummerierung muss neu gelesen werden, nicht nur die Sortierung.
            lvPositionen.FillListview(beleg, false);
        }

        /// <summary>
        /// Wird beim Klick auf den 'Position nach unten' Button aufgerufen.
        /// </summary>
        private void buPositionDown_Click(object sender, System.EventArgs e)
        {
            // false moves the selected position down; the move rules live in PositionVerschieben.
            PositionVerschieben(false);
        }

        /// <summary>
        /// Wird beim Klick auf den 'Position nach oben' Button aufgerufen.
        /// </summary>
        private void buPositionUp_Click(object sender, System.EventArgs e)
        {
            // true moves the selected position up.
            PositionVerschieben(true);
        }

        /// <summary>
        /// For orders and cost estimates, shows in a message box the values that
        /// Belegdruck.ABR_Belege returns for the first main-document ID, one per line separated by
        /// carriage returns. Nothing is shown when no IDs come back or the type differs.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int[] HauptbelegIDs;
            
            string Dbelege = "";
            if ((beleg.TypSchlüssel == TypSchlüssel.AUFTRAG) ||
                    (beleg.TypSchlüssel == TypSchlüssel.KOSTENVORANSCHLAG))
            {
                HauptbelegIDs = Belegdruck.GetHautbelegIDs(Beleg);

                if (HauptbelegIDs != null && HauptbelegIDs.Length > 0)
                {
                    FenvitoDate bDatum = null;
                    // Only cost estimates pass their creation date; orders pass null.
                    if (Beleg.TypSchlüssel == TypSchlüssel.KOSTENVORANSCHLAG)
                        bDatum = (FenvitoDate)beleg.Erstellt;
                    List<DictionaryEntry> dict = Belegdruck.ABR_Belege(beleg, HauptbelegIDs[0], bDatum);
                    foreach (DictionaryEntry entry in dict)
                    {
                        Dbelege += entry.Value.ToString() + "\r";
                    }

                    MessageBox.Show(this, Dbelege, Sprachtools.Translate("GAEB-Belegliste"), MessageBoxButtons.OK);
                    
                }

            }
        }

        /// <summary>
        /// Wird beim Click auf den 'Vorgänger-Nachfolgerbeziehungen' Button aufgerufen.
        /// </summary>
        private void buVorbelege_Click(object sender, EventArgs e)
        {
            // The structure dialog is modal and is disposed by the using block once it closes.
            using (BelegstrukturFormular bfmr = new BelegstrukturFormular(beleg))
            {
                bfmr.ShowDialog(this);
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn der "Abgeschlossen" Schalter sich ändert.
        /// </summary>
        private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e)
        {
            // This runs before the guard below, so the drop permission always follows the
            // checkbox, even while loading or without permission.
            AllowDropPos = !cbAbgeschlossen.Checked; // avoid dropping on fixated Beleg

            // isLoading blocks re-entry while Abschließen runs, and the check also prevents
            // closing while the form is being loaded, is not in edit mode or lacks the right to edit.
            if (!beleg.Editiermodus || isLoading || !PermSet.Edit) return;

            // Because isLoading is set before Abschließen, checkbox changes made inside it come
            // back here and return at once.
            isLoading = true;
            Abschließen();
            isLoading = false;
        }

        /// <summary>
        /// Wird bei Änderung der Archiv Checkbox ausgelöst.
        /// </summary>
        private void cbArchiv_CheckedChanged(object sender, EventArgs e)
        {
            // The same re-entry guard as for the closed checkbox applies, but only edit mode and
            // isLoading are checked.
            if (!beleg.Editiermodus || isLoading) return;

            isLoading = true;
            Archivieren();
            isLoading = false;
        }

        /// <summary>
        /// Setzt den Druckstatus des Belegs auf 'Ausgedruckt'.
        /// </summary>
        public void DruckInOrdnung()
        {
            // If cbAusgedruckt_CheckedChanged is wired to the box, setting Checked can also call
            // SetGedruckt(true) in edit mode. The direct call covers non-edit mode and a box that
            // was already checked.
            cbAusgedruckt.Checked = true;
            beleg.SetGedruckt(true);
        }

        /// <summary>
        /// Wenn das Flag "Ausgedruckt" auf dem Beleg gesetzt wird, wird das Druckdatum auch gesetzt.
        /// </summary>
        public void cbAusgedruckt_CheckedChanged(object sender, System.EventArgs e)
        {
            // Outside edit mode the checkbox is not passed on to the document. Answering No to the
            // reset question leaves the document printed while the box stays unchecked.
            if (editiermodus)
            {
                if (cbAusgedruckt.Checked)
                {
                    beleg.SetGedruckt(true);
                }
                else if (MessageBox.Show(this, Sprachtools.Translate("Soll der Druckstatus wirklich zurückgesetzt werden?"),
                    Sprachtools.Translate("Zurücksetzen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    beleg.SetGedruckt(false);
                }
            }
        }

        /// <summary>
        /// Eventhandler: Event wird ausgelöst, wenn die Checkbox geändert wird. Hier kann man Globalvoreinstellung für
        /// die nächste Position übernehmen.
        /// </summary>
        private void cbKonditionsartikel_CheckedChanged(object sender, EventArgs e)
        {
            // Returns without change when not in edit mode, while loading, when condition articles
            // are not possible for this document, or when it is closed.
            if ((Beleg != null && !Beleg.Editiermodus) || isLoading ||
                    !konditionsartikelmöglich || beleg.Abgeschlossen) return; // Kondition ist nicht für jeden Beleg möglich

            // The question is asked only when the document has positions.
            if (beleg.Positionen.Count > 0) // Nur zu fragen, wenn es was zum fragen gibt!!
            {
                bool altvl = false;
                bool konditvl = cbKonditionsartikel.Checked;
                string infostr = "";

                // Only base article positions that are not text and have neither a customer
                // catalogue article (KundenArtikelstammID 0) nor a supplier article are affected.
                foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
                {
                    // prüfen, ob apos eine BasisArtikelPosition und keine Textposition ist
                    if (apos is BasisArtikelPosition && apos.PositionsTyp != PositionsTyp.TEXT)
                    {
                        BasisArtikelPosition bap = apos as BasisArtikelPosition;

                        // nur wenn kein Katalogartikel zugeordnet ist darf die Vorgabe gesetzt werden
                        if (bap.KundenArtikelstammID == 0 && bap.Lieferantenartikel == null)
                        {
                            // The question comes once, at the first position that qualifies. Any
                            // answer other than Yes ends the loop with nothing changed, and after
                            // Yes the remaining positions change without asking.
                            if (!altvl)
                            {
                                infostr = konditvl ? Sprachtools.Translate("Die Voreinstellung wurde auf das Anzeigeformat 'Konditionsartikel' gesetzt.\nSollen alle Positionen diese Einstellung erhalten?") :
                                                     Sprachtools.Translate("Die Voreinstellung wurde auf auf das Anzeigeformat 'Artikel' gesetzt.\nSollen alle Positionen diese Einstellung erhalten?");
                                if (MessageBox.Show(this, infostr, Sprachtools.S_Hinweis,
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                    break;

                                altvl = true;

                                // Each position is saved on its own, and only when its flag really
                                // differs.
                                if (bap.KonditionsArtikel != konditvl)
                                {
                                    bap.KonditionsArtikel = konditvl;
                                    bap.Save();
                                }
                            }
                            else if (bap.KonditionsArtikel != konditvl)
                            {
                                bap.KonditionsArtikel = konditvl;
                                bap.Save();
                            }
                        }
                    }
                }
                // The list is refreshed even when the user declined.
                lvPositionen.RefreshItems();
            }
        }

        #endregion
    }
}
