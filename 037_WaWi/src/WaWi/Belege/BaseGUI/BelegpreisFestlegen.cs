/*
 * Dialog that asks how a changed document price should be applied, offering three radio buttons.
 * The caller shows it and then reads BelegPreisÄnderungsMethode to get the chosen method.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.BaseGUI
{
	public class BelegpreisFestlegen : FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoRadioButton raBelegrabatt;
		private WindowsControlLibrary.FenvitoRadioButton raPositionsrabatt;
		private WindowsControlLibrary.FenvitoRadioButton raPositionseinzelpreise;

		public BelegpreisFestlegen()
		{
			InitializeComponent();
			// Without a current user the constructor returns before preselecting, so designer
			// instances open with no option checked.
			if (User.Current == null) return; //wichtig für den Designer
			this.raBelegrabatt.Checked = true;
		}

		public BelegPreisÄnderungsMethode BelegPreisÄnderungsMethode
		{
			get
			{
				// The options are tested in a fixed order and the first checked one wins.
				if (this.raBelegrabatt.Checked)
					return BelegPreisÄnderungsMethode.Belegrabatt;
				else if (this.raPositionseinzelpreise.Checked)
					return BelegPreisÄnderungsMethode.PositionseinzelpreiseÄndern;
				else if (this.raPositionsrabatt.Checked)
					return BelegPreisÄnderungsMethode.Positonsrabatt;
				// Fallback when no option is checked, such as the designer path above, so the
				// getter always yields a method.
				return BelegPreisÄnderungsMethode.Belegrabatt;
			}
		}

		private void raOption_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.raBelegrabatt = new WindowsControlLibrary.FenvitoRadioButton();
			this.raPositionsrabatt = new WindowsControlLibrary.FenvitoRadioButton();
			this.raPositionseinzelpreise = new WindowsControlLibrary.FenvitoRadioButton();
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
