/*
 * Lets the user search for worker groups, open one, edit its number, match code, name, description
 * and specification, and add or remove its member workers. Selecting a row in the search panel's
 * group list loads a fresh ArbeitskraftGruppe into aktTeam by the ID stored in the row's Tag.
 * MaskenLaden then fills the tab pages lazily, guarded by bLoadTeam and bLoadAuftragsverfolgung,
 * so each tab is filled once per selection unless the form is in edit mode. Saving copies the
 * controls back through DatenAusDialog and StatusAusDialog, and UpdateButtons recomputes the
 * toolbar from aktTeam's Modified and IsNew flags, the edit mode and which list has a selection.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Betriebsmittel;
using PPS.Enumerations;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.Mitarbeiter
{
    public partial class ArbeitskraftGruppeFormular : ZephirBaseForm3
    {
        /// <summary>
        /// The group currently shown, or null when none is selected. It is replaced on every group
        /// selection and by Neu, and cleared by KeineMitarbeiterGruppeAusgewaehlt. Datensatz and
        /// GewaehlteArbeitskraftGruppe both return it.
        /// </summary>
        private ArbeitskraftGruppe aktTeam;

        /// <summary>
        /// Set by Bearbeiten and reset when a group is deselected. While true, MaskenLaden fills
        /// every tab regardless of the lazy-load flags, and tab changes do not reload.
        /// </summary>
        private bool bearbeiten;

        /// <summary>
        /// True once the order tracking control has been filled for the current group. A new
        /// selection resets it so the Aufträge tab is filled again on its next visit.
        /// </summary>
        private bool bLoadAuftragsverfolgung;

        /// <summary>
        /// True once the Gruppe tab holds the current group's data. It is reset on selection and by
        /// Verwerfen to force a refill.
        /// </summary>
        private bool bLoadTeam;

        /// <summary>
        /// One-shot flag consumed by the next UpdateButtons call, which then clears aktTeam's
        /// modified state and returns without touching any button.
        /// </summary>
        private bool bSpezifikationGeändert;

        /// <summary>
        /// While true, the group list's SelectedIndexChanged and ItemActivate handlers and Neu
        /// return at once. It is set around code that adds or rewrites list rows itself, so those
        /// changes do not reload or re-edit a group.
        /// </summary>
        private bool inserting;

        /// <summary>
        /// Whether the form was opened for searching and picking; it is passed to the base
        /// initialisation and to PrepareButtons.
        /// </summary>
        private bool suche;

        /// <summary>
        /// Number of members whose StatusRessource is Frei. MaskenLaden sets it to zero,
        /// UpdateListView increments it, and MaskenLaden compares it with the member count to
        /// colour laStatus.
        /// </summary>
        private int anzahlFreiRessourcen;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox2;

        private ZephirLabel label9;

        private ZephirLabel label10;

        private ZephirLabel label12;

        private ZephirLabel label16;

        private ZephirLabel label11;

        private ZephirLabel label15;

        private ZephirLabel label14;

        private ZephirTextBox tbBezeichnung;

        private ZephirTextBox tbMatchCode;

        private ZephirDatePicker dateLetzteAenderung;

        private ZephirDatePicker dateAngelegtAm;

        private System.Windows.Forms.TabPage tabPageTeam;

        private ZephirRichTextBox rtbBeschreibung;

        private ZephirTextBox tbNummer;

        private ArbeitskraftGruppenSuchpanel arbeitskraftGruppenSuchPanel1;

        private ZephirLabel label1;

        /// <summary>
        /// Cost field that is hidden in the layout and made read-only whenever editing starts or a
        /// worker is assigned.
        /// </summary>
        private DecimalTextBox tbTeamkosten;

        private ZephirRadioButton raGespann;

        private ZephirRadioButton raTeam;

        private ZephirRadioButton raKeines;

        private System.Windows.Forms.TabPage tabPageAufträge;

        private Auftragsverfolgung ucAuftragsverfolgung;

        private ZephirTabControl tabControl1;

        private System.Windows.Forms.TabPage tabMitglieder;

        private System.Windows.Forms.ColumnHeader chNr;

        private System.Windows.Forms.ColumnHeader chTyp;

        private System.Windows.Forms.ColumnHeader chBezeichnung;

        private ZephirLabel label2;

        private ZephirLabel label3;

        /// <summary>
        /// Member list on the Mitglieder tab; its add, edit and delete events are wired to the
        /// lvMitarbeiter_Item handlers in the layout code.
        /// </summary>
        private EditableListView lvMitarbeiter;

        /// <summary>
        /// Coloured only, never given text: green, yellow or red by the share of free members.
        /// </summary>
        private System.Windows.Forms.Label laStatus;

        /// <summary>
        /// Same as the three-argument form with Zugeord false.
        /// </summary>
        public ArbeitskraftGruppeFormular(bool Suche, string Nummer): this(Suche, false, Nummer)
        {

        }

        /// <summary>
        /// Opens the form outside search mode with no preselected number.
        /// </summary>
        public ArbeitskraftGruppeFormular() : this(false, false, null)
        {

        }

        /// <summary>
        /// InitAuftrag must run after InitForm. InitForm installs change tracking on the whole tab
        /// control, including the order tracking control, and InitAuftrag then removes it from that
        /// control again. Reversing the calls would leave the tracking in place.
        /// </summary>
        public ArbeitskraftGruppeFormular(bool Suche, bool Zugeord, string Nummer) : base(CallaTia.LizenzTyp.AnlagenBuchhaltung, "59")
        {
            user = Benutzerverwaltung.User.Current;
            InitForm(Suche, Zugeord, Nummer);
            InitAuftrag();
        }

        private void InitButtoms()
        {
            buOK.Visible = true;
            buAbbrechen.Visible = true;
        }

        /// <summary>
        /// Gives the base form the record its shared commands act on; null when no group is loaded.
        /// </summary>
        protected override IDatensatz Datensatz => aktTeam;

        public ArbeitskraftGruppe GewaehlteArbeitskraftGruppe => aktTeam;

        /// <summary>
        /// Maps the stored specification to its radio button. Any status other than Gespann or Team
        /// maps to raKeines.
        /// </summary>
        private ZephirRadioButton AktButton()
        {
            if (aktTeam.SpStatus == SpezifikationStatus.Gespann)
                return raGespann;

            if (aktTeam.SpStatus == SpezifikationStatus.Team)
                return raTeam;

            return raKeines;
        }

        protected override void ÄnderungsHistorie()
        {
            // Without a loaded group the command does nothing.
            if (aktTeam != null)
            {
                using (PPSHistoryAnzeigeDialog hd = new PPSHistoryAnzeigeDialog(HistoryTables.ArbeitskraftGruppe,
                           aktTeam.ID, aktTeam.Nummer))
                {
                    hd.ShowDialog(this);
                }
            }
        }

        protected override void ÄnderungsÜbersicht()
        {
            // Lists changes for the whole group table, so it needs no loaded group.
            using (PPSÄnderungsübersichtFormular aud = new PPSÄnderungsübersichtFormular(HistoryTables.ArbeitskraftGruppe))
            {
                aud.ShowDialog(this);
            }
        }

        /// <summary>
        /// Builds one row for the search panel's worker list. The string array is sized to the
        /// column count so that SubItems 0 to 3 exist, which means the list needs at least four
        /// columns. The Tag keeps the Arbeitskraft so that Löschen can cast it back.
        /// </summary>
        private void ArbeitskraftToListView(Arbeitskraft ak)
        {
            ListViewItem item = new ListViewItem(new string[arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Columns.Count]);
            item.SubItems[0].Text = ak.Nummer;
            item.SubItems[1].Text = ak.MatchCode;
            item.SubItems[2].Text = ak.Bezeichnung;
            item.SubItems[3].Text = Format.NKSMinAnzeige(ak.Kostenobjekt.KostenTPLohn);

            item.Tag = ak;

            arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Items.Add(item);
        }

        protected override void Bearbeiten()
        {
            // Does nothing without a group or when the group is already being edited.
            if (aktTeam == null || aktTeam.Editiermodus)
            {
                return;
            }

            try
            {
                // If QueryEditmode throws, bearbeiten stays false, edit mode is not entered and
                // only the notification is shown. UpdateButtons still runs below.
                aktTeam.QueryEditmode();
                bearbeiten = true;
                MaskenLaden();
                Editiermodus(true);

                tbNummer.Focus();
                // These fields are made read-only after the switch to edit mode, so they stay
                // read-only while the rest of the form becomes editable.
                dateAngelegtAm.Protected = true;
                dateLetzteAenderung.Protected = true;
                tbTeamkosten.Protected = true;
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }

            UpdateButtons();
        }

        /// <summary>
        /// Copies every editable control into aktTeam, including the specification radio buttons.
        /// Speichern calls it just before Save.
        /// </summary>
        private void DatenAusDialog()
        {
            aktTeam.Nummer = tbNummer.Text;
            aktTeam.Bezeichnung = tbBezeichnung.Text;
            aktTeam.MatchCode = tbMatchCode.Text;
            aktTeam.BeschreibungRTF = rtbBeschreibung.Rtf;

            StatusAusDialog();
        }

        private void FillArbeitskräfte()
        {
            // Clears the list first, so calling this twice does not duplicate rows.
            arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Empty();

            foreach (Arbeitskraft ak in aktTeam.ArbeitskraftListe)
            {
                ArbeitskraftToListView(ak);
            }
        }

        private void InitAuftrag()
        {
            ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
        }

        private void InitForm(bool Suche, bool Zugeord, string Nummer)
        {
            // Must come first, because every control used below is created here. If there is no
            // current user, the method returns with the controls built but no search started and
            // no handlers attached.
            InitializeComponent();

            InitializeSchriftartRTB();

            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }
            else
            {
                suche = Suche;
                user = Benutzerverwaltung.User.Current;

                InitZephirBaseClass(arbeitskraftGruppenSuchPanel1, tabControl1, suche, null);
                // Shows the currency code, or the short name when the code is an empty string.
                label3.Text = user.Mandant.Währung.WKZ == "" ? user.Mandant.Währung.Kurzbez : user.Mandant.Währung.WKZ;
                arbeitskraftGruppenSuchPanel1.VorauswahlSetzen(Nummer);
                // The selection and focus handlers are attached only further down, so any
                // selection the initial search causes does not load a group here.
                arbeitskraftGruppenSuchPanel1.SucheBeginnen();
                arbeitskraftGruppenSuchPanel1.SuchfeldFokussieren();

                //kein Team geladen
                LeereMaskeLaden(tabControl1);
                UpdateButtons();
                Editiermodus(false);

                // Stays set while change tracking and the handlers are installed, and is cleared
                // right after.
                inserting = true;

                ChangedHandlerInstallieren(tabControl1);
                arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedIndexChanged += ArbeitskraftGruppenListView_SelectedIndexChanged;
                arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedIndexChanged += ArbeitskraftListView_SelectedIndexChanged;

                arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.GotFocus += ArbeitskraftGruppenListView_GotFocus;
                arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.GotFocus += ArbeitskraftListView_GotFocus;
                lvMitarbeiter.GotFocus += lvMitarbeiter_GotFocus;
                arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.ItemActivate += ArbeitskraftGruppenListView_ItemActivate;

                inserting = false;

                tsÄnderungen.Visible = true;
            }
        }

        private void InitializeSchriftartRTB()
        {
            rtbBeschreibung.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
        }

        /// <summary>
        /// Resets the form to the state with no group. Edit mode is left first. The mask is cleared
        /// only when pageflag is false. The search panel's worker list, aktTeam, bearbeiten and the
        /// tracking control's resource are then cleared. The selection handler calls this before
        /// loading the newly selected group.
        /// </summary>
        private void KeineMitarbeiterGruppeAusgewaehlt()
        {
            BearbeitenVerlassen(true);
            if (!pageflag)
            {
                LeereMaskeLaden(this);
            }

            arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Empty();
            aktTeam = null;
            bearbeiten = false;
            ucAuftragsverfolgung.Ressource = null;
            UpdateButtons();
        }

        protected override void Kopieren()
        {
            // Groups cannot be copied; the command only shows a notice.
            ZephirEvents.Notification(Sprachtools.Translate("Teamzusammenstellungen können nicht kopiert werden!"));
        }

        protected override void Löschen()
        {
            // Three cases are tried in order: a focused member list with a selection, the active
            // group list with a selection, and the active worker list with a selection. Each case
            // asks first with No as the default answer and acts on the first selected row only.
            // When no case matches, the method returns without refreshing.
            if (tsLöschen.Enabled && lvMitarbeiter.Focused && lvMitarbeiter.SelectedItems.Count > 0)
            {
                if (
                    MessageBox.Show(this,
                        Sprachtools.Translate("Dieses Personal wirklich aus der Teamzuordnung entfernen?"),
                        Sprachtools.Translate("Personal löschen"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        // The membership is removed from the group first and the row only after
                        // that, so a failed removal leaves the row in place.
                        aktTeam.LöscheArbeitskraftZuordnung((Arbeitskraft) lvMitarbeiter.Items[lvMitarbeiter.SelectedIndices[0]].Tag);
                        lvMitarbeiter.DeleteItem(lvMitarbeiter.Items[lvMitarbeiter.SelectedIndices[0]].Tag);
                    }
                    catch (ApplicationException e)
                    {
                        ZephirEvents.Notification(e);
                    }
                }
            }
            else if (tsLöschen.Enabled && arbeitskraftGruppenSuchPanel1.ActiveListView == arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView && arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems.Count > 0)
            {
                if (
                    MessageBox.Show(this,
                        Sprachtools.Translate("Dieses Team wirklich löschen?"),
                        Sprachtools.Translate("Team löschen"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        aktTeam.Delete();
                    }
                    catch (ApplicationException e1)
                    {
                        ZephirEvents.Notification(e1);
                    }

                    // Checked after the try block so the list row is removed only when Delete
                    // marked the group as deleted.
                    if (aktTeam.Deleted)
                    {
                        arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.DeleteItem(arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems[0].Tag);
                        UpdateButtons();
                    }
                }
            }
            else if (tsLöschen.Enabled && arbeitskraftGruppenSuchPanel1.ActiveListView == arbeitskraftGruppenSuchPanel1.ArbeitskraftListView && arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedItems.Count > 0)
            {
                if (
                    MessageBox.Show(this,
                        Sprachtools.Translate("Dieses Personal wirklich aus der Teamzuordnung entfernen?"),
                        Sprachtools.Translate("Personal entfernen"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        aktTeam.LöscheArbeitskraftZuordnung((Arbeitskraft) arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Items[arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedIndices[0]].Tag);
                        arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.DeleteItem(arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Items[arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedIndices[0]].Tag);
                    }
                    catch (ApplicationException e2)
                    {
                        ZephirEvents.Notification(e2);
                    }
                }
            }
            else
            {
                return;
            }

            // Rebuilds the group row and both member lists from aktTeam after any of the removals
            // above.
            UpdateListView();
        }

        protected override void MaskenLaden()
        {
            // Reset here because UpdateListView below counts free members from zero.
            anzahlFreiRessourcen = 0;

            if (aktTeam != null)
            {
                // The Gruppe tab is filled only when it is visible and not yet loaded for this
                // group, or always while editing.
                if ((!bLoadTeam && tabControl1.SelectedTab == tabPageTeam) || bearbeiten)
                {
                    tbBezeichnung.Text = aktTeam.Bezeichnung;
                    tbNummer.Text = aktTeam.Nummer;
                    tbMatchCode.Text = aktTeam.MatchCode;
                    rtbBeschreibung.Rtf = aktTeam.BeschreibungRTF;
                    tbTeamkosten.Value = aktTeam.Kostenobjekt.KostenTPLohn;

                    dateAngelegtAm.ZephirValue = aktTeam.AngelegtAm;

                    dateLetzteAenderung.ZephirValue = aktTeam.LetzteÄnderung;

                    // Must run before the colour check, because it is UpdateListView that counts
                    // the free members.
                    UpdateListView();

                    if (aktTeam.SpStatus == SpezifikationStatus.Gespann)
                    {
                        raGespann.Checked = true;
                    }
                    else if (aktTeam.SpStatus == SpezifikationStatus.Team)
                    {
                        raTeam.Checked = true;
                    }
                    else
                    {
                        raKeines.Checked = true;
                    }

                    // All members free gives green, none free gives red, otherwise yellow.
                    // Example: with 3 members, 3 free is green, 0 free is red and 1 free is
                    // yellow. A group with no members has a count of 0, which equals the list
                    // count, so the first branch wins and it shows green.
                    if (anzahlFreiRessourcen == aktTeam.ArbeitskraftListe.Count)
                    {
                        laStatus.BackColor = Color.LightGreen;
                    }
                    else if (anzahlFreiRessourcen == 0)
                    {
                        laStatus.BackColor = Color.Red;
                    }
                    else
                    {
                        laStatus.BackColor = Color.Yellow;
                    }

                    bLoadTeam = true;

                    arbeitskraftGruppenSuchPanel1.ActiveListView.Focus();
                }

                // The Mitglieder tab is rebuilt on every visit and has no load flag.
                if (tabControl1.SelectedTab == tabMitglieder || bearbeiten)
                {
                    UpdateListView();
                    arbeitskraftGruppenSuchPanel1.ActiveListView.Focus();
                }

                // Fill only runs once the tracking control's Ressource has been set by the
                // selection handler.
                if ((!bLoadAuftragsverfolgung && tabControl1.SelectedTab == tabPageAufträge) || bearbeiten)
                {
                    ucAuftragsverfolgung.Fill();
                    bLoadAuftragsverfolgung = true;
                    arbeitskraftGruppenSuchPanel1.ActiveListView.Focus();
                }
            }
        }

        /// <summary>
        /// Opens the pool dialog restricted to the wage pool. It saves an assignment only when the
        /// user confirms and picks a resource, and that resource must be an Arbeitskraft for the
        /// cast. The lists are refreshed even after a cancel or a failure.
        /// </summary>
        private void MemberAdd()
        {
            if (aktTeam != null)
            {
                try
                {
                    using (PoolRessAddDlg ad = new PoolRessAddDlg(PoolTyp.LohnPool, true))
                    {
                        ad.ShowDialog(this);

                        if ((ad.DialogResult == DialogResult.OK) && (ad.GewählteRessource != null))
                        {
                            aktTeam.SaveArbeitskraftZuordnung((Arbeitskraft) ad.GewählteRessource);
                        }
                    }
                }
                catch (ApplicationException e)
                {
                    ZephirEvents.Notification(e);
                }

                UpdateListView();
            }
        }

        protected override void Neu()
        {
            // Neu has two meanings. When the search panel's worker box is active, it assigns a
            // worker to the selected group. Otherwise it creates a new group. If the worker box is
            // active but the form is not in edit mode or no group is selected, nothing happens.
            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftGroupBox.Activated)
            {
                if (editiermodus && arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems.Count > 0)
                {
                    // zu Team menschliche Ressource zuordnen
                    using (ArbeitskraftFormular af = new ArbeitskraftFormular(true))
                    {
                        if (af.ShowDialog(this) == DialogResult.OK)
                        {
                            Arbeitskraft aktArbeitskraft = af.GewählteArbeitskraft;

                            try
                            {
                                // CheckZuordnung runs before saving, so an assignment it rejects
                                // throws and is neither saved nor listed.
                                aktTeam.CheckZuordnung(aktArbeitskraft);
                                aktTeam.SaveArbeitskraftZuordnung(aktArbeitskraft);

                                ArbeitskraftToListView(aktArbeitskraft);
                            }
                            catch (ApplicationException e)
                            {
                                ZephirEvents.Notification(e);
                            }
                        }
                    }

                    tbTeamkosten.Protected = true;
                    UpdateButtons();
                    return;
                }
            }
            else
            {
                if (inserting)
                {
                    return;
                }

                // Teamzusammenstellung wird hinzugefügt 
                if (Speicherabfrage() && tsNeu.Enabled)
                {
                    LeereMaskeLaden(tabControl1);
                    arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Empty();

                    Editiermodus(true);
                    tbNummer.Focus();

                    //neues Team mit neuer ID
                    aktTeam = new ArbeitskraftGruppe();
                    tbNummer.Text = aktTeam.Nummer;
                    dateAngelegtAm.ZephirValue = aktTeam.AngelegtAm.Date;

                    // The new row is inserted with the group's ID as its Tag while inserting is
                    // set, so the selection handler does not reload a group from the database.
                    inserting = true;

                    ListViewItem item = new ListViewItem();
                    item = arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.InsertNewItem(aktTeam.ID);
                    item.SubItems[0].Text = aktTeam.Nummer;

                    raKeines.Checked = true;

                    inserting = false;
                    dateAngelegtAm.Protected = true;
                    dateLetzteAenderung.Protected = true;
                    UpdateButtons();
                }
            }
        }

        protected override void OnContextMenuAnpassen(ZephirListView lv)
        {
            // For the group list the Verwendung entry is added only while a group is loaded. For
            // the worker list the edit entry is removed, and New and Delete are disabled outside
            // edit mode.
            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView == lv)
            {
                itemMenu.MenuItems.Remove(miSeparator3);
                if (aktTeam != null)
                {
                    itemMenu.MenuItems.Add("-");
                    itemMenu.MenuItems.Add("Verwendung", miVerwendung_Click);
                    itemMenu.MenuItems.Add("-");
                }
            }

            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftListView == lv)
            {
                itemMenu.MenuItems.Remove(miSeparator1);
                itemMenu.MenuItems.Remove(miSeparator2);
                itemMenu.MenuItems.Remove(miBearbeiten);

                if (!bearbeiten)
                {
                    miNeu.Enabled = false;
                    miLöschen.Enabled = false;
                }
            }
        }

        protected override bool Speichern()
        {
            bool returnValue;
            // Validates the controls on all tabs. If validation fails, false is returned without
            // touching aktTeam. True is returned only after Save succeeded. A thrown
            // ApplicationException is shown and also gives false.
            if (ValidateAllControls(tabControl1))
            {
                try
                {
                    DatenAusDialog();
                    aktTeam.Save();
                    UpdateButtons();
                    UpdateListView();
                    returnValue = true;
                }
                catch (ApplicationException e)
                {
                    ZephirEvents.Notification(e);
                    returnValue = false;
                }
            }
            else
            {
                UpdateButtons();
                return false;
            }

            return returnValue;
        }

        private void StatusAusDialog()
        {
            // When neither Gespann nor Team is checked, the status falls back to Keines.
            if (raGespann.Checked)
            {
                aktTeam.SpStatus = SpezifikationStatus.Gespann;
            }
            else if (raTeam.Checked)
            {
                aktTeam.SpStatus = SpezifikationStatus.Team;
            }
            else
            {
                aktTeam.SpStatus = SpezifikationStatus.Keines;
            }
        }

        protected override void UpdateButtons()
        {
            // The flag is only set in raKeines_ContentChanged, which runs in edit mode with a
            // group loaded, so aktTeam is set here.
            if (bSpezifikationGeändert)
            {
                bSpezifikationGeändert = false;
                aktTeam.SetModified(false);
                return;
            }

            // Save and discard are enabled only for a modified or new group.
            bool save = (aktTeam != null && (aktTeam.Modified || aktTeam.IsNew));

            tsVerwerfen.Enabled = save;
            tsSpeichern.Enabled = save;

            bool manu = editiermodus;

            tsBearbeiten.Enabled = !manu;
            tsLöschen.Enabled = !manu;

            // The blocks below overwrite the edit and delete state set above. Their order decides
            // the result: a member selection in lvMitarbeiter wins over a group selection.
            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems.Count > 0)
            {
                tsLöschen.Enabled = aktTeam != null && !aktTeam.IsNew && !editiermodus &&
                                    arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView
                                        .Focused;

                tsBearbeiten.Enabled = aktTeam != null && !editiermodus;
                tsNeu.Enabled = aktTeam != null;
                tsKopieren.Enabled = aktTeam != null && !editiermodus;
            }
            else
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsNeu.Enabled = true;
                tsKopieren.Enabled = false;
            }

            if (lvMitarbeiter.SelectedItems.Count > 0)
            {
                // This is the negation of the group-list delete rule. Example: while editing it is
                // always true, and for a saved group outside edit mode it is true only when the
                // group list has lost focus.
                tsLöschen.Enabled = aktTeam == null || aktTeam.IsNew || editiermodus ||
                                    !arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.Focused;

                tsBearbeiten.Enabled = aktTeam == null || editiermodus;
                tsNeu.Enabled = aktTeam != null;
            }

            // Runs last, so the search mode can adjust the buttons computed above.
            PrepareButtons(suche);
        }

        private void UpdateListView()
        {
            if (aktTeam == null)
            {
                return;
            }

            // Set while the group row is rewritten and re-sorted, so the resulting selection
            // events do not reload the group.
            inserting = true;
            ListViewItem item = arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.FindByTag(aktTeam.ID);
            if (item != null)
            {
                // Pads the row to the column count so that SubItems 0 to 2 exist, even for a row
                // inserted by Neu with only its number.
                while (item.SubItems.Count < arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.Columns.Count)
                {
                    item.SubItems.Add("");
                }

                item.SubItems[0].Text = aktTeam.Nummer;
                item.SubItems[1].Text = aktTeam.MatchCode;
                item.SubItems[2].Text = aktTeam.Bezeichnung;
                arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SortBy();
            }

            inserting = false;

            lvMitarbeiter.Empty();
            arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Empty();

            ZephirDate aktZeit = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();

            // Every entry must derive from AbstractDetaildatensatz for the casts below. Each entry
            // produces one row in lvMitarbeiter, placed by column header index, and one row in the
            // search panel's worker list at fixed positions 0 to 3.
            foreach (IRessourcenInterface eintrag in aktTeam.ArbeitskraftListe)
            {
                ListViewItem neu1 = new ListViewItem(new string[lvMitarbeiter.Columns.Count]);
                neu1.SubItems[chNr.Index].Text = ((AbstractDetaildatensatz) eintrag).Nummer;
                neu1.SubItems[chBezeichnung.Index].Text = ((AbstractDetaildatensatz) eintrag).Bezeichnung;
                neu1.SubItems[chTyp.Index].Text = eintrag.StrukturTyp.ToString();

                ListViewItem neu2 = new ListViewItem(new string[arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Columns.Count]);
                neu2.SubItems[0].Text = ((AbstractDetaildatensatz) eintrag).Nummer;
                neu2.SubItems[1].Text = ((AbstractDetaildatensatz) eintrag).MatchCode;
                neu2.SubItems[2].Text = ((AbstractDetaildatensatz) eintrag).Bezeichnung;
                neu2.SubItems[3].Text = Format.NKSMinAnzeige(((AbstractDetaildatensatz) eintrag).Kostenobjekt.KostenTPLohn);
                neu2.Tag = eintrag;

                arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.Items.Add(neu2);

                // Zählt den Anzahl der Freie Ressource zum Team zu 
                if (((AbstractDetaildatensatz) eintrag).StatusRessource == RessourcenStatus.Frei)
                {
                    anzahlFreiRessourcen++;
                }

                neu1.Tag = eintrag;
                lvMitarbeiter.Items.Add(neu1);
            }

            lvMitarbeiter.SortBy(chNr.Index, true);
        }

        protected override void Verwerfen()
        {
            // Changes are rejected only in edit mode with discard enabled and a modified group.
            // Otherwise the form just leaves edit mode.
            if (editiermodus && tsVerwerfen.Enabled && aktTeam.Modified)
            {
                aktTeam.Reject();
                Editiermodus(false);

                // Rejecting a group that was never saved can mark it as deleted, and then its
                // placeholder row is removed by ID.
                if (aktTeam.Deleted)
                {
                    arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.DeleteItem(aktTeam.ID);
                }

                // Forces the Gruppe tab to be refilled from the restored data.
                bLoadTeam = false;
                MaskenLaden();
            }
            else
            {
                Editiermodus(false);
            }

            UpdateButtons();
        }

        private void ArbeitskraftGruppenListView_GotFocus(object sender, EventArgs e)
        {
            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems.Count > 0)
            {
                // A saved group can be deleted from the group list only outside edit mode.
                tsLöschen.Enabled = aktTeam != null && !aktTeam.IsNew && !editiermodus;
            }
        }

        private void ArbeitskraftGruppenListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row starts editing, unless rows are being inserted, the form is already
            // editing, or Bearbeiten is disabled.
            if (inserting)
            {
                return;
            }

            if (!editiermodus && tsBearbeiten.Enabled)
            {
                Bearbeiten();
            }
        }

        // select Gruppe
        private void ArbeitskraftGruppenListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when rows are being rewritten or when the user declines to leave unsaved
            // changes. Otherwise the old group is cleared first, then the selected group is
            // loaded, its lists are filled, and both lazy-load flags are reset before MaskenLaden.
            if (inserting || !Speicherabfrage())
            {
                return;
            }

            KeineMitarbeiterGruppeAusgewaehlt();

            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedItems.Count > 0)
            {
                if (!pageflag)
                {
                    Editiermodus(false);
                }
                // The row's Tag holds the group's integer ID, the same value Neu passes to
                // InsertNewItem.
                aktTeam = new ArbeitskraftGruppe((int) arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.Items[arbeitskraftGruppenSuchPanel1.ArbeitskraftGruppenListView.SelectedIndices[0]].Tag);
                FillArbeitskräfte();
                ucAuftragsverfolgung.Ressource = aktTeam;
                bLoadAuftragsverfolgung = false;
                bLoadTeam = false;
                MaskenLaden();
                miDatensatzÄnderungen.Enabled = true;
            }
            else
            {
                miDatensatzÄnderungen.Enabled = false;
            }

            UpdateButtons();
        }

        private void ArbeitskraftListView_GotFocus(object sender, EventArgs e)
        {
            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedItems.Count > 0)
            {
                // Workers can be removed from the search panel's list only while editing a loaded
                // group.
                tsLöschen.Enabled = aktTeam != null && editiermodus;
            }
        }

        private void ArbeitskraftListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disables delete when the worker selection was cleared during editing.
            if (tsLöschen.Enabled && editiermodus && aktTeam != null && arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedItems.Count == 0)
            {
                tsLöschen.Enabled = false;
            }

            if (arbeitskraftGruppenSuchPanel1.ArbeitskraftListView.SelectedItems.Count > 0)
            {
                tsLöschen.Enabled = aktTeam != null && editiermodus;
            }
        }

        private void lvMitarbeiter_GotFocus(object sender, EventArgs e)
        {
            // Delete stays off outside edit mode and when the list's NeuItem row is selected.
            if (!editiermodus || lvMitarbeiter.NeuItem.Selected)
            {
                tsLöschen.Enabled = false;
            }
            else
            {
                tsLöschen.Enabled = true;
            }
        }

        private void lvMitarbeiter_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Members can only be added or removed, so editing a row only shows a notice.
            if (lvMitarbeiter.SelectedItems.Count > 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Zuordnungen können nur hinzugefügt und entfernt werden!"));
            }
        }

        private void lvMitarbeiter_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Adding is allowed in edit mode, or outside it while Bearbeiten is enabled.
            if (!editiermodus && !tsBearbeiten.Enabled) return;
            MemberAdd();
        }

        private void lvMitarbeiter_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Uses the same guard as adding. It then removes only the first selected member, and
            // only while the list has focus.
            if (!editiermodus && !tsBearbeiten.Enabled) return;
            if (lvMitarbeiter.Focused && lvMitarbeiter.SelectedItems.Count > 0)
            {
                if (
                    MessageBox.Show(this,
                        Sprachtools.Translate("Dieses Personal wirklich aus der Teamzuordnung entfernen?"),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        aktTeam.LöscheArbeitskraftZuordnung((Arbeitskraft) lvMitarbeiter.Items[lvMitarbeiter.SelectedIndices[0]].Tag);
                        lvMitarbeiter.DeleteItem(lvMitarbeiter.Items[lvMitarbeiter.SelectedIndices[0]].Tag);

                        UpdateListView();
                    }
                    catch (ApplicationException e1)
                    {
                        ZephirEvents.Notification(e1);
                    }
                }
            }
            else
            {
                return;
            }
        }

        private void lvMitarbeiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // UpdateButtons runs first, and the delete state it sets is then overridden for the
            // NeuItem row and outside edit mode.
            UpdateButtons();

            if (lvMitarbeiter.NeuItem.Selected || !editiermodus)
            {
                tsLöschen.Enabled = false;
            }
        }

        private void miVerwendung_Click(object sender, EventArgs e)
        {
            // Shows where the group is used, looked up by its resource header ID.
            using (RessourcenVerwendungsDlg rvd = new RessourcenVerwendungsDlg(aktTeam.RessourcenHeaderID))
            {
                rvd.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shared by all three specification radio buttons. Outside edit mode it ignores changes,
        /// so MaskenLaden setting Checked does not write back. A group with 0 or 1 members takes
        /// the chosen status at once. With more members the stored status is restored. Example: 3
        /// members, stored as Team, user clicks Gespann: raTeam is not checked, so the notice
        /// appears and raTeam is checked again.
        /// </summary>
        private void raKeines_ContentChanged(object sender, EventArgs e)
        {
            if (!editiermodus)
            {
                return;
            }

            if (aktTeam.ArbeitskraftListe == null || aktTeam.ArbeitskraftListe.Count <= 1)
            {
                StatusAusDialog();
                return;
            }

            // AktButton reflects the stored status rather than the click, because StatusAusDialog
            // was not called on this path.
            ZephirRadioButton ra = AktButton();
            if (!ra.Checked)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Zu dieser Arbeitsgruppe ist mehr als 1 Arbeitskraft zugeordnet!\nSie können nicht die Spezifikation ändern."));

                // When no other edits are pending, setting the flag before re-checking makes the
                // UpdateButtons call that the reset triggers clear the modified state instead of
                // enabling save. The flag is set again afterwards so the next UpdateButtons call
                // consumes it.
                bSpezifikationGeändert = !aktTeam.Modified;
                ra.Checked = true;
                ra.Focus();
            }

            // Reached both by the outer call and by the nested call that re-checking the button
            // causes; in the nested call the button is already checked, so no second notice
            // appears.
            bSpezifikationGeändert = !aktTeam.Modified;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills a tab on change only outside editing, and only for a saved, unmodified
            // group, so unsaved input is never overwritten.
            if (!bearbeiten)
            {
                if (aktTeam != null && !aktTeam.IsNew && !aktTeam.Modified)
                {
                    MaskenLaden();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container may be null, which is why it is checked before it is disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular));
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageTeam = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.laStatus = new System.Windows.Forms.Label();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTeamkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dateLetzteAenderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.raGespann = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raTeam = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raKeines = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tabPageAufträge = new System.Windows.Forms.TabPage();
            this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
            this.tabMitglieder = new System.Windows.Forms.TabPage();
            this.lvMitarbeiter = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.arbeitskraftGruppenSuchPanel1 = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppenSuchpanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageTeam.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageAufträge.SuspendLayout();
            this.tabMitglieder.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tabControl1);
            this.panelDetails.Location = new System.Drawing.Point(404, 45);
            this.panelDetails.Size = new System.Drawing.Size(600, 624);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(383, 45);
            this.splitterDetails.MinExtra = 383;
            this.splitterDetails.MinSize = 600;
            this.splitterDetails.Size = new System.Drawing.Size(21, 624);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 592);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 632);
            this.buttonpanel.Size = new System.Drawing.Size(383, 37);
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("0c7c29de-0339-4ac7-af67-18d39b030e38");
            this.tabControl1.Controls.Add(this.tabPageTeam);
            this.tabControl1.Controls.Add(this.tabPageAufträge);
            this.tabControl1.Controls.Add(this.tabMitglieder);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 624);
            this.tabControl1.TabIndex = 48;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageTeam
            // 
            this.tabPageTeam.Controls.Add(this.groupBox2);
            this.tabPageTeam.Location = new System.Drawing.Point(4, 24);
            this.tabPageTeam.Name = "tabPageTeam";
            this.tabPageTeam.Size = new System.Drawing.Size(592, 596);
            this.tabPageTeam.TabIndex = 0;
            this.tabPageTeam.Text = "Gruppe";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.laStatus);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbTeamkosten);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbNummer);
            this.groupBox2.Controls.Add(this.dateLetzteAenderung);
            this.groupBox2.Controls.Add(this.dateAngelegtAm);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.tbMatchCode);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.rtbBeschreibung);
            this.groupBox2.Controls.Add(this.tbBezeichnung);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.raGespann);
            this.groupBox2.Controls.Add(this.raTeam);
            this.groupBox2.Controls.Add(this.raKeines);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(592, 596);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Arbeitskraftgruppen";
            // 
            // laStatus
            // 
            this.laStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.laStatus.Location = new System.Drawing.Point(88, 87);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(73, 25);
            this.laStatus.TabIndex = 41;
            this.laStatus.Tag = "thjzutz";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(552, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 21);
            this.label3.TabIndex = 40;
            this.label3.Text = "?";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 39;
            this.label2.Text = "Spezifikation";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTeamkosten
            // 
            this.tbTeamkosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbTeamkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTeamkosten.Location = new System.Drawing.Point(434, 121);
            this.tbTeamkosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbTeamkosten.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbTeamkosten.Name = "tbTeamkosten";
            this.tbTeamkosten.Size = new System.Drawing.Size(112, 21);
            this.tbTeamkosten.TabIndex = 36;
            this.tbTeamkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbTeamkosten.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(366, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 21);
            this.label1.TabIndex = 35;
            this.label1.Text = "Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.Visible = false;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(88, 24);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(176, 21);
            this.tbNummer.TabIndex = 34;
            // 
            // dateLetzteAenderung
            // 
            this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 88);
            this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.Name = "dateLetzteAenderung";
            this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 21);
            this.dateLetzteAenderung.TabIndex = 33;
            this.dateLetzteAenderung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateLetzteAenderung.Uhrzeitmöglich = false;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(294, 89);
            this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.dateAngelegtAm.TabIndex = 32;
            this.dateAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAngelegtAm.Uhrzeitmöglich = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(384, 89);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(108, 20);
            this.label9.TabIndex = 31;
            this.label9.Text = "letzte Änderung";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(166, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(123, 20);
            this.label10.TabIndex = 30;
            this.label10.Text = "angelegt am";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 89);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 20);
            this.label12.TabIndex = 28;
            this.label12.Text = "Status";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 24);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(74, 21);
            this.label16.TabIndex = 16;
            this.label16.Text = "Nummer";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchCode
            // 
            this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchCode.Location = new System.Drawing.Point(352, 24);
            this.tbMatchCode.MaxLength = 32767;
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new System.Drawing.Size(232, 21);
            this.tbMatchCode.TabIndex = 19;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 152);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 23);
            this.label11.TabIndex = 27;
            this.label11.Text = "Kurztext";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbBeschreibung
            // 
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbBeschreibung.BilderNichtMöglich = true;
            this.rtbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.IsBeschreibung = true;
            this.rtbBeschreibung.Location = new System.Drawing.Point(88, 152);
            this.rtbBeschreibung.Maxspeicherplatz = ((long)(0));
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Palette = null;
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new System.Drawing.Size(496, 441);
            this.rtbBeschreibung.TabIndex = 26;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "";
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(88, 56);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(496, 21);
            this.tbBezeichnung.TabIndex = 21;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(270, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 21);
            this.label15.TabIndex = 18;
            this.label15.Text = "Matchcode";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 21);
            this.label14.TabIndex = 20;
            this.label14.Text = "Bezeichnung";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raGespann
            // 
            this.raGespann.Location = new System.Drawing.Point(92, 120);
            this.raGespann.Name = "raGespann";
            this.raGespann.Size = new System.Drawing.Size(80, 23);
            this.raGespann.TabIndex = 37;
            this.raGespann.Text = "Gespann";
            this.raGespann.ContentChanged += new System.EventHandler(this.raKeines_ContentChanged);
            // 
            // raTeam
            // 
            this.raTeam.Location = new System.Drawing.Point(193, 120);
            this.raTeam.Name = "raTeam";
            this.raTeam.Size = new System.Drawing.Size(65, 23);
            this.raTeam.TabIndex = 38;
            this.raTeam.Text = "Team";
            this.raTeam.ContentChanged += new System.EventHandler(this.raKeines_ContentChanged);
            // 
            // raKeines
            // 
            this.raKeines.Location = new System.Drawing.Point(282, 120);
            this.raKeines.Name = "raKeines";
            this.raKeines.Size = new System.Drawing.Size(80, 23);
            this.raKeines.TabIndex = 39;
            this.raKeines.Text = "keines";
            this.raKeines.ContentChanged += new System.EventHandler(this.raKeines_ContentChanged);
            // 
            // tabPageAufträge
            // 
            this.tabPageAufträge.Controls.Add(this.ucAuftragsverfolgung);
            this.tabPageAufträge.Location = new System.Drawing.Point(4, 24);
            this.tabPageAufträge.Name = "tabPageAufträge";
            this.tabPageAufträge.Size = new System.Drawing.Size(592, 596);
            this.tabPageAufträge.TabIndex = 5;
            this.tabPageAufträge.Text = "Aufträge";
            // 
            // ucAuftragsverfolgung
            // 
            this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = null;
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 596);
            this.ucAuftragsverfolgung.TabIndex = 1;
            // 
            // tabMitglieder
            // 
            this.tabMitglieder.Controls.Add(this.lvMitarbeiter);
            this.tabMitglieder.Location = new System.Drawing.Point(4, 24);
            this.tabMitglieder.Name = "tabMitglieder";
            this.tabMitglieder.Size = new System.Drawing.Size(592, 596);
            this.tabMitglieder.TabIndex = 6;
            this.tabMitglieder.Text = "Mitglieder";
            // 
            // lvMitarbeiter
            // 
            this.lvMitarbeiter.AllowColumnReorder = true;
            this.lvMitarbeiter.BackColor = System.Drawing.SystemColors.Window;
            this.lvMitarbeiter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chTyp,
            this.chBezeichnung});
            this.lvMitarbeiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMitarbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMitarbeiter.FullRowSelect = true;
            this.lvMitarbeiter.GridLines = true;
            this.lvMitarbeiter.HideSelection = false;
            this.lvMitarbeiter.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
            this.lvMitarbeiter.Location = new System.Drawing.Point(0, 0);
            this.lvMitarbeiter.Name = "lvMitarbeiter";
            this.lvMitarbeiter.Protected = false;
            this.lvMitarbeiter.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvMitarbeiter.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvMitarbeiter.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvMitarbeiter.RecoverText = "";
            this.lvMitarbeiter.Size = new System.Drawing.Size(592, 596);
            this.lvMitarbeiter.SpalteAnpassen = true;
            this.lvMitarbeiter.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvMitarbeiter.TabIndex = 0;
            this.lvMitarbeiter.UseCompatibleStateImageBehavior = false;
            this.lvMitarbeiter.View = System.Windows.Forms.View.Details;
            this.lvMitarbeiter.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvMitarbeiter_ItemLöschen);
            this.lvMitarbeiter.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvMitarbeiter_ItemBearbeiten);
            this.lvMitarbeiter.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvMitarbeiter_ItemHinzufügen);
            this.lvMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.lvMitarbeiter_SelectedIndexChanged);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 150;
            // 
            // arbeitskraftGruppenSuchPanel1
            // 
            this.arbeitskraftGruppenSuchPanel1.AutomatischeSuche = true;
            this.arbeitskraftGruppenSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbeitskraftGruppenSuchPanel1.Location = new System.Drawing.Point(0, 45);
            this.arbeitskraftGruppenSuchPanel1.MinimumSize = new System.Drawing.Size(383, 587);
            this.arbeitskraftGruppenSuchPanel1.Name = "arbeitskraftGruppenSuchPanel1";
            this.arbeitskraftGruppenSuchPanel1.ProtectedSperre = true;
            this.arbeitskraftGruppenSuchPanel1.Size = new System.Drawing.Size(383, 587);
            this.arbeitskraftGruppenSuchPanel1.SucheBeimStart = true;
            this.arbeitskraftGruppenSuchPanel1.TabIndex = 49;
            // 
            // ArbeitskraftGruppeFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(1004, 669);
            this.Controls.Add(this.arbeitskraftGruppenSuchPanel1);
            this.MinimumSize = new System.Drawing.Size(1012, 707);
            this.Name = "ArbeitskraftGruppeFormular";
            this.Text = "Arbeitskraftgruppe";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.arbeitskraftGruppenSuchPanel1, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageTeam.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageAufträge.ResumeLayout(false);
            this.tabMitglieder.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
