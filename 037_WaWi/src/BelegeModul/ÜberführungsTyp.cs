/*
 * Two members, where Komplettüberführung is 0 and therefore the default.
 */
namespace BelegeModul
{
	public enum ÜberführungsTyp
	{
		Komplettüberführung, Positionsüberführung
	}
}
