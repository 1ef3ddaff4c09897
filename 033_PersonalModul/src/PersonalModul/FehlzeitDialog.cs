/*
 * Edits one absence record for one employee in a modal dialog and saves it when the dialog closes
 * with OK. The constructor fills the period and absence-kind lists and chooses between an editable
 * layout and a read-only layout. The choice depends on whether the record is booked and whether
 * the current user holds the checked role, and MaskenLaden then copies the record into the
 * controls. Leaving either date field recomputes the year-dependent correction mode. OnClosing
 * validates the input, writes it back into the shared fehlzeit object, runs the shift and overlap
 * checks, and splits a period that crosses a year end into two saved records. It then refreshes
 * the closings when the record was or becomes booked.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using Betriebskalender;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul
{
	public class FehlzeitDialog : ZephirBaseDialog
	{
		/// <summary>
		/// Entries of cobZeitraum. They are added in this order, so index 0 means a span of days
		/// and index 1 means hours on one day; every later branch tests SelectedIndex against 0 and
		/// 1.
		/// </summary>
		const string Tage = "mehrere Tage";
		const string Stunden = "mehrere Stunden an einem Tag";

		/// <summary>
		/// Set to true when OnClosing saved an extra record for the following year; the shown code
		/// never resets it.
		/// </summary>
		public bool split;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button buOK;
        private Button buAbbrechen;
		private ZephirComboBox cobZeitraum;
		private ZephirLabel label1;
		private ZephirDatePicker ucDateVon;
		private ZephirDatePicker ucDateBis;
        private WinFormsDateTimePicker ucUhrzeitVon;
        private WinFormsDateTimePicker ucUhrzeitBis;
		private ZephirLabel laDatumVon;
		private ZephirLabel laDatumBis;
		private ZephirLabel laUhrzeitVon;
		private ZephirLabel laUhrzeitBis;
		private ZephirLabel label2;
		private ZephirTextBox tbTel;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private AnschriftsFeld ucAnschrift;
		private ZephirLabel label5;
		private IntegerTextBox tbBuchungsjahr;
		private ZephirLabel label6;
		private ZephirTextBox tbBemerkungen;
		private DomainUpDown dummyUhrzeitVon;
		private DomainUpDown dummyUhrzeitBis;
		private ZephirComboBox cobFehlzeitart;

		/// <summary>
		/// Record being edited. It receives the control values only in OnClosing, and is saved
		/// there only if every check passes.
		/// </summary>
		Fehlzeit fehlzeit;
		Personal personal;
		private ZephirLabel lbWarnung;

		/// <summary>
		/// Booked state captured at construction. OnClosing overwrites fehlzeit.Gebucht before
		/// saving, so this keeps the old value and still triggers a recalculation when a booked
		/// record stops being booked.
		/// </summary>
		bool warGebucht;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFehlzeitart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.dummyUhrzeitBis = new System.Windows.Forms.DomainUpDown();
            this.dummyUhrzeitVon = new System.Windows.Forms.DomainUpDown();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBuchungsjahr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laUhrzeitBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laUhrzeitVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucUhrzeitBis = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.ucUhrzeitVon = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.ucDateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucDateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZeitraum = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lbWarnung);
            this.groupBox1.Controls.Add(this.cobFehlzeitart);
            this.groupBox1.Controls.Add(this.dummyUhrzeitBis);
            this.groupBox1.Controls.Add(this.dummyUhrzeitVon);
            this.groupBox1.Controls.Add(this.tbBemerkungen);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbBuchungsjahr);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbTel);
            this.groupBox1.Controls.Add(this.ucAnschrift);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.laUhrzeitBis);
            this.groupBox1.Controls.Add(this.laUhrzeitVon);
            this.groupBox1.Controls.Add(this.laDatumBis);
            this.groupBox1.Controls.Add(this.laDatumVon);
            this.groupBox1.Controls.Add(this.ucUhrzeitBis);
            this.groupBox1.Controls.Add(this.ucUhrzeitVon);
            this.groupBox1.Controls.Add(this.ucDateBis);
            this.groupBox1.Controls.Add(this.ucDateVon);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobZeitraum);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.groupBox1.Size = new System.Drawing.Size(516, 480);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lbWarnung
            // 
            this.lbWarnung.AutoSize = true;
            this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbWarnung.Location = new System.Drawing.Point(104, 456);
            this.lbWarnung.Name = "lbWarnung";
            this.lbWarnung.Size = new System.Drawing.Size(144, 15);
            this.lbWarnung.TabIndex = 23;
            this.lbWarnung.Text = "Nachträgliche Änderung";
            this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWarnung.Visible = false;
            // 
            // cobFehlzeitart
            // 
            this.cobFehlzeitart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFehlzeitart.Location = new System.Drawing.Point(104, 184);
            this.cobFehlzeitart.Name = "cobFehlzeitart";
            this.cobFehlzeitart.Size = new System.Drawing.Size(272, 23);
            this.cobFehlzeitart.TabIndex = 22;
            // 
            // dummyUhrzeitBis
            // 
            this.dummyUhrzeitBis.Location = new System.Drawing.Point(296, 144);
            this.dummyUhrzeitBis.Name = "dummyUhrzeitBis";
            this.dummyUhrzeitBis.Size = new System.Drawing.Size(80, 21);
            this.dummyUhrzeitBis.TabIndex = 21;
            // 
            // dummyUhrzeitVon
            // 
            this.dummyUhrzeitVon.Location = new System.Drawing.Point(296, 104);
            this.dummyUhrzeitVon.Name = "dummyUhrzeitVon";
            this.dummyUhrzeitVon.Size = new System.Drawing.Size(80, 21);
            this.dummyUhrzeitVon.TabIndex = 20;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(104, 376);
            this.tbBemerkungen.MaxLength = 65000;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(400, 96);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 376);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 15);
            this.label6.TabIndex = 19;
            this.label6.Text = "Bemerkungen";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBuchungsjahr
            // 
            this.tbBuchungsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchungsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsjahr.Location = new System.Drawing.Point(104, 24);
            this.tbBuchungsjahr.MaxLength = 11;
            this.tbBuchungsjahr.Name = "tbBuchungsjahr";
            this.tbBuchungsjahr.Size = new System.Drawing.Size(72, 21);
            this.tbBuchungsjahr.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 15);
            this.label5.TabIndex = 17;
            this.label5.Text = "Buchungsjahr";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 224);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 15);
            this.label4.TabIndex = 16;
            this.label4.Text = "Erreichbarkeit:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 344);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 15);
            this.label3.TabIndex = 15;
            this.label3.Text = "Telefon";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTel
            // 
            this.tbTel.BackColor = System.Drawing.SystemColors.Window;
            this.tbTel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTel.Location = new System.Drawing.Point(104, 344);
            this.tbTel.Name = "tbTel";
            this.tbTel.Size = new System.Drawing.Size(400, 21);
            this.tbTel.TabIndex = 6;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(16, 248);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(488, 88);
            this.ucAnschrift.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 188);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "Fehlzeitart";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laUhrzeitBis
            // 
            this.laUhrzeitBis.AutoSize = true;
            this.laUhrzeitBis.Location = new System.Drawing.Point(216, 148);
            this.laUhrzeitBis.Name = "laUhrzeitBis";
            this.laUhrzeitBis.Size = new System.Drawing.Size(66, 15);
            this.laUhrzeitBis.TabIndex = 9;
            this.laUhrzeitBis.Text = "Uhrzeit Bis";
            this.laUhrzeitBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laUhrzeitVon
            // 
            this.laUhrzeitVon.AutoSize = true;
            this.laUhrzeitVon.Location = new System.Drawing.Point(216, 108);
            this.laUhrzeitVon.Name = "laUhrzeitVon";
            this.laUhrzeitVon.Size = new System.Drawing.Size(68, 15);
            this.laUhrzeitVon.TabIndex = 8;
            this.laUhrzeitVon.Text = "Uhrzeit Von";
            this.laUhrzeitVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatumBis
            // 
            this.laDatumBis.AutoSize = true;
            this.laDatumBis.Location = new System.Drawing.Point(16, 148);
            this.laDatumBis.Name = "laDatumBis";
            this.laDatumBis.Size = new System.Drawing.Size(65, 15);
            this.laDatumBis.TabIndex = 7;
            this.laDatumBis.Text = "Datum Bis";
            this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatumVon
            // 
            this.laDatumVon.AutoSize = true;
            this.laDatumVon.Location = new System.Drawing.Point(16, 108);
            this.laDatumVon.Name = "laDatumVon";
            this.laDatumVon.Size = new System.Drawing.Size(67, 15);
            this.laDatumVon.TabIndex = 6;
            this.laDatumVon.Text = "Datum Von";
            this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUhrzeitBis
            // 
            this.ucUhrzeitBis.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitBis.Location = new System.Drawing.Point(296, 144);
            this.ucUhrzeitBis.Name = "ucUhrzeitBis";
            this.ucUhrzeitBis.ShowUpDown = true;
            this.ucUhrzeitBis.Size = new System.Drawing.Size(80, 21);
            this.ucUhrzeitBis.TabIndex = 3;
            // 
            // ucUhrzeitVon
            // 
            this.ucUhrzeitVon.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitVon.Location = new System.Drawing.Point(296, 104);
            this.ucUhrzeitVon.Name = "ucUhrzeitVon";
            this.ucUhrzeitVon.ShowUpDown = true;
            this.ucUhrzeitVon.Size = new System.Drawing.Size(80, 21);
            this.ucUhrzeitVon.TabIndex = 2;
            // 
            // ucDateBis
            // 
            this.ucDateBis.BackColor = System.Drawing.SystemColors.Control;
            this.ucDateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateBis.Location = new System.Drawing.Point(104, 144);
            this.ucDateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.Name = "ucDateBis";
            this.ucDateBis.Size = new System.Drawing.Size(88, 24);
            this.ucDateBis.TabIndex = 2;
            this.ucDateBis.Leave += new System.EventHandler(this.ucDateBis_Leave);
            // 
            // ucDateVon
            // 
            this.ucDateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateVon.Location = new System.Drawing.Point(104, 104);
            this.ucDateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.Name = "ucDateVon";
            this.ucDateVon.Size = new System.Drawing.Size(87, 24);
            this.ucDateVon.TabIndex = 1;
            this.ucDateVon.Leave += new System.EventHandler(this.ucDateVon_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zeitraum";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobZeitraum
            // 
            this.cobZeitraum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZeitraum.Location = new System.Drawing.Point(104, 64);
            this.cobZeitraum.Name = "cobZeitraum";
            this.cobZeitraum.Size = new System.Drawing.Size(272, 23);
            this.cobZeitraum.TabIndex = 0;
            this.cobZeitraum.SelectedIndexChanged += new System.EventHandler(this.cobZeitraum_SelectedIndexChanged);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(352, 488);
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
            this.buAbbrechen.Location = new System.Drawing.Point(432, 488);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(72, 23);
            this.buAbbrechen.TabIndex = 9;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // FehlzeitDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(522, 519);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "FehlzeitDialog";
            this.Text = "Fehlzeit";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// pers must not be null, since its user and closing year are read here.
		/// InitializeComponent has to run first because the following lines use the created
		/// controls.
		/// </summary>
		public FehlzeitDialog(Fehlzeit fehl, Personal pers)
		{
			InitializeComponent();

            this.personal = pers;
			this.fehlzeit = fehl;

			ucAnschrift.User = personal.user;

			warGebucht = fehlzeit.Gebucht;

			cobZeitraum.Items.Add(Tage);
			cobZeitraum.Items.Add(Stunden);

			// Only the names of the absence kinds go into the list; on save the kind is rebuilt
			// from the selected text.
			IList ausprägungen = Fehlzeitart.AlleLaden();
			foreach (Fehlzeitart fa in ausprägungen)
			{
				cobFehlzeitart.Items.Add(fa.Name);
			}

			// bearbeiten oder neu anlegen
			if (!fehlzeit.Gebucht || (isAdmin && fehlzeit.VonGesamt.Year <= personal.AktAbschlussJahr))
			{
				// bearbeiten
				cobZeitraum.Focus();
				// The booking year is not typed in; OnClosing derives it from the start date.
				tbBuchungsjahr.Protected = true;
				dummyUhrzeitVon.Visible = false;
				dummyUhrzeitBis.Visible = false;

				// For a booked record opened here by an admin, the warning label and the label
				// text "Jahr" are shown.
				SwitchModus(fehlzeit.Gebucht);
			}
			else
			{
                // nach ZephirBaseDialog die Steuerelemente NUR EINMALIG anzeigen
                Editiermodus(false);
                dummyUhrzeitVon.Visible = true;
                dummyUhrzeitBis.Visible = true;
                dummyUhrzeitVon.ReadOnly = true;
                dummyUhrzeitVon.TabStop = false; 
                dummyUhrzeitBis.ReadOnly = true;
                dummyUhrzeitBis.TabStop = false;
				dummyUhrzeitVon.BackColor = ZephirColors.ProtectedBackColor;
				dummyUhrzeitBis.BackColor = ZephirColors.ProtectedBackColor;
				dummyUhrzeitVon.ForeColor = ZephirColors.ProtectedFontColor;
				dummyUhrzeitBis.ForeColor = ZephirColors.ProtectedFontColor;
			}

			MaskenLaden();
		}


		private void MaskenLaden()
		{
			// Going through -1 makes SelectedIndexChanged fire even when the index is already 0,
			// so the field visibility is always refreshed.
			cobZeitraum.SelectedIndex = -1;
			cobZeitraum.SelectedIndex = 0;
			tbBuchungsjahr.Value = fehlzeit.Buchungsjahr;
			ucDateVon.ZephirValue = fehlzeit.DateVon;
			ucDateBis.ZephirValue = fehlzeit.DateBis;

			if (!fehlzeit.Gebucht || (isAdmin && fehlzeit.VonGesamt.Year <= personal.AktAbschlussJahr))
			{
				// Times are loaded into the pickers only in the editable layout. An unset time
				// yields an empty text.
				ucUhrzeitBis.Text = fehlzeit.UhrzeitBis != null ? fehlzeit.UhrzeitBis.Date.ToLongTimeString() : "";
				ucUhrzeitVon.Text = fehlzeit.UhrzeitVon != null ? fehlzeit.UhrzeitVon.Date.ToLongTimeString() : "";
			}
			else
			{
				dummyUhrzeitVon.Text = fehlzeit.UhrzeitBis != null ? Sprachtools.Translate("{0} Uhr", fehlzeit.UhrzeitVon.Date.ToShortTimeString()) : "";
				dummyUhrzeitBis.Text = fehlzeit.UhrzeitBis != null ? Sprachtools.Translate("{0} Uhr", fehlzeit.UhrzeitBis.Date.ToShortTimeString()) : "";
			}

			// A record with a start date but no end date is stored as hours on a single day, so
			// index 1 is chosen. Any other combination is shown as a span of days.
			if (fehlzeit.DateBis == null && fehlzeit.DateVon != null)
			{
				// Stunden an einem Tag
				cobZeitraum.SelectedIndex = -1;
				cobZeitraum.SelectedIndex = 1;
			}
			else
			{
				// Tage
				cobZeitraum.SelectedIndex = -1;
				cobZeitraum.SelectedIndex = 0;
			}

			// The list is a DropDownList, so setting Text selects the item with the same name if
			// one exists.
			cobFehlzeitart.Text = fehlzeit.Fehlzeitart;
			ucAnschrift.Anschrift = fehlzeit.Adresse;
			tbTel.Text = fehlzeit.Telefon;
			tbBemerkungen.Text = fehlzeit.Bemerkungen;
		}

		/// <summary>
		/// In hours mode the end date is the start date. The check is skipped when a date is
		/// missing or the start is after the end. Otherwise it throws when SchichtZugeordnet
		/// reports that some day of the span has no shift model.
		/// </summary>
		private void CheckaufSchicht()
		{
			ZephirDate z = ucDateVon.ZephirValue;
			ZephirDate bisDatum = cobZeitraum.SelectedIndex == 1 ? ucDateVon.ZephirValue : ucDateBis.ZephirValue;
			if (ucDateVon.ZephirValue != null && bisDatum != null && ucDateVon.ZephirValue <= bisDatum && !personal.SchichtZugeordnet(ucDateVon.ZephirValue.Date, bisDatum.Date))
				throw new ApplicationException(Sprachtools.Translate("Die Fehlzeit kann nicht angelegt werden es existiert nicht für jeden Tag ein Schichtmodell."));
		}


		/// <summary>
		/// Throws an ApplicationException on any conflict, which OnClosing reports. In days mode it
		/// checks attendances and then other absences day by day. In hours mode schonFreigestellt
		/// totals the hours already covered on that day so the new absence cannot exceed the day's
		/// working hours.
		/// </summary>
		private void CheckÜberschneidung()
		{
			TimeSpan schonFreigestellt = TimeSpan.Zero;
			DateTime aktDatum = ucDateVon.ZephirValue.Date;
			IList anwesenheiten;
			AbwesenheitenListe abwList;

			if (cobZeitraum.SelectedIndex == 0)
			{
				// Abwesenheiten an den angegebenen Tagen in den Tagesdienstplänen?
				for (; aktDatum <= ucDateBis.ZephirValue.Date; aktDatum = aktDatum.AddDays(1))
				{
					// The first day with an attendance prompts the user. Yes leaves the loop, so
					// at most one prompt appears; No aborts the save.
					anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(aktDatum, personal);
					if (anwesenheiten.Count > 0)
					{
						if (MessageBox.Show(Sprachtools.Translate("Im angegebenen Zeitraum existiert bereits eine Anwesenheit.\nDer Eintrag dieser Fehlzeit führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
						else break;
					}
				}

				// Abwesenheiten an den angegebenen Tagen?
				aktDatum = ucDateVon.ZephirValue.Date;
				for (; aktDatum <= ucDateBis.ZephirValue.Date; aktDatum = aktDatum.AddDays(1))
				{
					abwList = new AbwesenheitenListe(personal, aktDatum);
					if (abwList.AbwListe.Count > 0)
					{
						foreach (Abwesenheit abw in abwList.AbwListe)
						{
							// Only this same record is allowed on the days: an entry of kind 'F'
							// with the same ID. Any other absence, or any entry of another kind,
							// rejects the period.
							if (abw.Art != 'F' || abw.ID != fehlzeit.FehlzeitID)
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nIm angegebenen Zeitraum existiert bereits eine Abwesenheit."));
						}
					}
				}
			}
			else if (cobZeitraum.SelectedIndex == 1)
			{
				aktDatum = ucDateVon.ZephirValue.Date;
				abwList = new AbwesenheitenListe(personal, ucDateVon.ZephirValue.Date);
				if (abwList.AbwListe.Count > 0)
				{
					// gibt es bereits eine Abwesenheit folgender Art?
					foreach (Abwesenheit abw in abwList.AbwListe)
					{
						// Kind 'K' on the day always rejects. Kind 'U' is accepted only as a half
						// day at the start or end of that entry, which adds half a working day to
						// the covered time.
						if (abw.Art == 'K')
							throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits eine Krankmeldung."));
						else if (abw.Art == 'U')
						{
							// an dem Tag ist für den gesamten Tag ein Urlaub eingetragen
							if ((aktDatum == abw.DatumVon && abw.HalbVon) || (aktDatum == abw.DatumBis && abw.HalbBis))
								schonFreigestellt = schonFreigestellt.Add(personal.HalberArbeitstag(aktDatum));
							else
								throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits ein Urlaubseintrag."));
						}
						else if (abw.Art == 'F' && abw.ID != fehlzeit.FehlzeitID)
						{
							// Fehlzeiten-Überschneidungen
							if (abw.DatumBis != null)
								throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits eine Fehlzeit."));
							else if (abw.DatumBis == null && abw.DatumVon != null)
							{
								// Two time ranges overlap unless the new one starts after the
								// other ends or ends before it starts. Touching ends count as
								// overlap: an existing 10:00–12:00 against a new 12:00–13:00
								// throws.
								if (!(ucUhrzeitVon.Value > abw.UhrzeitBis || ucUhrzeitBis.Value < abw.UhrzeitVon))
									throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDer angegebene Zeitraum würde sich mit einer Fehlzeit überschneiden."));
								Fehlzeit f = new Fehlzeit(personal, abw.ID);
								// A non-overlapping hour absence on the same day still uses part
								// of the daily hours.
								schonFreigestellt = schonFreigestellt.Add(f.FehlzeitDauerStunden);
							}
						}
					}
				}
				// An dem Tag gibt es bereits eine Anwesenheit?
				anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(ucDateVon.ZephirValue.Date, personal);
				if (anwesenheiten.Count > 0)
				{
					// AnwesenheitVorhanden returns IDs as strings; each one is parsed and loaded
					// to read its times and duration.
					foreach (string anw in anwesenheiten)
					{
						int anwId = int.Parse(anw);
						Anwesenheit anwesenheit = new Anwesenheit(personal, anwId);

						// Überschneidung prüfen
						if (!(ucUhrzeitVon.Value > anwesenheit.UhrzeitBis || ucUhrzeitBis.Value < anwesenheit.UhrzeitVon))
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDer angegebene Zeitraum würde sich mit einer Anwesenheit an diesem Tag überschneiden."));

						schonFreigestellt = schonFreigestellt.Add(anwesenheit.Dauer);
					}
				}

				// Schichtmodell
				DateTime von = DateTime.MinValue;
				DateTime bis = DateTime.MinValue;
				int schichtId = 0;
				// Zero working hours on the day means no regular work, so hour absences are
				// refused.
				if (personal.Arbeitsstunden(ucDateVon.ZephirValue.Date) != TimeSpan.Zero)
				{
					// Fills von and bis through ref with the shift bounds for that day. The chosen
					// times must lie inside them.
					Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(ucDateVon.ZephirValue.Date, personal.ID, ref schichtId, ref von, ref bis, true);
					if (ucUhrzeitVon.Value < von || ucUhrzeitBis.Value > bis)
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Zeitangaben liegen zum Teil außerhalb des Schichtmodells."));
				}
				else
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nAn diesem Tag arbeitet der Mitarbeiter nicht regulär."));

				// Adds this absence's own duration, which comes from the times OnClosing assigned
				// just before the call. Example: an 8 h day with 4 h attendance, 2 h of another
				// absence and a new 3 h absence totals 9 h and is rejected.
				schonFreigestellt = schonFreigestellt.Add(fehlzeit.FehlzeitDauerStunden);
				if (schonFreigestellt > personal.Arbeitsstunden(ucDateVon.ZephirValue.Date))
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer Eintrag der neuen Fehlzeit würde die maximal erlaubte Stundenanzahl am {0} überschreiten.", ucDateVon.ZephirValue.Date.ToShortDateString()));
			}
		}

		/// <summary>
		/// Evaluated again on every access, so a role change applies at the next check.
		/// </summary>
		private bool isAdmin
		{
			get
			{
				return User.Current.IsInRole("1D");
			}
		}


		/// <summary>
		/// When the end date is empty, the start date is handed to it as a hidden date; the start
		/// date gets the same treatment in ucDateBis_Leave.
		/// </summary>
		private void ucDateVon_Leave(object sender, EventArgs e)
		{
			if (ucDateVon.ZephirValue != null && ucDateBis.ZephirValue == null)
				ucDateBis.HiddenDate = ucDateVon.ZephirValue.Date;

			SetBuchungsjahr();
		}

		private void ucDateBis_Leave(object sender, EventArgs e)
		{
			if (ucDateBis.ZephirValue != null && ucDateVon.ZephirValue == null)
				ucDateVon.HiddenDate = ucDateBis.ZephirValue.Date;

			SetBuchungsjahr();
		}


		/// <summary>
		/// Takes the year of the start date, otherwise of the end date. With neither set the year
		/// stays 0, which is below 1800, so the database server's current year is used. Correction
		/// mode is on only when the year equals the employee's current closing year.
		/// </summary>
		private void SetBuchungsjahr()
		{
			int jahr = 0;
			if (ucDateVon.ZephirValue != null)
				jahr = ucDateVon.ZephirValue.Date.Year;
			else if (ucDateBis.ZephirValue != null)
				jahr = ucDateBis.ZephirValue.Date.Year;

			if (jahr < 1800)
				jahr = User.Current.Datenbankverbindung.GetDate().Year;

			SwitchModus(jahr == personal.AktAbschlussJahr);
		}


		/// <summary>
		/// The remarks box starts at y 376. With height 96 it would reach 472 and cover the warning
		/// label at y 456, so in correction mode it shrinks to 76 and ends at 452.
		/// </summary>
		private void SwitchModus(bool korrektur)
		{
			if (korrektur)
			{
				tbBemerkungen.Height = 76;
				lbWarnung.Visible = true;
				label5.Text = Sprachtools.Translate("Jahr");
			}
			else
			{
				tbBemerkungen.Height = 96;
				lbWarnung.Visible = false;
				label5.Text = Sprachtools.Translate("Buchungsjahr");
			}
		}

		/// <summary>
		/// In hours mode the end date is hidden and set equal to the start date, so code reading
		/// ucDateBis sees the same day.
		/// </summary>
		private void cobZeitraum_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobZeitraum.SelectedIndex == 0)
			{
				laUhrzeitBis.Visible = false;
				ucUhrzeitBis.Visible = false;
				laUhrzeitVon.Visible = false;
				ucUhrzeitVon.Visible = false;
				ucDateBis.Visible = true;
				laDatumBis.Visible = true;
				laDatumVon.Text = Sprachtools.Translate("Datum Von");
			}
			else if (cobZeitraum.SelectedIndex == 1)
			{
				laUhrzeitBis.Visible = true;
				ucUhrzeitBis.Visible = true;
				laUhrzeitVon.Visible = true;
				ucUhrzeitVon.Visible = true;
				ucDateBis.Visible = false;
				laDatumBis.Visible = false;
				laDatumVon.Text = Sprachtools.Translate("Datum");
				ucDateBis.ZephirValue = ucDateVon.ZephirValue;
			}
		}

		/// <summary>
		/// Setting DialogResult closes the modal dialog; the real validation and saving happen in
		/// OnClosing, which can cancel the close.
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Only an OK close is processed. A booked record opened by a non-admin closes with OK
		/// without any check or save.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			if (this.DialogResult == DialogResult.OK)
			{
				if (!fehlzeit.Gebucht || isAdmin)
				{
					// If the base class reports invalid controls, the close is cancelled before
					// any value is read.
					if (!ValidateAllControls(this))
					{
						e.Cancel = true;
						return;
					}

					try
					{
                        if (cobZeitraum.Text.Length == 0)
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Zeitraum an."));
                        
                        DateTime von, bis;

						if (cobZeitraum.SelectedIndex == 0)
						{
							if (ucDateVon.ZephirValue == null || ucDateBis.ZephirValue == null)
								throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Enddatum der Fehlzeit ein."));
							else if (ucDateVon.ZephirValue.Date > ucDateBis.ZephirValue.Date)
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas Anfangsdatum liegt nach dem Enddatum."));

							von = ucDateVon.ZephirValue.Date.AddMinutes(0);
							bis = ucDateBis.ZephirValue.Date.AddMinutes(0);

							// If the closing year is Y, a non-admin may enter spans from Jan 1 of
							// Y+1 to Dec 31 of Y+2. An admin's lower bound moves back one year, to
							// Jan 1 of Y.
							DateTime daktJahr = new DateTime(personal.AktAbschlussJahr + 1, 1, 1);
							DateTime dFolgeJahr = new DateTime(personal.AktAbschlussJahr + 2, 12, 31);

							if ((isAdmin && !(von >= daktJahr.AddYears(-1) && bis <= dFolgeJahr)))
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
							if (!isAdmin && !(von >= daktJahr && bis <= dFolgeJahr))
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das Buchungsjahr bzw. das Folgejahr angelegt werden."));

                            // A span may touch at most two calendar years. Y to Y+2 gives a
                            // difference of 2 and is rejected, so the split below only ever
                            // produces two records.
                            if (bis.Year - von.Year > 1)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\r\nDie Fehlzeit kann maximal in zwei Kalenderjahren liegen.\r\nGegebenenfalls ist eine weitere Fehlzeit anzulegen."));

                            if (personal.EintrittsDatum != null && ucDateVon.ZephirValue.Date < personal.EintrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));
                            if (personal.AustrittsDatum != null && ucDateBis.ZephirValue.Date > personal.AustrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittsdatum des Mitarbeiters."));
                        }
                        // In hours mode only the lower year bound applies, since there is no end
                        // date.
                        if (cobZeitraum.SelectedIndex == 1)
                        {
                            if (ucDateVon.ZephirValue == null)
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Datum der Fehlzeit ein."));

                            von = ucDateVon.ZephirValue.Date.AddMinutes(0);
                            DateTime akJahr = new DateTime(personal.AktAbschlussJahr + 1, 1, 1);

                            if ((isAdmin && !(von >= akJahr.AddYears(-1))))
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
                            if (!isAdmin && !(von >= akJahr))
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das Buchungsjahr bzw. das Folgejahr angelegt werden."));

                            if (personal.EintrittsDatum != null && ucDateVon.ZephirValue < personal.EintrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Mitarbeiters."));
                            if (personal.AustrittsDatum != null && ucDateVon.ZephirValue > personal.AustrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Si ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Mitarbeiters."));

                            // A time of exactly midnight is read as not entered, so 00:00 cannot
                            // be used as a start or end.
                            if (ucUhrzeitVon.Value.TimeOfDay == TimeSpan.Zero || ucUhrzeitBis.Value.TimeOfDay == TimeSpan.Zero)
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Endzeit der Fehlzeit ein."));
                            if (ucUhrzeitVon.Value.TimeOfDay > ucUhrzeitBis.Value.TimeOfDay)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));
                        }

                        if (cobFehlzeitart.Text.Length == 0)
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Art der Fehlzeit an."));


                        if (cobFehlzeitart.Text == "Stundenabbau")
                        {
                            DateTime datenberechnung = personal.dtAbschlussmonat.AddMonths(1);
                            int month = personal.dtAbschlussmonat.Month;
                            int jahr = personal.dtAbschlussmonat.Year;


                            //Berechnung des Datum ab dem die Sollstunden berechnet werden.
                            DateTime datVon = new DateTime(datenberechnung.Year, datenberechnung.Month, 1);
                            // The month after the closing month, from its first to its last day; a
                            // closing month of March gives April 1 to April 30.
                            DateTime datBis = new DateTime(datenberechnung.Year, datenberechnung.Month, DateTime.DaysInMonth(datenberechnung.Year, datenberechnung.Month));

                            Decimal überStuVor = PersonalModul.Arbeitszeiterfassung.Zeitkonto.ÜberstundenVortrag(personal, month, jahr);
                            Decimal SumFeh = (Decimal)(float)PersonalModul.Arbeitszeiterfassung.Zeitkonto.Fehlzeiten(personal, datVon, datBis, true);
                            Decimal bilanz = PersonalModul.Arbeitszeiterfassung.Zeitkonto.Differenz(überStuVor, SumFeh);

                            if (cobZeitraum.SelectedIndex == 0)
                            {
                                PersonalModul.Arbeitszeiterfassung.Zeitkonto.Sollstunden(personal, ucDateVon.ZephirValue.Date, ucDateBis.ZephirValue.Date);
                            }
                            if (cobZeitraum.SelectedIndex == 1)
                            {
                                Decimal std = (Decimal)0; //Gibt die Anzahl der Stunden an (freigestellte Arbeitszeit)
                                Decimal min = (Decimal)0; //Gibt die Anzahl der Minuten an (freigestellte Arbeitszeit)
                                Decimal Sekunden;

                                TimeSpan takt = ucUhrzeitBis.Value - ucUhrzeitVon.Value;
                                std += (Decimal)takt.Hours;
                                if (min >= 60)
                                {
                                    std += 1;
                                    min -= 60;
                                }
                                min += (Decimal)takt.Minutes;

                                Sekunden = std + (min / 100);
                            }
                        }
					
						// These values are written before the checks below, because
						// CheckÜberschneidung reads the duration and ID from fehlzeit. A check
						// that throws leaves the values in the object, but Save is not reached.
						fehlzeit.DateVon = ucDateVon.ZephirValue;
						if (cobZeitraum.SelectedIndex == 0)
						{
							fehlzeit.DateBis = ucDateBis.ZephirValue;
							fehlzeit.UhrzeitVon = null;
							fehlzeit.UhrzeitBis = null;
						}
						else if (cobZeitraum.SelectedIndex == 1)
						{
							fehlzeit.DateBis = null;
							fehlzeit.UhrzeitVon = new ZephirDate(ucUhrzeitVon.Value);
							fehlzeit.UhrzeitBis = new ZephirDate(ucUhrzeitBis.Value);
						}
						fehlzeit.Adresse = ucAnschrift.Anschrift;
						fehlzeit.Telefon = tbTel.Text;
						fehlzeit.Fehlzeitart = cobFehlzeitart.Text;
						fehlzeit.Bemerkungen = tbBemerkungen.Text;
						fehlzeit.FArt = new Fehlzeitart(User.Current, cobFehlzeitart.Text);
						// The booking year always follows the start date, also for spans that end
						// in the next year.
						fehlzeit.Buchungsjahr = ucDateVon.ZephirValue.Date.Year;

						// Prüfung auf Schichtmodell in den gesamten Zeitraum
						CheckaufSchicht();
						
						// Prüfung auf Überschneidung mit bestehenden Werten
						CheckÜberschneidung();

                        // A span over a year end is split. Example: Dec 28 of Y to Jan 3 of Y+1
                        // saves a new record Jan 1–Jan 3 with booking year Y+1 first, then the
                        // original is cut to Dec 28–Dec 31 of Y.
                        if (cobZeitraum.SelectedIndex == 0 && ucDateVon.ZephirValue.Date.Year < ucDateBis.ZephirValue.Date.Year)
                        {
                            Fehlzeit fehlzeit2 = new Fehlzeit(personal);
                            fehlzeit2.DateVon = new ZephirDate(new DateTime(fehlzeit.Buchungsjahr + 1, 1, 1));
                            fehlzeit2.DateBis = fehlzeit.DateBis;
                            fehlzeit2.Adresse.Übernehmen(fehlzeit.Adresse);
                            fehlzeit2.Bemerkungen = fehlzeit.Bemerkungen;
                            fehlzeit2.Fehlzeitart = fehlzeit.Fehlzeitart;
                            fehlzeit2.Buchungsjahr = fehlzeit.Buchungsjahr + 1;
                            fehlzeit2.PersID = fehlzeit.PersID;
                            fehlzeit2.Telefon = fehlzeit.Telefon;
                            fehlzeit2.UhrzeitBis = fehlzeit.UhrzeitBis;
                            fehlzeit2.UhrzeitVon = fehlzeit.UhrzeitVon;
                            fehlzeit2.Save();
                            fehlzeit.DateBis = new ZephirDate(new DateTime(fehlzeit.Buchungsjahr, 12, 31));
                            split = true;
                        }
                        // Booked only when the booking year equals the current closing year; this
                        // is recomputed on every save.
                        fehlzeit.Gebucht = (personal.AktAbschlussJahr == fehlzeit.Buchungsjahr);
						fehlzeit.Save();
						
						// Recalculates the closings over the saved range when the record was
						// booked before or is booked now.
						if (warGebucht || fehlzeit.Gebucht)
						{
							// wurde vorher schon gebucht oder wird gerade gebucht? --> neue Abrechnung machen
							PersonalModul.Arbeitszeiterfassung.Zeitkonto.AktualisiereAbschlüsse(fehlzeit.VonGesamt, fehlzeit.BisGesamt, personal);
						}
					}
					catch (Exception exc)
					{
						// Every failure, including the checks' ApplicationExceptions, is shown,
						// and the close is cancelled so the user can correct the input.
						ZephirEvents.Notification(exc, Sprachtools.Translate("Eingabefehler"));
						e.Cancel = true;
					}
				}
			}
		}
	}
}
