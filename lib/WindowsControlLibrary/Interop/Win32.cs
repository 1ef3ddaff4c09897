using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Interop
{
	/// <summary>Aufrufe der Windows-API für Bildlaufleisten.</summary>
	public static class Win32
	{
		public const int SB_HORZ = 0;
		public const int SB_VERT = 1;

		public enum ScrollBarFlags
		{
			Horizontal = SB_HORZ,
			Vertical = SB_VERT
		}

		public enum ScrollBarDirection
		{
			SB_HORZ = 0,
			SB_VERT = 1,
			SB_CTL = 2,
			SB_BOTH = 3
		}

		[DllImport("user32.dll", EntryPoint = "GetScrollPos")]
		private static extern int GetScrollPosNativ(IntPtr hWnd, int nBar);

		/// <summary>
		/// Die Position der Bildlaufleiste <paramref name="nBar"/> (<see cref="SB_VERT"/>: bei einer Liste die Nummer der
		/// obersten sichtbaren Zeile). 0, wo die Windows-API nicht zur Verfügung steht.
		/// </summary>
		public static int GetScrollPos(IntPtr hWnd, int nBar)
		{
			try {
				return GetScrollPosNativ(hWnd, nBar);
			}
			catch (DllNotFoundException) {
				return 0;
			}
			catch (EntryPointNotFoundException) {
				return 0;
			}
		}
	}
}
