using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Betriebskalender.SchichtModell;

using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Unternehmensstruktur;
using WindowsControlLibrary;
using CallaTia;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Leiharbeiter
{
    public partial class LeiharbeiterFormular
    {
        #region Funktionen / Methoden

        protected override void Bearbeiten()
        {
            // Either the form-level rights (extended mode, a loaded worker and edit permission) or
            // the role-level edit right is enough to continue.
            if ((!Extended || leiharbeiter == null || !PermSet.Edit) &&
                !User.Current.RolePermission(aktRolle, RoleAccess.Edit))
                return;
            try
            {
                if (editiermodus && AusleiheGroupBox.Activated && (lvAusleihe.SelectedItems.Count != 0))
                {
                    this.AusleiheBearbeiten();
                }

                if (editiermodus && QualiGroupBox.Activated && (lvQualifikation.SelectedItems.Count != 0))
                {
                    this.QualifikationBearbeiten();
                }

                // Only the shift-model branch returns early; after editing a loan or a
                // qualification, the method goes on to put the worker record itself into edit
                // mode.
                if (editiermodus && PlanungGroupBox.Activated && (lvSchichtModell.SelectedItems.Count != 0))
                {
                    this.SchichtmodellBearbeiten();
                    return;
                }

                // A record already in edit mode is left alone, so a repeated call does not reload
                // the mask or move the focus again.
                if (leiharbeiter != null && !leiharbeiter.Editiermodus)
                {
                    // QueryEditmode returning true means the data was refreshed, so the mask is
                    // reloaded before the fields are unlocked.
                    if (leiharbeiter.QueryEditmode())
                        MaskenLaden();
                    Editiermodus(true);
                    docControl1.Protected = false;

                    // Once the PPS box is checked, it stays locked even in edit mode.
                    if (cbPPS.Checked)
                        cbPPS.Protected = true;

                    if (!leiharbeiter.NochAktiv)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte beachten Sie, dass der Leiharbeiter bereits entlassen wurde."),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tcFormular.SelectedTab = tabPageVertrauliches;
                        dateAustritt.Focus();
                    }
                    else
                    {
                        tbNachname.Focus();
                    }

                    // For this ID, the whole form is locked first and then only the listed
                    // controls are unlocked again, so any control not named here stays read-only.
                    if (leiharbeiter.LeihArbID == 1)
                    {
                        SetEditable(this, false);

                        cobFunktion.Protected = false;
                        cobPersonenGruppe.Protected = false;
                        ucKategorienListe.Protected = false;
                        ucSM.Protected = false;
                        cobSchichtArt.Protected = false;
                        lvSchichtModell.Protected = false;
                        cobAnrede.Protected = false;
                        cobTitel.Protected = false;
                        tbKostensatz.Protected = false;
                        tbÜberstunden.Protected = false;
                        ucLieferantenPicker.Protected = false;
                        docControl1.HalfProtected = true;
                    }

                    // The cost-basis selector is unlocked for every record, including the one
                    // restricted above.
                    cobKostenPro.Protected = false;

                    UpdateButtons();
                }
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e, Sprachtools.Translate("Bearbeiten"));
            }
        }

        protected override void Löschen()
        {
            if (!buLöschen.Enabled || !PermSet.Delete)
                return;

            // Qualification and shift-model deletes take priority over deleting the worker and
            // return at once, so one click never deletes both.
            if (QualiGroupBox.Activated && (lvQualifikation.SelectedItems.Count != 0))
            {
                this.QualifikationLöschen();
                return;
            }

            if (PlanungGroupBox.Activated && (lvSchichtModell.SelectedItems.Count != 0))
            {
                this.SchichtmodellLöschen();
                return;
            }

            // An active worker is passed to LeiharbeiterLöschen; the checks and hard delete below
            // run only for workers no longer active, or while the shift list has focus.
            if (leiharbeiter.NochAktiv && !lvSchichtModell.Focused)
            {
                LeiharbeiterLöschen();
                return;
            }

            try
            {
                string itemchecklist = "Wollen Sie den Leiharbeiter \"" + leiharbeiter.VollName + "\" wirklich unwiderruflich löschen?";

                int intAusleiheAnzahl = leiharbeiter.GetAnzahlAusleihen();
                // Open loans block the delete entirely, whereas appointments and contacts only add
                // a warning to the confirmation text.
                if (intAusleiheAnzahl > 0)
                {
                    throw new ApplicationException(Sprachtools.Translate("Dieser Leiharbeiter kann nicht gelöscht werden es sind noch Ausleihen offen.\nBitte buchen Sie diese ggfs. aus."));
                }
                else
                {
                    int termine = leiharbeiter.GetAnzahlTermine();
                    int kontakte = leiharbeiter.GetAnzahlKontakte();

                    if (termine > 0)
                    {
                        itemchecklist += "\nEs sind " + termine + " Termin(e) vorhanden!";
                    }
                    if (kontakte > 0)
                    {
                        itemchecklist += "\nEs sind " + kontakte + " Kontakte(e) vorhanden!";
                    }
                    // Button2 makes "No" the default, so pressing Enter does not delete the
                    // record.
                    if (MessageBox.Show(itemchecklist, Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The record goes into edit mode and the edit session is closed before the
                        // row is removed, so no pending edit state is left behind for a record
                        // that no longer exists.
                        leiharbeiter.QueryEditmode();
                        BearbeitenVerlassen(true);


                        // The ID is copied first because leiharbeiter is set to null below, while
                        // the list entry and the document column still need it.
                        int actLeiharbID = leiharbeiter.ID;
                        docControl1.Activate(actLeiharbID, "");
                        docControl1.KillColumn(actLeiharbID);

                        // Documents are detached before the database row is deleted, and the
                        // search list is updated only after the delete succeeds; if DeleteFromDB
                        // throws, the list entry stays.
                        leiharbeiter.DeleteFromDB();

                        leiharbeiter = null;
                        ucSuchPanel.LeiharbeiterListView.DeleteItem(actLeiharbID);
                    }
                }
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e, Sprachtools.Translate("Löschen"));
            }
        }

