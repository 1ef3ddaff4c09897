namespace PPS.Planung.Technologien 
{
	/// <summary>
	/// Beschreibt den aktuellen Bereich der Tätigkeiten des Anwenders 
	/// </summary>
	public enum ArtAngelegtVerantwortungsBereich
	{
        User,
        System
	}
}
