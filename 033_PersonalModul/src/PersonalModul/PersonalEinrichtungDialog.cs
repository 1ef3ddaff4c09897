/*
 * Settings dialog for personnel data with five tabs: month and year closings, leave types with the
 * rule for remaining leave, public holidays per federal state, absence types, and database cleanup
 * settings. The constructor loads the PersonalEinrichtung record, fills the state combo, hooks
 * focus and tab-enter events and then calls MaskenLaden. MaskenLaden fills only the selected tab
 * unless bearbeiten is set, in which case it fills all of them. Toolbar actions (Neu, Bearbeiten,
 * Löschen, Speichern, Verwerfen) dispatch on the selected tab and on which type group box is
 * marked Activated, and UpdateButtons recomputes the toolbar after each step. The flags
 * editiermodus, bearbeiten and geladen, the field Bundesland and the list beweglicheFeiertage are
 * state shared by all handlers, and each tab's Enter handler sets aktRolle to its role code and
 * locks that tab's controls when the role lacks change rights.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Mandanten;
using Betriebskalender;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul
{
    /// <summary>
    /// Zusammenfassung für PersonalEinrichtungDialog.
    /// </summary>
    public class PersonalEinrichtungDialog : WindowsControlLibrary.ZephirBaseForm
    {

        #region Windows Form Designer generated code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tpFeiertage;
        private FocusableGroupBox grpFeiertage;
        private System.Windows.Forms.Button buBenutzerdefiniert;
        private ZephirLabel label5;
        /// <summary>
        /// Public, unlike the other controls, so the state combo can be reached from outside this
        /// class.
        /// </summary>
        public EditableComboBox cobBundesland;
        private ZephirLabel label4;
        private TabPage tpUArt;
        private GroupBox groupBox2;
        private ZephirRadioButton raKeinVerfall;
        private ZephirRadioButton raVerfall;
        private ZephirDatePicker ucdateVerfallen;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button buJaAbschluss;
        private System.Windows.Forms.Button buMonatsabschluss;
        private ColumnHeader chMonate;
        private ColumnHeader chJahre;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label6;
        private ZephirLabel label7;
        private IntegerTextBox tbBuchungsjahr;
        private ZephirTextBox tbBuchungsmonat;
        private TabPage tpAbschluss;
        private ZephirListView lvMonate;
        private ZephirListView lvJahre;
        private ZephirTextBox tbFolgemonat;
        private TabPage tpFehlzeiten;
        private Button buReset;
        private FocusableGroupBox grpUArt;
        private EditableListView lvUrlaubsarten;
        private ColumnHeader chNr;
        private ColumnHeader chUArt;
        private ColumnHeader chAbgezogen;
        private ColumnHeader chBezahlt;
        private ColumnHeader chBeschreibg;
        private FocusableGroupBox grpFArt;
        private EditableListView lvFehlzeiten;
        private ColumnHeader chFehlNr;
        private ColumnHeader chBez;
        private ColumnHeader chEntschuldigt;
        private ColumnHeader chBezahlung;
        private ColumnHeader chBem;
        private EditableListView lvFeiertage;
        private ColumnHeader chFeiertag;
        private ColumnHeader chDatum;
        private ColumnHeader chbenutzerdef;
        private TabPage tpDatenbank;
        private GroupBox gblöschen;
        private ZephirLabel label8;
        private ZephirComboBox cobAlter;
        private ZephirButton buBereinigen;
        private ZephirLabel laMandantenverwaltung;
        private ZephirLabel zephirLabel1;
        private Button buMandantenverwaltung;
        private ZephirCheckBox cbAusscheiden;
        private ZephirCheckBox cbAutomatischlöschen;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose; the base form's own cleanup
        /// runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Designer-built layout: creates the five tab pages in display order Abschluss,
        /// Urlaubseinrichtung, Feiertage, Fehlzeiten, Datenbank, positions the inherited toolbar
        /// and OK/Abbrechen buttons, and wires the list-view add, edit and delete events and the
        /// button clicks to the handlers below. It also sets defaults the code relies on: the three
        /// booking text boxes start Protected and read-only, raVerfall starts checked,
        /// buBenutzerdefiniert starts hidden, the holiday list starts Protected, and the two type
        /// lists start editable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonalEinrichtungDialog));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpAbschluss = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buReset = new System.Windows.Forms.Button();
            this.tbFolgemonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBuchungsmonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBuchungsjahr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buMonatsabschluss = new System.Windows.Forms.Button();
            this.lvMonate = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMonate = new System.Windows.Forms.ColumnHeader();
            this.lvJahre = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chJahre = new System.Windows.Forms.ColumnHeader();
            this.buJaAbschluss = new System.Windows.Forms.Button();
            this.tpUArt = new System.Windows.Forms.TabPage();
            this.grpUArt = new WindowsControlLibrary.FocusableGroupBox();
            this.lvUrlaubsarten = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chUArt = new System.Windows.Forms.ColumnHeader();
            this.chAbgezogen = new System.Windows.Forms.ColumnHeader();
            this.chBezahlt = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibg = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.raKeinVerfall = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raVerfall = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucdateVerfallen = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tpFeiertage = new System.Windows.Forms.TabPage();
            this.grpFeiertage = new WindowsControlLibrary.FocusableGroupBox();
            this.lvFeiertage = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chFeiertag = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chbenutzerdef = new System.Windows.Forms.ColumnHeader();
            this.laMandantenverwaltung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buMandantenverwaltung = new System.Windows.Forms.Button();
            this.buBenutzerdefiniert = new System.Windows.Forms.Button();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBundesland = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tpFehlzeiten = new System.Windows.Forms.TabPage();
            this.grpFArt = new WindowsControlLibrary.FocusableGroupBox();
            this.lvFehlzeiten = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chFehlNr = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chEntschuldigt = new System.Windows.Forms.ColumnHeader();
            this.chBezahlung = new System.Windows.Forms.ColumnHeader();
            this.chBem = new System.Windows.Forms.ColumnHeader();
            this.tpDatenbank = new System.Windows.Forms.TabPage();
            this.gblöschen = new System.Windows.Forms.GroupBox();
            this.cbAusscheiden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buBereinigen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.cbAutomatischlöschen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAlter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tcFormular.SuspendLayout();
            this.tpAbschluss.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tpUArt.SuspendLayout();
            this.grpUArt.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tpFeiertage.SuspendLayout();
            this.grpFeiertage.SuspendLayout();
            this.tpFehlzeiten.SuspendLayout();
            this.grpFArt.SuspendLayout();
            this.tpDatenbank.SuspendLayout();
            this.gblöschen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 680);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(576, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 680);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 680);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("269e0e6b-d6d2-47c7-943b-02e02be249d2");
            this.tcFormular.Controls.Add(this.tpAbschluss);
            this.tcFormular.Controls.Add(this.tpUArt);
            this.tcFormular.Controls.Add(this.tpFeiertage);
            this.tcFormular.Controls.Add(this.tpFehlzeiten);
            this.tcFormular.Controls.Add(this.tpDatenbank);
            this.tcFormular.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tcFormular.ItemSize = new System.Drawing.Size(49, 20);
            this.tcFormular.Location = new System.Drawing.Point(0, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(576, 328);
            this.tcFormular.TabIndex = 0;
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            // 
            // tpAbschluss
            // 
            this.tpAbschluss.Controls.Add(this.groupBox3);
            this.tpAbschluss.Location = new System.Drawing.Point(4, 24);
            this.tpAbschluss.Name = "tpAbschluss";
            this.tpAbschluss.Size = new System.Drawing.Size(568, 300);
            this.tpAbschluss.TabIndex = 0;
            this.tpAbschluss.Text = "Personalabschluss";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.buReset);
            this.groupBox3.Controls.Add(this.tbFolgemonat);
            this.groupBox3.Controls.Add(this.tbBuchungsmonat);
            this.groupBox3.Controls.Add(this.tbBuchungsjahr);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.buMonatsabschluss);
            this.groupBox3.Controls.Add(this.lvMonate);
            this.groupBox3.Controls.Add(this.lvJahre);
            this.groupBox3.Controls.Add(this.buJaAbschluss);
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(568, 297);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Abschlüsse";
            // 
            // buReset
            // 
            this.buReset.Location = new System.Drawing.Point(24, 216);
            this.buReset.Name = "buReset";
            this.buReset.Size = new System.Drawing.Size(88, 23);
            this.buReset.TabIndex = 37;
            this.buReset.TabStop = false;
            this.buReset.Text = "Zurücksetzen";
            this.buReset.Click += new System.EventHandler(this.buReset_Click);
            // 
            // tbFolgemonat
            // 
            this.tbFolgemonat.BackColor = System.Drawing.Color.Beige;
            this.tbFolgemonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFolgemonat.Location = new System.Drawing.Point(24, 184);
            this.tbFolgemonat.Name = "tbFolgemonat";
            this.tbFolgemonat.Protected = true;
            this.tbFolgemonat.ReadOnly = true;
            this.tbFolgemonat.Size = new System.Drawing.Size(80, 21);
            this.tbFolgemonat.TabIndex = 36;
            this.tbFolgemonat.TabStop = false;
            // 
            // tbBuchungsmonat
            // 
            this.tbBuchungsmonat.BackColor = System.Drawing.Color.Beige;
            this.tbBuchungsmonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsmonat.Location = new System.Drawing.Point(24, 120);
            this.tbBuchungsmonat.Name = "tbBuchungsmonat";
            this.tbBuchungsmonat.Protected = true;
            this.tbBuchungsmonat.ReadOnly = true;
            this.tbBuchungsmonat.Size = new System.Drawing.Size(80, 21);
            this.tbBuchungsmonat.TabIndex = 35;
            this.tbBuchungsmonat.TabStop = false;
            // 
            // tbBuchungsjahr
            // 
            this.tbBuchungsjahr.BackColor = System.Drawing.Color.Beige;
            this.tbBuchungsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsjahr.Location = new System.Drawing.Point(24, 56);
            this.tbBuchungsjahr.MaxLength = 11;
            this.tbBuchungsjahr.Name = "tbBuchungsjahr";
            this.tbBuchungsjahr.Protected = true;
            this.tbBuchungsjahr.ReadOnly = true;
            this.tbBuchungsjahr.Size = new System.Drawing.Size(80, 21);
            this.tbBuchungsjahr.TabIndex = 34;
            this.tbBuchungsjahr.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(24, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 32);
            this.label7.TabIndex = 33;
            this.label7.Text = "Aktuelles Buchungsjahr";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 152);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 32);
            this.label6.TabIndex = 32;
            this.label6.Text = "Aktueller Folgemonat";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 32);
            this.label3.TabIndex = 31;
            this.label3.Text = "Aktueller Buchungsmonat";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(376, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 32);
            this.label2.TabIndex = 30;
            this.label2.Text = "Bisher durchgeführte Jahresabschlüsse:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(184, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 48);
            this.label1.TabIndex = 29;
            this.label1.Text = "Bisher für das aktuelle Jahr durchgeführte Monatsabschlüsse:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buMonatsabschluss
            // 
            this.buMonatsabschluss.Location = new System.Drawing.Point(184, 216);
            this.buMonatsabschluss.Name = "buMonatsabschluss";
            this.buMonatsabschluss.Size = new System.Drawing.Size(128, 24);
            this.buMonatsabschluss.TabIndex = 28;
            this.buMonatsabschluss.Text = "Monatsabschluss";
            this.buMonatsabschluss.Click += new System.EventHandler(this.buMonatsabschluss_Click);
            // 
            // lvMonate
            // 
            this.lvMonate.AllowColumnReorder = true;
            this.lvMonate.BackColor = System.Drawing.Color.Beige;
            this.lvMonate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonate});
            this.lvMonate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMonate.FullRowSelect = true;
            this.lvMonate.GridLines = true;
            this.lvMonate.HideSelection = false;
            this.lvMonate.Location = new System.Drawing.Point(184, 80);
            this.lvMonate.Name = "lvMonate";
            this.lvMonate.Protected = true;
            this.lvMonate.Size = new System.Drawing.Size(128, 128);
            this.lvMonate.TabIndex = 27;
            this.lvMonate.UseCompatibleStateImageBehavior = false;
            this.lvMonate.View = System.Windows.Forms.View.Details;
            // 
            // chMonate
            // 
            this.chMonate.Text = "Monate";
            this.chMonate.Width = 100;
            // 
            // lvJahre
            // 
            this.lvJahre.AllowColumnReorder = true;
            this.lvJahre.BackColor = System.Drawing.Color.Beige;
            this.lvJahre.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chJahre});
            this.lvJahre.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvJahre.FullRowSelect = true;
            this.lvJahre.GridLines = true;
            this.lvJahre.HideSelection = false;
            this.lvJahre.Location = new System.Drawing.Point(376, 80);
            this.lvJahre.Name = "lvJahre";
            this.lvJahre.Protected = true;
            this.lvJahre.Size = new System.Drawing.Size(128, 128);
            this.lvJahre.TabIndex = 26;
            this.lvJahre.UseCompatibleStateImageBehavior = false;
            this.lvJahre.View = System.Windows.Forms.View.Details;
            // 
            // chJahre
            // 
            this.chJahre.Text = "Jahre";
            this.chJahre.Width = 100;
            // 
            // buJaAbschluss
            // 
            this.buJaAbschluss.Location = new System.Drawing.Point(376, 216);
            this.buJaAbschluss.Name = "buJaAbschluss";
            this.buJaAbschluss.Size = new System.Drawing.Size(128, 24);
            this.buJaAbschluss.TabIndex = 25;
            this.buJaAbschluss.Text = "Jahresabschluss ";
            this.buJaAbschluss.Click += new System.EventHandler(this.buJaAbschluss_Click);
            // 
            // tpUArt
            // 
            this.tpUArt.Controls.Add(this.grpUArt);
            this.tpUArt.Controls.Add(this.groupBox2);
            this.tpUArt.Location = new System.Drawing.Point(4, 24);
            this.tpUArt.Name = "tpUArt";
            this.tpUArt.Size = new System.Drawing.Size(568, 300);
            this.tpUArt.TabIndex = 2;
            this.tpUArt.Text = "Urlaubseinrichtung";
            // 
            // grpUArt
            // 
            this.grpUArt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpUArt.Controls.Add(this.lvUrlaubsarten);
            this.grpUArt.ForeColor = System.Drawing.Color.Black;
            this.grpUArt.Location = new System.Drawing.Point(168, 0);
            this.grpUArt.Name = "grpUArt";
            this.grpUArt.Size = new System.Drawing.Size(400, 297);
            this.grpUArt.TabIndex = 2;
            this.grpUArt.TabStop = false;
            this.grpUArt.Text = "Urlaubsarten";
            // 
            // lvUrlaubsarten
            // 
            this.lvUrlaubsarten.AllowColumnReorder = true;
            this.lvUrlaubsarten.BackColor = System.Drawing.SystemColors.Window;
            this.lvUrlaubsarten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chUArt,
            this.chAbgezogen,
            this.chBezahlt,
            this.chBeschreibg});
            this.lvUrlaubsarten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUrlaubsarten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUrlaubsarten.FullRowSelect = true;
            this.lvUrlaubsarten.GridLines = true;
            this.lvUrlaubsarten.HideSelection = false;
            this.lvUrlaubsarten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemÄndern;
            this.lvUrlaubsarten.Location = new System.Drawing.Point(3, 17);
            this.lvUrlaubsarten.Name = "lvUrlaubsarten";
            this.lvUrlaubsarten.Protected = false;
            this.lvUrlaubsarten.Size = new System.Drawing.Size(394, 277);
            this.lvUrlaubsarten.TabIndex = 1;
            this.lvUrlaubsarten.UseCompatibleStateImageBehavior = false;
            this.lvUrlaubsarten.View = System.Windows.Forms.View.Details;
            this.lvUrlaubsarten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUrlaubsarten_ItemLöschen);
            this.lvUrlaubsarten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUrlaubsarten_ItemHinzufügen);
            this.lvUrlaubsarten.SelectedIndexChanged += new System.EventHandler(this.lvUrlaubsarten_SelectedIndexChanged);
            this.lvUrlaubsarten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUrlaubsarten_ItemBearbeiten);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            // 
            // chUArt
            // 
            this.chUArt.Text = "Urlaubsart";
            this.chUArt.Width = 80;
            // 
            // chAbgezogen
            // 
            this.chAbgezogen.Text = "Abgezogen";
            this.chAbgezogen.Width = 55;
            // 
            // chBezahlt
            // 
            this.chBezahlt.Text = "Bezahlt";
            this.chBezahlt.Width = 55;
            // 
            // chBeschreibg
            // 
            this.chBeschreibg.Text = "Beschreibung";
            this.chBeschreibg.Width = 150;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.groupBox2.Controls.Add(this.raKeinVerfall);
            this.groupBox2.Controls.Add(this.raVerfall);
            this.groupBox2.Controls.Add(this.ucdateVerfallen);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(168, 297);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Restansprüche";
            // 
            // raKeinVerfall
            // 
            this.raKeinVerfall.BackColor = System.Drawing.SystemColors.Control;
            this.raKeinVerfall.Location = new System.Drawing.Point(24, 40);
            this.raKeinVerfall.Name = "raKeinVerfall";
            this.raKeinVerfall.Size = new System.Drawing.Size(112, 40);
            this.raKeinVerfall.TabIndex = 26;
            this.raKeinVerfall.Text = "Restansprüche verfallen nicht";
            this.raKeinVerfall.UseVisualStyleBackColor = false;
            this.raKeinVerfall.ContentChanged += new System.EventHandler(this.ContentChange_raKeinVerfall);
            // 
            // raVerfall
            // 
            this.raVerfall.Checked = true;
            this.raVerfall.Location = new System.Drawing.Point(24, 88);
            this.raVerfall.Name = "raVerfall";
            this.raVerfall.Size = new System.Drawing.Size(112, 32);
            this.raVerfall.TabIndex = 25;
            this.raVerfall.TabStop = true;
            this.raVerfall.Text = "Restansprüche verfallen am";
            // 
            // ucdateVerfallen
            // 
            this.ucdateVerfallen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucdateVerfallen.Location = new System.Drawing.Point(40, 128);
            this.ucdateVerfallen.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucdateVerfallen.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucdateVerfallen.Name = "ucdateVerfallen";
            this.ucdateVerfallen.Size = new System.Drawing.Size(88, 26);
            this.ucdateVerfallen.TabIndex = 24;
            // 
            // tpFeiertage
            // 
            this.tpFeiertage.Controls.Add(this.grpFeiertage);
            this.tpFeiertage.Location = new System.Drawing.Point(4, 24);
            this.tpFeiertage.Name = "tpFeiertage";
            this.tpFeiertage.Size = new System.Drawing.Size(568, 300);
            this.tpFeiertage.TabIndex = 1;
            this.tpFeiertage.Text = "Feiertage";
            // 
            // grpFeiertage
            // 
            this.grpFeiertage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpFeiertage.Controls.Add(this.lvFeiertage);
            this.grpFeiertage.Controls.Add(this.laMandantenverwaltung);
            this.grpFeiertage.Controls.Add(this.zephirLabel1);
            this.grpFeiertage.Controls.Add(this.buMandantenverwaltung);
            this.grpFeiertage.Controls.Add(this.buBenutzerdefiniert);
            this.grpFeiertage.Controls.Add(this.label5);
            this.grpFeiertage.Controls.Add(this.cobBundesland);
            this.grpFeiertage.Controls.Add(this.label4);
            this.grpFeiertage.ForeColor = System.Drawing.Color.Black;
            this.grpFeiertage.Location = new System.Drawing.Point(0, 0);
            this.grpFeiertage.Name = "grpFeiertage";
            this.grpFeiertage.Size = new System.Drawing.Size(568, 297);
            this.grpFeiertage.TabIndex = 0;
            this.grpFeiertage.TabStop = false;
            this.grpFeiertage.Text = "Feiertage";
            // 
            // lvFeiertage
            // 
            this.lvFeiertage.AllowColumnReorder = true;
            this.lvFeiertage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFeiertage.BackColor = System.Drawing.Color.Beige;
            this.lvFeiertage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFeiertag,
            this.chDatum,
            this.chbenutzerdef});
            this.lvFeiertage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFeiertage.FullRowSelect = true;
            this.lvFeiertage.GridLines = true;
            this.lvFeiertage.HideSelection = false;
            this.lvFeiertage.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemÄndern;
            this.lvFeiertage.Location = new System.Drawing.Point(112, 144);
            this.lvFeiertage.Name = "lvFeiertage";
            this.lvFeiertage.Protected = true;
            this.lvFeiertage.Size = new System.Drawing.Size(448, 144);
            this.lvFeiertage.TabIndex = 5;
            this.lvFeiertage.UseCompatibleStateImageBehavior = false;
            this.lvFeiertage.View = System.Windows.Forms.View.Details;
            this.lvFeiertage.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFeiertage_ItemLöschen);
            this.lvFeiertage.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFeiertage_ItemHinzufügen);
            this.lvFeiertage.SelectedIndexChanged += new System.EventHandler(this.lvFeiertage_SelectedIndexChanged);
            this.lvFeiertage.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFeiertage_ItemBearbeiten);
            // 
            // chFeiertag
            // 
            this.chFeiertag.Text = "Feiertag";
            this.chFeiertag.Width = 168;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 90;
            // 
            // chbenutzerdef
            // 
            this.chbenutzerdef.Text = "";
            this.chbenutzerdef.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chbenutzerdef.Width = 25;
            // 
            // laMandantenverwaltung
            // 
            this.laMandantenverwaltung.Location = new System.Drawing.Point(112, 72);
            this.laMandantenverwaltung.Name = "laMandantenverwaltung";
            this.laMandantenverwaltung.Size = new System.Drawing.Size(440, 16);
            this.laMandantenverwaltung.TabIndex = 8;
            this.laMandantenverwaltung.Text = "Nur die Nutzer \"Boss\" und \"Admin\" können den Mandanten bearbeiten.";
            this.laMandantenverwaltung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(112, 16);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(448, 56);
            this.zephirLabel1.TabIndex = 7;
            this.zephirLabel1.Text = "In diesem Menü können Feiertage bearbeitet und Bundesländern zugewiesen werden. D" +
                "as Bundesland des Mandanten kann nur in der Mandantenverwaltung eingestellt werde" +
                "n.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buMandantenverwaltung
            // 
            this.buMandantenverwaltung.Location = new System.Drawing.Point(112, 72);
            this.buMandantenverwaltung.Name = "buMandantenverwaltung";
            this.buMandantenverwaltung.Size = new System.Drawing.Size(312, 24);
            this.buMandantenverwaltung.TabIndex = 7;
            this.buMandantenverwaltung.Text = "Mandantenverwaltung";
            this.buMandantenverwaltung.Click += new System.EventHandler(this.buMandantenverwaltung_Click);
            // 
            // buBenutzerdefiniert
            // 
            this.buBenutzerdefiniert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buBenutzerdefiniert.Location = new System.Drawing.Point(112, 264);
            this.buBenutzerdefiniert.Name = "buBenutzerdefiniert";
            this.buBenutzerdefiniert.Size = new System.Drawing.Size(312, 24);
            this.buBenutzerdefiniert.TabIndex = 6;
            this.buBenutzerdefiniert.Text = "Benutzerdefinierte Feiertage";
            this.buBenutzerdefiniert.Visible = false;
            this.buBenutzerdefiniert.Click += new System.EventHandler(this.buBenutzerdefiniert_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "Feiertage";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBundesland
            // 
            this.cobBundesland.BackColor = System.Drawing.Color.Beige;
            this.cobBundesland.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBundesland.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBundesland.IsReadOnly = false;
            this.cobBundesland.Location = new System.Drawing.Point(112, 112);
            this.cobBundesland.Name = "cobBundesland";
            this.cobBundesland.Protected = true;
            this.cobBundesland.Size = new System.Drawing.Size(312, 23);
            this.cobBundesland.Sorted = true;
            this.cobBundesland.TabIndex = 1;
            this.cobBundesland.TabStop = false;
            this.cobBundesland.SelectedIndexChanged += new System.EventHandler(this.cobBundesland_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "Bundesland";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpFehlzeiten
            // 
            this.tpFehlzeiten.Controls.Add(this.grpFArt);
            this.tpFehlzeiten.Location = new System.Drawing.Point(4, 24);
            this.tpFehlzeiten.Name = "tpFehlzeiten";
            this.tpFehlzeiten.Size = new System.Drawing.Size(568, 300);
            this.tpFehlzeiten.TabIndex = 3;
            this.tpFehlzeiten.Text = "Fehlzeiteneinrichtung";
            // 
            // grpFArt
            // 
            this.grpFArt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpFArt.Controls.Add(this.lvFehlzeiten);
            this.grpFArt.ForeColor = System.Drawing.Color.Black;
            this.grpFArt.Location = new System.Drawing.Point(0, 0);
            this.grpFArt.Name = "grpFArt";
            this.grpFArt.Size = new System.Drawing.Size(568, 297);
            this.grpFArt.TabIndex = 0;
            this.grpFArt.TabStop = false;
            this.grpFArt.Text = "Arten von Fehlzeiten";
            // 
            // lvFehlzeiten
            // 
            this.lvFehlzeiten.AllowColumnReorder = true;
            this.lvFehlzeiten.BackColor = System.Drawing.SystemColors.Window;
            this.lvFehlzeiten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFehlNr,
            this.chBez,
            this.chEntschuldigt,
            this.chBezahlung,
            this.chBem});
            this.lvFehlzeiten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFehlzeiten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFehlzeiten.FullRowSelect = true;
            this.lvFehlzeiten.GridLines = true;
            this.lvFehlzeiten.HideSelection = false;
            this.lvFehlzeiten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemÄndern;
            this.lvFehlzeiten.Location = new System.Drawing.Point(3, 17);
            this.lvFehlzeiten.Name = "lvFehlzeiten";
            this.lvFehlzeiten.Protected = false;
            this.lvFehlzeiten.Size = new System.Drawing.Size(562, 277);
            this.lvFehlzeiten.TabIndex = 1;
            this.lvFehlzeiten.UseCompatibleStateImageBehavior = false;
            this.lvFehlzeiten.View = System.Windows.Forms.View.Details;
            this.lvFehlzeiten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFehlzeiten_ItemLöschen);
            this.lvFehlzeiten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFehlzeiten_ItemHinzufügen);
            this.lvFehlzeiten.SelectedIndexChanged += new System.EventHandler(this.lvFehlzeiten_SelectedIndexChanged);
            this.lvFehlzeiten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvFehlzeiten_ItemBearbeiten);
            // 
            // chFehlNr
            // 
            this.chFehlNr.Text = "Nr";
            this.chFehlNr.Width = 40;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 150;
            // 
            // chEntschuldigt
            // 
            this.chEntschuldigt.Text = "Entschuldigt";
            this.chEntschuldigt.Width = 80;
            // 
            // chBezahlung
            // 
            this.chBezahlung.Text = "Bezahlt";
            this.chBezahlung.Width = 80;
            // 
            // chBem
            // 
            this.chBem.Text = "Bemerkungen";
            this.chBem.Width = 140;
            // 
            // tpDatenbank
            // 
            this.tpDatenbank.Controls.Add(this.gblöschen);
            this.tpDatenbank.Location = new System.Drawing.Point(4, 24);
            this.tpDatenbank.Name = "tpDatenbank";
            this.tpDatenbank.Size = new System.Drawing.Size(568, 300);
            this.tpDatenbank.TabIndex = 4;
            this.tpDatenbank.Text = "Datenbank";
            // 
            // gblöschen
            // 
            this.gblöschen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gblöschen.Controls.Add(this.cbAusscheiden);
            this.gblöschen.Controls.Add(this.buBereinigen);
            this.gblöschen.Controls.Add(this.cbAutomatischlöschen);
            this.gblöschen.Controls.Add(this.label8);
            this.gblöschen.Controls.Add(this.cobAlter);
            this.gblöschen.Location = new System.Drawing.Point(0, 0);
            this.gblöschen.Name = "gblöschen";
            this.gblöschen.Size = new System.Drawing.Size(568, 297);
            this.gblöschen.TabIndex = 0;
            this.gblöschen.TabStop = false;
            this.gblöschen.Text = "Löschen";
            // 
            // cbAusscheiden
            // 
            this.cbAusscheiden.Checked = true;
            this.cbAusscheiden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAusscheiden.Location = new System.Drawing.Point(16, 80);
            this.cbAusscheiden.Name = "cbAusscheiden";
            this.cbAusscheiden.Size = new System.Drawing.Size(496, 24);
            this.cbAusscheiden.TabIndex = 4;
            this.cbAusscheiden.Text = "Mitarbeiter nach Austrittsdatum automatisch als entlassen markieren";
            // 
            // buBereinigen
            // 
            this.buBereinigen.Location = new System.Drawing.Point(372, 31);
            this.buBereinigen.Name = "buBereinigen";
            this.buBereinigen.Size = new System.Drawing.Size(176, 24);
            this.buBereinigen.TabIndex = 3;
            this.buBereinigen.Text = "Datenbank jetzt bereinigen..";
            this.buBereinigen.Click += new System.EventHandler(this.buBereinigen_Click);
            // 
            // cbAutomatischlöschen
            // 
            this.cbAutomatischlöschen.Location = new System.Drawing.Point(16, 32);
            this.cbAutomatischlöschen.Name = "cbAutomatischlöschen";
            this.cbAutomatischlöschen.Size = new System.Drawing.Size(232, 24);
            this.cbAutomatischlöschen.TabIndex = 0;
            this.cbAutomatischlöschen.Text = "automatisch Einträge löschen älter als";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(320, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 24);
            this.label8.TabIndex = 2;
            this.label8.Text = "Jahre";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cobAlter
            // 
            this.cobAlter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAlter.Location = new System.Drawing.Point(256, 32);
            this.cobAlter.Name = "cobAlter";
            this.cobAlter.Size = new System.Drawing.Size(56, 23);
            this.cobAlter.TabIndex = 1;
            // 
            // PersonalEinrichtungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(576, 381);
            this.Controls.Add(this.tcFormular);
            this.Name = "PersonalEinrichtungDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Einrichtung";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tpAbschluss.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tpUArt.ResumeLayout(false);
            this.grpUArt.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tpFeiertage.ResumeLayout(false);
            this.grpFeiertage.ResumeLayout(false);
            this.tpFehlzeiten.ResumeLayout(false);
            this.grpFArt.ResumeLayout(false);
            this.tpDatenbank.ResumeLayout(false);
            this.gblöschen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        /// <summary>
        /// The setup record all tabs read from and write to; Datensatz hands it to the base form,
        /// and UpdateButtons treats null as having no record.
        /// </summary>
        private PersonalEinrichtung personaleinrichtung;
        /// <summary>
        /// Set once Bearbeiten or a new leave or absence type has switched into edit mode with
        /// every tab loaded; while it is false each tab change reloads the mask, and Verwerfen
        /// clears it again.
        /// </summary>
        private bool geladen;
        /// <summary>
        /// While true, MaskenLaden fills every tab instead of only the selected one, so edits
        /// across tabs start from current values; set by Bearbeiten and the Neu paths, cleared by
        /// Verwerfen.
        /// </summary>
        private bool bearbeiten;
        /// <summary>
        /// Database key of the state whose holidays are shown; written only by
        /// cobBundesland_SelectedIndexChanged and read by the holiday load, edit, delete and button
        /// logic. A value below 1 makes FeiertageLaden skip the movable holidays.
        /// </summary>
        private int Bundesland;

        /// <summary>
        /// Movable holidays of the current state, rebuilt by BeweglicheFeiertageLaden and passed to
        /// the holiday dialog so it can take them into account.
        /// </summary>
        public System.Collections.ArrayList beweglicheFeiertage = new System.Collections.ArrayList();
        /// <summary>
        /// Setup order matters: controls are built first, then roles and change handlers, then the
        /// record is loaded, because the state combo handler and MaskenLaden both read
        /// personaleinrichtung.
        /// </summary>
        public PersonalEinrichtungDialog( User user) : base ( user,CallaTia.LizenzTyp.SoloPersonal,"35")
        {
            InitializeComponent();

            // Registers the five role codes C1 to C5 that the tab Enter handlers later assign to
            // aktRolle, one per tab.
            RolleBeimStartFestlegen("35", "C1", "C2", "C3", "C4", "C5",null);

            // Suchpanel abhängen
            InitZephirBaseClass(null, tcFormular, false);

            // Änderung-Event für die Controls
            this.ChangedHandlerInstallieren(this);

            // Wenn kein Admin oder Boss, Mandanten nicht bearbeitbar
            if (user.Rechte.Permission (CallaTia.Access.Mandantenverwaltung ))
            {
                // Users with the Mandantenverwaltung permission get the button, all others only
                // the hint label; both sit at the same position, so exactly one of them is
                // visible.
                laMandantenverwaltung.Visible=false;
                buMandantenverwaltung.Visible=true;
            }
            else
            {
                laMandantenverwaltung.Visible=true;
                buMandantenverwaltung.Visible=false;
            }

            // Personaleinrichtung laden
            personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();

            // Verfallsdatum Prüfen
            DateTime aktuelldate = dbConn.GetDate();
            // A stored lapse date that already lies in the past only triggers a warning here; the
            // value stays in the record, and Speichern refuses to store a past date, so the user
            // has to enter a new one before the next save.
            if (personaleinrichtung.dateVerfall != null)
            {
                if(personaleinrichtung.dateVerfall < aktuelldate)
                {
                    MessageBox.Show(Sprachtools.Translate("Das Datum wann die Restansprüche des Urlaubes verfallen ist veraltet.\n"+
                        "Bitte geben Sie ein neues ein."),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }

            // Columntypes anpassen
            lvFeiertage.SetColumnTypes( new ZephirColumnTypes[] {ZephirColumnTypes.Text, ZephirColumnTypes.Datum, ZephirColumnTypes.Text } );  

            // laden cobBundesland
            cobBundesland.SetContent("Bundesland",user.Datenbankverbindung,"Bundesland","BundID","aBundName");
            // Shows the client's default state by name; the record must already be loaded at this
            // point because the SelectedIndexChanged handler reads personaleinrichtung.
            cobBundesland.Text = new DataTableMap("Bundesland","BundID","aBundName").GetName(user.Mandant.DefaultBundID);
            // Calling the handler directly fills the holiday list and sets Bundesland even when
            // setting Text raised no change event.
            cobBundesland_SelectedIndexChanged(null, null);

            // Änderungsevent von cobBundesland aktivieren
            cobBundesland.SelectedIndexChanged +=new EventHandler(cobBundesland_SelectedIndexChanged);

            //Kopierenbutton deaktivieren
            this.toolBar.Buttons.Remove(this.buKopieren);

            //GotFocusEvents setzen
            this.GotFocusHandlerInstallieren(grpUArt,new EventHandler(grpUArt_GotFocus));
            // Focus entry and exit of the two type groups toggle their Activated flags, which
            // ActiveListView, Neu and UpdateButtons use to decide which list the toolbar acts on.
            this.GotFocusHandlerInstallieren(grpFArt,new EventHandler(grpFArt_GotFocus));

            //LostFocusevent setzen
            this.LostFocusHandlerInstallieren(grpUArt,new EventHandler(grpUArt_LostFocus));
            this.LostFocusHandlerInstallieren(grpFArt,new EventHandler(grpFArt_LostFocus));

            // EnterEvents der Tabpages
            tpAbschluss.Enter += new EventHandler(tpAbschluss_Enter);
            // Entering a tab sets that tab's role code and locks its controls when the role lacks
            // change rights.
            tpUArt.Enter += new EventHandler(tpUArt_Enter);
            tpFeiertage.Enter += new EventHandler(tpFeiertage_Enter);
            tpFehlzeiten.Enter += new EventHandler(tpFehlzeiten_Enter);
            tpDatenbank.Enter += new EventHandler (tpDatenbank_Enter);

            // Editiermodus
            Editiermodus(personaleinrichtung.IsNew);

            //Felder laden
            MaskenLaden();

            // The toolbar is computed once the mask has been loaded with the initial edit mode.
            UpdateButtons();
            // Role codes and tab pages are passed in matching order, C1 with tpAbschluss through
            // C5 with tpDatenbank, each list closed by null.
            this.TabPagesAnzeigeAnpassen(tcFormular, "C1", "C2", "C3", "C4", "C5", null , tpAbschluss, tpUArt, tpFeiertage, tpFehlzeiten,tpDatenbank,null);

        }

        /// <summary>
        /// Runs the full normal setup first, then switches straight into edit mode when bearbeiten
        /// is true.
        /// </summary>
        public PersonalEinrichtungDialog( User user, bool bearbeiten) : this(user)
        {
            if ( bearbeiten ) Bearbeiten();
        }

        #region Überschreibungen

        /// <summary>
        /// The record the base form works with; Speichern treats null as nothing to save and
        /// returns success.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get{ return personaleinrichtung; }
        }

        /// <summary>
        /// Returns the list of whichever type group is marked Activated, and null when neither
        /// group is, for example on the closing, holiday and database tabs.
        /// </summary>
        public override ZephirListView ActiveListView 
        {
            get 
            {
                if (grpUArt.Activated) return lvUrlaubsarten;
                if (grpFArt.Activated) return lvFehlzeiten;
                return null;
            }
        }
        

        /// <summary>
        /// Maske mit den Datenbankparametern laden 
        /// </summary>
        protected override void MaskenLaden()
        {
            // Editiermodus ausschalten solange geladen wird damit änderungsevents nicht mehrmals angesprungen werden..
            bool bisher = editiermodus;
            // Switched off while controls are filled so the change events they raise are not taken
            // as user edits; the previous value is restored at the end, before the toolbar update.
            editiermodus = false;
            #region Einrichtung Abschluss laden

            // Each section loads only for the selected tab, or for every tab while bearbeiten is
            // set.
            if (tcFormular.SelectedTab == tpAbschluss || bearbeiten)
            {
                // A month close with Jahr 0 and a last year close of 0 are both shown as empty
                // fields below.
                Monatsabschluss monat = Monatsabschluss.LetzterMonatsabschluss();
                int jahr = Jahresabschluss.LetzterJahresabschluss();

                DateTime heute = this.user.Datenbankverbindung.GetDate();

                // ListView Monatsabschluss
                MonatsListViewLaden();
                // ListView Jahresabschluss
                JahresListViewLaden();

                // The booking year is the year after the last closed one: a last year close Y
                // shows Y+1.
                if(jahr == 0) tbBuchungsjahr.Text = "";
                else tbBuchungsjahr.Value = jahr+1;

                if(monat.Jahr == 0)
                {
                    tbBuchungsmonat.Text = "";
                    tbFolgemonat.Text = "";
                }
                else
                {
                    string folg;
                    string bucht;

                    // Booking month is the month after the last month close and the follow-up
                    // month the one after that, wrapping at December: last close 12/Y gives
                    // 01/(Y+1) and 02/(Y+1); 11/Y gives 12/Y and 01/(Y+1); 05/Y gives 06/Y and
                    // 07/Y.
                    if(monat.Monat == 12)
                    {
                        bucht = "01/"+(monat.Jahr+1).ToString();
                        folg = "02/"+(monat.Jahr+1).ToString();
                    }
                    else
                    {
                        // The {0:00} format pads single-digit months, keeping the mm/yyyy shape
                        // that StringIsCustomFormat checks on save.
                        bucht = string.Format("{0:00}/{1}",monat.Monat+1,monat.Jahr);
                        if(monat.Monat + 1 == 12)
                            folg = "01/"+(monat.Jahr+1).ToString();
                        else
                            folg = string.Format("{0:00}/{1}",monat.Monat+2 ,monat.Jahr);
                    }
                    tbBuchungsmonat.Text = bucht;
                    tbFolgemonat.Text = folg;
                }
            }

            #endregion

            #region Einrichtung UArt laden

            if ( tcFormular.SelectedTab == tpUArt || bearbeiten )
            {
                // The two radio buttons are loaded from separate record flags rather than from one
                // value.
                raVerfall.Checked = personaleinrichtung.RestansprücheVerfallen;
                ucdateVerfallen.ZephirValue = personaleinrichtung.dateVerfall;

                raKeinVerfall.Checked = personaleinrichtung.Restansprüche;

                UrlaubsartLaden();
            }

            #endregion

            #region Einrichtung FArt laden

            if ( tcFormular.SelectedTab == tpFehlzeiten || bearbeiten )
            {
                FehlzeitartLaden();
            }

            #endregion

            #region Einrichtung Feiertage laden

            if ( tcFormular.SelectedTab == tpFeiertage || bearbeiten )
            {
                // Wichtig ist, dass wenn man in den Feiertagen das erste mal eintritt im SelectedIndexChanged Event der Combobox, die eine Combobox Bundesland enthält,
                // die Liste, die geladen wird, die HauptFeiertagsliste ist, die zum Schluss wieder zurückgesetzt wird. Sonst würden sich einträge in der TempFeiertagsliste
                // befinden. Bei späteren betreten des Feiertags Tabs wird aber immer das geändere bundesland über den Funktionsaufruf
                // übergeben werden. Da man nicht in personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland); den
                // aktuellen wert aus der combobox abrufen kann, muss er übergeben werden.
                personaleinrichtung.HauptFeiertagsListe();
                // Uses the field Bundesland, which the combo handler stored from the current
                // selection.
                FeiertageLaden(personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland));
                // Wenn Combobox noch nie benutzt wurde und nur einmal in Feiertag gegangen wird, muss Mandant Default in Combobox gestellt werden
                if(cobBundesland.SelectedIndex == -1)
                    cobBundesland.SetSelectedValueDBKey(user.Mandant.DefaultBundID);
            }

            #endregion

            #region Datenbankregelungen laden

            if ( tcFormular.SelectedTab == tpDatenbank || bearbeiten )
            {
                LöschenLaden();                
            }

            #endregion

            editiermodus = bisher;
            // Recomputes the toolbar after the previous edit mode has been restored.
            UpdateButtons();
        }

        /// <summary>
        /// Switch Editiermodus ein/aus -> Controls behammern
        /// </summary>
        /// <param name="editable"></param>
        protected override void Editiermodus(bool editable)
        {
            // Stores the flag and applies it to the controls of every tab page; the role locks are
            // set separately on tab entry.
            editiermodus = editable;
            foreach (TabPage tp in tcFormular.TabPages)
                this.SetEditable(tp, editable);
        }

        /// <summary>
        /// Beim wechseln von tabpages werden die Maskenwerte neu geladen
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The condition reduces to !geladen: masks reload on tab change only until Bearbeiten
            // or a new leave or absence type has loaded everything and set geladen.
            if ((bearbeiten && !geladen) || !geladen) MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
        /// Laden passend zur Aktiven Tabpage
        /// </summary>
        protected override void Neu()
        {
            // What gets created depends on the selected tab; the two type tabs also need their
            // group marked Activated, which happens on focus entry. The closing and database tabs
            // create nothing.
            if (tcFormular.SelectedTab == tpUArt && grpUArt.Activated)
            {
                UrlaubsartNeu();
            }
            else if (tcFormular.SelectedTab == tpFehlzeiten && grpFArt.Activated)
            {
                FehlzeitartNeu();
            }
                // Feiertage
            else if (tcFormular.SelectedTab == tpFeiertage)
            {
                NeuenBenutzerdefFeiertagAnlegen();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Speichern eines Datensatzes
        /// </summary>
        /// <returns>Wahrheitswert für Erfolg</returns>
        protected override bool Speichern()
        {
            // Guard clauses in order: nothing unsaved means failure, no record means success
            // without work, and any control failing validation stops the save.
            if(!buSpeichern.Enabled) return false;
            if (Datensatz == null) return true;
            if ( ! ValidateAllControls(this) ) return false;
            bool succ;
            if ( personaleinrichtung != null )
            {
                try
                {
                    #region Einrichtung Monatsabschluss speichern

                    // This block runs only while tbBuchungsmonat is not Protected; Bearbeiten
                    // unprotects it when ErstabschlussFestlegen is set. BuchungsmonatFestlegen
                    // writes to the closing tables at once, separately from the Save call further
                    // down, so that write is already done when a later check stops the save.
                    if (!tbBuchungsmonat.Protected)
                    {
                        string buchungsmonat = tbBuchungsmonat.Text;
                        // A six-character entry with '/' at index 1, such as 3/ followed by a
                        // four-digit year, gets a leading zero to reach the seven-character
                        // mm/yyyy form before validation.
                        if ((buchungsmonat.Length == 6) && (buchungsmonat[1] == '/'))
                        {
                            // Wenn der aktuelle Monat nur eine Stelle hat muss vor der Zahl eine Null gesetzt werden
                            buchungsmonat = '0' + buchungsmonat;
                            tbBuchungsmonat.Text = buchungsmonat;
                        }

                        // Prüfen ob buchungsmonat gültig ist
                        if (!this.StringIsCustomFormat(tbBuchungsmonat.Text))
                        {
                            // Thrown as ApplicationException so the catch below shows it as an
                            // input error and the method returns false.
                            throw new ApplicationException(Sprachtools.Translate("Ungültiges Format.\n"+
                                "Bitte geben Sie den Buchungsmonat im Format \"01/1900\" ein.\n"+
                                "Der Monat darf nicht kleiner als 01 und nicht größer als 12 sein."));
                        }
                        else
                        {
                            // Den Buchungsmonat in die Datenbank eintragen
                            this.BuchungsmonatFestlegen();
                        }
                    }
                    
                    #endregion

                    #region Einrichtung Urlaub speichern

                    // Prüfen ob Datum des Verfalls nach dem aktuellen Datum liegt
                    if (ucdateVerfallen.ZephirValue != null)
                    {
                        // A date in the past stops saving so the user can correct it,
                        // so the stored lapse date is never before the save day.
                        if (ucdateVerfallen.ZephirValue < dbConn.GetDate())
                        {
                            MessageBox.Show(Sprachtools.Translate("Das Datum wann die Restansprüche verfallen muss nach dem aktuellen Datum liegen.\n"+
                                "Bitte korrigieren Sie ihre Eingabe."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }

                    // RestansprücheVerfallen
                    personaleinrichtung.RestansprücheVerfallen = raVerfall.Checked;
                    // Both radio states are stored as separate flags; the year close button
                    // requires at least one of them to be true.
                    personaleinrichtung.Restansprüche = raKeinVerfall.Checked;
                    personaleinrichtung.dateVerfall = ucdateVerfallen.ZephirValue;

                    #endregion

                    #region Einrichtung Datenbank speichern

                    // An empty age selection leaves the stored retention age unchanged.
                    if (cobAlter.Text != "")
                        personaleinrichtung.alter = Convert.ToInt16(cobAlter.Text);

                    // The two checkbox states are copied as they are, with no dependency between
                    // them.
                    personaleinrichtung.automatischlöschen = cbAutomatischlöschen.Checked;
                    personaleinrichtung.automatischentlassen = cbAusscheiden.Checked;
                    #endregion

                    // This check runs after the record fields were assigned, so on failure the
                    // record already holds the new values, but Save is not called and the method
                    // returns false.
                    if (raVerfall.Checked && ucdateVerfallen.ZephirValue == null)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Geben Sie ein Datum ein wann die Urlaubsrestansprüche verfallen sollen."));
                    }
                    // After a successful Save the toolbar is updated and the mask reloaded so
                    // derived values such as the booking months are recomputed.
                    personaleinrichtung.Save();
                    UpdateButtons();
                    MaskenLaden();	// nochmal neu einzeln laden mit all Ihren nachwirkungen lädt sich nicht automatisch neu
                    succ = true;
                }
                catch(ApplicationException ex)
                {
                    // Only ApplicationException is caught here; any other exception leaves the
                    // method.
                    ZephirEvents.Notification(ex,Sprachtools.Translate("Eingabefehler"));
                    succ = false;
                }
            }
            else
            {
                return false;
            }
            return succ;
        }

        /// <summary>
        /// Datensatz bearbeiten
        /// </summary>
        protected override void Bearbeiten()
        {
            // Without change rights for the role code of the current tab the call does nothing.
            if (!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd)) return;	// Rolle beachten

            // Listviews..
            try
            {                
                // In edit mode, Bearbeiten on a type or holiday tab edits the selected list item
                // instead of the record; on the holiday tab this branch is taken even with no
                // selection, and BenutzerdefFeiertagBearbeiten then returns at once.
                if ( editiermodus && tcFormular.SelectedTab == tpUArt && lvUrlaubsarten.SelectedItems.Count > 0 )
                {
                    UrlaubsartBearbeiten();
                    return;
                }
                if ( editiermodus && tcFormular.SelectedTab == tpFehlzeiten && lvFehlzeiten.SelectedItems.Count > 0 )
                {
                    FehlzeitartBearbeiten();
                    return;
                }
                if ( editiermodus && tcFormular.SelectedTab == tpFeiertage)
                {
                    BenutzerdefFeiertagBearbeiten();
                    return;
                }
            
                // Already editing the record: nothing more to do.
                if (  personaleinrichtung.Editiermodus ) return; // Überprüfen ob schon geändert wird
                // When QueryEditmode returns true the mask is refreshed before edit mode is
                // switched on.
                if ( personaleinrichtung.QueryEditmode()  ) MaskenLaden(); // Ändernmodus setzen
                bearbeiten = true;
                Editiermodus(true);
                // bearbeiten is set before this call so the load fills every tab.
                MaskenLaden();
                // Keeps the date picker locked while remaining leave does not lapse, matching
                // ContentChange_raKeinVerfall.
                if (raKeinVerfall.Checked) ucdateVerfallen.Protected = true;

                // Felder aus Abschlussseite werden wie beim Neuanlegen behandelt
                this.SetEditable(this.tpAbschluss, false);
                // For the first closing setup the booking month is prefilled with the current
                // database month, focused and made editable, the age combo is preset, and the
                // record is marked changed so Speichern becomes enabled and stores the closing
                // through BuchungsmonatFestlegen.
                if(Monatsabschluss.ErstabschlussFestlegen)
                {
                    System.DateTime heute = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();

                    string formatHeute;
                    // Pads months below 10 so the text has the seven characters
                    // StringIsCustomFormat expects for a four-digit year: month 3 gives 03/ plus
                    // the year, month 11 gives 11/ plus the year.
                    if(heute.Month < 10)
                        formatHeute = "0"+heute.Month+"/"+heute.Year;
                    else
                        formatHeute = heute.Month+"/"+heute.Year;

                    // Einfach den aktuellen Monat und das aktuelle Jahr eintragen
                    tbBuchungsmonat.Text = formatHeute;
                    this.ActiveControl = tbBuchungsmonat;
                    this.tbBuchungsmonat.SelectAll();
                    tbBuchungsmonat.Protected = false;

                    // Im Combobox alter vorbelegen mit 5
                    this.cobAlter.SelectedItem = 5;
                    // Datensatz als verändert markieren
                    DatensatzWurdeVerändert();
                }

                // Stops later tab changes from reloading the mask while editing.
                geladen = true;
                UpdateButtons();
            }
            catch(Exception ex)
            {
                // Any error while switching into edit mode is shown as a notification instead of
                // being passed on.
                ZephirEvents.Notification(ex,Sprachtools.Translate("Fehler beim Laden"));
            }   
        }

        /// <summary>
        /// Bearbeiten verlassen
        /// </summary>
        protected override void Verwerfen()
        {
            // Runs only when there is something to discard.
            if ( ! buVerwerfen.Enabled ) return;
            
            // Reject drops the record's changes; the flags are then reset and a fresh load shows
            // the stored values with every tab read-only.
            personaleinrichtung.Reject(); // Änderungen verwerfen
            BearbeitenVerlassen(true);
            bearbeiten = false;
            geladen = false;
            Editiermodus(false);
            MaskenLaden();
            UpdateButtons();
        }
        

        /// <summary>
        /// In Abhängigkeit des aktiven Tabs werden hier die Löschmethoden aufgerufen
        /// </summary>
        protected override void Löschen()
        {
            // Separate ifs rather than else-if; since only one tab can be selected, at most one
            // branch matches.
            if (!buLöschen.Enabled) return;

            // Urlaubsarten
            if ( editiermodus && tcFormular.SelectedTab == tpUArt && lvUrlaubsarten.SelectedItems.Count > 0 )
            {
                UrlaubsartLöschen();
            }
            // Fehlzeitarten
            if ( editiermodus && tcFormular.SelectedTab == tpFehlzeiten && lvFehlzeiten.SelectedItems.Count > 0 )
            {
                FehlzeitartLöschen();
            }
            // Feiertage
            if ( editiermodus && tcFormular.SelectedTab == tpFeiertage)
            {
                BenutzerdefFeiertagLöschen();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Meldet, dass kein passendes Formular zum Drucken vorhanden ist.
        /// </summary>
        protected override void Drucken()
        {
            MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\n" +
                "Bitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
        }

        protected override void Schnelldrucken()
        {

        }

        /// <summary>
        /// Buttons aktualisieren
        /// </summary>
        protected override void UpdateButtons()
        {
            // Discard and save follow the record's Modified flag; Löschen and Neu start disabled
            // and are enabled below only in the contexts that support them.
            buVerwerfen.Enabled		= personaleinrichtung != null && personaleinrichtung.Modified;
            buSpeichern.Enabled		= personaleinrichtung != null && personaleinrichtung.Modified;
            buLöschen.Enabled		= false;
            // Editing the record is offered only outside edit mode; inside a type list it is
            // re-enabled for a selected item so that item can be edited.
            buBearbeiten.Enabled	= personaleinrichtung != null && ! editiermodus;
            buNeu.Enabled		 	= false;
            buBenutzerdefiniert.Enabled = false;
            if (editiermodus && grpUArt.Activated)
            {
                buNeu.Enabled = true;
                buLöschen.Enabled = false;
                if (lvUrlaubsarten.SelectedItems.Count > 0)
                {
                    // A row without a Tag carries no type object and can be neither edited nor
                    // deleted.
                    buBearbeiten.Enabled = lvUrlaubsarten.SelectedItems[0].Tag != null;
                    buLöschen.Enabled = lvUrlaubsarten.SelectedItems[0].Tag != null;
                }
            }
            else if (editiermodus && grpFArt.Activated)
            {
                buNeu.Enabled = true;
                buLöschen.Enabled = false;
                if (lvFehlzeiten.SelectedItems.Count > 0)
                {
                    buBearbeiten.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
                    buLöschen.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
                }
            }
            else if(editiermodus && tcFormular.SelectedTab == tpFeiertage)
            {
                buNeu.Enabled = true;
                buLöschen.Enabled=false;
                
                // Buttons Bearbeiten und Löschen Für selctedFeiertag aktivieren wenn es Benutzerdefiniert ist
                if (lvFeiertage.SelectedItems.Count > 0)
                {
                    // Wenn ListViewItem korrekt geklickt wird, und er nicht Hauptfeiertag ist
                    if(lvFeiertage.SelectedItems[0].Tag != null)
                    {
                        // The row is matched by its display name against the state's user-defined
                        // holidays; a movable or built-in holiday leaves the buttons disabled
                        // unless a user-defined holiday has the same name.
                        String selFeiertag = lvFeiertage.SelectedItems[0].Text;
                        foreach (BenutzerdefinierterFeiertag Feiertag in personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland))
                        {
                            if(Feiertag.Bezeichnung == selFeiertag && Feiertag.Benutzerdef == true)
                            {
                                buBearbeiten.Enabled = true;
                                buLöschen.Enabled = true;
                                break;
                            }
                        }
                    }

                }
                // The custom-holiday button is usable only in edit mode on the holiday tab.
                buBenutzerdefiniert.Enabled = true;
            }
            
            // PrepareButtons and ButtonsAnpassen run last so the base form's adjustments apply on
            // top of the values set above.
            PrepareButtons(false);
            ButtonsAnpassen( buBearbeiten );
        }
        #endregion

        #region Feiertage

        /// <summary>
        /// Rebuilds the holiday list from the given holidays, then appends the state's movable
        /// holidays and sorts the whole list by date.
        /// </summary>
        public void FeiertageLaden(IList HauptFeiertagsListe)
        {
            this.lvFeiertage.Empty();
            string datum ="";
           
            foreach(BenutzerdefinierterFeiertag selFeiertag in HauptFeiertagsListe)
            {
                // Datum zusammenbasteln
                datum ="";
                // One empty string per column so each SubItem can be addressed by its column
                // index.
                ListViewItem lvi = new ListViewItem(new String[lvFeiertage.Columns.Count]);
                lvi.Tag = selFeiertag;
                lvi.SubItems[chFeiertag.Index].Text = selFeiertag.Bezeichnung;
                // Day and month of the stored holiday are shown with the current database year in
                // dd.MM.yyyy form with zero padding: day 5 of month 3 shows 05.03. followed by
                // that year.
                if( selFeiertag.Datum.Year > 0 )
                {
                    if (selFeiertag.Datum.Day<10) datum = "0"+selFeiertag.Datum.Day.ToString()+".";
                        else datum = selFeiertag.Datum.Day.ToString()+".";
                        if (selFeiertag.Datum.Month<10) datum = datum +"0"+selFeiertag.Datum.Month.ToString(); 
                        else datum = datum + selFeiertag.Datum.Month.ToString();
                        datum = datum+"."+Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year.ToString();
                }
                lvi.SubItems[chDatum.Index].Text = datum;

                // User-defined holidays get a translated marker in the narrow unnamed third
                // column.
                if(selFeiertag.Benutzerdef)
                    lvi.SubItems[chbenutzerdef.Index].Text = Sprachtools.Translate("B");
                this.lvFeiertage.Items.Add( lvi );
            }
            
            // Movable holidays are added only once a state key of 1 or more has been set.
            if (Bundesland >= 1) BeweglicheFeiertageLaden();
        }

        public void BeweglicheFeiertageLaden()
        {
            // The list is emptied and then replaced by the loader's result for the state and the
            // current database time.
            beweglicheFeiertage.Clear();
            beweglicheFeiertage = BeweglicherFeiertag.GetBeweglicheFeiertage(Bundesland, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
            
            // Bewegliche Feiertage laden anhand des Bundeslandes
            foreach(BeweglicherFeiertag selFeiertag in beweglicheFeiertage)
            {
                ListViewItem lvi = new ListViewItem(new String[lvFeiertage.Columns.Count]);
                lvi.Tag = selFeiertag;
                lvi.SubItems[chFeiertag.Index].Text = selFeiertag.Feiertagsname;
                lvi.SubItems[chDatum.Index].Text = selFeiertag.Feiertagsdatum.ToShortDateString();
                this.lvFeiertage.Items.Add( lvi );
            }
            // Sortiert laden
            lvFeiertage.SortBy(chDatum, true);
        }

        /// <summary>
        /// Sets the edit flags directly rather than through Editiermodus, so the editability of the
        /// controls is left unchanged, but the following MaskenLaden fills every tab.
        /// </summary>
        private void NeuenBenutzerdefFeiertagAnlegen() 
        {
            editiermodus = true;
            bearbeiten = true;

            BenutzerdefinierterFeiertag selFeiertag = new BenutzerdefinierterFeiertag(user,this.cobBundesland.Text);
            
            // The new holiday is added to the record's list before the dialog opens, and the
            // dialog result is not checked; the reload afterwards shows what the list and database
            // then hold.
            personaleinrichtung.BenutzerdefFeiertagsListe.Add(selFeiertag);

            BenutzerdefinierteFeiertageDialog formular;
            // Passes the combo's state key, the same value the combo handler stored in Bundesland.
            formular = new BenutzerdefinierteFeiertageDialog(selFeiertag,cobBundesland.GetSelectedValueDBKey(),beweglicheFeiertage);
            formular.ShowDialog();

            UpdateButtons();
            MaskenLaden();
        }

        private void BenutzerdefFeiertagBearbeiten() 
        {
            // Needs a selected row that carries a Tag.
            if(lvFeiertage.SelectedItems.Count==0 || lvFeiertage.SelectedItems[0].Tag == null) return;

            string feiertag = lvFeiertage.SelectedItems[0].Text;

            // Looks up the selected row by name among the state's user-defined holidays and
            // handles only the first match.
            foreach (BenutzerdefinierterFeiertag selFeiertag in personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland))
            {
                if(selFeiertag.Bezeichnung == feiertag && selFeiertag.Benutzerdef)
                {
                    // AlleFeiertage
                    BenutzerdefinierterFeiertag dbFeiertag = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertag(selFeiertag.FeiertagID,Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year);
                    
                    // Dialogobjekt anlegen
                    BenutzerdefinierteFeiertageDialog formular;
                    // The dialog gets the holiday freshly read from the database by its ID for the
                    // current year, not the list entry.
                    formular = new BenutzerdefinierteFeiertageDialog(dbFeiertag,this.Bundesland,beweglicheFeiertage);
                    
                    // Dialog anzeigen
                    formular.ShowDialog();

                    MaskenLaden();   // nochmal neu einzeln laden mit all Ihren nachwirkungen lädt sich nicht automatisch neu
                    break;
                    
                }
            }
          
        }

        private void BenutzerdefFeiertagLöschen() 
        {   
            if(lvFeiertage.SelectedItems.Count==0 || lvFeiertage.SelectedItems[0].Tag == null) return;
         
            string feiertag = lvFeiertage.SelectedItems[0].Text;

            // Löschen nur wenn Benutzerdefiniert 
            foreach (BenutzerdefinierterFeiertag selFeiertag in personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland))
            {
                // Only a user-defined holiday with the selected name is deleted, and only after a
                // Yes in a prompt whose default button is No.
                if(selFeiertag.Bezeichnung == feiertag && selFeiertag.Benutzerdef)
                {
                    if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Feiertag löschen wollen?"), Sprachtools.Translate("Achtung"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
                    {
                        // Deletes the database row directly by its ID; the reload below runs
                        // whether or not the user confirmed.
                        dbConn.nonquery("delete from feiertage where feiertagID="+selFeiertag.FeiertagID);
                    }
                    MaskenLaden();
                    break;
                }
            }
           
        }

        private void buBenutzerdefiniert_Click(object sender, System.EventArgs e)
        {
            NeuenBenutzerdefFeiertagAnlegen();
        }
        #endregion

        /// <summary>
        /// Ruft die Mandatenverwaltung auf.
        /// </summary>
        private void buMandantenverwaltung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When BeginAddChild returns true, the client management form is created and
                // handed to EndAddChild; otherwise nothing is opened.
                if(MdiHelper.BeginAddChild(typeof(Mandantenverwaltung), true))
                {
                    Mandantenverwaltung f = new Mandantenverwaltung(User.Current, true);
                    MdiHelper.EndAddChild(f);
                }

            }
            catch (Exception ex)
            {
                // Calls EndAddChild with null so the BeginAddChild call is paired even when
                // creating the form failed.
                MdiHelper.EndAddChild(null);
                ZephirEvents.Notification(ex, Sprachtools.Translate("Mandantenverwaltung"));
            }
        }

        /// <summary>
        /// Wenn Index in combobox cobBundesland verändert wird, wird AlleFeiertageDiesesBundeslandes aufgerufen
        /// hiermit wird gewährleistet, dass nur Feiertage von dem ausgewählten Bundesland geladen werden.
        /// </summary>
        private void cobBundesland_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The local variable shadows the field; the field is assigned after the lookup and
            // before FeiertageLaden, which reads it to decide about the movable holidays.
            int Bundesland = cobBundesland.GetSelectedValueDBKey();
            // Copies the returned holidays into a new ArrayList before loading them.
            System.Collections.IList Feiertage = new ArrayList(personaleinrichtung.AlleFeiertageDiesesBundeslandes(Bundesland));
            this.Bundesland = Bundesland;
            this.FeiertageLaden(Feiertage);
        }

        private void lvFeiertage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        private void lvFeiertage_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            NeuenBenutzerdefFeiertagAnlegen();
        }

        private void lvFeiertage_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.BenutzerdefFeiertagBearbeiten();
        }

        private void lvFeiertage_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.BenutzerdefFeiertagLöschen();
        }

        /// <summary>
        /// Ist raKeinVerfall bzw. raVerfall markiert bzw. nicht markiert, wird ucdateVerfallen aktiviert bzw. deaktiviert,
        /// dementsprechend wird das lvFeld beschreibbar bzw. nicht beschreibbar
        /// </summary>
        private void ContentChange_raKeinVerfall(object sender, System.EventArgs e)
        {
            // Locks the date picker while remaining leave does not lapse and unlocks it otherwise.
            ucdateVerfallen.Protected = this.raKeinVerfall.Checked;
        }

        /// <summary>
        /// Button Jahresabschluss(Jahresübernahme) ausgeführt, rufe Dialog auf und aktualisiere Maske
        /// </summary>
        private void buJaAbschluss_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A year close needs one of the two lapse settings saved in the record; otherwise
                // the leave tab is selected and the exception is shown as a notification.
                if (!personaleinrichtung.Restansprüche && !personaleinrichtung.RestansprücheVerfallen)
                {
                    tcFormular.SelectedTab = tpUArt;
                    throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie zunächst die Regelung des Anspruches auf Resturlaub fest\n" +
                        "bevor Sie einen Jahresabschluss durchführen."));
                }

                // When no year close exists at all, this is the first one and gets an extra Yes/No
                // prompt; No returns without closing.
                if (Jahresabschluss.AlleAbschlüsse() == null)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Bitte beachten Sie dass die Vortragsdaten nicht mehr geändert werden können!\n" +
                        "Möchten Sie fortfahren?"), Sprachtools.Translate("Jahresabschluss"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }

                // The close itself runs in its own dialog; the mask is reloaded afterwards to show
                // the new closing state.
                PersonalEinrichtung.AbschlussDialog(user);
                MaskenLaden(); 
            }
            catch(ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Jahresabschluss"));
            }
        }

        /// <summary>
        /// Button Monatsabschluss wurde ausgeführt, rufe Dialog auf und aktualisiere Maske
        /// </summary>
        private void buMonatsabschluss_Click(object sender, System.EventArgs e)
        {
            // Reloads the mask after the dialog, whatever its outcome.
            PersonalEinrichtung.MonatsabschlussDialog(user);
            MaskenLaden();
        }

        /// <summary>
        /// Die listView Monate wird mit der Werte aus der Tabelle Monatsabschlüsse gefüllt
        /// </summary>
        private void MonatsListViewLaden()
        {
            lvMonate.Items.Clear();
            int[] monate;

            // Wenn kein letzter Monatsabschluss vorhanden ist, liefere alle Abschlüsse für das aktuelle Jahr
            if(Monatsabschluss.LetzterMonatsabschluss() == null)
            {
                // Without a last month close, the closings of the current database year are
                // listed; otherwise those of the year after the last year close, which is the
                // booking year shown in tbBuchungsjahr.
                monate = Monatsabschluss.AlleAbschlüsseDesJahres(dbConn.GetDate().Year);
            }
            else
            {
                monate = Monatsabschluss.AlleAbschlüsseDesJahres(Jahresabschluss.LetzterJahresabschluss()+1);
            }

            // A null result leaves the list empty.
            if(monate == null)
            {
                return;
            }

            // i runs from Length down to 1, so monate.Length - i runs from 0 upward and rows
            // appear in array order: for three months the indices are 0, 1, 2.
            for (int i = monate.Length; i > 0; i--)
            {
                ListViewItem lvi = new ListViewItem(new String[lvMonate.Columns.Count]);
                lvi.Tag = (int)monate[monate.Length-i];
                // Month numbers 1 to 12 get translated names; any other value still adds a row,
                // with empty text.
                switch(monate[monate.Length-i])
                {
                    case 1: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Januar"); break;
                    case 2: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Februar"); break;
                    case 3: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("März"); break;
                    case 4: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("April"); break;
                    case 5: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Mai"); break;
                    case 6: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Juni"); break;
                    case 7: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Juli"); break;
                    case 8: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("August"); break;
                    case 9: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("September"); break;
                    case 10: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Oktober"); break;
                    case 11: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("November"); break;
                    case 12: lvi.SubItems[chMonate.Index].Text = Sprachtools.Translate("Dezember"); break;
                }

                lvMonate.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Die listView Jahre wird mit der Werte aus der Tabelle Jahresabschlüsse gefüllt
        /// </summary>
        private void JahresListViewLaden()
        {
            lvJahre.Items.Clear();
            // All year closes, listed in array order like the month list; a null result leaves the
            // list empty.
            int[] jahre = Jahresabschluss.AlleAbschlüsse();

            if(jahre == null)
            {
                return;
            }

            for (int i = jahre.Length; i > 0; i--)
            {
                ListViewItem lvi = new ListViewItem(new String[lvJahre.Columns.Count]);
                lvi.Tag = (int)jahre[jahre.Length-i];
                lvi.SubItems[chJahre.Index].Text = jahre[jahre.Length-i].ToString();
                lvJahre.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Prüfung ob ein String im Format mm/yyyy verfasst ist
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool StringIsCustomFormat(string s)
        {
            // Überprüfen ob die Länge 7 ist (mm/yyyy)
            if(s.Length != 7)
                return false;

            // Auf / prüfen
            if(s.Substring(2,1) != "/")
                return false;

            // Versuche den String in eine Zahl zu konvertieren, wenn das nicht funktioniert ist Ergebnis auch false
            try
            {
                // The month is the first two characters and must be 1 to 12, the year the four
                // after the slash and at least 1900; a parse failure returns false. A month of 13
                // fails on the range check, a year below 1900 on the year check.
                int mm = int.Parse(s.Substring(0,2));

                if(mm < 1 || mm > 12)
                    return false;

                int yyyy = int.Parse(s.Substring(3,4));

                if(yyyy < 1900)
                    return false;
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /*
         * Festlegen des letzten Abschlussmonats
         * 
         * Ein Monatsabschluss wird mit dieser Methode geschlossen, 
         * ohne dass ein weitere Monatsabschluss durchgeführt wird.
         */
        private void BuchungsmonatFestlegen()
        {
            // Parses the booking month entry, already checked by StringIsCustomFormat, into year
            // and month.
            int buchjahr = int.Parse(tbBuchungsmonat.Text.Substring(3,4));
            int buchmon = int.Parse(tbBuchungsmonat.Text.Substring(0,2));

            // Um den letzte Monatsabschluss zu bekommen muss man den benutzerdefinierte Monat um einen verkleinern

            // Jahr als letzte Jahresabschluss
            int letztjahr = buchjahr-1;

            // The stored month close is the month before the booking month, wrapping January to
            // December of the previous year: 01/Y stores 12/(Y-1), 06/Y stores 05/Y. The year
            // close is the booking year minus one, computed before the wrap, so both examples
            // store Y-1, which MaskenLaden then shows as booking year Y.
            if(buchmon == 1)
            {
                buchmon = 12;
                buchjahr--;
            }
            else
                buchmon--;

            // DB acccess
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("PMonatsabschluss", "PMonatsabschlussID=0", new Parameter("jahr",buchjahr),new Parameter("monat",buchmon));
            // Both writes update the row with ID 0 in each closing table, the same rows the reset
            // button sets back to zero.
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("UJahresabschluss", "UJahresabschlussID=0", new Parameter("jahr",letztjahr));
        }

        private void FehlzeitartLaden()
        {
            this.lvFehlzeiten.Empty();

            IList FehlzeitartListe = Fehlzeitart.AlleLaden();

            foreach (Fehlzeitart selFehlzeitart in FehlzeitartListe)
            {
                // Entries with ID 0 are not listed.
                if(selFehlzeitart.ID != 0)
                {
                    ListViewItem lvi = new ListViewItem( new String[lvFehlzeiten.Columns.Count] );
                    lvi.Tag = selFehlzeitart;
                    this.lvFehlzeiten.Items.Add( lvi );
                    // The row text is filled after adding, from the object in Tag.
                    UpdateFehlzeitArtItem(lvi);	// Anzeige aktualisieren
                }
            }
        }

        private void UpdateFehlzeitArtItem(ListViewItem lvi)
        {
            if(lvi != null)
            {
                // Every column is read from the Fehlzeitart in Tag; the yes/no columns show
                // translated ja or nein.
                Fehlzeitart fehlzeitart = (Fehlzeitart) lvi.Tag;
                lvi.SubItems[chFehlNr.Index].Text = fehlzeitart.ID.ToString();
                lvi.SubItems[chBem.Index].Text = fehlzeitart.Bemerkungen;
                lvi.SubItems[chBez.Index].Text = fehlzeitart.Name;
                if(fehlzeitart.Entschuldigt) lvi.SubItems[chEntschuldigt.Index].Text = Sprachtools.Translate("ja"); else lvi.SubItems[chEntschuldigt.Index].Text = Sprachtools.Translate("nein");
                if(fehlzeitart.Bezahlt) lvi.SubItems[chBezahlung.Index].Text = Sprachtools.Translate("ja"); else lvi.SubItems[chBezahlung.Index].Text = Sprachtools.Translate("nein");
            }
        }

        private void FehlzeitartNeu()
        {
            // Ändernmodus setzen
            if ( personaleinrichtung.QueryEditmode()  ) MaskenLaden();

            // Editiermodus einschalten
            if ( !editiermodus )
            {
                // Switching into edit mode here also sets bearbeiten and geladen, so this load
                // fills every tab and later tab changes do not reload.
                Editiermodus(true);
                bearbeiten = true;
                MaskenLaden();
                geladen = true;
            }
                        
            // FehlzeitartDialog anzeigen
            Fehlzeitart fehlzeitart = new Fehlzeitart(user);
            FehlzeitartDialog formular = new FehlzeitartDialog(fehlzeitart);
            // On OK the new type is added to the list, selected and focused; on cancel Delete is
            // called on the unsaved object.
            if ( formular.ShowDialog() == DialogResult.OK )  // FehlzeitartDialog OK Gedrückt -> Datensatz hinzufügen
            {
                ListViewItem lvi = new ListViewItem( new String[lvFehlzeiten.Columns.Count] );
                lvi.Tag = fehlzeitart;
                this.lvFehlzeiten.Items.Add( lvi );
                lvi.Selected = true; lvi.Focused = true;
                UpdateFehlzeitArtItem(lvi);	// Anzeige aktualisieren
            }
            else	// FehlzeitartDialog Abbruch
            {
                fehlzeitart.Delete();
            }
        }

        private void FehlzeitartBearbeiten()
        {
            if (lvFehlzeiten.SelectedItems.Count == 0) return;
            if (lvFehlzeiten.SelectedItems[0].Tag == null) return; // nothing to do..

            Fehlzeitart fehlzeitart = (Fehlzeitart) lvFehlzeiten.SelectedItems[0].Tag;

            FehlzeitartDialog formular = new FehlzeitartDialog(fehlzeitart);
            // The dialog result is ignored; the row is refreshed from the object either way.
            formular.ShowDialog();
            UpdateFehlzeitArtItem(lvFehlzeiten.SelectedItems[0]);	// Anzeige aktualisieren
        }

        private void FehlzeitartLöschen()
        {
            if (lvFehlzeiten.SelectedItems.Count == 0 || lvFehlzeiten.SelectedItems[0].Tag == null) return; // nothing to do..

            Fehlzeitart felt = (Fehlzeitart) lvFehlzeiten.SelectedItems[0].Tag;

            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Fehlzeitart löschen wollen?"), Sprachtools.Translate("Achtung"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
            {
                try
                {
                    // The row is removed only after Delete succeeds; an ApplicationException keeps
                    // the row and shows a notification.
                    felt.Delete();
                    lvFehlzeiten.DeleteItem(felt);
                }
                catch(ApplicationException ex)
                {
                    ZephirEvents.Notification(ex,Sprachtools.Translate("Löschen"));
                }
            }
        }

        private void lvFehlzeiten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        private void lvFehlzeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            this.FehlzeitartNeu();
        }

        private void lvFehlzeiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.FehlzeitartBearbeiten();
        }

        private void lvFehlzeiten_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.FehlzeitartLöschen();
        }

        private void grpFArt_GotFocus(object sender, System.EventArgs e)
        {
            // Marks the absence group as the toolbar target and clears the leave group.
            grpUArt.Activated = false;
            grpFArt.Activated = true;
            UpdateButtons();
        }

        private void grpFArt_LostFocus(object sender, System.EventArgs e)
        {
            // Leaving the group clears both flags, so Neu and UpdateButtons fall back to the logic
            // that depends only on the tab.
            grpUArt.Activated = false;
            grpFArt.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Load Urlaubsart into the Listview
        /// </summary>
        private void UrlaubsartLaden()
        {
            this.lvUrlaubsarten.Empty();

            IList UrlaubsartListe = Urlaubsart.AlleLaden();

            foreach (Urlaubsart selUrlaubsart in UrlaubsartListe)
            {
                // Entries with UArtID 0 are not listed.
                if(selUrlaubsart.UArtID != 0)
                {
                    ListViewItem lvi = new ListViewItem( new String[lvUrlaubsarten.Columns.Count] );
                    lvi.Tag = selUrlaubsart;
                    this.lvUrlaubsarten.Items.Add( lvi );
                    UpdateUrlaubsartItem(lvi);	// Anzeige aktualisieren
                }
            }
        }

        /// <summary>
        /// Ruft den Urlaubsartdialog auf, und fügt den erzeugten Datensatz zum Listview hinzu
        /// </summary>
        private void UrlaubsartNeu()
        {
            // Ändernmodus setzen
            if ( personaleinrichtung.QueryEditmode()  ) MaskenLaden();

            // Editiermodus einschalten
            if ( !editiermodus )
            {
                // Same edit-mode switch as for absence types: bearbeiten and geladen are set so
                // every tab is loaded once.
                Editiermodus(true);
                bearbeiten = true;
                MaskenLaden();
                geladen = true;
            }
            
            // Urlaubsart anzeigen
            Urlaubsart urlaubsart = new Urlaubsart(user);
            UrlaubsartDialog formular = new UrlaubsartDialog(urlaubsart);
            // On OK the new leave type is added, selected and focused; on cancel Delete is called
            // on the unsaved object.
            if ( formular.ShowDialog() == DialogResult.OK )  // UrlaubsartDialog OK Gedrückt -> Datensatz hinzufügen
            {
                ListViewItem lvi = new ListViewItem( new String[lvUrlaubsarten.Columns.Count] );
                lvi.Tag = urlaubsart;
                this.lvUrlaubsarten.Items.Add( lvi );
                lvi.Selected = true; lvi.Focused = true;
                UpdateUrlaubsartItem(lvi);	// Anzeige aktualisieren
            }
            else	// UrlaubsartDialog Abbruch
            {
                urlaubsart.Delete();
            }
        }

        /// <summary>
        /// Ruft den Urlaubsartdialog auf, um einen bestehender Datensatz zu bearbeiten
        /// 
        /// </summary>
        private void UrlaubsartBearbeiten()
        {
            if (lvUrlaubsarten.SelectedItems.Count == 0) return;
            if (lvUrlaubsarten.SelectedItems[0].Tag == null) return; // nothing to do..

            Urlaubsart urlaubsart = (Urlaubsart) lvUrlaubsarten.SelectedItems[0].Tag;

            UrlaubsartDialog formular = new UrlaubsartDialog(urlaubsart);
            // The dialog result is ignored; the row is refreshed from the object either way.
            formular.ShowDialog();
            UpdateUrlaubsartItem(lvUrlaubsarten.SelectedItems[0]);	// Anzeige aktualisieren
        }

        /// <summary>
        /// Löschen einer Urlaubsart-Regelung anhand der Listview
        /// </summary>
        private void UrlaubsartLöschen()
        {
            if (lvUrlaubsarten.SelectedItems.Count == 0 || lvUrlaubsarten.SelectedItems[0].Tag == null) return; // nothing to do..

            Urlaubsart uart = (Urlaubsart) lvUrlaubsarten.SelectedItems[0].Tag;

            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Urlaubsart löschen wollen?"), Sprachtools.Translate("Achtung"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
            {
                try
                {
                    // The row is removed only after Delete succeeds; an ApplicationException keeps
                    // the row and shows a notification.
                    uart.Delete();
                    lvUrlaubsarten.DeleteItem(uart);
                }
                catch(ApplicationException ex)
                {
                    ZephirEvents.Notification(ex,Sprachtools.Translate("Löschen"));
                }
            }
        }

        /*
         * Listviewitem nach Urlaubsart auffüllen
         */
        private void UpdateUrlaubsartItem(ListViewItem lvi)
        {
            if(lvi != null)
            {
                // The two yes/no columns use the literal strings ja and nein.
                Urlaubsart ua = (Urlaubsart) lvi.Tag;
                lvi.SubItems[chNr.Index].Text = ua.UArtID.ToString();
                lvi.SubItems[chUArt.Index].Text = ua.uArt;
                lvi.SubItems[chBeschreibg.Index].Text = ua.uArtBeschreibung;
                bool abgezogen = ua.abgezogen;
                string abgez = "nein";
                if(abgezogen == true)
                    abgez = "ja";
                lvi.SubItems[chAbgezogen.Index].Text = abgez;
                abgezogen = ua.bezahlt;
                abgez = "nein";
                if(abgezogen == true)
                    abgez = "ja";
                lvi.SubItems[chBezahlt.Index].Text = abgez;
            }
        }

        private void lvUrlaubsarten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        private void lvUrlaubsarten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            UrlaubsartBearbeiten();
        }

        private void lvUrlaubsarten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            UrlaubsartNeu();
        }

        private void lvUrlaubsarten_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.UrlaubsartLöschen();
        }

        private void grpUArt_GotFocus(object sender, System.EventArgs e)
        {
            // Marks the leave group as the toolbar target and clears the absence group.
            grpUArt.Activated = true;
            grpFArt.Activated = false;
            UpdateButtons();
        }

        private void grpUArt_LostFocus(object sender, System.EventArgs e)
        {
            // Leaving the group clears both flags, as for the absence group.
            grpUArt.Activated = false;
            grpFArt.Activated = false;
            UpdateButtons();
        }

        private void LöschenLaden() 
        {
            // ComboBox Alter
            this.cobAlter.Items.Clear();
            // Offers retention ages of 1 to 9 years, then selects the stored age.
            for (int i = 1; i < 10; i ++) cobAlter.Items.Add(i); 			
            cobAlter.SelectedItem = this.personaleinrichtung.alter;
            this.cbAutomatischlöschen.Checked = personaleinrichtung.automatischlöschen;
            this.cbAusscheiden.Checked = personaleinrichtung.automatischentlassen;
        }

        /// <summary>
        /// Die Datenbank nach löschbaren Daten durchsuchen und entfernen
        /// </summary>
        private void buBereinigen_Click(object sender, System.EventArgs e)
        {
            // The prompt's default button is No.
            DialogResult erg = MessageBox.Show(Sprachtools.Translate("Daten werden älter als {0} Jahr gelöscht!\nSind Sie sich sicher?",personaleinrichtung.alter.ToString()), Sprachtools.Translate("Achtung"),
                (MessageBoxButtons.YesNo),MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2);
            if(erg == DialogResult.Yes)
            {
                // The cleanup reads the retention age from the stored settings together with the
                // current database time, the same stored age shown in the prompt.
                PersonalEinrichtung.Datenbanklöschen(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(), user);
            }
        }


        /// <summary>
        /// Die Datenbank wird auf Anfang gesetzt
        /// </summary>
        private void buReset_Click(object sender, System.EventArgs e)
        {
            // Two separate Yes/No prompts, each defaulting to No, must both be answered Yes before
            // anything is changed.
            DialogResult erg = MessageBox.Show(Sprachtools.Translate("Damit werden die gesamten Einträge in der Arbeitszeiterfassung gelöscht\n" +
                "und auf Anfang gesetzt!\nSind Sie sicher dass Sie fortfahren möchten?"),
                Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2);

            if(erg == DialogResult.Yes)
            {
                DialogResult erg2 = MessageBox.Show(Sprachtools.Translate("Sind Sie sich wirklich sicher dass Sie ein Reset durchführen wollen?"), 
                    Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2);

                if(erg2 == DialogResult.Yes)
                {
                    try
                    {
                        // All statements run in one transaction: closing references in personal
                        // and leiharbeiter are set to 0, closing rows above ID 0 are deleted, the
                        // ID 0 rows are zeroed, and attendance, sick notes, leave, absence, time
                        // account and carry-over rows are removed.
                        this.dbConn.BeginTransaction();
                        // References to closing rows are cleared before those rows are deleted.
                        this.dbConn.nonquery("update personal set pmonatsabschlussid=0 where pmonatsabschlussid!=0");
                        this.dbConn.nonquery("update personal set ujahresabschlussid=0 where ujahresabschlussid!=0");
                        this.dbConn.nonquery("update leiharbeiter set pmonatsabschlussid=0 where pmonatsabschlussid!=0");
                        this.dbConn.nonquery("update leiharbeiter set ujahresabschlussid=0 where ujahresabschlussid!=0");
                        this.dbConn.nonquery("delete from ujahresabschluss where ujahresabschlussid > 0");
                        this.dbConn.nonquery("update ujahresabschluss set jahr=0, bverfallen=0 where ujahresabschlussid=0");
                        this.dbConn.nonquery("delete from pmonatsabschluss where pmonatsabschlussid > 0");
                        this.dbConn.nonquery("update pmonatsabschluss set monat=0, jahr=0 where pmonatsabschlussid=0");
                        this.dbConn.nonquery("delete from anwesenheit");
                        this.dbConn.nonquery("delete from krankmeldungen");
                        this.dbConn.nonquery("delete from urlaub");
                        this.dbConn.nonquery("delete from fehlzeit");
                        this.dbConn.nonquery("delete from arbeitszeitkonto");
                        this.dbConn.nonquery("delete from pvortragsdaten");

                        // The mask is reloaded only after the commit.
                        this.dbConn.Commit();
                        MaskenLaden();
                    }
                    catch(Exception ex)
                    {
                        // On any failure the transaction is rolled back and the error is rethrown
                        // as ApplicationException with the same message, so the success message is
                        // not shown.
                        this.dbConn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                    MessageBox.Show(Sprachtools.Translate("Der Resetvorgang wurde erfolgreich abgeschlossen!"),
                        Sprachtools.Translate("Erfolgreich"),MessageBoxButtons.OK,MessageBoxIcon.Information);

                }
                
            }
        }

        /// <summary>
        /// setzt aktRolle fest (für die Rollenverwaltung)
        /// </summary>
        private void tpDatenbank_Enter(object sender, System.EventArgs e)
        {
            // C5 is this tab's role code; the lock check below uses it.
            aktRolle = "C5";
            tpDatenbankSchreibgeschützt();
        }
        /// <summary>
        /// setzt aktRolle fest (für die Rollenverwaltung)
        /// </summary>
        private void tpFehlzeiten_Enter(object sender, System.EventArgs e)
        {
            // C4 is this tab's role code; the lock check below uses it.
            aktRolle = "C4";
            tpFehlzeitenSchreibgeschützt();
        }
        /// <summary>
        /// setzt aktRolle fest (für die Rollenverwaltung)
        /// </summary>
        private void tpFeiertage_Enter(object sender, System.EventArgs e)
        {
            // C3 is this tab's role code; the lock check below uses it.
            aktRolle = "C3";
            tpFeiertageSchreibgeschützt();
        }
        /// <summary>
        /// setzt aktRolle fest (für die Rollenverwaltung)
        /// </summary>
        private void tpUArt_Enter(object sender, System.EventArgs e)
        {
            // C2 is this tab's role code; the lock check below uses it.
            aktRolle = "C2";
            tpUArtSchreibgeschützt();
        }

        /// <summary>
        /// setzt aktRolle fest (für die Rollenverwaltung)
        /// </summary>
        private void tpAbschluss_Enter(object sender, System.EventArgs e)
        {
            // C1 is this tab's role code; the lock check below uses it.
            aktRolle = "C1";
            tpAbschlussSchreibgeschützt();
        }

        /// <summary>
        /// Felder können sind bei bestimmter Zugriffrolle nicht editierbar
        /// </summary>
        private void tpDatenbankSchreibgeschützt()
        {
            // The edit button is adjusted for the new role first; then the database settings are
            // locked when the role lacks change rights. These methods only set locks and never
            // lift them.
            ButtonsAnpassen(buBearbeiten);
            if(!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd))
            {
                cbAutomatischlöschen.Protected = true;
                cbAusscheiden.Protected = true;
                cobAlter.Protected = true;
                buBereinigen.Enabled = false;
            }
        }

        /// <summary>
        /// Felder können sind bei bestimmter Zugriffrolle nicht editierbar
        /// </summary>
        private void tpFehlzeitenSchreibgeschützt()
        {
            ButtonsAnpassen(buBearbeiten);
            if(!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd))
            {
                // Locks the absence type list when the role lacks change rights.
                this.lvFehlzeiten.Protected = true;
            }
        }

        /// <summary>
        /// Felder können sind bei bestimmter Zugriffrolle nicht editierbar
        /// </summary>
        private void tpFeiertageSchreibgeschützt()
        {
            ButtonsAnpassen(buBearbeiten);
            if(!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd))
            {
                // Locks the state combo and the holiday list and disables the custom-holiday
                // button when the role lacks change rights.
                cobBundesland.Protected = true;
                this.lvFeiertage.Protected = true;
                buBenutzerdefiniert.Enabled = false;
            }
        }

        /// <summary>
        /// Felder können sind bei bestimmter Zugriffrolle nicht editierbar
        /// </summary>
        private void tpUArtSchreibgeschützt()
        {
            ButtonsAnpassen(buBearbeiten);
            if(!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd))
            {
                // The date picker is not locked here; ContentChange_raKeinVerfall and Bearbeiten
                // control it.
                raKeinVerfall.Protected = true;
                raVerfall.Protected = true;
                this.lvUrlaubsarten.Protected = true;
            }
        }

        /// <summary>
        /// Felder können sind bei bestimmter Zugriffrolle nicht editierbar
        /// </summary>
        private void tpAbschlussSchreibgeschützt()
        {
            ButtonsAnpassen(buBearbeiten);
            if(!User.Current.RolePermission(aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.änd))
            {
                // Locks every closing field and list and disables the reset, month close and year
                // close buttons when the role lacks change rights.
                this.tbBuchungsjahr.Protected = true;
                this.tbBuchungsmonat.Protected = true;
                tbFolgemonat.Protected = true;
                this.lvMonate.Protected = true;
                this.lvJahre.Protected = true;
                buReset.Enabled = false;
                buMonatsabschluss.Enabled = false;
                buJaAbschluss.Enabled = false;
            }
        }

    }
}
