namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Der Dialog zur Zuordnung von Ressourcen zu einem Werkbereich (über ObjectSupport geladen).
	/// </summary>
	public interface IRessourcenZuordnungDialog
	{
	}
}
