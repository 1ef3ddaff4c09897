/*
 * Holds a time span as two mutable DateTime fields, von and bis; the struct does not require von
 * to come before bis.
 */
using System;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Fertigungsaufträge;
using PPS.Enumerations;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public struct Zeitraum
    {
        public DateTime von;
        public DateTime bis;
    }
}
