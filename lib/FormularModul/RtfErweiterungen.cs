using System.Text;

namespace FormularModul
{
	/// <summary>
	/// Hilfen für Werte, die in RTF-Felder der Berichtsformulare gehen.
	/// </summary>
	public static class RtfErweiterungen
	{
		/// <summary>
		/// Maskiert Text für RTF: "\", "{" und "}" mit Backslash, Zeichen über 127 als \uN?.
		/// </summary>
		public static string Encode4RTF(this string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return "";
			}
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
				{
					sb.Append('\\').Append(c);
				}
				else if (c > 127)
				{
					sb.Append("\\u").Append((int)(short)c).Append('?');
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
