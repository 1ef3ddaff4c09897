/*
 * Eight members valued 0 to 7 in order, numbered in sequence rather than as bit flags.
 */
namespace InventurModul
{
	public enum AufzählungsArt { Keine, Chargen, Serien, SerieCharge, Zeichnung, SerieZeichnung, ChargeZeichnung, SerieChargeZeichnung }
}
