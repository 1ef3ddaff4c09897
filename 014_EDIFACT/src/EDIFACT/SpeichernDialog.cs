/*
 * Asks for a profile name: the constructor puts the given name into the text box and selects all
 * of it so typing replaces it, and ProfilName returns whatever the box holds when read.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace EDIFACT
{
	public class SpeichernDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Form-Eigenschaften
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilName;
		#endregion

		public SpeichernDialog(string name)
		{
			InitializeComponent();
			this.tbProfilName.Text = name;
			this.tbProfilName.SelectAll();
		}
		
		public string ProfilName
		{
			// The value is read live from the text box rather than stored at close, so it reflects
			// the last edit, including an empty string.
			get{return tbProfilName.Text;}
		}

		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbProfilName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// tbProfilName
			// 
			this.tbProfilName.Location = new System.Drawing.Point(24, 104);
			this.tbProfilName.Name = "tbProfilName";
			this.tbProfilName.Size = new System.Drawing.Size(312, 21);
			this.tbProfilName.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 23);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Namen für das Profil eingeben";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SpeichernDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 247);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbProfilName);
			this.Name = "SpeichernDialog";
			this.Text = "Profil speichern";
			this.Controls.SetChildIndex(this.tbProfilName, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
