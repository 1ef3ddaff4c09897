namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Welche Datensätze eine Suche liefert: nur lebende (nicht archivierte), nur archivierte oder beide.
	/// </summary>
	public enum eArchivSuche
	{
		Lebend = 0,
		Archiv = 1,
		LebendUndArchiv = 2
	}
}
