namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Mengenstaffel einer Kalkulation (über ObjectSupport geladen).
	/// </summary>
	public interface IKalkMengenStaffel
	{
	}
}
