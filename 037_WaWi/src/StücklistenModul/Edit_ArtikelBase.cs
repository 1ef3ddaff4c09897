/*
 * Dialog for editing one bill-of-materials position. The constructor copies the position's
 * quantity, prices, discount, texts, unit, cost centre, cost unit, tax key and storage place into
 * the controls. Validating and Leave handlers keep unit price, discount and total price
 * consistent: quantity and unit-price edits recompute the total, and total edits recompute unit
 * price and discount. ValidateEzPreis_Rabatt ends in Update_LbNegRohertrag, which shows a red
 * warning when the cost price for the quantity exceeds the total. buErweitert toggles an extra
 * panel, and the closing handler records whether the extended view was open.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System;
using WindowsControlLibrary;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using Stammdaten;
using ProjektModul;
using BelegeModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace StücklistenModul
{
	/// <summary>
	/// Most controls are protected or public so derived dialogs and callers can reach them;
	/// gPreisBerechnung and Update_LbNegRohertrag are virtual so derived dialogs can replace the
	/// total and warning logic.
	/// </summary>
	public class Edit_ArtikelBase : ZephirBaseDialog
	{
	    private System.ComponentModel.IContainer components;
	    private System.Windows.Forms.ImageList Bilder;
        protected System.Windows.Forms.ErrorProvider errorProvider1;
        protected WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        protected System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.GroupBox groupBox1;
        protected LagerModul.LagerPicker lagerPicker;
        protected FiBuModul.SteuerschlüsselPicker steuerschlüsselPicker;
        protected FiBuModul.Kostenstelle.KostenstellePicker kostenträgerPicker;
        protected FiBuModul.Kostenstelle.KostenstellePicker kostenstellePicker;
        protected System.Windows.Forms.Button buErweitert;
        protected System.Windows.Forms.Button buAbbrechen;
        protected System.Windows.Forms.Button buOK;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobEinheit;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbBez;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbBez2;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox dtbRabatt;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGPreis;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEzPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel Rabatt;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        protected WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        /// <summary>
        /// Starts hidden and is switched only by Update_LbNegRohertrag.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirLabel lbNegRohertrag;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEKPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbEPMenge;
        /// <summary>
        /// Read-only; the constructor fills it from slpos.EzLohnminuten.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbLohnminuten;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        protected System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox2;
        protected System.Windows.Forms.Button btOK2;
        protected System.Windows.Forms.Button btCancel2;
        protected PositionsObjekteControl_SL posObjCtrl;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        protected ZephirTextBox tbBemerkungen;
        /// <summary>
        /// Shown or hidden together with the cost-price and notes boxes by buErweitert_Click.
        /// </summary>
        protected System.Windows.Forms.Panel panelExtension;

	    protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					// components owns the ImageList and ErrorProvider, which were created with it
					// as their container.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Wires Validating handlers to quantity, discount, total, unit price and cost price, and
		/// Leave handlers to unit price, cost price and the group box, so recalculation runs when
		/// focus moves away. buAbbrechen has CausesValidation off, so cancelling does not trigger
		/// those recalculations.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_ArtikelBase));
			this.Bilder = new System.Windows.Forms.ImageList(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.tabControl1 = new ZephirTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbNegRohertrag = new ZephirLabel();
			this.lbEPMenge = new ZephirLabel();
			this.panelExtension = new System.Windows.Forms.Panel();
			this.zephirLabel3 = new ZephirLabel();
			this.dtbEKPreis = new DecimalTextBox();
			this.zephirLabel2 = new ZephirLabel();
			this.dtbLohnminuten = new DecimalTextBox();
			this.zephirLabel1 = new ZephirLabel();
			this.lagerPicker = new LagerModul.LagerPicker();
			this.label12 = new ZephirLabel();
			this.label8 = new ZephirLabel();
			this.steuerschlüsselPicker = new FiBuModul.SteuerschlüsselPicker();
			this.label17 = new ZephirLabel();
			this.kostenträgerPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label18 = new ZephirLabel();
			this.kostenstellePicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label16 = new ZephirLabel();
			this.tbBemerkungen = new ZephirTextBox();
			this.buErweitert = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.cobEinheit = new EditableComboBox();
			this.tbBez = new ZephirTextBox();
			this.tbBez2 = new ZephirTextBox();
			this.dtbMenge = new DecimalTextBox();
			this.dtbRabatt = new DecimalTextBox();
			this.dtbGPreis = new DecimalTextBox();
			this.dtbEzPreis = new DecimalTextBox();
			this.label9 = new ZephirLabel();
			this.label22 = new ZephirLabel();
			this.label7 = new ZephirLabel();
			this.Rabatt = new ZephirLabel();
			this.label5 = new ZephirLabel();
			this.label4 = new ZephirLabel();
			this.label1 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.label2 = new ZephirLabel();
			this.label6 = new ZephirLabel();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.btOK2 = new System.Windows.Forms.Button();
			this.btCancel2 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.posObjCtrl = new PositionsObjekteControl_SL();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panelExtension.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
			this.Bilder.TransparentColor = System.Drawing.Color.Transparent;
			this.Bilder.Images.SetKeyName(0, "");
			this.Bilder.Images.SetKeyName(1, "");
			this.errorProvider1.ContainerControl = this;
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("3d9a2f7b-60fc-48ea-a4d1-d695379d9787");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Location = new System.Drawing.Point(2, 2);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(655, 382);
			this.tabControl1.TabIndex = 0;
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(647, 354);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Allgemein";
			this.groupBox1.Controls.Add(this.lbNegRohertrag);
			this.groupBox1.Controls.Add(this.lbEPMenge);
			this.groupBox1.Controls.Add(this.panelExtension);
			this.groupBox1.Controls.Add(this.buErweitert);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Controls.Add(this.buOK);
			this.groupBox1.Controls.Add(this.cobEinheit);
			this.groupBox1.Controls.Add(this.tbBez);
			this.groupBox1.Controls.Add(this.tbBez2);
			this.groupBox1.Controls.Add(this.dtbMenge);
			this.groupBox1.Controls.Add(this.dtbRabatt);
			this.groupBox1.Controls.Add(this.dtbGPreis);
			this.groupBox1.Controls.Add(this.dtbEzPreis);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label22);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.Rabatt);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(647, 354);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Artikel";
			this.groupBox1.Leave += new System.EventHandler(this.dtbEzPreis_Leave);
			this.lbNegRohertrag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbNegRohertrag.ForeColor = System.Drawing.Color.Red;
			this.lbNegRohertrag.Location = new System.Drawing.Point(204, 128);
			this.lbNegRohertrag.Name = "lbNegRohertrag";
			this.lbNegRohertrag.Size = new System.Drawing.Size(128, 24);
			this.lbNegRohertrag.TabIndex = 197;
			this.lbNegRohertrag.Text = "Negativer Rohertrag!";
			this.lbNegRohertrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbNegRohertrag.Visible = false;
			this.lbEPMenge.Location = new System.Drawing.Point(228, 72);
			this.lbEPMenge.Name = "lbEPMenge";
			this.lbEPMenge.Size = new System.Drawing.Size(218, 20);
			this.lbEPMenge.TabIndex = 196;
			this.lbEPMenge.Text = "Einzelpreis";
			this.lbEPMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbEPMenge.Visible = false;
			this.panelExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.panelExtension.Controls.Add(this.zephirLabel3);
			this.panelExtension.Controls.Add(this.dtbEKPreis);
			this.panelExtension.Controls.Add(this.zephirLabel2);
			this.panelExtension.Controls.Add(this.dtbLohnminuten);
			this.panelExtension.Controls.Add(this.zephirLabel1);
			this.panelExtension.Controls.Add(this.lagerPicker);
			this.panelExtension.Controls.Add(this.label12);
			this.panelExtension.Controls.Add(this.label8);
			this.panelExtension.Controls.Add(this.steuerschlüsselPicker);
			this.panelExtension.Controls.Add(this.label17);
			this.panelExtension.Controls.Add(this.kostenträgerPicker);
			this.panelExtension.Controls.Add(this.label18);
			this.panelExtension.Controls.Add(this.kostenstellePicker);
			this.panelExtension.Controls.Add(this.label16);
			this.panelExtension.Controls.Add(this.tbBemerkungen);
			this.panelExtension.Location = new System.Drawing.Point(3, 168);
			this.panelExtension.Name = "panelExtension";
			this.panelExtension.Size = new System.Drawing.Size(636, 180);
			this.panelExtension.TabIndex = 195;
			this.zephirLabel3.Location = new System.Drawing.Point(8, 112);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(68, 24);
			this.zephirLabel3.TabIndex = 194;
			this.zephirLabel3.Text = "Notiz";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dtbEKPreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbEKPreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEKPreis.Format = "F2";
			this.dtbEKPreis.Location = new System.Drawing.Point(117, 3);
			this.dtbEKPreis.MaxValue = new decimal(new int[] {
						999999999,
						0,
						0,
						0});
			this.dtbEKPreis.MinValue = new decimal(new int[] {
						999999999,
						0,
						0,
						-2147483648});
			this.dtbEKPreis.Name = "dtbEKPreis";
			this.dtbEKPreis.Size = new System.Drawing.Size(96, 21);
			this.dtbEKPreis.TabIndex = 11;
			this.dtbEKPreis.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			this.dtbEKPreis.Leave += new System.EventHandler(this.dtbEKPreis_Leave);
			this.dtbEKPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbEKPreis_Validating);
			this.zephirLabel2.Location = new System.Drawing.Point(529, 35);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(32, 21);
			this.zephirLabel2.TabIndex = 193;
			this.zephirLabel2.Text = "min";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dtbLohnminuten.BackColor = System.Drawing.Color.Beige;
			this.dtbLohnminuten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLohnminuten.Format = "F1";
			this.dtbLohnminuten.Location = new System.Drawing.Point(449, 35);
			this.dtbLohnminuten.MaxValue = new decimal(new int[] {
						999999999,
						0,
						0,
						0});
			this.dtbLohnminuten.MinValue = new decimal(new int[] {
						999999999,
						0,
						0,
						-2147483648});
			this.dtbLohnminuten.Name = "dtbLohnminuten";
			this.dtbLohnminuten.Protected = true;
			this.dtbLohnminuten.ReadOnly = true;
			this.dtbLohnminuten.Size = new System.Drawing.Size(80, 21);
			this.dtbLohnminuten.TabIndex = 191;
			this.dtbLohnminuten.TabStop = false;
			this.dtbLohnminuten.Value = new decimal(new int[] {
						0,
						0,
						0,
						65536});
			this.zephirLabel1.Location = new System.Drawing.Point(366, 35);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(80, 21);
			this.zephirLabel1.TabIndex = 192;
			this.zephirLabel1.Text = "Lohnminuten";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lagerPicker.LagerAuswahlAusInventur = false;
			this.lagerPicker.Location = new System.Drawing.Point(285, 3);
			this.lagerPicker.Name = "lagerPicker";
			this.lagerPicker.Protected = true;
			this.lagerPicker.Size = new System.Drawing.Size(332, 21);
			this.lagerPicker.TabIndex = 12;
			this.lagerPicker.TabStop = false;
			this.label12.Location = new System.Drawing.Point(237, 3);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 21);
			this.label12.TabIndex = 187;
			this.label12.Text = "Lager";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label8.Location = new System.Drawing.Point(8, 3);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(110, 21);
			this.label8.TabIndex = 186;
			this.label8.Text = "Selbstkostenpreis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.steuerschlüsselPicker.Location = new System.Drawing.Point(93, 83);
			this.steuerschlüsselPicker.Name = "steuerschlüsselPicker";
			this.steuerschlüsselPicker.NullZulässig = false;
			this.steuerschlüsselPicker.Size = new System.Drawing.Size(248, 21);
			this.steuerschlüsselPicker.TabIndex = 15;
			this.label17.Location = new System.Drawing.Point(8, 59);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(80, 21);
			this.label17.TabIndex = 189;
			this.label17.Text = "Kostenträger";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.kostenträgerPicker.KSTNummer = "";
			this.kostenträgerPicker.KSTValidieren = true;
			this.kostenträgerPicker.Location = new System.Drawing.Point(93, 59);
			this.kostenträgerPicker.Name = "kostenträgerPicker";
			this.kostenträgerPicker.Size = new System.Drawing.Size(248, 21);
			this.kostenträgerPicker.TabIndex = 14;
			this.kostenträgerPicker.TextBoxVisible = true;
			this.kostenträgerPicker.Typ = null;
			this.label18.Location = new System.Drawing.Point(8, 83);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 21);
			this.label18.TabIndex = 190;
			this.label18.Text = "StSchl. VK";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.kostenstellePicker.KSTNummer = "";
			this.kostenstellePicker.KSTValidieren = true;
			this.kostenstellePicker.Location = new System.Drawing.Point(93, 35);
			this.kostenstellePicker.Name = "kostenstellePicker";
			this.kostenstellePicker.Size = new System.Drawing.Size(248, 21);
			this.kostenstellePicker.TabIndex = 13;
			this.kostenstellePicker.TextBoxVisible = true;
			this.kostenstellePicker.Typ = null;
			this.label16.Location = new System.Drawing.Point(8, 35);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(80, 21);
			this.label16.TabIndex = 188;
			this.label16.Text = "Kostenstelle";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(92, 112);
			this.tbBemerkungen.MaxLength = 255;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(540, 64);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 195;
			this.buErweitert.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitert.ImageIndex = 1;
			this.buErweitert.ImageList = this.Bilder;
			this.buErweitert.Location = new System.Drawing.Point(366, 128);
			this.buErweitert.Name = "buErweitert";
			this.buErweitert.Size = new System.Drawing.Size(80, 24);
			this.buErweitert.TabIndex = 10;
			this.buErweitert.Text = "Verringern";
			this.buErweitert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(540, 128);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 9;
			this.buAbbrechen.Text = "Abbrechen";
			this.buOK.Location = new System.Drawing.Point(452, 128);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 8;
			this.buOK.Text = "Weiter";
			this.cobEinheit.BackColor = System.Drawing.SystemColors.Window;
			this.cobEinheit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobEinheit.IsReadOnly = false;
			this.cobEinheit.Location = new System.Drawing.Point(96, 96);
			this.cobEinheit.Name = "cobEinheit";
			this.cobEinheit.Size = new System.Drawing.Size(104, 23);
			this.cobEinheit.Sorted = true;
			this.cobEinheit.TabIndex = 4;
			this.tbBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBez.Location = new System.Drawing.Point(300, 23);
			this.tbBez.Name = "tbBez";
			this.tbBez.Size = new System.Drawing.Size(320, 21);
			this.tbBez.TabIndex = 1;
			this.tbBez.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBez_KeyDown);
			this.tbBez2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBez2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBez2.Location = new System.Drawing.Point(300, 48);
			this.tbBez2.Name = "tbBez2";
			this.tbBez2.Size = new System.Drawing.Size(320, 21);
			this.tbBez2.TabIndex = 2;
			this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMenge.Format = "F2";
			this.dtbMenge.Location = new System.Drawing.Point(96, 72);
			this.dtbMenge.MaxValue = new decimal(new int[] {
						999999999,
						0,
						0,
						0});
			this.dtbMenge.MinValue = new decimal(new int[] {
						999999999,
						0,
						0,
						-2147483648});
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(104, 21);
			this.dtbMenge.TabIndex = 3;
			this.dtbMenge.Value = new decimal(new int[] {
						100,
						0,
						0,
						131072});
			this.dtbMenge.Validating += new System.ComponentModel.CancelEventHandler(this.dtbMenge_Validating);
			this.dtbRabatt.BackColor = System.Drawing.SystemColors.Window;
			this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbRabatt.Format = "F3";
			this.dtbRabatt.Location = new System.Drawing.Point(516, 72);
			this.dtbRabatt.MaxValue = new decimal(new int[] {
						100,
						0,
						0,
						0});
			this.dtbRabatt.MinValue = new decimal(new int[] {
						0,
						0,
						0,
						0});
			this.dtbRabatt.Name = "dtbRabatt";
			this.dtbRabatt.Size = new System.Drawing.Size(104, 21);
			this.dtbRabatt.TabIndex = 6;
			this.dtbRabatt.Value = new decimal(new int[] {
						0,
						0,
						0,
						196608});
			this.dtbRabatt.TextChanged += new System.EventHandler(this.dtbRabatt_TextChanged);
			this.dtbRabatt.Validating += new System.ComponentModel.CancelEventHandler(this.dtbRabatt_Validating);
			this.dtbGPreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbGPreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGPreis.Format = "F2";
			this.dtbGPreis.Location = new System.Drawing.Point(516, 96);
			this.dtbGPreis.MaxValue = new decimal(new int[] {
						999999999,
						0,
						0,
						0});
			this.dtbGPreis.MinValue = new decimal(new int[] {
						999999999,
						0,
						0,
						-2147483648});
			this.dtbGPreis.Name = "dtbGPreis";
			this.dtbGPreis.Size = new System.Drawing.Size(104, 21);
			this.dtbGPreis.TabIndex = 7;
			this.dtbGPreis.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			this.dtbGPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbGPreis_Validating);
			this.dtbEzPreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbEzPreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEzPreis.Format = "F2";
			this.dtbEzPreis.Location = new System.Drawing.Point(300, 96);
			this.dtbEzPreis.MaxValue = new decimal(new int[] {
						999999999,
						0,
						0,
						0});
			this.dtbEzPreis.MinValue = new decimal(new int[] {
						999999999,
						0,
						0,
						-2147483648});
			this.dtbEzPreis.Name = "dtbEzPreis";
			this.dtbEzPreis.Size = new System.Drawing.Size(96, 21);
			this.dtbEzPreis.TabIndex = 5;
			this.dtbEzPreis.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			this.dtbEzPreis.Leave += new System.EventHandler(this.dtbEzPreis_Leave);
			this.dtbEzPreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbEzPreis_Validating);
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(620, 96);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(24, 20);
			this.label9.TabIndex = 194;
			this.label9.Text = "€";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label22.Location = new System.Drawing.Point(620, 72);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(16, 20);
			this.label22.TabIndex = 191;
			this.label22.Text = "%";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label7.Location = new System.Drawing.Point(436, 96);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 20);
			this.label7.TabIndex = 180;
			this.label7.Text = "Gesamtpreis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Rabatt.Location = new System.Drawing.Point(468, 72);
			this.Rabatt.Name = "Rabatt";
			this.Rabatt.Size = new System.Drawing.Size(48, 20);
			this.Rabatt.TabIndex = 185;
			this.Rabatt.Text = "Rabatt";
			this.Rabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Location = new System.Drawing.Point(12, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 183;
			this.label5.Text = "Einheit";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Location = new System.Drawing.Point(12, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 21);
			this.label4.TabIndex = 182;
			this.label4.Text = "Menge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(208, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 20);
			this.label1.TabIndex = 181;
			this.label1.Text = "Bezeichnung 2";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Location = new System.Drawing.Point(208, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 21);
			this.label3.TabIndex = 179;
			this.label3.Text = "Bezeichnung 1";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Location = new System.Drawing.Point(12, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 22);
			this.label2.TabIndex = 178;
			this.label2.Text = "ArtikelBase";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label6.Location = new System.Drawing.Point(228, 96);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 20);
			this.label6.TabIndex = 184;
			this.label6.Text = "Einzelpreis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tabPage4.Controls.Add(this.btOK2);
			this.tabPage4.Controls.Add(this.btCancel2);
			this.tabPage4.Controls.Add(this.groupBox2);
			this.tabPage4.Location = new System.Drawing.Point(4, 24);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(647, 354);
			this.tabPage4.TabIndex = 4;
			this.tabPage4.Text = "Serien/Chargen";
			this.btOK2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btOK2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK2.Location = new System.Drawing.Point(464, 324);
			this.btOK2.Name = "btOK2";
			this.btOK2.Size = new System.Drawing.Size(83, 24);
			this.btOK2.TabIndex = 175;
			this.btOK2.Text = "OK";
			this.btCancel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btCancel2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel2.Location = new System.Drawing.Point(553, 324);
			this.btCancel2.Name = "btCancel2";
			this.btCancel2.Size = new System.Drawing.Size(88, 24);
			this.btCancel2.TabIndex = 174;
			this.btCancel2.Text = "Abbrechen";
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.posObjCtrl);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(647, 318);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Objekte";
			this.posObjCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.posObjCtrl.Location = new System.Drawing.Point(3, 16);
			this.posObjCtrl.Name = "posObjCtrl";
			this.posObjCtrl.Protected = false;
			this.posObjCtrl.Size = new System.Drawing.Size(638, 296);
			this.posObjCtrl.TabIndex = 1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(656, 387);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Edit_ArtikelBase";
			this.Text = "Stückliste: ArtikelBase";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Edit_ArtikelBase_Closing);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panelExtension.ResumeLayout(false);
			this.panelExtension.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Fields und Methoden
        /// <summary>
        /// The position being edited; the constructor copies its Objekte into so.
        /// </summary>
        protected StücklistenPosition slpos;
        protected User user;
        protected DB_Connection dbConn;

        protected bool artikelchanging = false;
        /// <summary>
        /// Decimal places for unit prices (ep_nks) and totals (gp_nks); they start at 2 and are
        /// replaced from ZephirEinrichtung in the constructor.
        /// </summary>
        protected int ep_nks = 2;
        protected int gp_nks = 2;

        protected Edit_Form.Daten daten;
        /// <summary>
        /// Read by the closing handler only while the second tab is selected.
        /// </summary>
        protected int erw;

        /// <summary>
        /// Price basis: prices refer to this many units. It is a divisor in Update_LbNegRohertrag,
        /// so a value of 0 throws there.
        /// </summary>
        protected decimal preisProMenge = 1;
        /// <summary>
        /// Cost price at full precision; it starts at 0 and changes only in dtbEKPreis_Leave.
        /// </summary>
        protected decimal skPreis;

        protected SingleObjects so;

	    /// <summary>
	    /// Builds the controls only; slpos, user and dbConn stay null, and preisProMenge stays 1.
	    /// </summary>
	    public Edit_ArtikelBase()
	    {
			InitializeComponent();
		}

		public Edit_ArtikelBase(Benutzerverwaltung.User user, StücklistenPosition StklstPos, Edit_Form.Daten daten)
		{
			// Must run first so every control exists before the position's values are assigned.
			InitializeComponent();
                if(StklstPos.Art == PositionsTyp.Servicelagerausgang)
                {
                    this.lagerPicker.ZulässigeLagerTypen.Add(LagerModul.LagerTyp.Kundenbeistelllager);
                }
                else if(StklstPos.Art == PositionsTyp.Servicelagereingang)
                {
                    this.lagerPicker.ZulässigeLagerTypen.Add(LagerModul.LagerTyp.Lieferantenbeistelllager);
                }
                
			this.dbConn = user.Datenbankverbindung;
            this.user = user;
            this.kostenstellePicker.user = user;
            this.kostenträgerPicker.user = user;
            this.steuerschlüsselPicker.User = user;
            this.lagerPicker.User = user;
			this.daten = daten;
            this.slpos = StklstPos;
            this.so = slpos.Objekte;

			cobEinheit.SetContent("Einheit", dbConn, "einheit", "EINHEITID", "ABEZ");

			ZephirEinrichtung z = ZephirEinrichtung.GetEinrichtung();
			ep_nks = z.EinzelpreiseNKS;
			gp_nks = z.WährungsangabenNKS;
			// Formats use "N" plus the configured decimals; for example, 3 gives "N3", which shows
			// group separators and three decimals.
			this.dtbMenge.Format = "N" + z.MengenangabenNKS;
			string einzelPreisFormat = "N" + z.EinzelpreiseNKS;
			this.dtbEzPreis.Format = einzelPreisFormat;
			this.dtbEKPreis.Format = einzelPreisFormat;

			this.dtbGPreis.Format = "N" + z.WährungsangabenNKS;

            this.dtbLohnminuten.Value = slpos.EzLohnminuten;
			this.preisProMenge = slpos.PreisProMenge;

			this.dtbEzPreis.Value = slpos.Einzelpreis;
            this.dtbEKPreis.Value = slpos.EkPreis;

			this.tbBemerkungen.Text = this.slpos.Beschreibung2;
			this.dtbRabatt.Value = slpos.Rabatt;
			// Set after the discount value so the loaded discount counts as not typed by the user;
			// dtbRabatt_TextChanged sets it back to true.
			this.dtbRabatt.Tag = false;
			this.dtbMenge.Value = this.slpos.Menge;
			this.tbBez.Text = this.slpos.Bezeichnung;
			this.tbBez2.Text = this.slpos.Beschreibung;
			this.cobEinheit.Text = this.slpos.Einheit;
			this.cobEinheit.SelectionLength = 0;

			// With neither a name nor an article number the confirm button stays disabled;
			// otherwise its label changes from "Weiter" to the translated "OK".
			if ((slpos.Bezeichnung == "")
				&& (slpos.Artikelnummer == ""))
			{
				this.buOK.Enabled = false;

			}
			else 
			{
				this.buOK.Text = Sprachtools.Translate("OK");
			}
			

            this.kostenstellePicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
            this.kostenträgerPicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;

            // -1 marks an unset ID; for example, slpos.KostenstelleID -1 takes
            // daten.KostenstelleID instead.
            this.kostenstellePicker.KostenstelleID = slpos.KostenstelleID == -1 ? daten.KostenstelleID : slpos.KostenstelleID;
            this.kostenträgerPicker.KostenstelleID = slpos.KostentraegerID == -1 ? daten.KostenträgerID : slpos.KostentraegerID;

            // Any tax key below 1 falls back to the default from daten.
            this.steuerschlüsselPicker.StSchlID = slpos.StSchl_VK < 1 ? daten.SteuerschlüsselID : slpos.StSchl_VK;

            // A storage place ID of 0 leaves the picker empty.
            if(slpos.LagerplatzID != 0)
            this.lagerPicker.Lagerplatz = LagerModul.LagerManager.GetLagerPlatz(slpos.LagerplatzID);
		}

		private void dtbMenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// true also re-derives unit price and discount from the new total.
			gPreisBerechnung(true);
		}


		private void dtbGPreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateEzPreis_Rabatt();
		}

		private void dtbEzPreis_Leave(object sender, System.EventArgs e)
		{
			// Leave fires before Validating, so after this the Validating handler finds total 0
			// and the derived unit price stays 0.
			if (this.dtbEzPreis.Value == 0) {
				this.dtbRabatt.Value = 0;
				this.dtbGPreis.Value = 0;
			} 
		}

		private void dtbEzPreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A zero unit price is derived back from the total. For example, total 90, discount 10
			// and quantity 3 give 90 / 0.9 / 3 = 33.33. A quantity of zero leaves the price at 0.
			if(dtbEzPreis.Value == 0) {
				decimal rabatt = 0;
				if( dtbMenge.Value != 0) {
					if(dtbRabatt.Value==0) {
						rabatt = dtbGPreis.Value*this.preisProMenge/dtbMenge.Value;
					} else if(dtbRabatt.Value!=100) {
						rabatt = dtbGPreis.Value*this.preisProMenge/(dtbMenge.Value*(1-dtbRabatt.Value/100));
					}
				}
				dtbEzPreis.Value = FMath.Round(rabatt,ep_nks);
			} else {
				// A nonzero unit price is taken as given and the total follows from it.
				dtbGPreis.Value = Stückliste.sCalcGsPreis(dtbEzPreis.Value, this.preisProMenge, this.dtbMenge.Value, this.dtbRabatt.Value);
			}
			ValidateEzPreis_Rabatt();
		}


		private void dtbRabatt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs only if the discount text changed since the last recalculation.
			if(!((bool)dtbRabatt.Tag)) return;
			try {
				gPreisBerechnung(false);
				// The discount is recomputed from unit price, total and quantity. Any exception
				// cancels validation, so focus stays in the box.
				dtbRabatt.Value = Stückliste.sCalcRabatt(dtbEzPreis.Value, this.preisProMenge, dtbGPreis.Value, dtbMenge.Value);
				dtbRabatt.Tag = false;
			} catch(Exception) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Tag 0 expands the dialog to height 412 and 1 collapses it to 219. The tab control and
		/// group box follow at height minus 29 and minus 57; for example, 412 gives 383 and 355.
		/// </summary>
		protected void buErweitert_Click(object sender, System.EventArgs e)
		{
			if((int)(buErweitert.Tag)==0) {
				buErweitert.Tag = 1;
				buErweitert.ImageIndex = 1;
				buErweitert.Text = Sprachtools.Translate("Verringern");
				this.Height = 412;
				this.panelExtension.Visible = true;
				this.dtbEKPreis.Enabled = true;
                this.dtbEKPreis.Focus();
				this.tbBemerkungen.Enabled = true;
			} else {
				buErweitert.Tag = 0;
				buErweitert.ImageIndex = 0;
				buErweitert.Text = Sprachtools.Translate("Erweitern");
				this.Height = 219;
				this.panelExtension.Visible = false;
				this.dtbEKPreis.Enabled = false;
				this.tbBemerkungen.Enabled = false;
			}
			tabControl1.Height = this.Height - 29;
			groupBox1.Height = this.Height - 57;
		}

		private void dtbRabatt_TextChanged(object sender, System.EventArgs e)
		{
			dtbRabatt.Tag = true;
		}

        private void Edit_ArtikelBase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // On the second tab erw decides; otherwise the button's Tag does.
            Edit_Form.EditArtikelExtended = this.tabControl1.SelectedIndex==1 ? erw==1 : (int)(this.buErweitert.Tag)==1;

            // Stores the object list's column layout before the dialog goes away.
            this.posObjCtrl.lvObjekte.SaveListViewColumns();
		}


		private void tbBez_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}

		private void dtbEKPreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Update_LbNegRohertrag();
		}

		private void dtbEKPreis_Leave(object sender, System.EventArgs e)
		{
			// skPreis keeps its full precision unless the user changed the shown rounded value;
			// for example, 1.2345 shown as 1.23 and left unchanged stays 1.2345.
			if(FMath.Round(skPreis, this.ep_nks) != this.dtbEKPreis.Value)
				skPreis = this.dtbEKPreis.Value;
			Update_LbNegRohertrag();
		}

		protected virtual void gPreisBerechnung(bool bFull)
		{
			dtbGPreis.Value = Stückliste.sCalcGsPreis(dtbEzPreis.Value, preisProMenge, this.dtbMenge.Value, this.dtbRabatt.Value);
			// The discount handler passes false, because ValidateEzPreis_Rabatt would replace the
			// discount it is about to compute.
			if (bFull)
				ValidateEzPreis_Rabatt();
		}

        protected virtual void Update_LbNegRohertrag()
		{
            // Example: skPreis 10, preisProMenge 100 and quantity 250 give cost 25.00; a total of
            // 20.00 then shows the warning.
            decimal selbstKosten = System.Math.Round(skPreis / this.preisProMenge * dtbMenge.Value, gp_nks);
            decimal gesamtpreis = System.Math.Round(this.dtbGPreis.Value, gp_nks);

            lbNegRohertrag.Visible = selbstKosten > gesamtpreis;
		}

		/** validiert EzPreis und Rabatt **/
		private void ValidateEzPreis_Rabatt()
		{
			// d receives the recomputed discount by reference; with quantity 0 it stays 0, so both
			// discount and total end at 0.
			decimal d = 0;
			if(dtbMenge.Value == 0) {
				dtbGPreis.Value = 0;
			} else {
				dtbEzPreis.Value = Stückliste.sRecalcEzPr_Rabatt(dtbEzPreis.Value, this.preisProMenge, dtbGPreis.Value, dtbMenge.Value, ref d);
			}
			dtbRabatt.Value = d;
			// Marks the discount as recalculated so dtbRabatt_Validating skips until the user
			// types again.
			dtbRabatt.Tag = false;

			Update_LbNegRohertrag();
		}

        protected void Update_LbEPMenge(bool forceShow)
		{
			if(this.preisProMenge != 1 || forceShow) {
				// Example: preisProMenge 100 with no quantity decimals shows "Einzelpreis pro
				// 100".
				this.lbEPMenge.Text = "Einzelpreis pro "+this.preisProMenge.ToString("N"+ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
				this.lbEPMenge.Visible = true;
			} else
				this.lbEPMenge.Visible = false;
		}
		#endregion
	}
}
