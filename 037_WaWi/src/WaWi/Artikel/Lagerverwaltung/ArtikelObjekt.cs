/*
 * Holds one article's stock-movement data: quantity, purchase price, storage places, consignment
 * flags and an optional storage object. The article is identified by an ID and loaded from the
 * database on first access, then cached. The Artikel setter and the ArtikelID setter keep that ID
 * and the cached object consistent. A second constructor takes most of these values over from
 * another instance, so a prepared entry can be reused as a template.
 */
namespace WaWi.Artikel.Lagerverwaltung
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using DatabaseLibrary.Base;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
    using WaWi.Artikel.Serials;

    public class ArtikelObjekt
    {
        protected ILagerObjekt lagerObjekt;
        /// <summary>
        /// Together with the artikel field this forms a lazy cache pair: the ID is the source of
        /// truth, and artikel is only the loaded object for it, filled on demand by the Artikel
        /// getter.
        /// </summary>
        private int artikelID;
        private int ekFaktorID;
        /// <summary>
        /// Initialized inline so the list is never null, in every instance including those built by
        /// the copy constructor, which leaves it as a new empty list.
        /// </summary>
        public List<ILagerObjekt> LagerObjekte = new List<ILagerObjekt>();
        protected Artikel artikel;
        protected LagerPlatz ursprungsLagerPlatz;
        protected ILagerplanung lagerplanungsObjekt;
        protected LagerPlatz lagerPlatz;
        public LagerPlatz EntnahmeLP;
        public LagerPlatz AblageLP;
        protected bool einkaufkonsignation;
        public bool UrsprungslagerplatzVerwenden;
        protected bool verkaufkonsignation;
        protected decimal ekp;
        public decimal KummulierterEKPentnahme;
        protected decimal menge;

        public ArtikelObjekt()
        {
        }

        /// <summary>
        /// Takes over price, quantity, article, factor ID, current and origin places, storage and
        /// planning objects and the accumulated withdrawal price. The withdrawal and drop-off
        /// places, the two consignment flags, UrsprungslagerplatzVerwenden and LagerObjekte keep
        /// their defaults. Reference values end up shared with the source. Reading AO.Artikel can
        /// trigger a database load on the source instance.
        /// </summary>
        public ArtikelObjekt(ArtikelObjekt AO)
        {
            this.EKP = AO.EKP;
            this.Menge = AO.Menge;
            this.Artikel = AO.Artikel;
            this.EKFaktorID = AO.EKFaktorID;
            this.LagerPlatz = AO.LagerPlatz;
            this.LagerObjekt = AO.LagerObjekt;
            this.LagerplanungsObjekt = AO.LagerplanungsObjekt;
            this.UrsprungsLagerPlatz = AO.UrsprungsLagerPlatz;
            this.KummulierterEKPentnahme = AO.KummulierterEKPentnahme;
        }

        public Artikel Artikel
        {
            get
            {
                // The article is loaded only when nothing is cached and the ID is valid. If Load
                // yields null, the field stays null and the next read tries again.
                if ((this.artikel == null) && DatensatzToolkit.IsValidID(this.artikelID))
                {
                    this.artikel = Artikel.Load(this.artikelID);
                }
                return this.artikel;
            }
            set
            {
                this.artikel = value;
                // Deriving the ID from the assigned object keeps the pair in sync, so a later
                // ArtikelID change or reload refers to the same article.
                this.artikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        public BasisArtikel BasisArtikel
        {
            get
            {
                Artikel artikel = this.Artikel;
                if (artikel != null)
                {
                    return artikel.BasisArtikel;
                }
                return null;
            }
        }

        public ILagerObjekt LagerObjekt
        {
            [DebuggerStepThrough]
            get
            {
                return this.lagerObjekt;
            }
            set
            {
                this.lagerObjekt = value;
            }
        }

        public ILagerplanung LagerplanungsObjekt
        {
            [DebuggerStepThrough]
            get
            {
                return this.lagerplanungsObjekt;
            }
            set
            {
                this.lagerplanungsObjekt = value;
            }
        }

        public LagerPlatz LagerPlatz
        {
            [DebuggerStepThrough]
            get
            {
                return this.lagerPlatz;
            }
            set
            {
                this.lagerPlatz = value;
            }
        }

        public LagerPlatz UrsprungsLagerPlatz
        {
            [DebuggerStepThrough]
            get
            {
                return this.ursprungsLagerPlatz;
            }
            set
            {
                this.ursprungsLagerPlatz = value;
            }
        }

        public bool EinkaufKonsignation
        {
            get
            {
                return this.einkaufkonsignation;
            }
            set
            {
                this.einkaufkonsignation = value;
            }
        }

        /// <summary>
        /// Serial tracking is inferred purely from whether a storage object is attached, with no
        /// separate flag.
        /// </summary>
        public bool SerialFührung => (this.lagerObjekt != null);

        public bool VerkaufKonsignation
        {
            get
            {
                return this.verkaufkonsignation;
            }
            set
            {
                this.verkaufkonsignation = value;
            }
        }

        public decimal EKP
        {
            [DebuggerStepThrough]
            get
            {
                return this.ekp;
            }
            set
            {
                this.ekp = value;
            }
        }

        public decimal Menge
        {
            [DebuggerStepThrough]
            get
            {
                return this.menge;
            }
            set
            {
                this.menge = value;
            }
        }

        public int ArtikelID
        {
            [DebuggerStepThrough]
            get
            {
                return this.artikelID;
            }
            set
            {
                // The cache is dropped only on an actual change. Reassigning the same ID keeps the
                // loaded object, while a different ID makes the next Artikel read load the new
                // article.
                if (this.artikelID != value)
                {
                    this.artikel = null;
                }
                this.artikelID = value;
            }
        }

        public int EKFaktorID
        {
            [DebuggerStepThrough]
            get
            {
                return this.ekFaktorID;
            }
            set
            {
                this.ekFaktorID = value;
            }
        }
    }
}
