/*
 * Copy targets: staff, customers, suppliers, their contacts, or the current partner's contacts.
 */
namespace WaWi.DatensatzKopieren
{
    public enum KopierZiel
    {
        Personal,
        Kunden,
        KundenAnsprechpartner,
        Lieferanten,
        LieferantenAnsprechpartner,
        AnsprechpartnerInAktuellemGeschäftspartner
    }
}
