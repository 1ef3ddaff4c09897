namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Hilfen zu den Strukturtypen (Ressourcenarten) für die Masken.
	/// </summary>
	public static class Strukturen
	{
		/// <summary>
		/// Die Bezeichnung eines Strukturtyps, wie die Masken sie zeigen; null ergibt "".
		/// </summary>
		public static string GetStrukturTypBezeichnung(StrukturTyp typ)
		{
			return ReferenceEquals(typ, null) ? "" : typ.Bezeichnung;
		}
	}
}
