/*
 * Shows the cost chart of one calculation in a resizable dialog. The constructor builds the
 * designer layout and hides OK, so the renamed cancel button is the only way to close. It then
 * sets a title from the calculation and passes the calculation to the embedded
 * KalkulationGrafikAuswertung through Init, which builds the curves.
 */
namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Sicherheit;


	/// <summary>
	/// Zusammenfassung für KalkulationGrafikDialog.
	/// </summary>
	[SecurityAttribute(Bereich.None)]
	public class KalkulationGrafikDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private KalkulationGrafikAuswertung ucGrafik;

		public KalkulationGrafikDialog(Kalkulation kalkulation):base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Without a logged-in user the dialog keeps its designer title and an empty chart.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			FormBorderStyle = FormBorderStyle.Sizable;
			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
			// If both the last calculation date and the editor are set, the title shows them;
			// otherwise it names the calculation's current technology.
			if (kalkulation.ZuletztKalkAm != null && kalkulation.Bearbeiter != null) 
				this.Text = Sprachtools.Translate("Kalkulation vom: {0} durch: {1}", kalkulation.ZuletztKalkAm.Date.ToShortDateString(), kalkulation.Bearbeiter.VollName);
			else 
				this.Text = Sprachtools.Translate("Kalkulation der Technologie: {0}", kalkulation.AktuelleTechnologie.Bezeichnung);

			ucGrafik.Init(kalkulation);
		}
		
		#region Component Designer generated code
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
		
		private void InitializeComponent()
		{
			this.ucGrafik = new KalkulationGrafikAuswertung();
			this.SuspendLayout();
			// 
			// ucGrafik
			// 
			this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucGrafik.Location = new System.Drawing.Point(0, 0);
			this.ucGrafik.Name = "ucGrafik";
			this.ucGrafik.Size = new System.Drawing.Size(1010, 487);
			this.ucGrafik.TabIndex = 1001;
			// 
			// KalkulationGrafikDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1010, 527);
			this.Controls.Add(this.ucGrafik);
			this.Name = "KalkulationGrafikDialog";
			this.Text = "KalkulationGrafikDialog";
			this.Controls.SetChildIndex(this.ucGrafik, 0);
			this.ResumeLayout(false);

		}
	}
}
