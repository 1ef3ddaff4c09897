/*
 * Window that shows text in a scrollable, multi-line, resizable box, with buttons to print the
 * text and to close the window. The constructor fills the box. The print handler passes the box's
 * lines to a Drucken print document through the standard print dialog.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using Benutzerimport.Log;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// Zusammenfassung für Protokolldialog.
	/// </summary>
	public class Protokolldialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TextBox tbAnzeige;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buDrucken;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Protokolldialog));
			this.tbAnzeige = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.buOK = new System.Windows.Forms.Button();
			this.buDrucken = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbAnzeige
			// 
			this.tbAnzeige.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tbAnzeige.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbAnzeige.Location = new System.Drawing.Point(8, 8);
			this.tbAnzeige.Multiline = true;
			this.tbAnzeige.Name = "tbAnzeige";
			this.tbAnzeige.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbAnzeige.Size = new System.Drawing.Size(480, 472);
			this.tbAnzeige.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 485);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(496, 48);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// buOK
			// 
			this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
			this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buOK.Location = new System.Drawing.Point(408, 496);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buDrucken
			// 
			this.buDrucken.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buDrucken.Image = ((System.Drawing.Image)(resources.GetObject("buDrucken.Image")));
			this.buDrucken.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buDrucken.Location = new System.Drawing.Point(304, 496);
			this.buDrucken.Name = "buDrucken";
			this.buDrucken.Size = new System.Drawing.Size(96, 23);
			this.buDrucken.TabIndex = 3;
			this.buDrucken.Text = "Drucken";
			this.buDrucken.Click += new System.EventHandler(this.buDrucken_Click);
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button1.Location = new System.Drawing.Point(8, 496);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "Hilfe";
			// 
			// Protokolldialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 533);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.buDrucken);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tbAnzeige);
			this.Name = "Protokolldialog";
			this.Text = "Protokolldialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// InitializeComponent must run first because it creates tbAnzeige and buOK, which are used
		/// below.
		/// </summary>
		public Protokolldialog(string name, string pfad)
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();

			new LogFile();

			StringBuilder logfilezwischenablage = null;

			if (logfilezwischenablage != null)
			{
				tbAnzeige.Text = logfilezwischenablage.ToString();

				tbAnzeige.HideSelection = false;
			}
			else
			{
				tbAnzeige.Text = Sprachtools.Translate("Kein Eintrag");
			}

			buOK.Focus();
		}

		//Button zum Auslösen des Druckvorganges
		private void buDrucken_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The document is built from the box's current lines, so any edits made in the box
				// are printed too.
				Drucken log = new Drucken(tbAnzeige.Lines);

				PrintDialog printDialog = new PrintDialog();
				printDialog.Document = log;
				
				DialogResult result = printDialog.ShowDialog();
				
				// Printing starts only when the user confirms the dialog; cancelling does nothing.
				if (result == DialogResult.OK)
				{
					log.Print();
				}
			}
			catch (Exception ex)
			{
				// Any failure, from building the document to printing, is shown in a message box
				// instead of being passed on.
				MessageBox.Show(Sprachtools.Translate("Beim Drucken der Datei ist ein Fehler aufgetreten - {0}", ex.Message));
			}
		}
		//OK
		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
