using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Fenvito
{
	/// <summary>
	/// Handle-Zähler des Hauptfensters: der Leerlauf zeigt die höchste Zahl der Handles in der Fensterliste,
	/// die Fehlerbehandlung legt die Zähler (Handles, GDI- und USER-Objekte) dem Fehlerbericht bei, wenn die
	/// Ausnahme nach erschöpften Handles aussieht.
	/// </summary>
	public static class HC_Support
	{
		private static int maxHandles;

		[DllImport("user32.dll")]
		private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

		/// <summary>
		/// Die höchste Zahl der Handles des Prozesses seit dem Start (mit dem jetzigen Stand).
		/// </summary>
		public static int GetMaxHandleCount()
		{
			int jetzt = Process.GetCurrentProcess().HandleCount;
			if (jetzt > maxHandles)
				maxHandles = jetzt;
			return maxHandles;
		}

		/// <summary>
		/// Die Zähler als Text für den Fehlerbericht.
		/// </summary>
		public static string GetUserHandleCounter()
		{
			Process p = Process.GetCurrentProcess();
			string text = "Handles: " + p.HandleCount + " (max. " + GetMaxHandleCount() + ")";
			try
			{
				text += ", GDI: " + GetGuiResources(p.Handle, 0) + ", USER: " + GetGuiResources(p.Handle, 1);
			}
			catch (Exception)
			{
				// user32 fehlt (kein Windows): die GDI-/USER-Zähler entfallen
			}
			return text;
		}

		/// <summary>
		/// Gibt nicht mehr benutzten Speicher frei, ohne auf die Finalizer zu warten: der Leerlauf des Hauptfensters ruft
		/// es nach jeder Folge von Nachrichten auf, und das Warten auf den Finalizer-Thread kann dort den UI-Thread blockieren.
		/// </summary>
		public static void ForceGC()
		{
			GC.Collect();
		}
	}

	/// <summary>
	/// Gibt nicht mehr benutzten Speicher frei (volle Garbage Collection mit den Finalizern).
	/// </summary>
	public static class GC_Support
	{
		public static void ForceGC()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
