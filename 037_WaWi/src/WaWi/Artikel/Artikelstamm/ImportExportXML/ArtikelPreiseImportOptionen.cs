/*
 * Price-import option bits: EKP to Aktionspreis take 1 to 8, and their Neu counterparts take 16 to
 * 128, so they can be ORed.
 */
namespace WaWi.Artikel.Artikelstamm.ImportExportXML
{
    public enum ArtikelPreiseImportOptionen
    {
        EKP = 1,
        VKP = 2,
        VKPstaffeln = 4,
        Aktionspreis = 8,
        NeuEKP = 16,
        NeuVKP = 32,
        NeuVKPstaffeln = 64,
        NeuAktionspreis = 128,
    }
}
