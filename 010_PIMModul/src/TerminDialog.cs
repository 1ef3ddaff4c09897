/*
 * Declares the appointment dialog's controls and the state its load and save logic share, and
 * builds the layout in InitializeComponent. The constructor must call InitializeComponent before
 * MaskenLaden fills the controls from termin. InitializeComponent also wires the change handlers
 * for the periodic, time, reminder, date and participant controls, so those handlers react to
 * edits. Until loading finishes, the geladen flag keeps the time and date handlers from acting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using ProjektModul;
using ProjektModul.Aufgaben;
using PersonalModul;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using Fenvito.Personen;
using sp = WindowsControlLibrary.Globalization.Sprachtools;

namespace PIMModul
{
    #region Klasse TerminDialog
    /// <summary>
    /// Zusammenfassung für TerminDialog.
    /// </summary>
    public partial class TerminDialog : ZephirDialog
    {
        #region Member

        /// <summary>
        /// The appointment being edited. Speichern copies the control values into it and saves it,
        /// and the time handlers keep its start and end in step while editing.
        /// </summary>
        public Termin termin;
        private DateTime datefolgeterm;
        /// <summary>
        /// Set by the date and time handlers after loading. When it is true, or the appointment is
        /// new, Speichern checks the user's other appointments that day for overlaps.
        /// </summary>
        private bool datumgeändert;
        /// <summary>
        /// Set only at the end of MaskenLaden, so changes made while loading neither move the end
        /// time nor mark the date as changed.
        /// </summary>
        private bool geladen;

        #endregion

        #region Steuerelemente

        private IContainer components;
        private GroupBox gbEingabe;
        private ZephirTextBox tbBetreff;
        private ZephirLabel label1;
        private ZephirDatePicker dateDatumAm;
        private ZephirLabel label2;
        private ZephirLabel label4;
        private ZephirCheckBox cbErledigt;
        private WinFormsDateTimePicker dateEndeuhrzeit;
        private WinFormsDateTimePicker dateAnfangsuhrzeit;
        private ZephirCheckBox cbErinnerung;
        private GroupBox gbErinnerung;
        private ZephirCheckBox cbSound;
        private WinFormsDateTimePicker dateUhrzeitErinnerung;
        private ZephirLabel laUhrzeit;
        private ZephirDatePicker dateErinnerung;
        private ZephirLabel laPriorität;
        private ZephirComboBox cobPriorität;
        private ZephirRadioButton raÖffentlich;
        private ZephirRadioButton raPrivat;
        private GroupBox gbTeilnehmer;
        private ZephirDatePicker datePeriodisch;
        private ZephirCheckBox cbPeriodisch;
        private ProjektePicker ucProjekt;
        private ZephirLabel label5;
        private ZephirLabel label7;
        private GroupBox gbNotiz;
        private ZephirRichTextBox riTermineText;
        private PersonenPicker ucTeilnehmer;
        private AufgabenPicker ucAufgaben;
        private ZephirLabel zephirLabel1;
        private GroupBox groupBox1;
        private AnschriftsFeld ucAnschrift;
        private ZephirButton buTeilnehmeranschriftÜbernehmen;
        private ZephirLabel zephirLabel2;
        private ZephirTextBox tbAnsprechpartner;
        private ZephirTextBox tbAbsender;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Checked means the appointment has a time. Unchecking it resets both time pickers to
        /// midnight and disables them.
        /// </summary>
        private System.Windows.Forms.CheckBox cbUhrzeit;
        private UserPicker ucUser;
        private System.Windows.Forms.Label lBenutzer;

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TerminDialog));
            this.gbEingabe = new GroupBox();
            this.ucUser = new UserPicker();
            this.lBenutzer = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbAbsender = new ZephirTextBox();
            this.datePeriodisch = new ZephirDatePicker();
            this.cbPeriodisch = new ZephirCheckBox();
            this.raÖffentlich = new ZephirRadioButton();
            this.raPrivat = new ZephirRadioButton();
            this.cobPriorität = new ZephirComboBox();
            this.laPriorität = new ZephirLabel();
            this.cbUhrzeit = new System.Windows.Forms.CheckBox();
            this.dateEndeuhrzeit = new WinFormsDateTimePicker();
            this.dateAnfangsuhrzeit = new WinFormsDateTimePicker();
            this.label4 = new ZephirLabel();
            this.label2 = new ZephirLabel();
            this.dateDatumAm = new ZephirDatePicker();
            this.label1 = new ZephirLabel();
            this.tbBetreff = new ZephirTextBox();
            this.label7 = new ZephirLabel();
            this.ucProjekt = new ProjektePicker();
            this.label5 = new ZephirLabel();
            this.cbErledigt = new ZephirCheckBox();
            this.cbErinnerung = new ZephirCheckBox();
            this.gbErinnerung = new GroupBox();
            this.cbSound = new ZephirCheckBox();
            this.dateUhrzeitErinnerung = new WinFormsDateTimePicker();
            this.laUhrzeit = new ZephirLabel();
            this.dateErinnerung = new ZephirDatePicker();
            this.gbTeilnehmer = new GroupBox();
            this.buTeilnehmeranschriftÜbernehmen = new ZephirButton();
            this.ucTeilnehmer = new PersonenPicker();
            this.ucAnschrift = new AnschriftsFeld();
            this.zephirLabel2 = new ZephirLabel();
            this.tbAnsprechpartner = new ZephirTextBox();
            this.gbNotiz = new GroupBox();
            this.riTermineText = new ZephirRichTextBox();
            this.ucAufgaben = new AufgabenPicker();
            this.zephirLabel1 = new ZephirLabel();
            this.groupBox1 = new GroupBox();
            this.buttonPanel.SuspendLayout();
            this.gbEingabe.SuspendLayout();
            this.gbErinnerung.SuspendLayout();
            this.gbTeilnehmer.SuspendLayout();
            this.gbNotiz.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new Point(606, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new Point(518, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new Point(0, 657);
            this.buttonPanel.Size = new Size(692, 40);
            // 
            // gbEingabe
            // 
            this.gbEingabe.Controls.Add(this.ucUser);
            this.gbEingabe.Controls.Add(this.lBenutzer);
            this.gbEingabe.Controls.Add(this.label3);
            this.gbEingabe.Controls.Add(this.tbAbsender);
            this.gbEingabe.Controls.Add(this.datePeriodisch);
            this.gbEingabe.Controls.Add(this.cbPeriodisch);
            this.gbEingabe.Controls.Add(this.raÖffentlich);
            this.gbEingabe.Controls.Add(this.raPrivat);
            this.gbEingabe.Controls.Add(this.cobPriorität);
            this.gbEingabe.Controls.Add(this.laPriorität);
            this.gbEingabe.Controls.Add(this.cbUhrzeit);
            this.gbEingabe.Controls.Add(this.dateEndeuhrzeit);
            this.gbEingabe.Controls.Add(this.dateAnfangsuhrzeit);
            this.gbEingabe.Controls.Add(this.label4);
            this.gbEingabe.Controls.Add(this.label2);
            this.gbEingabe.Controls.Add(this.dateDatumAm);
            this.gbEingabe.Controls.Add(this.label1);
            this.gbEingabe.Controls.Add(this.tbBetreff);
            this.gbEingabe.Dock = DockStyle.Top;
            this.gbEingabe.Location = new Point(0, 0);
            this.gbEingabe.Name = "gbEingabe";
            this.gbEingabe.Size = new Size(692, 164);
            this.gbEingabe.TabIndex = 0;
            this.gbEingabe.TabStop = false;
            // 
            // ucUser
            // 
            this.ucUser.Location = new Point(96, 136);
            this.ucUser.Name = "ucUser";
            this.ucUser.Size = new Size(280, 21);
            this.ucUser.TabIndex = 22;
            // 
            // lBenutzer
            // 
            this.lBenutzer.Location = new Point(8, 136);
            this.lBenutzer.Name = "lBenutzer";
            this.lBenutzer.Size = new Size(71, 18);
            this.lBenutzer.TabIndex = 21;
            this.lBenutzer.Text = "Benutzer";
            // 
            // label3
            // 
            this.label3.Location = new Point(8, 106);
            this.label3.Name = "label3";
            this.label3.Size = new Size(71, 18);
            this.label3.TabIndex = 20;
            this.label3.Text = "Absender";
            // 
            // tbAbsender
            // 
            this.tbAbsender.BackColor = Color.Beige;
            this.tbAbsender.ForeColor = SystemColors.ControlText;
            this.tbAbsender.Location = new Point(96, 106);
            this.tbAbsender.MaxLength = 32767;
            this.tbAbsender.Name = "tbAbsender";
            this.tbAbsender.Protected = true;
            this.tbAbsender.ReadOnly = true;
            this.tbAbsender.Size = new Size(280, 21);
            this.tbAbsender.TabIndex = 19;
            this.tbAbsender.TabStop = false;
            // 
            // datePeriodisch
            // 
            this.datePeriodisch.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.datePeriodisch.Location = new Point(592, 76);
            this.datePeriodisch.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datePeriodisch.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.datePeriodisch.Name = "datePeriodisch";
            this.datePeriodisch.Size = new Size(88, 21);
            this.datePeriodisch.TabIndex = 11;
            this.datePeriodisch.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.datePeriodisch.Uhrzeitmöglich = false;
            // 
            // cbPeriodisch
            // 
            this.cbPeriodisch.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbPeriodisch.Location = new Point(448, 76);
            this.cbPeriodisch.Name = "cbPeriodisch";
            this.cbPeriodisch.Size = new Size(138, 21);
            this.cbPeriodisch.TabIndex = 10;
            this.cbPeriodisch.Text = "Periodischer Termin";
            this.cbPeriodisch.CheckedChanged += new EventHandler(this.cbPeriodisch_CheckedChanged);
            // 
            // raÖffentlich
            // 
            this.raÖffentlich.Location = new Point(600, 46);
            this.raÖffentlich.Name = "raÖffentlich";
            this.raÖffentlich.Size = new Size(78, 21);
            this.raÖffentlich.TabIndex = 9;
            this.raÖffentlich.Text = "Öffentlich";
            // 
            // raPrivat
            // 
            this.raPrivat.Checked = true;
            this.raPrivat.Location = new Point(512, 46);
            this.raPrivat.Name = "raPrivat";
            this.raPrivat.Size = new Size(59, 21);
            this.raPrivat.TabIndex = 8;
            this.raPrivat.TabStop = true;
            this.raPrivat.Text = "Privat";
            // 
            // cobPriorität
            // 
            this.cobPriorität.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobPriorität.Location = new Point(96, 76);
            this.cobPriorität.Name = "cobPriorität";
            this.cobPriorität.SelectedID = 0;
            this.cobPriorität.Size = new Size(96, 23);
            this.cobPriorität.TabIndex = 5;
            // 
            // laPriorität
            // 
            this.laPriorität.Location = new Point(8, 76);
            this.laPriorität.Name = "laPriorität";
            this.laPriorität.Size = new Size(52, 21);
            this.laPriorität.TabIndex = 18;
            this.laPriorität.Text = "Priorität";
            this.laPriorität.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbUhrzeit
            // 
            this.cbUhrzeit.Location = new Point(205, 49);
            this.cbUhrzeit.Name = "cbUhrzeit";
            this.cbUhrzeit.Size = new Size(79, 21);
            this.cbUhrzeit.TabIndex = 3;
            this.cbUhrzeit.Text = "Uhrzeit";
            this.cbUhrzeit.CheckedChanged += new EventHandler(this.cbOhneUhrzeit_CheckedChanged);
            // 
            // dateEndeuhrzeit
            // 
            this.dateEndeuhrzeit.CustomFormat = "HH:mm 'Uhr'";
            this.dateEndeuhrzeit.Format = DateTimePickerFormat.Custom;
            this.dateEndeuhrzeit.Location = new Point(290, 76);
            this.dateEndeuhrzeit.Name = "dateEndeuhrzeit";
            this.dateEndeuhrzeit.ShowUpDown = true;
            this.dateEndeuhrzeit.Size = new Size(90, 21);
            this.dateEndeuhrzeit.TabIndex = 4;
            this.dateEndeuhrzeit.ValueChanged += new EventHandler(this.dateEndeuhrzeit_ValueChanged);
            // 
            // dateAnfangsuhrzeit
            // 
            this.dateAnfangsuhrzeit.CustomFormat = "HH:mm 'Uhr'";
            this.dateAnfangsuhrzeit.Format = DateTimePickerFormat.Custom;
            this.dateAnfangsuhrzeit.Location = new Point(290, 46);
            this.dateAnfangsuhrzeit.Name = "dateAnfangsuhrzeit";
            this.dateAnfangsuhrzeit.ShowUpDown = true;
            this.dateAnfangsuhrzeit.Size = new Size(90, 21);
            this.dateAnfangsuhrzeit.TabIndex = 2;
            this.dateAnfangsuhrzeit.ValueChanged += new EventHandler(this.dateAnfangsuhrzeit_ValueChanged);
            // 
            // label4
            // 
            this.label4.Location = new Point(202, 76);
            this.label4.Name = "label4";
            this.label4.Size = new Size(85, 21);
            this.label4.TabIndex = 17;
            this.label4.Text = "Endzeit";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 46);
            this.label2.Name = "label2";
            this.label2.Size = new Size(46, 21);
            this.label2.TabIndex = 15;
            this.label2.Text = "Datum";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dateDatumAm
            // 
            this.dateDatumAm.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.dateDatumAm.Location = new Point(96, 46);
            this.dateDatumAm.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatumAm.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatumAm.Name = "dateDatumAm";
            this.dateDatumAm.Size = new Size(88, 21);
            this.dateDatumAm.TabIndex = 1;
            this.dateDatumAm.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.dateDatumAm.Uhrzeitmöglich = false;
            this.dateDatumAm.ContentChanged += new EventHandler(this.dateDatumAm_Changed);
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 21);
            this.label1.TabIndex = 14;
            this.label1.Text = "Betreff";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbBetreff
            // 
            this.tbBetreff.BackColor = SystemColors.Window;
            this.tbBetreff.ForeColor = SystemColors.ControlText;
            this.tbBetreff.Location = new Point(96, 16);
            this.tbBetreff.MaxLength = 32767;
            this.tbBetreff.Name = "tbBetreff";
            this.tbBetreff.Size = new Size(584, 21);
            this.tbBetreff.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Location = new Point(8, 16);
            this.label7.Name = "label7";
            this.label7.Size = new Size(49, 21);
            this.label7.TabIndex = 21;
            this.label7.Text = "Projekt";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new Point(96, 16);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new Size(584, 21);
            this.ucProjekt.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(100, 23);
            this.label5.TabIndex = 0;
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbErledigt
            // 
            this.cbErledigt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbErledigt.Location = new Point(8, 666);
            this.cbErledigt.Name = "cbErledigt";
            this.cbErledigt.Size = new Size(113, 21);
            this.cbErledigt.TabIndex = 4;
            this.cbErledigt.Text = "Termin erledigt";
            // 
            // cbErinnerung
            // 
            this.cbErinnerung.Checked = true;
            this.cbErinnerung.CheckState = CheckState.Checked;
            this.cbErinnerung.Location = new Point(8, 16);
            this.cbErinnerung.Name = "cbErinnerung";
            this.cbErinnerung.Size = new Size(89, 21);
            this.cbErinnerung.TabIndex = 0;
            this.cbErinnerung.Text = "Erinnerung";
            this.cbErinnerung.CheckedChanged += new EventHandler(this.cbErinnerung_CheckedChanged);
            // 
            // gbErinnerung
            // 
            this.gbErinnerung.Controls.Add(this.cbSound);
            this.gbErinnerung.Controls.Add(this.dateUhrzeitErinnerung);
            this.gbErinnerung.Controls.Add(this.laUhrzeit);
            this.gbErinnerung.Controls.Add(this.dateErinnerung);
            this.gbErinnerung.Controls.Add(this.cbErinnerung);
            this.gbErinnerung.Dock = DockStyle.Top;
            this.gbErinnerung.Location = new Point(0, 420);
            this.gbErinnerung.Name = "gbErinnerung";
            this.gbErinnerung.Size = new Size(692, 48);
            this.gbErinnerung.TabIndex = 1;
            this.gbErinnerung.TabStop = false;
            // 
            // cbSound
            // 
            this.cbSound.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbSound.Location = new Point(400, 16);
            this.cbSound.Name = "cbSound";
            this.cbSound.Size = new Size(90, 21);
            this.cbSound.TabIndex = 3;
            this.cbSound.Text = "Sound";
            // 
            // dateUhrzeitErinnerung
            // 
            this.dateUhrzeitErinnerung.CalendarFont = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.dateUhrzeitErinnerung.CustomFormat = "HH:mm 'Uhr'";
            this.dateUhrzeitErinnerung.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.dateUhrzeitErinnerung.Format = DateTimePickerFormat.Custom;
            this.dateUhrzeitErinnerung.Location = new Point(290, 17);
            this.dateUhrzeitErinnerung.Name = "dateUhrzeitErinnerung";
            this.dateUhrzeitErinnerung.ShowUpDown = true;
            this.dateUhrzeitErinnerung.Size = new Size(90, 21);
            this.dateUhrzeitErinnerung.TabIndex = 2;
            this.dateUhrzeitErinnerung.Value = new DateTime(2005, 6, 15, 9, 1, 27, 796);
            // 
            // laUhrzeit
            // 
            this.laUhrzeit.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.laUhrzeit.Location = new Point(224, 16);
            this.laUhrzeit.Name = "laUhrzeit";
            this.laUhrzeit.Size = new Size(60, 21);
            this.laUhrzeit.TabIndex = 6;
            this.laUhrzeit.Text = "Uhrzeit";
            this.laUhrzeit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // dateErinnerung
            // 
            this.dateErinnerung.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.dateErinnerung.Location = new Point(96, 16);
            this.dateErinnerung.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateErinnerung.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateErinnerung.Name = "dateErinnerung";
            this.dateErinnerung.Size = new Size(88, 21);
            this.dateErinnerung.TabIndex = 1;
            this.dateErinnerung.Uhrzeit = TimeSpan.Parse("00:00:00");
            this.dateErinnerung.Uhrzeitmöglich = false;
            // 
            // gbTeilnehmer
            // 
            this.gbTeilnehmer.Controls.Add(this.buTeilnehmeranschriftÜbernehmen);
            this.gbTeilnehmer.Controls.Add(this.ucTeilnehmer);
            this.gbTeilnehmer.Controls.Add(this.ucAnschrift);
            this.gbTeilnehmer.Controls.Add(this.zephirLabel2);
            this.gbTeilnehmer.Controls.Add(this.tbAnsprechpartner);
            this.gbTeilnehmer.Dock = DockStyle.Top;
            this.gbTeilnehmer.Location = new Point(0, 164);
            this.gbTeilnehmer.Name = "gbTeilnehmer";
            this.gbTeilnehmer.Size = new Size(692, 176);
            this.gbTeilnehmer.TabIndex = 2;
            this.gbTeilnehmer.TabStop = false;
            // 
            // buTeilnehmeranschriftÜbernehmen
            // 
            this.buTeilnehmeranschriftÜbernehmen.Image = ((Image)(resources.GetObject("buTeilnehmeranschriftÜbernehmen.Image")));
            this.buTeilnehmeranschriftÜbernehmen.ImageAlign = ContentAlignment.MiddleRight;
            this.buTeilnehmeranschriftÜbernehmen.Location = new Point(536, 47);
            this.buTeilnehmeranschriftÜbernehmen.Name = "buTeilnehmeranschriftÜbernehmen";
            this.buTeilnehmeranschriftÜbernehmen.Size = new Size(144, 23);
            this.buTeilnehmeranschriftÜbernehmen.TabIndex = 29;
            this.buTeilnehmeranschriftÜbernehmen.Text = "Adresse übernehmen";
            this.buTeilnehmeranschriftÜbernehmen.TextAlign = ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.buTeilnehmeranschriftÜbernehmen, "Übernimmt die Adresse dieses Teilnehmers als Veranstaltungsort in den Termin");
            this.buTeilnehmeranschriftÜbernehmen.Click += new EventHandler(this.buTeilnehmeranschriftÜbernehmen_Click);
            // 
            // ucTeilnehmer
            // 
            this.ucTeilnehmer.Ansprechpartner = null;
            this.ucTeilnehmer.AnsprechpartnerID = 0;
            this.ucTeilnehmer.Location = new Point(8, 16);
            this.ucTeilnehmer.Name = "ucTeilnehmer";
            this.ucTeilnehmer.Size = new Size(672, 23);
            this.ucTeilnehmer.TabIndex = 28;
            this.ucTeilnehmer.AuswahlGeändert += new EventHandler(this.ucTeilnehmer_AuswahlGeändert);
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new Point(8, 80);
            this.ucAnschrift.MarginLabelsTextboxen = 4;
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new Size(672, 87);
            this.ucAnschrift.TabIndex = 19;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new Point(8, 48);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new Size(71, 21);
            this.zephirLabel2.TabIndex = 21;
            this.zephirLabel2.Text = "Ansprechp.";
            this.zephirLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.BackColor = Color.Beige;
            this.tbAnsprechpartner.ForeColor = SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new Point(96, 48);
            this.tbAnsprechpartner.MaxLength = 32767;
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Protected = true;
            this.tbAnsprechpartner.ReadOnly = true;
            this.tbAnsprechpartner.Size = new Size(432, 21);
            this.tbAnsprechpartner.TabIndex = 0;
            this.tbAnsprechpartner.TabStop = false;
            // 
            // gbNotiz
            // 
            this.gbNotiz.Controls.Add(this.riTermineText);
            this.gbNotiz.Dock = DockStyle.Fill;
            this.gbNotiz.Location = new Point(0, 468);
            this.gbNotiz.Name = "gbNotiz";
            this.gbNotiz.Size = new Size(692, 189);
            this.gbNotiz.TabIndex = 1001;
            this.gbNotiz.TabStop = false;
            this.gbNotiz.Text = "Termindaten";
            // 
            // riTermineText
            // 
            this.riTermineText.AcceptsTab = true;
            this.riTermineText.BilderNichtMöglich = false;
            this.riTermineText.Dock = DockStyle.Fill;
            this.riTermineText.ForeColor = SystemColors.ControlText;
            this.riTermineText.HideSelection = false;
            this.riTermineText.Location = new Point(3, 17);
            this.riTermineText.Maxspeicherplatz = 0;
            this.riTermineText.Name = "riTermineText";
            this.riTermineText.Palette = null;
            this.riTermineText.Protected = false;
            this.riTermineText.Size = new Size(686, 169);
            this.riTermineText.TabIndex = 0;
            this.riTermineText.TabStop = false;
            this.riTermineText.Text = "";
            // 
            // ucAufgaben
            // 
            this.ucAufgaben.Location = new Point(96, 48);
            this.ucAufgaben.Name = "ucAufgaben";
            this.ucAufgaben.Size = new Size(584, 21);
            this.ucAufgaben.TabIndex = 29;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new Point(8, 48);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new Size(54, 21);
            this.zephirLabel1.TabIndex = 21;
            this.zephirLabel1.Text = "Aufgabe";
            this.zephirLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.ucProjekt);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.ucAufgaben);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 340);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(692, 80);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zugeordnet zu";
            // 
            // TerminDialog
            // 
            this.AutoScaleBaseSize = new Size(6, 14);
            this.ClientSize = new Size(692, 697);
            this.Controls.Add(this.cbErledigt);
            this.Controls.Add(this.gbNotiz);
            this.Controls.Add(this.gbErinnerung);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbTeilnehmer);
            this.Controls.Add(this.gbEingabe);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TerminDialog";
            this.Text = "Termin";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbEingabe, 0);
            this.Controls.SetChildIndex(this.gbTeilnehmer, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gbErinnerung, 0);
            this.Controls.SetChildIndex(this.gbNotiz, 0);
            this.Controls.SetChildIndex(this.cbErledigt, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbEingabe.ResumeLayout(false);
            this.gbEingabe.PerformLayout();
            this.gbErinnerung.ResumeLayout(false);
            this.gbTeilnehmer.ResumeLayout(false);
            this.gbTeilnehmer.PerformLayout();
            this.gbNotiz.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
    #endregion

}
