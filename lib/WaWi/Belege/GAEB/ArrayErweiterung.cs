namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// Füllt ein Feld mit einem Wert, wie Zeile ihren Inhalt mit Leerzeichen vorbelegt.
	/// </summary>
	public static class ArrayErweiterung
	{
		public static void Fill<T>(this T[] Feld, T Wert)
		{
			for (int i = 0; i < Feld.Length; i++)
				Feld[i] = Wert;
		}
	}
}
