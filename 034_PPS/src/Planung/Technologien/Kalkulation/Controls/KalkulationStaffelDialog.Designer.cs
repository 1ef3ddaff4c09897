using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	partial class KalkulationStaffelDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dvgMengenstaffel = new WindowsControlLibrary.BaseControls.ZephirDataGridView();
			this.dgMgAb = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgEinheit = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgFaktor = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ctxMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiNeu = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiBearbeiten = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiLöschen = new System.Windows.Forms.ToolStripMenuItem();
			this.gbStaffeln = new System.Windows.Forms.GroupBox();
			this.cobKalkulationsSchema = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbStaffelFL = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbStaffelMat = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbZuschlagsfaktoren = new System.Windows.Forms.GroupBox();
			this.buZuschlagsfaktorenZurücksetzen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lbPercentMaterial = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbPercentFremdleistung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbPercentLohn = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbPercentMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZuschlagMaterial = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagFL = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagLohn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZuschlagMaschine = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbMaterial = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbFremdleistung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbLohn = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKalkulation = new System.Windows.Forms.GroupBox();
			this.cbMaterial = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbFremdleistung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbLohnkosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbMaschinen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbAusBezProdmenge = new System.Windows.Forms.RadioButton();
			this.rbAusBezGutmenge = new System.Windows.Forms.RadioButton();
			this.gbStaffelpreise = new System.Windows.Forms.GroupBox();
			this.cbKalkEinstellungenSpeichern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbKalkulationsStrategie = new System.Windows.Forms.GroupBox();
			this.cbTechnologiePreise = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucKalkSchema = new PPS.Planung.Technologien.Kalkulation.KalkSchemaPicker();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvgMengenstaffel)).BeginInit();
			this.ctxMenuStrip.SuspendLayout();
			this.gbStaffeln.SuspendLayout();
			this.gbZuschlagsfaktoren.SuspendLayout();
			this.gbKalkulation.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbStaffelpreise.SuspendLayout();
			this.gbKalkulationsStrategie.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(334, 8);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(246, 8);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 597);
			this.buttonPanel.Size = new System.Drawing.Size(420, 40);
			// 
			// dvgMengenstaffel
			// 
			this.dvgMengenstaffel.AllowUserToAddRows = false;
			this.dvgMengenstaffel.AllowUserToDeleteRows = false;
			this.dvgMengenstaffel.AllowUserToOrderColumns = true;
			this.dvgMengenstaffel.AllowUserToResizeRows = false;
			this.dvgMengenstaffel.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvgMengenstaffel.ColumnHeadersHeight = 22;
			this.dvgMengenstaffel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dvgMengenstaffel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgMgAb,
            this.dgEinheit,
            this.dgFaktor});
			this.dvgMengenstaffel.ContextMenuStrip = this.ctxMenuStrip;
			this.dvgMengenstaffel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dvgMengenstaffel.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.dvgMengenstaffel.GridColor = System.Drawing.Color.Silver;
			this.dvgMengenstaffel.Location = new System.Drawing.Point(3, 46);
			this.dvgMengenstaffel.MultiSelect = true;
			this.dvgMengenstaffel.Name = "dvgMengenstaffel";
			this.dvgMengenstaffel.Protected = false;
			this.dvgMengenstaffel.RowHeadersVisible = false;
			this.dvgMengenstaffel.RowTemplate.Height = 19;
			this.dvgMengenstaffel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvgMengenstaffel.ShowCellToolTips = false;
			this.dvgMengenstaffel.ShowEditingIcon = false;
			this.dvgMengenstaffel.Size = new System.Drawing.Size(409, 162);
			this.dvgMengenstaffel.TabIndex = 43;
			this.dvgMengenstaffel.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dvgMengenstaffel_CellBeginEdit);
			this.dvgMengenstaffel.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvgMengenstaffel_CellDoubleClick);
			this.dvgMengenstaffel.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvgMengenstaffel_CellEndEdit);
			this.dvgMengenstaffel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dvgMengenstaffel_KeyDown);
			// 
			// dgMgAb
			// 
			this.dgMgAb.HeaderText = "Menge ab";
			this.dgMgAb.Name = "dgMgAb";
			this.dgMgAb.Width = 127;
			// 
			// dgEinheit
			// 
			this.dgEinheit.HeaderText = "Einheit";
			this.dgEinheit.Name = "dgEinheit";
			this.dgEinheit.Width = 127;
			// 
			// dgFaktor
			// 
			this.dgFaktor.HeaderText = "Faktor";
			this.dgFaktor.Name = "dgFaktor";
			this.dgFaktor.Width = 419;
			// 
			// ctxMenuStrip
			// 
			this.ctxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNeu,
            this.tsmiBearbeiten,
            this.tsmiLöschen});
			this.ctxMenuStrip.Name = "ctxMenuStrip";
			this.ctxMenuStrip.ShowImageMargin = false;
			this.ctxMenuStrip.Size = new System.Drawing.Size(211, 70);
			// 
			// tsmiNeu
			// 
			this.tsmiNeu.Name = "tsmiNeu";
			this.tsmiNeu.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.tsmiNeu.Size = new System.Drawing.Size(210, 22);
			this.tsmiNeu.Tag = "1";
			this.tsmiNeu.Text = "Neue Position anlegen";
			this.tsmiNeu.Click += new System.EventHandler(this.tsmiNeu_Click);
			// 
			// tsmiBearbeiten
			// 
			this.tsmiBearbeiten.Name = "tsmiBearbeiten";
			this.tsmiBearbeiten.ShortcutKeys = System.Windows.Forms.Keys.F4;
			this.tsmiBearbeiten.Size = new System.Drawing.Size(210, 22);
			this.tsmiBearbeiten.Tag = "2";
			this.tsmiBearbeiten.Text = "Position bearbeiten";
			this.tsmiBearbeiten.Click += new System.EventHandler(this.tsmiBearbeiten_Click);
			// 
			// tsmiLöschen
			// 
			this.tsmiLöschen.Name = "tsmiLöschen";
			this.tsmiLöschen.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.tsmiLöschen.Size = new System.Drawing.Size(210, 22);
			this.tsmiLöschen.Tag = "3";
			this.tsmiLöschen.Text = "Aktuelle Position löschen";
			this.tsmiLöschen.Click += new System.EventHandler(this.tsmiLöschen_Click);
			// 
			// gbStaffeln
			// 
			this.gbStaffeln.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.gbStaffeln.Controls.Add(this.dvgMengenstaffel);
			this.gbStaffeln.Controls.Add(this.ucKalkSchema);
			this.gbStaffeln.Location = new System.Drawing.Point(0, 316);
			this.gbStaffeln.Name = "gbStaffeln";
			this.gbStaffeln.Size = new System.Drawing.Size(415, 211);
			this.gbStaffeln.TabIndex = 1008;
			this.gbStaffeln.TabStop = false;
			this.gbStaffeln.Text = "Staffeln";
			// 
			// cobKalkulationsSchema
			// 
			this.cobKalkulationsSchema.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.cobKalkulationsSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKalkulationsSchema.FormattingEnabled = true;
			this.cobKalkulationsSchema.Location = new System.Drawing.Point(8, 22);
			this.cobKalkulationsSchema.MaxDropDownItems = 7;
			this.cobKalkulationsSchema.Name = "cobKalkulationsSchema";
			this.cobKalkulationsSchema.SelectedID = 0;
			this.cobKalkulationsSchema.Size = new System.Drawing.Size(400, 23);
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
			// gbZuschlagsfaktoren
			// 
			this.gbZuschlagsfaktoren.Controls.Add(this.buZuschlagsfaktorenZurücksetzen);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbPercentMaterial);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbPercentFremdleistung);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbPercentLohn);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbPercentMaschine);
			this.gbZuschlagsfaktoren.Controls.Add(this.tbZuschlagMaterial);
			this.gbZuschlagsfaktoren.Controls.Add(this.tbZuschlagFL);
			this.gbZuschlagsfaktoren.Controls.Add(this.tbZuschlagLohn);
			this.gbZuschlagsfaktoren.Controls.Add(this.tbZuschlagMaschine);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbMaterial);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbFremdleistung);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbLohn);
			this.gbZuschlagsfaktoren.Controls.Add(this.lbMaschine);
			this.gbZuschlagsfaktoren.Location = new System.Drawing.Point(200, 8);
			this.gbZuschlagsfaktoren.Name = "gbZuschlagsfaktoren";
			this.gbZuschlagsfaktoren.Size = new System.Drawing.Size(215, 141);
			this.gbZuschlagsfaktoren.TabIndex = 1007;
			this.gbZuschlagsfaktoren.TabStop = false;
			this.gbZuschlagsfaktoren.Text = "Zuschlagsfaktoren";
			// 
			// buZuschlagsfaktorenZurücksetzen
			// 
			this.buZuschlagsfaktorenZurücksetzen.Location = new System.Drawing.Point(11, 112);
			this.buZuschlagsfaktorenZurücksetzen.Name = "buZuschlagsfaktorenZurücksetzen";
			this.buZuschlagsfaktorenZurücksetzen.Size = new System.Drawing.Size(197, 23);
			this.buZuschlagsfaktorenZurücksetzen.TabIndex = 44;
			this.buZuschlagsfaktorenZurücksetzen.Text = "Zuschlagsfaktoren zurücksetzen";
			this.buZuschlagsfaktorenZurücksetzen.UseVisualStyleBackColor = true;
			this.buZuschlagsfaktorenZurücksetzen.Click += new System.EventHandler(this.buZuschlagsfaktorenZurücksetzen_Click);
			// 
			// lbPercentMaterial
			// 
			this.lbPercentMaterial.Location = new System.Drawing.Point(195, 88);
			this.lbPercentMaterial.Name = "lbPercentMaterial";
			this.lbPercentMaterial.Size = new System.Drawing.Size(16, 24);
			this.lbPercentMaterial.TabIndex = 43;
			this.lbPercentMaterial.Text = "%";
			this.lbPercentMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbPercentFremdleistung
			// 
			this.lbPercentFremdleistung.Location = new System.Drawing.Point(195, 64);
			this.lbPercentFremdleistung.Name = "lbPercentFremdleistung";
			this.lbPercentFremdleistung.Size = new System.Drawing.Size(16, 24);
			this.lbPercentFremdleistung.TabIndex = 42;
			this.lbPercentFremdleistung.Text = "%";
			this.lbPercentFremdleistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbPercentLohn
			// 
			this.lbPercentLohn.Location = new System.Drawing.Point(195, 40);
			this.lbPercentLohn.Name = "lbPercentLohn";
			this.lbPercentLohn.Size = new System.Drawing.Size(16, 24);
			this.lbPercentLohn.TabIndex = 41;
			this.lbPercentLohn.Text = "%";
			this.lbPercentLohn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbPercentMaschine
			// 
			this.lbPercentMaschine.Location = new System.Drawing.Point(195, 16);
			this.lbPercentMaschine.Name = "lbPercentMaschine";
			this.lbPercentMaschine.Size = new System.Drawing.Size(16, 24);
			this.lbPercentMaschine.TabIndex = 40;
			this.lbPercentMaschine.Text = "%";
			this.lbPercentMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZuschlagMaterial
			// 
			this.tbZuschlagMaterial.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbZuschlagMaterial.Location = new System.Drawing.Point(130, 88);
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
			this.tbZuschlagMaterial.TextChanged += new System.EventHandler(this.tbZuschlagMaterial_TextChanged);
			// 
			// tbZuschlagFL
			// 
			this.tbZuschlagFL.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbZuschlagFL.Location = new System.Drawing.Point(130, 64);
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
			this.tbZuschlagFL.TextChanged += new System.EventHandler(this.tbZuschlagFL_TextChanged);
			// 
			// tbZuschlagLohn
			// 
			this.tbZuschlagLohn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbZuschlagLohn.Location = new System.Drawing.Point(130, 40);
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
			this.tbZuschlagLohn.TextChanged += new System.EventHandler(this.tbZuschlagLohn_TextChanged);
			// 
			// tbZuschlagMaschine
			// 
			this.tbZuschlagMaschine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbZuschlagMaschine.Location = new System.Drawing.Point(130, 16);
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
			this.tbZuschlagMaschine.TextChanged += new System.EventHandler(this.tbZuschlagMaschine_TextChanged);
			// 
			// lbMaterial
			// 
			this.lbMaterial.Location = new System.Drawing.Point(8, 88);
			this.lbMaterial.Name = "lbMaterial";
			this.lbMaterial.Size = new System.Drawing.Size(120, 24);
			this.lbMaterial.TabIndex = 35;
			this.lbMaterial.Text = "Material";
			this.lbMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbFremdleistung
			// 
			this.lbFremdleistung.Location = new System.Drawing.Point(8, 64);
			this.lbFremdleistung.Name = "lbFremdleistung";
			this.lbFremdleistung.Size = new System.Drawing.Size(120, 24);
			this.lbFremdleistung.TabIndex = 34;
			this.lbFremdleistung.Text = "Fremdleistung";
			this.lbFremdleistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbLohn
			// 
			this.lbLohn.Location = new System.Drawing.Point(8, 40);
			this.lbLohn.Name = "lbLohn";
			this.lbLohn.Size = new System.Drawing.Size(120, 24);
			this.lbLohn.TabIndex = 33;
			this.lbLohn.Text = "Lohn";
			this.lbLohn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMaschine
			// 
			this.lbMaschine.Location = new System.Drawing.Point(8, 16);
			this.lbMaschine.Name = "lbMaschine";
			this.lbMaschine.Size = new System.Drawing.Size(120, 24);
			this.lbMaschine.TabIndex = 32;
			this.lbMaschine.Text = "Maschine";
			this.lbMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKalkulation
			// 
			this.gbKalkulation.Controls.Add(this.cbMaterial);
			this.gbKalkulation.Controls.Add(this.cbFremdleistung);
			this.gbKalkulation.Controls.Add(this.cbLohnkosten);
			this.gbKalkulation.Controls.Add(this.cbMaschinen);
			this.gbKalkulation.Location = new System.Drawing.Point(0, 8);
			this.gbKalkulation.Name = "gbKalkulation";
			this.gbKalkulation.Size = new System.Drawing.Size(199, 120);
			this.gbKalkulation.TabIndex = 1008;
			this.gbKalkulation.TabStop = false;
			this.gbKalkulation.Text = "Kalkulation berechnen für";
			// 
			// cbMaterial
			// 
			this.cbMaterial.Checked = true;
			this.cbMaterial.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMaterial.Location = new System.Drawing.Point(8, 92);
			this.cbMaterial.Name = "cbMaterial";
			this.cbMaterial.Size = new System.Drawing.Size(185, 21);
			this.cbMaterial.TabIndex = 3;
			this.cbMaterial.Text = "Materialkosten";
			this.toolTip.SetToolTip(this.cbMaterial, "Berechnung der Materialkosten");
			// 
			// cbFremdleistung
			// 
			this.cbFremdleistung.Checked = true;
			this.cbFremdleistung.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFremdleistung.Location = new System.Drawing.Point(8, 68);
			this.cbFremdleistung.Name = "cbFremdleistung";
			this.cbFremdleistung.Size = new System.Drawing.Size(185, 21);
			this.cbFremdleistung.TabIndex = 2;
			this.cbFremdleistung.Text = "Fremdleistungskosten";
			this.toolTip.SetToolTip(this.cbFremdleistung, "Berechnung der Fremdleistungskosten");
			// 
			// cbLohnkosten
			// 
			this.cbLohnkosten.Checked = true;
			this.cbLohnkosten.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLohnkosten.Location = new System.Drawing.Point(8, 44);
			this.cbLohnkosten.Name = "cbLohnkosten";
			this.cbLohnkosten.Size = new System.Drawing.Size(185, 21);
			this.cbLohnkosten.TabIndex = 1;
			this.cbLohnkosten.Text = "Lohnkosten";
			this.toolTip.SetToolTip(this.cbLohnkosten, "Berechnung von Lohnkosten");
			// 
			// cbMaschinen
			// 
			this.cbMaschinen.Checked = true;
			this.cbMaschinen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMaschinen.Location = new System.Drawing.Point(8, 20);
			this.cbMaschinen.Name = "cbMaschinen";
			this.cbMaschinen.Size = new System.Drawing.Size(185, 21);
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
			this.groupBox2.Location = new System.Drawing.Point(0, 149);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(415, 47);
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
			this.gbStaffelpreise.Location = new System.Drawing.Point(0, 533);
			this.gbStaffelpreise.Name = "gbStaffelpreise";
			this.gbStaffelpreise.Size = new System.Drawing.Size(415, 59);
			this.gbStaffelpreise.TabIndex = 1009;
			this.gbStaffelpreise.TabStop = false;
			this.gbStaffelpreise.Text = "Staffelpreise";
			// 
			// cbKalkEinstellungenSpeichern
			// 
			this.cbKalkEinstellungenSpeichern.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.cbKalkEinstellungenSpeichern.Location = new System.Drawing.Point(8, 292);
			this.cbKalkEinstellungenSpeichern.Name = "cbKalkEinstellungenSpeichern";
			this.cbKalkEinstellungenSpeichern.Size = new System.Drawing.Size(369, 21);
			this.cbKalkEinstellungenSpeichern.TabIndex = 1010;
			this.cbKalkEinstellungenSpeichern.Text = "Kalkulations-Einstellungen technologiebezogen speichern";
			this.toolTip.SetToolTip(this.cbKalkEinstellungenSpeichern, "Berechnung der Materialkosten");
			// 
			// gbKalkulationsStrategie
			// 
			this.gbKalkulationsStrategie.Controls.Add(this.cbTechnologiePreise);
			this.gbKalkulationsStrategie.Controls.Add(this.cobKalkulationsSchema);
			this.gbKalkulationsStrategie.Location = new System.Drawing.Point(0, 202);
			this.gbKalkulationsStrategie.Name = "gbKalkulationsStrategie";
			this.gbKalkulationsStrategie.Size = new System.Drawing.Size(415, 84);
			this.gbKalkulationsStrategie.TabIndex = 1011;
			this.gbKalkulationsStrategie.TabStop = false;
			this.gbKalkulationsStrategie.Text = "Kalkulationsstrategie";
			// 
			// cbTechnologiePreise
			// 
			this.cbTechnologiePreise.AutoSize = true;
			this.cbTechnologiePreise.Location = new System.Drawing.Point(8, 58);
			this.cbTechnologiePreise.Name = "cbTechnologiePreise";
			this.cbTechnologiePreise.Size = new System.Drawing.Size(286, 19);
			this.cbTechnologiePreise.TabIndex = 47;
			this.cbTechnologiePreise.Text = "Mit technologiespezifischen Preisen kalkulieren";
			this.cbTechnologiePreise.UseVisualStyleBackColor = true;
			// 
			// ucKalkSchema
			// 
			this.ucKalkSchema.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucKalkSchema.KalkulationSchema = null;
			this.ucKalkSchema.Location = new System.Drawing.Point(3, 17);
			this.ucKalkSchema.Name = "ucKalkSchema";
			this.ucKalkSchema.Size = new System.Drawing.Size(409, 23);
			this.ucKalkSchema.TabIndex = 42;
			this.ucKalkSchema.AuswahlGeändert += new System.EventHandler(this.ucKalkSchema_AuswahlGeändert);
			// 
			// KalkulationStaffelDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(420, 637);
			this.Controls.Add(this.gbKalkulationsStrategie);
			this.Controls.Add(this.cbKalkEinstellungenSpeichern);
			this.Controls.Add(this.gbStaffelpreise);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.gbKalkulation);
			this.Controls.Add(this.gbZuschlagsfaktoren);
			this.Controls.Add(this.gbStaffeln);
			this.Name = "KalkulationStaffelDialog";
			this.Text = "Kalkulationstaffeleingabe";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KalkulationStaffelDialog_Closing);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbStaffeln, 0);
			this.Controls.SetChildIndex(this.gbZuschlagsfaktoren, 0);
			this.Controls.SetChildIndex(this.gbKalkulation, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.gbStaffelpreise, 0);
			this.Controls.SetChildIndex(this.cbKalkEinstellungenSpeichern, 0);
			this.Controls.SetChildIndex(this.gbKalkulationsStrategie, 0);
			this.buttonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvgMengenstaffel)).EndInit();
			this.ctxMenuStrip.ResumeLayout(false);
			this.gbStaffeln.ResumeLayout(false);
			this.gbZuschlagsfaktoren.ResumeLayout(false);
			this.gbZuschlagsfaktoren.PerformLayout();
			this.gbKalkulation.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.gbStaffelpreise.ResumeLayout(false);
			this.gbKalkulationsStrategie.ResumeLayout(false);
			this.gbKalkulationsStrategie.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		private ZephirDataGridView dvgMengenstaffel;
		private System.Windows.Forms.ContextMenuStrip ctxMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem tsmiNeu;
		private System.Windows.Forms.ToolStripMenuItem tsmiBearbeiten;
		private System.Windows.Forms.ToolStripMenuItem tsmiLöschen;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgMgAb;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgEinheit;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgFaktor;
		private System.Windows.Forms.GroupBox gbStaffeln;
		private ZephirComboBox cobKalkulationsSchema;
		private ZephirCheckBox cbStaffelFL;
		private ZephirCheckBox cbStaffelMat;
		private System.Windows.Forms.GroupBox gbZuschlagsfaktoren;
		private ZephirButton buZuschlagsfaktorenZurücksetzen;
		private ZephirLabel lbPercentMaterial;
		private ZephirLabel lbPercentFremdleistung;
		private ZephirLabel lbPercentLohn;
		private ZephirLabel lbPercentMaschine;
		private DecimalTextBox tbZuschlagMaterial;
		private DecimalTextBox tbZuschlagFL;
		private DecimalTextBox tbZuschlagLohn;
		private DecimalTextBox tbZuschlagMaschine;
		private ZephirLabel lbMaterial;
		private ZephirLabel lbFremdleistung;
		private ZephirLabel lbLohn;
		private ZephirLabel lbMaschine;
		private System.Windows.Forms.GroupBox gbKalkulation;
		private ZephirCheckBox cbMaterial;
		private ZephirCheckBox cbFremdleistung;
		private ZephirCheckBox cbLohnkosten;
		private ZephirCheckBox cbMaschinen;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbAusBezProdmenge;
		private System.Windows.Forms.RadioButton rbAusBezGutmenge;
		private PPS.Planung.Technologien.Kalkulation.KalkSchemaPicker ucKalkSchema;
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge;
		private System.Windows.Forms.GroupBox gbStaffelpreise;
		private ZephirCheckBox cbTechnologiePreise;
		private ZephirCheckBox cbKalkEinstellungenSpeichern;
		private System.Windows.Forms.GroupBox gbKalkulationsStrategie;
	}
}
