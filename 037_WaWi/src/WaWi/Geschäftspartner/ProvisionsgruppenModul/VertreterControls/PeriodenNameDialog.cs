/*
 * Modal dialog that asks for a name for a closed period. The constructor presets the text box, and
 * the OK handler refuses an empty name by showing an error provider message. The caller reads
 * tbBezeichnung after the dialog closes.
 */
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls
{
	public class PeriodenNameDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// bezeichnung is the preset name. Callers read the result from the public tbBezeichnung
		/// after the dialog closes.
		/// </summary>
		public PeriodenNameDialog(string bezeichnung)
		{
			InitializeComponent();
			tbBezeichnung.Text = bezeichnung;
			tbBezeichnung.Focus();
		}


		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Only the exact empty string is refused. A name made only of spaces passes this
			// check.
			if (tbBezeichnung.Text == "")
			{
				error.SetError(tbBezeichnung, Sprachtools.Translate("Bitte gültige Bezeichnung eingeben!"));
				// buOK.DialogResult is OK, so without resetting to None here the form would still
				// close after showing the error.
				DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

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

		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		private System.Windows.Forms.ErrorProvider error;

		/// <summary>
		/// buOK serves as both AcceptButton and CancelButton, so Enter and Escape both run
		/// buOK_Click and its empty-name check.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			error = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(error)).BeginInit();
			SuspendLayout();
			// 
			// label1
			// 
			label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label1.Location = new System.Drawing.Point(16, 8);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(328, 32);
			label1.TabIndex = 0;
			label1.Text = "Der Periodenabschluß ist beendet. Sie können nun die abgeschlossene Periode mit einer Bezeichnung versehen! ";
			label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tbBezeichnung
			// 
			tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			tbBezeichnung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			tbBezeichnung.Location = new System.Drawing.Point(96, 56);
			tbBezeichnung.Name = "tbBezeichnung";
			tbBezeichnung.Size = new System.Drawing.Size(248, 21);
			tbBezeichnung.TabIndex = 1;
			// 
			// label2
			// 
			label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label2.Location = new System.Drawing.Point(16, 56);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(80, 24);
			label2.TabIndex = 2;
			label2.Text = "Bezeichnung";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buOK.Location = new System.Drawing.Point(256, 88);
			buOK.Name = "buOK";
			buOK.Size = new System.Drawing.Size(88, 24);
			buOK.TabIndex = 3;
			buOK.Text = "OK";
			buOK.Click += new System.EventHandler(buOK_Click);
			// 
			// error
			// 
			error.ContainerControl = this;
			// 
			// PeriodenNameDialog
			// 
			AcceptButton = buOK;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = buOK;
			ClientSize = new System.Drawing.Size(366, 116);
			Controls.Add(buOK);
			Controls.Add(label2);
			Controls.Add(tbBezeichnung);
			Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PeriodenNameDialog";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "PeriodenNameDialog";
			((System.ComponentModel.ISupportInitialize)(error)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
