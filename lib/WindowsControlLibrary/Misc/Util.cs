using System;
using System.Collections;
using System.Collections.Generic;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Kleine Hilfen: zwei Int32-IDs als ein UInt64-Schlüssel (z.B. Lagerplatz und Variante),
	/// Tage zu einem Datum, Werte begrenzen.
	/// </summary>
	public static class Util
	{
		/// <summary>Legt "hoch" in die oberen und "niedrig" in die unteren 32 Bit eines Schlüssels.</summary>
		public static ulong JoinUInt64(this int hoch, int niedrig)
		{
			return ((ulong)(uint)hoch << 32) | (uint)niedrig;
		}

		/// <summary>Die Elemente der Liste als Text, getrennt durch "trenner" (z.B. "1,2,3" für eine IN-Liste).</summary>
		public static string Tuple2String<T>(IEnumerable<T> liste, string trenner)
		{
			return string.Join(trenner, liste);
		}

		/// <summary>Umkehrung von <see cref="JoinUInt64"/>: gibt die oberen 32 Bit zurück, die unteren in "niedrig".</summary>
		public static int SplitUInt64(this ulong schlüssel, out int niedrig)
		{
			niedrig = (int)(uint)(schlüssel & 0xFFFFFFFFUL);
			return (int)(uint)(schlüssel >> 32);
		}

		/// <summary>Der erste der Werte, der gesetzt ist (nicht null, kein leeres Datum); sonst null.</summary>
		public static DatabaseLibrary.ZephirDate Coalesce(params DatabaseLibrary.ZephirDate[] werte)
		{
			foreach (DatabaseLibrary.ZephirDate w in werte)
				if (w != null && !w.IsNull)
					return w;
			return null;
		}

		public static DateTime AddDays(DateTime datum, double tage)
		{
			return datum.AddDays(tage);
		}

		public static DateTime AddMonth(this DateTime datum, int monate)
		{
			return datum.AddMonths(monate);
		}

		/// <summary>Teilt die Liste in Stücke von höchstens "größe" Einträgen (z.B. für "IN (…)"-Listen).</summary>
		public static IEnumerable<List<T>> Split<T>(this IList liste, int größe)
		{
			List<T> stück = new List<T>(Math.Min(größe, liste.Count));
			foreach (object wert in liste)
			{
				stück.Add((T)Convert.ChangeType(wert, typeof(T)));
				if (stück.Count == größe)
				{
					yield return stück;
					stück = new List<T>(größe);
				}
			}
			if (stück.Count > 0)
				yield return stück;
		}

		/// <summary>Der Wert, auf den Bereich von "min" bis "max" begrenzt.</summary>
		public static decimal Clamp(this decimal wert, decimal min, decimal max)
		{
			return wert < min ? min : (wert > max ? max : wert);
		}
	}

	public static class StringTool
	{
		public static bool IsNullOrWhiteSpace(string text)
		{
			return string.IsNullOrWhiteSpace(text);
		}
	}
}
