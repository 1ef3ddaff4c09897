/*
 * Shows the graphic evaluation of a calculation in a dialog. The constructor first builds the
 * controls. Only when a current user is logged in does it make the window resizable, turn it into
 * a close-only view, set a caption from the calculation and pass the calculation to the embedded
 * graphic control. Without a current user, the dialog keeps its designer defaults and the graphic
 * control is not initialized.
 */
using System.ComponentModel;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using WindowsControlLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;


namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Dialog, um die Grafik der KalkulationGeschäftsprozess anzuzeigen:
	/// </summary>
	public class GrafikAuswertungDialog : FenvitoDialog
	{

		#region Membervariablen
		private System.ComponentModel.Container components = null;
		private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung ucGrafik;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Erzeugen des Dialoges
		/// </summary>
		/// <param name="kalkulation">Kalkulation</param>
		public GrafikAuswertungDialog(Kalkulation.Kalkulation kalkulation)
		{
			
			// This must run before the user check because it creates ucGrafik, which Init is
			// called on further down.
			InitializeComponent();


            if (Benutzerverwaltung.User.Current != null)
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                // Hiding OK and renaming the cancel button leaves a single way to close the
                // dialog.
                OkButton.Visible = false;
                AbbrechenButton.Text = Sprachtools.Translate("Schließen");

                // The caption shows the date and editor only when both are present; otherwise it
                // falls back to the technology name.
                if (kalkulation.ZuletztKalkAm != null && kalkulation.Bearbeiter != null)
                {
                    Text = Sprachtools.Translate("Kalkulation vom: {0} durch: {1}",
                      kalkulation.ZuletztKalkAm.Date.ToShortDateString(),
                      kalkulation.Bearbeiter.VollName);
                }
                else
                {
                    Text = Sprachtools.Translate("Kalkulation der Technologie: {0}", kalkulation.AktuelleTechnologie.Bezeichnung);
                }
                ucGrafik.Init(kalkulation);
            }
		}
		#endregion

		#region private-Methoden
		/// <summary>
		/// Bereinigen der aktuellen Ressourcen.
		/// </summary>
		/// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

		}


		#region InitializeComponent()
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht
		/// mit dem Codeeditor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucGrafik = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung();
			this.SuspendLayout();
			// 
			// ucGrafik
			// 
			this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucGrafik.Location = new System.Drawing.Point(0, 0);
			this.ucGrafik.Name = "ucGrafik";
			this.ucGrafik.Size = new System.Drawing.Size(1010, 484);
			this.ucGrafik.TabIndex = 1001;
			// 
			// GrafikAuswertungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1010, 527);
			this.Controls.Add(this.ucGrafik);
			this.Name = "GrafikAuswertungDialog";
			this.Text = "GrafikAuswertungDialog";
			this.Controls.SetChildIndex(this.ucGrafik, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
