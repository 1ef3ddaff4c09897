namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Bearbeitungsmaske eines Fertigungsauftrags (über ObjectSupport geladen).
	/// </summary>
	public interface IFertigungsauftragEditForm
	{
	}
}
