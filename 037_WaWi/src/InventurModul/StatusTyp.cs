/*
 * Three members, where Fertig is 0 and therefore the default value.
 */
namespace InventurModul
{
	public enum StatusTyp { Fertig, Laufend, Bearbeitung }
}
