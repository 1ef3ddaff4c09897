/*
 * Carries what one label print needs: the article plus its serial, batch and drawing numbers and
 * version. The constructor only copies its five arguments into public fields.
 */
#region

using ArtikelModul;

#endregion

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
    public struct EtikettenDruckDaten
    {
        public Artikel Artikel;
        public string Seriennr;
        public string Chargennr;
        public string Zeichnungsnr;
        public string Version;

        public EtikettenDruckDaten(Artikel artikel, string seriennr, string chargennr, string zeichnungsnr, string version)
        {
            Artikel = artikel;
            Seriennr = seriennr;
            Chargennr = chargennr;
            Zeichnungsnr = zeichnungsnr;
            Version = version;
        }
    }
}