#if false // Verwerfen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        protected override void Verwerfen()
        {
            if (!buVerwerfen.Enabled)
                return;

            // Rejecting a record that was never saved marks it as deleted, so its placeholder row
            // is removed from the search list as well.
            leiharbeiter.Reject();
            if (leiharbeiter.Deleted)
            {
                ucSuchPanel.LeiharbeiterListView.DeleteItem(leiharbeiter.LeihArbID);
            }
            UpdateButtons();
            // The mask is reloaded after the buttons are updated so the fields show the rejected,
            // restored values.
            MaskenLaden();
        }
#endif

        protected override void Drucken()
        {
            MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
        }

        protected override void Schnelldrucken()
        {
        }

#if false // UpdateButtons: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        protected override void UpdateButtons()
        {
            // Save and discard are offered only for a new or modified record.
            bool focusok = (leiharbeiter != null && (leiharbeiter.Modified || leiharbeiter.IsNew));
            buVerwerfen.Enabled = focusok;
            buSpeichern.Enabled = focusok;
            buNeu.Enabled = true;
            buBearbeiten.Enabled = (leiharbeiter != null && !editiermodus);
            // A LeihArbID of -1 marks a record that cannot be deleted, so the delete button stays
            // off.
            buLöschen.Enabled = (leiharbeiter != null && !(leiharbeiter.LeihArbID == -1));
            if (leiharbeiter != null)
            {
                // The view that lists only departed workers never offers "New", whatever group box
                // is active.
                if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
                {
                    buNeu.Enabled = false;
                }
                else
                    if (editiermodus && QualiGroupBox.Activated)
                    {
                        buNeu.Enabled = true;
                        // In the sub-lists, delete and edit turn on only when the selected row
                        // carries a Tag; rows without one stay read-only.
                        buLöschen.Enabled = false;
                        if (lvQualifikation.SelectedItems.Count > 0)
                        {
                            buLöschen.Enabled = (lvQualifikation.SelectedItems[0].Tag != null);
                            buBearbeiten.Enabled = (lvQualifikation.SelectedItems[0].Tag != null);
                        }
                    }
                    else
                        if (editiermodus && AusleiheGroupBox.Activated)
                        {
                            buNeu.Enabled = true;
                            buLöschen.Enabled = false;
                            if (lvAusleihe.SelectedItems.Count > 0)
                            {
                                // The loan list never enables delete, only edit.
                                buBearbeiten.Enabled = (lvAusleihe.SelectedItems[0].Tag != null);
                            }
                        }
                        else
                            if (editiermodus && PlanungGroupBox.Activated)
                            {
                                buNeu.Enabled = true;
                                buLöschen.Enabled = false;
                                if (lvSchichtModell.SelectedItems.Count > 0)
                                {
                                    buLöschen.Enabled = (lvSchichtModell.SelectedItems[0].Tag != null);
                                    buBearbeiten.Enabled = buLöschen.Enabled;
                                }
                            }

            }

            PrepareButtons(this.suche);
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
        }
