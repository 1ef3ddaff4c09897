/*
 * Drives a personnel form: it removes and assigns shift-model entries, copies the form's controls
 * into the `mitarbeiter` object and saves it, locks controls per tab when the current role lacks
 * full access, refreshes one row of the relatives list and sets the toolbar button states.
 * `Speichern` is the main path. It first initializes any tab not yet loaded, then validates the
 * input, copies the field values, checks uniqueness and dates, and calls `mitarbeiter.Save`. It
 * ends by refreshing the list item and the buttons. State shared across the methods includes
 * `editiermodus`, the `speichern` flag, the per-tab loaded flags and `krankenkassennichtladen`.
 * Input errors are raised as `ApplicationException`, caught once in `Speichern` and shown as an
 * "Eingabefehler" notification.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using static WindowsControlLibrary.Globalization.Sprachtools;
using WindowsControlLibrary.Belege;
using Betriebskalender.Betriebskalendar;
using WindowsControlLibrary.Benutzerverwaltung;

using FiBuModul;

using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Betriebskalender.SchichtModell;
using Betriebskalender.Kalender;
namespace PersonalModul
{
    public partial class PersonalFormular : ZephirBaseForm3
    {
		/// <summary>
		/// Removes the selected shift-model history set from the employee and reloads the list. It
		/// does nothing when no row is selected or the selected row has no Tag.
		/// </summary>
		private void SchichtmodellLöschen()
        {
			if (lvSchichtModell.SelectedItems.Count == 0 || lvSchichtModell.SelectedItems[0].Tag == null)
            {
				return;
            }
			// With exactly two rows in the list, deletion is refused with a warning that the
			// shift-model preset may not be deleted. Any other row count goes on to the checks
			// below.
			if (lvSchichtModell.Items.Count == 2)
            {
				MessageBox.Show(this, Sprachtools.Translate("Die Schichtmodellvoreinstellung darf nicht gelöscht werden."),Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int setId = 0;
			// Deletion only happens in edit mode, with the delete button enabled and the list
			// focused. Otherwise the method ends silently without asking.
			if (editiermodus && tsLöschen.Enabled && lvSchichtModell.Focused)
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Dieser Schichtplan wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
				// The Tag is cast directly to SchichtModellHistorySet, so a row tagged with any
				// other type throws InvalidCastException here.
				setId = ((SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
				mitarbeiter.SchichtModellLoeschen(setId);
				// Reloading after the delete makes the list match the stored shift models.
				LadenSchichtModell();
			}
		}

		/// <summary>
		/// Assigns a new shift model through a dialog. The form's controls must validate first,
		/// otherwise no dialog opens.
		/// </summary>
		private void SchichtmodellNeu()
        {
			if (!ValidateAllControls(this))
				return;
            
			using (var schichtZuordnung = new SchichtModellZuordnungDialog(mitarbeiter))
			{
				// Saving happens only when the dialog returns OK and a history set was actually
				// chosen. The set is saved under the employee's SchichtmodellsetID, and the list
				// is then reloaded.
				if (schichtZuordnung.ShowDialog(this) == DialogResult.OK && schichtZuordnung.GewaehlteSchichtModellHistorySet != null)
				{
					schichtZuordnung.GewaehlteSchichtModellHistorySet.SchichtModellHistorySetSave(mitarbeiter.SchichtmodellsetID);
					LadenSchichtModell();
				}
			}
		}

		protected override void Schnelldrucken()
		{
			if(!PermSet.Read) return;
		}

		/// <summary>
		/// Clears protection on the document control. The PPS checkbox is protected only when it is
		/// checked, and an unchecked box keeps its current protection.
		/// </summary>
		private void SetProtected()
		{
			docControl1.Protected = false;

			if(cbPPS.Checked)
			{
				cbPPS.Protected = true;
			}
		}
		
		/// <summary>
		/// Returns false when the save button is disabled or the user lacks edit permission. It
		/// returns true without doing anything when no record is loaded, so "nothing to save"
		/// counts as success.
		/// </summary>
		protected override bool Speichern()
		{
			if(!tsSpeichern.Enabled || !PermSet.Edit)
				return false;

			if(Datensatz == null)
				return true;
			
			// The flag stays true while the tabs below are initialized and is reset right after.
			krankenkassennichtladen = true;

		    // Every tab not yet loaded is initialized here, so the values copied further down come
		    // from initialized controls rather than from tabs the user never opened.
		    if (!tabZeiterfassungLoaded)
		        InitTabZeiterfassung();

		    if (!tabFakturadatenLoaded)  
				InitTabFakturadaten();

			if (!tabKontakteLoaded)
				InitTabKontakte();

			if (!tabVertraulichesLoaded)
				InitTabVertrauliches();

			if (!tabPersonalLoaded)
				InitTabPersonal();

			if (!tabDokumenteLoaded)
				InitTabDokumente();
			
			krankenkassennichtladen = false;

			// A failed control validation returns false without raising an exception, so the catch
			// block and its reset of `speichern` are not reached.
			if (!ValidateAllControls(this))
			{
				return false;
			}
            try
			{
                this.ucAnschrift.ValidateAndAcceptChanges();

				// An empty personnel number raises an ApplicationException. It is caught below,
				// shown as an input error, and the method returns false.
				if(tbPersonalNummer.Text.Length == 0)
				{
					throw new ApplicationException(Translate("Bitte geben sie eine Personalnummer ein."));
				}
				// The tax ID is optional. When present, only its length is checked: it must be
				// exactly 11 characters, so a 10-character entry fails and non-digits are not
				// rejected. Focus moves to the field before the error is raised.
				if(!string.IsNullOrEmpty(tbSteuerID.Text))
				{
					if(tbSteuerID.Text.Length!=11)
					{
						tbSteuerID.Focus();
						throw new ApplicationException(Translate("Die Steuer ID hat das falsche Format."));
					}
				}

				// For PersID 1 the stored Name (and, further down, the Matchcode) is left
				// untouched. For every other record both are taken from the text boxes.
				if(mitarbeiter.PersID != 1)
                {
					mitarbeiter.Name = tbNachname.Text;
				}
				mitarbeiter.Vorname = tbVorname.Text;
				// A duplicate name is only a warning that the user may override. Answering No
				// focuses and selects the surname and returns false, but the Name and Vorname
				// already assigned stay on the object.
				if (mitarbeiter.CheckPersonalNamen(mitarbeiter.Name, mitarbeiter.Vorname) == false)
				{
					if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Name existiert bereits.\nMöchten Sie den {0} trotzdem anlegen?", this.mitarbeiterText), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						tbNachname.Focus();
						tbNachname.SelectAll();
						return false;
					}
				}
                mitarbeiter.Anrede = cobAnrede.Text;
				if(mitarbeiter.PersID != 1)
                {
					mitarbeiter.Matchcode = tbMatchcode.Text;
                }

				// Int32.Parse throws FormatException or OverflowException for text such as "12a"
				// or numbers beyond Int32 range. These are not ApplicationException, so the catch
				// below does not handle them.
				mitarbeiter.Nummer = Int32.Parse(tbPersonalNummer.Text);
				// Unlike the name, a duplicate personnel number is a hard error that stops the
				// save.
				if (mitarbeiter.CheckPersonalNummer(mitarbeiter.Nummer.ToString()) == false)
				{
					throw new ApplicationException(Translate("Diese Personalnummer ist bereits vergeben.\nBitte wählen Sie eine andere."));
				}

				mitarbeiter.Titel = cobTitel.Text;
				mitarbeiter.Bereich = this.ucBereich.Bereich;
				mitarbeiter.Funktion = cobFunktion.Text;
				mitarbeiter.FunktionID = cobFunktion.SelectedZJsonItem.ID;
				mitarbeiter.Personengruppe = cobPersonenGruppe.Text;
				mitarbeiter.PersonengruppeID = cobPersonenGruppe.SelectedZJsonItem.ID;
				mitarbeiter.Familienstand = cobFamilienstand.Text;
				mitarbeiter.FamilienstandID = cobFamilienstand.SelectedZJsonItem.ID;
	
				mitarbeiter.ArbeitskraftPPS = cbPPS.Checked;
				// Both PPS properties are taken from the same checkbox.
				mitarbeiter.PPSArbeitskraftAnlegen = cbPPS.Checked;
				mitarbeiter.KrankenkasseID = (int)cobKrankenkasse.SelectedID;

				// Index 0 stores the wage group and sets the salary group to null. Index 1 stores
				// the salary group and sets the wage group to an empty string, not null. Any other
				// index leaves both unchanged.
				if(cobLohnGehalt.SelectedIndex == 0)
				{
					mitarbeiter.LohnGruppe = cobLohngruppe.Text;
					mitarbeiter.GehaltsGruppe = null;
				}
				else if(cobLohnGehalt.SelectedIndex == 1)
				{
                    mitarbeiter.GehaltsGruppe = cobGehaltsgruppe.Text;
					mitarbeiter.LohnGruppe = "";
				}

				mitarbeiter.Dokart = (DokArt)this.LabelDokArt.SelektiertesItem;
				mitarbeiter.DokumentNR = tbDokNr.Text;
				mitarbeiter.SteuerKlasse = cobSteuerklasse.Text;
				mitarbeiter.AktKostenstelle = this.ucKstPicker.Kostenstelle;
				mitarbeiter.AktKostenträger = this.ucKtrPicker.Kostenstelle;
                mitarbeiter.FaktorVKalk = this.tbFaktorVKKalk.Value;
				mitarbeiter.StundenLohn = this.tbStundenlohn.Value;
                mitarbeiter.Vwl_monat = this.tbVWL_Monat.Value;
                mitarbeiter.Vwl_monat2 = this.tbVWL_Monat2.Value;
				mitarbeiter.Kinderfreibetrag = this.tbKinderfreibetrag.Value;
				mitarbeiter.KinderVorhanden = this.cbKinderVorhanden.Checked;
				mitarbeiter.RentenversNr = tbRentenversicherungsnummer.Text;
				mitarbeiter.SozialversNr = tbSozialversicherungsnummer.Text;
				mitarbeiter.SteuerID = tbSteuerID.Text;
				mitarbeiter.Lohnkosten_min = this.tbLohnkosten_min.Value;
				mitarbeiter.Verrechnung = this.tbVerrechnung.Value;
				mitarbeiter.Gefahrtarifstelle = this.tbGefahrtarifstelle.Text;
                mitarbeiter.Geburtstag = FenvitoDate.From(this.dateGeburtstag.ZephirValue);
                // With both an entry date in the control and a stored one, SetPeriodenabschluss
                // runs only when month or year differ. Moving from day 5 to day 20 of the same
                // month makes no call; moving into the next month does.
                if (dateEintritt.ZephirValue != null && mitarbeiter.EintrittsDatum != null)
                {
                    if (dateEintritt.ZephirValue.Date.Month != mitarbeiter.EintrittsDatum.Date.Month || dateEintritt.ZephirValue.Date.Year != mitarbeiter.EintrittsDatum.Date.Year)
                        mitarbeiter.SetPeriodenabschluss(this.dateEintritt.ZephirValue);
                }
				else
                {
					// If either entry date is missing, an empty control is filled with the
					// database server's date. SetPeriodenabschluss is then always called with the
					// control's value.
					dateEintritt.ZephirValue = dateEintritt.ZephirValue == null ? user.Datenbankverbindung.GetDate() : dateEintritt.ZephirValue;
					mitarbeiter.SetPeriodenabschluss(dateEintritt.ZephirValue);
				}
				// The entry and exit dates from before this save are kept so they can be compared
				// at the history check further down.
				ZephirDate tempEintrittsDatum = mitarbeiter.EintrittsDatum;
				ZephirDate tempAustrittsDatum = mitarbeiter.AustrittsDatum;
				mitarbeiter.Geburtsort = this.tbGeburtsort.Text;
				mitarbeiter.EintrittsDatum = this.dateEintritt.ZephirValue;
				mitarbeiter.AustrittsDatum = this.dateAustritt.ZephirValue;				
				mitarbeiter.AustrittsGrund = this.cobAustrittsGrund.Text;
				mitarbeiter.AustrittsGrundID = this.cobAustrittsGrund.SelectedZJsonItem.ID;
				mitarbeiter.Text = tbText.Text;
				// A still-active employee whose exit date lies before the database date is passed
				// to MitarbeiterLöschen. This happens before the date-order checks below.
				if (mitarbeiter.NochAktiv && dateAustritt.ZephirValue != null && dateAustritt.ZephirValue.Date < dbConn.GetDate())
				{
					MitarbeiterLöschen();
				}
				// When `speichern` is false, the date checks, contact fields and Save are all
				// skipped. The flag is set back to true, and the method still refreshes the list
				// item and buttons and returns true.
				if (speichern)
				{

					// An exit date before the entry date is rejected, while equal dates are
					// accepted.
					if (dateEintritt.ZephirValue != null && dateAustritt.ZephirValue != null && dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
					{
						throw new ApplicationException(Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
					}
					// The birth date must lie strictly before the entry date, so a birth date
					// equal to the entry date is also rejected.
					if (dateGeburtstag.ZephirValue != null && dateEintritt.ZephirValue != null && dateGeburtstag.ZephirValue >= dateEintritt.ZephirValue)
					{
						throw new ApplicationException(Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Geburtsdatum darf nicht auf oder nach dem Eintrittsdatum liegen."));
					}
					// An inactive record with no exit date, or one later than today, prompts for
					// reactivation. The word is "aktivieren" on the applicant form and
					// "einstellen" otherwise. An exit date equal to today does not prompt.
					if (!mitarbeiter.NochAktiv)
					{
						if (dateAustritt.ZephirValue == null || dateAustritt.ZephirValue > dbConn.GetDate().Date)
						{
							if (MessageBox.Show(this, Translate("Sind Sie sicher dass Sie diesen {0} wieder {1} wollen?", this.mitarbeiterText, (bewerberFormular ? Translate("aktivieren") : Translate("einstellen"))), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
							{
								// Declining raises an error asking for a different exit date.
								// Accepting sets NochAktiv to true before the contact fields are
								// copied.
								throw new ApplicationException(Translate("Bitte geben Sie ein anderes Austrittsdatum ein."));
							}
							mitarbeiter.NochAktiv = true;
						}
					}
					
					mitarbeiter.FaxVorw = cobFaxVorw.Text;
					mitarbeiter.Fax = tbFax.Text;
					mitarbeiter.Tel = tbTel.Text;
					mitarbeiter.Vorw = this.cobVorw.Text;
					mitarbeiter.HandyVorw = cobHandyVorw.Text;
					mitarbeiter.Handy = tbHandy.Text;
                    mitarbeiter.PagerVorw = cobPagerVorw.Text;
                    mitarbeiter.Pager = tbPager.Text;
					mitarbeiter.PrivFaxVorw = cobPrivFaxVorw.Text;
					mitarbeiter.PrivFax = tbPrivFax.Text;
					mitarbeiter.PrivTel = tbPrivTel.Text;
					mitarbeiter.PrivVorw = cobPrivVorw.Text;
					mitarbeiter.PrivHandyVorw = cobPrivHandyVorw.Text;
					mitarbeiter.PrivHandy = tbPrivHandy.Text;
                    mitarbeiter.PrivPagerVorw = cobPrivPagerVorw.Text;
                    mitarbeiter.PrivPager = tbPrivPager.Text;
					mitarbeiter.Email = tbEmail.Text;
					mitarbeiter.PrivEmail = tbPrivEmail.Text;
					mitarbeiter.Web = tbWeb.Text;
					mitarbeiter.ImageData = passbild.ImageData;
					mitarbeiter.AktSchichtModell = ucSM.SchichtModell;
					mitarbeiter.EintrittsDatum = dateEintritt.ZephirValue;
					mitarbeiter.AustrittsDatum = dateAustritt.ZephirValue;
					mitarbeiter.Schicht = (Betriebskalendar)cobSchichtArt.SelectedItem;
					mitarbeiter.MaxÜberstunden = tbÜberstunden.Value;
					// The flag starts true and is cleared only when a shift model is set but no
					// starting shift is chosen. In that case a hint is shown, the time-recording
					// tab is selected and the method returns false.
					schichtWurdeGewaehlt = true;
					if (mitarbeiter.Schicht == null && mitarbeiter.AktSchichtModell != null)
					{
						MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie vor dem Speichern eine Schicht mit der die Einsatzplanung angefangen wird."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
						tcFormular.SelectedTab = tabPageZeiterfassung;
						schichtWurdeGewaehlt = false;
						return false;
					}
					if (schichtWurdeGewaehlt)
					{
						// For an existing record whose entry or exit date differs from the values
						// captured earlier, Arbeitshistorie.Löschen is called with the new dates
						// before Save.
						if (!mitarbeiter.IsNew)
						{
							if (mitarbeiter.AustrittsDatum != tempAustrittsDatum || mitarbeiter.EintrittsDatum != tempEintrittsDatum)
							{
								mitarbeiter.Arbeitshistorie.Löschen(mitarbeiter.EintrittsDatum, mitarbeiter.AustrittsDatum);
							}
						}
						mitarbeiter.Save();
					}
					else
					{
						return false;
					}

				}
                else
                {
					speichern = true;
                }

				// After a successful pass the PPS checkbox is protected, in the same way
				// SetProtected does for a checked box.
				cbPPS.Protected = true;
				UpdateListViewItem();
                this.UpdateButtons();

			}
            catch(ApplicationException ex)
			{
				// Resetting `speichern` here means the next save attempt runs the full validation
				// and Save path again.
				speichern = true;
				ZephirEvents.Notification(ex, Translate("Eingabefehler"));
				return false;
            }

			return true;
        }

        /// <summary>
        /// Adjusts the toolbar buttons first. Without full access for the current role, it then
        /// protects the document control and the text box. None of the tab-lock methods sets
        /// Protected back to false.
        /// </summary>
        protected void tabPageDokumenteSchreibgeschützt()
        {
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);

            if (!User.Current.RolePermission(this.AktRolle, RoleAccess.FullAccess))
            {
                this.docControl1.Protected = true;
                this.tbText.Protected = true;
            }
        }

        /// <summary>
        /// Without full access for the current role, the appointments and contacts controls are
        /// protected once the buttons have been adjusted.
        /// </summary>
        protected void tabPageKontakteSchreibgeschützt()
        {
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);

            if (!User.Current.RolePermission(this.AktRolle, RoleAccess.FullAccess))
            {
                this.ucTermine.Protected = true;
                this.ucKontakte.Protected = true;
            }
        }

        /// <summary>
        /// Without full access, every listed control on the personnel tab is protected, including
        /// the personnel number, names, phone fields and PPS checkbox.
        /// </summary>
        protected void tabPagePersonalSchreibgeschützt()
        {
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);

            if (!User.Current.RolePermission(this.AktRolle, RoleAccess.FullAccess))
            {
                this.ucKategorienListe.Protected = true;
                this.tbEmail.Protected = true;
                this.cobPagerVorw.Protected = true;
                this.cobFaxVorw.Protected = true;
                this.cobHandyVorw.Protected = true;
                this.cobVorw.Protected = true;
                this.tbPager.Protected = true;
                this.tbHandy.Protected = true;
                this.tbFax.Protected = true;
                this.tbTel.Protected = true;
                this.ucBereich.Protected = true;
                this.cbPPS.Protected = true;
                this.tbPersonalNummer.Protected = true;
                this.tbMatchcode.Protected = true;
                this.passbild.Protected = true;
                this.cobPersonenGruppe.Protected = true;
                this.cobFunktion.Protected = true;
                this.cobTitel.Protected = true;
                this.cobAnrede.Protected = true;
                this.tbVorname.Protected = true;
                this.tbNachname.Protected = true;
            }
        }

        /// <summary>
        /// Without full access, the private contact fields, address, birth, entry and exit dates
        /// and the relatives list are protected.
        /// </summary>
        protected void tabPageVertraulichesSchreibgeschützt()
        {
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);

            if (!User.Current.RolePermission(this.AktRolle, RoleAccess.FullAccess))
            {
                this.tbPrivHandy.Protected = true;
                this.cobPrivVorw.Protected = true;
                this.tbPrivFax.Protected = true;
                this.tbWeb.Protected = true;
                this.tbPrivEmail.Protected = true;
                this.tbPrivTel.Protected = true;
                this.cobPrivPagerVorw.Protected = true;
                this.linkEmailPriv.Protected = true;
                this.linkWeb.Protected = true;
                this.tbPrivPager.Protected = true;
                this.cobPrivFaxVorw.Protected = true;
                this.cobPrivHandyVorw.Protected = true;
                this.ucAnschrift.Protected = true;
                this.textBox10.Protected = true;
                this.comboBox5.Protected = true;
                this.tbGeburtsort.Protected = true;
                this.cobFamilienstand.Protected = true;
                this.dateAustritt.Protected = true;
                this.dateEintritt.Protected = true;
                this.dateGeburtstag.Protected = true;
                this.cobAustrittsGrund.Protected = true;
                this.lvAngehörige.Protected = true;
            }
        }

        /// <summary>
        /// Without full access, the qualification and shift-model lists, overtime limit, shift type
        /// and shift-model picker are protected.
        /// </summary>
        protected void tabPageZeiterfassungSchreibgeschützt()
        {
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);

            if (!User.Current.RolePermission(this.AktRolle, RoleAccess.FullAccess))
            {
                this.lvQualifikation.Protected = true;
                this.lvSchichtModell.Protected = true;
                this.tbÜberstunden.Protected = true;
                this.cobSchichtArt.Protected = true;
                this.ucSM.Protected = true;
            }
        }

        /// <summary>
        /// Rewrites the visible cells of one relatives row from the Angehöriger stored in its Tag.
        /// A null row is ignored.
        /// </summary>
        private void UpdateAngehörigeItem(ListViewItem Lvi)
        {
            if (Lvi == null)
            {
                return;
            }
            Angehöriger A = (Angehöriger)Lvi.Tag;
            // Each cell is addressed by its column header's Index rather than a fixed position.
            // The row must already have a sub-item for every column, or the indexer throws.
            Lvi.SubItems[chStatus.Index].Text = A.Status;
            Lvi.SubItems[chNachname.Index].Text = A.Nachname;
            Lvi.SubItems[chVorname.Index].Text = A.Vorname;
            Lvi.SubItems[chStraße.Index].Text = A.anschrift.Straße;
            Lvi.SubItems[chPostfach.Index].Text = A.anschrift.Postfach;
            Lvi.SubItems[chPLZ.Index].Text = A.anschrift.Plz;
            Lvi.SubItems[chOrt.Index].Text = A.anschrift.Ort;
            Lvi.SubItems[chLand.Index].Text = A.anschrift.Landname;
            Lvi.SubItems[chBundesland.Index].Text = A.anschrift.Bundesland;
            Lvi.SubItems[chTelefon.Index].Text = A.Telefon;
            // A missing birthday is shown as an empty cell instead of a formatted date.
            Lvi.SubItems[chGeburtstag.Index].Text = (A.Geburtstag != null) ? A.Geburtstag.Date.ToShortDateString() : "";
            Lvi.SubItems[chEmail.Index].Text = A.Email;
            Lvi.SubItems[chAnmerkungen.Index].Text = A.Anmerkungen;
        }
        /// <summary>
        /// Base state: save and discard need a modified or new record. Delete is never allowed for
        /// PersID 1 or for unsaved records. Move needs a saved record and the right to edit.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Save and discard need a loaded record that is modified or new.
            bool buttonsEnabled = this.mitarbeiter != null && (this.mitarbeiter.Modified || this.mitarbeiter.IsNew);

            this.tsVerwerfen.Enabled = buttonsEnabled;
            this.tsSpeichern.Enabled = buttonsEnabled;
            this.tsNeu.Enabled = true;
            // Edit is offered only outside edit mode. The group-box branches below can set it
            // again from the selected row.
            this.tsBearbeiten.Enabled = (this.mitarbeiter != null && !this.editiermodus);
            this.tsLöschen.Enabled = (this.mitarbeiter != null && this.mitarbeiter.PersID != 1 && !this.mitarbeiter.IsNew);
            this.tsKopieren.Enabled = this.mitarbeiter != null;
            this.tsVerschieben.Enabled = this.mitarbeiter != null && !this.mitarbeiter.IsNew && PermSet.Edit;
            this.miVerschieben.Enabled = this.mitarbeiter != null && !this.mitarbeiter.IsNew && PermSet.Edit;

            // Only the first matching branch applies, in this order: departed-only filter,
            // qualifications, relatives, loans, alternative wages, planning.
            if (this.mitarbeiter != null)
            {
                // While only departed employees are shown, New is disabled and none of the
                // group-box overrides run.
                if(ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked) {
                    tsNeu.Enabled = false;
                }
                else if (this.editiermodus == true && this.QualiGroupBox.Activated)
                {
                    // With a group box active in edit mode, New is always enabled. Delete stays
                    // off until a row with a Tag is selected, and Edit then follows the same Tag
                    // test.
                    this.tsNeu.Enabled = true;
                    this.tsLöschen.Enabled = false;

                    if (this.lvQualifikation.SelectedItems.Count > 0) {

                        tsLöschen.Enabled = lvQualifikation.SelectedItems[0].Tag != null;
                        tsBearbeiten.Enabled = lvQualifikation.SelectedItems[0].Tag != null;
                    }
                }
                else if (this.editiermodus == true && this.AngehörigeGroupBox.Activated)
                {
                    this.tsNeu.Enabled = true;
                    this.tsLöschen.Enabled = false;

                    if (this.lvAngehörige.SelectedItems.Count > 0) {

                        tsLöschen.Enabled = lvAngehörige.SelectedItems[0].Tag != null;
                        tsBearbeiten.Enabled = lvAngehörige.SelectedItems[0].Tag != null;
                    }
                }
                else if (this.editiermodus == true && this.AusleiheGroupBox.Activated)
                {
                    this.tsNeu.Enabled = true;
                    this.tsLöschen.Enabled = false;

                    if (this.lvAusleihe.SelectedItems.Count > 0) {

                        // For loans, selecting a tagged row enables Edit only, and Delete stays
                        // disabled.
                        tsBearbeiten.Enabled = lvAusleihe.SelectedItems[0].Tag != null;
                    }
                }
                else if (this.editiermodus == true && this.AlternativeLohnGroupBox.Activated)
                {
                    this.tsNeu.Enabled = true;
                    this.tsLöschen.Enabled = false;

                    if (this.lvAlternativeLohn.SelectedItems.Count > 0) {

                        this.tsLöschen.Enabled = lvAlternativeLohn.SelectedItems[0].Tag != null;
                        this.tsBearbeiten.Enabled = lvAlternativeLohn.SelectedItems[0].Tag != null;
                    }
                }
                else if (this.editiermodus == true && this.PlanungGroupBox.Activated)
                {
                    this.tsNeu.Enabled = true;
                    this.tsLöschen.Enabled = false;

                    if (this.lvSchichtModell.SelectedItems.Count > 0) {

                        this.tsLöschen.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
                        this.tsBearbeiten.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
                    }

                }
            }

            // These two calls run last, after every branch above has set its states.
            PrepareButtons(suche);
            ButtonsAnpassen(this.ucSuchPanel.ActiveListView, this.tsBearbeiten);
        }
    }
}
