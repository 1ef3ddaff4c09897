/*
 * Two members, Und = 0 and Nicht = 1, where Und is the default.
 */
namespace InventurModul
{
	public enum VorgVerknuepfung { Und, Nicht }
}
