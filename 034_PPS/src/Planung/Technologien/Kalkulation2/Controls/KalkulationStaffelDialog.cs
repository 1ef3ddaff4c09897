/*
 * Modal dialog for editing the quantity tiers of a calculation and the settings used to price
 * them: which cost types to include, surcharge factors, how variable scrap is counted, the
 * material pricing scheme and whether tier prices are listed individually. The constructor
 * requires a calculation object, fills the scheme combo box, creates a default tier from the
 * target quantity when none exist, and loads surcharges and cost flags from the global PPS setup.
 * Assigning TechnologieKalkEinstellungen afterwards overrides those values with
 * technology-specific ones. Tiers are added, edited and deleted through list view events, and each
 * change rebuilds the list from the calculation's collection. A close confirmed with OK is refused
 * while no tier exists; every close that is not refused writes the control values into the
 * calculation, saves it, and copies them into the technology settings object that the caller reads
 * through the properties.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;  using PPS.Planung.Technologien.Kalkulation;
using PPS.Einrichtung;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Summary description for KalkulationStaffelDialog.
	/// </summary>
	public class KalkulationStaffelDialog : WindowsControlLibrary.FenvitoDialog
	{
		#region Control Switches
		/// <summary>
		/// Snapshot of the shared LieferantenAuswahlDialog.PreiseEinzelnChecked value taken in the
		/// constructor; OnClosing compares against it so the shared value is only written when the
		/// user changed the check box.
		/// </summary>
		private bool bStaffelMat = false;
		/// <summary>
		/// Same snapshot for FremdleisterAuswahlDialog.PreiseEinzelnChecked, compared with
		/// cbStaffelFL in OnClosing.
		/// </summary>
		private bool bStaffelFL = false;
		#endregion

        #region Members

        /// <summary>
        /// Calculation whose tiers are edited; the main constructor throws if it is null, and the
        /// tier list, the closing handler and the schema picker all read or write it directly.
        /// </summary>
        private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation = null;
        /// <summary>
        /// Technology-specific settings; stays null until the caller assigns
        /// TechnologieKalkEinstellungen, and the closing handler creates one with mTechnologieID
        /// when it is still null, so after a close it always holds the dialog's final values.
        /// </summary>
        private PPS.Planung.Technologien.Kalkulation.KalkulationsEinstellungen mTechnologieKalkEinstellungen = null;
        /// <summary>
        /// Copied from cbKalkEinstellungenSpeichern when the close goes ahead; only readable
        /// through KalkEinstellungenSpeichern.
        /// </summary>
        private bool mKalkEinstellungenSpeichern = false;
        /// <summary>
        /// Only used as the constructor argument when the closing handler must create a new
        /// KalkulationsEinstellungen, so it has to be set before the dialog closes.
        /// </summary>
        private int mTechnologieID = 0;
        #endregion

        #region WinForm-Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label31;
		private WindowsControlLibrary.FenvitoLabel label30;
		private WindowsControlLibrary.FenvitoLabel label29;
        private WindowsControlLibrary.FenvitoLabel label28;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagMaterial;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagFL;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagLohn;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZuschlagMaschine;
        private WindowsControlLibrary.FenvitoLabel label27;
        private WindowsControlLibrary.FenvitoLabel label26;
        private WindowsControlLibrary.FenvitoLabel label25;
        private WindowsControlLibrary.FenvitoLabel label2;
        private System.Windows.Forms.GroupBox gbKalkulation;
        private WindowsControlLibrary.FenvitoCheckBox cbMaschinen;
        private WindowsControlLibrary.FenvitoCheckBox cbLohnkosten;
        private WindowsControlLibrary.FenvitoCheckBox cbFremdleistung;
        private WindowsControlLibrary.FenvitoCheckBox cbMaterial;
        private Technologien.Kalkulation.KalkSchemaPicker ucKalkSchema;
        private System.Windows.Forms.GroupBox gbStaffeln;
        private WindowsControlLibrary.SpecialControls.EditableListView lvStaffelung;
        private System.Windows.Forms.ColumnHeader chMengeKalkulierte;
        private WindowsControlLibrary.FenvitoCheckBox cbStaffelFL;
        private WindowsControlLibrary.FenvitoCheckBox cbStaffelMat;
        private WindowsControlLibrary.FenvitoComboBox cobKalkulationsSchema;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbAusBezProdmenge;
        private System.Windows.Forms.RadioButton rbAusBezGutmenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge;
        private System.Windows.Forms.GroupBox gbStaffelpreise;
        private WindowsControlLibrary.FenvitoCheckBox cbKalkEinstellungenSpeichern;
        private System.Windows.Forms.GroupBox gbKalkulationsStrategie;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor
		/// geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbStaffeln = new System.Windows.Forms.GroupBox();
            this.ucKalkSchema = new Technologien.Kalkulation.KalkSchemaPicker();
            this.lvStaffelung = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chMengeKalkulierte = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cobKalkulationsSchema = new WindowsControlLibrary.FenvitoComboBox();
            this.cbStaffelFL = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbStaffelMat = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label31 = new WindowsControlLibrary.FenvitoLabel();
            this.label30 = new WindowsControlLibrary.FenvitoLabel();
            this.label29 = new WindowsControlLibrary.FenvitoLabel();
            this.label28 = new WindowsControlLibrary.FenvitoLabel();
            this.tbZuschlagMaterial = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagFL = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagLohn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagMaschine = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label27 = new WindowsControlLibrary.FenvitoLabel();
            this.label26 = new WindowsControlLibrary.FenvitoLabel();
            this.label25 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.gbKalkulation = new System.Windows.Forms.GroupBox();
            this.cbMaterial = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbFremdleistung = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbLohnkosten = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbMaschinen = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbAusBezProdmenge = new System.Windows.Forms.RadioButton();
            this.rbAusBezGutmenge = new System.Windows.Forms.RadioButton();
            this.gbStaffelpreise = new System.Windows.Forms.GroupBox();
            this.cbKalkEinstellungenSpeichern = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbKalkulationsStrategie = new System.Windows.Forms.GroupBox();
            this.gbStaffeln.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbKalkulation.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbStaffelpreise.SuspendLayout();
            this.gbKalkulationsStrategie.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStaffeln
            // 
            this.gbStaffeln.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gbStaffeln.Controls.Add(this.ucKalkSchema);
            this.gbStaffeln.Controls.Add(this.lvStaffelung);
            this.gbStaffeln.Location = new System.Drawing.Point(0, 263);
            this.gbStaffeln.Name = "gbStaffeln";
            this.gbStaffeln.Size = new System.Drawing.Size(384, 211);
            this.gbStaffeln.TabIndex = 1008;
            this.gbStaffeln.TabStop = false;
            this.gbStaffeln.Text = "Staffeln";
            // 
            // ucKalkSchema
            // 
            this.ucKalkSchema.KalkulationSchema = null;
            this.ucKalkSchema.Location = new System.Drawing.Point(6, 16);
            this.ucKalkSchema.Name = "ucKalkSchema";
            this.ucKalkSchema.Size = new System.Drawing.Size(371, 23);
            this.ucKalkSchema.TabIndex = 42;
            this.ucKalkSchema.AuswahlGeändert += new System.EventHandler(this.ucKalkSchema_AuswahlGeändert);
            // 
            // lvStaffelung
            // 
            this.lvStaffelung.AllowColumnReorder = true;
            this.lvStaffelung.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.lvStaffelung.BackColor = System.Drawing.SystemColors.Window;
            this.lvStaffelung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMengeKalkulierte});
            this.lvStaffelung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStaffelung.FullRowSelect = true;
            this.lvStaffelung.GridLines = true;
            this.lvStaffelung.HideSelection = false;
            this.lvStaffelung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
            this.lvStaffelung.Location = new System.Drawing.Point(6, 41);
            this.lvStaffelung.Name = "lvStaffelung";
            this.lvStaffelung.Protected = false;
            this.lvStaffelung.Size = new System.Drawing.Size(372, 164);
            this.lvStaffelung.TabIndex = 43;
            this.lvStaffelung.UseCompatibleStateImageBehavior = false;
            this.lvStaffelung.View = System.Windows.Forms.View.Details;
            this.lvStaffelung.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelung_ItemLöschen);
            this.lvStaffelung.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelung_ItemHinzufügen);
            this.lvStaffelung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelung_ItemBearbeiten);
            // 
            // chMengeKalkulierte
            // 
            this.chMengeKalkulierte.Text = "zu kalkulierende Menge";
            this.chMengeKalkulierte.Width = 364;
            // 
            // cobKalkulationsSchema
            // 
            this.cobKalkulationsSchema.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cobKalkulationsSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKalkulationsSchema.FormattingEnabled = true;
            this.cobKalkulationsSchema.Location = new System.Drawing.Point(8, 20);
            this.cobKalkulationsSchema.MaxDropDownItems = 7;
            this.cobKalkulationsSchema.Name = "cobKalkulationsSchema";
            this.cobKalkulationsSchema.Size = new System.Drawing.Size(366, 23);
            this.cobKalkulationsSchema.TabIndex = 46;
            // 
            // cbStaffelFL
            // 
            this.cbStaffelFL.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbStaffelFL.Location = new System.Drawing.Point(8, 36);
            this.cbStaffelFL.Name = "cbStaffelFL";
            this.cbStaffelFL.Size = new System.Drawing.Size(369, 21);
            this.cbStaffelFL.TabIndex = 45;
            this.cbStaffelFL.Text = "Staffelpreise für Fremdleistungen einzeln auflisten";
            this.toolTip.SetToolTip(this.cbStaffelFL, "Berechnung der Materialkosten");
            // 
            // cbStaffelMat
            // 
            this.cbStaffelMat.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbStaffelMat.Location = new System.Drawing.Point(8, 16);
            this.cbStaffelMat.Name = "cbStaffelMat";
            this.cbStaffelMat.Size = new System.Drawing.Size(369, 21);
            this.cbStaffelMat.TabIndex = 44;
            this.cbStaffelMat.Text = "Staffelpreise für Material einzeln auflisten";
            this.toolTip.SetToolTip(this.cbStaffelMat, "Berechnung der Materialkosten");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.tbZuschlagMaterial);
            this.groupBox1.Controls.Add(this.tbZuschlagFL);
            this.groupBox1.Controls.Add(this.tbZuschlagLohn);
            this.groupBox1.Controls.Add(this.tbZuschlagMaschine);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(178, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 120);
            this.groupBox1.TabIndex = 1007;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zuschlagsfaktoren";
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(176, 88);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(16, 24);
            this.label31.TabIndex = 43;
            this.label31.Text = "%";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(176, 64);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(16, 24);
            this.label30.TabIndex = 42;
            this.label30.Text = "%";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(176, 40);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(16, 24);
            this.label29.TabIndex = 41;
            this.label29.Text = "%";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(176, 16);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(16, 24);
            this.label28.TabIndex = 40;
            this.label28.Text = "%";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZuschlagMaterial
            // 
            this.tbZuschlagMaterial.Location = new System.Drawing.Point(112, 88);
            this.tbZuschlagMaterial.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZuschlagMaterial.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZuschlagMaterial.Name = "tbZuschlagMaterial";
            this.tbZuschlagMaterial.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagMaterial.TabIndex = 39;
            this.toolTip.SetToolTip(this.tbZuschlagMaterial, "Zuschlagsfaktor Material");
            this.tbZuschlagMaterial.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagFL
            // 
            this.tbZuschlagFL.Location = new System.Drawing.Point(112, 64);
            this.tbZuschlagFL.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZuschlagFL.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZuschlagFL.Name = "tbZuschlagFL";
            this.tbZuschlagFL.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagFL.TabIndex = 38;
            this.toolTip.SetToolTip(this.tbZuschlagFL, "Zuschlagsfaktor Fremdleistung");
            this.tbZuschlagFL.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagLohn
            // 
            this.tbZuschlagLohn.Location = new System.Drawing.Point(112, 40);
            this.tbZuschlagLohn.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZuschlagLohn.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZuschlagLohn.Name = "tbZuschlagLohn";
            this.tbZuschlagLohn.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagLohn.TabIndex = 37;
            this.toolTip.SetToolTip(this.tbZuschlagLohn, "Zuschlagsfaktor Lohn");
            this.tbZuschlagLohn.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagMaschine
            // 
            this.tbZuschlagMaschine.Location = new System.Drawing.Point(112, 16);
            this.tbZuschlagMaschine.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZuschlagMaschine.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZuschlagMaschine.Name = "tbZuschlagMaschine";
            this.tbZuschlagMaschine.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagMaschine.TabIndex = 36;
            this.toolTip.SetToolTip(this.tbZuschlagMaschine, "Zuschlagsfaktor Maschine");
            this.tbZuschlagMaschine.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(16, 88);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(88, 24);
            this.label27.TabIndex = 35;
            this.label27.Text = "Material";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(16, 64);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(96, 24);
            this.label26.TabIndex = 34;
            this.label26.Text = "Fremdleistung";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(16, 40);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(72, 24);
            this.label25.TabIndex = 33;
            this.label25.Text = "Lohn";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 24);
            this.label2.TabIndex = 32;
            this.label2.Text = "Maschine";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKalkulation
            // 
            this.gbKalkulation.Controls.Add(this.cbMaterial);
            this.gbKalkulation.Controls.Add(this.cbFremdleistung);
            this.gbKalkulation.Controls.Add(this.cbLohnkosten);
            this.gbKalkulation.Controls.Add(this.cbMaschinen);
            this.gbKalkulation.Location = new System.Drawing.Point(0, 8);
            this.gbKalkulation.Name = "gbKalkulation";
            this.gbKalkulation.Size = new System.Drawing.Size(176, 120);
            this.gbKalkulation.TabIndex = 1008;
            this.gbKalkulation.TabStop = false;
            this.gbKalkulation.Text = "Kalkulation berechnen für";
            // 
            // cbMaterial
            // 
            this.cbMaterial.Checked = true;
            this.cbMaterial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaterial.Location = new System.Drawing.Point(8, 88);
            this.cbMaterial.Name = "cbMaterial";
            this.cbMaterial.Size = new System.Drawing.Size(160, 21);
            this.cbMaterial.TabIndex = 3;
            this.cbMaterial.Text = "Materialkosten";
            this.toolTip.SetToolTip(this.cbMaterial, "Berechnung der Materialkosten");
            // 
            // cbFremdleistung
            // 
            this.cbFremdleistung.Checked = true;
            this.cbFremdleistung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFremdleistung.Location = new System.Drawing.Point(8, 64);
            this.cbFremdleistung.Name = "cbFremdleistung";
            this.cbFremdleistung.Size = new System.Drawing.Size(160, 21);
            this.cbFremdleistung.TabIndex = 2;
            this.cbFremdleistung.Text = "Fremdleistungskosten";
            this.toolTip.SetToolTip(this.cbFremdleistung, "Berechnung der Fremdleistungskosten");
            // 
            // cbLohnkosten
            // 
            this.cbLohnkosten.Checked = true;
            this.cbLohnkosten.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLohnkosten.Location = new System.Drawing.Point(8, 40);
            this.cbLohnkosten.Name = "cbLohnkosten";
            this.cbLohnkosten.Size = new System.Drawing.Size(160, 21);
            this.cbLohnkosten.TabIndex = 1;
            this.cbLohnkosten.Text = "Lohnkosten";
            this.toolTip.SetToolTip(this.cbLohnkosten, "Berechnung von Lohnkosten");
            // 
            // cbMaschinen
            // 
            this.cbMaschinen.Checked = true;
            this.cbMaschinen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaschinen.Location = new System.Drawing.Point(8, 16);
            this.cbMaschinen.Name = "cbMaschinen";
            this.cbMaschinen.Size = new System.Drawing.Size(160, 21);
            this.cbMaschinen.TabIndex = 0;
            this.cbMaschinen.Text = "Maschinenkosten";
            this.toolTip.SetToolTip(this.cbMaschinen, "Berechnung von Maschinenkosten");
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox2.Controls.Add(this.rbAusBezProdmenge);
            this.groupBox2.Controls.Add(this.rbAusBezGutmenge);
            this.groupBox2.Location = new System.Drawing.Point(0, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(384, 47);
            this.groupBox2.TabIndex = 1006;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Berechnung variabler Ausschuss";
            // 
            // rbAusBezProdmenge
            // 
            this.rbAusBezProdmenge.AutoSize = true;
            this.rbAusBezProdmenge.Location = new System.Drawing.Point(184, 18);
            this.rbAusBezProdmenge.Name = "rbAusBezProdmenge";
            this.rbAusBezProdmenge.Size = new System.Drawing.Size(194, 19);
            this.rbAusBezProdmenge.TabIndex = 40;
            this.rbAusBezProdmenge.Text = "abzügl. von Produktionsmenge";
            this.rbAusBezProdmenge.UseVisualStyleBackColor = true;
            // 
            // rbAusBezGutmenge
            // 
            this.rbAusBezGutmenge.AutoSize = true;
            this.rbAusBezGutmenge.Checked = true;
            this.rbAusBezGutmenge.Location = new System.Drawing.Point(9, 18);
            this.rbAusBezGutmenge.Name = "rbAusBezGutmenge";
            this.rbAusBezGutmenge.Size = new System.Drawing.Size(138, 19);
            this.rbAusBezGutmenge.TabIndex = 40;
            this.rbAusBezGutmenge.TabStop = true;
            this.rbAusBezGutmenge.Text = "zuzügl. zu Gutmenge";
            this.rbAusBezGutmenge.UseVisualStyleBackColor = true;
            // 
            // gbStaffelpreise
            // 
            this.gbStaffelpreise.Controls.Add(this.cbStaffelMat);
            this.gbStaffelpreise.Controls.Add(this.cbStaffelFL);
            this.gbStaffelpreise.Location = new System.Drawing.Point(0, 480);
            this.gbStaffelpreise.Name = "gbStaffelpreise";
            this.gbStaffelpreise.Size = new System.Drawing.Size(384, 59);
            this.gbStaffelpreise.TabIndex = 1009;
            this.gbStaffelpreise.TabStop = false;
            this.gbStaffelpreise.Text = "Staffelpreise";
            // 
            // cbKalkEinstellungenSpeichern
            // 
            this.cbKalkEinstellungenSpeichern.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbKalkEinstellungenSpeichern.Location = new System.Drawing.Point(8, 237);
            this.cbKalkEinstellungenSpeichern.Name = "cbKalkEinstellungenSpeichern";
            this.cbKalkEinstellungenSpeichern.Size = new System.Drawing.Size(369, 21);
            this.cbKalkEinstellungenSpeichern.TabIndex = 1010;
            this.cbKalkEinstellungenSpeichern.Text = "Kalkulations-Einstellungen technologiebezogen speichern";
            this.toolTip.SetToolTip(this.cbKalkEinstellungenSpeichern, "Berechnung der Materialkosten");
            // 
            // gbKalkulationsStrategie
            // 
            this.gbKalkulationsStrategie.Controls.Add(this.cobKalkulationsSchema);
            this.gbKalkulationsStrategie.Location = new System.Drawing.Point(0, 181);
            this.gbKalkulationsStrategie.Name = "gbKalkulationsStrategie";
            this.gbKalkulationsStrategie.Size = new System.Drawing.Size(384, 52);
            this.gbKalkulationsStrategie.TabIndex = 1011;
            this.gbKalkulationsStrategie.TabStop = false;
            this.gbKalkulationsStrategie.Text = "Kalkulationsstrategie";
            // 
            // KalkulationStaffelDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(385, 581);
            this.Controls.Add(this.gbKalkulationsStrategie);
            this.Controls.Add(this.cbKalkEinstellungenSpeichern);
            this.Controls.Add(this.gbStaffelpreise);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbKalkulation);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbStaffeln);
            this.Name = "KalkulationStaffelDialog";
            this.Text = "Kalkulationstaffeleingabe";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.KalkulationStaffelDialog_Closing);
            this.Controls.SetChildIndex(this.gbStaffeln, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gbKalkulation, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.gbStaffelpreise, 0);
            this.Controls.SetChildIndex(this.cbKalkEinstellungenSpeichern, 0);
            this.Controls.SetChildIndex(this.gbKalkulationsStrategie, 0);
            this.gbStaffeln.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbKalkulation.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbStaffelpreise.ResumeLayout(false);
            this.gbKalkulationsStrategie.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        #endregion

        #region Eventhandlers and EventRaisers
        /// <summary>
        /// Re-entrancy guard for ucKalkSchema_AuswahlGeändert: cleared while the handler runs so a
        /// nested raise of the event returns at once.
        /// </summary>
        private bool ucKalkSchema_AuswahlGeändert_Active = true;
        #endregion

        #region Konstruktor

        /// <summary>
        /// Parameterless form with only the designer layout: no calculation is attached, so the
        /// tier list and closing handler have no object to work on.
        /// </summary>
        public KalkulationStaffelDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Maps each of the eight supported schemes to its fixed combo box position (EKP 0,
        /// EKPManuell 1, EKPDurchschnitt 2, BilligsterAnbieter 3, FesterAnbieter 4, Hauptlieferant
        /// 5, Lagerdurchschnitt 6, MinimaleLieferzeit 7); any other value gives -1, which clears
        /// the selection when assigned to SelectedIndex.
        /// </summary>
        private int KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema kalkulationsSchema)
        {
            if (kalkulationsSchema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
                return 3;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter)
                return 4;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
                return 6;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.Hauptlieferant)
                return 5;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
                return 7;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
                return 2;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPManuell)
                return 1;
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKP)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Exact inverse of KalkulationsSchemaInIndex for positions 0 to 7; -1 (nothing selected)
        /// or any other position gives Unbekannt.
        /// </summary>
        private PPSEinrichtungKalkSchema IndexInKalkulationsSchema(int index)
        {
            if (index == 3)
                return PPSEinrichtungKalkSchema.BilligsterAnbieter;
            else if (index == 4)
                return PPSEinrichtungKalkSchema.FesterAnbieter;
            else if (index == 6)
                return PPSEinrichtungKalkSchema.Lagerdurchschnitt;
            else if (index == 5)
                return PPSEinrichtungKalkSchema.Hauptlieferant;
            else if (index == 7)
                return PPSEinrichtungKalkSchema.MinimaleLieferzeit;
            else if (index == 2)
                return PPSEinrichtungKalkSchema.EKPDurchschnitt;
            else if (index == 1)
                return PPSEinrichtungKalkSchema.EKPManuell;
            else if (index == 0)
                return PPSEinrichtungKalkSchema.EKP;
            else
                return PPSEinrichtungKalkSchema.Unbekannt;
        }

        /// <summary>
        /// The optional sollmenge replaces the designer field only when non-null, and a non-null
        /// target quantity is what allows lvStaffelungFüllen to create a default tier for an empty
        /// calculation.
        /// </summary>
        public KalkulationStaffelDialog(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge)
		{
			InitializeComponent();

            // Items are inserted in ascending index order so each Insert lands at the current end;
            // inserting, for example, Hauptlieferant at 5 while only four items exist would throw.
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKP), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKP));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKPManuell), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPManuell));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKPDurchschnitt), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPDurchschnitt));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.BilligsterAnbieter), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.BilligsterAnbieter));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.FesterAnbieter), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.FesterAnbieter));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.Hauptlieferant), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Hauptlieferant));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.Lagerdurchschnitt), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Lagerdurchschnitt));
            cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.MinimaleLieferzeit), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.MinimaleLieferzeit));
            // The handler is attached before the initial selection is set, so the assignment on
            // the next line already updates the enabled state of cbStaffelMat.
            cobKalkulationsSchema.SelectedIndexChanged += new EventHandler(cobKalkulationsSchema_SelectedIndexChanged);
            // The global setup's scheme is the initial choice;
            // LadeParameterVonTechnologieKalkEinstellungen may replace it later.
            cobKalkulationsSchema.SelectedIndex = KalkulationsSchemaInIndex(PPSEinrichtung.GetEinrichtung().GetPPSKalkulationsSchema());
                        
			if (kalkulation != null)
				this.kalkulation = kalkulation;
			else 			
				throw new System.ApplicationException(Sprachtools.Translate("Kalkulationsobjekt ist nicht initialisiert!"));
			
			if (sollmenge != null)
				this.sollmenge = sollmenge;

			// Order matters: Init sets the text box ranges and format before
			// ZuschlagsFaktorenLaden assigns values, and SetColumnTypes runs before the list is
			// filled.
			Init();
			SetColumnTypes();
			lvStaffelungFüllen();
			ZuschlagsFaktorenLaden();
            ucKalkSchema.Focus();
            ucKalkSchema.Select();

            
           if (kalkulation == null)
                rbAusBezGutmenge.Checked = !PPSEinrichtung.GetEinrichtung().AusschussNachProduktionsmenge;
            else
                rbAusBezGutmenge.Checked = !kalkulation.AusschussNachProduktionsmenge;
            // Sets the second radio button explicitly so both reflect the calculation's flag
            // regardless of the automatic grouping.
            rbAusBezProdmenge.Checked = !rbAusBezGutmenge.Checked;

            // Both tier-price check boxes start from values shared with the supplier and
            // subcontractor selection dialogs, and the originals are kept for comparison in
            // OnClosing.
            bStaffelMat = Einkauf.LieferantenAuswahlDialog.PreiseEinzelnChecked;
            bStaffelFL = Verkauf.FremdleisterAuswahlDialog.PreiseEinzelnChecked;
            cbStaffelFL.Checked = bStaffelFL;
            cbStaffelMat.Checked = bStaffelMat;
        }

        /// <summary>
        /// True means variable scrap is deducted from the production quantity; false means it is
        /// added to the good quantity.
        /// </summary>
        public bool AusschussNachProduktionsmenge
        {
            get
            {
                return rbAusBezProdmenge.Checked;
            }
            set
            {
                // Only acts on a real change; the good-quantity button is cleared first so the
                // pair never shows the same state once both lines have run.
                if (value != rbAusBezProdmenge.Checked)
                {
                    rbAusBezGutmenge.Checked = !value;
                    rbAusBezProdmenge.Checked = value;
                }
            }
        }

        /// <summary>
        /// Individual material tier prices only apply to the fixed-supplier scheme, so cbStaffelMat
        /// is enabled for FesterAnbieter and disabled for every other choice, including no
        /// selection.
        /// </summary>
        private void cobKalkulationsSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbStaffelMat.Enabled = (IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex) == PPSEinrichtungKalkSchema.FesterAnbieter);
        }
        #endregion
        #region Properties
        public bool MaschinenKosten
        {
            get{return cbMaschinen.Checked;}
            set{cbMaschinen.Checked = value;}
        }
        public bool LohnKosten
        {
            get { return cbLohnkosten.Checked; }
            set { cbLohnkosten.Checked = value; }
        }
        public bool FremdleistungsKosten
        {
            get { return cbFremdleistung.Checked; }
            set { cbFremdleistung.Checked = value; }
        }
        public bool MaterialKosten
        {
            get { return cbMaterial.Checked; }
            set { cbMaterial.Checked = value; }
        }
        /// <summary>
        /// Read-only; gives Unbekannt when the combo box has no selection.
        /// </summary>
        public PPSEinrichtungKalkSchema KalkulationsSchema
        {
            get { return IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex); }
        }
        /// <summary>
        /// The setter immediately pushes the new settings into the controls, overriding the global
        /// defaults loaded by the constructor, so it should be assigned after construction and
        /// before the dialog is shown.
        /// </summary>
        public PPS.Planung.Technologien.Kalkulation.KalkulationsEinstellungen TechnologieKalkEinstellungen
        {
            get { return mTechnologieKalkEinstellungen; }
            set 
            { 
                mTechnologieKalkEinstellungen = value;
                LadeParameterVonTechnologieKalkEinstellungen();
            }
        }
        public int TechnologieID
        {
            get { return mTechnologieID; }
            set { mTechnologieID = value; }
        }
        /// <summary>
        /// Reflects cbKalkEinstellungenSpeichern only as of the last close that went ahead; stays
        /// false before that.
        /// </summary>
        public bool KalkEinstellungenSpeichern
        {
            get { return mKalkEinstellungenSpeichern; }
        }
        #endregion

        #region private Methoden
        /// <summary>
        /// Limits every surcharge box to 0 through 999 (9990 / 10 = 999.0) and shows four decimals
        /// with the n4 format, replacing the designer ranges.
        /// </summary>
        private void Init()
		{
			tbZuschlagMaterial.MinValue = 0 / (decimal)10; 
			tbZuschlagMaschine.MinValue = 0 / (decimal)10;
			tbZuschlagLohn.MinValue = 0 / (decimal)10;
			tbZuschlagFL.MinValue = 0 / (decimal)10;

			tbZuschlagMaterial.MaxValue = 9990 / (decimal)10;
			tbZuschlagMaschine.MaxValue = 9990 / (decimal)10;
			tbZuschlagLohn.MaxValue = 9990 / (decimal)10;
			tbZuschlagFL.MaxValue = 9990 / (decimal)10;
			// Formatdefinitionen
			tbZuschlagMaterial.Format = "n4";
			tbZuschlagMaschine.Format = "n4";
			tbZuschlagLohn.Format = "n4";
			tbZuschlagFL.Format = "n4";
		}

        /// <summary>
        /// The save check box is cleared first, so with null settings it stays unchecked and every
        /// other control keeps its current value; with settings it is checked and all cost flags,
        /// surcharges, scheme and scrap mode are overwritten.
        /// </summary>
        private void LadeParameterVonTechnologieKalkEinstellungen()
        {
            cbKalkEinstellungenSpeichern.Checked = false;
            if (mTechnologieKalkEinstellungen != null)
            {
                cbKalkEinstellungenSpeichern.Checked = true;
                cobKalkulationsSchema.SelectedIndex = KalkulationsSchemaInIndex(mTechnologieKalkEinstellungen.KalkulationsSchema);
                tbZuschlagMaschine.Value = mTechnologieKalkEinstellungen.MaschineZuschlag;
                tbZuschlagMaterial.Value = mTechnologieKalkEinstellungen.MaterialZuschlag;
                tbZuschlagLohn.Value = mTechnologieKalkEinstellungen.LohnZuschlag;
                tbZuschlagFL.Value = mTechnologieKalkEinstellungen.FremdleistungZuschlag;
                cbMaschinen.Checked = mTechnologieKalkEinstellungen.MaschineFlag;
                cbMaterial.Checked = mTechnologieKalkEinstellungen.MaterialFlag;
                cbLohnkosten.Checked = mTechnologieKalkEinstellungen.LohnFlag;
                cbFremdleistung.Checked = mTechnologieKalkEinstellungen.FremdleistungFlag;
                rbAusBezGutmenge.Checked = !mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge;
                rbAusBezProdmenge.Checked = mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge;
            }
        }

		private void UpdateControls()
		{
		}
		
		/// <summary>
		/// The single quantity column is set to the EditFixed column type.
		/// </summary>
		private void SetColumnTypes()
		{
			// Staffelliste
			this.lvStaffelung.SetColumnTypes(new WindowsControlLibrary.FenvitoColumnTypes[]{FenvitoColumnTypes.EditFixed});
			
		}

		/// <summary>
		/// Rebuilds the list from the calculation's tier collection. When the collection is empty
		/// and a target quantity exists, a default tier starting at that quantity is created and
		/// saved first, so a fresh calculation always opens with one tier.
		/// </summary>
		private void lvStaffelungFüllen()
		{
			if (kalkulation.KalkulationCollection.Count == 0 && sollmenge != null)
			{
				// Default-Staffel angelegen
				KalkMengenStaffel staffel = new KalkMengenStaffel(kalkulation.KalkulationCollection, kalkulation);
				staffel.MengeAb = sollmenge;
				staffel.Save();
				lvStaffelung.Empty();
				ListViewItem item = new ListViewItem(new string[lvStaffelung.Columns.Count]);
				// The quantity is formatted with the configured number of decimals; with
				// MengenAngabenNKS_PPS = 2 the format string is n2, so 1500 shows as 1,500.00 in
				// an English culture.
				item.SubItems[this.chMengeKalkulierte.Index].Text = staffel.MengeAb.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				// The tier object is kept in Tag; the edit and delete handlers read it back from
				// the selected item.
				item.Tag = staffel;
				lvStaffelung.Items.Add(item);
			}
			else if (kalkulation != null)
			{
				lvStaffelung.Empty();
				foreach (KalkMengenStaffel staffel in this.kalkulation.KalkulationCollection)
				{
					ListViewItem item = new ListViewItem(new string[lvStaffelung.Columns.Count]);
					item.SubItems[this.chMengeKalkulierte.Index].Text = staffel.MengeAb.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
					item.Tag = staffel;
					lvStaffelung.Items.Add(item);
				}
			}
			// Sorted by the quantity column after every rebuild, so the tiers appear in order of
			// their start quantity whatever the collection order.
			lvStaffelung.SortBy(chMengeKalkulierte.Index, true);
		}
		
		/// <summary>
		/// Loads the surcharges and cost-type flags from the global PPS setup; runs in the
		/// constructor, so technology settings assigned later take precedence.
		/// </summary>
		private void ZuschlagsFaktorenLaden()
		{
			PPS.Einrichtung.PPSEinrichtung einrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();

			tbZuschlagMaschine.Value = einrichtung.MaschineZuschlag;
			tbZuschlagMaterial.Value = einrichtung.MaterialZuschlag;
			tbZuschlagLohn.Value = einrichtung.LohnZuschlag;
			tbZuschlagFL.Value = einrichtung.FremdleistungZuschlag;

			cbMaschinen.Checked = einrichtung.MaschinenKosten;
			cbLohnkosten.Checked = einrichtung.LohnKosten;
			cbFremdleistung.Checked = einrichtung.FremdleistungsKosten;
			cbMaterial.Checked = einrichtung.MaterialKosten;
		}

		/// <summary>
		/// Opens the tier dialog for a new tier (null tier argument) again and again while the user
		/// confirms with OK, refreshing the list after each one, so several tiers can be entered in
		/// a row; Cancel ends the loop.
		/// </summary>
		private void lvStaffelung_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
            PPS.Planung.Technologien.Kalkulation.MengenStaffelZuoDlg dlg = new PPS.Planung.Technologien.Kalkulation.MengenStaffelZuoDlg(null, kalkulation);

			while (dlg.ShowDialog() == DialogResult.OK)
			{
				lvStaffelungFüllen();
                dlg = new PPS.Planung.Technologien.Kalkulation.MengenStaffelZuoDlg(null, kalkulation);
			}
		}

		/// <summary>
		/// Only the first selected item is edited; the list is rebuilt only when the tier dialog
		/// returns OK.
		/// </summary>
		private void lvStaffelung_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (lvStaffelung.SelectedItems.Count > 0)
			{
                PPS.Planung.Technologien.Kalkulation.MengenStaffelZuoDlg dlg = new PPS.Planung.Technologien.Kalkulation.MengenStaffelZuoDlg((PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel)lvStaffelung.SelectedItems[0].Tag, kalkulation);
                if (dlg.ShowDialog() == DialogResult.OK)
                    lvStaffelungFüllen();
			}
		}

		/// <summary>
		/// Also called from ProcessCmdKey with null arguments, which is fine because neither
		/// argument is read.
		/// </summary>
		private void lvStaffelung_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (lvStaffelung.SelectedItems.Count > 0)
			{
                if (lvStaffelung.SelectedItems[0].Tag != null)
                {
                    try
                    {
                        // Confirmation dialog with its do-not-show-again box hidden; only Yes
                        // removes the tier.
                        WindowsControlLibrary.FenvitoNichtMehrAnzeigenDlg dlg = new WindowsControlLibrary.FenvitoNichtMehrAnzeigenDlg(false, 
                            Sprachtools.Translate("Wollen Sie diesen Eintrag wirklich löschen?"), 
                            Sprachtools.Translate("Wirklich löschen?"), 
                            MessageBoxButtons.YesNo);
                            dlg.CheckBoxVisible = false;

                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                        {
                            kalkulation.RemoveStaffel((PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel)lvStaffelung.SelectedItems[0].Tag);
                            lvStaffelungFüllen();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors during confirmation or removal are reported through the shared
                        // notification channel instead of propagating, so the dialog stays open.
                        FenvitoEvents.Notification(ex);
                    }
                }
			}
		}

		/// <summary>
		/// Raised from base.OnClosing. A close confirmed with OK is cancelled while the calculation
		/// has no tier; every other close writes the surcharges, cost flags and scrap mode into the
		/// calculation and saves it.
		/// </summary>
		private void KalkulationStaffelDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && kalkulation.KalkulationCollection.Count== 0)
			{
				MessageBox.Show(Sprachtools.Translate("Es wird mindestens eine Staffel benötigt!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
			}
			else
			{
				kalkulation.FaktorRessourcen		= tbZuschlagMaschine.Value;
				kalkulation.FaktorMaterial			= tbZuschlagMaterial.Value;
				kalkulation.FaktorPersonal			= tbZuschlagLohn.Value;
                kalkulation.FaktorFremdleistung		= tbZuschlagFL.Value;
				kalkulation.MaterialKosten			= cbMaterial.Checked;
				kalkulation.LohnKosten				= cbLohnkosten.Checked;
				kalkulation.FremdleistungsKosten	= cbFremdleistung.Checked;
				kalkulation.MaschinenKosten			= cbMaschinen.Checked;
                kalkulation.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
      			kalkulation.Save();

                // A settings object for mTechnologieID is created when the caller supplied none,
                // so TechnologieKalkEinstellungen is non-null after this branch; this method fills
                // it but does not save it.
                if (mTechnologieKalkEinstellungen == null)
                    mTechnologieKalkEinstellungen = new KalkulationsEinstellungen(mTechnologieID);

                mTechnologieKalkEinstellungen.MaschineZuschlag = tbZuschlagMaschine.Value;
                mTechnologieKalkEinstellungen.MaterialZuschlag = tbZuschlagMaterial.Value;
                mTechnologieKalkEinstellungen.LohnZuschlag = tbZuschlagLohn.Value;
                mTechnologieKalkEinstellungen.FremdleistungZuschlag = tbZuschlagFL.Value;
                mTechnologieKalkEinstellungen.MaschineFlag = cbMaschinen.Checked;
                mTechnologieKalkEinstellungen.MaterialFlag = cbMaterial.Checked;
                mTechnologieKalkEinstellungen.LohnFlag = cbLohnkosten.Checked;
                mTechnologieKalkEinstellungen.FremdleistungFlag = cbFremdleistung.Checked;
                mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
                mTechnologieKalkEinstellungen.KalkulationsSchema = IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex);

                // The caller reads this flag to decide whether the technology settings are to be
                // kept.
                mKalkEinstellungenSpeichern = cbKalkEinstellungenSpeichern.Checked;
            }
		}
        #endregion

        #region private EventsAndStyff
        /// <summary>
        /// Applying a schema from the picker replaces the calculation's tier data: the list is
        /// cleared, the schema's Staffelnummer is set to its Nummer as text, the schema is copied
        /// into the calculation and the list is rebuilt from the result.
        /// </summary>
        private void ucKalkSchema_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!ucKalkSchema_AuswahlGeändert_Active)
                return;
            ucKalkSchema_AuswahlGeändert_Active = false;

            // Moves focus away from the picker to the inherited OK button before the list is
            // changed.
            this.OkButton.Focus();
            this.lvStaffelung.Refresh();
            if (ucKalkSchema.KalkulationSchema != null)
            {
                lvStaffelung.Empty();
                ucKalkSchema.KalkulationSchema.Staffelnummer = ucKalkSchema.KalkulationSchema.Nummer.ToString();
                ucKalkSchema.KalkulationSchema.CopyTo(kalkulation);
                lvStaffelungFüllen();
            }
            this.lvStaffelung.Refresh();

            ucKalkSchema_AuswahlGeändert_Active = true;
        }

        /// <summary>
        /// Delete is handled for the whole dialog and goes to deleting the selected tier, except
        /// while a surcharge factor text box has the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks the key as handled, so the Delete key never reaches the focused
            // control outside the surcharge group.
            if (keyData == Keys.Delete && !groupBox1.ContainsFocus)
            {
                lvStaffelung_ItemLöschen(null, null);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs before base.OnClosing raises the Closing event, so the shared tier-price flags are
        /// written before KalkulationStaffelDialog_Closing decides whether to cancel the close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Writes back only when the user changed the value, leaving the shared setting
                // untouched otherwise.
                if (bStaffelMat != cbStaffelMat.Checked)
                    Einkauf.LieferantenAuswahlDialog.PreiseEinzelnChecked = cbStaffelMat.Checked;
                if (bStaffelFL != cbStaffelFL.Checked)
                    Verkauf.FremdleisterAuswahlDialog.PreiseEinzelnChecked = cbStaffelFL.Checked;
            }

            base.OnClosing(e);
        }
        #endregion
    }
}
