/*
 * Modal birthday reminder window that shows a GeburtstageSuchPanel in the top 570x600 area and a
 * close button below it. It holds no data of its own. Both the button and the Escape key end the
 * dialog by setting DialogResult to Cancel, which closes a form shown with ShowDialog and returns
 * that result to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Zusammenfassung für GeburtstageErinnerungsDialog.
	/// </summary>
	public class GeburtstageErinnerungsDialog : ZephirBaseDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private IContainer components;

		private GeburtstageSuchPanel geburtstageSuchPanel1;
		private System.Windows.Forms.Button buSchließen;


		public GeburtstageErinnerungsDialog()
		{
			// Pflichtaufruf für Windows.Forms-Klassenzusammensetzungs-Designer unterstützung
			InitializeComponent();
		}


		#region Ereignisroutinen
		private void buSchließen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel; // Eigendlich könnte das Fenster einfach so geschlossen werden...
		}
		#endregion

		/// <summary>
		/// KeyPreview is switched on in InitializeComponent, so this form-level handler also
		/// receives Escape while a control inside the panel has focus.
		/// </summary>
		private void GeburtstageErinnerungsDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Escape) 
				DialogResult = DialogResult.Cancel;
		}

		#region vom Windows Form-Designer generierter Code
		/// <summary>
		/// Bereinigende Methode für Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call, not on the finalizer path
			// where disposing is false.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		///  Erforderliche Methode für die Untersützung des Designers. 
		///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeburtstageErinnerungsDialog));
			this.buSchließen = new System.Windows.Forms.Button();
			this.geburtstageSuchPanel1 = new GeburtstageSuchPanel();
			this.SuspendLayout();

			this.buSchließen.Location = new System.Drawing.Point(464, 600);
			this.buSchließen.Name = "buSchließen";
			this.buSchließen.Size = new System.Drawing.Size(75, 23);
			this.buSchließen.TabIndex = 0;
			this.buSchließen.Text = "Schließen";
			this.buSchließen.Click += new System.EventHandler(this.buSchließen_Click);
			this.geburtstageSuchPanel1.Location = new System.Drawing.Point(0, 0);
			this.geburtstageSuchPanel1.Name = "geburtstageSuchPanel1";
			this.geburtstageSuchPanel1.Size = new System.Drawing.Size(570, 600);
			this.geburtstageSuchPanel1.TabIndex = 1;
			// 
			// GeburtstageErinnerungsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(570, 631);
			this.Controls.Add(this.geburtstageSuchPanel1);
			this.Controls.Add(this.buSchließen);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "GeburtstageErinnerungsDialog";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Erinnerung an Geburtstage";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GeburtstageErinnerungsDialog_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
