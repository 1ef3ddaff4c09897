/*
 * Modal dialog that edits one tiered-price entry: a starting quantity and six discount
 * percentages, one per price list. The constructor stores the entry, then Maskenladen names the
 * six rows after the configured price lists and fills every box from the entry. When the user
 * confirms, OnClosing checks the input and keeps the dialog open if any check fails. OnClosed
 * writes the values back only after a confirmed close, so cancelling leaves the entry unchanged.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using System.ComponentModel;
using LagerModul;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul.Staffeldefinitionen
{
	/// <summary>
	/// Dialog für die Anlage/Bearbeitung von Staffeleinträgen
	/// </summary>
	public class StaffeldefinitionDlg : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbabMenge;
		private DecimalTextBox tbRabattVK1;
		private DecimalTextBox tbRabattVK2;
		private DecimalTextBox tbRabattVK3;
		private DecimalTextBox tbRabattVK4;
		private DecimalTextBox tbRabattVK5;
		private DecimalTextBox tbRabattVK6;

		/// <summary>
		/// The entry being edited. Maskenladen reads it, OnClosed writes to it, and its
		/// Staffeldefinition collection supplies the sibling entries for the duplicate-quantity
		/// check.
		/// </summary>
		StaffeldefinitionenEintrag staffeldefinitionEintrag = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbRabattVK6 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRabattVK5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRabattVK4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRabattVK3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbRabattVK2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRabattVK1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbabMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.tbRabattVK6,
                                                                                    this.tbRabattVK5,
                                                                                    this.tbRabattVK4,
                                                                                    this.tbRabattVK3,
                                                                                    this.tbRabattVK2,
                                                                                    this.label9,
                                                                                    this.tbRabattVK1,
                                                                                    this.tbabMenge,
                                                                                    this.label7,
                                                                                    this.label6,
                                                                                    this.label5,
                                                                                    this.label4,
                                                                                    this.label3,
                                                                                    this.label2,
                                                                                    this.label1});
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 248);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tbRabattVK6
            // 
            this.tbRabattVK6.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK6.Location = new System.Drawing.Point(144, 200);
            this.tbRabattVK6.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK6.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK6.Name = "tbRabattVK6";
            this.tbRabattVK6.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK6.TabIndex = 13;
            this.tbRabattVK6.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // tbRabattVK5
            // 
            this.tbRabattVK5.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK5.Location = new System.Drawing.Point(144, 176);
            this.tbRabattVK5.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK5.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK5.Name = "tbRabattVK5";
            this.tbRabattVK5.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK5.TabIndex = 11;
            this.tbRabattVK5.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // tbRabattVK4
            // 
            this.tbRabattVK4.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK4.Location = new System.Drawing.Point(144, 152);
            this.tbRabattVK4.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK4.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK4.Name = "tbRabattVK4";
            this.tbRabattVK4.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK4.TabIndex = 9;
            this.tbRabattVK4.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // tbRabattVK3
            // 
            this.tbRabattVK3.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK3.Location = new System.Drawing.Point(144, 128);
            this.tbRabattVK3.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK3.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK3.Name = "tbRabattVK3";
            this.tbRabattVK3.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK3.TabIndex = 7;
            this.tbRabattVK3.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // tbRabattVK2
            // 
            this.tbRabattVK2.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK2.Location = new System.Drawing.Point(144, 104);
            this.tbRabattVK2.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK2.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK2.Name = "tbRabattVK2";
            this.tbRabattVK2.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK2.TabIndex = 5;
            this.tbRabattVK2.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(120, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 16);
            this.label9.TabIndex = 23;
            this.label9.Text = "Rabatt in %";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRabattVK1
            // 
            this.tbRabattVK1.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK1.Location = new System.Drawing.Point(144, 80);
            this.tbRabattVK1.MaxValue = new decimal(new int[] {
                                                                  1000,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbRabattVK1.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.tbRabattVK1.Name = "tbRabattVK1";
            this.tbRabattVK1.Size = new System.Drawing.Size(48, 21);
            this.tbRabattVK1.TabIndex = 3;
            this.tbRabattVK1.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.tbRabattVK1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRabattVK1_KeyUp);
            // 
            // tbabMenge
            // 
            this.tbabMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbabMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbabMenge.Location = new System.Drawing.Point(96, 24);
            this.tbabMenge.MaxValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                65536});
            this.tbabMenge.MinValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                -2147418112});
            this.tbabMenge.Name = "tbabMenge";
            this.tbabMenge.Size = new System.Drawing.Size(96, 21);
            this.tbabMenge.TabIndex = 0;
            this.tbabMenge.Value = new decimal(new int[] {
                                                             100,
                                                             0,
                                                             0,
                                                             131072});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 208);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "VK6";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 184);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 16);
            this.label6.TabIndex = 14;
            this.label6.Text = "VK5";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "VK4";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 136);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "VK3";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "VK2";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 10;
            this.label2.Text = "VK1";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "ab Menge";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(216, 256);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.CausesValidation = false;
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(128, 256);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // StaffeldefinitionDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(298, 287);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.buOK,
                                                                          this.buAbbrechen,
                                                                          this.groupBox1});
            this.Name = "StaffeldefinitionDlg";
            this.Text = "Staffelpreise";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="staffeldefinitionEintrag"></param>
		public StaffeldefinitionDlg(StaffeldefinitionenEintrag staffeldefinitionEintrag)
		{
			InitializeComponent();

			// The entry must be assigned before Maskenladen runs, because Maskenladen reads it
			// straight away.
			this.staffeldefinitionEintrag = staffeldefinitionEintrag;

			Maskenladen();

		}

		/// <summary>
		/// Maske laden
		/// </summary>
		private void Maskenladen()
		{
			// Both the configured price-list names and the entry's Preislisten need at least six
			// elements, or the indexing below throws.
			string[] preisliste = LagerEinrichtung.GetEinrichtung().Preislisten;

			// label2 to label7 sit beside tbRabattVK1 to tbRabattVK6, so index 0 names the VK1 row
			// and so on up to index 5.
			label2.Text = preisliste[0].ToString();
			label3.Text = preisliste[1].ToString();
			label4.Text = preisliste[2].ToString();
			label5.Text = preisliste[3].ToString();
			label6.Text = preisliste[4].ToString();
			label7.Text = preisliste[5].ToString();

			tbabMenge.Value = staffeldefinitionEintrag.Menge;
			tbRabattVK1.Value = staffeldefinitionEintrag.Preislisten[0];
			tbRabattVK2.Value = staffeldefinitionEintrag.Preislisten[1];
			tbRabattVK3.Value = staffeldefinitionEintrag.Preislisten[2];
			tbRabattVK4.Value = staffeldefinitionEintrag.Preislisten[3];
			tbRabattVK5.Value = staffeldefinitionEintrag.Preislisten[4];
			tbRabattVK6.Value = staffeldefinitionEintrag.Preislisten[5];

			tbabMenge.Focus();
		}

		/// <summary>
		/// Prüfung und Hinweise an den Benutzer
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Checks run only for OK. Both buttons have CausesValidation off, so the per-box
			// validation is delayed until here. Each failing check shows its own message, so one
			// close attempt can raise up to three boxes.
			if (this.DialogResult == DialogResult.OK)
			{
				if (tbabMenge.Value == 0)
				{
					MessageBox.Show(Sprachtools.Translate("Für die Staffelpreise ist ein Eintrag der Menge 0 nicht sinnvoll!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					tbabMenge.Focus();
					e.Cancel = true;
				}

				// Comparing by reference skips the entry being edited, so keeping its own quantity
				// is not counted as a duplicate. Another entry with the same quantity, for example
				// 10 when 10 already exists, cancels the close.
				foreach (StaffeldefinitionenEintrag eintrag in this.staffeldefinitionEintrag.Staffeldefinition)
					if (eintrag != staffeldefinitionEintrag && eintrag.Menge == tbabMenge.Value)
					{
						MessageBox.Show(Sprachtools.Translate("Ein Staffelpreiseintrag für diese Menge existiert bereits!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						tbabMenge.Focus();
						e.Cancel = true;
						break;
					}
				// Runs even if an earlier check has already cancelled the close.
				if (!ValidateRabatte())
				{
					MessageBox.Show(Sprachtools.Translate("Ein Wert liegt außerhalb des Wertebereiches!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					e.Cancel = true;
				}

			}
		}

		/// <summary>
		/// Nach schließen die Daten aktualisieren
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			// A close with OK can only get here after OnClosing let it through, so the values
			// written here have passed every check.
			if (this.DialogResult == DialogResult.OK)
			{
				staffeldefinitionEintrag.Menge = tbabMenge.Value;
				// These write into the entry's own Preislisten array by index, so the caller sees
				// the new discounts through the entry it passed in.
				staffeldefinitionEintrag.Preislisten[0] = tbRabattVK1.Value;
				staffeldefinitionEintrag.Preislisten[1] = tbRabattVK2.Value;
				staffeldefinitionEintrag.Preislisten[2] = tbRabattVK3.Value;
				staffeldefinitionEintrag.Preislisten[3] = tbRabattVK4.Value;
				staffeldefinitionEintrag.Preislisten[4] = tbRabattVK5.Value;
				staffeldefinitionEintrag.Preislisten[5] = tbRabattVK6.Value;
			}

			base.OnClosed (e);
		}

		/// <summary>
		/// alle Rabatte einer letzten Prüfung unterziehen
		/// </summary>
		/// <returns></returns>
		private bool ValidateRabatte()
		{
			// Loops over every DecimalTextBox in the group, including tbabMenge, and stops at the
			// first one that fails ValidateAndAcceptChanges.
			foreach (Control control in this.groupBox1.Controls)
				if (control is DecimalTextBox && !((control as DecimalTextBox).ValidateAndAcceptChanges()))
					return false;

			return true;
		}

		/// <summary>
		/// All six discount boxes have their KeyUp wired to this handler, and its body is empty, so
		/// key releases there do nothing extra.
		/// </summary>
		private void tbRabattVK1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
		}
	}
}
