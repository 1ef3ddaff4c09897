/*
 * Modal dialog that edits one Urlaubsart. The constructor copies the record's name, description
 * and flags into the controls, and nothing is written back until the form closes with OK. On that
 * close, OnClosing validates the controls, requires a non-empty name that no other leave type
 * uses, copies the input into the record and saves it. It keeps the dialog open whenever a check
 * or the save fails, and it restores the old values when the save fails. The Abbrechen button is
 * the form's CancelButton and closes without changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.PersonalEinrichtung.Urlaubsart
{
	/// <summary>
	/// Zusammenfassung für UrlaubsartDialog.
	/// </summary>
	public class UrlaubsartDialog : ZephirBaseDialog
	{
		/// <summary>
		/// This is the record being edited; the dialog changes and saves it only while closing with
		/// OK.
		/// </summary>
		Urlaubsart urlaubsart;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpUArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbUArtName;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.CheckBox cbAbgezogen;
		private System.Windows.Forms.CheckBox cbBezahlt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbUArtBeschreibung;

		public UrlaubsartDialog(Urlaubsart UArt)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// Without a current user nothing is loaded, and urlaubsart stays null.
			if(User.Current==null)
				return;
			urlaubsart = UArt;
			MaskenLaden();
		}

		private void MaskenLaden()
		{
			tbUArtName.Text=urlaubsart.uArt;
			cbAbgezogen.Checked=urlaubsart.abgezogen;
			cbBezahlt.Checked=urlaubsart.bezahlt;
			tbUArtBeschreibung.Text=urlaubsart.uArtBeschreibung;
		}

		private void buUArtAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
		}

		private void buUArtOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, which leads into OnClosing, where
			// the input is checked.
			DialogResult=DialogResult.OK;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Only the OK path checks and saves; any other result closes without writing.
			if(DialogResult==DialogResult.OK) 
			{
				if(!ValidateAllControls(this))
				{
					e.Cancel=true;
					return;
				}
				try
				{
					if (tbUArtName.Text.Length == 0)
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Namen ein."));
					if(!urlaubsart.CheckUArtName(this.tbUArtName.Text)) 
					{
						throw new ApplicationException(Sprachtools.Translate("Dieser Name ist bereits vergeben.\nBitte wählen Sie einen anderen."));
					}
					// The old values are kept so that a failed Save can put them back.
					string altUArt=urlaubsart.uArt, altBeschreibung=urlaubsart.uArtBeschreibung;
					bool altAbgezogen=urlaubsart.abgezogen, altBezahlt=urlaubsart.bezahlt;
					urlaubsart.uArt=tbUArtName.Text;
					urlaubsart.abgezogen=cbAbgezogen.Checked;
					urlaubsart.bezahlt=cbBezahlt.Checked;
					urlaubsart.uArtBeschreibung=tbUArtBeschreibung.Text;
					// Save passes its errors on, so a failed update keeps the dialog open and the
					// record gets its previous values back.
					try
					{
						urlaubsart.Save();
					}
					catch
					{
						urlaubsart.uArt=altUArt;
						urlaubsart.abgezogen=altAbgezogen;
						urlaubsart.bezahlt=altBezahlt;
						urlaubsart.uArtBeschreibung=altBeschreibung;
						throw;
					}

				}
				catch(Exception ex)
				{
					ZephirEvents.Notification(ex,Sprachtools.Translate("Eingabefehler"));
					// Any input or save error is shown, and the dialog stays open for correction.
					e.Cancel=true;
				}
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
			this.grpUArt = new System.Windows.Forms.GroupBox();
			this.tbUArtBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBezahlt = new System.Windows.Forms.CheckBox();
			this.cbAbgezogen = new System.Windows.Forms.CheckBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUArtName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpUArt.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpUArt
			// 
			this.grpUArt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.grpUArt.Controls.Add(this.tbUArtBeschreibung);
			this.grpUArt.Controls.Add(this.label3);
			this.grpUArt.Controls.Add(this.cbBezahlt);
			this.grpUArt.Controls.Add(this.cbAbgezogen);
			this.grpUArt.Controls.Add(this.label2);
			this.grpUArt.Controls.Add(this.tbUArtName);
			this.grpUArt.Controls.Add(this.label1);
			this.grpUArt.Location = new System.Drawing.Point(0, 0);
			this.grpUArt.Name = "grpUArt";
			this.grpUArt.Size = new System.Drawing.Size(368, 248);
			this.grpUArt.TabIndex = 0;
			this.grpUArt.TabStop = false;
			// 
			// tbUArtBeschreibung
			// 
			this.tbUArtBeschreibung.AcceptsReturn = true;
			this.tbUArtBeschreibung.AcceptsTab = true;
			this.tbUArtBeschreibung.BackColor = System.Drawing.SystemColors.Window;
			this.tbUArtBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUArtBeschreibung.Location = new System.Drawing.Point(109, 144);
			this.tbUArtBeschreibung.MaxLength = 65000;
			this.tbUArtBeschreibung.Multiline = true;
			this.tbUArtBeschreibung.Name = "tbUArtBeschreibung";
			this.tbUArtBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbUArtBeschreibung.Size = new System.Drawing.Size(249, 96);
			this.tbUArtBeschreibung.TabForwardHandling = false;
			this.tbUArtBeschreibung.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Attribute";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBezahlt
			// 
			this.cbBezahlt.Location = new System.Drawing.Point(109, 104);
			this.cbBezahlt.Name = "cbBezahlt";
			this.cbBezahlt.Size = new System.Drawing.Size(249, 24);
			this.cbBezahlt.TabIndex = 3;
			this.cbBezahlt.Text = "Wird bezahlt";
			// 
			// cbAbgezogen
			// 
			this.cbAbgezogen.Location = new System.Drawing.Point(109, 72);
			this.cbAbgezogen.Name = "cbAbgezogen";
			this.cbAbgezogen.Size = new System.Drawing.Size(249, 24);
			this.cbAbgezogen.TabIndex = 2;
			this.cbAbgezogen.Text = "Wird vom Urlaub abgezogen";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(95, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "Beschreibung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUArtName
			// 
			this.tbUArtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUArtName.BackColor = System.Drawing.SystemColors.Window;
			this.tbUArtName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUArtName.Location = new System.Drawing.Point(109, 32);
			this.tbUArtName.Name = "tbUArtName";
			this.tbUArtName.Size = new System.Drawing.Size(251, 21);
			this.tbUArtName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(205, 254);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buUArtOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(286, 254);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buUArtAbbrechen_Click);
			// 
			// UrlaubsartDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(370, 287);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.grpUArt);
			this.Name = "UrlaubsartDialog";
			this.Text = "Urlaubsart";
			this.grpUArt.ResumeLayout(false);
			this.grpUArt.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
