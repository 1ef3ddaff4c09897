/*
 * Three members, where Undefiniert is 0, so an unassigned field holds it.
 */
namespace PostbuchModul
{
	public enum VerknüpfteDatensätze { Undefiniert, Löschen, Ignorieren }
}
