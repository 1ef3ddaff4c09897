/*
 * Date entry tied via Satz to an IVDA4905Ordnungssatz: LieferVon/LieferBis range and Menge, plus
 * writable BelegPos, Typ and Meldung.
 */
using System;

namespace WaWi.Belege.Interfaces
{
    public interface IVDAabrufdatum
    {
        VDAdatumSchlüssel DatumSchlüssel { get; }
        DateTime LieferBis { get; }
        DateTime LieferVon { get; }
        IVDA4905Ordnungssatz Satz { get; }
        IArtikelPosition BelegPos { get; set; }
        VDAabrufdatumTyp Typ { get; set; }
        int Menge { get; }
        string Meldung { get; set; }
    }
}
