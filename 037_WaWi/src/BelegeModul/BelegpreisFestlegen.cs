/*
 * Dialog that asks how a changed document price is to be applied. The caller reads
 * BelegPreisÄnderungsMethode, which maps whichever of the three radio buttons is checked to the
 * matching enum value.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace BelegeModul
{
	/// <summary>
	/// Zusammenfassende Beschreibung für BelegpreisFestlegen.
	/// </summary>
	public class BelegpreisFestlegen : ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		private ZephirLabel label1;
		private ZephirRadioButton raBelegrabatt;
		private ZephirRadioButton raPositionsrabatt;
		private ZephirRadioButton raPositionseinzelpreise;


		public BelegPreisÄnderungsMethode BelegPreisÄnderungsMethode
		{
			get { 
				if ( raBelegrabatt.Checked ) return BelegPreisÄnderungsMethode.Belegrabatt; 
				if ( raPositionseinzelpreise.Checked ) return BelegPreisÄnderungsMethode.PositionseinzelpreiseÄndern; 
				if ( raPositionsrabatt.Checked ) return BelegPreisÄnderungsMethode.Positonsrabatt; 

				// Reached only when no button is checked; the caller then gets the same value as
				// the constructor's preset.
				return BelegPreisÄnderungsMethode.Belegrabatt;
			}
		}

		public BelegpreisFestlegen()
		{
			InitializeComponent();
            // Preset so the property has a checked button to report even if the user picks
            // nothing.
            raBelegrabatt.Checked = true;
		}

        private void raOption_CheckedChanged(object sender, EventArgs e)
        {
        }

		#region Vom Windows Form-Designer generierter Code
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
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.raBelegrabatt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raPositionsrabatt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raPositionseinzelpreise = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(352, 48);
            this.label1.TabIndex = 1;
            this.label1.Text = "Der Belegpreis wurde geändert. Bitte wählen Sie eine Methode aus wie der neue Prei" +
                "s auf den Beleg angewendet werden soll:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raBelegrabatt
            // 
            this.raBelegrabatt.Location = new System.Drawing.Point(16, 64);
            this.raBelegrabatt.Name = "raBelegrabatt";
            this.raBelegrabatt.Size = new System.Drawing.Size(248, 24);
            this.raBelegrabatt.TabIndex = 2;
            this.raBelegrabatt.Text = "Als Belegrabatt";
            this.raBelegrabatt.CheckedChanged += new System.EventHandler(this.raOption_CheckedChanged);
            // 
            // raPositionsrabatt
            // 
            this.raPositionsrabatt.Location = new System.Drawing.Point(16, 96);
            this.raPositionsrabatt.Name = "raPositionsrabatt";
            this.raPositionsrabatt.Size = new System.Drawing.Size(248, 24);
            this.raPositionsrabatt.TabIndex = 2;
            this.raPositionsrabatt.Text = "Als Positionsrabatt";
            this.raPositionsrabatt.CheckedChanged += new System.EventHandler(this.raOption_CheckedChanged);
            // 
            // raPositionseinzelpreise
            // 
            this.raPositionseinzelpreise.Location = new System.Drawing.Point(16, 128);
            this.raPositionseinzelpreise.Name = "raPositionseinzelpreise";
            this.raPositionseinzelpreise.Size = new System.Drawing.Size(248, 24);
            this.raPositionseinzelpreise.TabIndex = 2;
            this.raPositionseinzelpreise.Text = "Positionseinzelpreise ändern";
            this.raPositionseinzelpreise.CheckedChanged += new System.EventHandler(this.raOption_CheckedChanged);
            // 
            // BelegpreisFestlegen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 231);
            this.Controls.Add(this.raBelegrabatt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.raPositionsrabatt);
            this.Controls.Add(this.raPositionseinzelpreise);
            this.Name = "BelegpreisFestlegen";
            this.Text = "Belegpreis geändert";
            this.Controls.SetChildIndex(this.raPositionseinzelpreise, 0);
            this.Controls.SetChildIndex(this.raPositionsrabatt, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.raBelegrabatt, 0);
            this.ResumeLayout(false);

        }
		#endregion


	}
}
