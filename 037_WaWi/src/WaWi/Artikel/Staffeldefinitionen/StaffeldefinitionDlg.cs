/*
 * Edits one tiered-price entry in place. The constructor fills the quantity box and six discount
 * boxes from the entry, and titles the discount rows with the price-list names from the warehouse
 * setup. When the dialog is closed with OK, OnClosing checks the input and cancels the close on
 * any failure. OnClosed then copies the box values back into the entry, so the entry only ever
 * receives input that passed those checks.
 */
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;


namespace WaWi.Artikel.Staffeldefinitionen
{
	/// <summary>
	/// Summary description for StaffeldefinitionDlg.
	/// </summary>
	public class StaffeldefinitionDlg : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// The caller's entry object is changed directly by OnClosed; no copy is made, so the
        /// caller sees the new values as soon as the dialog closes with OK.
        /// </summary>
        private StaffeldefinitionenEintrag staffeldefinitionEintrag;
    
		#region Konstruktoren
		public  StaffeldefinitionDlg(StaffeldefinitionenEintrag staffeldefinitionEintrag) : base()
		{
			// Must run before Maskenladen, because Maskenladen writes to controls that
			// InitializeComponent creates.
			InitializeComponent();
            this.staffeldefinitionEintrag = staffeldefinitionEintrag;
            Maskenladen();
		}
		#endregion Konstruktoren

		#region Dialogbehandlung
		/// <summary>
		/// Datenübernahme
		/// </summary>
		private void Maskenladen()
		{
			// Both this array and the entry's Preislisten are indexed 0 to 5 without a length
			// check, so fewer than six elements throws IndexOutOfRangeException here or below.
			string[] preislisten = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Preislisten;

			this.label2.Text = preislisten[0].ToString();
			this.label3.Text = preislisten[1].ToString();
			this.label4.Text = preislisten[2].ToString();
			this.label5.Text = preislisten[3].ToString();
			this.label6.Text = preislisten[4].ToString();
			this.label7.Text = preislisten[5].ToString();	

			this.tbabMenge.Value = this.staffeldefinitionEintrag.Menge;
			this.tbRabattVK1.Value = this.staffeldefinitionEintrag.Preislisten[0];
			this.tbRabattVK2.Value = this.staffeldefinitionEintrag.Preislisten[1];
			this.tbRabattVK3.Value = this.staffeldefinitionEintrag.Preislisten[2];
			this.tbRabattVK4.Value = this.staffeldefinitionEintrag.Preislisten[3];
			this.tbRabattVK5.Value = this.staffeldefinitionEintrag.Preislisten[4];
			this.tbRabattVK6.Value = this.staffeldefinitionEintrag.Preislisten[5];

			this.tbabMenge.Focus();
		}

