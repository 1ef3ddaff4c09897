using WindowsControlLibrary.Base;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.BaseGUI 
{
	/// <summary>
	/// Zeigt einen Dialog an, in dem der Benutzer eine Schrittweite für die
	/// Positionsnummern eingeben kann.
	/// </summary>
	public class PositionenNummerierenDlg : ZephirDialog
	{
		#region Windows Form Designer generated code    
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private IntegerTextBox tbSchrittweite;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		

		/// <summary>
		/// Konstruktor. 
		/// </summary>
		/// <returns></returns>
		public PositionenNummerierenDlg() 
		{
			// Controls must exist before the saved step width can be written into the box.
			InitializeComponent();
			
			WaWiEinrichtung.WaWiEinrichtung wawi=WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();

			// Starts from the step width stored in the settings; the box allows 0 to 10000, at
			// most 5 digits.
			tbSchrittweite.Value=wawi.PositionsnummernSchrittweite;
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung - 
		/// der Inhalt der Methode mit dem Code-Editor ändern.
		/// </summary>
		private void InitializeComponent() 
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSchrittweite = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 40);
			this.label1.TabIndex = 2;
			this.label1.Text = "Bitte geben Sie die Schrittweite an, nach der nummeriert werden soll:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSchrittweite
			// 
			this.tbSchrittweite.BackColor = System.Drawing.SystemColors.Window;
			this.tbSchrittweite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSchrittweite.Location = new System.Drawing.Point(16, 64);
			this.tbSchrittweite.MaxLength = 5;
			this.tbSchrittweite.MaxValue = 10000;
			this.tbSchrittweite.MinValue = 0;
			this.tbSchrittweite.Name = "tbSchrittweite";
			this.tbSchrittweite.Size = new System.Drawing.Size(100, 21);
			this.tbSchrittweite.TabIndex = 5;
			// 
			// PositionenNummerierenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(306, 143);
			this.Controls.Add(this.tbSchrittweite);
			this.Controls.Add(this.label1);
			this.Name = "PositionenNummerierenDlg";
			this.Text = "Positionen neu nummerieren";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.tbSchrittweite, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Die aktuelle Schrittweite, nach der nummeriert werden soll.
		/// </summary>
		public int Schrittweite
		{
			get
			{
				// Returns whatever is in the box; 0 is allowed by the box limits.
				return tbSchrittweite.Value;
			}
			set
			{
				tbSchrittweite.Value=value;
			}
		}
	}
}
