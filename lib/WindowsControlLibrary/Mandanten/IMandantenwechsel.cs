namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Kennzeichnet das Fenster, das den Wechsel des Mandanten (Abmelden und Anmelden an einer
	/// anderen Mandantendatenbank) ausführen kann: das Hauptfenster.
	/// </summary>
	public interface IMandantenwechsel
	{
	}
}
