namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Bereich der Unternehmensstruktur (PersonalModul.Unternehmensstruktur.Bereich). Teile, die den Typ selbst nicht kennen, erkennen ihn an dieser Schnittstelle.
	/// </summary>
	public interface IBereich
	{
	}
}
