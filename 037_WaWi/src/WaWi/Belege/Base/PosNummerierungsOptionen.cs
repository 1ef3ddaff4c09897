namespace WaWi.Belege.Base
{
    public enum PosNummerierungsOptionen
    {
        /// <summary>
        /// Implicit values, NurIndex = 0.
        /// </summary>
        NurIndex,
        NurNumerisch,
        Alle,
        // die Optionen des KHK-Sage-Imports (eigene Werte): PositionenNeuNummerieren setzt mit ihnen nur die Indizes
        MultiplesDerBelegposNr,
        BelegErzeugen
    }
}
