/*
 * Two members, KleinsterEKP = 0 and GroessterEKP = 1, in declaration order.
 */
namespace InventurModul
{
	public enum PosFehlmengenauswahl { KleinsterEKP, GroessterEKP }
}
