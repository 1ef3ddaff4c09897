using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Lädt die Reiterseiten einer Maske erst, wenn sie gebraucht werden: jede Seite hat ihre Lademethode, die beim
	/// Sichtbarwerden der Seite (oder auf Anforderung) einmal läuft, bis die Seiten wieder auf "ungeladen" gesetzt werden
	/// (ein anderer Datensatz wird angezeigt).
	/// </summary>
	public class TabPageLadeToolkit
	{
		private readonly Dictionary<TabPage, MethodInvoker> lader = new Dictionary<TabPage, MethodInvoker>();
		private readonly HashSet<TabPage> geladen = new HashSet<TabPage>();

		/// <summary>Meldet die Seite mit ihrer Lademethode an; sie wird geladen, sobald sie sichtbar wird.</summary>
		public void Add(TabPage Seite, MethodInvoker Laden)
		{
			lader[Seite] = Laden;
			Seite.VisibleChanged += (s, e) => { if (Seite.Visible) TabPageLaden(Seite); };
		}

		/// <summary>Lädt die Seite, wenn sie seit dem letzten Zurücksetzen noch nicht geladen wurde.</summary>
		public void TabPageLaden(TabPage Seite)
		{
			MethodInvoker laden;
			if (geladen.Contains(Seite) || !lader.TryGetValue(Seite, out laden))
				return;
			geladen.Add(Seite);
			laden();
		}

		/// <summary>Setzt alle Seiten auf ungeladen (der angezeigte Datensatz hat gewechselt).</summary>
		public void AlleTabpagesAufUngeladenZurücksetzen()
		{
			geladen.Clear();
		}

		/// <summary>Lädt jede noch nicht geladene Seite (z.B. vor dem Speichern).</summary>
		public void AlleUngeladenenTabpagesLaden()
		{
			foreach (TabPage seite in new List<TabPage>(lader.Keys))
				TabPageLaden(seite);
		}

		/// <summary>Lädt die Seiten, die gerade im Vordergrund ihres Reiters stehen.</summary>
		public void SichtbareTabpageAnzeigen()
		{
			foreach (TabPage seite in new List<TabPage>(lader.Keys))
			{
				TabControl reiter = seite.Parent as TabControl;
				if (reiter == null || reiter.SelectedTab == seite)
					TabPageLaden(seite);
			}
		}
	}
}
