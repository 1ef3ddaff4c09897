/*
 * Eight members valued 0 to 7, where Artikelnummer is the default.
 */
namespace InventurModul
{
	public enum VorgArt { Artikelnummer, Bezeichnung, Warengruppe, Lieferant, Mindestmenge, Mindestwert, AlleArtikel, Einlagerungszeitpunkt }
}
