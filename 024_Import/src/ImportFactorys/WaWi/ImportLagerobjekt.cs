/*
 * Holds the values of a single stock item read during an import and hands them over through the
 * ILagerObjekt interface. Most properties store whatever is assigned in a private field and return
 * it unchanged, with no checks or conversions. The location object, the three dates, the business
 * partner, manufacturer and supplier objects and the manufacturer and supplier IDs are not stored:
 * their getters return null or 0 and assigned values are dropped. The customer object and the
 * customer ID are separate fields, so setting one leaves the other unchanged.
 */
using System;
using DatabaseLibrary;
using Import.ImportFactorys.WaWi;
using WaWi.Artikel.Serials;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Lagerverwaltung;

namespace Import.ImportFactorys.WaWi
{
    internal class ImportLagerobjekt : ILagerObjekt
    {
        /// <summary>
        /// Text fields start empty rather than null, so an item whose import leaves a column unset
        /// still reads as empty text; the setters below do not stop a later assignment of null.
        /// </summary>
        private string bemerkungen = "";
        private string bezeichnung = "";
        private string charge = "";
        /// <summary>
        /// Unlike the text fields, this reference starts as null until a customer is assigned.
        /// </summary>
        private Kunden verkaufskonsignationskunde;
        private bool towerausgelagert = false;
        private string serial = "";
        private string version = "";
        private string zeichnungsnummer = "";
        /// <summary>
        /// Numeric fields start at zero, which is what the getters return for any value the import
        /// never set.
        /// </summary>
        private decimal ekp = 0;
        private decimal menge = 0;
        private decimal vkp = 0;
        private int etikettenProCharge = 0;
        private int lagerplatzID = 0;
        private int verkaufskonsignationskundeID = 0;

        #region Implementation of ILagerObjekt

        /// <summary>
        /// Only LagerplatzID is kept and no LagerPlatz object is built from it here, so this read
        /// yields null whatever ID was stored.
        /// </summary>
        public LagerPlatz LagerplatzVgPos
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Reading any of the three dates gives null, and a value assigned to them is not retained.
        /// </summary>
        public ZephirDate EinkaufsDatum
        {
            get { return null; }
            set { }
        }

        public ZephirDate HerstellungsDatum
        {
            get { return null; }
            set { }
        }

        public ZephirDate VerfallsDatum
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Like the dates, the partner, manufacturer and supplier objects are not held here: writes
        /// have no effect and reads return null.
        /// </summary>
        public Geschäftspartner Geschäftspartner
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public Lieferant Hersteller
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public Lieferant Lieferant
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stored without looking at VerkaufskonsignationskundeID, so the object and the ID can
        /// point to different customers if they are set from different sources.
        /// </summary>
        public Kunden Verkaufskonsignationskunde
        {
            get
            {
                return verkaufskonsignationskunde;
            }
            set
            {
                verkaufskonsignationskunde = value;
            }
        }

        public bool Towerausgelagert
        {
            get
            {
                return towerausgelagert;
            }
            set
            {
                towerausgelagert = value;
            }
        }

        /// <summary>
        /// EKP, Menge and VKP take any decimal, including negative values, without rounding.
        /// </summary>
        public decimal EKP
        {
            get
            {
                return ekp;
            }
            set
            {
                ekp = value;
            }
        }

        public decimal Menge
        {
            get
            {
                return menge;
            }
            set
            {
                menge = value;
            }
        }

        public decimal VKP
        {
            get
            {
                return vkp;
            }
            set
            {
                vkp = value;
            }
        }

        public int EtikettenProCharge
        {
            get
            {
                return etikettenProCharge;
            }
            set
            {
                etikettenProCharge = value;
            }
        }

        /// <summary>
        /// Both HerstellerID and LieferantID read as 0 regardless of what was assigned.
        /// </summary>
        public int HerstellerID
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public int LagerplatzID
        {
            get
            {
                return lagerplatzID;
            }
            set
            {
                lagerplatzID = value;
            }
        }

        public int LieferantID
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public int VerkaufskonsignationskundeID
        {
            get
            {
                return verkaufskonsignationskundeID;
            }
            set
            {
                verkaufskonsignationskundeID = value;
            }
        }

        public string Bemerkungen
        {
            get
            {
                return bemerkungen;
            }
            set
            {
                bemerkungen = value;
            }
        }

        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                bezeichnung = value;
            }
        }

        public string Charge
        {
            get
            {
                return charge;
            }
            set
            {
                charge = value;
            }
        }

        public string Serial
        {
            get
            {
                return serial;
            }
            set
            {
                serial = value;
            }
        }

        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        public string Zeichnungsnummer
        {
            get
            {
                return zeichnungsnummer;
            }
            set
            {
                zeichnungsnummer = value;
            }
        }

        #endregion Implementation of ILagerObjekt
    }
}
