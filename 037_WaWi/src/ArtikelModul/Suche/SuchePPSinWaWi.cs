/*
 * Search scope values start at 1, so the default 0 matches no member.
 */
using DatabaseLibrary;

namespace ArtikelModul.Suche
{
	public enum SuchePPSinWaWi
	{
		Alle = 1,
		nurTechnologie = 2,
		nurMaterial = 3
	}
}
