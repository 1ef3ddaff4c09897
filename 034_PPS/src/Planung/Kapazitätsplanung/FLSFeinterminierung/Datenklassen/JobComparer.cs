/*
 * Orders jobs for List.Sort either by ascending dauer (KÜRZESTER, used for the candidate list) or
 * by ascending end time (ENDTIME, used for makespan). Equal keys compare as 0.
 */
using System;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    internal class JobComparer : IComparer<job>
    {
        public const int KÜRZESTER = 0;
        public const int ENDTIME = 1;

        private int methode;

        public JobComparer(int methode)
        {
            // Clamps the mode into 0..1, e.g. 5 becomes ENDTIME and -3 becomes KÜRZESTER.
            this.methode = Math.Max(KÜRZESTER, Math.Min(ENDTIME, methode));
        }

        public int GetMethode()
        {
            return methode;
        }

        public int Compare(job j1, job j2)
        {
            // A null on either side compares as equal to anything.
            if (j1 == null || j2 == null)
            {
                return 0;
            }
            if (methode == KÜRZESTER)
            {
                if (j1.dauer > j2.dauer)
                {
                    return 1;
                }
                if (j1.dauer < j2.dauer)
                {
                    return -1;
                }
                return 0;
            }
            if (methode == ENDTIME)
            {
                if (j1.ende > j2.ende)
                {
                    return 1;
                }
                if (j1.ende < j2.ende)
                {
                    return -1;
                }
                return 0;
            }
            return 0;
        }
    }
}
