namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Fenster, dessen Öffnen, Aktivieren, Schließen und Freigeben für die Performance-Anzeige
	/// mitgeschrieben wird (<see cref="WindowsControlLibrary.Base.ZephirBaseForm2.PerfLogger"/>).
	/// </summary>
	public interface IPerfLogger
	{
	}

	/// <summary>
	/// this.PerfLogger(Aktion) in Fenstern, die nicht von ZephirBaseForm2 erben.
	/// </summary>
	public static class PerfLoggerErweiterung
	{
		public static void PerfLogger(this IPerfLogger Fenster, char Aktion)
		{
			WindowsControlLibrary.Base.ZephirBaseForm2.PerfLogger(Fenster, Aktion);
		}
	}
}
