/*
 * Sets up and loads the fine-scheduling planning board form. Init builds the toolbar, list views
 * and labels, and reads planning state from an FLShilfsklasse instance. BenutzereinstellungenLaden
 * turns the stored user settings, or a preset range, into the filter controls.
 * BenutzereinstellungenSpeichern writes those controls back. Neuladen reads the filters through
 * ErmittleAnzeigeZeitFenster and rebuilds the drawing panel's rows from assignments, time
 * bookings, interruptions and absences; LadenAuftragbezogen does the same for one production order
 * and its sub-orders. Speichern, Bearbeiten, UpdateButtons and the focus and tab handlers keep the
 * edit state, the toolbar and the panel in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Organisationseinheiten;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Technologien.Controls;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public partial class FLSFein : ZephirBaseForm2
    {
        /// <summary>
        /// Builds the form after InitializeComponent; the isLoading flag is held true during most
        /// of the setup so handlers that check it can tell setup changes apart from user input.
        /// </summary>
        private void Init()
        {
            InitializeComponent();
            // Everything after this reads User.Current, so without a logged-in user the form keeps
            // only its designer components.
            if (User.Current == null)
                return;

            // Resets LeitstandNutzereinstellungen before any settings are read for this form.
            LeitstandNutzereinstellungen.Reset();
            isLoading = true;
            cbMonat.Items.AddRange( WindowsControlLibrary.Belege.Monat.GetValues() );
            cobMonat2.Items.AddRange( WindowsControlLibrary.Belege.Monat.GetValues() );
            this.InitZephirBaseClass(null, this.tabControlTop, false);
            // plantafel holds the planning state that Datensatz, Speichern, Bearbeiten and
            // UpdateButtons all read; UpdateButtons disables every button while it is null.
            plantafel = new FLShilfsklasse();
            this.Editiermodus(this.lesemodus && plantafel.Editiermodus); // lesemodus ist eventuell durch base.InitZephirBaseClass schon geändert worden.

            // The quantity evaluation control is created and placed in code, inside the quantity
            // overview tab.
            ucMengen = new MengenAuswertControl();
            this.tabMengenübersicht.Controls.Add(ucMengen);
            ucMengen.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            ucMengen.Location = new System.Drawing.Point(280, 22);
            ucMengen.Name = "ucMengen";
            ucMengen.Protected = false;
            ucMengen.Size = new System.Drawing.Size(716, 123);
            ucMengen.TabIndex = 7;

            InitListViewSort();
            this.zeichnenPanel.parentForm = this;

            // Removes the base toolbar's new, discard, delete and save buttons; Speichern is
            // reached through tsSpeichernAlle instead.
            this.toolStripBase.Items.Remove(this.tsNeu);
            this.toolStripBase.Items.Remove(this.tsVerwerfen);
            this.toolStripBase.Items.Remove(this.tsLöschen);
            this.toolStripBase.Items.Remove(this.tsSpeichern);
            this.toolStripBase.Items.Insert(0, this.tsLaden);
            // Each Insert at Count - 2 lands right after the item inserted before it, so the added
            // buttons keep this order and stay ahead of the toolbar's last two items.
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsSpeichernAlle);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsRedo);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsUndo);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsAuftragEinplanen);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsGrößerRes);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsKleinerRes);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsKleinerZeit);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsGrößerZeit);
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 2, tsEinstellungen);
            // Count - 3 places the print button directly in front of tsEinstellungen, the item
            // inserted just above.
            toolStripBase.Items.Insert(toolStripBase.Items.Count - 3, tsDrucken);

            // These stay hidden even though UpdateButtons still changes their Enabled state from
            // plantafel.Modified.
            this.tsRedo.Visible = false;
            this.tsUndo.Visible = false;
            this.tsSpeichernAlle.Visible = false;
            this.zeichnenPanel.BreiteBalken = this.userSettings.RessourceGrossAnsicht;
            // Exactly one of the two resource size buttons stays visible.
            // BenutzereinstellungenSpeichern derives RessourceGrossAnsicht from which one that is.
            if (this.zeichnenPanel.BreiteBalken) 
                this.tsGrößerRes.Visible = false;
            if (!this.zeichnenPanel.BreiteBalken) 
                this.tsKleinerRes.Visible = false;
            this.tsDrucken.Visible = true;
            this.zeichnenPanel.AnzeigeObjekte = anzeigeobjekte;
            // The panel's search-selection button is offered only outside read mode.
            this.zeichnenPanel.buAuswahlFinden.Visible = !lesemodus;

            // geladen stays false until the first load, so Neuladen starts from the server time
            // instead of the panel's current position.
            this.geladen = false;

            this.dtGoto.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
            this.ucMaschine.Typ = StrukturTyp.Maschine;
            this.EinplanAuftrag = null;
            // Overwrites the value stored by the earlier Editiermodus call, this time without the
            // lesemodus term, because the Editiermodus override only stores its argument in this
            // field.
            this.editiermodus = plantafel.Editiermodus;
            this.splitterTop.Offset = -2;
            panelMKritisch.BackgroundImage = imageList1.Images[0];
            panelWarnug.BackgroundImage = imageList1.Images[1];
            panelInfo.BackgroundImage = imageList1.Images[2];
            isLoading = false;

            // The two context menu entries are inserted at positions 1 to 3 together with the
            // separator, after the list view's existing first entry.
            miAuftragAusschließen = new MenuItem(Sprachtools.Translate("Auftrag löschen"), new EventHandler(miAuftragAusschließen_Click));
            miOptimieren = new MenuItem(Sprachtools.Translate("Zuordnung(en) einplanen"), new EventHandler(miOptimieren_Click));

            lvZuordungen.ContextMenu.MenuItems.Add(1, miAuftragAusschließen);
            lvZuordungen.ContextMenu.MenuItems.Add(2, miOptimieren);
            lvZuordungen.ContextMenu.MenuItems.Add(3, this.miSeparator1);
            this.GotFocus += new EventHandler(FLSFein_GotFocus);
            this.LostFocus += new EventHandler(FLSFein_LostFocus);
            lvZuordungen.GotFocus += new EventHandler(lvZuordungen_GotFocus);

            // Cleared here; Neuladen and LadenAuftragbezogen create it on the first load and only
            // move its range after that.
            LeitstandGlobal = null;

            // Builds numeric format strings from the configured decimal places, e.g. 2 decimals
            // give "n2".
            NKSpreis = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString();
            NKSmenge = "n" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigenMinNKS_PPS.ToString();
            // Each currency label shows the currency code, or the short name if the code is an
            // empty string.
            zephirLabel43.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel30.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel26.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel24.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            zephirLabel20.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            chSTsollks.Text = Sprachtools.Translate("{0}/h Soll", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            chSTplanks.Text = Sprachtools.Translate("{0}/h Plan", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);

            UpdateButtons();
        }

        /// <summary>
        /// Enters edit mode on request. Nothing happens if the board is already in edit mode or the
        /// user lacks edit permission.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (plantafel.Editiermodus || !base.PermSet.Edit)
                return;
            try
            {
                // When plantafel.QueryEditmode returns true, the mask is reloaded through
                // MaskenLaden, which runs Neuladen, so editing starts from the current database
                // state.
                if (plantafel.QueryEditmode())
                {
                    this.MaskenLaden();
                }

                this.Editiermodus(plantafel.Editiermodus);
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught and shown as a notification; other
                // exceptions reach the caller.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Save, undo and redo follow plantafel.Modified. Edit is enabled only outside edit mode,
        /// and scheduling an order or opening the settings only inside it.
        /// </summary>
        protected override void UpdateButtons()
        {
            if( plantafel != null )
            {
                tsSpeichernAlle.Enabled = plantafel.Modified;
                tsBearbeiten.Enabled = !plantafel.Editiermodus;
                tsRedo.Enabled = plantafel.Modified;
                tsUndo.Enabled = plantafel.Modified;
                tsAuftragEinplanen.Enabled = plantafel.Editiermodus;
                tsEinstellungen.Enabled = plantafel.Editiermodus;
            }
            else
            {
                tsSpeichernAlle.Enabled = false;
                tsBearbeiten.Enabled = false;
                tsRedo.Enabled = false;
                tsUndo.Enabled = false;
                tsAuftragEinplanen.Enabled = false;
                tsEinstellungen.Enabled = false;
            }
        }

        /// <summary>
        /// Public entry point to the protected UpdateButtons, for callers outside the class
        /// hierarchy.
        /// </summary>
        public void Updatebuttons()
        {
            UpdateButtons();
        }

        /// <summary>
        /// Assigns the sort type of each list view column. Each array is sized by the column count
        /// and indexed by the column's Index, so columns left out keep the enum's default value.
        /// </summary>
        private void InitListViewSort()
        {
            var sorting = new ZephirColumnTypes[lvMeldungen.Columns.Count];
            sorting[chSymbol.Index] = ZephirColumnTypes.InitInt;
            sorting[chText.Index] = ZephirColumnTypes.InitString;
            sorting[chArt.Index] = ZephirColumnTypes.InitString;
            sorting[chBetroffen.Index] = ZephirColumnTypes.InitString;
            lvMeldungen.SetColumnTypes(sorting);

            // This array and the next are passed to SetColumnTypes of their list views as well.
            sorting = new ZephirColumnTypes[lvArbeitsgänge.Columns.Count];
            // The position column is sorted as a date, while the target quantity is sorted as
            // text.
            sorting[chPosition.Index] = ZephirColumnTypes.InitDate;
            sorting[chNummer.Index] = ZephirColumnTypes.InitString;
            sorting[chAG.Index] = ZephirColumnTypes.InitString;
            sorting[chSollMenge.Index] = ZephirColumnTypes.InitString;
            lvArbeitsgänge.SetColumnTypes(sorting);

            sorting = new ZephirColumnTypes[lvZuordungen.Columns.Count];
            sorting[chZRAuftrag.Index] = ZephirColumnTypes.InitString;
            sorting[chArbeitsgang.Index] = ZephirColumnTypes.InitString;

            sorting[chArbeitsgangNr.Index] = ZephirColumnTypes.InitString;
            sorting[chPos.Index ] = ZephirColumnTypes.InitString;
            sorting[chHinweis.Index ] = ZephirColumnTypes.InitString;
            // Customer and document number columns are sorted as numbers rather than text.
            sorting[chKunde.Index ] = ZephirColumnTypes.InitNumberClear;
            sorting[chBelegNr.Index ] = ZephirColumnTypes.InitNumberClear;
            sorting[chSoll.Index ] = ZephirColumnTypes.InitString;
            lvZuordungen.SetColumnTypes(sorting);
        }

        /// <summary>
        /// Loads the user settings into the filter and display controls. In read mode, the settings
        /// for ID 0 are loaded instead of the current user's.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            userSettings = LeitstandNutzereinstellungen.GetNutzereinstellungen(lesemodus ? 0 : User.Current.ID);
            // The first set flag wins, in the order time bookings, shift models, absences; if none
            // is set, anzeigeobjekte keeps its previous value.
            if (userSettings.ZeiterfassungAnzeigen)
                anzeigeobjekte = FLSAnzeigeObjekte.ZEITERFASSUNGEN;
            else if (userSettings.SchichtmodellAnzeigen)
                anzeigeobjekte = FLSAnzeigeObjekte.SCHICHTMODELLE;
            else if (userSettings.AbwesenheitAnzeigen)
                anzeigeobjekte = FLSAnzeigeObjekte.ABWESENHEITEN;

            rbSchichtModelle.Checked = userSettings.SchichtmodellAnzeigen;
            rbAbwesenheiten.Checked = userSettings.AbwesenheitAnzeigen;
            rbZeiterfassung.Checked = userSettings.ZeiterfassungAnzeigen;

            cbInfo.Checked = userSettings.MeldungInformation;
            cbKritisch.Checked = userSettings.MeldungKritisch;
            cbWarnung.Checked = userSettings.MeldungWarnung;
            cbSchraffieren.Checked = userSettings.KollisionInFertigungsauftrag;
            cbAG.Checked = userSettings.KollisionInArbeitsgang;
            cbVerspätet.Checked = userSettings.MeldungTerminVerspätet;
            cbLieferdate.Checked = userSettings.MeldungTerminDeadline;

            ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
            ucWerkbereich.AllowNullSelect = true;

            // Sets a work area only for a stored ID above 0, so the selection stays empty
            // otherwise, which AllowNullSelect permits.
            if (userSettings.WerkbereichID > 0)
            {
                ucWerkbereich.Organisationseinheit = Werkbereich.GetWerkbereich(userSettings.WerkbereichID);
                werkbereich = userSettings.WerkbereichID;
            }
            DateTime jetzt = User.Current.Datenbankverbindung.GetDate();
            DateTime von;
            // With no stored start date, the range starts on the 1st of the current month, or of
            // the previous month during the month's first six days. For example, on 3 March the
            // start is 1 February, and on 10 March it is 1 March.
            if (userSettings.VonDatum != DateTime.MinValue)
                von = userSettings.VonDatum;
            else
            {
                von = new DateTime(jetzt.Year, jetzt.Month, 1);
                if (jetzt.Day < 7)
                    von = von.AddMonths(-1);
            }
            DateTime bis;
            if (userSettings.BisDatum != DateTime.MinValue)
                bis = userSettings.BisDatum;
            else
            {
                // With no stored end date, the range ends on the last day of the current month.
                // With fewer than 7 days left, it moves to the end of the month after that. For
                // example, on 28 March the end is 31 March, then plus 20 days is 20 April, so the
                // end becomes 30 April.
                bis = new DateTime(jetzt.Year, jetzt.Month, DateTime.DaysInMonth(jetzt.Year, jetzt.Month));
                if (bis.Day - jetzt.Day < 7)
                {
                    bis = bis.AddDays(20);
                    bis = new DateTime(bis.Year, bis.Month, DateTime.DaysInMonth(bis.Year, bis.Month));
                }
            }

            // A preset start date replaces both stored and default dates. Both dates are first
            // pulled just inside MINDATE and MAXDATE. The end is then kept between 14 days and
            // MAXYEARS years after the start, so a start of 1 May with an end of 5 May gives an
            // end of 15 May. The preset end is only checked when a preset start exists.
            if (voreinstVon != DateTime.MinValue)
            {
                if (voreinstVon < FSLeitstand.MINDATE)
                    voreinstVon = FSLeitstand.MINDATE.AddDays(1);
                else if (voreinstVon > FSLeitstand.MAXDATE)
                    voreinstVon = FSLeitstand.MAXDATE.AddDays(-1);
                if (voreinstBis < FSLeitstand.MINDATE)
                    voreinstBis = FSLeitstand.MINDATE.AddDays(1);
                else if (voreinstBis > FSLeitstand.MAXDATE)
                    voreinstBis = FSLeitstand.MAXDATE.AddDays(-1);
                 
                if(voreinstBis < voreinstVon.AddDays(14) )
                     voreinstBis = voreinstVon.AddDays(14);
                 else if (voreinstBis > voreinstVon.AddYears(FSLeitstand.MAXYEARS))
                     voreinstBis = voreinstVon.AddYears(FSLeitstand.MAXYEARS);

                von = voreinstVon;
                bis = voreinstBis;
            }

            // The same range goes into both pairs of date fields.
            dtVon.ZephirValue = new ZephirDate(von);
            dtBis.ZephirValue = new ZephirDate(bis);

            dt_Von.ZephirValue = new ZephirDate(von);
            dt_Bis.ZephirValue = new ZephirDate(bis);

            jahr = (userSettings.Jahr != 0 ? userSettings.Jahr : jetzt.Year);
            // The settings store the month 1-based, with 0 meaning unset, and the combo box is
            // 0-based. So a stored 3 selects index 2, and 0 selects the current month.
            monat = (userSettings.Monat != 0 ? userSettings.Monat - 1 : jetzt.Month - 1);
            cbMonat.SelectedIndex = cobMonat2.SelectedIndex = monat;
            tbJahr.Text = tbJahr2.Text = jahr.ToString();

            rbMonat.Checked = userSettings.MonatJahr;
            rbVon.Checked = !userSettings.MonatJahr;
            zeitskalenlösungIndex = userSettings.ZeitanzeigeModus;
            cbTimer.Checked = userSettings.TimerAN;
        }

        /// <summary>
        /// Writes the filter controls back into the user settings and saves them.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            // While an order-specific view is loaded, nothing is saved, because
            // LadenAuftragbezogen has overwritten the dates, the range mode and the timer checkbox
            // with that order's values.
            if (aktAuftrag != null)
                return;
            base.BenutzereinstellungenSpeichern();
            userSettings.SchichtmodellAnzeigen = rbSchichtModelle.Checked;
            userSettings.AbwesenheitAnzeigen = rbAbwesenheiten.Checked;
            userSettings.ZeiterfassungAnzeigen = rbZeiterfassung.Checked;
            Werkbereich bereich = (Werkbereich)ucWerkbereich.Organisationseinheit;
            userSettings.WerkbereichID = bereich == null ? 0 : bereich.ID;
            userSettings.VonDatum = dtVon.ZephirValue != null ? dtVon.ZephirValue.Date : DateTime.MinValue;
            userSettings.BisDatum = dtBis.ZephirValue != null ? dtBis.ZephirValue.Date : DateTime.MinValue;
            userSettings.MonatJahr = rbMonat.Checked;

            userSettings.TimerAN = cbTimer.Checked;
            userSettings.ZeitanzeigeModus = zeitskalenlösungIndex;
            userSettings.Jahr = tbJahr.Value;
            // An empty month selection (-1) is stored as 0, which the next load treats as the
            // current month.
            userSettings.Monat = cbMonat.SelectedIndex + 1;

            // Stores true when the enlarge button is hidden, matching Init, where the wide-bar
            // setting hides that button.
            userSettings.RessourceGrossAnsicht = this.tsGrößerRes.Visible ? false : true;
            userSettings.Save();
        }

        /// <summary>
        /// Converts a screen point to list view coordinates. Returns true only while the Vorrat tab
        /// is shown and the point lies inside the list view's bounds.
        /// </summary>
        internal bool CursorOverListView(Point bildschrimKoordinaten)
        {
            Point ppt = lvZuordungen.PointToClient(bildschrimKoordinaten);
            return (this.tabControlTop.SelectedTab == this.tabVorrat && ppt.X >= 0 && ppt.Y >= 0 && ppt.X < lvZuordungen.Width && ppt.Y < lvZuordungen.Height);
        }

        /// <summary>
        /// Replays a drop onto the assignment list as a left-button mouse-up at the converted
        /// point, with a null sender. dragCount is set to FSLeitstand.DRAGPIXEL first, so the
        /// handler runs with that count.
        /// </summary>
        internal void DropOnListView(Point bildschrimKoordinaten)
        {
            dragCount = FSLeitstand.DRAGPIXEL;
            Point ppt = lvZuordungen.PointToClient(bildschrimKoordinaten);
            lvZuordungen_MouseUp(null, new MouseEventArgs( MouseButtons.Left, 1, ppt.X, ppt.Y, 0));
        }

        protected override void Drucken()
        {
            try
            {
                zeichnenPanel.Print(false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void MaskenLaden()
        {
            Neuladen();
        }

        /// <summary>
        /// Reloads the whole board for the selected work area and time window.
        /// </summary>
        protected override void Neuladen()
        {
            try
            {
                // If reloading the current assignment throws anything, the assignment is dropped
                // and the board still loads.
                if (AktuelleZuordnung != null)
                    AktuelleZuordnung.Reload();
            }
            catch
            {
                AktuelleZuordnung = null;
            }
            // The previous isLoading value is restored afterwards, so this method also works when
            // it is called during setup.
            bool il = isLoading;
            isLoading = true;
            
            
            cbSchraffieren.Checked = userSettings.KollisionInFertigungsauftrag;
            cbAG.Checked = userSettings.KollisionInArbeitsgang;

            isLoading = il;
            // The stored interval is in minutes and the timer needs milliseconds, e.g. 5 becomes
            // 300000.
            timerAutoLoad.Interval = userSettings.TimerInterval * 60000;
            zeichnenPanel.Nutzereinstellung = userSettings;
            // After the first load, the view returns to the time it showed before. Before that, it
            // starts at the server time. This is read before the time window below is reset.
            DateTime aktDatum = (geladen) ? zeichnenPanel.GetGezeigteZeit() : User.Current.Datenbankverbindung.GetDateTime();

            // Runs before the loads below, so the panel's start and end are set from the current
            // filters before AnzeigeVonLokal and AnzeigeBisLokal are read.
            ErmittleAnzeigeZeitFenster();

            geladen = true;
            Werkbereich bereich = (Werkbereich)ucWerkbereich.Organisationseinheit;
            werkbereich = bereich == null ? 0 : bereich.ID ;
            lvZuordungen.Items.Clear();
            lvRessourcen.Items.Clear();

            LadeVorhandeZuordnungen();

            try
            {
                ProgressDialogAsync.StartProgressbar(this.ParentForm, Sprachtools.Translate("Leitstand wird geladen..."));

                // Builds the rows from fine-scheduled assignments of the work area in the window,
                // plus time bookings, interruptions and absences in the same window. The null
                // order list means the view is not limited to particular orders. Interruptions and
                // absences get zeichnenPanel.Objekte as it is when the arguments are evaluated,
                // before ZeilenErzeugen runs.
                zeichnenPanel.ZeilenErzeugen(
                    AnzeigeModus,
                    werkbereich,
                    feinzuordnung.LadeEinträge(
                        zeichnenPanel.AnzeigeVonLokal,
                        zeichnenPanel.AnzeigeBisLokal,
                        meldungenListe, Suchtyp, werkbereich,
                        ZuordnungStatus.FEINTERMINIERT,
                        userSettings),
                    FLSZeitErfassung.LadeEinträgeSortiert(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal),
                    FLSUnterbrechungObjekt.LadeUnterbrechungen(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal, zeichnenPanel.Objekte),
                    FLSAbwesenheitObjekt.LadeAbwesenheiten(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal, zeichnenPanel.Objekte),
                    null,
                    userSettings);

                zeichnenPanel.SetGezeigteZeit(aktDatum, false);
                zeichnenPanel.ZeitLeisteZeichnen(AnzeigeModus);
                // Creates the shared scheduler once, and on later loads only moves its display
                // range.
                if (LeitstandGlobal == null)
                    LeitstandGlobal = new FSLeitstand(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal);
                else
                    LeitstandGlobal.SetAnzeigeStartUndEnde(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal);
                UpdateMeldungen();
            }
            finally
            {
                // Closes the progress bar even on failure. Neuladen has no catch, so errors reach
                // the caller.
                ProgressDialogAsync.DisposeProgressbar();
            }
            zeichnenPanel.Refresh();
        }

        /// <summary>
        /// Shows only one production order, together with all its sub-orders found recursively, in
        /// the small hourly display mode and without a work area.
        /// </summary>
        private void LadenAuftragbezogen(Fertigungsauftrag auftrag)
        {
            try
            {
                zeichnenPanel.Nutzereinstellung = userSettings;
                aktAuftrag = auftrag;
                ArrayList arrRB = aktAuftrag.GetRessourcenBelegungen(true, true);
                IList<int> aufträge = new List<int>();
                foreach (Fertigungsauftrag item in aktAuftrag.UnteraufträgeRekursiv)
                {
                    aufträge.Add(item.ID);
                }
                aufträge.Add(aktAuftrag.ID);

                // An order with no resource allocations shows nothing new, but aktAuftrag is
                // already set, and the finally block still runs on this return.
                if (arrRB.Count == 0)
                    return;

                // The first and last allocations in the list bound the view: one hour before the
                // first one starts and one day after the last one ends. For example, a first
                // allocation starting at 08:00 gives a start of 07:00, and the goto field is set
                // back to 08:00.
                DateTime von = (arrRB[0] as Ressourcenbelegung).DateVon.AddHours(-1);
                DateTime bis = (arrRB[arrRB.Count - 1] as Ressourcenbelegung).DateBis.AddDays(1);

                dtVon.ZephirValue = new ZephirDate(von);
                dtBis.ZephirValue = new ZephirDate(bis);
                // Switches the filters to the date range and turns the timer checkbox off, so the
                // form shows this order's range.
                rbVon.Checked = true;
                dtGoto.ZephirValue = new ZephirDate(von.AddHours(1));
                cbTimer.Checked = false;
                zeichnenPanel.InitStartUndEndZeit(von, bis);
                geladen = true;
                lvZuordungen.Items.Clear();

                ProgressDialogAsync.StartProgressbar(this.ParentForm, Sprachtools.Translate("Leitstand wird geladen..."));
                zeichnenPanel.ZeilenErzeugen(Anzeigemodus.Art.Stunde_klein,
                    0, feinzuordnung.LadeEinträgeFA(aufträge,meldungenListe,userSettings),
                    FLSZeitErfassung.LadeEinträgeFA(aufträge),
                    FLSUnterbrechungObjekt.LadeUnterbrechungen(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal, zeichnenPanel.Objekte),
                    FLSAbwesenheitObjekt.LadeAbwesenheiten(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal, zeichnenPanel.Objekte),
                    aufträge, zeichnenPanel.Nutzereinstellung);
                zeichnenPanel.SetGezeigteZeit(von, false);
                zeichnenPanel.ZeitLeisteZeichnen(Anzeigemodus.Art.Stunde_klein);
                if (LeitstandGlobal == null)
                    LeitstandGlobal = new FSLeitstand(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal);
                else
                    LeitstandGlobal.SetAnzeigeStartUndEnde(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal);
            }
            catch (Exception ex)
            {
                // Errors are shown as a notification instead of being passed on as in Neuladen.
                ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Laden aufgetreten.") + "\r\n" + ex.Message);
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
            zeichnenPanel.Refresh();
        }

        /// <summary>
        /// Returns false without a planning state. Otherwise it saves, clears the modified entries,
        /// reloads the whole mask and refreshes the buttons. Any exception is shown and returns
        /// false.
        /// </summary>
        protected override bool Speichern()
        {
            if (plantafel == null)
                return false;

            try
            {
                plantafel.Save();
                plantafel.DeleteModified();
                this.MaskenLaden();
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Derives the display window from the filters and passes it to the panel. The end date is
        /// exclusive.
        /// </summary>
        private void ErmittleAnzeigeZeitFenster()
        {
            DateTime von;
            DateTime bis;
            if (rbMonat.Checked)
            {
                // With no month selected, January is used. The year field's leave handler runs
                // before tbJahr.Value is read.
                if (cbMonat.SelectedIndex == -1)
                    cbMonat.SelectedIndex = 0;
                tbJahr_Leave(null, null);
                int month = 1 + cbMonat.SelectedIndex;
                von = new DateTime(tbJahr.Value, month, 1);
                // Month mode covers the whole month: index 2 gives a start of 1 March and an end
                // of 1 April in the entered year.
                bis = von.AddMonths(1);
            }
            else
            {
                // A missing date is filled in before the values are read. With both missing, the
                // current month is used. Without a start, the 1st of the end date's month is used.
                // Without an end, the last day of the start date's month is used.
                if (dtVon.ZephirValue == null && dtBis.ZephirValue == null)
                {
                    DateTime jetzt = User.Current.Datenbankverbindung.GetDate();
                    dtVon.ZephirValue = new ZephirDate(new DateTime(jetzt.Year, jetzt.Month, 1));
                    dtBis.ZephirValue = new ZephirDate(new DateTime(jetzt.Year, jetzt.Month, DateTime.DaysInMonth(jetzt.Year, jetzt.Month)));
                }
                else if (dtVon.ZephirValue == null)
                    dtVon.ZephirValue = new ZephirDate(new DateTime(dtBis.ZephirValue.Date.Year, dtBis.ZephirValue.Date.Month, 1));
                else if (dtBis.ZephirValue == null)
                    dtBis.ZephirValue = new ZephirDate(new DateTime(dtVon.ZephirValue.Date.Year, dtVon.ZephirValue.Date.Month, DateTime.DaysInMonth(dtVon.ZephirValue.Date.Year, dtVon.ZephirValue.Date.Month)));

                // Both date fields' leave handlers run before the values are read.
                dtVon_Leave(null, null);
                dtBis_Leave(null, null);

                von = dtVon.ZephirValue.Date;
                // One day is added so that the end date shown in the field is included in the
                // window.
                bis = dtBis.ZephirValue.Date.AddDays(1);
            }
            zeichnenPanel.InitStartUndEndZeit(von, bis);
        }

        private void NeuZeichnen()
        {
            zeichnenPanel.ZeitLeisteZeichnen(AnzeigeModus);
            zeichnenPanel.Refresh();
        }

        /// <summary>
        /// Only stores the flag. The toolbar state is set by UpdateButtons, which reads
        /// plantafel.Editiermodus.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            editiermodus = editable;
        }

        /// <summary>
        /// The display's filters (work area, dates, month, year) stay open after the base has protected the fields on load;
        /// the mask protects nothing in its edit mode either.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(panel4, true);
        }
        /// <summary>
        /// The form's record is the planning state itself, so the base class works on plantafel.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return plantafel;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            tabControlTop.SelectedIndex = 0;
            base.OnClosing (e);
        }

        private void RefreshPanel(object sender, EventArgs e)
        {
            zeichnenPanel.Refresh();
        }

        /// <summary>
        /// Focus changes repaint the panel and clear any pending drag and drop.
        /// </summary>
        private void FLSFein_GotFocus(object sender, EventArgs e)
        {
            zeichnenPanel.Refresh();
            ResetDragDrop();
        }

        private void FLSFein_LostFocus(object sender, EventArgs e)
        {
            ResetDragDrop();
        }

        /// <summary>
        /// On a tab change, repaints the panel, clears drag and drop, and reapplies the current
        /// order and assignment. The evaluation and status tabs get their layout refreshed, and the
        /// status tab is evaluated again.
        /// </summary>
        private void tabControlTop_SelectedIndexChanged(object sender, EventArgs e)
        {
            zeichnenPanel.Refresh();
            ResetDragDrop();
            SetAuftragUndBelegung(aktAuftragID, aktZuordnung);

            if (tabControlTop.SelectedTab == this.tabAuswertung)
                this.tabAuswertung_Resize(null, null);
            if (tabControlTop.SelectedTab == this.tabStatus)
            {
                gbStatus_Resize(null, null);
                StatusAuswerten();
            }
            UpdateButtons();
        }

        private void buGoto_Click(object sender, EventArgs e)
        {
            GotoTime(true);
        }

   }
}
