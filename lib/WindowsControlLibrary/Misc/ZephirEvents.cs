using System;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Meldungen an den Benutzer. Außerhalb eines Sammelblocks zeigt Notification die Meldung
	/// sofort an; zwischen BeginCacheEvents und EndCacheEvents werden die Meldungen gesammelt und
	/// am Ende in einer Meldung gezeigt (Blöcke dürfen geschachtelt sein, es zählt der äußerste).
	/// </summary>
	public static class ZephirEvents
	{
		private static readonly object sperre = new object();
		private static readonly StringBuilder cache = new StringBuilder();
		private static int cacheTiefe;
		private static string kontext;
		private static MessageBoxIcon cacheIcon = MessageBoxIcon.None;

		/// <summary>
		/// true, solange Meldungen gesammelt werden.
		/// </summary>
		public static bool IsCacheEventsActive
		{
			get { return cacheTiefe > 0; }
		}

		/// <summary>
		/// Die bisher gesammelten Meldungen, eine je Zeile ("" wenn keine).
		/// </summary>
		public static string Messages
		{
			get
			{
				lock (sperre)
				{
					return cache.ToString();
				}
			}
		}

		/// <summary>
		/// Beginnt einen Sammelblock.
		/// </summary>
		public static void BeginCacheEvents()
		{
			lock (sperre)
			{
				if (cacheTiefe == 0)
				{
					cache.Length = 0;
					kontext = null;
					cacheIcon = MessageBoxIcon.None;
				}
				cacheTiefe++;
			}
		}

		/// <summary>
		/// Beendet einen Sammelblock und zeigt die gesammelten Meldungen (ohne Besitzerfenster).
		/// </summary>
		public static void EndCacheEvents()
		{
			EndCacheEvents(null, true);
		}

		/// <summary>
		/// Beendet einen Sammelblock und zeigt die gesammelten Meldungen über dem Fenster Owner.
		/// </summary>
		public static void EndCacheEvents(IWin32Window Owner)
		{
			EndCacheEvents(Owner, true);
		}

		/// <summary>
		/// Beendet einen Sammelblock. Endet damit der äußerste Block, werden die gesammelten
		/// Meldungen gezeigt (wenn Anzeigen, unter der Überschrift) und verworfen.
		/// </summary>
		public static void EndCacheEvents(IWin32Window Owner, bool Anzeigen, string Überschrift)
		{
			lock (sperre)
			{
				if (cacheTiefe == 1 && !string.IsNullOrEmpty(Überschrift))
					kontext = Überschrift;
			}
			EndCacheEvents(Owner, Anzeigen);
		}

		/// <summary>
		/// Beendet einen Sammelblock. Endet damit der äußerste Block, werden die gesammelten
		/// Meldungen gezeigt (wenn Anzeigen) und verworfen.
		/// </summary>
		public static void EndCacheEvents(IWin32Window Owner, bool Anzeigen)
		{
			string text;
			string überschrift;
			MessageBoxIcon icon;
			lock (sperre)
			{
				if (cacheTiefe == 0)
					return;
				cacheTiefe--;
				if (cacheTiefe > 0)
					return;
				text = cache.ToString();
				überschrift = kontext;
				icon = cacheIcon;
				cache.Length = 0;
				kontext = null;
				cacheIcon = MessageBoxIcon.None;
			}

			if (Anzeigen && text.Length > 0)
			{
				if (!string.IsNullOrEmpty(überschrift))
					text = überschrift + Environment.NewLine + Environment.NewLine + text;
				Anzeige(Owner, text, Sprachtools.S_Hinweis, icon == MessageBoxIcon.None ? MessageBoxIcon.Information : icon);
			}
		}

		/// <summary>
		/// Verwirft die gesammelten Meldungen, der Sammelblock bleibt offen.
		/// </summary>
		public static void ClearCache()
		{
			lock (sperre)
			{
				cache.Length = 0;
				cacheIcon = MessageBoxIcon.None;
			}
		}

		/// <summary>
		/// Setzt die Zeile, die den gesammelten Meldungen bei der Anzeige vorangestellt wird.
		/// </summary>
		public static void SetKontext(string Kontext)
		{
			lock (sperre)
			{
				kontext = Kontext;
			}
		}

		/// <summary>
		/// Prüft, dass kein Sammelblock offen ist (z.B. durch eine Ausnahme nicht geschlossen).
		/// Ein offener Block wird geschlossen und seine Meldungen gezeigt; im Debug-Build wird
		/// zusätzlich gewarnt.
		/// </summary>
		public static void TestCacheIsDisabled()
		{
			if (!IsCacheEventsActive)
				return;
			System.Diagnostics.Debug.Fail("ZephirEvents: BeginCacheEvents ohne EndCacheEvents");
			lock (sperre)
			{
				cacheTiefe = 1;
			}
			EndCacheEvents(null, true);
		}

		public static void Notification(Exception ex)
		{
			Notification(ex, Sprachtools.S_Fehler);
		}

		public static void Notification(Exception ex, string Überschrift)
		{
			Notification(ex, Überschrift, MessageBoxIcon.Error);
		}

		public static void Notification(Exception ex, string Überschrift, MessageBoxIcon Icon)
		{
			if (ex == null)
				return;
			string text = ex.Message;
			if (ex is System.Security.SecurityException)
				Icon = MessageBoxIcon.Stop;
			Melden(text, Überschrift, Icon);
		}

		public static void Notification(string Text)
		{
			Notification(Text, Sprachtools.S_Hinweis, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Meldet einen Text; mit Sofort wird er auch in einem Sammelblock gleich gezeigt.
		/// </summary>
		public static void Notification(string Text, bool Sofort)
		{
			if (Sofort)
				Anzeige(null, Text, Sprachtools.S_Hinweis, MessageBoxIcon.Information);
			else
				Notification(Text);
		}

		public static void Notification(string Text, string Überschrift)
		{
			Notification(Text, Überschrift, MessageBoxIcon.Information);
		}

		public static void Notification(string Text, string Überschrift, MessageBoxIcon Icon)
		{
			Melden(Text, Überschrift, Icon);
		}

		private static void Melden(string text, string überschrift, MessageBoxIcon icon)
		{
			if (text == null)
				return;
			lock (sperre)
			{
				if (cacheTiefe > 0)
				{
					cache.AppendLine(text);
					if (Gewicht(icon) > Gewicht(cacheIcon))
						cacheIcon = icon;
					return;
				}
			}
			Anzeige(null, text, überschrift, icon);
		}

		private static int Gewicht(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return 3;
				case MessageBoxIcon.Warning: return 2;
				case MessageBoxIcon.Information: return 1;
				default: return 0;
			}
		}

		private static void Anzeige(IWin32Window owner, string text, string überschrift, MessageBoxIcon icon)
		{
			if (owner != null)
				MessageBox.Show(owner, text, überschrift ?? Application.ProductName, MessageBoxButtons.OK, icon);
			else
				MessageBox.Show(text, überschrift ?? Application.ProductName, MessageBoxButtons.OK, icon);
		}
	}
}
