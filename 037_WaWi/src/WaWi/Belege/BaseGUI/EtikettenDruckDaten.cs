/*
 * Plain data holder for printing labels for an article: serial and batch numbers, drawing number,
 * version, labels per batch, quantity and customer, document and business-partner fields. The
 * constructor fills the article fields and copies the commodity number from the base article; all
 * other public fields are set by the caller afterwards.
 */
using WaWi.Artikel.Artikelstamm;




using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
  public class EtikettenDruckDaten
  {
    public WaWi.Artikel.Artikelstamm.Artikel Artikel;
    public string Seriennr;
    public string Chargennr;
    public int EtikettenProCharge;
    public string Zeichnungsnr;
    public string Version;
    public string Herstellungsdatum;
    public string Belegdatum;
    public decimal Menge;

    public string Kundenartikelnummer; 
    /// <summary>
    /// These strings default to empty, while the other string fields stay null until set.
    /// </summary>
    public string Kundenaufragsnummer = "";
    public string KundenPositionsNummer = "";
    public string Kundenartikelbezeichnung;
    public int KundenNummerbeleg;
    public string Kundenbezeichnungbeleg;
    public string ArtikelWarenNummer;
    public string Einheit = "";

    public int BelegNummer;

    public string GeschäftspartnerBezeichnung;
    public int GeschäftspartnerNummer;
    public bool IstEinkaufBeleg;
    public string Bezeichnung1;
    public string Bezeichnung2;
    public string Artikelnummer2;

    public EtikettenDruckDaten(
                                WaWi.Artikel.Artikelstamm.Artikel artikel
                               , string seriennr
                               , string chargennr
                               , string zeichnungsnr
                               , string version
                               , int etikettenProCharge
                              )
    {
      // The artikel argument must not be null and must have a BasisArtikel, since the constructor
      // reads artikel.BasisArtikel.WarenNummer.
      Artikel = artikel;
      Seriennr = seriennr;
      Chargennr = chargennr;
      Zeichnungsnr = zeichnungsnr;

      Version = version;
      EtikettenProCharge = etikettenProCharge;

      //Referenz wird kopiert nicht länger verlinkt
      ArtikelWarenNummer = artikel.BasisArtikel.WarenNummer;
    }
  }
}
