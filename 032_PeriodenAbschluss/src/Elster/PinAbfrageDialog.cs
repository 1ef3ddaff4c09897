/*
 * Shows a modal prompt for a PIN, plus either a certificate file path or the old PIN, and lays it
 * out according to which constructor is used. The first constructor switches between plain PIN
 * entry and a PIN change, where tbPfad is reused for the old PIN. The second constructor either
 * asks for an existing certificate file or announces that a new one will be created and locks the
 * path to the given folder. OnClosing checks the fields unless the cancel button has focus, and it
 * keeps the dialog open after a failed check. The entered values are exposed through public
 * fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Elster
{
	public class PinAbfrageDialog : ZephirDialog
	{
		/// <summary>
		/// True in PIN-change mode, where tbPfad holds the old PIN and OnClosing also checks that
		/// field's length.
		/// </summary>
		private bool pinaktualisierung;

		private System.ComponentModel.IContainer components;
		public ZephirTextBox tbPin;
		private ZephirLabel lPineingabe;
		private ZephirLabel lZertifikatspfad;
		public ZephirTextBox tbPfad;
		private ZephirButton buPfad;
		/// <summary>
		/// Defaults to true, so OnClosing skips the certificate-file check unless the second
		/// constructor is called with Zertifizierung = true.
		/// </summary>
		public bool clientzertifkat = true;
		public string verzeichnis = "";

		#region Konstruktor

		public PinAbfrageDialog(bool Pinänderung)
		{
			InitializeComponent();
			// With no current user, the constructor stops after the default designer layout,
			// leaving pinaktualisierung false and clientzertifkat true.
			if (User.Current == null)
			{
				return;
			}
			this.pinaktualisierung = Pinänderung;
			if (!pinaktualisierung)
			{
				this.Text = "Bitte geben Sie eine mind. 6-stellige PIN ein.";

				this.tbPfad.Visible = false;
				this.buPfad.Visible = false;
				lZertifikatspfad.Visible = false;

				// Moves the PIN label and box up into the row left empty by the hidden path
				// controls, and shrinks the form to match.
				this.lPineingabe.Location = new Point(12, 18);
				this.tbPin.Location = new Point(145, 18);
				this.ClientSize = new Size(400, 80);
			}
			else
			{
				this.Text = "Bitte geben Sie die alte und eine neue PIN ein.";
				this.lZertifikatspfad.Text = "alte PIN";
				this.lPineingabe.Text = "neue PIN";
				this.buPfad.Visible = false;
				// tbPfad holds the old PIN in this mode, so it is masked like tbPin.
				tbPfad.PasswordChar = '*';
				this.ClientSize = new Size(400, 110);
			}
		}

		public PinAbfrageDialog(bool Zertifizierung, string Ordner)
		{
			InitializeComponent();
			if (User.Current == null)
			{
				return;
			}
			// The flag is inverted: Zertifizierung = true means an existing certificate file must
			// be chosen, while false means a new one is created in Ordner.
			this.clientzertifkat = !Zertifizierung;
			this.verzeichnis = Ordner;

			if (clientzertifkat)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Zertifikatsdateien eric_public.cer und eric_private.p12 konnten im Verzeichnis {0} nicht gefunden werden. Es wird ein neues CEZ angelegt. Bitte geben Sie eine Pin ein und notieren Sie sich diese.", verzeichnis),
				Sprachtools.S_Achtung);

				this.Text = "Bitte geben Sie eine mind. 6-stellige PIN ein.";
				this.tbPfad.Text = verzeichnis;
				tbPfad.Enabled = false;
				buPfad.Enabled = false;
			}
		}

		#endregion Konstruktor

		#region Validierung

		/// <summary>
		/// Returns true when no file exists at tbPfad's text, so true here means the check failed.
		/// </summary>
		private bool Validierung()
		{
			return !System.IO.File.Exists(this.tbPfad.Text);
		}

		#endregion Validierung

		#region Buttonclick

		private void buPfad_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					tbPfad.Text = dlg.FileName;
				}
			}
		}

		#endregion Buttonclick

		protected override void OnClosing(CancelEventArgs e)
		{
			// Checks run in this order: certificate file, new PIN length, old PIN length. The
			// first failure shows a message and sets e.Cancel without calling base. For example,
			// "12345" in tbPin has length 5 < 6, so the dialog stays open.
			if (!this.AbbrechenButton.ContainsFocus)
			{
				if (Validierung() && !clientzertifkat)                 //if dir cpfad malformed
				{
					MessageBox.Show(this,
						Sprachtools.Translate("Das Zertifikat konnte nicht gefunden werden.\nBitte überprüfen Sie die Pfadangabe."),
					Sprachtools.S_Achtung);
					e.Cancel = true;
				}
				else if (this.tbPin.Text.Length < 6)
				{
					MessageBox.Show(
						Sprachtools.Translate("Die PIN muss mindestens 6 Zeichen besitzen."),
						Sprachtools.S_Achtung);
					e.Cancel = true;
				}
				else if (pinaktualisierung)
				{
					// In change mode tbPfad carries the old PIN, so it must also have at least 6
					// characters.
					if (this.tbPfad.Text.Length < 6)
					{
						MessageBox.Show(
							Sprachtools.Translate("Die PIN muss mindestens 6 Zeichen besitzen."),
							Sprachtools.S_Achtung);
						e.Cancel = true;
					}
					else
					{
						base.OnClosing(e);
					}
				}
				else
				{
					base.OnClosing(e);
				}
			}
			else
			{
				base.OnClosing(e);
			}
		}

		#region Vom Designer generierter Code

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		// Erforderliche Methode für die Designerunterstützung.
		// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbPin = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lPineingabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lZertifikatspfad = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buPfad = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(420, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(332, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 81);
			this.buttonPanel.Size = new System.Drawing.Size(506, 40);
			// 
			// tbPin
			// 
			this.tbPin.Location = new System.Drawing.Point(144, 46);
			this.tbPin.MaxLength = 128;
			this.tbPin.Name = "tbPin";
			this.tbPin.PasswordChar = '*';
			this.tbPin.Size = new System.Drawing.Size(250, 21);
			this.tbPin.TabIndex = 1001;
			// 
			// lPineingabe
			// 
			this.lPineingabe.AutoSize = true;
			this.lPineingabe.Location = new System.Drawing.Point(12, 49);
			this.lPineingabe.Name = "lPineingabe";
			this.lPineingabe.Size = new System.Drawing.Size(76, 15);
			this.lPineingabe.TabIndex = 1002;
			this.lPineingabe.Text = "PIN Eingabe";
			this.lPineingabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lZertifikatspfad
			// 
			this.lZertifikatspfad.AutoSize = true;
			this.lZertifikatspfad.Location = new System.Drawing.Point(12, 18);
			this.lZertifikatspfad.Name = "lZertifikatspfad";
			this.lZertifikatspfad.Size = new System.Drawing.Size(126, 15);
			this.lZertifikatspfad.TabIndex = 1003;
			this.lZertifikatspfad.Text = "Zertifikatspfadangabe";
			this.lZertifikatspfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPfad
			// 
			this.tbPfad.Location = new System.Drawing.Point(145, 18);
			this.tbPfad.MaxLength = 32767;
			this.tbPfad.Name = "tbPfad";
			this.tbPfad.Size = new System.Drawing.Size(249, 21);
			this.tbPfad.TabIndex = 1004;
			// 
			// buPfad
			// 
			this.buPfad.Location = new System.Drawing.Point(400, 18);
			this.buPfad.Name = "buPfad";
			this.buPfad.Size = new System.Drawing.Size(102, 23);
			this.buPfad.TabIndex = 1005;
			this.buPfad.Text = "Pfadsuche";
			this.buPfad.UseVisualStyleBackColor = true;
			this.buPfad.Click += new System.EventHandler(this.buPfad_Click);
			// 
			// PinAbfrageDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(506, 121);
			this.Controls.Add(this.buPfad);
			this.Controls.Add(this.tbPfad);
			this.Controls.Add(this.lPineingabe);
			this.Controls.Add(this.lZertifikatspfad);
			this.Controls.Add(this.tbPin);
			this.Name = "PinAbfrageDialog";
			this.Text = "Bitte geben Sie Ihre PIN und den Pfad des Zertifkates an";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.tbPin, 0);
			this.Controls.SetChildIndex(this.lZertifikatspfad, 0);
			this.Controls.SetChildIndex(this.lPineingabe, 0);
			this.Controls.SetChildIndex(this.tbPfad, 0);
			this.Controls.SetChildIndex(this.buPfad, 0);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Vom Windows Form-Designer generierter Code

		#endregion Vom Designer generierter Code
	}
}
