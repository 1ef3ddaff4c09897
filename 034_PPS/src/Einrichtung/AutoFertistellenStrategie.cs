/*
 * Four strategies with fixed values 0 to 3; MANUELL is 0.
 */
namespace PPS.Einrichtung
{
	public enum AutoFertistellenStrategie
	{
		MANUELL = 0,
		GUTMENGE = 1,
		GESAMT_GUTMENGE = 2,
		SOLLMENGE = 3
	}
}
