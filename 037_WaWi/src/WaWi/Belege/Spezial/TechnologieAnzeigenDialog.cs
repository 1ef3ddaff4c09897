/*
 * Read-only dialog that shows a production article's technology data. The article constructor
 * turns the cancel button into a close button and hides OK. It then loads a PPS control by type
 * name, swaps it into the placeholder panel, fills it with the article and locks it against
 * editing.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;

namespace WaWi.Belege.Spezial
{
	public class TechnologieAnzeigenDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        #region Constructor, Dispose
        public TechnologieAnzeigenDialog()
		{
			InitializeComponent();
		}


        public TechnologieAnzeigenDialog(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
        {
            InitializeComponent();

            buAbbrechen.Text = Sprachtools.Translate("Schließen");
            buOK.Visible = false;

            Basisartikel = basisartikel;
            if (ucTechnologie == null)
            {
                // ... den Steuerungscontrol laden, aber nur, wenn diese Technologiecontrols nicht schon anderweitig im Formular vorkommen
                if (!gbTechnologie.Contains((Control)ucTechnologie))
                {
                    // Created by type name at runtime; a null result leaves panelDummy in place
                    // and nothing is loaded.
                    Control c = (Control)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Produktionsartikel.ProdArtikelControl");
                    if (c != null)
                    {
                        // Docked to fill so it takes the whole area the placeholder held.
                        c.Dock = System.Windows.Forms.DockStyle.Fill;
                        ObjectSupport.SwapControls(panelDummy, c);
                        // The cast throws InvalidCastException if the loaded control does not
                        // implement IPPSControl.
                        ucTechnologie = (WaWi.Artikel.Artikelstamm.IPPSControl)c;
                    }
                }
                // ... und die Daten in den Technologiecontrol laden
                if (ucTechnologie != null && Basisartikel != null && Basisartikel.ArtikelTyp == WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel)
                {
                    ucTechnologie.LadenDaten(Basisartikel);
                    ucTechnologie.Protected = true;
                }
            }
        }

        protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Designer generated code
        /// <summary>
        /// Stays null when loading fails, which the check before LadenDaten relies on.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.IPPSControl ucTechnologie = null;

        private WaWi.Artikel.Artikelstamm.BasisArtikel Basisartikel = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbTechnologie;
        private System.Windows.Forms.Panel panelDummy;

		private void InitializeComponent()
		{
			this.gbTechnologie = new System.Windows.Forms.GroupBox();
			this.panelDummy = new System.Windows.Forms.Panel();
			this.buttonPanel.SuspendLayout();
			this.gbTechnologie.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(712, 6);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(631, 6);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 653);
			this.buttonPanel.Size = new System.Drawing.Size(799, 40);
			// 
			// gbTechnologie
			// 
			this.gbTechnologie.Controls.Add(this.panelDummy);
			this.gbTechnologie.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTechnologie.Location = new System.Drawing.Point(0, 0);
			this.gbTechnologie.Name = "gbTechnologie";
			this.gbTechnologie.Size = new System.Drawing.Size(799, 653);
			this.gbTechnologie.TabIndex = 1001;
			this.gbTechnologie.TabStop = false;
			this.gbTechnologie.Text = "Technologie";
			// 
			// panelDummy
			// 
			this.panelDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDummy.Location = new System.Drawing.Point(3, 17);
			this.panelDummy.Name = "panelDummy";
			this.panelDummy.Size = new System.Drawing.Size(793, 633);
			this.panelDummy.TabIndex = 0;
			// 
			// TechnologieAnzeigenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(799, 693);
			this.Controls.Add(this.gbTechnologie);
			this.Name = "TechnologieAnzeigenDialog";
			this.Text = "Technologie anzeigen";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbTechnologie, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbTechnologie.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
