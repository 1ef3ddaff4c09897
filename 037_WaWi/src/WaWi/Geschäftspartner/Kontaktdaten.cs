/*
 * Adapts a business partner to the contact-data base class. Every property forwards straight to
 * the wrapped partner, so setters change the partner itself. Number, address and full name are
 * read-only, and the full name is the partner's company name.
 */
using WindowsControlLibrary.AnschriftControls;
using Fenvito.Personen;

namespace WaWi.Geschäftspartner
{
    public class GeschäftspartnerKontaktdaten : Kontaktdaten
    {
        private Geschäftspartner gp;

        /// <summary>
        /// Each property reads the stored partner on access, so it must be non-null before any
        /// property is used.
        /// </summary>
        public GeschäftspartnerKontaktdaten(Geschäftspartner gp) {
            this.gp = gp;
        }

        /// <summary>
        /// Converts the partner number to text on each read.
        /// </summary>
        public override string Nummer => gp.Nummer.ToString();

        public override Anschrift Anschrift => gp.Anschrift;

        public override string VollName => gp.Firmenname;

        public override string Telefon { get => gp.Telefon; set => gp.Telefon = value; }
        public override string TelefonVorw { get => gp.TelefonVorw; set => gp.TelefonVorw = value; }
        public override string Fax { get => gp.Fax; set => gp.Fax = value; }
        public override string FaxVorw { get => gp.FaxVorw; set => gp.FaxVorw = value; }
        public override string Mobil { get => gp.Mobil; set => gp.Mobil = value; }
        public override string MobilVorw { get => gp.MobilVorw; set => gp.MobilVorw = value; }
        public override string Email { get => gp.Email; set => gp.Email = value; }
    }
}
