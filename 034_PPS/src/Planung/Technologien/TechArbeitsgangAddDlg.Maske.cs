/*
 * Code-behind for the dialog that edits one work-step position of a technology: it fills the form
 * from a TechnologiePosition, lists the other positions that can become its predecessor
 * conditions, and keeps material and assembly assignments ordered and queued for deletion.
 * MaskenLaden sets techPos and the edit flags that PositionenShow, the condition handlers and the
 * price-request methods then read. Condition changes go to techPos.BedingungCollection through its
 * Virtual methods and are mirrored in lvBedingungen and lvPosition. Price requests are created or
 * linked through FremdleistungController and FremdleistungPreisanfrage. SetReadOnly locks every
 * input and sets readOnly, which buLangtext_Click passes on to the long-text dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Planung.Arbeitsgänge;
using AGBetriebsmittelDialog = PPS.Planung.Arbeitsgänge.AGMaterialDialog;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen.Werkzeug;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using CallaTia;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Technologien
{
    public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
    {
        // wenn Position gelöscht wird, aber nicht gespeichert, werden die EL des AG irrtümlich auch gelöscht in der DB
        // die gelöschten werden hier hinzugefügt und im Rückgängigfall wider entfernt
        private void LöschVorbereitungRückgängig(MatZuordnungBase MP)
        {
            // ist eine MatPosition, eine richtige
            if (MP is MaterialPosition)
            {
                // A material position is queued under two keys, its VariantenID in
                // zuLöschendeMatPositionen and its MatZuOrdnungID in zuLöschendeTPMZ, so undoing
                // the deletion removes it from both. A key that is not present is skipped, so
                // calling this twice for the same position does no harm.
                MaterialPosition Pos = MP as MaterialPosition;
                if (zuLöschendeMatPositionen.ContainsKey(Pos.VariantenID))
                    zuLöschendeMatPositionen.Remove(Pos.VariantenID);
                if (zuLöschendeTPMZ.ContainsKey(Pos.MatZuOrdnungID))
                    zuLöschendeTPMZ.Remove(Pos.MatZuOrdnungID);
            }
            else
            { // es ist eine BGruppenPosition, die im TechnPosMatZuordnung einfach raus muss
                // Any MatZuordnungBase that is not a MaterialPosition ends up in this branch. Its
                // StammtechnologieID keys the queued technology deletions and its MatZuOrdnungID
                // keys the shared zuLöschendeTPMZ queue.
                BaugruppenPosition Pos = MP as BaugruppenPosition;
                // die Techn. ID des Arbeitsgangs und alle Unter-Techn. dazu
                if (zuLöschendeTechPositionen.ContainsKey(Pos.StammtechnologieID))
                    zuLöschendeTechPositionen.Remove(Pos.StammtechnologieID);
                // die TechnPosMatZuordnungsID wird auch gelöscht
                if (zuLöschendeTPMZ.ContainsKey(Pos.MatZuOrdnungID))
                    zuLöschendeTPMZ.Remove(Pos.MatZuOrdnungID);
            }
        }

        /// <summary>
        /// Swaps the rows at IDx1 and IDx2 and their PosNum values, then selects only the row at
        /// IDxDst. The recursive call puts the indices in order, so the remove and insert steps
        /// below can assume IDx1 &lt; IDx2.
        /// </summary>
        private void lvMaterialZuordnung_Verschieben(int IDx1, int IDx2, int IDxDst)
        {
            if (IDx1 > IDx2)
            { lvMaterialZuordnung_Verschieben(IDx2, IDx1, IDxDst); return; }
            try
            {
                // Trace for rows A,B,C,D with IDx1=1 and IDx2=3: removing B gives A,C,D; inserting
                // B at 3 gives A,C,D,B; the row now at IDx2-1 is D; removing it gives A,C,B;
                // inserting it at 1 gives A,D,C,B. B and D have changed places.
                ListViewItem C1 = lvMaterialZuordnung.Items[IDx1];
                lvMaterialZuordnung.Items.RemoveAt(IDx1);
                lvMaterialZuordnung.Items.Insert(IDx2, C1);
                ListViewItem C2 = lvMaterialZuordnung.Items[IDx2 - 1];
                lvMaterialZuordnung.Items.RemoveAt(IDx2 - 1);
                lvMaterialZuordnung.Items.Insert(IDx1, C2);
                // Only the PosNum values are exchanged, so the numbers stay in the same order down
                // the list while the positions they belong to change places. Every Tag must be a
                // MaterialPosition; otherwise the cast throws and the empty catch ends the method
                // after the rows have already moved.
                int PosNumTemp = ((MaterialPosition)C1.Tag).PosNum;
                ((MaterialPosition)C1.Tag).PosNum = ((MaterialPosition)C2.Tag).PosNum;
                ((MaterialPosition)C2.Tag).PosNum = PosNumTemp;
                // Every row is deselected except the one at IDxDst, so one selection remains for
                // the next move.
                for (int i = 0; i < lvMaterialZuordnung.Items.Count; i++)
                    lvMaterialZuordnung.Items[i].Selected = (IDxDst == i);
                lvMaterialZuordnung.EnsureVisible(IDxDst);
            }
            catch { }
        }
        /// <summary>
        /// Does the same swap as lvMaterialZuordnung_Verschieben, but on the technology tree list,
        /// whose Tags are BaugruppenPosition.
        /// </summary>
        private void lvTechnologieZuordnung_Verschieben(int IDx1, int IDx2, int IDxDst)
        {
            if (IDx1 > IDx2)
            { lvTechnologieZuordnung_Verschieben(IDx2, IDx1, IDxDst); return; }
            // The -1 check runs after the indices are ordered, so a missing selection in any
            // argument makes the call do nothing.
            if (IDx1 == -1 || IDx2 == -1 || IDxDst == -1) return;
            try
            {
                TreeListViewItem C1 = lvTechnologieZuordnung.Items[IDx1];
                lvTechnologieZuordnung.Items.RemoveAt(IDx1);
                lvTechnologieZuordnung.Items.Insert(IDx2, C1);
                TreeListViewItem C2 = lvTechnologieZuordnung.Items[IDx2 - 1];
                lvTechnologieZuordnung.Items.RemoveAt(IDx2 - 1);
                lvTechnologieZuordnung.Items.Insert(IDx1, C2);
                int PosNumTemp = ((BaugruppenPosition)C1.Tag).PosNum;
                ((BaugruppenPosition)C1.Tag).PosNum = ((BaugruppenPosition)C2.Tag).PosNum;
                ((BaugruppenPosition)C2.Tag).PosNum = PosNumTemp;
                for (int i = 0; i < lvTechnologieZuordnung.Items.Count; i++)
                    lvTechnologieZuordnung.Items[i].Selected = (IDxDst == i);
                lvTechnologieZuordnung.EnsureVisible(IDxDst);
            }
            catch { }
        }

        private void MaskenLaden(TechnologiePosition Pos)
        {
            // isLoading stays true until the end of the method, so handlers that check it can tell
            // that these control values are being set in code and not entered by the user.
            isLoading = true;
            techPos = Pos;
            // Stammdaten anzeigen
            ucTechnologiePosition.PositionsTyp = FAPositionsTyp.Arbeitsgang;
            ucTechnologiePosition.TechnologiePosition = Pos.Arbeitsgang;
            // The validation handler is called directly with a null sender so that the checks tied
            // to the chosen Arbeitsgang also run on load.
            ucTechnologiePosition_Validating(null, new CancelEventArgs(true));
            tbPosition.Text = Pos.PositionsNummer.ToString();
            tbMengeFix.Value = Pos.MengeFix;
            tbMengeVar.Value = Pos.MengeVar;
            cobFertigungskonzept.SelectedIndex = (int)Pos.Arbeitsgang.Fertigungskonzept;
            cobVerwendungsart.SelectedItem = Pos.Arbeitsgang.Verwendungsart;
            ucBearbeitungsmenge.WertEinheit = Pos.BearbeitungsMenge;
            ucBenötigteMenge.WertEinheit = Pos.BenötigteMenge;
            tbFixeKosten.Value = Pos.Arbeitsgang.FixeKosten;
            ucWerkbereich.Organisationseinheit = Pos.Arbeitsgang.Werkbereich;
            tbReferenzdaten.Text = Pos.Arbeitsgang.Referenzdaten;
            ucDurchlaufZyklus.Init(Pos.Arbeitsgang.Eigenleistung.Zeitobjekt);
            ucAusschuss.Init(Pos.Arbeitsgang.Eigenleistung.AusschussObjekt);
            ucRessourcen.Init(Pos.Arbeitsgang);
            // When the Arbeitsgang has no average duration, the control gets an empty WertEinheit
            // in the unit loaded by ID 14.
            ucDurchschnittDauer.WertEinheit = Pos.Arbeitsgang.DurchschnittDauer != null ? Pos.Arbeitsgang.DurchschnittDauer : new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
            // Outsourcing data is taken from the FLTechPos already held in memory. If reading it
            // throws, FLTechPos is set to null so that the block below reloads it from the
            // database.
            if (techPos.FLTechPos != null)
            {
                try
                {
                    ucArtikel.Text = techPos.FLTechPos.ArtikelNummer;
                    tbArtikelBezeichnung.Text = techPos.FLTechPos.ArtikelBezeichnung;
                    tbArtikelBezeichnung2.Text = techPos.FLTechPos.ArtikelBezeichnung2;
                    tbZeichnungsnummer.Text = techPos.FLTechPos.ArtikelZeichnungsnummer;
                    try
                    {
                        // The article from the picker is used if it has one; otherwise it is
                        // loaded by its number. A failure here clears only the version fields and
                        // does not drop the outsourcing data.
                        Artikel artikel = (ucArtikel.Artikel == null) ? Artikel.Load(techPos.FLTechPos.ArtikelNummer) : ucArtikel.Artikel;
                        tbVersion.Text = artikel.BasisArtikel.Version;
                        dateDatum.ZephirValue = artikel.BasisArtikel.VersionVon;
                    }
                    catch { }
                    rtbArtikelBemerkung.Rtf = Converter.ConvertToRtfIfNot(techPos.FLTechPos.ArtikelBemerkung);
                    ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = this.techPos.FLTechPos.TechPosID;
                    ucFremdleistungArtikelAnbieterliste.SetChangedByUser(false);
                    cbTechRabatte.Checked = techPos.FLTechPos.TechnologieRabatte;
                }
                catch
                { techPos.FLTechPos = null; }
            }
            // This runs when there was no FLTechPos or when the block above threw. The database
            // copy fills the fields but is not stored back into techPos, and unlike the block
            // above it leaves the supplier-list change flag and cbTechRabatte unchanged.
            if (techPos.FLTechPos == null)
            {
                FremdleistungTechPos tempFlTechPos = techPos.GetFLTechPosAusDB();
                if (tempFlTechPos != null)
                {
                    ucArtikel.Text = tempFlTechPos.ArtikelNummer;
                    tbArtikelBezeichnung.Text = tempFlTechPos.ArtikelBezeichnung;
                    tbArtikelBezeichnung2.Text = tempFlTechPos.ArtikelBezeichnung2;
                    tbZeichnungsnummer.Text = tempFlTechPos.ArtikelZeichnungsnummer;
                    try
                    {
                        Artikel artikel = (ucArtikel.Artikel == null) ? Artikel.Load(tempFlTechPos.ArtikelNummer) : ucArtikel.Artikel;
                        tbVersion.Text = artikel.BasisArtikel.Version;
                        dateDatum.ZephirValue = artikel.BasisArtikel.VersionVon;
                    }
                    catch { }
                    rtbArtikelBemerkung.Rtf = Converter.ConvertToRtfIfNot(tempFlTechPos.ArtikelBemerkung);
                    this.ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = tempFlTechPos.TechPosID;
                }
            }
            cbIsoptional.Checked = Pos.IsOptional;
            cbEigen.Checked = Pos.CanEigenleistung;
            cbFremd.Checked = Pos.CanFremdleistung;
            cbKalkSperre.Checked = Pos.Kalkulationssperre;
            zeitenLaden = true;
            rtbBemerkung.Rtf = Converter.ConvertToRtfIfNot(Pos.BeschreibungRTF);
            // isPositionEdit must be set before PositionenShow, which uses it to list only the
            // positions that come before this one.
            isPositionEdit = true;
            // In a production order, the optional checkbox is hidden unless extended feature 11 is
            // licensed.
            if (isFertigungsauftrag && !Lizenzen.CheckExtendedFeature(11))
            {
                cbIsoptional.Enabled = false;
                cbIsoptional.Visible = false;
            }
            // Either the usage-type combo or the manufacturing-concept label and combo are shown,
            // never both: the combo when Verwendungsart is not Ohne, the concept controls when it
            // is Ohne.
            cobVerwendungsart.Visible = Pos.Arbeitsgang.Verwendungsart != Verwendungsart.Ohne;
            laFertigungskonzept.Visible = cobFertigungskonzept.Visible = Pos.Arbeitsgang.Verwendungsart == Verwendungsart.Ohne;
            PositionenShow();
            InitBeistellungen();
            isLoading = false;
        }

        /// <summary>
        /// Builds a row in lvBedingungen for the new condition and removes the selected row from
        /// lvPosition, so a position is moved from the candidates list to the conditions list.
        /// lvPosition must have a selection; buAdd_Click checks this before calling.
        /// </summary>
        private void NeuBedingungToListView(BedingungPosition BP)
        {
            ListViewItem LVI = new ListViewItem(new string[lvBedingungen.Columns.Count]);
            LVI.SubItems[chPosNrB.Index].Text = BP.PosNummer.ToString();
            LVI.SubItems[chBezeichnungB.Index].Text = BP.Bezeichnung;
            LVI.SubItems[chBedingungB.Index].Text = BP.BedTyp.Bezeichnung;
            // For a percentage condition the text is the percent value followed by the type label,
            // with no space between them.
            if (BP.BedTyp == BedingungsTyp.ProzentFertig)
                LVI.SubItems[chBedingungB.Index].Text = BP.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
            if (BP.BedTyp == BedingungsTyp.ProzentFertig)
            {
                // The transfer and maximum transport columns are filled from the current controls,
                // not from BP, and only for percentage conditions.
                if (ucÜbergabemenge.WertEinheit != null)
                    LVI.SubItems[chÜbergabemenge.Index].Text = ucÜbergabemenge.WertEinheit.ToString();
                if (ucMaxTransport.WertEinheit != null)
                    LVI.SubItems[chMaxTransport.Index].Text = ucMaxTransport.WertEinheit.ToString();
            }
            LVI.Tag = BP;
            lvPosition.SelectedItems[0].Remove();
            lvBedingungen.Items.Add(LVI).Selected = true;
        }

        private void PositionenShow()
        {
            // With no current technology, the list is left as it was and not cleared.
            if (aktTechnologie == null) return;
            lvPosition.Items.Clear();
            try
            {
                foreach (TechnologiePosition Pos in aktTechnologie.Positioncollection)
                {
                    ListViewItem LVI = new ListViewItem(new string[lvPosition.Columns.Count]);
                    // When editing, only positions with a smaller PositionsNummer are offered. For
                    // example, when editing position 30 among 10, 20, 30 and 40, only 10 and 20
                    // are candidates. When adding a new position, every position is a candidate.
                    if ((isPositionEdit && (Pos.PositionsNummer < techPos.PositionsNummer)
                        && (techPos.PosID != Pos.PosID))
                        || (!isPositionEdit))
                    {
                        // Leaves out the position itself, positions with PosID 0 and positions
                        // already in a condition, so the same predecessor cannot be linked twice.
                        if ((techPos.PosID != Pos.PosID) && (Pos.PosID != 0) && (!IsPositionInBedingung(Pos)))
                        {
                            LVI.SubItems[chPosNr.Index].Text = Pos.PositionsNummer.ToString();
                            LVI.SubItems[chBezeichnung.Index].Text = Pos.Arbeitsgang.Bezeichnung;
                            LVI.Tag = Pos;
                            lvPosition.Items.Add(LVI);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error while listing is shown with details and leaves the rows added up to
                // that point.
                MessageBox.Show(this, BugReporter.GetExceptionInfo(e), "Fehler gefunden", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Erstellt eine Preisanfrage
        /// </summary>
        private void PreisanfrageErstellen()
        {
            try
            {
                // The request text has one line each for drawing number, technology and work step,
                // joined by \n.
                string anfragetext = "Preisanfrage laut Zeichnungsnummer: " + this.techPos.Technologie.BasisArtikel.Zeichnungsnummer;
                anfragetext += "\nTechnologie: " + this.techPos.Technologie.Nummer + " " + this.techPos.Technologie.Bezeichnung;
                anfragetext += "\nArbeitsgang: " + this.techPos.Arbeitsgang.Nummer + " " + this.techPos.Arbeitsgang.Bezeichnung;
                // The supplied articles are sent only when cbLBSinPreisanfrage is checked;
                // otherwise null is passed.
                FremdleistungController.PreisAnfrageAuslösen(this.techPos, ucArtikel.Text, tbArtikelBezeichnung.Text, tbArtikelBezeichnung2.Text, anfragetext, rtbArtikelBemerkung.Rtf, cbLBSinPreisanfrage.Checked ? lvBeistellungen.Beistellungen : null, isFertigungsauftrag, cbTechRabatte.Checked, this);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message, Sprachtools.S_Achtung);
            }
            // The requests tab is rebuilt only if it is the current tab, even after a failed
            // request.
            if (tabFL.SelectedTab == tabAnfragen)
            {
                lvPreisanfragen.Items.Clear();
                FillPreisanfragenTab();
            }
        }

        private void PreisAnfrageZuordnen()
        {
            bool commit = false;
            // The variant ID is 0 when no article is picked, and nothing is done unless the ID is
            // positive.
            int ArtikelVariantenID = (ucArtikel.Artikel != null) ? ucArtikel.Artikel.VariantenID : 0;
            if (ArtikelVariantenID <= 0) return;
            try
            {
                using (PreisanfrageDialog PD = new PreisanfrageDialog(ArtikelVariantenID, techPos.FLTechPos.ArtikelNummer + "-" + techPos.FLTechPos.ArtikelBezeichnung))
                {
                    // The transaction starts only after a request has been chosen, and the Tag of
                    // the chosen item is cast to int as the request ID.
                    if (PD.ShowDialog(this) == DialogResult.OK && PD.AusgewähltePreisanfrage != null)
                    {
                        User.Current.Datenbankverbindung.BeginTransaction();
                        FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage((int)PD.AusgewähltePreisanfrage.Tag, techPos.ID);
                        commit = true;
                    }
                }
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                commit = false;
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // The commit is done in finally so that it runs only on success; the catch has
                // already cleared commit and rolled back. The list is then reloaded to show the
                // new link.
                if (commit)
                {
                    User.Current.Datenbankverbindung.Commit();
                    MessageBox.Show(this, Sprachtools.Translate("Die Preisanfrage wurde erfolgreich zugeordnet."), Sprachtools.Translate("Preisanfrage"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    lvPreisanfragen.Empty();
                    FillPreisanfragenTab();
                }
            }
        }

        public void SetReadOnly()
        {
            ucTechnologiePosition.Enabled = false;
            tbMengeVar.Protected = true;
            tbMengeFix.Protected = true;
            ucBenötigteMenge.Protected = true;
            ucBearbeitungsmenge.Protected = true;
            ucBenötigteMenge.Protected = true;
            ucBearbeitungsmenge.Protected = true;
            cbEigen.Protected = true;
            cbFremd.Protected = true;
            cbKalkSperre.Protected = true;
            cbIsoptional.Protected = true;
            tbFixeKosten.Protected = true;
            rtbBemerkung.Protected = true;
            ucDurchlaufZyklus.EditMode = false;
            ucAusschuss.Protected = true;
            ucRessourcen.SetReadOnly();
            lvMaterialZuordnung.Protected = true;
            lvTechnologieZuordnung.Protected = true;
            ucArtikel.Protected = true;
            tbArtikelBezeichnung.Protected = true;
            tbArtikelBezeichnung2.Protected = true;
            rtbArtikelBemerkung.Protected = true;
            buPreisanfrage.Enabled = false;
            cbBerücksichtigen.Protected = true;
            lvBeistellungen.Protected = true;
            lvHalbzeug.Protected = true;
            ucFremdleistungArtikelAnbieterliste.Protected = true;
            lvPreisanfragen.Protected = true;
            rbGleich.Protected = true;
            rbProz.Protected = true;
            ucÜbergabemenge.Protected = true;
            ucMaxTransport.Protected = true;
            lvPosition.Protected = true;
            buAdd.Enabled = false;
            buRemove.Enabled = false;
            lvBedingungen.Protected = true;
            // readOnly makes buLangtext_Click open the long-text dialog read-only too. Disabling
            // buOK means the dialog can only be closed without an OK result.
            readOnly = true;
            buOK.Enabled = false;
        }

        private void ShowTabPages(bool BShow)
        {
            // The number of tabs is used as the state: more than one means the three detail tabs
            // are shown, and exactly one means only the first tab is left. This makes repeated
            // calls with the same argument do nothing.
            if (!BShow & tabControl1.TabPages.Count > 1)
            {
                tabControl1.TabPages.Remove(tabEigenleistung);
                tabControl1.TabPages.Remove(tabFremdleistung);
                tabControl1.TabPages.Remove(tabBedingung);
            }
            else if (BShow && tabControl1.TabPages.Count == 1)
            {
                tabControl1.TabPages.Add(tabEigenleistung);
                tabControl1.TabPages.Add(tabFremdleistung);
                tabControl1.TabPages.Add(tabBedingung);
                // Tabs added again are translated once more, because they are put back onto the
                // control.
                Sprachtools.ControlÜbersetzen(this);
            }
        }

        private void UpdateBaugruppenTreeView()
        {
            // The tree is emptied before the refresh. With an empty BaugruppenCollection it stays
            // empty, and the pending deletions are passed in for the refresh to use.
            lvTechnologieZuordnung.Empty();
            lvTechnologieZuordnung.NeuItemActivated = true;
            if (techPos.BaugruppenCollection.Count > 0)
                lvTechnologieZuordnung.Refresh(techPos.BaugruppenCollection, zuLöschendeTechPositionen);
        }

        private void UpdateBedingungDaten(BedingungPosition BP)
        {
            if (BP != null)
            {
                // isPositionEdit is set to true here as well, so a later PositionenShow filters as
                // in edit mode.
                isPositionEdit = true;
                if (rbGleich.Checked)
                {
                    // A simultaneous condition carries no percent and zero quantities, in the
                    // current unit of the work step's Bearbeitungsmenge.
                    BP.BedTyp = BedingungsTyp.Gleichzeitig;
                    BP.BedWertProzent = 0.0m;
                    BP.Übergabemenge = new WertEinheit(0.0m, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                    BP.MaxTransport = new WertEinheit(0.0m, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                }
                if (rbProz.Checked)
                {
                    BP.BedTyp = BedingungsTyp.ProzentFertig;
                    // decimal.Parse uses the current culture and throws on empty or invalid text;
                    // nothing here catches that.
                    BP.BedWertProzent = decimal.Parse(tbProz.Text);
                    BP.Übergabemenge = ucÜbergabemenge.WertEinheit;
                    BP.MaxTransport = ucMaxTransport.WertEinheit;
                }
                // UpdateVirtual changes the collection in memory; the list row is then refreshed
                // from the same object.
                techPos.BedingungCollection.UpdateVirtual(BP);
                BedingungUpdateInListView(BP);
            }
        }

        /// <summary>
        /// Initialisiert den Arbeitsgangwert
        /// </summary>
        public void WertBeistellungenInitialize()
        {
            // With no supplied-article list the stored Beistellwert is kept. An empty list sets it
            // to 0.
            if (lvBeistellungen.Beistellungen == null) return;
            decimal result = new decimal();
            foreach (BeistellartikelObjekt objekt in lvBeistellungen.Beistellungen)
            {
                if (objekt.Artikel != null)
                {
                    // ZuschlagEinheit 0 adds the surcharge to the unit price; 1 treats it as a
                    // percentage. With EP 10, Zuschlag 2 and Menge 3, case 0 gives (10+2)*3 = 36
                    // and case 1 gives 10*1.02*3 = 30.6. Other values and entries without an
                    // article add nothing.
                    switch (objekt.ZuschlagEinheit)
                    {
                        case 0:
                            result += (objekt.Artikel.EP + objekt.Zuschlag) * objekt.Menge;
                            break;
                        case 1:
                            result += (objekt.Artikel.EP * (1 + (objekt.Zuschlag / 100))) * objekt.Menge;
                            break;
                    }
                }
            }
            // The sum replaces the previous Beistellwert rather than adding to it.
            techPos.Arbeitsgang.Beistellwert = result;
        }

        private void agbs_AddEigenleistungHandler(object sender, EventArgs e)
        {
            // Only a sender of the material dialog type is converted. Its EigenMaterial becomes
            // material positions, with false passed as the second argument.
            AGBetriebsmittelDialog abs = sender as AGBetriebsmittelDialog;
            if (abs != null)
                EigenleistungMaterialZuMaterialpositionUmwandeln(abs.EigenMaterial, false);
        }

        private void buAdd_Click(object sender, EventArgs e)
        {
            if (lvPosition.SelectedItems.Count == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Position zum Verknüpfen aus!"));
                return;
            }
            // One of the two link types must be chosen, and EingabeFehlerBedingungAbfangen must
            // accept the input, before a condition is created.
            if (rbGleich.Checked || rbProz.Checked)
            {
                if (!EingabeFehlerBedingungAbfangen())
                    return;
                BedingungPosition neuePos = new BedingungPosition();
                // Number, ID and name are copied from the selected candidate, so the condition row
                // can be shown without looking the position up again.
                neuePos.PositionID = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PosID;
                neuePos.PosNummer = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PositionsNummer;
                neuePos.Bezeichnung = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).Arbeitsgang.Bezeichnung;
                // The new condition always starts as simultaneous, with zero percent and zero
                // quantities, whichever radio button is checked.
                neuePos.BedTyp = BedingungsTyp.Gleichzeitig;
                neuePos.BedWertProzent = 0;
                neuePos.Übergabemenge = new WertEinheit(0.0m, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                neuePos.MaxTransport = new WertEinheit(0.0m, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                // AddVirtual only adds the condition in memory. NeuBedingungToListView then moves
                // the candidate from lvPosition to lvBedingungen.
                techPos.BedingungCollection.AddVirtual(neuePos);
                NeuBedingungToListView(neuePos);
                return;
            }
            ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Verknüpfungsart aus!"));
        }

        private void buLangtext_Click(object sender, EventArgs e)
        {
            if (techPos != null)
            {
                using (TechPosTextAddDlg tptAdd = new TechPosTextAddDlg(techPos))
                {
                    // readOnly set by SetReadOnly is passed on, so the long text cannot be edited
                    // there either.
                    if (readOnly) tptAdd.SetReadOnly();
                    tptAdd.ShowDialog(this);
                }
            }
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller of ShowDialog read OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buPreisanfrage_Click(object sender, EventArgs e)
        {
            this.PreisanfrageErstellen();
        }

        private void buRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected nothing happens. The condition is removed from the
                // collection first and then from the list view, and any exception from either step
                // is ignored.
                if (lvBedingungen.SelectedItems.Count > 0)
                {
                    BedingungPosition BP = (BedingungPosition)lvBedingungen.SelectedItems[0].Tag;
                    techPos.BedingungCollection.RemoveVirtual(BP);
                    BedingungAusListView(BP);
                }
            }
            catch (Exception) { }
        }
    }
}
