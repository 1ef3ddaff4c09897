namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Kalkulationsgrundlagen eines Arbeitsgangs (über ObjectSupport geladen).
	/// </summary>
	public interface IKalkAGGrundlagen
	{
	}
}
