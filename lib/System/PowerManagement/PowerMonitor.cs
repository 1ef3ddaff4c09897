using Microsoft.Win32;

namespace System.PowerManagement
{
	/// <summary>
	/// Verfolgt Ruhezustand und Wiederaufnahme des Rechners: ResumedEx ist false zwischen dem
	/// Übergang in den Ruhezustand und der Wiederaufnahme (dann ruhen die Erinnerungen).
	/// </summary>
	public class PowerMonitor
	{
		private static bool resumed = true;

		static PowerMonitor()
		{
			try
			{
				SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
			}
			catch (Exception)
			{
				// Ohne Ereignisse (kein Sitzungsfenster) gilt der Rechner als wach.
			}
		}

		private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			if (e.Mode == PowerModes.Suspend)
				resumed = false;
			else if (e.Mode == PowerModes.Resume)
				resumed = true;
		}

		/// <summary>true, solange der Rechner nicht im Ruhezustand ist (nach der Wiederaufnahme wieder true).</summary>
		public static bool ResumedEx
		{
			get { return resumed; }
		}
	}
}
