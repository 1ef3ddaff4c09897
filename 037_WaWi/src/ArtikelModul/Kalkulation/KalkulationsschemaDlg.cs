/*
 * Edits one Kalkulationsschema in a dialog. The constructor fills the name box, the
 * Kalkulationsart combo box and six decimal boxes from the schema, and labels the six boxes with
 * the price list names from LagerEinrichtung. OnClosing writes the values back into that same
 * schema object only when the dialog closes with OK and a name was entered. If the name is
 * missing, it cancels the close instead. The schema reference passed in is the only state shared
 * between the two steps, so the caller sees the edits on its own object.
 */
using WindowsControlLibrary.Base;
using System.Drawing;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Windows.Forms;
using ArtikelModul.Kalkulation;
using LagerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Kalkulation
{
	public class KalkulationsschemaDlg : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL2;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL3;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL3;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL4;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL5;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL5;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPL6;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPL6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobKalkulationsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		/// <summary>
		/// Object owned by the caller and changed in place. There is no copy, so after a Cancel
		/// close it stays as it was.
		/// </summary>
		private Kalkulationsschema schema;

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
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.laPL1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laPL2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laPL3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laPL4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laPL5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laPL6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPL6 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKalkulationsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// laPL1
			// 
			this.laPL1.Location = new System.Drawing.Point(16, 88);
			this.laPL1.Name = "laPL1";
			this.laPL1.Size = new System.Drawing.Size(152, 23);
			this.laPL1.TabIndex = 4;
			this.laPL1.Text = "PL1";
			this.laPL1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL1
			// 
			this.tbPL1.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL1.Location = new System.Drawing.Point(168, 88);
			this.tbPL1.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL1.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL1.Name = "tbPL1";
			this.tbPL1.Size = new System.Drawing.Size(96, 21);
			this.tbPL1.TabIndex = 5;
			this.tbPL1.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// laPL2
			// 
			this.laPL2.Location = new System.Drawing.Point(16, 112);
			this.laPL2.Name = "laPL2";
			this.laPL2.Size = new System.Drawing.Size(152, 23);
			this.laPL2.TabIndex = 6;
			this.laPL2.Text = "PL2";
			this.laPL2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL2
			// 
			this.tbPL2.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL2.Location = new System.Drawing.Point(168, 112);
			this.tbPL2.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL2.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL2.Name = "tbPL2";
			this.tbPL2.Size = new System.Drawing.Size(96, 21);
			this.tbPL2.TabIndex = 7;
			this.tbPL2.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// laPL3
			// 
			this.laPL3.Location = new System.Drawing.Point(16, 136);
			this.laPL3.Name = "laPL3";
			this.laPL3.Size = new System.Drawing.Size(152, 23);
			this.laPL3.TabIndex = 8;
			this.laPL3.Text = "PL3";
			this.laPL3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL3
			// 
			this.tbPL3.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL3.Location = new System.Drawing.Point(168, 136);
			this.tbPL3.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL3.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL3.Name = "tbPL3";
			this.tbPL3.Size = new System.Drawing.Size(96, 21);
			this.tbPL3.TabIndex = 9;
			this.tbPL3.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// laPL4
			// 
			this.laPL4.Location = new System.Drawing.Point(16, 160);
			this.laPL4.Name = "laPL4";
			this.laPL4.Size = new System.Drawing.Size(152, 23);
			this.laPL4.TabIndex = 10;
			this.laPL4.Text = "PL4";
			this.laPL4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL4
			// 
			this.tbPL4.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL4.Location = new System.Drawing.Point(168, 160);
			this.tbPL4.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL4.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL4.Name = "tbPL4";
			this.tbPL4.Size = new System.Drawing.Size(96, 21);
			this.tbPL4.TabIndex = 11;
			this.tbPL4.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// laPL5
			// 
			this.laPL5.Location = new System.Drawing.Point(16, 184);
			this.laPL5.Name = "laPL5";
			this.laPL5.Size = new System.Drawing.Size(152, 23);
			this.laPL5.TabIndex = 12;
			this.laPL5.Text = "PL5";
			this.laPL5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL5
			// 
			this.tbPL5.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL5.Location = new System.Drawing.Point(168, 184);
			this.tbPL5.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL5.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL5.Name = "tbPL5";
			this.tbPL5.Size = new System.Drawing.Size(96, 21);
			this.tbPL5.TabIndex = 13;
			this.tbPL5.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// laPL6
			// 
			this.laPL6.Location = new System.Drawing.Point(16, 208);
			this.laPL6.Name = "laPL6";
			this.laPL6.Size = new System.Drawing.Size(152, 23);
			this.laPL6.TabIndex = 14;
			this.laPL6.Text = "PL6";
			this.laPL6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPL6
			// 
			this.tbPL6.BackColor = System.Drawing.SystemColors.Window;
			this.tbPL6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPL6.Location = new System.Drawing.Point(168, 208);
			this.tbPL6.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbPL6.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbPL6.Name = "tbPL6";
			this.tbPL6.Size = new System.Drawing.Size(96, 21);
			this.tbPL6.TabIndex = 15;
			this.tbPL6.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 0});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 23);
			this.label7.TabIndex = 2;
			this.label7.Text = "Kalkulationsart";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobKalkulationsart
			// 
			this.cobKalkulationsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKalkulationsart.Location = new System.Drawing.Point(168, 56);
			this.cobKalkulationsart.Name = "cobKalkulationsart";
			this.cobKalkulationsart.Size = new System.Drawing.Size(224, 23);
			this.cobKalkulationsart.TabIndex = 3;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 23);
			this.label8.TabIndex = 0;
			this.label8.Text = "Bezeichnung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(168, 24);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(224, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.tbPL1);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.cobKalkulationsart);
			this.groupBox1.Controls.Add(this.laPL3);
			this.groupBox1.Controls.Add(this.laPL2);
			this.groupBox1.Controls.Add(this.tbPL2);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.tbPL3);
			this.groupBox1.Controls.Add(this.laPL1);
			this.groupBox1.Controls.Add(this.laPL5);
			this.groupBox1.Controls.Add(this.tbPL5);
			this.groupBox1.Controls.Add(this.tbPL6);
			this.groupBox1.Controls.Add(this.laPL6);
			this.groupBox1.Controls.Add(this.laPL4);
			this.groupBox1.Controls.Add(this.tbPL4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 248);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(264, 208);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 23);
			this.label1.TabIndex = 14;
			this.label1.Text = "%";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(264, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 23);
			this.label2.TabIndex = 14;
			this.label2.Text = "%";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(264, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 23);
			this.label3.TabIndex = 14;
			this.label3.Text = "%";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(264, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 23);
			this.label4.TabIndex = 14;
			this.label4.Text = "%";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(264, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 23);
			this.label5.TabIndex = 14;
			this.label5.Text = "%";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(264, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 23);
			this.label6.TabIndex = 14;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KalkulationsschemaDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 287);
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkulationsschemaDlg";
			this.Text = "Kalkulationsschema";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		public KalkulationsschemaDlg(Kalkulationsschema schema)
		{		
			InitializeComponent();
			cobKalkulationsart.Items.AddRange(KalkulationsArt.GetValues());
			this.schema = schema;
			
			tbBezeichnung.Text = schema.Bezeichnung;
			cobKalkulationsart.SelectedItem = schema.KalkulationsArt;
			// Box i shows Werte[i-1], so Werte needs at least six entries. Fewer makes indexing
			// throw, here and again on save.
			tbPL1.Value = schema.Werte[0];
			tbPL2.Value = schema.Werte[1];
			tbPL3.Value = schema.Werte[2];
			tbPL4.Value = schema.Werte[3];
			tbPL5.Value = schema.Werte[4];
			tbPL6.Value = schema.Werte[5];

			WaWi.Artikel.Lagerverwaltung.LagerEinrichtung le = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
			// Needs at least six names. Each one replaces a designer placeholder text such as
			// "PL1" next to the box with the same index.
			string[] Preislisten = le.Preislisten;			
			laPL1.Text=Preislisten[0];
			laPL2.Text=Preislisten[1];
			laPL3.Text=Preislisten[2];
			laPL4.Text=Preislisten[3];
			laPL5.Text=Preislisten[4];
			laPL6.Text=Preislisten[5];
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			// Any other DialogResult closes without validation and leaves the schema unchanged.
			if (this.DialogResult == DialogResult.OK)
			{
				// prüfe ob Bezeichnung eingegeben wurde
				if (tbBezeichnung.Text == "") 
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein"));
					tbBezeichnung.Focus();
					// Cancelling the close keeps the dialog open with focus on the name box, so
					// nothing is written until the user corrects it.
					e.Cancel = true;
				}  
				else 
				{ 
					// Fields are assigned directly into the caller's schema; the dialog returns no
					// separate result object.
					schema.Bezeichnung = tbBezeichnung.Text;
					schema.KalkulationsArt = (KalkulationsArt)cobKalkulationsart.SelectedItem;
					schema.Werte[0] = tbPL1.Value;
					schema.Werte[1] = tbPL2.Value;
					schema.Werte[2] = tbPL3.Value;
					schema.Werte[3] = tbPL4.Value;
					schema.Werte[4] = tbPL5.Value;
					schema.Werte[5] = tbPL6.Value;
				}
			}
		}
	}
}
