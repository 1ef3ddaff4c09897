/*
 * Plain record of one shift model history entry with entry and exit dates and week counters.
 */
using System;

namespace Betriebskalender.EinsatzPlanung
{
	public class SchichtModellHistorySet
    {
		public System.DateTime Eintrittsdatum;
		public DatabaseLibrary.ZephirDate  Austrittsdatum;
		public int anzArbWochen;
		public int BeginWithWoNummer;
		public int FirstRecordsNr;
		public int SchichtModellHistoryID;
		public int WoAnzahl;
	}
}
