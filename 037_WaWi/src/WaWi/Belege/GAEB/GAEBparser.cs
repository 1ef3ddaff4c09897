/*
 * Pulls integers, implied-decimal numbers, substrings and two-digit-year dates out of
 * fixed-position character fields. The number readers keep only digit characters, so signs and
 * separators are dropped, and they return zero when nothing parses. The date reader builds on the
 * ranged integer reader.
 */
using System;
namespace WaWi.Belege.GAEB {
	internal class GAEBparser {
		/// <summary>
		/// Digits are joined across the whole array, so "1a2" gives 12; a value beyond Int32 gives
		/// 0.
		/// </summary>
		internal static int ParseNatural (char[] c) {
			string natural = "";
			for (int i = 0; i < c.Length; i++)
				// if "0"<=c[i]<="9"
				if (c[i] >= '0' && c[i] <= '9')
					natural+=c[i];
			if (natural == "" || !Int32.TryParse (natural, out int n))
				return 0;
			return n;
		}

		internal static int ParseNatural (char[] c, int index, int length) {
			string natural = "";
			// The range stops at the end of the array instead of throwing.
			for (int i = index; i < c.Length && i < index+length; i++)
				// if "0"<=c[i]<="9"
				if (c[i] >= '0' && c[i] <= '9')
					natural+=c[i];
			if (natural == "" || !Int32.TryParse (natural, out int n))
				return 0;
			return n;
		}

		/// <summary>
		/// The last digits positions are the fraction: "001234" with digits 2 gives 12 + 34/100 =
		/// 12.34.
		/// </summary>
		internal static decimal ParseIntAsDecimal (char[] c, int index, int length, int digits) {
			string natural = "";
			for (int i = index; i < c.Length && i < index+length-digits; i++)
				// if "0"<=c[i]<="9"
				if (c[i] >= '0' && c[i] <= '9')
					natural += c[i];
			if (natural == "" || !Decimal.TryParse (natural, out decimal natDec))
				natDec = 0;
			
			natural = "";
			for (int i = index+length-digits; i < c.Length && i < index+length; i++)
				// if "0"<=c[i]<="9"
				if (c[i] >= '0' && c[i] <= '9')
					natural+=c[i];
			if (natural == "" || !Decimal.TryParse (natural, out decimal n))
				n = 0;
			
			for (int i = 0; i < digits; i++)
				n/=10;
			return natDec + n;
		}

		internal static string CharArray2String (char[] c, int index, int length) {
			// Substring throws when index plus length runs past the array.
			return new string (c).Substring (index, length);
		}

		internal static DateTime ParseDateDD_MM_YY (char[] c, int index) {
			if (c.Length < 8+index)
				return DateTime.MinValue;
			int day = ParseNatural (c, index, 2);
			int month = ParseNatural (c, index+3, 2);
			int year = ParseNatural (c, index+6, 2);
			// Two-digit years pivot here: "51" becomes 1951, "50" becomes 2050.
			year += (year > 50 ? 1900 : 2000);
			if (month <= 0 || month >= 13 || day <= 0 || day > DateTime.DaysInMonth (year, month))
				return DateTime.MinValue;
			return new DateTime (year, month, day);
		}


	}
}
