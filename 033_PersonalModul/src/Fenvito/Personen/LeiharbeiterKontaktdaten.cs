/*
 * Adapts a Leiharbeiter to the Kontaktdaten contract, so code that works with contact data can
 * read and edit a temporary worker's details. The wrapped Leiharbeiter is the only state. Every
 * property forwards straight to it, so writes change that object at once and reads always show its
 * current values. Some names differ between the two types: Mobil maps to Handy, Telefon to Tel,
 * TelefonVorw to Vorw and Nachname to Name.
 */
namespace Fenvito.Personen
{
    using PersonalModul;
    using WindowsControlLibrary;
    using WindowsControlLibrary.AnschriftControls;

    public class LeiharbeiterKontaktdaten : Kontaktdaten
    {
        /// <summary>
        /// The wrapped worker that every property reads from and writes to; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private Leiharbeiter gp;

        public LeiharbeiterKontaktdaten(Leiharbeiter gp)
        {
            this.gp = gp;
        }

        public override string Email
        {
            get
            {
                return this.gp.Email;
            }
            set
            {
                this.gp.Email = value;
            }
        }

        public override string Fax
        {
            get
            {
                return this.gp.Fax;
            }
            set
            {
                this.gp.Fax = value;
            }
        }

        public override string FaxVorw
        {
            get
            {
                return this.gp.FaxVorw;
            }
            set
            {
                this.gp.FaxVorw = value;
            }
        }

        /// <summary>
        /// Read-only here; the returned Anschrift comes straight from the worker, so any change
        /// made to it acts on that worker.
        /// </summary>
        public override Anschrift Anschrift
        {
            get
            {
                return this.gp.Anschrift;
            }
        }

        public override string Mobil
        {
            get
            {
                return this.gp.Handy;
            }
            set
            {
                this.gp.Handy = value;
            }
        }

        public override string MobilVorw
        {
            get
            {
                return this.gp.HandyVorw;
            }
            set
            {
                this.gp.HandyVorw = value;
            }
        }

        public override string Nachname
        {
            get
            {
                return this.gp.Name;
            }
        }

        /// <summary>
        /// The worker's number is converted to text on every read, and there is no setter, so this
        /// adapter cannot change the number.
        /// </summary>
        public override string Nummer
        {
            get
            {
                return this.gp.Nummer.ToString();
            }
        }

        public override string Telefon
        {
            get
            {
                return this.gp.Tel;
            }
            set
            {
                this.gp.Tel = value;
            }
        }

        public override string TelefonVorw
        {
            get
            {
                return this.gp.Vorw;
            }
            set
            {
                this.gp.Vorw = value;
            }
        }

        public override string Vorname
        {
            get
            {
                return this.gp.Vorname;
            }
        }

        public override string VollName
        {
            get
            {
                return this.gp.VollName;
            }
        }
    }
}
