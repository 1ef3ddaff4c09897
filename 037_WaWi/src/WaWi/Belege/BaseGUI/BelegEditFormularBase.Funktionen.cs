/*
 * Partial of the document edit form with the operations behind its position and delivery-address
 * lists: inserting a position at the current insertion point, copying and deleting the selected
 * positions, loading a document into the form with its edit lock, booking open supplied materials
 * after goods receipts, and editing and pruning delivery addresses. Copying and most inserts end
 * in InsertBelegPosition, which places the position, saves it and the document, books stock
 * planning and adds follow-up rows. The shared field einfügeIndex is moved forward by every row
 * that gets added. The isLoading and löschen flags are set around work that other handlers must
 * not react to.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.BaseControls;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Belege;
using WaWi.Belege.WaWiEinrichtung;
using FiBuModul.FiBuEinrichtung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        /// <summary>
        /// Inserts or moves Pos at the current insertion index, saves it and the document, and
        /// moves einfügeIndex past the new row and any rows it generates; returns false only when a
        /// printed document has run out of position numbers and the position still has no number,
        /// in which case the position is deleted.
        /// </summary>
        private bool InsertBelegPosition(IPosition Pos, bool FolgeArtikelAnwenden, IPosition VerknüpftePosition = null)
        {
            // Used as a flag that is set only when GetNewPosNumber throws because no number is
            // left; it does not become the return value.
            bool ret = false;

            // die LG buchung erfolgt direkt durch die ein/verkaufs position (hängt von den übergabe parametern ab)

            // Defaults laden
            IArtikelPosition posArtikel = null;
            if (Pos is IArtikelPosition)
            {                
                posArtikel = (IArtikelPosition)Pos;
                try
                {
                    //Eine Position einfügen und die Ausgedruckt Nummer nehmen
                    if (beleg.Ausgedruckt)
                    {
                        // On a document already printed, the existing numbering must stay, so the
                        // new position gets a free number at the insertion index from the
                        // document.
                        posArtikel.BelegPositionsNummer = beleg.GetNewPosNumber(einfügeIndex);
                    }
                }
                catch (ZephirIllegalOperationException)
                {
                    ret = true;
                }

                // When numbers have run out, the user may reset the printed status; the document
                // is then quick-saved unprinted and renumbered through the same handler as the
                // renumber button.
                if (ret)
                {
                    if (MessageBox.Show(
                        this,
                        "Die Position kann nicht eingefügt werden, da keine Nummern mehr frei sind. Soll der Druckstatus zurückgesetzt werden und der Beleg neu nummeriert werden?".Translate(),
                        "Beleg neu nummerieren?".Translate(),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        beleg.Ausgedruckt = false;
                        beleg.QuickSave(QuickSaveEnumBeleg.Ausgedruckt);
                        cbAusgedruckt.Checked = false;
                        buNummerieren_Click(null, null);
                    }

                    // If the user declined, or renumbering still gave no number, the position
                    // cannot be placed: it is deleted, the list is refreshed and the method stops
                    // before anything is inserted.
                    if (posArtikel.BelegPositionsNummer == null || posArtikel.BelegPositionsNummer == "")
                    {
                        Pos.Delete();
                        lvPositionen.Refresh();
                        return false;
                    }
                }
            }

            try
            {
                //Einfügepunkt
                int einfügenPositionsNr = 0;
                // Counts the positions before the insertion point that have object handling, and
                // each one counted lowers the limit by one. Example: einfügeIndex 5 with object
                // handling at indices 0 and 2 counts 2 and stops at index 3, so the target becomes
                // 5 - 2 = 3, and the increment below makes it 4.
                for (int index = 0; index < beleg.Positionen.Count; index++)
                {
                    if (index >= einfügeIndex - einfügenPositionsNr)
                        break;
                    var Position = beleg.Positionen[index] as IArtikelPosition;
                    if(Position != null && Position.HatObjektbehandlung())
                        einfügenPositionsNr++;
                }
                var einfügenPositionsIndex = einfügeIndex - einfügenPositionsNr;
                // A linked position overrides the target: its index within ArtikelPositionen is
                // used, so after the increment the new row lands just behind it. If it is the
                // first article position (i = 0), the computed index is kept. If no ID matches, i
                // ends at the number of article positions.
                if (VerknüpftePosition != null)
                {
                    int i = 0;
                    foreach (IArtikelPosition artikelPosition in beleg.ArtikelPositionen)
                    {
                        if (artikelPosition.ID == VerknüpftePosition.ID)
                            break;
                        i++;
                    }
                    if (i > 0)
                        einfügenPositionsIndex = i;
                }
                einfügenPositionsIndex++;
                // Only a position not yet in the list is inserted. The index is capped at Count
                // because Insert accepts at most Count; a position already in the list is moved
                // instead, clamped to the last valid index.
                if (beleg.Positionen.IndexOf(Pos) == -1)
                {
                    // Position ist neu und muss hinzugefügt werden
                    var temIndex = einfügenPositionsIndex;
                    if (beleg.Positionen.Count < temIndex)
                        temIndex = beleg.Positionen.Count;
                    beleg.Positionen.Insert(temIndex, Pos);
                }
                else
                {
                    // Position muss nur verschoben werden
                    beleg.Positionen.MoveTo(Pos, FMath.Clamp(einfügenPositionsIndex, 0, beleg.Positionen.Count - 1));
                }

                //setze Einfügeposition um 1 höher
                EinfügeindexSetzen(einfügeIndex + 1);

                // For a position with object handling the insertion index moves forward a second
                // time, so it advances by two in total.
                if (posArtikel != null && posArtikel.HatObjektbehandlung() == true)
                {
                    //setze Einfügeposition um 1 höher
                    EinfügeindexSetzen(einfügeIndex + 1);
                }

                //wenn die position eine kopierte ist, übernehme NICHT die 
                //Positionsnummer, da die doppelt vorkommt
                BasisArtikelPosition pos = Pos as BasisArtikelPosition;
                // The history flag is set only for the duration of this Save and cleared right
                // after, so later saves of the same position are not affected.
                if (pos != null)
                {
                    //alle positionen kopieren, die Vorbelegpositionen werden nicht angefasst
                    pos.belegpositonsnummerhistorieverwenden = true;
                    Pos.Save();
                    pos.belegpositonsnummerhistorieverwenden = false;
                }
                else
                {
                    //normaler speicher ganz normal
                    Pos.Save();
                }

                //Hier noch ein Speichern, da durch eine Neuen Position die in dieser Position die Beleg Variable
                //genutzt wird zu einer falschen Datum Anzeige kommen
                beleg.Save();

                // Die Lagerplanung erfolgt sofort oder erst,
                // wenn der Beleg abgeschlossen ist
                if (posArtikel != null)
                {
                    // Stock planning is booked immediately unless the WaWi setup defers it until
                    // the document is closed and the document is still open.
                    if (beleg.Abgeschlossen || !WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss)
                        posArtikel.Lagerplanung_buchen(true);

                    //bei nicht gedruckten belegen, muss der beleg nun neu durchnummeriert werden da die anderen Pos platz machen müssen
                    if (beleg.Ausgedruckt == false)
                        Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);

                    // Each helper below may add rows to the document; the difference in
                    // Positionen.Count before and after each call is added to einfügeIndex so the
                    // next insert goes behind them.
                    if (posArtikel.Artikel != null & FolgeArtikelAnwenden)
                    {
                        var countOld = beleg.Positionen.Count;
                        this.FolgeArtikelAnwenden(posArtikel);
                        var countNew = beleg.Positionen.Count;
                        if (countOld < countNew)
                            EinfügeindexSetzen(einfügeIndex + (countNew - countOld));

                        // countOld is taken again here so the second delta counts only the rows
                        // added by GebindePositionAnlegen.
                        countOld = beleg.Positionen.Count;
                        GebindePositionAnlegen(posArtikel);
                        countNew = beleg.Positionen.Count;
                        if (countOld < countNew)
                            EinfügeindexSetzen(einfügeIndex + (countNew - countOld));
                    }
                    else if (posArtikel.Stückliste != null)
                    {
                        var countOld = beleg.Positionen.Count;
                        posArtikel.FolgeartikelPositionenZuStücklistenPositionEinfügen(true, true);
                        var countNew = beleg.Positionen.Count;
                        if (countOld < countNew)
                        {
                            EinfügeindexSetzen(einfügeIndex + (countNew - countOld));
                            // Resetting countOld here makes the following delta count only the
                            // rows added by BeistellungAusStücklisteInBeleg.
                            countOld = countNew;
                        }

                        BeistellungAusStücklisteInBeleg(posArtikel);
                        countNew = beleg.Positionen.Count;
                        if (countOld < countNew)
                            EinfügeindexSetzen(einfügeIndex + (countNew - countOld));
                    }
                }
            }
            finally
            {
                // Runs even if saving or booking throws, so the staggered-insert flag never stays
                // set after this call.
                staffeleinfügen = false;
            }

            // The change notification, total weight and tax key mask are refreshed after every
            // successful insert, including a plain move.
            PositionWurdeGeändert();
        
            //GesamtGewicht berechnen
            GesamtGewichtberechnen();
            SteuerschlüsselMaskenladen();

            return true;
        }



        /// <summary>
        /// Adds one row for a delivery address; the string array is sized to the column count so
        /// every subitem exists before UpdateLieferanschriftItem fills the cells from LA, and the
        /// row's Tag holds the address itself.
        /// </summary>
        private void InsertLieferanschriftItem(Lieferanschrift LA)
        {
            //Die Lieferanschrift in die Liste aufnehmen
            ListViewItem item = new ListViewItem(new string[lvLieferanschriften.Columns.Count]);
            item.Tag = LA;
            lvLieferanschriften.Items.Add(item);
            UpdateLieferanschriftItem(LA, item);

        }


        /// <summary>
        /// Sets the condition-article checkbox without triggering load-sensitive handlers; the
        /// previous isLoading value is restored rather than set to false, so a call made during
        /// loading keeps the loading state.
        /// </summary>
        private void KonditionsmaskeSetzen(bool Angeklickt)
        {
            bool blubb = isLoading;
            isLoading = true;
            cbKonditionsartikel.Checked = Angeklickt;
            isLoading = blubb; 
        }

        #region Funktionen


        #region Kopieren

        /// <summary>
        /// Kopiert sausgewählte Positione in die Positionsliste
        /// </summary>
        protected override void Kopieren()
        {
            //Datenzeile der markierten Position auslesen und in Variable schreiben
            SaveLVPosition();

            //erschrecklich umständlich geht aber wohl nicht anders
            List<IPosition> AusgewählteElemente = AusgewähltePositionen;
            // Collects the created copies so they can be selected together once the list has been
            // refilled.
            List<IPosition> neuePos = new List<IPosition>();
            // Offset below the last selected row: each copy is inserted one row further down, so
            // several copies keep their original order.
            int z = 0;
            foreach (IPosition posF in AusgewählteElemente)	//Positionen
            {
                //Hier wird jetzt bei einem Hauptbeleg verfahren
                if (posF is IArtikelPosition)
                {
                    //Ein Hauptbeleg
                    if (BelegTypen.IsHauptbeleg(beleg.BelegTyp) == true)
                    {
                        //von einem foldendem beleg,
                        var pos = posF as BasisArtikelPosition;
                        // A follow-up position is copied from the order position it refers to;
                        // when neither kind applies, the user is told that only positions without
                        // a preceding-document position can be copied.
                        if (pos == null && posF is FolgeArtikelPosition)
                            pos = (posF as FolgeArtikelPosition).BestellungsPosition;

                        if (pos == null)
                        {
                            MessageBox.Show(this, "Es können nur Artikel ohne Vorbelegposition kopiert werden.".Translate(), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            //schau was es denn ist
                            var newPos = new BasisArtikelPosition(beleg, pos, pos.Menge, Preisbasis.Automatisch)
                                {
                                    FälligkeitsDatum = pos.FälligkeitsDatum,
                                    FälligkeitsDatum2 = pos.FälligkeitsDatum2,
                                    bestFälligkeitsDatum = pos.bestFälligkeitsDatum,
                                    ArtikelDruckAnsicht = pos.ArtikelDruckAnsicht,
                                    PositionReservieren = pos.PositionReservieren,
                                };

                            //neue pos. speichern
                            newPos.Save();

                            neuePos.Add(newPos);



                            //die neue Pos. an der richtigen Stelle in der Liste einfügen
                            EinfügeindexSetzen(lvPositionen.SelectedItems[lvPositionen.SelectedItems.Count - 1].Index + z);
                            // Article copies are inserted with follow-up articles applied; text
                            // copies below are inserted without. Article positions are copied only
                            // in main documents, while text positions of this type are copied in
                            // any document.
                            InsertBelegPosition(newPos, true);
                            z++;
                        }

                        // Called once for each selected article position in a main document, with
                        // the source position, which may be null.
                        FireEvents(pos);
                    }
                }
                //oder eine textposition, Aufträge
                else if (posF is BestellungTextPosition)
                {
                    var temPos = posF as BestellungTextPosition;

                    var newPos = new BestellungTextPosition(beleg, temPos);
                    newPos.Save();
                    neuePos.Add(newPos);

                    EinfügeindexSetzen(lvPositionen.SelectedItems[lvPositionen.SelectedItems.Count - 1].Index + z);
                    InsertBelegPosition(newPos, false);
                    z++;
                }
            }
            // The list is refilled first so the rows of the new positions exist before they are
            // selected and scrolled into view.
            lvPositionen.FillListview(beleg, false, false, false);
            foreach (var Pos in neuePos)
            {
                if (Pos != null)
                {
                    Selektion(Pos);
                }
            }
            lvPositionen.EnsureVisible2(aktLVPosition);
            lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
        }
        #endregion

        /// <summary>
        /// True only for OK, No or Yes while the document is not closed; any other result, such as
        /// Cancel, gives false.
        /// </summary>
        private bool DlgResISTOkNoOderYesUNDNichtAbgeschlossen(DialogResult RES)
        {
            switch (RES)
            {
                case DialogResult.OK:
                case DialogResult.No:
                case DialogResult.Yes:
                    return !beleg.Abgeschlossen;
                default:
                    return false;
            }
        }

        /// <summary>
		/// Laedt den Beleg
		/// </summary>
		/// <param name="Beleg">der Beleg der geladen werden soll</param>
		public void Laden(BelegBase Beleg)
        {
            // isLoading stays true until the end of the method so that control handlers fired
            // while the masks are filled do not treat the values as user edits.
            isLoading = true;

            //uebernahme des uebergebenen belegs
            beleg = Beleg;

            Text = MakeWindowTitle(beleg);

            // The sync runs only when the first article position is exactly of type
            // BasisArtikelPosition; for each such position with an article, batch and serial
            // number handling are copied from the base article where they differ, through the
            // setters whose names end in OhneArtikelLaden.
            if (beleg.ArtikelPositionen.Count > 0 &&
                typeof(BasisArtikelPosition).Equals(beleg.ArtikelPositionen[0].GetType()))
            {
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    if (pos is BasisArtikelPosition && pos.Artikel != null)
                    {
                        var artikel = pos.Artikel;
                        if (pos.ChargenNrVerw != artikel.BasisArtikel.ChargenNrVerw)
                        {
                            pos.ChargenNrVerwOhneArtikelLaden = artikel.BasisArtikel.ChargenNrVerw;
                        }
                        if (pos.SerienNrVerw != artikel.BasisArtikel.SerienNrVerw)
                        {
                            pos.SerienNrVerwOhneArtikelLaden = artikel.BasisArtikel.SerienNrVerw;
                        }
                    }
                }
            }

            // The static combo box caching flag is switched on for the mask load and its old value
            // is restored in finally, even if loading throws.
            bool olddata = EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;

            try
            {
                EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;

                // When the row lock version changed, the header is reloaded before the masks show
                // it.
                if (beleg.RowLockerVersionChanged == true)
                {
                    beleg.LadeBelegkopf(true);
                }

                // A lock token is set only with edit permission, when the document is not in edit
                // mode or has no token, and CheckEditmode returns 0.
                if (PermSet.Edit && (beleg.Editiermodus == false || beleg.RowLockerToken == null) && (beleg.CheckEditmode() == 0))
                {
                    beleg.SetRowLockerToken(token);
                }


                // Cost centre and cost unit validation is switched off while MaskenLaden fills the
                // controls and switched on again afterwards.
                ucDefaultKostenstelle.KSTValidieren = false;
                ucDefaultKostenstelle2.KSTValidieren = false;
                ucDefaultKostenstelle3.KSTValidieren = false;
                ucDefaultKostenträger.KSTValidieren = false;
                ucDefaultKostenträger2.KSTValidieren = false;
                ucDefaultKostenträger3.KSTValidieren = false;

                //alle ctrls setzen etc
                MaskenLaden();

                ucDefaultKostenstelle.KSTValidieren = true;
                ucDefaultKostenstelle2.KSTValidieren = true;
                ucDefaultKostenstelle3.KSTValidieren = true;
                ucDefaultKostenträger.KSTValidieren = true;
                ucDefaultKostenträger2.KSTValidieren = true;
                ucDefaultKostenträger3.KSTValidieren = true;
            }
            finally
            {
                //und wieder zurücksetzen
                EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = olddata;
            }

            // wenn schon eine andere datei bearbeitet wird ggf. wechseln; ohne das Recht zu ändern (Lizenz und Rolle, wie
            // Speichern) wird der Beleg nur gezeigt: keine Sperre, kein Editiermodus; ein unter dem übernommenen Token
            // gesperrter Beleg (Bedarfsliste, Überführung) gibt seine Sperre zurück
            if (!PermSet.Edit)
            {
                if (Equals(beleg.RowLockerToken, token))
                    beleg.LeaveEditmode();
                Editiermodus(false);
            }
            else try
            {
                // A document locked under another token has that lock released and is requested
                // again under this form's token; a document not in edit mode is simply requested.
                if (beleg.Editiermodus)
                {
                    if (!Equals(beleg.RowLockerToken, token))
                    {
                        beleg.LeaveEditmode(true, beleg);
                        beleg.QueryEditmode(true, token);
                    }
                }
                else
                    beleg.QueryEditmode(true, token);
                editiermodus = true;
            }
            catch (ApplicationException e)
            {
                Editiermodus(false);
                ZephirEvents.Notification(e);
            }

            UpdateButtons();

            isLoading = false;
        }



        /// <summary>
        /// Bucht die offenen Beistellungen der Bestellungen zu erhaltenen Wareneingängen als Beistellungsverbrauch aus
        /// </summary>
        private void LBSbeiWareneingangAbschließen()
        {
            //alle folgenden bestellungen
            List<FolgeArtikelPosition> Positions = new List<FolgeArtikelPosition>();
            // Only main documents that are goods receipts with goods received are used; for each,
            // the linked order documents are loaded, and only those of this document's business
            // partner are kept.
            foreach (IBeleg hauptBeleg in beleg.HauptBelege.Belege)
            {
                //nur wenn das ein Abschluss ist
                if (hauptBeleg.BelegTyp == BelegTypen.Wareneingang && hauptBeleg.WareErhalten == true)
                {
                    var ids = BelegSuche.LoadFolgeBelegeIDsZuHauptbeleg(hauptBeleg.ID, BelegTypen.Bestellung);
                    foreach (int id in ids)
                    {
                        var data = belegController.Lade_Beleg(id);
                        if (data.GeschäftspartnerID != beleg.GeschäftspartnerID) continue;

                        // The goods receipt is added to the loaded order as a main document and
                        // its data caching is switched on before its positions are read.
                        data.AddHauptBeleg(hauptBeleg.ID);
                        data.CacheDataFromDB = true;

                        foreach (FolgeArtikelPosition item in data.ArtikelPositionen)
                        {
                            // A position qualifies when it has an article, still has an open
                            // quantity (Menge above AbgerufeneMenge) and belongs to this goods
                            // receipt.
                            if (item.Artikel != null && item.Menge > item.AbgerufeneMenge && item.BestellungID == hauptBeleg.ID)
                            {
                                Positions.Add(item);
                            }

                        }

                    }
                }
            }

            if (Positions.Count > 0)
            {
                using (var dialog = new BeistellungenAusbuchenDialog(Positions))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dialog.Positionen.Count > 0)
                        {
                            //Einen Beistellungsverbrauchsbeleg erzeugen
                            IBeleg temarea = belegController.Erzeuge_Beleg(
                                BelegTypen.Beistellungsverbrauch,
                                token
                                );
                            // The new consumption document takes over this document's default
                            // storage location when one is set.
                            if (beleg.DefaultLagerplatz != null)
                            {
                                temarea.DefaultLagerplatz = beleg.DefaultLagerplatz;
                            }

                            ProgressDialogAsync.StartProgressbar(this, "{0} wird erstellt...".Translate(temarea.VolleNummer));
                            try
                            {
                                //jede bestellungsposition in den Beistellungsverbrauch überführen
                                foreach (FolgeArtikelPosition pos in dialog.Positionen)
                                {
                                    Belegüberführung ueberf = new Belegüberführung();

                                    // Only the open rest is transferred: for Menge 10 and
                                    // AbgerufeneMenge 4 the transfer quantity is 6.
                                    pos.TempÜberführungsMenge = pos.Menge - pos.AbgerufeneMenge;
                                    ueberf.ÜberführungStarten(
                                        this, pos.Beleg,
                                        ÜberführungsTyp.Positionsüberführung,
                                        temarea,
                                        pos.Beleg.Abgeschlossen,
                                        false,
                                        belegController,
                                        token
                                        );
                                }

                                //beleg speichern
                                temarea.Save();
                                // After all positions are transferred the new document is saved
                                // and its edit lock released; the progress bar is disposed in
                                // finally even if a transfer throws.
                                temarea.LeaveEditmode();
                            }
                            finally
                            {
                                ProgressDialogAsync.DisposeProgressbar();
                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Without delivery addresses a new one is created and saved only when the dialog is
        /// confirmed, otherwise deleted again; with addresses, the first one is edited in the
        /// dialog and saved on OK.
        /// </summary>
        private void LieferanschriftBearbeiten()
        {
            // In this branch the address count is zero, so the third dialog argument evaluates to
            // false.
            if (beleg.Lieferanschriften.Count == 0)
            {
                //bei bedarf eine anlegen
                Lieferanschrift lA = new Lieferanschrift(beleg);
                using (LieferanschriftDialog dlg = new LieferanschriftDialog(lA, false, lA.Beleg.BelegTyp == BelegTypen.LBS && beleg.Lieferanschriften.Count > 1))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        InsertLieferanschriftItem(lA);
                        lA.Save();
                        beleg.SetModified();
                    }
                    else
                        lA.Delete();
                }
            }
            else
            {
                //ggf bearbeiten
                if (beleg.Lieferanschriften.Count > 0)
                {
                    using (LieferanschriftDialog dlg = new LieferanschriftDialog(beleg.Lieferanschriften[0], false, Beleg.BelegTyp == BelegTypen.LBS && beleg.Lieferanschriften.Count > 1))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // nachdem man der Person die Möglichkeit gegeben hat Lieferanschrift zu ändern
                            // benutzt man nicht die ID von @lviLA sondern von der 'beleg.Lieferanschriften[0]'
                            // kann nur einen geben.
                            UpdateLieferanschriftItem(beleg.Lieferanschriften[0], lvLieferanschriften.Items[1]);
                            beleg.Lieferanschriften[0].Save();
                            beleg.SetModified();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes delivery addresses that neither are the current client's own address nor are
        /// used by any article position, and returns whether any were removed; it returns false at
        /// once for exactly one address, and with no addresses nothing is removed.
        /// </summary>
        bool LieferanschriftenBereinigen(IBeleg Beleg)
        {
            if (Beleg.Lieferanschriften.Count == 1)
                return false;

            int primary = User.Current.Mandant.AnschriftID;
            // Maps address ID to the address to remove; null marks addresses to keep. The client's
            // own address is entered as null from the start.
            Dictionary<int, Lieferanschrift> lis = new Dictionary<int, Lieferanschrift>();
            foreach (Lieferanschrift li in Beleg.Lieferanschriften)
            {
                if (li.Anschrift.ID == primary)
                {
                    if (!lis.ContainsKey(li.ID))
                        lis.Add(li.ID, null);
                }
                else
                {
                    if (!lis.ContainsKey(li.ID))
                        lis.Add(li.ID, li);
                }
            }

            foreach (IArtikelPosition pos in Beleg.ArtikelPositionen)
            {
                if (pos.Lieferanschrift == null)
                    continue;

                // Assigning through the indexer adds the key if missing, so every address used by
                // a position ends up marked to keep. Example: addresses 1 (client), 2 and 3, with
                // one position on 2, leaves only 3 for removal.
                lis[pos.Lieferanschrift.ID] = null;
            }

            bool refresh = false;
            foreach (int key in lis.Keys)
            {
                if (lis[key] == null)
                    continue;

                refresh = true;
                Beleg.Lieferanschriften.Remove(lis[key]);
            }

            return refresh;
        }
        /// <summary>
        /// Clears the address list and adds one row per delivery address of the document.
        /// </summary>
        private void LieferanschriftenLaden()
        {
            lvLieferanschriften.Empty();
			foreach (Lieferanschrift li in beleg.Lieferanschriften)
            {
                if (beleg.Lieferanschriften.Count >= 1)
                {
                    InsertLieferanschriftItem(li);
                }
            }
        }

        /// <summary>
        /// Asks whether to apply LA to all article positions, either when LA has just become the
        /// default address (differing from the old default) and positions exist, or when
        /// FürAlleÜbernehmen forces it.
        /// </summary>
        private void LieferanschriftÜbernehmenAbfrage(int OldStandardlieferanschriftID, Lieferanschrift LA, bool FürAlleÜbernehmen)
        {
			if ((LA.GetNullSafeID() == beleg.DefaultLieferanschriftID && OldStandardlieferanschriftID != beleg.DefaultLieferanschriftID && beleg.ArtikelPositionen.Count != 0) || FürAlleÜbernehmen)
            {
                if (MessageBox.Show(this, "Sie haben diese Lieferanschrift auf 'Standard' festgelegt. Sollen alle Positionen automatisch auf diese Lieferanschrift umgeschrieben werden?".Translate(), "Lieferanschrift auf Positionen übernehmen?".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
					// Each position is assigned and saved on its own, then the list is refilled
					// once.
					foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Lieferanschrift = LA;
                        pos.Save();
                    }
					lvPositionen.FillListview(beleg, false);

                    //dann ggf quellensteuern neuberechnen
                    if ((fibuParam.Quellensteuermöglich) &&
                        (beleg.Positionen.Count > 0) &&
                        (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) &&
                        (BelegTypen.IsHauptbeleg(beleg.BelegTyp)))
                    {
                        MessageBox.Show(this, "Sie haben die Lieferanschrift übernommen. Die Quellensteuerpositionen werden neu berechnet.".Translate(), "Warnung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Quellensteuerneuberechnung();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the focus between the position list and the business partner control: away from
        /// the list if it has the focus, otherwise into the list with a selected row.
        /// </summary>
        private void Listenwechsel()
        {
            //evt fokus von der großen liste weg auf eine andere
            if (lvPositionen.ContainsFocus == true)
            {
                ucGeschäftspartner.Focus();
            }
            else
            {
                lvPositionen.EnsureSelected();
            }
        }

        #region Löschen

        /// <summary>
        /// Deletes the selected positions of the current list after a confirmation dialog, with
        /// stock maintenance and rebooking as chosen there; the löschen flag is reset and events
        /// are fired in finally, even on early returns.
        /// </summary>
        protected override void Löschen()
        {
            try
            {
                //Datenzeile der markierten Position auslesen und in Variable schreiben
                SaveLVPosition();

                //jetzt wird nur im Hauptbeleg gelöscht
                //Positionen in FA-Positionen werden in vorbelegposition gelöscht
                if (tsLöschen.Enabled == false || !tsLöschen.Available) return;

                //Flag für die Methode beleg.Save setzen
                löschen = true;

                bool FolgeartikelPositionVorhanden = false;
                bool hatLagerpflegenBeleg = false;
                var artikelPosLöschliste = new List<IPosition>();
                var loeschliste = new List<IArtikelPosition>();
                // Rows without a Tag are deleted from the list view directly, which moves later
                // rows up, so the number already deleted is subtracted from each selected index.
                // Example: with rows 2 and 5 selected and row 2 untagged, the second row is then
                // found at 4.
                int antDel = 0;
                var lv = CurrentPositionenListview;
                foreach (int index in lv.SelectedIndices)
                {
                    int inx = index - antDel;

                    if (lv.Items[inx].Tag == null)
                    {
                        antDel++;
                        lv.DeleteItem(lv.Items[inx]);
                        continue;
                    }

                    IPosition pos = lv.Items[inx].Tag as IPosition;
                    if (pos is IArtikelPosition artPos)
                    {
                        //erst wirklich löschen, wenn auch alle beistellungen gelöscht werden dürfen
                        //wenn bestellung, dann teil / vollüberführung, dann lösch abfrage für bestellung
                        if (artPos.HatFolgeposition)
                        {
                            // One position that was already fully or partly transferred cancels
                            // the whole delete before anything is removed.
                            ZephirEvents.Notification("Bereits (teil)überführte Positionen können nicht gelöscht werden.".Translate());
                            return;
                        }

                        //wegen zugehörigen Positionen (Unterstückliste etc) auch die Folgepositionen holen
                        loeschliste.AddRange(Base.Belege.GetFolgeartikelPositionen(artPos).ConvertAll(a => (IArtikelPosition)a));
                        loeschliste.Add(artPos);

                        //HAT BESTANDSFÜHRUNG
                        if (artPos.Bestandsführung)
                            hatLagerpflegenBeleg = true;
                    }
                    else
                    {
                        artikelPosLöschliste.Add(pos);
                    }
                    if (pos is FolgeArtikelPosition || pos is BelegTextPosition)
                    {
                        FolgeartikelPositionVorhanden = true;
                    }
                }

                //Sicherheitsabfrage bevor gelöscht wird
                bool lagerpflege = true;
                bool auchRückbuchung = true;
                var PPsConstraints = "";
                // Production constraints for the queued positions are joined with CRLF, skipping
                // null or empty entries, and shown in the dialog.
                var barg = BelegBase.GetPPSconstraints(loeschliste);
                if (barg.Count > 0)
                    foreach (string combinepps in barg)
                        if (combinepps != null && combinepps != "")
                            PPsConstraints += combinepps + "\r\n";

                // The stock maintenance option is offered only when the document itself keeps
                // stock.
                if (!beleg.LagerpflegeBeleg)
                    hatLagerpflegenBeleg = false;
                using (ArtikelPositionLöschenDlg dialog =
                    new ArtikelPositionLöschenDlg(
                    hatLagerpflegenBeleg,
                    FolgeartikelPositionVorhanden,
                    lv.SelectedIndices.Count == 1,
                    PPsConstraints))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        lagerpflege = dialog.Lagerpflege;
                        auchRückbuchung = dialog.Rückbuchung;
                        // Switching stock maintenance off triggers a warning that offers to switch
                        // it back on; cancelling the dialog ends the delete with nothing removed.
                        if (lagerpflege == false)
                        {
                            if (MessageBox.Show(this, "Ohne die Lagerpflege läßt sich der Lagerbestand nicht mehr mit\nden vorhandenen Belegen und Inventuren abgleichen!\n\nMöchten Sie die Lagerpflege wieder aktivieren?".Translate(), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                lagerpflege = true;
                        }
                    }
                    else
                        return;
                }

                // Remembers the first selected row so the selection can be restored near the same
                // place after the list is refilled.
                int selInx = -1;
                if (lv.SelectedItems != null && lv.SelectedItems.Count > 0)
                    selInx = lv.SelectedItems[0].Index;

                // In delivery documents, each follow-up position already added to loadings needs
                // its own confirmation; answering No cancels the whole delete.
                if (beleg.BelegTyp == BelegTypen.LBS)
                {
                    foreach (var item in loeschliste)
                    {
                        var pos = item as FolgeArtikelPosition;
                        if (pos == null)
                            continue;

                        var Abfrage = pos.VerladungsAbfrage();
                        if (!string.IsNullOrEmpty(Abfrage))
                        {
                            if (MessageBox.Show(this, "Die Position {0} ist bereits in folgenden Verladungen: {1} hinzugefügt.\nMöchten Sie die Position wirklich löschen?".Translate(pos.BelegPosition, Abfrage), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                //Position löschen
                PositionenLöschen(artikelPosLöschliste, loeschliste, lagerpflege, auchRückbuchung);

                // Main documents returned by BelegID_Abgleich_Exklusion, other than this document,
                // have their edit locks released and are dropped from the locked list; any
                // exception here is swallowed so the delete still completes.
                try
                {
                    //die grauen
                    List<int> toUnlock = beleg.BelegID_Abgleich_Exklusion(beleg.GesperrteHauptBelegeIDs_List, beleg.HauptbelegeIDs_Komplett);
                    var selID = beleg.ID;
                    foreach (int hbid in toUnlock)
                    {
                        if (hbid != selID)
                        {
                            var data = beleg.GetGesperrtenBeleg(hbid);
                            if (data != null)
                            {
                                data.LeaveEditmode(false, data);
                                beleg.RemoveGesperrtenBeleg(hbid);
                            }
                        }
                    }
                }
                catch { }

                //Gesamtgewicht berechnen
                GesamtGewichtberechnen();

                //ListView Positionen neu laden
                lv.UpdateControls(lv.ScrollBarOffsetY());

                //versuchen zusätzlich, nachdem wir das löschfreigegeben haben; überflüssige gruppenpos
                //zu entfernen
                var pcol = beleg.Positionen;
                // Runs backwards so RemoveAt does not shift the group positions not yet checked.
                for (int i = pcol.Count - 1; i >= 0; i--)
                {
                    var spos = pcol[i] as SuperPosition;
                    if (spos != null && spos.Auflösen)
                        pcol.RemoveAt(i);
                }

                //Listview neu laden
                lv.FillListview(beleg, false);

                //flag wieder rücksetzen
                löschen = false;

                //Markierung neu auf die gleiche Position setzen
                int Count = lv.Items.Count;
                // The remembered index is clamped to the shorter list: a selection at 7 with 5
                // rows left goes to 4.
                if (selInx > -1 && Count > 0)
                {
                    if (selInx >= Count)
                        selInx = Count - 1;
                    lv.Items[selInx].Focused = true;
                    lv.Items[selInx].Selected = true;
                    lv.EnsureVisible(selInx);
                }

                lvPositionen.EnsureVisible2(aktLVPosition);


                //wenn wir jetzt eine bestellung gelöscht haben, wo alle positionen weg sind
                //entferne die Lieferanschrift aus dem Beleg (Aufgrund der Löschbarkeit wird
                //es keine andere geben)
                if (!BelegTypen.IsHauptbeleg(Beleg.BelegTyp) && LieferanschriftenBereinigen(Beleg))
                    LieferanschriftenLaden();

                RetourenBelegSteuerung(true);
            }
            finally
            {
                löschen = false;
                FireEvents(null);
            }
        }



        #endregion



        /// <summary>
        /// Setzt den Fenstertitel anhand des aktuellen Belegs.
        /// </summary>
        public void Make_n_Set_WindowTitle()
        {
            // Leaves the title unchanged while no document is loaded.
            if (beleg != null)
                this.Text = MakeWindowTitle(beleg);
        }


        #endregion


    }
}
