/*
 * Adapts a contact person to the Kontaktdaten base type by forwarding every overridden property to
 * the wrapped object. Address, names and function can only be read here. Phone, fax, mobile and
 * email values, with their dialling prefixes, can also be set, and the setters write straight into
 * the contact person. Callers that change them through this wrapper therefore change the wrapped
 * object itself.
 */
using WindowsControlLibrary.AnschriftControls;
using Fenvito.Personen;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
    public class AnsprechpartnerKontaktdaten : Kontaktdaten
    {
        #region - Membervariablen -
        /// <summary>
        /// The wrapped contact person; it is not checked for null, so a null passed to the
        /// constructor fails on the first property access.
        /// </summary>
        private Ansprechpartner gp;
        #endregion

        #region - Konstruktor -
        public AnsprechpartnerKontaktdaten(Ansprechpartner gp)
        {
            this.gp = gp; 
        }
        #endregion

        #region Overrides
        public override Anschrift Anschrift
        {
            get { return gp.Anschrift; }
        }

        public override string VollName
        {
            get { return gp.VollName; }
        }

        public override string Nachname
        {
            get { return gp.Nachname; }
        }

        public override string Vorname
        {
            get { return gp.Vorname; }
        }

        public override string Funktion
        {
            get { return gp.Funktion; }
        }

        public override string Telefon
        {
            get { return gp.Telefon; }
            set { gp.Telefon = value; }
        }

        /// <summary>
        /// The property names differ between the types: TelefonVorw maps to Vorw, and Mobil with
        /// MobilVorw map to Handy with HandyVorw.
        /// </summary>
        public override string TelefonVorw
        {
            get { return gp.Vorw; }
            set { gp.Vorw = value; }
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
            get { return gp.Handy; }
            set { gp.Handy = value; }
        }

        public override string MobilVorw
        {
            get { return gp.HandyVorw; }
            set { gp.HandyVorw = value; }
        }

        public override string Email
        {
            get { return gp.EMail; }
            set { gp.EMail = value; }
        }
        #endregion
    }
}
