/*
 * Shows import progress with a label, a progress bar and a cancel button. ProgressbarWerteSetzen
 * sizes the bar from one file's length. Info sizes it instead from the summed length of the HWT*
 * files in a directory. Schritt advances the bar by the step size that either of them set. The
 * cancel button only sets the public abbrechen flag after a Yes answer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using WindowsControlLibrary.Globalization;

namespace Import
{
	/// <summary>
	/// Summary description for Statusdialog.
	/// </summary>
	public class Statusdialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar pBImport;
		private System.Windows.Forms.Label l1;
		private System.Windows.Forms.Button buAbbrechen;
		private long max;
		/// <summary>
		/// Amount added per unit passed to Schritt.
		/// </summary>
		private int inc;
		/// <summary>
		/// Byte total used as the bar maximum. Info adds to it and never resets it.
		/// </summary>
		private long g;
		public bool abbrechen;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/*=====================================================================================
			Konstruktor
		=====================================================================================*/
		public Statusdialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void UpdateTextBox(string text)
		{
			l1.Text = text;
			l1.Update();
			this.buAbbrechen.Update();
			
		}

		/// <summary>
		/// An unrecognised code leaves inc at its previous value. The maximum is the file's byte
		/// length cast to int.
		/// </summary>
		public void ProgressbarWerteSetzen(string pfad, string t)
		{
			
			if(t == "K")			/// Kundenstamm
				inc = 84;
			else if (t == "A") 		/// Artikel
				inc = 1164;
			else if (t == "AK")		/// Artikelkatalog
				inc = 142;
			else if (t == "KLP")	/// Kundenpreise
				inc = 62;
			else if (t == "SP")		/// Stammpositionen
				inc = 56;
			else if (t == "W")		/// Warenausgang
				inc = 38;
			else if (t == "S")		/// Steuerschlüssel
				inc = 117;
			else if (t == "SLP")	/// Stammlieferantenpreise
				inc = 132;
			else if (t == "L")		/// Lieferant
				inc = 595;
			else if (t == "KU")		/// Kunde
				inc = 897;
			else if (t == "P")		/// Personal
				inc = 932;
			else if (t == "ST")		/// Stückliste
				inc = 60;
			else if (t == "SA")		/// Sachkonten
				inc = 331;
			else if (t == "Z")		/// Zahlungsbedingungen
				inc = 143;
			else if (t == "B")		/// Belege
				inc = 733;
			else if (t == "BP")		/// Belegpositionen
				inc = 423;
			else if (t == "AS")		/// ArtikelStandard
				inc = 298;

			FileInfo fi = new FileInfo(pfad);
			this.g = fi.Length;

			max = g;
			pBImport.Maximum = (int)max;
		}


		public void Schritt( int a, int d) 
		{
				// ProgressBar.Increment keeps Value between Minimum and Maximum, so steps that
				// overshoot stop at a full bar.
				pBImport.Increment( inc * a );
		}

		public void Info(string pfad)
		{
			DirectoryInfo dir = new DirectoryInfo(pfad);
			FileInfo[] filelist = dir.GetFiles("HWT*");;

			foreach (FileInfo fi in filelist)
				this.g += fi.Length;	

			// With no matching files the step size is left unchanged, so no division by zero
			// occurs. For example, files of 300, 600 and 900 bytes give a maximum of 1800 and a
			// step of 600, so three Schritt(1, 0) calls fill the bar.
			if (filelist.Length > 0)
				this.inc = (int)this.g/(filelist.Length);

			pBImport.Maximum = (int)this.g;

		}

		public void SetValue()
		{
			pBImport.Value = 0;
		}

		/// <summary>
		/// Also runs on Esc, because the button is the form's CancelButton. A No answer leaves
		/// abbrechen as it was, and nothing here resets it to false.
		/// </summary>
		public void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult r = MessageBox.Show( Sprachtools.Translate("Sind Sie sicher dass den Import abbrechen möchten?"),
				Sprachtools.Translate("Achtung!"),MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation);
			
			if(r == DialogResult.Yes)
				abbrechen = true;
				
		}

		private void Test()
		{
			buAbbrechen.Click += new EventHandler(buAbbrechen_Click);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statusdialog));
			this.pBImport = new System.Windows.Forms.ProgressBar();
			this.l1 = new System.Windows.Forms.Label();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pBImport
			// 
			this.pBImport.Location = new System.Drawing.Point(8, 48);
			this.pBImport.Name = "pBImport";
			this.pBImport.Size = new System.Drawing.Size(296, 23);
			this.pBImport.TabIndex = 0;
			// 
			// l1
			// 
			this.l1.Location = new System.Drawing.Point(13, 11);
			this.l1.Name = "l1";
			this.l1.Size = new System.Drawing.Size(291, 23);
			this.l1.TabIndex = 1;
			this.l1.Text = "Kein Transfer";
			this.l1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(99, 87);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(99, 23);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// Statusdialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(312, 114);
			this.ControlBox = false;
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.l1);
			this.Controls.Add(this.pBImport);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Statusdialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte Warten...";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
