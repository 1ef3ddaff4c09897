using System;


namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    /// <summary>
    /// Flags: values can be combined, for example ImmerVorschlagen | WennNichtLieferbar = 3.
    /// </summary>
    [Flags]
    public enum AlternativartikelAnwendung
    {
        /// <summary>alternativa DB-Folge wird nach BasisArtikel verwendet</summary>
        ImmerVorschlagen = 1,
        /// <summary>alternativa DB-Folge wird nur verwendet wenn kein BasisArtikel verwendet werden kann</summary>
        WennNichtLieferbar = 2,
        /// <summary>alternativa DB-Folge wird nur verwendet wenn nur technologische Alternativartikel des BasisArtikels zur Verfügung stehen</summary>
        WennNurIndirektLieferbar = 4,
    }
}
