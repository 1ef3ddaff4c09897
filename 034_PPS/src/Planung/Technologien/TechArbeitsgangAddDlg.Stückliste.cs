/*
 * Imports a parts list into the material positions of the technology position, keeps the condition
 * editor in step with the selected list row, checks and saves the dialog when it closes, maps the
 * configured shortcut keys to commands, and loads the price requests of the external-work tab.
 * miStückliste_Click turns the chosen parts list into article quantities and merges them into
 * techPos.MaterialCollection inside one database transaction. OnClosing uses state shared with the
 * rest of the class: zuLöschendeMatPositionen, zuLöschendeTechPositionen and gelöschteTechIDs hold
 * deletions that are only carried out there, and currentBedingungPos holds the condition whose
 * edits are written back when the selection changes. PreisanfragenGeladen records whether the
 * price-request list is filled, so a tab switch reloads it only when needed.
 */
namespace PPS.Planung.Technologien;
public partial class TechArbeitsgangAddDlg : WindowsControlLibrary.Base.ZephirBaseDialog
{
    /// <summary>
    /// Does nothing unless the position has an Arbeitsgang with Eigenleistung. The parts-list
    /// dialog opens again after every Yes, so several lists can be imported one after another. OK
    /// imports once and ends the loop. Any other result ends the loop without importing.
    /// </summary>
    private void miStückliste_Click(object sender, System.EventArgs e)
    {
        if (this.techPos.Arbeitsgang == null || this.techPos.Arbeitsgang.Eigenleistung == null)
        {
            return;
        }
        // Every material update below runs in one transaction on the current user's connection, so
        // a failure anywhere rolls back the whole import of this list.
        DatabaseLibrary.DB_Connection db = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
        System.Windows.Forms.DialogResult result;
        do
        {
            using (PPS.Planung.Arbeitsgänge.AGStücklistenDialog dlg = new PPS.Planung.Arbeitsgänge.AGStücklistenDialog(this.techPos.Arbeitsgang, this.isFertigungsauftrag))
            {
                result = dlg.ShowDialog(this);
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The conversion uses the dialog's variable and fixed quantities and its
                    // Unterstücklisten setting. An empty result starts the log with a warning, the
                    // loop below then does nothing, and the warning is shown together with the
                    // totals of 0.
                    var artMenge = dlg.Stückliste.ZuStammartikelliste(dlg.MengeVarPPSundVKE, dlg.MengeFixPPSundVKE, false, dlg.Unterstücklisten);
                    // erfolgsmeldungen gathers one line per message and is shown in the
                    // EventLogWindow at the end, so skipped articles, added quantities and error
                    // texts appear together.
                    string erfolgsmeldungen = (artMenge.Count == 0 ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Aus der Stückliste konnten keine Artikel übertragen werden. \r\nStellen Sie sicher, dass die Stückliste keine Lieferantenbeistellungen enthält und nicht leer ist.") + "\r\n" : "");
                    try
                    {
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this.Owner, WindowsControlLibrary.Globalization.Sprachtools.Translate("Importierte Stückliste") + " " + dlg.Stückliste.SL_Nummer + "...");
                        db.BeginTransaction();
                        int anzahlNeu = 0;
                        int anzahlVerändert = 0;

                        foreach (WaWi.Stückliste.ArtikelMenge aMenge in artMenge)
                        {
                            PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos = null;

                            // Articles whose variable and fixed VKE quantities add up to 0 are
                            // reported with their Meldungspräfix and skipped, so no empty material
                            // position is created.
                            if (aMenge.MengeVarVKE + aMenge.MengeFixVKE == 0)
                            {
                                erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge ist 0") + "\r\n";
                                continue;
                            }
                            //Sind bereits Materialien zugeordnet?
                            bool bereitsDa = false;
                            // Looks for an existing position with the same article ID and stops at
                            // the first hit. For IDs of 1 or less the imported designation must
                            // also equal DirektArtikelBezeichnung, so such direct articles are
                            // told apart by their text. An ID above 1 matches on the ID alone.
                            foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPosLoop in this.techPos.MaterialCollection)
                            {
                                if (matPosLoop.Artikel != null && matPosLoop.Artikel.ID == aMenge.Artikel.ID)
                                {
                                    if (aMenge.Artikel.ID > 1 || aMenge.Artikel.Bezeichnung == matPosLoop.DirektArtikelBezeichnung)
                                    {
                                        matPos = matPosLoop;
                                        // A hit with an ID above 1 that is marked for deletion is
                                        // taken off the deletion list and set up again from the
                                        // imported article. bereitsDa then stays false, so it is
                                        // counted as new. Any other hit is reused as it is and
                                        // counted as changed.
                                        if (aMenge.Artikel.ID > 1 && this.zuLöschendeMatPositionen.ContainsKey(matPosLoop.VariantenID))
                                        {
                                            LöschVorbereitungRückgängig(matPos);
                                            matPos.InitArtikel(aMenge, dlg.Bezug, dlg.IstOptional);
                                            matPos.IsKundenbeistellung = aMenge.IstKundenbeistellung;
                                            matPos.LagerplatzID = matPos.LagerplatzIDVerifizieren();
                                        }
                                        else
                                        {
                                            bereitsDa = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            //Material neu anlegen oder Mengen hinzufügen
                            string fehlerMel;
                            // fehlerMel receives the error text of AddiereArtikelMenge and is
                            // appended to the log after either branch, whether or not adding
                            // succeeded.
                            fehlerMel = "";
                            // With no usable hit, a new position is created for the article, set
                            // up and given the imported remark. Update, the count and the
                            // "eingefügt" messages follow only if AddiereArtikelMenge returns
                            // true. Otherwise only its error text is logged.
                            if (matPos == null)
                            {
                                matPos = new PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition(this.TechPos, aMenge.Artikel.ID);
                                matPos.InitArtikel(aMenge, dlg.Bezug, dlg.IstOptional);
                                matPos.IsKundenbeistellung = aMenge.IstKundenbeistellung;
                                matPos.LagerplatzID = matPos.LagerplatzIDVerifizieren();
                                matPos.Bemerkung = aMenge.Bemerkung;

                                if (matPos.AddiereArtikelMenge(aMenge, dlg.Bezug, dlg.AusbringmengeAG, dlg.IstOptional, out fehlerMel))
                                {
                                    matPos.Update();
                                    anzahlNeu++;
                                    // The VKE quantity decides whether a message is written, while
                                    // the number shown is the PPS quantity formatted with
                                    // anzahlNachkomma.
                                    if (aMenge.MengeVarVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Var. Menge {0} eingefügt", new string[] { aMenge.MengeVarPPS.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                    if (aMenge.MengeFixVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Fixe Menge {0} eingefügt", new string[] { aMenge.MengeFixPPS.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                }
                            }
                            else if (matPos.AddiereArtikelMenge(aMenge, dlg.Bezug, dlg.AusbringmengeAG, dlg.IstOptional, out fehlerMel))
                            {
                                matPos.Update();
                                // Remarks are merged: an empty existing remark is replaced, and a
                                // non-empty imported remark is otherwise appended on a new line.
                                // Importing the same article again therefore adds its remark
                                // again.
                                if (matPos.Bemerkung.Trim() == "")
                                {
                                    matPos.Bemerkung = aMenge.Bemerkung;
                                }
                                else if (aMenge.Bemerkung != "")
                                {
                                    matPos.Bemerkung += "\r\n" + aMenge.Bemerkung;
                                }
                                // Positions that were already active count as verändert, and their
                                // messages show the imported amount and the total in MengeVar or
                                // MengeFix after adding. Positions brought back from the deletion
                                // list count as neu, like new ones.
                                if (bereitsDa)
                                {
                                    anzahlVerändert++;
                                    if (aMenge.MengeVarVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Var. Menge um {0} auf {1} erhöht", new string[] { aMenge.MengeVarPPS.ToString(this.anzahlNachkomma), matPos.MengeVar.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                    if (aMenge.MengeFixVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Fixe Menge um {0} auf {1} erhöht", new string[] { aMenge.MengeFixPPS.ToString(this.anzahlNachkomma), matPos.MengeFix.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                }
                                else
                                {
                                    anzahlNeu++;
                                    if (aMenge.MengeVarVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Var. Menge {0} eingefügt", new string[] { aMenge.MengeVarPPS.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                    if (aMenge.MengeFixVKE > 0)
                                    {
                                        erfolgsmeldungen = erfolgsmeldungen + aMenge.Meldungspräfix + WindowsControlLibrary.Globalization.Sprachtools.Translate("Fixe Menge {0} eingefügt", new string[] { aMenge.MengeFixPPS.ToString(this.anzahlNachkomma) }) + "\r\n";
                                    }
                                }
                            }
                            erfolgsmeldungen += fehlerMel;
                        }

                        // The commit comes only after all articles are processed. The material
                        // list view is then refilled, so it shows the merged collection.
                        db.Commit();

                        FillMaterialListView();

                        // The totals come last in the log, after all per-article lines, separated
                        // by an empty line.
                        erfolgsmeldungen = erfolgsmeldungen + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} Materialpositionen neu angelegt", new string[] { anzahlNeu.ToString() }) + "\r\n" + WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} Materialpositionen verändert", new string[] { anzahlVerändert.ToString() });
                        using (WindowsControlLibrary.Misc.EventLogWindow logWin = new WindowsControlLibrary.Misc.EventLogWindow(erfolgsmeldungen, WindowsControlLibrary.Globalization.Sprachtools.Translate("Import von Stückliste {0}", new string[] { dlg.Stückliste.SL_Nummer })))
                        {
                            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                            logWin.ShowDialog(this);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception rolls back every database change of this import and shows
                        // its message with the list number. If the dialog returned Yes, the loop
                        // still opens the parts-list dialog again.
                        db.Rollback();
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                        System.Windows.Forms.MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Import von Stückliste {0}", new string[] { dlg.Stückliste.SL_Nummer }), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                    }
                }
            }
        }
        while(result == System.Windows.Forms.DialogResult.Yes);
    }

    /// <summary>
    /// buAdd stays locked without a selected position and buRemove without a selected condition.
    /// Before the new selection is loaded, UpdateBedingungDaten writes the controls back into the
    /// previously shown condition held in currentBedingungPos, which is null on the first call.
    /// </summary>
    private void OnBedingungenSelChanged(object sender, System.EventArgs e)
    {
        this.buAdd.Protected = this.lvPosition.SelectedIndices.Count == 0;
        this.buRemove.Protected = this.lvBedingungen.SelectedIndices.Count == 0;

        this.UpdateBedingungDaten(this.currentBedingungPos);

        this.currentBedingungPos = null;
        if (this.lvBedingungen.SelectedIndices.Count > 0)
        {
            // If the Tag is not a BedingungPosition, currentBedingungPos stays null and the editor
            // controls are left as they were.
            this.currentBedingungPos = this.lvBedingungen.SelectedItems[0].Tag as PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition;
            if (this.currentBedingungPos != null)
            {
                this.rbGleich.Protected = false;
                this.rbGleich.Checked = this.currentBedingungPos.BedTyp == PPS.Planung.Technologien.PositionenUndCollections.BedingungsTyp.Gleichzeitig;
                this.rbProz.Protected = false;
                this.rbProz.Checked = this.currentBedingungPos.BedTyp == PPS.Planung.Technologien.PositionenUndCollections.BedingungsTyp.ProzentFertig;
                // The percentage box is editable only while ProzentFertig is checked.
                this.tbProz.Protected = !this.rbProz.Checked;
                this.tbProz.Value = this.currentBedingungPos.BedWertProzent;
                ucÜbergabemenge.WertEinheit = this.currentBedingungPos.Übergabemenge;
                ucMaxTransport.WertEinheit = this.currentBedingungPos.MaxTransport;
            }
        }
        else
        {
            // With no condition selected, the editor is locked and reset: Gleichzeitig is checked,
            // the percentage is cleared, and both quantities are set to 0 in the current unit of
            // the work step's Bearbeitungsmenge.
            this.rbGleich.Protected = true;
            this.rbGleich.Checked = true;
            this.rbProz.Protected = true;
            this.tbProz.Protected = true;
            this.tbProz.Text = "";
            ucÜbergabemenge.Protected = true;
            ucÜbergabemenge.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0M, this.techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
            ucMaxTransport.Protected = true;
            ucMaxTransport.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0M, this.techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
        }
    }

    /// <summary>
    /// Behandlung der Buttons OK Yes und No und Cancel
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // OK, Yes and No all save. The condition check, the general input check, the Synapse
        // "Speichern" step and SaveRecord run in this order, and the first failure cancels the
        // close.
        if (this.DialogResult == System.Windows.Forms.DialogResult.OK || this.DialogResult == System.Windows.Forms.DialogResult.Yes || this.DialogResult == System.Windows.Forms.DialogResult.No)
        {
            if (!this.EingabeFehlerBedingungAbfangen())
            {
                e.Cancel = true;
                return;
            }

            // The general input check runs before SaveRecord, so a failure cancels the close
            // without saving.
            if (!this.EingabeFehlerAbfangen(PPS.Planung.Technologien.TechArbeitsgangAddDlg.Aktion.None))
            {
                e.Cancel = true;
                return;
            }

            if (!base.InitializeSynapse("Speichern") || !base.Customizing.SaveRecord())
            {
                e.Cancel = true;
                return;
            }

            if (this.techPos.Arbeitsgang == null)
            {
                // A position without its own Arbeitsgang gets a copy of the technology position's
                // work step made with CopyForAuftrag, and the copy's ID becomes KomponentID.
                PPS.Planung.Arbeitsgänge.Arbeitsgang ag = ((PPS.Planung.Arbeitsgänge.Arbeitsgang)(object)this.ucTechnologiePosition.TechnologiePosition).CopyForAuftrag();
                this.techPos.KomponentID = ag.ID;
            }

            // Pending edits of the selected condition are written into the position and into
            // BedingungCollection, as OnLeave does.
            if (this.lvBedingungen.SelectedIndices.Count > 0)
            {
                PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition bedpos = this.lvBedingungen.SelectedItems[0].Tag as PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition;
                if (bedpos != null)
                {
                    this.UpdateBedingungDaten(bedpos);
                    this.techPos.BedingungCollection.UpdateVirtual(bedpos);
                }
            }

            this.DatenAusDialog();

            // Marked material positions are removed going backwards, so a removal cannot shift
            // indices that are still to be visited. The Rabatt entries stored for the
            // Eigenleistung, the article ID and the direct designation of each position are
            // deleted before the position is removed.
            for (int i = this.techPos.MaterialCollection.Count - 1; i >= 0; i--)
            {
                PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos = this.techPos.MaterialCollection[i];
                if (this.zuLöschendeMatPositionen.ContainsKey(matPos.VariantenID))
                {
                    WaWi.Artikel.Rabatte.RabattCollection.MatPositionRabatteLöschen(this.techPos.Arbeitsgang.Eigenleistung.EigenleistungID, matPos.Artikel.ID, matPos.DirektArtikelBezeichnung);
                    this.techPos.MaterialCollection.Remove(matPos, false);
                }
            }

            // Assembly positions whose StammtechnologieID is marked for deletion are removed,
            // again from the end. gelöschteTechIDs maps each removed TechnologieID to that
            // StammtechnologieID, replacing any older entry for the same key.
            for (int i = this.techPos.BaugruppenCollection.Count - 1; i >= 0; i--)
            {
                PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppenPos = this.techPos.BaugruppenCollection[i];
                int techID = baugruppenPos.StammtechnologieID;
                if (this.zuLöschendeTechPositionen.ContainsKey(techID))
                {
                    if (this.gelöschteTechIDs.ContainsKey(baugruppenPos.TechnologieID))
                    {
                        this.gelöschteTechIDs.Remove(baugruppenPos.TechnologieID);
                    }
                    this.gelöschteTechIDs.Add(baugruppenPos.TechnologieID, techID);
                    this.techPos.BaugruppenCollection.Remove(baugruppenPos, false);
                }
            }

            // The dialog is made ready for the next insert: the position number goes up by 10 (30
            // becomes 40), the action becomes Insert and Arbeitsgang is cleared. tbPosition must
            // hold a whole number here, since int.Parse throws otherwise.
            this.aktPosNummer = int.Parse(this.tbPosition.Text) + 10;
            this.tbPosition.Text = this.aktPosNummer.ToString();
            this.eAktion = TechArbeitsgangAddDlg.Aktion.Insert;
            this.techPos.Arbeitsgang = null;

            // Because eAktion was just set to Insert, whether the reload runs depends only on
            // isPositionEdit.
            if (this.isPositionEdit && this.eAktion != PPS.Planung.Technologien.TechArbeitsgangAddDlg.Aktion.None)
            {
                this.techPos.BedingungCollection.ReLoad();
            }
        }
        else if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel && !this.closedByKey)
        {
            if (this.modified)
            {
                if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Technologieposition wurde verändert.\r\nWollen Sie wirklich abbrechen?"), this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else
            {
                e.Cancel = false;
            }
        }
        // The base handling runs in every case, also when e.Cancel is set. The static cache flag
        // on Technologie is then reset, even when the close was cancelled.
        base.OnClosing(e);
        PPS.Planung.Technologien.Technologie.CacheDataFromDB_StammtechnologieID = false;
    }

    /// <summary>
    /// When focus leaves, the selected condition's edits are written back into the position and
    /// into BedingungCollection, so they are not lost before a save.
    /// </summary>
    private void OnLeave(object sender, System.EventArgs e)
    {
        if (this.lvBedingungen.SelectedIndices.Count > 0)
        {
            PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition bedpos = this.lvBedingungen.SelectedItems[0].Tag as PPS.Planung.Technologien.PositionenUndCollections.BedingungPosition;
            if (bedpos != null)
            {
                this.UpdateBedingungDaten(bedpos);
                this.techPos.BedingungCollection.UpdateVirtual(bedpos);
            }
        }
    }

    /// <summary>
    /// Selecting a position locks every condition editor control until a condition is selected
    /// again. The two buttons follow the same rule as in OnBedingungenSelChanged.
    /// </summary>
    private void OnPositionSelChanged(object sender, System.EventArgs e)
    {
        this.buAdd.Protected = this.lvPosition.SelectedIndices.Count == 0;
        this.buRemove.Protected = this.lvBedingungen.SelectedIndices.Count == 0;

        this.rbGleich.Protected = true;
        this.rbProz.Protected = true;
        this.tbProz.Protected = true;
        ucÜbergabemenge.Protected = true;
        ucMaxTransport.Protected = true;
    }

    /// <summary>
    /// The percentage box and both quantity controls can be edited only with ProzentFertig.
    /// Whenever Gleichzeitig ends up checked, both quantities are set to 0, whichever radio button
    /// raised the event.
    /// </summary>
    private void OnProzentCheckedChanged(object sender, System.EventArgs e)
    {
        this.tbProz.Protected = !this.rbProz.Checked;

        if (this.rbGleich.Checked)
        {
            ucÜbergabemenge.Wert = 0.0M;
            ucMaxTransport.Wert = 0.0M;
        }

        ucÜbergabemenge.Protected = !this.rbProz.Checked;
        ucMaxTransport.Protected = !this.rbProz.Checked;
    }

    /// <summary>
    /// Denkt sich zu der übergebenen Taste den passenden Befehl aus
    /// </summary>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
        // All keys are read from ZephirTastenBelegung, and the checks run in order. A handled key
        // returns true and never reaches the base processing. The OK key shows the first tab and
        // focuses tbFixeKosten before buOK_Click runs.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.OK)))
        {
            this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];
            this.tbFixeKosten.Focus();

            buOK_Click(null, new System.EventArgs());
            return true;
        }
        // Entf acts only while the price-request list has focus and a selection. Otherwise the key
        // goes on to the later checks and finally to the base.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Entf)) && this.lvPreisanfragen.Focused && this.lvPreisanfragen.SelectedItems.Count > 0)
        {
            this.DeletePreisAnfragen();
            return true;
        }
        // Refresh on the Anfragen sub-tab forces a reload by clearing PreisanfragenGeladen and
        // calling the tab handler. Anywhere else it goes on to the second Refresh check further
        // down.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Refresh)))
        {
            if (this.tabControl1.SelectedTab == this.tabFremdleistung && this.tabFL.SelectedTab == this.tabAnfragen)
            {
                this.PreisanfragenGeladen = false;
                this.tabFL_SelectedIndexChanged(null, null);
                return true;
            }
        }
        // NeuesDokument closes at once for a new or unmodified position. Otherwise the next check
        // asks about saving: Yes runs buOK_Click, No closes as Cancel with closedByKey set so
        // OnClosing does not ask again, and Cancel keeps the dialog open. The key is consumed in
        // every case.
        if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuesDokument))
        {
            if (this.techPos.IsNew || !this.modified)
            {
                this.Close();
                return true;
            }
        }
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NeuesDokument)))
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Technologieposition wurde verändert.\nAktuelle Änderungen speichern?"), "Beenden", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                buOK_Click(null, null);
            }
            if (result == System.Windows.Forms.DialogResult.No)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.closedByKey = true;
                this.Close();
            }
            return true;
        }
        // Moves a row up. In the material list, the first selected index above 0 whose upper
        // neighbour is not NeuItem is moved. For example, a selected row 3 under a normal row 2
        // gives Verschieben(2, 3, 2). Row 0 never moves.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ZeileLöschen)) || keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.VorherigeSeite)))
        {
            if (this.lvMaterialZuordnung.Focused)
            {
                if (!this.lvMaterialZuordnung.Protected && this.lvMaterialZuordnung.SelectedItems.Count > 0)
                {
                    int iPos = -1;
                    foreach (int i in this.lvMaterialZuordnung.SelectedIndices)
                    {
                        if (i > 0 && this.lvMaterialZuordnung.Items[i - 1] != this.lvMaterialZuordnung.NeuItem)
                        {
                            iPos = i;
                            break;
                        }
                    }
                    if (iPos > 0)
                    {
                        lvMaterialZuordnung_Verschieben(iPos - 1, iPos, iPos - 1);
                    }
                }
            }
            else if (this.lvTechnologieZuordnung.Focused)
            {
                if (!this.lvTechnologieZuordnung.Protected && this.lvTechnologieZuordnung.SelectedItems.Count > 0 && this.lvTechnologieZuordnung.SelectedItems[0] != this.lvTechnologieZuordnung.NeuItem)
                {
                    // In the technology tree, the top-level parent of the selected item is moved.
                    // The search starts at index 1, so the first item stays put. A parent at index
                    // 4 with a normal item above it gives Verschieben(3, 4, 3).
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem parentLivi = this.lvTechnologieZuordnung.SelectedItems[0];
                    while (parentLivi.Parent != null)
                    {
                        parentLivi = parentLivi.Parent;
                    }

                    for (int i = 1; i < this.lvTechnologieZuordnung.Items.Count; i++)
                    {
                        if (this.lvTechnologieZuordnung.Items[i] == parentLivi && this.lvTechnologieZuordnung.Items[i - 1] != this.lvTechnologieZuordnung.NeuItem)
                        {
                            lvTechnologieZuordnung_Verschieben(i - 1, i, i - 1);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Outside both lists the key works like the Zurück button when that button is
                // enabled, and it is consumed either way.
                if (this.buZurück.Enabled)
                {
                    this.buZurück.PerformClick();
                }
            }
            return true;
        }
        // Moves a row down, mirroring the move up. A selected material row 2 above a normal row 3
        // gives Verschieben(2, 3, 3). The last row, or a row above NeuItem, is not moved.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ZeileEinfügen)) || keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.NächsteSeite)))
        {
            if (this.lvMaterialZuordnung.Focused)
            {
                if (!this.lvMaterialZuordnung.Protected && this.lvMaterialZuordnung.SelectedItems.Count > 0)
                {
                    int iPos = -1;
                    foreach (int i in this.lvMaterialZuordnung.SelectedIndices)
                    {
                        if (i + 1 < this.lvMaterialZuordnung.Items.Count && this.lvMaterialZuordnung.Items[i + 1] != this.lvMaterialZuordnung.NeuItem)
                        {
                            iPos = i;
                            break;
                        }
                    }
                    // iPos stays -1 when no selected row can move down.
                    if (iPos >= 0)
                    {
                        lvMaterialZuordnung_Verschieben(iPos, iPos + 1, iPos + 1);
                    }
                }
            }
            else if (this.lvTechnologieZuordnung.Focused)
            {
                if (!this.lvTechnologieZuordnung.Protected && this.lvTechnologieZuordnung.SelectedItems.Count > 0 && this.lvTechnologieZuordnung.SelectedItems[0] != this.lvTechnologieZuordnung.NeuItem)
                {
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem parentLivi = this.lvTechnologieZuordnung.SelectedItems[0];
                    while (parentLivi.Parent != null)
                    {
                        parentLivi = parentLivi.Parent;
                    }

                    // The loop stops one item before the end, so the last top-level item never
                    // moves down.
                    for (int i = 0; i < this.lvTechnologieZuordnung.Items.Count - 1; i++)
                    {
                        if (this.lvTechnologieZuordnung.Items[i] == parentLivi && this.lvTechnologieZuordnung.Items[i + 1] != this.lvTechnologieZuordnung.NeuItem)
                        {
                            lvTechnologieZuordnung_Verschieben(i, i + 1, i + 1);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Outside both lists the key works like the Vor button when that button is
                // enabled.
                if (this.buVor.Enabled)
                {
                    this.buVor.PerformClick();
                }
            }
            return true;
        }
        // Insert, Suchen and Bearbeiten do something only in the price-request list, but they are
        // consumed everywhere, so no other control receives them.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Insert)))
        {
            if (this.lvPreisanfragen.Focused)
            {
                PreisanfrageErstellen();
            }
            return true;
        }
        if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Suchen))
        {
            if (lvPreisanfragen.Focused)
            {
                InDieAnbiterListeHinzufügen();
            }
            return true;
        }
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Bearbeiten)))
        {
            if (this.lvPreisanfragen.Focused)
            {
                PreisAnfrageZuordnen();
            }

            return true;
        }

        // Reached only when the first Refresh check did not handle the key. Prices are refreshed
        // only while the supplier list, and not the request list, has focus. The key is consumed
        // in every case.
        if (keyData == (WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Refresh)))
        {
            if (!this.lvPreisanfragen.Focused && this.ucFremdleistungArtikelAnbieterliste.Focused)
            {
                this.ucFremdleistungArtikelAnbieterliste.PreiseAktualisieren();
            }

            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void tabFL_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Without a position, or with cbFremd unchecked, the request list is emptied and marked as
        // not loaded.
        if (this.techPos == null || !this.cbFremd.Checked)
        {
            this.lvPreisanfragen.Items.Clear();
            this.PreisanfragenGeladen = false;
            return;
        }

        // Switching to Preise after the requests were loaded gives the supplier list the position
        // ID and clears the flag, so the next visit to Anfragen reloads. Selecting Preise while
        // nothing is loaded does not set the ID here.
        if (PreisanfragenGeladen && this.tabFL.SelectedTab == tabPreise)
        {
            ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = this.techPos.ID;
            PreisanfragenGeladen = false;
            return;
        }


        // The requests are loaded only once per visit: selecting Anfragen again while the flag is
        // set does nothing.
        if (!PreisanfragenGeladen && this.tabFL.SelectedTab == tabAnfragen)
        {
            this.lvPreisanfragen.Items.Clear();

            // The column type array has one slot per column and is indexed by each header's Index.
            // Columns not assigned here keep the enum's default value.
            WindowsControlLibrary.ZephirColumnTypes[] ct = new WindowsControlLibrary.ZephirColumnTypes[this.lvPreisanfragen.Columns.Count];
            ct[chBelegnummer.Index] = WindowsControlLibrary.ZephirColumnTypes.Nummer;
            ct[chLieferant.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            ct[chMenge.Index] = WindowsControlLibrary.ZephirColumnTypes.Menge;
            ct[chEinzelpreis.Index] = WindowsControlLibrary.ZephirColumnTypes.Währung;
            ct[chRabatt.Index] = WindowsControlLibrary.ZephirColumnTypes.Währung;
            ct[chGesamtpreis.Index] = WindowsControlLibrary.ZephirColumnTypes.Währung;
            ct[chLiefertermin.Index] = WindowsControlLibrary.ZephirColumnTypes.Datum;
            ct[chZahlungsbedingungen.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            ct[chBez.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            ct[chAngebot.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            this.lvPreisanfragen.SetColumnTypes(ct);

            FillPreisanfragenTab();

            this.PreisanfragenGeladen = true;
        }
    }
}
