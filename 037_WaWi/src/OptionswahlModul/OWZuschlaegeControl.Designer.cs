namespace OptionswahlModul
{
	partial class OWZuschlägeControl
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

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.rbProzent = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbPreis = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.dgZuschläge = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
			this.dgtsZuschläge = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbcPL = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcWert = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgZuschläge)).BeginInit();
			this.SuspendLayout();
			// 
			// rbProzent
			// 
			this.rbProzent.Location = new System.Drawing.Point(36, 0);
			this.rbProzent.Name = "rbProzent";
			this.rbProzent.Size = new System.Drawing.Size(80, 24);
			this.rbProzent.TabIndex = 0;
			this.rbProzent.Text = "in Prozent";
			this.rbProzent.CheckedChanged += new System.EventHandler(this.rbProzent_CheckedChanged);
			// 
			// rbPreis
			// 
			this.rbPreis.Location = new System.Drawing.Point(132, 0);
			this.rbPreis.Name = "rbPreis";
			this.rbPreis.Size = new System.Drawing.Size(64, 24);
			this.rbPreis.TabIndex = 1;
			this.rbPreis.Text = "in Euro";
			this.rbPreis.CheckedChanged += new System.EventHandler(this.rbPreis_CheckedChanged);
			// 
			// dgZuschläge
			// 
			this.dgZuschläge.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.dgZuschläge.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgZuschläge.CaptionVisible = false;
			this.dgZuschläge.DataMember = "";
			this.dgZuschläge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgZuschläge.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgZuschläge.Location = new System.Drawing.Point(0, 24);
			this.dgZuschläge.Name = "dgZuschläge";
			this.dgZuschläge.ParentRowsVisible = false;
			this.dgZuschläge.Protected = false;
			this.dgZuschläge.RowHeadersVisible = false;
			this.dgZuschläge.Size = new System.Drawing.Size(232, 136);
			this.dgZuschläge.TabIndex = 2;
			this.dgZuschläge.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] { this.dgtsZuschläge});
			this.dgZuschläge.Enter += new System.EventHandler(this.dgZuschläge_Enter);
			this.dgZuschläge.Leave += new System.EventHandler(this.dgZuschläge_Leave);
			this.dgZuschläge.CurrentCellChanged += new System.EventHandler(this.dgZuschläge_CurrentCellChanged);
			// 
			// dgtsZuschläge
			// 
			this.dgtsZuschläge.AllowSorting = false;
			this.dgtsZuschläge.DataGrid = this.dgZuschläge;
			this.dgtsZuschläge.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] { this.dgtbcPL,
																										  this.dgtbcWert});
			this.dgtsZuschläge.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsZuschläge.MappingName = "Zuschläge";
			// 
			// dgtbcPL
			// 
			this.dgtbcPL.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcPL.Format = "";
			this.dgtbcPL.FormatInfo = null;
			this.dgtbcPL.HeaderText = "Preisliste";
			this.dgtbcPL.MappingName = "PL";
			this.dgtbcPL.NullText = "";
			this.dgtbcPL.Width = 75;
			// 
			// dgtbcWert
			// 
			this.dgtbcWert.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dgtbcWert.Format = "n2";
			this.dgtbcWert.FormatInfo = null;
			this.dgtbcWert.HeaderText = "%";
			this.dgtbcWert.MappingName = "Wert";
			this.dgtbcWert.NullText = "0,00";
			this.dgtbcWert.Width = 75;
			// 
			// OWZuschlägeControl
			// 		
			this.Controls.Add(this.dgZuschläge);
			this.Controls.Add(this.rbPreis);
			this.Controls.Add(this.rbProzent);
			this.Name = "OWZuschlägeControl";
			this.Size = new System.Drawing.Size(232, 160);
			((System.ComponentModel.ISupportInitialize)(this.dgZuschläge)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbProzent;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbPreis;
		private WindowsControlLibrary.BaseControls.ZephirDataGrid dgZuschläge;
		private System.Windows.Forms.DataGridTableStyle dgtsZuschläge;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcPL;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcWert;
		bool isProzent;
	}
}
