namespace WaWi.Belege.Kommissionierlisten
{
	partial class KommissionierMengenDialog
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

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbMeldung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.buAbbruch = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buMehrlieferung = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buMinderlieferung = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.SuspendLayout();
            // 
            // tbMeldung
            // 
            this.tbMeldung.AcceptsTab = true;
            this.tbMeldung.BackColor = System.Drawing.Color.Beige;
            this.tbMeldung.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMeldung.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbMeldung.HideSelection = false;
            this.tbMeldung.Location = new System.Drawing.Point(0, 0);
            this.tbMeldung.MaxLength = 500;
            this.tbMeldung.Name = "tbMeldung";
            this.tbMeldung.Protected = true;
            this.tbMeldung.ProtectedSperre = true;
            this.tbMeldung.ReadOnly = true;
            this.tbMeldung.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbMeldung.Size = new System.Drawing.Size(504, 217);
            this.tbMeldung.TabIndex = 1001;
            this.tbMeldung.TabStop = false;
            this.tbMeldung.Text = "";
            // 
            // buAbbruch
            // 
            this.buAbbruch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buAbbruch.Location = new System.Drawing.Point(407, 223);
            this.buAbbruch.Name = "buAbbruch";
            this.buAbbruch.Size = new System.Drawing.Size(84, 23);
            this.buAbbruch.TabIndex = 1004;
            this.buAbbruch.Text = "Abbrechen";
            this.buAbbruch.UseVisualStyleBackColor = true;
            this.buAbbruch.Click += new System.EventHandler(this.buAbbruch_Click);
            // 
            // buMehrlieferung
            // 
            this.buMehrlieferung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buMehrlieferung.Location = new System.Drawing.Point(210, 223);
            this.buMehrlieferung.Name = "buMehrlieferung";
            this.buMehrlieferung.Size = new System.Drawing.Size(180, 23);
            this.buMehrlieferung.TabIndex = 1003;
            this.buMehrlieferung.Text = "Mehrlieferung";
            this.buMehrlieferung.UseVisualStyleBackColor = true;
            this.buMehrlieferung.Click += new System.EventHandler(this.buMehrlieferung_Click);
            // 
            // buMinderlieferung
            // 
            this.buMinderlieferung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buMinderlieferung.Location = new System.Drawing.Point(12, 223);
            this.buMinderlieferung.Name = "buMinderlieferung";
            this.buMinderlieferung.Size = new System.Drawing.Size(180, 23);
            this.buMinderlieferung.TabIndex = 1002;
            this.buMinderlieferung.Text = "Minderlieferung";
            this.buMinderlieferung.UseVisualStyleBackColor = true;
            this.buMinderlieferung.Click += new System.EventHandler(this.buMinderlieferung_Click);
            // 
            // KommissionierMengenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 252);
            this.Controls.Add(this.buAbbruch);
            this.Controls.Add(this.buMehrlieferung);
            this.Controls.Add(this.buMinderlieferung);
            this.Controls.Add(this.tbMeldung);
            this.MaximumSize = new System.Drawing.Size(510, 280);
            this.MinimumSize = new System.Drawing.Size(510, 280);
            this.Name = "KommissionierMengenDialog";
            this.Text = "Automatische Kommissionierung";
            this.ResumeLayout(false);

		}

		#endregion

		private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbMeldung;
		private WindowsControlLibrary.BaseControls.ZephirButton buAbbruch;
		private WindowsControlLibrary.BaseControls.ZephirButton buMehrlieferung;
		private WindowsControlLibrary.BaseControls.ZephirButton buMinderlieferung;
	}
}
