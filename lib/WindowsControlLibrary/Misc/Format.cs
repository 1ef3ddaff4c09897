using System;
using System.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using ZE = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Formatiert Zahlen für die Anzeige mit den Nachkommastellen, die der Mandant eingestellt
	/// hat (ZephirEinrichtung), sowie Telefonnummern und Datumsangaben.
	/// </summary>
	public static class Format
	{
		/// <summary>
		/// Eine Menge mit mindestens MengenAnzeigeMinNKS und höchstens MengenangabenNKS
		/// Nachkommastellen (Nullen am Ende entfallen bis zur Mindestzahl), z.B. "1.250,5".
		/// </summary>
		public static string NKSMinAnzeige(this decimal wert)
		{
			ZE e = ZE.GetEinrichtung();
			return MinMax(wert, e.MengenAnzeigeMinNKS, e.MengenangabenNKS);
		}

		/// <summary>
		/// Wie NKSMinAnzeige, mit dem Einheitenzeichen dahinter, z.B. "2,5 kg".
		/// </summary>
		public static string NKSMinAnzeigeWE(WertEinheit wert)
		{
			if (wert == null)
				return "";
			string zahl = NKSMinAnzeige(wert.Wert);
			if (wert.AktEinheit == null || wert.AktEinheit.ID == 0)
				return zahl;
			return zahl + " " + wert.AktEinheit.MatchCode;
		}

		/// <summary>
		/// Eine Zahl mit 0 bis 4 Nachkommastellen.
		/// </summary>
		public static string AnzeigeMax4NKS(decimal wert)
		{
			return MinMax(wert, 0, 4);
		}

		/// <summary>
		/// Eine Zahl mit 0 bis maxNKS Nachkommastellen.
		/// </summary>
		public static string AnzeigeMaxNKS(this decimal wert, int maxNKS)
		{
			return MinMax(wert, 0, maxNKS);
		}

		/// <summary>
		/// Eine Menge mit MengenangabenNKS Nachkommastellen.
		/// </summary>
		public static string Menge(this decimal wert)
		{
			return wert.ToString("N" + ZE.GetEinrichtung().MengenangabenNKS, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Ein Einzelpreis mit EinzelpreiseNKS Nachkommastellen.
		/// </summary>
		public static string Einzelpreis(decimal wert)
		{
			return Einzelpreis(wert, ZE.GetEinrichtung().EinzelpreiseNKS);
		}

		public static string Einzelpreis(decimal wert, int nachkommastellen)
		{
			return wert.ToString("N" + Math.Max(0, nachkommastellen), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Ein Verkaufs-Einzelpreis.
		/// </summary>
		public static string EinzelpreisVK(decimal wert)
		{
			return Einzelpreis(wert, ZE.GetEinrichtung().EinzelpreiseNKS_VK);
		}

		public static string EinzelpreisVK(decimal wert, int nachkommastellen)
		{
			return Einzelpreis(wert, nachkommastellen);
		}

		/// <summary>
		/// Ein Einzelpreis der Produktion.
		/// </summary>
		public static string EinzelpreisePPS(decimal wert)
		{
			return Einzelpreis(wert, ZE.GetEinrichtung().EinzelpreiseNKS_PPS);
		}

		/// <summary>
		/// Ein Betrag mit WährungsangabenNKS Nachkommastellen.
		/// </summary>
		public static string Währung(decimal wert)
		{
			return wert.ToString("N" + ZE.GetEinrichtung().WährungsangabenNKS, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Vorwahl und Rufnummer als "Vorwahl / Rufnummer"; fehlt eines, nur das andere.
		/// </summary>
		public static string Telefonnummer(string vorwahl, string nummer)
		{
			vorwahl = (vorwahl ?? "").Trim();
			nummer = (nummer ?? "").Trim();
			if (vorwahl.Length == 0)
				return nummer;
			if (nummer.Length == 0)
				return vorwahl;
			return vorwahl + " / " + nummer;
		}

		public static string Telefonnummer(string nummer)
		{
			return (nummer ?? "").Trim();
		}

		/// <summary>
		/// Ein Datum kurz (z.B. "13.12.2026"); ein leeres Datum ergibt "".
		/// </summary>
		public static string Date(DateTime datum)
		{
			if (datum == DateTime.MinValue)
				return "";
			return datum.ToString("d", CultureInfo.CurrentCulture);
		}

		public static string Date(DateTime? datum)
		{
			return datum.HasValue ? Date(datum.Value) : "";
		}

		public static string Date(ZephirDate datum)
		{
			if (datum == null || datum.IsNull)
				return "";
			return Date(datum.Date);
		}

		private static string MinMax(decimal wert, int min, int max)
		{
			if (max < min)
				max = min;
			string muster = "#,##0";
			if (max > 0)
				muster += "." + new string('0', min) + new string('#', max - min);
			return Math.Round(wert, max, MidpointRounding.AwayFromZero).ToString(muster, CultureInfo.CurrentCulture);
		}
	}
}
