namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Kalkulation einer Technologie (über ObjectSupport geladen).
	/// </summary>
	public interface IKalkulation
	{
	}
}
