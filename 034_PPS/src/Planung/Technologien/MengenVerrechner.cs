/*
 * Computes target and remaining quantities for operations of a technology. The operation's
 * required quantity is scaled by the ratio of the quantity to produce to the technology lot size.
 * Depending on the method, a fixed quantity, a scrap quantity and scrap percentages are then added
 * or subtracted, and the result is rounded. Methods returning WertEinheit give null when an input
 * is null, while the decimal methods throw ApplicationException. A unit-category mismatch between
 * lot size and production quantity raises InvalidOperationException.
 */
using System;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Globalization;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Enumerations;

namespace PPS.Planung.Technologien
{
	public abstract class MengenVerrechner
	{
		/// <summary>
		/// Example: lot size 100, quantity 250 and required quantity 4 give a factor of 2.5 and a
		/// result of 10 in the required quantity's unit; only the factor's Wert is used.
		/// </summary>
		public static WertEinheit OriginSollMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie, WertEinheit AGBenötigteMenge)
		{
			WertEinheit sollmenge = null;
			WertEinheit faktor = null;

			if (TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				faktor = MengeTechnologie / TechLosgröße;
				sollmenge = AGBenötigteMenge * faktor.Wert;
			}

			return sollmenge;
		}

		/// <summary>
		/// Result = (quantity / lot size) * (required / processing quantity) + fixed quantity,
		/// rounded. Example: 250/100 * 3/2 + 1 = 4.75, which gives 5 rounded up or 4 rounded down.
		/// </summary>
		public static Decimal OriginalArbeitsgangSollMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie, WertEinheit AGBearbeitungsmenge, WertEinheit AGBenötigteMenge, Decimal agMengeFix, Boolean aufrunden)
		{
			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && AGBenötigteMenge != null)
			{
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
				
				decimal losgrößenFaktor = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal mengenFaktor = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);
				decimal faktor = losgrößenFaktor * mengenFaktor + agMengeFix;

				if (aufrunden)
				{
					return faktor = (decimal)Math.Ceiling((double)faktor);
				}
				else
				{
					return faktor = (decimal)Math.Floor((double)faktor);
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
			}
		}

		public static WertEinheit SollMengeBerechnen(
			FertigungsauftragPosition fap,
			WertEinheit TechLosgröße,
			WertEinheit MengeTechnologie,
			WertEinheit AGBenötigteMenge,
			Decimal		AGSollmenge,
			WertEinheit Ausschuss,
			Decimal		ausschussQuote,
			Decimal		ausschussBerechnet)
		{
			WertEinheit sollmenge = null;
			WertEinheit faktor = null;

			if (fap != null && TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				// Restrictive operations skip scaling and scrap and multiply the given target by
				// the position's processing quantity.
				if (fap.TechPosition.Arbeitsgang.Fertigungskonzept == Fertigungskonzept.Restriktiv)
				{
					sollmenge = AGSollmenge * fap.TechPosition.BearbeitungsMenge;
				}
				else
				{
					faktor = MengeTechnologie / TechLosgröße;
					sollmenge = AGBenötigteMenge * faktor.Wert;
					// Ausschuss must be non-null on this branch; it is converted to the target's
					// unit so CalcSollMenge adds like units.
					WertEinheit ausschussMenge = Ausschuss.Convert(sollmenge.AktEinheit);
					sollmenge.Wert = CalcSollMenge(fap, sollmenge.Wert, ausschussMenge.Wert, ausschussQuote, ausschussBerechnet);
				}
			}


			return sollmenge;
		}

		/// <summary>
		/// Computes the same formula and rounding as OriginalArbeitsgangSollMengeBerechnen.
		/// </summary>
		public static decimal ArbeitsgangSollMengeBerechnen(
			WertEinheit TechLosgröße,
			WertEinheit MengeTechnologie,
			WertEinheit AGBearbeitungsmenge,
			WertEinheit AGBenötigteMenge,
			Decimal		agMengeFix,
			WertEinheit Ausschuss,
			Decimal		ausschussQuote,
			Boolean		aufrunden)
		{
			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && AGBenötigteMenge != null)
			{
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere"+
						" Einheit als die Losgröße der Technologie!"));
				decimal losgrößenFaktor = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal mengenFaktor = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);
				decimal faktor = losgrößenFaktor * mengenFaktor + agMengeFix;

				if (aufrunden)
				{
					return faktor = (decimal)Math.Ceiling((double)faktor);
				}
				else
				{
					return faktor = (decimal)Math.Floor((double)faktor);
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
			}
		}

		/// <summary>
		/// Example: ideal 10, computed rate 0.2 → 12.5; scrap 2 → 14.5; rate 10 % after production
		/// → 14.5 / 0.9 ≈ 16.11 → 17 rounded up; the rate written back is 1 − 10/17 ≈ 0.41.
		/// </summary>
		public static decimal ArbeitsgangSollMehrMengeBerechnen(
			WertEinheit TechLosgröße,
			WertEinheit MengeTechnologie,
			WertEinheit AGBearbeitungsmenge,
			WertEinheit AGBenötigteMenge,
			Decimal		agMengeFix,
			WertEinheit Ausschuss,
			Decimal		ausschussQuote,
			Boolean		aufrunden,
			Boolean		ausschussNachProduktionsmenge,
			ref decimal ausschussquoteBerechnet,
			ref WertEinheit idealSollmenge)
		{
			ausschussquoteBerechnet = WindowsControlLibrary.FMath.TruncateLastDigits(ausschussquoteBerechnet, 16);

			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && AGBenötigteMenge != null)
			{
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere"+
						" Einheit als die Losgröße der Technologie!"));
				decimal losgrößenFaktor = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal mengenFaktor = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);
				decimal idealSollMenge = losgrößenFaktor * mengenFaktor;

				// A computed rate of 1 or more yields 0 instead of dividing by zero or a negative
				// number.
				decimal faktor = ausschussquoteBerechnet < 1 ? idealSollMenge / (1 - ausschussquoteBerechnet) : 0;

				WertEinheit ausschussMenge = Ausschuss.Convert(AGBenötigteMenge.AktEinheit);
				faktor += ausschussMenge.Wert;

				if (ausschussQuote > 0)
				{
					if (ausschussNachProduktionsmenge)
					{
						// A 100 % rate would divide by zero, so it leaves the factor unchanged.
						if (ausschussQuote != 100)
							faktor /= (1-(ausschussQuote/100));
					}
					else
					{
						faktor += faktor * ausschussQuote / 100;
					}
				}

				if (aufrunden)
				{
					faktor = (decimal)Math.Ceiling((double)faktor);
				}
				else
				{
					faktor = (decimal)Math.Floor((double)faktor);
				}

				idealSollmenge = new WertEinheit(idealSollMenge, AGBenötigteMenge.AktEinheit);
				// Writes back the share of the rounded quantity above the ideal quantity; it is 0
				// when the result is 0.
				ausschussquoteBerechnet = faktor > 0 ? 1 - idealSollMenge / faktor : 0;
				
				return faktor;
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
			}
		}



		/// <summary>
		/// berechneterAusschuss is a fraction and ausschussQuote a percentage. Example: 10 * 1.2 =
		/// 12, plus scrap 3 = 15, plus 10 % = 16.5, rounded up to 17.
		/// </summary>
		public static decimal CalcSollMenge(
			FertigungsauftragPosition fap,
			decimal		mengeAGSoll,
			decimal		ausschuss, 
			decimal		ausschussQuote, 
			decimal		berechneterAusschuss)
		{
			decimal ausschussInProzent = (1 + berechneterAusschuss) * mengeAGSoll;
			
			mengeAGSoll = ausschussInProzent + ausschuss;
			if (ausschussQuote > 0)
			{
				mengeAGSoll = (1 + ausschussQuote/100) * mengeAGSoll;
			}
			mengeAGSoll = Math.Ceiling(mengeAGSoll);

			return mengeAGSoll;
		}

		/// <summary>
		/// Scales like OriginSollMengeBerechnen, then reduces the result by scrap through
		/// CalcRestMenge; Ausschuss must be non-null when the other inputs are set.
		/// </summary>
		public static WertEinheit RestMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie, WertEinheit AGBenötigteMenge, WertEinheit Ausschuss, Decimal	ausschussQuote)
		{
			WertEinheit sollmenge = null;
			WertEinheit faktor = null;

			if (TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				faktor = MengeTechnologie / TechLosgröße;
				sollmenge = AGBenötigteMenge * faktor.Wert;
				WertEinheit ausschussMenge = Ausschuss.Convert(sollmenge.AktEinheit);
				sollmenge.Wert = CalcRestMenge(sollmenge.Wert, ausschussMenge.Wert, ausschussQuote);
			}

			return sollmenge;
		}

		public static decimal CalcRestMenge(decimal mengeAGSoll, decimal ausschuss, decimal ausschussQuote)
		{
			// Subtracts the scrap in place and clamps at 0. Example: 20 − 3 = 17, less 10 % =
			// 15.3, rounded down to 15.
			if ((mengeAGSoll -= ausschuss) < 0)
				mengeAGSoll = 0;
			if (ausschussQuote > 0)
			{
				mengeAGSoll = (1-(ausschussQuote/100)) * mengeAGSoll;
			}
			mengeAGSoll = Math.Floor(mengeAGSoll);

			return mengeAGSoll;
		}
	}
}