#endif

#if false // UpdateListViewItem: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void UpdateListViewItem()
        {
            // The inserting flag stops LeiharbeiterListView_SelectedIndexChanged from reacting
            // while the row is being rewritten.
            inserting = true;
            ListViewItem lvi = ucSuchPanel.LeiharbeiterListView.FindByTag(leiharbeiter.LeihArbID);
            if (lvi != null)
            {
                // The row is padded to the column count first, so the fixed sub-item indexes below
                // (0 to 13) cannot go out of range.
                while (lvi.SubItems.Count < ucSuchPanel.LeiharbeiterListView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }

                lvi.SubItems[00].Text = leiharbeiter.Nummer.ToString();
                lvi.SubItems[01].Text = leiharbeiter.Name;
                lvi.SubItems[02].Text = leiharbeiter.Vorname;

                // The status is read through the static GetStatus by ID rather than from the
                // loaded object.
                lvi.SubItems[03].Text = Leiharbeiter.GetStatus(leiharbeiter.ID).ToString();

                lvi.SubItems[04].Text = leiharbeiter.LieferantName;
                lvi.SubItems[05].Text = leiharbeiter.Bereich != null ? leiharbeiter.Bereich.bezeichnung : "";
                lvi.SubItems[06].Text = leiharbeiter.Funktion;

                if (leiharbeiter.EintrittsDatum != null)
                {
                    lvi.SubItems[07].Text = (leiharbeiter.EintrittsDatum == null) ? "" : leiharbeiter.EintrittsDatum.Date.ToShortDateString();
                }
                else
                {
                    lvi.SubItems[07].Text = "";
                }

                if (leiharbeiter.AustrittsDatum != null)
                {
                    lvi.SubItems[08].Text = (leiharbeiter.AustrittsDatum == null) ? "" : leiharbeiter.AustrittsDatum.Date.ToShortDateString();
                }
                else
                {
                    lvi.SubItems[08].Text = "";
                }

                lvi.SubItems[09].Text = leiharbeiter.Anschrift.Straße;
                lvi.SubItems[10].Text = leiharbeiter.Anschrift.Ort;
                lvi.SubItems[11].Text = Sprachtools.Translate("{0} {1}", leiharbeiter.PrivVorw, leiharbeiter.PrivTel);
                lvi.SubItems[12].Text = Sprachtools.Translate("{0} {1}", leiharbeiter.PrivHandyVorw, leiharbeiter.PrivHandy);

                lvi.SubItems[13].Text = leiharbeiter.PrivEmail;
            }

            inserting = false;
        }
#endif

#if false // ActiveListView: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        public override ZephirListView ActiveListView
        {
            get
            {
                // While the qualification box is active, list actions go to the qualification
                // list; every other state uses the search list.
                if (QualiGroupBox.Activated)
                    return lvQualifikation;
                return ucSuchPanel.LeiharbeiterListView;
            }
        }
