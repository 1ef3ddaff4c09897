/*
 * Lists the reserved stock-planning quantities that completed manufacturing orders still hold, and
 * lets the user delete those reservations. The constructor builds the controls, configures the
 * toolbar and column types, then loads the list once. The refresh button reruns the query with the
 * article and date filters. The repair button deletes the reserved rows behind the selected list
 * lines inside one database transaction, then reloads the list. Each list item's Tag carries the
 * variant and order IDs that the repair step reads back to find the rows to delete.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Korrektur {
    public class PPSKorrektur : ZephirBaseWindow {
        private System.ComponentModel.IContainer components;

        private ZephirToolBar toolBar;
        private System.Windows.Forms.ToolBarButton buStarten;
        private System.Windows.Forms.ToolBarButton buAbbrechen;
        private System.Windows.Forms.ToolBarButton buInfo;
        private System.Windows.Forms.ToolBarButton buReparieren;
        private System.Windows.Forms.ToolBarButton buAnzeigen;
        private System.Windows.Forms.ToolBarButton buDmZuEuro;
        private System.Windows.Forms.ToolBarButton buDrucken;
        private System.Windows.Forms.ToolBarButton buHilfe;
        private System.Windows.Forms.ToolBarButton buBeenden;
        private System.Windows.Forms.ImageList imageList;
        private FocusableGroupBox topGroupBox;
        private ZephirTabControl tbcKorrektur;
        private System.Windows.Forms.TabPage tpMaterialreservierungen;
        private ZephirListView lvMaterialReservierungen;
        private System.Windows.Forms.ColumnHeader chArtikelNummer;
        private System.Windows.Forms.ColumnHeader chArtikelBezeichnung;
        private System.Windows.Forms.ColumnHeader chFANummer;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chFertiggestellt;
        private ZephirLabel zephirLabel1;
        private ZephirDatePicker dateBegin;
        private ZephirLabel lListenEinträge;
        private ZephirLabel zephirLabel3;
        private ZephirDatePicker dateEnd;
        private ZephirLabel zephirLabel2;
        private System.Windows.Forms.ColumnHeader chFAStatus;
        private ZephirLabel zephirLabel4;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucMaterial;

        /// <summary>
        /// The order matters: InitializeComponent creates the controls that Init and the initial
        /// fill use, so neither call can come before it.
        /// </summary>
        public PPSKorrektur() : base((CallaTia.LizenzTyp)50856136, "50") {
            InitializeComponent();
            Init();
            // Einträge der l.t. Datepicker holen damit Einträge angezeigt werden
            FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue, dateEnd.ZephirValue);
        }

        /// <summary>
        /// Relabels the start button as a refresh action and hides the toolbar buttons this window
        /// does not use.
        /// </summary>
        private void Init() {
            buStarten.Text = Sprachtools.Translate("Aktualisieren");

            buAbbrechen.Visible = false;
            buAnzeigen.Visible = false;
            buDmZuEuro.Visible = false;
            buDrucken.Visible = false;
            buInfo.Visible = false;

            // The type array is sized to the column count and filled through each header's Index,
            // so every column keeps its matching type even if the designer order of the columns
            // changes.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvMaterialReservierungen.Columns.Count];
            columnTypes[chArtikelNummer.Index] = ZephirColumnTypes.Text;
            columnTypes[chArtikelBezeichnung.Index] = ZephirColumnTypes.Text;
            columnTypes[chFANummer.Index] = ZephirColumnTypes.Text;
            columnTypes[chFAStatus.Index] = ZephirColumnTypes.Text;
            columnTypes[chMenge.Index] = ZephirColumnTypes.DecimalNumbers;
            columnTypes[chFertiggestellt.Index] = ZephirColumnTypes.DateTime;
            lvMaterialReservierungen.SetColumnTypes(columnTypes);
        }

        /// <summary>
        /// Repair is enabled only while at least one row is selected. This runs after every fill
        /// and every selection change.
        /// </summary>
        private void UpdateControls() {
            buReparieren.Enabled = lvMaterialReservierungen.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Refresh and repair act only while the reservations tab is selected. Buttons with no
        /// branch here, such as help, do nothing in this handler.
        /// </summary>
        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
            if (e.Button == buBeenden) {
                Close();
            }
            else if (e.Button == buStarten) {
                if (tbcKorrektur.SelectedTab == tpMaterialreservierungen) {
                    FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue, dateEnd.ZephirValue);
                }
            }
            else if (e.Button == buReparieren) {
                if (tbcKorrektur.SelectedTab == tpMaterialreservierungen) {
                    RepairSelectedMaterialReservierungen();
                }
            }
        }

        /// <summary>
        /// Clears the list and suspends redrawing until EndUpdate. Reserved rows belonging to
        /// completed orders are summed per order and variant. Each filter is appended only when its
        /// value is non-null, and both date bounds are inclusive. For example, two reserved rows of
        /// 3 and 2 for the same order and variant appear as one line with Menge 5.
        /// </summary>
        private void FillMaterialReservierungenListView(WaWi.Artikel.Artikelstamm.Artikel artikel, ZephirDate dateVon, ZephirDate dateBis) {
            lvMaterialReservierungen.Items.Clear();
            lvMaterialReservierungen.BeginUpdate();

            string query =
                "SELECT v.VariantenID, v.aBez AS Artikelbezeichnung, v.aArtikelNummer AS ArtikelNummer, \r\n" +
                "                           fa.aAuftragNummer AS FANummer, fa.dateFertiggestellt AS Fertiggestellt,\r\n" +
                "                           fa.AuftragID, fa.eArt, fa.eStatus,\r\n" +
                "                           sum(lp.fpMenge) AS Menge\r\n" +
                "                           FROM lagerplanung lp \r\n" +
                "                           INNER JOIN Varianten v ON v.VariantenID=lp.VariantenID \r\n" +
                "                           INNER JOIN Fertigungsauftrag fa ON fa.AuftragID=lp.FertigungsauftragID\r\n" +
                "                           WHERE lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + " AND fa.eStatus =" + (int)FertigungsauftragStatus.Abgeschlossen + " ";



            // A null article leaves the variant unrestricted, so every article is listed.
            if (artikel != null) {
                query += " AND v.VariantenID=" + artikel.VariantenID + " ";
            }

            if (dateVon != null) {
                query += " AND fa.dateFertiggestellt >= '" + DB_Connection.DateTimeToDBString(dateVon.Date) + "' ";
            }

            if (dateBis != null) {
                query += " AND fa.dateFertiggestellt <= '" + DB_Connection.DateTimeToDBString(dateBis.Date) + "' ";
            }

            // The grouping yields one result row per order/variant pair, which is exactly the key
            // stored in each item's Tag.
            query += " GROUP BY fa.AuftragID, v.VariantenID";

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query)) {
                while (dr.Read()) {
                    // The item starts with one empty string per column, so every SubItems index
                    // taken from a header's Index already exists.
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvMaterialReservierungen.Columns.Count]);
                    lvi.Tag = new ListViewItemData(dr.GetInt32("VariantenID"), dr.GetInt32("AuftragID"));
                    lvi.SubItems[chArtikelNummer.Index].Text = dr.GetString("ArtikelNummer");
                    lvi.SubItems[chArtikelBezeichnung.Index].Text = dr.GetString("Artikelbezeichnung");
                    // The displayed order number is the order kind's short code followed by the
                    // stored order number.
                    string FAKürzel = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel;
                    lvi.SubItems[chFANummer.Index].Text = FAKürzel + dr.GetString("FANummer");
                    lvi.SubItems[chFAStatus.Index].Text = FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung;
                    // Formats with "n" plus the configured number of decimal places. With 2
                    // places, 1234.5 is shown with group separators and two decimals in the
                    // current culture.
                    lvi.SubItems[chMenge.Index].Text = dr.GetDecimal("Menge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    // Fertiggestellt
                    if (!dr.IsDBNull("Fertiggestellt"))
                        lvi.SubItems[chFertiggestellt.Index].Text = dr.GetDateTime("Fertiggestellt").ToShortDateString();
                    else lvi.SubItems[chFertiggestellt.Index].Text = "";

                    lvMaterialReservierungen.Items.Add(lvi);
                }
            }

            lvMaterialReservierungen.EndUpdate();
            // The count label and button state are updated after the list is rebuilt, because
            // clearing the items also cleared the selection.
            lListenEinträge.Text = lvMaterialReservierungen.Items.Count.ToString();
            UpdateControls();
        }

        /// <summary>
        /// Every deletion for the selection runs in one transaction. On any exception the
        /// transaction is rolled back, the error is passed to ZephirEvents.Notification, and the
        /// list is left as it was.
        /// </summary>
        private void RepairSelectedMaterialReservierungen() {
            try {
                User.Current.Datenbankverbindung.BeginTransaction();

                foreach (System.Windows.Forms.ListViewItem lvi in lvMaterialReservierungen.SelectedItems) {
                    // Items whose Tag is not a ListViewItemData are skipped.
                    ListViewItemData lvid = lvi.Tag as ListViewItemData;

                    if (lvid != null) {
                        foreach (Lagerplanung lp in GetLagerPlanung(lvid.FAAuftragID, lvid.VariantenID)) {
                            // Deletes only the Lagerplanung rows of type Reserviert of this order
                            // and variant, the rows the list summed; each row is removed with its
                            // own type.
                            if (lp.LagerplanungsTyp == LagerplanungsTyp.Reserviert)
                                lp.Delete(lp.LagerplanungsTyp);
                        }
                    }
                }

                // The commit comes only after every selected line has been processed, so a failure
                // on a later line also undoes earlier deletions.
                User.Current.Datenbankverbindung.Commit();

                // Reloading after the commit drops the repaired lines, because they no longer have
                // reserved rows to sum.
                FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue, dateEnd.ZephirValue);
            }
            catch (Exception ex) {
                User.Current.Datenbankverbindung.Rollback();
                ZephirEvents.Notification(ex);
            }
        }

        private void lvMaterialReservierungen_OnSelChanged(object sender, EventArgs e) {
            UpdateControls();
        }

        /// <summary>
        /// Gibt die Lagerplanungen eines Fertigungsauftrags und einer Variante zurück
        /// </summary>
        public static Lagerplanung[] GetLagerPlanung(int auftragID, int variantenID) {
            // Collects the IDs of all Lagerplanung rows for the order and variant, of every
            // planning type, and constructs one Lagerplanung per ID. Any exception makes the
            // method return null instead of throwing.
            try {
                List<Lagerplanung> list = new List<Lagerplanung>();

                string query =
                  "SELECT LagerplanungID FROM Lagerplanung " +
                  "WHERE FertigungsAuftragID=" + auftragID + " AND VariantenID=" + variantenID;

                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query)) {
                    while (dr.Read()) {
                        list.Add(new Lagerplanung(dr.GetNullsafeInt("LagerplanungID")));
                    }
                }

                return list.ToArray();
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list, before the base window is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, binds the image list to the toolbar, and wires the
        /// toolbar click and list selection events to their handlers. Layout is suspended during
        /// setup and resumed at the end.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPSKorrektur));
            this.toolBar = new ZephirToolBar();
            this.buStarten = new System.Windows.Forms.ToolBarButton();
            this.buAbbrechen = new System.Windows.Forms.ToolBarButton();
            this.buInfo = new System.Windows.Forms.ToolBarButton();
            this.buReparieren = new System.Windows.Forms.ToolBarButton();
            this.buAnzeigen = new System.Windows.Forms.ToolBarButton();
            this.buDmZuEuro = new System.Windows.Forms.ToolBarButton();
            this.buDrucken = new System.Windows.Forms.ToolBarButton();
            this.buHilfe = new System.Windows.Forms.ToolBarButton();
            this.buBeenden = new System.Windows.Forms.ToolBarButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.topGroupBox = new FocusableGroupBox();
            this.ucMaterial = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.zephirLabel4 = new ZephirLabel();
            this.lListenEinträge = new ZephirLabel();
            this.zephirLabel3 = new ZephirLabel();
            this.dateEnd = new ZephirDatePicker();
            this.zephirLabel2 = new ZephirLabel();
            this.dateBegin = new ZephirDatePicker();
            this.zephirLabel1 = new ZephirLabel();
            this.tbcKorrektur = new ZephirTabControl();
            this.tpMaterialreservierungen = new System.Windows.Forms.TabPage();
            this.lvMaterialReservierungen = new ZephirListView();
            this.chArtikelNummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chFANummer = new System.Windows.Forms.ColumnHeader();
            this.chFAStatus = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chFertiggestellt = new System.Windows.Forms.ColumnHeader();
            this.topGroupBox.SuspendLayout();
            this.tbcKorrektur.SuspendLayout();
            this.tpMaterialreservierungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                this.buStarten,
                this.buAbbrechen,
                this.buInfo,
                this.buReparieren,
                this.buAnzeigen,
                this.buDmZuEuro,
                this.buDrucken,
                this.buHilfe,
                this.buBeenden});
            this.toolBar.DropDownArrows = true;
            this.toolBar.ImageList = this.imageList;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(682, 44);
            this.toolBar.TabIndex = 7;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buStarten
            // 
            this.buStarten.ImageIndex = 4;
            this.buStarten.Name = "buStarten";
            this.buStarten.Text = "Starten";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Enabled = false;
            this.buAbbrechen.ImageIndex = 8;
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buInfo
            // 
            this.buInfo.Enabled = false;
            this.buInfo.ImageIndex = 1;
            this.buInfo.Name = "buInfo";
            this.buInfo.Text = "Info";
            // 
            // buReparieren
            // 
            this.buReparieren.ImageIndex = 9;
            this.buReparieren.Name = "buReparieren";
            this.buReparieren.Text = "Reparieren";
            // 
            // buAnzeigen
            // 
            this.buAnzeigen.Enabled = false;
            this.buAnzeigen.ImageIndex = 5;
            this.buAnzeigen.Name = "buAnzeigen";
            this.buAnzeigen.Text = "Bearbeiten";
            // 
            // buDmZuEuro
            // 
            this.buDmZuEuro.ImageIndex = 7;
            this.buDmZuEuro.Name = "buDmZuEuro";
            this.buDmZuEuro.Text = "Umrechnen";
            // 
            // buDrucken
            // 
            this.buDrucken.ImageIndex = 6;
            this.buDrucken.Name = "buDrucken";
            this.buDrucken.Text = "Drucken";
            // 
            // buHilfe
            // 
            this.buHilfe.ImageIndex = 1;
            this.buHilfe.Name = "buHilfe";
            this.buHilfe.Text = "Hilfe";
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 0;
            this.buBeenden.Name = "buBeenden";
            this.buBeenden.Text = "Beenden";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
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
            // 
            // topGroupBox
            // 
            this.topGroupBox.Controls.Add(this.ucMaterial);
            this.topGroupBox.Controls.Add(this.zephirLabel4);
            this.topGroupBox.Controls.Add(this.lListenEinträge);
            this.topGroupBox.Controls.Add(this.zephirLabel3);
            this.topGroupBox.Controls.Add(this.dateEnd);
            this.topGroupBox.Controls.Add(this.zephirLabel2);
            this.topGroupBox.Controls.Add(this.dateBegin);
            this.topGroupBox.Controls.Add(this.zephirLabel1);
            this.topGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.topGroupBox.Location = new System.Drawing.Point(0, 44);
            this.topGroupBox.Name = "topGroupBox";
            this.topGroupBox.Size = new System.Drawing.Size(682, 66);
            this.topGroupBox.TabIndex = 8;
            this.topGroupBox.TabStop = false;
            // 
            // ucMaterial
            // 
            this.ucMaterial.Artikel = null;
            this.ucMaterial.ArtikelNummer = "";
            this.ucMaterial.ArtikelValidieren = true;
            this.ucMaterial.Location = new System.Drawing.Point(61, 14);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(280, 21);
            this.ucMaterial.TabIndex = 0;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(6, 17);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(43, 15);
            this.zephirLabel4.TabIndex = 6;
            this.zephirLabel4.Text = "Artikel:";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lListenEinträge
            // 
            this.lListenEinträge.Location = new System.Drawing.Point(61, 38);
            this.lListenEinträge.Name = "lListenEinträge";
            this.lListenEinträge.Size = new System.Drawing.Size(119, 21);
            this.lListenEinträge.TabIndex = 5;
            this.lListenEinträge.Text = "0";
            this.lListenEinträge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(6, 37);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(59, 22);
            this.zephirLabel3.TabIndex = 4;
            this.zephirLabel3.Text = "Einträge:";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnd
            // 
            this.dateEnd.Location = new System.Drawing.Point(579, 14);
            this.dateEnd.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnd.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(88, 21);
            this.dateEnd.TabIndex = 2;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(546, 14);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(27, 20);
            this.zephirLabel2.TabIndex = 2;
            this.zephirLabel2.Text = "bis:";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBegin
            // 
            this.dateBegin.Location = new System.Drawing.Point(454, 14);
            this.dateBegin.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBegin.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBegin.Name = "dateBegin";
            this.dateBegin.Size = new System.Drawing.Size(88, 21);
            this.dateBegin.TabIndex = 1;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(366, 14);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(82, 20);
            this.zephirLabel1.TabIndex = 0;
            this.zephirLabel1.Text = "Einträge vom:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbcKorrektur
            // 
            this.tbcKorrektur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcKorrektur.ControlGuid = new System.Guid("d87b4cb5-8206-4afa-a097-46d2267dff05");
            this.tbcKorrektur.Controls.Add(this.tpMaterialreservierungen);
            this.tbcKorrektur.Location = new System.Drawing.Point(0, 116);
            this.tbcKorrektur.Name = "tbcKorrektur";
            this.tbcKorrektur.SelectedIndex = 0;
            this.tbcKorrektur.Size = new System.Drawing.Size(683, 281);
            this.tbcKorrektur.TabIndex = 3;
            // 
            // tpMaterialreservierungen
            // 
            this.tpMaterialreservierungen.Controls.Add(this.lvMaterialReservierungen);
            this.tpMaterialreservierungen.Location = new System.Drawing.Point(4, 24);
            this.tpMaterialreservierungen.Name = "tpMaterialreservierungen";
            this.tpMaterialreservierungen.Padding = new System.Windows.Forms.Padding(3);
            this.tpMaterialreservierungen.Size = new System.Drawing.Size(675, 253);
            this.tpMaterialreservierungen.TabIndex = 0;
            this.tpMaterialreservierungen.Text = "Materialreservierungen";
            this.tpMaterialreservierungen.ToolTipText = "Hebt bestehende Materialreservierungen bei abgeschlossenen Fertigungsaufträgen auf.";
            // 
            // lvMaterialReservierungen
            // 
            this.lvMaterialReservierungen.AllowColumnReorder = true;
            this.lvMaterialReservierungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialReservierungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.chArtikelNummer,
                this.chArtikelBezeichnung,
                this.chFANummer,
                this.chFAStatus,
                this.chMenge,
                this.chFertiggestellt});
            this.lvMaterialReservierungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaterialReservierungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialReservierungen.FullRowSelect = true;
            this.lvMaterialReservierungen.GridLines = true;
            this.lvMaterialReservierungen.HideSelection = false;
            this.lvMaterialReservierungen.Location = new System.Drawing.Point(3, 3);
            this.lvMaterialReservierungen.MultiSelect = true;
            this.lvMaterialReservierungen.Name = "lvMaterialReservierungen";
            this.lvMaterialReservierungen.Protected = false;
            this.lvMaterialReservierungen.Size = new System.Drawing.Size(669, 247);
            this.lvMaterialReservierungen.TabIndex = 0;
            this.lvMaterialReservierungen.UseCompatibleStateImageBehavior = false;
            this.lvMaterialReservierungen.View = System.Windows.Forms.View.Details;
            this.lvMaterialReservierungen.SelectedIndexChanged += new System.EventHandler(this.lvMaterialReservierungen_OnSelChanged);
            // 
            // chArtikelNummer
            // 
            this.chArtikelNummer.Text = "Nummer";
            this.chArtikelNummer.Width = 85;
            // 
            // chArtikelBezeichnung
            // 
            this.chArtikelBezeichnung.Text = "Bezeichnung";
            this.chArtikelBezeichnung.Width = 175;
            // 
            // chFANummer
            // 
            this.chFANummer.Text = "Fertigungsauftrag";
            this.chFANummer.Width = 125;
            // 
            // chFAStatus
            // 
            this.chFAStatus.Text = "FA Status";
            this.chFAStatus.Width = 85;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 75;
            // 
            // chFertiggestellt
            // 
            this.chFertiggestellt.Text = "Fertiggestellt";
            this.chFertiggestellt.Width = 95;
            // 
            // PPSKorrektur
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 397);
            this.Controls.Add(this.tbcKorrektur);
            this.Controls.Add(this.topGroupBox);
            this.Controls.Add(this.toolBar);
            this.MinimumSize = new System.Drawing.Size(690, 424);
            this.Name = "PPSKorrektur";
            this.Text = "PPS Korrektur";
            this.topGroupBox.ResumeLayout(false);
            this.topGroupBox.PerformLayout();
            this.tbcKorrektur.ResumeLayout(false);
            this.tpMaterialreservierungen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Holds the variant and order ID pair for one list row. The fields are readonly, so the
        /// key cannot change after the row is filled.
        /// </summary>
        private class ListViewItemData {
            public readonly int VariantenID;
            public readonly int FAAuftragID;

            public ListViewItemData(int VariantenID, int FAAuftragID) {
                this.VariantenID = VariantenID;
                this.FAAuftragID = FAAuftragID;
            }
        }
    }
}
