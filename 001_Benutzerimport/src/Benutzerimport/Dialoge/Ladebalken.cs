/*
 * Small always-on-top window with one progress bar and a caption, advanced by the loader once per
 * processed character. Inkrementieren sets the bar's range on every call and starts over when the
 * action text changes. It also lets pending window messages run, so the window repaints while the
 * caller keeps working on the UI thread. The wait cursor set there is reset when the window
 * closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// Zusammenfassung für Ladebalken.
	/// </summary>
	public class Ladebalken : System.Windows.Forms.Form
	{
		/// <summary>
		/// Der Aktuelle Schritt beim Höherzählen.
		/// </summary>
		private int aktschritt;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar pbLadebalkenEinzel;
		private System.Windows.Forms.Label lblLaden;
		private DateTime Zeit=new DateTime(2006, 1, 1, 0, 0, 0);
		private string Aktion="";
		public Ladebalken()
		{
			InitializeComponent();
			// Hooks closing so the cursor returns to the default.
			this.Closing += new CancelEventHandler(this.Ladebalken_Closing);
		}
		/// <summary>
		/// With schritte 120, the value climbs from 1 to 119, then reaches 120 and falls back to 0.
		/// </summary>
		public void Inkrementieren(int schritte, string aktion)
		{
			// A new action text starts the bar again from zero.
			if(aktion!=Aktion)
			{
				pbLadebalkenEinzel.Value=0;
				aktschritt=0;
			}
			pbLadebalkenEinzel.Maximum=schritte;
			lblLaden.Text=Sprachtools.Translate("{0}...", aktion);

			// Repaints only on every tenth step, including step 0, to limit redraws.
			if (aktschritt%10==0)
			{
				Refresh();
			}
			if (schritte > 0)
			{
				try
				{
					if (aktschritt < schritte)
					{
						aktschritt = aktschritt + 1;
						pbLadebalkenEinzel.Value = aktschritt;
					}
					if (aktschritt >= schritte)
					{
						pbLadebalkenEinzel.Value = 0;
						aktschritt = 0;
					}
				}
				catch (Exception)
				{
					// If setting Value fails, the bar is simply reset.
					pbLadebalkenEinzel.Value = 0;
					aktschritt = 0;
				}
			}
			Aktion=aktion;
			// Processes pending messages so the window updates during a long loop on the UI
			// thread.
			Application.DoEvents();
			MouseLoad(true);
		}
		/// <summary>
		/// Wird aufgerufen, wenn das Fenster geschlossen wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Ladebalken_Closing(object sender, CancelEventArgs e)
		{
			MouseLoad(false);
		}
		/// <summary>
		/// Changes the mouseimage to a working image (progress bar) or the
		/// default mouse image (arrow)
		/// </summary>
		/// <param name="laden">True if progress image need to be displayed</param>
		public void MouseLoad(bool laden)
		{
			if(laden)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			}
			else
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
		#region Vom Windows Form-Designer generierter Code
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

		private void InitializeComponent()
		{
			this.pbLadebalkenEinzel	= new System.Windows.Forms.ProgressBar();
			this.lblLaden			= new System.Windows.Forms.Label();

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
			this.lblLaden.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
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
			this.ResumeLayout(false);
		}
		#endregion
	}
}
