/*
 * Provides the static formulas that turn a resource's yearly figures into hourly and minute rates.
 * Setup and processing hours per year are days times hours per day, and their sum is the usage
 * time that divides every yearly fixed cost. The fixed costs are summed in a calculated variant
 * based on replacement cost and a balance-sheet variant based on acquisition cost. Adding the
 * variable costs of setup or processing gives four hourly rates, which are divided by 60 for
 * minute rates. A negative input throws an ArgumentException with a translated message, while a
 * zero cost or useful life usually yields 0 early.
 */
using System;

namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
	public class RessourcenstundensatzrechnungFormeln
	{
		/// <summary>
		/// True when at least one PRITEVIK licence is counted, the same test Prüfen in
		/// RessourcenstundensatzrechnungDaten uses.
		/// </summary>
		private static bool HatAbu => CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PRITEVIK) > 0;

		/// <summary>
		/// The private constructor prevents instances; every member is static.
		/// </summary>
		private RessourcenstundensatzrechnungFormeln()
		{}

		/// <summary>
		/// For example, 220 days × 2 setup hours gives 440 hours per year. Zero is allowed for
		/// either argument.
		/// </summary>
		public static decimal GetRüstzeit(decimal laufzeitTageProJahr, decimal rüststundenProTag)
		{
			if (laufzeitTageProJahr < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			if (rüststundenProTag < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return laufzeitTageProJahr * rüststundenProTag;
		}

		public static decimal GetBearbeitungszeit(decimal laufzeitTageProJahr, decimal bearbeitungsstundenProTag)
		{
			if (laufzeitTageProJahr < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			if (bearbeitungsstundenProTag < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return laufzeitTageProJahr * bearbeitungsstundenProTag;
		}

		/// <summary>
		/// Throws only when the sum is exactly zero; a negative sum is returned as is. The per-hour
		/// methods below divide by nutzungszeit without checking it, and decimal division by zero
		/// throws DivideByZeroException. Example: 440 + 1560 = 2000 hours.
		/// </summary>
		public static decimal GetNutzungszeit(decimal rüstzeit, decimal bearbeitungszeit)
		{
			decimal num = rüstzeit + bearbeitungszeit;
			if (num == 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte etwas in die Felder der Rüstzeit oder in die Felder der Bearbeitungszeit ein."));
			}
			return num;
		}

		/// <summary>
		/// Zero replacement cost returns 0 before any other check, so a bad scrap value goes
		/// unreported then. A scrap value above the cost is tested before a negative one, and a
		/// zero useful life also returns 0. Example: (50000 − 5000) / 10 / 2000 = 2.25.
		/// </summary>
		public static decimal GetAbschreibungKalkulatorisch(decimal wiederbeschaffungskosten, decimal schrottwert, int nutzungsdauerKalkulatorisch, decimal nutzungszeit)
		{
			if (wiederbeschaffungskosten == 0m)
			{
				return 0m;
			}
			if (wiederbeschaffungskosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
			}
			if (schrottwert > wiederbeschaffungskosten)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ihr Schrottwert ist höher als Ihre Wiederbeschaffungskosten."));
			}
			if (schrottwert < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen Schrottwert im positiven Bereich ein."));
			}
			if (nutzungsdauerKalkulatorisch == 0)
			{
				return 0m;
			}
			if (nutzungsdauerKalkulatorisch < 0)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte die kalkulatorische Nutzungsdauer im positiven Bereich ein."));
			}
			decimal num = (wiederbeschaffungskosten - schrottwert) / nutzungsdauerKalkulatorisch / nutzungszeit;
			return num;
		}

		/// <summary>
		/// Interest is charged on half the replacement cost, with the rate in percent. Example: 0.5
		/// × 50000 × 6 / 100 / 2000 = 0.75. Unlike depreciation, a zero rate simply gives 0 through
		/// the formula.
		/// </summary>
		public static decimal GetZinskostenKalkulatorisch(decimal wiederbeschaffungskosten, decimal zinssatz, decimal nutzungszeit)
		{
			if (wiederbeschaffungskosten == 0m)
			{
				return 0m;
			}
			if (wiederbeschaffungskosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
			}
			if (zinssatz < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
			}
			return 0.5m * wiederbeschaffungskosten * zinssatz / 100m / nutzungszeit;
		}

		/// <summary>
		/// Example: 3000 / 2000 = 1.5; zero maintenance costs give 0.
		/// </summary>
		public static decimal GetInstandhaltungskosten(decimal instandhaltungskostenProJahr, decimal nutzungszeit)
		{
			if (instandhaltungskostenProJahr < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte Instandhaltungskosten im positiven Bereich ein."));
			}
			return instandhaltungskostenProJahr / nutzungszeit;
		}

		/// <summary>
		/// Area times rate is multiplied by 12 before it is divided by the usage time. Example: 20
		/// × 8 × 12 / 2000 = 0.96.
		/// </summary>
		public static decimal GetRaumkosten(decimal flächenbedarf, decimal raumkostensatz, decimal nutzungszeit)
		{
			if (flächenbedarf < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen Flächenbedarf im positiven Bereich ein."));
			}
			if (raumkostensatz < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte den Raumkostensatz im positiven Bereich ein."));
			}
			return flächenbedarf * raumkostensatz * 12m / nutzungszeit;
		}

		/// <summary>
		/// Example: 2000 / 2000 = 1.
		/// </summary>
		public static decimal GetSonstigeKostenFixeKosten(decimal sonstigeKostenProJahrFixeKosten, decimal nutzungszeit)
		{
			if (sonstigeKostenProJahrFixeKosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte sonstige Kosten im positiven Bereich ein."));
			}
			return sonstigeKostenProJahrFixeKosten / nutzungszeit;
		}

		/// <summary>
		/// Continuing the examples: 2.25 + 0.75 + 1.5 + 0.96 + 1 = 6.46.
		/// </summary>
		public static decimal GetSummeKalkulatorisch(decimal abschreibungKalkulatorisch, decimal zinskostenKalkulatorisch, decimal instandhaltungskosten, decimal raumkosten, decimal sonstigeKostenFixeKosten)
		{
			return abschreibungKalkulatorisch + zinskostenKalkulatorisch + instandhaltungskosten + raumkosten + sonstigeKostenFixeKosten;
		}

		/// <summary>
		/// Examples with a useful life of 10: if 4 years have passed since purchase, the result is
		/// 6. A purchase year after the current year returns the full 10. More than 10 elapsed
		/// years return 0, and exactly 10 reaches 0 through the final subtraction. A purchase year
		/// of 0 counts as very many elapsed years and so gives 0.
		/// </summary>
		public static int GetRestnutzungsdauer(int nutzungsdauerBilanziell, int aktuellesJahr, int anschaffungsjahr)
		{
			if (nutzungsdauerBilanziell == 0)
			{
				return 0;
			}
			if (nutzungsdauerBilanziell < 0)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));
			}
			if (anschaffungsjahr > aktuellesJahr)
			{
				return nutzungsdauerBilanziell;
			}
			if (aktuellesJahr - anschaffungsjahr > nutzungsdauerBilanziell)
			{
				return 0;
			}
			return nutzungsdauerBilanziell - (aktuellesJahr - anschaffungsjahr);
		}

		/// <summary>
		/// The useful life is checked before the acquisition cost, and it is a decimal here
		/// although GetRestnutzungsdauer yields an int. Example: 40000 / 8 / 2000 = 2.5.
		/// </summary>
		public static decimal GetAbschreibungBilanziell(decimal anschaffungskosten, decimal nutzungsdauerBilanziell, decimal nutzungszeit)
		{
			if (nutzungsdauerBilanziell == 0m)
			{
				return 0m;
			}
			if (nutzungsdauerBilanziell < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));
			}
			if (anschaffungskosten == 0m)
			{
				return 0m;
			}
			if (anschaffungskosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
			}
			return anschaffungskosten / nutzungsdauerBilanziell / nutzungszeit;
		}

		/// <summary>
		/// Same half-capital rule as the calculated variant, applied to the acquisition cost.
		/// Example: 0.5 × 40000 × 6 / 100 / 2000 = 0.6.
		/// </summary>
		public static decimal GetZinskostenBilanziell(decimal anschaffungskosten, decimal zinssatz, decimal nutzungszeit)
		{
			if (anschaffungskosten == 0m)
			{
				return 0m;
			}
			if (anschaffungskosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
			}
			if (zinssatz < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
			}
			return 0.5m * anschaffungskosten * zinssatz / 100m / nutzungszeit;
		}

		/// <summary>
		/// The arguments come in a different order from GetSummeKalkulatorisch, with room costs
		/// before maintenance. The sum is the same either way, but callers pass by position.
		/// </summary>
		public static decimal GetSummeBilanziell(decimal abschreibungBilanziell, decimal zinskostenBilanziell, decimal raumkosten, decimal instandhaltungskosten, decimal sonstigeKostenFixeKosten)
		{
			return abschreibungBilanziell + zinskostenBilanziell + raumkosten + instandhaltungskosten + sonstigeKostenFixeKosten;
		}

		/// <summary>
		/// Both factors must be non-negative. Example: 15 × 0.25 = 3.75.
		/// </summary>
		public static decimal GetEnergiekostenRüstzeit(decimal stromverbrauchRüstzeit, decimal stromkosten)
		{
			if (stromverbrauchRüstzeit < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			if (stromkosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return stromverbrauchRüstzeit * stromkosten;
		}

		public static decimal GetEnergiekostenBearbeitungszeit(decimal stromverbrauchBearbeitungszeit, decimal stromkosten)
		{
			if (stromverbrauchBearbeitungszeit < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			if (stromkosten < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return stromverbrauchBearbeitungszeit * stromkosten;
		}

		/// <summary>
		/// Only the other costs are checked here; the energy part is validated where it is
		/// computed. Example: 3.75 + 2 = 5.75.
		/// </summary>
		public static decimal GetVariableKostenRüstzeit(decimal energiekostenRüstzeit, decimal sonstigeKostenRüstzeit)
		{
			if (sonstigeKostenRüstzeit < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return energiekostenRüstzeit + sonstigeKostenRüstzeit;
		}

		public static decimal GetVariableKostenBearbeitungszeit(decimal energiekostenBearbeitungszeit, decimal sonstigeKostenBearbeitungszeit)
		{
			if (sonstigeKostenBearbeitungszeit < 0m)
			{
				throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			return energiekostenBearbeitungszeit + sonstigeKostenBearbeitungszeit;
		}

		/// <summary>
		/// The rate is the fixed-cost sum plus the setup variable costs. Example: 6.46 + 5.75 =
		/// 12.21.
		/// </summary>
		public static decimal GetRessourcenstundensatzRüstzeitKalkulatorisch(decimal summeKalkulatorisch, decimal variableKostenRüstzeit)
		{
			return summeKalkulatorisch + variableKostenRüstzeit;
		}

		public static decimal GetRessourcenstundensatzRüstzeitBilanziell(decimal summeBilanziell, decimal variableKostenRüstzeit)
		{
			return summeBilanziell + variableKostenRüstzeit;
		}

		public static decimal GetRessourcenstundensatzBearbeitungszeitKalkulatorisch(decimal summeKalkulatorisch, decimal variableKostenBearbeitungszeit)
		{
			return summeKalkulatorisch + variableKostenBearbeitungszeit;
		}

		public static decimal GetRessourcenstundensatzBearbeitungszeitBilanziell(decimal summeBilanziell, decimal variableKostenBearbeitungszeit)
		{
			return summeBilanziell + variableKostenBearbeitungszeit;
		}

		/// <summary>
		/// Divides the hourly rate by 60. Example: 12.21 / 60 = 0.2035.
		/// </summary>
		public static decimal GetRessourcenminutensatzRüstzeitKalkulatorisch(decimal ressourcenstundensatzRüstzeitKalkulatorisch)
		{
			return ressourcenstundensatzRüstzeitKalkulatorisch / 60m;
		}

		public static decimal GetRessourcenminutensatzRüstzeitBilanziell(decimal ressourcenstundensatzRüstzeitBilanziell)
		{
			return ressourcenstundensatzRüstzeitBilanziell / 60m;
		}

		public static decimal GetRessourcenminutensatzBearbeitungszeitKalkulatorisch(decimal ressourcenstundensatzBearbeitungszeitKalkulatorisch)
		{
			return ressourcenstundensatzBearbeitungszeitKalkulatorisch / 60m;
		}

		public static decimal GetRessourcenminutensatzBearbeitungszeitBilanziell(decimal ressourcenstundensatzBearbeitungszeitBilanziell)
		{
			return ressourcenstundensatzBearbeitungszeitBilanziell / 60m;
		}
	}
}
