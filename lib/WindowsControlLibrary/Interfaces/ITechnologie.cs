namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Technologie (Arbeitsplan) (über ObjectSupport geladen).
	/// </summary>
	public interface ITechnologie
	{
	}
}
