using System;
using System.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Gemeinsame Regeln der Zahlenfelder: welche Tasten eine Zahl bilden und wie der Text in der
	/// Kultur des Benutzers gelesen wird (Tausendertrenner erlaubt).
	/// </summary>
	internal static class ZahlenEingabe
	{
		internal static bool IstZulaessig(char zeichen, bool mitKomma)
		{
			if (char.IsControl(zeichen) || char.IsDigit(zeichen))
				return true;
			NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
			string s = zeichen.ToString();
			if (s == nfi.NegativeSign || s == nfi.PositiveSign || zeichen == '-')
				return true;
			if (nfi.NumberGroupSeparator.Length > 0 && (s == nfi.NumberGroupSeparator || (nfi.NumberGroupSeparator[0] == '\u00a0' && zeichen == ' ')))
				return true;
			if (mitKomma && (s == nfi.NumberDecimalSeparator || zeichen == ',' || zeichen == '.'))
				return true;
			return false;
		}

		internal static bool TryParseDecimal(string text, out decimal wert)
		{
			wert = 0m;
			if (text == null)
				return false;
			text = text.Trim();
			if (text.Length == 0)
				return false;
			NumberStyles stil = NumberStyles.Number;
			if (decimal.TryParse(text, stil, CultureInfo.CurrentCulture, out wert))
				return true;
			// Ohne Tausendertrenner: ein '.' oder ',' als Dezimaltrenner gelten lassen.
			string dezimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			string ersetzt = dezimal == "," ? text.Replace('.', ',') : text.Replace(',', '.');
			return decimal.TryParse(ersetzt, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.CurrentCulture, out wert);
		}

		internal static bool TryParseLong(string text, out long wert)
		{
			wert = 0;
			decimal d;
			if (!TryParseDecimal(text, out d))
				return false;
			if (d != decimal.Truncate(d) || d < long.MinValue || d > long.MaxValue)
				return false;
			wert = (long)d;
			return true;
		}

		internal static string FormatGanzzahl(long wert, string format)
		{
			if (string.IsNullOrEmpty(format))
				return wert.ToString(CultureInfo.CurrentCulture);
			try
			{
				return wert.ToString(format, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return wert.ToString(CultureInfo.CurrentCulture);
			}
		}
	}
}
