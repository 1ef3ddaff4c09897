/*
 * Shows one pool of resources, either workers or machines, in a search-and-detail form. The pool
 * list in the search panel picks a record, which is then loaded into three tabs: master data with
 * cost figures, orders, and pool members. Selecting a pool builds a PoolBase through PoolManager
 * and shows it with MaskenLaden. New, Edit, Save, Discard and Delete calls from the base form work
 * on that record and then refresh the buttons. The `inserting` flag is set around every change the
 * code makes to controls, so the list and combo box handlers ignore those changes and react only
 * to the user.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Betriebsmittel;
using PPS.Enumerations;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen.Kapazitätsübersicht;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;

namespace PPS.Ressourcen.Pool
{
    /// <summary>
    /// The pool type chosen at construction fixes which record class Neu creates, the structure
    /// type of the subtype picker, the window title and the history table.
    /// </summary>
    public class ResPoolFormular : ZephirBaseForm3
    {
        private const int ImageIndexYW = 1;
        private const int ImageIndexYWd = 3;
        /// <summary>
        /// Row height in pixels that lvResPoolMember_MouseMove uses to turn a mouse Y position into
        /// a row index.
        /// </summary>
        private const int ITEMHEIGHT = 17;
        /// <summary>
        /// Pixels taken by the column header above the first row; the mouse Y is reduced by this
        /// before dividing by ITEMHEIGHT.
        /// </summary>
        private const int HEADERHEIGHT = 21;
        /// <summary>
        /// True while a pool is being edited; MaskenLaden then fills every tab instead of only the
        /// visible one, and tab switches do not reload the mask.
        /// </summary>
        private bool bearbeiten = false;
        /// <summary>
        /// Set while the code itself changes controls or list items, so the selection and combo box
        /// handlers return at once instead of treating the change as user input.
        /// </summary>
        private bool inserting = false;
        private bool suche;
        /// <summary>
        /// Records whether the orders tab has been filled for the current pool; it is reset on
        /// every new selection, so the order list loads once per pool.
        /// </summary>
        private bool isLoadAufträge;
        private PoolTyp pt;
        private string währung;
        /// <summary>
        /// The pool record being shown or edited; null when nothing is selected. Every load, save
        /// and delete path reads or replaces it.
        /// </summary>
        private PoolBase baseDatensatz;
        private ZephirEinrichtung einrichtung;
        /// <summary>
        /// Uses the currency code when it is not empty, otherwise the short name, e.g. an empty
        /// code with short name "EUR" gives "EUR".
        /// </summary>
        private string währungBez => user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
        /// <summary>
        /// History table chosen in InitForm from the pool type and passed to both history dialogs.
        /// </summary>
        private HistoryTables ht;
        private IContainer components;
        private ZephirRichTextBox rtbBeschreibung;
        private ZephirTextBox tbNummer;
        private ZephirTabControl tabControl1;
        private GroupBox groupBox2;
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
        private TabPage tabPageTeam;
        private ResPoolSuchpanel resPoolSuchPanel1;
        private ZephirLabel label3;
        private ZephirComboBox cobBerechnung;
        private ZephirComboBox cobEinplanen;
        private ZephirLabel label4;
        private TabPage tabPoolMember;
        private FocusableGroupBox focusableGroupBox1;
        private EditableListView lvResPoolMember;
        private ColumnHeader chNr;
        private ColumnHeader chTyp;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chPoolStatus;
        private ColumnHeader chAktSchicht;
        private ColumnHeader chKostenTA;
        private ColumnHeader chKostenTS;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private RessourcenPicker ucTeuersteRes;
        private RessourcenPicker ucBilligsteRes;
        private GroupBox gbInfo;
        private ZephirLabel label44;
        private DecimalTextBox tbKostenAktMethTA;
        private ZephirLabel label46;
        private TabPage tabPageAufträge;
        private Auftragsverfolgung ucAuftragsverfolgung;
        private StrukturenPicker ucUnterTyp;
        private ZephirLabel label7;
        private GroupBox groupBox1;
        private ZephirLabel label13;
        private ZephirLabel label43;
        private DecimalTextBox tbKostenDurchTA;
        private ZephirLabel label20;
        private GroupBox groupBox3;
        private DecimalTextBox tbKostenAktMethTS;
        private DecimalTextBox tbKostenDurchTS;
        private ZephirLabel label1;
        private ZephirLabel label8;
        private ZephirLabel label17;
        private ImageList imageList1;
        private ColorLabel lbFarbePlantafel;
        private ZephirLabel laFarbePlantafel;
        private System.Windows.Forms.Label laStatus;
        /// <summary>
        /// Counts members with status Frei; reset by MaskenLaden and increased by UpdateListViews,
        /// then compared with the member count to colour laStatus.
        /// </summary>
        private int anzahlFreiRessourcen;
        /// <summary>
        /// One "Nummer-Bezeichnung: Status" line per member, built up by UpdateListViews and shown
        /// as the tooltip of laStatus.
        /// </summary>
        private string labelStatusToolTip;

        /// <summary>
        /// Builds only the controls, with no user, pool type or event wiring.
        /// </summary>
        public ResPoolFormular()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs InitForm before InitAuftrag, because InitForm installs change handlers on the whole
        /// tab control and InitAuftrag then removes them again from the order tracking control.
        /// </summary>
        public ResPoolFormular(bool suche, string nummer, PoolTyp pt)
            : base(LizenzTyp.procPool, "51")
        {
            this.user = User.Current;
            this.InitForm(suche, nummer, pt);
            this.InitAuftrag();
        }

        public ResPoolFormular(PoolTyp pt)
            : base(LizenzTyp.procPool, "51")
        {
            this.user = User.Current;
            this.InitForm(false, null, pt);
            this.InitAuftrag();
        }

        /// <summary>
        /// Window title for worker pools, translated on every read.
        /// </summary>
        public static string TextArbeitskraftpools => Sprachtools.Translate("Arbeitskraftpools");

        public static string TextMaschinenpools => Sprachtools.Translate("Maschinenpools");

        /// <summary>
        /// The controls must exist before anything is configured, so InitializeComponent runs
        /// first. The base class is then bound to the search panel and tab control before the
        /// preselection and search run. The handlers are attached while `inserting` is true, so
        /// filling the combo boxes cannot run their handlers.
        /// </summary>
        private void InitForm(bool suche, string nummer, PoolTyp pt)
        {
            this.suche = suche;
            this.user = User.Current;
            this.pt = pt;
            this.InitializeComponent();
            this.InitializeSchriftartRTB();
            this.SetzeBeschriftungen();
            this.lvResPoolMember.ShowItemToolTips = true;
            this.Text = pt == PoolTyp.LohnPool ? TextArbeitskraftpools : TextMaschinenpools;
            this.ucUnterTyp.User = User.Current;
            this.ucUnterTyp.BuSuchenVisible = true;
            this.label17.Text = this.währungBez + Sprachtools.Translate(" pro Minute");
            this.label1.Text = this.währungBez + Sprachtools.Translate(" pro Minute");
            this.label8.Text = this.währungBez + Sprachtools.Translate(" pro Minute");
            this.label13.Text = this.währungBez + Sprachtools.Translate(" pro Minute");
            this.tsDrucken.Visible = true;
            this.tsDrucken.Enabled = false;
            // The cost boxes use the number of decimals from the settings, e.g. a setting of 4
            // gives the format "n4".
            this.tbKostenAktMethTS.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            this.tbKostenAktMethTA.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            this.tbKostenDurchTA.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            this.tbKostenDurchTS.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            this.tbKostenAktMethTS.TextAlign = HorizontalAlignment.Right;
            this.tbKostenAktMethTA.TextAlign = HorizontalAlignment.Right;
            this.tbKostenDurchTA.TextAlign = HorizontalAlignment.Right;
            this.tbKostenDurchTS.TextAlign = HorizontalAlignment.Right;
            if (pt == PoolTyp.LohnPool)
                this.ucUnterTyp.StrukturTyp = StrukturTyp.Arbeitskraftpool;
            else
                this.ucUnterTyp.StrukturTyp = StrukturTyp.Maschinenpool;
            // Replaces the pool type set in InitializeComponent, so the search lists only pools of
            // this form's type.
            this.resPoolSuchPanel1.PoolTyp = pt;
            this.InitZephirBaseClass((SuchPanel)this.resPoolSuchPanel1, (TabControl)this.tabControl1, suche, new int?());
            this.resPoolSuchPanel1.VorauswahlSetzen(nummer);
            this.resPoolSuchPanel1.SucheBeginnen();
            this.resPoolSuchPanel1.SuchfeldFokussieren();
            this.LeereMaskeLaden((Control)this.tabControl1);
            this.UpdateButtons();
            this.Editiermodus(false);
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            this.SetProtected((Control)this.gbInfo);
            this.cobBerechnung.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobBerechnung.Items.Clear();
            this.cobBerechnung.Items.AddRange(PoolKostenBerechnung.GetValues());
            this.cobBerechnung.SelectedIndexChanged += new EventHandler(this.cobBerechnung_SelectedIndexChanged);
            this.cobEinplanen.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobEinplanen.Items.Clear();
            this.cobEinplanen.Items.AddRange(Planungsmethode.GetValues());
            this.cobEinplanen.SelectedIndexChanged += new EventHandler(this.cobEinplanen_SelectedIndexChanged);
            // Keeps the combo box handlers quiet while their items are set and the change handlers
            // are installed.
            this.inserting = true;
            this.ChangedHandlerInstallieren((Control)this.tabControl1);
            this.resPoolSuchPanel1.PoolStammListView.SelectedIndexChanged += new EventHandler(this.PoolStammListView_SelectedIndexChanged);
            this.resPoolSuchPanel1.PoolStammListView.ItemActivate += new EventHandler(this.PoolStammListView_ItemActivate);
            this.resPoolSuchPanel1.DetailListview.GotFocus += new EventHandler(this.DetailListview_GotFocus);
            this.lvResPoolMember.ItemBearbeiten += new ListViewEditEventHandler(this.lvResPoolMember_ItemBearbeiten);
            this.lvResPoolMember.ItemHinzufügen += new ListViewEditEventHandler(this.lvResPoolMember_ItemHinzufügen);
            this.lvResPoolMember.ItemLöschen += new ListViewEditEventHandler(this.lvResPoolMember_ItemLöschen);
            this.inserting = false;
            this.tsÄnderungen.Visible = true;
            if (this.pt == PoolTyp.MaschinenPool)
                this.ht = HistoryTables.MaschinenPool;
            else
                this.ht = HistoryTables.ArbeitskraftPool;
        }

        private void InitializeSchriftartRTB()
        {
            this.rtbBeschreibung.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        }

        /// <summary>
        /// Reaches only the direct children of the container. Controls inside nested group boxes,
        /// such as the four cost boxes in gbInfo, are not covered, which is why Neu and Bearbeiten
        /// protect those boxes one by one.
        /// </summary>
        private void SetProtected(Control container)
        {
            foreach (Control control in container.Controls)
            {
                if (control is IProtectableControl)
                    (control as IProtectableControl).Protected = true;
            }
        }

        /// <summary>
        /// Removes the change handlers from the order tracking control, so its contents do not
        /// count as edits to the pool.
        /// </summary>
        private void InitAuftrag()
        {
            this.ChangedHandlerDeinstallieren((Control)this.ucAuftragsverfolgung);
        }

        private void SetzeBeschriftungen()
        {
            this.laFarbePlantafel.Text = Sprachtools.Translate("Farbe Plantafel");
        }

        /// <summary>
        /// Gives the base form the current pool, or null when none is selected.
        /// </summary>
        protected override IDatensatz Datensatz => (IDatensatz)this.baseDatensatz;

        /// <summary>
        /// Leaves edit mode and forgets the record. It empties the member detail list and detaches
        /// the order tracking control. The mask is cleared only when the base class pageflag is
        /// false.
        /// </summary>
        private void KeinPoolAusgewaehlt()
        {
            this.BearbeitenVerlassen(true);
            this.baseDatensatz = null;
            if (!this.pageflag)
                this.LeereMaskeLaden(this);
            this.bearbeiten = false;
            this.resPoolSuchPanel1.DetailListview.Items.Clear();
            this.ucAuftragsverfolgung.Ressource = null;
            this.UpdateButtons();
        }

        /// <summary>
        /// Clears the edit mode flag so that handlers checking it, including the two combo
        /// handlers, ignore the values being loaded, and restores it at the end. When not editing,
        /// only the visible tab is filled.
        /// </summary>
        protected override void MaskenLaden()
        {
            bool editiermodus = this.editiermodus;
            this.editiermodus = false;
            this.anzahlFreiRessourcen = 0;
            this.labelStatusToolTip = "";
            if (this.baseDatensatz != null)
            {
                // UpdateListViews runs before the status colour is chosen because it counts the
                // free members. All members free gives light green, none free gives red, and
                // anything else gives yellow. For example, 1 of 3 free is yellow. An empty pool
                // has 0 free of 0 and so shows light green.
                if (this.tabControl1.SelectedTab == this.tabPageTeam || this.bearbeiten)
                {
                    this.inserting = true;
                    this.tbBezeichnung.Text = this.baseDatensatz.Bezeichnung;
                    this.tbNummer.Text = this.baseDatensatz.Nummer;
                    this.tbMatchCode.Text = this.baseDatensatz.MatchCode;
                    this.rtbBeschreibung.Rtf = this.baseDatensatz.BeschreibungRTF;
                    this.cobBerechnung.SelectedItem = (object)this.baseDatensatz.KostenBerechnungsmethode;
                    this.cobEinplanen.SelectedItem = (object)this.baseDatensatz.PlanungMethode;
                    this.dateAngelegtAm.ZephirValue = (ZephirDate)this.baseDatensatz.AngelegtAm;
                    this.dateLetzteAenderung.ZephirValue = this.baseDatensatz.LetzteÄnderung;
                    this.resPoolSuchPanel1.ActiveListView.Focus();
                    if (this.baseDatensatz.UnterTyp != null)
                        this.ucUnterTyp.StrukturenID = this.baseDatensatz.UnterTyp.StrukturID;
                    this.InformationAnzeigen();
                    this.UpdateListViews();
                    this.lbFarbePlantafel.BackColor = this.baseDatensatz.FarbePlantafel;
                    if (this.anzahlFreiRessourcen == this.baseDatensatz.MemberList.Count)
                        this.laStatus.BackColor = Color.LightGreen;
                    else if (this.anzahlFreiRessourcen == 0)
                        this.laStatus.BackColor = Color.Red;
                    else
                        this.laStatus.BackColor = Color.Yellow;
                    this.toolTip.SetToolTip((Control)this.laStatus, this.labelStatusToolTip);
                }
                if (this.tabControl1.SelectedTab == this.tabPoolMember || this.bearbeiten)
                {
                    this.UpdateListViews();
                    this.resPoolSuchPanel1.ActiveListView.Focus();
                }
                // The && binds before the ||, so this runs whenever a pool is being edited.
                // Otherwise it runs only on the orders tab when the orders have not yet been
                // loaded for this pool. Printing is enabled only on the pass that loads them.
                if (!this.isLoadAufträge && this.tabControl1.SelectedTab == this.tabPageAufträge || this.bearbeiten)
                {
                    this.ucAuftragsverfolgung.Fill();
                    this.isLoadAufträge = true;
                    this.UpdateListViews();
                    this.tsDrucken.Enabled = true;
                    this.resPoolSuchPanel1.ActiveListView.Focus();
                }
                else
                    this.tsDrucken.Enabled = false;
                this.UpdateButtons();
                // After loading, the record is marked as having an unchanged assignment quantity.
                this.baseDatensatz.ZuordnMengeGeändert = false;
                this.inserting = false;
            }
            this.editiermodus = editiermodus;
        }

        /// <summary>
        /// The boxes named TS show the TP costs: the worker TP value for worker pools and the
        /// machine TP value otherwise. The boxes named TA show the TS costs. The upper pair shows
        /// the average costs and the lower pair the costs under the current method.
        /// </summary>
        private void InformationAnzeigen()
        {
            if (this.baseDatensatz.PoolTyp == PoolTyp.LohnPool)
                this.tbKostenDurchTS.Value = this.baseDatensatz.DurchschnittlicheKosten.KostenTPLohn;
            else
                this.tbKostenDurchTS.Value = this.baseDatensatz.DurchschnittlicheKosten.KostenTPMasch;
            this.tbKostenDurchTA.Value = this.baseDatensatz.DurchschnittlicheKosten.KostenTS;
            if (this.baseDatensatz.PoolTyp == PoolTyp.LohnPool)
                this.tbKostenAktMethTS.Value = this.baseDatensatz.Kostenobjekt.KostenTPLohn;
            else
                this.tbKostenAktMethTS.Value = this.baseDatensatz.Kostenobjekt.KostenTPMasch;
            this.tbKostenAktMethTA.Value = this.baseDatensatz.Kostenobjekt.KostenTS;
            this.ucBilligsteRes.Ressource = this.baseDatensatz.GünstigsteRessource;
            this.ucTeuersteRes.Ressource = this.baseDatensatz.KostenintensivsteRess;
        }

        /// <summary>
        /// Copies every editable field back into the record. It casts the combo box selections
        /// directly, so both combo boxes must have an item selected.
        /// </summary>
        private void DatenAusDialog()
        {
            this.baseDatensatz.Nummer = this.tbNummer.Text;
            this.baseDatensatz.Bezeichnung = this.tbBezeichnung.Text;
            this.baseDatensatz.MatchCode = this.tbMatchCode.Text;
            this.baseDatensatz.BeschreibungRTF = this.rtbBeschreibung.Rtf;
            this.baseDatensatz.PlanungMethode = (Planungsmethode)this.cobEinplanen.SelectedItem;
            this.baseDatensatz.KostenBerechnungsmethode = (PoolKostenBerechnung)this.cobBerechnung.SelectedItem;
            this.baseDatensatz.FarbePlantafel = this.lbFarbePlantafel.BackColor;
            this.baseDatensatz.UnterTyp = this.ucUnterTyp.Struktur;
        }

        /// <summary>
        /// Save and Discard are enabled only for a modified or new record. Without a selection in
        /// the pool list, only New stays enabled. While the member list has focus, Delete depends
        /// on edit mode, because there it removes members rather than pools.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool flag1 = this.baseDatensatz != null && (this.baseDatensatz.Modified || this.baseDatensatz.IsNew);
            this.tsVerwerfen.Enabled = flag1;
            this.tsSpeichern.Enabled = flag1;
            bool editiermodus = this.editiermodus;
            this.tsBearbeiten.Enabled = this.baseDatensatz != null && !this.editiermodus;
            this.tsLöschen.Enabled = !editiermodus;
            if (this.lvResPoolMember.Focused)
                this.tsLöschen.Enabled = this.baseDatensatz != null && this.editiermodus;
            this.tsBearbeiten.Enabled = !editiermodus;
            if (this.resPoolSuchPanel1.PoolStammListView.SelectedItems.Count > 0)
            {
                this.tsKopieren.Enabled = this.baseDatensatz != null && !this.editiermodus;
            }
            else
            {
                this.tsBearbeiten.Enabled = false;
                this.tsLöschen.Enabled = false;
                this.tsNeu.Enabled = true;
                this.tsKopieren.Enabled = false;
            }
            this.PrepareButtons(this.suche);
        }

        /// <summary>
        /// Does nothing while another insert is running or when the save prompt for pending changes
        /// returns false.
        /// </summary>
        protected override void Neu()
        {
            if (this.inserting || !this.Speicherabfrage())
                return;
            {
                try
                {
                    this.inserting = true;
                    this.KeinPoolAusgewaehlt();
                    this.LeereMaskeLaden((Control)this.tabControl1);
                    this.Editiermodus(true);
                    this.SetProtected((Control)this.gbInfo);
                    this.dateAngelegtAm.Protected = true;
                    this.dateLetzteAenderung.Protected = true;
                    // Any pool type other than worker or machine throws, which the catch below
                    // reports as a generic error before leaving edit mode.
                    if (pt == PoolTyp.LohnPool)
                        this.baseDatensatz = new Lohnpool();
                    else if (this.pt == PoolTyp.MaschinenPool)
                        this.baseDatensatz = new Maschinenpool();
                    else
                        throw new ApplicationException(Sprachtools.Translate("Dieses Formular kann nur Lohnpools bzw. Maschinenpools verarbeiten."));
                    this.tbKostenAktMethTA.Protected = true;
                    this.tbKostenAktMethTS.Protected = true;
                    this.tbKostenDurchTA.Protected = true;
                    this.tbKostenDurchTS.Protected = true;
                    // These defaults are set while `inserting` is true, so the combo handlers do
                    // not offer to save the new pool.
                    this.cobBerechnung.SelectedItem = PoolKostenBerechnung.Durchschnitt;
                    this.cobEinplanen.SelectedItem = Planungsmethode.schnellst;
                    this.tbNummer.Focus();
                    this.tbNummer.Text = this.baseDatensatz.Nummer;
                    // Adds a placeholder row keyed by the new record's ID under `inserting`, so
                    // the selection handler does not try to load a pool that is not saved yet.
                    // Verwerfen later removes this row by the same ID.
                    this.inserting = true;
                    this.resPoolSuchPanel1.PoolStammListView.InsertNewItem(this.baseDatensatz.ID).SubItems[0].Text = this.baseDatensatz.Nummer;
                    this.inserting = false;
                    this.UpdateButtons();
                }
                catch (ApplicationException)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Beim Erzeugen eines neuen Pools ist ein Fehler aufgetreten."));
                    this.Editiermodus(false);
                    this.inserting = false;
                }
            }
        }

        /// <summary>
        /// Returns at once when there is no pool or the record is already in edit mode. If
        /// QueryEditmode returns true, the mask is reloaded before edit mode begins.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (this.baseDatensatz == null || this.baseDatensatz.Editiermodus)
                return;
            try
            {
                if (this.baseDatensatz.QueryEditmode())
                    this.MaskenLaden();
                // Setting `bearbeiten` first makes the following MaskenLaden fill all tabs. The
                // protections come after the switch into edit mode, so the number, the cost boxes
                // and the dates end up read-only whatever that switch set.
                this.bearbeiten = true;
                this.inserting = true;
                this.Editiermodus(true);
                this.tbNummer.Protected = true;
                this.SetProtected((Control)this.gbInfo);
                this.MaskenLaden();
                this.tbBezeichnung.Focus();
                this.tbKostenDurchTA.Protected = true;
                this.tbKostenDurchTS.Protected = true;
                this.tbKostenAktMethTA.Protected = true;
                this.tbKostenAktMethTS.Protected = true;
                this.dateAngelegtAm.Protected = true;
                this.dateLetzteAenderung.Protected = true;
                this.inserting = false;
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                this.inserting = false;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Returns false on failed validation, an empty number or an ApplicationException from
        /// Save. The number is checked on the record after DatenAusDialog has copied the fields in.
        /// </summary>
        protected override bool Speichern()
        {
            if (!this.ValidateAllControls((Control)this.tabControl1))
            {
                this.UpdateButtons();
                return false;
            }
            try
            {
                this.DatenAusDialog();
                if (this.baseDatensatz.Nummer == "")
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Nummer ein."));
                    return false;
                }
                this.baseDatensatz.Save();
                this.UpdateButtons();
                this.resPoolSuchPanel1.UpdateListView(this.baseDatensatz);
                return true;
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        /// <summary>
        /// Two cases. Outside edit mode, with the pool list active and a row selected, the whole
        /// pool is deleted. In edit mode, with the detail list active and a row selected, only that
        /// member is removed from the pool. Both questions default to No.
        /// </summary>
        protected override void Löschen()
        {
            if (!this.editiermodus && this.tsLöschen.Enabled && this.baseDatensatz != null && this.resPoolSuchPanel1.ActiveListView == this.resPoolSuchPanel1.PoolStammListView && this.resPoolSuchPanel1.PoolStammListView.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Diesen Pool wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                try
                {
                    this.baseDatensatz.Delete();
                    this.resPoolSuchPanel1.PoolStammListView.DeleteItem(this.resPoolSuchPanel1.PoolStammListView.SelectedItems[0].Tag);
                    this.baseDatensatz = null;
                    this.UpdateButtons();
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            else
            {
                if (!this.editiermodus || !this.tsLöschen.Enabled || (this.baseDatensatz == null || this.resPoolSuchPanel1.ActiveListView != this.resPoolSuchPanel1.DetailListview) || (this.resPoolSuchPanel1.DetailListview.SelectedItems.Count <= 0 || MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Ressource wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes))
                    return;
                try
                {
                    this.baseDatensatz.PoolMemberEntfernen((IRessourcenInterface)this.resPoolSuchPanel1.DetailListview.SelectedItems[0].Tag);
                    this.UpdateListViews();
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }

        protected override void Kopieren()
        {
            ZephirEvents.Notification(Sprachtools.Translate("Teamzusammenstellungen können nicht kopiert werden."));
        }

        /// <summary>
        /// For an unsaved new pool, it removes the placeholder row, rejects the changes and clears
        /// the selection. Otherwise it only rejects the changes. The mask is reloaded in every
        /// case.
        /// </summary>
        protected override void Verwerfen()
        {
            if (this.editiermodus && this.tsVerwerfen.Enabled && this.baseDatensatz.Modified)
            {
                bool isNew = this.baseDatensatz.IsNew;
                if (this.baseDatensatz.IsNew)
                {
                    this.inserting = true;
                    this.resPoolSuchPanel1.PoolStammListView.Items.Remove(this.resPoolSuchPanel1.PoolStammListView.FindByTag((object)this.baseDatensatz.ID));
                    this.inserting = false;
                }
                this.baseDatensatz.Reject();
                if (isNew)
                    this.KeinPoolAusgewaehlt();
                this.Editiermodus(false);
            }
            this.MaskenLaden();
            this.UpdateButtons();
        }

        /// <summary>
        /// Starts a monthly capacity load for each pool member, with today's date as the reference.
        /// Any exception is shown as a notification.
        /// </summary>
        protected override void Drucken()
        {
            try
            {
                for (int index = 0; index < this.baseDatensatz.MemberList.ToArray().Length; ++index)
                    new Kapazitätressourcenauslastung().InitKapazitätMonatauslastung((IRessourcenInterface)this.baseDatensatz.MemberList.ToArray()[index], new ZephirDate(DateTime.Now), true);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        protected override void ÄnderungsHistorie()
        {
            if (this.baseDatensatz == null)
                return;
            using (PPSHistoryAnzeigeDialog historyDialog = new PPSHistoryAnzeigeDialog(this.ht, this.baseDatensatz.ID, ""))
            {
                historyDialog.ShowDialog(this);
            }
        }

        protected override void ÄnderungsÜbersicht()
        {
            using (PPSÄnderungsübersichtFormular übersichtFormular = new PPSÄnderungsübersichtFormular(this.ht))
            {
                übersichtFormular.ShowDialog(this);
            }
        }

        /// <summary>
        /// Adds the resource chosen in the dialog only when the dialog ends with OK and a resource
        /// was picked. The lists are rebuilt even after an error.
        /// </summary>
        private void PoolMemberAdd()
        {
            if (this.baseDatensatz != null)
            {
                try
                {
                    using (PoolRessAddDlg poolRessAddDlg = new PoolRessAddDlg(this.pt))
                    {
                        int num = (int)poolRessAddDlg.ShowDialog(this);
                        if (poolRessAddDlg.DialogResult == DialogResult.OK && poolRessAddDlg.GewählteRessource != null)
                            this.baseDatensatz.PoolMemberHinzufügen(poolRessAddDlg.GewählteRessource);
                    }
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
                this.UpdateListViews();
            }
        }

        /// <summary>
        /// Rebuilds the member tab list and the search panel's detail list from the record's
        /// members. The current shift uses the database server's date rather than the local clock.
        /// The free count and the status tooltip are added to, not reset; MaskenLaden resets them
        /// before it calls this method.
        /// </summary>
        private void UpdateListViews()
        {
            this.lvResPoolMember.Empty();
            this.resPoolSuchPanel1.DetailListview.Items.Clear();
            DateTime date = User.Current.Datenbankverbindung.GetDate();
            foreach (IRessourcenInterface ressourcenInterface in this.baseDatensatz.MemberList)
            {
                // Each row is created with one empty text per column, so every column index used
                // below already exists.
                ListViewItem listViewItem1 = new ListViewItem(new string[this.lvResPoolMember.Columns.Count]);
                ListViewItem listViewItem2 = new ListViewItem(new string[this.resPoolSuchPanel1.DetailListview.Columns.Count]);
                listViewItem1.SubItems[this.chNr.Index].Text = ressourcenInterface.Nummer;
                if (ressourcenInterface is Maschine && ((Maschine)ressourcenInterface).MaschineStillgelegt)
                    listViewItem1.ImageIndex = 1;
                listViewItem1.SubItems[this.chBezeichnung.Index].Text = ressourcenInterface.Bezeichnung;
                listViewItem1.SubItems[this.chPoolStatus.Index].Text = ressourcenInterface.StatusRessource.Bezeichnung;
                if (ressourcenInterface.StatusRessource == RessourcenStatus.Frei)
                    ++this.anzahlFreiRessourcen;
                this.labelStatusToolTip = this.labelStatusToolTip + ressourcenInterface.Nummer + "-" + ressourcenInterface.Bezeichnung + ": " + ressourcenInterface.StatusRessource.Bezeichnung + "\n";
                listViewItem1.SubItems[this.chTyp.Index].Text = ressourcenInterface.StrukturTyp.ToString();
                // The column chKostenTS, headed "Kosten TP", gets the TP cost: the worker TP cost
                // for workers and the machine TP cost for other resources. The column chKostenTA
                // gets the TS cost.
                if (ressourcenInterface is Arbeitskraft)
                    listViewItem1.SubItems[this.chKostenTS.Index].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTPLohn);
                else
                    listViewItem1.SubItems[this.chKostenTS.Index].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTPMasch);
                listViewItem1.SubItems[this.chKostenTA.Index].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTS);
                if (ressourcenInterface.ZeitPlanungObjekt != null)
                {
                    foreach (Zeitmodell zeitmodell in ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection)
                    {
                        if (zeitmodell.IsAktuell(date))
                        {
                            // Converts .NET's Sunday=0 numbering to 1 for Monday through 7 for
                            // Sunday, e.g. Sunday becomes 7, before comparing with WoTag.
                            int num1 = (int)date.DayOfWeek;
                            if (num1 == 0)
                                num1 = 7;
                            // The week number within the time model comes from the distance in
                            // weeks between today and the model's start date. A planning entry
                            // matches only when both weekday and week number match. If several
                            // entries match, the last one's shift is shown.
                            int num2 = zeitmodell.AktWoNummer(zeitmodell.AbstandWochen(date, zeitmodell.Beginn));
                            foreach (EinsatzplanungObjekt einsatzplanungObjekt in zeitmodell.EinsatzplanungCollection)
                            {
                                if (num1 == einsatzplanungObjekt.WoTag && num2 == einsatzplanungObjekt.WoNr && einsatzplanungObjekt.AktSchicht != null)
                                {
                                    listViewItem1.SubItems[this.chAktSchicht.Index].Text = einsatzplanungObjekt.AktSchicht.Bezeichnung;
                                    listViewItem2.SubItems[6].Text = einsatzplanungObjekt.AktSchicht.Bezeichnung;
                                }
                            }
                        }
                    }
                }
                // Fixed detail list columns: 0 number, 1 match code, 2 name, 3 TP cost, 4 TS cost,
                // 5 status, 6 current shift.
                listViewItem2.SubItems[0].Text = ressourcenInterface.Nummer;
                if (ressourcenInterface is Maschine && ((Maschine)ressourcenInterface).MaschineStillgelegt)
                    listViewItem2.ImageIndex = 3;
                listViewItem2.SubItems[1].Text = ressourcenInterface.MatchCode;
                listViewItem2.SubItems[2].Text = ressourcenInterface.Bezeichnung;
                listViewItem2.SubItems[4].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTS);
                if (ressourcenInterface is Arbeitskraft)
                    listViewItem2.SubItems[3].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTPLohn);
                else
                    listViewItem2.SubItems[3].Text = Format.NKSMinAnzeige(ressourcenInterface.Kostenobjekt.KostenTPMasch);
                listViewItem2.SubItems[5].Text = ressourcenInterface.StatusRessource.Bezeichnung;
                listViewItem1.Tag = ressourcenInterface;
                listViewItem2.Tag = ressourcenInterface;
                this.resPoolSuchPanel1.DetailListview.Items.Add(listViewItem2);
                this.lvResPoolMember.Items.Add(listViewItem1);
            }
            this.lvResPoolMember.SortBy(this.chNr.Index, true);
            this.resPoolSuchPanel1.DetailListview.SortBy(0, true);
        }

        /// <summary>
        /// Returns during programmatic changes, and also when the save prompt for pending changes
        /// returns false. The row tag holds the pool ID that PoolManager loads. Resetting
        /// isLoadAufträge makes the orders load again for the new pool.
        /// </summary>
        private void PoolStammListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.inserting || !this.Speicherabfrage())
                return;
            if (this.resPoolSuchPanel1.PoolStammListView.SelectedIndices.Count > 0)
            {
                try
                {
                    this.baseDatensatz = PoolManager.CreatePool((int)this.resPoolSuchPanel1.PoolStammListView.SelectedItems[0].Tag);
                    if (this.baseDatensatz.PoolTyp == PoolTyp.LohnPool || this.baseDatensatz.PoolTyp == PoolTyp.MaschinenPool)
                        this.ucAuftragsverfolgung.Ressource = this.baseDatensatz;
                    this.isLoadAufträge = false;
                    this.MaskenLaden();
                    this.tsÄnderungen.DropDownItems[0].Enabled = true;
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            else
            {
                this.KeinPoolAusgewaehlt();
                this.tsÄnderungen.DropDownItems[0].Enabled = false;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Activating a pool row, for example by double-click, starts editing only when the Edit
        /// button is enabled.
        /// </summary>
        private void PoolStammListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.tsBearbeiten.Enabled)
                this.Bearbeiten();
        }

        /// <summary>
        /// Allows deleting from the detail list only in edit mode and only when the list has rows.
        /// </summary>
        private void DetailListview_GotFocus(object sender, EventArgs e)
        {
            if (this.resPoolSuchPanel1.DetailListview.Items.Count <= 0)
                return;
            this.tsLöschen.Enabled = this.baseDatensatz != null && this.editiermodus;
        }

        private void lvResPoolMember_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (this.lvResPoolMember.SelectedItems.Count <= 0)
                return;
            ZephirEvents.Notification(Sprachtools.Translate("Zuordnungen können nur hinzugefügt und entfernt werden."));
        }

        /// <summary>
        /// Proceeds when the form is in edit mode or the Edit button is enabled.
        /// </summary>
        private void lvResPoolMember_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!this.editiermodus && !this.tsBearbeiten.Enabled) return;
            this.PoolMemberAdd();
        }

        /// <summary>
        /// The selected resources are collected first and removed afterwards, so the whole
        /// selection is read before the pool's member list changes. The confirmation text is
        /// singular or plural depending on how many rows are selected.
        /// </summary>
        private void lvResPoolMember_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!this.editiermodus && !this.tsBearbeiten.Enabled) return;
            if (this.lvResPoolMember.SelectedItems.Count <= 0)
                return;
            if (MessageBox.Show(this, this.lvResPoolMember.SelectedItems.Count == 1 ? Sprachtools.Translate("Soll dieses Poolmitglied wirklich aus diesem Pool entfernt werden?") : Sprachtools.Translate("Sollen diese Poolmitglieder wirklich aus diesem Pool entfernt werden?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            List<IRessourcenInterface> ressourcenInterfaceList = new List<IRessourcenInterface>();
            foreach (ListViewItem selectedItem in this.lvResPoolMember.SelectedItems)
                ressourcenInterfaceList.Add((IRessourcenInterface)selectedItem.Tag);
            foreach (IRessourcenInterface member in ressourcenInterfaceList)
                this.baseDatensatz.PoolMemberEntfernen(member);
            this.UpdateListViews();
        }

        /// <summary>
        /// Reacts only to the user's own changes in edit mode. A new planning method is offered for
        /// immediate saving. Answering No rejects the record's changes and reloads the mask.
        /// </summary>
        private void cobEinplanen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.baseDatensatz == null || this.inserting || !this.editiermodus)
                return;
            this.baseDatensatz.SetModified();
            this.baseDatensatz.PlanungMethode = (Planungsmethode)this.cobEinplanen.SelectedItem;
            this.InformationAnzeigen();
            if (MessageBox.Show(this, Sprachtools.Translate("Die Planungsmethode wurde geändert!\nSpeichern?"), Sprachtools.Translate("Speichern?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.baseDatensatz.Save();
                this.UpdateButtons();
            }
            else
            {
                this.baseDatensatz.Reject();
                this.MaskenLaden();
            }
        }

        /// <summary>
        /// Unlike the planning method handler, answering No here leaves the new cost method on the
        /// record, unsaved, for a later save or discard.
        /// </summary>
        private void cobBerechnung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.baseDatensatz == null || this.inserting || !this.editiermodus)
                return;
            this.baseDatensatz.SetModified();
            this.baseDatensatz.KostenBerechnungsmethode = (PoolKostenBerechnung)this.cobBerechnung.SelectedItem;
            this.InformationAnzeigen();
            if (MessageBox.Show(this, Sprachtools.Translate("Die Berechnungsmethode wurde geändert!\nSpeichern?"), Sprachtools.Translate("Speichern?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            this.baseDatensatz.Save();
            this.UpdateButtons();
        }

        /// <summary>
        /// Reloads the mask for the newly selected tab only for a saved, unmodified pool that is
        /// not being edited, so no unsaved input is overwritten.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.baseDatensatz == null || this.baseDatensatz.IsNew || (this.baseDatensatz.Modified || this.bearbeiten))
                return;
            this.MaskenLaden();
        }

        private void lvResPoolMember_MouseMove(object sender, MouseEventArgs e)
        {
            // Integer division maps the pointer to a row. For example, with no scroll offset, Y=55
            // gives (55-21)/17 = 2, the third row. Y=10 gives -11/17, which truncates to 0, so the
            // lower part of the header counts as row 0. Row 0 is skipped while the pool is in edit
            // mode.
            int index = this.lvResPoolMember.ScrollBarOffsetY() + (e.Y - HEADERHEIGHT) / ITEMHEIGHT;
            // Indices before the first or past the last item are ignored, so hovering above or
            // below the rows does nothing.
            if (index == 0 && this.baseDatensatz != null && this.baseDatensatz.Editiermodus || index < 0 || index >= this.lvResPoolMember.Items.Count)
                return;
            ListViewItem listViewItem = this.lvResPoolMember.Items[index];
            // Only rows whose tag is a stopped machine get the tooltip.
            if (listViewItem.Tag == null || !(listViewItem.Tag is Maschine) || !((Maschine)listViewItem.Tag).MaschineStillgelegt)
                return;
            listViewItem.ToolTipText = Sprachtools.Translate("Maschine wurde stillgelegt");
        }

        /// <summary>
        /// On entering the member list outside edit mode, Delete is disabled so it cannot act on
        /// members.
        /// </summary>
        private void lvResPoolMember_Enter(object sender, EventArgs e)
        {
            if (this.editiermodus)
                return;
            this.tsLöschen.Enabled = false;
        }

        public PoolBase GewaehlterPool => this.baseDatensatz;

        /// <summary>
        /// Loads the settings once on first use and keeps them for later reads.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung => einrichtung != null ? einrichtung : (this.einrichtung = ZephirEinrichtung.GetEinrichtung());

        /// <summary>
        /// The detail list gets an empty context menu. The pool list gets New, Edit and Delete,
        /// plus a usage entry between separators when a pool is selected.
        /// </summary>
        protected override void OnContextMenuAnpassen(ZephirListView lv)
        {
            if (lv == this.resPoolSuchPanel1.DetailListview)
                this.itemMenu.MenuItems.Clear();
            if (lv != this.resPoolSuchPanel1.PoolStammListView)
                return;
            this.itemMenu.MenuItems.Clear();
            this.miBearbeiten.Enabled = this.GewaehlterPool != null;
            this.miLöschen.Enabled = this.GewaehlterPool != null;
            this.itemMenu.MenuItems.Add(this.miNeu);
            this.itemMenu.MenuItems.Add(this.miBearbeiten);
            this.itemMenu.MenuItems.Add(this.miLöschen);
            if (this.GewaehlterPool == null)
                return;
            this.itemMenu.MenuItems.Add("-");
            this.itemMenu.MenuItems.Add("Verwendung", new EventHandler(this.miVerwendung_Click));
            this.itemMenu.MenuItems.Add("-");
        }

        /// <summary>
        /// Shows where the selected pool is used, looked up by its resource header ID.
        /// </summary>
        private void miVerwendung_Click(object sender, EventArgs e)
        {
            using (RessourcenVerwendungsDlg verwendungsDlg = new RessourcenVerwendungsDlg(this.GewaehlterPool.RessourcenHeaderID))
            {
                int num = (int)verwendungsDlg.ShowDialog(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It sets up the three tabs for master data, orders and pool members, the
        /// seven member columns, and the image list whose index 1 marks stopped machines. The pool
        /// type set on the search panel here is replaced later in InitForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ResPoolFormular));
            this.tabControl1 = new ZephirTabControl();
            this.tabPageTeam = new TabPage();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.label17 = new ZephirLabel();
            this.label44 = new ZephirLabel();
            this.tbKostenAktMethTA = new DecimalTextBox();
            this.label46 = new ZephirLabel();
            this.tbKostenAktMethTS = new DecimalTextBox();
            this.label1 = new ZephirLabel();
            this.laStatus = new Label();
            this.lbFarbePlantafel = new ColorLabel();
            this.laFarbePlantafel = new ZephirLabel();
            this.label7 = new ZephirLabel();
            this.ucUnterTyp = new StrukturenPicker();
            this.cobEinplanen = new ZephirComboBox();
            this.label4 = new ZephirLabel();
            this.cobBerechnung = new ZephirComboBox();
            this.label3 = new ZephirLabel();
            this.tbNummer = new ZephirTextBox();
            this.dateLetzteAenderung = new ZephirDatePicker();
            this.dateAngelegtAm = new ZephirDatePicker();
            this.label9 = new ZephirLabel();
            this.label10 = new ZephirLabel();
            this.label12 = new ZephirLabel();
            this.label16 = new ZephirLabel();
            this.tbMatchCode = new ZephirTextBox();
            this.label11 = new ZephirLabel();
            this.rtbBeschreibung = new ZephirRichTextBox();
            this.tbBezeichnung = new ZephirTextBox();
            this.label15 = new ZephirLabel();
            this.label14 = new ZephirLabel();
            this.gbInfo = new GroupBox();
            this.ucBilligsteRes = new RessourcenPicker();
            this.ucTeuersteRes = new RessourcenPicker();
            this.label6 = new ZephirLabel();
            this.label5 = new ZephirLabel();
            this.groupBox1 = new GroupBox();
            this.label8 = new ZephirLabel();
            this.label13 = new ZephirLabel();
            this.label43 = new ZephirLabel();
            this.tbKostenDurchTS = new DecimalTextBox();
            this.tbKostenDurchTA = new DecimalTextBox();
            this.label20 = new ZephirLabel();
            this.tabPageAufträge = new TabPage();
            this.ucAuftragsverfolgung = new Auftragsverfolgung();
            this.tabPoolMember = new TabPage();
            this.focusableGroupBox1 = new FocusableGroupBox();
            this.lvResPoolMember = new EditableListView();
            this.chNr = new ColumnHeader();
            this.chTyp = new ColumnHeader();
            this.chBezeichnung = new ColumnHeader();
            this.chPoolStatus = new ColumnHeader();
            this.chAktSchicht = new ColumnHeader();
            this.chKostenTA = new ColumnHeader();
            this.chKostenTS = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.resPoolSuchPanel1 = new ResPoolSuchpanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageTeam.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbInfo.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageAufträge.SuspendLayout();
            this.tabPoolMember.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.SuspendLayout();
            this.panelDetails.Controls.Add((Control)this.tabControl1);
            this.panelDetails.Location = new Point(405, 45);
            this.panelDetails.Size = new Size(615, 632);
            this.splitterDetails.Location = new Point(384, 45);
            this.splitterDetails.MinExtra = 380;
            this.splitterDetails.MinSize = 616;
            this.splitterDetails.Size = new Size(21, 632);
            this.buttonD.Location = new Point(0, 600);
            this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            this.buErweitern.Location = new Point(344, 648);
            this.buOK.Location = new Point(168, 6);
            this.buttonpanel.Location = new Point(0, 640);
            this.buttonpanel.Size = new Size(384, 37);
            this.tabControl1.ControlGuid = new Guid("3b1b3f8e-db1b-4616-aedb-bfedd19fc2bb");
            this.tabControl1.Controls.Add((Control)this.tabPageTeam);
            this.tabControl1.Controls.Add((Control)this.tabPageAufträge);
            this.tabControl1.Controls.Add((Control)this.tabPoolMember);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(615, 632);
            this.tabControl1.TabIndex = 48;
            this.tabPageTeam.Controls.Add((Control)this.gbInfo);
            this.tabPageTeam.Controls.Add((Control)this.groupBox2);
            this.tabPageTeam.Location = new Point(4, 24);
            this.tabPageTeam.Name = "tabPageTeam";
            this.tabPageTeam.Size = new Size(607, 604);
            this.tabPageTeam.TabIndex = 0;
            this.tabPageTeam.Text = "Ressourcenpool";
            this.groupBox2.Controls.Add((Control)this.laStatus);
            this.groupBox2.Controls.Add((Control)this.lbFarbePlantafel);
            this.groupBox2.Controls.Add((Control)this.laFarbePlantafel);
            this.groupBox2.Controls.Add((Control)this.label7);
            this.groupBox2.Controls.Add((Control)this.ucUnterTyp);
            this.groupBox2.Controls.Add((Control)this.cobEinplanen);
            this.groupBox2.Controls.Add((Control)this.label4);
            this.groupBox2.Controls.Add((Control)this.cobBerechnung);
            this.groupBox2.Controls.Add((Control)this.label3);
            this.groupBox2.Controls.Add((Control)this.tbNummer);
            this.groupBox2.Controls.Add((Control)this.dateLetzteAenderung);
            this.groupBox2.Controls.Add((Control)this.dateAngelegtAm);
            this.groupBox2.Controls.Add((Control)this.label9);
            this.groupBox2.Controls.Add((Control)this.label10);
            this.groupBox2.Controls.Add((Control)this.label12);
            this.groupBox2.Controls.Add((Control)this.label16);
            this.groupBox2.Controls.Add((Control)this.tbMatchCode);
            this.groupBox2.Controls.Add((Control)this.label11);
            this.groupBox2.Controls.Add((Control)this.rtbBeschreibung);
            this.groupBox2.Controls.Add((Control)this.tbBezeichnung);
            this.groupBox2.Controls.Add((Control)this.label15);
            this.groupBox2.Controls.Add((Control)this.label14);
            this.groupBox2.Dock = DockStyle.Top;
            this.groupBox2.Location = new Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(607, 376);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.gbInfo.Controls.Add((Control)this.groupBox3);
            this.gbInfo.Controls.Add((Control)this.ucBilligsteRes);
            this.gbInfo.Controls.Add((Control)this.ucTeuersteRes);
            this.gbInfo.Controls.Add((Control)this.label6);
            this.gbInfo.Controls.Add((Control)this.label5);
            this.gbInfo.Controls.Add((Control)this.groupBox1);
            this.gbInfo.Dock = DockStyle.Fill;
            this.gbInfo.Location = new Point(0, 376);
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.Size = new Size(607, 228);
            this.gbInfo.TabIndex = 2;
            this.gbInfo.TabStop = false;
            this.gbInfo.Text = "Planungs- und Kosteninformation";
            this.groupBox3.Controls.Add((Control)this.label17);
            this.groupBox3.Controls.Add((Control)this.label44);
            this.groupBox3.Controls.Add((Control)this.tbKostenAktMethTA);
            this.groupBox3.Controls.Add((Control)this.label46);
            this.groupBox3.Controls.Add((Control)this.tbKostenAktMethTS);
            this.groupBox3.Controls.Add((Control)this.label1);
            this.groupBox3.Location = new Point(8, 152);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(591, 56);
            this.groupBox3.TabIndex = 68;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kosten nach akt. Berechnungsmethode";
            this.label17.Location = new Point(427, 23);
            this.label17.Name = "label17";
            this.label17.Size = new Size(80, 24);
            this.label17.TabIndex = 76;
            this.label17.Text = "? pro Minute";
            this.label17.TextAlign = ContentAlignment.MiddleLeft;
            this.label44.Location = new Point(8, 25);
            this.label44.Name = "label44";
            this.label44.Size = new Size(24, 23);
            this.label44.TabIndex = 51;
            this.label44.Text = "TS";
            this.label44.TextAlign = ContentAlignment.MiddleLeft;
            this.tbKostenAktMethTA.BackColor = SystemColors.Window;
            this.tbKostenAktMethTA.ForeColor = SystemColors.ControlText;
            this.tbKostenAktMethTA.Format = "n4";
            this.tbKostenAktMethTA.Location = new Point(40, 25);
            this.tbKostenAktMethTA.MaxValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        0
            });
            this.tbKostenAktMethTA.MinValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        int.MinValue
            });
            this.tbKostenAktMethTA.Name = "tbKostenAktMethTA";
            this.tbKostenAktMethTA.Size = new Size(88, 21);
            this.tbKostenAktMethTA.TabIndex = 46;
            this.tbKostenAktMethTA.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        262144
            });
            this.label46.Location = new Point(304, 25);
            this.label46.Name = "label46";
            this.label46.Size = new Size(24, 23);
            this.label46.TabIndex = 49;
            this.label46.Text = "TP";
            this.label46.TextAlign = ContentAlignment.MiddleLeft;
            this.tbKostenAktMethTS.BackColor = SystemColors.Window;
            this.tbKostenAktMethTS.ForeColor = SystemColors.ControlText;
            this.tbKostenAktMethTS.Format = "n4";
            this.tbKostenAktMethTS.Location = new Point(336, 25);
            this.tbKostenAktMethTS.MaxValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        0
            });
            this.tbKostenAktMethTS.MinValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        int.MinValue
            });
            this.tbKostenAktMethTS.Name = "tbKostenAktMethTS";
            this.tbKostenAktMethTS.Size = new Size(88, 21);
            this.tbKostenAktMethTS.TabIndex = 47;
            this.tbKostenAktMethTS.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        262144
            });
            this.label1.Location = new Point(131, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 24);
            this.label1.TabIndex = 75;
            this.label1.Text = "? pro Minute";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.ucBilligsteRes.Location = new Point(214, 56);
            this.ucBilligsteRes.Name = "ucBilligsteRes";
            this.ucBilligsteRes.Ressource = (IRessourcenInterface)null;
            this.ucBilligsteRes.RessourcenNummer = "";
            this.ucBilligsteRes.Size = new Size(385, 22);
            this.ucBilligsteRes.TabIndex = 20;
            this.ucBilligsteRes.Typ = (StrukturTyp)null;
            this.ucTeuersteRes.Location = new Point(214, 24);
            this.ucTeuersteRes.Name = "ucTeuersteRes";
            this.ucTeuersteRes.Ressource = (IRessourcenInterface)null;
            this.ucTeuersteRes.RessourcenNummer = "";
            this.ucTeuersteRes.Size = new Size(385, 22);
            this.ucTeuersteRes.TabIndex = 19;
            this.ucTeuersteRes.Typ = (StrukturTyp)null;
            this.label6.Location = new Point(8, 56);
            this.label6.Name = "label6";
            this.label6.Size = new Size(200, 24);
            this.label6.TabIndex = 18;
            this.label6.Text = "kostengünstigstes Poolmitglied";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            this.label5.Location = new Point(8, 24);
            this.label5.Name = "label5";
            this.label5.Size = new Size(200, 24);
            this.label5.TabIndex = 17;
            this.label5.Text = "kostenintensivstes Poolmitglied";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBox1.Controls.Add((Control)this.label8);
            this.groupBox1.Controls.Add((Control)this.label13);
            this.groupBox1.Controls.Add((Control)this.label43);
            this.groupBox1.Controls.Add((Control)this.tbKostenDurchTS);
            this.groupBox1.Controls.Add((Control)this.tbKostenDurchTA);
            this.groupBox1.Controls.Add((Control)this.label20);
            this.groupBox1.Location = new Point(8, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(591, 56);
            this.groupBox1.TabIndex = 68;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "durchschnittliche Kosten";
            this.label8.Location = new Point(427, 23);
            this.label8.Name = "label8";
            this.label8.Size = new Size(80, 24);
            this.label8.TabIndex = 75;
            this.label8.Text = "? pro Minute";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            this.label13.Location = new Point(131, 23);
            this.label13.Name = "label13";
            this.label13.Size = new Size(80, 24);
            this.label13.TabIndex = 74;
            this.label13.Text = "? pro Minute";
            this.label13.TextAlign = ContentAlignment.MiddleLeft;
            this.label43.Location = new Point(7, 25);
            this.label43.Name = "label43";
            this.label43.Size = new Size(24, 23);
            this.label43.TabIndex = 70;
            this.label43.Text = "TS";
            this.label43.TextAlign = ContentAlignment.MiddleLeft;
            this.tbKostenDurchTS.BackColor = SystemColors.Window;
            this.tbKostenDurchTS.ForeColor = SystemColors.ControlText;
            this.tbKostenDurchTS.Format = "n4";
            this.tbKostenDurchTS.Location = new Point(335, 25);
            this.tbKostenDurchTS.MaxValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        0
            });
            this.tbKostenDurchTS.MinValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        int.MinValue
            });
            this.tbKostenDurchTS.Name = "tbKostenDurchTS";
            this.tbKostenDurchTS.Size = new Size(88, 21);
            this.tbKostenDurchTS.TabIndex = 68;
            this.tbKostenDurchTS.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        262144
            });
            this.tbKostenDurchTA.BackColor = SystemColors.Window;
            this.tbKostenDurchTA.ForeColor = SystemColors.ControlText;
            this.tbKostenDurchTA.Format = "n4";
            this.tbKostenDurchTA.Location = new Point(40, 25);
            this.tbKostenDurchTA.MaxValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        0
            });
            this.tbKostenDurchTA.MinValue = new Decimal(new int[4]
            {
        1316134911,
        2328,
        0,
        int.MinValue
            });
            this.tbKostenDurchTA.Name = "tbKostenDurchTA";
            this.tbKostenDurchTA.Size = new Size(88, 21);
            this.tbKostenDurchTA.TabIndex = 67;
            this.tbKostenDurchTA.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        262144
            });
            this.label20.Location = new Point(298, 25);
            this.label20.Name = "label20";
            this.label20.Size = new Size(29, 23);
            this.label20.TabIndex = 69;
            this.label20.Text = "TP";
            this.label20.TextAlign = ContentAlignment.MiddleRight;
            this.laStatus.BorderStyle = BorderStyle.Fixed3D;
            this.laStatus.Location = new Point(112, 167);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new Size(73, 21);
            this.laStatus.TabIndex = 47;
            this.laStatus.TextAlign = ContentAlignment.MiddleCenter;
            this.lbFarbePlantafel.BorderStyle = BorderStyle.Fixed3D;
            this.lbFarbePlantafel.Location = new Point(111, 196);
            this.lbFarbePlantafel.Name = "lbFarbePlantafel";
            this.lbFarbePlantafel.Protected = false;
            this.lbFarbePlantafel.ProtectedSperre = false;
            this.lbFarbePlantafel.Size = new Size(73, 25);
            this.lbFarbePlantafel.TabIndex = 46;
            this.lbFarbePlantafel.Text = "Text";
            this.lbFarbePlantafel.TextAlign = ContentAlignment.MiddleCenter;
            this.laFarbePlantafel.Location = new Point(190, 197);
            this.laFarbePlantafel.Name = "laFarbePlantafel";
            this.laFarbePlantafel.Size = new Size(375, 23);
            this.laFarbePlantafel.TabIndex = 44;
            this.laFarbePlantafel.Text = "Farbe Plantafel";
            this.laFarbePlantafel.TextAlign = ContentAlignment.MiddleLeft;
            this.label7.Location = new Point(8, 76);
            this.label7.Name = "label7";
            this.label7.Size = new Size(56, 23);
            this.label7.TabIndex = 43;
            this.label7.Text = "Untertyp";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            this.ucUnterTyp.BuSuchenVisible = false;
            this.ucUnterTyp.Location = new Point(111, 76);
            this.ucUnterTyp.Name = "ucUnterTyp";
            this.ucUnterTyp.Protected = false;
            this.ucUnterTyp.Size = new Size(488, 21);
            this.ucUnterTyp.TabIndex = 42;
            this.cobEinplanen.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobEinplanen.Location = new Point(111, 136);
            this.cobEinplanen.Name = "cobEinplanen";
            this.cobEinplanen.SelectedID = 0;
            this.cobEinplanen.Size = new Size(488, 23);
            this.cobEinplanen.TabIndex = 5;
            this.label4.Location = new Point(8, 136);
            this.label4.Name = "label4";
            this.label4.Size = new Size(96, 23);
            this.label4.TabIndex = 41;
            this.label4.Text = "Ress. einplanen";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            this.cobBerechnung.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobBerechnung.Location = new Point(111, 106);
            this.cobBerechnung.Name = "cobBerechnung";
            this.cobBerechnung.SelectedID = 0;
            this.cobBerechnung.Size = new Size(488, 23);
            this.cobBerechnung.TabIndex = 4;
            this.label3.Location = new Point(8, 106);
            this.label3.Name = "label3";
            this.label3.Size = new Size(96, 23);
            this.label3.TabIndex = 39;
            this.label3.Text = "Kalkulation nach";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            this.tbNummer.BackColor = SystemColors.Window;
            this.tbNummer.ForeColor = SystemColors.ControlText;
            this.tbNummer.Location = new Point(111, 16);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new Size(160, 21);
            this.tbNummer.TabIndex = 0;
            this.dateLetzteAenderung.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
            this.dateLetzteAenderung.Location = new Point(511, 167);
            this.dateLetzteAenderung.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.Name = "dateLetzteAenderung";
            this.dateLetzteAenderung.Size = new Size(88, 21);
            this.dateLetzteAenderung.TabIndex = 33;
            this.dateLetzteAenderung.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.dateLetzteAenderung.Uhrzeitmöglich = false;
            this.dateAngelegtAm.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
            this.dateAngelegtAm.Location = new Point(315, 167);
            this.dateAngelegtAm.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Size = new Size(88, 21);
            this.dateAngelegtAm.TabIndex = 32;
            this.dateAngelegtAm.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.dateAngelegtAm.Uhrzeitmöglich = false;
            this.label9.Location = new Point(409, 166);
            this.label9.Name = "label9";
            this.label9.Size = new Size(99, 23);
            this.label9.TabIndex = 31;
            this.label9.Text = "letzte Änd.";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            this.label10.Location = new Point(214, 167);
            this.label10.Name = "label10";
            this.label10.Size = new Size(98, 23);
            this.label10.TabIndex = 30;
            this.label10.Text = "Angelegt am";
            this.label10.TextAlign = ContentAlignment.MiddleRight;
            this.label12.Location = new Point(8, 166);
            this.label12.Name = "label12";
            this.label12.Size = new Size(80, 23);
            this.label12.TabIndex = 28;
            this.label12.Text = "Status";
            this.label12.TextAlign = ContentAlignment.MiddleLeft;
            this.label16.Location = new Point(8, 16);
            this.label16.Name = "label16";
            this.label16.Size = new Size(56, 23);
            this.label16.TabIndex = 16;
            this.label16.Text = "Nummer";
            this.label16.TextAlign = ContentAlignment.MiddleLeft;
            this.tbMatchCode.BackColor = SystemColors.Window;
            this.tbMatchCode.ForeColor = SystemColors.ControlText;
            this.tbMatchCode.Location = new Point(403, 16);
            this.tbMatchCode.MaxLength = 32767;
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new Size(196, 21);
            this.tbMatchCode.TabIndex = 1;
            this.label11.Location = new Point(8, 226);
            this.label11.Name = "label11";
            this.label11.Size = new Size(80, 23);
            this.label11.TabIndex = 27;
            this.label11.Text = "Kurztext";
            this.label11.TextAlign = ContentAlignment.MiddleLeft;
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.BilderNichtMöglich = true;
            this.rtbBeschreibung.ForeColor = SystemColors.ControlText;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.IsBeschreibung = true;
            this.rtbBeschreibung.Location = new Point(112, 226);
            this.rtbBeschreibung.Maxspeicherplatz = 0;
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Palette = (RtfPalette)null;
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new Size(488, 142);
            this.rtbBeschreibung.TabIndex = 7;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "";
            this.tbBezeichnung.BackColor = SystemColors.Window;
            this.tbBezeichnung.ForeColor = SystemColors.ControlText;
            this.tbBezeichnung.Location = new Point(111, 46);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new Size(488, 21);
            this.tbBezeichnung.TabIndex = 2;
            this.label15.Location = new Point(282, 16);
            this.label15.Name = "label15";
            this.label15.Size = new Size(118, 23);
            this.label15.TabIndex = 18;
            this.label15.Text = "Matchcode";
            this.label15.TextAlign = ContentAlignment.MiddleRight;
            this.label14.Location = new Point(8, 46);
            this.label14.Name = "label14";
            this.label14.Size = new Size(80, 23);
            this.label14.TabIndex = 20;
            this.label14.Text = "Bezeichnung";
            this.label14.TextAlign = ContentAlignment.MiddleLeft;
            this.tabPageAufträge.Controls.Add((Control)this.ucAuftragsverfolgung);
            this.tabPageAufträge.Location = new Point(4, 24);
            this.tabPageAufträge.Name = "tabPageAufträge";
            this.tabPageAufträge.Size = new Size(607, 604);
            this.tabPageAufträge.TabIndex = 6;
            this.tabPageAufträge.Text = "Aufträge";
            this.ucAuftragsverfolgung.Dock = DockStyle.Fill;
            this.ucAuftragsverfolgung.Font = new Font("Microsoft Sans Serif", 8f);
            this.ucAuftragsverfolgung.Location = new Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = (PoolBase)null;
            this.ucAuftragsverfolgung.Size = new Size(607, 604);
            this.ucAuftragsverfolgung.TabIndex = 2;
            this.tabPoolMember.Controls.Add((Control)this.focusableGroupBox1);
            this.tabPoolMember.Location = new Point(4, 24);
            this.tabPoolMember.Name = "tabPoolMember";
            this.tabPoolMember.Size = new Size(607, 604);
            this.tabPoolMember.TabIndex = 5;
            this.tabPoolMember.Text = "Poolmitglieder";
            this.focusableGroupBox1.Controls.Add((Control)this.lvResPoolMember);
            this.focusableGroupBox1.Dock = DockStyle.Fill;
            this.focusableGroupBox1.ForeColor = Color.Black;
            this.focusableGroupBox1.Location = new Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new Size(607, 604);
            this.focusableGroupBox1.TabIndex = 3;
            this.focusableGroupBox1.TabStop = false;
            this.lvResPoolMember.AllowColumnReorder = true;
            this.lvResPoolMember.BackColor = SystemColors.Window;
            this.lvResPoolMember.Columns.AddRange(new ColumnHeader[7]
            {
        this.chNr,
        this.chTyp,
        this.chBezeichnung,
        this.chPoolStatus,
        this.chAktSchicht,
        this.chKostenTA,
        this.chKostenTS
            });
            this.lvResPoolMember.Dock = DockStyle.Fill;
            this.lvResPoolMember.ForeColor = SystemColors.ControlText;
            this.lvResPoolMember.FullRowSelect = true;
            this.lvResPoolMember.GridLines = true;
            this.lvResPoolMember.HideSelection = false;
            this.lvResPoolMember.ItemActivateAktion = ItemActivateAktion.bearbeiten;
            this.lvResPoolMember.Location = new Point(3, 17);
            this.lvResPoolMember.MultiSelect = true;
            this.lvResPoolMember.Name = "lvResPoolMember";
            this.lvResPoolMember.Protected = false;
            this.lvResPoolMember.RecoverBackgroundColor = Color.Empty;
            this.lvResPoolMember.RecoverConditions = new bool[5];
            this.lvResPoolMember.RecoverIndexes = new int[2]
            {
        -1,
        -1
            };
            this.lvResPoolMember.RecoverText = "";
            this.lvResPoolMember.Size = new Size(601, 584);
            this.lvResPoolMember.SmallImageList = this.imageList1;
            this.lvResPoolMember.SpalteAnpassen = true;
            this.lvResPoolMember.SpaltenGeschützt = new int[7];
            this.lvResPoolMember.TabIndex = 0;
            this.lvResPoolMember.UseCompatibleStateImageBehavior = false;
            this.lvResPoolMember.View = View.Details;
            this.lvResPoolMember.Enter += new EventHandler(this.lvResPoolMember_Enter);
            this.lvResPoolMember.MouseMove += new MouseEventHandler(this.lvResPoolMember_MouseMove);
            this.chNr.Text = "Nr";
            this.chNr.Width = 80;
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 100;
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 150;
            this.chPoolStatus.Text = "Status";
            this.chAktSchicht.Text = "Akt. Schicht";
            this.chAktSchicht.Width = 100;
            this.chKostenTA.Text = "Kosten TS";
            this.chKostenTA.TextAlign = HorizontalAlignment.Right;
            this.chKostenTS.Text = "Kosten TP";
            this.chKostenTS.TextAlign = HorizontalAlignment.Right;
            this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Green.bmp");
            this.imageList1.Images.SetKeyName(1, "Red.bmp");
            this.imageList1.Images.SetKeyName(2, "Yellow.bmp");
            this.resPoolSuchPanel1.AutomatischeSuche = true;
            this.resPoolSuchPanel1.Dock = DockStyle.Fill;
            this.resPoolSuchPanel1.Location = new Point(0, 45);
            this.resPoolSuchPanel1.MinimumSize = new Size(380, 595);
            this.resPoolSuchPanel1.Name = "resPoolSuchPanel1";
            this.resPoolSuchPanel1.PoolTyp = PoolTyp.MaschinenPool;
            this.resPoolSuchPanel1.ProtectedSperre = true;
            this.resPoolSuchPanel1.Size = new Size(384, 595);
            this.resPoolSuchPanel1.SucheBeimStart = true;
            this.resPoolSuchPanel1.TabIndex = 49;
            this.AutoScaleDimensions = new SizeF(7f, 15f);
            this.ClientSize = new Size(1020, 677);
            this.Controls.Add((Control)this.resPoolSuchPanel1);
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.MinimumSize = new Size(1028, 715);
            this.Name = "ResPoolFormular";
            this.Text = "Team";
            this.Controls.SetChildIndex((Control)this.panelDetails, 0);
            this.Controls.SetChildIndex((Control)this.splitterDetails, 0);
            this.Controls.SetChildIndex((Control)this.buttonpanel, 0);
            this.Controls.SetChildIndex((Control)this.resPoolSuchPanel1, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageTeam.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbInfo.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageAufträge.ResumeLayout(false);
            this.tabPoolMember.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
