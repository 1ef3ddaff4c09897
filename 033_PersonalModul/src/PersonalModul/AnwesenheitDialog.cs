/*
 * Edits a single attendance record (Anwesenheit) for either an employee (Personal) or a temporary
 * worker (Leiharbeiter) in a modal dialog, and can copy it onto following days. A constructor
 * stores the record and the person, SetProtected decides what may be edited, and MaskenLaden fills
 * the controls and computes the booking month fields that OnClosing later compares against.
 * Leaving the date box runs ucDatum_Validated, which checks the shift model and holidays and lets
 * VorgabenLaden prefill the times and set korrekteschichtmodellwerte. Pressing OK sets
 * DialogResult, and OnClosing validates, writes the record back, saves it, runs the chosen
 * copy-forward range and asks Zeitkonto to recalculate when booking status is involved.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using Betriebskalender;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul
{
    /// <summary>
    /// Derives from FenvitoBaseDialog, whose ValidateAllControls is called in OnClosing before any
    /// check of this class runs.
    /// </summary>
    public class AnwesenheitDialog : FenvitoBaseDialog
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button buOK;
        private Button buAbbrechen;
        private FenvitoLabel label1;
        private FenvitoLabel label4;
        private FenvitoCheckBox cbStatus;
        private FenvitoLabel label3;
        private FenvitoLabel label2;
        private FenvitoTextBox tbBemerkungen;
        private FenvitoDatePicker ucDatum;
        private WinFormsDateTimePicker ucUhrzeitVon;
        private WinFormsDateTimePicker ucUhrzeitBis;
        private Panel panel1;
        private FenvitoRadioButton raMonat;
        private FenvitoRadioButton raWoche;
        private FenvitoRadioButton raDatum;
        private FenvitoLabel label5;
        private FenvitoTextBox tbBuchungsmonat;
        /// <summary>
        /// Text boxes placed at the same positions as ucUhrzeitVon and ucUhrzeitBis; SetProtected
        /// makes them visible and read-only only for a booked record opened by a non-admin, and
        /// MaskenLaden then writes the times into them as text instead of into the pickers.
        /// </summary>
        private DomainUpDown dummyUhrzeitVon;
        private DomainUpDown dummyUhrzeitBis;
        private FenvitoDatePicker ucdatebiszum;
        private FenvitoCheckBox cbLautSchichtmodell;
        private FenvitoLabel lbWarnung;
        /// <summary>
        /// The record being edited; OnClosing overwrites its fields from the controls before
        /// CheckÜberschneidung and Save run, so an exception from those leaves the fields of this
        /// object already changed.
        /// </summary>
        private Anwesenheit anwesenheit;
        /// <summary>
        /// Each constructor sets only one of personal and leiharbeiter, leaving the other null; the
        /// methods branch on whichever is non-null.
        /// </summary>
        private Personal personal;
        private Leiharbeiter leiharbeiter;
        /// <summary>
        /// Kept as a field so the catch block in OnClosing can close a progress window that was
        /// still open when an exception left a copy loop.
        /// </summary>
        private StatusDialog statdialog;

        /// <summary>
        /// Set by MaskenLaden: the first day of the record's month, or for a record without a date
        /// one month after the person's dtAbschlussmonat. OnClosing accepts dates in this month or
        /// in dtFolgemonat without further questions.
        /// </summary>
        private DateTime dtBuchungsmonat;
        /// <summary>
        /// One month after dtBuchungsmonat; the second month in which OnClosing accepts a date
        /// without the admin prompt.
        /// </summary>
        private DateTime dtFolgemonat;

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Designercode
        /// <summary>
        /// Builds the layout and wires three handlers: ucDatum.Validated, buOK.Click and
        /// buAbbrechen.Click. lbWarnung and both dummy boxes start hidden; tbBemerkungen is 120
        /// pixels high from y=200, which SetProtected shortens when it shows lbWarnung at y=304.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
            this.lbWarnung = new WindowsControlLibrary.FenvitoLabel();
            this.dummyUhrzeitBis = new System.Windows.Forms.DomainUpDown();
            this.dummyUhrzeitVon = new System.Windows.Forms.DomainUpDown();
            this.tbBuchungsmonat = new WindowsControlLibrary.FenvitoTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbLautSchichtmodell = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucdatebiszum = new WindowsControlLibrary.FenvitoDatePicker();
            this.raDatum = new WindowsControlLibrary.FenvitoRadioButton();
            this.raMonat = new WindowsControlLibrary.FenvitoRadioButton();
            this.raWoche = new WindowsControlLibrary.FenvitoRadioButton();
            this.cbStatus = new WindowsControlLibrary.FenvitoCheckBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucDatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.ucUhrzeitVon = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucUhrzeitBis = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.tbBemerkungen);
            this.groupBox1.Controls.Add(this.lbWarnung);
            this.groupBox1.Controls.Add(this.dummyUhrzeitBis);
            this.groupBox1.Controls.Add(this.dummyUhrzeitVon);
            this.groupBox1.Controls.Add(this.tbBuchungsmonat);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.cbStatus);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ucDatum);
            this.groupBox1.Controls.Add(this.ucUhrzeitVon);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucUhrzeitBis);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 328);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(112, 200);
            this.tbBemerkungen.MaxLength = 65000;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(296, 120);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 5;
            // 
            // lbWarnung
            // 
            this.lbWarnung.AutoSize = true;
            this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbWarnung.Location = new System.Drawing.Point(112, 304);
            this.lbWarnung.Name = "lbWarnung";
            this.lbWarnung.Size = new System.Drawing.Size(144, 15);
            this.lbWarnung.TabIndex = 16;
            this.lbWarnung.Text = "Nachträgliche Korrektur";
            this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWarnung.Visible = false;
            // 
            // dummyUhrzeitBis
            // 
            this.dummyUhrzeitBis.Location = new System.Drawing.Point(112, 128);
            this.dummyUhrzeitBis.Name = "dummyUhrzeitBis";
            this.dummyUhrzeitBis.Size = new System.Drawing.Size(88, 21);
            this.dummyUhrzeitBis.TabIndex = 15;
            this.dummyUhrzeitBis.Visible = false;
            // 
            // dummyUhrzeitVon
            // 
            this.dummyUhrzeitVon.Location = new System.Drawing.Point(112, 96);
            this.dummyUhrzeitVon.Name = "dummyUhrzeitVon";
            this.dummyUhrzeitVon.Size = new System.Drawing.Size(88, 21);
            this.dummyUhrzeitVon.TabIndex = 14;
            this.dummyUhrzeitVon.Visible = false;
            // 
            // tbBuchungsmonat
            // 
            this.tbBuchungsmonat.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchungsmonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsmonat.Location = new System.Drawing.Point(112, 32);
            this.tbBuchungsmonat.Name = "tbBuchungsmonat";
            this.tbBuchungsmonat.Size = new System.Drawing.Size(72, 21);
            this.tbBuchungsmonat.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 15);
            this.label5.TabIndex = 11;
            this.label5.Text = "Buchungsmonat";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cbLautSchichtmodell);
            this.panel1.Controls.Add(this.ucdatebiszum);
            this.panel1.Controls.Add(this.raDatum);
            this.panel1.Controls.Add(this.raMonat);
            this.panel1.Controls.Add(this.raWoche);
            this.panel1.Location = new System.Drawing.Point(208, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 160);
            this.panel1.TabIndex = 10;
            // 
            // cbLautSchichtmodell
            // 
            this.cbLautSchichtmodell.Location = new System.Drawing.Point(7, 128);
            this.cbLautSchichtmodell.Name = "cbLautSchichtmodell";
            this.cbLautSchichtmodell.Size = new System.Drawing.Size(184, 32);
            this.cbLautSchichtmodell.TabIndex = 18;
            this.cbLautSchichtmodell.Text = "Werte laut Schichtmodell";
            // 
            // ucdatebiszum
            // 
            this.ucdatebiszum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucdatebiszum.Location = new System.Drawing.Point(104, 96);
            this.ucdatebiszum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucdatebiszum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucdatebiszum.Name = "ucdatebiszum";
            this.ucdatebiszum.Size = new System.Drawing.Size(87, 24);
            this.ucdatebiszum.TabIndex = 9;
            // 
            // raDatum
            // 
            this.raDatum.Location = new System.Drawing.Point(8, 88);
            this.raDatum.Name = "raDatum";
            this.raDatum.Size = new System.Drawing.Size(96, 32);
            this.raDatum.TabIndex = 8;
            this.raDatum.Text = "übernehmen bis zum";
            // 
            // raMonat
            // 
            this.raMonat.BackColor = System.Drawing.SystemColors.Control;
            this.raMonat.Location = new System.Drawing.Point(8, 48);
            this.raMonat.Name = "raMonat";
            this.raMonat.Size = new System.Drawing.Size(192, 32);
            this.raMonat.TabIndex = 7;
            this.raMonat.Text = "für den restlichen Monat übernehmen";
            this.raMonat.UseVisualStyleBackColor = false;
            // 
            // raWoche
            // 
            this.raWoche.BackColor = System.Drawing.SystemColors.Control;
            this.raWoche.Location = new System.Drawing.Point(8, 8);
            this.raWoche.Name = "raWoche";
            this.raWoche.Size = new System.Drawing.Size(176, 32);
            this.raWoche.TabIndex = 6;
            this.raWoche.Text = "für die restliche Woche übernehmen";
            this.raWoche.UseVisualStyleBackColor = false;
            // 
            // cbStatus
            // 
            this.cbStatus.Location = new System.Drawing.Point(112, 160);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(88, 24);
            this.cbStatus.TabIndex = 4;
            this.cbStatus.Text = "außer Haus";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 200);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Bemerkungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Datum";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucDatum
            // 
            this.ucDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDatum.Location = new System.Drawing.Point(112, 64);
            this.ucDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDatum.Name = "ucDatum";
            this.ucDatum.Size = new System.Drawing.Size(88, 24);
            this.ucDatum.TabIndex = 0;
            this.ucDatum.Validated += new System.EventHandler(this.ucDatum_Validated);
            // 
            // ucUhrzeitVon
            // 
            this.ucUhrzeitVon.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitVon.Location = new System.Drawing.Point(112, 96);
            this.ucUhrzeitVon.Name = "ucUhrzeitVon";
            this.ucUhrzeitVon.ShowUpDown = true;
            this.ucUhrzeitVon.Size = new System.Drawing.Size(88, 21);
            this.ucUhrzeitVon.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Uhrzeit von";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 15);
            this.label3.TabIndex = 7;
            this.label3.Text = "Uhrzeit bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUhrzeitBis
            // 
            this.ucUhrzeitBis.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitBis.Location = new System.Drawing.Point(112, 128);
            this.ucUhrzeitBis.Name = "ucUhrzeitBis";
            this.ucUhrzeitBis.ShowUpDown = true;
            this.ucUhrzeitBis.Size = new System.Drawing.Size(88, 21);
            this.ucUhrzeitBis.TabIndex = 3;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(248, 336);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(72, 24);
            this.buOK.TabIndex = 8;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(328, 336);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 9;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // AnwesenheitDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(418, 367);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "AnwesenheitDialog";
            this.Text = "Anwesenheit";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        #region Konstruktoren / Initialisierung
        /// <summary>
        /// Without a current user only the layout is built and no record is loaded, because
        /// SetProtected and MaskenLaden both read the user's role through isAdmin.
        /// </summary>
        public AnwesenheitDialog(Anwesenheit anw, Personal pers)
        {
            InitializeComponent();
            if (User.Current == null)
            {
                return;
            }
            personal = pers;
            anwesenheit = anw;
            // SetProtected runs first so the controls are locked or unlocked before MaskenLaden
            // fills them; MaskenLaden chooses between pickers and dummy boxes with the same
            // Gebucht and isAdmin test.
            this.SetProtected();
            this.MaskenLaden();
        }

        /// <summary>
        /// Same sequence as the Personal constructor, but for a temporary worker; personal stays
        /// null, which sends the later branches to the leiharbeiter paths.
        /// </summary>
        public AnwesenheitDialog(Anwesenheit anw, Leiharbeiter leih)
        {
            InitializeComponent();
            if (User.Current == null)
            {
                return;
            }
            leiharbeiter = leih;
            anwesenheit = anw;
            this.SetProtected();
            this.MaskenLaden();
        }

        /// <summary>
        /// True when the current user has the role "1D"; it is read anew on each access and needs
        /// User.Current to be set.
        /// </summary>
        private bool isAdmin
        {
            get { return User.Current.IsInRole("1D"); }
        }

        /// <summary>
        /// Three cases: an unbooked record is editable except the booking month; a booked record
        /// stays editable for an admin, with a warning label shown; a booked record opened by
        /// anyone else is switched to read-only through Editiermodus(false), with the time pickers
        /// covered by the dummy boxes.
        /// </summary>
        private void SetProtected()
        {
            if (anwesenheit.Gebucht)
            {
                if (isAdmin)
                {
                    ucDatum.Focus();
                    tbBuchungsmonat.Protected = true;
                    // Shrinks the remarks box from 120 to 100 pixels so that, starting at y=200,
                    // it ends at y=300 and no longer covers lbWarnung at y=304.
                    tbBemerkungen.Height = 100;
                    lbWarnung.Visible = true;
                }
                else
                {
                    this.Editiermodus(false);
                    // The pickers stay underneath; the dummy boxes sit at the same coordinates,
                    // are made read-only and skipped by Tab, and take the protected colours so
                    // they look like the other locked fields.
                    dummyUhrzeitVon.Visible = true;
                    dummyUhrzeitBis.Visible = true;
                    dummyUhrzeitVon.ReadOnly = true;
                    dummyUhrzeitVon.TabStop = false;
                    dummyUhrzeitBis.ReadOnly = true;
                    dummyUhrzeitBis.TabStop = false;
                    dummyUhrzeitVon.BackColor = FenvitoColors.ProtectedBackColor;
                    dummyUhrzeitBis.BackColor = FenvitoColors.ProtectedBackColor;
                    dummyUhrzeitVon.ForeColor = FenvitoColors.ProtectedFontColor;
                    dummyUhrzeitBis.ForeColor = FenvitoColors.ProtectedFontColor;
                }
            }
            else
            {
                ucDatum.Focus();
                tbBuchungsmonat.Protected = true;
            }
        }

        #endregion


        #region Masken- und Maskenvorgaben laden, Controlvalidierung
        /// <summary>
        /// Fills the controls from anwesenheit and derives the booking month fields. Editable
        /// records get their times in the pickers, locked ones in the dummy boxes; a record without
        /// a date gets a proposed one from LadeNächstesDatum.
        /// </summary>
        private void MaskenLaden()
        {
            // A record without a date takes the booking month from the person, one month after
            // dtAbschlussmonat; a dated record uses the first day of its own month.
            if (anwesenheit.Datum == null)
            {
                if (leiharbeiter != null)
                {
                    dtBuchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1);
                }
                else if (personal != null)
                {
                    dtBuchungsmonat = personal.dtAbschlussmonat.AddMonths(1);
                }
                else
                {
                    dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
                }
            }
            else
            {
                dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
            }
            // Shows the month after dtBuchungsmonat as month/year through the "{0}/{1}" pattern.
            // Example: a record dated in month 3 gives dtBuchungsmonat on the 1st of month 3 and
            // the box shows 4 with the same year; month 12 shows 1 with the next year.
            this.tbBuchungsmonat.Text = Sprachtools.Translate("{0}/{1}", dtBuchungsmonat.AddMonths(1).Month, dtBuchungsmonat.AddMonths(1).Year);
            dtFolgemonat = dtBuchungsmonat.AddMonths(1);
            
            // A stored time of exactly 00:00 is shown as DateTime.MinValue's short time, which is
            // also 00:00; OnClosing treats 00:00 as not entered, so such a record needs real times
            // before OK succeeds.
            if (anwesenheit.Gebucht == false || isAdmin)
            {
                if (anwesenheit.UhrzeitVon.TimeOfDay != TimeSpan.Zero)
                {
                    ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
                }
                else
                {
                    ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                }
                if (anwesenheit.UhrzeitBis.TimeOfDay != TimeSpan.Zero)
                {
                    ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
                }
                else
                {
                    ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                }
            }
            else
            {
                // Locked records show the time as text with " Uhr" appended through Translate,
                // matching the "HH:mm 'Uhr'" format of the pickers.
                dummyUhrzeitVon.Text = Sprachtools.Translate("{0} Uhr", anwesenheit.UhrzeitVon.ToShortTimeString());
                dummyUhrzeitBis.Text = Sprachtools.Translate("{0} Uhr", anwesenheit.UhrzeitBis.ToShortTimeString());
            }
            cbStatus.Checked = anwesenheit.AußerHaus;
            tbBemerkungen.Text = anwesenheit.Bemerkungen;
            // Only a record without a date gets a proposed date; a stored date is shown unchanged.
            if (anwesenheit.Datum != null)
            {
                ucDatum.FenvitoValue = anwesenheit.Datum;
            }
            else
            {
                this.LadeNächstesDatum();
            }
        }

        /// <summary>
        /// Proposes the first date, starting from the database's current date, on which the
        /// employee is neither reported sick nor on vacation. For a temporary worker the database
        /// date is used unchanged, and with neither person set the result is a FenvitoDate holding
        /// DateTime.MinValue.
        /// </summary>
        private void LadeNächstesDatum()
        {
            FenvitoDate nextDatum = new FenvitoDate(DateTime.MinValue);
            if (personal != null)
            {
                nextDatum = new FenvitoDate(personal.dbConn.GetDate());
                // The loop ends only through the break, which is reached when neither KStatus nor
                // UStatus returns a date for the current candidate.
                while (nextDatum != null)
                {
                    DateTime Krank = KrankListe.KStatus(personal, nextDatum.Date);
                    // A non-MinValue result moves the candidate to the day after the returned date
                    // and then past every day with zero working hours. Example: a returned Friday
                    // followed by a free Saturday and Sunday moves the candidate to Monday, which
                    // the next pass checks again for sickness and vacation.
                    if (Krank != DateTime.MinValue)
                    {
                        Krank = Krank.AddDays(1);
                        while (personal.Arbeitsstunden(Krank) == TimeSpan.Zero)
                        {
                            Krank = Krank.AddDays(1);
                        }
                        nextDatum = new FenvitoDate(Krank);
                    }
                    else
                    {
                        DateTime Urlaub = Urlaubsliste.UStatus(personal, nextDatum.Date);
                        if (Urlaub != DateTime.MinValue)
                        {
                            Urlaub = Urlaub.AddDays(1);
                            while (personal.Arbeitsstunden(Urlaub) == TimeSpan.Zero)
                            {
                                Urlaub = Urlaub.AddDays(1);
                            }
                            nextDatum = new FenvitoDate(Urlaub);
                        }
                        else break;
                    }
                }
            }
            else if (leiharbeiter != null)
            {
                nextDatum = new FenvitoDate(leiharbeiter.dbConn.GetDate());
            }
            ucDatum.FenvitoValue = nextDatum;
        }

        /// <summary>
        /// Prefills the time pickers for the date in ucDatum; it is called from ucDatum_Validated
        /// after the shift-model and holiday checks. Wherever no default applies it sets 00:00,
        /// which OnClosing rejects, so the user has to type times in those cases.
        /// </summary>
        private void VorgabenLaden()
        {
            FenvitoDate Datum = ucDatum.FenvitoValue;
            DateTime Start = DateTime.MinValue;
            DateTime Ende = DateTime.MinValue;
            int Index = 0;

            if (personal != null)
            {
                // A sick report blocks the date: the picker is cleared and the exception is shown
                // by the catch in ucDatum_Validated.
                DateTime Krank = KrankListe.KStatus(personal, Datum.Date);
                if (Krank != DateTime.MinValue)
                {
                    ucDatum.FenvitoValue = null;
                    throw new ApplicationException(Sprachtools.Translate("Sie können für diesen Tag keine Anwesenheit eintragen.\nEs besteht bereits eine Krankmeldung für dieses Datum.\nLöschen Sie diese bitte gegebenenfalls."));
                }
                // Fills Start and Ende from the shift model for this day.
                // korrekteschichtmodellwerte becomes true when Start is later than Ende, for
                // example 22:00 and 06:00 on the same day, which lets OnClosing accept a start
                // after the end; when no shift is found it keeps its previous value.
                if (Betriebskalendar.Betriebskalendar.PersonalToSchicht(Datum.Date, personal.ID, ref Index, ref Start, ref Ende, true))
                {
                    ucUhrzeitVon.Text = Start.ToShortTimeString();
                    ucUhrzeitBis.Text = Ende.ToShortTimeString();
                    korrekteschichtmodellwerte = Start > Ende;
                }

                // A vacation entry only triggers a notice; the times set above stay in place.
                DateTime Urlaub = Urlaubsliste.UStatus(personal, Datum.Date);
                if (Urlaub != DateTime.MinValue)
                {
                    MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Urlaub eingetragen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The list holds absence IDs as strings. Each absence shows its own notice and
                // overwrites the times, so with several absences the last one decides: a full-day
                // absence (DateBis set) refills the shift times or 00:00, an hourly one sets
                // 00:00.
                IList Fehlzeit = Fehlzeiten.FehlzeitVorhanden(personal, Datum.Date);
                if (Fehlzeit.Count != 0)
                {
                    foreach (string fehlzeitId in Fehlzeit)
                    {
                        Fehlzeit fehlzeit = new Fehlzeit(personal, int.Parse(fehlzeitId));
                        if (fehlzeit.DateBis != null)
                        {
                            MessageBox.Show(Sprachtools.Translate("An diesem Tag existiert bereits eine ganztägige Fehlzeit."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            if (Betriebskalendar.Betriebskalendar.PersonalToSchicht(Datum.Date, personal.ID, ref Index, ref Start, ref Ende, true))
                            {
                                ucUhrzeitVon.Text = Start.ToShortTimeString();
                                ucUhrzeitBis.Text = Ende.ToShortTimeString();
                            }
                            else
                            {
                                ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                                ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Sprachtools.Translate("An diesem Tag existiert bereits eine stundenweise Fehlzeit von {0}Uhr bis {1} Uhr.", fehlzeit.UhrzeitVon.Date.ToShortTimeString(), fehlzeit.UhrzeitBis.Date.ToShortTimeString()), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                            ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                        }
                    }
                }
                else
                {
                    // Without absences, existing attendance for the day decides: none gives the
                    // shift times, any existing one gives 00:00, unless one of the IDs equals this
                    // record's AnwesenheitsID, in which case its stored times are restored.
                    IList Anwesenheit = AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, personal);
                    if (Anwesenheit.Count == 0)
                    {
                        if (Betriebskalendar.Betriebskalendar.PersonalToSchicht(Datum.Date, personal.ID, ref Index, ref Start, ref Ende, true))
                        {
                            ucUhrzeitVon.Text = Start.ToShortTimeString();
                            ucUhrzeitBis.Text = Ende.ToShortTimeString();
                        }
                        else
                        {
                            ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                            ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                        }
                    }
                    else
                    {
                        ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                        ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                        foreach (string zaehler in Anwesenheit)
                        {
                            if (int.Parse(zaehler) == anwesenheit.AnwesenheitsID)
                            {
                                ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
                                ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
                            }
                        }
                    }
                }
            }
            else if (leiharbeiter != null)
            {
                // Temporary workers skip the sick, vacation and absence checks, pass false as the
                // last argument to PersonalToSchicht and never change korrekteschichtmodellwerte;
                // the attendance rule matches the Personal path.
                IList Anwesenheit = AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, leiharbeiter);
                if (Anwesenheit.Count == 0)
                {
                    if (Betriebskalendar.Betriebskalendar.PersonalToSchicht(Datum.Date, leiharbeiter.ID, ref Index, ref Start, ref Ende, false))
                    {
                        ucUhrzeitVon.Text = Start.ToShortTimeString();
                        ucUhrzeitBis.Text = Ende.ToShortTimeString();
                    }
                    else
                    {
                        ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                        ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                    }
                }
                else
                {
                    ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                    ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                    foreach (string zaehler in Anwesenheit)
                    {
                        if (int.Parse(zaehler) == anwesenheit.AnwesenheitsID)
                        {
                            ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
                            ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throws before saving when the entered times collide on the chosen day. Employees are
        /// checked only against hourly absences; temporary workers are checked against their other
        /// attendance records, excluding this one by AnwesenheitsID.
        /// </summary>
        private void CheckÜberschneidung()
        {
            //bereits vorhandene stundenweise Fehlzeit?
            if (personal != null)
            {
                IList Fehlzeit = Fehlzeiten.FehlzeitVorhanden(personal, ucDatum.FenvitoValue.Date);
                foreach (string fehlzeitId in Fehlzeit)
                {
                    Fehlzeit fehlzeit = new Fehlzeit(personal, int.Parse(fehlzeitId));
                    // Two spans collide unless one ends before the other starts, and touching ends
                    // count: an absence 10:00–12:00 and an attendance 12:00–16:00 on the same date
                    // collide because 12:00 < 12:00 is false. The picker values already carry the
                    // chosen date, set in OnClosing before this call.
                    if (fehlzeit.DateBis == null && !(fehlzeit.UhrzeitVon > ucUhrzeitBis.Value) && !(fehlzeit.UhrzeitBis < ucUhrzeitVon.Value))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie neue Anwesenheit würde sich mit einer vorhandenen stundenweisen Fehlzeit überschneiden."));
                    }
                }
            }
            else if (leiharbeiter != null)
            {
                IList Anwesenheit = AnwesenheitListe.AnwesenheitVorhanden(ucDatum.FenvitoValue.Date, leiharbeiter);
                foreach (string zaehler in Anwesenheit)
                {
                    Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(zaehler));
                    if (!(anw.UhrzeitVon > ucUhrzeitBis.Value) && !(anw.UhrzeitBis < ucUhrzeitVon.Value) && anw.AnwesenheitsID != anwesenheit.AnwesenheitsID)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie neue Anwesenheit würde sich mit einer bereits vorhandenen Anwesenheit überschneiden."));
                    }
                }
            }
        }
        #endregion


        #region Events der Buttons OK und Abbrechen
        /// <summary>
        /// Setting DialogResult closes the modal dialog and runs OnClosing, where all checks and
        /// saving happen; OnClosing can cancel the close to keep the dialog open.
        /// </summary>
        private void buOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// This button is also the form's CancelButton, so Escape leads here; OnClosing does
        /// nothing for a Cancel result.
        /// </summary>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion


        /// <summary>
        /// Rejections here are shown as notifications and do not keep focus in the date box; only
        /// the sick case in VorgabenLaden also clears the date.
        /// </summary>
        private void ucDatum_Validated(object sender, EventArgs e)
        {
            if (ucDatum.FenvitoValue == null) return;
            if (this.Disposing) return;

            // A year with fewer than four digits, such as 20, skips the checks and the prefill.
            if ((ucDatum.FenvitoValue.Date.Year + "").Length < 4)
            {
                return;
            }
            try
            {
                if (personal != null && !personal.SchichtZugeordnet(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date))
                {
                    throw new ApplicationException(Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
                }
                if (leiharbeiter != null && !leiharbeiter.SchichtZugeordnet(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date))
                {
                    throw new ApplicationException(Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
                }
                // The holiday prompt defaults to No; answering No throws only to show the request
                // to change the date, and VorgabenLaden is then not run.
                if (Feiertage.IsFeiertag(ucDatum.Value, User.Current.Mandant.DefaultBundID)
                    && MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag befindet sich ein Feiertag.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                }
                this.VorgabenLaden();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Set true by whichever copy-forward branch runs in OnClosing; nothing in this class reads
        /// it.
        /// </summary>
        public bool wertelautschichtmodellübernommen = false;
        /// <summary>
        /// Set by VorgabenLaden when the shift model's start lies after its end; lets OnClosing
        /// accept a start time later than the end time.
        /// </summary>
        private bool korrekteschichtmodellwerte = false;

        /// <summary>
        /// Handles the OK path. Booked records opened by non-admins close without saving. Any
        /// exception in the try block closes a progress window, shows its message unless it is
        /// empty, and cancels the close so the user can correct the input.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK)
            {
                if (anwesenheit.Gebucht == false || isAdmin == true)
                {
                    // ValidateAllControls comes from the base dialog; a false result keeps the
                    // dialog open without a message from this method.
                    if (!ValidateAllControls(this))
                    {
                        e.Cancel = true;
                        return;
                    }
                    try
                    {
                        if (ucDatum.FenvitoValue == null)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein."));
                        }
                        if (raDatum.Checked && ucdatebiszum.FenvitoValue == null)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein"));
                        }
                        // 00:00 counts as not entered, matching what MaskenLaden and VorgabenLaden
                        // put in when they have no time to offer.
                        if (ucUhrzeitVon.Value.TimeOfDay == TimeSpan.Zero || ucUhrzeitBis.Value.TimeOfDay == TimeSpan.Zero)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Endzeit der Anwesenheit ein."));
                        }
                        // Moves both times onto the chosen date, keeping hour, minute and second,
                        // so the saved times, CheckÜberschneidung and the Start/Ende range all
                        // refer to that day.
                        ucUhrzeitVon.Value = new DateTime(ucDatum.FenvitoValue.Date.Year, ucDatum.FenvitoValue.Date.Month, ucDatum.FenvitoValue.Date.Day, ucUhrzeitVon.Value.Hour, ucUhrzeitVon.Value.Minute, ucUhrzeitVon.Value.Second);
                        ucUhrzeitBis.Value = new DateTime(ucDatum.FenvitoValue.Date.Year, ucDatum.FenvitoValue.Date.Month, ucDatum.FenvitoValue.Date.Day, ucUhrzeitBis.Value.Hour, ucUhrzeitBis.Value.Minute, ucUhrzeitBis.Value.Second);
                        // Example: 16:00 to 08:00 is rejected, but after VorgabenLaden found a
                        // shift from 22:00 to 06:00, 22:00 to 06:00 is accepted and both times are
                        // stored on the same date.
                        if (ucUhrzeitVon.Value.TimeOfDay > ucUhrzeitBis.Value.TimeOfDay && !korrekteschichtmodellwerte)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));
                        }
                        // THEbuchungsmonat and THEfolgemonat come from the person's current
                        // dtAbschlussmonat rather than from the record. Example: with
                        // dtAbschlussmonat on the 1st of month 3, THEbuchungsmonat is the 1st of
                        // month 4 and THEfolgemonat the 1st of month 5; a date in month 3 or
                        // earlier gives buchen = true, so the record is saved as booked.
                        DateTime THEbuchungsmonat = dtBuchungsmonat;
                        DateTime THEfolgemonat = dtFolgemonat;
                        if (personal != null)
                        {
                            THEbuchungsmonat = personal.dtAbschlussmonat.AddMonths(1);
                            THEfolgemonat = personal.dtAbschlussmonat.AddMonths(2);
                        }
                        else if (leiharbeiter != null)
                        {
                            THEbuchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1);
                            THEfolgemonat = leiharbeiter.dtAbschlussmonat.AddMonths(2);
                        }
                        bool buchen = ucDatum.FenvitoValue.Date < THEbuchungsmonat.Date;
                        // Dates in dtBuchungsmonat or dtFolgemonat pass. Others are refused for
                        // non-admins and for dates after THEfolgemonat; an admin otherwise
                        // confirms, and the prompt says whether the record will be booked.
                        if (ucDatum.FenvitoValue.Date.Month != dtBuchungsmonat.Month ||
                            ucDatum.FenvitoValue.Date.Year != dtBuchungsmonat.Year)
                        {
                            if (ucDatum.FenvitoValue.Date.Month != dtFolgemonat.Month ||
                                ucDatum.FenvitoValue.Date.Year != dtFolgemonat.Year)
                            {
                                if (!isAdmin || ucDatum.FenvitoValue.Date > THEfolgemonat.Date)
                                {
                                    throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum.\nSie können nur Anwesenheiten für den Buchungsmonat bzw. den Folgemonat anlegen."));
                                }
                                else if (MessageBox.Show(Sprachtools.Translate("Das Datum der Anwesenheit liegt weder im Buchungsmonat, noch im Folgemonat.\r\n\r\nMöchten Sie fortfahren?\r\n" + (buchen ? "Die Anwesenheit wird dann als gebucht geführt." : "Die Anwesenheit wird dann als noch nicht gebucht geführt.")), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    // The empty message tells the catch below to cancel the close
                                    // without showing a notification.
                                    throw new ApplicationException("");
                                }
                            }
                        }
                        // Dates outside the employment period are refused; a day without regular
                        // working hours needs confirmation, with No as the default button.
                        if (personal != null)
                        {
                            if (personal.EintrittsDatum != null && ucDatum.FenvitoValue.Date < personal.EintrittsDatum)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Mitarbeiters."));
                            }
                            if (personal.AustrittsDatum != null && ucDatum.FenvitoValue.Date > personal.AustrittsDatum)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Mitarbeiters."));
                            }
                            if (personal.Arbeitsstunden(ucDatum.FenvitoValue.Date) == TimeSpan.Zero
                                && MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag arbeitet der Mitarbeiter nicht regulär.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                            }
                        }
                        else if (leiharbeiter != null)
                        {
                            if (leiharbeiter.EintrittsDatum != null && ucDatum.FenvitoValue.Date < leiharbeiter.EintrittsDatum)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Fremdmitarbeiters."));
                            }
                            if (leiharbeiter.AustrittsDatum != null && ucDatum.FenvitoValue.Date > leiharbeiter.AustrittsDatum)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Fremdmitarbeiters."));
                            }
                            if (leiharbeiter.Arbeitsstunden(ucDatum.FenvitoValue.Date) == TimeSpan.Zero
                                && MessageBox.Show(Sprachtools.Translate("Am angegebenen Tag arbeitet der Fremdmitarbeiter nicht regulär.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                            }
                        }

                        //Abschlussberechnung ab kleinste Uhrzeit veranlassen
                        DateTime Start = ucUhrzeitVon.Value;
                        // Start is the earlier of the old and new start, ignoring an old start
                        // with a year of 1900 or earlier as unset; Ende is the later of old and
                        // new end. Example: old 08:00–16:00 edited to 09:00–17:00 gives
                        // 08:00–17:00, so the recalculation covers both spans.
                        if (anwesenheit.UhrzeitVon < ucUhrzeitVon.Value && anwesenheit.UhrzeitVon.Year > 1900)
                        {
                            Start = anwesenheit.UhrzeitVon;
                        }
                        DateTime Ende = ucUhrzeitBis.Value;
                        if (anwesenheit.UhrzeitBis > ucUhrzeitBis.Value)
                        {
                            Ende = anwesenheit.UhrzeitBis;
                        }
                        // Read before Gebucht is overwritten, so a booked record moved out of the
                        // booked period still triggers the recalculation at the end.
                        bool warGebucht = anwesenheit.Gebucht;
                        //Anwesenheit editieren
                        anwesenheit.Gebucht = buchen;
                        anwesenheit.Datum = ucDatum.FenvitoValue;
                        anwesenheit.UhrzeitVon = ucUhrzeitVon.Value;
                        anwesenheit.UhrzeitBis = ucUhrzeitBis.Value;
                        anwesenheit.AußerHaus = cbStatus.Checked;
                        anwesenheit.Bemerkungen = tbBemerkungen.Text;
                        // Pausenzeit takes element 1 of the array KapazitaetZeitraum returns for
                        // the single chosen day; the last argument is true for employees and false
                        // for temporary workers, as in the other shift-model calls.
                        if (personal != null)
                        {
                            anwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date, personal.ID, true)[1];
                        }
                        else
                        {
                            anwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(ucDatum.FenvitoValue.Date, ucDatum.FenvitoValue.Date, leiharbeiter.ID, false)[1];
                        }
                        // Uses ucDatum.Value, not FenvitoValue, like the holiday check in
                        // ucDatum_Validated.
                        anwesenheit.Feiertag = Feiertage.IsFeiertag(ucDatum.Value, User.Current.Mandant.DefaultBundID);
                        // Runs after the fields are set but before Save, so an overlap leaves this
                        // record unsaved and no days copied.
                        CheckÜberschneidung();
                        anwesenheit.Save();
                        //soll für den Rest der Woche, des Monats oder bis zu einem Datum übernommen werden
                        if (personal != null)
                        {
                            // Start1 and Ende1 receive each day's shift times from
                            // PersonalToSchicht inside the loop condition; they are used when
                            // cbLautSchichtmodell is checked.
                            int Index = 0;
                            DateTime Start1 = DateTime.MinValue;
                            DateTime Ende1 = DateTime.MinValue;
                            // Copies only when the date is not a Sunday (DayOfWeek 0). It copies
                            // from the next day up to the following Sunday. Example: Wednesday
                            // gives Thursday (4) plus 3, which is Sunday, so 4 days. A Saturday
                            // gives Sunday (0) plus 0, so only that Sunday.
                            if (raWoche.Checked && (int)ucDatum.FenvitoValue.Date.DayOfWeek > 0)
                            {
                                wertelautschichtmodellübernommen = true;
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                FenvitoDate datum2 = new FenvitoDate(datum.Date.AddDays((7 - (int)datum.Date.DayOfWeek) % 7));
                                TimeSpan diff = datum2.Date - datum.Date;
                                int diffint = diff.Days;
                                // The progress window opens here and is closed after the loop, or
                                // by the catch in OnClosing if a day throws.
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date <= datum2.Date)
                                {
                                    IList vorhandeneFehlzeiten = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
                                    // A day gets a copy only when every condition holds, checked
                                    // left to right: no vacation, no sickness, no absence, not
                                    // after the exit date, a shift assigned, working hours above
                                    // zero, a shift found, and either no attendance yet or a
                                    // confirmed overwrite. Because of short-circuiting, the
                                    // overwrite prompt appears only for days that passed all
                                    // earlier checks.
                                    if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue
                                        && KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue
                                        && vorhandeneFehlzeiten.Count == 0
                                        && (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
                                        && personal.SchichtZugeordnet(datum.Date, datum.Date)
                                        && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref Index, ref Start1, ref Ende1, true)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        // Every existing attendance for the day is deleted before
                                        // the copy is saved, so a confirmed overwrite replaces all
                                        // of them.
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(personal, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        // The copy gets only Datum, times, AußerHaus, Bemerkungen
                                        // and Pausenzeit; Gebucht and Feiertag are not set on it
                                        // here.
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(personal);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        // With cbLautSchichtmodell checked the copy takes that
                                        // day's shift times; otherwise the entered time of day is
                                        // added to midnight of that day, so 07:30 becomes 07:30 on
                                        // each copied date.
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, personal.ID, true)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    // The text shows the date after the day just processed, since
                                    // datum has already advanced.
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                            else if (raMonat.Checked)
                            {
                                // Copies to every remaining day of the month. Example: a record on
                                // day 28 of a 30-day month gives diffint 2 and handles days 29 and
                                // 30; the next step reaches day 1 of the following month and the
                                // month test ends the loop. On the last day of a month the loop
                                // does not run.
                                wertelautschichtmodellübernommen = true;
                                int Monat = ucDatum.FenvitoValue.Date.Month;
                                int Jahr = ucDatum.FenvitoValue.Date.Year;
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                int lastDay = DateTime.DaysInMonth(Jahr, Monat);
                                int diffint = lastDay - ucDatum.FenvitoValue.Date.Day;
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date.Day <= lastDay && Monat == datum.Date.Month)
                                {
                                    IList vorhandeneFehlzeiten = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
                                    if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue
                                        && KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue
                                        && vorhandeneFehlzeiten.Count == 0
                                        && (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
                                        && personal.SchichtZugeordnet(datum.Date, datum.Date)
                                        && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref Index, ref Start1, ref Ende1, true)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(personal, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(personal);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, personal.ID, true)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                            else if (raDatum.Checked)
                            {
                                // A missing end date is already rejected before the entry is
                                // saved, so this check is repeated here only as a
                                // safeguard.
                                if (ucdatebiszum.FenvitoValue == null)
                                {
                                    throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein"));
                                }
                                wertelautschichtmodellübernommen = true;
                                // Copies from the day after the record up to ucdatebiszum
                                // inclusive. Example: record on day 10 and end on day 14 give
                                // diffint 3 but handle days 11 to 14; an end date on or before the
                                // record date handles no days, and Math.Abs keeps the progress
                                // maximum positive.
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                TimeSpan diff = ucdatebiszum.FenvitoValue.Date - datum.Date;
                                int diffint = diff.Days;
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date <= ucdatebiszum.FenvitoValue.Date)
                                {
                                    IList vorhandeneFehlzeiten = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, personal);
                                    if (Urlaubsliste.UStatus(personal, datum.Date) == DateTime.MinValue
                                        && KrankListe.KStatus(personal, datum.Date) == DateTime.MinValue
                                        && vorhandeneFehlzeiten.Count == 0
                                        && (personal.AustrittsDatum == null || datum.Date <= personal.AustrittsDatum)
                                        && personal.SchichtZugeordnet(datum.Date, datum.Date)
                                        && personal.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref Index, ref Start1, ref Ende1, true)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(personal, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(personal);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, personal.ID, true)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                        }
                        else if (leiharbeiter != null)
                        {
                            int Index = 0;
                            DateTime Start1 = DateTime.MinValue;
                            DateTime Ende1 = DateTime.MinValue;
                            // Temporary workers use the same three ranges, but each day is checked
                            // only for exit date, shift assignment, working hours, a found shift
                            // and the overwrite prompt; vacation, sickness and absences are not
                            // checked here.
                            if (raWoche.Checked && (int)ucDatum.FenvitoValue.Date.DayOfWeek > 0)
                            {
                                wertelautschichtmodellübernommen = true;
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                FenvitoDate datum2 = new FenvitoDate(datum.Date.AddDays((7 - (int)datum.Date.DayOfWeek) % 7));
                                TimeSpan diff = datum2.Date - datum.Date;
                                int diffint = diff.Days;
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date <= datum2.Date)
                                {
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
                                    if ((leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
                                        && leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date)
                                        && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref Index, ref Start1, ref Ende1, false)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(leiharbeiter);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, leiharbeiter.ID, false)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                            else if (raMonat.Checked)
                            {
                                wertelautschichtmodellübernommen = true;
                                int Monat = ucDatum.FenvitoValue.Date.Month;
                                int Jahr = ucDatum.FenvitoValue.Date.Year;
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                int lastDay = DateTime.DaysInMonth(Jahr, Monat);
                                int diffint = lastDay - ucDatum.FenvitoValue.Date.Day;
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date.Day <= lastDay && Monat == datum.Date.Month)
                                {
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
                                    if ((leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
                                        && leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date)
                                        && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref Index, ref Start1, ref Ende1, false)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(leiharbeiter);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, leiharbeiter.ID, false)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                            else if (raDatum.Checked)
                            {
                                if (ucdatebiszum.FenvitoValue == null)
                                {
                                    throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein"));
                                }
                                wertelautschichtmodellübernommen = true;
                                FenvitoDate datum = new FenvitoDate(ucDatum.FenvitoValue.Date.AddDays(1));
                                TimeSpan diff = ucdatebiszum.FenvitoValue.Date - datum.Date;
                                int diffint = diff.Days;
                                statdialog = new StatusDialog();
                                statdialog.MaximalWert(Math.Abs(diffint) * 10);
                                statdialog.Show();
                                while (datum.Date <= ucdatebiszum.FenvitoValue.Date)
                                {
                                    IList Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(datum.Date, leiharbeiter);
                                    if ((leiharbeiter.AustrittsDatum == null || datum.Date <= leiharbeiter.AustrittsDatum)
                                        && leiharbeiter.SchichtZugeordnet(datum.Date, datum.Date)
                                        && leiharbeiter.Arbeitsstunden(datum.Date) != TimeSpan.Zero
                                        && Betriebskalendar.Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref Index, ref Start1, ref Ende1, false)
                                        && (Anwesenheiten.Count == 0
                                            || MessageBox.Show(Sprachtools.Translate("Für diesen Tag wurde bereits Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                                    {
                                        foreach (string zaehler in Anwesenheiten)
                                        {
                                            Anwesenheit anw = new Anwesenheit(leiharbeiter, int.Parse(zaehler));
                                            anw.Delete();
                                        }
                                        Anwesenheit neueAnwesenheit = new Anwesenheit(leiharbeiter);
                                        neueAnwesenheit.Datum = new FenvitoDate(datum.Date);
                                        neueAnwesenheit.UhrzeitVon = cbLautSchichtmodell.Checked ? Start1 : datum.Date.Date.Add(ucUhrzeitVon.Value.TimeOfDay);
                                        neueAnwesenheit.UhrzeitBis = cbLautSchichtmodell.Checked ? Ende1 : datum.Date.Date.Add(ucUhrzeitBis.Value.TimeOfDay);
                                        neueAnwesenheit.AußerHaus = cbStatus.Checked;
                                        neueAnwesenheit.Bemerkungen = tbBemerkungen.Text;
                                        neueAnwesenheit.Pausenzeit = Betriebskalendar.Betriebskalendar.KapazitaetZeitraum(datum.Date, datum.Date, leiharbeiter.ID, false)[1];
                                        neueAnwesenheit.Save();
                                    }
                                    datum = new FenvitoDate(datum.Date.AddDays(1));
                                    statdialog.UpdateTextBox("Datum: " + datum.Date.ToShortDateString());
                                    statdialog.Schritt(diffint);
                                }
                                statdialog.Close();
                            }
                        }
                        // The recalculation uses the Start and Ende of the edited record only;
                        // copied days do not widen that range. It runs when the record is now
                        // booked or was booked before.
                        if (buchen == true || warGebucht == true)
                        {
                            if (personal != null)
                            {
                                Zeitkonto.AktualisiereAbschlüsse(Start, Ende, personal);
                            }
                            else if (leiharbeiter != null)
                            {
                                Zeitkonto.AktualisiereAbschlüsse(Start, Ende, leiharbeiter);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches every exception type, not only ApplicationException, closes a
                        // progress window that may still be open, and cancels the close; records
                        // already saved or deleted before the failure are not undone here.
                        if (statdialog != null) statdialog.Close();
                        if (ex.Message != "")
                        {
                            FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                        }
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
    }
}
