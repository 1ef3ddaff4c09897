/*
 * Drives the working-time form for whichever record is loaded: a staff member (personal) or a temp
 * worker (leiharbeiter). The toolbar overrides (new, delete, edit, discard, save) pass each
 * command to the entry handler of the first activated group box. They act only when a row is
 * selected there where the command needs one. UpdateButtons then recomputes every button from the
 * record's unsaved state, the form's edit mode and the selected list rows. The filter radio
 * handlers for attendances keep one choice checked by hand, lock or unlock the date and combo
 * inputs, refill the month combo from the month closings of the chosen year and reload the
 * attendance list. They share state through the fields personal, leiharbeiter, editiermodus,
 * bearbeiten, geladen, zeitkontogeladen, strMonat, strJahr and AnwesenheitenLaden_Aktiv.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
    public partial class ArbeitszeitFormular : ZephirBaseForm
    {
        /// <summary>
        /// Puts the form into its nothing-selected state. It leaves edit mode, clears the mask
        /// unless pageflag is set, hides the "no entries" labels and empties the period labels.
        /// Both record references are dropped before UpdateButtons runs, so it finds neither record
        /// and enables no record-bound command.
        /// </summary>
        private void KeinPersonalAusgewählt()
        {
            BearbeitenVerlassen(true);
            if (!pageflag)
                this.LeereMaskeLaden(this);
            laKeineFehlzeiten.Visible = false;
            laKeineKrankmeldung.Visible = false;
            laKeineUrlaube.Visible = false;
            lalfdMonat.Text = "";
            lafolgeMonat.Text = "";
            lalaufJahr.Text = "";
            laFolgeJahr.Text = "";
            personal = null;
            leiharbeiter = null;
            bearbeiten = false;
            UpdateButtons();
        }

        /// <summary>
        /// The group boxes are tested in a fixed order and the first activated one wins. With none
        /// activated, the search panel's list is the active one.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                if (AnwesenheitenGroupBox.Activated)
                    return lvAnwesenheiten;
                if (UrlaubGroupBox.Activated)
                    return lvUrlaub;
                if (KrankmeldGroupBox.Activated)
                    return lvKrankmeldung;
                if (FehlzeitenGroupBox.Activated)
                    return lvFehlzeiten;
                return ucSuchPanel.ArbeitszeitListView;
            }
        }
        /// <summary>
        /// Reads the current user's role on every access, so a role change takes effect without
        /// reloading the form.
        /// </summary>
        bool isAdmin
        {
            get
            {
                return Benutzerverwaltung.User.Current.IsInRole("1D");
            }
        }

        Color WarnFarbe(bool flag)
        {
            if (flag)
                return Color.Red;
            return Color.Black;
        }

        /// <summary>
        /// Only a staff member can get new entries, and only in edit mode. A temp worker gets
        /// nothing here. Only the first activated group box gets the new entry, and the buttons are
        /// refreshed afterwards.
        /// </summary>
        protected override void Neu()
        {
            if (!buNeu.Enabled)
                return;
            if (personal != null)
            {
                if (editiermodus && UrlaubGroupBox.Activated)
                {
                    UrlaubNeu();
                    UpdateButtons();
                    return;
                }
                if (editiermodus && KrankmeldGroupBox.Activated)
                {
                    KrankmeldungNeu();
                    UpdateButtons();
                    return;
                }
                if (editiermodus && FehlzeitenGroupBox.Activated)
                {
                    FehlzeitNeu();
                    UpdateButtons();
                    return;
                }
                if (editiermodus && AnwesenheitenGroupBox.Activated)
                {
                    AnwesenheitNeu();
                    UpdateButtons();
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes the selected row of the activated group's list and needs that list to have a
        /// selection. A temp worker can only delete attendances. Unlike Neu, no UpdateButtons call
        /// follows here.
        /// </summary>
        protected override void Löschen()
        {
            if (!buLöschen.Enabled)
                return;
            if (personal != null)
            {
                if (editiermodus && UrlaubGroupBox.Activated && lvUrlaub.SelectedItems.Count != 0)
                {
                    UrlaubLöschen();
                    return;
                }
                if (editiermodus && KrankmeldGroupBox.Activated && lvKrankmeldung.SelectedItems.Count != 0)
                {
                    KrankmeldungLöschen();
                    return;
                }
                if (editiermodus && FehlzeitenGroupBox.Activated && lvFehlzeiten.SelectedItems.Count != 0)
                {
                    FehlzeitLöschen();
                    return;
                }
                if (editiermodus && AnwesenheitenGroupBox.Activated && lvAnwesenheiten.SelectedItems.Count != 0)
                {
                    AnwesenheitenLöschen();
                    return;
                }
            }
            else if (leiharbeiter != null && (editiermodus && AnwesenheitenGroupBox.Activated && lvAnwesenheiten.SelectedItems.Count != 0))
            {
                AnwesenheitenLöschen();
                return;
            }
        }

        /// <summary>
        /// Each guard ends the call silently. The form must be extended and have a record, the last
        /// month closing must check out, a booking month must exist, and the record must still be
        /// active.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!this.Extended || leiharbeiter == null && personal == null)
                return;
            if (!buBearbeiten.Enabled)
                return;
            if (!LetzterMonatabschlussPrüfen())
                return;
            if (keinBuchungsmonat) return;
            if (personal != null && !personal.NochAktiv)
                return;
            if (leiharbeiter != null && !leiharbeiter.NochAktiv)
                return;

            try
            {
                // In edit mode with a row selected in an activated list, only that entry is edited
                // and the method returns. Otherwise the whole record is put into edit mode.
                if (personal != null)
                {
                    if (editiermodus && UrlaubGroupBox.Activated && lvUrlaub.SelectedItems.Count != 0)
                    {
                        UrlaubBearbeiten();
                        return;
                    }
                    if (editiermodus && KrankmeldGroupBox.Activated && lvKrankmeldung.SelectedItems.Count != 0)
                    {
                        KrankmeldungBearbeiten();
                        return;
                    }
                    if (editiermodus && FehlzeitenGroupBox.Activated && lvFehlzeiten.SelectedItems.Count != 0)
                    {
                        FehlzeitBearbeiten();
                        return;
                    }
                    if (editiermodus && AnwesenheitenGroupBox.Activated && lvAnwesenheiten.SelectedItems.Count != 0)
                    {
                        AnwesenheitBearbeiten();
                        return;
                    }
                    // A record already in edit mode stops here. MaskenLaden runs in this branch
                    // only when QueryEditmode returns true, but the form-level steps below follow
                    // either way.
                    if (personal.Editiermodus)
                        return;
                    if (personal.QueryEditmode())
                        MaskenLaden();
                }
                else
                {
                    if (leiharbeiter != null)
                    {
                        if (editiermodus && AnwesenheitenGroupBox.Activated && lvAnwesenheiten.SelectedItems.Count != 0)
                        {
                            AnwesenheitBearbeiten();
                            return;
                        }
                        if (leiharbeiter.Editiermodus)
                            return;
                        if (leiharbeiter.QueryEditmode())
                            MaskenLaden();
                    }
                }

                // Switches the form into edit mode and protects its controls. Setting geladen
                // after the reload keeps tcFormular_SelectedIndexChanged from loading the mask
                // again on the next tab change.
                Editiermodus(true);
                SetProtected();
                this.bearbeiten = true;
                MaskenLaden();
                this.geladen = true;
                UpdateButtons();
            }
            catch (Exception exc)
            {
                // Any exception from the edit path is reported through a notification with a
                // translated caption and is not passed on.
                ZephirEvents.Notification(exc, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bearbeiten"));
            }
        }

        /// <summary>
        /// Rejects the loaded record's changes. Buttons are refreshed before the mask is reloaded
        /// from the reverted record.
        /// </summary>
        protected override void Verwerfen()
        {
            if (!buVerwerfen.Enabled)
                return;
            if (personal != null)
            {
                personal.Reject();
            }
            else
            {
                if (leiharbeiter != null)
                    leiharbeiter.Reject();
            }
            bearbeiten = false;
            UpdateButtons();
            this.MaskenLaden();
        }

        /// <summary>
        /// Returns false only when the button is disabled or validation of the tab control fails.
        /// For a temp worker nothing is saved before the carry-over block, yet the method still
        /// returns true.
        /// </summary>
        protected override bool Speichern()
        {
            if (!buSpeichern.Enabled)
                return false;

            if (!ValidateAllControls(tcFormular))
                return false;
            if (personal != null)
            {
                // The vacation day counts are copied from the text boxes into the record just
                // before Save, so values typed since loading are stored with it.
                personal.AnzUtage = tbUrlaubstage.Value;
                personal.Zusatzurlaub = tbZusatzurlaub.Value;
                personal.Save();
            }

            // Carry-over values are written only when the carry-over tab is part of the tab
            // control.
            if (tcFormular.Contains(tpVortrag))
            {
                if (personal != null)
                {
                    // A new carry-over object bound to this person is made only when none exists.
                    // Otherwise the existing vortragsdaten field is updated as it stands.
                    if (Vortragsdaten.Vortrag(personal).Count == 0)
                        vortragsdaten = new Vortragsdaten(personal);
                    vortragsdaten.urlausbvortrag = tbUrlaubsvotrag.Value;
                    vortragsdaten.stundenvortrag = tbStundenvortrag.Value;
                    // The sick-day carry-over goes straight to the personal row matched by PersID,
                    // outside personal.Save and the carry-over object.
                    personal.dbConn.UpdateValues("personal", "PersID=" + personal.PersID, new Parameter("krankVortrag", tbKrankentageVortrag.Value));
                    vortragsdaten.Save();
                }
                else if (leiharbeiter != null)
                {
                    if (Vortragsdaten.Vortrag(leiharbeiter).Count == 0)
                        vortragsdaten = new Vortragsdaten(leiharbeiter);
                    vortragsdaten.stundenvortrag = tbStundenvortrag.Value;
                    vortragsdaten.urlausbvortrag = tbUrlaubsvotrag.Value;
                    vortragsdaten.Save();
                }
                // Recomputes the vacation account and sick statistics so that they reflect the
                // just-saved carry-over values.
                UpdateUrlaubskonto();
                UpdateKrankenStatistik();
            }
            return true;
        }

        protected override void Drucken()
        {
            Druck();
        }

        /// <summary>
        /// Overridden with an empty body, so quick print does nothing on this form.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Overridden with an empty body, so copy does nothing on this form.
        /// </summary>
        protected override void Kopieren()
        {
        }

        /// <summary>
        /// Save and discard are enabled only while the loaded record is modified or new. New, copy
        /// and delete start disabled, and edit starts enabled outside edit mode for an active
        /// record.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool flag = false;
            if (personal != null)
                flag = personal.Modified || personal.IsNew;
            else if (leiharbeiter != null)
                flag = leiharbeiter.Modified || leiharbeiter.IsNew;
            buKopieren.Enabled = false;
            buNeu.Enabled = false;
            buBearbeiten.Enabled = !editiermodus && (leiharbeiter != null && leiharbeiter.NochAktiv || personal != null && personal.NochAktiv);
            buLöschen.Enabled = false;
            buSpeichern.Enabled = flag;
            buVerwerfen.Enabled = flag;
            if (personal != null)
            {
                // For a staff member this replaces the NochAktiv check above, so edit is enabled
                // outside edit mode even for an inactive person. Bearbeiten still refuses such a
                // person.
                buBearbeiten.Enabled = !editiermodus;
                // The lists are checked in order, so a selection in a later list overrides the
                // values set for an earlier one. A row with a null Tag disables both delete and
                // edit.
                if (editiermodus && lvUrlaub.SelectedItems.Count > 0)
                {
                    buLöschen.Enabled = lvUrlaub.SelectedItems[0].Tag != null;
                    buBearbeiten.Enabled = lvUrlaub.SelectedItems[0].Tag != null;
                }
                if (editiermodus && lvKrankmeldung.SelectedItems.Count > 0)
                {
                    buLöschen.Enabled = lvKrankmeldung.SelectedItems[0].Tag != null;
                    buBearbeiten.Enabled = lvKrankmeldung.SelectedItems[0].Tag != null;
                }
                if (editiermodus && lvFehlzeiten.SelectedItems.Count > 0)
                {
                    buLöschen.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
                    buBearbeiten.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
                }
                if (editiermodus && lvAnwesenheiten.SelectedItems.Count > 0)
                {
                    // GetType must equal Anwesenheit exactly, so a Tag of any other type,
                    // subclasses included, leaves delete and edit off.
                    buLöschen.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));
                    buBearbeiten.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));
                }
            }
            if (leiharbeiter != null)
            {
                buBearbeiten.Enabled = !editiermodus;
                if (editiermodus && lvAnwesenheiten.SelectedItems.Count > 0)
                {
                    // For a temp worker, delete accepts any non-null Tag, while edit still needs
                    // an Anwesenheit.
                    buLöschen.Enabled = lvAnwesenheiten.SelectedItems[0].Tag != null;
                    buBearbeiten.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));
                }
            }
            // PrepareButtons sees the row-based values set above. Afterwards, edit mode forces
            // edit off, which overrides those row-based edit values.
            base.PrepareButtons(false);
            if (editiermodus)
                buBearbeiten.Enabled = false;
        }

        /// <summary>
        /// When Speicherabfrage returns false, the selection change is ignored and the current
        /// record stays loaded.
        /// </summary>
        private void ArbeitszeitListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Speicherabfrage()) return;
            if (ucSuchPanel.ArbeitszeitListView.SelectedItems.Count > 0)
            {
                // Unless pageflag is set, the form leaves edit mode and both loaded flags are
                // cleared, so the next tab change reloads the mask and time account.
                if (!pageflag)
                {
                    Editiermodus(false);
                    this.geladen = false;
                    this.zeitkontogeladen = false;
                }
                // The row Tag must be an int, since it is cast directly and passed on as the
                // selected record's key.
                this.PersonalAusgewählt((int)ucSuchPanel.ArbeitszeitListView.SelectedItems[0].Tag);
            }
            else
                this.KeinPersonalAusgewählt();
            UpdateButtons();
        }

        /// <summary>
        /// Only an admin can change this field, for a staff member, while it is unprotected. The
        /// carried-over vacation is subtracted before storing. For example, entering 12 with a
        /// carry-over of 2 stores RestVJ as 10. The value is saved at once, not on Speichern.
        /// </summary>
        private void tbRestVJ_Leave(object sender, EventArgs e)
        {
            if (!tbRestVJ.Protected && isAdmin && personal != null)
            {
                personal.RestVJ = tbRestVJ.Value - Vortragsdaten.VortragUrlaub(personal);
                personal.SaveUrlaub();
                UpdateUrlaubskonto();
            }
        }

        /// <summary>
        /// Guarded by tbRestVJ's Protected flag, not this box's. The change in forfeited days is
        /// moved into RestVJ: old 3, new 5 lowers RestVJ by 2. The difference must be computed
        /// before verfallenerUrl is overwritten.
        /// </summary>
        private void tbVerfallen_Leave(object sender, EventArgs e)
        {
            if (!tbRestVJ.Protected && isAdmin && personal != null)
            {
                personal.RestVJ += personal.verfallenerUrl - tbVerfallen.Value;
                personal.verfallenerUrl = tbVerfallen.Value;
                personal.SaveUrlaub();
                UpdateUrlaubskonto();
            }
        }

        /// <summary>
        /// Activating a row in the search list runs the same path as the edit button.
        /// </summary>
        private void ArbeitszeitListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Print menu entries are addressed by position, so the menu needs at least three items.
        /// Entry 0 is hidden on the absences tab. Entry 1 is hidden on the vacation and absences
        /// tabs. Entry 2 is shown only on the time-account tab.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tcFormular.SelectedTab == tpUrlaub || tcFormular.SelectedTab == tpFehlzeiten)
            {
                if (tcFormular.SelectedTab == tpFehlzeiten)
                    buDrucken.DropDownMenu.MenuItems[0].Visible = false;
                else
                    buDrucken.DropDownMenu.MenuItems[0].Visible = true;
                buDrucken.DropDownMenu.MenuItems[1].Visible = false;
            }
            else
            {
                buDrucken.DropDownMenu.MenuItems[0].Visible = true;
                buDrucken.DropDownMenu.MenuItems[1].Visible = true;
            }
            if (tcFormular.SelectedTab == tpZeitkonto)
            {
                buDrucken.DropDownMenu.MenuItems[2].Visible = true;
            }
            else
                buDrucken.DropDownMenu.MenuItems[2].Visible = false;
            if (tcFormular.SelectedTab == tpProjektstunden || tcFormular.SelectedTab == tpVortrag)
            {
                buDrucken.Enabled = false;
            }
            else
            {
                buDrucken.Enabled = true;
            }
            // The condition reduces to this: the mask is not loaded yet, or the time-account tab
            // is selected and its account is not loaded yet.
            if (bearbeiten && !geladen || (!geladen || tcFormular.SelectedTab == tpZeitkonto && !zeitkontogeladen))
                MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
        /// Fills the month combo for the year set by the year radios. Current year is jabJahr + 1,
        /// following year is jabJahr + 2, and the chosen year comes from parsing cobJahr's text,
        /// which throws on non-numeric text. When both records are set, the temp worker's values
        /// are read last and win.
        /// </summary>
        private void ComboMonateLaden()
        {
            cobMonat.Items.Clear();
            int[] monate; int jahr = 0;
            int currmonat = 0;
            if (personal != null)
            {
                if (raLfdJahr.Checked)
                    jahr = (personal.jabJahr + 1);
                else if (raFolgejahr.Checked)
                    jahr = (personal.jabJahr + 2);
                else if (raAuswahlJahr.Checked && cobJahr.Text.Length > 0)
                    jahr = int.Parse(cobJahr.Text);
                // currmonat is the month after the last closing. For a March closing it is 4. For
                // a December closing it is 1, so the check below looks for month 0.
                currmonat = personal.dtAbschlussmonat.AddMonths(1).Month;
            }
            if (leiharbeiter != null)
            {
                if (raLfdJahr.Checked)
                    jahr = (leiharbeiter.JabJahr) + 1;
                else if (raFolgejahr.Checked)
                    jahr = (leiharbeiter.JabJahr) + 2;
                else if (raAuswahlJahr.Checked && cobJahr.Text.Length > 0)
                    jahr = int.Parse(cobJahr.Text);
                currmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1).Month;
            }
            // jahr stays 0 when no year radio applies or the year text is empty, and the combo is
            // then left empty.
            if (jahr <= 2)
                return;
            monate = Monatsabschluss.AlleAbschlüsseDesJahres(jahr);
            if (monate != null)
            {
                // Adds month names by position: for n closings it adds the first n names of
                // monatsNamen, whatever month numbers the array holds.
                for (int i = 0; i < monate.Length; i++)
                {
                    string monat = monatsNamen[i];
                    if (!cobMonat.Items.Contains(monat))
                        cobMonat.Items.Add(monat);
                }
                // If the month before currmonat is among the closings, the next open month is
                // appended. Example: closings 1–3 with currmonat 4 add April.
                foreach (int monat in monate)
                {
                    if (monat == currmonat - 1)
                    {
                        ComboMonatEinfügen(currmonat);
                    }
                }
                // Selects the last entry. With no entries this sets -1, which clears the
                // selection.
                cobMonat.SelectedIndex = cobMonat.Items.Count - 1;
            }
            else
            {
                // With no closings for the year, only the current month from the database server's
                // date is offered.
                ComboMonatEinfügen(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Month);
                cobMonat.SelectedIndex = cobMonat.Items.Count - 1;
            }
        }

        /// <summary>
        /// Adds the month name only when it is missing, so repeated calls leave no duplicates.
        /// </summary>
        private void ComboMonatEinfügen(int monat)
        {
            string name = MonatNummerZuName(monat);
            if (!cobMonat.Items.Contains(name))
                cobMonat.Items.Add(name);
        }

        /// <summary>
        /// AnwesenheitenLaden_Aktiv is false while the radios and combos are reset and is set back
        /// to true at the end. The year radios are read first because raAuswahlMonat_CheckedChanged
        /// may check the current-year radio when none is checked.
        /// </summary>
        private void JahrUndMonatsAuswahlAktualisieren()
        {
            AnwesenheitenLaden_Aktiv = false;
            if (raAuswahlMonat.Checked)
            {
                bool lfd = raLfdJahr.Checked;
                bool folge = raFolgejahr.Checked;
                bool zwischen = raAuswahlJahr.Checked;
                raAuswahlMonat_CheckedChanged(null, null);
                if (lfd)
                {
                    // Setting Checked to a value it already has raises no event, so the handler is
                    // called by hand when the radio is still checked.
                    if (raLfdJahr.Checked)
                        raLfdJahr_CheckedChanged(null, null);
                    else
                        raLfdJahr.Checked = true;
                }
                else if (folge)
                {
                    if (raFolgejahr.Checked)
                        raFolgejahr.Checked = true;
                    else
                        raFolgejahr_CheckedChanged(null, null);
                }
                else if (zwischen)
                {
                    if (raAuswahlJahr.Checked)
                        raAuswahlJahr.Checked = true;
                    else
                        raAuswahlJahr_CheckedChanged(null, null);
                }
            }
            // Restores the month the user last chose, by its text, after the combo was refilled.
            // strMonat and strJahr are stored by the combo and year handlers.
            if (raAuswahlMonat.Checked && strMonat != "")
            {
                if (cobMonat.SelectedIndex == -1 || cobMonat.SelectedItem.ToString() != strMonat)
                {
                    for (int i = 0; i < cobMonat.Items.Count; i++)
                    {
                        if (cobMonat.Items[i].ToString().Equals(strMonat))
                        {
                            cobMonat.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            if (raAuswahlJahr.Checked && strJahr != "")
            {
                if (cobJahr.SelectedIndex == -1 || cobJahr.SelectedItem.ToString() != strJahr)
                {
                    for (int i = 0; i < cobJahr.Items.Count; i++)
                    {
                        if (cobJahr.Items[i].ToString().Equals(strJahr))
                        {
                            cobJahr.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            AnwesenheitenLaden_Aktiv = true;
        }

        #region Filter Anwesenheiten
        /// <summary>
        /// Each filter handler acts only when its radio becomes checked and unchecks all other
        /// filter radios itself. It then locks every input this choice does not use and reloads
        /// attendances.
        /// </summary>
        private void raAktDatum_CheckedChanged(object sender, EventArgs e)
        {
            if (raAktDatum.Checked)
            {
                raAuswahlDatum.Checked = false;
                raLfdMonat.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                cobMonat.Protected = true;
                cobJahr.Protected = true;
                ucDateAnzeige.Protected = true;
                AnwesenheitenLaden();
            }
        }

        /// <summary>
        /// Only the date input is editable here. Attendances load only when a date is already set,
        /// and later dates arrive through ucDateAnzeige_ContentChanged.
        /// </summary>
        private void raAuswahlDatum_CheckedChanged(object sender, EventArgs e)
        {
            if (raAuswahlDatum.Checked)
            {
                raAktDatum.Checked = false;
                raLfdMonat.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                cobMonat.Protected = true;
                cobJahr.Protected = true;
                ucDateAnzeige.Protected = false;
                if (ucDateAnzeige.ZephirValue != null)
                    AnwesenheitenLaden();
            }
        }

        /// <summary>
        /// Reloads on every date change, whichever filter radio is checked.
        /// </summary>
        private void ucDateAnzeige_ContentChanged(object sender, EventArgs e)
        {
            AnwesenheitenLaden();
        }

        private void raLfdMonat_CheckedChanged(object sender, EventArgs e)
        {
            if (raLfdMonat.Checked)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                cobMonat.Protected = true;
                AnwesenheitenLaden();
            }
        }

        private void raFolgemonat_CheckedChanged(object sender, EventArgs e)
        {
            if (raFolgemonat.Checked)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgejahr.Checked = false;
                raLfdMonat.Checked = false;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                cobMonat.Protected = true;
                AnwesenheitenLaden();
            }
        }

        /// <summary>
        /// This handler does not load by itself. When no year radio is checked, checking the
        /// current-year radio raises its handler, which fills the months and loads. The year combo
        /// is editable only for a chosen year.
        /// </summary>
        private void raAuswahlMonat_CheckedChanged(object sender, EventArgs e)
        {
            if (raAuswahlMonat.Checked)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                if (!raLfdJahr.Checked && !raAuswahlJahr.Checked && !raFolgejahr.Checked)
                {
                    raLfdJahr.Checked = true;
                    raFolgejahr.Checked = false;
                    raAuswahlJahr.Checked = false;
                }
                ucDateAnzeige.Protected = true;
                if (raAuswahlJahr.Checked)
                    cobJahr.Protected = false;
                else
                    cobJahr.Protected = true;
                cobMonat.Protected = false;
            }
        }

        /// <summary>
        /// Remembers both combo texts for later restoration. Attendances load only when a year
        /// source exists: the chosen-year radio with a selected year, or the current or following
        /// year radio.
        /// </summary>
        private void cobMonat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobJahr.SelectedIndex > -1)
                strJahr = cobJahr.SelectedItem.ToString();
            if (cobMonat.SelectedIndex > -1)
                strMonat = cobMonat.SelectedItem.ToString();
            if (raAuswahlJahr.Checked && cobJahr.SelectedIndex >= 0 || (raLfdJahr.Checked || raFolgejahr.Checked))
            {
                AnwesenheitenLaden();
            }
        }


        /// <summary>
        /// strJahr is stored before the radios change. Checking raAuswahlMonat raises its handler,
        /// which then finds a year radio checked and leaves the year radios alone.
        /// </summary>
        private void raLfdJahr_CheckedChanged(object sender, EventArgs e)
        {
            if (cobJahr.SelectedIndex > -1)
                strJahr = cobJahr.SelectedItem.ToString();
            if (raLfdJahr.Checked)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgejahr.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                raAuswahlMonat.Checked = true;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                // raAuswahlMonat was just checked, so the month combo always ends up editable
                // here.
                if (!raAuswahlMonat.Checked)
                    cobMonat.Protected = true;
                else
                    cobMonat.Protected = false;
                // The months must be filled before loading. Selecting a month inside
                // ComboMonateLaden can raise cobMonat_SelectedIndexChanged, which with this radio
                // checked also calls AnwesenheitenLaden.
                ComboMonateLaden();

                AnwesenheitenLaden();
            }
        }

        /// <summary>
        /// Same steps as the current-year handler but for jabJahr + 2, except that strJahr is not
        /// stored first.
        /// </summary>
        private void raFolgejahr_CheckedChanged(object sender, EventArgs e)
        {
            if (raFolgejahr.Checked)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlJahr.Checked = false;
                raLfdJahr.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                raAuswahlMonat.Checked = true;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                if (!raAuswahlMonat.Checked)
                    cobMonat.Protected = true;
                else
                    cobMonat.Protected = false;
                ComboMonateLaden();

                AnwesenheitenLaden();
            }

        }
        #endregion
    }
}
