/*
 * Static formulas that turn machine data into hourly and per-minute machine rates, in two
 * variants: kalkulatorisch, based on replacement cost and calculatory useful life, and bilanziell,
 * based on acquisition cost. Callers chain them. Set-up and processing hours per year give the
 * Nutzungszeit, and each yearly fixed cost is divided by it. The components are added into a
 * kalkulatorisch or bilanziell sum, energy and other hourly costs give the variable cost per
 * phase, sum plus variable cost gives the hourly rate, and that divided by 60 gives the minute
 * rate. Negative inputs raise ArgumentException with a translated message, and several methods
 * return 0 early for a zero base value.
 */
using System;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
    public class MaschinenstundensatzrechnungFormeln
    {
        /// <summary>
        /// True when the license count for AbuAnlage is above zero, the same test Prüfen in
        /// MaschinenstundensatzrechnungDaten performs.
        /// </summary>
        static private bool HatAbu
        {
            get
            {
                return CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.AbuAnlage) > 0;
            }
        }


        /// <summary>
        /// Private constructor: every member is static, so the class is never instantiated.
        /// </summary>
        private MaschinenstundensatzrechnungFormeln()
        {
        }




        /// <summary>
        /// Hours per year of set-up time, for example 220 days × 2 hours = 440. Zero inputs are
        /// accepted; only negative ones throw.
        /// </summary>
        static public decimal GetRüstzeit(decimal laufzeitTageProJahr, decimal rüststundenProTag)
        {
            if (laufzeitTageProJahr < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            if (rüststundenProTag < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            decimal rüstzeit = laufzeitTageProJahr * rüststundenProTag; 

            return rüstzeit;
        }

        /// <summary>
        /// The same product for processing time, for example 220 × 6 = 1320.
        /// </summary>
        static public decimal GetBearbeitungszeit(decimal laufzeitTageProJahr, decimal bearbeitungsstundenProTag)
        {
            if (laufzeitTageProJahr < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            if (bearbeitungsstundenProTag < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }


            decimal bearbeitungszeit = laufzeitTageProJahr * bearbeitungsstundenProTag;

            return bearbeitungszeit;
        }

        /// <summary>
        /// Total hours per year, and the divisor of every per-hour fixed cost below: for example,
        /// 440 + 1320 = 1760. Throwing on zero keeps those later divisions from meeting a zero
        /// divisor; the sign of the sum is not checked.
        /// </summary>
        static public decimal GetNutzungszeit(decimal rüstzeit, decimal bearbeitungszeit)
        {
            decimal nutzungszeit = rüstzeit + bearbeitungszeit;

            if (nutzungszeit == 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte etwas in die Felder der Rüstzeit oder in die Felder der Bearbeitungszeit ein."));
            }

            return nutzungszeit;
        }

        /// <summary>
        /// Check order matters. A zero replacement cost returns 0 before schrottwert is validated,
        /// while a zero useful life returns 0 only after the scrap value checks. A scrap value
        /// equal to the replacement cost passes and yields 0.
        /// </summary>
        static public decimal GetAbschreibungKalkulatorisch(decimal wiederbeschaffungskosten, decimal schrottwert, int nutzungsdauerKalkulatorisch, decimal nutzungszeit)
        {
            if (wiederbeschaffungskosten == 0)
            {
                return 0;
            }

            if (wiederbeschaffungskosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
            }

            if (schrottwert > wiederbeschaffungskosten)
            {
                throw new ArgumentException(Sprachtools.Translate("Ihr Schrottwert ist höher als Ihre Wiederbeschaffungskosten."));
            }
            if (schrottwert < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Schrottwert im positiven Bereich ein."));
            }

            if (nutzungsdauerKalkulatorisch == 0)
            {
                return 0;
            }

            if (nutzungsdauerKalkulatorisch < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die kalkulatorische Nutzungsdauer im positiven Bereich ein."));
            }

            // Straight-line depreciation per year, spread over the yearly hours: for example,
            // (100000 − 10000) / 10 / 1760 ≈ 5.11 per hour.
            decimal abschreibungKalkulatorisch = ((wiederbeschaffungskosten - schrottwert) / nutzungsdauerKalkulatorisch) / nutzungszeit;

            return abschreibungKalkulatorisch;
        }

        /// <summary>
        /// A zero replacement cost returns 0 before zinssatz is checked; zinssatz is taken as a
        /// percentage, hence the division by 100 below.
        /// </summary>
        static public decimal GetZinskostenKalkulatorisch(decimal wiederbeschaffungskosten, decimal zinssatz, decimal nutzungszeit)
        {
            if (wiederbeschaffungskosten == 0)
            {
                return 0;
            }

            if (wiederbeschaffungskosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
            }

            if (zinssatz < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
            }

            // Interest is computed on half the replacement cost: for example, 0.5 × 100000 × 6 /
            // 100 / 1760 ≈ 1.70 per hour.
            decimal zinskostenKalkulatorisch = 0.5M  * wiederbeschaffungskosten * zinssatz / 100 / nutzungszeit;

            return zinskostenKalkulatorisch;
        }

        /// <summary>
        /// There is no early return, since a zero yearly cost gives 0 anyway; for example, 3520 /
        /// 1760 = 2. A zero nutzungszeit makes the decimal division throw DivideByZeroException, as
        /// in the other per-hour methods.
        /// </summary>
        static public decimal GetInstandhaltungskosten(decimal instandhaltungskostenProJahr, decimal nutzungszeit)
        {
            if (instandhaltungskostenProJahr < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Instandhaltungskosten im positiven Bereich ein."));
            }

            Decimal instandhaltungskosten = instandhaltungskostenProJahr / nutzungszeit;

            return instandhaltungskosten;
        }

        static public decimal GetRaumkosten(decimal flächenbedarf, decimal raumkostensatz, decimal nutzungszeit)
        {
            if (flächenbedarf < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Flächenbedarf im positiven Bereich ein."));
            }

            if (raumkostensatz < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte den Raumkostensatz im positiven Bereich ein."));
            }

            // Area times rate per square metre times 12, spread over the yearly hours: for
            // example, 20 × 5 × 12 / 1760 ≈ 0.68.
            Decimal raumkosten = flächenbedarf * raumkostensatz * 12 / nutzungszeit;

            return raumkosten;
        }

        /// <summary>
        /// Yearly other fixed costs per hour, for example 1760 / 1760 = 1.
        /// </summary>
        static public decimal GetSonstigeKostenFixeKosten(decimal sonstigeKostenProJahrFixeKosten, decimal nutzungszeit)
        {
            if (sonstigeKostenProJahrFixeKosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte sonstige Kosten im positiven Bereich ein."));
            }

            Decimal sonstigeKostenFixeKosten = sonstigeKostenProJahrFixeKosten / nutzungszeit;

            return sonstigeKostenFixeKosten;
        }

        /// <summary>
        /// Plain addition of the five kalkulatorisch components with no validation; the inputs are
        /// the per-hour values already computed by the methods above.
        /// </summary>
        static public decimal GetSummeKalkulatorisch(decimal abschreibungKalkulatorisch, decimal zinskostenKalkulatorisch, decimal instandhaltungskosten, decimal raumkosten, decimal sonstigeKostenFixeKosten)
        {
            Decimal summeKalkulatorisch = abschreibungKalkulatorisch + zinskostenKalkulatorisch + instandhaltungskosten + raumkosten + sonstigeKostenFixeKosten;

            return summeKalkulatorisch;
        }

        /// <summary>
        /// Remaining balance-sheet useful life in years. A zero life returns 0 before the sign
        /// check, and a purchase year later than the current year returns the full life.
        /// </summary>
        static public int GetRestnutzungsdauer(int nutzungsdauerBilanziell, int aktuellesJahr, int anschaffungsjahr)
        {
            if (nutzungsdauerBilanziell == 0)
            {
                return 0;
            }

            if (nutzungsdauerBilanziell < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));
            }


            if (anschaffungsjahr > aktuellesJahr)
            {
                return nutzungsdauerBilanziell;
            }

            // An age beyond the useful life clamps to 0 instead of going negative. For life 10:
            // age 12 gives 0, age exactly 10 falls through to the subtraction and also gives 0,
            // and age 3 gives 7.
            if (aktuellesJahr - anschaffungsjahr > nutzungsdauerBilanziell)
            {
                return 0;
            }

            int restnutzungsdauer = nutzungsdauerBilanziell - (aktuellesJahr - anschaffungsjahr);


            return restnutzungsdauer;
        }

        /// <summary>
        /// The life is checked before the cost, so a zero life returns 0 before anschaffungskosten
        /// is validated. The life is a decimal here, unlike the int life in GetRestnutzungsdauer.
        /// </summary>
        static public decimal GetAbschreibungBilanziell(decimal anschaffungskosten, decimal nutzungsdauerBilanziell, decimal nutzungszeit)
        {
          
            if (nutzungsdauerBilanziell == 0)
            {
                return 0;
            }

            if (nutzungsdauerBilanziell < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));                
            }


            if (anschaffungskosten == 0)
            {
                return 0;
            }

            if (anschaffungskosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
            }

            // For example, 80000 / 8 / 1760 ≈ 5.68 per hour.
            decimal abschreibungBilanziell = (anschaffungskosten / nutzungsdauerBilanziell) / nutzungszeit;

            return abschreibungBilanziell;
        }

        /// <summary>
        /// Same formula as the kalkulatorisch interest but on acquisition cost: for example, 0.5 ×
        /// 80000 × 6 / 100 / 1760 ≈ 1.36 per hour.
        /// </summary>
        static public decimal GetZinskostenBilanziell(decimal anschaffungskosten, decimal zinssatz, decimal nutzungszeit)
        {
            if (anschaffungskosten == 0)
            {
                return 0;
            }

            if (anschaffungskosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
            }

            if (zinssatz < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
            }

            decimal zinskostenBilanziell = 0.5M  * anschaffungskosten * zinssatz / 100 / nutzungszeit;

            return zinskostenBilanziell;
        }

        /// <summary>
        /// Same components as GetSummeKalkulatorisch, except that depreciation and interest are the
        /// acquisition-cost variants. Note the parameter order: raumkosten comes before
        /// instandhaltungskosten.
        /// </summary>
        static public decimal GetSummeBilanziell(decimal abschreibungBilanziell, decimal zinskostenBilanziell, decimal raumkosten, decimal instandhaltungskosten, decimal sonstigeKostenFixeKosten)
        {
            Decimal summeBilanziell = abschreibungBilanziell + zinskostenBilanziell + raumkosten + instandhaltungskosten + sonstigeKostenFixeKosten;

            return summeBilanziell;
        }

        /// <summary>
        /// Consumption times tariff, with no division by nutzungszeit: for example, 15 × 0.30 =
        /// 4.5.
        /// </summary>
        static public decimal GetEnergiekostenRüstzeit(decimal stromverbrauchRüstzeit, decimal stromkosten)
        {
            if (stromverbrauchRüstzeit < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            if (stromkosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            decimal energiekostenRüstzeit = stromverbrauchRüstzeit * stromkosten;

            return energiekostenRüstzeit;
        }

        /// <summary>
        /// The same product for processing time; both inputs must be non-negative.
        /// </summary>
        static public decimal GetEnergiekostenBearbeitungszeit(decimal stromverbrauchBearbeitungszeit, decimal stromkosten)
        {
            if (stromverbrauchBearbeitungszeit < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            if (stromkosten < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            decimal energiekostenBearbeitungszeit = stromverbrauchBearbeitungszeit * stromkosten;

            return energiekostenBearbeitungszeit;
        }

        /// <summary>
        /// Only sonstigeKostenRüstzeit is validated; the energy cost is taken as passed in.
        /// </summary>
        static public decimal GetVariableKostenRüstzeit(decimal energiekostenRüstzeit, decimal sonstigeKostenRüstzeit)
        {

            if (sonstigeKostenRüstzeit < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            decimal variableKostenRüstzeit = energiekostenRüstzeit + sonstigeKostenRüstzeit;

            return variableKostenRüstzeit;
        }

        static public decimal GetVariableKostenBearbeitungszeit(decimal energiekostenBearbeitungszeit, decimal sonstigeKostenBearbeitungszeit)
        {
            if (sonstigeKostenBearbeitungszeit < 0)
            {
                throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
            }

            decimal variableKostenBearbeitungszeit = energiekostenBearbeitungszeit + sonstigeKostenBearbeitungszeit;

            return variableKostenBearbeitungszeit;
        }

        /// <summary>
        /// Fixed cost per hour plus the phase's variable cost, with no validation: for example,
        /// 10.00 + 5.50 = 15.50. The other three hourly-rate methods combine their sum and phase
        /// the same way.
        /// </summary>
        static public decimal GetMaschinenstundensatzRüstzeitKalkulatorisch(decimal summeKalkulatorisch, decimal variableKostenRüstzeit)
        {
            decimal maschinenstundensatzRüstzeitKalkulatorisch = summeKalkulatorisch + variableKostenRüstzeit;

            return maschinenstundensatzRüstzeitKalkulatorisch;
        }

        static public decimal GetMaschinenstundensatzRüstzeitBilanziell(decimal summeBilanziell, decimal variableKostenRüstzeit)
        {

            decimal maschinenstundensatzRüstzeitBilanziell = summeBilanziell + variableKostenRüstzeit;

            return maschinenstundensatzRüstzeitBilanziell;
        }

        static public decimal GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(decimal summeKalkulatorisch, decimal variableKostenBearbeitungszeit)
        {
            decimal maschinenstundensatzBearbeitungszeitKalkulatorisch = summeKalkulatorisch + variableKostenBearbeitungszeit;

            return maschinenstundensatzBearbeitungszeitKalkulatorisch;
        }

        static public decimal GetMaschinenstundensatzBearbeitungszeitBilanziell(decimal summeBilanziell, decimal variableKostenBearbeitungszeit)
        {
            decimal maschinenstundensatzBearbeitungszeitBilanziell = summeBilanziell + variableKostenBearbeitungszeit ;

            return maschinenstundensatzBearbeitungszeitBilanziell;
        }

        /// <summary>
        /// Hourly rate divided by 60, for example 15.50 / 60 ≈ 0.258. The other three minute-rate
        /// methods do the same for their own rate.
        /// </summary>
        static public decimal GetMaschinenminutensatzRüstzeitKalkulatorisch(decimal maschinenstundensatzRüstzeitKalkulatorisch)
        {
            decimal maschinenminutensatzRüstzeitKalkulatorisch = maschinenstundensatzRüstzeitKalkulatorisch / 60;

            return maschinenminutensatzRüstzeitKalkulatorisch;

        }

        static public decimal GetMaschinenminutensatzRüstzeitBilanziell(decimal maschinenstundensatzRüstzeitBilanziell)
        {
            decimal maschinenminutensatzRüstzeitBilanziell = maschinenstundensatzRüstzeitBilanziell / 60;

            return maschinenminutensatzRüstzeitBilanziell;
        }

        static public decimal GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(decimal maschinenstundensatzBearbeitungszeitKalkulatorisch)
        {
            decimal maschinenminutensatzBearbeitungszeitKalkulatorisch = maschinenstundensatzBearbeitungszeitKalkulatorisch / 60;

            return maschinenminutensatzBearbeitungszeitKalkulatorisch;
        }

        static public decimal GetMaschinenminutensatzBearbeitungszeitBilanziell(decimal maschinenstundensatzBearbeitungszeitBilanziell)
        {
            decimal maschinenminutensatzBearbeitungszeitBilanziell = maschinenstundensatzBearbeitungszeitBilanziell /60;

            return maschinenminutensatzBearbeitungszeitBilanziell;
        }
    }
}
