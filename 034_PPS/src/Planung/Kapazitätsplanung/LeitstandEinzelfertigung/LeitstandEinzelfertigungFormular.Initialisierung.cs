/*
 * Sets up the single-unit production control board form: it builds the designer controls, returns
 * early when no user is logged in, and applies currency labels and number formats. It then checks
 * two license counts and turns edit mode on from the terminal flag and a role permission. Next it
 * adds context menus and toolbar buttons, works out the default date window and copies the stored
 * user settings into the message and collision check boxes. Edit mode adds extra menus and
 * formats, while read-only mode locks controls and removes tabs. Finally it refreshes the machine
 * and worker tables and either fills the assignment list (edit mode) or reloads the board and
 * starts the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WaWi.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Geschäftspartner;
using CallaTia;
using PPS.Planung.Technologien;
using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
    {
        /// <summary>
        /// NurTerminal selects the terminal layout with hour, day and week buttons instead of a
        /// single Laden button, and it also forces edit mode off whatever the user's permissions
        /// are.
        /// </summary>
        void InitAlles(bool NurTerminal)
        {
            InitializeComponent();


            // With no current user the method stops right after InitializeComponent, so the form
            // keeps its designer defaults; every later step reads User.Current or this.user.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (this.user.Benutzertyp == Benutzertyp.Terminal_PPS)
            {
                this.MinimizeBox = false;
            }

            // WKZ is used when it is not empty, otherwise Kurzbez; with WKZ "EUR" the cost column
            // headers read "EUR/h Soll", "EUR/h Plan" and so on, because only the suffix goes
            // through Translate.
            string wInhalt = (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez;

            this.chSTsollks.Text = wInhalt + Sprachtools.Translate("/h Soll");

            this.chSTplanks.Text = wInhalt + Sprachtools.Translate("/h Plan");
            this.chSTprogks.Text = wInhalt + Sprachtools.Translate("/h progn.");
            this.chSTprogks.Text = wInhalt + Sprachtools.Translate("/h progn.");

            this.zephirLabel30.Text = wInhalt;
            this.zephirLabel26.Text = wInhalt;
            this.zephirLabel24.Text = wInhalt;
            this.zephirLabel20.Text = wInhalt;

            // The same permission key "53" is checked again below at module level to decide edit
            // mode; here write access only controls whether the customer field is protected.
            ucKunde.Protected = !User.Current.RolePermission("53", RoleAccess.Schreiben);

            // The format strings are "n" plus the configured number of decimal places, for example
            // 2 gives "n2", the standard .NET numeric format with group separators; the price
            // format is applied to the cost boxes in edit mode.
            this.NKSpreis = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString();
            this.NKSmenge = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenMaxNKS.ToString();

            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.LeitstandEinzelfertigung;
            LeitstandEFGlobaleEinstellungen.Reset();
            LeitstandEFNutzereinstellungen.Reset();
            // isLoading stays true while the controls below are filled and is cleared just before
            // UpdateButtons and the focus handlers are hooked up.
            this.isLoading = true;
            // The form cannot open unless both license counts are non-zero; the exception carries
            // LizenzTyp.BLFAS_ANP in either case.
            if (Lizenzen.GetLicenseCount(LizenzTyp.BLFAS_ANP) == 0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS2000R6_ANO) == 0)
                throw new CallaTia.LicenseException(LizenzTyp.BLFAS_ANP);
            this.InitZephirBaseClass(null, this.tabControl, false);
            // From here on the code branches on the editiermodus field rather than on NurTerminal,
            // so a non-terminal user without module permission gets the same restricted layout as
            // the terminal.
            this.Editiermodus(!NurTerminal && User.Current.RolePermission("53", RoleAccess.Modul));
            this.InitListViewSort();
            this.panelZeichenbereich.ParentForm = this;

            this.ucKunde.TextBoxWidth = 69;
            this.ucArbeitsgang.TextBoxWidth = 69;
            this.ucTechnologie.TextBoxWidth = 69;
            this.uc_Arbeitsgang.TextBoxWidth = 69;
            this.uc_FA.TextBoxWidth = 69;
            this.uc_Maschine.TextBoxWidth = 69;
            this.uc_Technologie.TextBoxWidth = 69;
            this.uc_Kunde.TextBoxWidth = 69;

            this.ucAufträge.BelegEditFormMDI = false;
            this.ucAngebote.BelegEditFormMDI = false;
            this.uc_Auftrag.BelegEditFormMDI = false;

            this.tsDrucken.Visible = false;
            this.tsVerwerfen.Visible = false;
            this.tsSpeichern.Visible = false;
            this.tsNeu.Visible = false;

            ContextMenu km = new ContextMenu();
            km.MenuItems.Add(new MenuItem(Sprachtools.Translate("Stundenansicht"), new System.EventHandler(miStundenansicht_Click)));
            km.MenuItems.Add(new MenuItem(Sprachtools.Translate("Tagesansicht"), new System.EventHandler(miTagesansicht_Click)));
            km.MenuItems.Add(new MenuItem(Sprachtools.Translate("Wochenansicht"), new System.EventHandler(miWochenansicht_Click)));
            // The lvLefZuordnungen menu gets a Bearbeiten item that is not kept in a field, while
            // the lvZuordnungen items below are stored so their Enabled and Visible state can be
            // changed after construction.
            this.lvLefZuordnungen.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(miBearbeiten_Click)));
            // Bearbeiten and Löschen start disabled and Auftrag löschen starts hidden, so nothing
            // can be edited before a selection exists.
            this.miBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), new System.EventHandler(miBearbeiten_Click));
            this.miBearbeiten.Enabled = false;
            this.miLöschen = new MenuItem(Sprachtools.Translate("Löschen"), new System.EventHandler(miLöschen_Click));
            this.miLöschen.Enabled = false;
            this.miAuftragLöschen = new MenuItem(Sprachtools.Translate("Auftrag löschen"), new System.EventHandler(miAuftragLöschen_Click));
            this.miAuftragLöschen.Visible = false;
            this.lvZuordnungen.ContextMenu.MenuItems.Add("-");
            this.lvZuordnungen.ContextMenu.MenuItems.Add(this.miBearbeiten);
            this.lvZuordnungen.ContextMenu.MenuItems.Add(this.miLöschen);
            this.lvZuordnungen.ContextMenu.MenuItems.Add(this.miAuftragLöschen);

            // Both fonts come from the lvLefZuordnungen font, so changing that list's font changes
            // the regular and bold variants too.
            this.regularFont = new System.Drawing.Font(this.lvLefZuordnungen.Font, System.Drawing.FontStyle.Regular);
            this.boldFont = new System.Drawing.Font(this.regularFont, System.Drawing.FontStyle.Bold);

            // Each button is inserted at index 0, so the reverse insertion order leaves Stunden,
            // Tage, Wochen as the leading toolbar items.
            if (NurTerminal)
            {
                this.tsStundenansicht.Text = Sprachtools.Translate("Stunden");
                this.tsStundenansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Stundenansicht");
                this.tsTagesansicht.Text = Sprachtools.Translate("Tage");
                this.tsTagesansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Tagesansicht");
                this.tsWochenansicht.Text = Sprachtools.Translate("Wochen");
                this.tsWochenansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Wochenansicht");


                this.toolStripBase.Items.Insert(0, this.tsWochenansicht);
                this.toolStripBase.Items.Insert(0, this.tsTagesansicht);
                this.toolStripBase.Items.Insert(0, this.tsStundenansicht);
            }
            else
            {
                this.tsLaden.Text = Sprachtools.Translate("Laden");
                this.tsLaden.ToolTipText = Sprachtools.Translate("Lädt die Ressorucenplanung");

                this.toolStripBase.Items.Insert(0, this.tsLaden);
            }
            // Each insert goes in front of the last two existing items; those two move right every
            // time, so the new buttons appear in call order and the two trailing items stay at the
            // end.
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsAuftragEinplanen);
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsAngebotEinplanen);
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsGrößerZeit);
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsKleinerZeit);
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsGrößerRes);
            // Only one of the two resource-size buttons is visible, chosen by
            // panelZeichenbereich.BreiteBalken: wide bars show only the shrink button, narrow bars
            // only the enlarge button.
            if (panelZeichenbereich.BreiteBalken)
                this.tsGrößerRes.Visible = false;
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsKleinerRes);
            if (!panelZeichenbereich.BreiteBalken)
                this.tsKleinerRes.Visible = false;
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.Count - 2, this.tsEinstellungen);
            this.tsEinstellungen.Visible = editiermodus; // kann im Terminalmodus nichts einstellen

            this.splitterTop.Offset = -2;
            this.ucAufträge.LefSuchmodus = LEFsuchmodus.nur_AUFTRAG;
            this.ucAngebote.LefSuchmodus = LEFsuchmodus.nur_AUFTRAG;
            // In edit mode the settings are loaded for the current user's ID; otherwise ID 0 is
            // used, so every read-only session shares one settings record.
            this.userSettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(this.editiermodus ? WindowsControlLibrary.Benutzerverwaltung.User.Current.ID : 0);

            this.geladen = false;
            this.cobMonat.Items.AddRange(Monat.GetValues());
            this.cobMonat2.Items.AddRange(Monat.GetValues());
            DateTime dtZeit = User.Current.Datenbankverbindung.GetDate();
            DateTime dtVon = new DateTime(dtZeit.Year, dtZeit.Month, 1);
            DateTime dtBis = new DateTime(dtZeit.Year, dtZeit.Month, System.DateTime.DaysInMonth(dtZeit.Year, dtZeit.Month));
            // Example: on 3 March the day is below 7, so the window starts on 1 February; on 27
            // March, 31 − 27 = 4 is below 7, so 31 March plus 20 days gives 20 April and the end
            // moves to 30 April.
            if (dtZeit.Day < 7)
                dtVon = dtVon.AddMonths(-1);
            if (dtBis.Day - dtZeit.Day < 7)
            {
                dtBis = dtBis.AddDays(20);
                dtBis = new DateTime(dtBis.Year, dtBis.Month, System.DateTime.DaysInMonth(dtBis.Year, dtBis.Month));
            }
            jahr = dtZeit.Year;
            monat = dtZeit.Month;
            this.tbJahr.Text = dtZeit.Year.ToString();
            this.tbJahr2.Text = dtZeit.Year.ToString();
            this.cobMonat.SelectedIndex = dtZeit.Month - 1;
            this.cobMonat2.SelectedIndex = dtZeit.Month - 1;
            // DateTime.MinValue means no preset was given. A preset start and end are each kept
            // one day inside MINDATE and MAXDATE, then the end is adjusted so the span is at least
            // 14 days and at most MAXYEARS years; for example a start of 1 January with an end of
            // 5 January becomes 1 to 15 January.
            if (this.voreinstVon != DateTime.MinValue)
            {
                if (this.voreinstVon < LeitstandEF.MINDATE)
                    this.voreinstVon = LeitstandEF.MINDATE.AddDays(1);
                else if (this.voreinstVon > LeitstandEF.MAXDATE)
                    this.voreinstVon = LeitstandEF.MAXDATE.AddDays(-1);
                if (this.voreinstBis < LeitstandEF.MINDATE)
                    this.voreinstBis = LeitstandEF.MINDATE.AddDays(1);
                else if (this.voreinstBis > LeitstandEF.MAXDATE)
                    this.voreinstBis = LeitstandEF.MAXDATE.AddDays(-1);
                if (this.voreinstBis < this.voreinstVon.AddDays(14))
                    this.voreinstBis = this.voreinstVon.AddDays(14);
                else if (this.voreinstBis > this.voreinstVon.AddYears(LeitstandEF.MAXYEARS))
                    this.voreinstBis = this.voreinstVon.AddYears(LeitstandEF.MAXYEARS);
                dtVon = this.voreinstVon;
                dtBis = this.voreinstBis;
            }
            // The same computed window is written to both the planning date fields and the order
            // filter fields dt_Von and dt_Bis.
            this.dtZeitVon.ZephirValue = (ZephirDate)dtVon;
            this.dtZeitBis.ZephirValue = (ZephirDate)dtBis;
            // Aufträge
            this.dt_Von.ZephirValue = (ZephirDate)dtVon;
            this.dt_Bis.ZephirValue = (ZephirDate)dtBis;
            // The goto field uses GetDateTime, not GetDate as the window does, so it includes the
            // current time of day.
            this.dtGoto.ZephirValue = (ZephirDate)User.Current.Datenbankverbindung.GetDateTime();
            this.cbMInfo.Checked = this.userSettings.MeldungInformation;
            this.cbMWarnung.Checked = this.userSettings.MeldungWarnung;
            this.cbMKritisch.Checked = this.userSettings.MeldungKritisch;
            this.cbMKostenAuftrag1.Checked = this.userSettings.MeldungKostenZuTeuer;
            this.cbMKostenAuslastung1.Checked = this.userSettings.MeldungKostenMaschinenauslastung;
            this.cbMPlanungAK1.Checked = this.userSettings.MeldungPlanungAK;
            this.cbMPlanungMasch1.Checked = this.userSettings.MeldungPlanungMasch;
            this.cbMPlanungELFL1.Checked = this.userSettings.MeldungPlanungELFL;
            this.cbMPlanungReihenfolge1.Checked = this.userSettings.MeldungPlanungReihenfolge;
            this.cbMTermineLieferdatum1.Checked = this.userSettings.MeldungTerminDeadline;
            this.cbMTermineVerspätet1.Checked = this.userSettings.MeldungTerminVerspätet;
            this.cbKollisionAufträge.Checked = this.userSettings.KollisionInFertigungsauftrag;
            this.cbKollisionAG.Checked = this.userSettings.KollisionInArbeitsgang;

            isLoading = false;
            UpdateButtons();
            this.GotFocus += new EventHandler(LeitstandEinzelfertigungFormular_GotFocus);
            this.LostFocus += new EventHandler(LeitstandEinzelfertigungFormular_LostFocus);

            // Aufträge
            this.ucAufträge.BelegTyp = unchecked((BelegTyp)(-2147483646));
            this.ucAngebote.BelegTyp = unchecked((BelegTyp)(-2147483647));
            this.uc_Auftrag.BelegTyp = unchecked((BelegTyp)(-2147483646));
            this.uc_Maschine.Typ = StrukturTyp.Maschine;
            
            if (this.editiermodus)
            {
                this.miMeldungAusblenden = new MenuItem(Sprachtools.Translate("Ausblenden"), new System.EventHandler(miMeldungAusblenden_Click));
                this.miMeldungEinblenden = new MenuItem(Sprachtools.Translate("Einblenden"), new System.EventHandler(miMeldungEinblenden_Click));
                this.lvMeldungen.ContextMenu.MenuItems.Add(this.miMeldungAusblenden);
                this.lvMeldungen.ContextMenu.MenuItems.Add(this.miMeldungEinblenden);
                this.panelMKritisch.BackgroundImage = this.imageList2.Images[0];
                this.panelMWarnung.BackgroundImage = this.imageList2.Images[1];
                this.panelMInfo.BackgroundImage = this.imageList2.Images[2];
                this.tlvFA.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("alle aufklappen"), new System.EventHandler(miAufklappen_Click)));
                this.tlvFA.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("alle zuklappen"), new System.EventHandler(miZuklappen_Click)));
                
                tbSollKosten.Format = this.NKSpreis;
                dbSollkosten.Format = this.NKSpreis;
                dbAuftragswert.Format = this.NKSpreis;
                dbKostenFL.Format = this.NKSpreis;
                dbGewinn.Format = this.NKSpreis;

            }
            else
            {
                // Read-only sessions whose settings hide offers get the offer filter unchecked,
                // and both filter check boxes are locked.
                if (!userSettings.AngeboteAnzeigen)
                {
                    this.cbFilterAN.Checked = false;
                    this.cbFilterAN.Protected = true;
                    this.cbFilterFA.Protected = true;
                }
                // With the message scroll panel hidden, lvMeldungen is moved to (4, 16) and
                // widened by 224 pixels, and its context menu is removed so messages cannot be
                // hidden or shown again.
                this.panelMeldungenScroll.Visible = false;
                this.lvMeldungen.Location = new System.Drawing.Point(4, 16);
                this.lvMeldungen.Width += 224;
                this.lvMeldungen.ContextMenu = null;
                // Entry is fixed to the production-order option: the three radio buttons are
                // locked and buFaEingabe is disabled, while tbFaEingabe itself is left
                // unprotected.
                this.rbFaEingabe.Checked = true;
                this.rbFaEingabe.Protected = true;
                this.rbAuftragEingabe.Protected = true;
                this.rbAngebotEingabe.Protected = true;
                this.buFaEingabe.Enabled = false;
                this.tsBearbeiten.Enabled = false;
                this.tsLöschen.Enabled = false;
                this.tsAngebotEinplanen.Enabled = false;
                this.tsAuftragEinplanen.Enabled = false;
                this.tbFaEingabe.Protected = false;
                this.ucAufträge.Protected = true;
                this.tsBearbeiten.Visible = false;
                this.tsLöschen.Visible = false;
                this.tsAuftragEinplanen.Visible = false;
                this.tsAngebotEinplanen.Visible = false;
                // The assignment, evaluation and status tabs are removed from tabControl, not just
                // hidden, in read-only mode.
                this.tabControl.TabPages.Remove(this.tabZuordnungen);
                this.tabControl.TabPages.Remove(this.tabAuswertung);
                this.tabControl.TabPages.Remove(this.tabStatus);
            }

            // The machine and worker tables are brought up to date before the worker collection is
            // loaded, so lefac also holds newly added workers.
            LEFmaschineCollection.NeueMaschinenEintragen();
            LEFmaschineCollection.PositionsnummernÜberprüfen();
            LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
            this.lefac = new LEFarbeitskraftCollection();
            this.lefac.LadeEinträge(false);
            this.lvLefZuordnungen.GotFocus += new EventHandler(lvLefZuordnungen_GotFocus);
            this.lvZuordnungen.GotFocus += new EventHandler(lvZuordnungen_GotFocus);
            // Edit mode only fills the machine assignment list, while read-only mode loads the
            // board at once and checks cbTimer.
            if (this.editiermodus)
            {
                this.LadeLEFmaschZuordnungenListView();
            }
            else
            {
                this.Neuladen();

                this.cbTimer.Checked = true;
            }

            this.LeitstandGlobal = null;

            // The tab control is placed at (3, 12) as the last step, after any tab pages have been
            // removed.
            this.tabControl.Location = new System.Drawing.Point(3, 12);
        }
    }
}
