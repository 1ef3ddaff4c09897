namespace WaWi.Belege.Kommissionierlisten
{
	partial class KommissionierAblaufDialog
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
			this.buFortfahren = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAutomatisch = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buManuell = new WindowsControlLibrary.BaseControls.ZephirButton();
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
			this.tbMeldung.TabIndex = 1000;
			this.tbMeldung.TabStop = false;
			this.tbMeldung.Text = "";
			// 
			// buFortfahren
			// 
			this.buFortfahren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buFortfahren.Location = new System.Drawing.Point(12, 223);
			this.buFortfahren.Name = "buFortfahren";
			this.buFortfahren.Size = new System.Drawing.Size(122, 23);
			this.buFortfahren.TabIndex = 1;
			this.buFortfahren.Text = "Dennoch fortfahren";
			this.buFortfahren.UseVisualStyleBackColor = true;
			this.buFortfahren.Click += new System.EventHandler(this.buFortfahren_Click);
			// 
			// buAutomatisch
			// 
			this.buAutomatisch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAutomatisch.Location = new System.Drawing.Point(140, 223);
			this.buAutomatisch.Name = "buAutomatisch";
			this.buAutomatisch.Size = new System.Drawing.Size(186, 23);
			this.buAutomatisch.TabIndex = 2;
			this.buAutomatisch.Text = "Automatisch kommissionieren";
			this.buAutomatisch.UseVisualStyleBackColor = true;
			this.buAutomatisch.Click += new System.EventHandler(this.buAutomatisch_Click);
			// 
			// buManuell
			// 
			this.buManuell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buManuell.Location = new System.Drawing.Point(332, 223);
			this.buManuell.Name = "buManuell";
			this.buManuell.Size = new System.Drawing.Size(159, 23);
			this.buManuell.TabIndex = 3;
			this.buManuell.Text = "Manuell kommissionieren";
			this.buManuell.UseVisualStyleBackColor = true;
			this.buManuell.Click += new System.EventHandler(this.buManuell_Click);
			// 
			// KommissionierMengenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(504, 252);
			this.Controls.Add(this.buManuell);
			this.Controls.Add(this.buAutomatisch);
			this.Controls.Add(this.buFortfahren);
			this.Controls.Add(this.tbMeldung);
			this.MaximumSize = new System.Drawing.Size(510, 280);
			this.MinimumSize = new System.Drawing.Size(510, 280);
			this.Name = "KommissionierMengenDialog";
			this.Text = "Abweichung vom Packplan";
			this.ResumeLayout(false);

		}

		#endregion

		private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbMeldung;
		private WindowsControlLibrary.BaseControls.ZephirButton buFortfahren;
		private WindowsControlLibrary.BaseControls.ZephirButton buAutomatisch;
		private WindowsControlLibrary.BaseControls.ZephirButton buManuell;
	}
}