#endif
        #endregion

        #region NeuKnopf
        private void SchichtmodellNeu()
        {
            if (!ValidateAllControls(this))
                return;
            SchichtModellZuordnungDialog smz = new SchichtModellZuordnungDialog(leiharbeiter);
            if (smz.ShowDialog() == DialogResult.OK)
            {
                Betriebskalender.SchichtModell.SchichtModellHistorySet tmpSmh = smz.GewaehlteSchichtModellHistorySet;
                // The new assignment is saved under the worker's shift-model set, and the list is
                // reloaded so it shows the stored state.
                tmpSmh.SchichtModellHistorySetSave(leiharbeiter.SchichtmodellsetID);
                this.LadenSchichtModell();
            }
        }
        #endregion

        #region BearbeitenKnopf
        private void SchichtmodellBearbeiten()
        {
            if (lvSchichtModell.SelectedItems.Count == 0)
            {
                return;
            }
            if (lvSchichtModell.SelectedItems[0].Tag == null)
            {
                return;
            }
            int actSMHSid = 0;
            Betriebskalender.SchichtModell.SchichtModellHistorySet smh = (Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
            actSMHSid = smh.SchichtModellHistorySetID;
            SchichtModellZuordnungDialog smz
                = new SchichtModellZuordnungDialog(smh, leiharbeiter.LeihArbID, false);
            if (smz.ShowDialog() == DialogResult.OK)
            {
                Betriebskalender.SchichtModell.SchichtModellHistorySet tmpSmh = smz.GewaehlteSchichtModellHistorySet;
                // The dialog returns a new object, so the ID of the edited entry is written back
                // before the update; without it, the update would not hit the existing row.
                tmpSmh.SchichtModellHistorySetID = actSMHSid;
                tmpSmh.SchichtModellHistorySetUpdate();
                this.LadenSchichtModell();
            }
        }
        #endregion

        #region Events / Ereignisbehandlungen

        #region SuchPanel

#if false // SuchPanel_GotFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void SuchPanel_GotFocus(object sender, EventArgs e)
        {
            ucSuchPanel.PersonalGroupBox.Activated = true;
            QualiGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            UpdateButtons();
        }
#endif

#if false // NurAusgeschiedeneCheckedChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void NurAusgeschiedeneCheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
#endif

#if false // LeiharbeiterListView_ItemActivate: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void LeiharbeiterListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }
#endif

#if false // LeiharbeiterListView_SelectedIndexChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void LeiharbeiterListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored while UpdateListViewItem rewrites rows, so a programmatic change never
                // triggers a save prompt or a reload.
                if (this.inserting)
                {
                    return;
                }
                // If the user cancels the save prompt, the selection change is not processed and
                // the current record stays loaded.
                if (!this.Speicherabfrage())
                {
                    return;
                }
                if (ucSuchPanel.LeiharbeiterListView.SelectedItems.Count > 0)
                {
                    // Edit mode is left before the newly selected worker is loaded, unless
                    // pageflag is set and no worker is loaded.
                    if (!this.pageflag || (leiharbeiter != null))
                    {
                        this.Editiermodus(false);
                    }
                    // The row Tag holds the worker ID as an int; the first selected index decides
                    // which worker is loaded.
                    LeiharbeiterAusgewählt((int)ucSuchPanel.LeiharbeiterListView.Items[ucSuchPanel.LeiharbeiterListView.SelectedIndices[0]].Tag);
                }
                else
                {
                    KeinLeiharbeiterAusgewählt();
                }
                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
            }
        }
#endif

        #endregion

        #region Maske

#if false // tcFormular_SelectedIndexChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In the designer there is no data to load, so the handler stops here.
            if (DesignMode) return;

            if (leiharbeiter != null)
                MaskenLaden();
        }
#endif

#if false // ucBereich_AuswahlGeändert: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void ucBereich_AuswahlGeändert(object sender, EventArgs e)
        {
            try
            {
                if (ucBereich.Bereich != null)
                {
                    laBereich.Text = ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID);
                }
                else
                {
                    laBereich.Text = Sprachtools.Translate("Bereich");
                }
                if (editiermodus)
                {
                    // A changed area counts as a modification only in edit mode; a plain display
                    // change does not mark the record dirty.
                    DatensatzWurdeVerändert(null, null);
                }
            }
            catch (Exception)
            {
                laBereich.Text = Sprachtools.Translate("Bereich");
            }
        }
