/*
 * Loads the current StammEinrichtung, sorts its Laufnummer entries by Index and places each one as
 * a row in one of six hyper-grids, grouped by category. The user edits each entry's value, maximum
 * length and, where allowed, the alphanumeric flag through editor controls bound to the grid
 * columns. The field einrichtung is shared by every method, and each row's Tag holds its
 * Laufnummer. The constructor builds the editors and calls Laden, and Bearbeiten asks einrichtung
 * for edit mode. Speichern copies each grid's text back into the Laufnummer objects through
 * SaveListView before calling einrichtung.Save, while Verwerfen clears the grids and loads
 * everything again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary.Base;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace Fenvito {
	#region Formular-Klasse
	
	/// <summary>
	/// Zusammenfassung für NummernEinrichtungFormular.
	/// </summary>
	public class NummernEinrichtungFormular : FenvitoBaseForm
	{
	
		#region Member

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
		private System.ComponentModel.IContainer components;
		
		private FenvitoDataGrid dgLaufendeNummern;
        private DataGridTableStyle dgtsLaufendeNummern;
		private System.Windows.Forms.DataGridTextBoxColumn tbcNummer;
		private System.Windows.Forms.DataGridTextBoxColumn tbcLänge;
        private System.Windows.Forms.DataGridBoolColumn cbcAlpha;
		private System.Windows.Forms.DataGridTextBoxColumn tbcBeschreibung;

        private FenvitoTabControl tcFormular;
        private TabPage tabPageBelege;
        private TabPage tabPageWaWi;
        private TabPage tabPageFiBu;
        private TabPage tabPagePPS;
        private FenvitoHyperGrid lvBelegnummern;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chWert;
        private ColumnHeader chMaxLänge;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private FenvitoHyperGrid lvWaWi;
        private FenvitoHyperGrid lvFiBu;
        private FenvitoHyperGrid lvPPS;
        private ColumnHeader chBezeichnung__WaWi;
        private ColumnHeader chWert_WaWi;
        private ColumnHeader chMaxLänge__WaWi;
        private ColumnHeader chAllowAlpha__WaWi;
        private ColumnHeader chBezeichnung_FiBu;
        private ColumnHeader chWert_FiBu;
        private ColumnHeader chMaxLänge_FiBu;
        private ColumnHeader chAllowAlpha_FiBu;
        private ColumnHeader chBezeichnung_PPS;
        private ColumnHeader chWert_PPS;
        private ColumnHeader chMaxLänge_PPS;
        private ColumnHeader chAllowAlpha_PPS;
        private FenvitoHyperGrid lvVKBelegnummern;
        private ColumnHeader chBez_VK;
        private ColumnHeader chWert_VK;
        private ColumnHeader chMaxLänge_VK;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TabPage tabPageLogistik;
        private FenvitoHyperGrid lvLogistik;
        private ColumnHeader chBezeichnung_Logistik;
        private ColumnHeader chWert_Logistik;
        private ColumnHeader chMaxLänge_Logistik;
        private ColumnHeader chAllowAlpha_Logistik;
        /// <summary>
        /// Set by Laden through GetAktuelleEinrichtung and replaced on every reload; read by
        /// Speichern, Verwerfen, Bearbeiten, UpdateButtons and Datensatz.
        /// </summary>
        private StammEinrichtung einrichtung = null;
		#endregion

        #region Methoden
        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Only the designer container is disposed here; the editor controls created in the
                // constructor are not added to it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NummernEinrichtungFormular));
			this.dgLaufendeNummern = new WindowsControlLibrary.FenvitoDataGrid();
			this.dgtsLaufendeNummern = new System.Windows.Forms.DataGridTableStyle();
			this.tbcBeschreibung = new System.Windows.Forms.DataGridTextBoxColumn();
			this.tbcNummer = new System.Windows.Forms.DataGridTextBoxColumn();
			this.cbcAlpha = new System.Windows.Forms.DataGridBoolColumn();
			this.tbcLänge = new System.Windows.Forms.DataGridTextBoxColumn();
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPageBelege = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvVKBelegnummern = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBez_VK = new System.Windows.Forms.ColumnHeader();
			this.chWert_VK = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge_VK = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvBelegnummern = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge = new System.Windows.Forms.ColumnHeader();
			this.tabPageWaWi = new System.Windows.Forms.TabPage();
			this.lvWaWi = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBezeichnung__WaWi = new System.Windows.Forms.ColumnHeader();
			this.chWert_WaWi = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge__WaWi = new System.Windows.Forms.ColumnHeader();
			this.chAllowAlpha__WaWi = new System.Windows.Forms.ColumnHeader();
			this.tabPageFiBu = new System.Windows.Forms.TabPage();
			this.lvFiBu = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBezeichnung_FiBu = new System.Windows.Forms.ColumnHeader();
			this.chWert_FiBu = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge_FiBu = new System.Windows.Forms.ColumnHeader();
			this.chAllowAlpha_FiBu = new System.Windows.Forms.ColumnHeader();
			this.tabPagePPS = new System.Windows.Forms.TabPage();
			this.lvPPS = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBezeichnung_PPS = new System.Windows.Forms.ColumnHeader();
			this.chWert_PPS = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge_PPS = new System.Windows.Forms.ColumnHeader();
			this.chAllowAlpha_PPS = new System.Windows.Forms.ColumnHeader();
			this.tabPageLogistik = new System.Windows.Forms.TabPage();
			this.lvLogistik = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chBezeichnung_Logistik = new System.Windows.Forms.ColumnHeader();
			this.chWert_Logistik = new System.Windows.Forms.ColumnHeader();
			this.chMaxLänge_Logistik = new System.Windows.Forms.ColumnHeader();
			this.chAllowAlpha_Logistik = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.dgLaufendeNummern)).BeginInit();
			this.tcFormular.SuspendLayout();
			this.tabPageBelege.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPageWaWi.SuspendLayout();
			this.tabPageFiBu.SuspendLayout();
			this.tabPagePPS.SuspendLayout();
			this.tabPageLogistik.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(656, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// dgLaufendeNummern
			// 
			this.dgLaufendeNummern.AlternatingBackColor = System.Drawing.Color.AliceBlue;
			this.dgLaufendeNummern.BackColor = System.Drawing.Color.AliceBlue;
			this.dgLaufendeNummern.BackgroundColor = System.Drawing.Color.AliceBlue;
			this.dgLaufendeNummern.CaptionVisible = false;
			this.dgLaufendeNummern.DataMember = "";
			this.dgLaufendeNummern.ForeColor = System.Drawing.Color.AliceBlue;
			this.dgLaufendeNummern.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgLaufendeNummern.Location = new System.Drawing.Point(552, 16);
			this.dgLaufendeNummern.Name = "dgLaufendeNummern";
			this.dgLaufendeNummern.ParentRowsVisible = false;
			this.dgLaufendeNummern.Protected = false;
			this.dgLaufendeNummern.RowHeadersVisible = false;
			this.dgLaufendeNummern.Size = new System.Drawing.Size(30, 30);
			this.dgLaufendeNummern.TabIndex = 20;
			this.dgLaufendeNummern.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgtsLaufendeNummern});
			this.dgLaufendeNummern.Visible = false;
			// 
			// dgtsLaufendeNummern
			// 
			this.dgtsLaufendeNummern.DataGrid = this.dgLaufendeNummern;
			this.dgtsLaufendeNummern.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.tbcBeschreibung,
            this.tbcNummer,
            this.cbcAlpha,
            this.tbcLänge});
			this.dgtsLaufendeNummern.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsLaufendeNummern.RowHeadersVisible = false;
			// 
			// tbcBeschreibung
			// 
			this.tbcBeschreibung.Format = "";
			this.tbcBeschreibung.FormatInfo = null;
			this.tbcBeschreibung.HeaderText = "Bezeichnung";
			this.tbcBeschreibung.MappingName = "Beschreibung";
			this.tbcBeschreibung.ReadOnly = true;
			this.tbcBeschreibung.Width = 140;
			// 
			// tbcNummer
			// 
			this.tbcNummer.Format = "";
			this.tbcNummer.FormatInfo = null;
			this.tbcNummer.HeaderText = "Nummer";
			this.tbcNummer.MappingName = "Nummer";
			this.tbcNummer.Width = 140;
			// 
			// cbcAlpha
			// 
			this.cbcAlpha.AllowNull = false;
			this.cbcAlpha.HeaderText = "Alphanum.";
			this.cbcAlpha.MappingName = "Alpha";
			this.cbcAlpha.Width = 85;
			// 
			// tbcLänge
			// 
			this.tbcLänge.Format = "";
			this.tbcLänge.FormatInfo = null;
			this.tbcLänge.HeaderText = "Länge";
			this.tbcLänge.MappingName = "MaxLength";
			this.tbcLänge.Width = 75;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("5665ce3d-2c3f-4f13-96f5-bd7901491b8e");
			this.tcFormular.Controls.Add(this.tabPageBelege);
			this.tcFormular.Controls.Add(this.tabPageWaWi);
			this.tcFormular.Controls.Add(this.tabPageFiBu);
			this.tcFormular.Controls.Add(this.tabPagePPS);
			this.tcFormular.Controls.Add(this.tabPageLogistik);
			this.tcFormular.Location = new System.Drawing.Point(0, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(656, 492);
			this.tcFormular.TabIndex = 21;
			// 
			// tabPageBelege
			// 
			this.tabPageBelege.Controls.Add(this.groupBox2);
			this.tabPageBelege.Controls.Add(this.groupBox1);
			this.tabPageBelege.Controls.Add(this.dgLaufendeNummern);
			this.tabPageBelege.Location = new System.Drawing.Point(4, 24);
			this.tabPageBelege.Name = "tabPageBelege";
			this.tabPageBelege.Size = new System.Drawing.Size(648, 464);
			this.tabPageBelege.TabIndex = 0;
			this.tabPageBelege.Text = "Belege";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvVKBelegnummern);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 230);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(648, 234);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Verkauf";
			// 
			// lvVKBelegnummern
			// 
			this.lvVKBelegnummern.AllowColumnReorder = true;
			this.lvVKBelegnummern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBez_VK,
            this.chWert_VK,
            this.chMaxLänge_VK});
			this.lvVKBelegnummern.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVKBelegnummern.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvVKBelegnummern.FullRowSelect = true;
			this.lvVKBelegnummern.GridLines = true;
			this.lvVKBelegnummern.HideSelection = false;
			this.lvVKBelegnummern.Location = new System.Drawing.Point(3, 17);
			this.lvVKBelegnummern.MultiSelect = true;
			this.lvVKBelegnummern.Name = "lvVKBelegnummern";
			this.lvVKBelegnummern.Protected = false;
			this.lvVKBelegnummern.ShowNeuItem = false;
			this.lvVKBelegnummern.Size = new System.Drawing.Size(642, 214);
			this.lvVKBelegnummern.TabIndex = 21;
			this.lvVKBelegnummern.UseCompatibleStateImageBehavior = false;
			this.lvVKBelegnummern.View = System.Windows.Forms.View.Details;
			this.lvVKBelegnummern.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBez_VK
			// 
			this.chBez_VK.Text = "Bezeichnung";
			this.chBez_VK.Width = 140;
			// 
			// chWert_VK
			// 
			this.chWert_VK.Text = "Wert";
			this.chWert_VK.Width = 80;
			// 
			// chMaxLänge_VK
			// 
			this.chMaxLänge_VK.Text = "Max. Länge";
			this.chMaxLänge_VK.Width = 90;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvBelegnummern);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(648, 230);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Einkauf";
			// 
			// lvBelegnummern
			// 
			this.lvBelegnummern.AllowColumnReorder = true;
			this.lvBelegnummern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chWert,
            this.chMaxLänge});
			this.lvBelegnummern.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBelegnummern.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvBelegnummern.FullRowSelect = true;
			this.lvBelegnummern.GridLines = true;
			this.lvBelegnummern.HideSelection = false;
			this.lvBelegnummern.Location = new System.Drawing.Point(3, 17);
			this.lvBelegnummern.MultiSelect = true;
			this.lvBelegnummern.Name = "lvBelegnummern";
			this.lvBelegnummern.Protected = false;
			this.lvBelegnummern.ShowNeuItem = false;
			this.lvBelegnummern.Size = new System.Drawing.Size(642, 210);
			this.lvBelegnummern.TabIndex = 21;
			this.lvBelegnummern.UseCompatibleStateImageBehavior = false;
			this.lvBelegnummern.View = System.Windows.Forms.View.Details;
			this.lvBelegnummern.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 140;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 80;
			// 
			// chMaxLänge
			// 
			this.chMaxLänge.Text = "Max. Länge";
			this.chMaxLänge.Width = 90;
			// 
			// tabPageWaWi
			// 
			this.tabPageWaWi.Controls.Add(this.lvWaWi);
			this.tabPageWaWi.Location = new System.Drawing.Point(4, 24);
			this.tabPageWaWi.Name = "tabPageWaWi";
			this.tabPageWaWi.Size = new System.Drawing.Size(648, 464);
			this.tabPageWaWi.TabIndex = 1;
			this.tabPageWaWi.Text = "WaWi";
			// 
			// lvWaWi
			// 
			this.lvWaWi.AllowColumnReorder = true;
			this.lvWaWi.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung__WaWi,
            this.chWert_WaWi,
            this.chMaxLänge__WaWi,
            this.chAllowAlpha__WaWi});
			this.lvWaWi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvWaWi.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvWaWi.FullRowSelect = true;
			this.lvWaWi.GridLines = true;
			this.lvWaWi.HideSelection = false;
			this.lvWaWi.Location = new System.Drawing.Point(0, 0);
			this.lvWaWi.MultiSelect = true;
			this.lvWaWi.Name = "lvWaWi";
			this.lvWaWi.Protected = false;
			this.lvWaWi.ShowNeuItem = false;
			this.lvWaWi.Size = new System.Drawing.Size(648, 464);
			this.lvWaWi.TabIndex = 22;
			this.lvWaWi.UseCompatibleStateImageBehavior = false;
			this.lvWaWi.View = System.Windows.Forms.View.Details;
			this.lvWaWi.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBezeichnung__WaWi
			// 
			this.chBezeichnung__WaWi.Text = "Bezeichnung";
			this.chBezeichnung__WaWi.Width = 140;
			// 
			// chWert_WaWi
			// 
			this.chWert_WaWi.Text = "Wert";
			this.chWert_WaWi.Width = 80;
			// 
			// chMaxLänge__WaWi
			// 
			this.chMaxLänge__WaWi.Text = "Max. Länge";
			this.chMaxLänge__WaWi.Width = 90;
			// 
			// chAllowAlpha__WaWi
			// 
			this.chAllowAlpha__WaWi.Text = "Alpha";
			// 
			// tabPageFiBu
			// 
			this.tabPageFiBu.Controls.Add(this.lvFiBu);
			this.tabPageFiBu.Location = new System.Drawing.Point(4, 24);
			this.tabPageFiBu.Name = "tabPageFiBu";
			this.tabPageFiBu.Size = new System.Drawing.Size(648, 464);
			this.tabPageFiBu.TabIndex = 2;
			this.tabPageFiBu.Text = "FiBu";
			// 
			// lvFiBu
			// 
			this.lvFiBu.AllowColumnReorder = true;
			this.lvFiBu.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung_FiBu,
            this.chWert_FiBu,
            this.chMaxLänge_FiBu,
            this.chAllowAlpha_FiBu});
			this.lvFiBu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFiBu.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvFiBu.FullRowSelect = true;
			this.lvFiBu.GridLines = true;
			this.lvFiBu.HideSelection = false;
			this.lvFiBu.Location = new System.Drawing.Point(0, 0);
			this.lvFiBu.MultiSelect = true;
			this.lvFiBu.Name = "lvFiBu";
			this.lvFiBu.Protected = false;
			this.lvFiBu.ShowNeuItem = false;
			this.lvFiBu.Size = new System.Drawing.Size(648, 464);
			this.lvFiBu.TabIndex = 22;
			this.lvFiBu.UseCompatibleStateImageBehavior = false;
			this.lvFiBu.View = System.Windows.Forms.View.Details;
			this.lvFiBu.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBezeichnung_FiBu
			// 
			this.chBezeichnung_FiBu.Text = "Bezeichnung";
			this.chBezeichnung_FiBu.Width = 140;
			// 
			// chWert_FiBu
			// 
			this.chWert_FiBu.Text = "Wert";
			this.chWert_FiBu.Width = 80;
			// 
			// chMaxLänge_FiBu
			// 
			this.chMaxLänge_FiBu.Text = "Max. Länge";
			this.chMaxLänge_FiBu.Width = 90;
			// 
			// chAllowAlpha_FiBu
			// 
			this.chAllowAlpha_FiBu.Text = "Alpha";
			// 
			// tabPagePPS
			// 
			this.tabPagePPS.Controls.Add(this.lvPPS);
			this.tabPagePPS.Location = new System.Drawing.Point(4, 24);
			this.tabPagePPS.Name = "tabPagePPS";
			this.tabPagePPS.Size = new System.Drawing.Size(648, 464);
			this.tabPagePPS.TabIndex = 3;
			this.tabPagePPS.Text = "PPS";
			// 
			// lvPPS
			// 
			this.lvPPS.AllowColumnReorder = true;
			this.lvPPS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung_PPS,
            this.chWert_PPS,
            this.chMaxLänge_PPS,
            this.chAllowAlpha_PPS});
			this.lvPPS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPPS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvPPS.FullRowSelect = true;
			this.lvPPS.GridLines = true;
			this.lvPPS.HideSelection = false;
			this.lvPPS.Location = new System.Drawing.Point(0, 0);
			this.lvPPS.MultiSelect = true;
			this.lvPPS.Name = "lvPPS";
			this.lvPPS.Protected = false;
			this.lvPPS.ShowNeuItem = false;
			this.lvPPS.Size = new System.Drawing.Size(648, 464);
			this.lvPPS.TabIndex = 22;
			this.lvPPS.UseCompatibleStateImageBehavior = false;
			this.lvPPS.View = System.Windows.Forms.View.Details;
			this.lvPPS.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBezeichnung_PPS
			// 
			this.chBezeichnung_PPS.Text = "Bezeichnung";
			this.chBezeichnung_PPS.Width = 140;
			// 
			// chWert_PPS
			// 
			this.chWert_PPS.Text = "Wert";
			this.chWert_PPS.Width = 80;
			// 
			// chMaxLänge_PPS
			// 
			this.chMaxLänge_PPS.Text = "Max. Länge";
			this.chMaxLänge_PPS.Width = 90;
			// 
			// chAllowAlpha_PPS
			// 
			this.chAllowAlpha_PPS.Text = "Alpha";
			// 
			// tabPageLogistik
			// 
			this.tabPageLogistik.Controls.Add(this.lvLogistik);
			this.tabPageLogistik.Location = new System.Drawing.Point(4, 24);
			this.tabPageLogistik.Name = "tabPageLogistik";
			this.tabPageLogistik.Size = new System.Drawing.Size(648, 464);
			this.tabPageLogistik.TabIndex = 4;
			this.tabPageLogistik.Text = "Logistik";
			// 
			// lvLogistik
			// 
			this.lvLogistik.AllowColumnReorder = true;
			this.lvLogistik.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung_Logistik,
            this.chWert_Logistik,
            this.chMaxLänge_Logistik,
            this.chAllowAlpha_Logistik});
			this.lvLogistik.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLogistik.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvLogistik.FullRowSelect = true;
			this.lvLogistik.GridLines = true;
			this.lvLogistik.HideSelection = false;
			this.lvLogistik.Location = new System.Drawing.Point(0, 0);
			this.lvLogistik.MultiSelect = true;
			this.lvLogistik.Name = "lvLogistik";
			this.lvLogistik.Protected = false;
			this.lvLogistik.ShowNeuItem = false;
			this.lvLogistik.Size = new System.Drawing.Size(648, 464);
			this.lvLogistik.TabIndex = 23;
			this.lvLogistik.UseCompatibleStateImageBehavior = false;
			this.lvLogistik.View = System.Windows.Forms.View.Details;
			this.lvLogistik.ShowEditControls += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvBelegnummern_ShowEditControls);
			// 
			// chBezeichnung_Logistik
			// 
			this.chBezeichnung_Logistik.Text = "Bezeichnung";
			this.chBezeichnung_Logistik.Width = 140;
			// 
			// chWert_Logistik
			// 
			this.chWert_Logistik.Text = "Wert";
			this.chWert_Logistik.Width = 80;
			// 
			// chMaxLänge_Logistik
			// 
			this.chMaxLänge_Logistik.Text = "Max. Länge";
			this.chMaxLänge_Logistik.Width = 90;
			// 
			// chAllowAlpha_Logistik
			// 
			this.chAllowAlpha_Logistik.Text = "Alpha";
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Bezeichnung";
			this.columnHeader1.Width = 140;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Wert";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Max. Länge";
			this.columnHeader3.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Alpha";
			// 
			// NummernEinrichtungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(656, 545);
			this.Controls.Add(this.tcFormular);
			this.Name = "NummernEinrichtungFormular";
			this.Text = "Nummernkreise";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			((System.ComponentModel.ISupportInitialize)(this.dgLaufendeNummern)).EndInit();
			this.tcFormular.ResumeLayout(false);
			this.tabPageBelege.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPageWaWi.ResumeLayout(false);
			this.tabPageFiBu.ResumeLayout(false);
			this.tabPagePPS.ResumeLayout(false);
			this.tabPageLogistik.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		#region --- Allgemeine Methoden ---

        #region Konstruktor
        /// <summary>
        /// Konstruktor der Klasse.
        /// </summary>
		public NummernEinrichtungFormular(User user) : base(new LizenzTyp[] { LizenzTyp.WaWi, LizenzTyp.RW }, "40")
		{
			this.InitializeComponent();
            this.InitFenvitoBaseClass(null, this.tcFormular, false);
			// With these buttons gone, the toolbar offers no way to add, delete or copy an entry,
			// so the set of numbers comes only from the loaded einrichtung.
			this.toolBar.Buttons.Remove(this.buNeu);
			this.toolBar.Buttons.Remove(this.buLöschen);
			this.toolBar.Buttons.Remove(this.buKopieren);
			this.ChangedHandlerInstallieren(this);

            IntegerTextBox txtBelegWert = new IntegerTextBox();
            IntegerTextBox txtBelegLänge = new IntegerTextBox();
            // Every length editor accepts 0 to 127, so that is the range a row's MaxLength can
            // take from the grid.
            txtBelegLänge.MinValue = 0;
            txtBelegLänge.MaxValue = 127;

            // The Einkauf and Verkauf grids get an IntegerTextBox for the value column, so only
            // whole numbers can be typed there, and they have no Alpha column.
            this.lvBelegnummern.SetColumnControl(this.chWert, txtBelegWert);
            this.lvBelegnummern.SetColumnControl(this.chMaxLänge, txtBelegLänge);

            IntegerTextBox txtVKBelegWert = new IntegerTextBox();
            IntegerTextBox txtVKBelegLänge = new IntegerTextBox();
            txtVKBelegLänge.MinValue = 0;
            txtVKBelegLänge.MaxValue = 127;

            this.lvVKBelegnummern.SetColumnControl(this.chWert_VK, txtVKBelegWert);
            this.lvVKBelegnummern.SetColumnControl(this.chMaxLänge_VK, txtVKBelegLänge);

            // The other four grids use a plain FenvitoTextBox for the value, so letters can be
            // typed. Whether they are kept is decided in SaveListView from the row's Alpha flag.
            FenvitoTextBox txtLongAlphaBelegWert = new FenvitoTextBox();
            IntegerTextBox txtWaWiBelegLänge = new IntegerTextBox();
            txtWaWiBelegLänge.MinValue = 0;
            txtWaWiBelegLänge.MaxValue = 127;
            
            // The check box edits the fourth (Alpha) column. The same setup is repeated below for
            // PPS, FiBu and Logistik.
            CheckBox cbAlphaWaWi = new CheckBox();
            cbAlphaWaWi.CheckAlign = ContentAlignment.MiddleCenter;
            this.lvWaWi.SetColumnControl(this.chWert_WaWi, txtLongAlphaBelegWert);
            this.lvWaWi.SetColumnControl(this.chMaxLänge__WaWi, txtWaWiBelegLänge);
            this.lvWaWi.SetColumnControl(this.chAllowAlpha__WaWi, cbAlphaWaWi);
            
            FenvitoTextBox txtLongAlphaPPSWert = new FenvitoTextBox();
            IntegerTextBox txtPPSBelegLänge = new IntegerTextBox();
            txtPPSBelegLänge.MinValue = 0;
            txtPPSBelegLänge.MaxValue = 127;
            CheckBox cbAlphaPPS = new CheckBox();
            cbAlphaPPS.CheckAlign = ContentAlignment.MiddleCenter;
            this.lvPPS.SetColumnControl(this.chWert_PPS, txtLongAlphaPPSWert);
            this.lvPPS.SetColumnControl(this.chMaxLänge_PPS, txtPPSBelegLänge);
            this.lvPPS.SetColumnControl(this.chAllowAlpha_PPS, cbAlphaPPS);
            
            FenvitoTextBox txtLongAlphaFiBuWert = new FenvitoTextBox();
            IntegerTextBox txtFiBuBelegLänge = new IntegerTextBox();
            txtFiBuBelegLänge.MinValue = 0;
            txtFiBuBelegLänge.MaxValue = 127;
            CheckBox cbAlphaFiBu = new CheckBox();
            cbAlphaFiBu.CheckAlign = ContentAlignment.MiddleCenter;
            this.lvFiBu.SetColumnControl(this.chWert_FiBu, txtLongAlphaFiBuWert);
            this.lvFiBu.SetColumnControl(this.chMaxLänge_FiBu, txtFiBuBelegLänge);
            this.lvFiBu.SetColumnControl(this.chAllowAlpha_FiBu, cbAlphaFiBu);

            FenvitoTextBox txtLongAlphaLogistikWert = new FenvitoTextBox();
            IntegerTextBox txtLogistikBelegLänge = new IntegerTextBox();
            txtLogistikBelegLänge.MinValue = 0;
            txtLogistikBelegLänge.MaxValue = 127;
            CheckBox cbAlphaLogistik = new CheckBox();
            cbAlphaLogistik.CheckAlign = ContentAlignment.MiddleCenter;
            this.lvLogistik.SetColumnControl(this.chWert_Logistik, txtLongAlphaLogistikWert);
            this.lvLogistik.SetColumnControl(this.chMaxLänge_Logistik, txtLogistikBelegLänge);
            this.lvLogistik.SetColumnControl(this.chAllowAlpha_Logistik, cbAlphaLogistik);
            // Laden runs before the CheckedChanged handlers are attached, so nothing done during
            // the first load is counted as a user change.
            Laden();

            cbAlphaFiBu.CheckedChanged += new EventHandler(this.SomeThing_CheckedChanged);
            cbAlphaPPS.CheckedChanged += new EventHandler(this.SomeThing_CheckedChanged);
            cbAlphaWaWi.CheckedChanged += new EventHandler(this.SomeThing_CheckedChanged);
            cbAlphaLogistik.CheckedChanged += new EventHandler(this.SomeThing_CheckedChanged);
            // The column controls join the form only when a row is first shown, so ChangedHandlerInstallieren
            // never reaches them: a value a grid takes from its controls marks the record as changed.
            foreach (FenvitoHyperGrid lv in new FenvitoHyperGrid[] { lvBelegnummern, lvVKBelegnummern, lvWaWi, lvPPS, lvFiBu, lvLogistik })
                lv.UpdateItem += delegate { this.DatensatzWurdeVerändert(); };
		}
		#endregion

        #region SomeThing_CheckedChanged
        /// <summary>
        /// Any toggle of an Alpha check box in one of the four grids marks the record as modified,
        /// which enables Save and Discard through UpdateButtons.
        /// </summary>
        private void SomeThing_CheckedChanged(object sender, EventArgs e)
        {
            this.DatensatzWurdeVerändert();
        } 
        #endregion

        #region Laden
        private void Laden()
        {
            // Laden only appends rows, so callers must clear the grids first. Verwerfen does this
            // before reloading.
            einrichtung = StammEinrichtung.GetAktuelleEinrichtung();
            // Puts the entries in ascending Index order, so each grid lists its rows in that
            // order.
            Array.Sort(einrichtung.LaufendeNummern, new LaufnummernComparer());
            foreach (Laufnummer l in einrichtung.LaufendeNummern)
            {
                ListViewItem item; 
                // Rows for the four-column grids are sized from lvFiBu. Column positions match
                // across all grids (Bezeichnung 0, Wert 1, Max. Länge 2, Alpha 3), so the header
                // indexes of one grid address the subitems of any grid.
                if ((l.Kategorie != NummernKategorie.Einkauf) && (l.Kategorie != NummernKategorie.VerkaufAuftrag))
                {
                    // Example: a PPSArtikel entry with Alpha true becomes four empty subitems, and
                    // the fourth is set to "True" here.
                    item = new ListViewItem(new String[lvFiBu.Columns.Count]);
                    item.SubItems[this.chAllowAlpha__WaWi.Index].Text = l.Alpha.ToString();
                }
                else
                {
                    item = new ListViewItem(new String[lvBelegnummern.Columns.Count]);
                }
                item.SubItems[chBezeichnung.Index].Text = l.Beschreibung;
                item.SubItems[chWert.Index].Text = l.Nummer;
                item.SubItems[chMaxLänge.Index].Text = l.MaxLength.ToString();
                // SaveListView and lvBelegnummern_ShowEditControls cast this Tag back to
                // Laufnummer to read and update the entry.
                item.Tag = l;
                // A category not listed below still gets a row built, but it is added to no grid,
                // so this form neither shows nor saves it.
                switch (l.Kategorie)
                {
                    case NummernKategorie.Einkauf:
                        this.lvBelegnummern.Items.Add(item);
                        break;
                    case NummernKategorie.VerkaufAuftrag:
                        this.lvVKBelegnummern.Items.Add(item);
                        break;
                    case NummernKategorie.WaWiBuchungen:
                    case NummernKategorie.WaWiFakturaAktiv:
                        this.lvFiBu.Items.Add(item);
                        break;
                    case NummernKategorie.Allgemein:
                    case NummernKategorie.WaWiArtikelAlpha:
                    case NummernKategorie.WaWiArtikelLang:
                        this.lvWaWi.Items.Add(item);
                        break;
                    case NummernKategorie.PPSArtikel:
                        this.lvPPS.Items.Add(item);
                        break;
                    case NummernKategorie.LogistikLadungsträger:
                        this.lvLogistik.Items.Add(item);
                        break;
                }
            }

            // The form starts in read mode after each load. Edit mode is entered only through
            // Bearbeiten.
            Editiermodus(false);
            MaskenLaden();
        }
        #endregion

        #region MaskenLaden
        protected override void MaskenLaden()
		{
            // editiermodus ends with the value it had before. Any effect comes from assigning
            // false and then the old value.
            bool b = editiermodus;
			editiermodus = false;
			editiermodus = b;
		}
        #endregion

        #region SaveListView
        private void  SaveListView(FenvitoHyperGrid lv)
        {
            // For each row, the Alpha flag is written back first because it decides below whether
            // the value keeps letters.
            foreach (ListViewItem lvi in lv.Items)
            {
                Laufnummer laufnummer = (Laufnummer)lvi.Tag;
                // Only entries with AllowAlpha in a four-column grid take the flag from the Alpha
                // text. Every other row gets Alpha = false.
                if (laufnummer.AllowAlpha && (lvi.SubItems.Count > 3))
                {
                    bool result;
                    // Laden writes "True" or "False" into this cell, and bool.TryParse reads those
                    // back. Any other text, including an empty cell, leaves Alpha set to true.
                    if (bool.TryParse(lvi.SubItems[this.chAllowAlpha__WaWi.Index].Text, out result))
                    {
                        laufnummer.Alpha = result;
                    }
                    else
                    {
                        laufnummer.Alpha = true;
                    }
                }
                else
                {
                    laufnummer.Alpha = false;
                }
                int length;
                // Example: "12" gives 12. Empty or non-numeric text gives 0.
                laufnummer.MaxLength = int.TryParse(lvi.SubItems[this.chMaxLänge.Index].Text, out length) ? length : 0;
                if (laufnummer.Alpha)
                {
                    // Alphanumeric numbers are stored exactly as typed, without trimming.
                    laufnummer.Nummer = lvi.SubItems[this.chWert.Index].Text;
                }
                else
                {
                    try
                    {
                        // Example: " A-12 3" is trimmed to "A-12 3", and only the digits are kept,
                        // giving "123".
                        string zNummer = lvi.SubItems[this.chWert.Index].Text.Trim();
                        string Nummer = "";
                        for (int i = 0; i < zNummer.Length; i++)
                        {
                            if ((zNummer[i] >= '0') && (zNummer[i] <= '9'))
                                Nummer += zNummer[i];
                        }
                        // With no digits at all, such as "abc", the number becomes "0", and the
                        // cell is updated so the grid shows what was saved.
                        if (Nummer == "")
                        {
                            Nummer = "0";
                            lvi.SubItems[this.chWert.Index].Text = Nummer;
                        }
                        laufnummer.Nummer = Nummer;
                    }
                    catch (Exception)
                    {
                        // The first column's text (the Bezeichnung) is traced before any failure
                        // here is rethrown as the translated FenvitoIllegalOperationException.
                        System.Diagnostics.Trace.WriteLine(lvi.Text);
                        throw new FenvitoIllegalOperationException(Sprachtools.Translate("Alphanumerische Eingabe bei dieser Nummer nicht zulässig."));
                    }
                }
            }
        }
        #endregion

        #region Speichern
        protected override bool Speichern()
		{
			// Both early returns happen before any grid is written back, so the Laufnummer objects
			// stay unchanged.
			if(!buSpeichern.Enabled)
				return false;
			if(!this.ValidateAllControls(this))
				return false;
            // All six grids are copied into their Laufnummer objects before saving. An exception
            // from SaveListView leaves Speichern uncaught, because the try block covers only Save.
            // Grids already processed keep their written values.
            SaveListView(lvBelegnummern);
            SaveListView(lvVKBelegnummern);
            SaveListView(lvWaWi);
            SaveListView(lvPPS);
            SaveListView(lvFiBu);
            SaveListView(lvLogistik);
			try
			{
				einrichtung.Save();
				return true;
			}
			catch(ApplicationException ae)
			{
				// An ApplicationException from Save is reported to the user, and false tells the
				// caller the save did not happen.
				FenvitoEvents.Notification(ae);
				return false;
			}
		}
        #endregion

		#region Verwerfen
		protected override void Verwerfen()
		{
			// Leaves edit mode on the current einrichtung before Laden replaces it with a freshly
			// fetched one.
			einrichtung.LeaveEditmode();
			// Every grid is cleared because Laden only adds rows. Without this, each row would
			// appear twice.
			this.lvBelegnummern.Items.Clear();
            this.lvVKBelegnummern.Items.Clear();
            this.lvWaWi.Items.Clear();
            this.lvFiBu.Items.Clear();
            this.lvPPS.Items.Clear();
            this.lvLogistik.Items.Clear();
			Laden();
			this.BearbeitenVerlassen(true);
		}
		#endregion

		#region Bearbeiten
		protected override void Bearbeiten()
		{
			// Already in edit mode: the mask is not reloaded again.
			if(einrichtung.Editiermodus)
				return;
			try
			{
				// The mask is reloaded and Editiermodus(true) is called only when edit mode was
				// granted.
				if(einrichtung.QueryEditmode())
				{
					MaskenLaden();
					Editiermodus(true);
				}
			}
			catch(ApplicationException ae)
			{
				FenvitoEvents.Notification(ae);
			}
		}
		#endregion

		#region Datensatz
		/// <summary>
		/// Gives the base form the loaded einrichtung as the record it tracks.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return einrichtung;
			}
		}
		#endregion

		#region UpdateButtons
		protected override void UpdateButtons()
		{
			// Save and Discard are available only while einrichtung reports changes. Edit is
			// available only outside edit mode.
			this.buSpeichern.Enabled = einrichtung.Modified;
			this.buVerwerfen.Enabled = einrichtung.Modified;
			this.buBearbeiten.Enabled = !einrichtung.Editiermodus;
		}
		#endregion

        #region lvBelegnummern_ShowEditControls
        /// <summary>
        /// Runs for all six grids when a row's editors are shown, and adjusts only rows from the
        /// four-column grids.
        /// </summary>
        private void lvBelegnummern_ShowEditControls(ListViewItem lvi)
        {
            // Einkauf and VerkaufAuftrag rows are skipped because their grids have no Alpha column
            // at position 3.
            if ((((Laufnummer)lvi.Tag).Kategorie != NummernKategorie.Einkauf) && (((Laufnummer)lvi.Tag).Kategorie != NummernKategorie.VerkaufAuftrag))
            {
                // Index 3 matches the Alpha column and index 1 the Wert column. The Alpha check
                // box is editable only when the entry allows letters.
                if (!((Laufnummer)lvi.Tag).AllowAlpha)
                {
                    ((FenvitoHyperGrid)lvi.ListView).ColumnControls[3].Enabled = false;
                }
                else
                {
                    ((FenvitoHyperGrid)lvi.ListView).ColumnControls[3].Enabled = true;
                }

                // This reads Alpha from the Laufnummer object, which SaveListView updates only on
                // save, not from the check box text in the row.
                if (((Laufnummer)lvi.Tag).Alpha)
                {
                    ((FenvitoHyperGrid)lvi.ListView).ColumnControls[1].Enabled = false;
                }
                else
                {
                    ((FenvitoHyperGrid)lvi.ListView).ColumnControls[1].Enabled = true;
                }
            }
        }
        #endregion
        #endregion
        #region --- Nested type: LaufnummernComparer ---

        /// <summary>
        /// Orders entries by Index, ascending.
        /// </summary>
        private class LaufnummernComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                Laufnummer l1 = (Laufnummer) x;
                Laufnummer l2 = (Laufnummer) y;
                // Math.Sign turns the difference into -1, 0 or 1. Example: Index 3 against 7 gives
                // -4, so the result is -1 and the first entry sorts first.
                return Math.Sign(l1.Index - l2.Index);
            }
        }
        #endregion

    }
	#endregion

}
