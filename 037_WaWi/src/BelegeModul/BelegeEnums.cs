/*
 * Lists three ways a Beleg price change is applied; Belegrabatt is the default.
 */
namespace BelegeModul
{
	public enum BelegPreisÄnderungsMethode
	{
		Belegrabatt,
		Positonsrabatt,
		PositionseinzelpreiseÄndern
	}
}
