using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Interop
{
	/// <summary>Benachrichtigung einer Listenansicht über einen Eintrag (z.B. LVN_BEGINDRAG).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct NMLISTVIEW
	{
		public NMHDR hdr;
		public int iItem;
		public int iSubItem;
		public int uNewState;
		public int uOldState;
		public int uChanged;
		public int ptActionX;
		public int ptActionY;
		public IntPtr lParam;
	}
}
