/*
 * Four members valued 0 to 3, where ArtikelZusammenfassen is the default.
 */
namespace LagerModul
{
	public enum LagerObjekteDarstellung
	{
		ArtikelZusammenfassen
			, LagerorteZusammenfassen
			, LagerbereicheZusammenfassen
			, LagerplätzeEinzeln
	}
}
