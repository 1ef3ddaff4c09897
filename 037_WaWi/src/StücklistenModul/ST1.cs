/*
 * Internal struct bundling a ZephirDataRow, a cursor, an id and an SCNr, where scn defaults to
 * None.
 */
using DatabaseLibrary;

namespace StücklistenModul
{
	#region struct ST1
	internal struct ST1
	{
		public ZephirDataRow zdr;
		public int cursor;
		public int id;
		public SCNr scn;
	}
	#endregion
}
