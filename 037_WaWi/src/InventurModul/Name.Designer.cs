namespace InventurModul
{
	partial class Name
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{				
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region - Vom Windows Form-Designer generierter Code -

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNameVorgabe = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(230, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "Geben Sie ihrer Vorgabe einen Namen:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNameVorgabe
			// 
			this.tbNameVorgabe.BackColor = System.Drawing.SystemColors.Window;
			this.tbNameVorgabe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNameVorgabe.Location = new System.Drawing.Point(240, 8);
			this.tbNameVorgabe.Name = "tbNameVorgabe";
			this.tbNameVorgabe.Size = new System.Drawing.Size(249, 21);
			this.tbNameVorgabe.TabIndex = 1;
			this.tbNameVorgabe.Text = "Name eingeben";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(296, 48);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(400, 48);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// Name
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 79);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.tbNameVorgabe);
			this.Controls.Add(this.label1);
			this.Name = "Name";
			this.Text = "Name";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNameVorgabe;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
	}
}
