namespace WaWi.Belege.Base
{
    public enum eKCO_EBEF
    {
        /// <summary>
        /// Explicit values from 1 to 14 with None = -1; e0 = 0 stands for no menu item.
        /// </summary>
        e0 = 0,
        miPreisanfrage=1,
        miBestellung=2,
        miEinlagerung=3,
        miEingangsrechnung=4,
        miProformarechnung=5,
        miEinlagerungUbL=6,
        miWareneingang=7,
        miRückgabeauftrag=8,
        miVerbrauchsmeldungLBS=9,
        miRüstscheinWR=10,
        miWarenrückgabe=11,
        miGutschrift=12,
        miAbrufbestellung=13,
        miStornierungEK = 14,
        None = -1
    }
}
