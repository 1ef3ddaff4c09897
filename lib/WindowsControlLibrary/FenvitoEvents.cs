using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Meldungen unter dem Namen, den die Fenvito-Teile verwenden; alles geht an
	/// ZephirEvents (derselbe Zwischenspeicher, dieselben Meldungsfenster).
	/// </summary>
	public static class FenvitoEvents
	{
		public static bool IsCacheEventsActive
		{
			get { return ZephirEvents.IsCacheEventsActive; }
		}

		public static string Messages
		{
			get { return ZephirEvents.Messages; }
		}

		public static void BeginCacheEvents()
		{
			ZephirEvents.BeginCacheEvents();
		}

		public static void EndCacheEvents()
		{
			ZephirEvents.EndCacheEvents();
		}

		public static void EndCacheEvents(IWin32Window owner)
		{
			ZephirEvents.EndCacheEvents(owner);
		}

		public static void EndCacheEvents(IWin32Window owner, bool anzeigen)
		{
			ZephirEvents.EndCacheEvents(owner, anzeigen);
		}

		public static void SetKontext(string kontext)
		{
			ZephirEvents.SetKontext(kontext);
		}

		public static void Notification(Exception ex)
		{
			ZephirEvents.Notification(ex);
		}

		public static void Notification(Exception ex, string überschrift)
		{
			ZephirEvents.Notification(ex, überschrift);
		}

		public static void Notification(Exception ex, string überschrift, MessageBoxIcon icon)
		{
			ZephirEvents.Notification(ex, überschrift, icon);
		}

		public static void Notification(string text)
		{
			ZephirEvents.Notification(text);
		}

		public static void Notification(string text, bool sofort)
		{
			ZephirEvents.Notification(text, sofort);
		}

		public static void Notification(string text, string überschrift)
		{
			ZephirEvents.Notification(text, überschrift);
		}

		public static void Notification(string text, string überschrift, MessageBoxIcon icon)
		{
			ZephirEvents.Notification(text, überschrift, icon);
		}
	}
}