#endif
        #endregion

        #region Qualifikationen

        private void QualifikationLaden()
        {
            lvQualifikation.Empty();
            Quali quali = new Quali(leiharbeiter);
            foreach (Qualifikation quali1 in quali.QualiListe)
            {
                // Each row is created with one empty cell per column, so UpdateQualifikationItem
                // can write by column index.
                ListViewItem lvi = new ListViewItem(new string[lvQualifikation.Columns.Count]);
                lvi.Tag = quali1;
                lvQualifikation.Items.Add(lvi);
                UpdateQualifikationItem(lvi);
            }
        }

        private void QualifikationNeu()
        {
            if (leiharbeiter.QueryEditmode())
                MaskenLaden();


            // Adding a qualification puts the worker into edit mode first, so the new entry
            // belongs to a record that is being edited.
            if (!editiermodus)
            {
                Editiermodus(true);
                docControl1.Protected = false;
                MaskenLaden();
            }


            // The qualification object exists before the dialog opens; when the dialog is
            // cancelled, it is deleted again.
            Qualifikation gewaehlteQuali = new Qualifikation(this.leiharbeiter);
            QualifikationDialog quali = new QualifikationDialog(gewaehlteQuali);
            IList qq = leiharbeiter.QualifikationList;

            if (quali.ShowDialog() == DialogResult.OK)
            {

                // The entry goes into the worker's qualification list only after OK, and is then
                // selected so follow-up actions apply to it.
                qq.Add(gewaehlteQuali);

                ListViewItem lvi = new ListViewItem(new string[lvQualifikation.Columns.Count]);
                lvi.Tag = gewaehlteQuali;
                lvQualifikation.Items.Add(lvi);
                lvi.Selected = true;
                lvi.Focused = true;

                UpdateQualifikationItem(lvi);
            }
            else
                gewaehlteQuali.Delete();

        }

        private void QualifikationBearbeiten()
        {
            if (lvQualifikation.SelectedItems.Count == 0)
            {
                return;
            }
            if (lvQualifikation.SelectedItems[0].Tag == null)
            {
                return;
            }
            Qualifikation gewaehlteQuali = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;
            QualifikationDialog quali = new QualifikationDialog(gewaehlteQuali);
            quali.ShowDialog();

            // The row is refreshed whatever the dialog result, since the dialog works on the
            // tagged object directly.
            UpdateQualifikationItem(lvQualifikation.SelectedItems[0]);
        }

        public void QualifikationLöschen()
        {
            if (lvQualifikation.SelectedItems.Count == 0 || lvQualifikation.SelectedItems[0].Tag == null)
            {
                return;
            }
            Qualifikation gewaehlteQuali = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;
            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Qualifikation löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // The data object is deleted before the row is removed; if Delete throws, the
                    // row stays in the list.
                    gewaehlteQuali.Delete();
                    lvQualifikation.DeleteItem(gewaehlteQuali);
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
                }
            }
        }

#if false // UpdateQualifikationItem: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        public void UpdateQualifikationItem(ListViewItem lvi)
        {
            if (lvi != null)
            {
                // The Tag must hold a Qualifikation, otherwise the cast throws.
                Qualifikation q = (Qualifikation)lvi.Tag;

                lvi.SubItems[chQualifikationsart.Index].Text = q.Qualifikationsart;
                lvi.SubItems[chQualifikationstyp.Index].Text = q.Qualifikationstyp;
                lvi.SubItems[chBez.Index].Text = q.Bezeichnung;
                lvi.SubItems[chAbschluss.Index].Text = q.Abschluss;
                lvi.SubItems[chVon.Index].Text = (q.DateVon == null) ? "" : q.DateVon.Date.ToShortDateString();
                lvi.SubItems[chBis.Index].Text = (q.DateBis == null) ? "" : q.DateBis.Date.ToShortDateString();

                lvi.SubItems[chDauer.Index].Text = q.Dauer;
                lvi.SubItems[chBewertung.Index].Text = q.Bewertung;
                lvi.SubItems[chBemerkung.Index].Text = q.Bemerkung;
            }
        }
#endif

#if false // QualiGroupBox_GotFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void QualiGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (this.leiharbeiter == null)
            {
                return;
            }
            // Only one group box is active at a time; this decides which list the toolbar buttons
            // act on.
            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = true;
            this.PlanungGroupBox.Activated = false;
            this.UpdateButtons();
        }
#endif

#if false // QualiGroupBox_LostFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void QualiGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (this.leiharbeiter == null)
            {
                return;
            }
            // On losing focus, control goes back to the search panel.
            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            this.PlanungGroupBox.Activated = false;
            this.UpdateButtons();
        }
