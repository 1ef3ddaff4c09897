/*
 * Every member is a distinct power of two, from 1 (bit 0) to 8388608 (bit 23), so options can be
 * combined with bitwise OR. The enum has no Flags attribute, so ToString of such a combination
 * prints the number rather than member names.
 */
namespace WaWi.Artikel.Artikelstamm.ImportExportXML
{
    public enum ArtikelImportOptionen
    {
        Bild = 1,
        Langtext = 2,
        Kurztext = 4,
        FaktorLagerZuPPS = 8,
        FaktorEkZuLager = 16,
        PPSE = 32,
        VKE = 64,
        EKE = 128,
        OptLager = 256,
        OptFak = 512,
        Opt = 1024,
        SCZN = 2048,
        ZnVer = 4096,
        Matchcode = 8192,
        Maße = 16384,
        Bez2 = 32768,
        Bez1 = 65536,
        ArtNr2 = 131072,
        NeuGeändert = 262144,
        NeuAngelegt = 524288,
        NeuLangtext = 1048576,
        NeuKurztext = 2097152,
        Geändert = 4194304,
        Angelegt = 8388608,
    }
}
