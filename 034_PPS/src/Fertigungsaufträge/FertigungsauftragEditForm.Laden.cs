/*
 * Opens the edit form for a production order and fills it. The constructor sets up the controls
 * and date formats, stores the user, database connection and order, and then calls
 * FertigungsauftragLaden for the first load. FertigungsauftragLaden fills the masks under a
 * progress bar while the order's IsLoading flag is set, and takes a snapshot for the history into
 * a fresh dummy. The static entry point loads an order by database id or by number, puts it in
 * edit mode and shows the form as a modal dialog. If anything fails there, it takes the order back
 * out of edit mode.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;
using CallaTia;
using Fenvito;
using Fenvito.Dal;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Druckoptionen;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge {
    public partial class FertigungsauftragEditForm : ZephirBaseForm2, IFertigungsauftragEditForm {
        /// <summary>
        /// Replaced with a new instance on every call to FertigungsauftragLaden, just before the
        /// current order is copied into it.
        /// </summary>
        private FADummyFürHistoryMeldung FaHelpHis = new FADummyFürHistoryMeldung();
        private bool produktionsartikelVorhanden = true;
        private MenuItem miLierferFix = new MenuItem();

        public FertigungsauftragEditForm(Fertigungsauftrag aktAuftrag)
          : base(LizenzTyp.PPS, "50") {
            // InitializeCustomizing runs before InitializeComponent, so customizing for the
            // production order table is in place before the designer builds the controls.
            InitializeCustomizing(Fenvito.Dal.Schema.Tables.Fertigungsauftrag);
            InitializeComponent();
            MenüVerbinden();
            InitializeSchriftartRTB();
            lvPositionen.ExpandAndCollapseOnDoubleClickAndEnter = false;

            ucBearbeiter.TextBoxWidth = 96;
            ucTechnologie.NurZertifizierteAnzeigen = true;

            // Without a current user the constructor stops here, so user, dbConn and aktAuftrag
            // are never assigned and nothing is loaded.
            if (User.Current == null)
                return;

            label1.Text = Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.PPS, "Bearbeiter");
            cbMuster.Text = Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.PPS, "Muster");
            // The short date pattern of the thread's culture becomes the custom format of the
            // three pickers that follow, so their dates display as the local short date.
            string str = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            this.zdtAngebotsfrist.CustomFormat = str;
            this.zdtLieferfrist.CustomFormat = str;
            this.zdtVersionVon.CustomFormat = str;
            this.lvZeitenKosten.Load_CustomSortColumn(user.Datenbankverbindung, false);
            this.lvMengen.Load_CustomSortColumn(user.Datenbankverbindung, false);
            RegisterListView(lvMengen);
            RegisterListView(lvZeitenKosten);
            this.laDLZ.Text = "";
            this.laDLZpro.Text = "";
            // The BDE correction button is shown only if the user has writer access on role "56".
            buBDEKorrektur.Visible = User.Current.RolePermission("56", RoleAccess.Writer);
            this.dtWunschstart.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtAngelegt.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtEinsteuernBis.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtEingesteuert.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtWunschFertig.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtFrühester.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtSpätester.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.dtFertiggestellt.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.zdtLieferfrist.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.zdtVersionVon.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
            this.zdtAngebotsfrist.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;

            InitZephirBaseClass(null, tcFormular, false);
            tsÄnderungenButton.Enabled = true;
            tsÄnderungenButton.Visible = true;

            user = User.Current;
            dbConn = user.Datenbankverbindung;
            this.aktAuftrag = aktAuftrag;
            // The flag stays set while the form owns the order;
            // ShowFertigungsauftragEditFormFromWaWi clears it again if opening fails.
            this.aktAuftrag.InEditFormGeladen = true;
            Initialisieren();
            FertigungsauftragLaden(false);

        }
        public void InitializeSchriftartRTB() {
            tabSprachenKurztext.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            tabSprachenLangtext.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        }
        public void FertigungsauftragLaden(bool neuLaden) {
            if (neuLaden)
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird aktualisiert..."));
            else
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
            // IsLoading stays true while the masks are filled and the dummy snapshot is taken, and
            // is reset at the end, together with closing the progress bar, even on an exception.
            aktAuftrag.IsLoading = true;
            try {
            MaskenLaden();
            UpdateUnteraufträgeListView();
            // Context menu entries and event handlers are added only on the first load, so a later
            // reload with neuLaden true does not add them a second time.
            if (!neuLaden) {
                MenuItem newMenuItem1 = new MenuItem(Sprachtools.Translate("Alle aufklappen"));
                newMenuItem1.Click += new EventHandler(lvHistoryExpand_Click);
                MenuItem newMenuItem0 = new MenuItem(Sprachtools.Translate("Alle zuklappen"));
                newMenuItem0.Click += new EventHandler(lvHistoryCollapse_Click);
                // Entries are inserted at fixed positions 0, 1 and 2, so the separator lies between
                // the new entries and the existing context menu items.
                lvHistory.ContextMenu.MenuItems.Add(0, newMenuItem1);
                lvHistory.ContextMenu.MenuItems.Add(1, newMenuItem0);
                lvHistory.ContextMenu.MenuItems.Add(2, new MenuItem("-"));

                // The Überführen entry is offered only for variant simulation orders that are not
                // sub-orders.
                if (aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Variantionssimulation && aktAuftrag.Art != FertigungsauftragArt.Unterauftrag)
                    tsFunktionen.DropDownItems.Add(miÜberführen);

                cbDruckoption.ChangedEventWrapper.CheckedChanged += new EventHandler(ChangedEventWrapper_CheckedChanged);
            }
            // Only the last group of conditions decides the result; the Abgeschlossen and
            // Eingesteuert checks are already excluded by it. For example, a normal order with
            // status Terminiert enables the entry, while the same order with status Eingesteuert
            // does not, and no variant simulation order ever does.
            miEinsteuern.Enabled = aktAuftrag.Fertigungsauftragtyp != FertigungsauftragTyp.Variantionssimulation && aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen && aktAuftrag.Status != FertigungsauftragStatus.Eingesteuert && (aktAuftrag.Status == FertigungsauftragStatus.Erstellt || aktAuftrag.Status == FertigungsauftragStatus.Disponiert || aktAuftrag.Status == FertigungsauftragStatus.Terminiert || aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert);
            // The snapshot is taken after MaskenLaden and still inside the IsLoading block, so it
            // holds the state as loaded.
            FaHelpHis = new FADummyFürHistoryMeldung();
            AktuellenFASichernInDummy();
            } finally {
            aktAuftrag.IsLoading = false;

            ProgressDialogAsync.DisposeProgressbar();
            }
            // Sorting runs after the finally block, so it is skipped when loading throws.
            lvZeitenKosten.SortBy();
            lvMengen.SortBy();
        }

        internal void MengenVerrechnen() {
            // Settles the quantities starting from the order's main position, passing the
            // NICHT_SPEICHERN constant.
            aktAuftrag.MengenVerrechnen(aktAuftrag.HauptPosition, Fertigungsauftrag.NICHT_SPEICHERN);
        }
        
        /// <summary>
        /// idOderNummer is used as a database id when isDBID is true, otherwise as an order number.
        /// The method returns true once the dialog has closed and false if loading or showing
        /// failed.
        /// </summary>
        public static bool ShowFertigungsauftragEditFormFromWaWi(int idOderNummer, bool isDBID, Form owner) {
            Fertigungsauftrag aktAuftrag = null;
            try {
                aktAuftrag = new Fertigungsauftrag(idOderNummer, isDBID);
                aktAuftrag.QueryEditmode();
                using (FertigungsauftragEditForm frm = new FertigungsauftragEditForm(aktAuftrag)) {
                    // Modified is cleared after the constructor has loaded the order, so the
                    // dialog opens unmodified with save and discard disabled.
                    aktAuftrag.Modified = false;
                    frm.tsSpeichern.Enabled = false;
                    frm.tsVerwerfen.Enabled = false;
                    // Without an owner, MainWindow is used. The using block disposes the form when
                    // the dialog closes.
                    frm.ShowDialog(owner ?? MainWindow);
                }
                return true;
            } catch (Exception ex) {
                // If the order object was created, it is released from the edit form and edit
                // mode, and no message is shown. Only a failure while constructing it shows the
                // exception message.
                if (aktAuftrag != null) {
                    aktAuftrag.InEditFormGeladen = false;
                    aktAuftrag.LeaveEditmode();
                } else {
                    MessageBox.Show(owner ?? MainWindow, ex.Message);
                }
                return false;
            }
        }
    }
}
