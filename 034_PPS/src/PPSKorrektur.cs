/*
 * Lists material reservations that completed production orders still hold, and lets the user
 * delete them. The constructor builds the controls, sets up the columns in Init and then fills the
 * list from the article picker and the two date pickers. The query groups reserved Lagerplanung
 * rows by order and variant, and each list row keeps those two ids in its Tag. "Reparieren" reads
 * the ids of the selected rows, loads the single reservation rows through GetLagerPlanung, deletes
 * them in one transaction and reloads the list. UpdateControls enables "Reparieren" only while at
 * least one row is selected.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;

namespace PPS
{
	public class PPSKorrektur : WindowsControlLibrary.Base.ZephirBaseWindow
	{
        #region InnerTypes

        /// <summary>
        /// Data attached to each list row as its Tag. It carries the variant and order ids that
        /// identify one grouped reservation line, because the displayed text holds only numbers and
        /// labels, not the keys the repair step needs.
        /// </summary>
        private class ListViewItemData
        {
            public readonly int VariantenID;
            public readonly int FAAuftragID;

            public ListViewItemData(int VariantenID, int FAAuftragID)
            {
                this.VariantenID = VariantenID;
                this.FAAuftragID = FAAuftragID;
            }
        }
        #endregion 

        #region Controls

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.ZephirToolBar toolBar;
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
		private WindowsControlLibrary.FocusableGroupBox topGroupBox;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tbcKorrektur;
        private System.Windows.Forms.TabPage tpMaterialreservierungen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMaterialReservierungen;
        private System.Windows.Forms.ColumnHeader chArtikelNummer;
        private System.Windows.Forms.ColumnHeader chArtikelBezeichnung;
        private System.Windows.Forms.ColumnHeader chFANummer;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chFertiggestellt;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBegin;
        private WindowsControlLibrary.BaseControls.ZephirLabel lListenEinträge;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEnd;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private System.Windows.Forms.ColumnHeader chFAStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        private ArtikelModul.ArtikelPicker ucMaterial;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose (disposing);
	}

		

		/// <summary>
		/// Creates the toolbar, the filter box and the single tab with the reservation list, and
		/// wires the ButtonClick and SelectedIndexChanged handlers. Several buttons start disabled
		/// here, and Init later hides most of them.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPSKorrektur));
            this.toolBar = new WindowsControlLibrary.ZephirToolBar();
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
            this.topGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.ucMaterial = new ArtikelModul.ArtikelPicker();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lListenEinträge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateEnd = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBegin = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbcKorrektur = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpMaterialreservierungen = new System.Windows.Forms.TabPage();
            this.lvMaterialReservierungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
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
            this.dateEnd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnd.Location = new System.Drawing.Point(579, 14);
            this.dateEnd.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnd.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(87, 21);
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
            this.dateBegin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBegin.Location = new System.Drawing.Point(454, 14);
            this.dateBegin.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBegin.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBegin.Name = "dateBegin";
            this.dateBegin.Size = new System.Drawing.Size(87, 21);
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
            this.tpMaterialreservierungen.ToolTipText = "Hebt bestehende Materialreservierungen bei abgeschlossenen Fertigungsaufträgen au" +
                "f.";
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
        #endregion

		

        #region Constructor

        /// <summary>
        /// Constructor of PPSKorrektur.
		/// </summary>
		public PPSKorrektur() : base(CallaTia.LizenzTyp.PPSKorrektur, "50")
		{
			// The controls must exist before Init, because Init reads each column header's Index.
			InitializeComponent();

            Init();
            // Loads the list once at construction, using whatever the article and date pickers
            // hold at that moment.
            FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue, dateEnd.ZephirValue); 
		}
        #endregion

        #region Methods
        private void Init()
        {
            // The start button only reloads the list, so it is relabelled; the buttons this form
            // does not handle are hidden.
            buStarten.Text = "Aktualisieren";
            buAbbrechen.Visible = false;
            buAnzeigen.Visible = false;
            buDmZuEuro.Visible = false;
            buDrucken.Visible = false;
            buInfo.Visible = false;

            // The array is indexed by each header's Index, so every type lands on its own column
            // even if the column order in InitializeComponent changes.
            var columnTypes = new ZephirColumnTypes[lvMaterialReservierungen.Columns.Count];
            columnTypes[chArtikelNummer.Index] = ZephirColumnTypes.String;
            columnTypes[chArtikelBezeichnung.Index] = ZephirColumnTypes.String;
            columnTypes[chFANummer.Index] = ZephirColumnTypes.String;
            columnTypes[chFAStatus.Index] = ZephirColumnTypes.String;
            columnTypes[chMenge.Index] = ZephirColumnTypes.Decimal;
            columnTypes[chFertiggestellt.Index] = ZephirColumnTypes.Date;
            lvMaterialReservierungen.SetColumnTypes(columnTypes);
        }

        /// <summary>
        /// Enables/Disables certain buttons based selection state of listviews.
        /// </summary>
        private void UpdateControls()
        {
            // Called after every fill as well as on selection change, because Items.Clear drops
            // the selection and would otherwise leave the button enabled.
            buReparieren.Enabled = (this.lvMaterialReservierungen.SelectedIndices.Count > 0);
        }
        #endregion

        #region Eventhandler
        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Only Beenden, Starten and Reparieren are handled; clicks on any other button do
            // nothing.
            if(e.Button == this.buBeenden)
            {
                this.Close();
            }
            else if(e.Button == this.buStarten)
            {
                if (tbcKorrektur.SelectedTab == tpMaterialreservierungen)
                {
                    FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue, dateEnd.ZephirValue);
                }
            }
            else if (e.Button == buReparieren)
            {
                if (tbcKorrektur.SelectedTab == tpMaterialreservierungen)
                {
                    RepairSelectedMaterialReservierungen();
                }
            }
            
        }

        /// <summary>
        /// Fills the listview that is affected by material reservation problem.
        /// </summary>
        private void FillMaterialReservierungenListView(WaWi.Artikel.Artikelstamm.Artikel artikel, ZephirDate dateVon, ZephirDate dateBis)
        {
            lvMaterialReservierungen.Items.Clear();
            lvMaterialReservierungen.BeginUpdate();
            // Sums the planned quantity of reserved planning rows, joined to their variant and
            // production order, and keeps only orders whose status is completed.
            var strSql = "SELECT v.VariantenID, v.aBez AS Artikelbezeichnung, v.aArtikelNummer AS ArtikelNummer, " +
		               "fa.aAuftragNummer AS FANummer, fa.dateFertiggestellt AS Fertiggestellt," +
                       "fa.AuftragID, fa.eArt, fa.eStatus," +
		               "sum(lp.fpMenge) AS Menge "+
					   "FROM lagerplanung lp " +
					   "INNER JOIN Varianten v ON v.VariantenID=lp.VariantenID " +
                       "INNER JOIN Fertigungsauftrag fa ON fa.AuftragID=lp.FertigungsauftragID" +
                       " WHERE lp.ePlanungstyp=" + (int) LagerModul.LagerplanungsTyp.Reserviert +
		               " AND fa.eStatus =" + (int) PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen+" ";

            // A null article means all articles, and a null date leaves that side of the range
            // open. Both bounds are inclusive, so from and to set to the same day match orders
            // completed at that date value.
            if(artikel != null)
                strSql += " AND v.VariantenID=" + artikel.VariantenID + " ";
            if (dateVon != null)
            {
                strSql += " AND fa.dateFertiggestellt >= '" + DB_Connection.DateTimeToDBString(dateVon.Date) + "' ";
            }

            if (dateBis != null)
            {
                strSql += " AND fa.dateFertiggestellt <= '" + DB_Connection.DateTimeToDBString(dateBis.Date) + "' ";
            }

            // One row per order and variant. For example, three reserved rows of 2, 3 and 5 for
            // the same order and variant show as one row with Menge 10.
            strSql += " GROUP BY fa.AuftragID, v.VariantenID";
            using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(strSql, null))
            {
                while (rdr.Read())
                {
                    var Item = new ListViewItem(new string[lvMaterialReservierungen.Columns.Count]);
                    // These ids are what RepairSelectedMaterialReservierungen uses to find the
                    // rows behind this summed line.
                    Item.Tag = new ListViewItemData(rdr.GetInt32("VariantenID"), rdr.GetInt32("AuftragID"));
                    Item.SubItems[chArtikelNummer.Index].Text = rdr.GetString("ArtikelNummer");
                    Item.SubItems[chArtikelBezeichnung.Index].Text = rdr.GetString("Artikelbezeichnung");
                    string faType = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(rdr.GetInt32("eArt")).Kürzel;
                    // The order number is shown prefixed by the short code of the order's type.
                    Item.SubItems[chFANummer.Index].Text = faType + rdr.GetString("FANummer");
                    Item.SubItems[chFAStatus.Index].Text = PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(rdr.GetInt32("eStatus")).Bezeichnung;
                    // The format string takes its decimal places from the setup. A setting of 2
                    // gives "n2", so 1234.5 shows with two decimals and the current culture's
                    // grouping.
                    Item.SubItems[chMenge.Index].Text = rdr.GetDecimal("Menge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    // The completion date can be NULL in the database, and then the cell stays
                    // empty.
                    if (!rdr.IsDBNull("Fertiggestellt"))
                    {
                        Item.SubItems[chFertiggestellt.Index].Text = rdr.GetDateTime("Fertiggestellt").ToShortDateString();
                    }
                    else
                    {
                        Item.SubItems[chFertiggestellt.Index].Text = "";
                    }
                    lvMaterialReservierungen.Items.Add(Item);
                }
            }
            lvMaterialReservierungen.EndUpdate();

            lListenEinträge.Text = lvMaterialReservierungen.Items.Count.ToString();

            UpdateControls();
        }

        /// <summary>
        /// Removes material reservations of selected items.
        /// </summary>
        private void RepairSelectedMaterialReservierungen()
        {
            try
            {
                // All deletions run in one transaction, so an exception in any row rolls back
                // every deletion made so far.
                User.Current.Datenbankverbindung.BeginTransaction();

                foreach (ListViewItem Item in lvMaterialReservierungen.SelectedItems)
                {
                    // Rows whose Tag is not a ListViewItemData are skipped.
                    var itemData = Item.Tag as ListViewItemData;

                    if (itemData != null)
                    {
                        // Each list row is a sum, so the single reservation rows behind it are
                        // fetched again by order and variant before they are deleted.
                        var lagerplanung = GetLagerPlanung(itemData.FAAuftragID, itemData.VariantenID);

                        foreach (var lp in lagerplanung)
                        {
                            lp.Delete();
                        }
                    }
                }

                User.Current.Datenbankverbindung.Commit();

                // The reload after the commit removes the repaired lines from the list and
                // refreshes the entry count.
                FillMaterialReservierungenListView(ucMaterial.Artikel, dateBegin.ZephirValue,dateEnd.ZephirValue);
            }
            catch (Exception exc)
            {
                User.Current.Datenbankverbindung.Rollback();
                // The error is passed to the notification handler after the rollback, so the list
                // keeps showing its earlier contents.
                ZephirEvents.Notification(exc);
            }
        }

        private void lvMaterialReservierungen_OnSelChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        #endregion 

        #region Static methods
        /// <summary>
        /// Returns one Lagerplanung object per matching LagerplanungID. The result is an empty
        /// array when nothing matches and null when the query throws.
        /// </summary>
        public static WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung[] GetLagerPlanung(int auftragID, int variantenID)
        {
            List<LagerModul.Lagerplanung> list = new List<LagerModul.Lagerplanung>();

            try
            {
                // Matches the reserved Lagerplanung rows of this order and variant, so the caller
                // deletes only reservations.
                var strSql = "SELECT LagerplanungID FROM Lagerplanung WHERE FertigungsAuftragID=" + auftragID + " AND VariantenID=" + variantenID +
                             " AND ePlanungstyp=" + (int) LagerModul.LagerplanungsTyp.Reserviert;
                using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(strSql))
                {

                    while (dr.Read())
                    {
                        // Each object is constructed from its id alone.
                        list.Add(new LagerModul.Lagerplanung(dr.GetNullsafeInt("LagerplanungID")));
                     
                    }
                }
            }
            catch 
            {
                return null;
            }
            return list.ToArray();
        }
   
        #endregion 
    }
}
