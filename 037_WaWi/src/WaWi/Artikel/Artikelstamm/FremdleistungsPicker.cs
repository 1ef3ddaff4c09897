using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	public class FremdleistungsPicker : ArtikelPicker
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FremdleistungsPicker() : base()
		{	
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Wenn man nicht am Login angemeldet ist, darf man ganz normale im Code erstelle
			// Controls nicht mehr mit Binding auf Datenbankwerte starten.
			if(User.Current==null) return;
		}

        /// <summary>
        /// Zeigt das Artikelsuchen-Formular an.
        /// </summary>
        protected override bool Suchen()
        {
            string artikelsuche;
            bool NachBezeichnungsControl;
            // Once focus has left the picker, the search starts from the linked description
            // control's text and the dialog is told to search by description.
            if (bezeichnungsControl != null && !base.ContainsFocus)
            {
                artikelsuche = bezeichnungsControl.Text;
                NachBezeichnungsControl = true;
            }
            else
            {
                artikelsuche = tbNummer.Text;
                NachBezeichnungsControl = false;
            }
            // Wenn wir bereits nach einem Artikel über einen Fremdleistungspicker suchen übernehmen wir 
            // die Eingabe in das Bezeichnungsfeld auch wenn es nicht den Focus hatte
            try
            {
                // The picker is expected four parent levels below an ArtikelAuswahlDialog; if it
                // is not, d is null, the access throws and the empty catch leaves the search text
                // unchanged.
                WaWi.Belege.BaseGUI.ArtikelAuswahlDialog d = this.Parent.Parent.Parent.Parent as WaWi.Belege.BaseGUI.ArtikelAuswahlDialog;
                if (artikelsuche == "" && d.tbBez1.Text != "")
                {
                    artikelsuche = d.tbBez1.Text;
                }
            }
            catch
            { }
            // With no article set the value is 0; otherwise the dialog receives the base article's
            // ID so variants of it can be offered.
            int VarianteZuArtikelNr = Artikel == null ? 0 : Artikel.BasisArtikel.ID;

            using (ArtikelFormular af = new ArtikelFormular(true, artikelsuche, "", NachBezeichnungsControl,true,VarianteZuArtikelNr,this.FilterTyp, true))
            {
                if (af.ShowDialog(this) == DialogResult.OK)
                {
                    WaWi.Artikel.Artikelstamm.Artikel a = af.GewählteVariante;
                    //Kundenkatalogartikel
                    if(KundenkatalogVerwenden == WaWi.Artikel.Kundenkatalog.KundenkatalogVerwenden.AlsEingabeZulassen && a != null)
                    {
                        List<WaWi.Artikel.Kundenkatalog.Kundenkatalog> liste = WaWi.Artikel.Kundenkatalog.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, a, null, true);
                        // Only the first catalogue entry found is offered; declining clears any
                        // catalogue entry chosen earlier.
                        if (liste.Count > 0 && MessageBox.Show(this, "Soll die Artikelnummer des Kundenkatalogs {0} verwendet werden?".Translate(liste[0].Nummer), "Kundenkatalogartikel".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question)  == DialogResult.Yes)
                        {
                            kundenkatalog = liste[0];
                            // The number and description boxes show the customer's catalogue
                            // values while Artikel is still set to the chosen variant.
                            tbNummer.Text = kundenkatalog.Nummer;
                            tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
                        }
                        else
                        {
                            kundenkatalog = null;
                        }
                    }
                    // Artikel is set after the catalogue decision, so kundenkatalog already holds
                    // its final value whenever the new article is assigned.
                    Artikel = a;                                          
                    return true;
                }
            }
            // Returns false when the dialog is cancelled; Artikel and kundenkatalog then stay as
            // they were.
            return false;
        }

        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // FremdleistungsPicker
            // 
            this.Name = "FremdleistungsPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
