/*
 * Shows and edits cost centre or cost unit master data, chosen by the KstKtrTyp passed in, with a
 * search panel of records beside a two-page tab control. Selecting a row in the cost-centre list
 * loads a Kostenstelle and its account list. Selecting an account row then builds a
 * KstKontoZuordnung for that pair and fills the account page. The fields aktKostenstelle,
 * aktKostenstelleKonto and aktSachKonto hold the selection that Neu, Kopieren, Speichern,
 * Verwerfen and Löschen act on. UpdateButtons derives the toolbar state from the Modified and
 * IsNew flags of those objects.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace FiBuModul.Kostenstelle
{
    /// <summary>
    /// Kostenstellen- und Kostenträgerstammdaten
    /// </summary>
    public class KstKtrBaseForm : ZephirBaseForm3
    {
        #region Variablen

        private IContainer components;
        private ImageList imageList1;

        // Referenz auf aktuelle Zuordnung Kostenstelle - Sachkonto
        private KstKontoZuordnung aktKostenstelleKonto;

        // Referenz auf aktuelle SachKonto
        private SachKonto aktSachKonto;

        // Referenz auf aktuelle Kostenstelle
        private Kostenstelle aktKostenstelle;

        // Kostenstelle, Kostenträger (Vom Formular für die Suche)
        public KstKtrTyp typ;

        /// <summary>
        /// True only while Neu or Kopieren add a row to the cost-centre list in code, so
        /// KostenstelleListView_SelectedIndexChanged ignores that selection instead of reloading
        /// the record and replacing the new aktKostenstelle.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Set in KostenstelleAusgewählt to whether the loaded cost centre has any rows in the
        /// account list; Löschen refuses to delete while it is true.
        /// </summary>
        private bool kstBebucht;
        /// <summary>
        /// Keeps the Suche flag from the constructor; UpdateButtons passes it to PrepareButtons,
        /// and the constructor uses it to limit the form in search mode.
        /// </summary>
        private bool suche;
        private TabPage tabPageKST;
        private ZephirLabel label7;
        private ZephirLabel label8;
        private ZephirLabel label6;
        private ZephirLabel label10;
        private ZephirLabel label11;
        private ZephirLabel label12;
        private ZephirLabel label4;
        private ZephirLabel label3;
        private ZephirLabel label2;
        private ZephirLabel label1;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbNummer;
        private ZephirRichTextBox riText;
        private ZephirTextBox tbBezeichnung;
        private ZephirComboBox cobStatus;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private GroupBox gbKST;
        private KostenstellenSuchPanel ucSuchPanel;
        private GroupBox gbPlanKst;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanAktJahrKst;
        private GroupBox gbSaldoKst;
        private BetragAnzeigePicker ucBetragAktJahrKst;
        private BetragAnzeigePicker ucBetragLtzMonKst;
        private BetragAnzeigePicker ucBetragFolgeKst;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanVorJahrKst;
        private BetragAnzeigePicker ucBetragAktMonKst;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanGesamtKst;
        private ZephirLabel label24;
        private BetragAnzeigePicker ucBetragGesamtKst;
        private ZephirLabel label25;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEröffnungKst;
        private ZephirLabel label26;
        private BetragAnzeigePicker ucBetragVorMonKst;
        private ZephirLabel label27;
        private BetragAnzeigePicker ucBetragVJahrKst;
        private ZephirLabel label9;
        private BetragAnzeigePicker ucBetragVVJahrKst;
        private TabPage tabPageKonto;
        private GroupBox gbPlanKonto;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanGesamtKonto;
        private ZephirLabel label21;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanAktJahrKonto;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanVorJahrKonto;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private GroupBox gbSaldoKonto;
        private BetragAnzeigePicker ucBetragVorMon;
        private ZephirLabel label28;
        private BetragAnzeigePicker ucBetragGesamt;
        private ZephirLabel label23;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEröffnung;
        private ZephirLabel label22;
        private BetragAnzeigePicker ucBetragVVJahr;
        private BetragAnzeigePicker ucBetragVJahr;
        private BetragAnzeigePicker ucBetragAktJahr;
        private BetragAnzeigePicker ucBetragLtzMon;
        private BetragAnzeigePicker ucBetragFolge;
        private ZephirLabel label15;
        private ZephirLabel label17;
        private ZephirLabel label19;
        private ZephirLabel label16;
        private ZephirLabel label18;
        private ZephirLabel label20;
        private BetragAnzeigePicker ucBetragAktMon;
        private GroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLohnkostenZuschlagsSatz;
        private ZephirLabel label29;
        private ZephirLabel label30;
        private Kostenbereiche.KostenbereichPicker ucKostenbereich;
        private ZephirLabel label5;
        private ZephirLabel zephirLabel1;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Kostenstellen- und Kostenträgerstamm, öffnen ohne bestimmte Kostenstelle
        /// </summary>
        public KstKtrBaseForm()
        {
            // Designer-only construction: none of the panel wiring, event hookups or permission
            // handling of the full constructor runs here.
            InitializeComponent();
            var B = User.Current;
        }

        /// <summary>
        /// Kostenstellen- und Kostenträgerstamm, öffnen ohne bestimmte Kostenstelle
        /// </summary>
        public KstKtrBaseForm(User User, KstKtrTyp Typ) :
            this(User, Typ, false, null)
        {
        }

        /// <summary>
        /// Kostenstellen- und Kostenträgerstamm
        /// </summary>
        /// <param name="Typ"></param>
        /// <param name="Suche"></param>
        /// <param name="Nummer">Auswahl eines Datensatzes</param>
        /// <param name="User">Referenz auf Benutzerverwaltung</param>
        public KstKtrBaseForm(User User, KstKtrTyp Typ, bool Suche, string Nummer) : base(User,
            CallaTia.LizenzTyp.FiBu, "29")
        {
            // InitializeComponent must run first, because every control used below, including
            // ucSuchPanel and tcFormular, is created there.
            InitializeComponent();
            this.InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
            // Without a current user the constructor stops here, leaving the designer layout with
            // no events, status items or button setup.
            if (User.Current == null)
                return;

            // suche and typ are stored before the search panel is configured, because the panel
            // receives typ on the next lines.
            suche = Suche;
            typ = Typ;

            user = User;
            HandBuchTyp = HandBuchTyp.Kostenstellen;

            // Suchpanel
            ucSuchPanel.User = user;
            ucSuchPanel.Typ = typ;
            // Nummer is handed to the panel as a preselection; the shown code does not check it,
            // so a null Nummer from the two-argument constructor goes in as well.
            ucSuchPanel.VorauswahlSetzen(Nummer);

            //Formular
            cobStatus.Items.AddRange(new object[]
            {
                Sprachtools.Translate("Aktiv"),
                Sprachtools.Translate("Passiv")
            });

            // The window title, the first tab and both cost-centre group boxes take their wording
            // from typ, so the same form serves cost centres and cost units.
            Text = typ.ToString();
            tabPageKST.Text = typ.ToString();
            gbSaldoKst.Text = Sprachtools.Translate("Saldo - {0}", typ.ToString());
            gbPlanKst.Text = Sprachtools.Translate("Planvorgabe - {0}", typ.ToString());
            foreach (TabPage Page in tcFormular.TabPages)
            {
                // Change handlers are installed on every tab page, so edits in any field on either
                // page are tracked by the base form.
                ChangedHandlerInstallieren(Page);
            }

            // Events
            ucSuchPanel.AlleKonten.Visible = false;
            // The "all accounts" option stays hidden until KostenstelleAusgewählt makes it visible
            // for a loaded cost centre.
            ucSuchPanel.KostenstelleListView.SelectedIndexChanged += KostenstelleListView_SelectedIndexChanged;
            ucSuchPanel.KontenListView.SelectedIndexChanged += KontenListView_SelectedIndexChanged;

            ucSuchPanel.KostenstelleListView.ItemActivate += KostenstelleListView_ItemActivate;
            ucSuchPanel.KontenListView.ItemActivate += KontenListView_ItemActivate;
            ucSuchPanel.AlleKonten.CheckedChanged += AlleKonten_CheckedChanged;
            // Focus handlers on the three editable group boxes deactivate the search panel's group
            // boxes while a record is being edited.
            GotFocusHandlerInstallieren(gbKST, gbKST_GotFocus);
            LostFocusHandlerInstallieren(gbKST, gbKST_LostFocus);
            GotFocusHandlerInstallieren(gbPlanKonto, gbPlanKonto_GotFocus);
            LostFocusHandlerInstallieren(gbPlanKonto, gbPlanKonto_LostFocus);
            GotFocusHandlerInstallieren(gbPlanKst, gbPlanKst_GotFocus);
            LostFocusHandlerInstallieren(gbPlanKst, gbPlanKst_LostFocus);

            // The form starts with no record selected: masks cleared, account list emptied and all
            // three selection fields null.
            KeineKostenstelleAusgewählt();
            ButtonsStart();

            // This must follow ButtonsStart, which enables tsNeu unconditionally; reversing the
            // order would let users without the New permission create records.
            if (!PermSet.New)
            {
                tsNeu.Enabled = false;
            }

            // Editiermodus(false) is safe here although aktKostenstelle is null, because only the
            // Editable branch reads aktKostenstelle.IsNew.
            Editiermodus(false);

            // wenn Suche
            if (suche && User.Current.RolePermission("29", RoleAccess.Read))
            {
                // In search mode with read rights the expand button is disabled and the tab
                // control hidden, so the form acts as a picker.
                buErweitern.Enabled = false;
                SetTabControlAnzeigen(false);
            }

            if (User.Current.RolePermission("29", RoleAccess.Write))
            {
                // Write permission is checked after the search branch and enables buErweitern
                // again, so write access overrides the search restriction.
                buErweitern.Enabled = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property für aktuelle Kostenstelle / Kostenträger
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // The base form works on the selected cost centre as its record; it is null when
            // nothing is selected.
            get { return aktKostenstelle; }
        }

        /// <summary>
        /// Gives callers the selected cost centre or cost unit, for example after the form was used
        /// for searching; null when none is selected.
        /// </summary>
        public Kostenstelle GewählteKstKtr
        {
            get { return aktKostenstelle; }
        }

        #endregion

        #region Klassenmethoden

        /// <summary>
        /// Bearbeiten Knopf
        /// </summary>
        protected override void Bearbeiten()
        {
            // The toolbar button's state doubles as the permission gate, so the list ItemActivate
            // handlers, which call this directly, do nothing while editing is not offered.
            if (!tsBearbeiten.Enabled)
            {
                return;
            }

            Editiermodus(true);
            tsBearbeiten.Enabled = false;
            // The focused list decides the edit scope. If the account list has focus and an
            // assignment exists, only the account's plan and opening values stay editable.
            // Otherwise the cost centre's fields are editable and the account fields are locked.
            if (ucSuchPanel.KontenListView.Focused && aktKostenstelleKonto != null)
            {
                tbNummer.Protected = true;
                cobStatus.Protected = true;
                tbBezeichnung.Protected = true;
                riText.Protected = true;

                tbPlanVorJahrKst.Protected = true;
                tbPlanAktJahrKst.Protected = true;
                tbPlanGesamtKst.Protected = true;
                tbEröffnungKst.Protected = true;
                tbEröffnung.Focus();
            }
            else
            {
                tbEröffnung.Protected = true;
                tbPlanVorJahrKonto.Protected = true;
                tbPlanAktJahrKonto.Protected = true;
                tbPlanGesamtKonto.Protected = true;
                tbBezeichnung.Focus();
            }
        }

        /// <summary>
        /// Setze den Button auf die Ausgangsbedingung zurück
        /// </summary>
        public void ButtonsStart()
        {
            // Resets the toolbar to its state with no record: only New is offered.
            tsNeu.Enabled = true;
            tsBearbeiten.Enabled = false;
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
            tsLöschen.Enabled = false;
            tsKopieren.Enabled = false;
        }

        /// <summary>
        /// Strg+A: Anzeige aller Konten umschalten
        /// </summary>
        public void ControlA()
        {
            // Toggling is ignored while editing or with no cost centre, because the account list
            // belongs to the loaded cost centre.
            if (aktKostenstelle != null && !editiermodus)
            {
                ucSuchPanel.AlleKonten.Checked = !ucSuchPanel.AlleKonten.Checked;
                ucSuchPanel.KostenstelleListView.Focus();
            }
        }

        /// <summary>
        /// Nicht Impl.
        /// </summary>
        protected override void Drucken()
        {
        }

        /// <summary>
        /// Editiermodus an- oder ausschalten
        /// </summary>
        /// <param name="Editable"></param>
        protected override void Editiermodus(bool Editable)
        {
            // editiermodus is read by UpdateButtons, ControlA and the focus handlers, so it must
            // be set before the pages are switched.
            editiermodus = Editable;

            foreach (TabPage Page in tcFormular.TabPages)
            {
                // Every control on both tab pages is switched first; the lines after this loop
                // then narrow the result.
                SetEditable(Page, Editable);
            }

            if (Editable)
            {
                tsBearbeiten.Enabled = false;
                // The number can be typed in only for a new record; an existing record keeps its
                // number. This branch reads aktKostenstelle, so edit mode may only be switched on
                // while a cost centre is loaded.
                tbNummer.Protected = !aktKostenstelle.IsNew;
            }
            else
            {
                //Focus auf Listview
                if (ActiveListView != null)
                    ActiveListView.Focus();
            }

            // The saldo groups are forced read-only in both modes, because they only show computed
            // amounts.
            SetEditable(gbSaldoKonto, false);
            SetEditable(gbSaldoKst, false);
            // These two run after the saldo groups are locked, so the opening-value boxes inside
            // those groups follow the edit mode again. Moving them above would leave them
            // read-only.
            tbEröffnungKst.Protected = !Editable;
            tbEröffnung.Protected = !Editable;
        }

        /// <summary>
        /// Alle Werte zurücksetzen
        /// </summary>
        private void KeinKontoAusgewählt()
        {
            // While pageflag is set the displayed account values are kept, and only the selection
            // fields and protections are reset.
            if (!pageflag)
            {
                LeereMaskeLaden(gbSaldoKonto);
                LeereMaskeLaden(gbPlanKonto);
            }

            // The account's plan fields for the current and previous year are locked because no
            // assignment exists to write them to.
            tbPlanVorJahrKonto.Protected = true;
            tbPlanAktJahrKonto.Protected = true;

            aktKostenstelleKonto = null;
            aktSachKonto = null;
        }

        /// <summary>
        /// Leeren, da keine Kostenstelle ausgewählt ist.
        /// </summary>
        private void KeineKostenstelleAusgewählt()
        {
            // Edit mode is ended before clearing, unless pageflag is set; after clearing, the cost
            // centre and both account references are null.
            if (!pageflag)
                Editiermodus(false);
            LeereMaskeLaden(tcFormular);
            ucSuchPanel.KontenListView.Items.Clear();
            aktKostenstelle = null;
            aktKostenstelleKonto = null;
            aktSachKonto = null;
        }

        /// <summary>
        /// Neues SachKonto aus Konten Listview wurde ausgewählt
        /// </summary>
        /// <param name="KontoID"></param>
        private void KontoAusgewählt(int KontoID)
        {
            try
            {
                // aktKostenstelleKonto must be assigned before MaskeLaden, because the SachKonto
                // overload reads its plan values and amounts from that field, not from its
                // parameter.
                aktSachKonto = new SachKonto(KontoID);
                aktKostenstelleKonto = new KstKontoZuordnung(user, aktKostenstelle, aktSachKonto);
                MaskeLaden(aktSachKonto);
            }
            catch (ApplicationException e)
            {
                // On an ApplicationException the user is notified; a reference already assigned
                // before the failure stays in place.
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Die ausgewählte Kostenstelle soll kopiert werden
        /// </summary>
        protected override void Kopieren()
        {
            // Speicherabfrage runs only when copying is enabled; if it returns false the copy is
            // abandoned.
            if (!tsKopieren.Enabled || !Speicherabfrage())
            {
                return;
            }

            // Neuen Datensatz erstellen
            try
            {
                // The copy becomes the current record at once, and the old account selection is
                // cleared because it belonged to the source.
                aktKostenstelle = new Kostenstelle(aktKostenstelle);
                KeinKontoAusgewählt();
                //Listview
                var i = new ListViewItem(aktKostenstelle.ID.ToString());
                i.Tag = aktKostenstelle.ID;
                // The flag is set around Add and the selection so the selection handler does not
                // reload a stored record over the copy.
                inserting = true;
                ucSuchPanel.KostenstelleListView.Items.Add(i);
                i.Focused = true;
                i.Selected = true;
                inserting = false;
                MaskeLaden(aktKostenstelle);

                // Edit mode is switched on directly, and Save and Discard are enabled here instead
                // of through UpdateButtons.
                Editiermodus(true);
                UpdateListView();
                tsSpeichern.Enabled = true;
                tsVerwerfen.Enabled = true;
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Neue Kostenstelle aus Kostenstellen Listview wurde ausgewählt.
        /// </summary>
        /// <param name="KostenstelleID"></param>
        private void KostenstelleAusgewählt(int KostenstelleID)
        {
            try
            {
                // The record is loaded first because KontenListeLaden and kstBebucht both depend
                // on this cost centre. For example, three account rows give kstBebucht true, and
                // zero rows give false.
                aktKostenstelle = new Kostenstelle(user, KostenstelleID);
                ucSuchPanel.KontenListeLaden(KostenstelleID);
                kstBebucht = ucSuchPanel.KontenListView.Items.Count != 0;
                // Unchecking "all accounts" keeps the list at the accounts that belong to this
                // cost centre, which is what kstBebucht was just computed from.
                ucSuchPanel.AlleKonten.Checked = false;
                ucSuchPanel.AlleKonten.Visible = true;

                // The account selection is cleared before the cost centre is shown, so the account
                // page never shows values from the previous cost centre.
                KeinKontoAusgewählt();
                MaskeLaden(aktKostenstelle);
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Ausgewählter Kostenstelle wird gelöscht
        /// </summary>
        protected override void Löschen()
        {
            if (!tsLöschen.Enabled)
            {
                return;
            }

            // Deletion is offered only for a cost centre with no account rows; otherwise the
            // message below explains why it is refused.
            if (!kstBebucht)
            {
                try
                {
                    var Antwort = MessageBoxButtons.YesNo;
                    // The dialog defaults to the second button, so pressing Enter answers No and
                    // keeps the record.
                    if (MessageBox.Show(this, Sprachtools.Translate("{0} wirklich löschen?", Text),
                        Sprachtools.S_Achtung, Antwort, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }

                    // The record is deleted from the store before the list row is removed; if
                    // Delete throws, the row and the mask stay as they were.
                    aktKostenstelle.Delete();
                    //Liste aktualisieren
                    ucSuchPanel.KostenstelleListView.Focus();
                    // The row is removed by the deleted record's ID only while the list still has
                    // a selection.
                    if (ucSuchPanel.KostenstelleListView.SelectedIndices.Count > 0)
                    {
                        ucSuchPanel.KostenstelleListView.DeleteItem(aktKostenstelle.ID);
                    }

                    // If no row is selected after the removal, the mask is emptied,
                    // aktKostenstelle set to null and focus moved to the search field.
                    if (ucSuchPanel.KostenstelleListView.SelectedIndices.Count == 0)
                    {
                        LeereMaskeLaden(tcFormular);
                        aktKostenstelle = null;
                        ucSuchPanel.SuchfeldFokussieren();
                    }
                }
                catch (ApplicationException e)
                {
                    MessageBox.Show(this, Sprachtools.Translate("{0} kann nicht gelöscht werden!\n{1}", Text, e.Message));
                }
            }
            else
            {
                MessageBox.Show(this,
                    Sprachtools.Translate("{0} kann nicht gelöscht werden!\n{1} wurde bebucht.", Text, Text));
            }

            // Runs on every path past the enabled check, including refusal and cancel, so the
            // toolbar matches the current selection.
            UpdateButtons();
        }

        protected override void MaskenLaden()
        {
            // Reloads both masks from the objects in memory. The account mask is filled only when
            // an account is selected, and it also needs aktKostenstelleKonto.
            if (aktKostenstelle != null)
            {
                MaskeLaden(aktKostenstelle);
            }

            if (aktSachKonto != null)
            {
                MaskeLaden(aktSachKonto);
            }
        }

        /// <summary>
        /// Formular mit Daten aus AktKostenstelle fuellen
        /// </summary>
        /// <param name="AktKostenstelle"></param>
        public void MaskeLaden(Kostenstelle AktKostenstelle)
        {
            // isLoading is true while the fields are filled from the record and is reset at the
            // end of the method.
            isLoading = true;
            tbNummer.Text = AktKostenstelle.Nummer.ToString();
            tbBezeichnung.Text = AktKostenstelle.Bezeichnung;
            riText.Text = AktKostenstelle.Beschreibung;
            ucKostenbereich.DatensatzID = AktKostenstelle.KostenbereichID;
            tbPlanAktJahrKst.Value = AktKostenstelle.PlanAktJahr;
            tbPlanVorJahrKst.Value = AktKostenstelle.PlanVorjahr;
            tbPlanGesamtKst.Value = AktKostenstelle.PlanGesamt;
            tbLohnkostenZuschlagsSatz.Value = AktKostenstelle.LohnkostenZuschlagsSatz;
            // The status box shows the translated "Aktiv" or "Passiv"; Speichern reads it back by
            // comparing against the same translated "Passiv".
            if (AktKostenstelle.Aktiv)
            {
                cobStatus.Text = Sprachtools.Translate("Aktiv");
            }
            else
            {
                cobStatus.Text = Sprachtools.Translate("Passiv");
            }
            // The saldo amounts come from the aktKostenstelle field, not from the parameter, so
            // the two should refer to the same record.
            UmsätzeKostenstelle();
            isLoading = false;
        }

        /// <summary>
        /// Formular mit Daten aus AktSachKonto fuellen
        /// </summary>
        /// <param name="AktSachKonto"></param>
        public void MaskeLaden(SachKonto AktSachKonto)
        {
            isLoading = true;
            // Only the account number for the two group titles comes from the parameter; plan
            // values and amounts come from aktKostenstelleKonto, which must not be null.
            gbSaldoKonto.Text = Sprachtools.Translate("Saldo - Sachkonto {0}", AktSachKonto.KontoNr);
            gbPlanKonto.Text = Sprachtools.Translate("Planvorgabe - Sachkonto {0}", AktSachKonto.KontoNr);
            tbPlanAktJahrKonto.Value = aktKostenstelleKonto.PlanAktJahr;
            tbPlanVorJahrKonto.Value = aktKostenstelleKonto.PlanVorjahr;
            tbPlanGesamtKonto.Value = aktKostenstelleKonto.PlanGesamt;
            UmsätzeKostenstelleSachKonto();
            isLoading = false;
        }

        /// <summary>
        /// Neue Kostenstelle wird angelegt und eine neue Zeile wird erzeugt
        /// </summary>
        protected override void Neu()
        {
            // Both the New permission and the toolbar state must allow creation before any pending
            // changes are queried.
            if (!PermSet.New || !tsNeu.Enabled)
            {
                return;
            }

            if (Speicherabfrage())
            {
                // A fresh record of the form's type is created, and its proposed number is shown
                // before the row is added.
                aktKostenstelle = new Kostenstelle(user, typ);
                tbNummer.Text = aktKostenstelle.Nummer.ToString();
                // Listview
                inserting = true;
                // inserting keeps the selection handler from reacting to the new row, and the
                // account list is emptied because a new cost centre has no accounts.
                ucSuchPanel.KostenstelleListView.InsertNewItem(aktKostenstelle.ID);
                ucSuchPanel.KontenListView.Items.Clear();
                inserting = false;

                //Editieren ein 
                Editiermodus(true);

                //Felder neu sperren
                tbPlanVorJahrKonto.Protected = true;
                // A new cost centre has no account assignment, so the account's plan and opening
                // fields stay locked even in edit mode.
                tbPlanAktJahrKonto.Protected = true;
                tbPlanGesamtKonto.Protected = true;
                tbEröffnung.Protected = true;

                MaskeLaden(aktKostenstelle);
                UpdateListView();
                tbNummer.Focus();
                //Ändern des Ausganszustands  hinsichtlich Speichern
                aktKostenstelle.Modified = true;
                aktKostenstelle.IsNew = true;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Nicht Impl.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Änderungen der Eingabefelder in Kostenstelle übertragen und danach speichern
        /// </summary>
        protected override bool Speichern()
        {
            if (!tsSpeichern.Enabled)
            {
                return false;
            }

            // Fehlerhafte Eingaben abfangen
            foreach (TabPage page in tcFormular.TabPages)
            {
                // Every control on every page must pass validation; the first failing page stops
                // the save with a format message.
                if (!ValidateAllControls(page))
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
                    return false;
                }
            }

            // With no cost centre loaded there is nothing to save, so the method returns false
            // without notifying.
            if (aktKostenstelle == null)
            {
                return false;
            }

            // Daten abspeichern
            try
            {
                //SachKonto
                if (aktKostenstelleKonto != null)
                {
                    // The account assignment is written and saved before the cost centre. If the
                    // cost-centre part then fails, the assignment's save has already run.
                    aktKostenstelleKonto.PlanAktJahr = tbPlanAktJahrKonto.Value;
                    aktKostenstelleKonto.PlanVorjahr = tbPlanVorJahrKonto.Value;
                    aktKostenstelleKonto.PlanGesamt = tbPlanGesamtKonto.Value;
                    aktKostenstelleKonto.Eröffnungswert = tbEröffnung.Value;
                    aktKostenstelleKonto.Save();
                    aktKostenstelleKonto.Modified = false;
                    MaskeLaden(aktSachKonto);
                }

                //Kostenstelle
                if (aktKostenstelle.IsNew)
                {
                    //hier auch Nummer ändern, wird sofort auf Doppelung geprüft
                    if (aktKostenstelle.Nummer != tbNummer.Value)
                    {
                        // A number longer than 8 characters asks for confirmation, mentioning the
                        // DATEV export: "123456789" has 9 characters and prompts, and answering No
                        // keeps the record unsaved. tbNummer allows up to 10 characters.
                        if (tbNummer.Text.Length > 8)
                        {
                            if (MessageBox.Show(this,
                                    Sprachtools.Translate(
                                        "Die von Ihnen eingegebene Nummer ist zu lang für die Datev - Auslagerung!\nFortfahren und trotzdem speichern?"),
                                    Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                tbNummer.Focus();
                                return false;
                            }
                        }

                        // A number already in use is rejected and the box is reset to the record's
                        // current number.
                        if (aktKostenstelle.NummerExist(tbNummer.Value))
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Ihre gewählte Nummer existiert bereits."));
                            tbNummer.Text = aktKostenstelle.Nummer.ToString();
                            tbNummer.Focus();
                            return false;
                        }

                        // The number is taken over only for new records whose typed number
                        // differs; an existing record's number is never written here.
                        aktKostenstelle.Nummer = tbNummer.Value;
                    }
                }

                // Any status text other than the translated "Passiv" counts as active, including
                // an empty box.
                aktKostenstelle.Aktiv = !(cobStatus.Text.Equals(Sprachtools.Translate("Passiv")));
                aktKostenstelle.Beschreibung = riText.Text;
                aktKostenstelle.Bezeichnung = tbBezeichnung.Text;
                aktKostenstelle.PlanAktJahr = tbPlanAktJahrKst.Value;
                aktKostenstelle.PlanVorjahr = tbPlanVorJahrKst.Value;
                aktKostenstelle.PlanGesamt = tbPlanGesamtKst.Value;
                aktKostenstelle.Eröffnungswert = tbEröffnungKst.Value;
                aktKostenstelle.LohnkostenZuschlagsSatz = tbLohnkostenZuschlagsSatz.Value;
                aktKostenstelle.KostenbereichID = ucKostenbereich.DatensatzID;
                aktKostenstelle.Save();
                aktKostenstelle.Modified = false;
                // After a successful save the record is no longer new, so UpdateButtons offers
                // Delete and Copy again.
                aktKostenstelle.IsNew = false;
                MaskeLaden(aktKostenstelle);
                //Listview
                UpdateListView();
                UpdateButtons();
                return true;
            }
            catch (Exception)
            {
                // Any exception during saving is reduced to one generic message, and false is
                // returned so callers treat the save as not done.
                ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Speichern"));
                return false;
            }
        }

        /// <summary>
        /// Anzeige aktuelle Werte der Kostenstelle
        /// </summary>
        public void UmsätzeKostenstelle()
        {
            try
            {
                // The total is opening value plus credit minus debit: 1,000 opening, 500 credit
                // and 200 debit give 1,300.
                ucBetragGesamtKst.Betrag = aktKostenstelle.Eröffnungswert + aktKostenstelle.UmsatzHabenGesamt -
                                           aktKostenstelle.UmsatzSollGesamt;
                tbEröffnungKst.Value = aktKostenstelle.Eröffnungswert;
                // Every period amount is credit minus debit for that period. The amount for the
                // year before the previous one is shown as stored, without that subtraction.
                ucBetragVorMonKst.Betrag = aktKostenstelle.UmsatzHabenVorPeriode - aktKostenstelle.UmsatzSollVorPeriode;
                ucBetragAktMonKst.Betrag = aktKostenstelle.UmsatzHabenAktPeriode - aktKostenstelle.UmsatzSollAktPeriode;
                ucBetragAktJahrKst.Betrag = aktKostenstelle.UmsatzHabenJahr - aktKostenstelle.UmsatzSollJahr;
                ucBetragFolgeKst.Betrag = aktKostenstelle.UmsatzHabenFolgePeriode - aktKostenstelle.UmsatzSollFolgePeriode;
                ucBetragLtzMonKst.Betrag = aktKostenstelle.UmsatzHabenLMVorJahr - aktKostenstelle.UmsatzSollLMVorJahr;
                ucBetragVJahrKst.Betrag = aktKostenstelle.UmsatzHabenVorJahr - aktKostenstelle.UmsatzSollVorJahr;
                ucBetragVVJahrKst.Betrag = aktKostenstelle.Saldo2VorJahr;
            }
            catch (ApplicationException e)
            {
                // Only ApplicationException is caught here, so a null aktKostenstelle reaching
                // this method is not handled by this block.
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Anzeige aktuelle Werte des Sachkontos der Kostenstelle
        /// </summary>
        public void UmsätzeKostenstelleSachKonto()
        {
            // Any exception in this block is reported, and the account selection and its amounts
            // are cleared.
            try
            {
                // Uses the same formula as the cost-centre saldo, applied to the assignment of
                // this cost centre and account.
                ucBetragGesamt.Betrag = aktKostenstelleKonto.Eröffnungswert + aktKostenstelleKonto.UmsatzHabenGesamt -
                                        aktKostenstelleKonto.UmsatzSollGesamt;
                tbEröffnung.Value = aktKostenstelleKonto.Eröffnungswert;
                ucBetragVorMon.Betrag = aktKostenstelleKonto.UmsatzHabenVorPeriode -
                                        aktKostenstelleKonto.UmsatzSollVorPeriode;
                ucBetragAktMon.Betrag = aktKostenstelleKonto.UmsatzHabenAktPeriode -
                                        aktKostenstelleKonto.UmsatzSollAktPeriode;
                ucBetragAktJahr.Betrag = aktKostenstelleKonto.UmsatzHabenJahr - aktKostenstelleKonto.UmsatzSollJahr;
                ucBetragFolge.Betrag = aktKostenstelleKonto.UmsatzHabenFolgePeriode -
                                       aktKostenstelleKonto.UmsatzSollFolgePeriode;
                ucBetragLtzMon.Betrag = aktKostenstelleKonto.UmsatzHabenLMVorJahr - aktKostenstelleKonto.UmsatzSollLMVorJahr;
                ucBetragVJahr.Betrag = aktKostenstelleKonto.UmsatzHabenVorJahr - aktKostenstelleKonto.UmsatzSollVorJahr;
                ucBetragVVJahr.Betrag = aktKostenstelleKonto.Saldo2VorJahr;
            }
            catch (Exception e)
            {
                KeinKontoAusgewählt();
                ZephirEvents.Notification(e.Message);
            }
        }

        /// <summary>
        /// Setzen der einzelnen Buttonattribute
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktKostenstelle != null)
            {
                // Edit is offered only outside edit mode; && binds tighter than ||, so an
                // assignment counts only when it exists and is modified.
                tsBearbeiten.Enabled = !editiermodus;
                tsVerwerfen.Enabled = aktKostenstelle.Modified || aktKostenstelle.IsNew
                                      || aktKostenstelleKonto != null && aktKostenstelleKonto.Modified;
                tsSpeichern.Enabled = aktKostenstelle.Modified || aktKostenstelle.IsNew
                                                               || aktKostenstelleKonto != null &&
                                                               aktKostenstelleKonto.Modified;
                // A record that was never saved cannot be deleted or copied.
                tsLöschen.Enabled = !aktKostenstelle.IsNew;
                tsKopieren.Enabled = !aktKostenstelle.IsNew;
            }
            else
            {
                tsNeu.Enabled = true;
                tsBearbeiten.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
                tsLöschen.Enabled = false;
                tsKopieren.Enabled = false;
            }

            // zur Basisklasse
            PrepareButtons(suche);
        }

        /// <summary>
        /// Listview akualisieren
        /// </summary>
        public void UpdateListView()
        {
            //Listview
            var item = ucSuchPanel.KostenstelleListView.FindByTag(aktKostenstelle.ID);
            if (item != null)
            {
                // Rows added by Neu or Kopieren start with a single subitem. With three columns,
                // for example, two empty subitems are appended so the texts below have somewhere
                // to go.
                while (item.SubItems.Count < ucSuchPanel.KostenstelleListView.Columns.Count)
                {
                    item.SubItems.Add("");
                }

                // The row is matched by its Tag holding the record ID. If no row has that ID
                // nothing is updated, and aktKostenstelle must not be null.
                item.SubItems[0].Text = aktKostenstelle.Nummer.ToString();
                item.SubItems[1].Text = aktKostenstelle.Bezeichnung;
                item.SubItems[2].Text = aktKostenstelle.Beschreibung;
            }
        }

        /// <summary>
        /// Änderungen an der Stammdaten der aktuellen Kostenstelle zurunehmen
        /// </summary>
        protected override void Verwerfen()
        {
            if (!tsVerwerfen.Enabled)
            {
                return;
            }

            //Kostenstelle
            if (aktKostenstelle != null && aktKostenstelle.Modified)
            {
                // Reject restores the record's data, and the mask is reloaded from it so the typed
                // values disappear.
                aktKostenstelle.Reject();
                MaskeLaden(aktKostenstelle);
                // aus der Listview herausnehmen
                if (aktKostenstelle.IsNew)
                {
                    // A record that is still flagged new after Reject has its row removed from the
                    // list as well.
                    ucSuchPanel.KostenstelleListView.DeleteItem(aktKostenstelle.ID);
                }
            }

            //KontoZuordnung
            if (aktKostenstelleKonto != null && aktKostenstelleKonto.Modified)
            {
                // Edits to the account fields are written to the assignment only in Speichern, so
                // reloading the mask from the unchanged assignment discards them.
                MaskeLaden(aktSachKonto);
                // This block also clears the cost centre's Modified flag, so UpdateButtons
                // disables Save and Discard afterwards.
                aktKostenstelle.Modified = false;
                aktKostenstelleKonto.Modified = false;
            }

            // Edit mode ends on every path past the enabled check, and the focus moves back to the
            // active list.
            Editiermodus(false);
            UpdateButtons();
        }

        /// <summary>
        /// Anzeige aller Konten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
 		public void AlleKonten_CheckedChanged(object sender, EventArgs e)
 		{
            // Unchecking "all accounts" while the account list is empty clears the account
            // references, so no stale assignment remains for saving.
            if (!ucSuchPanel.AlleKonten.Checked && ucSuchPanel.KontenListView.Items.Count == 0)
            {
                aktSachKonto = null;
                aktKostenstelleKonto = null;
                ucSuchPanel.KostenstelleListView.Focus();
            }
        }

        private void gbKST_GotFocus(object sender, EventArgs e)
        {
            if (aktKostenstelle != null && editiermodus)
            {
                // While editing, both group boxes of the search panel are marked inactive, showing
                // that input now belongs to the detail area.
                ucSuchPanel.KontoGroupBox.Activated = false;
                ucSuchPanel.KostenstelleGroupBox.Activated = false;
            }
        }

        private void gbKST_LostFocus(object sender, EventArgs e)
        {
        }

        private void gbPlanKonto_GotFocus(object sender, EventArgs e)
        {
            // Same as for the master data group, but only when an account is selected, because
            // this group edits the account's plan values.
            if (aktSachKonto != null && editiermodus)
            {
                ucSuchPanel.KontoGroupBox.Activated = false;
                ucSuchPanel.KostenstelleGroupBox.Activated = false;
            }
        }

        private void gbPlanKonto_LostFocus(object sender, EventArgs e)
        {
        }

        private void gbPlanKst_GotFocus(object sender, EventArgs e)
        {
            // Same handling as gbKST_GotFocus, for the cost centre's plan values.
            if (aktKostenstelle != null && editiermodus)
            {
                ucSuchPanel.KontoGroupBox.Activated = false;
                ucSuchPanel.KostenstelleGroupBox.Activated = false;
            }
        }

        private void gbPlanKst_LostFocus(object sender, EventArgs e)
        {
        }
		#endregion


        public void KontenListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating an account row starts editing with the account list focused, so
            // Bearbeiten locks the cost-centre fields.
            Bearbeiten();
        }

        public void KontenListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When Speicherabfrage returns false, the change of account row is not processed and
            // the previous account stays loaded.
            if (Speicherabfrage())
            {
                if (ucSuchPanel.KontenListView.SelectedItems.Count != 0)
                {
                    if (!pageflag)
                    {
                        Editiermodus(false);
                    }

                    // Row Tags hold account IDs as ints; the first selected row decides which
                    // account is loaded.
                    KontoAusgewählt((int) ucSuchPanel.KontenListView.SelectedItems[0].Tag);
                    // Marks the account group of the search panel active, the counterpart of the
                    // GotFocus handlers that deactivate it.
                    ucSuchPanel.KontoGroupBox.Activated = true;
                }
                else
                {
                    KeinKontoAusgewählt();
                }

                UpdateButtons();
                // After UpdateButtons has run, Delete is switched off again, so no deletion is
                // offered while a change of account row is being handled.
                tsLöschen.Enabled = false;
            }
        }

        public void KostenstelleListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating a cost-centre row starts editing with the cost-centre fields open, unless
            // the account list has focus.
            Bearbeiten();
        }

        public void KostenstelleListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the rows selected by Neu and Kopieren, which would otherwise reload a stored
            // record over the new one.
            if (inserting)
            {
                return;
            }

            if (Speicherabfrage())
            {
                if (ucSuchPanel.KostenstelleListView.SelectedItems.Count != 0)
                {
                    if (!pageflag)
                    {
                        Editiermodus(false);
                    }

                    // The Tag of the first selected row holds the cost-centre ID as an int.
                    KostenstelleAusgewählt((int) ucSuchPanel.KostenstelleListView.SelectedItems[0].Tag);
                }
                else
                {
                    KeineKostenstelleAusgewählt();
                }

                // Runs after both the selection and the empty case, so the toolbar matches the new
                // selection or its absence.
                UpdateButtons();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+A is taken before the focused control sees it; returning true marks the key as
            // handled.
            if (keyData == (Keys.Control | Keys.A))
            {
                ControlA();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs moves the focus to the list that matches the page: the cost-centre
            // list for the first, the account list for the second.
            if (tcFormular.SelectedTab == tabPageKST)
            {
                ucSuchPanel.KostenstelleListView.Focus();
            }

            if (tcFormular.SelectedTab == tabPageKonto)
            {
                ucSuchPanel.KontenListView.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds imageList1, before the base form
            // cleans up its own parts.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Builds the detail area: tabPageKST holds the master data, saldo, plan and cost
        /// accounting groups, and tabPageKonto holds the account's saldo and plan groups. The
        /// top-docked groups stack in the order shown by their Location values.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KstKtrBaseForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabPageKST = new TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKostenbereich = new FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichPicker();
			this.tbLohnkostenZuschlagsSatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbPlanKst = new System.Windows.Forms.GroupBox();
			this.tbPlanGesamtKst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPlanVorJahrKst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPlanAktJahrKst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSaldoKst = new System.Windows.Forms.GroupBox();
			this.ucBetragVVJahrKst = new FiBuModul.BetragAnzeigePicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragVJahrKst = new FiBuModul.BetragAnzeigePicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragVorMonKst = new FiBuModul.BetragAnzeigePicker();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragGesamtKst = new FiBuModul.BetragAnzeigePicker();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEröffnungKst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragAktJahrKst = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragLtzMonKst = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragFolgeKst = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragAktMonKst = new FiBuModul.BetragAnzeigePicker();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKST = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.riText = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageKonto = new TabPage();
			this.gbPlanKonto = new System.Windows.Forms.GroupBox();
			this.tbPlanGesamtKonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPlanAktJahrKonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPlanVorJahrKonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSaldoKonto = new System.Windows.Forms.GroupBox();
			this.ucBetragVorMon = new FiBuModul.BetragAnzeigePicker();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragGesamt = new FiBuModul.BetragAnzeigePicker();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEröffnung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragVVJahr = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragVJahr = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragAktJahr = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragLtzMon = new FiBuModul.BetragAnzeigePicker();
			this.ucBetragFolge = new FiBuModul.BetragAnzeigePicker();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBetragAktMon = new FiBuModul.BetragAnzeigePicker();
			this.ucSuchPanel = new FiBuModul.Kostenstelle.KostenstellenSuchPanel();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tabPageKST.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbPlanKst.SuspendLayout();
			this.gbSaldoKst.SuspendLayout();
			this.gbKST.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabPageKonto.SuspendLayout();
			this.gbPlanKonto.SuspendLayout();
			this.gbSaldoKonto.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(394, 45);
			this.panelDetails.Size = new System.Drawing.Size(590, 656);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(373, 45);
			this.splitterDetails.MinExtra = 373;
			this.splitterDetails.MinSize = 590;
			this.splitterDetails.Size = new System.Drawing.Size(21, 656);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 624);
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
			this.buttonpanel.Location = new System.Drawing.Point(0, 664);
			this.buttonpanel.Size = new System.Drawing.Size(373, 37);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			// 
			// tabPageKST
			// 
			this.tabPageKST.Controls.Add(this.groupBox1);
			this.tabPageKST.Controls.Add(this.gbPlanKst);
			this.tabPageKST.Controls.Add(this.gbSaldoKst);
			this.tabPageKST.Controls.Add(this.gbKST);
			this.tabPageKST.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.tabPageKST.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tabPageKST.Location = new System.Drawing.Point(4, 22);
			this.tabPageKST.Name = "tabPageKST";
			this.tabPageKST.Size = new System.Drawing.Size(582, 630);
			this.tabPageKST.TabIndex = 0;
			this.tabPageKST.Text = "Kostenstelle";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.label30);
			this.groupBox1.Controls.Add(this.ucKostenbereich);
			this.groupBox1.Controls.Add(this.tbLohnkostenZuschlagsSatz);
			this.groupBox1.Controls.Add(this.label29);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point(0, 488);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(582, 142);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Kostenrechnung";
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(460, 54);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(15, 21);
			this.zephirLabel1.TabIndex = 59;
			this.zephirLabel1.Text = "%";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(8, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(128, 21);
			this.label30.TabIndex = 58;
			this.label30.Text = "Kostenbereich";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKostenbereich
			// 
			this.ucKostenbereich.Kennzahl = "";
			this.ucKostenbereich.KostenbereichValidieren = true;
			this.ucKostenbereich.Location = new System.Drawing.Point(144, 24);
			this.ucKostenbereich.Name = "ucKostenbereich";
			this.ucKostenbereich.Size = new System.Drawing.Size(416, 21);
			this.ucKostenbereich.TabIndex = 57;
			// 
			// tbLohnkostenZuschlagsSatz
			// 
			this.tbLohnkostenZuschlagsSatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbLohnkostenZuschlagsSatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLohnkostenZuschlagsSatz.Location = new System.Drawing.Point(356, 54);
			this.tbLohnkostenZuschlagsSatz.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbLohnkostenZuschlagsSatz.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbLohnkostenZuschlagsSatz.Name = "tbLohnkostenZuschlagsSatz";
			this.tbLohnkostenZuschlagsSatz.Size = new System.Drawing.Size(98, 21);
			this.tbLohnkostenZuschlagsSatz.TabIndex = 0;
			this.tbLohnkostenZuschlagsSatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 54);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(342, 21);
			this.label29.TabIndex = 56;
			this.label29.Text = "Lohnfertigungsgemeinkostenzuschlagssatz";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbPlanKst
			// 
			this.gbPlanKst.Controls.Add(this.tbPlanGesamtKst);
			this.gbPlanKst.Controls.Add(this.label24);
			this.gbPlanKst.Controls.Add(this.tbPlanVorJahrKst);
			this.gbPlanKst.Controls.Add(this.tbPlanAktJahrKst);
			this.gbPlanKst.Controls.Add(this.label7);
			this.gbPlanKst.Controls.Add(this.label8);
			this.gbPlanKst.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbPlanKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbPlanKst.Location = new System.Drawing.Point(0, 400);
			this.gbPlanKst.Name = "gbPlanKst";
			this.gbPlanKst.Size = new System.Drawing.Size(582, 88);
			this.gbPlanKst.TabIndex = 2;
			this.gbPlanKst.TabStop = false;
			this.gbPlanKst.Text = "Planvorgabe - Kostenstelle";
			// 
			// tbPlanGesamtKst
			// 
			this.tbPlanGesamtKst.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanGesamtKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanGesamtKst.Location = new System.Drawing.Point(144, 24);
			this.tbPlanGesamtKst.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanGesamtKst.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanGesamtKst.Name = "tbPlanGesamtKst";
			this.tbPlanGesamtKst.Size = new System.Drawing.Size(135, 21);
			this.tbPlanGesamtKst.TabIndex = 0;
			this.tbPlanGesamtKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 24);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(130, 21);
			this.label24.TabIndex = 56;
			this.label24.Text = "Plan gesamt";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPlanVorJahrKst
			// 
			this.tbPlanVorJahrKst.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanVorJahrKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanVorJahrKst.Location = new System.Drawing.Point(424, 56);
			this.tbPlanVorJahrKst.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanVorJahrKst.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanVorJahrKst.Name = "tbPlanVorJahrKst";
			this.tbPlanVorJahrKst.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tbPlanVorJahrKst.Size = new System.Drawing.Size(135, 21);
			this.tbPlanVorJahrKst.TabIndex = 2;
			this.tbPlanVorJahrKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbPlanAktJahrKst
			// 
			this.tbPlanAktJahrKst.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanAktJahrKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanAktJahrKst.Location = new System.Drawing.Point(424, 24);
			this.tbPlanAktJahrKst.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanAktJahrKst.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanAktJahrKst.Name = "tbPlanAktJahrKst";
			this.tbPlanAktJahrKst.Size = new System.Drawing.Size(135, 21);
			this.tbPlanAktJahrKst.TabIndex = 1;
			this.tbPlanAktJahrKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(288, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(133, 21);
			this.label7.TabIndex = 52;
			this.label7.Text = "Plan aktuelles Jahr";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(310, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(111, 21);
			this.label8.TabIndex = 50;
			this.label8.Text = "Plan Vorjahr";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbSaldoKst
			// 
			this.gbSaldoKst.Controls.Add(this.ucBetragVVJahrKst);
			this.gbSaldoKst.Controls.Add(this.label5);
			this.gbSaldoKst.Controls.Add(this.ucBetragVJahrKst);
			this.gbSaldoKst.Controls.Add(this.label9);
			this.gbSaldoKst.Controls.Add(this.ucBetragVorMonKst);
			this.gbSaldoKst.Controls.Add(this.label27);
			this.gbSaldoKst.Controls.Add(this.ucBetragGesamtKst);
			this.gbSaldoKst.Controls.Add(this.label25);
			this.gbSaldoKst.Controls.Add(this.tbEröffnungKst);
			this.gbSaldoKst.Controls.Add(this.label26);
			this.gbSaldoKst.Controls.Add(this.ucBetragAktJahrKst);
			this.gbSaldoKst.Controls.Add(this.ucBetragLtzMonKst);
			this.gbSaldoKst.Controls.Add(this.ucBetragFolgeKst);
			this.gbSaldoKst.Controls.Add(this.ucBetragAktMonKst);
			this.gbSaldoKst.Controls.Add(this.label6);
			this.gbSaldoKst.Controls.Add(this.label10);
			this.gbSaldoKst.Controls.Add(this.label11);
			this.gbSaldoKst.Controls.Add(this.label12);
			this.gbSaldoKst.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSaldoKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbSaldoKst.Location = new System.Drawing.Point(0, 216);
			this.gbSaldoKst.Name = "gbSaldoKst";
			this.gbSaldoKst.Size = new System.Drawing.Size(582, 184);
			this.gbSaldoKst.TabIndex = 1;
			this.gbSaldoKst.TabStop = false;
			this.gbSaldoKst.Text = "Saldo - Kostenstelle";
			// 
			// ucBetragVVJahrKst
			// 
			this.ucBetragVVJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVVJahrKst.Location = new System.Drawing.Point(424, 152);
			this.ucBetragVVJahrKst.Name = "ucBetragVVJahrKst";
			this.ucBetragVVJahrKst.Protected = false;
			this.ucBetragVVJahrKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVVJahrKst.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(315, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(106, 22);
			this.label5.TabIndex = 81;
			this.label5.Text = "Vor Vorjahr";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucBetragVJahrKst
			// 
			this.ucBetragVJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVJahrKst.Location = new System.Drawing.Point(424, 120);
			this.ucBetragVJahrKst.Name = "ucBetragVJahrKst";
			this.ucBetragVJahrKst.Protected = false;
			this.ucBetragVJahrKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVJahrKst.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(315, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(106, 21);
			this.label9.TabIndex = 79;
			this.label9.Text = "Vorjahr";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucBetragVorMonKst
			// 
			this.ucBetragVorMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVorMonKst.Location = new System.Drawing.Point(144, 56);
			this.ucBetragVorMonKst.Name = "ucBetragVorMonKst";
			this.ucBetragVorMonKst.Protected = false;
			this.ucBetragVorMonKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVorMonKst.TabIndex = 1;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 56);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(130, 22);
			this.label27.TabIndex = 77;
			this.label27.Text = "Vorperiode";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBetragGesamtKst
			// 
			this.ucBetragGesamtKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragGesamtKst.Location = new System.Drawing.Point(424, 24);
			this.ucBetragGesamtKst.Name = "ucBetragGesamtKst";
			this.ucBetragGesamtKst.Protected = false;
			this.ucBetragGesamtKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragGesamtKst.TabIndex = 5;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(315, 24);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(106, 22);
			this.label25.TabIndex = 75;
			this.label25.Text = "Gesamt";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbEröffnungKst
			// 
			this.tbEröffnungKst.BackColor = System.Drawing.SystemColors.Window;
			this.tbEröffnungKst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEröffnungKst.Location = new System.Drawing.Point(144, 24);
			this.tbEröffnungKst.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbEröffnungKst.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbEröffnungKst.Name = "tbEröffnungKst";
			this.tbEröffnungKst.Size = new System.Drawing.Size(135, 21);
			this.tbEröffnungKst.TabIndex = 0;
			this.tbEröffnungKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 24);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(130, 21);
			this.label26.TabIndex = 73;
			this.label26.Text = "Eröffnungswert";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBetragAktJahrKst
			// 
			this.ucBetragAktJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragAktJahrKst.Location = new System.Drawing.Point(424, 88);
			this.ucBetragAktJahrKst.Name = "ucBetragAktJahrKst";
			this.ucBetragAktJahrKst.Protected = false;
			this.ucBetragAktJahrKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragAktJahrKst.TabIndex = 6;
			// 
			// ucBetragLtzMonKst
			// 
			this.ucBetragLtzMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragLtzMonKst.Location = new System.Drawing.Point(144, 152);
			this.ucBetragLtzMonKst.Name = "ucBetragLtzMonKst";
			this.ucBetragLtzMonKst.Protected = false;
			this.ucBetragLtzMonKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragLtzMonKst.TabIndex = 4;
			// 
			// ucBetragFolgeKst
			// 
			this.ucBetragFolgeKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragFolgeKst.Location = new System.Drawing.Point(144, 120);
			this.ucBetragFolgeKst.Name = "ucBetragFolgeKst";
			this.ucBetragFolgeKst.Protected = false;
			this.ucBetragFolgeKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragFolgeKst.TabIndex = 3;
			// 
			// ucBetragAktMonKst
			// 
			this.ucBetragAktMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragAktMonKst.Location = new System.Drawing.Point(144, 88);
			this.ucBetragAktMonKst.Name = "ucBetragAktMonKst";
			this.ucBetragAktMonKst.Protected = false;
			this.ucBetragAktMonKst.Size = new System.Drawing.Size(153, 24);
			this.ucBetragAktMonKst.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(130, 22);
			this.label6.TabIndex = 50;
			this.label6.Text = "Letz. Periode Vorjahr";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 120);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(130, 21);
			this.label10.TabIndex = 42;
			this.label10.Text = "Folgeperiode";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(315, 88);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(106, 22);
			this.label11.TabIndex = 40;
			this.label11.Text = "Aktuelles Jahr";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 88);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(130, 22);
			this.label12.TabIndex = 38;
			this.label12.Text = "Aktuelle Periode";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKST
			// 
			this.gbKST.Controls.Add(this.label4);
			this.gbKST.Controls.Add(this.label3);
			this.gbKST.Controls.Add(this.label2);
			this.gbKST.Controls.Add(this.label1);
			this.gbKST.Controls.Add(this.tbNummer);
			this.gbKST.Controls.Add(this.riText);
			this.gbKST.Controls.Add(this.tbBezeichnung);
			this.gbKST.Controls.Add(this.cobStatus);
			this.gbKST.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKST.Location = new System.Drawing.Point(0, 0);
			this.gbKST.Name = "gbKST";
			this.gbKST.Size = new System.Drawing.Size(582, 216);
			this.gbKST.TabIndex = 0;
			this.gbKST.TabStop = false;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(287, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(117, 21);
			this.label4.TabIndex = 1;
			this.label4.Text = "Status";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 22);
			this.label3.TabIndex = 26;
			this.label3.Text = "Bemerkung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 21);
			this.label2.TabIndex = 25;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 21);
			this.label1.TabIndex = 24;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(144, 24);
			this.tbNummer.MaxLength = 10;
			this.tbNummer.MinValue = 0;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(135, 21);
			this.tbNummer.TabIndex = 0;
			// 
			// riText
			// 
			this.riText.AcceptsTab = true;
			this.riText.BilderNichtMöglich = true;
			this.riText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riText.HideSelection = false;
			this.riText.Location = new System.Drawing.Point(144, 88);
			this.riText.Maxspeicherplatz = 0;
			this.riText.Name = "riText";
			this.riText.Palette = null;
			this.riText.Protected = false;
			this.riText.Size = new System.Drawing.Size(432, 120);
			this.riText.TabIndex = 3;
			this.riText.TabStop = false;
			this.riText.Text = "";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(144, 56);
			this.tbBezeichnung.MaxLength = 32767;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(432, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// cobStatus
			// 
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Location = new System.Drawing.Point(407, 24);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobStatus.SelectedID = 0;
			this.cobStatus.Size = new System.Drawing.Size(169, 23);
			this.cobStatus.TabIndex = 1;
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("e8fa8703-5094-495d-8f9a-f78627ce8176");
			this.tcFormular.Controls.Add(this.tabPageKST);
			this.tcFormular.Controls.Add(this.tabPageKonto);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.ItemSize = new System.Drawing.Size(69, 18);
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(590, 656);
			this.tcFormular.TabIndex = 1;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabPageKonto
			// 
			this.tabPageKonto.Controls.Add(this.gbPlanKonto);
			this.tabPageKonto.Controls.Add(this.gbSaldoKonto);
			this.tabPageKonto.Location = new System.Drawing.Point(4, 22);
			this.tabPageKonto.Name = "tabPageKonto";
			this.tabPageKonto.Size = new System.Drawing.Size(582, 312);
			this.tabPageKonto.TabIndex = 1;
			this.tabPageKonto.Text = "Sachkonto";
			// 
			// gbPlanKonto
			// 
			this.gbPlanKonto.Controls.Add(this.tbPlanGesamtKonto);
			this.gbPlanKonto.Controls.Add(this.label21);
			this.gbPlanKonto.Controls.Add(this.tbPlanAktJahrKonto);
			this.gbPlanKonto.Controls.Add(this.tbPlanVorJahrKonto);
			this.gbPlanKonto.Controls.Add(this.label13);
			this.gbPlanKonto.Controls.Add(this.label14);
			this.gbPlanKonto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPlanKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbPlanKonto.Location = new System.Drawing.Point(0, 184);
			this.gbPlanKonto.Name = "gbPlanKonto";
			this.gbPlanKonto.Size = new System.Drawing.Size(582, 128);
			this.gbPlanKonto.TabIndex = 6;
			this.gbPlanKonto.TabStop = false;
			this.gbPlanKonto.Text = "Planvorgabe - Sachkonto";
			// 
			// tbPlanGesamtKonto
			// 
			this.tbPlanGesamtKonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanGesamtKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanGesamtKonto.Location = new System.Drawing.Point(152, 24);
			this.tbPlanGesamtKonto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanGesamtKonto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanGesamtKonto.Name = "tbPlanGesamtKonto";
			this.tbPlanGesamtKonto.Size = new System.Drawing.Size(135, 21);
			this.tbPlanGesamtKonto.TabIndex = 0;
			this.tbPlanGesamtKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(16, 24);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(144, 21);
			this.label21.TabIndex = 54;
			this.label21.Text = "Plan gesamt";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPlanAktJahrKonto
			// 
			this.tbPlanAktJahrKonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanAktJahrKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanAktJahrKonto.Location = new System.Drawing.Point(424, 24);
			this.tbPlanAktJahrKonto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanAktJahrKonto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanAktJahrKonto.Name = "tbPlanAktJahrKonto";
			this.tbPlanAktJahrKonto.Size = new System.Drawing.Size(135, 21);
			this.tbPlanAktJahrKonto.TabIndex = 1;
			this.tbPlanAktJahrKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbPlanVorJahrKonto
			// 
			this.tbPlanVorJahrKonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanVorJahrKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanVorJahrKonto.Location = new System.Drawing.Point(424, 56);
			this.tbPlanVorJahrKonto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbPlanVorJahrKonto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbPlanVorJahrKonto.Name = "tbPlanVorJahrKonto";
			this.tbPlanVorJahrKonto.Size = new System.Drawing.Size(135, 21);
			this.tbPlanVorJahrKonto.TabIndex = 2;
			this.tbPlanVorJahrKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(293, 26);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(125, 21);
			this.label13.TabIndex = 52;
			this.label13.Text = "Plan aktuelles Jahr";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(296, 56);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(122, 21);
			this.label14.TabIndex = 50;
			this.label14.Text = "Plan Vorjahr";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbSaldoKonto
			// 
			this.gbSaldoKonto.Controls.Add(this.ucBetragVorMon);
			this.gbSaldoKonto.Controls.Add(this.label28);
			this.gbSaldoKonto.Controls.Add(this.ucBetragGesamt);
			this.gbSaldoKonto.Controls.Add(this.label23);
			this.gbSaldoKonto.Controls.Add(this.tbEröffnung);
			this.gbSaldoKonto.Controls.Add(this.label22);
			this.gbSaldoKonto.Controls.Add(this.ucBetragVVJahr);
			this.gbSaldoKonto.Controls.Add(this.ucBetragVJahr);
			this.gbSaldoKonto.Controls.Add(this.ucBetragAktJahr);
			this.gbSaldoKonto.Controls.Add(this.ucBetragLtzMon);
			this.gbSaldoKonto.Controls.Add(this.ucBetragFolge);
			this.gbSaldoKonto.Controls.Add(this.label15);
			this.gbSaldoKonto.Controls.Add(this.label17);
			this.gbSaldoKonto.Controls.Add(this.label19);
			this.gbSaldoKonto.Controls.Add(this.label16);
			this.gbSaldoKonto.Controls.Add(this.label18);
			this.gbSaldoKonto.Controls.Add(this.label20);
			this.gbSaldoKonto.Controls.Add(this.ucBetragAktMon);
			this.gbSaldoKonto.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSaldoKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbSaldoKonto.Location = new System.Drawing.Point(0, 0);
			this.gbSaldoKonto.Name = "gbSaldoKonto";
			this.gbSaldoKonto.Size = new System.Drawing.Size(582, 184);
			this.gbSaldoKonto.TabIndex = 5;
			this.gbSaldoKonto.TabStop = false;
			this.gbSaldoKonto.Text = "Saldo - Sachkonto";
			// 
			// ucBetragVorMon
			// 
			this.ucBetragVorMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVorMon.Location = new System.Drawing.Point(152, 56);
			this.ucBetragVorMon.Name = "ucBetragVorMon";
			this.ucBetragVorMon.Protected = false;
			this.ucBetragVorMon.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVorMon.TabIndex = 1;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(16, 56);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(130, 22);
			this.label28.TabIndex = 79;
			this.label28.Text = "Vorperiode";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBetragGesamt
			// 
			this.ucBetragGesamt.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragGesamt.Location = new System.Drawing.Point(424, 24);
			this.ucBetragGesamt.Name = "ucBetragGesamt";
			this.ucBetragGesamt.Protected = false;
			this.ucBetragGesamt.Size = new System.Drawing.Size(153, 24);
			this.ucBetragGesamt.TabIndex = 5;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(312, 24);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(106, 22);
			this.label23.TabIndex = 71;
			this.label23.Text = "Gesamt";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbEröffnung
			// 
			this.tbEröffnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbEröffnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEröffnung.Location = new System.Drawing.Point(152, 24);
			this.tbEröffnung.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbEröffnung.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbEröffnung.Name = "tbEröffnung";
			this.tbEröffnung.Size = new System.Drawing.Size(135, 21);
			this.tbEröffnung.TabIndex = 0;
			this.tbEröffnung.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(16, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(130, 21);
			this.label22.TabIndex = 69;
			this.label22.Text = "Eröffnungswert";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBetragVVJahr
			// 
			this.ucBetragVVJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVVJahr.Location = new System.Drawing.Point(424, 152);
			this.ucBetragVVJahr.Name = "ucBetragVVJahr";
			this.ucBetragVVJahr.Protected = false;
			this.ucBetragVVJahr.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVVJahr.TabIndex = 8;
			// 
			// ucBetragVJahr
			// 
			this.ucBetragVJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragVJahr.Location = new System.Drawing.Point(424, 120);
			this.ucBetragVJahr.Name = "ucBetragVJahr";
			this.ucBetragVJahr.Protected = false;
			this.ucBetragVJahr.Size = new System.Drawing.Size(153, 24);
			this.ucBetragVJahr.TabIndex = 7;
			// 
			// ucBetragAktJahr
			// 
			this.ucBetragAktJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragAktJahr.Location = new System.Drawing.Point(424, 88);
			this.ucBetragAktJahr.Name = "ucBetragAktJahr";
			this.ucBetragAktJahr.Protected = false;
			this.ucBetragAktJahr.Size = new System.Drawing.Size(153, 24);
			this.ucBetragAktJahr.TabIndex = 6;
			// 
			// ucBetragLtzMon
			// 
			this.ucBetragLtzMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragLtzMon.Location = new System.Drawing.Point(152, 152);
			this.ucBetragLtzMon.Name = "ucBetragLtzMon";
			this.ucBetragLtzMon.Protected = false;
			this.ucBetragLtzMon.Size = new System.Drawing.Size(153, 24);
			this.ucBetragLtzMon.TabIndex = 4;
			// 
			// ucBetragFolge
			// 
			this.ucBetragFolge.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragFolge.Location = new System.Drawing.Point(152, 120);
			this.ucBetragFolge.Name = "ucBetragFolge";
			this.ucBetragFolge.Protected = false;
			this.ucBetragFolge.Size = new System.Drawing.Size(153, 24);
			this.ucBetragFolge.TabIndex = 3;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(312, 152);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(106, 22);
			this.label15.TabIndex = 67;
			this.label15.Text = "Vor Vorjahr";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(312, 120);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(106, 21);
			this.label17.TabIndex = 66;
			this.label17.Text = "Vorjahr";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(312, 88);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(106, 22);
			this.label19.TabIndex = 65;
			this.label19.Text = "Aktuelles Jahr";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16, 152);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(130, 22);
			this.label16.TabIndex = 50;
			this.label16.Text = "Letz. Periode Vorjahr";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 120);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(130, 21);
			this.label18.TabIndex = 42;
			this.label18.Text = "Folgeperiode";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(16, 88);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(130, 22);
			this.label20.TabIndex = 38;
			this.label20.Text = "Aktuelle Periode";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBetragAktMon
			// 
			this.ucBetragAktMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.ucBetragAktMon.Location = new System.Drawing.Point(152, 88);
			this.ucBetragAktMon.Name = "ucBetragAktMon";
			this.ucBetragAktMon.Protected = false;
			this.ucBetragAktMon.Size = new System.Drawing.Size(153, 24);
			this.ucBetragAktMon.TabIndex = 2;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 1000;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.MinimumSize = new System.Drawing.Size(373, 619);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(373, 619);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			this.ucSuchPanel.Typ = null;
			// 
			// KstKtrBaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(984, 701);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1000, 739);
			this.Name = "KstKtrBaseForm";
			this.Text = "Kostenstelle";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tabPageKST.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbPlanKst.ResumeLayout(false);
			this.gbPlanKst.PerformLayout();
			this.gbSaldoKst.ResumeLayout(false);
			this.gbSaldoKst.PerformLayout();
			this.gbKST.ResumeLayout(false);
			this.gbKST.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tabPageKonto.ResumeLayout(false);
			this.gbPlanKonto.ResumeLayout(false);
			this.gbPlanKonto.PerformLayout();
			this.gbSaldoKonto.ResumeLayout(false);
			this.gbSaldoKonto.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
