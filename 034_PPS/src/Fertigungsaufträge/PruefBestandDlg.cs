/*
 * A yes/no dialog for a production order position that shows a message passed in by the caller and
 * publishes the quantity to produce in the public bedarf field. The constructor keeps the storage
 * location, message and incoming difference, and stores the difference twice so it can be restored
 * later. Ticking the check box recomputes available stock at the database's current time and
 * replaces both the message and bedarf. Unticking puts back the original message and difference.
 * The caller reads bedarf after the dialog closes.
 */
using PPS.Fertigungsaufträge;

namespace PPS.Fertigungsaufträge
{
    public partial class PruefBestandDlg : WindowsControlLibrary.Base.ZephirDialog
    {
        #region *******************************   Membervariablen   ****************************************

        WaWi.Artikel.Lagerverwaltung.LagerPlatz Lager;
        #endregion*****************
        string Meldung;
        FertigungsauftragPosition FAP;
        public decimal bedarf = 0;
        /// <summary>
        /// Holds the constructor's difference unchanged, so unticking the check box can undo
        /// whatever the tick computed into bedarf.
        /// </summary>
        private decimal OldBedarf;


        public PruefBestandDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public PruefBestandDlg(WaWi.Artikel.Lagerverwaltung.LagerPlatz lager, string meldung, decimal diff, FertigungsauftragPosition fap)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Lager = lager;
            this.Meldung = meldung;
            this.FAP = fap;
            this.bedarf = diff;
            this.OldBedarf = diff;

            WaWi.Artikel.Artikelstamm.Artikel Artikel = new WaWi.Artikel.Artikelstamm.Artikel(fap.WaWiArtikel.BasisArtikel);
            this.Text = Artikel.Bezeichnung;

            // The Cancel button acts as "No" and the OK button as "Yes", so the caller
            // distinguishes the answers by the dialog result.
            this.AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.S_Nein;
            this.OkButton.Text = WindowsControlLibrary.Globalization.Sprachtools.S_Ja;            
            this.tbMeldung.BackColor = System.Drawing.SystemColors.Control;
            this.tbMeldung.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tbMeldung.Text += meldung;


            this.cbAlleLager.CheckedChanged += cbAlleLager_CheckedChanged;
        }

        

        private void cbAlleLager_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.cbAlleLager.Checked)
            {
                // alle Lagerstände berücksichtigen
                System.Collections.Generic.List<WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung> belegungen = WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.LoadLagerplanungen(FAP.WaWiArtikel.ID, FAP.ID);
                WaWi.Artikel.Artikelstamm.Artikel artikel = new WaWi.Artikel.Artikelstamm.Artikel(FAP.WaWiArtikel.BasisArtikel, FAP.WaWiArtikel.ID);
                decimal bestand = WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.VerfügbarerLagerbestandAnDatum(FAP.WaWiArtikel.ID, Lager, WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(), 0, true, belegungen, null, true, true, true, true);
                // The target quantity minus available stock is capped at the target quantity. For
                // example, with a target of 10, stock of 4 gives 6, stock of -3 gives 13, which is
                // capped to 10, and stock of 12 gives -2.
                decimal diff = FAP.SollMenge.Wert - bestand;
                diff = diff > FAP.SollMenge.Wert ? FAP.SollMenge.Wert : diff;
                if (diff <= decimal.Zero)
                {
                    this.tbMeldung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Es gibt genügend Bestand an \"{0}\" im Lager: alle Lager.\r\nMöchten Sie aber trotzdem einen Unterauftrag für \"{0}\" erstellen?", !string.IsNullOrEmpty(artikel.Bezeichnung) ? artikel.Bezeichnung : artikel.Nummer);                       
                    // In this branch bedarf is zero or negative, for example -2, and not clamped
                    // to zero.
                    this.bedarf = diff;
                }
                else
                {
                    this.tbMeldung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Menge von \"{0}\" im Lager: alle Lagerbestände reichen für die Produktion nicht aus.\r\nMöchten Sie die Differenz {1} {2} produzieren?", !string.IsNullOrEmpty(artikel.Bezeichnung) ? artikel.Bezeichnung : artikel.Nummer, diff.ToString("N2"), FAP.SollMenge.AktEinheit.ToString());
                    this.bedarf = diff;
                }
            }
            else
            {
                // Restores the message passed to the constructor rather than the text built from
                // it at construction.
                this.tbMeldung.Text = this.Meldung;
                this.bedarf = this.OldBedarf;
            }

        }

    }
}
