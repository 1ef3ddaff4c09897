/*
 * Contract for one VDA 4905 record (Ordnungssatz): new call-off number and date, plus both an Alt
 * and an AltLautDB variant of the previous ones. It also carries customer plant, unloading point
 * and material keys, and its list of IVDAabrufdatum delivery dates. Only Artikel, Importieren and
 * Meldung are writable, so consumers can attach an article, flag the record and leave a message.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using System;
using System.Collections.Generic;

namespace WaWi.Belege.Interfaces
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    public interface IVDA4905Ordnungssatz
    {
        DateTime AbrufdatumAlt { get; }
        DateTime AbrufdatumNeu { get; }
        DateTime AbrufdatumAltLautDB { get; }
        /// <summary>
        /// Each entry's Satz property is typed back to this record interface.
        /// </summary>
        List<IVDAabrufdatum> Liefertermine { get; }
        Artikel Artikel { get; set; }
        VDAverwendungsschlüssel Verwendungsschlüssel { get; }
        VDAanlieferungsIntervall AnlieferungsIntervall { get; }
        Einheit Einheit { get; }
        bool Importieren { get; set; }
        int AbrufnummerAlt { get; }
        int AbrufnummerAltLautDB { get; }
        int AbrufnummerNeu { get; }
        int SendungKundenID { get; }
        string Abladestelle { get; }
        string LagerKunde { get; }
        string MatNr { get; }
        string Meldung { get; set; }
        string Text { get; }
        string WerkAbSt { get; }
        string WerkKunde { get; }
        string ZeichenKunde { get; }
        /// <summary>
        /// ulong leaves room for order numbers too large for int or uint.
        /// </summary>
        ulong AuftrNr { get; }
    }
}
