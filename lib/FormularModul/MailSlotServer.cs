using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace FormularModul
{
	/// <summary>
	/// Der Empfänger eines Windows-Mailslots (\\.\mailslot\NAME): die Anwendung legt ihn an und liest die
	/// Nachrichten, die ein anderer Prozess (hier der PDF-Drucker, siehe SyncProgressForm) hineinschreibt.
	/// </summary>
	public static class MailSlotServer
	{
		/// <summary>Die Win32-Aufrufe (kernel32) für den Mailslot.</summary>
		public static class External
		{
			/// <summary>
			/// Legt den Mailslot an. maxMessageSize 0 = beliebig groß, readTimeout -1 = warten bis eine
			/// Nachricht da ist (MAILSLOT_WAIT_FOREVER).
			/// </summary>
			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern SafeFileHandle CreateMailslot(string lpName, int nMaxMessageSize, int lReadTimeout, IntPtr lpSecurityAttributes);

			/// <summary>
			/// Liest den Zustand: größte erlaubte Nachricht, Größe der nächsten Nachricht (-1 = keine),
			/// Zahl der wartenden Nachrichten und die Lese-Wartezeit.
			/// </summary>
			[DllImport("kernel32.dll", SetLastError = true)]
			[return: MarshalAs(UnmanagedType.Bool)]
			public static extern bool GetMailslotInfo(SafeFileHandle hMailslot, out IntPtr lpMaxMessageSize, out IntPtr lpNextSize, out IntPtr lpMessageCount, out IntPtr lpReadTimeout);
		}
	}
}
