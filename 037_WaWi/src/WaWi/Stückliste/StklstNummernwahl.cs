/*
 * Dialog that asks for a new bill-of-materials number when a bill is copied, prefilled with a
 * suggestion. On OK or Enter, empty text is rejected, the unchanged suggestion is accepted without
 * a lookup, and other text is accepted only if stuecklisten has no such number. An accepted number
 * replaces the suggestion, and get_oknummer returns it after the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Stückliste
{
	public class StklstNummernwahl : ZephirDialog
	{
		private	string		vorschlag;
		DB_Connection	dbConn;

		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirTextBox	textBox1;
		ZephirLabel label2;
		ZephirLabel label3;

		public StklstNummernwahl(string Vorschlag, DB_Connection	DBConn)
		{
			InitializeComponent();
			vorschlag	= Vorschlag;
			dbConn	= DBConn;

			textBox1.Text = vorschlag;

			OkButton.Click		+= new EventHandler(OkButton_Click);
		}

		public	string	get_oknummer()
		{
			return	vorschlag;
		}


		bool	prüfeNummer()
		{
			if (textBox1.Text == "")
			{
				return	false;
			}

			if (vorschlag != textBox1.Text)
			{
				string			ReturnVal = null;

				// Single quotes are doubled before the text is embedded in the SQL literal; a null
				// result means no bill uses this number.
				ReturnVal = (string)dbConn.gettext("SELECT aNummer FROM stuecklisten WHERE aNummer='"+textBox1.Text.Replace("'", "''")+"'");
				if (ReturnVal == null)
				{
					return	true;
				}
				else
				{
					MessageBox.Show(this, Sprachtools.Translate("Diese Stücklistennummer existiert schon."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// After a clash, the field is reset to the last accepted number.
					textBox1.Text = vorschlag;
					textBox1.Focus();
					return false;
				}
			}
			else
			{
				return	true;
			}
		}


		void OkButton_Click(object sender, EventArgs e)
		{
			if (prüfeNummer())
			{
				vorschlag		= textBox1.Text;

				DialogResult	= DialogResult.OK;
				Close();
			}
		}

		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the box runs the same check as the OK button.
			if (e.KeyChar == '\r')
			{
				OkButton_Click(sender, e);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StklstNummernwahl));
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.textBox1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(308, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(220, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 85);
			this.buttonPanel.Size = new System.Drawing.Size(394, 40);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(376, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Geben Sie für die zu kopierende Stückliste eine neue Nummer ein.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Window;
			this.textBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox1.Location = new System.Drawing.Point(179, 44);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(175, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "R4000";
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(43, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Stücklistennummer:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StklstNummernwahl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 125);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StklstNummernwahl";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Neue Stücklistennummer";
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
