using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Der ÜberführungsMengeDlg ist ein Baustein für Dialoge, in denen eine Warenmenge abgefragt wird.
    /// </summary>
    public partial class ÜberführungsMengeDlg : ZephirBaseDialog
    {
        public decimal PosMenge;

        public decimal PosPreis;

        /// <summary>
        /// Die Maßeinheit, in der die Mengeangabe gemacht wird.
        /// </summary>
        public string PosEinheit = "";

        /// <summary>
        /// Die Währungseinheit, in der der Warenpreis angegeben ist.
        /// </summary>
        public string PosWährung = "";

        /// <summary>
        /// Der Warenpreis für die Einheit der Position.
        /// </summary>
        decimal preis;

        /// <summary>
        /// Die maximale Warenmenge.
        /// </summary>
        decimal maxMenge;

        /// <summary>
        /// Der maximale Warenpreis, das ist die maximale Warenmenge mit dem Warenpreis multipliziert.
        /// </summary>
        decimal maxPreis;

        /// <summary>
        /// Der maximale Mengenprozentsatz, den der kalkulierte Mengenwert angeben kann.
        /// </summary>
        decimal maxProzent;

        /// <summary>
        /// Erzeugung des Dialoges ohne Parameter
        /// </summary>
        public ÜberführungsMengeDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Erzeugung des Dialoges; Parameter:
        /// </summary>
        /// <param name="MaxProzent">der maximale Prozentsatz der kalkulierten Mengen</param>
        /// <param name="MaxMenge">die maximale Warenmenge</param>
        /// <param name="Preis">der Warenpreis für eine Mengeneinheit</param>
        /// <param name="StartMenge">die dflt-Menge</param>
        public ÜberführungsMengeDlg(decimal MaxProzent, decimal MaxMenge, decimal Preis, decimal StartMenge)
            : this()
        {
            // maxMenge, preis and maxProzent must be set before the Validated call below, which
            // reads all three.
            this.maxMenge = MaxMenge;
            this.preis = Preis;
            this.maxProzent = MaxProzent;
            dtbPosMenge.Value = StartMenge;
            // Fills price and percent from the start quantity, but maxPreis is still zero until
            // PostInit runs. Example: maxMenge 10, preis 2.5, maxProzent 100, start 4 gives price
            // 10 and percent 40.
            dtbPosMenge_Validated(dtbPosMenge, null);
        }

        /// <summary>
        /// Post-Initialisierung des Dialoges zur Aktualisierung der Hilfeanzeigen am Dialog.
        /// Die Verbindung zwischen den Hilfefeldern und den Mengenfeldern muss deshalb post-initialisiert werden,
        /// weil die Maßeinheiten im Dialog erst nachträglich gesetzt werden können.
        /// Durch Setzen der Eigenschaften PosEinheit und PosWährung durch den Aufrufer können diese verändert werden.
        /// </summary>
        public void PostInit()
        {
            ZephirEinrichtung ze = ZephirEinrichtung.GetEinrichtung();

            lbMaxMenge.Text = string.Format ("0 ... {0} {1}", maxMenge.ToString (ze.MengenangabenFormat), PosEinheit);
            dtbPosMenge.Format = ze.MengenangabenFormat;

            // maxPreis is set only here, and the price and percent handlers scale by it, so
            // PostInit must run before the user edits those fields. Example: preis 2.5 × maxMenge
            // 10 = 25.
            maxPreis = preis * maxMenge;
            lbMaxPreis.Text = string.Format ("0 ... {0} {1}", maxPreis.ToString (ze.WährungsangabenFormat), PosWährung);
            dtbPosPreis.Format = ze.WährungsangabenFormat;

            lbMaxProzent.Text = string.Format ("0 ... {0:n2} %", maxProzent);
        }

        /// <summary>
        /// Gibt die Warenmenge zurück, die zu überführen ist.
        /// </summary>
        public decimal ÜbfMenge
        {
            // Reads the text box directly, so it returns the value as last validated and clamped.
            get { return dtbPosMenge.Value; }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Toolkit.Next(this.ActiveControl);
            this.DialogResult = DialogResult.OK;
        }

        private void dtbPosPreis_Validated(object sender, EventArgs e)
        {
            // A zero maxPreis would divide by zero, so the other fields are then left unchanged.
            if (maxPreis != 0M)
            {
                // x is the fraction of the maximum price, 1.0 at full; e.g. a price of 10 out of
                // 25 gives 0.4, so quantity 4 of 10 and 40 percent.
                decimal x = dtbPosPreis.Value / maxPreis;
                decimal y = x * maxMenge;
                // A price above the maximum is cut back to the full price, full quantity and
                // maxProzent.
                if (y > maxMenge)
                {
                    x = 1.0M;
                    y = maxMenge;
                    dtbPosPreis.Value = preis * maxMenge;
                }
                dtbPosMenge.Value = y;
                dtbPosMengePrz.Value = x * maxProzent;
            }
        }

        private void dtbPosMenge_Validated(object sender, EventArgs e)
        {
            // A zero maxMenge would divide by zero in the percent step, so nothing is
            // recalculated.
            if (maxMenge != 0M)
            {
                if (dtbPosMenge.Value > maxMenge)
                {
                    dtbPosMenge.Value = maxMenge;
                }
                dtbPosPreis.Value = dtbPosMenge.Value * preis;
                dtbPosMengePrz.Value = dtbPosMenge.Value * maxProzent / maxMenge;
            }
        }

        private void dtbPosMengePrz_Validated(object sender, EventArgs e)
        {
            // prz is the fraction of the maximum, at most 1.0; e.g. 25 of maxProzent 100 gives
            // 0.25, so quantity 2.5 of 10.
            decimal prz;
            if (dtbPosMengePrz.Value > maxProzent)
            {
                prz = 1.0M;
                dtbPosMengePrz.Value = maxProzent;
            }
            else if (maxProzent != 0M)
            {
                prz = dtbPosMengePrz.Value / maxProzent;
            }
            else
            {
                // A zero maxProzent would divide by zero, so the other fields are left unchanged.
                return;
            }
            dtbPosMenge.Value = maxMenge * prz;
            dtbPosPreis.Value = maxPreis * prz;
        }
    }
}
