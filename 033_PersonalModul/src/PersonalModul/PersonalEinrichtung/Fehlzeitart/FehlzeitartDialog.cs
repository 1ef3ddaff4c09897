/*
 * Edits a Fehlzeitart in a modal form. The constructor copies the object's fields into the
 * controls. Closing with OK validates the input, writes it back and saves. This happens in
 * OnClosing, so a failed check keeps the dialog open instead of returning OK with unsaved data.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.PersonalEinrichtung.Fehlzeitart
{
	public class FehlzeitartDialog : ZephirBaseDialog
	{
		private Fehlzeitart fehlzeitart;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Button buAbbrechen;

		private System.Windows.Forms.Button buOK;

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbName;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEnt;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBezahlt;

		public FehlzeitartDialog(Fehlzeitart Fart)
		{
			InitializeComponent();
			// Without a current user, the controls are built but fehlzeitart stays unset and the
			// fields stay empty.
			if(null==WindowsControlLibrary.Benutzerverwaltung.User.Current) return;
			fehlzeitart=Fart;
			MaskenLaden();
		}
		
		private void MaskenLaden()
		{
			tbName.Text=fehlzeitart.Name;
			cbBezahlt.Checked=fehlzeitart.Bezahlt;
			cbEnt.Checked=fehlzeitart.Entschuldigt;
			tbBemerkungen.Text=fehlzeitart.Bemerkungen;
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{DialogResult=DialogResult.Cancel;}

		/// <summary>
		/// Setting DialogResult closes the modal form; OnClosing then decides whether the close
		/// stands.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{DialogResult=DialogResult.OK;}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// Cancel or any other close skips validation and saving, and the object stays
			// unchanged.
			if(DialogResult==DialogResult.OK)
			{
				if(!ValidateAllControls(this))
				{
					e.Cancel=true;
					return;
				}	
				try
				{
					// The checks throw ApplicationException so they share the catch with Save
					// errors, which shows a notification and cancels the close.
					if(tbName.Text.Length==0)
						throw(new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Namen ein.")));
					if(!fehlzeitart.CheckFArtName(tbName.Text))
						throw (new ApplicationException(Sprachtools.Translate("Dieser Name ist bereits vergeben.\nBitte wählen Sie einen anderen.")));
					// The fields change only after both checks pass. If Save then throws, they
					// stay changed in memory while the dialog remains open.
					fehlzeitart.Name=tbName.Text;
					fehlzeitart.Bezahlt=cbBezahlt.Checked;
					fehlzeitart.Entschuldigt=cbEnt.Checked;
					fehlzeitart.Bemerkungen=tbBemerkungen.Text;
					fehlzeitart.Save();
				}	
				catch(Exception ex)
				{
					ZephirEvents.Notification(ex,Sprachtools.Translate("Eingabefehler"));
					e.Cancel=true;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbBezahlt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEnt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbBezahlt);
			this.groupBox1.Controls.Add(this.cbEnt);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.tbName);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 232);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// cbBezahlt
			// 
			this.cbBezahlt.Location = new System.Drawing.Point(104, 80);
			this.cbBezahlt.Name = "cbBezahlt";
			this.cbBezahlt.Size = new System.Drawing.Size(96, 32);
			this.cbBezahlt.TabIndex = 6;
			this.cbBezahlt.Text = "wird bezahlt";
			// 
			// cbEnt
			// 
			this.cbEnt.Location = new System.Drawing.Point(104, 56);
			this.cbEnt.Name = "cbEnt";
			this.cbEnt.Size = new System.Drawing.Size(208, 24);
			this.cbEnt.TabIndex = 5;
			this.cbEnt.Text = "ist eine entschuldigte Fehlzeit";
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(104, 120);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(216, 96);
			this.tbBemerkungen.TabIndex = 4;
			// 
			// tbName
			// 
			this.tbName.BackColor = System.Drawing.SystemColors.Window;
			this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbName.Location = new System.Drawing.Point(104, 24);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(216, 21);
			this.tbName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Bemerkungen";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Attribute";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(240, 240);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(buAbbrechen_Click);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(152, 240);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(buOK_Click);
			// 
			// FehlzeitartDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(338, 271);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.groupBox1);
			this.Name = "FehlzeitartDialog";
			this.Text = "Fehlzeitart";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
