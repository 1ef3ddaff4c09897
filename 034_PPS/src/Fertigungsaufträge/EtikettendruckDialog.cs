/*
 * Asks how many labels to print for a production order and what quantity each label carries,
 * showing the order's target quantity read-only; callers read the answers from AnzahlEtiketten and
 * MengePro.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge
{
    public partial class EtikettendruckDialog : ZephirBaseDialog
    {
        public EtikettendruckDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            User us = User.Current;
        }

        /// <summary>
        /// Starts with one label that holds the full target quantity, which also becomes the
        /// per-label maximum; without an order the designer defaults remain.
        /// </summary>
        public EtikettendruckDialog(Fertigungsauftrag fa) : this()
        {
            if (fa != null)
            {
                ucSollmenge.WertEinheit = fa.Sollmenge;
                tbAnzahl.Value = 1;
                tbMenge.Value = tbMenge.MaxValue = fa.Sollmenge.Wert;
            }
        }

        public int AnzahlEtiketten
        {
            get
            {
                return tbAnzahl.Value;
            }
        }

        public decimal MengePro
        {
            get
            {
                return tbMenge.Value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
    }
}
