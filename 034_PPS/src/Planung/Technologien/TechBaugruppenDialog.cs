/*
 * Lets the user attach a technology as an assembly to a technology position, or edit an existing
 * assembly assignment. Both constructors run InitializeComponent and then Init, which fills the
 * controls from bgPos when editing or sets defaults for a new entry; afterwards the reference
 * radio buttons and the storage location are applied. While the dialog is open, a valid pick in
 * ucTechnologie_Validating fixes the quantity units and unlocks the production and stock
 * checkboxes, and the checkbox handlers keep the storage pickers and, for production orders, the
 * two checkboxes in step. When the user confirms, OnClosing checks the technology, runs
 * CheckDialog, looks for duplicates and cycles, and writes the control values into bgPos. Callers
 * then read the result through BaugruppenPosition and IgnorierteKollision.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace PPS.Planung.Technologien
{
	public class TechBaugruppenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbZuordnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengefix;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengeVar;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEigenfertigung;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLager;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbOptional;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton cbBezugAufAusbringgröße;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton cbBezugAufDurchführungen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkung;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMatFaktor;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMatFaktor;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengeVarProAG;
		private WindowsControlLibrary.BaseControls.ZephirLabel laProAusbring;
		private WindowsControlLibrary.BaseControls.ZephirLabel laProEinheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobLager;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;

		// ReSharper disable once ArrangeStaticMemberQualifier
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung => einrichtung ?? (einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung());

		/// Die zu erfassende Position
		private TechnologiePosition techPos;

		/// <summary>
		/// Set only by the editing constructor; its assembly list is searched for duplicates when
		/// the edited position gets a different technology.
		/// </summary>
		private TechnologiePosition techPosReferenz;
		/// <summary>
		/// Null for a new entry until OnClosing succeeds; in edit mode it is the passed position,
		/// which is changed in place.
		/// </summary>
		private BaugruppenPosition bgPos;
		/// <summary>
		/// Backing cache for aktEinrichtung, filled on first access.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;

		/// <summary>
		/// An existing position with the same technology number whose StammtechnologieID is a key
		/// in kollisionenIgnorierenMatZuo; for a new entry it is reused as bgPos instead of
		/// creating a new position.
		/// </summary>
		private MatZuordnungBase ignorierteKollision;

		/// <summary>
		/// Keys are StammtechnologieID values; a present key lets that assembly appear twice
		/// without the duplicate message.
		/// </summary>
		private System.Collections.Hashtable kollisionenIgnorierenMatZuo = new System.Collections.Hashtable();

		/// <summary>
		/// When true, the optional checkbox is hidden and the production and stock checkboxes are
		/// kept mutually exclusive.
		/// </summary>
		private bool isFertigungsauftrag;

		/// <summary>
		/// Decides whether OnClosing creates or updates a position and whether SetControlEinheiten
		/// resets the quantities or only changes their units.
		/// </summary>
		private bool isnew;

		/// <summary>
		/// Re-entrancy guard: when one checkbox handler sets the other checkbox, that checkbox
		/// raises CheckedChanged, and the false flag stops it from writing back.
		/// </summary>
		private bool checkBoxEFLEenabled = true;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer code that places every control inside gbZuordnung, which fills the dialog.
		/// cbBezugAufAusbringgröße is checked before its handler is attached, so that assignment
		/// runs no handler. The storage picker and combo start protected.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbZuordnung = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobLager = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laProAusbring = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laProEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMengeVarProAG = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cbBezugAufAusbringgröße = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbOptional = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEigenfertigung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.ucMengeVar = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucMengefix = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBezugAufDurchführungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tbMatFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbMatFaktor = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbZuordnung.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// gbZuordnung
			// 
			this.gbZuordnung.Controls.Add(this.zephirLabel1);
			this.gbZuordnung.Controls.Add(this.zephirLabel3);
			this.gbZuordnung.Controls.Add(this.cobLager);
			this.gbZuordnung.Controls.Add(this.ucLager);
			this.gbZuordnung.Controls.Add(this.label4);
			this.gbZuordnung.Controls.Add(this.laProAusbring);
			this.gbZuordnung.Controls.Add(this.laProEinheit);
			this.gbZuordnung.Controls.Add(this.ucMengeVarProAG);
			this.gbZuordnung.Controls.Add(this.laEinheit);
			this.gbZuordnung.Controls.Add(this.label3);
			this.gbZuordnung.Controls.Add(this.tbBemerkung);
			this.gbZuordnung.Controls.Add(this.cbBezugAufAusbringgröße);
			this.gbZuordnung.Controls.Add(this.label2);
			this.gbZuordnung.Controls.Add(this.cbOptional);
			this.gbZuordnung.Controls.Add(this.cbLager);
			this.gbZuordnung.Controls.Add(this.cbEigenfertigung);
			this.gbZuordnung.Controls.Add(this.ucTechnologie);
			this.gbZuordnung.Controls.Add(this.ucMengeVar);
			this.gbZuordnung.Controls.Add(this.ucMengefix);
			this.gbZuordnung.Controls.Add(this.label1);
			this.gbZuordnung.Controls.Add(this.lbMenge);
			this.gbZuordnung.Controls.Add(this.lbArt);
			this.gbZuordnung.Controls.Add(this.cbBezugAufDurchführungen);
			this.gbZuordnung.Controls.Add(this.tbMatFaktor);
			this.gbZuordnung.Controls.Add(this.cbMatFaktor);
			this.gbZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbZuordnung.Location = new System.Drawing.Point(0, 0);
			this.gbZuordnung.Name = "gbZuordnung";
			this.gbZuordnung.Size = new System.Drawing.Size(583, 352);
			this.gbZuordnung.TabIndex = 1;
			this.gbZuordnung.TabStop = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 44);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(81, 15);
			this.zephirLabel1.TabIndex = 49;
			this.zephirLabel1.Text = "Bezug Menge";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.AutoSize = true;
			this.zephirLabel3.Location = new System.Drawing.Point(4, 324);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(92, 15);
			this.zephirLabel3.TabIndex = 48;
			this.zephirLabel3.Text = "Entnahmelager";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobLager
			// 
			this.cobLager.BackColor = System.Drawing.Color.Beige;
			this.cobLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobLager.Location = new System.Drawing.Point(344, 320);
			this.cobLager.Name = "cobLager";
			this.cobLager.Protected = true;
			this.cobLager.Size = new System.Drawing.Size(232, 23);
			this.cobLager.TabIndex = 47;
			this.cobLager.TabStop = false;
			// 
			// ucLager
			// 
			this.ucLager.LagerAuswahlAusInventur = false;
			this.ucLager.Location = new System.Drawing.Point(104, 320);
			this.ucLager.Name = "ucLager";
			this.ucLager.Protected = true;
			this.ucLager.Size = new System.Drawing.Size(240, 21);
			this.ucLager.TabIndex = 46;
			this.ucLager.TabStop = false;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.Color.OrangeRed;
			this.label4.Location = new System.Drawing.Point(112, 180);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(304, 72);
			this.label4.TabIndex = 25;
			this.label4.Text = "Achtung! Die Größe des Fensters wird je nach Typ (Material oder Baugruppe) angepasst, da die Felder Eigenfertigung und Lagerentnahme nur für Baugruppen sind!";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Visible = false;
			// 
			// laProAusbring
			// 
			this.laProAusbring.Location = new System.Drawing.Point(280, 108);
			this.laProAusbring.Name = "laProAusbring";
			this.laProAusbring.Size = new System.Drawing.Size(136, 24);
			this.laProAusbring.TabIndex = 32;
			this.laProAusbring.Text = "pro Ausbringmenge";
			this.laProAusbring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laProEinheit
			// 
			this.laProEinheit.Location = new System.Drawing.Point(280, 76);
			this.laProEinheit.Name = "laProEinheit";
			this.laProEinheit.Size = new System.Drawing.Size(136, 24);
			this.laProEinheit.TabIndex = 31;
			this.laProEinheit.Text = "pro Produktionseinheit";
			this.laProEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMengeVarProAG
			// 
			this.ucMengeVarProAG.ComboboxProtected = true;
			this.ucMengeVarProAG.EinheitenListe = null;
			this.ucMengeVarProAG.Location = new System.Drawing.Point(104, 108);
			this.ucMengeVarProAG.Name = "ucMengeVarProAG";
			this.ucMengeVarProAG.Protected = true;
			this.ucMengeVarProAG.Size = new System.Drawing.Size(168, 24);
			this.ucMengeVarProAG.TabIndex = 30;
			this.ucMengeVarProAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeVarProAG.TextboxProtected = true;
			this.ucMengeVarProAG.TextboxProtectedSperre = false;
			// 
			// laEinheit
			// 
			this.laEinheit.Location = new System.Drawing.Point(268, 240);
			this.laEinheit.Name = "laEinheit";
			this.laEinheit.Size = new System.Drawing.Size(80, 23);
			this.laEinheit.TabIndex = 28;
			this.laEinheit.Text = "Einheit";
			this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 176);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 15);
			this.label3.TabIndex = 24;
			this.label3.Text = "Kurztext";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBemerkung
			// 
			this.tbBemerkung.AcceptsReturn = true;
			this.tbBemerkung.AcceptsTab = true;
			this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkung.HideSelection = false;
			this.tbBemerkung.Location = new System.Drawing.Point(104, 172);
			this.tbBemerkung.MaxLength = 65000;
			this.tbBemerkung.Multiline = true;
			this.tbBemerkung.Name = "tbBemerkung";
			this.tbBemerkung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkung.Size = new System.Drawing.Size(472, 88);
			this.tbBemerkung.TabForwardHandling = false;
			this.tbBemerkung.TabIndex = 23;
			this.tbBemerkung.TabStop = false;
			// 
			// cbBezugAufAusbringgröße
			// 
			this.cbBezugAufAusbringgröße.Checked = true;
			this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 48);
			this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
			this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(224, 24);
			this.cbBezugAufAusbringgröße.TabIndex = 21;
			this.cbBezugAufAusbringgröße.TabStop = true;
			this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
			this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 15);
			this.label2.TabIndex = 20;
			this.label2.Text = "=";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbOptional
			// 
			this.cbOptional.AutoSize = true;
			this.cbOptional.Location = new System.Drawing.Point(104, 268);
			this.cbOptional.Name = "cbOptional";
			this.cbOptional.Size = new System.Drawing.Size(202, 19);
			this.cbOptional.TabIndex = 7;
			this.cbOptional.Text = "optionale(s) Material/Baugruppe";
			// 
			// cbLager
			// 
			this.cbLager.AutoSize = true;
			this.cbLager.Location = new System.Drawing.Point(264, 292);
			this.cbLager.Name = "cbLager";
			this.cbLager.Size = new System.Drawing.Size(114, 19);
			this.cbLager.TabIndex = 6;
			this.cbLager.Text = "Lagerentnahme";
			this.cbLager.CheckedChanged += new System.EventHandler(this.cbLager_CheckedChanged);
			// 
			// cbEigenfertigung
			// 
			this.cbEigenfertigung.AutoSize = true;
			this.cbEigenfertigung.Location = new System.Drawing.Point(104, 292);
			this.cbEigenfertigung.Name = "cbEigenfertigung";
			this.cbEigenfertigung.Size = new System.Drawing.Size(106, 19);
			this.cbEigenfertigung.TabIndex = 4;
			this.cbEigenfertigung.Text = "Eigenfertigung";
			this.cbEigenfertigung.CheckedChanged += new System.EventHandler(this.cbEigenfertigung_CheckedChanged);
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new System.Drawing.Point(104, 20);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Size = new System.Drawing.Size(468, 24);
			this.ucTechnologie.TabIndex = 0;
			this.ucTechnologie.Validating += new System.ComponentModel.CancelEventHandler(this.ucTechnologie_Validating);
			// 
			// ucMengeVar
			// 
			this.ucMengeVar.ComboboxProtected = false;
			this.ucMengeVar.EinheitenListe = null;
			this.ucMengeVar.Location = new System.Drawing.Point(104, 76);
			this.ucMengeVar.Name = "ucMengeVar";
			this.ucMengeVar.Protected = false;
			this.ucMengeVar.Size = new System.Drawing.Size(168, 24);
			this.ucMengeVar.TabIndex = 2;
			this.ucMengeVar.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengeVar.TextboxProtected = false;
			this.ucMengeVar.TextboxProtectedSperre = false;
			this.ucMengeVar.ContentChanged += new System.EventHandler(this.ucMengeVar_ContentChanged);
			// 
			// ucMengefix
			// 
			this.ucMengefix.ComboboxProtected = false;
			this.ucMengefix.EinheitenListe = null;
			this.ucMengefix.Location = new System.Drawing.Point(104, 140);
			this.ucMengefix.Name = "ucMengefix";
			this.ucMengefix.Protected = false;
			this.ucMengefix.Size = new System.Drawing.Size(168, 24);
			this.ucMengefix.TabIndex = 3;
			this.ucMengefix.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMengefix.TextboxProtected = false;
			this.ucMengefix.TextboxProtectedSperre = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "variable Menge";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMenge
			// 
			this.lbMenge.AutoSize = true;
			this.lbMenge.Location = new System.Drawing.Point(8, 144);
			this.lbMenge.Name = "lbMenge";
			this.lbMenge.Size = new System.Drawing.Size(65, 15);
			this.lbMenge.TabIndex = 1;
			this.lbMenge.Text = "fixe Menge";
			this.lbMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbArt
			// 
			this.lbArt.AutoSize = true;
			this.lbArt.Location = new System.Drawing.Point(8, 24);
			this.lbArt.Name = "lbArt";
			this.lbArt.Size = new System.Drawing.Size(41, 15);
			this.lbArt.TabIndex = 0;
			this.lbArt.Text = "label1";
			this.lbArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBezugAufDurchführungen
			// 
			this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(348, 48);
			this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
			this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(224, 24);
			this.cbBezugAufDurchführungen.TabIndex = 22;
			this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
			this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
			// 
			// tbMatFaktor
			// 
			this.tbMatFaktor.Enabled = false;
			this.tbMatFaktor.Location = new System.Drawing.Point(200, 292);
			this.tbMatFaktor.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			this.tbMatFaktor.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			this.tbMatFaktor.Name = "tbMatFaktor";
			this.tbMatFaktor.Size = new System.Drawing.Size(64, 21);
			this.tbMatFaktor.TabIndex = 26;
			this.toolTip.SetToolTip(this.tbMatFaktor, "Wenn hier ein Wert eingetragen wird, dann wird in der Kalkulation\nund der Materialentnahme die Materialmenge auf diesen Wert aufgerundet.");
			this.tbMatFaktor.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// cbMatFaktor
			// 
			this.cbMatFaktor.AutoSize = true;
			this.cbMatFaktor.Location = new System.Drawing.Point(104, 292);
			this.cbMatFaktor.Name = "cbMatFaktor";
			this.cbMatFaktor.Size = new System.Drawing.Size(99, 19);
			this.cbMatFaktor.TabIndex = 29;
			this.cbMatFaktor.Text = "Materialfaktor";
			this.cbMatFaktor.CheckedChanged += new System.EventHandler(this.cbMatFaktor_CheckedChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// TechBaugruppenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(583, 392);
			this.Controls.Add(this.gbZuordnung);
			this.Name = "TechBaugruppenDialog";
			this.Text = "Baugruppenzuordnung";
			this.Controls.SetChildIndex(this.gbZuordnung, 0);
			this.gbZuordnung.ResumeLayout(false);
			this.gbZuordnung.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
		}


		/// Der Konstruktor zur Erstellung eines neuen Materials.
		/// Es wird eine temporäre Position mitgegebenen.
		/// <param name="techPos">Die Techlogie, für die eine neue Baugruppe hinzugefügt werden soll.</param>
		/// <param name="kollisionenIgnorierenMatZuo">Durch diesen Parameter wird die Prüfung auf Kollisionen
		///  von Material und Baugruppen (aufgrund verschiedener Sonderregeln für die Bearbeitungsstrukturel) ignoriert.</param>
		public TechBaugruppenDialog(TechnologiePosition techPos, System.Collections.Hashtable kollisionenIgnorierenMatZuo, bool isFertigungsauftrag)
		{
			// Must run first, because Init and the following lines use the controls it creates.
			this.InitializeComponent();

			// Returning here leaves techPos null and keeps the empty table from the field
			// initializer.
			if (Benutzerverwaltung.User.Current == null)
			{
				// Desginer liefert sonst null
				return;
			}

			// techPos is set before Init, and bgPos stays null, so Init takes its defaults branch:
			// in-house production on, stock off, not optional.
			this.techPos = techPos;
			isnew = true;
			Init(isFertigungsauftrag);
			OkButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Weiter");
			AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Schließen");

			// A null argument becomes an empty table, so the ContainsKey calls in OnClosing always
			// have a table to query.
			this.kollisionenIgnorierenMatZuo = kollisionenIgnorierenMatZuo ?? new System.Collections.Hashtable();

			cbBezugAufAusbringgröße.Checked = true;
			// With cbLager unchecked by Init, this locks both storage controls, clears the picker
			// and returns false.
			SetLagerPlatzInGUI(0);
		}


		/// Der Konstruktor zum Editieren einer Baugruppe
		/// <param name="techPos">Eine temporäre Technologieposition</param>
		/// <param name="bgPos">Die eigentliche Baugruppenposition</param>
		public TechBaugruppenDialog(TechnologiePosition techPos, BaugruppenPosition bgPos, System.Collections.Hashtable kollisionenIgnorierenMatZuo, bool isFertigungsauftrag)
		{
			this.InitializeComponent();

			if (Benutzerverwaltung.User.Current == null)
			{
				// Desginer liefert sonst null
				return;
			}

			// bgPos must be set before Init, because Init fills the controls from it. techPos
			// stays null in this mode, so ucMengeVar_ContentChanged always copies the variable
			// quantity unchanged.
			this.bgPos = bgPos;
			isnew = false;
			techPosReferenz = techPos;

			this.kollisionenIgnorierenMatZuo = kollisionenIgnorierenMatZuo ?? new System.Collections.Hashtable();

			Init(isFertigungsauftrag);
			// Both radio buttons are set again after Init; the second assignment ensures that
			// exactly one of them is checked, even for a stored reference that is neither of the
			// two values.
			cbBezugAufAusbringgröße.Checked = bgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
			cbBezugAufDurchführungen.Checked = !cbBezugAufAusbringgröße.Checked;
			// Loads the stored storage location; if stock withdrawal is not checked, it is
			// discarded and the pickers are locked.
			SetLagerPlatzInGUI(bgPos.LagerplatzID);
		}


		/// <summary>
		/// Shared setup for both constructors; it reads bgPos to tell an edit from a new entry.
		/// </summary>
		private void Init(bool isFertigungsauftrag)
		{
			this.isFertigungsauftrag = isFertigungsauftrag;
			// Because the later optional state is ANDed with cbOptional.Enabled, an optional
			// position opens unchecked here, and OnClosing then stores it as NonOptional.
			if (isFertigungsauftrag)
			{
				cbOptional.Enabled = false;
				cbOptional.Visible = false;
			}

			// Applies the configured decimal places before any quantity is assigned.
			EinrichtenPPS();

			// Quantities start empty; SetControlEinheiten fills them once a valid technology is
			// chosen.
			ucMengefix.WertEinheit = null;
			ucMengeVar.WertEinheit = null;
			ucMengeVarProAG.WertEinheit = null;

			this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Baugruppenzuordnung");

			cbOptional.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("optionale Baugruppe");

			ucTechnologie.Visible = true;
			ucTechnologie.Enabled = true;
			lbArt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologie");
			ucTechnologie.User = Benutzerverwaltung.User.Current;

			cbEigenfertigung.Visible = true;
			cbLager.Visible = true;
			// The material factor controls stay hidden and unchecked, so tbMatFaktor keeps its
			// value of zero.
			cbMatFaktor.Visible = false;
			tbMatFaktor.Visible = false;

			laEinheit.Text = "";
			laEinheit.Visible = false;

			if (bgPos != null)
			{
				// The picker gets a Technologie built from the stored ID.
				ucTechnologie.Technologie = new Technologie(bgPos.TechnologieID);
				ucMengefix.WertEinheit = bgPos.MengeFix;
				ucMengeVar.WertEinheit = bgPos.GetMengeVar();
				cbEigenfertigung.Checked = bgPos.CanEigenleistung;
				cbLager.Checked = bgPos.CanEinkauf;
				// Checked only for the two optional states and only while the checkbox is enabled.
				cbOptional.Checked = (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected) && cbOptional.Enabled;
				// Only the lot-size reference, which has no radio button here, opens as "Ausbringeinheit";
				// a stored reference per execution or per output unit is shown as it is.
				if (bgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufLosgröße)
					bgPos.MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
				cbBezugAufDurchführungen.Checked = bgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen;
				cbBezugAufAusbringgröße.Checked = bgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
				tbBemerkung.Text = bgPos.Bemerkung;
			}
			else
			{
				cbEigenfertigung.Checked = true;
				cbLager.Checked = false;
				cbOptional.Checked = false;
			}

			// Focus starts on the technology picker, so its Validating handler runs when the user
			// leaves it.
			ucTechnologie.Focus();
			// Links the combo to the picker; SetLagerPlatzInGUI later writes the location text
			// into this combo.
			ucLager.LagerplatzCombo = cobLager;
		}

		/// <summary>
		/// Prüft alle Komponenten des Dialogs
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only a confirmation is checked and written back; any other result closes without
			// touching bgPos.
			if (DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// The lock and unit checks need a technology with a base article; without a
				// technology, CheckDialog below throws.
				if (ucTechnologie.Technologie != null && ucTechnologie.Technologie.BasisArtikel != null)
				{
					if (ucTechnologie.Technologie.BasisArtikel.ArtikelSperre)
					{
						System.Windows.Forms.MessageBox.Show(
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Die ausgewählte Technologie ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden."),
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis"),
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Warning);
						e.Cancel = true;
						return;
					}
					// The unit conflict only blocks closing when in-house production is checked.
					if (cbEigenfertigung.Checked && ucTechnologie.Technologie.EinheitenkonfliktLosgrößeLetzterAG())
					{
						System.Windows.Forms.MessageBox.Show(
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden."),
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis"),
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Warning);
						e.Cancel = true;
						return;
					}
				}

				// CheckDialog reports problems by throwing ApplicationException; the catch shows
				// the message and keeps the dialog open.
				try
				{
					if (CheckDialog())
					{
						if (isnew)
						{
							if (techPos == null)
							{
								return;
							}
							// Matches by technology Nummer. Each match whose StammtechnologieID is
							// listed becomes ignorierteKollision, so the last such match wins; the
							// first unlisted match stops with a message.
							foreach (BaugruppenPosition pos in techPos.BaugruppenCollection)
							{
								if (pos.Technologie.Nummer == ucTechnologie.Technologie.Nummer)
								{
									if (!kollisionenIgnorierenMatZuo.ContainsKey(pos.StammtechnologieID))
									{
										WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
											"Diese Baugruppe wurde bereits der Baugruppenliste hinzugefügt!"));
										return;
									}

									ignorierteKollision = pos;
								}
							}
							// Cycle check between the parent technology of the position and the
							// chosen technology; a hit stops before any position is created.
							if (PPS.Planung.Arbeitsgänge.BaugruppenCheck.IsTechInBGTech(new Technologie(techPos.ParentTechnologieID), ucTechnologie.Technologie))
							{
								System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Baugruppe enthält die Technologie '{0}'! Zuordnung nicht möglich!", techPos.Technologie.Bezeichnung));
								return;
							}
							if (ignorierteKollision == null)
							{
								bgPos = new BaugruppenPosition(techPos, ucTechnologie.Technologie.ID);
							}
							else
							{
								// The cast holds because only BaugruppenPosition items from the
								// loop are stored in ignorierteKollision here.
								bgPos = (BaugruppenPosition)ignorierteKollision;
								bgPos.TechnologieID = ucTechnologie.Technologie.ID;
								int kollisionLagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
								if (kollisionLagerplatzID != 0 && SetLagerPlatzInGUI(kollisionLagerplatzID))
								{
									bgPos.LagerplatzID = kollisionLagerplatzID;
								}
								else
								{
									bgPos.LagerplatzID = 0;
								}
							}
						}
						else
						{
							// In edit mode, the duplicate and cycle checks only run when the
							// technology number has changed.
							if (techPosReferenz != null && ucTechnologie.Technologie != null)
							{
								// die neue Baugruppe soll der Hauptposition zugeordnet werden
								if (bgPos.Technologie.Nummer != ucTechnologie.Technologie.Nummer)
								{
									foreach (BaugruppenPosition pos in techPosReferenz.BaugruppenCollection)
									{
										if (pos.Technologie.Nummer == ucTechnologie.Technologie.Nummer)
										{
											if (!kollisionenIgnorierenMatZuo.ContainsKey(pos.StammtechnologieID))
											{
												WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
													"Diese Baugruppe wurde bereits der Baugruppenliste hinzugefügt!"));
												return;
											}
											ignorierteKollision = pos;
										}
									}
									if (PPS.Planung.Arbeitsgänge.BaugruppenCheck.IsTechInBGTech(new Technologie(techPosReferenz.ParentTechnologieID), ucTechnologie.Technologie))
									{
										System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Baugruppe enthält die Technologie '{0}'! Zuordnung nicht möglich!", techPosReferenz.Technologie.Bezeichnung));
										// Cleared so the caller does not get a collision for a
										// change that was rejected.
										ignorierteKollision = null;
										return;
									}
								}
							}
							bgPos.Technologie = ucTechnologie.Technologie;
							bgPos.VonAG = false;
						}

						// Write-back shared by new and edited positions; values come straight from
						// the controls.
						bgPos.MengeFix = ucMengefix.WertEinheit;
						bgPos.MengeVar = ucMengeVar.WertEinheit;
						bgPos.Bemerkung = tbBemerkung.Text;
						bgPos.CanEigenleistung = cbEigenfertigung.Checked;
						bgPos.CanEinkauf = cbLager.Checked;
						// Example: NonOptional with the box checked becomes
						// OptionalAndNonSelected; either optional state with the box unchecked
						// becomes NonOptional; an optional position that stays checked keeps its
						// selected or non-selected state.
						if (bgPos.OptionalSelected == OptionalSelected.NonOptional && cbOptional.Checked)
						{
							bgPos.OptionalSelected = OptionalSelected.OptionalAndNonSelected;
						}
						else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected ||
								 bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
						{
							if (!cbOptional.Checked)
							{
								bgPos.OptionalSelected = OptionalSelected.NonOptional;
							}
						}

						// A location is stored only if the picker holds a nonzero ID that
						// SetLagerPlatzInGUI accepts, which needs stock withdrawal checked and a
						// normal storage type; otherwise it is stored as 0.
						int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
						if (lagerplatzID != 0 && SetLagerPlatzInGUI(lagerplatzID))
						{
							bgPos.LagerplatzID = lagerplatzID;
						}
						else
						{
							bgPos.LagerplatzID = 0;
						}

						// If neither radio button is checked, the stored reference stays as it
						// was.
						if (cbBezugAufDurchführungen.Checked)
						{
							bgPos.MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufDurchführungen;
						}
						else if (cbBezugAufAusbringgröße.Checked)
						{
							bgPos.MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
						}
					}
				}
				catch (System.ApplicationException ex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
					e.Cancel = true;
				}
			}
		}


		/// <summary>
		/// Reports problems by throwing ApplicationException instead of returning false, so a
		/// returned value is always true.
		/// </summary>
		private bool CheckDialog()
		{
			if (ucTechnologie.Technologie == null)
			{
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde keine Technologie/Baugruppe ausgewählt!"));
			}
			if (ucMengefix.WertEinheit == null && ucMengeVar.WertEinheit == null)
			{
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Bitte geben Sie die Zuweisungsmenge an!"));
			}
			// Example: fixed 0 and variable 0 is rejected; fixed 0 and variable 1 passes.
			if (ucMengefix.Wert <= 0 && ucMengeVar.Wert <= 0)
			{
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Mindestens die variable Menge oder die fixe Menge muss größer als 0 sein."));
			}
			return true;
		}

		/// <summary>
		/// Sets the PPS decimal places from the settings on all three quantity controls.
		/// </summary>
		private void EinrichtenPPS()
		{
			var einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			ucMengefix.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
			ucMengeVar.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
			ucMengeVarProAG.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// The checks run in order and the first failure shows its message, cancels leaving the
		/// control and refocuses the picker. Only a certified technology with a lot size and a
		/// lot-size unit reaches the else branch.
		/// </summary>
		private void ucTechnologie_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ucTechnologie.Technologie == null)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Wählen Sie eine Technologie aus!"));
				e.Cancel = true;
				ucTechnologie.Focus();
			}
			else if (ucTechnologie.Technologie.Losgröße == null)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Diese Technologie besitzt keine Losgröße."));
				e.Cancel = true;
				ucTechnologie.Focus();
			}
			else if (ucTechnologie.Technologie.Losgröße.AktEinheit == null)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Diese Technologie besitzt keine konsitente Einheit."));
				e.Cancel = true;
				ucTechnologie.Focus();
			}
			else if (ucTechnologie.Technologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert)
			{
				System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate(
					"Die gewünschte Technologie ist nicht zertifiziert und kann deshalb nicht verwendet werden!"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Warnung"),
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				e.Cancel = true;
				ucTechnologie.Focus();
			}
			else
			{
				// Lock einheiten to technology
				SetControlEinheiten(ucTechnologie.Technologie.Losgröße.AktEinheit);
				cbEigenfertigung.Protected = false;
				cbLager.Protected = false;
			}
			// Runs for every outcome and reapplies the storage state for the location currently in
			// the picker.
			SetLagerPlatzInGUI(ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID);
		}

		/// <summary>
		/// Unchecking also resets the factor to zero, so a hidden or disabled factor never keeps a
		/// value.
		/// </summary>
		private void cbMatFaktor_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbMatFaktor.Checked)
			{
				tbMatFaktor.Enabled = true;
			}
			else
			{
				tbMatFaktor.Enabled = false;
				tbMatFaktor.Value = 0.0m;
			}
		}

		/// <summary>
		/// Unchecking drops the chosen location and locks both pickers; checking unlocks them as
		/// far as the technology picker is unlocked.
		/// </summary>
		private void cbLager_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbLager.Checked == false)
			{
				ucLager.Lagerplatz = null;
				ucLager.Protected = true;
				cobLager.Protected = true;
			}
			else
			{
				ucLager.Protected = ucTechnologie.Protected;
				cobLager.Protected = ucTechnologie.Protected;
			}
			// For production orders this keeps exactly one of the two checked. Example: checking
			// stock sets in-house production to false; its handler then sees the guard off and
			// does not write back.
			if (isFertigungsauftrag && checkBoxEFLEenabled && !cbEigenfertigung.Protected && !cbLager.Protected)
			{
				checkBoxEFLEenabled = false;
				cbEigenfertigung.Checked = cbLager.Checked == false;
				checkBoxEFLEenabled = true;
			}
		}

		/// <summary>
		/// Mirror of the coupling in cbLager_CheckedChanged, in the other direction.
		/// </summary>
		private void cbEigenfertigung_CheckedChanged(object sender, System.EventArgs e)
		{
			if (isFertigungsauftrag && checkBoxEFLEenabled && !cbEigenfertigung.Protected && !cbLager.Protected)
			{
				checkBoxEFLEenabled = false;
				cbLager.Checked = cbEigenfertigung.Checked == false;
				checkBoxEFLEenabled = true;
			}
		}

		/// <summary>
		/// Returns false when stock withdrawal is unchecked, the lookup throws, or the storage area
		/// is not of normal type, clearing the picker each time. Otherwise it returns true, also
		/// when the lookup yields null, which leaves the picker unchanged.
		/// </summary>
		private bool SetLagerPlatzInGUI(int lagerplatzID)
		{
			if (cbLager.Checked == false)
			{
				ucLager.Protected = true;
				cobLager.Protected = true;
				ucLager.Lagerplatz = null;
				return false;
			}
			ucLager.Protected = ucTechnologie.Protected;
			cobLager.Protected = ucTechnologie.Protected;
			WaWi.Artikel.Lagerverwaltung.LagerPlatz lp = null;
			// Reuses the location already in the picker when the IDs match, so no lookup is
			// needed.
			if (ucLager.Lagerplatz != null && ucLager.Lagerplatz.ID == lagerplatzID)
			{
				lp = ucLager.Lagerplatz;
			}
			else
			{
				try
				{
					lp = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lagerplatzID);
				}
				catch
				{
					ucLager.Lagerplatz = null;
					return false;
				}
			}
			if (lp != null)
			{
				if (lp.LagerBereich.LagerTyp != LagerModul.LagerTyp.Normal)
				{
					ucLager.Lagerplatz = null;
					return false;
				}
				ucLager.Lagerplatz = lp;
				// The combo shows the location text only for a default location and is emptied
				// otherwise.
				if (!lp.IsDefault)
				{
					cobLager.Text = "";
				}
				else
				{
					cobLager.Text = lp.ToString();
				}
			}
			return true;
		}

		/// <summary>
		/// New entry: the variable quantity becomes 1 and the fixed quantity 0, both in the
		/// lot-size unit, so every valid pick resets them. Edit: the values stay and only their
		/// unit changes.
		/// </summary>
		private void SetControlEinheiten(WindowsControlLibrary.SpecialControls.Einheiten.Einheit einheitMatTech)
		{
			if (isnew)
			{
				ucMengeVar.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(1.0m, ucTechnologie.Technologie.Losgröße.AktEinheit);
				ucMengefix.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0.0m, ucMengeVar.Einheit);
			}
			else
			{
				ucMengeVar.Einheit = ucTechnologie.Technologie.Losgröße.AktEinheit;
				ucMengefix.Einheit = ucMengeVar.Einheit;
			}
		}

		/// <summary>
		/// Both radio buttons recompute the per-output-unit quantity through the same handler.
		/// </summary>
		private void cbBezugAufAusbringgröße_CheckedChanged(object sender, System.EventArgs e)
		{
			ucMengeVar_ContentChanged(sender, e);
		}

		private void cbBezugAufDurchführungen_CheckedChanged(object sender, System.EventArgs e)
		{
			ucMengeVar_ContentChanged(sender, e);
		}

		/// <summary>
		/// The per-output-unit field is enabled only for the output-unit reference. Example: a
		/// variable quantity of 2 and a processing quantity of 5 show 10. Without a work step,
		/// processing quantity or variable quantity, the variable value is copied unchanged.
		/// </summary>
		private void ucMengeVar_ContentChanged(object sender, System.EventArgs e)
		{
			ucMengeVarProAG.Enabled = cbBezugAufAusbringgröße.Checked;
			laProAusbring.Enabled = cbBezugAufAusbringgröße.Checked;
			label2.Enabled = cbBezugAufAusbringgröße.Checked;
			if (cbBezugAufDurchführungen.Checked)
			{
				ucMengeVarProAG.WertEinheit = null;
				return;
			}
			if (techPos == null || techPos.Arbeitsgang == null || techPos.Arbeitsgang.Bearbeitungsmenge == null || ucMengeVar.WertEinheit == null)
			{
				ucMengeVarProAG.WertEinheit = ucMengeVar.WertEinheit;
				return;
			}
			ucMengeVarProAG.WertEinheit = ucMengeVar.WertEinheit * techPos.Arbeitsgang.Bearbeitungsmenge.Wert;
		}

		/// <summary>
		/// Wertet die Tastatur aus.
		/// Sondertasten, Pfeiltasten, Steuerkombinationen müssen erst vom SubKlassen
		/// interpretiert werden.
		/// </summary>
		protected override bool ProcessCmdKey(
			ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Escape sets Cancel directly, so OnClosing skips all checks and bgPos stays
			// unchanged.
			if (keyData == System.Windows.Forms.Keys.Escape)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Gibt das ggf. ignorierte Element bei einer Konsistenzprüfung zurück
		/// </summary>
		/// <returns>Null, falls keines bei der  Prüfung bzw. dem Schließen des Fensters ignoriert wurde</returns>
		public MatZuordnungBase IgnorierteKollision => ignorierteKollision;

		/// <summary>
		/// Gibt die bearbeitete oder neue Baugruppenposition zurück
		/// </summary>
		public BaugruppenPosition BaugruppenPosition => bgPos;
	}
}
