/*
 * Turns an article picker into one whose search opens an article form dialog and takes the chosen
 * variant as the current article. Suchen picks its search text from the number box or the
 * description control, and falls back to the first description field of the selection dialog that
 * hosts the picker. After a confirmed choice it may offer to use a customer catalog entry's number
 * and description. It returns true only when that dialog ends with OK.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Stammdaten;
using BaseControlLibrary;
using KundenkatalogModul;
using BelegeModul;
using Belege;
using DatenbankModul;
using FirmenCommon;


namespace ArtikelModul
{
    public class FremdleistungsPicker : ArtikelPicker
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)error).BeginInit();
            this.SuspendLayout();
            // 
            // FremdleistungsPicker
            // 
            this.Name = "FremdleistungsPicker";
            ((System.ComponentModel.ISupportInitialize)error).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       
        public FremdleistungsPicker()
        {
            this.InitializeComponent();
        }


        protected override bool Suchen()
        {
            string suchstring;
            bool suchenNachBezeichnung;
            // With no description control, or while focus is inside this picker, the search runs
            // on the number text rather than the description.
            if (this.bezeichnungsControl == null || base.ContainsFocus)
            {
                suchstring = this.tbNummer.Text;
                suchenNachBezeichnung = false;
            }
            else
            {
                suchstring = this.bezeichnungsControl.Text;
                suchenNachBezeichnung = true;
            }

            try
            {
                // The picker is expected four parent levels below the selection dialog; if that
                // chain breaks, the exception is swallowed and the search text stays as it was.
                BelegeModul.ArtikelAuswahlDialog auswahlDialog = this.Parent.Parent.Parent.Parent as BelegeModul.ArtikelAuswahlDialog;
                if (suchstring == "" && auswahlDialog.tbBez1.Text != "")
                    suchstring = auswahlDialog.tbBez1.Text;
            }
            catch { }


            // No current article gives 0 as the base article ID.
            int idBasisArtikel = this.Artikel == null ? 0 : this.Artikel.BasisArtikel.ID;

            using (ArtikelFormular se = new ArtikelFormular(true, suchstring, "", suchenNachBezeichnung, true, idBasisArtikel, FilterTyp, true))
            {
                if (se.ShowDialog(this) == DialogResult.OK)
                {
                    var neuerArtikel = se.GewählteVariante;
                    // Only the first catalog entry found is offered, and only when catalog input
                    // is allowed.
                    if (KundenkatalogVerwenden == KundenkatalogModul.KundenkatalogVerwenden.AlsEingabeZulassen && neuerArtikel != null)
                    {
                        List<KundenkatalogModul.Kundenkatalog> katalogArtikel = KundenkatalogModul.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, neuerArtikel, null, true);
                        if (katalogArtikel.Count > 0 && MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll die Artikelnummer des Kundenkatalogs {0} verwendet werden?", new object[] { katalogArtikel[0].Nummer }), WindowsControlLibrary.Globalization.Sprachtools.Translate("Kundenkatalogartikel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            kundenkatalog = katalogArtikel[0];
                            tbNummer.Text = kundenkatalog.Nummer;
                            tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
                        }
                        else
                        {
                            // Runs when no entry is found or the user answers No.
                            kundenkatalog = null;
                        }
                    }

                    base.Artikel = neuerArtikel;
                    return true;
                }
            }
            // Cancelling the dialog leaves the current article unchanged.
            return false;

        }
    }
}
