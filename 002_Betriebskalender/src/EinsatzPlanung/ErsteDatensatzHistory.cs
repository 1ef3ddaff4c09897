/*
 * Plain data holder of four public integer fields, with LviAbstand starting at zero and no
 * behaviour of its own.
 */
using System.Drawing.Drawing2D;

using WindowsControlLibrary.Benutzerverwaltung;

namespace Betriebskalender.EinsatzPlanung
{
	public class ErsteDatensatzHistory
	{
		#region Fields

		public int LviAbstand=0;
		public int WoNr;
		public int WoTag;
		public int ZeileNr;

		#endregion Fields
	}
}
