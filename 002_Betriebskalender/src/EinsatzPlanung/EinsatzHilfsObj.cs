/*
 * Plain holder grouping a resource's absences and history sets with its entry and exit dates.
 */
using System.Collections;

namespace Betriebskalender.EinsatzPlanung
{
	public class EinsatzHilfsObj
	{
		public ArrayList ArrAbwesenheit = new ArrayList();
		public ArrayList ArrHistorySet = new ArrayList();
		public DatabaseLibrary.ZephirDate RessAustrittsdatum;
		public DatabaseLibrary.ZephirDate RessEintrittsdatum;
		public int ID;
	}
}
