/*
 * A small modal dialog for choosing a target date, preset with the date passed in. OK closes with
 * DialogResult.OK only while the picker holds a value. Abbrechen closes without setting a result.
 * Callers read Datum after an OK result.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;

using DatabaseLibrary;
#endregion

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	public class ZeitverschiebungDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtVerschiebung;

		public System.DateTime Datum 
		{
			// Only the date part is returned, with the time of day dropped.
			get { return dtVerschiebung.ZephirValue.Date; }
		}

		public ZeitverschiebungDialog(System.DateTime date) 
		{
			InitializeComponent();
			dtVerschiebung.ZephirValue = new ZephirDate(date);
		}
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// With no value in the picker the click does nothing, and the dialog stays open.
			if (dtVerschiebung.ZephirValue != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// For a dialog shown with ShowDialog, closing this way reports DialogResult.Cancel.
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.dtVerschiebung = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(8, 40);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(48, 23);
			this.buOK.TabIndex = 0;
			this.buOK.Text = "&OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(64, 40);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 23);
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "&Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// dtVerschiebung
			// 
			this.dtVerschiebung.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
			this.dtVerschiebung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dtVerschiebung.LeftAllign = false;
			this.dtVerschiebung.Location = new System.Drawing.Point(16, 16);
			this.dtVerschiebung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtVerschiebung.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtVerschiebung.Name = "dtVerschiebung";
			this.dtVerschiebung.Protected = false;
			this.dtVerschiebung.Size = new System.Drawing.Size(120, 20);
			this.dtVerschiebung.TabIndex = 2;
			this.dtVerschiebung.TopAllign = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Controls.Add(this.buOK);
			this.groupBox1.Controls.Add(this.dtVerschiebung);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(146, 71);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// ZeitverschiebungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(146, 71);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ZeitverschiebungDialog";
			this.Text = "Verschieben nach...";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
