namespace WaWi.ImportExport.Kardex
{
	/// <summary>
	/// Der Zeitgeber, der den automatischen Abgleich mit dem Kardex-Lager anstößt
	/// (<see cref="MsSQLEinrichtung.KardexTimerExport"/>; solange keiner läuft, null).
	/// </summary>
	public class KardexAbgleichTimer : System.Windows.Forms.Timer
	{
	}
}