		/// <summary>
		/// The buttons and the form have CausesValidation set to false, so these checks are the
		/// only validation. Closing with Cancel skips them entirely.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
                // The checks do not return after a failure, so more than one message box can
                // appear before the close is cancelled.
                if (tbabMenge.Value == 0)
                {
                    MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Für die Staffelpreise ist ein Eintrag der Menge 0 nicht sinnvoll!"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    this.tbabMenge.Focus();
                    e.Cancel = true;
                }
                // Enumerating the parent Staffeldefinition loads its entry table on first use. The
                // reference comparison skips the entry being edited, so saving it again with an
                // unchanged quantity is not reported as a duplicate.
                foreach (StaffeldefinitionenEintrag sDef in this.staffeldefinitionEintrag.Staffeldefinition)
                {
                    if (sDef != staffeldefinitionEintrag)
                    {
                        // The comparison uses the value typed in the box, not the edited entry's
                        // stored Menge. For example, with existing entries at 10 and 50, changing
                        // this entry to 50 is refused.
                        if (sDef.Menge == tbabMenge.Value)
                        {
                            MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Staffelpreiseintrag für diese Menge existiert bereits!"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            this.tbabMenge.Focus();
                            e.Cancel = true;
                            break;
                        }
                    }                    
                }
                // This check runs even when an earlier check has already set Cancel.
                if (!this.ValidateRabatte())
                {
                    MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Wert liegt außerhalb des Wertebereiches!"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    e.Cancel = true;
                }
            }
		}

		protected override void OnClosed(System.EventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{				
                // This block runs only after OnClosing let the close proceed, so these values have
                // passed the quantity, duplicate and range checks.
                this.staffeldefinitionEintrag.Menge = this.tbabMenge.Value;
                this.staffeldefinitionEintrag.Preislisten[0] = this.tbRabattVK1.Value;
                this.staffeldefinitionEintrag.Preislisten[1] = this.tbRabattVK2.Value;
                this.staffeldefinitionEintrag.Preislisten[2] = this.tbRabattVK3.Value;
                this.staffeldefinitionEintrag.Preislisten[3] = this.tbRabattVK4.Value;
                this.staffeldefinitionEintrag.Preislisten[4] = this.tbRabattVK5.Value;
                this.staffeldefinitionEintrag.Preislisten[5] = this.tbRabattVK6.Value;
			}
			base.OnClosed(e);
		}

        private bool ValidateRabatte()
        {
            // This loop covers only the direct children of groupBox1, which include tbabMenge as
            // well as the six discount boxes. It returns at the first box that fails, so
            // ValidateAndAcceptChanges is not called on the boxes after it.
            foreach (Control ctrl in this.groupBox1.Controls)
            {
                if (ctrl is DecimalTextBox)
                {
                    if (!((DecimalTextBox)ctrl).ValidateAndAcceptChanges())
                        return false;
                }
            }
            return true;
        }

		#endregion Dialogbehandlung

		#region Designer
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private DecimalTextBox tbabMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private DecimalTextBox tbRabattVK1;
        private DecimalTextBox tbRabattVK2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private DecimalTextBox tbRabattVK6;
        private DecimalTextBox tbRabattVK5;
        private DecimalTextBox tbRabattVK4;
        private DecimalTextBox tbRabattVK3;
        private ZephirButton buAbbrechen;
        private ZephirButton buOK;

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

		#region Vom Windows Form Designer generierter Code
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
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tbRabattVK6);
            this.groupBox1.Controls.Add(this.tbRabattVK5);
            this.groupBox1.Controls.Add(this.tbRabattVK4);
            this.groupBox1.Controls.Add(this.tbRabattVK3);
            this.groupBox1.Controls.Add(this.tbRabattVK2);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tbRabattVK1);
            this.groupBox1.Controls.Add(this.tbabMenge);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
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
            this.tbRabattVK6.Location = new System.Drawing.Point(155, 200);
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
            this.tbRabattVK5.Location = new System.Drawing.Point(155, 176);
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
            this.tbRabattVK4.Location = new System.Drawing.Point(155, 152);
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
            this.tbRabattVK3.Location = new System.Drawing.Point(155, 128);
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
            this.tbRabattVK2.Location = new System.Drawing.Point(155, 104);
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
            this.label9.Location = new System.Drawing.Point(19, 58);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(184, 16);
            this.label9.TabIndex = 23;
            this.label9.Text = "Rabatt in %";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbRabattVK1
            // 
            this.tbRabattVK1.BackColor = System.Drawing.SystemColors.Window;
            this.tbRabattVK1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabattVK1.Location = new System.Drawing.Point(155, 80);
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
            this.tbabMenge.Size = new System.Drawing.Size(107, 21);
            this.tbabMenge.TabIndex = 0;
            this.tbabMenge.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 202);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(135, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "VK6";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 178);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 16);
            this.label6.TabIndex = 14;
            this.label6.Text = "VK5";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 154);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(135, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "VK4";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(135, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "VK3";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "VK2";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 16);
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
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.groupBox1);
            this.Name = "StaffeldefinitionDlg";
            this.Text = "Staffelpreise";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

		private void tbRabattVK1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

        #endregion
		#endregion Designer

	}
}
