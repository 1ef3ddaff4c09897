using System;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Fertigungsaufträge;
using PPS.GlobaleEinstellungen.ColorRules;
using PPS.Enumerations;
using PPS.Allgemein;
using PPS.Ressourcen.Gemeinkosten.Lohnpools;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Nothing here keeps von before bis. Both are DateTime.MinValue by default.
    /// </summary>
    public struct Zeitraum
    {
        public DateTime von;
        public DateTime bis;
    }
}
