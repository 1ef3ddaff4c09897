/*
 * Builds descriptive statistics and computes normal-distribution values. Statistik can work on one
 * sample, using the variable actual values of its measurements, or on a list of samples, using
 * each sample's own Statistik mean as one value. The list case therefore describes the spread of
 * sample means. Both constructors compute every statistic only when there is at least one value,
 * because StatistikToolKit.Min, Max and Mean need a non-empty array. StatistikToolKit also gives
 * the normal density, and the cumulative value found by numeric integration.
 */
using System;
using System.Collections.Generic;

namespace QMModul.QDE
{
    public class Statistik
    {
        /// <summary>
        /// Holds the number of measured values in the single-sample case, but the number of samples
        /// in the list case.
        /// </summary>
        private int werte;
        /// <summary>
        /// Only the list constructor sets this, as the sum of the samples' value counts. It stays 0
        /// for a single sample.
        /// </summary>
        private int messwerteGesamt;
        private int fehler;
        private decimal mittelwert;
        private decimal stdAbweichung;
        private decimal spannweite;
        private decimal minimum;
        private decimal maximum;

        /// <summary>
        /// Every count and statistic stays zero. Stichprobe.RefreshStatistik uses this for a sample
        /// without values.
        /// </summary>
        public Statistik() { }

        public Statistik(Stichprobe stichprobe) 
        {
            decimal[] values = stichprobe.GetVariableIstwerte();
            werte = values.Length;
            // Counts the measurements whose result is Fehler, not the measurements outside a
            // limit.
            fehler = stichprobe.GetFehlerAnzahl();

            // With no values, every statistic stays 0, because Min and Max would index an empty
            // array and Mean would divide by zero.
            if (werte != 0)
            {
                minimum = StatistikToolKit.Min(values);
                maximum = StatistikToolKit.Max(values);
                mittelwert = StatistikToolKit.Mean(values);
                spannweite = maximum - minimum;
                stdAbweichung = StatistikToolKit.Deviation(mittelwert, values);
            }
        }

        /// <summary>
        /// For sample means 10, 12 and 14, this gives minimum 10, maximum 14, range 4, mean 12 and
        /// standard deviation sqrt((4+0+4)/2) = 2.
        /// </summary>
        public Statistik(List<Stichprobe> stichproben)
        {
            werte = stichproben.Count;
            fehler = 0;

            if (werte != 0)
            {
                decimal[] values = new decimal[werte];
                int count = 0;

                foreach (Stichprobe stichprobe in stichproben)
                {
                    // Reads each sample's Statistik property, which computes and caches that
                    // sample's statistics on first access.
                    Statistik s = stichprobe.Statistik;

                    messwerteGesamt += s.AnzahlWerte;
                    fehler += s.Fehler;
                    values[count] = s.Mittelwert;
                    count++;
                }

                minimum = StatistikToolKit.Min(values);
                maximum = StatistikToolKit.Max(values);
                mittelwert = StatistikToolKit.Mean(values);
                spannweite = maximum - minimum;
                stdAbweichung = StatistikToolKit.Deviation(mittelwert, values);
            }
        }

        public int AnzahlWerte { get { return werte; } }

        public int MesswerteGesamt
        {
            get { return messwerteGesamt; }
        }

        public int Fehler { get { return fehler; } }

        public decimal Minimum { get { return minimum; } }

        public decimal Maximum { get { return maximum; } }

        public decimal Spannweite { get { return spannweite; } }

        public decimal Mittelwert { get { return mittelwert; } }

        public decimal StdAbweichung { get { return stdAbweichung; } }
    }

    public static class StatistikToolKit
    {
        /// <summary>
        /// Returns the density at x when kumuliert is false. Otherwise it returns the area from
        /// mean minus 3 sigma up to x, using the trapezoidal rule with 10000 strips, so the area
        /// below mean minus 3 sigma (about 0.00135) is left out. A zero standard deviation gives
        /// NaN.
        /// </summary>
        public static double NormDist(double x, double erwartungswert, double stdabweichung, bool kumuliert)
        {
            if (stdabweichung != 0)
            {
                if (kumuliert)
                {
                    double u = erwartungswert - 3 * stdabweichung;
                    int num = 10000;
                    double step = (x - u) / num;
                    // The two end points enter the trapezoidal sum with weight one half.
                    double fix = (Math.Pow(Math.E, -0.5 * Math.Pow((u - erwartungswert) / stdabweichung, 2)) + Math.Pow(Math.E, -0.5 * Math.Pow((x - erwartungswert) / stdabweichung, 2))) * 0.5;

                    // The loop adds every interior point from 1 to num - 1.
                    for (int i = 1; i < num; i++)
                    {
                        fix += Math.Pow(Math.E, -0.5 * Math.Pow((u + i * step - erwartungswert) / stdabweichung, 2));
                    }

                    // Multiplies the summed unnormalised heights by the density factor
                    // 1/(sigma*sqrt(2*pi)) and by the strip width.
                    return 1 / (stdabweichung * Math.Sqrt(2 * Math.PI)) * fix * step;

                }
                else
                {
                    return 1 / (stdabweichung * Math.Sqrt(2 * Math.PI)) * Math.Pow(Math.E, -0.5 * Math.Pow((x - erwartungswert) / stdabweichung, 2));
                }
            }
            else
            {
                return double.NaN;
            }
        }

        public static double NormInv(double probability, double erwartungswert, double sdtabweichung)
        {
            throw new NotImplementedException("Noch nicht implementiert!");
        }

        /// <summary>
        /// Sums the values and divides by their count. An empty array makes the decimal division by
        /// 0 throw DivideByZeroException.
        /// </summary>
        public static decimal Mean(decimal[] values)
        {
            int count = 0;
            decimal mean = 0;

            foreach (decimal verteilwert in values)
            {
                mean += verteilwert;
                count++;
            }

            return mean / count;
        }

        /// <summary>
        /// Computes the sample standard deviation with divisor n−1, working in double and
        /// converting back to decimal. For the values 2 and 4 with mean 3, the sum is 2 and the
        /// result is sqrt(2/1) ≈ 1.414. A single value returns 0, which avoids dividing by zero.
        /// </summary>
        public static decimal Deviation(decimal mean, decimal[] values)
        { 
            decimal sum = 0;
            decimal n = values.Length;
            
            if (n != 1)
            {
                for (int i = 0; i < n; i++)
                {
                    sum += ((decimal)Math.Pow((double)values[i] - (double)mean, 2));
                }

                return (decimal)Math.Sqrt(1 / ((double)n - 1) * (double)sum);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Starts from the first element, so an empty array throws IndexOutOfRangeException. Max
        /// below works the same way.
        /// </summary>
        public static decimal Min(decimal[] values)
        {
            decimal min = values[0];

            foreach (decimal value in values)
            {
                if (value < min)
                { min = value; }
            }

            return min;
        }

        public static decimal Max(decimal[] values)
        {
            decimal max = values[0];

            foreach (decimal value in values)
            {
                if (value > max)
                { max = value; }
            }

            return max;
        }
    }
}
