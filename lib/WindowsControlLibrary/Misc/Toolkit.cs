using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Kleine Helfer der Masken: Sanduhr, Fokus weiterschalten, Verweise öffnen.
	/// </summary>
	public static class Toolkit
	{
		private static int warteZähler;

		/// <summary>
		/// Zeigt die Sanduhr an; jedes BeginWait braucht ein EndWait.
		/// </summary>
		public static void BeginWait()
		{
			warteZähler++;
			Cursor.Current = Cursors.WaitCursor;
			Application.UseWaitCursor = true;
		}

		/// <summary>
		/// Nimmt die Sanduhr weg, wenn kein BeginWait mehr offen ist.
		/// </summary>
		public static void EndWait()
		{
			if (warteZähler > 0)
				warteZähler--;
			if (warteZähler == 0)
			{
				Application.UseWaitCursor = false;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Setzt den Fokus auf das nächste Steuerelement der Tab-Reihenfolge.
		/// </summary>
		public static void Next(Control control)
		{
			Wechseln(control, true);
		}

		/// <summary>
		/// Setzt den Fokus auf das vorige Steuerelement der Tab-Reihenfolge.
		/// </summary>
		public static void Prev(Control control)
		{
			Wechseln(control, false);
		}

		private static void Wechseln(Control control, bool vorwärts)
		{
			if (control == null)
				return;
			Control container = (Control)control.FindForm() ?? control.Parent ?? control;
			Control aktiv = control;
			ContainerControl cc = container as ContainerControl;
			if (cc != null && cc.ActiveControl != null)
				aktiv = cc.ActiveControl;
			container.SelectNextControl(aktiv, vorwärts, true, true, true);
		}

		/// <summary>
		/// Öffnet einen Verweis (Internetadresse, E-Mail-Adresse oder Datei) mit dem Programm,
		/// das das System dafür vorsieht.
		/// </summary>
		public static void ExecuteLink(string link)
		{
			if (string.IsNullOrWhiteSpace(link))
				return;
			link = link.Trim();
			if (link.Contains("@") && !link.Contains("://") && !link.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
				link = "mailto:" + link;
			else if (link.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
				link = "http://" + link;
			Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
		}
	}
}
