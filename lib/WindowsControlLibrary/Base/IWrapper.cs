namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Ein Wert einer typsicheren Aufzählung: die gespeicherte ID und der angezeigte Text.
	/// </summary>
	public interface IWrapper
	{
		int ID { get; set; }

		string Value { get; set; }
	}
}
