/*
 * Represents a raw material surcharge rule of an article: a raw material price, a base share, and
 * a weight share per reference quantity, kept as one row of rohstoffaufpreis. Objects are read
 * from a data reader or built empty and filled through the properties; Save validates them and
 * then inserts or updates depending on IsNew. Clone_in_Memory copies a rule together with its ID,
 * Duplizierung saves a copy for another article, and the static GetRohstoffaufpreis_Stückliste
 * turns a rule and a weight into a surcharge amount.
 */
using DatabaseLibrary;
using System;
using System.Data;
using System.Diagnostics;
using Stammdaten;
using WaWi.Belege.Base;
using Stammdaten.Rohstoffpreise;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class RohstoffZuschlag : FolgeverarbeitungsObjekt
    {
        private Rohstoffpreis    rohstoffPreis = null;
        private decimal          anteilBasis   = 0.0m;
        private decimal          gewichtsanteil = 0.0m;
        /// <summary>
        /// Defaults to 1, so GetEinzelgewicht on a fresh object doesn't divide by zero.
        /// </summary>
        private decimal          gewichtsmerker = 1.0m;

        public RohstoffZuschlag(Artikel Artikel) : base(Artikel, FolgeverarbeitungsTyp.Rohstoffaufpreis)
        {
        }

        /// <summary>
        /// Takes the ID from RohstoffAufpreisID and resolves the price through
        /// Rohstoffpreis.GetByID.
        /// </summary>
        public RohstoffZuschlag(Artikel Artikel, IDataReaderEx RD) : base(Artikel, FolgeverarbeitungsTyp.Rohstoffaufpreis,RD.GetInt32("RohstoffAufpreisID"))
        {
            anteilBasis    = RD.GetDecimal("fpAnteilBasis");
            gewichtsanteil = RD.GetDecimal("fpGewichtsanteil");
            gewichtsmerker = RD.GetDecimal("fpGewichtsmerker");
            rohstoffPreis  = Rohstoffpreis.GetByID(RD.GetInt32("RohstoffpreisID"));
        }

        public Rohstoffpreis Rohstoffpreis
        {
            get { return rohstoffPreis; }
            set { rohstoffPreis = value; }
        }

        public decimal AnteilBasis
        {
            [DebuggerStepThrough] get { return this.anteilBasis; }
            set { this.anteilBasis = value; }
        }

        public decimal Gewichtsanteil
        {
            [DebuggerStepThrough] get { return this.gewichtsanteil; }
            set { this.gewichtsanteil = value; }
        }

        public decimal Gewichtsmerker
        {
            [DebuggerStepThrough] get { return this.gewichtsmerker; }
            set { this.gewichtsmerker = value; }
        }

        public override String Beschreibung
        {
            get
            {
                // Needs rohstoffPreis set; the translated pattern receives weight share and
                // reference quantity, and the article's sales unit follows it.
                string ret = $"{rohstoffPreis.Bezeichnung}, {Sprachtools.Translate("{0}kg je {1}", new Object[]{ gewichtsanteil, gewichtsmerker })} {ParentArtikel.BasisArtikel.VKEinheit}";
                // The purchase cost note, with the percentage in two decimals, is added only for a
                // nonzero Aufschlag.
                if (rohstoffPreis.Aufschlag != 0.0m)
                    ret += $" (+ {Sprachtools.Translate("Bezugskosten")} {rohstoffPreis.Aufschlag:N2}%)";
                return ret;
            }
        }

        public RohstoffZuschlag Clone_in_Memory()
        {
            // Keeps id, unlike Duplizierung, and looks the price up again by ID instead of reusing
            // the reference.
            return new RohstoffZuschlag(this.parentArtikel)
                {
                    id             = id,
                    anteilBasis    = anteilBasis,
                    gewichtsanteil = gewichtsanteil,
                    gewichtsmerker = gewichtsmerker,
                    rohstoffPreis  = Rohstoffpreis.GetByID(this.rohstoffPreis.ID)
                };
        }

        public override void Delete()
        {
            User.Current.Datenbankverbindung.DeleteRow("rohstoffaufpreis","RohstoffaufpreisID=" + ID);
        }

        public Object Duplizierung(Artikel Artikel)
        {
            // Leaves id unset and saves at once, so the copy for the other article passes through
            // Save's checks.
            RohstoffZuschlag retRZ = new RohstoffZuschlag(Artikel)
                {
                    anteilBasis    = this.anteilBasis,
                    gewichtsanteil = this.gewichtsanteil,
                    gewichtsmerker = this.gewichtsmerker,
                    rohstoffPreis  = Rohstoffpreis.GetByID(this.rohstoffPreis.ID)
                };
            retRZ.Save();
            return retRZ;
        }

        public decimal GetEinzelgewicht()
        {
            // Weight per single unit, e.g. 0.5 kg per 10 gives 0.05; a Gewichtsmerker of 0 throws
            // DivideByZeroException.
            return this.gewichtsanteil / this.gewichtsmerker;
        }

        public override void Save()
        {
            // Rejects a missing article or price and a zero weight share or reference quantity
            // before anything reaches the database.
            if (this.parentArtikel == null || this.gewichtsanteil == 0.0m || this.rohstoffPreis == null || this.gewichtsmerker == 0.0m)
                throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Bitte gültige Werte eingeben"));

            Parameter[] para = {
                new Parameter("RohstoffPreisID", rohstoffPreis),
                new Parameter("fpGewichtsmerker", gewichtsmerker),
                new Parameter("fpGewichtsanteil",gewichtsanteil),
                new Parameter("fpAnteilBasis", anteilBasis),
                new Parameter("VariantenID",parentArtikel)
                };

            try
            {
                // An insert stores the returned ID in id; otherwise the row with the current id is
                // updated.
                if (IsNew)
                    this.id = User.Current.Datenbankverbindung.InsertValues_ID("rohstoffaufpreis", para);
                else
                    User.Current.Datenbankverbindung.UpdateValues("rohstoffaufpreis", "RohstoffaufpreisID=" + id, para);
            }
            catch (DatabaseLibrary.Base.ZephirDuplicateEntryException dex)
            {
                // A duplicate key is reported with the translated message that this article
                // already has a surcharge for this raw material.
                throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Rohstoffzuschlag für diesen Rohstoff in diesem Artikel"), dex);
            }
        }

        public static decimal GetRohstoffaufpreis_Stückliste(RohstoffZuschlag Rzsg, EinkaufVerkauf Bereich, decimal Gewicht)
        {
            // No rule means no surcharge.
            if (Rzsg == null) return 0.0m;

            // With Aufschlag 0 the price value is used directly; otherwise Wert and Aufschlag go
            // through FMath.ProzentAufschlagen.
            decimal eff_preis  = Rzsg.rohstoffPreis.Aufschlag == 0.0m ? Rzsg.rohstoffPreis.Wert : WindowsControlLibrary.FMath.ProzentAufschlagen(Rzsg.rohstoffPreis.Wert, Rzsg.rohstoffPreis.Aufschlag);
            // Only the part of the effective price above anteilBasis counts, scaled by Gewicht
            // over ProKilogramm, e.g. effective 8, base 5, weight 2 and ProKilogramm 1 give 6; at
            // or below the base the result is 0.
            decimal retWert    = eff_preis > Rzsg.anteilBasis ? Gewicht * (eff_preis - Rzsg.anteilBasis) / Rzsg.rohstoffPreis.ProKilogramm : 0.0m;
            // Sales keep the amount, while any other area multiplies it by the article's
            // FaktorEkZuLagerZurBerechnung; the result is then rounded to two places.
            return WindowsControlLibrary.FMath.Round(Bereich == EinkaufVerkauf.Verkauf ? retWert : retWert * Rzsg.parentArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung, 2);
        }
    }
}
