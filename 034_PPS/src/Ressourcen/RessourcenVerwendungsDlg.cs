/*
 * A view-only dialog that shows the usage of one resource header id in an embedded usage control
 * and offers only a close button.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen
{
    public class RessourcenVerwendungsDlg : FenvitoDialog
    {
        private System.ComponentModel.IContainer components;
        private Ressourcenverwendungsnachweis ucRessVerwendung;

        public RessourcenVerwendungsDlg(Int32 ressheaderid)
        {
            this.InitializeComponent();
            // Nothing is chosen in this dialog, so OK is hidden and the cancel button is
            // relabelled to close it.
            buOK.Visible = false;
            this.buAbbrechen.Text = Sprachtools.Translate("Schließen");

            // Init runs after InitializeComponent because the usage control must exist before it
            // receives the id.
            ucRessVerwendung.Init(ressheaderid);
        }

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

        private void InitializeComponent()
        {
            this.ucRessVerwendung = new Ressourcenverwendungsnachweis();
            this.SuspendLayout();
            // 
            // ucRessVerwendung
            // 
            this.ucRessVerwendung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRessVerwendung.Location = new System.Drawing.Point(0, 0);
            this.ucRessVerwendung.Name = "ucRessVerwendung";
            this.ucRessVerwendung.Size = new System.Drawing.Size(432, 349);
            this.ucRessVerwendung.TabIndex = 0;
            // 
            // RessourcenVerwendungsDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(432, 349);
            this.Controls.Add(this.ucRessVerwendung);
            this.Name = "RessourcenVerwendungsDlg";
            this.Text = "Ressourcenverwendung";
            this.Controls.SetChildIndex(this.ucRessVerwendung, 0);
            this.ResumeLayout(false);

        }

    }
}
