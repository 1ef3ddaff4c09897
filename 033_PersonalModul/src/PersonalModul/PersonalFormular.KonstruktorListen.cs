/*
 * Sets up a form for viewing and editing employee records, then acts on the employee held in the
 * mitarbeiter field. The constructor sets up the search panel and tab control through the base
 * class and takes number formats from the setup. It fills lookup combo boxes from the user's
 * database connection, loads the contact and appointment controls at runtime from the WaWi
 * library, attaches list, focus and tab-entry handlers, applies role permissions and starts the
 * search last. ActiveListView picks the list of whichever group box is activated. The methods for
 * alternative wage rates, relatives and loaned equipment act on the selected row, usually through
 * a dialog, and then reload or refresh the list. AusgeschiedeneMitarbeiter asks about each
 * departing employee and hands each confirmed one to MitarbeiterLöschen by first making it the
 * current mitarbeiter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using Kostenstelle = FiBuModul.Kostenstelle;
using PersonalModul.Ausstattung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;


namespace PersonalModul
{
    public partial class PersonalFormular : ZephirBaseForm3
    {
        /// <summary>
        /// Flag set back to true in the finally block of AusgeschiedeneMitarbeiter, so it ends true
        /// whether that loop finished, failed or was left early.
        /// </summary>
        private bool speichern = true;
        /// <summary>
        /// Translated once at construction and used as the {0} placeholder in the departure
        /// confirmation prompt.
        /// </summary>
        private string mitarbeiterText = Sprachtools.Translate("Mitarbeiter");
        private string mitarbeiterText2 = Sprachtools.Translate("entlassen");

        //Konstruktor
        public PersonalFormular(bool Suche, string Searchstring, LizenzTyp Lizenz, Rolle Rolle) : base(Lizenz, Rolle)
        {
            // Must run first, because every following line works on designer-created controls.
            InitializeComponent();

            // The search panel gets the initial focus and is passed, with the tab control and the
            // search flag, to the base class setup.
            ActiveControl = ucSuchPanel;
            InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);

            //Bearbeitungs-Rollen vorbereiten
            if (User.Current == null) 
                return;
            // Reaching this line means a current user exists; without one the constructor returned
            // above, leaving the form without a database connection, lookup contents, handlers or
            // a started search.
            user = User.Current;
            suche = Suche;

            ucBankverbindung.standardverbindungenanzeigen = true;

            // Anzeigeformat
            ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();
            // Each format is "n" plus a decimal count from the setup, e.g. a WährungsangabenNKS of
            // 2 gives "n2", the standard numeric format with two decimals; only the labour cost
            // per minute uses the unit-price decimal count instead of the currency one.
            tbStundenlohn.Format = "n" + einrichtung.WährungsangabenNKS;
            tbLohnkosten_min.Format = "n" + einrichtung.EinzelpreiseNKS_PPS;
            tbVWL_Monat.Format = "n" + einrichtung.WährungsangabenNKS;
            tbVWL_Monat2.Format = "n" + einrichtung.WährungsangabenNKS;
            tbKinderfreibetrag.Format = "n" + einrichtung.WährungsangabenNKS;

            chAbschluss.Text = Sprachtools.TranslateDom(Domain.personal, "Abschluss");
            // The document type label gets its items from the DokArt enum.
            LabelDokArt.Itemssetzen(typeof(DokArt));

            // keine unerlaubte Bearbeitung von Bankdaten
            ucBankverbindung.KomplettProtected = true;

            // Änderungen der Vorwahl überwachen
            ucAnschrift.PopUp.Vorwahl.ModifiedChanged += new EventHandler(PopUp_ModifiedChanged);

            // setze Rollen und Seitenzugriff
            RolleBeimStartFestlegen(Rolle, Rolle.Personal_Mitarbeiter_Personal, Rolle.Personal_Mitarbeiter_Planung, Rolle.Personal_Mitarbeiter_Kontakte, Rolle.Personal_Mitarbeiter_Faktura, Rolle.Personal_Mitarbeiter_Vertrauliches, Rolle.Personal_Mitarbeiter_Dokumente);

            // ListViews einstellen
            lvAlternativeLohn.NeuItem.Text = Sprachtools.Translate("Hinzufügen");
            // Only the alternative wage list allows several selected rows, which
            // AlternativeLohnsätzeLöschen relies on to delete them in one go.
            lvAlternativeLohn.MultiSelect = true;
            lvAusleihe.NeuItem.Text = Sprachtools.Translate("Neu");
            lvQualifikation.NeuItem.Text = Sprachtools.Translate("Neu");
            lvAngehörige.NeuItem.Text = Sprachtools.Translate("Neu");

            // Mailing-Verweise auf das Formular bei den Linkcontrols
            linkEmailPriv.TextBox = tbPrivEmail;
            // Same participant type as the contact and appointment controls set further down.
            linkEmailPriv.TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;
            linkWeb.TextBox = tbWeb;

            // Verbindung zur Datenbank aufnehmen
            dbConn = user.Datenbankverbindung;

            // zum Editieren vorbereiten
            ucSuchPanel.tbSuchText.Text = Searchstring;

            // Mitarbeiter-Pickers an Datenbank anhängen
            ucSuchPanel.User = user;

            ucBankverbindung.BezeichnungVisible = false;
            ucAnschrift.User = user;
            ucBereich.User = user;

            // The address pop-up is given the landline and fax prefix combos for business and
            // private numbers; mobile and pager prefix combos are filled from their own tables
            // further down instead.
            ucAnschrift.PopUp.AddVorwahlField(cobVorw);
            ucAnschrift.PopUp.AddVorwahlField(cobPrivVorw);
            ucAnschrift.PopUp.AddVorwahlField(cobFaxVorw);
            ucAnschrift.PopUp.AddVorwahlField(cobPrivFaxVorw);

            ucKstPicker.TextBoxVisible = true;
            ucKtrPicker.TextBoxVisible = true;
            ucKstPicker.User = user;
            ucKtrPicker.User = user;
            // Both pickers are the same control type and differ only in Typ: one picks cost
            // centres, the other cost units.
            ucKstPicker.Typ = Kostenstelle.KstKtrTyp.Kostenstelle;
            ucKtrPicker.Typ = Kostenstelle.KstKtrTyp.Kostenträger;

            // Verschieben aus Aufmaß Bewerber in Mitarbeiter.
            toolStripBase.Items.Insert(3, tsVerschieben);
            // The move button is put into the base toolbar at position 3 and starts hidden.
            tsVerschieben.Visible = false;
            // The caption follows the "only departed" checkbox at construction: checked gives
            // "Reaktivieren", unchecked gives "Einstellen"; later changes of the checkbox go to
            // the handler attached below.
            tsVerschieben.Text = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked ? Sprachtools.Translate("Reaktivieren") : Sprachtools.TranslateDom(Domain.personal, "Einstellen");
            // The menu item always carries the "Einstellen" caption, runs Bewerber_Einstellen and
            // starts hidden.
            miVerschieben = new MenuItem(Sprachtools.TranslateDom(Domain.personal, "Einstellen"), Bewerber_Einstellen);
            miVerschieben.Visible = false;
            // Two handlers end up on the same CheckedChanged event, this one and
            // NurAusgeschiedeneCheckedChanged further down, and both run on every change.
            ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += cbNurAusgeschiedeneAnzeigen_CheckedChanged;

            // The contact control is loaded by type name from the WaWi library; the "as" check
            // only guards the KontaktArt assignment, while the hard casts to ZephirUserControl and
            // IKontaktControl throw if the loaded object isn't of those types.
            objKontakte = ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.MarketingModul.KontaktControl");
            ucKontakte = (ZephirUserControl)objKontakte;
            IKontaktControl itmp = ucKontakte as IKontaktControl;
            if (itmp != null)
            {
                itmp.KontaktArt = KontaktArt.Empfänger;
            }
            // The designer placeholder and the loaded control are handed to SwapControls before
            // the interface reference is taken and configured.
            ObjectSupport.SwapControls(ucKontakteDummy, ucKontakte);
            kontakte = (IKontaktControl)ucKontakte;
            kontakte.TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;

            // Appointments are loaded the same way but without an "as" check, so a wrong type
            // throws at one of the casts.
            ucTermine = (ZephirUserControl)ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.TermineControl.TermineControl");
            ObjectSupport.SwapControls(ucTermineDummy, ucTermine);
            termine = (ITermineControl)ucTermine;
            termine.TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;

            // Each lookup combo is bound through the shared connection with a table and two
            // columns, e.g. table Anrede with AnredeID and aAnrede; business and private mobile
            // prefixes share the handy table, and both pager combos share the pager table.
            cobAnrede.SetContent("Anrede", dbConn, "Anrede", "AnredeID", "aAnrede");
            cobTitel.SetContent("Titel", dbConn, "Titel", "TitelID", "aTitel");
            cobFamilienstand.SetContent("Familienstand", dbConn, "Familienstand", "FamID", "aFamilienstand");
            cobAustrittsGrund.SetContent("Austrittsgrund", dbConn, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
            cobPersonenGruppe.SetContent("Personengruppen", dbConn, "personengruppe", "PersGrupID", "aPersGrup");
            cobFunktion.SetContent("Funktionen", dbConn, "funktion", "FunkID", "aFunktion");
            cobHandyVorw.SetContent("Handyvorwahlen", dbConn, "handy", "HandyID", "aVorwahl");
            cobPrivHandyVorw.SetContent("Handyvorwahlen", dbConn, "handy", "HandyID", "aVorwahl");
            cobPagerVorw.SetContent("Pagervorwahlen", dbConn, "pager", "PagerID", "aVorwahl");
            cobPrivPagerVorw.SetContent("Pagervorwahlen", dbConn, "pager", "PagerID", "aVorwahl");
            cobSteuerklasse.SetContent("Steuerklassen", dbConn, "steuerklasse", "SteuerklasseID", "aSteuerklasse");
            cobGehaltsgruppe.SetContent("Gehaltsgruppen", dbConn, "gehaltsgruppe", "GehaltsgruppeID", "aGehaltsgruppe");
            cobLohngruppe.SetContent("Lohngruppen", dbConn, "lohngruppe", "LohngruppeID", "aLohngruppe");

            // ComboBox kann Einträge enthalten oder aber auch nicht.
            cobLohnGehalt.Items.Clear();
            // The items are fixed, index 0 for wage groups and 1 for salary groups.
            cobLohnGehalt.Items.Add(Sprachtools.Translate("Lohngruppe"));
            cobLohnGehalt.Items.Add(Sprachtools.Translate("Gehaltsgruppe"));
            // Going through -1 before 0 makes sure the index really changes, so any
            // SelectedIndexChanged handler sees the switch to the wage-group entry.
            cobLohnGehalt.SelectedIndex = -1;
            cobLohnGehalt.SelectedIndex = 0;
            // Visibility is set to match index 0: the wage-group combo shows and the salary-group
            // combo is hidden.
            cobGehaltsgruppe.Visible = false;
            cobLohngruppe.Visible = true;

            // ListViewSelectedEvents
            ucSuchPanel.PersonalListView.SelectedIndexChanged +=new EventHandler(PersonalListView_SelectedIndexChanged);
            ucSuchPanel.PersonalListView.ItemActivate += new EventHandler(PersonalListView_ItemActivate);
            lvAngehörige.SelectedIndexChanged += AngehörigeListView_SelectedIndexChanged;
            lvQualifikation.SelectedIndexChanged += QualifikationListView_SelectedIndexChanged;
            lvAusleihe.SelectedIndexChanged += new EventHandler(AusleiheListView_SelectedIndexChanged);
            lvSchichtModell.SelectedIndexChanged += new EventHandler(lvSchichtModell_SelectedIndexChanged);

            //Hilfeevents abfangen
            ChangedHandlerInstallieren(tcFormular);
            // Change handlers are installed across the whole tab control and then removed again
            // from the two runtime-loaded controls that now sit inside it.
            ChangedHandlerDeinstallieren(ucTermine);
            ChangedHandlerDeinstallieren(ucKontakte);
            LostFocusHandlerInstallieren(AngehörigeGroupBox, new EventHandler(AngehörigeGroupBox_LostFocus));
            LostFocusHandlerInstallieren(QualiGroupBox, new EventHandler(QualiGroupBox_LostFocus));
            LostFocusHandlerInstallieren(AusleiheGroupBox, new EventHandler(AusleiheGroupBox_LostFocus));
            LostFocusHandlerInstallieren(AlternativeLohnGroupBox, new EventHandler(AlternativeLohnGroupBox_LostFocus));
            LostFocusHandlerInstallieren(PlanungGroupBox, new EventHandler(PlanungGroupBox_LostFocus));
            // Five group boxes get both focus handlers, while the search panel only gets GotFocus;
            // ActiveListView later reads the Activated state of these same five group boxes.
            GotFocusHandlerInstallieren(QualiGroupBox, new EventHandler(QualiGroupBox_GotFocus));
            GotFocusHandlerInstallieren(AusleiheGroupBox, new EventHandler(AusleiheGroupBox_GotFocus));
            GotFocusHandlerInstallieren(AngehörigeGroupBox, new EventHandler(AngehörigeGroupBox_GotFocus));
            GotFocusHandlerInstallieren(AlternativeLohnGroupBox, new EventHandler(AlternativeLohnGroupBox_GotFocus));
            GotFocusHandlerInstallieren(PlanungGroupBox, new EventHandler(PlanungGroupBox_GotFocus));
            GotFocusHandlerInstallieren(ucSuchPanel, new EventHandler(SuchPanel_GotFocus));

            ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new EventHandler(NurAusgeschiedeneCheckedChanged);
            ucBereich.AuswahlGeändert += new EventHandler(ucBereich_AuswahlGeändert);

            // One Enter handler per tab page, the same six pages whose roles were passed to
            // RolleBeimStartFestlegen.
            tabPagePersonal.Enter += new EventHandler(tabPagePersonal_Enter);
            tabPageZeiterfassung.Enter +=new EventHandler(tabPageZeiterfassung_Enter);
            tabPageKontakte.Enter += new EventHandler(tabPageKontakte_Enter);
            tabPageFakturadaten.Enter += new EventHandler(tabPageFakturadaten_Enter);
            tabPageVertrauliches.Enter += new EventHandler(tabPageVertrauliches_Enter);
            tabPageDokumente.Enter += new EventHandler(tabPageDokumente_Enter);
            
            // The form starts in the "no employee selected" state before any search result can
            // select one.
            KeinMitarbeiterAusgewählt();

            // Pfad für die Mitarbeiter-relevanten Dokumente setzen
            DocPfad DocPfad = new DocPfad(user);
            // Employee documents are tied to "personaldokumente" with the personnel path built
            // from the current user.
            docControl1.Initialize("personaldokumente", 1, DocPfad.Personal);

            // Neu bleibt deaktiviert, solange Suchergebnisliste offen ist.
            if (suche && User.Current.RolePermission(Rolle.Personal_Mitarbeiter, RoleAccess.Edit))
            {
                // Neu-Button deaktivieren
                buErweitern.Enabled = false;

                // TabControl unsichtbar machen
                SetTabControlAnzeigen(false);
            }

            // Neu-Button bei Einfügerecht aktivieren.
            if (User.Current.RolePermission(Rolle.Personal_Mitarbeiter, RoleAccess.Insert))
                buErweitern.Enabled = true;

            // Anzeige der TabSeiten anpassen
            TabPagesAnzeigeAnpassen(tcFormular, Rolle.Personal_Mitarbeiter_Personal, Rolle.Personal_Mitarbeiter_Planung, Rolle.Personal_Mitarbeiter_Kontakte, Rolle.Personal_Mitarbeiter_Faktura, Rolle.Personal_Mitarbeiter_Vertrauliches, Rolle.Personal_Mitarbeiter_Dokumente, tabPagePersonal, tabPageZeiterfassung, tabPageKontakte, tabPageFakturadaten, tabPageVertrauliches, tabPageDokumente);

            // Suche beginnen.
            ucSuchPanel.Suche = suche;
            // By this point the new button is enabled whenever the user has insert permission,
            // even in search mode where the block above disabled it. The search starts only after
            // all list, focus and tab handlers are attached.
            ucSuchPanel.SuchfeldFokussieren();
            ucSuchPanel.SucheBeginnen();

            // The country combo handler is attached last, after the search has been started.
            ucAnschrift.cobLand.SelectedIndexChanged += cobLand_SelectedIndexChanged;
        }


        //Properties

        /// <summary>
        /// übergibt die ListView, die momentan den Fokus besitzt
        /// </summary>
        public override ZephirListView ActiveListView
        {
            // The first activated group box wins in the order relatives, qualifications, planning,
            // alternative wages, loans; when none is activated the search result list is returned.
            get
            {
                if (AngehörigeGroupBox.Activated)
                    return lvAngehörige;

                if (QualiGroupBox.Activated)
                    return lvQualifikation;

                if (PlanungGroupBox.Activated)
                    return lvSchichtModell;

                if (AlternativeLohnGroupBox.Activated)
                    return lvAlternativeLohn;

                if (AusleiheGroupBox.Activated)
                    return lvAusleihe;

                return ucSuchPanel.PersonalListView;
            }
        }



        // übergibt den Mitarbeiter                                                                                        |
        public Personal Mitarbeiter
        {
            get { return mitarbeiter; }
        }

        #region ZephirBaseForm
        /// <summary>
        /// teilt den Datensatz zu
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // The base class gets the same employee object that the public Mitarbeiter property
            // returns, so both always refer to the current record.
            get { return mitarbeiter; }
        }
        #endregion ZephirBaseForm

        #region Alt-Lohnsätze

        /// <summary>
        /// Methode zum Offnen eines AlternativeLohnDlg und zum Bearbeiten bestehender AlternativeLohnsätze
        /// </summary>
        private void AlternativeLohnsätzeBearbeiten()
        {
            // Nothing happens with no selection or when the first selected row carries no tag;
            // with several rows selected only the first one is edited.
            if (lvAlternativeLohn.SelectedItems.Count == 0)
                return;
            if (lvAlternativeLohn.SelectedItems[0].Tag == null)
                return;

            // SelectedIndices[0] points at the same row as SelectedItems[0]; its aLohnkostenID
            // chooses the wage rate the dialog opens.
            ZephirDataRow zRow = ((ZephirDataRow)lvAlternativeLohn.Items[lvAlternativeLohn.SelectedIndices[0]].Tag);

            using (AlternativeLohnDialog altlohn = new AlternativeLohnDialog(mitarbeiter, zRow.GetInt32("aLohnkostenID")))
            {
                if (altlohn.ShowDialog(this) == DialogResult.OK)
                {
                    // Changes are written back only when the dialog returns OK.
                    altlohn.DatenUpdate();
                    altlohn.Close();
                }
            }
            // The list is reloaded after the dialog closes, whatever it returned.
            MaskeLadenAlternativeLohnsätze();
        }

        /// <summary>
        /// Methode zum Löschen des ausgewählten AlternativeLohnsatzes
        /// </summary>
        private void AlternativeLohnsätzeLöschen()
        {
            if (lvAlternativeLohn.SelectedItems.Count == 0)
                return;
            if (lvAlternativeLohn.SelectedItems[0].Tag == null)
                return;

            // The array is sized to the selection before the prompt and filled only after the rows
            // are deleted.
            ListViewItem[] lvi = new ListViewItem[lvAlternativeLohn.SelectedItems.Count];
            if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese/n Datensatz/-sätze wirklich löschen?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                // Deletion also requires the list to hold focus; if it doesn't, a confirmed prompt
                // changes nothing.
                if (lvAlternativeLohn.SelectedItems.Count > 0 && lvAlternativeLohn.Focused)
                {
                    // Every selected row's data is marked deleted first, while the selection is
                    // still intact.
                    for (int i = 0; i < lvAlternativeLohn.SelectedItems.Count; i++)
                    {
                        ((ZephirDataRow)lvAlternativeLohn.SelectedItems[i].Tag).Delete();
                    }

                    // Items are removed through the copied array, because removing them while
                    // walking SelectedItems would shrink that collection under the loop.
                    lvAlternativeLohn.SelectedItems.CopyTo(lvi, 0);
                    for (int i = 0; i < lvi.Length; i++)
                        lvi[i].Remove();

                    // The marked deletions are written through the employee's alternative wage
                    // table and the list is then rebuilt from it.
                    mitarbeiter.AlternativeLohnkostenTabelle.Update(true);

                    MaskeLadenAlternativeLohnsätze();
                }
            }
        }

        /// <summary>
        /// Methode zum Anlegen eines neuen Lohnsatzes
        /// </summary>
        private void AlternativeLohnsätzeNeu()
        {
            // Validation of all controls runs first; if any fails, no dialog opens.
            if (!ValidateAllControls(this))
                return;

            // An employee not yet saved only gets a notice asking to save first, and no dialog
            // opens.
            if (mitarbeiter.IsNew)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz bevor sie alternative Lohnsätze hinzufügen!"));
                return;
            }

            using (AlternativeLohnDialog altlohn = new AlternativeLohnDialog(mitarbeiter))
            {
                // The form switches into editing before the dialog shows, so it stays in edit mode
                // even if the dialog is cancelled.
                Bearbeiten();
                if (altlohn.ShowDialog(this) == DialogResult.OK)
                {
                    // A new rate is handed over with DatenZuweisen, unlike editing, which uses
                    // DatenUpdate.
                    altlohn.DatenZuweisen();
                    altlohn.Close();
                }
            }
            MaskeLadenAlternativeLohnsätze();
        }

        #endregion Alt-Lohnsätze
        #region Angehörige
        /// <summary>
        /// öffnet die Eigenschaften der ausgewählten Person
        /// </summary>
        private void AngehörigeBearbeiten()
        {
            if (lvAngehörige.SelectedItems.Count == 0)
                return;

            if (lvAngehörige.SelectedItems[0].Tag == null)
                return;

            // Relatives' list items carry the Angehöriger object itself as their tag.
            Angehöriger angehöriger = (Angehöriger)lvAngehörige.SelectedItems[0].Tag;

            using (AngehörigeDialog angdl = new AngehörigeDialog(angehöriger))
            {
                angdl.ShowDialog(this);
            }

            // The dialog works on that same object, so the item is refreshed from it afterwards
            // whatever the dialog returned.
            UpdateAngehörigeItem(lvAngehörige.SelectedItems[0]);
        }

        /// <summary>
        /// lädt alle Angehörigen des Mitarbeiters
        /// </summary>
        private void AngehörigeLaden()
        {
            // The list is cleared and rebuilt with one item per relative; each starts with empty
            // strings, one per column, which UpdateAngehörigeItem then fills.
            lvAngehörige.Empty();
            foreach (Angehöriger angehöriger in (new Angehörige(mitarbeiter)).AngehörigeListe)
            {
                ListViewItem li = new ListViewItem(new String[lvAngehörige.Columns.Count]);
                li.Tag = angehöriger;
                lvAngehörige.Items.Add(li);
                UpdateAngehörigeItem(li);
            }
        }

        /// <summary>
        /// löscht den selektierten Angehörigen
        /// </summary>
        public void AngehörigeLöschen()
        {
            if (lvAngehörige.SelectedItems.Count == 0)
                return;
            if (lvAngehörige.SelectedItems[0].Tag == null)
                return;
            Angehöriger angehöriger = (Angehöriger)lvAngehörige.SelectedItems[0].Tag;
            if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass sie die/den Angehörige/n löschen wollen?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // The record is deleted before the list item, so if Delete throws an
                    // ApplicationException the item stays and the error is shown under the
                    // "Löschen" caption.
                    angehöriger.Delete();
                    lvAngehörige.DeleteItem(angehöriger);
                }
                catch (ApplicationException exc)
                {
                    ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
                }
            }
        }

        /// <summary>
        ///  legt neuen Angehörigen an
        /// </summary>
         private void AngehörigeNeu()
        {
            // A true QueryEditmode reloads the masks; if the form isn't editing yet, edit mode is
            // switched on, protection reapplied and the masks reloaded.
            if (mitarbeiter.QueryEditmode())
                MaskenLaden();
            if (!editiermodus)
            {
                Editiermodus(true);
                SetProtected();
                MaskenLaden();
            }

            // The relative is created before the dialog opens and is deleted again below when the
            // dialog isn't confirmed with OK.
            Angehöriger angehöriger = new Angehöriger(mitarbeiter);
            
            using (AngehörigeDialog angdl = new AngehörigeDialog(angehöriger))
            {
                if (angdl.ShowDialog(this) == DialogResult.OK)
                {
                    // New items get one more blank string than there are columns, unlike items
                    // built in AngehörigeLaden.
                    ListViewItem li = new ListViewItem(new String[lvAngehörige.Columns.Count + 1]);
                    li.Tag = angehöriger;
                    lvAngehörige.Items.Add(li);
                    li.Selected = true;
                    li.Focused = true;
                    UpdateAngehörigeItem(li);
                    // Unselects every other item so that only the new item stays selected.
                    foreach (ListViewItem item in lvAngehörige.Items)
                        if (item != li)
                            item.Selected = false;
                }
                else
                {
                    angehöriger.Delete();
                }
            }
        }

        #endregion Angehörige
        #region MenuItem Events
        /// <summary>
        /// Methode zum Holen der Ausgeschiedenen Mitarbeiter
        /// </summary>
        private void AusgeschiedeneMitarbeiter()
        {
            try
            {
                // Each departing employee is asked about separately; every confirmed one replaces
                // the current mitarbeiter before MitarbeiterLöschen runs, so afterwards the form
                // holds the last confirmed employee.
                foreach (Personal edit in Personal.AusgeschiedenenListe(dbConn, user))
                {
                    if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass folgender {0} ausscheidet: {1}?", mitarbeiterText, edit.VollName), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                    {
                        mitarbeiter = edit;
                        MitarbeiterLöschen();
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception ends the loop, so the remaining employees are not asked; the
                // finally block still resets speichern.
                ZephirEvents.Notification(exc);
                return;
            }
            finally
            {
                speichern = true;
            }
        }
        #endregion MenuItem Events
         #region Ausleihe

         /// <summary>
        /// öffnet eine ausgeliehenen Ausstattung  zum Editieren
        /// </summary>
        private void AusleiheBearbeiten()
        {
            if (lvAusleihe.SelectedItems.Count == 0)
                return;
            if (lvAusleihe.SelectedItems[0].Tag == null)
                return;

            // Loan items carry the equipment ID as an Int32 tag, which is handed to the equipment
            // form.
            using (AusstattungsFormular ausform = new AusstattungsFormular(user, (Int32)lvAusleihe.SelectedItems[0].Tag))
            {
                ausform.ShowDialog(this);
            }
                // The equipment list is refilled after the form closes, whatever happened in it.
                AusstattungsListeFüllen();
        }

        /// <summary>
        /// legt eine neue Ausstattung an
        /// </summary>
         private void AusleiheNeu()
        {
            // A new equipment entry opens the equipment form without an ID, and the list is
            // refilled afterwards in any case.
            using (AusstattungsFormular ausform = new AusstattungsFormular(user))
            {
                ausform.ShowDialog(this);
            }
            AusstattungsListeFüllen();
        }
         #endregion Ausleihe
    }
}
