/*
 * Shows a read-only existing rate and lets the user enter a payment rate, with both boxes filled
 * from the constructor argument. OK only sets DialogResult. OnClosing then copies the payment-rate
 * box into kurs. If that box is empty, it cancels the close with a notification, so callers read
 * Kurs after ShowDialog returns OK.
 */
namespace Zahlungsverkehr.Verbuchen
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;

	public class KursDialog : global::WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private decimal kurs;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.GroupBox gbKurs;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKurs;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZahlungskurs;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungskurs;

		public KursDialog(decimal Kurs) : base()
		{
			InitializeComponent();

			// Without a current user, both boxes keep their designer defaults and the Kurs
			// argument is ignored.
			if (null != User.Current)
			{
				tbKurs.Value = Kurs;
				tbZahlungskurs.Value = Kurs;
				tbKurs.Protected = true;
				tbZahlungskurs.Focus();
			}
		}

		public decimal Kurs
		{
			get { return kurs; }
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A Cancel result skips the check, so Kurs keeps whatever the last Validated event stored,
		/// or zero.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				if (DialogResult == DialogResult.OK)
				{
					kurs = this.tbZahlungskurs.Value;
					if (this.tbZahlungskurs.Text == "")
						throw new System.ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Zahlungskurs an."));
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
				// Setting Cancel keeps the dialog open so the user can correct the entry.
				e.Cancel = true;
			}
		}

		private void tbZahlungskurs_Validated(object sender, System.EventArgs e)
		{
			this.kurs=this.tbZahlungskurs.Value;
		}

		#region Vom Designer generierter Code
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

		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.gbKurs = new System.Windows.Forms.GroupBox();
			this.tbZahlungskurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laKurs = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZahlungskurs = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKurs.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(96, 103);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(202, 103);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// gbKurs
			// 
			this.gbKurs.Controls.Add(this.tbZahlungskurs);
			this.gbKurs.Controls.Add(this.tbKurs);
			this.gbKurs.Controls.Add(this.laKurs);
			this.gbKurs.Controls.Add(this.laZahlungskurs);
			this.gbKurs.Location = new System.Drawing.Point(5, 9);
			this.gbKurs.Name = "gbKurs";
			this.gbKurs.Size = new System.Drawing.Size(288, 86);
			this.gbKurs.TabIndex = 0;
			this.gbKurs.TabStop = false;
			// 
			// tbZahlungskurs
			// 
			this.tbZahlungskurs.Format = "n8";
			this.tbZahlungskurs.Location = new System.Drawing.Point(154, 52);
			this.tbZahlungskurs.MaxValue = new decimal(9999999999999L);
			this.tbZahlungskurs.MinValue = new decimal(-9999999999999L);
			this.tbZahlungskurs.Name = "tbZahlungskurs";
			this.tbZahlungskurs.Size = new System.Drawing.Size(120, 21);
			this.tbZahlungskurs.TabIndex = 1;
			this.tbZahlungskurs.Value = new decimal(new int[] { 0, 0, 0, 393216 });
			this.tbZahlungskurs.Validated += new System.EventHandler(this.tbZahlungskurs_Validated);
			// 
			// tbKurs
			// 
			this.tbKurs.Format = "n8";
			this.tbKurs.Location = new System.Drawing.Point(154, 17);
			this.tbKurs.MaxValue = new decimal(9999999999999L);
			this.tbKurs.MinValue = new decimal(-9999999999999L);
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Size = new System.Drawing.Size(120, 21);
			this.tbKurs.TabIndex = 0;
			this.tbKurs.Value = new decimal(new int[] { 0, 0, 0, 393216 });
			// 
			// laKurs
			// 
			this.laKurs.Location = new System.Drawing.Point(10, 17);
			this.laKurs.Name = "laKurs";
			this.laKurs.Size = new System.Drawing.Size(120, 21);
			this.laKurs.TabIndex = 1;
			this.laKurs.Text = "Zahlungskurs";
			this.laKurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laZahlungskurs
			// 
			this.laZahlungskurs.Location = new System.Drawing.Point(10, 52);
			this.laZahlungskurs.Name = "laZahlungskurs";
			this.laZahlungskurs.Size = new System.Drawing.Size(144, 21);
			this.laZahlungskurs.TabIndex = 2;
			this.laZahlungskurs.Text = "Kurs des Kreditinstitutes";
			this.laZahlungskurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KursDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(301, 136);
			this.Controls.Add(this.gbKurs);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.MaximumSize = new System.Drawing.Size(307, 164);
			this.MinimumSize = new System.Drawing.Size(230, 146);
			this.Name = "KursDialog";
			this.Text = "Zahlungskurs";
			this.gbKurs.ResumeLayout(false);
			this.gbKurs.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
