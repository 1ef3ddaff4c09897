/*
 * Writes the edited WaWi set-up back to storage and handles the buttons and checkboxes of its
 * mask. Speichern validates the input, copies every control value into the shared einrichtung
 * object, stores the commission calculation period, then saves einrichtung and the user's
 * Konfiguration. Last, it runs bulk storage-place updates on basisartikel. Those updates are
 * driven by standardLagerFürAlle, chaotischesLagerFürAlle and alleLagerPlätzeSchalten, fields that
 * cbChaotischeLagerführung_CheckedChanged sets from the user's answers before the save. The other
 * handlers close evaluation periods, archive documents, reveal passwords, pick the export folder,
 * and keep each deadline field writable only in edit mode while its checkbox is ticked.
 */
using FiBuModul.Base;

using System.Collections;
using System.IO;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Rechnungsbücher;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWiVerbuchen;

namespace WaWi.Belege.WaWiEinrichtung
{
    public partial class WaWiEinrichtungFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Returns false when control validation fails or a System.ApplicationException is raised
        /// inside the try. Other exceptions, such as a failing cast of a combo item, are not caught
        /// and leave the method. Values copied before a throw stay in einrichtung in memory, but
        /// einrichtung.Save is not reached.
        /// </summary>
        protected override bool Speichern()
        {
            // Prüfungen
            if (!this.ValidateAllControls(tcFormular)) { return false; }
            try
            {
                // The Zugferd check runs only when xmlmöglich is set. It compares the combo's
                // SelectedIndex with the kind's ID, so the combo's item order must match those
                // IDs, as GetByID(SelectedIndex) further down also assumes. The print form field
                // gets focus before the error is shown, so the user lands on it.
                if (xmlmöglich && cobElektronischeRechnung.SelectedIndex == ElektronischeRechnungArt.Zugferd.ID && !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ucERechnungFormular.FormularID))
                {
                    ucERechnungFormular.Focus();
                    throw new System.ApplicationException(Sprachtools.Translate("Der Druckbeleg für die elektronische Rechnung darf nicht leer sein."));
                }

                // Belegansichten speichern
                BelegansichtenSpeichern();

                einrichtung.LagerplanungErstNachBelegabschluss = cbLagerplanungErstNachBelegabschluss.Checked;
                einrichtung.ChargenNrVorschlag = cbChargenNrVorschlag.Checked;
                // The strategy is looked up by the combo's SelectedIndex, so the position of an
                // item in the combo is its strategy ID.
                einrichtung.Lagerhaltungsstrategie = Lagerhaltungsstrategien.GetByID(cobLagerhaltungsstrategie.SelectedIndex);

                // Each deadline pairs a number field with a checkbox, and IntBoolToInt folds both
                // into the single int stored on the set-up.
                einrichtung.BestellBestätigungsFrist = IntBoolToInt(tbBestellbestätigungsfrist.Value, cbBestellbestätigungsfrist.Checked);
                einrichtung.LiefererinnerungVorFristVerkauf = IntBoolToInt(tbLiefererinnerungVorFrist.Value, cbLiefererinnerungVorFrist.Checked);
                einrichtung.LiefererinnerungVorFristEinkauf = IntBoolToInt(tbLiefererinnerungEinkauf.Value, cbLiefererinnerungEinkauf.Checked);
                einrichtung.PreisanfrageBestätigungsFrist = IntBoolToInt(tbPreisanfragefrist.Value, cbPreisanfragefrist.Checked);
                einrichtung.Einlagerungsfrist = IntBoolToInt(tbEinlagerungsfrist.Value, cbEinlagerungsfrist.Checked);
                einrichtung.Auftragsbestätigungsfrist = IntBoolToInt(tbAuftragsbestätigungsfrist.Value, cbAuftragsbestätigungsfrist.Checked);
                einrichtung.Angebotsfrist = IntBoolToInt(tbAngebotsfrist.Value, cbAngebotsfrist.Checked);
               
                einrichtung.Angebotswiedervorlagefrist = IntBoolToInt(tbAngebotswiedervorlagefrist.Value, cbAngebotswiedervorlagefrist.Checked);
                einrichtung.Preisanfragewiedervorlagefrist = IntBoolToInt(tbPreisanfrageWiederforlageFrist.Value, cbPreisanfrageWiedervorlagefrist.Checked);
                
                einrichtung.Lieferfrist = IntBoolToInt(tbLieferfrist.Value, cbLieferfrist.Checked);
                einrichtung.EKLieferfrist = IntBoolToInt(tbEKLieferfrist.Value, cbEKLieferfrist.Checked);
                einrichtung.Liefervorlaufzeit = IntBoolToInt(tbLiefervorlaufzeit.Value, cbLiefervorlaufzeit.Checked);
                einrichtung.Lieferpufferzeit = IntBoolToInt(tbLieferzeitpuffer.Value, cbLieferzeitpuffer.Checked);
                einrichtung.EKZahlungsbedingung = ucEKZahlungsbedingung.Zahlungsbedingung;
                einrichtung.VKZahlungsbedingung = ucVKZahlungsbedingung.Zahlungsbedingung;
                // These casts expect the combos to hold items of the cast type. An
                // InvalidCastException is not caught by the handler at the end and leaves
                // Speichern.
                einrichtung.EKZahlungsart = (ZahlungsArt)cobEKZahlungsart.SelectedItem;
                einrichtung.VKZahlungsart = (ZahlungsArt)cobVKZahlungsart.SelectedItem;
                einrichtung.RüstscheinErzeugen = cbRüstscheinErzeugen.Checked;
                einrichtung.EinlagerungErzeugen = cbEinlagerungErzeugen.Checked;
                einrichtung.ChaotischeLagerführung = cbChaotischeLagerführung.Checked;
                // This is not read from a control but from the field that the chaotic-storage
                // checkbox handler sets from the user's answer in a dialog.
                einrichtung.ChaotischeLagerführungFürAlle = chaotischesLagerFürAlle;
                einrichtung.GeschäftspartneranschriftVergleich = cbGPAnschriftvergleich.Checked;

                einrichtung.ZahlungsBedingungAbgleich = cbZahlungBed.Checked;
                einrichtung.DefaultKSTEK = ucKSTEK.Kostenstelle;
                einrichtung.DefaultKSTVK = ucKSTVK.Kostenstelle;
                einrichtung.DefaultKTREK = ucKTREK.Kostenstelle;
                einrichtung.DefaultKTRVK = ucKTRVK.Kostenstelle;
                einrichtung.DefaultStücklistenImportOptionen = cobStücklistenImportType.Flags;
                // The checkbox is stored as an int: 1 when ticked, 0 when not.
                einrichtung.DefaultStücklistenImportObjekte = cbStuecklistenObjekte.Checked ? 1 : 0;
                einrichtung.EnergieZuschlag = tbEnergiezuschlag.Value;
                // A month outside 1 to 12 is reported as an input error before the DateTime
                // constructor runs.
                if (tbMonatVon.Value < 1 || tbMonatVon.Value > 12 || tbMonatBis.Value < 1 || tbMonatBis.Value > 12)
                    throw new System.ApplicationException(Sprachtools.Translate("Der Monat muss zwischen 1 und 12 liegen"));
                System.DateTime datum1 = new System.DateTime(tbJahrVon.Value, tbMonatVon.Value, 1);
                System.DateTime datum2 = new System.DateTime(tbJahrBis.Value, tbMonatBis.Value, 1);
                // Only year and month matter, so both dates use day 1. For example, 3/2024 to
                // 2/2024 is rejected, while 3/2024 to 3/2024 is a valid one-month period.
                if (datum1 > datum2)
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Die Anfangsperiode darf nicht kleiner als die Endperiode sein"));

                }
                else
                {
                    if (einrichtung.AktBerechnungPeriode == null)
                    {
                        // A period object is created only when the set-up has none yet. Otherwise
                        // the existing one is updated in place.
                        einrichtung.AktBerechnungPeriode = new WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBerechnungPeriode(user);
                    }
                    einrichtung.AktBerechnungPeriode.MonatAnfang = tbMonatVon.Value;
                    einrichtung.AktBerechnungPeriode.JahrAnfang = tbJahrVon.Value;
                    einrichtung.AktBerechnungPeriode.MonatEnde = tbMonatBis.Value;
                    einrichtung.AktBerechnungPeriode.JahrEnde = tbJahrBis.Value;
                    // The display name uses the raw numbers without padding. For example, months 3
                    // and 5 of 2024 give "3/2024 - 5/2024".
                    einrichtung.AktBerechnungPeriode.Name = tbMonatVon.Value.ToString() + "/" + tbJahrVon.Value.ToString() + " - " + tbMonatBis.Value.ToString() + "/" + tbJahrBis.Value.ToString();
                    // The period is saved on its own, before einrichtung.Save further down.
                    einrichtung.AktBerechnungPeriode.Save();
                    // the set-up takes the period's ID when it is given the period: a new one has its ID only after its Save
                    einrichtung.AktBerechnungPeriode = einrichtung.AktBerechnungPeriode;
                    // With no period chosen in the picker, the set-up keeps its current evaluation
                    // period.
                    if (ucAuswertungsPeriodePicker.Auswertungsperiode != null)
                        einrichtung.AktAuswertungsPeriode = ucAuswertungsPeriodePicker.Auswertungsperiode;

                    // Closing is offered only when an evaluation period exists and is not yet
                    // closed. For example, a period with Abgeschlossen true disables the button.
                    buAbschliessen.Enabled = einrichtung.AktAuswertungsPeriode != null && (!einrichtung.AktAuswertungsPeriode.Abgeschlossen);
                    einrichtung.Abrechnungsablauf = (Abrechnungsablauf)cobAbrechnungsablauf.SelectedItem;
                    einrichtung.Abrechnungsquelle = (Abrechnungsquelle)cobAbrechnungsQuelle.SelectedItem;
                    einrichtung.BezahlteBelegeImportieren = cbBezahlteBelege.Checked;
                    einrichtung.BelegeArchivierenAb = IntBoolToInt(tbBelegeArchivierenAb.Value, cbBelegeArchivierenAb.Checked);
                    einrichtung.AngebotePreisanfragenArchivierenAb = IntBoolToInt(tbAngebotePreisanfragenArchivierenAb.Value, cbAngebotePreisanfragenArchivierenAb.Checked);
                    // The field value is cast to int before it is stored as the step between
                    // position numbers.
                    einrichtung.PositionsnummernSchrittweite = (int)tbPositionsnummernSchrittweite.Value;

                    einrichtung.KeinePreiseSpeichernEK = cbKeinePreiseSpeichernEK.Checked;
                    einrichtung.KeinePreiseSpeichernVK = cbKeinePreiseSpeichernVK.Checked;


                    einrichtung.RohstoffAufschlägeAusweisen = (RohstoffAufschlägeAusweisen)cobRohstoffaufschlägeAusweisen.SelectedItem;

                    einrichtung.Nummernvergabeart = (Nummervergabe)cobNummernVergabe.SelectedItem;
                    einrichtung.NurAbgeschlosseneBelegeÜberführbar = cbNurAbgeschlosseneBelegeÜberführbar.Checked;

                    // The unit is found by the matchcode text of the selected item. With nothing
                    // selected, SelectedItem is null and ToString throws.
                    einrichtung.GewichtseinheitID = EinheitenTabelle.GetEinheitByMatchCode(cobGewichtseinheiten.SelectedItem.ToString()).ID;

                    // A ticked box stores the default place of the repair store, and an unticked
                    // box clears it to null.
                    einrichtung.ReparaturLager = zcbReparaturLager.Checked ? LagerManager.GetReparaturLagerDefaultPlatz() : null;

                    // The choice is matched against the translated captions: "immer" gives 0,
                    // "nach Rückfrage" gives 1 and "nie" gives 2. Text matching none of them
                    // leaves the stored value unchanged.
                    if (cobSoforteintrag.Text == Sprachtools.Translate("immer"))
                    {
                        einrichtung.BelegeInKonatkteArchivieren = 0;
                    }
                    else if (cobSoforteintrag.Text == Sprachtools.Translate("nach Rückfrage"))
                    {
                        einrichtung.BelegeInKonatkteArchivieren = 1;
                    }
                    else if (cobSoforteintrag.Text == Sprachtools.Translate("nie"))
                    {
                        einrichtung.BelegeInKonatkteArchivieren = 2;
                    }
                    einrichtung.KundenpreiseOhneAblaufdatumSpeichern = cbKundenpreiseOhneAblaufdatumSpeichern.Checked;


                    #region Modulübergreifend
                    // The e-invoice fields are written only when xmlmöglich is set. Otherwise
                    // their stored values stay as they were.
                    if (xmlmöglich)
                    {
                        einrichtung.ElektronischeRechnungArt = ElektronischeRechnungArt.GetByID(cobElektronischeRechnung.SelectedIndex);
                        einrichtung.LieferantenNummer = this.tbLieferantennummer.Text;
                        einrichtung.LieferantenNummerAuthorisiert = this.tbLieferantennummerAuthorisiert.Text;
                        einrichtung.SoftwareNummer = this.tbSoftwareNummer.Text;
                        einrichtung.SoftwarePin = this.tbSoftwarePin.Text;
                        einrichtung.PräfixRechungsnummer = this.tbPräfix.Text;
                        einrichtung.CITec = this.tbCITec.Text;
                        einrichtung.BenutzerName = this.tbBenutzername.Text;
                        einrichtung.BenutzerPW = this.tbBenutzerPW.Text;
                        einrichtung.ERechnungFormularID = ucERechnungFormular.FormularID;
                        einrichtung.DokPfadERechnungExport = this.tbPfad.Text;
                        // Webservice is chosen only when its radio button is checked, and every
                        // other state falls back to Datei.
                        if (raWebService.Checked)
                        { einrichtung.VersandArt = Versandart.Webservice; }
                        else
                        { einrichtung.VersandArt = Versandart.Datei; }

                    }
                    #endregion

                    // The set-up is saved once, after all of its fields are assigned.
                    einrichtung.Save();

                    // The defaults for new documents and positions belong to the user's own
                    // configuration, so they are saved separately from the shared set-up.
                    Konfiguration konfig = user.Konfig;
                    konfig.ImmerletztenBelegTypVK = this.raImmerLetzterBelegTypVK.Checked;
                    konfig.NeuBelegTypVK = (BelegTypenEnum)this.cobBelegTypVK.SelectedItem;
                    konfig.ImmerletztenBelegTypEK = this.raImmerLetzterBelegTypEK.Checked;
                    konfig.NeuBelegTypEK = (BelegTypenEnum)this.cobBelegTypEK.SelectedItem;
                    konfig.ImmerletztenPositionsTyp = this.raImmerLetzterPositionstyp.Checked;
                    konfig.NeuPositionsTyp = (NeuPositionsTyp)this.cobPositionstyp.SelectedItem;
                    konfig.Save();

                    // Only two cases change articles: standard store for all together with -1
                    // switches storage-place management off, and chaotic storage for all together
                    // with 1 switches it on. Both affect only rows with bBestandfuehrung=1 and
                    // eArtikelTyp=0, and any other combination leaves basisartikel untouched.
                    if (standardLagerFürAlle)
                    {
                        if (alleLagerPlätzeSchalten == -1)
                            dbConn.nonquery("UPDATE basisartikel SET bLagerplatzfuehrung=0 WHERE bBestandfuehrung=1 AND eArtikelTyp=0");
                    }
                    else if (chaotischesLagerFürAlle && alleLagerPlätzeSchalten == 1)
                    {
                        dbConn.nonquery("UPDATE basisartikel SET bLagerplatzfuehrung=1 WHERE bBestandfuehrung=1 AND eArtikelTyp=0");
                    }
                    // The switch is reset after each save, so a later save does not repeat the
                    // bulk update unless the user is asked again.
                    alleLagerPlätzeSchalten = 0;

                    // The toolbar is refreshed from einrichtung's Modified and edit-mode state
                    // after the save.
                    UpdateButtons();
                    return true;
                }
            }
            catch (System.ApplicationException aex)
            {
                // Input errors are reported under the "Eingabefehler" caption, and the false
                // result tells the caller the save did not happen.
                ZephirEvents.Notification(aex, Sprachtools.Translate("Eingabefehler"));
                return false;
            }
        }
        /// <summary>
        /// Makes the storage place LpID the default for every stock-kept article variant of type 0
        /// whose default differs or is empty. An LpID of zero or less does nothing.
        /// </summary>
        private void StandardlagerSetzen(int LpID)
        {
            if (LpID > 0)
            {
                int VarID;
                System.Collections.Generic.List<int> vorhandeneVarID = new System.Collections.Generic.List<int>();
                // The variant IDs already linked to this place are collected first, so that only
                // missing links get an insert row below.
                DatabaseLibrary.ZephirDataTable dt0 = new DatabaseLibrary.ZephirDataTable(this.dbConn, @"SELECT VariantenID FROM lagervariante WHERE LagerPlatzID=" + LpID.ToString());
                dt0.First();
                while (!dt0.EOF)
                {
                    vorhandeneVarID.Add(dt0.GetInt32(0));
                    dt0.Next();
                }
                // The query skips variants that already have LpID as their default. Their rows are
                // changed in memory in the loop and written only by dt.Update.
                DatabaseLibrary.ZephirDataTable dt = new DatabaseLibrary.ZephirDataTable(this.dbConn, "varianten",
                    @"SELECT v.VariantenID,v.DefaultLagerplatzID FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID WHERE b.bBestandfuehrung=1 AND eArtikelTyp=0 AND (v.DefaultLagerplatzID<>" + LpID.ToString() + " OR v.DefaultLagerplatzID IS NULL)", null, "VariantenID");
                dt.First();
                while (!dt.EOF)
                {
                    // The default is set on every returned row. The link row is added only for
                    // variants not yet linked to the place.
                    dt["DefaultLagerplatzID"] = LpID;
                    VarID = dt.GetInt32("VariantenID");
                    if (!vorhandeneVarID.Contains(VarID))
                    {
                        // A failed insert is ignored, and the loop goes on with the next variant.
                        try
                        {
                            this.dbConn.EnableExceptions();
                            this.dbConn.nonquery(string.Format(@"INSERT INTO lagervariante (VariantenID,LagerPlatzID) VALUES ({0},{1})", VarID, LpID));
                        }
                        catch  { }
                    }

                    dt.Next();
                }
                // This runs after dt.Update(), so the flag is set only when the defaults have
                // been written.
                try
                {
                    this.dbConn.EnableExceptions();
                    dt.Update();
                    this.dbConn.nonquery("UPDATE basisartikel SET bMLFuehrung=1 WHERE bBestandfuehrung=1 AND eArtikelTyp=0");
                }
                catch (System.Exception ex)
                {
                    // Errors from writing the defaults or setting the flag are shown under the
                    // general error caption, and the method ends normally.
                    ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
                }
            }
        }
        /// <summary>
        /// Save and Discard are enabled only while einrichtung has unsaved changes, and Edit only
        /// while the set-up is not in edit mode.
        /// </summary>
        protected override void UpdateButtons()
        {
            base.tsSpeichern.Enabled = einrichtung.Modified;
            base.tsVerwerfen.Enabled = einrichtung.Modified;
            base.tsBearbeiten.Enabled = !einrichtung.Editiermodus;
        }
        protected override void Verwerfen()
        {
            // Reject undoes the changes in memory. Reload then reads the stored settings again
            // after edit mode is left, and the mask shows them.
            einrichtung.Reject();
            BearbeitenVerlassen(true);
            this.einrichtung.Reload();
            MaskenLaden();
        }

        /// <summary>
        /// Closes the evaluation period chosen in the picker, after the user confirms. The set-up
        /// must be saved first, so that the period the picker shows is the one stored. Every error,
        /// including the ApplicationExceptions thrown here, is caught at the end and shown to the
        /// user.
        /// </summary>
        private void buAbschliessen_Click(object sender, System.EventArgs e)
        {
            if (einrichtung != null)
            {
                if (einrichtung.AktAuswertungsPeriode != null)
                {
                    if (einrichtung.Modified)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte speichern Sie die WaWi-Einrichtung vor dem Abschließen der Auswertungsperiode ab damit eventuelle Änderungen berücksichtigt werden können."), Sprachtools.S_Achtung);
                        return;
                    }
                    if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Auswertungsperiode wirklich abschließen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            WaWiVerbuchung verbuchung = new WaWiVerbuchung(user, ucAuswertungsPeriodePicker.Auswertungsperiode, token);
                            // When not everything is posted yet, the user may post it now. Posting
                            // is then checked again, and the close stops with an error if anything
                            // is still open.
                            if (!verbuchung.AlleVerbucht(null))
                            {
                                if (MessageBox.Show(this, Sprachtools.Translate("Die Auswertungsperiode kann nicht abgeschlossen werden da noch nicht alle Rechnungen und Aufträge abgeschlossen wurden.\nSoll dies jetzt erledigt werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    verbuchung.AlleVerbuchen(null);
                                    if (!verbuchung.AlleVerbucht(null))
                                    {
                                        throw new System.ApplicationException(Sprachtools.Translate("Beim Abgeschließen der Belege ist ein Fehler aufgetreten. Die Auswertungsperiode kann nicht abgeschlossen werden."));
                                    }
                                }
                                else
                                {
                                    throw new System.ApplicationException(Sprachtools.Translate("Die Auswertungsperiode kann erst abgeschlossen werden wenn alle Belege abgeschlossen sind."));
                                }
                            }
                            // The value returned by Abschliessen becomes the current evaluation
                            // period. The mask is then reloaded so that it shows the new state.
                            einrichtung.AktAuswertungsPeriode = verbuchung.Periode.Abschliessen();
                            MaskenLaden();
                        }
                        catch (System.Exception ex)
                        {
                            ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the BelegTyp of each ticked document type and archives those documents, or
        /// restores them, within the closing-date range. The count returned by ArchiviereBeleg is
        /// reported to the user.
        /// </summary>
        private void buArchiv_Click(object sender, System.EventArgs e)
        {
            if (einrichtung != null)
            {
                ArrayList typen = new System.Collections.ArrayList();
                int betroffene;
                foreach (BelegTypenEnum be in clbBelegTypen.CheckedItems)
                {
                    typen.Add(be.BelegTyp);
                }
                // rbArchivTrue chooses the direction: checked archives the documents, unchecked
                // takes them back out of the archive.
                betroffene = einrichtung.ArchiviereBeleg(typen, this.rbArchivTrue.Checked, this.dateAbschlussVon.ZephirValue, this.dateAbschlussBis.ZephirValue);
                if (this.rbArchivTrue.Checked)
                {
                    MessageBox.Show(this, Sprachtools.Translate("{0} Belege archiviert.", betroffene));
                }
                else
                {
                    MessageBox.Show(this, Sprachtools.Translate("{0} Belege aus dem Archiv geholt.", betroffene));
                }
            }
        }
        /// <summary>
        /// A PasswordChar of (char)0 shows the text in plain form while the button is held down.
        /// MouseUp masks it again with '*'.
        /// </summary>
        private void buBenutzerPW_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tbBenutzerPW.PasswordChar = (char)0;
        }

        private void buBenutzerPW_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tbBenutzerPW.PasswordChar = '*';
        }

        /// <summary>
        /// Lets the user pick the e-invoice export folder. The dialog starts at the current path if
        /// that folder exists, otherwise at the working directory. Errors while presetting the path
        /// are ignored.
        /// </summary>
        private void buPfadSuchen_Click(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                string CurrentDirectory = Directory.GetCurrentDirectory();
                try
                {
                    if (Directory.Exists(this.tbPfad.Text))
                    {
                        dialog.SelectedPath = this.tbPfad.Text;
                    }
                    else
                    {
                        if (Directory.Exists(CurrentDirectory))
                            dialog.SelectedPath = CurrentDirectory;
                    }
                }
                catch
                { }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The field's Protected flag is lifted only for the assignment and then set
                    // again. The trailing backslash is added after the chosen folder.
                    this.tbPfad.Protected = false;
                    this.tbPfad.Text = dialog.SelectedPath + "\\";
                    this.tbPfad.Protected = true;
                }
                if (!string.IsNullOrEmpty(this.tbPfad.Text))
                {
                    this.tbPfad.Protected = false;
                    // Doubled backslashes are collapsed, but a leading network prefix is kept. For
                    // example, "\\server\share\\" becomes "\server\share\" after Replace, and the
                    // prefix check puts the second backslash back, giving "\\server\share\".
                    this.tbPfad.Text = (this.tbPfad.Text.StartsWith(@"\\") ? @"\" : "") + this.tbPfad.Text.Replace(@"\\", @"\");
                    this.tbPfad.Protected = true;
                }
                else
                {
                    this.tbPfad.Protected = false;
                    this.tbPfad.Text = "";
                    this.tbPfad.Protected = true;
                }
            }
        }

        /// <summary>
        /// The software PIN is shown in plain form while the button is held, and MouseUp masks it
        /// again with '*'.
        /// </summary>
        private void buSoftwarePW_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tbSoftwarePin.PasswordChar = (char)0;
        }

        private void buSoftwarePW_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tbSoftwarePin.PasswordChar = '*';
        }

        /// <summary>
        /// Ticks or unticks every document type at once. The archive button is enabled only while
        /// all of them are ticked this way.
        /// </summary>
        private void cballeMarkieren_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cballeMarkieren.Checked)
            {
                for (int i = 0; i < clbBelegTypen.Items.Count; i++)
                {
                    clbBelegTypen.SetItemChecked(i, true);
                }
                buArchiv.Enabled = true;
            }
            else
            {
                for (int i = 0; i < clbBelegTypen.Items.Count; i++)
                {
                    clbBelegTypen.SetItemChecked(i, false);
                }
                buArchiv.Enabled = false;
            }
        }

        /// <summary>
        /// Like the other deadline checkboxes, the number field stays writable only in edit mode
        /// and only while its box is ticked.
        /// </summary>
        private void cbAngebotsfrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbAngebotsfrist.Protected = !editiermodus || !cbAngebotsfrist.Checked;
        }

        private void cbAngebotePreisanfragenArchivierenAb_CheckedChanged(object sender, System.EventArgs e)
        {
            tbAngebotePreisanfragenArchivierenAb.Protected = !editiermodus || !cbAngebotePreisanfragenArchivierenAb.Checked;
        }

        private void cbAngebotswiedervorlagefrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbAngebotswiedervorlagefrist.Protected = !editiermodus || !cbAngebotswiedervorlagefrist.Checked;
        }

        private void cbAuftragsbestätigungsfrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbAuftragsbestätigungsfrist.Protected = !editiermodus || !cbAuftragsbestätigungsfrist.Checked;
        }

        private void cbBelegeArchivierenAb_CheckedChanged(object sender, System.EventArgs e)
        {
            tbBelegeArchivierenAb.Protected = !editiermodus || !cbBelegeArchivierenAb.Checked;
        }

        private void cbBestellbestätigungsfrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbBestellbestätigungsfrist.Protected = !editiermodus || !cbBestellbestätigungsfrist.Checked;
        }
        /// <summary>
        /// Runs only in edit mode. Ticking chaotic storage also forces Einlagerung on, and the
        /// Einlagerung handler clears chaotic storage again when Einlagerung is unticked. While the
        /// mask is loading, no questions are asked. Otherwise the answers only set the flags, and
        /// Speichern applies them to the articles.
        /// </summary>
        private void cbChaotischeLagerführung_CheckedChanged(object sender, System.EventArgs e)
        {
            if (editiermodus)
            {
                if (cbChaotischeLagerführung.Checked)
                {
                    if (!cbEinlagerungErzeugen.Checked)
                        cbEinlagerungErzeugen.Checked = true;
                    if (!isLoading)
                    {
                        standardLagerFürAlle = false;
                        chaotischesLagerFürAlle = (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die 'Manuelle Lagerauswahl' für alle lagerführenden Warenartikel einkaufsseitig standardmäßig einschalten?"), Sprachtools.Translate("Warenartikel-Lager-Voreinstellung"), MessageBoxButtons.YesNo) == DialogResult.Yes);
                        // The switch-on question comes only when the value from
                        // GetProzentualeLagerplatzführung is below 1.0. For example, 0.6 asks the
                        // question and 1.0 does not. A yes sets the switch to 1.
                        if (chaotischesLagerFürAlle && GetProzentualeLagerplatzführung() < 1.0f)
                            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Lagerplatzführung für ALLE lagerführenden Warenartikel auch einschalten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                alleLagerPlätzeSchalten = 1;
                            }
                    }
                }
                else
                {
                    if (!isLoading)
                    {
                        chaotischesLagerFürAlle = false;
                        string standardlagerName = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Standardlager.FullName;
                        standardLagerFürAlle = (MessageBox.Show(this, Sprachtools.Translate("Möchten sie das Lager '{0}' (siehe Lagereinrichtung) für ALLE lagerführenden Warenartikel standardmäßig einschalten?", standardlagerName), Sprachtools.Translate("Warenartikel-Lager-Voreinstellung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                        // The switch-off question comes only at 0.8 or more, and No is its default
                        // button. For example, 0.85 asks the question and 0.5 does not. A yes sets
                        // the switch to -1.
                        if (standardLagerFürAlle && GetProzentualeLagerplatzführung() >= 0.8f)
                            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Lagerplatzführung für ALLE lagerführenden Warenartikel auch ausschalten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                alleLagerPlätzeSchalten = -1;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Unticking Einlagerung in edit mode clears chaotic storage. That change raises the
        /// chaotic-storage handler, which may ask about the standard store.
        /// </summary>
        private void cbEinlagerungErzeugen_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (editiermodus && !cbEinlagerungErzeugen.Checked)
            {
                cbChaotischeLagerführung.Checked = false;
            }
        }
        
        private void cbEinlagerungsfrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbEinlagerungsfrist.Protected = !editiermodus || !cbEinlagerungsfrist.Checked;
        }

        private void cbEKLieferfrist_CheckedChanged(object sender, System.EventArgs e)
        {
            tbEKLieferfrist.Protected = !editiermodus || !cbEKLieferfrist.Checked;
        }

        /// <summary>
        /// The purchase buffer box protects both buffer fields and copies its state to
        /// cbLieferzeitpuffer. That checkbox is the one Speichern reads for Lieferpufferzeit.
        /// </summary>
        private void cbEKLieferpufferzeit_CheckedChanged(object sender, System.EventArgs e)
        {
            tbEKLieferzeitpuffer.Protected = !editiermodus || !cbEKLieferzeitpuffer.Checked;
            tbLieferzeitpuffer.Protected = !editiermodus || !cbEKLieferzeitpuffer.Checked;
            cbLieferzeitpuffer.Checked = cbEKLieferzeitpuffer.Checked;
        }
    }
}
