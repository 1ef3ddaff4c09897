/*
 * Defines a fixed set of five calculation methods, each with a numeric ID and a translated label.
 * The class also turns per-price-list input values into selling prices. GetByID and GetValues
 * resolve these instances through EnumWrapper. Anwenden first adjusts the cost price according to
 * its source and passes it through the default variant's GetEK. It then computes one price per
 * input value with the chosen method and rounds every result to the configured number of decimal
 * places.
 */
using WindowsControlLibrary;
using System;

using DatabaseLibrary;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

using Fenvito.Dal;
using Fenvito.Dal.Schema;

using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;


namespace WaWi.Artikel.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für KalkulationsArt.
	/// </summary>
	public class KalkulationsArt : EnumWrapper
	{

        #region Member

		/// <summary>
		/// The IDs do not follow the declaration order (1, 4, 5, 2, 3). The ID is the value that
		/// Kalkulationsschema stores in KalkulationsArtID and reads back through GetByID.
		/// </summary>
		public static readonly KalkulationsArt MargeAufEP		    = new KalkulationsArt(1, Sprachtools.Translate("Marge auf Selbstkostenpreis"));
        public static readonly KalkulationsArt AufschlagAufEP       = new KalkulationsArt(4, Sprachtools.Translate("Aufschlag auf Selbstkostenpreis"));
        public static readonly KalkulationsArt PosRabattAufVK1    = new KalkulationsArt(5, Sprachtools.Translate("Positionsrabatt auf Preisliste 1"));
		public static readonly KalkulationsArt RabattAufVK1		    = new KalkulationsArt(2, Sprachtools.Translate("Rabatt auf Preisliste 1"));
		public static readonly KalkulationsArt RabattAufVK			= new KalkulationsArt(3, Sprachtools.Translate("Rabatt auf alle Preislisten"));

		#endregion

		#region Konstruktor

		/// <summary>
		/// Privater Konstruktor.
		/// </summary>
		/// <param name="id">Ref-Id.</param>
		/// <param name="bez">Text.</param>
		private KalkulationsArt(int id, string bez)
			: base(id, bez)
		{}
		#endregion

		#region Methoden

		/// <summary>
		/// Gibt das der ID entsprechende Element zurück.
		/// </summary>
		/// <param name="val">ID.</param>
		/// <returns>Entsprechende KalkulationsArt.</returns>
		public static KalkulationsArt GetByID(int val)
		{
            return (KalkulationsArt)EnumWrapper.GetByID(typeof(KalkulationsArt), val);
		}

		/// <summary>
		/// Gibt alle Werte als <see cref="KalkulationsArt"/>[] zurück.
		/// </summary>
		/// <returns><see cref="KalkulationsArt"/>[]</returns>
		public static KalkulationsArt[] GetValues()
		{
            return (KalkulationsArt[])EnumWrapper.GetValues(typeof(KalkulationsArt));
		}

        /// <summary>
        /// The result has as many entries as werte. RabattAufVK reads preisliste at the same
        /// indexes, while the VK1 variants read only preisliste[0]. The source check and the GetEK
        /// conversion always run, even though the discount methods never use the cost price or the
        /// quantity.
        /// </summary>
        public decimal[] Anwenden(BasisArtikel basisartikel, decimal[] werte, decimal selbstkostenpreis, decimal[] preisliste, SelbstkostenpreisQuelle quelle)
        {
            decimal[] retVal = new decimal[werte.Length];
            decimal menge;
            // For purchase prices, the cost is divided by FaktorEkZuLagerZurBerechnung and the
            // quantity is EKMenge. For production costs, the cost is multiplied by
            // FaktorLagerZuPPS and the quantity is 1. Any other source throws.
            if (quelle == SelbstkostenpreisQuelle.Einkaufspreis)
            {
                selbstkostenpreis = selbstkostenpreis / basisartikel.FaktorEkZuLagerZurBerechnung;
                menge = basisartikel.EKMenge;
            }
            else if (quelle == SelbstkostenpreisQuelle.Herstellkosten)
            {
                selbstkostenpreis = selbstkostenpreis * basisartikel.FaktorLagerZuPPS;
                menge = 1;
            }
            else
            {
                throw new NotImplementedException(Sprachtools.Translate("SelbstkostenpreisQuelle noch nicht unterstützt: {0}",quelle));
            }

            selbstkostenpreis = basisartikel.DefaultVariante.GetEK(selbstkostenpreis, basisartikel.BruttoNetto);

            if (this == KalkulationsArt.RabattAufVK)
            {
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Each price list gets its own discount. For example, preisliste[i] = 200 and
                    // werte[i] = 10 give 200 - 20 = 180.
                    retVal[i] = preisliste[i] - (preisliste[i] * werte[i] / 100);
                }
            }
            else if (this == KalkulationsArt.RabattAufVK1 || this == PosRabattAufVK1)
            {
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Every entry starts from price list 1 but uses its own percentage. For
                    // example, preisliste[0] = 100 and werte = {10, 20} give {90, 80}.
                    retVal[i] = preisliste[0] - (preisliste[0] * werte[i] / 100);
                }
            }
            else if (this == KalkulationsArt.MargeAufEP)
            {
                for (int i = 0; i < retVal.Length; i++)
                {
                    // The selling price comes from Ertragswerte, which receives the adjusted cost
                    // price, the margin value, the source quantity and the article's VKMenge.
                    Ertragswerte ertragswerte = Ertragswerte.VonMarge(selbstkostenpreis, werte[i], menge, basisartikel.VKMenge);
                    retVal[i] = ertragswerte.VK;
                }
            }
            else if (this == KalkulationsArt.AufschlagAufEP)
            {
                for (int i = 0; i < retVal.Length; i++)
                {
                    Ertragswerte ertragswerte = Ertragswerte.VonAufschlag(selbstkostenpreis, werte[i], menge, basisartikel.VKMenge);
                    retVal[i] = ertragswerte.VK;
                }
            }
            else
            {
                throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));
            }

            for (int i = 0; i < retVal.Length; i++)
            {
                // Every branch is rounded here, to the EinzelpreiseNKS decimal places from the
                // current settings.
                retVal[i]=FMath.Round(retVal[i], ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS);
            }
            return retVal;
        }

        /// <summary>
        /// This overload takes the default variant's EP and price lists and treats the cost price
        /// as a purchase price.
        /// </summary>
        public decimal[] Anwenden(BasisArtikel basisartikel, decimal[] werte)
        {
            return Anwenden(basisartikel, werte, basisartikel.DefaultVariante.EP, basisartikel.DefaultVariante.PreisListe, SelbstkostenpreisQuelle.Einkaufspreis);
        }

		#endregion

	}
}
