using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Interop
{
	/// <summary>LVN_ODCACHEHINT: die Zeilen, die eine virtuelle Liste gleich anzeigen wird.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct NMLVCACHEHINT
	{
		public NMHDR hdr;
		public int iFrom;
		public int iTo;
	}
}
