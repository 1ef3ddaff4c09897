/*
 * One-member contract: implementers load their ProdArt data for the article variant passed in.
 */
namespace WaWi.Artikel.Artikelstamm
{
    public interface IPPSFremdleistungHistorieMaske
    {
        void LadenProdArtDaten(Artikel aktuelleVariante);
    }
}
