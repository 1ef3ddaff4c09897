/*
 * Models a raw-material surcharge attached to an article variant, as a follow-up processing object
 * of type Rohstoffaufpreis, stored in the table Rohstoffaufpreis. It holds a weight share, a
 * reference quantity (default 1), a base share and a raw-material price. GetRohstoffaufpreis
 * derives the surcharge from these values, and Beschreibung builds a display text from them. The
 * reader constructor resolves the raw-material price by its ID. Save validates the values before
 * it inserts or updates a row.
 */
using System;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using Belege = BelegeModul;
using Stammdaten =  Stammdaten;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
    public class RohstoffAufpreis : FolgeverarbeitungsObjekt
    {
        #region Properties

        #region public override string Beschreibung, decimal Gewichtsmerker = 1, decimal Gewichtsanteil
        public override string Beschreibung
        {
            get
            {
                // With a label X, a weight share of 2.5, a reference quantity of 100 and the sales
                // unit Stk, the text reads "X, 2.5kg je 100 Stk"; the decimals are formatted with
                // the current culture, so the separator may be a comma.
                return Rohstoffpreis.Bezeichnung + ", " + this.Gewichtsanteil + "kg je " + Gewichtsmerker + " " + this.ParentArtikel.BasisArtikel.VKEinheit;
            }
        }
        /// <summary>
        /// Starts at 1, so the price division in GetRohstoffaufpreis has a nonzero divisor until a
        /// caller sets another value; Save rejects 0.
        /// </summary>
        private decimal gewichtsmerker = 1;
        public decimal Gewichtsmerker
        {
            get
            {
                return gewichtsmerker;;
            }
            set
            {
                gewichtsmerker = value;
            }
        }
        private decimal gewichtsanteil;
        public decimal Gewichtsanteil
        {
            get
            {
                return gewichtsanteil;
            }
            set
            {
                gewichtsanteil = value;
            }
        }
        /// <summary>
        /// Subtracted from the raw-material price value before scaling, so only the part of the
        /// price above this base is charged.
        /// </summary>
        private decimal anteilBasis;
        public decimal AnteilBasis
        {
            get
            {
                return anteilBasis;
            }
            set
            {
                anteilBasis = value;
            }
        }
        #endregion public override string Beschreibung

        #region public Stammdaten.Rohstoffpreise.Rohstoffpreis Rohstoffpreis
        private Stammdaten.Rohstoffpreise.Rohstoffpreis rohstoffPreis;
        public Stammdaten.Rohstoffpreise.Rohstoffpreis Rohstoffpreis
        {
            get
            {
                return rohstoffPreis;
            }
            set
            {
                rohstoffPreis = value;
            }
        }
        #endregion public Stammdaten.Rohstoffpreise.Rohstoffpreis Rohstoffpreis

        #endregion

        #region Konstruktoren

        #region public RohstoffAufpreis(Artikel artikel)
        public RohstoffAufpreis(Artikel artikel)
            :base(artikel, FolgeverarbeitungsTyp.Rohstoffaufpreis)
        {
        }
        #endregion public RohstoffAufpreis(Artikel artikel)

        #region public RohstoffAufpreis(Artikel artikel, IDataReaderEx rd)
        /// <summary>
        /// The base class receives the row key from the column RohstoffAufpreisID.
        /// </summary>
        public RohstoffAufpreis(Artikel artikel, IDataReaderEx rd)
            : base(artikel, FolgeverarbeitungsTyp.Rohstoffaufpreis, rd.GetInt32("RohstoffAufpreisID"))
            
        {
            int rohstoffPreisID = 0;
            this.Gewichtsanteil = rd.GetDecimal("fpGewichtsanteil");
            this.Gewichtsmerker = rd.GetDecimal("fpGewichtsmerker");
            this.AnteilBasis = rd.GetDecimal("fpAnteilBasis");
            rohstoffPreisID = rd.GetInt32("RohstoffpreisID");
            // The raw-material price is looked up once at load time, and later price calculations
            // use this object's Wert.
            this.rohstoffPreis = Stammdaten.Rohstoffpreise.Rohstoffpreis.GetByID(rohstoffPreisID);

            
        }
        #endregion public RohstoffAufpreis(Artikel artikel, IDataReaderEx rd)
        /// <summary>
        /// Methode um den genauen Prreis des Aufpreises zu ermitteln
        /// </summary>
        public decimal GetRohstoffaufpreis(Belege.EinkaufVerkauf bereich)
        {
            // The formula is weight share times (raw-material price minus base share) divided by
            // the reference quantity. For example, 2 × (8.50 − 5.00) / 100 = 0.07. A price below
            // the base gives a negative surcharge, and a reference quantity of 0 raises a
            // DivideByZeroException.
            decimal preis = this.Gewichtsanteil * (Rohstoffpreis.Wert - this.AnteilBasis) / this.Gewichtsmerker;
            
            // The sales side uses the amount directly; any other area multiplies it by the base
            // article's EK-to-VK factor before rounding.
            if (bereich == BelegeModul.EinkaufVerkauf.Verkauf)
            {
                return FMath.Round(preis);
            }
            else
            {
                return FMath.Round( preis * ParentArtikel.BasisArtikel.FaktorEkZuVKZurBerechnung);
            }
        }


        #endregion Konstruktoren

        #region Datenbankzugriffe

        public override void Save()
        {
            // Rejects a save without a parent article or raw-material price, or with a zero weight
            // share or reference quantity; AnteilBasis may be zero.
            if (this.ParentArtikel == null || this.Gewichtsanteil == 0 || this.rohstoffPreis == null || Gewichtsmerker == 0)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte gültige Werte eingeben"));
            }

            Parameter[] parameterArray = new Parameter[] {
                new Parameter("fpGewichtsmerker", this.Gewichtsmerker),
                new Parameter("fpGewichtsanteil", this.Gewichtsanteil),
                new Parameter("fpAnteilBasis", this.AnteilBasis),
                new Parameter("rohstoffPreisID", this.Rohstoffpreis),
                new Parameter("VariantenID",  this.ParentArtikel)
           };

            try
            {
                // IsNew and id come from the base class and decide between inserting the row and
                // updating it by RohstoffaufpreisID.
                if (IsNew)
                {
                    this.id = User.Current.Datenbankverbindung.InsertValues_ID("Rohstoffaufpreis", parameterArray);
                }
                else
                {
                    User.Current.Datenbankverbindung.UpdateValues("Rohstoffaufpreis","RohstoffaufpreisID=" + this.ID, parameterArray);
                }
            }
            catch(ZephirDuplicateEntryException zdee)
            {
                throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Rohstoffaufpreis für diesen Rohstoff in diesem Artikel"),zdee);
            }

        }

        public override void Delete()
        {
            // The row is removed by its key with no checks; for an unsaved object the ID from the
            // base class is used as it is.
            User.Current.Datenbankverbindung.DeleteRow("Rohstoffaufpreis","RohstoffaufpreisID=" + ID);
        }

        #endregion Datenbankzugriffe

    }
}
