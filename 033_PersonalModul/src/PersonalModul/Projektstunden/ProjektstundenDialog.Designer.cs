namespace PersonalModul.Projektstunden
{
	partial class ProjektstundenDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbStunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dateDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBerechnet = new System.Windows.Forms.CheckBox();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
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
			this.buttonPanel.Location = new System.Drawing.Point(0, 271);
			this.buttonPanel.Size = new System.Drawing.Size(394, 40);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbBerechnet);
			this.groupBox1.Controls.Add(this.tbMitarbeiter);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbStunden);
			this.groupBox1.Controls.Add(this.dateDatum);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 271);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbMitarbeiter
			// 
			this.tbMitarbeiter.BackColor = System.Drawing.Color.Beige;
			this.tbMitarbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMitarbeiter.Location = new System.Drawing.Point(104, 32);
			this.tbMitarbeiter.MaxLength = 32767;
			this.tbMitarbeiter.Name = "tbMitarbeiter";
			this.tbMitarbeiter.Protected = true;
			this.tbMitarbeiter.ReadOnly = true;
			this.tbMitarbeiter.Size = new System.Drawing.Size(272, 21);
			this.tbMitarbeiter.TabIndex = 1;
			this.tbMitarbeiter.TabStop = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(104, 130);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(272, 126);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStunden
			// 
			this.tbStunden.BackColor = System.Drawing.SystemColors.Window;
			this.tbStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStunden.Location = new System.Drawing.Point(104, 96);
			this.tbStunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbStunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbStunden.Name = "tbStunden";
			this.tbStunden.Size = new System.Drawing.Size(88, 21);
			this.tbStunden.TabIndex = 5;
			this.tbStunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// dateDatum
			// 
			this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateDatum.Location = new System.Drawing.Point(104, 64);
			this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateDatum.Name = "dateDatum";
			this.dateDatum.Size = new System.Drawing.Size(88, 21);
			this.dateDatum.TabIndex = 3;
			this.dateDatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateDatum.Uhrzeitmöglich = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(52, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Stunden";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Datum";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Mitarbeiter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBerechnet
			// 
			this.cbBerechnet.AutoSize = true;
			this.cbBerechnet.Location = new System.Drawing.Point(249, 96);
			this.cbBerechnet.Name = "cbBerechnet";
			this.cbBerechnet.Size = new System.Drawing.Size(81, 19);
			this.cbBerechnet.TabIndex = 8;
			this.cbBerechnet.Text = "berechnet";
			this.cbBerechnet.UseVisualStyleBackColor = true;
			// 
			// ProjektstundenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 311);
			this.Controls.Add(this.groupBox1);
			this.Name = "ProjektstundenDialog";
			this.Text = "Zeiterfassung";
			this.Load += new System.EventHandler(this.ProjektstundenDialog_Load);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStunden;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateDatum;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMitarbeiter;
        private System.Windows.Forms.CheckBox cbBerechnet;
    }
}
