/*
 * Sequential layout keeps the fields in their declared order so the struct matches the native
 * layout.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace PPS.Fertigungsaufträge
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct LVHITTESTINFO
	{
		public Point pt;
		public int flags;
		public int iItem;
		public int iSubItem;
	}
}
