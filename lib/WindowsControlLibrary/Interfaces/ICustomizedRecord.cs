namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Datensatz mit benutzerdefinierten Zusatzfeldern; die Zusatzfelder hängen an seiner ID.
	/// </summary>
	public interface ICustomizedRecord
	{
		int ID { get; }
	}
}
