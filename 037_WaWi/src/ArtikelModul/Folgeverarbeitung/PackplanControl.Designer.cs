namespace ArtikelModul.Folgeverarbeitung {
	partial class PackplanControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.ucPackplan = new WaWi.Pakete.PackplanPicker();
			this.label = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosNum = new System.Windows.Forms.ColumnHeader();
			this.chPackmittel = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chPackmittelBez = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.labelMenge = new System.Windows.Forms.Label();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.SuspendLayout();
			// 
			// ucPackplan
			// 
			this.ucPackplan.Location = new System.Drawing.Point(96, 4);
			this.ucPackplan.Name = "ucPackplan";
			this.ucPackplan.Packplan = null;
			this.ucPackplan.Size = new System.Drawing.Size(288, 21);
			this.ucPackplan.TabIndex = 1;
			this.ucPackplan.AuswahlGeändert += new System.EventHandler(this.ucPackplan_AuswahlGeändert);
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(0, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(58, 15);
			this.label.TabIndex = 2;
			this.label.Text = "Packplan";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(115, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "Liste der Packmittel";
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPositionen.BackColor = System.Drawing.Color.Beige;
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNum,
            this.chPackmittel,
            this.chTyp,
            this.chMenge,
            this.chPackmittelBez});
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(0, 88);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = true;
			this.lvPositionen.Size = new System.Drawing.Size(384, 112);
			this.lvPositionen.TabIndex = 4;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			// 
			// chPosNum
			// 
			this.chPosNum.Text = "Position";
			this.chPosNum.Width = 87;
			// 
			// chPackmittel
			// 
			this.chPackmittel.Text = "Packmittel";
			this.chPackmittel.Width = 115;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ / Label";
			this.chTyp.Width = 118;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Füllmenge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 81;
			// 
			// chPackmittelBez
			// 
			this.chPackmittelBez.Text = "Bezeichnung";
			this.chPackmittelBez.Width = 100;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 15);
			this.label2.TabIndex = 5;
			this.label2.Text = "Menge";
			this.toolTip.SetToolTip(this.label2, "Menge des zu verpackenden Artikels in der letzten Verpackung");
			// 
			// labelMenge
			// 
			this.labelMenge.AutoSize = true;
			this.labelMenge.Location = new System.Drawing.Point(192, 35);
			this.labelMenge.Name = "labelMenge";
			this.labelMenge.Size = new System.Drawing.Size(58, 15);
			this.labelMenge.TabIndex = 6;
			this.labelMenge.Text = "<Menge>";
			this.toolTip.SetToolTip(this.labelMenge, "Menge des zu verpackenden Artikels in der letzten Verpackung");
			// 
			// tbMenge
			// 
			this.tbMenge.Location = new System.Drawing.Point(96, 32);
			this.tbMenge.MaxValue = new decimal(new int[] {
            1410065398,
            2,
            0,
            65536});
            this.tbMenge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size(88, 21);
			this.tbMenge.TabIndex = 7;
			this.toolTip.SetToolTip(this.tbMenge, "Menge des zu verpackenden Artikels in der letzten Verpackung");
			this.tbMenge.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
			// 
			// PackplanControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbMenge);
			this.Controls.Add(this.labelMenge);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label);
			this.Controls.Add(this.ucPackplan);
			this.Name = "PackplanControl";
			this.Size = new System.Drawing.Size(384, 200);
			this.Controls.SetChildIndex(this.ucPackplan, 0);
			this.Controls.SetChildIndex(this.label, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.lvPositionen, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.labelMenge, 0);
			this.Controls.SetChildIndex(this.tbMenge, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private PackplanZuordnung ppz;
		public WindowsControlLibrary.BaseControls.ZephirButton OkButton;
		private WaWi.Pakete.PackplanPicker ucPackplan;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Label label1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPositionen;
		private System.Windows.Forms.ColumnHeader chPosNum;
		private System.Windows.Forms.ColumnHeader chPackmittel;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chPackmittelBez;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		private string nks;
	}
}
