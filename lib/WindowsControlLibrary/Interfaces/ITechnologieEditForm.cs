namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Bearbeitungsmaske einer Technologie (über ObjectSupport geladen).
	/// </summary>
	public interface ITechnologieEditForm
	{
	}
}
