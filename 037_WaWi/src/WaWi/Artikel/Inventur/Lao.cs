/*
 * Holds the data of one stock item behind ILagerObjekt: business partners, dates, price, quantity
 * and text attributes. Most properties read or write their own private field directly, and the
 * type does no database work and checks no values. The Geschäftspartner, HerstellerID and
 * LieferantID getters are derived from the Lieferant and Hersteller objects rather than from
 * fields of their own.
 */
using DatabaseLibrary;
using System;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
    public class Lao : ILagerObjekt
    {
        #region gekapselte membervariablen

        private ZephirDate einkaufsDatum;
        private ZephirDate herstellungsDatum;
        private ZephirDate verfallsDatum;
        private Lieferant lieferant;
        private Kunden verkaufskonsignationskunde;
        /// <summary>
        /// Sole source of HerstellerID, which is read from this object.
        /// </summary>
        private Lieferant hersteller;

        private bool towerausgelagert;

        /// <summary>
        /// Decimal, so prices and fractional quantities are kept exactly as assigned; no range is
        /// enforced.
        /// </summary>
        private decimal ekp;
        private decimal menge;

        private int etikettenProCharge;
        private int lagerplatzID;
        private int lieferantID;
        private int verkaufskonsignationskundeID;

        private string bemerkungen;
        private string bezeichnung;
        private string charge;
        private string serial;
        private string version;
        private string zeichnungsnummer;

        public Lieferant Hersteller
        {
            get { return hersteller; }
            set { hersteller = value; }
        }

        #endregion gekapselte membervariablen

        #region properties

        /// <summary>
        /// Returns the same Lieferant object under its Geschäftspartner type; it has no setter and
        /// is null while Lieferant is.
        /// </summary>
        public Geschäftspartner.Geschäftspartner Geschäftspartner
        {
            get { return lieferant; }
        }

        public Lieferant Lieferant
        {
            get { return lieferant; }
            set { lieferant = value; }
        }

        public Kunden Verkaufskonsignationskunde
        {
            get { return verkaufskonsignationskunde; }
            set { verkaufskonsignationskunde = value; }
        }

        public ZephirDate EinkaufsDatum
        {
            get { return einkaufsDatum; }
            set { einkaufsDatum = value; }
        }

        public ZephirDate HerstellungsDatum
        {
            get { return herstellungsDatum; }
            set { herstellungsDatum = value; }
        }

        public ZephirDate VerfallsDatum
        {
            get { return verfallsDatum; }
            set { verfallsDatum = value; }
        }

        public bool Towerausgelagert
        {
            get { return towerausgelagert; }
            set { towerausgelagert = value; }
        }

        public decimal EKP
        {
            get { return ekp; }
            set { ekp = value; }
        }

        public decimal Menge
        {
            get { return menge; }
            set { menge = value; }
        }

        public int EtikettenProCharge
        {
            get { return etikettenProCharge; }
            set { etikettenProCharge = value; }
        }

        public int HerstellerID
        {
            // Taken from the Hersteller object: its ID, or 0 when no Hersteller is set.
            get
            {
                if (hersteller != null)
                {
                    return hersteller.ID;
                }
                return 0;
            }
            set { }
        }

        public int LagerplatzID
        {
            get { return lagerplatzID; }
            set { lagerplatzID = value; }
        }

        public int LieferantID
        {
            get
            {
                // Read from the Lieferant object, not from a stored number: its ID, or 0 while
                // Lieferant is null.
                if (lieferant != null)
                {
                    return lieferant.ID;
                }
                return 0;
            }
            set { lieferantID = value; }
        }

        /// <summary>
        /// Kept apart from the Verkaufskonsignationskunde object; setting one does not change the
        /// other.
        /// </summary>
        public int VerkaufskonsignationskundeID
        {
            get { return verkaufskonsignationskundeID; }
            set { verkaufskonsignationskundeID = value; }
        }

        public string Bemerkungen
        {
            get { return bemerkungen; }
            set { bemerkungen = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        public string Serial
        {
            get { return serial; }
            set { serial = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Zeichnungsnummer
        {
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; }
        }

        #endregion properties
    }
}