#endif

#if false // QualifikationListView_SelectedIndexChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        public void QualifikationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
#endif

#if false // lvQualifikation_ItemBearbeiten: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvQualifikation_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            QualifikationBearbeiten();
        }
#endif

#if false // lvQualifikation_ItemHinzufügen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvQualifikation_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            QualifikationNeu();
        }
#endif

#if false // lvQualifikation_ItemLöschen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvQualifikation_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            QualifikationLöschen();
        }
#endif
        #endregion

        #region Ausleihe
#if false // AusleiheBearbeiten: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void AusleiheBearbeiten()
        {
            if (lvAusleihe.SelectedItems.Count == 0)
            {
                return;
            }
            if (lvAusleihe.SelectedItems[0].Tag == null)
            {
                return;
            }

            // The loan row Tag holds the AusleiheID as an int, which is passed to the equipment
            // form.
            AusstattungsModul.AusstattungsFormular af = new AusstattungsModul.AusstattungsFormular(user, (int)lvAusleihe.SelectedItems[0].Tag);
            af.ShowDialog();
        }
#endif

#if false // AusleiheNeu: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void AusleiheNeu()
        {
            AusstattungsModul.AusstattungsFormular af = new AusstattungsModul.AusstattungsFormular(user);
            af.ShowDialog();
        }
#endif

        private void AusstattungsListeFüllen()
        {

            lvAusleihe.Empty();

            // Only loans with a remaining amount above zero are listed, so fully returned items do
            // not appear.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("select *,b.fpGesamtmenge as GMenge from Ausstattung a, Ausleihe b where a.AusstattungID=b.AusstattungsID and b.LeihArbID=" + leiharbeiter.LeihArbID + " and fpRestmenge>0", new Parameter[0]))
            {
                while (dr.Read())
                {
                    ListViewItem lvi = new ListViewItem(new string[lvAusleihe.Columns.Count]);
                    lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
                    // Missing dates come back as null and are shown as empty cells.
                    ZephirDate datAusleihe = dr.GetZephirDate("dateAusleihe");
                    ZephirDate datRückgabe = dr.GetZephirDate("dateRueckgabe");
                    ZephirDate datRückgabefrist = dr.GetZephirDate("dateRueckgabefrist");

                    lvi.SubItems[chAusleihdatum.Index].Text = datAusleihe == null ? "" : datAusleihe.Date.ToShortDateString();
                    lvi.SubItems[chRückgabedatum.Index].Text = datRückgabe == null ? "" : datRückgabe.Date.ToShortDateString();
                    lvi.SubItems[chRückgabefrist.Index].Text = datRückgabefrist == null ? "" : datRückgabefrist.Date.ToShortDateString();

                    lvi.SubItems[chGesamtmenge.Index].Text = dr.GetDecimal("GMenge").ToString();
                    lvi.SubItems[chAusgebucht.Index].Text = dr.GetDecimal("fpAusgebucht").ToString();
                    lvi.SubItems[chRestmenge.Index].Text = dr.GetDecimal("fpRestmenge").ToString();
                    lvi.SubItems[chBemerkungen.Index].Text = dr.GetString("aBemerkungen");

                    // The Tag is set, which is what allows editing in UpdateButtons.
                    lvi.Tag = dr.GetInt32("AusleiheID");
                    lvAusleihe.Items.Add(lvi);
                }
            }
        }

#if false // AusleiheGroupBox_GotFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void AusleiheGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (this.leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = true;
            QualiGroupBox.Activated = false;
            this.PlanungGroupBox.Activated = false;
            this.UpdateButtons();
        }
#endif

#if false // AusleiheGroupBox_LostFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void AusleiheGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (this.leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            this.PlanungGroupBox.Activated = false;
            this.UpdateButtons();
        }
#endif

#if false // AusleiheListView_SelectedIndexChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void AusleiheListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
#endif

#if false // lvAusleihe_ItemBearbeiten: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvAusleihe_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            AusleiheBearbeiten();
        }
#endif

#if false // lvAusleihe_ItemHinzufügen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvAusleihe_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            AusleiheNeu();
        }
#endif
        #endregion

        #endregion
    }
}
