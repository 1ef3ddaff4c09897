namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Baugruppenposition einer Technologie (über ObjectSupport geladen).
	/// </summary>
	public interface IBaugruppenPosition
	{
	}
}
