namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Übersetzung als Erweiterung eines Textes: "Text {0}".Translate(wert) ist
	/// Sprachtools.Translate("Text {0}", wert).
	/// </summary>
	public static class Übersetzung
	{
		public static string Translate(this string Key)
		{
			return Sprachtools.Translate(Key);
		}

		public static string Translate(this string Key, params object[] Variablen)
		{
			return Sprachtools.Translate(Key, Variablen);
		}
	}
}
