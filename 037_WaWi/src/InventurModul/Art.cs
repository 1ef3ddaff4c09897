/*
 * Four members valued 0 to 3, where Normalinventur is the default.
 */
namespace InventurModul
{
	public enum Art { Normalinventur, Nullinventur, Bewertungsinventur, Lagerbuchung }
}
