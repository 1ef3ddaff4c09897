/*
 * Two modes: 1 takes material out, 2 returns it.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Enumeration
	/// </summary>
	public enum MaterialEntnahmeObjektModus
	{
		Materialentnahme = 1,
		Materialrückgabe = 2
	}
}
