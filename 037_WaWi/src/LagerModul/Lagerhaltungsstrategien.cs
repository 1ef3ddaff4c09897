/*
 * Five members valued 0 to 4, with Unbekannt last at 4.
 */
namespace LagerModul
{
	public enum Lagerhaltungsstrategien { FIFO, LIFO, KleinsterEKP, GrößterEKP, Unbekannt }
}
