/*
 * Passed to ILagerplanung.Lagerplanen, where Normal is 0 and Rückgängig is 1.
 */
namespace LagerModul
{
	public enum Option { Normal, Rückgängig }
}
