/*
 * Three loading modes with fixed values 0 to 2.
 */
namespace PPS.Berichte
{
	public enum LadenModus
	{
		Erzeuge = 0,
		Aktualisiere = 1,
		Lade = 2
	}
}
