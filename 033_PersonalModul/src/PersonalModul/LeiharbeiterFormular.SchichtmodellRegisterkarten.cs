using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using CallaTia;
using Betriebskalender.SchichtModell;
using WindowsControlLibrary.Interfaces;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.ComponentModel;
using Unternehmensstruktur;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Leiharbeiter
{
    /// <inheritdoc />
    public partial class LeiharbeiterFormular
    {
        #region Methoden
        #region SchichtmodellLöschen [private]
        /// <summary>
        /// Removes the selected shift-model history entry after confirmation; returns silently when
        /// nothing is selected or the selected row carries no history set.
        /// </summary>
        private void SchichtmodellLöschen()
        {
            if (lvSchichtModell.SelectedItems.Count == 0 ||
                lvSchichtModell.SelectedItems[0].Tag == null)
                return;
            // With two rows left only the preset entry remains; the list view appears to hold one
            // extra row, so two means a single history entry and it must stay.
            if (lvSchichtModell.Items.Count == 2)
            {
                MessageBox.Show(this,
                    Sprachtools.Translate(
                        "Die Schichtmodellvoreinstellung darf nicht gelöscht werden."),
                    Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int j = 0;
            // Deletion runs only in edit mode, with the delete button enabled and the list
            // focused, so a delete key press from another control or a read-only form does
            // nothing.
            if (editiermodus && buLöschen.Enabled && lvSchichtModell.Focused)
            {
                DialogResult ret = MessageBox.Show(this,
                    Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"),
                    Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                // The default button is No, so Enter alone never deletes; only an explicit Yes
                // removes the entry.
                if (ret == DialogResult.Yes)
                {
                    // The history set ID comes from the row's Tag, which LadenSchichtModell fills
                    // with a SchichtModellHistorySet; rows with a null Tag were rejected above.
                    j = ((SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).
                        SchichtModellHistorySetID;
                    leiharbeiter.SchichtModellLoeschen(j);
                    // The list is rebuilt after deleting, so the position numbers restart at 1
                    // without gaps.
                    LadenSchichtModell();
                }
            }
        }
        #endregion

        #region ucSM_ContentChanged [private]
#if false // ucSM_ContentChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        /// <summary>
        /// Refills the shift types whenever the shift model changes in edit mode, using the entry
        /// date as the reference day.
        /// </summary>
        private void ucSM_ContentChanged(object sender, System.EventArgs e)
        {
            if (editiermodus)
            {
                try
                {
                    laKeinAufbau.Visible = false;
                    // An entry date is required before shift types can be derived; without one the
                    // user gets an input-error notice and the shift-type list is left unchanged.
                    if (leiharbeiter.EintrittsDatum == null)
                        throw new ApplicationException(
                            Sprachtools.Translate("Bitte geben Sie ein Eintrittsdatum ein!"));
                    if (ucSM.SchichtModell != null)
                        cobSchichtArtAusfuellung(ucSM.SchichtModell.ID,
                            leiharbeiter.EintrittsDatum.Date);
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                }
            }
        }
#endif
        #endregion

        #region dateEintritt_ContentChanged [private]
#if false // dateEintritt_ContentChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        /// <summary>
        /// Refills the shift types for a new entry date, but only while the date field is editable
        /// and both a shift model and a date are set.
        /// </summary>
        private void dateEintritt_ContentChanged(object sender, System.EventArgs e)
        {
            if (!dateEintritt.Protected)
            {
                laKeinAufbau.Visible = false;
                if (ucSM.SchichtModell != null && dateEintritt.ZephirValue != null)
                    cobSchichtArtAusfuellung(ucSM.SchichtModell.ID,
                        dateEintritt.ZephirValue.Date);
            }
        }
#endif

        #endregion

        #region Laden

        #region LadenSchichtModell [protected]
        /// <summary>
        /// Rebuilds the shift-model history list from the data table, one row per history entry,
        /// numbering rows 1, 2, 3 in table order.
        /// </summary>
        protected void LadenSchichtModell()
        {
            lvSchichtModell.Empty();
            ZephirDataTable tabelle = leiharbeiter.DataTableLvSchichtModell();
            var i = 1;
            foreach (ZephirDataRow rowShM in tabelle)
            {
                var lvi = new System.Windows.Forms.ListViewItem(
                    new string[lvSchichtModell.Columns.Count]);
                var shmSet = new SchichtModellHistorySet();
                var shm = new SchichtModell(true)
                {
                    Nummer = rowShM.GetString("aModellNummer"),
                    Bezeichnung = rowShM.GetString("aBezeichnung"),
                    ID = rowShM.GetInt32("SchichtModellID")
                };
                shmSet.SchichtModellHistorySetID = rowShM.GetInt32("SchichtModellHistorySetID");
                // The set ID is taken from the worker, not the row, so every entry in the list
                // belongs to the current worker's set.
                shmSet.SchichtModellSetID = leiharbeiter.SchichtmodellsetID;
                shmSet.Eintrittsdatum = rowShM.GetZephirDate("Eintrittsdatum");
                shmSet.Austrittsdatum = rowShM.GetZephirDate("Austrittsdatum");
                shmSet.Anfangsschicht = rowShM.GetString("Anfangsschicht");
                shmSet.ArbeitsplatzID = rowShM.GetNullsafeInt("ArbeitsplatzID");
                shmSet.AktSchichtModell = shm;
                // The Tag carries the history set that delete and edit read back, so every loaded
                // row must get one.
                lvi.Tag = shmSet;
                lvi.SubItems[chPos.Index].Text =
                    i.ToString();
                lvi.SubItems[chName.Index].Text =
                    rowShM.GetString("aBezeichnung");
                lvi.SubItems[chDVon.Index].Text =
                    rowShM.GetZephirDate("Eintrittsdatum").Date.ToShortDateString();
                // An open-ended entry has no exit date and leaves the "to" column empty.
                if (rowShM.GetZephirDate("Austrittsdatum") != null)
                {
                    lvi.SubItems[chDBis.Index].Text =
                        Sprachtools.Translate("{0}",
                            rowShM.GetZephirDate("Austrittsdatum").Date.ToShortDateString());
                }
                lvi.SubItems[chSchichtmodellNr.Index].Text =
                    rowShM.GetString("aModellNummer");
                lvi.SubItems[chAnfangsschicht.Index].Text =
                    rowShM.GetString("Anfangsschicht");
                lvi.SubItems[chArbeitsplatz.Index].Text =
                    rowShM.GetString("Arbeitsplatz");
                lvSchichtModell.Items.Add(lvi);
                i++;
            }
        }
        #endregion

        #endregion Laden

        #region PlanungGroupBox_GotFocus [private]
#if false // PlanungGroupBox_GotFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// While the planning box has focus, it alone is active, so the toolbar buttons act on the
        /// shift-model list rather than the personnel search list.
        /// </summary>
        private void PlanungGroupBox_GotFocus(object sender, System.EventArgs e)
        {
            if (leiharbeiter == null)
                return;
            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = true;
            UpdateButtons();
        }
#endif
        #endregion

        #region PlanungGroupBox_LostFocus [private]
#if false // PlanungGroupBox_LostFocus: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// On leaving the planning box, control returns to the personnel search list.
        /// </summary>
        private void PlanungGroupBox_LostFocus(object sender, System.EventArgs e)
        {
            if (leiharbeiter == null)
                return;
            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }
#endif
        #endregion

        #region lvSchichtModell_SelectedIndexChanged [private]
#if false // lvSchichtModell_SelectedIndexChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void lvSchichtModell_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }
#endif
        #endregion

        #region lvSchichtModell_ItemHinzufügen [private]
#if false // lvSchichtModell_ItemHinzufügen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            SchichtmodellNeu();
        }
#endif
        #endregion

        #region lvSchichtModell_ItemBearbeiten [private]
#if false // lvSchichtModell_ItemBearbeiten: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus)
                return;
            SchichtmodellBearbeiten();
        }
#endif
        #endregion

        #region lvSchichtModell_ItemLöschen [private]
#if false // lvSchichtModell_ItemLöschen: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            SchichtmodellLöschen();
        }
#endif
        #endregion

        #region cbPPS_CheckedChanged [private]
#if false // cbPPS_CheckedChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        private void cbPPS_CheckedChanged(object sender, System.EventArgs e)
        {
        }
#endif
        #endregion

        #region ucLieferantenPicker_ContentChanged [private]
#if false // ucLieferantenPicker_ContentChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// Marks the worker modified only when the picked supplier differs from the stored one, so
        /// reselecting the same supplier does not flag unsaved changes.
        /// </summary>
        private void ucLieferantenPicker_ContentChanged(object sender, EventArgs e)
        {
            if (leiharbeiter != null &&
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
            {
                leiharbeiter.SetModified();
                UpdateButtons();
            }
        }
#endif
        #endregion

        #region ucLieferantenPicker_Validated [private]
#if false // ucLieferantenPicker_Validated: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// Repeats the change check on validation, catching a supplier change that raised no
        /// content event.
        /// </summary>
        private void ucLieferantenPicker_Validated(object sender, EventArgs e)
        {
            if (leiharbeiter != null &&
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
            {
                leiharbeiter.SetModified();
                UpdateButtons();
            }
        }
#endif
        #endregion

        #region dateEintritt_Validating [private]
#if false // dateEintritt_Validating: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        /// <summary>
        /// If the entry date falls after the exit date, the entry date just typed is cleared rather
        /// than the exit date; validation is not cancelled, so focus may still move on.
        /// </summary>
        private void dateEintritt_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (dateEintritt.ZephirValue != null &&
                    dateAustritt.ZephirValue != null &&
                    dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
                {
                    dateEintritt.ZephirValue = null;
                    throw new ApplicationException(
                        Sprachtools.Translate(
                        "Bitte korrigieren Sie Ihre Eingabe.\n" +
                        "Das Austrittsdatum liegt vor dem Eintrittsdatum."));
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
            }
        }
#endif
        #endregion

        #region dateAustritt_Validating [private]
#if false // dateAustritt_Validating: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
        /// <summary>
        /// Mirror of the entry check: here the exit date just typed is the one cleared.
        /// </summary>
        private void dateAustritt_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (dateEintritt.ZephirValue != null &&
                    dateAustritt.ZephirValue != null &&
                    dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
                {
                    dateAustritt.ZephirValue = null;
                    throw new ApplicationException(
                        Sprachtools.Translate(
                        "Bitte korrigieren Sie Ihre Eingabe.\n" +
                        "Das Austrittsdatum liegt vor dem Eintrittsdatum."));
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
            }
        }
#endif
        #endregion

        #region PopUp_ModifiedChanged [private]
#if false // PopUp_ModifiedChanged: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// Empty private phone and fax area codes take the area code from the address popup; codes
        /// already entered are kept.
        /// </summary>
        private void PopUp_ModifiedChanged(object sender, System.EventArgs e)
        {
            if (cobPrivVorw.Text == "")
                cobPrivVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
            if (cobPrivFaxVorw.Text == "")
                cobPrivFaxVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
        }
#endif
        #endregion

        #region Inits

        #region InitTabZeiterfassung [private]
        /// <summary>
        /// Each InitTab method loads its tab once per record; ResetTabPageFlags must run when
        /// another worker is loaded, or the tabs keep the previous worker's values.
        /// </summary>
        private void InitTabZeiterfassung()
        {
            if (tabZeiterfassungLoaded)
                return;
            ucSM.SchichtModell = leiharbeiter.AktSchichtModell;
            laKeinAufbau.Visible = false;
            // Shift types can only be listed for a current shift model, and they depend on the
            // entry date, so they are listed only when that date is set.
            if (leiharbeiter.AktSchichtModell != null)
            {
                if (leiharbeiter.EintrittsDatum != null)
                    cobSchichtArtAusfuellung(
                        ucSM.SchichtModell.ID,
                        leiharbeiter.EintrittsDatum.Date);
                if (leiharbeiter.Schicht != null)
                    cobSchichtArt.Text = leiharbeiter.Schicht.Bezeichnung;
            }
            // In edit mode without a shift model, stale shift types from an earlier record are
            // removed.
            if (leiharbeiter.AktSchichtModell == null &&
                editiermodus)
                cobSchichtArt.Items.Clear();
            LadenSchichtModell();
            tbÜberstunden.Value = leiharbeiter.MaxÜberstunden;
            QualifikationLaden();
            tabZeiterfassungLoaded = true;
        }
        #endregion

        #region InitTabPersonal [private]
        private void InitTabPersonal()
        {
            if (tabPersonalLoaded)
                return;
            tbNachname.Text = leiharbeiter.Name;
            tbVorname.Text = leiharbeiter.Vorname;
            tbMatchcode.Text = leiharbeiter.Matchcode;
            tbLeiharbeiterNummer.Text = leiharbeiter.Nummer.ToString();
            cobAnrede.Text = leiharbeiter.Anrede;
            cobTitel.Text = leiharbeiter.Titel;
            cobFunktion.Text = leiharbeiter.Funktion;
            cobPersonenGruppe.Text = leiharbeiter.Personengruppe;
            cbPPS.Checked = leiharbeiter.ArbeitskraftPPS;
            cobVorw.Text = leiharbeiter.Vorw;
            tbTel.Text = leiharbeiter.Tel;
            cobFaxVorw.Text = leiharbeiter.FaxVorw;
            tbFax.Text = leiharbeiter.Fax;
            cobPagerVorw.Text = leiharbeiter.PagerVorw;
            tbPager.Text = leiharbeiter.Pager;
            cobHandyVorw.Text = leiharbeiter.HandyVorw;
            tbHandy.Text = leiharbeiter.Handy;
            tbEmail.Text = leiharbeiter.Email;
            linkEmail.Datensatz = leiharbeiter;
            // An invalid supplier ID is shown as -1 so the picker displays no supplier.
            if (DatensatzToolkit.IsValidID(leiharbeiter.LieferantID))
            {
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID = leiharbeiter.LieferantID;
            }
            else
            {
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID = -1;
            }
            tbLieferantPersNr.Text =
                leiharbeiter.lieferantPersNr.ToString();
            // The category list is loaded on demand only when the worker has none in memory yet,
            // so edits already held in memory are not overwritten.
            if (leiharbeiter.KategorienListe == null)
            {
                ucKategorienListe.KategorienListe =
                    leiharbeiter.KategorienListeLaden;
            }
            else
                ucKategorienListe.KategorienListe =
                    leiharbeiter.KategorienListe;
            passbild.ImageData = leiharbeiter.ImageData;
            ucBereich.Bereich = leiharbeiter.Bereich;
            tabPersonalLoaded = true;
        }
        #endregion InitTabPersonal

        #region InitTabVertrauliches [private]
        private void InitTabVertrauliches()
        {
            if (tabVertraulichesLoaded)
                return;
            cobPrivVorw.Text = leiharbeiter.PrivVorw;
            tbPrivTel.Text = leiharbeiter.PrivTel;
            cobPrivFaxVorw.Text = leiharbeiter.PrivFaxVorw;
            tbPrivFax.Text = leiharbeiter.PrivFax;
            cobPrivPagerVorw.Text = leiharbeiter.PrivPagerVorw;
            tbPrivPager.Text = leiharbeiter.PrivPager;
            tbPrivHandy.Text = leiharbeiter.PrivHandy;
            tbPrivEmail.Text = leiharbeiter.PrivEmail;
            tbWeb.Text = leiharbeiter.Web;
            cobPrivHandyVorw.Text = leiharbeiter.PrivHandyVorw;
            linkEmailPriv.Datensatz = leiharbeiter;
            // DateTime.MinValue stands for an unset date and leaves the field empty instead of
            // showing the year 1.
            if (leiharbeiter.EintrittsDatum != null &&
                leiharbeiter.EintrittsDatum != DateTime.MinValue)
                dateEintritt.ZephirValue = leiharbeiter.EintrittsDatum;
            if (leiharbeiter.AustrittsDatum != null &&
                leiharbeiter.AustrittsDatum != DateTime.MinValue)
                dateAustritt.ZephirValue = leiharbeiter.AustrittsDatum;
            cobAustrittsGrund.Text = leiharbeiter.AustrittsGrund;
            ucAnschrift.Anschrift = leiharbeiter.Anschrift;
            tabVertraulichesLoaded = true;
        }
        #endregion InitTabVertrauliches

        #region InitTabKontakte [private]
        private void InitTabKontakte()
        {
            if (tabKontakteLoaded)
                return;
            termine.TeilnehmerID = leiharbeiter.ID;
            kontakte.TeilnehmerID = leiharbeiter.ID;
            tabKontakteLoaded = true;
        }
        #endregion InitTabKontakte

        #region InitTabFakturadaten [private]
        private void InitTabFakturadaten()
        {
            if (tabFakturadatenLoaded)
                return;
            ucKstPicker.Kostenstelle = leiharbeiter.AktKostenstelle;
            ucKtrPicker.Kostenstelle = leiharbeiter.AktKostenträger;
            tbSozialversicherungsnummer.Text = leiharbeiter.SozialversNr;
            // The rate is shown both per hour and per minute; for an hourly rate of 30 the minute
            // field shows 0.5, and for a minute rate of 0.5 the hour field shows 30.
            if (leiharbeiter.KostenPro == Kostensatzeinheit.Stunde)
            {
                tbKostensatz.Value = leiharbeiter.Kostensatz;
                tbLohnkosten_min.Value = leiharbeiter.Kostensatz / 60;
            }
            if (leiharbeiter.KostenPro == Kostensatzeinheit.Minute)
            {
                tbLohnkosten_min.Value = leiharbeiter.Kostensatz;
                tbKostensatz.Value = leiharbeiter.Kostensatz * 60;
            }
            cobKostenPro.SelectedItem = leiharbeiter.KostenPro;
            AusstattungsListeFüllen();
            tabFakturadatenLoaded = true;
        }
        #endregion InitTabFakturadaten

        #region InitTabDokumente [private]
        private void InitTabDokumente()
        {
            if (tabDokumenteLoaded)
                return;
            docControl1.Activate(leiharbeiter.LeihArbID, leiharbeiter.Nummer.ToString());
            tbText.Text = leiharbeiter.Text;
            tabDokumenteLoaded = true;
        }
        #endregion InitTabDokumente
        #endregion Inits

        #region ResetTabPageFlags [private]
        /// <summary>
        /// Forces every tab to reload from the current worker on its next Enter.
        /// </summary>
        private void ResetTabPageFlags()
        {
            tabDokumenteLoaded = false;
            tabFakturadatenLoaded = false;
            tabKontakteLoaded = false;
            tabVertraulichesLoaded = false;
            tabPersonalLoaded = false;
            tabZeiterfassungLoaded = false;
        }
        #endregion ResetTabPageFlags

        #region TabPages

        #region tabPagePersonal_Enter [private]
#if false // tabPagePersonal_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// Each tab sets its own role code before the protection check, because every
        /// write-permission test reads aktRolle.
        /// </summary>
        private void tabPagePersonal_Enter(object sender, EventArgs e)
        {
            aktRolle = "A9";
            tabPagePersonalSchreibgeschützt();
        }
#endif
        #endregion

        #region tabPageZeiterfassung_Enter [private]
#if false // tabPageZeiterfassung_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void tabPageZeiterfassung_Enter(object sender, EventArgs e)
        {
            aktRolle = "AA"; //Zeiterfassung/Schichtmodell/Multiqualifikation editieren
            tabPageZeiterfassungSchreibgeschützt();
        }
#endif
        #endregion

        #region tabPageKontakte_Enter [private]
#if false // tabPageKontakte_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void tabPageKontakte_Enter(object sender, EventArgs e)
        {
            aktRolle = "AC";  //Adressen-/Termindaten editieren
            tabPageKontakteSchreibgeschützt();
        }
#endif
        #endregion

        #region tabPageFakturadaten_Enter [private]
#if false // tabPageFakturadaten_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        /// <summary>
        /// Without write permission for this tab's role, its billing fields are locked; fields are
        /// never unlocked here, so protection set once stays for the form's lifetime.
        /// </summary>
        private void tabPageFakturadaten_Enter(object sender, EventArgs e)
        {
            aktRolle = "AB";
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                lvAusleihe.Protected = true;
                ucKtrPicker.Protected = true;
                ucKstPicker.Protected = true;
                tbLohnkosten_min.Protected = true;
                tbSozialversicherungsnummer.Protected = true;
                tbKostensatz.Protected = true;
            }
        }
#endif
        #endregion

        #region tabPageDokumente_Enter [private]
#if false // tabPageDokumente_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void tabPageDokumente_Enter(object sender, EventArgs e)
        {
            aktRolle = "AF";
            tabPageDokumenteSchreibgeschützt();
        }
#endif
        #endregion

        #region tabPageVertrauliches_Enter [private]
#if false // tabPageVertrauliches_Enter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
        private void tabPageVertrauliches_Enter(object sender, EventArgs e)
        {
            aktRolle = "AD";
            tabPageVertraulichesSchreibgeschützt();
        }
#endif
        #endregion

        #region tabPageVertraulichesSchreibgeschützt
        /// <summary>
        /// Locks the confidential tab's fields, including entry and exit dates, when the current
        /// role lacks write permission; buttons are adjusted first for the active search list.
        /// </summary>
        protected void tabPageVertraulichesSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                tbPrivHandy.Protected = true;
                cobPrivVorw.Protected = true;
                tbPrivFax.Protected = true;
                tbWeb.Protected = true;
                tbPrivEmail.Protected = true;
                tbPrivTel.Protected = true;
                cobPrivPagerVorw.Protected = true;
                linkEmailPriv.Protected = true;
                linkWeb.Protected = true;
                tbPrivPager.Protected = true;
                cobPrivFaxVorw.Protected = true;
                cobPrivHandyVorw.Protected = true;
                ucAnschrift.Protected = true;
                dateAustritt.Protected = true;
                dateEintritt.Protected = true;
                cobAustrittsGrund.Protected = true;
            }
        }
        #endregion

        #region tabPageDokumenteSchreibgeschützt
        /// <summary>
        /// Locks documents and the free text when the role lacks write permission.
        /// </summary>
        protected void tabPageDokumenteSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                docControl1.Protected = true;
                tbText.Protected = true;
            }
        }
        #endregion

        #region tabPageKontakteSchreibgeschützt
        /// <summary>
        /// The appointment and contact controls are locked through IProtectableControl when the
        /// role lacks write permission.
        /// </summary>
        protected void tabPageKontakteSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                ((IProtectableControl)ucTermine).Protected = true;
                ((IProtectableControl)objKontakte).Protected = true;
            }
        }
        #endregion

        #region tabPageZeiterfassungSchreibgeschützt
        /// <summary>
        /// Locking the shift-model list and shift model also stops changes to the history and shift
        /// type for read-only roles.
        /// </summary>
        protected void tabPageZeiterfassungSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                lvQualifikation.Protected = true;
                lvSchichtModell.Protected = true;
                tbÜberstunden.Protected = true;
                cobSchichtArt.Protected = true;
                ucSM.Protected = true;
            }
        }
        #endregion

        #region tabPagePersonalSchreibgeschützt
        /// <summary>
        /// Locks every personal-data field when the role lacks write permission; like the other
        /// tabs it only ever sets protection and never clears it.
        /// </summary>
        protected void tabPagePersonalSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                ucKategorienListe.Protected = true;
                tbEmail.Protected = true;
                cobPagerVorw.Protected = true;
                cobFaxVorw.Protected = true;
                cobHandyVorw.Protected = true;
                cobVorw.Protected = true;
                tbPager.Protected = true;
                tbHandy.Protected = true;
                tbFax.Protected = true;
                tbTel.Protected = true;
                linkEmail.Protected = true;
                ucBereich.Protected = true;
                cbPPS.Protected = true;
                tbLeiharbeiterNummer.Protected = true;
                tbMatchcode.Protected = true;
                passbild.Protected = true;
                cobPersonenGruppe.Protected = true;
                cobFunktion.Protected = true;
                cobTitel.Protected = true;
                cobAnrede.Protected = true;
                tbVorname.Protected = true;
                tbNachname.Protected = true;
                linkEmailPriv.Protected = true;
                ucLieferantenPicker.Protected = true;
                tbLieferantPersNr.Protected = true;
                ucKategorienListe.Protected = true;
                ucBereich.Protected = true;
            }
        }
        #endregion tabPagePersonalSchreibgeschützt
        #endregion
        #endregion Methoden
    }
}
