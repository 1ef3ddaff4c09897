/*
 * Modeless progress window for one import step: a label names the step, a progress bar tracks it,
 * and a cancel button sets the public abbrechen flag after a confirmation. ProgressbarWerteSetzen
 * must be called before Schritt. It sets the bar's maximum to the transfer file's size in bytes
 * and picks the step size for the given record type code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using WindowsControlLibrary.Globalization;

namespace PrinoZa
{
	/// <summary>
	/// Zusammenfassung für Statusdialog.
	/// </summary>
	public class Statusdialog : Form
	{
		private ProgressBar pBImport;
		private System.Windows.Forms.Label l1;
		private Button buAbbrechen;
		private long max;
		private int inc;
		private long g;
		public bool abbrechen;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Statusdialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this);
		}

		public void UpdateTextBox(string text)
		{
			l1.Text = text;	
			this.l1.Update();
			this.buAbbrechen.Update();
		}
		public void ProgressbarWerteSetzen(string pfad, string t)
		{
			// Each code sets a fixed step size; a code not listed leaves inc at its previous
			// value, which is zero on a new dialog.
			if( t == "K")
			{
				this.inc = 84;
			}
			if( t == "A")
			{
				this.inc = 1164;
			}
			if( t == "AK")
			{
				this.inc = 142;
			}
			if( t == "KLP")
			{
				this.inc = 62;
			}
			if( t == "SP")
			{
				this.inc = 56;
			}
			if( t == "W")
			{
				this.inc = 38;
			}
			if( t == "S")
			{
				this.inc = 117;
			}
			if( t == "SLP")
			{
				this.inc = 132;
			}
			if(t == "L")
			{
				this.inc = 595;
			}
			if( t == "KU")
			{
				this.inc = 897;
			}
			if( t == "P")
			{
				this.inc = 932;
			}
			if( t == "ST")
			{
				this.inc = 60;
			}
			if( t == "SA")
			{
				this.inc = 331;
			}
			if( t == "Z")
			{
				this.inc = 143;
			}
			if( t == "B")
			{
				this.inc = 733;
			}
			if( t == "BP")
			{
				this.inc = 423;
			}
			if( t == "AS")
			{
				this.inc = 298;
			}
			FileInfo fi = new FileInfo(pfad);
			g = fi.Length;
			max = g;
			pBImport.Maximum = (int)max;
		}
		public void Schritt(int a, int d)
		{
			// Advances by the step size times a, and d is not used; for "SLP" and 500 records the
			// bar moves 132 × 500 = 66000. ProgressBar.Increment stops at Maximum.
			pBImport.Increment(this.inc * a);
		}
		public void Info(string pfad)
		{
			DirectoryInfo di = new DirectoryInfo(pfad);
			FileInfo[] fi = di.GetFiles("HWT*");
			foreach (FileInfo fit in fi)
			{
				// Adds to any total left from an earlier call; the step size then becomes the
				// average size of the matching files.
				g = fit.Length + g;
			}
			inc = (int)g / fi.Length;
			pBImport.Maximum = (int)g;
		}
		public void SetValue()
		{
			pBImport.Value = 0;
		}
		public void buAbbrechen_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this,Sprachtools.Translate("Sind Sie sicher, dass Sie den Import abbrechen möchten?"),
				Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				// Only sets the flag; it does not close the dialog or stop anything itself.
				this.abbrechen = true;
			}

		}
		private void Test()
		{
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
		}
		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
