namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Der Schalter der Termin-/Erinnerungsprüfung: solange er aus ist, übergeht die zeitgesteuerte Prüfung
	/// ihre Läufe (lange Arbeiten wie das Aktualisieren der Formulare schalten ihn für ihre Dauer aus, das
	/// Menü "Termine deaktivieren" auf Dauer).
	/// </summary>
	public static class TimerThreadManager
	{
		private static volatile bool timerIsEnabled = true;

		/// <summary>Ob die zeitgesteuerte Prüfung läuft.</summary>
		public static bool TimerIsEnabled
		{
			get { return timerIsEnabled; }
		}

		public static void EnableTimer()
		{
			timerIsEnabled = true;
		}

		public static void DisableTimer()
		{
			timerIsEnabled = false;
		}
	}
}
