/*
 * Contract for a discount or price entry that is also an IDatabaseRow. It ties a value and a
 * quantity to an article or a catalogue item, a customer or a supplier, a validity span from
 * DateVon to DateBis, a currency and a WaWiBereich. Article and catalogue item appear both as
 * settable objects and as read-only integer IDs.
 */
using DatabaseLibrary;
using ArtikelModul.Rabatte;
using FiBuModul.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WaWi.Artikel.Lieferantenkatalog;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Rabatte
{
    public interface IRabatt:IDatabaseRow
    {
        Artikelstamm.Artikel Artikel { get; set; }
        FiBuModul.Base.WaWiBereich WaWiBereich { get; set; }
        DatabaseLibrary.ZephirDate DateBis { get; set; }
        DatabaseLibrary.ZephirDate DateVon { get; set; }
        Geschäftspartner.Kunden Kunde { get; set; }
        WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lieferzeit { get; set; }
        WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheit Einheit { get; }
        Geschäftspartner.Lieferant Lieferant { get; set; }
        RabattTyp RabattTyp { get; set; }
        WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Katalogartikel { get; set; }
        bool KalkulationSperre { get; set; }
        /// <summary>
        /// Read-only, unlike the settable RabattTyp above.
        /// </summary>
        bool RabattTypMengeAb { get; }
        /// <summary>
        /// Callers cannot replace the array through this property, but its elements stay writable.
        /// </summary>
        decimal[] Preisliste { get; }
        decimal Menge { get; set; }
        decimal MindestBestellwert { get; set; }
        decimal MengeProPreis { get; }
        decimal Wert { get; set; }
        int ArtikelID {get;}
        int KatalogartikelID {get;}
        int TechnologiePositionsID { get; set; }
        /// <summary>
        /// Write-only: the variant ID can be set here but not read back through this interface.
        /// </summary>
        int VariantenID {set;}
        int WährungID {get;set;}
        string AngebotNr { get; set; }
        int GetHashCode();
        ArtikelfaktorenInfo ArtikelfaktorenInfo(bool neuLaden);
    }
}
