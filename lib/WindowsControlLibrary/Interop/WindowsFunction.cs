using System;
using System.Runtime.InteropServices;

namespace WindowsControlLibrary.Interop
{
	/// <summary>Nachrichten an Fenster senden (Windows-API); wo sie nicht zur Verfügung steht, geschieht nichts.</summary>
	public static class WindowsFunction
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessageNativ(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		private static extern bool PostMessageNativ(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>Sendet die Nachricht und wartet auf ihre Verarbeitung; gibt das Ergebnis der Fensterprozedur zurück.</summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			try {
				return SendMessageNativ(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)).ToInt32();
			}
			catch (DllNotFoundException) {
				return 0;
			}
			catch (EntryPointNotFoundException) {
				return 0;
			}
		}

		public static int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
		{
			return SendMessage(hWnd, msg, wParam, lParam.ToInt32());
		}

		/// <summary>Stellt die Nachricht in die Warteschlange des Fensters, ohne auf ihre Verarbeitung zu warten.</summary>
		public static bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
		{
			try {
				return PostMessageNativ(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
			}
			catch (DllNotFoundException) {
				return false;
			}
			catch (EntryPointNotFoundException) {
				return false;
			}
		}
	}
}
