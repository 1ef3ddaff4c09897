using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Rechenfunktionen für Beträge, Prozente und Steuern. Ohne Angabe wird kaufmännisch auf
	/// zwei Nachkommastellen gerundet.
	/// </summary>
	public static class FMath
	{
		/// <summary>
		/// kaufmännisch: ,5 wird von der Null weg gerundet; mathematisch: ,5 wird zur geraden
		/// Ziffer gerundet.
		/// </summary>
		public enum RoundMode
		{
			kaufmännisch,
			mathematisch
		}

		public static decimal Round(decimal wert)
		{
			return Round(wert, 2);
		}

		public static decimal Round(decimal wert, int nachkommastellen)
		{
			return Round(wert, nachkommastellen, RoundMode.kaufmännisch);
		}

		public static decimal Round(decimal wert, int nachkommastellen, RoundMode modus)
		{
			nachkommastellen = Clamp(nachkommastellen, 0, 28);
			return Math.Round(wert, nachkommastellen, modus == RoundMode.kaufmännisch ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
		}

		/// <summary>
		/// Rundet auf einen Cent.
		/// </summary>
		public static decimal Round_1c(decimal wert)
		{
			return Round(wert, 2);
		}

		public static decimal Clamp(decimal wert, decimal min, decimal max)
		{
			return wert < min ? min : (wert > max ? max : wert);
		}

		public static int Clamp(int wert, int min, int max)
		{
			return wert < min ? min : (wert > max ? max : wert);
		}

		public static short Clamp(short wert, short min, short max)
		{
			return wert < min ? min : (wert > max ? max : wert);
		}

		public static double Clamp(double wert, double min, double max)
		{
			return wert < min ? min : (wert > max ? max : wert);
		}

		public static T Clamp<T>(T wert, T min, T max) where T : IComparable<T>
		{
			return wert.CompareTo(min) < 0 ? min : (wert.CompareTo(max) > 0 ? max : wert);
		}

		/// <summary>
		/// Ein Datenbankwert als T; null und DBNull geben den Standardwert von T.
		/// </summary>
		public static T Convert<T>(object wert)
		{
			if (wert == null || wert is DBNull)
				return default(T);
			return (T)System.Convert.ChangeType(wert, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Bruttobetrag aus dem Nettobetrag und dem Steuersatz in Prozent.
		/// </summary>
		public static decimal NettoSteuernAufschlagen(this decimal netto, decimal steuersatz)
		{
			return netto * (100m + steuersatz) / 100m;
		}

		/// <summary>
		/// Nettobetrag aus dem Bruttobetrag und dem Steuersatz in Prozent.
		/// </summary>
		public static decimal BruttoSteuernAbschlagen(this decimal brutto, decimal steuersatz)
		{
			if (steuersatz == -100m)
				return 0m;
			return brutto * 100m / (100m + steuersatz);
		}

		/// <summary>
		/// "wert" um "prozent" Prozent vermindert.
		/// </summary>
		public static decimal ProzentAbschlagen(decimal wert, decimal prozent)
		{
			return wert * (100m - prozent) / 100m;
		}

		/// <summary>
		/// "wert" um "prozent" Prozent erhöht.
		/// </summary>
		public static decimal ProzentAufschlagen(decimal wert, decimal prozent)
		{
			return wert * (100m + prozent) / 100m;
		}

		/// <summary>
		/// Der Wert, der um "prozent" Prozent vermindert "wert" ergibt.
		/// </summary>
		public static decimal ProzentAbschlagenUmkehren(decimal wert, decimal prozent)
		{
			if (prozent == 100m)
				return 0m;
			return wert * 100m / (100m - prozent);
		}

		/// <summary>
		/// Der Skontobetrag von "wert" beim Skontosatz "prozent".
		/// </summary>
		public static decimal SkontoBerechnen(decimal wert, decimal prozent)
		{
			return wert * prozent / 100m;
		}

		/// <summary>
		/// Der Rabatt in Prozent, der aus "ohneRabatt" den Preis "mitRabatt" macht.
		/// </summary>
		public static decimal RabattBerechnen(decimal ohneRabatt, decimal mitRabatt)
		{
			if (ohneRabatt == 0m)
				return 0m;
			return (ohneRabatt - mitRabatt) * 100m / ohneRabatt;
		}

		/// <summary>
		/// Die Marge in Prozent des Verkaufspreises.
		/// </summary>
		public static decimal Marge(decimal ek, decimal vk)
		{
			if (vk == 0m)
				return 0m;
			return (vk - ek) * 100m / vk;
		}

		/// <summary>
		/// Schneidet die hinteren Nachkommastellen ab (Rechenreste), es bleiben "nachkommastellen".
		/// </summary>
		public static decimal TruncateLastDigits(decimal wert, int nachkommastellen)
		{
			nachkommastellen = Clamp(nachkommastellen, 0, 27);
			decimal faktor = 1m;
			for (int i = 0; i < nachkommastellen; i++)
				faktor *= 10m;
			return decimal.Truncate(wert * faktor) / faktor;
		}

		public static decimal TruncateLastDigits(decimal wert)
		{
			return TruncateLastDigits(wert, 10);
		}

		/// <summary>
		/// true, wenn "wert1" mit höchstens so vielen Nachkommastellen auskommt wie "wert2" (z.B. von
		/// einem Kurs und seinem Kehrwert der genauere).
		/// </summary>
		public static bool Wert1GenauerWert2(decimal wert1, decimal wert2)
		{
			return Nachkommastellen(wert1) <= Nachkommastellen(wert2);
		}

		/// <summary>
		/// Ein Kurs muss größer als 0 sein; sonst (und bei "korrigieren" auch für einen Betrag von 0)
		/// wird 1 zurückgegeben.
		/// </summary>
		public static decimal KursPrüfenUndKorrigieren(decimal betrag, decimal kurs, bool korrigieren)
		{
			if (kurs <= 0m)
				return 1m;
			if (korrigieren && betrag == 0m)
				return 1m;
			return kurs;
		}

		private static int Nachkommastellen(decimal wert)
		{
			wert = wert / 1.0000000000000000000000000000m;
			int[] bits = decimal.GetBits(wert);
			return (bits[3] >> 16) & 0xFF;
		}
	}
}
