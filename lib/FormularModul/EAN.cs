using System.Text;

namespace FormularModul
{
	/// <summary>
	/// Prüfziffer der GTIN-Codes (EAN-8, UPC-A, EAN-13): von rechts nach links (ohne die Prüfziffer)
	/// werden die Ziffern abwechselnd mit 3 und 1 gewichtet; die Prüfziffer ergänzt die Summe auf das
	/// nächste Vielfache von 10.
	/// </summary>
	internal static class EANPruefziffer
	{
		/// <summary>
		/// Der Code mit berechneter Prüfziffer: aus den ersten "laenge - 1" Ziffern (hat der Code
		/// schon "laenge" Stellen, wird die letzte ersetzt); "" wenn der Code keine solche
		/// Ziffernfolge ist.
		/// </summary>
		internal static string CalcChecksum(string code, int laenge)
		{
			if (code == null || (code.Length != laenge && code.Length != laenge - 1))
				return "";
			string ziffern = code.Substring(0, laenge - 1);
			int summe = 0;
			for (int i = 0; i < ziffern.Length; i++)
			{
				char c = ziffern[ziffern.Length - 1 - i];
				if (c < '0' || c > '9')
					return "";
				summe += (c - '0') * (i % 2 == 0 ? 3 : 1);
			}
			return ziffern + ((10 - summe % 10) % 10).ToString();
		}

		/// <summary>
		/// Eine Ziffer als Zeichen der Schrift "Code EAN13": Zeichensatz A ab 'A', B ab 'K', C ab 'a'.
		/// </summary>
		internal static char Zeichen(char ziffer, char satz)
		{
			return (char)(satz + (ziffer - '0'));
		}
	}

	/// <summary>
	/// EAN-13 / GTIN-13.
	/// </summary>
	public class EAN13
	{
		// Zeichensatz (A oder B) der Ziffern 2 bis 7 je nach erster Ziffer (Paritätsmuster des Standards)
		private static readonly string[] paritaet = new string[] {
			"AAAAAA", "AABABB", "AABBAB", "AABBBA", "ABAABB", "ABBAAB", "ABBBAA", "ABABAB", "ABABBA", "ABBABA" };

		public static string CalcChecksum(string code)
		{
			return EANPruefziffer.CalcChecksum(code, 13);
		}

		/// <summary>
		/// Der Text für die Schrift "Code EAN13" (erste Ziffer, linke Hälfte, Trennzeichen "*",
		/// rechte Hälfte, Endzeichen "+"); "" für einen ungültigen Code.
		/// </summary>
		public static string Encode(string code)
		{
			string ean = CalcChecksum(code);
			if (ean.Length != 13)
				return "";
			string muster = paritaet[ean[0] - '0'];
			StringBuilder sb = new StringBuilder();
			sb.Append(ean[0]);
			sb.Append(EANPruefziffer.Zeichen(ean[1], 'A'));
			for (int i = 2; i <= 6; i++)
				sb.Append(EANPruefziffer.Zeichen(ean[i], muster[i - 1] == 'A' ? 'A' : 'K'));
			sb.Append('*');
			for (int i = 7; i <= 12; i++)
				sb.Append(EANPruefziffer.Zeichen(ean[i], 'a'));
			sb.Append('+');
			return sb.ToString();
		}
	}

	/// <summary>
	/// GTIN-12 (UPC-A): ein EAN-13 mit führender 0.
	/// </summary>
	public class EAN12
	{
		public static string CalcChecksum(string code)
		{
			return EANPruefziffer.CalcChecksum(code, 12);
		}

		public static string Encode(string code)
		{
			string upc = CalcChecksum(code);
			if (upc.Length != 12)
				return "";
			return EAN13.Encode("0" + upc);
		}
	}

	/// <summary>
	/// EAN-8 / GTIN-8.
	/// </summary>
	public class EAN8
	{
		public static string CalcChecksum(string code)
		{
			return EANPruefziffer.CalcChecksum(code, 8);
		}

		/// <summary>
		/// Der Text für die Schrift "Code EAN13": Startzeichen ":", vier Ziffern aus Satz A, "*",
		/// vier aus Satz C, "+"; "" für einen ungültigen Code.
		/// </summary>
		public static string Encode(string code)
		{
			string ean = CalcChecksum(code);
			if (ean.Length != 8)
				return "";
			StringBuilder sb = new StringBuilder(":");
			for (int i = 0; i < 4; i++)
				sb.Append(EANPruefziffer.Zeichen(ean[i], 'A'));
			sb.Append('*');
			for (int i = 4; i < 8; i++)
				sb.Append(EANPruefziffer.Zeichen(ean[i], 'a'));
			sb.Append('+');
			return sb.ToString();
		}
	}
}
