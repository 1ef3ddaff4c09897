/*
 * Shows the sales orders (VerbuchungsTyp.VKAuftrag) of an evaluation period in a search panel and
 * lets a user with edit permission close one order or all orders of the period, or undo that, from
 * the toolbar, with F2 and Ctrl+F2, or from the context menu. Selecting a row in the panel's list
 * view sets aktAuftrag, and UpdateButtons then works out each button's tooltip, icon and enabled
 * state from that order and from the period's all-closed state. A WaWiVerbuchung object bound to
 * one period does the closing and is replaced when the period picker changes. Printing builds a
 * filtered query and loads every matching order into a two-table DataSet of orders and their
 * positions, which a preview form displays.
 */
using DatabaseLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BelegeModul;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WaWi.Rechnungsbücher;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WaWi.Belege.Verkauf;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWiVerbuchen
{
    /// <summary>
    /// Derives from ZephirBaseForm and fills its hooks (Datensatz, UpdateButtons,
    /// OnToolbarButtonClick, OnContextMenuAnpassen, Drucken); the base form's new, edit, save,
    /// discard, delete and copy buttons are taken out in the constructor.
    /// </summary>
    public class AuftragslistenFormular : ZephirBaseForm
    {
        /// <summary>
        /// The toolbar text is the same in the closed and open states; UpdateButtons tells the two
        /// states apart only by tooltip and icon.
        /// </summary>
        private const string VerbuchenText = "Abschließen";
        private const string ResetVerbuchenText = "Abschließen";
        private const string AlleVerbuchenText = "Alle";
        private const string ResetAlleVerbuchenText = "Alle";
        private const string VerbuchenTooltip = "F2 Abschließen eines Auftrags";
        private const string ResetVerbuchenTooltip = "F2 Hebt das Abschließen eines Auftrags auf";
        private const string AlleVerbuchenTooltip = "Strg+F2 Abschließen aller Aufträge in der aktuellen Periode";
        private const string ResetAlleVerbuchenTooltip = "Strg+F2 Setzt das Abschließen aller Aufträge in der aktuellen Periode zurück";
        /// <summary>
        /// Indices into imageList1: 1 is the close icon, 2 the undo icon (used for both the single
        /// and the all-orders reset) and 3 the close-all icon; index 0 is the refresh icon.
        /// </summary>
        private readonly int verbuchenImageIndex = 1;
        private readonly int aufhebenImageIndex = 2;
        private readonly int alleVerbuchenImageIndex = 3;
        /// <summary>
        /// Holds designer components such as imageList1 so Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AuftragslistenSuchPanel ucSuchPanel;
        private   ImageList imageList1;

        /// <summary>
        /// Order selected in the list, taken from ucSuchPanel.AktBeleg on each selection change;
        /// null while nothing is selected, which disables the single-close button and makes
        /// Verbuchen return at once.
        /// </summary>
        private IBeleg aktAuftrag = null;

        /// <summary>
        /// Does the closing and reopening for exactly one evaluation period; it is created in the
        /// constructor and replaced whenever the period picker changes.
        /// </summary>
        private WaWiVerbuchung verbuchen;
        /// <summary>
        /// Passed on to InitZephirBaseClass in the constructor.
        /// </summary>
        private bool suche;
        /// <summary>
        /// Cached by UpdateButtons; AlleVerbuchen reads it to choose between closing and reopening,
        /// so it is only as fresh as the last UpdateButtons call.
        /// </summary>
        private bool alleVerbucht = false;

        private ToolBarButton buVerbuchen;
        private ToolBarButton buAlleVerbuchen;
        private ToolBarButton buAktualisieren;
        private MenuItem miAktualisieren;
        private MenuItem miVerbuchen;
        private MenuItem miAlleVerbuchen;
        private MenuItem miAlleAufklappen;
        private MenuItem miAlleZuklappen;
        private MenuItem miItemBearbeiten;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup: loads the form's 21 toolbar images and the four icons of imageList1 from
        /// resources, and anchors the search panel on all sides with automatic search at start and
        /// at most 500 rows; the panel's period is left null and set in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragslistenFormular));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucSuchPanel = new WaWiVerbuchen.AuftragslistenSuchPanel();
            this.SuspendLayout();
            // imageList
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
            // toolBar
            this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar.Size = new System.Drawing.Size(848, 50);
            // imageList1
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // ucSuchPanel
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 500;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.Periode = null;
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(904, 456);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // AuftragslistenFormular
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(904, 509);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "AuftragslistenFormular";
            this.Text = "AuftragslistenFormular";
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Builds only the controls; it sets no user, connection or WaWiVerbuchung, which
        /// UpdateButtons and the action methods rely on.
        /// </summary>
        public AuftragslistenFormular() : base(LizenzTyp.Einzelplatz, "11")
        {
            InitializeComponent();
        }
        /// <summary>
        /// User and connection are stored before InitializeComponent, and the WaWiVerbuchung is
        /// created before the first UpdateButtons call, because UpdateButtons queries it.
        /// </summary>
        public AuftragslistenFormular(Benutzerverwaltung.User user, bool suche) : base(LizenzTyp.Einzelplatz, "11")
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.suche = suche;
            
            InitializeComponent();
         
            // internationalisierung
            this.Text = Sprachtools.Translate("Auftragsliste");

            // Binds the closing logic to the period currently configured in WaWiEinrichtung.
            verbuchen = new WaWiVerbuchung(user, WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode);
            // With no period the user is only notified; construction goes on with a null period,
            // and Drucken later returns without printing.
            if (verbuchen.Periode == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch keine Auswertungsperiode angelegt. Dies können Sie in der WaWiEinrichtung nachholen."));

            }
            // The search panel gets the same period object, so the list and the closing logic
            // start on the same period.
            ucSuchPanel.Periode = verbuchen.Periode;
            
            // Removing the buttons from the toolbar is not enough on its own; the Visible
            // assignments below hide them from the menu bar too.
            toolBar.Buttons.Remove(buNeu);
            toolBar.Buttons.Remove(buBearbeiten);
            toolBar.Buttons.Remove(buSpeichern);
            toolBar.Buttons.Remove(buVerwerfen);
            toolBar.Buttons.Remove(buLöschen);
            toolBar.Buttons.Remove(buKopieren);

            // Buttons müssen Visible property aber auch bei Menü-Leiste auf false setzen, damit sie links nicht angezeigt werden
            buNeu.Visible = false;
            buBearbeiten.Visible = false;
            buSpeichern.Visible = false;
            buVerwerfen.Visible = false;
            buLöschen.Visible = false;
            buKopieren.Visible = false;
            // Printing stays available; its enabled state is set in UpdateButtons.
            buDrucken.Visible = true;

            // Button zu Toolbar hinzufügen
            this.buAktualisieren = new ToolBarButton("Aktualisieren");
            // Copies the icon from imageList1 into the toolbar's image list and uses the index
            // that AddImageToImageList returns.
            this.buAktualisieren.ImageIndex = AddImageToImageList(imageList1.Images[0]);

            this.buAlleVerbuchen = new ToolBarButton("Alle");
            this.buAlleVerbuchen.ToolTipText = AlleVerbuchenTooltip;
            this.buAlleVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.alleVerbuchenImageIndex]);

            // No tooltip is set here; the UpdateButtons call further down supplies it according to
            // the selection.
            this.buVerbuchen = new ToolBarButton("Abschließen");
            this.buVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.verbuchenImageIndex]);
            

            // Inserting at positions 0, 1 and 2 puts refresh, close and close-all in that order
            // ahead of the base form's remaining buttons.
            toolBar.Buttons.Insert(0, buAktualisieren);
            toolBar.Buttons.Insert(1, buVerbuchen);
            toolBar.Buttons.Insert(2, buAlleVerbuchen);

            // Kontextmenu
            miAktualisieren = new MenuItem(Sprachtools.Translate("Aktualisieren"), new EventHandler(this.miAktualisieren_Click));
            // Created once and reused; OnContextMenuAnpassen overwrites the texts and enabled
            // states each time the menu is built.
            miVerbuchen = new MenuItem("Abschließen", new EventHandler(this.miVerbuchen_Click));
            miAlleVerbuchen = new MenuItem("Alle", new EventHandler(this.miAlleVerbuchen_Click));
            miAlleAufklappen = new MenuItem(Sprachtools.Translate("Alle aufklappen"), new EventHandler(this.miAlleAufklappen_Click));
            miAlleZuklappen = new MenuItem(Sprachtools.Translate("Alle zuklappen"), new EventHandler(this.miAlleZuklappen_Click));
            miItemBearbeiten = new MenuItem(Sprachtools.Translate("Auftrag Bearbeiten"), new EventHandler(this.miItemBearbeiten_Click));


            // init custom user control
            ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(AufträgeListView_SelectedIndexChanged);
            // Hands the search panel to the base form together with the search flag.
            this.InitZephirBaseClass(ucSuchPanel, null, suche);
            // A new period choice swaps the WaWiVerbuchung, see
            // ucAuswertungsPeriodePicker_AuswahlGeändert.
            ucSuchPanel.ucAuswertungsPeriodePicker.AuswahlGeändert += new EventHandler(ucAuswertungsPeriodePicker_AuswahlGeändert);
            // Double-clicking a row opens the selected order for editing.
            ucSuchPanel.ActiveListView.DoubleClick += new EventHandler(ucSuchPanel_DoubleClick);

            // Sets the initial button state while nothing is selected yet.
            UpdateButtons();


            // Loads the stored custom sort columns through this connection before the search panel
            // is activated.
            this.ucSuchPanel.ActiveListView.Load_CustomSortColumn(dbConn, true);
            this.ucSuchPanel.SuchPanelAktivieren();
        }


        /// <summary>
        /// The base form reaches the selected order through this property; it is null while no row
        /// is selected.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktAuftrag; }
        }
        
        /// <summary>
        /// Runs after each selection change, close or reopen action and refresh, and asks verbuchen
        /// again each time whether all orders of the period are closed.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool isItemAuswahl = aktAuftrag != null;
            // Both close buttons need a current document in the panel (AktBeleg) as well as edit
            // permission; see the Enabled lines below.
            bool isPeriodenAuswahl = (ucSuchPanel.AktBeleg != null);
            alleVerbucht = verbuchen.AlleVerbucht(VerbuchungsTyp.VKAuftrag);

            // Aufträge verbuchen
            if (isItemAuswahl && aktAuftrag.Abgeschlossen)
            {
                buVerbuchen.Text = VerbuchenText;
                buVerbuchen.ToolTipText = ResetVerbuchenTooltip;
                buVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.aufhebenImageIndex]);
            }
            else
            {
                buVerbuchen.Text = VerbuchenText;
                buVerbuchen.ToolTipText = VerbuchenTooltip;
                buVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.verbuchenImageIndex]);
                
            }

            // Alle_Aufträge verbuchen
            if (alleVerbucht)
            {
                buAlleVerbuchen.Text = AlleVerbuchenText;
                buAlleVerbuchen.ToolTipText = ResetAlleVerbuchenTooltip;
                buAlleVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.aufhebenImageIndex]);
            }
            else
            {
                buAlleVerbuchen.Text = AlleVerbuchenText;
                buAlleVerbuchen.ToolTipText = AlleVerbuchenTooltip;
                buAlleVerbuchen.ImageIndex = AddImageToImageList(imageList1.Images[this.alleVerbuchenImageIndex]);
            }
            buAlleVerbuchen.Enabled = isPeriodenAuswahl && PermSet.Edit;
            buVerbuchen.Enabled = isItemAuswahl && PermSet.Edit;
            
            // Printing is possible only while the list shows at least one row.
            buDrucken.Enabled = ucSuchPanel.ActiveListView.Items.Count > 0;

        }

        /// <summary>
        /// Sends the three custom buttons to their actions; every other button goes to the base
        /// form.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buVerbuchen)
            {
                Verbuchen();
            }
            else if (e.Button == buAlleVerbuchen)
            {
                AlleVerbuchen();
            }
            else if (e.Button == buAktualisieren)
            {
                Aktualisieren();
            }
            else
            {
                base.OnToolbarButtonClick(e);
            }
        }

        /// <summary>
        /// F2 and Ctrl+F2 work even while the matching button is disabled, so Verbuchen and
        /// AlleVerbuchen check selection and permission themselves; returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F2)
            {
                Verbuchen();
                return true;
            }
            else if (keyData == (Keys.F2 | Keys.Control))
            {
                AlleVerbuchen();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Rebuilds the item menu each time, and only when the list has rows; with an empty list
        /// the menu is left unchanged. The enabled states are copied from the toolbar buttons, so
        /// they match the last UpdateButtons call.
        /// </summary>
        protected override void OnContextMenuAnpassen(WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv)
        {
            if (lv.Items.Count > 0)
            {
                // ContextMenü
                itemMenu.MenuItems.Clear();
                itemMenu.MenuItems.Add(miDrucken);

                // Aktualisieren
                miAktualisieren.Visible = true;
                miAktualisieren.Enabled = buAktualisieren.Enabled;
                // alle Verbuchen
                miAlleVerbuchen.Visible = true;
                miAlleVerbuchen.Enabled = buAlleVerbuchen.Enabled;
                miAlleVerbuchen.Text = AlleVerbuchenText;
                // Verbuchen oder Resetten
                if (lv.SelectedItems.Count == 1)
                {
                    miVerbuchen.Visible= true;
                    miVerbuchen.Enabled = buVerbuchen.Enabled;
                    miVerbuchen.Text = aktAuftrag.Abgeschlossen ? ResetVerbuchenText : VerbuchenText;
                }


                // Items in das ContextMenu einfügen
                itemMenu.MenuItems.Add(miAktualisieren);
                // Editing and single-order closing appear only when exactly one row is selected;
                // with several rows only the list-wide entries are added.
                if (lv.SelectedItems.Count == 1)
                {
                    itemMenu.MenuItems.Add(miItemBearbeiten);
                    itemMenu.MenuItems.Add(miVerbuchen);
                }
                itemMenu.MenuItems.Add(miAlleVerbuchen);
                itemMenu.MenuItems.Add(miAlleAufklappen);
                itemMenu.MenuItems.Add(miAlleZuklappen);

            }
        }

        /// <summary>
        /// Runs the panel's search again, then updates the buttons for the new list and selection.
        /// </summary>
        private void Aktualisieren()
        {
            ucSuchPanel.SucheBeginnen();
            UpdateButtons();
        }

        /// <summary>
        /// Opens aktAuftrag in a modal sales-document edit dialog and afterwards reloads the
        /// selected row in the panel so changes made in the dialog show up.
        /// </summary>
        private void ItemBearbeiten(int AuftragID)
        {
            VerkaufsBelegEditFormular frm = new
                                                VerkaufsBelegEditFormular((BelegBase)aktAuftrag);
            frm.ShowDialog();

            ucSuchPanel.UpdateSelectedItem();
        }

        /// <summary>
        /// Toggles the selected order: a closed order is reopened and an open one is closed, each
        /// only after a Yes confirmation. Only ApplicationException is reported as a notification;
        /// the buttons are updated at the end even when the user answers No.
        /// </summary>
        private void Verbuchen()
        {
            if (aktAuftrag == null || !PermSet.Edit)
                return;

            try
            {
                if (aktAuftrag.Abgeschlossen)
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie das Abschließen wirklich aufheben?"),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        verbuchen.ResetVerbucht(aktAuftrag);
                        ucSuchPanel.UpdateSelectedItem();
                    }
                }
                else
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Beleg wirklich abschließen?"),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        verbuchen.Verbuchen(aktAuftrag);
                        ucSuchPanel.UpdateSelectedItem();
                    }
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Abschließen"));
            }

            UpdateButtons();
        }

        /// <summary>
        /// Closes or reopens every order of verbuchen's period, choosing the direction from the
        /// cached alleVerbucht. Any exception is reported as a notification, and afterwards only
        /// the selected row is reloaded before the buttons are updated.
        /// </summary>
        private void AlleVerbuchen()
        {
            if (!PermSet.Edit)
                return;
            try
            {
                if (alleVerbucht)
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie die Fakturbuchung aller Aufträge wirklich aufheben?"),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        verbuchen.ResetAlleVerbucht(VerbuchungsTyp.VKAuftrag);
                        ucSuchPanel.UpdateSelectedItem();
                    }
                }
                else
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie wirklich alle Aufträge buchen?"),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        verbuchen.AlleVerbuchen(VerbuchungsTyp.VKAuftrag);
                        ucSuchPanel.UpdateSelectedItem();
                    }
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Abschließen"));
            }

            UpdateButtons();
        }

        /// <summary>
        /// Prints the orders of the panel's period using the same filters the panel offers; without
        /// a period nothing happens.
        /// </summary>
        protected override void Drucken()
        {
            if (ucSuchPanel.Periode == null)
                return;
            
            // The range runs from the first day of the start month to the last day of the end
            // month; for example, end month 2 in a leap year gives DaysInMonth 29, so bis is the
            // 29th.
            ZephirDate von = new ZephirDate(new DateTime(ucSuchPanel.Periode.JahrAnfang,
                ucSuchPanel.Periode.MonatAnfang, 1));
            ZephirDate bis = new ZephirDate(new DateTime(ucSuchPanel.Periode.JahrEnde,
                ucSuchPanel.Periode.MonatEnde, DateTime.DaysInMonth(ucSuchPanel.Periode.JahrEnde, ucSuchPanel.Periode.MonatEnde)));

            // Base query for sales orders in the range; the filters below are appended to it as
            // extra conditions.
            string selectStatement = WaWiVerbuchung.VerbuchungsBelegeSuchen(VerbuchungsTyp.VKAuftrag,
                                                                            von, bis, false);

            // The conditions are appended with AND on alias e, so they depend on the base
            // statement using that alias and already having a WHERE clause.
            if (ucSuchPanel.AbgeschlosseneAusblenden)
            {
                selectStatement += " AND e.bGebucht=0";
            }
            // Bezahlt 0 applies no payment filter, 1 keeps only rows with bRechnungErhalten=1, and
            // any other value keeps only rows with bRechnungErhalten=0.
            if (ucSuchPanel.Bezahlt != 0)
            {
                if (ucSuchPanel.Bezahlt == 1)
                {
                    selectStatement += " AND e.bRechnungErhalten=1";
                }
                else
                {
                    selectStatement += " AND e.bRechnungErhalten=0";
                }
                
            }
            if (ucSuchPanel.GelieferteAusblenden)
            {
                selectStatement += " AND e.bWareErhalten=0";
            }
            // The customer filter applies only when the trimmed input parses as a long;
            // non-numeric input adds no condition.
            if (ucSuchPanel.KundenNummer != null 
                && ucSuchPanel.KundenNummer != "")
            {
                long kundenNummer;
                if (long.TryParse(ucSuchPanel.KundenNummer.Trim(), out kundenNummer))
                {
                    selectStatement += " AND e.Kundennummer=" + kundenNummer;
                }
            }

            // Counts distinct documents by wrapping the whole statement as a subquery; with zero
            // results a message is shown and nothing is printed.
            int Count = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT c.belegID) FROM (" + selectStatement + ") AS c"));
            if(Count == 0)
            {
                MessageBox.Show(Sprachtools.Translate("Es existieren keine {0} in dem gewählten Zeitraum.", VerbuchungsTyp.VKAuftrag.Bezeichnung), Sprachtools.Translate("Achtung")); 
                return;
            }
            else
            {
                // Datensetobjekt anlegen
                DataSet ds = new DataSet(VerbuchungsTyp.VKAuftrag.Bezeichnung);
                // Header table with one row per order; its ID column is the parent key of the
                // relation built below.
                DataTable Kopf = new DataTable(VerbuchungsTyp.VKAuftrag.Bezeichnung);

                Kopf.Columns.Add("ID", typeof(System.Int32));
                Kopf.Columns.Add("AUNr", typeof(System.String));
                Kopf.Columns.Add("Brutto", typeof(System.Decimal));
                Kopf.Columns.Add("Netto", typeof(System.Decimal));
                Kopf.Columns.Add("Kunde", typeof(System.String));
                Kopf.Columns.Add("SL1", typeof(System.Decimal));
                Kopf.Columns.Add("SB1", typeof(System.Decimal));
                Kopf.Columns.Add("SL2", typeof(System.Decimal));
                Kopf.Columns.Add("SB2", typeof(System.Decimal));
                Kopf.Columns.Add("SL3", typeof(System.Decimal));
                Kopf.Columns.Add("SB3", typeof(System.Decimal));
                Kopf.Columns.Add("Faellig", typeof(System.DateTime));
                Kopf.Columns.Add("Erstellt", typeof(System.DateTime));
                Kopf.Columns.Add("geliefert", typeof(System.String));

                // Positionsdatentabelle anlegen
                DataTable Detail = new DataTable("Positionen");
                // Positions table; Pos_AuftragID holds the order ID and links each position to its
                // header row.
                Detail.Columns.Add("Pos_ID", typeof(System.Int32));
                Detail.Columns.Add("Pos_AuftragID", typeof(System.Int32));
                Detail.Columns.Add("Pos_Bezeichnung", typeof(System.String));
                Detail.Columns.Add("Pos_ArtikelNr", typeof(System.String));
                Detail.Columns.Add("Pos_Netto", typeof(System.Decimal));
                Detail.Columns.Add("Pos_Brutto", typeof(System.Decimal));
                Detail.Columns.Add("Pos_Rechn.Rest", typeof(System.Decimal));
                Detail.Columns.Add("Pos_Warenrest", typeof(System.Decimal));

                using (IDataReaderEx reader = dbConn.getResultReaderEx(selectStatement))
                {
                    while (reader.Read())
                    {
                        // Each result row loads the full document by its belegID, so totals, tax
                        // and positions come from the document object rather than from the query
                        // columns.
                        IBeleg Beleg = BelegController.BelegLaden(reader.GetInt32("belegID"));
                        DataRow KopfRow = Kopf.NewRow();
                        KopfRow["ID"] = Beleg.ID;
                        KopfRow["AUNr"] = Beleg.BelegNummer;
                        KopfRow["Brutto"] = Beleg.BruttoGesamtWert;
                        KopfRow["Netto"] = Beleg.NettoGesamtWert;
                        // Orders without a business partner get an empty customer name.
                        KopfRow["Kunde"] = Beleg.Geschäftspartner == null ? "" : Beleg.Geschäftspartner.Firmenname;

                        // Up to three tax keys are printed, each with its tax rate and tax amount;
                        // a slot whose key is null leaves both of its columns empty.
                        if (Beleg.Steuerschlüssel[0] != null)
                        {
                            KopfRow["SL1"] = Beleg.Steuerschlüssel[0].Steuersatz.ToString("n2");
                            KopfRow["SB1"] = Beleg.SteuerschlüsselSteuerBetrag[0].ToString("n2");
                        }
                        if (Beleg.Steuerschlüssel[1] != null)
                        {
                            KopfRow["SL2"] = Beleg.Steuerschlüssel[1].Steuersatz.ToString("n2");
                            KopfRow["SB2"] = Beleg.SteuerschlüsselSteuerBetrag[1].ToString("n2");
                        }
                        if (Beleg.Steuerschlüssel[2] != null)
                        {
                            KopfRow["SL3"] = Beleg.Steuerschlüssel[2].Steuersatz.ToString("n2");
                            KopfRow["SB3"] = Beleg.SteuerschlüsselSteuerBetrag[2].ToString("n2");
                        }
                        // The due date column falls back to the document date when the document
                        // has no due date.
                        KopfRow["Faellig"] = Beleg.FälligkeitsDatum != null
                                                 ? Beleg.FälligkeitsDatum.Date.ToShortDateString()
                                                 : Beleg.BelegDatum.Date.ToShortDateString();
                        KopfRow["Erstellt"] = Beleg.BelegDatum.Date.ToShortDateString();
                        // The delivered flag is printed as the text "Ja" or "Nein".
                        KopfRow["geliefert"] = Beleg.WareErhalten ? "Ja" : "Nein";
                        Kopf.Rows.Add(KopfRow);
                        // Alle Artikelpositionen dieser Zuordnung zum Artikel füllen.
                        foreach (IPosition iPos in Beleg.Positionen)
                        {
                            DataRow PosRow = Detail.NewRow();

                            PosRow["Pos_ID"] = iPos.ID;
                            PosRow["Pos_AuftragID"] = iPos.Beleg.ID;

                            // Article positions carry prices and remaining quantities; with Menge
                            // 10 and AbgerufeneMenge 4, Pos_Rechn.Rest is 6, and with InRechnung
                            // 3, Pos_Warenrest is 7.
                            if (iPos is IArtikelPosition)
                            {
                                IArtikelPosition Pos = (IArtikelPosition)iPos;
                                PosRow["Pos_Bezeichnung"] = Pos.Bezeichnung1;
                                PosRow["Pos_Netto"] = Pos.GesamtPreisNetto;
                                PosRow["Pos_Brutto"] = Pos.GesamtPreisBrutto;
                                PosRow["Pos_ArtikelNr"] = Pos.ArtikelNummer;
                                PosRow["Pos_Rechn.Rest"] = Pos.Menge - Pos.AbgerufeneMenge;
                                PosRow["Pos_Warenrest"] = Pos.Menge - Pos.InRechnung;
                            }
                            else if (iPos is ITextPosition)
                            {
                                ITextPosition Pos = (ITextPosition)iPos;
                                PosRow["Pos_Bezeichnung"] = Pos.Text;
                            }
                            
                            Detail.Rows.Add(PosRow);
                        }
                    }
                }

                ds.Tables.Add(Kopf);
                ds.Tables.Add(Detail);
                // By default adding this relation creates a unique constraint on the header ID and
                // a foreign key on Pos_AuftragID, so the same order appearing twice in Kopf would
                // make Add throw.
                ds.Relations.Add(new DataRelation("PositionZuAuftrag", Kopf.Columns["ID"],
                    Detail.Columns["Pos_AuftragID"]));

                // Report parameters: the client's name, the document type's name, and the two
                // panel options passed as 1 or 0.
                ArrayList parameter = new ArrayList();
                parameter.Add(new FormParam("Mandant", user.Mandant.Bezeichnung));
                parameter.Add(new FormParam("Typ", VerbuchungsTyp.VKAuftrag.Bezeichnung));
                parameter.Add(new FormParam("OhneSumme", ucSuchPanel.OhneSummen ? 1 : 0));
                parameter.Add(new FormParam("OhnePositionen", ucSuchPanel.OhnePositionen ? 1 : 0));

                try
                {
                    // The preview form is disposed after its modal dialog closes; any exception
                    // from building or showing it is shown as a notification.
                    using (PreviewForm PrevForm = new PreviewForm(user, 7, 1, 7, 0, parameter, ds, null, true, null))
                        PrevForm.ShowDialog(); 
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }

                 
            }

        }       
        /// <summary>
        /// Goes through Datensatz, which is aktAuftrag, so a row must be selected.
        /// </summary>
        private void miItemBearbeiten_Click(object sender, System.EventArgs e)
        {
                ItemBearbeiten(Datensatz.ID);
        }

        /// <summary>
        /// Same as the menu entry: edits the order that the selection handler stored in aktAuftrag.
        /// </summary>
        private void ucSuchPanel_DoubleClick(object sender, EventArgs e)
        {
            ItemBearbeiten(Datensatz.ID);
        }

        /// <summary>
        /// Keeps aktAuftrag in step with the panel's current document and updates the buttons for
        /// it.
        /// </summary>
        private void AufträgeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            aktAuftrag = ucSuchPanel.AktBeleg;

            UpdateButtons();
        }

        private void miVerbuchen_Click(object sender, EventArgs e)
        {
            Verbuchen();
        }

        private void miAlleVerbuchen_Click(object sender, EventArgs e)
        {
            AlleVerbuchen();
        }

        private void miAlleAufklappen_Click(object sender, EventArgs e)
        {
            ucSuchPanel.AlleAufklappen();
        }

        private void miAlleZuklappen_Click(object sender, EventArgs e)
        {
            ucSuchPanel.AlleZuklappen();
        }

        private void miAktualisieren_Click(object sender, EventArgs e)
        {
            Aktualisieren();
        }

        /// <summary>
        /// Later closing, reopening and all-closed checks use the newly picked period; the buttons
        /// pick up the change at the next UpdateButtons call.
        /// </summary>
        private void ucAuswertungsPeriodePicker_AuswahlGeändert(object sender, EventArgs e)
        {
            verbuchen = new WaWiVerbuchung(user, ucSuchPanel.ucAuswertungsPeriodePicker.Auswertungsperiode);
        }

    }
}
