using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Interop
{
	/// <summary>LVN_GETDISPINFO: die Listenansicht fragt nach Text oder Bild eines Eintrags.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct LVDISPINFO
	{
		public NMHDR hdr;
		public LVITEM item;
	}
}
