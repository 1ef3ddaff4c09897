/*
 * Defines a fixed set of four calculation kinds, each a static instance with an id and a label,
 * held by the EnumWrapper base; lookups by id and over all values go through that base and are
 * cast back. Anwenden first normalises the cost price according to its source, converts it to
 * gross, then derives one new price per entry of werte for the current kind and finally rounds
 * every result to the configured unit-price decimals.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
namespace ArtikelModul.Kalkulation
{
	public class KalkulationsArt : EnumWrapper
	{
		public static readonly KalkulationsArt MargeAufEP = new KalkulationsArt(1,"Marge auf Selbstkostenpreis");
		public static readonly KalkulationsArt AufschlagAufEP = new KalkulationsArt(4,"Aufschlag auf Selbstkostenpreis");
		public static readonly KalkulationsArt RabattAufVK1 = new KalkulationsArt(2,"Rabatt auf Preisliste 1");
		public static readonly KalkulationsArt RabattAufVK = new KalkulationsArt(3,"Rabatt auf alle Preislisten");


		private KalkulationsArt(int id,string bez):base(id,bez)
		{
		}

		public static KalkulationsArt GetByID(int val)
		{
			return (KalkulationsArt)EnumWrapper.GetByID(typeof(KalkulationsArt),val);
		}
		public static KalkulationsArt[] GetValues()
		{
			return (KalkulationsArt[])EnumWrapper.GetValues(typeof(KalkulationsArt));
		}

		/// <summary>
		/// Wendet die kalkulation an, übergebene Preise MÜSSEN Brutto sein...!
		/// </summary>
		public decimal[] Anwenden(BasisArtikel basisartikel,decimal[] werte,decimal selbstkostenpreis,decimal[] preisliste,SelbstkostenpreisQuelle quelle)
		{
			// The result has exactly as many entries as werte; preisliste must be at least that
			// long for the all-lists discount and hold at least one entry for the list-1 discount.
			decimal[] neue_preise = new decimal[werte.Length];
			decimal menge;
            
			// The source decides both the price conversion and the quantity passed on to margin or
			// markup: the purchase price is divided by the factor and uses EKMenge, while
			// production cost is multiplied and uses quantity 1.
			switch(quelle)
			{
				case SelbstkostenpreisQuelle.Einkaufspreis:
					//minimalsten VK umrechnen
					selbstkostenpreis = selbstkostenpreis / basisartikel.FaktorEkZuVKZurBerechnung;
					menge = basisartikel.EKMenge;
					break;
				case SelbstkostenpreisQuelle.Herstellkosten:
					selbstkostenpreis = selbstkostenpreis * basisartikel.FaktorVkZuPPS;
					menge = 1;
					break;
				default:
					throw new System.NotImplementedException(Sprachtools.Translate("SelbstkostenpreisQuelle noch nicht unterstützt: {0}",quelle));
			}

			//muss erst in Brutto umgerechnet werden, da temporär Netto-Werte gespeichert werden
			selbstkostenpreis = basisartikel.DefaultVariante.GetEK(selbstkostenpreis, basisartikel.BruttoNetto);
            
			
			if(this == RabattAufVK)
			{
				for(int i = 0; i < neue_preise.Length;i++)
				{
					
					// Each list is discounted by its own percentage, e.g. list price 100 with
					// werte 15 gives 100 - 15 = 85.
					neue_preise[i] = preisliste[i] -  ((preisliste[i] * werte[i])/100);
				}
			}
			else if(this == RabattAufVK1)
			{
				for(int i = 0; i < neue_preise.Length;i++)
				{
					// Every result uses list 1 as its base, so lists other than the first never
					// affect this kind.
					neue_preise[i] = preisliste[0] -  ((preisliste[0] * werte[i])/100);

				}
			}
			else if(this == MargeAufEP)
			{

				for(int i = 0; i < neue_preise.Length;i++)
				{
					// The sales quantity is passed alongside the cost-side quantity chosen above.
					Ertragswerte ev = Ertragswerte.VonMarge(selbstkostenpreis,werte[i],menge,basisartikel.VKMenge);
					neue_preise[i] = ev.VK;
				}

			}
			else if(this == AufschlagAufEP)
			{
				for(int i = 0; i < neue_preise.Length;i++)
				{
			        Ertragswerte ev = Ertragswerte.VonAufschlag(selbstkostenpreis,werte[i],menge,basisartikel.VKMenge);
					neue_preise[i] = ev.VK;
				}
			}
			else
			{				
				throw new System.NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));

			}

			// Rounding runs once for every kind, after all prices are computed.
			for(int i = 0; i < neue_preise.Length;i++)
				neue_preise[i] = FMath.Round(neue_preise[i],FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS );
			return neue_preise;
		}

		/// <summary>
		/// Wendet die kalkulation auf den Artikel an. quelle ist immer Einkaufspreis.
		/// Die Übergebenen Werte werden auf die VKs angewendet.
		/// Anmerkung: Ergebniss muss also mit setVkWerte1-x wieder gesetzt werden....
		/// </summary>
		public decimal[] Anwenden(BasisArtikel basisartikel,decimal[] werte)
		{
			return Anwenden(basisartikel,werte,basisartikel.DefaultVariante.EP,basisartikel.DefaultVariante.PreisListe,SelbstkostenpreisQuelle.Einkaufspreis);
		}
	}
}
