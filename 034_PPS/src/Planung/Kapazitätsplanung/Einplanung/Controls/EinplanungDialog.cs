/*
 * Shows a dialog that collects a scheduling direction with its date, a material consideration mode
 * and up to three option flags, and exposes them through read-only properties. The parameterized
 * constructor fills both date pickers, hides the flags the caller disables and shrinks the form,
 * applies the stored planning settings, and only then attaches the direction handlers. When the
 * direction changes, an empty picker for the new direction is filled with the next full hour.
 * While a picker is edited, it turns red if its date is before that hour. Datum reads whichever
 * picker matches the selected direction, and the configured OK key closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	/// <summary>
	/// Dialog for selecting the scheduling direction, date and options.
	/// </summary>
	public class EinplanungDialog : ZephirDialog
	{
		/// <summary>
		/// These hold the constructor's arguments. The properties read the pickers and not these
		/// fields, so edits in the dialog never show up here.
		/// </summary>
		private ZephirDate dateVorwärts;
		private ZephirDate dateRückwärts;
		private System.Windows.Forms.RadioButton rbVorwärts;
		private System.Windows.Forms.RadioButton rbRückwärts;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirDateTimePicker zdtVorwärts;
		private ZephirDateTimePicker zdtRückwärts;
		private System.Windows.Forms.GroupBox gbMat;
		private RadioButton rbMatTermBestätigt;
		private RadioButton rbMatTermBestellungen;
		private RadioButton rbMatTermVLZ;
		private RadioButton rbMatTermAus;
		private ZephirCheckBox cbUA;
		private ZephirCheckBox cbDispositionAnpassen;
		private ZephirCheckBox cbAlteRBZ;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Keeps every designer default: forward direction, material "aus", cbAlteRBZ and
		/// cbDispositionAnpassen checked, cbUA unchecked. No direction handlers are attached, so
		/// switching direction here never fills an empty picker.
		/// </summary>
		public EinplanungDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public EinplanungDialog(ZephirDate vorwärts, ZephirDate rückwärts, bool enableRBZalt, bool enableUAterm, bool enableDispoAkt)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a current user, the dialog keeps its designer defaults. The passed dates and
			// the stored planning settings are not applied.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			zdtVorwärts.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;
			zdtRückwärts.Algorithmus = ZephirDateTimePicker.NÄCHSTE_STUNDE;

			dateVorwärts = vorwärts;
			dateRückwärts = rückwärts;

			// From here on the pickers carry the dates, and Datum later reads them.
			zdtVorwärts.ZephirValue = dateVorwärts;
			zdtRückwärts.ZephirValue = dateRückwärts;

			if (!enableRBZalt)
			{
				cbAlteRBZ.Visible = false;
				cbAlteRBZ.Enabled = false;
				cbAlteRBZ.Checked = false;
				// Each hidden checkbox frees one 24-pixel row. The bottom-anchored
				// cbDispositionAnpassen and gbMat move up as the form shrinks.
				this.Height -= 24;
				// cbUA sits in the row below cbAlteRBZ and is not bottom-anchored, so it is moved
				// up by hand into the freed row.
				cbUA.Location = new Point(cbUA.Location.X, cbUA.Location.Y - 24);
			}

			// The reductions add up. With all three flags disabled the form loses 72 pixels, so a
			// client height of 325 becomes 253.
			if (!enableUAterm)
			{
				cbUA.Visible = false;
				cbUA.Enabled = false;
				cbUA.Checked = false;
				this.Height -= 24;
			}

			if (!enableDispoAkt)
			{
				cbDispositionAnpassen.Visible = false;
				cbDispositionAnpassen.Enabled = false;
				cbDispositionAnpassen.Checked = false;
				this.Height -= 24;
			}

			// The stored planning settings override the designer defaults for the sub-order option
			// and the material consideration.
			PPS.Einrichtung.PPSEinrichtung einrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
			// The && is needed because this line runs after the block above and would otherwise
			// re-check a hidden cbUA that was just cleared.
			cbUA.Checked = enableUAterm && einrichtung.UnteraufträgeTerminieren;
			// Setting a radio button to true unchecks its siblings in gbMat. When the stored type
			// matches one of the four values, exactly that button ends up checked. Otherwise none
			// is checked, and MatTyp falls back to bestellungenBestätigt.
			rbMatTermAus.Checked = einrichtung.Materialplanungstyp == Materialplanungstyp.aus;
			rbMatTermVLZ.Checked = einrichtung.Materialplanungstyp == Materialplanungstyp.vorlauf;
			rbMatTermBestellungen.Checked = einrichtung.Materialplanungstyp == Materialplanungstyp.bestellungen;
			rbMatTermBestätigt.Checked = einrichtung.Materialplanungstyp == Materialplanungstyp.bestellungenBestätigt;

			// Backward is selected only when a backward date is given and no forward date is. In
			// every other case the designer default, forward, stays selected.
			rbRückwärts.Checked = ((vorwärts == null) && (rückwärts != null));

			// The handlers are attached only after the initial selection, so setting rbRückwärts
			// above does not fill in an empty date.
			rbVorwärts.CheckedChanged += new EventHandler(rbRichtung_CheckedChanged);
			rbRückwärts.CheckedChanged += new EventHandler(rbRichtung_CheckedChanged);
		}

		/// <summary>
		/// Both direction buttons share this handler, so one switch raises it twice, once for the
		/// button that loses the check and once for the one that gains it. The Checked tests act
		/// only for the newly selected button.
		/// </summary>
		private void rbRichtung_CheckedChanged(object sender, EventArgs e)
		{
			// Only the picker for the newly selected direction is filled, and only when it is
			// empty.
			if (rbVorwärts.Checked && (zdtVorwärts.ZephirValue == null))
			{
				DateTime now = DateTime.Now.AddHours(1);
				// Rounds down to the full hour after adding one. For example, 14:20 becomes 15:20,
				// which becomes 15:00, so the default is the next full hour and never a time in
				// the past.
				now = now.Date.AddHours(now.Hour);
				zdtVorwärts.ZephirValue = new ZephirDate(now);
			}
			else if (rbRückwärts.Checked && (zdtRückwärts.ZephirValue == null))
			{
				DateTime now = DateTime.Now.AddHours(1);
				now = now.Date.AddHours(now.Hour);
				zdtRückwärts.ZephirValue = new ZephirDate(now);
			}
		}


		public Planungstyp Typ
		{
			get
			{
				// Any state other than forward counts as backward.
				return rbVorwärts.Checked ? Planungstyp.vorwärts : Planungstyp.rückwärts;
			}
		}

		public Materialplanungstyp MatTyp
		{
			get
			{
				if (rbMatTermAus.Checked)
					return Materialplanungstyp.aus;
				if (rbMatTermVLZ.Checked)
					return Materialplanungstyp.vorlauf;
				if (rbMatTermBestellungen.Checked)
					return Materialplanungstyp.bestellungen;
				// This is also the result if none of the four buttons is checked.
				return Materialplanungstyp.bestellungenBestätigt;
			}
		}

		/// <summary>
		/// A flag hidden in the constructor was also unchecked there, so this property and the two
		/// below report false for options the caller disabled.
		/// </summary>
		public bool UnteraufträgeTerminieren
		{
			get
			{
				return cbUA.Checked;
			}
		}

		public bool DispositionAktualisieren
		{
			get
			{
				return cbDispositionAnpassen.Checked;
			}
		}

		public bool AlteRBZverwenden
		{
			get
			{
				return cbAlteRBZ.Checked;
			}
		}


		/// <summary>
		/// With forward selected and its picker empty, the backward picker is not consulted, even
		/// if it holds a date.
		/// </summary>
		public ZephirDate Datum
		{
			get
			{
				if (rbVorwärts.Checked)
				{
					if (zdtVorwärts.ZephirValue != null)
						return zdtVorwärts.ZephirValue;
				}
				else if (zdtRückwärts.ZephirValue != null)
					return zdtRückwärts.ZephirValue;


				// If the picker for the selected direction is empty, DateTime's default value is
				// returned instead of null.
				return new ZephirDate(new DateTime());
			}
		}
		/// <summary>
		/// Returning true marks the key as handled, so it is not passed on to the focused control.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The configured OK key confirms the dialog, like the OK button.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.F_OK))
			{
				DialogResult = DialogResult.OK;
				Close();
				return true;
			}
			else
				return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// The threshold is the same next full hour used by rbRichtung_CheckedChanged. For example,
		/// at 14:20 the threshold is 15:00, so 14:30 turns red and 15:00 stays black.
		/// </summary>
		private void zdtVorwärts_ContentChanged(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now.AddHours(1);
			now = now.Date.AddHours(now.Hour);

			// A date before the next full hour is shown in red. This only marks it and does not
			// prevent it.
			if ((zdtVorwärts.ZephirValue != null) && (DateTime.Compare(zdtVorwärts.ZephirValue.Date, now) < 0))
				zdtVorwärts.ForeColor = Color.Red;
			else
				zdtVorwärts.ForeColor = Color.Black;
		}

		/// <summary>
		/// Applies the same rule as the forward picker: a date before the next full hour is shown
		/// in red.
		/// </summary>
		private void zdtRückwärts_ContentChanged(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now.AddHours(1);
			now = now.Date.AddHours(now.Hour);

			if ((zdtRückwärts.ZephirValue != null) && (DateTime.Compare(zdtRückwärts.ZephirValue.Date, now) < 0))
				zdtRückwärts.ForeColor = Color.Red;
			else
				zdtRückwärts.ForeColor = Color.Black;
		}

		#region Code von Component Designer generiert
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rbVorwärts = new System.Windows.Forms.RadioButton();
			this.rbRückwärts = new System.Windows.Forms.RadioButton();
			this.zdtVorwärts = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.zdtRückwärts = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbAlteRBZ = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbDispositionAnpassen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbMat = new System.Windows.Forms.GroupBox();
			this.rbMatTermBestätigt = new System.Windows.Forms.RadioButton();
			this.rbMatTermBestellungen = new System.Windows.Forms.RadioButton();
			this.rbMatTermVLZ = new System.Windows.Forms.RadioButton();
			this.rbMatTermAus = new System.Windows.Forms.RadioButton();
			this.cbUA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbMat.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(308, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(220, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 285);
			this.buttonPanel.Size = new System.Drawing.Size(394, 40);
			// 
			// rbVorwärts
			// 
			this.rbVorwärts.Checked = true;
			this.rbVorwärts.Location = new System.Drawing.Point(8, 16);
			this.rbVorwärts.Name = "rbVorwärts";
			this.rbVorwärts.Size = new System.Drawing.Size(186, 24);
			this.rbVorwärts.TabIndex = 1;
			this.rbVorwärts.TabStop = true;
			this.rbVorwärts.Text = "Vorwärtsterminierung";
			// 
			// rbRückwärts
			// 
			this.rbRückwärts.Location = new System.Drawing.Point(8, 40);
			this.rbRückwärts.Name = "rbRückwärts";
			this.rbRückwärts.Size = new System.Drawing.Size(186, 24);
			this.rbRückwärts.TabIndex = 3;
			this.rbRückwärts.Text = "Rückwärtsterminierung";
			// 
			// zdtVorwärts
			// 
			this.zdtVorwärts.Algorithmus = 0;
			this.zdtVorwärts.CustomFormat = null;
			this.zdtVorwärts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.zdtVorwärts.LeftAllign = false;
			this.zdtVorwärts.Location = new System.Drawing.Point(248, 16);
			this.zdtVorwärts.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdtVorwärts.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdtVorwärts.Name = "zdtVorwärts";
			this.zdtVorwärts.Protected = false;
			this.zdtVorwärts.Size = new System.Drawing.Size(136, 21);
			this.zdtVorwärts.TabIndex = 2;
			this.zdtVorwärts.TopAllign = false;
			this.zdtVorwärts.ContentChanged += new System.EventHandler(this.zdtVorwärts_ContentChanged);
			// 
			// zdtRückwärts
			// 
			this.zdtRückwärts.Algorithmus = 0;
			this.zdtRückwärts.CustomFormat = null;
			this.zdtRückwärts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.zdtRückwärts.LeftAllign = false;
			this.zdtRückwärts.Location = new System.Drawing.Point(248, 40);
			this.zdtRückwärts.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdtRückwärts.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdtRückwärts.Name = "zdtRückwärts";
			this.zdtRückwärts.Protected = false;
			this.zdtRückwärts.Size = new System.Drawing.Size(136, 21);
			this.zdtRückwärts.TabIndex = 4;
			this.zdtRückwärts.TopAllign = false;
			this.zdtRückwärts.ContentChanged += new System.EventHandler(this.zdtRückwärts_ContentChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbAlteRBZ);
			this.groupBox1.Controls.Add(this.cbDispositionAnpassen);
			this.groupBox1.Controls.Add(this.gbMat);
			this.groupBox1.Controls.Add(this.cbUA);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.zdtRückwärts);
			this.groupBox1.Controls.Add(this.zdtVorwärts);
			this.groupBox1.Controls.Add(this.rbRückwärts);
			this.groupBox1.Controls.Add(this.rbVorwärts);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 285);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// cbAlteRBZ
			// 
			this.cbAlteRBZ.Checked = true;
			this.cbAlteRBZ.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAlteRBZ.Location = new System.Drawing.Point(8, 72);
			this.cbAlteRBZ.Name = "cbAlteRBZ";
			this.cbAlteRBZ.Size = new System.Drawing.Size(368, 19);
			this.cbAlteRBZ.TabIndex = 6;
			this.cbAlteRBZ.Text = "bestehende Ressourcenauswahl beibehalten";
			this.cbAlteRBZ.UseVisualStyleBackColor = true;
			// 
			// cbDispositionAnpassen
			// 
			this.cbDispositionAnpassen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbDispositionAnpassen.Checked = true;
			this.cbDispositionAnpassen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbDispositionAnpassen.Location = new System.Drawing.Point(8, 120);
			this.cbDispositionAnpassen.Name = "cbDispositionAnpassen";
			this.cbDispositionAnpassen.Size = new System.Drawing.Size(368, 19);
			this.cbDispositionAnpassen.TabIndex = 9;
			this.cbDispositionAnpassen.Text = "Disposition mit neuen Zeiten aktualisieren";
			this.cbDispositionAnpassen.UseVisualStyleBackColor = true;
			// 
			// gbMat
			// 
			this.gbMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gbMat.Controls.Add(this.rbMatTermBestätigt);
			this.gbMat.Controls.Add(this.rbMatTermBestellungen);
			this.gbMat.Controls.Add(this.rbMatTermVLZ);
			this.gbMat.Controls.Add(this.rbMatTermAus);
			this.gbMat.Location = new System.Drawing.Point(8, 149);
			this.gbMat.Name = "gbMat";
			this.gbMat.Size = new System.Drawing.Size(378, 128);
			this.gbMat.TabIndex = 10;
			this.gbMat.TabStop = false;
			this.gbMat.Text = "Berücksichtigung von nicht vorrätigem Material";
			// 
			// rbMatTermBestätigt
			// 
			this.rbMatTermBestätigt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.rbMatTermBestätigt.Location = new System.Drawing.Point(16, 96);
			this.rbMatTermBestätigt.Name = "rbMatTermBestätigt";
			this.rbMatTermBestätigt.Size = new System.Drawing.Size(352, 24);
			this.rbMatTermBestätigt.TabIndex = 14;
			this.rbMatTermBestätigt.Text = "bestätigte Bestellungen, LZ aus Kalkulation, VLZ";
			// 
			// rbMatTermBestellungen
			// 
			this.rbMatTermBestellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.rbMatTermBestellungen.Location = new System.Drawing.Point(16, 72);
			this.rbMatTermBestellungen.Name = "rbMatTermBestellungen";
			this.rbMatTermBestellungen.Size = new System.Drawing.Size(352, 24);
			this.rbMatTermBestellungen.TabIndex = 13;
			this.rbMatTermBestellungen.Text = "offene Bestellungen, LZ aus Kalkulation, VLZ";
			// 
			// rbMatTermVLZ
			// 
			this.rbMatTermVLZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.rbMatTermVLZ.Location = new System.Drawing.Point(16, 48);
			this.rbMatTermVLZ.Name = "rbMatTermVLZ";
			this.rbMatTermVLZ.Size = new System.Drawing.Size(352, 24);
			this.rbMatTermVLZ.TabIndex = 12;
			this.rbMatTermVLZ.Text = "Lieferzeiten aus Kalkulation, Vorlaufzeiten";
			// 
			// rbMatTermAus
			// 
			this.rbMatTermAus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.rbMatTermAus.Checked = true;
			this.rbMatTermAus.Location = new System.Drawing.Point(16, 24);
			this.rbMatTermAus.Name = "rbMatTermAus";
			this.rbMatTermAus.Size = new System.Drawing.Size(352, 24);
			this.rbMatTermAus.TabIndex = 11;
			this.rbMatTermAus.TabStop = true;
			this.rbMatTermAus.Text = "aus";
			// 
			// cbUA
			// 
			this.cbUA.Location = new System.Drawing.Point(8, 96);
			this.cbUA.Name = "cbUA";
			this.cbUA.Size = new System.Drawing.Size(368, 19);
			this.cbUA.TabIndex = 7;
			this.cbUA.Text = "Unteraufträge mit Hauptauftrag terminieren";
			this.cbUA.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "ab:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(200, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "von:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// EinplanungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 325);
			this.Controls.Add(this.groupBox1);
			this.Name = "EinplanungDialog";
			this.Text = "Planungskriterium";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbMat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
