using System.Text;

namespace FormularModul
{
	/// <summary>
	/// Kodiert Text für eine Code-128-Barcodeschrift im Berichtsformular: Startzeichen B, die Zeichen,
	/// Prüfzeichen (Modulo 103), Stoppzeichen. Zeichen der Schrift: Wert 0-94 als Wert+32, ab 95 als
	/// Wert+100; Start B = 204, Stopp = 206.
	/// </summary>
	public class Code128
	{
		private const int START_B = 104;

		public static string Encode(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return "";
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(Zeichen(START_B));
			int summe = START_B;
			int stelle = 1;
			foreach (char c in text)
			{
				// Code B kennt nur die druckbaren ASCII-Zeichen; andere werden ausgelassen
				if (c < 32 || c > 126)
				{
					continue;
				}
				sb.Append(c);
				summe += (c - 32) * stelle++;
			}
			sb.Append(Zeichen(summe % 103));
			sb.Append((char)206);
			return sb.ToString();
		}

		private static char Zeichen(int wert)
		{
			return (char)(wert < 95 ? wert + 32 : wert + 100);
		}
	}
}
