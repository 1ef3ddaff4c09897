namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Kennzeichnet das Hauptfenster des Programms.
	/// </summary>
	public interface IMainWindow
	{
	}
}
