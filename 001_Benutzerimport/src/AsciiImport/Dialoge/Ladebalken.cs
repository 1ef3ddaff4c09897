/*
 * Shows a small top-most progress window whose bar advances one step on each Inkrementieren call,
 * with the action text above it. The counter aktschritt and the last action text persist between
 * calls: a new action text resets the bar, and reaching the step total wraps it back to zero. Each
 * call pumps pending messages and sets the wait cursor, which closing the form resets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AsciiImport.Base;
using FiBuModul;
using WindowsControlLibrary.Globalization;

namespace AsciiImport.Dialoge
{
	/// <summary>
	/// Anzeige des Ladevorgangs einzelner Dialoge
	/// </summary>
	public class Ladebalken : Form
	{
		private int aktschritt = 0;
		private System.ComponentModel.IContainer components;
		private ProgressBar pbLadebalkenEinzel;
		private Label lblLaden;

		private DateTime Zeit = new DateTime(2006, 1, 1, 0, 0, 0);
		private String Aktion = "";

		public Ladebalken()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Aktuellen Ladestatus inkrementieren
		/// <remarks>
		/// Erwartet als Parameter die Schrittanzahl sowie dessen Bezeichnung
		/// </remarks>
		/// </summary>
		public void Inkrementieren(int Schritte, string Aktion)
		{
			// The bar value and the step counter are reset when the action text changes.
			if (Aktion != this.Aktion)
			{
				this.pbLadebalkenEinzel.Value = 0;
				aktschritt = 0;
			}
			this.pbLadebalkenEinzel.Maximum = Schritte;
			this.lblLaden.Text = Sprachtools.Translate("{0}...", Aktion);
			// Repaints only when the counter is a multiple of 10, including 0 after a reset.
			if(aktschritt%10 == 0)this.Refresh();	// Refresh nur alle 10 Schritte
			if (Schritte > 0)
			{
				try
				{
					// With Schritte = 3, three calls leave the bar at 1, then 2, then 0, because
					// reaching 3 resets the counter.
					if (aktschritt < Schritte)
					{
						aktschritt++;
						this.pbLadebalkenEinzel.Value = aktschritt;
					}
					if (aktschritt >= Schritte)
					{
						this.pbLadebalkenEinzel.Value = 0;
						aktschritt = 0;
					}
				}
				catch(Exception)
				{
					this.pbLadebalkenEinzel.Value = 0;
					aktschritt = 0;
				}
			}
			this.Aktion = Aktion;
			// Lets the window repaint and respond while the caller keeps working on the same
			// thread.
			Application.DoEvents();
			MouseLoad(true);
		}

		/// <summary>
		/// Ladezustand auch auf den Mauszeiger übertragen
		/// </summary>
		/// <param name="Laden"></param>
		public void MouseLoad(bool Laden)
		{
			if (Laden)
				Cursor.Current = Cursors.WaitCursor;
			else
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Mausanzeige wird zurückgesetzt
		/// </summary>
		private void Ladebalken_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MouseLoad(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pbLadebalkenEinzel = new System.Windows.Forms.ProgressBar();
			this.lblLaden = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbLadebalkenEinzel
			// 
			this.pbLadebalkenEinzel.Location = new System.Drawing.Point(32, 40);
			this.pbLadebalkenEinzel.Name = "pbLadebalkenEinzel";
			this.pbLadebalkenEinzel.Size = new System.Drawing.Size(392, 12);
			this.pbLadebalkenEinzel.TabIndex = 0;
			// 
			// lblLaden
			// 
			this.lblLaden.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblLaden.Location = new System.Drawing.Point(40, 8);
			this.lblLaden.Name = "lblLaden";
			this.lblLaden.Size = new System.Drawing.Size(384, 23);
			this.lblLaden.TabIndex = 0;
			this.lblLaden.Text = "Lade Ressourcen...";
			this.lblLaden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Ladebalken
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 59);
			this.ControlBox = false;
			this.Controls.Add(this.lblLaden);
			this.Controls.Add(this.pbLadebalkenEinzel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Ladebalken";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bitte warten ...";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Ladebalken_Closing);
			this.ResumeLayout(false);
		}
	}
}
