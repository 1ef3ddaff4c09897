using System;


namespace WaWi.Belege.Base
{
    /// <summary>
    /// Enum zum schnellen Speichern der Positionsdaten
    /// </summary>
    public enum QuickSaveEnumPos
    {
        /// <summary>
        /// Sequential, not bit values: each constant names exactly one field and cannot be combined
        /// with another.
        /// </summary>
        dummy=0,
        fpAbgerufeneMenge=1,
        fpAbschlagsMenge=2,
        fpAb2ReMenge=3,
        fpRetoureMenge=4,
        fpInRechnung = 5
    }
}
