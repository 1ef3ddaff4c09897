/*
 * Shows history text in a read-only box with scroll bars. Callers fill the box through AddText,
 * while two buttons let the user copy its whole content to the clipboard or close the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

using DatabaseLibrary;
using ProjektModul;

namespace WaWi.Belege.Belegautomation
{
	/// <summary>
	/// Summary description for HistorieDialog.
	/// </summary>
	public class HistorieDialog : ZephirBaseDialog
	{

		private System.ComponentModel.Container components = null;
		private ZephirButton buSchließen;
		private ZephirMultilineTextBox tbHistorie;
		private ZephirButton buZwischenablage;

		#region Standardroutinen

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			buSchließen = new WindowsControlLibrary.BaseControls.ZephirButton();
			tbHistorie = new WindowsControlLibrary.BaseControls.ZephirMultilineTextBox();
			buZwischenablage = new WindowsControlLibrary.BaseControls.ZephirButton();
			SuspendLayout();
			// 
			// buSchließen
			// 
			buSchließen.Location = new Point(400, 352);
			buSchließen.Name = "buSchließen";
			buSchließen.Size = new Size(152, 28);
			buSchließen.TabIndex = 0;
			buSchließen.Text = "Schließen";
			buSchließen.UseVisualStyleBackColor = true;
			buSchließen.Click += new System.EventHandler(buSchließen_Click);
			// 
			// tbHistorie
			// 
			tbHistorie.AcceptsReturn = true;
			tbHistorie.AcceptsTab = true;
			tbHistorie.BackColor = System.Drawing.Color.Beige;
			tbHistorie.ForeColor = System.Drawing.SystemColors.ControlText;
			tbHistorie.Location = new System.Drawing.Point(5, 5);
			tbHistorie.MaxLength = 65000;
			tbHistorie.Multiline = true;
			tbHistorie.Name = "tbHistorie";
			tbHistorie.Protected = true;
			tbHistorie.ReadOnly = true;
			tbHistorie.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			tbHistorie.Size = new System.Drawing.Size(547, 341);
			tbHistorie.TabForwardHandling = false;
			tbHistorie.TabIndex = 1;
			tbHistorie.TabStop = false;
			// 
			// buZwischenablage
			// 
			buZwischenablage.Location = new System.Drawing.Point(4, 352);
			buZwischenablage.Name = "buZwischenablage";
			buZwischenablage.Size = new System.Drawing.Size(152, 28);
			buZwischenablage.TabIndex = 2;
			buZwischenablage.Text = "Zwischenablage";
			buZwischenablage.UseVisualStyleBackColor = true;
			buZwischenablage.Click += new System.EventHandler(buZwischenablage_Click);
			// 
			// HistorieDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(559, 384);
			Controls.Add(buZwischenablage);
			Controls.Add(tbHistorie);
			Controls.Add(buSchließen);
			Name = "HistorieDialog";
			Text = "Historie";
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion


		public HistorieDialog()
		{
			// This must run before any AddText call, because it creates the text box.
			InitializeComponent();
		}

		private void CopyToClipboard()
		{
			// Passing true keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(tbHistorie.Text, true);
		}

		public void AddText(string text)
		{
			// Text is appended with no separator, so callers must add their own line breaks.
			tbHistorie.Text += text;
		}

		private void buSchließen_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void buZwischenablage_Click(object sender, System.EventArgs e)
		{
			CopyToClipboard();
		}
	}
}
