using System;


namespace WaWi.Belege.Base
{
    /// <summary>
    /// KonsistenzFehlerbehandlung
    /// </summary>
    [Flags]
    public enum KonsistenzFehlerTyp
    {
        /// <summary>
        /// 0 means no bit is set. Test it by equality, because HasFlag(Fehlerfrei) is always true.
        /// </summary>
        Fehlerfrei=0,
        /// <summary>Rohgewinn enthält Fehler</summary>
        Rohgewinn = 1,
        /// <summary>Preisberechnung enthält Fehler</summary>
        Rundungsfehler = 2,
        /// <summary>Summen sind falsch, muss von Routinen behandelt werden</summary>
        Anderes = 4
    }
}
