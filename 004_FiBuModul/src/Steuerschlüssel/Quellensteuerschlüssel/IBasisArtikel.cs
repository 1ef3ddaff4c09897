/*
 * An item with a read-only ID and Dienstleistung flag, carrying two settable Steuerschlüssel
 * properties.
 */
namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
    public interface IBasisArtikel
    {
        Steuerschlüssel QStGewinnNatPerson { get; set; }
        Steuerschlüssel QStGewinnJurPerson { get; set; }
        int ID { get; }
        bool Dienstleistung { get; }
    }
}
