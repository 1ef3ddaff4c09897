/*
 * Handles the evaluation side of the fine-scheduling form: its handlers keep user settings,
 * message filter checkboxes, the material overview and the date and month selectors in step, and
 * trigger reloads, message refreshes or status evaluation. Paired checkbox handlers use *_Enabled
 * flags, so that when one handler sets the other box, the other box's logic does not run again.
 * Several handlers return early while isLoading is set, so code that sets this flag can change
 * control values without triggering them. Month navigation and the date fields clamp values to
 * FSLeitstand.MINDATE and MAXDATE, and the month handlers write the result into monat and jahr
 * before calling StatusAuswerten. überführen writes the simulated assignments to the database and
 * then empties the simulation data set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using NPlot.Windows;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.BugReporterDialoge;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public partial class FLSFein : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Loads the material overview for aktAuftrag only when the quantity tab is visible and
        /// ucMengen is cleared, so a repeat call is a no-op until something clears the control. The
        /// checked radio button picks the evaluation type, and if none is checked nothing is
        /// loaded.
        /// </summary>
        private void MengenÜbersichtAnzeigen(bool progressbar)
        {
            if (tabControlTop.SelectedTab == tabMengenübersicht && ucMengen.IsCleared && aktAuftrag != null)
            {
                // The progress dialog is optional so that callers which already show one can pass
                // false.
                if (progressbar) ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
                try
                {
                if (rbStueckliste.Checked)
                {
                    ucMengen.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.StrukturStückliste);
                }
                else if (rbMengeliste.Checked)
                {
                    ucMengen.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.MengenStückliste);
                }
                else if (rbLageruebersicht.Checked)
                {
                    ucMengen.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.LagerÜbersicht);
                }
                else if (rbLagerstruktur.Checked)
                {
                    ucMengen.FertigungsauftragAnzeigen(aktAuftrag, Enumerations.MengenAuswertArt.LagerStrukturÜbersicht);
                }
                }
                finally
                {
                    // Runs in finally so the progress dialog is closed even when loading throws.
                    if (progressbar) ProgressDialogAsync.DisposeProgressbar();
                }
            }
        }

        /// <summary>
        /// Keeps only the digits 0 to 9 and parses them, ignoring every other character. For
        /// example "FA-00123" gives "00123" and returns 123. No digits, or a digit string too long
        /// for Int32, makes TryParse fail and the result is 0.
        /// </summary>
        private int Parse(string str)
        {
            int Ret = 0;
            string temp = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    temp += str[i].ToString();
                }
            }
            Int32.TryParse(temp, out Ret);
            return Ret;
        }

        private void lvZuordungen_GotFocus(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Repaints the drawing panel after the form has moved.
        /// </summary>
        private void FLSFein_Move(object sender, EventArgs e)
        {
            zeichnenPanel.Refresh();
        }

        /// <summary>
        /// Locks the year and month inputs while rbVon is checked, and the from/to date pickers
        /// while rbMonat is checked, so only the active range mode can be edited.
        /// </summary>
        private void cbMonat_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbJahr.Protected = rbVon.Checked;
            cbMonat.Protected = rbVon.Checked;
            dtVon.Protected = rbMonat.Checked;
            dtBis.Protected = rbMonat.Checked;
        }

        /// <summary>
        /// Applies the same locking as cbMonat_SelectedIndexChanged and also stores the chosen mode
        /// in userSettings.MonatJahr.
        /// </summary>
        private void rbVon_CheckedChanged(object sender, EventArgs e)
        {
            tbJahr.Protected = rbVon.Checked;
            cbMonat.Protected = rbVon.Checked;
            dtVon.Protected = rbMonat.Checked;
            dtBis.Protected = rbMonat.Checked;
            userSettings.MonatJahr = rbVon.Checked;

        }
        private void lvMeldungen_ItemActivate(object sender, EventArgs e)
        {
            // Reacts only after the plan is loaded and only to items whose Tag is an FLSagMeldung,
            // then shows the arrow for that message on the drawing panel.
            if (lvMeldungen.SelectedItems.Count > 0 && geladen && lvMeldungen.SelectedItems[0].Tag is Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FLSagMeldung)
            {
                zeichnenPanel.PfeilAnzeigen(lvMeldungen.SelectedItems[0].Tag as PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FLSagMeldung);
            }
        }
        private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void buFinden_Click(object sender, EventArgs e)
        {
            // Does nothing until the plan is loaded or while no work step is selected. tbFA_Leave
            // also calls this with null arguments to jump to a newly chosen order.
            if (lvArbeitsgänge.SelectedItems.Count == 0 || !geladen)
            {
                return;
            }
            zeichnenPanel.PfeilAnzeigen(lvArbeitsgänge.SelectedItems[0].Tag as PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.flsRessourcenbelegung);
        }

        private void lvArbeitsgänge_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbMeldungsart_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while loading, so settings restored into the checkboxes are not written
            // back. The message list is refreshed before the settings are saved.
            if (isLoading) return;
            userSettings.MeldungKritisch = cbKritisch.Checked;
            userSettings.MeldungWarnung = cbWarnung.Checked;
            userSettings.MeldungInformation = cbInfo.Checked;
            UpdateMeldungen();
            userSettings.Save();
        }

        #region Datenbankarbeiten

        /// <summary>
        /// For each row in the simulated Zuordnung table, first writes the new Von and Bis times to
        /// flsfeinterminiert, then replaces that entry's resource assignments inside a transaction:
        /// it deletes all flsfeinzuordnung rows for the ID and inserts one row for each child row
        /// of the Zuordnung_Resource relation, taking the first column as the resource header ID.
        /// Deleting before inserting means repeated runs do not duplicate assignments.
        /// </summary>
        private void überführen()
        {
            foreach (System.Data.DataRow ZuordnungDetail in this.zuordungensimuliert.Tables["Zuordnung"].Rows)
            {
                int feinID = Convert.ToInt32(ZuordnungDetail["ID"]);
                string sqlverschieben = "UPDATE flsfeinterminiert SET FLSDateVon = '" + DbTools.DateTimeToDBValue(DateTime.Parse(ZuordnungDetail["Von"].ToString())) + "', FLSDateBis = '" + DbTools.DateTimeToDBValue(DateTime.Parse(ZuordnungDetail["Bis"].ToString())) + "' WHERE FLSfeinID = " + feinID.ToString();
                User.Current.Datenbankverbindung.nonquery(sqlverschieben);

                DataRow[] res = ZuordnungDetail.GetChildRows("Zuordnung_Resource");
                dbConn.BeginTransaction();
                dbConn.DeleteMultipleRows("flsfeinzuordnung", "FEINID = " + feinID.ToString());
                foreach (DataRow zuordresource in res)
                {
                    dbConn.InsertValues("flsfeinzuordnung", new Parameter("FEINID", ZuordnungDetail["ID"]), new Parameter("RESSOURCENHEADERID", zuordresource[0]));
                }
                dbConn.Commit();
            }
            // The simulation data is emptied once every row has been written.
            zuordungensimuliert.Clear();
            return;
        }
        #endregion
        /// <summary>
        /// Gibt das Increment als Ganzzahl je nach Anzeigenmodus zurück
        /// </summary>
        public int SprungIntervalInMin
        {
            // Returns the jump step in minutes for the current display mode. Stunde_groß gives 60
            // and Stunde_klein 120. Tag_groß gives 60*24/4 = 360 (a quarter day) and Tag_klein
            // 1440. Woche_groß gives 60*24*7/2 = 5040 (half a week). Every other mode falls
            // through to a full week, 10080.
            get
            {
                Anzeigemodus.Art modus = AnzeigeModus;
                if (modus == Anzeigemodus.Art.Stunde_groß)
                    return 60;
                if (modus == Anzeigemodus.Art.Stunde_klein)
                    return 60 * 2;
                if (modus == Anzeigemodus.Art.Tag_groß)
                    return 60 * 24 / 4;
                if (modus == Anzeigemodus.Art.Tag_klein)
                    return 60 * 24;
                if (modus == Anzeigemodus.Art.Woche_groß)
                    return 60 * 24 * 7 / 2;
                return 60 * 24 * 7;
            }
        }

        /// <summary>
        /// cbVerspätet is the parent of cbVerspätet1. Unchecking the parent also unchecks the
        /// child. The setting is saved before the Enabled check, so it is still saved when
        /// cbVerspätet1's handler sets this box.
        /// </summary>
        private void cbVerspätet_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungTerminVerspätet = cbVerspätet.Checked;
                userSettings.Save();
            }
            if (!cbVerspätet_CheckedChanged_Enabled) return;

            if (!cbVerspätet.Checked && cbVerspätet1.Checked)
            {
                // The child's handler is switched off while its box is changed, so it neither runs
                // UpdateMeldungen a second time nor acts on the change.
                cbVerspätet1_CheckedChanged_Enabled = false;
                cbVerspätet1.Checked = false;
                cbVerspätet1_CheckedChanged_Enabled = true;
            }
            this.UpdateMeldungen();
        }

        /// <summary>
        /// Checking the child while the parent is unchecked checks the parent as well, so the child
        /// never stays checked alone. The parent's flag is switched off meanwhile, so only this
        /// handler refreshes the messages.
        /// </summary>
        private void cbVerspätet1_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbVerspätet1_CheckedChanged_Enabled) return;

            if (!cbVerspätet.Checked && cbVerspätet1.Checked)
            {
                cbVerspätet_CheckedChanged_Enabled = false;
                cbVerspätet.Checked = true;
                cbVerspätet_CheckedChanged_Enabled = true;
            }
            this.UpdateMeldungen();
        }

        /// <summary>
        /// Same parent and child logic as the cbVerspätet pair, applied to the delivery deadline
        /// checkboxes and the MeldungTerminDeadline setting.
        /// </summary>
        private void cbLieferdate_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungTerminDeadline = cbLieferdate.Checked;
                userSettings.Save();
            }
            if (!cbLieferdate_CheckedChanged_Enable) return;

            if (!cbLieferdate.Checked && cbLieferdate1.Checked)
            {
                cbLieferdate1_CheckedChanged_Enable = false;
                cbLieferdate1.Checked = false;
                cbLieferdate1_CheckedChanged_Enable = true;
            }
            this.UpdateMeldungen();
        }

        /// <summary>
        /// Checking cbLieferdate1 forces cbLieferdate on, mirroring cbVerspätet1_CheckedChanged.
        /// </summary>
        private void cbLieferdate1_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbLieferdate1_CheckedChanged_Enable) return;

            if (!cbLieferdate.Checked && cbLieferdate1.Checked)
            {
                cbLieferdate_CheckedChanged_Enable = false;
                cbLieferdate.Checked = true;
                cbLieferdate_CheckedChanged_Enable = true;
            }
            this.UpdateMeldungen();
        }

        private void cbSchraffieren_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only in edit mode and when not loading, and only when the box differs from the
            // stored setting. A loaded plan is then reloaded so that collisions inside a
            // production order are marked again under the new setting.
            if (base.IsLoading || !editiermodus) return;

            if (cbSchraffieren.Checked != userSettings.KollisionInFertigungsauftrag)
            {
                userSettings.KollisionInFertigungsauftrag = cbSchraffieren.Checked;
                userSettings.Save();
                if (geladen)
                    this.Neuladen();
            }
        }

        private void cbAG_CheckedChanged(object sender, EventArgs e)
        {
            // Same as cbSchraffieren_CheckedChanged, but for the setting that marks collisions
            // within a work step.
            if (base.IsLoading || !editiermodus) return;

            if (cbAG.Checked != userSettings.KollisionInArbeitsgang)
            {
                userSettings.KollisionInArbeitsgang = cbAG.Checked;
                userSettings.Save();
                if (geladen)
                    this.Neuladen();
            }
        }

        private void zephirButton1_Click(object sender, EventArgs e)
        {
            // Clears the remembered last tooltip text.
            LastToolTip = "";
        }

        private void rbStueckliste_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // button acts. Clearing ucMengen first is needed because MengenÜbersichtAnzeigen loads
            // only into a cleared control.
            if (!rbStueckliste.Checked) return;
            ucMengen.Clear();
            MengenÜbersichtAnzeigen(true);
        }

        private void rbMengeliste_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbMengeliste.Checked) return;
            ucMengen.Clear();
            MengenÜbersichtAnzeigen(true);
        }

        private void rbLageruebersicht_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbLageruebersicht.Checked) return;
            ucMengen.Clear();
            MengenÜbersichtAnzeigen(true);
        }

        private void rbLagerstruktur_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbLagerstruktur.Checked) return;
            ucMengen.Clear();
            MengenÜbersichtAnzeigen(true);
        }

        private void tbFA_Leave(object sender, EventArgs e)
        {
            // Compares digits only, so "123" and "FA-00123" count as the same order. In that case
            // the text is just reset to the full number volleNummer and nothing is reloaded.
            int newIDParsed = Parse(tbFA.Text);
            int oldIDParsed = Parse(volleNummer);
            if (newIDParsed == oldIDParsed)
            {
                tbFA.Text = volleNummer;
                return;
            }

            if (!geladen)
            {
                this.Neuladen();
            }
            int NewID = 0;
            // An empty field with an order loaded clears the current order and booking. Execution
            // then reaches the last line, which sets the text back to volleNummer.
            if (tbFA.Text == "" && aktAuftragID > 0)
            {
                SetAuftragUndBelegung(0, null);
            }
            else
            {
                NewID = Fertigungsaufträge.Fertigungsauftrag.GetFertigungsauftragID(newIDParsed);
                // A new order is accepted only if its ID is found, it has resource bookings, and
                // its status is Disponiert, Terminiert or Eingesteuert. Otherwise the field falls
                // back to volleNummer.
                if (NewID > 0 && Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.LoadRessourcenbelegungen(NewID).Count > 0)
                {
                    WindowsControlLibrary.Interfaces.FertigungsauftragStatus status = PPS.Fertigungsaufträge.Fertigungsauftrag.Status_DB(NewID);
                    if (status == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Disponiert || status == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Terminiert || status == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert)
                    {
                        SetAuftragUndBelegung(NewID, null);
                        // After switching orders, jumps to the selected work step on the drawing
                        // panel.
                        buFinden_Click(null, null);
                        return;
                    }
                }
            }
            tbFA.Text = volleNummer;
        }

        private void buLetzterToolTip_Click(object sender, EventArgs e)
        {
            // Clears the remembered last tooltip text, like zephirButton1_Click.
            LastToolTip = "";
        }

        private void cobMonat2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            // With no month selected, the previous month is reselected. isLoading is set around
            // this so the change does not re-enter this handler. Month index 0..11 maps to monat
            // 1..12.
            if (cobMonat2.SelectedIndex == -1)
            {
                isLoading = true;
                cobMonat2.SelectedIndex = (this.monat - 1);
                isLoading = false;
                return;
            }
            this.monat = cobMonat2.SelectedIndex + 1;
            this.StatusAuswerten();
        }

        private void tbJahr2_Leave(object sender, EventArgs e)
        {
            if (isLoading) return;
            // A year outside the MINDATE to MAXDATE years is rejected by putting the previous jahr
            // back into the field, and no evaluation runs.
            if (tbJahr2.Value < FSLeitstand.MINDATE.Year || tbJahr2.Value > FSLeitstand.MAXDATE.Year)
            {
                isLoading = true;
                tbJahr2.Value = this.jahr;
                isLoading = false;
                return;
            }
            this.jahr = tbJahr2.Value;
            this.StatusAuswerten();
        }

        private void buMonatZurück_Click(object sender, EventArgs e)
        {
            // isLoading stays set while the month and year controls are changed here, so their own
            // handlers do not fire StatusAuswerten in between. It is cleared just before the
            // single evaluation at the end.
            isLoading = true;
            bool alleGültig = true;
            // An invalid year or missing month is first repaired from the database server's
            // current date, with the year clamped into range. In that case the month does not step
            // back.
            if (tbJahr2.Value < FSLeitstand.MINDATE.Year || tbJahr2.Value > FSLeitstand.MAXDATE.Year)
            {
                tbJahr2.Value = Math.Max(FSLeitstand.MINDATE.Year, Math.Min(FSLeitstand.MAXDATE.Year, User.Current.Datenbankverbindung.GetDateTime().Year));
                alleGültig = false;
            }
            if (cobMonat2.SelectedIndex == -1)
            {
                cobMonat2.SelectedIndex = User.Current.Datenbankverbindung.GetDateTime().Month - 1;
                alleGültig = false;
            }
            if (alleGültig)
            {
                // Steps back one month and stops at January of the MINDATE year. January of year Y
                // becomes index 11 of year Y-1.
                if (!(tbJahr2.Value == FSLeitstand.MINDATE.Year && cobMonat2.SelectedIndex == 0))
                {
                    if (cobMonat2.SelectedIndex == 0)
                    {
                        cobMonat2.SelectedIndex = 11;
                        tbJahr2.Value--;
                    }
                    else
                    {
                        cobMonat2.SelectedIndex--;
                    }
                }
            }
            this.monat = cobMonat2.SelectedIndex + 1;
            this.jahr = tbJahr2.Value;
            isLoading = false;
            this.StatusAuswerten();
        }

        private void buMonatVor_Click(object sender, EventArgs e)
        {
            // Mirror of buMonatZurück_Click: the same repair of invalid input, then one month
            // forward.
            isLoading = true;
            bool alleGültig = true;
            if (tbJahr2.Value < FSLeitstand.MINDATE.Year || tbJahr2.Value > FSLeitstand.MAXDATE.Year)
            {
                tbJahr2.Value = Math.Max(FSLeitstand.MINDATE.Year, Math.Min(FSLeitstand.MAXDATE.Year, User.Current.Datenbankverbindung.GetDateTime().Year));
                alleGültig = false;
            }
            if (cobMonat2.SelectedIndex == -1)
            {
                cobMonat2.SelectedIndex = User.Current.Datenbankverbindung.GetDateTime().Month - 1;
                alleGültig = false;
            }
            if (alleGültig)
            {
                // Stops at December of the MAXDATE year. December (index 11) of year Y wraps to
                // index 0 of year Y+1.
                if (!(tbJahr2.Value == FSLeitstand.MAXDATE.Year && cobMonat2.SelectedIndex == 11))
                {
                    if (cobMonat2.SelectedIndex == 11)
                    {
                        cobMonat2.SelectedIndex = 0;
                        tbJahr2.Value++;
                    }
                    else
                    {
                        cobMonat2.SelectedIndex++;
                    }
                }
            }
            this.monat = cobMonat2.SelectedIndex + 1;
            this.jahr = tbJahr2.Value;
            isLoading = false;
            this.StatusAuswerten();
        }

        /// <summary>
        /// Normalises the range when the from date is left: clamps it to MINDATE..MAXDATE, keeps
        /// the to date no earlier than the from date and at most five years after it, then widens
        /// the range to whole months.
        /// </summary>
        private void dt_Von_Leave(object sender, EventArgs e)
        {
            if (dt_Von.ZephirValue == null)
                return;
            if (dt_Von.ZephirValue.Date < FSLeitstand.MINDATE)
            {
                dt_Von.ZephirValue = FSLeitstand.MINDATE;
            }
            else if (dt_Von.ZephirValue.Date > FSLeitstand.MAXDATE)
            {
                dt_Von.ZephirValue = FSLeitstand.MAXDATE;
            }
            if (dt_Bis.ZephirValue != null && dt_Bis.ZephirValue.Date < dt_Von.ZephirValue.Date)
            {
                dt_Bis.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date);
            }
            if (dt_Bis.ZephirValue != null && dt_Bis.ZephirValue.Date > dt_Von.ZephirValue.Date.AddYears(5))
            {
                dt_Bis.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date.AddYears(5));
            }
            // Moves the from date to the first of its month: AddDays(1 - Day) turns day 17 into
            // day 1.
            dt_Von.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date.AddDays(1 - dt_Von.ZephirValue.Date.Day));
            if (dt_Bis.ZephirValue != null)
                dt_Bis.ZephirValue = new ZephirDate((dt_Bis.ZephirValue.Date.AddMonths(1)).AddDays(-(dt_Bis.ZephirValue.Date.AddMonths(1)).Day));
        }

        /// <summary>
        /// Mirror of dt_Von_Leave, driven by the to date: the from date is pulled down to it or
        /// raised to five years before it, then both are widened to whole months.
        /// </summary>
        private void dt_Bis_Leave(object sender, EventArgs e)
        {
            if (dt_Bis.ZephirValue == null)
                return;
            if (dt_Bis.ZephirValue.Date < FSLeitstand.MINDATE)
            {
                dt_Bis.ZephirValue = FSLeitstand.MINDATE;
            }
            else if (dt_Bis.ZephirValue.Date > FSLeitstand.MAXDATE)
            {
                dt_Bis.ZephirValue = FSLeitstand.MAXDATE;
            }
            if (dt_Von.ZephirValue != null && dt_Bis.ZephirValue.Date < dt_Von.ZephirValue.Date)
            {
                dt_Von.ZephirValue = new ZephirDate(dt_Bis.ZephirValue.Date);
            }
            if (dt_Von.ZephirValue != null && dt_Bis.ZephirValue.Date > dt_Von.ZephirValue.Date.AddYears(5))
            {
                dt_Von.ZephirValue = new ZephirDate(dt_Bis.ZephirValue.Date.AddYears(-5));
            }
            if (dt_Von.ZephirValue != null)
                dt_Von.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date.AddDays(1 - dt_Von.ZephirValue.Date.Day));
            dt_Bis.ZephirValue = new ZephirDate((dt_Bis.ZephirValue.Date.AddMonths(1)).AddDays(-(dt_Bis.ZephirValue.Date.AddMonths(1)).Day));
        }

        /// <summary>
        /// Reads the selection of each filter control into an ID, with 0 where nothing is chosen.
        /// </summary>
        private void buAuswerten_Click(object sender, EventArgs e)
        {

            // Doppeltes Drücken verhindern, wegen asynchronem Betrieb
            if (buAuswerten.Enabled == false)
                return;
            buAuswerten.Enabled = false;

            Planung.Arbeitsgänge.Arbeitsgang ag = ucArbeitsgang.Arbeitsgang;
            int agID = 0;
            if (ag != null)
                agID = ag.ID;

            Fertigungsaufträge.Fertigungsauftrag fa = ucFerigungsauftrag.Fertigungsauftrag;
            int faID = 0;
            if (fa != null)
                faID = ucFerigungsauftrag.AuftragID;

            WaWi.Belege.Interfaces.IBeleg beleg = ucBeleg.Beleg;
            int belegID = 0;
            if (beleg != null)
                belegID = ((IDatabaseRow)beleg).ID;

            WaWi.Geschäftspartner.Kunden k = ucKunde.Kunde;
            int kundeID = 0;
            if (k != null)
                kundeID = ucKunde.KundenID;

            var m = ucMaschine.Ressource;

            int maschineID = 0;
            if (m != null)
                maschineID = ((IDatabaseRow)m).ID;

            // Artikelvariante
            int teilVarID = 0;
            Planung.Technologien.Technologie teil = ucTechnologie.Technologie;
            if (teil != null)
            {
                // For a technology, the ID of its base article's default variant is used, not the
                // technology itself.
                teilVarID = teil.BasisArtikel.DefaultVariante.ID;
            }

            try
            {
                ProgressDialogAsync.StartProgressbar(ParentForm, Sprachtools.Translate("Auswertung wird geladen..."));
                ProgressDialogAsync.DisposeProgressbar();
            }
            catch (Exception ex)
            {
                // On failure the progress dialog is closed and the four result lists are emptied
                // before the error is shown, so no partial results remain.
                ProgressDialogAsync.DisposeProgressbar();
                lvAG.Items.Clear();
                lvFA.Items.Clear();
                lvMO.Items.Clear();
                lvBelege.Items.Clear();

                using (ErrorDialog errord = new ErrorDialog(ex, Sprachtools.S_Fehler, Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten.")))
                {
                    errord.ExitOnButtonClick = false;
                    errord.ShowDialog(this);
                }
            }
            // The button is re-enabled on both the success path and the error path.
            buAuswerten.Enabled = true;
        }
        #region Komponenten- Designer generierter Code
        /// <summary>
        /// Die benutzten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only when called from Dispose and not from the
            // finaliser.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
