/*
 * Lets the user pick one of three report types by radio button. After the dialog closes, the
 * caller reads GewählterTyp, which maps the checked button to an Auswertungstyp value. The OK and
 * cancel buttons and buttonPanel come from the ZephirDialog base, and InitializeComponent only
 * repositions them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Dialog zur Auswahl des gewünschten Reports
	/// </summary>
	public class AuswertungDlg : ZephirDialog
	{
		/// <summary>
		/// All three buttons sit directly on the form, so Windows Forms lets only one of them be
		/// checked at a time.
		/// </summary>
		private System.Windows.Forms.RadioButton rbFahrtenbuch;
		private System.Windows.Forms.RadioButton rbKosten;
		private System.Windows.Forms.RadioButton rbSteuer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>Default-Konstruktor</summary>
		public AuswertungDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>Gibt den vom Benutzer gewünschten Bericht zurück</summary>
		public Logistik.Tools.Auswertungstyp GewählterTyp
		{
			get
			{
				// rbFahrtenbuch starts checked, so the throw is reached only if code unchecks all
				// three buttons.
				if(rbFahrtenbuch.Checked)
					return Logistik.Tools.Auswertungstyp.Fahrtenbuch; 
				else if(rbKosten.Checked)
					return Logistik.Tools.Auswertungstyp.Kosten; 
				else if(rbSteuer.Checked)
					return Logistik.Tools.Auswertungstyp.Steuerbetrachtung; 
				else
					throw new ArgumentException(Sprachtools.Translate("Kein gültiger Auswertungstyp übergeben."));
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// Runs whether or not disposing is true, so the inherited dialog's cleanup always
			// happens.
			base.Dispose( disposing );
		}


		#region Vom Designer generierter Code

		private void InitializeComponent()
		{
			this.rbFahrtenbuch = new System.Windows.Forms.RadioButton();
			this.rbKosten = new System.Windows.Forms.RadioButton();
			this.rbSteuer = new System.Windows.Forms.RadioButton();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(92, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(4, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 87);
			this.buttonPanel.Size = new System.Drawing.Size(178, 40);
			// 
			// rbFahrtenbuch
			// 
			this.rbFahrtenbuch.Checked = true;
			this.rbFahrtenbuch.Location = new System.Drawing.Point(8, 8);
			this.rbFahrtenbuch.Name = "rbFahrtenbuch";
			this.rbFahrtenbuch.Size = new System.Drawing.Size(164, 24);
			this.rbFahrtenbuch.TabIndex = 1001;
			this.rbFahrtenbuch.TabStop = true;
			this.rbFahrtenbuch.Text = "Fahrtenbuch";
			// 
			// rbKosten
			// 
			this.rbKosten.Location = new System.Drawing.Point(8, 32);
			this.rbKosten.Name = "rbKosten";
			this.rbKosten.Size = new System.Drawing.Size(164, 24);
			this.rbKosten.TabIndex = 1002;
			this.rbKosten.Text = "Kosten";
			// 
			// rbSteuer
			// 
			this.rbSteuer.Location = new System.Drawing.Point(8, 56);
			this.rbSteuer.Name = "rbSteuer";
			this.rbSteuer.Size = new System.Drawing.Size(164, 24);
			this.rbSteuer.TabIndex = 1003;
			this.rbSteuer.Text = "Steuer";
			// 
			// AuswertungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(178, 127);
			this.Controls.Add(this.rbSteuer);
			this.Controls.Add(this.rbKosten);
			this.Controls.Add(this.rbFahrtenbuch);
			this.Name = "AuswertungDlg";
			this.Text = "Auswertung";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.rbFahrtenbuch, 0);
			this.Controls.SetChildIndex(this.rbKosten, 0);
			this.Controls.SetChildIndex(this.rbSteuer, 0);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
