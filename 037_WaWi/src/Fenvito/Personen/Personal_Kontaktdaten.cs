/*
 * Exposes a business partner through Kontaktdaten by forwarding every property to the wrapped
 * Geschäftspartner, so setters change that object directly and nothing is saved here.
 */
namespace Fenvito.Personen
{
    public class GeschäftspartnerKontaktdaten : Kontaktdaten
    {
        private GeschäftspartnerModul.Geschäftspartner gp;

        /// <summary>
        /// gp is not checked, so passing null makes every later property access throw.
        /// </summary>
        public GeschäftspartnerKontaktdaten(GeschäftspartnerModul.Geschäftspartner gp)
        {
            this.gp = gp;
        }

        /// <summary>
        /// Read-only: the partner's number is converted to text, and VollName below returns the
        /// company name.
        /// </summary>
        public override string Nummer
        {
            get { return gp.Nummer.ToString(); }
        }

        public override WindowsControlLibrary.AnschriftControls.Anschrift Anschrift
        {
            get { return gp.Anschrift; }
        }

        public override string VollName
        {
            get { return gp.Firmenname; }
        }

        public override string Telefon
        {
            get { return gp.Telefon; }
            set { gp.Telefon = value; }
        }

        public override string TelefonVorw
        {
            get { return gp.TelefonVorw; }
            set { gp.TelefonVorw = value; }
        }

        public override string Fax
        {
            get { return gp.Fax; }
            set { gp.Fax = value; }
        }

        public override string FaxVorw
        {
            get { return gp.FaxVorw; }
            set { gp.FaxVorw = value; }
        }

        public override string Mobil
        {
            get { return gp.Mobil; }
            set { gp.Mobil = value; }
        }

        public override string MobilVorw
        {
            get { return gp.MobilVorw; }
            set { gp.MobilVorw = value; }
        }

        public override string Email
        {
            get { return gp.Email; }
            set { gp.Email = value; }
        }
    }
}
