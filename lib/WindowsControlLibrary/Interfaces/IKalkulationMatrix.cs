namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Matrix der Kalkulationsknoten (über ObjectSupport geladen).
	/// </summary>
	public interface IKalkulationMatrix
	{
	}
}
