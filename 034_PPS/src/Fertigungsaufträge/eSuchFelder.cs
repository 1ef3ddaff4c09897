/*
 * Search fields numbered 1 to 7, with NONE as -1.
 */
namespace PPS.Fertigungsaufträge
{
	public enum eSuchFelder{ AU_NR=1, ARTIKEL_NR_2=2, BEZ=3, TECH_NR=4
							, WAWI_AU_NR=5, WERKBEREICH=6, ZEICH_NR=7, NONE=-1 }
}
