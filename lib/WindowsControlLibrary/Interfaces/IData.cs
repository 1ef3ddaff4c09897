namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die benutzerdefinierten Zusatzfelder eines Datensatzes (ICustomizedRecord.Data).
	/// </summary>
	public interface IData
	{
	}
}
