/*
 * Shows the graphical evaluation of one calculation in a resizable dialog that offers only a close
 * button. The constructor first builds the layout, then, when a current user exists, sets the
 * title from the calculation's date and editor or from its technology and hands the calculation to
 * the embedded evaluation control, which does the drawing.
 */
#region

using System.Drawing;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

#endregion

namespace PPS.Planung.Technologien.Kalkulation2
{
    public class KalkulationGrafikDialog : WindowsControlLibrary.FenvitoDialog
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung ucGrafik;

        #endregion

        #region Constructors and Destructors

        public KalkulationGrafikDialog(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            this.InitializeComponent();
            // Without a current user the constructor stops here, so the dialog keeps its designer
            // title and frame and the chart control never receives the calculation.
            if (Benutzerverwaltung.User.Current == null)
                return;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.OkButton.Visible = false;
            this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
            // If both the last calculation date and the editor are set, the title shows the date
            // and full name; otherwise it falls back to the technology's label, so
            // AktuelleTechnologie must then not be null.
            if (kalkulation.ZuletztKalkAm != null && kalkulation.Bearbeiter != null)
                this.Text = Sprachtools.Translate("Kalkulation vom: {0} durch: {1}",
                    kalkulation.ZuletztKalkAm.Date.ToShortDateString(), kalkulation.Bearbeiter.VollName);
            else
                this.Text = Sprachtools.Translate("Kalkulation der Technologie: {0}",
                    kalkulation.AktuelleTechnologie.Bezeichnung);
            // The calculation reaches the chart control only through this call; the dialog keeps
            // no reference of its own.
            this.ucGrafik.Init(kalkulation);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.
        /// </param>
        protected override void Dispose (bool disposing)
        {
            // components is disposed only on an explicit Dispose, since managed objects must not
            // be touched during finalisation.
            if (disposing && (components != null))
                {
                components.Dispose ();
                }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.ucGrafik = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung();
            // Layout is suspended while the control is configured and added, and resumed at the
            // end without forcing an immediate pass.
            this.SuspendLayout();
            // 
            // ucGrafik
            // 
            this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGrafik.Location = new System.Drawing.Point(0, 0);
            this.ucGrafik.Name = "ucGrafik";
            // This size matters only until docking applies; Fill makes the control take whatever
            // area the dialog leaves free.
            this.ucGrafik.Size = new System.Drawing.Size(1010, 487);
            this.ucGrafik.TabIndex = 1001;
            // 
            // KalkulationGrafikDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            // The client area is 40 pixels taller than the control's design size of 487.
            this.ClientSize = new System.Drawing.Size(1010, 527);
            this.Controls.Add(this.ucGrafik);
            this.Name = "KalkulationGrafikDialog";
            this.Text = "KalkulationGrafikDialog";
            // Index 0 makes the control dock last, so Fill takes only the space left after the
            // base dialog's other docked controls.
            this.Controls.SetChildIndex(this.ucGrafik, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
