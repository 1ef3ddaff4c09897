/*
 * Two members, where Bestand is 0 and the default, and EntnahmeFürFA is 1.
 */
namespace LagerModul
{
	public enum LEOTyp { Bestand, EntnahmeFürFA }
}
